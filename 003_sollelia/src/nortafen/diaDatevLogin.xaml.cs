/*
 * Hosts an embedded Chromium browser with its own cache folder and, once the window is shown,
 * loads the URL from a text field with two handlers installed. The lifespan handler cancels every
 * popup and passes absolute http or https targets to the system's default handler instead. The
 * request handler answers client-certificate requests: it first asks the Windows smart card API
 * whether a reader whose name contains "smart token" is present, and only then picks the first
 * certificate in the current user's personal store whose issuer matches a fixed CA name and whose
 * key usage allows signing or non-repudiation.
 */
using CefSharp;
using allebex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;

namespace sollelia.nortafen
{
    /// <summary>
    /// Interaction logic for diaDatevLogin.xaml
    /// </summary>
    public partial class diaDatevLogin : CGWindow
    {
        /// <summary>
        /// Per-window cache folder under the shared CefSharp cache root; computed before
        /// InitializeComponent and applied to the browser right after it.
        /// </summary>
        private string m_sCachPath = string.Empty;

        public diaDatevLogin()
        {
            // Runs before InitializeComponent, so the shared CefSharp setup precedes creation of
            // the window's controls.
            CGHelper.InitCefSharp();
            m_sCachPath = Path.Combine(CGHelper.GetCefRootCachePath(), "DATEVCache");

            InitializeComponent();
            CGHelper.SetCefBrowserCachePath(Browser, m_sCachPath);

            // Loading is deferred until the window has first rendered, so whatever UrlToCall holds
            // at that moment is the address used.
            ContentRendered += OnContentRendered;
        }

        protected void OnContentRendered(object Sender, EventArgs args)
        {
            // An empty field means no handlers are installed and nothing is loaded.
            if (UrlToCall.Text != string.Empty)
            {
                // Handlers are assigned before LoadUrl so that popups and certificate requests
                // from the very first page already go through them.
                Browser.LifeSpanHandler = new CustomLifeSpanHandler();
                Browser.RequestHandler = new CustomRequestHandler();


                Browser.LoadUrl(UrlToCall.Text);
            }
        }
    }




    class CustomLifeSpanHandler : CefSharp.Handler.LifeSpanHandler
    {
        /// <summary>
        /// Returning true with a null newBrowser cancels the popup inside the embedded browser.
        /// Only absolute http or https targets are launched externally; for example, a relative
        /// path or a "mailto:" URL is dropped without any action.
        /// </summary>
        protected override bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            Uri popupUri;
            if (Uri.TryCreate(targetUrl, UriKind.Absolute, out popupUri) &&
                (popupUri.Scheme == Uri.UriSchemeHttp || popupUri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(targetUrl);
            }
            newBrowser = null;
            return true;
        }
    }




    class CustomRequestHandler : CefSharp.Handler.RequestHandler
    {
        /// <summary>
        /// P/Invoke into the Windows smart card API; each call returns 0 on success, which is the
        /// only result the code below treats as success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("WinScard.dll", EntryPoint = "SCardEstablishContext")]
        private static extern int SCardEstablishContext(uint dwScope, IntPtr notUsed1, IntPtr notUsed2, out IntPtr phContext);

        [System.Runtime.InteropServices.DllImport("WinScard.dll", EntryPoint = "SCardReleaseContext")]
        private static extern int SCardReleaseContext(IntPtr phContext);

        /// <summary>
        /// ANSI variant: fills mszReaders with null-terminated reader names followed by a final
        /// extra null; pcchReaders carries the buffer length in and the required or written length
        /// out.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("WinScard.dll", EntryPoint = "SCardListReadersA", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern int SCardListReaders(IntPtr hContext, byte[] mszGroups, byte[] mszReaders, ref uint pcchReaders);

