/*
 * Runs a tax filing web session: the submit helper and its cookie container carry the remote
 * site's session across HTTP calls, while localsubmit talks over HTTPS to a component on the
 * loopback port that reports its version and signs tokens. Login happens either through a fixed
 * test request sequence or through a modal browser form, whose WinINet cookies are then handed to
 * Login. ReadLoginQyxx then fills the company code, name and type, which TaskService and Qylx
 * depend on. Three WinForms timers poll for native dialogs, then close them, fill in the CA
 * password, or click through them. Static helpers read embedded resources that map filing form
 * codes to names and field lists.
 */
using System;
using Belsadex.Service;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography.X509Certificates;
using Belsadex.Common;
using System.Runtime.InteropServices;
using JalteRel.API;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Reflection;
using Microsoft.JScript.Vsa;
using Microsoft.JScript;
using System.Web;
using System.Data;
using System.Threading;

namespace Belsadex.Tssb
{

    public partial class WebTssb
    {
        /// <summary>
        /// Used for all requests to the remote site; it holds cookieContainer, so each call after
        /// login sends the session cookies gathered by earlier calls.
        /// </summary>
        private WebSubmit submit;
        /// <summary>
        /// Used for the loopback component; it keeps its own cookie container so the local calls
        /// and the remote session never mix cookies.
        /// </summary>
        private WebSubmit localsubmit;
        private CookieContainer cookieContainer;
        private CookieContainer localCookieContainer;
        private string address;
        //代理税务人员帐号
        private string userName;
        private string password;
        private string caPassword;
        private string bsyUserName;
        private string bsyPassword;
        private string agentUserName;

        /// <summary>
        /// Set from outside; ExecuteScript does nothing and EvaluateScript returns an empty string
        /// while it is null.
        /// </summary>
        private ITssbWebBrowser webBrowser;
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetGetCookieEx(
            string pchURL,
            string pchCookieName,
            StringBuilder pchCookieData,
            ref int pcchCookieData,
            int dwFlags,
            object lpReserved);
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool InternetSetCookie(
        string lpszUrlName, // address of system-defined constant denoting URL
        string lbszCookieName, // address of globally unique identifier (GUID)
        string lpszCookieData // address of data structure
        );
        /// <summary>
        /// Loopback endpoint of the local component, queried JSONP-style by ExecuteLocal and
        /// LocalComponentTest.
        /// </summary>
        string LocalUrl = "https://127.0.0.1:56788/";
        string DefaultUrl = "https://norrotor.zhejiang.chinatax.gov.cn/bjts/";
        /// <summary>
        /// Stays 未知 until ReadLoginQyxx succeeds; that method only ever assigns 小型 or 一般.
        /// </summary>
        private QylxEnum qylx = QylxEnum.未知;
        /// <summary>
        /// Only LoginTest in this code sets this flag, and only after the company type has been
        /// read.
        /// </summary>
        private bool isLogin = false;

        /// <summary>
        /// cpcode, cpname and shxy_no come from the first row returned by ReadLoginQyxx;
        /// TaskService runs nothing while cpcode is empty.
        /// </summary>
        private string cpcode = "";
        private string cpname = "";
        private string shxy_no = "";
        private string token = "";
        private string SignScript = "";
        private string SignTs = "";
        /// <summary>
        /// All three timers start disabled with a 500 ms interval; each Tick handler disables its
        /// timer first and re-enables it only if no target window was handled.
        /// </summary>
        System.Windows.Forms.Timer closeWindowTimer;
        System.Windows.Forms.Timer zssbtime;
        System.Windows.Forms.Timer cazssbtime;


        int UpperLimitNumber = 20;
        int msgIdIndex = 1;
        /// <summary>
        /// Returns a table named "data" with string columns name and title, one row per field
        /// listed for the given form code.
        /// </summary>
        public static DataTable GetSbywbMap(String sbywb_dm)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("name", typeof(System.String));
            dt.Columns.Add("title", typeof(System.String));
            dt.TableName = "data";
            dt.AcceptChanges();
            // Reads the embedded "Belsadex.Tssb.sbywbMap.txt" resource, a JSON object keyed by
            // filing form code. If the resource is missing or the code is absent, the table comes
            // back with its columns but no rows. Every array entry must carry both "name" and
            // "title", or the indexer returns null and the Value call throws.
            Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Belsadex.Tssb.sbywbMap.txt");          
            String text = "";
       
