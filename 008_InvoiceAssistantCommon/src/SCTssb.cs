/*
 * Holds the header of one production refund declaration and two TssbDataCollection lists, and
 * Check verifies the minimum data needed before use. Every property reads and writes a backing
 * field that starts as "", today's date or 0, so a value is null only if a caller assigns null.
 * Check examines only bsm and the TssbList rows. dlzm_no, dzbq_flag, the rates and TssbCjList are
 * carried but not validated. Callers set the fields and fill the lists first, then call Check,
 * which throws a plain Exception with a message at the first failure.
 */
using System;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 生产退税申报
    /// </summary>
    public class SCTssb
    {
        #region 变量

        private string _bsm = "";
        private string _sb_ym = "";
        private string _ss_year = "";
        private string _hgdjc_no = "";
        private string _inv_no = "";
        private string _dlzm_no = "";
        private string _dzbq_flag = "";
        private string _note = "";

        /// <summary>
        /// Starts as the creation day, with the time part removed by .Date.
        /// </summary>
        private DateTime _jxs_date = DateTime.Now.Date;
        /// <summary>
        /// Both rates start at zero, and Check does not test them.
        /// </summary>
        private double _yb_hl = 0;
        private double _usd_hl = 0;

        /// <summary>
        /// Each list is created with the object, and its property has no setter, so the same
        /// instance lasts as long as the SCTssb.
        /// </summary>
        private TssbDataCollection _ZyfpList = new TssbDataCollection();
        private TssbDataCollection _CjList = new TssbDataCollection();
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
        /// 生产年月份
        /// </summary>
        public string ss_year
        {
            get { return _ss_year; }
            set { _ss_year = value; }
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
        /// 单证不齐标志
        /// </summary>
        public string dzbq_flag
        {
            get { return _dzbq_flag; }
            set { _dzbq_flag = value; }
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
        /// 生产退税申报列表
        /// </summary>
        public TssbDataCollection TssbList { get { return _ZyfpList; } }

        /// <summary>
        /// 剪口明细列表
        /// </summary>
        public TssbDataCollection TssbCjList { get { return _CjList; } }

        #endregion

        #region 方法

        /// <summary>
        /// 检测是否出错
        /// </summary>
        public void Check()
        {
            if (bsm == "") throw new Exception("报关单编号不能为空！");
            // An empty list fails. Unlike HwckTssb and WMTssb, a single row is enough, and every
            // row is checked, including the last.
            if (TssbList.Count == 0) throw new Exception("未包含报关单明细！");

            for (int i = 0; i < TssbList.Count; i++)
            {
                // Rules run row by row in order, so the message names the first failing field of
                // the first failing row. Example: if row 0 has both bgd_no and cmcode empty, the
                // bgd_no message is reported.
                if (TssbList[i].bgd_no == "") throw new Exception("报关单号码不能为空！");
                if (TssbList[i].cmcode == "") throw new Exception("商品代码不能为空！");
            }
        }
        #endregion
    }
}
