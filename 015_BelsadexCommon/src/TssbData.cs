/*
 * Holds one filing record as plain fields with defaults, and links records into a tree. The
 * constructor points its own `SubTssbList` collection back at the new object as parent. `Remove`
 * and `Index` both work through `_ParentCollection`, and `Parent` returns `_ParentProduct`; both
 * links are internal and are not set on the object itself by this class. `Copy` clones a record
 * through reflection and then recursively clones its children, giving a copy of the whole subtree.
 */
using System;
using System.Data;
using System.Reflection;

using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.Data.OleDb;

using Belsadex.Service;

namespace Belsadex.Common
{
	public class TssbData
	{
		#region TssbData
		/// <summary>
		/// Strings start as "" and numbers as 0, so a new record never holds null text.
		/// </summary>
		private string _sb_no = "";
		private string _ysb_ym = "";
		private string _ysb_no = "";
		private string _bgd_no = "";
		private string _hxd_no = "";
		private string _dlzm_no = "";
		private double _amt = 0;
		private double _rmb_amt = 0;
		private double _se = 0;
		private double _qnt = 0;
		private double _jhqnt = 0;
		private string _swcmcode = "";
		private string _swcmname = "";
		private string _hgcmname = "";
		private string _inv_no = "";
		/// <summary>
		/// `lj_date` and `jxs_date` default to the date the object is created, at midnight. An
		/// object created at 15:30 on a given day holds that day at 00:00.
		/// </summary>
		private DateTime _lj_date = DateTime.Now.Date;
		private DateTime _jxs_date = DateTime.Now.Date;
		private string _cmcode = "";
		private string _cmname = "";
		private string _cmunit = "";
		private double _zsl = 0;
		private double _tsl = 0;
		private string _zyfp_no = "";
		private string _sz = "";
		private string _fp = "";
		private string _note = "";
		/// <summary>
		/// `sb_flag` starts at 1, not 0.
		/// </summary>
		private int _sb_flag = 1;
		private double _yb_hl = 0;
		private double _usd_hl = 0;
		private string _ywlxcode = "";
		private string _ywlxname = "";
		private string _bicode = "";
		private string _fh_user = "";
		private string _fh_addr = "";
		private string _srpz_no = "";
		private string _busicode = "";
		private string _toolTipText = "";
		/// <summary>
		/// `Tag` can hold any object. `Copy` assigns the same reference to the clone, so the
		/// original and the copy share it.
		/// </summary>
		private object _tag = null;
		public string ysb_ym
		{
			get{ return _ysb_ym; }
			set{ _ysb_ym = value; }
		}

		public string ysb_no
		{
			get{ return _ysb_no; }
			set{ _ysb_no = value; }
		}

		public string bgd_no
		{
			get{ return _bgd_no; }
			set{ _bgd_no = value; }
		}

		public string hxd_no
		{
			get { return _hxd_no; }
			set { _hxd_no = value; }
		}

		public string dlzm_no
		{
			get { return _dlzm_no; }
			set { _dlzm_no = value; }
		}

		public string swcmcode
		{
			get { return _swcmcode; }
			set { _swcmcode = value; }
		}

		public string swcmname
		{
			get { return _swcmname; }
			set { _swcmname = value; }
		}

		public string hgcmname
		{
			get { return _hgcmname; }
			set { _hgcmname = value; }
		}

		public string inv_no
		{
			get { return _inv_no; }
			set { _inv_no = value; }
		}

		public DateTime lj_date
		{
			get{ return _lj_date; }
			set{ _lj_date = value; }
		}

		public DateTime jxs_date
		{
			get{ return _jxs_date; }
			set{ _jxs_date = value; }
		}

		public string cmcode
		{
			get{ return _cmcode; }
			set{ _cmcode = value; }
		}

		public string cmname
		{
			get{ return _cmname; }
			set{ _cmname = value; }
		}

		public string cmunit
		{
			get { return _cmunit; }
			set { _cmunit = value; }
		}

		public string ywlxcode
		{
			get { return _ywlxcode; }
			set { _ywlxcode = value; }
		}

