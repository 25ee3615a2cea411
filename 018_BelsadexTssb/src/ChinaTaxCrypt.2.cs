using Cryp_Ctl;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Belsadex.Common;
using System.Web;

namespace Belsadex.Tssb
{
    public class ChinaTaxCrypt
    {
        /// <summary>
        /// The same container is given to submit, so cookies set by the local service carry over to
        /// every later request this instance makes.
        /// </summary>
        private CookieContainer cookieContainer;
        private string LocalUrl = "https://127.0.0.1:28000/";
        private string password = "";
        private WebSubmit submit = null;
        /// <summary>
        /// This starts true and is cleared only when the probe in InitChinaTaxCrypt gets a refused
        /// connection. Any other probe failure leaves it true, so the readCertInfo request is still
        /// attempted.
        /// </summary>
        private bool IsChinaTaxCrypt = true;
        /// <summary>
        /// This selects the backend for every public method: true means JSON requests to the local
        /// service, false means CryptCtl. It is only written in InitChinaTaxCrypt, so the choice is
        /// fixed once construction finishes.
        /// </summary>
        private bool IsTaxUKEY = false;
        /// <summary>
        /// Sent as strContainer in every request the HTTP branch makes.
        /// </summary>
        private const string strContainer = "//SM2/SM2CONTAINER0002";

        /// <summary>
        /// submit must be fully configured before InitChinaTaxCrypt runs, because the probe uses
        /// it. Constructing an instance therefore makes network calls to the local service.
        /// </summary>
        public ChinaTaxCrypt(string password)
        {
            Password = password;
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.Encoding = Encoding.UTF8;
            InitChinaTaxCrypt();
        }

        /// <summary>
        /// Starts with an empty password, so GetClientHello, GetClientAuth and SignData throw until
        /// Password is set.
        /// </summary>
        public ChinaTaxCrypt()
            : this("")
        {
        }
      
        /// <summary>
        /// The property is read at each call, so the password can be set or changed after
        /// construction without re-probing.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        //初始化兼容LINUX UKEY环境
        private void InitChinaTaxCrypt()
        {
            // This holds the raw response text. The body of the GET probe is ignored; only whether
            // the request succeeds matters.
            string mac_lable = "";
            try
            {
                // The GET to the base URL only tests whether anything is listening on the port.
                submit.Method = "GET";
                submit.Parameters.Clear();
                submit.ActionPageString = LocalUrl;
                submit.ContentType = "text/HTML";
                mac_lable = submit.Submit();
                IsChinaTaxCrypt = true;
            }
            catch (Exception ex)
            {
                 // Only a SocketException inner exception with ConnectionRefused clears
                 // IsChinaTaxCrypt. Every other exception is swallowed and leaves the flag true.
                 if (ex.InnerException != null && ex.InnerException.GetType() == typeof(SocketException))
                 {
                    if ((ex.InnerException as SocketException).NativeErrorCode == (int)SocketError.ConnectionRefused)
                        IsChinaTaxCrypt = false;
                 }
            }

            if (IsChinaTaxCrypt)
            {
                try
                {
                    JObject json = new JObject();

                    // A reply whose "code" is not "0" marks the UKEY backend, e.g. {"code":"1"}
                    // sets IsTaxUKEY true while {"code":"0"} leaves it false.
                    json["certInfoNo"] = 71;
                    json["dwProvType"] = 1;

                    submit.Method = "POST";
                    submit.Parameters.Clear();
                    // The whole JSON text is sent as a single parameter with an empty name.
                    submit.Parameters.Add(new Parameter("", json.ToString()));
                    submit.ActionPageString = LocalUrl + "api/readCertInfo";
                    submit.ContentType = "application/x-www-form-urlencoded";
                    mac_lable = submit.Submit();

                    // If the reply is not JSON or has no "code", the exception lands in the catch
                    // below and IsTaxUKEY becomes false.
                    JObject result = JObject.Parse(mac_lable);
                    //当前是UKEY版本
                    if (result["code"].Value<string>() != "0")
                        IsTaxUKEY = true;
                    else
                        IsTaxUKEY = false;
                }
                catch
                {
                    //数字证书版本，不支持此接口
                    IsTaxUKEY = false;
                }
            }
        }

