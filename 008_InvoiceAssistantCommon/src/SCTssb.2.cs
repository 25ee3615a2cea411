/*
 * Holds header fields and two TssbDataCollection instances. Check requires bsm, at least one row
 * in TssbList, and a non-empty bgd_no and cmcode on every row, throwing an Exception at the first
 * failure. Rates, dates and the other header fields are stored but not validated here.
 */
using System;

namespace InvoiceAssistant.Common
{
	public class SCTssb
	{		
		private string _bsm="";
		private string _sb_ym="";
		private string _ss_year="";
		/// <summary>
		/// Defaults to the date part of the clock at construction.
		/// </summary>
		private DateTime _jxs_date=DateTime.Now.Date;
		private string _hgdjc_no="";
		private string _inv_no="";
		private string _dlzm_no="";
		private string _dzbq_flag="";
		private double _yb_hl=0;
		private double _usd_hl=0;
		private string _note="";

		private TssbDataCollection _ZyfpList=new TssbDataCollection();
		private TssbDataCollection _CjList=new TssbDataCollection();

		public SCTssb()
		{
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
		public string inv_no
		{
			set{_inv_no = value;}
			get{return _inv_no;}
		}
		public string dlzm_no
		{
			set{_dlzm_no = value;}
			get{return _dlzm_no;}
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
		/// Check does not read this collection.
		/// </summary>
		public TssbDataCollection TssbCjList
		{
			get{return _CjList;}
		}

		public void Check()
		{
			if(bsm=="")
				throw new Exception("报关单编号不能为空！");
			// Every row is validated, including the last, so a single filled row passes.
			if(TssbList.Count==0)
				throw new Exception("未包含报关单明细！");
			for(int i=0;i<TssbList.Count;i++)
			{
				if(TssbList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(TssbList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
			}
		}
	}
}
