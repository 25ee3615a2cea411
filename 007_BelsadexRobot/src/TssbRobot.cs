/*
 * Builds one WMTssb declaration object from the customs record identified by bsm, combining its
 * detail rows with purchase-invoice data. CreateData loads the header rows into bgddt through
 * ReadBgdData and copies the caller's sb_ym, sb_pc and ldlp_no values. It resolves the date,
 * invoice number and rates in layers: computed defaults, then a GetBgdProperty row, then caller
 * properties. It sets one agency-proof code for the whole object, and turns each GetBgdMX row into
 * a TssbData with a unit-matched quantity. Last, it downloads each ZyfpList entry and passes it to
 * AddZyfp, so the properties and the list must be filled before the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Belsadex.Common;

namespace Belsadex.Robot
{
    /// <summary>
    /// 这个类用于基于一定数据输入或计算，得到一定的代理申报对象
    /// </summary>
    public class TssbRobot
    {
        /// <summary>
        /// Object built by the latest CreateData call; each call replaces it with a new instance.
        /// </summary>
        private WMTssb jcObj = null;
        private enum jhTableItemIndex
        {
            bgd_no = 0,
            cmcode = 1,
            cmname,
            cmunit,
            sz,
            zyfp_no,
            qnt,
            amt,
            se,
            note,
            tsl,
            ts_amt
        }
        /// <summary>
        /// Slot positions 0 to 10 in the 11-element string array filled for each detail row.
        /// </summary>
        private enum ckTableItemIndex
        {
            bgd_no=0,
            cmcode,
            cmname,
            cmunit,
            qnt,
            amt,
            rmb_amt,
            note,
            sb_flag,
            ywlxcode,
            ywlxname
        }
        private enum shTableItemIndex
        {
            bgd_no=0,
            srpz_no,
            busicode,
            bicode,
            amt,
            hl,
            fh_user,
            fh_addr,
            note
        }
        Server serverobj = null;
        private DateTime jxs_date=new DateTime();
        private DataTable bgddt = null;
        private string cpcode = "";
        private string sb_ym = "";
        private string sb_pc = "";
        //理单联票代码
        private string ldlp_no = "";
        private string inv_no = "";
        private string dlzm_no = "";
        private string hgdjc_no = "";
        //辅助的进货票
        private List<string> zyfpList = new List<string>();
        //汇率选择
        private string hlMode = "0";
        //发票选择
        private string invMode = "1";
        /// <summary>
        /// Zero means unset; CreateData applies only a non-zero value over the looked-up or
        /// property-table rate.
        /// </summary>
        private double yb_hl = 0;
        private double usd_hl = 0;
        public TssbRobot(string cpcode) {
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
        /// <summary>
        /// Only "2" changes behaviour: the header's ht_no replaces inv_no, and a non-empty
        /// property-table invoice or Inv_No can still replace it afterwards.
        /// </summary>
        public string InvMode{
            get{
                return invMode;
            }
            set{
                invMode = value;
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
        public string Sb_pc {
            get {
                return sb_pc;
            }
            set {
                sb_pc = value;
            }
        }
        public string Ldlp_no {
            get {
                return ldlp_no;
            }
            set {
                ldlp_no = value;
            }
        }
        public DateTime Jxs_date{
            get{
                return jxs_date;
            }
            set{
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
        public string Hgdjc_no{
            get{
                return hgdjc_no;
            }
            set{
                hgdjc_no = value;
            }
        }
        /// <summary>
        /// 进货发票集合
        /// </summary>
        public List<string> ZyfpList {
            // Returns the live list, so callers add invoice numbers to it directly. CreateData
            // never clears it, so entries stay on the instance across calls.
            get {
                return zyfpList;
            }
        }
        /// <summary>
        /// 读取指定编码的报关单资料
        /// </summary>
        private void ReadBgdData(string bsm) {
            try {
                // Single quotes are doubled before bsm goes into the filter, and a null bsm
                // becomes an empty string.
                bgddt = serverobj.GetAllBgd("bgd.bsm='"+(bsm ?? "").Replace("'", "''")+"'");
                //检查一下
                if (bgddt.Rows.Count == 0) throw new Exception("该报关单不存在！");
            }
            catch {
                // Every failure, the empty-result case included, surfaces as this single message.
                throw new Exception("报关单数据读取失败！");
            }
        }

        /// <summary>
        /// 生成进出货的通用申报材料
        /// </summary>
        /// <param name="bsm"></param>
        /// <returns></returns>
        public WMTssb CreateData(string bsm) {
            // Must run first, because every header field below reads row zero of the bgddt it
            // fills.
            this.ReadBgdData(bsm);
            jcObj = new WMTssb();
            jcObj.bsm = bsm;
            jcObj.lj_date = Convert.ToDateTime(bgddt.Rows[0]["lj_date"]);
            jcObj.sb_ym = Sb_ym;
            jcObj.sb_pc = Sb_pc;
            jcObj.ldlp_no = Ldlp_no;
            //jxs_date的设定，如果界面指定则用指定，否则用按月来判定
            if (!Jxs_date.Equals(new DateTime()))
            {
                jcObj.jxs_date = Jxs_date;
            }
            else
            {
                // Last day of the lj_date month: first day, plus one month, minus one day.
                jcObj.jxs_date = new DateTime(jcObj.lj_date.Year, jcObj.lj_date.Month, 1).AddMonths(1).AddDays(-1);
            }
            jcObj.inv_no = (string)bgddt.Rows[0]["inv_no"];
            // When InvMode is "2" this contract number is set here; a non-empty Inv_No set by
            // the user below still overrides it.
            if (InvMode == "2") jcObj.inv_no = (string)bgddt.Rows[0]["ht_no"];//三票指定发票为2，则保留合同号码
            jcObj.hgdjc_no = (string)bgddt.Rows[0]["hgdjc_no"];
            jcObj.bicode = (string)bgddt.Rows[0]["bicode"];
            if (HlMode == "0")//依开票日期
            {
                // The month string comes from jxs_date when HlMode is "0" and from lj_date
                // otherwise. A property row found below replaces both the date and these rates.
                jcObj.yb_hl = serverobj.Gethl(jcObj.bicode, jcObj.jxs_date.ToString("yyyyMM"));
                jcObj.usd_hl = serverobj.Gethl("502", jcObj.jxs_date.ToString("yyyyMM"));
            }
            else//依入账日期
            {
                jcObj.yb_hl = serverobj.Gethl(jcObj.bicode, jcObj.lj_date.ToString("yyyyMM"));
                jcObj.usd_hl = serverobj.Gethl("502", jcObj.lj_date.ToString("yyyyMM"));
            }
            //获取报关单补充资料
            try
            {
                // A row here overrides the date, both rates and the invoice. Exceptions are
                // swallowed, so if a later column fails to convert, the assignments already made
                // stay in place.
                DataTable dtBgdProp = serverobj.GetBgdProperty(bsm);
                if (dtBgdProp.Rows.Count>0)
                {
                    DataRow dr = dtBgdProp.Rows[0];
                    jcObj.jxs_date = Convert.ToDateTime(dr["jxs_date"]);
                    jcObj.yb_hl = Convert.ToDouble(dr["yb_hl"]);
                    jcObj.usd_hl = Convert.ToDouble(dr["usd_hl"]);
                    // salesMan and note both take the same IDNumber column.
                    jcObj.salesMan = (string)dr["IDNumber"];
                    jcObj.note = (string)dr["IDNumber"];
                    //如果存在数据，添加三票合一发票
                    if ((string)dr["inv_no"] != "") jcObj.inv_no = (string)dr["inv_no"];
                }
            }
            catch { }
            //如果界面有预先设定，则强制执行设定
            if (Inv_No != "") jcObj.inv_no = Inv_No;
            // Caller-set rates are applied after the property-table values and take precedence
            // over them.
            if (Yb_hl != 0) jcObj.yb_hl = Yb_hl;
            if (Usd_hl != 0) jcObj.usd_hl = Usd_hl;
            //END
            //先清除集合
            jcObj.TsjhList.Clear();
            jcObj.TssbList.Clear();
            jcObj.CkshList.Clear();
            //读取报关单明细
            DataTable dt = serverobj.GetBgdMX(bsm);
            string dlzm_no1 = "";
            //取界面指定的进货单证明编码,如果没有，则按报关单对应的第一个进货单证明编码
            if (Dlzm_no != "")
            {
                dlzm_no1 = Dlzm_no;
            }
            else
            {
                try
                {
                    DataTable dt1 = serverobj.GetAllHistory_zjdlzm(cpcode, "history_zjdlzm.bgd_no like '" + (bsm ?? "").Replace("'", "''") + "%'");
                    // Keeps the first 18 characters of the first matching history row; a shorter
                    // value or a failed lookup leaves the code empty.
                    if (dt1.Rows.Count > 0) dlzm_no1 = (dt1.Rows[0]["dlzm_no"] as string).Substring(0, 18);
                }
                catch { }
            }
            // The code is stored once on the object, not combined with each row's number the way
            // HwckRobot does.
            jcObj.dlzm_no = dlzm_no1;//代理申报用进货单证明编码
            //END
            foreach (DataRow dr in dt.Rows) {
                string[] rowArr = new string[11];
                // The detail bgd_no is used unchanged, without a bsm prefix, and is also the key
                // for the classification lookup.
                rowArr[(int)ckTableItemIndex.bgd_no] = (string)dr["bgd_no"];
                //获取出口商品对应的归类商品编码
                DataTable dtCmcodeList = serverobj.GetBgdCmcodeList(bsm, rowArr[(int)ckTableItemIndex.bgd_no]);
                //归类商品只有一个时自动提出，其他情况则不处理
                if (dtCmcodeList!=null && dtCmcodeList.Rows.Count == 1)
                {
                    // Filled only when exactly one classification row exists; none or several
                    // leave both fields empty.
                    rowArr[(int)ckTableItemIndex.cmcode] = (string)dtCmcodeList.Rows[0]["code"];
                    rowArr[(int)ckTableItemIndex.cmname] = (string)dtCmcodeList.Rows[0]["name"];
                }
                else {
                    rowArr[(int)ckTableItemIndex.cmcode] = "";
                    rowArr[(int)ckTableItemIndex.cmname] = "";
                }
                // The quantity comes from the first of dwname, dwname2 and dwname3 that equals
                // this resolved unit; for example, if only dwname2 matches, bg_qnt2 is used, and
                // with no match the quantity is 0.
                rowArr[(int)ckTableItemIndex.cmunit] = serverobj.GetCmunit((string)dr["cmcode"],Convert.ToDateTime(dr["lj_date"]));//转为出口商品的单位，方便单位统一化
                //根据实际计量单位来选择数量
                if((string)dr["dwname"]==rowArr[(int)ckTableItemIndex.cmunit])
                    rowArr[(int)ckTableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.0000");
                else if ((string)dr["dwname2"] == rowArr[(int)ckTableItemIndex.cmunit])
                    rowArr[(int)ckTableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.0000");
                else if ((string)dr["dwname3"] == rowArr[(int)ckTableItemIndex.cmunit])
                    rowArr[(int)ckTableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.0000");
                else
                    rowArr[(int)ckTableItemIndex.qnt] = "0.0000";
                // Formatting to a string and parsing back rounds the stored amount to two decimals
                // and the quantity to four.
                rowArr[(int)ckTableItemIndex.amt] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                rowArr[(int)ckTableItemIndex.note] = "";
                rowArr[(int)ckTableItemIndex.sb_flag] = "退税";
                // Business-type fields are left empty here, with no lookup made.
                rowArr[(int)ckTableItemIndex.ywlxcode] ="";
                rowArr[(int)ckTableItemIndex.ywlxname] ="";
                TssbData item = new TssbData();
                item.bgd_no = rowArr[(int)ckTableItemIndex.bgd_no];
                item.hgcmname = (string)dr["hgcmname"];
                item.cmcode = rowArr[(int)ckTableItemIndex.cmcode];
                item.cmname = rowArr[(int)ckTableItemIndex.cmname];
                item.cmunit= rowArr[(int)ckTableItemIndex.cmunit];
                // The rate is looked up with the fixed "V" argument and the header lj_date, and
                // only when a classification code was found; otherwise tsl keeps the value
                // TssbData starts with.
                if(item.cmcode!="")item.tsl = serverobj.GetCmtsl(item.cmcode, "V", jcObj.lj_date);
                item.qnt= double.Parse(rowArr[(int)ckTableItemIndex.qnt]);
                item.amt= double.Parse(rowArr[(int)ckTableItemIndex.amt]);
                item.sb_flag=1;
                item.ywlxcode=rowArr[(int)ckTableItemIndex.ywlxcode];
                item.ywlxname= rowArr[(int)ckTableItemIndex.ywlxname];
                // Tag keeps the source detail row, so code reading TssbList can reach columns not
                // copied into TssbData.
                item.Tag = dr;
                jcObj.TssbList.Add(item);
            }
            //生成三票合一的进货票,发票部分指定的作为三票合一单生成
            for (int i = 0; i < ZyfpList.Count; i++) {
                //读取进货单
                DataSet ds=serverobj.DownloadZyfpData(ZyfpList[i]);
                // Invoices are downloaded and added in list order; an exception from
                // DownloadZyfpData or AddZyfp is not caught here and ends CreateData.
                jcObj.AddZyfp(ds);
            }
            // Unlike HwckRobot, this method appends no trailing empty row to TssbList.
            return jcObj;
        }
    }
}