        /// <summary>
        /// In the HTTP branch a non-"0" code returns false, but transport or parse errors escape as
        /// exceptions instead of returning false.
        /// </summary>
        public  bool CheckKey()
        {
            if (IsTaxUKEY)
            {
                JObject json = new JObject();

                //增加TAXUKEY判断
                if (IsTaxUKEY)
                {
                    json["certInfoNo"] = 71;
                    json["dwProvType"] = 2050;
                    json["strContainer"] = strContainer;
                }
                else
                {
                    json["certInfoNo"] = 71;
                    json["dwProvType"] = 1;
                }
                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json.ToString()));
                submit.ActionPageString = LocalUrl + "api/readCertInfo";
                submit.ContentType = "application/x-www-form-urlencoded";
                string mac_lable = submit.Submit();

                JObject result = JObject.Parse(mac_lable);

                if (result["code"].Value<string>() != "0")
                    return false;
            }
            else
            {
                // This path calls CheckKey without opening the device first, and treats any
                // nonzero ErrCode as false.
                CryptCtl pt = new CryptCtl();
                pt.CheckKey();
                if (pt.ErrCode != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// In the HTTP branch, readCertInfo is sent twice: certInfoNo 71 fills nsrsbh and 27 fills
        /// nsrmc. A non-"0" code on either request throws with the service's "msg".
        /// </summary>
        public void GetNsrxx(out string nsrmc, out string nsrsbh)
        {
            if (IsTaxUKEY)
            {
                JObject json = new JObject();

                //增加TAXUKEY判断
                if (IsTaxUKEY)
                {
                    json["certInfoNo"] = 71;
                    json["dwProvType"] = 2050;
                    json["strContainer"] = strContainer;
                }
                else
                {
                    json["certInfoNo"] = 71;
                    json["dwProvType"] = 1;
                }

                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json.ToString()));
                submit.ActionPageString = LocalUrl + "api/readCertInfo";
                submit.ContentType = "application/x-www-form-urlencoded";

                string mac_lable = submit.Submit();

                JObject result = JObject.Parse(mac_lable);

                if (result["code"].Value<string>() != "0")
                    throw new Exception(result["msg"].Value<string>());
                else
                    nsrsbh = result["certInfo"].Value<string>();

                // The same JObject is reused. Assigning the keys overwrites them, so strContainer
                // and dwProvType carry into the second request.
                if (IsTaxUKEY)
                {
                    json["certInfoNo"] = 27;
                    json["dwProvType"] = 2050;
                    json["strContainer"] = strContainer;
                }
                else
                {
                    json["certInfoNo"] = 27;
                    json["dwProvType"] = 1;
                }

                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json.ToString()));
                submit.ActionPageString = LocalUrl + "api/readCertInfo";
                submit.ContentType = "application/x-www-form-urlencoded";

                mac_lable = submit.Submit();

                result = JObject.Parse(mac_lable);

