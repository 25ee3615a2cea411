/*
 * Drives a tax bureau web site over HTTP for a desktop tool. It logs in through a certificate
 * handshake, then uploads declaration zip files, confirms declarations, reads result pages and
 * lists, and downloads result files. The upload, confirm, query and download methods each start
 * with LoginTssb, which reuses the stored token or runs Login to get one, then opens the sign-on
 * page and reads from its script whether the SCQY, WMQY or XGMQY paths apply; that choice picks
 * the JSP pages and form fields of the next request. One WebSubmit and one CookieContainer serve
 * every call, so cookies set at login carry through to later requests. Replies are HTML or JSON
 * read with regular expressions: script alert texts become exceptions or the Message property, and
 * table cells with fixed attributes are grouped into DataTable rows by counting them.
 */
using System;
using System.Text;
using Belsadex.Common;
using System.Text.RegularExpressions;
using Belsadex.Tssb;
using System.Net;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using Newtonsoft.Json.Linq;
using System.IO;
using Belsadex.Service;


namespace TaxRefundTools
{
    /// <summary>
    /// An instance holds one session. Every call overwrites the request settings the previous call
    /// left on the shared submit object, so calls on one instance must not overlap.
    /// </summary>
    public class NorroTorWssbServer
    {
        /// <summary>
        /// Holds the alert text last gathered by YsCheck_WM or DelFphd, or the success note from
        /// AddFphd. Other calls leave it unchanged.
        /// </summary>
        private string message;
        private string address;
        private string userName;
        private string password;
        /// <summary>
        /// Passed to each new ChinaTaxCrypt. Login reads only this value and Address.
        /// </summary>
        private string capassword;
        /// <summary>
        /// Ticket taken from the serverAuth reply; empty means not logged in. LoginTssb calls Login
        /// only while it is empty, so a stored ticket is reused until OpenNorroTor or a new
        /// instance replaces it.
        /// </summary>
        private string token;
        /// <summary>
        /// The single request object for every call. Its URL, method, encoding, redirect flag and
        /// parameter lists persist from call to call, which is why each method sets them again.
        /// </summary>
        private WebSubmit submit;
        /// <summary>
        /// Kept as a field and assigned to submit again before requests, so cookies stored by the
        /// login pages go out with later uploads and queries.
        /// </summary>
        private CookieContainer cookieContainer;

        public NorroTorWssbServer()
        {
            message = "";
            address = "";
            userName = "";
            password = "";
            capassword = "";
            token = "";
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            // Binding the jar here means Login, which never assigns it itself, still sends and
            // stores cookies in the shared container.
            submit.CookieContainer = cookieContainer;
            // GB2312 is only the starting value. Login switches to UTF-8, and LoginTssb ends on
            // GB2312 again for the pages after sign-on.
            submit.Encoding = Encoding.GetEncoding("GB2312");
        }

        /// <summary>
        /// Chains to the parameterless constructor, so submit and the cookie jar exist before the
        /// fields are set.
        /// </summary>
        public NorroTorWssbServer(string address, string userName, string password)
            :this()
        {
            this.address = address;
            this.userName = userName;
            this.password = password;
        }

        /// <summary>
        /// Sets only Address and the CA password, which is all Login reads.
        /// </summary>
        public NorroTorWssbServer(string address, string capassword)
            : this()
        {
            this.address = address;
            this.capassword = capassword;
        }

        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string CAPassword
        {
            get { return capassword; }
            set { capassword = value; }
        }

        public string Message
        {
            get { return message; }
        }

        public string Token
        {
            get { return token; }
        }

        /// <summary>
        /// Each of these helpers builds a fresh ChinaTaxCrypt from the current CAPassword, so a
        /// change to CAPassword applies from the next call on. Login calls all three in turn.
        /// </summary>
        public void GetNsrxx(out string nsrmc, out string nsrsbh)
        {
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            crypt.GetNsrxx(out nsrmc, out nsrsbh);
        }

        public string GetClientHello()
        {
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            return crypt.GetClientHello();
        }

        /// <summary>
        /// Takes the resultObj text of the serverHello reply and returns the value that Login posts
        /// as clientAuthCode.
        /// </summary>
        public string GetClientAuth(string serverHello)
        {
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            return crypt.GetClientAuth(serverHello);
        }

        /// <summary>
        /// Runs a two-step handshake. First a GET to serverHello carries the client hello in the
        /// query string; then a POST sends a JSON body with the identifier from GetNsrxx, the
        /// client auth code and the server random. A ticket in the second reply becomes the token.
        /// Any resultCode other than 000000 throws with the server's resultMsg and leaves the token
        /// unchanged.
        /// </summary>
        private void Login()
        {
            string rst;
            JObject jo;
            Regex regex;
            Match match;
            
            string nsrsbh = "";
            string nsrmc = "";
            GetNsrxx(out nsrmc, out nsrsbh);

            string clientHello = GetClientHello();
            // Cleared because a previous call may have left form fields on the shared request.
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.Encoding = Encoding.UTF8;
            // Address is joined without a separator in both handshake URLs, so it must end with a
            // slash here. Most other methods add the slash when it is missing.
            submit.ActionPageString = Address + "ZkxxPayWeb/skp/serverHello.do?strClientHello=" + clientHello;
            rst = submit.Submit();
            JObject s1 = JObject.Parse(rst);
            if (s1["resultCode"].Value<string>()!="000000")
                throw new Exception(s1["resultMsg"].Value<string>());

            // On success, resultMsg carries the server random and resultObj the server hello, and
            // both feed the second step.
            string serverRandom = s1["resultMsg"].Value<string>();
            string serverHello = s1["resultObj"].Value<string>();
            string clientAuth = GetClientAuth(serverHello);
            jo = new JObject();
            jo["nsrsbh"] = nsrsbh;
            jo["clientAuthCode"] = clientAuth;
            jo["serverRandom"] = serverRandom;
            submit.Parameters.Clear();
            // The JSON text goes in as one parameter with an empty name, matched by the
            // application/json content type set below.
            submit.Parameters.Add(new Parameter("", jo.ToString()));
            submit.Method = "POST";
            // This content type stays on submit after Login returns. LoginTssb sets form encoding
            // again before its own requests.
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "ZkxxPayWeb/skp/serverAuth.do";
            rst = submit.Submit();
            JObject s2 = JObject.Parse(rst);
            if (s2["resultCode"].Value<string>() != "000000")
                throw new Exception(s2["resultMsg"].Value<string>());
            // Everything after the first 'ticket=' up to the end of that line becomes the token;
            // for example, a resultObj ending in '?ticket=ABC' gives 'ABC'. With no match the
            // token is emptied, and LoginTssb turns that into a login failure.
            regex = new Regex(@"ticket=(?<result>.*)", RegexOptions.IgnoreCase);
            match = regex.Match(s2["resultObj"].Value<string>());
            if (match.Success)
                token = match.Result("${result}");
            else
                token = "";
        }

