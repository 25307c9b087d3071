/*
 * Sends an HTTP DELETE to the URI built by HttpBase, attaching the cached credentials when present
 * and waiting up to 10 seconds, then records the response status. Error statuses surface as
 * WebException, which HttpBase.OnDoWork catches.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Serialization;

namespace VELROTOR.Util.HttpAccessor
{
    public class DeleteItem : HttpBase
    {
        protected override void ConnectionProcess()
        {
            HttpWebRequest request = WebRequest.Create(uriBuilder.Uri) as HttpWebRequest;
            request.Method = "DELETE";
            if (cacheCredential != null)
            {
                request.Credentials = cacheCredential;
            }
            request.Timeout = 10000;

            using (Stream strmReq = request.GetRequestStream())
            {
                //従来通りレスポンス以外判断しても良いのだが・・・
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StatusCode = response.StatusCode;
                }
            }
        }
    }
}
