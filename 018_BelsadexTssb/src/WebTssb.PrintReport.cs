/*
 * Sends one declaration's printable reports, identified by sbid, to a local print program. It
 * works in three steps: it asks the server which report back end to use, then lists the report
 * forms stored under the declaration, then turns each known form code into a report id plus query
 * parameters. Both server calls reuse the shared submit object, so each one clears its parameters
 * and sets method, encoding and target before submitting. The finished request goes first to
 * ExecuteLocal; if that fails for a reason other than its own reported error, the request is
 * opened through LocalUrl instead and the launched process is closed after ten seconds.
 */
using System;
using Belsadex.Service;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{ 
    public partial class WebTssb
    {
        /// <summary>
        /// Throws when either server call answers with anything other than "000", or when the local
        /// path reports its own error; otherwise it returns once ExecuteLocal succeeds or the
        /// fallback window has been opened and closed.
        /// </summary>
        public void PrintReport(string sbid)
        {
            // Runs before any request, so both later calls use the session that CheckLogin
            // establishes for the current Qylx.
            CheckLogin(Qylx);
            JObject postdata;
            JObject ret;
            string retstr = "";

            //取得打印报表URL地址
            postdata = new JObject();
            postdata["types"] = "viewReportSource";
            // The shared submit object still holds the previous call's parameters, so they are
            // cleared first; otherwise they would be sent with this request.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Common.Parameter("", postdata.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=146";
            retstr = submit.Submit();
            ret = JObject.Parse(retstr);
            // This endpoint reports status under "retCode" with a capital C, while the list call
            // below uses "retcode"; JObject keys are case sensitive, so each check must keep its
            // own spelling.
            if (ret["retCode"].Value<string>() != "000")
                throw new Exception("获取打印网址出错！");

            string cloudType = "";
            string reportUrl = "";
            cloudType = ret["pdfValue"].Value<string>();
            // reportUrl is optional and keeps its empty default when absent; with cloudType "1"
            // the cloudUrl then becomes just "/report/reportService.srv?format=pdf&reportid=".
            if (ret["reportUrl"] != null)
                reportUrl = ret["reportUrl"].Value<string>();

            //打印报表
            postdata = new JObject();
            // From here postdata is the request for the local print program; the report list below
            // is added to it as reportParam.
            postdata["funcNo"] = "30";
            postdata["funcName"] = "reportPrint";
            // Reads the cookie header after the first call, so the session is passed along with
            // any cookies set while fetching the report address.
            postdata["sessionid"] = submit.GetCookieHeader();
            // Chooses the PDF service base from pdfValue. For example, "2" with an Address ending
            // in "/" gives Address + "export/customPackage.nlv?format=pdf&reportid=". Any value
            // other than "1", "2" or "3" leaves cloudUrl out of the request.
            if (cloudType == "1")
                postdata["cloudUrl"] = reportUrl + "/report/reportService.srv?format=pdf&reportid=";
            else if (cloudType == "2")
                postdata["cloudUrl"] = Address + "export/customPackage.nlv?format=pdf&reportid=";
            else if (cloudType == "3")
                postdata["cloudUrl"] = Address + "core/reportService.srv?format=pdf&reportid=";
            // The suffix is appended to whatever GetCallBackCode returns; a return of "abc" yields
            // the msgId "abc.1".
            postdata["msgId"] = GetCallBackCode() + ".1";

            submit.Parameters.Clear();
            // Queries the svc_10010 list, sorted ascending, for the forms filed under this sbid;
            // sbid is placed into the JSON text exactly as given.
            submit.Parameters.Add(new Common.Parameter("", "{\"svc_10010\":[{\"sortname__\":\"\",\"sortorder__\":\"asc\",\"sbid\":\"" + sbid + "\"}]}"));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // The sign is computed only over "fn=10021", so it must change together with the fn
            // value in the URL.
            submit.ActionPageString = Address + "core/fnService.srv?fn=10021&sign=" + MakeSign("fn=10021");
            retstr = submit.Submit();
            ret = JObject.Parse(retstr);
            if (ret["retcode"].Value<string>() != "000")
                throw new Exception("获取申报表列表失败！");

            JArray jarray;
            // The two branches know different sets of form codes. Only cksptz and shqk appear in
            // both, and they map to the same report ids (10001 and 10096) in each.
            if (Qylx == QylxEnum.企业所得税)
            {
                jarray = new JArray();
                // Each returned row adds at most one entry, so a form code listed twice gives two
                // identical report entries. Codes not matched by any case are skipped.
                for (int i = 0; i < (ret["data"]["svc_10010"][0]["rows"] as JArray).Count; i++)
                {
                    JObject cxrows;
                    JObject rowsvalues;
                    JObject vitem;
                    // Form codes are lowercased before matching, so "CKMX" and "ckmx" both select
                    // the same case.
                    switch (ret["data"]["svc_10010"][0]["rows"][i]["sb_sbxx_sbb_sbbdm"].Value<string>().ToLower())
                    {
                        // Every entry built in either branch has the same shape: a reportid plus
                        // params that map svc names to arrays of row objects. Each case also sends
                        // an empty svc_10049 and an svc_10019 row keyed "id" rather than "sbid".
                        case "ckmx": //出口明细
                            cxrows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            cxrows["svc_10019"] = new JArray() {
                                    rowsvalues
                                };
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            cxrows["svc_10021"] = new JArray() {
                                    rowsvalues
                                };
                            cxrows["svc_10049"] = new JArray();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            cxrows["svc_10302"] = new JArray() {
                                    rowsvalues
                                };
                            vitem = new JObject();
                            vitem["reportid"] = "10006";
                            vitem["params"] = cxrows;
                            jarray.Add(vitem);
                            break;
                        // This case sends four services, among them svc_10014 and svc_10301, each
                        // filtered by sbid, and produces report 10005.
                        case "jhmx":
                            cxrows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            cxrows["svc_10014"] = new JArray() {
                                    rowsvalues
                                };
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            cxrows["svc_10019"] = new JArray() {
                                    rowsvalues
                                };
                            cxrows["svc_10049"] = new JArray();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            cxrows["svc_10301"] = new JArray() {
                                    rowsvalues
                                };
                            vitem = new JObject();
                            vitem["reportid"] = "10005";
                            vitem["params"] = cxrows;
                            jarray.Add(vitem);
                            break;
                        // This case sends three services instead of four; svc_10038 carries the
                        // sbid.
                        case "cjsb":
                            cxrows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            cxrows["svc_10019"] = new JArray() {
                                    rowsvalues
                                };
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            cxrows["svc_10038"] = new JArray() {
                                    rowsvalues
                                };
                            cxrows["svc_10049"] = new JArray();
                            vitem = new JObject();
                            vitem["reportid"] = "10007";
                            vitem["params"] = cxrows;
                            jarray.Add(vitem);
                            break;
                        case "cksptz":
                            cxrows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            cxrows["svc_10019"] = new JArray() {
                                    rowsvalues
                                };
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            cxrows["svc_10030"] = new JArray() {
                                    rowsvalues
                                };
                            cxrows["svc_10049"] = new JArray();
                            vitem = new JObject();
                            vitem["reportid"] = "10001";
                            vitem["params"] = cxrows;
                            jarray.Add(vitem);
                            break;
                        // One sbid row object is reused for both svc_10514 and svc_10516, so both
                        // services are filtered by the same declaration.
                        case "shqk":
                            cxrows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            cxrows["svc_10019"] = new JArray() {
                                    rowsvalues
                                };
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            cxrows["svc_10049"] = new JArray();
                            cxrows["svc_10514"] = new JArray() {
                                    rowsvalues
                                };
                            cxrows["svc_10516"] = new JArray() {
                                    rowsvalues
                                };
                            vitem = new JObject();
                            vitem["reportid"] = "10096";
                            vitem["params"] = cxrows;
                            jarray.Add(vitem);
                            break;
                    }
                }
                // Used when no row matched a known code, including an empty row list. It adds a
                // single report 10053 that queries svc_10221 by sbid and, unlike the cases above,
                // has no svc_10019 row. The request therefore always carries at least one report.
                if (jarray.Count == 0)
                {
                    JObject cxrows1;
                    JObject rowsvalues1;
                    JObject cxvitem1;
                    cxrows1 = new JObject();
                    rowsvalues1 = new JObject();
                    rowsvalues1["sbid"] = sbid;
                    cxrows1["svc_10221"] = new JArray() {
                                    rowsvalues1
                                };
                    cxrows1["svc_10049"] = new JArray();
                    cxvitem1 = new JObject();
                    cxvitem1["reportid"] = "10053";
                    cxvitem1["params"] = cxrows1;
                    jarray.Add(cxvitem1);
                }

                // The list of reports replaces nothing else in postdata; the funcNo, session,
                // cloudUrl and msgId set earlier go out alongside it.
                postdata["reportParam"] = jarray;
            }
            else
            {
                // Used for every Qylx other than 企业所得税; here the codes are mostly mdts_ forms.
                jarray = new JArray();
                for (int i = 0; i < (ret["data"]["svc_10010"][0]["rows"] as JArray).Count; i++)
                {
                    JObject rows;
                    JObject rowsvalues;
                    JObject vitem;
                    // For example, rows "MDTS_HZB" and "shqk" yield two entries, report 10011 and
                    // then report 10096, in row order.
                    switch (ret["data"]["svc_10010"][0]["rows"][i]["sb_sbxx_sbb_sbbdm"].Value<string>().ToLower())
                    {
                        case "mdts_hzb": //汇总表
                            rows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            rows["svc_10019"] = new JArray() {
                                rowsvalues
                            };
                            rows["svc_10049"] = new JArray();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10145"] = new JArray() {
                                    rowsvalues
                                    };
                            vitem = new JObject();
                            vitem["reportid"] = "10011";
                            vitem["params"] = rows;
                            jarray.Add(vitem);
                            break;
                        case "mdts_hzbfb":
                            rows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            rows["svc_10019"] = new JArray() {
                                    rowsvalues
                                    };
                            rows["svc_10049"] = new JArray();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10150"] = new JArray() {
                                    rowsvalues
                                };
                            vitem = new JObject();
                            vitem["reportid"] = "10012";
                            vitem["params"] = rows;
                            jarray.Add(vitem);
                            break;
                        case "mdts_jljg_bslj":
                            rows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            rows["svc_10019"] = new JArray() {
                                    rowsvalues
                                    };
                            rows["svc_10049"] = new JArray();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10255"] = new JArray() {
                                    rowsvalues
                                    };
                            vitem = new JObject();
                            vitem["reportid"] = "10058";
                            vitem["params"] = rows;
                            jarray.Add(vitem);
                            break;
                        // This is the only mdts_ case with two sbid-filtered services (svc_10147
                        // and svc_10232) in one report.
                        case "mdts_mxb":
                            rows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            rows["svc_10019"] = new JArray() {
                                    rowsvalues
                                    };
                            rows["svc_10049"] = new JArray();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10147"] = new JArray() {
                                    rowsvalues
                                    };
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10232"] = new JArray() {
                                    rowsvalues
                                    };
                            vitem = new JObject();
                            vitem["reportid"] = "10015";
                            vitem["params"] = rows;
                            jarray.Add(vitem);
                            break;
                        case "mdts_zlb":
                            rows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            rows["svc_10019"] = new JArray() {
                                    rowsvalues
                                    };
                            rows["svc_10049"] = new JArray();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10160"] = new JArray() {
                                    rowsvalues
                                    };
                            vitem = new JObject();
                            vitem["reportid"] = "10014";
                            vitem["params"] = rows;
                            jarray.Add(vitem);
                            break;
                        case "mdts_zzssbb":
                            rows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            rows["svc_10019"] = new JArray() {
                                    rowsvalues
                                    };
                            rows["svc_10049"] = new JArray();
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10157"] = new JArray() {
                                    rowsvalues
                                    };
                            vitem = new JObject();
                            vitem["reportid"] = "10013";
                            vitem["params"] = rows;
                            jarray.Add(vitem);
                            break;
                        case "cksptz":
                            rows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            rows["svc_10019"] = new JArray() {
                                    rowsvalues
                                    };
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10030"] = new JArray() {
                                    rowsvalues
                                    };

                            rows["svc_10049"] = new JArray();
                            vitem = new JObject();
                            vitem["reportid"] = "10001";
                            vitem["params"] = rows;
                            jarray.Add(vitem);
                            break;
                        case "shqk":
                            rows = new JObject();
                            rowsvalues = new JObject();
                            rowsvalues["id"] = sbid;
                            rows["svc_10019"] = new JArray() {
                                    rowsvalues
                                    };
                            rowsvalues = new JObject();
                            rowsvalues["sbid"] = sbid;
                            rows["svc_10049"] = new JArray();
                            rows["svc_10514"] = new JArray() {
                                    rowsvalues
                                };
                            rows["svc_10516"] = new JArray() {
                                    rowsvalues
                                };
                            vitem = new JObject();
                            vitem["reportid"] = "10096";
                            vitem["params"] = rows;
                            jarray.Add(vitem);
                            break;
                    }
                }
                // Same fallback as in the other branch: if no code matched, report 10053 is
                // printed from svc_10221.
                if (jarray.Count == 0)
                {
                    JObject cxrows1;
                    JObject rowsvalues1;
                    JObject cxvitem1;
                    cxrows1 = new JObject();
                    rowsvalues1 = new JObject();
                    rowsvalues1["sbid"] = sbid;
                    cxrows1["svc_10221"] = new JArray() {
                                    rowsvalues1
                                };
                    cxrows1["svc_10049"] = new JArray();
                    cxvitem1 = new JObject();
                    cxvitem1["reportid"] = "10053";
                    cxvitem1["params"] = cxrows1;
                    jarray.Add(cxvitem1);
                }

                postdata["reportParam"] = jarray;
            }


            // A successful ExecuteLocal ends the method here, so the process-launch path below
            // runs only after a failure.
            try
            {
                ExecuteLocal(postdata.ToString(Formatting.None));
                return;
            }
            catch (Exception ex)
            {
                // Only errors whose message starts with "ExecuteLocal:" reach the caller, and the
                // prefix is stripped: "ExecuteLocal:printer busy" is rethrown as "printer busy".
                // Any other exception is dropped, and execution falls through to the launch path.
                if (ex.Message.StartsWith("ExecuteLocal:"))
                    throw new Exception(ex.Message.Substring("ExecuteLocal:".Length));
            }
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            // Sends the same compact JSON as a URL-encoded request parameter, with
            // callback=getMessage and a fresh GetCallBackCode value in "_". Process.Start is given
            // this URL as the file name to open.
            startInfo.FileName = LocalUrl + "?callback=getMessage&request=" + System.Web.HttpUtility.UrlEncode(postdata.ToString(Formatting.None)) + "&_=" + GetCallBackCode();
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;
            var browserProcess = System.Diagnostics.Process.Start(startInfo);
            // Blocks the calling thread for ten seconds so the opened page has time to pass the
            // request on before its process is closed.
            System.Threading.Thread.Sleep(10000);
            try
            {
                // The window is asked to close before the process is killed. The empty catch
                // absorbs failures here, including a null browserProcess or a process that has
                // already exited.
                CloseWindow(browserProcess.MainWindowHandle);
                browserProcess.Kill();
            }
            catch { }
        }
    }
}
