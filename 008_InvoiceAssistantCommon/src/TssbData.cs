/*
 * Models one tax-refund record row and lets rows form a tree: each TssbData owns a SubTssbList of
 * child rows and remembers the collection it sits in. The links are written by TssbDataCollection.
 * Add and Insert set _ParentCollection to that collection and _ParentProduct to the collection's
 * owner. The constructor makes each row the owner of its own SubTssbList, so children added there
 * report this row as Parent. Remove and Index work through the stored collection, and Copy clones
 * a row with its whole subtree by reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 退税申报记录实体类
    /// </summary>
    public class TssbData
    {
        #region 属性变量
        /// <summary>
        /// String fields start as "" and numeric ones as 0, so a new row reads as blank. The
        /// declaration classes' Check methods test these values directly with == "" and == 0.
        /// </summary>
        private string _sb_no = "";
        /// <summary>
        /// 申报件号
        /// </summary>
        public string sb_no
        {
            get { return _sb_no; }
            set { _sb_no = value; }
        }

        private string _ysb_ym = "";
        /// <summary>
        /// 原申报月份
        /// </summary>
        public string ysb_ym
        {
            get { return _ysb_ym; }
            set { _ysb_ym = value; }
        }

        private string _ysb_no = "";
        /// <summary>
        /// 原申报件号
        /// </summary>
        public string ysb_no
        {
            get { return _ysb_no; }
            set { _ysb_no = value; }
        }

        private string _bgd_no = "";
        /// <summary>
        /// 报关单号码
        /// </summary>
        public string bgd_no
        {
            get { return _bgd_no; }
            set { _bgd_no = value; }
        }

        private string _hxd_no = "";
        /// <summary>
        /// 核销单号码
        /// </summary>
        public string hxd_no
        {
            get { return _hxd_no; }
            set { _hxd_no = value; }
        }

        private string _dlzm_no = "";
        /// <summary>
        /// 代理证明编号
        /// </summary>
        public string dlzm_no
        {
            get { return _dlzm_no; }
            set { _dlzm_no = value; }
        }

        private string _srpz_no = "";
        /// <summary>
        /// 收入凭证编号
        /// </summary>
        public string srpz_no
        {
            get { return _srpz_no; }
            set { _srpz_no = value; }
        }

        private string _busicode = "";
        /// <summary>
        /// 银行业务编号
        /// </summary>
        public string busicode
        {
            get { return _busicode; }
            set { _busicode = value; }
        }

        private string _swcmcode = "";
        /// <summary>
        /// 商务部品牌商品编码
        /// </summary>
        public string swcmcode
        {
            get { return _swcmcode; }
            set { _swcmcode = value; }
        }

        private string _swcmname = "";
        /// <summary>
        /// 商务部品牌商品名称
        /// </summary>
        public string swcmname
        {
            get { return _swcmname; }
            set { _swcmname = value; }
        }

        private string _hgcmname = "";
        /// <summary>
        /// 海关申报品名
        /// </summary>
        public string hgcmname
        {
            get { return _hgcmname; }
            set { _hgcmname = value; }
        }


        private string _inv_no = "";
        /// <summary>
        /// 外贸发票号码
        /// </summary>
        public string inv_no
        {
            get { return _inv_no; }
            set { _inv_no = value; }
        }

        /// <summary>
        /// Both dates default to the day the row was created, with the time removed, rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _lj_date = DateTime.Now.Date;
        /// <summary>
        /// 离境日期
        /// </summary>
        public DateTime lj_date
        {
            get { return _lj_date; }
            set { _lj_date = value; }
        }

        private DateTime _jxs_date = DateTime.Now.Date;
        /// <summary>
        /// 进销项日期
        /// </summary>
        public DateTime jxs_date
        {
            get { return _jxs_date; }
            set { _jxs_date = value; }
        }

        private string _cmcode = "";
        /// <summary>
        /// 商品代码
        /// </summary>
        public string cmcode
        {
            get { return _cmcode; }
            set { _cmcode = value; }
        }

        private string _cmname = "";
        /// <summary>
        /// 商品名称
        /// </summary>
        public string cmname
        {
            get { return _cmname; }
            set { _cmname = value; }
        }

        private string _cmunit = "";
        /// <summary>
        /// 商品单位
        /// </summary>
        public string cmunit
        {
            get { return _cmunit; }
            set { _cmunit = value; }
        }

        private string _zyfp_no = "";
        /// <summary>
        /// 增值发票号码
        /// </summary>
        public string zyfp_no
        {
            get { return _zyfp_no; }
            set { _zyfp_no = value; }
        }

        /// <summary>
        /// WMTssb.Check compares this value with "V" to decide whether amt must be nonzero.
        /// </summary>
        private string _sz = "";
        /// <summary>
        /// 视同
        /// </summary>
        public string sz
        {
            get { return _sz; }
            set { _sz = value; }
        }

        private string _fp = "";
        /// <summary>
        /// 发票类型
        /// </summary>
        public string fp
        {
            get { return _fp; }
            set { _fp = value; }
        }

        private string _note = "";
        /// <summary>
        /// 备注
        /// </summary>
        public string note
        {
            get { return _note; }
            set { _note = value; }
        }

        private string _ywlxcode = "";
        /// <summary>
        /// 业务类型代码
        /// </summary>
        public string ywlxcode
        {
            get { return _ywlxcode; }
            set { _ywlxcode = value; }
        }

        private string _ywlxname = "";
        /// <summary>
        /// 业务类型名称
        /// </summary>
        public string ywlxname
        {
            get { return _ywlxname; }
            set { _ywlxname = value; }
        }

        private string _bicode = "";
        /// <summary>
        /// 币种代码
        /// </summary>
        public string bicode
        {
            get { return _bicode; }
            set { _bicode = value; }
        }


        private string _fh_user = "";
        /// <summary>
        /// 发货人
        /// </summary>
        public string fh_user
        {
            get { return _fh_user; }
            set { _fh_user = value; }
        }

        private string _fh_addr = "";
        /// <summary>
        /// 发货人地址
        /// </summary>
        public string fh_addr
        {
            get { return _fh_addr; }
            set { _fh_addr = value; }
        }











        /// <summary>
        /// HwckTssb.Check requires a nonzero amt on the rows it checks. WMTssb.Check requires it on
        /// CkshList rows, and on TsjhList rows only when sz is "V".
        /// </summary>
        private double _amt = 0;
        /// <summary>
        /// 进货凭证金额
        /// </summary>
        public double amt
        {
            get { return _amt; }
            set { _amt = value; }
        }


        private double _yb_hl = 0;
        /// <summary>
        /// 出口销项原币汇率
        /// </summary>
        public double yb_hl
        {
            get { return _yb_hl; }
            set { _yb_hl = value; }
        }

        private double _usd_hl = 0;
        /// <summary>
        /// 出口销项美元汇率
        /// </summary>
        public double usd_hl
        {
            get { return _usd_hl; }
            set { _usd_hl = value; }
        }

        private double _rmb_amt = 0;
        /// <summary>
        /// 计税金额
        /// </summary>
        public double rmb_amt
        {
            get { return _rmb_amt; }
            set { _rmb_amt = value; }
        }

        private double _se = 0;
        /// <summary>
        /// 税额
        /// </summary>
        public double se
        {
            get { return _se; }
            set { _se = value; }
        }

        private double _qnt = 0;
        /// <summary>
        /// 商品数量
        /// </summary>
        public double qnt
        {
            get { return _qnt; }
            set { _qnt = value; }
        }

        private double _zsl = 0;
        /// <summary>
        /// 增值税率
        /// </summary>
        public double zsl
        {
            get { return _zsl; }
            set { _zsl = value; }
        }

        private double _tsl = 0;
        /// <summary>
        /// 退税率
        /// </summary>
        public double tsl
        {
            get { return _tsl; }
            set { _tsl = value; }
        }

        /// <summary>
        /// Defaults to 1 rather than 0. Copy carries it over like any other writable property.
        /// </summary>
        private int _sb_flag = 1;
        /// <summary>
        /// 退税申报标记
        /// </summary>
        public int sb_flag
        {
            get { return _sb_flag; }
            set { _sb_flag = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Field initializers run before this body, so _SubProductList already exists. Making this
        /// row its owner causes Add and Insert on SubTssbList to set each child's Parent to this
        /// row.
        /// </summary>
        public TssbData()
        {
            _SubProductList._ParentProduct = this;
        }
        #endregion

        #region copy
        public TssbData Copy()
        {
            // The new row gets its own empty SubTssbList owned by item, so the children added
            // below point to the copy, not to the source.
            TssbData item = new TssbData();
            Type objectType = this.GetType();
            // GetProperties returns public instance properties. Parent, Index and SubTssbList have
            // no setter and are skipped by CanWrite, so only data values are copied. Those values
            // are strings, which are immutable, or doubles, ints and DateTimes, which are value
            // types, so the copy shares nothing mutable with the source.
            foreach (PropertyInfo property in objectType.GetProperties())
            {
                if (property.CanWrite) property.SetValue(item, property.GetValue(this, null), null);
            }

            // Recursion rebuilds the subtree. A row with two children that each have one child
            // yields five new objects with the same shape.
            foreach (TssbData subProduct in this.SubTssbList)
            {
                item.SubTssbList.Add(subProduct.Copy());
            }

            // The returned copy has no collection and no parent, so it stays detached until a
            // collection's Add or Insert links it.
            return item;
        }
        #endregion

        #region parent
        /// <summary>
        /// Written only by TssbDataCollection's Add, Insert and Remove. It is internal so that the
        /// collection class in this assembly can set it.
        /// </summary>
        internal TssbDataCollection _ParentCollection = null;

        /// <summary>
        /// This is the owner of the collection the row was added to. It is null when the row is in
        /// no collection or sits in a list that has no owning row.
        /// </summary>
        public TssbData Parent { get { return _ParentProduct; } }
        private TssbDataCollection ParentCollection { get { return _ParentCollection; } }
        #endregion

        #region hirarchy
        // 将本项移除当前项集合
        public void Remove()
        {
            // Does nothing for a row that was never added. Otherwise the collection clears both
            // links and removes the row.
            if (ParentCollection != null) ParentCollection.Remove(this);
        }

        // 本项在集合中的索引
        public int Index
        {
            get
            {
                // -1 means the row is not in any collection, matching IndexOf's not-found value.
                if (ParentCollection != null)
                    return ParentCollection.IndexOf(this);
                else
                    return -1;
            }
        }

        /// <summary>
        /// Copied from the collection's _ParentProduct on Add or Insert, so it is the row whose
        /// SubTssbList received this row.
        /// </summary>
        internal TssbData _ParentProduct = null;
        /// <summary>
        /// Created per instance, and the constructor points its _ParentProduct at this row.
        /// </summary>
        private TssbDataCollection _SubProductList = new TssbDataCollection();

        public TssbDataCollection SubTssbList { get { return _SubProductList; } }
        #endregion
    }
}