        /// <summary>
        /// Makes sure a token exists, opens the main page with it, then fetches sso.jsp and works
        /// out from the reply which paths apply to the account. It always clears the shared
        /// parameter and file lists first.
        /// </summary>
        private QylxEnum LoginTssb()
        {
            if (Token == "") Login();
            // The second check catches a Login that returned without a ticket match.
            if (Token == "") throw new Exception("电子税务局登录失败！");

            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            submit.Method = "GET";
            // Redirects stay off from here on; the later methods set the same flag again anyway.
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = Address + "zjgfdzswj/main/index.html?ticket=" + Token;
            // This reply is overwritten unread by the sso.jsp reply below.
            string requestString = submit.Submit();

            submit.ActionPageString = Address + "jck/jck/sso.jsp";
            // sso.jsp is decoded as GB2312. That encoding stays set for every later request,
            // because no method after this one changes it.
            submit.Encoding = Encoding.GetEncoding("GB2312");
            requestString = submit.Submit();

            // A fixed login-error alert in the page means the account was refused, and it is
            // reported before any path choice.
            Regex regex = new Regex(@"alert[(]""网上申报登录的用户名或密码错误!""[)];", RegexOptions.Compiled);
            Match match = regex.Match(requestString);
            if (match.Success)
            {
                throw new Exception("网上申报登录的用户名或密码错误！");
            }

            // The greedy group takes all text between the opening quote and the last
            // '/information.jsp' on the line; for example, self.location='scqy/information.jsp'
            // gives 'scqy'.
            regex = new Regex(@"self.location=""(?<proto>.+)/information.jsp"";", RegexOptions.Compiled);
            match = regex.Match(requestString);
            if (match.Success)
            {
                string proto = match.Result("${proto}");

                // Lower-casing makes the comparison case-insensitive, so 'WMQY' also maps to WMQY.
                // Any other prefix returns None, and none of the callers' switches has a case for
                // it.
                switch (proto.ToLower())
                {
                    case "scqy":
                        return QylxEnum.SCQY;
                    case "wmqy":
                        return QylxEnum.WMQY;
                    case "xgmqy":
                        return QylxEnum.XGMQY;
                    default:
                        return QylxEnum.None;
                }
            }
            else
            {
                // A reply with no redirect script at all is reported with the same message as the
                // explicit login error.
                throw new Exception("网上申报登录的用户名或密码错误！");
            }
        }

        /// <summary>
        /// Always runs Login afresh, replacing any stored token, then hands the resulting URL to
        /// the shell through Process.Start. Without a ticket only the bare Address is opened; a
        /// failing handshake throws before anything is opened.
        /// </summary>
        public void OpenNorroTor()
        {
            Login();
            if (Token == "")
            {
                Process.Start(Address);
            }
            else
            {
                Process.Start(Address + "zjgfdzswj/main/index.html?ticket=" + Token);
            }
        }

        /// <summary>
        /// Checks a reply in a fixed order. A session-timeout alert throws first. Then an
        /// upload-error marker throws with the page's blue cells joined by newlines. Only when
        /// neither appears are all alert texts gathered into message, which ends up empty when the
        /// page has no alert.
        /// </summary>
        private void YsCheck_WM(string requestString)
        {
            string msg = "";
            Regex regex;
            Match match;

            regex = new Regex(@"alert[(]""登陆超时，请重新登陆""[)];", RegexOptions.Compiled);
            match = regex.Match(requestString);
            if (match.Success)
            {
                throw new Exception("登陆超时，请重新登陆");
            }

            regex = new Regex(@"请注意该错误可能是你无法成功上传文件的原因。", RegexOptions.Compiled);
            match = regex.Match(requestString);
            if (match.Success)
            {
                // The group is greedy within a line, so two such cells on one line come back as
                // one text with the markup between them.
                regex = new Regex(@"<TD align=""center"" height=""62"" class=""font_blue"">(?<proto>.+)</TD>", RegexOptions.Compiled);

                MatchCollection matches = regex.Matches(requestString);

                foreach (Match match1 in matches)
                {
                    if (msg.Length > 0) msg += "\n";
                    msg += match1.Result("${proto}");
                }
                // Thrown even when no cell matched, in which case the exception text is empty.
                throw new Exception(msg);
            }
            // Alerts found here do not throw: they go to Message and the method returns normally.
            regex = new Regex(@"alert[(]""(?<proto>.+)""[)]", RegexOptions.Compiled);
            MatchCollection matches1 = regex.Matches(requestString);

            foreach (Match match1 in matches1)
            {
                if (msg.Length > 0) msg += "\n";
                msg += match1.Result("${proto}");
            }
            message = msg;
        }

