/*
 * Automates a session with the electronic tax portal. It logs in either through the TPass single
 * sign-on flow, using the configured agent or taxpayer credentials, or by loading a supplied
 * cookie header, and then reads the logged-in company's record to fix its code, name and company
 * type. One WebSubmit and its CookieContainer are shared by every request: each method resets
 * Parameters, Method and Encoding, but ContentType carries over from whichever call last set it.
 * Every JSON reply is parsed with Newtonsoft and passed through CheckResultError, which throws on
 * error payloads and drops the session on a "msg" reply. Login must succeed first, because
 * TaskService and the cookie-based calls depend on IsLogin, Cpcode and the session cookies.
 */
using System;
using Belsadex.Service;
using System.Text;
using Belsadex.Common;

using System.Runtime.InteropServices;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using System.Web;
using JalteRel;
using System.Windows.Forms;
using System.Data;
using System.Threading;

namespace Belsadex.Tssb
{
    /// <summary>电子税务局（浙江版新一代平台）
    /// 月计证明自动化登录文件
    /// </summary>
    public partial class ElectronicTaxTssb
    {

        /// <summary>
        /// WebSubmit各方法都是传入Url，然后返回Html源码供处理
        /// </summary>
        private WebSubmit submit;

        /// <summary>
        /// 系统cookie容器
        /// </summary>
        private CookieContainer cookieContainer;

        /// <summary>
        /// 数字证书
        /// </summary>
        private ChinaTaxAuthentication chinaTaxAuthentication;

        #region 参数

        /// <summary>
        /// 应用ID
        /// </summary>
        private string app_Client_Id;
        /// <summary>
        /// Starts as the constructor's value. LoginByTPass replaces it with the client_id taken
        /// from the final redirect URL when that match succeeds, and then copies it into the
        /// authentication object.
        /// </summary>
        public string App_Client_Id
        {
            get { return app_Client_Id; }
            set { app_Client_Id = value; }
        }

