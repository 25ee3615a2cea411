/*
 * Wraps a remote HTTP JSON service for company registration data, plan rows, and offline package
 * uploads and submissions, all sent through the shared submit object. Each method follows one
 * pattern: clear submit.Parameters, add a single unnamed parameter holding a JSON body, set POST
 * and UTF-8, point ActionPageString at Address plus a path, call Submit, parse the reply, and
 * throw an Exception carrying retmsg whenever retcode is not "000". Some URLs also carry a sign
 * query value built by MakeSign from the fn or srv part. Because every call rewrites the same
 * submit instance, overlapping calls on one WebTssb would overwrite each other's settings. The
 * readers copy each element of data.<service key>[0].rows into a new DataTable row.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Belsadex.Common;
using Belsadex.Service;
using JalteRel.Excel2003.ExcelReport;

namespace Belsadex.Tssb
{
    /// <summary>
    /// openapi接口操作类
    /// </summary>
    public partial class WebTssb
    {
        /// <summary>
        /// 获取企业备案信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCpinfo()
        {
            JObject data = new JObject();
            string strReceive = "";
            JObject jparam = new JObject();
            // The one request asks for two result sets at once, svc_10307 and svc_10332, each with
            // an empty filter object; this method reads only svc_10307.
            jparam.Add("svc_10307", new JArray(new JObject()));
            jparam.Add("svc_10332", new JArray(new JObject()));
            // Parameters is shared with every other method, so it is cleared first; otherwise the
            // body of the previous call would be sent again.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jparam.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // The string passed to MakeSign must match the fn value in the URL, here "fn=10535".
            submit.ActionPageString = Address + "core/fnService.srv?fn=10535&sign=" + MakeSign("fn=10535");
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            // Any retcode other than "000" becomes an Exception whose message is the server's
            // retmsg, so callers see a failure before any table is built.
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }

            DataTable dt_cp = new DataTable();
            dt_cp.Columns.Add("code", typeof(string));
            dt_cp.Columns.Add("name", typeof(string));
            dt_cp.Columns.Add("nsrdj_no", typeof(string));
            dt_cp.Columns.Add("qylx", typeof(string));
            dt_cp.Columns.Add("fullname", typeof(string));
            dt_cp.Columns.Add("shxy_no", typeof(string));
            dt_cp.Columns.Add("tel", typeof(string));
            dt_cp.Columns.Add("tel2", typeof(string));
            dt_cp.TableName = "cpcode";
            // The table has no rows yet, so AcceptChanges only marks the schema as its starting
            // state; rows added below remain in the Added state.
            dt_cp.AcceptChanges();

            // A reply without data.svc_10307[0].rows fails here; an empty rows array gives an
            // empty table.
            JArray rows = (JArray)jReceive["data"]["svc_10307"][0]["rows"];
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow dr = dt_cp.NewRow();
                dr["code"] = rows[i]["gs_dj_cktmsdab_qyhgdm"].Value<string>();
                dr["name"] = rows[i]["gs_dj_cktmsdab_nsrmc"].Value<string>();
                dr["nsrdj_no"] = rows[i]["gs_dj_cktmsdab_nsrsbh"].Value<string>();
                // The code is remapped, for example "2" becomes "12"; any value other than "1",
                // "2" or "3" matches no case, and qylx stays DBNull for that row.
                switch (rows[i]["gs_dj_cktmsdab_qylx_dm"].Value<string>())
                {
                    case "1":
                        dr["qylx"] = "11";
                        break;
                    case "2":
                        dr["qylx"] = "12";
                        break;
                    case "3":
                        dr["qylx"] = "21";
                        break;
                }
                // fullname is filled from the same gs_dj_cktmsdab_nsrmc field as name, so both
                // columns hold the same text.
                dr["fullname"] = rows[i]["gs_dj_cktmsdab_nsrmc"].Value<string>();
                dr["shxy_no"] = rows[i]["gs_dj_cktmsdab_shxyno"].Value<string>();
                dr["tel"] = rows[i]["gs_dj_cktmsdab_bsy1_dh"].Value<string>();
                dr["tel2"] = rows[i]["gs_dj_cktmsdab_bsy2_dh"].Value<string>();
                dt_cp.Rows.Add(dr);
            }
            return dt_cp;
        }

        /// <summary>
        /// 获取企业备案种类信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCpinfo_KZ()
        {
            JObject data = new JObject();
            string strReceive = "";
            JObject jparam = new JObject();
            // The request is identical to the one in GetCpinfo; this method keeps only the
            // svc_10332 rows of the reply.
            jparam.Add("svc_10307", new JArray(new JObject()));
            jparam.Add("svc_10332", new JArray(new JObject()));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jparam.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10535&sign=" + MakeSign("fn=10535");
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }

            DataTable dt_cpkz = new DataTable();
            dt_cpkz.Columns.Add("cpcode", typeof(string));
            dt_cpkz.Columns.Add("kzlx", typeof(string));
            dt_cpkz.Columns.Add("kz_info", typeof(string));
            dt_cpkz.Columns.Add("st_date", typeof(DateTime));
            dt_cpkz.Columns.Add("end_date", typeof(DateTime));
            dt_cpkz.TableName = "cpcode_kz";
            dt_cpkz.AcceptChanges();

            // A reply without data.svc_10332[0].rows fails here; an empty rows array gives an
            // empty table.
            JArray rows = (JArray)jReceive["data"]["svc_10332"][0]["rows"];
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow dr = dt_cpkz.NewRow();
                // Every row gets the current Cpcode member value, not a value from the reply, so
                // the result depends on Cpcode having been set before the call.
                dr["cpcode"] = Cpcode;
                dr["kzlx"] = rows[i]["gs_dj_cktmsdab_kz_kzlx"].Value<string>();
                dr["kz_info"] = rows[i]["gs_dj_cktmsdab_kz_kzxx"].Value<string>();
                // Convert.ToDateTime turns a null string into DateTime.MinValue and throws
                // FormatException on text it cannot parse, which aborts the whole table.
                dr["st_date"] = Convert.ToDateTime(rows[i]["gs_dj_cktmsdab_kz_st_date"].Value<string>());
                dr["end_date"] = Convert.ToDateTime(rows[i]["gs_dj_cktmsdab_kz_end_date"].Value<string>());
                dt_cpkz.Rows.Add(dr);
            }
            return dt_cpkz;
        }

        /// <summary>
        /// 获取退税指标分解数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetPlan()
        {
            JObject data = new JObject();
            string strReceive = "";
            JObject jparam = new JObject();
            // queryType "fillIn" is the only filter sent with svc_10464.
            data["queryType"] = "fillIn";
            jparam.Add("svc_10464", new JArray(data));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jparam.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10808&sign=" + MakeSign("fn=10808");
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }

            // All ten columns are strings, so amounts and rates keep the server's text form and
            // are not parsed or checked here.
            DataTable dt_plan = new DataTable();
            dt_plan.Columns.Add("id", typeof(string));
            dt_plan.Columns.Add("ss_nd", typeof(string));
            dt_plan.Columns.Add("ss_ny", typeof(string));
            dt_plan.Columns.Add("sbzt", typeof(string));
            dt_plan.Columns.Add("ckxse", typeof(string));
            dt_plan.Columns.Add("mdse", typeof(string));
            dt_plan.Columns.Add("ytse", typeof(string));
            dt_plan.Columns.Add("note", typeof(string));
            dt_plan.Columns.Add("ckhblv", typeof(string));
            dt_plan.Columns.Add("tshblv", typeof(string));
            dt_plan.AcceptChanges();

            // Only the first result set of svc_10464 is read; an empty rows array yields an empty
            // table.
            JArray rows = (JArray)jReceive["data"]["svc_10464"][0]["rows"];
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow dr = dt_plan.NewRow();
                dr["id"] = rows[i]["dcb_tszbcs_ddbdckxq_id"].Value<string>();
                dr["ss_nd"] = rows[i]["dcb_tszbcs_ddbdckxq_tjnd"].Value<string>();
                dr["ss_ny"] = rows[i]["dcb_tszbcs_ddbdckxq_tjyf"].Value<string>();
                dr["sbzt"] = rows[i]["dcb_tszbcs_ddbdckxq_sbbz"].Value<string>();
                dr["ckxse"] = rows[i]["dcb_tszbcs_ddbdckxq_ckxse"].Value<string>();
                // The server field is named mde while the column is mdse; SavePlan maps the name
                // back to mde when saving.
                dr["mdse"] = rows[i]["dcb_tszbcs_ddbdckxq_mde"].Value<string>();
                dr["ytse"] = rows[i]["dcb_tszbcs_ddbdckxq_tse"].Value<string>();
                dr["note"] = rows[i]["dcb_tszbcs_ddbdckxq_hbycyy"].Value<string>();
                dr["ckhblv"] = rows[i]["dcb_tszbcs_ddbdckxq_ckhblv"].Value<string>();
                dr["tshblv"] = rows[i]["dcb_tszbcs_ddbdckxq_tshblv"].Value<string>();
                dt_plan.Rows.Add(dr);
            }
            return dt_plan;
        }

        /// <summary>
        /// 填写分解计划(保存修改)
        /// </summary>
        /// <param name="ss_nd"></param>
        /// <param name="ss_ny"></param>
        /// <param name="dataName"></param>
        /// <param name="dataValue"></param>
        public void SavePlan(string ss_nd, string ss_ny, string dataName, string dataValue)
        {
            JObject data = new JObject();
            string strReceive = "";
            data["tjnd"] = ss_nd;
            data["tjyf"] = ss_ny;
            // Each column name from GetPlan is mapped to a types code and a server field name; for
            // example "ytse" sends types "5" and dataFname "tse" with the new value.
            switch (dataName)
            {
                case "ckxse":
                    data["types"] = "4";
                    data["dataFname"] = "ckxse";
                    data["dataValue"] = dataValue;
                    break;
                case "mdse":
                    data["types"] = "6";
                    data["dataFname"] = "mde";
                    data["dataValue"] = dataValue;
                    break;
                case "ytse":
                    data["types"] = "5";
                    data["dataFname"] = "tse";
                    data["dataValue"] = dataValue;
                    break;
                // Any other dataName matches no case, so only tjnd and tjyf are sent, with no
                // types, dataFname or dataValue.
                case "note":
                    data["types"] = "9";
                    data["dataFname"] = "hbycyy";
                    data["dataValue"] = dataValue;
                    break;
            }
            submit.Parameters.Clear();
            // This endpoint takes the flat data object directly, not wrapped under a service key
            // as in the fn-based queries.
            submit.Parameters.Add(new Parameter("", data.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // This srv=185 URL carries no sign query value, unlike the fn-based and srv=99xx
            // calls.
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=185";
            strReceive = submit.Submit();
            // A failed save throws with retmsg; a success returns nothing, so callers must re-read
            // the plan with GetPlan to see the stored values.
            JObject jReceive = JObject.Parse(strReceive);
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }
        }

        /// <summary>
        /// 申报分解计划
        /// </summary>
        public void ZssbPlan()
        {
            JObject data = new JObject();
            string strReceive = "";
            // An empty JSON object is posted as the body; the server is given no plan identifier
            // or period.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", data.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=186";
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            // srv=186 must succeed before srv=187 is sent; a failure here throws and the second
            // step is never requested.
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }

            // Only the URL changes, so the second request reuses the same empty-object parameter,
            // method and encoding set above.
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=187";
            strReceive = submit.Submit();
            jReceive = JObject.Parse(strReceive);
            // If srv=187 fails, srv=186 has already succeeded, and this method makes no attempt to
            // reverse it.
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }
        }

        /// <summary>
        /// 删除分解计划
        /// </summary>
        public void DeletePlan()
        {
            JObject data = new JObject();
            string strReceive = "";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", data.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // Like ZssbPlan, the delete call sends an empty object, so it names no particular plan
            // row.
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=188";
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }
        }

        /// <summary>
        /// 获取建档分配率
        /// </summary>
        /// <param name="hgdjc_no"></param>
        /// <param name="lj_date"></param>
        /// <returns></returns>
        public string GetJhfpl(string hgdjc_no, DateTime lj_date)
        {
            JObject data;
            string strReceive = "";
            JObject jparam = new JObject();
            // The request carries only these two fields; the reply is expected to hold jhfplv at
            // the top level, not under data.
            jparam["jgmysch"] = hgdjc_no;
            // The date goes out as four-digit year, two-digit month and two-digit day joined by
            // hyphens, with any time of day dropped.
            jparam["ckrq"] = lj_date.ToString("yyyy-MM-dd");
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jparam.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=125";
            strReceive = submit.Submit();
            data = JObject.Parse(strReceive);
            if (data["retcode"].Value<string>() != "000") { throw new Exception(data["retmsg"].Value<string>()); }
            // The rate is returned as the server's text; if jhfplv is absent from a successful
            // reply, this line fails instead of returning a value.
            return data["jhfplv"].Value<string>();
        }

        /// <summary>
        /// 上传离线退税包
        /// </summary>
        /// <param name="sbywb_dm"></param>
        /// <param name="filename"></param>
        public void UploadOfflineTssb(string sbywb_dm, string filename)
        {
            try
            {
                // An empty code is rejected before any request; a null code is not caught by this
                // check and goes on into the URL.
                if (sbywb_dm == "") { throw new Exception("申报业务类型代码不能为空！"); }
                JObject data;
                string strReceive = "";
                // Body parameters are cleared so that only the file part is posted.
                submit.Parameters.Clear();
                // The file is added under the form name "file"; the finally block removes it again
                // so later calls do not upload it a second time.
                this.submit.FileParameters.Add(new Parameter("file", filename));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The business code travels in the URL as attachData, and the sign here is built
                // from "importLxbXml.do" rather than from an fn or srv value.
                submit.ActionPageString = Address + "apps/netRefundYun/importLxbXml.do?attachData=" + sbywb_dm + "&sign=" + MakeSign("importLxbXml.do");
                strReceive = submit.Submit();
                data = JObject.Parse(strReceive);
                if (data["retcode"].Value<string>() != "000") { throw new Exception(data["retmsg"].Value<string>()); }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // This runs on success and on failure alike, leaving FileParameters empty for the
                // next call on the shared submit object.
                submit.FileParameters.Clear();
            }
        }

        /// <summary>
        /// 删除离线申报信息
        /// </summary>
        /// <param name="sbid"></param>
        public void DeleteOfflineTssb(string sbid)
        {
            JObject data = new JObject();
            string strReceive = "";
            // sbid is the id column value returned by GetOfflineTssbList.
            data["sbid"] = sbid;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", data.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // srv=9901 is signed from the string "srv=9901", which matches its query part.
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=9901&sign=" + MakeSign("srv=9901");
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }
        }

        /// <summary>
        /// 获取离线申报信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetOfflineTssbList()
        {
            JObject data2 = new JObject();
            string strReceive = "";
            JObject jparam = new JObject();
            // Only page 1 with a page size of 20 is requested, and there is no loop over further
            // pages, so records past that page are not fetched.
            data2["pageno__"] = "1";
            data2["pagesize__"] = "20";
            data2["sortname__"] = "";
            data2["sortorder__"] = "asc";
            jparam.Add("svc_10497", new JArray(data2));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jparam.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // This path starts with a slash, unlike the other fn-based URLs, which append "core/"
            // directly to Address.
            submit.ActionPageString = Address + "/core/fnService.srv?fn=10847&sign=" + MakeSign("fn=10847");
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }

            DataTable dt_lxsb = new DataTable();
            dt_lxsb.Columns.Add("id", typeof(string));
            dt_lxsb.Columns.Add("sbywb_dm", typeof(string));
            dt_lxsb.Columns.Add("sbywb_mc", typeof(string));
            dt_lxsb.Columns.Add("sb_ym", typeof(string));
            dt_lxsb.Columns.Add("sb_pc", typeof(string));
            dt_lxsb.Columns.Add("cjrq", typeof(string));
            dt_lxsb.Columns.Add("fkrq", typeof(string));
            dt_lxsb.Columns.Add("fkxx", typeof(string));
            dt_lxsb.Columns.Add("download", typeof(string));
            dt_lxsb.AcceptChanges();

            // A reply without data.svc_10497[0].rows fails here; an empty rows array gives an
            // empty table.
            JArray rows = (JArray)jReceive["data"]["svc_10497"][0]["rows"];
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow dr = dt_lxsb.NewRow();
                dr["id"] = rows[i]["lxb_sblr_id"].Value<string>();
                dr["sbywb_dm"] = rows[i]["lxb_sblr_sbywb_dm"].Value<string>();
                // The name column is derived locally by GetSbywb_mc from the same code that fills
                // sbywb_dm, not read from the reply.
                dr["sbywb_mc"] = GetSbywb_mc(rows[i]["lxb_sblr_sbywb_dm"].Value<string>());
                dr["sb_ym"] = rows[i]["lxb_sblr_sssq"].Value<string>();
                dr["sb_pc"] = rows[i]["lxb_sblr_sbpc"].Value<string>();
                dr["cjrq"] = rows[i]["lxb_sblr_cjrq"].Value<string>();
                dr["fkrq"] = rows[i]["lxb_sblr_fkrq"].Value<string>();
                dr["fkxx"] = rows[i]["lxb_sblr_fkxx"].Value<string>();
                dr["download"] = rows[i]["lxb_sblr_download"].Value<string>();
                dt_lxsb.Rows.Add(dr);
            }
            return dt_lxsb;
        }

        /// <summary>
        /// 离线退税预申报
        /// </summary>
        /// <param name="sbid"></param>
        public void OfflineTssbYs(string sbid)
        {
            JObject data = new JObject();
            string strReceive = "";
            data["sbid"] = sbid;
            // sbtype "YSB" is the only difference from OfflineTssbZssb; both post to srv=9902 with
            // the same sbid field.
            data["sbtype"] = "YSB";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", data.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=9902&sign=" + MakeSign("srv=9902");
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }
        }

        /// <summary>
        /// 离线退税正式申报
        /// </summary>
        /// <param name="sbid"></param>
        public void OfflineTssbZssb(string sbid)
        {
            JObject data = new JObject();
            string strReceive = "";
            data["sbid"] = sbid;
            // sbtype "ZSSB" selects the formal submission on the same srv=9902 endpoint used by
            // OfflineTssbYs.
            data["sbtype"] = "ZSSB";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", data.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=9902&sign=" + MakeSign("srv=9902");
            strReceive = submit.Submit();
            JObject jReceive = JObject.Parse(strReceive);
            // Success returns nothing; the outcome is visible only by reading GetOfflineTssbList
            // again.
            if (jReceive["retcode"].Value<string>() != "000") { throw new Exception(jReceive["retmsg"].Value<string>()); }
        }
    }
}
