/*
 * Drives a tax bureau's online filing web site over HTTP for one enterprise: it logs in, uploads
 * declaration and doubt-point zip files, confirms declarations, reads review feedback and upload
 * history into DataTables, downloads the doubt-point file, and adds, lists and removes invoice
 * inquiry records. Every upload, query and invoice operation starts by calling Login. Login either
 * posts the filing number and password to login.jsp or, when the address contains "norrotor", runs
 * a certificate handshake through ChinaTaxCrypt; both paths end by reading the enterprise type out
 * of a redirect script. That type then picks the scqy, wmqy or xgmqy page for the request that
 * follows. All requests share one WebSubmit whose cookie container carries the session from login
 * to the later call, and replies are parsed with regular expressions or JSON, with errors thrown
 * as exceptions and other text left in Message.
 */
namespace TaxRefundTools
{
		using System;
		using System.Text;
		using System.Text.RegularExpressions;
		using System.Data;
		using System.Net;
	using Belsadex.Common;
	using Belsadex.Tssb;
	using Newtonsoft.Json.Linq;
	using System.IO;
	using Belsadex.Service;
    /// <summary>
    /// 电子税务局访问。
    /// </summary>
    public class WssbServer
    {
        /// <summary>
        /// Text left for callers through Message. YsCheck_WM and DelFphd overwrite it with the
        /// joined alert texts of the last reply, and AddFphd sets it on success. It is never
        /// cleared between operations, so a call that does none of these leaves the previous value
        /// in place.
        /// </summary>
        private string message;
        private string address;
        /// <summary>
        /// Filing number and password, posted as the number and password fields of the form login;
        /// UserName also names the downloaded doubt-point file.
        /// </summary>
        private string userName;
        private string password;
        /// <summary>
        /// Password handed to ChinaTaxCrypt for every certificate call. The parameterless
        /// constructor leaves it null, so set it through CAPassword or the two-argument constructor
        /// before any certificate call or certificate login.
        /// </summary>
        private string capassword;
        /// <summary>
        /// The one HTTP helper behind every request. Each operation rewrites its URL, method,
        /// content type and parameter lists before submitting, so one instance must not run two
        /// operations at the same time. A request also inherits any setting the previous one left
        /// unchanged; the encoding, for instance, stays GB2312 after a certificate login restores
        /// it.
        /// </summary>
        WebSubmit submit;
        /// <summary>
        /// Holds the session cookies set during login. The same container is attached to submit in
        /// the constructor and again before each post, which is how a request made after Login is
        /// recognized as the logged-in enterprise.
        /// </summary>
        System.Net.CookieContainer cookieContainer;
        private Server serverobj;
        /// <summary>
        /// Sets the strings to empty and wires the cookie container into submit; pages are read and
        /// written as GB2312 unless a request changes the encoding.
        /// </summary>
        public WssbServer()
        {
            message = "";
            address = "";
            userName = "";
            password = "";
            submit = new Belsadex.Common.WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = System.Text.Encoding.GetEncoding("GB2312");
            serverobj = new Belsadex.Common.Server("");
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        public WssbServer(string address,string capassword) : this()
        {
            // The parameterless constructor runs first, so submit and the cookie container exist
            // before the address and certificate password are stored; UserName and Password stay
            // empty and must be set before a form login.
            this.address = address;
            this.capassword = capassword;
        }
        /// <summary>
        /// 申报系统地址。
        /// </summary>
        public string Address
        {
            // Changing the address between calls takes effect at the next operation, since every
            // operation rebuilds its URL from it after Login.
            get { return address; }
            set { address = value; }
        }
        /// <summary>
        /// 办税券号。
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        /// <summary>
        /// 办税券密码。
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>
        /// CA证书密码
        /// </summary>
        public string CAPassword
        {
            // Read afresh at each certificate call, so a change applies to the next one.
            get { return capassword; }
            set { capassword = value; }
        }
        /// <summary>
        /// 消息输出属性
        /// </summary>
        public string Message
        {
            // Read-only from outside; only this class writes the backing field.
            get { return message; }
        }
        /// <summary>
        /// 获取CA证书的纳税人信息
        /// </summary>
        /// <param name="nsrmc">纳税人名称</param>
        /// <param name="nsrsbh">纳税人识别号</param>
        public void GetNsrxx(out String nsrmc, out String nsrsbh)
        {
            // A new ChinaTaxCrypt is built from the current CAPassword on each call. The name and
            // identification number come back through the out parameters, and LoginNorroTor posts
            // the identification number to the server.
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            crypt.GetNsrxx(out nsrmc,out nsrsbh);
        }
        // 电子税务局取Client Hello
        public string GetClientHello()
        {
            // Builds the client hello from the certificate through a fresh ChinaTaxCrypt;
            // LoginNorroTor puts the returned text into the strClientHello query parameter as it
            // is.
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            return crypt.GetClientHello();
        }
        // 电子税务局取Client Auth
        public string GetClientAuth(string serverHello)
        {
            // Turns the server hello returned by serverHello.do into the client authentication
            // code that LoginNorroTor posts to serverAuth.do.
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            return crypt.GetClientAuth(serverHello);
        }
        // 电子税务局登录
        private QylxEnum LoginNorroTor()
        {
            // Certificate login runs four requests in a fixed order: GET serverHello.do with the
            // client hello, POST the JSON auth body to serverAuth.do, GET the access URL that
            // reply returns, then GET sso.jsp. Each step needs the output of the one before and
            // the cookies it left in cookieContainer, so none can be skipped or reordered.
            string nsrmc = "";
            string nsrsbh = "";
            // 获取CA证书中的纳税人信息
            GetNsrxx(out nsrmc, out nsrsbh);
            // 获取平台认证证书
            string pingTaiCaText = GetClientHello();
            submit.Parameters.Clear();
            submit.Method = "GET";
            // The handshake endpoints answer in JSON and are read as UTF-8; GB2312 is restored
            // before sso.jsp.
            submit.Encoding = System.Text.Encoding.UTF8;
            submit.ActionPageString = Address + "ZkxxPayWeb/skp/serverHello.do?strClientHello=" + pingTaiCaText;
            string requestString = submit.Submit();
            JObject response = JObject.Parse(requestString);
            // Any resultCode other than "000000" aborts the login, with the server's resultMsg as
            // the exception text.
            if (response["resultCode"].Value<string>() != "000000")
                throw new Exception(response["resultMsg"].Value<string>());
            // 平台返回的服务器随机数
            string serverRandom = response["resultMsg"].Value<string>();            
            // On success resultMsg carries the server random instead of a message, and resultObj
            // holds the server hello that GetClientAuth needs for the code posted next.
            string serverHello = response["resultObj"].Value<string>();
            // 计算客户端认证码
            string clientAuthCode = GetClientAuth(serverHello);
            // 发送客户端认证码
            JObject sendObj = new JObject();
            // The JSON body pairs the certificate's identification number with the computed code
            // and sends the server random back, tying this request to the hello exchange.
            sendObj["nsrsbh"] = nsrsbh;
            sendObj["clientAuthCode"] = clientAuthCode;
            sendObj["serverRandom"] = serverRandom;
            submit.Parameters.Clear();
            // The whole JSON text goes in as a single parameter with an empty name and is posted
            // with an application/json content type.
            submit.Parameters.Add(new Belsadex.Common.Parameter("", sendObj.ToString()));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = System.Text.Encoding.UTF8;
            submit.ActionPageString = Address + "ZkxxPayWeb/skp/serverAuth.do";
            requestString = submit.Submit();
            response = JObject.Parse(requestString);
            // The same resultCode rule applies to the auth step; on success resultObj is the URL
            // that completes the login.
            if (response["resultCode"].Value<string>() != "000000")
                throw new Exception(response["resultMsg"].Value<string>());
            // 平台返回登录URL
            string accessUrl = response["resultObj"].Value<string>();
            // The reply to the access URL is overwritten by the next request without being read.
            // What carries over is the cookies it sets in cookieContainer, which make the sso.jsp
            // request that follows a logged-in one.
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = accessUrl;
            requestString = submit.Submit();
            submit.ActionPageString = Address + "jck/jck/sso.jsp";
            // sso.jsp is read as GB2312 again, and the encoding stays so for every later request
            // on this instance.
            submit.Encoding = System.Text.Encoding.GetEncoding("GB2312");
            requestString = submit.Submit();
            // From here the reply is checked exactly as in the form login: the login-error alert
            // throws, and the redirect to information.jsp yields the enterprise type.
            Regex reg = new Regex("alert[(]\"网上申报登录的用户名或密码错误!\"[)];", RegexOptions.Compiled);
            Match match = reg.Match(requestString);
            if (match.Success)
                throw new Exception("网上申报登录的用户名或密码错误！");
            // The folder captured before /information.jsp names the enterprise type:
            // self.location="wmqy/information.jsp"; gives "wmqy" and so WMQY, compared
            // case-insensitively. Any other folder gives UNDEFINED, and a reply with no such
            // redirect is treated as a failed login.
            reg = new Regex("self.location=\"(?<proto>.+)/information.jsp\";", RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
            {
                string url = match.Result("${proto}");
                switch (url.ToLower())
                {
                    case "scqy":
                        return QylxEnum.SCQY;
                    case "wmqy":
                        return QylxEnum.WMQY;
                    case "xgmqy":
                        return QylxEnum.XGMQY;
                    default:
                        return QylxEnum.UNDEFINED;
                }
            }
            else
                throw new Exception("网上申报登录的用户名或密码错误！");
        }
        /// <summary>
        /// 登录到网上申报系统
        /// </summary>
        /// <returns>返回用户的企业类型</returns>
        private QylxEnum Login()
        {
            // 判断是不是在电子税务局登录，是的话访问电子税务局相关语句
            if (Address.ToLower().IndexOf("norrotor") >= 0)
                return LoginNorroTor();
            // The "norrotor" test above is case-insensitive through ToLower, so an address
            // containing "/NorroTor/" also takes the certificate path. Otherwise the filing number
            // and password are posted as a form to login.jsp.
            submit.ActionPageString = Address;
            if (submit.ActionPageString.EndsWith("/"))
                submit.ActionPageString += "jck/jck/login.jsp";
            else
                submit.ActionPageString += "/jck/jck/login.jsp";
            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            submit.Parameters.Add(new Belsadex.Common.Parameter("number", UserName));
            submit.Parameters.Add(new Belsadex.Common.Parameter("password", Password));
            submit.Method = "POST";
            // Redirects are off, so the reply is the page holding the alert or the self.location
            // script, not the page that script points to.
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            string requestString = submit.Submit();
            
            Regex reg = new Regex("alert[(]\"网上申报登录的用户名或密码错误!\"[)];",RegexOptions.Compiled);
            Match match = reg.Match(requestString);
            if (match.Success)
                throw new Exception("网上申报登录的用户名或密码错误！");
            // Each of the three folders maps to one QylxEnum value, and callers switch on it to
            // choose scqy, wmqy or xgmqy pages; none of those switches has a case for UNDEFINED.
            reg = new Regex("self.location=\"(?<proto>.+)/information.jsp\";",RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
            {
                string url = match.Result("${proto}");
                switch (url.ToLower())
                {
                    case "scqy":
                        return QylxEnum.SCQY;
                    case "wmqy":
                        return QylxEnum.WMQY;
                    case "xgmqy":
                        return QylxEnum.XGMQY;
                    default:
                        return QylxEnum.UNDEFINED;
                }
            }
            else
                throw new Exception("网上申报登录的用户名或密码错误！");
        }
        /// <summary>
        /// 校验返回的信息是否有错
        /// </summary>
        /// <param name="requestString"></param>
        private void YsCheck_WM(string requestString)
        {
            // Checks run in a fixed order. The session-timeout alert throws first. Next, if the
            // page carries the upload-error note, every blue cell of height 62 is joined with
            // newlines and thrown. Only when neither appears are all alert texts joined into
            // Message without throwing, e.g. alerts "A" and "B" give "A\nB", and a page with no
            // alert leaves Message empty.
            string msg = "";
            Regex reg = new Regex("alert[(]\"登陆超时，请重新登陆\"[)];", RegexOptions.Compiled);
            Match match = reg.Match(requestString);
            if (match.Success)
            {
                throw new Exception("登陆超时，请重新登陆");
            }
            reg = new Regex("请注意该错误可能是你无法成功上传文件的原因。", RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
            {
                // These cells hold the reasons given for the refused upload; ".+" is greedy and
                // stops at a line end, so two such cells on one line yield a single capture that
                // spans both.
                reg = new Regex("<TD align=\"center\" height=\"62\" class=\"font_blue\">(?<proto>.+)</TD>", RegexOptions.Compiled);
                MatchCollection items = reg.Matches(requestString);
                foreach (Match item in items)
                {
                    if (msg.Length > 0)
                        msg += "\n";
                    msg += item.Result("${proto}");
                }
                throw new Exception(msg);
            }
            reg = new Regex("alert[(]\"(?<proto>.+)\"[)]", RegexOptions.Compiled);
            MatchCollection matches = reg.Matches(requestString);
            foreach (Match item in matches)
            {
                if (msg.Length > 0)
                    msg += "\n";
                msg += item.Result("${proto}");
            }
            // This path returns normally even when the page raised alerts, so callers learn the
            // outcome from Message.
            message = msg;
        }
        /// <summary>
        /// 上传疑点文件至申报系统。
        /// </summary>
        /// <param name="cpcode">疑点文件的cpcode</param>
        /// <param name="fileName">疑点文件名称，包括路径</param>
        public void UploadYs(string cpcode, string fileName,bool isTSZC)
        {
            // After Login the enterprise type picks the sbtj_ysfile.jsp folder and the mode field:
            // ts or sc for SCQY depending on isTSZC, wm for WMQY, xgm for XGMQY. Each of the three
            // cases also sends NfFlags=2 and file1_want as cpcode plus ".zip", e.g. cpcode "A01"
            // gives "A01.zip".
            string requestString = "";
            QylxEnum qylx = Login();
            submit.ActionPageString = Address;
            // Both parameter lists are cleared because submit still holds the login fields.
            submit.Parameters.Clear();
            submit.FileParameters.Clear();
                switch (qylx)
                {
                    case QylxEnum.SCQY:
                        if (submit.ActionPageString.EndsWith("/"))
                            submit.ActionPageString += "jck/jck/scqy/sbtj_ysfile.jsp";
                        else
                            submit.ActionPageString += "/jck/jck/scqy/sbtj_ysfile.jsp";
                        submit.Parameters.Add(new Belsadex.Common.Parameter("NfFlags", "2"));
                        if (isTSZC)
                            submit.Parameters.Add(new Belsadex.Common.Parameter("mode", "ts"));
                        else
                            submit.Parameters.Add(new Belsadex.Common.Parameter("mode", "sc"));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("file1_want", cpcode + ".zip"));
                        break;
                    case QylxEnum.WMQY:
                        if (submit.ActionPageString.EndsWith("/"))
                            submit.ActionPageString += "jck/jck/wmqy/sbtj_ysfile.jsp";
                        else
                            submit.ActionPageString += "/jck/jck/wmqy/sbtj_ysfile.jsp";
                        submit.Parameters.Add(new Belsadex.Common.Parameter("NfFlags", "2"));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("mode", "wm"));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("file1_want", cpcode + ".zip"));
                        break;
                    case QylxEnum.XGMQY:
                        if (submit.ActionPageString.EndsWith("/"))
                            submit.ActionPageString += "jck/jck/xgmqy/sbtj_ysfile.jsp";
                        else
                            submit.ActionPageString += "/jck/jck/xgmqy/sbtj_ysfile.jsp";
                        submit.Parameters.Add(new Belsadex.Common.Parameter("NfFlags", "2"));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("mode", "xgm"));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("file1_want", cpcode + ".zip"));
                        break;
                }
                // The file goes in file1. The reply is then checked by YsCheck_WM, which throws on
                // a timeout or an upload error and otherwise leaves any alert text in Message.
                submit.FileParameters.Add(new Belsadex.Common.Parameter("file1", fileName));
                submit.Method = "POST";
                submit.AllowAutoRedirect = false;
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/x-www-form-urlencoded";
                requestString = submit.Submit();
                YsCheck_WM(requestString);
        }
        /// <summary>
        /// 上传外贸企业申报文件至申报系统。
        /// </summary>
        /// <param name="cpcode">申报文件的cpcode</param>
        /// <param name="sb_ym">申报月份</param>
        /// <param name="sb_pc">申报批次</param>
        /// <param name="fileName">压缩文件路径</param>
        public void UploadZssb_WM(string cpcode, string sb_ym, string sb_pc, string fileName)
        {
            string requestString = "";
            Regex reg;
            Match match;
            QylxEnum qylx = Login();
            // Only a WMQY login may use this upload; any other type throws before a request is
            // sent, so the file never reaches another type's page.
            if (qylx != QylxEnum.WMQY)//压根没准备其他匹配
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
            // The form page is fetched first so its current defaults can be copied: the checked
            // SQBZ radio value and the one-character hidden qylx field. The GET goes out with
            // empty parameter lists, and the scraped values are added afterwards as fields of the
            // POST.
            requestString = submit.Submit();
            reg = new Regex("<input type=\"radio\" value=\"(?<proto>.+)\" checked name=\"SQBZ\">", RegexOptions.Compiled);
            match = reg.Match(requestString);
            // When the page lacks either field, fixed fallbacks are sent instead: SQBZ "11" and
            // qylx "C".
            if (match.Success)
                submit.Parameters.Add(new Belsadex.Common.Parameter("SQBZ", match.Result("${proto}")));
            else
                submit.Parameters.Add(new Belsadex.Common.Parameter("SQBZ", "11"));
            reg = new Regex("<input type=\"hidden\" name=\"qylx\" value=\"(?<proto>.{1})\">", RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
                submit.Parameters.Add(new Belsadex.Common.Parameter("qylx", match.Result("${proto}")));
            else
                submit.Parameters.Add(new Belsadex.Common.Parameter("qylx", "C"));
            // Month and batch are passed on as given, and the expected zip name is cpcode plus
            // ".zip".
            submit.Parameters.Add(new Belsadex.Common.Parameter("SBYF", sb_ym));
            submit.Parameters.Add(new Belsadex.Common.Parameter("SBPC", sb_pc));
            submit.Parameters.Add(new Belsadex.Common.Parameter("file1_want", cpcode + ".zip"));
            // Address is applied again because ActionPageString still points at the form page; the
            // post goes to sbtj_sbfile.jsp.
            submit.ActionPageString = Address;
            if (submit.ActionPageString.EndsWith("/"))
                submit.ActionPageString += "jck/jck/wmqy/sbtj_sbfile.jsp";
            else
                submit.ActionPageString += "/jck/jck/wmqy/sbtj_sbfile.jsp";
            submit.FileParameters.Add(new Belsadex.Common.Parameter("file1", fileName));   
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            YsCheck_WM(requestString);
        }
        /// <summary>
        /// 上传生产企业申报文件至申报系统。
        /// </summary>
        /// <param name="cpcode">申报文件的cpcode</param>
        /// <param name="sb_ym">申报月份</param>
        /// <param name="fileName">压缩文件路径</param>
        /// <param name="isCD">是否采用的重申报</param>
        public void UploadZssb_SC(string cpcode, string sb_ym, string fileName,bool isCD)
        {
            string requestString = "";
            Regex reg;
            Match match;
            QylxEnum qylx = Login();
            // Only an SCQY login passes; other types throw before any request.
            if (qylx != QylxEnum.SCQY)//压根没准备其他匹配
            {
                throw new Exception("上传企业类型与网上申报系统企业类型不一致。");
            }
            submit.ActionPageString = Address;
            submit.Method = "GET";
            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            // isCD switches both the form page and the submit page to their cdfile versions, so
            // the defaults scraped below always come from the same form family the file is posted
            // to.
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
            requestString = submit.Submit();
            reg = new Regex("<input type=\"radio\" value=\"(?<proto>.+)\" checked name=\"SQBZ\">", RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
                submit.Parameters.Add(new Belsadex.Common.Parameter("SQBZ", match.Result("${proto}")));
            else
                submit.Parameters.Add(new Belsadex.Common.Parameter("SQBZ", "11"));
            reg = new Regex("<input type=\"hidden\" name=\"qylx\" value=\"(?<proto>.{1})\">", RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
                submit.Parameters.Add(new Belsadex.Common.Parameter("qylx", match.Result("${proto}")));
            else
                submit.Parameters.Add(new Belsadex.Common.Parameter("qylx", "C"));
            submit.Parameters.Add(new Belsadex.Common.Parameter("SBYF", sb_ym));
            // No batch field is sent here, and the expected zip name takes a "_mdtmx.zip" suffix,
            // e.g. cpcode "A01" gives "A01_mdtmx.zip".
            submit.Parameters.Add(new Belsadex.Common.Parameter("file1_want", cpcode+"_mdtmx.zip"));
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
            submit.FileParameters.Add(new Belsadex.Common.Parameter("file1", fileName));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            YsCheck_WM(requestString);
        }
        /// <summary>
        /// 上传申报数据至申报系统
        /// </summary>
        /// <param name="cpcode">申报文件的cpcode</param>
        /// <param name="sb_ym">申报月份</param>
        /// <param name="sb_pc">申报批次</param>
        /// <param name="ywcode">申报文件的业务代码</param>
        /// <param name="fileName">压缩文件路径</param>
        public void UploadZssb_TSZC(string cpcode, string sb_ym, string sb_pc,string fileName, string ywcode)
        {
            string requestString = "";
            QylxEnum qylx = Login();
            // Also limited to SCQY logins.
            if (qylx != QylxEnum.SCQY)//压根没准备其他匹配
            {
                throw new Exception("上传企业类型与网上申报系统企业类型不一致。");
            }
            // No form page is fetched on this path: ywcode is sent directly as SQBZ, together with
            // month, batch and the expected zip name, and the post goes to sbtj_sbfile_ts.jsp.
            submit.Parameters.Add(new Belsadex.Common.Parameter("SQBZ", ywcode));
            submit.Parameters.Add(new Belsadex.Common.Parameter("SBYF", sb_ym));
            submit.Parameters.Add(new Belsadex.Common.Parameter("SBPC", sb_pc));
            submit.Parameters.Add(new Belsadex.Common.Parameter("file1_want", cpcode + ".zip"));
            submit.ActionPageString = Address;
            if (submit.ActionPageString.EndsWith("/"))
                submit.ActionPageString += "jck/jck/scqy/sbtj_sbfile_ts.jsp";
            else
                submit.ActionPageString += "/jck/jck/scqy/sbtj_sbfile_ts.jsp";
            submit.FileParameters.Add(new Belsadex.Common.Parameter("file1", fileName));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            // The reply goes through the same YsCheck_WM checks as the other uploads.
            YsCheck_WM(requestString);
        }
        /// <summary>
        /// 网上申报申报系统申报数据相关性校验及确认。
        /// </summary>
        /// <param name="cpcode">疑点文件的cpcode</param>
        /// <param name="sb_ym">申报年月</param>
        /// <param name="sb_pc">申报批次</param>
        public void ZssbQr(string cpcode, string sb_ym, string sb_pc)
        {
            string requestString = "";
            // Confirmation goes to one endpoint for all enterprise types; only the type field
            // differs. For SCQY a non-empty sb_pc selects "tszc" and an empty one "scqy", and sbym
            // and sbpc are sent in both cases, the batch possibly empty.
            QylxEnum qylx = Login();
            submit.ActionPageString = Address;
            if (submit.ActionPageString.EndsWith("/"))
                submit.ActionPageString += "jck/jck/ajax/tj_sbqr.jsp";
            else
                submit.ActionPageString += "/jck/jck/ajax/tj_sbqr.jsp";
            // Cleared after the URL is chosen so the login fields do not go along with the
            // confirmation.
            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            switch (qylx)
            {
                case QylxEnum.SCQY:
                    if(sb_pc!="")
                    {
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sbym", sb_ym));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sbpc", sb_pc));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("type", "tszc"));
                    }
                    else
                    {
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sbym", sb_ym));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sbpc", sb_pc));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("type", "scqy"));
                    }
                    break;
                case QylxEnum.WMQY:
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sbym", sb_ym));
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sbpc", sb_pc));
                    submit.Parameters.Add(new Belsadex.Common.Parameter("type", "wmqy"));
                    break;
                case QylxEnum.XGMQY:
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sbym", sb_ym));
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sbpc", sb_pc));
                    submit.Parameters.Add(new Belsadex.Common.Parameter("type", "xgmqy"));
                    break;
            }
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            // A reply that is exactly a space, CRLF, "{ }" and a newline counts as success, as
            // does any reply containing the confirmation-success text. Anything else is parsed as
            // JSON and its msg field becomes the exception text, so a reply that is neither JSON
            // nor one of those two forms makes the parse or the JObject cast throw instead.
            if (requestString != " \r\n{ }\n")
            {
                if (requestString.IndexOf("确认成功") < 0)
                {
                    JObject obj = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(requestString);
                    throw new Exception(obj.Value<string>("msg"));
                }
            }
        }
        /// <summary>
        /// 获取网上审报审核反馈信息。
        /// </summary>
        /// <param name="cpcode">疑点文件的cpcode</param>
        /// <param name="sb_ym">申报年月</param>
        /// <param name="sb_pc">申报批次</param>
        /// <returns>系统反馈信息</returns>
        public DataTable GetZssbShyd(string cpcode, string sb_ym, string sb_pc)
        {
            string requestString = "";
            // sb_ym must be at least six characters in yyyyMM form, because year and month are cut
            // from it by position: "201411" gives sssq_y "2014" and sssq_m "11", and a shorter
            // value makes Substring throw.
            QylxEnum qylx = Login();
            submit.ActionPageString = Address;
            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            switch (qylx)
            {
                case QylxEnum.SCQY:
                    // For SCQY the slash is added once up front. A non-empty sb_pc selects
                    // sbtj_sbqr_tszc.jsp and also sends the batch, while an empty one uses
                    // sbtj_sbqr.jsp with year and month only. WMQY always sends the batch and
                    // XGMQY never does.
                    if (!submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "/";
                    if (sb_pc != "")
                    {
                        submit.ActionPageString += "jck/jck/scqy/sbtj_sbqr_tszc.jsp";
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sssq_y", sb_ym.Substring(0, 4)));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sssq_m", sb_ym.Substring(4, 2)));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sbpc", sb_pc));
                    }
                    else
                    {
                        submit.ActionPageString += "jck/jck/scqy/sbtj_sbqr.jsp";
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sssq_y", sb_ym.Substring(0, 4)));
                        submit.Parameters.Add(new Belsadex.Common.Parameter("sssq_m", sb_ym.Substring(4, 2)));
                    }
                    break;
                case QylxEnum.WMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/wmqy/sbtj_sbqr.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/wmqy/sbtj_sbqr.jsp";
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sssq_y", sb_ym.Substring(0, 4)));
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sssq_m", sb_ym.Substring(4, 2)));
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sbpc", sb_pc));
                    break;
                case QylxEnum.XGMQY:
                    if (submit.ActionPageString.EndsWith("/"))
                        submit.ActionPageString += "jck/jck/xgmqy/sbtj_sbqr.jsp";
                    else
                        submit.ActionPageString += "/jck/jck/xgmqy/sbtj_sbqr.jsp";
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sssq_y", sb_ym.Substring(0, 4)));
                    submit.Parameters.Add(new Belsadex.Common.Parameter("sssq_m", sb_ym.Substring(4, 2)));
                    break;
            }
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            // A page containing the f_qr() confirm link counts as a finished review whether or not
            // it lists doubt points, and only then is a table returned; it has no rows when no
            // cells are found.
            DataTable dt = CreateZssbShyd();
            if (requestString.IndexOf("javascript:f_qr()") >= 0)//2014.11，所产申报无疑点页面亦有【确认】
            {
                // Cells are matched case-insensitively and read nine per row in page order. The
                // count must be a multiple of nine or no row is added at all: 27 cells give three
                // rows, 28 give an empty table.
                Regex reg = new Regex("<TD align=\"center\" bgcolor=\"#FFFFFF\" class=\"font_blue\">(?<proto>.*)</TD>",RegexOptions.IgnoreCase);
                MatchCollection items = reg.Matches(requestString);
                if (items.Count % 9 == 0)
                {
                    int i = 0;
                    string[] value = new string[9];
                    foreach (Match item in items)
                    {
                        // i runs from 1 to 9 and is reset after each full row, so the one value
                        // array is reused for every row.
                        i++;
                        value[i - 1] = item.Result("${proto}");
                        if (i == 9)
                        {
                            DataRow rw = dt.NewRow();
                            rw["err_obj"] = value[0];
                            rw["ldlp_no"] = value[1];
                            rw["dpcode"] = value[2];
                            rw["sb_no"] = value[3];
                            rw["ydcode"] = value[4];
                            rw["err_lev"] = value[5];
                            rw["err_msg"] = value[6];
                            rw["sb_flag"] = value[7];
                            rw["err_content"] = value[8];
                            dt.Rows.Add(rw);
                            i = 0;
                        }
                    }
                }
            }
            else
            {
                // Without the confirm link the method always throws. A review still in progress
                // reports the last blue cell on the page; otherwise the last alert text is used; a
                // page with neither gives a generic query-error message.
                if (requestString.IndexOf("您本次申报审核尚未完成，请等待完成后再进行申报确认") >= 0)
                {
                    Regex reg = new Regex("<td align=\"center\" bgcolor=\"#FFFFFF\" class=\"font_blue\">(?<proto>.*)</td>",RegexOptions.IgnoreCase);
                    MatchCollection items = reg.Matches(requestString);
                    if(items.Count>0)
                        throw new Exception(items[items.Count - 1].Result("${proto}"));
                    throw new Exception("数据查询出错！");
                }
                Regex reg51 = new Regex("alert[(]\"(?<proto>.+)\"[)]",RegexOptions.Compiled);
                MatchCollection matches = reg51.Matches(requestString);
                if (matches.Count > 0)
                    throw new Exception(matches[matches.Count - 1].Result("${proto}"));
                throw new Exception("数据查询出错！");
            }
            return dt;
        }
        /// <summary>
        /// 创建网上申报审核反馈的数据结构
        /// </summary>
        /// <returns></returns>
        private DataTable CreateZssbShyd()
        {
            // Every column is a string, so scraped cell text is stored unchanged; the table is
            // named "fshyd" and returned with no rows, in the column order GetZssbShyd fills.
            DataTable dt = new DataTable();
            dt.Columns.Add("err_obj",typeof(String));
            dt.Columns.Add("ldlp_no", typeof(String));
            dt.Columns.Add("dpcode", typeof(String));
            dt.Columns.Add("sb_no", typeof(String));
            dt.Columns.Add("ydcode", typeof(String));
            dt.Columns.Add("err_lev", typeof(String));
            dt.Columns.Add("err_msg", typeof(String));
            dt.Columns.Add("sb_flag", typeof(String));
            dt.Columns.Add("err_content", typeof(String));
            dt.TableName = "fshyd";
            dt.AcceptChanges();
            return dt;    
        }
        /// <summary>
        /// 创建用于承接疑点文件上传和受检信息表的数据结构
        /// </summary>
        /// <returns></returns>
        private DataTable CreateYsInfo()
        {
            // upload_date is the only column that is not a string; GetYsInfo leaves it DBNull when
            // the page shows no date.
            DataTable dt = new DataTable();
            dt.Columns.Add("sb_no", typeof(String));
            dt.Columns.Add("cpcode", typeof(String));
            dt.Columns.Add("sb_ym", typeof(String));
            dt.Columns.Add("sb_pc", typeof(String));
            dt.Columns.Add("upload_date", typeof(DateTime));
            dt.Columns.Add("status", typeof(String));
            dt.Columns.Add("msg", typeof(String));
            dt.AcceptChanges();
            return dt;    
        }
        /// <summary>
        /// 查询申报文件上传记录（包括生产企业、外贸企业、集采企业）
        /// </summary>
        /// <param name="startDate">查询起始日期</param>
        /// <param name="endDate">查询截止日期</param>
        /// <returns></returns>
        public DataTable GetYsInfo(DateTime startDate,DateTime endDate)
        {
            string requestString = "";
            Regex reg;
            Match match;
            MatchCollection items;
            // The history page for the logged-in type is chosen below, and the range is posted as
            // sssq and sssz, each formatted yyyy-MM-dd.
            QylxEnum qylx = Login();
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
            submit.Parameters.Add(new Belsadex.Common.Parameter("sssq", startDate.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("sssz", endDate.ToString("yyyy-MM-dd")));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            DataTable dt = CreateYsInfo();
            // The first alert on the page, if there is one, is thrown as the error; only pages
            // without an alert are scanned for table cells.
            reg = new Regex("alert[(]\"(?<proto>.+)\"[)]",RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
            {
                throw new Exception(match.Result("${proto}"));
            }
            // This pattern is case-sensitive and expects lowercase td tags, unlike the
            // case-insensitive one in GetZssbShyd.
            reg = new Regex("<td align=\"center\" bgcolor=\"#FFFFFF\" class=\"font_blue\">(?<proto>.*)</td>",RegexOptions.Compiled);
            items = reg.Matches(requestString);
            if (items.Count > 0)
            {
                int i;
                string[] value;
                // Two layouts are accepted by cell count: seven cells per row, or six when the
                // batch column is absent. Seven is tried first, so a count divisible by both, such
                // as 42, is read as six rows of seven. A count matching neither, such as 20,
                // returns an empty table.
                if (items.Count % 7 == 0)
                {
                    i = 0;
                    value = new string[7];
                    foreach (Match item in items)
                    {
                        i++;
                        value[i - 1] = item.Result("${proto}");
                        if (i == 7)
                        {
                            DataRow rw = dt.NewRow();
                            rw["sb_no"] = value[0];
                            rw["cpcode"] = value[1];
                            rw["sb_ym"] = value[2];
                            rw["sb_pc"] = value[3];
                            // A blank upload date leaves upload_date as DBNull, in both the
                            // 7-column layout and the 6-column branch below.
                            if(value[4].Trim()!="")
                                rw["upload_date"] = DateTime.Parse(value[4]);
                            rw["status"] = value[5];
                            rw["msg"] = value[6];
                            dt.Rows.Add(rw);
                            i = 0;
                        }
                    }
                }
                else
                {
                    if (items.Count % 6 == 0)
                    {
                        i = 0;
                        value = new string[7];
                        foreach (Match item in items)
                        {
                            i++;
                            value[i - 1] = item.Result("${proto}");
                            if (i == 6)
                            {
                                // The six cells are shifted right by one to fit the seven-column
                                // order with an empty batch: cells a to f become sb_no=a,
                                // cpcode=b, sb_ym=c, sb_pc="", upload_date=d, status=e, msg=f.
                                value[6] = value[5];
                                value[5] = value[4];
                                value[4] = value[3];
                                value[3] = ""; 
                                DataRow rw = dt.NewRow();
                                rw["sb_no"] = value[0];
                                rw["cpcode"] = value[1];
                                rw["sb_ym"] = value[2];
                                rw["sb_pc"] = value[3];
                                if(value[4].Trim()!="")
                                    rw["upload_date"] = DateTime.Parse(value[4]);
                                rw["status"] = value[5];
                                rw["msg"] = value[6];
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
        /// 下载疑点文件
        /// </summary>
        /// <param name="path">无疑点文件存放路径</param>
        /// <returns>无疑点文件名，移至指定路径</returns>
        public string DownloadYdFile(string path)
        {
            string requestString = "";
            Regex reg;
            Match match;
            // The listing page for the logged-in type is fetched with GET and no parameters.
            QylxEnum qylx = Login();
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
            requestString = submit.Submit();
            // A page with the no-doubt-point-file text, or one without an a04-class link, throws
            // the same message, so the method only returns after a download has been made.
            reg = new Regex("无疑点文件！",RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
                throw new Exception("无疑点文件！");
            // The href of the first a04 link is taken as the file's URL and handed to WebClient
            // unchanged.
            reg = new Regex("<a href=\"(?<proto>.+)\" class=\"a04\">",RegexOptions.Compiled);
            match = reg.Match(requestString);
            string fileName = "";
            if (match.Success)
                fileName = match.Result("${proto}");
            if (fileName.Trim() == "")
                throw new Exception("无疑点文件！");
            // The new WebClient carries none of the cookies in cookieContainer, so the download
            // runs outside the logged-in session.
            WebClient ftp = new WebClient();
            string localite = "";
            // CreateDirectory also creates any missing parent folders.
            while (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // The local name depends only on the filing number: path "D:\yd" and UserName "123"
            // give "D:\yd\123YS.zip", so every download for the same user and folder uses that one
            // name.
            if (path.EndsWith("\\"))
                localite = path + this.UserName + "YS.zip";
            else
                localite = path + "\\" + this.UserName + "YS.zip";
            // DownloadFile blocks until the file is written and throws if the download fails, so
            // the returned path names a finished file.
            ftp.DownloadFile(fileName, localite);
            return localite;
        }
        /// <summary>
        /// 建立发票函调结果的数据结构
        /// </summary>
        /// <returns></returns>
        public DataTable CreateFphdTable()
        {
            // Twenty columns. GetAllFphd fills only ghqymc, ghnsrsbh, kpdate, zyfp_no, cmname,
            // amt, se, hh_date and status, while AddFphd reads every column except hh_date and
            // status.
            DataTable dt = new DataTable();
            dt.Columns.Add("swjgmc",typeof(String));
            dt.Columns.Add("ghqymc", typeof(String));
            dt.Columns.Add("ghnsrsbh", typeof(String));
            dt.Columns.Add("kpdate", typeof(DateTime));
            dt.Columns.Add("zyfp_no", typeof(String));
            dt.Columns.Add("cmcode", typeof(String));
            dt.Columns.Add("cmname", typeof(String));
            dt.Columns.Add("cmunit", typeof(String));
            dt.Columns.Add("qnt", typeof(double));
            dt.Columns.Add("dj", typeof(double));
            dt.Columns.Add("amt", typeof(double));
            dt.Columns.Add("zsl", typeof(double));
            dt.Columns.Add("se", typeof(double));
            dt.Columns.Add("tsl", typeof(double));
            dt.Columns.Add("ts_amt", typeof(double));
            dt.Columns.Add("bgd_no", typeof(String));
            dt.Columns.Add("lj_date", typeof(DateTime));
            dt.Columns.Add("fhyy", typeof(String));
            dt.Columns.Add("hh_date",typeof(DateTime));
            dt.Columns.Add("status", typeof(String));
            dt.AcceptChanges();
            return dt;
        }
        /// <summary>
        /// 获取所有发票函调结果
        /// </summary>
        /// <param name="zyfp_no">增值税专用发票号码</param>
        /// <param name="ghnsrsbh">供货纳税人纳税人识别号</param>
        /// <returns></returns>
        public DataTable GetAllFphd(String zyfp_no, String ghnsrsbh)
        {
            string requestString = "";
            Regex reg;
            Match match;
            MatchCollection matches;
            QylxEnum qylx = Login();
            submit.ActionPageString = Address;
            // Invoice inquiry pages exist only under wmqy; SCQY and XGMQY logins throw before any
            // request is sent.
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
            // Invoice number and supplier identification number are posted as given, as the jhpzhm
            // and ghnsrsbh filters.
            submit.Parameters.Add(new Belsadex.Common.Parameter("jhpzhm", zyfp_no));
            submit.Parameters.Add(new Belsadex.Common.Parameter("ghnsrsbh", ghnsrsbh));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            DataTable dt = CreateFphdTable();
            // The error reply is recognized only with this exact whitespace between the alert and
            // the redirect back to sb_fpht_cxdy.jsp; its alert text is thrown.
            reg = new Regex("alert[(]\"(?<proto>.+)\"[)];\r\n\t  self.location=\"sb_fpht_cxdy.jsp\";",RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
            {
                throw new Exception(match.Result("${proto}"));
            }
            // Each capture runs from the opening cell tag to the end of that line, not to a
            // closing tag, and the match is case-sensitive on TD. Nine captures make one row; a
            // count that is not a multiple of nine yields an empty table.
            reg = new Regex("<TD align=\"center\" bgcolor=\"#FFFFFF\" class=\"font_blue\">(?<proto>[^\n\r]*)",RegexOptions.Compiled);
            matches = reg.Matches(requestString);
            if (matches.Count > 0)
            {
                int i;
                String[] value;
                if (matches.Count % 9 == 0)
                {
                    i = 0;
                    value = new String[9];
                    foreach (Match item in matches)
                    {
                        i++;
                        value[i - 1] = item.Result("${proto}");
                        if (i == 9)
                        {
                            DataRow rw = dt.NewRow();
                            rw["ghqymc"] = value[0];
                            rw["ghnsrsbh"] = value[1];
                            rw["kpdate"] = DateTime.ParseExact(value[2], "yyyy-MM-dd", null);
                            rw["zyfp_no"] = value[3];
                            rw["cmname"] = value[4];
                            rw["amt"] = Convert.ToDouble(value[5]);
                            rw["se"] = Convert.ToDouble(value[6]);
                            if(value[7].Trim()=="")
                                rw["hh_date"]=DBNull.Value;
                            else
                                rw["hh_date"]=Convert.ToDateTime(value[7]);
                            // A last cell holding the jhpzhm radio input is not status text, so
                            // status is stored empty; otherwise the cell text is kept as is.
                            if (value[8].IndexOf("<input type=radio name=jhpzhm value=") >= 0)
                                rw["status"] = "";
                            else
                                rw["status"] = value[8];
                            dt.Rows.Add(rw);
                            i = 0;
                        }
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// 添加发票函调结果
        /// </summary>
        /// <param name="rw"></param>
        public void AddFphd(DataRow rw)
        {
            string requestString = "";
            Regex reg;
            Match match;
            MatchCollection matches;
            QylxEnum qylx = Login();
            submit.ActionPageString = Address;
            // Also wmqy only; SCQY and XGMQY throw before posting.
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
            // Every field is read straight from rw, so all eighteen columns other than hh_date and
            // status must hold values. A DBNull in a string column fails the cast, and in a date
            // or number column it fails the Convert call.
            submit.Parameters.Clear();
            submit.FileParameters.Clear();
            submit.Parameters.Add(new Belsadex.Common.Parameter("BZ", "1"));
            submit.Parameters.Add(new Belsadex.Common.Parameter("zsjg_mc", (String)rw["swjgmc"]));
            submit.Parameters.Add(new Belsadex.Common.Parameter("ghnsrmc", (String)rw["ghqymc"]));
            submit.Parameters.Add(new Belsadex.Common.Parameter("ghnsrsbh", (String)rw["ghnsrsbh"]));
            submit.Parameters.Add(new Belsadex.Common.Parameter("ghrq", Convert.ToDateTime(rw["kpdate"]).ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("jhpzhm", (String)rw["zyfp_no"]));
            submit.Parameters.Add(new Belsadex.Common.Parameter("spmc", (String)rw["cmname"]));
            submit.Parameters.Add(new Belsadex.Common.Parameter("jldw", (String)rw["cmunit"]));
            // Amounts, rates and tax go out with two decimals, quantity and unit price with six,
            // e.g. amt 1234.5 gives "1234.50" and qnt 3 gives "3.000000"; ToString formats with
            // the current culture.
            submit.Parameters.Add(new Belsadex.Common.Parameter("je", Convert.ToDouble(rw["amt"]).ToString("0.00")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("sl", Convert.ToDouble(rw["qnt"]).ToString("0.000000")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("sysl", Convert.ToDouble(rw["zsl"]).ToString("0.00")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("se", Convert.ToDouble(rw["se"]).ToString("0.00")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("dj", Convert.ToDouble(rw["dj"]).ToString("0.000000")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("spdm", (String)rw["cmcode"]));
            submit.Parameters.Add(new Belsadex.Common.Parameter("tsl", Convert.ToDouble(rw["tsl"]).ToString("0.00")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("ktse", Convert.ToDouble(rw["ts_amt"]).ToString("0.00")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("bgd_no", (String)rw["bgd_no"]));
            submit.Parameters.Add(new Belsadex.Common.Parameter("ljdate", Convert.ToDateTime(rw["lj_date"]).ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Belsadex.Common.Parameter("fhyy", (String)rw["fhyy"]));
            // lrsj is stamped with the local time of the call rather than taken from rw.
            submit.Parameters.Add(new Belsadex.Common.Parameter("lrsj", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            // Success is recognized only by this exact alert, and then Message is set. Any other
            // reply throws with all of its alert texts joined by newlines, which is an empty
            // message when the page has no alert.
            reg = new Regex("alert[(]\"添加发票函调信息成功！！\"[)];",RegexOptions.Compiled);
            match = reg.Match(requestString);
            if (match.Success)
            {
                message = "发票函调信息添加成功！";
            }
            else
            {
                String errMsg = "";
                reg = new Regex("alert[(]\"(?<proto>.+)\"[)];",RegexOptions.Compiled);
                matches = reg.Matches(requestString);
                foreach (Match item in matches)
                {
                    if(errMsg.Length>0)
                        errMsg+= "\n";
                    errMsg+=item.Result("${proto}");
                }
                throw new Exception(errMsg);
            }

        }
        /// <summary>
        /// 删除发票信息。
        /// </summary>
        /// <param name="zyfp_no"></param>
        public void DelFphd(string zyfp_no)
        {
            string requestString = "";
            Regex reg;
            MatchCollection matches;
            QylxEnum qylx = Login();
            submit.ActionPageString = Address;
            // wmqy only as well; the other types throw before posting.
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
            // Only the invoice number is posted to sbtj_fpht_zf.jsp. The reply is not judged: all
            // its alert texts go into Message and the method returns normally, so callers learn
            // the outcome from Message.
            submit.Parameters.Add(new Belsadex.Common.Parameter("jhpzhm", zyfp_no));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            requestString = submit.Submit();
            string errMsg = "";
            reg = new Regex("alert[(]\"(?<proto>.+)\"[)];",RegexOptions.Compiled);
            matches = reg.Matches(requestString);
            foreach (Match item in matches)
            {
                if(errMsg.Length>0)
                    errMsg+= "\n";
                errMsg+=item.Result("${proto}");
            }
            message = errMsg;
        }
        /// <summary>
        /// 创建原增值税专用发票数据
        /// </summary>
        /// <returns></returns>
        public DataTable CreateZssbdTable()
        {
            // Same twenty column names, types and order as CreateFphdTable, so the two schemas
            // line up column by column; no method in this class fills it.
            DataTable dt = new DataTable();
            dt.Columns.Add("swjgmc", typeof(String));
            dt.Columns.Add("ghqymc", typeof(String));
            dt.Columns.Add("ghnsrsbh", typeof(String));
            dt.Columns.Add("kpdate", typeof(DateTime));
            dt.Columns.Add("zyfp_no", typeof(String));
            dt.Columns.Add("cmcode", typeof(String));
            dt.Columns.Add("cmname", typeof(String));
            dt.Columns.Add("cmunit", typeof(String));
            dt.Columns.Add("qnt", typeof(double));
            dt.Columns.Add("dj", typeof(double));
            dt.Columns.Add("amt", typeof(double));
            dt.Columns.Add("zsl", typeof(double));
            dt.Columns.Add("se", typeof(double));
            dt.Columns.Add("tsl", typeof(double));
            dt.Columns.Add("ts_amt", typeof(double));
            dt.Columns.Add("bgd_no", typeof(String));
            dt.Columns.Add("lj_date", typeof(DateTime));
            dt.Columns.Add("fhyy", typeof(String));
            dt.Columns.Add("hh_date", typeof(DateTime));
            dt.Columns.Add("status", typeof(String));
            dt.AcceptChanges();
            return dt;
        }
    }
}
