/*
 * Builds a CkfpTssb export-invoice record from a stored customs declaration identified by bsm. The
 * constructor binds a Server for the given cpcode. Callers then set optional properties such as
 * dates, rate overrides and modes, and call CreateData. CreateData reads the header through
 * ReadBgdData, picks exchange rates, and turns each detail row into a TssbData line with looked-up
 * tax codes, units, quantities and business types. The settings persist between calls, and each
 * call returns a new CkfpTssb that ends in one blank TssbData line.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using JalteRel.Data;
using JalteRel.Security;
using Belsadex.Common;
using InvoiceAssistant.AutomaticInvoicing;

namespace InvoiceAssistant.Common
{
	public class CkfpRobot
	{
        /// <summary>
        /// Slot positions in the 14-element string array that CreateData fills for each detail row
        /// before copying the values into a TssbData.
        /// </summary>
        public enum TableItemIndex { bgd_no, swcmname, hgcmname, ggxh, cmcode, kpunit, cmunit, qnt, amt, rmb_amt, sb_flag, ywlxcode, ywlxname, note };
		private CkfpTssb scObj;
		private string cpcode = "";
		private Server serverobj;
		private DateTime jxs_date;
        private string sb_ym = "";
		private DataTable bgddt;
		private string inv_no = "";
		private string dlzm_no = "";
        /// <summary>
        /// "0" takes exchange rates from the month of jxs_date; any other value uses the month of
        /// lj_date.
        /// </summary>
        private string hlMode = "0";
        /// <summary>
        /// Parsed with int.Parse and passed to GetBgdCmunit, so it must hold an integer string or
        /// CreateData throws.
        /// </summary>
        private string unitMode = "0";
		private double yb_hl = 0;
		private double usd_hl = 0;
		public CkfpRobot(string cpcode)
		{
			serverobj = new Server(cpcode);
			this.cpcode = cpcode;

		}
        public string HlMode
        {
            set { hlMode = value; }
            get { return hlMode; }
        }
        public string UnitMode
        {
            set { unitMode = value; }
            get { return unitMode; }
        }
        public string Sb_ym
        {
            set { sb_ym = value; }
            get { return sb_ym; }
        }
        public DateTime Jxs_date
        {
            set { jxs_date = value; }
            get { return jxs_date; }
        }
        public string Inv_No
        {
            set { inv_no = value; }
            get { return inv_no; }
        }
		public double Yb_hl
		{
			set { yb_hl = value; }
            get { return yb_hl; }
		}
		public double Usd_hl
		{
			set { usd_hl = value; }
            get { return usd_hl; }
		}
        /// <summary>
        /// 代理证明编号(增值税专票新增)
        /// </summary>
        public string Dlzm_no
        {
            set { dlzm_no = value; }
            get { return dlzm_no; }
        }
        /// <summary>
        /// 读表头
        /// </summary>
        /// <param name="bsm"></param>
        private void ReadBgdData(string bsm)
        {
            try
            {
				// The bsm is quoted into a filter expression with single quotes doubled, so a'b
				// becomes 'a''b'. Any exception, including the not-found one thrown just below, is
				// replaced by the generic read-failure message, so callers only ever see that
				// message.
				bgddt = serverobj.GetAllBgd("bgd.bsm='" + (bsm ?? "").Replace("'", "''") + "'");   //1报关单表部分
    			if (bgddt.Rows.Count == 0) throw(new Exception("该报关单不存在！"));
            }
			catch
            {
                throw (new Exception("报关单数据读取失败！"));
            }
        }

		public CkfpTssb CreateData(string bsm) 
		{
            ReadBgdData(bsm);
			
            scObj = new CkfpTssb();
			scObj.bsm = bsm;
			// Only the first header row is used; its lj_date drives ss_year, the default jxs_date
			// and, depending on HlMode, the month used for rate lookups.
			scObj.lj_date = Convert.ToDateTime(bgddt.Rows[0]["lj_date"]);
            scObj.sb_ym = Sb_ym;
            scObj.ss_year = Convert.ToDateTime(bgddt.Rows[0]["lj_date"]).Year.ToString();
            // default(DateTime) means Jxs_date was never set. In that case the last day of
            // lj_date's month is used, built as the first day of that month plus one month minus
            // one day.
            if (Jxs_date != default(DateTime))
            {
                scObj.jxs_date = Jxs_date;
            }
            else
            {
                scObj.jxs_date = new DateTime(scObj.lj_date.Year, scObj.lj_date.Month, 1).AddMonths(1).AddDays(-1);
            }
            scObj.inv_no = (string)bgddt.Rows[0]["inv_no"];
			scObj.gfnsrmc = (string)bgddt.Rows[0]["consignee"];
			scObj.dzbq_flag = "";
            scObj.hgdjc_no = (string)bgddt.Rows[0]["hgdjc_no"];
			scObj.bicode = (string)bgddt.Rows[0]["bicode"];
            // Rates are looked up by currency code and a yyyyMM month string; the second lookup
            // always uses code 502 for usd_hl.
            if (HlMode == "0")
            {
                scObj.yb_hl = serverobj.Gethl(scObj.bicode, scObj.jxs_date.ToString("yyyyMM"));
                scObj.usd_hl = serverobj.Gethl("502", scObj.jxs_date.ToString("yyyyMM"));
            }
            else
            {
                scObj.yb_hl = serverobj.Gethl(scObj.bicode, scObj.lj_date.ToString("yyyyMM"));      //以离境日期获取汇率
                scObj.usd_hl = serverobj.Gethl("502", scObj.lj_date.ToString("yyyyMM"));        //以离境日期获取USD汇率
            }
            // A non-empty Inv_No and non-zero Yb_hl or Usd_hl override the declaration value and
            // the looked-up rates. Zero counts as unset, so a zero rate cannot be forced here.
            if (Inv_No != "") scObj.inv_no = Inv_No;
            if (Yb_hl != 0) scObj.yb_hl = Yb_hl;
            if (Usd_hl != 0) scObj.usd_hl = Usd_hl;
            scObj.note = "";
			scObj.ckfp_ID = Guid.NewGuid().ToString("D");            //随机生成新guid
			scObj.TssbList.Clear();

			DataTable bgdMxDt = serverobj.GetBgdMX(bsm);
            string dlzm_no = "";
            if (Dlzm_no != "")
            {
                dlzm_no = Dlzm_no;
            }
            // Each row returned by GetBgdMX produces exactly one TssbData line.
            foreach (DataRow dr in bgdMxDt.Rows)
            {
                string[] tableitem = new string[14];

                #region 对录入表格的各项进行填充
                // Keeps characters 9 to 11 of bgd_no for this slot; bgd_no must be at least 12
                // characters long or Substring throws.
                tableitem[(int)TableItemIndex.bgd_no] = (dr["bgd_no"] as string).Substring(9, 3);

                string swcmcode = serverobj.MatchSwCmcode((string)dr["cmcode"]);
                // The name is built as "*" + short name + "*" + full name of the tax code matched
                // from the row's cmcode.
                tableitem[(int)TableItemIndex.swcmname] = "*" + serverobj.GetSwCmname(swcmcode) + "*" + serverobj.GetSwCmfullname(swcmcode);

                //读HGCMNAME
                tableitem[(int)TableItemIndex.hgcmname] = (string)dr["hgcmname"];

                //读ggxh
                tableitem[(int)TableItemIndex.ggxh] = "";

                //读cmocde
                DataTable bgdcmcodedt = serverobj.GetBgdCmcodeList(bsm, (string)dr["bgd_no"]);
                // The commodity code is filled only when exactly one code is listed for this
                // declaration. Zero or several codes leave it empty, so both ywlx lookups then use
                // an empty code and CkfpTssb.Check rejects the line.
                if (bgdcmcodedt != null && bgdcmcodedt.Rows.Count == 1)
                {
                    tableitem[(int)TableItemIndex.cmcode] = (string)bgdcmcodedt.Rows[0]["code"];
                }
                else
                {
                    tableitem[(int)TableItemIndex.cmcode] = "";
                }
				
                //读Cmunit
				tableitem[(int)TableItemIndex.kpunit] = serverobj.GetBgdCmunit((string)dr["bsm"], (string)dr["bgd_no"],int.Parse(UnitMode));
                // cmunit is the commodity's unit at the row's lj_date. The quantity below is taken
                // from bg_qnt, bg_qnt2 or bg_qnt3, whichever of dwname, dwname2 or dwname3 first
                // equals cmunit, and is 0.0000 when none matches.
                tableitem[(int)TableItemIndex.cmunit] = serverobj.GetCmunit((string)dr["cmcode"], Convert.ToDateTime(dr["lj_date"]));

                //读qnt
                if ((string)dr["dwname"] == tableitem[(int)TableItemIndex.cmunit])
					tableitem[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.0000");
                else if ((string)dr["dwname2"] == tableitem[(int)TableItemIndex.cmunit])
					tableitem[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.0000");
                else if ((string)dr["dwname3"] == tableitem[(int)TableItemIndex.cmunit])
					tableitem[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.0000");
                else
					tableitem[(int)TableItemIndex.qnt] = "0.0000";

                //读Amt
				tableitem[(int)TableItemIndex.amt] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
				// This is yb_amt times yb_hl divided by 100, to two decimals: 1000 at a rate of
				// 650 gives 6500.00.
				tableitem[(int)TableItemIndex.rmb_amt] = (Convert.ToDouble(dr["yb_amt"]) * scObj.yb_hl/100).ToString("0.00");

                //TSSB出口商品明细表新增加栏位
                tableitem[(int)TableItemIndex.sb_flag] = "退税";
                tableitem[(int)TableItemIndex.ywlxcode] = serverobj.GetCmYwlxcode(tableitem[(int)TableItemIndex.cmcode]);
                tableitem[(int)TableItemIndex.ywlxname] = serverobj.GetCmYwlxname(tableitem[(int)TableItemIndex.cmcode]);

                //对HKD结算方式的处理：增加KJ业务类型
                if (scObj.bicode == "142")
                {
                    // When bicode is 142, KJ is appended unless ywlxcode already contains it: "AB"
                    // becomes "AB,KJ" and "" becomes "KJ". ywlxname gets the matching name, using
                    // the same comma rule.
                    if (tableitem[(int)TableItemIndex.ywlxcode].IndexOf("KJ") == -1)
                    {
                        if (tableitem[(int)TableItemIndex.ywlxcode] != "")
                        {
                            tableitem[(int)TableItemIndex.ywlxcode] += ",";
                            tableitem[(int)TableItemIndex.ywlxname] += ",";
                        }
                        tableitem[(int)TableItemIndex.ywlxcode] += "KJ";
                        tableitem[(int)TableItemIndex.ywlxname] += serverobj.GetYwlxName("KJ");
                    }
                }
                #endregion
				TssbData stDt = new TssbData();
                // The full number is the first 9 characters of bsm followed by the row's bgd_no,
                // so bsm must have at least 9 characters.
                stDt.bgd_no = (dr["bsm"] as string).Substring(0, 9) + (string)dr["bgd_no"];
				stDt.swcmname = tableitem[(int)TableItemIndex.swcmname];
				stDt.swcmcode = swcmcode;
				stDt.hgcmname = tableitem[(int)TableItemIndex.hgcmname];
				stDt.ggxh = tableitem[(int)TableItemIndex.ggxh];
				stDt.cmcode = tableitem[(int)TableItemIndex.cmcode];
				if (bgdcmcodedt != null && bgdcmcodedt.Rows.Count == 1) stDt.cmname = (string)bgdcmcodedt.Rows[0]["name"];
				stDt.cmunit = tableitem[(int)TableItemIndex.cmunit];
				// qnt and amt are parsed back from their formatted strings, so they end up rounded
				// to 4 and 2 decimals.
				stDt.qnt = double.Parse(tableitem[(int)TableItemIndex.qnt]);
				stDt.amt = double.Parse(tableitem[(int)TableItemIndex.amt]);
				// sb_flag starts at 1 and becomes 2 when the line has a commodity code for which
				// IsZsCmcode returns true at lj_date.
				stDt.sb_flag = 1;
                stDt.ywlxcode = tableitem[(int)TableItemIndex.ywlxcode];
                stDt.ywlxname = tableitem[(int)TableItemIndex.ywlxname];
                if (stDt.cmcode != "" && serverobj.IsZsCmcode(stDt.cmcode, scObj.lj_date))
                {
                    stDt.sb_flag = 2;
                }
				scObj.TssbList.Add(stDt);		//交税信息结构填充明细成员
			}
			// Trailing blank line. CkfpTssb.Check requires more than one entry and validates all
			// but the last, so this placeholder is expected and is never validated.
			scObj.TssbList.Add(new TssbData());
			return scObj;
		}
    }

}
