/*
 * Asks the server which PDF report service to use, reads the list of report rows filed under the
 * given sbid, and turns each recognised row code into a print entry with a report id and query
 * parameters. All entries go into one JSON request with the session cookie and a message id. That
 * request is URL-encoded and opened through LocalUrl as a new process, which is left running for
 * ten seconds and then closed and killed. Both HTTP calls reuse the shared submit object, so each
 * call resets its parameters, method, encoding and address before Submit. The session cookie is
 * read only after the first call.
 */
using JalteRel.WinForm;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// 报表打印
        /// </summary>
        public void PrintReport(string sbid)
        {
            // Runs before any request is built. Every call below goes through the same submit
            // object and whatever session it holds.
            CheckLogin(this.EnterpriseType); //判断有无已经登录，或者是否跟场所类型对应
            JObject joSubmit, joRes, joDayin;
            string str = "";
            string callbackCode = "";

            joSubmit = new JObject();
            joSubmit["types"] = "viewReportSource";
            // submit is shared, so leftover parameters from an earlier call would be posted along
            // with this body if they were not cleared. The unnamed Parameter carries the whole
            // JSON text as the request body.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", joSubmit.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=146";

            // Submit returns the raw response text. JObject.Parse throws if that text is not a
            // JSON object, so a non-JSON reply ends the method here.
            str = submit.Submit();
            joRes = JObject.Parse(str);
            // This service reports success in "retCode" with a capital C. The second service below
            // uses lowercase "retcode", so each check must keep its own key spelling.
            if (joRes["retCode"].Value<string>() != "000")
                throw (new Exception("获取打印网址出错！"));

            string tableUrlType = "";
            string tableUrl = "";
            // pdfValue selects which cloud URL template is used further down. reportUrl is
            // optional, so tableUrl stays empty when it is missing; it is read only when pdfValue
            // is "1".
            tableUrlType = joRes["pdfValue"].Value<string>();
            if (joRes["reportUrl"] != null)
                tableUrl = joRes["reportUrl"].Value<string>();

            JObject joDayin1, joDayin2;
            JArray jaDayin2;
            JObject joChaxunSubmitHeader;
            JArray jaChaxunSubmitHeader;

            joDayin = new JObject();
            joDayin["funcNo"] = "30";
            joDayin["funcName"] = "reportPrint";
            // The cookie header is read after the first Submit, so it includes any cookies that
            // call set. It is passed as sessionid so the local print handler can call the cloud
            // service with the same session.
            joDayin["sessionid"] = submit.GetCookieHeader();

            // Each template ends with "reportid=" so the report id can be appended after it. For
            // example, pdfValue "1" with reportUrl "R" gives
            // "R/report/reportService.srv?format=pdf&reportid=". Any pdfValue other than "1", "2"
            // or "3" leaves cloudUrl out of the request entirely.
            if (tableUrlType == "1") joDayin["cloudUrl"] = tableUrl + "/report/reportService.srv?format=pdf&reportid=";
            else if (tableUrlType == "2") joDayin["cloudUrl"] = this.Address + "export/customPackage.nlv?format=pdf&reportid="; //打印云端URL
            else if (tableUrlType == "3") joDayin["cloudUrl"] = this.Address + "core/reportService.srv?format=pdf&reportid="; //打印云端URL

            // msgId is a fresh callback code with ".1" appended. GetCallBackCode is called again
            // for the URL's "_" parameter, so the two values come from separate calls.
            joDayin["msgId"] = GetCallBackCode() + ".1";

            //查询申报表列表
            submit.Parameters.Clear();
            // Asks service svc_10010 for the rows filed under this sbid, sorted ascending with an
            // empty sort column. The reply is expected to contain data.svc_10010[0].rows.
            submit.Parameters.Add(new Parameter("", "{\"svc_10010\":[{\"sortname__\":\"\",\"sortorder__\":\"asc\",\"sbid\":\"" + sbid + "\"}]}"));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "core/fnService.srv?fn=10021";

            str = submit.Submit();
            joRes = JObject.Parse(str);
            // This check uses the lowercase "retcode" key.
            if (joRes["retcode"].Value<string>() != "000")
                throw (new Exception("获取申报表列表失败！"));


            // Chooses which row codes are recognised. CXQY recognises four codes; every other
            // enterprise type recognises six. In both branches "cksptz" maps to the same report
            // 10001 with the same parameters.
            if (this.EnterpriseType == EnterpriseType.CXQY)
            {
                jaDayin2 = new JArray();
                // The loop needs data.svc_10010[0].rows to be a JSON array. The count is re-read
                // on every pass through the same path.
                for (int i = 0; i < (joRes["data"]["svc_10010"][0]["rows"] as JArray).Count; i++)
                {
                    // Lowercased so the case labels match regardless of how the server capitalises
                    // the code. For example, "CKMX" becomes "ckmx". A row without
                    // sb_sbxx_sbb_sbbdm cannot be lowercased, so such a row stops the method.
                    callbackCode = joRes["data"]["svc_10010"][0]["rows"][i]["sb_sbxx_sbb_sbbdm"].Value<string>().ToLower();
                    switch (callbackCode)
                    {
                        // Each recognised row appends one entry of the form {reportid, params}.
                        // params maps service keys to one-element arrays holding either {"id":
                        // sbid} or {"sbid": sbid}. Two rows with the same code append two
                        // identical entries.
                        case "ckmx":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10021"] = (jaChaxunSubmitHeader);

                            // svc_10049 goes into every entry as an empty array, in both branches
                            // and in the fallback.
                            joDayin1["svc_10049"] = new JArray(); //留空，无值

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10302"] = (jaChaxunSubmitHeader);

                            // The report id is fixed for each row code and sent as a string.
                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10006";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        // Same shape as ckmx, but the sbid-keyed services are svc_10014 and
                        // svc_10301 and the report id is 10005.
                        case "jhmx":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10014"] = jaChaxunSubmitHeader;

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray(); //留空，无值

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10301"] = jaChaxunSubmitHeader;

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10005";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        // This entry has only two sbid-based services, svc_10019 and svc_10038,
                        // besides the empty svc_10049.
                        case "cjsb":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = (jaChaxunSubmitHeader);

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10038"] = (jaChaxunSubmitHeader);

                            joDayin1["svc_10049"] = new JArray(); //留空，无值

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10007";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        case "cksptz":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10030"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray();//留空，无值

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10001";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        // Codes not listed above add nothing. A filing made only of unknown codes
                        // therefore reaches the fallback below.
                        default:
                            break;
                    }
                }
                // The fallback runs when no row matched, including when rows is empty. It adds a
                // single 10053 entry built from svc_10221 and svc_10049, so reportParam is never
                // an empty array.
                if (jaDayin2.Count == 0)
                {
                    joDayin1 = new JObject();

                    joChaxunSubmitHeader = new JObject();
                    joChaxunSubmitHeader["sbid"] = sbid;
                    jaChaxunSubmitHeader = new JArray();
                    jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                    joDayin1["svc_10221"] = jaChaxunSubmitHeader;

                    joDayin1["svc_10049"] = new JArray(); //留空，无值

                    joDayin2 = new JObject();
                    joDayin2["reportid"] = "10053";
                    joDayin2["params"] = joDayin1;
                    jaDayin2.Add(joDayin2);

                }
                // The whole array of entries is sent in one print request, in the same order as
                // the rows.
                joDayin["reportParam"] = jaDayin2;
            }
            else
            {
                // Same scheme as the CXQY branch but with a different set of codes. svc_10019
                // always carries {"id": sbid}, and each code adds its own sbid-keyed service.
                jaDayin2 = new JArray();
                for (int i = 0; i < (joRes["data"]["svc_10010"][0]["rows"] as JArray).Count; i++)
                {
                    callbackCode = joRes["data"]["svc_10010"][0]["rows"][i]["sb_sbxx_sbb_sbbdm"].Value<string>().ToLower();
                    switch (callbackCode)
                    {
                        // Each mdts_* case pairs one service key with one report id. Here
                        // svc_10145 goes with 10011; the next case pairs svc_10150 with 10012.
                        case "mdts_hzb":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray(); //留空，无值

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10145"] = jaChaxunSubmitHeader;

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10011";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        case "mdts_hzbfb":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray(); //留空，无值

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10150"] = jaChaxunSubmitHeader;

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10012";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        case "mdts_jljg_bslj":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10255"] = jaChaxunSubmitHeader;

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10058";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        // This is the only case in this branch with two sbid-keyed services,
                        // svc_10147 and svc_10232, both in the same entry for report 10015.
                        case "mdts_mxb":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10147"] = jaChaxunSubmitHeader;

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10232"] = jaChaxunSubmitHeader;

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10015";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        case "mdts_zlb":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10160"] = jaChaxunSubmitHeader;

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10014";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        case "mdts_zzssbb":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10157"] = jaChaxunSubmitHeader;

                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10013";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        // Built exactly like the CXQY "cksptz" case, so the same code prints the
                        // same report whatever the enterprise type.
                        case "cksptz":
                            joDayin1 = new JObject();

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["id"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10019"] = jaChaxunSubmitHeader;

                            joChaxunSubmitHeader = new JObject();
                            joChaxunSubmitHeader["sbid"] = sbid;
                            jaChaxunSubmitHeader = new JArray();
                            jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                            joDayin1["svc_10030"] = jaChaxunSubmitHeader;

                            joDayin1["svc_10049"] = new JArray();
                            joDayin2 = new JObject();
                            joDayin2["reportid"] = "10001";
                            joDayin2["params"] = joDayin1;
                            jaDayin2.Add(joDayin2);
                            break;
                        default:
                            break;
                    }
                }
                // Same fallback as the CXQY branch: one 10053 entry when nothing matched.
                if (jaDayin2.Count == 0)
                {
                    joDayin1 = new JObject();

                    joChaxunSubmitHeader = new JObject();
                    joChaxunSubmitHeader["sbid"] = sbid;
                    jaChaxunSubmitHeader = new JArray();
                    jaChaxunSubmitHeader.Add(joChaxunSubmitHeader);
                    joDayin1["svc_10221"] = jaChaxunSubmitHeader;

                    joDayin1["svc_10049"] = new JArray();

                    joDayin2 = new JObject();
                    joDayin2["reportid"] = "10053";
                    joDayin2["params"] = joDayin1;
                    jaDayin2.Add(joDayin2);
                }
                joDayin["reportParam"] = jaDayin2;
            }


            Process proc = new Process();
            proc.StartInfo = new System.Diagnostics.ProcessStartInfo();
            // The request goes in as compact JSON and is URL-encoded, so quotes and braces survive
            // inside the query string. The "_" parameter gets a new callback code, which makes
            // each launched URL different. A URL as FileName is opened through shell execution by
            // the default handler for that address.
            proc.StartInfo.FileName = (LocalUrl + "?callback=getMessage&request=" + HttpUtility.UrlEncode(joDayin.ToString(Newtonsoft.Json.Formatting.None)) + "&_=" + GetCallBackCode());

            // The window style is passed to whatever the shell starts. The handler may ignore it.
            proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;//打印窗口不响应即最小化;
            // Process.Start returns null when the shell hands the URL to a process that is already
            // running. In that case the calls in the try block fail and the error is swallowed.
            System.Diagnostics.Process procA = System.Diagnostics.Process.Start(proc.StartInfo);
            // 等待 10 秒让它加载。
            System.Threading.Thread.Sleep(10000);
            // Covers a null procA, a process that has already exited, and a missing window handle.
            // Any exception here is discarded, so PrintReport returns normally once the request
            // has been launched.
            try
            {
                // The window is closed through its handle first, and then the process is killed in
                // case it is still running.
                CloseWindow(procA.MainWindowHandle);//关闭客户端;
                procA.Kill();//结束该进程;
            }
            catch { }
        }
    }
}