            if (stream != null)
            {
                StreamReader reader = new StreamReader(stream);
                text = reader.ReadToEnd();
                var jo = JObject.Parse(text);
                if (jo != null && jo[sbywb_dm] != null)
                {
                    JArray jarr = (JArray)jo[sbywb_dm];

                    for (int i = 0; i < jarr.Count; i++)
                    {
                        DataRow dr = dt.NewRow();
                        dr["name"] = jarr[i]["name"].Value<string>();
                        dr["title"] = jarr[i]["title"].Value<string>();
                        dt.Rows.Add(dr);
                    }   
                }
            }    
            return dt;
        }

        public static DataTable GetAllSbywb()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("sbywb_dm", typeof(System.String));
            dt.Columns.Add("sbywb_mc", typeof(System.String));
            dt.TableName = "data";
            dt.AcceptChanges();

            // The resource is plain text, one "code,name" pair per line; when the resource is
            // missing, text stays empty and the table has no rows.
            Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Belsadex.Tssb.sbywb.txt");
            DataRow dr;
            String text ="";
            if (stream != null)
            {
                StreamReader reader = new StreamReader(stream);
                text = reader.ReadToEnd();
            }
            // Splitting only on '\n' leaves any '\r' on the end of the name column. A line with no
            // comma, or with more than one, is skipped: "A,B" gives a row, while "A,B,C" gives
            // col.Length 3 and no row.
            var rows = text.Split('\n');

