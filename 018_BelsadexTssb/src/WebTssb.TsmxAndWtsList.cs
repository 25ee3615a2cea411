/*
 * Pulls paged record lists from a remote service and turns each list into a DataTable with fixed
 * columns and a TableName. Every method builds a JSON query object, wraps it in an array under a
 * service key, posts it through the shared submit field to Address plus an fn query and a MakeSign
 * value, then parses the reply, throws with retmsg unless retcode is "000", and copies each row
 * into the table. Because one submit object carries every request, its Parameters are cleared
 * before each post. GetTsmxList goes further, sending one detail request per listed row and
 * expanding the results into its returned table.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// 获取网上退税明细流水
        /// </summary>
        public DataTable GetTsmxList(DateTime startDate, DateTime endDate)
        {
            // Holds the raw list rows as strings; it is only an intermediate step, and the table
            // actually returned is built from it further down.
            DataTable dt = new DataTable();
            dt.Columns.Add("tsths_hm", typeof(string));
            dt.Columns.Add("tk_date", typeof(string));
            dt.Columns.Add("sz", typeof(string));
            dt.Columns.Add("se", typeof(string));
            dt.AcceptChanges();

            Newtonsoft.Json.Linq.JObject jobj, j;
            Newtonsoft.Json.Linq.JArray jar;
            string result = "";
            // Paging starts at 1, and total is overwritten from each reply, so the loop condition
            // always uses the latest value the service reported.
            int pageno = 1;
            int total = 0;

            // The do-while sends at least one request before total is known; with total 3, pages
            // 1, 2 and 3 are requested and the loop ends once pageno reaches 4.
            do
            {
                jobj = new Newtonsoft.Json.Linq.JObject();
                jobj["pageno__"] = pageno.ToString();
                // Pages of 20 rows here, against 50 in the other three methods.
                jobj["pagesize__"] = "20";
                jobj["sortname__"] = "";
                jobj["sortorder__"] = "asc";
                jobj["tsths_hm"] = "";
                // A start date equal to 1 January 1900 at midnight means no range: both bounds go
                // out empty and endDate is ignored. CompareTo must return exactly 0, so that day
                // with any time part counts as a real start date.
                if (startDate.CompareTo(new DateTime(1900, 1, 1)) == 0)
                {
                    jobj["tkrqQ"] = "";
                    jobj["tkrqZ"] = "";
                }
                else
                {
                    // Dates are sent as year, zero-padded month and zero-padded day joined by
                    // hyphens.
                    jobj["tkrqQ"] = startDate.ToString("yyyy-MM-dd");
                    jobj["tkrqZ"] = endDate.ToString("yyyy-MM-dd");
                }

                // The body is an object with a single key whose value is an array holding the one
                // query object; the reply is read back under the same key.
                j = new Newtonsoft.Json.Linq.JObject();
                j.Add("svc_10420", new Newtonsoft.Json.Linq.JArray() { jobj });
                // Clearing is needed because submit is shared and would otherwise still carry the
                // previous request's body alongside the new one.
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", j.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The sign is computed from the same fn string that appears in the URL, so the two
                // must stay in step.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10740&sign=" + MakeSign("fn=10740");
                result = submit.Submit();

                j = Newtonsoft.Json.Linq.JObject.Parse(result);

                // Any retcode other than "000" aborts the whole method with retmsg as the
                // exception message; rows gathered from earlier pages are lost with the local
                // table.
                if (j["retcode"].Value<string>() != "000") throw new Exception(j["retmsg"].Value<string>());
                // Both total and rows are read from the first element of the array under the
                // service key inside data.
                total = j["data"]["svc_10420"][0]["total"].Value<int>();
                jar = (Newtonsoft.Json.Linq.JArray)j["data"]["svc_10420"][0]["rows"];
                for (int i = 0; i < jar.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["tsths_hm"] = jar[i]["gs_tsths_tsths_hm"].Value<string>();
                    dr["sz"] = jar[i]["gs_tsths_sz"].Value<string>();
                    dr["tk_date"] = jar[i]["gs_tsths_tk_date"].Value<string>();
                    dr["se"] = jar[i]["gs_tsths_se"].Value<string>();

                    dt.Rows.Add(dr);
                }
                // Moves on to the next page number before the loop condition is checked.
                pageno++;
            }
            while (pageno <= total);

            #region 遍历dt中数据，调svc_10421

            // The returned table, named tsmx, types thsdate and ytse as DateTime and decimal
            // instead of strings.
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("sb_ym", typeof(string));
            table.Columns.Add("sb_pc", typeof(string));
            table.Columns.Add("thscode", typeof(string));
            table.Columns.Add("thsdate", typeof(DateTime));
            table.Columns.Add("ytse", typeof(decimal));
            table.TableName = "tsmx";
            table.AcceptChanges();

            // One detail request per list row, so the number of posts grows with the list length;
            // these requests carry no paging fields.
            foreach (DataRow dr in dt.Rows)
            {
                jobj = new Newtonsoft.Json.Linq.JObject();
                jobj["sortname__"] = "";
                jobj["sortorder__"] = "asc";
                // The list row's tsths_hm is the only filter, which ties each detail reply back to
                // that row.
                jobj["tsths_hm"] = (string)dr["tsths_hm"];

                j = new Newtonsoft.Json.Linq.JObject();
                j.Add("svc_10421", new Newtonsoft.Json.Linq.JArray() { jobj });
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", j.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10741&sign=" + MakeSign("fn=10741");
                result = submit.Submit();

                j = Newtonsoft.Json.Linq.JObject.Parse(result);

                if (j["retcode"].Value<string>() != "000") throw new Exception(j["retmsg"].Value<string>());
                jar = (Newtonsoft.Json.Linq.JArray)j["data"]["svc_10421"][0]["rows"];
                // With no detail rows, the list row still yields one output row: sb_ym and sb_pc
                // are empty and ytse comes from the list's se value.
                if (jar.Count == 0)
                {
                    DataRow drr = table.NewRow();
                    drr["cpcode"] = Cpcode;
                    drr["sb_ym"] = "";
                    drr["sb_pc"] = "";
                    drr["thscode"] = dr["tsths_hm"];
                    // Convert parses the stored strings using the current culture and throws if a
                    // value cannot be parsed, which stops the whole method.
                    drr["thsdate"] = Convert.ToDateTime(dr["tk_date"]);
                    drr["ytse"] = Convert.ToDecimal(dr["se"]);

                    table.Rows.Add(drr);
                }
                else
                {
                    // Otherwise one output row is made per detail row; two details of one list row
                    // give two rows sharing thscode and thsdate but with their own sb_ym, sb_pc
                    // and amount, and the list's se is not used.
                    for (int i = 0; i < jar.Count; i++)
                    {
                        DataRow drr = table.NewRow();
                        drr["cpcode"] = Cpcode;
                        drr["sb_ym"] = jar[i]["gs_tsths_sbym"].Value<string>();
                        drr["sb_pc"] = jar[i]["gs_tsths_sbpc"].Value<string>();
                        drr["thscode"] = dr["tsths_hm"];
                        drr["thsdate"] = Convert.ToDateTime(dr["tk_date"]);
                        drr["ytse"] = Convert.ToDecimal(jar[i]["gs_tsths_sp_amt"].Value<string>());

                        table.Rows.Add(drr);
                    }
                }
            }
            #endregion

            // Only the expanded table leaves the method; dt is discarded.
            return table;
        }

        /// <summary>
        /// 获取网上发票流水
        /// </summary>
        public DataTable GetWtsZyfpList(DateTime startDate, DateTime endDate)
        {
            // Table named zyfp; every row is stamped with Cpcode, and the two flag columns hold
            // "1" or an empty string.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("fp_dm", typeof(string));
            dt.Columns.Add("inv_no", typeof(string));
            dt.Columns.Add("kprq", typeof(string));
            dt.Columns.Add("rz_flag", typeof(string));
            dt.Columns.Add("xf_flag", typeof(string));
            dt.TableName = "zyfp";
            dt.AcceptChanges();

            Newtonsoft.Json.Linq.JObject jobj, j;
            Newtonsoft.Json.Linq.JArray jar;

            string result = "";
            int pageno = 1;
            int total = 0;

            do
            {
                jobj = new Newtonsoft.Json.Linq.JObject();
                jobj["pageno__"] = pageno.ToString();
                jobj["pagesize__"] = "50";
                jobj["sortname__"] = "";
                jobj["sortorder__"] = "asc";
                jobj["fpdm"] = "";
                jobj["fphm"] = "";
                // Same no-range rule as above, here for the kprqS and kprqE bounds.
                if (startDate.CompareTo(new DateTime(1900, 1, 1)) == 0)
                {
                    jobj["kprqS"] = "";
                    jobj["kprqE"] = "";
                }
                else
                {
                    jobj["kprqS"] = startDate.ToString("yyyy-MM-dd");
                    jobj["kprqE"] = endDate.ToString("yyyy-MM-dd");
                }

                j = new Newtonsoft.Json.Linq.JObject();
                j.Add("svc_10414", new Newtonsoft.Json.Linq.JArray() { jobj });
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", j.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10728&sign=" + MakeSign("fn=10728");
                result = submit.Submit();

                j = Newtonsoft.Json.Linq.JObject.Parse(result);

                if (j["retcode"].Value<string>() != "000") throw new Exception(j["retmsg"].Value<string>());
                total = j["data"]["svc_10414"][0]["total"].Value<int>();
                jar = (Newtonsoft.Json.Linq.JArray)j["data"]["svc_10414"][0]["rows"];
                for (int i = 0; i < jar.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = Cpcode;
                    // A 20-character gs_ktsfp_fphm holds both parts: characters 0 to 11 become
                    // fp_dm and characters 12 to 19 become inv_no. Any other length copies
                    // gs_ktsfp_fpdm and gs_ktsfp_fphm unchanged.
                    if (jar[i]["gs_ktsfp_fphm"].Value<string>().Length == 20)
                    {
                        dr["fp_dm"] = jar[i]["gs_ktsfp_fphm"].Value<string>().Substring(0, 12);
                        dr["inv_no"] = jar[i]["gs_ktsfp_fphm"].Value<string>().Substring(12, 8);
                    }
                    else
                    {
                        dr["fp_dm"] = jar[i]["gs_ktsfp_fpdm"].Value<string>();
                        dr["inv_no"] = jar[i]["gs_ktsfp_fphm"].Value<string>();
                    }
                    dr["kprq"] = jar[i]["gs_ktsfp_kprq"].Value<string>();
                    // Only an exact "Y" sets the flag to "1"; "y", "N" or any other value leaves
                    // it empty.
                    if (jar[i]["gs_ktsfp_rzbz"].Value<string>() == "Y")
                        dr["rz_flag"] = "1";
                    else
                        dr["rz_flag"] = "";
                    if (jar[i]["gs_ktsfp_jhbz"].Value<string>() == "Y")
                        dr["xf_flag"] = "1";
                    else
                        dr["xf_flag"] = "";

                    dt.Rows.Add(dr);
                }
                // As in GetTsmxList, the page counter is compared with the latest total to decide
                // whether to fetch again.
                pageno++;
            }
            while (pageno <= total);

            // Rows from all pages, kept in the order the service returned them.
            return dt;
        }

        /// <summary>
        /// 获取网上报关单流水
        /// </summary>
        public DataTable GetWtsBgdList(DateTime startDate, DateTime endDate)
        {
            // Table named history_hg; the date column stays a string exactly as returned by the
            // service.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("bgd_no", typeof(string));
            dt.Columns.Add("lj_date", typeof(string));
            dt.Columns.Add("cmcode", typeof(string));
            dt.Columns.Add("htxy_no", typeof(string));
            dt.TableName = "history_hg";
            dt.AcceptChanges();

            Newtonsoft.Json.Linq.JObject jobj, j;
            Newtonsoft.Json.Linq.JArray jar;

            string result = "";
            int pageno = 1;
            int total = 0;

            do
            {
                jobj = new Newtonsoft.Json.Linq.JObject();
                jobj["pageno__"] = pageno.ToString();
                jobj["pagesize__"] = "50";
                jobj["sortname__"] = "";
                jobj["sortorder__"] = "asc";
                jobj["hgbgdh"] = "";
                // Same 1900-01-01 no-range rule, here for the ckrqS and ckrqE bounds.
                if (startDate.CompareTo(new DateTime(1900, 1, 1)) == 0)
                {
                    jobj["ckrqS"] = "";
                    jobj["ckrqE"] = "";
                }
                else
                {
                    jobj["ckrqS"] = startDate.ToString("yyyy-MM-dd");
                    jobj["ckrqE"] = endDate.ToString("yyyy-MM-dd");
                }

                j = new Newtonsoft.Json.Linq.JObject();
                j.Add("svc_10066", new Newtonsoft.Json.Linq.JArray() { jobj });
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", j.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10141&sign=" + MakeSign("fn=10141");
                result = submit.Submit();

                j = Newtonsoft.Json.Linq.JObject.Parse(result);

                // A failed reply throws here, so a caller gets either every page or an exception,
                // never a partial table.
                if (j["retcode"].Value<string>() != "000") throw new Exception(j["retmsg"].Value<string>());
                total = j["data"]["svc_10066"][0]["total"].Value<int>();
                jar = (Newtonsoft.Json.Linq.JArray)j["data"]["svc_10066"][0]["rows"];
                for (int i = 0; i < jar.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = Cpcode;
                    // Each output row copies four fields from the reply row, plus Cpcode.
                    dr["bgd_no"] = jar[i]["gs_ckhwbgd_hgbgdh"].Value<string>();
                    dr["lj_date"] = jar[i]["gs_ckhwbgd_ckrq"].Value<string>();
                    dr["cmcode"] = jar[i]["gs_ckhwbgd_spdm_bg"].Value<string>();
                    dr["htxy_no"] = jar[i]["gs_ckhwbgd_jckhth"].Value<string>();

                    dt.Rows.Add(dr);
                }
                pageno++;
            }
            while (pageno <= total);

            return dt;
        }

        /// <summary>
        /// 获取网上证明单流水
        /// </summary>
        public DataTable GetWtsDlzmList(DateTime startDate, DateTime endDate)
        {
            // Table named history_zjdlzm; its company column is wt_cpcode rather than cpcode, yet
            // it is filled from the same Cpcode value.
            DataTable dt = new DataTable();
            dt.Columns.Add("wt_cpcode", typeof(string));
            dt.Columns.Add("dlzm_no", typeof(string));
            dt.Columns.Add("bgd_no", typeof(string));
            dt.Columns.Add("lj_date", typeof(string));
            dt.Columns.Add("cmcode", typeof(string));
            dt.TableName = "history_zjdlzm";
            dt.AcceptChanges();

            Newtonsoft.Json.Linq.JObject jobj, j;
            Newtonsoft.Json.Linq.JArray jar;

            string result = "";
            int pageno = 1;
            int total = 0;

            do
            {
                jobj = new Newtonsoft.Json.Linq.JObject();
                jobj["pageno__"] = pageno.ToString();
                jobj["pagesize__"] = "50";
                jobj["sortname__"] = "";
                jobj["sortorder__"] = "asc";
                // Both dlzmh and hgbgdh go out empty, so only the date range narrows this query.
                jobj["dlzmh"] = "";
                jobj["hgbgdh"] = "";
                if (startDate.CompareTo(new DateTime(1900, 1, 1)) == 0)
                {
                    jobj["ckrqS"] = "";
                    jobj["ckrqE"] = "";
                }
                else
                {
                    jobj["ckrqS"] = startDate.ToString("yyyy-MM-dd");
                    jobj["ckrqE"] = endDate.ToString("yyyy-MM-dd");
                }

                j = new Newtonsoft.Json.Linq.JObject();
                j.Add("svc_10413", new Newtonsoft.Json.Linq.JArray() { jobj });
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", j.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10726&sign=" + MakeSign("fn=10726");
                result = submit.Submit();

                j = Newtonsoft.Json.Linq.JObject.Parse(result);

                // Same retcode check as in the other methods; a non-"000" reply ends paging with
                // an exception.
                if (j["retcode"].Value<string>() != "000") throw new Exception(j["retmsg"].Value<string>());
                total = j["data"]["svc_10413"][0]["total"].Value<int>();
                jar = (Newtonsoft.Json.Linq.JArray)j["data"]["svc_10413"][0]["rows"];
                for (int i = 0; i < jar.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["wt_cpcode"] = Cpcode;
                    dr["dlzm_no"] = jar[i]["gs_ckdlzm_dlzmh"].Value<string>();
                    dr["bgd_no"] = jar[i]["gs_ckdlzm_hgbgdh"].Value<string>();
                    dr["lj_date"] = jar[i]["gs_ckdlzm_ckrq"].Value<string>();
                    dr["cmcode"] = jar[i]["gs_ckdlzm_spdm_bg"].Value<string>();

                    dt.Rows.Add(dr);
                }
                // Paging ends once pageno exceeds the total from the last reply.
                pageno++;
            }
            while (pageno <= total);

            // Returns the accumulated rows of every page, all stored as strings.
            return dt;
        }
    }
}
