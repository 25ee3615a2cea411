/*
 * Builds one HwckTssb declaration object from the customs record identified by bsm. CreateData
 * first calls ReadBgdData to load the header rows into the shared bgddt field, then fills the
 * header fields from row zero. It resolves the date and exchange rates in three layers: computed
 * defaults, then a GetBgdProperty row, then any non-empty or non-zero values the caller set
 * through the properties. It then turns each GetBgdMX detail row into a TssbData entry, using
 * lookups through the Server instance. Callers must set the properties before calling CreateData.
 */
using System;
using System.Data;
using Belsadex.Common;

namespace Belsadex.Robot
{
    /// <summary>
    /// 这个类用于基于一定数据输入或计算，得到一定的代理申报对象
    /// </summary>
    public class HwckRobot
    {
        /// <summary>
        /// Holds the object built by the latest CreateData call; each call replaces it with a new
        /// instance, so objects returned earlier are not reused.
        /// </summary>
        private HwckTssb scObj = null;
        /// <summary>
        /// Slot positions in the 13-element string array filled for each detail row; only the first
        /// two values are explicit, so the rest run on up to note at 12.
        /// </summary>
        private enum TableItemIndex {
            bgd_no=0,
            hxd_no = 1,
            dlzm_no,
            cmcode,
            cmname,
            cmunit,
            qnt,
            amt,
            rmb_amt,
            sb_flag,
            ywlxcode,
            ywlxname,
            note
        }
        private Server serverobj = null;
        private DateTime jxs_date=new DateTime();
        private DataTable bgddt = null;
        private string cpcode = "";
        private string sb_ym = "";
        private string inv_no = "";
        private string dlzm_no = "";
        /// <summary>
        /// "0" takes rates for the jxs_date month; any other value takes them for the lj_date
        /// month.
        /// </summary>
        private string hlMode = "0";
        /// <summary>
        /// Zero means unset: CreateData only applies a non-zero value, so a rate of exactly 0
        /// cannot be forced through this property.
        /// </summary>
        private double yb_hl = 0;
        private double usd_hl = 0;
        public HwckRobot(string cpcode) {
            serverobj = new Server(cpcode);
            this.cpcode = cpcode;
        }
        public string HlMode{
            get{
                return hlMode;
            }
            set{
                hlMode = value;
            }
        }
        public string Sb_ym{
            get {
                return sb_ym;
            }
            set {
                sb_ym = value;
            }
        }
        public DateTime Jxs_date {
            get{
                return jxs_date;
            }
            set {
                jxs_date = value;
            }
        }
        public string Inv_No {
            get {
                return inv_no;
            }
            set {
                inv_no = value;
            }
        }
        public double Yb_hl {
            get {
                return yb_hl;
            }
            set {
                yb_hl = value;
            }
        }
        public double Usd_hl
        {
            get
            {
                return usd_hl;
            }
            set
            {
                usd_hl = value;
            }
        }
        public string Dlzm_no{
            get{
                return dlzm_no;
            }
            set{
                dlzm_no = value;
            }
        }
        /// <summary>
        /// 读取指定编码的报关单资料
        /// </summary>
        private void ReadBgdData(string bsm) {
            try {
                // Single quotes are doubled before bsm is placed in the filter string, and a null
                // bsm becomes an empty string.
                bgddt = serverobj.GetAllBgd("bgd.bsm='" + (bsm ?? "").Replace("'", "''") + "'");
                //检查一下
                if (bgddt.Rows.Count == 0) throw new Exception("该报关单不存在！");
            }
            catch {
                // Any failure, including the empty-result exception thrown just above, is replaced
                // by this one message, so callers see the same error for a missing record and for
                // a read error.
                throw new Exception("报关单数据读取失败！");
            }
        }
 
