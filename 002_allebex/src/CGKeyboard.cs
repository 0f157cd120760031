/*
 * Provides an on-screen keyboard control whose buttons inject keystrokes into Windows through the
 * user32 keybd_event call. Each click handler passes a virtual key code and the current shift
 * state to Press, or to PressAlt for the @/€ key. Both send the down and up events and then clear
 * shift. Shift is one-shot: KShift_Click sets IsShift and relabels the buttons through ChangeKeys,
 * and UnShift resets both after the next key. MeasureOverride keeps the control at least HeightMin
 * tall without exceeding the available height.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;

namespace allebex
{
	/// <summary>
	/// Interaction logic for CGKeyboard.xaml
	/// </summary>
	public partial class CGKeyboard : UserControl
	{
		#region Konstanten
		/// <summary>
		/// Lower bound, in device-independent units, for the measured height. MeasureOverride
		/// applies it before capping at the available height.
		/// </summary>
		const Int32 HeightMin = 200;

		// Flags for keybd_event()
		const Byte VK_BACK		= 0x08;
		const Byte VK_TAB		= 0x09;
		const Byte VK_RETURN	= 0x0D;
		const Byte VK_SHIFT		= 0x10;
		const Byte VK_RMENU		= 0xA5;		//Rechte alt Steuerungstaste
		const Byte VK_OEM_1		= 0xBA;
		const Byte VK_OEM_PLUS	= 0xBB;
		const Byte VK_OEM_KOMMA	= 0xBC;
		const Byte VK_OEM_MINUS	= 0xBD;		
		const Byte VK_OEM_PERIOD= 0xBE;
		const Byte VK_OEM_2		= 0xBF;
		const Byte VK_OEM_3		= 0xC0;
		const Byte VK_OEM_4		= 0xDB;
		const Byte VK_OEM_5		= 0xDC;
		const Byte VK_OEM_7		= 0xDE;
		const Byte VK_OEM_102	= 0xE2;
		/// <summary>
		/// Bit flags for dwFlags. PressAlt ORs the two together to release the extended right Alt
		/// key.
		/// </summary>
		const UInt32 KEYEVENTF_KEYUP = 2;
		const UInt32 KEYEVENTF_EXTENDEDKEY = 1;
		#endregion Konstanten

		#region Variablen
		/// <summary>
		/// Mirrors the KShift toggle. UnShift clears it after every injected key, so shift covers
		/// exactly one key.
		/// </summary>
		Boolean IsShift = false;

		#pragma warning disable CA1416 //nur Windows support

		/// <summary>
		/// Each call queues one key transition. A full press needs a down call followed by a call
		/// with KEYEVENTF_KEYUP, as Press and PressAlt do.
		/// </summary>
		[DllImport("user32.dll")]
		static extern void keybd_event(Byte bVk, Byte bScan, UInt32 dwFlags, UInt32 dwExtraInfo);
		#endregion Variablen

		public CGKeyboard()
		{
			InitializeComponent();
		}

		#region Ereignissebehandler
		private void KHat_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_5, IsShift);
		}
		private void K1_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x31, IsShift);
		}
		private void K2_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x32, IsShift);
		}
		private void K3_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x33, IsShift);
		}
		private void K4_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x34, IsShift);
		}
		private void K5_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x35, IsShift);
		}
		private void K6_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x36, IsShift);
		}
		private void K7_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x37, IsShift);
		}
		private void K8_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x38, IsShift);
		}
		private void K9_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x39, IsShift);
		}
		private void K0_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x30, IsShift);
		}
		private void KSZ_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_4, IsShift);
		}
		private void KAt_Click(Object sender, RoutedEventArgs e)
		{			
			// Sends the same codes as the E and Q buttons while right Alt is held, so the
			// character comes from the right-Alt level of the active layout. Shift itself is not
			// sent; it only chooses which of the two keys is used.
			PressAlt(IsShift ? 0x45 : 0x51);
		}
		private void KBack_Click(Object sender, RoutedEventArgs e)
		{
			// Backspace ignores shift, but Press still calls UnShift, so this key also cancels a
			// pending shift.
			Press(VK_BACK, false);
		}
		private void KTab_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_TAB, IsShift);
		}
		private void KQ_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x51, IsShift);
		}
		private void KW_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x57, IsShift);
		}
		private void KE_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x45, IsShift);
		}
		private void KR_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x52, IsShift);
		}
		private void KT_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x54, IsShift);
		}
		private void KZ_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x5A, IsShift);
		}
		private void KU_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x55, IsShift);
		}
		private void KI_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x49, IsShift);
		}
		private void KO_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x4F, IsShift);
		}
		private void KP_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x50, IsShift);
		}
		private void KUE_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_1, IsShift);
		}
		private void KPlus_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_PLUS, IsShift);
		}
		private void KReturn_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_RETURN, IsShift);
		}
		private void KShift_Click(Object sender, RoutedEventArgs e)
		{
			// IsChecked is a nullable bool, and an indeterminate state counts as not shifted. The
			// labels are then redrawn to match.
			IsShift = KShift.IsChecked.GetValueOrDefault();
			ChangeKeys();
		}
		private void KA_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x41, IsShift);
		}
		private void KS_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x53, IsShift);
		}
		private void KD_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x44, IsShift);
		}
		private void KF_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x46, IsShift);
		}
		private void KG_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x47, IsShift);
		}
		private void KH_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x48, IsShift);
		}
		private void KJ_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x4A, IsShift);
		}
		private void KK_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x4B, IsShift);
		}
		private void KL_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x4C, IsShift);
		}
		private void KOE_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_3, IsShift);
		}
		private void KAE_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_7, IsShift);
		}
		private void KHash_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_2, IsShift);
		}
		private void KLess_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_102, IsShift);
		}
		private void KY_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x59, IsShift);
		}
		private void KX_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x58, IsShift);
		}
		private void KC_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x43, IsShift);
		}
		private void KV_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x56, IsShift);
		}
		private void KSpace_Click(Object sender, RoutedEventArgs e)
		{
			// Like Backspace, space is sent without shift but still clears it.
			Press(0x20, false);
		}
		private void KB_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x42, IsShift);
		}
		private void KN_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x4E, IsShift);
		}
		private void KM_Click(Object sender, RoutedEventArgs e)
		{
			Press(0x4D, IsShift);
		}
		private void KKomma_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_KOMMA, IsShift);
		}
		private void KPeriod_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_PERIOD, IsShift);
		}
		private void KMinus_Click(Object sender, RoutedEventArgs e)
		{
			Press(VK_OEM_MINUS, IsShift);
		}
		#endregion Ereignissebehandler

		#region Private Funktionen
		/// <summary>
		/// Only relabels the buttons. The typed character comes from the active Windows layout
		/// translating the virtual key codes, so a label matches the output only when that layout
		/// puts the character on that key. Call this after every change of IsShift.
		/// </summary>
		private void ChangeKeys()
		{
			KHat.Content = IsShift ? "°" : "^";
			K1.Content = IsShift ? "!" : "1";
			K2.Content = IsShift ? "\"" : "2";
			K3.Content = IsShift ? "§" : "3";
			K4.Content = IsShift ? "$" : "4";
			K5.Content = IsShift ? "%" : "5";
			K6.Content = IsShift ? "&" : "6";
			K7.Content = IsShift ? "/" : "7";
			K8.Content = IsShift ? "(" : "8";
			K9.Content = IsShift ? ")" : "9";
			K0.Content = IsShift ? "=" : "0";
			KSZ.Content = IsShift ? "?" : "ß";
			KAt.Content = IsShift ? "€" : "@";
			KQ.Content = IsShift ? "Q" : "q";
			KW.Content = IsShift ? "W" : "w";
			KE.Content = IsShift ? "E" : "e";
			KR.Content = IsShift ? "R" : "r";
			KT.Content = IsShift ? "T" : "t";
			KZ.Content = IsShift ? "Z" : "z";
			KU.Content = IsShift ? "U" : "u";
			KI.Content = IsShift ? "I" : "i";
			KO.Content = IsShift ? "O" : "o";
			KP.Content = IsShift ? "P" : "p";
			KUE.Content = IsShift ? "Ü" : "ü";
			KPlus.Content = IsShift ? "*" : "+";
			KA.Content = IsShift ? "A" : "a";
			KS.Content = IsShift ? "S" : "s";
			KD.Content = IsShift ? "D" : "d";
			KF.Content = IsShift ? "F" : "f";
			KG.Content = IsShift ? "G" : "g";
			KH.Content = IsShift ? "H" : "h";
			KJ.Content = IsShift ? "J" : "j";
			KK.Content = IsShift ? "K" : "k";
			KL.Content = IsShift ? "L" : "l";
			KOE.Content = IsShift ? "Ö" : "ö";
			KAE.Content = IsShift ? "Ä" : "ä";
			KHash.Content = IsShift ? "'" : "#";
			KLess.Content = IsShift ? ">" : "<";
			KY.Content = IsShift ? "Y" : "y";
			KX.Content = IsShift ? "X" : "x";
			KC.Content = IsShift ? "C" : "c";
			KV.Content = IsShift ? "V" : "v";
			KB.Content = IsShift ? "B" : "b";
			KN.Content = IsShift ? "N" : "n";
			KM.Content = IsShift ? "M" : "m";
			KKomma.Content = IsShift ? ";" : ",";
			KPeriod.Content = IsShift ? ":" : ".";
			KMinus.Content = IsShift ? "_" : "-";
		}

		/// <summary>
		/// Does nothing when shift is off, so the labels are not redrawn after every key. Setting
		/// IsChecked in code does not raise KShift's Click event, so IsShift and the labels are
		/// updated here directly.
		/// </summary>
		private void UnShift()
		{
			if (IsShift)
			{
				KShift.IsChecked = false;
				IsShift = false;
				ChangeKeys();
			}
		}

		/// <summary>
		/// Shift goes down before the key and comes up after it, so the target sees Shift+key. vk
		/// is truncated to a byte; every code passed here is below 0x100. Example: K1 with shift on
		/// sends Shift down, 0x31 down, 0x31 up, Shift up, and then UnShift clears the toggle.
		/// </summary>
		private void Press(Int32 vk, Boolean shift)
		{
			if (shift)
			{
				keybd_event(VK_SHIFT, 0, 0, 0);
			}
			keybd_event((Byte)vk, 0, 0, 0);
			keybd_event((Byte)vk, 0, KEYEVENTF_KEYUP, 0);
			if (shift)
			{
				keybd_event(VK_SHIFT, 0, KEYEVENTF_KEYUP, 0);
			}
			UnShift();
		}

		private void PressAlt(Int32 vk)
		{
			// Right Alt is an extended key, so both its down and up events carry
			// KEYEVENTF_EXTENDEDKEY. The release adds KEYEVENTF_KEYUP.
			keybd_event(VK_RMENU, 0, KEYEVENTF_EXTENDEDKEY, 0);
			keybd_event((Byte)vk, 0, 0, 0);
			keybd_event((Byte)vk, 0, KEYEVENTF_KEYUP, 0);
			keybd_event(VK_RMENU, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
			UnShift();
		}
		#endregion Private Funktionen

		/// <summary>
		/// Clamps only the height; the width passes through unchanged. A base height of 150 with
		/// 600 available gives 200. A base height of 150 with 180 available gives 200 and then 180,
		/// because the cap is applied last and the available height wins. An infinite constraint
		/// never caps.
		/// </summary>
		protected override Size MeasureOverride(Size constraint)
		{
			var tmp = base.MeasureOverride(constraint);
			if (tmp.Height < HeightMin)
				tmp.Height = HeightMin;
			if (tmp.Height > constraint.Height)
				tmp.Height = constraint.Height;
			return tmp;
		}
		#pragma warning restore CA1416 //nur Windows support
	}
}