                if (result["code"].Value<string>() != "0")
                    throw new Exception(result["msg"].Value<string>());
                else
                    nsrmc = result["certInfo"].Value<string>();
            }
            else
            {
                CryptCtl pt = new CryptCtl();
                // The device is opened with an empty password. The GetUserInfo result becomes
                // nsrmc and certificate data 71 becomes nsrsbh.
                pt.OpenDevice("", "", 1, "");
                pt.GetUserInfo();
                if (pt.ErrCode != 0)//错误
                    throw new Exception(pt.ErrMsg);
                string mc = pt.strResult;
                pt.GetCertData(71, "");//DN
                if (pt.ErrCode != 0)//错误
                throw new Exception(pt.ErrMsg);
                string dn = pt.strResult;
                pt.CloseDevice();

                nsrsbh = dn;
                nsrmc = mc;
            }
        }

        /// <summary>
        /// The password check runs before the backend branch, so the HTTP path also needs a
        /// non-empty Password even though its request does not send one.
        /// </summary>
        public string GetClientHello()
        {
            if (Password == "")
                throw new Exception("签名设备密码不能为空！");

            string Result = "";
            if (IsTaxUKEY)
            {
                JObject json = new JObject();

                //增加TAXUKEY判断
                if (IsTaxUKEY)
                {
                    json["authType"] = 0;
                    json["dwProvType"] = 2050;
                    json["strContainer"] = strContainer;
                }
                else
                {
                    json["authType"] = 0;
                    json["dwProvType"] = 1;
                }

                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json.ToString()));
                submit.ActionPageString = LocalUrl + "api/clientHello";
                submit.ContentType = "application/x-www-form-urlencoded";
                string mac_lable = submit.Submit();

                JObject result = JObject.Parse(mac_lable);

                if (result["code"].Value<string>() != "0")
                    throw new Exception(result["msg"].Value<string>());
                else
                    Result = result["clientHello"].Value<string>();     
            }
            else
            {
                // Each step is checked through ErrCode, and on success strResult from
                // ClientHello(0) is returned.
                CryptCtl pt = new CryptCtl();
                pt.OpenDevice("", "", 1, Password);
                if (pt.ErrCode != 0)
                    throw new Exception(pt.ErrMsg);
                pt.ClientHello(0);
                if (pt.ErrCode != 0)
                    throw new Exception(pt.ErrMsg);
                Result = pt.strResult;
                pt.CloseDevice();
            }
            return Result;
        }

        /// <summary>
        /// serverHello is forwarded unchanged to whichever backend is active, and the resulting
        /// clientAuth string is returned.
        /// </summary>
        public string GetClientAuth(string serverHello)
        {
            if (Password == "")
                throw new Exception("签名设备密码不能为空！");

            string Result = "";
            if (IsTaxUKEY)
            {
                JObject json = new JObject();

                //增加TAXUKEY判断
                if (IsTaxUKEY)
                {
                    // The password is URL-encoded before it goes into the JSON, e.g. "a b" is sent
                    // as "a+b".
                    json["password"] = HttpUtility.UrlEncode(Password);
                    json["serverHello"] = serverHello;
                    json["dwProvType"] = 2050;
                    json["strContainer"] = strContainer;
                }
                else
                {
                    json["password"] = HttpUtility.UrlEncode(Password);
                    json["serverHello"] = serverHello;
                    json["dwProvType"] = 1;
                }

                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json.ToString()));
                submit.ActionPageString = LocalUrl + "api/clientAuth";
                submit.ContentType = "application/x-www-form-urlencoded";
                string mac_lable = submit.Submit();

                JObject result = JObject.Parse(mac_lable);

                if (result["code"].Value<string>() != "0")
                    throw new Exception(result["msg"].Value<string>());
                else
                    Result = result["clientAuth"].Value<string>();
            }
            else
            {
                CryptCtl pt = new CryptCtl();
                pt.OpenDevice("", "", 1, Password);//设备名称，设备口令
                if (pt.ErrCode != 0)
                    throw new Exception(pt.ErrMsg);
                pt.ClientAuth(serverHello);
                if (pt.ErrCode != 0)
                    throw new Exception(pt.ErrMsg);
                Result = pt.strResult;
                pt.CloseDevice();
            }
            return Result;
        }

        //使用国税签名算法库进行签名
        public string SignData(string data)
        {
            // In the HTTP branch this returns the "p7Signature" field. In the CryptCtl branch it
            // returns strResult and wraps every failure in a descriptive exception.
            if (Password == "")
                throw new Exception("签名设备密码不能为空！");
            if (IsTaxUKEY)
            {
                JObject json = new JObject();

                //增加TAXUKEY判断
                if (IsTaxUKEY)
                {
                    json["password"] = HttpUtility.UrlEncode(Password);
                    json["data"] = data;
                    // The UKEY request uses signAlgId GBECSM3, while CryptCtl below uses
                    // SHA1withRSA.
                    json["signAlgId"] = "GBECSM3";
                    json["dwFlag"] = "0x400000";
                    json["dwProvType"] = 2050;
                    json["strContainer"] = strContainer;
                }
                else
                {
                    json["password"] = HttpUtility.UrlEncode(Password);
                    json["data"] = data;
                    json["signAlgId"] = "SHA1withRSA";
                    json["dwFlag"] = "0x400000";
                    json["dwProvType"] = 1;
                }

                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json.ToString()));
                submit.ActionPageString = LocalUrl + "api/signData";
                submit.ContentType = "application/x-www-form-urlencoded";
                string mac_lable = submit.Submit();

                JObject result = JObject.Parse(mac_lable);

                if (result["code"].Value<string>() != "0")
                    throw new Exception(result["msg"].Value<string>());
                else
                    return  result["p7Signature"].Value<string>();
            }
            else
            {
                // strResult, ErrCode and ErrMsg are copied right after SignData, so the result is
                // decided from the state that call left behind.
                int ret = 0;
                string errmsg = "";
                string resultret = "";

                CryptCtl pt = new CryptCtl();
                try
                {
                    pt.OpenDevice("", "", 1, Password);
                    if (pt.ErrCode != 0)
                        throw new Exception(pt.ErrMsg);
                    // data.Length is the string's character count. The flag value is passed
                    // exactly as written.
                    pt.SignData(data, data.Length, "SHA1withRSA", "", 256 * 16 * 1024 + 3);
                    resultret = pt.strResult;
                    ret = pt.ErrCode;
                    errmsg = pt.ErrMsg;
                    if (ret == 0)
                    {
                        return resultret;
                    }
                    else
                    {
                        // The empty-message check comes first, so a code inside the range with no
                        // ErrMsg still gets the generic text. The range is 0x381063C1 to
                        // 0x381063CF, i.e. 940598209 to 940598223 as printed in decimal. For
                        // example, ret 940598210 with a message adds the password hint.
                        if (string.IsNullOrEmpty(errmsg))
                        {
                            errmsg = string.Format("签名设备未知错误！\n\r错误号：{0}", ret);
                        }
                        else if (ret >= 0x381063C1 && ret <= 0x381063CF)//0x381063C1-0x381063CF之间
                        {
                            errmsg = string.Format("{0}，请设置正确的签名设备密码！\n\r错误号：{1}", errmsg, ret);
                        }
                        else
                        {
                            errmsg = string.Format("{0}\n\r错误号：{1}", errmsg, ret);
                        }//end if
                        // This exception, and the one thrown right after OpenDevice, are caught by
                        // the general catch below and rethrown with the "签名失败，签名设备异常" prefix
                        // added.
                        throw new Exception(errmsg);
                    }//end if
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // COMException and IOException are listed before Exception, so they get their
                    // own messages instead of the generic one.
                    throw new Exception("签名异常，请确认驱动程序是否正确安装【" + ex.Message + "】");
                }
                catch (System.IO.IOException ex)
                {
                    throw new Exception("签名时文件损坏或占用，签名失败【" + ex.Message + "】");
                }
                catch (Exception ex)
                {
                    throw new Exception("签名失败，签名设备异常【" + ex.Message + "】");
                }
                finally
                {
                    // CloseDevice runs on success and on failure. Its own exceptions are swallowed
                    // so they cannot replace the returned signature or the exception already being
                    // thrown.
                    try
                    {
                        pt.CloseDevice();
                    }
                    catch
                    {

                    }
                }
            }
        }
    }
}
