/*
 * Holds header fields and two TssbDataCollection instances, TssbList and TssbCjList. Check
 * validates the header and TssbList and throws an Exception with a message at the first failure.
 * Compared with CkfpTssb.Check it has no customer, rate or salesMan rules, and it checks neither
 * swcmcode nor hgcmname on rows.
 */
using System;

namespace InvoiceAssistant.Common
{
	public class HwckTssb
	{
		private string _hwck_ID="";
		private string _bsm="";
		private string _sb_ym="";
		private string _ss_year="";
		private DateTime _lj_date=DateTime.Now.Date;
		private DateTime _jxs_date=DateTime.Now.Date;
		private string _hgdjc_no="";
		private string _bicode="";
		private string _inv_no="";
		private string _dzbq_flag="";
		private double _yb_hl=0;
		private double _usd_hl=0;
		private string _note="";

		private TssbDataCollection _ZyfpList=new TssbDataCollection();
		private TssbDataCollection _CjList=new TssbDataCollection();

		public HwckTssb()
		{
		}

		public string hwck_ID
		{
			set{_hwck_ID = value;}
			get{return _hwck_ID;}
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
			get{ return _bicode;}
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
		public TssbDataCollection TssbList
		{
			get{return _ZyfpList;}
		}
		/// <summary>
		/// Check never reads this collection.
		/// </summary>
		public TssbDataCollection TssbCjList
		{
			get{return _CjList;}
		}

		public void Check()
		{
			string orgHxdNo="";
			if(bicode=="")
				throw new Exception("原币币别不能为空！");
			// At least two rows are needed; the loop bound Count-1 leaves the last row unchecked.
			if(TssbList.Count<=1)
				throw new Exception("未包含出口明细数据！");
			for(int i=0;i<TssbList.Count-1;i++)
			{
				// Rows need bgd_no only while dzbq_flag is empty; a non-empty flag other than "B"
				// or "D" throws on the first row checked.
				if(dzbq_flag==""&&TssbList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(dzbq_flag!=""&&dzbq_flag!="B"&&dzbq_flag!="D")
					throw new Exception("单证不齐标志必须为“B”或“D”！");
				if(TssbList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
				if(TssbList[i].qnt==0)
					throw new Exception("数量不能为零！");
				if(TssbList[i].amt==0)
					throw new Exception("原币金额不能为零！");
				// All checked rows must carry the same hxd_no; an empty value resets the
				// comparison for the next row.
				if(orgHxdNo!=""&&orgHxdNo!=TssbList[i].hxd_no)
					throw new Exception("核销单号码不唯一！");
				orgHxdNo=TssbList[i].hxd_no;
			}
		}
	}
}
