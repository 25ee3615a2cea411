/*
 * Pulls two paged record lists from a remote JSON service and copies them into DataTables, one
 * method per list. For each page, a method builds a query object and wraps it in a one-element
 * array under a service key. It posts this through the shared submit object to the service
 * address, then checks the reply's return code before reading rows. Both methods reuse this.submit
 * and reset its parameters, method, encoding and target on every page, so calls on one instance
 * share that object's state.
 */
namespace Belsadex.Tssb
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Data;
    using System.Text;
    using Belsadex.Common;

    public partial class WebTssb
    {
        /// <summary>
        /// Returns a table named history_hg with one row per returned record, each stamped with
        /// this instance's Cpcode. An error reply on any page throws, and rows already read from
        /// earlier pages are lost.
        /// </summary>
        public DataTable GetWtsBgdList(DateTime startDate, DateTime endDate)
        {
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("bgd_no", typeof(string));
            table.Columns.Add("lj_date", typeof(string));
            table.Columns.Add("cmcode", typeof(string));
            table.Columns.Add("htxy_no", typeof(string));
            table.TableName = "history_hg";
            table.AcceptChanges();
            string jsonString = "";
            int pageno = 1;
            int total = 0;
            do
            {
                JObject response;
                JObject query = new JObject();
                query["pageno__"] = pageno.ToString();
                query["pagesize__"] = "50";
                query["sortname__"] = "";
                query["sortorder__"] = "asc";
                query["hgbgdh"] = "";
                // When startDate equals the fixed date built here, both date filters are sent
                // empty and endDate is ignored. Otherwise both dates are sent as yyyy-MM-dd
                // strings.
                if (startDate.CompareTo(new DateTime(0x76c, 1, 1)) == 0)
                {
                    query["ckrqS"] = "";
                    query["ckrqE"] = "";
                }
                else
                {
                    query["ckrqS"] = startDate.ToString("yyyy-MM-dd");
                    query["ckrqE"] = endDate.ToString("yyyy-MM-dd");
                }
                JObject content = new JObject();
                JObject request = content;
                string propertyName = "svc_10066";
                JArray queries = new JArray();
                queries.Add(query);
                request.Add(propertyName, queries);
                // Cleared first so parameters left from an earlier page or call are not posted
                // along with this one. The whole JSON body goes as a single parameter with an
                // empty name.
                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", content.ToString()));
                this.submit.Method = "POST";
                this.submit.Encoding = Encoding.UTF8;
                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10141";
                jsonString = this.submit.Submit();
                // Any retcode other than the string 000 throws, using the service's retmsg text as
                // the message.
                if ((response = JObject.Parse(jsonString))["retcode"].Value<string>() != "000")
                {
                    throw new Exception(response["retmsg"].Value<string>());
                }
                // total is read from the first entry of the service array and drives the loop's
                // end test below.
                total = response["data"]["svc_10066"][0]["total"].Value<int>();
                JArray rows = (JArray)response["data"]["svc_10066"][0]["rows"];
                for (int i = 0; i < rows.Count; i++)
                {
                    DataRow row = table.NewRow();
                    row["cpcode"] = this.Cpcode;
                    row["bgd_no"] = rows[i]["gs_ckhwbgd_hgbgdh"].Value<string>();
                    row["lj_date"] = rows[i]["gs_ckhwbgd_ckrq"].Value<string>();
                    row["cmcode"] = rows[i]["gs_ckhwbgd_spdm_bg"].Value<string>();
                    row["htxy_no"] = rows[i]["gs_ckhwbgd_jckhth"].Value<string>();
                    table.Rows.Add(row);
                }
            }
            while (++pageno <= total);
            return table;
        }

        /// <summary>
        /// Same paging, date and error handling as GetWtsBgdList, but against a different service
        /// key and function number. It returns a table named history_zjdlzm whose Cpcode column is
        /// wt_cpcode.
        /// </summary>
        public DataTable GetWtsDlzmList(DateTime startDate, DateTime endDate)
        {
            DataTable table = new DataTable();
            table.Columns.Add("wt_cpcode", typeof(string));
            table.Columns.Add("dlzm_no", typeof(string));
            table.Columns.Add("bgd_no", typeof(string));
            table.Columns.Add("lj_date", typeof(string));
            table.Columns.Add("cmcode", typeof(string));
            table.TableName = "history_zjdlzm";
            table.AcceptChanges();
            string jsonString = "";
            int pageno = 1;
            int total = 0;
            do
            {
                JObject response;
                JObject query = new JObject();
                query["pageno__"] = pageno.ToString();
                query["pagesize__"] = "50";
                query["sortname__"] = "";
                query["sortorder__"] = "asc";
                query["dlzmh"] = "";
                query["hgbgdh"] = "";
                if (startDate.CompareTo(new DateTime(0x76c, 1, 1)) == 0)
                {
                    query["ckrqS"] = "";
                    query["ckrqE"] = "";
                }
                else
                {
                    query["ckrqS"] = startDate.ToString("yyyy-MM-dd");
                    query["ckrqE"] = endDate.ToString("yyyy-MM-dd");
                }
                JObject content = new JObject();
                JObject request = content;
                string propertyName = "svc_10413";
                JArray queries = new JArray();
                queries.Add(query);
                request.Add(propertyName, queries);
                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", content.ToString()));
                this.submit.Method = "POST";
                this.submit.Encoding = Encoding.UTF8;
                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10726";
                jsonString = this.submit.Submit();
                if ((response = JObject.Parse(jsonString))["retcode"].Value<string>() != "000")
                {
                    throw new Exception(response["retmsg"].Value<string>());
                }
                // Reads the same total field as the first method, so the end test below behaves
                // the same way.
                total = response["data"]["svc_10413"][0]["total"].Value<int>();
                JArray rows = (JArray)response["data"]["svc_10413"][0]["rows"];
                for (int i = 0; i < rows.Count; i++)
                {
                    DataRow row = table.NewRow();
                    row["wt_cpcode"] = this.Cpcode;
                    row["dlzm_no"] = rows[i]["gs_ckdlzm_dlzmh"].Value<string>();
                    row["bgd_no"] = rows[i]["gs_ckdlzm_hgbgdh"].Value<string>();
                    row["lj_date"] = rows[i]["gs_ckdlzm_ckrq"].Value<string>();
                    row["cmcode"] = rows[i]["gs_ckdlzm_spdm_bg"].Value<string>();
                    table.Rows.Add(row);
                }
            }
            while (++pageno <= total);
            return table;
        }
    }
}
