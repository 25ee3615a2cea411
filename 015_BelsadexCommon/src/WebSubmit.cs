/*
 * Sends one HTTP request built from the configured address, method, content type, extra headers,
 * cookies and parameters, and returns the response as text, bytes or a stream. The properties are
 * set first. Each submit creates a fresh HttpWebRequest, copies them into it and keeps that
 * request and the response headers, so GetCookieHeader and GetResponseHeader report on the latest
 * call. A POST body is URL-encoded from Parameters, or built as multipart form data from both
 * collections once FileParameters holds any entry. One CookieContainer instance goes with every
 * request, so cookies set by one response are sent with the next.
 */
namespace Belsadex.Common
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Web;

    public class WebSubmit
    {
        private string actionPageString;
        private bool allowAutoRedirect;
        private CookieContainer cookieContainer;
        private string contentType;
        private Encoding encoding;
        private ParameterCollection fileParameters;
        private string method;
        private ParameterCollection parameters;
        private WebHeaderCollection requestHeader;
        /// <summary>
        /// Holds the request of the most recent submit and is null until the first one, so
        /// GetCookieHeader throws before then.
        /// </summary>
        private HttpWebRequest request;
        private WebHeaderCollection responseHeader;
        private X509CertificateCollection certificates = new X509CertificateCollection();
        private Uri responseUri;

        public WebSubmit()
        {
            this.actionPageString = "";
            this.method = "GET";
            this.contentType = "text/HTML";
            // Redirects are not followed by default; set AllowAutoRedirect before a submit to
            // change that.
            this.allowAutoRedirect = false;
            this.requestHeader = new WebHeaderCollection();
            this.cookieContainer = new CookieContainer();
            this.parameters = new ParameterCollection();
            this.fileParameters = new ParameterCollection();
            // Encoding.Default encodes the request body and also decodes the response text in
            // Submit.
            this.encoding = Encoding.Default;
        }

        public WebSubmit(string actionPageString) : this()
        {
            this.actionPageString = actionPageString;
        }

        public void AddCookieHeader(Uri uri, string name, string value)
        {
            // The cookie is added to the shared container, so it is sent on any later submit whose
            // address matches the uri's domain and path.
            this.CookieContainer.Add(uri, new Cookie(name, value));
        }

        private bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // This is installed as the process-wide server certificate check for https submits,
            // and it accepts a certificate only when the platform reported no policy errors.
            return errors == SslPolicyErrors.None;
        }

        public string GetCookieHeader()
        {
            return this.request.CookieContainer.GetCookieHeader(this.request.RequestUri);
        }

        public WebHeaderCollection GetResponseHeader()
        {
            return this.responseHeader;
        }

        /// <summary>
        /// 最后一次Submit的响应地址(自动跳转后的地址)
        /// </summary>
        public Uri GetResponseUri()
        {
            return this.responseUri;
        }

        /// <summary>
        /// Submit时附带的客户端证书
        /// </summary>
        public X509CertificateCollection Certificates
        {
            get { return this.certificates; }
        }

        public string Submit()
        {
            string responseText;
            Stream requestStream;
            // The https branch differs from the plain one only in the ServicePointManager
            // settings. Those settings are static, so they apply to every later request in the
            // process, not just this one.
            if (this.ActionPageString.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CheckValidationResult);
                this.request = (HttpWebRequest) WebRequest.Create(this.ActionPageString);
                this.request.Method = this.Method;
                this.request.AllowAutoRedirect = this.AllowAutoRedirect;
                this.request.CookieContainer = this.CookieContainer;
                this.request.ContentType = this.ContentType;
            }
            else
            {
                this.request = (HttpWebRequest) WebRequest.Create(this.ActionPageString);
                this.request.Method = this.Method;
                this.request.AllowAutoRedirect = this.AllowAutoRedirect;
                this.request.CookieContainer = this.CookieContainer;
                this.request.ContentType = this.ContentType;
            }
            for (int i = 0; i < this.requestHeader.Count; i++)
            {
                // Headers from RequestHeader are copied by position. Restricted headers such as
                // Content-Type must be set through the properties instead, because Headers.Add
                // rejects them.
                this.request.Headers.Add(this.requestHeader.Keys[i], this.requestHeader[i]);
            }
            this.request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64; Trident/7.0; rv:11.0) like Gecko";
            this.request.ClientCertificates = this.certificates;
            // Method is compared upper-cased, so "post" also sends a body; any other method sends
            // none.
            if (this.Method.ToUpper() == "POST")
            {
                // The ContentType property already matches this choice, because it is multipart
                // exactly when FileParameters has entries.
                byte[] bytes = ((this.FileParameters.Count == 0) ? this.BuilderPostData() : this.BuilderFilePostData());
                this.request.ContentLength = bytes.Length;
                using (requestStream = this.request.GetRequestStream())
                {
                    requestStream.Write(bytes, 0, bytes.Length);
                }
            }
            HttpWebResponse response = (HttpWebResponse) this.request.GetResponse();
            // The body is decoded with the Encoding property, not with any charset the response
            // declares.
            using(StreamReader reader = new StreamReader(response.GetResponseStream(), this.Encoding))
            {
                responseText = reader.ReadToEnd();
                this.responseHeader = response.Headers;
                // With redirects followed this is the final address; otherwise it is the requested
                // one.
                this.responseUri = response.ResponseUri;
                response.Close();
            }
            return responseText;
        }

        public byte[] ReadByteSubmit()
        {
            Stream stream = this.ReadStreamSubmit();
            MemoryStream memoryStream = new MemoryStream();
            // Copies one byte at a time until ReadByte returns -1 at the end of the body.
            while (stream.CanRead)
            {
                int byteValue = stream.ReadByte();
                if (byteValue == -1)
                {
                    break;
                }
                memoryStream.WriteByte((byte) byteValue);
            }
            return memoryStream.ToArray();
        }

        /// <summary>
        /// Sets up the request as Submit does, except that no client certificates are attached,
        /// Expect100Continue is left unchanged, the user agent differs and responseUri is not
        /// updated. The caller owns the returned stream, and closing it releases the response.
        /// </summary>
        public Stream ReadStreamSubmit()
        {
            Stream stream;
            if (this.ActionPageString.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(this.CheckValidationResult);
                this.request = (HttpWebRequest) WebRequest.Create(this.ActionPageString);
                this.request.Method = this.Method;
                this.request.AllowAutoRedirect = this.AllowAutoRedirect;
                this.request.CookieContainer = this.CookieContainer;
                this.request.ContentType = this.ContentType;
            }
            else
            {
                this.request = (HttpWebRequest) WebRequest.Create(this.ActionPageString);
                this.request.Method = this.Method;
                this.request.AllowAutoRedirect = this.AllowAutoRedirect;
                this.request.CookieContainer = this.CookieContainer;
                this.request.ContentType = this.ContentType;
            }
            for (int i = 0; i < this.requestHeader.Count; i++)
            {
                this.request.Headers.Add(this.requestHeader.Keys[i], this.requestHeader[i]);
            }
            this.request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64; Trident/7.0; MDDSJS; rv:11.0) like Gecko";
            if (this.Method.ToUpper() == "POST")
            {
                byte[] buffer = (this.FileParameters.Count == 0) ? this.BuilderPostData() : this.BuilderFilePostData();
                this.request.ContentLength = buffer.Length;
                stream = this.request.GetRequestStream();
                stream.Write(buffer, 0, buffer.Length);
                stream.Close();
            }
            HttpWebResponse response = (HttpWebResponse) this.request.GetResponse();
            this.responseHeader = response.Headers;
            return response.GetResponseStream();
        }

        public string ActionPageString
        {
            get
            {
                return this.actionPageString;
            }
            set
            {
                this.actionPageString = value;
            }
        }

        public bool AllowAutoRedirect
        {
            get
            {
                return this.allowAutoRedirect;
            }
            set
            {
                this.allowAutoRedirect = value;
            }
        }

        /// <summary>
        /// Derives the delimiter line from ContentType: "multipart/form-data; boundary=abc" splits
        /// into the type and "boundary=abc", which gives "--abc". A multipart type without a second
        /// part containing '=' throws IndexOutOfRangeException, and any other type gives null.
        /// </summary>
        private string Boundary
        {
            get
            {
                string[] contentTypeParts = this.ContentType.Split(new char[] { ';' });
                if (contentTypeParts[0].Trim().ToLower() == "multipart/form-data")
                {
                    string[] boundaryParts = contentTypeParts[1].Split(new char[] { '=' });
                    return ("--" + boundaryParts[1]);
                }
                return null;
            }
        }

        public CookieContainer CookieContainer
        {
            get
            {
                return this.cookieContainer;
            }
            set
            {
                this.cookieContainer = value;
            }
        }

        public string ContentType
        {
            get
            {
                // Any file parameter forces this fixed multipart type over whatever was set, so
                // the boundary in the header sent and the one the body builders use always agree.
                if (this.FileParameters.Count > 0)
                {
                    return "multipart/form-data; boundary=---------------------------7d5b915500cee";
                }
                return this.contentType;
            }
            set
            {
                this.contentType = value;
            }
        }

        public Encoding Encoding
        {
            get
            {
                return this.encoding;
            }
            set
            {
                this.encoding = value;
            }
        }

        /// <summary>
        /// Each entry's Name is the form field, and its Value is a local file path whose contents
        /// are uploaded.
        /// </summary>
        public ParameterCollection FileParameters
        {
            get
            {
                return this.fileParameters;
            }
        }

        public string Method
        {
            get
            {
                return this.method;
            }
            set
            {
                this.method = value;
            }
        }

        public ParameterCollection Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        public WebHeaderCollection RequestHeader
        {
            get
            {
                return this.requestHeader;
            }
            set
            {
                this.requestHeader = value;
            }
        }

        #region method

        private byte[] BuilderFilePostData()
        {
            // Every path is checked before any file is read, so a missing one throws before a
            // stream is opened.
            foreach (Parameter parameter in this.FileParameters)
            {
                if (!File.Exists(parameter.Value))
                {
                    throw new Exception(parameter.Value + "文件不存在！");
                }
            }
            ArrayList byteArrays = new ArrayList();
            // Text fields come first in the body and the files follow, each in collection order.
            foreach (Parameter parameter in this.Parameters)
            {
                byteArrays.Add(this.CreateFieldData(parameter.Name, parameter.Value));
            }
            foreach (Parameter fileParameter in this.FileParameters)
            {
                FileStream stream = new FileStream(fileParameter.Value, FileMode.Open, FileAccess.Read, FileShare.Read);
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
                // The path as given, not just its file name, goes into the filename attribute.
                byteArrays.Add(this.CreateFieldData(fileParameter.Name, fileParameter.Value, "application/octet-stream", buffer));
                stream.Close();
            }
            return this.JoinBytes(byteArrays);
        }

        private byte[] BuilderPostData()
        {
            string data = "";
            // Pairs are joined with '&', and only the values are URL-encoded in the chosen
            // Encoding; an entry with an empty Name adds its Value verbatim. For ("a", "x y")
            // followed by ("", "b=1") the body is "a=x+y&b=1".
            foreach (Parameter parameter in this.Parameters)
            {
                if (parameter.Name != "")
                {
                    data = data + ((data.Length > 0) ? "&" : "") + parameter.Name + "=" + HttpUtility.UrlEncode(parameter.Value, this.Encoding);
                }
                else
                {
                    data = data + ((data.Length > 0) ? "&" : "") + parameter.Value;
                }
            }
            return this.Encoding.GetBytes(data);
        }

        private byte[] CreateFieldData(string fieldName, string fieldValue)
        {
            // Each text part ends with a CRLF, so the next part's boundary line starts on a fresh
            // line.
            string format = this.Boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";
            string s = string.Format(format, fieldName, fieldValue);
            return this.encoding.GetBytes(s);
        }

        private byte[] CreateFieldData(string fieldName, string filename, string contentType, byte[] fileBytes)
        {
            string newLine = "\r\n";
            string format = this.Boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
            string s = string.Format(format, fieldName, filename, contentType);
            byte[] headerBytes = this.encoding.GetBytes(s);
            byte[] newLineBytes = this.encoding.GetBytes(newLine);
            // The array is sized for header, file bytes and trailing CRLF, so a 100-byte file with
            // a 120-byte header gives 222 bytes.
            byte[] fieldData = new byte[(headerBytes.Length + fileBytes.Length) + newLineBytes.Length];
            headerBytes.CopyTo(fieldData, 0);
            fileBytes.CopyTo(fieldData, headerBytes.Length);
            newLineBytes.CopyTo(fieldData, headerBytes.Length + fileBytes.Length);
            return fieldData;
        }

        private byte[] JoinBytes(ArrayList byteArrays)
        {
            int totalLength = 0;
            int destinationIndex = 0;
            // The closing "--" delimiter is appended to the caller's list itself, so the list
            // grows by one entry. Lengths are summed first so the result is allocated once: parts
            // of 10 and 20 bytes with a 5-byte trailer join into 35 bytes.
            string s = this.Boundary + "--\r\n";
            byte[] trailerBytes = this.encoding.GetBytes(s);
            byteArrays.Add(trailerBytes);
            foreach (byte[] byteArray in byteArrays)
            {
                totalLength += byteArray.Length;
            }
            byte[] destinationArray = new byte[totalLength];
            foreach (byte[] byteArray in byteArrays)
            {
                byteArray.CopyTo(destinationArray, destinationIndex);
                destinationIndex += byteArray.Length;
            }
            return destinationArray;
        }

        #endregion

        /// <summary>
        /// Reads the whole response body into memory (an empty body gives an empty stream at
        /// position 0) and closes the response.
        /// </summary>
        public MemoryStream ReadMemoryStreamSubmit()
        {
            MemoryStream memoryStream = new MemoryStream();
            using (Stream stream = this.ReadStreamSubmit())
            {
                stream.CopyTo(memoryStream);
            }
            memoryStream.Position = 0;
            return memoryStream;
        }
    }
    /// <summary>
    /// A name/value pair that keeps a link to the ParameterCollection holding it; the collection
    /// sets and clears that link.
    /// </summary>
    public class Parameter
    {
        private string name="";
        private string value=null;
        /// <summary>
        /// Internal so that ParameterCollection can set it on Add and Insert and clear it on
        /// Remove.
        /// </summary>
        internal ParameterCollection parentCollection = null;

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public int Index
        {
            get
            {
                // The parameter looks itself up in the parent, so the result follows later inserts
                // and removals; it is -1 when the parameter is in no collection.
                if (this.ParentCollection != null)
                {
                    return this.ParentCollection.IndexOf(this);
                }
                return -1;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public ParameterCollection ParentCollection
        {
            get
            {
                return this.parentCollection;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }
    }

    /// <summary>
    /// Add and Insert write through InnerList, which skips the CollectionBase hooks. As a result,
    /// the exact-type check in OnInsert applies only to inserts made through the IList view.
    /// </summary>
    public class ParameterCollection : CollectionBase
    {
        public int Add(Parameter value)
        {
            value.parentCollection = this;
            return base.InnerList.Add(value);
        }

        public int IndexOf(Parameter value)
        {
            return base.InnerList.IndexOf(value);
        }

        public void Insert(int index, Parameter value)
        {
            value.parentCollection = this;
            base.InnerList.Insert(index, value);
        }

        protected override void OnInsert(int index, object value)
        {
            // Only Parameter itself passes; an instance of a derived type is rejected.
            if (value.GetType() != typeof(Parameter))
            {
                throw new Exception("本集合不支持该类型项目！");
            }
            base.OnInsert(index, value);
        }

        public void Remove(Parameter value)
        {
            // The parent link is cleared even when the value is not in this collection.
            value.parentCollection = null;
            base.InnerList.Remove(value);
        }

        public Parameter this[int index]
        {
            get
            {
                return (Parameter) base.List[index];
            }
            set
            {
                // Assignment goes through List and leaves the parentCollection links of both the
                // old and the new item as they were.
                base.List[index] = value;
            }
        }
    }
}
