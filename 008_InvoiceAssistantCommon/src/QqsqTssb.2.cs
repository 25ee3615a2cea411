/*
 * Holds a header whose letter flags in dzsq_flag decide which detail fields are required, and
 * Check throws at the first row that breaks them.
 */
using System;

namespace InvoiceAssistant.Common
{
	public class QqsqTssb
	{
		private string _bsm="";
		private string _sb_ym="";
		private string _dzsq_flag="";
		private string _note="";
		private bool _iskjmy;

		private TssbDataCollection _ZyfpList=new TssbDataCollection();

		public QqsqTssb()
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
		public string dzsq_flag
		{
			set{_dzsq_flag = value;}
			get{return _dzsq_flag;}
		}
		public string note
		{
			set{_note = value;}
			get{return _note;}
		}

		public bool iskjmy
		{
			get{return _iskjmy;}
			set{ _iskjmy = value;}
		}
		public TssbDataCollection TssbList
		{
			get{return _ZyfpList;}
		}
		public void Check()
		{
			if(bsm=="")
				throw new Exception("报关单编号不能为空！");
			// Every row is checked here, so a single row is enough.
			if(TssbList.Count==0)
				throw new Exception("未包含单证收齐明细！");
			for(int i=0;i<TssbList.Count;i++)
			{
				// A row whose ysb_ym equals the header sb_ym is rejected first.
				if(sb_ym==TssbList[i].ysb_ym)
					throw new Exception("当月出口数据不能收齐！");
				// Each letter adds a requirement: D needs dlzm_no, B needs bgd_no, H needs hxd_no
				// unless iskjmy is true; e.g. "BH" with iskjmy false requires both.
				if(dzsq_flag.IndexOf('D')>=0&&TssbList[i].dlzm_no=="")
					throw new Exception("代理证明号不能为空！");
				if(dzsq_flag.IndexOf('B')>=0&&TssbList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(!iskjmy&&dzsq_flag.IndexOf('H')>=0&&TssbList[i].hxd_no=="")
					throw new Exception("核销单号码不能为空！");
			}
		}
	}
}