		public string ywlxname
		{
			get { return _ywlxname; }
			set { _ywlxname = value; }
		}

		public string bicode
		{
			get { return _bicode; }
			set { _bicode = value; }
		}

		public string fh_user
		{
			get { return _fh_user; }
			set { _fh_user = value; }
		}

		public string fh_addr
		{
			get { return _fh_addr; }
			set { _fh_addr = value; }
		}

		public string sb_no
		{
			get { return _sb_no; }
			set { _sb_no = value; }
		}

		public string srpz_no
		{
			get { return _srpz_no; }
			set { _srpz_no = value; }
		}

		public string busicode
		{
			get { return _busicode; }
			set { _busicode = value; }
		}

		public string zyfp_no
		{
			get { return _zyfp_no; }
			set { _zyfp_no = value; }
		}

		public string sz
		{
			get { return _sz; }
			set { _sz = value; }
		}

		public string fp
		{
			get { return _fp; }
			set { _fp = value; }
		}

		public string note
		{
			get { return _note; }
			set { _note = value; }
		}

		public int sb_flag
		{
			get { return _sb_flag; }
			set { _sb_flag = value; }
		}

		public double amt
		{
			get { return _amt; }
			set { _amt = value; }
		}

		public double yb_hl
		{
			get { return _yb_hl; }
			set { _yb_hl = value; }
		}

		public double usd_hl
		{
			get { return _usd_hl; }
			set { _usd_hl = value; }
		}

		public double rmb_amt
		{
			get { return _rmb_amt; }
			set { _rmb_amt = value; }
		}

		public double se
		{
			get { return _se; }
			set { _se = value; }
		}

		public double zsl
		{
			get { return _zsl; }
			set { _zsl = value; }
		}

		public double tsl
		{
			get { return _tsl; }
			set { _tsl = value; }
		}

		public double qnt
		{
			get { return _qnt; }
			set { _qnt = value; }
		}

		public double jhqnt
		{
			get { return _jhqnt; }
			set { _jhqnt = value; }
		}

		/// <summary>
		/// 设置或获取鼠标指针停在控件上要显示的文本
		/// </summary>
		public string ToolTipText
		{
			get{return _toolTipText;}
			set{_toolTipText = value;}
		}

		/// <summary>
		/// 设置或获取包含有关控件的数据的对象
		/// </summary>
		public object Tag
		{
			get{return _tag;}
			set{_tag = value;}
		}
		#endregion

		#region Nested view structure
		/// <summary>
		/// 得到父申报数据
		/// </summary>
		public TssbData Parent
		{
			// This returns null unless other code in the assembly has set `_ParentProduct`.
			get{return _ParentProduct;}
		}

		/// <summary>
		/// These links are internal so other types in the assembly can set them. While
		/// `_ParentCollection` stays null, `Remove` does nothing and `Index` returns -1.
		/// </summary>
		internal TssbData _ParentProduct = null;
		internal TssbDataCollection _ParentCollection = null;
		private TssbDataCollection _SubProductList = new TssbDataCollection();