            foreach (var row in rows)
            {
                var col = row.Split(',');
                if (col.Length == 2)
                {
                    dr = dt.NewRow();
                    dr["sbywb_dm"] = col[0];
                    dr["sbywb_mc"] = col[1];
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        public static string GetSbywb_mc(String sbywb_dm)
        {
            DataTable dt = WebTssb.GetAllSbywb();
            // Single quotes are doubled so the code can sit inside a DataTable filter literal: for
            // example a'b becomes sbywb_dm='a''b'. A null code is turned into an empty string,
            // which matches nothing unless the resource has an empty code.
            DataRow[] rows = dt.Select("sbywb_dm='" + (sbywb_dm ?? "").Replace("'", "''") + "'");
            // Only the first match is used if the resource holds the same code twice; an unknown
            // code gives an empty string rather than null.
            if (rows.Length > 0) return (string)rows[0]["sbywb_mc"];
            return "";
        }
        /// <summary>
        /// 根据申报状态代码获取申报状态描述
        /// </summary>
        /// <param name="sbzt_dm"></param>
        /// <returns></returns>
        public static string GetSbzt_mc(String sbzt_dm) {
            // Any code not listed here, null included, maps to an empty string.
            switch (sbzt_dm) {
                case "2B":
                    return "人工接单";
                case "30":
                    return "申报成功";
                case "39":
                    return "审批结束";
                case "40":
                    return "审核退回";
                case "41":
                    return "申报异常";
                case "42":
                    return "预审通过";
                default:
                    return "";
            }
        }

        /// <summary>
        /// SendMessage does not return until the target window has processed WM_CLOSE, so the
        /// dialog has reacted before the caller moves on.
        /// </summary>
        void CloseWindow(IntPtr hwnd)
        {
            WinAPI.SendMessage(hwnd, WinAPI.Msg.WM_CLOSE, 0, 0);
        }
        /// <summary>
        /// Waits half a second and brings the parent and then the control to the front, then posts
        /// a left button down and up at a fixed client position, so the control sees a full click.
        /// </summary>
        protected void ButtonClick(IntPtr hwnd)
        {
            Thread.Sleep(500);
            IntPtr pwnd = WinAPI.GetParent(hwnd);
            if (pwnd != IntPtr.Zero)
                WinAPI.SetForegroundWindow(pwnd);
            WinAPI.SetForegroundWindow(hwnd);
            // The lParam is passed unchanged to both messages; PostMessage queues them and returns
            // at once, so the click may land after this method returns.
            WinAPI.PostMessage(hwnd, (int)WinAPI.Msg.WM_LBUTTONDOWN, 1, 0x000f000f);
            WinAPI.PostMessage(hwnd, (int)WinAPI.Msg.WM_LBUTTONUP, 1, 0x000f000f);
        }
        /// <summary>
        /// Same click as the overload above, but aimed at the given client point.
        /// </summary>
        protected void ButtonClick(IntPtr hwnd, POINT point)
        {
            Thread.Sleep(500);
            IntPtr pwnd = WinAPI.GetParent(hwnd);
            if (pwnd != IntPtr.Zero)
                WinAPI.SetForegroundWindow(pwnd);
            WinAPI.SetForegroundWindow(hwnd);
            // The lParam packs x into the low 16 bits and y into the high 16 bits. For example,
            // x=10 and y=20 give 10 + (20<<16) = 1310730.
            WinAPI.PostMessage(hwnd, (int)WinAPI.Msg.WM_LBUTTONDOWN, 1, point.x + (point.y << 16));
            WinAPI.PostMessage(hwnd, (int)WinAPI.Msg.WM_LBUTTONUP, 1, point.x + (point.y << 16));
        }
        /// <summary>
        /// 获取cookie到字符串
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        static string GetCookieString(string url)
        {
            //Determine the size of the cookie
            int datasize = 256;
            StringBuilder cookieData = new StringBuilder(datasize);
            // On the first try the buffer holds 256 characters. If that is too small, the call
            // fails and datasize is updated to the size actually required, which the retry below
            // uses.
            if (!InternetGetCookieEx(url, null, cookieData, ref datasize, 0x00002000, null))
            {
                // A negative size is treated as having no cookie data; any failure on the retry
                // also gives null, which LoginAuthorization checks for.
                if (datasize < 0)
                    return null;
                // Allocate stringbuilder large enough to hold the cookie
                cookieData = new StringBuilder(datasize);
                if (!InternetGetCookieEx(
                    url,
                    null, cookieData,
                    ref datasize,
                    0x00002000,
                    null))
                    return null;
            }
            return cookieData.ToString();
        }
        public WebTssb()
        {
            // Every credential starts as an empty string, so the getters return "" rather than
            // null until a setter assigns something else.
            address = DefaultUrl;
            caPassword = "";
            agentUserName = "";
            userName = "";
            password = "";
            bsyUserName = "";
            bsyPassword = "";
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            // Both the content type and the keep-alive header are fixed once here for every remote
            // call. Individual methods change only Method, Encoding, Parameters and
            // ActionPageString before each Submit.
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/text; charset=utf-8";
            submit.Encoding = Encoding.UTF8;
            submit.RequestHeader.Add("Connection", "Keep-Alive");
            localsubmit = new WebSubmit();
            localCookieContainer = new CookieContainer();
            localsubmit.CookieContainer = localCookieContainer;
            localsubmit.Encoding = Encoding.UTF8;
            zssbtime = new System.Windows.Forms.Timer();
            zssbtime.Interval = 500;
            zssbtime.Enabled = false;
            cazssbtime= new System.Windows.Forms.Timer();
            cazssbtime.Interval = 500;
            cazssbtime.Enabled = false;
            closeWindowTimer = new System.Windows.Forms.Timer();
            closeWindowTimer.Interval = 500;
            closeWindowTimer.Enabled = false;
            // The handlers only run while a timer is enabled; creating the timers here does not
            // start any polling.
            zssbtime.Tick += new EventHandler(zssbtime_Tick);
            cazssbtime.Tick += new EventHandler(cazssbtime_Tick);
            closeWindowTimer.Tick += new EventHandler(closeWindowTimer_Tick);
        }
        //调用执行项目的构造方法
        public WebTssb(String address, String userName, String password, String bsyUserName, String bsyPassword, String caPassword) : this()
        {
            if (address != "")
            {
                this.address = address;
                if (!this.address.EndsWith("/")) this.address += "/";
            }
            else {
                this.address = DefaultUrl;
            }
            this.caPassword = caPassword;
            this.userName = userName;
            this.password = password;
            this.bsyUserName = bsyUserName;
            this.bsyPassword = bsyPassword;
        }
        //调用查看项目的构造方法
        public WebTssb(String address, String agentUserName, String bsyUserName, String bsyPassword, String userName) : this()
        {
            if (address != "")
            {
                this.address = address;
                if (!this.address.EndsWith("/")) this.address += "/";
            }
            else {
                this.address = DefaultUrl;
            }
            this.agentUserName = agentUserName;
            this.bsyUserName = bsyUserName;
            this.bsyPassword = bsyPassword;
            this.userName = userName;

        }
        //证书登录的构造方法
        public WebTssb(String address, String caPassword) : this()
        {
            if (address != "")
            {
                this.address = address;
                if (!this.address.EndsWith("/")) this.address += "/";
            }
            else {
                this.address = DefaultUrl;
            }
            // Only the CA password is kept; the account fields stay at the empty strings set by
            // the default constructor.
            this.caPassword = caPassword;
        }
        /// <summary>
        /// 获取或设置申报服务主机地址
        /// </summary>
        public String Address
        {
            set
            {
                address = value;
                // The same slash normalisation as the constructors applies, so every request URL
                // built from Address has exactly one separator. Assigning null throws on EndsWith.
                if (!address.EndsWith("/"))address += "/";
            }
            get { return address; }
        }
        /// <summary>
        /// 获取或设置代理方登录账号
        /// </summary>
        public String AgentUserName
        {
            set { agentUserName = value; }
            get { return agentUserName; }
        }
        /// <summary>
        /// 获取或设置税务人员登录账号
        /// </summary>
        public String UserName
        {
            set { userName = value; }
            get { return userName; }
        }
        /// <summary>
        /// 获取或设置登录密码
        /// </summary>
        public String Password
        {
            set { password = value; }
            get { return password; }
        }
        /// <summary>
        /// 获取或设置报税员账号，用于网页录入审核功能
        /// </summary>
        public String BsyUserName
        {
            set { bsyUserName = value; }
            get { return bsyUserName; }
        }
        /// <summary>
        /// 获取或设置报税员密码，用于网页录入审核功能
        /// </summary>
        public String BsyPassword
        {
            set { bsyPassword = value; }
            get { return bsyPassword; }
        }
        /// <summary>
        /// 获取或设置 CA密码
        /// </summary>
        public String CAPassword
        {
            set { caPassword = value; }
            get { return caPassword; }
        }
        /// <summary>
        /// 获取企业类型，需登录后访问
        /// </summary>
        public QylxEnum Qylx
        {
            get { return qylx; }
        }
        public ITssbWebBrowser WebBrowser
        {
            set { webBrowser = value; }
            get { return webBrowser; }
        }
        public bool IsLogin
        {
            get { return isLogin; }
        }
        public string Cpcode
        {
            get { return cpcode; }
        }

        public string Cpname
        {
            get { return cpname; }
        }
        public string Token
        {
            get { return token; }
        }
        public String GetCookieHeader()
        {
            return submit.GetCookieHeader();
        }
        /// <summary>
        /// 信息任务服务
        /// </summary>
        /// <param name="methodName"></param>
        public void TaskService(string methodName)
        {
            // Nothing is scheduled until the session is marked logged in and a company code has
            // been read, so calling this before login is silently ignored.
            if (IsLogin && Cpcode != "")
            {
                TaskService task = new TaskService();
                JObject param = new JObject();
                param["Cpcode"] = Cpcode;
                param["CookieType"] = "WebTssb";//使用WebTssb登录方式，以区分手机和易生支付
                param["CookieHeader"] = GetCookieHeader();
                // Names not listed in the switch fall through without scheduling anything.
                // Matching ignores case because the name is lowered, and a null name throws here.
                switch (methodName.ToLower())
                {
                    case "all":
                        break;
                    case "tz_tsmx":
                    case "tz_tshzb":
                    case "cpcode_kz":
                    case "history_hg_wsb":
                    case "history_hg_mini":
                    case "history_zjdlzm_mini":
                        task.TaskPlan(methodName.ToLower(), param);
                        break;
                    // This task is only scheduled for 小型 companies; for other types the case
                    // matches but does nothing.
                    case "his_inv_correct_mini":
                        //增值税发票查验能力卡
                        if (Qylx == QylxEnum.小型)
                            task.TaskPlan(methodName.ToLower(), param);
                        break;

                }
                // "all" schedules the same six tasks as the individual cases, in a fixed order,
                // and then adds the seventh only for 小型 companies.
                if (methodName.ToLower() == "all")
                {
                    task.TaskPlan("tz_tsmx", param);
                    task.TaskPlan("tz_tshzb", param);
                    task.TaskPlan("cpcode_kz", param);
                    task.TaskPlan("history_hg_wsb", param);//入库任务
                    task.TaskPlan("history_hg_mini", param);
                    task.TaskPlan("history_zjdlzm_mini", param);
                    if (Qylx == QylxEnum.小型)
                        task.TaskPlan("his_inv_correct_mini", param);
                }
            }
        }
        /// <summary>
        /// 本地组件通讯测试
        /// </summary>
        /// <returns></returns>
        public void LocalComponentTest()
        {
            string wbresult = "";

            // Function number "00" only checks that the component responds; the reply must carry
            // retCode "000".
            string param = "{\"funcNo\":\"00\"}";//便捷退税
            submit.Parameters.Clear();
            
            submit.Method = "GET";
            submit.Encoding = Encoding.Default;
            // The request is sent as a JSONP-style GET: the JSON command is URL-encoded into the
            // query string, and a millisecond timestamp from GetCallBackCode makes every URL
            // different.
            submit.ActionPageString = LocalUrl + "?callback=getMessage&request=" + System.Web.HttpUtility.UrlEncode(param)+ "&_=" + GetCallBackCode();

            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.MaxAllowed);
            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindBySubjectName, "127.0.0.1", false);
            if (collection.Count > 0)
            {
                localsubmit.Certificates.Clear();
                localsubmit.Certificates.AddRange(collection);
            }
            wbresult = submit.Submit();

            // The greedy .* captures everything from the first "getMessage(" to the last ")", so a
            // parenthesis inside the JSON does not cut the payload short.
            Regex reg = new Regex("getMessage[(](?<jsonresult>.*)[)]", RegexOptions.IgnoreCase);
            Match m=reg.Match(wbresult);
            if (m.Success)
            {
                wbresult = m.Result("${jsonresult}");
                JObject jo = JObject.Parse(wbresult);
                // Any retCode other than "000" is raised with the component's own message. A reply
                // that lacks the getMessage wrapper gives the install hint below instead.
                if (jo["retCode"].Value<string>() != "000") throw new Exception(jo["retMessage"].Value<string>());
            }
            else
            {
                throw new Exception("本地组件通讯错误，请尝试安装最新版本便捷退税安全助手！");
            }

        }
        /// <summary>
        /// 本地或远程调用com方法
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        JObject Execute(string param)
        {
            JObject jo;
            // The COM class is created by CLSID and called late-bound through reflection. If the
            // class is not registered, t is null and the GetMethod call throws.
            Type t  = Type.GetTypeFromCLSID(new Guid("8AA0D29A-C878-4865-B9D4-D42C3424BBC3"));
            MethodInfo mi =t.GetMethod("Execute");
            object classInstance = Activator.CreateInstance(t);
            string wbresult = mi.Invoke(classInstance, new object[] { param }) as string;
            jo =JObject.Parse(wbresult);
            // Success is again only retCode "000"; any other code is raised with an "Execute:"
            // prefix on the component's message.
            if (((jo["retCode"] as JValue).Value).ToString() != "000") throw new Exception("Execute:" + ((jo["retMessage"] as JValue).Value).ToString());
            return jo;
        }
        JObject ExecuteLocal(string param)
        {
            localsubmit.Parameters.Clear();
            
            localsubmit.Method = "GET";
            // The local component's reply is decoded as GB2312, while the remote site uses UTF-8.
            localsubmit.Encoding = Encoding.GetEncoding("GB2312");
            localsubmit.ActionPageString = LocalUrl + "?callback=getMessage&request=" + System.Web.HttpUtility.UrlEncode(param) + "&_=" + GetCallBackCode();

            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            store.Open(OpenFlags.MaxAllowed);
            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindBySubjectName, "127.0.0.1", false);
            if (collection.Count > 0)
            {
                localsubmit.Certificates.Clear();
                localsubmit.Certificates.AddRange(collection);
            }
            string wbresult = localsubmit.Submit();

