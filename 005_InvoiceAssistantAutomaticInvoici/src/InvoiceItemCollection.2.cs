/*
 * InvoiceItem holds one goods line as fields with defaults. InvoiceItemCollection is an IList of
 * these items that passes every member on to an inner List<InvoiceItem>. Two setters change what
 * they store: Spbm pads its value to 19 characters with '0', and Je rounds to 2 places away from
 * zero. PaperInvoiceFactory reads Je, Sl, Dj, Slv and Kce from these items when it splits lines
 * into invoice rows.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace InvoiceAssistant.AutomaticInvoicing
{
	/// <summary>
	/// 商品明細項目
	/// </summary>
	public class InvoiceItem
	{
		/// <summary>
		/// dj, sl and kce start at 0 because no initializer is given.
		/// </summary>
		private decimal dj;
		private decimal sl;
		private decimal kce;
		private string spmc = "";
		private string ggxh = "";
		private string jldw = "";
		private string spbm = "";
		private string spbmjc = "";
		private string spbmmc = "";
		private string qyspbm = "";
		private string syyhzcbz = "";
		private string lslbz = "";
		private string yhzcsm = "";
		/// <summary>
		/// fphxz and cpybz default to "0", and slv defaults to 0.17 at the next field.
		/// </summary>
		private string fphxz = "0";		
		private string cpybz = "0";
		private decimal je = 0.00M;
		private decimal slv = 0.17M;

		/// <summary>
		/// Sets the same defaults again through the properties. spbm is assigned to the field
		/// directly, which skips the padding setter, so it stays empty rather than becoming
		/// nineteen zeros.
		/// </summary>
		public InvoiceItem()
		{
			Fphxz = "0";
			Spmc = "";
			Ggxh = "";
			Jldw = "";
			spbm = "";
			Qyspbm = "";
			Syyhzcbz = "";
			Yhzcsm = "";
			Dj = 0;
			Sl = 0;
			Slv = 0.17M;
		}

		/// <summary>
		/// 商品行属性
		/// </summary>
		public string Fphxz
		{
			get{return fphxz;}
			set{fphxz = value;}
		}
		
		/// <summary>
		/// 貨物または課税用役の名称;
		/// </summary>
		public string Spmc
		{
			get{return spmc;}
			set{spmc = value;}
		}

		/// <summary>
		/// 規格タイプ
		/// </summary>
		public string Ggxh
		{
			get{return ggxh;}
			set{ggxh = value;}
		}

		/// <summary>
		/// 単位
		/// </summary>
		public string Jldw
		{
			get{return jldw;}
			set{jldw = value;}
		}

		/// <summary>
		/// 商品・サービスコード
		/// </summary>
		public string Spbm
		{
			get{return spbm;}
			// PadRight only lengthens the value: "123" becomes 123 followed by sixteen zeros, and
			// a value of 19 or more characters is kept unchanged. A null value throws.
			set{spbm = value.PadRight(19, '0');}
		}

		/// <summary>
		/// 商品・サービスコードの省略記
		/// </summary>
		public string Spbmjc
		{
			get{return spbmjc;}
			set{spbmjc = value;}
		}

		/// <summary>
		/// 商品・サービスコードの名称
		/// </summary>
		public string Spbmmc
		{
			get{return spbmmc;}
			set{spbmmc = value;}
		}

		/// <summary>
		/// 当該貨物または課税用役の独自コード
		/// </summary>
		public string Qyspbm
		{
			get{return qyspbm;}
			set{qyspbm = value;}
		}
		
		/// <summary>
		/// 優遇税制かどうかのフラグ
		/// </summary>
		public string Syyhzcbz
		{
			get{return syyhzcbz;}
			set{syyhzcbz = value;}
		}

		/// <summary>
		/// ゼロ申告フラグ
		/// <remarks>
		/// 1は免税
		/// 2は非課税
		/// 3は不徴収
		/// 4はゼロ税率
		/// </remarks>
		/// </summary>
		public string Lslbz
		{
			get{return lslbz;}
			set{lslbz = value;}
		}

		/// <summary>
		/// 優遇税制政策情報
		/// </summary>
		public string Yhzcsm
		{
			get{return yhzcsm;}
			set{yhzcsm = value;}
		}
		
		/// <summary>
		/// 費用壓縮付加金
		/// {0は付加がなく、1は付加があります。}
		/// </summary>
		public string Cpybz
		{
			get{return cpybz;}
			set{cpybz = value;}
		}

		/// <summary>
		/// 商品単価
		/// </summary>
		public decimal Dj
		{
			get{return dj;}
			set{dj = value;}
		}
		/// <summary>
		/// 商品数量
		/// </summary>
		public decimal Sl
		{
			get{return sl;}
			set{sl = value;}
		}

		/// <summary>
		/// 商品金額
		/// </summary>
		public decimal Je
		{
			get{return je;}
			// Only Je is rounded on assignment: 10.005 is stored as 10.01 and -10.005 as -10.01.
			// Dj, Sl and Kce are stored as given.
			set{je = Math.Round(value, 2, MidpointRounding.AwayFromZero);}
		}

		/// <summary>
		/// 商品税率
		/// </summary>
		public decimal Slv
		{
			get{return slv;}
			set{slv = value;}
		}

		/// <summary>
		/// 控除金額 
		/// </summary>
		public decimal Kce
		{
			get{return kce;}
			set{kce = value;}
		}
	}

	/// <summary>
	/// 商品明細項目リスト
	/// </summary>
	public class InvoiceItemCollection : IList<InvoiceItem>
	{
		/// <summary>
		/// Items keep their insertion order. InvoiceItem does not override Equals, so IndexOf,
		/// Contains and Remove compare items by reference.
		/// </summary>
		private List<InvoiceItem> list = new List<InvoiceItem>();
		
		public int IndexOf(InvoiceItem item)
		{
			return list.IndexOf(item);
		}

		public void Insert(int index, InvoiceItem item)
		{
			list.Insert(index, item);
		}

		public void RemoveAt(int index)
		{
			list.RemoveAt(index);
		}

		public InvoiceItem this[int index]
		{
			get
			{
				return list[index];
			}
			set
			{
				list[index] = value;
			}
		}

		public void Add(InvoiceItem item)
		{
			list.Add(item);
		}

		public void Clear()
		{
			list.Clear();
		}

		public bool Contains(InvoiceItem item)
		{
			return list.Contains(item);
		}

		public void CopyTo(InvoiceItem[] array, int arrayIndex)
		{
			list.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get{return list.Count;}
		}

		public bool IsReadOnly
		{
			// The collection can always be changed; it never reports itself as read-only.
			get{return false;}
		}

		public bool Remove(InvoiceItem item)
		{			
			return list.Remove(item);
		}

		public IEnumerator<InvoiceItem> GetEnumerator()
		{
			return list.GetEnumerator();
		}

		/// <summary>
		/// The non-generic enumerator walks the same inner list as the generic one.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
