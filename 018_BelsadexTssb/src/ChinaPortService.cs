/*
 * Logs in to the single-window portal, either by signing a server random with an IC card or with a
 * user name, password and a verification code typed into a dialog, then queries, decodes and
 * downloads entry records, XML batches and PDF files for the logged-in company. Every request goes
 * through the one WebSubmit and CookieContainer held by the instance, so cookies and the rdtime
 * header carry over from call to call. Each method resets URL, method, content type and parameters
 * before it submits. Login has to run first because it stores the card number, certificate number,
 * company code and session cookies that the queries use.
 */
using System;
using Belsadex.Service;
using System.Net;
using System.Threading;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

using Belsadex.Common;
using JalteRel.API;

using Microsoft.JScript;
using Microsoft.JScript.Vsa;

using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 中国国际贸易单一窗口服务
    /// </summary>
    public class ChinaPortService
    {
        /// <summary>
        /// 菜单项
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// 进出口报关单
            /// </summary>
            Rtx,
            /// <summary>
            /// 出境货物通关信息表
            /// </summary>
            Acd,
            // Names the callers open; the lower-case name is sent as menu_id.
            Bgd,
            Hwsb,
            /// <summary>
            /// bgd and hwsb share their values with Bgd and Hwsb. Enum.ToString may return either
            /// name for a shared value, but LoginChinaPortIndexPage lower-cases the result, so both
            /// spellings produce the same menu_id, "bgd" or "hwsb".
            /// </summary>
            bgd = Bgd,
            hwsb = Hwsb,
            /// <summary>
            /// Lower-casing turns this into "hgywyjylist" in the menu_id query value.
            /// </summary>
            HgywyjyList,
            /// <summary>
            /// ToLower leaves the Chinese characters unchanged, so the menu_id for these two
            /// members is the member name as written, joined into the URL by plain string
            /// concatenation.
            /// </summary>
            报关单发送接收管理1_0,
            报关单发送接收管理2_0,
        }

        public static ChinaPortService Value = null;

        #region 私有变量和属性

        /// <summary>
        /// 请求提交信息
        /// </summary>
        private WebSubmit submit;

        /// <summary>
        /// 储存Session
        /// </summary>
        private CookieContainer cookieContainer;

        /// <summary>
        /// Holds the last table built by a date-range GetBgdList overload. Both GetBgdEncryptStr
        /// overloads search it by entryId before sending a new single-number query, so an earlier
        /// range query saves a request per record. It stays null until a range query completes, and
        /// a failed range query leaves the previous table in place.
        /// </summary>
        internal DataTable BgdList = null;

        #endregion 私有变量和属性

        #region 公共变量和属性
        /// <summary>
        /// Used as the connection address whenever the constructor receives an empty address, which
        /// is the case for every public constructor.
        /// </summary>
        private string DefaultUrl = "https://e.chinaport.gov.cn/";
        /// <summary>
        /// Holds the absolute form action URL scraped from the login page until the credential
        /// POST. After that POST it holds the Location header of the response, which is then
        /// followed when it contains "ticket".
        /// </summary>
        private string actionPage = "";
        private string icCard = "";
        private string certNo = "";
        private string signData = "";
        /// <summary>
        /// random, serverDate, lt and execution are scraped from hidden inputs on the login page.
        /// On the card path, random and serverDate are then replaced by the values returned from
        /// the cardRandom request.
        /// </summary>
        private string random = "";
        private string serverDate = "";
        private string userPin = "";

        private string lt = "";
        private string execution = "";

        /// <summary>
        /// These four values are posted only by the card login in LoginStep2. The user-name login
        /// posts its own literal swLoginFlag and lpid instead.
        /// </summary>
        private string swLoginFlag = "swCard";
        private string lpid = "P2";
        private string userOrigin = "1001";
        private string accountLoginType = "organization";

        /// <summary>
        /// Script text fetched by GetCrypScript that defines loadMenuTypeStr. An empty string means
        /// it has not been fetched yet, and the query methods check this before their first
        /// request. Once set it is reused for the life of the instance.
        /// </summary>
        private string CrypScript = "";
        private QylxEnum qylx = QylxEnum.none;
        /// <summary>
        /// 客户端连接地址
        /// </summary>
        private string address = "";
        /// <summary>
        /// 连接用户名
        /// </summary>
        private string userName = "";
        /// <summary>
        /// 连接密码
        /// </summary>
        private string password = "";
        /// <summary>
        /// 是否已经登录
        /// </summary>
        private bool isLogin = false;
        /// <summary>
        /// Filled by ReadLoginQyxx after a login. GetConsignList sends them as tradeCode and
        /// tradeName, so that query needs a completed login.
        /// </summary>
        private string cpcode = "";
        private string cpname = "";
        /// <summary>
        /// 上传上限数量
        /// </summary>
        private int UpperLimitNumber = 50;

        #endregion 公共变量和属性

        #region 构造函数

        /// <summary>
        /// 解密电子口岸加密xml文件
        /// </summary>
        /// <param name="password"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        [DllImport("EportCrypto.dll", CharSet = CharSet.Ansi)]
        private static extern IntPtr dataDecrypt2(string password, String xml);

        /// <summary>
        /// 解密电子口岸加密xml文件
        /// </summary>
        /// <param name="password"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static string XMLDecrypt(string password, string xml)
        {
            string result;
            try
            {
                // The native routine returns a pointer, and Marshal.PtrToStringAnsi copies the
                // bytes at it into a managed string up to the first zero byte.
                IntPtr res = dataDecrypt2(password, xml);
                string ret = Marshal.PtrToStringAnsi(res);
                result = ret;
            }
            catch
            {
                // Any exception from the call, such as the DLL or its entry point not being found,
                // is replaced by this single message, and the original exception is not kept as
                // the inner exception.
                throw new Exception("系统文件丢失，解密失败！");
            }
            return result;
        }

        /// <summary>
        /// All three public constructors pass an empty address to the private one, so a new
        /// instance always starts on DefaultUrl until the Address property is assigned.
        /// </summary>
        public ChinaPortService()
            : this("", "", "")
        {
        }

        public ChinaPortService(string password)
            : this("", "", password)
        {
        }

        public ChinaPortService(string userName, string password)
            : this("", userName, password)
        {
        }

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private extern static bool InternetGetCookieEx(string pchURL, string pchCookieName, StringBuilder pchCookieData, ref int pcchCookieData, int dwFlags, object lpReserved);

        private ChinaPortService(string address, string userName, string password)
        {
            // A given address gets a trailing "/" when it lacks one, so Address always ends in a
            // slash whichever way it was set.
            if (address != "")
            {
                this.address = address;
                if (!this.address.EndsWith("/")) this.address += "/";
            }
            else
            {
                this.address = DefaultUrl;
            }

            this.userName = userName;
            this.password = password;

            // submit is pointed at cookieContainer, so cookies stored from any response go out on
            // later requests. Login(string) replaces the container and reattaches it to submit.
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
        }
        #endregion 构造函数

        #region 属性
        /// <summary>
        /// 连接地址
        /// </summary>
        public string Address
        {
            get { return this.address; }
            set
            {
                address = value;
                // Mirrors the constructor: a value without a trailing "/" has one appended before
                // it is stored.
                if(!address.EndsWith("/")) address+="/";
            }
        }
        /// <summary>
        /// 连接用户名
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }
        /// <summary>
        /// 连接密码
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
        /// <summary>
        /// 当前登录企业类型
        /// </summary>
        public QylxEnum Qylx
        {
            get { return this.qylx; }
        }
        /// <summary>
        /// 获取是否已经登录
        /// </summary>
        public bool IsLogin
        {
            get { return this.isLogin; }
        }
        /// <summary>
        /// 扳素社会信用代码
        /// </summary>
        public string Cpcode
        {
            get { return this.cpcode; }
        }
        public string Cpname
        {
            get { return this.cpname; }
        }

        /// <summary>
        /// Set only by LoginStep2 from the card signature result. After a user-name login it stays
        /// empty, so the tickets the query methods sign begin with "||".
        /// </summary>
        public string IcCard
        {
            get { return this.icCard; }
        }
        public string CertNo
        {
            get { return this.certNo; }
        }
        #endregion 属性

        #region 方法
        /// <summary>
        /// 获取Submit对象
        /// </summary>
        /// <returns></returns>
        public WebSubmit GetWebSubmit()
        {
            // Gives callers the same WebSubmit that this class reconfigures on every request,
            // together with its cookies and request headers.
            return submit;
        }
        /// <summary>
        /// 关闭登录错误信息提示框
        /// </summary>
        /// <param name="hwnd"></param>
        private void CloseWindow(IntPtr hwnd)
        {
            WinAPI.SendMessage((IntPtr)hwnd, WinAPI.WM_CLOSE, 0, 0);
        }
        /// <summary>
        /// 获取参数
        /// </summary>
        /// <returns></returns>
        private string GetCallBackCode()
        {
            // Evaluates JavaScript's current-time expression in a JScript engine and returns the
            // milliseconds since the Unix epoch as a decimal string. GetCrypScript appends it as
            // the "_" query value, so each script request URL differs.
            string scriptText = "(new Date).getTime();";
            VsaEngine ve = VsaEngine.CreateEngine();
            string r = System.Convert.ToString(Eval.JScriptEvaluate(scriptText, ve));

            return r;
        }
        /// <summary>
        /// 登录第一步 自定义地址
        /// </summary>
        /// <returns></returns>
        private string LoginStep1()
        {
            // Redirects are followed, so the returned text is the final login page. InitIdentity
            // scrapes random, lt, execution, serverDate and the form action from that HTML.
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = true;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = "https://app.singlewindow.cn/cas/login?service=https%3A%2F%2Fi.chinaport.gov.cn%2Fdeskserver%2Fj_spring_cas_security_check";

            return submit.Submit();
        }
        /// <summary>
        /// 获取random
        /// </summary>
        /// <param name="requestString"></param>
        /// <returns></returns>
        private string GetRandom(string requestString)
        {
            // The pattern only matches when the attributes appear in exactly this order and
            // spacing. Any other markup returns "", and callers carry on with the empty value
            // except where they check execution.
            Regex key = new Regex(@"<input type=""hidden"" id=""random"" name=""random"" value=""(?<proto>.+)"" />", RegexOptions.Compiled);
            Match match = key.Match(requestString);
            if (match.Success)
                return match.Result("${proto}");
            else
                return "";
        }
        /// <summary>
        /// 获取serverDate
        /// </summary>
        /// <param name="requestString"></param>
        /// <returns></returns>
        private string GetServerDateString(string requestString)
        {
            // Same strict matching as GetRandom. A miss yields "" for serverDate, which the card
            // path later overwrites from cardRandom.
            Regex key = new Regex(@"<input type=""hidden"" id=""serverDate"" name=""serverDate"" value=""(?<proto>.+)"" />", RegexOptions.Compiled);
            Match match = key.Match(requestString);
            if (match.Success)
                return match.Result("${proto}");
            else
                return "";
        }
        /// <summary>
        /// 获取action页面地址
        /// </summary>
        /// <param name="requestString"></param>
        /// <returns></returns>
        private string GetActionPage(string requestString)
        {
            // The captured action is a path, so the login host is prefixed to make the absolute
            // URL that LoginStep2 and the user-name login post to. On a miss this returns "", not
            // just the host.
            Regex key = new Regex(@"<form id=""fm1"" class=""fm-v clearfix"" action=""(?<proto>.+)"" method=""post"">", RegexOptions.Compiled);
            Match match = key.Match(requestString);
            if (match.Success)
                return "https://app.singlewindow.cn" + match.Result("${proto}");
            else
                return "";
        }
        private string GetltString(string requestString)
        {
            Regex key = new Regex(@"<input type=""hidden"" id=""lt"" name=""lt"" value=""(?<proto>.+)"" />", RegexOptions.Compiled);
            Match match = key.Match(requestString);
            if (match.Success)
            {
                return match.Result("${proto}");
            }
            else
            {
                // Second attempt for markup written without a space before "/>"; only when both
                // patterns miss is "" returned.
                key = new Regex(@"<input type=""hidden"" id=""lt"" name=""lt"" value=""(?<proto>.+)""/>", RegexOptions.Compiled);
                match = key.Match(requestString);
                if (match.Success)
                    return match.Result("${proto}");
                else
                    return "";
            }
        }
        private string GetexecutionString(string requestString)
        {
            Regex key = new Regex(@"<input type=""hidden"" id=""execution"" name=""execution"" value=""(?<proto>.+)"" />", RegexOptions.Compiled);
            Match match = key.Match(requestString);
            if (match.Success)
            {
                return match.Result("${proto}");
            }
            else
            {
                // Same two-pattern fallback as GetltString. The user-name login stops with an
                // error when this returns "".
                key = new Regex(@"<input type=""hidden"" id=""execution"" name=""execution"" value=""(?<proto>.+)""/>", RegexOptions.Compiled);
                match = key.Match(requestString);
                if (match.Success)
                    return match.Result("${proto}");
                else
                    return "";
            }
        }
        /// <summary>
        /// 登录第二步
        /// </summary>
        /// <returns></returns>
        private string LoginStep2()
        {
            string result = "";
            try
            {
                #region 签名值获取
                {
                    // The card password is handed to TaskService, which signs the random scraped
                    // or fetched earlier. The result must split on ',' into exactly two parts,
                    // otherwise this throws. For "S,C||a||b||c||d||K" signData becomes "S", and
                    // the second part splits on "||" into six pieces, giving certNo "C" from index
                    // 0 and icCard "K" from index 5.
                    TaskService task = new TaskService();
                    task.ChinaPortCAPassword = this.Password;
                    string CASignedString = task.ChinaPortSignRandomData(this.random);
                    if (CASignedString != "")
                    {
                        string[] suser = CASignedString.Split(',');
                        if (suser.Length == 2)
                        {
                            this.signData = suser[0];
                            string suser1 = suser[1];
                            suser = suser1.Split(new string[] { "||" }, StringSplitOptions.None);

                            this.certNo = suser[0];
                            // Index 5 requires at least six "||"-separated pieces in the second
                            // part. Fewer pieces raise an index exception, which the catch below
                            // rethrows.
                            this.icCard = suser[5];
                        }
                        else
                        {
                            throw new Exception("签名值生成无效！");
                        }
                    }
                    else
                    {
                        throw new Exception("签名值生成失败！");
                    }
                }
                #endregion 签名值获取

                // Posts the card login form to the action URL scraped in step one, reusing lt and
                // execution from that page, so LoginStep1 and the cardRandom request must run
                // before this.
                submit.ActionPageString = this.actionPage;
                submit.Parameters.Clear();

                submit.Parameters.Add(new Parameter("dominate", "SW"));
                submit.Parameters.Add(new Parameter("t1", ""));
                submit.Parameters.Add(new Parameter("tps", ""));
                submit.Parameters.Add(new Parameter("sgm", "1"));
                submit.Parameters.Add(new Parameter("icCard", this.icCard));
                submit.Parameters.Add(new Parameter("certNo", this.certNo));
                submit.Parameters.Add(new Parameter("signData", this.signData));
                submit.Parameters.Add(new Parameter("random", this.random));
                submit.Parameters.Add(new Parameter("serverDate", this.serverDate));
                // userPin carries the same card password that was given to TaskService for
                // signing.
                submit.Parameters.Add(new Parameter("userPin", this.Password));
                submit.Parameters.Add(new Parameter("lt", this.lt));
                submit.Parameters.Add(new Parameter("execution", this.execution));
                submit.Parameters.Add(new Parameter("swLoginFlag", this.swLoginFlag));
                submit.Parameters.Add(new Parameter("lpid", this.lpid));
                submit.Parameters.Add(new Parameter("userOrigin", this.userOrigin));
                submit.Parameters.Add(new Parameter("accountLoginType", this.accountLoginType));
                submit.Parameters.Add(new Parameter("_eventId", "submit"));
                submit.Parameters.Add(new Parameter("devType", "5"));
                submit.Parameters.Add(new Parameter("raCode", "19"));


                submit.Method = "POST";
                // Redirects are turned off so the Location header of this response can be read and
                // stored in actionPage instead of being followed automatically.
                submit.AllowAutoRedirect = false;
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/x-www-form-urlencoded";
                result = submit.Submit();
                this.actionPage = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();

                // Only a Location containing "ticket", in any letter case, is followed. It is
                // requested manually with the same POST settings and no parameters. Any other
                // Location is stored but not requested.
                if (this.actionPage.ToLower().IndexOf("ticket") >= 0)
                {
                    submit.ActionPageString = this.actionPage;
                    submit.Parameters.Clear();
                    result = submit.Submit();

                    // The Set-Cookie header is split on ';'. A segment matching JSESSIONID= has
                    // everything after the '=' added as that cookie, and any other segment with
                    // exactly one '=' is added as a trimmed name and value. All of them are stored
                    // under Address.
                    if (submit.GetResponseHeader()[HttpResponseHeader.SetCookie] != null && submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString() != "")
                    {
                        Regex regCookie = new Regex(@"JSESSIONID=(?<result>.*)", RegexOptions.IgnoreCase);
                        string[] listCookie = submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString().Split(';');

                        for (int i = 0; i < listCookie.Length; i++)
                        {
                            Match m = regCookie.Match(listCookie[i]);
                            if (m.Success)
                            {
                                submit.AddCookieHeader(new Uri(Address), "JSESSIONID", m.Result("${result}"));
                            }
                            else
                            {
                                string[] nameValue = listCookie[i].Split('=');
                                if (nameValue.Length == 2)
                                    submit.AddCookieHeader(new Uri(Address), nameValue[0].Trim(), nameValue[1].Trim());
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取验证码传过来的cookie
        /// </summary>
        private void SaveCookie()
        {
        }
        /// <summary>
        /// 登录第三步
        /// </summary>
        /// <returns></returns>
        private string LoginIndexPage()
        {
            // Requests the connection address with redirects followed. Every login path treats an
            // empty response body as failure.
            submit.ActionPageString = Address;
            submit.Parameters.Clear();

            submit.AllowAutoRedirect = true;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/HTML";
            submit.Method = "GET";
            return submit.Submit();
        }
        /// <summary>
        /// 登录第四步
        /// </summary>
        /// <returns></returns>
        private string LoginChinaPortIndexPage(MenuItem menuItem)
        {
            string result = "";

            // Opens the desk page for the chosen menu with redirects off. The menu name is
            // lower-cased into menu_id, so Bgd and bgd request the same page.
            submit.ActionPageString = "https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=" + menuItem.ToString().ToLower();
            submit.Parameters.Clear();
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/HTML";
            submit.Method = "GET";
            result = submit.Submit();
            // Each check reads the header of the latest response, so at most two Location hops are
            // followed manually, each as a GET with no parameters.
            if (submit.GetResponseHeader()[HttpResponseHeader.Location] != null)
            {
                submit.ActionPageString = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();
                result = submit.Submit();
            }
            if (submit.GetResponseHeader()[HttpResponseHeader.Location] != null)
            {
                submit.ActionPageString = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();
                result = submit.Submit();
            }
            // After the hops, ActionPageString is the last URL requested. When it contains
            // "ticket", cookies from that response are stored under the desk host, not under
            // Address as the login steps do.
            if (submit.ActionPageString.ToLower().IndexOf("ticket") >= 0)
            {
                if (submit.GetResponseHeader()[HttpResponseHeader.SetCookie] != null && submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString() != "")
                {
                    Regex regCookie = new Regex(@"JSESSIONID=(?<result>.*)", RegexOptions.IgnoreCase);
                    string[] listCookie = submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString().Split(';');

                    for (int i = 0; i < listCookie.Length; i++)
                    {
                        Match m = regCookie.Match(listCookie[i]);
                        if (m.Success)
                        {
                            submit.AddCookieHeader(new Uri("https://i.chinaport.gov.cn"), "JSESSIONID", m.Result("${result}"));
                        }
                        else
                        {
                            string[] nameValue = listCookie[i].Split('=');
                            if (nameValue.Length == 2)
                                submit.AddCookieHeader(new Uri("https://i.chinaport.gov.cn"), nameValue[0].Trim(), nameValue[1].Trim());
                        }
                    }
                }
            }
            // The desk page is requested once more so that it goes out with any cookies just
            // stored. Its body is the returned result.
            submit.ActionPageString = "https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=" + menuItem.ToString().ToLower();
            result = submit.Submit();

            return result;
        }
        /// <summary>
        /// 读取登录企业基层信息
        /// </summary>
        private void ReadLoginQyxx_old()
        {
            string result = "";

            //读取企业信息
            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;

            submit.ActionPageString = DefaultUrl + "casLogin/isLogin";
            result = submit.Submit();

            JObject jo = JObject.Parse(result);
            if (jo == null || jo["vo"] == null)
                throw new Exception("企业信息获取失败！");

            //cpcode
            cpcode = jo["vo"]["extendAttributes"]["cus_reg_nos"].Value<string>();
            if (cpcode.Length > 10) cpcode = cpcode.Substring(0, 10);
            //cpname
            if (jo["vo"]["extendAttributes"]["UNIT_NAME"] != null) cpname = jo["vo"]["extendAttributes"]["UNIT_NAME"].Value<string>();
            if (jo["vo"]["extendAttributes"]["etps_name"] != null) cpname = jo["vo"]["extendAttributes"]["etps_name"].Value<string>();

            if (cpcode == "")
                throw new Exception("企业信息获取失败！");
        }
        /// <summary>
        /// 登录并取得Session
        /// </summary>
        private void ReadLoginQyxx()
        {
            // Login is delegated to SingleWindowTssb, which receives this instance. The company
            // code and name are copied only when that object reports a successful login.
            SingleWindowTssb ssw = new SingleWindowTssb("", this);
            ssw.Login();
            if (ssw.IsLogin)
            {
                cpcode = ssw.Cpcode;
                cpname = ssw.Cpname;
            }

            // An empty company code after the copy counts as failure. isLogin is set only after
            // the code passes this check.
            if (cpcode == "")
                throw new Exception("企业信息获取失败！");
            isLogin = true;
        }
        /// <summary>
        /// 使用IC卡初始化身份
        /// </summary>
        private void InitIdentity()
        {
            string result = "";
            try
            {
                // The trimmed password must have exactly eight characters, for example "12345678".
                // The untrimmed value is what is later used for signing and posted as userPin.
                if (!(this.Password.Trim().Length == 8))
                    throw new Exception("请输入8位IC卡密码！");

                #region 登录第一步
                // Step one scrapes the login page, then asks cardRandom for a fresh random and
                // server date. The later signing and form post use those values together with lt,
                // execution and the form action from the page.
                result = LoginStep1();
                this.random = GetRandom(result);
                this.actionPage = GetActionPage(result);
                this.lt = GetltString(result);
                this.execution = GetexecutionString(result);
                this.serverDate = GetServerDateString(result);
                submit.Parameters.Clear();
                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                // Sent as a JSON POST with no parameters. The response is parsed as JSON before
                // its status is checked.
                submit.ActionPageString = "https://app.singlewindow.cn/cas/cardRandom";

                result = submit.Submit();
                JObject jo = JObject.Parse(result);
                // random and serverDate are replaced only when status equals the exact literal
                // compared here. Any other status throws, so a card login never goes on with the
                // values scraped from the page alone.
                if (jo != null && jo["status"].Value<string>() == "ture")
                {
                    this.random = jo["random"].Value<string>();
                    this.serverDate = jo["serverDate"].Value<string>();
                }
                else
                    throw new Exception("获取Random值失败。");
                #endregion 登录第一步

                #region 登录第二步
                result = LoginStep2();
                #endregion 登录第二步

                //登录第三步
                result = LoginIndexPage();
                // The message appends result, which is empty at this point, so only the step name
                // shows in the error.
                if (result == "") throw new Exception("登录异常(LoginIndexPage)。" + result);

                ReadLoginQyxx();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取验证码图像
        /// </summary>
        /// <returns></returns>
        private System.IO.Stream GetVerifyCodeImage()
        {
            // Fetches the verification code image with the same cookie container as the login page
            // request, so it is requested in the same session. The stream is returned for the
            // dialog to show.
            submit.ActionPageString = "https://app.singlewindow.cn/cas/plat_cas_verifycode_gen";
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = false;

            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            return submit.ReadStreamSubmit();
        }

        /// <summary>
        /// 使用用户名和密码初始化身份
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        private void InitIdentity(string userName, string password)
        {
            string result = "";
            try
            {
                // Only empty strings are rejected. A null user name cannot reach this point
                // through Login because Login checks UserName against "" first.
                if (userName == "" || password == "")
                    throw new Exception("请输入用户名和密码！");

                #region 登录第一步

                result = LoginStep1();
                this.random = GetRandom(result);
                this.actionPage = GetActionPage(result);
                this.lt = GetltString(result);
                this.execution = GetexecutionString(result);
                this.serverDate = GetServerDateString(result);

                // Unlike the card path, a missing execution value stops the user-name login here,
                // before any image is fetched or any dialog is shown.
                if (this.execution == "") throw new Exception("获取execution值失败。");

                System.IO.Stream stream = GetVerifyCodeImage();

                // The dialog gets the first image and a delegate to GetVerifyCodeImage so it can
                // load a new image on request. It shows modally, so the calling thread waits until
                // the user closes it.
                VerifyCodeForm form = new VerifyCodeForm(stream);
                form.RefreshVerifyCodeImage = new VerifyCodeForm.DRefreshVerifyCodeImage(GetVerifyCodeImage);
                // When the dialog is closed with anything other than OK, the method returns
                // without an error and without logging in, and isLogin stays false.
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    submit.ActionPageString = this.actionPage;
                    submit.Parameters.Clear();

                    submit.Parameters.Add(new Parameter("verifyCode", form.VerifyCode));
                    submit.Parameters.Add(new Parameter("swy", userName));
                    // swm carries the password passed through Server.StringToMD5Hash, not the
                    // plain password. The user name goes as swy.
                    submit.Parameters.Add(new Parameter("swm", Server.StringToMD5Hash(password, 0)));
                    submit.Parameters.Add(new Parameter("registerUrlUmp", ""));
                    submit.Parameters.Add(new Parameter("getPwdUrlUmp", ""));
                    submit.Parameters.Add(new Parameter("loginPage", ""));
                    submit.Parameters.Add(new Parameter("lt", this.lt));
                    submit.Parameters.Add(new Parameter("execution", this.execution));
                    // This path posts its own login flag and lpid literals rather than the
                    // swLoginFlag and lpid fields used by the card login.
                    submit.Parameters.Add(new Parameter("swLoginFlag", "cpUP"));
                    submit.Parameters.Add(new Parameter("lpid", "P21"));
                    submit.Parameters.Add(new Parameter("_eventId", "submit"));

                    submit.Method = "POST";
                    submit.AllowAutoRedirect = false;
                    submit.CookieContainer = cookieContainer;
                    submit.ContentType = "application/x-www-form-urlencoded";
                    result = submit.Submit();

                    // A response with a Location header counts as an accepted login. It is
                    // followed only when it contains "ticket", while the index page and company
                    // lookup run for any Location.
                    if (submit.GetResponseHeader()[HttpResponseHeader.Location] != null)
                    {
                        this.actionPage = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();

                        if (this.actionPage.ToLower().IndexOf("ticket") >= 0)
                        {
                            submit.ActionPageString = this.actionPage;
                            submit.Parameters.Clear();
                            result = submit.Submit();

                            if (submit.GetResponseHeader()[HttpResponseHeader.SetCookie] != null && submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString() != "")
                            {
                                Regex regCookie = new Regex(@"JSESSIONID=(?<result>.*)", RegexOptions.IgnoreCase);
                                string[] listCookie = submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString().Split(';');

                                for (int i = 0; i < listCookie.Length; i++)
                                {
                                    Match m = regCookie.Match(listCookie[i]);
                                    if (m.Success)
                                    {
                                        submit.AddCookieHeader(new Uri(Address), "JSESSIONID", m.Result("${result}"));
                                    }
                                    else
                                    {
                                        string[] nameValue = listCookie[i].Split('=');
                                        if (nameValue.Length == 2)
                                            submit.AddCookieHeader(new Uri(Address), nameValue[0].Trim(), nameValue[1].Trim());
                                    }
                                }
                            }
                        }
                        #region 登录第三步
                        result = LoginIndexPage();
                        if (result == "") throw new Exception("登录异常(LoginIndexPage)。" + result);
                        #endregion 登录第三步
                        ReadLoginQyxx();
                    }
                    else
                    {
                        // Any response without a Location is reported with the verification code
                        // message, whatever the server actually returned.
                        throw new Exception("身份验证失败：验证码错误。");
                    }
                }
                #endregion 登录第一步

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 登录中国电子口岸
        /// </summary>
        public void Login()
        {
            // A non-empty UserName selects the password and verification code login. Otherwise the
            // card login runs, using Password as the card password.
            if (UserName != "")
                InitIdentity(UserName, Password);
            else
                InitIdentity();
        }
        /// <summary>
        /// 使用cookie登录中国电子口岸
        /// </summary>
        /// <param name="cookieHeader"></param>
        public void Login(string cookieHeader)
        {
            string result = "";
            try
            {
                // Expects "name=value" pairs separated by ';'. For "JSESSIONID=abc; x=1" two
                // cookies are added under Address, while a pair such as "t=a=b" splits into three
                // pieces and is skipped.
                string[] vl = cookieHeader.Split(';');
                // A new container replaces the old one, so cookies from earlier logins are dropped
                // before the supplied ones are added.
                cookieContainer = new CookieContainer();
                submit.CookieContainer = cookieContainer;

                for (int i = 0; i < vl.Length; i++)
                {
                    string[] fvl = vl[i].Split('=');
                    if (fvl.Length == 2)
                        submit.AddCookieHeader(new Uri(Address), fvl[0].Trim(), fvl[1].Trim());
                }
                //登录第三步
                result = LoginIndexPage();
                if (result == "") throw new Exception("登录异常(LoginIndexPage)。" + result);

                ReadLoginQyxx();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 打开电子口岸功能页面
        /// </summary>
        /// <param name="menuItem"></param>
        public void OpenChinaPort(MenuItem menuItem)
        {
            // The page body is not used. The call matters for the cookies that
            // LoginChinaPortIndexPage stores and for the requests it makes.
            string result = "";

            //登录第四步
            result = LoginChinaPortIndexPage(menuItem);
        }

        /// <summary>
        /// 打开电子口岸进出口报关单页面
        /// </summary>
        public void OpenChinaPort()
        {
            OpenChinaPort(MenuItem.Rtx);
        }

        /// <summary>
        /// 下载出口报关单PDF文件
        /// </summary>
        /// <param name="bsm">报关单号</param>
        public Stream GetBgdPdfData(string bsm)
        {
            // Uses the download with three attempts and always passes 1 as the type.
            return DownloadBgdPDF(bsm, 1);
        }

        /// <summary>
        /// 取得Session
        /// </summary>
        private void GetSession()
        {
            JObject jo;
            string result = "";

            //取得Session
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/commonQuery/getSession";
            submit.Parameters.Clear();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.Method = "POST";

            result = submit.Submit();

            jo = JObject.Parse(result);
            // Reads rdtime from the getSession JSON. A response without it throws a null
            // reference.
            string rdtime = jo["rdtime"].Value<string>();
            // Clear removes every custom request header, so only rdtime remains set afterwards. It
            // then goes out on every later request until the next Clear.
            submit.RequestHeader.Clear();
            submit.RequestHeader.Add("rdtime", rdtime);
        }

        private void GetCrypScript()
        {
            JObject jo;
            string result = "";

            #region 取得Ticket

            //取得getSession
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/commonQuery/getSession";
            submit.Parameters.Clear();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.Method = "POST";

            result = submit.Submit();

            jo = JObject.Parse(result);
            // The same getSession call as GetSession, so rdtime is set before the script request
            // that follows.
            string rdtime = jo["rdtime"].Value<string>();
            submit.RequestHeader.Clear();
            submit.RequestHeader.Add("rdtime", rdtime);

            //取得加密串
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/menuType?_=" + GetCallBackCode();
            submit.Parameters.Clear();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/javascript";
            submit.Encoding = Encoding.UTF8;
            submit.Method = "GET";

            // The whole response body is kept as script text, with no check. Later decoding
            // evaluates it together with the loadMenuTypeStr call.
            CrypScript = submit.Submit();

            #endregion 取得Ticket
        }

        /// <summary>
        /// 生成解码调用脚本
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static string GetDecodeScript(string data)
        {
            // JsonConvert.ToString with a single-quote delimiter escapes the data as a JavaScript
            // string literal. For a'b the result is loadMenuTypeStr('a\'b'), which the script
            // fetched into CrypScript has to define.
            return "loadMenuTypeStr(" + Newtonsoft.Json.JsonConvert.ToString(data, '\'') + ")";
        }

        #region 进出口报关单部分
        /// <summary>
        /// 取得报关单号（进口或者出口）
        /// </summary>
        /// <param name="start_lj_date"></param>
        /// <param name="end_lj_date"></param>
        /// <param name="rate"></param>
        /// <param name="decType"></param>
        /// <returns></returns>
        public DataTable GetBgdList(DateTime start_lj_date, DateTime end_lj_date, int rate, int decType)
        {
            // Any type other than 1 or 2, such as 0 or 3, silently becomes 1 and is written into
            // every row's decType column.
            if (!(decType == 1 || decType == 2)) decType = 1;

            string result = "";
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("decType", typeof(int));
                dt.Columns.Add("entryId", typeof(String));
                dt.Columns.Add("iEDate", typeof(DateTime));
                dt.Columns.Add("iEPort", typeof(String));
                dt.Columns.Add("flagDec", typeof(String));
                dt.Columns.Add("usdPrices", typeof(Decimal));
                dt.Columns.Add("encryptStr", typeof(String));
                dt.TableName = "data";
                dt.AcceptChanges();

                JObject jo, qu;
                DateTime start = start_lj_date;
                // The script is fetched only once per instance. Later calls reuse it without
                // asking getSession for a new rdtime.
                if (CrypScript == "")
                    GetCrypScript();

                do
                {
                    DateTime end;
                    // The range is split into inclusive windows of rate + 1 days. From day 1 to
                    // day 20 with rate 7 the windows are days 1–8, 9–16 and 17–20. Because the
                    // loop is do-while, one window is queried even when the start is after the
                    // end.
                    if (start.AddDays(rate).CompareTo(end_lj_date) > 0)
                        end = end_lj_date;
                    else
                        end = start.AddDays(rate);

                    // The window's paging state is reset here. maxpage starts at 1 so the first
                    // page is always requested before the total is known.
                    int page = 1; int maxpage = 1; int pagesize = 30; int total = 0; int nextrow = 0;

                    #region 分页计算取得数据
                    do
                    {
                        qu = new JObject();
                        qu["entryId"] = "";
                        qu["startDate"] = start.ToString("yyyyMMdd");
                        qu["endDate"] = end.ToString("yyyyMMdd");
                        qu["decType"] = decType.ToString();
                        // curPage goes as a JSON number, while pageSize and decType go as strings.
                        qu["curPage"] = page;
                        qu["pageSize"] = pagesize.ToString();

                        #region 取得数据内容
                        submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
                        submit.Parameters.Clear();
                        // The whole query JSON goes as one unnamed parameter.
                        submit.Parameters.Add(new Parameter("", qu.ToString(Newtonsoft.Json.Formatting.None)));
                        submit.CookieContainer = cookieContainer;
                        submit.ContentType = "application/json";
                        submit.Encoding = Encoding.UTF8;
                        submit.Method = "POST";

                        result = submit.Submit();
                        // The raw response is decoded by running loadMenuTypeStr from CrypScript
                        // on it, and the decoded text is parsed as JSON.
                        result = RunJavaScript.JavaScriptEval(CrypScript, GetDecodeScript(result));

                        jo = JObject.Parse(result);

                        // Response code 30001 triggers one signed retry of the same query. A retry
                        // that returns 30001 again is not repeated, and its result is checked
                        // below like any other response.
                        if (jo["responseCode"].Value<string>() == "30001")
                        {
                            //登录第五步
                            #region 获取进出口报关单号
                            //TICKET签名
                            string ticket = this.IcCard + "||" + start.ToString("yyyyMMdd") + end.ToString("yyyyMMdd");
                            TaskService task = new TaskService();
                            task.ChinaPortCAPassword = this.Password;
                            string CASignedString = task.ChinaPortSignData(ticket);
                            if (CASignedString != "")
                            {
                                submit.Parameters.Clear();
                                submit.Parameters.Add(new Parameter("", qu.ToString(Newtonsoft.Json.Formatting.None)));

                                submit.Method = "POST";
                                submit.ContentType = "application/json";
                                submit.Encoding = Encoding.UTF8;
                                submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
                                // The verification headers are added only for this retry and
                                // removed right after it, so later requests do not carry them.
                                // Exceptions from the submit skip that removal.
                                submit.RequestHeader.Add("isVerify", "1");
                                submit.RequestHeader.Add("sign", CASignedString);
                                result = submit.Submit();

                                submit.RequestHeader.Remove("isVerify");
                                submit.RequestHeader.Remove("sign");

                                result = RunJavaScript.JavaScriptEval(CrypScript, GetDecodeScript(result));

                                jo = JObject.Parse(result);
                            }
                            else
                            {
                                throw new Exception("签名值生成失败！");
                            }
                            #endregion 获取进口报关单号
                        }

                        if (jo["responseData"] != null)
                        {
                            // total is taken from every page response, and maxpage is recomputed
                            // from it. A total of 30 with pagesize 30 gives one page, and 31 gives
                            // two.
                            total = int.Parse(jo["responseData"]["total"].Value<string>());
                            if (total % pagesize == 0)
                                maxpage = total / pagesize;
                            else
                                maxpage = total / pagesize + 1;

                            // A zero total leaves this window at once, skipping both the rows and
                            // the eight-second pause.
                            if (total == 0)
                            {
                                break;
                            }

                            JArray ja = (JArray)jo["responseData"]["rows"];
                            for (int i = 0; i < ja.Count; i++)
                            {
                                DataRow r = dt.NewRow();
                                r["decType"] = decType;
                                r["entryId"] = ja[i]["entryId"].Value<string>();
                                // Only the first eight characters of iEDate are parsed, as
                                // yyyyMMdd with invariant culture. A value shorter than eight
                                // characters throws.
                                r["iEDate"] = DateTime.ParseExact(ja[i]["iEDate"].Value<string>().Substring(0, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                                r["iEPort"] = "";
                                r["flagDec"] = ja[i]["flagDec"].Value<string>();
                                // usdPrices is converted with the thread's current culture, so the
                                // decimal separator follows the machine settings.
                                r["usdPrices"] = System.Convert.ToDecimal(ja[i]["usdPrices"].Value<string>());
                                r["encryptStr"] = ja[i]["encryptStr"].Value<string>();
                                dt.Rows.Add(r);
                                nextrow++;
                            }
                        }
                        else
                        {
                            throw new Exception("报关单列表获取失败！");
                        }

                        page++;
                        #endregion 取得数据内容

                        // Every page that returns rows is followed by an eight-second pause, so a
                        // range with three windows of two pages each takes at least 48 seconds.
                        Thread.Sleep(8000);
                    } while (page <= maxpage);
                    #endregion 分页计算取得数据

                    // The next window starts the day after the current window's end whenever the
                    // end was not clamped. With rate 7 the start moves from day 1 to day 9.
                    start = start.AddDays(rate + 1);
                } while (start.CompareTo(end_lj_date) <= 0);

                BgdList = dt;

                return dt;
            }
            catch (Exception ex)
            {
                // When a response was received, the original message is rethrown with the last
                // response text as the inner exception so a caller can inspect it. BgdList is left
                // unchanged.
                if (result != "")
                    throw new Exception(ex.Message, new Exception(result));
                else
                    throw ex;
            }
        }

        /// <summary>
        /// 按申报报关单号取得查询信息
        /// </summary>
        /// <param name="bsm"></param>
        /// <param name="decType"></param>
        /// <returns></returns>
        public DataTable GetBgdList(string bsm, int decType)
        {
            // As in the range query, any type other than 1 or 2 is turned into 1.
            if (!(decType == 1 || decType == 2)) decType = 1;

            DataTable dt = new DataTable();
            dt.Columns.Add("decType", typeof(int));
            dt.Columns.Add("entryId", typeof(String));
            dt.Columns.Add("iEDate", typeof(DateTime));
            dt.Columns.Add("iEPort", typeof(String));
            dt.Columns.Add("flagDec", typeof(String));
            dt.Columns.Add("usdPrices", typeof(Decimal));
            dt.Columns.Add("encryptStr", typeof(String));
            dt.TableName = "data";
            dt.AcceptChanges();


            JObject jo, qu;
            string result = "";
            if (CrypScript == "")
                GetCrypScript();
            // Single-number queries use pages of 10 and stop once the collected row count reaches
            // total, instead of computing a page count.
            int page = 1; int pagesize = 10; int total = 0; int nextrow = 0;

            #region 分页计算取得数据
            do
            {
                qu = new JObject();
                qu["entryId"] = bsm;
                qu["startDate"] = "";
                qu["endDate"] = "";
                qu["decType"] = decType.ToString();
                qu["curPage"] = page;
                qu["pageSize"] = pagesize.ToString();


                #region 取得数据内容

                //提交表单
                submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", qu.ToString(Newtonsoft.Json.Formatting.None)));

                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Method = "POST";

                result = submit.Submit();

                //解析并使用解码
                result = RunJavaScript.JavaScriptEval(CrypScript, GetDecodeScript(result));

                jo = JObject.Parse(result);

                // Same signed retry as the range query, but the ticket is the card number, "||"
                // and the entry number, for example "C||123".
                if (jo["responseCode"].Value<string>() == "30001")
                {
                    //登录第五步
                    #region 获取报关单（进出口）数量
                    //TICKET签名
                    string ticket = this.IcCard + "||" + bsm;
                    TaskService task = new TaskService();
                    task.ChinaPortCAPassword = this.Password;
                    string CASignedString = task.ChinaPortSignData(ticket);
                    if (CASignedString != "")
                    {
                        submit.Parameters.Clear();
                        submit.Parameters.Add(new Parameter("", qu.ToString(Newtonsoft.Json.Formatting.None)));

                        submit.Method = "POST";
                        submit.ContentType = "application/json";
                        submit.Encoding = Encoding.UTF8;
                        submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
                        submit.RequestHeader.Add("isVerify", "1");
                        submit.RequestHeader.Add("sign", CASignedString);
                        result = submit.Submit();

                        submit.RequestHeader.Remove("isVerify");
                        submit.RequestHeader.Remove("sign");

                        result = RunJavaScript.JavaScriptEval(CrypScript, GetDecodeScript(result));

                        jo = JObject.Parse(result);
                    }
                    else
                    {
                        throw new Exception("签名值生成失败！");
                    }
                    #endregion 获取报关单（进出口）数量
                }

                // Unlike the range query, responseData is not checked first, so a response without
                // it fails with a null reference rather than a message.
                total = int.Parse(jo["responseData"]["total"].Value<string>());

                //报关单总数
                if (total == 0)
                {
                    break;
                }

                JArray ja = (JArray)jo["responseData"]["rows"];
                for (int i = 0; i < ja.Count; i++)
                {
                    DataRow r = dt.NewRow();
                    r["decType"] = decType;
                    r["entryId"] = ja[i]["entryId"].Value<string>();
                    r["iEDate"] = DateTime.ParseExact(ja[i]["iEDate"].Value<string>().Substring(0, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    r["iEPort"] = "";
                    r["flagDec"] = ja[i]["flagDec"].Value<string>();
                    r["usdPrices"] = System.Convert.ToDecimal(ja[i]["usdPrices"].Value<string>());
                    r["encryptStr"] = ja[i]["encryptStr"].Value<string>();
                    dt.Rows.Add(r);
                    nextrow++;
                }

                // No pause is made between pages here, and the table is returned without being
                // stored in BgdList.
                page++;
                #endregion 取得数据内容
            } while (nextrow < total);
            #endregion 分页计算取得数据

            return dt;
        }
        /// <summary>
        /// 读取进出口报关单状态
        /// </summary>
        /// <param name="bsm"></param>
        /// <param name="decType"></param>
        /// <returns></returns>
        private string GetBgdFlagDec(string bsm, int decType)
        {
            DataRow[] r;
            DataTable dt = GetBgdList(bsm, decType);
            r = dt.Select("entryId='" + bsm + "'");
            if (r.Length > 0)
                return (string)r[0]["flagDec"];
            else
                return "";
        }

        /// <summary>
        /// 报关单重发股单接口
        /// </summary>
        /// <param name="bsm"></param>
        /// <param name="decType"></param>
        public void Resend(string bsm, int decType)
        {
            // The record is looked up first, and only its first row is checked for date and
            // status. An empty result throws the not-found message at the end.
            DataTable dt = GetBgdList(bsm, decType);
            if (dt.Rows.Count > 0)
            {
                string flag_dec = "";
                DateTime d = System.Convert.ToDateTime(dt.Rows[0]["iEDate"]);
                // The request is refused until seven days after iEDate. With iEDate on day 10 the
                // call throws through day 16 and is allowed from day 17.
                if (DateTime.Now.Date.CompareTo(d.AddDays(7)) < 0)
                    throw new Exception("暂不支持报关出口未满7天的报关单信息重发！");

                flag_dec = (string)dt.Rows[0]["flagDec"];
                if (flag_dec == "")
                    throw new Exception("获取报关单状态失败！");
                // A flagDec of "5" blocks the resend. An empty flagDec is rejected just before
                // that check.
                if (flag_dec == "5")
                    throw new Exception("该票报关单当前为【申请重发成功，待发送】状态，无法重复发送！");

                Thread.Sleep(8000);
                string result = "";

                //第二步获取签名字串
                #region 
                string _ticketA = bsm + "RTXJGNaN";
                // signString
                string signString = "";

                // The entry number with the fixed suffix is signed with the card password. Unlike
                // the query methods, an empty signature is not checked before it is sent.
                TaskService task = new TaskService();
                task.ChinaPortCAPassword = this.Password;
                signString = task.ChinaPortSignData(_ticketA);


                submit.Parameters.Clear();
                // The body is built by string concatenation, with the entry number in both ids and
                // msgType.
                submit.Parameters.Add(new Parameter("", "{\"ids\":\"" + bsm + "\",\"msgType\":\"RTXJG\"}"));

                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/send1";
                // The signature and the signed text go as request headers and are removed after
                // the submit, so later requests do not carry them.
                submit.RequestHeader.Add("signString", signString);
                submit.RequestHeader.Add("originalData", _ticketA);
                result = submit.Submit();

                submit.RequestHeader.Remove("signString");
                submit.RequestHeader.Remove("originalData");

                // This response is parsed as JSON directly, without the CrypScript decoding that
                // the query responses go through.
                JObject jo = JObject.Parse(result);

                // Any response code other than "100" throws the server's msg text as the exception
                // message.
                if (jo["responseCode"].Value<string>() != "100")
                    throw new Exception(jo["msg"].Value<string>());
                #endregion 
            }
            else
            {
                throw new Exception("该条报关单不存在！");
            }
        }
        /// <summary>
        /// 获取报关单加密字串
        /// </summary>
        /// <param name="bsm"></param>
        /// <param name="decType"></param>
        /// <returns></returns>
        private string GetBgdEncryptStr(string bsm, int decType)
        {
            DataRow[] r;
            // The cached range result is searched first, so no request is sent when the number is
            // already in BgdList, whatever type it was queried with.
            if ((BgdList != null))
            {
                r = BgdList.Select("entryId='" + bsm + "'");
                if (r.Length > 0)
                    return (string)r[0]["encryptStr"];
            }

            // On a cache miss a single-number query runs. If it finds nothing, "" is returned, and
            // GetBgdData then posts an empty encryptStr.
            DataTable dt = GetBgdList(bsm, decType);
            r = dt.Select("entryId='" + bsm + "'");
            if (r.Length > 0)
                return (string)r[0]["encryptStr"];
            else
                return "";
        }
        /// <summary>
        /// 读取进出口报关单内容
        /// </summary>
        /// <param name="bsm"></param>
        /// <param name="decType"></param>
        /// <returns></returns>
        public string GetBgdData(string bsm, int decType)
        {
            // Passes an empty encryption string, which makes the three-argument overload look it
            // up first.
            return GetBgdData(bsm, decType, "");
        }

        /// <summary>
        /// 实现进出口报关单内容下载
        /// </summary>
        /// <param name="bsm"></param>
        /// <param name="decType"></param>
        /// <param name="encryptStr"></param>
        public string GetBgdData(string bsm, int decType, string encryptStr)
        {
            if (!(decType == 1 || decType == 2)) decType = 1;
            // The eight-second pause comes before any lookup or request, so each call takes at
            // least that long.
            Thread.Sleep(8000);

            JObject jo;
            string result = "";

            // The lookup can itself send a paged query, which also fetches CrypScript if it is
            // still empty.
            if (encryptStr == "") encryptStr = GetBgdEncryptStr(bsm, decType);

            // Either branch refreshes rdtime. A first call fetches the script, which includes
            // getSession, and later calls only call getSession.
            if (CrypScript == "")
                GetCrypScript();
			else
                GetSession();

            submit.Parameters.Clear();
            // The body is built by string concatenation, so entry number and encryptStr are
            // inserted without JSON escaping.
            submit.Parameters.Add(new Parameter("", "{\"entryId\":\"" + bsm + "\",\"encryptStr\":\"" + encryptStr + "\",\"decType\":\"" + decType.ToString() + "\"}"));

            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/viewDetail";

            result = submit.Submit();
            result = RunJavaScript.JavaScriptEval(CrypScript, GetDecodeScript(result));

            jo = JObject.Parse(result);

            // The same 30001 signed retry as in the list queries, with the ticket formed from the
            // card number and the entry number.
            if (jo["responseCode"].Value<string>() == "30001")
            {
                //登录第五步
                #region 取得加重文件
                //TICKET签名
                string ticket = this.IcCard + "||" + bsm;
                TaskService task = new TaskService();
                task.ChinaPortCAPassword = this.Password;
                string CASignedString = task.ChinaPortSignData(ticket);
                if (CASignedString != "")
                {
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", "{\"entryId\":\"" + bsm + "\",\"encryptStr\":\"" + encryptStr + "\",\"decType\":\"" + decType.ToString() + "\"}"));

                    submit.Method = "POST";
                    submit.ContentType = "application/json";
                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/viewDetail";
                    submit.RequestHeader.Add("isVerify", "1");
                    submit.RequestHeader.Add("sign", CASignedString);
                    result = submit.Submit();

                    submit.RequestHeader.Remove("isVerify");
                    submit.RequestHeader.Remove("sign");

                    result = RunJavaScript.JavaScriptEval(CrypScript, GetDecodeScript(result));

                    jo = JObject.Parse(result);
                }
                else
                {
                    throw new Exception("签名值生成失败！");
                }
                #endregion 取得加重文件
            }

            // Any final response code other than "100", including a second 30001, throws the
            // server's responseMessage.
            if (jo["responseCode"].Value<string>() != "100")
                throw new Exception(jo["responseMessage"].Value<string>());

            // Returns responseData as compact JSON text, leaving parsing to the caller.
            return jo["responseData"].ToString(Newtonsoft.Json.Formatting.None);
        }
        /// <summary>
        /// 取得报关单中信息，包括格式信息也有（版本有些陈旧）
        /// </summary>
        /// <param name="bsm"></param>
        /// <param name="decType"></param>
        /// <returns></returns>
        public string GetBgdPrintData(string bsm, int decType)
        {
            if (!(decType == 1 || decType == 2)) decType = 1;

            JObject jo;
            string result = "";
            // rdtime is refreshed only when the script is fetched for the first time.
            if (CrypScript == "")
                GetCrypScript();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", "{\"entryId\":\"" + bsm + "\",\"decType\":\"" + decType.ToString() + "\"}"));

            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/queryPrintData";

            result = submit.Submit();
            result = RunJavaScript.JavaScriptEval(CrypScript, GetDecodeScript(result));

            jo = JObject.Parse(result);

            // This method has no 30001 retry, so such a response throws its responseMessage at
            // once.
            if (jo["responseCode"].Value<string>() != "100")
                throw new Exception(jo["responseMessage"].Value<string>());

            return jo["responseData"].ToString(Newtonsoft.Json.Formatting.None);
        }
        /// <summary>
        /// 下载进出口报关单PDF
        /// </summary>
        /// <param name="bsm"></param>
        /// <param name="decType"></param>
        /// <returns></returns>
        public Stream DownloadBgdPDF(string bsm, int decType)
        {
            if (!(decType == 1 || decType == 2)) decType = 1;

            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "text/html";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/preview/" + bsm + "," + decType.ToString();

            //报关单PDF文件较大，可能会要一定的时间
            MemoryStream ms = null;
            // Up to three GET attempts, with a three-second pause after each empty stream. Empty,
            // empty and then data returns the data after six seconds of waiting. Three empty
            // results return the last empty stream after nine seconds, never null.
            for (int i = 0; i < 3; i++)
            {
                ms = submit.ReadMemoryStreamSubmit();

                if (ms.Length == 0)
                    Thread.Sleep(3000);
                else
                    return ms;
            }

            return ms;
        }

        /// <summary>
        /// 下载报关单XML文件
        /// </summary>
        /// <param name="start_lj_date"></param>
        /// <param name="end_lj_date"></param>
        /// <param name="decType"></param>
        /// <returns></returns>
        public string[] GetBgdXmlData(DateTime start_lj_date, DateTime end_lj_date, int decType)
        {
            if (!(decType == 1 || decType == 2)) decType = 1;

            List<string> vl = new List<string>();

            JObject jo, qu;
            string result = "";
            DateTime start = start_lj_date;
            if (CrypScript == "")
                GetCrypScript();
            do
            {
                DateTime end;
                // Windows span 31 inclusive days and the next window starts 31 days later. Day 1
                // to day 45 gives days 1–31 and 32–45, and no window overlaps.
                if (start.AddDays(30).CompareTo(end_lj_date) > 0)
                    end = end_lj_date;
                else
                    end = start.AddDays(30);

                qu = new JObject();
                // The certificate number comes from the card login, so after a user-name login
                // certno is sent empty.
                qu["certno"] = this.CertNo;
                qu["entryId"] = "";
                qu["startDate"] = start.ToString("yyyyMMdd");
                qu["endDate"] = end.ToString("yyyyMMdd");
                qu["decType"] = decType.ToString();
                qu["path"] = null;

                #region 取得数据内容
                submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/billQueryDownload";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", qu.ToString(Newtonsoft.Json.Formatting.None)));
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Method = "POST";

                // These responses are parsed as JSON directly. The script is still fetched above,
                // which also sets rdtime.
                result = submit.Submit();

                jo = JObject.Parse(result);

                if (jo["responseCode"].Value<string>() == "30001")
                {
                    //登录第五步
                    #region 获取进出口报关单号
                    //TICKET签名
                    string ticket = this.IcCard + "||" + start.ToString("yyyyMMdd") + end.ToString("yyyyMMdd");
                    TaskService task = new TaskService();
                    task.ChinaPortCAPassword = this.Password;
                    string CASignedString = task.ChinaPortSignData(ticket);
                    if (CASignedString != "")
                    {
                        submit.Parameters.Clear();
                        submit.Parameters.Add(new Parameter("", qu.ToString(Newtonsoft.Json.Formatting.None)));

                        submit.Method = "POST";
                        submit.ContentType = "application/json";
                        submit.Encoding = Encoding.UTF8;
                        submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/billQueryDownload";
                        submit.RequestHeader.Add("isVerify", "1");
                        submit.RequestHeader.Add("sign", CASignedString);
                        result = submit.Submit();

                        submit.RequestHeader.Remove("isVerify");
                        submit.RequestHeader.Remove("sign");

                        jo = JObject.Parse(result);
                    }
                    else
                    {
                        throw new Exception("签名值生成失败！");
                    }
                    #endregion 获取进出口报关单号
                }

                // Only windows with at least one entry add a string, so the array can be shorter
                // than the number of windows, or empty.
                if (jo["responseCode"].Value<string>() == "100")
                {
                    JObject r = (JObject)jo["responseData"];

                    if (((JArray)r["entryIdList"]).Count > 0)
                    {
                        string s = r["returnxml"].Value<string>();
                        // returnxml is decrypted by the native routine with the instance Password,
                        // the same value used as the card password.
                        s = XMLDecrypt(this.Password, s);
                        vl.Add(s);
                    }
                }
                else
                {
                    // Any code other than "100" stops the whole export, and the XML from earlier
                    // windows is discarded with it.
                    throw new Exception(jo["responseMessage"] != null ? jo["responseMessage"].Value<string>() : "报关单XML下载失败！");
                }
                #endregion 取得数据内容

                start = start.AddDays(31);
            } while (start.CompareTo(end_lj_date) <= 0);

            return vl.ToArray();
        }
        #endregion 进出口报关单部分

        #region 国际贸易货物备案清单查询
        /// <summary>
        /// 输入委托协议编号，获取委托协议编号清单
        /// </summary>
        /// <param name="consignNo"></param>
        public DataTable GetConsignList(string consignNo)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("entryId", typeof(String));
            dt.Columns.Add("iEDate", typeof(DateTime));
            dt.Columns.Add("seqNo", typeof(String));
            dt.Columns.Add("seqNoL", typeof(String));
            dt.Columns.Add("seqNoString", typeof(String));
            dt.TableName = "data";
            dt.AcceptChanges();

            JObject jo, qu;
            string result = "";
            int page = 1; int pagesize = 10; int total = 0; int nextrow = 0;

            #region 分页计算取得数据
            do
            {
                qu = new JObject();
                qu["tradeName"] = this.Cpname;
                qu["tradeCode"] = this.Cpcode;

                // The kind of search follows the input length: 15 characters fills consignNoL, 17
                // fills consignNo, 10 fills agentCode, and any other length is sent as agentName.
                // The other three fields are sent empty.
                switch (consignNo.Length)
                {
                    case 15://出境操作编号
                        qu["agentName"] = "";
                        qu["agentCode"] = "";
                        qu["consignNo"] = "";
                        qu["consignNoL"] = consignNo;
                        break;
                    case 17://合同备案号
                        qu["agentName"] = "";
                        qu["agentCode"] = "";
                        qu["consignNo"] = consignNo;
                        qu["consignNoL"] = "";
                        break;
                    case 10://操作企业代码
                        qu["agentName"] = "";
                        qu["agentCode"] = consignNo;
                        qu["consignNo"] = "";
                        qu["consignNoL"] = "";
                        break;
                    default:
                        qu["agentName"] = consignNo;
                        qu["agentCode"] = "";
                        qu["consignNo"] = "";
                        qu["consignNoL"] = "";
                        break;
                }
                qu["declDateStart"] = "";
                qu["declDateEnd"] = "";
                qu["entryId"] = "";
                qu["curPage"] = page;
                qu["pageSize"] = pagesize.ToString();

                #region 取得数据内容
                submit.ActionPageString = "https://i.chinaport.gov.cn/acdserver/sw/acd/agrInfoQueryController/query";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", qu.ToString(Newtonsoft.Json.Formatting.None)));
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Method = "POST";

                result = submit.Submit();
                jo = JObject.Parse(result);

                // Any response code other than "0" ends paging without an error, so the caller
                // gets the rows collected so far, possibly none.
                if (jo["responseCode"].Value<string>() != "0")
                {
                    break;
                }

                total = int.Parse(jo["responseData"]["total"].Value<string>());

                //报关单总数
                if (total == 0)
                {
                    break;
                }

                JArray ja = (JArray)jo["responseData"]["rows"];
                for (int i = 0; i < ja.Count; i++)
                {
                    DataRow r = dt.NewRow();
                    r["entryId"] = ja[i]["entryId"].Value<string>();
                    // Rows without iEDate keep DBNull in that column. Otherwise the first ten
                    // characters are converted with the current culture.
                    if (ja[i]["iEDate"] != null && ja[i]["iEDate"].Value<string>() != null)
                        r["iEDate"] = System.Convert.ToDateTime(ja[i]["iEDate"].Value<string>().Substring(0, 10));
                    r["seqNo"] = ja[i]["seqNo"].Value<string>();
                    r["seqNoL"] = ja[i]["seqNoL"].Value<string>();
                    r["seqNoString"] = ja[i]["seqNoString"].Value<string>();
                    dt.Rows.Add(r);
                    nextrow++;
                }

                page++;
                #endregion 取得数据内容
            } while (nextrow < total);
            #endregion 分页计算取得数据

            return dt;
        }

        public Stream DownloadConsignPDF(string seqNoString)
        {
            string fileName = "";
            // The name is ten characters picked by Random from chars, followed by ".pdf", and
            // becomes the last URL path segment, so each call uses a new name.
            string chars = "ABCDEFGHJKMNPQRSTWXYZabcdefhijkmnprstwxyz2345678";
            int length = 10;
            Random rd = new Random();

            for (int i = 0; i < length; i++)
            {
                fileName += chars[rd.Next(0, chars.Length - 1)];
            }
            fileName += ".pdf";

            JObject jo, qu;
            string result = "";
            qu = new JObject();
            // The sequence string is URL-encoded twice. "A B" becomes "A+B" and then "A%2bB".
            qu["seqNo"] = System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode(seqNoString));

            submit.ActionPageString = "https://i.chinaport.gov.cn/acdserver/sw/acd/acdPrint/pcdAgrInfo/ftlDirect/" + fileName;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", qu.ToString(Newtonsoft.Json.Formatting.None)));
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.Method = "POST";

            result = submit.Submit();
            jo = JObject.Parse(result);

            // The JSON must hold an ok flag. When it is true, data.pdf is decoded from Base64 into
            // a memory stream rewound to position 0.
            if (jo["ok"].Value<bool>() == true)
            {
                byte[] bl = System.Convert.FromBase64String(jo["data"]["pdf"].Value<string>());
                MemoryStream ms = new MemoryStream();
                ms.Write(bl, 0, bl.Length);
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            else
            {
                // A false ok returns null rather than throwing, so callers must check for it.
                return null;
            }
        }
        #endregion 国际贸易货物备案清单查询
        #endregion 方法

        /// <summary>
        /// 获取报关单列表
        /// </summary>
        /// <param name="start_lj_date"></param>
        /// <param name="end_lj_date"></param>
        /// <param name="rate"></param>
        /// <returns></returns>
        public DataTable GetBgdList(System.DateTime start_lj_date, System.DateTime end_lj_date, int rate)
        {
            // Same windowing, paging, signed retry and pauses as the four-argument overload, but
            // the type is fixed at "1" and the table has no decType column.
            string requestString = "";
            try
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("entryId", typeof(string));
                dt.Columns.Add("iEDate", typeof(DateTime));
                dt.Columns.Add("iEPort", typeof(string));
                dt.Columns.Add("flagDec", typeof(string));
                dt.Columns.Add("usdPrices", typeof(decimal));
                dt.Columns.Add("encryptStr", typeof(string));
                dt.TableName = "data";
                dt.AcceptChanges();

                JObject json, json2;
                DateTime start_lj_dateLS = start_lj_date;
                if (CrypScript == "")GetCrypScript();
                do
                {
                    DateTime end_lj_dateLS;
                    if (start_lj_dateLS.AddDays(rate).CompareTo(end_lj_date) > 0)
                        end_lj_dateLS = end_lj_date;
                    else
                        end_lj_dateLS = start_lj_dateLS.AddDays(rate);
                    int currentPage = 1;
                    int numberPage = 1;
                    int pageSize = 30;
                    int total = 0;
                    int num = 0;
                    do
                    {
                        json = new JObject();
                        json["entryId"] = "";
                        json["startDate"] = start_lj_dateLS.ToString("yyyyMMdd");
                        json["endDate"] = end_lj_dateLS.ToString("yyyyMMdd");
                        json["decType"] = "1";
                        json["curPage"] = currentPage;
                        json["pageSize"] = pageSize.ToString();

                        submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
                        submit.Parameters.Clear();
                        submit.Parameters.Add(new Parameter("", json.ToString(Formatting.None)));
                        submit.CookieContainer = cookieContainer;
                        submit.ContentType = "application/json";
                        submit.Encoding = Encoding.UTF8;
                        submit.Method = "POST";
                        requestString = submit.Submit();
                        requestString = RunJavaScript.JavaScriptEval(CrypScript, "loadMenuTypeStr(" + JsonConvert.ToString(requestString, '\'') + ")");
                        json2 = JObject.Parse(requestString);
                        //二次提交（验证IC卡）
                        if (json2["responseCode"].Value<string>() == "30001")
                        {
                            string needRawData = IcCard + "||" + start_lj_dateLS.ToString("yyyyMMdd") + end_lj_dateLS.ToString("yyyyMMdd");
                            TaskService task = new TaskService();
                            task.ChinaPortCAPassword = this.Password;
                            string signedData = task.ChinaPortSignData(needRawData);
                            if (signedData != "")
                            {
                                submit.Parameters.Clear();
                                submit.Parameters.Add(new Parameter("", json.ToString(Formatting.None)));
                                submit.Method = "POST";
                                submit.ContentType = "application/json";
                                submit.Encoding = Encoding.UTF8;
                                submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
                                submit.RequestHeader.Add("isVerify", "1");
                                submit.RequestHeader.Add("sign", signedData);
                                requestString = submit.Submit();
                                submit.RequestHeader.Remove("isVerify");
                                submit.RequestHeader.Remove("sign");

                                requestString = RunJavaScript.JavaScriptEval(CrypScript, "loadMenuTypeStr(" + JsonConvert.ToString(requestString, '\'') + ")");
                                json2 = JObject.Parse(requestString);
                            }
                            else
                            {
                                throw new Exception("签名值生成失败！");
                            }
                        }
                        if (json2["responseData"] != null)
                        {
                            total = int.Parse(json2["responseData"]["total"].Value<string>());
                            // This rounds the page count up. For example, total 61 with pageSize
                            // 30 gives 2 full pages plus 1, so 3 pages.
                            if (total % pageSize == 0)
                                numberPage = total / pageSize;
                            else
                                numberPage = total / pageSize + 1;
                            if (total == 0)
                            {
                                break;
                            }
                            JArray json3 = (JArray)json2["responseData"]["rows"];
                            for (int j = 0; j < json3.Count; j++)
                            {
                                DataRow dr = dt.NewRow();
                                dr["entryId"] = json3[j]["entryId"].Value<string>();
                                // A null format provider makes ParseExact use the current culture,
                                // although the yyyyMMdd digits do not depend on it.
                                dr["iEDate"] = DateTime.ParseExact(json3[j]["iEDate"].Value<string>().Substring(0, 8), "yyyyMMdd", null);
                                dr["iEPort"] = "";
                                dr["flagDec"] = json3[j]["flagDec"].Value<string>();
                                dr["usdPrices"] = Convert.ToDecimal(json3[j]["usdPrices"].Value<string>());
                                dr["encryptStr"] = json3[j]["encryptStr"].Value<string>();
                                dt.Rows.Add(dr);
                                num++;
                            }
                        }
                        else
                        {
                            throw new Exception("报关单列表获取失败！");
                        }
                        currentPage++;
                        System.Threading.Thread.Sleep(8000);
                    } while (currentPage <= numberPage);
                    // The next window starts rate + 1 days later, matching the four-argument
                    // overload.
                    start_lj_dateLS = start_lj_dateLS.AddDays(rate + 1);
                } while (start_lj_dateLS.CompareTo(end_lj_date) <= 0);
                // The result replaces the cache read by GetBgdEncryptStr, and the previous table
                // is dropped.
                BgdList = dt;
                return dt;
            }
            catch (Exception ex)
            {
                if(requestString!="")
                    throw new Exception(ex.Message, new Exception(requestString));
                else
                    throw ex;
            }
        }

        /// <summary>
        /// 获取报关单列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetBgdList(string bsm)
        {
            // Single-number query with the type fixed at "1", pages of 10 and no pause. Paging
            // ends when the collected rows reach total.
            DataTable dt = new DataTable();
            dt.Columns.Add("entryId", typeof(string));
            dt.Columns.Add("iEDate", typeof(DateTime));
            dt.Columns.Add("iEPort", typeof(string));
            dt.Columns.Add("flagDec", typeof(string));
            dt.Columns.Add("usdPrices", typeof(decimal));
            dt.Columns.Add("encryptStr", typeof(string));
            dt.TableName = "data";
            dt.AcceptChanges();

            JObject json, json2;
            string requestString = "";
            if (CrypScript == "") GetCrypScript();
            int currentPage = 1;
            int pageSize = 10;//每页条数
            int total = 0;
            int records = 0;
            do
            {
                json2 = new JObject();
                json2["entryId"] = bsm;
                json2["startDate"] = "";
                json2["endDate"] = "";
                json2["decType"] = "1";
                json2["curPage"] = currentPage;
                json2["pageSize"] = pageSize.ToString();

                submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json2.ToString(Formatting.None)));
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Method = "POST";
                requestString = submit.Submit();
                requestString = RunJavaScript.JavaScriptEval(CrypScript, "loadMenuTypeStr(" + JsonConvert.ToString(requestString, '\'') + ")");
                json = JObject.Parse(requestString);
                //二次提交（验证IC卡）
                if (json["responseCode"].Value<string>() == "30001")
                {
                    // The signed ticket is the card number, "||" and the entry number, as in the
                    // typed overload.
                    string needRawData = IcCard + "||" + bsm;
                    TaskService task = new TaskService();
                    task.ChinaPortCAPassword = this.Password;
                    string signedData = task.ChinaPortSignData(needRawData);
                    if (signedData != "")
                    {
                        submit.Parameters.Clear();
                        submit.Parameters.Add(new Parameter("", json2.ToString(Formatting.None)));
                        submit.Method = "POST";
                        submit.ContentType = "application/json";
                        submit.Encoding = Encoding.UTF8;
                        submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
                        submit.RequestHeader.Add("isVerify", "1");
                        submit.RequestHeader.Add("sign", signedData);
                        requestString = submit.Submit();
                        submit.RequestHeader.Remove("isVerify");
                        submit.RequestHeader.Remove("sign");

                        requestString = RunJavaScript.JavaScriptEval(CrypScript, "loadMenuTypeStr(" + JsonConvert.ToString(requestString, '\'') + ")");
                        json = JObject.Parse(requestString);
                    }
                    else
                    {
                        throw new Exception("签名值生成失败！");
                    }
                }
                total = int.Parse(json["responseData"]["total"].Value<string>());
                if (total == 0)
                {
                    break;
                }
                JArray json3 = (JArray)json["responseData"]["rows"];
                for (int j = 0; j < json3.Count; j++)
                {
                    DataRow dr = dt.NewRow();
                    dr["entryId"] = json3[j]["entryId"].Value<string>();
                    dr["iEDate"] = DateTime.ParseExact(json3[j]["iEDate"].Value<string>().Substring(0, 8), "yyyyMMdd", null);
                    dr["iEPort"] = "";
                    dr["flagDec"] = json3[j]["flagDec"].Value<string>();
                    dr["usdPrices"] = Convert.ToDecimal(json3[j]["usdPrices"].Value<string>());
                    dr["encryptStr"] = json3[j]["encryptStr"].Value<string>();
                    dt.Rows.Add(dr);
                    records++;
                }
                currentPage++;
            } while (records < total);
            return dt;
        }

        /// <summary>
        /// 获取报关单指纹数据
        /// </summary>
        /// <param name="bsm"></param>
        /// <returns></returns>
        string GetBgdEncryptStr(string bsm)
        {
            DataRow[] dr;
            // Concatenating with "" turns a null number into "", and each single quote is doubled
            // for the DataTable filter. "12'3" becomes "12''3".
            string filterValue = ("" + bsm).Replace("'", "''");
            if (BgdList != null)
            {
                dr = BgdList.Select("entryId='" + filterValue + "'");
                if (dr.Length > 0)
                    return (string)dr[0]["encryptStr"];
            }
            // The query is sent with the original number, and only the local filter uses the
            // escaped form.
            DataTable dt = GetBgdList(bsm);
            dr = dt.Select("entryId='" + filterValue + "'");
            if (dr.Length > 0)
                return (string)dr[0]["encryptStr"];
            else
                return "";
        }

        /// <summary>
        /// 获取报关单详细数据
        /// </summary>
        /// <param name="bsm"></param>
        /// <returns></returns>
        public string GetBgdData(string bsm)
        {
            // The eight-second pause comes before the lookup and request, as in the typed
            // overload.
            System.Threading.Thread.Sleep(8000);
            JObject json;
            string requestString = "";
            string encryptStr = GetBgdEncryptStr(bsm);
            // Unlike the typed overload, an already fetched script is reused without calling
            // getSession again, so rdtime keeps the value from the last refresh.
            if (CrypScript == "") GetCrypScript();
            submit.Parameters.Clear();
            // The type is fixed at "1" in the body, both here and in the signed retry below.
            submit.Parameters.Add(new Parameter("", 
                "{\"entryId\":\"" + bsm + "\",\"encryptStr\":\"" + encryptStr + "\",\"decType\":\"1\"}"));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/viewDetail";
            requestString = submit.Submit();
            requestString = RunJavaScript.JavaScriptEval(CrypScript, "loadMenuTypeStr(" + JsonConvert.ToString(requestString, '\'') + ")");
            json = JObject.Parse(requestString);

            //二次提交（验证IC卡）
            if (json["responseCode"].Value<string>() == "30001")
            {
                string needRawData = IcCard + "||" + bsm;

                TaskService task = new TaskService();
                task.ChinaPortCAPassword = this.Password;
                string signedData = task.ChinaPortSignData(needRawData);
                if (signedData != "")
                {
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", "{\"entryId\":\"" + bsm + "\",\"encryptStr\":\"" + encryptStr + "\",\"decType\":\"1\"}"));
                    submit.Method = "POST";
                    submit.ContentType = "application/json";
                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/viewDetail";
                    submit.RequestHeader.Add("isVerify", "1");
                    submit.RequestHeader.Add("sign", signedData);
                    requestString = submit.Submit();
                    submit.RequestHeader.Remove("isVerify");
                    submit.RequestHeader.Remove("sign");

                    requestString = RunJavaScript.JavaScriptEval(CrypScript, "loadMenuTypeStr(" + JsonConvert.ToString(requestString, '\'') + ")");
                    json = JObject.Parse(requestString);
                }
                else
                {
                    throw new Exception("签名值生成失败！");
                }
            }
            // Any final code other than "100" throws responseMessage. Otherwise responseData comes
            // back as compact JSON text.
            if (json["responseCode"].Value<string>() != "100")
                throw new Exception(json["responseMessage"].Value<string>());
            return json["responseData"].ToString(Formatting.None);
        }

        /// <summary>
        /// 下载报关单数据
        /// </summary>
        /// <param name="bsm"></param>
        /// <returns></returns>
        public Stream DownloadBgdPDF(string bsm)
        {
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "text/html";
            submit.Encoding = Encoding.UTF8;
            // One attempt only, with type 1 appended after a comma. The stream comes from
            // ReadStreamSubmit, not the memory-stream reader used by the typed overload.
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/preview/" + bsm + ",1";
            return submit.ReadStreamSubmit();
        }

        /// <summary>
        /// 批量导出报关单数据
        /// </summary>
        /// <param name="start_lj_date"></param>
        /// <param name="end_lj_date"></param>
        /// <returns></returns>
        public string[] GetBgdXmlData(System.DateTime start_lj_date, System.DateTime end_lj_date)
        {
            // Same 31-day windows, signed retry and decryption as the typed export, with the type
            // fixed at "1".
            List<string> strList = new List<string>();
            JObject json, json2;
            string requestString = "";
            DateTime start_lj_dateLS = start_lj_date;
            if (CrypScript == "") GetCrypScript();
            do
            {
                DateTime end_lj_dateLS;
                if (start_lj_dateLS.AddDays(30).CompareTo(end_lj_date) > 0)
                    end_lj_dateLS = end_lj_date;
                else
                    end_lj_dateLS = start_lj_dateLS.AddDays(30);
                json2 = new JObject();
                json2["certno"] = CertNo;
                json2["entryId"] = "";
                json2["startDate"] = start_lj_dateLS.ToString("yyyyMMdd");
                json2["endDate"] = end_lj_dateLS.ToString("yyyyMMdd");
                json2["decType"] = "1";
                json2["path"] = null;
                submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/billQueryDownload";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json2.ToString(Formatting.None)));
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Method = "POST";
                requestString = submit.Submit();
                json = JObject.Parse(requestString);
                //二次提交（验证IC卡）
                if (json["responseCode"].Value<string>() == "30001")
                {
                    string needRawData = IcCard + "||" + start_lj_dateLS.ToString("yyyyMMdd") + end_lj_dateLS.ToString("yyyyMMdd");
                    TaskService task = new TaskService();
                    task.ChinaPortCAPassword = this.Password;
                    string signedData = task.ChinaPortSignData(needRawData);
                    if (signedData != "")
                    {
                        submit.Parameters.Clear();
                        submit.Parameters.Add(new Parameter("", json2.ToString(Formatting.None)));
                        submit.Method = "POST";
                        submit.ContentType = "application/json";
                        submit.Encoding = Encoding.UTF8;
                        submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/billQueryDownload";
                        submit.RequestHeader.Add("isVerify", "1");
                        submit.RequestHeader.Add("sign", signedData);
                        requestString = submit.Submit();
                        submit.RequestHeader.Remove("isVerify");
                        submit.RequestHeader.Remove("sign");

                        json = JObject.Parse(requestString);
                    }
                    else
                    {
                        throw new Exception("签名值生成失败！");
                    }
                }
                if (json["responseCode"].Value<string>() == "100")
                {
                    JObject result = (JObject)json["responseData"];
                    if ((result["entryIdList"] as JArray).Count > 0)
                    {
                        requestString = result["returnxml"].Value<string>();
                        // The decrypted XML of each window with entries is added in window order.
                        requestString = XMLDecrypt(Password, requestString);
                        strList.Add(requestString);
                    }
                }
                else
                {
                    throw new Exception(json["responseMessage"] != null ? json["responseMessage"].Value<string>() : "报关单XML下载失败！");
                }
                start_lj_dateLS = start_lj_dateLS.AddDays(31);
            } while (start_lj_dateLS.CompareTo(end_lj_date) <= 0);
            return strList.ToArray();
        }
    }
}
