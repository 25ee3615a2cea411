/*
 * Signs in to a web system and downloads an Excel export, all through one shared WebSubmit and one
 * CookieContainer. Login has to run before DownloadExcel, because the export request depends on
 * the session cookies that the login steps gather. Login loads the index page, fetches a captcha
 * image, and shows VerifyCodeForm so the user can type the code. It then posts the credentials and
 * code; if that post does not redirect, it posts the hidden fields from the response to a second
 * endpoint and stores the cookies that come back. Every request rewrites the shared submit's
 * method, parameters and redirect setting, so calls must not overlap.
 */
using System;
using System.Text;
using System.Net;
using Belsadex.Common;
using System.Web;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 外汇局政务服务网上办理系统数据下载
    /// </summary>
    public class ZwfwSafeService
    {
        /// <summary>
        /// 提交操作
        /// </summary>
        private WebSubmit submit;

        /// <summary>
        /// 令牌池
        /// </summary>
        private CookieContainer cookieContainer;

        #region 配置信息

        /// <summary>
        /// 系统地址
        /// </summary>
        private string address;

        /// <summary>
        /// 组织机构
        /// </summary>
        private string orgCode;

        /// <summary>
        /// 用户名
        /// </summary>
        private string userName;

        /// <summary>
        /// 密码
        /// </summary>
        private string password;

        #endregion

        /// <summary>
        /// With empty strings the default address is used and the credentials stay empty, so Login
        /// throws until OrgCode, UserName and Password are set.
        /// </summary>
        public ZwfwSafeService() : this("", "", "", "") { }

        /// <summary>
        /// 默认地址
        /// </summary>
        private string DefaultUrl = "http://zwfw.safe.gov.cn/";

        /// <param name="address">系统地址</param>
        /// <param name="orgCode">企业代码</param>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        public ZwfwSafeService(string address,
            string orgCode, string userName, string password
            )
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
            this.orgCode = orgCode;
            this.userName = userName;
            this.password = password;
            // The submit object and this service share one cookie container, so cookies received
            // by each request are kept for all later requests, including the export.
            this.submit = new WebSubmit();
            this.cookieContainer = new CookieContainer();
            this.submit.CookieContainer = this.cookieContainer;
            this.submit.Encoding = Encoding.UTF8;

        }

        /// <summary>
        /// 系统地址
        /// </summary>
        public string Address
        {
            // Unlike the constructor, the setter does not fall back to the default address:
            // setting "" stores "/".
            set
            {
                this.address = value;
                if (!this.address.EndsWith("/")) this.address += "/";
            }
            get
            {
                return this.address;
            }
        }

        /// <summary>
        /// 企业代码
        /// </summary>
        public string OrgCode
        {
            set
            {
                this.orgCode = value;
            }
            get
            {
                return this.orgCode;
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            set
            {
                this.userName = value;
            }
            get
            {
                return this.userName;
            }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            set
            {
                this.password = value;
            }
            get
            {
                return this.password;
            }
        }

        /// <summary>
        /// 生成Unix时间戳
        /// </summary>
        /// <returns></returns>
        private string GetTimestamp()
        {
            // Whole milliseconds since the Unix epoch; one second after the epoch gives "1000".
            // This makes each captcha URL different.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
        }

        /// <summary>
        /// 获取验证码图片
        /// </summary>
        /// <returns></returns>
        private Stream GetVerifyCodeImage()
        {
            // Redirects are off and the raw response stream is returned. Login also passes this
            // method to the dialog as its refresh delegate, so each refresh clears Parameters and
            // reconfigures the shared submit.
            this.submit.ActionPageString = this.Address + "asone/jsp/code.jsp?refresh=" + GetTimestamp();
            this.submit.Parameters.Clear();
            this.submit.Method = "GET";
            this.submit.AllowAutoRedirect = false;
            this.submit.CookieContainer = this.cookieContainer;
            this.submit.ContentType = "application/x-www-form-urlencoded";
            return this.submit.ReadStreamSubmit();
        }

        private string GetHtmlInputValue(string requestString, string name)
        {
            // The pattern needs this exact attribute order and a self-closing "/>". The name is
            // inserted as-is into the pattern. When nothing matches, an empty string is returned.
            Regex reg = new Regex("<input type=\"hidden\" name=\"" + name + "\" value=\"(?<proto>.+)\"/>", RegexOptions.Compiled);
            Match mh = reg.Match(requestString);
            if (mh.Success)
                return mh.Result("${proto}");
            else
                return "";
        }

        /// <summary>
        /// 进入登录首页
        /// </summary>
        private string LoginIndex()
        {
            this.submit.Parameters.Clear();
            this.submit.Method = "GET";
            // Redirects are followed so that the cookies set along the landing page chain end up
            // in the container before the captcha is requested.
            this.submit.AllowAutoRedirect = true;
            this.submit.CookieContainer = this.cookieContainer;
            this.submit.ContentType = "application/x-www-form-urlencoded";
            this.submit.ActionPageString = this.Address + "asone";
            return this.submit.Submit();
        }

        /// <summary>
        /// 登录系统
        /// </summary>
        public void Login()
        {
            string HtmlString = "";
            try
            {
                // Any empty credential stops the login before a network request is made.
                if (this.orgCode == "" || this.userName == "" || this.password == "")
                    throw new Exception("请输入组织机构代码、用户名和密码！");

                //进入首页
                HtmlString = LoginIndex();

                //获取验证码图片
                Stream verify = GetVerifyCodeImage();

                //显示输入验证码的对话框
                VerifyCodeForm form = new VerifyCodeForm(verify);
                // The dialog can ask for a new image through this delegate. Each call goes through
                // the same submit and cookie container, so the new image belongs to the same
                // session.
                form.RefreshVerifyCodeImage = new VerifyCodeForm.DRefreshVerifyCodeImage(GetVerifyCodeImage);
                // Any result other than OK leads to the cancellation exception further down.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    #region 第一次提交(检验用户名密码验证码)
                    // The first POST checks organisation code, user code, hashed password and the
                    // captcha the user typed.
                    this.submit.ActionPageString = this.Address + "asone/jsp/checkCode.jsp";
                    this.submit.Parameters.Clear();
                    this.submit.Parameters.Add(new Parameter("loginType", ""));
                    this.submit.Parameters.Add(new Parameter("user_radio", "2"));
                    this.submit.Parameters.Add(new Parameter("callbackUrl", ""));
                    this.submit.Parameters.Add(new Parameter("orgCode", this.orgCode));
                    this.submit.Parameters.Add(new Parameter("userCode", this.userName));
                    // Only the MD5 form produced by Server.StringToMD5Hash is sent, never the
                    // plain password; the second POST sends the same hash.
                    this.submit.Parameters.Add(new Parameter("pwd", Server.StringToMD5Hash(this.password, 0)));                    
                    // This pre-encoded constant is passed through exactly as written.
                    this.submit.Parameters.Add(new Parameter("pwd_f", "%D3%C3%BB%A7%C3%DC%C2%EB"));
                    this.submit.Parameters.Add(new Parameter("check", form.VerifyCode));
                    this.submit.Method = "POST";
                    // Redirects are turned off so the Location header can be inspected: a redirect
                    // is treated as a failed check, and no redirect means the body holds the
                    // hidden fields needed next.
                    this.submit.AllowAutoRedirect = false;
                    this.submit.CookieContainer = this.cookieContainer;
                    this.submit.ContentType = "application/x-www-form-urlencoded";
                    HtmlString = this.submit.Submit();
                    if (this.submit.GetResponseHeader()[HttpResponseHeader.Location] == null)
                    {
                        #region 第二次提交(检验安全验证码)
                        this.submit.ActionPageString = this.Address + "asone/servlet/UniLoginServlet";
                        this.submit.Parameters.Clear();
                        this.submit.Parameters.Add(new Parameter("orgCode", this.orgCode));
                        this.submit.Parameters.Add(new Parameter("userCode", this.userName));
                        this.submit.Parameters.Add(new Parameter("pwd", Server.StringToMD5Hash(this.password, 0)));
                        this.submit.Parameters.Add(new Parameter("backUrl", ""));
                        this.submit.Parameters.Add(new Parameter("enterUrl", ""));
                        // Both hidden values are read from the first response. If a field is
                        // absent, GetHtmlInputValue returns an empty string and that is sent.
                        this.submit.Parameters.Add(new Parameter("safeValidateCode", GetHtmlInputValue(HtmlString, "safeValidateCode")));
                        this.submit.Parameters.Add(new Parameter("user_radio", GetHtmlInputValue(HtmlString, "user_radio")));
                        this.submit.Parameters.Add(new Parameter("loginType", ""));
                        this.submit.Parameters.Add(new Parameter("biztype", ""));
                        this.submit.Parameters.Add(new Parameter("callbackUrl", ""));
                        this.submit.Method = "POST";
                        this.submit.AllowAutoRedirect = false;
                        this.submit.CookieContainer = this.cookieContainer;
                        this.submit.ContentType = "application/x-www-form-urlencoded";
                        HtmlString = this.submit.Submit();
                        // Cookies are copied only when the second response has a non-empty
                        // Set-Cookie header; otherwise Login returns without an error.
                        if (this.submit.GetResponseHeader()[HttpResponseHeader.SetCookie] != null &&
                            this.submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString() != "")
                        {
                            // The capture takes everything after "JSESSIONID=" to the end of the
                            // segment being matched.
                            Regex r = new Regex(@"JSESSIONID=(?<result>.*)", RegexOptions.IgnoreCase);
                            string value1 = this.submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString();
                            Match m;

                            // The header is split on ';'. A segment that is not JSESSIONID is
                            // stored only if it splits into exactly two parts on '='. For example,
                            // "JSESSIONID=abc; Path=/asone; HttpOnly" adds JSESSIONID "abc" and
                            // Path "/asone", and skips HttpOnly.
                            string[] values = value1.Split(new char[] { ';' });
                            for (int j = 0; j < values.Length; j++)
                            {
                                m = r.Match(values[j]);
                                if (m.Success)
                                {
                                    // Each cookie is registered under the base address, so it goes
                                    // with later requests to any path under it.
                                    this.submit.AddCookieHeader(new Uri(this.Address), "JSESSIONID", m.Result("${result}"));
                                }
                                else
                                {
                                    string[] ps = values[j].Split(new char[] { '=' });
                                    if (ps.Length == 2)
                                        this.submit.AddCookieHeader(new Uri(this.Address), ps[0].Trim(), ps[1].Trim());
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // A Location header on the first POST is reported as a wrong captcha.
                        throw new Exception("身份验证失败：验证码错误。");
                    }
                }                
                #endregion
                else
                {
                    throw new Exception("登录已取消：未输入验证码。");
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the validation and cancel messages above, is passed
                // on to the caller.
                throw (ex);
            }
        }

        /// <summary>
        /// 下载Excel文件
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public Stream DownloadExcel(DateTime startDate, DateTime endDate)
        {
            // Full DateTime values are compared, time of day included. Start Jan 1 00:00 with end
            // Jan 31 00:00 passes, because start+30 days equals the end. End Jan 31 10:00 or Feb 1
            // is rejected.
            if (startDate.CompareTo(endDate) > 0)
                throw new Exception("查询日期起始日期不能大于截止日期！");
            if (startDate.AddDays(30).CompareTo(endDate) < 0)
                throw new Exception("查询日期的时间间隔大于设定的查询间隔（31天）！");
            this.submit.Parameters.Clear();
            // Only the date part is sent, in yyyy-MM-dd form, so the times checked above do not
            // reach the server.
            this.submit.Parameters.Add(new Parameter("beginDate", startDate.ToString("yyyy-MM-dd")));
            this.submit.Parameters.Add(new Parameter("endDate", endDate.ToString("yyyy-MM-dd")));
            this.submit.Parameters.Add(new Parameter("curPageNum", ""));
            this.submit.Method = "POST";
            // Redirects are followed, and the request relies on the session cookies that Login
            // stored in the shared container.
            this.submit.AllowAutoRedirect = true;
            this.submit.CookieContainer = this.cookieContainer;
            this.submit.ContentType = "application/x-www-form-urlencoded";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "BizforCustomerWeb/servlet/raAuditedSearch?method=export";
            Stream stream = this.submit.ReadStreamSubmit();
            return stream;
        }
    }
}
