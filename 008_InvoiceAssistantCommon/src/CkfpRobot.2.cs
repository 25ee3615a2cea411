/*
 * Builds a CkfpTssb from one stored record keyed by bsm. It reads the header rows through a Server
 * created for cpcode, then fills the header fields and looks up the rates, then turns each detail
 * row into a TssbData. Values set on the robot before CreateData either steer the lookups (HlMode,
 * UnitMode) or replace the looked-up results (Sb_ym, Jxs_date, Inv_No, Yb_hl, Usd_hl). ReadBgdData
 * stores the header table in bgddt, which CreateData reads right after. scObj is replaced on every
 * call and also returned.
 */
using System;
using System.Data;

namespace InvoiceAssistant.Common
{
    public class CkfpRobot
    {
        CkfpTssb scObj;
        private string cpcode = "";
        private string sb_ym = "";
        /// <summary>
        /// The default DateTime means "not set"; CreateData then derives the date from lj_date.
        /// </summary>
        private DateTime jxs_date;
        private string inv_no = ""; //对账单号
        private double yb_hl;
        private double usd_hl;
        private string dlzm_no = "";
        private Server serverobj;
        private DataTable bgddt;
        /// <summary>
        /// With "0", CreateData takes the rate period from jxs_date; any other value takes it from
        /// lj_date.
        /// </summary>
        private string hlMode = "0";
        /// <summary>
        /// CreateData passes this value through Int32.Parse, so a non-integer string makes it throw
        /// FormatException.
        /// </summary>
        private string unitMode = "0"; //法定计量单位模式
        public CkfpRobot(string cpcode)
        {
            serverobj = new Server(cpcode);
            this.cpcode = cpcode;
        }

        /// <summary>
        /// 汇率模式,0进出口日期，1录入月份
        /// </summary>
        public string HlMode
        {
            get { return hlMode; }
            set { hlMode = value; }
        }

        /// <summary>
        /// 法定计量单位模式
        /// </summary>
        public string UnitMode
        {
            get { return unitMode; }
            set { unitMode = value; }
        }

        public string Sb_ym
        {
            get { return sb_ym; }
            set { sb_ym = value; }
        }

        public DateTime Jxs_date
        {
            get { return jxs_date; }
            set { jxs_date = value; }
        }

        public string Inv_No
        {
            get { return inv_no; }
            set { inv_no = value; }
        }

        public double Yb_hl
        {
            get { return yb_hl; }
            set { yb_hl = value; }
        }

        public double Usd_hl
        {
            get { return usd_hl; }
            set { usd_hl = value; }
        }

        public string Dlzm_no
        {
            get { return dlzm_no; }
            set { dlzm_no = value; }
        }

        private void ReadBgdData(string bsm)
        {
            try
            {
                // A null bsm becomes the empty string, and single quotes are doubled before the
                // value goes inside the quoted filter.
                bgddt = serverobj.GetAllBgd("bgd.bsm='" + (bsm ?? "").Replace("'", "''") + "'");

                if (bgddt.Rows.Count == 0)
                {
                    throw new Exception("该报关单不存在！");
                }
            }
            catch
            {
                // The catch also traps the not-found exception thrown above, so an empty result
                // and any read error both reach the caller as this one message.
                throw new Exception("报关单数据读取失败！");
            }
        }

