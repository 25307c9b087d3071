/*
 * Sends PutData as the body of an HTTP PUT with a configurable content type and records the
 * response status. PutItemEx fills PutData by XML-serializing a typed value; apart from the method
 * and the settable ContentType, this matches PostItem.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Serialization;

namespace VELROTOR.Util.HttpAccessor
{
    public class PutItem : HttpBase
    {
        private byte[] _PutData;
        public byte[] PutData { get { return _PutData; } set { _PutData = value; } }
        /// <summary>
        /// Defaults to UTF-8 XML. Change it before running when PutData holds another format.
        /// </summary>
        private string _ContentType = "application/xml; charset=utf-8";
        public string ContentType { get { return _ContentType; } set { _ContentType = value; } }

        protected override void ConnectionProcess()
        {
            HttpWebRequest request = WebRequest.Create(uriBuilder.Uri) as HttpWebRequest;
            request.Method = "PUT";
            request.ContentType = ContentType;
            // The content length comes from the array, so PutData must be assigned first. A null
            // array throws, and HttpBase.OnDoWork records the exception in Exception.
            request.ContentLength = PutData.Length;
            if (cacheCredential != null)
            {
                request.Credentials = cacheCredential;
            }
            request.Timeout = 10000;

            using (Stream wrStream = request.GetRequestStream())
            {
                wrStream.Write(PutData, 0, PutData.Length);
            }

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                this.StatusCode = response.StatusCode;
            }
        }
    }

    public class PutItemEx<DataType> : PutItem
    {
        public DataType PutDataEx
        {
            set
            {
                // Each assignment serializes the value into a new memory stream and replaces
                // PutData with the bytes. Nothing can be read back through this property.
                var serializer = new XmlSerializer(typeof(DataType));
                using (MemoryStream msXml = new MemoryStream())
                {
                    msXml.Position = 0;
                    serializer.Serialize(msXml, value);
                    this.PutData = msXml.ToArray();
                }
            }
        }
    }
}
