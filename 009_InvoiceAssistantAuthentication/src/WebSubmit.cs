/*
 * Builds and sends one HTTP request per call from settings the caller has filled in: URL, method,
 * form parameters, file parameters and headers. Submit returns the response body as a string, and
 * ReadStreamSubmit returns the open response stream. For POST, the body is an ampersand-joined
 * form string, or a multipart body once any file parameter exists; the multipart boundary is read
 * back out of the ContentType property. The last request and its response headers stay in fields,
 * so GetCookieHeader and GetResponseHeader depend on a prior submit. ParameterCollection holds
 * name/value pairs and marks each Parameter with the collection that owns it.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace InvoiceAssistant.Authentication
{
    class WebSubmit
    {
        /// <summary>
        /// Replaced on every submit; GetCookieHeader reads its RequestUri, so it is null until
        /// Submit or ReadStreamSubmit has run.
        /// </summary>
        HttpWebRequest request;
        private string actionPageString;
        private string method;
        private string contentType;
        private bool allowAutoRedirect;
        private string userAgent = @"Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0)";
        /// <summary>
        /// Assigned to every request, so cookies the responses set are carried into later requests
        /// made by this instance until the property is replaced.
        /// </summary>
        private CookieContainer cookieContainer;
        private ParameterCollection parameters;
        private ParameterCollection fileParameters;
        private ParameterCollection headers;
        private Encoding encoding;
        /// <summary>
        /// Extra headers copied onto each request after the Headers collection; the constructor
        /// makes it empty, and the setter can replace it with a caller's collection.
        /// </summary>
        private WebHeaderCollection requestHeader;
        /// <summary>
        /// Stays null until a submit has received a response; then it holds that response's
        /// headers.
        /// </summary>
        private WebHeaderCollection responseHeader;

        /// <summary>
        /// Defaults to a GET with content type "text/HTML", no auto-redirect and the system default
        /// encoding, which is used both to encode the body and to decode the response.
        /// </summary>
        public WebSubmit()
        {
            actionPageString = "";
            method = "GET";
            contentType = "text/HTML";
            allowAutoRedirect = false;
            requestHeader = new WebHeaderCollection();
            cookieContainer = new CookieContainer();
            parameters = new ParameterCollection();
            fileParameters = new ParameterCollection();
            headers = new ParameterCollection();
            encoding = System.Text.Encoding.Default;
        }

        public string ActionPageString
        {
            get { return actionPageString; }
            set { actionPageString = value; }
        }

        public string UserAgent
        {
            get { return userAgent; }
            set { userAgent = value; }
        }

        public string Method
        {
            get { return method; }
            set { method = value; }
        }

        public bool AllowAutoRedirect
        {
            get { return allowAutoRedirect; }
            set { allowAutoRedirect = value; }
        }

        public CookieContainer CookieContainer
        {
            get { return cookieContainer; }
            set { cookieContainer = value; }
        }

        public string ContentType
        {
            // Any file parameter forces a multipart type with a fixed boundary and hides the value
            // set through the setter; the Boundary property parses the boundary back out of this
            // string.
            get { return (FileParameters.Count > 0) ? "multipart/form-data; boundary=---------------------------7d5b915500cee" : contentType; }
            set { contentType = value; }
        }

        public Encoding Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        public WebSubmit(string actionPageString)
            : this()
        {
            this.actionPageString = actionPageString;
        }

        public ParameterCollection Parameters
        {
            get { return parameters; }
        }

        public ParameterCollection FileParameters
        {
            get { return fileParameters; }
        }

        public ParameterCollection Headers
        {
            get { return headers; }
        }

        /// <summary>
        /// Joins parameters as "name=value" with "&amp;"; an empty name appends the value alone.
        /// Example: ("a","1") and ("","x=2") give "a=1&amp;x=2". Names and values are appended as
        /// given, without escaping, and encoded with the Encoding property.
        /// </summary>
        private byte[] BuilderPostData()
        {
            string result = "";
            foreach (Parameter item in Parameters)
            {
                if (item.Name != "")
                {
                    result += ((result.Length > 0) ? "&" : "") + item.Name + "=" + item.Value;
                }
                else
                {
                    result += ((result.Length > 0) ? "&" : "") + item.Value;
                }
            }
            return Encoding.GetBytes(result);
        }

        /// <summary>
        /// Splitting "multipart/form-data; boundary=---...7d5b915500cee" on ';' and then '=' yields
        /// the boundary text, and prefixing "--" gives the delimiter line used in the body. Returns
        /// null for any non-multipart content type.
        /// </summary>
        private string Boundary
        {
            get
            {
                string[] temp;
                string[] controlType = ContentType.Split(';');
                if (controlType[0].Trim().ToLower() == "multipart/form-data")
                {
                    temp = controlType[1].Split('=');
                    return "--" + temp[1];
                }
                else return null;
            }
        }

        private byte[] CreateFieldData(string fieldName, string fieldValue)
        {
            // Text part: delimiter line, a Content-Disposition header naming the field, a blank
            // line, then the value and CRLF.
            string fieldFormat = Boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";
            string content = string.Format(fieldFormat, fieldName, fieldValue);
            byte[] newContent = encoding.GetBytes(content);
            return newContent;

        }

        /// <summary>
        /// File part: delimiter line, headers carrying the field name, the filename and a content
        /// type, a blank line, the raw file bytes, then CRLF to separate it from the next
        /// delimiter.
        /// </summary>
        private byte[] CreateFieldData(string fieldName, string filename, string contentType, byte[] fileBytes)
        {
            string newline = "\r\n";
            string fieldFormat = Boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
            string content = string.Format(fieldFormat, fieldName, filename, contentType);
            byte[] beginWith = encoding.GetBytes(content);
            byte[] endWith = encoding.GetBytes(newline);

            byte[] newContent = new byte[beginWith.Length + fileBytes.Length + endWith.Length];

            beginWith.CopyTo(newContent, 0);
            fileBytes.CopyTo(newContent, beginWith.Length);
            endWith.CopyTo(newContent, beginWith.Length + fileBytes.Length);

            return newContent;

        }

        /// <summary>
        /// Appends the closing delimiter (boundary plus "--") to the caller's list itself, then
        /// sizes one buffer from all parts and copies them in order.
        /// </summary>
        private byte[] JoinBytes(ArrayList byteArrays)
        {
            int size = 0;
            int offset = 0;
            string endString = Boundary + "--\r\n";
            byte[] endWith = encoding.GetBytes(endString);
            byteArrays.Add(endWith);
            foreach (byte[] ba in byteArrays)
            {
                size += ba.Length;
            }
            byte[] buffer = new byte[size];
            foreach (byte[] ba in byteArrays)
            {
                ba.CopyTo(buffer, offset);
                offset += ba.Length;
            }
            return buffer;
        }

        /// <summary>
        /// Checks that every file exists before reading any, so a missing file throws before the
        /// body is built. Text fields go first, files after, then JoinBytes adds the closing
        /// delimiter.
        /// </summary>
        private byte[] BuilderFilePostData()
        {
            //验证要上载的文件是否存在
            foreach (Parameter parameter in FileParameters)
            {
                if (!File.Exists(parameter.Value)) throw new Exception(parameter.Value + "文件不存在！");
            }


            ArrayList dataList = new ArrayList();
            foreach (Parameter parameter in Parameters)
            {
                dataList.Add(CreateFieldData(parameter.Name, parameter.Value));
            }


            foreach (Parameter parameter in FileParameters)
            {

                // Each file is read whole into memory; the filename in its part header is the
                // parameter value exactly as given, and every file is sent as
                // application/octet-stream.
                FileStream fs = new FileStream(parameter.Value, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                byte[] buffur = new byte[fs.Length];
                // Convert.ToInt32 throws an OverflowException for files longer than int.MaxValue
                // bytes.
                fs.Read(buffur, 0, Convert.ToInt32(fs.Length));
                dataList.Add(CreateFieldData(parameter.Name, parameter.Value, "application/octet-stream", buffur));
                fs.Close();

            }
            byte[] postData = JoinBytes(dataList);
            return postData;

        }

        /// <summary>
        /// Accepts the server certificate only when the TLS policy check reports no errors.
        /// </summary>
        private Boolean CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }

        public string Submit()
        {
            string result = "";

            // Only URLs starting with "https" in any case change the process-wide TLS protocols
            // and the certificate callback.
            if (ActionPageString.StartsWith("https", StringComparison.OrdinalIgnoreCase) == true)
            {
                // ServicePointManager settings are static and apply to every later request in the
                // process. Major versions below 6 keep plain Tls only.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                // win7 adds support for Tls11 and Tls12
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);

                request = WebRequest.Create(ActionPageString) as HttpWebRequest;
                request.Method = Method;
                request.AllowAutoRedirect = AllowAutoRedirect;
                request.CookieContainer = CookieContainer;
                request.ContentType = ContentType;
            }
            else
            {
                request = WebRequest.Create(ActionPageString) as HttpWebRequest;
                request.Method = Method;
                request.AllowAutoRedirect = AllowAutoRedirect;
                request.CookieContainer = CookieContainer;
                request.ContentType = ContentType;
            }

            request.UserAgent = UserAgent;
            // Headers in the Headers collection are added first, then those in RequestHeader;
            // restricted names such as Content-Type cannot be set through Headers.Add and make it
            // throw an ArgumentException.
            foreach (Parameter parameter in Headers)
            {
                request.Headers.Add(parameter.Name, parameter.Value);
            }

            for (int i = 0; i < requestHeader.Count; i++)
            {
                request.Headers.Add(requestHeader.Keys[i], requestHeader[i]);
            }


            // The method is compared case-insensitively; any method other than POST sends no body,
            // even if parameters are present.
            if (Method.ToUpper() == "POST")
            {
                byte[] postData;

                if (FileParameters.Count == 0)
                {
                    postData = BuilderPostData();
                }
                else
                {
                    postData = BuilderFilePostData();
                }
                // ContentLength must be set before GetRequestStream, and it comes from the
                // finished byte array so it matches exactly what is written.
                request.ContentLength = postData.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(postData, 0, postData.Length);
                requestStream.Close();
            }

            // HttpWebRequest throws a WebException for error status codes, so that case never
            // reaches the reading below; with AllowAutoRedirect false, a redirect comes back as
            // the response itself.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            // The body is decoded with the Encoding property, not a charset the server reports.
            StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding);
            result = sr.ReadToEnd();
            responseHeader = response.Headers;
            response.Close();
            sr.Close();
            return result;
        }

        /// <summary>
        /// Builds and sends the request in the same way as Submit, but hands back the response
        /// stream unread.
        /// </summary>
        public Stream ReadStreamSubmit()
        {
            if (ActionPageString.StartsWith("https", StringComparison.OrdinalIgnoreCase) == true)
            {
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                // win7 adds support for Tls11 and Tls12
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);

                request = WebRequest.Create(ActionPageString) as HttpWebRequest;
                request.Method = Method;
                request.AllowAutoRedirect = AllowAutoRedirect;
                request.CookieContainer = CookieContainer;
                request.ContentType = ContentType;
            }
            else
            {
                request = WebRequest.Create(ActionPageString) as HttpWebRequest;
                request.Method = Method;
                request.AllowAutoRedirect = AllowAutoRedirect;
                request.CookieContainer = CookieContainer;
                request.ContentType = ContentType;
            }

            request.UserAgent = UserAgent;
            foreach (Parameter parameter in Headers)
            {
                request.Headers.Add(parameter.Name, parameter.Value);
            }

            for (int i = 0; i < requestHeader.Count; i++)
            {
                request.Headers.Add(requestHeader.Keys[i], requestHeader[i]);
            }

            if (Method.ToUpper() == "POST")
            {
                byte[] postData;
                if (FileParameters.Count == 0) //只传递文本参数
                {
                    postData = BuilderPostData();
                }
                else //带文件上载
                {
                    postData = BuilderFilePostData();
                }

                request.ContentLength = postData.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(postData, 0, postData.Length);
                requestStream.Close();
            }

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            responseHeader = response.Headers;

            // The response is not closed here; the caller owns the returned stream and must close
            // it to release the connection.
            return response.GetResponseStream();
        }

        /// <summary>
        /// Returns the cookies the container would send to the URI of the last request; calling
        /// this before any submit throws, because request is still null.
        /// </summary>
        public string GetCookieHeader()
        {
            return CookieContainer.GetCookieHeader(request.RequestUri);
        }

        public WebHeaderCollection GetResponseHeader()
        {
            return responseHeader;
        }

        public WebHeaderCollection RequestHeader
        {
            get
            {
                return requestHeader;
            }
            set
            {
                requestHeader = value;
            }
        }

        /// <summary>
        /// Adds a cookie for the given URI to the shared container, so later requests to matching
        /// URLs carry it.
        /// </summary>
        public void AddCookieHeader(Uri uri, string name, string value)
        {
            CookieContainer.Add(uri, new Cookie(name, value));
        }
    }

    /// <summary>
    /// A name/value pair used for form fields, file fields (where the value is a local file path)
    /// and headers.
    /// </summary>
    public class Parameter
    {
        private string name = "";
        private string value;
        /// <summary>
        /// Set by ParameterCollection.Add and Insert and cleared by Remove; this is what lets Index
        /// find the item.
        /// </summary>
        internal ParameterCollection parentCollection;

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public ParameterCollection ParentCollection
        {
            get { return this.parentCollection; }
        }

        /// <summary>
        /// Position within the owning collection, or -1 when the parameter belongs to none.
        /// </summary>
        public int Index
        {
            get
            {
                if (ParentCollection != null)
                {
                    return ParentCollection.IndexOf(this);
                }
                return -1;
            }
        }
    }

    /// <summary>
    /// Typed list of Parameter items; Add and Insert link each item back to this collection, and
    /// Remove unlinks it.
    /// </summary>
    public class ParameterCollection : CollectionBase
    {
        public Parameter this[int index]
        {
            get { return (Parameter)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// Rejects any object that is not exactly a Parameter when it is inserted through the IList
        /// interface of the base class.
        /// </summary>
        protected override void OnInsert(int index, Object value)
        {
            if (value.GetType() != typeof(Parameter))
                throw new Exception("本集合不支持该类型项目！");
            base.OnInsert(index, value);
        }

        public void Insert(int index, Parameter value)
        {
            // Links the item to this collection before storing it, so Index works right after
            // insertion.
            value.parentCollection = this;
            InnerList.Insert(index, value);
        }

        public void Remove(Parameter value)
        {
            // The link is cleared even when the item was not in this list.
            value.parentCollection = null;
            InnerList.Remove(value);
        }

        public int IndexOf(Parameter value)
        {
            return InnerList.IndexOf(value);
        }

        public int Add(Parameter value)
        {
            value.parentCollection = this;
            return InnerList.Add(value);
        }
    }
}