        /// <summary>
        /// 应用代码
        /// </summary>
        private string app_Client_Code;
        public string App_Client_Code
        {
            get { return app_Client_Code; }
            set { app_Client_Code = value; }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        private string app_User_Id;
        public string App_User_Id
        {
            get { return app_User_Id; }
            set { app_User_Id = value; }
        }

        /// <summary>
        /// 资源密钥
        /// </summary>
        private string secureKey;
        public string SecureKey
        {
            get { return secureKey; }
            set { secureKey = value; }
        }

        /// <summary>
        /// 资源密钥
        /// </summary>
        private string accessToken;
        public string AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        /// <summary>
        /// 刷新密钥
        /// </summary>
        private string refreshToken;
        public string RefreshToken
        {
            get { return refreshToken; }
            set { refreshToken = value; }
        }

        /// <summary>
        /// 公用密钥
        /// </summary>
        private string publicKey;
        public string PublicKey
        {
            get { return publicKey; }
            set { publicKey = value; }
        }

        /// <summary>
        /// 地址
        /// </summary>
        private string address;
        /// <summary>
        /// Base of every request URL: trailing slashes are trimmed and ":8443" plus an API path is
        /// appended, so it must hold only scheme and host. It is also the cookie URI for
        /// GetCookieHeader and Login(cookieHeader), and LoginByTPass derives the authentication
        /// host from it.
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// 回调地址
        /// </summary>
        private string redirect;
        /// <summary>
        /// Replaced by the URL-decoded redirect_uri when the match in LoginByTPass succeeds, then
        /// passed to the authentication object.
        /// </summary>
        public string Redirect
        {
            get { return redirect; }
            set { redirect = value; }
        }

		/// <summary>
		/// 代理人用户名
		/// </summary>
		private string agentUserName;
		public string AgentUserName
		{
			get { return agentUserName; }
			set { agentUserName = value; }
		}

		/// <summary>
		/// 纳税人识别号
		/// </summary>
		private string nsrsbh;
		public string Nsrsbh
		{
			get { return nsrsbh; }
			set { nsrsbh = value; }
		}

		/// <summary>
		/// 办税员用户名
		/// </summary>
		private string bsyUserName;
		public string BsyUserName
		{
			get { return bsyUserName; }
			set { bsyUserName = value; }
		}

		/// <summary>
		/// 办税员密码
		/// </summary>
		private string bsyPassword;
		public string BsyPassword
		{
			get { return bsyPassword; }
			set { bsyPassword = value; }
		}

		#endregion

		#region 状态属性

		/// <summary>企业类型
		/// </summary>
		private QylxEnum qylx = QylxEnum.Unknow;

        /// <summary>企业登录信息
        /// </summary>
        private string cpinfo = "";

        /// <summary>企业扩展登录信息
        /// </summary>
        private string cpinfo_kz = "";

        /// <summary>纳税人信息
        /// </summary>
        private string nsrxx = "";

        /// <summary>经营情况
        /// </summary>
        private string jyxx = "";

        /// <summary>是否已登录
        /// </summary>
        private bool isLogin = false;
        /// <summary>
        /// Set true only by the two Login methods, once the company info has been read.
        /// CheckResultError sets it false when a reply carries "msg".
        /// </summary>
        public bool IsLogin
        {
            get { return isLogin; }
        }

        /// <summary>企业编号
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Filled from hgqyDm by ReadLoginQyxx; TaskService does nothing while it is empty.
        /// </summary>
        public string Cpcode
        {
            get { return cpcode; }
        }

        /// <summary>企业名称
        /// </summary>
        private string cpname = "";
        public string Cpname
        {
            get { return cpname; }
        }

        /// <summary>
        /// Unknow until ReadLoginQyxx sets it: Sqkj when ckhwtmsjsffDm is "1", otherwise Mzmt.
        /// </summary>
        public QylxEnum Qylx
        {
            get { return qylx; }
        }

        /// <summary>
        /// 登录成功后的社会信用代码
        /// </summary>
        private string shxy_no = "";

        #endregion

        #region 服务器请求与错误处理

        /// <summary>
        /// 自动重发次数
        /// </summary>
        private int RetryNumber = 8;

        /// <summary>
        /// 重发次数上限值
        /// </summary>
        private int UpperLimitNumber = 50;

        /// <summary>
        /// 等待时间
        /// </summary>
        private int WaitTime = 5000;

        #endregion

        /// <summary>
        /// 电子税务局
        /// </summary>
        public ElectronicTaxTssb()
        {
            // The submitter and the container are linked here, so cookies set by any reply are
            // sent on later requests. The form-urlencoded content type holds only until a check or
            // report method switches it to JSON. CheckResultError repeats these five lines to
            // discard a session.
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.Encoding = Encoding.UTF8;

            Address = "https://norrotor.zhejiang.chinatax.gov.cn/";
			agentUserName = "";
			nsrsbh = "";
			bsyUserName = "";
			bsyPassword = "";

			redirect = "https://norrotor.zhejiang.chinatax.gov.cn/zjgfdzswj/main/kx/skip.html?service=https://norrotor.zhejiang.chinatax.gov.cn/zjgfdzswj/main/home/wdxx/index.html";
            app_Client_Id = "YOUR_APP_CLIENT_ID";

            qylx = QylxEnum.Unknow;
            isLogin = false;

            
        }

		/// <summary>
		/// 电子税务局（重载方法）
		/// </summary>
		/// <param name="address"></param>
		/// <param name="agentUserName"></param>
		/// <param name="nsrsbh"></param>
		/// <param name="bsyUserName"></param>
		/// <param name="bsyPassword"></param>
		public ElectronicTaxTssb(string address, string agentUserName, string nsrsbh, string bsyUserName, string bsyPassword) : this()
		{
			// An empty address keeps the constructor's default. The credentials are copied as
			// given, and Login() picks its path from which of them are non-empty.
			if (address != "") this.Address = address;
			this.Nsrsbh = nsrsbh;
			this.AgentUserName = agentUserName;
			this.BsyUserName = bsyUserName;
			this.BsyPassword = bsyPassword;
		}
		#region 工具函数

		/// <summary>
		/// 生成Unix时间戳
		/// </summary>
		/// <returns></returns>
		private string GetTimestamp()
		{
			// This is milliseconds since the Unix epoch, for example
			// 1700000000000. It is appended as "_=" to GET and POST URLs so each request URL is
			// unique.
			return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
		}

		/// <summary>检查错误返回结果
		/// </summary>
		/// <param name="result"></param>
		private void CheckResultError(string functionName, JObject result)
        {
            //{"msg":"登录信息失效"}
            //{"Response":{"Data":{"Success":false,"Error":{"code":100,"message":"没有查询到满足条件的数据"}},"Ret_code":0}}
            if (result["msg"] != null)
            {
                // A reply with a "msg" member, such as {"msg":"登录信息失效"}, counts as a lost session.
                // The submitter and cookies are replaced so the old cookies are not sent again,
                // isLogin drops to false, and the message becomes the exception text.
                submit = new WebSubmit();
                cookieContainer = new CookieContainer();
                submit.CookieContainer = cookieContainer;
                submit.ContentType = "application/x-www-form-urlencoded";
                submit.Encoding = Encoding.UTF8;
                isLogin = false;
                throw new Exception(result["msg"].Value<string>());
            }

            // An Error token directly under Response throws with that token as compact JSON; an
            // explicit JSON null there does not throw.
            if (result["Response"] != null && result["Response"]["Error"] != null && result["Response"]["Error"].Type != JTokenType.Null) throw new Exception(string.Format("[{0}]数据请求出错：{1}", functionName, result["Response"]["Error"].ToString(Newtonsoft.Json.Formatting.None)));
            // The second sample above has Success false under Data. For functionName "企业登录信息" it
            // throws "[企业登录信息]没有查询到满足条件的数据", taking the text from Data.Error.message.
            if (result["Response"] != null && result["Response"]["Data"] != null && result["Response"]["Data"]["Success"] != null && result["Response"]["Data"]["Success"].Value<bool>() == false) throw new Exception(string.Format("[{0}]{1}", functionName, result["Response"]["Data"]["Error"]["message"].Value<string>()));
        }

        /// <summary>
        /// 提交数据，出错反复重发（解决易发生数据错误）
        /// </summary>
        /// <param name="webSubmit"></param>
        /// <returns></returns>
        private string RetrySubmit(WebSubmit webSubmit)
        {
            // Trace with RetryNumber 8: n runs from 1 to 7, giving up to seven attempts whose
            // exceptions are swallowed, each followed by a WaitTime pause of 5000 ms. In the worst
            // case that is 35 seconds of waiting before the last attempt.
            int n = 1;
            while (n < RetryNumber)
            {
                try
                {
                    // The first successful Submit returns at once and skips the remaining
                    // attempts.
                    return webSubmit.Submit(); //提交数据到基地址
                }
                catch (Exception)
                {
                    Thread.Sleep(WaitTime);  //暂停WaitTime毫秒,等待其他线程
                }

                n++;
            }

            // The eighth attempt sits outside any try, so its exception reaches the caller instead
            // of the method returning nothing.
            return webSubmit.Submit(); //提交数据到基地址
        }

        #endregion
        #region 跟随登录后读取的信息

        /// <summary>
        /// 读取登录企业信息
        /// </summary>
        private void ReadLoginQyxx()
        {
            string html = "";

            // The readers clear Parameters and set Method and Encoding but leave ContentType as
            // the previous call set it.
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.Encoding = Encoding.UTF8;

            //登录企业信息
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/qtxxcx/v1/queryBajcxx?_=" + GetTimestamp();
            html = submit.Submit();
            var result = JObject.Parse(html);

            CheckResultError("企业登录信息", result);

            // cpinfo keeps the whole Result object as compact JSON. This method is the only place
            // that sets cpcode, cpname and shxy_no.
            cpinfo = result["Response"]["Data"]["Result"].ToString(Newtonsoft.Json.Formatting.None);
            cpcode = result["Response"]["Data"]["Result"]["hgqyDm"].Value<string>();
            cpname = result["Response"]["Data"]["Result"]["nsrmc"].Value<string>();
            // After this, qylx is either Sqkj or Mzmt. So once ReadLoginQyxx returns without
            // throwing, both Login methods mark the session as logged in.
            shxy_no = result["Response"]["Data"]["Result"]["shxydm"].Value<string>();

            //企业类型
            if (result["Response"]["Data"]["Result"]["ckhwtmsjsffDm"].Value<string>() == "1") qylx = QylxEnum.Sqkj; else qylx = QylxEnum.Mzmt;

        }

        /// <summary>
        /// 读取登录纳税人信息
        /// </summary>
        private void ReadLoginNsrxx()
        {
            string html = "";

            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // A POST with no body parameters and an empty djxh query value. The whole Data object
            // is stored in nsrxx as compact JSON.
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/szc/szzh/sjswszzh/zhcx/nsrxx/v1/DescribeNsrxxYzxx?djxh=";
            html = submit.Submit();
            var result = JObject.Parse(html);

            CheckResultError("纳税人信息", result);

            nsrxx = result["Response"]["Data"].ToString(Newtonsoft.Json.Formatting.None);
        }
        /// <summary>
        /// 读取登录纳税人经营信息
        /// </summary>
        private void ReadLoginJyxx()
        {
            string html = "";

            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // Same request shape as ReadLoginNsrxx against the business-info endpoint; Data is
            // stored in jyxx.
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/szc/szzh/sjswszzh/zhcx/nsrxx/v1/DescribeNsrxxZcjyxx?djxh=";
            html = submit.Submit();
            var result = JObject.Parse(html);

            CheckResultError("纳税人经营信息", result);

            jyxx = result["Response"]["Data"].ToString(Newtonsoft.Json.Formatting.None);
        }

        #endregion

        public string GetCookieHeader()
        {
            // Returns only the cookies the container would send to Address's URI, as one header
            // string of name=value pairs separated by "; ". TaskService forwards this string as
            // CookieHeader.
            return submit.CookieContainer.GetCookieHeader(new Uri(Address));
        }


        #region 具体税务处理流程

        /// <summary>
        /// 任务调度
        /// </summary>
        /// <param name="methodName">
        /// 方法名（cpcode=企业信息，cpcode_kz=企业扩展信息，
        /// history_hg_wsb=历史缴款书，history_hg_mini=历史缴款凭证微缩录入，
        /// history_zjdlzm_mini=完税证明微缩录入，his_inv_correct_mini=红冲信息微缩录入)</param>
        public void TaskService(string methodName)
        {
            // Without a login and a company code the method returns silently. Once logged in,
            // methodName is lowercased, so "ALL" matches "all", and a null name throws at ToLower.
            if (IsLogin && Cpcode != "")
            {

                var taskService = new TaskService();
                var taskPara = new JObject();
                taskPara["Cpcode"] = Cpcode;
                taskPara["CookieType"] = "ElectronicTaxTssb";
                taskPara["CookieHeader"] = GetCookieHeader();

                switch (methodName.ToLower())
                {
                    // "all" queues the six common plans in this order and adds
                    // his_inv_correct_mini only for Mzmt companies, the same rule the single-name
                    // case applies.
                    case "all":
                        taskService.TaskPlan("tz_tshzb", taskPara);
                        taskService.TaskPlan("cpcode", taskPara);
                        taskService.TaskPlan("cpcode_kz", taskPara);
                        taskService.TaskPlan("history_hg_wsb", taskPara);
                        taskService.TaskPlan("history_hg_mini", taskPara);
                        taskService.TaskPlan("history_zjdlzm_mini", taskPara);

                        if (qylx == QylxEnum.Mzmt)
                        {
                            taskService.TaskPlan("his_inv_correct_mini", taskPara);
                        }
                        break;

                    case "tz_tshzb":
                        taskService.TaskPlan("tz_tshzb", taskPara);
                        break;

                    case "cpcode":
                        taskService.TaskPlan("cpcode", taskPara);
                        break;

                    case "cpcode_kz":
                        taskService.TaskPlan("cpcode_kz", taskPara);
                        break;

                    case "history_hg_wsb":
                        taskService.TaskPlan("history_hg_wsb", taskPara);
                        break;

                    case "history_hg_mini":
                        taskService.TaskPlan("history_hg_mini", taskPara);
                        break;

                    case "history_zjdlzm_mini":
                        taskService.TaskPlan("history_zjdlzm_mini", taskPara);
                        break;

                    case "his_inv_correct_mini":
                        {
                            if (qylx == QylxEnum.Mzmt) taskService.TaskPlan("his_inv_correct_mini", taskPara);
                            break;
                        }

                    // An unrecognised name is ignored without an error.
                    default:
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// 登录系统（Cookie）
        /// </summary>
        /// <param name="cookieHeader">SESSIONID=...; path=/; domain=...;JSESSIONID=...; path=/; HttpOnly</param>
        public void Login(string cookieHeader)
        {
            string html = "";

            //cookie 赋值
            string[] cksj = cookieHeader.Split(';');
            // A fresh container replaces the old one, so cookies from an earlier session do not
            // mix with the supplied ones.
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;

            // Each ';'-separated piece is split on '=', and only pieces with exactly one '='
            // become cookies. "JSESSIONID=abc" is added, while "HttpOnly" (no '=') and any value
            // that itself contains '=' are skipped.
            foreach (string item in cksj)
            {
                string[] ckvalue = item.Split('=');
                if (ckvalue.Length == 2)
                    submit.AddCookieHeader(new Uri(Address), ckvalue[0].Trim(), ckvalue[1].Trim());

            }

            //加载系统信息
            ReadLoginQyxx();

            // The company-info read acts as the check on the supplied cookies. If its reply
            // carries msg or an error, CheckResultError throws before this switch runs.
            switch (qylx)
            {
                case QylxEnum.Sqkj:
                    isLogin = true;
                    break;

                case QylxEnum.Mzmt:
                    isLogin = true;
                    break;

                default:
                    isLogin = false;
                    throw new Exception("未知企业类型或登录不成功！");

            }
        }

        /// <summary>
        /// 登录系统
        /// </summary>
        public void Login()
        {
			#region TPASS登录

			// Both credential sets go through LoginByTPass. This check only requires an agent user
			// name, or else a taxpayer number together with BsyUserName, before trying.
			if (AgentUserName != "")
            {
                LoginByTPass();
            }
            else if (Nsrsbh != "" && BsyUserName != "")
            {
                LoginByTPass();
            }
            else
            {
                throw new Exception("未配置企业的登录信息！");
            }

            #endregion

            //加载系统信息
            ReadLoginQyxx();

			
            // isLogin is set only after both the TPass login and the company read succeed; an
            // exception from either step skips this assignment.
            switch (qylx)
            {
                case QylxEnum.Sqkj:
					isLogin = true;
                    break;

                case QylxEnum.Mzmt:
					isLogin = true;
                    break;

                default:
                    isLogin = false;
                    throw new Exception("未知企业类型或登录不成功！");

            }
			
		}

		/// <summary>
		/// TPass登录
		/// </summary>
		private void LoginByTPass()
		{
			string html = "";

			//使用代理人用户名登录时，会跳转到新的链接
			//这时须提取客户端ID和回调地址

			try
			{


				// This first request only discovers the client ID and redirect for authentication.
				// Auto-redirect is on, so GetResponseUri returns the URL reached after all
				// redirects.
				submit.Parameters.Clear();
				submit.Method = "GET";
				submit.Encoding = Encoding.UTF8;
				submit.AllowAutoRedirect = true;

				submit.ActionPageString = Address.TrimEnd('/') + ":8443/mhzx/api/mh/tpass/ssoLogin?requestPath=/mhsy/index";

				html = submit.Submit();

				// For example, a final URL ending in
				// "redirect_uri=a%2Fb&client_id=c1&response_type=code&state=s" sets App_Client_Id
				// to "c1" and Redirect to "a/b". With no match, both keep their earlier values.
				var reg = new Regex(@"redirect_uri=(?<redirect_uri>.*)&client_id=(?<client_id>.*)&response_type=code&state=(?<state>.*)", RegexOptions.IgnoreCase);
				var m = reg.Match(submit.GetResponseUri().ToString());

				if (m.Success)
				{
					App_Client_Id = m.Result("${client_id}");
					Redirect = HttpUtility.UrlDecode(m.Result("${redirect_uri}"));
				}
			}
			catch
			{

			}

			// Any failure in the discovery request above is swallowed, so authentication still
			// runs with whatever App_Client_Id and Redirect already held.
			chinaTaxAuthentication = new ChinaTaxAuthentication();

			// The authentication host is derived from the portal host by replacing "norrotor." with
			// "tpass." on port 8443, keeping the scheme; an Address without "norrotor." in its host
			// would point authentication at the same host.
			chinaTaxAuthentication.Address = string.Format("{0}://{1}:8443/", new System.Uri(Address).Scheme, new System.Uri(Address).Authority.ToLower().Replace("norrotor.", "tpass."));
			chinaTaxAuthentication.App_Client_Id = App_Client_Id;
			chinaTaxAuthentication.Redirect = Redirect;

			chinaTaxAuthentication.AgentUserName = AgentUserName;
			chinaTaxAuthentication.Nsrsbh = Nsrsbh;
			chinaTaxAuthentication.BsyUserName = BsyUserName;
			chinaTaxAuthentication.BsyPassword = BsyPassword;


			// Runs the authentication with the copied credentials; its NewNorroTorFlag result is
			// checked next.
			chinaTaxAuthentication.Login();

			//如果不是新版电子税务局，则提示不是新版
			if (!chinaTaxAuthentication.NewNorroTorFlag)
			{
				// The dialog blocks the calling thread until it is answered, and its default
				// button is No. Answering No aborts with an exception; Yes continues to the single
				// sign-on.
				if (MessageBox.Show("非新版电子税务局试点企业，是否继续该操作？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
					throw new Exception("非新版电子税务局试点企业！");

			}

			//执行单点登录
			chinaTaxAuthentication.OpenDzswj();

			// After single sign-on, both the cookieContainer field and submit take the container
			// returned by the authentication object, so later portal requests and GetCookieHeader
			// use its cookies.
			cookieContainer = chinaTaxAuthentication.GetCookieContainer();
			submit.CookieContainer = chinaTaxAuthentication.GetCookieContainer();

		}

		#region 办税流程

		/// <summary>检查登记状态
		/// </summary>
		private void CheckDbtsTssb()
		{
			string html = "";
			var result = new JObject();
			var result_array = new JArray();
			string success = "";

			submit.Parameters.Clear();
			// Setting ContentType to JSON here persists on the shared submit, so later calls that
			// do not set it, such as ReadLoginNsrxx, keep it.
			submit.ContentType = "application/json";
			submit.Method = "POST";
			submit.Encoding = Encoding.UTF8;

			submit.Parameters.Clear();
			var para = new JObject();
			// The body is an empty JSON object "{}" sent as one unnamed parameter.
			submit.Parameters.Add(new Parameter("", para.ToString(Newtonsoft.Json.Formatting.None)));
			submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/validate/pre/SXN022002301?_=" + GetTimestamp();
			html = submit.Submit();
			result = JObject.Parse(html);

			CheckResultError("企业类型校验", result);

			// Each element carries validateStatus and validateResultTip. Failing tips are joined
			// by newlines, so failures "A" and "B" throw "企业类型校验失败：A\nB", and an empty array
			// passes without an exception.
			result_array = (JArray)result["Response"]["Data"]["Result"];

			success = "";
			for (int i = 0; i < result_array.Count; i++)
			{
				if (result_array[i]["validateStatus"].Value<bool>() == false) success = success + (success != "" ? "\n" : "") + result_array[i]["validateResultTip"].Value<string>();
			}

			if (success != "") throw new Exception("企业类型校验失败：" + success);



		}

		/// <summary>校验月计申报企业类型
		/// </summary>
		private void CheckMtsTssb()
		{
			string html = "";
			var result = new JObject();
			var result_array = new JArray();
			string success = "";

			submit.Parameters.Clear();
			submit.ContentType = "application/json";
			submit.Method = "POST";
			submit.Encoding = Encoding.UTF8;

			submit.Parameters.Clear();
			var para = new JObject();
			submit.Parameters.Add(new Parameter("", para.ToString(Newtonsoft.Json.Formatting.None)));
			submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/validate/pre/SXN022002301?_=" + GetTimestamp();
			html = submit.Submit();
			result = JObject.Parse(html);

			CheckResultError("企业类型校验", result);

			// The reply is aggregated the same way as in CheckDbtsTssb: any false validateStatus
			// throws, with all failing tips listed.
			result_array = (JArray)result["Response"]["Data"]["Result"];

			success = "";
			for (int i = 0; i < result_array.Count; i++)
			{
				if (result_array[i]["validateStatus"].Value<bool>() == false) success = success + (success != "" ? "\n" : "") + result_array[i]["validateResultTip"].Value<string>();
			}

			if (success != "") throw new Exception("企业类型校验失败：" + success);
		}

		/// <summary>校验月度申报企业类型
		/// </summary>
		private void CheckMdtTssb()
		{
			string html = "";
			var result = new JObject();
			var result_array = new JArray();
			string success = "";

			submit.ContentType = "application/json";
			submit.Method = "POST";
			submit.Encoding = Encoding.UTF8;

			submit.Parameters.Clear();
			var para = new JObject();
			submit.Parameters.Add(new Parameter("", para.ToString(Newtonsoft.Json.Formatting.None)));
			// The same check against the SXN022002201 service code, with the same empty body and
			// the same aggregation of failing tips.
			submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/validate/pre/SXN022002201?_=" + GetTimestamp();
			html = submit.Submit();
			result = JObject.Parse(html);

			CheckResultError("企业类型校验", result);

			result_array = (JArray)result["Response"]["Data"]["Result"];

			success = "";
			for (int i = 0; i < result_array.Count; i++)
			{
				if (result_array[i]["validateStatus"].Value<bool>() == false) success = success + (success != "" ? "\n" : "") + result_array[i]["validateResultTip"].Value<string>();
			}

			if (success != "") throw new Exception("企业类型校验失败：" + success);
		}

		#endregion
		/// <summary>读取月计申报业务报表信息
		/// </summary>
		/// <param name="swsxDm">税务事项代码</param>
		/// <param name="sb_ym">申报年月</param>
		/// <param name="sb_pc">申报批次</param>
		/// <param name="sqxh">申请序号</param>
		/// <param name="lcslid">流程实例ID</param>
		/// <returns>
		/// 返回数据
		/// <para>swsxDm: SXN022002301申报，SXN022002201补录</para>
		/// <para>sb_ym: 申报年月</para>
		/// <para>sb_pc: 申报批次</para>
		/// <para>sqxh: 申请序号</para>
		/// <para>lcslid: 流程实例ID</para>
		/// <para>ywTableKey: 业务表代码，MTS_TSSB申报 或 MDT_TSSB补录</para>
		/// <para>ywTableName: 业务表名称</para>
		/// <para>sjts: 对应记录数</para>
		/// </returns>
		public DataTable GetReportList(string swsxDm, string sb_ym, string sb_pc, string sqxh, string lcslid)
		{
			// The columns follow the returns list above, and sjts is the only integer column. The
			// table is named "data" and starts with no rows.
			DataTable result = new DataTable();
			result.Columns.Add("swsxDm", typeof(string));
			result.Columns.Add("sb_ym", typeof(string));
			result.Columns.Add("sb_pc", typeof(string));
			result.Columns.Add("sqxh", typeof(string));
			result.Columns.Add("lcslid", typeof(string));
			result.Columns.Add("ywTableKey", typeof(string));
			result.Columns.Add("ywTableName", typeof(string));
			result.Columns.Add("sjts", typeof(int));
			result.TableName = "data";
			result.AcceptChanges();
			var jo = new JObject();
			// jo is the request root, and jo0 becomes the single entry of its YwTableDetailList.
			var jo0 = new JObject();

			//申请类业务
			if (sqxh != "" && lcslid != "")
			{
				//启动
				jo["DataWizardModeEnum"] = "SUBMIT_AFTER";
				// SUBMIT_AFTER mode is chosen only when both sqxh and lcslid are non-empty, and it
				// adds Sqxh and Lcslid to the detail entry. If either is empty, the else branch
				// builds SUBMIT_BEFORE with only period, batch and service code.
				jo["SwsxDm"] = swsxDm;

				switch (swsxDm)
				{
					// For SXN022002301, sb_pc is sent as Sbpc and the table key is MTS_TSSB. For
					// SXN022002201, Sbpc is sent as null and the key is MDT_TSSB.
					case "SXN022002301":
						jo0["Sqxh"] = sqxh;
						jo0["Lcslid"] = lcslid;
						jo0["Ssq"] = sb_ym;
						jo0["Sbpc"] = sb_pc;
						jo0["SwsxDm"] = swsxDm;
						jo["YwTableDetailList"] = new JArray { jo0 };
						jo["YwTableKey"] = "MTS_TSSB"; //任务报表
						break;

					case "SXN022002201":
						jo0["Sqxh"] = sqxh;
						jo0["Lcslid"] = lcslid;
						jo0["Ssq"] = sb_ym;
						jo0["Sbpc"] = null;  //月度申报补录没有这项
						jo0["SwsxDm"] = swsxDm;
						jo["YwTableDetailList"] = new JArray { jo0 };
						jo["YwTableKey"] = "MDT_TSSB"; //任务报表
						break;

					// Any other service code sends only the mode and SwsxDm, with no detail list
					// and no table key.
					default:
						break;
				}
			}
			//非申请类业务
			else
			{
				//启动
				jo["DataWizardModeEnum"] = "SUBMIT_BEFORE";
				jo["SwsxDm"] = swsxDm;

				switch (swsxDm)
				{
					case "SXN022002301":
						jo0["Ssq"] = sb_ym;
						jo0["Sbpc"] = sb_pc;
						jo0["SwsxDm"] = swsxDm;
						jo["YwTableDetailList"] = new JArray { jo0 };
						jo["YwTableKey"] = "MTS_TSSB"; //任务报表
						break;

					case "SXN022002201":
						jo0["Ssq"] = sb_ym;
						jo0["Sbpc"] = null;  //月度申报补录没有这项
						jo0["SwsxDm"] = swsxDm;
						jo["YwTableDetailList"] = new JArray { jo0 };
						jo["YwTableKey"] = "MDT_TSSB"; //任务报表
						break;

					default:
						break;
				}
			}

			string html = "";

			submit.Parameters.Clear();
			// Uses the same shared-submit setup as the checks: a JSON body as one unnamed
			// parameter, POSTed to the table-key list endpoint.
			submit.ContentType = "application/json";
			submit.Method = "POST";
			submit.Encoding = Encoding.UTF8;

			Parameter parameter = new Parameter("", jo.ToString(Newtonsoft.Json.Formatting.None));
			submit.Parameters.Add(parameter);
			submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtgn/impExp/v1/queryBbxzYwTableKeyList?_=" + GetTimestamp();
			html = submit.Submit();

			JObject resultJson = JObject.Parse(html);

			CheckResultError("业务报表", resultJson);

			JArray items = (JArray)resultJson["Response"]["Data"]["Result"];

			for (int i = 0; i < items.Count; i++)
			{
				DataRow newReportItem = result.NewRow();

				// Each Result item becomes one row, and a null sbpc is stored as "". The sqxh and
				// lcslid values come from the arguments, not from the reply, and sjts is read as
				// an integer record count.
				newReportItem["swsxDm"] = items[i]["swsxDm"].Value<string>();
				newReportItem["sb_ym"] = items[i]["ssq"].Value<string>();
				if (items[i]["sbpc"].Value<string>() != null) newReportItem["sb_pc"] = items[i]["sbpc"].Value<string>(); else newReportItem["sb_pc"] = "";
				newReportItem["sqxh"] = sqxh;
				newReportItem["lcslid"] = lcslid;
				newReportItem["ywTableKey"] = items[i]["ywTableKey"].Value<string>(); //业务表代码
				newReportItem["ywTableName"] = items[i]["ywTableName"].Value<string>();
				newReportItem["sjts"] = items[i]["sjts"].Value<int>();

				result.Rows.Add(newReportItem);
			}

			// An empty Result array returns the table with its columns and no rows.
			return result;
		}
	}
}
