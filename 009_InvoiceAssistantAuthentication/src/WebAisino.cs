/*
 * Wraps an online invoicing web API: it gets an access token, looks up tax classification codes,
 * submits an invoice read from an XML file, queries invoice results and fetches PDF links. One
 * WebSubmit and one CookieContainer are shared by every call, so each method resets the submit's
 * headers, parameters, method, content type and target before posting. Except for the token
 * request, every call signs its JSON body with GetNuonuoSign and sends the signature, the stored
 * token and the tax number as headers. The same senid, nonce and timestamp go into the query
 * string. GetAccessToken, or setting AppToken, must therefore come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

using Newtonsoft.Json;
using System.Web;
using System.Data;

namespace InvoiceAssistant.Authentication
{
    public class WebAisino
    {
        /// <summary>
        /// Request helper reused by every method; its Headers and Parameters carry over between
        /// calls unless cleared.
        /// </summary>
        private WebSubmit submit;
        /// <summary>
        /// One cookie jar kept for the object's lifetime, so cookies set by one response are sent
        /// on later requests.
        /// </summary>
        private CookieContainer cookieContainer;

        /// <summary>
        /// Leaves the tax number empty; it can be set later through AppNsrsbh before signed calls
        /// are made.
        /// </summary>
        public WebAisino(string appKey, string appSecret) :this(appKey,appSecret,"")
        {
          
        }

        private string appkey = "";
        private string appsecret = "";
        /// <summary>
        /// Filled by GetAccessToken and sent as the accessToken header on every signed request.
        /// </summary>
        private string apptoken = "";
        private string appnsrsbh = "";

        /// <summary>
        /// Signed requests go to this endpoint. GetNuonuoSign also takes its path segments from it,
        /// so it needs at least three segments after the host.
        /// </summary>
        private string ActionUrl = "https://sdk.nuonuo.com/open/v1/services";
        /// <summary>
        /// Sets up the shared submit once: a fixed browser user agent, the cookie jar and UTF-8
        /// encoding, which later calls rely on.
        /// </summary>
        public WebAisino(string appKey, string appSecret,string appNsrsbh)
        {
            appkey = appKey;
            appsecret = appSecret;
            appnsrsbh = appNsrsbh;
            this.submit = new WebSubmit();
            this.submit.UserAgent = @"User-Agent: Mozilla/5.0 (Windows NT 10.0; WOW64; Trident/7.0; rv:11.0) like Gecko";
            cookieContainer = new CookieContainer();
            this.submit.CookieContainer = cookieContainer;
            this.submit.Encoding = Encoding.UTF8;
        }

        public string AppKey
        {
            get { return appkey; }
            set { appkey = value; }
        }

        public string AppSecret
        {
            get { return appsecret; }
            set { appsecret = value; }
        }

        public string AppToken
        {
            get { return apptoken; }
            set { apptoken = value; }
        }

        public string AppNsrsbh
        {
            get { return appnsrsbh; }
            set { appnsrsbh = value; }
        }


        /// <summary>
        /// Returns Unix time in seconds. The millisecond total is divided by 1000 and rounded by
        /// Convert.ToInt64, so 1700000000.6 s becomes 1700000001.
        /// </summary>
        private long GetTimeStamp()
        {
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds / 1000);
        }

        /// <summary>
        /// Builds the signature string a, l, p, k, i, n, t, f in that fixed order and returns the
        /// Base64 HMAC-SHA1 of it, keyed with the UTF-8 bytes of secret. The body must be the exact
        /// text that is later posted, or the signature will not match it.
        /// </summary>
        private string GetNuonuoSign(string url, string secret, string appKey, string senid, string nonce, string body, string timestamp)
        {
            Uri myUri = new Uri(url);
            string path = myUri.AbsolutePath;
            // For the path "/open/v1/services", Split gives ["", "open", "v1", "services"], so
            // a=services, l=v1 and p=open. A path with fewer segments throws
            // IndexOutOfRangeException.
            string[] ss = path.Split('/');
            StringBuilder sb = new StringBuilder();
            //顺序是：Action方法名、list实体名、page模块名、appKey App标识
            sb.Append("a=" + ss[3]).Append("&l=" + ss[2]).Append("&p=" + ss[1])
                .Append("&k=" + appKey).Append("&i=" + senid).Append("&n=" + nonce).Append("&t=" + timestamp)
                .Append("&f=" + body);
            string paramString = sb.ToString();
            Encoding encode = Encoding.UTF8;
            try
            {
                byte[] key = encode.GetBytes(secret);
                System.Security.Cryptography.HMACSHA1 hmac = new System.Security.Cryptography.HMACSHA1(key);
                byte[] message = encode.GetBytes(paramString);
                byte[] hashValue = hmac.ComputeHash(message);
                return Convert.ToBase64String(hashValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        

        /// <summary>
        /// Posts the app key and secret as form fields in a client-credentials grant and stores the
        /// returned access_token in AppToken for later signed calls.
        /// </summary>
        public string GetAccessToken()
        {
            // Clears whatever the previous call left on the shared submit, so stale signature
            // headers are not sent with the token request.
            this.submit.Headers.Clear();
            this.submit.Parameters.Clear();

            this.submit.Parameters.Add(new Parameter("client_id", this.AppKey));
            this.submit.Parameters.Add(new Parameter("client_secret", this.AppSecret));
            this.submit.Parameters.Add(new Parameter("grant_type", "client_credentials"));
            this.submit.Method = "POST";
            this.submit.ContentType = @"application/x-www-form-urlencoded";
            this.submit.ActionPageString = "https://open.jss.com.cn/accessToken";
            string html = this.submit.Submit();
            JObject jo = JObject.Parse(html);

            // A response without access_token makes the read throw. The catch replaces that error
            // with the server's error_description, which throws in turn if that field is missing
            // as well.
            try
            {
                this.AppToken = jo["access_token"].Value<string>();
                return this.AppToken;
            }
            catch
            {
                throw new Exception(jo["error_description"].Value<string>());
            }
        }

        /// <summary>
        /// 批量获取商品分类编码
        /// </summary>
        public string[] MatchTaxCode(string[] cmname)
        {
            // The same timestamp string is used in the signature and in the query string; the two
            // must match.
            string timestamp = GetTimeStamp().ToString();
            JObject outjo1 = new JObject();
            outjo1["service"] = "batchQueryCodeDK";
            outjo1["tax_num"] = "91330000000000000X";
            outjo1["timestamp"] = timestamp;
            JArray ja = new JArray();
            // u_num numbers the items from 1 in input order. An empty array sends an empty param
            // list.
            for (int i = 0; i < cmname.Length; i++)
            {
                JObject jo = new JObject();
                jo["u_category"] = "货物";
                jo["u_name"] = cmname[i];
                jo["u_num"] = (i + 1).ToString();
                jo["u_type"] = "";
                ja.Add(jo);
            }

            outjo1.Add("param", ja);
            // Random.Next excludes its upper bound, so the nonce falls between 10000 and
            // 999999999.
            string nonce = new Random().Next(10000, 1000000000).ToString();
            // A GUID is 36 characters with four hyphens; without them, exactly 32 hex characters
            // remain, so Substring keeps all of them.
            string senid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);
            string method = "nuonuo.smartCoding.batchTaxCode";
            string sdkver = "1.0.1";//版本号
            // The body is signed as outjo1.ToString(), and the same call below produces identical
            // text for the posted parameter.
            string sign = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senid, nonce, outjo1.ToString(), timestamp);

            this.submit.Headers.Clear();
            this.submit.Headers.Add(new Parameter("X-Nuonuo-Sign", sign));
            this.submit.Headers.Add(new Parameter("accessToken", AppToken));
            this.submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            this.submit.Headers.Add(new Parameter("method", method));
            this.submit.Headers.Add(new Parameter("sdkVer", sdkver));

            this.submit.Parameters.Clear();

            // The JSON body is added as one parameter with an empty name.
            this.submit.Parameters.Add(new Parameter("", outjo1.ToString()));


            this.submit.Method = "POST";
            this.submit.ContentType = @"application/x-www-form-urlencoded";

            // The query string repeats the senid, nonce, timestamp and appkey values that went
            // into the signature.
            this.submit.ActionPageString = ActionUrl + "?senid=" + senid + "&nonce=" + nonce + "&timestamp=" + timestamp + "&appkey=" + AppKey;
            string html = this.submit.Submit();
            // The response is URL-decoded before parsing. This service reports success with
            // "I0000"; the invoice calls below check for "E0000".
            JObject jo1 = JObject.Parse(HttpUtility.UrlDecode(html, Encoding.UTF8));
            if (jo1["code"].Value<string>() == "I0000")
            {
                List<string> TabCode = new List<string>();
                // The codes are read by position, so result must hold at least one entry per input
                // name, in request order; otherwise indexing fails.
                for (int i = 0; i < cmname.Length; i++)
                {
                    TabCode.Add(jo1["result"][i]["u_code"].Value<string>());
                }

                return TabCode.ToArray();
            }
            else
                throw new Exception(jo1["describe"].Value<string>());
        }

        /// <summary>
        /// Wraps the batch form for one name. Any error from the batch call propagates unchanged.
        /// </summary>
        public string MatchTaxCode(string cmname)
        {
            string[] tabCode = this.MatchTaxCode(new string[] { cmname });
            if (tabCode.Length > 0)
                return tabCode[0];
            return "";
        }

        /// <summary>
        /// Reads an XML file into a DataSet, maps it into an order object, posts it and returns the
        /// invoiceSerialNum that the query methods below take.
        /// </summary>
        public string UploadElectronicInvoice(string xmlFileName)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(xmlFileName);
            // The file must produce exactly five tables. Only table 2, for the header, and table
            // 4, for the line items, are read.
            if (ds.Tables.Count != 5)
            {
                throw new Exception("数据文件错误！");
            }

            JObject outjo = new JObject();
            // Only the first row of table 2 is used. The (string) casts throw if a column is
            // missing or holds DBNull.
            DataRow dr = ds.Tables[2].Rows[0];

            outjo["pushMode"] = "-1";   // 推送方式，-1或者空值表示不推送，1表示邮件推送，0表示短信推送
            outjo["buyerPhone"] = "0";
            outjo["email"] = "";
            outjo["buyerName"] = (string)dr["GMF_MC"];
            outjo["buyerTaxNum"] = (string)dr["GMF_NSRSBH"];

            outjo["buyerTel"] = "";
            outjo["buyerAdress"] = (string)dr["GMF_DZDH"];
            outjo["buyerAccount"] = (string)dr["GMF_YHZH"];
            outjo["orderNo"] = (string)dr["FPQQLSH"];
            // The invoice date is the local machine time when the call is made, not a value from
            // the file.
            outjo["invoiceDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            outjo["clerk"] = (string)dr["KPR"];
            outjo["salerTaxNum"] = (string)dr["XSF_NSRSBH"];
            outjo["salerTel"] = (string)dr["XSF_Tel"];
            outjo["salerAddress"] = (string)dr["XSF_Address"];
            outjo["salerAccount"] = (string)dr["XSF_YHZH"];

            outjo["invoiceType"] = "1";
            outjo["remark"] = (string)dr["BZ"];
            outjo["payee"] = (string)dr["SKR"];
            outjo["checker"] = (string)dr["FHR"];
            outjo["invoiceCode"] = (string)dr["YFP_DM"];
            outjo["invoiceNum"] = (string)dr["YFP_HM"];

            outjo["listFlag"] = "0";// listFlag 0表示无清单，1表示有清单
            outjo["listName"] = "详见销货清单";

            outjo["proxyInvoiceFlag"] = "0";  // 代开标识，1表示是代开，0表示自开
            outjo["departmentId"] = null;//所属部门id
            outjo["clerkId"] = null;     //开票员ID

            JArray ja = new JArray();
            // Each row of table 4 becomes one invoiceDetail entry, in row order.
            foreach (DataRow mrow in ds.Tables[4].Rows)
            {
                JObject mo = new JObject();
                mo["goodsName"] = (string)mrow["XMMC"];
                mo["num"] = (string)mrow["XMSL"];
                mo["withTaxFlag"] = "0";
                mo["price"] = (string)mrow["XMDJ"];
                mo["tax"] = (string)mrow["SE"];
                // The tax-included amount is XMJE plus SE, formatted with two decimals; for
                // example "100" and "13" give "113.00".
                mo["taxIncludedAmount"] = (Convert.ToDecimal((string)mrow["XMJE"]) + Convert.ToDecimal((string)mrow["SE"])).ToString("0.00");
                mo["taxExcludedAmount"] = (string)mrow["XMJE"];
                mo["taxRate"] = (string)mrow["SL"];
                mo["specType"] = (string)mrow["GGXH"];
                mo["unit"] = (string)mrow["DW"];
                mo["goodsCode"] = (string)mrow["SPBM"];
                mo["selfCode"] = null;
                mo["invoiceLineProperty"] = (string)mrow["FPHXZ"];

                mo["favouredPolicyFlag"] = (string)mrow["YHZCBS"];
                mo["favouredPolicyName"] = (string)mrow["ZZSTSGL"];
                mo["zeroRateFlag"] = (string)mrow["LSLBS"];
                mo["deduction"] = (string)mrow["KCE"];
                ja.Add(mo);
            }

            outjo["invoiceDetail"] = ja;

            JObject outjo1 = new JObject();
            // The order object is nested under "order", and this wrapper is what gets signed and
            // posted.
            outjo1.Add("order", outjo);

            string timestamp = GetTimeStamp().ToString();
            string nonce = new Random().Next(10000, 1000000000).ToString();
            string senid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);
            string method = "nuonuo.electronInvoice.requestBilling";
            string sdkver = "1.0.1"; //版本号

            string sign = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senid, nonce, outjo1.ToString(), timestamp);

            this.submit.Headers.Clear();
            this.submit.Headers.Add(new Parameter("X-Nuonuo-Sign", sign));
            this.submit.Headers.Add(new Parameter("accessToken", AppToken));
            this.submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            this.submit.Headers.Add(new Parameter("method", method));
            this.submit.Headers.Add(new Parameter("sdkVer", sdkver));

            this.submit.Parameters.Clear();

            this.submit.Parameters.Add(new Parameter("", outjo1.ToString()));


            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ContentType = @"application/x-www-form-urlencoded";

            this.submit.ActionPageString = ActionUrl + "?senid=" + senid + "&nonce=" + nonce + "&timestamp=" + timestamp + "&appkey=" + AppKey;

            string html = this.submit.Submit();
            JObject jo1 = JObject.Parse(HttpUtility.UrlDecode(html, Encoding.UTF8));
            // Any code other than "E0000" throws with the server's describe text.
            if (jo1["code"].Value<string>() == "E0000")
                return jo1["result"]["invoiceSerialNum"].Value<string>();
            else
                throw new Exception(jo1["describe"].Value<string>());
        }

        /// <summary>
        /// Fetches a page with GET and pulls the value of its hidden invoiceImgUrl input, returning
        /// "" when the tag is not found.
        /// </summary>
        public string ReadImageFileUrl(string url)
        {
            this.submit.Headers.Clear();
            this.submit.Parameters.Clear();

            this.submit.Method = "GET";
            this.submit.ContentType = @"application/x-www-form-urlencoded";
            // AllowAutoRedirect stays true on the shared submit for all later requests, because
            // the other methods do not reset it.
            this.submit.AllowAutoRedirect = true;

            if (!url.ToLower().StartsWith("http:") && !url.ToLower().StartsWith("https:"))
                url = "https://" + url;

            this.submit.ActionPageString = url;

            string html = this.submit.Submit();

            // The pattern requires the tag to be followed by CRLF. Because .* is greedy within a
            // line, a later "/> on the same line would extend the capture.
            Regex HeadRegex = new Regex("<input type=\"hidden\" name=\"invoiceImgUrl\" value=\"(?<proto>.*)\"/>\r\n", RegexOptions.IgnoreCase);
            Match match = HeadRegex.Match(html);
            if (match.Success)
            {
                return match.Result("${proto}");
            }

            return "";
        }

        /// <summary>
        /// Queries invoices by serial number and returns a DataTable named "data" with one row per
        /// result, in response order. cpcode and bsm are never filled, so they keep their ""
        /// defaults.
        /// </summary>
        public DataTable GetElectronicInvoice(string[] fpqqlsh)
        {
            DataTable dt = new DataTable();
            // The string columns default to "" so new rows never hold DBNull. kprq has no default,
            // but every added row sets it.
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns["cpcode"].DefaultValue = "";

            dt.Columns.Add("bsm", typeof(string));
            dt.Columns["bsm"].DefaultValue = "";

            dt.Columns.Add("fpqqlsh", typeof(string));
            dt.Columns["fpqqlsh"].DefaultValue = "";

            dt.Columns.Add("fp_dm", typeof(string));
            dt.Columns["fp_dm"].DefaultValue = "";

            dt.Columns.Add("inv_no", typeof(string));
            dt.Columns["inv_no"].DefaultValue = "";

            dt.Columns.Add("kprq", typeof(DateTime));

            dt.Columns.Add("invoiceFileUrl", typeof(string));
            dt.Columns["invoiceFileUrl"].DefaultValue = "";

            dt.Columns.Add("invoiceImageUrl", typeof(string));
            dt.Columns["invoiceImageUrl"].DefaultValue = "";

            dt.Columns.Add("statusMsg", typeof(string));
            dt.Columns["statusMsg"].DefaultValue = "";

            dt.TableName = "data";
            // Accepting changes on the empty table leaves it with no pending schema or row changes
            // before rows are added.
            dt.AcceptChanges();



            JObject outjo = new JObject();
            JArray ja = new JArray();
            for (int i = 0; i < fpqqlsh.Length; i++)
            {
                ja.Add(fpqqlsh[i]);
            }
            outjo.Add("invoiceSerialNum", ja);

            string timestamp = GetTimeStamp().ToString();
            string nonce = new Random().Next(10000, 1000000000).ToString();
            string senid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);
            string method = "nuonuo.electronInvoice.CheckEInvoice";
            string sdkver = "1.0.1";//版本号
            string sign = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senid, nonce, outjo.ToString(), timestamp);

            this.submit.Headers.Clear();
            this.submit.Headers.Add(new Parameter("X-Nuonuo-Sign", sign));
            this.submit.Headers.Add(new Parameter("accessToken", AppToken));
            this.submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            this.submit.Headers.Add(new Parameter("method", method));
            this.submit.Headers.Add(new Parameter("sdkVer", sdkver));

            this.submit.Parameters.Clear();

            this.submit.Parameters.Add(new Parameter("", outjo.ToString()));


            this.submit.Method = "POST";
            this.submit.ContentType = @"application/x-www-form-urlencoded";

            this.submit.ActionPageString = ActionUrl + "?senid=" + senid + "&nonce=" + nonce + "&timestamp=" + timestamp + "&appkey=" + AppKey;
            string html = this.submit.Submit();
            JObject jo = JObject.Parse(HttpUtility.UrlDecode(html, Encoding.UTF8));
            if (jo["code"].Value<string>() == "E0000")
            {
                // Rows are added only after all their fields are read. An exception partway
                // through the loop discards the table, including any rows already added.
                for (int i = 0; i < (jo["result"] as JArray).Count; i++)
                {
                    DataRow dr = dt.NewRow();

                    // A statusMsg containing "失败" aborts the whole call with that entry's
                    // resultMsg, even if other entries succeeded.
                    if (jo["result"][i]["statusMsg"].Value<string>().IndexOf("失败") >= 0)
                    {
                        throw new Exception(jo["result"][i]["resultMsg"].Value<string>());
                    }

                    dr["fpqqlsh"] = jo["result"][i]["invoiceSerialNum"].Value<string>();
                    dr["fp_dm"] = jo["result"][i]["invoiceCode"].Value<string>();
                    dr["inv_no"] = jo["result"][i]["invoiceNum"].Value<string>();
                    // Only the first ten characters, the yyyy-MM-dd part, are parsed, so the time
                    // is dropped. A shorter string throws.
                    dr["kprq"] = DateTime.ParseExact(jo["result"][i]["invoiceDate"].Value<string>().Substring(0, 10), "yyyy-MM-dd", null);
                    dr["invoiceFileUrl"] = jo["result"][i]["invoiceFileUrl"].Value<string>();
                    // Each row costs one extra GET to resolve the image address. That call clears
                    // the shared headers, but only after this query's POST has already finished.
                    dr["invoiceImageUrl"] = ReadImageFileUrl(jo["result"][i]["invoiceImageUrl"].Value<string>());
                    dr["statusMsg"] = jo["result"][i]["statusMsg"].Value<string>();
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            else
            {
                throw new Exception(jo["describe"].Value<string>());
            }
        }

        /// <summary>
        /// Sends the same query as GetElectronicInvoice but returns only each result's
        /// invoiceFileUrl, in response order.
        /// </summary>
        public string[] DownloadElectronicInvoice(string[] fpqqlsh)
        {
            JObject outjo = new JObject();
            JArray ja = new JArray();
            for (int i = 0; i < fpqqlsh.Length; i++)
            {
                ja.Add(fpqqlsh[i]);
            }
            outjo.Add("invoiceSerialNum", ja);

            string timestamp = GetTimeStamp().ToString();
            string nonce = new Random().Next(10000, 1000000000).ToString();
            string senid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);
            string method = "nuonuo.electronInvoice.CheckEInvoice";
            string sdkver = "1.0.1"; //版本号
            string sign = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senid, nonce, outjo.ToString(), timestamp);

            this.submit.Headers.Clear();
            this.submit.Headers.Add(new Parameter("X-Nuonuo-Sign", sign));
            this.submit.Headers.Add(new Parameter("accessToken", AppToken));
            this.submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            this.submit.Headers.Add(new Parameter("method", method));
            this.submit.Headers.Add(new Parameter("sdkVer", sdkver));

            this.submit.Parameters.Clear();

            this.submit.Parameters.Add(new Parameter("", outjo.ToString()));


            this.submit.Method = "POST";
            this.submit.ContentType = @"application/x-www-form-urlencoded";

            this.submit.ActionPageString = ActionUrl + "?senid=" + senid + "&nonce=" + nonce + "&timestamp=" + timestamp + "&appkey=" + AppKey;
            string html = this.submit.Submit();
            JObject jo = JObject.Parse(HttpUtility.UrlDecode(html, Encoding.UTF8));
            if (jo["code"].Value<string>() == "E0000")
            {
                // The array is sized by the response, not by the request, so its length follows
                // what the server returns.
                string[] invUrl = new string[(jo["result"] as JArray).Count];
                for (int i = 0; i < invUrl.Length; i++)
                    invUrl[i] = jo["result"][i]["invoiceFileUrl"].Value<string>();

                return invUrl;
            }
            else
            {
                throw new Exception(jo["describe"].Value<string>());
            }
        }

        /// <summary>
        /// Requests a PDF link for one invoice identified by code, number and amounts. The
        /// tax-included amount is computed here as je + se.
        /// </summary>
        public string DownloadElectronicInvoice(string fpdm, string fphm, DateTime kprq, decimal je, decimal se)
        {
            JObject outjo = new JObject();
            outjo.Add("invoiceCode", fpdm);
            outjo.Add("invoiceNo", fphm);
            // Decimal formatting rounds half away from zero: je 100.5 and se 13.065 give
            // inTaxAmount "113.57" and exTaxAmount "100.50".
            outjo.Add("inTaxAmount", (je + se).ToString("0.00"));
            outjo.Add("exTaxAmount", je.ToString("0.00"));

            string timestamp = GetTimeStamp().ToString();
            string nonce = new Random().Next(10000, 1000000000).ToString();
            string senid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);
            string method = "nuonuo.ElectronInvoice.getPDF";
            string sdkver = "1.0.1"; //版本号
            // Formatting.None is used both for signing and for the posted body, so the two texts
            // are identical.
            string sign = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senid, nonce, outjo.ToString(Formatting.None), timestamp);

            this.submit.Headers.Clear();
            this.submit.Headers.Add(new Parameter("X-Nuonuo-Sign", sign));
            this.submit.Headers.Add(new Parameter("accessToken", AppToken));
            this.submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            this.submit.Headers.Add(new Parameter("method", method));
            this.submit.Headers.Add(new Parameter("sdkVer", sdkver));

            this.submit.Parameters.Clear();

            this.submit.Parameters.Add(new Parameter("", outjo.ToString(Formatting.None)));


            this.submit.Method = "POST";
            // Unlike the other signed calls, this one declares a JSON content type.
            this.submit.ContentType = @"application/json";

            this.submit.ActionPageString = ActionUrl + "?senid=" + senid + "&nonce=" + nonce + "&timestamp=" + timestamp + "&appkey=" + AppKey;

            string html = this.submit.Submit();
            JObject jo = JObject.Parse(HttpUtility.UrlDecode(html, Encoding.UTF8));
            if (jo["code"].Value<string>() == "E0000")
            {
                // On "E0000" only the pdfUrl field is returned; a missing result or pdfUrl throws.
                return jo["result"]["pdfUrl"].Value<string>();
            }
            else
            {
                throw new Exception(jo["describe"].Value<string>());
            }
        }        
    }
}
