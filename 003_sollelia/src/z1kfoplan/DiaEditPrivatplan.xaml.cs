#pragma warning disable 1591

namespace sollelia.z1kfoplan
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// DiaEditPrivatplan
    /// </summary>
    public partial class DiaEditPrivatplan : allebex.CGWindow, System.Windows.Markup.IComponentConnector
    {
        
        
        #line 379 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGBITBTN_LABAUFTRAG;
        
        #line default
        #line hidden
        
        
        #line 806 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGBITBTN_BOGEN;
        
        #line default
        #line hidden
        
        
        #line 807 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGBITBTN_RAZ;
        
        #line default
        #line hidden
        
        
        #line 808 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGBITBTN_RATEN;
        
        #line default
        #line hidden
        
        
        #line 809 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGBITBTN_KEY;
        
        #line default
        #line hidden
        
        
        #line 810 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGBITBTN_WINCEPH;
        
        #line default
        #line hidden
        
        
        #line 811 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGBITBTN_CTRL_N1;
        
        #line default
        #line hidden
        
        
        #line 812 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGTextBlock PLANART;
        
        #line default
        #line hidden
        
        
        #line 814 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_KIG;
        
        #line default
        #line hidden
        
        
        #line 815 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGLBITBTN_CTRL_B2;
        
        #line default
        #line hidden
        
        
        #line 816 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLComboBox CGLBEH;
        
        #line default
        #line hidden
        
        
        #line 818 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_UNTERZAHL;
        
        #line default
        #line hidden
        
        
        #line 819 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_UEBERZAHL;
        
        #line default
        #line hidden
        
        
        #line 820 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_BEGINNQUARTAL;
        
        #line default
        #line hidden
        
        
        #line 821 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_BEGINNJAHR;
        
        #line default
        #line hidden
        
        
        #line 822 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_BEGINNQUARTAL2;
        
        #line default
        #line hidden
        
        
        #line 823 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_BEGINNJAHR2;
        
        #line default
        #line hidden
        
        
        #line 825 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLMEMOX_BEMERK;
        
        #line default
        #line hidden
        
        
        #line 826 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLMEMOX_ANAMNESE;
        
        #line default
        #line hidden
        
        
        #line 827 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLMEMOX_DIAGNOSE;
        
        #line default
        #line hidden
        
        
        #line 828 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLMEMOX_THERAPIE;
        
        #line default
        #line hidden
        
        
        #line 829 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLMEMOX_EPIKRISE;
        
        #line default
        #line hidden
        
        
        #line 830 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLMEMOX_DOKU;
        
        #line default
        #line hidden
        
        
        #line 831 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGTabControl CGTAB_PLANREITER;
        
        #line default
        #line hidden
        
        
        #line 832 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLDatePicker CGLEDIT_PLANUNGSDATUM;
        
        #line default
        #line hidden
        
        
        #line 833 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGCheckBox CheckInaktiv;
        
        #line default
        #line hidden
        
        
        #line 835 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLDatePicker CGLEDIT_AKZEPT;
        
        #line default
        #line hidden
        
        
        #line 836 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLComboBox CGLCOMBO_PLANSTATUS;
        
        #line default
        #line hidden
        
        
        #line 837 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLDatePicker CGLEDIT_DRUCKDATUM;
        
        #line default
        #line hidden
        
        
        #line 838 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLDatePicker CGLEDIT_GENEHMIGUNGSDATUM;
        
        #line default
        #line hidden
        
        
        #line 839 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLDatePicker CGLEDIT_BEHANDLUNGSBEGINNDATUM;
        
        #line default
        #line hidden
        
        
        #line 840 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLDatePicker CGLEDIT_ENDEDATUM;
        
        #line default
        #line hidden
        
        
        #line 841 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_ABSCHLAG_IST;
        
        #line default
        #line hidden
        
        
        #line 842 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox ABSCHLAG_SOLL;
        
        #line default
        #line hidden
        
        
        #line 843 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox CGLEDIT_DAUER;
        
        #line default
        #line hidden
        
        
        #line 844 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBlock GESAMT;
        
        #line default
        #line hidden
        
        
        #line 845 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBlock GUTACHTER;
        
        #line default
        #line hidden
        
        
        #line 846 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGSPDBTN_SUCHGUTACHTER;
        
        #line default
        #line hidden
        
        
        #line 847 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGCheckBox DELETEGUTACHTER;
        
        #line default
        #line hidden
        
        
        #line 848 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLDatePicker CGLEDIT_GUTACHTERDATUM;
        
        #line default
        #line hidden
        
        
        #line 849 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLTextBox KURZINFO;
        
        #line default
        #line hidden
        
        
        #line 851 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton SEARCH_ANAM;
        
        #line default
        #line hidden
        
        
        #line 852 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton ZOOM_ANAM;
        
        #line default
        #line hidden
        
        
        #line 853 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLListBox CGLISTBOX_ANAM;
        
        #line default
        #line hidden
        
        
        #line 855 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton SEARCH_DIAG;
        
        #line default
        #line hidden
        
        
        #line 856 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton ZOOM_DIAG;
        
        #line default
        #line hidden
        
        
        #line 857 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLListBox CGLISTBOX_DIAG;
        
        #line default
        #line hidden
        
        
        #line 859 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton SEARCH_THERA;
        
        #line default
        #line hidden
        
        
        #line 860 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton ZOOM_THERA;
        
        #line default
        #line hidden
        
        
        #line 861 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLListBox CGLISTBOX_THERA;
        
        #line default
        #line hidden
        
        
        #line 863 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton SEARCH_EPI;
        
        #line default
        #line hidden
        
        
        #line 864 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton ZOOM_EPI;
        
        #line default
        #line hidden
        
        
        #line 865 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLListBox CGLISTBOX_EPIKRISE;
        
        #line default
        #line hidden
        
        
        #line 867 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton SEARCH_BEMERK;
        
        #line default
        #line hidden
        
        
        #line 868 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton ZOOM_BEMERK;
        
        #line default
        #line hidden
        
        
        #line 869 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLListBox CGLISTBOX_BEMERK;
        
        #line default
        #line hidden
        
        
        #line 871 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton SEARCH_VERL;
        
        #line default
        #line hidden
        
        
        #line 872 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton ZOOM_VERL;
        
        #line default
        #line hidden
        
        
        #line 873 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGLListBox CGLISTBOX_VERL;
        
        #line default
        #line hidden
        
        
        #line 876 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal System.Windows.Controls.GroupBox ROEGroup;
        
        #line default
        #line hidden
        
        
        #line 877 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGImage ROEBILD0;
        
        #line default
        #line hidden
        
        
        #line 878 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGImage ROEBILD1;
        
        #line default
        #line hidden
        
        
        #line 879 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGImage ROEBILD2;
        
        #line default
        #line hidden
        
        
        #line 880 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGImage ROEBILD3;
        
        #line default
        #line hidden
        
        
        #line 881 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGImage ROEBILD4;
        
        #line default
        #line hidden
        
        
        #line 882 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGImage ROEBILD5;
        
        #line default
        #line hidden
        
        
        #line 884 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
        internal allebex.CGButton CGLBITBTN_CTRL_B;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        public DiaEditPrivatplan() {
            InitializeComponent();
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/sollelia;component/z1kfoplan/diaeditprivatplan.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\z1kfoplan\DiaEditPrivatplan.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.CGBITBTN_LABAUFTRAG = ((allebex.CGButton)(target));
            return;
            case 2:
            this.CGBITBTN_BOGEN = ((allebex.CGButton)(target));
            return;
            case 3:
            this.CGBITBTN_RAZ = ((allebex.CGButton)(target));
            return;
            case 4:
            this.CGBITBTN_RATEN = ((allebex.CGButton)(target));
            return;
            case 5:
            this.CGBITBTN_KEY = ((allebex.CGButton)(target));
            return;
            case 6:
            this.CGBITBTN_WINCEPH = ((allebex.CGButton)(target));
            return;
            case 7:
            this.CGBITBTN_CTRL_N1 = ((allebex.CGButton)(target));
            return;
            case 8:
            this.PLANART = ((allebex.CGTextBlock)(target));
            return;
            case 9:
            this.CGLEDIT_KIG = ((allebex.CGLTextBox)(target));
            return;
            case 10:
            this.CGLBITBTN_CTRL_B2 = ((allebex.CGButton)(target));
            return;
            case 11:
            this.CGLBEH = ((allebex.CGLComboBox)(target));
            return;
            case 12:
            this.CGLEDIT_UNTERZAHL = ((allebex.CGLTextBox)(target));
            return;
            case 13:
            this.CGLEDIT_UEBERZAHL = ((allebex.CGLTextBox)(target));
            return;
            case 14:
            this.CGLEDIT_BEGINNQUARTAL = ((allebex.CGLTextBox)(target));
            return;
            case 15:
            this.CGLEDIT_BEGINNJAHR = ((allebex.CGLTextBox)(target));
            return;
            case 16:
            this.CGLEDIT_BEGINNQUARTAL2 = ((allebex.CGLTextBox)(target));
            return;
            case 17:
            this.CGLEDIT_BEGINNJAHR2 = ((allebex.CGLTextBox)(target));
            return;
            case 18:
            this.CGLMEMOX_BEMERK = ((allebex.CGLTextBox)(target));
            return;
            case 19:
            this.CGLMEMOX_ANAMNESE = ((allebex.CGLTextBox)(target));
            return;
            case 20:
            this.CGLMEMOX_DIAGNOSE = ((allebex.CGLTextBox)(target));
            return;
            case 21:
            this.CGLMEMOX_THERAPIE = ((allebex.CGLTextBox)(target));
            return;
            case 22:
            this.CGLMEMOX_EPIKRISE = ((allebex.CGLTextBox)(target));
            return;
            case 23:
            this.CGLMEMOX_DOKU = ((allebex.CGLTextBox)(target));
            return;
            case 24:
            this.CGTAB_PLANREITER = ((allebex.CGTabControl)(target));
            return;
            case 25:
            this.CGLEDIT_PLANUNGSDATUM = ((allebex.CGLDatePicker)(target));
            return;
            case 26:
            this.CheckInaktiv = ((allebex.CGCheckBox)(target));
            return;
            case 27:
            this.CGLEDIT_AKZEPT = ((allebex.CGLDatePicker)(target));
            return;
            case 28:
            this.CGLCOMBO_PLANSTATUS = ((allebex.CGLComboBox)(target));
            return;
            case 29:
            this.CGLEDIT_DRUCKDATUM = ((allebex.CGLDatePicker)(target));
            return;
            case 30:
            this.CGLEDIT_GENEHMIGUNGSDATUM = ((allebex.CGLDatePicker)(target));
            return;
            case 31:
            this.CGLEDIT_BEHANDLUNGSBEGINNDATUM = ((allebex.CGLDatePicker)(target));
            return;
            case 32:
            this.CGLEDIT_ENDEDATUM = ((allebex.CGLDatePicker)(target));
            return;
            case 33:
            this.CGLEDIT_ABSCHLAG_IST = ((allebex.CGLTextBox)(target));
            return;
            case 34:
            this.ABSCHLAG_SOLL = ((allebex.CGLTextBox)(target));
            return;
            case 35:
            this.CGLEDIT_DAUER = ((allebex.CGLTextBox)(target));
            return;
            case 36:
            this.GESAMT = ((allebex.CGLTextBlock)(target));
            return;
            case 37:
            this.GUTACHTER = ((allebex.CGLTextBlock)(target));
            return;
            case 38:
            this.CGSPDBTN_SUCHGUTACHTER = ((allebex.CGButton)(target));
            return;
            case 39:
            this.DELETEGUTACHTER = ((allebex.CGCheckBox)(target));
            return;
            case 40:
            this.CGLEDIT_GUTACHTERDATUM = ((allebex.CGLDatePicker)(target));
            return;
            case 41:
            this.KURZINFO = ((allebex.CGLTextBox)(target));
            return;
            case 42:
            this.SEARCH_ANAM = ((allebex.CGButton)(target));
            return;
            case 43:
            this.ZOOM_ANAM = ((allebex.CGButton)(target));
            return;
            case 44:
            this.CGLISTBOX_ANAM = ((allebex.CGLListBox)(target));
            return;
            case 45:
            this.SEARCH_DIAG = ((allebex.CGButton)(target));
            return;
            case 46:
            this.ZOOM_DIAG = ((allebex.CGButton)(target));
            return;
            case 47:
            this.CGLISTBOX_DIAG = ((allebex.CGLListBox)(target));
            return;
            case 48:
            this.SEARCH_THERA = ((allebex.CGButton)(target));
            return;
            case 49:
            this.ZOOM_THERA = ((allebex.CGButton)(target));
            return;
            case 50:
            this.CGLISTBOX_THERA = ((allebex.CGLListBox)(target));
            return;
            case 51:
            this.SEARCH_EPI = ((allebex.CGButton)(target));
            return;
            case 52:
            this.ZOOM_EPI = ((allebex.CGButton)(target));
            return;
            case 53:
            this.CGLISTBOX_EPIKRISE = ((allebex.CGLListBox)(target));
            return;
            case 54:
            this.SEARCH_BEMERK = ((allebex.CGButton)(target));
            return;
            case 55:
            this.ZOOM_BEMERK = ((allebex.CGButton)(target));
            return;
            case 56:
            this.CGLISTBOX_BEMERK = ((allebex.CGLListBox)(target));
            return;
            case 57:
            this.SEARCH_VERL = ((allebex.CGButton)(target));
            return;
            case 58:
            this.ZOOM_VERL = ((allebex.CGButton)(target));
            return;
            case 59:
            this.CGLISTBOX_VERL = ((allebex.CGLListBox)(target));
            return;
            case 60:
            this.ROEGroup = ((System.Windows.Controls.GroupBox)(target));
            return;
            case 61:
            this.ROEBILD0 = ((allebex.CGImage)(target));
            return;
            case 62:
            this.ROEBILD1 = ((allebex.CGImage)(target));
            return;
            case 63:
            this.ROEBILD2 = ((allebex.CGImage)(target));
            return;
            case 64:
            this.ROEBILD3 = ((allebex.CGImage)(target));
            return;
            case 65:
            this.ROEBILD4 = ((allebex.CGImage)(target));
            return;
            case 66:
            this.ROEBILD5 = ((allebex.CGImage)(target));
            return;
            case 67:
            this.CGLBITBTN_CTRL_B = ((allebex.CGButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