        public CkfpTssb CreateData(string bsm)
        {
            ReadBgdData(bsm);

            scObj = new CkfpTssb();
            scObj.bsm = bsm;
            // Only the first header row is used, and its lj_date must convert to a DateTime.
            scObj.lj_date = Convert.ToDateTime(bgddt.Rows[0]["lj_date"]);
            scObj.sb_ym = this.Sb_ym;
            scObj.ss_year = Convert.ToDateTime(bgddt.Rows[0]["lj_date"]).Year.ToString();
            if (this.Jxs_date != new DateTime())
            {
                scObj.jxs_date = this.Jxs_date;
            }
            else
            {
                // Gives the last day of lj_date's month: an lj_date on the 14th of a 30-day month
                // yields the 30th.
                scObj.jxs_date = new DateTime(scObj.lj_date.Year, scObj.lj_date.Month, 1).AddMonths(1).AddDays(-1);
            }
            // Direct string casts throw InvalidCastException if a column holds DBNull.
            scObj.inv_no = (string)bgddt.Rows[0]["inv_no"];
            scObj.gfnsrmc = (string)bgddt.Rows[0]["consignee"];
            scObj.dzbq_flag = "";  //电子标签
            scObj.hgdjc_no = (string)bgddt.Rows[0]["hgdjc_no"];
            scObj.bicode = (string)bgddt.Rows[0]["bicode"];
            if (this.HlMode == "0")
            {
                // The period is the yyyyMM text of the chosen date. The first rate uses the
                // record's bicode, the second a fixed code.
                scObj.yb_hl = serverobj.Gethl(scObj.bicode, Convert.ToDateTime(scObj.jxs_date).ToString("yyyyMM"));
                scObj.usd_hl = serverobj.Gethl("502", Convert.ToDateTime(scObj.jxs_date).ToString("yyyyMM"));
            }
            else
            {
                scObj.yb_hl = serverobj.Gethl(scObj.bicode, Convert.ToDateTime(scObj.lj_date).ToString("yyyyMM"));
                scObj.usd_hl = serverobj.Gethl("502", Convert.ToDateTime(scObj.lj_date).ToString("yyyyMM"));
            }

            // Overrides are applied after the lookup. An empty Inv_No or a zero rate counts as
            // unset, so a rate of 0 cannot be forced.
            if (this.Inv_No != "")
            {
                scObj.inv_no = this.Inv_No;
            }

            if (this.Yb_hl != 0)
            {
                scObj.yb_hl = this.Yb_hl;
            }

            if (this.Usd_hl != 0)
            {
                scObj.usd_hl = this.Usd_hl;
            }

            scObj.note = "";
            // Each call produces a new hyphenated GUID string.
            scObj.ckfp_ID = Guid.NewGuid().ToString("D");
            scObj.TssbList.Clear();
            DataTable mxdt = serverobj.GetBgdMX(bsm);

            foreach (DataRow dr in mxdt.Rows)
            {
                // Staging slots indexed by TableItemIndex, whose 14 members match this length.
                string[] rowstr = new string[14];
                // The row's bgd_no needs at least 12 characters; this keeps characters 9 to 11,
                // e.g. the last three characters of a 12-character value.
                rowstr[(int)TableItemIndex.bgd_no] = ((string)dr["bgd_no"]).Substring(9, 3);
                string swcode = serverobj.MatchSwCmcode((string)dr["cmcode"]);
                // Produces "*" + name + "*" + full name for the matched code.
                rowstr[(int)TableItemIndex.swcmname] = "*" + serverobj.GetSwCmname(swcode) + "*" + serverobj.GetSwCmfullname(swcode);
                rowstr[(int)TableItemIndex.hgcmname] = (string)dr["hgcmname"];
                rowstr[(int)TableItemIndex.ggxh] = "";
                DataTable cmtable;
                cmtable = serverobj.GetBgdCmcodeList(bsm, (string)dr["bgd_no"]);
                // A code is taken only when exactly one row comes back. Zero or several rows leave
                // cmcode empty, which later skips cmname and the IsZsCmcode check.
                if (cmtable != null && cmtable.Rows.Count == 1)
                {
                    rowstr[(int)TableItemIndex.cmcode] = (string)cmtable.Rows[0]["code"];
                }
                else
                {
                    rowstr[(int)TableItemIndex.cmcode] = "";
                }
                rowstr[(int)TableItemIndex.kpunit] = serverobj.GetBgdCmunit(((string)dr["bsm"]), (string)dr["bgd_no"], Int32.Parse(this.UnitMode));
                rowstr[(int)TableItemIndex.cmunit] = serverobj.GetCmunit((string)dr["cmcode"], Convert.ToDateTime(dr["lj_date"]));
                // Quantity comes from the first of dwname, dwname2 or dwname3 that equals the unit
                // from GetCmunit. If dwname2 matches, a bg_qnt2 of 12.5 gives "12.5000"; no match
                // gives "0.0000".
                if ((string)dr["dwname"] == rowstr[(int)TableItemIndex.cmunit])
                {
                    rowstr[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.0000");
                }
                else if ((string)dr["dwname2"] == rowstr[(int)TableItemIndex.cmunit])
                {
                    rowstr[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.0000");
                }
                else if ((string)dr["dwname3"] == rowstr[(int)TableItemIndex.cmunit])
                {
                    rowstr[(int)TableItemIndex.qnt] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.0000");
                }
                else
                {
                    rowstr[(int)TableItemIndex.qnt] = "0.0000";
                }
                rowstr[(int)TableItemIndex.amt] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                // Uses scObj.yb_hl after any override, e.g. 1000 × 650 / 100 = "6500.00".
                rowstr[(int)TableItemIndex.rmb_amt] = (Convert.ToDouble(dr["yb_amt"]) * scObj.yb_hl / 100).ToString("0.00");
                rowstr[(int)TableItemIndex.sb_flag] = "退税";
                rowstr[(int)TableItemIndex.ywlxcode] = serverobj.GetCmYwlxcode(rowstr[(int)TableItemIndex.cmcode]);
                rowstr[(int)TableItemIndex.ywlxname] = serverobj.GetCmYwlxname(rowstr[(int)TableItemIndex.cmcode]);

                // When bicode is "142" and the code lacks "KJ", "KJ" is appended, with a comma
                // first if the code is non-empty: "AB" becomes "AB,KJ" and "" becomes "KJ". The
                // name gets the matching treatment.
                if (scObj.bicode == "142" && rowstr[(int)TableItemIndex.ywlxcode].IndexOf("KJ") == -1)
                {
                    if (rowstr[(int)TableItemIndex.ywlxcode] != "")
                    {
                        rowstr[(int)TableItemIndex.ywlxcode] += ",";
                        rowstr[(int)TableItemIndex.ywlxname] += ",";
                    }
                    rowstr[(int)TableItemIndex.ywlxcode] += "KJ";
                    rowstr[(int)TableItemIndex.ywlxname] += this.serverobj.GetYwlxName("KJ");
                }

                //保存到扫描实例
                TssbData tmpscobj = new TssbData();
                // Stores the first 9 characters of the row's bsm followed by the full bgd_no,
                // unlike the 3-character slot in rowstr.
                tmpscobj.bgd_no = ((string)dr["bsm"]).Substring(0, 9) + (string)dr["bgd_no"];
                tmpscobj.swcmname = rowstr[(int)TableItemIndex.swcmname];
                tmpscobj.swcmcode = swcode;
                tmpscobj.hgcmname = rowstr[(int)TableItemIndex.hgcmname];
                tmpscobj.ggxh = rowstr[(int)TableItemIndex.ggxh];
                tmpscobj.cmcode = rowstr[(int)TableItemIndex.cmcode];
                if (cmtable != null && cmtable.Rows.Count == 1)
                {
                    tmpscobj.cmname = (string)cmtable.Rows[0]["name"];
                }

                tmpscobj.cmunit = rowstr[(int)TableItemIndex.cmunit];
                // Parsing the formatted strings rounds qnt to 4 decimals and amt to 2.
                tmpscobj.qnt = Double.Parse(rowstr[(int)TableItemIndex.qnt]);
                tmpscobj.amt = Double.Parse(rowstr[(int)TableItemIndex.amt]);
                tmpscobj.sb_flag = 1;
                tmpscobj.ywlxcode = rowstr[(int)TableItemIndex.ywlxcode];
                tmpscobj.ywlxname = rowstr[(int)TableItemIndex.ywlxname];

                // sb_flag stays 1 unless the code is non-empty and IsZsCmcode is true for lj_date,
                // which sets it to 2.
                if (tmpscobj.cmcode != "" && serverobj.IsZsCmcode(tmpscobj.cmcode,scObj.lj_date))
                {
                    tmpscobj.sb_flag = 2; 
                }


                scObj.TssbList.Add(tmpscobj);
            }
            // A blank TssbData is appended after the detail rows, so Count is the number of detail
            // rows plus one.
            scObj.TssbList.Add(new TssbData());
            return scObj;
        }

        public enum TableItemIndex
        {
            bgd_no, //报关单号
            swcmname, //税务名称
            hgcmname, //海关名称
            ggxh, //规格型号
            cmcode, //商品编码
            kpunit,//开票单位
            cmunit, //商品普通单位
            qnt, //数量
            amt, //原币金额
            rmb_amt, //申报金额(人民币)
            sb_flag, //申报标志
            ywlxcode, //业务类型代码
            ywlxname, //业务类型名称
            note //备注
        }
    }
}
