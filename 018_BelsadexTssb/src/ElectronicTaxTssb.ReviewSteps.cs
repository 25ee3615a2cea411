/*
 * Queries an export tax refund web service for review steps, refund amounts and customs
 * declarations, and cancels a filing, turning each JSON reply into a DataTable or an exception.
 * Every method builds a JObject body and sets up the shared submit object: content type, method,
 * encoding, a cleared parameter list holding one unnamed JSON parameter, and a URL. It then posts,
 * parses the reply and passes it to CheckResultError before reading Response.Data.Result. GetTsmx
 * builds on GetZssbStep instead of calling the service itself. GetBgdList repeats the request page
 * by page until it has as many rows as the reported total.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Belsadex.Common;
using Belsadex.Service;
using System.Drawing.Imaging;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxTssb
    {
        /// <summary>
        /// 获取退税审核分流流程步骤列表
        /// </summary>
        /// <param name="lcslid"></param>
        /// <param name="swsxDm"></param>
        /// <param name="sxblztDm"></param>
        /// <param name="dcpglcslids"></param>
        /// <returns></returns>
        public DataTable GetZssbDcpgStep(string lcslid, string swsxDm, string sxblztDm, JArray dcpglcslids)
        {
            // Both step methods build this same schema, so callers can treat their tables alike.
            // In this method sb_ym and sb_pc stay DBNull because they are not passed in, and
            // lcslidArr and dcpglcslids are never filled.
            DataTable dt = new DataTable();
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("lchjDm", typeof(string));
            dt.Columns.Add("lchjmc", typeof(string));
            dt.Columns.Add("blrq", typeof(string));
            dt.Columns.Add("jsrDm", typeof(string));
            dt.Columns.Add("jsrmc", typeof(string));
            dt.Columns.Add("lcslid", typeof(string));

            dt.Columns.Add("zzs_ts_amt", typeof(decimal));
            dt.Columns.Add("xfs_ts_amt", typeof(decimal));
            dt.Columns.Add("zk_zzs_ts_amt", typeof(decimal));
            dt.Columns.Add("zk_xfs_ts_amt", typeof(decimal));
            dt.Columns.Add("mdse", typeof(decimal));

            dt.Columns.Add("lcslidArr", typeof(string));
            dt.Columns.Add("dcpglcslids", typeof(string));
            dt.TableName = "step";
            // AcceptChanges on a table that still has no rows fixes the schema as the baseline;
            // rows added later remain in the Added state.
            dt.AcceptChanges();

            JObject joResult, joPar;
            string strResult = "";

            joPar = new JObject();
            joPar["LcslId"] = lcslid;
            joPar["SwsxDm"] = swsxDm;
            joPar["SxblztDm"] = sxblztDm;
            // dcpglcslids goes into the body as a JSON array, not text. The "03" rows of
            // GetZssbStep hold such an array as compact JSON text, so that text has to be parsed
            // back into a JArray before it is passed here.
            joPar["Dcpglcslids"] = dcpglcslids;

            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // submit is shared by every method, so its parameters are cleared before the single
            // body parameter is added; otherwise an earlier request's body would be sent as well.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", joPar.ToString(Formatting.None)));
            // Every service call goes to port 8443 on Address, and a trailing slash is removed
            // first so the port joins the host directly. The appended timestamp makes each URL unique.
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/sssxjdcx/common/v1/sxbljdDcpgStep?_=" + GetTimestamp();
            strResult = submit.Submit();

            joResult = JObject.Parse(strResult);
            // CheckResultError runs before any indexing into Response.Data.Result, and the cast
            // below expects Result to be a JSON array of step objects.
            CheckResultError("获取退税审核分流流程列表", joResult);

            JArray jaResultData = (JArray)joResult["Response"]["Data"]["Result"];
            for (int i = 0; i < jaResultData.Count; i++)// :Save converted item data
            {
                DataRow dr = dt.NewRow();
                dr["lchjDm"] = jaResultData[i]["lchjDm"].Value<string>();
                dr["lchjmc"] = jaResultData[i]["lchjmc"].Value<string>();
                // blrq can be JSON null for a step that has not been handled yet; the column is
                // then left DBNull instead of being given a null string.
                if (jaResultData[i]["blrq"].Type != JTokenType.Null)
                    dr["blrq"] = jaResultData[i]["blrq"].Value<string>();
                dr["jsrDm"] = jaResultData[i]["jsrDm"].Value<string>();
                dr["jsrmc"] = jaResultData[i]["jsrmc"].Value<string>();
                dr["lcslid"] = jaResultData[i]["lcslid"].Value<string>();
                // Only step codes "08" and "10" carry amounts, read from different field sets;
                // "07", "09" and any other code leave all five decimal columns DBNull. Amounts
                // arrive as strings and Convert.ToDecimal parses them with the current culture,
                // e.g. "1500.25" becomes 1500.25m, while a JSON null amount gives 0.
                switch (jaResultData[i]["lchjDm"].Value<string>())
                {
                    case "09":
                        break;
                    case "07":
                        break;
                    case "08":
                        dr["zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["fszzstse"].Value<string>());
                        dr["xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["fsxfstse"].Value<string>());
                        dr["zk_zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["fsbyblzzstse"].Value<string>());
                        dr["zk_xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["fsbyblxfstse"].Value<string>());
                        dr["mdse"] = Convert.ToDecimal(jaResultData[i]["fsmdse"].Value<string>());
                        break;
                    case "10":
                        dr["zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["sehzzzstse"].Value<string>());
                        dr["xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["sehzxfstse"].Value<string>());
                        dr["zk_zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["zkzzstse"].Value<string>());
                        dr["zk_xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["zkxfstse"].Value<string>());
                        dr["mdse"] = Convert.ToDecimal(jaResultData[i]["sehzmdse"].Value<string>());
                        break;
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// 获取退税审核流程步骤列表
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <param name="lcslid"></param>
        /// <param name="swsxDm"></param>
        /// <param name="sxblztDm"></param>
        /// <returns></returns>
        public DataTable GetZssbStep(string sb_ym, string sb_pc, string lcslid, string swsxDm, string sxblztDm)
        {
            // Same schema as GetZssbDcpgStep. Here sb_ym and sb_pc are copied from the arguments
            // onto every row, because the request itself sends only LcslId, SwsxDm and SxblztDm.
            DataTable dt = new DataTable();
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("lchjDm", typeof(string));
            dt.Columns.Add("lchjmc", typeof(string));
            dt.Columns.Add("blrq", typeof(string));
            dt.Columns.Add("jsrDm", typeof(string));
            dt.Columns.Add("jsrmc", typeof(string));
            dt.Columns.Add("lcslid", typeof(string));

            dt.Columns.Add("zzs_ts_amt", typeof(decimal));
            dt.Columns.Add("xfs_ts_amt", typeof(decimal));
            dt.Columns.Add("zk_zzs_ts_amt", typeof(decimal));
            dt.Columns.Add("zk_xfs_ts_amt", typeof(decimal));
            dt.Columns.Add("mdse", typeof(decimal));

            dt.Columns.Add("lcslidArr", typeof(string));
            dt.Columns.Add("dcpglcslids", typeof(string));
            dt.TableName = "step";
            dt.AcceptChanges();

            JObject joResult, joPar;
            string strResult = "";

            joPar = new JObject();
            joPar["LcslId"] = lcslid;
            joPar["SwsxDm"] = swsxDm;
            joPar["SxblztDm"] = sxblztDm;

            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", joPar.ToString(Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/sssxjdcx/common/v1/sxbljdStep?_=" + GetTimestamp();
            strResult = submit.Submit();

            joResult = JObject.Parse(strResult);
            CheckResultError("获取退税审核流程列表", joResult);

            JArray jaResultData = (JArray)joResult["Response"]["Data"]["Result"];
            for (int i = 0; i < jaResultData.Count; i++)// :Save converted item data
            {
                DataRow dr = dt.NewRow();
                // Every row gets the same sb_ym and sb_pc, which lets GetTsmx and other callers
                // tie steps back to a filing period and batch without another lookup.
                dr["sb_ym"] = sb_ym;
                dr["sb_pc"] = sb_pc;
                dr["lchjDm"] = jaResultData[i]["lchjDm"].Value<string>();
                dr["lchjmc"] = jaResultData[i]["lchjmc"].Value<string>();
                if (jaResultData[i]["blrq"].Type != JTokenType.Null)
                    dr["blrq"] = jaResultData[i]["blrq"].Value<string>();
                dr["jsrDm"] = jaResultData[i]["jsrDm"].Value<string>();
                dr["jsrmc"] = jaResultData[i]["jsrmc"].Value<string>();
                dr["lcslid"] = jaResultData[i]["lcslid"].Value<string>();
                // "01" reads the sl-prefixed fields and sets both zk amounts to an explicit 0.
                // "03" has no amounts but keeps lcslidArr and the dcpglcslids array. "04" and "06"
                // read the same fields that "08" and "10" read in GetZssbDcpgStep. "02", "05",
                // "07" and unknown codes leave every amount DBNull.
                switch (jaResultData[i]["lchjDm"].Value<string>())
                {
                    case "01":
                        dr["zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["slzzstse"].Value<string>());
                        dr["xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["slxfstse"].Value<string>());
                        dr["zk_zzs_ts_amt"] = 0;
                        dr["zk_xfs_ts_amt"] = 0;
                        dr["mdse"] = Convert.ToDecimal(jaResultData[i]["slmdse"].Value<string>());
                        break;
                    case "02":
                        break;
                    case "05":
                        break;
                    case "07":
                        break;
                    case "03":
                        dr["lcslidArr"] = jaResultData[i]["lcslidArr"].Value<string>();
                        // The array is stored as compact JSON text because the column is a string;
                        // JArray.Parse turns it back into the form GetZssbDcpgStep takes.
                        dr["dcpglcslids"] = (jaResultData[i]["dcpglcslids"] as JArray).ToString(Formatting.None);
                        break;
                    case "04":
                        dr["zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["fszzstse"].Value<string>());
                        dr["xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["fsxfstse"].Value<string>());
                        dr["zk_zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["fsbyblzzstse"].Value<string>());
                        dr["zk_xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["fsbyblxfstse"].Value<string>());
                        dr["mdse"] = Convert.ToDecimal(jaResultData[i]["fsmdse"].Value<string>());
                        break;
                    case "06":
                        dr["zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["sehzzzstse"].Value<string>());
                        dr["xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["sehzxfstse"].Value<string>());
                        dr["zk_zzs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["zkzzstse"].Value<string>());
                        dr["zk_xfs_ts_amt"] = Convert.ToDecimal(jaResultData[i]["zkxfstse"].Value<string>());
                        dr["mdse"] = Convert.ToDecimal(jaResultData[i]["sehzmdse"].Value<string>());
                        break;
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// 获取退税明细
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <param name="lcslid"></param>
        /// <param name="swsxDm"></param>
        /// <param name="sxblztDm"></param>
        /// <returns></returns>
        public DataTable GetTsmx(string sb_ym, string sb_pc, string lcslid, string swsxDm, string sxblztDm)
        {
            // Refund detail rows are derived from the step list rather than fetched by their own
            // request; thscode is always an empty string.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("thscode", typeof(string));
            dt.Columns.Add("thsdate", typeof(DateTime));
            dt.Columns.Add("ytse", typeof(decimal));
            dt.TableName = "tsmx";
            dt.AcceptChanges();

            // The step query runs with the same five arguments, so sb_ym and sb_pc on the step
            // rows match those written into the detail rows.
            DataTable dtStep = GetZssbStep(sb_ym, sb_pc, lcslid, swsxDm, sxblztDm);
            foreach (DataRow item in dtStep.Rows)
            {
                // Only steps whose lchjmc equals "税额核准" are used. Each one can add up to two rows,
                // one for zzs_ts_amt and one for xfs_ts_amt, and each row is added only when its
                // amount is above zero. For example, 800 and 0 yield a single row with ytse 800.
                if ((string)item["lchjmc"] == "税额核准")
                {
                    if (Convert.ToDecimal(item["zzs_ts_amt"]) > 0)
                    {
                        DataRow newRow = dt.NewRow();
                        newRow["cpcode"] = this.cpcode;
                        newRow["sb_ym"] = sb_ym;
                        newRow["sb_pc"] = sb_pc;
                        newRow["thscode"] = "";
                        // blrq is parsed by Convert.ToDateTime with the current culture, and .Date
                        // drops the time of day, so thsdate keeps only the calendar day.
                        newRow["thsdate"] = Convert.ToDateTime(item["blrq"]).Date;
                        newRow["ytse"] = Convert.ToDecimal(item["zzs_ts_amt"]);
                        dt.Rows.Add(newRow);
                    }
                    if (Convert.ToDecimal(item["xfs_ts_amt"]) > 0)
                    {
                        DataRow newRow = dt.NewRow();
                        newRow["cpcode"] = this.cpcode;
                        newRow["sb_ym"] = sb_ym;
                        newRow["sb_pc"] = sb_pc;
                        newRow["thscode"] = "";
                        newRow["thsdate"] = Convert.ToDateTime(item["blrq"]).Date;
                        newRow["ytse"] = Convert.ToDecimal(item["xfs_ts_amt"]);
                        dt.Rows.Add(newRow);
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// 撤销退税申报申请
        /// </summary>
        /// <param name="sqxh"></param>
        /// <param name="swsxDm"></param>
        /// <param name="lcslid"></param>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <param name="sqrq"></param>
        public void CancelTssb(string sqxh, string swsxDm, string lcslid, string sb_ym, string sb_pc, DateTime sqrq)
        {
            // Cancelling takes two calls in order: preValidateReventData checks the data, and
            // reventData is sent only when that check reports the expected state.
            JObject joResult, joPar;
            string strResult = "";

            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            joPar = new JObject();
            // Sqrq is sent as yyyy-MM-dd, Ssq carries sb_ym and Sbpc carries sb_pc; the revert
            // request below sends these same six fields.
            joPar["Sqrq"] = sqrq.ToString("yyyy-MM-dd");
            joPar["Sbpc"] = sb_pc;
            joPar["Ssq"] = sb_ym;
            joPar["SwsxDm"] = swsxDm;
            joPar["Sqxh"] = sqxh;
            joPar["Lcslid"] = lcslid;
            submit.Parameters.Add(new Parameter("", joPar.ToString(Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/sssxjdcx/common/v1/preValidateReventData?_=" + GetTimestamp();
            strResult = submit.Submit();

            joResult = JObject.Parse(strResult);
            CheckResultError("申报数据撤销校验", joResult);
            // The revert goes ahead only when Result is present, existZbJgbData is true and
            // existZbGcbData is false. Every other outcome, a null Result included, reaches the
            // throw below, so the caller gets an exception instead of a silent no-op.
            if (joResult["Response"]["Data"]["Result"] != null && joResult["Response"]["Data"]["Result"]["existZbJgbData"].Value<bool>() && !joResult["Response"]["Data"]["Result"]["existZbGcbData"].Value<bool>())
            {
                // The earlier validation body is still in submit's parameter list, so it is
                // cleared before the revert body is added.
                submit.Parameters.Clear();
                submit.ContentType = "application/json";
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                joPar = new JObject();
                joPar["Sqrq"] = sqrq.ToString("yyyy-MM-dd");
                joPar["Sbpc"] = sb_pc;
                joPar["Ssq"] = sb_ym;
                joPar["SwsxDm"] = swsxDm;
                joPar["Sqxh"] = sqxh;
                joPar["Lcslid"] = lcslid;
                submit.Parameters.Add(new Parameter("", joPar.ToString(Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/sssxjdcx/common/v1/reventData?_=" + GetTimestamp();
                strResult = submit.Submit();

                joResult = JObject.Parse(strResult);
                // Success of the revert is judged only by CheckResultError; no fields of its
                // Result are read.
                CheckResultError("申报数据撤销", joResult);
            }
            else
            {
                throw new Exception("待撤销申报数据未找到或已撤销！");
            }
        }

        /// <summary>
        /// 获取报关单列表
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="tssbzt"></param>
        /// <returns></returns>
        public DataTable GetBgdList(DateTime startDate, DateTime endDate, string tssbzt)
        {
            // Any tssbzt other than the two accepted literals, null included, is replaced by an
            // empty string before it is sent as Tssbzt.
            if (tssbzt != "已申报" && tssbzt != "未申报") tssbzt = "";

            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("bgd_no", typeof(string));
            dt.Columns.Add("tdcode", typeof(string));
            dt.Columns.Add("lj_date", typeof(DateTime));
            dt.Columns.Add("cmcode", typeof(string));
            dt.Columns.Add("rmb_amt", typeof(decimal));
            dt.Columns.Add("usd_amt", typeof(decimal));
            dt.Columns.Add("tssbzt", typeof(string));
            dt.Columns.Add("dlzmzt", typeof(string));
            dt.Columns.Add("tysbzt", typeof(string));
            dt.TableName = "history_hg";
            dt.AcceptChanges();

            JObject joParam, joResult;
            JArray jaData;
            string strResult = "";
            // i is the 1-based page number sent as PageIndex. nTotal is taken again from each
            // page's reply and is what the loop condition compares against.
            int i = 1, nTotal = 0;
            do
            {
                joParam = new JObject();
                joParam["Ckbgdh"] = "";
                // The date range is sent twice: once as the two-element Ckrq1 array and once as
                // the separate Ckrqq and Ckrqz strings, all formatted yyyy-MM-dd.
                joParam["Ckrq1"] = new JArray { startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd") };
                joParam["Tssbzt"] = tssbzt;
                // cpinfo is parsed again for every page and must be JSON that contains cktsqylxDm.
                joParam["QylxDm"] = JObject.Parse(this.cpinfo)["cktsqylxDm"].Value<string>();
                joParam["PageIndex"] = i;
                // Page size is fixed at 50. With a total of 120, pages 1, 2 and 3 return 50, 50
                // and 20 records; after page 3 the table has 120 rows, which equals nTotal, and
                // the loop stops.
                joParam["PageSize"] = 50;
                joParam["Ckrqq"] = startDate.ToString("yyyy-MM-dd");
                joParam["Ckrqz"] = endDate.ToString("yyyy-MM-dd");
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ContentType = "application/json";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", joParam.ToString(Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/qtxxcx/v1/queryHgBgd201Page?_=" + GetTimestamp();
                strResult = submit.Submit();

                joResult = JObject.Parse(strResult);
                CheckResultError("获取报关单数据", joResult);

                nTotal = joResult["Response"]["Data"]["Result"]["total"].Value<int>();
                jaData = (JArray)joResult["Response"]["Data"]["Result"]["records"];
                // An empty page ends the loop even if fewer rows than total have arrived, so
                // paging cannot go on forever when the service reports more records than it
                // returns.
                if (jaData.Count == 0)
                {
                    break;
                }

                for (int j = 0; j < jaData.Count; j++)// :Save converted item data
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = this.cpcode;
                    dr["bgd_no"] = jaData[j]["ckbgdh"].Value<string>();
                    dr["tdcode"] = jaData[j]["jgfsDm"].Value<string>();
                    // ckrq1 is parsed with Convert.ToDateTime and the rmblaj and mylaj amounts
                    // with Convert.ToDecimal, both using the current culture.
                    dr["lj_date"] = Convert.ToDateTime(jaData[j]["ckrq1"].Value<string>());
                    dr["cmcode"] = jaData[j]["ckspDm"].Value<string>();
                    dr["rmb_amt"] = Convert.ToDecimal(jaData[j]["rmblaj"].Value<string>());
                    dr["usd_amt"] = Convert.ToDecimal(jaData[j]["mylaj"].Value<string>());
                    dr["tssbzt"] = jaData[j]["tssbzt"].Value<string>();
                    dr["dlzmzt"] = jaData[j]["dlzmzt"].Value<string>();
                    dr["tysbzt"] = jaData[j]["tysbzt"].Value<string>();
                    dt.Rows.Add(dr);
                }
                // The page number goes up only after a non-empty page has been stored, so the next
                // request asks for the page that follows.
                i += 1;
            } while (dt.Rows.Count < nTotal);

            return dt;
        }
    }
}
