/*
 * Reads data for the logged-in exporter from the export tax refund web service and returns each
 * result set as a DataTable. The paged readers share one loop: build a JSON query with PageIndex
 * and a page size of 50, POST it to Address on port 8443 with the session's cookieContainer and a
 * timestamp in the _ parameter, pass the reply to CheckResultError, then copy
 * Response.Data.Result.records into rows stamped with cpcode. GetCpinfo sends no request of its
 * own. It flattens the cached cpinfo JSON, plus whatever ReadLoginNsrxx and ReadLoginJyxx leave in
 * nsrxx and jyxx, into a single row.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Text;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 税务系统-出口退(免)税系统
    /// </summary>
    public partial class ElectronicTaxTssb
    {
        /// <summary>
        /// 获取出口收汇核销单明细表数据
        /// </summary>
        /// <param name="sb_ym">申报年月，例如201908</param>
        /// <param name="sb_pc">申报批次号，例如2</param>
        /// <returns></returns>
        private DataTable GetMtsCksh(string sb_ym, string sb_pc)
        {
            // Each call builds its own WebSubmit and gives it this instance's cookieContainer, so
            // the request carries the cookies already held there.
            WebSubmit submit = new WebSubmit();
            submit.CookieContainer = cookieContainer;
            DataTable dt = CreateMtsCkshTable();

            JObject obj, obj_id;
            JArray Data;

            string str = "";
            int pageIndex = 1;
            int total = 0;

            // The loop requests page after page until the row count reaches the total reported by
            // the service. For example, with total 120 and 50 rows per page, the table holds 50,
            // 100 and then 120 rows, and the loop stops after the third request.
            do
            {
                obj_id = new JObject();
                obj_id["Ssq"] = sb_ym;  //申报年月，例如201908
                obj_id["Sbpc"] = sb_pc; //申报批次号，例如2
                obj_id["Pzhm2"] = "";
                obj_id["Ckfph"] = "";
                obj_id["Dlckhwzmhm"] = "";
                obj_id["Ckbgdh"] = "";
                // PageIndex starts at 1 and goes up by one after each non-empty page. PageSize
                // stays fixed at 50.
                obj_id["PageIndex"] = pageIndex;
                obj_id["PageSize"] = 50;
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;  //要提交的代码编码方式
                submit.ContentType = "application/json";
                // The same submit object is reused for every page, so Clear drops the previous
                // page's body before the new one is added.
                submit.Parameters.Clear();
                // The whole compact JSON query goes in as a single unnamed parameter, which
                // matches the application/json content type set above.
                submit.Parameters.Add(new Parameter("", obj_id.ToString(Newtonsoft.Json.Formatting.None)));
                // Address loses any trailing slash before ":8443" is appended, so Address must
                // hold a scheme and host without a port. The timestamp in _ makes each request URL
                // differ.
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/queryMtsCkshPage?_=" + GetTimestamp();
                str = submit.Submit();

                obj = JObject.Parse(str);
                // The reply is handed to CheckResultError with a label for this step before any of
                // its fields are read.
                CheckResultError("获取出口收汇表数据", obj);
                // The total is read again on every page, so the loop bound always follows the
                // latest reply.
                total = obj["Response"]["Data"]["Result"]["total"].Value<int>();
                Data = (JArray)obj["Response"]["Data"]["Result"]["records"];

                // An empty page ends the loop even if the row count is still below the total, so a
                // total the service never fills cannot keep the loop requesting forever. When
                // total is 0, the first reply is normally empty and the table comes back with no
                // rows.
                if (Data.Count == 0)
                {
                    break;
                }

                for (int i = 0; i < Data.Count; i++)
                {
                    DataRow row = dt.NewRow();

                    row["uuid"] = Data[i]["uuid"].Value<string>();
                    row["cpcode"] = cpcode;
                    row["sb_ym"] = Data[i]["ssq"].Value<string>();
                    row["sb_pc"] = Data[i]["sbpc"].Value<string>();
                    row["sb_no"] = Data[i]["sbxh"].Value<string>();
                    row["inv_no"] = Data[i]["ckfph"].Value<string>();
                    // The customs declaration and agent proof numbers go through Server.IsNull
                    // with an empty-string fallback. The other fields are copied as returned.
                    row["bgd_no"] = Server.IsNull(Data[i]["ckbgdh"].Value<string>(), "");
                    row["dlzm_no"] = Server.IsNull(Data[i]["dlckhwzmhm"].Value<string>(), "");

                    dt.Rows.Add(row);

                }
                pageIndex += 1;
            } while (dt.Rows.Count < total);
            return dt;
        }

        /// <summary>
        /// 创建调整申报表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateMtsTzsbTable()
        {
            DataTable dt = new DataTable();

            // Every column is a string that defaults to "", so a field left unset in a row holds
            // "" rather than DBNull. AcceptChanges leaves the empty schema with no pending
            // changes.
            dt.Columns.Add("uuid", typeof(System.String));
            dt.Columns["uuid"].DefaultValue = "";

            dt.Columns.Add("cpcode", typeof(System.String));
            dt.Columns["cpcode"].DefaultValue = "";

            dt.Columns.Add("sb_ym", typeof(System.String));
            dt.Columns["sb_ym"].DefaultValue = "";

            dt.Columns.Add("sb_pc", typeof(System.String));
            dt.Columns["sb_pc"].DefaultValue = "";

            dt.Columns.Add("sb_no", typeof(System.String));
            dt.Columns["sb_no"].DefaultValue = "";

            dt.Columns.Add("y_ldlp_no", typeof(System.String));
            dt.Columns["y_ldlp_no"].DefaultValue = "";

            dt.Columns.Add("sb_type", typeof(System.String));
            dt.Columns["sb_type"].DefaultValue = "";

            dt.Columns.Add("note", typeof(System.String));
            dt.Columns["note"].DefaultValue = "";

            dt.TableName = "cjsb";
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// 获取调整申报表数据
        /// </summary>
        /// <param name="sb_ym">申报年月，例如201908</param>
        /// <param name="sb_pc">申报批次号，例如2</param>
        /// <returns></returns>
        private DataTable GetMtsTzsb(string sb_ym, string sb_pc)
        {
            WebSubmit submit = new WebSubmit();
            submit.CookieContainer = cookieContainer;
            DataTable dt = CreateMtsTzsbTable();

            JObject obj, obj_id;
            JArray Data;

            string str = "";

            int pageIndex = 1;
            int total = 0;

            // This uses the same paging loop as GetMtsCksh, with a different query body and
            // endpoint.
            do
            {
                obj_id = new JObject();
                obj_id["Ssq"] = sb_ym;  //申报年月，例如201908
                obj_id["Sbpc"] = sb_pc; //申报批次号，例如2
                obj_id["Yglh"] = "";
                obj_id["PageIndex"] = pageIndex;
                obj_id["PageSize"] = 50;
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;  //要提交的代码编码方式
                submit.ContentType = "application/json";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", obj_id.ToString(Newtonsoft.Json.Formatting.None)));
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/mtssb/v1/queryMtsTzsbPage?_=" + GetTimestamp();
                str = submit.Submit();

                obj = JObject.Parse(str);
                CheckResultError("获取调整申报表数据", obj);
                total = obj["Response"]["Data"]["Result"]["total"].Value<int>();
                Data = (JArray)obj["Response"]["Data"]["Result"]["records"];

                if (Data.Count == 0)
                {
                    break;
                }

                for (int i = 0; i < Data.Count; i++)
                {
                    DataRow row = dt.NewRow();

                    row["uuid"] = Data[i]["uuid"].Value<string>();
                    row["cpcode"] = cpcode;
                    row["sb_ym"] = Data[i]["ssq"].Value<string>();
                    row["sb_pc"] = Data[i]["sbpc"].Value<string>();
                    row["sb_no"] = Data[i]["sbxh"].Value<string>();
                    row["y_ldlp_no"] = Data[i]["yglh"].Value<string>();
                    row["sb_type"] = Data[i]["wmqytzsblxDm"].Value<string>();
                    // Only bz passes through Server.IsNull with an empty-string fallback here.
                    row["note"] = Server.IsNull(Data[i]["bz"].Value<string>(), "");

                    dt.Rows.Add(row);
                }
                pageIndex += 1;
            } while (dt.Rows.Count < total);

            return dt;
        }

        /// <summary>
        /// 获取登录企业基本信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCpinfo()
        {
            // The schema is built inline and is filled with a single row. Columns have no default,
            // so each column is set explicitly below.
            DataTable dt = new DataTable();

            dt.Columns.Add("code", typeof(System.String));
            dt.Columns.Add("name", typeof(System.String));
            dt.Columns.Add("nsrdj_no", typeof(System.String));
            dt.Columns.Add("qylx", typeof(System.String));
            dt.Columns.Add("fullname", typeof(System.String));
            dt.Columns.Add("shxy_no", typeof(System.String));
            dt.Columns.Add("tsswcode", typeof(System.String));
            dt.Columns.Add("tel", typeof(System.String));
            dt.Columns.Add("tel2", typeof(System.String));
            dt.Columns.Add("fr", typeof(System.String));
            dt.Columns.Add("fr_tel", typeof(System.String));
            dt.Columns.Add("fr_mobile", typeof(System.String));
            dt.Columns.Add("cwfzr", typeof(System.String));
            dt.Columns.Add("cwfzr_tel", typeof(System.String));
            dt.Columns.Add("cwfzr_mobile", typeof(System.String));
            dt.Columns.Add("bsy", typeof(System.String));
            dt.Columns.Add("bsy_tel", typeof(System.String));
            dt.Columns.Add("bsy_mobile", typeof(System.String));
            dt.Columns.Add("zc_address", typeof(System.String));
            dt.Columns.Add("zc_tel", typeof(System.String));
            dt.Columns.Add("sc_address", typeof(System.String));
            dt.Columns.Add("sc_tel", typeof(System.String));

            dt.TableName = "cpcode";
            dt.AcceptChanges();

            JObject nsrjcxx,nsrxx, jyxx;

            // cpinfo is a JSON string held by the instance. Value<string>() returns null for an
            // explicit JSON null, and the checks below turn that into "". A key missing from the
            // object makes the indexer yield null, and the Value call then throws.
            nsrjcxx = JObject.Parse(cpinfo);
            DataRow row = dt.NewRow();

            row["code"] = nsrjcxx["hgqyDm"].Value<string>();
            // name and fullname both come from nsrmc.
            row["name"] = nsrjcxx["nsrmc"].Value<string>();
            row["fullname"] = nsrjcxx["nsrmc"].Value<string>();
            row["nsrdj_no"] = nsrjcxx["nsrsbh"].Value<string>();
            row["shxy_no"] = nsrjcxx["shxydm"].Value<string>();
            row["qylx"] = nsrjcxx["cktsqylxDm"].Value<string>();
            row["tsswcode"] = nsrjcxx["tsswjgDm1"].Value<string>();
            if (nsrjcxx["qybltmsryylxdh"].Value<string>() != null) row["tel"] = nsrjcxx["qybltmsryylxdh"].Value<string>(); else row["tel"] = "";
            if (nsrjcxx["qybltmsryelxdh"].Value<string>() != null) row["tel2"] = nsrjcxx["qybltmsryelxdh"].Value<string>(); else row["tel2"] = "";

            // ReadLoginNsrxx runs before this.nsrxx is parsed, so the parse sees whatever that
            // call leaves in the field. Moving it below the parse would read the field's earlier
            // content.
            ReadLoginNsrxx();
            nsrxx = JObject.Parse(this.nsrxx);
            if (nsrxx["fddbrxm"].Value<string>() != null) row["fr"] = nsrxx["fddbrxm"].Value<string>(); else row["fr"] = "";
            if (nsrxx["fddbrgddh"].Value<string>() != null) row["fr_tel"] = nsrxx["fddbrgddh"].Value<string>(); else row["fr_tel"] = "";
            if (nsrxx["fddbryddh"].Value<string>() != null) row["fr_mobile"] = nsrxx["fddbryddh"].Value<string>(); else row["fr_mobile"] = "";
            if (nsrxx["cwfzrxm"].Value<string>() != null) row["cwfzr"] = nsrxx["cwfzrxm"].Value<string>(); else row["cwfzr"] = "";
            if (nsrxx["cwfzrgddh"].Value<string>() != null) row["cwfzr_tel"] = nsrxx["cwfzrgddh"].Value<string>(); else row["cwfzr_tel"] = "";
            if (nsrxx["cwfzryddh"].Value<string>() != null) row["cwfzr_mobile"] = nsrxx["cwfzryddh"].Value<string>(); else row["cwfzr_mobile"] = "";
            if (nsrxx["bsrxm"].Value<string>() != null) row["bsy"] = nsrxx["bsrxm"].Value<string>(); else row["bsy"] = "";
            if (nsrxx["bsrgddh"].Value<string>() != null) row["bsy_tel"] = nsrxx["bsrgddh"].Value<string>(); else row["bsy_tel"] = "";
            if (nsrxx["bsryddh"].Value<string>() != null) row["bsy_mobile"] = nsrxx["bsryddh"].Value<string>(); else row["bsy_mobile"] = "";

            // The same order applies here: ReadLoginJyxx runs first, then this.jyxx is parsed.
            ReadLoginJyxx();
            jyxx = JObject.Parse(this.jyxx);
            if (jyxx["zcdz"].Value<string>() != null) row["zc_address"] = jyxx["zcdz"].Value<string>(); else row["zc_address"] = "";
            if (jyxx["zcdlxdh"].Value<string>() != null) row["zc_tel"] = jyxx["zcdlxdh"].Value<string>(); else row["zc_tel"] = "";
            if (jyxx["scjydz"].Value<string>() != null) row["sc_address"] = jyxx["scjydz"].Value<string>(); else row["sc_address"] = "";
            if (jyxx["scjydlxdh"].Value<string>() != null) row["sc_tel"] = jyxx["scjydlxdh"].Value<string>(); else row["sc_tel"] = "";

            dt.Rows.Add(row);

            return dt;
        }

        /// <summary>
        /// 获取出口企业扩展信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetCpinfo_KZ()
        {
            WebSubmit submit = new WebSubmit();
            submit.CookieContainer = cookieContainer;
            DataTable dt = new DataTable();

            // st_date and end_date are typed DateTime. Every other column holds a string.
            dt.Columns.Add("cpcode", typeof(System.String));
            dt.Columns.Add("kzlx", typeof(System.String));
            dt.Columns.Add("kz_info", typeof(System.String));
            dt.Columns.Add("st_date", typeof(System.DateTime));
            dt.Columns.Add("end_date", typeof(System.DateTime));
            dt.Columns.Add("flag", typeof(System.String));

            dt.TableName = "cpcode_kz";
            dt.AcceptChanges();

            JObject obj, obj_id;
            JArray Data;

            string str = "";
            int pageIndex = 1;
            int total = 0;

            do
            {
                obj_id = new JObject();
                obj_id["CktmsbakzlxDm"] = "";
                // QylxDm reuses the cktsqylxDm value from cpinfo, the same value GetCpinfo stores
                // as qylx. cpinfo is parsed again on every page.
                obj_id["QylxDm"] = JObject.Parse(cpinfo)["cktsqylxDm"].Value<string>();
                obj_id["PageIndex"] = pageIndex;
                obj_id["PageSize"] = 50;
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;  //要提交的代码编码方式
                submit.ContentType = "application/json";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", obj_id.ToString(Newtonsoft.Json.Formatting.None)));
                // The paging loop matches GetMtsCksh. Only the query fields and the endpoint
                // differ.
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/qtxxcx/v1/queryBakzJgbPage?_=" + GetTimestamp();
                str = submit.Submit();
                obj = JObject.Parse(str);
                CheckResultError("获取企业扩展信息表", obj);
                total = obj["Response"]["Data"]["Result"]["total"].Value<int>();
                Data = (JArray)obj["Response"]["Data"]["Result"]["records"];

                if (Data.Count == 0)
                {
                    break;
                }

                for (int i = 0; i < Data.Count; i++)
                {
                    DataRow row = dt.NewRow();
                    row["cpcode"] = cpcode;
                    row["kzlx"] = Server.IsNull(Data[i]["cktmsbakzlxDm"].Value<string>(), "");
                    row["kz_info"] = Server.IsNull(Data[i]["kznr"].Value<string>(), "");
                    // Convert.ToDateTime turns a null string into DateTime.MinValue. A string it
                    // cannot parse throws a FormatException and ends the whole read.
                    row["st_date"] = Convert.ToDateTime(Data[i]["yxqq"].Value<string>());
                    row["end_date"] = Convert.ToDateTime(Data[i]["yxqz"].Value<string>());
                    // flag is "Y" when yxbz is "有效" or "Y". Any other value, including null, gives
                    // "N".
                    if ((string)Server.IsNull(Data[i]["yxbz"].Value<string>(), "") == "有效" || (string)Server.IsNull(Data[i]["yxbz"].Value<string>(), "") == "Y")
                        row["flag"] = "Y";
                    else
                        row["flag"] = "N";
                    dt.Rows.Add(row);

                }
                pageIndex += 1;
            } while (dt.Rows.Count < total);
            return dt;
        }

        /// <summary>
        /// 获取退税审核进度表
        /// </summary>
        /// <param name="startDate">申请时间起</param>
        /// <param name="endDate">申请时间止</param>
        /// <returns></returns>
        public DataTable GetZssbList(DateTime startDate, DateTime endDate)
        {
            // Both bounds compare the full DateTime values, time of day included. A start later
            // than the end is rejected before any request is made.
            if (startDate.CompareTo(endDate) > 0) throw new Exception("申请时间起始时间不能大于截止时间！");
            // AddMonths clamps to the last day of the month. For example, a start of 2019-08-31
            // allows an end up to 2020-02-29, and any later end throws.
            if (startDate.AddMonths(6).CompareTo(endDate) < 0) throw new Exception("申请时间起和止间隔不能超过6个月！");

            WebSubmit submit = new WebSubmit();
            submit.CookieContainer = cookieContainer;
            DataTable dt = new DataTable();

            dt.Columns.Add("sqxh", typeof(System.String));
            dt.Columns.Add("swsxDm", typeof(System.String));
            dt.Columns.Add("swsxMc", typeof(System.String));
            dt.Columns.Add("sb_ym", typeof(System.String));
            dt.Columns.Add("sb_pc", typeof(System.String));
            dt.Columns.Add("lcswsxDm", typeof(System.String));
            dt.Columns.Add("sxblztDm", typeof(System.String));
            dt.Columns.Add("sxblztMc", typeof(System.String));
            dt.Columns.Add("sqrq", typeof(System.String));
            dt.Columns.Add("lcslid", typeof(System.String));
            dt.Columns.Add("ycxxbm", typeof(System.String));
            dt.Columns.Add("ycxxms", typeof(System.String));
            dt.Columns.Add("sblx", typeof(System.String));
            dt.Columns.Add("operateCols", typeof(System.String));

            dt.TableName = "data";
            dt.AcceptChanges();

            JObject obj, obj_id;

            string str = "";

            obj_id = new JObject();
            obj_id["SwsxDm"] = "";
            obj_id["Sbpc"] = "";
            obj_id["SxblztDm"] = "";
            // Only the date part is sent, in yyyy-MM-dd form, so any time of day is dropped from
            // the query.
            obj_id["Sqrqq"] = startDate.ToString("yyyy-MM-dd");
            obj_id["Sqrqz"] = endDate.ToString("yyyy-MM-dd");
            // Assigning null to Ssqs stores a JSON null, so the property is still sent, with the
            // value null.
            obj_id["Ssqs"] = null;
            // This reader makes one request with PageIndex 1 and PageSize 50, and it does not read
            // a total.
            obj_id["PageIndex"] = 1;
            obj_id["PageSize"] = 50;
            submit.ContentType = "application/json";
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;  //要提交的代码编码方式
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", obj_id.ToString(Newtonsoft.Json.Formatting.None)));
            submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/sssxjdcx/common/v1/page?_=" + GetTimestamp();
            str = submit.Submit();
            obj = JObject.Parse(str);
            CheckResultError("获取退税审核进度表", obj);
            // Here Result itself is the array of records, unlike the paged replies where the
            // records sit under Result.records.
            JArray Data = (JArray)obj["Response"]["Data"]["Result"];

            for (int i = 0; i < Data.Count; i++)
            {
                DataRow row = dt.NewRow();

                row["sqxh"] = Data[i]["sqxh"].Value<string>();
                row["swsxDm"] = Data[i]["swsxDm"].Value<string>();
                row["swsxMc"] = Data[i]["swsxMc"].Value<string>();
                // Only ssq and sbpc fall back to "" through Server.IsNull. The other fields are
                // copied as returned.
                row["sb_ym"] = Server.IsNull(Data[i]["ssq"].Value<string>(), "");
                row["sb_pc"] = Server.IsNull(Data[i]["sbpc"].Value<string>(), "");
                row["lcswsxDm"] = Data[i]["lcswsxDm"].Value<string>();
                row["sxblztDm"] = Data[i]["sxblztDm"].Value<string>();
                row["sxblztMc"] = Data[i]["sxblztMc"].Value<string>();
                row["sqrq"] = Data[i]["sqrq"].Value<string>();
                row["lcslid"] = Data[i]["hxzglcslid"].Value<string>();
                row["ycxxbm"] = Data[i]["hxzgycxxbm"].Value<string>();
                row["ycxxms"] = Data[i]["hxzgycxxms"].Value<string>();
                row["sblx"] = Data[i]["sblx"].Value<string>();

                // ToString keeps the raw JSON text, so a nested array or object in operateCols is
                // stored as a string. Value<string>() only reads plain values.
                row["operateCols"] = Data[i]["operateCols"].ToString();

                dt.Rows.Add(row);

            }
            return dt;
        }
    }
}
