// Stand-in for CefSharp (not served here): the types the parts name in namespace CefSharp. No
// browser engine runs behind them.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using CefSharp.Wpf;

namespace CefSharp
{
    public interface IWebBrowser
    {
        void LoadUrl(string url);
    }

    public interface IBrowser { }

    public interface IFrame { }

    public interface IRequestCallback { }

    public interface IPopupFeatures { }

    public interface IWindowInfo { }

    public interface IBrowserSettings { }

    public interface IRequest
    {
        string Method { get; set; }

        PostData PostData { get; set; }

        void SetHeaderByName(string name, string value, bool overwrite);
    }

    public interface ISelectClientCertificateCallback
    {
        void Select(X509Certificate2 cert);
    }

    public enum CefReturnValue
    {
        Continue = 1
    }

    public enum WindowOpenDisposition { }

    public class PostData
    {
        internal readonly List<byte[]> Elements = new List<byte[]>();
    }

    public static class PostDataExtensions
    {
        public static void AddData(this PostData postData, string data, Encoding encoding = null)
        {
            postData.Elements.Add((encoding ?? Encoding.Default).GetBytes(data));
        }
    }

    public class JavascriptMessageReceivedEventArgs : EventArgs
    {
        public object Message { get; }
    }

    public static class WebBrowserExtensions
    {
        /// <summary>
        /// Keeps the html on the browser and loads url, the address the html stands under.
        /// </summary>
        public static void LoadHtml(this IWebBrowser browser, string html, string url)
        {
            ((ChromiumWebBrowser)browser).Html = html;
            browser.LoadUrl(url);
        }

        /// <summary>
        /// No engine runs the script.
        /// </summary>
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script)
        {
        }
    }

    public class CefSettings
    {
        public string RootCachePath { get; set; }
    }

    /// <summary>
    /// Process-wide set-up and tear-down of the (absent) engine.
    /// </summary>
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static bool Initialize(CefSettings settings)
        {
            return IsInitialized = true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    public class RequestContextSettings
    {
        public string CachePath { get; set; }
    }

    public class RequestContext
    {
        /// <summary>
        /// The engine would keep this browser's cache under settings.CachePath.
        /// </summary>
        public RequestContext(RequestContextSettings settings)
        {
        }
    }
}
