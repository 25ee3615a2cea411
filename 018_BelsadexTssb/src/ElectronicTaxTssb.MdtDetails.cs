/*
 * Builds DataTable schemas for declared export rows and export receipt rows, fills them from JSON
 * endpoints on port 8443 of Address, and posts new rows back. GetHwck and DeleteMdtCksh reuse the
 * shared submit object and reset its method, content type, encoding and parameters before every
 * request. GetMdtCksh and UploadTssb each build their own WebSubmit that shares cookieContainer,
 * so they leave submit untouched. Both query methods page through results fifty at a time and map
 * each JSON record onto a new row of the matching Create...Table schema. UploadTssb checks its
 * input against GetTssb's rows and posts only the rows not already present, one request per row.
 */
using System;
using System.Web;
using System.Text;
using System.Data;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxTssb
    {
        /// <summary>
        /// Creates the empty hwck table whose columns receive the fields GetHwck copies from each
        /// record. Every column gets a default ("" for text, 0 for numbers), so a row from NewRow
        /// has a value in each column it does not set. lj_date defaults to DateTime.Now and sbrq to
        /// today's date, both fixed when the table is created rather than when a row is added.
        /// AcceptChanges leaves the new table with no pending changes.
        /// </summary>
        public DataTable CreateHwckTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("uuid", typeof(string));
            table.Columns["uuid"].DefaultValue = "";
            table.Columns.Add("cpcode", typeof(string));
            table.Columns["cpcode"].DefaultValue = "";
            table.Columns.Add("sb_ym", typeof(string));
            table.Columns["sb_ym"].DefaultValue = "";
            table.Columns.Add("sb_no", typeof(string));
            table.Columns["sb_no"].DefaultValue = "";
            table.Columns.Add("hgdjc_no", typeof(string));
            table.Columns["hgdjc_no"].DefaultValue = "";
            table.Columns.Add("bgd_no", typeof(string));
            table.Columns["bgd_no"].DefaultValue = "";
            table.Columns.Add("lj_date", typeof(DateTime));
            table.Columns["lj_date"].DefaultValue = DateTime.Now;
            table.Columns.Add("dlzm_no", typeof(string));
            table.Columns["dlzm_no"].DefaultValue = "";
            table.Columns.Add("cmcode", typeof(string));
            table.Columns["cmcode"].DefaultValue = "";
            table.Columns.Add("hgcmname", typeof(string));
            table.Columns["hgcmname"].DefaultValue = "";
            table.Columns.Add("qnt", typeof(double));
            table.Columns["qnt"].DefaultValue = 0;
            table.Columns.Add("bicode", typeof(string));
            table.Columns["bicode"].DefaultValue = "";
            table.Columns.Add("yb_amt", typeof(double));
            table.Columns["yb_amt"].DefaultValue = 0;
            table.Columns.Add("yb_hl", typeof(double));
            table.Columns["yb_hl"].DefaultValue = 0;
            table.Columns.Add("rmb_amt", typeof(double));
            table.Columns["rmb_amt"].DefaultValue = 0;
            table.Columns.Add("usd_hl", typeof(double));
            table.Columns["usd_hl"].DefaultValue = 0;
            table.Columns.Add("usd_amt", typeof(double));
            table.Columns["usd_amt"].DefaultValue = 0;
            table.Columns.Add("zssl", typeof(double));
            table.Columns["zssl"].DefaultValue = 0;
            table.Columns.Add("tsl", typeof(double));
            table.Columns["tsl"].DefaultValue = 0;
            table.Columns.Add("ztsce", typeof(double));
            table.Columns["ztsce"].DefaultValue = 0;
            table.Columns.Add("ts_amt", typeof(double));
            table.Columns["ts_amt"].DefaultValue = 0;
            table.Columns.Add("inv_no", typeof(string));
            table.Columns["inv_no"].DefaultValue = "";
            table.Columns.Add("zysp_no", typeof(string));
            table.Columns["zysp_no"].DefaultValue = "";
            table.Columns.Add("mdts_ym", typeof(string));
            table.Columns["mdts_ym"].DefaultValue = "";
            table.Columns.Add("note", typeof(string));
            table.Columns["note"].DefaultValue = "";
            table.Columns.Add("sbcmcode", typeof(string));
            table.Columns["sbcmcode"].DefaultValue = "";
            table.Columns.Add("ywlxcode", typeof(string));
            table.Columns["ywlxcode"].DefaultValue = "";
            table.Columns.Add("ywlx", typeof(string));
            table.Columns["ywlx"].DefaultValue = "";
            table.Columns.Add("cmname", typeof(string));
            table.Columns["cmname"].DefaultValue = "";
            table.Columns.Add("sbcmname", typeof(string));
            table.Columns["sbcmname"].DefaultValue = "";
            table.Columns.Add("cmunit", typeof(string));
            table.Columns["cmunit"].DefaultValue = "";
            table.Columns.Add("tzhjhfpl", typeof(double));
            table.Columns["tzhjhfpl"].DefaultValue = 0;
            table.Columns.Add("jljgbsjkljzcjsjg", typeof(double));
            table.Columns["jljgbsjkljzcjsjg"].DefaultValue = 0;
            table.Columns.Add("gngjmsycljg", typeof(double));
            table.Columns["gngjmsycljg"].DefaultValue = 0;
            table.Columns.Add("mdtsbdmzhdkse", typeof(double));
            table.Columns["mdtsbdmzhdkse"].DefaultValue = 0;
            table.Columns.Add("ckhth", typeof(string));
            table.Columns["ckhth"].DefaultValue = "";
            table.Columns.Add("mdtse", typeof(double));
            table.Columns["mdtse"].DefaultValue = 0;
            table.Columns.Add("sbrq", typeof(DateTime));
            table.Columns["sbrq"].DefaultValue = DateTime.Now.Date;
            table.TableName = "hwck";
            table.AcceptChanges();
            return table;
        }
        /// <summary>
        /// 获取当前期的数据
        /// </summary>
        /// <param name="sb_ym">申报月份</param>
        private DataTable GetHwck(string sb_ym)
        {
            // Starts from the hwck schema so that the early returns below give an empty table with
            // the right columns rather than null.
            DataTable result = CreateHwckTable();
            string sResult = "";
            // The shared submit object keeps settings from earlier calls, so parameters, method,
            // content type and encoding are reset before each request.
            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "GET";
            submit.Encoding = Encoding.UTF8;
            // Trailing slashes on Address are trimmed so the port is appended directly after the
            // host part.
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/getJcYtxx/MDT_TSSB?_=" + GetTimestamp();
            sResult = submit.Submit();
            JObject jobj = JObject.Parse(sResult);
            CheckResultError("获取当前所属期数据", jobj);
            // Only the period the server reports as current is read. If the requested sb_ym
            // differs from the returned ssq, an empty table is returned without fetching any
            // records.
            if (sb_ym != jobj["Response"]["Data"]["Result"]["ssq"].Value<string>()) return result;
            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "GET";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/getWbjData/SXN022002201?_=" + GetTimestamp();
            sResult = submit.Submit();
            jobj = JObject.Parse(sResult);
            CheckResultError("获取当前所属期状态", jobj);
            // When Result is missing, records are still fetched. When Result exists and its wbjbz
            // flag is true, the empty table is returned.
            if (jobj["Response"]["Data"]["Result"] != null && jobj["Response"]["Data"]["Result"]["wbjbz"].Value<bool>()) return result;
            // pageIndex is one-based, and total is refreshed from each page's response.
            int pageIndex = 1, total = 0;
            JArray ja;
            do
            {
                JObject jo = new JObject();
                jo["Cktmsywlxdmjh"] = "";
                jo["Jljgszch"] = "";
                jo["CkspDm"] = "";
                jo["Ckfph"] = "";
                jo["Dlckhwzmhm"] = "";
                jo["Ckbgdh"] = "";
                jo["PageIndex"] = pageIndex;
                // Blank filter fields ask for all records, and each page holds up to 50 rows.
                jo["PageSize"] = 50;
                // Method is set back to POST on every pass because the two status requests above
                // left the shared object on GET.
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ContentType = "application/json";
                submit.Parameters.Clear();
                // The compact JSON object is sent as a single unnamed parameter that forms the
                // whole request body.
                submit.Parameters.Add(new Parameter("", jo.ToString(Newtonsoft.Json.Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/queryMdtTssbPage?_=" + GetTimestamp();
                sResult = submit.Submit();
                jobj = JObject.Parse(sResult);
                // The loop ends when the collected rows reach total. For example, a total of 120
                // gives pages of 50, 50 and 20, and the loop stops after page 3 with 120 rows.
                total = jobj["Response"]["Data"]["Result"]["total"].Value<int>();
                ja = (JArray)jobj["Response"]["Data"]["Result"]["records"];
                // An empty page ends the loop even if fewer than total rows were collected, so a
                // shrinking result cannot keep the paging going.
                if (ja.Count == 0) { break; }
                for (int i = 0; i < ja.Count; i++)
                {
                    DataRow row = result.NewRow();
                    row["uuid"] = ja[i]["uuid"].Value<string>();
                    // cpcode comes from the class's field, not from the record.
                    row["cpcode"] = cpcode;
                    row["sb_ym"] = ja[i]["ssq"].Value<string>();
                    row["sb_no"] = ja[i]["sbxh"].Value<string>();
                    row["hgdjc_no"] = ja[i]["jljgszch"].Value<string>();
                    row["bgd_no"] = ja[i]["ckbgdh"].Value<string>();
                    // ckrq1 is parsed with Convert.ToDateTime under the current culture, and a
                    // null string yields DateTime.MinValue.
                    row["lj_date"] = Convert.ToDateTime(ja[i]["ckrq1"].Value<string>());
                    row["dlzm_no"] = ja[i]["dlckhwzmhm"].Value<string>();
                    row["inv_no"] = ja[i]["ckfph"].Value<string>();
                    row["cmcode"] = ja[i]["ckspDm"].Value<string>();
                    row["hgcmname"] = ja[i]["sbhgspmc"].Value<string>();
                    // Numeric fields arrive as strings and are parsed as decimal before being
                    // stored in double columns. Convert.ToDecimal turns a null string into 0 but
                    // throws on an empty or non-numeric string.
                    row["qnt"] = Convert.ToDecimal(ja[i]["cksl"].Value<string>());
                    row["note"] = ja[i]["bz"].Value<string>();
                    row["bicode"] = ja[i]["cjhbzmDm"].Value<string>();
                    row["yb_amt"] = Convert.ToDecimal(ja[i]["cjzj"].Value<string>());
                    row["yb_hl"] = Convert.ToDecimal(ja[i]["cjhbhl"].Value<string>());
                    row["rmb_amt"] = Convert.ToDecimal(ja[i]["rmblaj"].Value<string>());
                    row["usd_hl"] = Convert.ToDecimal(ja[i]["myhl"].Value<string>());
                    row["usd_amt"] = Convert.ToDecimal(ja[i]["mylaj"].Value<string>());
                    row["zssl"] = Convert.ToDecimal(ja[i]["zssl"].Value<string>());
                    row["tsl"] = Convert.ToDecimal(ja[i]["tsl"].Value<string>());
                    // ztsce takes the same mdtsbdmzhdkse field as the mdtsbdmzhdkse column, and
                    // ts_amt takes the same mdtse field as the mdtse column, so each pair holds
                    // equal values.
                    row["ztsce"] = Convert.ToDecimal(ja[i]["mdtsbdmzhdkse"].Value<string>());
                    row["ts_amt"] = Convert.ToDecimal(ja[i]["mdtse"].Value<string>());
                    row["tzhjhfpl"] = Convert.ToDecimal(ja[i]["tzhjhfpl"].Value<string>());
                    row["jljgbsjkljzcjsjg"] = Convert.ToDecimal(ja[i]["jljgbsjkljzcjsjg"].Value<string>());
                    row["gngjmsycljg"] = Convert.ToDecimal(ja[i]["gngjmsycljg"].Value<string>());
                    row["mdtsbdmzhdkse"] = Convert.ToDecimal(ja[i]["mdtsbdmzhdkse"].Value<string>());
                    row["mdtse"] = Convert.ToDecimal(ja[i]["mdtse"].Value<string>());
                    row["ckhth"] = ja[i]["ckhth"].Value<string>();
                    row["ywlxcode"] = ja[i]["cktmsywlxdmjh"].Value<string>();
                    // A null business-type name is stored as an empty string instead.
                    if (ja[i]["cktmsywlxmcjh"].Value<string>() != null)
                        row["ywlx"] = ja[i]["cktmsywlxmcjh"].Value<string>();
                    else
                        row["ywlx"] = "";
                    result.Rows.Add(row);
                }
                //增加循环查询
                pageIndex = pageIndex + 1;
            } while (result.Rows.Count < total);
            return result;
        }
        /// <summary>
        /// Creates the empty cksh table that GetMdtCksh fills. Only uuid, cpcode, sb_ym, sb_no,
        /// inv_no, bgd_no and dlzm_no are set there, so the remaining columns keep their defaults:
        /// "" or 0, and for jxs_date and sh_date the date on which the table was created. htsh_date
        /// alone has no default and stays DBNull.
        /// </summary>
        private DataTable CreateMdtCkshTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("uuid", typeof(string));
            table.Columns["uuid"].DefaultValue = "";
            table.Columns.Add("cpcode", typeof(string));
            table.Columns["cpcode"].DefaultValue = "";
            table.Columns.Add("sb_ym", typeof(string));
            table.Columns["sb_ym"].DefaultValue = "";
            table.Columns.Add("sb_no", typeof(string));
            table.Columns["sb_no"].DefaultValue = "";
            table.Columns.Add("bgd_no", typeof(string));
            table.Columns["bgd_no"].DefaultValue = "";
            table.Columns.Add("dlzm_no", typeof(string));
            table.Columns["dlzm_no"].DefaultValue = "";
            table.Columns.Add("inv_no", typeof(string));
            table.Columns["inv_no"].DefaultValue = "";
            table.Columns.Add("jxs_date", typeof(DateTime));
            table.Columns["jxs_date"].DefaultValue = DateTime.Now.Date;
            table.Columns.Add("bicode", typeof(string));
            table.Columns["bicode"].DefaultValue = "";
            table.Columns.Add("yb_amt", typeof(double));
            table.Columns["yb_amt"].DefaultValue = 0;
            table.Columns.Add("yb_hl", typeof(double));
            table.Columns["yb_hl"].DefaultValue = 0;
            table.Columns.Add("rmb_amt", typeof(double));
            table.Columns["rmb_amt"].DefaultValue = 0;
            table.Columns.Add("srpz_no", typeof(string));
            table.Columns["srpz_no"].DefaultValue = "";
            table.Columns.Add("sh_date", typeof(DateTime));
            table.Columns["sh_date"].DefaultValue = DateTime.Now.Date;
            table.Columns.Add("sh_yb_amt", typeof(double));
            table.Columns["sh_yb_amt"].DefaultValue = 0;
            table.Columns.Add("sh_yb_hl", typeof(double));
            table.Columns["sh_yb_hl"].DefaultValue = 0;
            table.Columns.Add("sh_rmb_amt", typeof(double));
            table.Columns["sh_rmb_amt"].DefaultValue = 0;
            table.Columns.Add("fh_user", typeof(string));
            table.Columns["fh_user"].DefaultValue = "";
            table.Columns.Add("fh_addr", typeof(string));
            table.Columns["fh_addr"].DefaultValue = "";
            table.Columns.Add("fjksfh_yy", typeof(string));
            table.Columns["fjksfh_yy"].DefaultValue = "";
            table.Columns.Add("fjkdfh_yy", typeof(string));
            table.Columns["fjkdfh_yy"].DefaultValue = "";
            table.Columns.Add("note", typeof(string));
            table.Columns["note"].DefaultValue = "";
            table.Columns.Add("sh_bicode", typeof(string));
            table.Columns["sh_bicode"].DefaultValue = "";
            table.Columns.Add("jhfscode", typeof(string));
            table.Columns["jhfscode"].DefaultValue = "";
            table.Columns.Add("fh_addr_dm", typeof(string));
            table.Columns["fh_addr_dm"].DefaultValue = "";
            table.Columns.Add("ysh_yb_amt", typeof(double));
            table.Columns["ysh_yb_amt"].DefaultValue = 0;
            table.Columns.Add("stsh_yycd", typeof(string));
            table.Columns["stsh_yycd"].DefaultValue = "";
            table.Columns.Add("stsh_yysm", typeof(string));
            table.Columns["stsh_yysm"].DefaultValue = "";
            table.Columns.Add("stshjzclzl", typeof(string));
            table.Columns["stshjzclzl"].DefaultValue = "";
            table.Columns.Add("stshjzclmc", typeof(string));
            table.Columns["stshjzclmc"].DefaultValue = "";
            table.Columns.Add("stsh_rmbje", typeof(double));
            table.Columns["stsh_rmbje"].DefaultValue = 0;
            table.Columns.Add("htsh_date", typeof(DateTime));
            table.Columns.Add("ht_no", typeof(string));
            table.Columns["ht_no"].DefaultValue = "";
            table.TableName = "cksh";
            table.AcceptChanges();
            return table;
        }
        /// <summary>
        /// Lists every receipt row for the SwsxDm code sent in the body, paging 50 at a time with
        /// the same stop rules as GetHwck. It uses its own WebSubmit, which shares cookieContainer.
        /// </summary>
        private DataTable GetMdtCksh(string sb_ym)
        {
            WebSubmit webSubmit = new WebSubmit();
            webSubmit.CookieContainer = cookieContainer;
            DataTable result = CreateMdtCkshTable();
            int pageIndex = 1, total = 0;
            JArray ja;
            string sResult = "";
            JObject jo, jobj;
            do
            {
                jo = new JObject();
                jo["Pzhm2"] = "";
                jo["Ckfph"] = "";
                jo["Dlckhwzmhm"] = "";
                jo["Ckbgdh"] = "";
                // The request carries no period filter, so sb_ym does not narrow what the server
                // returns.
                jo["SwsxDm"] = "SXN022002201";
                jo["PageIndex"] = pageIndex;
                jo["PageSize"] = 50;
                webSubmit.Method = "POST";
                webSubmit.Encoding = Encoding.UTF8;
                webSubmit.ContentType = "application/json";
                webSubmit.Parameters.Clear();
                webSubmit.Parameters.Add(new Parameter("", jo.ToString(Newtonsoft.Json.Formatting.None)));
                webSubmit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/queryMdtCkshPage?_=" + GetTimestamp();
                sResult = webSubmit.Submit();
                jobj = JObject.Parse(sResult);
                // Each page is passed to CheckResultError before total and records are read from
                // it.
                CheckResultError("获取出口收汇表数据", jobj);
                total = jobj["Response"]["Data"]["Result"]["total"].Value<int>();
                ja = (JArray)jobj["Response"]["Data"]["Result"]["records"];
                if (ja.Count == 0) { break; }
                for (int i = 0; i < ja.Count; i++)
                {
                    DataRow row = result.NewRow();
                    row["uuid"] = ja[i]["uuid"].Value<string>();
                    row["cpcode"] = cpcode;
                    // The period is taken from the argument, not from the record, so rows are
                    // labelled with whatever sb_ym the caller passes.
                    row["sb_ym"] = sb_ym;
                    row["sb_no"] = ja[i]["sbxh"].Value<string>();
                    row["inv_no"] = ja[i]["ckfph"].Value<string>();
                    // Only the declaration number and agency certificate number go through
                    // Server.IsNull, with "" as its second argument.
                    row["bgd_no"] = Server.IsNull(ja[i]["ckbgdh"].Value<string>(), "");
                    row["dlzm_no"] = Server.IsNull(ja[i]["dlckhwzmhm"].Value<string>(), "");
                    result.Rows.Add(row);
                }
                //增加循环查询
                pageIndex = pageIndex + 1;
            } while (result.Rows.Count < total);
            return result;
        }
        /// <summary>
        /// Sends the given JArray unchanged as the whole JSON body to deleteMdtCksh in one request
        /// on the shared submit object. The reply is then passed to CheckResultError under the
        /// receipt-table deletion label.
        /// </summary>
        private void DeleteMdtCksh(JArray uuidList)
        {
            string sResult = "";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/json";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", uuidList.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/deleteMdtCksh?_=" + GetTimestamp();
            sResult = submit.Submit();
            JObject jobj = JObject.Parse(sResult);
            CheckResultError("出口收汇表删除", jobj);
        }
        /// <summary>
        /// Posts each row of data as a new entry for period sb_ym and sb_pc. The row must supply
        /// string columns glh, ckbgdh, dlzmh, ckfph, ckspDm, sbhgspmc, hgjldwmc, sbspDm,
        /// cktmsywlxdmjh, gnqyfsDm, hgzsrzqylxDm, bz, zssl and tsl, plus convertible ckrq1, cksl
        /// and mylaj. A DBNull in any of the string columns fails its (string) cast.
        /// </summary>
        private void UploadTssb(string sb_ym, string sb_pc, DataTable data)
        {
            WebSubmit webSubmit = new WebSubmit();
            webSubmit.CookieContainer = cookieContainer;
            string sResult = "";
            // Existing entries are fetched once before the loop and never refreshed, so rows
            // posted during this call are not added to tssbData. Two identical rows in data are
            // therefore both posted.
            DataTable tssbData = GetTssb(sb_ym, sb_pc);
            foreach (DataRow row in data.Rows)
            {
                // A row is skipped when an existing entry matches on all three keys: glh against
                // ldlp_no, ckbgdh against bgd_no and dlzmh against dlzm_no. Each value is
                // quote-escaped before it goes into the filter expression.
                if (tssbData.Select("ldlp_no='" + EscapeFilterValue((string)row["glh"]) + "' and bgd_no='" + EscapeFilterValue((string)row["ckbgdh"]) + "' and dlzm_no='" + EscapeFilterValue((string)row["dlzmh"]) + "'").Length > 0) continue;
                JObject jo = new JObject();
                jo["Ssq"] = sb_ym;
                jo["Sbpc"] = sb_pc;
                jo["Glh"] = (string)row["glh"];
                jo["Ckbgdh"] = (string)row["ckbgdh"];//出口报关单号
                jo["Dlzmh"] = (string)row["dlzmh"];//代理证明编号
                jo["Ckfph"] = (string)row["ckfph"];//出口发票号码
                // The date is sent as yyyy-MM-dd text, which drops any time part of ckrq1.
                jo["Ckrq1"] = Convert.ToDateTime(row["ckrq1"]).ToString("yyyy-MM-dd");//出口日期
                jo["CkspDm"] = (string)row["ckspDm"];//出口商品编码
                jo["Sbhgspmc"] = (string)row["sbhgspmc"];//商品名称
                jo["Hgjldwmc"] = (string)row["hgjldwmc"];//海关计量单位
                jo["SbspDm"] = (string)row["sbspDm"];//申报商品代码
                // Quantity and USD value are sent as JSON numbers, while zssl and tsl below are
                // sent as strings and Rmblaj as an empty string.
                jo["Cksl"] = Convert.ToDecimal(row["cksl"]);//数量
                jo["Mylaj"] = Convert.ToDecimal(row["mylaj"]);//美元离岸价
                jo["Cktmsywlxdmjh"] = (string)row["cktmsywlxdmjh"];//业务类型
                jo["GnqyfsDm"] = (string)row["gnqyfsDm"];//国内区域
                jo["HgzsrzqylxDm"] = (string)row["hgzsrzqylxDm"];
                jo["Bz"] = (string)row["bz"];//备注
                // Dlckhwzmhm repeats the dlzmh value already sent as Dlzmh.
                jo["Dlckhwzmhm"] = (string)row["dlzmh"];//代理出口证明
                jo["Zssl"] = (string)row["zssl"];//征税率
                jo["Tsl"] = (string)row["tsl"];//退税率
                jo["Rmblaj"] = "";//人民币离岸价
                webSubmit.Method = "POST";
                webSubmit.ContentType = "application/json";
                webSubmit.Encoding = Encoding.UTF8;
                webSubmit.Parameters.Clear();
                webSubmit.Parameters.Add(new Parameter("", jo.ToString(Newtonsoft.Json.Formatting.None)));
                webSubmit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/addMtsTssb?_=" + GetTimestamp();
                // The send goes through RetrySubmit, and the parsed reply is checked under the
                // export-detail upload label.
                sResult = RetrySubmit(webSubmit);
                JObject jobj = JObject.Parse(sResult);
                CheckResultError("出口明细表数据上传", jobj);
                // Waits half a second after each posted row; skipped rows add no delay.
                Thread.Sleep(500);
            }
        }
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted DataTable.Select
        /// literal: a'b becomes a''b. Null returns null, which string concatenation turns into an
        /// empty string, so the filter compares against ''.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
