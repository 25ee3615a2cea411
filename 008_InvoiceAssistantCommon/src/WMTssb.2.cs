/*
 * Holds a header and three detail collections, TsjhList, TssbList and CkshList. Check validates
 * the header and then the collections in that order, throwing an Exception at the first failure.
 * TsjhList and CkshList are scanned only up to Count-1, leaving their last row unchecked, while
 * TssbList is scanned in full. yb_hl and usd_hl must be non-zero, and inv_no may have at most 14
 * characters.
 */
using System;

namespace InvoiceAssistant.Common
{
	public class WMTssb
	{
		private string _bsm="";
		private string _sb_ym="";
		private string _sb_pc="";
		private string _ldlp_no="";
		private DateTime _jxs_date=DateTime.Now.Date;
		private string _hgdjc_no="";
		private string _inv_no="";
		private string _dlzm_no="";
		private string _yqshzm_no="";
		private double _yb_hl=0;
		private double _usd_hl=0;
		private string _note="";

		private TssbDataCollection _tsjhList=new TssbDataCollection();
		private TssbDataCollection _tssbList=new TssbDataCollection();
		private TssbDataCollection _ckshList=new TssbDataCollection();

		public WMTssb()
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
		public string sb_pc
		{
			set{_sb_pc = value;}
			get{return _sb_pc;}
		}
		public string ldlp_no
		{
			set{_ldlp_no = value;}
			get{return _ldlp_no;}
		}
		public DateTime jxs_date
		{
			set{_jxs_date = value;}
			get{return _jxs_date;}
		}
		public string hgdjc_no
		{
			set{_hgdjc_no=value;}
			get{return _hgdjc_no;}
		}
		public string inv_no
		{
			set{_inv_no = value;}
			get{return _inv_no;}
		}
		public string dlzm_no
		{
			set{_dlzm_no=value;}
			get{return _dlzm_no;}
		}
		public string yqshzm_no
		{
			set{_yqshzm_no=value;}
			get{return _yqshzm_no;}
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
			get{return _tssbList;}
		}
		public TssbDataCollection CkshList
		{
			get{return _ckshList;}
		}
		public TssbDataCollection TsjhList
		{
			get{return _tsjhList;}
		}

		public void Check()
		{
			if(bsm=="")
				throw new Exception("报关单编号不能为空！");
			// At least two TsjhList rows are required because the loop below skips the last one.
			if(TsjhList.Count<=1)
				throw new Exception("未包含进货凭证明细！");

			if(inv_no.Length>14)
				throw new Exception("出口发票号码长度不能超过14位！");
			// With more than one CkshList row, a zero yb_hl gets this message; otherwise the next
			// test rejects the same zero.
			if(CkshList.Count>1&&yb_hl==0)
				throw new Exception("存在出口收汇信息，原币汇率不能为零！");
			if(yb_hl==0)
				throw new Exception("原币汇率不能为零！");
			if(usd_hl==0)
				throw new Exception("美元汇率不能为零！");

			for(int i=0;i<TsjhList.Count-1;i++)
			{
				if(TsjhList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(TsjhList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
				if(TsjhList[i].zyfp_no=="")
					throw new Exception("进货凭证号不能为空！");
				if(TsjhList[i].qnt==0)
					throw new Exception("数量不能为零！");
				if(TsjhList[i].se==0)
					throw new Exception("税额不能为零！");
				// amt is required only for rows whose sz is "V".
				if(TsjhList[i].sz=="V"&&TsjhList[i].amt==0)
					throw new Exception("计税金额不能为零！");
				// Each checked row is compared with every later checked row: rows that share a
				// bgd_no must share cmcode, e.g. bgd_no X with cmcode 1 and 2 throws, naming X.
				for(int j=i+1;j<TsjhList.Count-1;j++)
				{
					if(TsjhList[i].bgd_no==TsjhList[j].bgd_no&&TsjhList[i].cmcode!=TsjhList[j].cmcode)
						throw new Exception("报关单["+TsjhList[i].bgd_no+"]录入商品代码不一致！");
				}
				
			}

			for(int i=0;i<TssbList.Count;i++)
			{
				if(TssbList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
				if(TssbList[i].qnt==0)
					throw new Exception("数量不能为零！");
			}
			// An empty CkshList, or one with a single row, passes this loop because Count-1 is
			// then at most zero.
			for(int i=0;i<CkshList.Count-1;i++)
			{
				if(CkshList[i].srpz_no=="")
					throw new Exception("收入凭证号码不能为空！");
				if(CkshList[i].busicode=="")
					throw new Exception("银行业务编号不能为空！");
				if(CkshList[i].amt==0)
					throw new Exception("收汇金额不能为零！");
				if(CkshList[i].yb_hl==0)
					throw new Exception("收汇汇率不能为零！");
			}
		}
	}
}
