/*
 * Carries one record's header strings, two double rates and a detail collection. Check validates
 * the record and throws a plain Exception with a message at the first rule it breaks; otherwise it
 * returns normally.
 */
using System;



namespace InvoiceAssistant.Common
{
    public class BBgdDzsb
    {
        string _bsm = "";
        string _ss_ym = "";
        string _no = "";
        string _reason = "";
        string _inv_no = "";
        double _yb_hl;
        double _usd_hl;
        string _note = "";
        /// <summary>
        /// The collection is created together with the object, and TssbList has no setter, so
        /// callers fill or clear this same instance instead of replacing it.
        /// </summary>
        TssbDataCollection _ZyfpList = new TssbDataCollection();

        //主键
        public string bsm
        {
            get { return _bsm; }
            set { _bsm = value; }
        }

        //归属年月
        public string ss_ym
        {
            get { return _ss_ym; }
            set { _ss_ym = value; }
        }

        //序号
        public string no
        {
            get { return _no; }
            set { _no = value; }
        }

        //原因
        public string reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        //对账单号
        public string inv_no
        {
            get { return _inv_no; }
            set { _inv_no = value; }
        }

        //原币汇率
        public double yb_hl
        {
            get { return _yb_hl; }
            set { _yb_hl = value; }
        }

        //美元汇率
        public double usd_hl
        {
            get { return _usd_hl; }
            set { _usd_hl = value; }
        }

        //备注
        public string note
        {
            get { return _note; }
            set { _note = value; }
        }

        //退税商编明细
        public TssbDataCollection TssbList
        {
            get { return _ZyfpList; }
        }

        /// <summary>
        /// The rules run in this order: empty bsm, then an empty list, then each row in index
        /// order. The tests compare against the empty string only, so a null value passes them.
        /// </summary>
        public void Check()
        {
            if (this.bsm == "")
            {
                throw new Exception("报关单编号不能为空！");
            }

            if (TssbList.Count == 0)
            {
                throw new Exception("未包含报关单明细！");
            }

            // Within a row, bgd_no is tested before cmcode, so a row where both are empty reports
            // only the bgd_no message.
            for (int i = 0; i < TssbList.Count; i++)
            {
                if (TssbList[i].bgd_no == "")
                {
                    throw new Exception("报关单号码不能为空！");
                }
                else if (TssbList[i].cmcode == "")
                {
                    throw new Exception("商品代码不能为空！");
                }
            }
        }
    }
}
