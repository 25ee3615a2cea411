/*
 * Holds the header of one foreign-trade refund declaration and three TssbDataCollection lists:
 * TsjhList, TssbList and CkshList. Check runs in a fixed order: header fields, then TsjhList rows,
 * then TssbList rows, then CkshList rows. It throws a plain Exception at the first failure, so the
 * message describes only one problem. TsjhList and CkshList are looped only up to Count - 1, so
 * their last entry is never examined, while every TssbList entry is checked. Callers fill the
 * header and all three lists before calling Check.
 */
using System;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 外贸退税申报信息
    /// </summary>
    public class WMTssb
    {
        #region 私有变量
        private string _bsm = "";
        private string _sb_ym = "";
        private string _sb_pc = "";
        private string _ldlp_no = "";
        private string _hgdjc_no = "";
        private string _inv_no = "";
        private string _dlzm_no = "";
        private string _yqshzm_no = "";
        private string _note = "";

        /// <summary>
        /// Starts as the creation day; Check does not test it.
        /// </summary>
        private DateTime _jxs_date = DateTime.Now.Date;
        private double _yb_hl = 0;
        private double _usd_hl = 0;

        /// <summary>
        /// Each list is created once per instance, and its property has no setter, so callers fill
        /// these same collections.
        /// </summary>
        private TssbDataCollection _tsjhList = new TssbDataCollection();
        private TssbDataCollection _tssbList = new TssbDataCollection();
        private TssbDataCollection _ckshList = new TssbDataCollection();
        #endregion

        #region 类属性
        /// <summary>
        /// 报关单编号
        /// </summary>
        public string bsm
        {
            get { return _bsm; }
            set { _bsm = value; }
        }

        /// <summary>
        /// 申报月份
        /// </summary>
        public string sb_ym
        {
            get { return _sb_ym; }
            set { _sb_ym = value; }
        }

        /// <summary>
        /// 申报批次
        /// </summary>
        public string sb_pc
        {
            get { return _sb_pc; }
            set { _sb_pc = value; }
        }

        /// <summary>
        /// 两单联票号
        /// </summary>
        public string ldlp_no
        {
            get { return _ldlp_no; }
            set { _ldlp_no = value; }
        }

        /// <summary>
        /// 出口销售日
        /// </summary>
        public DateTime jxs_date
        {
            get { return _jxs_date; }
            set { _jxs_date = value; }
        }

        /// <summary>
        /// 海关单据证明号
        /// </summary>
        public string hgdjc_no
        {
            get { return _hgdjc_no; }
            set { _hgdjc_no = value; }
        }

        /// <summary>
        /// 销项发票号码
        /// </summary>
        public string inv_no
        {
            get { return _inv_no; }
            set { _inv_no = value; }
        }

        /// <summary>
        /// 代理证明编号
        /// </summary>
        public string dlzm_no
        {
            get { return _dlzm_no; }
            set { _dlzm_no = value; }
        }

        /// <summary>
        /// 银行业务编号
        /// </summary>
        public string yqshzm_no
        {
            get { return _yqshzm_no; }
            set { _yqshzm_no = value; }
        }

        /// <summary>
        /// 销项原币汇率
        /// </summary>
        public double yb_hl
        {
            get { return _yb_hl; }
            set { _yb_hl = value; }
        }

        /// <summary>
        /// 销项美元汇率
        /// </summary>
        public double usd_hl
        {
            get { return _usd_hl; }
            set { _usd_hl = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string note
        {
            get { return _note; }
            set { _note = value; }
        }

        /// <summary>
        /// 退税申报列表
        /// </summary>
        public TssbDataCollection TssbList { get { return _tssbList; } }

        /// <summary>
        /// 出口收汇列表
        /// </summary>
        public TssbDataCollection CkshList { get { return _ckshList; } }

        /// <summary>
        /// 增值发票列表
        /// </summary>
        public TssbDataCollection TsjhList { get { return _tsjhList; } }
        #endregion

        #region 方法

        /// <summary>
        /// 检测是否出错
        /// </summary>
        public void Check()
        {
            if (bsm == "") throw new Exception("报关单编号不能为空！");
            // At least two TsjhList entries are required. With exactly two, only index 0 is
            // checked below.
            if (!(TsjhList.Count > 1)) throw new Exception("未包含进货凭证明细！");
            // Length counts characters: a 15-character inv_no throws, 14 characters pass, and an
            // empty inv_no passes.
            if (inv_no.Length > 14) throw new Exception("出口发票号码长度不能超过14位！");
            // Reached only with two or more CkshList entries, where it gives a message specific to
            // receipts. In every other case, the next line rejects a zero yb_hl.
            if (CkshList.Count > 1 && yb_hl == 0) throw new Exception("存在出口收汇信息，原币汇率不能为零！");
            if (yb_hl == 0) throw new Exception("原币汇率不能为零！");
            if (usd_hl == 0) throw new Exception("美元汇率不能为零！");

            for (int i = 0; i < TsjhList.Count - 1; i++)
            {
                if (TsjhList[i].bgd_no == "") throw new Exception("报关单号码不能为空！");
                if (TsjhList[i].cmcode == "") throw new Exception("商品代码不能为空！");
                if (TsjhList[i].zyfp_no == "") throw new Exception("进货凭证号不能为空！");

                if (TsjhList[i].qnt == 0) throw new Exception("数量不能为零！");
                if (TsjhList[i].se == 0) throw new Exception("税额不能为零！");

                // amt must be nonzero only for rows whose sz is exactly "V". Rows with other sz
                // values may have amt 0, although se must be nonzero on every checked row.
                if (TsjhList[i].sz == "V")//销售
                {
                    if (TsjhList[i].amt == 0) throw new Exception("计税金额不能为零！");
                }

                // Compares each checked row with every later checked row and stops at the first
                // mismatch. Example: rows ("A","X") and ("A","Y") as (bgd_no, cmcode) throw and
                // name A, while ("A","X") and ("B","Y") pass.
                for (int j = i + 1; j < TsjhList.Count - 1; j++)//检测相同报关单的所用的商品编码是否一致
                {
                    if (TsjhList[i].bgd_no == TsjhList[j].bgd_no && TsjhList[i].cmcode != TsjhList[j].cmcode)
                        throw new Exception("报关单[" + TsjhList[i].bgd_no + "]录入商品代码不一致！");
                }
            }

            // Every TssbList entry is checked, including the last, and an empty TssbList passes.
            for (int i = 0; i < TssbList.Count; i++)
            {
                if (TssbList[i].cmcode == "") throw new Exception("商品代码不能为空！");
                if (TssbList[i].qnt == 0) throw new Exception("数量不能为零！");
            }

            // With zero or one CkshList entry nothing is checked. Each row's own yb_hl must be
            // nonzero, separate from the header yb_hl tested above.
            for (int i = 0; i < CkshList.Count - 1; i++)
            {
                if (CkshList[i].srpz_no == "") throw new Exception("收入凭证号码不能为空！");
                if (CkshList[i].busicode == "") throw new Exception("银行业务编号不能为空！");
                if (CkshList[i].amt == 0) throw new Exception("收汇金额不能为零！");
                if (CkshList[i].yb_hl == 0) throw new Exception("收汇汇率不能为零！");
            }
        }
        #endregion
    }
}
