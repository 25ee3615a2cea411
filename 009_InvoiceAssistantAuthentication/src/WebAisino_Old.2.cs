/*
 * Wraps an e-invoicing open-platform web API: it gets an access token, then sends encrypted JSON
 * requests to look up tax codes for goods names, to submit an invoice built from an XML data file,
 * and to query issued invoices for their numbers, dates and file links. Every call goes through
 * one shared WebSubmit object, and each method refills its headers, form parameters, HTTP method
 * and target URL before calling Submit. MakeParam builds each request body by wrapping a public
 * part and a private part, then encrypting them with the app secret as the AES key. GetAccessToken
 * must run first, or AppToken must be set, because the other calls send AppToken and AppNsrsbh as
 * headers. Each response is URL-decoded, parsed as JSON and checked for a success code; otherwise
 * the server's describe text is thrown as an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Data;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace InvoiceAssistant.Authentication
{
    /// <summary>
    /// 百旺盈开发平台调用方法
    /// </summary>
    public class WebAisino_Old
    {
        /// <summary>
        /// One request object is shared by every method, so a call always resets the headers and
        /// parameters it needs instead of relying on what an earlier call left behind.
        /// </summary>
        private WebSubmit submit;
        /// <summary>
        /// The same cookie container is given to submit for the lifetime of the instance, so every
        /// request made through this object uses it.
        /// </summary>
        private CookieContainer cookieContainer;

        //构造方法
        public WebAisino_Old(string appKey, string appSecret)
            : this(appKey, appSecret, "")
        {
        }

        #region 访问参数属性
        private string appkey = "";
        private string appsecret = "";
        private string apptoken = "";
        /// <summary>
        /// Taxpayer number sent as the userTax header on every encrypted API call; the two-argument
        /// constructor leaves it empty until the property is set.
        /// </summary>
        private string appnsrsbh = "";

        /// <summary>
        /// Endpoint for all encrypted API calls; GetAccessToken posts to a separate token address,
        /// and ReadImageFileUrl uses whatever URL it is given.
        /// </summary>
        private string ActionUrl = "https://sdk.jss.com.cn/openPlatform/services";
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="appKey"></param>
        public WebAisino_Old(string appKey, string appSecret, string appNsrsbh)
        {
            appkey = appKey;
            appsecret = appSecret;
            appnsrsbh = appNsrsbh;
            submit = new WebSubmit();
            submit.UserAgent = "User-Agent: Mozilla/5.0 (Windows NT 10.0; WOW64; Trident/7.0; rv:11.0) like Gecko";
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
        }
        /// <summary>
        /// 发送appKey
        /// </summary>
        public string AppKey
        {
            set
            {
                appkey = value;
            }
            get
            {
                return appkey;
            }
        }
        /// <summary>
        /// 发送appSecret
        /// </summary>
        public string AppSecret
        {
            set
            {
                appsecret = value;
            }
            get
            {
                return appsecret;
            }
        }
        /// <summary>
        /// 服务器返回的访问token
        /// </summary>
        public string AppToken
        {
            set
            {
                apptoken = value;
            }
            get
            {
                return apptoken;
            }
        }
        /// <summary>
        /// 用户税务登记号码
        /// </summary>
        public string AppNsrsbh
        {
            get
            {
                return appnsrsbh;
            }
            set
            {
                appnsrsbh = value;
            }
        }
        #endregion

        #region 公共函数
        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        private long GetTimeStamp()
        {
            TimeSpan ts;
            long result;
            DateTime dt = DateTime.UtcNow;
            // Milliseconds since the Unix epoch, taken from UTC ticks so the local time zone does
            // not shift the value; one second after the epoch gives 1000.
            ts = new TimeSpan(dt.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks);
            result = (long)ts.TotalMilliseconds;
            return result;
        }
        #endregion 公共函数

        #region 主要接口函数

        /// <summary>
        /// 注册获取open_token接口
        /// </summary>
        /// <returns>open_token</returns>
        public string GetAccessToken()
        {
            // The token request sends no API headers, so anything left from an earlier call is
            // cleared first.
            submit.Headers.Clear();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("client_id", AppKey));
            submit.Parameters.Add(new Parameter("client_secret", AppSecret));
            submit.Parameters.Add(new Parameter("grant_type", "client_credentials"));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = "https://open.jss.com.cn/accessToken";
            string reqdata = submit.Submit();
            // A reply that is not JSON makes Parse throw here, before the try block.
            JObject jo = JObject.Parse(reqdata);
            try
            {
                AppToken = jo["access_token"].Value<string>();
                return AppToken;
            }
            catch 
            {
                // Reading a missing access_token throws, which lands here; the server's
                // error_description becomes the message, and if that field is also missing,
                // reading it throws too.
                throw new Exception(jo["error_description"].Value<string>());
            }

        }
        /// <summary>  
        /// AES加密算法
        /// </summary>  
        /// <param name="str">明文（待加密）</param>  
        /// <param name="key">密钥</param>  
        /// <returns>返回Base64编码格式字符串</returns>  
        private string AesEncrypt(string str, string key)
        {
            if (String.IsNullOrEmpty(str))
                return null;

            byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);

            // The UTF-8 bytes of key become the AES key directly, so the key string must encode to
            // 16, 24 or 32 bytes or the cipher rejects it; ECB with PKCS7 pads the plaintext to a
            // 16-byte multiple.
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            ICryptoTransform cTransform = rm.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        /// <summary>  
        ///  AES解密  
        /// </summary>  
        /// <param name="str">base64编码后的字符串</param>  
        /// <param name="key">密钥</param>  
        /// <returns></returns>  
        private string AesDecrypt(string str, string key)
        {
            // Mirror of AesEncrypt: it takes Base64 text, uses the same key derivation and mode,
            // and returns the UTF-8 plaintext; empty input returns null.
            if (String.IsNullOrEmpty(str))
                return null;

            Byte[] toEncryptArray = Convert.FromBase64String(str);

            RijndaelManaged rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            ICryptoTransform cTransform = rm.CreateDecryptor();
            Byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Encoding.UTF8.GetString(resultArray);
        }
        /// <summary>
        /// 生成调用诺诺服务的请求数据
        /// </summary>
        /// <param name="publicData"></param>
        /// <param name="privateData"></param>
        /// <returns></returns>
        private string MakeParam(JObject publicData, JObject privateData)
        {
            // The resulting JSON has the shape
            // {"private":{"servicedata":[privateData]},"public":publicData}; the whole text is
            // encrypted with AppSecret, Base64-encoded and URL-encoded, and the callers URL-encode
            // that result once more before adding it as the param form field.
            JObject jo = new JObject();
            jo.Add("servicedata", new JArray { privateData });
            JObject body = new JObject();
            body.Add("private", jo);
            body.Add("public", publicData);
            string str = body.ToString();
            return System.Web.HttpUtility.UrlEncode(AesEncrypt(str, AppSecret), Encoding.UTF8);

        }
        /// <summary>
        /// 获取商品名称的特定编码
        /// </summary>
        /// <param name="cmname"></param>
        /// <returns></returns>
        public string[] MatchTaxCode(string[] cmname)
        {
            // These seven headers are built the same way by each encrypted API call; accessToken
            // comes from GetAccessToken and userTax from AppNsrsbh.
            submit.Headers.Clear();

            submit.Headers.Add(new Parameter("compress", ""));
            submit.Headers.Add(new Parameter("appKey", AppKey));
            submit.Headers.Add(new Parameter("appRate", "10"));
            submit.Headers.Add(new Parameter("dataType", "JSON"));
            submit.Headers.Add(new Parameter("signMethod", "AES"));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));

            submit.Parameters.Clear();
            // One timestamp string goes into both the public and the private body, so both carry
            // the same value.
            string time_stamp = GetTimeStamp().ToString();

            JObject public_body = new JObject();
            public_body["method"] = "nuonuo.smartCoding.batchTaxCode";
            public_body["version"] = "1.0";
            public_body["timestamp"] = time_stamp;


            JObject private_body = new
                JObject();
            private_body["service"] = "batchQueryCodeDK";
            private_body["tax_num"] = "913300000000000000";
            private_body["timestamp"] = time_stamp;
            JArray _ja = new JArray();
            // Each name becomes one item numbered from 1 in input order; with three names, u_num
            // runs "1", "2", "3".
            for (int i = 0; i < cmname.Length; i++)
            {

                JObject _jo = new JObject();
                _jo["u_category"] = "货物";
                _jo["u_name"] = cmname[i];
                _jo["u_num"] = (i + 1).ToString();
                _jo["u_type"] = "";
                _ja.Add(_jo);
            }
            private_body.Add("param", _ja);
            submit.Parameters.Add(new Parameter("param", System.Web.HttpUtility.UrlEncode(MakeParam(public_body, private_body), System.Text.Encoding.UTF8)));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl;
            string reqdata = submit.Submit();

            JObject jo = JObject.Parse(System.Web.HttpUtility.UrlDecode(reqdata, Encoding.UTF8));
            // Tax-code lookup success is signalled by code I0000, unlike the invoice methods,
            // which check E0000.
            if ((jo["code"].Value<string>()) == "I0000")
            {
                List<string> result = new List<string>();
                // Results are read by position, so the i-th code is taken to belong to the i-th
                // input name; if the server returns fewer items than names, indexing a missing
                // entry throws.
                for (int i = 0; i < cmname.Length; i++)
                {
                    result.Add(jo["result"][i]["u_code"].Value<string>());

                }
                return result.ToArray();
            }
            throw new Exception(jo["describe"].Value<string>());

        }
        /// <summary>
        /// 获取单个商品名称的特定编码
        /// </summary>
        /// <param name="cmname"></param>
        /// <returns></returns>
        public string MatchTaxCode(string cmname)
        {
            // With one name the batch call returns a one-element array, so its first element is
            // the code.
            string[] result = MatchTaxCode(new string[] { cmname });
            if (result.Length > 0)
                return result[0];
            return "";
        }
        /// <summary>
        /// 读取xml文件提交到诺诺服务中导入添加电子发票信息
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <returns></returns>
        public string UploadElectronicInvoice(string xmlFileName)
        {
            DataSet ds = new DataSet();
            // The file must load as exactly five tables: table 2, first row, supplies the invoice
            // header fields, and table 4 supplies one detail line per row.
            ds.ReadXml(xmlFileName);
            if (ds.Tables.Count != 5)
                throw new Exception("数据文件错误！");

            submit.Headers.Clear();

            submit.Headers.Add(new Parameter("compress", ""));
            submit.Headers.Add(new Parameter("appKey", AppKey));
            submit.Headers.Add(new Parameter("appRate", "10"));
            submit.Headers.Add(new Parameter("dataType", "JSON"));
            submit.Headers.Add(new Parameter("signMethod", "AES"));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));

            submit.Parameters.Clear();
            string time_stamp = GetTimeStamp().ToString();

            JObject public_body = new JObject();
            public_body["method"] = "nuonuo.electronInvoice.requestBilling";
            public_body["version"] = "1.0";
            public_body["timestamp"] = time_stamp;


            JObject private_body = new
                JObject();
            DataRow row = ds.Tables[2].Rows[0];
            private_body["pushMode"] = "-1";
            private_body["buyerPhone"] = "0";
            private_body["email"] = "";

            // Each direct string cast throws if the XML column is missing or holds no value, so
            // every column read here and in the detail loop must be present.
            private_body["buyerName"] = (string)row["GMF_MC"];
            private_body["buyerTaxNum"] = (string)row["GMF_NSRSBH"];
            private_body["buyerTel"] = "";
            private_body["buyerAdress"] = (string)row["GMF_DZDH"];
            private_body["buyerAccount"] = (string)row["GMF_YHZH"];

            private_body["orderNo"] = (string)row["FPQQLSH"];
            // The invoice date is the local time of this machine at submission, not a value from
            // the file.
            private_body["invoiceDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            private_body["clerk"] = (string)row["KPR"];

            private_body["salerTaxNum"] = (string)row["XSF_NSRSBH"];
            private_body["salerTel"] = (string)row["XSF_Tel"];
            private_body["salerAddress"] = (string)row["XSF_Address"];
            private_body["salerAccount"] = (string)row["XSF_YHZH"];

            private_body["invoiceType"] = "1";
            private_body["remark"] = (string)row["BZ"];
            private_body["payee"] = (string)row["SKR"];
            private_body["checker"] = (string)row["FHR"];

            private_body["invoiceCode"] = (string)row["YFP_DM"];
            private_body["invoiceNum"] = (string)row["YFP_HM"];
            private_body["listFlag"] = "0";

            private_body["listName"] = "详见销货清单";
            private_body["proxyInvoiceFlag"] = "0";
            private_body["departmentId"] = null;
            private_body["clerkId"] = null;




            JArray _ja = new JArray();
            foreach (DataRow rowm in ds.Tables[4].Rows)
            {

                JObject _jo = new JObject();
                _jo["goodsName"] = (string)rowm["XMMC"];
                _jo["num"] = (string)rowm["XMSL"];
                _jo["withTaxFlag"] = "0";
                _jo["price"] = (string)rowm["XMDJ"];
                _jo["tax"] = (string)rowm["SE"];
                // Tax-included amount is net plus tax, formatted to two decimals; XMJE "100.00"
                // and SE "13.00" give "113.00". Both strings are parsed with the current culture.
                _jo["taxIncludedAmount"] = (Convert.ToDecimal((string)rowm["XMJE"]) + Convert.ToDecimal((string)rowm["SE"])).ToString("0.00");
                _jo["taxExcludedAmount"] = (string)rowm["XMJE"];
                _jo["taxRate"] = (string)rowm["SL"];
                _jo["specType"] = (string)rowm["GGXH"];
                _jo["unit"] = (string)rowm["DW"];
                _jo["goodsCode"] = (string)rowm["SPBM"];
                _jo["selfCode"] = null;
                _jo["invoiceLineProperty"] = (string)rowm["FPHXZ"];
                _jo["favouredPolicyFlag"] = (string)rowm["YHZCBS"];
                _jo["favouredPolicyName"] = (string)rowm["ZZSTSGL"];
                _jo["zeroRateFlag"] = (string)rowm["LSLBS"];
                _jo["deduction"] = (string)rowm["KCE"];

                _ja.Add(_jo);
            }

            private_body["invoiceDetail"] = _ja;
            JObject jo1 = new JObject();
            // The invoice body is nested under an order key before MakeParam wraps it in
            // servicedata.
            jo1.Add("order", private_body);
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("param", System.Web.HttpUtility.UrlEncode(MakeParam(public_body, jo1), System.Text.Encoding.UTF8)));
            submit.Method = "POST";

            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl;
            string reqdata = submit.Submit();

            JObject jo = JObject.Parse(System.Web.HttpUtility.UrlDecode(reqdata, Encoding.UTF8));
            // On success the server's invoice serial number is returned; GetElectronicInvoice and
            // DownloadElectronicInvoice take such numbers as input.
            if ((jo["code"].Value<string>()) == "E0000")
            {

                return jo["result"]["invoiceSerialNum"].Value<string>();
            }
            throw new Exception(jo["describe"].Value<string>());

        }
        /// <summary>
        /// 读取中转地址的网页，得到图片文件的实际地址
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string ReadImageFileUrl(string url)
        {
            submit.Headers.Clear();

            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "application/x-www-form-urlencoded";

            // This sets automatic redirects on the shared submit, and no other method here sets it
            // back.
            submit.AllowAutoRedirect = true;
            if (!url.ToLower().StartsWith("http:") && !url.ToLower().StartsWith("https:"))
                url = "https://" + url;
            submit.ActionPageString = url;
            string reqdata = submit.Submit();

            // The pattern needs a CRLF right after the hidden input tag, and the greedy capture
            // takes everything between the value quote and the last quote before the closing tag;
            // with no match the method returns an empty string.
            System.Text.RegularExpressions.Regex matchnum = new System.Text.RegularExpressions.Regex(
                @"<input type=""hidden"" name=""invoiceImgUrl"" value=""(?<proto>.*)""/>" + "\r\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase
                );

            System.Text.RegularExpressions.Match ma = matchnum.Match(reqdata);
            if (ma.Success)
            {
                return ma.Result("${proto}");
            }
            return "";
        }
        /// <summary>
        /// 获取电子发票的数据和图片信息
        /// </summary>
        /// <param name="fpqqlsh"></param>
        /// <returns></returns>
        public DataTable GetElectronicInvoice(string[] fpqqlsh)
        {
            // Every string column defaults to "", so cpcode and bsm, which nothing here fills,
            // read as ""; kprq has no default and stays DBNull until it is set.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string)); dt.Columns["cpcode"].DefaultValue = "";
            dt.Columns.Add("bsm", typeof(string)); dt.Columns["bsm"].DefaultValue = "";
            dt.Columns.Add("fpqqlsh", typeof(string)); dt.Columns["fpqqlsh"].DefaultValue = "";
            dt.Columns.Add("fp_dm", typeof(string)); dt.Columns["fp_dm"].DefaultValue = "";
            dt.Columns.Add("inv_no", typeof(string)); dt.Columns["inv_no"].DefaultValue = "";
            dt.Columns.Add("kprq", typeof(DateTime));
            dt.Columns.Add("invoiceFileUrl", typeof(string)); dt.Columns["invoiceFileUrl"].DefaultValue = "";
            dt.Columns.Add("invoiceImageUrl", typeof(string)); dt.Columns["invoiceImageUrl"].DefaultValue = "";
            dt.Columns.Add("statusMsg", typeof(string)); dt.Columns["statusMsg"].DefaultValue = "";
            dt.TableName = "data";
            dt.AcceptChanges();

            submit.Headers.Clear();

            submit.Headers.Add(new Parameter("compress", ""));
            submit.Headers.Add(new Parameter("appKey", AppKey));
            submit.Headers.Add(new Parameter("appRate", "10"));
            submit.Headers.Add(new Parameter("dataType", "JSON"));
            submit.Headers.Add(new Parameter("signMethod", "AES"));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));

            submit.Parameters.Clear();
            string time_stamp = GetTimeStamp().ToString();

            JObject public_body = new JObject();
            public_body["method"] = "nuonuo.electronInvoice.CheckEInvoice";
            public_body["version"] = "1.0";
            public_body["timestamp"] = time_stamp;


            JObject private_body = new
                JObject();

            JArray _ja = new JArray();
            for (int i = 0; i < fpqqlsh.Length; i++)
                _ja.Add(fpqqlsh[i]);
            private_body.Add("invoiceSerialNum", _ja);

            submit.Parameters.Add(new Parameter("param", System.Web.HttpUtility.UrlEncode(MakeParam(public_body, private_body), System.Text.Encoding.UTF8)));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl;
            string reqdata = submit.Submit();

            JObject jo = JObject.Parse(System.Web.HttpUtility.UrlDecode(reqdata, Encoding.UTF8));
            if ((jo["code"].Value<string>()) == "E0000")
            {
                // Any result whose statusMsg contains 失败 throws its resultMsg at once, so no table
                // is returned, not even for the rows already built.
                for (int i = 0; i < (jo["result"] as JArray).Count; i++)
                {
                    DataRow row = dt.NewRow();

                    if (jo["result"][i]["statusMsg"].Value<string>().IndexOf("失败") >= 0)
                        throw new Exception(jo["result"][i]["resultMsg"].Value<string>());

                    row["fpqqlsh"] = jo["result"][i]["invoiceSerialNum"].Value<string>();
                    row["fp_dm"] = jo["result"][i]["invoiceCode"].Value<string>();
                    row["inv_no"] = jo["result"][i]["invoiceNum"].Value<string>();
                    // Only the first ten characters are parsed, as yyyy-MM-dd, which keeps just
                    // the date part; a shorter string makes Substring throw.
                    row["kprq"] = DateTime.ParseExact(jo["result"][i]["invoiceDate"].Value<string>().Substring(0, 10), "yyyy-MM-dd", null);
                    row["invoiceFileUrl"] = jo["result"][i]["invoiceFileUrl"].Value<string>();
                    // Each row makes a second HTTP GET through the shared submit to resolve the
                    // real image address, and that call clears its headers and parameters.
                    row["invoiceImageUrl"] = ReadImageFileUrl(jo["result"][i]["invoiceImageUrl"].Value<string>());
                    row["statusMsg"] = jo["result"][i]["statusMsg"].Value<string>();
                    dt.Rows.Add(row);
                }
                return dt;
            }
            throw new Exception(jo["describe"].Value<string>());

        }
        /// <summary>
        /// 获取电子发票的文件url
        /// </summary>
        /// <param name="fpqqlsh"></param>
        /// <returns></returns>
        public string[] DownloadElectronicInvoice(string[] fpqqlsh)
        {
            submit.Headers.Clear();

            submit.Headers.Add(new Parameter("compress", ""));
            submit.Headers.Add(new Parameter("appKey", AppKey));
            submit.Headers.Add(new Parameter("appRate", "10"));
            submit.Headers.Add(new Parameter("dataType", "JSON"));
            submit.Headers.Add(new Parameter("signMethod", "AES"));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));

            submit.Parameters.Clear();
            string time_stamp = GetTimeStamp().ToString();

            JObject public_body = new JObject();
            public_body["method"] = "nuonuo.electronInvoice.CheckEInvoice";
            public_body["version"] = "1.0";
            public_body["timestamp"] = time_stamp;


            JObject private_body = new
                JObject();

            JArray _ja = new JArray();
            for (int i = 0; i < fpqqlsh.Length; i++)
                _ja.Add(fpqqlsh[i]);
            private_body.Add("invoiceSerialNum", _ja);
            submit.Parameters.Add(new Parameter("param", System.Web.HttpUtility.UrlEncode(MakeParam(public_body, private_body), System.Text.Encoding.UTF8)));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl;
            string reqdata = submit.Submit();

            JObject jo = JObject.Parse(System.Web.HttpUtility.UrlDecode(reqdata, Encoding.UTF8));
            // Same query as GetElectronicInvoice, but only invoiceFileUrl is taken from each
            // result, with no check of statusMsg, so the array keeps the server's order and
            // length.
            if ((jo["code"].Value<string>()) == "E0000")
            {
                string[] result = new string[(jo["result"] as JArray).Count];
                for (int i = 0; i < result.Length; i++)
                    result[i] = jo["result"][i]["invoiceFileUrl"].Value<string>();
                return result;
            }
            throw new Exception(jo["describe"].Value<string>());
        }
        #endregion 主要接口函数
    }
}
