/*
 * Uploads rows of export tax-rebate declaration data to the tax bureau's web API and drives the
 * bureau's data self-check. The three upload methods turn each DataTable row into one or more JSON
 * POST requests, pausing between rows. UploadTsjhb and UploadMtsCksh first read the rows already
 * held for the same period and batch (GetTsjhb, GetMtsCksh) and skip any row whose key columns
 * match one of them. All requests share the session cookies in cookieContainer, and each parsed
 * response is passed to CheckResultError with a label for the step. GetMtsTssbList reads the list
 * of pending declarations, DataCheckMtsTssb submits the self-check for one of them, and GetShyd
 * posts a caller-built request for self-check results.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Belsadex.Common;
using System.Threading;
using Belsadex.Service;
using Belsadex.Tssb;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxTssb
    {
        /// <summary>
        /// 上传进货明细表
        /// </summary>
        private void UploadTsjhb(string sb_ym, string sb_pc, DataTable data)
        {
            // One WebSubmit object is reused for every row; method, content type, encoding, body
            // and URL are all set again before each send, so nothing from the previous row's
            // request is carried over.
            WebSubmit submit = new WebSubmit();

            submit.CookieContainer = cookieContainer;

            JObject jResponse;
            JObject requestJson;
            string Result = "";

            // Rows matching an existing entry are skipped; this table is read once before the
            // loop, so rows added during this run are not in it.
            DataTable TsjhbData = GetTsjhb(sb_ym, sb_pc);

            foreach (DataRow dr in data.Rows)
            {
                // The upload's glh and sbxh columns are matched against the existing table's
                // ldlp_no and sb_no columns. Single quotes are doubled because DataTable.Select
                // uses quoted string literals, so a glh of A'1 becomes the filter text 'A''1'.
                if (TsjhbData.Select("ldlp_no='" + ((string)dr["glh"]).Replace("'", "''") + "' and sb_no='" + ((string)dr["sbxh"]).Replace("'", "''") + "'").Length > 0)
                    continue;

                requestJson = new JObject();
                requestJson["_nsrmc_ghfnsrsbh1"] = "";
                requestJson["Ssq"] = sb_ym;
                requestJson["Sbpc"] = sb_pc;
                // The string casts need these columns to hold strings; a DBNull or a non-string
                // value fails the cast and stops the upload at this row.
                requestJson["Glh"] = (string)dr["glh"];
                requestJson["Sz"] = (string)dr["sz"];
                requestJson["CktmspzlxDm"] = (string)dr["cktmspzlxDm"];
                requestJson["Jhpzh"] = (string)dr["jhpzh"];
                // The invoice date is sent as text in yyyy-MM-dd form, whatever column type holds
                // it, so 5 March 2024 at any time of day becomes 2024-03-05.
                requestJson["Kprq"] = Convert.ToDateTime(dr["kprq"]).ToString("yyyy-MM-dd");
                requestJson["Ghfnsrsbh1"] = (string)dr["ghfnsrsbh1"];
                requestJson["CkspDm"] = (string)dr["ckspDm"];
                requestJson["Sbhgspmc"] = (string)dr["sbhgspmc"];
                requestJson["Hgjldwmc"] = (string)dr["hgjldwmc"];
                // These five amounts are sent as JSON numbers; Convert.ToDecimal accepts a numeric
                // column or a numeric string.
                requestJson["Sl"] = Convert.ToDecimal(dr["sl"]);
                requestJson["Jsje"] = Convert.ToDecimal(dr["jsje"]);
                requestJson["Zssl"] = Convert.ToDecimal(dr["zssl"]);
                requestJson["Tsl"] = Convert.ToDecimal(dr["tsl"]);
                requestJson["Tse"] = Convert.ToDecimal(dr["tse"]);
                requestJson["Bz"] = (string)dr["bz"];
                // Jbxx, Fpxx, Cjdlzs, Cldezs and Hh are always sent empty, and Slgx and Zsse
                // always carry the fixed values true and 0.
                requestJson["Jbxx"] = "";
                requestJson["Fpxx"] = "";
                requestJson["Cjdlzs"] = "";
                requestJson["Cldezs"] = "";
                requestJson["Cktmsywlxdmjh"] = (string)dr["cktmsywlxdmjh"];
                requestJson["Cktmsywlxmcjh"] = (string)dr["cktmsywlxmcjh"];
                requestJson["Hh"] = "";
                requestJson["Slgx"] = true;
                requestJson["Zsse"] = 0;

                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Parameters.Clear();
                // The whole request is a single unnamed parameter holding the JSON text without
                // whitespace, which becomes the POST body.
                submit.Parameters.Add(new Parameter("", requestJson.ToString(Formatting.None)));
                // The bureau's API is reached on port 8443 of Address. A trailing slash is trimmed
                // first, so "host/" and "host" produce the same URL. The "_" query value is a
                // fresh timestamp on every request.
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/addMtsTsjh?_=" + GetTimestamp();

                // The reply must be JSON text, since JObject.Parse throws on anything else.
                Result = RetrySubmit(submit);
                jResponse = JObject.Parse(Result);

                CheckResultError("进货明细表数据上传", jResponse);
                // A 500 ms pause follows every uploaded row, so 20 new rows spend at least 10
                // seconds sleeping; skipped rows do not pause.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// 上传调整申报表
        /// </summary>
        private void UploadMtsTzsb(string sb_ym, string sb_pc, DataTable data)
        {
            WebSubmit submit = new WebSubmit();

            submit.CookieContainer = cookieContainer;

            JObject jResponse;
            JObject requestJson;
            string Result = "";

            // Unlike the other uploads, no existing-data filter applies here, so every row is
            // sent.
            foreach (DataRow dr in data.Rows)
            {
                // Each row takes two requests in order: checkYglhYcj with the period, batch and
                // yglh, then addMtsTzsb. The check's response goes to CheckResultError before the
                // add request is built.
                requestJson = new JObject();
                requestJson["Ssq"] = sb_ym;
                requestJson["Sbpc"] = sb_pc;
                requestJson["Yglh"] = (string)dr["yglh"];

                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", requestJson.ToString(Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/checkYglhYcj?_=" + GetTimestamp();

                Result = RetrySubmit(submit);
                jResponse = JObject.Parse(Result);

                CheckResultError("调整申报表数据校验", jResponse);

                // A new object is built, so the add request repeats the check's three keys and
                // adds the type code and remark.
                requestJson = new JObject();
                requestJson["Ssq"] = sb_ym;
                requestJson["Sbpc"] = sb_pc;
                requestJson["Yglh"] = (string)dr["yglh"];
                requestJson["WmqytzsblxDm"] = (string)dr["wmqytzsblxDm"];
                requestJson["Bz"] = (string)dr["bz"];
                
                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", requestJson.ToString(Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/addMtsTzsb?_=" + GetTimestamp();

                Result = RetrySubmit(submit);
                jResponse = JObject.Parse(Result);

                CheckResultError("调整申报表数据上传", jResponse);
                // The pause comes only after both requests for a row are finished.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// 上传出口货物收汇情况表
        /// </summary>
        private void UploadMtsCksh(string sb_ym, string sb_pc, DataTable data)
        {
            WebSubmit submit = new WebSubmit();

            submit.CookieContainer = cookieContainer;

            JObject jResponse;
            JObject requestJson ;
            string Result = "";

            // Rows already present are identified by three columns together, sbxh, ckbgdh and
            // dlckhwzmhm, compared with sb_no, bgd_no and dlzm_no.
            DataTable MtsCkshData = GetMtsCksh(sb_ym, sb_pc);

            foreach (DataRow dr in data.Rows)
            {
                if (MtsCkshData.Select("sb_no='" + ((string)dr["sbxh"]).Replace("'", "''") + "' and bgd_no='" + ((string)dr["ckbgdh"]).Replace("'", "''") + "' and dlzm_no='" + ((string)dr["dlckhwzmhm"]).Replace("'", "''") + "'").Length > 0)
                    continue;

                requestJson = new JObject();

                requestJson["Ssq"] = sb_ym;
                requestJson["Sbpc"] = sb_pc;
                // Apart from the collection date, every field, including amounts and rates, is
                // cast and sent as a JSON string. Each of these columns must therefore hold a
                // string, or the cast fails.
                requestJson["Ckbgdh"] = (string)dr["ckbgdh"];
                requestJson["Dlckhwzmhm"] = (string)dr["dlckhwzmhm"];
                requestJson["Ckfph"] = (string)dr["ckfph"];
                requestJson["CjhbzmDm"] = (string)dr["cjhbzmDm"];
                requestJson["Cjzj"] = (string)dr["cjzj"];
                requestJson["Cjhbhl"] = (string)dr["cjhbhl"];
                requestJson["Ckxsermb"] = (string)dr["ckxsermb"];
                // The collection date is reformatted to yyyy-MM-dd in the same way as the invoice
                // date in UploadTsjhb.
                requestJson["Ckshrq"] = Convert.ToDateTime(dr["ckshrq"]).ToString("yyyy-MM-dd");
                requestJson["Pzhm2"] = (string)dr["pzhm2"];
                requestJson["CkshhbzmDm"] = (string)dr["ckshhbzmDm"];
                requestJson["Yshqkpzzje"] = (string)dr["yshqkpzzje"];
                requestJson["Ckshje"] = (string)dr["ckshje"];
                requestJson["Ckshhbhl"] = (string)dr["ckshhbhl"];
                requestJson["Ckshjermb"] = (string)dr["ckshjermb"];
                requestJson["Fhr"] = (string)dr["fhr"];
                requestJson["Fjksfhyy"] = (string)dr["fjksfhYy"];
                requestJson["Stshqkyy"] = (string)dr["stshqkyy"];
                requestJson["Stshqkjzclzl"] = (string)dr["stshqkjzclzl"];
                requestJson["Stshqkzrmbje"] = (string)dr["stshqkzrmbje"];
                requestJson["Stshqkhtydqbshzzrq"] = (string)dr["stshqkhtydqbshzzrq"];
                requestJson["Stshqkckhth"] = (string)dr["stshqkckhth"];
                requestJson["Bz"] = (string)dr["bz"];
                requestJson["Jbxx"] = "";
                requestJson["Ckxx"] = "";
                requestJson["Shxx"] = "";
                requestJson["Stsh"] = "";
                requestJson["Qtxx"] = "";
                requestJson["Stshqkyyjtsm"] = (string)dr["stshqkyyjtsm"];
                requestJson["Stshqkjzclzlmc"] = (string)dr["stshqkjzclzlmc"];

                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", requestJson.ToString(Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/addMtsCksh?_=" + GetTimestamp();

                Result = RetrySubmit(submit);
                jResponse = JObject.Parse(Result);

                CheckResultError("出口货物收汇情况表数据上传", jResponse);
                // This upload waits 1000 ms after each row, twice the pause used by the other two
                // uploads.
                Thread.Sleep(1000);

            }
        }
        /// <summary>
        /// 获取电子税务局中免退税待申报信息列表
        /// </summary>
        public DataTable GetMtsTssbList()
        {
            // CheckMtsTssb runs before any request is built.
            CheckMtsTssb();

            DataTable data = new DataTable("data");
            data.Columns.Add("uuid", typeof(string));
            data.Columns.Add("sb_ym", typeof(string));
            data.Columns.Add("sb_pc", typeof(string));
            data.Columns.Add("ytse", typeof(decimal));
            data.Columns.Add("sjzjsj", typeof(string));
            data.Columns.Add("sjzjztDm", typeof(string));
            data.Columns.Add("sjzjztMc", typeof(string));
            data.Columns.Add("cnt", typeof(int));
            data.Columns.Add("cwcnt", typeof(int));
            data.Columns.Add("jgcnt", typeof(int));
            // The columns define the shape callers read. AcceptChanges on the still-empty table
            // leaves no pending changes.
            data.AcceptChanges();

            JObject jResponse;

            // Only page 1 with a page size of 50 is requested, so at most 50 records are read in
            // one call.
            JObject requestJson = new JObject();
            requestJson["PageIndex"] = 1;
            requestJson["PageSize"] = 50;

            // This method uses the shared submit instance instead of a local one, and it sends
            // through Submit directly, not RetrySubmit.
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", requestJson.ToString(Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/queryMtsDsbxxPage?_=" + GetTimestamp();
            
            string Result = submit.Submit();

            jResponse = JObject.Parse(Result);

            CheckResultError("免退税待申报信息列表", jResponse);

            // The records array must exist at Response.Data.Result.records. If a key on this path
            // is missing, the indexer yields null and the next step throws.
            JArray jOutputs = (JArray)jResponse["Response"]["Data"]["Result"]["records"];

            for (int i = 0; i < jOutputs.Count; i++)
            {
                DataRow dr = data.NewRow();

                dr["uuid"] = jOutputs[i]["uuid"].Value<string>();
                dr["sb_ym"] = jOutputs[i]["ssq"].Value<string>();
                dr["sb_pc"] = jOutputs[i]["sbpc"].Value<string>();
                // tseSum is converted with no null check, unlike the fields below.
                dr["ytse"] = jOutputs[i]["tseSum"].Value<decimal>();

                // A JSON null in these text fields is stored as an empty string.
                if (jOutputs[i]["sjzjsj"].Value<string>() != null) dr["sjzjsj"] = jOutputs[i]["sjzjsj"].Value<string>(); else dr["sjzjsj"] = "";
                if (jOutputs[i]["sjzjztDm"].Value<string>() != null) dr["sjzjztDm"] = jOutputs[i]["sjzjztDm"].Value<string>(); else dr["sjzjztDm"] = "";
                if (jOutputs[i]["sjzjztMc"].Value<string>() != null) dr["sjzjztMc"] = jOutputs[i]["sjzjztMc"].Value<string>(); else dr["sjzjztMc"] = "";

                // The counts are first tested as strings, so a JSON null is stored as 0 and never
                // reaches the int conversion.
                if (jOutputs[i]["cnt"].Value<string>() != null) dr["cnt"] = jOutputs[i]["cnt"].Value<int>(); else dr["cnt"] = 0;
                if (jOutputs[i]["cwcnt"].Value<string>() != null) dr["cwcnt"] = jOutputs[i]["cwcnt"].Value<int>(); else dr["cwcnt"] = 0;
                if (jOutputs[i]["jgcnt"].Value<string>() != null) dr["jgcnt"] = jOutputs[i]["jgcnt"].Value<int>(); else dr["jgcnt"] = 0;

                data.Rows.Add(dr);
            }

            return data;
        }
        /// <summary>
        /// 申报数据
        /// </summary>
        public bool DataCheckMtsTssb(string sb_ym,string sb_pc,decimal ytse)
        {
            JObject jResponse;

            string Result = "";

            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();

            // The request body wraps one entry in the SjsbReqList array, holding the period,
            // batch, total amount and the same fixed SwsxDm code that appears at the top level.
            JObject SjsbReqList = new JObject();
            SjsbReqList["Ssq"] = sb_ym;
            SjsbReqList["Sbpc"] = sb_pc;
            SjsbReqList["TseSum"] = ytse;
            SjsbReqList["SwsxDm"] = "SXN022002301";

            JObject FlzlxxDTO = new JObject();
            FlzlxxDTO["Flzlbsfs"] = "1";

            SjsbReqList["FlzlxxDTO"] = FlzlxxDTO;

            JObject requestJson = new JObject();
            requestJson["SjsbReqList"] = new JArray { SjsbReqList };
            // Jxsbflag is N on the first submission; the flag becomes Y only when the user
            // confirms after a failed check.
            requestJson["Jxsbflag"] = "N";
            requestJson["SwsxDm"] = "SXN022002301";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", requestJson.ToString(Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/sjsb/v1/sjzj/bdscSjzjSqList?_=" + GetTimestamp();
            
            Result = submit.Submit();

            jResponse = JObject.Parse(Result);

            CheckResultError("数据自检提交", jResponse);
            
            // If czcgbz is true, the check passed and the method returns true after this one
            // request.
            if (!jResponse["Response"]["Data"]["Result"]["czcgbz"].Value<bool>())
            {
                // The tip list from the response is shown to the user in a modal
                // ElectronicTaxCheckResultForm, together with the period and batch.
                JArray requestResult = (JArray)jResponse["Response"]["Data"]["Result"]["validateTipList"];

                ElectronicTaxCheckResultForm CheckResultForm = new ElectronicTaxCheckResultForm(sb_ym, sb_pc,requestResult);

                // Only a DialogResult.OK result leads to the second submission. Any other result
                // returns false without sending anything more.
                if (CheckResultForm.ShowDialog() == DialogResult.OK)
                {
                    submit.ContentType = "application/json";
                    submit.Method = "POST";
                    submit.Encoding = Encoding.UTF8;
                    submit.Parameters.Clear();

                    // The second request is rebuilt from scratch and matches the first except that
                    // Jxsbflag is Y.
                    SjsbReqList = new JObject();
                    SjsbReqList["Ssq"] = sb_ym;
                    SjsbReqList["Sbpc"] = sb_pc;
                    SjsbReqList["TseSum"] = ytse;
                    SjsbReqList["SwsxDm"] = "SXN022002301";

                    FlzlxxDTO = new JObject();
                    FlzlxxDTO["Flzlbsfs"] = "1";

                    SjsbReqList["FlzlxxDTO"] = FlzlxxDTO;

                    requestJson = new JObject();
                    requestJson["SjsbReqList"] = new JArray { SjsbReqList };
                    requestJson["Jxsbflag"] = "Y";
                    requestJson["SwsxDm"] = "SXN022002301";

                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", requestJson.ToString(Formatting.None)));
                    submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/sjsb/v1/sjzj/bdscSjzjSqList?_=" + GetTimestamp();
                    
                    Result = submit.Submit();

                    jResponse = JObject.Parse(Result);

                    CheckResultError("数据自检提交", jResponse);

                    // True is returned once the second submission's response has been passed to
                    // CheckResultError; its content is not read further.
                    return true;
                }
                else
                    return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Posts the caller's JSON text unchanged to listSjzjJg and returns the raw reply, which
        /// this method does not parse or check.
        /// </summary>
        private string GetShyd(string requestString)
        {
            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", requestString));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/sjsb/v1/listSjzjJg?_=" + GetTimestamp();

            return submit.Submit();
        }
    }
}
