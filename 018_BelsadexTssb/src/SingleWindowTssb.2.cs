/*
 * Runs a logged-in HTTP session against the customs single-window portals. Login first logs in
 * through a ChinaPortService and reuses its WebSubmit and cookies. It then reads the enterprise's
 * registration, which sets the enterprise type and name. After that, public methods query export
 * declarations, download release-notice PDFs, and create, delete or list business numbers on the
 * tax-refund site. Every request goes through one shared WebSubmit whose URL, method, content
 * type, parameters and headers are set before each call; anything not reset carries over to the
 * next request. Login must come first, because the enterprise type it sets chooses between the
 * txrpq and txrnq path prefixes. GetHwsbDecSeqNo stores an encryptString that GetHwsbBgdData reads
 * later, so those two calls depend on order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Belsadex.Common;
using System.Data;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Web;
using JalteRel.API;
using System.Runtime.InteropServices;
namespace Belsadex.Tssb
{
    public class SingleWindowTssb
    {
        /// <summary>
        /// Shared request object used by every method; InitIdentity may swap it for the one owned
        /// by a newly created ChinaPortService.
        /// </summary>
        WebSubmit submit;
        /// <summary>
        /// Cookie store holding the portal session; each request method assigns it back onto submit
        /// so all calls share one login.
        /// </summary>
        CookieContainer cookieContainer;
        string address;
        string password;
        /// <summary>
        /// Fallback base address used when a constructor receives an empty address.
        /// </summary>
        string DefaultUrl = "https://www.singlewindow.zj.cn/";
        /// <summary>
        /// Base for the tax-refund site; methods append either a txrpq/ or a txrnq/ path depending
        /// on the enterprise type.
        /// </summary>
        string TssbDefaultUrl = "https://app.singlewindow.cn/";
        string actionPage = "";
        string icCard = "";
        string certNo = "";
        string signData = "";
        string random = "";
        string serverDate = "";
        string userPin = "";
        string lt = "";
        string execution = "";
        string swLoginFlag = "swCard";
        string lpid = "P11";
        /// <summary>
        /// Filled by GetHwsbDecSeqNo from the matching query row and sent by GetHwsbDecSeqNo's
        /// caller GetHwsbBgdData, so it refers to the last declaration looked up.
        /// </summary>
        string queryEncryptString = "";
        ChinaPortService chinaPortService = null;
        /// <summary>
        /// Stays None until ReadLoginQyxx classifies the enterprise; it decides both IsLogin and
        /// the txrpq/txrnq prefix.
        /// </summary>
        EnterpriseType qylx = EnterpriseType.None;
        bool isLogin = false;
        string cpcode = "";
        string cpname = "";
        int UpperLimitNumber = 50;

        /// <summary>
        /// WinINet import that copies the cookie data for a URL into the caller's buffer;
        /// pcchCookieData carries the buffer size in and the written length out.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetGetCookieEx(string pchURL, string pchCookieName, StringBuilder pchCookieData, ref int pcchCookieData, int dwFlags, object lpReserved);

        /// <summary>
        /// Passes empty strings on, so the address falls back to DefaultUrl and the password stays
        /// empty.
        /// </summary>
        public SingleWindowTssb()
            : this("", "")
        {
        }

        public SingleWindowTssb(string address, string password)
        {
            if (address != "")
            {
                this.address = address;
                if (!this.address.EndsWith("/")) this.address += "/";
            }
            else
            {
                this.address = DefaultUrl;
            }
            this.password = password;
            // Without a service, a fresh WebSubmit with its own empty cookie container is created,
            // so nothing is logged in until Login runs.
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
        }

        public SingleWindowTssb(string address, ChinaPortService chinaPortService)
        {
            if (address != "")
            {
                this.address = address;
                if (!this.address.EndsWith("/")) this.address += "/";
            }
            else
            {
                this.address = DefaultUrl;
            }
            this.chinaPortService = chinaPortService;
            // With a service, its password, certificate number, card number and WebSubmit are
            // adopted, so any session the service already holds carries over to this object.
            if (chinaPortService != null)
            {
                password = chinaPortService.Password;
                certNo = chinaPortService.CertNo;
                icCard = chinaPortService.IcCard;
                submit = chinaPortService.GetWebSubmit();
                cookieContainer = submit.CookieContainer;
                submit.Encoding = Encoding.UTF8;
            }
            else
            {
                submit = new WebSubmit();
                cookieContainer = new CookieContainer();
                submit.CookieContainer = cookieContainer;
                submit.Encoding = Encoding.UTF8;
            }
        }

        /// <summary>
        /// The setter only appends the slash and does not fall back to DefaultUrl, so assigning ""
        /// gives "/".
        /// </summary>
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
                if (!address.EndsWith("/")) address += "/";
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        /// <summary>
        /// Read-only; it reflects the classification made during Login and is None before that.
        /// </summary>
        public EnterpriseType EnterpriseType
        {
            get
            {
                return qylx;
            }
        }

        /// <summary>
        /// True only after InitIdentity has matched a manufacturing or general warehouse type.
        /// </summary>
        public bool IsLogin
        {
            get
            {
                return isLogin;
            }
        }

        /// <summary>
        /// Filled from regCoCgac in the registration query; the setter allows overriding it.
        /// </summary>
        public string Cpcode
        {
            get
            {
                return cpcode;
            }
            set
            {
                cpcode = value;
            }
        }

        /// <summary>
        /// Filled from nameSaic in the registration query; the setter allows overriding it.
        /// </summary>
        public string Cpname
        {
            get
            {
                return cpname;
            }
            set
            {
                cpname = value;
            }
        }

        #region 
        /// <summary>
        /// 获取IC卡号
        /// </summary>
        public string IcCard
        {
            // Set from the service during InitIdentity or the constructor, or from the card
            // certificate in LoginStep2.
            get
            {
                return icCard;
            }
        }

        /// <summary>
        /// 获取证书序列号
        /// </summary>
        public string CertNo
        {
            get
            {
                return certNo;
            }
        }

        #endregion
        /// <summary>
        /// 获取WebSubmit
        /// </summary>
        public WebSubmit GetWebSubmit()
        {
            // Returns the live shared instance, so a caller's changes to its settings or cookies
            // affect later requests made here.
            return submit;
        }

        private void CloseWindow(IntPtr hwnd)
        {
            // Sends WM_CLOSE (0x0010) to the window handle, asking it to close rather than
            // destroying it directly.
            WinAPI.SendMessage(hwnd, 0x0010, 0, 0);
        }

        private string GetCallBackCode()
        {
            // Evaluates the JScript expression for the current time in milliseconds since the Unix
            // epoch; GetHwsbDecSeqNo appends it as the "_" query value so each URL differs.
            string js = "(new Date).getTime();";
            Microsoft.JScript.Vsa.VsaEngine ve = Microsoft.JScript.Vsa.VsaEngine.CreateEngine();

            string callback = Convert.ToString(Microsoft.JScript.Eval.JScriptEvaluate(js, ve));
            return callback;
        }

        /// <summary>
        /// 登录第一步
        /// </summary>
        private string LoginStep1()
        {
            // Fetches the address page with redirects on, pulls the login URL out of its script,
            // then fetches that URL; if GetLoginUrl finds nothing, the second request goes to an
            // empty URL.
            submit.ActionPageString = Address;
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = true;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            string result = submit.Submit();
            submit.ActionPageString = GetLoginUrl(result);
            return submit.Submit();
        }
        /// <summary>
        /// 从页面跳转脚本获取登录界面
        /// </summary>
        private string GetLoginUrl(string requestString)
        {
            // Captures the text inside 'src','…' and switches the login page to the local-card
            // variant, e.g. ".../login?service=x" becomes ".../loginLocalCard?service=x"; the
            // greedy .+ runs to the last quote on that line, and a miss returns "".
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("'src','(?<proto>.+)'", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match m = re.Match(requestString);
            if (m.Success)
                return m.Result("${proto}").Replace("login?", "loginLocalCard?");
            else
                return "";
        }

        private string GetRandom(string requestString)
        {
            // The pattern needs the exact attribute order and "/>" with no space before it, unlike
            // the serverDate, lt and execution patterns, which expect " />".
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("<input type=\"hidden\" id=\"random\" name=\"random\" value=\"(?<proto>.+)\"/>", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match m = re.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }

        private string GetServerDateString(string requestString)
        {
            // Returns "" when the hidden serverDate input is absent or its markup differs from the
            // pattern.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("<input type=\"hidden\" id=\"serverDate\" name=\"serverDate\" value=\"(?<proto>.+)\" />", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match m = re.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }

        private string GetActionPage(string requestString)
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("<form id=\"fm1\" class=\"fm-v clearfix\" action=\"(?<proto>.+)\"", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match m = re.Match(requestString);
            if (m.Success)
                return "https://app.singlewindow.cn" + m.Result("${proto}");
            else
                return "";
        }

        private string GetltString(string requestString)
        {
            // Reads the hidden lt value from the login form, or "" if it is missing.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("<input type=\"hidden\" id=\"lt\" name=\"lt\" value=\"(?<proto>.+)\" />", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match m = re.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }

        private string GetexecutionString(string requestString)
        {
            // Reads the hidden execution value from the login form, or "" if it is missing.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("<input type=\"hidden\" id=\"execution\" name=\"execution\" value=\"(?<proto>.+)\" />", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match m = re.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }


        /// <summary>
        /// 登录第二步
        /// </summary>
        private string LoginStep2()
        {
            // Verifies the card PIN, loads the server certificate, signs the server's random
            // value, and reads the certificate serial and card number. It then posts the login
            // form to actionPage, relying on the random, serverDate, lt, execution and actionPage
            // fields already holding values from the login page.
            string certSeqNo = "";
            string signDatavalue = "";
            string rdnRandom = "";
            string status = "";
            string userCN = "";
            string userCertInfo = "";
            string result = "";
            string[] infos;

            // The form owns the card object; it is disposed on both the success path and the
            // failure path.
            UserCpuCardForm userCpuCardForm = new UserCpuCardForm();
            try
            {
                userCpuCardForm.UserCpuCard.UserPWD = Password;
                userCpuCardForm.UserCpuCard.verifyPassWD();
                // A nonzero nResult marks failure and strResult carries the message; the card is
                // closed before throwing.
                if (userCpuCardForm.UserCpuCard.nResult != 0)
                {
                    userCpuCardForm.UserCpuCard.CloseCpuCard();
                    throw new Exception(userCpuCardForm.UserCpuCard.strResult);
                }
                try
                {
                    userCpuCardForm.UserCpuCard.CertName = "server1s.cer";
                    userCpuCardForm.UserCpuCard.getServerCert();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // A nonzero result after loading server1s.cer means the certificate's validity
                // could not be checked, so login is refused.
                if (userCpuCardForm.UserCpuCard.nResult != 0)
                {
                    userCpuCardForm.UserCpuCard.CloseCpuCard();
                    throw new Exception(userCpuCardForm.UserCpuCard.strResult + "\n" + "不能验证证书的有效期! 拒绝登录!");
                }

                // The server's random value is the input that identifyFirstStep signs; its output
                // becomes the signData form field.
                userCpuCardForm.UserCpuCard.strInputDecodePEM = random;
                userCpuCardForm.UserCpuCard.identifyFirstStep();
                if (userCpuCardForm.UserCpuCard.nResult != 0)
                {
                    throw new Exception(userCpuCardForm.UserCpuCard.strResult);
                }

                rdnRandom = userCpuCardForm.UserCpuCard.strRandomClient;
                certSeqNo = userCpuCardForm.UserCpuCard.strCertSeqNo;
                signDatavalue = userCpuCardForm.UserCpuCard.strOutputSignData;
                signData = signDatavalue;
                certNo = certSeqNo;
                userCpuCardForm.UserCpuCard.getItemUserInfo();
                userCertInfo = userCpuCardForm.UserCpuCard.multiUserCertInfo;

                // The user info is "||"-separated and the card number is the sixth field; fewer
                // than six fields throws IndexOutOfRangeException.
                infos = (userCertInfo).Split(new string[] { "||" }, StringSplitOptions.None);
                icCard = infos[5];
                submit.ActionPageString = actionPage;
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("icCard", icCard));
                submit.Parameters.Add(new Parameter("certNo", certNo));
                submit.Parameters.Add(new Parameter("signData", signData));
                submit.Parameters.Add(new Parameter("random", random));
                submit.Parameters.Add(new Parameter("serverDate", serverDate));
                // The userPin field carries the same password that unlocked the card.
                submit.Parameters.Add(new Parameter("userPin", Password));
                submit.Parameters.Add(new Parameter("lt", lt));
                submit.Parameters.Add(new Parameter("execution", execution));
                submit.Parameters.Add(new Parameter("swLoginFlag", swLoginFlag));
                submit.Parameters.Add(new Parameter("lpid", lpid));
                submit.Parameters.Add(new Parameter("_eventId", "submit"));
                submit.Method = "POST";
                submit.AllowAutoRedirect = true;
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/x-www-form-urlencoded";
                // Disposed before the post; if the post throws, the catch block disposes it a
                // second time.
                userCpuCardForm.Dispose();
                return submit.Submit();
            }
            catch (Exception ex)
            {
                userCpuCardForm.Dispose();
                throw ex;
            }
        }
        /// <summary>
        /// 获取首页URL
        /// </summary>
        private string GetIndexPage(string requestString)
        {
            // Extracts the URL from a script redirect of the form top.location.href ="…", or
            // returns "" if there is none.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("top.location.href =\"(?<proto>.+)\"", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match m = re.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }
        /// <summary>
        /// 登录首页
        /// </summary>
        private string LoginIndexPage(string indexPage)
        {
            // A plain GET with redirects followed; InitIdentity treats an empty body as a failed
            // login.
            submit.ActionPageString = indexPage;
            submit.Parameters.Clear();
            submit.AllowAutoRedirect = true;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/HTML";
            submit.Method = "GET";
            return submit.Submit();
        }

        private string LoginCktsIndexPage()
        {
            // Only ManufacturingWarehouse uses txrpq; GeneralWarehouse and None both fall through
            // to txrnq.
            if (EnterpriseType == EnterpriseType.ManufacturingWarehouse)
                submit.ActionPageString = TssbDefaultUrl + "txrpq/index.do";
            else
                submit.ActionPageString = TssbDefaultUrl + "txrnq/index.do";
            submit.Parameters.Clear();
            submit.AllowAutoRedirect = true;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/HTML";
            submit.Method = "GET";
            return submit.Submit();
        }

        private string LoginHwsbIndexPage()
        {
            // Loading this desk page establishes the declaration-site session that ReadLoginQyxx
            // and the Hwsb queries use.
            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/deskserver/sw/deskIndex?menu_id=dec001";
            submit.Parameters.Clear();
            submit.AllowAutoRedirect = true;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/HTML";
            submit.Method = "GET";
            return submit.Submit();
        }

        private string LoginChinaPortIndexPage()
        {
            string result = "";
            // Redirects are turned off so each of the two Location hops is requested explicitly
            // with the shared cookies, and then the desk page is requested again.
            // AllowAutoRedirect stays false for later requests until another method sets it.
            submit.ActionPageString = "https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=rtx";
            submit.Parameters.Clear();
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/HTML";
            submit.Method = "GET";
            result = submit.Submit();
            submit.ActionPageString = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();
            result = submit.Submit();
            submit.ActionPageString = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();
            result = submit.Submit();
            submit.ActionPageString = "https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=rtx";
            result = submit.Submit();
            return result;
        }

        /// <summary>
        /// 读取企业信息
        /// </summary>
        private void ReadLoginQyxx()
        {
            // Opens the declaration desk first so the qualification query runs in that session.
            // The JSON body goes as one unnamed parameter.
            string result = "";
            result = LoginHwsbIndexPage();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", "{\"limit\":10,\"offset\":0,\"scCode\":\"123\",\"orgCode\":\"123\"}"));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/njcfserver/sw/qual/queryQualInfo";
            result = submit.Submit();
            JObject responseData = JObject.Parse(result);
            // The response must carry ok = true; otherwise its errorCode becomes the exception
            // message. A missing data or preCopHead node makes the lookups below throw.
            if (!(responseData["ok"]).Value<bool>()) throw new Exception(responseData["errorCode"].Value<string>());
            if (responseData["data"]["preCopHead"]["regCoCgac"] != null) cpcode = responseData["data"]["preCopHead"]["regCoCgac"].Value<string>();
            if (responseData["data"]["preCopHead"]["nameSaic"] != null) cpname = responseData["data"]["preCopHead"]["nameSaic"].Value<string>();
            // A corpTypeName containing "生产" means ManufacturingWarehouse and any other value
            // means GeneralWarehouse; an absent corpTypeName leaves qylx unchanged.
            if (responseData["data"]["preCopHead"]["corpTypeName"] != null)
            {
                if (responseData["data"]["preCopHead"]["corpTypeName"].Value<string>().IndexOf("生产") >= 0)
                    qylx = EnterpriseType.ManufacturingWarehouse;
                else
                    qylx = EnterpriseType.GeneralWarehouse;
            }
        }

        /// <summary>
        /// 初始化登录
        /// </summary>
        private void InitIdentity()
        {
            // A supplied service is used as is, without calling its Login. When none was supplied,
            // a new one is created and logged in with Password. The new service is not stored in
            // the field, so each Login call creates another one.
            string result = "";
            string indexPage = "";
            try
            {
                if (chinaPortService == null)
                {
                    ChinaPortService service = new ChinaPortService(Password);
                    service.Login();
                    icCard = service.IcCard;
                    certNo = service.CertNo;
                    submit = service.GetWebSubmit();
                    cookieContainer = service.GetWebSubmit().CookieContainer;
                }

                // An empty index page counts as a login failure before any enterprise data is
                // read.
                result = LoginIndexPage(Address);
                if (result == "") throw new Exception("登录异常(LoginIndexPage)。" + result);

                ReadLoginQyxx();
                // Only the two warehouse types set isLogin; None or any other value clears it and
                // throws, so callers can rely on IsLogin only after Login returns.
                switch (qylx)
                {
                    case EnterpriseType.ManufacturingWarehouse:
                    case EnterpriseType.GeneralWarehouse:
                        isLogin = true;
                        break;
                    case EnterpriseType.None:
                    default:
                        isLogin = false;
                        throw new Exception("未知企业类型或登录不成功！");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 执行登录浙江海关单一窗口
        /// </summary>
        public void Login()
        {
            // Public entry point; must complete before any query so that cookies and the
            // enterprise type are set.
            InitIdentity();
        }

        /// <summary>
        /// 打开并初始化互联网+申报
        /// </summary>
        public void OpenGoodsDeclaration()
        {
            string result = "";
            // The page body is discarded; the call matters only for the session cookies it sets.
            result = LoginHwsbIndexPage();
        }

        /// <summary>
        ///  获取互联网+申报打印流水号。
        /// </summary>
        public string GetHwsbDecSeqNo(string bsm)
        {
            // Cleared first so a failed lookup cannot leave a previous declaration's encryptString
            // for GetHwsbBgdData to send.
            queryEncryptString = "";
            JObject querydata, responseData;
            JArray resDataQuyList;
            int total;
            string result = "";

            querydata = new JObject();
            querydata.Add("cusCiqNoHidden", "");
            querydata.Add("dclTrnRelFlagHidden", "");
            querydata.Add("transPreNoHidden", "");
            querydata.Add("cusOrgCode", "");
            querydata.Add("dclTrnRelFlag", "0");
            querydata.Add("cusDecStatus", "");
            querydata.Add("etpsCategory", "C");
            querydata.Add("cusIEFlag", "E");
            querydata.Add("entryId", bsm);
            querydata.Add("cusCiqNo", "");
            querydata.Add("cnsnTradeCode", "");
            querydata.Add("billNo", "");
            querydata.Add("isBillNoExactQuery", "0");
            querydata.Add("customMaster", "");
            querydata.Add("tableFlag", "1");
            // Both bounds are today's date, so only export (E) declarations updated today are
            // searched for the given entry number.
            querydata.Add("updateTime", DateTime.Now.ToString("yyyy-MM-dd"));
            querydata.Add("updateTimeEnd", DateTime.Now.ToString("yyyy-MM-dd"));
            querydata.Add("queryPage", "cusBasicQuery");
            querydata.Add("operType", "0");

            // The JSON is URL-encoded three times, e.g. "{" becomes "%7b", then "%257b", then
            // "%25257b", before being placed in the decStatusInfo query value.
            string unencryptString_query = HttpUtility.UrlEncode(HttpUtility.UrlEncode(HttpUtility.UrlEncode((querydata).ToString(Formatting.None))));

            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/merge/cusQuery?limit=10&offset=0&stName=updateTime&stOrder=desc&decStatusInfo=" + unencryptString_query + "&_=" + GetCallBackCode();
            result = submit.Submit();
            responseData = JObject.Parse(result);
            // A zero total returns "" without reading rows; a non-numeric total makes int.Parse
            // throw.
            if (int.Parse((responseData["total"]).Value<string>()) == 0) return "";
            resDataQuyList = (JArray)responseData["rows"];
            // Only the first ten rows are requested, and the first row whose entryId equals bsm
            // exactly supplies both the returned cusCiqNo and the stored encryptString.
            for (int iI = 0; iI < resDataQuyList.Count; iI++)
            {
                if (resDataQuyList[iI]["entryId"].Value<string>() == bsm)
                {
                    queryEncryptString = resDataQuyList[iI]["encryptString"].Value<string>();
                    return resDataQuyList[iI]["cusCiqNo"].Value<string>();
                }
            }
            return "";
        }

        /// <summary>
        /// 获取互联网报关单JSON
        /// </summary>
        public string GetHwsbBgdData(string bsm)
        {
            // Loads the declaration edit page, scrapes request tokens and the script base URL,
            // finds the endpoint name inside dec.js, fetches a verify code, then requests the
            // declaration. The response is decoded by running loadMenuTypeStr from the menuType
            // script. If the server asks for a signature (code 30001), the request is repeated
            // with a card signature in the headers.
            JObject responseData;
            string result, result2, result3;
            string domainUrl = "";
            string coverContent = "";
            // Also sets queryEncryptString, which the data requests below send back as
            // encryptString.
            string cusCiqNo = GetHwsbDecSeqNo(bsm);
            if (cusCiqNo == "") return "";

            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "text/html";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/cusCiqZhImport?cusIEFlag=E&dclTrnRelFlag=0&cusCiqNo=" + cusCiqNo + "&ngBasePath=http%3A%2F%2Fsw.zjport.gov.cn%3A80%2Fcgd%2FswProxy%2Fdecserver%2F";
            result = submit.Submit();

            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("var rdtime='(?<proto>.+)';", System.Text.RegularExpressions.RegexOptions.Compiled);
            System.Text.RegularExpressions.Match m = re.Match(result);
            string rdtime = "";
            if (m.Success) rdtime = m.Result("${proto}");
            re = new System.Text.RegularExpressions.Regex("contentV=\"(?<proto>.+)\";", System.Text.RegularExpressions.RegexOptions.Compiled);
            m = re.Match(result);
            // The preset value is used only when the page has no contentV assignment.
            string contentinfo = "1il|i1l|l|i1l1il";
            if (m.Success) contentinfo = m.Result("${proto}");
            re = new System.Text.RegularExpressions.Regex("<script src=\"(?<proto>.+)dec/cusCiqZh/dec.js\"></script>", System.Text.RegularExpressions.RegexOptions.Compiled);
            m = re.Match(result);
            // The script base URL is HTML-decoded because the src attribute may contain entities
            // such as &amp;.
            if (m.Success) domainUrl = HttpUtility.HtmlDecode(m.Result("${proto}"));
            if (domainUrl != "")
            {
                submit.Parameters.Clear();
                submit.Method = "GET";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = domainUrl + "dec/cusCiqZh/dec.js";
                result3 = submit.Submit();
                re = new System.Text.RegularExpressions.Regex("\"sw/dec/merge/(?<proto>.+)\",\n", System.Text.RegularExpressions.RegexOptions.Compiled);
                System.Text.RegularExpressions.MatchCollection col = re.Matches(result3);
                // The loop ends on the first name that matches the one just before it, else keeps
                // the last match; e.g. a, b, b, c gives b. With no matches or no script URL,
                // coverContent stays "" and the later URL ends at "merge/".
                foreach (System.Text.RegularExpressions.Match m3 in col)
                {
                    if (coverContent == m3.Result("${proto}"))
                    {
                        coverContent = m3.Result("${proto}");
                        break;
                    }
                    coverContent = m3.Result("${proto}");
                }
            }
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/menuType";
            // The body is a script that defines loadMenuTypeStr; it is kept in result2 and used
            // below to decode the declaration responses.
            result2 = submit.Submit();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", "{\"cusCiqNo\":\"" + cusCiqNo + "\",\"cusIEFlag\":\"E\",\"operationType\":\"cusEdit\"}"));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/merge/getVerifyCode";
            // Clearing removes earlier headers; the rdtime and content-info headers added here
            // then stay on the WebSubmit for later requests until something clears them.
            submit.RequestHeader.Clear();
            submit.RequestHeader.Add("rdtime", rdtime);
            submit.RequestHeader.Add("content-info", contentinfo);
            result = submit.Submit();

            responseData = JObject.Parse(result);
            string verifyCode = responseData["verifyCode"].Value<string>();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", "{\"cusCiqNo\":\"" + cusCiqNo + "\",\"cusIEFlag\":\"E\",\"operationType\":\"cusEdit\",\"verifyCode\":\"" + verifyCode + "\",\"encryptString\":\"" + queryEncryptString + "\",\"fromList\":\"1\"}"));

            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/merge/" + coverContent;

            result = submit.Submit();
            // JavaScriptStringEncode escapes quotes and backslashes so the raw response can sit
            // inside the single-quoted argument to loadMenuTypeStr.
            result = RunJavaScript.JavaScriptEval(result2, "loadMenuTypeStr('" + HttpUtility.JavaScriptStringEncode(result) + "')");

            responseData = JObject.Parse(result);
            // Code 30001 triggers a signed retry. The signed text is the card number and sequence
            // number joined by "||", e.g. "A1" and "123" give "A1||123".
            if (responseData["code"].Value<string>() == "30001")
            {
                //生成签名值      
                string signature = IcCard + "||" + cusCiqNo;
                TaskService service = new TaskService();
                service.ChinaPortCAPassword = Password;
                string resignatureString = service.ChinaPortSignData(signature);
                if (resignatureString != "")
                {
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", "{\"cusCiqNo\":\"" + cusCiqNo + "\",\"cusIEFlag\":\"E\",\"operationType\":\"cusEdit\",\"verifyCode\":\"" + verifyCode + "\",\"encryptString\":\"" + queryEncryptString + "\",\"fromList\":\"1\"}"));

                    submit.Method = "POST";
                    submit.ContentType = "application/json";
                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/merge/" + coverContent;
                    // isVerify and sign are removed right after the request so later calls do not
                    // send them.
                    submit.RequestHeader.Add("isVerify", "1");
                    submit.RequestHeader.Add("sign", resignatureString);
                    result = submit.Submit();
                    submit.RequestHeader.Remove("isVerify");
                    submit.RequestHeader.Remove("sign");
                    result = RunJavaScript.JavaScriptEval(result2, "loadMenuTypeStr('" + HttpUtility.JavaScriptStringEncode(result) + "')");
                    responseData = JObject.Parse(result);
                }
                else
                {
                    // An empty signature from TaskService stops the lookup instead of retrying
                    // unsigned.
                    throw new Exception("签名值生成失败！");
                }
            }
            // A false result.ok returns ""; otherwise the declaration head is returned as compact
            // JSON.
            if (!responseData["result"]["ok"].Value<bool>()) return "";
            return responseData["result"]["data"]["preDecHeadVo"].ToString(Formatting.None);
        }

        /// <summary>
        /// 获取互联网+申报委托资料
        /// </summary>
        public string GetHwsbConsignNo(string bsm)
        {
            // preDecDocVo holds a JSON string that itself contains an array, so it is parsed a
            // second time; the first entry with type code 10000001 gives the attEdocNo.
            JArray itemjosn;
            string result = GetHwsbBgdData(bsm);
            if (result != "")
            {
                itemjosn = JArray.Parse(JObject.Parse(result)["preDecDocVo"].Value<string>());
                for (int iI = 0; iI < itemjosn.Count; iI++)
                {
                    if (itemjosn[iI]["attTypeCode"].Value<string>() == "10000001") return itemjosn[iI]["attEdocNo"].Value<string>();
                }
            }
            // Returns "" both when the declaration was not found and when no attachment has that
            // type code.
            return "";
        }

        /// <summary>
        /// 下载放行通知单文件
        /// </summary>
        public Stream DownloadNoticePDF(string bsm)
        {
            // Needs only the sequence number, not the full declaration; a lookup miss throws the
            // same message as a missing notice.
            string result = "";
            result = GetHwsbDecSeqNo(bsm);
            if (result == "") throw new Exception("获取放行通知单PDF文件失败！");

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", "{\"paraList\":[\"" + result + "\"]}"));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/common/queryCusDecRetByList";
            result = submit.Submit();
            // Only the first element of the response array is read, and its list holds the receipt
            // entries.
            JArray resDataQuyList = (JArray)JArray.Parse(result)[0]["list"];

            for (int iI = 0; iI < resDataQuyList.Count; iI++)
            {
                // The channel comparison ignores case. The first entry whose channel is P supplies
                // cusRetSeqNo, which names the PDF file.
                if (resDataQuyList[iI]["channel"].Value<string>().ToUpper() == "P")
                {
                    submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/printCluster/ftlNotice/ftl/" + resDataQuyList[iI]["cusRetSeqNo"].Value<string>() + ".pdf";
                    submit.Parameters.Clear();
                    submit.Method = "GET";
                    // Redirects stay disabled for later requests after this download.
                    submit.AllowAutoRedirect = false;
                    submit.CookieContainer = cookieContainer;
                    submit.ContentType = "application/x-www-form-urlencoded";
                    submit.Encoding = Encoding.UTF8;
                    return submit.ReadStreamSubmit();
                }
            }
            // Reached when no receipt entry has channel P.
            throw new Exception("获取放行通知单PDF文件失败！");
        }

        public void OpenChinaPort()
        {
            string result = "";
            // The index page is requested for its session effect only; the body is discarded.
            result = LoginChinaPortIndexPage();
        }

        public void GetChinaPortBgdList(DateTime start_lj_date, DateTime end_lj_date)
        {
            // Dates are sent as yyyyMMdd, e.g. 5 March 2024 becomes "20240305", and only the first
            // page of ten entries is requested.
            string result = "";
            JObject querydata = new JObject();
            querydata.Add("entryId", "");
            querydata.Add("startDate", start_lj_date.ToString("yyyyMMdd"));
            querydata.Add("endDate", end_lj_date.ToString("yyyyMMdd"));
            querydata.Add("decType", "1");
            querydata.Add("curPage", "1");
            querydata.Add("pageSize", "10");

            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", (querydata).ToString(Formatting.None)));
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.Method = "POST";
            result = submit.Submit();
        }

        public void OpenCkts()
        {
            string result = "";
            // Opens the tax-refund index under the prefix chosen by the enterprise type, so the
            // session exists before any business-number calls.
            result = LoginCktsIndexPage();
        }

        /// <summary>
        /// Posts flag=0 to the business-number creation endpoint and returns the ywh value; a reply
        /// without ywh throws, and a reply that is not a JSON object makes JObject.Parse throw.
        /// </summary>
        public string CreateYwh()
        {
            JObject responseData;
            string result = "";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("flag", "0"));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            if (EnterpriseType == EnterpriseType.ManufacturingWarehouse)
                submit.ActionPageString = TssbDefaultUrl + "txrpq/gg/jk/cp/common/xjYwh.do";
            else
                submit.ActionPageString = TssbDefaultUrl + "txrnq/gg/jk/cp/common/xjYwh.do";

            result = submit.Submit();
            responseData = JObject.Parse(result);
            if (responseData != null && responseData["ywh"] != null) return responseData["ywh"].Value<string>();

            throw new Exception("业务号创建失败！");
        }

        /// <summary>
        /// Deletion takes two posts: checkHzdGenerate must not answer msgKey "false" before delYwh
        /// is called. The second post reuses the ywhs parameter, since Parameters is not cleared
        /// between the two requests.
        /// </summary>
        public void DeleteYwh(string ywhs)
        {
            JObject responseData;
            string result = "";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("ywhs", ywhs));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            if (EnterpriseType == EnterpriseType.ManufacturingWarehouse)
                submit.ActionPageString = TssbDefaultUrl + "txrpq/gg/jk/cp/common/checkHzdGenerate.do";
            else
                submit.ActionPageString = TssbDefaultUrl + "txrnq/gg/jk/cp/common/checkHzdGenerate.do";
            result = submit.Submit();
            responseData = JObject.Parse(result);
            // A reply without msgKey makes Value throw, and msgKey "false" stops before anything
            // is deleted.
            if (responseData["msgKey"].Value<string>() == "false") throw new Exception("业务号删除失败：" + responseData["msgInfo"].Value<string>());

            if (EnterpriseType == EnterpriseType.ManufacturingWarehouse)
                submit.ActionPageString = TssbDefaultUrl + "txrpq/gg/jk/cp/common/delYwh.do";
            else
                submit.ActionPageString = TssbDefaultUrl + "txrnq/gg/jk/cp/common/delYwh.do";
            result = submit.Submit();
            responseData = JObject.Parse(result);
            if (responseData["msgKey"].Value<string>() == "false") throw new Exception("业务号删除失败：" + responseData["msgInfo"].Value<string>());
        }

        /// <summary>
        /// Posts the declaration number and sjZt to the basic-data query under the prefix chosen by
        /// the enterprise type; a reply that is not a JSON object makes JObject.Parse throw.
        /// </summary>
        public void GetYwhList(string bsm, string sjZt)
        {
            JObject responseData;
            string result = "";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("bgdNo", bsm));
            submit.Parameters.Add(new Parameter("sjZt", sjZt));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            if (EnterpriseType == EnterpriseType.ManufacturingWarehouse)
                submit.ActionPageString = TssbDefaultUrl + "txrpq/gg/jk/cp/jcsjgl/jcsjglJcsjcxMain.do";
            else
                submit.ActionPageString = TssbDefaultUrl + "txrnq/gg/jk/cp/jcsjgl/jcsjglJcsjcxMain.do";
            result = submit.Submit();
            responseData = JObject.Parse(result);

        }
    }
}
