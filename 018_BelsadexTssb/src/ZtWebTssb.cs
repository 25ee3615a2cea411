/*
 * Logs in to a remote web service in a four-step handshake, relaying each step through a local
 * helper service that uses the certificate PIN. ExecuteLocal carries the local legs and Login runs
 * the remote legs through the submit object. Each step depends on values returned by the step
 * before, so the calls must run in the order written. All remote requests share one cookie
 * container, so the session set up by the login step carries into the user-info request.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web;
using System.Text;
using Belsadex.Common;


namespace Belsadex.Tssb
{
    public class ZtWebTssb
    {
        string address;
        string userName;
        string password;
        string caPassword;
        string bsyUserName;
        string bsyPassword;
        string agentUserName;
        /// <summary>
        /// Set to true only at the end of Login, after every step has succeeded.
        /// </summary>
        bool isLogin = false;
        string CrypScript = "";
        /// <summary>
        /// The remote and local clients keep separate cookie containers, so cookies from one host
        /// never reach the other.
        /// </summary>
        WebSubmit submit;
        WebSubmit localsubmit;
        CookieContainer cookieContainer;
        CookieContainer localCookieContainer;
        string LocalUrl = "https://127.0.0.1:51888/callshell/?app=ztyun";
        string DefaultUrl = "https://fp.hzztsoft.com/";
        //企业登录完后返回的信息
        string cpcode = "";
        /// <summary>
        /// cpname and shxy_no are filled by Login from the user-info response.
        /// </summary>
        string cpname = "";
        string shxy_no = "";
        string token = "";

        public ZtWebTssb()
        {
            address = DefaultUrl;
            caPassword = "";
            agentUserName = "";
            userName = "";
            password = "";
            bsyUserName = "";
            bsyPassword = "";
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/text; charset=utf-8";
            submit.Encoding = Encoding.UTF8;
            submit.RequestHeader.Add("Connection", "Keep-Alive");

            localsubmit = new WebSubmit();
            localCookieContainer = new CookieContainer();
            localsubmit.CookieContainer = localCookieContainer;
            localsubmit.Encoding = Encoding.UTF8;
        }

        public string Address
        {
            get { return address; }
            // Ensures a trailing slash so that relative paths such as "auth/login/disk" can be
            // appended directly; "x" becomes "x/", while "x/" stays unchanged.
            set
            {
                address = value;
                if (!address.EndsWith("/"))
                    address += "/";
            }
        }
        public string AgentUserName
        {
            get { return agentUserName; }
            set { agentUserName = value; }
        }
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string BsyUserName
        {
            get { return bsyUserName; }
            set { bsyUserName = value; }
        }
        public string BsyPassword
        {
            get { return bsyPassword; }
            set { bsyPassword = value; }
        }
        public string CAPassword
        {
            get { return caPassword; }
            set { caPassword = value; }
        }


        /// <summary>
        /// Sends one JSON command to the local helper and returns its parsed reply. Any retCode
        /// other than "000" is raised as an exception carrying retMessage.
        /// </summary>
        JObject ExecuteLocal(JObject param)
        {
            // Parameters from the previous call are cleared so that each request carries only this
            // command's JSON.
            localsubmit.Parameters.Clear();
            localsubmit.Parameters.Add(new Parameter("", param.ToString()));
            localsubmit.Method = "POST";
            localsubmit.Encoding = Encoding.UTF8;
            localsubmit.ActionPageString = LocalUrl;

            string result = localsubmit.Submit();
            var jobj = JObject.Parse(result);
            if (jobj["retCode"].Value<string>() != "000")
                throw new Exception("ExecuteLocal:" + jobj["retMessage"].Value<string>());
            return jobj;
        }



        /// <summary>
        /// 登录 
        /// </summary>
        public void Login()
        {
            #region 登录
            // Function 202 asks the local helper for a client hello, using the certificate PIN.
            JObject paramobj = new JObject();
            paramobj["funcNo"] = "202";
            paramobj["nsrsbh"] = "";
            paramobj["pin"] = CAPassword;
            var jobj = ExecuteLocal(paramobj);
            string ClientHello = jobj["clienthello"].Value<string>();

            // The remote serverHello call answers with a server random and a server packet, which
            // the later steps need.
            paramobj = new JObject();
            paramobj["productcode"] = "netRefundYun";
            paramobj["clientHello"] = ClientHello;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", paramobj.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "auth/serverHello";

            var result = submit.Submit();
            jobj = JObject.Parse(result);
            if (jobj["msg"].Value<string>() != "Success")
                throw new Exception(jobj["data"]["retmsg"].Value<string>());
            string ServerRandom = jobj["data"]["serverRandom"].Value<string>();
            string ServerPacket = jobj["data"]["serverPacket"].Value<string>();

            // Function 203 turns the server packet into a client auth code.
            paramobj = new JObject();
            paramobj["funcNo"] = "203";
            paramobj["nsrsbh"] = "";
            paramobj["pin"] = CAPassword;
            paramobj["key"] = ServerPacket;
            jobj = ExecuteLocal(paramobj);
            string ClientAuthCode = jobj["clientauth"].Value<string>();


            // The final login step combines the client auth code with the server random from the
            // serverHello step.
            paramobj = new JObject();
            paramobj["productcode"] = "netRefundYun";
            paramobj["clientAuthCode"] = ClientAuthCode;
            paramobj["serverRandom"] = ServerRandom;
            paramobj["pin"] = CAPassword;
            paramobj["clientVer"] = "4.0.0.7";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", paramobj.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "auth/login/disk";

            result = submit.Submit();
            jobj = JObject.Parse(result);
            if (jobj["msg"].Value<string>() != "Success")
                throw new Exception(jobj["msg"].Value<string>());

            // Sends an empty JSON object; the server identifies the user only by the session
            // cookies kept in cookieContainer from the previous step.
            paramobj = new JObject();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", paramobj.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "auth/userInfo";

            result = submit.Submit();
            jobj = JObject.Parse(result);
            if (jobj["msg"].Value<string>() != "Success")
                throw new Exception("企业登录失败！");
            // The nsrsbh field from the user-info response is stored in shxy_no.
            shxy_no = jobj["data"]["nsrsbh"].Value<string>();
            cpname = jobj["data"]["name"].Value<string>();

            // Reached only if no earlier step threw, so a failed Login leaves isLogin false.
            isLogin = true;
            #endregion
        }


    }
}
