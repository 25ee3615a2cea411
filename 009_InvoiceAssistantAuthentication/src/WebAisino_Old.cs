/*
 * Wraps an invoicing open-platform HTTP API: it obtains an OAuth-style access token, then sends
 * AES-encrypted JSON requests to match tax classification codes, issue electronic invoices from an
 * XML data file, and query issued invoices by serial number. One WebSubmit instance and one cookie
 * container are shared by every call, so each method clears and refills the headers and parameters
 * before submitting. GetAccessToken must run first, because every later API call sends AppToken
 * and AppNsrsbh as headers. Request bodies are assembled by MakeParam, which wraps the public and
 * private JSON parts and encrypts them with AppSecret as the AES key.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web;
using System.Text.RegularExpressions;

namespace InvoiceAssistant.Authentication
{
    public class WebAisino_Old
    {
        /// <summary>
        /// Shared HTTP client. Settings such as Method, ContentType, Encoding and AllowAutoRedirect
        /// stay set between calls unless a method overwrites them.
        /// </summary>
        WebSubmit submit;
        /// <summary>
        /// Keeps cookies across every request made through submit, including the invoice image page
        /// fetches.
        /// </summary>
        private CookieContainer cookieContainer;

        /// <summary>
        /// Chains to the three-argument constructor with an empty tax number, so the userTax header
        /// is empty until AppNsrsbh is set.
        /// </summary>
        public WebAisino_Old(String appKey, String appSecret)
            : this(appKey, appSecret, "")
        {

        }
        private String appkey = "";
        private String appsecret = "";
        /// <summary>
        /// Filled by GetAccessToken and sent as the accessToken header by every later API call.
        /// </summary>
        private String apptoken = "";
        private String appnsrsbh = "";
        private String ActionUrl = "https://sdk.jss.com.cn/openPlatform/services";
        /// <summary>
        /// Prepares the shared client with a browser user agent, a fresh cookie container and UTF-8
        /// encoding. No network call is made here.
        /// </summary>
        public WebAisino_Old(String appKey, String appSecret, String appNsrsbh)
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
        public String AppKey
        {
            get
            {
                return appkey;
            }
            set
            {
                appkey = value;
            }
        }
        public String AppSecret
        {
            get
            {
                return appsecret;
            }
            set
            {
                appsecret = value;
            }
        }
        public String AppToken
        {
            get
            {
                return apptoken;
            }
            set
            {
                apptoken = value;
            }
        }
        public String AppNsrsbh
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
        /// <summary>
        /// Milliseconds since the Unix epoch in UTC, truncated; 1.5 seconds past the epoch gives
        /// 1500. Each request uses it for both the public and the private timestamp.
        /// </summary>
        long GetTimeStamp()
        {
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1,0,0,0);
            long millis= (long)ts.TotalMilliseconds;
            return millis;
        }

        

        /// <summary>
        /// 客户端凭证方式获取accessToken
        /// </summary>
        public String GetAccessToken()
        {

            // The token call sends its credentials as form fields and no custom headers, so any
            // headers left from an earlier API call are removed.
            submit.Headers.Clear();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("client_id", AppKey));
            submit.Parameters.Add(new Parameter("client_secret", AppSecret));
            submit.Parameters.Add(new Parameter("grant_type", "client_credentials"));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = "https://open.jss.com.cn/accessToken";
            String result = submit.Submit();
            // Parsing happens outside the try block, so a response that is not JSON throws a
            // JsonReaderException rather than the error_description message.
            JObject ok = JObject.Parse(result);
            try
            {
                AppToken = ok["access_token"].Value<String>();
                return AppToken;
            }
            catch
            {
                // Any failure reading access_token is rethrown with the server's error_description
                // as the message.
                throw new Exception(ok["error_description"].Value<String>());
            }
        }
            
        /// <summary>
        /// ECB mode with PKCS7 padding, with the key taken from the UTF-8 bytes of the given
        /// string; the key must therefore be 16, 24 or 32 bytes long, or the cipher rejects it.
        /// Returns null for null or empty input, and Base64 text otherwise.
        /// </summary>
        String AesEncrypt(String str,string key)
        {
            if (String.IsNullOrEmpty(str)) return null;
            Byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            ICryptoTransform cTransform = rm.CreateEncryptor();
            Byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        /// <summary>
        /// Inverse of AesEncrypt: expects Base64 input and the same key, and returns the UTF-8
        /// text.
        /// </summary>
        String AesDecrypt(String str, string key)
        {
            if (String.IsNullOrEmpty(str)) return null;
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
        /// Produces the JSON {"private":{"servicedata":[privateData]},"public":publicData},
        /// encrypts its text with AppSecret and URL-encodes the Base64 result. Callers URL-encode
        /// this value a second time when they add it as the "param" form field.
        /// </summary>
        String MakeParam(JObject publicData,JObject privateData)
        {
            JObject _private = new JObject();
            _private.Add("servicedata", new JArray() { privateData });
            JObject request = new JObject();
            request.Add("private",_private);
            request.Add("public", publicData);
            String req = request.ToString();
            return HttpUtility.UrlEncode(AesEncrypt(req, AppSecret),Encoding.UTF8);
        }
        /// <summary>
        /// 开票前，匹配税收分类编码
        /// </summary>
        /// <param name="cmname"></param>
        /// <returns></returns>
        public String[] MatchTaxCode(String[] cmname)
        {
            
            // Headers are rebuilt for each call because submit is shared; the accessToken header
            // needs GetAccessToken to have run already.
            submit.Headers.Clear();

            submit.Headers.Add(new Parameter("compress", ""));
            submit.Headers.Add(new Parameter("appKey", AppKey));
            submit.Headers.Add(new Parameter("appRate", "10"));
            submit.Headers.Add(new Parameter("dataType", "JSON"));
            submit.Headers.Add(new Parameter("signMethod", "AES"));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            submit.Parameters.Clear();
            String time = GetTimeStamp().ToString();
            JObject request = new JObject();
            request["method"] = "nuonuo.smartCoding.batchTaxCode";
            request["version"] = "1.0";
            request["timestamp"] = time;
            JObject privData = new JObject();
            privData["service"] = "batchQueryCodeDK";
            // Sent as a literal value in the private part.
            privData["tax_num"]="000000000000000000";
            privData["timestamp"] = time;
            JArray ja = new JArray();
            // Each name becomes one item whose u_num is its 1-based position; for {"A","B"}, A
            // gets "1" and B gets "2".
            for(int i=0;i<cmname.Length;i++)
            {
                JObject jo = new JObject();
                jo["u_category"]="货物";
                jo["u_name"] = cmname[i];
                jo["u_num"] = (i+1).ToString();
                jo["u_type"] = "";
                ja.Add(jo);
            }
            privData.Add("param", ja);
            submit.Parameters.Add(new Parameter("param",
                HttpUtility.UrlEncode(MakeParam(request,privData),Encoding.UTF8)));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl;
            String result = submit.Submit();
            // The response is URL-decoded before parsing. This service reports success as "I0000",
            // unlike the invoice calls, which check for "E0000".
            JObject ok = JObject.Parse(HttpUtility.UrlDecode(result,Encoding.UTF8));
            if((String)ok["code"]=="I0000")
            {
                List<String> sb = new List<String>();
                // Codes are read by position, so the result array must have at least as many
                // entries as the names sent, in the same order; otherwise indexing fails.
                for (int i = 0; i < cmname.Length; i++)
                {
                    sb.Add((String)ok["result"][i]["u_code"]);
                }
                return sb.ToArray();
            }
            else
                throw new Exception((String)ok["describe"]);
        }

        /// <summary>
        /// Single-name form: sends a one-element batch and returns its code.
        /// </summary>
        public String MatchTaxCode(String cmname)
        {
            String[] ret = MatchTaxCode(new String[] { cmname });
            if (ret.Length > 0) return ret[0];
            else return "";
        }

        /// <summary>
        /// 电子发票开具
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <returns>成功返回流水号</returns>
        public String UploadElectronicInvoice(String xmlFileName)
        {
            // The XML must load as exactly five tables. Table 2 supplies the buyer and seller
            // header from its first row, and table 4 supplies one invoice line per row.
            DataSet ds = new DataSet();
            ds.ReadXml(xmlFileName);
            if (ds.Tables.Count != 5) throw new Exception("数据文件错误！");
            submit.Headers.Clear();

            submit.Headers.Add(new Parameter("compress", ""));
            submit.Headers.Add(new Parameter("appKey", AppKey));
            submit.Headers.Add(new Parameter("appRate", "10"));
            submit.Headers.Add(new Parameter("dataType", "JSON"));
            submit.Headers.Add(new Parameter("signMethod", "AES"));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));


            submit.Parameters.Clear();
            String time = GetTimeStamp().ToString();
            JObject request = new JObject();
            request["method"] = "nuonuo.electronInvoice.requestBilling";
            request["version"] = "1.0";
            request["timestamp"] = time;
            JObject order = new JObject();
            // Each (String) cast needs the named column to exist and the value to be a string; a
            // missing column throws ArgumentException, and a DBNull value throws
            // InvalidCastException.
            DataRow dr = ds.Tables[2].Rows[0];
            order["pushMode"] = "-1";
            order["buyerPhone"] = "0";
            order["email"] = "";
            order["buyerName"] = (String)dr["GMF_MC"];
            order["buyerTaxNum"] = (String)dr["GMF_NSRSBH"];
            order["buyerTel"] = "";
            order["buyerAdress"] = (String)dr["GMF_DZDH"];
            order["buyerAccount"] = (String)dr["GMF_YHZH"];
            order["orderNo"] = (String)dr["FPQQLSH"];
            // The invoice date is the local clock at submission time, not a value from the file.
            order["invoiceDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            order["clerk"] =(String)dr["KPR"];
            order["salerTaxNum"] = (String)dr["XSF_NSRSBH"];
            order["salerTel"] = (String)dr["XSF_Tel"];
            order["salerAddress"] = (String)dr["XSF_Address"];
            order["salerAccount"] = (String)dr["XSF_YHZH"];
            order["invoiceType"]="1";
            order["remark"] = (String)dr["BZ"];
            order["payee"] = (String)dr["SKR"];
            order["checker"] = (String)dr["FHR"];
            order["invoiceCode"] = (String)dr["YFP_DM"];
            order["invoiceNum"] = (String)dr["YFP_HM"];
            order["listFlag"] = "0";
            order["listName"] = "详见销货清单";
            order["proxyInvoiceFlag"] = "0";
            order["departmentId"] = null;
            order["clerkId"] = null;
            
            JArray invoiceDetail = new JArray();
            foreach(DataRow dri in ds.Tables[4].Rows)
            {
                JObject item = new JObject();
                item["goodsName"]= (String)dri["XMMC"];
                item["num"]= (String)dri["XMSL"];
                item["withTaxFlag"]="0";
            item["price"]= (String)dri["XMDJ"];
            item["tax"]= (String)dri["SE"];
            // The tax-included amount is the net amount plus tax, parsed with the current culture;
            // XMJE "100" and SE "13" give "113.00".
            item["taxIncludedAmount"]=(Convert.ToDecimal((String)dri["XMJE"])+Convert.ToDecimal((String)dri["SE"])).ToString("0.00");
            item["taxExcludedAmount"]= (String)dri["XMJE"];
            item["taxRate"]=(String)dri["SL"];
            item["specType"]=(String)dri["GGXH"];
            item["unit"]= (String)dri["DW"];
            item["goodsCode"]= (String)dri["SPBM"];
            item["selfCode"]=null;
            item["invoiceLineProperty"]= (String)dri["FPHXZ"];
            item["favouredPolicyFlag"]= (String)dri["YHZCBS"];
            item["favouredPolicyName"]= (String)dri["ZZSTSGL"];
            item["zeroRateFlag"]= (String)dri["LSLBS"];
            item["deduction"]= (String)dri["KCE"];
                invoiceDetail.Add(item);
            }
            order["invoiceDetail"] = invoiceDetail;

            JObject privData = new JObject();
            privData.Add("order",order);

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("param", 
                HttpUtility.UrlEncode(MakeParam(request, privData),Encoding.UTF8)));

            submit.Method = "POST";
            // Encoding is set again here; the constructor already sets it to UTF-8.
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl;
            String result = submit.Submit();
            JObject ok = JObject.Parse(HttpUtility.UrlDecode(result,Encoding.UTF8));
            // On success the service returns a serial number, which GetElectronicInvoice and
            // DownloadElectronicInvoice take as input.
            if ((String)ok["code"] == "E0000")
                return (String)ok["result"]["invoiceSerialNum"];
            else
                throw new Exception((String)ok["describe"]);
        }
        /// <summary>
        /// 从提供的路径URL文本中获取文件路径
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string ReadImageFileUrl(string url)
        {
            // Used by GetElectronicInvoice for each queried invoice. It changes the shared client
            // to GET with auto-redirect on, and the redirect setting stays on for later calls.
            submit.Headers.Clear();
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.AllowAutoRedirect = true;
            String lowerUrl = url.ToLower();
            if (!lowerUrl.StartsWith("http:") && !lowerUrl.StartsWith("https:"))
                url = "https://" + url;
            submit.ActionPageString = url;
            String result = submit.Submit();

            // Reads the value attribute of the hidden invoiceImgUrl input, which must be written
            // exactly in this form and followed by CRLF. The greedy .* stays within one line but
            // may run to the last quote-slash-bracket on it.
            Regex imageUrlRegex = new Regex("<input type=\"hidden\" name=\"invoiceImgUrl\" value=\"(?<proto>.*)\"/>\r\n", RegexOptions.IgnoreCase);

            Match match = imageUrlRegex.Match(result);

            if (match.Success)
            {
                return match.Result("${proto}");
            }
            else return "";
        }

        /// <summary>
        /// 使用流水号获取电子发票信息
        /// </summary>
        /// <param name="fpqqlsh"></param>
        /// <returns></returns>
        public DataTable GetElectronicInvoice(String[] fpqqlsh)
        {
            // String columns default to "", while kprq has no default and stays DBNull until it is
            // set.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode",typeof(String));dt.Columns["cpcode"].DefaultValue = "";
            dt.Columns.Add("bsm", typeof(String)); dt.Columns["bsm"].DefaultValue = "";
            dt.Columns.Add("fpqqlsh", typeof(String));dt.Columns["fpqqlsh"].DefaultValue = "";
            dt.Columns.Add("fp_dm", typeof(String));dt.Columns["fp_dm"].DefaultValue = "";
            dt.Columns.Add("inv_no", typeof(String));dt.Columns["inv_no"].DefaultValue = "";
            dt.Columns.Add("kprq", typeof(DateTime));
            dt.Columns.Add("invoiceFileUrl", typeof(String)); dt.Columns["invoiceFileUrl"].DefaultValue = "";
            dt.Columns.Add("invoiceImageUrl", typeof(String)); dt.Columns["invoiceImageUrl"].DefaultValue = "";
            dt.Columns.Add("statusMsg", typeof(String));dt.Columns["statusMsg"].DefaultValue = "";
            dt.TableName = "data";
            dt.AcceptChanges();
            // The header set and request body are the same ones DownloadElectronicInvoice sends;
            // only the handling of the result differs.
            submit.Headers.Clear();

            submit.Headers.Add(new Parameter("compress", ""));
            submit.Headers.Add(new Parameter("appKey", AppKey));
            submit.Headers.Add(new Parameter("appRate", "10"));
            submit.Headers.Add(new Parameter("dataType", "JSON"));
            submit.Headers.Add(new Parameter("signMethod", "AES"));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));


            submit.Parameters.Clear();
            String time = GetTimeStamp().ToString();
            JObject request = new JObject();
            request["method"] = "nuonuo.electronInvoice.CheckEInvoice";
            request["version"] = "1.0";
            request["timestamp"] = time;
            JObject order = new JObject();
            JArray fpqqlshs = new JArray();
            for(int i=0;i<fpqqlsh.Length;i++)
            {
                fpqqlshs.Add(fpqqlsh[i]);
            }
            order.Add("invoiceSerialNum",fpqqlshs);
            
            submit.Parameters.Add(new Parameter("param",
                HttpUtility.UrlEncode(MakeParam(request, order),Encoding.UTF8)));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl;
            String result = submit.Submit();
            JObject ok = JObject.Parse(HttpUtility.UrlDecode(result,Encoding.UTF8));
            // Rows are added in response order. The first result whose statusMsg contains "失败"
            // throws its resultMsg, and rows built so far are discarded.
            if ((String)ok["code"] == "E0000")
            {
                for (int i = 0; i < ((JArray)ok["result"]).Count; i++)
                {
                    DataRow row = dt.NewRow();
                    if(((String)ok["result"][i]["statusMsg"]).IndexOf("失败")>= 0)
                    {
                        throw new Exception((String)ok["result"][i]["resultMsg"]);
                    }
                    row["fpqqlsh"] = (String)ok["result"][i]["invoiceSerialNum"];
                    row["fp_dm"] = (String)ok["result"][i]["invoiceCode"];
                    row["inv_no"] = (String)ok["result"][i]["invoiceNum"];
                    // Only the first ten characters are parsed, so a "yyyy-MM-dd HH:mm:ss" value
                    // keeps just its date part; a shorter string makes Substring throw.
                    row["kprq"] = DateTime.ParseExact(((String)ok["result"][i]["invoiceDate"]).Substring(0, 10), "yyyy-MM-dd", null);
                    row["invoiceFileUrl"] = (String)ok["result"][i]["invoiceFileUrl"];
                    // Fetches the page at the returned image address and stores the URL extracted
                    // from it, or "" if nothing matched. This makes one extra HTTP request per
                    // row.
                    row["invoiceImageUrl"] = ReadImageFileUrl((String)ok["result"][i]["invoiceImageUrl"]);
                    row["statusMsg"] =(String)ok["result"][i]["statusMsg"];
                    dt.Rows.Add(row);
                }
                return dt;
            }
            else
                throw new Exception((String)ok["describe"]);
        }
      
        /// <summary>
        /// Sends the same query as GetElectronicInvoice but returns only the invoice file URLs, in
        /// response order. An entry is null where a result lacks invoiceFileUrl, and the per-result
        /// status is not checked.
        /// </summary>
        public String[] DownloadElectronicInvoice(String[] fpqqlsh)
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
            String time = GetTimeStamp().ToString();
            JObject request = new JObject();
            request["method"] = "nuonuo.electronInvoice.CheckEInvoice";
            request["version"] = "1.0";
            request["timestamp"] = time;
            JObject order = new JObject();
            JArray fpqqlshs = new JArray();
            for (int i = 0; i < fpqqlsh.Length; i++)
            {
                fpqqlshs.Add(fpqqlsh[i]);
            }
            order.Add("invoiceSerialNum", fpqqlshs);

            submit.Parameters.Add(new Parameter("param",
                HttpUtility.UrlEncode(MakeParam(request, order), Encoding.UTF8)));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl;
            String result = submit.Submit();
            JObject ok = JObject.Parse(HttpUtility.UrlDecode(result, Encoding.UTF8));
            if ((String)ok["code"] == "E0000")
            {
                // The array is sized from the response, not from the serial numbers sent, so its
                // length follows what the service returns.
                String[] urls = new string[((JArray)ok["result"]).Count];
                for (int i = 0; i < urls.Length; i++)
                    urls[i] = (String)ok["result"][i]["invoiceFileUrl"];
                return urls;
            }
            else
                throw new Exception((String)ok["describe"]);
        }
    }
}
