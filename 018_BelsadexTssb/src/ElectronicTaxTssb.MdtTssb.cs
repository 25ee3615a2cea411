/*
 * Uploads, queries, self-checks, submits and deletes one period's export tax refund declaration
 * data. It works by sending JSON requests to a web service on port 8443 of Address. Every method
 * reuses the shared submit object: before each request it sets the method, content type, encoding,
 * parameters and URL again. Each response is parsed and passed to CheckResultError with a label
 * before any field is read. The upload and list queries first read the server's current period and
 * its wbjbz flag. Formal submission and self-check post once with Jxsbflag "N", then may post
 * again with "Y" after a tip dialog or a caller flag.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Text;
using Belsadex.Common;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxTssb
    {
        #region 出口货物收汇情况表

        /// <summary>
        /// 出口货物收汇情况表数据上传
        /// </summary>
        /// <param name="sb_ym">申报月份（如2019年6月则输入“2019-05”）</param>
        /// <param name="data">出口货物收汇情况表数据</param>
        private void UploadMdtCksh(string sb_ym, DataTable data)
        {
            // Holds only the most recent response; each row's reply is checked inside the loop, so
            // a failing row stops the remaining rows from being sent.
            string returnValue = "";
            // Sends one POST per row, so a table of N rows makes N requests. An empty table sends
            // nothing.
            foreach (DataRow row in data.Rows)
            {
                JObject sendData = new JObject();
                sendData["Ssq"] = sb_ym;
                // Every copied column must exist and hold a string. A DBNull or numeric cell makes
                // the explicit cast throw before anything is sent for that row.
                sendData["Sbxh"] = (string)row["sbxh"];
                sendData["Ckbgdh"] = (string)row["ckbgdh"];
                sendData["Dlckhwzmhm"] = (string)row["dlckhwzmhm"];
                sendData["Ckfph"] = (string)row["ckfph"];
                sendData["CjhbzmDm"] = (string)row["cjhbzmDm"];
                sendData["Cjzj"] = (string)row["cjzj"];
                sendData["Cjhbhl"] = (string)row["cjhbhl"];
                sendData["Ckxsermb"] = (string)row["ckxsermb"];
                // The date is reformatted to yyyy-MM-dd, so a cell holding 2019-06-15 10:30 is
                // sent as "2019-06-15"; the time part is dropped.
                sendData["Ckshrq"] = Convert.ToDateTime(row["ckshrq"]).ToString("yyyy-MM-dd");
                sendData["Pzhm2"] = (string)row["pzhm2"];
                sendData["CkshhbzmDm"] = (string)row["ckshhbzmDm"];
                sendData["Yshqkpzzje"] = (string)row["yshqkpzzje"];
                sendData["Ckshje"] = (string)row["ckshje"];
                sendData["Ckshhbhl"] = (string)row["ckshhbhl"];
                sendData["Ckshjermb"] = (string)row["ckshjermb"];
                sendData["Fhr"] = (string)row["fhr"];
                sendData["Fjksfhyy"] = (string)row["fjksfhYy"];
                sendData["Stshqkyy"] = (string)row["stshqkyy"];
                sendData["Stshqkjzclzl"] = (string)row["stshqkjzclzl"];
                sendData["Stshqkzrmbje"] = (string)row["stshqkzrmbje"];
                sendData["Stshqkhtydqbshzzrq"] = (string)row["stshqkhtydqbshzzrq"];
                sendData["Bz"] = (string)row["bz"];
                // These keys are always sent as empty strings and are not taken from the row.
                sendData["Jbxx"] = "";
                sendData["Ckxx"] = "";
                sendData["Shxx"] = "";
                sendData["Stsh"] = "";
                sendData["Qtxx"] = "";
                sendData["Sbpc"] = "";
                sendData["Cktmsywlxdmjh"] = "";
                sendData["Kprq"] = "";
                sendData["Stshqkyyjtsm"] = (string)row["stshqkyyjtsm"];
                sendData["Stshqkjzclzlmc"] = (string)row["stshqkjzclzlmc"];
                sendData["Stshqkckhth"] = (string)row["stshqkckhth"];

                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.Encoding = Encoding.UTF8;
                submit.Parameters.Clear();
                // The whole request body is a single unnamed parameter holding the compact JSON
                // text. Clearing first stops the previous row's body from being sent again.
                submit.Parameters.Add(new Parameter("", sendData.ToString(Newtonsoft.Json.Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/addMdtCksh" + "?_=" + GetTimestamp();
                // Only this upload goes through RetrySubmit; the other requests in this file call
                // submit.Submit directly.
                returnValue = RetrySubmit(submit);

                JObject response = JObject.Parse(returnValue);
                CheckResultError("出口货物收汇情况表数据上传", response);

                // Spaces the per-row posts at least one second apart, so uploading 30 rows takes
                // at least 30 seconds.
                System.Threading.Thread.Sleep(1000);
            }
        }
        #endregion

        #region 查询

        /// <summary>
        /// 查询免抵退税申报列表数据
        /// </summary>
        public DataTable GetMdtTssbList()
        {
            // The result is always a table with exactly one row. When the summary has no total,
            // that row keeps zero amounts and empty strings.
            CheckMdtTssb();

            DataTable data = new DataTable();
            data.Columns.Add("sb_ym", typeof(string));
            data.Columns.Add("mdtse", typeof(decimal));
            data.Columns.Add("mdse", typeof(decimal));
            data.Columns.Add("ytse", typeof(decimal));
            data.Columns.Add("lrrq", typeof(string));
            data.Columns.Add("sjzjztDm", typeof(string));
            data.Columns.Add("sjzjztMc", typeof(string));
            data.TableName = "data";
            // AcceptChanges here only commits the empty schema; the row added later stays in the
            // Added state.
            data.AcceptChanges();

            // These defaults are what the returned row holds for any value that a later step does
            // not overwrite.
            decimal mdtse = 0.00m;
            decimal mdse = 0.00m;
            decimal ytse = 0.00m;
            string sb_ym = "";
            string lrrq = "";
            string sjzjztDm = "";
            string sjzjztMc = "";

            #region 获取当前所属期

            string returnValue = "";
            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "GET";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/getJcYtxx/MDT_TSSB?_=" + GetTimestamp();
            // Reads the server's current period; the later summary and self-check requests use it
            // as Ssq, not a caller-supplied value.
            returnValue = submit.Submit();
            JObject response = JObject.Parse(returnValue);
            CheckResultError("获取当前所属期数据", response);
            sb_ym = response["Response"]["Data"]["Result"]["ssq"].Value<string>();
            #endregion

            #region 获取文本件状态

            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "GET";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/getWbjData/SXN022002201?_=" + GetTimestamp();
            returnValue = submit.Submit();
            response = JObject.Parse(returnValue);
            CheckResultError("获取当前所属期状态", response);
            // Result is checked for null first, so a missing Result skips the check. When wbjbz is
            // true, the method throws with the server's msg text and no table is returned.
            if (response["Response"]["Data"]["Result"] != null && response["Response"]["Data"]["Result"]["wbjbz"].Value<bool>()) throw new Exception(response["Response"]["Data"]["Result"]["msg"].Value<string>());
            #endregion

            #region 获取汇总表

            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // Sends only the period as the body; the POST reuses the submit object configured just
            // above.
            JObject sendRequestData = new JObject();
            sendRequestData["Ssq"] = sb_ym;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", sendRequestData.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/getMdtSbgjsj" + "?_=" + GetTimestamp();
            returnValue = submit.Submit();
            response = JObject.Parse(returnValue);
            CheckResultError("获取汇总表数据", response);

            // The row is created before the branch so that it is added even when the summary
            // fields are absent.
            DataRow newRow = data.NewRow();
            // A JSON null mdtsehj gives null here. In that case the amounts, lrrq and the
            // self-check request are all skipped.
            if (response["Response"]["Data"]["Result"]["mdtsehj"].Value<string>() != null)
            {
                lrrq = response["Response"]["Data"]["Result"]["lrrq"].Value<string>();
                mdtse = response["Response"]["Data"]["Result"]["mdtsehj"].Value<decimal>();
                mdse = response["Response"]["Data"]["Result"]["mdse"].Value<decimal>();
                // The ytse column is filled from the ytse1 field of the response.
                ytse = response["Response"]["Data"]["Result"]["ytse1"].Value<decimal>();
                #endregion

                #region 获取数据自检状态

                submit.ContentType = "application/json";
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The period appears both inside the single SjsbReqList entry and at the top level
                // of the body, with Sbpc empty in both.
                JObject sendRequest = new JObject();
                sendRequest["SwsxDm"] = "SXN022002201";
                sendRequest["Ssq"] = sb_ym;
                sendRequest["Sbpc"] = "";
                sendRequestData = new JObject();
                sendRequestData["SjsbReqList"] = new JArray() { sendRequest };
                sendRequestData["SwsxDm"] = "SXN022002201";
                sendRequestData["Ssq"] = sb_ym;
                sendRequestData["Sbpc"] = "";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", sendRequestData.ToString(Newtonsoft.Json.Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/sjsb/v1/sjzj/refreshSjzjztList" + "?_=" + GetTimestamp();
                returnValue = submit.Submit();
                response = JObject.Parse(returnValue);
                CheckResultError("获取数据自检状态", response);
                JArray MdtArray = (JArray)response["Response"]["Data"]["Result"];
                // Keeps the last non-null code and the last non-null name separately, so they can
                // come from different entries. With entries {Dm:"A", Mc:"x"} and {Dm:null,
                // Mc:"y"}, the result is "A" and "y". An empty array leaves both empty.
                for (int i = 0; i < MdtArray.Count; i++)
                {
                    if (MdtArray[i]["sjzjztDm"].Value<string>() != null) sjzjztDm = MdtArray[i]["sjzjztDm"].Value<string>();
                    if (MdtArray[i]["sjzjztMc"].Value<string>() != null) sjzjztMc = MdtArray[i]["sjzjztMc"].Value<string>();
                }
            }
            #endregion

            newRow["sb_ym"] = sb_ym;
            newRow["mdtse"] = mdtse;
            newRow["mdse"] = mdse;
            newRow["ytse"] = ytse;
            newRow["lrrq"] = lrrq;
            newRow["sjzjztDm"] = sjzjztDm;
            newRow["sjzjztMc"] = sjzjztMc;
            data.Rows.Add(newRow);

            return data;
        }

        /// <summary>
        /// 提交数据自检
        /// </summary>
        /// <param name="sb_ym">申报年月,如年月2019年10月则输入201910</param>
        public bool DataCheckMdtTssb(string sb_ym)
        {
            // Returns true when the server reports success at once, or when the user confirms the
            // tips dialog and the follow-up post succeeds. Returns false only when the dialog is
            // dismissed without OK.
            string returnValue = "";
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();
            JObject sendRequest = new JObject();
            sendRequest["SwsxDm"] = "SXN022002201";
            sendRequest["Ssq"] = sb_ym;
            sendRequest["Sbpc"] = "";
            JObject sendRequestData = new JObject();
            sendRequestData["SjsbReqList"] = new JArray() { sendRequest };
            // The first post sends Jxsbflag "N". The follow-up with "Y" is sent only after the
            // user accepts the reported tips.
            sendRequestData["Jxsbflag"] = "N";
            sendRequestData["SwsxDm"] = "SXN022002201";
            sendRequestData["Ssq"] = sb_ym;
            submit.Parameters.Add(new Parameter("", sendRequestData.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/sjsb/v1/sjzj/bdscSjzjSqList" + "?_=" + GetTimestamp();
            returnValue = submit.Submit();
            JObject response = JObject.Parse(returnValue);
            CheckResultError("数据自检提交", response);
            // When czcgbz is false, the server's validateTipList is shown in a modal form. That
            // blocks the calling thread until the user closes it.
            if (!response["Response"]["Data"]["Result"]["czcgbz"].Value<bool>())
            {
                JArray validateTip = (JArray)response["Response"]["Data"]["Result"]["validateTipList"];
                ElectronicTaxCheckResultForm report = new ElectronicTaxCheckResultForm(sb_ym, validateTip);
                if (report.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    submit.ContentType = "application/json";
                    submit.Method = "POST";
                    submit.Encoding = Encoding.UTF8;
                    submit.Parameters.Clear();
                    sendRequest = new JObject();
                    sendRequest["SwsxDm"] = "SXN022002201";
                    sendRequest["Ssq"] = sb_ym;
                    sendRequest["Sbpc"] = "";
                    sendRequestData = new JObject();
                    sendRequestData["SjsbReqList"] = new JArray() { sendRequest };
                    sendRequestData["Jxsbflag"] = "Y";
                    sendRequestData["SwsxDm"] = "SXN022002201";
                    sendRequestData["Ssq"] = sb_ym;
                    submit.Parameters.Add(new Parameter("", sendRequestData.ToString(Newtonsoft.Json.Formatting.None)));
                    submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/gtfw/sjsb/v1/sjzj/bdscSjzjSqList" + "?_=" + GetTimestamp();
                    returnValue = submit.Submit();
                    response = JObject.Parse(returnValue);
                    CheckResultError("数据自检提交", response);
                    return true;
                }
                else
                {
                    // No second request is made, so the self-check is left in the state produced
                    // by the "N" post.
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 正式申报提交
        /// </summary>
        /// <param name="sb_ym">申报年月,如年月2019年10月则输入201910</param>
        public bool SubmitMdtTssb(string sb_ym, out JArray validateTips, bool jxsbFlag)
        {
            // Posts the declaration with Jxsbflag "N". If the response carries validation tips,
            // the method posts again with "Y" after the caller's flag or the user allows it.
            // validateTips receives those tips, or null when there are none.
            string returnValue = "";
            JObject sendRequest = new JObject();
            sendRequest["SwsxDm"] = "SXN022002201";
            sendRequest["Ssq"] = sb_ym;
            sendRequest["Sbpc"] = "";
            sendRequest["Jxsbflag"] = "N";
            JObject sendRequestData = new JObject();
            sendRequestData["Sxsqxx"] = sendRequest;
            sendRequestData["SwsxDm"] = "SXN022002201";
            sendRequestData["Jxsbflag"] = "N";
            // Sqxh is sent as an explicit JSON null rather than being left out.
            sendRequestData["Sqxh"] = null;
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", sendRequestData.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/submitMdtssb" + "?_=" + GetTimestamp();
            returnValue = submit.Submit();
            JObject response = JObject.Parse(returnValue);
            CheckResultError("正式申报提交", response);

            // Assigned before any branch so that the out parameter is set on every return path,
            // including the early true return.
            validateTips = null;
            // Treats both a missing sxsqValidateTip and a JSON null value as "no tips". In that
            // case the first post stands and true is returned.
            if (response["Response"]["Data"]["Result"]["sxsqValidateTip"] != null && response["Response"]["Data"]["Result"]["sxsqValidateTip"].Type != JTokenType.Null)
            {
                JArray validateTip = (JArray)response["Response"]["Data"]["Result"]["sxsqValidateTip"]["validateTips"];
                validateTips = validateTip;

                // With jxsbFlag set, any tip whose actionCode is not "0" aborts. For tips with
                // codes "0" and "1", the method throws on the second tip with its
                // validateResultTip text, and the "Y" post is never sent.
                if (jxsbFlag)
                {
                    for (int i = 0; i < validateTip.Count; i++)
                    {
                        if (validateTip[i]["actionCode"].Value<string>() != "0") throw new Exception(string.Format("正式申报提交失败：存在不可挑过疑点({0})！", validateTip[i]["validateResultTip"].Value<string>()));
                    }
                }

                // The form is built even when jxsbFlag is true. Because of the short-circuit ||,
                // ShowDialog is only called when jxsbFlag is false.
                ElectronicTaxCheckResultForm report = new ElectronicTaxCheckResultForm(sb_ym, validateTip);
                if (jxsbFlag || report.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    sendRequest = new JObject();
                    sendRequest["SwsxDm"] = "SXN022002201";
                    sendRequest["Ssq"] = sb_ym;
                    sendRequest["Sbpc"] = "";
                    sendRequest["Jxsbflag"] = "Y";
                    sendRequestData = new JObject();
                    sendRequestData["Sxsqxx"] = sendRequest;
                    sendRequestData["SwsxDm"] = "SXN022002201";
                    sendRequestData["Jxsbflag"] = "Y";
                    sendRequestData["Sqxh"] = null;
                    submit.ContentType = "application/json";
                    submit.Method = "POST";
                    submit.Encoding = Encoding.UTF8;
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", sendRequestData.ToString(Newtonsoft.Json.Formatting.None)));
                    submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/submitMdtssb" + "?_=" + GetTimestamp();
                    returnValue = submit.Submit();
                    response = JObject.Parse(returnValue);
                    CheckResultError("正式申报提交", response);
                    return true;
                }
                else
                {
                    // The user declined the tips, so only the "N" post was made. validateTips
                    // still holds the tips for the caller.
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 查询汇总表申报数据
        /// </summary>
        public DataTable GetMdtTssbShyd(string sb_ym)
        {
            // Delegates to GetAllShyd with the fixed code SXN022002201 and empty strings for its
            // second and fourth arguments.
            return GetAllShyd("SXN022002201", "", sb_ym, "");
        }
        #endregion

        #region 上传

        /// <summary>
        /// 上传免抵退税申报数据
        /// </summary>
        public void UploadMdtTssb(string sb_ym, DataSet data)
        {
            // Runs the same period and wbjbz checks as GetMdtTssbList before uploading anything.
            // Any failure throws before the first row is sent.
            CheckMdtTssb();

            #region 获取当前所属期

            string returnValue = "";
            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "GET";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/getJcYtxx/MDT_TSSB?_=" + GetTimestamp();
            returnValue = submit.Submit();
            JObject response = JObject.Parse(returnValue);
            CheckResultError("获取当前所属期数据", response);
            // The caller's sb_ym must equal the server's ssq string exactly, in the same format. A
            // mismatch throws and names the expected period.
            if (sb_ym != response["Response"]["Data"]["Result"]["ssq"].Value<string>()) throw new Exception(string.Format("所属期校验失败：当前所属期应为{0}。", response["Response"]["Data"]["Result"]["ssq"].Value<string>()));
            #endregion

            #region 获取文本件状态

            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "GET";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/getWbjData/SXN022002201?_=" + GetTimestamp();
            returnValue = submit.Submit();
            response = JObject.Parse(returnValue);
            CheckResultError("获取当前所属期状态", response);
            if (response["Response"]["Data"]["Result"] != null && response["Response"]["Data"]["Result"]["wbjbz"].Value<bool>()) throw new Exception(response["Response"]["Data"]["Result"]["msg"].Value<string>());
            #endregion


            #region 免抵退申报
            // The tables are looked up by the names "MdtTssb" and "MdtCksh". A missing table is
            // skipped. When both are present, MdtTssb rows are uploaded first.
            if (data.Tables["MdtTssb"] != null) UploadHwck(sb_ym, data.Tables["MdtTssb"]);
            #endregion

            #region 出口货物收汇情况表
            if (data.Tables["MdtCksh"] != null) UploadMdtCksh(sb_ym, data.Tables["MdtCksh"]);
            #endregion
        }

        /// <summary>
        /// 生成汇总表
        /// </summary>
        /// <param name="sb_ym">申报年月,如年月2019年10月则输入201910</param>
        public void MakeMdtTshzb(string sb_ym)
        {
            // Posts only the period; nothing is returned. A failure is detected only through
            // CheckResultError.
            CheckMdtTssb();

            string returnValue = "";
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            JObject sendRequestData = new JObject();
            sendRequestData["Ssq"] = sb_ym;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", sendRequestData.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/mdtSchzb" + "?_=" + GetTimestamp();
            returnValue = submit.Submit();
            JObject response = JObject.Parse(returnValue);
            CheckResultError("生成汇总表", response);
        }

        /// <summary>
        /// 免抵退税申报明细表删除
        /// </summary>
        /// <param name="uuidList">UUID列表</param>
        private void DeleteMdtTssb(JArray uuidList)
        {
            string returnValue = "";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/json";
            submit.Parameters.Clear();
            // The UUID array itself is the request body, not wrapped in an object, and every entry
            // is sent in one request.
            submit.Parameters.Add(new Parameter("", uuidList.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/cktmssb/mdt/v1/deleteMdtTssb" + "?_=" + GetTimestamp();
            returnValue = submit.Submit();
            JObject response = JObject.Parse(returnValue);
            CheckResultError("免抵退税申报明细表删除", response);
        }

        /// <summary>
        /// 免抵退税申报明细表删除
        /// </summary>
        /// <param name="sb_ym">申报年月</param>
        public void DeleteMdtTssb(string sb_ym)
        {
            // Deletes in batches of at most 20 entries per request. For example, 45 rows become
            // requests of 20, 20 and then 5 after the loop. Exactly 40 rows give two requests and
            // no trailing call. No rows give no request.
            DataTable dataSource = GetHwck(sb_ym);

            JArray deleteList = new JArray();
            for (int i = 0; i < dataSource.Rows.Count; i++)
            {
                JObject json = new JObject();
                json["Uuid"] = (string)dataSource.Rows[i]["uuid"];
                // In this first table each entry takes its period from the row's own sb_ym column,
                // not from the argument.
                json["Ssq"] = (string)dataSource.Rows[i]["sb_ym"];
                deleteList.Add(json);
                if (deleteList.Count % 20 == 0)
                {
                    DeleteMdtTssb(deleteList);
                    // A fresh array is started after each full batch so that entries already sent
                    // are not posted again.
                    deleteList = new JArray();
                }
            }

            if (deleteList.Count > 0) DeleteMdtTssb(deleteList);

            // The second table's deletions go through DeleteMdtCksh, with the same batch size of
            // 20, and use the argument as Ssq for every entry. They start only after every MdtTssb
            // batch has been sent.
            dataSource = GetMdtCksh(sb_ym);
            deleteList = new JArray();
            for (int i = 0; i < dataSource.Rows.Count; i++)
            {
                JObject json = new JObject();
                json["Uuid"] = (string)dataSource.Rows[i]["uuid"];
                json["Ssq"] = sb_ym;
                deleteList.Add(json);
                if (deleteList.Count % 20 == 0)
                {
                    DeleteMdtCksh(deleteList);
                    deleteList = new JArray();
                }
            }

            if (deleteList.Count > 0) DeleteMdtCksh(deleteList);
        }
        #endregion
    }
}
