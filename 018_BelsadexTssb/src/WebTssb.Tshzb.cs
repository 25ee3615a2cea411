/*
 * Builds one-row summary tables for a given sb_ym and sb_pc by posting JSON requests to remote
 * endpoints and copying selected reply fields into typed DataTable columns. GetTshzb is the entry
 * point: it finds the declaration id in the list from GetZssbSbList, or else through GetYtsSbid,
 * then queries one of two endpoints chosen by Qylx. GetTsspb supplies fallback amounts and a date,
 * using two chained requests where the sbid returned by the first is fed into the second. Both
 * methods reuse the shared submit object, clearing its Parameters before each request. Every reply
 * whose retcode is not "000" raises an exception carrying retmsg.
 */
using System;
using Belsadex.Service;
using System.Data;
using System.Text;
using JalteRel.API;
using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// Returns a table named "tshzb" that holds at most one row. When GetYtsSbList finds
        /// nothing, the table comes back empty with its schema intact, so callers must check
        /// Rows.Count before reading Rows[0].
        /// </summary>
        private DataTable GetTsspb(string sb_ym, string sb_pc)
        {
            DataTable result = new DataTable();
            result.Columns.Add("cpcode", typeof(string));
            result.Columns.Add("sb_ym", typeof(string));
            result.Columns.Add("sb_pc", typeof(string));
            result.Columns.Add("zzs_ts_amt", typeof(decimal));
            result.Columns.Add("xfs_ts_amt", typeof(decimal));
            result.Columns.Add("md_amt", typeof(decimal));
            result.Columns.Add("sbrq", typeof(DateTime));
            result.TableName = "tshzb";
            result.AcceptChanges();
            // Only the first listed row is used, even when the list holds several; its lcslid,
            // lc_id, sb_ym, sb_pc and firing feed the first request.
            DataTable dt = GetYtsSbList("", sb_ym, sb_pc);
            if (dt.Rows.Count > 0)
            {
                string str = "";
                string lcslid = "";
                string sb_id = "";
                string error = "";
                JObject jsonObj;
                JObject post = new JObject();
                // submit is shared instance state, so parameters left over from any earlier
                // request must be cleared before this body is added.
                submit.Parameters.Clear();
                DataRow row = dt.Rows[0];
                lcslid = (string)row["lcslid"];
                post["lcslid"] = (string)row["lcslid"];
                post["lc_id"] = (string)row["lc_id"];
                post["sb_ym"] = (string)row["sb_ym"];
                post["sb_pc"] = (string)row["sb_pc"];
                post["firing"] = (string)row["firing"];
                post["type"] = "1";
                // The whole JSON object goes in as a single parameter with an empty name, so it is
                // posted as the raw request body.
                submit.Parameters.Add(new Common.Parameter("", post.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The sign is produced by MakeSign from the same srv=178 pair that appears in the
                // query string, so the two must change together.
                submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=178&sign=" +
                                          MakeSign("srv=178");
                str = submit.Submit();
                jsonObj = JObject.Parse(str);
                if (jsonObj["retcode"].Value<string>() != "000")
                    throw new Exception(jsonObj["retmsg"].Value<string>());
                // The sbid returned here is the only link to the second request, which is why the
                // two calls must run in this order.
                sb_id = jsonObj["sbid"].Value<string>();
                submit.Parameters.Clear();
                // The body is built by hand with string.Format; the doubled braces are escapes
                // that produce literal JSON braces. It asks for svc_10352 by lcslid, svc_10355
                // with no filter, and svc_10019 by the sbid just obtained.
                submit.Parameters.Add(new Common.Parameter("",
                    string.Format("{{\"svc_10352\":[{{\"lcslid\":\"{0}\"}}],\"svc_10355\":[{{}}],\"svc_10019\":[{{\"id\":\"{1}\"}}]}}",
                        lcslid, sb_id)));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address +
                                          "core/fnService.srv?fn=10621&sign=" + MakeSign("fn=10621");
                str = submit.Submit();
                jsonObj = JObject.Parse(str);
                if (jsonObj["retcode"].Value<string>() != "000")
                    throw new Exception(jsonObj["retmsg"].Value<string>());
                DataRow resultRow = result.NewRow();
                resultRow["cpcode"] = Cpcode;
                resultRow["sb_ym"] = sb_ym;
                resultRow["sb_pc"] = sb_pc;
                // Only the first row of the first svc_10352 result is read. If any level of
                // data.svc_10352[0].rows[0] is missing, the chained indexing throws instead of
                // returning an empty table.
                JToken dic = jsonObj["data"]["svc_10352"][0]["rows"][0];
                // sbrq always comes from the sl date, whichever branch supplies the amounts below.
                resultRow["sbrq"] = Convert.ToDateTime(dic["sb_sh_mts_main_jgb_sl_date"].Value<string>());
                // A non-empty hz date selects the hz amounts; otherwise the sl amounts are used.
                if (dic["sb_sh_mts_main_jgb_hz_date"].Value<string>() != "")
                {
                    resultRow["zzs_ts_amt"] = ConvertDecimal(dic["sb_sh_mts_main_jgb_hz_zzs_amt"].Value<string>());
                    resultRow["xfs_ts_amt"] = ConvertDecimal(dic["sb_sh_mts_main_jgb_hz_xfs_amt"].Value<string>());
                    resultRow["md_amt"] = ConvertDecimal(dic["sb_sh_mts_main_jgb_hz_mde"].Value<string>());
                    // A converted hz_mde of 0 is replaced by sl_mdse. For example, hz_mde "0" with
                    // sl_mdse "150" stores 150 in md_amt, while hz_mde "80" keeps 80.
                    if (ConvertDecimal(dic["sb_sh_mts_main_jgb_hz_mde"].Value<string>()) == 0)
                        resultRow["md_amt"] = ConvertDecimal(dic["sb_sh_mts_main_jgb_sl_mdse"].Value<string>());
                }
                else
                {
                    resultRow["zzs_ts_amt"] = ConvertDecimal(dic["sb_sh_mts_main_jgb_sl_zzs_ts_amt"].Value<string>());
                    resultRow["xfs_ts_amt"] = ConvertDecimal(dic["sb_sh_mts_main_jgb_sl_xfs_ts_amt"].Value<string>());
                    resultRow["md_amt"] = ConvertDecimal(dic["sb_sh_mts_main_jgb_sl_mdse"].Value<string>());
                }

                result.Rows.Add(resultRow);
                return result;
            }
            else
                return result;
        }

        /// <summary>
        /// Returns one summary row for the period and batch, with a column layout that depends on
        /// Qylx. Status fields come from the declaration list when the batch appears there;
        /// otherwise they come from GetTsspb, which can only supply the date.
        /// </summary>
        public DataTable GetTshzb(string sb_ym, string sb_pc)
        {
            string str = "";
            string sb_id = "";
            DataTable dt_Sb = GetZssbSbList();
            DataTable dt_Tsspb = null;
            DataRow[] rows;
            // An empty sb_pc means a whole-period lookup under code A0305001 that matches a batch
            // stored as either '1' or '01'. Any other sb_pc is normalised by ConvertSbPc and
            // matched under code A0301001.
            if (sb_pc == "")
                rows = dt_Sb.Select("sbywb_dm='A0305001' and sb_ym='" + sb_ym + "' and (sb_pc='1' or sb_pc='01')");
            else
                rows = dt_Sb.Select("sbywb_dm='A0301001' and sb_ym='" + sb_ym + "' and sb_pc='" +
                                    ConvertSbPc(sb_pc) + "'");
            if (rows.Length > 0)
            {
                // When several list rows match the filter, the first one decides both the id and
                // the status fields copied later.
                sb_id = (string)rows[0]["id"];
            }
            else
            {
                // Fallback path: there is no list match, so the id comes from GetYtsSbid, and an
                // empty id aborts with the error message. GetTsspb is called here at once so that
                // its date can fill sbrq later.
                sb_id = GetYtsSbid("", sb_ym, sb_pc);
                if (sb_id == "")
                    throw new Exception("未找到该批次的申报数据！");
                dt_Tsspb = GetTsspb(sb_ym, sb_pc);
            }

            DataTable result = new DataTable();
            result.TableName = "tshzb";
            // The two branches produce different schemas, request different services and apply
            // different zero-amount fallbacks, so consumers must know which layout to expect.
            if (Qylx == QylxEnum.外贸)
            {
                result.Columns.Add("cpcode", typeof(string));
                result.Columns.Add("sb_ym", typeof(string));
                result.Columns.Add("rmb_amt", typeof(decimal));
                result.Columns.Add("rmb_amt_hw", typeof(decimal));
                result.Columns.Add("rmb_amt_lw", typeof(decimal));
                result.Columns.Add("usd_amt", typeof(decimal));
                result.Columns.Add("usd_amt_hw", typeof(decimal));
                result.Columns.Add("usd_amt_lw", typeof(decimal));
                result.Columns.Add("mdtse", typeof(decimal));
                result.Columns.Add("mdtse_hw", typeof(decimal));
                result.Columns.Add("mdtse_lw", typeof(decimal));
                result.Columns.Add("sqjzmdtse", typeof(decimal));
                result.Columns.Add("jljghxytzmdtse", typeof(decimal));
                result.Columns.Add("mdtse_hj", typeof(decimal));
                result.Columns.Add("jzxqmdtse", typeof(decimal));
                result.Columns.Add("qmldse", typeof(decimal));
                result.Columns.Add("mdse", typeof(decimal));
                result.Columns.Add("ytse", typeof(decimal));
                result.Columns.Add("sbrq", typeof(DateTime)); // 申报日期
                result.Columns.Add("sbzt_dm", typeof(string)); // 申报状态代码
                result.Columns.Add("sbzt_mc", typeof(string)); // 申报状态名称
                result.Columns.Add("lzhj", typeof(string)); // 票证文件获取状态，单位申报必现	票证文件获取状态 0：票证文件未获取;1:票证文件已获取 ;2:条目

                result.AcceptChanges();
                JObject post = new JObject();
                post["sbid"] = sb_id;
                JObject postArray = new JObject();
                // Two services share one request: svc_10145 with the sbid alone, and svc_10018
                // with the sbid plus sbbdm "mdts_hzb". Only the svc_10145 reply is read below.
                postArray.Add("svc_10145", new JArray(post));
                post = new JObject();
                post["sbid"] = sb_id;
                post["sbbdm"] = "mdts_hzb";
                postArray.Add("svc_10018", new JArray(post));
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", postArray.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address +
                                          "core/fnService.srv?fn=10447&sign=" + MakeSign("fn=10447");
                str = submit.Submit();
                JObject jsonObj = JObject.Parse(str);
                if (jsonObj["retcode"].Value<string>() != "000")
                    throw new Exception(jsonObj["retmsg"].Value<string>());
                DataRow row = result.NewRow();
                JToken dic = jsonObj["data"]["svc_10145"][0]["rows"][0];
                row["cpcode"] = Cpcode;
                row["sb_ym"] = sb_ym;
                row["rmb_amt"] = ConvertDecimal(dic["sb_mdts_hzb_mdtxse"].Value<string>());
                row["rmb_amt_hw"] = ConvertDecimal(dic["sb_mdts_hzb_mdtxse_hw"].Value<string>());
                row["rmb_amt_lw"] = ConvertDecimal(dic["sb_mdts_hzb_mdtxse_lw"].Value<string>());
                row["usd_amt"] = ConvertDecimal(dic["sb_mdts_hzb_mdtxse_usd"].Value<string>());
                row["usd_amt_hw"] = ConvertDecimal(dic["sb_mdts_hzb_mdtxse_hw_usd"].Value<string>());
                row["usd_amt_lw"] = ConvertDecimal(dic["sb_mdts_hzb_mdtxse_lw_usd"].Value<string>());
                row["mdtse"] = ConvertDecimal(dic["sb_mdts_hzb_mdtse"].Value<string>());
                row["mdtse_hw"] = ConvertDecimal(dic["sb_mdts_hzb_mdtse_hw"].Value<string>());
                row["mdtse_lw"] = ConvertDecimal(dic["sb_mdts_hzb_mdtse_lw"].Value<string>());
                row["sqjzmdtse"] = ConvertDecimal(dic["sb_mdts_hzb_mdtdje_sq"].Value<string>());
                row["jljghxytzmdtse"] = ConvertDecimal(dic["sb_mdts_hzb_tzmdtse"].Value<string>());
                row["mdtse_hj"] = ConvertDecimal(dic["sb_mdts_hzb_mdtse_tsl"].Value<string>());
                row["jzxqmdtse"] = ConvertDecimal(dic["sb_mdts_hzb_mdtdje_xq"].Value<string>());
                row["qmldse"] = ConvertDecimal(dic["sb_mdts_hzb_qmldse_zzs"].Value<string>());
                row["mdse"] = ConvertDecimal(dic["sb_mdts_hzb_dqmdse"].Value<string>());
                row["ytse"] = ConvertDecimal(dic["sb_mdts_hzb_dqytse"].Value<string>());
                // Only a list match can supply sbzt_dm, sbzt_mc and lzhj. On the fallback path
                // these three stay DBNull and only sbrq is set.
                if (rows.Length > 0)
                {
                    row["sbrq"] = rows[0]["sbrq"];
                    row["sbzt_dm"] = rows[0]["sbzt_dm"];
                    row["sbzt_mc"] = rows[0]["sbzt_mc"];
                    row["lzhj"] = rows[0]["lzhj"];
                }
                else
                {
                    if (dt_Tsspb != null && dt_Tsspb.Rows.Count > 0)
                        row["sbrq"] = dt_Tsspb.Rows[0]["sbrq"];
                }

                // When both mdse and ytse convert to zero, GetTsspb data replaces them: md_amt
                // becomes mdse and zzs_ts_amt becomes ytse, while xfs_ts_amt is not used in this
                // layout.
                if (Convert.ToDecimal(row["mdse"]) == 0 && Convert.ToDecimal(row["ytse"]) == 0)
                {
                    // dt_Tsspb is still null only on the list-match path, so GetTsspb runs at most
                    // once per call. It is fetched here only when GetYtsSbid finds an id.
                    if (dt_Tsspb == null && GetYtsSbid("", sb_ym, sb_pc) != "")
                        dt_Tsspb = GetTsspb(sb_ym, sb_pc);
                    if (dt_Tsspb != null && dt_Tsspb.Rows.Count > 0)
                    {
                        row["mdse"] = dt_Tsspb.Rows[0]["md_amt"];
                        row["ytse"] = dt_Tsspb.Rows[0]["zzs_ts_amt"];
                    }
                }

                result.Rows.Add(row);
            }
            else
            {
                result.Columns.Add("cpcode", typeof(string));
                result.Columns.Add("sb_ym", typeof(string));
                result.Columns.Add("sb_pc", typeof(string));
                result.Columns.Add("usd_amt", typeof(decimal));
                result.Columns.Add("usd_amt_hw", typeof(decimal));
                result.Columns.Add("usd_amt_fw", typeof(decimal));
                result.Columns.Add("amt", typeof(decimal));
                result.Columns.Add("amt_hw", typeof(decimal));
                result.Columns.Add("amt_fw", typeof(decimal));
                result.Columns.Add("zzs_ts_amt", typeof(decimal));
                result.Columns.Add("zzs_ts_amt_hw", typeof(decimal));
                result.Columns.Add("zzs_ts_amt_fw", typeof(decimal));
                result.Columns.Add("xfs_ts_amt", typeof(decimal));
                result.Columns.Add("sbrq", typeof(DateTime)); // 申报日期
                result.Columns.Add("sbzt_dm", typeof(string)); // 申报状态代码
                result.Columns.Add("sbzt_mc", typeof(string)); // 申报状态名称
                result.Columns.Add("lzhj", typeof(string)); // 票证文件获取状态，单位申报必现	票证文件获取状态 0：票证文件未获取;1:票证文件已获取 ;2:条目
                result.AcceptChanges();
                JObject post = new JObject();
                post["sbid"] = sb_id;
                JObject postArray = new JObject();
                // This layout requests a single service, svc_10036, keyed by the sbid, through
                // fn=10099.
                postArray.Add("svc_10036", new JArray(post));
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", postArray.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address +
                                          "core/fnService.srv?fn=10099&sign=" + MakeSign("fn=10099");
                str = submit.Submit();
                JObject jsonObj = JObject.Parse(str);
                if (jsonObj["retcode"].Value<string>() != "000")
                    throw new Exception(jsonObj["retmsg"].Value<string>());
                DataRow row = result.NewRow();
                JToken dic = jsonObj["data"]["svc_10036"][0]["rows"][0];
                row["cpcode"] = Cpcode;
                row["sb_ym"] = sb_ym;
                // The batch is stored as a zero-padded three-digit string, so "7" becomes "007"
                // and "12" becomes "012". int.Parse throws on any sb_pc that is not numeric,
                // including the empty string.
                row["sb_pc"] = int.Parse(sb_pc).ToString("000");
                row["usd_amt"] = ConvertDecimal(dic["sb_mts_hzb_tmsxse_usd"].Value<string>());
                row["usd_amt_hw"] = ConvertDecimal(dic["sb_mts_hzb_tmsxse_usd_hw"].Value<string>());
                row["usd_amt_fw"] = ConvertDecimal(dic["sb_mts_hzb_tmsxse_usd_fw"].Value<string>());
                row["amt"] = ConvertDecimal(dic["sb_mts_hzb_je_jh"].Value<string>());
                row["amt_hw"] = ConvertDecimal(dic["sb_mts_hzb_je_jh_hw"].Value<string>());
                row["amt_fw"] = ConvertDecimal(dic["sb_mts_hzb_je_jh_fw"].Value<string>());
                row["zzs_ts_amt"] = ConvertDecimal(dic["sb_mts_hzb_dqytse_zzs"].Value<string>());
                row["zzs_ts_amt_hw"] = ConvertDecimal(dic["sb_mts_hzb_dqytse_zzs_hw"].Value<string>());
                row["zzs_ts_amt_fw"] = ConvertDecimal(dic["sb_mts_hzb_dqytse_zzs_fw"].Value<string>());
                row["xfs_ts_amt"] = ConvertDecimal(dic["sb_mts_hzb_dqytse_xfs"].Value<string>());
                if (rows.Length > 0)
                {
                    row["sbrq"] = rows[0]["sbrq"];
                    row["sbzt_dm"] = rows[0]["sbzt_dm"];
                    row["sbzt_mc"] = rows[0]["sbzt_mc"];
                    row["lzhj"] = rows[0]["lzhj"];
                }
                else
                {
                    if (dt_Tsspb != null && dt_Tsspb.Rows.Count > 0)
                        row["sbrq"] = dt_Tsspb.Rows[0]["sbrq"];
                }

                // The fallback runs only when both converted amounts are zero. It overwrites
                // zzs_ts_amt and xfs_ts_amt but leaves the _hw and _fw splits as the reply gave
                // them.
                if (Convert.ToDecimal(row["zzs_ts_amt"]) == 0 && Convert.ToDecimal(row["xfs_ts_amt"]) == 0)
                {
                    if (dt_Tsspb == null)
                    {
                        // Reassigning sb_id at this point is harmless, because the main request
                        // has already been sent; the value only gates the GetTsspb call.
                        sb_id = GetYtsSbid("", sb_ym, sb_pc);
                        if (sb_id != "")
                            dt_Tsspb = GetTsspb(sb_ym, sb_pc);
                    }

                    if (dt_Tsspb != null && dt_Tsspb.Rows.Count > 0)
                    {
                        row["zzs_ts_amt"] = dt_Tsspb.Rows[0]["zzs_ts_amt"];
                        row["xfs_ts_amt"] = dt_Tsspb.Rows[0]["xfs_ts_amt"];
                    }
                }

                result.Rows.Add(row);
            }

            // Both layouts return exactly one row, because every failed request or lookup throws
            // before this point.
            return result;
        }
    }
}
