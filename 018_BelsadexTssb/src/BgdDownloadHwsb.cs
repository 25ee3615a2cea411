using System;
using System.Data;
using System.Text;
using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public class BgdDownloadHwsb : IBgdDownload
    {
        string cpcode = "";
        string oldcpcode = "";
        private SingleWindowTssb singleWindowTssb = null;
        string cloudURL = "HTTP://www.taxservice.example:8558/TaxAssistantService/";
        WebSubmit cloudSubmit = new WebSubmit();
        System.Net.CookieContainer cloudCookieContainer = new System.Net.CookieContainer();


        public BgdDownloadHwsb(string cpcode)
        {
            this.cpcode = cpcode;
        }

        public BgdDownloadHwsb(string cpcode, SingleWindowTssb singleWindowTssb)
            : this(cpcode)
        {
            this.singleWindowTssb = singleWindowTssb;
        }

        //旧的企业代码,用于增加判断。
        public string OldCpcode
        {
            get
            {
                return oldcpcode;
            }

            set
            {
                oldcpcode = value;
            }
        }

        string GetCloudBgdInfo(string bsm)
        {
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdhwsbdata" + bsm));
            // The sign is an MD5 of a key concatenated with the same documentID sent above. Both
            // must use the same prefix and bsm, or the server rejects the request.
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("YOUR_SECRET_KEY" + "bgdhwsbdata" + bsm, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            // The cookie container is shared across calls, so cloud session cookies persist
            // between data and PDF requests.
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;
            return cloudSubmit.Submit();
        }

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
        /// Tries the cloud service first. Any exception there falls back to the single-window
        /// portal. Without a portal, it returns an empty string and callers treat that as no data.
        /// </summary>
        string GetBgdInfo(string bsm)
        {
            try
            {
                return GetCloudBgdInfo(bsm);
            }
            catch
            {
                if (singleWindowTssb == null)
                    return "";
                return singleWindowTssb.GetHwsbBgdData(bsm);
            }
        }

        /// <summary>
        /// Builds the schema of the table Download returns, one row per declaration item. Name
        /// columns default to an empty string so rows added without them never hold DBNull.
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
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Treats only DBNull as missing. A null string assigned to a DataRow column reads back as
        /// DBNull, so this replaces null JSON values.
        /// </summary>
        object SetDefaultValue(object dataObj, object newValue)
        {
            if (dataObj == DBNull.Value)
                return newValue;
            else
                return dataObj;
        }

        /// <summary>
        /// Builds the "head" and "body" tables for printing. All values are kept as display
        /// strings. If no data comes back, both tables are returned empty instead of throwing.
        /// </summary>
        public DataSet PrintDownload(string bgd_no, int type)
        {
            DataSet ds = new DataSet();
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
                // A parse failure is swallowed, so bad data yields empty print tables instead of
                // an error.
                if (jsonText != "")
                    rss = Newtonsoft.Json.Linq.JObject.Parse(jsonText);
            }
            catch
            { }

            if (rss != null)
            {
                Newtonsoft.Json.Linq.JArray items = rss["cardList"] as Newtonsoft.Json.Linq.JArray;

                //检查导入报关单企业代码正确性
                if (rss["cardHeadVo"].Value<string>("tradeCo") != cpcode && rss["cardHeadVo"].Value<string>("ownerCode") != cpcode)
                    throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");

                DataRow rowmain = head.NewRow();
                rowmain["bsm"] = rss["cardHeadVo"].Value<string>("entryId");
                rowmain["prebsm"] = rss["cardHeadVo"].Value<string>("preEntryId");
                rowmain["hgdjc_no"] = rss["cardHeadVo"].Value<string>("manualNo");
                rowmain["hgdjc_no"] = SetDefaultValue(rowmain["hgdjc_no"], "");
                rowmain["hxd_no"] = "";
                rowmain["lj_date"] = DateTime.ParseExact(rss["cardHeadVo"].Value<string>("iEDate"), "yyyyMMdd", null);
                rowmain["sb_date"] = DateTime.ParseExact(rss["cardHeadVo"].Value<string>("dDate"), "yyyyMMdd", null);
                rowmain["kaname"] = rss["cardHeadVo"].Value<string>("iePort");
                rowmain["ht_no"] = rss["cardHeadVo"].Value<string>("contrNo");
                rowmain["ht_no"] = SetDefaultValue(rowmain["ht_no"], "");
                rowmain["yd_no"] = rss["cardHeadVo"].Value<string>("billNo");
                rowmain["yd_no"] = SetDefaultValue(rowmain["yd_no"], "");
                rowmain["ysname"] = rss["cardHeadVo"].Value<string>("trafMode");
                rowmain["ysname"] = SetDefaultValue(rowmain["ysname"], "");
                rowmain["ystoolname"] = rss["cardHeadVo"].Value<string>("trafName");
                rowmain["ystoolname"] = SetDefaultValue(rowmain["ystoolname"], "");
                // The voyage number is appended as "name/voyage" only when present.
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
                // Missing freight, insurance or other rates print as "/0/".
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
                head.Rows.Add(rowmain);

                // A missing cardList makes items null, and this loop then throws.
                for (int j = 0; j < items.Count; j++)
                {
                    DataRow rowbody1 = body.NewRow();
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
                    // The unit price is only computed when a quantity is present. Example: an
                    // amount of 100 over a quantity of 3 prints 33.3333. A quantity of "0" gives
                    // infinity.
                    if ((string)rowbody1["bg_qnt"] != "")
                        rowbody1["price"] = (Convert.ToDouble(rowbody1["yb_amt"]) / Convert.ToDouble(rowbody1["bg_qnt"])).ToString("0.####");
                    else
                        rowbody1["price"] = "";
                    body.Rows.Add(rowbody1);
                }
                head.AcceptChanges();
                body.AcceptChanges();
            }
            ds.Tables.Add(head);
            ds.Tables.Add(body);
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Same fallback order as GetBgdInfo, but here it returns null when the cloud fails and no
        /// portal is set.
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

        public DataTable Download(string bgd_no, int type,string fobJsMode, string exwJsMode)
        {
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
                    // Keeps the raw reply when it is not valid JSON, so the outer handler can
                    // attach it as the inner exception for display.
                    ediJsonText = message;
                }

                if (rss != null)
                {
                    Server server = new Server(cpcode);
                    string tzDate;
                    // The month used for rate lookups comes from iEDate (yyyyMMdd). Without iEDate
                    // it comes from declDate (yyyy-MM-dd), because the two sources use different
                    // date formats.
                    if (rss["iEDate"] != null)
                        tzDate = DateTime.ParseExact(rss["iEDate"].Value<string>(), "yyyyMMdd", null).ToString("yyyyMM");
                    else
                        tzDate = DateTime.ParseExact(rss["declDate"].Value<string>(), "yyyy-MM-dd", null).ToString("yyyyMM");
                    string bicode = "";

                    // decMergeListVo arrives as a JSON string inside the object, not as an array,
                    // so it needs a second parse.
                    Newtonsoft.Json.Linq.JArray list = Newtonsoft.Json.Linq.JArray.Parse(rss["decMergeListVo"].Value<string>());

                    // With no OldCpcode set, the declaration must name cpcode as either the
                    // consignee trade code or the owner code. Otherwise the method refuses it as
                    // not found.
                    if (OldCpcode == "")
                    { //检查导入报关单企业代码正确性
                        if (rss["cnsnTradeCode"].Value<string>() != cpcode && rss["ownerCode"].Value<string>() != cpcode)
                            throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                    }
                    else
                    { //检查导入报关单企业代码正确性, 加了原始代码判断
                        // With an old code set, a match on either the current or the old company
                        // code is accepted, in either field.
                        if (rss["cnsnTradeCode"].Value<string>() != cpcode && rss["ownerCode"].Value<string>() != cpcode && rss["cnsnTradeCode"].Value<string>() != OldCpcode && rss["ownerCode"].Value<string>() != OldCpcode)
                            throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                    }


                    //计算包含FOB, EXW时的报关总金额
                    double TotalPrice = 0.0d;
                    // This starts as the sum of declTotal and is then moved by the charges.
                    // TotalPrice keeps the raw sum so each item's proportion can be computed
                    // against it.
                    double totalRmbSumIDVO = 0.0d;

                    double totalTaxF = 0.0d;//运费的金额。
                    double totalTaxP = 0.0d;//保险费的金额
                    double totalTaxO = 0.0d;//杂费的金额。

                    int i;
                    // Sums declTotal over all items. bicode ends up as the currency of the last
                    // item.
                    for (i = 0; i < list.Count; i++)
                    {
                        bicode = list[i].Value<string>("tradeCurrName");
                        TotalPrice += Convert.ToDouble(list[i].Value<string>("declTotal"));
                    }
                    totalRmbSumIDVO = TotalPrice;
                    // Freight and insurance are only adjusted when the trade term is not FOB. For
                    // EXW they are added to the total. For any other term, such as CIF, they are
                    // subtracted, which moves the total toward an FOB value.
                    if (rss["transModeName"].Value<string>() != "FOB")
                    {
                        //处理保险费
                        if (rss["insurRate"] != null && Convert.ToDouble(rss["insurRate"].Value<string>()) > 0)
                        {
                            switch (rss["insurMark"].Value<string>())
                            {
                                case "1":
                                    // Mark "1" means the rate is a percentage of the running
                                    // total. Example: a total of 1000 at rate 0.3 gives 3.00.
                                    totalTaxP = totalRmbSumIDVO * Convert.ToDouble(rss["insurRate"].Value<string>()) / 100;
                                    break;

                                case "3":
                                    string insurbicode = rss["insurCurrName"].Value<string>();
                                    // Mark "3" means the rate is already an absolute amount. It is
                                    // converted into the trade currency only when its currency
                                    // name differs from bicode.
                                    totalTaxP = Convert.ToDouble(rss["insurRate"].Value<string>());
                                    if (insurbicode != bicode)
                                    {
                                        double hl = server.Gethl(server.Getbicode(insurbicode), tzDate);
                                        double hl1 = server.Gethl(server.Getbicode(bicode), tzDate);
                                        // A zero rate means no rate is set for that currency and
                                        // month. The method throws instead of dividing by zero or
                                        // silently dropping the charge.
                                        if (hl == 0 || hl1 == 0)
                                        {
                                            throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        }
                                        // Converts through both monthly rates to the trade
                                        // currency. Example: 10 at rate 7.0 with a trade-currency
                                        // rate of 6.5 gives 10.77.
                                        totalTaxP = Server.Round(totalTaxP * hl / hl1, 2);
                                    }
                                    break;
                            }
                        }
                        // Insurance is handled before freight on purpose. A percentage freight
                        // rate (feeMark "1") is taken from the total after insurance has been
                        // added or subtracted.
                        totalTaxP = Server.Round(totalTaxP, 2);

                        if (rss["transModeName"].Value<string>() == "EXW")
                            totalRmbSumIDVO = totalRmbSumIDVO + totalTaxP;
                        else totalRmbSumIDVO = totalRmbSumIDVO - totalTaxP;

                        //处理运费
                        if (rss["feeRate"] != null && Convert.ToDouble(rss["feeRate"].Value<string>()) > 0)
                        {
                            switch (rss["feeMark"].Value<string>())
                            {
                                case "1":
                                    totalTaxF = totalRmbSumIDVO * Convert.ToDouble(rss["feeRate"].Value<string>()) / 100;
                                    break;

                                // Mark "2" leaves totalTaxF at zero, so that charge is not
                                // counted.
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
                        switch (rss["otherMark"].Value<string>())
                        {
                            case "1":
                                // Because this runs last, a percentage rate here applies to the
                                // total after insurance and freight have been adjusted.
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
                    // Other charges only change the item total for EXW when exwJsMode is "1".
                    // Otherwise they are only recorded in zf_amt.
                    if (rss["transModeName"].Value<string>() == "EXW" && exwJsMode == "1")
                        totalRmbSumIDVO = totalRmbSumIDVO + totalTaxO;

                    double TotalPriceBiPrice = 0.0d; //存储分价值之和,最后要分摊余数

                    for (i = 0; i < list.Count; i++)
                    {

                        DataRow rowmn_t = dt.NewRow();

                        rowmn_t["cpcode"] = rss["cnsnTradeCode"].Value<string>();
                        rowmn_t["tradeCode"] = rss["cnsnTradeCode"].Value<string>();
                        rowmn_t["ownerCode"] = rss["ownerCode"].Value<string>();
                        rowmn_t["bsm"] = rss["entryId"].Value<string>();
                        if (rss["manualNo"] != null)
                            rowmn_t["hgdjc_no"] = rss["manualNo"].Value<string>();
                        rowmn_t["hgdjc_no"] = SetDefaultValue(rowmn_t["hgdjc_no"], "");
                        // The row key is the last 9 characters of entryId followed by a 3-digit
                        // item number. Example: the second item of a declaration ending 123456789
                        // gets 123456789002. An entryId shorter than 9 characters throws.
                        rowmn_t["bgd_no"] = rss["entryId"].Value<string>().Substring(rss["entryId"].Value<string>().Length - 9, 9) + (i + 1).ToString("000");
                        rowmn_t["hxd_no"] ="";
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
                        rowmn_t["yf_amt"] = totalTaxF;
                        rowmn_t["yf_amt"] = SetDefaultValue(rowmn_t["yf_amt"], 0);
                        rowmn_t["bf_amt"] = totalTaxP;
                        rowmn_t["bf_amt"] = SetDefaultValue(rowmn_t["bf_amt"], 0);
                        rowmn_t["zf_amt"] = totalTaxO;
                        rowmn_t["zf_amt"] = SetDefaultValue(rowmn_t["zf_amt"], 0);
                        //这个会有误差
                        rowmn_t["yb_amt"] = Server.Round(Convert.ToDouble(list[i].Value<string>("declTotal").Trim()) * totalRmbSumIDVO / TotalPrice, 2);
                        TotalPriceBiPrice += Convert.ToDouble(rowmn_t["yb_amt"]);
                        dt.Rows.Add(rowmn_t);
                    }
                    // Without this step, the per-item rounding in the loop above can leave the sum
                    // a few cents off the total.
                    if (fobJsMode == "1")
                    {
                        //分摊总价不一致
                        int maxValueIndex = 0;
                        for (i = 0; i < dt.Rows.Count; i++)
                        {
                            if (Convert.ToDouble(dt.Rows[i]["yb_amt"]) > Convert.ToDouble(dt.Rows[maxValueIndex]["yb_amt"]))
                                maxValueIndex = i;
                        }
                        // When fobJsMode is "1", the rounding remainder goes to the item with the
                        // largest yb_amt, so the items sum to the rounded adjusted total. If
                        // several items tie for the largest, the first one gets it. Example: with
                        // a total of 100.00 over three equal items of 33.33 each, the first item
                        // becomes 33.34.
                        dt.Rows[maxValueIndex]["yb_amt"] = Convert.ToDouble(dt.Rows[maxValueIndex]["yb_amt"]) + Server.Round(totalRmbSumIDVO, 2) - Server.Round(TotalPriceBiPrice, 2);
                    }

                    for (i = 0; i < dt.Rows.Count; i++)
                    {
                        // bicode holds the currency of the last list item only, so this check
                        // assumes every item shares one trade currency.
                        if (bicode == "美元")
                        {
                            dt.Rows[i]["usd_amt"] = dt.Rows[i]["yb_amt"];
                        }
                        else
                        {
                            // Converts to USD through the rates of the two currencies for the
                            // month in tzDate. "502" is passed as the code for the USD rate.
                            // Example: with yb_amt 100, a trade-currency rate of 6.5 and a 502
                            // rate of 7.0, usd_amt is 92.86.
                            dt.Rows[i]["usd_amt"] = Server.Round(Convert.ToDouble(dt.Rows[i]["yb_amt"]) * server.Gethl(server.Getbicode(bicode), tzDate) / server.Gethl("502", tzDate), 2);
                        }
                    }

                    return dt;
                }
                else
                {
                    // An empty reply or one that failed to parse ends up here with the same
                    // not-found message.
                    throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                }
            }
            catch (Exception xcp)
            {
                //如果返回数据无法解析，则附带显示返回数据
                if (ediJsonText != "")
                    throw new Exception(xcp.Message, new Exception(ediJsonText));
                // Rethrowing with "throw xcp" resets the stack trace to this point.
                throw xcp;
            }
        }
    }
}
