/*
 * Sends certificate reads, key checks, handshake messages and p7 signing to one of two back ends:
 * JSON requests posted to a signing service on the local machine, or a CryptCtl device object from
 * the Cryp_Ctl library. The constructor probes the local service once and stores the outcome in
 * IsTaxUKEY, and every public method branches on that flag. All HTTP calls share one WebSubmit and
 * its cookie container, so each call resets method, parameters, URL and content type before it
 * submits. GetClientHello, GetClientAuth and SignData need a non-empty Password, and GetClientAuth
 * needs a serverHello string from the caller.
 */
using System;
using System.Text;
using Belsadex.Common;
using System.Net;
using Newtonsoft.Json.Linq;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    /// <summary>
    /// C#调用 中国电子税务局UKEY 签名接口
    /// </summary>
    public class ChinaTaxCrypt
    {
        /// <summary>
        /// Handed to submit in the constructor, so cookies set by the local service on one request
        /// are sent again on later requests from the same instance.
        /// </summary>
        private CookieContainer cookieContainer;
        /// <summary>
        /// 签名驱动 服务器地址
        /// </summary>
        private string LocalUrl = "https://127.0.0.1:28000/";

        /// <summary>
        /// Starts empty. The password-based methods reject an empty value, so an instance built
        /// with the parameterless constructor needs Password set before it can sign.
        /// </summary>
        private string password = "";
        /// <summary>
        /// One shared request object. Every method overwrites its Method, Parameters,
        /// ActionPageString and ContentType, so a call that skips one of them would reuse the value
        /// left by the previous request.
        /// </summary>
        private WebSubmit submit = null;
        /// <summary>
        /// 有没有安装 中国电子税务局签名驱动
        /// </summary>
        private bool IsChinaTaxCrypt = true;
        /// <summary>
        /// 是否使用税控UKEY
        /// </summary>
        private bool IsTaxUKEY = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="password"></param>
        public ChinaTaxCrypt(string password)
        {
            // The password is stored before the probe runs, although the probe itself never sends
            // it.
            Password = password;
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.Encoding = Encoding.GetEncoding("UTF-8");

            // Runs last because it needs the configured submit. Building an instance therefore
            // makes up to two HTTP requests to the local service.
            InitChinaTaxCrypt();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChinaTaxCrypt()
            : this("")
        {
        }

        /// <summary>
        /// 签名设备密码
        /// </summary>
        public string Password
        {
            // No validation on assignment; an empty string is only rejected later, when a signing
            // or handshake method is called.
            set
            {
                password = value;
            }
            get
            {
                return password;
            }
        }

        /// <summary>
        /// 是否使用税控UKEY
        /// </summary>
        public bool TaxUKey
        {
            get
            {
                // Only InitChinaTaxCrypt assigns the backing flag, and only the constructor calls
                // it, so this value stays fixed for the life of the instance.
                return IsTaxUKEY;
            }
        }

        #region 私有方法

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitChinaTaxCrypt()
        {
            string returnValue;
            try
            {
                // The first step is a plain GET to the service root. Any response at all counts as
                // "driver present", and the body is ignored.
                submit.Method = "GET";
                submit.Parameters.Clear();
                submit.ActionPageString = LocalUrl;
                submit.ContentType = "text/HTML";
                returnValue = submit.Submit();
                IsChinaTaxCrypt = true;
            }
            catch (Exception ex)
            {
                // Only a SocketException inner error with native code 10061 marks the driver
                // absent. Any other failure leaves IsChinaTaxCrypt at its initial true, so the
                // second request is still attempted.
                if (ex.InnerException != null && ex.InnerException.GetType() == typeof(System.Net.Sockets.SocketException))
                {
                    if ((ex.InnerException as System.Net.Sockets.SocketException).NativeErrorCode == 10061)
                        IsChinaTaxCrypt = false;
                }
            }

            if (IsChinaTaxCrypt)
            {
                try
                {
                    JObject reqParam = new JObject();
                    reqParam["certInfoNo"] = 71;
                    reqParam["dwProvType"] = 1;
                    submit.Method = "POST";
                    submit.Parameters.Clear();
                    // The JSON body is sent as a single form parameter with an empty name; every
                    // request in this class uses the same shape.
                    submit.Parameters.Add(new Parameter("", reqParam.ToString()));
                    submit.ActionPageString = LocalUrl + "api/readCertInfo";
                    submit.ContentType = "application/x-www-form-urlencoded";
                    returnValue = submit.Submit();
                    JObject obj = JObject.Parse(returnValue);
                    // The response's code field decides IsTaxUKEY, and through it which back end
                    // every public method uses.
                    if (obj["code"].Value<string>() != "0")//正常返回后的code为0
                        IsTaxUKEY = true;
                    else
                        IsTaxUKEY = false;
                }
                catch
                {
                    // A failed request or an unparsable response means the CryptCtl path is used
                    // afterwards.
                    IsTaxUKEY = false;
                }
            }

        }



        #endregion

        /// <summary>
        /// 检查key是否存在
        /// </summary>
        /// <returns></returns>
        public bool CheckKey()
        {
            // The UKEY path reports false when the service returns a non-zero code. A failed HTTP
            // call or bad JSON throws instead of returning false.
            if (IsTaxUKEY)
            {
                JObject reqParam = new JObject();
                if (IsTaxUKEY)
                {
                    reqParam["certInfoNo"] = 71;
                    reqParam["dwProvType"] = 2050;
                    reqParam["strContainer"] = "//SM2/SM2CONTAINER0002";
                }
                else
                {
                    reqParam["certInfoNo"] = 71;
                    reqParam["dwProvType"] = 1;//PROV_RSA_FULL 1 - 符合RSA算法的通用密钥保护服务进程
                }
                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", reqParam.ToString()));
                submit.ActionPageString = LocalUrl + "api/readCertInfo";
                submit.ContentType = "application/x-www-form-urlencoded";
                string returnValue = submit.Submit();
                JObject obj = JObject.Parse(returnValue);
                if (obj["code"].Value<string>() != "0")//正常返回后的code为0
                    return false;
            }
            else
            {
                // The device path opens no device; it relies on CheckKey setting ErrCode.
                Cryp_Ctl.CryptCtl cryptCtl = new Cryp_Ctl.CryptCtl();
                cryptCtl.CheckKey();
                if (cryptCtl.ErrCode != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 读取证书数据
        /// </summary>
        /// <param name="nsrmc"></param>
        /// <param name="nsrsbh"></param>
        public void GetNsrxx(out string nsrmc, out string nsrsbh)
        {
            if (IsTaxUKEY)
            {
                JObject reqParam = new JObject();
                if (IsTaxUKEY)
                {
                    reqParam["certInfoNo"] = 71;
                    reqParam["dwProvType"] = 2050;
                    reqParam["strContainer"] = "//SM2/SM2CONTAINER0002";
                }
                else
                {
                    reqParam["certInfoNo"] = 71;
                    reqParam["dwProvType"] = 1;
                }
                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", reqParam.ToString()));
                submit.ActionPageString = LocalUrl + "api/readCertInfo";
                submit.ContentType = "application/x-www-form-urlencoded";
                // The first request, with certInfoNo 71, fills nsrsbh. The same reqParam object is
                // then reused, with its keys overwritten for the second request.
                string returnValue = submit.Submit();
                JObject obj = JObject.Parse(returnValue);
                if (obj["code"].Value<string>() != "0")//正常返回后的code为0
                    throw new Exception(obj["msg"].Value<string>());
                // Both out parameters are assigned only on success; any non-zero code throws with
                // the service's msg text.
                nsrsbh = obj["certInfo"].Value<string>();
                if (IsTaxUKEY)
                {
                    reqParam["certInfoNo"] = 27;
                    reqParam["dwProvType"] = 2050;
                    reqParam["strContainer"] = "//SM2/SM2CONTAINER0002";
                }
                else
                {
                    reqParam["certInfoNo"] = 27;
                    reqParam["dwProvType"] = 1;
                }
                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", reqParam.ToString()));
                submit.ActionPageString = LocalUrl + "api/readCertInfo";
                submit.ContentType = "application/x-www-form-urlencoded";
                returnValue = submit.Submit();
                obj = JObject.Parse(returnValue);
                if (obj["code"].Value<string>() != "0")//正常返回后的code为0
                    throw new Exception(obj["msg"].Value<string>());
                // The second request, with certInfoNo 27, supplies nsrmc, so the two out values
                // come from different certificate fields.
                nsrmc = obj["certInfo"].Value<string>();
            }
            else
            {
                Cryp_Ctl.CryptCtl cryptCtl = new Cryp_Ctl.CryptCtl();
                // The device path opens with an empty password, so reading user info works without
                // Password.
                cryptCtl.OpenDevice("", "", 1, "");
                cryptCtl.GetUserInfo();
                if (cryptCtl.ErrCode != 0)
                    throw new Exception(cryptCtl.ErrMsg);
                // On the device path, nsrmc comes from GetUserInfo and nsrsbh from
                // GetCertData(71), matching the 71 field used on the UKEY path.
                nsrmc = cryptCtl.strResult;

                cryptCtl.GetCertData(71, "");
                if (cryptCtl.ErrCode != 0)
                    throw new Exception(cryptCtl.ErrMsg);
                nsrsbh = cryptCtl.strResult;
                cryptCtl.CloseDevice();
            }
        }

        /// <summary>
        /// 获取证书信息
        /// </summary>
        /// <returns></returns>
        public string GetCertInfo()
        {
            if (IsTaxUKEY)
            {
                JObject reqParam = new JObject();
                if (IsTaxUKEY)
                {
                    reqParam["certInfoNo"] = 70;
                    reqParam["dwProvType"] = 2050;
                    reqParam["strContainer"] = "//SM2/SM2CONTAINER0002";
                }
                else
                {
                    reqParam["certInfoNo"] = 70;
                    reqParam["dwProvType"] = 1;
                }
                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", reqParam.ToString()));
                submit.ActionPageString = LocalUrl + "api/readCertInfo";
                submit.ContentType = "application/x-www-form-urlencoded";
                string returnValue = submit.Submit();
                JObject obj = JObject.Parse(returnValue);
                if (obj["code"].Value<string>() != "0")//正常返回后的code为0
                    throw new Exception(obj["msg"].Value<string>());
                // certInfoNo 70 is asked for here, a different field from the 71 and 27 read in
                // GetNsrxx.
                return obj["certInfo"].Value<string>();
            }
            else
            {
                Cryp_Ctl.CryptCtl cryptCtl = new Cryp_Ctl.CryptCtl();
                // This path closes the device before it returns or throws.
                cryptCtl.OpenDevice("", "", 1, "");
                try
                {
                    // If GetCertData fails, the exception carries the device's ErrMsg, and the
                    // finally block still closes the device.
                    cryptCtl.GetCertData(70, "");
                    if (cryptCtl.ErrCode != 0)
                        throw new Exception(cryptCtl.ErrMsg);
                    return cryptCtl.strResult;
                }
                finally
                {
                    cryptCtl.CloseDevice();
                }
            }
        }

        /// <summary>
        /// 客户端Hello消息包
        /// </summary>
        /// <returns></returns>
        public string GetClientHello()
        {
            // The check runs before either branch, so an empty password fails even on the UKEY
            // path, whose request here does not include it.
            if (Password == "")
                throw new Exception("签名设备密码不能为空！");
            string clientHello = "";
            if (IsTaxUKEY)
            {
                JObject reqParam = new JObject();
                if (IsTaxUKEY)
                {
                    reqParam["authType"] = 0;
                    reqParam["dwProvType"] = 2050;
                    reqParam["strContainer"] = "//SM2/SM2CONTAINER0002";
                }
                else
                {
                    reqParam["authType"] = 0;
                    reqParam["dwProvType"] = 1;//PROV_RSA_FULL 1 - 符合RSA算法的通用密钥保护服务进程
                }
                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", reqParam.ToString()));
                submit.ActionPageString = LocalUrl + "api/clientHello";
                submit.ContentType = "application/x-www-form-urlencoded";
                string returnValue = submit.Submit();
                JObject obj = JObject.Parse(returnValue);
                if (obj["code"].Value<string>() != "0")//正常返回后的code为0
                    throw new Exception(obj["msg"].Value<string>());
                // Any non-zero code throws, so an empty clientHello is returned only if the
                // service itself returns one.
                clientHello = obj["clientHello"].Value<string>();
            }
            else
            {
                Cryp_Ctl.CryptCtl cryptCtl = new Cryp_Ctl.CryptCtl();
                cryptCtl.OpenDevice("", "", 1, Password);
                if (cryptCtl.ErrCode != 0)
                    throw new Exception(cryptCtl.ErrMsg);
                // The key-type argument 0 picks the signing key, as the inline note states.
                cryptCtl.ClientHello(0/*用于表示密钥类型，0为签名密钥，1为加密密钥*/);
                if (cryptCtl.ErrCode != 0)
                    throw new Exception(cryptCtl.ErrMsg);
                clientHello = cryptCtl.strResult;
                cryptCtl.CloseDevice();
            }
            return clientHello;
        }

        /// <summary>
        /// 客户端Auth消息包
        /// </summary>
        /// <param name="serverHello"></param>
        /// <returns></returns>
        public string GetClientAuth(string serverHello)
        {
            if (Password == "")
                throw new Exception("签名设备密码不能为空！");
            string clientAuth = "";
            if (IsTaxUKEY)
            {
                JObject reqParam = new JObject();
                if (IsTaxUKEY)
                {
                    // The password is URL-encoded before it goes into the JSON body. On the device
                    // path it is passed to OpenDevice unchanged.
                    reqParam["password"] = System.Web.HttpUtility.UrlEncode(Password);
                    reqParam["serverHello"] = serverHello;
                    reqParam["dwProvType"] = 2050;
                    reqParam["strContainer"] = "//SM2/SM2CONTAINER0002";
                }
                else
                {
                    reqParam["password"] = System.Web.HttpUtility.UrlEncode(Password);
                    reqParam["serverHello"] = serverHello;
                    reqParam["dwProvType"] = 1;
                }
                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", reqParam.ToString()));
                submit.ActionPageString = LocalUrl + "api/clientAuth";
                submit.ContentType = "application/x-www-form-urlencoded";
                string returnValue = submit.Submit();
                JObject obj = JObject.Parse(returnValue);
                if (obj["code"].Value<string>() != "0")//正常返回后的code为0
                    throw new Exception(obj["msg"].Value<string>());
                clientAuth = obj["clientAuth"].Value<string>();
            }
            else
            {
                Cryp_Ctl.CryptCtl cryptCtl = new Cryp_Ctl.CryptCtl();
                cryptCtl.OpenDevice("", "", 1, Password);
                if (cryptCtl.ErrCode != 0)
                    throw new Exception(cryptCtl.ErrMsg);
                // The caller's serverHello goes straight to the device; this class never checks or
                // changes it.
                cryptCtl.ClientAuth(serverHello);//服务器Hello消息包
                if (cryptCtl.ErrCode != 0)
                    throw new Exception(cryptCtl.ErrMsg);
                clientAuth = cryptCtl.strResult;
                cryptCtl.CloseDevice();
            }
            return clientAuth;
        }

        /// <summary>
        /// p7签名
        /// </summary>
        /// <param name="data"></param>
        /// <returns>返回签名的Base64原文</returns>
        public string SignData(string data)
        {
            if (Password == "")
                throw new Exception("签名设备密码不能为空！");
            if (IsTaxUKEY)
            {
                JObject reqParam = new JObject();
                if (IsTaxUKEY)
                {
                    reqParam["password"] = System.Web.HttpUtility.UrlEncode(Password);
                    reqParam["data"] = data;
                    // The UKEY path signs with the GBECSM3 algorithm name, while the device path
                    // below uses SHA1withRSA.
                    reqParam["signAlgId"] = "GBECSM3";
                    reqParam["dwFlag"] = "0x400000";
                    reqParam["dwProvType"] = 2050;
                    reqParam["strContainer"] = "//SM2/SM2CONTAINER0002";
                }
                else
                {
                    reqParam["password"] = System.Web.HttpUtility.UrlEncode(Password);
                    reqParam["data"] = data;
                    reqParam["signAlgId"] = "SHA1withRSA";
                    reqParam["dwFlag"] = "0x400000";
                    reqParam["dwProvType"] = 1;
                }
                submit.Method = "POST";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", reqParam.ToString()));
                submit.ActionPageString = LocalUrl + "api/signData";
                submit.ContentType = "application/x-www-form-urlencoded";
                string returnValue = submit.Submit();
                JObject obj = JObject.Parse(returnValue);
                if (obj["code"].Value<string>() != "0")//正常返回后的code为0
                    throw new Exception(obj["msg"].Value<string>());
                // The signature comes back from the p7Signature field. Failures throw with the
                // service's msg text, without the device-path prefixes.
                return obj["p7Signature"].Value<string>();
            }
            else
            {
                // The device path collects ErrCode and ErrMsg after SignData so it can build a
                // fuller message when signing fails.
                int errCode = 0;
                string errMsg = "";
                string sign = "";

                Cryp_Ctl.CryptCtl signObj = new Cryp_Ctl.CryptCtl();
                try
                {
                    signObj.OpenDevice("", "", 1, Password);
                    if (signObj.ErrCode != 0)
                        throw new Exception(signObj.ErrMsg);

                    // The length passed is data.Length, the string's character count.
                    signObj.SignData(data, data.Length, "SHA1withRSA", "", 4194307);

                    sign = signObj.strResult;

                    errCode = signObj.ErrCode;
                    errMsg = signObj.ErrMsg;
                    // ErrCode 0 returns the signature at once; the finally block still closes the
                    // device.
                    if (errCode == 0)
                    {
                        return sign;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(errMsg))
                        {
                            // An empty ErrMsg takes precedence over the range check. For example,
                            // code 940598210 with an empty message gives the unknown-error text,
                            // while the same code with message "X" gives
                            // "X，请设置正确的签名设备密码！\n\r错误号：940598210".
                            errMsg = string.Format("签名设备未知错误！\n\r错误号：{0}", errCode);
                        }
                        else if (errCode >= 940598209 && errCode <= 940598223)
                        {
                            errMsg = string.Format("{0}，请设置正确的签名设备密码！\n\r错误号：{1}", errMsg, errCode);
                        }
                        else
                        {
                            errMsg = string.Format("{0}\n\r错误号：{1}", errMsg, errCode);
                        }
                        throw new Exception(errMsg);
                    }
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // COM failures get a message about the driver installation, with the original
                    // text kept in 【】.
                    throw new Exception("签名异常，请确认驱动程序是否正确安装【" + ex.Message + "】");
                }
                catch (System.IO.IOException ex)
                {
                    throw new Exception("签名时文件损坏或占用，签名失败【" + ex.Message + "】");
                }
                catch (Exception ex)
                {
                    // Exceptions thrown inside the try, including the built errMsg and OpenDevice
                    // failures, are neither COMException nor IOException, so they reach this catch
                    // and gain the "签名失败，签名设备异常" prefix.
                    throw new Exception("签名失败，签名设备异常【" + ex.Message + "】");
                }
                finally
                {
                    // The device is closed on every exit, and any error from CloseDevice is
                    // swallowed so that it cannot replace the result or the exception already on
                    // its way out.
                    try
                    {
                        signObj.CloseDevice();
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
