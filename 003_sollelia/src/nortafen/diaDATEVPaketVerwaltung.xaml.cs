/*
 * Window whose hyperlink target follows the URL typed into a text box and opens outside the
 * application when clicked, so the link always points at the last valid absolute URI entered.
 */
using allebex;
using System;
using System.Diagnostics;
using System.Windows.Navigation;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diaDATEVPaketVerwaltung.xaml
    /// </summary>
    public partial class diaDATEVPaketVerwaltung : CGWindow
    {
        public diaDATEVPaketVerwaltung()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Hands the link's absolute URI to the shell, which opens it with the system's default
        /// handler for that scheme.
        /// </summary>
        private void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
        }



        private void OnTextChangedURL(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            Uri uri;
            // Text that does not parse as an absolute URI leaves the previous NavigateUri
            // unchanged, so partial input while typing never clears the link.
            if (Uri.TryCreate(DATEVAnwendungenURL.Text, UriKind.Absolute, out uri))
                HyperVA.NavigateUri = uri;
        }
    }
}