        /// <summary>
        /// Uploads fileName to the sbtj_ysfile.jsp page of the account's path. isTSZC matters only
        /// on the SCQY branch, where it picks mode 'ts' over 'sc'. The server-side name is cpcode
        /// plus '.zip' whatever the local file is called; for example, cpcode 'A01' gives
        /// 'A01.zip'.
        /// </summary>
        public void UploadYs(string cpcode,string fileName,bool isTSZC)
        {
            string requestString = "";
            QylxEnum qylx = LoginTssb();
            // With QylxEnum.None no case below matches, so the POST goes to Address itself with
            // only the file part.
            submit.ActionPageString = Address ;
            submit.Parameters.Clear();
            submit.FileParameters.Clear();

            switch (qylx)
            {
                case QylxEnum.SCQY:
                    // Each branch adds the slash only when Address lacks one, so an Address with
                    // or without a trailing slash gives the same URL.
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/scqy/sbtj_ysfile.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/scqy/sbtj_ysfile.jsp";
                    submit.Parameters.Add(new Parameter("NfFlags", "2"));
                    if (isTSZC)
                        submit.Parameters.Add(new Parameter("mode", "ts"));
                    else
                        submit.Parameters.Add(new Parameter("mode", "sc"));
                    submit.Parameters.Add(new Parameter("file1_want", cpcode + ".zip"));
                    break;
                case QylxEnum.WMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/wmqy/sbtj_ysfile.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/wmqy/sbtj_ysfile.jsp";
                    submit.Parameters.Add(new Parameter("NfFlags", "2"));
                    submit.Parameters.Add(new Parameter("mode", "wm"));
                    submit.Parameters.Add(new Parameter("file1_want", cpcode + ".zip"));
                    break;
                case QylxEnum.XGMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/xgmqy/sbtj_ysfile.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/xgmqy/sbtj_ysfile.jsp";
                    submit.Parameters.Add(new Parameter("NfFlags", "2"));
                    submit.Parameters.Add(new Parameter("mode", "xgm"));
                    submit.Parameters.Add(new Parameter("file1_want", cpcode + ".zip"));
                    break;
            }
            // Added after the switch, so every branch posts the file under the name 'file1'.
            submit.FileParameters.Add(new Parameter("file1", fileName));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            // Server errors reach the caller as exceptions from YsCheck_WM; otherwise Message
            // holds any alerts in the reply.
            YsCheck_WM(requestString);
        }

        /// <summary>
        /// Makes two requests. A GET of sb_sbfile.jsp reads the defaults the form would post, then
        /// a POST sends those values with the month, batch and file to sbtj_sbfile.jsp. Only WMQY
        /// accounts are accepted; others throw before anything is uploaded.
        /// </summary>
        public void UploadZssb_WM(string cpcode, string sb_ym, string sb_pc, string fileName)
        {
            string requestString = "";
            Regex regex;
            Match match;

            QylxEnum qylx = LoginTssb();
            if (qylx != QylxEnum.WMQY)
            {
                throw new Exception("上传企业类型与网上申报系统企业类型不一致。");
            }

            submit.ActionPageString = Address;
            submit.Method = "GET";
            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            if (submit.ActionPageString.EndsWith("/"))
                submit.ActionPageString += "jck/jck/wmqy/sb_sbfile.jsp";
            else
                submit.ActionPageString += "/jck/jck/wmqy/sb_sbfile.jsp";

            requestString = submit.Submit();

            // The checked SQBZ radio value on the form page is copied; without one, '11' is sent.
            regex = new Regex(@"<input type=""radio"" value=""(?<proto>.+)"" checked name=""SQBZ"">", RegexOptions.Compiled);
            match = regex.Match(requestString);
            if (match.Success)
                submit.Parameters.Add(new Parameter("SQBZ", match.Result("${proto}")));
            else
                submit.Parameters.Add(new Parameter("SQBZ", "11"));

            // The hidden qylx value must be exactly one character to match; otherwise 'C' is sent.
            regex = new Regex(@"<input type=""hidden"" name=""qylx"" value=""(?<proto>.{1})"">", RegexOptions.Compiled);
            match = regex.Match(requestString);
            if (match.Success)
                submit.Parameters.Add(new Parameter("qylx", match.Result("${proto}")));
            else
                submit.Parameters.Add(new Parameter("qylx", "C"));

            submit.Parameters.Add(new Parameter("SBYF", sb_ym));
            submit.Parameters.Add(new Parameter("SBPC", sb_pc));
            submit.Parameters.Add(new Parameter("file1_want", cpcode + ".zip"));

            // Rebuilt from Address because the GET above already extended the URL.
            submit.ActionPageString = Address;

            if (submit.ActionPageString.EndsWith("/"))
                submit.ActionPageString += "jck/jck/wmqy/sbtj_sbfile.jsp";
            else
                submit.ActionPageString += "/jck/jck/wmqy/sbtj_sbfile.jsp";

            submit.FileParameters.Add(new Parameter("file1", fileName));
            // The method switches to POST only now, after the form page was fetched with GET.
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();

            YsCheck_WM(requestString);
        }

