/*
 * Fetches one customs declaration as JSON from a web endpoint and turns it into ADO.NET tables.
 * GetBgdInfo posts the declaration number through a shared WebSubmit that keeps its cookie
 * container across calls, and both public methods parse that reply. PrintDownload copies the head
 * fields and goods lines almost verbatim into a two-table DataSet, while Download builds one row
 * per goods line in the schema from CreateBgdTable, works insurance and freight into the goods
 * value and rescales each line's amount. Both reject a declaration unless its trade or owner code
 * matches the company code given to the constructor. Download hands any failure to
 * DeclarationDownloader.
 */
using System;
using System.Text;
using System.Net;
using System.Data;
using Belsadex.Common;
using Belsadex.Service;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    /// <summary>
    /// An instance keeps one WebSubmit and one cookie container for its whole life, so later calls
    /// on the same instance reuse whatever cookies earlier requests left in the container.
    /// </summary>
    public class BgdDownloader
    {
        /// <summary>
        /// Company code compared with the declaration's tradeCo and ownerCode, and passed on to
        /// Server and DeclarationDownloader.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Base address that request paths are appended to; it ends with a slash, so
        /// 'rtx/user/view.c' can be concatenated to it directly.
        /// </summary>
        private string defaultURL = "";
        private Belsadex.Common.WebSubmit submit = new Belsadex.Common.WebSubmit();
        /// <summary>
        /// GetBgdInfo assigns this container to the WebSubmit before every submit, so the container
        /// taken from a caller-supplied WebSubmit is the one that stays in use.
        /// </summary>
        private CookieContainer cookieContainer = new CookieContainer();
        public BgdDownloader(string cpcode, string url)
        {
            this.cpcode = cpcode;

            this.defaultURL = url;
            if (this.defaultURL == "")
                this.defaultURL = "http://web.chinaport.gov.cn/";
            else
            {
                this.defaultURL = this.defaultURL.ToLower();
                if (this.defaultURL.StartsWith("http://") == false)
                    this.defaultURL = "http://" + this.defaultURL;
                if (this.defaultURL.EndsWith("/") == false)
                    this.defaultURL += "/";
            }
            this.defaultURL = "http://web.chinaport.gov.cn/";
        }
        /// <summary>
        /// Lets a caller share its WebSubmit; a null webSubmit keeps the instance's own, and a
        /// WebSubmit without a cookie container keeps the fresh container from the field
        /// initializer.
        /// </summary>
        public BgdDownloader(string cpcode, string url, Belsadex.Common.WebSubmit webSubmit)
            : this(cpcode, url)
        {
            if (webSubmit != null)
            {
                this.submit = webSubmit;
                if (webSubmit.CookieContainer != null)
                    cookieContainer = webSubmit.CookieContainer;
            }
        }
        /// <summary>
        /// Posts the declaration number as entryId, together with fixed type and decType values,
        /// and returns the raw response text. Each call clears and refills the shared parameter
        /// list, so parameters from an earlier request are not sent again. Callers treat an empty
        /// string as no data.
        /// </summary>
        private string GetBgdInfo(string bgd_no)
        {
            submit.ActionPageString = this.defaultURL + "rtx/user/view.c";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Belsadex.Common.Parameter("entryId", bgd_no));
            submit.Parameters.Add(new Belsadex.Common.Parameter("type", "3"));
            submit.Parameters.Add(new Belsadex.Common.Parameter("decType", "1"));
            submit.Method = "POST";
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.Encoding = Encoding.UTF8;

            return submit.Submit();
        }
        /// <summary>
        /// Builds the empty schema that Download fills: one row per goods line, with the
        /// declaration head fields repeated in every row. Amounts and quantities are doubles here,
        /// while PrintDownload keeps them as strings.
        /// </summary>
        private DataTable CreateBgdTable()
        {
            DataTable  dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));//企业海关代码
            dt.Columns.Add("bsm", typeof(string));//报关单唯一编号
            dt.Columns.Add("bgd_no", typeof(string));//报关单编号
            dt.Columns.Add("hxd_no", typeof(string));//核销单编号
            dt.Columns.Add("hgdjc_no", typeof(string));//海关进出口单证号码
            dt.Columns.Add("lj_date", typeof(DateTime));//离境日期
            dt.Columns.Add("jz_date", typeof(DateTime));//结汇日期
            dt.Columns.Add("kacode", typeof(string));//口岸代码
            dt.Columns.Add("kaname", typeof(string));//口岸名称
            dt.Columns.Add("ht_no", typeof(string));//合同编号
            dt.Columns.Add("yd_no", typeof(string));//提单编号
            dt.Columns.Add("hzdwdqdm", typeof(string));//货主单位地区代码
            dt.Columns.Add("hzdwdqname", typeof(string));//货主单位地区名称
            dt.Columns.Add("gbcode", typeof(string));//原产国(地区)代码
            dt.Columns.Add("gbname", typeof(string));//原产国(地区)名称
            dt.Columns.Add("tdcode", typeof(string));//贸易方式(监管方式)代码
            dt.Columns.Add("tdname", typeof(string));//贸易方式(监管方式)名称
            dt.Columns.Add("cjcode", typeof(string));//成交方式代码
            dt.Columns.Add("cjname", typeof(string));//成交方式名称
            dt.Columns.Add("cmcode", typeof(string));//商品编码
            dt.Columns.Add("hgcmname", typeof(string));//商品名称
            dt.Columns.Add("dwcode", typeof(string));//第一计量单位代码
            dt.Columns.Add("dwname", typeof(string));//第一计量单位名称
            dt.Columns.Add("bg_qnt", typeof(double));//第一计量单位数量
            dt.Columns.Add("dwcode2", typeof(string));//第二计量单位代码
            dt.Columns.Add("dwname2", typeof(string));//第二计量单位名称
            dt.Columns.Add("bg_qnt2", typeof(double));//第二计量单位数量
            dt.Columns.Add("dwcode3", typeof(string));//第三计量单位代码
            dt.Columns.Add("dwname3", typeof(string));//第三计量单位名称
            dt.Columns.Add("bg_qnt3", typeof(double));//第三计量单位数量
            dt.Columns.Add("bicode", typeof(string));//币种代码
            dt.Columns.Add("biname", typeof(string));//币种名称
            dt.Columns.Add("yf_amt", typeof(double));//运费（币值）
            dt.Columns.Add("bf_amt", typeof(double));//保费（币值）
            dt.Columns.Add("yb_amt", typeof(double));//成交金额(币值)
            dt.Columns.Add("usd_amt", typeof(double));//美元总价
            // A new row starts with '' in these name columns instead of DBNull; the code columns
            // beside them get no default and stay DBNull unless assigned.
            dt.Columns["cjname"].DefaultValue = "";
            dt.Columns["kaname"].DefaultValue = "";
            dt.Columns["gbname"].DefaultValue = "";
            dt.Columns["hzdwdqname"].DefaultValue = "";
            dt.Columns["tdname"].DefaultValue = "";
            dt.Columns["dwname"].DefaultValue = "";
            dt.Columns["dwname2"].DefaultValue = "";
            dt.Columns["dwname3"].DefaultValue = "";
            dt.Columns["biname"].DefaultValue = "";
            dt.TableName = "bgd";
            dt.AcceptChanges();

            return dt;
        }
        /// <summary>
        /// Returns newValue only when dataObj is DBNull.Value, and dataObj otherwise. Callers read
        /// a cell back right after assigning it, so a cell that holds DBNull gets the fallback,
        /// such as '' for text or '0' or 0 for amounts.
        /// </summary>
        private object SetDefaultValue(object dataObj, object newValue)
        {
            if (dataObj == DBNull.Value)
                return newValue;
            return dataObj;
        }

        /// <summary>
        /// Builds a DataSet with a 'head' table of at most one row of declaration header data and a
        /// 'body' table with one row per goods line, all stored as strings. An empty reply or one
        /// that is not valid JSON gives two empty tables. Every other failure, including the
        /// company code check, reaches the caller.
        /// </summary>
        public DataSet PrintDownload(string bgd_no)
        {
            DataSet ds = new DataSet();
            DataTable dtHead = new DataTable("head");
            dtHead.Columns.Add("cpcode", typeof(string));//企业海关代码
            dtHead.Columns.Add("cpname", typeof(string));//企业海关名称
            dtHead.Columns.Add("fhcode", typeof(string));//发货单位海关代码
            dtHead.Columns.Add("fhname", typeof(string));//发货单位海关名称
            dtHead.Columns.Add("sbcode", typeof(string));//申报单位代码
            dtHead.Columns.Add("sbname", typeof(string));//申报单位名称
            dtHead.Columns.Add("bsm", typeof(string));//报关单唯一编号
            dtHead.Columns.Add("hxd_no", typeof(string));//核销单编号
            dtHead.Columns.Add("hgdjc_no", typeof(string));//海关进出口单证号码
            dtHead.Columns.Add("lj_date", typeof(DateTime));//离境日期
            dtHead.Columns.Add("sb_date", typeof(DateTime));//申报日期
            dtHead.Columns.Add("kacode", typeof(string));//口岸代码
            dtHead.Columns.Add("kaname", typeof(string));//口岸名称
            dtHead.Columns.Add("yscode", typeof(string));//运输方式代码
            dtHead.Columns.Add("ysname", typeof(string));//运输方式名称
            dtHead.Columns.Add("ystoolname", typeof(string));//运输工具名称
            dtHead.Columns.Add("ht_no", typeof(string));//合同编号
            dtHead.Columns.Add("yd_no", typeof(string));//提单编号
            dtHead.Columns.Add("cjcode", typeof(string));//成交方式代码
            dtHead.Columns.Add("cjname", typeof(string));//成交方式名称
            dtHead.Columns.Add("tdcode", typeof(string));//贸易方式(监管方式)代码
            dtHead.Columns.Add("tdname", typeof(string));//贸易方式(监管方式)名称
            dtHead.Columns.Add("zmcode", typeof(string));//征免性质代码
            dtHead.Columns.Add("zmname", typeof(string));//征免性质名称
            dtHead.Columns.Add("jhcode", typeof(string));//结汇方式代码
            dtHead.Columns.Add("jhname", typeof(string));//结汇方式名称
            dtHead.Columns.Add("gbcode", typeof(string));//原产国(地区)代码
            dtHead.Columns.Add("gbname", typeof(string));//原产国(地区)名称
            dtHead.Columns.Add("gkcode", typeof(string));//运抵国(地区)代码
            dtHead.Columns.Add("gkname", typeof(string));//运抵国(地区)名称
            dtHead.Columns.Add("hzdwdqcode", typeof(string));//货主单位地区代码
            dtHead.Columns.Add("hzdwdqname", typeof(string));//货主单位地区名称
            dtHead.Columns.Add("yf_amt", typeof(string));//运费
            dtHead.Columns.Add("bf_amt", typeof(string));//保费
            dtHead.Columns.Add("zf_amt", typeof(string));//杂费
            dtHead.Columns.Add("bzcode", typeof(string));//包装种类代码
            dtHead.Columns.Add("bzname", typeof(string));//包装种类名称
            dtHead.Columns.Add("number", typeof(string));//件数
            dtHead.Columns.Add("GrossWeight", typeof(string));//毛重
            dtHead.Columns.Add("NetWeight", typeof(string));//净重
            dtHead.Columns.Add("memo", typeof(string));//备注
            dtHead.Columns.Add("ContainerNumber", typeof(string));//集装箱号
            dtHead.AcceptChanges();

            DataTable dtBody = new DataTable("body");
            dtBody.Columns.Add("cmcode", typeof(string));//商品编码
            dtBody.Columns.Add("cmname", typeof(string));//商品名称
            dtBody.Columns.Add("cmname1", typeof(string));//规格型号
            dtBody.Columns.Add("dwcode", typeof(string));//第一计量单位代码
            dtBody.Columns.Add("dwname", typeof(string));//第一计量单位名称
            dtBody.Columns.Add("bg_qnt", typeof(string));//第一计量单位数量
            dtBody.Columns.Add("dwcode2", typeof(string));//第二计量单位代码
            dtBody.Columns.Add("dwname2", typeof(string));//第二计量单位名称
            dtBody.Columns.Add("bg_qnt2", typeof(string));//第二计量单位数量
            dtBody.Columns.Add("dwcode3", typeof(string));//第三计量单位代码
            dtBody.Columns.Add("dwname3", typeof(string));//第三计量单位名称
            dtBody.Columns.Add("bg_qnt3", typeof(string));//第三计量单位数量
            dtBody.Columns.Add("gbcode", typeof(string));//原产国(地区)代码
            dtBody.Columns.Add("gbname", typeof(string));//原产国(地区)名称
            dtBody.Columns.Add("bicode", typeof(string));//币种代码
            dtBody.Columns.Add("biname", typeof(string));//币种名称
            dtBody.Columns.Add("price", typeof(string));//成交单价(成交币值)
            dtBody.Columns.Add("yb_amt", typeof(string));//成交金额(币值)
            dtBody.AcceptChanges();

            string info = GetBgdInfo(bgd_no);
            JObject joResponse = null;
            // Parse errors are swallowed and leave joResponse null, so an unreadable reply gives
            // empty tables rather than an exception.
            try
            {
                if (info != "")
                    joResponse = JObject.Parse(info);
            }
            catch
            {
            }

            if (joResponse != null)
            {
                // CurRtxListJg holds the goods lines; the 'as' cast yields null when the entry is
                // absent or not an array.
                JArray curRtxListArray = joResponse["CurRtxListJg"] as JArray;
                // The declaration is accepted when the company code matches either the trade
                // company or the owner; it is reported as not existing only when both differ.
                if (joResponse["curRtxHeadJg"].Value<string>("tradeCo") != this.cpcode
                    && joResponse["curRtxHeadJg"].Value<string>("ownerCode") != this.cpcode)
                    throw new Exception("该条报关单不存在！");
                DataRow dr = dtHead.NewRow();
                dr["bsm"] = joResponse["curRtxHeadJg"].Value<string>("entryId");
                dr["hgdjc_no"] = joResponse["curRtxHeadJg"].Value<string>("manualNo");
                dr["hgdjc_no"] = SetDefaultValue(dr["hgdjc_no"], "");
                dr["hxd_no"] = "";
                // Dates arrive as eight digits in yyyyMMdd order; any other shape throws
                // FormatException, which this method does not catch.
                dr["lj_date"] = DateTime.ParseExact(joResponse["curRtxHeadJg"].Value<string>("ieDate"), "yyyyMMdd", null);
                dr["sb_date"] = DateTime.ParseExact(joResponse["curRtxHeadJg"].Value<string>("dDate"), "yyyyMMdd", null);
                // The name columns take the text the reply gives for port, district, country,
                // trade mode and transaction mode; their matching code columns are left unset.
                dr["kaname"] = joResponse["curRtxHeadJg"].Value<string>("iePort");
                dr["ht_no"] = joResponse["curRtxHeadJg"].Value<string>("contrNo");
                dr["ht_no"] = SetDefaultValue(dr["ht_no"], "");
                dr["yd_no"] = joResponse["curRtxHeadJg"].Value<string>("billNo");
                dr["yd_no"] = SetDefaultValue(dr["yd_no"], "");
                dr["ysname"] = joResponse["curRtxHeadJg"].Value<string>("trafMode");
                dr["ysname"] = SetDefaultValue(dr["ysname"], "");
                dr["ystoolname"] = joResponse["curRtxHeadJg"].Value<string>("trafName");
                dr["ystoolname"] = SetDefaultValue(dr["ystoolname"], "");
                // A voyage number, when present, is appended after a slash: tool name 'VESSEL' and
                // voyage '012E' give 'VESSEL/012E'. With no tool name the result starts with the
                // slash.
                if (joResponse["curRtxHeadJg"].Value<string>("voyageNo") != null)
                    dr["ystoolname"] = (string)dr["ystoolname"] + "/" + joResponse["curRtxHeadJg"].Value<string>("voyageNo");
                dr["jhname"] = joResponse["curRtxHeadJg"].Value<string>("payWay");
                dr["jhname"] = SetDefaultValue(dr["jhname"], "");
                dr["cpcode"] = joResponse["curRtxHeadJg"].Value<string>("tradeCo");
                dr["cpname"] = joResponse["curRtxHeadJg"].Value<string>("tradeName");
                dr["fhcode"] = joResponse["curRtxHeadJg"].Value<string>("ownerCode");
                dr["fhname"] = joResponse["curRtxHeadJg"].Value<string>("ownerName");
                dr["sbcode"] = joResponse["curRtxHeadJg"].Value<string>("agentCode");
                dr["sbname"] = joResponse["curRtxHeadJg"].Value<string>("agentName");
                dr["hzdwdqname"] = joResponse["curRtxHeadJg"].Value<string>("districtCode");
                dr["gbname"] = joResponse["curRtxHeadJg"].Value<string>("tradeCountry");
                dr["tdname"] = joResponse["curRtxHeadJg"].Value<string>("tradeMode");
                dr["gkname"] = joResponse["curRtxHeadJg"].Value<string>("destinatePort");
                dr["cjname"] = joResponse["curRtxHeadJg"].Value<string>("transMode");
                // Freight, insurance and other fees are stored as the raw strings from the reply,
                // with '0' as fallback; nothing is converted here, unlike in Download.
                dr["yf_amt"] = joResponse["curRtxHeadJg"].Value<string>("feeRate");
                dr["yf_amt"] = SetDefaultValue(dr["yf_amt"], "0");
                dr["bf_amt"] = joResponse["curRtxHeadJg"].Value<string>("insurRate");
                dr["bf_amt"] = SetDefaultValue(dr["bf_amt"], "0");
                dr["zf_amt"] = joResponse["curRtxHeadJg"].Value<string>("otherRate");
                dr["zf_amt"] = SetDefaultValue(dr["zf_amt"], "0");
                dr["bzname"] = joResponse["curRtxHeadJg"].Value<string>("wrapType");
                dr["bzname"] = SetDefaultValue(dr["bzname"], "");
                dr["number"] = joResponse["curRtxHeadJg"].Value<string>("packNo");
                dr["number"] = SetDefaultValue(dr["number"], "");
                dr["GrossWeight"] = joResponse["curRtxHeadJg"].Value<string>("grossWt");
                dr["GrossWeight"] = SetDefaultValue(dr["GrossWeight"], "");
                dr["NetWeight"] = joResponse["curRtxHeadJg"].Value<string>("netWt");
                dr["NetWeight"] = SetDefaultValue(dr["NetWeight"], "");
                dr["memo"] = joResponse["curRtxHeadJg"].Value<string>("noteS");
                dr["memo"] = SetDefaultValue(dr["memo"], "");
                dr["ContainerNumber"] = joResponse["curRtxHeadJg"].Value<string>("contaId");
                dr["ContainerNumber"] = SetDefaultValue(dr["ContainerNumber"], "");
                dtHead.Rows.Add(dr);
                // One body row per goods line, in the order the reply lists them; only unit names
                // are stored, and the unit code columns stay empty.
                for (int i = 0; i < curRtxListArray.Count; i++)
                {
                    DataRow drList = dtBody.NewRow();
                    drList["cmcode"] = curRtxListArray[i].Value<string>("codeT");
                    drList["cmname"] = curRtxListArray[i].Value<string>("gName");
                    drList["cmname1"] = curRtxListArray[i].Value<string>("gModel");
                    drList["cmname1"] = SetDefaultValue(drList["cmname1"], "");
                    drList["bg_qnt"] = curRtxListArray[i].Value<string>("gQty");
                    drList["bg_qnt"] = SetDefaultValue(drList["bg_qnt"], "");
                    drList["dwname"] = curRtxListArray[i].Value<string>("gUnit");
                    drList["dwname"] = SetDefaultValue(drList["dwname"], "");
                    drList["bg_qnt2"] = curRtxListArray[i].Value<string>("qty1");
                    drList["bg_qnt2"] = SetDefaultValue(drList["bg_qnt2"], "");
                    drList["dwname2"] = curRtxListArray[i].Value<string>("unit1");
                    drList["dwname2"] = SetDefaultValue(drList["dwname2"], "");
                    drList["bg_qnt3"] = curRtxListArray[i].Value<string>("qty2");
                    drList["bg_qnt3"] = SetDefaultValue(drList["bg_qnt3"], "");
                    drList["dwname3"] = curRtxListArray[i].Value<string>("unit2");
                    drList["dwname3"] = SetDefaultValue(drList["dwname3"], "");
                    drList["gbname"] = curRtxListArray[i].Value<string>("originCountry");
                    drList["biname"] = curRtxListArray[i].Value<string>("tradeCurr");
                    drList["yb_amt"] = curRtxListArray[i].Value<string>("declTotal");
                    if ((string)drList["bg_qnt"] != "")
                        drList["price"] = (Convert.ToDouble(drList["yb_amt"]) / Convert.ToDouble(drList["bg_qnt"])).ToString("0.####");
                    else
                        drList["price"] = "";

                    dtBody.Rows.Add(drList);
                }
                // AcceptChanges marks the new rows as unchanged, so consumers see them as loaded
                // data rather than pending inserts.
                dtHead.AcceptChanges();
                dtBody.AcceptChanges();
            }
            ds.Tables.Add(dtHead);
            ds.Tables.Add(dtBody);
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Returns one row per goods line in the CreateBgdTable schema. A reply that is empty or
        /// not JSON, and any exception thrown in the body (the company code check, a missing field,
        /// a missing rate), sends the same bgd_no and fobJsMode to DeclarationDownloader instead.
        /// </summary>
        public DataTable Download(string bgd_no, string fobJsMode)
        {
            try
            {
                DataTable dtBgd = CreateBgdTable();
                string info = GetBgdInfo(bgd_no);
                JObject joResponse = null;
                try
                {
                    if (info != "")
                        joResponse = JObject.Parse(info);
                }
                catch
                {
                }

                if (joResponse != null)
                {
                    // Server is built from the company code and is only consulted when an
                    // insurance or freight total is in a currency other than the goods currency.
                    Belsadex.Common.Server server = new Belsadex.Common.Server(cpcode);
                    // bg_date is the first six characters of ieDate, the year and month, and is
                    // the period passed to every Gethl lookup.
                    string bg_date = joResponse["curRtxHeadJg"].Value<string>("ieDate").Substring(0, 6);
                    // bicode ends up as the tradeCurr of the last goods line, and the currency
                    // comparisons below use that one value for every line.
                    string bicode = "";
                    JArray curRtxListArray = joResponse["CurRtxListJg"] as JArray;
                    if (joResponse["curRtxHeadJg"].Value<string>("tradeCo") != this.cpcode
                        && joResponse["curRtxHeadJg"].Value<string>("ownerCode") != this.cpcode)
                        throw new Exception("该条报关单不存在！");
                    // total_ybamt becomes the sum of declTotal over all lines; cjjw starts from it
                    // and is then moved by insurance and freight.
                    double total_ybamt = 0.0;
                    double cjjw = 0.0;
                    double yfamt = 0.0;
                    double bfamt = 0.0;
                    for (int i = 0; i < curRtxListArray.Count; i++)
                    {
                        bicode = curRtxListArray[i].Value<string>("tradeCurr");
                        total_ybamt += Convert.ToDouble(curRtxListArray[i].Value<string>("declTotal"));
                    }
                    cjjw = total_ybamt;
                    // FOB declarations keep cjjw at the goods total and leave insurance and
                    // freight at 0. EXW adds the charges and every other mode subtracts them. With
                    // a total of 10000, insurance mark '率' and rate 0.3 give 30 and cjjw 9970; a
                    // freight '总价' of 500 in the same currency then brings cjjw to 9470.
                    if (joResponse["curRtxHeadJg"].Value<string>("transMode") != "FOB")
                    {
                        if (Convert.ToDouble(joResponse["curRtxHeadJg"].Value<string>("insurRate")) > 0.0)
                        {
                            // Mark '率' treats insurRate as a percentage of cjjw, and '总价' treats
                            // it as a total amount in insurCurr; any other mark leaves bfamt at 0.
                            switch (joResponse["curRtxHeadJg"].Value<string>("insurMark"))
                            {
                                case "率":
                                    bfamt = cjjw * Convert.ToDouble(joResponse["curRtxHeadJg"].Value<string>("insurRate")) / 100.0;
                                    break;
                                case "总价":
                                    string biname = joResponse["curRtxHeadJg"].Value<string>("insurCurr");
                                    bfamt = Convert.ToDouble(joResponse["curRtxHeadJg"].Value<string>("insurRate"));
                                    if (biname != bicode)
                                    {
                                        // A total in another currency is multiplied by its own
                                        // Gethl value and divided by the goods currency's value,
                                        // then rounded to 2 places: 100 at 7 against 6.5 gives
                                        // 107.69. A value of 0 on either side stops with an
                                        // exception asking for that rate to be set up.
                                        double bfhl = server.Gethl(server.Getbicode(biname), bg_date);
                                        double cjhl = server.Gethl(server.Getbicode(bicode), bg_date);
                                        if (bfhl == 0 || cjhl == 0) throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        bfamt = Belsadex.Common.Server.Round(bfamt * bfhl / cjhl, 2);
                                    }
                                    break;
                            }
                        }
                        bfamt = Belsadex.Common.Server.Round(bfamt, 2);
                        if (joResponse["curRtxHeadJg"].Value<string>("transMode") == "EXW")
                            cjjw += bfamt;
                        else
                            cjjw -= bfamt;

                        // Freight is worked out after insurance has already moved cjjw, so a '率'
                        // freight rate applies to the adjusted value. Mark '单价' and unknown marks
                        // leave yfamt at 0.
                        if (Convert.ToDouble(joResponse["curRtxHeadJg"].Value<string>("feeRate")) > 0.0)
                        {
                            switch (joResponse["curRtxHeadJg"].Value<string>("feeMark"))
                            {
                                case "率":
                                    yfamt = cjjw * Convert.ToDouble(joResponse["curRtxHeadJg"].Value<string>("feeRate")) / 100.0;
                                    break;
                                case "单价":
                                    break;
                                case "总价":
                                    string feecode = joResponse["curRtxHeadJg"].Value<string>("feeCurr");
                                    yfamt = Convert.ToDouble(joResponse["curRtxHeadJg"].Value<string>("feeRate"));
                                    if (feecode != bicode)
                                    {
                                        double yfhl = server.Gethl(server.Getbicode(feecode), bg_date);
                                        double cjhl = server.Gethl(server.Getbicode(bicode), bg_date);
                                        if (yfhl == 0 || cjhl == 0) throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        yfamt = Belsadex.Common.Server.Round(yfamt * yfhl / cjhl, 2);
                                    }
                                    break;
                            }
                        }
                        yfamt = Belsadex.Common.Server.Round(yfamt, 2);
                        if (joResponse["curRtxHeadJg"].Value<string>("transMode") == "EXW")
                            cjjw += yfamt;
                        else
                            cjjw -= yfamt;
                    }
                    // tempybamt collects the rounded line amounts so the rounding gap to cjjw can
                    // be measured afterwards.
                    double tempybamt = 0.0;
                    for (int i = 0; i < curRtxListArray.Count; i++)
                    {
                        DataRow dr = dtBgd.NewRow();
                        // Unlike PrintDownload, cpcode here takes the owner code rather than the
                        // trade company code.
                        dr["cpcode"] = joResponse["curRtxHeadJg"].Value<string>("ownerCode");
                        dr["bsm"] = joResponse["curRtxHeadJg"].Value<string>("entryId");
                        dr["hgdjc_no"] = joResponse["curRtxHeadJg"].Value<string>("manualNo");
                        dr["hgdjc_no"] = SetDefaultValue(dr["hgdjc_no"], "");
                        // bgd_no is the last nine characters of entryId followed by the 1-based
                        // line number in three digits, so an entryId ending in '123456789' gives
                        // '123456789001' for the first line. An entryId shorter than nine
                        // characters throws, which sends the call to the fallback.
                        dr["bgd_no"] = joResponse["curRtxHeadJg"].Value<string>("entryId").Substring(joResponse["curRtxHeadJg"].Value<string>("entryId").Length - 9, 9) + (i + 1).ToString("000");
                        dr["hxd_no"] = "";
                        dr["lj_date"] = DateTime.ParseExact(joResponse["curRtxHeadJg"].Value<string>("ieDate"), "yyyyMMdd", null);
                        dr["kaname"] = joResponse["curRtxHeadJg"].Value<string>("iePort");
                        dr["ht_no"] = joResponse["curRtxHeadJg"].Value<string>("contrNo");
                        dr["ht_no"] = SetDefaultValue(dr["ht_no"], "");
                        dr["yd_no"] = joResponse["curRtxHeadJg"].Value<string>("billNo");
                        dr["yd_no"] = SetDefaultValue(dr["yd_no"], "");
                        dr["hzdwdqname"] = joResponse["curRtxHeadJg"].Value<string>("districtCode");
                        dr["gbname"] = joResponse["curRtxHeadJg"].Value<string>("tradeCountry");
                        dr["tdname"] = joResponse["curRtxHeadJg"].Value<string>("tradeMode");
                        dr["cjname"] = joResponse["curRtxHeadJg"].Value<string>("transMode");
                        dr["cmcode"] = curRtxListArray[i].Value<string>("codeT");
                        dr["hgcmname"] = curRtxListArray[i].Value<string>("gName");
                        dr["bg_qnt"] = Convert.ToDouble(curRtxListArray[i].Value<string>("gQty"));
                        dr["bg_qnt"] = SetDefaultValue(dr["bg_qnt"], 0);
                        dr["dwname"] = curRtxListArray[i].Value<string>("gUnit");
                        dr["dwname"] = SetDefaultValue(dr["dwname"], "");
                        dr["bg_qnt2"] = Convert.ToDouble(curRtxListArray[i].Value<string>("qty1"));
                        dr["bg_qnt2"] = SetDefaultValue(dr["bg_qnt2"], 0);
                        dr["dwname2"] = curRtxListArray[i].Value<string>("unit1");
                        dr["dwname2"] = SetDefaultValue(dr["dwname2"], "");
                        dr["bg_qnt3"] = Convert.ToDouble(curRtxListArray[i].Value<string>("qty2"));
                        dr["bg_qnt3"] = SetDefaultValue(dr["bg_qnt3"], 0);
                        dr["dwname3"] = curRtxListArray[i].Value<string>("unit2");
                        dr["dwname3"] = SetDefaultValue(dr["dwname3"], "");
                        dr["biname"] = curRtxListArray[i].Value<string>("tradeCurr");
                        // Every line carries the whole declaration's freight and insurance, not a
                        // share of them.
                        dr["yf_amt"] = yfamt;
                        dr["yf_amt"] = SetDefaultValue(dr["yf_amt"], 0);
                        dr["bf_amt"] = bfamt;
                        dr["bf_amt"] = SetDefaultValue(dr["bf_amt"], 0);
                        // Each line's amount is its declTotal scaled by cjjw / total_ybamt and
                        // rounded to 2 places: lines of 6000 and 4000 with a total of 10000 and
                        // cjjw 9470 become 5682 and 3788.
                        dr["yb_amt"] = Belsadex.Common.Server.Round((Convert.ToDouble(curRtxListArray[i].Value<string>("declTotal").Trim()) * cjjw) / total_ybamt, 2);
                        // usdPrice is rounded to 2 places but not rescaled by cjjw; Trim on a
                        // missing value throws, and that sends the call to the fallback.
                        dr["usd_amt"] = Belsadex.Common.Server.Round(Convert.ToDouble(curRtxListArray[i].Value<string>("usdPrice").Trim()), 2);
                        tempybamt += Convert.ToDouble(dr["yb_amt"]);
                        dtBgd.Rows.Add(dr);
                    }
                    // With fobJsMode '1', the gap between cjjw and the sum of the rounded line
                    // amounts is added to the line with the largest amount, the first such line on
                    // a tie. Three lines of 1 each with cjjw 100 round to 33.33 each, summing to
                    // 99.99, so the first line becomes 33.34. Any other mode leaves the gap as it
                    // is.
                    if (fobJsMode == "1")
                    {
                        int maxRegRowIndex = 0;
                        for (int i = 0; i < dtBgd.Rows.Count; i++)
                        {
                            if (Convert.ToDouble(dtBgd.Rows[i]["yb_amt"]) > Convert.ToDouble(dtBgd.Rows[maxRegRowIndex]["yb_amt"]))
                                maxRegRowIndex = i;
                        }
                        dtBgd.Rows[maxRegRowIndex]["yb_amt"] = Convert.ToDouble(dtBgd.Rows[maxRegRowIndex]["yb_amt"]) + Belsadex.Common.Server.Round(cjjw, 2) - Belsadex.Common.Server.Round(tempybamt, 2);
                    }
                    return dtBgd;
                }
                else
                {
                    // An empty or unparsable reply goes to DeclarationDownloader with the same
                    // arguments.
                    DeclarationDownloader bgdDownload = new DeclarationDownloader(this.cpcode);
                    return bgdDownload.Download(bgd_no, fobJsMode);
                }
            }
            catch
            {
                // Any exception from the body ends here and the request is retried through
                // DeclarationDownloader; an exception thrown by that retry reaches the caller.
                DeclarationDownloader bgdDownload = new DeclarationDownloader(this.cpcode);
                return bgdDownload.Download(bgd_no, fobJsMode);
            }
        }
    }
}
