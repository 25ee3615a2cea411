using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Belsadex.Common;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 电子税务局统一身份认证(TPass)：办税人员账号登录，取得授权码后单点登录电子税务局
    /// </summary>
    public class ChinaTaxAuthentication
    {
        private WebSubmit submit;
        private CookieContainer cookieContainer;
        private string code = "";
        private string ticket = "";

        public ChinaTaxAuthentication()
        {
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
        }

        /// <summary>
        /// 认证服务地址
        /// </summary>
        public string Address { get; set; } = "";
        /// <summary>
        /// 电子税务局的客户端ID
        /// </summary>
        public string App_Client_Id { get; set; } = "";
        /// <summary>
        /// 认证通过后回调的电子税务局地址
        /// </summary>
        public string Redirect { get; set; } = "";
        public string AgentUserName { get; set; } = "";
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string Nsrsbh { get; set; } = "";
        public string BsyUserName { get; set; } = "";
        public string BsyPassword { get; set; } = "";
        /// <summary>
        /// 是否新版电子税务局试点企业
        /// </summary>
        public bool NewNorroTorFlag { get; private set; }

        /// <summary>
        /// 单点登录后取得的电子税务局票据
        /// </summary>
        internal string Ticket
        {
            get { return ticket; }
        }

        public CookieContainer GetCookieContainer()
        {
            return cookieContainer;
        }

        /// <summary>
        /// 账号密码登录，取得授权码
        /// </summary>
        public void Login()
        {
            if (Nsrsbh == "" || BsyUserName == "" || BsyPassword == "")
                throw new Exception("未配置企业的登录信息！");
            JObject jo = new JObject();
            jo["client_id"] = App_Client_Id;
            jo["redirect_uri"] = Redirect;
            jo["response_type"] = "code";
            jo["nsrsbh"] = Nsrsbh;
            jo["account"] = BsyUserName;
            jo["password"] = BsyPassword;
            jo["agentAccount"] = AgentUserName;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jo.ToString(Newtonsoft.Json.Formatting.None)));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.AllowAutoRedirect = false;
            submit.ActionPageString = Address + "sys-api/v1.0/auth/oauth2/login";
            JObject result = JObject.Parse(submit.Submit());
            if (result["code"] == null || result["code"].Value<string>() != "1000")
                throw new Exception("电子税务局登录失败：" + (result["msg"] != null ? result["msg"].Value<string>() : ""));
            code = result["data"]["code"].Value<string>();
            NewNorroTorFlag = result["data"]["newNorroTorFlag"] != null && result["data"]["newNorroTorFlag"].Value<bool>();
        }

        /// <summary>
        /// 以授权码单点登录电子税务局，会话Cookie留在GetCookieContainer中
        /// </summary>
        public void OpenDzswj()
        {
            if (code == "") throw new Exception("未登录电子税务局！");
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = true;
            submit.ActionPageString = Redirect + (Redirect.IndexOf('?') >= 0 ? "&" : "?") + "code=" + Uri.EscapeDataString(code);
            submit.Submit();
            Uri uri = submit.GetResponseUri();
            Match match = Regex.Match(uri == null ? "" : uri.ToString(), "ticket=(?<result>[^&]*)", RegexOptions.IgnoreCase);
            if (match.Success) ticket = match.Result("${result}");
        }
    }
}