        /// <summary>
        /// Same two-step form flow as UploadZssb_WM, but for SCQY accounts. isCD picks the cd pages
        /// over the sb pages for both the GET and the POST. No batch field is sent, and the
        /// server-side file name is cpcode plus '_mdtmx.zip', for example 'A01_mdtmx.zip'.
        /// </summary>
        public void UploadZssb_SC(string cpcode, string sb_ym, string fileName, bool isCD)
        {
            string requestString = "";
            Regex regex;
            Match match;

            QylxEnum qylx = LoginTssb();
            if (qylx != QylxEnum.SCQY)
            {
                throw new Exception("上传企业类型与网上申报系统企业类型不一致。");
            }

            submit.ActionPageString = Address;
            submit.Method = "GET";
            submit.Parameters.Clear();
            submit.FileParameters.Clear();

            if (isCD)
            {
                if (submit.ActionPageString.EndsWith("/"))
                    submit.ActionPageString += "jck/jck/scqy/sb_cdfile.jsp";
                else
                    submit.ActionPageString += "/jck/jck/scqy/sb_cdfile.jsp";
            }
            else
            {
                if (submit.ActionPageString.EndsWith("/"))
                    submit.ActionPageString += "jck/jck/scqy/sb_sbfile.jsp";
                else
                    submit.ActionPageString += "/jck/jck/scqy/sb_sbfile.jsp";
            }

            // Only this GET reply is parsed, and its values feed the POST below.
            requestString = submit.Submit();

            regex = new Regex(@"<input type=""radio"" value=""(?<proto>.+)"" checked name=""SQBZ"">", RegexOptions.Compiled);
            match = regex.Match(requestString);
            if (match.Success)
                submit.Parameters.Add(new Parameter("SQBZ", match.Result("${proto}")));
            else
                submit.Parameters.Add(new Parameter("SQBZ", "11"));

            regex = new Regex(@"<input type=""hidden"" name=""qylx"" value=""(?<proto>.{1})"">", RegexOptions.Compiled);
            match = regex.Match(requestString);
            if (match.Success)
                submit.Parameters.Add(new Parameter("qylx", match.Result("${proto}")));
            else
                submit.Parameters.Add(new Parameter("qylx", "C"));

            submit.Parameters.Add(new Parameter("SBYF", sb_ym));
            submit.Parameters.Add(new Parameter("file1_want", cpcode + "_mdtmx.zip"));

            // Rebuilt from Address for the same reason as in UploadZssb_WM: the GET URL was built
            // on this property.
            submit.ActionPageString = Address;

            if (isCD)
            {
                if (submit.ActionPageString.EndsWith("/"))
                    submit.ActionPageString += "jck/jck/scqy/sbtj_cdfile.jsp";
                else
                    submit.ActionPageString += "/jck/jck/scqy/sbtj_cdfile.jsp";
            }
            else
            {
                if (submit.ActionPageString.EndsWith("/"))
                    submit.ActionPageString += "jck/jck/scqy/sbtj_sbfile.jsp";
                else
                    submit.ActionPageString += "/jck/jck/scqy/sbtj_sbfile.jsp";
            }

            submit.FileParameters.Add(new Parameter("file1", fileName));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();

            YsCheck_WM(requestString);
        }

        /// <summary>
        /// Posts straight to sbtj_sbfile_ts.jsp without fetching a form first. ywcode is sent as
        /// SQBZ and the other fields come from the arguments. Only SCQY accounts are accepted.
        /// </summary>
        public void UploadZssb_TSZC(string cpcode, string sb_ym, string sb_pc, string fileName, string ywcode)
        {
            string requestString = "";

            QylxEnum qylx = LoginTssb();
            if (qylx != QylxEnum.SCQY)
            {
                throw new Exception("上传企业类型与网上申报系统企业类型不一致。");
            }

            // There is no Clear here: the lists are empty because LoginTssb cleared them and added
            // nothing.
            submit.Parameters.Add(new Parameter("SQBZ",ywcode));
            submit.Parameters.Add(new Parameter("SBYF", sb_ym));
            submit.Parameters.Add(new Parameter("SBPC", sb_pc));
            submit.Parameters.Add(new Parameter("file1_want", cpcode + ".zip"));

            submit.ActionPageString = Address;

            if (submit.ActionPageString.EndsWith("/"))
                submit.ActionPageString += "jck/jck/scqy/sbtj_sbfile_ts.jsp";
            else
                submit.ActionPageString += "/jck/jck/scqy/sbtj_sbfile_ts.jsp";

            submit.FileParameters.Add(new Parameter("file1", fileName));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            YsCheck_WM(requestString);
        }

        /// <summary>
        /// Posts a confirm request to one shared ajax page, with the type chosen by the account's
        /// path. Success is a reply exactly equal to the fixed empty-object text, or one containing
        /// the success phrase. Any other reply is parsed as JSON and its msg thrown, so a reply
        /// that is not JSON throws a parse error instead.
        /// </summary>
        public void ZssbQr(string cpcode, string sb_ym, string sb_pc)
        {
            string requestString = "";
            JObject jo;

            QylxEnum qylx = LoginTssb();
            submit.ActionPageString = Address;
            if (submit.ActionPageString.EndsWith("/"))
                submit.ActionPageString += "jck/jck/ajax/tj_sbqr.jsp";
            else
                submit.ActionPageString += "/jck/jck/ajax/tj_sbqr.jsp";
            submit.Parameters.Clear();
            submit.FileParameters.Clear();

            switch (qylx)
            {
                case QylxEnum.SCQY:
                    // Both branches send sbym and sbpc and differ only in type; for example, sb_pc
                    // '' sends type 'scqy' with an empty sbpc, while any other sb_pc sends 'tszc'.
                    if (sb_pc != "")
                    {
                        submit.Parameters.Add(new Parameter("sbym", sb_ym));
                        submit.Parameters.Add(new Parameter("sbpc", sb_pc));
                        submit.Parameters.Add(new Parameter("type", "tszc"));
                    }
                    else
                    {
                        submit.Parameters.Add(new Parameter("sbym", sb_ym));
                        submit.Parameters.Add(new Parameter("sbpc", sb_pc));
                        submit.Parameters.Add(new Parameter("type", "scqy"));
                    }
                    break;
                case QylxEnum.WMQY:
                    submit.Parameters.Add(new Parameter("sbym", sb_ym));
                    submit.Parameters.Add(new Parameter("sbpc", sb_pc));
                    submit.Parameters.Add(new Parameter("type", "wmqy"));
                    break;
                case QylxEnum.XGMQY:
                    submit.Parameters.Add(new Parameter("sbym", sb_ym));
                    submit.Parameters.Add(new Parameter("sbpc", sb_pc));
                    submit.Parameters.Add(new Parameter("type", "xgmqy"));
                    break;
            }
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            // The comparison is exact, including the leading space and the line endings, so the
            // same empty object with other whitespace goes on to the phrase check and then to JSON
            // parsing.
            if (requestString != " \r\n{ }\n")
            {
                if (requestString.IndexOf("确认成功") < 0)
                {
                    jo = JObject.Parse(requestString);
                    throw new Exception(jo["msg"].Value<string>());
                }
            }
        }

