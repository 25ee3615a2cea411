/*
 * Sends declaration data and check requests to a remote service and turns the replies into return
 * values or exceptions. Each method builds a JSON object whose keys are svc_ names holding arrays
 * of rows. It posts that object as one unnamed parameter through the shared submit object to
 * core/fnService.srv, with an fn number and a sign from MakeSign. It then throws with retmsg when
 * retcode is not "000". Every call clears and refills submit's parameters, method, encoding and
 * address, so two calls on one instance must not overlap. The upload methods and IgnoreShyd split
 * large inputs into batches of UpperLimitNumber rows, and GetShyd follows the reply's page count
 * to collect every page.
 */
using System;
using Belsadex.Service;
using System.Data;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        #region 上传电子退运

        /// <summary>
        /// 上传电子退运
        /// </summary>
        /// <param name="sbid">申办Id</param>
        /// <param name="dbtssbbid">表头Id</param>
        /// <param name="data">数据</param>
        public void UploadDbtssb1(String sbid, String dbtssbbid, DataTable data)
        {
            // Runs the login check with QylxEnum.Wmqy before anything is sent; of the methods here
            // only UploadJhpzxxhtsb makes the same call.
            CheckLogin(QylxEnum.Wmqy);
            Int32 number = 0;
            // Rounds the batch count up. If UpperLimitNumber were 100, 250 rows give 250 % 100 =
            // 50, so number = 2 + 1 = 3 batches of 100, 100 and 50 rows. An empty table gives 0
            // batches and no request.
            if (data.Rows.Count % UpperLimitNumber == 0)
                number = data.Rows.Count / UpperLimitNumber;
            else
                number = (data.Rows.Count / UpperLimitNumber) + 1;
            for (Int32 i = 0; i < number; i++)
            {
                JObject obj = null;
                JObject result = null;
                String resultstr = "";
                // Restarts at -1 for each batch, so every request numbers its rows -1, -2, … on
                // its own.
                Int32 itemId = -1;
                JArray jarray = new JArray();
                // Covers indices i*UpperLimitNumber up to (i+1)*UpperLimitNumber-1; the break
                // below stops the last, shorter batch at the end of the table.
                for (int j = i * UpperLimitNumber; j < ((i + 1) * UpperLimitNumber); j++)
                {
                    if (j >= data.Rows.Count)
                        break;
                    DataRow dr = data.Rows[j];
                    obj = new JObject();
                    obj["rowid__"] = itemId.ToString();
                    obj["id"] = "";
                    // Parsing and re-formatting drops leading zeros, so "007" is sent as "7". A
                    // value that is not an integer throws FormatException, and a column that is
                    // not a string fails the cast.
                    obj["xh"] = Int32.Parse((String)dr["sbno"]).ToString();
                    obj["sc_nsrsbh"] = (String)dr["wtNsrdjNo"];
                    obj["hgbgdh"] = (String)dr["bgdNo"];
                    // Sends only the date part in yyyy-MM-dd form, so any time of day in ljDate is
                    // discarded; kprq below is handled the same way.
                    obj["ckrq"] = Convert.ToDateTime(dr["ljDate"]).ToString("yyyy-MM-dd");
                    obj["spdm"] = (String)dr["cmcode"];
                    obj["spdm_sb"] = (String)dr["sbcmcode"];
                    obj["spmc"] = (String)dr["cmname"];
                    obj["sbcmname"] = (String)dr["sbcmname"];
                    obj["jldw"] = (String)dr["cmunit"];
                    // Quantities, amounts and rates are passed through as the table's strings,
                    // with no numeric conversion or formatting.
                    obj["sl"] = (String)dr["qnt"];
                    obj["tmsxse_usd"] = (String)dr["usdamt"];
                    obj["jhpzh"] = (String)dr["zyfpNo"];
                    obj["kprq"] = Convert.ToDateTime(dr["kpdate"]).ToString("yyyy-MM-dd");
                    obj["je_jh"] = (String)dr["amt"];
                    obj["zslv"] = (String)dr["sl"];
                    obj["se_jh"] = (String)dr["se"];
                    obj["tslv"] = (String)dr["tsl"];
                    obj["dqytse"] = (String)dr["tsAmt"];
                    obj["ckywlx"] = (String)dr["ywlxcode"];
                    obj["ywlx"] = (String)dr["ywlx"];
                    obj["hwlxcode"] = (String)dr["hwlxcode"];
                    obj["hwlx"] = (String)dr["hwlx"];
                    obj["bz"] = (String)dr["note"];
                    // These two fixed codes go on every detail row, and the same sbbdm value is
                    // repeated in the header object built after the loop.
                    obj["sbbdm"] = "dbtsmx";
                    obj["sbywb_dm"] = "A0310001";
                    // The unique code is derived from the same negative itemId as rowid__, so the
                    // two stay paired within one request.
                    obj["uniquecode__"] = GetUniqueCode(itemId);
                    obj["sbid"] = sbid;
                    jarray.Add(obj);
                    itemId--;
                }

                // A fresh result object per batch holds only this batch's rows under svc_10347.
                result = new JObject();
                result.Add("svc_10347", jarray);

                // The header object carries dbtssbbid and sbid. It is attached to every batch, so
                // each request names the same header record next to its own slice of detail rows.
                obj = new JObject();
                obj["sbbdm"] = "dbtsmx";
                obj["id"] = dbtssbbid;
                obj["sbid"] = sbid;

                result.Add("svc_10016", new JArray(obj));

                submit.Parameters.Clear();
                submit.Parameters.Add(new Belsadex.Common.Parameter("", result.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // Only the query fragment "fn=10612" goes into MakeSign; the address and the sign
                // parameter are then joined onto it.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10612&sign=" + MakeSign("fn=10612");
                resultstr = submit.Submit();
                result = JObject.Parse(resultstr);
                // A failed reply throws before the next batch is built. Batches already accepted
                // stay sent, and later batches are never posted.
                if (result["retcode"].Value<String>() != "000")
                    throw new Exception(result["retmsg"].Value<String>());
            }
        }

        #endregion

        #region 上传企业出口货物报关单发票信息

        /// <summary>
        /// 上传企业出口货物报关单发票信息
        /// </summary>
        /// <param name="sbid">申办Id</param>
        /// <param name="data">数据</param>
        public void UploadQychsb(String sbid, DataTable data)
        {
            // Unlike UploadDbtssb1, all rows go in a single request with no batching, and no login
            // check is made first.
            JObject obj = null;
            JObject result = null;
            String resultstr = "";
            Int32 itemId = -1;
            JArray jarray = new JArray();
            foreach (DataRow dr in data.Rows)
            {
                obj = new JObject();
                obj["rowid__"] = itemId.ToString();
                obj["id"] = "";
                // The row number is re-formatted through Int32.Parse, so leading zeros are dropped
                // and a non-integer value throws.
                obj["xh"] = Int32.Parse((String)dr["sbxh"]).ToString();
                obj["chyydm"] = (String)dr["chyyDm"];
                obj["chywlxdm"] = (String)dr["chywlxDm"];
                obj["chsssq"] = (String)dr["sbchyssq"];
                obj["chsbpc"] = (String)dr["sbchysbpc"];
                obj["chglh"] = (String)dr["yglh"];
                obj["chsbno"] = (String)dr["ysbxh"];
                obj["pzzldm"] = (String)dr["cktmspzlxDm"];
                obj["chpzhm"] = (String)dr["jhpzh"];
                // The note field is always sent empty here, whatever the table holds.
                obj["bz"] = "";
                obj["uniquecode__"] = GetUniqueCode(itemId);
                obj["sbid"] = sbid;
                jarray.Add(obj);
                itemId--;
            }
            result = new JObject();
            // The whole row array is the only entry of the payload; no header object is added as
            // in UploadDbtssb1.
            result.Add("svc_10475", jarray);


            submit.Parameters.Clear();
            submit.Parameters.Add(new Belsadex.Common.Parameter("", result.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10823&sign=" + MakeSign("fn=10823");
            resultstr = submit.Submit();
            result = JObject.Parse(resultstr);
            if (result["retcode"].Value<String>() != "000")
                throw new Exception(result["retmsg"].Value<String>());
        }

        #endregion

        #region 上传进货凭单信息和退税数据

        /// <summary>
        /// 上传进货凭单信息和退税数据
        /// </summary>
        /// <param name="sbid">申办Id</param>
        /// <param name="data">数据</param>
        public void UploadJhpzxxhtsb(String sbid, DataTable data)
        {
            // This upload also sends every row in one request after the login check, so the
            // table's size is not limited by UpperLimitNumber here.
            CheckLogin(QylxEnum.Wmqy);
            JObject obj = null;
            JObject result = null;
            String resultstr = "";
            Int32 itemId = -1;
            JArray jarray = new JArray();
            foreach (DataRow dr in data.Rows)
            {
                obj = new JObject();
                obj["rowid__"] = itemId.ToString();
                obj["id"] = "";
                // Same re-formatting of sbxh as in the other uploads; "012" becomes "12".
                obj["xh"] = Int32.Parse((String)dr["sbxh"]).ToString();
                obj["fpdm"] = (String)dr["fpDm"];
                obj["fphm"] = (String)dr["fphm"];
                obj["jkshm"] = (String)dr["hgzyjkshm"];
                obj["gfsbh"] = (String)dr["ghfshxydm"];
                obj["xfsbh"] = (String)dr["xhfshxydm"];
                obj["uniquecode__"] = GetUniqueCode(itemId);
                obj["sbid"] = sbid;
                jarray.Add(obj);
                itemId--;
            }
            result = new JObject();
            // The rows go under svc_10448 and are posted with fn=10777.
            result.Add("svc_10448", jarray);

            submit.Parameters.Clear();
            submit.Parameters.Add(new Belsadex.Common.Parameter("", result.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10777&sign=" + MakeSign("fn=10777");
            resultstr = submit.Submit();
            result = JObject.Parse(resultstr);
            if (result["retcode"].Value<String>() != "000")
                throw new Exception(result["retmsg"].Value<String>());
        }

        #endregion

        #region 数据检查

        /// <summary>
        /// 数据检查（判断是否有疑点）
        /// </summary>
        /// <param name="sbid">申办Id</param>
        public Int32 DataCheck(String sbid)
        {
            JObject obj = null;
            JObject result = null;
            String resultstr = "";
            //检查
            obj = new JObject();
            // Only the id is sent; the reply's first svc_10085 element holds the result.
            obj["id"] = sbid;
            result = new JObject();
            result.Add("svc_10085", new JArray(obj));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Belsadex.Common.Parameter("", result.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10160&sign=" + MakeSign("fn=10160");
            resultstr = submit.Submit();
            result = JObject.Parse(resultstr);
            if (result["retcode"].Value<String>() != "000")
                throw new Exception(result["retmsg"].Value<String>());
            // Returns ydCnt from the first element of the reply's svc_10085 array; a caller can
            // treat 0 as no points found and fetch details with GetShyd otherwise.
            return result["data"]["svc_10085"][0]["ydCnt"].Value<Int32>();
        }

        #endregion

        #region 数据引申接口

        /// <summary>
        /// 数据引申接口
        /// </summary>
        /// <param name="sbid">申办Id</param>
        public void DataYs(String sbid)
        {
            JObject obj = null;
            JObject result = null;
            String resultstr = "";
            obj = new JObject();
            obj["id"] = sbid;
            // The sbtype value is fixed, so this method always makes the same kind of request for
            // the given sbid.
            obj["sbtype"] = "YSB";
            result = new JObject();
            result.Add("svc_10005", new JArray(obj));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Belsadex.Common.Parameter("", result.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10587&sign=" + MakeSign("fn=10587");
            resultstr = submit.Submit();
            result = JObject.Parse(resultstr);
            // Nothing is returned; success is only the absence of this exception.
            if (result["retcode"].Value<String>() != "000")
                throw new Exception(result["retmsg"].Value<String>());
        }

        #endregion

        #region 获取疑点信息

        /// <summary>
        /// 获取疑点信息
        /// </summary>
        /// <param name="sbid">申办Id</param>
        /// <param name="type">类型：0=疑点检查，1=申报过程中疑点检查</param>
        /// <returns>返回数据</returns>
        public DataTable GetShyd(String sbid, String type)
        {
            JObject obj = null;
            JObject result = null;
            String resultstr = "";
            obj = new JObject();
            // Asks for page 1 with up to 1000 rows; the rest of the pages are fetched in the loop
            // further down.
            obj["pageno__"] = "1";
            obj["pagesize__"] = "1000";
            obj["sortname__"] = "";
            obj["sortorder__"] = "asc";
            obj["sbid"] = sbid;
            obj["err_ly"] = type;

            result = new JObject();
            result.Add("svc_10086", new JArray(obj));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Belsadex.Common.Parameter("", result.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10161&sign=" + MakeSign("fn=10161");
            resultstr = submit.Submit();
            result = JObject.Parse(resultstr);
            if (result["retcode"].Value<String>() != "000")
                throw new Exception(result["retmsg"].Value<String>());
            // The column names match the JSON property names of each returned row, and the copy
            // loops rely on that to look up each value by column name.
            DataTable dt = new DataTable();
            dt.Columns.Add("gs_sh_ydxx_ydcode", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_glywz2", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_ydtg_flag", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_nsrdzdah", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_err_ly", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_pass_flag", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_sbid", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_glywb3", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_glywb2", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_glywz1", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_err_msg", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_glywb1", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_err_obj", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_err_lev", typeof(String));
            dt.Columns.Add("gs_sh_ydxx_id", typeof(String));
            dt.AcceptChanges();
            // Rows are read from the first element of svc_10086 in the reply's data.
            JArray jarray = (JArray)result["data"]["svc_10086"][0]["rows"];
            for (Int32 i = 0; i < jarray.Count; i++)
            {
                DataRow dr = dt.NewRow();
                foreach (DataColumn dc in dt.Columns)
                {
                    // Copies every column by name from the JSON row, so each property must be
                    // present in each row.
                    dr[dc.ColumnName] = jarray[i][dc.ColumnName].Value<String>();
                }
                dt.Rows.Add(dr);
            }
            // Page and total are read once from the first reply and are not refreshed by later
            // pages.
            Int32 page = 0, total = 0;
            page = result["data"]["svc_10086"][0]["page"].Value<Int32>();
            total = result["data"]["svc_10086"][0]["total"].Value<Int32>();
            // Total is used as the last page number. With page = 1 and total = 3, pages 2 and 3
            // are requested. When total equals page, no further request is made.
            for (Int32 i = (page + 1); i <= total; i++)
            {
                // Each extra page repeats the first request's filters and only changes pageno__.
                obj = new JObject();
                obj["pageno__"] = i.ToString();
                obj["pagesize__"] = "1000";
                obj["sortname__"] = "";
                obj["sortorder__"] = "asc";
                obj["sbid"] = sbid;
                obj["err_ly"] = type;

                result = new JObject();
                result.Add("svc_10086", new JArray(obj));
                submit.Parameters.Clear();
                submit.Parameters.Add(new Belsadex.Common.Parameter("", result.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10161&sign=" + MakeSign("fn=10161");
                resultstr = submit.Submit();
                result = JObject.Parse(resultstr);
                if (result["retcode"].Value<String>() != "000")
                    throw new Exception(result["retmsg"].Value<String>());
                // Each page's rows are appended after the earlier ones, so the returned table
                // follows page order.
                jarray = (JArray)result["data"]["svc_10086"][0]["rows"];
                for (Int32 j = 0; j < jarray.Count; j++)
                {
                    DataRow dr = dt.NewRow();
                    foreach (DataColumn dc in dt.Columns)
                    {
                        dr[dc.ColumnName] = jarray[j][dc.ColumnName].Value<String>();
                    }
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        #endregion

        #region 忽略疑点

        /// <summary>
        /// 忽略疑点
        /// </summary>
        /// <param name="sbid">申办Id</param>
        /// <param name="type">类型：0=疑点检查，1=申报过程中疑点检查</param>
        /// <param name="ydId">需要忽略的疑点Id数组</param>
        public void IgnoreShyd(String sbid, Int32 type, String[] ydId)
        {
            // An empty list is rejected before any request; a null array fails here on Length.
            if (ydId.Length == 0)
                throw new Exception("疑点列表为空！");
            Int32 number = 0;
            // Same rounded-up batching as UploadDbtssb1. If UpperLimitNumber were 100, 100 ids
            // give exactly 1 batch and 101 ids give 2.
            if (ydId.Length % UpperLimitNumber == 0)
                number = ydId.Length / UpperLimitNumber;
            else
                number = (ydId.Length / UpperLimitNumber) + 1;
            for (Int32 i = 0; i < number; i++)
            {
                JObject obj = null;
                JObject result = null;
                JArray jarray = new JArray();
                String resultstr = "";
                for (int j = i * UpperLimitNumber; j < ((i + 1) * UpperLimitNumber); j++)
                {
                    if (j >= ydId.Length)
                        break;
                    obj = new JObject();
                    // Unlike the uploads, rowid__ carries the caller's id, not a negative counter.
                    obj["rowid__"] = ydId[j];
                    obj["sbid"] = sbid;
                    // The numeric type is sent as its decimal string, so 1 becomes "1".
                    obj["err_ly"] = type.ToString();
                    jarray.Add(obj);
                }

                result = new JObject();
                result.Add("svc_10409", jarray);

                submit.Parameters.Clear();
                submit.Parameters.Add(new Belsadex.Common.Parameter("", result.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10717&sign=" + MakeSign("fn=10717");
                resultstr = submit.Submit();
                result = JObject.Parse(resultstr);
                // A rejected batch throws and leaves the earlier batches already applied.
                if (result["retcode"].Value<String>() != "000")
                    throw new Exception(result["retmsg"].Value<String>());
            }
        }

        #endregion
    }
}
