/*
 * Methods of the partial WebTssb class that each drive one round-trip to the remote service
 * through the shared submit object. Each clears the submit parameters, builds a JSON body, sets
 * POST, UTF-8 and a URL relative to Address, submits, and parses the reply. A reply whose retcode
 * is not "000" becomes an exception carrying retmsg. Calls to fnService.srv wrap the body as
 * {svc_x:[...]} and read rows from data.svc_x[0].rows into a DataTable. Calls to
 * netRefundYunAction.do send a flat JSON object and mostly return nothing. Because submit is
 * shared, each call must reset what it sends.
 */
using System;
using System.Text;
using System.Data;
using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    /// <summary>
    /// PC广东退税商城
    /// </summary>
    public partial class WebTssb
    {
        /// <summary>
        /// 获取产品信息（客族）
        /// </summary>
        /// <returns>数据列表</returns>
        public DataTable GetCpinfo_KZ()
        {
            string rspText = "";
            JObject jsonIn = new JObject();

            JObject data = new JObject();
            // Both service keys get an array holding one empty object, but only the svc_10332
            // reply is read below.
            data.Add("svc_10307", new JArray(new JObject()));
            data.Add("svc_10332", new JArray(new JObject()));

            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", data.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10535";
            // Submit returns the raw response text, and JObject.Parse throws if that text is not a
            // JSON object.
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            // Any retcode other than "000" stops the method before a table is built, so callers
            // never see a partly filled result.
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());

            DataTable dtFoods = new DataTable();
            dtFoods.Columns.Add("cpcode", typeof(string));
            dtFoods.Columns.Add("kzlx", typeof(string));
            dtFoods.Columns.Add("kz_info", typeof(string));
            dtFoods.Columns.Add("st_date", typeof(DateTime));
            dtFoods.Columns.Add("end_date", typeof(DateTime));
            dtFoods.TableName = "cpcode_kz";
            dtFoods.AcceptChanges();
            // The cast throws InvalidCastException if rows is present but is not a JSON array.
            JArray mainArray = (JArray)jsonOut["data"]["svc_10332"][0]["rows"];
            for (int i = 0; i < mainArray.Count; i++)
            {
                DataRow dtRow = dtFoods.NewRow();
                // Every row gets the same cpcode, taken from this.Cpcode rather than from the
                // reply.
                dtRow["cpcode"] = this.Cpcode;
                dtRow["kzlx"] = mainArray[i]["gs_dj_cktmsdab_kz_kzlx"].Value<string>();
                dtRow["kz_info"] = mainArray[i]["gs_dj_cktmsdab_kz_kzxx"].Value<string>();
                // Convert.ToDateTime parses with the current culture. A JSON null gives a null
                // string and so DateTime.MinValue, while an empty or malformed string throws
                // FormatException and abandons the whole table.
                dtRow["st_date"] = Convert.ToDateTime(mainArray[i]["gs_dj_cktmsdab_kz_st_date"].Value<string>());
                dtRow["end_date"] = Convert.ToDateTime(mainArray[i]["gs_dj_cktmsdab_kz_end_date"].Value<string>());
                dtFoods.Rows.Add(dtRow);
            }
            return dtFoods;
        }

        /// <summary>
        /// 退税商城获取填补预算数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetPlan()
        {
            string rspText = "";
            JObject jsonIn = new JObject();
            // queryType "fillIn" is the only filter sent to svc_10464.
            jsonIn["queryType"] = "fillIn";

            JObject data = new JObject();
            // The filter object becomes the single element of the svc_10464 array, the same
            // wrapper shape the reply is read back from.
            data.Add("svc_10464", new JArray(jsonIn));
            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", data.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10808";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());

            // All ten columns are strings, so amounts and ratios arrive exactly as the server
            // formats them, with no numeric parsing.
            DataTable dtFoods = new DataTable();
            dtFoods.Columns.Add("id", typeof(string));
            dtFoods.Columns.Add("ss_nd", typeof(string));
            dtFoods.Columns.Add("ss_ny", typeof(string));
            dtFoods.Columns.Add("sbzt", typeof(string));
            dtFoods.Columns.Add("ckxse", typeof(string));
            dtFoods.Columns.Add("mdse", typeof(string));
            dtFoods.Columns.Add("ytse", typeof(string));
            dtFoods.Columns.Add("note", typeof(string));
            dtFoods.Columns.Add("ckhblv", typeof(string));
            dtFoods.Columns.Add("tshblv", typeof(string));
            dtFoods.AcceptChanges();
            JArray mainArray = (JArray)jsonOut["data"]["svc_10464"][0]["rows"];
            for (int i = 0; i < mainArray.Count; i++)
            {
                DataRow dtRow = dtFoods.NewRow();
                dtRow["id"] = mainArray[i]["dcb_tszbcs_ddbdckxq_id"].Value<string>();
                dtRow["ss_nd"] = mainArray[i]["dcb_tszbcs_ddbdckxq_tjnd"].Value<string>();
                dtRow["ss_ny"] = mainArray[i]["dcb_tszbcs_ddbdckxq_tjyf"].Value<string>();
                dtRow["sbzt"] = mainArray[i]["dcb_tszbcs_ddbdckxq_sbbz"].Value<string>();
                dtRow["ckxse"] = mainArray[i]["dcb_tszbcs_ddbdckxq_ckxse"].Value<string>();
                // The output column names differ from the server field suffixes here and below
                // (mdse from mde, ytse from tse, note from hbycyy). SavePlan reverses exactly this
                // renaming, so a GetPlan column name can be passed to it as dataName.
                dtRow["mdse"] = mainArray[i]["dcb_tszbcs_ddbdckxq_mde"].Value<string>();
                dtRow["ytse"] = mainArray[i]["dcb_tszbcs_ddbdckxq_tse"].Value<string>();
                dtRow["note"] = mainArray[i]["dcb_tszbcs_ddbdckxq_hbycyy"].Value<string>();
                dtRow["ckhblv"] = mainArray[i]["dcb_tszbcs_ddbdckxq_ckhblv"].Value<string>();
                dtRow["tshblv"] = mainArray[i]["dcb_tszbcs_ddbdckxq_tshblv"].Value<string>();
                dtFoods.Rows.Add(dtRow);
            }
            return dtFoods;
        }

        /// <summary>
        /// 保存退税商城获取填补预算数据
        /// </summary>
        /// <param name="ss_nd">申请年度</param>
        /// <param name="ss_ny">申请月度</param>
        /// <param name="dataName">dataName</param>
        /// <param name="dataValue">dataValue</param>
        public void SavePlan(string ss_nd, string ss_ny, string dataName, string dataValue)
        {
            string rspText = "";
            JObject jsonIn = new JObject();
            // The year and month identify which plan row is updated, and they are sent for every
            // dataName.
            jsonIn["tjnd"] = ss_nd;
            jsonIn["tjyf"] = ss_ny;
            // Translates a GetPlan column name into a numeric types code and a server field name.
            // For example, dataName "note" with value "x" sends types "9", dataFname "hbycyy" and
            // dataValue "x". A name with no case, such as "ckhblv" or "id", sends only tjnd and
            // tjyf.
            switch (dataName)
            {
                case "ckxse":
                    jsonIn["types"] = "4";
                    jsonIn["dataFname"] = "ckxse";
                    jsonIn["dataValue"] = dataValue;
                    break;
                case "mdse":
                    jsonIn["types"] = "6";
                    jsonIn["dataFname"] = "mde";
                    jsonIn["dataValue"] = dataValue;
                    break;
                case "ytse":
                    jsonIn["types"] = "5";
                    jsonIn["dataFname"] = "tse";
                    jsonIn["dataValue"] = dataValue;
                    break;
                case "note":
                    jsonIn["types"] = "9";
                    jsonIn["dataFname"] = "hbycyy";
                    jsonIn["dataValue"] = dataValue;
                    break;
            }
            this.submit.Parameters.Clear();
            // Unlike the fnService calls, this endpoint takes the flat object with no svc_
            // wrapper.
            this.submit.Parameters.Add(new Parameter("", jsonIn.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=185";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());
        }

        /// <summary>
        /// 存储退税商城自算申报计划
        /// </summary>
        public void ZssbPlan()
        {
            string rspText = "";
            JObject jsonIn = new JObject();
            // Both requests below send this empty JSON object. It is set once and reused because
            // Parameters is not cleared between them.
            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", jsonIn.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=186";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());

            // Only the URL changes for the second request. It runs only if srv=186 returned "000";
            // a failure on the first call throws before this line, and a failure here leaves the
            // first call already applied on the server.
            this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=187";
            rspText = this.submit.Submit();
            jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());
        }

        /// <summary>
        /// 存储退税商城删除申报计划
        /// </summary>
        public void DeletePlan()
        {
            string rspText = "";
            JObject jsonIn = new JObject();
            // Sends an empty object, so nothing in the request limits which plan data srv=188
            // deletes.
            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", jsonIn.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=188";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());
        }

        /// <summary>
        /// 平均分配率
        /// </summary>
        /// <param name="hgdjc_no">海关编码或生产厂主体编码</param>
        /// <param name="lj_date">离境日期</param>
        /// <returns>分配率</returns>
        public string GetJhfpl(string hgdjc_no, DateTime lj_date)
        {
            string rspText = "";
            JObject jsonIn = new JObject();
            jsonIn["jgmysch"] = hgdjc_no;
            // The date is sent as yyyy-MM-dd, independent of the current culture, and the time of
            // day is dropped.
            jsonIn["ckrq"] = lj_date.ToString("yyyy-MM-dd");
            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", jsonIn.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=125";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());
            // Unlike the table-returning calls, the rate is read from the top level of the reply
            // rather than from a data section. It is returned as the raw string without numeric
            // conversion.
            return jsonOut["jhfplv"].Value<string>();

        }

        /// <summary>
        /// 上传离线申报数据文件
        /// </summary>
        /// <param name="sbywb_dm">申报业务类型代码</param>
        /// <param name="filename">文件名</param>
        public void UploadOfflineTssb(string sbywb_dm, string filename)
        {

            try
            {
                // Only the empty string is rejected here. Throwing inside the try still runs the
                // finally block below.
                if (sbywb_dm == "")
                    throw new Exception("申报业务类型代码不能为空！");
                string rspText = "";
                // Clears any JSON body left by an earlier call so that only the file goes out with
                // this request.
                this.submit.Parameters.Clear();
                // The file is added under the form field name "file". FileParameters is not
                // cleared before the add, so any file still attached would go out too, and the
                // finally block is what keeps that list empty between calls.
                this.submit.FileParameters.Add(new Parameter("file", filename));
                this.submit.Method = "POST";
                this.submit.Encoding = Encoding.UTF8;
                // The business type code travels in the query string as attachData rather than in
                // the request body.
                this.submit.ActionPageString = this.Address + "apps/netRefundYun/importLxbXml.do?attachData=" + sbywb_dm;
                rspText = this.submit.Submit();
                JObject jsonOut = JObject.Parse(rspText);
                if (jsonOut["retcode"].Value<string>() != "000")
                    throw new Exception(jsonOut["retmsg"].Value<string>());

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and on every failure path. It keeps the uploaded file out of
                // later calls, which only clear Parameters.
                this.submit.FileParameters.Clear();
            }
        }

        /// <summary>
        /// 删除离线申报上传记录
        /// </summary>
        /// <param name="sbid">申报ID</param>
        public void DeleteOfflineTssb(string sbid)
        {

            string rspText = "";
            JObject jsonIn = new JObject();
            // sbid is the only field sent, and it selects the upload record to delete.
            jsonIn["sbid"] = sbid;
            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", jsonIn.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=9901";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());
        }

        /// <summary>
        /// 获取商城离线申报上传列表
        /// </summary>
        /// <returns>商城离线申报上传列表数据</returns>
        public DataTable GetOfflineTssbList()
        {

            string rspText = "";
            JObject jsonIn = new JObject();
            // Requests only page 1 with page size 20 in ascending order. No further pages are
            // fetched, so the table holds only what the server returns for that first page.
            jsonIn["pageno__"] = "1";
            jsonIn["pagesize__"] = "20";
            // An empty sortname leaves the choice of sort column to the server.
            jsonIn["sortname__"] = "";
            jsonIn["sortorder__"] = "asc";

            JObject data = new JObject();
            data.Add("svc_10497", new JArray(jsonIn));

            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", data.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "/core/fnService.srv?fn=10847";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());

            // Unlike GetCpinfo_KZ, the date columns cjrq and fkrq stay as strings, so a missing or
            // odd date cannot break the table build.
            DataTable dtFoods = new DataTable();
            dtFoods.Columns.Add("id", typeof(string));
            dtFoods.Columns.Add("sbywb_dm", typeof(string));
            dtFoods.Columns.Add("sbywb_mc", typeof(string));
            dtFoods.Columns.Add("sb_ym", typeof(string));
            dtFoods.Columns.Add("sb_pc", typeof(string));
            dtFoods.Columns.Add("cjrq", typeof(string));
            dtFoods.Columns.Add("fkrq", typeof(string));
            dtFoods.Columns.Add("fkxx", typeof(string));
            dtFoods.Columns.Add("download", typeof(string));
            dtFoods.AcceptChanges();
            JArray mainArray = (JArray)jsonOut["data"]["svc_10497"][0]["rows"];
            for (int i = 0; i < mainArray.Count; i++)
            {
                DataRow dtRow = dtFoods.NewRow();
                dtRow["id"] = mainArray[i]["lxb_sblr_id"].Value<string>();
                dtRow["sbywb_dm"] = mainArray[i]["lxb_sblr_sbywb_dm"].Value<string>();
                // The name column is not read from the reply. It is derived by passing the row's
                // business type code through GetSbywb_mc, so every row costs that extra lookup.
                dtRow["sbywb_mc"] = GetSbywb_mc(mainArray[i]["lxb_sblr_sbywb_dm"].Value<string>());
                dtRow["sb_ym"] = mainArray[i]["lxb_sblr_sssq"].Value<string>();
                dtRow["sb_pc"] = mainArray[i]["lxb_sblr_sbpc"].Value<string>();
                dtRow["cjrq"] = mainArray[i]["lxb_sblr_cjrq"].Value<string>();
                dtRow["fkrq"] = mainArray[i]["lxb_sblr_fkrq"].Value<string>();
                dtRow["fkxx"] = mainArray[i]["lxb_sblr_fkxx"].Value<string>();
                dtRow["download"] = mainArray[i]["lxb_sblr_download"].Value<string>();
                dtFoods.Rows.Add(dtRow);
            }
            return dtFoods;
        }

        /// <summary>
        /// 离线申报预申报
        /// </summary>
        /// <param name="sbid">申报ID</param>
        public void OfflineTssbYs(string sbid)
        {

            string rspText = "";
            JObject jsonIn = new JObject();
            jsonIn["sbid"] = sbid;
            // This method and OfflineTssbZssb post to the same srv=9902 endpoint with the same
            // sbid. They differ only in sbtype, which is "YSB" here.
            jsonIn["sbtype"] = "YSB";
            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", jsonIn.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=9902";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());
        }
        /// <summary>
        /// 离线申报自算申报
        /// </summary>
        /// <param name="sbid">申报ID</param>
        public void OfflineTssbZssb(string sbid)
        {

            string rspText = "";
            JObject jsonIn = new JObject();
            jsonIn["sbid"] = sbid;
            // sbtype "ZSSB" is the only difference from OfflineTssbYs, so the server chooses the
            // action from this field.
            jsonIn["sbtype"] = "ZSSB";
            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("", jsonIn.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=9902";
            rspText = this.submit.Submit();
            JObject jsonOut = JObject.Parse(rspText);
            if (jsonOut["retcode"].Value<string>() != "000")
                throw new Exception(jsonOut["retmsg"].Value<string>());
        }

    }

}
