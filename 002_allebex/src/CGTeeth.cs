/*
 * Keeps a dental chart's findings as strings and spreads them over 52 tooth controls. Each public
 * finding property goes through SetFinding, which records the string in m_Pending. Unless
 * DoBeginInit has opened a batch, SetFinding then runs DoEndInit at once, which writes one
 * character per slot into the matching CGTooth property. GetFinding returns the pending string if
 * there is one, and otherwise rebuilds a string from the teeth in slot order. Gebiss switches
 * milk-tooth visibility and the Par flag on every tooth, and PrepareContainerForItemOverride
 * places each tooth's list item in the chart grid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace allebex
{
    /// <summary>
    /// The dental chart: 52 CGTooth items, laid out in the four rows of CGPopupTeethContent. A
    /// findings string holds one character per slot (slot i is tooth Index2Tooth(i)); setting it
    /// hands each character to its tooth, reading it collects them again.
    /// </summary>
    public class CGTeeth : ListBox
    {
        /// <summary>
        /// Slot count. It equals the length of s_Teeth and bounds every slot loop, so the two must
        /// change together.
        /// </summary>
        private const int NumTeeth = 52;

        /// <summary>
        /// Slot order: 0–15 are the upper permanent row (18–11, then 21–28), 16–31 the lower
        /// permanent row, 32–41 the upper milk teeth and 42–51 the lower milk teeth. The order
        /// fixes which character of a findings string belongs to which tooth and where the tooth
        /// sits in the grid. Each number must occur once, or Dictionary.Add in the constructor
        /// throws.
        /// </summary>
        private static readonly int[] s_Teeth =
        {
            18, 17, 16, 15, 14, 13, 12, 11, 21, 22, 23, 24, 25, 26, 27, 28,
            38, 37, 36, 35, 34, 33, 32, 31, 41, 42, 43, 44, 45, 46, 47, 48,
            55, 54, 53, 52, 51, 61, 62, 63, 64, 65,
            75, 74, 73, 72, 71, 81, 82, 83, 84, 85
        };

        /// <summary>
        /// This is the last value given to Gebiss. Until the first set, all teeth keep their
        /// default Visible, milk teeth included, and Par stays false.
        /// </summary>
        private CGGebiss m_Gebiss;
        /// <summary>
        /// True only between DoBeginInit and DoEndInit; while it is false, each finding setter
        /// applies at once.
        /// </summary>
        private bool m_Init;
        /// <summary>
        /// Holds the latest unapplied string for each tooth property. A second set of the same
        /// finding replaces the first, and DoEndInit empties the dictionary.
        /// </summary>
        private Dictionary<DependencyProperty, string> m_Pending = new Dictionary<DependencyProperty, string>();

        static CGTeeth()
        {
            // Makes WPF look up the default style under CGTeeth rather than ListBox, so the chart
            // gets its own template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGTeeth), new FrameworkPropertyMetadata(typeof(CGTeeth)));
        }

        public CGTeeth()
        {
            // Each slot gets its own CGTooth, kept both in Teeth for lookup by number and in Items
            // in slot order, so item index and slot index match.
            Teeth = new Dictionary<int, CGTooth>();
            foreach (int t in s_Teeth)
            {
                CGTooth tooth = new CGTooth { Tooth = t };
                Teeth.Add(t, tooth);
                Items.Add(tooth);
            }
        }

        public static int Index2Tooth(int index)
        {
            // Any index outside 0–51 gives -1; for example, Index2Tooth(52) is -1 and
            // Index2Tooth(32) is 55.
            return index >= 0 && index < NumTeeth ? s_Teeth[index] : -1;
        }

        public static int Tooth2Index(int tooth)
        {
            // Linear search. A number not in the chart gives -1; for example, Tooth2Index(19) is
            // -1 and Tooth2Index(55) is 32.
            return Array.IndexOf(s_Teeth, tooth);
        }

        #region Properties
        /// <summary>
        /// The teeth by FDI number.
        /// </summary>
        public Dictionary<int, CGTooth> Teeth { get; private set; }

        /// <summary>
        /// Only the four-row chart shows the milk teeth (slots 32 to 51); the PAR charts show the
        /// PAR findings on each tooth.
        /// </summary>
        public CGGebiss Gebiss
        {
            get { return m_Gebiss; }
            set
            {
                m_Gebiss = value;
                // This runs on every set, even with an unchanged value, and the item containers
                // follow these Visibility values through the binding made in
                // PrepareContainerForItemOverride.
                for (int i = 32; i < NumTeeth; i++)
                {
                    Teeth[s_Teeth[i]].Visibility = value == CGGebiss.Vierzeilig ? Visibility.Visible : Visibility.Collapsed;
                }
                foreach (CGTooth tooth in Teeth.Values)
                {
                    // Par is reset on all 52 teeth each time, so switching away from the PAR
                    // charts clears it again.
                    tooth.Par = value == CGGebiss.PAR || value == CGGebiss.ZweizeiligMitPAR;
                }
            }
        }

        /// <summary>
        /// Each finding pairs one CGTooth property with a string of one character per slot. A new
        /// finding needs a char or bool property on CGTooth, since DoEndInit and GetFinding handle
        /// only those two types.
        /// </summary>
        public string Befund { get { return GetFinding(CGTooth.BefundProperty); } set { SetFinding(CGTooth.BefundProperty, value); } }
        public string CariesFlaechen { get { return GetFinding(CGTooth.CariesFlaecheProperty); } set { SetFinding(CGTooth.CariesFlaecheProperty, value); } }
        public string FlgFlaechen { get { return GetFinding(CGTooth.FlgFlaecheProperty); } set { SetFinding(CGTooth.FlgFlaecheProperty, value); } }
        public string InlayFlaechen { get { return GetFinding(CGTooth.InlayFlaecheProperty); } set { SetFinding(CGTooth.InlayFlaecheProperty, value); } }
        public string AFlgFlaechen { get { return GetFinding(CGTooth.AFlgFlaecheProperty); } set { SetFinding(CGTooth.AFlgFlaecheProperty, value); } }
        public string WfKanaele { get { return GetFinding(CGTooth.WfKanalProperty); } set { SetFinding(CGTooth.WfKanalProperty, value); } }
        public string WkKanaele { get { return GetFinding(CGTooth.WkKanalProperty); } set { SetFinding(CGTooth.WkKanalProperty, value); } }
        public string Vital { get { return GetFinding(CGTooth.VitalProperty); } set { SetFinding(CGTooth.VitalProperty, value); } }
        public string Roe { get { return GetFinding(CGTooth.RoeProperty); } set { SetFinding(CGTooth.RoeProperty, value); } }
        public string P { get { return GetFinding(CGTooth.PProperty); } set { SetFinding(CGTooth.PProperty, value); } }
        public string Cp { get { return GetFinding(CGTooth.CpProperty); } set { SetFinding(CGTooth.CpProperty, value); } }
        public string KronenArt { get { return GetFinding(CGTooth.KronenArtProperty); } set { SetFinding(CGTooth.KronenArtProperty, value); } }
        public string ImplantatArt { get { return GetFinding(CGTooth.ImplantatArtProperty); } set { SetFinding(CGTooth.ImplantatArtProperty, value); } }
        public string Zahnstein { get { return GetFinding(CGTooth.ZahnsteinProperty); } set { SetFinding(CGTooth.ZahnsteinProperty, value); } }
        public string API { get { return GetFinding(CGTooth.APIProperty); } set { SetFinding(CGTooth.APIProperty, value); } }
        public string PBI { get { return GetFinding(CGTooth.PBIProperty); } set { SetFinding(CGTooth.PBIProperty, value); } }
        public string Zusatz1 { get { return GetFinding(CGTooth.Zusatz1Property); } set { SetFinding(CGTooth.Zusatz1Property, value); } }
        public string Zusatz2 { get { return GetFinding(CGTooth.Zusatz2Property); } set { SetFinding(CGTooth.Zusatz2Property, value); } }
        public string Zusatz3 { get { return GetFinding(CGTooth.Zusatz3Property); } set { SetFinding(CGTooth.Zusatz3Property, value); } }
        public string Zusatz4 { get { return GetFinding(CGTooth.Zusatz4Property); } set { SetFinding(CGTooth.Zusatz4Property, value); } }
        public string Zusatz5 { get { return GetFinding(CGTooth.Zusatz5Property); } set { SetFinding(CGTooth.Zusatz5Property, value); } }
        public string LageMes { get { return GetFinding(CGTooth.LageMesProperty); } set { SetFinding(CGTooth.LageMesProperty, value); } }
        public string LageOcc { get { return GetFinding(CGTooth.LageOccProperty); } set { SetFinding(CGTooth.LageOccProperty, value); } }
        public string LageDis { get { return GetFinding(CGTooth.LageDisProperty); } set { SetFinding(CGTooth.LageDisProperty, value); } }
        public string LageVes { get { return GetFinding(CGTooth.LageVesProperty); } set { SetFinding(CGTooth.LageVesProperty, value); } }
        public string LageLin { get { return GetFinding(CGTooth.LageLinProperty); } set { SetFinding(CGTooth.LageLinProperty, value); } }
        public string LageZha { get { return GetFinding(CGTooth.LageZhaProperty); } set { SetFinding(CGTooth.LageZhaProperty, value); } }
        public string TaschenTiefeD { get { return GetFinding(CGTooth.TaschenTiefeDProperty); } set { SetFinding(CGTooth.TaschenTiefeDProperty, value); } }
        public string TaschenTiefeM { get { return GetFinding(CGTooth.TaschenTiefeMProperty); } set { SetFinding(CGTooth.TaschenTiefeMProperty, value); } }
        public string TaschenTiefeF { get { return GetFinding(CGTooth.TaschenTiefeFProperty); } set { SetFinding(CGTooth.TaschenTiefeFProperty, value); } }
        public string TaschenTiefeO { get { return GetFinding(CGTooth.TaschenTiefeOProperty); } set { SetFinding(CGTooth.TaschenTiefeOProperty, value); } }
        public string TaschenTiefeD2 { get { return GetFinding(CGTooth.TaschenTiefeD2Property); } set { SetFinding(CGTooth.TaschenTiefeD2Property, value); } }
        public string TaschenTiefeM2 { get { return GetFinding(CGTooth.TaschenTiefeM2Property); } set { SetFinding(CGTooth.TaschenTiefeM2Property, value); } }
        public string LockerungsGrad { get { return GetFinding(CGTooth.LockerungsGradProperty); } set { SetFinding(CGTooth.LockerungsGradProperty, value); } }
        public string LockerungsGrad2 { get { return GetFinding(CGTooth.LockerungsGrad2Property); } set { SetFinding(CGTooth.LockerungsGrad2Property, value); } }
        public string ZahnHalsHoehe { get { return GetFinding(CGTooth.ZahnHalsHoeheProperty); } set { SetFinding(CGTooth.ZahnHalsHoeheProperty, value); } }
        public string ZahnHalsHoehe2 { get { return GetFinding(CGTooth.ZahnHalsHoehe2Property); } set { SetFinding(CGTooth.ZahnHalsHoehe2Property, value); } }
        public string Furkation { get { return GetFinding(CGTooth.FurkationProperty); } set { SetFinding(CGTooth.FurkationProperty, value); } }
        public string Rezession { get { return GetFinding(CGTooth.RezessionProperty); } set { SetFinding(CGTooth.RezessionProperty, value); } }
        public string BehGeplant { get { return GetFinding(CGTooth.BehGeplantProperty); } set { SetFinding(CGTooth.BehGeplantProperty, value); } }
        public string BOP { get { return GetFinding(CGTooth.BOPProperty); } set { SetFinding(CGTooth.BOPProperty, value); } }
        public string Nischen { get { return GetFinding(CGTooth.NischenProperty); } set { SetFinding(CGTooth.NischenProperty, value); } }
        public string APIPBI { get { return GetFinding(CGTooth.APIPBIProperty); } set { SetFinding(CGTooth.APIPBIProperty, value); } }

        // Findings and settings without a tooth counterpart are kept on the chart.
        public string KcBefund { get; set; }
        /// <summary>
        /// Like KcBefund, these are plain auto-properties: setting them raises no change
        /// notification and touches no tooth.
        /// </summary>
        public string Textbefund { get; set; }
        public bool TaschenDiff { get; set; }
        public float TTSchwelle { get; set; }
        public bool TaschenTiefenVerlauf { get; set; }
        #endregion

        #region Findings
        /// <summary>
        /// Between DoBeginInit and DoEndInit the findings are only collected; outside they are
        /// handed to the teeth at once.
        /// </summary>
        public void DoBeginInit()
        {
            // This only raises the flag; strings already pending stay pending until DoEndInit.
            m_Init = true;
        }

        public void DoEndInit()
        {
            // The flag drops before the findings are written, so any later setter applies
            // immediately again.
            m_Init = false;
            foreach (KeyValuePair<DependencyProperty, string> finding in m_Pending)
            {
                // Every finding is written to all 52 slots. Characters past index 51 are ignored,
                // and a null string blanks every tooth. Example: Befund "ab" gives tooth 18 'a',
                // tooth 17 'b', and every other tooth a blank.
                for (int i = 0; i < NumTeeth; i++)
                {
                    // A short string leaves the remaining teeth blank; Zahnstein is set by any
                    // character but blank and '0'.
                    char c = finding.Value != null && i < finding.Value.Length ? finding.Value[i] : ' ';
                    // Example: Zahnstein "0 1" gives tooth 18 false, tooth 17 false and tooth 16
                    // true.
                    Teeth[s_Teeth[i]].SetValue(finding.Key, finding.Key.PropertyType == typeof(bool) ? (object)(c != ' ' && c != '0') : c);
                }
            }
            // This is emptied only after all findings are written, so from here on GetFinding
            // reads the teeth.
            m_Pending.Clear();
        }

        public void Invalidate()
        {
            // Asks each tooth to render again. No finding setter calls this, so the caller decides
            // when it is needed.
            foreach (CGTooth tooth in Teeth.Values)
            {
                tooth.InvalidateVisual();
            }
        }

        private void SetFinding(DependencyProperty dp, string value)
        {
            m_Pending[dp] = value;
            // Outside a batch, the string is applied now, and DoEndInit also applies and clears
            // anything else pending.
            if (!m_Init)
            {
                DoEndInit();
            }
        }

        private string GetFinding(DependencyProperty dp)
        {
            string value;
            // A pending string comes back exactly as it was set, including null, untrimmed or
            // longer than 52 characters.
            if (m_Pending.TryGetValue(dp, out value))
            {
                return value;
            }

            StringBuilder text = new StringBuilder(NumTeeth);
            foreach (int t in s_Teeth)
            {
                object c = Teeth[t].GetValue(dp);
                // Once applied, a bool property reads back as '1' or a blank, so a Zahnstein
                // string set with 'x' reads back with '1'.
                text.Append(c is bool ? ((bool)c ? '1' : ' ') : (char)c);
            }
            // Only trailing blanks are cut. If only tooth 17 holds 'b', the result is " b", and a
            // chart with no findings gives an empty string.
            return text.ToString().TrimEnd();
        }
        #endregion

        /// <summary>
        /// The items panel is a grid of 4 rows by 16 columns; a milk tooth stands under the
        /// permanent tooth of the same place (55 under 15).
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            int i = Tooth2Index(((CGTooth)item).Tooth);
            // Permanent slots fill rows 0 and 1 across 16 columns, and milk slots fill rows 2 and
            // 3 from column 3, ten per row. Example: 85 is slot 51, which gives row 3, column 12,
            // under 45 in slot 28, row 1, column 12.
            Grid.SetRow((UIElement)element, i < 32 ? i / 16 : 2 + (i - 32) / 10);
            Grid.SetColumn((UIElement)element, i < 32 ? i % 16 : 3 + (i - 32) % 10);
            // The item container takes the tooth's Visibility, so a milk tooth collapsed by Gebiss
            // hides its whole list item, not just the tooth inside it.
            BindingOperations.SetBinding(element, VisibilityProperty, new Binding("Visibility") { Source = item });
        }
    }
}
