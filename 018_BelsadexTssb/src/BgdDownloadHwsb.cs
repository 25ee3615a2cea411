/*
 * Fetches one customs declaration record by number and turns its JSON into ADO.NET tables, and can
 * also fetch the record's PDF, for the company identified by cpcode. Every fetch goes first to a
 * cloud download page through the shared cloudSubmit request object; if that call throws, it falls
 * back to the optional SingleWindowTssb, and the two-argument Download falls back further to
 * DeclarationDownloader. The PrintDownload overloads copy header and item fields as display
 * strings into "head" and "body" tables. The Download overloads build one CreateBgdTable row per
 * item, scale item totals by insurance, freight and, in one overload, other charges according to
 * the transaction mode, and convert the results with rates from Server. Both paths reject a record
 * whose trade or owner code does not match cpcode.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public class BgdDownloadHwsb : IBgdDownload
    {
        /// <summary>
        /// Company code sent with every cloud request and compared against the trade and owner
        /// codes of each downloaded record; the Download overloads also use it to create their
        /// Server and DeclarationDownloader instances.
        /// </summary>
        string cpcode = "";
        /// <summary>
        /// Empty by default, which keeps the 4-argument Download on its single-code check; when
        /// set, that overload also accepts records whose trade or owner code equals this value.
        /// </summary>
        string oldcpcode = "";
        /// <summary>
        /// Optional fallback source. It stays null when the one-argument constructor is used, and
        /// then a failed cloud call yields an empty string or a null stream instead of a second
        /// attempt.
        /// </summary>
        private SingleWindowTssb singleWindowTssb = null;
        string cloudURL = "HTTP://www.taxservice.example:8558/TaxAssistantService/";
        /// <summary>
        /// Shared by GetCloudBgdInfo and DownloadCloudPDF. Each of them resets the target page, the
        /// parameter list and every request setting before submitting, so neither depends on what
        /// the other left behind.
        /// </summary>
        WebSubmit cloudSubmit = new WebSubmit();
        /// <summary>
        /// The same container instance is handed to cloudSubmit on every cloud request made through
        /// this object.
        /// </summary>
        System.Net.CookieContainer cloudCookieContainer = new System.Net.CookieContainer();


        /// <summary>
        /// Builds an instance without a single-window fallback.
        /// </summary>
        public BgdDownloadHwsb(string cpcode)
        {
            this.cpcode = cpcode;
        }

        /// <summary>
        /// Chains to the cpcode constructor, then stores the fallback used by GetBgdInfo and by
        /// both DownloadPDF overloads when the cloud request throws.
        /// </summary>
        public BgdDownloadHwsb(string cpcode, SingleWindowTssb singleWindowTssb)
            : this(cpcode)
        {
            this.singleWindowTssb = singleWindowTssb;
        }

        //旧的企业代码,用于增加判断。
        public string OldCpcode
        {
            // Only the 4-argument Download reads this value; the other methods check ownership
            // against cpcode alone.
            get
            {
                return oldcpcode;
            }

            set
            {
                oldcpcode = value;
            }
        }

        /// <summary>
        /// Posts a form request for the record's JSON and returns the response body as text. The
        /// document ID is the prefix "bgdhwsbdata" joined to bsm, so bsm "123" requests
        /// "bgdhwsbdata123", and the same ID is part of the hashed sign value. Any exception thrown
        /// by Submit propagates to GetBgdInfo, which treats it as the signal to fall back.
        /// </summary>
        string GetCloudBgdInfo(string bsm)
        {
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            // Clearing first matters because cloudSubmit is reused: without it, parameters from a
            // previous data or PDF request would be posted again.
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdhwsbdata" + bsm));
            // The sign input is a fixed prefix followed by the document ID, so it differs for
            // every record and between the data request and the PDF request for the same number.
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("YOUR_SECRET_KEY" + "bgdhwsbdata" + bsm, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;
            return cloudSubmit.Submit();
        }

        /// <summary>
        /// Same request shape as GetCloudBgdInfo, but with the "bgdhwsbpdf" document prefix and a
        /// stream result that the caller then owns. Exceptions propagate so that the DownloadPDF
        /// overloads can try the single-window source.
        /// </summary>
        System.IO.Stream DownloadCloudPDF(string bgd_no)
        {
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdhwsbpdf" + bgd_no));
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("YOUR_SECRET_KEY" + "bgdhwsbpdf" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;
            return cloudSubmit.ReadStreamSubmit();            
        }


        string defaultURL = "https://e.chinaport.gov.cn/";
        WebSubmit submit = new WebSubmit();
        System.Net.CookieContainer cookieContainer = new System.Net.CookieContainer();

        /// <summary>
        /// Central fetch used by every table-building method. It only falls back when the cloud
        /// call throws; a cloud response that arrives but is empty or not JSON is returned as is
        /// and handled by the caller's parse step.
        /// </summary>
        string GetBgdInfo(string bsm)
        {
            try
            {
                return GetCloudBgdInfo(bsm);
            }
            catch
            {
                // Without a fallback the failure becomes an empty string, which callers treat like
                // an unparseable response: PrintDownload returns empty tables and the Download
                // overloads move on to their own error paths.
                if (singleWindowTssb == null)
                    return "";
                return singleWindowTssb.GetHwsbBgdData(bsm);
            }
        }

        /// <summary>
        /// Schema of the row set returned by the Download overloads, one row per declared item,
        /// with the table named "bgd". Code and amount columns start out DBNull unless a Download
        /// overload fills them.
        /// </summary>
        DataTable CreateBgdTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("bsm", typeof(string));
            dt.Columns.Add("bgd_no", typeof(string));
            dt.Columns.Add("hxd_no", typeof(string));
            dt.Columns.Add("hgdjc_no", typeof(string));
            dt.Columns.Add("lj_date", typeof(DateTime));
            dt.Columns.Add("jz_date", typeof(DateTime));
            dt.Columns.Add("kacode", typeof(string));
            dt.Columns.Add("kaname", typeof(string));
            dt.Columns.Add("ht_no", typeof(string));
            dt.Columns.Add("yd_no", typeof(string));
            dt.Columns.Add("consignee", typeof(string));
            dt.Columns.Add("gbcode", typeof(string));
            dt.Columns.Add("gbname", typeof(string));
            dt.Columns.Add("hzdwdqdm", typeof(string));
            dt.Columns.Add("hzdwdqname", typeof(string));
            dt.Columns.Add("tdcode", typeof(string));
            dt.Columns.Add("tdname", typeof(string));
            dt.Columns.Add("cjcode", typeof(string));
            dt.Columns.Add("cjname", typeof(string));
            dt.Columns.Add("yscode", typeof(string));
            dt.Columns.Add("ysname", typeof(string));
            dt.Columns.Add("cmcode", typeof(string));
            dt.Columns.Add("hgcmname", typeof(string));
            dt.Columns.Add("dwcode", typeof(string));
            dt.Columns.Add("dwname", typeof(string));
            dt.Columns.Add("bg_qnt", typeof(double));
            dt.Columns.Add("dwcode2", typeof(string));
            dt.Columns.Add("dwname2", typeof(string));
            dt.Columns.Add("bg_qnt2", typeof(double));
            dt.Columns.Add("dwcode3", typeof(string));
            dt.Columns.Add("dwname3", typeof(string));
            dt.Columns.Add("bg_qnt3", typeof(double));
            dt.Columns.Add("bicode", typeof(string));
            dt.Columns.Add("biname", typeof(string));
            dt.Columns.Add("yf_amt", typeof(double));
            dt.Columns.Add("bf_amt", typeof(double));
            dt.Columns.Add("zf_amt", typeof(double));
            dt.Columns.Add("yb_amt", typeof(double));
            dt.Columns.Add("usd_amt", typeof(double));
            dt.Columns.Add("tradeCode", typeof(string));
            dt.Columns.Add("ownerCode", typeof(string));
            // Columns given an empty-string default hold "" instead of DBNull when a Download
            // overload never assigns them. For example, kaname, tdname and cjname are written by
            // neither overload, so every row carries "" in them.
            dt.Columns["tradeCode"].DefaultValue = "";
            dt.Columns["ownerCode"].DefaultValue = "";

            dt.Columns["cjname"].DefaultValue = "";
            dt.Columns["kaname"].DefaultValue = "";
            dt.Columns["gbname"].DefaultValue = "";
            dt.Columns["hzdwdqname"].DefaultValue = "";
            dt.Columns["tdname"].DefaultValue = "";
            dt.Columns["ysname"].DefaultValue = "";
            dt.Columns["dwname"].DefaultValue = "";
            dt.Columns["dwname2"].DefaultValue = "";
            dt.Columns["dwname3"].DefaultValue = "";
            dt.Columns["biname"].DefaultValue = "";
            dt.TableName = "bgd";
            // AcceptChanges on the still-empty table only fixes the schema as the baseline; rows
            // added later stay in the Added state, because the Download overloads do not accept
            // them.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Returns newValue only when the cell holds DBNull, and leaves any other content
        /// untouched, including an empty string or zero. The methods below call it right after
        /// copying a JSON property, so a property that is absent ends as "" or 0 instead of DBNull.
        /// </summary>
        object SetDefaultValue(object dataObj, object newValue)
        {
            if (dataObj == DBNull.Value)
                return newValue;
            else
                return dataObj;
        }

        public DataSet PrintDownload(string bgd_no, int type)
        {
            DataSet ds = new DataSet();
            // Amounts and quantities use string columns in the print tables because they are
            // copied as text straight from the JSON, with no numeric conversion except for the
            // computed unit price.
            DataTable head = new DataTable("head");
            head.Columns.Add("cpcode", typeof(string));
            head.Columns.Add("cpname", typeof(string));
            head.Columns.Add("fhcode", typeof(string));
            head.Columns.Add("fhname", typeof(string));
            head.Columns.Add("sbcode", typeof(string));
            head.Columns.Add("sbname", typeof(string));
            head.Columns.Add("bsm", typeof(string));
            head.Columns.Add("prebsm", typeof(string));
            head.Columns.Add("hxd_no", typeof(string));
            head.Columns.Add("hgdjc_no", typeof(string));
            head.Columns.Add("lj_date", typeof(DateTime));
            head.Columns.Add("sb_date", typeof(DateTime));
            head.Columns.Add("kacode", typeof(string));
            head.Columns.Add("kaname", typeof(string));
            head.Columns.Add("yscode", typeof(string));
            head.Columns.Add("ysname", typeof(string));
            head.Columns.Add("ystoolname", typeof(string));
            head.Columns.Add("ht_no", typeof(string));
            head.Columns.Add("yd_no", typeof(string));
            head.Columns.Add("cjcode", typeof(string));
            head.Columns.Add("cjname", typeof(string));
            head.Columns.Add("tdcode", typeof(string));
            head.Columns.Add("tdname", typeof(string));
            head.Columns.Add("zmcode", typeof(string));
            head.Columns.Add("zmname", typeof(string));
            head.Columns.Add("jhcode", typeof(string));
            head.Columns.Add("jhname", typeof(string));
            head.Columns.Add("gbcode", typeof(string));
            head.Columns.Add("gbname", typeof(string));
            head.Columns.Add("gkcode", typeof(string));
            head.Columns.Add("gkname", typeof(string));
            head.Columns.Add("hzdwdqcode", typeof(string));
            head.Columns.Add("hzdwdqname", typeof(string));
            head.Columns.Add("yf_amt", typeof(string));
            head.Columns.Add("bf_amt", typeof(string));
            head.Columns.Add("zf_amt", typeof(string));
            head.Columns.Add("bzcode", typeof(string));
            head.Columns.Add("bzname", typeof(string));
            head.Columns.Add("number", typeof(string));
            head.Columns.Add("GrossWeight", typeof(string));
            head.Columns.Add("NetWeight", typeof(string));
            head.Columns.Add("memo", typeof(string));
            head.Columns.Add("ContainerNumber", typeof(string));
            head.AcceptChanges();

            DataTable body = new DataTable("body");
            body.Columns.Add("cmcode", typeof(string));
            body.Columns.Add("cmname", typeof(string));
            body.Columns.Add("cmname1", typeof(string));
            body.Columns.Add("dwcode", typeof(string));
            body.Columns.Add("dwname", typeof(string));
            body.Columns.Add("bg_qnt", typeof(string));
            body.Columns.Add("dwcode2", typeof(string));
            body.Columns.Add("dwname2", typeof(string));
            body.Columns.Add("bg_qnt2", typeof(string));
            body.Columns.Add("dwcode3", typeof(string));
            body.Columns.Add("dwname3", typeof(string));
            body.Columns.Add("bg_qnt3", typeof(string));
            body.Columns.Add("gbcode", typeof(string));
            body.Columns.Add("gbname", typeof(string));
            body.Columns.Add("bicode", typeof(string));
            body.Columns.Add("biname", typeof(string));
            body.Columns.Add("price", typeof(string));
            body.Columns.Add("yb_amt", typeof(string));
            body.AcceptChanges();

            string jsonText = GetBgdInfo(bgd_no);

            Newtonsoft.Json.Linq.JObject rss = null;
            try
            {
                // A parse failure leaves rss null, so the method skips straight to returning the
                // two empty tables instead of throwing.
                if (jsonText != "")
                    rss = Newtonsoft.Json.Linq.JObject.Parse(jsonText);
            }
            catch
            { }

            if (rss != null)
            {
                // cardList is read with an "as" cast, so it is null when the property is missing
                // or is not an array. The check that follows accepts the record when either
                // tradeCo or ownerCode in cardHeadVo equals cpcode, and throws otherwise.
                Newtonsoft.Json.Linq.JArray items = rss["cardList"] as Newtonsoft.Json.Linq.JArray;

                //检查导入报关单企业代码正确性
                if (rss["cardHeadVo"].Value<string>("tradeCo") != cpcode && rss["cardHeadVo"].Value<string>("ownerCode") != cpcode)
                    throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");

                DataRow rowmain = head.NewRow();
                // bsm takes the final entry ID and prebsm the pre-entry ID; unlike the Download
                // overloads, no per-item number is derived here.
                rowmain["bsm"] = rss["cardHeadVo"].Value<string>("entryId");
                rowmain["prebsm"] = rss["cardHeadVo"].Value<string>("preEntryId");
                rowmain["hgdjc_no"] = rss["cardHeadVo"].Value<string>("manualNo");
                rowmain["hgdjc_no"] = SetDefaultValue(rowmain["hgdjc_no"], "");
                rowmain["hxd_no"] = "";
                // Both dates must be present in yyyyMMdd form. ParseExact throws for a missing
                // value or any other layout, and this method does not catch that exception.
                rowmain["lj_date"] = DateTime.ParseExact(rss["cardHeadVo"].Value<string>("iEDate"), "yyyyMMdd", null);
                rowmain["sb_date"] = DateTime.ParseExact(rss["cardHeadVo"].Value<string>("dDate"), "yyyyMMdd", null);
                // Only the name-side columns are filled from the header. kacode, yscode, cjcode,
                // tdcode, gbcode, gkcode, bzcode and the other code columns stay DBNull in the
                // print table.
                rowmain["kaname"] = rss["cardHeadVo"].Value<string>("iePort");
                rowmain["ht_no"] = rss["cardHeadVo"].Value<string>("contrNo");
                rowmain["ht_no"] = SetDefaultValue(rowmain["ht_no"], "");
                rowmain["yd_no"] = rss["cardHeadVo"].Value<string>("billNo");
                rowmain["yd_no"] = SetDefaultValue(rowmain["yd_no"], "");
                rowmain["ysname"] = rss["cardHeadVo"].Value<string>("trafMode");
                rowmain["ysname"] = SetDefaultValue(rowmain["ysname"], "");
                rowmain["ystoolname"] = rss["cardHeadVo"].Value<string>("trafName");
                rowmain["ystoolname"] = SetDefaultValue(rowmain["ystoolname"], "");
                // The voyage number is appended after a slash, so trafName "VESSEL" with voyageNo
                // "V01" gives "VESSEL/V01". When trafName is missing, the defaulting above turns
                // it into "/V01".
                if (rss["cardHeadVo"].Value<string>("voyageNo") != null)
                    rowmain["ystoolname"] += "/" + rss["cardHeadVo"].Value<string>("voyageNo");
                rowmain["jhname"] = rss["cardHeadVo"].Value<string>("payWay");
                rowmain["jhname"] = SetDefaultValue(rowmain["jhname"], "");
                rowmain["cpcode"] = rss["cardHeadVo"].Value<string>("tradeCo");
                rowmain["cpname"] = rss["cardHeadVo"].Value<string>("tradeName");
                rowmain["fhcode"] = rss["cardHeadVo"].Value<string>("ownerCode");
                rowmain["fhname"] = rss["cardHeadVo"].Value<string>("ownerName");
                rowmain["sbcode"] = rss["cardHeadVo"].Value<string>("agentCode");
                rowmain["sbname"] = rss["cardHeadVo"].Value<string>("agentName");
                rowmain["hzdwdqname"] = rss["cardHeadVo"].Value<string>("districtCode");
                rowmain["gbname"] = rss["cardHeadVo"].Value<string>("tradeCountry");
                rowmain["tdname"] = rss["cardHeadVo"].Value<string>("tradeMode");
                rowmain["gkname"] = rss["cardHeadVo"].Value<string>("destinatePort");
                rowmain["cjname"] = rss["cardHeadVo"].Value<string>("transMode");
                rowmain["yf_amt"] = rss["cardHeadVo"].Value<string>("feeRate");
                // The fee, insurance and other-charge cells fall back to the literal text "/0/"
                // instead of "" when the header lacks the rate.
                rowmain["yf_amt"] = SetDefaultValue(rowmain["yf_amt"], "/0/");
                rowmain["bf_amt"] = rss["cardHeadVo"].Value<string>("insurRate");
                rowmain["bf_amt"] = SetDefaultValue(rowmain["bf_amt"], "/0/");
                rowmain["zf_amt"] = rss["cardHeadVo"].Value<string>("otherRate");
                rowmain["zf_amt"] = SetDefaultValue(rowmain["zf_amt"], "/0/");
                rowmain["bzname"] = rss["cardHeadVo"].Value<string>("wrapType");
                rowmain["bzname"] = SetDefaultValue(rowmain["bzname"], "");
                rowmain["number"] = rss["cardHeadVo"].Value<string>("packNo");
                rowmain["number"] = SetDefaultValue(rowmain["number"], "");
                rowmain["GrossWeight"] = rss["cardHeadVo"].Value<string>("grossWt");
                rowmain["GrossWeight"] = SetDefaultValue(rowmain["GrossWeight"], "");
                rowmain["NetWeight"] = rss["cardHeadVo"].Value<string>("netWt");
                rowmain["NetWeight"] = SetDefaultValue(rowmain["NetWeight"], "");
                rowmain["memo"] = rss["cardHeadVo"].Value<string>("noteS");
                rowmain["memo"] = SetDefaultValue(rowmain["memo"], "");
                rowmain["ContainerNumber"] = rss["cardHeadVo"].Value<string>("contaId");
                rowmain["ContainerNumber"] = SetDefaultValue(rowmain["ContainerNumber"], "");
                // The header table gets exactly one row once a record passes the ownership check.
                head.Rows.Add(rowmain);

                // One body row per cardList element, in array order.
                for (int j = 0; j < items.Count; j++)
                {
                    DataRow rowbody1 = body.NewRow();
                    // Item fields are copied as strings. The quantity and unit defaults become "",
                    // so the price test below can cast bg_qnt to string.
                    rowbody1["cmcode"] = items[j].Value<string>("codeT");
                    rowbody1["cmname"] = items[j].Value<string>("gName");
                    rowbody1["cmname1"] = items[j].Value<string>("gModel");
                    rowbody1["cmname1"] = SetDefaultValue(rowbody1["cmname1"], "");
                    rowbody1["bg_qnt"] = items[j].Value<string>("gQty");
                    rowbody1["bg_qnt"] = SetDefaultValue(rowbody1["bg_qnt"], "");
                    rowbody1["dwname"] = items[j].Value<string>("gUnit");
                    rowbody1["dwname"] = SetDefaultValue(rowbody1["dwname"], "");
                    rowbody1["bg_qnt2"] = items[j].Value<string>("qty1");
                    rowbody1["bg_qnt2"] = SetDefaultValue(rowbody1["bg_qnt2"], "");
                    rowbody1["dwname2"] = items[j].Value<string>("unit1");
                    rowbody1["dwname2"] = SetDefaultValue(rowbody1["dwname2"], "");
                    rowbody1["bg_qnt3"] = items[j].Value<string>("qty2");
                    rowbody1["bg_qnt3"] = SetDefaultValue(rowbody1["bg_qnt3"], "");
                    rowbody1["dwname3"] = items[j].Value<string>("unit2");
                    rowbody1["dwname3"] = SetDefaultValue(rowbody1["dwname3"], "");
                    rowbody1["gbname"] = items[j].Value<string>("originCountry");
                    rowbody1["biname"] = items[j].Value<string>("tradeCurr");
                    rowbody1["yb_amt"] = items[j].Value<string>("declTotal");
                    if ((string)rowbody1["bg_qnt"] != "")
                        rowbody1["price"] = (Convert.ToDouble(rowbody1["yb_amt"]) / Convert.ToDouble(rowbody1["bg_qnt"])).ToString("0.####");
                    else
                        rowbody1["price"] = "";
                    body.Rows.Add(rowbody1);
                }
                // Accepting changes here marks the filled rows as unchanged before the tables go
                // into the DataSet.
                head.AcceptChanges();
                body.AcceptChanges();
            }
            // Both tables are added whether or not a record was found, so callers can always read
            // the "head" and "body" tables.
            ds.Tables.Add(head);
            ds.Tables.Add(body);
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Returns the PDF from the cloud source or, if that throws, from the single-window
        /// DownloadHwsbBgdPDF call. It yields null when there is no fallback.
        /// </summary>
        public System.IO.Stream DownloadPDF(string bgd_no,int type)
        {
            try
            {
                return DownloadCloudPDF(bgd_no);
            }
            catch
            {
                if (singleWindowTssb == null)
                    return null;
                return singleWindowTssb.DownloadHwsbBgdPDF(bgd_no);
            }
        }

        /// <summary>
        /// Builds the item rows of one record, scaling each item's declared total to the value left
        /// after the transaction mode's insurance, freight and other charges, then adding a USD
        /// amount. fobJsMode "1" moves the rounding drift onto the largest item; exwJsMode "1" lets
        /// other charges raise the total of EXW records. Failures reach the caller as exceptions
        /// with the fixed not-found text or a missing-rate message.
        /// </summary>
        public DataTable Download(string bgd_no, int type,string fobJsMode, string exwJsMode)
        {
            // Set only when the response text fails to parse, so the catch block can attach the
            // raw response as an inner exception.
            string ediJsonText = "";

            try
            {
                DataTable dt = CreateBgdTable();

                //去公共云端取数，也可以使用单一窗口取数
                string message = GetBgdInfo(bgd_no);

                Newtonsoft.Json.Linq.JObject rss = null;
                try
                {
                    if (message != "")
                        rss = Newtonsoft.Json.Linq.JObject.Parse(message);
                }
                catch
                {
                    // Only a parse failure records the text. An empty response leaves ediJsonText
                    // empty, so the later not-found exception is thrown without an inner
                    // exception.
                    ediJsonText = message;
                }

                if (rss != null)
                {
                    // A Server created for cpcode supplies currency codes (Getbicode) and rates
                    // (Gethl) keyed by the yyyyMM period computed next.
                    Server server = new Server(cpcode);
                    string tzDate;
                    // The rate period is the year and month of iEDate (yyyyMMdd) or, when that
                    // property is absent, of declDate (yyyy-MM-dd). In both cases the result is a
                    // six-character yyyyMM string.
                    if (rss["iEDate"] != null)
                        tzDate = DateTime.ParseExact(rss["iEDate"].Value<string>(), "yyyyMMdd", null).ToString("yyyyMM");
                    else
                        tzDate = DateTime.ParseExact(rss["declDate"].Value<string>(), "yyyy-MM-dd", null).ToString("yyyyMM");
                    string bicode = "";

                    // decMergeListVo holds the item list as a JSON string rather than a nested
                    // array, so its text is parsed a second time here.
                    Newtonsoft.Json.Linq.JArray list = Newtonsoft.Json.Linq.JArray.Parse(rss["decMergeListVo"].Value<string>());

                    // With no OldCpcode, the record must carry cpcode as its consignee trade code
                    // or owner code; with OldCpcode set, either code may also equal the old value.
                    // A mismatch throws the same not-found message used when nothing was returned.
                    if (OldCpcode == "")
                    { //检查导入报关单企业代码正确性
                        if (rss["cnsnTradeCode"].Value<string>() != cpcode && rss["ownerCode"].Value<string>() != cpcode)
                            throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                    }
                    else
                    { //检查导入报关单企业代码正确性, 加了原始代码判断
                        if (rss["cnsnTradeCode"].Value<string>() != cpcode && rss["ownerCode"].Value<string>() != cpcode && rss["cnsnTradeCode"].Value<string>() != OldCpcode && rss["ownerCode"].Value<string>() != OldCpcode)
                            throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                    }


                    //计算包含FOB, EXW时的报关总金额
                    double TotalPrice = 0.0d;
                    // totalRmbSumIDVO starts as the raw item sum and each charge adjusts it in
                    // place. TotalPrice keeps the raw sum as the divisor when the adjusted value
                    // is spread over the items.
                    double totalRmbSumIDVO = 0.0d;

                    double totalTaxF = 0.0d;//运费的金额。
                    double totalTaxP = 0.0d;//保险费的金额
                    double totalTaxO = 0.0d;//杂费的金额。

                    int i;
                    // Besides summing declTotal, this loop leaves bicode set to the last item's
                    // currency name, which then stands for the whole record in every conversion
                    // and in the USD step.
                    for (i = 0; i < list.Count; i++)
                    {
                        bicode = list[i].Value<string>("tradeCurrName");
                        TotalPrice += Convert.ToDouble(list[i].Value<string>("declTotal"));
                    }
                    totalRmbSumIDVO = TotalPrice;
                    // Insurance and freight apply only when the transaction mode is not FOB. For
                    // EXW they are added to the total; for any other mode, such as CIF, they are
                    // subtracted.
                    if (rss["transModeName"].Value<string>() != "FOB")
                    {
                        //处理保险费
                        if (rss["insurRate"] != null && Convert.ToDouble(rss["insurRate"].Value<string>()) > 0)
                        {
                            // insurMark "1" treats insurRate as a percentage of the current total,
                            // and "3" treats it as a fixed amount in insurCurrName; any other mark
                            // leaves insurance at 0. The > 0 test above also leaves it at 0 for a
                            // zero or negative rate.
                            switch (rss["insurMark"].Value<string>())
                            {
                                case "1":
                                    totalTaxP = totalRmbSumIDVO * Convert.ToDouble(rss["insurRate"].Value<string>()) / 100;
                                    break;

                                case "3":
                                    string insurbicode = rss["insurCurrName"].Value<string>();
                                    totalTaxP = Convert.ToDouble(rss["insurRate"].Value<string>());
                                    if (insurbicode != bicode)
                                    {
                                        // A fixed amount in another currency is converted through
                                        // both currencies' rates for tzDate: 100 at rate 7.1, into
                                        // a currency at rate 0.9, becomes round(100 * 7.1 / 0.9,
                                        // 2) = 788.89. A zero rate on either side stops the
                                        // download with an exception instead of dividing by zero.
                                        double hl = server.Gethl(server.Getbicode(insurbicode), tzDate);
                                        double hl1 = server.Gethl(server.Getbicode(bicode), tzDate);
                                        if (hl == 0 || hl1 == 0)
                                        {
                                            throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        }
                                        totalTaxP = Server.Round(totalTaxP * hl / hl1, 2);
                                    }
                                    break;
                            }
                        }
                        // Rounded to two decimals before it is applied, so the amount added or
                        // subtracted matches what is later stored in bf_amt.
                        totalTaxP = Server.Round(totalTaxP, 2);

                        if (rss["transModeName"].Value<string>() == "EXW")
                            totalRmbSumIDVO = totalRmbSumIDVO + totalTaxP;
                        else totalRmbSumIDVO = totalRmbSumIDVO - totalTaxP;

                        //处理运费
                        if (rss["feeRate"] != null && Convert.ToDouble(rss["feeRate"].Value<string>()) > 0)
                        {
                            // Freight runs after insurance has already changed totalRmbSumIDVO, so
                            // a percentage freight is taken from the post-insurance value. Example
                            // for a CIF record worth 10000, with insurance mark 1 at rate 0.3 and
                            // freight mark 1 at rate 2: insurance is 30, the total becomes 9970,
                            // freight is 199.4 and the final value is 9770.6.
                            switch (rss["feeMark"].Value<string>())
                            {
                                case "1":
                                    totalTaxF = totalRmbSumIDVO * Convert.ToDouble(rss["feeRate"].Value<string>()) / 100;
                                    break;

                                // Mark "2" is listed explicitly and, like any unlisted mark,
                                // leaves freight at 0.
                                case "2":
                                    break;

                                case "3":
                                    string feebicode = rss["feeCurrName"].Value<string>();
                                    totalTaxF = Convert.ToDouble(rss["feeRate"].Value<string>());
                                    if (feebicode != bicode)
                                    {
                                        double hl = server.Gethl(server.Getbicode(feebicode), tzDate);
                                        double hl1 = server.Gethl(server.Getbicode(bicode), tzDate);
                                        if (hl == 0 || hl1 == 0)
                                        {
                                            throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        }
                                        totalTaxF = Server.Round(totalTaxF * hl / hl1, 2);
                                    }
                                    break;
                            }
                        }
                        totalTaxF = Server.Round(totalTaxF, 2);

                        if (rss["transModeName"].Value<string>() == "EXW")
                            totalRmbSumIDVO = totalRmbSumIDVO + totalTaxF;
                        else totalRmbSumIDVO = totalRmbSumIDVO - totalTaxF;
                    }
                    //处理杂费
                    if (rss["otherRate"] != null && Convert.ToDouble(rss["otherRate"].Value<string>()) != 0)
                    {
                        // Other charges are handled for every transaction mode, FOB included, and
                        // the test is != 0, so a negative otherRate is processed too. A percentage
                        // is taken from the total already adjusted for insurance and freight.
                        switch (rss["otherMark"].Value<string>())
                        {
                            case "1":
                                totalTaxO = totalRmbSumIDVO * Convert.ToDouble(rss["otherRate"].Value<string>()) / 100;
                                break;

                            case "3":
                                string otherbicode = rss["otherCurrName"].Value<string>();
                                totalTaxO = Convert.ToDouble(rss["otherRate"].Value<string>());
                                if (otherbicode != bicode)
                                {
                                    double hl = server.Gethl(server.Getbicode(otherbicode), tzDate);
                                    double hl1 = server.Gethl(server.Getbicode(bicode), tzDate);
                                    if (hl == 0 || hl1 == 0)
                                    {
                                        throw new Exception("杂费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    totalTaxO = Server.Round(totalTaxO * hl / hl1, 2);
                                }
                                break;
                        }
                    }
                    totalTaxO = Server.Round(totalTaxO, 2);
                    // The other-charge amount changes the allocated total only for EXW records
                    // with exwJsMode "1". In every other case it is computed and stored in zf_amt
                    // but never added or subtracted.
                    if (rss["transModeName"].Value<string>() == "EXW" && exwJsMode == "1")
                        totalRmbSumIDVO = totalRmbSumIDVO + totalTaxO;

                    double TotalPriceBiPrice = 0.0d; //存储分价值之和,最后要分摊余数

                    for (i = 0; i < list.Count; i++)
                    {

                        // Each item row repeats the record's header fields; only the item columns
                        // and bgd_no differ between rows.
                        DataRow rowmn_t = dt.NewRow();

                        rowmn_t["cpcode"] = rss["cnsnTradeCode"].Value<string>();
                        rowmn_t["tradeCode"] = rss["cnsnTradeCode"].Value<string>();
                        rowmn_t["ownerCode"] = rss["ownerCode"].Value<string>();
                        rowmn_t["bsm"] = rss["entryId"].Value<string>();
                        if (rss["manualNo"] != null)
                            rowmn_t["hgdjc_no"] = rss["manualNo"].Value<string>();
                        rowmn_t["hgdjc_no"] = SetDefaultValue(rowmn_t["hgdjc_no"], "");
                        // bgd_no is the last nine characters of entryId followed by the 1-based
                        // item index padded to three digits, so an entryId ending in 123456789
                        // gives 123456789001, 123456789002 and so on. An entryId shorter than nine
                        // characters makes Substring throw.
                        rowmn_t["bgd_no"] = rss["entryId"].Value<string>().Substring(rss["entryId"].Value<string>().Length - 9, 9) + (i + 1).ToString("000");
                        rowmn_t["hxd_no"] ="";
                        // Same date choice as tzDate: iEDate when present, otherwise declDate,
                        // each in its own fixed layout.
                        if (rss["iEDate"] != null)
                            rowmn_t["lj_date"] = DateTime.ParseExact(rss["iEDate"].Value<string>(), "yyyyMMdd", null);
                        else
                            rowmn_t["lj_date"] = DateTime.ParseExact(rss["declDate"].Value<string>(), "yyyy-MM-dd", null);
                        rowmn_t["kacode"] = rss["iEPort"].Value<string>();
                        rowmn_t["kacode"] = SetDefaultValue(rowmn_t["kacode"], "");
                        rowmn_t["ht_no"] = rss["contrNo"].Value<string>();
                        rowmn_t["ht_no"] = SetDefaultValue(rowmn_t["ht_no"], "");
                        rowmn_t["yd_no"] = rss["billNo"].Value<string>();
                        rowmn_t["yd_no"] = SetDefaultValue(rowmn_t["yd_no"], "");
                        rowmn_t["consignee"] = rss["consigneeEname"].Value<string>();
                        rowmn_t["consignee"] = SetDefaultValue(rowmn_t["consignee"], "");
                        rowmn_t["gbname"] = rss["cusTradeCountryName"].Value<string>();
                        rowmn_t["hzdwdqdm"] = rss["districtCode"].Value<string>();
                        rowmn_t["tdcode"] = rss["tradeModeCode"].Value<string>();
                        rowmn_t["cjcode"] = rss["transMode"].Value<string>();
                        rowmn_t["yscode"] = rss["ciqTrafMode"].Value<string>();
                        rowmn_t["cmcode"] = list[i].Value<string>("codeTs");
                        rowmn_t["hgcmname"] = list[i].Value<string>("gName");
                        rowmn_t["bg_qnt"] = Convert.ToDouble(list[i].Value<string>("gQty"));
                        rowmn_t["bg_qnt"] = SetDefaultValue(rowmn_t["bg_qnt"], 0);
                        rowmn_t["dwname"] = list[i].Value<string>("gUnitName");
                        rowmn_t["dwname"] = SetDefaultValue(rowmn_t["dwname"], "");
                        rowmn_t["bg_qnt2"] = Convert.ToDouble(list[i].Value<string>("qty1"));
                        rowmn_t["bg_qnt2"] = SetDefaultValue(rowmn_t["bg_qnt2"], 0);
                        rowmn_t["dwname2"] = list[i].Value<string>("unit1Name");
                        rowmn_t["dwname2"] = SetDefaultValue(rowmn_t["dwname2"], "");
                        rowmn_t["bg_qnt3"] = Convert.ToDouble(list[i].Value<string>("qty2"));
                        rowmn_t["bg_qnt3"] = SetDefaultValue(rowmn_t["bg_qnt3"], 0);
                        rowmn_t["dwname3"] = list[i].Value<string>("unit2Name");
                        rowmn_t["dwname3"] = SetDefaultValue(rowmn_t["dwname3"], "");
                        rowmn_t["biname"] = list[i].Value<string>("tradeCurrName");
                        // Every row carries the record-wide freight, insurance and other-charge
                        // totals, not a per-item share.
                        rowmn_t["yf_amt"] = totalTaxF;
                        rowmn_t["yf_amt"] = SetDefaultValue(rowmn_t["yf_amt"], 0);
                        rowmn_t["bf_amt"] = totalTaxP;
                        rowmn_t["bf_amt"] = SetDefaultValue(rowmn_t["bf_amt"], 0);
                        rowmn_t["zf_amt"] = totalTaxO;
                        rowmn_t["zf_amt"] = SetDefaultValue(rowmn_t["zf_amt"], 0);
                        //这个会有误差
                        rowmn_t["yb_amt"] = Server.Round(Convert.ToDouble(list[i].Value<string>("declTotal").Trim()) * totalRmbSumIDVO / TotalPrice, 2);
                        // Each item's share is round(declTotal * adjusted / raw, 2), and the
                        // shares are summed here to measure the rounding drift. Three items of 1,
                        // with a raw total of 3 and an adjusted total of 10, each get 3.33, so
                        // TotalPriceBiPrice is 9.99 against a target of 10.
                        TotalPriceBiPrice += Convert.ToDouble(rowmn_t["yb_amt"]);
                        dt.Rows.Add(rowmn_t);
                    }
                    // With fobJsMode "1" the drift is added to the item with the largest yb_amt,
                    // and the strict > keeps the first such row on ties. In the example above, the
                    // first row becomes 3.34 and the rows sum to 10. Any other mode leaves the
                    // drift in place.
                    if (fobJsMode == "1")
                    {
                        //分摊总价不一致
                        int maxValueIndex = 0;
                        for (i = 0; i < dt.Rows.Count; i++)
                        {
                            if (Convert.ToDouble(dt.Rows[i]["yb_amt"]) > Convert.ToDouble(dt.Rows[maxValueIndex]["yb_amt"]))
                                maxValueIndex = i;
                        }
                        dt.Rows[maxValueIndex]["yb_amt"] = Convert.ToDouble(dt.Rows[maxValueIndex]["yb_amt"]) + Server.Round(totalRmbSumIDVO, 2) - Server.Round(TotalPriceBiPrice, 2);
                    }

                    // The USD amount is computed after the drift correction, so it reflects the
                    // final yb_amt.
                    for (i = 0; i < dt.Rows.Count; i++)
                    {
                        // When the last item's currency name is "美元", yb_amt is copied across
                        // unchanged. Any other currency is converted as yb_amt * rate(bicode) /
                        // rate("502") for tzDate and rounded to two decimals.
                        if (bicode == "美元")
                        {
                            dt.Rows[i]["usd_amt"] = dt.Rows[i]["yb_amt"];
                        }
                        else
                        {
                            dt.Rows[i]["usd_amt"] = Server.Round(Convert.ToDouble(dt.Rows[i]["yb_amt"]) * server.Gethl(server.Getbicode(bicode), tzDate) / server.Gethl("502", tzDate), 2);
                        }
                    }

                    return dt;
                }
                else
                {
                    // An empty or unparseable response ends up here. The catch below adds the raw
                    // response as an inner exception only when parsing failed; any other failure
                    // reaches the caller as the exception that was thrown.
                    throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                }
            }
            catch (Exception xcp)
            {
                //如果返回数据无法解析，则附带显示返回数据
                if (ediJsonText != "")
                    throw new Exception(xcp.Message, new Exception(ediJsonText));
                throw xcp;
            }
        }

        /// <summary>
        /// 打印报关单时使用的
        /// </summary>
        /// <param name="bgd_no">报关单号</param>
        /// <returns></returns>
        public DataSet PrintDownload(string bgd_no)
        {
            #region 设置返回的DataSet数据集
            // Same table layout and field mapping as PrintDownload(string, int), but with a
            // shorter not-found message. An empty or unparseable response again returns both
            // tables empty.
            DataSet ds = new DataSet();

            #region 报关单表头
            DataTable dt0 = new DataTable("head");
            dt0.Columns.Add("cpcode", typeof(string));  //经营单位编码 
            dt0.Columns.Add("cpname", typeof(string));  //经营单位
            dt0.Columns.Add("fhcode", typeof(string));  //收发货单位编码(代码
            dt0.Columns.Add("fhname", typeof(string));  //收发货单位
            dt0.Columns.Add("sbcode", typeof(string));  //申报单位编码
            dt0.Columns.Add("sbname", typeof(string));  //申报单位
            dt0.Columns.Add("bsm", typeof(string));     //报关单表ID
            dt0.Columns.Add("prebsm", typeof(string));     //预录入编号
            dt0.Columns.Add("hxd_no", typeof(string));  //核销单号
            dt0.Columns.Add("hgdjc_no", typeof(string));    //海关统一编号
            dt0.Columns.Add("lj_date", typeof(DateTime));   //入境日期
            dt0.Columns.Add("sb_date", typeof(DateTime));  //申报日期
            dt0.Columns.Add("kacode", typeof(string));  //口岸编码
            dt0.Columns.Add("kaname", typeof(string));  //口岸名称 
            dt0.Columns.Add("yscode", typeof(string));
            dt0.Columns.Add("ysname", typeof(string));
            dt0.Columns.Add("ystoolname", typeof(string)); //进口运输工具名称 
            dt0.Columns.Add("ht_no", typeof(string));   //合同号
            dt0.Columns.Add("yd_no", typeof(string));   //运单号
            dt0.Columns.Add("cjcode", typeof(string));  //运输方式编码
            dt0.Columns.Add("cjname", typeof(string));  //运输方式
            dt0.Columns.Add("tdcode", typeof(string));  //贸易方式编码
            dt0.Columns.Add("tdname", typeof(string));  //贸易方式
            dt0.Columns.Add("zmcode", typeof(string));  
            dt0.Columns.Add("zmname", typeof(string));
            dt0.Columns.Add("jhcode", typeof(string));  //集货方式编码
            dt0.Columns.Add("jhname", typeof(string));  //集货方式
            dt0.Columns.Add("gbcode", typeof(string));  //贸易国别编码
            dt0.Columns.Add("gbname", typeof(string));  //贸易国别
            dt0.Columns.Add("gkcode", typeof(string));  
            dt0.Columns.Add("gkname", typeof(string));
            dt0.Columns.Add("hzdwdqcode", typeof(string)); //货主单位地区编码
            dt0.Columns.Add("hzdwdqname", typeof(string)); //货主单位地区 
            dt0.Columns.Add("yf_amt", typeof(string));  //运费
            dt0.Columns.Add("bf_amt", typeof(string));  //保费
            dt0.Columns.Add("zf_amt", typeof(string));  //杂费
            dt0.Columns.Add("bzcode", typeof(string));  
            dt0.Columns.Add("bzname", typeof(string));  //包装种类
            dt0.Columns.Add("number", typeof(string));  //件数
            dt0.Columns.Add("GrossWeight", typeof(string));    //毛重
            dt0.Columns.Add("NetWeight", typeof(string));      //净重
            dt0.Columns.Add("memo", typeof(string));    //备注
            dt0.Columns.Add("ContainerNumber", typeof(string));//集装箱数
        
            dt0.AcceptChanges();
            #endregion

            #region 报关单表体
            DataTable dt1 = new DataTable("body");
            dt1.Columns.Add("cmcode", typeof(string));  //海关商品代码
            dt1.Columns.Add("cmname", typeof(string));  //商品名称
            dt1.Columns.Add("cmname1", typeof(string)); //申报要素
            dt1.Columns.Add("dwcode", typeof(string));  //海关法定计量单位编码
            dt1.Columns.Add("dwname", typeof(string));  //海关法定计量单位名称
            dt1.Columns.Add("bg_qnt", typeof(string)); //申报数量
            dt1.Columns.Add("dwcode2",typeof(string));     //法定第二计量单位编码
            dt1.Columns.Add("dwname2",typeof(string));     //法定第二计量单位名称
            dt1.Columns.Add("bg_qnt2",typeof(string));    //第二申报数量
            dt1.Columns.Add("dwcode3",typeof(string));     //法定第三计量单位编码
            dt1.Columns.Add("dwname3",typeof(string));     //法定第三计量单位名称
            dt1.Columns.Add("bg_qnt3",typeof(string));    //第三申报数量    
            dt1.Columns.Add("gbcode", typeof(string));  //原产国(地区)编码
            dt1.Columns.Add("gbname", typeof(string));  //原产国(地区)
            dt1.Columns.Add("bicode", typeof(string));  //币别编码
            dt1.Columns.Add("biname", typeof(string));  //币别名称 
            dt1.Columns.Add("price", typeof(string));  //单价
            dt1.Columns.Add("yb_amt", typeof(string)); //成交总价(元)
            dt1.AcceptChanges();
            #endregion
            #endregion

            string bgdJson = GetBgdInfo(bgd_no);


            JObject mainObj = null;
            try
            {
                // A parse failure leaves mainObj null, and the method then returns the empty
                // schema.
                if (bgdJson != "") mainObj = JObject.Parse(bgdJson);
            }
            catch { }
            if (mainObj != null)
            {
                // cardList is read with an "as" cast, and the ownership check uses tradeCo and
                // ownerCode from cardHeadVo, as in the other print overload.
                JArray containerArray = mainObj["cardList"] as JArray;

                if (mainObj["cardHeadVo"].Value<string>("tradeCo") != cpcode
                    && mainObj["cardHeadVo"].Value<string>("ownerCode") != cpcode)
                {
                    throw new Exception("该条报关单不存在！");
                }

                #region 表头数据的读取和赋值
                DataRow drHead = dt0.NewRow();
                drHead["bsm"] = mainObj["cardHeadVo"].Value<string>("entryId");
                drHead["prebsm"] = mainObj["cardHeadVo"].Value<string>("preEntryId");
                drHead["hgdjc_no"] = mainObj["cardHeadVo"].Value<string>("manualNo");
                drHead["hgdjc_no"] = SetDefaultValue(drHead["hgdjc_no"], "");

                drHead["hxd_no"] = "";     //核销单号
                // Both dates must parse as yyyyMMdd, or ParseExact throws out of this method.
                drHead["lj_date"] = DateTime.ParseExact(mainObj["cardHeadVo"].Value<string>("iEDate"), "yyyyMMdd", null); //入境日期
                drHead["sb_date"] = DateTime.ParseExact(mainObj["cardHeadVo"].Value<string>("dDate"), "yyyyMMdd", null);  //申报日期
                drHead["kaname"] = mainObj["cardHeadVo"].Value<string>("iePort"); //口岸名称  
                drHead["ht_no"] = mainObj["cardHeadVo"].Value<string>("contrNo");      //合同号
                drHead["ht_no"] = SetDefaultValue(drHead["ht_no"], "");
                drHead["yd_no"] = mainObj["cardHeadVo"].Value<string>("billNo");      //运单号
                drHead["yd_no"] = SetDefaultValue(drHead["yd_no"], "");
                drHead["ysname"] = mainObj["cardHeadVo"].Value<string>("trafMode");
                drHead["ysname"] = SetDefaultValue(drHead["ysname"], "");
                drHead["ystoolname"] = mainObj["cardHeadVo"].Value<string>("trafName"); //进口运输工具名称 
                drHead["ystoolname"] = SetDefaultValue(drHead["ystoolname"], "");
                // Appends "/" and the voyage number when present, producing the same combined
                // transport text as the other print overload.
                if (mainObj["cardHeadVo"].Value<string>("voyageNo") != null)
                    drHead["ystoolname"] = drHead["ystoolname"] + "/" + mainObj["cardHeadVo"].Value<string>("voyageNo"); //进口运输工具名称 
                drHead["jhname"] = mainObj["cardHeadVo"].Value<string>("payWay"); //集货方式
                drHead["jhname"] = SetDefaultValue(drHead["jhname"], "");
                drHead["cpcode"] = mainObj["cardHeadVo"].Value<string>("tradeCo"); //经营单位编码 
                drHead["cpname"] = mainObj["cardHeadVo"].Value<string>("tradeName"); //经营单位
                drHead["fhcode"] = mainObj["cardHeadVo"].Value<string>("ownerCode"); //收发货单位编码(代码
                drHead["fhname"] = mainObj["cardHeadVo"].Value<string>("ownerName"); //收发货单位
                drHead["sbcode"] = mainObj["cardHeadVo"].Value<string>("agentCode"); //申报单位编码
                drHead["sbname"] = mainObj["cardHeadVo"].Value<string>("agentName"); //申报单位

                drHead["hzdwdqname"] = mainObj["cardHeadVo"].Value<string>("districtCode"); //货主单位地区编码
                drHead["gbname"] = mainObj["cardHeadVo"].Value<string>("tradeCountry");     //贸易国别编码
                drHead["tdname"] = mainObj["cardHeadVo"].Value<string>("tradeMode");     //贸易方式编码
                drHead["gkname"] =  mainObj["cardHeadVo"].Value<string>("destinatePort");
                drHead["cjname"] = mainObj["cardHeadVo"].Value<string>("transMode");     //运输方式编码

                // Missing rates print as the literal "/0/".
                drHead["yf_amt"] = mainObj["cardHeadVo"].Value<string>("feeRate"); //运费
                drHead["yf_amt"] = SetDefaultValue(drHead["yf_amt"], "/0/");
                drHead["bf_amt"] = mainObj["cardHeadVo"].Value<string>("insurRate"); //保费
                drHead["bf_amt"] = SetDefaultValue(drHead["bf_amt"], "/0/");
                drHead["zf_amt"] = mainObj["cardHeadVo"].Value<string>("otherRate"); //杂费
                drHead["zf_amt"] = SetDefaultValue(drHead["zf_amt"], "/0/");
                drHead["bzname"] = mainObj["cardHeadVo"].Value<string>("wrapType"); //包装种类
                drHead["bzname"] = SetDefaultValue(drHead["bzname"], "");
                drHead["number"] = mainObj["cardHeadVo"].Value<string>("packNo");
                drHead["number"] = SetDefaultValue(drHead["number"], "");
                drHead["GrossWeight"] = mainObj["cardHeadVo"].Value<string>("grossWt");
                drHead["GrossWeight"] = SetDefaultValue(drHead["GrossWeight"], "");
                drHead["NetWeight"] = mainObj["cardHeadVo"].Value<string>("netWt");
                drHead["NetWeight"] = SetDefaultValue(drHead["NetWeight"], "");
                drHead["memo"] = mainObj["cardHeadVo"].Value<string>("noteS");
                drHead["memo"] = SetDefaultValue(drHead["memo"], "");
                drHead["ContainerNumber"] = mainObj["cardHeadVo"].Value<string>("contaId");
                drHead["ContainerNumber"] = SetDefaultValue(drHead["ContainerNumber"], "");

                dt0.Rows.Add(drHead);
                #endregion
                // Each cardList element becomes one body row, with its declared total kept as the
                // yb_amt text.
                for (int i = 0; i < containerArray.Count; i++)
                {
                    #region 表体数据读取和赋值
                    DataRow newRow = dt1.NewRow();
                    newRow["cmcode"] = containerArray[i].Value<string>("codeT");
                    newRow["cmname"] = containerArray[i].Value<string>("gName");
                    newRow["cmname1"] = containerArray[i].Value<string>("gModel");
                    newRow["cmname1"] = SetDefaultValue(newRow["cmname1"], "");

                    newRow["bg_qnt"] = containerArray[i].Value<string>("gQty");
                    newRow["bg_qnt"] = SetDefaultValue(newRow["bg_qnt"], "");

                    newRow["dwname"] = containerArray[i].Value<string>("gUnit");
                    newRow["dwname"] = SetDefaultValue(newRow["dwname"], "");

                    newRow["bg_qnt2"] = containerArray[i].Value<string>("qty1");
                    newRow["bg_qnt2"] = SetDefaultValue(newRow["bg_qnt2"], "");

                    newRow["dwname2"] = containerArray[i].Value<string>("unit1");
                    newRow["dwname2"] = SetDefaultValue(newRow["dwname2"], "");

                    newRow["bg_qnt3"] = containerArray[i].Value<string>("qty2");
                    newRow["bg_qnt3"] = SetDefaultValue(newRow["bg_qnt3"], "");

                    newRow["dwname3"] = containerArray[i].Value<string>("unit2");
                    newRow["dwname3"] = SetDefaultValue(newRow["dwname3"], "");

                    newRow["gbname"] = containerArray[i].Value<string>("originCountry");
                    newRow["biname"] = containerArray[i].Value<string>("tradeCurr");
                    newRow["yb_amt"] = containerArray[i].Value<string>("declTotal");       //成交总价
                    // Same unit-price rule: declTotal / gQty to at most four decimals when the
                    // quantity text is not empty, otherwise "".
                    if ((string)(newRow["bg_qnt"]) != "")
                        newRow["price"] = (Convert.ToDouble(newRow["yb_amt"]) / Convert.ToDouble(newRow["bg_qnt"])).ToString("0.####");
                    else
                        newRow["price"] = "";


                    dt1.Rows.Add(newRow);
                    #endregion
                }
                dt0.AcceptChanges();
                dt1.AcceptChanges();

            }
            // Both tables are returned even when no record was found.
            ds.Tables.Add(dt0);
            ds.Tables.Add(dt1);
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// 下载报关单的PDF格式文档
        /// </summary>
        /// <param name="bgd_no"></param>
        /// <returns></returns>
        public Stream DownloadPDF(string bgd_no)
        {
            // Differs from the other DownloadPDF overload only in the fallback it calls,
            // DownloadDeclarationPdf. The result is null when the cloud call fails and there is no
            // single-window source.
            Stream pdfStream;
            try
            {
                pdfStream = DownloadCloudPDF(bgd_no);
            }
            catch
            {
                if (singleWindowTssb == null) pdfStream = null;
                else pdfStream = singleWindowTssb.DownloadDeclarationPdf(bgd_no);
            }
            return pdfStream;
        }

        /// <summary>
        /// 下载报关单内容
        /// </summary>
        /// <param name="bgd_no"></param>
        /// <param name="fobJsMode">调整算法</param>
        /// <returns></returns>
        public DataTable Download(string bgd_no,string fobJsMode)
        {
            // Holds the raw response when it fails to parse, so whichever handler finally throws
            // can attach it as an inner exception.
            string noJsonStr = "";
            try
            {
                #region setting dt0Format
                DataTable dt0Format;

                dt0Format = CreateBgdTable();
                #endregion
                // This overload has a second fallback. When the response is empty or not JSON, or
                // anything in the parse-and-build path throws, it asks DeclarationDownloader for
                // the same record with the same fobJsMode.
                string bgdJson = GetBgdInfo(bgd_no);
                JObject mainObj = null;
                try
                {
                    if (bgdJson != "") mainObj = JObject.Parse(bgdJson);
                }
                catch { noJsonStr = bgdJson; }
                #region 生成报关单提要数据集
                if (mainObj != null)
                {
                    // Conversion rates come from a Server created for cpcode and are keyed by
                    // dateStr.
                    Server server = new Server(cpcode);
                    string dateStr = "";
                    // dateStr is the yyyyMM period, taken from iEDate or else from declDate,
                    // exactly as tzDate is in the 4-argument overload.
                    if (mainObj["iEDate"] != null)
                        dateStr = DateTime.ParseExact(mainObj["iEDate"].Value<string>(), "yyyyMMdd", null).ToString("yyyyMM");
                    else
                        dateStr = DateTime.ParseExact(mainObj["declDate"].Value<string>(), "yyyy-MM-dd", null).ToString("yyyyMM");
                    string BicodeStr = "";
                    // The item list arrives as JSON text inside decMergeListVo and is parsed
                    // separately.
                    JArray containerArray = JArray.Parse(mainObj["decMergeListVo"].Value<string>());
                    // Unlike the 4-argument overload, this one does not consult OldCpcode: only
                    // cpcode is accepted as consignee trade code or owner code. Because the throw
                    // happens inside the outer try, it also leads to the DeclarationDownloader
                    // fallback.
                    if (mainObj["cnsnTradeCode"].Value<string>() != cpcode && mainObj["ownerCode"].Value<string>() != cpcode)
                    {
                        throw new Exception("该条报关单不存在！");
                    }
                    #region 计算保险费、运费
                    // 计算合计
                    double totalTotal = 0d;
                    double yft = 0d;
                    double bft = 0d;

                    // Sums declTotal over the items; BicodeStr ends as the last item's currency
                    // name and is used for every conversion below.
                    for (int i = 0; i < containerArray.Count; i++)
                    {
                        BicodeStr = containerArray[i].Value<string>("tradeCurrName");

                        totalTotal += Convert.ToDouble(containerArray[i].Value<string>("declTotal"));
                    }
                    // dnumberTotal keeps the raw sum as the allocation divisor while the charges
                    // adjust totalTotal.
                    double dnumberTotal = totalTotal;
                    // Same rule as the other overload: no insurance or freight for FOB, added for
                    // EXW, subtracted for any other mode. Other charges are not computed here at
                    // all, so zf_amt stays DBNull in these rows.
                    if (mainObj["transModeName"].Value<string>() != "FOB")           //成交方式
                    {
                        #region 计算保费
                        if (mainObj["insurRate"] != null && Convert.ToDouble(mainObj["insurRate"].Value<string>()) > 0d)
                        {
                            // Marks "1" (a percentage of the current total) and "3" (a fixed
                            // amount in insurCurrName, converted when its currency differs) are
                            // handled; any other mark leaves bft at 0.
                            switch (mainObj["insurMark"].Value<string>())
                            {
                                case "1":
                                    bft = totalTotal * Convert.ToDouble(mainObj["insurRate"].Value<string>()) / 100d;
                                    break;
                                case "3":
                                    string BicodeStr1 = mainObj["insurCurrName"].Value<string>();
                                    bft = Convert.ToDouble(mainObj["insurRate"].Value<string>());
                                    if (BicodeStr1 != BicodeStr)
                                    {
                                        double hlfrom = server.Gethl(server.Getbicode(BicodeStr1), dateStr);
                                        double hlto = server.Gethl(server.Getbicode(BicodeStr), dateStr);
                                        if (hlfrom == 0d || hlto == 0d)
                                            throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        bft = Server.Round(bft * hlfrom / hlto, 2);
                                    }
                                    break;
                            }
                        }
                        bft = Server.Round(bft, 2);
                        if (mainObj["transModeName"].Value<string>() == "EXW") totalTotal = totalTotal + bft; else totalTotal = totalTotal - bft;
                        #endregion

                        #region 计算运费
                        // Freight is computed from totalTotal after insurance has been applied.
                        // feeMark "2" has no case here and so also yields 0.
                        if (mainObj["feeRate"] != null && Convert.ToDouble(mainObj["feeRate"].Value<string>()) > 0d)
                        {
                            switch (mainObj["feeMark"].Value<string>())
                            {
                                case "1":
                                    yft = totalTotal * Convert.ToDouble(mainObj["feeRate"].Value<string>()) / 100d;
                                    break;
                                case "3":
                                    string yfrBicodeStr = mainObj["feeCurrName"].Value<string>();
                                    yft = Convert.ToDouble(mainObj["feeRate"].Value<string>());
                                    if (yfrBicodeStr != BicodeStr)
                                    {
                                        double hlfrom = server.Gethl(server.Getbicode(yfrBicodeStr), dateStr);
                                        double hlto = server.Gethl(server.Getbicode(BicodeStr), dateStr);
                                        if (hlfrom == 0d || hlto == 0d)
                                            throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        yft = Server.Round(yft * hlfrom / hlto, 2);
                                    }
                                    break;
                            }
                        }
                        // Rounded to two decimals before the total is adjusted, matching the
                        // yf_amt value stored in each row.
                        yft = Server.Round(yft, 2); if (mainObj["transModeName"].Value<string>() == "EXW") totalTotal = totalTotal + yft; else totalTotal = totalTotal - yft;
                        #endregion
                    }
                    #endregion


                    #region 表体数据读取和赋值
                    DataRow newRow;
                    // Running sum of the rounded item shares, used to find the rounding drift.
                    double yb_amt = 0d;

                    for (int i = 0; i < containerArray.Count; i++)
                    {
                        // Field mapping mirrors the 4-argument overload, except that yscode and
                        // zf_amt are not filled; bgd_no uses the same nine-character entryId
                        // suffix plus a three-digit index.
                        newRow = dt0Format.NewRow();
                        newRow["cpcode"] = mainObj["cnsnTradeCode"].Value<string>();
                        newRow["tradeCode"] = mainObj["cnsnTradeCode"].Value<string>();
                        newRow["ownerCode"] = mainObj["ownerCode"].Value<string>();
                        newRow["bsm"] = mainObj["entryId"].Value<string>();
                        // hgdjc_no is copied only when manualNo exists; otherwise the defaulting
                        // on the next line leaves "".
                        if(mainObj["manualNo"]!=null)newRow["hgdjc_no"] = mainObj["manualNo"].Value<string>();
                        newRow["hgdjc_no"] = SetDefaultValue(newRow["hgdjc_no"], "");
                        //申报编号
                        newRow["bgd_no"] = mainObj["entryId"].Value<string>().Substring(mainObj["entryId"].Value<string>().Length - 9, 9) + (i + 1).ToString("000");
                        newRow["hxd_no"] = "";     //核销单号
                        if (mainObj["iEDate"] != null)
                            newRow["lj_date"] = DateTime.ParseExact(mainObj["iEDate"].Value<string>(), "yyyyMMdd", null); //入境日期
                        else 
                            newRow["lj_date"] = DateTime.ParseExact(mainObj["declDate"].Value<string>(), "yyyy-MM-dd", null); //入境日期
                        newRow["kacode"] = mainObj["iEPort"].Value<string>(); //口岸编码
                        newRow["kacode"] = SetDefaultValue(newRow["kacode"], "");
                        newRow["ht_no"] = mainObj["contrNo"].Value<string>();      //合同号
                        newRow["ht_no"] = SetDefaultValue(newRow["ht_no"], "");
                        newRow["yd_no"] = mainObj["billNo"].Value<string>();      //运单号
                        newRow["yd_no"] = SetDefaultValue(newRow["yd_no"], "");

                        newRow["consignee"] = mainObj["consigneeEname"].Value<string>();
                        newRow["consignee"] = SetDefaultValue(newRow["consignee"], "");
                        newRow["gbname"] = mainObj["cusTradeCountryName"].Value<string>();     //贸易国别
                        newRow["hzdwdqdm"] = mainObj["districtCode"].Value<string>(); //货主单位地区编码
                        newRow["tdcode"] =  mainObj["tradeModeCode"].Value<string>();     //贸易方式
                        newRow["cjcode"] = mainObj["transMode"].Value<string>();     //运输方式

                        newRow["cmcode"] = containerArray[i].Value<string>("codeTs");
                        newRow["hgcmname"] = containerArray[i].Value<string>("gName");

                        // A missing quantity converts to 0. An empty or non-numeric string throws,
                        // which sends the whole download to the DeclarationDownloader fallback.
                        newRow["bg_qnt"] = Convert.ToDouble(containerArray[i].Value<string>("gQty"));
                        newRow["bg_qnt"] = SetDefaultValue(newRow["bg_qnt"], 0);

                        newRow["dwname"] = containerArray[i].Value<string>("gUnitName");
                        newRow["dwname"] = SetDefaultValue(newRow["dwname"], "");

                        newRow["bg_qnt2"] = Convert.ToDouble(containerArray[i].Value<string>("qty1"));
                        newRow["bg_qnt2"] = SetDefaultValue(newRow["bg_qnt2"], 0);

                        newRow["dwname2"] = containerArray[i].Value<string>("unit1Name");
                        newRow["dwname2"] = SetDefaultValue(newRow["dwname2"], "");

                        newRow["bg_qnt3"] = Convert.ToDouble(containerArray[i].Value<string>("qty2"));
                        newRow["bg_qnt3"] = SetDefaultValue(newRow["bg_qnt3"], 0);

                        newRow["dwname3"] = containerArray[i].Value<string>("unit2Name");
                        newRow["dwname3"] = SetDefaultValue(newRow["dwname3"], "");

                        newRow["biname"] = containerArray[i].Value<string>("tradeCurrName");
                        newRow["yf_amt"] = yft;
                        newRow["yf_amt"] = SetDefaultValue(newRow["yf_amt"], 0);
                        newRow["bf_amt"] = bft;
                        newRow["bf_amt"] = SetDefaultValue(newRow["bf_amt"], 0);
                        // Each item gets round(declTotal * totalTotal / dnumberTotal, 2); for
                        // example, items of 3000 and 7000 with an adjusted total of 9770.6 get
                        // 2931.18 and 6839.42.
                        newRow["yb_amt"] = Server.Round(Convert.ToDouble(containerArray[i].Value<string>("declTotal").Trim()) * totalTotal / dnumberTotal, 2);

                        yb_amt += Convert.ToDouble(newRow["yb_amt"]);
                        dt0Format.Rows.Add(newRow);
                    }
                    #endregion

                    // fobJsMode "1" moves the difference between the rounded adjusted total and
                    // the sum of the shares onto the first row with the largest yb_amt.
                    if (fobJsMode == "1")
                    {
                        #region setting yb_amt
                        int j = 0;
                        for (int i = 0; i < dt0Format.Rows.Count; i++)
                        {
                            if (Convert.ToDouble(dt0Format.Rows[i]["yb_amt"]) > Convert.ToDouble(dt0Format.Rows[j]["yb_amt"])) j = i;
                        }
                        dt0Format.Rows[j]["yb_amt"] = Convert.ToDouble(dt0Format.Rows[j]["yb_amt"]) + Server.Round(totalTotal, 2) - Server.Round(yb_amt, 2);
                        #endregion
                    }
                    //取得美元报总价
                    for (int i = 0; i < dt0Format.Rows.Count; i++)
                    {
                        // The USD conversion uses BicodeStr for every row. It copies yb_amt when
                        // the name is "美元"; otherwise it scales by the ratio of that currency's
                        // rate to the rate for code "502" for dateStr.
                        if(BicodeStr=="美元"){
                            dt0Format.Rows[i]["usd_amt"] = dt0Format.Rows[i]["yb_amt"];
                        }
                        else
                        {
                            dt0Format.Rows[i]["usd_amt"] = Server.Round(Convert.ToDouble(dt0Format.Rows[i]["yb_amt"]) * server.Gethl(server.Getbicode(BicodeStr), dateStr) / server.Gethl("502", dateStr), 2);
                        }
                    }
                    return dt0Format;
                }
                #endregion
                // Reached only when mainObj is null. An exception from this inner attempt is
                // caught again by the outer handler, which calls DeclarationDownloader.Download a
                // second time before rethrowing.
                try
                {
                    DeclarationDownloader bgdDownloadCsxt = new DeclarationDownloader(cpcode);
                    return bgdDownloadCsxt.Download(bgd_no, fobJsMode);
                }
                catch (Exception ee)
                {
                    if (noJsonStr != "") throw new Exception(ee.Message, new Exception(noJsonStr));
                    throw ee;
                }
            }
            catch (Exception e)
            {
                // Fallback for any failure in the main path, such as the ownership check, a
                // missing exchange rate or a number that will not convert. If this call fails too,
                // the thrown exception carries the fallback's message. Its inner exception is
                // either the raw unparseable response or the exception that triggered the
                // fallback.
                try
                {
                    DeclarationDownloader bgdDownloadCsxt = new DeclarationDownloader(cpcode);
                    return bgdDownloadCsxt.Download(bgd_no, fobJsMode);
                }
                catch(Exception ee)
                {
                    if (noJsonStr != "") throw new Exception(ee.Message, new Exception(noJsonStr));
                    else throw new Exception(ee.Message, e);
                }
            }
        }
    }
}
