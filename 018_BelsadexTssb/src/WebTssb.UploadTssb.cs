/*
 * Uploads declaration detail rows from a DataTable to a remote service, and reads filed detail
 * rows back into a local table. Each upload method checks the login first. It splits the rows into
 * pages of at most UpperLimitNumber rows and builds one JSON body per page. That body holds the
 * detail array and a single form object, and it is POSTed through the shared submit object to a
 * signed fnService URL. Every response must carry retcode "000", otherwise retmsg is thrown.
 * GetTsjhb looks up a declaration id, then pages through the service's detail rows and copies them
 * into a table shaped by CreateTsjhbTable.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using Belsadex.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using System.Windows.Forms;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        #region 上传统税申报
        /// <summary>
        /// 保存统税申报
        /// </summary>
        public void UploadTssb(string sbid, string cksbbid, DataTable data)
        {
            // Login is checked before any paging or network work, so a failed check sends nothing.
            CheckLogin(QylxEnum.企业);
            //分现表页申报
            int pageCount = 0;
            // Ceiling division of the row count by the page limit. With a limit of 20, 45 rows
            // gives 45 % 20 = 5, so 2 + 1 = 3 pages, while 40 rows gives exactly 2. Zero rows
            // gives zero pages and no request at all.
            if (data.Rows.Count % UpperLimitNumber == 0) pageCount = data.Rows.Count / UpperLimitNumber;
            else pageCount = data.Rows.Count / UpperLimitNumber + 1;
            for (int i = 0; i < pageCount; i++)
            {
                string postString = "";
                // row_id restarts at -1 on every page and is decremented per row, so each page
                // numbers its rows -1, -2, -3 and so on. The same value feeds both rowid__ and
                // GetUniqueCode, keeping the two fields paired.
                int row_id = -1;
                //保存内容
                JArray mxarray = new JArray();
                // Page i covers rows i*limit up to (i+1)*limit - 1. The break below stops the
                // last, partial page; with 45 rows and a limit of 20, page 2 covers indexes 40 to
                // 44.
                for (int ii = i * UpperLimitNumber; ii < (i + 1) * UpperLimitNumber; ii++)
                {
                    if (ii >= data.Rows.Count) break;
                    DataRow row = data.Rows[ii];
                    //生成表单申报数据
                    JObject jo = new JObject();
                    jo["rowid__"] = row_id.ToString();
                    jo["id"] = "";
                    // Parsing and re-printing strips leading zeros, so "00012" is sent as "12". A
                    // non-numeric value throws FormatException, and a DBNull or non-string cell
                    // throws InvalidCastException at the cast.
                    jo["xh"] = int.Parse((string)row["sbxh"]).ToString();
                    jo["glh"] = (string)row["glh"];
                    jo["fphm"] = (string)row["ckfph"];
                    jo["hgbgdh"] = (string)row["ckbgdh"];
                    jo["dlckhwzm"] = (string)row["dlzmh"];
                    // The cell is converted whatever its stored type and sent as a plain
                    // yyyy-MM-dd date, dropping any time part.
                    jo["ckrq"] = Convert.ToDateTime(row["ckrq1"]).ToString("yyyy-MM-dd");
                    jo["spdm"] = (string)row["ckspDm"];
                    jo["spdm_sb"] = (string)row["sbspDm"];
                    jo["spmc_sb"] = (string)row["sbspmc"];
                    jo["spmc"] = (string)row["sbhgspmc"];
                    jo["jldw"] = (string)row["hgjldwmc"];
                    jo["sl"] = (string)row["cksl"];
                    jo["tmsxse_usd"] = (string)row["mylaj"];
                    jo["ckywlx"] = (string)row["cktmsywlxdmjh"];
                    jo["ywlxmc"] = (string)row["cktmsywlxmcjh"];
                    jo["gnqyfs_dm"] = (string)row["gnqyfsDm"];
                    jo["hgzsrzqylx_dm"] = (string)row["hgzsrzqylxDm"];
                    jo["bz"] = (string)row["bz"];
                    // These four fields are the same for every row: a constant sbbdm, a constant
                    // sbywb_dm, the paired unique code and the caller's sbid.
                    jo["sbbdm"] = "ckmx";
                    jo["sbywb_dm"] = "A0301001";
                    jo["uniquecode__"] = GetUniqueCode(row_id);
                    jo["sbid"] = sbid;
                    mxarray.Add(jo);
                    row_id--;
                }
                // Each request body has two keys. svc_10020 holds this page's detail rows, and
                // svc_10016 holds a one-element array describing the form identified by cksbbid.
                // The form object is resent with every page.
                JObject postObject = new JObject();
                postObject.Add("svc_10020", mxarray);
                //保存表单内容
                JObject sbbObject = new JObject();
                sbbObject["sbbdm"] = "ckmx";
                sbbObject["id"] = cksbbid;
                sbbObject["sbid"] = sbid;
                postObject.Add("svc_10016", new JArray() { sbbObject });
                //提交JSON字符串
                submit.Parameters.Clear();
                // The whole JSON text travels as a single parameter with an empty name.
                submit.Parameters.Add(new Parameter("", postObject.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The sign is computed over the same "fn=10030" string that appears in the query,
                // so the two must change together.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10030&sign=" + MakeSign("fn=10030");
                postString = submit.Submit();
                // JObject.Parse throws if the reply is not JSON. A non-"000" retcode aborts the
                // loop, and pages already sent before it stay submitted.
                JObject retObject = JObject.Parse(postString);
                if (retObject["retcode"].Value<string>() != "000")
                    throw new Exception(retObject["retmsg"].Value<string>());
            }
        }

        /// <summary>
        /// Follows the same paging, body layout and endpoint as UploadTssb, but reads a different
        /// set of source column names. It also sends extra fields: ckshhxd, tse_xfs, tse_zzs, tslv,
        /// je_jh, tmsxse, hgdjcno and an empty dzbqbz.
        /// </summary>
        public void UploadTssb1(string sbid, string cksbbid, DataTable data)
        {
            CheckLogin(QylxEnum.企业);
            //分现表页申报
            int pageCount = 0;
            if (data.Rows.Count % UpperLimitNumber == 0) pageCount = data.Rows.Count / UpperLimitNumber;
            else pageCount = data.Rows.Count / UpperLimitNumber + 1;
            for (int i = 0; i < pageCount; i++)
            {
                string postString = "";
                int row_id = -1;
                //保存内容
                JArray mxarray = new JArray();
                for (int ii = i * UpperLimitNumber; ii < (i + 1) * UpperLimitNumber; ii++)
                {
                    if (ii >= data.Rows.Count) break;
                    DataRow row = data.Rows[ii];
                    //生成表单申报数据
                    JObject jo = new JObject();
                    jo["rowid__"] = row_id.ToString();
                    jo["id"] = "";
                    jo["dlckhwzm"] = (string)row["dlzmno"];
                    jo["hgbgdh"] = (string)row["bgdno"];
                    jo["bz"] = (string)row["note"];
                    jo["ckshhxd"] = (string)row["hxdno"];
                    jo["jldw"] = (string)row["cmunit"];
                    jo["tse_xfs"] = (string)row["xfstsamt"];
                    jo["ywlx"] = (string)row["ywlx"];
                    jo["ckywlx"] = (string)row["ywlxcode"];
                    jo["sbcmname"] = (string)row["sbcmname"];
                    jo["je_jh"] = (string)row["ckjhamt"];
                    jo["tse_zzs"] = (string)row["zzstsamt"];
                    jo["tslv"] = (string)row["tsl"];
                    jo["sl"] = (string)row["qnt"];
                    // As in UploadTssb, the sequence number loses leading zeros, and a non-numeric
                    // sbno throws.
                    jo["xh"] = int.Parse((string)row["sbno"]).ToString();
                    jo["dzbqbz"] = "";
                    jo["glh"] = (string)row["ldlpno"];
                    // The export date is read from the ljdate column and reformatted to
                    // yyyy-MM-dd.
                    jo["ckrq"] = Convert.ToDateTime(row["ljdate"]).ToString("yyyy-MM-dd");
                    jo["spdm_sb"] = (string)row["sbcmcode"];
                    jo["spmc"] = (string)row["cmname"];
                    jo["spdm"] = (string)row["cmcode"];
                    jo["fphm"] = (string)row["invno"];
                    jo["tmsxse_usd"] = (string)row["usdamt"];
                    jo["tmsxse"] = (string)row["rmbamt"];
                    jo["hgdjcno"] = (string)row["hgdjcno"];
                    jo["sbbdm"] = "ckmx";
                    jo["sbywb_dm"] = "A0301001";
                    jo["uniquecode__"] = GetUniqueCode(row_id);
                    jo["sbid"] = sbid;
                    mxarray.Add(jo);
                    row_id--;
                }
                JObject postObject = new JObject();
                postObject.Add("svc_10020", mxarray);
                //保存表单内容
                JObject sbbObject = new JObject();
                sbbObject["sbbdm"] = "ckmx";
                sbbObject["id"] = cksbbid;
                sbbObject["sbid"] = sbid;
                postObject.Add("svc_10016", new JArray() { sbbObject });
                //提交JSON字符串
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", postObject.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10030&sign=" + MakeSign("fn=10030");
                postString = submit.Submit();
                JObject retObject = JObject.Parse(postString);
                if (retObject["retcode"].Value<string>() != "000")
                    throw new Exception(retObject["retmsg"].Value<string>());
            }
        }
        #endregion

        #region 统税备案级减征退税单
        /// <summary>
        /// 申报数据库表
        /// </summary>
        private DataTable CreateTsjhbTable()
        {
            // String columns default to "", decimal columns to 0 and the two date columns to
            // today. Rows created with NewRow therefore start with no nulls in these columns.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns["cpcode"].DefaultValue = "";
            dt.Columns.Add("sz", typeof(string));
            dt.Columns["sz"].DefaultValue = "";
            dt.Columns.Add("ldlp_no", typeof(string));
            dt.Columns["ldlp_no"].DefaultValue = "";
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns["sb_ym"].DefaultValue = "";
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns["sb_pc"].DefaultValue = "";
            dt.Columns.Add("sb_no", typeof(string));
            dt.Columns["sb_no"].DefaultValue = "";
            dt.Columns.Add("pzzl_dm", typeof(string));
            dt.Columns["pzzl_dm"].DefaultValue = "";
            dt.Columns.Add("zyfp_no", typeof(string));
            dt.Columns["zyfp_no"].DefaultValue = "";
            dt.Columns.Add("ghfns_no", typeof(string));
            dt.Columns["ghfns_no"].DefaultValue = "";
            dt.Columns.Add("kpdate", typeof(DateTime));
            // DateTime.Now.Date is read once, when the table is built, so every row defaults to
            // that creation day.
            dt.Columns["kpdate"].DefaultValue = DateTime.Now.Date;
            dt.Columns.Add("cmcode", typeof(string));
            dt.Columns["cmcode"].DefaultValue = "";
            dt.Columns.Add("cmname", typeof(string));
            dt.Columns["cmname"].DefaultValue = "";
            dt.Columns.Add("cmunit", typeof(string));
            dt.Columns["cmunit"].DefaultValue = "";
            dt.Columns.Add("qnt", typeof(decimal));
            dt.Columns["qnt"].DefaultValue = 0;
            dt.Columns.Add("amt", typeof(decimal));
            dt.Columns["amt"].DefaultValue = 0;
            dt.Columns.Add("zsl", typeof(decimal));
            dt.Columns["zsl"].DefaultValue = 0;
            dt.Columns.Add("tsl", typeof(decimal));
            dt.Columns["tsl"].DefaultValue = 0;
            dt.Columns.Add("ts_amt", typeof(decimal));
            dt.Columns["ts_amt"].DefaultValue = 0;
            dt.Columns.Add("note", typeof(string));
            dt.Columns["note"].DefaultValue = "";
            dt.Columns.Add("sbrq", typeof(DateTime));
            dt.Columns["sbrq"].DefaultValue = DateTime.Now.Date;
            dt.TableName = "tsjhb";
            // The table is named tsjhb and has no pending changes when it is returned.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// 获取申报列表
        /// </summary>
        public DataTable GetTsjhb(string sb_ym, string sb_pc)
        {
            // Fills a fresh tsjhb table with one row for each detail record the service returns
            // for the matching declaration.
            CheckLogin(QylxEnum.企业);
            DataTable dt = CreateTsjhbTable(); //申报数据
            string sbid = ""; //申报id
            DateTime sbrq; //申报日期
            //获取申报列表
            DataTable list = GetZssbSbList();
            DataRow[] rows;
            // An empty sb_pc selects the A0305001 entry for batch '1'. Any other batch selects the
            // A0301001 entry, with the batch value first passed through ConvertSbPc.
            if (sb_pc == "")
                rows = list.Select("sbywb_dm='A0305001' and sb_ym='" + sb_ym + "' and sb_pc='1'");
            else
                rows = list.Select("sbywb_dm='A0301001' and sb_ym='" + sb_ym + "' and sb_pc='"
                    + ConvertSbPc(sb_pc) + "'");
            // Only the first matching entry is used; its sbrq is stored as a string and parsed
            // here.
            if (rows.Length > 0)
            {
                sbid = (string)rows[0]["id"];
                sbrq = Convert.ToDateTime((string)rows[0]["sbrq"]);
            }
            else
            {
                // When the list has no match, GetYtsSbid is tried and the declaration date falls
                // back to today. An empty id from it means nothing was found, so the method
                // throws.
                sbid = GetYtsSbid("", sb_ym, sb_pc);
                sbrq = DateTime.Now.Date;
                if (sbid == "")
                    throw new Exception("未找到该批次的申报数据！");
            }
            //获得详细数据
            string postString = "";
            // Pages are requested from 1 with 20 records each. The do-while always fetches page 1,
            // then continues while pageno does not exceed the total value read from the latest
            // response.
            int pageno = 1, pagecount = 1;
            do
            {
                JObject json = new JObject();
                json["stat__"] = "Y";
                json["pageno__"] = pageno.ToString();
                json["pagesize__"] = "20";
                json["sortname__"] = "";
                json["sortorder__"] = "asc";
                json["package_value"] = "";
                json["input_value"] = "";
                json["sbid"] = sbid;
                JObject rObject = new JObject();
                // The query is wrapped as a one-element svc_10014 array, and the reply is read
                // back from the same key.
                rObject.Add("svc_10014", new JArray() { json });
                //提交JSON字符串
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", rObject.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10026&sign=" + MakeSign("fn=10026");
                postString = submit.Submit();
                JObject retObject = JObject.Parse(postString);
                if (retObject["retcode"].Value<string>() != "000")
                    throw new Exception(retObject["retmsg"].Value<string>());
                // The bound is refreshed from every response, not only the first.
                pagecount = retObject["data"]["svc_10014"][0]["total"].Value<int>();
                JArray dataArray = (JArray)retObject["data"]["svc_10014"][0]["rows"];
                for (int i = 0; i < dataArray.Count; i++)
                {
                    DataRow row = dt.NewRow();
                    row["cpcode"] = Cpcode;
                    row["sb_ym"] = sb_ym;
                    // The batch number is padded to three digits, so "3" becomes "003"; an empty
                    // batch is stored as "001". A non-numeric sb_pc throws.
                    row["sb_pc"] = (sb_pc == "" ? 1 : int.Parse(sb_pc)).ToString("000");
                    row["sz"] = dataArray[i]["sb_mts_jhmx_sz_dm"].Value<string>();
                    row["ldlp_no"] = dataArray[i]["sb_mts_jhmx_glh"].Value<string>();
                    // The sequence number is zero-padded to eight digits, so "12" becomes
                    // "00000012"; a non-numeric value throws.
                    row["sb_no"] = int.Parse(dataArray[i]["sb_mts_jhmx_xh"].Value<string>()).ToString("00000000");
                    row["pzzl_dm"] = dataArray[i]["sb_mts_jhmx_pzzldm"].Value<string>();
                    row["zyfp_no"] = dataArray[i]["sb_mts_jhmx_jhpzh"].Value<string>();
                    row["ghfns_no"] = dataArray[i]["sb_mts_jhmx_ghfnsrsbh"].Value<string>();
                    // A JSON null yields a null string here, which Convert.ToDateTime turns into
                    // DateTime.MinValue instead of throwing.
                    row["kpdate"] = Convert.ToDateTime(dataArray[i]["sb_mts_jhmx_kprq"].Value<string>());
                    row["cmcode"] = dataArray[i]["sb_mts_jhmx_spdm"].Value<string>();
                    row["cmname"] = dataArray[i]["sb_mts_jhmx_spmc"].Value<string>();
                    row["cmunit"] = dataArray[i]["sb_mts_jhmx_jldw"].Value<string>();
                    // Convert.ToDecimal parses with the current culture and turns a null string
                    // into 0, so missing amounts come back as zero.
                    row["qnt"] = Convert.ToDecimal(dataArray[i]["sb_mts_jhmx_sl"].Value<string>());
                    row["amt"] = Convert.ToDecimal(dataArray[i]["sb_mts_jhmx_je_jh"].Value<string>());
                    row["zsl"] = Convert.ToDecimal(dataArray[i]["sb_mts_jhmx_zslv"].Value<string>());
                    row["tsl"] = Convert.ToDecimal(dataArray[i]["sb_mts_jhmx_tslv"].Value<string>());
                    row["ts_amt"] = Convert.ToDecimal(dataArray[i]["sb_mts_jhmx_dqytse"].Value<string>());
                    row["note"] = dataArray[i]["sb_mts_jhmx_bz"].Value<string>();
                    // Every row gets the single date found for the declaration, not a date per
                    // record.
                    row["sbrq"] = sbrq;
                    dt.Rows.Add(row);
                }
                pageno++;
            } while (pageno <= pagecount);
            // The rows are still in the Added state, since the table only accepted changes before
            // they were inserted.
            return dt;
        }

        /// <summary>
        ///  保存统税计划备案
        /// </summary>
        public void UploadTsjhb(string sbid, string jhsbbid, DataTable data)
        {
            // Uses the same paging and row numbering as UploadTssb, but sends plan-filing rows.
            // They go under svc_10013 with sbbdm "jhmx", and the form id jhsbbid is sent to
            // fn=10025.
            CheckLogin(QylxEnum.企业);
            //分现表页申报
            int pageCount = 0;
            if (data.Rows.Count % UpperLimitNumber == 0) pageCount = data.Rows.Count / UpperLimitNumber;
            else pageCount = data.Rows.Count / UpperLimitNumber + 1;
            for (int i = 0; i < pageCount; i++)
            {
                string postString = "";
                int row_id = -1;
                //保存内容
                JArray mxarray = new JArray();
                for (int ii = i * UpperLimitNumber; ii < (i + 1) * UpperLimitNumber; ii++)
                {
                    if (ii >= data.Rows.Count) break;
                    DataRow row = data.Rows[ii];
                    //生成计划备案数据
                    JObject jo = new JObject();
                    jo["rowid__"] = row_id.ToString();
                    jo["id"] = "";
                    // The sequence number loses leading zeros, as in the other uploads.
                    jo["xh"] = int.Parse((string)row["sbxh"]).ToString();
                    jo["glh"] = (string)row["glh"];
                    jo["sz_dm"] = (string)row["sz"];
                    jo["jhpzh"] = (string)row["jhpzh"];
                    // The invoice date is reformatted to yyyy-MM-dd whatever type the source
                    // column holds.
                    jo["kprq"] = Convert.ToDateTime(row["kprq"]).ToString("yyyy-MM-dd");
                    jo["spdm"] = (string)row["ckspDm"];
                    jo["spmc"] = (string)row["sbhgspmc"];
                    jo["jldw"] = (string)row["hgjldwmc"];
                    jo["sl"] = (string)row["sl"];
                    jo["je_jh"] = (string)row["jsje"];
                    jo["zslv"] = (string)row["zssl"];
                    jo["tslv"] = (string)row["tsl"];
                    jo["dqytse"] = (string)row["tse"];
                    // The buyer field is read from the column named ghfnsrsbh1, not ghfnsrsbh.
                    jo["ghfnsrsbh"] = (string)row["ghfnsrsbh1"];
                    jo["pzzldm"] = (string)row["cktmspzlxDm"];
                    jo["bz"] = (string)row["bz"];
                    jo["sbbdm"] = "jhmx";
                    jo["sbywb_dm"] = "A0301001";
                    jo["uniquecode__"] = GetUniqueCode(row_id);
                    jo["sbid"] = sbid;
                    mxarray.Add(jo);
                    row_id--;
                }
                JObject postObject = new JObject();
                postObject.Add("svc_10013", mxarray);
                //保存表单内容
                JObject sbbObject = new JObject();
                sbbObject["sbbdm"] = "jhmx";
                sbbObject["id"] = jhsbbid;
                sbbObject["sbid"] = sbid;
                postObject.Add("svc_10016", new JArray() { sbbObject });
                //提交JSON字符串
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", postObject.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The sign string matches the fn value in the query, as with the other endpoints.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10025&sign=" + MakeSign("fn=10025");
                postString = submit.Submit();
                JObject retObject = JObject.Parse(postString);
                if (retObject["retcode"].Value<string>() != "000")
                    throw new Exception(retObject["retmsg"].Value<string>());
            }
        }
        #endregion
    }
}
