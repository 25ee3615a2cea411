/*
 * Fetches a single customs declaration, identified by its entry number, from a web service as JSON
 * and turns it into ADO.NET tables. One WebSubmit and one cookie container are held per instance,
 * so every request from that instance shares the same session cookies. PrintDownload copies the
 * head and item sections almost field for field into a two-table DataSet for printing. Download
 * derives one row per item and spreads the total, adjusted for insurance and freight, across the
 * items. When the response cannot be used, Download hands the whole job to DeclarationDownloader
 * instead.
 */
using System;
using System.Windows.Forms;
using Belsadex.Common;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    /// <summary>
    /// Both public entry points check ownership first: a declaration is accepted only when its
    /// tradeCo or ownerCode equals the cpcode given to the constructor.
    /// </summary>
    public class BgdDownloadJk
    {
        /// <summary>
        /// Company code compared against tradeCo and ownerCode in the response. Download also
        /// passes it to Server and to the fallback downloader.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Base address that GetBgdInfo joins with the relative path of the query page.
        /// </summary>
        private string defaultURL = "";

        /// <summary>
        /// Request object that GetBgdInfo reconfigures on every call. It is replaced when a
        /// WebSubmit is passed to the three-argument constructor.
        /// </summary>
        Belsadex.Common.WebSubmit submit = new Belsadex.Common.WebSubmit();
        /// <summary>
        /// Cookie store attached to every request so that a logged-in session carries over between
        /// calls.
        /// </summary>
        System.Net.CookieContainer cookieContainer = new System.Net.CookieContainer();

        public BgdDownloadJk(string cpcode, string url)
        {
            this.cpcode = cpcode;
            this.defaultURL = url;
            if (defaultURL == "") defaultURL = "http://web.chinaport.gov.cn/";
            else
            {
                defaultURL = defaultURL.ToLower();
                if (!defaultURL.StartsWith("http://")) defaultURL = "http://" + defaultURL;
                if (!defaultURL.EndsWith("/")) defaultURL += "/";
            }
            defaultURL = "http://web.chinaport.gov.cn/";
        }

        /// <summary>
        /// Reuses a caller's WebSubmit so requests run in a session the caller has already set up.
        /// A null webSubmit keeps the instance's own objects.
        /// </summary>
        public BgdDownloadJk(string cpcode, string url, WebSubmit webSubmit)
            : this(cpcode, url)
        {
            if (webSubmit != null)
            {
                this.submit = webSubmit;
                // Takes over the caller's cookies only when it has a container. Otherwise the
                // fresh container is kept, and GetBgdInfo writes it back onto the shared submit.
                if (webSubmit.CookieContainer != null) this.cookieContainer = webSubmit.CookieContainer;
            }
        }

        /// <summary>
        /// Posts the declaration number as the form field "entryId" and returns the raw response
        /// body. Both public methods treat an empty string as "no data".
        /// </summary>
        private string GetBgdInfo(string bgd_no)
        {
            submit.ActionPageString = defaultURL + "gpi/getshowview.c";
            // Parameters are cleared first because the submit object persists across calls and may
            // be shared. Without this, fields from an earlier request would be sent again.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("entryId", bgd_no));
            submit.Method = "POST";
            // Redirects are not followed, so a redirect answer comes back as its own body instead
            // of the target page. That body then usually fails JSON parsing.
            submit.AllowAutoRedirect = false;
            submit.CookieContainer = cookieContainer;
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.Encoding = System.Text.Encoding.UTF8;
            return submit.Submit();
        }

        /// <summary>
        /// Builds the empty "bgd" schema that Download fills, with amounts and quantities typed as
        /// double and dates as DateTime.
        /// </summary>
        private System.Data.DataTable CreateBgdTable()
        {
            var result = new System.Data.DataTable();
            result.Columns.Add("cpcode", typeof(string));
            result.Columns.Add("bsm", typeof(string));
            result.Columns.Add("bgd_no", typeof(string));
            result.Columns.Add("hxd_no", typeof(string));
            result.Columns.Add("hgdjc_no", typeof(string));
            result.Columns.Add("lj_date", typeof(DateTime));
            result.Columns.Add("jz_date", typeof(DateTime));
            result.Columns.Add("kacode", typeof(string));
            result.Columns.Add("kaname", typeof(string));
            result.Columns.Add("ht_no", typeof(string));
            result.Columns.Add("yd_no", typeof(string));
            result.Columns.Add("gbcode", typeof(string));
            result.Columns.Add("gbname", typeof(string));
            result.Columns.Add("tdcode", typeof(string));
            result.Columns.Add("tdname", typeof(string));
            result.Columns.Add("cjcode", typeof(string));
            result.Columns.Add("cjname", typeof(string));
            result.Columns.Add("cmcode", typeof(string));
            result.Columns.Add("hgcmname", typeof(string));
            result.Columns.Add("dwcode", typeof(string));
            result.Columns.Add("dwname", typeof(string));
            result.Columns.Add("bg_qnt", typeof(double));
            result.Columns.Add("dwcode2", typeof(string));
            result.Columns.Add("dwname2", typeof(string));
            result.Columns.Add("bg_qnt2", typeof(double));
            result.Columns.Add("dwcode3", typeof(string));
            result.Columns.Add("dwname3", typeof(string));
            result.Columns.Add("bg_qnt3", typeof(double));
            result.Columns.Add("bicode", typeof(string));
            result.Columns.Add("biname", typeof(string));
            result.Columns.Add("yf_amt", typeof(double));
            result.Columns.Add("bf_amt", typeof(double));
            result.Columns.Add("yb_amt", typeof(double));
            result.Columns.Add("usd_amt", typeof(double));

            // The name columns default to "" so that new rows hold an empty string rather than
            // DBNull in any of them that the caller leaves unset.
            result.Columns["cjname"].DefaultValue = "";
            result.Columns["kaname"].DefaultValue = "";
            result.Columns["gbname"].DefaultValue = "";
            result.Columns["tdname"].DefaultValue = "";
            result.Columns["dwname"].DefaultValue = "";
            result.Columns["dwname2"].DefaultValue = "";
            result.Columns["dwname3"].DefaultValue = "";
            result.Columns["biname"].DefaultValue = "";
            result.TableName = "bgd";
            // The table starts with no pending changes, so the only changes it shows are the rows
            // added later.
            result.AcceptChanges();
            return result;
        }

        /// <summary>
        /// Returns newValue when the stored cell is DBNull and the stored value otherwise. After a
        /// null string from Value&lt;string&gt; (missing key or JSON null) is written into a
        /// DataRow cell, the cell holds DBNull, so the write-then-SetDefaultValue pairs below turn
        /// absent fields into "" or "0".
        /// </summary>
        private object SetDefaultValue(object dataObj, object newValue)
        {
            if (dataObj == System.DBNull.Value) return newValue;
            else return dataObj;
        }

        /// <summary>
        /// 加载报关单打印数据
        /// </summary>
        /// <param name="bgd_no"></param>
        /// <returns></returns>
        public System.Data.DataSet PrintDownload(string bgd_no)
        {
            // The result always contains the "head" and "body" tables. They stay empty when the
            // response is empty or is not valid JSON.
            var result = new System.Data.DataSet();
            //报关单表头
            var headTable = new System.Data.DataTable("head");
            headTable.Columns.Add("cpcode", typeof(string));
            headTable.Columns.Add("cpname", typeof(string));
            headTable.Columns.Add("fhcode", typeof(string));
            headTable.Columns.Add("fhname", typeof(string));
            headTable.Columns.Add("sbcode", typeof(string));
            headTable.Columns.Add("sbname", typeof(string));
            headTable.Columns.Add("bsm", typeof(string));
            headTable.Columns.Add("hxd_no", typeof(string));
            headTable.Columns.Add("hgdjc_no", typeof(string));
            headTable.Columns.Add("lj_date", typeof(DateTime));
            headTable.Columns.Add("sb_date", typeof(DateTime));
            headTable.Columns.Add("kacode", typeof(string));
            headTable.Columns.Add("kaname", typeof(string));
            headTable.Columns.Add("yscode", typeof(string));
            headTable.Columns.Add("ysname", typeof(string));
            headTable.Columns.Add("ystoolname", typeof(string));
            headTable.Columns.Add("ht_no", typeof(string));
            headTable.Columns.Add("yd_no", typeof(string));
            headTable.Columns.Add("cjcode", typeof(string));
            headTable.Columns.Add("cjname", typeof(string));
            headTable.Columns.Add("tdcode", typeof(string));
            headTable.Columns.Add("tdname", typeof(string));
            headTable.Columns.Add("zmcode", typeof(string));
            headTable.Columns.Add("zmname", typeof(string));
            headTable.Columns.Add("jhcode", typeof(string));
            headTable.Columns.Add("jhname", typeof(string));
            headTable.Columns.Add("gbcode", typeof(string));
            headTable.Columns.Add("gbname", typeof(string));
            headTable.Columns.Add("gkcode", typeof(string));
            headTable.Columns.Add("gkname", typeof(string));
            headTable.Columns.Add("hzdwdqcode", typeof(string));
            headTable.Columns.Add("hzdwdqname", typeof(string));
            headTable.Columns.Add("yf_amt", typeof(string));
            headTable.Columns.Add("bf_amt", typeof(string));
            headTable.Columns.Add("zf_amt", typeof(string));
            headTable.Columns.Add("bzcode", typeof(string));
            headTable.Columns.Add("bzname", typeof(string));
            headTable.Columns.Add("number", typeof(string));
            headTable.Columns.Add("GrossWeight", typeof(string));
            headTable.Columns.Add("NetWeight", typeof(string));
            headTable.Columns.Add("memo", typeof(string));
            headTable.Columns.Add("ContainerNumber", typeof(string));
            headTable.AcceptChanges();
            //报关单表体
            var bodyTable = new System.Data.DataTable("body");
            bodyTable.Columns.Add("cmcode", typeof(string));
            bodyTable.Columns.Add("cmname", typeof(string));
            bodyTable.Columns.Add("cmname1", typeof(string));
            bodyTable.Columns.Add("dwcode", typeof(string));
            bodyTable.Columns.Add("dwname", typeof(string));
            bodyTable.Columns.Add("bg_qnt", typeof(string));
            bodyTable.Columns.Add("dwcode2", typeof(string));
            bodyTable.Columns.Add("dwname2", typeof(string));
            bodyTable.Columns.Add("bg_qnt2", typeof(string));
            bodyTable.Columns.Add("dwcode3", typeof(string));
            bodyTable.Columns.Add("dwname3", typeof(string));
            bodyTable.Columns.Add("bg_qnt3", typeof(string));
            bodyTable.Columns.Add("gbcode", typeof(string));
            bodyTable.Columns.Add("gbname", typeof(string));
            bodyTable.Columns.Add("bicode", typeof(string));
            bodyTable.Columns.Add("biname", typeof(string));
            bodyTable.Columns.Add("price", typeof(string));
            bodyTable.Columns.Add("yb_amt", typeof(string));
            bodyTable.AcceptChanges();
            //审单数据
            string webData = GetBgdInfo(bgd_no);
            JObject jo = null;
            try
            {
                if (webData != "") jo = JObject.Parse(webData);
            }
            catch { }
            if (jo != null)
            {
                // Item lines come from CurGpiListJg and header fields from curGpiHeadJg. In this
                // method the header dates are read from curGpiHeadJg in compact yyyyMMdd form.
                JArray itemArray = jo["CurGpiListJg"] as JArray;
                //检查是否隶属于本企业
                if (jo["curGpiHeadJg"].Value<string>("tradeCo") != this.cpcode && jo["curGpiHeadJg"].Value<string>("ownerCode") != this.cpcode)
                    throw new Exception("该条报关单不存在！");

                System.Data.DataRow headDr = headTable.NewRow();
                headDr["bsm"] = jo["curGpiHeadJg"].Value<string>("entryId");
                headDr["hgdjc_no"] = jo["curGpiHeadJg"].Value<string>("manualNo");
                headDr["hgdjc_no"] = SetDefaultValue(headDr["hgdjc_no"], "");
                headDr["hxd_no"] = "";
                // ParseExact expects exactly eight digits; an empty or differently formatted date
                // throws out of PrintDownload.
                headDr["lj_date"] = DateTime.ParseExact(jo["curGpiHeadJg"].Value<string>("ieDate"), "yyyyMMdd", null);
                headDr["sb_date"] = DateTime.ParseExact(jo["curGpiHeadJg"].Value<string>("dDate"), "yyyyMMdd", null);
                headDr["kaname"] = jo["curGpiHeadJg"].Value<string>("iePort");
                headDr["ht_no"] = jo["curGpiHeadJg"].Value<string>("contrNo");
                headDr["ht_no"] = SetDefaultValue(headDr["ht_no"], "");
                headDr["yd_no"] = jo["curGpiHeadJg"].Value<string>("billNo");
                headDr["yd_no"] = SetDefaultValue(headDr["yd_no"], "");
                headDr["ysname"] = jo["curGpiHeadJg"].Value<string>("trafMode");
                headDr["ysname"] = SetDefaultValue(headDr["ysname"], "");
                headDr["ystoolname"] = jo["curGpiHeadJg"].Value<string>("trafName");
                headDr["ystoolname"] = SetDefaultValue(headDr["ystoolname"], "");
                // When a voyage number exists it is appended after a slash. For example, trafName
                // "SHIP" and voyageNo "V01" give "SHIP/V01", and a missing trafName gives "/V01".
                if (jo["curGpiHeadJg"].Value<string>("voyageNo") != null)
                    headDr["ystoolname"] += "/" + jo["curGpiHeadJg"].Value<string>("voyageNo");
                headDr["jhname"] = jo["curGpiHeadJg"].Value<string>("payWay");
                headDr["jhname"] = SetDefaultValue(headDr["jhname"], "");
                headDr["cpcode"] = jo["curGpiHeadJg"].Value<string>("tradeCo");
                headDr["cpname"] = jo["curGpiHeadJg"].Value<string>("tradeName");
                headDr["fhcode"] = jo["curGpiHeadJg"].Value<string>("ownerCode");
                headDr["fhname"] = jo["curGpiHeadJg"].Value<string>("ownerName");
                headDr["sbcode"] = jo["curGpiHeadJg"].Value<string>("agentCode");
                headDr["sbname"] = jo["curGpiHeadJg"].Value<string>("agentName");
                headDr["hzdwdqname"] = jo["curGpiHeadJg"].Value<string>("districtCode");
                headDr["gbname"] = jo["curGpiHeadJg"].Value<string>("tradeCountry");
                headDr["tdname"] = jo["curGpiHeadJg"].Value<string>("tradeMode");
                headDr["gkname"] = jo["curGpiHeadJg"].Value<string>("destinatePort");
                headDr["cjname"] = jo["curGpiHeadJg"].Value<string>("transMode");
                // Freight, insurance and other charges are copied as the raw rate strings, with
                // "0" when absent. They are not converted into amounts here.
                headDr["yf_amt"] = jo["curGpiHeadJg"].Value<string>("feeRate");
                headDr["yf_amt"] = SetDefaultValue(headDr["yf_amt"], "0");
                headDr["bf_amt"] = jo["curGpiHeadJg"].Value<string>("insurRate");
                headDr["bf_amt"] = SetDefaultValue(headDr["bf_amt"], "0");
                headDr["zf_amt"] = jo["curGpiHeadJg"].Value<string>("otherRate");
                headDr["zf_amt"] = SetDefaultValue(headDr["zf_amt"], "0");
                headDr["bzname"] = jo["curGpiHeadJg"].Value<string>("wrapType");
                headDr["bzname"] = SetDefaultValue(headDr["bzname"], "");
                headDr["number"] = jo["curGpiHeadJg"].Value<string>("packNo");
                headDr["number"] = SetDefaultValue(headDr["number"], "");
                headDr["GrossWeight"] = jo["curGpiHeadJg"].Value<string>("grossWt");
                headDr["GrossWeight"] = SetDefaultValue(headDr["GrossWeight"], "");
                headDr["NetWeight"] = jo["curGpiHeadJg"].Value<string>("netWt");
                headDr["NetWeight"] = SetDefaultValue(headDr["NetWeight"], "");
                headDr["memo"] = jo["curGpiHeadJg"].Value<string>("noteS");
                headDr["memo"] = SetDefaultValue(headDr["memo"], "");
                headDr["ContainerNumber"] = jo["curGpiHeadJg"].Value<string>("contaId");
                headDr["ContainerNumber"] = SetDefaultValue(headDr["ContainerNumber"], "");
                headTable.Rows.Add(headDr);
                // Builds one body row per item in response order, with every value kept as text.
                for (int i = 0; i < itemArray.Count; i++)
                {
                    System.Data.DataRow bodyDr = bodyTable.NewRow();
                    bodyDr["cmcode"] = itemArray[i].Value<string>("codeT");
                    bodyDr["cmname"] = itemArray[i].Value<string>("gName");
                    bodyDr["cmname1"] = itemArray[i].Value<string>("gModel");
                    bodyDr["cmname1"] = SetDefaultValue(bodyDr["cmname1"], "");
                    bodyDr["bg_qnt"] = itemArray[i].Value<string>("gQty");
                    // A missing quantity becomes "", which the price step below uses to skip the
                    // division.
                    bodyDr["bg_qnt"] = SetDefaultValue(bodyDr["bg_qnt"], "");
                    bodyDr["dwname"] = itemArray[i].Value<string>("gUnit");
                    bodyDr["dwname"] = SetDefaultValue(bodyDr["dwname"], "");
                    bodyDr["bg_qnt2"] = itemArray[i].Value<string>("qty1");
                    bodyDr["bg_qnt2"] = SetDefaultValue(bodyDr["bg_qnt2"], "");
                    bodyDr["dwname2"] = itemArray[i].Value<string>("unit1");
                    bodyDr["dwname2"] = SetDefaultValue(bodyDr["dwname2"], "");
                    bodyDr["bg_qnt3"] = itemArray[i].Value<string>("qty2");
                    bodyDr["bg_qnt3"] = SetDefaultValue(bodyDr["bg_qnt3"], "");
                    bodyDr["dwname3"] = itemArray[i].Value<string>("unit2");
                    bodyDr["dwname3"] = SetDefaultValue(bodyDr["dwname3"], "");
                    bodyDr["gbname"] = itemArray[i].Value<string>("originCountry");
                    bodyDr["biname"] = itemArray[i].Value<string>("tradeCurr");
                    bodyDr["yb_amt"] = itemArray[i].Value<string>("declTotal");
                    // The unit price is declTotal divided by gQty with up to four decimals. For
                    // example, 100 / 3 gives "33.3333" and 100 / 4 gives "25". When there is no
                    // quantity the price is left empty.
                    if (((string)bodyDr["bg_qnt"]) != "") bodyDr["price"] = (Convert.ToDouble(bodyDr["yb_amt"]) / Convert.ToDouble(bodyDr["bg_qnt"])).ToString("0.####");
                    else bodyDr["price"] = "";
                    bodyTable.Rows.Add(bodyDr);
                }
                // Rows are accepted so the returned tables show no pending changes.
                headTable.AcceptChanges();
                bodyTable.AcceptChanges();
            }
            result.Tables.Add(headTable);
            result.Tables.Add(bodyTable);
            result.AcceptChanges();
            return result;
        }

        /// <summary>
        /// 下载报关单
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable Download(string bgd_no, string fobJsMode)
        {
            System.Data.DataTable result;
            try
            {
                result = CreateBgdTable();
                string webData = GetBgdInfo(bgd_no);
                JObject jo = null;
                try
                {
                    if (webData != "") jo = JObject.Parse(webData);

                }
                catch { }
                if (jo != null)
                {
                    // Server supplies currency codes and exchange rates for the company. It is
                    // used only when insurance or freight is given in a currency other than the
                    // trade currency.
                    Belsadex.Common.Server server = new Common.Server(cpcode);
                    // Unlike PrintDownload, this path reads the top-level "iEDate" in yyyy-MM-dd
                    // form. It reduces the date to a yyyyMM period, which is used as the key for
                    // the exchange-rate lookups.
                    string ckl_date = DateTime.ParseExact(jo.Value<string>("iEDate"), "yyyy-MM-dd", null).ToString("yyyyMM");

                    string billbz = "";
                    //申报币制
                    JArray itemArray = jo["CurGpiListJg"] as JArray;
                    //检查是否隶属于本企业
                    if (jo["curGpiHeadJg"].Value<string>("tradeCo") != this.cpcode && jo["curGpiHeadJg"].Value<string>("ownerCode")!=this.cpcode)
                        throw new Exception("该条报关单不存在！");
                    //计算商品总价
                    double fob = 0, cif = 0, fee = 0, bf = 0;
                    // fob is the sum of all items' declTotal. billbz ends up as the trade currency
                    // of the last item, and the conversions below compare against it.
                    for (int i = 0; i < itemArray.Count; i++)
                    {
                        billbz = itemArray[i].Value<string>("tradeCurr");
                        fob = fob + Convert.ToDouble(itemArray[i].Value<string>("declTotal"));
                    }

                    // For FOB the declared total is kept as it is. For other terms, insurance and
                    // then freight are added (EXW) or subtracted (everything else), and cif then
                    // holds the adjusted total that is spread over the items.
                    cif = fob;
                    if (jo["curGpiHeadJg"].Value<string>("transMode") != "FOB")
                    {
                        if (Convert.ToDouble(jo["curGpiHeadJg"].Value<string>("insurRate")) > 0)
                        {
                            switch (jo["curGpiHeadJg"].Value<string>("insurMark"))
                            {
                                case "率":
                                    // A percentage of the current total. For example, cif 1000
                                    // with insurRate 0.3 gives bf 3.
                                    bf = cif * Convert.ToDouble(jo["curGpiHeadJg"].Value<string>("insurRate")) / 100;
                                    break;
                                case "总价":
                                    string insur_bz = jo["curGpiHeadJg"].Value<string>("insurCurr");
                                    // Here insurRate holds an amount. If its currency differs from
                                    // billbz, it is scaled by the ratio of the two period rates,
                                    // so bf 10 with rates 7 and 1 becomes 70.
                                    bf = Convert.ToDouble(jo["curGpiHeadJg"].Value<string>("insurRate"));
                                    if (insur_bz != billbz)
                                    {
                                        double insurHL = server.Gethl(server.Getbicode(insur_bz), ckl_date);
                                        double bizHL = server.Gethl(server.Getbicode(billbz), ckl_date);
                                        // A zero rate means no rate is on record, and the division
                                        // would be meaningless, so the method stops. The outer
                                        // catch then switches to the fallback downloader.
                                        if (insurHL == 0 || bizHL == 0)
                                        {
                                            throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        }
                                        bf = Belsadex.Common.Server.Round(bf * insurHL / bizHL,2); //折算为成交币别
                                    }
                                    break;
                            }
                        }
                        // Rounded to cents before it changes cif, so the freight percentage below
                        // is computed on the rounded figure.
                        bf = Common.Server.Round(bf,2);
                        if (jo["curGpiHeadJg"].Value<string>("transMode") == "EXW") cif += bf; else cif -= bf;
                        if (Convert.ToDouble(jo["curGpiHeadJg"].Value<string>("feeRate")) > 0)
                        {
                            switch (jo["curGpiHeadJg"].Value<string>("feeMark"))
                            {
                                case "率":
                                    // Freight is taken as a percentage of the total after
                                    // insurance. Continuing the example, cif 1000 minus bf 3 gives
                                    // 997, and feeRate 5 gives fee 49.85, which leaves cif at
                                    // 947.15.
                                    fee = cif * Convert.ToDouble(jo["curGpiHeadJg"].Value<string>("feeRate")) / 100;
                                    break;
                                // A freight rate marked per unit adds nothing, so fee stays 0.
                                case "单价":
                                    break;
                                case "总价":
                                    string fee_bz = jo["curGpiHeadJg"].Value<string>("feeCurr");
                                    fee = Convert.ToDouble(jo["curGpiHeadJg"].Value<string>("feeRate"));
                                    if (fee_bz != billbz)
                                    {
                                        double feeHL = server.Gethl(server.Getbicode(fee_bz), ckl_date);
                                        double bizHL = server.Gethl(server.Getbicode(billbz), ckl_date);
                                        if (feeHL == 0 || bizHL == 0)
                                        {
                                            throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        }
                                        fee = Belsadex.Common.Server.Round(fee  * feeHL / bizHL,2); //折算为成交币别
                                    }
                                    break;
                            }
                        }
                        fee = Common.Server.Round(fee, 2);
                        if (jo["curGpiHeadJg"].Value<string>("transMode") == "EXW") cif += fee; else cif -= fee;
                    }

                    // total accumulates the rounded item amounts so the rounding difference can be
                    // measured afterwards.
                    double total = 0;
                    for (int i = 0; i < itemArray.Count; i++)
                    {
                        System.Data.DataRow dr = result.NewRow();

                        dr["cpcode"] = jo["curGpiHeadJg"].Value<string>("ownerCode");
                        dr["bsm"] = jo["curGpiHeadJg"].Value<string>("entryId");
                        dr["hgdjc_no"] = jo["curGpiHeadJg"].Value<string>("manualNo");
                        dr["hgdjc_no"] = SetDefaultValue(dr["hgdjc_no"], "");
                        // The row number is the last nine characters of entryId plus a three-digit
                        // item counter starting at "001".
                        dr["bgd_no"] = jo["curGpiHeadJg"].Value<string>("entryId").Substring(jo["curGpiHeadJg"].Value<string>("entryId").Length - 9, 9) + (i + 1).ToString("000");
                        dr["hxd_no"] = "";
                        dr["lj_date"] = DateTime.ParseExact(jo.Value<string>("iEDate"), "yyyy-MM-dd", null);
                        dr["kaname"] = jo["curGpiHeadJg"].Value<string>("iEPort");
                        dr["ht_no"] = jo["curGpiHeadJg"].Value<string>("contrNo");
                        dr["ht_no"] = SetDefaultValue(dr["ht_no"], "");
                        dr["yd_no"] = jo["curGpiHeadJg"].Value<string>("billNo");
                        dr["yd_no"] = SetDefaultValue(dr["yd_no"], "");
                        dr["gbname"] = jo["curGpiHeadJg"].Value<string>("tradeCountry");
                        dr["tdname"] = jo["curGpiHeadJg"].Value<string>("tradeMode");
                        
                        dr["cjname"] = jo["curGpiHeadJg"].Value<string>("transMode");
                        dr["cmcode"] = itemArray[i].Value<string>("codeT");
                        dr["hgcmname"] = itemArray[i].Value<string>("gName");
                        dr["bg_qnt"] = Convert.ToDouble(itemArray[i].Value<string>("gQty"));
                        dr["bg_qnt"] = SetDefaultValue(dr["bg_qnt"], 0);
                        dr["dwname"] = itemArray[i].Value<string>("gUnit");
                        dr["dwname"] = SetDefaultValue(dr["dwname"], "");
                        dr["bg_qnt2"] = Convert.ToDouble(itemArray[i].Value<string>("qty1"));
                        dr["bg_qnt2"] = SetDefaultValue(dr["bg_qnt2"], 0);
                        dr["dwname2"] = itemArray[i].Value<string>("unit1");
                        dr["dwname2"] = SetDefaultValue(dr["dwname2"], "");
                        dr["bg_qnt3"] = Convert.ToDouble(itemArray[i].Value<string>("qty2"));
                        dr["bg_qnt3"] = SetDefaultValue(dr["bg_qnt3"], 0);
                        dr["dwname3"] = itemArray[i].Value<string>("unit2");
                        dr["dwname3"] = SetDefaultValue(dr["dwname3"], "");
                        dr["biname"] = itemArray[i].Value<string>("tradeCurr");
                        // Every row carries the whole declaration's freight and insurance, not a
                        // share per item.
                        dr["yf_amt"] = fee;
                        dr["yf_amt"] = SetDefaultValue(dr["yf_amt"], 0);
                        dr["bf_amt"] = bf;
                        dr["bf_amt"] = SetDefaultValue(dr["bf_amt"], 0);
                        // Each item gets its proportional share of the adjusted total, declTotal ×
                        // cif / fob, rounded to cents. For example, items of 600 and 400 with cif
                        // 947.15 give 568.29 and 378.86.
                        dr["yb_amt"] = Common.Server.Round(Convert.ToDouble(itemArray[i].Value<string>("declTotal").Trim()) * cif / fob, 2);
                        dr["usd_amt"] = Common.Server.Round(Convert.ToDouble(itemArray[i].Value<string>("usdPrice").Trim()), 2);

                        total = total + Convert.ToDouble(dr["yb_amt"]);

                        result.Rows.Add(dr);

                    }
                    //将舍入尾差计入金额最大的一项
                    if (fobJsMode == "1")
                    {
                        int maxIndex = 0;
                        for (int i = 0; i < result.Rows.Count; i++)
                        {
                            // The comparison is strict, so on ties the earliest row keeps the
                            // adjustment.
                            if (Convert.ToDouble(result.Rows[i]["yb_amt"]) > Convert.ToDouble(result.Rows[maxIndex]["yb_amt"]))
                                maxIndex = i;
                        }
                        result.Rows[maxIndex]["yb_amt"] = Convert.ToDouble(result.Rows[maxIndex]["yb_amt"]) + Belsadex.Common.Server.Round(cif, 2) - Belsadex.Common.Server.Round(total, 2);
                    }

                    return result;
                }
                // An empty or unparsable response falls back to DeclarationDownloader with the
                // same arguments.
                return new DeclarationDownloader(cpcode).Download(bgd_no, fobJsMode);
            }
            catch
            {
                return new DeclarationDownloader(cpcode).Download(bgd_no, fobJsMode);
            }
        } 
    }
}
