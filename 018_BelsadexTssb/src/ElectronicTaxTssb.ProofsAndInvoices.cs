/*
 * Four paged queries against an HTTP JSON API on port 8443 each fill a DataTable. Two take a date
 * range: agent export proofs and special invoice purchases. Two take a declaration month and
 * batch: export detail and purchase detail declaration rows. Every query repeats one loop: build a
 * JSON body carrying the page index, POST it through the shared `submit` object, and hand the
 * parsed reply to CheckResultError. It then copies each element of Response.Data.Result.records
 * into a new row stamped with the `cpcode` field. Paging stops when a page comes back empty or the
 * row count reaches the server's reported total.
 */
using System;
using System.Data;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Belsadex.Common;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxTssb
    {
        /// <summary>
        /// 代理出口货物证明
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataTable GetDlzmList(DateTime startDate, DateTime endDate)
        {
            // The schema is fixed before any request, and each record field below is written into
            // one of these named columns.
            DataTable dt = new DataTable();
            dt.Columns.Add("wt_cpcode", typeof(string));//委托企业
            dt.Columns.Add("dlzm_no", typeof(string));//代理证明号
            dt.Columns.Add("bgd_no", typeof(string));//出口报关单号
            dt.Columns.Add("lj_date", typeof(string));//离境日期
            dt.Columns.Add("htxy_no", typeof(string));//委托代理出口合同号
            dt.Columns.Add("cmcode", typeof(string));//商品代码
            dt.Columns.Add("hgcmname", typeof(string));//商品名称
            dt.Columns.Add("cmunit", typeof(string));//计量单位
            dt.Columns.Add("bg_qnt", typeof(decimal));//数量
            dt.Columns.Add("usd_amt", typeof(decimal));//美元离境金额
            dt.TableName = "history_zjdlzm";
            // The table has no rows yet, so this only marks the empty schema as unchanged; rows
            // added later keep the Added state.
            dt.AcceptChanges();
            JObject obj, datas;
            JArray records;
            string response = "";
            // Pages are one-based here, and `total` stays 0 until the first reply overwrites it.
            int index = 1;
            int total = 0;
            // A do-while sends at least one request even though `total` starts at 0.
            do
            {
                datas = new JObject();
                datas["Dlckhwzmhm"] = "";
                // The same range goes out twice: as the two-element Ckrq1 array and as the
                // separate Ckrqq/Ckrqz strings, both formatted yyyy-MM-dd.
                datas["Ckrq1"] = new JArray() { startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd") };
                datas["Tssbzt"] = "";
                // `cpinfo` is parsed again on every page and must be JSON text with a cktsqylxDm
                // property.
                datas["QylxDm"] = JObject.Parse(cpinfo)["cktsqylxDm"].Value<string>();
                datas["PageIndex"] = index;
                // With 50 per page and a total of 120, pages 1, 2 and 3 return 50, 50 and 20 rows.
                // After page 3 the count is 120, which is not below 120, so the loop ends.
                datas["PageSize"] = 50;
                datas["Ckrqq"] = startDate.ToString("yyyy-MM-dd");
                datas["Ckrqz"] = endDate.ToString("yyyy-MM-dd");
                // `submit` is shared by every query in this class, so method, encoding, content
                // type and parameters are all set again before each page.
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ContentType = "application/json";
                // Clearing first keeps only this page's body; without it the previous page's JSON
                // would still be in the parameter list.
                submit.Parameters.Clear();
                // The whole compact JSON text is added as a single parameter with an empty name.
                submit.Parameters.Add(new Parameter("", datas.ToString(Newtonsoft.Json.Formatting.None, null)));
                // The "_" query value is a fresh timestamp on every request, so each page gets a
                // distinct URL.
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/qtxxcx/v1/queryZjDlckhwzmPage?_=" + GetTimestamp();
                response = submit.Submit();
                obj = JObject.Parse(response);
                // The reply is passed to CheckResultError, labelled with this operation, before
                // any Result field is read.
                CheckResultError("获取代理证明数据", obj);
                // The total is re-read on every page, so the loop condition always uses the
                // server's latest figure.
                total = obj["Response"]["Data"]["Result"]["total"].Value<int>();
                records = (JArray)obj["Response"]["Data"]["Result"]["records"];
                // An empty page ends the loop even while the row count is still below `total`, so
                // a total larger than the rows actually delivered cannot make it page forever.
                if (records.Count == 0)
                {
                    break;
                }
                for (int r = 0; r < records.Count; r++)
                {
                    DataRow dr = dt.NewRow();
                    // The company code comes from the instance field, not from the record.
                    dr["wt_cpcode"] = cpcode;
                    dr["dlzm_no"] = records[r]["dlckhwzmhm"].Value<string>();
                    dr["bgd_no"] = records[r]["ckbgdh"].Value<string>();
                    // Convert.ToDateTime reads the text under the current culture: a JSON null
                    // gives DateTime.MinValue, and text that is not a date throws, ending the
                    // whole fetch.
                    dr["lj_date"] = Convert.ToDateTime(records[r]["ckrq1"].Value<string>());
                    dr["htxy_no"] = records[r]["wtdlckhth"].Value<string>();
                    dr["cmcode"] = records[r]["ckspDm"].Value<string>();
                    dr["hgcmname"] = records[r]["ckspmc"].Value<string>();
                    dr["cmunit"] = records[r]["hgjldwmc"].Value<string>();
                    // A JSON null converts to 0, while non-numeric text throws a FormatException.
                    dr["bg_qnt"] = Convert.ToDecimal(records[r]["cksl"].Value<string>());
                    dr["usd_amt"] = Convert.ToDecimal(records[r]["mylaj"].Value<string>());
                    dt.Rows.Add(dr);
                }
                // The page index advances only after the page's rows are stored.
                index++;
            } while (dt.Rows.Count < total);
            return dt;
        }

       

        /// <summary>
        /// 专用发票购进数据
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public DataTable GetZyfpList(DateTime startDate, DateTime endDate)
        {
            // The check runs before any table is built or request is sent; only this query calls
            // it.
            CheckMtsTssb();

            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));//企业编号
            dt.Columns.Add("fp_dm", typeof(string));//发票代码
            dt.Columns.Add("inv_no", typeof(string));//发票号码
            dt.Columns.Add("xfswsbh", typeof(string));//销售方税务登记号
            dt.Columns.Add("gfswsbh", typeof(string));//购买方税务登记号号
            dt.Columns.Add("kprq", typeof(string));//开票日期
            dt.Columns.Add("je", typeof(decimal));//金额
            dt.Columns.Add("se", typeof(decimal));//税额
            dt.Columns.Add("rz_flag", typeof(string));//认证标志
            // This column has no comment in the schema; it is filled from jhxfzzszyfpbz below.
            dt.Columns.Add("xf_flag", typeof(string));
            dt.TableName = "zyfp";
            dt.AcceptChanges();
            JObject obj, datas;
            JArray records;
            string response = "";
            int index = 1;
            int total = 0;
            do
            {
                datas = new JObject();
                datas["FpDm"] = "";
                datas["Fphm"] = "";
                datas["Kprq"] = new JArray() { startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd") };
                datas["FpsbztDm"] = "";
                datas["QylxDm"] = JObject.Parse(cpinfo)["cktsqylxDm"].Value<string>();
                datas["PageIndex"] = index;
                datas["PageSize"] = 50;
                datas["Kprqq"] = startDate.ToString("yyyy-MM-dd");
                datas["Kprqz"] = endDate.ToString("yyyy-MM-dd");
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ContentType = "application/json";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", datas.ToString(Newtonsoft.Json.Formatting.None, null)));
                // The call differs from the proof query only in endpoint path, filter names and
                // the date fields.
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/qtxxcx/v1/queryFpZzszyfpxxPage?_=" + GetTimestamp();
                response = submit.Submit();
                obj = JObject.Parse(response);
                CheckResultError("获取专用发票数据", obj);
                total = obj["Response"]["Data"]["Result"]["total"].Value<int>();
                records = (JArray)obj["Response"]["Data"]["Result"]["records"];
                if (records.Count == 0)
                {
                    break;
                }
                for (int r = 0; r < records.Count; r++)
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = cpcode;
                    //添加为空时默认值都为""；
                    dr["fp_dm"] = Server.IsNull(records[r]["fpDm"].Value<string>(),"");
                    dr["inv_no"] = Server.IsNull(records[r]["fphm"].Value<string>(),"");
                    dr["xfswsbh"] = Server.IsNull(records[r]["xfnsrsbh"].Value<string>(),"");
                    dr["gfswsbh"] = Server.IsNull(records[r]["gfnsrsbh"].Value<string>(),"");
                    // kprq follows the same conversion rule as the proof dates: null becomes
                    // DateTime.MinValue and malformed text throws.
                    dr["kprq"] = Convert.ToDateTime(records[r]["kprq"].Value<string>());
                    dr["je"] = Convert.ToDecimal(records[r]["je"].Value<string>());
                    dr["se"] = Convert.ToDecimal(records[r]["se"].Value<string>());
                    // Only the exact string "Y" maps to "1". Every other value, including "y", an
                    // empty string or null, becomes "0".
                    dr["rz_flag"] = records[r]["rzxfzzszyfpbz"].Value<string>() == "Y" ? "1" : "0";
                    dr["xf_flag"] = records[r]["jhxfzzszyfpbz"].Value<string>() == "Y" ? "1" : "0";
                    dt.Rows.Add(dr);
                }
                index++;
            } while (dt.Rows.Count < total);
            // Rows are returned in page order, so the table follows the order the server pages
            // them in.
            return dt;
        }

        /// <summary>
        /// 历史出口明细申报表
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <returns></returns>
        private DataTable GetYtsTssb(string sb_ym, string sb_pc)
        {
            // The columns come from CreateTssbTable, and every column name written below must
            // exist there or the assignment throws.
            DataTable dt = CreateTssbTable();
            JObject obj, datas;
            JArray records;
            string response = "";
            int index = 1;
            int total = 0;
            do
            {
                datas = new JObject();
                // The same month is sent as both start and end, so one call covers a single period
                // narrowed to the batch `sb_pc`.
                datas["SsqQ"] = sb_ym;
                datas["SsqZ"] = sb_ym;
                datas["Sbpc"] = sb_pc;
                datas["Glhq"] = "";
                datas["Glhz"] = "";
                datas["Ckfph"] = "";
                datas["Ckbgdh"] = "";
                datas["Dlzmh"] = "";
                datas["CkspDm"] = "";
                // Blank strings and empty arrays are sent for each filter this method does not
                // use.
                datas["Cktmsywlxdmjh"] = new JArray();
                datas["QylxDm"] = JObject.Parse(cpinfo)["cktsqylxDm"].Value<string>();
                datas["PageIndex"] = index;
                datas["PageSize"] = 50;
                datas["Cktmsywlxmcjh"] = new JArray();
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ContentType = "application/json";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", datas.ToString(Newtonsoft.Json.Formatting.None, null)));
                // The endpoint sits under tssbsjcx, unlike the two date-range queries, which use
                // qtxxcx.
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/tssbsjcx/v1/queryWmqycktsCkmxxxPage?_=" + GetTimestamp();
                response = submit.Submit();
                obj = JObject.Parse(response);
                CheckResultError("获取历史出口明细表数据", obj);
                total = obj["Response"]["Data"]["Result"]["total"].Value<int>();
                records = (JArray)obj["Response"]["Data"]["Result"]["records"];
                if (records.Count == 0)
                {
                    break;
                }
                for (int r = 0; r < records.Count; r++)
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = cpcode;
                    // Period, batch, association number and sequence number are copied as the
                    // server's text, without conversion.
                    dr["sb_ym"] = records[r]["ssq"].Value<string>();
                    dr["sb_pc"] = records[r]["sbpc"].Value<string>();
                    dr["ldlp_no"] = records[r]["glh"].Value<string>();
                    dr["sb_no"] = records[r]["sbxh"].Value<string>();
                    dr["inv_no"] = records[r]["ckfph"].Value<string>();
                    // IsNull is cast to string, so a null declaration number is stored as an empty
                    // string rather than DBNull.
                    dr["bgd_no"] = (string)Server.IsNull(records[r]["ckbgdh"].Value<string>(),"");//出口报关单号
                    dr["lj_date"] = Convert.ToDateTime(records[r]["ckrq1"].Value<string>());//离境日期
                    dr["usd_amt"] = Convert.ToDecimal(records[r]["mylaj"].Value<string>());//美元离境金额
                    dr["cmcode"] = records[r]["ckspDm"].Value<string>();
                    // The same sbhgspmc value fills both cmname and hgcmname.
                    dr["cmname"] = records[r]["sbhgspmc"].Value<string>();
                    dr["hgcmname"] = records[r]["sbhgspmc"].Value<string>();
                    dr["cmunit"] = records[r]["hgjldwmc"].Value<string>();
                    // The quantity comes from cksl and converts like the other amounts, with null
                    // becoming 0.
                    dr["qnt"] = Convert.ToDecimal(records[r]["cksl"].Value<string>());
                    dr["dlzm_no"] = (string)Server.IsNull(records[r]["dlzmh"].Value<string>(),"");
                    dr["note"] = (string)Server.IsNull(records[r]["bz"].Value<string>(),"");
                     //明细表通过sbspdm(申报商品代码)给sbcmcode,sbcmname赋值
                     dr["sbcmcode"] = (string)Server.IsNull(records[r]["sbspDm"].Value<string>(),"");
                     dr["sbcmname"] = (string)Server.IsNull(records[r]["sbspmc"].Value<string>(),"");
                    // Code and name of the business type are read as plain strings from the
                    // cktmsywlxdmjh and cktmsywlxmcjh fields.
                    dr["ywlxcode"] = (string)Server.IsNull(records[r]["cktmsywlxdmjh"].Value<string>(),"");//业务类型
                    dr["ywlx"] = (string)Server.IsNull(records[r]["cktmsywlxmcjh"].Value<string>(),"");//业务类型
                    dt.Rows.Add(dr);
                }
                index++;
            } while (dt.Rows.Count < total);
            return dt;
        }

        /// <summary>
        /// 进货申报表
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <returns></returns>
        private DataTable GetYtsTsjhb(string sb_ym, string sb_pc)
        {
            // CreateTsjhbTable defines the columns; `sz`, `pzzl_dm` and the rate columns written
            // below must exist in it.
            DataTable dt = CreateTsjhbTable();
            JObject obj, datas;
            JArray records;
            string response = "";
            int index = 1;
            int total = 0;
            do
            {
                datas = new JObject();
                datas["SsqQ"] = sb_ym;
                datas["SsqZ"] = sb_ym;
                datas["Sbpc"] = sb_pc;
                datas["Glhq"] = "";
                datas["Glhz"] = "";
                // This filter set differs from the export detail query: tax type, supplier tax
                // number and voucher number replace the invoice, declaration and proof filters.
                datas["Sz"] = "";
                datas["Ghfnsrsbh1"] = "";
                datas["Jhpzh"] = "";
                datas["CkspDm"] = "";
                datas["QylxDm"] = JObject.Parse(cpinfo)["cktsqylxDm"].Value<string>();
                datas["PageIndex"] = index;
                datas["PageSize"] = 50;
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ContentType = "application/json";
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", datas.ToString(Newtonsoft.Json.Formatting.None, null)));
                // The endpoint path is the only part of the URL that differs from the export
                // detail query.
                submit.ActionPageString = Address.TrimEnd('/') + ":8443/ckts/api/ckts/yhscx/tssbsjcx/v1/queryWmqycktsJhmxPage?_=" + GetTimestamp();
                response = submit.Submit();
                obj = JObject.Parse(response);
                CheckResultError("获取历史进货明细表数据", obj);
                total = obj["Response"]["Data"]["Result"]["total"].Value<int>();
                records = (JArray)obj["Response"]["Data"]["Result"]["records"];
                if (records.Count == 0)
                {
                    break;
                }
                for (int r = 0; r < records.Count; r++)
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = cpcode;
                    dr["sb_ym"] = records[r]["ssq"].Value<string>();
                    dr["sb_pc"] = records[r]["sbpc"].Value<string>();
                    dr["ldlp_no"] = records[r]["glh"].Value<string>();
                    dr["sb_no"] = records[r]["sbxh"].Value<string>();

                    // Any sz text containing 消费税 is coded "C", and any other text, including an
                    // empty string, is coded "V". A null sz would throw, because IndexOf is called
                    // on the value.
                    if (records[r]["sz"].Value<string>().IndexOf("消费税") >= 0)
                        dr["sz"] = "C";
                    else
                        dr["sz"] = "V";

                    dr["pzzl_dm"] = records[r]["cktmspzlxDm"].Value<string>(); //出口版新加内容  
                    dr["zyfp_no"] = records[r]["jhpzh"].Value<string>();
                    dr["ghfns_no"] = records[r]["ghfnsrsbh1"].Value<string>();
                    // kpdate converts like the other dates: null gives DateTime.MinValue and
                    // malformed text throws.
                    dr["kpdate"] = Convert.ToDateTime(records[r]["kprq"].Value<string>());
                    dr["cmcode"] = records[r]["ckspDm"].Value<string>();
                    dr["cmname"] = records[r]["sbhgspmc"].Value<string>();
                    dr["cmunit"] = records[r]["hgjldwmc"].Value<string>();
                    // Quantity, amount, levy rate, refund rate and refund amount each go through
                    // Convert.ToDecimal, so a JSON null becomes 0 and non-numeric text throws.
                    dr["qnt"] = Convert.ToDecimal(records[r]["sl"].Value<string>());
                    dr["amt"] = Convert.ToDecimal(records[r]["jsje"].Value<string>());
                    dr["zsl"] = Convert.ToDecimal(records[r]["zssl"].Value<string>());
                    dr["tsl"] = Convert.ToDecimal(records[r]["tsl"].Value<string>());
                    dr["ts_amt"] = Convert.ToDecimal(records[r]["tse"].Value<string>());
                    // The remark falls back to an empty string when null, matching the export
                    // detail query.
                    dr["note"] = (string)Server.IsNull(records[r]["bz"].Value<string>(),"");
                    dt.Rows.Add(dr);
                }
                index++;
            } while (dt.Rows.Count < total);
            return dt;
        }
    }
}
