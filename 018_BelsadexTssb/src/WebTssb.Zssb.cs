/*
 * Prepares a ZSSB tax refund declaration for signing and PDF printing, and withdraws a
 * declaration, by sending requests to the site at Address through the shared submit object.
 * DataZssb and DataZssbAuto run the same three steps. They read the print-source settings, then
 * fetch the taxpayer number, declaration object and server time for the declaration, and then
 * assemble a bwzySign message whose report parameters depend on the business code from
 * GetSbywb_dm. DataZssb returns that message encoded in a URL under LocalUrl, while DataZssbAuto
 * passes it to ExecuteLocal. DataCancel reads the declaration's status first and asks for
 * withdrawal only when that status is 2B. Each request resets Parameters, Method, Encoding and
 * ActionPageString on submit, so the steps must run one after another on the same object.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Belsadex.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 退税申报
    /// </summary>
    public partial class WebTssb
    {
        /// <summary>
        /// 获取网上申报打印网址
        /// </summary>
        /// <param name="sbid">申报ID</param>
        public string DataZssb(string sbid)
        {
            CheckLogin(Qylx);
            JObject parame;
            JObject ret;
            string retStr = "";
            #region a.获取打印网址
            // Step a sends one parameter with an empty name whose value is the JSON text
            // {"types":"BwzySignSource"}. The reply decides how the PDF report address is formed
            // in step c.
            parame = new JObject();
            parame["types"] = "BwzySignSource";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", parame.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=146";
            retStr = submit.Submit();
            ret = JObject.Parse(retStr);
            // This endpoint reports its result under retCode with a capital C, while the later
            // endpoints use retcode. Any code other than "000" stops the method before step b.
            if (ret["retCode"].Value<string>() != "000") throw new Exception("获取打印网址出错！");
            string pdfValue = "";//1制表机，2电子税务局
            string reportUrl = "";//云报表平台地址，部分地税局使用
            pdfValue = ret["pdfValue"].Value<string>();
            // reportUrl stays empty when the reply has no reportUrl key. With pdfValue "1" the
            // report address then starts with the bare path /report/reportService.srv.
            if (ret["reportUrl"] != null) reportUrl = ret["reportUrl"].Value<string>();
            #endregion
            #region b.获取申报数据申报业务代码
            // Step b wraps {"id": sbid, "sbtype": "ZSSB"} in a one-element array under svc_10005.
            // The fn=10586 address carries a sign value that MakeSign computes from the same
            // "fn=10586" text.
            parame = new JObject();
            parame["id"] = sbid;
            parame["sbtype"] = "ZSSB";
            JObject objJson = new JObject();
            objJson.Add("svc_10005", new JArray() { parame });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", objJson.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10586&sign=" + MakeSign("fn=10586");
            retStr = submit.Submit();
            ret = JObject.Parse(retStr);
            // On failure the server's own retmsg becomes the exception message.
            if (ret["retcode"].Value<string>() != "000") throw new Exception(ret["retmsg"].Value<string>());

            string nsrsbh = "";
            string bwzy = "";
            string serverTime = "";
            // Only the first entry of data.svc_10005 is read, which matches the single-element
            // array sent above.
            nsrsbh = ret["data"]["svc_10005"][0]["nsrsbh"].Value<string>();//纳税人识别号
            bwzy = ret["data"]["svc_10005"][0]["bwzy"].Value<string>();//申报对象
            serverTime = ret["data"]["svc_10005"][0]["serverTime"].Value<string>();//服务器时间

            // Clearing Parameters here makes the next POST go out without the svc_10005 body left
            // over from the previous request.
            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // The fnid depends on Qylx: 10120 for 生产请退税 and 10350 for every other value.
            if (Qylx == QylxEnum.生产请退税)
            {
                submit.ActionPageString = Address + "core/sysAction.do?srv=2&fnid=10120";
            }
            else
            {
                submit.ActionPageString = Address + "core/sysAction.do?srv=2&fnid=10350";
            }

            string getSbywb_dm = submit.Submit();
            #endregion
            #region c.申报数据请求

            // Step c starts a fresh objJson. The svc_10005 body that was built in the same
            // variable has already been sent, so reusing it is harmless.
            objJson = new JObject();
            objJson["types"] = "bwzySign";
            objJson["funcNo"] = "53";
            objJson["funcName"] = "bwzySign";
            // The cookie header is read only after steps a and b have gone through submit. It is
            // passed into the message as sessionid.
            objJson["sessionid"] = submit.GetCookieHeader();//Session
            objJson["cloudUrl"] = Address + "export/ddocSrv.nlv";//电子税务局报文签名接口
            objJson["sbid"] = sbid;
            objJson["sbtype"] = "ZSSB";
            objJson["bwzy"] = bwzy;
            objJson["nsrsbh"] = nsrsbh;
            objJson["srcTime"] = serverTime;
            objJson["isHash"] = "1";
            // msgId is a GetCallBackCode value with ".1" appended. GetCallBackCode is called again
            // when the final URL is built, so the two values come from separate calls.
            objJson["msgId"] = GetCallBackCode() + ".1";
            // pdfValue "1" points at the reportUrl host, while "2" and "3" point at two different
            // paths under Address. Any other value leaves reportCloudUrl out of the message
            // entirely.
            if (pdfValue == "1") objJson["reportCloudUrl"] = reportUrl + "/report/reportService.srv?format=pdf&reportid=";
            else if (pdfValue == "2") objJson["reportCloudUrl"] = Address + "export/customPackage.nlv?format=pdf&reportid=";
            else if (pdfValue == "3") objJson["reportCloudUrl"] = Address + "core/reportService.srv?format=pdf&reportid=";
            JObject reportParam = new JObject();
            JObject param = new JObject();
            // The switch works from the business code returned by GetSbywb_dm(sbid). Each known
            // code fixes the reportid and a set of svc_ entries, and each entry is an array
            // holding one object keyed by id or sbid, plus an empty svc_10049 array. For example,
            // A0305001 yields reportid 10011 with svc_10019 [{"id": sbid}], svc_10049 [] and
            // svc_10145 [{"sbid": sbid}].
            string sbywb_dm = GetSbywb_dm(sbid);
            switch (sbywb_dm)
            {
                case "A0301001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10021", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    // Both svc_10021 and svc_10302 receive an {"sbid": sbid} entry built from the
                    // same parame object.
                    param.Add("svc_10302", new JArray() { parame });
                    reportParam["reportid"] = "10006";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0301001";
                    break;
                case "A0305001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10145", new JArray() { parame });
                    reportParam["reportid"] = "10011";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0305001";
                    break;
                case "A0310001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10348", new JArray() { parame });
                    // svc_10348 and svc_10350 both carry the same {"sbid": sbid} entry.
                    param.Add("svc_10350", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    reportParam["reportid"] = "10066";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0310001";
                    break;
                case "A0402001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10221", new JArray() { parame });
                    reportParam["reportid"] = "10053";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0402001";
                    break;
                case "A0405001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10346", new JArray() { parame });
                    reportParam["reportid"] = "10067";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0405001";
                    break;
                // For any other code no report is described. reportParam becomes null, which
                // Json.NET writes as "reportParam":null, and the code from GetSbywb_dm is passed
                // through unchanged.
                default:
                    reportParam = null;
                    objJson["sbywb_dm"] = sbywb_dm;
                    break;
            }
            objJson["reportParam"] = reportParam;

            #endregion

            // Formatting.None produces single-line JSON, which is then URL-encoded into the
            // request parameter. The result has the form
            // LocalUrl?callback=getMessage&request=...&_=..., with getMessage named as the
            // callback.
            return LocalUrl + "?callback=getMessage&request=" + HttpUtility.UrlEncode(objJson.ToString(Newtonsoft.Json.Formatting.None)) + "&_=" + GetCallBackCode();
        }


        /// <summary>
        /// 获取网上申报打印网址自动打印
        /// </summary>
        /// <param name="sbid">申报ID</param>
        public void DataZssbAuto(string sbid)
        {
            // Steps a to c repeat DataZssb up to the finished objJson, so a change to one method's
            // requests or report table must be made in both. Only the final hand-off differs.
            CheckLogin(Qylx);
            JObject parame;
            JObject ret;
            string retStr = "";
            #region a.获取打印网址
            parame = new JObject();
            parame["types"] = "BwzySignSource";
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", parame.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=146";
            retStr = submit.Submit();
            ret = JObject.Parse(retStr);
            // As in DataZssb, this endpoint is checked on retCode, while step b is checked on
            // retcode.
            if (ret["retCode"].Value<string>() != "000") throw new Exception("获取打印网址出错！");
            string pdfValue = "";//1制表机，2电子税务局
            string reportUrl = "";//云报表平台地址，部分地税局使用
            pdfValue = ret["pdfValue"].Value<string>();
            if (ret["reportUrl"] != null) reportUrl = ret["reportUrl"].Value<string>();
            #endregion
            #region b.获取申报数据申报业务代码
            parame = new JObject();
            parame["id"] = sbid;
            parame["sbtype"] = "ZSSB";
            JObject objJson = new JObject();
            objJson.Add("svc_10005", new JArray() { parame });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", objJson.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // The sign value comes from MakeSign("fn=10586"), the same text as the fn query value.
            submit.ActionPageString = Address + "core/fnService.srv?fn=10586&sign=" + MakeSign("fn=10586");
            retStr = submit.Submit();
            ret = JObject.Parse(retStr);
            if (ret["retcode"].Value<string>() != "000") throw new Exception(ret["retmsg"].Value<string>());

            string nsrsbh = "";
            string bwzy = "";
            string serverTime = "";
            // Only the first svc_10005 entry supplies the taxpayer number, declaration object and
            // server time.
            nsrsbh = ret["data"]["svc_10005"][0]["nsrsbh"].Value<string>();//纳税人识别号
            bwzy = ret["data"]["svc_10005"][0]["bwzy"].Value<string>();//申报对象
            serverTime = ret["data"]["svc_10005"][0]["serverTime"].Value<string>();//服务器时间

            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // Same rule as DataZssb: fnid 10120 for 生产请退税, 10350 otherwise.
            if (Qylx == QylxEnum.生产请退税)
            {
                submit.ActionPageString = Address + "core/sysAction.do?srv=2&fnid=10120";
            }
            else
            {
                submit.ActionPageString = Address + "core/sysAction.do?srv=2&fnid=10350";
            }
            string getSbywb_dm = submit.Submit();
            #endregion
            #region c.申报数据请求
            objJson = new JObject();
            objJson["types"] = "bwzySign";
            objJson["funcNo"] = "53";
            objJson["funcName"] = "bwzySign";
            objJson["sessionid"] = submit.GetCookieHeader();//Session
            objJson["cloudUrl"] = Address + "export/ddocSrv.nlv";//电子税务局报文签名接口
            objJson["sbid"] = sbid;
            objJson["sbtype"] = "ZSSB";
            objJson["bwzy"] = bwzy;
            objJson["nsrsbh"] = nsrsbh;
            objJson["srcTime"] = serverTime;
            objJson["isHash"] = "1";
            objJson["msgId"] = GetCallBackCode() + ".1";
            // Here too, an unrecognized pdfValue leaves reportCloudUrl out of the message.
            if (pdfValue == "1") objJson["reportCloudUrl"] = reportUrl + "/report/reportService.srv?format=pdf&reportid=";
            else if (pdfValue == "2") objJson["reportCloudUrl"] = Address + "export/customPackage.nlv?format=pdf&reportid=";
            else if (pdfValue == "3") objJson["reportCloudUrl"] = Address + "core/reportService.srv?format=pdf&reportid=";
            JObject reportParam = new JObject();
            JObject param = new JObject();
            // This is the same code-to-report table as in DataZssb, for example A0402001 maps to
            // reportid 10053 with an svc_10221 entry.
            string sbywb_dm = GetSbywb_dm(sbid);
            switch (sbywb_dm)
            {
                case "A0301001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10021", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    param.Add("svc_10302", new JArray() { parame });
                    reportParam["reportid"] = "10006";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0301001";
                    break;
                case "A0305001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10145", new JArray() { parame });
                    reportParam["reportid"] = "10011";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0305001";
                    break;
                case "A0310001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10348", new JArray() { parame });
                    param.Add("svc_10350", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    reportParam["reportid"] = "10066";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0310001";
                    break;
                case "A0402001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10221", new JArray() { parame });
                    reportParam["reportid"] = "10053";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0402001";
                    break;
                case "A0405001":
                    parame = new JObject();
                    parame["id"] = sbid;
                    param.Add("svc_10019", new JArray() { parame });
                    param.Add("svc_10049", new JArray() { });//添加通用摘要语
                    parame = new JObject();
                    parame["sbid"] = sbid;
                    param.Add("svc_10346", new JArray() { parame });
                    reportParam["reportid"] = "10067";
                    reportParam["params"] = param;
                    objJson["sbywb_dm"] = "A0405001";
                    break;
                default:
                    // An unknown code again sends reportParam as JSON null along with the code
                    // itself.
                    reportParam = null;
                    objJson["sbywb_dm"] = sbywb_dm;
                    break;
            }
            objJson["reportParam"] = reportParam;
            try
            {
                // Instead of returning a URL, the compact JSON goes straight to ExecuteLocal. Any
                // exception it raises reaches the caller.
                ret = ExecuteLocal(objJson.ToString(Newtonsoft.Json.Formatting.None));
            }
            catch (Exception ex)
            {
                throw ex;
            }

            #endregion
        }

        /// <summary>
        /// 退回申报
        /// </summary>
        /// <param name="sbid">申报ID</param>
        public void DataCancel(string sbid)
        {
            // Withdrawal needs two requests on submit in a fixed order: a status read at srv=8,
            // then the withdraw call at srv=147.
            CheckLogin(Qylx);
            JObject parame;
            JObject ret;
            string retStr = "";
            parame = new JObject();
            // The status query sends only {"sbid": sbid} as the single unnamed parameter.
            parame["sbid"] = sbid;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", parame.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=8";
            retStr = submit.Submit();
            ret = JObject.Parse(retStr);
            // A failed status read throws with the server's retmsg before anything is withdrawn.
            if (ret["retcode"].Value<string>() != "000") throw new Exception(ret["retmsg"].Value<string>());
            // The status is read from data.sbzt_dm in the srv=8 reply.
            string sbzt_dm = ret["data"]["sbzt_dm"].Value<string>();

            // Only status 2B may be withdrawn. Any other status throws before the second request
            // is sent.
            if (sbzt_dm != "2B") throw new Exception("非待人工受理环节，不能撤回！");

            parame = new JObject();
            parame["sbid"] = sbid;
            // The status just read is sent back with the sbid, so the withdraw request always
            // carries "2B".
            parame["sbzt_dm"] = sbzt_dm;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", parame.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=147";
            retStr = submit.Submit();
            ret = JObject.Parse(retStr);
            // A failed withdrawal surfaces the server's retmsg. On success the method returns with
            // no value.
            if (ret["retcode"].Value<string>() != "000") throw new Exception(ret["retmsg"].Value<string>());

        }
    }
}
