/*
 * Holds the header of one export declaration and two TssbDataCollection lists, and Check validates
 * the header and its TssbList rows before the data is used. Every property reads and writes a
 * backing field that starts as "", today's date or 0, so an unset value reads as blank rather than
 * null. Callers fill the properties and lists first and then call Check, which throws a plain
 * Exception at the first rule that fails. Check never looks at TssbCjList, the dates or the two
 * rates.
 */
using System;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 货物出口退税申报
    /// </summary>
    public class HwckTssb
    {
        #region 变量

        private string _hwck_ID = "";
        private string _bsm = "";
        private string _sb_ym = "";
        private string _ss_year = "";
        private string _hgdjc_no = "";
        private string _bicode = "";
        private string _inv_no = "";
        private string _dzbq_flag = "";
        private string _note = "";

        /// <summary>
        /// Both dates default to the date part of DateTime.Now when the object is built, so an
        /// unset date is the creation day, not DateTime.MinValue.
        /// </summary>
        private DateTime _jxs_date = DateTime.Now.Date;
        private DateTime _lj_date = DateTime.Now.Date;
        /// <summary>
        /// Check does not test either rate, so a zero rate passes here.
        /// </summary>
        private double _yb_hl = 0;
        private double _usd_hl = 0;

        /// <summary>
        /// Each list is created once per instance, and its property has no setter, so callers fill
        /// the same collection rather than replace it.
        /// </summary>
        private TssbDataCollection _ZyfpList = new TssbDataCollection();
        private TssbDataCollection _CjList = new TssbDataCollection();
        #endregion

        #region 类属性

        /// <summary>
        /// 货物出口标识
        /// </summary>
        public string hwck_ID
        {
            get { return _hwck_ID; }
            set { _hwck_ID = value; }
        }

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
        /// 离境日期
        /// </summary>
        public DateTime lj_date
        {
            get { return _lj_date; }
            set { _lj_date = value; }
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
        /// 币种代码
        /// </summary>
        public string bicode
        {
            get { return _bicode; }
            set { _bicode = value; }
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
            // Holds the hxd_no of the previously checked row so that each row can be compared with
            // the one before it.
            string hxd_bm = "";//核销单编码

            if (bicode == "") throw new Exception("原币币别不能为空！");
            // At least two rows are required. The loop below stops before the last row, so with
            // exactly two rows only index 0 is examined.
            if (!(TssbList.Count > 1)) throw new Exception("未包含出口明细数据！");
            
            for (int i = 0; i < TssbList.Count - 1; i++)
            {
                // bgd_no is required only when dzbq_flag is empty; with "B" or "D" set, a blank
                // bgd_no passes.
                if (dzbq_flag == "")
                {
                    if (TssbList[i].bgd_no == "") throw new Exception("报关单号码不能为空！");
                }

                // This test uses only the header, so if it fails it throws on the first pass. The
                // comparison is exact and case-sensitive: "", "B" and "D" pass, while "BD" or "b"
                // throw.
                if (dzbq_flag != "" && dzbq_flag != "B" && dzbq_flag != "D") throw new Exception("单证不齐标志必须为“B”或“D”！");

                if (TssbList[i].cmcode == "") throw new Exception("商品代码不能为空！");
                if (TssbList[i].qnt == 0) throw new Exception("数量不能为零！");
                if (TssbList[i].amt == 0) throw new Exception("原币金额不能为零！");
                // The test is skipped while the tracked value is empty, so among the checked rows
                // "" followed by "H1" passes, "H1" followed by "H1" passes, and "H1" followed by
                // "H2" or "" throws.
                if (hxd_bm != "" && hxd_bm != TssbList[i].hxd_no) throw new Exception("核销单号码不唯一！");
                hxd_bm = TssbList[i].hxd_no;
            }
        }
        #endregion
    }
}
