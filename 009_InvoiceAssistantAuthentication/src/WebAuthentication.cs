/*
 * Runs a logged-in session against an invoice web service over HTTP. Every request goes through
 * one shared WebSubmit object whose CookieContainer holds the session cookies. Each JSONP reply is
 * unwrapped into a JObject and mapped into DataTables or DataSets. Login must run first: it either
 * reuses cookies read from the WinInet store or performs a CLIENT-HELLO / CLIENT-AUTH handshake
 * through ChinaTaxCrypt built from Password, and it leaves Nsrsbh and Token set for the later
 * query and submit methods to post as cert and token. Paged queries re-post with the offset set to
 * the rows read so far, and two helpers run script inside MainWebBrowser's loaded document to
 * compute values there.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Net;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using Belsadex.Tssb;
using Belsadex.Common;
using System.Web;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.JScript.Vsa;

namespace InvoiceAssistant.Authentication
{
    /// <summary>
    /// Holds one session's state (Nsrsbh, Token, ymbb, the date range and the cookie container)
    /// across calls, so use one instance per login and call its methods one after another. Every
    /// method clears and refills the shared submit.Parameters list before posting, so no request
    /// inherits another's fields.
    /// </summary>
    public class WebAuthentication
    {
        /// <summary>
        /// Fallback base address, used only by the constructor when it is given null or "". The
        /// Address setter never falls back to it.
        /// </summary>
        private const string defaultAddress = "https://fpdk.zhejiang.chinatax.gov.cn/";
        /// <summary>
        /// Document host for GetPublicKey(string) and GetSignValue. Both throw when it is null and
        /// need a page already loaded in it.
        /// </summary>
        private WebBrowser mainWebBrowser;
        /// <summary>
        /// The single request object reused by every method. Method, ContentType, ActionPageString
        /// and Parameters are all reset before each Submit.
        /// </summary>
        private WebSubmit submit;
        /// <summary>
        /// Shared with submit, so cookies from responses and those added through AddCookieHeader
        /// carry over to every later request.
        /// </summary>
        private CookieContainer cookieContainer;
        /// <summary>
        /// Base URL, kept ending in "/" by the constructor and the Address setter, because endpoint
        /// paths such as "NSbsqWW/login.do" are appended to it with no separator.
        /// </summary>
        private string address;
        /// <summary>
        /// Passed to a new ChinaTaxCrypt on each call of GetNsrxx, GetClientHello and
        /// GetClientAuth.
        /// </summary>
        private string password;

        /// <summary>
        /// WinInet import used by GetCookieString to read the cookies the system's internet stack
        /// holds for a URL.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetGetCookieEx(string pchURL, string pchCookieName,
            StringBuilder pchCookieData, ref int pcchCookieData, int dwFlags, object lpReserved);

        /// <summary>
        ///  获取当前浏览器的cookie 
        /// </summary>
        /// <returns></returns>
        private static String GetCookieString(String url)
        {
            // The first attempt uses a 256-character buffer. When the call fails because the
            // buffer is too small, the API writes the size it needs back through the ref
            // parameter.
            int datasize = 256;
            StringBuilder cookieData = new StringBuilder(datasize);
            if (!InternetGetCookieEx(url, null, cookieData, ref datasize, 0x2000, null))
            {
                // A negative size is treated as having no usable cookie data, and null is
                // returned.
                if (datasize < 0)
                    return null;
                // Allocate stringbuilder large enough to hold the cookie
                cookieData = new StringBuilder(datasize);
                // Retries once with a buffer of the reported size. A second failure returns null,
                // and the public Login then falls through to the full handshake.
                if (!InternetGetCookieEx(url, null, cookieData, ref datasize, 0x2000, null))
                    return null;
            }
            // Returns the "name=value; name=value" string that Login(string) splits on ';' and
            // '='.
            return cookieData.ToString();
        }
        /// <summary>
        /// Script element created on the first GetSignValue call and reused on later calls, so its
        /// text is replaced each time rather than a new element being built.
        /// </summary>
        HtmlElement SignScript;
        /// <summary>
        /// Version value posted as ymbb on most requests. It keeps this initial value unless
        /// GetYmbb finds a non-empty one in the page.
        /// </summary>
        private string ymbb = "4.0.04";
        /// <summary>
        /// Taxpayer id read from the crypt object during login and posted as cert. Quit uses an
        /// empty value to mean no session.
        /// </summary>
        private string Nsrsbh = "";
        /// <summary>
        /// Session token from the CLIENT-AUTH reply or from the "token" cookie. It is posted as the
        /// token parameter and placed in the script that GetSignValue and GetPublicKey build.
        /// </summary>
        private string Token = "";
        /// <summary>
        /// Read-only through ErrorMessage. It starts as "".
        /// </summary>
        private string errorMessage = "";

        /// <summary>
        /// Selectable date range. It starts at today's date and is overwritten by both login paths
        /// from the two yyyyMMdd halves of the qrgycx reply's key6.
        /// </summary>
        private DateTime minDate = DateTime.Now.Date;
        private DateTime maxDate = DateTime.Now.Date;


        /// <summary>
        /// The address is normalised to a non-empty value ending in "/". The password is stored as
        /// given, and submit is wired to the cookie container with UTF-8 encoding before any
        /// request can run.
        /// </summary>
        public WebAuthentication(string address,string password)
        {
            // Null or empty input selects the default address, so this.address is never null after
            // construction.
            if (address == null || address == "")
            {
                this.address = defaultAddress;
            }
            else
            {
                this.address = address;
            }

            // Appends "/" only when it is missing, so a base already ending in "/" is not doubled
            // and a later Address + "NSbsqWW/..." forms a valid path.
            if (!this.address.EndsWith("/"))
            {
                this.address += "/";
            }

            this.password = password;

            // submit must share cookieContainer, because Login adds cookies through submit and
            // later requests depend on them being sent.
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
        }

        /// <summary>
        /// Must be assigned, with its Document loaded, before any call that runs script in the
        /// page.
        /// </summary>
        public WebBrowser MainWebBrowser {
            get { return mainWebBrowser; }
            set { mainWebBrowser = value; }
        }

        public string Address
        {
            get {
                return address;
            }
            // Repeats the constructor's trailing-slash rule. The value must be non-null since
            // EndsWith is called on it, and an empty value becomes "/".
            set { address = value;
                if (!address.EndsWith("/"))
                {
                    address += "/";
                }
            }
        }


        /// <summary>
        /// A new value takes effect on the next crypt call. It does not change Nsrsbh or Token,
        /// which were already stored by an earlier login.
        /// </summary>
        public string Password
        {
            get
            {
                return password;
            }
            set { password = value; }
        }


        /// <summary>
        /// Exposes errorMessage, which starts as "".
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
        }

        /// <summary>
        /// Returns the cookie header that submit builds from the shared container, so it reflects
        /// every cookie added during login.
        /// </summary>
        public string GetCookieHeader()
        {
            return submit.GetCookieHeader();
        }

        /// <summary>
        /// Builds a fresh ChinaTaxCrypt from Password and returns the taxpayer name and id. Login
        /// posts the id as cert and stores the name as the "nsrmc" cookie.
        /// </summary>
        public void GetNsrxx(out string nsrmc,out  string nsrsbh)
        {
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(Password);

            crypt.GetNsrxx(out nsrmc, out nsrsbh);
        }


        /// <summary>
        /// First handshake value. Login posts it as clientHello in the CLIENT-HELLO request.
        /// </summary>
        public string GetClientHello()
        {
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(Password);

            return crypt.GetClientHello();
        }


        /// <summary>
        /// Login passes the key2 field of the CLIENT-HELLO reply here as serverHello, and posts the
        /// returned value as clientAuthCode.
        /// </summary>
        public string GetClientAuth(string serverHello)
        {
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(Password);

            return crypt.GetClientAuth(serverHello);
        }


        private string GetCallBackCode()
        {
            string javascript = "\"jQuery\"+(\"3.31.0\"+Math.random()).replace(/\\D/g,\"\") + \"_\" + (new Date).getTime();";
            // A new VsaEngine is created for every call, and it evaluates the expression as
            // JScript.
            VsaEngine ve = VsaEngine.CreateEngine();
            string callback = System.Convert.ToString(Microsoft.JScript.Eval.JScriptEvaluate((object)javascript, ve));
            return callback;
        }

        /// <summary>
        /// Defines a page function that finds or creates an input with id ReturnPublicKey, assigns
        /// the result of publicKeyScript to a variable and writes it into that input. It then
        /// invokes the function and reads the input's value back. publicKeyScript is spliced in
        /// after "publickey=", so it must be a complete expression that ends with ";".
        /// </summary>
        private string GetPublicKey(string publicKeyScript)
        {
            // Checked before the document is touched, so an unset browser gives a clear exception
            // rather than a null reference.
            if (MainWebBrowser == null) { throw new Exception("浏览器加载失败！"); }
            //添加javascript脚本
            HtmlElement scriptElement = MainWebBrowser.Document.CreateElement("script");
            scriptElement.SetAttribute("type", "text/javascript");
            String jsFunction = "";
            jsFunction += "function GetPublicKey(){";
            jsFunction += "var key=document.getElementById('ReturnPublicKey');";
            jsFunction += "if(key == null){key = document.createElement('input');key.setAttribute('type', 'text');key.setAttribute('name', 'ReturnPublicKey');key.setAttribute('id', 'ReturnPublicKey');document.body.appendChild(key);}";

            jsFunction += "var publickey='';";
            jsFunction += "publickey=" + publicKeyScript;

            jsFunction += "key.innerText=publickey;";
            jsFunction += "}";

            // Setting "text" puts the function source into the script element. Appending it to the
            // body afterwards is what defines GetPublicKey in the page.
            scriptElement.SetAttribute("text", jsFunction);
            MainWebBrowser.Document.Body.AppendChild(scriptElement);

            // Works only after the element has been appended, because InvokeScript calls the
            // global function by name. Each call appends another script element that redefines the
            // function.
            MainWebBrowser.Document.InvokeScript("GetPublicKey");

            // Returns "" when the input cannot be found, so callers receive an empty key rather
            // than an exception.
            if (MainWebBrowser.Document != null && MainWebBrowser.Document.All.GetElementsByName("ReturnPublicKey").Count > 0)
                return MainWebBrowser.Document.All.GetElementsByName("ReturnPublicKey")[0].GetAttribute("value");

            return "";
        }

        /// <summary>
        /// Posts querymm.do with funType "06" and cert set to Nsrsbh to obtain ts and page. It then
        /// runs the page's $.ck with Nsrsbh, ts, page and the URL-decoded Token, so it needs a
        /// completed login and a loaded browser page.
        /// </summary>
        private void GetPublicKey(out string ts,out string publicKey)
        {
            string callback = GetCallBackCode();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("cert", this.Nsrsbh));
            submit.Parameters.Add(new Parameter("funType", "06"));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = this.address + "NSbsqWW/querymm.do?callback=" + callback;

            string repString = submit.Submit();
            // Unwraps the JSONP reply. The ts and page fields are then read from the object
            // directly.
            JObject resultJObject = this.ResultStringToJObject(repString);

            string page = "";
            string script = "";

            ts = resultJObject["ts"].Value<string>();
            page = resultJObject["page"].Value<string>();

            // An empty page ends early with publicKey "" and leaves the browser untouched, while
            // ts is still returned.
            if (page == "") { publicKey = ""; return; }

            // Token is URL-decoded before it is placed in a single-quoted JS string. Each value is
            // quoted, so none may contain a single quote.
            script = string.Format("$.ck('{0}', '{1}','','{2}','{3}');", this.Nsrsbh, ts, page, HttpUtility.UrlDecode(this.Token));

            publicKey = GetPublicKey(script);
        }

        /// <summary>
        /// Strips the JSONP wrapper. The greedy ".+" keeps everything from the first "(" to the
        /// last ")", so parentheses inside the JSON survive: for example, cb({"a":"(x)"}) yields
        /// {"a":"(x)"}. A reply with no parentheses returns null, which most callers treat as
        /// failure or an empty result. Text inside that is not valid JSON makes JObject.Parse
        /// throw.
        /// </summary>
        private JObject ResultStringToJObject(string resultString)
        {
            Regex regex = new Regex(@"[(](?<proto>.+)[)]");

            Match match = regex.Match(resultString);

            if (match.Success)
            {
                resultString = match.Result("${proto}");
                return JObject.Parse(resultString);
            }

            return null;
        }

        /// <summary>
        /// Fetches the base page with a GET. When it follows a window.location.href redirect, the
        /// target page is fetched too. The ymbb value is then taken from a "var ymbb" line in
        /// whichever page was fetched last.
        /// </summary>
        public void GetYmbb()
        {

            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address;

            string result = submit.Submit();

            // Captures the redirect target without its trailing "_". The group is optional, so an
            // empty target is still a match and the base address is fetched again.
            Regex regex = new Regex(@"window.location.href = ""(?<proto>.+)?_""");
            Match match = regex.Match(result);

            if (match.Success)
            {
                // The captured path is relative and is appended to Address. The GET settings from
                // above are still in place for this second request.
                submit.ActionPageString = Address + match.Result("${proto}");
                result = submit.Submit();
            }

            regex = new Regex(@"var ymbb = ""(?<proto>.+)"";");
            match = regex.Match(result);

            // Leaves ymbb unchanged when no line matches or the captured value is empty, so the
            // earlier value keeps being sent.
            if (match.Success && match.Result("${proto}") != "")
                this.ymbb = match.Result("${proto}");
        }



        /// <summary>
        /// 退出
        /// </summary>
        public void Quit()
        {
            // Every exception is swallowed, including those from Submit and GetCallBackCode, so
            // Quit never reports whether the server saw the request.
            try
            {
                // Posts quit.do only when Nsrsbh is non-empty. Both login paths set Nsrsbh before
                // they can fail, so a half-finished login still counts as a session here.
                if (this.Nsrsbh != "")
                {
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("cert", this.Nsrsbh));
                    submit.Parameters.Add(new Parameter("token", this.Token));
                    submit.Method = "POST";
                    submit.ContentType = "application/x-www-form-urlencoded";
                    submit.ActionPageString = Address + "NSbsqWW/quit.do?callback=" + GetCallBackCode();

                    submit.Submit();
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// 用户登录
        /// </summary>
        public void Login()
        {
            //静默登录
            try
            {
                // Tries the silent path first, with cookies stored for Address. Any exception on
                // this path is swallowed, including the "please log in again" errors thrown by
                // Login(string), and the full handshake below runs instead. Cookies and any Token
                // that Login(string) had already stored stay in place.
                string cookieString = GetCookieString(Address);
                if (cookieString != null)
                {
                    Login(cookieString);
                    return;
                }
            }
            catch { }


            // Refreshes ymbb before the handshake, because the CLIENT-HELLO and CLIENT-AUTH posts
            // both send it.
            this.GetYmbb();

            string authCode = "";
            string serverRandom = "";
            string publickey = "";
            string clientAuthCode = "";
            string dqrq = "";
            string token = "";
            string gxrqfw = "";
            string skssq = "";

            string callback = "";

            string nsrmc = "";
            string nsrsbh = "";

            // Nsrsbh is set here, before any request, so Quit sees a session even when the steps
            // below throw.
            GetNsrxx(out nsrmc, out nsrsbh);
            Nsrsbh = nsrsbh;

            authCode = GetClientHello();

            // One callback name serves the CLIENT-HELLO, querymm and CLIENT-AUTH posts. A new one
            // is generated only for the later qrgycx request.
            callback = GetCallBackCode();
            submit.Parameters.Clear();
            // First handshake step: posts the client hello with alg "0" and the current ymbb.
            submit.Parameters.Add(new Parameter("type", "CLIENT-HELLO"));
            submit.Parameters.Add(new Parameter("clientHello", authCode));
            submit.Parameters.Add(new Parameter("alg", "0"));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/login.do?callback=" + callback;

            JObject resultJObject;
            string repString = submit.Submit();

            resultJObject = this.ResultStringToJObject(repString);
            // A reply with no parenthesised payload aborts the login with a generic failure
            // message.
            if (resultJObject == null)
            {
                throw new Exception("用户登录失败！");
            }
            // key3 is kept as serverRandom for the CLIENT-AUTH post. key2 is the value later
            // passed to GetClientAuth.
            serverRandom = resultJObject["key3"].Value<string>();
            publickey = resultJObject["key2"].Value<string>();


            // querymm.do with funType "01" returns the ts value that must accompany the
            // CLIENT-AUTH post.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("cert", nsrsbh));
            submit.Parameters.Add(new Parameter("funType", "01"));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/querymm.do?callback=" + callback;

            repString = submit.Submit();
            resultJObject = this.ResultStringToJObject(repString);
            if (resultJObject == null)
            {
                throw new Exception("用户登录失败！");
            }
            string ts = resultJObject["ts"].Value<string>();

            //获取clientAuth
            clientAuthCode = GetClientAuth(publickey);

            //客户端认证
            string currdate = this.GetCallBackCode();
            // Keeps only the timestamp after "_" in a fresh callback name. For example,
            // "jQuery3310057_1234567890123" gives "1234567890123", which is posted as currdate.
            currdate = currdate.Substring(currdate.IndexOf('_') + 1);

            // Second handshake step. It sends the client auth code with the server random and ts
            // from the two earlier replies, plus the cert, ymbb and currdate.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("type", "CLIENT-AUTH"));
            submit.Parameters.Add(new Parameter("clientAuthCode", clientAuthCode));
            submit.Parameters.Add(new Parameter("serverRandom", serverRandom));
            submit.Parameters.Add(new Parameter("alg", "0"));
            submit.Parameters.Add(new Parameter("password", ""));
            submit.Parameters.Add(new Parameter("ts", ts));
            submit.Parameters.Add(new Parameter("publickey", ""));
            submit.Parameters.Add(new Parameter("cert", nsrsbh));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Parameters.Add(new Parameter("currdate", currdate));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/login.do?callback=" + callback;

            repString = submit.Submit();
            resultJObject = this.ResultStringToJObject(repString);
            // Login fails when the reply has no payload, when key1 is "00" or "300", or when key2
            // is "00". Otherwise key2 carries the session token.
            if (resultJObject == null || resultJObject["key1"].Value<string>() == "00" || resultJObject["key1"].Value<string>() == "300" || resultJObject["key2"].Value<string>() == "00")
            {
                throw new Exception("用户登录失败！");
            }
            token = resultJObject["key2"].Value<string>();
            // An empty token is also a failure, so Token is never stored empty by this path.
            if (token == "") { throw new Exception("用户登录失败！"); }
            // key4 is stored as the "dqrq" cookie.
            dqrq = resultJObject["key4"].Value<string>();

            #region 初始化cookie
            // Adds these cookies to the shared container for Address, so they go with every later
            // request. The name is escaped with UrlEncodeUnicode before it is stored.
            submit.AddCookieHeader(new Uri(Address), "dqrq", dqrq);
            submit.AddCookieHeader(new Uri(Address), "nsrmc", HttpUtility.UrlEncodeUnicode(nsrmc));
            submit.AddCookieHeader(new Uri(Address), "token", token);
            submit.AddCookieHeader(new Uri(Address), "sqcs", "24%3B5%3B30%3B7%3BY");
            #endregion

            // Confirms the new session with a qrgycx query using the token. This same request ends
            // Login(string).
            callback = GetCallBackCode();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("cert", nsrsbh));
            submit.Parameters.Add(new Parameter("token", token));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Parameters.Add(new Parameter("rznf", ""));
            submit.Parameters.Add(new Parameter("id", "qrgycx"));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/qrgycx.do?callback=" + callback;

            repString = submit.Submit();
            resultJObject = this.ResultStringToJObject(repString);
            if (resultJObject == null)
            {
                throw new Exception("用户登录失败！");
            }

            // Any key1 other than "200" is reported by throwing key2 as the exception message.
            if (resultJObject["key1"].Value<string>() != "200")
            {
                throw new Exception(resultJObject["key2"].Value<string>());
            }
            else
            {
                gxrqfw = resultJObject["key6"].Value<string>();
                skssq = resultJObject["key5"].Value<string>();
                // key6 must be two yyyyMMdd dates joined by "-". Any other number of parts throws
                // "range read failed", and a part that is not exactly eight digits in that form
                // makes ParseExact throw.
                string[] result = gxrqfw.Split('-');
                if (result.Length == 2)
                {
                    minDate = DateTime.ParseExact(result[0], "yyyyMMdd", null);
                    maxDate = DateTime.ParseExact(result[1], "yyyyMMdd", null);
                }
                else
                {
                    throw new Exception("勾选日期范围读取失败！");
                }
            }


            #region 初始化cookie
            // gxrqfw is stored as it is, while skssq is escaped with Uri.EscapeDataString first.
            submit.AddCookieHeader(new Uri(Address), "gxrqfw", gxrqfw);
            submit.AddCookieHeader(new Uri(Address), "skssq", Uri.EscapeDataString(skssq));
            #endregion


            // Token is stored only here, after every step has succeeded. A failed full login
            // therefore leaves Token as it was before.
            Nsrsbh = nsrsbh;
            this.Token = token;

        }

        /// <summary>
        /// Silent login from a WinInet cookie string. It copies every cookie into the shared
        /// container, takes Token from the "token" cookie, and checks the session with the same
        /// qrgycx query that ends Login().
        /// </summary>
        private void Login(string cookieString)
        {

            // The ymbb value and the taxpayer id are read before the cookie string is checked, so
            // an empty string still costs the page fetch and the crypt call.
            this.GetYmbb();

            string nsrmc = "";
            string nsrsbh = "";

            GetNsrxx(out nsrmc, out nsrsbh);
            Nsrsbh = nsrsbh;
            if (cookieString == "")
            {
                throw new Exception("用户登录失败，请重新登录！");
            }

            // Splits into "name=value" pairs on ';'. Names and values are trimmed, so the blank
            // after each ';' in the WinInet format is dropped.
            foreach (string l_cookie in cookieString.Split(';'))
            {
                string[] cookieinfo = l_cookie.Split('=');
                // Every pair is added to the container for Address, whether or not it is the
                // token, so the server receives the browser session's whole cookie set.
                submit.AddCookieHeader(new Uri(Address), cookieinfo[0].Trim(), cookieinfo[1].Trim());
                switch (cookieinfo[0].Trim())
                {
                    case "token":
                        this.Token = cookieinfo[1].Trim();
                        break;
                    default:
                        break;
                }

            }

            // Without a "token" cookie there is no session to reuse. The exception is caught by
            // Login(), which then runs the full handshake.
            if (this.Token == "") { throw new Exception("用户登录失败，请重新登录！"); }


            // Unlike Login(), this path adds no gxrqfw or skssq cookies itself and relies on
            // whatever the browser's cookies already held. It also does not write Nsrsbh a second
            // time.
            string callback = GetCallBackCode();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("cert", nsrsbh));
            submit.Parameters.Add(new Parameter("token", this.Token));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Parameters.Add(new Parameter("rznf", ""));
            submit.Parameters.Add(new Parameter("id", "qrgycx"));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/qrgycx.do?callback=" + callback;

            string repString = submit.Submit();
            JObject resultJObject = this.ResultStringToJObject(repString);

            if (resultJObject == null)
            {
                throw new Exception("用户登录失败！");
            }

            // A key1 other than "200" means the stored session was rejected. The server's key2
            // text becomes the message, and Login() catches it and falls back to the handshake.
            if (resultJObject["key1"].Value<string>() != "200")
            {
                throw new Exception(resultJObject["key2"].Value<string>());
            }
            else
            {
                string gxrqfw = resultJObject["key6"].Value<string>();
                string skssq = resultJObject["key5"].Value<string>();
                // Same key6 rule as Login(): exactly two yyyyMMdd parts, or an exception.
                string[] result = gxrqfw.Split('-');
                if (result.Length == 2)
                {
                    minDate = DateTime.ParseExact(result[0], "yyyyMMdd", null);
                    maxDate = DateTime.ParseExact(result[1], "yyyyMMdd", null);
                }
                else
                {
                    throw new Exception("勾选日期范围读取失败！");
                }
            }



        }

        /// <summary>
        /// 导出进销存Excel
        /// </summary>
        /// <param name="ym"></param>
        /// <param name="fileName"></param>
        public void DownloadTsZyfp(string ym,string fileName)
        {
            // Posts the export filters with tjyf set to ym and the others left blank. The response
            // body is streamed straight into fileName.
            string callback = GetCallBackCode();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("randomKey", "1"));
            submit.Parameters.Add(new Parameter("token", Token));
            submit.Parameters.Add(new Parameter("tjyf", ym));
            submit.Parameters.Add(new Parameter("fpdm", ""));
            submit.Parameters.Add(new Parameter("fphm", ""));
            submit.Parameters.Add(new Parameter("xfsbh", ""));
            submit.Parameters.Add(new Parameter("qrrzrq_q", ""));
            submit.Parameters.Add(new Parameter("qrrzrq_z", ""));
            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("num", "1"));
            submit.Parameters.Add(new Parameter("fply", "-1"));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            // This endpoint takes ymbb as a query-string value rather than the JSONP callback,
            // because its reply is read as a raw stream.
            submit.ActionPageString = Address + "NSbsqWW/downloadTs.do?ymbb=" + this.ymbb;

            // The raw response stream is read directly and is not passed through
            // ResultStringToJObject.
            Stream sr = submit.ReadStreamSubmit();

            #region 下载数据
            // An unreadable stream throws before the file is created, so no empty file is left
            // behind in that case.
            if (!sr.CanRead)
            {
                throw new Exception("数据流读取失败！");
            }
            int bufferSize = 4096;
            // FileMode.Create replaces any existing file. FileShare.None keeps other writers and
            // readers out while the copy runs.
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                byte[] buffer = new byte[bufferSize];
                int reads = 0;
                // Copies in chunks of up to 4096 bytes, writing only the count Read returned,
                // until Read returns 0 at the end of the stream.
                while ((reads = sr.Read(buffer, 0, bufferSize)) > 0)
                {
                    fs.Write(buffer, 0, reads);
                }
                fs.Close();
                sr.Close();
            }
            #endregion

        }

        /// <summary>
        /// 查询所有故障投诉数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllTsZyfp(string fpdm, string fphm, DateTime startDate,DateTime endDate, string xfsbh)
        {
            // Queries tsgx.do in pages, with the invoice code, number, seller id and the inclusive
            // date range as filters. Every row is collected into one DataTable, and the table's
            // columns are defined even when no data comes back.
            string callback = GetCallBackCode();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("id", "tsgxquery"));
            submit.Parameters.Add(new Parameter("fply", "-1"));
            submit.Parameters.Add(new Parameter("fpdm", fpdm));
            submit.Parameters.Add(new Parameter("fphm", fphm));
            // Both dates are sent as yyyy-MM-dd. Passing the same date twice, as ExistsTsZyfp
            // does, limits the query to one day.
            submit.Parameters.Add(new Parameter("rq_q", startDate.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("rq_z", endDate.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("xfsbh", xfsbh));
            submit.Parameters.Add(new Parameter("gxzt", "0"));
            submit.Parameters.Add(new Parameter("qrzt", "0"));
            submit.Parameters.Add(new Parameter("fpzt", "0"));
            submit.Parameters.Add(new Parameter("glzt", "-1"));
            submit.Parameters.Add(new Parameter("fplx", "-1"));
            submit.Parameters.Add(new Parameter("xxly", "-1"));
            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("token", Token));
            // The percent-encoded table state asks for the first page, starting at offset 0. The
            // follow-up requests below send the same text with the offset replaced by the number
            // of rows read so far.
            submit.Parameters.Add(new Parameter("aoData", "%5B%7B%22name%22%3A%22sEcho%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22iColumns%22%2C%22value%22%3A16%7D%2C%7B%22name%22%3A%22sColumns%22%2C%22value%22%3A%22%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%22%7D%2C%7B%22name%22%3A%22iDisplayStart%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22iDisplayLength%22%2C%22value%22%3A50%7D%2C%7B%22name%22%3A%22mDataProp_0%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22mDataProp_1%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22mDataProp_2%22%2C%22value%22%3A2%7D%2C%7B%22name%22%3A%22mDataProp_3%22%2C%22value%22%3A3%7D%2C%7B%22name%22%3A%22mDataProp_4%22%2C%22value%22%3A4%7D%2C%7B%22name%22%3A%22mDataProp_5%22%2C%22value%22%3A5%7D%2C%7B%22name%22%3A%22mDataProp_6%22%2C%22value%22%3A6%7D%2C%7B%22name%22%3A%22mDataProp_7%22%2C%22value%22%3A7%7D%2C%7B%22name%22%3A%22mDataProp_8%22%2C%22value%22%3A8%7D%2C%7B%22name%22%3A%22mDataProp_9%22%2C%22value%22%3A9%7D%2C%7B%22name%22%3A%22mDataProp_10%22%2C%22value%22%3A10%7D%2C%7B%22name%22%3A%22mDataProp_11%22%2C%22value%22%3A11%7D%2C%7B%22name%22%3A%22mDataProp_12%22%2C%22value%22%3A12%7D%2C%7B%22name%22%3A%22mDataProp_13%22%2C%22value%22%3A13%7D%2C%7B%22name%22%3A%22mDataProp_14%22%2C%22value%22%3A14%7D%2C%7B%22name%22%3A%22mDataProp_15%22%2C%22value%22%3A15%7D%5D"));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/tsgx.do?callback=" + callback;

            string repString = submit.Submit();
            JObject resultJObject = this.ResultStringToJObject(repString);

            DataTable dt = new DataTable();

            dt.Columns.Add("zyfp_no", typeof(string));
            dt.Columns.Add("kpdate", typeof(DateTime));
            dt.Columns.Add("nsrsbh", typeof(string));
            dt.Columns.Add("nsrmc", typeof(string));
            dt.Columns.Add("je", typeof(Decimal));
            dt.Columns.Add("se", typeof(Decimal));

            // AcceptChanges on the empty schema means the rows added below are the only pending
            // changes, until the caller accepts them.
            dt.AcceptChanges();

            // A reply with no payload yields the empty table rather than an exception.
            if (resultJObject == null) { return dt; }

            if (resultJObject["key1"].Value<string>() != "200")
            {
                throw new Exception(resultJObject["key2"].Value<string>());
            }
            else
            {
                // Total rows come from key3.iTotalRecords. With a total of 0 the empty table is
                // returned, so the paging loop never runs.
                int iTotal = resultJObject["key3"]["iTotalRecords"].Value<int>();
                if (iTotal == 0) return dt;
                do
                {
                    for (int i = 0; i < (resultJObject["key3"]["aaData"] as JArray).Count; i++)
                    {
                        // Each aaData entry is an array of columns. Index 1 plus index 2 form
                        // zyfp_no, index 3 is the date, 4 the name, and 5 and 6 the two amounts,
                        // while nsrsbh is left "".
                        JArray joa = (JArray)resultJObject["key3"]["aaData"][i];

                        DataRow dr = dt.NewRow();

                        dr["zyfp_no"] = joa[1].Value<string>() + joa[2].Value<string>();
                        dr["kpdate"] = Convert.ToDateTime(joa[3].Value<string>());
                        dr["nsrmc"] = joa[4].Value<string>();
                        dr["nsrsbh"] = "";
                        dr["je"] = Decimal.Parse(joa[5].Value<string>());
                        dr["se"] = Decimal.Parse(joa[6].Value<string>());

                        dt.Rows.Add(dr);
                    }
                    // Requests the next page with the offset equal to the rows collected so far.
                    // For example, with a total of 120 and pages of up to 50 rows, the offsets are
                    // 0, 50 and 100, and the loop stops once 120 rows are in the table.
                    if (iTotal > dt.Rows.Count)
                    {


                        submit.Parameters.Clear();
                        submit.Parameters.Add(new Parameter("id", "tsgxquery"));
                        submit.Parameters.Add(new Parameter("fply", "-1"));
                        submit.Parameters.Add(new Parameter("fpdm", fpdm));
                        submit.Parameters.Add(new Parameter("fphm", fphm));
                        submit.Parameters.Add(new Parameter("rq_q", startDate.ToString("yyyy-MM-dd")));
                        submit.Parameters.Add(new Parameter("rq_z", endDate.ToString("yyyy-MM-dd")));
                        submit.Parameters.Add(new Parameter("xfsbh", xfsbh));
                        submit.Parameters.Add(new Parameter("gxzt", "0"));
                        submit.Parameters.Add(new Parameter("qrzt", "0"));
                        submit.Parameters.Add(new Parameter("fpzt", "0"));
                        submit.Parameters.Add(new Parameter("glzt", "-1"));
                        submit.Parameters.Add(new Parameter("fplx", "-1"));
                        submit.Parameters.Add(new Parameter("xxly", "-1"));
                        submit.Parameters.Add(new Parameter("cert", Nsrsbh));
                        submit.Parameters.Add(new Parameter("token", Token));
                        submit.Parameters.Add(new Parameter("aoData", "%5B%7B%22name%22%3A%22sEcho%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22iColumns%22%2C%22value%22%3A16%7D%2C%7B%22name%22%3A%22sColumns%22%2C%22value%22%3A%22%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%22%7D%2C%7B%22name%22%3A%22iDisplayStart%22%2C%22value%22%3A" + dt.Rows.Count + "%7D%2C%7B%22name%22%3A%22iDisplayLength%22%2C%22value%22%3A50%7D%2C%7B%22name%22%3A%22mDataProp_0%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22mDataProp_1%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22mDataProp_2%22%2C%22value%22%3A2%7D%2C%7B%22name%22%3A%22mDataProp_3%22%2C%22value%22%3A3%7D%2C%7B%22name%22%3A%22mDataProp_4%22%2C%22value%22%3A4%7D%2C%7B%22name%22%3A%22mDataProp_5%22%2C%22value%22%3A5%7D%2C%7B%22name%22%3A%22mDataProp_6%22%2C%22value%22%3A6%7D%2C%7B%22name%22%3A%22mDataProp_7%22%2C%22value%22%3A7%7D%2C%7B%22name%22%3A%22mDataProp_8%22%2C%22value%22%3A8%7D%2C%7B%22name%22%3A%22mDataProp_9%22%2C%22value%22%3A9%7D%2C%7B%22name%22%3A%22mDataProp_10%22%2C%22value%22%3A10%7D%2C%7B%22name%22%3A%22mDataProp_11%22%2C%22value%22%3A11%7D%2C%7B%22name%22%3A%22mDataProp_12%22%2C%22value%22%3A12%7D%2C%7B%22name%22%3A%22mDataProp_13%22%2C%22value%22%3A13%7D%2C%7B%22name%22%3A%22mDataProp_14%22%2C%22value%22%3A14%7D%2C%7B%22name%22%3A%22mDataProp_15%22%2C%22value%22%3A15%7D%5D"));
                        submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
                        submit.Method = "POST";
                        submit.ContentType = "application/x-www-form-urlencoded";
                        submit.ActionPageString = Address + "NSbsqWW/tsgx.do?callback=" + callback;

                        repString = submit.Submit();
                        resultJObject = this.ResultStringToJObject(repString);
                    }
                } while (iTotal > dt.Rows.Count);

                return dt;

            }
        }

        /// <summary>
        /// 检查灾备数据是否存在异常发票
        /// </summary>
        /// <param name="zyfp_no"></param>
        /// <param name="kpdate"></param>
        /// <returns></returns>
        public bool ExistsTsZyfp(string zyfp_no, DateTime kpdate)
        {
            // zyfp_no is either 20 characters, split into a 12-character code and an 8-character
            // number, or any other length, where the first 10 characters are the code and the next
            // 8 the number. In the second case it must have at least 18 characters, or Substring
            // throws.
            string fpdm = "";
            string fphm = "";
            if (zyfp_no.Length == 20)
            {
                fpdm = zyfp_no.Substring(0, 12);
                fphm = zyfp_no.Substring(12, 8);
            }
            else
            {
                fpdm = zyfp_no.Substring(0, 10);
                fphm = zyfp_no.Substring(10, 8);
            }

            // Runs the paged query for that single date with no seller filter. Any returned row
            // counts as a match.
            DataTable dt = GetAllTsZyfp(fpdm, fphm, kpdate, kpdate, "");

            if (dt.Rows.Count == 0)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// 提交提示发票
        /// </summary>
        /// <param name="zyfp_no"></param>
        /// <param name="kpdate"></param>
        /// <returns></returns>
        public bool TjTsZyfp(string zyfp_no, DateTime kpdate)
        {
            // Same 20-character versus 10+8 split as ExistsTsZyfp.
            string fpdm = "";
            string fphm = "";
            if (zyfp_no.Length == 20)
            {
                fpdm = zyfp_no.Substring(0, 12);
                fphm = zyfp_no.Substring(12, 8);
            }
            else
            {
                fpdm = zyfp_no.Substring(0, 10);
                fphm = zyfp_no.Substring(10, 8);
            }

            string callback = this.GetCallBackCode();
            string zt = "1";

            // The sign is the value Server.StringToMD5Hash returns for the escaped concatenation
            // of zyfp_no, the yyyy-MM-dd date and zt, in that order, so it is built from the same
            // values that are posted.
            string sign = Server.StringToMD5Hash(Uri.EscapeDataString(zyfp_no + kpdate.ToString("yyyy-MM-dd") + zt), 0);

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("id", "tsgxcommit"));
            submit.Parameters.Add(new Parameter("fpdm", fpdm));
            submit.Parameters.Add(new Parameter("fphm", fphm));
            submit.Parameters.Add(new Parameter("kprq", kpdate.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("zt", zt));
            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("token", Token));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Parameters.Add(new Parameter("sign", sign));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/tsgx.do?callback=" + callback;

            string repString = submit.Submit();
            JObject resultJObject = this.ResultStringToJObject(repString);
            // Both an empty payload and a key1 other than "200" return false instead of throwing,
            // unlike the query methods.
            if (resultJObject == null) { return false; }
            if (resultJObject["key1"].Value<string>() != "200")
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// 批量提交提示发票
        /// </summary>
        /// <param name="zyfp_no"></param>
        /// <param name="kpdate"></param>
        /// <returns></returns>
        public bool TjTsZyfp(string[] zyfp_no, DateTime[] kpdate)
        {
            // Submits up to five invoices in one post. The codes, numbers, dates and zt flags are
            // each joined with "=" in input order. kpdate must have at least as many entries as
            // zyfp_no.
            string callback = this.GetCallBackCode();


            string fpdm = "";
            string fphm = "";
            string kprq = "";
            string zt = "";

            // More than five invoices throws before any request. An empty array passes this check
            // and posts empty fields.
            if (zyfp_no.Length > 5) { throw new Exception("一次性提交不能超过5份发票！"); }

            for (int i = 0; i < zyfp_no.Length; i++)
            {
                // An empty fpdm marks the first invoice. Every later one is appended after "=", so
                // two invoices give fpdm "code1=code2" and zt "1=1".
                if (fpdm == "")
                {
                    if (zyfp_no[i].Length == 20)
                    {
                        fpdm = zyfp_no[i].Substring(0, 12);
                        fphm = zyfp_no[i].Substring(12, 8);
                    }
                    else
                    {
                        fpdm = zyfp_no[i].Substring(0, 10);
                        fphm = zyfp_no[i].Substring(10, 8);

                    }
                    kprq = kpdate[i].ToString("yyyy-MM-dd");
                    zt = "1";

                }
                else
                {
                    if (zyfp_no[i].Length == 20)
                    {
                        fpdm = fpdm + "=" + zyfp_no[i].Substring(0, 12);
                        fphm = fphm + "=" + zyfp_no[i].Substring(12, 8);
                    }
                    else
                    {
                        fpdm = fpdm + "=" + zyfp_no[i].Substring(0, 10);
                        fphm = fphm + "=" + zyfp_no[i].Substring(10, 8);
                    }
                    kprq = kprq + "=" + kpdate[i].ToString("yyyy-MM-dd");
                    zt += "=1";

                }
            }

            // The sign covers the joined code, number, date and zt strings, escaped before
            // hashing. Each field is also escaped when it is added below, so "=" travels
            // percent-encoded.
            string sign = Server.StringToMD5Hash(Uri.EscapeDataString(fpdm + fphm + kprq + zt), 0);


            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("id", "tsgxcommit"));
            submit.Parameters.Add(new Parameter("fpdm", Uri.EscapeDataString(fpdm)));
            submit.Parameters.Add(new Parameter("fphm", Uri.EscapeDataString(fphm)));
            submit.Parameters.Add(new Parameter("kprq", Uri.EscapeDataString(kprq)));
            submit.Parameters.Add(new Parameter("zt", Uri.EscapeDataString(zt)));
            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("token", Token));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Parameters.Add(new Parameter("sign", sign));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/tsgx.do?callback=" + callback;

            string repString = submit.Submit();
            JObject resultJObject = this.ResultStringToJObject(repString);
            if (resultJObject == null) { return false; }
            if (resultJObject["key1"].Value<string>() != "200")
            {
                return false;
            }

            return true;

        }


        /// <summary>
        /// 查询可确认提示发票列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllQrTsZyfp()
        {
            // Lists invoices ready for confirmation through qrgxts.do (method queryqrfp with qrzt
            // "1"). Paging works as in GetAllTsZyfp, but the result sits under key2 rather than
            // key3 and each row carries more columns.
            string callback = GetCallBackCode();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("method", "queryqrfp"));
            submit.Parameters.Add(new Parameter("fply", "-1"));
            submit.Parameters.Add(new Parameter("qrzt", "1"));
            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("token", Token));
            // This table state describes a 13-column grid. Its follow-up requests below replace
            // the start offset with the row count.
            submit.Parameters.Add(new Parameter("aoData", "%5B%7B%22name%22%3A%22sEcho%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22iColumns%22%2C%22value%22%3A13%7D%2C%7B%22name%22%3A%22sColumns%22%2C%22value%22%3A%22%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%22%7D%2C%7B%22name%22%3A%22iDisplayStart%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22iDisplayLength%22%2C%22value%22%3A50%7D%2C%7B%22name%22%3A%22mDataProp_0%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22mDataProp_1%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22mDataProp_2%22%2C%22value%22%3A2%7D%2C%7B%22name%22%3A%22mDataProp_3%22%2C%22value%22%3A3%7D%2C%7B%22name%22%3A%22mDataProp_4%22%2C%22value%22%3A4%7D%2C%7B%22name%22%3A%22mDataProp_5%22%2C%22value%22%3A5%7D%2C%7B%22name%22%3A%22mDataProp_6%22%2C%22value%22%3A6%7D%2C%7B%22name%22%3A%22mDataProp_7%22%2C%22value%22%3A7%7D%2C%7B%22name%22%3A%22mDataProp_8%22%2C%22value%22%3A8%7D%2C%7B%22name%22%3A%22mDataProp_9%22%2C%22value%22%3A9%7D%2C%7B%22name%22%3A%22mDataProp_10%22%2C%22value%22%3A10%7D%2C%7B%22name%22%3A%22mDataProp_11%22%2C%22value%22%3A11%7D%2C%7B%22name%22%3A%22mDataProp_12%22%2C%22value%22%3A12%7D%5D"));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/qrgxts.do?callback=" + callback;

            string repString = submit.Submit();
            JObject resultJObject = this.ResultStringToJObject(repString);

            DataTable dt = new DataTable();

            dt.Columns.Add("zyfp_no", typeof(string));
            dt.Columns.Add("kpdate", typeof(DateTime));
            dt.Columns.Add("nsrsbh", typeof(string));
            dt.Columns.Add("nsrmc", typeof(string));
            dt.Columns.Add("je", typeof(Decimal));
            dt.Columns.Add("se", typeof(Decimal));
            dt.Columns.Add("fplx", typeof(string));
            dt.Columns.Add("fpzt", typeof(string));
            dt.Columns.Add("glzt", typeof(string));
            dt.Columns.Add("gxdate", typeof(DateTime));

            dt.AcceptChanges();

            // An empty payload returns the empty ten-column table.
            if (resultJObject == null) { 
                return dt; 
            }

            if (resultJObject["key1"].Value<string>() != "200")
            {
                throw new Exception(resultJObject["key2"].Value<string>());
            }
            else
            {
                // Here iTotalRecords and aaData are read from key2, not key3 as in the other list
                // queries.
                int iTotal = resultJObject["key2"]["iTotalRecords"].Value<int>();
                if (iTotal == 0) return dt;
                do
                {
                    for (int i = 0; i < (resultJObject["key2"]["aaData"] as JArray).Count; i++)
                    {
                        JArray joa = (JArray)resultJObject["key2"]["aaData"][i];

                        DataRow dr = dt.NewRow();

                        // Columns 1 to 6 map as in GetAllTsZyfp. Index 7 gives fplx, 8 fpzt, 9
                        // glzt and 11 gxdate, and index 10 is not read.
                        dr["zyfp_no"] = joa[1].Value<string>() + joa[2].Value<string>();
                        dr["kpdate"] = Convert.ToDateTime(joa[3].Value<string>());
                        dr["nsrmc"] = joa[4].Value<string>();
                        dr["nsrsbh"] = "";
                        dr["je"] = Decimal.Parse(joa[5].Value<string>());
                        dr["se"] = Decimal.Parse(joa[6].Value<string>());
                        dr["fplx"] = joa[7].Value<string>();
                        dr["fpzt"] = joa[8].Value<string>();
                        dr["glzt"] = joa[9].Value<string>();
                        dr["gxdate"] = Convert.ToDateTime(joa[11].Value<string>());

                        dt.Rows.Add(dr);
                    }

                    // The next page starts at the current row count, just as in the other paged
                    // queries.
                    if (iTotal > dt.Rows.Count)
                    {
                        submit.Parameters.Clear();
                        submit.Parameters.Add(new Parameter("method", "queryqrfp"));
                        submit.Parameters.Add(new Parameter("fply", "-1"));
                        submit.Parameters.Add(new Parameter("qrzt", "1"));
                        submit.Parameters.Add(new Parameter("cert", Nsrsbh));
                        submit.Parameters.Add(new Parameter("token", Token));
                        submit.Parameters.Add(new Parameter("aoData", "%5B%7B%22name%22%3A%22sEcho%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22iColumns%22%2C%22value%22%3A13%7D%2C%7B%22name%22%3A%22sColumns%22%2C%22value%22%3A%22%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%22%7D%2C%7B%22name%22%3A%22iDisplayStart%22%2C%22value%22%3A" + dt.Rows.Count + "%7D%2C%7B%22name%22%3A%22iDisplayLength%22%2C%22value%22%3A50%7D%2C%7B%22name%22%3A%22mDataProp_0%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22mDataProp_1%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22mDataProp_2%22%2C%22value%22%3A2%7D%2C%7B%22name%22%3A%22mDataProp_3%22%2C%22value%22%3A3%7D%2C%7B%22name%22%3A%22mDataProp_4%22%2C%22value%22%3A4%7D%2C%7B%22name%22%3A%22mDataProp_5%22%2C%22value%22%3A5%7D%2C%7B%22name%22%3A%22mDataProp_6%22%2C%22value%22%3A6%7D%2C%7B%22name%22%3A%22mDataProp_7%22%2C%22value%22%3A7%7D%2C%7B%22name%22%3A%22mDataProp_8%22%2C%22value%22%3A8%7D%2C%7B%22name%22%3A%22mDataProp_9%22%2C%22value%22%3A9%7D%2C%7B%22name%22%3A%22mDataProp_10%22%2C%22value%22%3A10%7D%2C%7B%22name%22%3A%22mDataProp_11%22%2C%22value%22%3A11%7D%2C%7B%22name%22%3A%22mDataProp_12%22%2C%22value%22%3A12%7D%5D"));
                        submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
                        submit.Method = "POST";
                        submit.ContentType = "application/x-www-form-urlencoded";
                        submit.ActionPageString = Address + "NSbsqWW/qrgxts.do?callback=" + callback;

                        repString = submit.Submit();
                        resultJObject = this.ResultStringToJObject(repString);
                    }

                } while (iTotal > dt.Rows.Count);

                return dt;

            }
        }

        /// <summary>
        /// 获取可确认提示发票信息
        /// </summary>
        /// <returns></returns>
        public string GetQrTsZyfpInfo()
        {
            // Asks qrgxts.do for the summary (method fpqrhz) and formats it as a Chinese sentence.
            string callback = GetCallBackCode();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("method", "fpqrhz"));
            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("token", Token));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/qrgxts.do?callback=" + callback;

            string repString = submit.Submit();
            JObject resultJObject = this.ResultStringToJObject(repString);

            if (resultJObject["key1"].Value<string>() != "200")
            {
                throw new Exception(resultJObject["key2"].Value<string>());
            }
            else
            {

                // key2 holds "count~amount~tax". For example, "3~1000.00~130.00" becomes
                // "发票：3份，金额合计：1000.00元，税额合计：130.00元。".
                string[] result = resultJObject["key2"].Value<string>().Split('~');
                // A count of "0" throws rather than returning a sentence about zero invoices.
                if (result[0] == "0") { throw new Exception("当前没有可以确认的数据！"); }
                return "发票：" + result[0] + "份，金额合计：" + result[1] + "元，税额合计：" + result[2] + "元。";
            }
        }

        /// <summary>
        /// 获取提示发票签名
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string GetSignValue(string url)
        {
            #region 添加javascript脚本

            // Builds a page function that finds or creates an input with id ReturnSignValue. The
            // function passes Nsrsbh, Token and url through page-defined helpers under $, then
            // through JSEncrypt with an embedded public key, URI-encodes the result and stores it
            // in that input. The value is read back afterwards, so the loaded page must already
            // define $ with those members and JSEncrypt.
            if (MainWebBrowser == null) { throw new Exception("浏览器加载失败！"); }
            // The element is created only once. Later calls set new text on it and append it
            // again, which redefines GetSignValue.
            if(SignScript==null)
            {
                SignScript = MainWebBrowser.Document.CreateElement("script");
            }
            
            SignScript.SetAttribute("type", "text/javascript");
            String jsFunction = "";
            jsFunction += "function GetSignValue(){";
            jsFunction += "var key=document.getElementById('ReturnSignValue');";
            jsFunction += "if(key == null){key = document.createElement('input');key.setAttribute('type', 'text');key.setAttribute('name', 'ReturnSignValue');key.setAttribute('id', 'ReturnSignValue');document.body.appendChild(key);}";

            // Nsrsbh, Token and url are spliced in as single-quoted JS literals, so none of them
            // may contain a single quote or a line break.
            jsFunction += "var nsrsbh='" + Nsrsbh + "';";
            jsFunction += "var token='" + Token + "';";
            jsFunction += "var url='" + url + "';";

            jsFunction += "var encode=$['encrypt']($['bs']['encode'](nsrsbh + token));";
            jsFunction += "var result,param;";
            jsFunction += "$['tarr']['push'](nsrsbh);//添加税号";
            jsFunction += "$['tarr'] = $['arrqc']($['tarr']);//只保留一个税号";
            jsFunction += "result = $['nnyd']['flqletq'](nsrsbh, token, encode, url);";

            jsFunction += "var _0x1fb5a8 = new JSEncrypt();";
            // The key text is used exactly as written and is passed to setPublicKey.
            jsFunction += "_0x1fb5a8['setPublicKey']('MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCXY6ndiMJE7wF0qg9emVQik7FnCBidCr8V+yG/++iN/CwV0Rfe81wnjg2I23nbLJVuT63Y1T4x2etNr58BTHuzrCRy8gj3HPaS0GSGuiN7EWI1s0Bg6N78nvStPxeinyD8Qh3Bqa+5Z014nbOqn20kW4d3efLAeI7A6yc2uMPvfwIDAQAB');";
            jsFunction += "result = _0x1fb5a8['encrypt'](result);";
            jsFunction += "var sign = encodeURIComponent(result);";

            jsFunction += "key.innerText=sign;";
            jsFunction += "}";

            SignScript.SetAttribute("text", jsFunction);
            MainWebBrowser.Document.Body.AppendChild(SignScript);

            MainWebBrowser.Document.InvokeScript("GetSignValue");

            // Returns "" when the input is missing, just as GetPublicKey(string) does.
            if (MainWebBrowser.Document != null && MainWebBrowser.Document.All.GetElementsByName("ReturnSignValue").Count > 0)
                return MainWebBrowser.Document.All.GetElementsByName("ReturnSignValue")[0].GetAttribute("value"); ;

            return "";
            #endregion

        }

        /// <summary>
        /// 查看灾备库单份发票详细信息
        /// </summary>
        /// <param name="zyfp_no"></param>
        /// <param name="kpdate"></param>
        /// <returns></returns>
        public DataSet GetZyfpData(string zyfp_no, DateTime kpdate)
        {

            // Builds a DataSet holding an "hz" header table and an "mx" detail table. It fills
            // them from one fpcx.do header request and from paged detail requests, and returns
            // whatever has loaded when a reply has no payload.
            DataSet ds = new DataSet("ZyfpData");

            #region 表头
            DataTable dtInvoices = new DataTable();
            dtInvoices.Columns.Add("fpdm", typeof(string));
            dtInvoices.Columns.Add("fphm", typeof(string));
            dtInvoices.Columns.Add("kprq", typeof(DateTime));

            dtInvoices.Columns.Add("gfmc", typeof(string));
            dtInvoices.Columns.Add("gfsbh", typeof(string));
            dtInvoices.Columns.Add("gfdzdh", typeof(string));
            dtInvoices.Columns.Add("gfyhzh", typeof(string));
            dtInvoices.Columns.Add("xfmc", typeof(string));
            dtInvoices.Columns.Add("xfsbh", typeof(string));
            dtInvoices.Columns.Add("xfdzdh", typeof(string));
            dtInvoices.Columns.Add("xfyhzh", typeof(string));

            dtInvoices.Columns.Add("je", typeof(Decimal));
            dtInvoices.Columns.Add("se", typeof(Decimal));
            dtInvoices.Columns.Add("jshj", typeof(Decimal));

            dtInvoices.Columns.Add("bz", typeof(string));
            dtInvoices.Columns.Add("kpr", typeof(string));

            dtInvoices.TableName = "hz";
            dtInvoices.AcceptChanges();
            #endregion

            #region 表体
            DataTable dtDetails = new DataTable();
            dtDetails.Columns.Add("fpdm", typeof(string));
            dtDetails.Columns.Add("fphm", typeof(string));
            dtDetails.Columns.Add("id", typeof(Decimal));
            dtDetails.Columns.Add("hwmc", typeof(string));
            dtDetails.Columns.Add("ggxh", typeof(string));
            dtDetails.Columns.Add("dw", typeof(string));
            dtDetails.Columns.Add("sl", typeof(Decimal));
            dtDetails.Columns.Add("dj", typeof(Decimal));
            dtDetails.Columns.Add("je", typeof(Decimal));
            dtDetails.Columns.Add("slv", typeof(Decimal));
            dtDetails.Columns.Add("se", typeof(Decimal));
            dtDetails.Columns.Add("spbm", typeof(string));
            dtDetails.Columns.Add("qyspbm", typeof(string));

            dtDetails.TableName = "mx";
            dtDetails.AcceptChanges();
            #endregion

            ds.Tables.Add(dtInvoices);
            ds.Tables.Add(dtDetails);

            ds.AcceptChanges();

            string fpdm = "";
            string fphm = "";

            #region 初始化变量
            // Same 20-character versus 10+8 split of zyfp_no into code and number as the other
            // methods.
            if (zyfp_no.Length == 20)
            {
                fpdm = zyfp_no.Substring(0, 12);
                fphm = zyfp_no.Substring(12, 8);
            }
            else
            {
                fpdm = zyfp_no.Substring(0, 10);
                fphm = zyfp_no.Substring(10, 8);
            }

            #endregion

            string callback = GetCallBackCode();

            #region 表头
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("id", "cxpmxx"));
            submit.Parameters.Add(new Parameter("fply", "0"));
            submit.Parameters.Add(new Parameter("fpdm", fpdm));
            submit.Parameters.Add(new Parameter("fphm", fphm));
            submit.Parameters.Add(new Parameter("kprq", kpdate.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("sjlx", "1"));
            // The code length selects fplx: a 10-character code sends "1", and any other length
            // sends "7".
            if (fpdm.Length == 10)
            {
                submit.Parameters.Add(new Parameter("fplx", "1"));
            }
            else
            {
                submit.Parameters.Add(new Parameter("fplx", "7"));
            }

            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("token", Token));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NFpxzWW/fpcx.do?callback=" + callback;

            string repString = "";
            // Makes up to five attempts, one second apart. When every attempt throws, repString
            // stays "", ResultStringToJObject returns null and both tables come back empty.
            for (int i = 0, count = 5; i < count; i++)
            {
                try
                {
                    repString = submit.Submit();
                    break;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }

            JObject resultJObject = this.ResultStringToJObject(repString);
            if (resultJObject == null) { return ds; }
            #region 转换数据


            DataRow drInvoice = dtInvoices.NewRow();
            drInvoice["fpdm"] = resultJObject["fpdm"].Value<string>();
            drInvoice["fphm"] = resultJObject["fphm"].Value<string>();
            // The date is read as a DateTime from the JSON value itself, while the amounts below
            // are read as strings and then converted.
            drInvoice["kprq"] = resultJObject["kprq"].Value<DateTime>();
            drInvoice["gfmc"] = resultJObject["gfmc"].Value<string>();
            // The reply uses gfsh and xfsh, which are stored under the gfsbh and xfsbh columns.
            drInvoice["gfsbh"] = resultJObject["gfsh"].Value<string>();
            drInvoice["gfdzdh"] = resultJObject["gfdzdh"].Value<string>();
            drInvoice["gfyhzh"] = resultJObject["gfyhzh"].Value<string>();
            drInvoice["xfmc"] = resultJObject["xfmc"].Value<string>();
            drInvoice["xfsbh"] = resultJObject["xfsh"].Value<string>();
            drInvoice["xfdzdh"] = resultJObject["xfdzdh"].Value<string>();
            drInvoice["xfyhzh"] = resultJObject["xfyhzh"].Value<string>();
            drInvoice["je"] = Convert.ToDecimal(resultJObject["je"].Value<string>());
            drInvoice["se"] = Convert.ToDecimal(resultJObject["se"].Value<string>());
            drInvoice["jshj"] = Convert.ToDecimal(resultJObject["jshj"].Value<string>());
            drInvoice["bz"] = "";
            // The remark is optional. A missing bz field makes the read throw, the exception is
            // swallowed and the column stays "".
            try { drInvoice["bz"] = resultJObject["bz"].Value<string>(); }
            catch { }
            drInvoice["kpr"] = resultJObject["kpr"].Value<string>();

            dtInvoices.Rows.Add(drInvoice);
            #endregion

            #endregion

            #region 表体
            // Tries source 1 and then source 2, posted as sjly. The first source that reports any
            // detail rows ends the loop through the break below. If neither does, the detail table
            // stays empty.
            for (int k = 1; k <= 2; k++)
            {
                int iTotal = 0;

                do
                {
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("id", "cxhwxx"));
                    submit.Parameters.Add(new Parameter("fply", "0"));
                    submit.Parameters.Add(new Parameter("fpdm", fpdm));
                    submit.Parameters.Add(new Parameter("fphm", fphm));
                    submit.Parameters.Add(new Parameter("kprq", kpdate.ToString("yyyy-MM-dd")));
                    submit.Parameters.Add(new Parameter("sjly", k.ToString()));
                    if (fpdm.Length == 10)
                    {
                        submit.Parameters.Add(new Parameter("fplx", "1"));
                    }
                    else
                    {
                        submit.Parameters.Add(new Parameter("fplx", "7"));
                    }

                    submit.Parameters.Add(new Parameter("cert", Nsrsbh));
                    submit.Parameters.Add(new Parameter("token", Token));
                    // Pages of 10 detail rows, with the offset set to the rows already loaded. For
                    // example, a total of 23 takes requests at offsets 0, 10 and 20.
                    submit.Parameters.Add(new Parameter("aoData", "%5B%7B%22name%22%3A%22sEcho%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22iColumns%22%2C%22value%22%3A10%7D%2C%7B%22name%22%3A%22sColumns%22%2C%22value%22%3A%22%2C%2C%2C%2C%2C%2C%2C%2C%2C%22%7D%2C%7B%22name%22%3A%22iDisplayStart%22%2C%22value%22%3A" + dtDetails.Rows.Count + "%7D%2C%7B%22name%22%3A%22iDisplayLength%22%2C%22value%22%3A10%7D%2C%7B%22name%22%3A%22mDataProp_0%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22mDataProp_1%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22mDataProp_2%22%2C%22value%22%3A2%7D%2C%7B%22name%22%3A%22mDataProp_3%22%2C%22value%22%3A3%7D%2C%7B%22name%22%3A%22mDataProp_4%22%2C%22value%22%3A4%7D%2C%7B%22name%22%3A%22mDataProp_5%22%2C%22value%22%3A5%7D%2C%7B%22name%22%3A%22mDataProp_6%22%2C%22value%22%3A6%7D%2C%7B%22name%22%3A%22mDataProp_7%22%2C%22value%22%3A7%7D%2C%7B%22name%22%3A%22mDataProp_8%22%2C%22value%22%3A8%7D%2C%7B%22name%22%3A%22mDataProp_9%22%2C%22value%22%3A9%7D%5D"));
                    submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
                    submit.Method = "POST";
                    submit.ContentType = "application/x-www-form-urlencoded";
                    submit.ActionPageString = Address + "NFpxzWW/fpcx.do?callback=" + callback;

                    // The same 5-try retry as the header request. If every try fails, repString
                    // stays empty and the DataSet is returned as loaded so far.
                    repString = "";
                    for (int i = 0, count = 5; i < count; i++)
                    {
                        try
                        {
                            repString = submit.Submit();
                            break;
                        }
                        catch (Exception)
                        {
                            System.Threading.Thread.Sleep(1000);
                        }
                    }

                    // A missing payload returns at once, with the header row and any detail rows
                    // loaded so far.
                    resultJObject = this.ResultStringToJObject(repString);
                    if (resultJObject == null) { return ds; }
                    JArray jArray = resultJObject["key3"]["aaData"] as JArray;

                    iTotal = resultJObject["key3"]["iTotalRecords"].Value<int>();

                    for (int i = 0; i < jArray.Count; i++)
                    {
                        JArray joa = (JArray)resultJObject["key3"]["aaData"][i];

                        DataRow drDetail = dtDetails.NewRow();

                        drDetail["fpdm"] = fpdm;
                        drDetail["fphm"] = fphm;
                        // Index 0 is the line number, 1 the name, 2 the item code, 3 the spec, 4
                        // the unit, 7 je, 8 slv and 9 se. Indexes 5 and 6 are handled separately
                        // in the try below.
                        drDetail["id"] = Convert.ToDecimal(joa[0].Value<string>());
                        drDetail["hwmc"] = joa[1].Value<string>();
                        drDetail["ggxh"] = joa[3].Value<string>();
                        drDetail["dw"] = joa[4].Value<string>();
                        //分享捷云、航天科技开票额，由于解析出来是空，要做特殊判断，不能为空
                        try
                        {
                            // When either conversion throws, the column stays DBNull. If sl
                            // converts and dj does not, sl is kept. The placeholder check below
                            // relies on these DBNull values.
                            drDetail["sl"] = Convert.ToDecimal(joa[5].Value<string>());
                            drDetail["dj"] = Convert.ToDecimal(joa[6].Value<string>());
                        }
                        catch
                        {
                        }
                        drDetail["je"] = Convert.ToDecimal(joa[7].Value<string>());
                        drDetail["slv"] = Convert.ToDecimal(joa[8].Value<string>());
                        drDetail["se"] = Convert.ToDecimal(joa[9].Value<string>());
                        drDetail["spbm"] = joa[2].Value<string>();
                        drDetail["qyspbm"] = "";

                        dtDetails.Rows.Add(drDetail);

                    }
                } while (iTotal > dtDetails.Rows.Count);
                if (iTotal > 0)
                {
                    // Tests only the first detail row: an empty item code together with empty
                    // quantity and unit price.
                    if (((dtDetails.Rows[0]["spbm"] as string).Trim() == "") && (dtDetails.Rows[0]["sl"] == DBNull.Value) && (dtDetails.Rows[0]["dj"] == DBNull.Value))
                    {
                        //如果明细第一行数据的商品编码、单价和数量一起为空，将其删除。
                        //解决省盘时明细中会出现商品名称为“明细不全未查询到明细数据”的第一行数据
                        dtDetails.Rows.RemoveAt(0);
                        //由于第一行删除，且有明细，还需要重新排列行号
                        for (int i = 0; i < dtDetails.Rows.Count; i++)
                        {
                            // The ids are rewritten as 1, 2, 3 and so on in row order after the
                            // removal.
                            dtDetails.Rows[i]["id"] = (Decimal)i + 1;
                        }
                    }
                    // Leaving after the first source that reports rows stops source 2 from adding
                    // its rows as duplicates.
                    break;
                }

            }

            #endregion

            // Marks every loaded row as unchanged before the DataSet is returned.
            ds.AcceptChanges();

            return ds;

        }

        /// <summary>
        /// 提交确认信息
        /// </summary>
        public void QrTsZyfp()
        {
            // Confirms the current selection in two posts to qrgxts.do. The first (fpqrhz) checks
            // that there is data and reads the current date from key5. The second (commitfpqrxx)
            // submits the month built from that date together with its sign.
            string callback = GetCallBackCode();

            #region 获取缓存最大月份
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("method", "fpqrhz"));
            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("token", Token));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/qrgxts.do?callback=" + callback;

            string repString = submit.Submit();
            JObject resultJObject = this.ResultStringToJObject(repString);

            // Reads key1 directly, so this method expects a JSONP payload in the reply.
            if (resultJObject["key1"].Value<string>() != "200")
            {
                throw new Exception(resultJObject["key2"].Value<string>());
            }
            else
            {

                string[] result = resultJObject["key2"].Value<string>().Split('~');
                // A count of "0" in the summary stops here with "no data to confirm", before any
                // commit is posted.
                if (result[0] == "0") { throw new Exception("当前没有可以确认的数据！"); }
                string today = resultJObject["key5"].Value<string>();
                //将查询到的当前月设置为时间区间，开始日期和结束日期都是当前月，将来如果需要修改时间，可以随意选择，没有问题；
                string yueci = today.Substring(0, 4) + "-" + today.Substring(5, 2);
                // The sign is computed over the escaped month string, the same value posted as
                // rzyf.
                string sign = Server.StringToMD5Hash(Uri.EscapeDataString(yueci), 0);

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("method", "commitfpqrxx"));
                submit.Parameters.Add(new Parameter("cert", Nsrsbh));
                submit.Parameters.Add(new Parameter("token", Token));
                submit.Parameters.Add(new Parameter("rzyf", yueci));
                submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
                submit.Parameters.Add(new Parameter("sign", sign));
                submit.Method = "POST";
                submit.ContentType = "application/x-www-form-urlencoded";
                submit.ActionPageString = Address + "NSbsqWW/qrgxts.do?callback=" + callback;

                repString = submit.Submit();
                resultJObject = this.ResultStringToJObject(repString);
                // Success requires both key1 "200" and key2 "Y". Any other result throws with key2
                // as the message.
                if ((resultJObject["key1"].Value<string>() != "200") || (resultJObject["key2"].Value<string>() != "Y"))
                {
                    throw new Exception(resultJObject["key2"].Value<string>());
                }
            }
            #endregion
        }

        /// <summary>
        /// 查询所有多开数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllDkZyfp(string fpdm, string fphm, DateTime startDate, DateTime endDate, string xfsbh)
        {
            // Paged tsgx-style listing against dkgx.do (id dkgxquery), with rzzt, glzt and fpzt
            // set to "0" and a 15-column table state. The column mapping and offset paging are the
            // same as in GetAllTsZyfp.
            string callback = GetCallBackCode();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("id", "dkgxquery"));
            submit.Parameters.Add(new Parameter("fply", "-1"));
            submit.Parameters.Add(new Parameter("fpdm", fpdm));
            submit.Parameters.Add(new Parameter("fphm", fphm));
            submit.Parameters.Add(new Parameter("rq_q", startDate.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("rq_z", endDate.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("xfsbh", xfsbh));
            submit.Parameters.Add(new Parameter("rzzt", "0"));
            submit.Parameters.Add(new Parameter("glzt", "0"));
            submit.Parameters.Add(new Parameter("fpzt", "0"));
            submit.Parameters.Add(new Parameter("fplx", "-1"));
            submit.Parameters.Add(new Parameter("cert", Nsrsbh));
            submit.Parameters.Add(new Parameter("token", Token));
            submit.Parameters.Add(new Parameter("aoData", "%5B%7B%22name%22%3A%22sEcho%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22iColumns%22%2C%22value%22%3A15%7D%2C%7B%22name%22%3A%22sColumns%22%2C%22value%22%3A%22%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%22%7D%2C%7B%22name%22%3A%22iDisplayStart%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22iDisplayLength%22%2C%22value%22%3A50%7D%2C%7B%22name%22%3A%22mDataProp_0%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22mDataProp_1%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22mDataProp_2%22%2C%22value%22%3A2%7D%2C%7B%22name%22%3A%22mDataProp_3%22%2C%22value%22%3A3%7D%2C%7B%22name%22%3A%22mDataProp_4%22%2C%22value%22%3A4%7D%2C%7B%22name%22%3A%22mDataProp_5%22%2C%22value%22%3A5%7D%2C%7B%22name%22%3A%22mDataProp_6%22%2C%22value%22%3A6%7D%2C%7B%22name%22%3A%22mDataProp_7%22%2C%22value%22%3A7%7D%2C%7B%22name%22%3A%22mDataProp_8%22%2C%22value%22%3A8%7D%2C%7B%22name%22%3A%22mDataProp_9%22%2C%22value%22%3A9%7D%2C%7B%22name%22%3A%22mDataProp_10%22%2C%22value%22%3A10%7D%2C%7B%22name%22%3A%22mDataProp_11%22%2C%22value%22%3A11%7D%2C%7B%22name%22%3A%22mDataProp_12%22%2C%22value%22%3A12%7D%2C%7B%22name%22%3A%22mDataProp_13%22%2C%22value%22%3A13%7D%2C%7B%22name%22%3A%22mDataProp_14%22%2C%22value%22%3A14%7D%5D"));
            submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "NSbsqWW/dkgx.do?callback=" + callback;

            string repString = submit.Submit();
            JObject resultJObject = this.ResultStringToJObject(repString);

            DataTable dt = new DataTable();

            dt.Columns.Add("zyfp_no", typeof(string));
            dt.Columns.Add("kpdate", typeof(DateTime));
            dt.Columns.Add("nsrsbh", typeof(string));
            dt.Columns.Add("nsrmc", typeof(string));
            dt.Columns.Add("je", typeof(Decimal));
            dt.Columns.Add("se", typeof(Decimal));

            dt.AcceptChanges();

            // An empty payload returns the empty six-column table.
            if (resultJObject == null) { return dt; }

            if (resultJObject["key1"].Value<string>() != "200")
            {
                throw new Exception(resultJObject["key2"].Value<string>());
            }
            else
            {
                // Totals and rows sit under key3, and a total of 0 returns the empty table.
                int iTotal = resultJObject["key3"]["iTotalRecords"].Value<int>();
                if (iTotal == 0) return dt;
                do
                {
                    for (int i = 0; i < (resultJObject["key3"]["aaData"] as JArray).Count; i++)
                    {
                        JArray joa = (JArray)resultJObject["key3"]["aaData"][i];

                        DataRow dr = dt.NewRow();

                        // Code plus number form zyfp_no, then come the date, name and the two
                        // amounts. nsrsbh is left "".
                        dr["zyfp_no"] = joa[1].Value<string>() + joa[2].Value<string>();
                        dr["kpdate"] = Convert.ToDateTime(joa[3].Value<string>());
                        dr["nsrmc"] = joa[4].Value<string>();
                        dr["nsrsbh"] = "";
                        dr["je"] = Decimal.Parse(joa[5].Value<string>());
                        dr["se"] = Decimal.Parse(joa[6].Value<string>());

                        dt.Rows.Add(dr);
                    }

                    // Each follow-up request sends the current row count as the start offset, and
                    // the loop ends once the row count reaches the total.
                    if (iTotal > dt.Rows.Count)
                    {

                        submit.Parameters.Clear();
                        submit.Parameters.Add(new Parameter("id", "dkgxquery"));
                        submit.Parameters.Add(new Parameter("fply", "-1"));
                        submit.Parameters.Add(new Parameter("fpdm", fpdm));
                        submit.Parameters.Add(new Parameter("fphm", fphm));
                        submit.Parameters.Add(new Parameter("rq_q", startDate.ToString("yyyy-MM-dd")));
                        submit.Parameters.Add(new Parameter("rq_z", endDate.ToString("yyyy-MM-dd")));
                        submit.Parameters.Add(new Parameter("xfsbh", xfsbh));
                        submit.Parameters.Add(new Parameter("rzzt", "0"));
                        submit.Parameters.Add(new Parameter("glzt", "0"));
                        submit.Parameters.Add(new Parameter("fpzt", "0"));
                        submit.Parameters.Add(new Parameter("fplx", "-1"));
                        submit.Parameters.Add(new Parameter("cert", Nsrsbh));
                        submit.Parameters.Add(new Parameter("token", Token));
                        submit.Parameters.Add(new Parameter("aoData", "%5B%7B%22name%22%3A%22sEcho%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22iColumns%22%2C%22value%22%3A15%7D%2C%7B%22name%22%3A%22sColumns%22%2C%22value%22%3A%22%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%2C%22%7D%2C%7B%22name%22%3A%22iDisplayStart%22%2C%22value%22%3A" + dt.Rows.Count + "%7D%2C%7B%22name%22%3A%22iDisplayLength%22%2C%22value%22%3A50%7D%2C%7B%22name%22%3A%22mDataProp_0%22%2C%22value%22%3A0%7D%2C%7B%22name%22%3A%22mDataProp_1%22%2C%22value%22%3A1%7D%2C%7B%22name%22%3A%22mDataProp_2%22%2C%22value%22%3A2%7D%2C%7B%22name%22%3A%22mDataProp_3%22%2C%22value%22%3A3%7D%2C%7B%22name%22%3A%22mDataProp_4%22%2C%22value%22%3A4%7D%2C%7B%22name%22%3A%22mDataProp_5%22%2C%22value%22%3A5%7D%2C%7B%22name%22%3A%22mDataProp_6%22%2C%22value%22%3A6%7D%2C%7B%22name%22%3A%22mDataProp_7%22%2C%22value%22%3A7%7D%2C%7B%22name%22%3A%22mDataProp_8%22%2C%22value%22%3A8%7D%2C%7B%22name%22%3A%22mDataProp_9%22%2C%22value%22%3A9%7D%2C%7B%22name%22%3A%22mDataProp_10%22%2C%22value%22%3A10%7D%2C%7B%22name%22%3A%22mDataProp_11%22%2C%22value%22%3A11%7D%2C%7B%22name%22%3A%22mDataProp_12%22%2C%22value%22%3A12%7D%2C%7B%22name%22%3A%22mDataProp_13%22%2C%22value%22%3A13%7D%2C%7B%22name%22%3A%22mDataProp_14%22%2C%22value%22%3A14%7D%5D"));
                        submit.Parameters.Add(new Parameter("ymbb", this.ymbb));
                        submit.Method = "POST";
                        submit.ContentType = "application/x-www-form-urlencoded";
                        submit.ActionPageString = Address + "NSbsqWW/dkgx.do?callback=" + callback;

                        repString = submit.Submit();
                        resultJObject = this.ResultStringToJObject(repString);
                    }
                } while (iTotal > dt.Rows.Count);

                return dt;

            }
        }

        /// <summary>
        /// 检查灾备数据是否存在重复发票
        /// </summary>
        /// <param name="zyfp_no"></param>
        /// <param name="kpdate"></param>
        /// <returns></returns>
        public bool ExistsDkZyfp(string zyfp_no, DateTime kpdate)
        {
            // Same code and number split as ExistsTsZyfp, but it runs GetAllDkZyfp for that single
            // date.
            string fpdm = "";
            string fphm = "";
            if (zyfp_no.Length == 20)
            {
                fpdm = zyfp_no.Substring(0, 12);
                fphm = zyfp_no.Substring(12, 8);
            }
            else
            {
                fpdm = zyfp_no.Substring(0, 10);
                fphm = zyfp_no.Substring(10, 8);
            }

            // The seller filter is empty, so any row returned for that date makes the result true.
            DataTable dt = GetAllDkZyfp(fpdm, fphm, kpdate, kpdate, "");

            if (dt.Rows.Count == 0)
            {
                return false;
            }

            return true;

        }
    }
}
