/*
 * Wraps a refund-declaration web portal in methods that return DataTables or nothing. Each call
 * reuses the shared submit object: it clears the parameters, sets POST, UTF-8 and a URL under
 * Address, posts one JSON body, parses the reply and throws the portal's retmsg whenever retcode
 * is not "000". Listing methods page through results 20 rows at a time and copy each reply row
 * field by field into table columns. Lookups such as GetSbid and GetSbywb_dm download the whole
 * list again and filter it in memory with DataTable.Select, so every lookup costs a full paged
 * download. EnterpriseType picks the default business codes and batch rules, and because submit is
 * rewritten on every request, concurrent calls on one instance would interleave their parameters.
 */
using System;
using System.Data;
using Belsadex.Common;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
	/// <summary>
	/// 退税申报（网站接口版）。
	/// </summary>
	public partial class WebTssb
	{
		/// <summary>
		/// Every page is requested, with a page size of 20, until the page count returned by the
		/// portal is reached, so all batches are listed.
		/// </summary>
		private DataTable GetSbList_WM()
        {
            JObject args;
            JObject jsonObject;
            JObject jsonObject2;
            string js_body = "";

            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(string));
            dt.Columns.Add("sbywb_dm", typeof(string));
            dt.Columns.Add("sbywb_mc", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("cjrq", typeof(string));
            dt.Columns.Add("fkrq", typeof(string));
            dt.Columns.Add("fkxx", typeof(string));
            dt.AcceptChanges();

            // Both counters start at 1 so the do-while always sends at least one request; the
            // first reply then replaces totalpage with the portal's figure.
            int page = 1;
            int totalpage = 1;
            do
            {
                args = new JObject();
                args["pageno__"] = page.ToString();
                args["pagesize__"] = "20";
                args["sortname__"] = "";
                args["sortorder__"] = "asc";

                jsonObject2 = new JObject();
                // The body is an object whose svc_10002 key holds a one-element array of paging
                // arguments, and the reply is read back under data.svc_10002[0].
                jsonObject2.Add("svc_10002", new JArray(args));
                // Parameters must be cleared first because submit is shared; otherwise values left
                // by the previous request would be posted along with this one.
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jsonObject2.ToString()));
                submit.Method = "POST";
                submit.Encoding = System.Text.Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10006";
                js_body = submit.Submit();

                jsonObject = JObject.Parse(js_body);
                // Any retcode other than "000" aborts the whole listing, so rows from pages
                // already read are discarded along with the table.
                if (jsonObject["retcode"].Value<string>() != "000")
                {
                    throw new Exception(jsonObject["retmsg"].Value<string>());
                }

                // The figure is re-read on every page and compared with page after the increment,
                // e.g. a total of 3 requests pages 1, 2 and 3 and then stops.
                totalpage = jsonObject["data"]["svc_10002"][0]["total"].Value<int>();
                JArray vBase = (JArray)jsonObject["data"]["svc_10002"][0]["rows"];
                for (int i = 0; i < vBase.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["id"] = vBase[i]["sblr_sb_sbxx_hz_id"].Value<string>();
                    dr["sbywb_dm"] = vBase[i]["sblr_sb_sbxx_hz_sbywb_dm"].Value<string>();
                    // The name column is derived locally from the code through GetSbywb_mc, not
                    // taken from the reply.
                    dr["sbywb_mc"] = GetSbywb_mc(vBase[i]["sblr_sb_sbxx_hz_sbywb_dm"].Value<string>());
                    dr["sb_ym"] = vBase[i]["sblr_sb_sbxx_hz_sssq"].Value<string>();
                    dr["sb_pc"] = vBase[i]["sblr_sb_sbxx_hz_sbpc"].Value<string>();
                    dr["cjrq"] = vBase[i]["sblr_sb_sbxx_hz_cjrq"].Value<string>();
                    dr["fkrq"] = vBase[i]["sblr_sb_sbxx_hz_fkrq"].Value<string>();
                    dr["fkxx"] = vBase[i]["sblr_sb_sbxx_hz_fkxx"].Value<string>();
                    dt.Rows.Add(dr);
                }

                page = page + 1;
            } while (page <= totalpage);
            return dt;
        }

        /// <summary>
        /// Builds the same eight string columns from the same fn=10006 endpoint with the same
        /// paging as GetSbList_WM; GetSbList picks between the two by EnterpriseType.
        /// </summary>
        private DataTable GetSbList_SC()
        {
            JObject args;
            JObject jsonObject;
            JObject jsonObject2;
            string js_body = "";

            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(string));
            dt.Columns.Add("sbywb_dm", typeof(string));
            dt.Columns.Add("sbywb_mc", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("cjrq", typeof(string));
            dt.Columns.Add("fkrq", typeof(string));
            dt.Columns.Add("fkxx", typeof(string));
            dt.AcceptChanges();

            int page = 1;
            int totalpage = 1;
            do
            {
                args = new JObject();
                args["pageno__"] = page.ToString();
                args["pagesize__"] = "20";
                args["sortname__"] = "";
                args["sortorder__"] = "asc";

                jsonObject2 = new JObject();
                jsonObject2.Add("svc_10002", new JArray(args));
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jsonObject2.ToString()));
                submit.Method = "POST";
                submit.Encoding = System.Text.Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10006";
                js_body = submit.Submit();

                jsonObject = JObject.Parse(js_body);
                if (jsonObject["retcode"].Value<string>() != "000")
                {
                    throw new Exception(jsonObject["retmsg"].Value<string>());
                }

                totalpage = jsonObject["data"]["svc_10002"][0]["total"].Value<int>();
                JArray vBase = (JArray)jsonObject["data"]["svc_10002"][0]["rows"];
                for (int i = 0; i < vBase.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["id"] = vBase[i]["sblr_sb_sbxx_hz_id"].Value<string>();
                    dr["sbywb_dm"] = vBase[i]["sblr_sb_sbxx_hz_sbywb_dm"].Value<string>();
                    dr["sbywb_mc"] = GetSbywb_mc(vBase[i]["sblr_sb_sbxx_hz_sbywb_dm"].Value<string>());
                    dr["sb_ym"] = vBase[i]["sblr_sb_sbxx_hz_sssq"].Value<string>();
                    dr["sb_pc"] = vBase[i]["sblr_sb_sbxx_hz_sbpc"].Value<string>();
                    dr["cjrq"] = vBase[i]["sblr_sb_sbxx_hz_cjrq"].Value<string>();
                    dr["fkrq"] = vBase[i]["sblr_sb_sbxx_hz_fkrq"].Value<string>();
                    dr["fkxx"] = vBase[i]["sblr_sb_sbxx_hz_fkxx"].Value<string>();
                    dt.Rows.Add(dr);
                }

                page = page + 1;
            } while (page <= totalpage);
            return dt;
        }

		/// <summary>
		/// 获取经营单位申报汇总记录。
		/// </summary>
		/// <returns>申报记录列表。</returns>
        /// <exception cref="System.Exception"></exception>
		public DataTable GetSbList()
		{
            // The login check runs before either branch, so both listing variants can assume an
            // established session.
            CheckLogin(EnterpriseType);
            if (EnterpriseType == EnterpriseType.Wlqy)
            {
                return GetSbList_WM();
            }
            else
            {
                return GetSbList_SC();
            }
		}

		/// <summary>
		/// Only the exact empty string maps to 0.00m; any other text goes to Convert.ToDecimal and
		/// is parsed with the current culture, throwing FormatException if it is not numeric.
		/// </summary>
		private decimal ConvertDecimal(string value)
		{
			if (value == "")
				return 0.00m;
			else
				return Convert.ToDecimal(value); 
		}

        /// <summary>
        /// 规范化申报批次。
        /// </summary>
        private string ConvertSbPc(string sb_pc)
        {
            // Normalizes the batch to a plain integer string so list lookups match the portal's
            // form, e.g. "03" becomes "3"; non-numeric input makes int.Parse throw
            // FormatException.
            return int.Parse(sb_pc).ToString().Trim();
        }            

        /// <summary>
        /// 创建单笔申报。
        /// </summary>
        /// <exception cref="Exception"></exception>
        public void CreateSb(string sbywb_dm, string sb_ym, string sb_pc)
        {
            // This override runs before validation, so for this enterprise type and code an empty
            // batch is accepted because it has already become "1".
            if ((EnterpriseType == EnterpriseType.Ztqy) && (sbywb_dm == "A0305001"))
            {
                sb_pc = "1";
            }
            if (sb_ym == "")
                throw new Exception("未指定申报年月！");
            if (sb_pc == "")
                throw new Exception("未指定申报批次！");
            if (sb_ym.Length != 6)
                throw new Exception("申报年月不符合规范！");
            // The month is taken from characters 5–6 of a yyyyMM value, e.g. "202413" gives 13 and
            // is rejected; a non-numeric month makes int.Parse throw.
            if (int.Parse(sb_ym.Substring(4, 2)) > 12)
                throw new Exception("申报年月的月份不能大于12！");

            JObject args;
            JObject jsonObject;
            string js_body = "";

            args = new JObject();
            // The code is posted exactly as the caller passed it, which may be empty; the default
            // chosen just below only decides which batch rule applies.
            args["sbywb_dm"] = sbywb_dm;
            args["sssq"] = sb_ym;
            if (sbywb_dm  == "") //如果不指定海关业务代码，则要求按网站默认的
            {
                if (EnterpriseType == EnterpriseType.Wlqy)
                    sbywb_dm = "A0301001";//外贸一般
                else
                    sbywb_dm = "A0305001";//工贸一般.
            }
            // Batch handling follows the same rule as GetSbid, so a record created here can be
            // found there with the same arguments.
            if ((EnterpriseType == EnterpriseType.Ztqy) && (sbywb_dm == "A0305001"))
            {
                args["sbpc"] = "1";//批次转换为1
            }
            else
            {
                args["sbpc"] = ConvertSbPc(sb_pc);
            }

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", args.ToString()));
            submit.Method = "POST";
            submit.Encoding = System.Text.Encoding.UTF8;
            // This endpoint takes the argument object directly as the body, without the svc_xxxxx
            // array wrapper the fnService calls use.
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=207";
            js_body = submit.Submit();

            jsonObject = JObject.Parse(js_body);
            if (jsonObject["retcode"].Value<string>() != "000")
            {
                throw new Exception(jsonObject["retmsg"].Value<string>());
            }            
        }

        /// <summary>
        /// 删除申报记录。
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        public void DeleteSb(string sbid)
        {
            // Deletes by portal record id, the id column returned by GetSbList and GetSbid;
            // nothing is returned, and failure surfaces only as the thrown retmsg.
            CheckLogin(EnterpriseType);
            
            JObject args;
            JObject jsonObject;
            JObject jsonObject2;
            string js_body = "";

            args = new JObject();
            args["id"] = sbid;

            jsonObject2 = new JObject();
            // The single id object is wrapped in a one-element array under svc_10001, the same
            // envelope shape as the listing requests.
            jsonObject2.Add("svc_10001", new JArray(args));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jsonObject2.ToString()));
            submit.Method = "POST";
            submit.Encoding = System.Text.Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10588";
            js_body = submit.Submit();

            jsonObject = JObject.Parse(js_body);
            if (jsonObject["retcode"].Value<string>() != "000")
            {
                throw new Exception(jsonObject["retmsg"].Value<string>());
            }
        }

		/// <summary>
		/// 获取申报ID。
		/// </summary>
		/// <param name="sbywb_dm">海关业务代码。如果不指定海关业务代码，则要求按网站默认的。</param>
		/// <param name="sb_ym">申报月份。</param>
		/// <param name="sb_pc">申报批次。</param>
        /// <exception cref="System.Exception"></exception>
		/// <returns>申报ID。</returns>
		public string GetSbid(string sbywb_dm, string sb_ym, string sb_pc)
		{
			// Downloads the complete list on every call; callers looping over many batches repeat
			// the full paged download each time.
			DataTable dt = GetSbList();

            if (sbywb_dm == "")
            {
                if (EnterpriseType == EnterpriseType.Wlqy)
                    sbywb_dm = "A0301001";//外贸一般
                else
                    sbywb_dm = "A0305001";//工贸一般.
            }
            // Applies the same default code and forced batch "1" as CreateSb, so the three
            // arguments resolve to the key under which CreateSb stored the record.
            if ((EnterpriseType == EnterpriseType.Ztqy) && (sbywb_dm == "A0305001"))
            {
                sb_pc = "1";
            }
			DataRow[] foundRows;
 			// The batch is normalized before matching, e.g. "02" matches a listed sb_pc of "2"; an
 			// empty batch outside the forced case reaches ConvertSbPc and throws.
 			foundRows = dt.Select("sbywb_dm='" + sbywb_dm + "' and sb_ym='" + sb_ym + "' and sb_pc='" + ConvertSbPc(sb_pc) + "'");
            
            // An empty string, not an exception, signals that no record matched; with several
            // matches the first row in list order wins.
            if (foundRows.Length == 0)
                return ""; 
            else
                return (string)foundRows[0]["id"];
		}

		/// <summary>
		/// Issues a single unpaged request for the parts of one record and returns the id of the
		/// first whose code equals sbbdm, or an empty string if none does.
		/// </summary>
		public string GetSbbid(string sbid, string sbbdm)
		{
            JObject args;
            JObject jsonObject;
            JObject jsonObject2;
            string js_body = "";

            args = new JObject();
            args["sortname__"] = "";
            args["sortorder__"] = "asc";
            args["sbid"] = sbid;

            jsonObject2 = new JObject();
            jsonObject2.Add("svc_10010", new JArray(args));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jsonObject2.ToString()));
            submit.Method = "POST";
            submit.Encoding = System.Text.Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10021";
            js_body = submit.Submit();

            jsonObject = JObject.Parse(js_body);
            if (jsonObject["retcode"].Value<string>() != "000")
            {
                throw new Exception(jsonObject["retmsg"].Value<string>());
            }

            JArray vBase = (JArray)jsonObject["data"]["svc_10010"][0]["rows"];
            // The comparison is ordinal and case-sensitive string equality, so sbbdm must match
            // the portal's code exactly.
            for (int i = 0; i < vBase.Count; i++)
            {
                if (vBase[i]["sb_sbxx_sbb_sbbdm"].Value<string>() == sbbdm)
                {
                    return vBase[i]["sb_sbxx_sbb_id"].Value<string>();
                }
            }
            return "";
		}

        /// <summary>
        /// 获取海关业务代码。
        /// </summary>
        /// <param name="sbid">申报ID。</param>
        /// <returns>海关业务代码。如A0301001。</returns>
        /// <exception cref="Exception"></exception>
        public string GetSbywb_dm(string sbid)
        {
            // Looks up the business code for a record id by filtering the full list; an unknown id
            // yields an empty string rather than an error.
            DataTable dt = GetSbList();

            DataRow[] foundRows;
            foundRows = dt.Select("id='" + sbid+"'");
            
            if (foundRows.Length == 0)
                return "";
            else
                return (string)foundRows[0]["sbywb_dm"];
        }

        /// <summary>
        /// 获取申报日期。
        /// </summary>
        /// <param name="sb_ym">格式：yyyyMM。</param>
        /// <exception cref="System.Exception"></exception>
        /// <returns>申报日期。</returns>
        public DateTime GetZssbDate(string sb_ym, string sb_pc)
        {
            // The list supplies sb_ym, sb_pc and sbrq columns as strings; the cast on sbrq below
            // requires that column to hold a string.
            DataTable dt = GetZssbSbList();
            DataRow[] foundRows;
            // An empty batch is treated as batch 1; otherwise the batch is normalized, e.g. "005"
            // is matched as "5".
            if (sb_pc == "")
                foundRows = dt.Select("sb_ym='" + sb_ym + "' and sb_pc='1'");
            else
                foundRows = dt.Select("sb_ym='" + sb_ym + "' and sb_pc='" + ConvertSbPc(sb_pc).ToString() + "'"); ;

            if (foundRows.Length == 0)
                throw new Exception("未指到该笔退税申报数据！");

            // The date text is parsed with the current culture, and only the first matching row is
            // used.
            return Convert.ToDateTime((string)foundRows[0]["sbrq"]);
        }
        
        /// <summary>
        /// 获取退税申报表。
        /// </summary>
        /// <param name="sb_ym">格式：yyyyMM。</param>
        /// <exception cref="System.Exception"></exception>
		public DataTable GetTssb(string sb_ym, string sb_pc)
		{
            // The login check always uses Wlqy here, whatever the instance's EnterpriseType.
            CheckLogin(EnterpriseType.Wlqy);		
			DataTable dt = new DataTable();
			dt.Columns.Add("cpcode", typeof(string)); dt.Columns["cpcode"].DefaultValue = "";
			dt.Columns.Add("sb_no", typeof(string)); dt.Columns["sb_no"].DefaultValue = "";
			dt.Columns.Add("ldlp_no", typeof(string)); dt.Columns["ldlp_no"].DefaultValue = "";
			dt.Columns.Add("sb_ym", typeof(string)); dt.Columns["sb_ym"].DefaultValue = "";
			dt.Columns.Add("sb_pc", typeof(string)); dt.Columns["sb_pc"].DefaultValue = "";
			dt.Columns.Add("inv_no", typeof(string)); dt.Columns["inv_no"].DefaultValue = "";
			dt.Columns.Add("bgd_no", typeof(string)); dt.Columns["bgd_no"].DefaultValue = "";
			// Date defaults are taken once when the table is built, so every row that lacks a
			// value gets the date of that moment.
			dt.Columns.Add("lj_date", typeof(DateTime)); dt.Columns["lj_date"].DefaultValue = DateTime.Now.Date;
			dt.Columns.Add("usd_amt", typeof(decimal)); dt.Columns["usd_amt"].DefaultValue = 0;
			dt.Columns.Add("cmcode", typeof(string)); dt.Columns["cmcode"].DefaultValue = "";
			dt.Columns.Add("cmname", typeof(string)); dt.Columns["cmname"].DefaultValue = "";
			dt.Columns.Add("hgcmname", typeof(string)); dt.Columns["hgcmname"].DefaultValue = "";
			dt.Columns.Add("cmunit", typeof(string)); dt.Columns["cmunit"].DefaultValue = "";
			dt.Columns.Add("qnt", typeof(decimal)); dt.Columns["qnt"].DefaultValue = 0;
			dt.Columns.Add("dlzm_no", typeof(string)); dt.Columns["dlzm_no"].DefaultValue = "";
			dt.Columns.Add("note", typeof(string)); dt.Columns["note"].DefaultValue = "";
			dt.Columns.Add("sbcmcode", typeof(string)); dt.Columns["sbcmcode"].DefaultValue = "";
			dt.Columns.Add("sbcmname", typeof(string)); dt.Columns["sbcmname"].DefaultValue = "";
			dt.Columns.Add("ywlxcode", typeof(string)); dt.Columns["ywlxcode"].DefaultValue = "";
			dt.Columns.Add("ywlx", typeof(string)); dt.Columns["ywlx"].DefaultValue = "";
			dt.Columns.Add("sbrq", typeof(DateTime)); dt.Columns["sbrq"].DefaultValue = DateTime.Now.Date;
			dt.TableName = "tssb";
            dt.AcceptChanges();

            /**************** 申报表数据 *****************/
            string sbid = "";
            DateTime sb_date;
            DataTable dtSbList = GetZssbSbList();
            
            DataRow[] foundRows;
            // With no batch the lookup uses code A0305001 and batch 1; with a batch it uses
            // A0301001 and the normalized batch, e.g. "2" looks for A0301001 batch "2".
            if (sb_pc == "")
                foundRows = dtSbList.Select("sbywb_dm='A0305001' and sb_ym='" + sb_ym + "' and sb_pc='1'");
            else
                foundRows = dtSbList.Select("sbywb_dm='A0301001' and sb_ym='" + sb_ym + "' and sb_pc='" + ConvertSbPc(sb_pc) + "'");

            // When the list has the record, its sbrq becomes the declaration date stamped on every
            // detail row.
            if (foundRows.Length>0)
            {
                sbid = (string)foundRows[0]["id"];
                sb_date = Convert.ToDateTime((string)foundRows[0]["sbrq"]);
            }
            else
            {
                // Otherwise the id comes from GetZssbSbid with the default code and today's date
                // is used instead; only an empty id from that call is an error.
                sbid = GetZssbSbid("", sb_ym, sb_pc);
                sb_date = DateTime.Now.Date;             
                if (sbid == "") throw new Exception("未指到该批次的申报数据！");
            }

            /***************** 审批要素数据 *****************/
            JObject args;
            JObject jsonObject;
            JObject jsonObject2;
            string js_body = "";

            // Detail rows are paged exactly like the list, 20 per request, until the page number
            // passes the reply's total.
            int page = 1;
            int totalpage = 1;
            do
            {
                args = new JObject();
                args["stat__"] = "Y";
                args["pageno__"] = page.ToString(); //从第一页开始；
                args["pagesize__"] = "20";
                args["sortname__"] = "";
                args["sortorder__"] = "asc";
                args["package_value"] = "";
                args["input_value"] = "";
                // The record id found above scopes the request to that declaration; the other keys
                // are sent as fixed values.
                args["sbid"] = sbid;

                jsonObject2 = new JObject();
                jsonObject2.Add("svc_10021", new JArray(args));
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jsonObject2.ToString()));
                submit.Method = "POST";
                submit.Encoding = System.Text.Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10031";
                js_body = submit.Submit();

                jsonObject = JObject.Parse(js_body);
                if (jsonObject["retcode"].Value<string>() != "000")
                {
                    throw new Exception(jsonObject["retmsg"].Value<string>());
                }
                totalpage = jsonObject["data"]["svc_10021"][0]["total"].Value<int>();
                JArray vBase = (JArray)jsonObject["data"]["svc_10021"][0]["rows"];
                for (int i = 0; i < vBase.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["cpcode"] = Cpcode;
                    dr["sb_ym"] = sb_ym;
                    // The batch is stored zero-padded to three digits, e.g. "" becomes "001" and
                    // "12" becomes "012".
                    dr["sb_pc"] = (sb_pc == "" ? 1 : int.Parse(sb_pc)).ToString("000");
                    // The sequence number is parsed and padded to eight digits, e.g. "15" becomes
                    // "00000015"; a non-numeric value throws.
                    dr["sb_no"] = int.Parse(vBase[i]["sb_mts_ckmx_xh"].Value<string>()).ToString("00000000");
                    dr["ldlp_no"] = vBase[i]["sb_mts_ckmx_glh"].Value<string>();
                    dr["inv_no"] = vBase[i]["sb_mts_ckmx_fphm"].Value<string>();
                    dr["bgd_no"] = vBase[i]["sb_mts_ckmx_hgbgdh"].Value<string>();
                    // Date and amount fields are converted with the current culture, so reply text
                    // the culture cannot parse throws and aborts the whole table.
                    dr["lj_date"] = Convert.ToDateTime(vBase[i]["sb_mts_ckmx_ckrq"].Value<string>());
                    dr["usd_amt"] = Convert.ToDecimal(vBase[i]["sb_mts_ckmx_tmsxse_usd"].Value<string>());
                    dr["cmcode"] = vBase[i]["sb_mts_ckmx_spdm"].Value<string>();
                    dr["cmname"] = vBase[i]["sb_mts_ckmx_spmc"].Value<string>();
                    // hgcmname is filled from the same reply field as cmname, so the two columns
                    // always hold equal values.
                    dr["hgcmname"] = vBase[i]["sb_mts_ckmx_spmc"].Value<string>();
                    dr["cmunit"] = vBase[i]["sb_mts_ckmx_jldw"].Value<string>();
                    dr["qnt"] = Convert.ToDecimal(vBase[i]["sb_mts_ckmx_sl"].Value<string>());
                    dr["dlzm_no"] = vBase[i]["sb_mts_ckmx_dlckhwzm"].Value<string>();
                    dr["note"] = vBase[i]["sb_mts_ckmx_bz"].Value<string>();
                    dr["sbcmcode"] = vBase[i]["sb_mts_ckmx_spdm_sb"].Value<string>();
                    dr["sbcmname"] = vBase[i]["sb_mts_ckmx_spmc_sb"].Value<string>();
                    dr["ywlxcode"] = vBase[i]["sb_mts_ckmx_ckywlx"].Value<string>();
                    dr["ywlx"] = vBase[i]["sb_mts_ckmx_ywlxmc"].Value<string>();
                    // Every row gets the single date chosen before the loop, not a per-row value
                    // from the reply.
                    dr["sbrq"] = sb_date;
                    dt.Rows.Add(dr);
                }

                page = page + 1;
            } while (page <= totalpage);
			return dt;
		}

        /// <summary>
        /// 生成Unique字符串。
        /// </summary>
        private string GetUniqueCode(int index)
        {
            // The JScript engine evaluates new Date().valueOf(), which yields milliseconds since
            // the Unix epoch as text.
            string jsFormula = "new Date().valueOf()";
            Microsoft.JScript.Vsa.VsaEngine ve = Microsoft.JScript.Vsa.VsaEngine.CreateEngine();
            string j = Convert.ToString(Microsoft.JScript.Eval.JScriptEvaluate(jsFormula, ve));
            // The result is the millisecond count, a dot, then the absolute index, e.g. index -7
            // gives "<millis>.7"; int.MinValue makes Math.Abs throw OverflowException, and two
            // calls in the same millisecond with equal absolute index return the same string.
            return j + "." + Math.Abs(index).ToString().Trim();
        }
	}
}