        /// <summary>
        /// Needs at least one header row; every header value below comes from row zero, so further
        /// matching rows are ignored.
        /// </summary>
        public HwckTssb CreateData(string bsm) {
            this.ReadBgdData(bsm);
            scObj = new HwckTssb();
            scObj.bsm = bsm;
            scObj.lj_date = Convert.ToDateTime(bgddt.Rows[0]["lj_date"]);
            scObj.sb_ym = Sb_ym;
            scObj.ss_year = Convert.ToDateTime(bgddt.Rows[0]["lj_date"]).Year.ToString();
            //jxs_date的设定，如果界面指定则用指定，否则用自动判定的方式来进行
            if (!Jxs_date.Equals(new DateTime()))
            {
                // An unset Jxs_date still equals default(DateTime), so any other value the caller
                // assigns takes priority over the computed date.
                scObj.jxs_date = Jxs_date;
            }
            else {
                // Gives the last day of the lj_date month: first day, plus one month, minus one
                // day, so the 15th of a 30-day month becomes the 30th.
                scObj.jxs_date = new DateTime(scObj.lj_date.Year, scObj.lj_date.Month, 1).AddMonths(1).AddDays(-1);
            }
            scObj.inv_no = (string)bgddt.Rows[0]["inv_no"];
            scObj.dzbq_flag = "";
            scObj.hgdjc_no = (string)bgddt.Rows[0]["hgdjc_no"];
            scObj.bicode = (string)bgddt.Rows[0]["bicode"];
            if (HlMode == "0")//依开票日期
            {
                // Rates are looked up by currency code and a yyyyMM month string; HlMode decides
                // which date supplies the month.
                scObj.yb_hl = serverobj.Gethl(scObj.bicode, scObj.jxs_date.ToString("yyyyMM"));
                scObj.usd_hl = serverobj.Gethl("502", scObj.jxs_date.ToString("yyyyMM"));
            }
            else//依每日汇率
            {
                scObj.yb_hl = serverobj.Gethl(scObj.bicode, scObj.lj_date.ToString("yyyyMM"));
                scObj.usd_hl = serverobj.Gethl("502", scObj.lj_date.ToString("yyyyMM"));
            }
            //获取报关单补充资料
            try
            {
                // A row here replaces the date and both rates computed above. Any exception, such
                // as an unconvertible column, is swallowed, and assignments made before the
                // failing one stay in place.
                DataTable dtBgdProp = serverobj.GetBgdProperty(bsm);
                if (dtBgdProp.Rows.Count > 0)
                {
                    DataRow dr = dtBgdProp.Rows[0];
                    scObj.jxs_date = Convert.ToDateTime(dr["jxs_date"]);
                    scObj.yb_hl = Convert.ToDouble(dr["yb_hl"]);
                    scObj.usd_hl = Convert.ToDouble(dr["usd_hl"]);
                    if ((string)dr["inv_no"] != "") scObj.inv_no = (string)dr["inv_no"];
                }
            }
            catch { }
            //如果界面有预先设定，则强制执行设定
            if (Inv_No != "") scObj.inv_no = Inv_No;
            // Caller overrides run last, after the property-table values, so when they are set
            // they take precedence over both earlier layers.
            if (Yb_hl != 0) scObj.yb_hl = Yb_hl;
            if (Usd_hl != 0) scObj.usd_hl = Usd_hl;
            //END
            scObj.note = "";
            // A new hyphenated GUID is generated on each call, so two calls for the same bsm give
            // different IDs.
            scObj.hwck_ID = Guid.NewGuid().ToString("D");
            //先清除集合
            scObj.TssbCjList.Clear();
            scObj.TssbList.Clear();
            //读取报关单明细
            DataTable dt = serverobj.GetBgdMX(bsm);

            string dlzm_no1 = "";
            //取界面指定的进货单证明编码,如果没有，则按报关单对应的第一个进货单证明编码
            if(Dlzm_no!="")
            {
                dlzm_no1 = Dlzm_no;
            }
            else
            {
                try
                {
                    DataTable dt1 = serverobj.GetAllHistory_zjdlzm(cpcode, "history_zjdlzm.bgd_no like '" + (bsm ?? "").Replace("'", "''") + "%'");
                    // Keeps only the first 18 characters of the first matching history row. If the
                    // value is shorter or the lookup fails, the catch leaves dlzm_no1 empty, and
                    // every row then gets an empty code.
                    if (dt1.Rows.Count > 0) dlzm_no1 = (dt1.Rows[0]["dlzm_no"] as string).Substring(0, 18);
                }
                catch { }
            }
            
            foreach (DataRow dr in dt.Rows) {
                string[] rowArr = new string[13];
                // Prefixes the first nine characters of bsm, so bsm needs at least nine characters
                // or Substring throws. The agency code below appends the last two characters of
                // this composed number to dlzm_no1; for example, an 18-character prefix plus "07"
                // gives 20 characters.
                rowArr[(int)TableItemIndex.bgd_no] = ((dr["bsm"] as string).Substring(0,9) + (string)dr["bgd_no"]);//报关单号，增加第三位的标记
                rowArr[(int)TableItemIndex.hxd_no] = (string)dr["hxd_no"];
                //增加一个判定，确定代理证明编码是否为空，如果为空，则会报错
                if (dlzm_no1 != "")
                    rowArr[(int)TableItemIndex.dlzm_no] = dlzm_no1+rowArr[(int)TableItemIndex.bgd_no].Substring(rowArr[(int)TableItemIndex.bgd_no].Length-2);//代理证明编码运用第一个的数据
                else
                    rowArr[(int)TableItemIndex.dlzm_no] = "";

                //获取出口商品对应的归类商品编码
                DataTable dtCmcodeList = serverobj.GetBgdCmcodeList(bsm, (string) dr["bgd_no"]);
                //归类商品只有一个时自动提出，其他情况则不处理
                if (dtCmcodeList != null && dtCmcodeList.Rows.Count == 1)
                {
                    // Code and name are filled only when exactly one classification row exists.
                    // With none or several, both stay empty, and that empty code is what the
                    // business-type lookups further down receive.
                    rowArr[(int)TableItemIndex.cmcode] = (string)dtCmcodeList.Rows[0]["code"];
                    rowArr[(int)TableItemIndex.cmname] = (string)dtCmcodeList.Rows[0]["name"];
                }
                else
                {
                    rowArr[(int)TableItemIndex.cmcode] = "";
                    rowArr[(int)TableItemIndex.cmname] = "";
                }
                // The unit is resolved from the row's cmcode and lj_date. The quantity below comes
                // from the first of dwname, dwname2 and dwname3 that equals this unit; if none
                // match, it is 0.
                rowArr[(int)TableItemIndex.cmunit] = serverobj.GetCmunit((string)dr["cmcode"], Convert.ToDateTime(dr["lj_date"]));//转为出口商品的单位，方便单位统一化
                //根据实际计量单位来选择数量
                if ((string)dr["dwname"] == rowArr[(int)TableItemIndex.cmunit])
                    rowArr[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.0000");
                else if ((string)dr["dwname2"] == rowArr[(int)TableItemIndex.cmunit])
                    rowArr[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.0000");
                else if ((string)dr["dwname3"] == rowArr[(int)TableItemIndex.cmunit])
                    rowArr[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.0000");
                else
                    rowArr[(int)TableItemIndex.qnt] = "0.0000";
                // Values are formatted to fixed decimals here and parsed back below, so the stored
                // quantity is rounded to four decimals and the amount to two.
                rowArr[(int)TableItemIndex.amt] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                rowArr[(int)TableItemIndex.rmb_amt] = (Convert.ToDouble(dr["yb_amt"]) * scObj.yb_hl / 100).ToString("0.00");
                rowArr[(int)TableItemIndex.sb_flag] = "退税";
                rowArr[(int)TableItemIndex.ywlxcode] = serverobj.GetCmYwlxcode(rowArr[(int)TableItemIndex.cmcode]);
                rowArr[(int)TableItemIndex.ywlxname] = serverobj.GetCmYwlxname(rowArr[(int)TableItemIndex.cmcode]);
                TssbData item = new TssbData();
                item.bgd_no = rowArr[(int)TableItemIndex.bgd_no];
                item.hxd_no = rowArr[(int)TableItemIndex.hxd_no];
                item.dlzm_no = rowArr[(int)TableItemIndex.dlzm_no];
                item.cmcode = rowArr[(int)TableItemIndex.cmcode];
                item.cmname = rowArr[(int)TableItemIndex.cmname];
                item.cmunit = rowArr[(int)TableItemIndex.cmunit];
                item.qnt = double.Parse(rowArr[(int)TableItemIndex.qnt]);
                item.amt = double.Parse(rowArr[(int)TableItemIndex.amt]);
                // Every generated row gets sb_flag 1, to match the text flag placed in the array.
                item.sb_flag = 1;
                item.ywlxcode = rowArr[(int)TableItemIndex.ywlxcode];
                item.ywlxname = rowArr[(int)TableItemIndex.ywlxname];
                scObj.TssbList.Add(item);
            }
            //增加一个空的，方便手动添加项目，此项空是锁定用的
            scObj.TssbList.Add(new TssbData());
            // The returned list holds one TssbData per detail row plus the trailing empty entry.
            return scObj;
        }
    }
}