        /// <summary>
        /// Without a matching reader the user sees a message and the method returns false without
        /// selecting any certificate; otherwise it always returns true after calling
        /// callback.Select.
        /// </summary>
        protected override bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, System.Security.Cryptography.X509Certificates.X509Certificate2Collection certificates, ISelectClientCertificateCallback callback)
        {
            if (!TryFindDATEVSmartCard())
            {
                System.Windows.Forms.MessageBox.Show("Es wurde kein DATEV Smart Token gefunden. Bitte stellen Sie sicher, dass entweder die SmartCard oder der mIdentity Stick gesteckt ist.", "DATEV Smart Token");
                return false;
            }

            System.Security.Cryptography.X509Certificates.X509Certificate2 cert = null;
            System.Security.Cryptography.RSACryptoServiceProvider smartCardProvider = 
                new System.Security.Cryptography.RSACryptoServiceProvider(new System.Security.Cryptography.CspParameters(1, "Microsoft Base Smart Card Crypto Provider"));

            System.Security.Cryptography.X509Certificates.X509Store store = 
                new System.Security.Cryptography.X509Certificates.X509Store(System.Security.Cryptography.X509Certificates.StoreName.My, 
                System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
            // OpenExistingOnly opens the current user's personal store without creating it if it
            // is absent.
            store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.OpenExistingOnly);


            var zertEnumerator  = store.Certificates.GetEnumerator();
            while (zertEnumerator.MoveNext())
            {
                System.Security.Cryptography.X509Certificates.X509Certificate2 aktZert = zertEnumerator.Current;                

                // Issuer is matched by substring, so any issuer distinguished name containing this
                // CN qualifies.
                if (aktZert.Issuer.Contains("CN=CA DATEV STD 32"))
                {
                    var extensionsEnumerator = aktZert.Extensions.GetEnumerator();
                    while (extensionsEnumerator.MoveNext())
                    {
                        System.Security.Cryptography.X509Certificates.X509Extension aktExtension = extensionsEnumerator.Current;
                        if (aktExtension.Oid.Value == "2.5.29.15")
                        {
                            System.Security.Cryptography.X509Certificates.X509KeyUsageExtension keyUsageExtension = (System.Security.Cryptography.X509Certificates.X509KeyUsageExtension)aktExtension;
                            if ((keyUsageExtension.KeyUsages.HasFlag(System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.NonRepudiation) ||
                                (keyUsageExtension.KeyUsages.HasFlag(System.Security.Cryptography.X509Certificates.X509KeyUsageFlags.DigitalSignature))))
                            {
                                cert = aktZert;
                                break;
                            }
                        }
                    }
                }

                // The break above leaves only the extension loop; this check ends the certificate
                // loop at the first match.
                if (cert != null)
                    break;
            }

            // If no certificate matched, cert is still null and that null is passed to the
            // callback.
            callback.Select(cert);
            return true;            
        }

        protected bool TryFindDATEVSmartCard()
        {
            bool returnValue = false;
            // Any exception from the native calls or the parsing is caught and ignored, so the
            // method then reports false.
            try
            {
                List<string> readerList = new List<string>();                
                IntPtr contextHandle = IntPtr.Zero;
                uint readerListCount = 0;
                // Scope 2 is SCARD_SCOPE_SYSTEM; the reader list is read only if the context is
                // established.
                if (SCardEstablishContext(2, IntPtr.Zero, IntPtr.Zero, out contextHandle) == 0)
                {

                    // First call passes a null buffer so the API only reports the required length
                    // in readerListCount.
                    if (SCardListReaders(contextHandle, null, null, ref readerListCount) == 0)
                    {
                        byte[] readerListBuffer = new byte[readerListCount];
                        // Second call fills a buffer of exactly that length.
                        if (SCardListReaders(contextHandle, null, readerListBuffer, ref readerListCount) == 0)
                        {
                            int offset = 0;                            
                            if (readerListBuffer.Length > 0)
                            {
                                System.Text.StringBuilder currentReader = new StringBuilder();
                                do
                                {
                                    // Example: bytes "AB\0CD\0\0" (length 7) are scanned at
                                    // offsets 0 to 5; "AB" is added at offset 2 and "CD" at offset
                                    // 5, and the last byte, the list's closing null, is never
                                    // read.
                                    if (readerListBuffer[offset] == 0 && currentReader.Length > 1)
                                    {
                                        readerList.Add(currentReader.ToString());
                                        currentReader.Clear();
                                    }
                                    else
                                    {
                                        currentReader.Append(Convert.ToChar(readerListBuffer[offset]));
                                    }


                                    offset++;
                                }
                                while (offset < readerListBuffer.Length-1);
                            }
                        }
                    }
                    // Released only on the path where the context was successfully established.
                    SCardReleaseContext(contextHandle);
                }


                foreach (var readerName in readerList)
                {
                    // ToLower makes the substring test case-insensitive; the first matching reader
                    // name ends the search with true.
                    if (readerName.ToLower().Contains("smart token"))
                    {
                        returnValue = true;
                        break;
                    }
                }
            }
            catch (Exception Ex)
            {
            }


            return returnValue;
        }
    }

}
