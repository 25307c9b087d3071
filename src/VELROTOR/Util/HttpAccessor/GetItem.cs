/*
 * Performs an HTTP GET through HttpBase and keeps the response body as text in ResponseBody. When
 * the request finishes, the optional parse delegate receives the body, and only after that does
 * the base termination run.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Serialization;

namespace VELROTOR.Util.HttpAccessor
{
    public class GetItem : HttpBase
    {
        private string _ResponseBody = string.Empty;
        public string ResponseBody { get { return _ResponseBody; } private set { _ResponseBody = value; } }
        private ParseAndUpdateDelegate _ParseBodyAndUpdateUI;
        public ParseAndUpdateDelegate ParseBodyAndUpdateUI { private get { return _ParseBodyAndUpdateUI; } set { _ParseBodyAndUpdateUI = value; } }

        protected override void Terminate()
        {
            // The parser runs only for a 200 response with no recorded exception. It runs before
            // base.Terminate, so parsing is done before the completion delegate fires and before
            // IsRunning is cleared.
            if (this.ParseBodyAndUpdateUI != null && this.Exception == null && this.StatusCode == HttpStatusCode.OK)
            {
                ParseBodyAndUpdateUI.Invoke(ResponseBody);
            }
            base.Terminate();
        }

        protected override void ConnectionProcess()
        {
            HttpWebRequest request = WebRequest.Create(uriBuilder.Uri) as HttpWebRequest;
            request.Method = "GET";
            if (cacheCredential != null)
            {
                request.Credentials = cacheCredential;
            }
            request.Timeout = 10000;

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                using (Stream sr = response.GetResponseStream())
                {
                    // Decodes with the fixed UTF-8 encoding from HttpBase, whatever charset the
                    // response declares.
                    using (var reader = new System.IO.StreamReader(sr, ENC))
                    {
                        this.StatusCode = response.StatusCode;
                        this.ResponseBody = reader.ReadToEnd();
                    }
                }
            }
        }
    }
}
