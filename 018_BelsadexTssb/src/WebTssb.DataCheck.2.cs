/*
 * Fetches rows from a remote JSON service page by page into a DataTable, and posts batches of row
 * ids back to another service function. Both methods build a JSON body that wraps parameter
 * objects in an array under a service key. They load it onto the shared submit object by clearing
 * its old parameters and setting POST, UTF-8 and the target URL. They then parse the reply and
 * throw with retmsg when retcode is not "000". GetShyd reads the first page, then uses the page
 * and total fields to request the remaining pages with the same filter. IgnoreShyd splits the id
 * array into chunks of UpperLimitNumber and sends one request per chunk.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using Belsadex.Common;
using Microsoft.JScript;
using Belsadex.Service;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// Returns the rows matching sbid and type as text in fifteen fixed columns; the column
        /// names also serve as the field names read from each JSON row, so every row object must
        /// contain all of them.
        /// </summary>
        public DataTable GetShyd(string sbid,string type)
        {
            JObject jobj;
            JObject param;
            string str = "";
            param = new JObject();
            // The first request asks for page 1 with up to 1000 rows, ascending order and no sort
            // column.
            param["pageno__"] = "1";
            param["pagesize__"] = "1000";
            param["sortname__"] = "";
            param["sortorder__"] = "asc";
            param["sbid"] = sbid;
            param["err_ly"] = type;

            JObject p2 = new JObject();
            p2.Add("svc_10086", new JArray() { param});
            // submit is shared, so parameters left from an earlier call would otherwise be sent
            // along with this one.
            submit.Parameters.Clear();
            // The whole JSON body goes out as a single unnamed parameter.
            submit.Parameters.Add(new Parameter("", p2.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10161";
            str = submit.Submit();
            jobj = JObject.Parse(str);
            // The reply is checked before any data is read, so a failed call gives an exception
            // rather than a partial table.
            if (jobj["retcode"].Value<string>() != "000")
                throw new Exception(jobj["retmsg"].Value<string>());
            DataTable dt = new DataTable();
            dt.Columns.Add("gs_sh_ydxx_ydcode", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_glywz2", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_ydtg_flag", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_nsrdzdah", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_err_ly", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_pass_flag", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_sbid", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_glywb3", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_glywb2", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_glywz1", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_err_msg", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_glywb1", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_err_obj", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_err_lev", typeof(string));
            dt.Columns.Add("gs_sh_ydxx_id", typeof(string));
            dt.AcceptChanges();
            // Rows are read from data.svc_10086[0].rows, under the same key the request used.
            var rows = jobj["data"]["svc_10086"][0]["rows"] as JArray;
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                foreach (DataColumn ss in dt.Columns)
                {
                    dr[ss.ColumnName] = rows[i][ss.ColumnName].Value<string>();
                }
                dt.Rows.Add(dr);
            }
            int nowpage = 0;
            int totalpage = 0;
            // The loop compares page numbers against total, so total acts as the last page number:
            // page 1 with total 3 fetches pages 2 and 3, and total at or below page makes no
            // further requests.
            nowpage = jobj["data"]["svc_10086"][0]["page"].Value<int>();
            totalpage = jobj["data"]["svc_10086"][0]["total"].Value<int>();
            for (int i = nowpage + 1; i <=totalpage; i++)
            {
                // Only pageno__ differs from the first request, so each later page appends to the
                // same table.
                param = new JObject();
                param["pageno__"] = i.ToString();
                param["pagesize__"] = "1000";
                param["sortname__"] = "";
                param["sortorder__"] = "asc";
                param["sbid"] = sbid;
                param["err_ly"] = type;

                p2 = new JObject();
                p2.Add("svc_10086", new JArray() { param});
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", p2.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10161";
                str = submit.Submit();
                jobj = JObject.Parse(str);
                if (jobj["retcode"].Value<string>() != "000")
                    throw new Exception(jobj["retmsg"].Value<string>());
                 rows = jobj["data"]["svc_10086"][0]["rows"] as JArray;
                for (int j = 0; j < rows.Count; j++)
                {
                    DataRow dr = dt.NewRow();
                    foreach (DataColumn ss in dt.Columns)
                    {
                        dr[ss.ColumnName] = rows[j][ss.ColumnName].Value<string>();
                    }
                    dt.Rows.Add(dr);
                }
            }
            // AcceptChanges ran before any rows were added, so the returned rows are still in the
            // Added state.
            return dt;
        }
        public void IgnoreShyd(string sbid, int type, string[] ydId)
        {
            // An empty id array is rejected before any request is sent.
            if (ydId.Length == 0)
                throw new Exception("疑点列表为空！");
            int countRow = 0;
            // Ceiling division: 250 ids with a limit of 100 gives 2 + 1 = 3 requests.
            if (ydId.Length % UpperLimitNumber == 0)
                countRow = ydId.Length / UpperLimitNumber;
            else
                countRow = ydId.Length / UpperLimitNumber + 1;
            for (int i = 0; i < countRow; i++)
            {
                JObject param;
                JObject jobj;
                JObject p2;
                JArray dataJArray = new JArray();
                string str = "";
                // Chunk i covers indexes i*limit through (i+1)*limit-1, and the break trims the
                // last chunk, for example to indexes 200–249 for 250 ids.
                for (int j = i * UpperLimitNumber; j < (i + 1) * UpperLimitNumber; j++)
                {
                    if (j >= ydId.Length)
                        break;
                    param = new JObject();
                    // Each entry carries one id as rowid__ plus the same sbid, and the type as
                    // text in err_ly, matching the filter GetShyd sends.
                    param["rowid__"] = ydId[j];
                    param["sbid"] = sbid;
                    param["err_ly"] = type.ToString();
                    dataJArray.Add(param);
                }
                p2 = new JObject();
                p2.Add("svc_10409", dataJArray);
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", p2.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address+"core/fnService.srv?fn=10717";
                str = submit.Submit();
                jobj = JObject.Parse(str);
                // A failure throws at once, so chunks already sent stay applied and later chunks
                // are never sent.
                if (jobj["retcode"].Value<string>() != "000")
                    throw new Exception(jobj["retmsg"].Value<string>());
            }
        }
    }
}
