// Stand-in for CefSharp.Wpf's ChromiumWebBrowser (not served here). No browser engine: the control
// keeps what it is told to load and shows nothing.
using System;
using System.Windows.Controls;
using CefSharp.Handler;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        public LifeSpanHandler LifeSpanHandler { get; set; }

        public RequestHandler RequestHandler { get; set; }

        public RequestContext RequestContext { get; set; }

        public string Address { get; private set; }

        public string Html { get; internal set; }

#pragma warning disable CS0067 // only a page's script would raise it
        public event EventHandler<JavascriptMessageReceivedEventArgs> JavascriptMessageReceived;
#pragma warning restore CS0067

        public void LoadUrl(string url)
        {
            Address = url;
        }
    }
}
