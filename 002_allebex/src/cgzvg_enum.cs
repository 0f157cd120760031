/*
 * Defines the value sets for colour roles, font sizes, tooth-chart layouts, input text classes,
 * tooth-symbol sectors, size axes to ignore and themes. None of these types holds state or logic.
 * Every member in every enum is given an explicit number, so code that stores, compares or indexes
 * by the underlying int sees fixed values. Each enum starts at 0 except CGToothSector, which
 * begins at -1. No enum is marked with the Flags attribute, so members are single values, not bit
 * combinations.
 */
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// Each member carries an explicit value, so the numbering stays fixed when members are
    /// reordered or inserted. A new role takes the next free number after the highest one, which is
    /// White = 511. Existing values are never renumbered, because anything that
    /// stores or indexes colours by number would otherwise pick up the wrong colour.
    /// </summary>
    public enum CGColor
    {
        /// <summary>
        /// The values run without gaps from 0 to 511. Code that sizes a table by the highest value,
        /// or loops over the whole range, relies on there being no holes.
        /// </summary>
        TextBlock_Normal_Background = 0,
        /// <summary>
        /// Most names read as area, state, then a trailing Foreground, Background or Border. Later
        /// groups such as MV_, KFO_, PAR_ and Befund_ drop that suffix. Because
        /// TextBlock_Normal_Background is 0, default(CGColor) and any unassigned CGColor field hold
        /// that member.
        /// </summary>
        TextBlock_Normal_Foreground = 1,
        TextBlock_ModusNeu_Foreground = 2,
        TextBlock_ModusAlt_Foreground = 3,
        TextBlock_ModusSaved_Foreground = 4,
        TextBlock_Error_Foreground = 5,
        TextBlock_VIP_Foreground = 6,
        TextBlock_CAVE_Foreground = 7,
        TextBlock_RISKANAM_Foreground = 8,
        TextBlock_Hyperlink_Foreground = 9,

        /// <summary>
        /// The ListItem group covers 10 to 16. Only Normal and Selected have both a Background and
        /// a Foreground entry. Alternate, Special and Erledigt have a Background only.
        /// </summary>
        ListItem_Normal_Background = 10,
        ListItem_Normal_Foreground = 11,
        ListItem_Alternate_Background = 12,
        ListItem_Selected_Background = 13,
        ListItem_Selected_Foreground = 14,
        ListItem_Special_Background = 15,
        ListItem_Erledigt_Background = 16,

        /// <summary>
        /// The four progress levels sit at 17 to 20 in the listed order, so a level index 0 to 3
        /// maps to 17 plus the index. For example, index 2 gives ProgressBar_Fast_Foreground = 19.
        /// </summary>
        ProgressBar_Slow_Foreground = 17,
        ProgressBar_Medium_Foreground = 18,
        ProgressBar_Fast_Foreground = 19,
        ProgressBar_Ultra_Foreground = 20,

        Cockpit_Normal_Border = 21,
        Cockpit_Window_Background = 22,
        Cockpit_Desktop_Background = 23,

        /// <summary>
        /// The Geraete (24 to 26) and Aufgaben (27 to 29) groups each hold three foreground states.
        /// </summary>
        Geraete_StoerungGemeldet_Foreground = 24,
        Geraete_StoerungErledigt_Foreground = 25,
        Geraete_KontrolleErledigt_Foreground = 26,

        Aufgaben_Ueberfaellig_Foreground = 27,
        Aufgaben_InArbeit_Foreground = 28,
        Aufgaben_Invalid_Foreground = 29,

        Kassenplan_GAV_Background = 30,
        Kassenplan_AAV_Background = 31,
        Kassenplan_Grid_Labor_Foreground = 32,
        Kassenplan_SG_Foreground = 33,
        Kassenplan_SK_Foreground = 34,

        /// <summary>
        /// The GoArt group spans 35 to 40. Its Kasse and Privat entries are separate values from
        /// the Patient_, VDesc_, GLab_ and Stat_ members with the same words, so each can carry its
        /// own colour.
        /// </summary>
        GoArt_Kasse_Foreground = 35,
        GoArt_Privat_Foreground = 36,
        GoArt_Labor_Foreground = 37,
        GoArt_Makro_Foreground = 38,
        GoArt_ReinPrivat_Foreground = 39,
        GoArt_Festzuschuss_Foreground = 40,

        Statuszeile_Foreground = 41,

        /// <summary>
        /// In the Goldbuch group, 42 to 46 are backgrounds, while Goldbuch_Storno_Foreground at 47
        /// is the group's only foreground.
        /// </summary>
        Goldbuch_Eingang_Background = 42,
        Goldbuch_Entnahme_Background = 43,
        Goldbuch_Inventur_Background = 44,
        Goldbuch_Verbrauch_Background = 45,
        Goldbuch_VerbrauchDirekt_Background = 46,
        Goldbuch_Storno_Foreground = 47,

        /// <summary>
        /// The GLab group runs from 48 to 56. Storniert appears twice under SR, once as a
        /// foreground (54) and once as a background (55).
        /// </summary>
        GLab_Storniert_Foreground = 48,
        GLab_Gutschrift_Foreground = 49,
        GLab_FremdPat_Foreground = 50,
        GLab_Z1Pat_Foreground = 51,
        GLab_Kasse_Foreground = 52,
        GLab_Privat_Foreground = 53,
        GLab_SR_Storniert_Foreground = 54,
        GLab_SR_Storniert_Background = 55,
        GLab_Kostenvoranschlag_Foreground = 56,

        /// <summary>
        /// The Fal block runs without gaps from 57 to 81, which makes 25 members. It mixes Border
        /// and Background entries rather than keeping them in separate runs.
        /// </summary>
        Fal_CGDraw_Border = 57,
        Fal_MissArzt_Background = 58,
        Fal_SchmerzArzt_Background = 59,
        Fal_MissPat_Background = 60,
        Fal_SchmerzPat_Background = 61,
        Fal_MissPalp_Background = 62,
        Fal_SchmerzPalp_Background = 63,
        Fal_MissSymbol_Background = 64,
        Fal_SchmerzSymbol_Background = 65,
        Fal_Deviation1_Background = 66,
        Fal_Deviation2_Background = 67,
        Fal_Deviation3_Background = 68,
        Fal_DeviationSkala_Border = 69,
        Fal_DeviationskurveOpen_Border = 70,
        Fal_DeviationskurveClose_Border = 71,
        Fal_SchneidekanteAktiv_Border = 72,
        Fal_SchneidekantePassiv_Border = 73,
        Fal_Protrusion_Border = 74,
        Fal_Retrusion_Border = 75,
        Fal_LaterotrusionRechts_Border = 76,
        Fal_LaterotrusionLinks_Border = 77,
        Fal_UnterkieferSkala_Border = 78,
        Fal_Parafunktionen_Background = 79,
        Fal_Selbstbeobachtung_Background = 80,
        Fal_Ausgabe_Border = 81,

        /// <summary>
        /// Patient_VIP_Foreground (84) and Patient_CAVE_Foreground (85) are separate values from
        /// TextBlock_VIP_Foreground (6) and TextBlock_CAVE_Foreground (7), so a colour table keyed
        /// by value holds a separate entry for each.
        /// </summary>
        Patient_Kasse_Foreground = 82,
        Patient_Privat_Foreground = 83,
        Patient_VIP_Foreground = 84,
        Patient_CAVE_Foreground = 85,
        Patient_RISIKO_Foreground = 86,
        Patient_Bitte_Beachten_Foreground = 87,

        VDesc_Kasse_Foreground = 88,
        VDesc_Privat_Foreground = 89,
        VDesc_KasseAlt_Foreground = 90,
        VDesc_PrivatAlt_Foreground = 91,
        VDesc_Invalid_Foreground = 92,

        PraxGeb_Karte_Foreground = 93,
        PraxGeb_KartePG_Foreground = 94,

        PatInfo_Erledigt_Foreground = 95,
        PatInfo_BOP_Foreground = 96,

        AbrJournal_Standard_Foreground = 97,
        AbrJournal_RZPaket_Foreground = 98,

        /// <summary>
        /// The main FiBu run covers 99 to 122, with backgrounds from 99 to 108 and foregrounds from
        /// 109 to 122. FiBu_Blau_Foreground sits apart at 323, so a numeric range check over 99 to
        /// 122 does not catch every FiBu member.
        /// </summary>
        FiBu_Gruen_Background = 99,
        FiBu_GruenP1_Background = 100,
        FiBu_GruenP2_Background = 101,
        FiBu_Blau_Background = 102,
        FiBu_BlauP1_Background = 103,
        FiBu_Rot_Background = 104,
        FiBu_RotP1_Background = 105,
        FiBu_RotP2_Background = 106,
        FiBu_Dunkelgrau_Background = 107,
        FiBu_Hellgrau_Background = 108,
        FiBu_Storniert_Foreground = 109,
        FiBu_Gewinn_Foreground = 110,
        FiBu_Verlust_Foreground = 111,
        FiBu_NichtFinal_Foreground = 112,
        /// <summary>
        /// FiBu_Rot_Foreground (113) and FiBu_Rot_Background (104) are distinct members, so the
        /// same colour word can carry a different value for each brush.
        /// </summary>
        FiBu_Rot_Foreground = 113,
        FiBu_Grau_Foreground = 114,
        FiBu_Anthrazit_Foreground = 115,
        FiBu_Gruen_Foreground = 116,
        FiBu_Lila_Foreground = 117,
        FiBu_Bilanzposten_Uebergeordnet_Foreground = 118,
        FiBu_Bilanzposten_Relevant_Foreground = 119,
        FiBu_Auswertung_Kontozeile_Foreground = 120,
        FiBu_Auswertung_FinalVerlust_Foreground = 121,
        FiBu_Auswertung_FinalGewinn_Foreground = 122,

        KaBu_Journal_Zeile_Storniert_Foreground = 123,
        KaBu_Journal_Zeile_Standard_Foreground = 124,
        KaBu_Buchungs_Zeile_KG00_Background = 125,

        BillSplit_Error_Foreground = 126,

        ZahlungsJournal_CashMitFakt_Foreground = 127,
        ZahlungsJournal_Storniert_Foreground = 128,
        ZahlungsJournal_Transferred_Foreground = 129,
        ZahlungsJournal_VZ_Foreground = 130,
        ZahlungsJournal_OPAB_Foreground = 131,
        ZahlungsJournal_VVZ_OPAG_Foreground = 132,
        ZahlungsJournal_VZ_Ratenzahlung_Foreground = 133,

        RechnungsJournal_MitMahnbescheid_Foreground = 134,
        RechnungsJournal_Storniert_Foreground = 135,
        RechnungsJournal_PaketMitStorniertemEinzelbetrag_Foreground = 136,
        RechnungsJournal_Beglichen_Foreground = 137,
        RechnungsJournal_Standard_Foreground = 138,
        RechnungsJournal_OhneMahnerlaubnis_Foreground = 139,

        FaktWahl_Standard_Foreground = 140,
        FaktWahl_VorauszahlungsKandidat_Foreground = 141,

        /// <summary>
        /// The ADT members span 142 to 172, which makes 31 values. Most sub-lists pair a Foreground
        /// with a Background. ADT_Errliste has a third entry, Background_Lite, at 154.
        /// </summary>
        ADT_Hitlist_DTAErr_Foreground = 142,
        ADT_Hitlist_DTAWrn_AktQ_Foreground = 143,
        ADT_Hitlist_DTAWrn_VorQ_Foreground = 144,
        ADT_Hitlist_NurKarte_Foreground = 145,
        ADT_Hitlist_DTAOk_AktQ_Foreground = 146,
        ADT_Hitlist_DTAOk_VorQ_Foreground = 147,
        ADT_Hitlist_Background = 148,

        ADT_Errdesc_DTAErr_Foreground = 149,
        ADT_Errdesc_DTAElse_Foreground = 150,
        ADT_Errdesc_Background = 151,

        ADT_Errliste_Foreground = 152,
        ADT_Errliste_Background = 153,
        ADT_Errliste_Background_Lite = 154,
        ADT_Wrnliste_Foreground = 155,
        ADT_Wrnliste_Background = 156,
        ADT_KBVliste_Foreground = 157,
        ADT_KBVliste_Background = 158,

        ADT_Fallzahlen_Foreground = 159,
        ADT_Fallzahlen_Background = 160,
        ADT_Scheinabgabe_Foreground = 161,
        ADT_Scheinabgabe_Background = 162,
        ADT_UeScheinabgabe_Foreground = 163,
        ADT_UeScheinabgabe_Background = 164,
        ADT_Sortierliste_Foreground = 165,
        ADT_Sortierliste_Background = 166,
        ADT_Leistungsspiegel_Foreground = 167,
        ADT_Leistungsspiegel_Background = 168,
        ADT_Wegegeldliste_Foreground = 169,
        ADT_Wegegeldliste_Background = 170,
        ADT_Transparenzliste_Foreground = 171,
        ADT_Transparenzliste_Background = 172,

        Stat_Kasse_Foreground = 173,
        Stat_Privat_Foreground = 174,
        Stat_Befund_Foreground = 175,
        Stat_Plan_Foreground = 176,
        Stat_Labor_Foreground = 177,
        Stat_Abrech_Background = 178,
        Stat_Storniert_Foreground = 179,
        Stat_Bezahlt_Foreground = 180,
        Stat_Fiktiv_Foreground = 181,
        /// <summary>
        /// The three Ampel backgrounds take 182, 183 and 184 in the order Rot, Gelb, Gruen.
        /// </summary>
        Stat_AmpelRot_Background = 182,
        Stat_AmpelGelb_Background = 183,
        Stat_AmpelGruen_Background = 184,

        Labor_Zeile_Kasse_Foreground = 185,
        Labor_Zeile_Privat_Foreground = 186,
        Labor_Zeile_Ausservertraglich_Foreground = 187,
        Labor_Zoom_Aktive_Preisgruppe_Foreground = 188,

        /// <summary>
        /// The HVM backgrounds take 189 to 191 in the order ImBudget, Warngrenze, Ueberschreitung.
        /// </summary>
        HVM_ImBudget_Background = 189,
        HVM_Warngrenze_Background = 190,
        HVM_Ueberschreitung_Background = 191,

        /// <summary>
        /// The Lastschrift foregrounds take 192 to 196. Bankueberweisung_Dauerauftrag_Foreground
        /// follows directly at 197.
        /// </summary>
        Lastschrift_Normal_Foreground = 192,
        Lastschrift_Inland_Foreground = 193,
        Lastschrift_RzvInaktiv_Foreground = 194,
        Lastschrift_BicIbanError_Foreground = 195,
        Lastschrift_BankError_Foreground = 196,

        Bankueberweisung_Dauerauftrag_Foreground = 197,

        Anam_Alert0_Foreground = 198,
        Anam_Alert1_Foreground = 199,
        Anam_Alert2_Foreground = 200,

        Gematik_Error_Foreground = 201,
        Gematik_Warning_Foreground = 202,

        Kbr_KarteiAbgerechnet_Background = 203,
        Kbr_KarteiNichtAbgerechnet_Background = 204,

        FLab_Beglichen_Foreground = 205,
        FLab_AdrAbweichend_Background = 206,
        FLab_Ausnahme_Background = 207,

        /// <summary>
        /// The Lst group spans 208 to 219 and interleaves Background and Foreground entries, so
        /// neither kind forms a contiguous sub-range.
        /// </summary>
        Lst_Abgerechnet_Background = 208,
        Lst_Ueberweiser_Background = 209,
        Lst_Error_Background = 210,
        Lst_Flab_Foreground = 211,
        Lst_Plan_Foreground = 212,
        Lst_Comment_Foreground = 213,
        Lst_Plan_NoGenehm_Foreground = 214,
        Lst_Plan_Bestaetigt_Foreground = 215,
        Lst_Kostenerstattung_Background = 216,
        Lst_Plan_Beendet_Foreground = 217,
        Lst_MilkTooth_Foreground = 218,
        Lst_SonstBefund_Foregorund = 219,

        Kontrollliste_Storniert_Foreground = 220,

        /// <summary>
        /// The four Rezept backgrounds sit at 221 to 224. The Rezept foregrounds are placed much
        /// later, at 318 to 320.
        /// </summary>
        Rezept_Normal_Background = 221,
        Rezept_BTM_Background = 222,
        Rezept_Gruen_Background = 223,
        Rezept_Blau_Background = 224,

        KFOAbr_Nach_Foreground = 225,

        /// <summary>
        /// The PlanVw group covers 226 to 240. Only the two SitzungsEnde entries, at 239 and 240,
        /// are backgrounds.
        /// </summary>
        PlanVw_Inaktiv_Foreground = 226,
        PlanVw_PARUPTTermine_Verlaengerung_Foreground = 227,
        PlanVw_PARUPTTermine_Altfall_Foreground = 228,
        PlanVw_PARUPTTermine_SitzungUnvollstaendig_Foreground = 229,
        PlanVw_PARUPTTermine_SitzungVollstaendig_Foreground = 230,
        PlanVw_PARUPTTermine_PhaseUebergangen_Foreground = 231,
        PlanVw_PARUPTTermine_SitzungNachgeholt_Foreground = 232,
        PlanVw_PARUPTTermine_AIT_Foreground = 233,
        PlanVw_PARUPTTermine_CPT_Foreground = 234,
        PlanVw_PARUPTTermine_ErsteUPT_Foreground = 235,
        PlanVw_PARUPTTermine_GenehmigungFehlt_Foreground = 236,
        PlanVw_PARUPTTermine_Termin_Foreground = 237,
        PlanVw_PARUPTTermine_VereinbarterTermin_Foreground = 238,
        PlanVw_PARUPTTermine_SitzungsEnde28Tage_Background = 239,
        PlanVw_PARUPTTermine_SitzungsEnde14Tage_Background = 240,

        /// <summary>
        /// The 25 tab backgrounds Background0 to Background24 map index n to 241 + n. For example,
        /// Background10 is 251 and Background24 is 265. Stepping the index past 24 lands on
        /// Karteireiter_Dark_Foreground (266) and Karteireiter_Bright_Foreground (267), which are
        /// not backgrounds.
        /// </summary>
        Karteireiter_Background0 = 241,
        Karteireiter_Background1 = 242,
        Karteireiter_Background2 = 243,
        Karteireiter_Background3 = 244,
        Karteireiter_Background4 = 245,
        Karteireiter_Background5 = 246,
        Karteireiter_Background6 = 247,
        Karteireiter_Background7 = 248,
        Karteireiter_Background8 = 249,
        Karteireiter_Background9 = 250,
        Karteireiter_Background10 = 251,
        Karteireiter_Background11 = 252,
        Karteireiter_Background12 = 253,
        Karteireiter_Background13 = 254,
        Karteireiter_Background14 = 255,
        Karteireiter_Background15 = 256,
        Karteireiter_Background16 = 257,
        Karteireiter_Background17 = 258,
        Karteireiter_Background18 = 259,
        Karteireiter_Background19 = 260,
        Karteireiter_Background20 = 261,
        Karteireiter_Background21 = 262,
        Karteireiter_Background22 = 263,
        Karteireiter_Background23 = 264,
        Karteireiter_Background24 = 265,
        Karteireiter_Dark_Foreground = 266,
        Karteireiter_Bright_Foreground = 267,

        /// <summary>
        /// The MV group runs from 268 to 295 and its names carry no Foreground or Background
        /// suffix.
        /// </summary>
        MV_Bestellliste_InaktiveBestellung = 268,
        MV_Bestellliste_AktiveBestellung = 269,
        MV_Warentransport_UnGescannte_Zeile = 270,
        MV_Warentransport_Gescannte_Zeile = 271,
        MV_Verbrauchsliste_Standard = 272,
        MV_Verbrauchsliste_Vorkommnis = 273,
        MV_Verbrauchsliste_Mit_Protokoll = 274,
        MV_InstrumentSno_Entsorgt = 275,
        MV_InstrumentSno_Keine_SterilisationenFrei = 276,
        MV_InstrumentSno_SterilisationenFrei = 277,
        MV_Bestandsliste_Material_Filialen_Standard = 278,
        MV_Bestandsliste_Material_Filialen_ZwischenHeader = 279,
        MV_Bestandsliste_Material_Standard = 280,
        MV_Bestandsliste_Material_Verfallen = 281,
        MV_Bestandsliste_Sterilgut_Standard = 282,
        MV_Bestandsliste_Sterilgut_Verfallen = 283,
        MV_Such_GeraeteFehler_Standard = 284,
        MV_Such_GeraeteFehler_Mit_Dokument = 285,
        MV_Such_Sterilisationen_Standard = 286,
        MV_Such_Sterilisationen_Abgelaufen = 287,
        MV_Such_Sterilisationen_Mit_Dokument = 288,
        MV_PasswordListe_Standard = 289,
        MV_PasswordListe_Unused = 290,
        MV_PasswordListe_KurzTextDisplayStartMitBlank_FG = 291,
        MV_VerfallsListe_Standard = 292,
        MV_VerfallsListe_Abgelaufen = 293,
        MV_SteriBeladen_Beladung_Open = 294,
        MV_SteriBeladen_Beladung_Closed = 295,

        /// <summary>
        /// The KFO_Bogen members take 296 to 298 in the order Gruen, Gelb, Rot. This is the reverse
        /// of the Rot-first order used by Stat_Ampel, IPA_TST and Qiagen.
        /// </summary>
        KFO_Bogen_Gruen = 296,
        KFO_Bogen_Gelb = 297,
        KFO_Bogen_Rot = 298,

        /// <summary>
        /// IPA_TST has four backgrounds from 299 to 302, including Grau. Qiagen that follows has
        /// only Rot, Gelb and Gruen, at 303 to 305.
        /// </summary>
        IPA_TSTRot_Background = 299,
        IPA_TSTGelb_Background = 300,
        IPA_TSTGruen_Background = 301,
        IPA_TSTGrau_Background = 302,

        Qiagen_Rot_Background = 303,
        Qiagen_Gelb_Background = 304,
        Qiagen_Gruen_Background = 305,

        Clickdoc_Gruen_Background = 306,
        Clickdoc_Rot_Background = 307,

        SteriBuch_Kontrollfrist_Foreground = 308,

        eAU_Historie_NichtDruckbar = 309,

        /// <summary>
        /// The PAR stage members map stage number n to 309 + n, so Stage3 is 312. The three grades
        /// follow at 314 to 316 in the order A, B, C.
        /// </summary>
        PAR_Stage_Stage1 = 310,
        PAR_Stage_Stage2 = 311,
        PAR_Stage_Stage3 = 312,
        PAR_Stage_Stage4 = 313,
        PAR_Grade_GradeA = 314,
        PAR_Grade_GradeB = 315,
        PAR_Grade_GradeC = 316,
        PAR_UPT_Termin = 317,

        /// <summary>
        /// These Rezept foregrounds are listed in the order Blau, Gruen, Rot. The Rezept
        /// backgrounds at 221 to 224 use the order Normal, BTM, Gruen, Blau, so matching by
        /// position between the two groups does not line up.
        /// </summary>
        Rezept_Blau_Foreground = 318,
        Rezept_Gruen_Foreground = 319,
        Rezept_Rot_Foreground = 320,

        EDokument_Error_Foreground = 321,
        EDokument_Warning_Foreground = 322,

        FiBu_Blau_Foreground = 323,

        /// <summary>
        /// Focus_Normal_Border (324) is the only member whose prefix is Focus.
        /// </summary>
        Focus_Normal_Border = 324,

        EPA_Neu_Foreground = 325,
        EPA_Eigen_Foreground = 326,
        EPA_Fremd_Foreground = 327,

		/// <summary>
		/// The Befund block runs from 328 to 509, which makes 182 values. It continues to the end
		/// of the colour list except for Black and White.
		/// </summary>
		Befund_AA_Bleibend = 328,
		Befund_AA_Milch = 329,
		
		Befund_AE_Wurzel1 = 330,
		Befund_AE_Wurzel2 = 331,
		Befund_AE_Wurzel3 = 332,

		Befund_AH_Ersatz = 333,
		Befund_AH_ErsatzDefekt = 334,
		Befund_AH_KroneCarioes = 335,
		Befund_AH_KroneProv = 336,
		Befund_AH_KroneZerstoert = 337,
		/// <summary>
		/// For crowns, Vorhanden1 to Vorhanden4 sit at 338 to 341 and Erbracht1 to Erbracht4 at 342
		/// to 345. Erbracht n is therefore Vorhanden n plus 4; for example, Erbracht2 is 339 + 4 =
		/// 343.
		/// </summary>
		Befund_AH_KroneVorhanden1 = 338,
		Befund_AH_KroneVorhanden2 = 339,
		Befund_AH_KroneVorhanden3 = 340,
		Befund_AH_KroneVorhanden4 = 341,
		Befund_AH_KroneErbracht1 = 342,
		Befund_AH_KroneErbracht2 = 343,
		Befund_AH_KroneErbracht3 = 344,
		Befund_AH_KroneErbracht4 = 345,
		Befund_AH_WSKErbracht = 346,
		Befund_AH_WSKVorhanden = 347,
		Befund_AH_WSKDefekt = 348,
		Befund_AH_WSKZerstoert = 349,

		Befund_AI_TeilkroneCarioes = 350,
		Befund_AI_TeilkroneZerstoert = 351,
		/// <summary>
		/// The Teilkrone run has five steps instead of four. Vorhanden1 to Vorhanden5 take 352 to
		/// 356, and Erbracht n is Vorhanden n plus 5; for example, Erbracht1 is 357.
		/// </summary>
		Befund_AI_TeilkroneVorhanden1 = 352,
		Befund_AI_TeilkroneVorhanden2 = 353,
		Befund_AI_TeilkroneVorhanden3 = 354,
		Befund_AI_TeilkroneVorhanden4 = 355,
		Befund_AI_TeilkroneVorhanden5 = 356,
		Befund_AI_TeilkroneErbracht1 = 357,
		Befund_AI_TeilkroneErbracht2 = 358,
		Befund_AI_TeilkroneErbracht3 = 359,
		Befund_AI_TeilkroneErbracht4 = 360,
		Befund_AI_TeilkroneErbracht5 = 361,

		Befund_AJ_BrueckeDefekt = 362,
		Befund_AJ_BrueckeProv = 363,
		/// <summary>
		/// For Bruecke, Vorhanden1 to Vorhanden4 take 364 to 367 and Erbracht n equals Vorhanden n
		/// plus 4, so Erbracht4 is 371.
		/// </summary>
		Befund_AJ_BrueckeVorhanden1 = 364,
		Befund_AJ_BrueckeVorhanden2 = 365,
		Befund_AJ_BrueckeVorhanden3 = 366,
		Befund_AJ_BrueckeVorhanden4 = 367,
		Befund_AJ_BrueckeErbracht1 = 368,
		Befund_AJ_BrueckeErbracht2 = 369,
		Befund_AJ_BrueckeErbracht3 = 370,
		Befund_AJ_BrueckeErbracht4 = 371,

		Befund_AK_TeleskopCarioes = 372,
		Befund_AK_TeleskopZerstoert = 373,
		/// <summary>
		/// Teleskop repeats the same layout. Vorhanden1 to Vorhanden4 take 374 to 377 and Erbracht
		/// n equals Vorhanden n plus 4.
		/// </summary>
		Befund_AK_TeleskopVorhanden1 = 374,
		Befund_AK_TeleskopVorhanden2 = 375,
		Befund_AK_TeleskopVorhanden3 = 376,
		Befund_AK_TeleskopVorhanden4 = 377,
		Befund_AK_TeleskopErbracht1 = 378,
		Befund_AK_TeleskopErbracht2 = 379,
		Befund_AK_TeleskopErbracht3 = 380,
		Befund_AK_TeleskopErbracht4 = 381,
		
		Befund_AL = 382,

		Befund_BA_Carioes = 383,
		Befund_BA_Zerstoert = 384,
		Befund_BA_Erhaltungswuerdig = 385,
		Befund_BA_ZuExtrahieren = 386,
		/// <summary>
		/// Inlay uses three steps. Vorhanden1 to Vorhanden3 take 387 to 389 and Erbracht n equals
		/// Vorhanden n plus 3, so Erbracht2 is 391.
		/// </summary>
		Befund_BA_InlayVorhanden1 = 387,
		Befund_BA_InlayVorhanden2 = 388,
		Befund_BA_InlayVorhanden3 = 389,
		Befund_BA_InlayErbracht1 = 390,
		Befund_BA_InlayErbracht2 = 391,
		Befund_BA_InlayErbracht3 = 392,
		Befund_BA_AufbauVorhandenSolid = 393,
		Befund_BA_AufbauVorhandenPattern = 394,
		Befund_BA_AmalgamVorhandenSolid = 395,
		Befund_BA_AmalgamVorhandenPattern = 396,
		Befund_BA_KompositVorhandenSolid = 397,
		Befund_BA_KompositVorhandenPattern = 398,
		Befund_BA_AufbauErbracht = 399,
		Befund_BA_AmalgamErbracht = 400,
		Befund_BA_KompositErbracht = 401,
		Befund_BA_InlayCarioes = 402,
		Befund_BA_CarioeseFlaechen = 403,
		/// <summary>
		/// Karies0 to Karies5 map level n to 404 + n. For example, Karies3 is 407.
		/// </summary>
		Befund_BA_Karies0 = 404,
		Befund_BA_Karies1 = 405,
		Befund_BA_Karies2 = 406,
		Befund_BA_Karies3 = 407,
		Befund_BA_Karies4 = 408,
		Befund_BA_Karies5 = 409,
		
		/// <summary>
		/// Befund_BA_Vorhanden at 410 sits between Karies5 (409) and FuellMat0 (411), so the Karies
		/// and FuellMat runs are not adjacent.
		/// </summary>
		Befund_BA_Vorhanden = 410,

		/// <summary>
		/// FuellMat0 to FuellMat7 map material n to 411 + n. For example, FuellMat3 is 414.
		/// </summary>
		Befund_BA_FuellMat0 = 411,
		Befund_BA_FuellMat1 = 412,
		Befund_BA_FuellMat2 = 413,
		Befund_BA_FuellMat3 = 414,
		Befund_BA_FuellMat4 = 415,
		Befund_BA_FuellMat5 = 416,
		Befund_BA_FuellMat6 = 417,
		Befund_BA_FuellMat7 = 418,

		/// <summary>
		/// FuellMatVorhanden n is 419 + n, which equals FuellMat n plus 8. For example,
		/// FuellMatVorhanden3 is 414 + 8 = 422.
		/// </summary>
		Befund_BA_FuellMatVorhanden0 = 419,
		Befund_BA_FuellMatVorhanden1 = 420,
		Befund_BA_FuellMatVorhanden2 = 421,
		Befund_BA_FuellMatVorhanden3 = 422,
		Befund_BA_FuellMatVorhanden4 = 423,
		Befund_BA_FuellMatVorhanden5 = 424,
		Befund_BA_FuellMatVorhanden6 = 425,
		Befund_BA_FuellMatVorhanden7 = 426,

		Befund_BB_Intakt = 427,
		Befund_BB_Unvollstaendig = 428,
		Befund_BB_UnvollstaendigPAR = 429,
		Befund_BB_UnvollstaendigIntakt = 430,
		Befund_BB_Aufbereitet = 431,
		Befund_BB_VorhandenIntakt = 432,
		Befund_BB_Stift = 433,
		Befund_BB_StiftVorhanden = 434,
		Befund_BB_Wurzelstiftkappe = 435,
		
		Befund_BC_Abrasion = 436,
		Befund_BC_Schmelzriss = 437,
		
		Befund_BD_Reimplantat = 438,

		Befund_CA_Carioes = 439,
		Befund_CA_Defekt = 440,
		Befund_CA_Zerstoert = 441,
		
		Befund_CB_Carioes = 442,
		Befund_CB_Defekt = 443,
		Befund_CB_Zerstoert = 444,
		
		Befund_CCC_ExtraktionVorgesehen = 445,
		
		Befund_CE_Normal = 446,
		Befund_CE_Vorhanden = 447,

		Befund_CF_ApicaleAufhellung = 448,

		Befund_CG_Normal = 449,
		Befund_CG_Vorhanden = 450,
		
		Befund_CH_Normal = 451,
		Befund_CH_Vorhanden = 452,
		
		Befund_CI_Normal = 453,
		Befund_CI_Vorhanden = 454,

		Befund_CJ_Normal = 455,
		Befund_CJ_Gebogen = 456,
		Befund_CJ_VorhandenNormal = 457,
		Befund_CJ_VorhandenGebogen = 458,
		
		/// <summary>
		/// The CK group has three Normal entries (459 to 461) but four Vorhanden entries (462 to
		/// 465). The extra entry, VorhandenAussen, has no Normal counterpart.
		/// </summary>
		Befund_CK_NormalKonfektioniert = 459,
		Befund_CK_NormalRS = 460,
		Befund_CK_NormalIndividuell = 461,
		Befund_CK_VorhandenKonfektioniert = 462,
		Befund_CK_VorhandenRS = 463,
		Befund_CK_VorhandenIndividuell = 464,
		Befund_CK_VorhandenAussen = 465,
		
		Befund_CL_Metall = 466,
		Befund_CL_Keramik = 467,
		Befund_CL_Metall2 = 468,
		Befund_CL_Keramik2 = 469,
		
		Befund_CM_BBogen = 470,
		Befund_CM_Teilbogen = 471,
		Befund_CM_Retainer = 472,

		Befund_CN = 473,
		Befund_CO = 474,

		/// <summary>
		/// CP_Groesse1 to CP_Groesse7 map size n to 474 + n, so Groesse1 is 475 and Groesse7 is
		/// 481.
		/// </summary>
		Befund_CP_Groesse1 = 475,
		Befund_CP_Groesse2 = 476,
		Befund_CP_Groesse3 = 477,
		Befund_CP_Groesse4 = 478,
		Befund_CP_Groesse5 = 479,
		Befund_CP_Groesse6 = 480,
		Befund_CP_Groesse7 = 481,

		/// <summary>
		/// CQ_Groesse n is 481 + n, which equals CP_Groesse n plus 7. For example, CQ_Groesse4 is
		/// 478 + 7 = 485.
		/// </summary>
		Befund_CQ_Groesse1 = 482,
		Befund_CQ_Groesse2 = 483,
		Befund_CQ_Groesse3 = 484,
		Befund_CQ_Groesse4 = 485,
		Befund_CQ_Groesse5 = 486,
		Befund_CQ_Groesse6 = 487,
		Befund_CQ_Groesse7 = 488,
		
		Befund_CRR_Herd = 489,
		
		Befund_CT = 490,
		Befund_CTT = 491,

		Befund_CZ_Normal = 492,
		Befund_CZ_Plus = 493,
		Befund_CZ_Minus = 494,

		Befund_DB = 495,
		Befund_DC = 496,

		/// <summary>
		/// The DE group extends the Normal, Plus, Minus pattern used by CZ (492 to 494) with a
		/// fourth member, Schwelle, at 500.
		/// </summary>
		Befund_DE_Normal = 497,
		Befund_DE_Plus = 498,
		Befund_DE_Minus = 499,
		Befund_DE_Schwelle = 500,
		
		Befund_DF = 501,
		Befund_DG = 502,
		Befund_DH = 503,
		Befund_DI = 504,
		
		Befund_DJ_Plus = 505,
		Befund_DJ_Minus = 506,
		Befund_DJ_Fragezeichen = 507,

		Befund_DK = 508,
		
		/// <summary>
		/// Befund_XX_Schemakreuz at 509 is the last Befund member.
		/// </summary>
		Befund_XX_Schemakreuz = 509,

		/// <summary>
		/// Black and White close the list at 510 and 511 and carry no group prefix.
		/// </summary>
		Black = 510,
		White = 511,
    }

    /// <summary>
    /// The numeric order follows the listed size order from Tiny to Large, so comparisons such as
    /// less-than work on the values. default(CGFontSize), and so any unset field of this type, is
    /// Tiny rather than Normal.
    /// </summary>
    public enum CGFontSize
    {
        Tiny = 0,
        Small = 1,
        Normal = 2,
        Large = 3,
    }

    /// <summary>
    /// The four layouts are plain consecutive values. Although Zweizeilig | PAR gives 3, the enum
    /// has no Flags attribute, so ZweizeiligMitPAR is a member of its own and the values are not
    /// meant to be combined.
    /// </summary>
    public enum CGGebiss
    {
        Vierzeilig = 0,
        Zweizeilig = 1,
        PAR = 2,
        ZweizeiligMitPAR = 3,
    }

    /// <summary>
    /// The 45 members run from 0 to 44 without gaps. default(CGTextClass) is Text.
    /// </summary>
    public enum CGTextClass
    {
        Text = 0,
        BigAlpha = 1,
        SmallAlpha = 2,
        FirstBigAlpha = 3,
        Number = 4,
        Int = 5,
        UInt = 6,
        /// <summary>
        /// The Card members take 7 to 13, but the digit in each name does not step with the value:
        /// Card9 is 13, directly after Card6 at 12.
        /// </summary>
        Card1 = 7,
        Card2 = 8,
        Card3 = 9,
        Card4 = 10,
        Card5 = 11,
        Card6 = 12,
        Card9 = 13,
        Double = 14,
        Fix1 = 15,
        Fix2 = 16,
        Fix4 = 17,
        VzFix2 = 18,
        VzFix4 = 19,
        Prozent = 20,
        GebPkt = 21,
        Faktor = 22,
        Anz3 = 23,
        Anz4 = 24,
        Anz6 = 25,
        VzAnz3 = 26,
        MahnZins = 27,
        P4Betrag = 28,
        P6Betrag = 29,
        P7Betrag = 30,
        P10Betrag = 31,
        Vz7Betrag = 32,
        Pw = 33,
        Umrechnung = 34,
        /// <summary>
        /// The date classes occupy 35 to 40 and the time classes 41 to 42. The two tooth classes
        /// close the list at 43 and 44.
        /// </summary>
        DateDDMMYYYY = 35,
        DateDDMMYY = 36,
        DateYYYY = 37,
        DateMMYY = 38,
        DateDDMM = 39,
        BirthdayDDMMYYYY = 40,
        TimeHHMMSS = 41,
        TimeHHMM = 42,
        Tooth = 43,
        ToothMilk = 44,
    }

    // Sektoren im Zahnsymbol
    public enum CGToothSector
    {
        /// <summary>
        /// None at -1 lies outside the real sectors 0 to 10, so an array indexed by sector needs 11
        /// slots and must not be indexed with None. Because Lockerung is 0, default(CGToothSector)
        /// is Lockerung, not None, so a field meant to hold no sector must be set to None
        /// explicitly.
        /// </summary>
        None = -1,
        Lockerung = 0,
        /// <summary>
        /// The six TaschenTiefe sectors take 1 to 6 in the order O, M1, M2, F, D2, D1, so D2 comes
        /// before D1 numerically.
        /// </summary>
        TaschenTiefeO = 1,
        TaschenTiefeM1 = 2,
        TaschenTiefeM2 = 3,
        TaschenTiefeF = 4,
        TaschenTiefeD2 = 5,
        TaschenTiefeD1 = 6,
        /// <summary>
        /// Furkation1 to Furkation3 map n to 6 + n, so Furkation2 is 8. Rezession follows at 10.
        /// </summary>
        Furkation1 = 7,
        Furkation2 = 8,
        Furkation3 = 9,
        Rezession = 10,
    }

    /// <summary>
    /// The enum has no Flags attribute. Width | Height gives 3, which is not a member and differs
    /// from WidthAndHeight, which is 0. WidthAndHeight is also default(IgnoreSize).
    /// </summary>
    public enum IgnoreSize
    {
        WidthAndHeight = 0,
        Width = 1,
        Height = 2,
    }

    /// <summary>
    /// The member named Default has the value 3, while default(CGTheme), and so any unset field of
    /// this type, is Generic (0).
    /// </summary>
    public enum CGTheme
    {
        Generic = 0,
        Kaskade = 1,
        WELROBEX = 2,
        Default = 3,
    }
}
