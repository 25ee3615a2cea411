/*
 * Pulls three kinds of detail records from a remote service and returns each as a DataTable. Each
 * public method first calls CheckLogin, then requests one page at a time. For each page it builds
 * a JSON query, POSTs it through the shared submit object to a signed fnService URL, and throws if
 * the reply's retcode is not "000". Every returned row is mapped into a table made by the matching
 * Create…Table helper. Because submit's parameters are cleared and rewritten for every page, calls
 * share that object's state. GetUniqueCode builds a text code from the current time plus an index.
 */
using System;
using Belsadex.Service;
using System.Data;
using System.Text;
using Microsoft.JScript.Vsa;

using Belsadex.Common;

using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
	/// <summary>
	/// Description of 金三报文.
	/// </summary>
	public partial class WebTssb
	{
		/// <summary>
		/// sb_ym is sent as both the start and the end of the query period. sb_pc is sent unchanged
		/// but stored zero-padded, so it must parse as an int or a FormatException is thrown.
		/// </summary>
		public DataTable GetYtsTssb(string sb_ym, string sb_pc)
		{
			this.CheckLogin(QylxEnum.JMQY);
			var tbTssb = this.CreateTssbTable();
			var ret = "";
			var page = 1;
			// total starts at 1 so the do-while always sends the first request. After that, the
			// server's value replaces it: with total 3, pages 1, 2 and 3 are fetched, then page
			// becomes 4 and the loop ends.
			var total = 1;
			do
			{
				var info = new JObject();
				info["stat__"] = "Y";
				info["pageno__"] = page.ToString();
				info["pagesize__"] = "20";
				info["sortname__"] = "";
				info["sortorder__"] = "asc";
				info["IsHis"] = "Y";
				// The package_value and the empty query fields are passed to the service exactly
				// as written.
				info["package_value"] = "sb_mts_ckmx;glh;C;like;0;{}";
				info["input_value"] = "";
				info["query_sbpc"] = sb_pc;
				info["query_sssqStart"] = sb_ym; 
				info["query_sssqEnd"] = sb_ym;
				info["select_value"] = "";
				info["query_rqStart"] = "";
				info["query_rqEnd"] = "";

				var body = new JObject();
				// The query object is wrapped in a one-element array under the service key, and
				// the reply is read back from that same key at index 0.
				body.Add("svc_10292", new JArray() { info });

				// submit is shared, so its parameters are cleared first; otherwise the previous
				// page's body would be sent again. The whole JSON body goes in one unnamed
				// parameter.
				submit.Parameters.Clear();
				submit.Parameters.Add(new Parameter("", body.ToString()));
				submit.Method = "POST";
				submit.Encoding = Encoding.UTF8;
				// The sign is computed over the same "fn=10514" text as the query string, so
				// changing the function number means changing both.
				submit.ActionPageString = Address + "core/fnService.srv?fn=10514&sign=" + this.MakeSign("fn=10514");
				ret = submit.Submit();

				var post = JObject.Parse(ret);
				// Any retcode other than "000" raises an exception carrying retmsg, and rows
				// collected from earlier pages are lost with it.
				if (post["retcode"].Value<string>() != "000") throw new Exception(post["retmsg"].Value<string>());

				total = post["data"]["svc_10292"][0]["total"].Value<int>();
				var rows = (JArray)post["data"]["svc_10292"][0]["rows"];
				for (var i = 0; i < rows.Count; i++)
				{
					var trow = tbTssb.NewRow();
					trow["cpcode"] = this.Cpcode;
					trow["sb_ym"] = sb_ym;
					// For example, sb_pc "7" is stored as "007".
					trow["sb_pc"] = int.Parse(sb_pc).ToString("000");
					// The sequence number is padded to eight digits, so "123" becomes "00000123".
					trow["sb_no"] = int.Parse(rows[i]["sb_mts_ckmx_xh"].Value<string>()).ToString("00000000");
					trow["ldlp_no"] = rows[i]["sb_mts_ckmx_glh"].Value<string>();
					trow["inv_no"] = rows[i]["sb_mts_ckmx_fphm"].Value<string>();
					trow["bgd_no"] = rows[i]["sb_mts_ckmx_hgbgdh"].Value<string>();
					// The date text is parsed with the current culture's rules.
					trow["lj_date"] = Convert.ToDateTime(rows[i]["sb_mts_ckmx_ckrq"].Value<string>());
					trow["usd_amt"] = Convert.ToDecimal(rows[i]["sb_mts_ckmx_tmsxse_usd"].Value<string>());
					trow["cmcode"] = rows[i]["sb_mts_ckmx_spdm"].Value<string>();
					trow["cmname"] = rows[i]["sb_mts_ckmx_spmc"].Value<string>();
					// hgcmname gets the same product name as cmname.
					trow["hgcmname"] = rows[i]["sb_mts_ckmx_spmc"].Value<string>();
					trow["cmunit"] = rows[i]["sb_mts_ckmx_jldw"].Value<string>();
					trow["qnt"] = Convert.ToDecimal(rows[i]["sb_mts_ckmx_sl"].Value<string>());
					trow["dlzm_no"] = rows[i]["sb_mts_ckmx_dlckhwzm"].Value<string>();
					trow["note"] = rows[i]["sb_mts_ckmx_bz"].Value<string>();
					trow["sbcmcode"] = rows[i]["sb_mts_ckmx_spdm_sb"].Value<string>();
					trow["sbcmname"] = "";
					trow["ywlxcode"] = rows[i]["sb_mts_ckmx_ckywlx"].Value<string>();
					trow["ywlx"] = "";
					// sbrq is today's local date, not a value from the response.
					trow["sbrq"] = DateTime.Now.Date;
					tbTssb.Rows.Add(trow);
				}
				page += 1;
			}
			while (page <= total);

			return tbTssb;
		}

		/// <summary>
		/// Same paging and request flow as GetYtsTssb, but it uses service key svc_10291, function
		/// 10512 and the table from CreateTsjhbTable.
		/// </summary>
		public DataTable GetYtsTsjhb(string sb_ym, string sb_pc)
		{
			this.CheckLogin(QylxEnum.JMQY);
			var tbTssb = this.CreateTsjhbTable();
			var ret = "";
			var page = 1;
			var total = 1;
			do
			{
				var info = new JObject();
				info["stat__"] = "Y";
				info["pageno__"] = page.ToString();
				info["pagesize__"] = "20";
				info["sortname__"] = "";
				info["sortorder__"] = "asc";
				info["IsHis"] = "Y";
				info["package_value"] = "sb_mts_ckmx;glh;C;like;0;{}";
				info["input_value"] = "";
				info["query_sbpc"] = sb_pc;
				info["query_sssqStart"] = sb_ym; 
				info["query_sssqEnd"] = sb_ym;
				info["select_value"] = "";
				info["query_rqStart"] = "";
				info["query_rqEnd"] = "";

				var body = new JObject();
				body.Add("svc_10291", new JArray() { info });

				submit.Parameters.Clear();
				submit.Parameters.Add(new Parameter("", body.ToString()));
				submit.Method = "POST";
				submit.Encoding = Encoding.UTF8;
				submit.ActionPageString = Address + "core/fnService.srv?fn=10512&sign=" + this.MakeSign("fn=10512");
				ret = submit.Submit();

				var post = JObject.Parse(ret);
				if (post["retcode"].Value<string>() != "000") throw new Exception(post["retmsg"].Value<string>());

				total = post["data"]["svc_10291"][0]["total"].Value<int>();
				var rows = (JArray)post["data"]["svc_10291"][0]["rows"];
				for (var i = 0; i < rows.Count; i++)
				{
					var trow = tbTssb.NewRow();
					trow["cpcode"] = this.Cpcode;
					trow["sb_ym"] = sb_ym;
					trow["sb_pc"] = int.Parse(sb_pc).ToString("000");
					trow["sz"] = rows[i]["sb_mts_jhmx_sz_dm"].Value<string>();
					trow["ldlp_no"] = rows[i]["sb_mts_jhmx_glh"].Value<string>();
					trow["sb_no"] = int.Parse(rows[i]["sb_mts_jhmx_xh"].Value<string>()).ToString("00000000");
					// The default applies only when the pzzldm key is absent, not when it is
					// empty. If sz is "V", the default is "02"; any other sz gives "08".
					if (rows[i]["sb_mts_jhmx_pzzldm"] != null)
					{
						trow["pzzl_dm"] = rows[i]["sb_mts_jhmx_pzzldm"].Value<string>();
					}
					else
					{
						if (trow["sz"].ToString() == "V") trow["pzzl_dm"] = "02";
						else trow["pzzl_dm"] = "08";
					}
					trow["zyfp_no"] = rows[i]["sb_mts_jhmx_jhpzh"].Value<string>();
					trow["ghfns_no"] = rows[i]["sb_mts_jhmx_ghfnsrsbh"].Value<string>();
					trow["kpdate"] = Convert.ToDateTime(rows[i]["sb_mts_jhmx_kprq"].Value<string>());
					trow["cmcode"] = rows[i]["sb_mts_jhmx_spdm"].Value<string>();
					trow["cmname"] = rows[i]["sb_mts_jhmx_spmc"].Value<string>();
					trow["cmunit"] = rows[i]["sb_mts_jhmx_jldw"].Value<string>();
					trow["qnt"] = Convert.ToDecimal(rows[i]["sb_mts_jhmx_sl"].Value<string>());
					trow["amt"] = Convert.ToDecimal(rows[i]["sb_mts_jhmx_je_jh"].Value<string>());
					trow["zsl"] = Convert.ToDecimal(rows[i]["sb_mts_jhmx_zslv"].Value<string>());
					trow["tsl"] = Convert.ToDecimal(rows[i]["sb_mts_jhmx_tslv"].Value<string>());
					trow["ts_amt"] = Convert.ToDecimal(rows[i]["sb_mts_jhmx_dqytse"].Value<string>());
					trow["note"] = rows[i]["sb_mts_jhmx_bz"].Value<string>();
					trow["sbrq"] = DateTime.Now.Date;
					tbTssb.Rows.Add(trow);
				}
				page += 1;
			}
			while (page <= total);

			return tbTssb;
		}

		/// <summary>
		/// Checks the AGENT login type and takes no batch argument. It queries svc_10288 through
		/// function 10508.
		/// </summary>
		public DataTable GetYtsHwck(string sb_ym)
		{
			this.CheckLogin(QylxEnum.AGENT);
			var tbTssb = this.CreateHwckTable();
			var ret = "";
			var page = 1;
			var total = 1;
			do
			{
				var info = new JObject();
				info["stat__"] = "Y";
				info["pageno__"] = page.ToString();
				info["pagesize__"] = "20";
				info["sortname__"] = "";
				info["sortorder__"] = "asc";
				info["IsHis"] = "Y";
				info["package_value"] = "sb_mdts_mxb;fphm;C;like;0;{}";
				info["input_value"] = "";
				info["query_sssqStart"] = sb_ym;
				info["select_value"] = "";
				info["query_sssqEnd"] = sb_ym; 
				info["query_rqType"] = "";
				info["query_rqStart"] = "";
				info["query_rqEnd"] = "";

				var body = new JObject();
				body.Add("svc_10288", new JArray() { info });

				submit.Parameters.Clear();
				submit.Parameters.Add(new Parameter("", body.ToString()));
				submit.Method = "POST";
				submit.Encoding = Encoding.UTF8;
				submit.ActionPageString = Address + "core/fnService.srv?fn=10508&sign=" + this.MakeSign("fn=10508");
				ret = submit.Submit();

				var post = JObject.Parse(ret);
				if (post["retcode"].Value<string>() != "000") throw new Exception(post["retmsg"].Value<string>());

				total = post["data"]["svc_10288"][0]["total"].Value<int>();
				var rows = (JArray)post["data"]["svc_10288"][0]["rows"];
				for (var i = 0; i < rows.Count; i++)
				{
					var trow = tbTssb.NewRow();
					trow["cpcode"] = this.Cpcode;
					trow["sb_ym"] = sb_ym;
					trow["sb_no"] = int.Parse(rows[i]["sb_mdts_mxb_xh"].Value<string>()).ToString("00000000");
					trow["hgdjc_no"] = rows[i]["sb_mdts_mxb_jgmysch"].Value<string>();
					trow["bgd_no"] = rows[i]["sb_mdts_mxb_hgbgdh"].Value<string>();
					trow["dlzm_no"] = rows[i]["sb_mdts_mxb_dlckhwzm"].Value<string>();
					trow["inv_no"] = rows[i]["sb_mdts_mxb_fphm"].Value<string>();
					trow["lj_date"] = Convert.ToDateTime(rows[i]["sb_mdts_mxb_ckrq"].Value<string>());
					trow["cmcode"] = rows[i]["sb_mdts_mxb_spdm"].Value<string>();
					trow["cmname"] = rows[i]["sb_mdts_mxb_spmc"].Value<string>();
					trow["hgcmname"] = rows[i]["sb_mdts_mxb_spmc"].Value<string>();
					trow["cmunit"] = rows[i]["sb_mdts_mxb_jldw"].Value<string>();
					trow["qnt"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_sl"].Value<string>());
					trow["note"] = rows[i]["sb_mdts_mxb_bz"].Value<string>();
					trow["sbcmcode"] = rows[i]["sb_mdts_mxb_spdm_sb"].Value<string>();
					trow["sbcmname"] = "";
					trow["bicode"] = rows[i]["sb_mdts_mxb_hbzl_dm"].Value<string>();
					trow["yb_amt"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_mdtxse_hw_yb"].Value<string>());
					trow["yb_hl"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_hlv_yb"].Value<string>());
					trow["rmb_amt"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_mdtxse_hw"].Value<string>());
					trow["usd_amt"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_mdtxse_hw_usd"].Value<string>());
					trow["usd_hl"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_hlv_usd"].Value<string>());
					trow["zssl"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_zslv"].Value<string>());
					trow["tsl"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_tslv"].Value<string>());
					trow["ztsce"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_ztsce_hw"].Value<string>());
					trow["ts_amt"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_mdtse_hw"].Value<string>());
					// When jgmysch is empty, the three processing-trade columns are set to 0 and
					// their source fields are never read. Otherwise fplv_jh and je_bslj must parse
					// as decimals, and an empty je_msycl becomes 0.
					if (rows[i]["sb_mdts_mxb_jgmysch"].Value<string>() == "")
					{
						trow["tzhjhfpl"] = 0;
						trow["jljgbsjkljzcjsjg"] = 0;
						trow["gngjmsycljg"] = 0;
					}
					else
					{
						trow["tzhjhfpl"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_fplv_jh"].Value<string>());
						trow["jljgbsjkljzcjsjg"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_je_bslj"].Value<string>());
						if (rows[i]["sb_mdts_mxb_je_msycl"].Value<string>() == "") trow["gngjmsycljg"] = 0;
						else trow["gngjmsycljg"] = Convert.ToDecimal(rows[i]["sb_mdts_mxb_je_msycl"].Value<string>());
					}
					// These copy values already set in ztsce and ts_amt, so they must stay after
					// those assignments.
					trow["mdtsbdmzhdkse"] = trow["ztsce"];
					trow["mdtse"] = trow["ts_amt"];
					trow["ckhth"] = "";
					trow["ywlxcode"] = rows[i]["sb_mdts_mxb_ckywlx"].Value<string>();
					// Unlike GetYtsTssb, ywlx is filled from the response rather than left empty.
					trow["ywlx"] = rows[i]["sb_mdts_mxb_ywlxmc"].Value<string>();
					trow["sbrq"] = DateTime.Now.Date;
					tbTssb.Rows.Add(trow);
				}
				page += 1;
			}
			while (page <= total);

			return tbTssb;
		}

		/// <summary>
		/// 获取以当前时间戳加序号组成的唯一码
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		string GetUniqueCode(int index)
		{
			// Evaluating this JScript expression yields the current time as milliseconds since the
			// Unix epoch, and it is converted to text.
			var str = "new Date().valueOf()";
			var eng = VsaEngine.CreateEngine();
			var ret = Convert.ToString(Microsoft.JScript.Eval.JScriptEvaluate(str, eng));
			// The index sign is dropped, so -5 and 5 both give the suffix ".5". Codes made in the
			// same millisecond therefore differ only if their absolute indexes differ. Math.Abs
			// throws OverflowException for int.MinValue.
			return ret + "." + Math.Abs(index).ToString().Trim();
		}
	}
}
