/*
 * Sends JSON POST requests through the shared submit object to upload the MtsTssb, MtsTsjh,
 * MtsCksh and MtsTzsb tables, check that a period and batch have not been filed, submit the filing
 * and delete uploaded rows by uuid. It also reads back the check items the service returns. Every
 * request follows one pattern: set method, encoding and content type, clear Parameters, add the
 * JSON body as one unnamed parameter, set the URL, call Submit, then parse the reply and pass it
 * to CheckResultError before any field is read. Because submit is shared, each request clears
 * Parameters so the previous body does not stay in the list. The upload methods validate the month
 * and the two required tables, fill two MtsTsjh columns from MtsTssb, run the period check and
 * then upload; SubmitMtsTssb is the later step that submits and may resubmit.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;
using Newtonsoft.Json.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.InteropServices;
using JalteRel;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxTssb
    {

        /// <summary>
        /// Collects every doubt item for a period and batch in two paged passes over GetShyd, first
        /// with YdjbDm "E" and then with "W". It returns one table named shyd holding the E rows
        /// followed by the W rows. Each record's ssq, sbpc, glh, sbxh, ydbh, shdxmc, ydjbDm, ydnr
        /// and ktgydbz fields fill the nine string columns in that order.
        /// </summary>
        private DataTable GetAllShyd(string swsxDm,string sbwjuuid, string sb_ym, string sb_pc)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("sb_ym", Type.GetType("System.String"));
            dt.Columns.Add("sb_pc", Type.GetType("System.String"));
            dt.Columns.Add("ldlp_no", Type.GetType("System.String"));
            dt.Columns.Add("sb_no", Type.GetType("System.String"));
            dt.Columns.Add("ydcode", Type.GetType("System.String"));
            dt.Columns.Add("err_obj", Type.GetType("System.String"));
            dt.Columns.Add("err_lev", Type.GetType("System.String"));
            dt.Columns.Add("err_msg", Type.GetType("System.String"));
            dt.Columns.Add("pass_flag", Type.GetType("System.String"));
            dt.TableName = "shyd";
            dt.AcceptChanges();

            JObject parameterObj = null;

            //获取错误类疑点
            JObject dataJson = null;
            string RequestResult = "";


            int pageindex = 1;
            int total = 0;

            // Pages of 50 records are fetched until the accumulated row count reaches the total
            // the service reports, which is re-read on every page. For example, a total of 120
            // takes pages 1, 2 and 3 (50, 100, then 120 rows) and stops after the third.
            do
            {
                // Cleared before GetShyd builds its request, so no earlier body is left in the
                // shared submit object.
                submit.Parameters.Clear();
                parameterObj = new JObject();
                parameterObj["Shdxmc"] = "";
                parameterObj["Sbwjuuid"] = sbwjuuid;
                parameterObj["Ydhj"] = false;
                parameterObj["ZjztList"] = new JArray();
                parameterObj["IsSjzjSelectSsq"] = false;
                parameterObj["Sbpc"] = sb_pc;
                parameterObj["Ssq"] = sb_ym;
                parameterObj["SwsxDm"] = swsxDm;
                parameterObj["SbxhZjcx"] = "";
                parameterObj["Sbxh"] = "";
                parameterObj["PageIndex"] = pageindex;
                parameterObj["PageSize"] = 50;
                parameterObj["YdjbDm"] = "E";
                RequestResult = GetShyd(parameterObj.ToString(Formatting.None));
                dataJson = JObject.Parse(RequestResult);

                CheckResultError("获取错误类疑点", dataJson);

                // Indexing a missing Response, Data or Result key yields a null token, and the
                // next index on it throws a NullReferenceException.
                total = dataJson["Response"]["Data"]["Result"]["total"].Value<int>();

                JArray records = (JArray)dataJson["Response"]["Data"]["Result"]["records"];
                // A total of 0 also ends here, because its first page comes back with no records.
                if (records.Count == 0)
                {
                    break;
                }

                for (int i = 0; i < records.Count; i++)
                {
                    DataRow rows = dt.NewRow();
                    rows["sb_ym"] = records[i]["ssq"].Value<string>();
                    rows["sb_pc"] = records[i]["sbpc"].Value<string>();
                    // A null glh is stored as an empty string, so ldlp_no always holds text; the
                    // other fields are copied as given.
                    if (records[i]["glh"].Value<string>() != null)
                        rows["ldlp_no"] = records[i]["glh"].Value<string>();
                    else
                        rows["ldlp_no"] = "";
                    rows["sb_no"] = records[i]["sbxh"].Value<string>();
                    rows["ydcode"] = records[i]["ydbh"].Value<string>();
                    rows["err_obj"] = records[i]["shdxmc"].Value<string>();
                    rows["err_lev"] = records[i]["ydjbDm"].Value<string>();
                    rows["err_msg"] = records[i]["ydnr"].Value<string>();
                    rows["pass_flag"] = records[i]["ktgydbz"].Value<string>();
                    dt.Rows.Add(rows);
                }

                pageindex++;

            } while (dt.Rows.Count < total);

            // The counters are reset and W rows go into a clone of dt because the loop condition
            // compares this pass's own row count with its own total. For example, counting in dt
            // with 60 E rows and a W total of 100 would stop after the first W page (110 ≥ 100),
            // keeping only 50 of the 100 W rows.
            pageindex = 1;
            total = 0;
            DataTable dt1 = dt.Clone();

            do
            {
                submit.Parameters.Clear();
                parameterObj = new JObject();
                parameterObj["Shdxmc"] = "";
                parameterObj["Sbwjuuid"] = sbwjuuid;
                parameterObj["Ydhj"] = false;
                parameterObj["ZjztList"] = new JArray();
                parameterObj["IsSjzjSelectSsq"] = false;
                parameterObj["Sbpc"] = sb_pc;
                parameterObj["Ssq"] = sb_ym;
                parameterObj["SwsxDm"] = swsxDm;
                parameterObj["SbxhZjcx"] = "";
                parameterObj["Sbxh"] = "";
                parameterObj["PageIndex"] = pageindex;
                parameterObj["PageSize"] = 50;
                parameterObj["YdjbDm"] = "W";
                RequestResult = GetShyd(parameterObj.ToString(Formatting.None));
                dataJson = JObject.Parse(RequestResult);

                CheckResultError("获取警告类疑点", dataJson);

                total = dataJson["Response"]["Data"]["Result"]["total"].Value<int>();

                JArray records = (JArray)dataJson["Response"]["Data"]["Result"]["records"];
                // Like the error-level pass, an empty page stops the loop, so a total that
                // overstates the records cannot loop forever here.
                if (records.Count == 0)
                {
                    break;
                }

                for (int i = 0; i < records.Count; i++)
                {
                    DataRow rows = dt1.NewRow();
                    rows["sb_ym"] = records[i]["ssq"].Value<string>();
                    rows["sb_pc"] = records[i]["sbpc"].Value<string>();
                    if (records[i]["glh"].Value<string>() != null)
                        rows["ldlp_no"] = records[i]["glh"].Value<string>();
                    else
                        rows["ldlp_no"] = "";
                    rows["sb_no"] = records[i]["sbxh"].Value<string>();
                    rows["ydcode"] = records[i]["ydbh"].Value<string>();
                    rows["err_obj"] = records[i]["shdxmc"].Value<string>();
                    rows["err_lev"] = records[i]["ydjbDm"].Value<string>();
                    rows["err_msg"] = records[i]["ydnr"].Value<string>();
                    rows["pass_flag"] = records[i]["ktgydbz"].Value<string>();
                    dt1.Rows.Add(rows);
                }

                pageindex++;

            } while (dt1.Rows.Count < total);

            // The schema defines no primary key, so Merge appends the W rows after the E rows
            // rather than matching them.
            dt.Merge(dt1);

            return dt;

        }

        /// <summary>
        /// Fetches doubt items for an MTS period and batch with the fixed SwsxDm code used
        /// throughout this file and an empty Sbwjuuid.
        /// </summary>
        public DataTable GetMtsTssbShyd(string sb_ym, string sb_pc)
        {
           return GetAllShyd("SXN022002301","", sb_ym, sb_pc);
        }

        /// <summary>
        /// Submits the filing with Jxsbflag "N". If the reply carries validate tips, they are
        /// returned through validateTips, and the filing is sent again with Jxsbflag "Y" only when
        /// jxsbFlag is true or the user confirms the dialog. Returns true when no tips came back or
        /// the resubmission was made, and false when the user declines. validateTips stays null in
        /// the no-tip case.
        /// </summary>
        public bool SubmitMtsTssb(string sb_ym,string sb_pc, decimal ytse,out JArray validateTips,bool jxsbFlag)
        {
            JObject dataJson;
            JObject parameterObj;
            String RequestResult = "";


            //获取申报数据
            JObject fixedProp = new JObject();
            fixedProp["Flzlbsfs"] = "1";

            JObject nsrdjObj = new JObject();
            nsrdjObj["Ssq"] = sb_ym;
            nsrdjObj["Sbpc"] = sb_pc;
            nsrdjObj["TseSum"] = ytse;
            nsrdjObj["SwsxDm"] = "SXN022002301";
            nsrdjObj["FlzlxxDTO"] = fixedProp;
            nsrdjObj["Jxsbflag"] = "N";


            parameterObj = new JObject();

            parameterObj["Sxsqxx"] = new JArray() { nsrdjObj };
            parameterObj["SwsxDm"] = "SXN022002301";
            parameterObj["Jxsbflag"] = "N";
            parameterObj["Ssq"] = "";
            parameterObj["Sbpc"] = "";

            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.Parameters.Clear();
            // The body is a single parameter with an empty name holding the compact JSON text.
            submit.Parameters.Add(new Parameter("",parameterObj.ToString(Formatting.None)));

            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/submitMtsTssb?_=" + GetTimestamp();//函数，生成随机数即可,

            RequestResult = submit.Submit();
            dataJson = JObject.Parse(RequestResult);

            CheckResultError("正式申报提交", dataJson);

            validateTips = null;
            // A missing sxsqValidateTip key and a JSON null both count as no tips, and the method
            // then returns true at once.
            if (dataJson["Response"]["Data"]["Result"][0]["sxsqValidateTip"] != null && dataJson["Response"]["Data"]["Result"][0]["sxsqValidateTip"].Type != JTokenType.Null)
            {
                JArray ydsbArr = (JArray)dataJson["Response"]["Data"]["Result"][0]["sxsqValidateTip"]["validateTips"];
                validateTips = ydsbArr;///返回疑点信息
                // With jxsbFlag set, any tip whose actionCode is not "0" throws with its
                // validateResultTip, so the resubmission is reached only when every tip has code
                // "0". For example, codes "0","0" pass, while "0","1" throws on the second tip.
                if(jxsbFlag)
                {
                    for (int i = 0; i < ydsbArr.Count; i++)
                    {
                        if (ydsbArr[i]["actionCode"].Value<string>() != "0")
                        {
                           throw new Exception(string.Format("正式申报提交失败：存在不可挑过疑点({0})！", ydsbArr[i]["validateResultTip"].Value<string>()));
                        }
                    }
                }
                
                // The form is built from the tips whatever the flag, but ShowDialog runs only when
                // jxsbFlag is false, because the || test stops at a true flag.
                ElectronicTaxCheckResultForm form = new ElectronicTaxCheckResultForm(sb_ym, sb_pc,ydsbArr);
                if(jxsbFlag||form.ShowDialog()==System.Windows.Forms.DialogResult.OK)
                {
                    //重新申报
                    fixedProp = new JObject();
                    fixedProp["Flzlbsfs"] = "1";


                    // The resubmission repeats the first request with Jxsbflag "Y" both in the
                    // item and at the top level. Its reply only goes through CheckResultError, and
                    // no tips are read from it.
                    nsrdjObj = new JObject();
                    nsrdjObj["Ssq"] = sb_ym;
                    nsrdjObj["Sbpc"] = sb_pc;
                    nsrdjObj["TseSum"] = ytse;
                    nsrdjObj["SwsxDm"] = "SXN022002301";
                    nsrdjObj["FlzlxxDTO"] = fixedProp;
                    nsrdjObj["Jxsbflag"] = "Y";

                    parameterObj = new JObject();
                    parameterObj["Sxsqxx"] = new JArray() { nsrdjObj };
                    parameterObj["SwsxDm"] = "SXN022002301";
                    parameterObj["Jxsbflag"] = "Y";
                    parameterObj["Ssq"] = "";
                    parameterObj["Sbpc"] = "";

                    submit.ContentType = "application/json";
                    submit.Method = "POST";
                    submit.Encoding = Encoding.UTF8;
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", parameterObj.ToString(Formatting.None)));

                    submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/submitMtsTssb?_=" + GetTimestamp();//函数，生成随机数即可,

                    RequestResult = submit.Submit();
                    dataJson = JObject.Parse(RequestResult);

                    CheckResultError("正式申报提交", dataJson);

                    return true;
                }

                // Reached when the dialog closes with anything other than OK; validateTips still
                // holds the tips for the caller.
                return false;

            }
            return true;
        }

        #region MTS台账上传接口


        /// <summary>
        /// Synchronous upload. It validates the input, fills MtsTsjh's two type columns from
        /// MtsTssb and confirms the period and batch are unfiled. It then uploads MtsTssb, then
        /// MtsTsjh, then MtsCksh when that table exists and has rows, one after another.
        /// </summary>
        public void UploadMtsTssb(string sb_ym, string sb_pc, DataSet data)
        {
            // CheckMtsTssb runs before anything else. The next test parses sb_ym plus "01" as
            // yyyyMMdd and rejects a month whose first day falls after today: the current month
            // passes and next month throws. An sb_ym that is not yyyyMM makes ParseExact throw a
            // FormatException.
            CheckMtsTssb();

            //检测申报月份不能大于当前月份
            if(DateTime.Now.Date.CompareTo(DateTime.ParseExact(sb_ym+"01","yyyyMMdd",null))<0)
            {
                throw new Exception("申报年月的月份不能大于当前年月！");
            }

            JObject dataJson;
            JObject parameterObj;

            String RequestResult = "";

            DataTable Tsjh = null;
            DataTable Tssb = null;


            // Both required tables are looked up by name, and a missing or empty one throws before
            // any request is sent.
            Tsjh = data.Tables["MtsTsjh"];
            Tssb = data.Tables["MtsTssb"];

            if (Tsjh == null || Tsjh.Rows.Count == 0)
                throw new Exception("进货明细表为空！");

            if (Tssb == null || Tssb.Rows.Count == 0)
                throw new Exception("出口明细表为空！");

            
            //补齐进货明细的相关统计口径测提文号
            Tsjh.Columns.Add("cktmsywlxdmjh", typeof(string));
            // Both columns are added to the caller's table and stay there. Passing a DataSet whose
            // MtsTsjh already has them makes Columns.Add throw a DuplicateNameException.
            Tsjh.Columns.Add("cktmsywlxmcjh", typeof(string));

            foreach (DataRow r in Tsjh.Rows)
            {
                // Each MtsTsjh row takes the two type values from the first MtsTssb row with the
                // same glh. Single quotes are doubled for the Select filter, so a glh of A'1 is
                // matched with glh='A''1'. A DBNull glh fails the string cast with an
                // InvalidCastException, and a glh with no match throws naming it.
                DataRow[] rows = Tssb.Select(string.Format("glh='{0}'", ((string)r["glh"]).Replace("'", "''")));

                if (rows.Length == 0)
                    throw new Exception(string.Format("出口明细表关联号未找到（关联号：{0}）！", (string)r["glh"]));
                else
                {
                    r["cktmsywlxdmjh"] = rows[0]["cktmsywlxdmjh"];
                    r["cktmsywlxmcjh"] = rows[0]["cktmsywlxmcjh"];
                }
            }


            //检测所属月份和批次是否已存在，如存在退出
            RequestResult = "";
            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;

            submit.Parameters.Clear();
            parameterObj = new JObject();
            parameterObj["Ssq"] = sb_ym;
            parameterObj["Sbpc"] = sb_pc;
            parameterObj["YwTableKey"] = "MTS_TSSB";
            parameterObj["SwsxDm"] = "SXN022002301";
            submit.Parameters.Add(new Parameter("",parameterObj.ToString(Formatting.None)));

            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/check/ssqSbpcYsb?_=" + GetTimestamp();//函数，生成随机数即可,
            RequestResult = submit.Submit();
            dataJson = JObject.Parse(RequestResult);

            CheckResultError("所属期、批次校验", dataJson);

            // Result is read as a boolean: true lets the upload continue, and false throws because
            // the period and batch are already filed. After this check MtsTssb is uploaded before
            // MtsTsjh.
            if (!(bool)(dataJson["Response"]["Data"]["Result"]))
                throw new Exception(string.Format("该所属期({0})及批次({1})已申报，请确认后填报。", sb_ym, sb_pc));

            //先上传申报数据
            UploadTssb(sb_ym, sb_pc, Tssb);

            //上传进货明细数据
            UploadTsjhb(sb_ym, sb_pc, Tsjh);

            //上传出口收汇表
            if(data.Tables["MtsCksh"]!=null&&data.Tables["MtsCksh"].Rows.Count>0)
                UploadMtsCksh(sb_ym, sb_pc, data.Tables["MtsCksh"]);

        }

        private void Callback(IAsyncResult ar)
        {
           
        }

        //异步上传
        public void UploadMtsTssbAsync(string sb_ym, string sb_pc, DataSet data)
        {

            // Runs the same checks, column filling and period check as UploadMtsTssb; only the
            // upload step differs.
            CheckMtsTssb();

            //检测申报月份不能大于当前月份
            if (DateTime.Now.Date.CompareTo(DateTime.ParseExact(sb_ym + "01", "yyyyMMdd", null)) < 0)
            {
                throw new Exception("申报年月的月份不能大于当前年月！");
            }

           

            JObject dataJson;
            JObject parameterObj;

            String RequestResult = "";

            DataTable Tsjh = null;
            DataTable Tssb = null;
       


            Tsjh = data.Tables["MtsTsjh"];
            Tssb = data.Tables["MtsTssb"];
            

            if (Tsjh == null || Tsjh.Rows.Count == 0)
                throw new Exception("进货明细表为空！");

            if (Tssb == null || Tssb.Rows.Count == 0)
                throw new Exception("出口明细表为空！");

            //补齐进货明细的相关统计口径测提文号
            Tsjh.Columns.Add("cktmsywlxdmjh", typeof(string));
            Tsjh.Columns.Add("cktmsywlxmcjh", typeof(string));

            foreach (DataRow r in Tsjh.Rows)
            {
                DataRow[] rows = Tssb.Select(string.Format("glh='{0}'", ((string)r["glh"]).Replace("'", "''")));

                if (rows.Length == 0)
                    throw new Exception(string.Format("出口明细表关联号未找到（关联号：{0}）！", (string)r["glh"]));
                else
                {
                    r["cktmsywlxdmjh"] = rows[0]["cktmsywlxdmjh"];
                    r["cktmsywlxmcjh"] = rows[0]["cktmsywlxmcjh"];
                }
            }


            //检测所属月份和批次是否已存在，如存在退出
            RequestResult = "";
            submit.Parameters.Clear();
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;

            submit.Parameters.Clear();
            parameterObj = new JObject();
            parameterObj["Ssq"] = sb_ym;
            parameterObj["Sbpc"] = sb_pc;
            parameterObj["YwTableKey"] = "MTS_TSSB";
            parameterObj["SwsxDm"] = "SXN022002301";
            submit.Parameters.Add(new Parameter("", parameterObj.ToString(Formatting.None)));

            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/v1/basic/zhfw/check/ssqSbpcYsb?_=" + GetTimestamp();//函数，生成随机数即可,
            RequestResult = submit.Submit();
            dataJson = JObject.Parse(RequestResult);

            CheckResultError("所属期、批次校验", dataJson);

            if (!(bool)(dataJson["Response"]["Data"]["Result"]))
                throw new Exception(string.Format("该所属期({0})及批次({1})已申报，请确认后填报。", sb_ym, sb_pc));

            // The three uploads are wrapped in DUploadMtsTssb delegates taking period, batch and a
            // table, so they can be started with BeginInvoke.
            DUploadMtsTssb delTsjh = new DUploadMtsTssb(UploadTsjhb);
            DUploadMtsTssb delTssb = new DUploadMtsTssb(UploadTssb);
            DUploadMtsTssb delCksh = new DUploadMtsTssb(UploadMtsCksh);

            IAsyncResult arTsjh = null, arTssb = null, arCksh = null;

            try
            {
                // MtsTssb and MtsTsjh start together. MtsCksh, when present, is started and waited
                // for while the other two run. EndInvoke then waits for MtsTssb and MtsTsjh and
                // rethrows any exception either one raised. MtsTzsb is uploaded last, on the
                // calling thread, only after all the others have finished.
                arTssb = delTssb.BeginInvoke(sb_ym, sb_pc, Tssb, null, null);
                arTsjh = delTsjh.BeginInvoke(sb_ym, sb_pc, Tsjh, null, null);

                if (data.Tables["MtsCksh"] != null && data.Tables["MtsCksh"].Rows.Count > 0)
                {
                    arCksh = delCksh.BeginInvoke(sb_ym, sb_pc, data.Tables["MtsCksh"], null, null);
                    delCksh.EndInvoke(arCksh);
                }

                delTssb.EndInvoke(arTssb);
                delTsjh.EndInvoke(arTsjh);

                if (data.Tables["MtsTzsb"] != null && data.Tables["MtsTzsb"].Rows.Count > 0)
                    UploadMtsTzsb(sb_ym, sb_pc, data.Tables["MtsTzsb"]);
            }
            catch (Exception ex)
            {
                //等待所有上传结束
                if (arTssb != null && !arTssb.IsCompleted)
                    arTssb.AsyncWaitHandle.WaitOne();

                if (arTsjh != null && !arTsjh.IsCompleted)
                    arTsjh.AsyncWaitHandle.WaitOne();

                if (arCksh != null && !arCksh.IsCompleted)
                    arCksh.AsyncWaitHandle.WaitOne();

                // A null result belongs to an upload that was never started, so the checks above
                // skip it; the exception rethrown is the one caught first.
                throw ex;
            }

        }

        /// <summary>
        /// Deletes uploaded MtsTssb rows; the JArray of uuids is sent as the whole request body.
        /// </summary>
        private void DeleteTssb(JArray uuidList)
        {
            
            String RequestResult = "";
            JObject dataJson;

            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/json";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("",uuidList.ToString(Formatting.None)));

            
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/deleteMtsTssb?_=" + GetTimestamp();//函数，生成随机数即可,
            RequestResult = submit.Submit();
            dataJson = JObject.Parse(RequestResult);

            CheckResultError("出口明细表删除", dataJson);

            
        }

        /// <summary>
        /// Same request shape as DeleteTssb, aimed at the MtsTsjh delete endpoint.
        /// </summary>
        private void DeleteTsjhb(JArray uuidList)
        {
            String RequestResult = "";
            JObject dataJson;

            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/json";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("",uuidList.ToString(Formatting.None)));

            
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/deleteMtsTsjh?_=" + GetTimestamp();//函数，生成随机数即可,
            RequestResult = submit.Submit();
            dataJson = JObject.Parse(RequestResult);

            CheckResultError("进货明细表删除", dataJson);

           
        }

        /// <summary>
        /// Same request shape, aimed at the MtsCksh delete endpoint, with its own label passed to
        /// CheckResultError.
        /// </summary>
        private void DeleteMtsCksh(JArray uuidList)
        {
            String RequestResult = "";
            JObject dataJson;

            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/json";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", uuidList.ToString(Formatting.None)));


            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/deleteMtsCksh?_=" + GetTimestamp();//函数，生成随机数即可,
            RequestResult = submit.Submit();
            dataJson = JObject.Parse(RequestResult);

            CheckResultError("出口收汇表删除", dataJson);

         
        }

        /// <summary>
        /// Same request shape, aimed at the MtsTzsb delete endpoint.
        /// </summary>
        private void DeleteMtsTzsb(JArray uuidList)
        {
            String RequestResult = "";
            JObject dataJson;

            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ContentType = "application/json";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", uuidList.ToString(Formatting.None)));


            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/deleteMtsTzsb?_=" + GetTimestamp();//函数，生成随机数即可,
            RequestResult = submit.Submit();
            dataJson = JObject.Parse(RequestResult);

            CheckResultError("调整申报表删除", dataJson);


        }

        #endregion



    }
}
