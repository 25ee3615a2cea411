/*
 * Wraps a remote e-invoicing service. It fetches a client-credentials access token, then signs and
 * posts JSON requests that match goods names to tax codes, issue an invoice from an XML data file,
 * query issued invoices and fetch PDF links. One WebSubmit instance and its cookie container serve
 * every call, so each request method clears and refills the headers and parameters it uses.
 * GetAccessToken must run first, because it stores the token that every signed request sends in
 * its accessToken header. Each signed call builds a timestamp, a random nonce and a 32-character
 * id, signs them with the exact JSON body through GetNuonuoSign, and repeats them in the query
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.Data;

namespace InvoiceAssistant.Authentication
{
    public class WebAisino
    {
        /// <summary>
        /// Single request object reused by every method. Settings such as Method, ContentType and
        /// AllowAutoRedirect persist between calls, so each method sets the ones it relies on.
        /// </summary>
        WebSubmit submit;
        /// <summary>
        /// Attached to submit in the constructor, so cookies received on any request are sent with
        /// later ones.
        /// </summary>
        CookieContainer cookieContainer;

        /// <summary>
        /// Passes an empty tax number, so signed requests send an empty userTax header until
        /// AppNsrsbh is set.
        /// </summary>
        public WebAisino(string appKey, string appSecret) : this(appKey, appSecret, "")
        {
        }

        string appkey = "";
        string appsecret = "";
        /// <summary>
        /// Empty until GetAccessToken succeeds or the AppToken setter is used. It is sent as the
        /// accessToken header on every signed request.
        /// </summary>
        string apptoken = "";
        string appnsrsbh = "";

        /// <summary>
        /// Endpoint for all signed calls. GetNuonuoSign takes three path segments from this URL for
        /// the signature, so its path must keep at least three segments.
        /// </summary>
        string ActionUrl = "https://sdk.nuonuo.com/open/v1/services";

        public WebAisino(string appKey, string appSecret, string appNsrsbh)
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
        /// Fetches an HTML page and returns the value of its hidden invoiceImgUrl input, or an
        /// empty string when no such input matches. GetElectronicInvoice calls it once per result
        /// row, so it first clears the shared headers and parameters, keeping the signed headers of
        /// the earlier request off this page.
        /// </summary>
        public string ReadImageFileUrl(string url)
        {
            submit.Headers.Clear();
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.AllowAutoRedirect = true;

            if (!url.ToLower().StartsWith("http:") && !url.ToLower().StartsWith("https:"))
            {
                url = "https://" + url;
            }
            submit.ActionPageString = url;
            string html = submit.Submit();

            // The pattern needs this exact attribute order and quoting, a self-closing tag and a
            // CRLF right after it. The greedy group runs to the last matching tag ending on that
            // line, and any other layout gives no match.
            Regex reg = new Regex("<input type=\"hidden\" name=\"invoiceImgUrl\" value=\"(?<proto>.*)\"/>\r\n", RegexOptions.IgnoreCase);
            Match mch = reg.Match(html);
            if (mch.Success)
            {
                return mch.Result("${proto}");
            }

            return "";
        }

        /// <summary>
        /// AppKey
        /// </summary>
        public string AppKey { get { return appkey; } set { appkey = value; } }

        /// <summary>
        /// AppSecret
        ///  </summary>
        public string AppSecret { get { return appsecret; } set { appsecret = value; } }

        /// <summary>
        /// AccessToken
        ///  </summary>
        public string AppToken { get { return apptoken; } set { apptoken = value; } }

        /// <summary>
        /// 税号
        ///  </summary>
        public string AppNsrsbh { get { return appnsrsbh; } set { appnsrsbh = value; } }
        /// <summary>
        /// Returns whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds the fractional
        /// value to the nearest whole number rather than truncating it, so 1234.6 seconds gives
        /// 1235.
        /// </summary>
        private long GetTimeStamp()
        {
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds / 1000);
        }


        /// <summary>
        /// Builds the request signature from a query-like string of the URL's path segments, app
        /// key, request id, nonce, timestamp and body text. The string is hashed with HMAC-SHA1
        /// keyed by the UTF-8 secret and then Base64-encoded. The body must be the same string that
        /// is later posted, character for character, because any change in whitespace or formatting
        /// changes the hash.
        /// </summary>
        private string GetNuonuoSign(string url, string secret, string appKey, string senid, string nonce, string body, string timestamp)
        {

            Uri uri = new Uri(url);
            string absPath = uri.AbsolutePath;

            // Splitting on the leading slash gives an empty first element. For the path
            // /open/v1/services, paths[1] is open, paths[2] is v1 and paths[3] is services. A path
            // with fewer than three segments throws IndexOutOfRangeException.
            string[] paths = absPath.Split(new char[] { '/' });


            StringBuilder buf = new StringBuilder();
            // Segments go in reverse order: the last path part as a, the middle as l and the first
            // as p. With ActionUrl this starts a=services&l=v1&p=open, followed by k, i, n, t and
            // f.
            buf.Append("a=" + paths[3])
                    .Append("&l=" + paths[2])
                    .Append("&p=" + paths[1])
                    .Append("&k=" + appKey)
                    .Append("&i=" + senid)
                    .Append("&n=" + nonce)
                    .Append("&t=" + timestamp)
                    .Append("&f=" + body);
            string str = buf.ToString();
            Encoding en = Encoding.UTF8;
            string signResult;
            try
            {
                byte[] secByte;
                secByte = en.GetBytes(secret);
                HMACSHA1 mysha1 = new HMACSHA1(secByte);
                byte[] berr;
                berr = en.GetBytes(str);
                byte[] hashValue = mysha1.ComputeHash(berr);
                signResult = Convert.ToBase64String(hashValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return signResult;
        }

        /// <summary>
        /// 获取授权码
        /// </summary>
        /// <returns></returns>
        public string GetAccessToken()
        {
            // Clearing leftovers from any earlier call keeps signed headers and JSON bodies off
            // this form post of client id, secret and the client_credentials grant.
            submit.Headers.Clear();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("client_id", this.AppKey));
            submit.Parameters.Add(new Parameter("client_secret", this.AppSecret));
            submit.Parameters.Add(new Parameter("grant_type", "client_credentials"));

            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = "https://open.jss.com.cn/accessToken";

            // On success the token is stored in AppToken for every later signed call. No expiry is
            // tracked here, so the caller must call this again to get a new token.
            string html = submit.Submit();

            // A response that is not JSON makes Parse throw before the error handling below is
            // reached.
            JObject joResponse = JObject.Parse(html);

            try
            {
                // If the response has no access_token, this read fails and the catch reports the
                // service's error_description instead.
                this.AppToken = joResponse["access_token"].Value<string>();
                return this.AppToken;
            }
            catch
            {
                throw new Exception(joResponse["error_description"].Value<string>());
            }

        }

        /// <summary>
        /// 获取编码
        /// </summary>
        /// <param name="cmname"></param>
        /// <returns></returns>
        public string[] MatchTaxCode(string[] cmname)
        {
            // The same timestamp string goes into the body, the signature and the query string, so
            // all three agree.
            long timestamp = GetTimeStamp();
            string debugtmp = timestamp.ToString();
            JObject mparam = new JObject();
            mparam["service"] = "batchQueryCodeDK";
            mparam["tax_num"] = "91000000MA00000000";
            mparam["timestamp"] = debugtmp;
            JArray gdetail = new JArray();
            JObject g;
            // Each name becomes one goods entry with a 1-based u_num, so names A and B are
            // numbered 1 and 2.
            for (int i = 0; i < cmname.Length; i++)
            {
                g = new JObject();
                g["u_category"] = "货物";
                g["u_name"] = cmname[i];
                g["u_num"] = (i + 1).ToString();
                g["u_type"] = "";
                gdetail.Add(g);
            }
            mparam.Add("param", gdetail);

            // The upper bound of Random.Next is exclusive, so the nonce runs from 10000 to
            // 999999999, which is five to nine digits.
            int number = new Random().Next(10000, 1000000000);

            string senNonce = number.ToString();
            // A GUID without hyphens is already 32 hex characters, so Substring keeps all of it.
            string senId = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);
            string senMethod = "nuonuo.smartCoding.batchTaxCode";
            string xNsVersion = "1.0.1";
            // Signs mparam.ToString(), the indented JSON text. The same call produces the posted
            // body below, so the signed text and the sent text match.
            string signature = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senId, senNonce, mparam.ToString(), debugtmp);
            // Clearing first stops headers from a previous request on the shared submit object
            // from being sent again.
            submit.Headers.Clear();
            submit.Headers.Add(new Parameter("X-Nuonuo-Sign", signature));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            submit.Headers.Add(new Parameter("method", senMethod));
            submit.Headers.Add(new Parameter("sdkVer", xNsVersion));

            submit.Parameters.Clear();
            // The JSON text is added as the only parameter, under an empty name.
            submit.Parameters.Add(new Parameter("", mparam.ToString()));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl + "?senid=" + senId + "&nonce=" + senNonce + "&timestamp=" + debugtmp + "&appkey=" + this.AppKey;


            string responseStr = submit.Submit();

            // The response is URL-decoded as UTF-8 before it is parsed as JSON.
            JObject jsonResult = JObject.Parse(HttpUtility.UrlDecode(responseStr, System.Text.Encoding.UTF8));

            // Tax-code matching reports success as I0000, while the invoice calls below expect
            // E0000. Any other code throws with the service's describe text.
            if ((string)jsonResult["code"] == "I0000")
            {
                List<string> rnt = new List<string>();
                // Results are read by position, one per input name, so the response must list them
                // in request order. A shorter result array throws.
                for (int i = 0; i < cmname.Length; i++)
                {
                    rnt.Add((string)jsonResult["result"][i]["u_code"]);
                }
                return rnt.ToArray();
            }
            else
            {
                throw new Exception((string)jsonResult["describe"]);
            }

        }

        /// <summary>
        /// 获取商品编码
        /// </summary>
        /// <param name="cmname"></param>
        /// <returns></returns>
        public string MatchTaxCode(string cmname)
        {
            // The array overload returns one code per input or throws, so for a single name this
            // yields that name's code.
            string[] rnt = MatchTaxCode(new string[] { cmname });
            if (rnt.Length > 0)
            {
                return rnt[0];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 上传开票
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <returns></returns>
        public string UploadElectronicInvoice(string xmlFileName)
        {

            // Reads the invoice data file into a DataSet whose tables come from the XML. Any count
            // other than exactly five tables is rejected before a request is built.
            DataSet d = new DataSet();
            d.ReadXml(xmlFileName);
            if (d.Tables.Count != 5)
            {
                throw (new Exception("数据文件错误！"));
            }

            JObject joRequest = new JObject();
            // Only the first row of table 2 supplies the buyer, seller and header fields. Each
            // cast to string throws if the column is missing or holds DBNull.
            DataRow drFPTXX = d.Tables[2].Rows[0];

            joRequest["pushMode"] = "-1";
            joRequest["buyerPhone"] = "0";
            joRequest["email"] = "";
            joRequest["buyerName"] = (string)drFPTXX["GMF_MC"];
            joRequest["buyerTaxNum"] = (string)drFPTXX["GMF_NSRSBH"];
            joRequest["buyerTel"] = "";
            joRequest["buyerAdress"] = (string)drFPTXX["GMF_DZDH"];
            joRequest["buyerAccount"] = (string)drFPTXX["GMF_YHZH"];

            joRequest["orderNo"] = (string)drFPTXX["FPQQLSH"];//订单号，传入最大32位，同一企业内不能重复。
            // The issue time is the local clock at upload, not a value from the file.
            joRequest["invoiceDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");//时间yyyy-MM-dd HH:mm:ss
            joRequest["clerk"] = (string)drFPTXX["KPR"];//开票人

            joRequest["salerTaxNum"] = (string)drFPTXX["XSF_NSRSBH"];
            joRequest["salerTel"] = (string)drFPTXX["XSF_Tel"];
            joRequest["salerAddress"] = (string)drFPTXX["XSF_Address"];
            joRequest["salerAccount"] = (string)drFPTXX["XSF_YHZH"];

            joRequest["invoiceType"] = "1";        //1蓝票
            joRequest["remark"] = (string)drFPTXX["BZ"];

            string 收款人 = (string)drFPTXX["SKR"];
            joRequest["payee"] = 收款人;
            string 复核人 = (string)drFPTXX["FHR"];
            joRequest["checker"] = 复核人;
            string 发票代码 = (string)drFPTXX["YFP_DM"];
            joRequest["invoiceCode"] = 发票代码;
            string 发票号码 = (string)drFPTXX["YFP_HM"];
            joRequest["invoiceNum"] = 发票号码;

            joRequest["listFlag"] = "0";
            joRequest["listName"] = "详见销货清单";

            joRequest["proxyInvoiceFlag"] = "0";
            joRequest["departmentId"] = null;
            joRequest["clerkId"] = null;

            JArray invoiceDetail = new JArray();

            // Every row of table 4 becomes one invoice line, in file order.
            foreach (DataRow dr in d.Tables[4].Rows)
            {
                JObject inv = new JObject();
                inv["goodsName"] = (string)dr["XMMC"];
                inv["num"] = (string)dr["XMSL"];
                inv["withTaxFlag"] = "0";
                inv["price"] = (string)dr["XMDJ"];
                inv["tax"] = (string)dr["SE"];
                // The tax-inclusive amount is the exclusive amount plus tax, parsed with the
                // current culture and formatted to two decimals. XMJE 100.00 and SE 13.00 give
                // 113.00.
                inv["taxIncludedAmount"] = (Convert.ToDecimal((string)dr["XMJE"]) + Convert.ToDecimal((string)dr["SE"])).ToString("0.00");
                inv["taxExcludedAmount"] = (string)dr["XMJE"];
                inv["taxRate"] = (string)dr["SL"];
                inv["specType"] = (string)dr["GGXH"];
                inv["unit"] = (string)dr["DW"];
                inv["goodsCode"] = (string)dr["SPBM"];
                inv["selfCode"] = null;

                inv["invoiceLineProperty"] = (string)dr["FPHXZ"];
                inv["favouredPolicyFlag"] = (string)dr["YHZCBS"];
                inv["favouredPolicyName"] = (string)dr["ZZSTSGL"];
                inv["zeroRateFlag"] = (string)dr["LSLBS"];
                inv["deduction"] = (string)dr["KCE"];
                invoiceDetail.Add(inv);
            }

            joRequest["invoiceDetail"] = invoiceDetail;

            JObject joParam = new JObject();
            // The order is wrapped under an order key, and this wrapped text is both signed and
            // posted.
            joParam.Add("order", joRequest);

            long timestamp = GetTimeStamp();
            string debugtmp = timestamp.ToString();
            int number = new Random().Next(10000, 1000000000);
            string senNonce = number.ToString();
            string senId = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);
            string senMethod = "nuonuo.electronInvoice.requestBilling";
            string xNsVersion = "1.0.1";
            // The signature covers joParam.ToString(), and the body below uses the same call, so
            // the two texts are equal.
            string signature = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senId, senNonce, joParam.ToString(), debugtmp);
            submit.Headers.Clear();
            submit.Headers.Add(new Parameter("X-Nuonuo-Sign", signature));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            submit.Headers.Add(new Parameter("method", senMethod));
            submit.Headers.Add(new Parameter("sdkVer", xNsVersion));

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", joParam.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl + "?senid=" + senId + "&nonce=" + senNonce + "&timestamp=" + debugtmp + "&appkey=" + this.AppKey;

            string responseStr = submit.Submit();

            JObject jsonResult = JObject.Parse(HttpUtility.UrlDecode(responseStr, System.Text.Encoding.UTF8));

            // On success, returns the service's serial number for the new invoice. That serial
            // number is the input GetElectronicInvoice and DownloadElectronicInvoice take.
            if ((string)jsonResult["code"] == "E0000")
            {
                return (string)jsonResult["result"]["invoiceSerialNum"];
            }
            else
            {
                throw new Exception((string)jsonResult["describe"]);
            }
        }

        /// <summary>
        /// Queries issued invoices by serial number and returns one row per result entry in a table
        /// named data. Each row adds a GET through ReadImageFileUrl, which turns the result's image
        /// page into an image address.
        /// </summary>
        public DataTable GetElectronicInvoice(string[] fpqqlsh)
        {
            // String columns default to empty strings, so fields never set, such as cpcode and
            // bsm, stay empty. kprq has no default and is only filled from each result.
            DataTable rntTable = new DataTable();
            rntTable.Columns.Add("cpcode", typeof(string));
            rntTable.Columns["cpcode"].DefaultValue = "";
            rntTable.Columns.Add("bsm", typeof(string));
            rntTable.Columns["bsm"].DefaultValue = "";
            rntTable.Columns.Add("fpqqlsh", typeof(string));
            rntTable.Columns["fpqqlsh"].DefaultValue = "";
            rntTable.Columns.Add("fp_dm", typeof(string));
            rntTable.Columns["fp_dm"].DefaultValue = "";
            rntTable.Columns.Add("inv_no", typeof(string));
            rntTable.Columns["inv_no"].DefaultValue = "";
            rntTable.Columns.Add("kprq", typeof(DateTime));
            rntTable.Columns.Add("invoiceFileUrl", typeof(string));
            rntTable.Columns["invoiceFileUrl"].DefaultValue = "";
            rntTable.Columns.Add("invoiceImageUrl", typeof(string));
            rntTable.Columns["invoiceImageUrl"].DefaultValue = "";
            rntTable.Columns.Add("statusMsg", typeof(string));
            rntTable.Columns["statusMsg"].DefaultValue = "";
            rntTable.TableName = "data";
            rntTable.AcceptChanges();

            JObject params_q = new JObject();
            JArray requestOrderNo_q = new JArray();
            // Serial numbers are sent in the given order; an empty array posts an empty list.
            for (int i = 0; i < fpqqlsh.Length; i++)
            {
                requestOrderNo_q.Add(fpqqlsh[i]);
            }
            params_q.Add("invoiceSerialNum", requestOrderNo_q);

            long timestamp = GetTimeStamp();
            string debugtmp = timestamp.ToString();

            int number = new Random().Next(10000, 1000000000);

            string senNonce = number.ToString();
            string senId = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);

            string senMethod = "nuonuo.electronInvoice.CheckEInvoice";
            string xNsVersion = "1.0.1";
            // The signed body text and the posted body text both come from params_q.ToString(), so
            // they match.
            string signature = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senId, senNonce, params_q.ToString(), debugtmp);
            submit.Headers.Clear();
            submit.Headers.Add(new Parameter("X-Nuonuo-Sign", signature));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            submit.Headers.Add(new Parameter("method", senMethod));
            submit.Headers.Add(new Parameter("sdkVer", xNsVersion));

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", params_q.ToString()));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl + "?senid=" + senId + "&nonce=" + senNonce + "&timestamp=" + debugtmp + "&appkey=" + this.AppKey;


            string responseStr = submit.Submit();

            JObject jsonResult = JObject.Parse(HttpUtility.UrlDecode(responseStr, System.Text.Encoding.UTF8));

            if ((string)jsonResult["code"] == "E0000")
            {
                // The loop count comes from the response's result array, not from the number of
                // serial numbers requested.
                for (int i = 0; i < ((JArray)jsonResult["result"]).Count; i++)
                {
                    DataRow nr = rntTable.NewRow();
                    // A status message containing the failure marker text stops the whole query
                    // with that entry's resultMsg, and rows already built are dropped. A result
                    // without statusMsg throws NullReferenceException here.
                    if (((string)jsonResult["result"][i]["statusMsg"]).IndexOf("失败") >= 0)
                    {
                        throw new Exception((string)jsonResult["result"][i]["resultMsg"]);
                    }
                    nr["fpqqlsh"] = (string)jsonResult["result"][i]["invoiceSerialNum"];
                    nr["fp_dm"] = (string)jsonResult["result"][i]["invoiceCode"];
                    nr["inv_no"] = (string)jsonResult["result"][i]["invoiceNum"];
                    // Only the first ten characters, the yyyy-MM-dd date part, are parsed, so the
                    // time of day is dropped. A shorter string throws.
                    nr["kprq"] = DateTime.ParseExact(((string)jsonResult["result"][i]["invoiceDate"]).Substring(0, 10), "yyyy-MM-dd", null);

                    nr["invoiceFileUrl"] = (string)jsonResult["result"][i]["invoiceFileUrl"];
                    // This call reuses submit, clearing its headers and parameters and leaving it
                    // in GET mode with redirects allowed. The query response has already been
                    // read, and later methods reset the method, headers and parameters they use.
                    nr["invoiceImageUrl"] = ReadImageFileUrl((string)jsonResult["result"][i]["invoiceImageUrl"]);
                    nr["statusMsg"] = (string)jsonResult["result"][i]["statusMsg"];
                    rntTable.Rows.Add(nr);
                }

                return rntTable;
            }
            else
            {
                throw new Exception((string)jsonResult["describe"]);
            }
        }



        /// <summary>
        /// Runs the same status query as GetElectronicInvoice but returns only each entry's
        /// invoiceFileUrl, in response order. It skips the failure-status check and the image
        /// lookup.
        /// </summary>
        public string[] DownloadElectronicInvoice(string[] fpqqlsh)
        {
            JObject params_q = new JObject();
            JArray requestOrderNo_q = new JArray();
            for (int i = 0; i < fpqqlsh.Length; i++)
            {
                requestOrderNo_q.Add(fpqqlsh[i]);
            }
            params_q.Add("invoiceSerialNum", requestOrderNo_q);

            long timestamp = GetTimeStamp();
            string debugtmp = timestamp.ToString();

            int number = new Random().Next(10000, 1000000000);

            string senNonce = number.ToString();
            string senId = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);

            string senMethod = "nuonuo.electronInvoice.CheckEInvoice";
            string xNsVersion = "1.0.1";
            string signature = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senId, senNonce, params_q.ToString(), debugtmp);
            submit.Headers.Clear();
            submit.Headers.Add(new Parameter("X-Nuonuo-Sign", signature));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            submit.Headers.Add(new Parameter("method", senMethod));
            submit.Headers.Add(new Parameter("sdkVer", xNsVersion));

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", params_q.ToString()));
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = ActionUrl + "?senid=" + senId + "&nonce=" + senNonce + "&timestamp=" + debugtmp + "&appkey=" + this.AppKey;


            string responseStr = submit.Submit();

            JObject jsonResult = JObject.Parse(HttpUtility.UrlDecode(responseStr, System.Text.Encoding.UTF8));

            if ((string)jsonResult["code"] == "E0000")
            {
                // The array length follows the response's result count, not the number of serial
                // numbers sent.
                string[] rnt = new string[((JArray)jsonResult["result"]).Count];
                for (int i = 0; i < rnt.Length; i++)
                {
                    rnt[i] = (string)jsonResult["result"][i]["invoiceFileUrl"];
                }
                return rnt;
            }
            else
            {
                throw new Exception((string)jsonResult["describe"]);
            }
        }

        /// <summary>
        /// Identifies one invoice by code, number and amounts, and returns the pdfUrl from the
        /// result on success.
        /// </summary>
        public string DownloadElectronicInvoice(string fpdm, string fphm, DateTime kprq, decimal je, decimal se)
        {
            JObject params_q = new JObject();
            params_q.Add("invoiceCode", fpdm);
            params_q.Add("invoiceNo", fphm);
            // je is the tax-exclusive amount and se the tax. For je 100 and se 13, this sends
            // inTaxAmount 113.00 and exTaxAmount 100.00.
            params_q.Add("inTaxAmount", (je + se).ToString("0.00"));
            params_q.Add("exTaxAmount", je.ToString("0.00"));

            long timestamp = GetTimeStamp();
            string debugtmp = timestamp.ToString();

            int number = new Random().Next(10000, 1000000000);

            string senNonce = number.ToString();
            string senId = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);

            string senMethod = "nuonuo.ElectronInvoice.getPDF";
            string xNsVersion = "1.0.1";
            // Formatting.None gives compact JSON, and the same compact text is posted below, so
            // the body matches the signature.
            string signature = GetNuonuoSign(ActionUrl, AppSecret, AppKey, senId, senNonce, params_q.ToString(Formatting.None), debugtmp);
            submit.Headers.Clear();
            submit.Headers.Add(new Parameter("X-Nuonuo-Sign", signature));
            submit.Headers.Add(new Parameter("accessToken", AppToken));
            submit.Headers.Add(new Parameter("userTax", AppNsrsbh));
            submit.Headers.Add(new Parameter("method", senMethod));
            submit.Headers.Add(new Parameter("sdkVer", xNsVersion));

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", params_q.ToString(Formatting.None)));
            submit.Method = "POST";
            // Unlike the other signed calls, this one declares a JSON content type for the body.
            submit.ContentType = "application/json";
            submit.ActionPageString = ActionUrl + "?senid=" + senId + "&nonce=" + senNonce + "&timestamp=" + debugtmp + "&appkey=" + this.AppKey;


            string responseStr = submit.Submit();

            JObject jsonResult = JObject.Parse(HttpUtility.UrlDecode(responseStr, System.Text.Encoding.UTF8));

            if ((string)jsonResult["code"] == "E0000")
            {
                return (string)jsonResult["result"]["pdfUrl"];
            }
            else
            {
                throw new Exception((string)jsonResult["describe"]);
            }
        }

    }
}
