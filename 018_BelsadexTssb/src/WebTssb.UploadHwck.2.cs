/*
 * Moves export goods detail rows of a tax declaration between a DataTable and a remote service,
 * using JSON POST requests. GetHwck finds the declaration id for a period. It then reads the rows
 * page by page from fn=10249 into a fixed-schema table. UploadHwck and UploadHwck1 cut a caller's
 * table into batches of UpperLimitNumber rows. They post each batch, together with a header
 * object, to fn=10248. The two upload methods differ only in which source columns they read and
 * which keys they send. All three methods call CheckLogin first, share the `submit` object and
 * reset its parameters, method, encoding and address before every post.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// Returns one row per detail record that the service holds for the period sb_ym. It throws
        /// if no declaration id can be found or if any page comes back with a non-"000" retcode.
        /// </summary>
        public DataTable GetHwck(string sb_ym)
        {
            CheckLogin(EnterpriseType.合作伙伴);
            // Every column gets a default value, so a row from NewRow starts with empty strings
            // and zeros and needs no null checks for fields that are not set.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));//税务分局代码
            dt.Columns["cpcode"].DefaultValue = "";
            dt.Columns.Add("sb_ym", typeof(string));//所属期
            dt.Columns["sb_ym"].DefaultValue = "";
            dt.Columns.Add("sb_no", typeof(string));//出口退税明细数据记录序号
            dt.Columns["sb_no"].DefaultValue = "";
            dt.Columns.Add("hgdjc_no", typeof(string));//电子口岸出口报关单编号
            dt.Columns["hgdjc_no"].DefaultValue = "";
            dt.Columns.Add("bgd_no", typeof(string));//海关报关单编号
            dt.Columns["bgd_no"].DefaultValue = "";
            dt.Columns.Add("lj_date", typeof(DateTime));//离境日期
            // DateTime.Now is read once here, when the schema is built, not once per row. The loop
            // below overwrites lj_date for every row anyway.
            dt.Columns["lj_date"].DefaultValue = DateTime.Now;
            dt.Columns.Add("dlzm_no", typeof(string));//代理出口货物证明册编号
            dt.Columns["dlzm_no"].DefaultValue = "";
            dt.Columns.Add("cmcode", typeof(string));//商品代码
            dt.Columns["cmcode"].DefaultValue = "";
            dt.Columns.Add("hgcmname", typeof(string));//海关商品名称
            dt.Columns["hgcmname"].DefaultValue = "";
            dt.Columns.Add("qnt", typeof(double));//海关第一法定计量单位数量
            dt.Columns["qnt"].DefaultValue = 0;
            dt.Columns.Add("bicode", typeof(string));//报关币制代码
            dt.Columns["bicode"].DefaultValue = "";
            dt.Columns.Add("yb_amt", typeof(double));//原币金额
            dt.Columns["yb_amt"].DefaultValue = 0;
            dt.Columns.Add("yb_hl", typeof(double));//原币汇率
            dt.Columns["yb_hl"].DefaultValue = 0;
            dt.Columns.Add("rmb_amt", typeof(double));//人民币金额
            dt.Columns["rmb_amt"].DefaultValue = 0;
            dt.Columns.Add("usd_hl", typeof(double));//美元汇率
            dt.Columns["usd_hl"].DefaultValue = 0;
            dt.Columns.Add("usd_amt", typeof(double));//美元金额
            dt.Columns["usd_amt"].DefaultValue = 0;
            dt.Columns.Add("zssl", typeof(double));//征收率
            dt.Columns["zssl"].DefaultValue = 0;
            dt.Columns.Add("tsl", typeof(double));//退税率
            dt.Columns["tsl"].DefaultValue = 0;
            dt.Columns.Add("ztsce", typeof(double));//征退税差额
            dt.Columns["ztsce"].DefaultValue = 0;
            dt.Columns.Add("ts_amt", typeof(double));//退税金额
            dt.Columns["ts_amt"].DefaultValue = 0;
            dt.Columns.Add("inv_no", typeof(string));//发票号
            dt.Columns["inv_no"].DefaultValue = "";
            dt.Columns.Add("zysp_no", typeof(string));
            dt.Columns["zysp_no"].DefaultValue = "";
            dt.Columns.Add("mdts_ym", typeof(string));
            dt.Columns["mdts_ym"].DefaultValue = "";
            dt.Columns.Add("note", typeof(string));//备注
            dt.Columns["note"].DefaultValue = "";
            dt.Columns.Add("sbcmcode", typeof(string));//申报商品代码
            dt.Columns["sbcmcode"].DefaultValue = "";
            dt.Columns.Add("ywlxcode", typeof(string));//业务类型代码
            dt.Columns["ywlxcode"].DefaultValue = "";
            dt.Columns.Add("ywlx", typeof(string));//业务类型
            dt.Columns["ywlx"].DefaultValue = "";
            dt.Columns.Add("cmname", typeof(string));//商品名称
            dt.Columns["cmname"].DefaultValue = "";
            dt.Columns.Add("sbcmname", typeof(string));//申报商品名称
            dt.Columns["sbcmname"].DefaultValue = "";
            dt.Columns.Add("cmunit", typeof(string));//计量单位
            dt.Columns["cmunit"].DefaultValue = "";
            dt.Columns.Add("tzhjhfpl", typeof(double));//调整后计划分配率
            dt.Columns["tzhjhfpl"].DefaultValue = 0;
            dt.Columns.Add("jljgbsjkljzcjsjg", typeof(double));
            dt.Columns["jljgbsjkljzcjsjg"].DefaultValue = 0;
            dt.Columns.Add("gngjmsycljg", typeof(double));//国内购进免税原材料价格
            dt.Columns["gngjmsycljg"].DefaultValue = 0;
            dt.Columns.Add("mdtsbdmzhdkse", typeof(double));
            dt.Columns["mdtsbdmzhdkse"].DefaultValue = 0;
            dt.Columns.Add("ckhth", typeof(string));//出口合同号
            dt.Columns["ckhth"].DefaultValue = "";
            dt.Columns.Add("mdtse", typeof(double));//免抵退税额
            dt.Columns["mdtse"].DefaultValue = 0;
            dt.Columns.Add("sbrq", typeof(DateTime));//申报日期
            dt.Columns["sbrq"].DefaultValue = DateTime.Now.Date;

            // The table is named "hwck" and has no rows yet when AcceptChanges runs.
            dt.TableName = "hwck";
            dt.AcceptChanges();

            string sbid = "";
            DateTime sbrq;
            DataTable dt_sbList = GetZssbSbList();
            // Only the first matching list entry is used. The match needs the fixed declaration
            // type code, the requested period and sb_pc equal to '1'.
            DataRow[] drs = dt_sbList.Select("sbywb_dm='A0305001' and sb_ym='" + sb_ym + "' and sb_pc='1'");
            if (drs.Length > 0)
            {
                sbid = (string)drs[0]["id"];
                // The list row keeps sbrq as a string, so it is converted here. The parse depends
                // on the current culture.
                sbrq = Convert.ToDateTime((string)drs[0]["sbrq"]);
            }
            else
            {
                // When the list has no match, the id comes from GetZssbSbid and the declaration
                // date falls back to today. An empty id stops the whole read.
                sbid = GetZssbSbid("", sb_ym, "");
                sbrq = DateTime.Now.Date;
                if (sbid == "") throw new Exception("未指到该所属期的申报数据！");
            }

            // pagecount starts at 1 so the do-while sends at least one request. Each response then
            // replaces it.
            int pageno = 1;
            int pagecount = 1;
            do
            {
                JObject request = new JObject();
                request.Add("stat__", "Y");
                request.Add("pageno__", pageno.ToString());
                // The page size is fixed at 20 rows per request.
                request.Add("pagesize__", "20");
                request.Add("sortname__", "");
                request.Add("sortorder__", "asc");
                request.Add("package_value", "");
                request.Add("input_value", "");
                request.Add("sbid", sbid);
                JObject job = new JObject();
                // The service expects each request object inside an array under the "svc_10147"
                // key.
                job.Add("svc_10147", new JArray() { request });

                // `submit` is shared with the other methods, so its parameters are cleared first.
                // Otherwise an earlier payload would be sent again.
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", job.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10249";
                string result = submit.Submit();

                JObject jobResult = JObject.Parse(result);
                // Any retcode other than "000" throws with the server's retmsg. Rows already
                // collected from earlier pages are lost, because dt is never returned.
                if (jobResult["retcode"].Value<string>() != "000") throw new Exception(jobResult["retmsg"].Value<string>());
                // The loop runs while pageno is not greater than this "total" value. For example,
                // a total of 3 means pages 1, 2 and 3 are fetched before the loop ends.
                pagecount = jobResult["data"]["svc_10147"][0]["total"].Value<int>();

                JArray srvData = (JArray)jobResult["data"]["svc_10147"][0]["rows"];
                for (int i = 0; i < srvData.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = Cpcode;
                    dr["sb_ym"] = sb_ym;
                    // The sequence number is parsed as an int and padded to eight digits, so "37"
                    // becomes "00000037". A value that is not numeric throws.
                    dr["sb_no"] = int.Parse(srvData[i]["sb_mdts_mxb_xh"].Value<string>()).ToString("00000000");
                    dr["hgdjc_no"] = srvData[i]["sb_mdts_mxb_jgmysch"].Value<string>();
                    dr["bgd_no"] = srvData[i]["sb_mdts_mxb_hgbgdh"].Value<string>();
                    dr["dlzm_no"] = srvData[i]["sb_mdts_mxb_dlckhwzm"].Value<string>();
                    dr["inv_no"] = srvData[i]["sb_mdts_mxb_fphm"].Value<string>();
                    // Convert.ToDateTime parses the string with the current culture.
                    dr["lj_date"] = Convert.ToDateTime(srvData[i]["sb_mdts_mxb_ckrq"].Value<string>());
                    dr["cmcode"] = srvData[i]["sb_mdts_mxb_spdm"].Value<string>();
                    dr["cmname"] = srvData[i]["sb_mdts_mxb_spmc"].Value<string>();
                    // The same "spmc" value fills both cmname and hgcmname.
                    dr["hgcmname"] = srvData[i]["sb_mdts_mxb_spmc"].Value<string>();
                    dr["cmunit"] = srvData[i]["sb_mdts_mxb_jldw"].Value<string>();
                    // Each amount is parsed as a decimal and stored in a double column, and the
                    // DataRow converts it on assignment. An empty string would make
                    // Convert.ToDecimal throw.
                    dr["qnt"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_sl"].Value<string>());
                    dr["note"] = srvData[i]["sb_mdts_mxb_bz"].Value<string>();
                    dr["sbcmcode"] = srvData[i]["sb_mdts_mxb_sb_spdm"].Value<string>();                    
                    dr["sbcmname"] = srvData[i]["sb_mdts_mxb_sb_spmc"].Value<string>();
                    dr["bicode"] = srvData[i]["sb_mdts_mxb_hbzl_dm"].Value<string>();
                    dr["yb_amt"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_mdtxse_hw_yb"].Value<string>());
                    dr["yb_hl"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_hlv_yb"].Value<string>());                    
                    dr["rmb_amt"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_mdtxse_hw"].Value<string>());
                    dr["usd_amt"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_mdtxse_hw_usd"].Value<string>());
                    dr["usd_hl"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_hlv_usd"].Value<string>());
                    dr["zssl"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_zslv"].Value<string>());
                    dr["tsl"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_tslv"].Value<string>());
                    dr["ztsce"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_ztsce_hw"].Value<string>());
                    dr["ts_amt"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_mdtse_hw"].Value<string>());
                    // When jgmysch is empty, the three processing-trade fields are set to zero
                    // without reading their JSON values.
                    if (srvData[i]["sb_mdts_mxb_jgmysch"].Value<string>() == "")
                    {
                        dr["tzhjhfpl"] = 0;
                        dr["jljgbsjkljzcjsjg"] = 0;                        
                        dr["gngjmsycljg"] = 0;
                    }
                    else
                    {
                        dr["tzhjhfpl"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_fplv_jh"].Value<string>());
                        dr["jljgbsjkljzcjsjg"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_je_bslj"].Value<string>());
                        // je_msycl may be empty even when jgmysch is set. This check keeps
                        // Convert.ToDecimal from throwing on an empty string.
                        if (srvData[i]["sb_mdts_mxb_je_msycl"].Value<string>() == "")
                            dr["gngjmsycljg"] = 0;
                        else
                            dr["gngjmsycljg"] = Convert.ToDecimal(srvData[i]["sb_mdts_mxb_je_msycl"].Value<string>());
                    }
                    // These two columns are copies of ztsce and ts_amt that were already read, not
                    // separate fields from the response.
                    dr["mdtsbdmzhdkse"] = dr["ztsce"];
                    dr["mdtse"] = dr["ts_amt"];
                    dr["ckhth"] = srvData[i]["sb_mdts_mxb_jckhth"].Value<string>();
                    dr["ywlxcode"] = srvData[i]["sb_mdts_mxb_ckywlx"].Value<string>();
                    dr["ywlx"] = srvData[i]["sb_mdts_mxb_ywlxmc"].Value<string>();
                    // Every row gets the same declaration date, taken from the list entry or set
                    // to today.
                    dr["sbrq"] = sbrq;
                    dt.Rows.Add(dr);
                }
                pageno++;
            } while (pageno <= pagecount);

            return dt;
        }

        /// <summary>
        /// Sends every row of `data` under declaration sbid and detail table hwckid. Each batch is
        /// one POST, and the batches go in row order.
        /// </summary>
        public void UploadHwck(string sbid, string hwckid, DataTable data)
        {
            CheckLogin(EnterpriseType.合作伙伴);
            int pagecount = 0;
            // This works out the number of batches by ceiling division. With 45 rows and a limit
            // of 20, 45 % 20 is 5, so pagecount is 2 + 1 = 3. The batches are rows 0–19, 20–39 and
            // 40–44.
            if (data.Rows.Count % UpperLimitNumber == 0)
                pagecount = data.Rows.Count / UpperLimitNumber;
            else
                pagecount = data.Rows.Count / UpperLimitNumber + 1;
            // With zero rows, pagecount is 0 and nothing is posted.
            for (int pageno = 0; pageno < pagecount; pageno++)
            {
                string result;
                // Row ids start again at -1 for each batch and go down by one per row, so they
                // read -1, -2, -3 and so on. Each id also seeds GetUniqueCode.
                int rowid_no = -1;
                JArray ja = new JArray();
                for (int i = pageno * UpperLimitNumber; i < (pageno + 1) * UpperLimitNumber; i++)
                {
                    // This stops the last batch at the end of the table when it holds fewer than
                    // UpperLimitNumber rows.
                    if (i >= data.Rows.Count) break;
                    DataRow dr = data.Rows[i];
                    JObject req_svc_10146 = new JObject();
                    req_svc_10146["rowid__"] = rowid_no.ToString();
                    req_svc_10146["id"] = "";
                    // The sequence number is parsed and printed again without padding, so
                    // "00000037" is sent as "37".
                    req_svc_10146["xh"] = int.Parse((string)dr["sbxh"]).ToString();
                    req_svc_10146["hgbgdh"] = (string)dr["ckbgdh"];
                    req_svc_10146["dlckhwzm"] = (string)dr["dlckhwzmhm"];
                    req_svc_10146["fphm"] = (string)dr["ckfph"];
                    // ckrq1 may be any value that Convert.ToDateTime accepts. It is always sent as
                    // yyyy-MM-dd.
                    req_svc_10146["ckrq"] = Convert.ToDateTime(dr["ckrq1"]).ToString("yyyy-MM-dd");
                    req_svc_10146["spmc"] = (string)dr["sbhgspmc"];
                    req_svc_10146["hbzl_dm"] = (string)dr["cjhbzmDm"];
                    // The direct (string) casts need string-typed columns that are not null. A
                    // DBNull or numeric cell throws InvalidCastException.
                    req_svc_10146["hlv_yb"] = (string)dr["cjhbhl"];
                    req_svc_10146["hlv_usd"] = (string)dr["myhl"];
                    // When jljgszch is empty, the three processing-trade fields are sent as empty
                    // strings instead of the row's values.
                    if ((string)dr["jljgszch"] == "")
                    {
                        req_svc_10146["fplv_jh"] = "";
                        req_svc_10146["je_bslj"] = "";
                        req_svc_10146["je_msycl"] = "";
                    }
                    else
                    {
                        req_svc_10146["fplv_jh"] = (string)dr["tzhjhfpl"];
                        req_svc_10146["je_bslj"] = (string)dr["jljgbsjkljzcjsjg"];
                        req_svc_10146["je_msycl"] = (string)dr["gngjmsycljg"];
                    }
                    req_svc_10146["jckhth"] = (string)dr["ckhth"];
                    req_svc_10146["ckywlx"] = (string)dr["cktmsywlxdmjh"];
                    req_svc_10146["ywlxmc"] = (string)dr["cktmsywlxmcjh"];
                    req_svc_10146["mdtxse_hw_yb"] = (string)dr["cjzj"];
                    req_svc_10146["mdtxse_hw"] = (string)dr["rmblaj"];
                    req_svc_10146["mdtxse_hw_usd"] = (string)dr["mylaj"];
                    req_svc_10146["spdm"] = (string)dr["ckspDm"];
                    req_svc_10146["jldw"] = (string)dr["hgjldwmc"];
                    req_svc_10146["sl"] = (string)dr["cksl"];
                    req_svc_10146["mdtse_hw"] = (string)dr["mdtse"];
                    req_svc_10146["ztsce_hw"] = (string)dr["mdtsbdmzhdkse"];
                    req_svc_10146["zslv"] = (string)dr["zssl"];
                    req_svc_10146["tslv"] = (string)dr["tsl"];
                    req_svc_10146["gnqyfs_dm"] = (string)dr["gnqyfsDm"];
                    req_svc_10146["hgzsrzqylx_dm"] = (string)dr["hgzsrzqylxDm"];
                    req_svc_10146["bz"] = (string)dr["bz"];
                    req_svc_10146["jgmysch"] = (string)dr["jljgszch"];
                    req_svc_10146["spdm_sb"] = (string)dr["sbspDm"];
                    req_svc_10146["sbcmname"] = (string)dr["sbspmc"];
                    // The declaration type code and table code are fixed. They match the filter
                    // GetHwck uses to find the declaration.
                    req_svc_10146["sbywb_dm"] = "A0305001";
                    req_svc_10146["sbbdm"] = "mdts_mxb";
                    req_svc_10146["uniquecode__"] = GetUniqueCode(rowid_no);
                    req_svc_10146["sbid"] = sbid;
                    ja.Add(req_svc_10146);
                    rowid_no--;
                }

                // Each request holds the batch array under "svc_10146" and one header object under
                // "svc_10016". The header names the table code, hwckid and sbid.
                JObject job = new JObject();
                job.Add("svc_10146", ja);
                JObject req_svc_10016_main = new JObject();
                req_svc_10016_main["sbbdm"] = "mdts_mxb";
                req_svc_10016_main["id"] = hwckid;
                req_svc_10016_main["sbid"] = sbid;
                job.Add("svc_10016", new JArray() { req_svc_10016_main });

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", job.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // Uploads go to fn=10248. GetHwck reads from fn=10249.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10248";
                result = submit.Submit();

                JObject jobResult = JObject.Parse(result);
                // A failed batch throws and no further batches are sent. Batches that were already
                // posted are not rolled back.
                if (jobResult["retcode"].Value<string>() != "000") throw new Exception(jobResult["retmsg"].Value<string>());
            }            
        }

        /// <summary>
        /// Same batching, row ids, header and endpoint as UploadHwck. The input table uses a
        /// different set of column names, and a different set of keys is sent.
        /// </summary>
        public void UploadHwck1(string sbid, string hwckid, DataTable data)
        {
            CheckLogin(EnterpriseType.合作伙伴);
            int pagecount = 0;
            // Ceiling division again: 41 rows with a limit of 20 gives 2 + 1 = 3 batches. Zero
            // rows gives no batches.
            if (data.Rows.Count % UpperLimitNumber == 0)
                pagecount = data.Rows.Count / UpperLimitNumber;
            else
                pagecount = data.Rows.Count / UpperLimitNumber + 1;
            for (int pageno = 0; pageno < pagecount; pageno++)
            {
                string result;
                // Row ids restart at -1 in every batch and go down by one per row, the same as in
                // UploadHwck.
                int rowid_no = -1;
                JArray ja = new JArray();
                for (int i = pageno * UpperLimitNumber; i < (pageno + 1) * UpperLimitNumber; i++)
                {
                    if (i >= data.Rows.Count) break;
                    DataRow dr = data.Rows[i];
                    JObject req_svc_10146 = new JObject();
                    req_svc_10146["rowid__"] = rowid_no.ToString();
                    req_svc_10146["id"] = "";
                    // This method fills keys that UploadHwck does not send, such as ckshhxd, jzrq
                    // and ssyear. It leaves out gnqyfs_dm and hgzsrzqylx_dm.
                    req_svc_10146["ckshhxd"] = (string)dr["hxdno"];
                    req_svc_10146["sl"] = (string)dr["qnt"];
                    // jzrq is sent exactly as stored, with no date parsing. ckrq below is
                    // reformatted.
                    req_svc_10146["jzrq"] = (string)dr["jxsDate"];
                    req_svc_10146["mdtxse_hw"] = (string)dr["rmbAmt"];
                    req_svc_10146["mdtxse_hw_yb"] = (string)dr["ybAmt"];
                    req_svc_10146["spdm_sb"] = (string)dr["sbcmcode"];
                    req_svc_10146["spdm"] = (string)dr["cmcode"];
                    // Leading zeros are removed by the int round trip. A value that is not numeric
                    // throws.
                    req_svc_10146["xh"] = int.Parse((string)dr["sbno"]).ToString();
                    req_svc_10146["mdtse_hw"] = (string)dr["tsAmt"];
                    req_svc_10146["ssyear"] = (string)dr["ssYear"];
                    req_svc_10146["tslv"] = (string)dr["tsl"];
                    req_svc_10146["zslv"] = (string)dr["zssl"];
                    // dzbqbz and ysbnyxh are always sent empty.
                    req_svc_10146["dzbqbz"] = "";
                    req_svc_10146["dlckhwzm"] = (string)dr["dlzmno"];
                    req_svc_10146["jldw"] = (string)dr["cmunit"];
                    req_svc_10146["hgbgdh"] = (string)dr["bgdno"];
                    // jgmysch and the other fields are copied as they are, with no check on
                    // jgmysch. The processing-trade keys fplv_jh, je_bslj and je_msycl are not
                    // sent at all.
                    req_svc_10146["jgmysch"] = (string)dr["hgdjcNo"];
                    req_svc_10146["ysbnyxh"] = "";
                    req_svc_10146["ztsce_hw"] = (string)dr["ztsce"];
                    req_svc_10146["bz"] = (string)dr["note"];
                    req_svc_10146["sbcmname"] = (string)dr["sbcmname"];
                    req_svc_10146["spmc"] = (string)dr["cmname"];
                    req_svc_10146["ckywlx"] = (string)dr["ywlxcode"];
                    req_svc_10146["fphm"] = (string)dr["invno"];
                    // ljdate is converted and sent as yyyy-MM-dd.
                    req_svc_10146["ckrq"] = Convert.ToDateTime(dr["ljdate"]).ToString("yyyy-MM-dd");
                    // The exchange rates go under the keys usdhl and ybhl, not the hlv_usd and
                    // hlv_yb keys that UploadHwck uses.
                    req_svc_10146["usdhl"] = (string)dr["usdHl"];
                    req_svc_10146["ybhl"] = (string)dr["ybHl"];
                    req_svc_10146["mdtxse_hw_usd"] = (string)dr["usdAmt"];
                    req_svc_10146["hbzl_dm"] = (string)dr["bicode"];
                    req_svc_10146["ywlx"] = (string)dr["ywlx"];
                    // The declaration type and table codes are the same constants UploadHwck
                    // sends.
                    req_svc_10146["sbywb_dm"] = "A0305001";
                    req_svc_10146["sbbdm"] = "mdts_mxb";
                    req_svc_10146["uniquecode__"] = GetUniqueCode(rowid_no);
                    req_svc_10146["sbid"] = sbid;
                    ja.Add(req_svc_10146);
                    rowid_no--;
                }

                // The envelope is the same as in UploadHwck: the batch under "svc_10146" and a
                // single header under "svc_10016".
                JObject job = new JObject();
                job.Add("svc_10146", ja);
                JObject req_svc_10016_main = new JObject();
                req_svc_10016_main["sbbdm"] = "mdts_mxb";
                req_svc_10016_main["id"] = hwckid;
                req_svc_10016_main["sbid"] = sbid;
                job.Add("svc_10016", new JArray() { req_svc_10016_main });

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", job.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10248";
                result = submit.Submit();

                JObject jobResult = JObject.Parse(result);
                // The first failing batch throws. Batches posted before it stay submitted.
                if (jobResult["retcode"].Value<string>() != "000") throw new Exception(jobResult["retmsg"].Value<string>());
            }
        }
    }
}