            Regex reg = new Regex("getMessage[(](?<jsonresult>.*)[)]", RegexOptions.IgnoreCase);
            Match m = reg.Match(wbresult);
            if (m.Success)
            {
                wbresult = m.Result("${jsonresult}");
                JObject jo = JObject.Parse(wbresult);

                // A missing retCode or retMessage makes the as-cast give null, which then throws a
                // NullReferenceException instead of one of the messages below.
                if (((jo["retCode"] as JValue).Value).ToString() != "000")
                {
                    // Code "601", or the message 未知错误 itself, is turned into a plain 未知错误
                    // exception; other failures keep the component's message with an
                    // "ExecuteLocal:" prefix.
                    if (((jo["retCode"] as JValue).Value).ToString() == "601" || ((jo["retMessage"] as JValue).Value).ToString() == "未知错误")
                        throw new Exception("未知错误");
                    else
                        throw new Exception("ExecuteLocal:" + ((jo["retMessage"] as JValue).Value).ToString());
                }
                else
                    return jo;
            }
            else
            {
                throw new Exception("本地组件通讯错误，请尝试安装最新版本便捷退税安全助手！");
            }
        }
        /// <summary>
        /// 执行javascript的方法
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        void ExecuteScript(string url, string param)
        {
            // The call is fire-and-forget: the jQuery callback is empty, so no result comes back
            // to the caller.
            if (WebBrowser != null)
            {
                string script = "";
                script += string.Format("$.ajaxPost('{0}','{1}',function(data) {{}}, null, false);", url, param);

                WebBrowser.ExecuteScript(this, script);

            }

        }
        /// <summary>
        /// 执行javascript的功能，并将结果放入页面的textarea标签中，以获取返回数据
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        string EvaluateScript(string url, string param)
        {
            string result = "";
            if (WebBrowser != null)
            {
                // A hidden textarea named PostResult is created once per page and reused. Clearing
                // its value before each request lets the polling loop below tell "no reply yet"
                // apart from a reply.
                string script = @"
var result=document.getElementById('PostResult');
if(result == null){
result=document.createElement('textarea');
result.id = 'PostResult';
result.rows='4';
result.cols='50';
result.style='display:none;height:100%;width:900px;';
document.body.appendChild(result);}result.value = '';";
                // url and param are placed inside single-quoted JavaScript strings without
                // escaping, so neither may contain a single quote or a backslash sequence.
                script += string.Format("$.ajaxPost('{0}','{1}',function(data) {{document.getElementById('PostResult').value=JSON.stringify(data);}}, null, false);", url, param);

                WebBrowser.ExecuteScript(this, script);
                int i = 0;
                // The loop polls once a second for at most 60 tries, so after about a minute
                // without a reply the method returns an empty string.
                while ((i < 60) && (result == ""))
                {
                    Thread.Sleep(1000);

                    result = (string)WebBrowser.EvaluateScript(this, "document.getElementById('PostResult').value;");
                    i++;
                }
                return result;
            }
            else
                return "";
        }


        private string GetCallBackCode()
        {
            string scriptstring;
            // The JScript engine returns the current time in milliseconds since the epoch as a
            // number, which is then turned into the string used as the _ query value.
            scriptstring="(new Date).getTime();";
            VsaEngine engine = VsaEngine.CreateEngine();
            string result = System.Convert.ToString(Eval.JScriptEvaluate(scriptstring, engine));
            return result;
        }
        private void closeWindowTimer_Tick(object sender, EventArgs e)
        {
            // The handler disables the timer first, so a slow tick cannot re-enter while it is
            // still running.
            closeWindowTimer.Enabled = false;
            try
            {
                IntPtr[] hwnds;
                IntPtr hwnd;
                hwnds = WinAPI.FindWindow(IntPtr.Zero, "#32770", "文件下载");
                foreach (var item in hwnds)
                {
                    hwnd = item;
                    CloseWindow(hwnd);
                }
                // Once at least one download dialog has been closed the timer stays off;
                // exceptions and empty searches fall through and re-arm it.
                if (hwnds.Length > 0)return;
            }
            catch
            {
            }
            closeWindowTimer.Enabled = true;
        }
        private void cazssbtime_Tick(object sender, EventArgs e)
        {
            // The handler looks for two kinds of PIN prompt in turn. It fills only the first
            // window it finds and then stops polling, leaving the timer disabled.
            cazssbtime.Enabled = false;
            try
            {
                IntPtr[] hwnds;
                IntPtr hwnd;
                hwnds = WinAPI.FindWindow(IntPtr.Zero, "#32770", "USBKey用户密码");
                foreach (var item in hwnds)
                {
                    hwnd = item;
                    // If the dialog has no Edit child, subhwnds[0] throws; the catch below
                    // swallows that and re-arms the timer to try again on the next tick.
                    IntPtr[] subhwnds = WinAPI.FindChildWindow(hwnd, "Edit", null);
                    WinAPI.SendMessage(subhwnds[0], WinAPI.Msg.WM_SETTEXT, 0, CAPassword);
                    IntPtr[] subhwnds1 = WinAPI.FindChildWindow(hwnd, "Button", "确  定");
                    // The two-second wait sits between typing the password and clicking the
                    // confirm button.
                    Thread.Sleep(2000);
                    this.ButtonClick(subhwnds1[0]);
                    // Returning here skips the re-enable at the bottom, so this timer fills in the
                    // password only once per activation.
                    return;
                }
                // This is the second prompt style; it is checked only when no USB key dialog was
                // found on this tick.
                hwnds = WinAPI.FindWindow(IntPtr.Zero, "TfrmInputPin", "输入税控设备密码");
                foreach (var item in hwnds)
                {
                    hwnd = item;
                    IntPtr[] subhwnds = WinAPI.FindChildWindow(hwnd, "TEdit", null);
                    WinAPI.SendMessage(subhwnds[0], WinAPI.Msg.WM_SETTEXT, 0, CAPassword);
                    IntPtr[] subhwnds1 = WinAPI.FindChildWindow(hwnd, "TcxButton", "确定");
                    Thread.Sleep(2000);
                    this.ButtonClick(subhwnds1[0]);
                    return;
                }
            
            }
            catch
            {
            }
            cazssbtime.Enabled = true;
        }
        private void zssbtime_Tick(object sender, EventArgs e)
        {
            zssbtime.Enabled = false;
            try
            {
                IntPtr[] hwnds;
                IntPtr hwnd;
                // Unlike the PIN handler, this one walks every matching print window before it
                // stops the timer.
                hwnds = WinAPI.FindWindow(IntPtr.Zero, "TfrmPDFPrinter", "打印报表");
                foreach (var item in hwnds)
                {
                    hwnd = item;
                    // SW_HIDE (0) keeps the report window out of sight while its button is
                    // pressed.
                    WinAPI.ShowWindow(hwnd,0);
                    IntPtr[] subhwnds = WinAPI.FindChildWindow(hwnd, "TNxGlyphButton", null);
                    Thread.Sleep(5000);
                    // The second glyph button, index 1, is clicked. A window with fewer than two
                    // such buttons throws, and the timer is then re-armed.
                    this.ButtonClick(subhwnds[1]);
                }
                if (hwnds.Length > 0) return;

            }
            catch
            {
            }
            zssbtime.Enabled = true;

        }

        public string GetVersion(string token, string bizKey, string random)
        {
            JObject jo=new JObject();
            jo["funcNo"]="80";
            jo["funcName"]="getversion";
            jo["nsrsbh"]=bizKey;
            jo["token"]=token;
            jo["bizKey"]=bizKey;
            jo["random"]=random;
            // The CA password is sent to the local component as the pin alongside the token and
            // random values; bizKey fills both nsrsbh and bizKey.
            jo["pin"]=CAPassword;
            jo["type"]="1";
            string param = jo.ToString() ;//ExecuteLocal-必须本地调用
            JObject jores=ExecuteLocal(param);
            // ExecuteLocal has already thrown on any retCode other than "000", so only a
            // successful reply reaches this read of "version".
            return jores["version"].Value<string>();
        }

        public string GetTokenSign(string token, string bizKey, string random,string clientVer)
        {
            JObject jo = new JObject();
            jo["funcNo"] = "54";
            jo["funcName"] = "makeTokenSign";
            jo["token"] = token;
            jo["nsrsbh"] = bizKey;
            jo["random"] = random;
            jo["clientVer"] = clientVer;
            jo["pin"] = CAPassword;
            string param = jo.ToString();
            // This request carries clientVer, which GetVersion can supply. The signature comes
            // back in the "sign" field of a successful reply.
            JObject jores = ExecuteLocal(param);
            return jores["sign"].Value<string>();
        }
        public void GetNsrxx(out string nsrmc,out string nsrsbh)
        {
            // Each of these helpers builds a fresh instance from the current CAPassword, so a
            // password change takes effect on the next call.
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            crypt.GetNsrxx(out nsrmc, out nsrsbh);
        }
        public string GetClientHello()
        {
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            return crypt.GetClientHello();
        }
        public string GetClientAuth(string serverHello)
        {
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            return crypt.GetClientAuth(serverHello);
        }
        void ReadLoginQyxx()
        {
            string wbresult = "";
            SignTs = this.GetSignTs();
            submit.Parameters.Clear();
            // One POST asks for two services in a single batch; the values read below come only
            // from the first row of svc_10307.
            submit.Parameters.Add(new Parameter("", "{\"svc_10307\":[{}],\"svc_10332\":[{}]}"));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "core/fnService.srv?fn=10535";
            wbresult = submit.Submit();
            JObject jo = JObject.Parse(wbresult);
            // A failed reply stops here, before cpcode or qylx are touched, so earlier values are
            // left unchanged.
            if (jo["retcode"].Value<string>() != "000") throw new Exception(jo["retmsg"].Value<string>());
            cpcode = jo["data"]["svc_10307"][0]["rows"][0]["gs_dj_cktmsdab_qyhgdm"].Value<string>();
            cpname = jo["data"]["svc_10307"][0]["rows"][0]["gs_dj_cktmsdab_nsrmc"].Value<string>();
            shxy_no = jo["data"]["svc_10307"][0]["rows"][0]["gs_dj_cktmsdab_shxyno"].Value<string>();
            // Type code "21" or "3" gives 小型; every other value, a missing one included, gives 一般.
            if (jo["data"]["svc_10307"][0]["rows"][0]["gs_dj_cktmsdab_qylx_dm"].Value<string>() == "21" ||
                jo["data"]["svc_10307"][0]["rows"][0]["gs_dj_cktmsdab_qylx_dm"].Value<string>() == "3") //2020.01.20增加土地二手增值税
                this.qylx = QylxEnum.小型;
            else
                this.qylx = QylxEnum.一般;
        }
        public void LoginAuthorization()
        {


            string bizKey = "";
            string nsrmc = "";
            // Reading the taxpayer information first means a wrong CA password or a missing key
            // throws before the browser form opens.
            GetNsrxx(out nsrmc, out bizKey);


            WebTssbBrowseForm f = new WebTssbBrowseForm(this.Address,this.CAPassword);
            // ShowDialog blocks until the user closes the form, so the cookies read next are
            // whatever the form's session left in the WinINet store for this address.
            f.ShowDialog();
            String cookieString = WebTssb.GetCookieString(this.Address);
            // A null cookie string skips Login, and no exception is raised.
            if (cookieString != null)
            {
                Login(cookieString);
            }
        }
        /// <summary>
        /// 测试时使用的登录系统，危险操作！！！
        /// 2017.05.05
        /// </summary>
        /// <param name="nsrsbh"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public void LoginTest(string nsrsbh,string password)
        {
            // Setting Address here overwrites the configured host for every later request made by
            // this instance.
            this.Address = "http://203.0.113.10:8080/";

            submit.Method = "GET";
            submit.Encoding = Encoding.GetEncoding("GB2312");
            // The steps must run in this order: each request depends on cookies set by the one
            // before, all kept in cookieContainer.
            submit.ActionPageString = this.Address + "start?test=Y";
            string wbresult = submit.Submit();

            JObject jo;

            jo = new JObject();
            jo["loginName"] = nsrsbh;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jo.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.nlv?srv=10";
            wbresult = submit.Submit();
            JObject jo10 = JObject.Parse(wbresult);
            // The account lookup must return retcode "000" before the password is sent.
            if (jo10["retcode"].Value<string>() != "000") throw new Exception(jo10["retmsg"].Value<string>());

            jo = new JObject();
            jo["p"] = "netRefundYun";
            jo["subcode"] = "webapp";
            jo["loginName"] = nsrsbh;
            // The login body carries the fixed app name and subcode together with the caller's
            // taxpayer number and password.
            jo["userPass"] = password;

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jo.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "core/login.nlv";
            wbresult = submit.Submit();

            JObject jo2 = JObject.Parse(wbresult);
            if (jo2["retcode"].Value<string>() != "000") throw new Exception(jo2["retmsg"].Value<string>());

            //获取页面cookie信息
            submit.Method = "GET";
            submit.Encoding = Encoding.GetEncoding("GB2312");
            // This GET to the main page follows a successful login; its response is not read.
            submit.ActionPageString = this.Address + "core/mainPage.page";
            wbresult = submit.Submit();

            // ReadLoginQyxx throws on failure and otherwise always sets 一般 or 小型, so a call that
            // returns normally leaves isLogin true.
            ReadLoginQyxx();
            switch (qylx)
            {
                case QylxEnum.一般:
                case QylxEnum.小型:
                    isLogin = true;
                    break;
                default:
                    isLogin = false;
                    throw new Exception("未知企业类型或登录不成功！");

            }

        }
    }
}
