/*
 * Provides the shared lifecycle for one HTTP request to a device at IpAddress; each subclass
 * supplies only ConnectionProcess. RunAsync and RunSync both check Username, refuse to start while
 * IsRunning is set, create a Basic credential cache on first use, call the start delegate, and
 * build the URI from RequestPath and Queries. OnDoWork then clears the previous result and runs
 * ConnectionProcess, turning failures into Exception and ErrorDescription instead of throwing.
 * Terminate runs after the worker completes, or directly after a synchronous run. It clears
 * IsRunning and reports Exception and StatusCode to the completion delegate.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;

namespace VELROTOR.Util.HttpAccessor
{
    public abstract class HttpBase : IHttpBase
    {
        protected UriBuilder uriBuilder;
        protected CredentialCache _cacheCredential;
        protected HttpStatusCode _StatusCode;
        protected bool _IsRunning;
        protected Exception _Exception;
        protected VoidDelegate _DelegateThreadStart;
        protected TerminateConnectionDelegate _DelegateThreadComplete;
        protected IPAddress _IpAddress;
        protected BackgroundWorker bgWorker = new BackgroundWorker();
        protected readonly int HTTPS_PORT_NUMBER = 443;
        protected readonly int HTTP_PORT_NUMBER = 80;
        protected readonly Encoding ENC = System.Text.Encoding.UTF8;
        protected string _RequestPath = string.Empty;
        protected Dictionary<string, string> _Queries = new Dictionary<string, string>();

        public CredentialCache cacheCredential { get { return _cacheCredential; } set { _cacheCredential = value; } }
        public HttpStatusCode StatusCode { get { return _StatusCode; } protected set { _StatusCode = value; } }
        public bool IsRunning { get { return _IsRunning; } private set { _IsRunning = value; } }
        public string RequestPath { get { return _RequestPath; } set { _RequestPath = value; } }
        public Exception Exception { get { return _Exception; } protected set { _Exception = value; } }
        public Dictionary<string, string> Queries { get { return _Queries; } set { _Queries = value; } }
        public VoidDelegate DelegateThreadStart { private get { return _DelegateThreadStart; } set { _DelegateThreadStart = value; } }
        public TerminateConnectionDelegate DelegateThreadComplete { private get { return _DelegateThreadComplete; } set { _DelegateThreadComplete = value; } }
        public IPAddress IpAddress { get { return _IpAddress; } set { _IpAddress = value; } }
        protected string _Username = "admin";
        public string Username { get { return _Username; } set { _Username = value; } }
        protected string _Password = "";
        public string Password { get { return _Password; } set { _Password = value; } }
        protected string _ErrorDescription = string.Empty;
        public string ErrorDescription { get { return _ErrorDescription; } private set { _ErrorDescription = value; } }

        public HttpBase()
        {
            bgWorker.DoWork += new DoWorkEventHandler(OnDoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
            this.IsRunning = false;
        }

        /// <summary>
        /// HTTP通信をバックグラウンドで実行します
        /// </summary>
        public void RunAsync()
        {
            if (string.IsNullOrEmpty(this.Username))
            {
                throw new Exception("'Username' property is not specified.");
            }

            // A second call while a request is in flight returns silently rather than queuing, and
            // the caller gets no sign that it was ignored.
            if (this.IsRunning)
            {
                //2重起動防止
                return;
            }
            this.IsRunning = true;

            //プロパティ内の値ですべてURL構築
            if (cacheCredential == null)
            {
                cacheCredential = new CredentialCache();
                UriBuilder ub = new UriBuilder("http", IpAddress.ToString());
                cacheCredential.Add(ub.Uri, "Basic", new NetworkCredential(this.Username, this.Password));
            }

            //スレッド前処理
            if (this.DelegateThreadStart != null)
            {
                this.DelegateThreadStart.Invoke();
            }

            //Uri構築
            BuildUri();

            //これでスレッド起動
            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// HTTP通信を同期的に実行します
        /// </summary>
        public void RunSync()
        {
            if (string.IsNullOrEmpty(this.Username))
            {
                throw new Exception("'Username' property is not specified.");
            }

            if (this.IsRunning)
            {
                //2重起動防止
                return;
            }
            this.IsRunning = true;

            //プロパティ内の値ですべてURL構築
            if (cacheCredential == null)
            {
                cacheCredential = new CredentialCache();
                UriBuilder ub = new UriBuilder("http", IpAddress.ToString());
                cacheCredential.Add(ub.Uri, "Basic", new NetworkCredential(this.Username, this.Password));
            }

            //スレッド前処理
            if (this.DelegateThreadStart != null)
            {
                this.DelegateThreadStart.Invoke();
            }

            //Uri構築
            BuildUri();

            //同期呼び出し
            OnDoWork(null, null);
            // Terminate is called directly because no worker runs, so the completion delegate
            // fires on the calling thread before RunSync returns.
            Terminate();
        }

        /// <summary>
        /// HTTP通信を終了する際に実行される終了処理
        /// </summary>
        protected virtual void Terminate()
        {
            this.IsRunning = false;
            bgWorker.Dispose();

            if (this.DelegateThreadComplete != null)
            {
                // Receives the exception recorded by OnDoWork, or null, together with the status
                // code, which is 0 when no response arrived.
                this.DelegateThreadComplete.Invoke(this.Exception, this.StatusCode);
            }
        }

        /// <summary>
        /// Uriの構築を行います。
        /// デバイスアドレス等をUriBuilderから取得し
        /// 形成し、Uribを構築します。
        /// </summary>
        private void BuildUri()
        {
            //EndpointはUriBuilderから取得（コード見れば分かる）
            UriBuilder ub;
            // Rebuilt on every run, so changes to RequestPath, Queries or IpAddress made between
            // runs take effect.
            ub = new UriBuilder("http", this.IpAddress.ToString(), HTTP_PORT_NUMBER, this.RequestPath);
            foreach (KeyValuePair<string, string> query in this.Queries)
            {
                // UriBuilder.Query returns the text with a leading '?', which Substring(1) drops
                // before appending, and the setter adds it back. With Queries {a=1, b=2}, the
                // first pass sets a=1, the getter then returns ?a=1, and the second pass sets
                // a=1&b=2.
                if ((ub.Query != null) && (ub.Query.Length > 1))
                    ub.Query = ub.Query.Substring(1) + "&" + query.Key + "=" + query.Value;
                else
                    ub.Query = query.Key + "=" + query.Value;
            }
            this.uriBuilder = ub;
        }

        /// <summary>
        /// スレッド内での処理順序を記述します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            //前回の実行結果を消去
            this.Exception = null;
            // Resetting to 0 means that a failure with no HTTP response, such as a timeout, is
            // reported as status 0 rather than as the previous run's code.
            this.StatusCode = 0;
            this.ErrorDescription = string.Empty;
            try
            {
                ConnectionProcess();
            }
            catch (WebException wex)
            {
                // Response is null when the request never got an answer; ParseErrorBody returns at
                // once in that case.
                HttpWebResponse webResponse = wex.Response as HttpWebResponse;
                this.Exception = wex;
                ParseErrorBody(webResponse);
            }
            catch (Exception ex)
            {
                this.Exception = ex;
            }
        }

        /// <summary>
        /// エラー応答の本文を解析します
        /// </summary>
        /// <param name="errRes"></param>
        private void ParseErrorBody(HttpWebResponse errRes)
        {
            // Any failure while reading or parsing, including a body that is not XML, is swallowed
            // and leaves ErrorDescription empty. The WebException then remains the only error
            // record.
            try
            {
                // A ContentLength of -1, which means the length is unknown, still goes on to read
                // the body. Only a missing response or an explicit 0 is skipped.
                if (errRes == null || errRes.ContentLength == 0)
                    return;

                using (Stream st = errRes.GetResponseStream())
                {
                    using (MemoryStream mst = new MemoryStream())
                    {
                        //レスポンス文字エンコードを取得する
                        Encoding encoding;
                        try
                        {
                            // An empty or unrecognised charset name makes GetEncoding throw
                            // ArgumentException, and a null name throws ArgumentNullException,
                            // which the same catch also handles. Both fall back to UTF-8.
                            encoding = System.Text.Encoding.GetEncoding(errRes.CharacterSet);
                        }
                        catch (ArgumentException)
                        {
                            //エンコーディングが指定されていないとき
                            encoding = System.Text.Encoding.UTF8;
                        }

                        //レスポンス本文を受信する
                        byte[] buff = new byte[4096];
                        int readBytes;
                        while ((readBytes = st.Read(buff, 0, buff.Length)) > 0)
                        {
                            mst.Write(buff, 0, readBytes);
                        }

                        //レスポンス本文を解釈する
                        mst.Position = 0;
                        XmlDocument resDoc = new XmlDocument();
                        resDoc.XmlResolver = null;
                        resDoc.LoadXml(encoding.GetString(mst.ToArray()));
                        // Takes the first element named description in any namespace, so a
                        // prefixed or namespaced error element also matches.
                        XmlNode node = resDoc.SelectSingleNode("//*[local-name()='description']");
                        if (node != null)
                        {
                            this.ErrorDescription = node.InnerText;
                        }
                    }
                }
            }
            catch (Exception)
            {
                //IIS拒絶応答など
                return;
            }
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this event on the synchronization context captured when the
            // worker started, such as a UI thread. Completion handlers can therefore update that
            // thread's state.
            Terminate();
        }

        /// <summary>
        /// Subclasses build and send the request from uriBuilder and set StatusCode. They may
        /// throw, since OnDoWork catches every exception.
        /// </summary>
        protected abstract void ConnectionProcess();
    }
}
