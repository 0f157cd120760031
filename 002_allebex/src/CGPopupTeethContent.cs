/*
 * Shows a set of toggle buttons for teeth and keeps them in sync with the comma-separated text of
 * a target TextBox or editable ComboBox. When the target changes, the text is parsed into a bool
 * array indexed by tooth position, and the array is pushed to the buttons. Each button click
 * updates the array and rewrites the text at once, merging adjacent set teeth into ranges. Cancel
 * restores the text captured when the target was set, and OK keeps it; both then raise the same
 * bubbling Click event.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace allebex
{
	public partial class CGPopupTeethContent : UserControl
	{
		private const int NumTeeth = 52;
		/// <summary>
		/// Each change of Target clears the selection and re-parses the new target's text.
		/// </summary>
		public static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(UIElement), typeof(CGPopupTeethContent), new PropertyMetadata(OnChangeTarget));
		/// <summary>
		/// Raised by both OK and Cancel, so a host can react the same way to either, for example by
		/// closing the popup.
		/// </summary>
		public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CGPopupTeethContent));

		/// <summary>
		/// Lets XAML set Target by an element's name instead of by a binding.
		/// </summary>
		[System.ComponentModel.TypeConverterAttribute(typeof(NameReferenceConverter))]
		public UIElement Target
		{
			get
			{
				return (UIElement)GetValue(TargetProperty);
			}
			set
			{
				SetValue(TargetProperty, value);
			}
		}

		public event RoutedEventHandler Click
		{
			add
			{
				AddHandler(ClickEvent, value);
			}
			remove
			{
				RemoveHandler(ClickEvent, value);
			}
		}

		/// <summary>
		/// Indexed by CGTeeth positions, not by tooth numbers; m_ToothButtons uses the same
		/// indexing.
		/// </summary>
		private bool[] m_Teeth = new bool[NumTeeth];
		private ToggleButton[] m_ToothButtons = new ToggleButton[NumTeeth];
		private TextBox m_TextBox;
		/// <summary>
		/// Text of the target at the moment it was set, restored by Cancel.
		/// </summary>
		private string m_OldText;

		public CGPopupTeethContent()
		{
			InitializeComponent();

			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			for(int i = 0; i < NumTeeth; i++)
			{
				int t = CGTeeth.Index2Tooth(i);
				// Buttons are named "T" followed by the tooth number, so the lookup goes through
				// Index2Tooth.
				m_ToothButtons[i] = FindName("T" + t) as ToggleButton;
			}

			// Target may already have been set before load, when no buttons had been found yet, so
			// the parse is repeated here to show it.
			OnChangeTarget();
		}

		private static void OnChangeTarget(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CGPopupTeethContent).OnChangeTarget();
		}

		private void OnChangeTarget()
		{
			ClearTeeth();

			m_TextBox = Target as TextBox;
			if(m_TextBox == null)
			{
				ComboBox comboBox = Target as ComboBox;
				if(comboBox != null)
				{
					// For an editable ComboBox, the text lives in the template part
					// PART_EditableTextBox.
					m_TextBox = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
				}
			}
			if(m_TextBox != null)
			{
				m_OldText = m_TextBox.Text;

				// Group 1 captures the first item and group 2 captures each further item, so
				// "OK,35-37" gives "OK" and then "35-37". An empty string does not match.
				Match match = Regex.Match(m_OldText, @"^(.+?)(?:,(.+?))*$");
				if(match.Success)
				{
					for(int i = 1; i < match.Groups.Count; i++)
					{
						Group group = match.Groups[i];

						for(int j = 0; j < group.Captures.Count; j++)
						{
							string c = group.Captures[j].Value;

							//Special Handling
							if(c.Equals("OK"))
							{
								c = "18-28";
							}
							else if(c.Equals("UK"))
							{
								c = "38-48";
							}

							// Only two-digit tokens are accepted; anything else with no dash at
							// index 2 is ignored.
							if(c.Length == 2)
							{
								int t = 0;
								if(int.TryParse(c, out t))
								{
									SetTooth(t);
								}
							}
							else if(c.Length == 5 && c[2] == '-')
							{
								int t1 = 0, t2 = 0;
								if(int.TryParse(c.Substring(0, 2), out t1) && int.TryParse(c.Substring(3, 2), out t2))
								{
									// SetTeeth accepts the two ends in either order.
									SetTeeth(t1, t2, true);
								}
							}
						}
					}

					TeethToScreen();
				}
			}
		}

		private void OnClickOK(object sender, RoutedEventArgs e)
		{
			RaiseEvent(new RoutedEventArgs(ClickEvent, this));
		}

		private void OnClickCancel(object sender, RoutedEventArgs e)
		{
			if(m_TextBox != null)
			{
				m_TextBox.Text = m_OldText;
			}

			RaiseEvent(new RoutedEventArgs(ClickEvent, this));
		}

		private void OnClickClear(object sender, RoutedEventArgs e)
		{
			ClearTeeth();
			TeethToScreen();
			TeethToText();
		}

		private void OnClickT(object sender, RoutedEventArgs e)
		{
			ButtonBase b = sender as ButtonBase;
			if(b != null)
			{
				// Drops the leading "T" of the button name to get the tooth number or the row
				// keyword.
				string name = b.Name.Substring(1);

				//Special Handling
				if(name.Equals("OK"))
				{
					// Toggles the whole range: if every index from 0 to 15 is set, the range is
					// cleared; otherwise all of it is set.
					SetTeeth(18, 28, !HasTeethInRow(0, 15));
					TeethToScreen();
				}
				else if(name.Equals("UK"))
				{
					SetTeeth(38, 48, !HasTeethInRow(16, 31));
					TeethToScreen();
				}
				else
				{
					int t = 0;
					if(int.TryParse(name, out t))
					{
						int i = CGTeeth.Tooth2Index(t);
						// The button's own IsChecked has already flipped, so the array copies it
						// rather than toggling.
						m_Teeth[i] = m_ToothButtons[i].IsChecked.GetValueOrDefault();
					}
				}

				TeethToText();
			}
		}

		private void ClearTeeth()
		{
			SetArray(m_Teeth, 0, NumTeeth - 1, false);
		}

		private void SetTooth(int t)
		{
			int i = CGTeeth.Tooth2Index(t);
			if(i >= 0)
			{
				m_Teeth[i] = true;
			}
		}

		private void SetTeeth(int t1, int t2, bool value)
		{
			int i1 = CGTeeth.Tooth2Index(t1);
			int i2 = CGTeeth.Tooth2Index(t2);

			// The range is only applied if Tooth2Index returns a non-negative index for both ends.
			if(i1 >= 0 && i2 >= 0)
			{
				//R-L ordering
				if(i2 < i1)
				{
					int i = i1;
					i1 = i2;
					i2 = i;
				}

				SetArray(m_Teeth, i1, i2, value);
			}
		}

		private void SetArray(bool[] teeth, int i1, int i2, bool value)
		{
			for(int i = i1; i <= i2; i++)
			{
				teeth[i] = value;
			}
		}

		private void TeethToScreen()
		{
			// Before OnLoaded the buttons are not found yet; OnLoaded shows the teeth then.
			for(int i = 0; i < NumTeeth; i++)
			{
				if(m_ToothButtons[i] != null)
				{
					m_ToothButtons[i].IsChecked = m_Teeth[i];
				}
			}
		}

		private void ScreenToTeeth()
		{
			for(int i = 0; i < NumTeeth; i++)
			{
				m_Teeth[i] = m_ToothButtons[i].IsChecked.GetValueOrDefault();
			}
		}

		private void TeethToText()
		{
			if(m_TextBox != null)
			{
				StringBuilder text = new StringBuilder();
				// A copy is used so that rows written as "OK" or "UK" can be blanked without
				// changing m_Teeth.
				bool[] teeth = m_Teeth.Clone() as bool[];

				if(HasTeethInRow(0, 15))
				{
					AddString(text, "OK");
					SetArray(teeth, 0, 15, false);
				}

				if(HasTeethInRow(16, 31))
				{
					AddString(text, "UK");
					SetArray(teeth, 16, 31, false);
				}

				// These spans split the indices into four rows so that ranges never cross from one
				// row into another.
				TeethRowToText(text, teeth, 0, 15);
				TeethRowToText(text, teeth, 16, 31);
				TeethRowToText(text, teeth, 32, 41);
				TeethRowToText(text, teeth, 42, 51);

				m_TextBox.Text = text.ToString();
			}
		}

		private void TeethRowToText(StringBuilder text, bool[] teeth, int i1, int i2)
		{
			int i = i1;

			while(i <= i2)
			{
				// Skips unset entries but stops at i2 so that teeth[i] is never read past the row.
				while(!teeth[i] && i < i2)
				{
					i++;
				}

				if(!teeth[i] && i == i2)
				{
					//Nothing to Add
					return;
				}

				//Possible Start
				int j = i;
				// Extends the run while the next index is set, e.g. set indices 3, 4 and 5 give
				// one range from Index2Tooth(3) to Index2Tooth(5).
				while(j < i2 && teeth[j + 1])
				{
					j++;
				}

				//Found Range
				int t = CGTeeth.Index2Tooth(i);
				if(i == j)
				{
					AddString(text, t.ToString());
				}
				else
				{
					int t2 = CGTeeth.Index2Tooth(j);
					AddString(text, t.ToString() + "-" + t2.ToString());
				}

				//Move Past the End
				i = j + 1;
			}
		}

		/// <summary>
		/// True only if every index from i1 to i2 inclusive is set.
		/// </summary>
		private bool HasTeethInRow(int i1, int i2)
		{
			for(int i = i1; i <= i2; i++)
			{
				if(!m_Teeth[i])
				{
					return false;
				}
			}

			return true;
		}

		private void AddString(StringBuilder sb, string s)
		{
			if(sb.Length > 0)
			{
				sb.Append(',');
			}
			sb.Append(s);
		}
	}
}
