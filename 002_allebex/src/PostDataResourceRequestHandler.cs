/*
 * A CefSharp request handler that sends a stored form-encoded string as the POST body of each
 * request passed through it.
 */
using CefSharp;

namespace allebex {
    internal class PostDataResourceRequestHandler : CefSharp.Handler.ResourceRequestHandler {

        private string PostData;

        public PostDataResourceRequestHandler(string p) {
            PostData = p;
        }

        protected override CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback) {
            PostData postDataBytes = new PostData();
            PostDataExtensions.AddData(postDataBytes, PostData, null);
            request.Method = "POST";
            // The method, body and Content-Type are set together so the server reads the body as
            // form fields. Continue lets the load go on.
            request.PostData = postDataBytes;
            request.SetHeaderByName("Content-Type", "application/x-www-form-urlencoded", true);
            return CefReturnValue.Continue;
        }
    }
}
