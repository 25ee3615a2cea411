using System;

namespace InvoiceAssistant.AutomaticInvoicing
{
	/// <summary>
	/// 发票信息类
	/// </summary>
	public class Invoice
	{
		/// <summary>
		/// Only a getter exposes this collection, so callers add and remove line items on it but
		/// cannot replace it; the constructor guarantees it is never null.
		/// </summary>
		private InvoiceItemCollection spxx;
		/// <summary>
		/// 发票信息类的构造函数
		/// </summary>
		public Invoice()
		{
			// These resets repeat the field initializers, so a new invoice starts with every text
			// field empty rather than null, and Kplx starts at "0".
			djh="";
			gfmc="";
			gfsh="";
			gfyhzh="";
			gfdzdh="";
			bz="";
			fhr="";
			skr="";
			spbmbbh="";
			hsbz="";
			spxx=new InvoiceItemCollection();
			xfmc = "";
			xfsh = "";
			xfyhzh = "";
			xfdzdh = "";
			kpr = "";
			kplx = "0";
		}
		private string fpdm="";
		/// <summary>
		/// 发票代码
		/// </summary>
		public string Fpdm
		{
			get   {  return fpdm;  }  
			set	{  fpdm =value;  }   
		}

		private string fphm="";
		/// <summary>
		/// 发票号码
		/// </summary>
		public string Fphm
		{
			get   {  return fphm;  }  
			set   {  fphm =value;  }   
		}

		private string jym="";
		/// <summary>
		/// 校验码
		/// </summary>
		public string Jym
		{
			get   {  return jym;  }  
			set   {  jym =value;  }   
		}

		/// <summary>
		/// Defaults to the date part of the local clock when the object is built, not when the
		/// invoice is issued; set it explicitly if the two can differ.
		/// </summary>
		private DateTime kprq=DateTime.Now.Date;
		/// <summary>
		/// 开票日期
		/// </summary>
		public DateTime Kprq
		{
			get   {  return kprq;  }  
			set   {  kprq =value;  }   
		}

		/// <summary>
		/// Amount, tax and total are stored independently; nothing here keeps Jshj equal to Je plus
		/// Se, so whoever fills them must keep them consistent.
		/// </summary>
		private Decimal je=(decimal)0.00;
		/// <summary>
		/// 金额
		/// </summary>
		public Decimal Je
		{
			get	{  return je;	}  
			set	{  je =value;  }   
		}

		private Decimal se=(decimal)0.00;
		/// <summary>
		/// 税额
		/// </summary>
		public Decimal Se
		{
			get   {  return se;  }  
			set   {  se =value;  }   
		}

		private Decimal jshj=(decimal)0.00;
		/// <summary>
		/// 总计
		/// </summary>
		public Decimal Jshj
		{
			get   {  return jshj;  }  
			set   {  jshj =value;  }   
		}

		private string djh="";

		/// <summary>
		/// 单据号
		/// </summary>
		public string Djh
		{
			get   {  return djh;  }  
			set   {  djh =value;  }   
		}
		
		private string gfmc="";
		/// <summary>
		/// 购方名称
		/// </summary>
		public string Gfmc
		{
			get	{  return gfmc;	}  
			set	{  gfmc =value;	}  
		}
		
		private string gfsh="";
		/// <summary>
		/// 购方纳税人识别号
		/// </summary>
		public string Gfsh
		{
			get	{  return gfsh;	}  
			set	{  gfsh =value;	}  
		}

		private string gfyhzh="";
		/// <summary>
		/// 购方银行账户
		/// </summary>
		public string Gfyhzh
		{
			get   {  return gfyhzh;  }  
			set   {  gfyhzh =value;  }
		}
		
		private string gfdzdh="";
		/// <summary>
		/// 购方地址、电话
		/// </summary>
		public string Gfdzdh
		{
			get	{  return gfdzdh;	}  
			set  {  gfdzdh =value;	}
		}
		
		private string bz="";
		/// <summary>
		/// 备注
		/// </summary>
		public string Bz
		{
			get	{  return bz;	}  
			set	{  bz =value;	}  
		}
		
		private string fhr="";
		/// <summary>
		/// 发货人
		/// </summary>
		public string Fhr
		{
			get   {  return fhr;  }  
			set   {  fhr =value;  }  
		}
		
		private string skr="";
		/// <summary>
		/// 收款人
		/// </summary>
		public string Skr
		{
			get   {  return skr;  }  
			set   {  skr =value;  }  
		}

		private string spbmbbh="";
		/// <summary>
		/// 商品编码版本号
		/// </summary>
		public string Spbmbbh
		{
			get	{  return spbmbbh;  }  
			set	{  spbmbbh =value;  }  
		}

		/// <summary>
		/// Holds the characters "0" or "1" as text, not a bool; empty means the flag was never set.
		/// </summary>
		private string hsbz="";
		/// <summary>
		/// 含税标志（0不含税，1含税）
		/// </summary>
		public string Hsbz
		{
			get	{  return hsbz;	}  
			set	{  hsbz =value;	}  
		}

		/// <summary>
		/// Unlike the other text fields, the constructor does not reset this one, so it stays at
		/// its initializer, an empty string, meaning neither Y nor N.
		/// </summary>
		private string sgbz="";
		/// <summary>
		/// 商品清单标志(Y上传，N不上传
		/// </summary>
		public string Sgbz
		{
			get	{  return sgbz;  }  
			set	{  sgbz =value;  }  
		}

		/// <summary>
		/// 发票明细集合
		/// </summary>
		public InvoiceItemCollection Spxx
		{
			get   {  return spxx;  }  
		}

		private string xfmc = "";
		/// <summary>
		/// 销方名称
		/// </summary>
		public string Xfmc
		{
			get { return xfmc; }
			set { xfmc = value; }
		}

		private string xfsh = "";
		/// <summary>
		/// 销方识别号
		/// </summary>
		public string Xfsh
		{
			get { return xfsh; }
			set { xfsh = value; }
		}

		private string xfyhzh = "";
		/// <summary>
		/// 销方银行账号
		/// </summary>
		public string Xfyhzh
		{
			get { return xfyhzh; }
			set { xfyhzh = value; }
		}

		private string xfdzdh = "";
		/// <summary>
		/// 销方地址电话
		/// </summary>
		public string Xfdzdh
		{
			get { return xfdzdh; }
			set { xfdzdh = value; }
		}

		/// <summary>
		/// Separate address and phone fields alongside the combined Xfdzdh; they are not derived
		/// from it or kept in sync with it.
		/// </summary>
		private string xfAddress = "";
		/// <summary>
		/// 销方地址
		/// </summary>
		public string XfAddress
		{
			get { return xfAddress; }
			set { xfAddress = value; }
		}

		private string xfTel = "";
		/// <summary>
		/// 销方电话
		/// </summary>
		public string XfTel
		{
			get { return xfTel; }
			set { xfTel = value; }
		}

		private string kpr = "";
		/// <summary>
		/// 开票人
		/// </summary>
		public string Kpr
		{
			get { return kpr; }
			set { kpr = value; }
		}

		private string kplx = "0";
		/// <summary>
		/// 开票类型
		/// </summary>
		public string Kplx
		{
			get { return kplx; }
			set { kplx = value; }
		}
	}
}
