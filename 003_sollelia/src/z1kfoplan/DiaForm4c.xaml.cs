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
    /// DiaForm4c
    /// </summary>
    public partial class DiaForm4c : allebex.CGWindow, System.Windows.Markup.IComponentConnector
    {
        
        
        #line 95 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGLTextBox M1_DATE;
        
        #line default
        #line hidden
        
        
        #line 97 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M2_5;
        
        #line default
        #line hidden
        
        
        #line 98 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M2_1;
        
        #line default
        #line hidden
        
        
        #line 99 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M2_2;
        
        #line default
        #line hidden
        
        
        #line 100 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M2_3;
        
        #line default
        #line hidden
        
        
        #line 101 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M2_4;
        
        #line default
        #line hidden
        
        
        #line 102 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M2_7;
        
        #line default
        #line hidden
        
        
        #line 103 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M2_8;
        
        #line default
        #line hidden
        
        
        #line 104 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M2_6;
        
        #line default
        #line hidden
        
        
        #line 105 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGLTextBox M2_GRUND;
        
        #line default
        #line hidden
        
        
        #line 107 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGLTextBox M2_SONST;
        
        #line default
        #line hidden
        
        
        #line 111 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M3_1;
        
        #line default
        #line hidden
        
        
        #line 112 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M3_2;
        
        #line default
        #line hidden
        
        
        #line 113 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M3_3;
        
        #line default
        #line hidden
        
        
        #line 114 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M3_4;
        
        #line default
        #line hidden
        
        
        #line 115 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M3_5;
        
        #line default
        #line hidden
        
        
        #line 116 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGLTextBox M3_SONST;
        
        #line default
        #line hidden
        
        
        #line 118 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGLTextBlock LABELM4;
        
        #line default
        #line hidden
        
        
        #line 119 "..\..\..\z1kfoplan\DiaForm4c.xaml"
        internal allebex.CGCheckBox M4_1;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        public DiaForm4c() {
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
            System.Uri resourceLocater = new System.Uri("/sollelia;component/z1kfoplan/diaform4c.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\z1kfoplan\DiaForm4c.xaml"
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
            this.M1_DATE = ((allebex.CGLTextBox)(target));
            return;
            case 2:
            this.M2_5 = ((allebex.CGCheckBox)(target));
            return;
            case 3:
            this.M2_1 = ((allebex.CGCheckBox)(target));
            return;
            case 4:
            this.M2_2 = ((allebex.CGCheckBox)(target));
            return;
            case 5:
            this.M2_3 = ((allebex.CGCheckBox)(target));
            return;
            case 6:
            this.M2_4 = ((allebex.CGCheckBox)(target));
            return;
            case 7:
            this.M2_7 = ((allebex.CGCheckBox)(target));
            return;
            case 8:
            this.M2_8 = ((allebex.CGCheckBox)(target));
            return;
            case 9:
            this.M2_6 = ((allebex.CGCheckBox)(target));
            return;
            case 10:
            this.M2_GRUND = ((allebex.CGLTextBox)(target));
            return;
            case 11:
            this.M2_SONST = ((allebex.CGLTextBox)(target));
            return;
            case 12:
            this.M3_1 = ((allebex.CGCheckBox)(target));
            return;
            case 13:
            this.M3_2 = ((allebex.CGCheckBox)(target));
            return;
            case 14:
            this.M3_3 = ((allebex.CGCheckBox)(target));
            return;
            case 15:
            this.M3_4 = ((allebex.CGCheckBox)(target));
            return;
            case 16:
            this.M3_5 = ((allebex.CGCheckBox)(target));
            return;
            case 17:
            this.M3_SONST = ((allebex.CGLTextBox)(target));
            return;
            case 18:
            this.LABELM4 = ((allebex.CGLTextBlock)(target));
            return;
            case 19:
            this.M4_1 = ((allebex.CGCheckBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
