/*
 * Queries a web service over HTTP POST and turns its JSON replies into DataTables, integer status
 * codes or strings. Every method uses the shared submit object the same way: clear its parameters,
 * add one unnamed parameter holding a JSON body, set POST, UTF-8 and a URL built from Address,
 * call Submit, then parse the reply and throw an Exception carrying retmsg whenever retcode is not
 * "000". The core/fnService.srv requests wrap their filter object in an array under an svc_ key
 * and read results from data.<key>[0].rows, while the netRefundYunAction.do requests send flat
 * objects. Because each call reconfigures the one submit object, two calls running at once on one
 * instance would overwrite each other's settings.
 */
using System;
using System.Data;
using System.Text;
using Newtonsoft.Json.Linq;
using Belsadex.Common;


namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// 获取退税中心增值税发票列表
        /// </summary>
        /// <param name="sdate">开始日期</param>
        /// <param name="edate">结束日期</param>
        /// <returns></returns>
        public DataTable GetAllZyfp(DateTime sdate, DateTime edate)
        {
            // Only this method checks the login state before sending; the others in this file go
            // straight to submit.
            CheckLogin(EnterpriseType.Xxqj);

            // 返回发票列表
            JObject outObj;
            JObject inObj;
            JObject inParam;
            string outstr = "";
            // pageCount starts at 1 so the loop always sends at least one request; its real value
            // only arrives with the first reply.
            int pageNo = 1, pageCount = 1;
            // kprq and sl are typed columns filled by converting reply strings below, so one value
            // that fails to parse throws and aborts the whole fetch, discarding rows already
            // gathered.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("zyfp_no", typeof(string));
            dt.Columns.Add("xfswsbh", typeof(string));
            dt.Columns.Add("kprq", typeof(DateTime));
            dt.Columns.Add("jldw", typeof(string));
            dt.Columns.Add("sl", typeof(double));
            dt.Columns.Add("spmc", typeof(string));
            dt.Columns.Add("spmcmask", typeof(string));
            dt.Columns.Add("xh", typeof(string));
            dt.AcceptChanges();

            while (pageNo <= pageCount)
            {
                inObj = new JObject();
                inObj["stat__"] = "Y";
                inObj["pageno__"] = pageNo.ToString().Trim();
                // Each request asks for 20 rows; dates go out as yyyy-MM-dd and the remaining
                // filters are sent as empty strings.
                inObj["pagesize__"] = 20.ToString();
                inObj["sortname__"] = "";
                inObj["sortorder__"] = "asc";
                inObj["kprqE"] = edate.ToString("yyyy-MM-dd");
                inObj["kprqS"] = sdate.ToString("yyyy-MM-dd");
                inObj["dfdwsh"] = "";
                inObj["fphm"] = "";
                inObj["spmc"] = "";
                inObj["fpdm"] = "";

                inParam = new JObject();
                inParam.Add(
                    new JProperty("svc_10062",
                    new JArray(inObj)));

                // Clearing first keeps the previous page's body from being sent along with this
                // one.
                submit.Parameters.Clear();

                submit.Parameters.Add(
                    new Parameter("", inParam.ToString()));

                submit.Method = "POST";

                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10136";

                outstr = submit.Submit();

                outObj = JObject.Parse(outstr);
                if (outObj["retcode"].Value<string>() != "000")
                    throw new Exception(outObj["retmsg"].Value<string>());

                // Every key on this path must exist in the reply, or the indexing and cast fail
                // before any row of this page is added.
                JArray retDetAry = (JArray)outObj["data"]["svc_10062"][0]["rows"];
                for (int i = 0; i < retDetAry.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    // The invoice number is the two reply fields joined with no separator, code
                    // first; CheckReceiptStatus case "02" splits a number in this same order.
                    dr["zyfp_no"] = retDetAry[i]["gs_jxfp_fpdm"].Value<string>() +
                        retDetAry[i]["gs_jxfp_fphm"].Value<string>();
                    dr["xfswsbh"] = retDetAry[i]["gs_jxfp_dfdwsh"].Value<string>();
                    dr["kprq"] = Convert.ToDateTime(retDetAry[i]["gs_jxfp_kprq"].Value<string>());
                    dr["jldw"] = retDetAry[i]["gs_jxfp_mx_jldw"].Value<string>();
                    dr["sl"] = Convert.ToDouble(retDetAry[i]["gs_jxfp_mx_sl"].Value<string>());
                    dr["spmc"] = retDetAry[i]["gs_jxfp_mx_spmc"].Value<string>();
                    dr["spmcmask"] = retDetAry[i]["gs_jxfp_mx_spmcHidden"].Value<string>();
                    dr["xh"] = retDetAry[i]["gs_jxfp_mx_xh"].Value<string>();

                    dt.Rows.Add(dr);
                }

                // pageCount is reread from total after every page and the loop runs while pageNo
                // does not exceed it; e.g. total "3" gives requests for pages 1, 2 and 3, while
                // total "0" or "1" stops after the first request.
                pageCount = int.Parse(outObj["data"]["svc_10062"][0]["total"].Value<string>());
                pageNo++;
            }

            return dt;
        }

        /// <summary>
        /// 比对对账信息
        /// </summary>
        /// <param name="dzxx_type">对账类型</param>
        /// <param name="dzxx_no">号码</param>
        /// <returns>对账结果(-1:未校验，0:未比中)</returns>
        public int CheckReceiptStatus(string dzxx_type, string dzxx_no)
        {
            JObject inObj;
            JObject inParam;
            string outstr = "";

            inObj = new JObject();

            // Each known type uses its own service key and fn endpoint; any other type returns -1
            // without sending anything.
            switch (dzxx_type)
            {
                case "01":
                    inObj["pageno__"] = "1";
                    inObj["pagesize__"] = "20";
                    inObj["sortname__"] = "";
                    inObj["sortorder__"] = "asc";
                    inObj["hgbgdh"] = dzxx_no;
                    inObj["ckrqS"] = "";
                    inObj["ckrqE"] = "";

                    inParam = new JObject();
                    inParam.Add(
                        new JProperty("svc_10066",
                        new JArray(inObj)));

                    submit.Parameters.Clear();

                    submit.Parameters.Add(
                        new Parameter("", inParam.ToString()));

                    submit.Method = "POST";

                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = Address + "core/fnService.srv?fn=10141";

                    outstr = submit.Submit();

                    JObject outObj = JObject.Parse(outstr);
                    if (outObj["retcode"].Value<string>() != "000")
                        throw new Exception(outObj["retmsg"].Value<string>());

                    JArray retDetAry = (JArray)outObj["data"]["svc_10066"][0]["rows"];
                    // Type "01" counts as matched when any row comes back, giving 1, otherwise 0;
                    // the row contents are not inspected.
                    if (retDetAry.Count > 0)
                        return 1;
                    return 0;
                case "02":
                    inObj["pageno__"] = "1";
                    inObj["pagesize__"] = "20";
                    inObj["sortname__"] = "";
                    inObj["sortorder__"] = "asc";
                    // An 18-character number splits into 10 + 8 characters; any other length is
                    // read as 12 + 8, e.g. a 20-character value gives characters 0–11 and 12–19.
                    // Values shorter than 20 that are not 18 long throw from Substring, and
                    // characters past the 20th are ignored.
                    if (dzxx_no.Length == 18)
                    {
                        inObj["fpdm"] = dzxx_no.Substring(0, 10);
                        inObj["fphm"] = dzxx_no.Substring(10, 8);
                    }
                    else
                    {
                        inObj["fpdm"] = dzxx_no.Substring(0, 12);
                        inObj["fphm"] = dzxx_no.Substring(12, 8);
                    }

                    inObj["kprqS"] = "";
                    inObj["kprqE"] = "";

                    inParam = new JObject();
                    inParam.Add(
                        new JProperty("svc_10414",
                        new JArray(inObj)));

                    submit.Parameters.Clear();

                    submit.Parameters.Add(
                        new Parameter("", inParam.ToString()));

                    submit.Method = "POST";

                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = Address + "core/fnService.srv?fn=10728";

                    outstr = submit.Submit();

                    outObj = JObject.Parse(outstr);
                    if (outObj["retcode"].Value<string>() != "000")
                        throw new Exception(outObj["retmsg"].Value<string>());

                    retDetAry = (JArray)outObj["data"]["svc_10414"][0]["rows"];
                    if (retDetAry.Count > 0)
                    {
                        // Only the first returned row is examined, even if the page holds several.
                        int rzbz = 0;
                        int jhbz = 0;
                        if (retDetAry[0]["gs_ktsfp_rzbz"].Value<string>() == "Y")
                            rzbz = 1;
                        if (retDetAry[0]["gs_ktsfp_jhbz"].Value<string>() == "Y")
                            jhbz = 1;
                        // Two flags are packed into one number: rzbz only gives 1, jhbz only gives
                        // 2, both give 3, and a row with neither gives 0, the same as no row at
                        // all.
                        return jhbz * 2 + rzbz;
                    }
                    return 0;
                case "03":
                    inObj["pageno__"] = "1";
                    inObj["pagesize__"] = "20";
                    inObj["sortname__"] = "";
                    inObj["sortorder__"] = "asc";
                    // Type "03" filters on dlzmh alone with hgbgdh sent empty, and like "01"
                    // reports only whether any row came back.
                    inObj["dlzmh"] = dzxx_no;
                    inObj["hgbgdh"] = "";
                    inObj["ckrqS"] = "";
                    inObj["ckrqE"] = "";

                    inParam = new JObject();
                    inParam.Add(
                        new JProperty("svc_10413",
                        new JArray(inObj)));

                    submit.Parameters.Clear();

                    submit.Parameters.Add(
                        new Parameter("", inParam.ToString()));

                    submit.Method = "POST";

                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = Address + "core/fnService.srv?fn=10726";

                    outstr = submit.Submit();

                    outObj = JObject.Parse(outstr);
                    if (outObj["retcode"].Value<string>() != "000")
                        throw new Exception(outObj["retmsg"].Value<string>());

                    retDetAry = (JArray)outObj["data"]["svc_10413"][0]["rows"];
                    if (retDetAry.Count > 0)
                        return 1;
                    return 0;
                default:
                    return -1;
            }
        }

        // 同步客户端企业信息
        public void SyncEnterpriseInfo()
        {
            JObject outObj;
            JObject inParam;
            string outstr = "";

            // The body is an empty JSON object and, on success, nothing from the reply is read or
            // returned; the call only fails through the retcode check.
            inParam = new JObject();

            submit.Parameters.Clear();

            submit.Parameters.Add(
                new Parameter("", inParam.ToString()));

            submit.Method = "POST";

            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=149";

            outstr = submit.Submit();

            outObj = JObject.Parse(outstr);
            if (outObj["retcode"].Value<string>() != "000")
                throw new Exception(outObj["retmsg"].Value<string>());
        }

        /// <summary>
        /// 获取增值税申报上次申报
        /// </summary>
        /// <param name="sbywb_dm"></param>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <returns></returns>
        public string GetZssbSbid(string sbywb_dm, string sb_ym, string sb_pc)
        {
            // An empty sbywb_dm is replaced with a default chosen by EnterpriseType; every type
            // other than Xxqj gets A0305001.
            if (sbywb_dm == "")
            {
                if (EnterpriseType == EnterpriseType.Xxqj)
                    sbywb_dm = "A0301001";
                else
                    sbywb_dm = "A0305001";
            }

            // A Jxqj enterprise that passes an empty sbywb_dm is defaulted to A0305001 above, so
            // its sb_pc is cleared here as well.
            if (EnterpriseType == EnterpriseType.Jxqj && sbywb_dm=="A0305001")
                sb_pc = "";

            JObject outObj;
            JObject inObj;
            string outstr = "";

            inObj = new JObject();

            submit.Parameters.Clear();

            // Unlike the fnService requests, this body is a flat object sent directly, not wrapped
            // in an array under an svc_ key.
            inObj["lcslid"] = "";
            inObj["lc_id"] = sbywb_dm;
            inObj["sb_ym"] = sb_ym;
            inObj["sb_pc"] = sb_pc;
            inObj["firing"] = "";
            inObj["type"] = "1" ;

            submit.Parameters.Add(
    new Parameter("", inObj.ToString()));

            submit.Method = "POST";

            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=178";

            outstr = submit.Submit();

            outObj = JObject.Parse(outstr);
            if (outObj["retcode"].Value<string>() != "000")
                throw new Exception(outObj["retmsg"].Value<string>());

            // The id is read from the top level of the reply rather than from a data section.
            return outObj["sbid"].Value<string>();
        }

        /// <summary>
        /// Returns GetHisSbList's table as is, so its columns and single-page limit apply here too.
        /// </summary>
        public DataTable GetZssbSbList()
        {
            DataTable sbList = GetHisSbList();
            return sbList;
        }

        // 从退税中心获取申报列表
        private DataTable GetHisSbList()
        {
            JObject outObj;
            JObject inObj;
            JObject inParam;
            string outstr = "";

            inObj = new JObject();
            // Only page 1 with a page size of 20 is requested and there is no loop, so the table
            // holds just that one page of rows.
            inObj["pageno__"] = "1";
            inObj["pagesize__"] = "20";
            inObj["sortname__"] = "";
            inObj["sortorder__"] = "asc";

            inParam = new JObject();
            inParam.Add(
                new JProperty("svc_10003",
                new JArray(inObj)));

            submit.Parameters.Clear();

            submit.Parameters.Add(
                new Parameter("", inParam.ToString()));

            submit.Method = "POST";

            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10007";

            outstr = submit.Submit();

            outObj = JObject.Parse(outstr);
            if (outObj["retcode"].Value<string>() != "000")
                throw new Exception(outObj["retmsg"].Value<string>());

            // Every column is a string and values are copied without conversion, so unlike
            // GetAllZyfp no row can fail on a date or number format.
            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(string));
            dt.Columns.Add("sbywb_dm", typeof(string));
            dt.Columns.Add("sbywb_mc", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("sbrq", typeof(string));
            dt.Columns.Add("fkrq", typeof(string));
            dt.Columns.Add("fkxx", typeof(string));
            dt.Columns.Add("sbzt_dm", typeof(string));
            dt.Columns.Add("sbzt_mc", typeof(string));
            dt.Columns.Add("lzhj", typeof(string));
            dt.AcceptChanges();

            // An empty rows array yields a table with the columns defined and no rows.
            JArray retDetAry = (JArray)outObj["data"]["svc_10003"][0]["rows"];
            for (int i = 0; i < retDetAry.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["id"] = retDetAry[i]["sbgz_sb_sbxx_hz_id"].Value<string>();
                dr["sbywb_dm"] = retDetAry[i]["sbgz_sb_sbxx_hz_sbywb_dm"].Value<string>();
                // The name columns come from the code fields through GetSbywb_mc and GetSbzt_mc,
                // and the raw code is kept beside each name.
                dr["sbywb_mc"] = GetSbywb_mc(retDetAry[i]["sbgz_sb_sbxx_hz_sbywb_dm"].Value<string>());
                dr["sb_ym"] = retDetAry[i]["sbgz_sb_sbxx_hz_sssq"].Value<string>();
                dr["sb_pc"] = retDetAry[i]["sbgz_sb_sbxx_hz_sbpc"].Value<string>();
                dr["sbrq"] = retDetAry[i]["sbgz_sb_sbxx_hz_sbrq"].Value<string>();
                dr["fkrq"] = retDetAry[i]["sbgz_sb_sbxx_hz_fkrq"].Value<string>();
                dr["fkxx"] = retDetAry[i]["sbgz_sb_sbxx_hz_fkxx"].Value<string>();
                dr["sbzt_dm"] = retDetAry[i]["sbgz_sb_sbxx_hz_sbzt_dm"].Value<string>();
                dr["sbzt_mc"] = GetSbzt_mc(retDetAry[i]["sbgz_sb_sbxx_hz_sbzt_dm"].Value<string>());
                dr["lzhj"] = retDetAry[i]["sbgz_sb_sbxx_hz_lzhj"].Value<string>();

                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
