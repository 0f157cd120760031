/*
 * Connects native teeth and tooth control objects to the managed WPF elements CGTeeth and CGTooth
 * that they wrap. Every entry point takes a native pointer and reads the NativeControlRef that
 * starts 28 bytes into it. It passes that to netFrameworkElement_get, casts the returned
 * FrameworkElement with as, and then reads or writes one property or one tooth. Native strings are
 * copied into managed strings and passed through GetCachedString. Booleans cross as single bytes,
 * and tooth fields held as char cross as sbyte. Per-tooth calls on the teeth control look the
 * tooth up by int key in its Teeth collection; an absent key returns -1 or 0, or does nothing. The
 * SelectionChanged bindings register the native handler first and then subscribe a managed binder
 * to the CGTeeth event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Markup;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
using System.Windows.Threading;
using Xceed.Wpf.DataGrid.Settings;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Media;
using System.Drawing;
using NativeAtl;
using allebex;


using System.Runtime.InteropServices;
using Brushes = System.Windows.Media.Brushes;
using Application = System.Windows.Application;
using DragDropEffects = System.Windows.DragDropEffects;
using UserControl = System.Windows.Controls.UserControl;

internal partial class Module1
{

    #region CGTeeth

    /// <summary>
    /// Template for every string setter in this region: find the CGTeeth, copy the native
    /// characters into a managed string, pass it through GetCachedString and assign the result to
    /// one property.
    /// </summary>
    public static unsafe void SetWfKanele(NativeTeethControl* a, NativeString* value)
    {
        // The native object must already hold a CGTeeth in its control reference; because the cast
        // uses as, any other stored element gives null here.
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        // GetNativeStringChars reads the chars through a NativeString2 view of the same pointer,
        // and new string copies them before GetCachedString sees them.
        string wf_kanaele = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        // The property gets whatever GetCachedString returns for this text, not necessarily the
        // fresh copy built on the line above.
        that.WfKanaele = wf_kanaele;
    }

    /// <summary>
    /// Same lookup and string path as SetWfKanele; only the target property, WkKanaele, differs.
    /// </summary>
    public static unsafe void SetWkKanele(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string wk_kanaele = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.WkKanaele = wk_kanaele;
    }


    /// <summary>
    /// Writes the Vital string of the whole teeth control; the per-tooth Vital further down is a
    /// single char instead.
    /// </summary>
    public static unsafe void SetVital(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string vital = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Vital = vital;
    }


    /// <summary>
    /// Control-level Roe string; the same lookup and caching path as the other string setters.
    /// </summary>
    public static unsafe void SetRoe(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string roe = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Roe = roe;
    }

    /// <summary>
    /// Writes the control-level P string; no validation or trimming is done on the native text.
    /// </summary>
    public static unsafe void SetP(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string p = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.P = p;
    }

    public static unsafe void SetCp(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string cp = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Cp = cp;
    }


    /// <summary>
    /// KronenArt at control level is a string, while each CGTooth keeps its own KronenArt as a
    /// char.
    /// </summary>
    public static unsafe void SetKronenArt(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string kronen_art = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.KronenArt = kronen_art;
    }


    public static unsafe void SetImplantatArt(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string implantat_art = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.ImplantatArt = implantat_art;
    }


    /// <summary>
    /// On CGTeeth, Zahnstein is a string; on CGTooth, the property with the same name is a bool,
    /// handled by the U1 accessors below.
    /// </summary>
    public static unsafe void SetZahnstein(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string zahnstein = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Zahnstein = zahnstein;
    }

    /// <summary>
    /// Native SetApi writes the managed property API; the name changes only in case.
    /// </summary>
    public static unsafe void SetApi(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string api = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.API = api;
    }


    /// <summary>
    /// Native SetPbi maps to the managed property PBI.
    /// </summary>
    public static unsafe void SetPbi(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string pbi = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.PBI = pbi;
    }


    /// <summary>
    /// Zusatz1 through Zusatz5 use five separate setters of identical shape, each writing its own
    /// property.
    /// </summary>
    public static unsafe void SetZusatz1(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string zusatz1 = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Zusatz1 = zusatz1;
    }


    public static unsafe void SetZusatz2(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string zusatz2 = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Zusatz2 = zusatz2;
    }


    public static unsafe void SetZusatz3(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string zusatz3 = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Zusatz3 = zusatz3;
    }


    public static unsafe void SetZusatz4(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string zusatz4 = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Zusatz4 = zusatz4;
    }


    public static unsafe void SetZusatz5(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string zusatz5 = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Zusatz5 = zusatz5;
    }


    /// <summary>
    /// The six Lage setters (Mes, Occ, Dis, Ves, Lin, Zha) each write one string property of the
    /// same name.
    /// </summary>
    public static unsafe void SetLageMes(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string lage_mes = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.LageMes = lage_mes;
    }


    public static unsafe void SetLageOcc(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string lage_occ = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.LageOcc = lage_occ;
    }


    public static unsafe void SetLageDis(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string lage_dis = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.LageDis = lage_dis;
    }


    public static unsafe void SetLageVes(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string lage_ves = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.LageVes = lage_ves;
    }


    public static unsafe void SetLageLin(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string lage_lin = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.LageLin = lage_lin;
    }


    public static unsafe void SetLageZha(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string lage_zha = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.LageZha = lage_zha;
    }


    /// <summary>
    /// KcBefund takes the native string unchanged apart from the copy and caching step.
    /// </summary>
    public static unsafe void SetKcBefund(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string kc_befund = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.KcBefund = kc_befund;
    }


    /// <summary>
    /// TaschenTiefeD, M, F and O are four independent string properties; setting one leaves the
    /// others untouched.
    /// </summary>
    public static unsafe void SetTaschenTiefeD(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string taschen_tiefe_d = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.TaschenTiefeD = taschen_tiefe_d;
    }


    public static unsafe void SetTaschenTiefeM(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string taschen_tiefe_m = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.TaschenTiefeM = taschen_tiefe_m;
    }


    public static unsafe void SetTaschenTiefeF(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string taschen_tiefe_f = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.TaschenTiefeF = taschen_tiefe_f;
    }


    public static unsafe void SetTaschenTiefeO(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string taschen_tiefe_o = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.TaschenTiefeO = taschen_tiefe_o;
    }


    /// <summary>
    /// The local is named taschen_tiefe_d, but the value goes to TaschenTiefeD2, a separate
    /// property from TaschenTiefeD.
    /// </summary>
    public static unsafe void SetTaschenTiefeD2(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string taschen_tiefe_d = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        // Assigns the second set of values; TaschenTiefeD keeps whatever was last written to it.
        that.TaschenTiefeD2 = taschen_tiefe_d;
    }


    /// <summary>
    /// As with D2, the local name matches the first set but the target is TaschenTiefeM2.
    /// </summary>
    public static unsafe void SetTaschenTiefeM2(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string taschen_tiefe_m = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.TaschenTiefeM2 = taschen_tiefe_m;
    }


    /// <summary>
    /// Writes LockerungsGrad; the setter below writes the separate LockerungsGrad2 property.
    /// </summary>
    public static unsafe void SetLockerungsGrad(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string lockerungs_grad = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.LockerungsGrad = lockerungs_grad;
    }


    /// <summary>
    /// The local reuses the name lockerungs_grad, but the assignment targets LockerungsGrad2.
    /// </summary>
    public static unsafe void SetLockerungsGrad2(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string lockerungs_grad = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.LockerungsGrad2 = lockerungs_grad;
    }


    /// <summary>
    /// ZahnHalsHoehe here; ZahnHalsHoehe2 has its own setter further down.
    /// </summary>
    public static unsafe void SetZahnHalsHoehe(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string zahn_hals_hoehe = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.ZahnHalsHoehe = zahn_hals_hoehe;
    }


    public static unsafe void SetFurkation(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string furkation = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Furkation = furkation;
    }


    public static unsafe void SetRezession(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string rezession = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Rezession = rezession;
    }


    /// <summary>
    /// BehGeplant is passed through as text; this layer does no parsing.
    /// </summary>
    public static unsafe void SetBehGeplant(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string beh_geplant = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.BehGeplant = beh_geplant;
    }


    /// <summary>
    /// Native SetBOP maps directly to the managed BOP property.
    /// </summary>
    public static unsafe void SetBOP(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string bop = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.BOP = bop;
    }


    public static unsafe void SetNischen(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string nischen = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Nischen = nischen;
    }


    /// <summary>
    /// Native SetApiPbi writes the single managed property APIPBI, not API and PBI separately.
    /// </summary>
    public static unsafe void SetApiPbi(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string apipbi = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.APIPBI = apipbi;
    }


    /// <summary>
    /// Textbefund takes the whole native string as one value.
    /// </summary>
    public static unsafe void SetTextbefund(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string textbefund = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.Textbefund = textbefund;
    }


    /// <summary>
    /// The local name repeats zahn_hals_hoehe, but the value lands in ZahnHalsHoehe2.
    /// </summary>
    public static unsafe void SetZahnHalsHoehe2(NativeTeethControl* a, NativeString* value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        string zahn_hals_hoehe = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
        that.ZahnHalsHoehe2 = zahn_hals_hoehe;
    }

    /// <summary>
    /// U1 marshals the result as one byte, 0 or 1, instead of the four-byte Win32 BOOL that the
    /// marshaller uses by default.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool GetTaschenDiff(NativeTeethControl* a)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        return that.TaschenDiff;
    }


    /// <summary>
    /// The incoming bool is also read as a single byte; any nonzero byte arrives as true.
    /// </summary>
    public static unsafe void SetTaschenDiff(NativeTeethControl* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        that.TaschenDiff = value;
    }


    /// <summary>
    /// The float passes through unchanged in both directions; no range is enforced here.
    /// </summary>
    public static unsafe float GetTTSchwelle(NativeTeethControl* a)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        return that.TTSchwelle;
    }


    /// <summary>
    /// Writes TTSchwelle directly; any float, including NaN or a negative value, reaches the
    /// property as given.
    /// </summary>
    public static unsafe void SetTTSchwelle(NativeTeethControl* a, float value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        that.TTSchwelle = value;
    }

    /// <summary>
    /// Another one-byte bool getter, paired with the setter below.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool GetTaschenTiefenVerlauf(NativeTeethControl* a)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        return that.TaschenTiefenVerlauf;
    }


    public static unsafe void SetTaschenTiefenVerlauf(NativeTeethControl* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        that.TaschenTiefenVerlauf = value;
    }

    #endregion CGTeeth

    #region CGTooth

    /// <summary>
    /// Returns the Tooth value of the selected item, or -1 when nothing is selected.
    /// </summary>
    public static unsafe int GetSelectedToothIndex(NativeTeethControl* a)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        // SelectedItem is cast with as, so a selected object that is not a CGTooth is treated the
        // same as no selection.
        CGTooth t = that.SelectedItem as CGTooth;
        if (t != null)
        {
            return t.Tooth;
        }
        else
        {
            // -1 marks no selection for the native caller.
            return -1;
        }
    }

    /// <summary>
    /// The value is used as a key into Teeth; a key with no entry clears the selection.
    /// </summary>
    public static unsafe void SetSelectedToothIndex(NativeTeethControl* a, int value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        CGTooth t = default(CGTooth);
        t = null;
        // An absent key leaves t null (it was cleared just above), which sends control to the else
        // branch.
        that.Teeth.TryGetValue(value, out t);
        if (t != null)
        {
            // Selecting the tooth is done first, then Focus is requested on the tooth element
            // itself.
            that.SelectedItem = t;
            t.Focus();
        }
        else
        {
            // An unknown key, for example -1, deselects instead of keeping the previous selection.
            that.SelectedItem = null;
        }
    }

    /// <summary>
    /// Reports which sector of the tooth stored under index is selected, or -1 when Teeth has no
    /// such key.
    /// </summary>
    public static unsafe CGToothSector.ToothSectorIndex GetToothSector(NativeTeethControl* a, int index)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        CGTooth t = default(CGTooth);
        t = null;
        that.Teeth.TryGetValue(index, out t);
        if (t != null)
        {
            // The allebex.CGToothSector value is converted to CGToothSector.ToothSectorIndex by
            // its numeric value; a sector stored as 2 comes back as the ToothSectorIndex member
            // with value 2.
            return (CGToothSector.ToothSectorIndex)t.SelectedToothSector;
        }
        else
        {
            // -1 goes through the same numeric cast, so the caller must test for the value -1
            // rather than for a named member.
            return (CGToothSector.ToothSectorIndex)(-1);
        }
    }

    /// <summary>
    /// Does nothing when Teeth has no entry for index; the caller gets no signal that the write was
    /// dropped.
    /// </summary>
    public static unsafe void SetToothSector(NativeTeethControl* a, int index, CGToothSector.ToothSectorIndex value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        CGTooth t = default(CGTooth);
        t = null;
        that.Teeth.TryGetValue(index, out t);

        if (t != null)
        {
            // Numeric cast in the opposite direction from GetToothSector, so the two enums must
            // keep matching values.
            t.SelectedToothSector = (allebex.CGToothSector)value;
        }
    }


    /// <summary>
    /// Returns the tooth's visible-sector value as an unsigned number, or 0 when Teeth has no such
    /// key.
    /// </summary>
    public static unsafe uint GetVisibleToothSectors(NativeTeethControl* a, int index)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        CGTooth t = default(CGTooth);
        t = null;
        that.Teeth.TryGetValue(index, out t);

        if (t != null)
        {
            // The int from GetVisibleToothSectors is reinterpreted without a range check, so -1
            // becomes 4294967295.
            return (uint)(t.GetVisibleToothSectors());
        }
        // 0 is also what the native side sees when the key is missing, so it cannot tell a missing
        // tooth from a tooth whose value is 0.
        return 0u;
    }

    /// <summary>
    /// Counterpart of GetVisibleToothSectors; a missing key is silently ignored.
    /// </summary>
    public static unsafe void SetVisibleToothSectors(NativeTeethControl* a, int index, uint value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        CGTooth t = default(CGTooth);
        t = null;
        that.Teeth.TryGetValue(index, out t);

        if (t != null)
        {
            // The uint is cast to int without a range check, so 0x80000000 arrives as -2147483648.
            t.SetVisibleToothSectors((int)value);
        }
    }


    /// <summary>
    /// Sets the tooltip of one tooth; the native string is only read when the tooth exists.
    /// </summary>
    public static unsafe void SetToothToolTip(NativeTeethControl* a, int index, NativeString* @value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        CGTooth t = default(CGTooth);
        t = null;
        that.Teeth.TryGetValue(index, out t);

        if (t != null)
        {
            // Same copy and GetCachedString path as the control-level setters, so equal tooltip
            // texts go through the same cache.
            string tooltip = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));

            t.ToolTip = tooltip;
        }
    }


    /// <summary>
    /// Gives one tooth a background derived from a color kind; a missing key leaves everything
    /// unchanged.
    /// </summary>
    public static unsafe void SetToothBackground(NativeTeethControl* a, int index, CGColor.ColorKind value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        CGTooth t = default(CGTooth);
        t = null;
        that.Teeth.TryGetValue(index, out t);

        if (t != null)
        {
            // The native enum value is cast to allebex.CGColor by number, and CGHelper.GetCGColor
            // turns it into the value assigned to Background.
            t.Background = CGHelper.GetCGColor((allebex.CGColor)value);
        }
    }


    /// <summary>
    /// Maps the native selection kind onto WPF's SelectionMode by number alone.
    /// </summary>
    public static unsafe void SetSelectionMode(NativeTeethControl* a, CGSelectionMode.SelectionKind value)
    {
        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        // WPF defines Single as 0, Multiple as 1 and Extended as 2, so a SelectionKind value of 2
        // selects Extended.
        that.SelectionMode = (System.Windows.Controls.SelectionMode)(value);
    }



    /// <summary>
    /// This overload passes SelectionChanged to a SelectionChangedEventBinder, the same binder type
    /// used for date pickers.
    /// </summary>
    public static unsafe void BindSelectionChanged(NativeTeethControl* a, DateChangedEventPtr* _event)
    {
        // The native control object itself is registered as the event handler owner before any
        // managed subscription exists.
        RegisterEventHandler((CWPFEventHandler*)a, _event, null, null);

        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        // A new binder is created on every call, so binding twice adds two handlers and each
        // selection change reaches the native event twice.
        SelectionChangedEventBinder e = new SelectionChangedEventBinder(_event);
        that.SelectionChanged += e.OnEvent;
    }


    /// <summary>
    /// Same order as the overload above, but this binder also receives the native control pointer
    /// a, not just the event pointer.
    /// </summary>
    public static unsafe void BindSelectionChanged(NativeTeethControl* a, NativeTeethSelectionChangedEvent* _event)
    {
        RegisterEventHandler((CWPFEventHandler*)a, _event, null, null);

        CGTeeth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
        // TeethEventBinder gets both a and _event, so OnEvent can reach the native control when
        // the event fires.
        TeethEventBinder e = new TeethEventBinder(a, _event);
        that.SelectionChanged += e.OnEvent;
    }


    /// <summary>
    /// Binds by name inside a dialog instead of through a control pointer.
    /// </summary>
    public static unsafe void BindSelectionChanged(NativeString* @name, CWPFDialog* dialog, DateChangedEventPtr* _event)
    {
        // The handler owner here is the CWPFEventHandler found 152 bytes into the dialog object,
        // not a control.
        RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), _event, null, null);
        // FindNodeByName searches the dialog for an element with this name; the as cast yields
        // null if the element found is not a CGTeeth.
        CGTeeth that = FindNodeByName((CWPFWndBase*)dialog, name) as CGTeeth;
        SelectionChangedEventBinder e = new SelectionChangedEventBinder(_event);
        // Each call again adds a separate handler to the same SelectionChanged event.
        that.SelectionChanged += e.OnEvent;
    }


    /// <summary>
    /// Before creating anything, stores the owning window pointer at offset 36 of the native tooth.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool InitializeToothItem(NativeTooth* a, CWPFWndBase* wnd)
    {
        *(CWPFWndBase**)((nint)a + 36) = wnd;
        // The managed object must be stored in the control reference at offset 28 before
        // netFrameworkElement_get can read it back.
        NativeControlRef* control = (NativeControlRef*)((nint)a + 28);
        // Creates a new CGTooth on each call and stores it in the control reference, so a second
        // call replaces the element stored by the first.
        netFrameworkElement_set(control, new CGTooth());
        // Reads the element back through the same reference so that its Name can be set on the
        // stored instance.
        FrameworkElement element = netFrameworkElement_get(control);
        // The element's name comes from the native string at offset 24 of the tooth object, passed
        // through GetCachedString.
        element.Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((nint)a + 24))));
        *(sbyte*)((nint)a + 40) = 1;
        // After a byte at offset 40 is set to 1, this path always reports true; nothing here
        // returns false.
        return true;
    }


    /// <summary>
    /// Returns the int Tooth value directly, with no narrowing.
    /// </summary>
    public static unsafe int GetTooth(NativeTooth* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Tooth;
    }


    /// <summary>
    /// Writes Tooth with no range check; the value used to select or find this tooth in Teeth is
    /// not updated here.
    /// </summary>
    public static unsafe void SetTooth(NativeTooth* a, int value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Tooth = value;
    }


    /// <summary>
    /// char fields cross as sbyte: the cast keeps the low 8 bits, so 'B' (66) returns 66 and char
    /// 0xFFC8 returns -56.
    /// </summary>
    public static unsafe sbyte GetBefund(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Befund;
    }


    public static unsafe void SetBefund(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        // sbyte to char sign-extends, so -56 is stored as char 0xFFC8; the getter then returns -56
        // again, and every byte value survives the round trip.
        that.Befund = (char)(value);
    }


    /// <summary>
    /// Same char and sbyte round trip as Befund, applied to CariesFlaeche.
    /// </summary>
    public static unsafe sbyte GetCariesFlaeche(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).CariesFlaeche;
    }


    public static unsafe void SetCariesFlaeche(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.CariesFlaeche = (char)(value);
    }


    /// <summary>
    /// FlgFlaeche uses the same one-byte char mapping.
    /// </summary>
    public static unsafe sbyte GetFlgFlaeche(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).FlgFlaeche;
    }


    public static unsafe void SetFlgFlaeche(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.FlgFlaeche = (char)(value);
    }


    /// <summary>
    /// InlayFlaeche: a char kept on the tooth, exposed to native code as sbyte.
    /// </summary>
    public static unsafe sbyte GetInlayFlaeche(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).InlayFlaeche;
    }


    public static unsafe void SetInlayFlaeche(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.InlayFlaeche = (char)(value);
    }


    /// <summary>
    /// AFlgFlaeche is a separate field from FlgFlaeche, with the same conversions.
    /// </summary>
    public static unsafe sbyte GetAFlgFlaeche(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).AFlgFlaeche;
    }


    public static unsafe void SetAFlgFlaeche(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.AFlgFlaeche = (char)(value);
    }


    /// <summary>
    /// The per-tooth WfKanal is one char, unlike the control-level WfKanaele string.
    /// </summary>
    public static unsafe sbyte GetWfKanal(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).WfKanal;
    }


    public static unsafe void SetWfKanal(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.WfKanal = (char)(value);
    }


    /// <summary>
    /// WkKanal uses the same char mapping as WfKanal.
    /// </summary>
    public static unsafe sbyte GetWkKanal(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).WkKanal;
    }


    public static unsafe void SetWkKanal(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.WkKanal = (char)(value);
    }


    /// <summary>
    /// The per-tooth Vital is a char; the setter with the same name taking a NativeString targets
    /// the teeth control instead.
    /// </summary>
    public static unsafe sbyte GetVital(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Vital;
    }


    public static unsafe void SetVital(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Vital = (char)(value);
    }


    /// <summary>
    /// Roe round-trips through sbyte like the other char fields.
    /// </summary>
    public static unsafe sbyte GetRoe(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Roe;
    }


    public static unsafe void SetRoe(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Roe = (char)(value);
    }


    /// <summary>
    /// P on the tooth is a char, read and written through sbyte.
    /// </summary>
    public static unsafe sbyte GetP(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).P;
    }


    public static unsafe void SetP(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.P = (char)(value);
    }


    /// <summary>
    /// Cp: the same getter and setter pattern as P.
    /// </summary>
    public static unsafe sbyte GetCp(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Cp;
    }


    public static unsafe void SetCp(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Cp = (char)(value);
    }


    /// <summary>
    /// The per-tooth KronenArt is a char; the control-level version is a string.
    /// </summary>
    public static unsafe sbyte GetKronenArt(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).KronenArt;
    }


    public static unsafe void SetKronenArt(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.KronenArt = (char)(value);
    }


    /// <summary>
    /// ImplantatArt uses the same char round trip.
    /// </summary>
    public static unsafe sbyte GetImplantatArt(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).ImplantatArt;
    }


    public static unsafe void SetImplantatArt(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.ImplantatArt = (char)(value);
    }


    /// <summary>
    /// Unlike the char fields, the per-tooth Zahnstein is a bool and crosses as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool GetZahnstein(NativeTooth* a)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        return that.Zahnstein;
    }


    /// <summary>
    /// Any nonzero byte from the native side becomes true.
    /// </summary>
    public static unsafe void SetZahnstein(NativeTooth* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Zahnstein = value;
    }


    /// <summary>
    /// Native GetApi reads the managed API char.
    /// </summary>
    public static unsafe sbyte GetApi(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).API;
    }


    public static unsafe void SetApi(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.API = (char)(value);
    }


    /// <summary>
    /// Native GetPbi reads the managed PBI char.
    /// </summary>
    public static unsafe sbyte GetPbi(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).PBI;
    }


    public static unsafe void SetPbi(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.PBI = (char)(value);
    }


    /// <summary>
    /// Zusatz1 to Zusatz5 each have their own char getter and setter pair of the same shape.
    /// </summary>
    public static unsafe sbyte GetZusatz1(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Zusatz1;
    }


    public static unsafe void SetZusatz1(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Zusatz1 = (char)(value);
    }


    public static unsafe sbyte GetZusatz2(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Zusatz2;
    }


    public static unsafe void SetZusatz2(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Zusatz2 = (char)(value);
    }


    public static unsafe sbyte GetZusatz3(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Zusatz3;
    }


    public static unsafe void SetZusatz3(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Zusatz3 = (char)(value);
    }


    public static unsafe sbyte GetZusatz4(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Zusatz4;
    }


    public static unsafe void SetZusatz4(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Zusatz4 = (char)(value);
    }


    /// <summary>
    /// Last of the Zusatz getters; values outside the low 8 bits of the char are cut off on the way
    /// out.
    /// </summary>
    public static unsafe sbyte GetZusatz5(NativeTooth* a)
    {
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).Zusatz5;
    }


    public static unsafe void SetZusatz5(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.Zusatz5 = (char)(value);
    }


    /// <summary>
    /// The Lage accessors share the char round trip. The CGTooth region ends with GetLageLin; its tooth
    /// setter and the LageZha pair follow in Module1.CustomControlsAndContainers.cs.
    /// </summary>
    public static unsafe sbyte GetLageMes(NativeTooth* a)
    {
        // Lage values are chars on each tooth but strings on the teeth control.
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).LageMes;
    }


    public static unsafe void SetLageMes(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        // A negative sbyte is sign-extended into the char, as with Befund.
        that.LageMes = (char)(value);
    }


    public static unsafe sbyte GetLageOcc(NativeTooth* a)
    {
        // LageOcc follows the same char and sbyte conversions.
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).LageOcc;
    }


    public static unsafe void SetLageOcc(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.LageOcc = (char)(value);
    }


    public static unsafe sbyte GetLageDis(NativeTooth* a)
    {
        // LageDis is read back with the same low-byte truncation.
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).LageDis;
    }


    public static unsafe void SetLageDis(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.LageDis = (char)(value);
    }


    public static unsafe sbyte GetLageVes(NativeTooth* a)
    {
        // LageVes getter with the same conversions.
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).LageVes;
    }


    public static unsafe void SetLageVes(NativeTooth* a, sbyte value)
    {
        CGTooth that = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth;
        that.LageVes = (char)(value);
    }


    public static unsafe sbyte GetLageLin(NativeTooth* a)
    {
        // Returns the low byte of LageLin as sbyte, like the other Lage getters.
        return (sbyte)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTooth).LageLin;
    }

    #endregion CGTooth
}
