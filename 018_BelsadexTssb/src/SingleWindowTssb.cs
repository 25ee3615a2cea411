/*
 * Drives the customs single-window web portal over HTTP for one enterprise. It authenticates with
 * a CA card, either through ChinaPortService or from a supplied cookie header, and works out the
 * enterprise's type and codes. It then queries and downloads customs declarations and runs the
 * export tax-refund declaration flows: the Mdt methods on the txrpjs (production) services and the
 * Mts methods on the txrnjs (trade) services. Every request goes through the one shared WebSubmit
 * `submit`; each method overwrites its URL, method, content type, parameters and headers before
 * submitting, so two calls running at once would overwrite each other's settings. Login must run
 * first, because it fills qylx, cpcode, cpname and shxy_no for later methods, and several methods
 * leave state for others, such as the rdtime header and queryEncryptString.
 */
using System;
using Belsadex.Service;
using Newtonsoft.Json.Linq;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace Belsadex.Tssb
{
	/// <summary>
	/// 单一窗口出口申报-待办数据视图类
	/// </summary>
	public class SingleWindowTssb
	{
		/// <summary>
		/// The single HTTP client used by every request in the class. Its URL, method, content
		/// type, parameters and request headers persist from one call to the next, so each method
		/// sets everything it relies on before calling Submit. The ChinaPortService constructor and
		/// InitIdentity can replace it with the service's own client, which carries that service's
		/// session.
		/// </summary>
		private Belsadex.Common.WebSubmit submit;
		/// <summary>
		/// Holds the portal's session cookies and is kept in step with submit.CookieContainer.
		/// Login(cookieHeader) replaces it with a fresh container filled from the supplied header,
		/// and InitIdentity replaces it with the one from the ChinaPortService it creates.
		/// </summary>
		private System.Net.CookieContainer cookieContainer;

		private string address;
		private string password;

		/// <summary>
		/// WinINet import used by StartTssbIE to write session cookies into the system cookie store
		/// before it starts the external browser process.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool InternetSetCookie(string lpszUrlName, string lbszCookieName, string lpszCookieData);

		[System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool InternetGetCookieEx( string pchURL, string pchCookieName,  System.Text.StringBuilder pchCookieData,  ref int pcchCookieData,  int dwFlags,  object lpReserved);

		/// <summary>
		/// Delegates with an empty address, which selects DefaultUrl, and an empty CA password; the
		/// Password property must be set before Login if a CA login is intended.
		/// </summary>
		public SingleWindowTssb()
			: this("","")
		{
		}

		/// <summary>
		/// DefaultUrl is the fallback home address used by the constructors. The three subsystem
		/// bases below (enterprise info, customs declaration, export special business) currently
		/// hold the same host, and each method builds its URLs from the constant of its own
		/// subsystem.
		/// </summary>
		private const string DefaultUrl = "https://www.singlewindow.cn/";
		private const string QyxxDefaultUrl = "https://swapp.singlewindow.cn/";
		private const string HwsbDefaultUrl = "https://swapp.singlewindow.cn/";
		private const string TssbDefaultUrl = "https://swapp.singlewindow.cn/";

		private string actionPage = "";
		private string icCard = "";
		private string certNo = "";
		private string signData = "";
		private string random = "";
		private string serverDate = "";
		private string userPin = "";
		private string lt = "";
		private string execution = "";
		private string swLoginFlag = "swCard";
		private string lpid = "P11";
		/// <summary>
		/// Holds the rdtime value returned by the special-business commonQuery call.
		/// LoginCktsIndexPage stores it and installs it as a request header, so later requests
		/// through submit carry it.
		/// </summary>
		private string tssbrdtime = "";
		/// <summary>
		/// Holds the encrypt string of the declaration row last matched by GetHwsbDecSeqNo.
		/// GetHwsbBgdData sends it back in its detail request, so that lookup must run immediately
		/// before; it is reset to empty at the start of every lookup.
		/// </summary>
		private string queryEncryptString = "";

		/// <summary>
		/// Helper that decrypts declaration detail responses with the menuManger key and produces
		/// CA signatures when GetHwsbBgdData is asked to sign.
		/// </summary>
		private TaskService sign = new TaskService();
		/// <summary>
		/// When set, this supplies the CA password, certificate number, IC card and an already
		/// authenticated WebSubmit. When null, InitIdentity builds its own ChinaPortService from
		/// Password during Login.
		/// </summary>
		private ChinaPortService chinaPortService = null;

		/// <summary>
		/// The enterprise type decided during login. It stays unknown until ReadLoginQyxx or
		/// ReadLoginQyxx_Old recognises a type, and Login throws if it is still unknown. It also
		/// selects between the txrpjs and txrnjs paths in several methods.
		/// </summary>
		private QylxEnum qylx = QylxEnum.unknown;
		private bool isLogin = false;
		/// <summary>
		/// The enterprise code, name and social credit number read during login. CheckMdtSb and
		/// CheckMtsSb test cpcode's prefix and copy shxy_no into empty tax setting fields.
		/// </summary>
		private string cpcode = "";
		private string cpname = "";
		private string shxy_no = "";
		private int UpperLimitNumber = 50;

		/// <summary>
		/// 初始化类SingleWindowTssb的新实例
		/// </summary>
		/// <param name="address">待办服务器地址</param>
		/// <param name="password">CA口令</param>
		public SingleWindowTssb(string address, string password)
		{
			// Only the empty string selects DefaultUrl. Any other address is normalised to end
			// with '/' so that relative paths can be appended directly; for example, a host given
			// without a slash gets one added.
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
			// Creates a private client and cookie container and links them, so cookies set by
			// every response accumulate in cookieContainer. Responses are decoded as UTF-8.
			submit = new Belsadex.Common.WebSubmit();
			cookieContainer = new System.Net.CookieContainer();
			submit.CookieContainer = cookieContainer;
			submit.Encoding = System.Text.Encoding.UTF8;
		}

		/// <summary>
		/// 初始化类SingleWindowTssb的新实例
		/// </summary>
		/// <param name="address">待办服务器地址</param>
		/// <param name="chinaPortService">CA登录服务器</param>
		public SingleWindowTssb(string address, ChinaPortService chinaPortService)
		{
			// Same address rule as the password constructor: empty selects DefaultUrl, and
			// anything else gets a trailing '/'.
			if (address != "")
			{
				this.address = address;
				if (!this.address.EndsWith("/"))this.address += "/";
			}
			else
			{
				this.address = DefaultUrl;
			}

			this.chinaPortService = chinaPortService;
			// With a service, the instance adopts the service's password, certificate number, IC
			// card, client and cookie container, so requests continue that service's logged-in
			// session. Only the client's encoding is changed here.
			if (chinaPortService != null)
			{
				this.password = chinaPortService.Password;
				this.certNo = chinaPortService.CertNo;
				this.icCard = chinaPortService.IcCard;
				submit = chinaPortService.GetWebSubmit();
				cookieContainer = submit.CookieContainer;
				submit.Encoding = System.Text.Encoding.UTF8;
			}
			else
			{
				// Without a service, this behaves like the password constructor with no password
				// set. InitIdentity will later try to create a ChinaPortService from Password.
				submit = new Belsadex.Common.WebSubmit();
				cookieContainer = new System.Net.CookieContainer();
				submit.CookieContainer = cookieContainer;
				submit.Encoding = System.Text.Encoding.UTF8;
			}
		}

		public string Address
		{
			get
			{
				return address;
			}
			set
			{
				// Appends '/' when it is missing. Unlike the constructors, an empty value is not
				// mapped to DefaultUrl: an empty string becomes just "/".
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
		/// Read-only view of the enterprise type found at login; it stays unknown until a
		/// successful Login.
		/// </summary>
		public QylxEnum Qylx
		{
			get
			{
				return qylx;
			}
		}

		/// <summary>
		/// True only after a login has found a production or trade enterprise type. A login that
		/// throws for an unknown type clears it.
		/// </summary>
		public bool IsLogin
		{
			get
			{
				return isLogin;
			}
		}
		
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

		/// <summary>
		/// 得到登录IC卡
		/// </summary>
		public string IcCard
		{
			get { return icCard; }
		}

		/// <summary>
		/// 得到登录组织机构代码
		/// </summary>
		public string CertNo
		{
			get { return certNo; }
		}

		/// <summary>
		/// 得到待办服务器提交工具
		/// </summary>
		/// <returns>得到待办服务器提交工具</returns>
		public Belsadex.Common.WebSubmit GetWebSubmit()
		{
			// Exposes the shared client, including its cookies and any rdtime header currently
			// installed, so callers can issue requests in the same session.
			return submit;
		}

		/// <summary>
		/// 获取Cookie头字符串
		/// </summary>
		/// <returns>Cookie头字符串</returns>
		public string GetCookieHeader()
		{
			// Returns only the cookies the container would send to the special-business host, in
			// the 'name=value; name=value' form. Login(cookieHeader) and the StartTssb methods
			// parse this same format.
			return submit.CookieContainer.GetCookieHeader(new System.Uri(@"https://swapp.singlewindow.cn"));
		}

		/// <summary>
		/// 根据窗口句柄关闭窗口
		/// </summary>
		/// <param name="hwnd">窗口句柄</param>
		private void CloseWindow(IntPtr hwnd)
		{
			// 0x10 is WM_CLOSE. SendMessage returns only after the target window has processed it.
			const int WM_CLOSE = 0x10;
			JalteRel.API.WinAPI.SendMessage(hwnd, WM_CLOSE , 0 ,0);
		}

		/// <summary>
		/// 获取回调函数
		/// </summary>
		/// <returns></returns>
		private string GetCallBackCode()
		{
			// Evaluates a JScript expression that yields milliseconds since 1970 and returns it as
			// a string. Callers append it as the '_' query value so that each query URL differs.
			string js = @"(new Date).getTime();";
			Microsoft.JScript.Vsa.VsaEngine Engine = Microsoft.JScript.Vsa.VsaEngine.CreateEngine();
			string _string = System.Convert.ToString(Microsoft.JScript.Eval.JScriptEvaluate(js, Engine));
			return _string;
		}

		/// <summary>
		/// CA认证第一：获取服务端认证登录信息
		/// </summary>
		/// <returns>响应正文</returns>
		private string LoginStep1()
		{
			// Requests the home page, extracts the login frame address from it with GetLoginUrl,
			// and requests that address with redirects followed, returning the final body. If no
			// address is found, ActionPageString becomes empty for the second request.
			submit.ActionPageString = Address;
			submit.Parameters.Clear();
			submit.Method = "GET";
			submit.AllowAutoRedirect = true;
			submit.CookieContainer = cookieContainer;
			submit.ContentType = "application/x-www-form-urlencoded";
			string responseString = submit.Submit();

			submit.ActionPageString = GetLoginUrl(responseString);
			string redirectLocation = submit.Submit();
			return redirectLocation;
		}

		/// <summary>
		/// 从responseString响应内容中得到登录地址
		/// </summary>
		/// <param name="requestString">响应响应内容</param>
		/// <returns>登录地址</returns>
		private string GetLoginUrl(string requestString)
		{
			// Captures the URL assigned through a script call that sets 'src', and rewrites its
			// 'login?' segment to 'loginLocalCard?'. It returns empty when nothing matches, and
			// the same empty-on-miss rule holds for every extraction helper below.
			System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"'src','(?<proto>.+)'", System.Text.RegularExpressions.RegexOptions.Compiled);
			System.Text.RegularExpressions.Match m1 = r1.Match(requestString);
			if (m1.Success) return m1.Result("${proto}").Replace("login?","loginLocalCard?");
			else return "";
		}

		/// <summary>
		/// 获取当前响应随机数
		/// </summary>
		/// <param name="requestString">响应的内容</param>
		/// <returns>随机数</returns>
		private string GetRandom(string requestString)
		{
			// The helpers below use '.+', which is greedy and does not cross line ends. The
			// capture therefore runs to the last matching terminator on the same line, so a line
			// with two such inputs yields a joined value.
			System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"<input type=""hidden"" id=""random"" name=""random"" value=""(?<proto>.+)""/>", System.Text.RegularExpressions.RegexOptions.Compiled);
			System.Text.RegularExpressions.Match m1 = r1.Match(requestString);
			if (m1.Success) return m1.Result("${proto}");
			else return "";
		}

		/// <summary>
		/// 获取当前响应服务器日期
		/// </summary>
		/// <param name="requestString">响应的内容</param>
		/// <returns>获取当前响应服务器日期</returns>
		private string GetServerDateString(string requestString)
		{
			System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"<input type=""hidden"" id=""serverDate"" name=""serverDate"" value=""(?<proto>.+)"" />", System.Text.RegularExpressions.RegexOptions.Compiled);
			System.Text.RegularExpressions.Match m1 = r1.Match(requestString);
			if (m1.Success) return m1.Result("${proto}");
			else return "";
		}

		/// <summary>
		/// 获取登录服务器URL
		/// </summary>
		/// <param name="requestString">响应的内容</param>
		/// <returns>登录服务器URL</returns>
		private string GetActionPage(string requestString)
		{
			// The form action is a relative path, so the app host is prepended to produce an
			// absolute login URL.
			System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"<form id=""fm1"" class=""fm-v clearfix"" action=""(?<proto>.+)""", System.Text.RegularExpressions.RegexOptions.Compiled);
			System.Text.RegularExpressions.Match m1 = r1.Match(requestString);
			if (m1.Success) return "https://app.singlewindow.cn" + m1.Result("${proto}");
			else return "";
		}

		/// <summary>
		/// 得到登录LT码
		/// </summary>
		/// <param name="requestString">响应内容</param>
		/// <returns>LT码</returns>
		private string GetltString(string requestString)
		{
			System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"<input type=""hidden"" id=""lt"" name=""lt"" value=""(?<proto>.+)"" />", System.Text.RegularExpressions.RegexOptions.Compiled);
			System.Text.RegularExpressions.Match m1 = r1.Match(requestString);
			if (m1.Success) return m1.Result("${proto}");
			else return "";
		}

		/// <summary>
		/// 得到执行代码
		/// </summary>
		/// <param name="requestString">响应内容</param>
		/// <returns>执行代码</returns>
		private string GetexecutionString(string requestString)
		{
			System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"<input type=""hidden"" id=""execution"" name=""execution"" value=""(?<proto>.+)"" />", System.Text.RegularExpressions.RegexOptions.Compiled);
			System.Text.RegularExpressions.Match m1 = r1.Match(requestString);
			if (m1.Success) return m1.Result("${proto}");
			else return "";
		}

		/// <summary>
		/// 从登录返回得到主页地址
		/// </summary>
		/// <param name="requestString">响应内容</param>
		/// <returns>主页地址</returns>
		private string GetIndexPage(string requestString)
		{
			// Reads the address assigned to top.location.href in the login reply's script, which
			// is where that reply points the browser next.
			System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"top.location.href =""(?<proto>.+)""", System.Text.RegularExpressions.RegexOptions.Compiled);
			System.Text.RegularExpressions.Match m1 = r1.Match(requestString);
			if (m1.Success) return m1.Result("${proto}");
			else return "";
		}

		/// <summary>
		/// 登录网站首页
		/// </summary>
		/// <param name="indexPage"></param>
		/// <returns></returns>
		private string LoginIndexPage(string indexPage)
		{
			// A plain GET with redirects followed and no parameters. InitIdentity and
			// Login(cookieHeader) treat an empty body from it as a failed login.
			submit.ActionPageString = indexPage;
			submit.Parameters.Clear();
			submit.AllowAutoRedirect = true;
			submit.ContentType = "text/HTML";
			submit.Method = "GET";
			return submit.Submit();
		}

		/// <summary>
		/// 登录出口特殊业务系统
		/// </summary>
		/// <param name="qylx">企业类型</param>
		/// <returns></returns>
		private string LoginCktsIndexPage(QylxEnum qylx)
		{
			// Enters the export special-business system. It opens the desk page, keeps the session
			// cookie, follows one redirect, and then calls commonQuery to obtain rdtime.
			// Production enterprises use the txrpjs menu and service paths; every other type,
			// including unknown, uses the txrnjs ones.
			string responseString = "";

			if (qylx == QylxEnum.production)
				submit.ActionPageString = TssbDefaultUrl + "deskserver/sw/deskIndex?menu_id=txrpjstop";
			else
				submit.ActionPageString = TssbDefaultUrl + "deskserver/sw/deskIndex?menu_id=txrnjstop";
			submit.Parameters.Clear();
			// Redirects are off so that the Set-Cookie and Location headers of this first response
			// can be read directly.
			submit.AllowAutoRedirect = false;
			submit.CookieContainer = cookieContainer;
			submit.ContentType = "text/HTML";
			submit.Method = "GET";
			responseString = submit.Submit();
			if (submit.GetResponseHeader()[System.Net.HttpResponseHeader.SetCookie] != null)
			{
				string cookie = submit.GetResponseHeader()[System.Net.HttpResponseHeader.SetCookie].ToString();
				// Only a JSESSIONID of exactly 36 characters followed by ';' is taken. It is added
				// explicitly for the special-business host so that later requests there carry it.
				System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"JSESSIONID=(?<proto>.{36});", System.Text.RegularExpressions.RegexOptions.Compiled);
				System.Text.RegularExpressions.Match m1 = r1.Match(cookie);
				if (m1.Success)
				{
					submit.AddCookieHeader(new Uri(TssbDefaultUrl), "JSESSIONID", m1.Result("${proto}"));
				}
			}

			// One redirect hop is followed by hand; auto-redirect is then switched on so any
			// further hops of that request are followed automatically.
			if (submit.GetResponseHeader()[System.Net.HttpResponseHeader.Location] != null)
			{
				submit.ActionPageString = submit.GetResponseHeader()[System.Net.HttpResponseHeader.Location].ToString();
				submit.AllowAutoRedirect = true;
				responseString = submit.Submit();
			}

			// commonQuery is posted with no parameters. Its JSON must contain data.rdtime,
			// otherwise the parse or the indexing throws and the entry fails.
			submit.Method = "POST";
			submit.AllowAutoRedirect = false;
			submit.Parameters.Clear();
			if (qylx == QylxEnum.production)
			{
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/sw/txrpjs/commonQuery";
				responseString = submit.Submit();
				Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				tssbrdtime = jobj["data"]["rdtime"].Value<string>();
			}
			else
			{
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/sw/txrnjs/commonQuery";
				responseString = submit.Submit();
				Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				tssbrdtime = jobj["data"]["rdtime"].Value<string>();
			}
			// The request headers are cleared and only rdtime is added. From then on every request
			// through submit carries it, until GetHwsbBgdData clears the headers before its
			// external page-id lookup.
			if (tssbrdtime != "")
			{
				submit.RequestHeader.Clear();
				submit.RequestHeader.Add("rdtime", tssbrdtime);
			}
			return responseString;
		}

		/// <summary>
		/// 登录海关申报系统
		/// </summary>
		/// <returns></returns>
		private string LoginHwsbIndexPage()
		{
			// Same desk-page entry sequence as LoginCktsIndexPage, but for the customs declaration
			// menu and without the rdtime step. OpenHwsb and ReadLoginQyxx_Old rely on it.
			string responseString = "";
			submit.ActionPageString = HwsbDefaultUrl + "deskserver/sw/deskIndex?menu_id=dec001";
			submit.Parameters.Clear();
			submit.AllowAutoRedirect = false;
			submit.CookieContainer = cookieContainer;
			submit.ContentType = "text/HTML";
			submit.Method = "GET";
			responseString = submit.Submit();
			if (submit.GetResponseHeader()[System.Net.HttpResponseHeader.SetCookie] != null)
			{
				string cookie = submit.GetResponseHeader()[System.Net.HttpResponseHeader.SetCookie].ToString();
				System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"JSESSIONID=(?<proto>.{36});", System.Text.RegularExpressions.RegexOptions.Compiled);
				System.Text.RegularExpressions.Match m1 = r1.Match(cookie);
				if (m1.Success)
				{
					submit.AddCookieHeader(new Uri(HwsbDefaultUrl), "JSESSIONID", m1.Result("${proto}"));
				}
			}

			if (submit.GetResponseHeader()[System.Net.HttpResponseHeader.Location] != null)
			{
				submit.ActionPageString = submit.GetResponseHeader()[System.Net.HttpResponseHeader.Location].ToString();
				submit.AllowAutoRedirect = true;
				responseString = submit.Submit();
			}
			return responseString;
		}

		/// <summary>
		/// 登录企业信息查询系统
		/// </summary>
		/// <returns></returns>
		private string LoginQyxxIndexPage()
		{
			// Same desk-page entry sequence for the enterprise information menu. ReadLoginQyxx
			// calls it through OpenQyxx so that its queries run inside that system's session.
			string responseString = "";
			submit.ActionPageString = QyxxDefaultUrl + "deskserver/sw/deskIndex?menu_id=acm";
			submit.Parameters.Clear();
			submit.AllowAutoRedirect = false;
			submit.CookieContainer = cookieContainer;
			submit.ContentType = "text/HTML";
			submit.Method = "GET";
			responseString = submit.Submit();
			if (submit.GetResponseHeader()[System.Net.HttpResponseHeader.SetCookie] != null)
			{
				string cookie = submit.GetResponseHeader()[System.Net.HttpResponseHeader.SetCookie].ToString();
				System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"JSESSIONID=(?<proto>.{36});", System.Text.RegularExpressions.RegexOptions.Compiled);
				System.Text.RegularExpressions.Match m1 = r1.Match(cookie);
				if (m1.Success)
				{
					submit.AddCookieHeader(new Uri(QyxxDefaultUrl), "JSESSIONID", m1.Result("${proto}"));
				}
			}

			if (submit.GetResponseHeader()[System.Net.HttpResponseHeader.Location] != null)
			{
				submit.ActionPageString = submit.GetResponseHeader()[System.Net.HttpResponseHeader.Location].ToString();
				submit.AllowAutoRedirect = true;
				responseString = submit.Submit();
			}
			return responseString;
		}

		/// <summary>
		/// 登录中华人民共和国海关总署
		/// https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=rtx
		/// </summary>
		/// <returns></returns>
		private string LoginChinaPortIndexPage()
		{
			// With auto-redirect off, the Location header of each of the first two responses is
			// followed by hand. The desk page is then requested again, now carrying the cookies
			// gathered along the way, and that body is returned.
			string responseString = "";
			submit.ActionPageString = "https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=rtx";
			submit.Parameters.Clear();
			submit.AllowAutoRedirect = false;
			submit.CookieContainer = cookieContainer;
			submit.ContentType = "text/HTML";
			submit.Method = "GET";
			responseString = submit.Submit();

			submit.ActionPageString = submit.GetResponseHeader()[System.Net.HttpResponseHeader.Location].ToString();
			responseString = submit.Submit();

			submit.ActionPageString = submit.GetResponseHeader()[System.Net.HttpResponseHeader.Location].ToString();
			responseString = submit.Submit();

			submit.ActionPageString = "https://i.chinaport.gov.cn/deskserver/sw/deskIndex?menu_id=rtx";
			responseString = submit.Submit();
			return responseString;
		}

		/// <summary>
		/// 读取企业登录代理申报 海关编码
		/// </summary>
		private void ReadLoginQyxxCpcode()
		{
			// Loads the qualification edit page and copies the value of the input marked
			// checked=true into cpcode. Any failure is swallowed, so cpcode keeps whatever the
			// caller had already set.
			try
			{
				string responseString = "";
				submit.ActionPageString = HwsbDefaultUrl + "userserver/user/apttrecord/etpsAptt_edit?ngBasePath=https%3A%2F%2Fswapp.singlewindow.cn%3A443%2Fuserserver%2F";
				submit.Parameters.Clear();
				submit.AllowAutoRedirect = true;
				submit.CookieContainer = cookieContainer;
				submit.ContentType = "text/HTML";
				submit.Method = "GET";
				responseString = submit.Submit();
				System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"value=""(?<proto>.+)"" checked=true>", System.Text.RegularExpressions.RegexOptions.Compiled);
				System.Text.RegularExpressions.Match m1 = r1.Match(responseString);
				if (m1.Success) cpcode = m1.Result("${proto}");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Fallback identity lookup used when ReadLoginQyxx throws. It enters the customs system
		/// and posts a fixed qualification query body.
		/// </summary>
		private void ReadLoginQyxx_Old()
		{
			string responseString = "";
			OpenHwsb();

			//{"limit":10,"offset":0,"scCode":"123","orgCode":"123"}
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("", "{\"limit\":10,\"offset\":0,\"scCode\":\"123\",\"orgCode\":\"123\"}"));
			submit.Method = "POST";
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = HwsbDefaultUrl + "njcfserver/sw/qual/queryQualInfo";
			responseString = submit.Submit();
			Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			// A false 'ok' becomes an exception carrying the server's error code. Each preCopHead
			// field that is present then overwrites cpcode, cpname and shxy_no; absent fields
			// leave the previous values.
			if (!jobj["ok"].Value<bool>()) throw new System.Exception(jobj["errorCode"].Value<string>());
			if (jobj["data"]["preCopHead"]["regCoCgac"] != null) cpcode = jobj["data"]["preCopHead"]["regCoCgac"].Value<string>();
			if (jobj["data"]["preCopHead"]["nameSaic"] != null) cpname = jobj["data"]["preCopHead"]["nameSaic"].Value<string>();
			if (jobj["data"]["preCopHead"]["licenseId"] != null) shxy_no = jobj["data"]["preCopHead"]["licenseId"].Value<string>();
			// Here a type name containing 生产 selects production and any other name selects trade.
			// A missing name leaves qylx unchanged, which makes Login fail if nothing else has set
			// it.
			if (jobj["data"]["preCopHead"]["corpTypeName"] != null)
			{
				if (jobj["data"]["preCopHead"]["corpTypeName"].Value<string>().IndexOf("生产") >= 0) qylx = QylxEnum.production;
				else qylx = QylxEnum.trade;
			}
			// Runs last, so the checked value on the qualification page, when one is found,
			// overrides the regCoCgac code read above.
			ReadLoginQyxxCpcode();
		}

		/// <summary>
		/// Main identity lookup. A public-record list query gives the enterprise name and social
		/// credit code, and a second query keyed by that code gives the registration number and
		/// enterprise type.
		/// </summary>
		private void ReadLoginQyxx()
		{
			string responseString = "";
			OpenQyxx();

			Newtonsoft.Json.Linq.JObject jobj;
			// Fixed body of the first query: busiType E1, Chinese language, agentFlag 0, with the
			// social credit code and category filters left blank.
			Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject
			{
				["busiType"] = "E1",
				["langType"] = "cn",
				["agentFlag"] = "0",
				["socialCreditCode"] = "",
				["quaCategory"] = ""
			};

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("", json.ToString(Newtonsoft.Json.Formatting.None)));
			submit.Method = "POST";
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = HwsbDefaultUrl+ "acmwebserver/sw/acm/pubRecordInfo/queryPubRecordInfoList";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (!jobj["ok"].Value<bool>()) throw new System.Exception(jobj["errorCode"].Value<string>());
			Newtonsoft.Json.Linq.JArray Dt = (Newtonsoft.Json.Linq.JArray)jobj["data"]["pubRecordInfoList"];
			// Takes the first record whose qua is A1101 or whose quaName is one of the two listed
			// names, and whose endDate equals 2099-12-31; later records are not examined. If no
			// record matches, cpname and shxy_no keep their earlier values.
			for (int i = 0; i < Dt.Count; i++)
			{
				if (Dt[i]["qua"].Value<string>() == "A1101" || Dt[i]["quaName"].Value<string>() == "进出口货物收发货人" || Dt[i]["quaName"].Value<string>() == "进出口收发货人分支机构")
				{
					if (Dt[i]["endDate"].Value<string>() == "2099-12-31")
					{
						cpname = Dt[i]["fullName"].Value<string>();
						shxy_no = Dt[i]["socialCreditCode"].Value<string>();
						break;
					}
				}
			}

			// The second query is keyed by the shxy_no just found. If none was found, it is sent
			// with whatever value the field already held.
			json = new Newtonsoft.Json.Linq.JObject
			{
				["appSeqNo"] = "",
				["busiType"] = "E1",
				["taskSeqNo"] ="",
				["socialCreditCode"] = shxy_no,
				["saicSysNo"] = "",
				["nameFull"] = "",
				["addressSaic"] = "",
				["country"] = "",
				["agentFlag"] = "0",
				["qua"] = "",
				["quaCategory"] = "A1",
				["pageFlag"] = "4",
				["entSeqNo"] = ""
			};

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("", json.ToString(Newtonsoft.Json.Formatting.None)));
			submit.Method = "POST";
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString =HwsbDefaultUrl+ "acmwebserver/sw/acm/generalEnt/queryGeneralInfo";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (!jobj["ok"].Value<bool>()) throw new System.Exception(jobj["errorCode"].Value<string>());
			Newtonsoft.Json.Linq.JArray qlDt;
			qlDt = (Newtonsoft.Json.Linq.JArray)jobj["data"]["quaList"];
			// There is no break here, so every qualification matching the same rule overwrites
			// cpcode and the last match in quaList wins.
			for (int i = 0; i < qlDt.Count; i++)
			{
				if (qlDt[i]["qua"].Value<string>() == "A1101" || qlDt[i]["quaName"].Value<string>() == "进出口货物收发货人" || qlDt[i]["quaName"].Value<string>() == "进出口收发货人分支机构")
				{
					if (qlDt[i]["endDate"].Value<string>() == "2099-12-31")
					{
						cpcode = qlDt[i]["putrecNo"].Value<string>();
					}
				}
			}
			// The default here is the reverse of ReadLoginQyxx_Old's: a type name containing 外贸
			// selects trade, and any other name selects production. A missing
			// addEntInfo.entTypeCodeName leaves qylx unchanged.
			if (jobj["data"]["addEntInfo"]["entTypeCodeName"] != null)
			{
				if (jobj["data"]["addEntInfo"]["entTypeCodeName"].Value<string>().IndexOf("外贸") >= 0) qylx = QylxEnum.trade;
				else qylx = QylxEnum.production;
			}
			ReadLoginQyxxCpcode();
		}

		/// <summary>
		/// Performs the full CA login. It obtains credentials and a session, loads the home page,
		/// reads the enterprise identity, and accepts the login only if a production or trade type
		/// was found.
		/// </summary>
		private void InitIdentity()
		{
			string requestString = "";

			try
			{
				//读取证书参数
				if (chinaPortService == null)
				{
					// Without a supplied service, a new ChinaPortService logs in with Password.
					// Its client and cookie container then replace the ones built in the
					// constructor, so every later request rides that session.
					ChinaPortService cps = new ChinaPortService(Password);
					cps.Login();
					icCard = cps.IcCard;
					certNo = cps.CertNo;
					submit = cps.GetWebSubmit();
					cookieContainer = cps.GetWebSubmit().CookieContainer;
				}

				//登录首页
				requestString = LoginIndexPage(Address);
				// An empty home page body is treated as a failed login, and nothing further is
				// attempted.
				if (requestString == "") throw new System.Exception("登录异常(LoginIndexPage)。" + requestString);

				//登录企业信息查询系统
				try
				{ 
					// Any exception from the newer lookup, including network or parse errors,
					// falls back to ReadLoginQyxx_Old. An exception from the fallback propagates
					// to the caller.
					ReadLoginQyxx();
				}
				catch
				{
					ReadLoginQyxx_Old();
				}

				// Only production or trade counts as logged in. Otherwise isLogin is cleared and
				// the login fails with an unknown-type message.
				switch (qylx)
				{
					case QylxEnum.production:
					case QylxEnum.trade:
						isLogin = true;
						break;
					default:
						isLogin = false;
						throw new System.Exception("未知企业类型或登录不成功！");
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 登录待办服务器
		/// </summary>
		public void Login()
		{
			// Public entry for the CA login. It requires Password or a ChinaPortService to have
			// been supplied.
			InitIdentity();
		}

		/// <summary>
		/// 使用CookieHeader登录待办服务器
		/// </summary>
		/// <param name="cookieHeader">Cookie头字符串</param>
		public void Login(string cookieHeader)
		{
			// Logs in by reusing cookies from another session instead of the CA card. The header
			// is split on ';' and then on '=', and only pieces with exactly one '=' are added. For
			// example, 'JSESSIONID=a1; x=1=2; flag' adds only JSESSIONID. icCard and certNo are
			// not filled on this path.
			string requestString = "";
			try
			{
				string[] cookieArray = cookieHeader.Split(new char[] { ';' });
				// A fresh container drops any cookies from earlier sessions before the supplied
				// ones are added for the declaration host.
				cookieContainer = new System.Net.CookieContainer();
				submit.CookieContainer = cookieContainer;
				for (int i = 0; i < cookieArray.Length; i++)
				{
					string[] kv = cookieArray[i].Split(new char[] { '=' });
					if (kv.Length == 2)
					{
						submit.AddCookieHeader(new Uri(HwsbDefaultUrl), kv[0].Trim(), kv[1].Trim());
					}
				}

				//登录首页
				requestString = LoginIndexPage(Address);
				if (requestString == "") throw new System.Exception("登录异常(LoginIndexPage)。" + requestString);

				//登录企业信息查询系统
				try
				{ 
					ReadLoginQyxx();
				}
				catch
				{
					ReadLoginQyxx_Old();
				}
				switch (qylx)
				{
					case QylxEnum.production:
					case QylxEnum.trade:
						isLogin = true;
						break;
					default:
						isLogin = false;
						throw new System.Exception("未知企业类型或登录不成功！");
				}

			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 打开企业信息查询系统
		/// </summary>
		public void OpenQyxx()
		{
			string requestString = "";
			// Enters the enterprise information system. The body is not returned; the effect of
			// the call is the cookies it leaves in the container.
			requestString = LoginQyxxIndexPage();
		}

		/// <summary>
		/// 打开海关申报系统
		/// </summary>
		public void OpenHwsb()
		{
			string requestString = "";
			// Enters the customs declaration system. As with OpenQyxx, the effect of the call is
			// the session cookies it leaves behind.
			requestString = LoginHwsbIndexPage();
		}

		#region 海关申报系统

		/// <summary>
		/// 获取报关单序列号
		/// </summary>
		/// <param name="bsm">报关单号</param>
		/// <returns>报关单序列号</returns>
		public string GetHwsbDecSeqNo(string bsm)
		{
			// Cleared first, so that a failed lookup cannot leave a previous declaration's encrypt
			// string for GetHwsbBgdData to send.
			queryEncryptString = "";
			// Searches export declarations (cusIEFlag E) whose entryId is bsm. Both ends of the
			// update-time window are today's date, so a declaration last updated on an earlier day
			// is not found and the method returns empty.
			Newtonsoft.Json.Linq.JObject query = new Newtonsoft.Json.Linq.JObject
			{
				["cusCiqNoHidden"] = "",
				["dclTrnRelFlagHidden"] = "",
				["transPreNoHidden"] = "",
				["cusIEFlagHidden"] = "",
				["cusOrgCode"] = "",
				["dclTrnRelFlag"] = "0",
				["cusDecStatus"] = "",
				["etpsCategory"] = "C",
				["cusIEFlag"] = "E",
				["entryId"] = bsm,
				["cusCiqNo"] = "",
				["cnsnTradeCode"] = "",
				["billNo"] = "",
				["isBillNoExactQuery"] = "0",
				["customMaster"] = "",
				["tableFlag"] = "1",
				["updateTime"] = System.DateTime.Now.ToString("yyyy-MM-dd"),
				["updateTimeEnd"] = System.DateTime.Now.ToString("yyyy-MM-dd"),
				["verifyCode"] = "",
				["queryPage"] = "cusBasicQuery",
				["operType"] = "0"
			};
			// The compact JSON is URL-encoded three times before it is placed in decStatusInfo.
			// For example, '{' becomes '%7b', then '%257b', then '%25257b'.
			string js = System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode(query.ToString(Newtonsoft.Json.Formatting.None))));

			submit.Parameters.Clear();
			submit.Method = "GET";
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = HwsbDefaultUrl + @"decserver/sw/dec/merge/cusQuery?limit=10&offset=0&stName=updateTime&stOrder=desc&decStatusInfo=" + js + @"&_=" + GetCallBackCode();
			string responseString = submit.Submit();
			
			Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);

			// A total of 0 returns empty at once. Otherwise only the first page of 10 rows is
			// examined, and the row whose entryId equals bsm exactly supplies cusCiqNo and the
			// encrypt string.
			if (int.Parse(jobj["total"].Value<string>()) == 0) return "";

			Newtonsoft.Json.Linq.JArray Dt = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
			for (int i = 0; i < Dt.Count; i++)
			{
				if (Dt[i]["entryId"].Value<string>() == bsm)
				{
					queryEncryptString = Dt[i]["encryptString"].Value<string>();
					return Dt[i]["cusCiqNo"].Value<string>();
				}
			}
			return "";
		}

		/// <summary>
		/// Collects export declarations whose update time falls between the two dates. It queries
		/// seven-day windows and pages each window 50 rows at a time into a five-column table. flag
		/// becomes tableFlag, and any value other than 0 or 1 is turned into 1.
		/// </summary>
		public System.Data.DataTable GetHwsbBgdList(DateTime start_lj_date, DateTime end_lj_date, int flag)
		{
			if (flag!=0 && flag!=1) flag=1;
			System.Data.DataTable data= new System.Data.DataTable();
			data.Columns.Add("entryId", typeof(string));
			data.Columns.Add("cusCiqNo", typeof(string));
			data.Columns.Add("dDate", typeof(DateTime));
			data.Columns.Add("iEDate", typeof(DateTime));
			data.Columns.Add("billNo", typeof(string));
			data.TableName="data";
			data.AcceptChanges();
			
			System.DateTime start_date = start_lj_date;
			string responseString = "";
			do
			{
				System.DateTime end_date;
				// Each window ends six days after its start, capped at the end date. For example,
				// a range from the 1st to the 20th of a month is queried as 1–7, 8–14 and 15–20.
				if (start_date.AddDays(6).CompareTo(end_lj_date)>0) end_date=end_lj_date; else end_date=start_date.AddDays(6);
				// Paging counters are reset for every window: offset and ngrsum count the rows
				// collected in this window only, and total is what the server reports for it.
				int limit=50;
				int total=0;
				int ngrsum=0;
				int offset=0;
				
				Newtonsoft.Json.Linq.JObject jobj1 = new Newtonsoft.Json.Linq.JObject
				{
					["cusCiqNoHidden"] = "",
					["dclTrnRelFlagHidden"] = "",
					["transPreNoHidden"] = "",
					["cusOrgCode"] = "",
					["dclTrnRelFlag"] = "0",
					["cusDecStatus"] = "",
					["etpsCategory"] = "C",
					["cusIEFlag"] = "E",
					["entryId"] = "",
					["cusCiqNo"] = "",
					["cnsnTradeCode"] = "",
					["billNo"] = "",
					["isBillNoExactQuery"] = "0",
					["customMaster"] = "",
					["tableFlag"] = flag.ToString(),
					["updateTime"] = start_date.ToString("yyyy-MM-dd"),
					["updateTimeEnd"] = end_date.ToString("yyyy-MM-dd"),
					["queryPage"] = "cusBasicQuery",
					["operType"] = "0"
				};
                // The window query is URL-encoded three times, as in GetHwsbDecSeqNo, because the
                // server expects decStatusInfo in that form.
                string js = System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlEncode(jobj1.ToString(Newtonsoft.Json.Formatting.None))));
				do
				{
					submit.Parameters.Clear();
					submit.Method = "GET";
					submit.ContentType = "application/json";
					submit.Encoding = System.Text.Encoding.UTF8;
					submit.ActionPageString = HwsbDefaultUrl + @"decserver/sw/dec/merge/cusQuery?limit=" + limit.ToString() + @"&offset=" + offset.ToString() + @"&stName=updateTime&stOrder=desc&decStatusInfo=" + js + @"&_=" + GetCallBackCode();
					responseString = submit.Submit();
					Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);

					// total is re-read from every page, and the loop keeps requesting until the
					// rows collected reach it.
					total=int.Parse(jobj["total"].Value<string>());
					Newtonsoft.Json.Linq.JArray Dt = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
					for (int i=0;i<Dt.Count;i++)
					{
						System.Data.DataRow dr=data.NewRow();
						dr["entryId"]=Dt[i]["entryId"].Value<string>();
						dr["cusCiqNo"]=Dt[i]["cusCiqNo"].Value<string>();
						dr["dDate"]=System.Convert.ToDateTime(Dt[i]["dDate"].Value<string>());
						// A missing or unparsable iEDate falls back to dDate. dDate itself must
						// parse, or the whole call throws.
						try
						{
							dr["iEDate"]=System.Convert.ToDateTime(Dt[i]["iEDate"].Value<string>());
						}
						catch
						{
							dr["iEDate"]=dr["dDate"];
						}
						dr["billNo"]=Dt[i]["billNo"].Value<string>();
						data.Rows.Add(dr);
						ngrsum+=1;
					}
					// The next offset is the number of rows collected so far in this window. With
					// a total of 0, the loop stops after one request because 0 < 0 is false.
					offset=ngrsum;
				}while(ngrsum<total);
				// Windows start seven days apart and each covers seven days, so consecutive
				// windows neither overlap nor leave gaps. The loop ends once a window would start
				// after the end date.
				start_date=start_date.AddDays(7);
			}while(start_date.CompareTo(end_lj_date)<=0);
			return data;
		}

		/// <summary>
		/// 获取报关单申报数据
		/// </summary>
		/// <param name="bsm">申报序号</param>
		/// <returns>返回成功数据，失败为空</returns>
		public string GetHwsbBgdData(string bsm)
		{
			// Returns the full data of one export declaration as compact preDecHeadVo JSON, or
			// empty when bsm is not found or the server reports failure. It resolves cusCiqNo and
			// the encrypt string, finds the detail service id, reads the decryption key from
			// menuManger, then posts, decrypts and, if asked, signs and resends.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			string cusCiqNo = GetHwsbDecSeqNo(bsm);
			if (cusCiqNo == "") return "";
			submit.Parameters.Clear();
			submit.Method = "GET";
			submit.ContentType = "text/html";
			submit.Encoding = System.Text.Encoding.UTF8;
			// The import page is fetched for the script reference it contains; the dec.js base
			// path found in it is used next.
			submit.ActionPageString = HwsbDefaultUrl + "decserver/sw/dec/cusCiqZhImport?cusIEFlag=E&dclTrnRelFlag=0&cusCiqNo=" + cusCiqNo + "&ngBasePath=http%3A%2F%2Fsw.zjport.gov.cn%3A80%2Fcgd%2FswProxy%2Fdecserver%2F";
			responseString = submit.Submit();

			System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"var rdtime='(?<proto>.+)';", System.Text.RegularExpressions.RegexOptions.Compiled);
			System.Text.RegularExpressions.Match m1 = r1.Match(responseString);
			string rdTime = "";
			if (m1.Success) rdTime = m1.Result("${proto}");

			r1 = new System.Text.RegularExpressions.Regex(@"contentV=""(?<proto>.+)"";", System.Text.RegularExpressions.RegexOptions.Compiled);
			m1 = r1.Match(responseString);
			string key = "1il|i1l|l|i1l1il";
			if (m1.Success) key = m1.Result("${proto}");

			// The src prefix of the dec.js script tag gives the script's base path. It is
			// HTML-decoded because attribute values can contain entities such as '&amp;'.
			r1 = new System.Text.RegularExpressions.Regex("<script src=\"(?<proto>.+)dec/cusCiqZh/dec.js?", System.Text.RegularExpressions.RegexOptions.Compiled);
			m1 = r1.Match(responseString);
			string domain = "";
			string decJs = "";
			string json_id = "";
			if (m1.Success) domain = System.Web.HttpUtility.HtmlDecode(m1.Result("${proto}"));
			if (domain != "")
			{
				submit.Parameters.Clear();
				submit.Method = "GET";
				submit.ContentType = "application/json";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ActionPageString = domain + "dec/cusCiqZh/dec.js";
				decJs = submit.Submit();
				// Collects every 'sw/dec/merge/ddt_X' id in dec.js, with X up to 10 characters.
				// The loop stops at the first id equal to the one just before it; if no id repeats
				// back to back, the last id wins. For example, ids a,b,b,c yield b, and a,b,c
				// yield c.
				r1 = new System.Text.RegularExpressions.Regex(@"'sw/dec/merge/ddt_(?<proto>.{1,10})',", System.Text.RegularExpressions.RegexOptions.Compiled);
				System.Text.RegularExpressions.MatchCollection mc1 = r1.Matches(decJs);
				foreach (System.Text.RegularExpressions.Match m in mc1)
				{
					if (json_id == m.Result("${proto}"))
					{
						json_id = m.Result("${proto}");
						break;
					}
					json_id = m.Result("${proto}");
				}
				// The 'ddt_' prefix is restored so that json_id can be appended directly to the
				// merge path.
				if (json_id != "") json_id = "ddt_" + json_id;
			}

			// An empty id, or one longer than 15 characters, triggers an external lookup whose
			// 'page' field supplies the id. The request headers are cleared before that lookup, so
			// the rdtime header is no longer sent afterwards.
			if (json_id == "" || json_id.Length > 15)
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("", "{\"methodName\":\"getdecpage\"}"));
				submit.Method = "POST";
				submit.ContentType = "application/json";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ActionPageString =@"https://service.example/trdasservice/SingleWindowService.aspx";
				submit.RequestHeader.Clear();
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (jobj["result"].Value<string>() == "success")
				{
					json_id = jobj["page"].Value<string>();
				}
			}

			// If neither dec.js nor the external lookup produced a usable id, the detail page
			// cannot be addressed and the method fails.
			if (json_id == "" || json_id.Length > 15) throw new System.Exception("报关单详细页获取失败！");

			submit.Parameters.Clear();
			submit.Method = "GET";
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			// The menuManger script contains the key passed to MuData_KXC. That key is captured
			// and later used by sign.ChinaPortDecryptData; it stays empty when the pattern is
			// absent.
			submit.ActionPageString = HwsbDefaultUrl + "decserver/menuManger";
            responseString = submit.Submit(); 
			r1 = new System.Text.RegularExpressions.Regex(@"var result = MuData_KXC[(]str,'(?<proto>.+)'[)];return result;}", System.Text.RegularExpressions.RegexOptions.Compiled);
			m1 = r1.Match(responseString);
			string menuMangerKey = "";
			if (m1.Success) menuMangerKey = m1.Result("${proto}");

			// verifyCode is sent empty. The encrypt string comes from the GetHwsbDecSeqNo call
			// made at the start of this method.
			string queryCode = "";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("", "{\"cusCiqNo\":\"" + cusCiqNo + "\",\"cusIEFlag\":\"E\",\"operationType\":\"cusEdit\",\"verifyCode\":\"" + queryCode + "\",\"encryptString\":\"" + queryEncryptString + "\",\"fromList\":\"1\"}"));
			submit.Method = "POST";
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = HwsbDefaultUrl + "decserver/sw/dec/merge/" + (string)json_id;
			responseString = submit.Submit();

			#region 判断是否需要CA签名
			// The detail reply is encrypted and is decrypted with the menuManger key before it is
			// parsed as JSON.
			responseString = sign.ChinaPortDecryptData(responseString, menuMangerKey);
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			// A code of 30001 asks for a signature. The IC card number and cusCiqNo, joined by
			// '||', are signed with the CA password, and the same request is resent with isVerify
			// and sign headers. Those headers are removed afterwards so later requests do not
			// carry them.
			if (jobj["code"].Value<string>() == "30001")
			{
				string signString = icCard + "||" + cusCiqNo;
				sign.ChinaPortCAPassword = Password;
				string signValue = sign.ChinaPortSignData(signString);
				if (signValue != "")
				{
					submit.Parameters.Clear();
					submit.Parameters.Add(new Belsadex.Common.Parameter("", "{\"cusCiqNo\":\"" + cusCiqNo + "\",\"cusIEFlag\":\"E\",\"operationType\":\"cusEdit\",\"verifyCode\":\"" + queryCode + "\",\"encryptString\":\"" + queryEncryptString + "\",\"fromList\":\"1\"}"));
					submit.Method = "POST";
					submit.ContentType = "application/json";
					submit.Encoding = System.Text.Encoding.UTF8;
					submit.ActionPageString = HwsbDefaultUrl + "decserver/sw/dec/merge/" + (string)json_id;
					submit.RequestHeader.Add("isVerify", "1");
					submit.RequestHeader.Add("sign", signValue);
					responseString = submit.Submit();
					submit.RequestHeader.Remove("isVerify");
					submit.RequestHeader.Remove("sign");
					responseString = sign.ChinaPortDecryptData(responseString, menuMangerKey);
					jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				}
				else
				{
					// An empty signature means the CA signing failed, so the signed retry is not
					// attempted.
					throw new System.Exception("签名值生成失败！");
				}
			}
			#endregion

			// Returns empty when result.ok is false; otherwise returns preDecHeadVo serialised
			// without indentation.
			if (!jobj["result"]["ok"].Value<bool>()) return "";
			return jobj["result"]["data"]["preDecHeadVo"].ToString(Newtonsoft.Json.Formatting.None);
		}

		/// <summary>
		/// Returns attEdocNo of the first attached document whose attTypeCode is 10000001.
		/// preDecDocVo is itself a JSON string, so it is parsed a second time as an array. Returns
		/// empty when the declaration or such a document is missing.
		/// </summary>
		public string GetHwsbConsignNo(string bsm)
		{
			string responseString = GetHwsbBgdData(bsm);
			if (responseString != "")
			{
				Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				Newtonsoft.Json.Linq.JArray attList = Newtonsoft.Json.Linq.JArray.Parse(jobj["preDecDocVo"].Value<string>());
				for (int i = 0; i < attList.Count; i++)
				{
					if (attList[i]["attTypeCode"].Value<string>() == "10000001") return attList[i]["attEdocNo"].Value<string>();
				}
			}
			return "";
		}

		/// <summary>
		/// 下载报关单PDF文件
		/// </summary>
		/// <param name="bsm">申报序号</param>
		/// <param name="decType">报关单类型 0:正式报关单 1:预录入申报单</param>
		/// <returns></returns>
		public System.IO.Stream DownloadBgdPDF(string bsm, int decType)
		{
			// The path ends in 'bsm,decType'; for example, bsm X with decType 1 gives
			// 'preview/X,1'. Redirects are off, and the response body is returned as a stream.
			submit.ActionPageString = HwsbDefaultUrl + @"rtxwebserver/sw/rtx/decDetail/preview/" + bsm + "," + decType.ToString();
			submit.Parameters.Clear();
			submit.Method = "GET";
			submit.AllowAutoRedirect = false;
			submit.CookieContainer = cookieContainer;
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Encoding = System.Text.Encoding.UTF8;
			return submit.ReadStreamSubmit();
		}

		/// <summary>
		/// 下载横版报关单PDF文件
		/// </summary>
		public System.IO.Stream DownloadBgdPDF(string bsm)
		{
			// The single-argument overload downloads the horizontal form through
			// DownloadHwsbBgdPDF, not the preview endpoint used above.
			return DownloadHwsbBgdPDF(bsm);
		}

		public System.IO.Stream DownloadHwsbBgdPDF(string bsm)
		{
			// Needs the cusCiqNo from GetHwsbDecSeqNo, so only declarations that the lookup finds
			// (those updated today) can be downloaded. A miss throws.
			string cusCiqNo = GetHwsbDecSeqNo(bsm);
			if (cusCiqNo == "") throw new System.Exception("获取报关单PDF文件失败！");
			submit.ActionPageString = HwsbDefaultUrl + "decserver/sw/dec/printCluster/entries/ftl/1/0/0/" + cusCiqNo + ".pdf";
			submit.Parameters.Clear();
			submit.Method = "GET";
			submit.AllowAutoRedirect = false;
			submit.CookieContainer = cookieContainer;
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Encoding = System.Text.Encoding.UTF8;
			return submit.ReadStreamSubmit();
		}

		public System.IO.Stream DownloadNoticePDF(string bsm)
		{
			// Downloads the release notice for a declaration. It resolves cusCiqNo, lists the
			// customs return messages for it, and streams the PDF of the first message on channel
			// P.
			string responseString = "";
			string cusCiqNo = GetHwsbDecSeqNo(bsm);
			if (cusCiqNo == "") throw new System.Exception("获取放行通知单PDF文件失败！");

			Newtonsoft.Json.Linq.JObject jsonJObj = new Newtonsoft.Json.Linq.JObject
			{
				["paraList"] = new Newtonsoft.Json.Linq.JArray { cusCiqNo }
			};

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("", jsonJObj.ToString(Newtonsoft.Json.Formatting.None)));
			submit.Method = "POST";
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = HwsbDefaultUrl + @"decserver/sw/dec/common/queryCusDecRetByList";
			responseString = submit.Submit();
			// The reply is a JSON array, and only the 'list' of its first element is searched. The
			// first entry whose channel is 'P', in either letter case, is used, and its
			// cusRetSeqNo names the PDF.
			Newtonsoft.Json.Linq.JArray Dt = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.Linq.JArray.Parse(responseString)[0]["list"];
			for (int i = 0; i < Dt.Count; i++)
			{
				if (Dt[i]["channel"].Value<string>().ToUpper() == "P")
				{
					submit.ActionPageString = HwsbDefaultUrl + @"decserver/sw/dec/printCluster/ftlNotice/ftl/" + Dt[i]["cusRetSeqNo"].Value<string>() + ".pdf";
					submit.Parameters.Clear();
					submit.Method = "GET";
					submit.AllowAutoRedirect = false;
					submit.CookieContainer = cookieContainer;
					submit.ContentType = "application/x-www-form-urlencoded";
					submit.Encoding = System.Text.Encoding.UTF8;
					return submit.ReadStreamSubmit();
				}
			}
			// Reached when the list holds no channel P entry.
			throw new System.Exception("获取放行通知单PDF文件失败！");
		}

		/// <summary>
		/// 下载委托合同
		/// </summary>
		/// <param name="consignNo">代理报关委托协议（电子）合同编号</param>
		/// <returns>附件文件流</returns>
		public System.IO.Stream DownloadConsignPDF(string consignNo)
		{
			// An empty agreement number is rejected before any request is made.
			if (consignNo == "") throw new System.Exception("代理报关委托协议（电子）合同编号不能为空！");
			string responseString = "";
			submit.Parameters.Clear();
			submit.Method = "POST";
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = HwsbDefaultUrl + "decserver/sw/dec/acdPrint/queryAgrInfoByConsignNo?consignNo=" + consignNo;
			responseString = submit.Submit();
			Newtonsoft.Json.Linq.JObject jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			// The PDF is fetched only after the agreement lookup returns ok; otherwise the method
			// returns null rather than throwing.
			if (jobj["ok"].Value<bool>())
			{
				submit.ActionPageString = string.Format(HwsbDefaultUrl+ @"decserver/sw/dec/acdPrint/agrInfoPrintView/{0}.pdf", consignNo);
				submit.Parameters.Clear();
				submit.Method = "GET";
				submit.ContentType = "application/x-www-form-urlencoded";
				submit.Encoding = System.Text.Encoding.UTF8;
				return submit.ReadStreamSubmit();
			}
			return null;
		}
		
		/// <summary>
		/// 下载附件
		/// </summary>
		/// <param name="attEdocId">随付单据ID</param>
		/// <returns>附件文件流</returns>
		public System.IO.Stream DownloadAttDocPDF(string attEdocId)
		{
			// Streams one attached document by its id. Redirects are off, so a redirecting reply
			// is returned as it is instead of being followed.
			if (attEdocId == "") throw new System.Exception("随付单据ID不能为空！");
			submit.ActionPageString = HwsbDefaultUrl + "decserver/sw/doc/cus/download/" + attEdocId;
			submit.Parameters.Clear();
			submit.Method = "GET";
			submit.AllowAutoRedirect = false;
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Encoding = System.Text.Encoding.UTF8;
			return submit.ReadStreamSubmit();
		}

		#endregion

		#region 中华人民共和国海关总署

		public void OpenChinaPort()
		{
			string responseString = "";
			// Enters the customs administration desk through the manual redirect chain in
			// LoginChinaPortIndexPage.
			responseString = LoginChinaPortIndexPage();
		}

		public void GetChinaPortBgdList(DateTime start_lj_date, DateTime end_lj_date)
		{
			string responseString = "";

			// Requests the first page of 10 declarations with decType 1 between the two dates,
			// given in yyyyMMdd form.
			Newtonsoft.Json.Linq.JObject jsonJObj = new Newtonsoft.Json.Linq.JObject
			{
				["entryId"] = "",
				["startDate"] = start_lj_date.ToString("yyyyMMdd"),
				["endDate"] = end_lj_date.ToString("yyyyMMdd"),
				["decType"] = "1",
				["curPage"] = "1",
				["pageSize"] = "10"
			};

			submit.ActionPageString = "https://i.chinaport.gov.cn/rtxwebserver/sw/rtx/billDownload/queryEntryIdBill";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("", jsonJObj.ToString(Newtonsoft.Json.Formatting.None)));
			submit.ContentType = "application/json";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.Method = "POST";
			responseString = submit.Submit();
		}
		#endregion

		/// <summary>
		/// 打开出口特殊业务系统
		/// </summary>
		/// <param name="qylx">企业类型</param>
		public void StartTssbIE(QylxEnum qylx)
		{
			try
			{
				// Hands the current session to an external browser. Cookies whose name contains
				// SESSIONID, in any case, are written into the WinINet store for TssbDefaultUrl
				// with an expiry one day ahead in RFC1123 form. The desk page for the given
				// enterprise type is then opened.
				string adressPage = "";
				if (qylx == QylxEnum.production)
					adressPage = TssbDefaultUrl + "deskserver/sw/deskIndex?menu_id=txrpjstop";
				else
					adressPage = TssbDefaultUrl + "deskserver/sw/deskIndex?menu_id=txrnjstop";
				string[] cookieArray = GetCookieHeader().Split(new char[] { ';' });
				for (int i = 0; i < cookieArray.Length; i++)
				{
					// Pairs are split on '='. A value that itself contains '=' produces more than
					// two pieces and is skipped.
					string[] kv = cookieArray[i].Split(new char[] { '=' });
					if (kv.Length == 2)
					{
						if (kv[0].Trim().ToUpper().IndexOf("SESSIONID") >= 0)
							InternetSetCookie(TssbDefaultUrl, null, kv[0].Trim() + "=" + kv[1].Trim() + ";expires=" + System.DateTime.Now.AddDays(1).ToString("r"));
					}
				}
				System.Diagnostics.Process.Start("iexplore.exe", adressPage);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 打开出口特殊业务系统
		/// </summary>
		/// <param name="qylx">企业类型</param>
		public void StartTssbChromium(QylxEnum qylx, Belsadex.Common.ChromiumCookie.BrowserType browseType)
		{
			try
			{
				// Same cookie handoff as StartTssbIE, but through ChromiumCookie.SetCookies for
				// the chosen browser type, after which that browser's executable is started with
				// the desk page.
				string adressPage = "";
				if (qylx == QylxEnum.production)
					adressPage = TssbDefaultUrl + "deskserver/sw/deskIndex?menu_id=txrpjstop";
				else
					adressPage = TssbDefaultUrl + "deskserver/sw/deskIndex?menu_id=txrnjstop";
				string[] cookieArray = GetCookieHeader().Split(new char[] { ';' });
				for (int i = 0; i < cookieArray.Length; i++)
				{
					string[] kv = cookieArray[i].Split(new char[] { '=' });
					if (kv.Length == 2)
					{
						if (kv[0].Trim().ToUpper().IndexOf("SESSIONID") >= 0)
							Belsadex.Common.ChromiumCookie.SetCookies(browseType, TssbDefaultUrl, kv[0].Trim() + "=" + kv[1].Trim(), System.DateTime.Now.AddDays(1));
					}
				}

				// Each case starts a different executable. A BrowserType value without a case
				// receives the cookies but no browser is started.
				switch (browseType)
				{
					case Belsadex.Common.ChromiumCookie.BrowserType.ChromeBrowser:
						System.Diagnostics.Process.Start("chrome.exe", adressPage);
						break;
					case Belsadex.Common.ChromiumCookie.BrowserType.EdgeBrowser:
						System.Diagnostics.Process.Start("360chrome.exe", adressPage);
						break;
					case Belsadex.Common.ChromiumCookie.BrowserType.EdgeBrowser_New:
						System.Diagnostics.Process.Start("msedge.exe", adressPage);
						break;
				}
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// 检查登录企业类型
		/// </summary>
		/// <param name="qylx">企业类型</param>
		private void CheckLogin(QylxEnum qylx)
		{
			// Throws when login never determined a type, and also when the stored type differs
			// from the one the operation requires.
			if (Qylx == QylxEnum.unknown) throw new System.Exception("未知企业类型或登录不成功！");
			if (Qylx != qylx) throw new System.Exception("不支持该企业类型！");
		}

		#region 出口特殊业务系统

		/// <summary>
		/// 打开出口特殊业务系统
		/// </summary>
		public void OpenCkts()
		{
			string responseString = "";
			// Uses the type found at login to choose the txrpjs or txrnjs system, so Login must
			// have run first. Afterwards the rdtime header is installed on submit.
			responseString = LoginCktsIndexPage(Qylx);
		}

		/// <summary>
		/// 获取操作时间戳
		/// </summary>
		/// <returns></returns>
		private string GetOpDateCode()
		{
			// Same timestamp source as GetCallBackCode; used as the '_' query value and as opDate
			// in CreateMtsSb.
			string js = @"(new Date).getTime();";
			Microsoft.JScript.Vsa.VsaEngine Engine = Microsoft.JScript.Vsa.VsaEngine.CreateEngine();
			string _string = System.Convert.ToString(Microsoft.JScript.Eval.JScriptEvaluate(js, Engine));
			return _string;
		}
		
		/// <summary>
		/// 获取出口申报系统配置信息
		/// </summary>
		public System.Data.DataTable GetCktsSetting(QylxEnum qylx)
		{
			// Reads the tax declaration system's settings into a one-row table with the columns
			// that SaveCktsSetting expects.
			try
			{
				System.Data.DataTable data = new System.Data.DataTable();
				data.Columns.Add("swcode", typeof(string));
				data.Columns.Add("sbid", typeof(string));
				data.Columns.Add("cpcode", typeof(string));
				data.Columns.Add("cpname", typeof(string));
				data.Columns.Add("nsrdj_no", typeof(string));
				data.Columns.Add("shxy_no", typeof(string));
				data.Columns.Add("cmname", typeof(string));
				data.TableName = "data";
				data.AcceptChanges();

				Newtonsoft.Json.Linq.JObject jobj;
				string responseString = "";
				// Production enterprises post to the pzxx query, while trade enterprises issue a
				// GET carrying a timestamp.
				if (qylx == QylxEnum.production)
				{
					submit.Method = "POST";
					submit.Encoding = System.Text.Encoding.UTF8;
					submit.ContentType = "application/json";
					submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/jcsj/pzxxBdCx.do";
				}
				else
				{
					submit.Method = "GET";
					submit.Encoding = System.Text.Encoding.UTF8;
					submit.ContentType = "application/json";
					submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/jcsj/getXtpzxxInfo.do?&token=undefined&_=" + GetOpDateCode();
				}
				// Parameters are cleared after the branch, so neither request sends values left
				// over from a previous call.
				submit.Parameters.Clear();
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				System.Data.DataRow dr = data.NewRow();
				// A missing tranSwcode becomes an empty string, which CheckMdtSb tests for. The
				// other fields are copied as returned.
				if (jobj["tranSwcode"] != null) dr["swcode"] = Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["tranSwcode"]);
				else dr["swcode"] = "";
				dr["sbid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["sbId"]);
				dr["cpcode"] = Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["cpcode"]);
				dr["cpname"] = Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["name"]);
				dr["nsrdj_no"] = Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["nsrdjNo"]);
				dr["shxy_no"] = Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["shxyNo"]);
				dr["cmname"] = Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["cmname"]);
				data.Rows.Add(dr);

				return data;
			}
			catch
			{
				// Every failure, including network, parse and missing-field errors, is replaced by
				// this one message.
				throw new System.Exception("系统配置信息获取失败！");
			}
		}

		/// <summary>
		/// 修改出口申报系统配置信息
		/// </summary>
		/// <param name="qylx">企业类型</param>
		/// <param name="data">配置信息，Get获取的数据表</param>
		public void SaveCktsSetting(QylxEnum qylx, System.Data.DataTable data)
		{
			// Only the first row is sent, and a null or empty table does nothing. Each column is
			// cast to string, so a DBNull value makes the cast throw.
			if (data != null && data.Rows.Count > 0)
			{
				System.Data.DataRow dr = data.Rows[0];
				Newtonsoft.Json.Linq.JObject jobj;
				string responseString = "";
				submit.Method = "POST";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ContentType = "application/x-www-form-urlencoded";
				if (qylx == QylxEnum.production)
				{
					submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/jcsj/pzxxBdUpdate.do?&token=undefined";
					submit.Parameters.Clear();
					submit.Parameters.Add(new Belsadex.Common.Parameter("sbId", (string)dr["sbid"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("cpcode", (string)dr["cpcode"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("shxyNo", (string)dr["shxy_no"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("nsrdjNo", (string)dr["nsrdj_no"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("name", (string)dr["cpname"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("tranSwcode", (string)dr["swcode"]));
					responseString = submit.Submit();
					jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
					// Success requires msgKey 'updateSuccess' exactly; the trade branch below
					// applies the same rule.
					if(Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "updateSuccess") throw new System.Exception("系统配置信息修改失败！");
				}
				else
				{
					submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/jcsj/xtpzSave.do?&token=undefined";
					submit.Parameters.Clear();
					submit.Parameters.Add(new Belsadex.Common.Parameter("sbId", (string)dr["sbid"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("cpcode", (string)dr["cpcode"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("shxyNo", (string)dr["shxy_no"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("nsrdjNo", (string)dr["nsrdj_no"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("name", (string)dr["cpname"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("tranSwcode", (string)dr["swcode"]));
					responseString = submit.Submit();
					jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
					if(Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "updateSuccess") throw new System.Exception("系统配置信息修改失败！");
				}
			}
		}
		
		/// <summary>
		/// 得到免抵税申报列表
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetMdtSbList(int type)
		{
			// Builds a list of free-of-tax declaration entries. type 0 returns both lists, 1 only
			// the summary list (rows of type 1, keyed by sbid), and 2 only the declared data (rows
			// of type 2, keyed by uuid). Any other value returns an empty table.
			System.Data.DataTable data = new System.Data.DataTable();
			data.Columns.Add("lcid", typeof(string));
			data.Columns.Add("uuid", typeof(string));
			data.Columns.Add("sbid", typeof(string));
			data.Columns.Add("sb_ym", typeof(string));
			data.Columns.Add("type", typeof(int));
			data.Columns.Add("sjFlag", typeof(string));
			data.Columns.Add("note", typeof(string));
			data.Columns.Add("filepath", typeof(string));
			data.Columns.Add("fileName", typeof(string));
			data.Columns.Add("sh_msg", typeof(string));
			data.Columns.Add("sh_flag", typeof(string));
			data.Columns.Add("op_date", typeof(string));
			data.Columns.Add("json", typeof(string));
			data.TableName = "data";
			data.AcceptChanges();

			Newtonsoft.Json.Linq.JObject jobj;
			Newtonsoft.Json.Linq.JArray rows;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			if (type == 0 || type == 1)
			{
				submit.Parameters.Clear();
				// Only the first page of 10 summary rows is requested, so later periods on further
				// pages are not listed.
				submit.Parameters.Add(new Belsadex.Common.Parameter("page", "1"));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "10"));
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/gtmk/mtdhzLbCx.do?&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dr = data.NewRow();
					dr["sbid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbId"]);
					dr["lcid"] = "";
					dr["uuid"] = "";
					dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
					dr["type"] = 1;
					dr["sjFlag"] = "";
					dr["note"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["note"]);
					dr["filepath"] = "";
					dr["fileName"] = "";
					dr["sh_msg"] = "";
					dr["sh_flag"] = "";
					dr["op_date"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["opDate"]);
					// The raw row JSON is kept because CancelMdtSb posts it back when deleting a
					// summary row.
					dr["json"] = rows[i].ToString(Newtonsoft.Json.Formatting.None);
					data.Rows.Add(dr);
				}
			}

			if (type == 0 || type == 2)
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("page", "1"));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "10"));
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtmk/ycsbsjcx/sbsjcxYssq.do?zipYwlx=scsb&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dr = data.NewRow();
					dr["sbid"] = "";
					dr["lcid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["lcid"]);
					dr["uuid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["uuid"]);
					dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
					dr["type"] = 2;
					dr["sjFlag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["flag"]);
					dr["note"] = "";
					dr["filepath"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["filepath"]);
					dr["fileName"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["fileName"]);
					// For data whose flag is '2', the review message and flag come from shMsg and
					// shFlag; for any other flag they come from zsShMsg and zsShFlag. A missing
					// flag field becomes an empty string.
					if (Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["flag"]) == "2")
					{
						dr["sh_msg"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["shMsg"]);
						if (rows[i]["shFlag"] != null)
							dr["sh_flag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["shFlag"]);
						else
							dr["sh_flag"] = "";
					}
					else
					{
						dr["sh_msg"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["zsShMsg"]);
						if (rows[i]["zsShFlag"] != null)
							dr["sh_flag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["zsShFlag"]);
						else
							dr["sh_flag"] = "";
					}
					dr["op_date"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["opDate"]);
					dr["json"] = rows[i].ToString(Newtonsoft.Json.Formatting.None);
					data.Rows.Add(dr);
				}

				foreach (System.Data.DataRow dr in data.Rows)
				{
					try
					{
						// Only rows with sjFlag '2' and a review flag that is neither empty, E nor
						// F get a status query. Summary rows always have sjFlag '' and are
						// skipped.
						if ((string)dr["sjFlag"] == "2" && (string)dr["sh_flag"] != "" && (string)dr["sh_flag"] != "E" && (string)dr["sh_flag"] != "F")
						{
							submit.Parameters.Clear();
							submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", (string)dr["uuid"]));
							submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtmk/ycsbsjcx/sbsjcxYssqYsztCx.do";
							responseString = submit.Submit();
							jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
							if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "true") throw new System.Exception("自检状态查询失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
						}
					}
					catch (System.Exception ex)
					{
						// A failed status query does not abort the listing; its message is stored
						// in that row's sh_msg.
						dr["sh_msg"] = ex.Message;
					}
				}
			}

			return data;
		}

		/// <summary>
		/// 生成免抵税明细
		/// </summary>
		/// <param name="sb_ym">申报月份</param>
		/// <param name="zzsbddklj">增值税应抵扣税额</param>
		/// <param name="qmldse">期末留抵税额</param>
		public void CreateMdtSb(string sb_ym, decimal zzsbddklj, decimal qmldse)
		{
			// Prepares the free-of-tax detail for one period in three steps: check the latest
			// declared period, confirm the detail, then generate the summary using the cumulative
			// amount returned by the first step.
			Newtonsoft.Json.Linq.JObject jobj;
			decimal zzsxselj = 0.00M;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/gtmk/getYsbMdtsbHzMaxSbym.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (!jobj["flag"].Value<bool>()) throw new System.Exception("汇总数据查询失败！");
			// The requested period must come after the latest declared one. For example, with
			// ysbSbYm '202203', sb_ym '202203' throws and '202204' continues. An absent or empty
			// ysbSbYm skips the check.
			if (jobj["ysbSbYm"] != null && Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["ysbSbYm"]) != "" && sb_ym.CompareTo(Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["ysbSbYm"])) <= 0) throw new System.Exception(string.Format("上期已申报最大所属期为{0}。", Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["ysbSbYm"])));
			// An empty mdt.zzsxselj counts as 0.00. Otherwise the value is parsed with the current
			// culture.
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["mdt"]["zzsxselj"]) == "") zzsxselj = 0.00M;
			else zzsxselj = decimal.Parse(Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["mdt"]["zzsxselj"]));
			
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Parameters.Add(new Belsadex.Common.Parameter("ysbSbYmMax", ""));
			submit.Parameters.Add(new Belsadex.Common.Parameter("zzsbddklj", zzsbddklj.ToString()));
			submit.Parameters.Add(new Belsadex.Common.Parameter("qmldse", qmldse.ToString()));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/api/com/qrmx.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			// Both steps require desc to contain 成功. On failure the server's body text is added to
			// the message.
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["desc"]).IndexOf("成功") < 0) throw new System.Exception("明细数据确认失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["body"]));
			
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Parameters.Add(new Belsadex.Common.Parameter("zzsxselj", zzsxselj.ToString()));
			submit.Parameters.Add(new Belsadex.Common.Parameter("zzsbddklj", zzsbddklj.ToString()));
			submit.Parameters.Add(new Belsadex.Common.Parameter("qmldse", qmldse.ToString()));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/api/com/yjschz.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["desc"]).IndexOf("成功") < 0) throw new System.Exception("汇总数据生成失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["body"]));
		}
		
		/// <summary>
		/// 生成免抵退申报数据
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		public void SubmitMdtSb(string sb_ym)
		{
			// Generates the declaration data for one period from its summary row, after two
			// server-side checks.
			System.Data.DataTable data = GetMdtSbList(0);
			System.Data.DataRow[] drs = data.Select(String.Format("sb_ym='{0}'", sb_ym));
			if (drs.Length == 0) throw new System.Exception(String.Format("未找到该所属期（{0}）的待申报数据！", sb_ym));
			// drs[0] is the first match in table order. GetMdtSbList(0) adds summary rows (type 1)
			// before declared rows (type 2), so this throws only when the period has declared data
			// and no summary row.
			if ((int)drs[0]["type"] == 2) throw new System.Exception(String.Format("已存在该所属期（{0}）的申报数据！", sb_ym));

			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sqlName", "MDT"));
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtgn/checkScYsbMx.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			// Each step fails only when msgKey is exactly 'false'; any other reply lets the
			// sequence continue.
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("生成申报数据明细校验失败！");
			
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/jk/sc/sczssb/scDbfMdtSbCheck.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("生成申报数据校验失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
			
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Parameters.Add(new Belsadex.Common.Parameter("type", "1"));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/jk/sc/sczssb/scDbfMdtSb.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("生成申报数据失败！");
		}
	
		/// <summary>
		/// Runs a JavaScript function that fills 36 random hex positions, forces the version and
		/// variant positions of a UUID, places dashes and then strips them. The result is a
		/// 32-character hex string.
		/// </summary>
		private string GetUuid()
		{
			string js = "function getUuid(){"+
						"var s = [];"+
						"var hexDigits = '0123456789abcdef';"+
						"for (var i = 0; i < 36; i++) {"+
						"\ts[i] = hexDigits.substr(Math.floor(Math.random() * 0x10), 1);"+
						"}"+
						"s[14] = '4';"+
						"s[19] = hexDigits.substr((s[19] & 0x3) | 0x8, 1);"+
						"s[8] = s[13] = s[18] = s[23] = '-';"+
						"var uuid = s.join('').replace(/\\-/g,'');"+
						"return uuid;"+
						"}";
			return Belsadex.Common.RunJavaScript.JavaScriptEval(js, "getUuid()");
		}

		/// <summary>
		/// 免抵退申报明细远程自检
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		public void CheckMdtSb(string sb_ym)
		{
			// Submits one period's declared data for remote self-check and waits for the result.
			// The data must still have sjFlag '1'.
			System.Data.DataTable data = GetMdtSbList(2);
			System.Data.DataRow[] drs = data.Select(String.Format("sb_ym='{0}'", sb_ym));
			if (drs.Length == 0) throw new System.Exception(String.Format("未找到该所属期（{0}）的申报数据！", sb_ym));
			if ((string)drs[0]["sjFlag"] != "1") throw new System.Exception("该数据已做过远程自检，需撤回重新提交远程自检！");

			System.Data.DataTable swsetting = GetCktsSetting(QylxEnum.production);
			// An empty region code is filled in only for enterprises whose cpcode starts with
			// '33': the fixed code is set, empty nsrdj_no and shxy_no are filled with the login's
			// shxy_no, and the settings are saved. Every other enterprise fails here.
			if ((swsetting.Rows[0]["swcode"] as string).Trim() == "")
			{
				if (this.cpcode.StartsWith("33"))
				{
					swsetting.Rows[0]["swcode"] = "13300000000";
					if ((swsetting.Rows[0]["nsrdj_no"] as string).Trim() == "") swsetting.Rows[0]["nsrdj_no"] = this.shxy_no;
					if ((swsetting.Rows[0]["shxy_no"] as string).Trim() == "") swsetting.Rows[0]["shxy_no"] = this.shxy_no;
					SaveCktsSetting(QylxEnum.production, swsetting);
				}
				else
				{
					throw new System.Exception("未设置地区代码！");
				}
			}

			// A fresh id is generated for the result message; the server is told this id and is
			// later queried by it.
			string taxRetMesUuid = GetUuid();
			string uuid = (string)drs[0]["uuid"];
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";

			
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", uuid));
			submit.Parameters.Add(new Belsadex.Common.Parameter("taxRetMesUuid", taxRetMesUuid));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/jk/sc/sczssb/scDbfMdtSbYcsb.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("提交预审数据校验失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", taxRetMesUuid));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/jk/sc/sczssb/scDbfTmssbYcYsbRetMes.do";
			// The result is read after 5 seconds. If msgKey is still absent, one more read follows
			// after another 8 seconds, and no further retry is made.
			System.Threading.Thread.Sleep(5000);
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (jobj["msgKey"] == null)
			{
				System.Threading.Thread.Sleep(8000);
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			}
			// Only msgKey '1' counts as success.
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "1") throw new System.Exception("提交预审失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
		}

		/// <summary>
		/// 免抵退申报明细正式申报
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		public void ConfirmMdtSb(string sb_ym)
		{
			// Submits one period for formal declaration. It requires data that has passed
			// self-check, meaning sjFlag '2' and review flag 'F'.
			System.Data.DataTable data = GetMdtSbList(2);
			System.Data.DataRow[] drs = data.Select(String.Format("sb_ym='{0}'", sb_ym));
			if (drs.Length == 0) throw new System.Exception(String.Format("未找到该所属期（{0}）的待正式申报数据！", sb_ym));
			if ((string)drs[0]["sjFlag"] !="2" || (string)drs[0]["sh_flag"] != "F") throw new System.Exception("提交正式申报校验失败：请确认当前所属期是否完成数据自检操作！");

			string taxRetMesUuid = GetUuid();
			string uuid = (string)drs[0]["uuid"];
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
			
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Parameters.Add(new Belsadex.Common.Parameter("ewmYwlx", "scsb"));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/gtmk/getCountYdjbE.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			// The sense is inverted here: this check must answer msgKey 'false' to continue, and
			// any other value aborts with the server's message.
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "false") throw new System.Exception("提交正式申报失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", uuid));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtmk/ycsbsjcx/checkYsyd.do";
			responseString = submit.Submit();
			// checkYsyd signals success with an empty body; any text returned is treated as the
			// error message.
			if (responseString.Trim() != "") throw new System.Exception("提交正式申报失败：" + responseString);

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", uuid));
			submit.Parameters.Add(new Belsadex.Common.Parameter("taxRetMesUuid", taxRetMesUuid));
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtmk/ycsbsjcx/gotoZssb.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("提交正式申报失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", taxRetMesUuid));
			// The result is polled exactly as in CheckMdtSb: one read after 5 seconds, and one
			// retry after 8 more if msgKey is missing.
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/jk/sc/sczssb/scDbfTmssbYcYsbRetMes.do";
			System.Threading.Thread.Sleep(5000);
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (jobj["msgKey"] == null)
			{
				System.Threading.Thread.Sleep(8000);
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			}
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "1") throw new System.Exception("提交正式申报失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
		}
		
		/// <summary>
		/// 撤销免抵退申报明细申报
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		public void CancelMdtSb(string sb_ym)
		{
			// Withdraws one period. Declared data (type 2) is cancelled through two server calls,
			// while a summary row (type 1) is deleted together with the period's goods and receipt
			// detail. Review doubts are cleared in both cases.
			System.Data.DataTable data = GetMdtSbList(0);
			System.Data.DataRow[] drs = data.Select(String.Format("sb_ym='{0}'", sb_ym));
			if (drs.Length == 0) throw new System.Exception(String.Format("未找到该所属期（{0}）的申报数据！", sb_ym));
			int type = (int)drs[0]["type"];

			Newtonsoft.Json.Linq.JObject jobj, json;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			if (type == 2)
			{
				// Data whose review flag is 'R' cannot be withdrawn.
				if ((string)drs[0]["sh_flag"] == "R") throw new System.Exception(string.Format("该所属期（{0}）的申报数据正在自检，不能撤回！", sb_ym));
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cxType", "true"));
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/hw/scCxMdtsbJy.do";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "true") throw new System.Exception("申报数据撤销校验失败！");

				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/hw/scCxMdtsb.do";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "true") throw new System.Exception("申报数据撤销失败！");
			}
			else
			{
				// The stored row JSON is posted back after each space in six of its fields is
				// replaced with '+'. Each of those fields must be present, because the replacement
				// is called on the extracted value.
				json = Newtonsoft.Json.Linq.JObject.Parse((string)drs[0]["json"]);
				json["shFlag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(json["shFlag"]).Replace(" ", "+");
				json["flag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(json["flag"]).Replace(" ", "+");
				json["note"] = Newtonsoft.Json.Linq.Extensions.Value<string>(json["note"]).Replace(" ", "+");
				json["sbFlag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(json["sbFlag"]).Replace(" ", "+");
				json["rsvStr"] = Newtonsoft.Json.Linq.Extensions.Value<string>(json["rsvStr"]).Replace(" ", "+");
				json["tzUser"] = Newtonsoft.Json.Linq.Extensions.Value<string>(json["tzUser"]).Replace(" ", "+");

				Newtonsoft.Json.Linq.JArray ja = new Newtonsoft.Json.Linq.JArray();
				ja.Add(json);
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbIds", ja.ToString(Newtonsoft.Json.Formatting.None)));
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/gtmk/mtdhzLbDel.do";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "deleteSuccess") throw new System.Exception("申报数据撤回失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
				// Runs only after the summary row is deleted, and removes the period's goods
				// detail and then its receipt detail.
				DeleteHwck(sb_ym);
				DeleteMdtCksh(sb_ym);
			}
			// Runs on both paths, after the branch-specific removal has finished.
			DeleteShyd(sb_ym);
		}

		/// <summary>
		/// 得到免抵退申报明细审核疑点数据
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		/// <returns></returns>
		public System.Data.DataTable GetMdtShyd(string sb_ym)
		{
			// Reads every review doubt for one period, 50 rows per page, until the rows collected
			// reach the reported total.
			System.Data.DataTable data = new System.Data.DataTable();
			data.Columns.Add("sbid", typeof(string));
			data.Columns.Add("sb_ym", typeof(string));
			data.Columns.Add("sb_no", typeof(string));
			data.Columns.Add("ydcode", typeof(string));
			data.Columns.Add("err_obj", typeof(string));
			data.Columns.Add("err_lev", typeof(string));
			data.Columns.Add("err_msg", typeof(string));
			data.Columns.Add("pass_flag", typeof(string));
			data.TableName = "shyd";
			data.AcceptChanges();

			Newtonsoft.Json.Linq.JObject jobj, where;
			Newtonsoft.Json.Linq.JArray rows;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			int page = 1;
			int count = 0;

			where = new Newtonsoft.Json.Linq.JObject();
			where["sbYm"] = sb_ym;
			where["ydcode"] = "";
			where["errObj"] = "";
			where["passFlag"] = "";

			// Requests pages 1, 2, 3 and so on; for example, a total of 120 is read as 50, 50 and
			// 20 rows. With a total of 0, one request is made.
			do
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("where", where.ToString(Newtonsoft.Json.Formatting.None)));
				submit.Parameters.Add(new Belsadex.Common.Parameter("page", page.ToString()));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "50"));
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/gtmk/scYdclLbCx.do?webType=scts&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				count = Newtonsoft.Json.Linq.Extensions.Value<int>(jobj["total"]);
				rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dr = data.NewRow();
					dr["sbid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbId"]);
					dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
					dr["sb_no"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbNo"]);
					dr["ydcode"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["ydcode"]);
					dr["err_obj"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["errObj"]);
					dr["err_lev"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["errLev"]);
					dr["err_msg"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["errMsg"]);
					dr["pass_flag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["passFlag"]);
					data.Rows.Add(dr);
				}
				page++;
			} while (data.Rows.Count < count);
			return data;
		}

		/// <summary>
		/// 免抵退申报明细审核疑点数据下载
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		public System.IO.Stream DownloadMdtShyd(string sb_ym)
		{
			// Runs the doubt query first, then checks that a printable doubt list exists, then
			// returns the print as a stream.
			System.Data.DataTable data = GetMdtShyd(sb_ym);
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Method="POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType="application/x-www-form-urlencoded";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("webType", "scts"));
			submit.ActionPageString = TssbDefaultUrl+"txrpjswebserver/gg/jk/sc/gtmk/scYdclDyydJc.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if(Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "true") throw new System.Exception("疑点打印查询失败！");

			// The POST method, encoding and webType parameter of the check request stay in place;
			// only the URL changes for the stream download.
			submit.ActionPageString = TssbDefaultUrl+"txrpjswebserver/gg/jk/sc/gtmk/scYdclDyyd.do?&token=undefined";
			return submit.ReadStreamSubmit();
		}

		/// <summary>
		/// 生成业务号
		/// </summary>
		/// <param name="sb_ym">申报月份,格式YYYYMM</param>
		/// <param name="sb_pc">申报批次,格式NNNN</param>
		/// <returns>成功返回业务号，失败返回空值</returns>
		public string MakeYwh(string sb_ym, string sb_pc)
		{
			// Builds the business number 'UA' + sb_ym + sb_pc padded to four digits. For example,
			// '202201' with '1' gives 'UA2022010001'. sb_pc must parse as an integer, or int.Parse
			// throws.
			if (sb_ym == "" || sb_pc == "") throw new System.Exception("申报年月或批次不能为空！");
			string _ywh = $"UA{sb_ym}{int.Parse(sb_pc).ToString("0000")}";
			// Any result that is not 12 characters is rejected. For example, a 5-digit batch or a
			// sb_ym that is not 6 characters long fails this check.
			if (_ywh.Length != 12) throw new System.Exception("业务号不符规范（格式应为UA+年月+四位序号，例：UA2022010001）！");
			return _ywh;
		}

		/// <summary>
		/// 创建进出口统计用业务号
		/// </summary>
		/// <returns>业务号</returns>
		public string CreateYwh(string ywh)
		{
			// Creates a business number on the server and returns the number the server reports.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Parameters.Clear();
			// An empty ywh sends flag 0 with no number; otherwise flag 2 is sent with the number
			// to use as zdyYwh.
			if (ywh == "") 
			{
				submit.Parameters.Add(new Belsadex.Common.Parameter("flag", "0"));
			}
			else
			{
				submit.Parameters.Add(new Belsadex.Common.Parameter("flag", "2"));
				submit.Parameters.Add(new Belsadex.Common.Parameter("zdyYwh", ywh));
			}
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			if (Qylx == QylxEnum.production)
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/common/xjYwh.do";
			else
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/common/xjYwh.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			// Any reply without a 'ywh' field is treated as a failed creation.
			if (jobj != null && jobj["ywh"] != null) return  Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["ywh"]);
			else throw new System.Exception("业务号创建失败！");
		}

		/// <summary>
		/// 删除进出口统计用业务号
		/// </summary>
		public void DeleteYwh(string ywh)
		{
			// Deletes the given business numbers. Only a msgKey of exactly 'false' counts as
			// failure, so deleting a number that does not exist does not throw unless the server
			// answers 'false'.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("ywhs", ywh));
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			if (Qylx == QylxEnum.production)
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/common/delYwh.do";
			else
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/common/delYwh.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("业务号删除失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
		}

		/// <summary>
		/// 创建特殊贸易申报数据
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		/// <param name="sb_pc">申报批次</param>
		/// <param name="ywh">业务号</param>
		public void CreateMtsSb(string sb_ym, string sb_pc, string ywh)
		{
			// Creates the pending declaration for one business number: a pre-check, a check with
			// the period and batch, and then generation.
			Newtonsoft.Json.Linq.JObject jobj, json;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			
			//检查业务号是否可用
			json = new Newtonsoft.Json.Linq.JObject();
			// The pre-check sends a one-element array describing the business number, with opDate
			// set to the current timestamp and sjZt set to 1.
			json["flag"] = "";
			json["opDate"] = GetOpDateCode();
			json["ywh"] = ywh;
			json["sjZt"] = 1;
			Newtonsoft.Json.Linq.JArray ja = new Newtonsoft.Json.Linq.JArray();
			ja.Add(json);
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbIds", ja.ToString(Newtonsoft.Json.Formatting.None)));
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/jcsjgl/checkScDsbQian.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("生成待申报数据校验失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
			
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("ywhs", ywh));
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbPc", sb_pc));
			submit.Parameters.Add(new Belsadex.Common.Parameter("glhType", "3"));
			// The document number is the period, then the batch, then '00000001'; for example,
			// '202201' and '0001' give '2022010001' followed by '00000001'.
			submit.Parameters.Add(new Belsadex.Common.Parameter("ldlpNo", sb_ym+sb_pc+@"00000001"));
			submit.Parameters.Add(new Belsadex.Common.Parameter("note",""));
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/jcsjgl/checkScDsbGo.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("生成待申报数据校验失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
			
			// Parameters from the previous request are not cleared, so the same ywhs, sbYm, sbPc,
			// glhType, ldlpNo and note values are posted to the generation endpoint.
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/jcsjgl/goToScDsb.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("生成待申报数据失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
		}
		
		/// <summary>
		/// 特殊贸易申报数据远程自检
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		/// <param name="sb_pc">申报批次</param>
		public void CheckMtsSb(string sb_ym, string sb_pc)
		{
			// Submits one period and batch of trade declaration data for remote self-check. The
			// first declared row matching both values is used.
			System.Data.DataTable data = GetMtsSbList(2);
			System.Data.DataRow[] drs = data.Select(String.Format("sb_ym='{0}' and sb_pc='{1}'", sb_ym, sb_pc));
			if (drs.Length == 0) throw new System.Exception(String.Format("未找到该申报年月（{0}）、批次（{1}）的申报数据！", sb_ym, sb_pc));
			
			Newtonsoft.Json.Linq.JObject jobj, json;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			
			submit.Parameters.Clear();
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/checkTranSwcode.do";
			responseString = submit.Submit();
			// Unlike CheckMdtSb, the region code is rewritten whenever checkTranSwcode does not
			// answer the literal 'true', whether or not a code is already stored.
			if (responseString != "true")
			{
				System.Data.DataTable swsetting = GetCktsSetting(QylxEnum.trade);
				if (this.cpcode.StartsWith("33"))
				{
					swsetting.Rows[0]["swcode"] = "13300000000";
					if ((swsetting.Rows[0]["nsrdj_no"] as string).Trim() == "") swsetting.Rows[0]["nsrdj_no"] = this.shxy_no;
					if ((swsetting.Rows[0]["shxy_no"] as string).Trim() == "") swsetting.Rows[0]["shxy_no"] = this.shxy_no;
					SaveCktsSetting(QylxEnum.trade, swsetting);
				}
				else
				{
					throw new System.Exception("未设置地区代码！");
				}
			}

			json = new Newtonsoft.Json.Linq.JObject();
			// A row with an id sends the full record, including filepath, fileName, review flag
			// and ewm; a row without an id sends only the period, batch, uuid, flag and note.
			if ((string)drs[0]["id"] != "")
			{
				json["id"] = (string)drs[0]["id"];
				json["sbYm"] = (string)drs[0]["sb_ym"];
				json["filepath"] = (string)drs[0]["filepath"];
				json["shFlag"] = (string)drs[0]["sh_flag"];
				json["sbPc"] = (string)drs[0]["sb_pc"];
				json["fileName"] = (string)drs[0]["fileName"];
				json["uuid"] = (string)drs[0]["uuid"];
				json["sjFlag"] = (string)drs[0]["sjFlag"];
				json["ewm"] = (string)drs[0]["ewm"];
				json["note"] = (string)drs[0]["note"];
			}
			else
			{
				json["sbYm"] = (string)drs[0]["sb_ym"];
				json["sbPc"] = (string)drs[0]["sb_pc"];
				json["uuid"] = (string)drs[0]["uuid"];
				json["sjFlag"] = (string)drs[0]["sjFlag"];
				json["note"] = (string)drs[0]["note"];
			}
			Newtonsoft.Json.Linq.JArray ja = new Newtonsoft.Json.Linq.JArray();
			ja.Add(json);

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbId", ja.ToString(Newtonsoft.Json.Formatting.None)));
			submit.Parameters.Add(new Belsadex.Common.Parameter("type", "2"));
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/scDbfTmssbCheck.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("提交预审数据校验失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));

			// The id, when present, is also sent as yssqZipUuid; the remaining parameters are the
			// same in both branches.
			submit.Parameters.Clear();
			if ((string)drs[0]["id"] != "")
			{
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", (string)drs[0]["sb_ym"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbPc", (string)drs[0]["sb_pc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("type", "2"));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yssqZipUuid", (string)drs[0]["id"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", (string)drs[0]["uuid"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywtype", @"tmssb"));
			}
			else
			{
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", (string)drs[0]["sb_ym"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbPc", (string)drs[0]["sb_pc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("type", "2"));
				submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", (string)drs[0]["uuid"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywtype", @"tmssb"));
			}
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/scDbfTmssbYcYsb.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("提交预审失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
		}
		
		/// <summary>
		/// 特殊贸易申报数据数据正式申报
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		/// <param name="sb_pc">申报批次</param>
		public void ConfirmMtsSb(string sb_ym, string sb_pc)
		{
			// Formally declares one checked batch. It requires sjFlag '3' and review flag 'F',
			// then posts the same record to a check endpoint and then to the declaration endpoint.
			System.Data.DataTable data = GetMtsSbList(2);
			System.Data.DataRow[] drs = data.Select(String.Format("sb_ym='{0}' and sb_pc='{1}'", sb_ym, sb_pc));
			if (drs.Length == 0) throw new System.Exception(String.Format("未找到该申报年月（{0}）、批次（{1}）的正式申报数据！", sb_ym, sb_pc));
			if ((string)drs[0]["sjFlag"] != "3" || (string)drs[0]["sh_flag"] != "F") throw new System.Exception("提交正式申报校验失败：请确认当前批次是否完成数据自检操作！");
			
			Newtonsoft.Json.Linq.JObject jobj, json;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			
			json = new Newtonsoft.Json.Linq.JObject();
			json["id"] = (string)drs[0]["id"];
			json["sbYm"] = (string)drs[0]["sb_ym"];
			json["filepath"] = (string)drs[0]["filepath"];
			json["shFlag"] = (string)drs[0]["sh_flag"];
			json["sbPc"] = (string)drs[0]["sb_pc"];
			json["fileName"] = (string)drs[0]["fileName"];
			json["uuid"] = (string)drs[0]["uuid"];
			json["sjFlag"] = (string)drs[0]["sjFlag"];
			json["ewm"] = (string)drs[0]["ewm"];
			json["note"] = (string)drs[0]["note"];

			Newtonsoft.Json.Linq.JArray ja = new Newtonsoft.Json.Linq.JArray();
			ja.Add(json);
			// Both calls send the uuid and a one-element record array; each fails only on a msgKey
			// of 'false'.
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", (string)drs[0]["uuid"]));
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbIds", ja.ToString(Newtonsoft.Json.Formatting.None)));
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/goToZysbCheck.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("提交正式申报校验失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", (string)drs[0]["uuid"]));
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbIds", ja.ToString(Newtonsoft.Json.Formatting.None)));
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/goToZysb.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("提交正式申报失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
		}
		
		/// <summary>
		/// 撤销特殊贸易申报数据
		/// </summary>
		/// <param name="sb_ym">申报年月</param>
		/// <param name="sb_pc">申报批次</param>
		public void CancelMtsSb(string sb_ym, string sb_pc)
		{
			// Withdraws one trade batch. A minimal record of period, batch, uuid and note is
			// posted to the withdrawal endpoint that matches the row's type.
			System.Data.DataTable data = GetMtsSbList(0);
			System.Data.DataRow[] drs = data.Select(String.Format("sb_ym='{0}' and sb_pc='{1}'", sb_ym, sb_pc));
			if (drs.Length == 0) throw new System.Exception(String.Format("未找到该申报年月（{0}）、批次（{1}）的申报数据！", sb_ym, sb_pc));
			int type = (int)drs[0]["type"];

			Newtonsoft.Json.Linq.JObject jobj, json;
			string responseString = "";
			json = new Newtonsoft.Json.Linq.JObject();
			json["sbYm"] = (string)drs[0]["sb_ym"];
			json["sbPc"] = (string)drs[0]["sb_pc"];
			json["uuid"] = (string)drs[0]["uuid"];
			json["note"] = (string)drs[0]["note"];
			Newtonsoft.Json.Linq.JArray ja = new Newtonsoft.Json.Linq.JArray();
			ja.Add(json);
			if (type == 2)
			{
				// A batch under review ('R') cannot be withdrawn. Otherwise its receipt rows are
				// deleted before the withdrawal request is sent.
				if ((string)drs[0]["sh_flag"] == "R") throw new System.Exception(string.Format("该申报年月（{0}）、批次（{1}）的申报数据正在自检，不能撤回！", sb_ym, sb_pc));
				DeleteMtsCksh(sb_ym, sb_pc);
				submit.Method = "POST";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ContentType = "application/x-www-form-urlencoded";
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", ja.ToString(Newtonsoft.Json.Formatting.None)));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cxType", "1"));
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/returnDataSbYmPc.do";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("申报数据撤回失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
			}
			else
			{
				submit.Method = "POST";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ContentType = "application/x-www-form-urlencoded";
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", ja.ToString(Newtonsoft.Json.Formatting.None)));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cxType", "1"));
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/dsbsjgl/returnDatSbYmPc.do";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("申报数据撤回失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
			}
		}
		
		/// <summary>
		/// 得到特殊贸易申报数据列表
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetMtsSbList(int type)
		{
			// Lists trade declaration data. Only types 0 and 2 query the server, and every row is
			// marked type 2; any other type returns an empty table.
			System.Data.DataTable data = new System.Data.DataTable();
			data.Columns.Add("uuid", typeof(string));
			data.Columns.Add("sb_ym", typeof(string));
			data.Columns.Add("sb_pc", typeof(string));
			data.Columns.Add("type", typeof(int));
			data.Columns.Add("sjFlag", typeof(string));
			data.Columns.Add("note", typeof(string));
			data.Columns.Add("id", typeof(string));
			data.Columns.Add("filepath", typeof(string));
			data.Columns.Add("fileName", typeof(string));
			data.Columns.Add("sh_msg", typeof(string));
			data.Columns.Add("sh_flag", typeof(string));
			data.Columns.Add("op_date", typeof(string));
			data.Columns.Add("ewm", typeof(string));
			data.TableName = "data";
			data.AcceptChanges();

			Newtonsoft.Json.Linq.JObject jobj;
			Newtonsoft.Json.Linq.JArray rows;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			
			//申报数据
			if (type == 0 || type == 2)
			{
				// Only the first page of 50 rows is requested.
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("page", "1"));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "50"));
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/sbsjglSbcxMain.do?&token=undefined";
				responseString = submit.Submit();

				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dr = data.NewRow();
					dr["uuid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["uuid"]);
					dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
					dr["sb_pc"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbPc"]);
					dr["type"] = 2;
					dr["sjFlag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sjFlag"]);
					dr["note"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["note"]);
					dr["id"] = "";
					dr["filepath"] = "";
					dr["fileName"] = "";
					dr["sh_msg"] = "";
					dr["sh_flag"] = "";
					dr["op_date"] = "";
					dr["ewm"] = "";
					// When the row carries an id, its file details, review flag and ewm are
					// copied; otherwise those columns stay empty.
					if (rows[i]["id"] != null)
					{
						dr["id"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["id"]);
						dr["filepath"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["filepath"]);
						dr["fileName"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["fileName"]);
						dr["sh_Flag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["shFlag"]);
						dr["ewm"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["ewm"]);
					}
					data.Rows.Add(dr);
				}
				//到检查列表中获取检查进度状态跟检查未通过原因
				System.Data.DataTable checkTable = GetMtsCheckList();
				// Each row takes op_date and sh_msg from the first self-check entry with the same
				// period and batch. A failed status query then overwrites sh_msg with its own
				// message.
				foreach (System.Data.DataRow dr in data.Rows)
				{
					System.Data.DataRow[] drs = checkTable.Select(string.Format("sb_ym='{0}' and sb_pc='{1}'", (string)dr["sb_ym"], (string)dr["sb_pc"]));
					if (drs.Length > 0)
					{
						dr["op_date"] = (string)drs[0]["op_date"];
						dr["sh_msg"] = (string)drs[0]["sh_msg"];
					}
					try
					{
						// The status query is sent only for rows with sjFlag '2', a non-empty id,
						// and a review flag that is neither empty, E nor F. The id is sent as the
						// uuid.
						if ((string)dr["sjFlag"] == "2" && (string)dr["id"] != "" && (string)dr["sh_flag"] != "" && (string)dr["sh_flag"] != "E" && (string)dr["sh_flag"] != "F")
						{
							submit.Parameters.Clear();
							submit.Parameters.Add(new Belsadex.Common.Parameter("uuid", (string)dr["id"]));
							submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjcx/sbsjcxYssqYsztCx.do";
							responseString = submit.Submit();
							jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
							if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "true") throw new System.Exception("自检状态查询失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
						}
					}
					catch (System.Exception ex)
					{
						dr["sh_msg"] = ex.Message;
					}
				}
			}
			return data;
		}
			
		/// <summary>
		/// 得到特殊贸易申报远程自检列表
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetMtsCheckList()
		{
			// Reads the first page of 25 remote self-check entries for business type TS.
			// GetMtsSbList joins these to its rows by period and batch.
			System.Data.DataTable data = new System.Data.DataTable();
			data.Columns.Add("lcid", typeof(string));
			data.Columns.Add("uuid", typeof(string));
			data.Columns.Add("sb_ym", typeof(string));
			data.Columns.Add("sb_pc", typeof(string));
			data.Columns.Add("filepath", typeof(string));
			data.Columns.Add("fileName", typeof(string));
			data.Columns.Add("sh_msg", typeof(string));
			data.Columns.Add("op_date", typeof(string));
			data.TableName = "data";
			data.AcceptChanges();

			Newtonsoft.Json.Linq.JObject jobj;
			Newtonsoft.Json.Linq.JArray rows;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("page", "1"));
			submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "25"));
			submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjcx/sbsjcxYssq.do?ywlx=TS&token=undefined";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
			for (int i = 0; i < rows.Count; i++)
			{
				System.Data.DataRow dr = data.NewRow();
				dr["lcid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["lcid"]);
				dr["uuid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["uuid"]);
				dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
				dr["sb_pc"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbPc"]);
				dr["filepath"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["filepath"]);
				dr["fileName"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["fileName"]);
				dr["sh_msg"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["shMsg"]);
				dr["op_date"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["opDate"]);
				data.Rows.Add(dr);
			}
			return data;
		}
			
		/// <summary>
		/// 得到特殊贸易申报明细审核疑点数据
		/// </summary>
		/// <param name="sb_ym">申报月份</param>
		/// <param name="sb_pc">申报批次</param>
		/// <returns></returns>
		public System.Data.DataTable GetMtsShyd(string sb_ym, string sb_pc)
		{
			// Reads every review doubt for one trade batch, 50 rows per page, until the rows
			// collected reach the reported total. The period and batch travel in the query string.
			System.Data.DataTable data = new System.Data.DataTable();
			data.Columns.Add("sbid", typeof(string));
			data.Columns.Add("sb_ym", typeof(string));
			data.Columns.Add("sb_pc", typeof(string));
			data.Columns.Add("ldlp_no", typeof(string));
			data.Columns.Add("sb_no", typeof(string));
			data.Columns.Add("ydcode", typeof(string));
			data.Columns.Add("err_obj", typeof(string));
			data.Columns.Add("err_lev", typeof(string));
			data.Columns.Add("err_msg", typeof(string));
			data.Columns.Add("pass_flag", typeof(string));
			data.TableName = "shyd";
			data.AcceptChanges();

			Newtonsoft.Json.Linq.JObject jobj;
			Newtonsoft.Json.Linq.JArray rows;
			string responseString = "";
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			int page = 1;
			int count = 0;

			do
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("page", page.ToString()));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "50"));
				submit.ActionPageString = TssbDefaultUrl + $"txrnjswebserver/gg/jk/cp/sbsjgl/queryYdfkGrid.do?sbYm={sb_ym}&sbPc={sb_pc}&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				count = Newtonsoft.Json.Linq.Extensions.Value<int>(jobj["total"]);
				rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dr = data.NewRow();
					dr["sbid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbId"]);
					dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
					dr["sb_pc"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbPc"]);
					dr["ldlp_no"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["ldlpNo"]);
					dr["sb_no"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbNo"]);
					dr["ydcode"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["ydcode"]);
					dr["err_obj"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["errObj"]);
					dr["err_lev"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["errLev"]);
					dr["err_msg"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["errMsg"]);
					dr["pass_flag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["passFlag"]);
					data.Rows.Add(dr);
				}
				page++;
			} while (data.Rows.Count < count);

			return data;
		}

		/// <summary>
		/// 下载特殊贸易申报明细审核疑点数据
		/// </summary>
		/// <param name="sb_ym">申报月份</param>
		/// <param name="sb_pc">申报批次</param>
		public System.IO.Stream DownloadMtsShyd(string sb_ym, string sb_pc)
		{
			// Checks that doubts exist for the batch, then downloads their print as a stream.
			string responseString = "";
			submit.Method="POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType="application/x-www-form-urlencoded";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbPc", sb_pc));
			submit.ActionPageString=TssbDefaultUrl+"txrnjswebserver/gg/jk/wm/gtmk/ydCheckIsHave.do";
			responseString = submit.Submit();
			// Only a body of exactly 'false' means there is nothing to print.
			if(responseString == "false") throw new System.Exception("疑点打印查询失败！");

			// Switches to GET with the period and batch in the query string; the parameters set
			// for the check are not cleared.
			submit.Method="GET";
			submit.ActionPageString=TssbDefaultUrl+$"txrnjswebserver/gg/jk/wm/gtmk/ydclDyyd.do?sbYm={sb_ym}&sbPc={sb_pc}&ydType=wmsb";
			return submit.ReadStreamSubmit();
		}
		
		/// <summary>
		/// 获取单一窗口待办服务器业务号维护界面数据
		/// </summary>
		/// <param name="bsm">报关单号</param>
		/// <param name="sjZt">业统状态：0未统计业务号，1已统计业务号，ALL全部</param>
		/// <returns></returns>
		public System.Data.DataTable GetYwhList(string bsm, string sjZt)
		{
			// Lists business numbers filtered by declaration number and statistics state (0, 1 or
			// ALL), reading only the first page of 50.
			Newtonsoft.Json.Linq.JObject jobj;
			Newtonsoft.Json.Linq.JObject where = new Newtonsoft.Json.Linq.JObject
			{
				["bgdNo"] = bsm,
				["sjZt"] = sjZt
			};

			string responseString = "";
			submit.Parameters.Clear();
			// The where JSON is URL-encoded here, before it is added as a parameter.
			submit.Parameters.Add(new Belsadex.Common.Parameter("where", System.Web.HttpUtility.UrlEncode(where.ToString(Newtonsoft.Json.Formatting.None))));
			submit.Parameters.Add(new Belsadex.Common.Parameter("page", "1"));
			submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "50"));
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			if (Qylx == QylxEnum.production)
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/jcsjgl/jcsjglJcsjcxMain.do?&token=undefined";
			else
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/jcsjgl/jcsjglJcsjcxMain.do?&token=undefined";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);

			System.Data.DataTable data = new System.Data.DataTable();
			data.Columns.Add("ywh", typeof(string));
			data.Columns.Add("flag", typeof(string));
			data.TableName = "data";
			data.AcceptChanges();
			Newtonsoft.Json.Linq.JArray rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
			for (int i = 0; i < rows.Count; i++)
			{
				System.Data.DataRow dr = data.NewRow();
				dr["ywh"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["ywh"]);
				// A row without a flag field gets an empty string, so the column is never DBNull.
				if (rows[i]["flag"] != null)
					dr["flag"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["flag"]);
				else
					dr["flag"] = "";
				data.Rows.Add(dr);
			}
			return data;
		}
		
		/// <summary>
		/// 上传进货明细表数据
		/// </summary>
		/// <param name="ywh">对应业务号</param>
		/// <param name="data">数据列表</param>
		private void UploadTsjhb(string ywh, System.Data.DataTable data)
		{
			// Posts each purchase row separately, waiting 6 seconds after each one, so n rows take
			// at least 6·n seconds. Each column read here must hold a string, since DBNull makes
			// the cast throw.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			foreach (System.Data.DataRow dr in data.Rows)
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbId", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("pzzlDm", (string)dr["cktmspzlxDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("flag_s", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywh", ywh));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sz", (string)dr["sz"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("fpDm",""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("fpNo", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("kpdate", (string)dr["kprq"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("zyfpNo", (string)dr["jhpzh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ghfnsNo", (string)dr["ghfnsrsbh1"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmcode", (string)dr["ckspDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmname", (string)dr["sbhgspmc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmunit", (string)dr["hgjldwmc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("qnt", (string)dr["sl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("amt", (string)dr["jsje"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("zsl", (string)dr["zssl"]));
				// Tax is computed as jsje × zssl / 100, rounded to two places by the shared Round
				// helper. For example, 1000 at 13 gives 130.00.
				submit.Parameters.Add(new Belsadex.Common.Parameter("se", Belsadex.Common.Server.Round(Convert.ToDouble(dr["jsje"]) * Convert.ToDouble(dr["zssl"]) / 100,2).ToString("0.00")));
				submit.Parameters.Add(new Belsadex.Common.Parameter("tsl", (string)dr["tsl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("tsAmt", (string)dr["tse"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("bgdNo", (string)dr["ckbgdh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("dlzmNo", (string)dr["dlzmh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("zyspNo", (string)dr["zysph"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywlx", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("note", ""));
				submit.Method = "POST";
				submit.ContentType = "application/x-www-form-urlencoded";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/jcsjgl/cpJcsjglJhmxBdUpdate.do?&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				// Each row must answer with a msgInfo containing 成功; the first failure stops the
				// upload, and rows already sent stay on the server.
				if (jobj["msgInfo"] == null || Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]).IndexOf("成功") < 0) throw new System.Exception("进货明细表数据上传失败！");
				System.Threading.Thread.Sleep(6000);
			}
		}
		
		/// <summary>
		/// 上传出口明细表数据
		/// </summary>
		/// <param name="ywh">对应业务号</param>
		/// <param name="data">数据列表</param>
		private void UploadTssb(string ywh, System.Data.DataTable data)
		{
			// Posts each export row separately, waiting 6 seconds after each one, under the
			// business number ywh.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			foreach (System.Data.DataRow dr in data.Rows)
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbId", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywh", ywh));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ljDate", (string)dr["ckrq1"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("bgdNo", (string)dr["ckbgdh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("dlzmNo", (string)dr["dlzmh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmcode", (string)dr["ckspDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmname", (string)dr["sbhgspmc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmunit", (string)dr["hgjldwmc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbcmcode", (string)dr["sbspDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbcmname", (string)dr["sbspmc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("qnt", (string)dr["cksl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("usdAmt", (string)dr["mylaj"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("invNo", (string)dr["ckfph"]));
				// The comma-separated business type codes become one ywlxcode parameter each; for
				// example, '01,02' sends ywlxcode twice.
				if ((string)dr["cktmsywlxdmjh"] != "")
				{
					string[] ywlx = (dr["cktmsywlxdmjh"] as string).Split(new char[] { ',' });
					foreach (string s in ywlx)
					{
						submit.Parameters.Add(new Belsadex.Common.Parameter("ywlxcode", s));
					}
				}
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywlx", (string)dr["cktmsywlxmcjh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("gnqyfsDm", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("hgzsrzqylxDm", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("note", ""));
				submit.Method = "POST";
				submit.ContentType = "application/x-www-form-urlencoded";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/jcsjgl/jscjCkmxBdUpdate.do?&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (jobj["msgInfo"] == null || Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]).IndexOf("成功") < 0) throw new System.Exception("出口明细表数据上传失败！");
				System.Threading.Thread.Sleep(6000);
			}
		}
		
		/// <summary>
		/// 删除特殊贸易申报出口收汇情况表
		/// </summary>
		/// <param name="sb_ym">申报月份</param>
		/// <param name="sb_pc">申报批次</param>
		private void DeleteMtsCksh(string sb_ym, string sb_pc)
		{
			// Reads every receipt row of one trade batch, 50 per page, then deletes them in groups
			// of five.
			System.Data.DataTable check_table = new System.Data.DataTable();
			check_table.Columns.Add("sbid", typeof(string));
			check_table.Columns.Add("sb_ym", typeof(string));
			check_table.Columns.Add("sb_pc", typeof(string));
			check_table.Columns.Add("json", typeof(string));
			check_table.TableName = "data";
			check_table.AcceptChanges();

			Newtonsoft.Json.Linq.JObject jobj, json;
			Newtonsoft.Json.Linq.JArray rows;
			string responseString = "";
			int page = 1;
			int rowCount = 0;
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			do
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("page", page.ToString()));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "50"));
				submit.ActionPageString = TssbDefaultUrl + $"txrnjswebserver/gg/jk/cp/sbsjgl/cpSbsjglCkShqkCxList.do?sbYm={sb_ym}&sbPc={sb_pc}&ywtype=tmssb&token=undefined";
                responseString = submit.Submit();
				// An empty body aborts the deletion before anything has been removed.
				if (responseString == "") throw new System.Exception("出口货物收汇情况表读取失败！");
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				rowCount = Newtonsoft.Json.Linq.Extensions.Value<int>(jobj["total"]);
				rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dr = check_table.NewRow();
					dr["sbid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbId"]);
					dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
					dr["sb_pc"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbPc"]);
					dr["json"] = rows[i].ToString(Newtonsoft.Json.Formatting.None);
					check_table.Rows.Add(dr);
				}
				page++;
			} while (check_table.Rows.Count < rowCount);

			Newtonsoft.Json.Linq.JArray sbIds = new Newtonsoft.Json.Linq.JArray();
			foreach (System.Data.DataRow dr in check_table.Rows)
			{
				json = Newtonsoft.Json.Linq.JObject.Parse((string)dr["json"]);
				sbIds.Add(json);
				// The array is renewed after each send, so its count restarts at zero; for
				// example, 12 rows are deleted as 5, 5 and 2. Every group must answer
				// 'deleteSuccess'.
				if (sbIds.Count % 5 == 0 || check_table.Rows.IndexOf(dr) == check_table.Rows.Count - 1)
				{
					submit.Parameters.Clear();
					submit.Parameters.Add(new Belsadex.Common.Parameter("sbIds", sbIds.ToString(Newtonsoft.Json.Formatting.None)));
					submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/cpSbsjCkShqkDel.do";
					responseString = submit.Submit(); 
					jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
					if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "deleteSuccess") throw new System.Exception("出口货物收汇情况表数据删除失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
					sbIds = new Newtonsoft.Json.Linq.JArray();
				}
			}
		}

		/// <summary>
		/// 上传特殊贸易申报出口收汇情况表数据
		/// </summary>
		/// <param name="sb_ym">对应申报月份</param>
		/// <param name="sb_pc">对应申报批次</param>
		/// <param name="data">数据列表</param>
		public void UploadMtsCKsh(string sb_ym, string sb_pc, System.Data.DataTable data)
		{
			// Posts each receipt row for the batch separately as type tmssb, waiting 6 seconds
			// after each one. Each msgInfo must contain 成功.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			foreach (System.Data.DataRow dr in data.Rows)
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbId", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywtype", @"tmssb"));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbPc", sb_pc));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbNo", (string)dr["sbxh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("bgdNo", (string)dr["ckbgdh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("dlckzmNo", (string)dr["dlckhwzmhm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("invNo", (string)dr["ckfph"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("xseBz", (string)dr["cjhbzmDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("xseJe", (string)dr["cjzj"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("xseZrmb", (string)dr["ckxsermb"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshDate", (string)dr["ckshrq"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshShpzNo", (string)dr["pzhm2"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshCkshhbzmDm", (string)dr["ckshhbzmDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshSumAmt", (string)dr["yshqkpzzje"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshAmt", (string)dr["ckshje"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshZrmbAmt", (string)dr["ckshjermb"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshFhr", (string)dr["fhr"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshFhgjdq", (string)dr["fhgjdq"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshFjksfhYy", (string)dr["fjksfhYy"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshZrmbAmt", (string)dr["stshqkzrmbje"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshEndDate", (string)dr["stshqkhtydqbshzzrq"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshHtNo", (string)dr["stshqkckhth"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshYycode", (string)dr["stshqkyy"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshYy", (string)dr["stshqkyyjtsm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshJzclType", (string)dr["stshqkjzclzl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("note", (string)dr["bz"]));
				submit.Method = "POST";
				submit.ContentType = "application/x-www-form-urlencoded";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ActionPageString = TssbDefaultUrl + "txrnjswebserver/gg/jk/cp/sbsjgl/tmssbShqkAddorUpdate.do?&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]).IndexOf("成功") < 0) throw new System.Exception("出口货物收汇情况表数据上传失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
				System.Threading.Thread.Sleep(6000);
			}
		}

		/// <summary>
		/// 上传特殊贸易申报数据
		/// </summary>
		/// <param name="sb_ym">申报月份</param>
		/// <param name="sb_pc">申报批次</param>
		/// <param name="data">申报数据集(Tables["MtsTsjh"],Tables["MtsTssb"])</param>
		/// <returns>业务号</returns>
		public string UploadMtsTssb(string sb_ym, string sb_pc, System.Data.DataSet data)
		{
			// Uploads one trade batch. It enters the trade subsystem, recreates the batch's
			// business number, and uploads the export rows followed by the purchase rows. Both
			// tables must exist and contain rows.
			LoginCktsIndexPage(QylxEnum.trade);
			System.Data.DataTable mts_tsjh = null, mts_tssb = null;
			mts_tsjh = data.Tables["MtsTsjh"];
			mts_tssb = data.Tables["MtsTssb"];
			if (mts_tsjh == null || mts_tsjh.Rows.Count == 0) throw new System.Exception("进货明细表为空！");
			if (mts_tssb == null || mts_tssb.Rows.Count == 0) throw new System.Exception("出口明细表为空！");

			// A copy is extended, so the caller's MtsTsjh table is left unchanged.
			mts_tsjh = mts_tsjh.Copy();
			mts_tsjh.Columns.Add("ckbgdh", typeof(string));
			mts_tsjh.Columns.Add("dlzmh", typeof(string));
			foreach (System.Data.DataRow dr in mts_tsjh.Rows)
			{
				// Each purchase row takes the declaration and proof numbers from the first export
				// row with the same glh; a purchase row without a match aborts before any upload.
				System.Data.DataRow[] drs = mts_tssb.Select($"glh='{(string)dr["glh"]}'");
				if (drs.Length == 0) throw new System.Exception($"出口明细表关联号未找到（关联号：{(string)dr["glh"]}）！");
				dr["ckbgdh"] = drs[0]["ckbgdh"];
				dr["dlzmh"] = drs[0]["dlzmh"];
			}
			// Any existing number for this period and batch is deleted, and after half a second it
			// is created again under the same value. The number built here is the one returned and
			// used for both uploads.
			string ywh = MakeYwh(sb_ym, sb_pc);
			DeleteYwh(ywh);
			System.Threading.Thread.Sleep(500);
			CreateYwh(ywh);
			UploadTssb(ywh, mts_tssb);
			UploadTsjhb(ywh, mts_tsjh);
			return ywh;
		}
		
		/// <summary>
		/// 获取进料加工手册计划分配率
		/// </summary>
		/// <param name="hgdjc_no">进料加工手册号</param>
		/// <param name="lj_date">联检日期</param>
		/// <returns>计划分配率</returns>
		public string GetJhfpl(string hgdjc_no, System.DateTime lj_date)
		{
			// Looks up the planned allocation rate of a processing manual for a given date,
			// failing only when msgKey is 'false'.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("hgdjcNo", hgdjc_no));
			submit.Parameters.Add(new Belsadex.Common.Parameter("ljDate", lj_date.ToString("yyyy-MM-dd")));
			submit.Method = "POST";
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/jljg/fplsjCxByHgdjcNo.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("获取进料加工手册计划分配率失败！");
			return Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["jhfpl"]);
		}

		#region 删除自检数据

		/// <summary>
		/// 删除免抵退审核疑点
		/// </summary>
		/// <param name="sb_ym">申报月份</param>
		private void DeleteShyd(string sb_ym)
		{
			// Clears review doubts for one period: the dljkzm check runs first and must not answer
			// 'false', then the doubts are deleted.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sqlName", "dljkzm"));
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Method = "POST";
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtgn/checkScYsbMx.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("自检疑点数据删除失败！");

			submit.Parameters.Clear();
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Method = "POST";
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtmk/ycsbsjcx/sbsjcxshydfkDelete.do";
			responseString = submit.Submit();
		}

		/// <summary>
		/// 删除预审出口申报明细
		/// </summary>
		private void DeleteHwck(string sb_ym)
		{
			// Reads every export goods row of one period, 50 per page, then deletes them in
			// batches.
			System.Data.DataTable check_table = new System.Data.DataTable();
			check_table.Columns.Add("sbid", typeof(string));
			check_table.Columns.Add("sb_ym", typeof(string));
			check_table.Columns.Add("bgd_no", typeof(string));
			check_table.TableName = "data";
			check_table.AcceptChanges();

			Newtonsoft.Json.Linq.JObject jobj, where;
			Newtonsoft.Json.Linq.JArray rows;
			string responseString = "";
			int page = 1;
			int rowCount = 0;
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			where = new Newtonsoft.Json.Linq.JObject();
			where["bgdNo"] = "";
			where["sbYm"] = sb_ym;
			where["invNo"] = "";
			where["cmcode"] = "";
			where["hgdjcNo"] = "";
			where["sbNoBg"] = "";
			where["sbNoEnd"] = "";
			where["zssl"] = "";
			where["tsl"] = "";
			where["ywlxcode"] = "";
			do
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("where", where.ToString(Newtonsoft.Json.Formatting.None)));
				submit.Parameters.Add(new Belsadex.Common.Parameter("page", page.ToString()));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "50"));
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/hw/ckhwLbCx.do?&token=undefined";
                      responseString = submit.Submit();
				// An empty body aborts the deletion before anything has been removed.
				if (responseString == "") throw new System.Exception("出口货物明细申报数据读取失败！");
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				rowCount = Newtonsoft.Json.Linq.Extensions.Value<int>(jobj["total"]);
				rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dr = check_table.NewRow();
					dr["sbid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbId"]);
					dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
					dr["bgd_no"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["bgdNo"]);
					check_table.Rows.Add(dr);
				}
				page++;
			} while (check_table.Rows.Count < rowCount);

			string sbIds = "";
			int j = 1;
			foreach (System.Data.DataRow dr in check_table.Rows)
			{
				// Each entry is sbid_bgdno_ followed by ' ,'. j is 1 for the first row and is
				// reset to 1 and then incremented after each send. The first batch therefore holds
				// 10 entries and later batches 9, with the last row always sending the remainder.
				sbIds += (string)dr["sbid"] + "_" + (string)dr["bgd_no"] + "_ ,";
				if (j == 10 || check_table.Rows.IndexOf(dr) == check_table.Rows.Count - 1)
				{
					submit.Parameters.Clear();
					submit.Parameters.Add(new Belsadex.Common.Parameter("mxsblrs", sbIds));
					submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/hw/ckhwLbDel.do";
					responseString = submit.Submit();
					jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
					if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("出口货物明细申报数据删除失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
					sbIds = "";
					j = 1;
				}
				j++;
			}
		}

		/// <summary>
		/// 上传预审出口申报明细
		/// </summary>
		/// <param name="sb_ym">申报月份</param>
		/// <param name="data">数据集合</param>
		private void UploadHwck(string sb_ym, System.Data.DataTable data)
		{
			// Uploads export goods rows for one period. The upload page is opened first, a HWCK
			// check runs, and then each row is posted with a 1-second pause.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			submit.Parameters.Clear();
			submit.AllowAutoRedirect = false;
			submit.ContentType = "text/HTML";
			submit.Method = "GET";
			// The upload page is requested once before the check, with redirects off.
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/static/pages/txrpjs/tssb/sjcj/ckhwmx/schwmx_main.html?ngBasePath=https%3A%2F%2Fswapp.singlewindow.cn%3A443%2Ftxrpjswebserver%2F";
			responseString = submit.Submit();

			submit.Parameters.Clear();
			// The HWCK check must not answer 'false', otherwise no row is uploaded.
			submit.Parameters.Add(new Belsadex.Common.Parameter("sqlName", "HWCK"));
			submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
			submit.Method = "POST";
			submit.ContentType = "application/x-www-form-urlencoded";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtgn/checkScYsbMx.do";
			responseString = submit.Submit();
			jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
			if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) == "false") throw new System.Exception("出口货物明细表数据上传失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));

			foreach (System.Data.DataRow dr in data.Rows)
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbId", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("isJbs", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbNo", (string)dr["sbxh"]));
				// Rows without a manual number send the three processing-trade fields empty; rows
				// with one send the adjusted rate and the two amounts.
				if ((string)dr["jljgszch"] == "")
				{
					submit.Parameters.Add(new Belsadex.Common.Parameter("jhfpl", ""));
					submit.Parameters.Add(new Belsadex.Common.Parameter("gngjycjg", ""));
					submit.Parameters.Add(new Belsadex.Common.Parameter("bsljjsjg", ""));
				}
				else
				{
					submit.Parameters.Add(new Belsadex.Common.Parameter("jhfpl", (string)dr["tzhjhfpl"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("gngjycjg", (string)dr["gngjmsycljg"]));
					submit.Parameters.Add(new Belsadex.Common.Parameter("bsljjsjg", (string)dr["jljgbsjkljzcjsjg"]));
				}
				submit.Parameters.Add(new Belsadex.Common.Parameter("bgdNo", (string)dr["ckbgdh"]));
				// ckrq1 is reformatted to yyyy-MM-dd, so it may hold a DateTime or any date string
				// that Convert.ToDateTime accepts.
				submit.Parameters.Add(new Belsadex.Common.Parameter("ljDate", Convert.ToDateTime(dr["ckrq1"]).ToString("yyyy-MM-dd")));
				submit.Parameters.Add(new Belsadex.Common.Parameter("hgdjcNo", (string)dr["jljgszch"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("dlzmNo", (string)dr["dlckhwzmhm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmcode", (string)dr["ckspDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmname", (string)dr["sbhgspmc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("invNo", (string)dr["ckfph"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("cmunit", (string)dr["hgjldwmc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("qnt", (string)dr["cksl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("bicode", (string)dr["cjhbzmDm"]));
				// The currency name is mandatory; DBNull or empty stops the upload at this row,
				// leaving earlier rows already posted.
				if(dr["cjhbzmMc"]==System.DBNull.Value||(string)dr["cjhbzmMc"]=="") throw new System.Exception("成交币别名称不能为空！");
				submit.Parameters.Add(new Belsadex.Common.Parameter("ybname", (string)dr["cjhbzmMc"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ybAmt", (string)dr["cjzj"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ybHl", (string)dr["cjhbhl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rmbAmt", (string)dr["rmblaj"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("usdHl", (string)dr["myhl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("usdAmt", (string)dr["mylaj"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("zssl", (string)dr["zssl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("tsl", (string)dr["tsl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("bdmzhdkse", (string)dr["mdtsbdmzhdkse"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("mdtse", (string)dr["mdtse"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("htNo",  (string)dr["ckhth"]));
				if ((string)dr["cktmsywlxdmjh"] != "")
				{
					string[] ywlx = (dr["cktmsywlxdmjh"] as string).Split(new char[] { ',' });
					foreach (string s in ywlx)
					{
						submit.Parameters.Add(new Belsadex.Common.Parameter("ywlxcode", s));
					}
				}
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywlx", (string)dr["cktmsywlxmcjh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("gnqyfsDm", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("hgzsrzqylxDm",""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("mdtsYm",""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbFlag",""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("shFlag",""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("zhFlag",""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("byFlag",""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("note",""));
				submit.Method = "POST";
				// Unlike the other uploads, this one is sent as multipart/form-data.
				submit.ContentType = "multipart/form-data";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/sc/hw/ckhwBdUpdate.do?&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]).IndexOf("成功") < 0) throw new System.Exception("出口货物明细表数据上传失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
				System.Threading.Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// 删除预审出口收汇情况表
		/// </summary>
		/// <param name="sb_ym">申报月份</param>
		private void DeleteMdtCksh(string sb_ym)
		{
			// Reads every receipt row of type mdtsb for one period, 50 per page, then deletes them
			// in groups of five as DeleteMtsCksh does.
			System.Data.DataTable check_table = new System.Data.DataTable();
			check_table.Columns.Add("sbid", typeof(string));
			check_table.Columns.Add("sb_ym", typeof(string));
			check_table.Columns.Add("sb_pc", typeof(string));
			check_table.Columns.Add("json", typeof(string));
			check_table.TableName = "data";
			check_table.AcceptChanges();

			Newtonsoft.Json.Linq.JObject jobj, json, where;
			Newtonsoft.Json.Linq.JArray rows;
			string responseString = "";
			int page = 1;
			int rowCount = 0;
			submit.Method = "POST";
			submit.Encoding = System.Text.Encoding.UTF8;
			submit.ContentType = "application/x-www-form-urlencoded";
			where = new Newtonsoft.Json.Linq.JObject();
			where["sbYm"] = sb_ym;
			where["bgdNo"] = "";
			where["invNo"] = "";
			where["yshShpzNo"] = "";

			do
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("where", where.ToString(Newtonsoft.Json.Formatting.None)));
				submit.Parameters.Add(new Belsadex.Common.Parameter("page", page.ToString()));
				submit.Parameters.Add(new Belsadex.Common.Parameter("rows", "50"));
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtmk/cpSbsjglCkShqkCxList.do?ywtype=mdtsb&token=undefined";
				responseString = submit.Submit();
				// An empty body aborts the deletion before anything has been removed.
				if (responseString == "") throw new System.Exception("出口货物收汇情况表读取失败！");
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				rowCount = Newtonsoft.Json.Linq.Extensions.Value<int>(jobj["total"]);
				rows = (Newtonsoft.Json.Linq.JArray)jobj["rows"];
				for (int i = 0; i < rows.Count; i++)
				{
					System.Data.DataRow dr = check_table.NewRow();
					dr["sbid"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbId"]);
					dr["sb_ym"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbYm"]);
					dr["sb_pc"] = Newtonsoft.Json.Linq.Extensions.Value<string>(rows[i]["sbPc"]);
					dr["json"] = rows[i].ToString(Newtonsoft.Json.Formatting.None);
					check_table.Rows.Add(dr);
				}
				page++;
			} while (check_table.Rows.Count < rowCount);

			Newtonsoft.Json.Linq.JArray sbIds = new Newtonsoft.Json.Linq.JArray();
			foreach (System.Data.DataRow dr in check_table.Rows)
			{
				json = Newtonsoft.Json.Linq.JObject.Parse((string)dr["json"]);
				sbIds.Add(json);
				// Groups of five are sent, with the last row flushing the remainder; every group
				// must answer 'deleteSuccess'.
				if (sbIds.Count % 5 == 0 || check_table.Rows.IndexOf(dr)== check_table.Rows.Count - 1)
				{
					submit.Parameters.Clear();
					submit.Parameters.Add(new Belsadex.Common.Parameter("sbIds", sbIds.ToString(Newtonsoft.Json.Formatting.None)));
					submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtmk/cpSbsjCkShqkDel.do";
					responseString = submit.Submit(); 
					jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
					if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgKey"]) != "deleteSuccess") throw new System.Exception("出口货物收汇情况表数据删除失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
					sbIds = new Newtonsoft.Json.Linq.JArray();
				}
			}
		}
		
		/// <summary>
		/// 上传免抵退申报出口收汇情况表数据
		/// </summary>
		/// <param name="sb_ym">对应申报月份</param>
		/// <param name="data">数据列表</param>
		public void UploadMdtCKsh(string sb_ym, System.Data.DataTable data)
		{
			// Posts each receipt row for the period separately as type mdtsb, waiting 6 seconds
			// after each one. Each msgInfo must contain 成功.
			Newtonsoft.Json.Linq.JObject jobj;
			string responseString = "";
			foreach (System.Data.DataRow dr in data.Rows)
			{
				submit.Parameters.Clear();
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbId", ""));
				submit.Parameters.Add(new Belsadex.Common.Parameter("ywtype", @"mdtsb"));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbYm", sb_ym));
				submit.Parameters.Add(new Belsadex.Common.Parameter("sbNo", (string)dr["sbxh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("bgdNo", (string)dr["ckbgdh"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("dlckzmNo", (string)dr["dlckhwzmhm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("invNo", (string)dr["ckfph"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("xseBz", (string)dr["cjhbzmDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("xseJe", (string)dr["cjzj"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("xseZrmb", (string)dr["ckxsermb"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshDate", (string)dr["ckshrq"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshShpzNo", (string)dr["pzhm2"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshCkshhbzmDm", (string)dr["ckshhbzmDm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshSumAmt", (string)dr["yshqkpzzje"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshAmt", (string)dr["ckshje"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshZrmbAmt", (string)dr["ckshjermb"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshFhr", (string)dr["fhr"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshFhgjdq", (string)dr["fhgjdq"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("yshFjksfhYy", (string)dr["fjksfhYy"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshZrmbAmt", (string)dr["stshqkzrmbje"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshEndDate", (string)dr["stshqkhtydqbshzzrq"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshHtNo", (string)dr["stshqkckhth"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshYycode", (string)dr["stshqkyy"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshYy", (string)dr["stshqkyyjtsm"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("stshJzclType", (string)dr["stshqkjzclzl"]));
				submit.Parameters.Add(new Belsadex.Common.Parameter("note", (string)dr["bz"]));
				submit.Method = "POST";
				submit.ContentType = "application/x-www-form-urlencoded";
				submit.Encoding = System.Text.Encoding.UTF8;
				submit.ActionPageString = TssbDefaultUrl + "txrpjswebserver/gg/jk/gtmk/tmssbShqkAddorUpdate.do?&token=undefined";
				responseString = submit.Submit();
				jobj = Newtonsoft.Json.Linq.JObject.Parse(responseString);
				if (Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]).IndexOf("成功") < 0) throw new System.Exception("收汇明细表数据上传失败：" + Newtonsoft.Json.Linq.Extensions.Value<string>(jobj["msgInfo"]));
				System.Threading.Thread.Sleep(6000);
			}
		}
		
		/// <summary>
		/// 上传免抵退申报数据
		/// </summary>
		/// <param name="sb_ym">对应申报月份</param>
		/// <param name="data">申报数据集(Tables["MdtCksh"],Tables["MdtTssb"])</param>
		public void UploadMdtTssb(string sb_ym, System.Data.DataSet data)
		{
			// Enters the production subsystem, then uploads goods rows and then receipt rows. Each
			// table is optional and is skipped when missing, and an empty table posts nothing.
			LoginCktsIndexPage(QylxEnum.production);
			if (data.Tables["MdtTssb"]!=null) UploadHwck(sb_ym, data.Tables["MdtTssb"]);
			if (data.Tables["MdtCksh"]!=null) UploadMdtCKsh(sb_ym, data.Tables["MdtCksh"]);
		}
		#endregion
		#endregion

        /// <summary>
        /// 获取互联网+申报报关单列表
        /// </summary>
        public DataTable GetHwsbBgdList(DateTime start_lj_date, DateTime end_lj_date)
        {
            // Same weekly windows and 50-row paging as the three-argument overload, with tableFlag
            // fixed at 1. The requests go to a different host under a swProxy path instead of
            // HwsbDefaultUrl.
            DataTable dt = new DataTable();
            dt.Columns.Add("entryId", typeof(string));
            dt.Columns.Add("cusCiqNo", typeof(string));
            dt.Columns.Add("dDate", typeof(DateTime));
            dt.Columns.Add("iEDate", typeof(DateTime));
            dt.Columns.Add("billNo", typeof(string));
            dt.TableName = "data";
            dt.AcceptChanges();

            DateTime tpi_datetime;
            JObject querydata, responseData;
            string result = "";

            string unencryptString_query = "";

            DateTime week_start_datetime = start_lj_date;
            do
            {
                if (week_start_datetime.AddDays(6).CompareTo(end_lj_date) > 0) tpi_datetime = end_lj_date; else tpi_datetime = week_start_datetime.AddDays(6);
                int tpi_rows = 50;
                int tpi_rows_off = 0;
                int tpi_rows_total = 0;
                int rows_num = 0;

                querydata = new JObject();
                querydata.Add("cusCiqNoHidden", "");
                querydata.Add("dclTrnRelFlagHidden", "");
                querydata.Add("transPreNoHidden", "");
                querydata.Add("cusOrgCode", "");
                querydata.Add("dclTrnRelFlag", "0");
                querydata.Add("cusDecStatus", "");
                querydata.Add("etpsCategory", "C");
                querydata.Add("cusIEFlag", "E");
                querydata.Add("entryId", "");
                querydata.Add("cusCiqNo", "");
                querydata.Add("cnsnTradeCode", "");
                querydata.Add("billNo", "");
                querydata.Add("isBillNoExactQuery", "0");
                querydata.Add("customMaster", "");
                querydata.Add("tableFlag", "1");
                querydata.Add("updateTime", week_start_datetime.ToString("yyyy-MM-dd"));
                querydata.Add("updateTimeEnd", tpi_datetime.ToString("yyyy-MM-dd"));
                querydata.Add("queryPage", "cusBasicQuery");
                querydata.Add("operType", "0");

                // Encoded three times, as in the other declaration queries.
                unencryptString_query = HttpUtility.UrlEncode(HttpUtility.UrlEncode(HttpUtility.UrlEncode((querydata).ToString(Formatting.None))));

                do
                {
                    submit.Parameters.Clear();
                    submit.Method = "GET";
                    submit.ContentType = "application/json";
                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/merge/cusQuery?limit=" + tpi_rows + "&offset=" + tpi_rows_off + "&stName=updateTime&stOrder=desc&decStatusInfo=" + unencryptString_query + "&_=" + GetCallBackCode();
                    result = submit.Submit();
                    responseData = JObject.Parse(result);
                    tpi_rows_total = int.Parse((responseData["total"]).Value<string>());
                    JArray resDataQuyList = (JArray)responseData["rows"];

                    for (int iI = 0; iI < resDataQuyList.Count; iI++)
                    {
                        DataRow tpi_datarow = dt.NewRow();
                        tpi_datarow["entryId"] = resDataQuyList[iI]["entryId"].Value<string>();
                        tpi_datarow["cusCiqNo"] = resDataQuyList[iI]["cusCiqNo"].Value<string>();
                        // dDate must parse; a bad iEDate falls back to dDate, as in the other
                        // overload.
                        tpi_datarow["dDate"] = Convert.ToDateTime(resDataQuyList[iI]["dDate"].Value<string>());
                        try
                        {
                            tpi_datarow["iEDate"] = Convert.ToDateTime(resDataQuyList[iI]["iEDate"].Value<string>());
                        }
                        catch
                        {
                            tpi_datarow["iEDate"] = tpi_datarow["dDate"];
                        }
                        tpi_datarow["billNo"] = resDataQuyList[iI]["billNo"].Value<string>();
                        dt.Rows.Add(tpi_datarow);
                        rows_num++;
                    }
                    // The offset advances by the rows collected in this window until they reach
                    // the reported total.
                    tpi_rows_off = rows_num;
                } while (rows_num < tpi_rows_total);

                week_start_datetime = week_start_datetime.AddDays(7);
            } while (week_start_datetime.CompareTo(end_lj_date) <= 0);

            return dt;
        }

        /// <summary>
        /// 下载报关单PDF文件
        /// </summary>
        /// <param name="bsm">编制码</param>
        public Stream DownloadDeclarationPdf(string bsm)
        {
            string result = "";
            // Resolves cusCiqNo through GetHwsbDecSeqNo, which searches HwsbDefaultUrl for
            // declarations updated today, then downloads the PDF from the swProxy host.
            result = GetHwsbDecSeqNo(bsm);
            if (result == "") throw new Exception("获取报关单PDF文件失败！");

            submit.ActionPageString = "http://sw.zjport.gov.cn/cgd/swProxy/decserver/sw/dec/printCluster/entries/ftl/1/0/0/" + result + ".pdf";
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.Encoding = Encoding.UTF8;
            return submit.ReadStreamSubmit();
        }
	}
}
