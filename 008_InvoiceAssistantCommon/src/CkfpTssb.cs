/*
 * Holds one export-invoice record: header fields such as the declaration key, months, currency
 * code, rates and buyer details, plus a list of TssbData detail lines. CkfpRobot.CreateData fills
 * an instance, and Check validates it, throwing an Exception with a Chinese message on the first
 * rule broken. Check treats the last entry of TssbList and of CkshList as a blank placeholder and
 * skips it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using InvoiceAssistant.AutomaticInvoicing;

namespace InvoiceAssistant.Common
{
    public class CkfpTssb
    {
        private string _ckfp_ID = "";
        private string _bsm = "";
        private string _sb_ym = "";
        private string _ss_year = "";
        private string _hgdjc_no = "";
        private string _bicode = "";
        private string _inv_no = "";
        private string _dzbq_flag = "";
        private string _note = "";
        private string _gfnsrmc = "";
        private string _gfnsrsbh = "";
        private string _gfdzdh = "";
        private string _gfyhzh = "";
        /// <summary>
        /// Both dates default to the current date at construction time, with the time part dropped.
        /// </summary>
        private DateTime _jxs_date = DateTime.Now.Date;
        private DateTime _lj_date = DateTime.Now.Date;
        private double _yb_hl = 0;
        private double _usd_hl = 0;
        private TssbDataCollection _ZyfpList = new TssbDataCollection();
        private TssbDataCollection _CjList = new TssbDataCollection();

        public string ckfp_ID
        {
            set { _ckfp_ID = value; }
            get { return _ckfp_ID; }
        }

        public string bsm
        {
            set { _bsm = value; }
            get { return _bsm; }
        }

        public string sb_ym
        {
            set { _sb_ym = value; }
            get { return _sb_ym; }
        }

        public string ss_year
        {
            set { _ss_year = value; }
            get { return _ss_year; }
        }

        public DateTime lj_date
        {
            set { _lj_date = value; }
            get { return _lj_date; }
        }

        public DateTime jxs_date
        {
            set { _jxs_date = value; }
            get { return _jxs_date; }
        }

        public string hgdjc_no
        {
            set { _hgdjc_no = value; }
            get { return _hgdjc_no; }
        }

        public string bicode
        {
            set { _bicode = value; }
            get { return _bicode; }
        }

        public string inv_no
        {
            set { _inv_no = value; }
            get { return _inv_no; }
        }

        public string dzbq_flag
        {
            set { _dzbq_flag = value; }
            get { return _dzbq_flag; }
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

        public string gfnsrmc
        {
            set { _gfnsrmc = value; }
            get { return _gfnsrmc; }
        }

        public string gfnsrsbh
        {
            set { _gfnsrsbh = value; }
            get { return _gfnsrsbh; }
        }

        public string gfdzdh
        {
            set { _gfdzdh = value; }
            get { return _gfdzdh; }
        }

        public string gfyhzh
        {
            set { _gfyhzh = value; }
            get { return _gfyhzh; }
        }
        #region 明细构造

        /// <summary>
        /// Read-only reference; callers add and clear lines on this same collection.
        /// </summary>
        public TssbDataCollection TssbList
        {
            get { return _ZyfpList; }
        }
        public void Check()
        {
            if (gfnsrmc == "") throw (new Exception("客户名称不能为空！")); 
            string hxd_no = "";

            if (bicode == "") throw (new Exception("原币币别不能为空！"));
            if (yb_hl == 0) throw (new Exception("原币汇率不能为零！"));
            // salesMan may be empty; otherwise its length must be exactly 18.
            if (salesMan.Length > 0 && salesMan.Length != 18) throw (new Exception("业务员身份证必须是18位！"));
            // At least one real line plus the trailing placeholder is required.
            if (TssbList.Count <= 1) throw (new Exception("未包含出口明细数据！"));
            for (int i = 0; i < TssbList.Count - 1; i++)
            {
                // bgd_no is required only when dzbq_flag is empty. A non-empty flag must be B or
                // D, and since the loop always runs at least once here, that rule is always
                // checked.
                if (dzbq_flag == "")
                {
                    if (TssbList[i].bgd_no == "") throw (new Exception("报关单号码不能为空！"));
                }
                if (dzbq_flag != "" && dzbq_flag != "B" && dzbq_flag != "D") throw (new Exception("单证不齐标志必须为“B”或“D”！"));
                if (TssbList[i].swcmcode == "") throw (new Exception("税收分类编码不能为空！"));
                if (TssbList[i].hgcmname == "") throw (new Exception("开票名称不能为空！"));
                if (TssbList[i].cmcode == "") throw (new Exception("商品代码不能为空！"));
                if (TssbList[i].qnt == 0) throw (new Exception("数量不能为零！"));
                if (TssbList[i].amt == 0) throw (new Exception("原币金额不能为零！"));
                // All lines must share one hxd_no, but each line is compared only with the
                // previous line's value, and only when that value is non-empty. So "", "X" passes,
                // while "X", "" throws.
                if ((hxd_no != "") && (hxd_no != TssbList[i].hxd_no)) throw (new Exception("核销单号码不唯一！"));
                hxd_no = TssbList[i].hxd_no;
            }
            // CkshList entries follow the same all-but-last convention.
            for (int i = 0; i < CkshList.Count - 1; i++)
            {
                if (CkshList[i].srpz_no == "") throw (new Exception("收入凭证号码不能为空！"));
                if (CkshList[i].bicode == "") throw (new Exception("收汇币别不能为空！"));
                if (CkshList[i].yb_amt == 0) throw (new Exception("出口收汇金额不能为零！"));
                if (CkshList[i].yb_hl == 0) throw (new Exception("收汇汇率不能为零！"));
                // rmb_amt must exactly equal yb_amt × yb_hl / 100 rounded by Server.Round to 2
                // places: 100 at a rate of 650.5 must be 650.5.
                if (CkshList[i].rmb_amt != Server.Round(CkshList[i].yb_amt * CkshList[i].yb_hl / 100, 2)) throw (new Exception("“出口收汇人民币金额”≠“出口收汇金额”×“收汇汇率”！"));
                // Both limits count bytes in the system default encoding, so a character that
                // takes two bytes counts twice toward the 80 or 50 limit.
                if (System.Text.Encoding.Default.GetBytes(CkshList[i].fh_user).Length > 80) throw (new Exception("付汇人不能超过80个字符！"));
                if (System.Text.Encoding.Default.GetBytes(CkshList[i].fjksfh_yy).Length > 50) throw (new Exception("非进口商付汇原因不能超过50个字符！"));
                // When stsh_yycd is set, stsh_jzclzl and a non-zero stsh_rmb_amt both become
                // required.
                if (CkshList[i].stsh_yycd != "")
                {
                    if (CkshList[i].stsh_jzclzl == "") throw (new Exception("视同收汇举证材料种类不能为空！"));
                    if (CkshList[i].stsh_rmb_amt == 0) throw (new Exception("视同收汇人民币金额不能为零！"));
                }
            }
        }
        #endregion
    }
}
