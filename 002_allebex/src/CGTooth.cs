/*
 * Declares one tooth's state as WPF dependency properties, which templates and bindings can read.
 * The state is the FDI number, a long list of single-character findings, the Zahnstein and Par
 * flags, the selected sector and a bit set of visible sectors. Every character finding is made by
 * Finding, which gives it a blank default, and the wrapper properties only forward to GetValue and
 * SetValue. CGTeeth writes and reads these properties one character per slot when it turns
 * findings strings into teeth and back.
 */
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// One tooth of the chart (or standing alone): its FDI number and one character per finding.
    /// A blank means no finding.
    /// </summary>
    public class CGTooth : Control
    {
        #region Properties
        /// <summary>
        /// An int with default 0. CGTeeth sets it once per tooth in its constructor; a tooth used
        /// alone keeps 0 until its user sets it.
        /// </summary>
        public static readonly DependencyProperty ToothProperty = DependencyProperty.Register("Tooth", typeof(int), typeof(CGTooth));
        /// <summary>
        /// Static field initializers register these in order, before the static constructor body
        /// runs. Each name must be unique on CGTooth, because Register throws on a repeated name
        /// for the same owner.
        /// </summary>
        public static readonly DependencyProperty BefundProperty = Finding("Befund");
        public static readonly DependencyProperty CariesFlaecheProperty = Finding("CariesFlaeche");
        public static readonly DependencyProperty FlgFlaecheProperty = Finding("FlgFlaeche");
        public static readonly DependencyProperty InlayFlaecheProperty = Finding("InlayFlaeche");
        public static readonly DependencyProperty AFlgFlaecheProperty = Finding("AFlgFlaeche");
        public static readonly DependencyProperty WfKanalProperty = Finding("WfKanal");
        public static readonly DependencyProperty WkKanalProperty = Finding("WkKanal");
        public static readonly DependencyProperty VitalProperty = Finding("Vital");
        public static readonly DependencyProperty RoeProperty = Finding("Roe");
        public static readonly DependencyProperty PProperty = Finding("P");
        public static readonly DependencyProperty CpProperty = Finding("Cp");
        public static readonly DependencyProperty KronenArtProperty = Finding("KronenArt");
        public static readonly DependencyProperty ImplantatArtProperty = Finding("ImplantatArt");
        public static readonly DependencyProperty APIProperty = Finding("API");
        public static readonly DependencyProperty PBIProperty = Finding("PBI");
        public static readonly DependencyProperty Zusatz1Property = Finding("Zusatz1");
        public static readonly DependencyProperty Zusatz2Property = Finding("Zusatz2");
        public static readonly DependencyProperty Zusatz3Property = Finding("Zusatz3");
        public static readonly DependencyProperty Zusatz4Property = Finding("Zusatz4");
        public static readonly DependencyProperty Zusatz5Property = Finding("Zusatz5");
        public static readonly DependencyProperty LageMesProperty = Finding("LageMes");
        public static readonly DependencyProperty LageOccProperty = Finding("LageOcc");
        public static readonly DependencyProperty LageDisProperty = Finding("LageDis");
        public static readonly DependencyProperty LageVesProperty = Finding("LageVes");
        public static readonly DependencyProperty LageLinProperty = Finding("LageLin");
        public static readonly DependencyProperty LageZhaProperty = Finding("LageZha");
        /// <summary>
        /// Like every Finding property, each of these holds a single character, so a value stored
        /// per tooth is limited to one char, which CGTeeth passes as one slot of its 52-character
        /// string.
        /// </summary>
        public static readonly DependencyProperty TaschenTiefeDProperty = Finding("TaschenTiefeD");
        public static readonly DependencyProperty TaschenTiefeMProperty = Finding("TaschenTiefeM");
        public static readonly DependencyProperty TaschenTiefeFProperty = Finding("TaschenTiefeF");
        public static readonly DependencyProperty TaschenTiefeOProperty = Finding("TaschenTiefeO");
        public static readonly DependencyProperty TaschenTiefeD2Property = Finding("TaschenTiefeD2");
        public static readonly DependencyProperty TaschenTiefeM2Property = Finding("TaschenTiefeM2");
        public static readonly DependencyProperty LockerungsGradProperty = Finding("LockerungsGrad");
        public static readonly DependencyProperty LockerungsGrad2Property = Finding("LockerungsGrad2");
        public static readonly DependencyProperty ZahnHalsHoeheProperty = Finding("ZahnHalsHoehe");
        public static readonly DependencyProperty ZahnHalsHoehe2Property = Finding("ZahnHalsHoehe2");
        public static readonly DependencyProperty FurkationProperty = Finding("Furkation");
        public static readonly DependencyProperty RezessionProperty = Finding("Rezession");
        public static readonly DependencyProperty BehGeplantProperty = Finding("BehGeplant");
        public static readonly DependencyProperty BOPProperty = Finding("BOP");
        public static readonly DependencyProperty NischenProperty = Finding("Nischen");
        public static readonly DependencyProperty APIPBIProperty = Finding("APIPBI");
        /// <summary>
        /// Registered as bool with default false rather than through Finding, so CGTeeth converts
        /// it to and from characters.
        /// </summary>
        public static readonly DependencyProperty ZahnsteinProperty = DependencyProperty.Register("Zahnstein", typeof(bool), typeof(CGTooth));
        /// <summary>
        /// CGTeeth.Gebiss sets this on every tooth, true only for the PAR charts; the default is
        /// false.
        /// </summary>
        public static readonly DependencyProperty ParProperty = DependencyProperty.Register("Par", typeof(bool), typeof(CGTooth));
        /// <summary>
        /// The default is CGToothSector.None, so no sector is selected until one is set.
        /// </summary>
        public static readonly DependencyProperty SelectedToothSectorProperty = DependencyProperty.Register("SelectedToothSector", typeof(CGToothSector), typeof(CGTooth), new FrameworkPropertyMetadata(CGToothSector.None));

        /// <summary>
        /// An int bit set with default 0, so a new tooth shows no sector. It is exposed through a
        /// Get/Set method pair instead of a wrapper property.
        /// </summary>
        public static readonly DependencyProperty VisibleToothSectorsProperty = DependencyProperty.Register("VisibleToothSectors", typeof(int), typeof(CGTooth));

        static CGTooth()
        {
            // Makes WPF look up the default style under CGTooth, so the tooth gets its own
            // template rather than Control's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGTooth), new FrameworkPropertyMetadata(typeof(CGTooth)));
        }

        private static DependencyProperty Finding(string name)
        {
            // A char with a blank default, so an unset finding reads as a trailing blank that
            // CGTeeth's GetFinding trims. The metadata sets no AffectsRender or AffectsMeasure
            // flag, so a change reaches the screen only through bindings or a fresh render such as
            // CGTeeth.Invalidate.
            return DependencyProperty.Register(name, typeof(char), typeof(CGTooth), new FrameworkPropertyMetadata(' '));
        }

        /// <summary>
        /// The wrappers only forward to GetValue and SetValue. Bindings, styles and CGTeeth's
        /// SetValue calls bypass them, so logic added to a setter here would not run for those
        /// changes.
        /// </summary>
        public int Tooth { get { return (int)GetValue(ToothProperty); } set { SetValue(ToothProperty, value); } }
        /// <summary>
        /// SetValue rejects a value that is not a char, so the unboxing cast in each char wrapper
        /// holds for anything stored through WPF.
        /// </summary>
        public char Befund { get { return (char)GetValue(BefundProperty); } set { SetValue(BefundProperty, value); } }
        public char CariesFlaeche { get { return (char)GetValue(CariesFlaecheProperty); } set { SetValue(CariesFlaecheProperty, value); } }
        public char FlgFlaeche { get { return (char)GetValue(FlgFlaecheProperty); } set { SetValue(FlgFlaecheProperty, value); } }
        public char InlayFlaeche { get { return (char)GetValue(InlayFlaecheProperty); } set { SetValue(InlayFlaecheProperty, value); } }
        public char AFlgFlaeche { get { return (char)GetValue(AFlgFlaecheProperty); } set { SetValue(AFlgFlaecheProperty, value); } }
        public char WfKanal { get { return (char)GetValue(WfKanalProperty); } set { SetValue(WfKanalProperty, value); } }
        public char WkKanal { get { return (char)GetValue(WkKanalProperty); } set { SetValue(WkKanalProperty, value); } }
        public char Vital { get { return (char)GetValue(VitalProperty); } set { SetValue(VitalProperty, value); } }
        public char Roe { get { return (char)GetValue(RoeProperty); } set { SetValue(RoeProperty, value); } }
        public char P { get { return (char)GetValue(PProperty); } set { SetValue(PProperty, value); } }
        public char Cp { get { return (char)GetValue(CpProperty); } set { SetValue(CpProperty, value); } }
        public char KronenArt { get { return (char)GetValue(KronenArtProperty); } set { SetValue(KronenArtProperty, value); } }
        public char ImplantatArt { get { return (char)GetValue(ImplantatArtProperty); } set { SetValue(ImplantatArtProperty, value); } }
        public char API { get { return (char)GetValue(APIProperty); } set { SetValue(APIProperty, value); } }
        public char PBI { get { return (char)GetValue(PBIProperty); } set { SetValue(PBIProperty, value); } }
        public char Zusatz1 { get { return (char)GetValue(Zusatz1Property); } set { SetValue(Zusatz1Property, value); } }
        public char Zusatz2 { get { return (char)GetValue(Zusatz2Property); } set { SetValue(Zusatz2Property, value); } }
        public char Zusatz3 { get { return (char)GetValue(Zusatz3Property); } set { SetValue(Zusatz3Property, value); } }
        public char Zusatz4 { get { return (char)GetValue(Zusatz4Property); } set { SetValue(Zusatz4Property, value); } }
        public char Zusatz5 { get { return (char)GetValue(Zusatz5Property); } set { SetValue(Zusatz5Property, value); } }
        public char LageMes { get { return (char)GetValue(LageMesProperty); } set { SetValue(LageMesProperty, value); } }
        public char LageOcc { get { return (char)GetValue(LageOccProperty); } set { SetValue(LageOccProperty, value); } }
        public char LageDis { get { return (char)GetValue(LageDisProperty); } set { SetValue(LageDisProperty, value); } }
        public char LageVes { get { return (char)GetValue(LageVesProperty); } set { SetValue(LageVesProperty, value); } }
        public char LageLin { get { return (char)GetValue(LageLinProperty); } set { SetValue(LageLinProperty, value); } }
        public char LageZha { get { return (char)GetValue(LageZhaProperty); } set { SetValue(LageZhaProperty, value); } }
        public char TaschenTiefeD { get { return (char)GetValue(TaschenTiefeDProperty); } set { SetValue(TaschenTiefeDProperty, value); } }
        public char TaschenTiefeM { get { return (char)GetValue(TaschenTiefeMProperty); } set { SetValue(TaschenTiefeMProperty, value); } }
        public char TaschenTiefeF { get { return (char)GetValue(TaschenTiefeFProperty); } set { SetValue(TaschenTiefeFProperty, value); } }
        public char TaschenTiefeO { get { return (char)GetValue(TaschenTiefeOProperty); } set { SetValue(TaschenTiefeOProperty, value); } }
        public char TaschenTiefeD2 { get { return (char)GetValue(TaschenTiefeD2Property); } set { SetValue(TaschenTiefeD2Property, value); } }
        public char TaschenTiefeM2 { get { return (char)GetValue(TaschenTiefeM2Property); } set { SetValue(TaschenTiefeM2Property, value); } }
        public char LockerungsGrad { get { return (char)GetValue(LockerungsGradProperty); } set { SetValue(LockerungsGradProperty, value); } }
        public char LockerungsGrad2 { get { return (char)GetValue(LockerungsGrad2Property); } set { SetValue(LockerungsGrad2Property, value); } }
        public char ZahnHalsHoehe { get { return (char)GetValue(ZahnHalsHoeheProperty); } set { SetValue(ZahnHalsHoeheProperty, value); } }
        public char ZahnHalsHoehe2 { get { return (char)GetValue(ZahnHalsHoehe2Property); } set { SetValue(ZahnHalsHoehe2Property, value); } }
        public char Furkation { get { return (char)GetValue(FurkationProperty); } set { SetValue(FurkationProperty, value); } }
        public char Rezession { get { return (char)GetValue(RezessionProperty); } set { SetValue(RezessionProperty, value); } }
        public char BehGeplant { get { return (char)GetValue(BehGeplantProperty); } set { SetValue(BehGeplantProperty, value); } }
        public char BOP { get { return (char)GetValue(BOPProperty); } set { SetValue(BOPProperty, value); } }
        public char Nischen { get { return (char)GetValue(NischenProperty); } set { SetValue(NischenProperty, value); } }
        public char APIPBI { get { return (char)GetValue(APIPBIProperty); } set { SetValue(APIPBIProperty, value); } }
        /// <summary>
        /// Zahnstein and Par are the two bool properties here; CGTeeth reads bool values back as
        /// '1' or a blank.
        /// </summary>
        public bool Zahnstein { get { return (bool)GetValue(ZahnsteinProperty); } set { SetValue(ZahnsteinProperty, value); } }
        public bool Par { get { return (bool)GetValue(ParProperty); } set { SetValue(ParProperty, value); } }
        public CGToothSector SelectedToothSector { get { return (CGToothSector)GetValue(SelectedToothSectorProperty); } set { SetValue(SelectedToothSectorProperty, value); } }
        #endregion

        /// <summary>
        /// Bit i set: sector i (CGToothSector value i) is shown.
        /// </summary>
        public int GetVisibleToothSectors()
        {
            // Example: a value of 5 has bits 0 and 2 set, so the sectors with values 0 and 2 are
            // shown.
            return (int)GetValue(VisibleToothSectorsProperty);
        }

        public void SetVisibleToothSectors(int value)
        {
            // This replaces the whole mask. To add one sector, OR its bit into
            // GetVisibleToothSectors() first; for example, 5 | (1 << 1) gives 7.
            SetValue(VisibleToothSectorsProperty, value);
        }
    }
}
