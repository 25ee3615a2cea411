/*
 * Defines TssbData, one detail row of strings, dates and amounts that can own child rows, and
 * TssbDataCollection, the list used both for header detail lists and for child lists. Each
 * TssbData creates its own SubTssbList and marks itself as that list's owner, so rows added there
 * learn their parent row and their collection. Add, Insert and Remove on the collection keep
 * _ParentProduct and _ParentCollection in step, and Parent, Index and Remove on the row rely on
 * them. Copy builds a deep duplicate through reflection.
 */
using System;
using System.Collections;
using System.Data;

namespace InvoiceAssistant.Common
{
	public class TssbData
	{
		private string _sb_no="";
		private string _ysb_ym="";
		private string _ysb_no="";
		private string _bgd_no="";
		private string _hxd_no="";
		private string _dlzm_no="";
		private string _swcmcode="";
		private string _swcmname="";
		private string _hgcmname="";
		private string _ggxh="";
		private string _inv_no="";

		private DateTime _lj_date=DateTime.Now.Date;
		private DateTime _jxs_date=DateTime.Now.Date;
		private string _cmcode="";
		private string _cmname="";
		private string _cmunit="";
		private string _zyfp_no="";
		private string _sz="";
		private string _fp="";
		private string _note="";
		private string _ywlxcode="";
		private string _ywlxname="";
		private string _bicode="";
		private string _fh_user="";
		private string _fh_addr="";
		private string _srpz_no="";
		private string _busicode="";

		/// <summary>
		/// Starts at 1 rather than the zero used by the other numeric fields.
		/// </summary>
		private int _sb_flag=1;

		private double _amt=0;
		private double _rmb_amt=0;
		private double _se=0;
		private double _qnt=0;
		private double _zsl=0;
		private double _tsl=0;

		private double _yb_hl=0;
		private double _usd_hl=0;

		public TssbData()
		{
			// Field initializers run before this body, so _SubProductList already exists; setting
			// its owner here makes every child added later through SubTssbList report this row as
			// Parent.
			_SubProductList._ParentProduct=this;
		}

		public string ysb_ym
		{
			set{_ysb_ym=value;}
			get{return _ysb_ym;}
		}
		public string ysb_no
		{
			set{_ysb_no=value;}
			get{return _ysb_no;}
		}
		public string bgd_no
		{
			set{_bgd_no=value;}
			get{return _bgd_no;}
		}
		public string hxd_no
		{
			set{_hxd_no=value;}
			get{return _hxd_no;}
		}
		public string dlzm_no
		{
			set{_dlzm_no=value;}
			get{return _dlzm_no;}
		}
		public string swcmcode
		{
			set{_swcmcode=value;}
			get{return _swcmcode;}
		}
		public string swcmname
		{
			set{_swcmname=value;}
			get{return _swcmname;}
		}
		public string hgcmname
		{
			set{_hgcmname=value;}
			get{return _hgcmname;}
		}
		public string ggxh
		{
			set{_ggxh=value;}
			get{return _ggxh;}
		}
		public string inv_no
		{
			set{_inv_no=value;}
			get{return _inv_no;}
		}
		public DateTime lj_date
		{
			set{_lj_date=value;}
			get{return _lj_date;}
		}
		public DateTime jxs_date
		{
			set{_jxs_date=value;}
			get{return _jxs_date;}
		}
		public string cmcode
		{
			set{_cmcode=value;}
			get{return _cmcode;}
		}
		public string cmname
		{
			set{_cmname=value;}
			get{return _cmname;}
		}
		public string cmunit
		{
			set{_cmunit=value;}
			get{return _cmunit;}
		}
		public string ywlxcode
		{
			set{_ywlxcode=value;}
			get{return _ywlxcode;}
		}
		public string ywlxname
		{
			set{_ywlxname=value;}
			get{return _ywlxname;}
		}
		public string bicode
		{
			set{_bicode=value;}
			get{return _bicode;}
		}
		public string fh_user
		{
			set{_fh_user=value;}
			get{return _fh_user;}
		}
		public string fh_addr
		{
			set{_fh_addr=value;}
			get{return _fh_addr;}
		}
		public string sb_no
		{
			set{_sb_no=value;}
			get{return _sb_no;}
		}
		public string srpz_no
		{
			set{_srpz_no=value;}
			get{return _srpz_no;}
		}
		public string busicode
		{
			set{_busicode=value;}
			get{return _busicode;}
		}
		public string zyfp_no
		{
			set{_zyfp_no=value;}
			get{return _zyfp_no;}
		}
		public string sz
		{
			set{_sz=value;}
			get{return _sz;}
		}
		public string fp
		{
			set{_fp=value;}
			get{return _fp;}
		}
		public string note
		{
			set{_note=value;}
			get{return _note;}
		}
		public int sb_flag
		{
			set{_sb_flag=value;}
			get{return _sb_flag;}
		}
		public double amt
		{
			set{_amt=value;}
			get{return _amt;}
		}
		public double yb_hl
		{
			set{_yb_hl=value;}
			get{return _yb_hl;}
		}
		public double usd_hl
		{
			set{_usd_hl=value;}
			get{return _usd_hl;}
		}
		public double rmb_amt
		{
			set{_rmb_amt=value;}
			get{return _rmb_amt;}
		}
		public double se
		{
			set{_se=value;}
			get{return _se;}
		}
		public double zsl
		{
			set{_zsl=value;}
			get{return _zsl;}
		}
		public double tsl
		{
			set{_tsl=value;}
			get{return _tsl;}
		}
		public double qnt
		{
			set{_qnt=value;}
			get{return _qnt;}
		}