		/// <summary>
		/// 得到父申报数据集合
		/// </summary>
		private TssbDataCollection ParentCollection
		{
			get{return _ParentCollection;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// 复制申报数据
		/// </summary>
		/// <returns></returns>
		public TssbData Copy()
		{
			// Only public properties with a setter are copied, so `Parent`, `Index` and
			// `SubTssbList` are skipped. Value fields and strings are copied by value, and `Tag`
			// is copied by reference.
			TssbData zyfp = new TssbData();
			Type iType = this.GetType();
			PropertyInfo[] list = iType.GetProperties();
			foreach (PropertyInfo pi in list)
			{
				if (pi.CanWrite)
				{
					pi.SetValue(zyfp, pi.GetValue(this, null), null);
				}
			}
			// Each child is copied recursively and added to the clone's own collection, so the
			// clone gets its own subtree, as deep as the original's.
			foreach (TssbData zyfp1 in this.SubTssbList)
			{
				zyfp.SubTssbList.Add(zyfp1.Copy());
			}
			return zyfp;
		}

		/// <summary>
		/// 将申报数据移除它所属集合
		/// </summary>
		public void Remove()
		{
			// Removal goes through the owning collection. A record with no collection is left as
			// it is, without an error.
			if (this.ParentCollection != null)
				this.ParentCollection.Remove(this);
		}

		/// <summary>
		/// 得到申报数据的索引位置
		/// </summary>
		public int Index
		{
			get
			{
				// The position comes from `IndexOf` on the owning collection, or -1 when the
				// record has none.
				if (this.ParentCollection != null)
					return this.ParentCollection.IndexOf(this);
				return -1;
			}
		}

		/// <summary>
		/// 得到申报数据集合
		/// </summary>
		public TssbDataCollection SubTssbList
		{
			get{return _SubProductList;}
		}
		#endregion

        private string _ggxh = "";
        /// <summary>
        /// 规格型号
        /// </summary>
        public string ggxh
        {
            get { return _ggxh; }
            set { _ggxh = value; }
        }
        private string _biname = "";
        /// <summary>
        /// 币种名称
        /// </summary>
        public string biname
        {
            get { return _biname; }
            set { _biname = value; }
        }
        private string _fjksfh_yy = "";
        /// <summary>
        /// 非金库付汇原因
        /// </summary>
        public string fjksfh_yy
        {
            get { return _fjksfh_yy; }
            set { _fjksfh_yy = value; }
        }
        private string _stsh_yycd = "";
        /// <summary>
        /// 收汇原因产地
        /// </summary>
        public string stsh_yycd
        {
            get { return _stsh_yycd; }
            set { _stsh_yycd = value; }
        }
        private string _stsh_yysm = "";
        /// <summary>
        /// 收汇原因说明
        /// </summary>
        public string stsh_yysm
        {
            get { return _stsh_yysm; }
            set { _stsh_yysm = value; }
        }
        private string _stsh_jzclzl = "";
        /// <summary>
        /// 进账材料种类
        /// </summary>
        public string stsh_jzclzl
        {
            get { return _stsh_jzclzl; }
            set { _stsh_jzclzl = value; }
        }
        private string _stsh_jzclmc = "";
        /// <summary>
        /// 进账材料名称
        /// </summary>
        public string stsh_jzclmc
        {
            get { return _stsh_jzclmc; }
            set { _stsh_jzclmc = value; }
        }
        private string _ht_no = "";
        /// <summary>
        /// 合同编号
        /// </summary>
        public string ht_no
        {
            get { return _ht_no; }
            set { _ht_no = value; }
        }
        private double _stsh_rmb_amt = 0;
        /// <summary>
        /// 实退收汇人民币金额
        /// </summary>
        public double stsh_rmb_amt
        {
            get { return _stsh_rmb_amt; }
            set { _stsh_rmb_amt = value; }
        }
        /// <summary>
        /// `htsh_date` defaults to 1 January 1900, while `sh_date` below defaults to the creation
        /// date.
        /// </summary>
        private DateTime _htsh_date = new DateTime(1900, 1, 1);
        /// <summary>
        /// 合同审核日期
        /// </summary>
        public DateTime htsh_date
        {
            get { return _htsh_date; }
            set { _htsh_date = value; }
        }
        private DateTime _sh_date = DateTime.Now.Date;
        /// <summary>
        /// 业务审核日期
        /// </summary>
        public DateTime sh_date
        {
            get { return _sh_date; }
            set { _sh_date = value; }
        }
        private double _sh_yb_amt = 0;
        /// <summary>
        /// 审核原币金额
        /// </summary>
        public double sh_yb_amt
        {
            get { return _sh_yb_amt; }
            set { _sh_yb_amt = value; }
        }
        private double _yb_amt = 0;
        /// <summary>
        /// 原币金额
        /// </summary>
        public double yb_amt
        {
            get { return _yb_amt; }
            set { _yb_amt = value; }
        }

        public TssbData()
        {
            // The child collection learns its owner here, before any child can be added.
            SubTssbList._ParentProduct = this;
        }
	}
}
