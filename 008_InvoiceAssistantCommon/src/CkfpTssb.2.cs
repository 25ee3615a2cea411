/*
 * Holds one header record of strings, dates and rates plus a TssbDataCollection of detail rows,
 * and validates them together in Check. Callers fill the properties and the rows in TssbList, then
 * call Check. Check throws an Exception with a message at the first rule broken and returns
 * normally when all rules pass. Fields default to empty strings, zero rates and today's date, so a
 * fresh instance fails at the first test, the empty gfnsrmc.
 */
using System;

namespace InvoiceAssistant.Common
{
	public class CkfpTssb
	{
		private string _ckfp_ID="";
		private string _bsm="";
		private string _sb_ym="";
		private string _ss_year="";
		private DateTime _lj_date=DateTime.Now.Date;
		private DateTime _jxs_date=DateTime.Now.Date;
		private string _hgdjc_no="";
		private string _bicode="";
		private string _inv_no="";
		private string _dzbq_flag="";
		private double _jhfpl=0;
		private double _gngjmsycljg=0;
		private double _yb_hl=0;
		private double _usd_hl=0;
		private string _note="";
		private string _fpnote="";
		private string _salesMan="";
		private string _gfnsrmc="";
		private string _gfnsrsbh="";
		private string _gfdzdh="";
		private string _gfyhzh="";
		/// <summary>
		/// Detail rows, exposed read-only as TssbList; the collection is never replaced, so callers
		/// add and remove rows in place.
		/// </summary>
		private TssbDataCollection _ZyfpList=new TssbDataCollection();
		private TssbDataCollection _CjList=new TssbDataCollection();

		public CkfpTssb()
		{
		}

		public string ckfp_ID
		{
			set{_ckfp_ID = value;}
			get{return _ckfp_ID;}
		}
		public string bsm
		{
			set{_bsm = value;}
			get{return _bsm;}
		}
		public string sb_ym
		{
			set{_sb_ym = value;}
			get{return _sb_ym;}
		}
		public string ss_year
		{
			set{_ss_year=value;}
			get{return _ss_year;}
		}
		public DateTime lj_date
		{
			set{_lj_date = value;}
			get{ return _lj_date;}
		}
		public DateTime jxs_date
		{
			set{_jxs_date = value;}
			get{ return _jxs_date;}
		}
		public string hgdjc_no
		{
			set{_hgdjc_no = value;}
			get{return _hgdjc_no;}
		}
		public string bicode
		{
			set{_bicode = value;}
			get{return _bicode;}
		}
		public string inv_no
		{
			set{_inv_no = value;}
			get{return _inv_no;}
		}
		public string dzbq_flag
		{
			set{_dzbq_flag = value;}
			get{return _dzbq_flag;}
		}
		public double jhfpl
		{
			set{_jhfpl = value;}
			get{return _jhfpl;}
		}
		public double gngjmsycljg
		{
			set{_gngjmsycljg = value;}
			get{return _gngjmsycljg;}
		}
		public double yb_hl
		{
			set{_yb_hl = value;}
			get{return _yb_hl;}
		}
		public double usd_hl
		{
			set{_usd_hl = value;}
			get{return _usd_hl;}
		}
		public string note
		{
			set{_note = value;}
			get{return _note;}
		}
		public string fpnote
		{
			set{_fpnote=value;}
			get{return _fpnote;}
		}
		public string salesMan
		{
			set{_salesMan=value;}
			get{return _salesMan;}
		}
		public string gfnsrmc
		{
			set{_gfnsrmc=value;}
			get{return _gfnsrmc;}
		}
		public string gfnsrsbh
		{
			set{_gfnsrsbh=value;}
			get{return _gfnsrsbh;}
		}
		public string gfdzdh
		{
			set{_gfdzdh=value;}
			get{return _gfdzdh;}
		}
		public string gfyhzh
		{
			set{_gfyhzh=value;}
			get{return _gfyhzh;}
		}
		public TssbDataCollection TssbList
		{
			get{return _ZyfpList;}
		}
		public void Check()
		{
			// Header rules come first: gfnsrmc and bicode must be non-empty, yb_hl must not be
			// exactly zero, and salesMan must be empty or exactly 18 characters, so 17 characters
			// throws.
			if(gfnsrmc=="")
				throw new Exception("客户名称不能为空！");
			string orgHxdNo="";
			if(bicode=="")
				throw new Exception("原币币别不能为空！");
			if(yb_hl==0)
				throw new Exception("原币汇率不能为零！");
			if(salesMan.Length>0&&salesMan.Length!=18)
				throw new Exception("业务员身份证必须是18位！");
			// At least two rows are required because the loop stops at Count-1 and never checks
			// the last row; with exactly two rows only the first is validated.
			if(TssbList.Count<=1)
				throw new Exception("未包含出口明细数据！");
			for(int i=0;i<TssbList.Count-1;i++)
			{
				// dzbq_flag is a header value tested on each row: while it is empty every row
				// needs bgd_no, and once set it must be "B" or "D", after which bgd_no may be
				// empty.
				if(dzbq_flag==""&&TssbList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(dzbq_flag!=""&&dzbq_flag!="B"&&dzbq_flag!="D")
					throw new Exception("单证不齐标志必须为“B”或“D”！");
				if(TssbList[i].swcmcode=="")
					throw new Exception("税收分类编码不能为空！");
				if(TssbList[i].hgcmname=="")
					throw new Exception("开票名称不能为空！");
				if(TssbList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
				if(TssbList[i].qnt==0)
					throw new Exception("数量不能为零！");
				if(TssbList[i].amt==0)
					throw new Exception("原币金额不能为零！");
				// All checked rows must share one hxd_no; an empty value resets orgHxdNo, so rows
				// A, empty, B pass while A, B throws.
				if(orgHxdNo!=""&&orgHxdNo!=TssbList[i].hxd_no)
					throw new Exception("核销单号码不唯一！");
				orgHxdNo=TssbList[i].hxd_no;
			}
		}
	}
}
