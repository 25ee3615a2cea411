/*
 * Logs in to the web portal and drives an HTTP session there. Login either signs a server-issued
 * random value with the CA card, or sends a user name, a hashed password and a verify code that
 * the user types into a dialog. It then reads the logged-in enterprise's code and name. Every
 * request goes through one WebSubmit, and each method rewrites that object's URL, parameters,
 * method, content type and headers before it submits, so all calls share its state and its cookie
 * container. Later calls send the cookies and, for consign queries, the code and name that login
 * stores, so they depend on Login having run. Print data is decoded by a script that is fetched
 * once and cached in a field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;
using Belsadex.Common;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using JalteRel.API;
using Microsoft.JScript.Vsa;

namespace Belsadex.Tssb
{
    public class ChinaPortService
    {
        /// <summary>
        /// ChinaPort业务对象
        /// </summary>
        public static ChinaPortService Value = null;

        /// <summary>
        /// Windows message code that CloseWindow sends to ask a window to close.
        /// </summary>
        private const int WM_CLOSE = 0x0010;

        /// <summary>
        /// The single HTTP client for every request. Each method overwrites its URL, parameters,
        /// method and content type, so settings that no one clears (such as custom request headers)
        /// carry into the next request.
        /// </summary>
        private WebSubmit submit;
        /// <summary>
        /// Holds the session cookies across all login steps and later queries. It is reassigned to
        /// submit before most requests so every call sends the same session.
        /// </summary>
        private CookieContainer cookieContainer;
        /// <summary>
        /// 服务器地址
        /// </summary>
        string address;
        string userName;
        string password;
        internal DataTable BgdList=null;
        /// <summary>
        /// 单点登陆以后开始请求的页面
        /// </summary>
        string DefaultUrl = "https://e.chinaport.gov.cn/";
        /// <summary>
        /// Holds the login form's post target scraped from the page at first. LoginStep2 and the
        /// user-name path then overwrite it with the Location header of the credential post's
        /// redirect.
        /// </summary>
        string actionPage = "";
        string icCard = "";
        string certNo = "";
        string signData = "";
        /// <summary>
        /// random, serverDate, lt and execution are copied from hidden inputs on the login page and
        /// sent back unchanged in the credential post. signData, certNo and icCard come from the
        /// card signature in LoginStep2.
        /// </summary>
        string random = "";
        string serverDate = "";
        string userPin = "";
        string lt = "";
        string execution = "";
        /// <summary>
        /// Fixed flags sent with the card login form. The user-name path sends its own values,
        /// "cpUP" and "P21", instead of these fields.
        /// </summary>
        string swLoginFlag = "swCard";
        string lpid = "P11";
        /// <summary>
        /// Script text fetched by GetCrypScript. It stays empty until the first GetBgdPrintData
        /// call, then is reused for the object's lifetime.
        /// </summary>
        string CrypScript = "";
        /// <summary>
        /// CompanyType returns this value, and no method in this class assigns it, so it keeps this
        /// initial value.
        /// </summary>
        EnterpriseType qylx = EnterpriseType.进出口货物收发货人;
        /// <summary>
        /// Set to true only as the last step of a successful login path; no method sets it back to
        /// false.
        /// </summary>
        bool isLogin = false;
        /// <summary>
        /// cpcode and cpname are filled by ReadLoginQyxx after login and later sent as the trade
        /// code and name in GetConsignList.
        /// </summary>
        string cpcode = "";
        string cpname = "";
        int UpperLimitNumber = 50;//设置最大循环获取报关单列表的条数

        /// <summary>
        /// Native decryption entry point. Both strings are marshalled as ANSI, and it returns a
        /// pointer to an ANSI result string.
        /// </summary>
        [DllImport("EportCrypto.dll", EntryPoint = "dataDecrypt2", CharSet = CharSet.Ansi)]
        private static extern IntPtr dataDecrypt2(string password, string xml);

        [DllImport("wininet.dll", EntryPoint = "InternetGetCookieEx", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetGetCookieEx(string pchURL, string pchCookieName, StringBuilder pchCookieData, ref int pcchCookieData, int dwFlags, object lpReserved);

        /// <summary>
        /// 解密报关单XML数据
        /// </summary>
        /// <param name="password">CA卡密码</param>
        /// <param name="xml">加密的XML</param>
        /// <returns></returns>
        public static string XMLDecrypt(string password, string xml)
        {
            // Any exception thrown by the native call or the marshalling, including a failure to
            // load the library, is replaced by one exception with the fixed "system file missing,
            // decryption failed" message.
            string result;
            try
            {
                IntPtr ptr = dataDecrypt2(password, xml);
                // Marshal.PtrToStringAnsi reads up to the first null byte. If the native routine
                // returns IntPtr.Zero, it yields null, so the method can return null.
                string decrypted = Marshal.PtrToStringAnsi(ptr);
                result = decrypted;
            }
            catch
            {
                throw new Exception("系统文件丢失，解密失败！");
            }
            return result;
        }

        /// <summary>
        /// ePort服务类
        /// </summary>
        /// <param name="address">服务器地址</param>
        /// <param name="userName">用户名</param>
        /// <param name="password">（CA卡）密码</param>
        ChinaPortService(string address, string userName, string password)
        {
            if (address != "")
            {
                this.address = address;
                if (!this.address.EndsWith("/"))
                {
                    this.address += "/";
                }
            }
            else
            {
                this.address = DefaultUrl;
            }
            this.userName = userName;
            this.password = password;
            // Creates one client per service instance, wires it to the shared cookie container and
            // sets UTF-8. Every later request depends on this setup.
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
        }
        /// <summary>
        /// ePort服务类
        /// </summary>
        public ChinaPortService()
            : this("", "", "")
        {
        }
        /// <summary>
        /// ePort服务类
        /// </summary>
        /// <param name="password">CA卡密码</param>
        public ChinaPortService(string password)
            : this("", "", password)
        {
        }
        /// <summary>
        /// ePort服务类
        /// </summary>
        /// <param name="userName">账号密码验证方式的报关系统</param>
        /// <param name="password">密码</param>
        public ChinaPortService(string userName, string password)
            : this("", userName, password)
        {
        }
        /// <summary>
        /// 服务器地址
        /// </summary>
        public string Address
        {
            get
            {
                return this.address;
            }
            set
            {
                this.address = value;
                if (!this.address.EndsWith("/"))
                {
                    this.address += "/";
                }
            }
        }
        /// <summary>
        /// 登录账号
        /// </summary>
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }
        /// <summary>
        /// 验证密码
        /// </summary>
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
        /// 企业类型
        /// </summary>
        public EnterpriseType CompanyType
        {
            get
            {
                return this.qylx;
            }
        }
        /// <summary>
        /// 获取是否登陆
        /// </summary>
        public bool IsLogin
        {
            get
            {
                return isLogin;
            }
        }
        /// <summary>
        /// 获取CPCODE
        /// </summary>
        public string Cpcode
        {
            get
            {
                return cpcode;
            }
        }

        /// <summary>
        /// 获取CPCODE名称
        /// </summary>
        public string Cpname
        {
            get
            {
                return cpname;
            }
        }

        /// <summary>
        /// 获取IC卡号
        /// </summary>
        public string IcCard
        {
            get
            {
                return icCard;
            }
        }
        /// <summary>
        /// 获取证书编号
        /// </summary>
        public string CertNo
        {
            get
            {
                return certNo;
            }
        }

        /// <summary>
        /// 获取WebSubmit
        /// </summary>
        /// <returns></returns>
        public WebSubmit GetWebSubmit()
        {
            // Returns the shared client itself, so a caller that changes its settings or cookies
            // changes what this service sends next.
            return submit;
        }
        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        /// <param name="hwnd"></param>
        void CloseWindow(IntPtr hwnd)
        {
            // Sends WM_CLOSE to the given window handle with both message parameters set to zero.
            WinAPI.SendMessage(hwnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }
        /// <summary>
        /// 获取callbackcode
        /// </summary>
        /// <returns></returns>
        string GetCallBackCode()
        {
            // Evaluates `(new Date).getTime()` in a JScript engine, which gives the current
            // milliseconds since the Unix epoch as a string. GetCrypScript appends it as the `_`
            // query value, so each call uses a distinct URL.
            string jscode = "(new Date).getTime();";
            VsaEngine vsacode = VsaEngine.CreateEngine();
            string result = Convert.ToString(Microsoft.JScript.Eval.JScriptEvaluate(jscode, vsacode));
            return result;
        }
        /// <summary>
        /// 读IC卡步骤
        /// </summary>
        /// <returns></returns>
        string LoginStep1()
        {
            // Clears parameters so fields from an earlier post are not sent with this GET.
            // Redirects are followed so the login form page itself comes back for the scraping
            // helpers.
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = true;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = "https://app.singlewindow.cn/cas/login?service=https%3A%2F%2Fe.chinaport.gov.cn%2Fj_spring_cas_security_check";
            return submit.Submit();
        }

        string GetRandom(string requestString)
        {
            // The pattern needs the exact attribute order and spacing of the hidden input. For
            // example, `<input type="hidden" id="random" name="random" value="abc" />` yields
            // "abc". If the tag is not found, the method returns "", which InitIdentity treats as
            // a failure.
            Regex reg = new Regex(@"<input type=""hidden"" id=""random"" name=""random"" value=""(?<proto>.+)"" />", RegexOptions.Compiled);
            Match m = reg.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }

        /// <summary>
        /// 获取ServerDate
        /// </summary>
        /// <param name="requestString"></param>
        /// <returns></returns>
        string GetServerDateString(string requestString)
        {
            // Same exact-markup matching as GetRandom, applied to the serverDate hidden input. It
            // returns "" when the tag is absent, and that empty value is posted as-is.
            Regex reg = new Regex(@"<input type=""hidden"" id=""serverDate"" name=""serverDate"" value=""(?<proto>.+)"" />", RegexOptions.Compiled);
            Match m = reg.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }
        /// <summary>
        /// 获取ActionPage
        /// </summary>
        /// <param name="requestString"></param>
        /// <returns></returns>
        string GetActionPage(string requestString)
        {
            Regex reg = new Regex("<form id=\"fm1\" class=\"fm-v clearfix\" action=\"(?<proto>.+)\" method=\"post\">", RegexOptions.Compiled);
            Match m = reg.Match(requestString);
            if (m.Success)
                return "https://app.singlewindow.cn" + m.Result("${proto}");
            else
                return "";
        }
        /// <summary>
        /// 获取LT字符串
        /// </summary>
        /// <param name="requestString"></param>
        /// <returns></returns>
        string GetltString(string requestString)
        {
            // Reads the lt hidden input with the same exact-markup pattern; returns "" when the
            // tag is missing.
            Regex reg = new Regex(@"<input type=""hidden"" id=""lt"" name=""lt"" value=""(?<proto>.+)"" />", RegexOptions.Compiled);
            Match m = reg.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }

        /// <summary>
        /// 获取Execution字符串
        /// </summary>
        /// <param name="requestString"></param>
        /// <returns></returns>
        string GetexecutionString(string requestString)
        {
            // Reads the execution hidden input. The user-name login path stops with an error when
            // this comes back "".
            Regex reg = new Regex(@"<input type=""hidden"" id=""execution"" name=""execution"" value=""(?<proto>.+)"" />", RegexOptions.Compiled);
            Match m = reg.Match(requestString);
            if (m.Success)
                return m.Result("${proto}");
            else
                return "";
        }
        /// <summary>
        /// 验证IC卡登录
        /// </summary>
        /// <returns></returns>
        string LoginStep2()
        {
            // Signs the scraped random value with the card. The signer's reply must be
            // "signature,certInfo", where certInfo is split on "||". For example,
            // "S,C||a||b||c||d||K" gives signData "S", certNo "C" and icCard "K". Fewer than six
            // "||" parts throws an index exception.
            string requestString = "";
            string ticket = "";
            string[] strArr;
            try
            {
                TaskService task = new TaskService();
                task.ChinaPortCAPassword = this.Password;
                string signedData = task.ChinaPortSignRandomData(random);
                if (signedData != "")
                {
                    string[] tbLS = signedData.Split(',');
                    if (tbLS.Length == 2)
                    {
                        signData = tbLS[0];
                        strArr = tbLS[1].Split(new string[] { "||" }, StringSplitOptions.None);
                        certNo = strArr[0];
                        icCard = strArr[5];
                    }
                    else
                    {
                        // A reply without exactly one comma is rejected before any credential post
                        // is sent.
                        throw new Exception("签名值生成无效！");
                    }
                }
                else
                {
                    throw new Exception("签名值生成失败！");
                }
                // Posts every scraped token together with the card values and the PIN to the form
                // target. Redirects are turned off here so the Location header can be read from
                // this response.
                submit.ActionPageString = actionPage;
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("icCard", icCard));
                submit.Parameters.Add(new Parameter("certNo", certNo));
                submit.Parameters.Add(new Parameter("signData", signData));
                submit.Parameters.Add(new Parameter("random", random));
                submit.Parameters.Add(new Parameter("serverDate", serverDate));
                submit.Parameters.Add(new Parameter("userPin", Password));
                submit.Parameters.Add(new Parameter("lt", lt));
                submit.Parameters.Add(new Parameter("execution", execution));
                submit.Parameters.Add(new Parameter("swLoginFlag", swLoginFlag));
                submit.Parameters.Add(new Parameter("lpid", lpid));
                submit.Parameters.Add(new Parameter("_eventId", "submit"));
                submit.Method = "POST";
                submit.AllowAutoRedirect = false;
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/x-www-form-urlencoded";
                requestString = submit.Submit();
                // The Location header of the credential post replaces actionPage. A response
                // without that header makes this line throw, and the catch rethrows the exception.
                actionPage = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();
                //对ChinaPort请求验证
                if (actionPage.ToLower().IndexOf("ticket") >= 0)
                {
                    submit.ActionPageString = actionPage;
                    submit.Parameters.Clear();
                    requestString = submit.Submit();
                    // Copies cookies from Set-Cookie into the container under Address by splitting
                    // the header on ';'. Any segment matching JSESSIONID= is added as that cookie.
                    // Every other segment with exactly one '=' is added under its own name, so
                    // "Path=/" becomes a cookie named Path. Segments such as "Secure" are skipped.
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
                                strArr = listCookie[i].Split('=');
                                if (strArr.Length == 2)
                                    submit.AddCookieHeader(new Uri(Address), strArr[0].Trim(), strArr[1].Trim());
                            }
                        }
                    }
                }
                return requestString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 保存Cookie集合
        /// </summary>
        void SaveCookie()
        {
        }
        /// <summary>
        /// 登录ChinaPort首页
        /// </summary>
        /// <returns></returns>
        string LoginIndexPage()
        {
            // Fetches the portal home at Address with redirects followed. Both login paths treat
            // an empty page as a failed login, and ReadLoginQyxx runs right after on the same
            // client settings.
            submit.ActionPageString = Address;
            submit.Parameters.Clear();
            submit.AllowAutoRedirect = true;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/HTML";
            submit.Method = "GET";
            return submit.Submit();
        }
        /// <summary>
        /// 登录ChinaPort主界面，根据菜单类型进入不同的业务菜单
        /// </summary>
        /// <returns></returns>
        string LoginChinaPortIndexPage(MenuItem menuItem)
        {
            string requestString = "";
            // The enum name is lowercased into the query, so MenuItem.Acd requests
            // deskIndex?menu_id=acd. Redirects are off, so up to two Location hops are followed by
            // hand below.
            submit.ActionPageString = "https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=" + menuItem.ToString().ToLower();
            submit.Parameters.Clear();
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/HTML";
            submit.Method = "GET";
            requestString = submit.Submit();
            //将cookie设为https://i.chinaport.gov.cn域名下
            if (submit.GetResponseHeader()[HttpResponseHeader.Location] != null)
            {
                // Each followed hop also becomes ActionPageString, so the ticket check below
                // inspects the last URL requested rather than the response.
                submit.ActionPageString = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();
                requestString = submit.Submit();
            }
            if (submit.GetResponseHeader()[HttpResponseHeader.Location] != null)
            {
                submit.ActionPageString = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();
                requestString = submit.Submit();
            }
            #region 设置Cookie JSESSIONID跨域问题
            //设置Cookie JSESSIONID跨域问题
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
                            string[] strArr = listCookie[i].Split('=');
                            if (strArr.Length == 2)
                                submit.AddCookieHeader(new Uri("https://i.chinaport.gov.cn"), strArr[0].Trim(), strArr[1].Trim());
                        }
                    }
                }
            }
            #endregion
            // Requests the desk page again now that the cookies for this host are set. That second
            // response is the one returned.
            submit.ActionPageString = "https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=" + menuItem.ToString().ToLower();
            requestString = submit.Submit();
            return requestString;
        }
        /// <summary>
        /// 读登录企业信息
        /// </summary>
        void ReadLoginQyxx()
        {
            // Posts an empty JSON request to the login-status endpoint. It reuses the redirect
            // setting and cookies left by LoginIndexPage, which runs just before it in both login
            // paths.
            string requestString = "";
            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "https://e.chinaport.gov.cn/casLogin/isLogin";
            requestString = submit.Submit();
            // JObject.Parse throws on a body that is not JSON. When vo exists but extendAttributes
            // or cus_reg_nos is missing, the indexers below throw a null reference error instead
            // of the message here.
            JObject json = JObject.Parse(requestString);
            if (json == null || json["vo"] == null)
                throw new Exception("企业信息获取失败！");
            cpcode = json["vo"]["extendAttributes"]["cus_reg_nos"].Value<string>();
            // Keeps only the first 10 characters, so a 12-character value loses its last 2.
            // Shorter values are kept whole.
            if (cpcode.Length > 10) cpcode = cpcode.Substring(0, 10);
            if (json["vo"]["extendAttributes"]["UNIT_NAME"] != null)
                cpname = json["vo"]["extendAttributes"]["UNIT_NAME"].Value<string>();
            // etps_name is read after UNIT_NAME, so when both are present, etps_name is what
            // cpname keeps.
            if (json["vo"]["extendAttributes"]["etps_name"] != null)
                cpname = json["vo"]["extendAttributes"]["etps_name"].Value<string>();
            if (cpcode == "")
                throw new Exception("企业信息获取失败！");
        }


        /// <summary>
        /// 初始化验证IC卡身份心跳连接
        /// </summary>
        void InitIdentity()
        {
            // Card login order: check the 8-character PIN, fetch the login page, scrape the five
            // tokens, sign and post, open the home page, then read the enterprise. Only random is
            // checked for emptiness. If any step throws, isLogin is not set, but the fields
            // already filled keep their new values.
            string requestString = "";
            try
            {
                // The PIN is trimmed before the length check, so "12345678 " passes, but the
                // untrimmed value is what gets sent and signed.
                if (Password.Trim().Length != 8)
                    throw new Exception("请输入8位IC卡密码！");
                //第一步：用户进入服务器填写报关系统服务器地址
                requestString = LoginStep1();
                //第二步：获取随机Random
                random = GetRandom(requestString);
                //第二步：获取ActionPage
                actionPage = GetActionPage(requestString);
                //第三步：获取LT
                lt = GetltString(requestString);
                //第四步：获取Execution
                execution = GetexecutionString(requestString);
                //第五步：获取ServerDate
                serverDate = GetServerDateString(requestString);
                if (random == "")
                {
                    throw new Exception("获取Random值失败。");
                }
                //第三步：用户插入系统注册的IC卡，提交IC卡账号和密码
                requestString = LoginStep2();
                //第四步（部分出口报关单的用户有首页的转向）
                requestString = LoginIndexPage();
                if (requestString == "")
                    throw new Exception("登录异常(LoginIndexPage)。" + requestString);
                ReadLoginQyxx();
                isLogin = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <returns></returns>
        Stream GetVerifyCodeImage()
        {
            // Fetches the verify-code image over the same cookie container, so the image belongs
            // to the session that later posts the form. The stream comes from ReadStreamSubmit and
            // is not closed here.
            submit.ActionPageString = "https://app.singlewindow.cn/cas/plat_cas_verifycode_gen";
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            return submit.ReadStreamSubmit();
        }

        /// <summary>
        /// 验证企业信息---用户名与密码
        /// </summary>
        void InitIdentity(string userName, string password)
        {
            // User-name login. It fetches and scrapes the login page, shows the verify-code
            // dialog, then posts the form. Here execution, not random, is the required token.
            string requestString = "";
            try
            {
                // Only empty strings are rejected. These are the method's arguments, which Login
                // fills from the UserName and Password properties.
                if (userName == "" || password == "")
                    throw new Exception("请输入用户名和密码！");
                //第一步：用户进入服务器填写报关系统服务器地址
                requestString = LoginStep1();
                //获取随机Random
                random = GetRandom(requestString);
                //第二步：获取ActionPage
                actionPage = GetActionPage(requestString);
                //第三步：获取LT
                lt = GetltString(requestString);
                //第四步：获取Execution
                execution = GetexecutionString(requestString);
                //第五步：获取ServerDate
                serverDate = GetServerDateString(requestString);
                if (execution == "")
                {
                    throw new Exception("获取execution值失败。");
                }
                //第三步：获取验证码
                Stream verifyCodeImage = GetVerifyCodeImage();
                // The dialog gets the first image plus GetVerifyCodeImage as its refresh delegate,
                // so each refresh in the dialog issues a new request on this session.
                VerifyCodeForm verifyCodeForm = new VerifyCodeForm(verifyCodeImage);
                verifyCodeForm.RefreshVerifyCodeImage =
                    new VerifyCodeForm.DRefreshVerifyCodeImage(GetVerifyCodeImage);
                // If the dialog is closed with any result other than OK, the method returns
                // without posting, without throwing and without setting isLogin.
                if (verifyCodeForm.ShowDialog() == DialogResult.OK)
                {
                    submit.ActionPageString = actionPage;
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("verifyCode", verifyCodeForm.VerifyCode));
                    submit.Parameters.Add(new Parameter("swy", userName));
                    // The password is not sent as typed; the form carries the string that
                    // Server.StringToMD5Hash returns for it.
                    submit.Parameters.Add(new Parameter("swm", Server.StringToMD5Hash(password, 0)));
                    submit.Parameters.Add(new Parameter("registerUrlUmp", ""));
                    submit.Parameters.Add(new Parameter("getPwdUrlUmp", ""));
                    submit.Parameters.Add(new Parameter("loginPage", ""));
                    submit.Parameters.Add(new Parameter("lt", lt));
                    submit.Parameters.Add(new Parameter("execution", execution));
                    submit.Parameters.Add(new Parameter("swLoginFlag", "cpUP"));
                    submit.Parameters.Add(new Parameter("lpid", "P21"));
                    submit.Parameters.Add(new Parameter("_eventId", "submit"));
                    submit.Method = "POST";
                    submit.AllowAutoRedirect = false;
                    submit.CookieContainer = cookieContainer;
                    submit.ContentType = "application/x-www-form-urlencoded";
                    requestString = submit.Submit();
                    // A redirect is the only success signal. A response without Location is
                    // reported as a wrong verify code, even if it failed for another reason.
                    if (submit.GetResponseHeader()[HttpResponseHeader.Location] != null)
                    {
                        actionPage = submit.GetResponseHeader()[HttpResponseHeader.Location].ToString();
                        //对ChinaPort请求验证
                        if (actionPage.ToLower().IndexOf("ticket") >= 0)
                        {
                            submit.ActionPageString = actionPage;
                            submit.Parameters.Clear();
                            requestString = submit.Submit();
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
                                        string[] strArr = listCookie[i].Split('=');
                                        if (strArr.Length == 2)
                                            submit.AddCookieHeader(new Uri(Address), strArr[0].Trim(), strArr[1].Trim());
                                    }
                                }
                            }
                        }
                        //第二步（部分出口报关单的用户有首页的转向）
                        requestString = LoginIndexPage();
                        if (requestString == "")
                            throw new Exception("登录异常(LoginIndexPage)。" + requestString);
                        ReadLoginQyxx();
                        isLogin = true;
                    }
                    else
                    {
                        throw new Exception("身份验证失败：验证码错误。");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }      

       
        /// <summary>
        /// 登录
        /// </summary>
        public void Login()
        {
            // A non-empty UserName selects the verify-code login with user name and password. An
            // empty one selects the card login, which treats Password as the card PIN.
            if (UserName != "")
                InitIdentity(UserName, Password);
            else
                InitIdentity();
        }
        /// <summary>
        /// 打开报关系统
        /// </summary>
        public void OpenChinaPort(MenuItem menuItem)
        {
            // The returned page is discarded. The effect that matters is the cookies
            // LoginChinaPortIndexPage stores for the menu host.
            string requestString = "";
            requestString = LoginChinaPortIndexPage(menuItem);
        }
        /// <summary>
        /// 生成png图片使用的js脚本
        /// </summary>
        void GetCrypScript()
        {
            // First posts to getSession, which must return JSON with an rdtime field, then sends
            // that value as an rdtime header on the GET for the script text.
            JObject json;
            string requestString = "";
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/commonQuery/getSession";
            submit.Parameters.Clear();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.Method = "POST";
            requestString = submit.Submit();
            json = JObject.Parse(requestString);
            string srd = json["rdtime"].Value<string>();
            // Clearing removes every custom header on the shared client. The rdtime header added
            // next stays on submit afterwards, so later requests carry it too until something
            // clears it.
            submit.RequestHeader.Clear();
            submit.RequestHeader.Add("rdtime", srd);
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/menuType?_=" + GetCallBackCode();
            submit.Parameters.Clear();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "text/javascript";
            submit.Encoding = Encoding.UTF8;
            submit.Method = "GET";
            // The whole response body is stored as script text and later evaluated by
            // GetBgdPrintData.
            CrypScript = submit.Submit();
        }

        /// <summary>
        /// 获取报关单状态
        /// </summary>
        /// <param name="bsm"></param>
        /// <returns></returns>
        string GetBgdFlagDec(string bsm)
        {
            // Finds the row whose entryId equals bsm, doubling single quotes for the filter
            // expression, so "a'b" becomes entryId='a''b'. It returns the first match's flagDec,
            // or "" when no row matches.
            DataRow[] dr;
            DataTable dt = GetBgdList(bsm);
            dr = dt.Select("entryId='" + ("" + bsm).Replace("'", "''") + "'");
            if (dr.Length > 0)
                return (string)dr[0]["flagDec"];
            else
                return "";
        }
        /// <summary>
        /// 报关单重发
        /// </summary>
        /// <param name="bsm"></param>
        public void Resend(string bsm)
        {
            // Checks run on the first row of the list returned for bsm. They must pass before
            // anything is signed or sent.
            DataTable dt = GetBgdList(bsm);
            if (dt.Rows.Count > 0)
            {
                string flagDec = "";
                DateTime checkDate = Convert.ToDateTime(dt.Rows[0]["iEDate"]);
                // Refuses until 7 full days after iEDate. For iEDate on day D, any day before D+7
                // is refused, and day D+7 is allowed because CompareTo returns 0 there.
                if (DateTime.Now.Date.CompareTo(checkDate.AddDays(7)) < 0)
                    throw new Exception("暂不支持报关出口未满7天的报关单信息重发！");
                flagDec = (string)dt.Rows[0]["flagDec"];
                if (flagDec == "")
                    throw new Exception("获取报关单状态失败！");
                // An empty status and status "5" both stop the resend. Any other status goes
                // ahead.
                if (flagDec == "5")
                    throw new Exception("该票报关单当前为【申请重发成功，待发送】状态，无法重复发送！");
                // Blocks the calling thread for 8 seconds before signing and posting.
                System.Threading.Thread.Sleep(8000);
                string requestString = "";
                JObject json;
                // The raw data is bsm followed by a fixed suffix. It is signed with the card, and
                // both the raw text and the signature travel as request headers.
                string outStr = bsm + "RTXJGNaN";//Rawdata

                string SignData = "";

                TaskService task = new TaskService();
                task.ChinaPortCAPassword = this.Password;
                SignData = task.ChinaPortSignData(outStr);

                submit.Parameters.Clear();
                // The JSON body is built by string concatenation and sent as one parameter with an
                // empty name, the same pattern the other JSON posts here use.
                submit.Parameters.Add(new Parameter("", "{\"ids\":\"" + bsm + "\",\"msgType\":\"RTXJG\"}"));
                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/send1";
                // The two headers are added just for this request and removed after it. If Submit
                // throws, they stay on the shared client.
                submit.RequestHeader.Add("signString", SignData);
                submit.RequestHeader.Add("originalData", outStr);
                requestString = submit.Submit();
                submit.RequestHeader.Remove("signString");
                submit.RequestHeader.Remove("originalData");

                json = JObject.Parse(requestString);
                // Success is responseCode "100". Any other code throws with the server's msg text.
                if (json["responseCode"].Value<string>() != "100")
                    throw new Exception(json["msg"].Value<string>());
            }
            else
            {
                throw new Exception("该条报关单不存在！");
            }
        }
        /// <summary>
        /// 获取报关单的打印数据
        /// </summary>
        /// <param name="bsm"></param>
        /// <returns></returns>
        public string GetBgdPrintData(string bsm)
        {
            // Fetches and caches the decoding script on first use only. Every later call reuses
            // CrypScript even after a new login.
            JObject json;
            string requestString = "";
            if (CrypScript == "") GetCrypScript();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("",
                "{\"entryId\":\"" + bsm +  "\",\"decType\":\"1\"}"));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/decDetail/queryPrintData";
            requestString = submit.Submit();
            // The raw response becomes a single-quoted JavaScript literal, so ab'c becomes
            // 'ab\'c'. It is passed to loadMenuTypeStr inside the cached script, and whatever that
            // returns is parsed as JSON below.
            requestString = RunJavaScript.JavaScriptEval(CrypScript, "loadMenuTypeStr(" + JsonConvert.ToString(requestString, '\'') + ")");
            json = JObject.Parse(requestString);
            if (json["responseCode"].Value<string>() != "100")
                throw new Exception(json["responseMessage"].Value<string>());
            // On responseCode "100", it returns responseData as compact JSON text. Otherwise it
            // throws with responseMessage.
            return json["responseData"].ToString(Formatting.None);
        }
        /// <summary>
        /// 获取委托单列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetConsignList(string consignNo)
        {
            // The result table is built empty with five columns. It is named "data" and filled
            // page by page in the loop below.
            DataTable dt = new DataTable();
            dt.Columns.Add("entryId", typeof(string));
            dt.Columns.Add("iEDate", typeof(DateTime));
            dt.Columns.Add("seqNo", typeof(string));
            dt.Columns.Add("seqNoL", typeof(string));
            dt.Columns.Add("seqNoString", typeof(string));
            dt.TableName = "data";
            dt.AcceptChanges();
            JObject json0, json;
            string requestString = "";
            int currentPage1 = 1;
            int pageSize1 = 10;
            int total1 = 0;
            int records1 = 0;
            //POST请求
            do
            {
                json0 = new JObject();
                json0["tradeName"] = Cpname;
                json0["tradeCode"] = Cpcode;
                // The length of consignNo chooses the filter field: 15 characters goes to
                // consignNoL, 17 to consignNo, 10 to agentCode, and any other length is sent as
                // agentName.
                switch (consignNo.Length)
                {
                    case 15:
                        json0["agentName"] = "";
                        json0["agentCode"] = "";
                        json0["consignNo"] = "";
                        json0["consignNoL"] = consignNo;
                        break;
                    case 17:
                        json0["agentName"] = "";
                        json0["agentCode"] = "";
                        json0["consignNo"] = consignNo;
                        json0["consignNoL"] = "";
                        break;
                    case 10:
                        json0["agentName"] = "";
                        json0["agentCode"] = consignNo;
                        json0["consignNo"] = "";
                        json0["consignNoL"] = "";
                        break;
                    default:
                        json0["agentName"] = consignNo;
                        json0["agentCode"] = "";
                        json0["consignNo"] = "";
                        json0["consignNoL"] = "";
                        break;
                }
                json0["declDateStart"] = "";
                json0["declDateEnd"] = "";
                json0["entryId"] = "";
                // curPage is sent as a JSON number, while pageSize is sent as a string, "10".
                json0["curPage"] = currentPage1;
                json0["pageSize"] = pageSize1.ToString();

                submit.ActionPageString = "https://i.chinaport.gov.cn/acdserver/sw/acd/agrInfoQueryController/query";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json0.ToString(Formatting.None)));
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Method = "POST";
                requestString = submit.Submit();
                json = JObject.Parse(requestString);
                // The query succeeds only when responseCode is "0". Any other code ends the loop
                // quietly and returns the rows gathered so far.
                if (json["responseCode"].Value<string>() != "0")
                {
                    break;
                }
                // total is the server's total row count across all pages. A total of 0 ends the
                // loop with an empty table.
                total1 = int.Parse(json["responseData"]["total"].Value<string>());
                if (total1 == 0)
                {
                    break;
                }
                JArray json31 = (JArray)json["responseData"]["rows"];
                for (int j = 0; j < json31.Count; j++)
                {
                    DataRow dr = dt.NewRow();
                    dr["entryId"] = json31[j]["entryId"].Value<string>();
                    // Only the first 10 characters of iEDate are converted. When the value is
                    // missing or null, the column stays DBNull.
                    if (json31[j]["iEDate"] != null && json31[j]["iEDate"].Value<string>() != null)
                        dr["iEDate"] = Convert.ToDateTime(json31[j]["iEDate"].Value<string>().Substring(0, 10));
                    dr["seqNo"] = json31[j]["seqNo"].Value<string>();
                    dr["seqNoL"] = json31[j]["seqNoL"].Value<string>();
                    dr["seqNoString"] = json31[j]["seqNoString"].Value<string>();

                    dt.Rows.Add(dr);
                    records1++;
                }
                currentPage1++;
            } while (records1 < total1);
            return dt;
        }
        /// <summary>
        /// 下载委托协议
        /// https://i.chinaport.gov.cn/acdserver/sw/acd/acdPrint/pcdAgrInfo/ftlDirect/20200429170536
        /// </summary>
        /// <param name="seqNoString"></param>
        public Stream DownloadConsignPDF(string seqNoString)
        {
            string FileName = "";
            // Builds a random 10-character name from ValidChars plus ".pdf". It is used only as
            // the last URL segment of the download request.
            string ValidChars = "ABCDEFGHJKMNPQRSTWXYZabcdefhijkmnprstwxyz2345678";
            int PasswordLength = 10;
            Random rd = new Random();
            for (int p = 0; p < PasswordLength; p++)
            {
                FileName = FileName + ValidChars[rd.Next(0, ValidChars.Length - 1)];
            }
            FileName = FileName + ".pdf";

            JObject json;
            string requestString = "";

            json = new JObject();
            // seqNoString is URL-encoded twice. "a b" becomes "a+b" after the first pass and
            // "a%2bb" after the second.
            json["seqNo"] = System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode(seqNoString));
            submit.ActionPageString = "https://i.chinaport.gov.cn/acdserver/sw/acd/acdPrint/pcdAgrInfo/ftlDirect/" + FileName;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", json.ToString(Formatting.None)));
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/json";
            submit.Encoding = Encoding.UTF8;
            submit.Method = "POST";
            requestString = submit.Submit();

            json = JObject.Parse(requestString);
            // When ok is true, the base64 pdf field is decoded into a MemoryStream rewound to
            // position 0. The caller owns that stream and must dispose it.
            if (json["ok"].Value<bool>() == true)
            {
                byte[] imgBytes = Convert.FromBase64String(json["data"]["pdf"].Value<string>());
                MemoryStream ms = new MemoryStream();
                ms.Write(imgBytes, 0, imgBytes.Length);
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
            else
            {
                // A response whose ok is false yields null instead of an exception, so callers
                // must check for null.
                return null;
            }
        }

        /// <summary>
        /// 业务菜单
        /// </summary>
        public enum MenuItem
        {
            /// <summary>
            /// LoginChinaPortIndexPage lowercases these names into the menu_id query: Rtx becomes
            /// "rtx" and Acd becomes "acd".
            /// </summary>
            Rtx = 0,
            Acd = 1,
        }
    }
}
