/*
 * Sends and fetches export tax rebate declaration data through a signed JSON service, using the
 * shared submit object for every request. UploadTshzb takes the first row of a summary table, maps
 * its columns onto a JSON record under svc_10033, pairs it with a link record under svc_10016, and
 * posts both in one request. GetHwck finds the declaration id for a month, pages through svc_10147
 * results and fills a table built by CreateHwckTable. Each request clears and reconfigures submit
 * before sending, and a retcode other than "000" is raised as an exception carrying retmsg.
 */
using System;
using Belsadex.Service;
using System.Web;
using System.Text;
using Belsadex.Common;
using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        #region 退税计算需要的数据提交

        /// <summary>
        /// sbid is the declaration both posted records point to, hzsbbid becomes the id of the
        /// svc_10016 record, and only data.Rows[0] is read.
        /// </summary>
        public void UploadTshzb(string sbid,string hzsbbid, DataTable data)
        {
            // The login check runs before the empty-data check, so a call without the right login
            // fails even when there is nothing to upload.
            CheckLogin(QylxEnum.自理出口);
            
            string responseString = "";
            JArray jz;
            // A null or row-less table returns silently and sends no request.
            if (data == null || data.Rows.Count == 0) return;
            DataRow _hzsbb = data.Rows[0];
            jz = new JArray();

            //申报属性
            JObject _shuoxing = new JObject();
            // The summary record goes out with an empty id; the existing record id travels
            // separately as hzsbbid in the second record.
            _shuoxing["id"] = "";

            //出口退税申报_汇总表
            _shuoxing["zzstsfw"] = (string)_hzsbb["zzstsfw"];
            _shuoxing["zzstshw"] = (string)_hzsbb["zzstshw"];
            _shuoxing["zzssefw"] = (string)_hzsbb["zzsSeFw"];
            _shuoxing["zzssehw"] = (string)_hzsbb["zzsSeHw"];
            _shuoxing["amtfw"] = (string)_hzsbb["amtFw"];
            _shuoxing["amthw"] = (string)_hzsbb["amtHw"];
            _shuoxing["dqckts"] = (string)_hzsbb["ckjlNum"];
            _shuoxing["dqckfs"] = (string)_hzsbb["cksqbNum"];
            _shuoxing["tmsxse_usd"] = (string)_hzsbb["ckAmt"];
            _shuoxing["ckbgds"] = (string)_hzsbb["bgdNum"];
            _shuoxing["ckbgds_dl"] = (string)_hzsbb["dlzmNum"];
            _shuoxing["shhxds"] = (string)_hzsbb["hxdNum"];
            _shuoxing["je_sk_usd"] = (string)_hzsbb["shAmt"];
            _shuoxing["yqzmfs"] = (string)_hzsbb["yqNum"];
            _shuoxing["qtpzfs"] = (string)_hzsbb["qtckNum"];
            _shuoxing["jhmxfs"] = (string)_hzsbb["jhsqbNum"];
            _shuoxing["jhmxts"] = (string)_hzsbb["jhjlNum"];
            _shuoxing["zzsfps"] = (string)_hzsbb["zyfpNum"];
            _shuoxing["xfssps"] = (string)_hzsbb["zyspNum"];
            _shuoxing["zzsjks"] = (string)_hzsbb["zzjkNum"];
            _shuoxing["xfsjks"] = (string)_hzsbb["xfjkNum"];
            _shuoxing["fpsbfs"] = (string)_hzsbb["fpdNum"];
            _shuoxing["je_jh"] = (string)_hzsbb["amt"];
            _shuoxing["se_jh"] = (string)_hzsbb["se"];
            _shuoxing["se_jh_zzs"] = (string)_hzsbb["zzsSe"];
            _shuoxing["se_jh_xfs"] = (string)_hzsbb["xfsse"];
            _shuoxing["dqytse"] = (string)_hzsbb["tsAmt"];
            _shuoxing["tse_zzs"] = (string)_hzsbb["zzstsamt"];
            _shuoxing["tse_xfs"] = (string)_hzsbb["xfstsamt"];
            _shuoxing["ssts_by"] = (string)_hzsbb["byssAmt"];
            _shuoxing["ssts_lj"] = (string)_hzsbb["bnssAmt"];
            _shuoxing["ssts_zzs_by"] = (string)_hzsbb["byzzAmt"];
            _shuoxing["ssts_zzs_lj"] = (string)_hzsbb["bnzzAmt"];
            _shuoxing["ssts_xfs_by"] = (string)_hzsbb["byxfAmt"];
            _shuoxing["ssts_xfs_lj"] = (string)_hzsbb["bnxfAmt"];
            _shuoxing["dlckfs"] = (string)_hzsbb["dlckNum"];
            _shuoxing["dlckts"] = (string)_hzsbb["dlckRec"];
            _shuoxing["dljkfs"] = (string)_hzsbb["dljkNum"];
            _shuoxing["dljkts"] = (string)_hzsbb["dljkRec"];
            _shuoxing["lljgmsfs"] = (string)_hzsbb["lljgNum"];
            _shuoxing["lljgmsts"] = (string)_hzsbb["lljgRec"];
            _shuoxing["lljghxfs"] = (string)_hzsbb["lljghxNum"];
            _shuoxing["lljghxts"] = (string)_hzsbb["lljghxRec"];
            _shuoxing["ckznxfs"] = (string)_hzsbb["znxNum"];
            _shuoxing["ckznxts"] = (string)_hzsbb["znxRec"];
            _shuoxing["tyybsfs"] = (string)_hzsbb["tgbsNum"];
            _shuoxing["tyybsts"] = (string)_hzsbb["tgbsRec"];
            _shuoxing["bbbgdfs"] = (string)_hzsbb["bbgdNum"];
            _shuoxing["bbbgdts"] = (string)_hzsbb["bbgdRec"];
            _shuoxing["bbhxdfs"] = (string)_hzsbb["bhxdNum"];
            _shuoxing["bbhxdts"] = (string)_hzsbb["bhxdRec"];
            _shuoxing["bbdlckfs"] = (string)_hzsbb["bdlzmNum"];
            _shuoxing["bbdlckts"] = (string)_hzsbb["bdlzmRec"];
            _shuoxing["ckhjzmfs"] = (string)_hzsbb["hjcpNum"];
            _shuoxing["ckhjzmts"] = (string)_hzsbb["hjcpRec"];

            // Fixed codes for the summary form and declaration type; the second record repeats the
            // same "sbbdm" value.
            _shuoxing["sbbdm"] = "sbhz";//申报表代码
            _shuoxing["sbywb_dm"] = "A0301001";//申报类型
            // GetUniqueCode(1) is called once per upload, so each request carries its own code.
            _shuoxing["uniquecode__"] = GetUniqueCode(1);
            //转入申报纳税
            _shuoxing["sbid"] = sbid;
            jz.Add(_shuoxing);

            //申报属性
            JObject unsubmitted_jsonresult = new JObject();
            // The key names the service section, and the server reads the array stored under it.
            unsubmitted_jsonresult.Add("svc_10033", jz);

            #region 出口退税申报_汇总表出口明细表

            // jz and _shuoxing are reassigned to new objects, so the summary record already added
            // under svc_10033 is left as it is.
            jz = new JArray();
            _shuoxing = new JObject();
            _shuoxing["sbbdm"] = "sbhz";
            _shuoxing["id"] = hzsbbid;
            _shuoxing["sbid"] = sbid;

            jz.Add(_shuoxing);
            unsubmitted_jsonresult.Add("svc_10016", jz);

            // submit is shared between calls, so without this clear parameters left from an
            // earlier request would be posted as well.
            submit.Parameters.Clear();
            // The whole JSON payload is sent as one parameter with an empty name.
            submit.Parameters.Add(new Parameter("", unsubmitted_jsonresult.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // The sign is computed by MakeSign over the same "fn=10094" text as the query string;
            // changing the function number means changing both.
            submit.ActionPageString = this.Address +"core/fnService.srv?fn=10094&sign=" + MakeSign("fn=10094");//重要数据

            responseString = submit.Submit();

            // JObject.Parse throws if the response body is not JSON.
            JObject responseObject=JObject.Parse(responseString);

            if (Extensions.Value<string>(responseObject["retcode"]) != "000")
                throw new Exception(Extensions.Value<string>(responseObject["retmsg"]));

            #endregion
        }
   
        /// <summary>
        /// Builds the empty "hwck" table that GetHwck fills: text columns default to "" and numeric
        /// columns are double with default 0.
        /// </summary>
        public DataTable CreateHwckTable()
        {
            DataTable dtSrc = new DataTable();
            dtSrc.Columns.Add("cpcode", typeof(string));
            dtSrc.Columns["cpcode"].DefaultValue = "";
            dtSrc.Columns.Add("sb_ym", typeof(string));
            dtSrc.Columns["sb_ym"].DefaultValue = "";
            dtSrc.Columns.Add("sb_no", typeof(string));
            dtSrc.Columns["sb_no"].DefaultValue = "";
            dtSrc.Columns.Add("hgdjc_no", typeof(string));
            dtSrc.Columns["hgdjc_no"].DefaultValue = "";
            dtSrc.Columns.Add("bgd_no", typeof(string));
            dtSrc.Columns["bgd_no"].DefaultValue = "";
            dtSrc.Columns.Add("lj_date", typeof(DateTime));
            // DateTime.Now is evaluated once here, so every row made from this table gets the same
            // lj_date default until it is overwritten; sbrq defaults to the date part only.
            dtSrc.Columns["lj_date"].DefaultValue = DateTime.Now;
            dtSrc.Columns.Add("dlzm_no", typeof(string));
            dtSrc.Columns["dlzm_no"].DefaultValue = "";
            dtSrc.Columns.Add("cmcode", typeof(string));
            dtSrc.Columns["cmcode"].DefaultValue = "";
            dtSrc.Columns.Add("hgcmname", typeof(string));
            dtSrc.Columns["hgcmname"].DefaultValue = "";
            dtSrc.Columns.Add("qnt", typeof(double));
            dtSrc.Columns["qnt"].DefaultValue = 0;
            dtSrc.Columns.Add("bicode", typeof(string));
            dtSrc.Columns["bicode"].DefaultValue = "";
            dtSrc.Columns.Add("yb_amt", typeof(double));
            dtSrc.Columns["yb_amt"].DefaultValue = 0;
            dtSrc.Columns.Add("yb_hl", typeof(double));
            dtSrc.Columns["yb_hl"].DefaultValue = 0;
            dtSrc.Columns.Add("rmb_amt", typeof(double));
            dtSrc.Columns["rmb_amt"].DefaultValue = 0;
            dtSrc.Columns.Add("usd_hl", typeof(double));
            dtSrc.Columns["usd_hl"].DefaultValue = 0;
            dtSrc.Columns.Add("usd_amt", typeof(double));
            dtSrc.Columns["usd_amt"].DefaultValue = 0;
            dtSrc.Columns.Add("zssl", typeof(double));
            dtSrc.Columns["zssl"].DefaultValue = 0;
            dtSrc.Columns.Add("tsl", typeof(double));
            dtSrc.Columns["tsl"].DefaultValue = 0;
            dtSrc.Columns.Add("ztsce", typeof(double));
            dtSrc.Columns["ztsce"].DefaultValue = 0;
            dtSrc.Columns.Add("ts_amt", typeof(double));
            dtSrc.Columns["ts_amt"].DefaultValue = 0;
            dtSrc.Columns.Add("inv_no", typeof(string));
            dtSrc.Columns["inv_no"].DefaultValue = "";
            dtSrc.Columns.Add("zysp_no", typeof(string));
            dtSrc.Columns["zysp_no"].DefaultValue = "";
            dtSrc.Columns.Add("mdts_ym", typeof(string));
            dtSrc.Columns["mdts_ym"].DefaultValue = "";
            dtSrc.Columns.Add("note", typeof(string));
            dtSrc.Columns["note"].DefaultValue = "";
            dtSrc.Columns.Add("sbcmcode", typeof(string));
            dtSrc.Columns["sbcmcode"].DefaultValue = "";
            dtSrc.Columns.Add("ywlxcode", typeof(string));
            dtSrc.Columns["ywlxcode"].DefaultValue = "";
            dtSrc.Columns.Add("ywlx", typeof(string));
            dtSrc.Columns["ywlx"].DefaultValue = "";
            dtSrc.Columns.Add("cmname", typeof(string));
            dtSrc.Columns["cmname"].DefaultValue = "";
            dtSrc.Columns.Add("sbcmname", typeof(string));
            dtSrc.Columns["sbcmname"].DefaultValue = "";
            dtSrc.Columns.Add("cmunit", typeof(string));
            dtSrc.Columns["cmunit"].DefaultValue = "";
            dtSrc.Columns.Add("tzhjhfpl", typeof(double));
            dtSrc.Columns["tzhjhfpl"].DefaultValue = 0;
            dtSrc.Columns.Add("jljgbsjkljzcjsjg", typeof(double));
            dtSrc.Columns["jljgbsjkljzcjsjg"].DefaultValue = 0;
            dtSrc.Columns.Add("gngjmsycljg", typeof(double));
            dtSrc.Columns["gngjmsycljg"].DefaultValue = 0;
            dtSrc.Columns.Add("mdtsbdmzhdkse", typeof(double));
            dtSrc.Columns["mdtsbdmzhdkse"].DefaultValue = 0;
            dtSrc.Columns.Add("ckhth", typeof(string));
            dtSrc.Columns["ckhth"].DefaultValue = "";
            dtSrc.Columns.Add("mdtse", typeof(double));
            dtSrc.Columns["mdtse"].DefaultValue = 0;
            dtSrc.Columns.Add("sbrq", typeof(DateTime));
            dtSrc.Columns["sbrq"].DefaultValue = DateTime.Now.Date;
            dtSrc.TableName = "hwck";
            dtSrc.AcceptChanges();
            return dtSrc;
        }
        /// <summary>
        /// Returns every row of every page for the month given in sb_ym; the table is empty if the
        /// service reports no rows.
        /// </summary>
        public DataTable GetHwck(string sb_ym)
        {
            // This requires a different login type from UploadTshzb.
            CheckLogin(QylxEnum.综合市场商户);
            //1.找到sbid
            DataTable dtSrc = CreateHwckTable();
            string id = "";
            DateTime sbrq;

            DataTable dtList = GetZssbSbList();
            // Matches declaration type A0305001, the month and sb_pc '1'; single quotes are
            // doubled so the value cannot break the filter expression, e.g. ab'c becomes 'ab''c',
            // and a null month becomes an empty string.
            DataRow[] rows = dtList.Select("sbywb_dm='A0305001' and sb_ym='" + (sb_ym ?? "").Replace("'", "''") + "' and sb_pc='1'");
            if (rows.Length > 0)
            {
                // Only the first match is used; its sbrq text is parsed with Convert.ToDateTime
                // under the current culture.
                id = (string)rows[0]["id"];
                sbrq = Convert.ToDateTime((string)rows[0]["sbrq"]);
            }
            else
            {
                // Fallback lookup when the list has no match; sbrq then becomes today, and an
                // empty id ends the call with an exception before any page is requested.
                id = GetYtsSbid("", sb_ym, "");
                sbrq = DateTime.Now.Date;
                if (id == "") throw new Exception("未找到该所属期的申报数据！");
            }
            string responseString = "";
            // po is the 1-based page number, and max starts at 1 so the first page is always
            // requested.
            int po = 1;
            int max = 1;
            do 
            {
                JObject argument = new JObject();
                argument["stat__"] = "Y";
                argument["pageno__"] = po.ToString();  //取第几页数据
                // Rows per page; the page number in po counts in units of this size.
                argument["pagesize__"] = "20"; //每页条数
                argument["sortname__"] = "";  //排序字段
                argument["sortorder__"] = "asc";//排序方式
                argument["package_value"] = "";//表间关联字段
                argument["input_value"] = ""; //业务单证字段
                argument["sbid"] = id;

                JObject unsubmitted_jsonresult = new JObject();
                JArray array1 = new JArray();
                array1.Add(argument);
                unsubmitted_jsonresult.Add("svc_10147", array1);
                // Cleared on every page so each request carries only this page's argument.
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", unsubmitted_jsonresult.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // As in UploadTshzb, the sign covers the same "fn=10249" text as the query string.
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10249&sign=" + MakeSign("fn=10249");//la_hwckData提交地址
               
                responseString = submit.Submit();
                JObject responseObjects = JObject.Parse(responseString);
                if (Extensions.Value<string>(responseObjects["retcode"]) != "000")
                    throw new Exception(Extensions.Value<string>(responseObjects["retmsg"]));
                
                // max is replaced by "total" from each response, and the loop asks for pages 1 to
                // that value: with total 3 it requests pages 1, 2 and 3 and stops when po reaches
                // 4; with total 0 only page 1 is requested.
                max = Extensions.Value<int>(responseObjects["data"]["svc_10147"][0]["total"]);
                // The cast throws if "rows" is not a JSON array.
                JArray records = (JArray)responseObjects["data"]["svc_10147"][0]["rows"];

                for (int j = 0; j < records.Count; j++)
                {
                    DataRow newRow = dtSrc.NewRow();
                    // Cpcode comes from the instance, not from the response.
                    newRow["cpcode"] = Cpcode;
                    newRow["sb_ym"] = sb_ym;
                    // The sequence number is parsed as an int and zero-padded to eight digits,
                    // e.g. "15" becomes "00000015"; non-numeric text throws FormatException.
                    newRow["sb_no"] = int.Parse(Extensions.Value<string>(records[j]["sb_mdts_mxb_xh"])).ToString("00000000");
                    newRow["hgdjc_no"] =Extensions.Value<string>( records[j]["sb_mdts_mxb_jgmysch"]);
                    newRow["bgd_no"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_hgbgdh"]);
                    newRow["dlzm_no"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_dlckhwzm"]);
                    newRow["inv_no"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_fphm"]);
                    // The export date text is parsed with the current culture.
                    newRow["lj_date"] = Convert.ToDateTime( Extensions.Value<string>(records[j]["sb_mdts_mxb_ckrq"]));
                    newRow["cmcode"] =Extensions.Value<string>( records[j]["sb_mdts_mxb_spdm"]);
                    newRow["cmname"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_spmc"]);
                    // cmname and hgcmname both take the same product name field.
                    newRow["hgcmname"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_spmc"]);
                    newRow["cmunit"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_jldw"]);
                    // Convert.ToDecimal results are stored in double columns and DataRow converts
                    // them; an empty string throws FormatException, while a null string gives 0.
                    newRow["qnt"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_sl"]));
                    newRow["note"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_bz"]);
                    newRow["sbcmcode"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_sb_spdm"]);
                    newRow["sbcmname"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_sb_spmc"]);
                    newRow["bicode"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_hbzl_dm"]);
                    newRow["yb_amt"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_mdtxse_hw_yb"]));
                    newRow["yb_hl"] =Convert.ToDecimal(Extensions.Value<string>( records[j]["sb_mdts_mxb_hlv_yb"]));
                    newRow["rmb_amt"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_mdtxse_hw"]));
                    newRow["usd_amt"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_mdtxse_hw_usd"]));
                    newRow["usd_hl"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_hlv_usd"]));
                    newRow["zssl"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_zslv"]));
                    newRow["tsl"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_tslv"]));
                    newRow["ztsce"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_ztsce_hw"]));
                    newRow["ts_amt"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_mdtse_hw"]));
                    // When the processing trade manual number is empty, the three processing
                    // fields are set to 0 without reading their response values.
                    if (Extensions.Value<string>(records[j]["sb_mdts_mxb_jgmysch"]) == "")
                    {
                        newRow["tzhjhfpl"] = 0;
                        newRow["jljgbsjkljzcjsjg"] = 0;
                        newRow["gngjmsycljg"] = 0;
                    }
                    else
                    {
                        newRow["tzhjhfpl"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_fplv_jh"]));
                        newRow["jljgbsjkljzcjsjg"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_je_bslj"]));
                        // An empty value is mapped to 0 here because Convert.ToDecimal("") would
                        // throw.
                        if(Extensions.Value<string>(records[j]["sb_mdts_mxb_je_msycl"])=="")
                            newRow["gngjmsycljg"] = 0;
                        else
                             newRow["gngjmsycljg"] = Convert.ToDecimal(Extensions.Value<string>(records[j]["sb_mdts_mxb_je_msycl"]));
                    }
                    // Copies values already set on this row, so these two columns always equal
                    // ztsce and ts_amt.
                    newRow["mdtsbdmzhdkse"] = newRow["ztsce"];
                    newRow["mdtse"] = newRow["ts_amt"];
                    newRow["ckhth"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_jckhth"]);
                    newRow["ywlxcode"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_ckywlx"]);
                    newRow["ywlx"] = Extensions.Value<string>(records[j]["sb_mdts_mxb_ywlxmc"]);

                    // Every row gets the same declaration date found before the loop.
                    newRow["sbrq"] = sbrq;
                    dtSrc.Rows.Add(newRow);
                }

                // The page counter moves on after each page and is compared with the latest total.
                po++;
            } while (po <= max);


            return dtSrc;
        }

        #endregion
    }
}
