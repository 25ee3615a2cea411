/*
 * Handles tax-refund declarations and their attachments against a remote service: it creates,
 * finds and deletes declarations, adds, edits and deletes attachments, and reads export detail
 * rows into a DataTable. Most remote calls share one `submit` object and follow the same steps:
 * clear its parameters, add a JSON body, set POST and UTF-8, and point it at Address plus a
 * service code, signed by MakeSign over that same query fragment. The reply is then parsed, and a
 * retcode other than "000" is thrown as an exception carrying retmsg. Each call overwrites the
 * parameters, method, encoding and URL left by the previous one. Lookups by code, month and batch
 * read the tables from GetSbList or GetZssbSbList and normalize batch numbers with ConvertSbPc.
 */
using System;
using Belsadex.Service;
using System.Web;
using Belsadex.Common;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// 新增附件
        /// </summary>
        /// <param name="sbid">申报表ID</param>
        /// <param name="attDocTypeName">附件类型名称</param>
        public void AddAttDoc(string sbid, string attDocTypeName)
        {
            // Builds a PdfMake request (funcNo 10) for the local helper. It reuses the cookie
            // header of `submit` as the session ID and targets the ddocSrv export URL, with
            // bizType set to "sbxx-" plus the attachment type name. The empty fileID is the only
            // field that differs from EditAttDoc, which sends the attachment ID there.
            JObject request = new JObject();
            request["funcNo"] = "10";
            request["funcName"] = "PdfMake";
            request["sessionid"] = submit.GetCookieHeader();
            request["cloudUrl"] = Address + "export/ddocSrv.nlv";
            request["bizType"] = "sbxx-" + attDocTypeName;
            request["bizKey"] = sbid;
            request["fileID"] = "";
            // The message ID is a fresh GetCallBackCode value with ".1" appended.
            request["msgId"] = GetCallBackCode() + ".1";

            JObject response;
            try
            {
                // ExecuteLocal receives the compact JSON. Any exception it throws is handled by
                // the catch block below.
                response = ExecuteLocal(request.ToString(Formatting.None));
            }
            catch (Exception ex)
            {
                // A message prefixed "ExecuteLocal:" is rethrown with the prefix stripped, so
                // "ExecuteLocal:abc" becomes "abc", and the browser path is skipped. Any other
                // exception falls through to the browser path.
                if (ex.Message.StartsWith("ExecuteLocal:"))
                    throw new Exception(ex.Message.Substring("ExecuteLocal:".Length));

                var startInfo = new ProcessStartInfo();
                // The browser path opens LocalUrl with callback=getMessage, the URL-encoded
                // request JSON and a new GetCallBackCode value as "_". Process.Start opens it
                // minimized.
                startInfo.FileName = LocalUrl + "?callback=getMessage&request=" + HttpUtility.UrlEncode(request.ToString(Formatting.None)) + "&_=" + GetCallBackCode();
                startInfo.WindowStyle = ProcessWindowStyle.Minimized;
                Process browserProcess = Process.Start(startInfo);
                // Blocks the calling thread for a fixed 10 seconds before closing the process.
                // Nothing from this path is inspected before the method returns.
                Thread.Sleep(10000);
                try
                {
                    // Errors here are swallowed, including the case where Process.Start returned
                    // null because the shell handed the URL to an already running process.
                    CloseWindow(browserProcess.MainWindowHandle);
                    browserProcess.Kill();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 修改附件
        /// </summary>
        /// <param name="sbid">申报表id</param>
        /// <param name="attDocTypeName">附件类型名称</param>
        /// <param name="attDocid">附件ID</param>
        public void EditAttDoc(string sbid, string attDocTypeName, string attDocid)
        {
            // Same request as AddAttDoc, except that fileID carries attDocid, so the PdfMake call
            // names an existing attachment.
            JObject request = new JObject();
            request["funcNo"] = "10";
            request["funcName"] = "PdfMake";
            request["sessionid"] = submit.GetCookieHeader();
            request["cloudUrl"] = Address + "export/ddocSrv.nlv";
            request["bizType"] = "sbxx-" + attDocTypeName;
            request["bizKey"] = sbid;
            request["fileID"] = attDocid;
            request["msgId"] = GetCallBackCode() + ".1";
            JObject response;
            try
            {
                response = ExecuteLocal(request.ToString(Formatting.None));
            }
            catch (Exception ex)
            {
                // Same split as in AddAttDoc: "ExecuteLocal:" messages are rethrown without the
                // prefix, and any other failure opens the local URL for 10 seconds.
                if (ex.Message.StartsWith("ExecuteLocal:"))
                    throw new Exception(ex.Message.Substring("ExecuteLocal:".Length));
                var startInfo = new ProcessStartInfo();
                startInfo.FileName = LocalUrl + "?callback=getMessage&request=" + HttpUtility.UrlEncode(request.ToString(Formatting.None)) + "&_=" + GetCallBackCode();
                startInfo.WindowStyle = ProcessWindowStyle.Minimized;
                Process browserProcess = Process.Start(startInfo);
                Thread.Sleep(10000);
                try
                {
                    CloseWindow(browserProcess.MainWindowHandle);
                    browserProcess.Kill();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="attDocid">附件ID</param>
        public void DelAttDoc(string attDocid)
        {
            // Deletes through fn=10014 with a single svc_10008 row holding rowid__ "1" and the
            // attachment ID.
            JObject where;
            JObject request;
            String res = "";

            where = new JObject();
            where["rowid__"] = "1";
            where["id"] = attDocid;
            request = new JObject();
            request.Add("svc_10008", new JArray { where });

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", request.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // MakeSign receives exactly the query fragment that precedes "&sign", here "fn=10014".
            submit.ActionPageString = Address + "core/fnService.srv?fn=10014" + "&sign=" + MakeSign("fn=10014");
            res = submit.Submit();
            var json = JObject.Parse(res);
            // A reply without retcode makes this line fail with a null reference rather than a
            // service message.
            if (json["retcode"].Value<string>() != "000")
                throw new Exception(json["retmsg"].Value<string>());
        }

        /// <summary>
        /// Maps an empty string to 0.00. Any other value goes through Convert.ToDecimal, so "12.50"
        /// gives 12.50 and non-numeric text throws FormatException.
        /// </summary>
        private decimal ConvertDecimal(string value)
        {
            if (value == "")
                return 0.00M;
            else
                return Convert.ToDecimal(value);
        }

        /// <summary>
        /// Normalizes a batch number by parsing it as an int and printing it again, which drops
        /// leading zeros: "003" and "3" both give "3". An empty or non-numeric value throws
        /// FormatException.
        /// </summary>
        private string ConvertSbPc(string sb_pc)
        {
            return int.Parse(sb_pc).ToString().Trim();
        }

        /// <summary>
        /// 新建退税申报
        /// </summary>
        /// <param name="sbywb_dm">申报业务代码（A0301001退税申报，A0305001转入申报）</param>
        /// <param name="sb_ym">申报所属年月</param>
        /// <param name="sb_pc">申报所属批次（退税申报按日指定顺序号即可）</param>
        /// <returns>申报号（申报表ID）</returns>
        public string CreateSb(string sbywb_dm, string sb_ym, string sb_pc)
        {
            // The checks run in a fixed order. The batch is forced before its emptiness check, so
            // a transfer-in declaration may be given an empty sb_pc.
            if (sbywb_dm == "")
                throw new Exception("未指定申报业务代码！");
            // Rejects A0305001 for 外贸 companies and A0301001 for 生产 companies. Any other
            // combination, including unknown codes, passes.
            if ((Qylx == QylxEnum.外贸 && sbywb_dm == "A0305001") || (Qylx == QylxEnum.生产 && sbywb_dm == "A0301001"))
                throw new Exception("企业类型与申报业务类型不相符！");
            // A0305001 always uses batch "1", whatever the caller passed.
            if (sbywb_dm == "A0305001")
                sb_pc = "1";
            if (sb_ym == "")
                throw new Exception("未指定申报年月！");
            if (sb_pc == "")
                throw new Exception("未指定申报批次！");
            // sb_ym must be six characters in yyyyMM form. Only the upper bound of the month is
            // checked, so "13" is rejected and "00" passes, while non-digits there throw
            // FormatException.
            if (sb_ym.Length != 6)
                throw new Exception("申报年月不符合规范！");
            if (int.Parse(sb_ym.Substring(4, 2)) > 12)
                throw new Exception("申报年月的月份不能大于12！");

            JObject where;
            String res = "";
            JObject json;

            where = new JObject();
            where["sbywb_dm"] = sbywb_dm;
            // First request (srv=206) sends only the business code. It must succeed before the
            // declaration itself is requested.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", where.ToString(Formatting.None)));
            submit.Method = "POST";
            submit.ContentType = "application/text";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=206" + "&sign=" + MakeSign("srv=206");
            res = submit.Submit();
            json = JObject.Parse(res);
            if (json["retcode"].Value<string>() != "000")
                throw new Exception(json["retmsg"].Value<string>());

            // Fixed three-second pause between the srv=206 and srv=207 requests.
            Thread.Sleep(3000);

            where = new JObject();
            where["sbywb_dm"] = sbywb_dm;
            where["sssq"] = sb_ym;
            // For A0305001, sbpc goes out as the JSON number 1. Otherwise it is the normalized
            // batch string, for example "002" becomes "2".
            if (sbywb_dm == "A0305001")
                where["sbpc"] = 1;
            else
                where["sbpc"] = ConvertSbPc(sb_pc);
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", where.ToString(Formatting.None)));
            submit.Method = "POST";
            submit.ContentType = "application/text";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=207" + "&sign=" + MakeSign("srv=207");
            res = submit.Submit();
            json = JObject.Parse(res);
            if (json["retcode"].Value<string>() != "000")
                throw new Exception(json["retmsg"].Value<string>());

            // The new declaration ID comes from the sbid field of the srv=207 reply.
            return json["sbid"].Value<string>();
        }

        /// <summary>
        /// 删除退税申报
        /// </summary>
        /// <param name="sbid">申报号（申报表ID）</param>
        public void DeleteSb(string sbid)
        {
            // Checks login for the current company type before posting the single-row svc_10001
            // delete to fn=10588.
            CheckLogin(Qylx);
            JObject where;
            JObject request;
            String res = "";

            where = new JObject();
            where["id"] = sbid;
            request = new JObject();
            request.Add("svc_10001", new JArray { where });

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", request.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10588" + "&sign=" + MakeSign("fn=10588");
            res = submit.Submit();
            var json = JObject.Parse(res);
            if (json["retcode"].Value<string>() != "000")
                throw new Exception(json["retmsg"].Value<string>());
        }

        /// <summary>
        /// 读取退税申报对应的申报表ID（申报号）
        /// </summary>
        /// <param name="sbywb_dm">申报业务代码（A0301001退税申报，A0305001转入申报）</param>
        /// <param name="sb_ym">申报所属年月</param>
        /// <param name="sb_pc">申报所属批次（退税申报按日指定顺序号即可）</param>
        /// <returns>申报号（申报表ID）</returns>
        public string GetSbid(string sbywb_dm, string sb_ym, string sb_pc)
        {
            // The declaration list is fetched before the code defaults are applied. The filter
            // below runs against that snapshot.
            DataTable tbl = GetSbList();
            // An empty code defaults by company type: 外贸 gives A0301001, and any other type gives
            // A0305001.
            if (sbywb_dm == "")
            {
                if (Qylx == QylxEnum.外贸)
                    sbywb_dm = "A0301001";
                else
                    sbywb_dm = "A0305001";
            }

            // For 生产 companies, A0305001 lookups always use batch "1". A 外贸 caller passing
            // A0305001 keeps its own batch.
            if (Qylx == QylxEnum.生产 && sbywb_dm == "A0305001")
                sb_pc = "1";

            // Values are inserted directly into the DataTable filter expression, and the batch is
            // normalized first ("005" is compared as "5"). Only the first matching row is used. An
            // empty string means no match.
            DataRow[] rows = tbl.Select("sbywb_dm='" + sbywb_dm + "' and sb_ym='" + sb_ym + "' and sb_pc='" + ConvertSbPc(sb_pc) + "'");
            if (rows.Length == 0)
                return "";
            else
                return (String)rows[0]["id"];
        }

        /// <summary>
        /// 读取申报表对应的申报表表类别表ID（申报表ID）
        /// </summary>
        /// <param name="sbid">申报表ID（申报号）</param>
        /// <param name="sbbdm">申报表表类代码</param>
        /// <returns>申报表表类别表ID</returns>
        public string GetSbbid(string sbid, string sbbdm)
        {
            // Lists the sheets of one declaration through svc_10010 on fn=10021, sorted ascending.
            JObject where;
            JObject json;
            JObject request;
            String res = "";
            JArray rows;

            where = new JObject();
            where["sortname__"] = "";
            where["sortorder__"] = "asc";
            where["sbid"] = sbid;
            request = new JObject();
            request.Add("svc_10010", new JArray { where });

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", request.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10021" + "&sign=" + MakeSign("fn=10021");
            res = submit.Submit();
            json = JObject.Parse(res);
            if (json["retcode"].Value<string>() != "000")
                throw new Exception(json["retmsg"].Value<string>());
            // Scans the returned rows in order and returns the sb_sbxx_sbb_id of the first row
            // whose sbbdm equals the argument. If none matches, it returns an empty string.
            rows = (JArray)json["data"]["svc_10010"][0]["rows"];
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i]["sb_sbxx_sbb_sbbdm"].Value<string>() == sbbdm)
                    return rows[i]["sb_sbxx_sbb_id"].Value<string>();
            }

            return "";
        }

        /// <summary>
        /// 读取申报表ID对应的申报业务代码
        /// </summary>
        /// <param name="sbid">申报表ID（申报号）</param>
        /// <returns>申报业务代码</returns>
        public string GetSbywb_dm(string sbid)
        {
            // Finds the declaration by ID in the GetSbList table. An unknown ID gives an empty
            // string. The cast requires sbywb_dm to hold a string.
            DataTable tbl = GetSbList();

            DataRow[] rows = tbl.Select("id='" + sbid + "'");
            if (rows.Length == 0)
                return "";
            else
                return (String)rows[0]["sbywb_dm"];
        }

        /// <summary>
        /// 读取指定申报年月、批次的正式报送申报表申报日期
        /// </summary>
        /// <param name="sb_ym">申报所属年月</param>
        /// <param name="sb_pc">申报所属批次</param>
        /// <returns></returns>
        public DateTime GetZssbDate(string sb_ym, string sb_pc)
        {
            // Searches the formally submitted list. An empty batch means batch "1", and any other
            // batch is normalized first.
            DataTable tbl = GetZssbSbList();
            DataRow[] rows;
            if (sb_pc == "")
                rows = tbl.Select("sb_ym='" + sb_ym + "' and sb_pc='1'");
            else
                rows = tbl.Select("sb_ym='" + sb_ym + "' and sb_pc='" + ConvertSbPc(sb_pc) + "'");
            if (rows.Length == 0)
                throw new Exception("未指到该笔退税申报数据！");
            // sbrq is stored as text and parsed with Convert.ToDateTime, so the result depends on
            // the current culture. A missing match throws before this line.
            return Convert.ToDateTime((String)rows[0]["sbrq"]);
        }

        /// <summary>
        /// Defines the result schema for GetTssb. Text columns default to "" and numbers to 0.00.
        /// Both date columns default to the date on which this table was built.
        /// </summary>
        private DataTable CreateTssbTable()
        {
            DataTable tbl = new DataTable();
            tbl.Columns.Add("cpcode", typeof(String));
            tbl.Columns["cpcode"].DefaultValue = "";
            tbl.Columns.Add("sb_no", typeof(String));
            tbl.Columns["sb_no"].DefaultValue = "";
            tbl.Columns.Add("ldlp_no", typeof(String));
            tbl.Columns["ldlp_no"].DefaultValue = "";
            tbl.Columns.Add("sb_ym", typeof(String));
            tbl.Columns["sb_ym"].DefaultValue = "";
            tbl.Columns.Add("sb_pc", typeof(String));
            tbl.Columns["sb_pc"].DefaultValue = "";
            tbl.Columns.Add("inv_no", typeof(String));
            tbl.Columns["inv_no"].DefaultValue = "";
            tbl.Columns.Add("bgd_no", typeof(String));
            tbl.Columns["bgd_no"].DefaultValue = "";
            tbl.Columns.Add("lj_date", typeof(DateTime));
            tbl.Columns["lj_date"].DefaultValue = DateTime.Now.Date;
            tbl.Columns.Add("usd_amt", typeof(decimal));
            tbl.Columns["usd_amt"].DefaultValue = 0.00M;
            tbl.Columns.Add("cmcode", typeof(String));
            tbl.Columns["cmcode"].DefaultValue = "";
            tbl.Columns.Add("cmname", typeof(String));
            tbl.Columns["cmname"].DefaultValue = "";
            tbl.Columns.Add("hgcmname", typeof(String));
            tbl.Columns["hgcmname"].DefaultValue = "";
            tbl.Columns.Add("cmunit", typeof(String));
            tbl.Columns["cmunit"].DefaultValue = "";
            tbl.Columns.Add("qnt", typeof(decimal));
            tbl.Columns["qnt"].DefaultValue = 0.00M;
            tbl.Columns.Add("dlzm_no", typeof(String));
            tbl.Columns["dlzm_no"].DefaultValue = "";
            tbl.Columns.Add("note", typeof(String));
            tbl.Columns["note"].DefaultValue = "";
            tbl.Columns.Add("sbcmcode", typeof(String));
            tbl.Columns["sbcmcode"].DefaultValue = "";
            tbl.Columns.Add("sbcmname", typeof(String));
            tbl.Columns["sbcmname"].DefaultValue = "";
            tbl.Columns.Add("ywlxcode", typeof(String));
            tbl.Columns["ywlxcode"].DefaultValue = "";
            tbl.Columns.Add("ywlx", typeof(String));
            tbl.Columns["ywlx"].DefaultValue = "";
            tbl.Columns.Add("sbrq", typeof(DateTime));
            tbl.Columns["sbrq"].DefaultValue = DateTime.Now.Date;
            tbl.TableName = "tssb";
            // AcceptChanges on the empty table leaves no pending schema or row state before rows
            // are added.
            tbl.AcceptChanges();
            return tbl;
        }

        public DataTable GetTssb(string sb_ym,
            string sb_pc)
        {
            // Only 外贸 logins are accepted for reading export detail.
            CheckLogin(QylxEnum.外贸);

            DataTable tbl = CreateTssbTable();

            String id = "";
            DateTime sbrq;
            DataTable tbl1 = GetZssbSbList();
            DataRow[] rows1;
            // An empty batch looks up the A0305001 declaration for batch 1. Otherwise it looks up
            // the A0301001 declaration for the normalized batch.
            if (sb_pc == "")
                rows1 = tbl1.Select("sbywb_dm='A0305001' and sb_ym='" + sb_ym + "' and sb_pc='1'");
            else
                rows1 = tbl1.Select("sbywb_dm='A0301001' and sb_ym='" + sb_ym + "' and sb_pc='" + ConvertSbPc(sb_pc) + "'");
            // A formally submitted declaration supplies both the ID and its recorded date.
            if (rows1.Length > 0)
            {
                id = (String)rows1[0]["id"];
                sbrq = Convert.ToDateTime((String)rows1[0]["sbrq"]);
            }
            else
            {
                // Otherwise GetYtsSbid supplies the ID and today's date is used. An empty ID there
                // stops the method with an exception.
                id = GetYtsSbid("", sb_ym, sb_pc);
                sbrq = DateTime.Now.Date;
                if (id == "")
                    throw new Exception("未找到该批次的申报数据！");
            }

            JObject where;
            JObject json;
            JObject request;
            String res = "";
            JArray rows;
            // Pages are requested 20 rows at a time, and the reply's total field is used as the
            // page count. With total 3, pages 1, 2 and 3 are fetched. The do-while always fetches
            // page 1, even when total is 0.
            int pageno = 1;
            int pagecount = 1;
            do
            {
                where = new JObject();
                where["stat__"] = "Y";
                where["pageno__"] = pageno.ToString();
                where["pagesize__"] = "20";
                where["sortname__"] = "";
                where["sortorder__"] = "asc";
                where["package_value"] = "";
                where["input_value"] = "";
                where["sbid"] = id;
                request = new JObject();
                request.Add("svc_10021", new JArray { where });

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", request.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10031" + "&sign=" + MakeSign("fn=10031");
                res = submit.Submit();
                json = JObject.Parse(res);
                if (json["retcode"].Value<string>() != "000")
                    throw new Exception(json["retmsg"].Value<string>());
                pagecount = json["data"]["svc_10021"][0]["total"].Value<int>();
                rows = (JArray)json["data"]["svc_10021"][0]["rows"];
                for (int i = 0; i < rows.Count; i++)
                {
                    var newRow = tbl.NewRow();
                    newRow["cpcode"] = Cpcode;
                    newRow["sb_ym"] = sb_ym;
                    // The batch is padded to three digits, so an empty batch gives "001" and "7"
                    // gives "007". A non-numeric batch throws FormatException.
                    newRow["sb_pc"] = (sb_pc == "" ? 1 : int.Parse(sb_pc)).ToString("000");
                    // The sequence number is parsed and padded to eight digits, so "42" becomes
                    // "00000042".
                    newRow["sb_no"] = int.Parse(rows[i]["sb_mts_ckmx_xh"].Value<string>()).ToString("00000000");
                    newRow["ldlp_no"] = rows[i]["sb_mts_ckmx_glh"].Value<string>();
                    newRow["inv_no"] = rows[i]["sb_mts_ckmx_fphm"].Value<string>();
                    newRow["bgd_no"] = rows[i]["sb_mts_ckmx_hgbgdh"].Value<string>();
                    newRow["lj_date"] = Convert.ToDateTime(rows[i]["sb_mts_ckmx_ckrq"].Value<string>());
                    newRow["usd_amt"] = Convert.ToDecimal(rows[i]["sb_mts_ckmx_tmsxse_usd"].Value<string>());
                    newRow["cmcode"] = rows[i]["sb_mts_ckmx_spdm"].Value<string>();
                    newRow["cmname"] = rows[i]["sb_mts_ckmx_spmc"].Value<string>();
                    // hgcmname is filled from the same spmc field as cmname.
                    newRow["hgcmname"] = rows[i]["sb_mts_ckmx_spmc"].Value<string>();
                    newRow["cmunit"] = rows[i]["sb_mts_ckmx_jldw"].Value<string>();
                    newRow["qnt"] = Convert.ToDecimal(rows[i]["sb_mts_ckmx_sl"].Value<string>());
                    newRow["dlzm_no"] = rows[i]["sb_mts_ckmx_dlckhwzm"].Value<string>();
                    newRow["note"] = rows[i]["sb_mts_ckmx_bz"].Value<string>();
                    newRow["sbcmcode"] = rows[i]["sb_mts_ckmx_spdm_sb"].Value<string>();
                    newRow["sbcmname"] = rows[i]["sb_mts_ckmx_spmc_sb"].Value<string>();
                    newRow["ywlxcode"] = rows[i]["sb_mts_ckmx_ckywlx"].Value<string>();
                    newRow["ywlx"] = rows[i]["sb_mts_ckmx_ywlxmc"].Value<string>();
                    // Every row gets the single declaration date chosen above, not a per-row value
                    // from the reply.
                    newRow["sbrq"] = sbrq;
                    tbl.Rows.Add(newRow);
                }
                // The page counter advances after the rows are copied. The loop condition then
                // compares it with the total from the latest reply.
                pageno = pageno + 1;
            } while (pageno <= pagecount);

            return tbl;
        }
    }
}
