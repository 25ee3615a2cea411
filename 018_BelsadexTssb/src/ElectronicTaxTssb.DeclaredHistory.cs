/*
 * Reads export tax refund declaration data from the tax bureau web API into ADO.NET tables. Each
 * request built here reuses the shared submit object: it is set to a UTF-8 JSON POST, its
 * parameters are cleared and refilled with one unnamed parameter holding the compact JSON body,
 * and its URL is Address with port 8443 and an API path. Each response is parsed with Json.NET and
 * passed to CheckResultError before its Response.Data.Result node is read. GetMdtTssb and
 * GetMtsTssb assemble a DataSet from a summary table plus detail tables, trying one getter first
 * and calling a second getter when the first returns no rows.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 电子税局(https://norrotor.guangdong.chinatax.gov.cn:8443/ckts/#/home_front)
    /// </summary>
    public partial class ElectronicTaxTssb
    {
        /// <summary>
        /// 获取出口货物明细数据
        /// </summary>
        /// <param name="sb_ym">数据年月 yyyyMM</param>
        private DataTable GetYtsHwck(string sb_ym)
        {
            // CreateHwckTable supplies the columns; every column name written in the loop below
            // must exist in it, or the DataRow indexer throws an ArgumentException.
            DataTable dt = CreateHwckTable();
            JObject sbs;
            JObject pars;
            JArray arry;
            string psave = "";
            // page starts at 1 and grows after each page; totalnum is overwritten from every
            // response, so the loop condition always uses the latest reported total.
            int page = 1, totalnum = 0;
            do
            {
                pars = new JObject();
                pars["SsqQ"] = sb_ym;
                pars["SsqZ"] = sb_ym;
                pars["Ckfph"] = "";
                pars["Ckbgdh"] = "";
                pars["Dlckhwzmhm"] = "";
                pars["CkspDm"] = "";
                pars["Jljgszch"] = "";
                pars["Cktmsywlxdmjh"] = new JArray();
                // cpinfo is a JSON string that is parsed again on every page just to read
                // cktsqylxDm.
                pars["QylxDm"] = JObject.Parse(cpinfo)["cktsqylxDm"].Value<string>();
                pars["PageIndex"] = page;
                pars["PageSize"] = 50;
                pars["Cktmsywlxmcjh"] = new JArray();
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ContentType = "application/json";
                // Parameters is cleared first because submit is shared with the other request
                // methods; without this, bodies from an earlier call would be sent along with this
                // one.
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", pars.ToString(Newtonsoft.Json.Formatting.None)));
                // The query string carries a fresh GetTimestamp value on every request, so each page
                // request has a distinct URL.
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/ckhwlwmdtsb/v1/queryScqyckhwlwmdtssbPage?_=" + GetTimestamp();
                // TrimEnd removes a trailing slash from Address so that ":8443" attaches directly
                // to the host part.
                psave = submit.Submit();
                sbs = JObject.Parse(psave);
                // CheckResultError runs before the Response.Data.Result path is read.
                CheckResultError("获取历史出口货物明细表数据", sbs);
                totalnum = sbs["Response"]["Data"]["Result"]["total"].Value<int>();
                arry = (JArray)sbs["Response"]["Data"]["Result"]["records"];
                // An empty page ends the loop even if fewer than totalnum rows have arrived, so a
                // total that overstates the records cannot keep the loop requesting pages forever.
                if (arry.Count == 0) break;
                for (int i = 0; i < arry.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["uuid"] = arry[i]["uuid"].Value<string>();
                    dr["cpcode"] = cpcode;
                    dr["sb_ym"] = arry[i]["ssq"].Value<string>();
                    dr["sb_no"] = arry[i]["sbxh"].Value<string>();
                    dr["hgdjc_no"] = Server.IsNull(arry[i]["jljgszch"].Value<string>(), "");
                    dr["bgd_no"] = Server.IsNull(arry[i]["ckbgdh"].Value<string>(), "");
                    // Convert.ToDateTime parses the ckrq1 text using the current culture's date
                    // rules.
                    dr["lj_date"] = Convert.ToDateTime(arry[i]["ckrq1"].Value<string>());
                    dr["dlzm_no"] = Server.IsNull(arry[i]["dlckhwzmhm"].Value<string>(), "");
                    dr["inv_no"] = arry[i]["ckfph"].Value<string>();
                    dr["cmcode"] = arry[i]["ckspDm"].Value<string>();
                    dr["hgcmname"] = arry[i]["sbhgspmc"].Value<string>();
                    dr["qnt"] = Convert.ToDecimal(arry[i]["cksl"].Value<string>());
                    dr["note"] = Server.IsNull(arry[i]["bz"].Value<string>(), "");
                    dr["bicode"] = arry[i]["cjhbzmDm"].Value<string>();
                    dr["yb_amt"] = Convert.ToDecimal(arry[i]["cjzj"].Value<string>());
                    dr["yb_hl"] = Convert.ToDecimal(arry[i]["cjhbhl"].Value<string>());
                    dr["rmb_amt"] = Convert.ToDecimal(arry[i]["rmblaj"].Value<string>());
                    dr["usd_hl"] = Convert.ToDecimal(arry[i]["myhl"].Value<string>());
                    dr["usd_amt"] = Convert.ToDecimal(arry[i]["mylaj"].Value<string>());
                    dr["zssl"] = Convert.ToDecimal(arry[i]["zssl"].Value<string>());
                    dr["tsl"] = Convert.ToDecimal(arry[i]["tsl"].Value<string>());
                    // mdtsbdmzhdkse feeds both ztsce and the mdtsbdmzhdkse column, and mdtse feeds
                    // both ts_amt and mdtse, so each pair holds the same value.
                    dr["ztsce"] = Convert.ToDecimal(arry[i]["mdtsbdmzhdkse"].Value<string>());
                    dr["ts_amt"] = Convert.ToDecimal(arry[i]["mdtse"].Value<string>());
                    dr["tzhjhfpl"] = Convert.ToDecimal(arry[i]["tzhjhfpl"].Value<string>());
                    dr["jljgbsjkljzcjsjg"] = Convert.ToDecimal(arry[i]["jljgbsjkljzcjsjg"].Value<string>());
                    dr["gngjmsycljg"] = Convert.ToDecimal(arry[i]["gngjmsycljg"].Value<string>());
                    dr["mdtsbdmzhdkse"] = Convert.ToDecimal(arry[i]["mdtsbdmzhdkse"].Value<string>());
                    dr["mdtse"] = Convert.ToDecimal(arry[i]["mdtse"].Value<string>());
                    dr["ckhth"] = Server.IsNull(arry[i]["ckhth"].Value<string>(), "");
                    dr["ywlxcode"] = Server.IsNull(arry[i]["cktmsywlxdmjh"].Value<string>(), "");
                    dr["ywlx"] = Server.IsNull(arry[i]["cktmsywlxmcjh"].Value<string>(), "");
                    dt.Rows.Add(dr);
                }
                page++;
            } while (dt.Rows.Count < totalnum);
            return dt;
        }
        #region 免抵退税申报表数据
        /// <summary>
        /// Returns a DataSet named MdtTssb holding the summary table tshzb followed by the export
        /// detail table for the period sb_ym. CheckMdtTssb is called before anything is built, so
        /// anything it throws stops the method before any request is sent.
        /// </summary>
        public DataSet GetMdtTssb(string sb_ym)
        {
            CheckMdtTssb();
            DataSet ds = new DataSet("MdtTssb");
            DataTable ht = new DataTable("tshzb");
            ht.Columns.Add("cpcode", typeof(string));
            ht.Columns.Add("sb_ym", typeof(string));
            ht.Columns.Add("rmb_amt", typeof(decimal));
            ht.Columns.Add("usd_amt", typeof(decimal));
            ht.Columns.Add("usd_amt_hw", typeof(decimal));
            ht.Columns.Add("usd_amt_lw", typeof(decimal));
            ht.Columns.Add("mdtse", typeof(decimal));
            ht.Columns.Add("mdtse_hw", typeof(decimal));
            ht.Columns.Add("mdtse_lw", typeof(decimal));
            ht.Columns.Add("sqjzmdtse", typeof(decimal));
            ht.Columns.Add("jljghxytzmdtse", typeof(decimal));
            ht.Columns.Add("mdtse_hj", typeof(decimal));
            ht.Columns.Add("jzxqmdtse", typeof(decimal));
            ht.Columns.Add("qmldse", typeof(decimal));
            ht.Columns.Add("mdse", typeof(decimal));
            ht.Columns.Add("ytse", typeof(decimal));
            ht.Columns.Add("sbrq", typeof(DateTime));

            ht.AcceptChanges();
            JObject sbs, pars;
            JArray arry;
            string psave = "";
            int page = 1, totalnum = 0;
            pars = new JObject();
            pars["QylxDm"] = JObject.Parse(cpinfo)["cktsqylxDm"].Value<string>();
            pars["PageIndex"] = page;
            // Only page 1 with PageSize 10 is requested and no further pages are fetched, so tshzb
            // receives just the records returned by this single request.
            pars["PageSize"] = 10;
            pars["SsqQ"] = sb_ym;
            pars["SsqZ"] = sb_ym;
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/json";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", pars.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/ckhwlwmdtsb/v1/queryMdtssbdshzbPage?_=" + GetTimestamp();
            psave = submit.Submit();
            sbs = JObject.Parse(psave);
            CheckResultError("获取免抵退汇总表数据", sbs);
            totalnum = sbs["Response"]["Data"]["Result"]["total"].Value<int>();
            arry = (JArray)sbs["Response"]["Data"]["Result"]["records"];
            // When the first summary query reports a total of 0, the queryMdtssbhzbPage path is
            // queried instead and its records replace the empty result.
            if (totalnum == 0)
            {
                submit.Parameters.Clear();
                // The same pars object is reused, so the second query asks for the same period,
                // page and page size as the first.
                submit.Parameters.Add(new Parameter("", pars.ToString(Newtonsoft.Json.Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/ckhwlwmdtsb/v1/queryMdtssbhzbPage?_=" + GetTimestamp();
                psave = submit.Submit();
                sbs = JObject.Parse(psave);
                CheckResultError("获取免抵退汇总表数据", sbs);
                totalnum = sbs["Response"]["Data"]["Result"]["total"].Value<int>();
                arry = (JArray)sbs["Response"]["Data"]["Result"]["records"];
            }
            // Response fields are mapped to differently named columns, for example ckxsermb to
            // rmb_amt, zzsnssbbqmldse to qmldse and ytse1 to ytse.
            for (int i = 0; i < arry.Count; i++)
            {
                DataRow dr = ht.NewRow();
                dr["cpcode"] = cpcode;
                dr["sb_ym"] = arry[i]["ssq"].Value<string>();
                dr["rmb_amt"] = Convert.ToDecimal(arry[i]["ckxsermb"].Value<string>());
                dr["usd_amt"] = Convert.ToDecimal(arry[i]["ckxsemy"].Value<string>());
                dr["usd_amt_hw"] = Convert.ToDecimal(arry[i]["ckhwxsemy"].Value<string>());
                dr["usd_amt_lw"] = Convert.ToDecimal(arry[i]["ysfwxsemy"].Value<string>());
                dr["mdtse"] = Convert.ToDecimal(arry[i]["mdtse"].Value<string>());
                dr["mdtse_hw"] = Convert.ToDecimal(arry[i]["ckhwmdtse"].Value<string>());
                dr["mdtse_lw"] = Convert.ToDecimal(arry[i]["ysfwmdtse"].Value<string>());
                dr["sqjzmdtse"] = Convert.ToDecimal(arry[i]["sqjzmdtse"].Value<string>());
                dr["jljghxytzmdtse"] = Convert.ToDecimal(arry[i]["jljghxytzmdtse"].Value<string>());
                dr["mdtse_hj"] = Convert.ToDecimal(arry[i]["mdtsehj"].Value<string>());
                dr["jzxqmdtse"] = Convert.ToDecimal(arry[i]["jzxqmdtse"].Value<string>());
                dr["qmldse"] = Convert.ToDecimal(arry[i]["zzsnssbbqmldse"].Value<string>());
                dr["mdse"] = Convert.ToDecimal(arry[i]["mdse"].Value<string>());
                dr["ytse"] = Convert.ToDecimal(arry[i]["ytse1"].Value<string>());
                ht.Rows.Add(dr);
            }
            // 出口货物明细表
            DataTable ckhw = GetHwck(sb_ym);
            // GetHwck is tried first; GetYtsHwck, which pages through the detail query above, is
            // used only when GetHwck returns no rows.
            if (ckhw.Rows.Count == 0) ckhw = GetYtsHwck(sb_ym);
            // The summary table is added before the detail table, so callers find tshzb at index 0
            // and the detail rows at index 1.
            ds.Tables.Add(ht);
            ds.Tables.Add(ckhw);
            return ds;
        }
        #endregion
        #region 免退抵税申报表数据
        /// <summary>
        /// Builds a DataSet named MtsTssb for one period and sb_pc batch: a single computed summary
        /// row in tshzb, followed by the tsjhb, tssb and ckhw tables in that order.
        /// </summary>
        public DataSet GetMtsTssb(string sb_ym, string sb_pc)
        {
            CheckMtsTssb();
            DataSet ds = new DataSet("MtsTssb");
            DataTable ht = new DataTable("tshzb");
            ht.Columns.Add("cpcode", typeof(string));
            ht.Columns.Add("sb_ym", typeof(string));
            ht.Columns.Add("sb_pc", typeof(string));
            ht.Columns.Add("usd_amt", typeof(decimal));
            ht.Columns.Add("usd_amt_hw", typeof(decimal));
            ht.Columns.Add("usd_amt_fw", typeof(decimal));
            ht.Columns.Add("amt", typeof(decimal));
            ht.Columns.Add("amt_hw", typeof(decimal));
            ht.Columns.Add("amt_fw", typeof(decimal));
            ht.Columns.Add("zzs_ts_amt", typeof(decimal));
            ht.Columns.Add("zzs_ts_amt_hw", typeof(decimal));
            ht.Columns.Add("zzs_ts_amt_fw", typeof(decimal));
            ht.Columns.Add("xfs_ts_amt", typeof(decimal));
            ht.Columns.Add("sbrq", typeof(DateTime));
            ht.AcceptChanges();
            DataTable tsjhb = GetTsjhb(sb_ym, sb_pc);
            // Each of tsjhb and tssb follows the same pattern: the GetYts variant is called only
            // when the first getter returns an empty table.
            if (tsjhb.Rows.Count == 0) tsjhb = GetYtsTsjhb(sb_ym, sb_pc);
            DataTable tssb = GetTssb(sb_ym, sb_pc);
            if (tssb.Rows.Count == 0) tssb = GetYtsTssb(sb_ym, sb_pc);
            // ckhw has no second getter, so an empty result is added to the DataSet as it is.
            DataTable ckhw = GetMtsCksh(sb_ym, sb_pc);
            decimal ldy_amt = 0.00m, tdy_amt = 0.00m, zzs_amt = 0.00m, xfs_amt = 0.00m;
            // A filter of "true" selects every row; Compute returns DBNull when no rows match,
            // which is why each sum goes through Server.IsNull with 0 before Convert.ToDecimal.
            ldy_amt = Convert.ToDecimal(Server.IsNull(tsjhb.Compute("Sum(amt)", "true"), 0));
            // Only rows whose sz equals V count toward zzs_amt and only sz equal to C toward
            // xfs_amt; for rows V 100 and C 30, zzs_amt is 100 and xfs_amt is 30.
            zzs_amt = Convert.ToDecimal(Server.IsNull(tsjhb.Compute("Sum(ts_amt)", "sz='V'"), 0));
            xfs_amt = Convert.ToDecimal(Server.IsNull(tsjhb.Compute("Sum(ts_amt)", "sz='C'"), 0));
            tdy_amt = Convert.ToDecimal(Server.IsNull(tssb.Compute("Sum(usd_amt)", "true"), 0));
            DataRow dr = ht.NewRow();
            dr["cpcode"] = cpcode;
            dr["sb_ym"] = sb_ym;
            dr["sb_pc"] = sb_pc;
            // The whole usd total is placed in the hw column too, and the fw columns are fixed at
            // 0, so usd_amt always equals usd_amt_hw, and amt always equals amt_hw.
            dr["usd_amt"] = tdy_amt;
            dr["usd_amt_hw"] = tdy_amt;
            dr["usd_amt_fw"] = 0;
            dr["amt"] = ldy_amt;
            dr["amt_hw"] = ldy_amt;
            dr["amt_fw"] = 0;
            dr["zzs_ts_amt"] = zzs_amt;
            dr["xfs_ts_amt"] = xfs_amt;
            ht.Rows.Add(dr);
            ds.Tables.Add(ht);
            ds.Tables.Add(tsjhb);
            ds.Tables.Add(tssb);
            ds.Tables.Add(ckhw);
            return ds;
        }
        #endregion
        #region 获取增值税缴款纳税人认定
        /// <summary>
        /// Posts one query with pageNum 1 and pageSize 10 for filings dated in the month after the
        /// period ssq, which must be in yyyyMM form or ParseExact throws a FormatException.
        /// </summary>
        public string GetZzsYbnsr(string ssq)
        {
            JObject sbs = new JObject();
            string psave = "";
            var 条件 = new JObject();
            var 受理状态 = new JArray { "1", "5" };
            条件["gzlx"] = 受理状态; //办理状态
            条件["pageNum"] = 1;
            条件["pageSize"] = 10;
            // ssq plus "01" is the first day of the period; AddMonths(1) gives the first day of
            // the next month, and AddMonths(2).AddDays(-1) gives that month's last day, so a
            // January period yields a window covering all of February, whether it has 28 or 29
            // days.
            条件["sbrqq"] = DateTime.ParseExact(ssq + "01", "yyyyMMdd", null).AddMonths(1).ToString("yyyy-MM-dd");
            条件["sbrqz"] = DateTime.ParseExact(ssq + "01", "yyyyMMdd", null).AddMonths(2).AddDays(-1).ToString("yyyy-MM-dd");
            条件["skssqq"] = "";
            条件["skssqz"] = "";
            条件["zfbz"] = "N";
            条件["yzpzzlDm"] = "BDA0610606";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/json";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", 条件.ToString(Newtonsoft.Json.Formatting.None)));
            // Unlike the export refund paths, this URL carries no timestamp query string.
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/szc/szzh/sjswszzh/zhcx/v1/DescribeSbmxcx2";
            psave = submit.Submit();
            sbs = JObject.Parse(psave);
            CheckResultError("获取增值税纳税申报表失败！", sbs);
            return "";
        }
        #endregion

        private delegate void DUploadMtsTssb(string sb_ym, string sb_pc, DataTable data);
    }
}
