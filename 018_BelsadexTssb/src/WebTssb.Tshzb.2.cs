/*
 * Fetches a one-row summary and two paged lists from a remote HTTP service and returns each result
 * as a DataTable. Every method builds a JSON body that maps a service key, such as svc_10036, to a
 * one-element parameter array. It posts that body through the shared submit object to Address plus
 * core/fnService.srv with a function number, and throws with retmsg unless retcode is "000".
 * GetTshzb first resolves an id from the local table returned by GetZssbSbList, falling back to
 * GetZssbSbid. GetTsmxList and GetWtsZyfpList request pages until the reported total is reached,
 * and GetTsmxList then posts one detail request per listed tsths_hm.
 */
using System;
using System.Data;
using System.Text;
using Belsadex.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// Returns one row whose columns and source service depend on EnterpriseType: REXPORT gets
        /// a table without sb_pc, filled from svc_10145, and every other type gets a table with
        /// sb_pc, filled from svc_10036. The id for the request is found before either branch runs,
        /// so a failed lookup throws before any table exists.
        /// </summary>
        public DataTable GetTshzb(string sb_ym,string sb_pc)
        {
            string retval = "";
            JObject jsb, jresult, vrdata;
            string sbid = "";
            DataTable submitall = this.GetZssbSbList();
            DataRow[] drs;
            // An empty sb_pc selects A0305001 rows with batch '1', and any other value selects
            // A0301001 rows with the batch passed through ConvertSbPc. Single quotes in sb_ym are
            // doubled because the value is spliced into a Select filter expression, so ab'c is
            // matched as 'ab''c'. A null sb_ym is matched as the empty string.
            if (sb_pc == "")
                drs = submitall.Select("sbywb_dm='A0305001' and sb_ym='" + (sb_ym ?? "").Replace("'", "''") + "' and sb_pc='1'");
            else
                drs = submitall.Select("sbywb_dm='A0301001' and sb_ym='" + (sb_ym ?? "").Replace("'", "''") + "' and sb_pc='" + ConvertSbPc(sb_pc) + "'");
            // Only the first matching row supplies the id, and further matches are ignored. When
            // nothing matches, GetZssbSbid is asked instead, and an empty answer ends the call
            // with an exception.
            if (drs.Length > 0)
            {
                sbid = (string)drs[0]["id"];
            }
            else
            {
                sbid = this.GetZssbSbid("", sb_ym, sb_pc);
                if (sbid == "")
                    throw new Exception("未指到该批次的申报数据！");
            }

            DataTable dt = new DataTable();
            dt.TableName = "tshzb";                        
            if (this.EnterpriseType == EnterpriseType.REXPORT)
            {
                dt.Columns.Add("cpcode", typeof(String));
                dt.Columns.Add("sb_ym", typeof(String));
                dt.Columns.Add("rmb_amt", typeof(Decimal));
                dt.Columns.Add("rmb_amt_hw", typeof(Decimal));
                dt.Columns.Add("rmb_amt_lw", typeof(Decimal));
                dt.Columns.Add("usd_amt", typeof(Decimal));
                dt.Columns.Add("usd_amt_hw", typeof(Decimal));
                dt.Columns.Add("usd_amt_lw", typeof(Decimal));
                dt.Columns.Add("mdtse", typeof(Decimal));
                dt.Columns.Add("mdtse_hw", typeof(Decimal));
                dt.Columns.Add("mdtse_lw", typeof(Decimal));

                dt.Columns.Add("sqjzmdtdje", typeof(Decimal));
                dt.Columns.Add("tzmdtse", typeof(Decimal));
                dt.Columns.Add("mdtse_hz", typeof(Decimal));
                dt.Columns.Add("jzmdtdje", typeof(Decimal));

                dt.Columns.Add("qmldse", typeof(Decimal));
                dt.Columns.Add("mdse", typeof(Decimal));
                dt.Columns.Add("ytse", typeof(Decimal));
                
                dt.Columns.Add("sbrq", typeof(DateTime));
                dt.Columns.Add("sbzt_dm", typeof(String));
                dt.Columns.Add("sbzt_mc", typeof(String));
                dt.Columns.Add("lzhj", typeof(String));
                dt.AcceptChanges();

                // Two services travel in one request: svc_10145 takes only the id, and svc_10018
                // also takes the table code mdts_hzb. Only the svc_10145 part of the response is
                // read below.
                jsb = new JObject();
                jsb["sbid"] = sbid;
                JArray jparams = new JArray();
                jparams.Add(jsb);
                vrdata = new JObject();
                vrdata.Add("svc_10145", jparams);
                
                jsb = new JObject();
                jsb["sbid"] = sbid;
                jsb["sbbdm"] = "mdts_hzb";
                JArray jparams1 = new JArray();
                jparams1.Add(jsb);
                vrdata.Add("svc_10018", jparams1);

                // submit is an instance member reused by all three methods, so its parameters are
                // cleared before each request; otherwise the payload of the previous call would be
                // sent along. The whole JSON text goes out as a single parameter with an empty
                // name.
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", vrdata.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10447";
                retval = submit.Submit();

                // Any retcode other than "000" raises an exception carrying the service's retmsg,
                // so the caller never receives a partly filled table.
                jresult = JObject.Parse(retval);
                if (jresult["retcode"].Value<string>() != "000")
                    throw new Exception(jresult["retmsg"].Value<string>());

                DataRow dr = dt.NewRow();
                // Only the first row of the first svc_10145 result is read. An empty rows array
                // makes this indexing throw rather than return an empty table.
                JToken head = jresult["data"]["svc_10145"][0]["rows"][0];
                dr["cpcode"] = this.Cpcode;
                dr["sb_ym"] = sb_ym;
                dr["rmb_amt"] = ConvertDecimal(head["sb_mdts_hzb_mdtxse"].Value<string>());
                dr["rmb_amt_hw"] = ConvertDecimal(head["sb_mdts_hzb_mdtxse_hw"].Value<string>());
                dr["rmb_amt_lw"] = ConvertDecimal(head["sb_mdts_hzb_mdtxse_lw"].Value<string>());

                dr["usd_amt"] = ConvertDecimal(head["sb_mdts_hzb_mdtxse_usd"].Value<string>());
                dr["usd_amt_hw"] = ConvertDecimal(head["sb_mdts_hzb_mdtxse_hw_usd"].Value<string>());
                dr["usd_amt_lw"] = ConvertDecimal(head["sb_mdts_hzb_mdtxse_lw_usd"].Value<string>());

                dr["mdtse"] = ConvertDecimal(head["sb_mdts_hzb_mdtse"].Value<string>());
                dr["mdtse_hw"] = ConvertDecimal(head["sb_mdts_hzb_mdtse_hw"].Value<string>());
                dr["mdtse_lw"] = ConvertDecimal(head["sb_mdts_hzb_mdtse_lw"].Value<string>());

                dr["sqjzmdtdje"] = ConvertDecimal(head["sb_mdts_hzb_mdtdje_sq"].Value<string>());
                dr["tzmdtse"] = ConvertDecimal(head["sb_mdts_hzb_tzmdtse"].Value<string>());
                dr["mdtse_hz"] = ConvertDecimal(head["sb_mdts_hzb_mdtse_tsl"].Value<string>());
                dr["jzmdtdje"] = ConvertDecimal(head["sb_mdts_hzb_mdtdje_xq"].Value<string>());

                dr["qmldse"] = ConvertDecimal(head["sb_mdts_hzb_qmldse_zzs"].Value<string>());
                dr["mdse"] = ConvertDecimal(head["sb_mdts_hzb_dqmdse"].Value<string>());
                dr["ytse"] = ConvertDecimal(head["sb_mdts_hzb_dqytse"].Value<string>());

                // The date and status columns come from the locally listed row, not from the
                // response. When the id came from GetZssbSbid instead, these four columns stay
                // DBNull.
                if (drs.Length > 0)
                {
                    dr["sbrq"] = drs[0]["sbrq"];
                    dr["sbzt_dm"] = drs[0]["sbzt_dm"];
                    dr["sbzt_mc"] = drs[0]["sbzt_mc"];
                    dr["lzhj"] = drs[0]["lzhj"];
                }
                dt.Rows.Add(dr);
            }
            else
            {
                // This schema adds sb_pc and reports the figures as _hw and _fw pairs. A single
                // service, svc_10036, is called at fn=10099.
                dt.Columns.Add("cpcode", typeof(String));
                dt.Columns.Add("sb_ym", typeof(String));
                dt.Columns.Add("sb_pc", typeof(String));
                dt.Columns.Add("usd_amt", typeof(Decimal));
                dt.Columns.Add("usd_amt_hw", typeof(Decimal));
                dt.Columns.Add("usd_amt_fw", typeof(Decimal));
                dt.Columns.Add("amt", typeof(Decimal));
                dt.Columns.Add("amt_hw", typeof(Decimal));
                dt.Columns.Add("amt_fw", typeof(Decimal));

                dt.Columns.Add("zzs_ts_amt", typeof(Decimal));
                dt.Columns.Add("zzs_ts_amt_hw", typeof(Decimal));
                dt.Columns.Add("zzs_ts_amt_fw", typeof(Decimal));
                dt.Columns.Add("xfs_ts_amt", typeof(Decimal));
                dt.Columns.Add("sbrq", typeof(DateTime));
                dt.Columns.Add("sbzt_dm", typeof(String));
                dt.Columns.Add("sbzt_mc", typeof(String));
                dt.Columns.Add("lzhj", typeof(String));
                dt.AcceptChanges();

                jsb = new JObject();
                jsb["sbid"] = sbid;
                JArray jparams = new JArray();
                jparams.Add(jsb);
                vrdata = new JObject();
                vrdata.Add("svc_10036", jparams);

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", vrdata.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10099";
                retval = submit.Submit();

                jresult = JObject.Parse(retval);
                if (jresult["retcode"].Value<string>() != "000")
                    throw new Exception(jresult["retmsg"].Value<string>());

                DataRow dr = dt.NewRow();
                // As in the other branch, only the first row of the first result is read.
                JToken head = jresult["data"]["svc_10036"][0]["rows"][0];
                dr["cpcode"] = this.Cpcode;
                dr["sb_ym"] = sb_ym;
                // The batch is stored as a zero-padded three-digit string, so "7" becomes "007"
                // and "12" becomes "012"; 1234 keeps all four digits. sb_pc must hold an integer
                // here, because int.Parse throws a FormatException on anything else. An empty
                // sb_pc, which the lookup above accepts, therefore fails at this line in this
                // branch.
                dr["sb_pc"] = int.Parse(sb_pc).ToString("000");
                dr["usd_amt"] = ConvertDecimal(head["sb_mts_hzb_tmsxse_usd"].Value<string>());
                dr["usd_amt_hw"] = ConvertDecimal(head["sb_mts_hzb_tmsxse_usd_hw"].Value<string>());
                dr["usd_amt_fw"] = ConvertDecimal(head["sb_mts_hzb_tmsxse_usd_fw"].Value<string>());

                dr["amt"] = this.ConvertDecimal(head["sb_mts_hzb_je_jh"].Value<string>());
                dr["amt_hw"] = ConvertDecimal(head["sb_mts_hzb_je_jh_hw"].Value<string>());
                dr["amt_fw"] = ConvertDecimal(head["sb_mts_hzb_je_jh_fw"].Value<string>());

                dr["zzs_ts_amt"] = ConvertDecimal(head["sb_mts_hzb_dqytse_zzs"].Value<string>());
                dr["zzs_ts_amt_hw"] = ConvertDecimal(head["sb_mts_hzb_dqytse_zzs_hw"].Value<string>());
                dr["zzs_ts_amt_fw"] = ConvertDecimal(head["sb_mts_hzb_dqytse_zzs_fw"].Value<string>());
                dr["xfs_ts_amt"] = ConvertDecimal(head["sb_mts_hzb_dqytse_xfs"].Value<string>());

                if (drs.Length > 0)
                {
                    dr["sbrq"] = drs[0]["sbrq"];
                    dr["sbzt_dm"] = drs[0]["sbzt_dm"];
                    dr["sbzt_mc"] = drs[0]["sbzt_mc"];
                    dr["lzhj"] = drs[0]["lzhj"];
                }

                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Works in two phases. It first pages through a list to collect each tsths_hm and its
        /// tk_date, then posts one detail request per tsths_hm and emits one row per detail entry.
        /// The cost grows with the list: 45 entries over 3 pages of 20 take 3 + 45 = 48 requests.
        /// </summary>
        public DataTable GetTsmxList(DateTime startDate, DateTime endDate)
        {
            // dtlist is a working table that lives only inside this method and carries numbers and
            // dates from the first phase to the second.
            DataTable dtlist = new DataTable();
            dtlist.Columns.Add("tsths_hm", typeof(String));
            dtlist.Columns.Add("tk_date", typeof(String));
            dtlist.Columns.Add("sz", typeof(String));
            dtlist.Columns.Add("se", typeof(String));
            dtlist.AcceptChanges();
            JObject jpage, jresult, vrdata;
            JArray vrows;
            string retval = "";
            // page starts at 1, and the do-while posts at least once, even when the service
            // reports a total of zero.
            int page = 1;
            int totalpage = 0;
            do
            {
                jpage = new JObject();
                jpage["pageno__"] = page.ToString();
                jpage["pagesize__"] = "20";
                jpage["sortname__"] = "";
                jpage["sortorder__"] = "asc";
                jpage["tsths_hm"] = "";
                // A startDate of exactly 1900-01-01 means no date range: both bounds are sent as
                // empty strings and endDate is ignored. Any other startDate sends both dates as
                // yyyy-MM-dd, and endDate is not checked against it.
                if (startDate.CompareTo(new DateTime(1900, 1, 1)) == 0)
                {
                    jpage["tkrqQ"] = "";
                    jpage["tkrqZ"] = "";
                }
                else
                {
                    jpage["tkrqQ"] = startDate.ToString("yyyy-MM-dd");
                    jpage["tkrqZ"] = endDate.ToString("yyyy-MM-dd");
                }
                vrdata = new JObject();
                JArray jparams = new JArray();
                jparams.Add(jpage);
                vrdata.Add("svc_10420", jparams);

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", vrdata.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10740";
                retval = submit.Submit();

                jresult = JObject.Parse(retval);
                if (jresult["retcode"].Value<string>() != "000")
                    throw new Exception(jresult["retmsg"].Value<string>());

                // total is compared with the page counter as a page count. With total 3, pages 1,
                // 2 and 3 are fetched, and the loop stops once page reaches 4. The value is
                // re-read on every page, so the latest response decides when the loop stops.
                totalpage = jresult["data"]["svc_10420"][0]["total"].Value<int>();

                vrows = (JArray)jresult["data"]["svc_10420"][0]["rows"];
                for (int i = 0; i < vrows.Count; i++)
                {
                    DataRow row = dtlist.NewRow();
                    row["tsths_hm"] = vrows[i]["gs_tsths_tsths_hm"].Value<string>();
                    row["sz"] = vrows[i]["gs_tsths_sz"].Value<string>();
                    row["tk_date"] = vrows[i]["gs_tsths_tk_date"].Value<string>();
                    row["tsths_hm"] = vrows[i]["gs_tsths_tsths_hm"].Value<string>();
                    dtlist.Rows.Add(row);
                }
                page++;
            } while (!(page > totalpage));

            //以下为具体数据
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(String));
            dt.Columns.Add("sb_ym", typeof(String));
            dt.Columns.Add("sb_pc", typeof(String));
            dt.Columns.Add("thscode", typeof(String));
            dt.Columns.Add("thsdate", typeof(DateTime));
            dt.Columns.Add("ytse", typeof(Decimal));
            dt.TableName = "tsmx";
            dt.AcceptChanges();
            // In the second phase the detail service is queried by number alone, with no paging
            // fields, so the rows of one response are all that is read for that number.
            foreach (DataRow row in dtlist.Rows)
            {
                jpage = new JObject();
                jpage["sortname__"] = "";
                jpage["sortorder__"] = "asc";
                jpage["tsths_hm"] = (string)row["tsths_hm"];
                vrdata = new JObject();
                JArray jparams = new JArray();
                jparams.Add(jpage);
                vrdata.Add("svc_10421", jparams);

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", vrdata.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10741";
                retval = submit.Submit();

                jresult = JObject.Parse(retval);
                if (jresult["retcode"].Value<string>() != "000")
                    throw new Exception(jresult["retmsg"].Value<string>());

                vrows = (JArray)jresult["data"]["svc_10421"][0]["rows"];
                for (int i = 0; i < vrows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = this.Cpcode;
                    // Period and batch come from each detail entry rather than from the caller, so
                    // one tsths_hm can yield rows for several periods and batches, all sharing
                    // thscode and thsdate.
                    dr["sb_ym"] = vrows[i]["gs_tsths_sbym"].Value<string>();
                    dr["sb_pc"] = vrows[i]["gs_tsths_sbpc"].Value<string>();
                    dr["thscode"] = row["tsths_hm"];
                    // tk_date is parsed by Convert.ToDateTime with the current culture, and a
                    // string it cannot read throws FormatException, which aborts the whole result.
                    // ytse is likewise parsed with the current culture, so the service's decimal
                    // separator must match it.
                    dr["thsdate"] = Convert.ToDateTime(row["tk_date"]);
                    dr["ytse"] = Convert.ToDecimal(vrows[i]["gs_tsths_sp_amt"].Value<string>());
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// Pages through a list 50 rows at a time and returns one row per entry, stamped with
        /// Cpcode. There are no follow-up requests, so 120 entries over 3 pages cost three posts.
        /// The loop rules match GetTsmxList: a 1900-01-01 startDate clears the kprqS and kprqE
        /// bounds, at least one page is always requested, and total is treated as the page count.
        /// </summary>
        public DataTable GetWtsZyfpList(DateTime startDate, DateTime endDate)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(String));
            dt.Columns.Add("fp_dm", typeof(String));
            dt.Columns.Add("inv_no", typeof(String));
            dt.Columns.Add("kprq", typeof(String));
            dt.Columns.Add("rz_flag", typeof(String));
            dt.Columns.Add("xf_flag", typeof(String));
            dt.TableName = "zyfp";
            dt.AcceptChanges();
            JObject jpage, jresult, vrdata;
            JArray vrows;
            string retval = "";
            int page = 1;
            int totalpage = 0;
            do
            {
                jpage = new JObject();
                jpage["pageno__"] = page.ToString();
                jpage["pagesize__"] = "50";
                jpage["sortname__"] = "";
                jpage["sortorder__"] = "asc";
                jpage["fpdm"] = "";
                jpage["fphm"] = "";
                if (startDate.CompareTo(new DateTime(1900, 1, 1)) == 0)
                {
                    jpage["kprqS"] = "";
                    jpage["kprqE"] = "";
                }
                else
                {
                    jpage["kprqS"] = startDate.ToString("yyyy-MM-dd");
                    jpage["kprqE"] = endDate.ToString("yyyy-MM-dd");
                }
                vrdata = new JObject();
                JArray jparams = new JArray();
                jparams.Add(jpage);
                vrdata.Add("svc_10414", jparams);

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", vrdata.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10728";
                retval = submit.Submit();

                jresult = JObject.Parse(retval);
                if (jresult["retcode"].Value<string>() != "000")
                    throw new Exception(jresult["retmsg"].Value<string>());

                totalpage = jresult["data"]["svc_10414"][0]["total"].Value<int>();
                vrows = (JArray)jresult["data"]["svc_10414"][0]["rows"];
                for (int i = 0; i < vrows.Count; i++)
                {
                    DataRow row = dt.NewRow();
                    row["cpcode"] = this.Cpcode;
                    row["fp_dm"] = vrows[i]["gs_ktsfp_fpdm"].Value<string>();
                    row["inv_no"] = vrows[i]["gs_ktsfp_fphm"].Value<string>();
                    row["kprq"] = vrows[i]["gs_ktsfp_kprq"].Value<string>();

                    // A flag becomes "1" only for an exact "Y". "N", a lower-case "y", an empty
                    // string, a JSON null or any other text all become the empty string. rz_flag
                    // is read from gs_ktsfp_rzbz and xf_flag from gs_ktsfp_jhbz.
                    if (vrows[i]["gs_ktsfp_rzbz"].Value<string>() == "Y")
                        row["rz_flag"] = "1";
                    else
                        row["rz_flag"] = "";

                    if (vrows[i]["gs_ktsfp_jhbz"].Value<string>() == "Y")
                        row["xf_flag"] = "1";
                    else
                        row["xf_flag"] = "";

                    dt.Rows.Add(row);
                }
                page++;
            } while (!(page > totalpage));
            return dt;
        }
    }
}
