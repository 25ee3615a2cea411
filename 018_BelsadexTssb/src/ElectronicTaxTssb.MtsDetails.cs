/*
 * Removes one declared export tax rebate batch, identified by period sb_ym and batch number sb_pc,
 * from a remote service over HTTP. DeleteMtsTssb walks four record sets in a fixed order: export
 * details, purchase details, the cksh set and the tzsb set. For each set it collects row uuids and
 * sends them to the matching delete method in groups of 20. GetTssb and GetTsjhb page through JSON
 * query endpoints on Address, port 8443, 50 records at a time, using the shared cookieContainer
 * for the session. They copy each record into a DataTable whose columns and defaults come from the
 * Create*Table methods.
 */
using System;
using System.Text;
using System.Data;
using Newtonsoft.Json.Linq;
using Belsadex.Common;
using System.Security.Cryptography;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxTssb
    {

        #region 出口退税明细导入明细获取

        /// <summary>
        /// 删除出口退税明细
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        public void DeleteMtsTssb(string sb_ym, string sb_pc)
        {
            //明细表
            DataTable dt = GetTssb(sb_ym, sb_pc);
            // Holds plain uuid strings for export detail rows, so each DeleteTssb call gets at
            // most 20 ids.
            JArray uuids = new JArray();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                uuids.Add((string)dt.Rows[i]["uuid"]);
                // Each flush swaps in a fresh JArray, so Count restarts at zero and this fires on
                // every 20th row. With 45 rows the calls go out at rows 20 and 40, and 5 are left
                // over.
                if(uuids.Count%20==0)
                {
                    DeleteTssb(uuids);
                    uuids = new JArray();
                }
            }
            // Sends the leftover uuids. When the row count is zero or a multiple of 20, nothing is
            // left, so no empty delete request goes out.
            if (uuids.Count > 0) DeleteTssb(uuids);
            //进货
            dt = GetTsjhb(sb_ym, sb_pc);
            // Purchase detail rows use the same grouping of 20 plain uuid strings, sent to
            // DeleteTsjhb.
            uuids = new JArray();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                uuids.Add((string)dt.Rows[i]["uuid"]);
                if (uuids.Count % 20 == 0)
                {
                    DeleteTsjhb(uuids);
                    uuids = new JArray();
                }
            }
            if (uuids.Count > 0) DeleteTsjhb(uuids);
            //出口退税单证申报表
            dt = GetMtsCksh(sb_ym, sb_pc);
            // Unlike the first two sets, each cksh item is an object carrying Uuid, Ssq and Sbpc,
            // so the period and batch travel with every id.
            uuids = new JArray();
            for (int i = 0; i < dt.Rows.Count; i++)
            {


                JObject data = new JObject();
                data["Uuid"] = (string)dt.Rows[i]["uuid"];
                data["Ssq"] = sb_ym;
                data["Sbpc"] = sb_pc;
          

                uuids.Add(data);
                if (uuids.Count % 20 == 0)
                {
                    // The group of 20 is counted in objects here, not strings, but the flush and
                    // reset work the same way.
                    DeleteMtsCksh(uuids);
                    uuids = new JArray();
                }
            }
            // The remaining cksh objects go out in one final call. There is no call when none are
            // left.
            if (uuids.Count > 0) DeleteMtsCksh(uuids);
            //退税率调整表
            dt = GetMtsTzsb(sb_ym, sb_pc);
            // The tzsb set is built the same way as cksh: one Uuid/Ssq/Sbpc object per row,
            // flushed in groups of 20.
            uuids = new JArray();
            for (int i = 0; i < dt.Rows.Count; i++)
            {

                JObject data = new JObject();
                data["Uuid"] = (string)dt.Rows[i]["uuid"];
                data["Ssq"] = sb_ym;
                data["Sbpc"] = sb_pc;

                uuids.Add(data);
                if (uuids.Count % 20 == 0)
                {
                    DeleteMtsTzsb(uuids);
                    uuids = new JArray();
                }
            }
            // The four sets are handled strictly in sequence with no exception handling here. If a
            // fetch or delete throws, the later sets are never touched, and groups already sent
            // for earlier sets stay sent.
            if (uuids.Count > 0) DeleteMtsTzsb(uuids);

        }

        #region 明细表数据

        /// <summary>
        /// create "tssb"表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateTssbTable()
        {
            // Builds an empty schema for export detail rows. String columns default to "", numeric
            // columns to 0, and date columns to a date, so any column the caller leaves unset
            // still has a value.
            DataTable dt = new DataTable();

            dt.Columns.Add("uuid", typeof(string));
            dt.Columns["uuid"].DefaultValue = "";

            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns["cpcode"].DefaultValue = "";

            dt.Columns.Add("sb_no", typeof(string));
            dt.Columns["sb_no"].DefaultValue = "";

            dt.Columns.Add("ldlp_no", typeof(string));
            dt.Columns["ldlp_no"].DefaultValue = "";

            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns["sb_ym"].DefaultValue = "";

            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns["sb_pc"].DefaultValue = "";

            dt.Columns.Add("inv_no", typeof(string));
            dt.Columns["inv_no"].DefaultValue = "";

            dt.Columns.Add("bgd_no", typeof(string));
            dt.Columns["bgd_no"].DefaultValue = "";

            dt.Columns.Add("lj_date", typeof(DateTime));
            // DateTime.Now.Date is evaluated once, when the table is built. Every later row in
            // this table defaults to that date, not to the time the row is added.
            dt.Columns["lj_date"].DefaultValue = DateTime.Now.Date;

            dt.Columns.Add("usd_amt", typeof(decimal));
            dt.Columns["usd_amt"].DefaultValue = 0;

            dt.Columns.Add("cmcode", typeof(string));
            dt.Columns["cmcode"].DefaultValue = "";

            dt.Columns.Add("cmname", typeof(string));
            dt.Columns["cmname"].DefaultValue = "";

            dt.Columns.Add("hgcmname", typeof(string));
            dt.Columns["hgcmname"].DefaultValue = "";

            dt.Columns.Add("cmunit", typeof(string));
            dt.Columns["cmunit"].DefaultValue = "";

            dt.Columns.Add("qnt", typeof(decimal));
            dt.Columns["qnt"].DefaultValue = 0;

            dt.Columns.Add("dlzm_no", typeof(string));
            dt.Columns["dlzm_no"].DefaultValue = "";

            dt.Columns.Add("note", typeof(string));
            dt.Columns["note"].DefaultValue = "";

            dt.Columns.Add("sbcmcode", typeof(string));
            dt.Columns["sbcmcode"].DefaultValue = "";

            dt.Columns.Add("sbcmname", typeof(string));
            dt.Columns["sbcmname"].DefaultValue = "";

            dt.Columns.Add("ywlxcode", typeof(string));
            dt.Columns["ywlxcode"].DefaultValue = "";

            dt.Columns.Add("ywlx", typeof(string));
            dt.Columns["ywlx"].DefaultValue = "";

            dt.Columns.Add("sbrq", typeof(DateTime));
            // GetTssb never assigns sbrq, so fetched rows always carry this build-time date.
            dt.Columns["sbrq"].DefaultValue = DateTime.Now.Date;



            dt.TableName = "tssb";
            // Accepting changes on a table with no rows leaves it with nothing pending before rows
            // are added.
            dt.AcceptChanges();

            return dt;
        }

        /// <summary>
        /// 出口明细表
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <returns></returns>
        private DataTable GetTssb(string sb_ym, string sb_pc)
        {
            //组合查询URL
            WebSubmit ws = new WebSubmit();
            // Reuses the class-wide cookie container, so each page request carries the same
            // session cookies as other calls on this instance.
            ws.CookieContainer = cookieContainer;
            DataTable dt = CreateTssbTable();
            JObject jo;
            JObject obj;
            JArray array;
            string str = "";
            // PageIndex starts at 1 and rises by one after each non-empty page.
            int page = 1;
            int totalCount = 0;
            do
            {
                obj = new JObject();
                obj["Ssq"] = sb_ym;
                obj["Sbpc"] = sb_pc;
                obj["Ckbgdh"] = "";
                obj["CkspDm"] = "";
                obj["Cktmsywlxdmjh"] = "";
                obj["GlhQ"] = "";
                obj["GlhZ"] = "";
                obj["Ckfph"] = "";
                obj["Dlzmh"] = "";
                obj["PageIndex"] = page;
                // Fifty records per page. With a total of 120, pages 1 to 3 return 50, 50 and 20
                // rows. After page 3 the table holds 120 rows, 120 < 120 is false, and the loop
                // ends.
                obj["PageSize"] = 50;

                ws.Method = "POST";
                ws.Encoding = Encoding.UTF8;
                ws.ContentType = "application/json";
                ws.Parameters.Clear();
                // The whole query goes out as one unnamed parameter holding the compact JSON of
                // obj. It is rebuilt every pass so that only PageIndex changes.
                ws.Parameters.Add(new Parameter("", obj.ToString(Newtonsoft.Json.Formatting.None, null)));
                // A fresh value from GetTimestamp is appended to each request's query string, so every
                // URL differs.
                ws.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/queryMtsTssbPage?_=" + GetTimestamp();
                // Submit returns the response body as text, which is parsed as a JSON object.
                str = ws.Submit();

                jo = JObject.Parse(str);
                // Runs before any Result field is read, with a label naming this query.
                CheckResultError("获取出口明细表数据", jo);
                // The total is re-read from every page, so the loop condition always uses the
                // latest count the service reports.
                totalCount = jo["Response"]["Data"]["Result"]["total"].Value<int>();
                array = ((JArray)jo["Response"]["Data"]["Result"]["records"]);

                // An empty page ends the loop even when fewer rows than the total have arrived.
                // This keeps the loop from requesting pages without end if the reported total is
                // never reached.
                if (array.Count == 0)
                {
                    break;
                }

                for (int i = 0; i < array.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["uuid"] =array[i]["uuid"].Value<string>();
                    // cpcode comes from the instance, not the record, so every row fetched in one
                    // call gets the same value.
                    dr["cpcode"] = cpcode;
                    dr["sb_ym"] = array[i]["ssq"].Value<string>();
                    dr["sb_pc"] = array[i]["sbpc"].Value<string>();
                    dr["ldlp_no"] = array[i]["glh"].Value<string>();
                    dr["sb_no"] = array[i]["sbxh"].Value<string>();
                    dr["inv_no"] = array[i]["ckfph"].Value<string>();
                    dr["bgd_no"] = array[i]["ckbgdh"].Value<string>();
                    // Convert.ToDateTime and Convert.ToDecimal parse the text with the current
                    // culture, so the date and number formats returned by the service must match
                    // it.
                    dr["lj_date"] =Convert.ToDateTime( array[i]["ckrq1"].Value<string>());
                    dr["usd_amt"] =Convert.ToDecimal( array[i]["mylaj"].Value<string>());
                    dr["cmcode"] =array[i]["ckspDm"].Value<string>();
                    dr["cmname"] = array[i]["sbhgspmc"].Value<string>();
                    // cmname and hgcmname are both filled from sbhgspmc.
                    dr["hgcmname"] = array[i]["sbhgspmc"].Value<string>();
                    dr["cmunit"] = array[i]["hgjldwmc"].Value<string>();
                    dr["qnt"] = Convert.ToDecimal(array[i]["cksl"].Value<string>());
                    // From here on, each field is passed to Server.IsNull with "" as the second
                    // argument. The fields above are read directly.
                    dr["dlzm_no"] = Server.IsNull(array[i]["dlzmh"].Value<string>(), "");
                    dr["note"] = Server.IsNull(array[i]["bz"].Value<string>(), "");
                    dr["sbcmcode"] = Server.IsNull(array[i]["sbspDm"].Value<string>(), "");
                    dr["sbcmname"] = Server.IsNull(array[i]["sbspmc"].Value<string>(), "");
                    dr["ywlxcode"] = Server.IsNull(array[i]["cktmsywlxdmjh"].Value<string>(), "");
                    dr["ywlx"] = Server.IsNull(array[i]["cktmsywlxmcjh"].Value<string>(), "");
                    dt.Rows.Add(dr);
                }
                page += 1;



            } while (dt.Rows.Count < totalCount);

            // Rows are added but never accepted, so they remain in the Added state when returned.
            return dt;

        }





        /// <summary>
        /// create "tsjhb"表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateTsjhbTable()
        {
            // Schema for purchase detail rows. It follows the same default rules as the export
            // table and adds tax columns: zsl, tsl and ts_amt.
            DataTable dt = new DataTable();

            dt.Columns.Add("uuid", typeof(string));
            dt.Columns["uuid"].DefaultValue = "";

            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns["cpcode"].DefaultValue = "";

            dt.Columns.Add("sz", typeof(string));
            dt.Columns["sz"].DefaultValue = "";

            dt.Columns.Add("ldlp_no", typeof(string));
            dt.Columns["ldlp_no"].DefaultValue = "";

            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns["sb_ym"].DefaultValue = "";

            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns["sb_pc"].DefaultValue = "";

            dt.Columns.Add("sb_no", typeof(string));
            dt.Columns["sb_no"].DefaultValue = "";
            
            dt.Columns.Add("pzzl_dm", typeof(string));
            dt.Columns["pzzl_dm"].DefaultValue = "";

            dt.Columns.Add("zyfp_no", typeof(string));
            dt.Columns["zyfp_no"].DefaultValue = "";

            dt.Columns.Add("ghfns_no", typeof(string));
            dt.Columns["ghfns_no"].DefaultValue ="";

            dt.Columns.Add("kpdate", typeof(DateTime));
            // Like lj_date in the export table, this default date is fixed when the table is
            // created.
            dt.Columns["kpdate"].DefaultValue = DateTime.Now.Date;

            dt.Columns.Add("cmcode", typeof(string));
            dt.Columns["cmcode"].DefaultValue = "";

            dt.Columns.Add("cmname", typeof(string));
            dt.Columns["cmname"].DefaultValue = "";

            dt.Columns.Add("cmunit", typeof(string));
            dt.Columns["cmunit"].DefaultValue = "";

            dt.Columns.Add("qnt", typeof(decimal));
            dt.Columns["qnt"].DefaultValue = 0;

            dt.Columns.Add("amt", typeof(decimal));
            dt.Columns["amt"].DefaultValue = 0;

            dt.Columns.Add("zsl", typeof(decimal));
            dt.Columns["zsl"].DefaultValue = 0;

            dt.Columns.Add("tsl", typeof(decimal));
            dt.Columns["tsl"].DefaultValue = 0;

            dt.Columns.Add("ts_amt", typeof(decimal));
            dt.Columns["ts_amt"].DefaultValue = 0;

            dt.Columns.Add("note", typeof(string));
            dt.Columns["note"].DefaultValue = "";

            dt.Columns.Add("sbrq", typeof(DateTime));
            // GetTsjhb does not assign sbrq, so fetched purchase rows keep this build-time
            // default.
            dt.Columns["sbrq"].DefaultValue = DateTime.Now.Date;



            dt.TableName = "tsjhb";
            dt.AcceptChanges();

            return dt;
        }

        /// <summary>
        /// 进货明细表
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <returns></returns>
        private DataTable GetTsjhb(string sb_ym, string sb_pc)
        {
            //组合查询URL
            WebSubmit ws = new WebSubmit();
            // The same cookie container is used as in GetTssb, so both queries run under one
            // session.
            ws.CookieContainer = cookieContainer;
            DataTable dt = CreateTsjhbTable();
            JObject jo;
            JObject obj;
            JArray array;
            string str = "";
            int page = 1;
            int totalCount = 0;
            // The paging loop matches GetTssb: 50 records per page, stopping on an empty page or
            // once the row count reaches the reported total.
            do
            {
                obj = new JObject();
                obj["Ssq"] = sb_ym;
                obj["Sbpc"] = sb_pc;
                obj["GlhQ"] = "";
                obj["GlhZ"] = "";
                obj["Sz"] = "";
                obj["Jhpzh"] = "";
                obj["Ghfnsrsbh1"] = "";
                obj["CkspDm"] = "";
                obj["PageIndex"] = page;
                // The page size must stay equal in both methods only if callers rely on matching
                // page behaviour. Here it only sets how many requests are needed.
                obj["PageSize"] = 50;

                ws.Method = "POST";
                ws.Encoding = Encoding.UTF8;
                ws.ContentType = "application/json";
                ws.Parameters.Clear();
                ws.Parameters.Add(new Parameter("", obj.ToString(Newtonsoft.Json.Formatting.None, null)));
                // A timestamp is appended to the query string the same way as in GetTssb, with the
                // purchase query path.
                ws.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/queryMtsTsjhPage?_=" + GetTimestamp();
                str = ws.Submit();

                jo = JObject.Parse(str);
                // The label passed here names the purchase query, as distinct from the export one.
                CheckResultError("获取进货明细表数据", jo);
                totalCount = jo["Response"]["Data"]["Result"]["total"].Value<int>();
                array = ((JArray)jo["Response"]["Data"]["Result"]["records"]);

                if (array.Count == 0)
                {
                    break;
                }


                for (int i = 0; i < array.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["uuid"] =  array[i]["uuid"].Value<string>();
                    dr["cpcode"] = cpcode;
                    dr["sb_ym"] = array[i]["ssq"].Value<string>();
                    dr["sb_pc"] = array[i]["sbpc"].Value<string>();
                    dr["ldlp_no"] = array[i]["glh"].Value<string>();
                    dr["sb_no"] = array[i]["sbxh"].Value<string>();
                    // Any sz text containing 消费税 becomes "C". Every other value, including an
                    // empty string, becomes "V", so "增值税" maps to V.
                    if (array[i]["sz"].Value<string>().IndexOf("消费税") >= 0)
                        dr["sz"] = "C";
                    else
                        dr["sz"] = "V";
                    // The certificate type code, the purchase document number and the supplier id
                    // are copied as text without conversion.
                    dr["pzzl_dm"] = array[i]["cktmspzlxDm"].Value<string>();
                    dr["zyfp_no"] = array[i]["jhpzh"].Value<string>();
                    dr["ghfns_no"] = array[i]["ghfnsrsbh1"].Value<string>();
                    // The invoice date and the numeric fields below are parsed with the current
                    // culture, as in GetTssb.
                    dr["kpdate"] =Convert.ToDateTime( array[i]["kprq"].Value<string>());
                    dr["cmcode"] = array[i]["ckspDm"].Value<string>();
                    dr["cmname"] = array[i]["sbhgspmc"].Value<string>();
                    dr["cmunit"] = array[i]["hgjldwmc"].Value<string>();
                    dr["qnt"] =Convert.ToDecimal( array[i]["sl"].Value<string>());
                    dr["amt"] =Convert.ToDecimal( array[i]["jsje"].Value<string>());
                    dr["zsl"] =Convert.ToDecimal( array[i]["zssl"].Value<string>());
                    dr["tsl"] =Convert.ToDecimal( array[i]["tsl"].Value<string>());
                    dr["ts_amt"] = Convert.ToDecimal(array[i]["tse"].Value<string>());
                    // Unlike GetTssb, the note is read directly with no Server.IsNull fallback.
                    dr["note"] = array[i]["bz"].Value<string>();
                    dt.Rows.Add(dr);
                }
                page += 1;

            } while (dt.Rows.Count < totalCount);
            
            return dt;

        }



        /// <summary>
        /// create "cksh"表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateMtsCkshTable()
        {
            // Schema for cksh rows. Its amount and exchange-rate columns are double rather than
            // decimal, unlike the two detail tables.
            DataTable dt = new DataTable();

            dt.Columns.Add("uuid", typeof(string));
            dt.Columns["uuid"].DefaultValue = "";

            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns["cpcode"].DefaultValue = "";

            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns["sb_ym"].DefaultValue = "";

            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns["sb_pc"].DefaultValue = "";

            dt.Columns.Add("sb_no", typeof(string));
            dt.Columns["sb_no"].DefaultValue = "";

            dt.Columns.Add("bgd_no", typeof(string));
            dt.Columns["bgd_no"].DefaultValue = "";

            dt.Columns.Add("dlzm_no", typeof(string));
            dt.Columns["dlzm_no"].DefaultValue = "";

            dt.Columns.Add("inv_no", typeof(string));
            dt.Columns["inv_no"].DefaultValue = "";

            dt.Columns.Add("jxs_date", typeof(DateTime));
            // jxs_date and sh_date get a default date fixed when this table is built.
            dt.Columns["jxs_date"].DefaultValue = DateTime.Now.Date;

            dt.Columns.Add("bicode", typeof(string));
            dt.Columns["bicode"].DefaultValue = "";

            dt.Columns.Add("yb_amt", typeof(double));
            // These double columns default to 0, so amounts and rates left unset read as zero
            // rather than DBNull.
            dt.Columns["yb_amt"].DefaultValue = 0;

            dt.Columns.Add("yb_hl", typeof(double));
            dt.Columns["yb_hl"].DefaultValue = 0;

            dt.Columns.Add("rmb_amt", typeof(double));
            dt.Columns["rmb_amt"].DefaultValue = 0;

            dt.Columns.Add("srpz_no", typeof(string));
            dt.Columns["srpz_no"].DefaultValue = "";

            dt.Columns.Add("sh_date", typeof(DateTime));
            dt.Columns["sh_date"].DefaultValue = DateTime.Now.Date;

            dt.Columns.Add("sh_yb_amt", typeof(double));
            dt.Columns["sh_yb_amt"].DefaultValue = 0;

            dt.Columns.Add("sh_yb_hl", typeof(double));
            dt.Columns["sh_yb_hl"].DefaultValue = 0;

            dt.Columns.Add("sh_rmb_amt", typeof(double));
            dt.Columns["sh_rmb_amt"].DefaultValue = 0;

            dt.Columns.Add("fh_user", typeof(string));
            dt.Columns["fh_user"].DefaultValue = "";

            dt.Columns.Add("fh_addr", typeof(string));
            dt.Columns["fh_addr"].DefaultValue = "";

            dt.Columns.Add("fjksfh_yy", typeof(string));
            dt.Columns["fjksfh_yy"].DefaultValue = "";

            dt.Columns.Add("fjkdfh_yy", typeof(string));
            dt.Columns["fjkdfh_yy"].DefaultValue = "";

            dt.Columns.Add("note", typeof(string));
            dt.Columns["note"].DefaultValue = "";

            // sh_bicode, jhfscode and fh_addr_dm default to "", like the other string columns.
            dt.Columns.Add("sh_bicode", typeof(string));
            dt.Columns["sh_bicode"].DefaultValue = "";

            dt.Columns.Add("jhfscode", typeof(string));
            dt.Columns["jhfscode"].DefaultValue = "";

            dt.Columns.Add("fh_addr_dm", typeof(string));
            dt.Columns["fh_addr_dm"].DefaultValue = "";

            dt.Columns.Add("ysh_yb_amt", typeof(double));
            dt.Columns["ysh_yb_amt"].DefaultValue = 0;

            dt.Columns.Add("stsh_yycd", typeof(string));
            dt.Columns["stsh_yycd"].DefaultValue = "";

            dt.Columns.Add("stsh_yysm", typeof(string));
            dt.Columns["stsh_yysm"].DefaultValue = "";

            dt.Columns.Add("stshjzclzl", typeof(string));
            dt.Columns["stshjzclzl"].DefaultValue = "";

            dt.Columns.Add("stshjzclmc", typeof(string));
            dt.Columns["stshjzclmc"].DefaultValue = "";

            dt.Columns.Add("stsh_rmbje", typeof(double));
            dt.Columns["stsh_rmbje"].DefaultValue = 0;

            // htsh_date is the only column here without a DefaultValue, so a new row holds DBNull
            // until it is set.
            dt.Columns.Add("htsh_date", typeof(DateTime));

            dt.Columns.Add("ht_no", typeof(string));
            dt.Columns["ht_no"].DefaultValue = "";
            

            // The table is named cksh so callers can tell it apart from tssb and tsjhb.
            dt.TableName = "cksh";
            dt.AcceptChanges();

            return dt;
        }

        #endregion

        #endregion
    }
}
