/*
 * Holds one document-completion record: a header with bsm, sb_ym and dzsq_flag, plus a TssbList of
 * detail rows that Check validates against the header. Each letter found in dzsq_flag makes one
 * field mandatory on every row: D needs dlzm_no, B needs bgd_no, and H needs hxd_no unless iskjmy
 * is true.
 */
using System;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 单证收齐实体类
    /// </summary>
    public class QqsqTssb
    {
        #region 变量
        private string _bsm = "";
        private string _sb_ym = "";
        private string _dzsq_flag = "";
        private string _note = "";
        private TssbDataCollection _ZyfpList = new TssbDataCollection();
        /// <summary>
        /// Defaults to false; when it is true, Check skips the H rule for hxd_no.
        /// </summary>
        private bool _iskjmy = false;
        #endregion

        #region 属性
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
        /// 单证收齐标志
        /// </summary>
        public string dzsq_flag
        {
            get { return _dzsq_flag; }
            set { _dzsq_flag = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string note
        {
            get { return _note; }
            set { _note = value; }
        }

        public bool iskjmy
        {
            get { return _iskjmy; }
            set { _iskjmy = value; }
        }

        /// <summary>
        /// 单证收齐列表
        /// </summary>
        public TssbDataCollection TssbList { get { return _ZyfpList; } }

        #endregion
        /// <summary>
        /// 检测是否出错
        /// </summary>
        public void Check()
        {
            if (bsm == "") throw new Exception("报关单编号不能为空！");
            // One row is enough, and the loop below checks every row, including the last.
            if (TssbList.Count == 0) throw new Exception("未包含单证收齐明细！");

            for (int i = 0; i < TssbList.Count; i++)
            {
                // A row whose ysb_ym equals the header sb_ym throws. This is exact string
                // equality, so both values must be written in the same format.
                if (sb_ym == TssbList[i].ysb_ym) throw new Exception("当月出口数据不能收齐！");
                // The flags are found with IndexOf, so they combine: "DB" requires both dlzm_no
                // and bgd_no on every row. Letter case matters.
                if (dzsq_flag.IndexOf('D') >= 0 && TssbList[i].dlzm_no == "") throw new Exception("代理证明号不能为空！");
                if (dzsq_flag.IndexOf('B') >= 0 && TssbList[i].bgd_no == "") throw new Exception("报关单号码不能为空！");
                if (!iskjmy && dzsq_flag.IndexOf('H') >= 0 && TssbList[i].hxd_no == "") throw new Exception("核销单号码不能为空！");
            }
        }
    }
}
