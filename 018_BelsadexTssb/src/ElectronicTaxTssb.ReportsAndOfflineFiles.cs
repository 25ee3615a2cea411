/*
 * Wraps export-tax-refund web API calls on one shared submit object: report downloads, listing
 * declarable items, the offline declaration-file workflow and a plan-allocation-rate lookup. Every
 * public method resets that object's method, encoding and parameters, builds a compact JSON body,
 * posts it to a path under the host's port 8443, parses the reply and passes it to
 * CheckResultError with a label before reading Response.Data.Result. The offline-file list returns
 * the sbwjuuid values that the delete, self-check and submit calls take. Because submit is one
 * shared field, calls on one instance must not overlap. A private helper uploads goods-detail rows
 * one by one, skipping rows already on the server.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

using Belsadex.Common;
using System.Xml;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxTssb
    {
        /// <summary>
        /// Requests one report export and returns its file bytes, decoded from the base64 "content"
        /// string in the reply.
        /// </summary>
        public byte[] DownloadReport(string swsxDm, string sb_ym, string sb_pc
            , string sqxh, string lcslid, string ywTableKey)
        {
            // An empty batch becomes null, so the JSON carries "Sbpc": null rather than an empty
            // string.
            if (sb_pc == "") sb_pc = null;
            JObject jo;
            JObject cxtj;
            JObject exp;

            string response = "";

            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();

            cxtj = new JObject();
            cxtj["SwsxDm"] = swsxDm;
            cxtj["Ssq"] = sb_ym;
            cxtj["Sbpc"] = sb_pc;

            exp = new JObject();
            exp["Code"] = "PDF";
            // Both sqxh and lcslid must be non-empty for SUBMIT_AFTER: sqxh "123" with lcslid ""
            // gives SUBMIT_BEFORE. A null value is not equal to "", so passing null for both gives
            // SUBMIT_AFTER.
            if (sqxh != "" && lcslid != "")
                exp["DataWizardMode"] = "SUBMIT_AFTER";
            else exp["DataWizardMode"] = "SUBMIT_BEFORE";
            exp["ExplorerType"] = "Chrome";
            exp["IsMulti"] = "Y";
            // The query conditions object is nested inside the export entry, and the entry is then
            // wrapped in a one-element ExpRpt array.
            exp["ParaMaps"] = cxtj;
            exp["SwsxDm"] = swsxDm;
            exp["TemExport"] = true;
            exp["YhsYwTableKeys"] = new JArray(ywTableKey);

            JObject rpt = new JObject();
            rpt["ExpRpt"] = new JArray(exp);
            submit.Parameters.Add(new Parameter("", rpt.ToString(Newtonsoft.Json.Formatting.None)));
            // The "_" query value is a fresh timestamp on every call, so no cached response is reused.
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtgn/impExp/v1/exportTemExcels"
                + "?_=" + GetTimestamp();
            response = submit.Submit();
            jo = JObject.Parse(response);
            CheckResultError("业务报表下载", jo);

            return Convert.FromBase64String(jo["Response"]["Data"]["Result"]["content"].Value<string>());

        }

        /// <summary>
        /// Uses the single-export path exportTemExcel, whose body is a flat object rather than an
        /// ExpRpt array. The top-level SwsxDm is always YHSCX, and the caller's swsxDm only picks a
        /// table key.
        /// </summary>
        public byte[] DownloadYtsReport(string swsxDm, string sb_ym, string sb_pc,string ywTableKey)
        {
            if (sb_pc == "") sb_pc = null;
            JObject jo;
            JObject cxtj;
            JObject exp;

            string response = "";

            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();

            cxtj = new JObject();
            cxtj["Ssq"] = sb_ym;
            cxtj["Sbpc"] = sb_pc;
            cxtj["Tbrq1"] = "";

            exp = new JObject();
            exp["ParamMaps"] = cxtj;
            exp["SwsxDm"] = "YHSCX";
            // With no table key, only the two matter codes in the switch get an SxzlDm. Any other
            // swsxDm sends the request with no SxzlDm at all.
            if (ywTableKey == "")
            {
                switch (swsxDm)
                {
                    case "SXN022002201":
                        exp["SxzlDm"] = "MDT_ZXSB_SB_MDT_TSSB_S";
                        break;
                    case "SXN022002301":
                        exp["SxzlDm"] = "MTS_ZXSB_SB_MTS_TSSB_S";
                         break;
                }
                exp["IsMulti"] = "Y";
            }
            else
            {
                // An explicit table key (any value other than "", including null) is sent as-is
                // with IsMulti "N".
                exp["SxzlDm"] = ywTableKey; 
                exp["IsMulti"] = "N";
            }
            exp["Code"] = "PDF"; 

            submit.Parameters.Add(new Parameter("", exp.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtgn/impExp/v1/exportTemExcel"
                + "?_=" + GetTimestamp();
            response = submit.Submit();
            jo = JObject.Parse(response);
            CheckResultError("业务报表下载", jo);

            return Convert.FromBase64String(jo["Response"]["Data"]["Result"]["content"].Value<string>());

        }

        //1、获取当前用户可进行申报的事项列表
        public DataTable GetAllSwsxInfo()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("swsxDm", typeof(string));
            dt.Columns.Add("swsxMc", typeof(string));
            dt.TableName = "data";
            dt.AcceptChanges();

            JObject jo;
            JObject cxtj;
            string response = "";

            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();

            cxtj = new JObject();

            submit.Parameters.Add(new Parameter("", cxtj.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/lxsb/v1/getSwsxInfo"
                + "?_=" + GetTimestamp();
            response = submit.Submit();
            jo = JObject.Parse(response);
            CheckResultError("税务事项列表", jo);

            // The cast expects Result to be a JSON array; any other shape throws here.
            JArray sblist = (JArray)jo["Response"]["Data"]["Result"];
            for (int i = 0; i < sblist.Count; i++)
            {
                DataRow row = dt.NewRow();
                row["swsxDm"] = sblist[i]["swsxDm"].Value<string>();
                row["swsxMc"] = sblist[i]["swsxMc"].Value<string>();
                dt.Rows.Add(row);
            }

            return dt;

        }

        //2、查询退税申报申报文件
        public DataTable GetOfflineTssbList()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("sbwjuuid", typeof(string));
            dt.Columns.Add("djxh", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("swsxDm", typeof(string));
            dt.Columns.Add("swsxmc", typeof(string));
            dt.Columns.Add("sjzjsj", typeof(string));
            dt.Columns.Add("sjsbztDm", typeof(string));
            dt.Columns.Add("fkztDm", typeof(string));
            dt.Columns.Add("fkxxms", typeof(string));
            dt.Columns.Add("sbwjscsj", typeof(string));
            dt.Columns.Add("cnt", typeof(int));
            dt.Columns.Add("cwcnt", typeof(int));
            dt.Columns.Add("jgcnt", typeof(int));
            dt.TableName = "data";
            dt.AcceptChanges();

            JObject jo;
            JObject cxtj;
            string response = "";

            cxtj = new JObject();
            // Drbz is true in this listing call.
            cxtj["Drbz"] = true;
            cxtj["PageIndex"] = 1;
            cxtj["PageSize"] = 50;
            cxtj["SwsxDm"] = "";
            cxtj["SbwjscsjQ"] = "";
            cxtj["SbwjscsjZ"] = "";

            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", cxtj.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/lxsb/v1/getSbwjPage"
                    + "?_=" + GetTimestamp();
            response = submit.Submit();
            jo = JObject.Parse(response);

            CheckResultError("离线版退税申报列表", jo);

            // Records are taken from Result.records, the paged wrapper, unlike the other calls
            // that read Result directly.
            JArray sbwjlist = (JArray)jo["Response"]["Data"]["Result"]["records"];
            for (int i = 0; i < sbwjlist.Count; i++)
            {
                DataRow row = dt.NewRow();
                row["sbwjuuid"] = sbwjlist[i]["sbwjuuid"].Value<string>();
                row["djxh"] = sbwjlist[i]["djxh"].Value<string>();
                // The server's ssq and sbpc fields are stored under the caller-facing names sb_ym
                // and sb_pc.
                row["sb_ym"] = sbwjlist[i]["ssq"].Value<string>();
                row["sb_pc"] = sbwjlist[i]["sbpc"].Value<string>();
                row["swsxDm"] = sbwjlist[i]["swsxDm"].Value<string>();
                row["swsxmc"] = sbwjlist[i]["swsxmc"].Value<string>();
                // A JSON null in sjzjsj or fkxxms is stored as "" so the text columns never hold
                // DBNull. A key missing from the record makes the Value call throw instead.
                if (sbwjlist[i]["sjzjsj"].Value<string>() != null)
                    row["sjzjsj"] = sbwjlist[i]["sjzjsj"].Value<string>();
                else
                    row["sjzjsj"] ="";
                row["sjsbztDm"] = sbwjlist[i]["sjsbztDm"].Value<string>();
                row["fkztDm"] = sbwjlist[i]["fkztDm"].Value<string>();
                if (sbwjlist[i]["fkxxms"].Value<string>() != null)
                    row["fkxxms"] = sbwjlist[i]["fkxxms"].Value<string>();
                else
                    row["fkxxms"] = "";
                row["sbwjscsj"] = sbwjlist[i]["sbwjscsj"].Value<string>();
                
                // Each count is first read as a string only to test for JSON null, then read again
                // as int. A null cnt stores 0; a present value of 7 stores 7.
                if(sbwjlist[i]["cnt"].Value<string>()!=null)
                    row["cnt"] = sbwjlist[i]["cnt"].Value<int>();
                else row["cnt"] = 0;

                if (sbwjlist[i]["cwcnt"].Value<string>()!=null)
                    row["cwcnt"] = sbwjlist[i]["cwcnt"].Value<int>();
                else row["cwcnt"] = 0;

                if (sbwjlist[i]["jgcnt"].Value<string>()!=null)
                     row["jgcnt"] = sbwjlist[i]["jgcnt"].Value<int>();
                else row["jgcnt"] =0;

                dt.Rows.Add(row);
            }

            return dt;

        }


        //3、导入离线版退税申报文件
        public void UploadOfflineTssb(string swsxDm, string filename)
        {
            try
            {
                // Only an empty string is rejected, before any request is made; a null swsxDm
                // passes this check.
                if (swsxDm == "")
                    throw new Exception("申报业务类型代码不能为空！");

                JObject jo;
                string response = "";

                submit.Parameters.Clear();
                // FileParameters is not cleared at the start, only in the finally block.
                submit.FileParameters.Add(new Parameter("file", filename));
                submit.Parameters.Add(new Parameter("length", "1"));
                submit.Parameters.Add(new Parameter("swsxDm", swsxDm));
                submit.Parameters.Add(new Parameter("sxzlDm", ""));
                submit.Parameters.Add(new Parameter("fileMd5", ""));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/lxsb/v1/importSbwj";
                response = submit.Submit();
                jo = JObject.Parse(response);

                CheckResultError("离线版退税申报文件上传", jo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike, so the file part is never carried into a
                // later request on the shared submit object.
                submit.FileParameters.Clear();
            }

        }

        //4、删除退税申报文件
        public void DeleteOfflineTssb(string sbwjuuid)
        {
            JObject jo;
            string response = "";
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();

            // The body is a bare JSON array holding the one id, for example ["abc"], not an
            // object.
            JArray cxtj = new JArray(sbwjuuid);

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", cxtj.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/lxsb/v1/removeDrSbwj"
                + "?_=" + GetTimestamp();
            response = submit.Submit();
            jo = JObject.Parse(response);

            CheckResultError("离线版退税申报文件删除", jo);

        }

        //5、数据自检
        public void DataCheckOfflineTssb(string swsxDm, string sbwjuuid)
        {
            JObject jo;
            JObject cxtj;
            string response = "";

            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();

            cxtj = new JObject();
            cxtj["Sbwjuuids"] = new JArray(sbwjuuid);
            cxtj["SwsxDm"] = swsxDm;

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", cxtj.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/lxsb/v1/drSjzjSq"
                + "?_=" + GetTimestamp();
            response = submit.Submit();
            jo = JObject.Parse(response);

            CheckResultError("数据自检", jo);
        }

        //6、获取文件校式规则校验结果
        public DataTable GetOfflineTssbShyd(string swsxDm, string sbwjuuid, string sb_ym, string sb_pc)
        {
            // Passes all four arguments unchanged to GetAllShyd and returns its table.
            return GetAllShyd(swsxDm, sbwjuuid, sb_ym, sb_pc);
        }

        //7、正式申报提交
        public void SubmitOfflineTssb(string swsxDm, string sbwjuuid)
        {
            JObject jo;
            JObject cxtj;
            string response = "";

            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();

            cxtj = new JObject();
            cxtj["Sbwjuuids"] = new JArray(sbwjuuid);
            cxtj["SwsxDm"] = swsxDm;

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", cxtj.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/lxsb/v1/drZssbSq"
                + "?_=" + GetTimestamp();
            response = submit.Submit();
            jo = JObject.Parse(response);

            CheckResultError("正式申报提交", jo);
        }


        //7、获取进料加工手册加工计划分配率
        public string GetJhfpl(string hgdjc_no,DateTime lj_date)
        {
            JObject jo;
            JObject cxtj;
            string response = "";

            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();

            cxtj = new JObject();
            cxtj["Jljgszch"] = hgdjc_no;
            // Only the date part is sent, as four-digit year, two-digit month and day joined by
            // hyphens; the time of day is dropped.
            cxtj["Ckrq1"] = lj_date.ToString("yyyy-MM-dd");

            submit.Parameters.Add(new Parameter("", cxtj.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/queryJhfpl"
                + "?_=" + GetTimestamp();
            response = submit.Submit();
            jo = JObject.Parse(response);
            CheckResultError("进料加工手册计划分配率", jo);

            return jo["Response"]["Data"]["Result"].Value<string>();

        }


        //上传生产企业出口货物出口货物明细表
        private void UploadHwck(string sb_ym,DataTable data)
        {
            //判断出口货物出口明细表是否存在，根据报关单号和底账号，如果不存在就添加
            JObject jo;
            JObject cxtj;
            string response = "";
            //当前存在退税明细表数据
            DataTable dts = GetHwck(sb_ym);

            //先对明细表进行检查，如果存在，则跳过
            foreach (DataRow row in data.Rows)
            {
                // A row is skipped when an existing row has the same declaration number and
                // proxy-export certificate number. Single quotes are doubled for the
                // DataTable.Select filter, so O'Neil is matched as 'O''Neil'.
                if (dts.Select("bgd_no='" + ((string)row["ckbgdh"]).Replace("'", "''") + "' and dlzm_no='" + ((string)row["dlckhwzmhm"]).Replace("'", "''") + "'").Length > 0)
                    continue;


                cxtj = new JObject();
                cxtj["Sbxh"] = (string)row["sbxh"];
                cxtj["Ckbgdh"] = (string)row["ckbgdh"];
                cxtj["Dlckhwzmhm"] = (string)row["dlckhwzmhm"];
                cxtj["Ckfph"] = (string)row["ckfph"];
                // Convert.ToDateTime accepts either a DateTime or a parsable string in ckrq1 and
                // sends only its date part.
                cxtj["Ckrq1"] = Convert.ToDateTime(row["ckrq1"]).ToString("yyyy-MM-dd");
                cxtj["Jljgszch"] = (string)row["jljgszch"];
                cxtj["Ckhth"] = (string)row["ckhth"];
                cxtj["CkspDm"] = (string)row["ckspDm"];
                cxtj["Sbhgspmc"] = (string)row["sbhgspmc"];
                cxtj["Hgjldwmc"] = (string)row["hgjldwmc"];
                cxtj["SbspDm"] = (string)row["sbspDm"];
                cxtj["Cksl"] = (string)row["cksl"];
                cxtj["CjhbzmDm"] = (string)row["cjhbzmDm"];
                cxtj["Cjzj"] = (string)row["cjzj"];
                cxtj["Cjhbhl"] = (string)row["cjhbhl"];
                cxtj["Rmblaj"] = (string)row["rmblaj"];
                cxtj["Myhl"] = (string)row["myhl"];
                cxtj["Mylaj"] = (string)row["mylaj"];
                cxtj["Zssl"] = (string)row["zssl"];
                cxtj["Tsl"] = (string)row["tsl"];
                cxtj["Tzhjhfpl"] = (string)row["tzhjhfpl"];
                cxtj["Jljgbsjkljzcjsjg"] = (string)row["jljgbsjkljzcjsjg"];
                cxtj["Gngjmsycljg"] = (string)row["gngjmsycljg"];
                cxtj["Mdtsbdmzhdkse"] = (string)row["mdtsbdmzhdkse"];
                cxtj["Mdtse"] = (string)row["mdtse"];
                cxtj["Cktmsywlxdmjh"] = (string)row["cktmsywlxdmjh"];
                cxtj["GnqyfsDm"] = (string)row["gnqyfsDm"];
                cxtj["HgzsrzqylxDm"] = (string)row["hgzsrzqylxDm"];
                cxtj["Bz"] = (string)row["bz"];
                // Every row gets the caller's sb_ym as its period, whatever the row holds. The
                // batch and Isjbs fields are sent empty.
                cxtj["Ssq"] = sb_ym;
                cxtj["Sbpc"] = "";
                cxtj["Isjbs"] = "";

                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", cxtj.ToString(Newtonsoft.Json.Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/addMdtTssb"
                    + "?_=" + GetTimestamp();
                // Goes through RetrySubmit rather than Submit directly, unlike the public methods.
                response = RetrySubmit(submit);

                jo = JObject.Parse(response);

                CheckResultError("出口货物明细表数据上传", jo);

                // Pauses half a second after each posted row, so ten new rows add about five
                // seconds. Skipped rows add no pause.
                System.Threading.Thread.Sleep(500);
            }

        }

    }
}
