using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Belsadex.Common;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 电子税务局登录：有证书密码时以税务UKEY证书登录，否则以办税人员账号经统一身份认证登录；
    /// 登录后 Token 为电子税务局票据。
    /// </summary>
    public class ElectronicTax
    {
        private WebSubmit submit;

        public ElectronicTax()
        {
            submit = new WebSubmit();
            submit.CookieContainer = new CookieContainer();
            submit.Encoding = Encoding.UTF8;
        }

        /// <summary>
        /// 电子税务局地址
        /// </summary>
        public string Address { get; set; } = "";
        public string AgentUserName { get; set; } = "";
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public string BsyUserName { get; set; } = "";
        public string BsyPassword { get; set; } = "";
        public string CAPassword { get; set; } = "";
        public bool NewNorroTorFlag { get; private set; }
        public string Token { get; private set; } = "";

        public void Login()
        {
            if (!Address.EndsWith("/")) Address += "/";
            if (CAPassword != "")
                LoginByCA();
            else
                LoginByTPass();
            if (!NewNorroTorFlag && Token == "") throw new Exception("电子税务局登录失败！");
        }

        /// <summary>
        /// 证书登录：客户端问候、服务端问候、客户端认证，服务端返回票据
        /// </summary>
        private void LoginByCA()
        {
            string nsrmc, nsrsbh;
            ChinaTaxCrypt crypt = new ChinaTaxCrypt(CAPassword);
            crypt.GetNsrxx(out nsrmc, out nsrsbh);

            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ActionPageString = Address + "ZkxxPayWeb/skp/serverHello.do?strClientHello=" + crypt.GetClientHello();
            JObject hello = JObject.Parse(submit.Submit());
            if (hello["resultCode"].Value<string>() != "000000")
                throw new Exception(hello["resultMsg"].Value<string>());

            JObject jo = new JObject();
            jo["nsrsbh"] = nsrsbh;
            jo["clientAuthCode"] = crypt.GetClientAuth(hello["resultObj"].Value<string>());
            jo["serverRandom"] = hello["resultMsg"].Value<string>();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jo.ToString()));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.ActionPageString = Address + "ZkxxPayWeb/skp/serverAuth.do";
            JObject auth = JObject.Parse(submit.Submit());
            if (auth["resultCode"].Value<string>() != "000000")
                throw new Exception(auth["resultMsg"].Value<string>());
            Match match = Regex.Match(auth["resultObj"].Value<string>(), "ticket=(?<result>.*)", RegexOptions.IgnoreCase);
            if (match.Success) Token = match.Result("${result}");
            // A certificate login that is sent on to the unified authentication belongs to the new system.
            NewNorroTorFlag = auth["resultObj"].Value<string>().ToLower().IndexOf("tpass.") >= 0;
        }

        /// <summary>
        /// 账号登录：客户端ID和回调地址取自电子税务局的单点登录跳转
        /// </summary>
        private void LoginByTPass()
        {
            ChinaTaxAuthentication authentication = new ChinaTaxAuthentication();
            Uri uri = new Uri(Address);
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.AllowAutoRedirect = true;
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/mhzx/api/mh/tpass/ssoLogin?requestPath=/mhsy/index";
            submit.Submit();
            Match m = Regex.Match(submit.GetResponseUri() == null ? "" : submit.GetResponseUri().ToString(), @"redirect_uri=(?<redirect_uri>.*)&client_id=(?<client_id>.*)&response_type=code", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                authentication.App_Client_Id = m.Result("${client_id}");
                authentication.Redirect = HttpUtility.UrlDecode(m.Result("${redirect_uri}"));
            }
            authentication.Address = string.Format("{0}://{1}:8443/", uri.Scheme, uri.Authority.ToLower().Replace("norrotor.", "tpass."));
            authentication.AgentUserName = AgentUserName;
            authentication.Nsrsbh = UserName;
            authentication.BsyUserName = BsyUserName;
            authentication.BsyPassword = BsyPassword != "" ? BsyPassword : Password;
            authentication.Login();
            NewNorroTorFlag = authentication.NewNorroTorFlag;
            if (NewNorroTorFlag) return;
            authentication.OpenDzswj();
            Token = authentication.Ticket;
        }
    }
}
