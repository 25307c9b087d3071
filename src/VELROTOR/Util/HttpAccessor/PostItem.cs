/*
 * Sends PostData as the body of an HTTP POST with an XML content type and records the response
 * status. PostItemEx fills PostData by XML-serializing a typed value.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Serialization;

namespace VELROTOR.Util.HttpAccessor
{
    public class PostItem : HttpBase
    {
        private byte[] _PostData;
        public byte[] PostData { get { return _PostData; } set { _PostData = value; } }

        protected override void ConnectionProcess()
        {
            HttpWebRequest request = WebRequest.Create(uriBuilder.Uri) as HttpWebRequest;
            request.Method = "POST";
            request.ContentType = "application/xml; charset=utf-8";
            // PostData must be set before running. A null array throws here, and HttpBase.OnDoWork
            // stores that exception instead of letting it escape.
            request.ContentLength = PostData.Length;
            if (cacheCredential != null)
            {
                request.Credentials = cacheCredential;
            }
            request.Timeout = 10000;

            using (Stream wrStream = request.GetRequestStream())
            {
                wrStream.Write(PostData, 0, PostData.Length);
            }

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                this.StatusCode = response.StatusCode;
            }
        }
    }

    public class PostItemEx<DataType> : PostItem
    {
        public DataType PostDataEx
        {
            set
            {
                // The property is write-only. Each assignment serializes the value into a new
                // memory stream and replaces PostData with the resulting bytes.
                var serializer = new XmlSerializer(typeof(DataType));
                using (MemoryStream msXml = new MemoryStream())
                {
                    msXml.Position = 0;
                    serializer.Serialize(msXml, value);
                    this.PostData = msXml.ToArray();
                }
            }
        }
    }
}