        /// <summary>
        /// Fetches the review page for a declaration month and turns its result table into
        /// CreateZssbShyd rows. sb_ym needs at least six characters: the first four go out as
        /// sssq_y and the next two as sssq_m, so 'ABCDEF' gives 'ABCD' and 'EF'. Shorter values
        /// throw from Substring.
        /// </summary>
        public DataTable GetZssbShyd(string cpcode, string sb_ym, string sb_pc)
        {
            string requestString = "";

            QylxEnum qylx = LoginTssb();
            submit.ActionPageString = Address;
            submit.Parameters.Clear();
            submit.FileParameters.Clear();

            switch (qylx)
            {
                case QylxEnum.SCQY:
                    if (!submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "/";
                    // A non-empty sb_pc picks the tszc page and also sends the batch. WMQY always
                    // sends the batch and XGMQY never does.
                    if (sb_pc != "")
                    {
                        submit.ActionPageString += "jck/jck/scqy/sbtj_sbqr_tszc.jsp";
                        submit.Parameters.Add(new Parameter("sssq_y", sb_ym.Substring(0, 4)));
                        submit.Parameters.Add(new Parameter("sssq_m", sb_ym.Substring(4, 2)));
                        submit.Parameters.Add(new Parameter("sbpc", sb_pc));
                    }
                    else {
                        submit.ActionPageString += "jck/jck/scqy/sbtj_sbqr.jsp";
                        submit.Parameters.Add(new Parameter("sssq_y", sb_ym.Substring(0, 4)));
                        submit.Parameters.Add(new Parameter("sssq_m", sb_ym.Substring(4, 2)));
                    }
                    break;
                case QylxEnum.WMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/wmqy/sbtj_sbqr.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/wmqy/sbtj_sbqr.jsp";
                    submit.Parameters.Add(new Parameter("sssq_y", sb_ym.Substring(0, 4)));
                    submit.Parameters.Add(new Parameter("sssq_m", sb_ym.Substring(4, 2)));
                    submit.Parameters.Add(new Parameter("sbpc", sb_pc));
                    break;
                case QylxEnum.XGMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/xgmqy/sbtj_sbqr.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/xgmqy/sbtj_sbqr.jsp";
                    submit.Parameters.Add(new Parameter("sssq_y", sb_ym.Substring(0, 4)));
                    submit.Parameters.Add(new Parameter("sssq_m", sb_ym.Substring(4, 2)));
                    break;
            }
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            DataTable dt = CreateZssbShyd();
            // The confirm link marks a finished review that has a result table. Every other reply
            // ends in an exception.
            if (requestString.IndexOf("javascript:f_qr()") >= 0)
            {
                Regex regex = new Regex(@"<TD align=""center"" bgcolor=""#FFFFFF"" class=""font_blue"">(?<proto>.*)</TD>", RegexOptions.IgnoreCase);
                MatchCollection matches = regex.Matches(requestString);
                // Cells are read nine per row in page order, so 18 cells give two rows. A count
                // that is not a multiple of nine adds no rows, and an empty table is returned.
                if (matches.Count % 9 == 0)
                {
                    int i = 0;
                    string[] str = new string[9];
                    foreach (Match match in matches)
                    {
                        i++;
                        str[i - 1] = match.Result("${proto}");
                        // Once the ninth cell of a group is stored, the row is added and the
                        // counter starts again.
                        if (i == 9)
                        {
                            DataRow rw = dt.NewRow();
                            rw["err_obj"] = str[0];
                            rw["ldlp_no"] = str[1];
                            rw["dpcode"] = str[2];
                            rw["sb_no"] = str[3];
                            rw["ydcode"] = str[4];
                            rw["err_lev"] = str[5];
                            rw["err_msg"] = str[6];
                            rw["sb_flag"] = str[7];
                            rw["err_content"] = str[8];
                            dt.Rows.Add(rw);
                            i = 0;
                        }
                    }
                }
            }
            else
            {
                // A pending review is reported with the text of the last blue cell, or with a
                // generic query-error message if there is none.
                if (requestString.IndexOf("您本次申报审核尚未完成，请等待完成后再进行申报确认") >= 0)
                {
                    Regex regex = new Regex(@"<td align=""center"" bgcolor=""#FFFFFF"" class=""font_blue"">(?<proto>.*)</td>", RegexOptions.IgnoreCase);
                    MatchCollection matches = regex.Matches(requestString);
                    if (matches.Count > 0)
                        throw new Exception(matches[matches.Count - 1].Result("${proto}"));
                    throw new Exception("数据查询出错！");
                }
                // Otherwise the last alert text, if any, becomes the exception message.
                Regex regex1 = new Regex(@"alert[(]""(?<proto>.+)""[)]", RegexOptions.Compiled);
                MatchCollection matches1 = regex1.Matches(requestString);
                if (matches1.Count > 0)
                    throw new Exception(matches1[matches1.Count - 1].Result("${proto}"));
                throw new Exception("数据查询出错！");
            }
            return dt;
        }

        /// <summary>
        /// The column order matches the nine cells read per row in GetZssbShyd.
        /// </summary>
        private DataTable CreateZssbShyd()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("err_obj", typeof(string));
            dt.Columns.Add("ldlp_no", typeof(string));
            dt.Columns.Add("dpcode", typeof(string));
            dt.Columns.Add("sb_no", typeof(string));
            dt.Columns.Add("ydcode", typeof(string));
            dt.Columns.Add("err_lev", typeof(string));
            dt.Columns.Add("err_msg", typeof(string));
            dt.Columns.Add("sb_flag", typeof(string));
            dt.Columns.Add("err_content", typeof(string));
            dt.TableName = "fshyd";
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Row shape for GetYsInfo. upload_date is typed DateTime, so a blank cell has to stay
        /// DBNull rather than become an empty string.
        /// </summary>
        private DataTable CreateYsInfo()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("sb_no", typeof(string));
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("upload_date", typeof(DateTime));
            dt.Columns.Add("status", typeof(string));
            dt.Columns.Add("msg", typeof(string));
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Queries uploads between two dates, sent as yyyy-MM-dd, and reads the listing into
        /// CreateYsInfo rows. Any alert in the reply throws with the first alert's text.
        /// </summary>
        public DataTable GetYsInfo(DateTime startDate,DateTime endDate)
        {
            string rst;
            Regex regex;
            Match match;
            MatchCollection matches;
            QylxEnum qylx = LoginTssb();

            submit.ActionPageString = Address;

            switch (qylx)
            {
                case QylxEnum.SCQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/scqy/sbtj_ysydfile_down.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/scqy/sbtj_ysydfile_down.jsp";
                    break;
                case QylxEnum.WMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/wmqy/sbtj_ysydfile_down.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/wmqy/sbtj_ysydfile_down.jsp";
                    break;
                case QylxEnum.XGMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/xgmqy/sbtj_ysydfile_down.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/xgmqy/sbtj_ysydfile_down.jsp";
                    break;
            }

            submit.Parameters.Clear();
            submit.FileParameters.Clear();

            submit.Parameters.Add(new Parameter("sssq", startDate.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("sssz", endDate.ToString("yyyy-MM-dd")));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            rst = submit.Submit();

            DataTable dt = CreateYsInfo();
            regex = new Regex(@"alert[(]""(?<proto>.+)""[)]", RegexOptions.Compiled);
            match = regex.Match(rst);
            if (match.Success)
            {
                throw new Exception(match.Result("${proto}"));
            }

            regex = new Regex(@"<td align=""center"" bgcolor=""#FFFFFF"" class=""font_blue"">(?<proto>.*)</td>", RegexOptions.Compiled);
            matches = regex.Matches(rst);
            if (matches.Count > 0)
            {
                int i;
                string[] str;
                // Seven cells per row is tried first, so a count divisible by both seven and six,
                // such as 42, is read as seven-column rows. Any other count, such as 10, leaves
                // the table empty.
                if (matches.Count % 7 == 0)
                {
                    i = 0;
                    str = new string[7];
                    foreach (Match match1 in matches)
                    {
                        i++;
                        str[i - 1] = match1.Result("${proto}");
                        if (i == 7)
                        {
                            DataRow rw = dt.NewRow();
                            rw["sb_no"] = str[0];
                            rw["cpcode"] = str[1];
                            rw["sb_ym"] = str[2];
                            rw["sb_pc"] = str[3];
                            // DateTime.Parse uses the current culture and throws on text it cannot
                            // read. Blank cells leave upload_date as DBNull.
                            if (str[4].Trim() != "") rw["upload_date"] = DateTime.Parse(str[4]);
                            rw["status"] = str[5];
                            rw["msg"] = str[6];
                            dt.Rows.Add(rw);
                            i = 0;
                        }
                    }
                }
                else
                {
                    // Six-cell rows have no batch column. Cells 3 to 5 move one slot right and
                    // sb_pc is set empty, so cells (n, c, m, d, s, x) become sb_no n, cpcode c,
                    // sb_ym m, sb_pc '', upload_date d, status s, msg x.
                    if (matches.Count % 6 == 0)
                    {
                        i = 0;
                        str = new string[7];
                        foreach (Match match1 in matches)
                        {
                            i++;
                            str[i - 1] = match1.Result("${proto}");
                            if (i == 6)
                            {
                                str[6] = str[5];
                                str[5] = str[4];
                                str[4] = str[3];
                                str[3] = "";
                                DataRow rw = dt.NewRow();
                                rw["sb_no"] = str[0];
                                rw["cpcode"] = str[1];
                                rw["sb_ym"] = str[2];
                                rw["sb_pc"] = str[3];
                                // As in the seven-column branch, an empty date leaves upload_date
                                // as DBNull.
                                if (str[4].Trim() != "") rw["upload_date"] = DateTime.Parse(str[4]);
                                rw["status"] = str[5];
                                rw["msg"] = str[6];
                                dt.Rows.Add(rw);
                                i = 0;
                            }
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Opens the result-file page for the account's path, takes the first link with class a04,
        /// downloads it into path and returns the full local file name. The no-file marker, a
        /// missing link and an empty link all throw the same no-file message.
        /// </summary>
        public string DownloadYdFile(string path)
        {
            string rst;
            Regex regex;
            Match match;
            QylxEnum qylx = LoginTssb();
            submit.ActionPageString = Address;

            switch (qylx)
            {
                case QylxEnum.SCQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/scqy/sb_ysydfile_down.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/scqy/sb_ysydfile_down.jsp";
                    break;
                case QylxEnum.WMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/wmqy/sb_ysydfile_down.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/wmqy/sb_ysydfile_down.jsp";
                    break;
                case QylxEnum.XGMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/xgmqy/sb_ysydfile_down.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/xgmqy/sb_ysydfile_down.jsp";
                    break;
            }

            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            rst = submit.Submit();
            regex = new Regex(@"无疑点文件！", RegexOptions.Compiled);
            match = regex.Match(rst);
            if (match.Success)
                throw new Exception("无疑点文件！");
            regex = new Regex(@"<a href=""(?<proto>.+)"" class=""a04"">", RegexOptions.Compiled);
            match = regex.Match(rst);
            string str = "";
            if (match.Success) str = match.Result("${proto}");
            if (str.Trim() == "") throw new Exception("无疑点文件！");
            // WebClient is separate from submit and is given no cookie container, so the download
            // is made without the session cookies.
            WebClient web = new WebClient();
            string fName = "";
            // CreateDirectory also makes any missing parent folders.
            while (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // Only the last segment of the link names the file: a link ending in '/dir/a.zip' is
            // saved as path\a.zip. A backslash is inserted only when path does not end with one.
            if (path.EndsWith(@"\"))
                fName = path + Path.GetFileName(str);
            else
                fName = path + @"\" + Path.GetFileName(str);
            web.DownloadFile(str, fName);
            return fName;
        }

        /// <summary>
        /// Public so callers can build rows for AddFphd. GetAllFphd fills only some columns, while
        /// AddFphd reads others such as swjgmc, cmunit, qnt and lj_date, which must hold values for
        /// its casts and conversions to succeed.
        /// </summary>
        public DataTable CreateFphdTable()
        {
            DataTable dt = new DataTable();

            dt.Columns.Add("swjgmc", typeof(string));
            dt.Columns.Add("ghqymc", typeof(string));
            dt.Columns.Add("ghnsrsbh", typeof(string));
            dt.Columns.Add("kpdate", typeof(DateTime));
            dt.Columns.Add("zyfp_no", typeof(string));
            dt.Columns.Add("cmcode", typeof(string));
            dt.Columns.Add("cmname", typeof(string));
            dt.Columns.Add("cmunit", typeof(string));
            dt.Columns.Add("qnt", typeof(double));
            dt.Columns.Add("dj", typeof(double));
            dt.Columns.Add("amt", typeof(double));
            dt.Columns.Add("zsl", typeof(double));
            dt.Columns.Add("se", typeof(double));
            dt.Columns.Add("tsl", typeof(double));
            dt.Columns.Add("ts_amt", typeof(double));
            dt.Columns.Add("bgd_no", typeof(string));
            dt.Columns.Add("lj_date", typeof(DateTime));
            dt.Columns.Add("fhyy", typeof(string));
            dt.Columns.Add("hh_date", typeof(DateTime));
            dt.Columns.Add("status", typeof(string));
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Lists invoice inquiry records filtered by zyfp_no and ghnsrsbh. Only WMQY accounts reach
        /// the request; SCQY and XGMQY throw. Each record is nine cells mapped onto part of the
        /// CreateFphdTable columns.
        /// </summary>
        public DataTable GetAllFphd(string zyfp_no,string ghnsrsbh)
        {
            string rst;
            Regex regex;
            Match match;
            MatchCollection matches;
            QylxEnum qylx = LoginTssb();

            submit.ActionPageString = Address;

            switch (qylx)
            {
                case QylxEnum.SCQY:
                    throw new Exception("生产企业不支持发票函调功能！");
                case QylxEnum.WMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/wmqy/sbtj_fpht_cxdy.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/wmqy/sbtj_fpht_cxdy.jsp";
                    break;
                case QylxEnum.XGMQY:
                    throw new Exception("小规模企业不支持发票函调功能！");
            }

            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            submit.Parameters.Add(new Parameter("jhpzhm", zyfp_no));
            submit.Parameters.Add(new Parameter("ghnsrsbh", ghnsrsbh));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            rst = submit.Submit();

            DataTable dt = CreateFphdTable();
            // Only an alert followed by exactly a line break, a tab, two spaces and a redirect
            // back to the query page counts as an error here.
            regex = new Regex(@"alert[(]""(?<proto>.+)""[)];\r\n\t  self.location=""sb_fpht_cxdy.jsp"";", RegexOptions.Compiled);
            match = regex.Match(rst);
            if (match.Success)
            {
                throw new Exception(match.Result("${proto}"));
            }

            // The cell text is everything after the opening tag up to the end of that line, so the
            // parsing below expects each cell's value to end its line.
            regex = new Regex(@"<TD align=""center"" bgcolor=""#FFFFFF"" class=""font_blue"">(?<proto>[^\n\r]*)", RegexOptions.Compiled);
            matches = regex.Matches(rst);

            if (matches.Count > 0)
            {
                // A cell count not divisible by nine returns an empty table.
                if (matches.Count % 9 == 0)
                {
                    int i = 0;
                    string[] str = new string[9];
                    foreach (Match match1 in matches)
                    {
                        i++;
                        str[i - 1] = match1.Result("${proto}");
                        if (i == 9)
                        {
                            DataRow rw = dt.NewRow();
                            rw["ghqymc"] = str[0];
                            rw["ghnsrsbh"] = str[1];
                            rw["kpdate"] = DateTime.ParseExact(str[2], "yyyy-MM-dd", null);
                            rw["zyfp_no"] = str[3];
                            rw["cmname"] = str[4];
                            rw["amt"] = Convert.ToDouble(str[5]);
                            rw["se"] = Convert.ToDouble(str[6]);
                            if (str[7].Trim() == "") rw["hh_date"] = DBNull.Value; else rw["hh_date"] = Convert.ToDateTime(str[7]);
                            // A cell holding the selection radio input gets an empty status; any
                            // other text is kept as the status.
                            if (str[8].IndexOf(@"<input type=radio name=jhpzhm value=") >= 0)
                                rw["status"] = "";
                            else
                                rw["status"] = str[8];
                            dt.Rows.Add(rw);
                            i = 0;
                        }
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Posts one invoice inquiry built from a CreateFphdTable row, with BZ fixed to 1. Success
        /// is recognised only by the exact success alert, which sets Message. Otherwise all alerts
        /// are joined by newlines and thrown, with an empty message if the reply has none.
        /// </summary>
        public void AddFphd(DataRow rw)
        {
            string rst;
            Regex regex;
            Match match;
            MatchCollection matches;
            QylxEnum qylx = LoginTssb();

            submit.ActionPageString = Address;

            switch (qylx)
            {
                case QylxEnum.SCQY:
                    throw new Exception("生产企业不支持发票函调功能！");
                case QylxEnum.WMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/wmqy/sbtj_fpht.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/wmqy/sbtj_fpht.jsp";
                    break;
                case QylxEnum.XGMQY:
                    throw new Exception("小规模企业不支持发票函调功能！");
            }

            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            submit.Parameters.Add(new Parameter("BZ", "1"));
            // These string casts need real strings: a DBNull in any of these columns throws
            // InvalidCastException before the request is sent.
            submit.Parameters.Add(new Parameter("zsjg_mc", (string)rw["swjgmc"]));
            submit.Parameters.Add(new Parameter("ghnsrmc", (string)rw["ghqymc"]));
            submit.Parameters.Add(new Parameter("ghnsrsbh", (string)rw["ghnsrsbh"]));
            submit.Parameters.Add(new Parameter("ghrq", Convert.ToDateTime(rw["kpdate"]).ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("jhpzhm", (string)rw["zyfp_no"]));
            submit.Parameters.Add(new Parameter("spmc", (string)rw["cmname"]));
            submit.Parameters.Add(new Parameter("jldw", (string)rw["cmunit"]));
            // Amounts, rates and tax are sent with two decimals, quantity and unit price with six;
            // for example, amt 1234.5 gives '1234.50' and qnt 3 gives '3.000000'.
            submit.Parameters.Add(new Parameter("je", Convert.ToDouble(rw["amt"]).ToString("0.00")));
            submit.Parameters.Add(new Parameter("sl", Convert.ToDouble(rw["qnt"]).ToString("0.000000")));
            submit.Parameters.Add(new Parameter("sysl", Convert.ToDouble(rw["zsl"]).ToString("0.00")));
            submit.Parameters.Add(new Parameter("se", Convert.ToDouble(rw["se"]).ToString("0.00")));
            submit.Parameters.Add(new Parameter("dj", Convert.ToDouble(rw["dj"]).ToString("0.000000")));
            submit.Parameters.Add(new Parameter("spdm", (string)rw["cmcode"]));
            submit.Parameters.Add(new Parameter("tsl", Convert.ToDouble(rw["tsl"]).ToString("0.00")));
            submit.Parameters.Add(new Parameter("ktse", Convert.ToDouble(rw["ts_amt"]).ToString("0.00")));
            submit.Parameters.Add(new Parameter("bgd_no", (string)rw["bgd_no"]));
            submit.Parameters.Add(new Parameter("ljdate", Convert.ToDateTime(rw["lj_date"]).ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("fhyy", (string)rw["fhyy"]));
            // lrsj is the local time of sending, not a value from the row.
            submit.Parameters.Add(new Parameter("lrsj", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            rst = submit.Submit();

            regex = new Regex(@"alert[(]""添加发票函调信息成功！！""[)];", RegexOptions.Compiled);
            match = regex.Match(rst);
            if (match.Success)
            {
                message = "发票函调信息添加成功！";
            }
            else
            {
                string msg = "";
                regex = new Regex(@"alert[(]""(?<proto>.+)""[)];", RegexOptions.Compiled);
                matches = regex.Matches(rst);

                foreach (Match match1 in matches)
                {
                    if (msg.Length > 0) msg += "\n";
                    msg += match1.Result("${proto}");
                }
                throw new Exception(msg);
            }
        }

        /// <summary>
        /// Posts a void request for one invoice number to the WMQY page. The reply is never treated
        /// as an error here: its alerts are only joined into Message for the caller to inspect.
        /// </summary>
        public void DelFphd(string zyfp_no)
        {
            string rst;
            Regex regex;
            MatchCollection matches;
            QylxEnum qylx = LoginTssb();

            submit.ActionPageString = Address;

            switch (qylx)
            {
                case QylxEnum.SCQY:
                    throw new Exception("生产企业不支持发票函调功能！");
                case QylxEnum.WMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/wmqy/sbtj_fpht_zf.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/wmqy/sbtj_fpht_zf.jsp";
                    break;
                case QylxEnum.XGMQY:
                    throw new Exception("小规模企业不支持发票函调功能！");
            }

            submit.Parameters.Clear();
            submit.FileParameters.Clear(); 
            submit.Parameters.Add(new Parameter("jhpzhm", zyfp_no));

            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            rst = submit.Submit();

            string msg = "";
            regex = new Regex(@"alert[(]""(?<proto>.+)""[)];", RegexOptions.Compiled);
            matches = regex.Matches(rst);

            foreach (Match match1 in matches)
            {
                if (msg.Length > 0) msg += "\n";
                msg += match1.Result("${proto}");
            }
            message = msg;
        }

    }
}
