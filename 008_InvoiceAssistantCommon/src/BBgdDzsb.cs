/*
 * Holds header values for a customs declaration record (bsm, ss_ym, no, reason, inv_no, note and
 * two rates) plus a TssbDataCollection of detail lines, and validates them before use. Callers set
 * the properties and fill TssbList, then call Check, which throws on the first problem it finds.
 */
using System;
using System.Windows.Forms;
using InvoiceAssistant.AutomaticInvoicing;
namespace InvoiceAssistant.Common
{
    public class BBgdDzsb
    {
        private string _bsm = "";
        private string _ss_ym = "";
        private string _no = "";
        private string _reason = "";
        private string _inv_no = "";
        private string _note = "";
        private double _yb_hl = 0;
        private double _usd_hl = 0;
        /// <summary>
        /// Created once per instance and exposed read-only through TssbList, so callers add lines
        /// to this same collection rather than replacing it.
        /// </summary>
        private TssbDataCollection _ZyfpList = new TssbDataCollection();

        public string bsm
        {
            set { _bsm = value; }
            get { return _bsm; }
        }

        public string ss_ym
        {
            set { _ss_ym = value; }
            get { return _ss_ym; }
        }

        public string no
        {
            set { _no = value; }
            get { return _no; }
        }

        public string reason
        {
            set { _reason = value; }
            get { return _reason; }
        }

        public string inv_no
        {
            set { _inv_no = value; }
            get { return _inv_no; }
        }

        public double yb_hl
        {
            set { _yb_hl = value; }
            get { return _yb_hl; }
        }

        public double usd_hl
        {
            set { _usd_hl = value; }
            get { return _usd_hl; }
        }

        public string note
        {
            set { _note = value; }
            get { return _note; }
        }
        #region 明细构造

        public TssbDataCollection TssbList
        {
            get { return _ZyfpList; }
        }
        /// <summary>
        /// Throws an Exception with a Chinese message on the first failure: an empty bsm, no detail
        /// lines, or any line with an empty bgd_no or cmcode. Unlike CkfpTssb.Check, every line is
        /// checked here, including the last.
        /// </summary>
        public void Check()
        {
            if (bsm == "") throw (new Exception("报关单编号不能为空！"));
            if (TssbList.Count == 0) throw (new Exception("未包含报关单明细！"));
            for (int i = 0; i < TssbList.Count; i++)
            {
                if (TssbList[i].bgd_no == "") throw (new Exception("报关单号码不能为空！"));
                if (TssbList[i].cmcode == "") throw (new Exception("商品代码不能为空！"));
            }
        }
        #endregion
    }
}
