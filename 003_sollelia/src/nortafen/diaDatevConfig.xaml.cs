/*
 * Window derived from CGWindow whose code-behind only loads its XAML-defined layout in the
 * constructor, leaving all content and behavior to the markup.
 */
using System.Diagnostics.Eventing.Reader;
using System.Windows;
using System.Windows.Controls;
using allebex;
using System.Windows.Automation;
using System.Windows.Media.Effects;
using System.Security.Policy;
using System.Runtime.InteropServices.ComTypes;
using CefSharp;
using sollelia;
using System.Windows.Interop;

namespace sollelia.nortafen
{
    public partial class diaDatevConfig : CGWindow
    {
        public diaDatevConfig()
        {
            InitializeComponent();
        }
    }
}
