/*
 * Drives a tax-filing web service through the shared submit client to prepare the signing and PDF
 * printing of a filing identified by sbid, and reads a list of enterprises into a DataTable.
 * DataZssb and DataZssbAuto run the same three POSTs in the same order: fetch print settings,
 * fetch the filing's nsrsbh, bwzy and server time, then call a sysAction endpoint chosen by
 * EnterpriseType. They then build one JSON request for a local signing call with funcNo 53, plus
 * report parameters picked by the code that GetSbywb_dm returns. DataZssb returns that request as
 * a callback URL on LocalUrl, while DataZssbAuto passes it to ExecuteLocal. Every request clears
 * and resets the parameters, method, encoding and target of the one shared submit object before
 * calling Submit.
 */
using System;
using System.Data;
using System.Text;
using Belsadex.Common;
using Newtonsoft.Json.Linq;
using System.Web;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// Returns LocalUrl with callback=getMessage, a request value holding the URL-encoded
        /// compact JSON for the local signing call, and a GetCallBackCode value as the _ parameter.
        /// A failed status check in any of the first two responses throws before any URL is built.
        /// </summary>
        public string DataZssb(string sbid)
        {
            CheckLogin(EnterpriseType);
            JObject csParamater, retJson, sendParamater;
            string retString = "";
            csParamater = new JObject();
            csParamater["types"] = "BwzySignSource";

            // Parameters are cleared first because submit keeps them between calls; the JSON body
            // is then sent as a single parameter with an empty name.
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", csParamater.ToString()));

            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=146";
            retString = submit.Submit();
            retJson = JObject.Parse(retString);
            // This endpoint reports its status under retCode, while the fn services below use
            // lowercase retcode; JObject key lookup is case-sensitive, so each check must keep its
            // own spelling.
            if (retJson["retCode"].Value<string>() != "000") throw new Exception("获取打印网址出错！");
            string prinstType = "";
            string reportUrl = "";
            // pdfValue decides which reportCloudUrl form is built later; reportUrl is optional and
            // stays empty when absent, which only matters when pdfValue is 1.
            prinstType = retJson["pdfValue"].Value<string>();
            if (retJson["reportUrl"] != null) reportUrl = retJson["reportUrl"].Value<string>();


            csParamater = new JObject();
            csParamater["id"] = sbid;
            csParamater["sbtype"] = "ZSSB";
            sendParamater = new JObject();
            // The body sent is {"svc_10005":[{"id":sbid,"sbtype":"ZSSB"}]}.
            sendParamater.Add("svc_10005", new JArray() { csParamater });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", sendParamater.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10586";
            retString = submit.Submit();
            retJson = JObject.Parse(retString);
            // Unlike the first check, a failure here surfaces the server's retmsg as the exception
            // message.
            if (retJson["retcode"].Value<string>() != "000") throw new Exception(retJson["retmsg"].Value<string>());
            string nsrsbh = "";
            string bwzy = "";
            string serverTime = "";
            // Only the first element of data.svc_10005 is read; its nsrsbh, bwzy and serverTime go
            // into the signing request as nsrsbh, bwzy and srcTime.
            nsrsbh = retJson["data"]["svc_10005"][0]["nsrsbh"].Value<string>();
            bwzy = retJson["data"]["svc_10005"][0]["bwzy"].Value<string>();
            serverTime = retJson["data"]["svc_10005"][0]["serverTime"].Value<string>();

            // This third request sends no parameters and its response is not parsed. It runs
            // before GetCookieHeader is read below, so the sessionid passed to the local call
            // reflects the cookies held after this call.
            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // QYLX_MIAN uses fnid 10120; every other EnterpriseType uses fnid 10350.
            if (EnterpriseType == EnterpriseType.QYLX_MIAN)
            {
                submit.ActionPageString = Address + "core/sysAction.do?srv=2&fnid=10120";
            }
            else
            {

                submit.ActionPageString = Address + "core/sysAction.do?srv=2&fnid=10350";
            }
            retString = submit.Submit();

            // csParamater is replaced by a fresh object here; the earlier svc_10005 body was
            // already serialized into the parameter, so this does not change what was sent.
            csParamater = new JObject();
            csParamater["types"] = "bwzySign";
            csParamater["funcNo"] = "53";
            csParamater["funcName"] = "bwzySign";
            csParamater["sessionid"] = submit.GetCookieHeader();
            csParamater["cloudUrl"] = Address + "export/ddocSrv.nlv";
            csParamater["sbid"] = sbid;
            csParamater["sbtype"] = "ZSSB";
            csParamater["bwzy"] = bwzy;
            csParamater["nsrsbh"] = nsrsbh;
            csParamater["srcTime"] = serverTime;
            csParamater["isHash"] = "1";
            csParamater["msgId"] = GetCallBackCode() + ".1";
            // Example: pdfValue "1" with reportUrl R gives R followed by
            // /report/reportService.srv?format=pdf&reportid=, and with no reportUrl only the
            // relative path remains. Values 2 and 3 build on Address instead. Any other value
            // leaves reportCloudUrl unset.
            if (prinstType == "1") csParamater["reportCloudUrl"] = reportUrl + "/report/reportService.srv?format=pdf&reportid=";
            else if (prinstType == "2") csParamater["reportCloudUrl"] = Address + "export/customPackage.nlv?format=pdf&reportid=";
            else if (prinstType == "3") csParamater["reportCloudUrl"] = Address + "core/reportService.srv?format=pdf&reportid=";
            #region 打印参数

            JObject reportParamater = new JObject();
            JObject svcls = new JObject();

            // For each of the five known codes, params maps service names to arrays of one object
            // holding id or sbid, always includes an empty svc_10049 array, and comes with a fixed
            // reportid. An unknown code gets no report parameters but is still forwarded as
            // sbywb_dm.
            string serviceCode = GetSbywb_dm(sbid);
            switch (serviceCode)
            {
                case "A0301001":
                    sendParamater = new JObject();
                    sendParamater["id"] = sbid;
                    svcls["svc_10019"] = new JArray { sendParamater };
                    sendParamater = new JObject();
                    sendParamater["sbid"] = sbid;
                    svcls["svc_10036"] = new JArray { sendParamater };
                    svcls["svc_10049"] = new JArray();

                    reportParamater["reportid"] = "10004"; // 增值税一般纳税人申报表（一般纳税人适用）
                    reportParamater["params"] = svcls;
                    csParamater["sbywb_dm"] = "A0301001";
                    break;
                case "A0305001":  //成品油零售消费税申报
                    sendParamater = new JObject();
                    sendParamater["id"] = sbid;
                    svcls["svc_10019"] = new JArray { sendParamater };

                    svcls["svc_10049"] = new JArray();
                    sendParamater = new JObject();
                    sendParamater["sbid"] = sbid;
                    svcls["svc_10145"] = new JArray { sendParamater };

                    reportParamater["reportid"] = "10011"; // 消费税纳税申报表（成品油零售经营）
                    reportParamater["params"] = svcls;
                    csParamater["sbywb_dm"] = "A0305001";
                    break;
                case "A0310001":  //教育费附加、地方教育费附加、文化事业建设费申报表
                    sendParamater = new JObject();
                    sendParamater["id"] = sbid;
                    svcls["svc_10019"] = new JArray { sendParamater };
                    sendParamater = new JObject();
                    sendParamater["sbid"] = sbid;
                    svcls["svc_10348"] = new JArray { sendParamater };
                    // The same sbid object is placed in both svc_10348 and svc_10350, so both
                    // services receive identical entries.
                    svcls["svc_10350"] = new JArray { sendParamater };
                    //附表
                    svcls["svc_10049"] = new JArray();

                    reportParamater["reportid"] = "10066"; // 附加税（费）申报表 
                    reportParamater["params"] = svcls;
                    csParamater["sbywb_dm"] = "A0310001";
                    break;
                case "A0402001":       //出口企业出口退税统一备案申报书
                    sendParamater = new JObject();
                    sendParamater["id"] = sbid;
                    svcls["svc_10019"] = new JArray { sendParamater };
                    svcls["svc_10049"] = new JArray();
                    sendParamater = new JObject();
                    sendParamater["sbid"] = sbid;
                    svcls["svc_10221"] = new JArray { sendParamater };

                    reportParamater["reportid"] = "10053"; // 出口退（免）税备案表  
                    reportParamater["params"] = svcls;
                    csParamater["sbywb_dm"] = "A0402001";
                    break;
                case "A0405001":        //生产企业出口货物免抵退税申报
                    sendParamater = new JObject();
                    sendParamater["id"] = sbid;
                    svcls["svc_10019"] = new JArray { sendParamater };
                    svcls["svc_10049"] = new JArray();
                    sendParamater = new JObject();
                    sendParamater["sbid"] = sbid;
                    svcls["svc_10346"] = new JArray { sendParamater };

                    reportParamater["reportid"] = "10067"; // 生产企业出口货物免抵退税申报
                    reportParamater["params"] = svcls;
                    csParamater["sbywb_dm"] = "A0405001";
                    break;
                default:
                    reportParamater = null;
                    csParamater["sbywb_dm"] = serviceCode;
                    break;
            }
            #endregion

            // Assigned after the switch so the default case's null replaces the empty object
            // created above.
            csParamater["reportParam"] = reportParamater;

            // Formatting.None yields single-line JSON, which UrlEncode then escapes for the query
            // string. GetCallBackCode is called here separately from the msgId call above.
            return LocalUrl + "?callback=getMessage&request=" + HttpUtility.UrlEncode(csParamater.ToString(Newtonsoft.Json.Formatting.None, null)) + "&_=" + GetCallBackCode();

        }

        /// <summary>
        /// Performs the same preparation as DataZssb but hands the JSON to ExecuteLocal instead of
        /// returning a URL. The parsed reply goes into retJson and is not returned, so the caller
        /// only learns of failure through an exception.
        /// </summary>
        public void DataZssbAuto(string sbid)
        {
            CheckLogin(EnterpriseType);
            JObject csParamater, retJson, sendParamater;
            string retString = "";
            csParamater = new JObject();
            csParamater["types"] = "BwzySignSource";

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", csParamater.ToString()));

            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=146";
            retString = submit.Submit();
            retJson = JObject.Parse(retString);
            if (retJson["retCode"].Value<string>() != "000") throw new Exception("获取打印网址出错！");
            string prinstType = "";
            string reportUrl = "";
            prinstType = retJson["pdfValue"].Value<string>();
            if (retJson["reportUrl"] != null) reportUrl = retJson["reportUrl"].Value<string>();

            csParamater = new JObject();
            csParamater["id"] = sbid;
            csParamater["sbtype"] = "ZSSB";
            sendParamater = new JObject();
            sendParamater.Add("svc_10005", new JArray() { csParamater });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", sendParamater.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10586";
            retString = submit.Submit();
            retJson = JObject.Parse(retString);
            if (retJson["retcode"].Value<string>() != "000") throw new Exception(retJson["retmsg"].Value<string>());
            string nsrsbh = "";
            string bwzy = "";
            string serverTime = "";
            nsrsbh = retJson["data"]["svc_10005"][0]["nsrsbh"].Value<string>();
            bwzy = retJson["data"]["svc_10005"][0]["bwzy"].Value<string>();
            serverTime = retJson["data"]["svc_10005"][0]["serverTime"].Value<string>();

            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            if (EnterpriseType == EnterpriseType.QYLX_MIAN)
            {
                submit.ActionPageString = Address + "core/sysAction.do?srv=2&fnid=10120";
            }
            else
            {

                submit.ActionPageString = Address + "core/sysAction.do?srv=2&fnid=10350";
            }
            retString = submit.Submit();


            csParamater = new JObject();
            csParamater["types"] = "bwzySign";
            csParamater["funcNo"] = "53";
            csParamater["funcName"] = "bwzySign";
            csParamater["sessionid"] = submit.GetCookieHeader();
            csParamater["cloudUrl"] = Address + "export/ddocSrv.nlv";
            csParamater["sbid"] = sbid;
            csParamater["sbtype"] = "ZSSB";
            csParamater["bwzy"] = bwzy;
            csParamater["nsrsbh"] = nsrsbh;
            csParamater["srcTime"] = serverTime;
            csParamater["isHash"] = "1";
            csParamater["msgId"] = GetCallBackCode() + ".1";
            if (prinstType == "1") csParamater["reportCloudUrl"] = reportUrl + "/report/reportService.srv?format=pdf&reportid=";
            else if (prinstType == "2") csParamater["reportCloudUrl"] = Address + "export/customPackage.nlv?format=pdf&reportid=";
            else if (prinstType == "3") csParamater["reportCloudUrl"] = Address + "core/reportService.srv?format=pdf&reportid=";
            #region 打印参数

            JObject reportParamater = new JObject();
            // Here reportParamaters collects the service arrays and svcls is only the per-entry
            // object, the reverse of the names in DataZssb, but the resulting params JSON has the
            // same shape.
            JObject reportParamaters = new JObject();
            JObject svcls = new JObject();

            string serviceCode = GetSbywb_dm(sbid);
            switch (serviceCode)
            {
                case "A0301001":
                    svcls = new JObject();
                    svcls["id"] = sbid;
                    reportParamaters["svc_10019"] = new JArray { svcls };
                    svcls = new JObject();
                    svcls["sbid"] = sbid;
                    reportParamaters["svc_10036"] = new JArray { svcls };
                    reportParamaters["svc_10049"] = new JArray();

                    reportParamater["reportid"] = "10004"; // 增值税一般纳税人申报表（一般纳税人适用）
                    reportParamater["params"] = reportParamaters;
                    csParamater["sbywb_dm"] = "A0301001";
                    break;
                case "A0305001":  //成品油零售消费税申报
                    svcls = new JObject();
                    svcls["id"] = sbid;
                    reportParamaters["svc_10019"] = new JArray { svcls };

                    reportParamaters["svc_10049"] = new JArray();
                    svcls = new JObject();
                    svcls["sbid"] = sbid;
                    reportParamaters["svc_10145"] = new JArray { svcls };

                    reportParamater["reportid"] = "10011"; // 消费税纳税申报表（成品油零售经营）
                    reportParamater["params"] = reportParamaters;
                    csParamater["sbywb_dm"] = "A0305001";
                    break;
                case "A0310001":  //教育费附加、地方教育费附加、文化事业建设费申报表
                    svcls = new JObject();
                    svcls["id"] = sbid;
                    reportParamaters["svc_10019"] = new JArray { svcls };
                    //表头
                    svcls = new JObject();
                    // This svc_10348 entry object is reused for svc_10350 below, so both carry the
                    // same sbid.
                    svcls["sbid"] = sbid;
                    reportParamaters["svc_10348"] = new JArray { svcls };
                    //表体
                    reportParamaters["svc_10350"] = new JArray { svcls };
                    //附表
                    reportParamaters["svc_10049"] = new JArray();

                    reportParamater["reportid"] = "10066"; // 附加税（费）申报表 
                    reportParamater["params"] = reportParamaters;
                    csParamater["sbywb_dm"] = "A0310001";
                    break;
                case "A0402001":       //出口企业出口退税统一备案申报书
                    svcls = new JObject();
                    svcls["id"] = sbid;
                    reportParamaters["svc_10019"] = new JArray { svcls };
                    reportParamaters["svc_10049"] = new JArray();
                    svcls = new JObject();
                    svcls["sbid"] = sbid;
                    reportParamaters["svc_10221"] = new JArray { svcls };

                    reportParamater["reportid"] = "10053"; // 出口退（免）税备案表  
                    reportParamater["params"] = reportParamaters;
                    csParamater["sbywb_dm"] = "A0402001";
                    break;
                case "A0405001":        //生产企业出口货物免抵退税申报
                    svcls = new JObject();
                    svcls["id"] = sbid;
                    reportParamaters["svc_10019"] = new JArray { svcls };
                    //附表
                    reportParamaters["svc_10049"] = new JArray();
                    svcls = new JObject();
                    svcls["sbid"] = sbid;
                    reportParamaters["svc_10346"] = new JArray { svcls };

                    reportParamater["reportid"] = "10067"; // 生产企业出口货物免抵退税申报
                    reportParamater["params"] = reportParamaters;
                    csParamater["sbywb_dm"] = "A0405001";
                    break;
                default:
                    reportParamater = null;
                    csParamater["sbywb_dm"] = serviceCode;
                    break;
            }
            #endregion

            // reportParam carries what the switch above built, or null for an unknown code.
            csParamater["reportParam"] = reportParamater;
            // Any exception from ExecuteLocal reaches the caller through this catch.
            try
            {
                retJson = ExecuteLocal(csParamater.ToString(Newtonsoft.Json.Formatting.None, null));

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Queries fn 10535 with empty requests for svc_10307 and svc_10332, then turns the rows of
        /// the first svc_10307 result into a DataTable named cpcode with eight string columns.
        /// Unlike the two methods above, it does not call CheckLogin first.
        /// </summary>
        public DataTable GetCpinfo()
        {

            JObject csParamater, retJson;
            string retString = "";

            csParamater = new JObject();
            JObject parameters = new JObject();
            // Each service is sent as an array holding one empty object, so no filter values are
            // passed.
            parameters.Add("svc_10307", new JArray() { new JObject() });
            parameters.Add("svc_10332", new JArray() { new JObject() });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", parameters.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10535";
            retString = submit.Submit();
            retJson = JObject.Parse(retString);
            if (retJson["retcode"].Value<string>() != "000") throw new Exception(retJson["retmsg"].Value<string>());

            DataTable result = new DataTable();
            result.Columns.Add("code", typeof(string));
            result.Columns.Add("name", typeof(string));
            result.Columns.Add("nsrdj_no", typeof(string));
            result.Columns.Add("qylx", typeof(string));
            result.Columns.Add("fullname", typeof(string));
            result.Columns.Add("shxy_no", typeof(string));
            result.Columns.Add("tel", typeof(string));
            result.Columns.Add("tel2", typeof(string));
            result.TableName = "cpcode";
            // AcceptChanges runs while the table is still empty, so it does not affect the rows
            // added below.
            result.AcceptChanges();

            // Only data.svc_10307[0].rows is read. An empty rows array yields a table with its
            // columns and no rows.
            var rows = (JArray)retJson["data"]["svc_10307"][0]["rows"];
            for (int i = 0; i < rows.Count; i++)
            {
                DataRow drow = result.NewRow();
                drow["code"] = rows[i]["gs_dj_cktmsdab_qyhgdm"].Value<string>();
                drow["name"] = rows[i]["gs_dj_cktmsdab_nsrmc"].Value<string>();
                drow["nsrdj_no"] = rows[i]["gs_dj_cktmsdab_nsrsbh"].Value<string>();
                string swjgzzjg_dm = rows[i]["gs_dj_cktmsdab_qylx_dm"].Value<string>();
                // Example: qylx_dm "2" becomes qylx "12", "1" becomes "11" and "3" becomes "21".
                // Any other value leaves qylx unset, so the column stays DBNull for that row.
                switch (swjgzzjg_dm)
                {
                    case "1": drow["qylx"] = "11"; break;
                    case "2": drow["qylx"] = "12"; break;
                    case "3": drow["qylx"] = "21"; break;
                }
                // fullname is filled from the same nsrmc field as name, so the two columns hold
                // equal values.
                drow["fullname"] = rows[i]["gs_dj_cktmsdab_nsrmc"].Value<string>();
                drow["shxy_no"] = rows[i]["gs_dj_cktmsdab_shxyno"].Value<string>();
                drow["tel"] = rows[i]["gs_dj_cktmsdab_bsy1_dh"].Value<string>();
                drow["tel2"] = rows[i]["gs_dj_cktmsdab_bsy2_dh"].Value<string>();
                // Rows added after the earlier AcceptChanges keep the Added row state when the
                // table is returned.
                result.Rows.Add(drow);
            }
            return result;
        }
    }
}