		#region 子数据隶属处理
		/// <summary>
		/// 父对象引用
		/// </summary>
		internal TssbData _ParentProduct;
		public TssbData Parent
		{	
			get
			{
				// Null until the row is added to some TssbData's SubTssbList, and set back to null
				// by the collection's Remove.
				return _ParentProduct;
			}
		}

		/// <summary>
		/// 父集合引用
		/// </summary>
		internal TssbDataCollection _ParentCollection;

		/// <summary>
		/// 父集
		/// </summary>
		private TssbDataCollection ParentCollection
		{
			get
			{
				return _ParentCollection;
			}
		}

		/// <summary>
		/// 复制数据对象
		/// </summary>
		/// <returns></returns>
		public TssbData Copy()
		{
			// Every public property with a setter is read from this row and assigned to the new
			// one, so Parent, Index and SubTssbList, which have no setters, are skipped and the
			// copy starts with null parent references.
			TssbData NewProduct = new TssbData();
			System.Type t=this.GetType();
			foreach(System.Reflection.PropertyInfo p in t.GetProperties())
			{
				if (p.CanWrite ) 
				{
					p.SetValue(NewProduct,p.GetValue(this,null),null);
				}
			}

			// Children are duplicated recursively and added through the new row's SubTssbList, so
			// each child copy gets the new row as its Parent.
			foreach( TssbData item in this.SubTssbList )
			{
				NewProduct.SubTssbList.Add( item.Copy() );
			}

			return NewProduct;
		}

		/// <summary>
		/// 在父集中将自己删除
		/// </summary>
		public void Remove()
		{
			// Does nothing for a row outside any collection; otherwise the collection's Remove
			// also clears both parent references.
			if ( ParentCollection != null ) 
				ParentCollection.Remove(this);
		}

		/// <summary>
		/// 在父集中的序号
		/// </summary>
		public int Index
		{
			get
			{
				// Returns -1 when the row has no collection, otherwise its position found by
				// searching the list.
				if ( ParentCollection != null ) 
					return ParentCollection.IndexOf(this);
				else
					return -1;
			}
		}

		/// <summary>
		/// 子数据对象集合
		/// </summary>
		private TssbDataCollection _SubProductList = new TssbDataCollection();
		/// <summary>
		/// 子数据对象集合
		/// </summary>
		public TssbDataCollection SubTssbList
		{
			get
			{
				return _SubProductList;
			}
		}

		#endregion
	}

	public class TssbDataCollection:System.Collections.CollectionBase
	{
		public TssbDataCollection()
		{
		}
		/// <summary>
		/// 父对象引用
		/// </summary>
		internal TssbData _ParentProduct;

		/// <summary>
		/// 数据项操作
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public TssbData this[int index]
		{
			get
			{
				// Both the getter and the setter go through List; unlike Add and Insert, the
				// setter does not update the row's parent references.
				return (TssbData)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// 插入项目之前执行的操作
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnInsert(int index, object value)
		{
			// Requires an exact type match, so subclasses of TssbData are rejected; this hook runs
			// only for inserts made through the inherited IList path, because Add and Insert below
			// write to InnerList directly.
			if ( value.GetType() != typeof (TssbData) )
				throw new Exception("本集合不支持该类型项目！");	

			base.OnInsert (index, value);
		}


		/// <summary>
		/// 插入项目
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public void Insert( int index , TssbData value )
		{
			// The row takes this collection's owner, which is null for a header list, before it is
			// placed at index.
			value._ParentProduct = _ParentProduct;
			value._ParentCollection = this;
			InnerList.Insert( index , value );
		}

		/// <summary>
		/// 将项目移除
		/// </summary>
		/// <param name="value"></param>
		public void Remove( TssbData value )
		{
			// Both references are cleared before the removal even if the row is not in this
			// collection, in which case InnerList.Remove changes nothing. RemoveAt and Clear
			// inherited from CollectionBase leave these references as they were.
			value._ParentProduct = null;
			value._ParentCollection = null;
			InnerList.Remove( value );
		}

		/// <summary>
		/// 在集合中序号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int IndexOf( TssbData value )
		{
			return InnerList.IndexOf( value );
		}

		/// <summary>
		/// 增加项目
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int Add( TssbData value )
		{
			value._ParentProduct = _ParentProduct;
			value._ParentCollection = this;
			// Returns the new row's index, e.g. 0 for the first row added.
			return InnerList.Add( value );
		}
	}
}
