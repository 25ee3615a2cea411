/*
 * Reads one ckfp record and its ckfp_sub lines by ID, either through client when IsCloudDataMode()
 * is true or by querying db directly. GetCkfp maps the rows into a CkfpTssb: header fields come
 * from the first row of a header-and-lines join, each row becomes one TssbData in TssbList, and in
 * cloud mode a second table of ckfp_sh rows fills CkshList. The other methods return raw
 * DataTables: one limited to lines with sb_flag=1, one with ckfp_sh rows matched to their lines.
 * Cloud calls pass Cpcode with the ID, while local queries embed the ID in a quoted SQL literal.
 */
using System;


using System.Data;



using JalteRel.Data;


using System.Windows.Forms;

namespace InvoiceAssistant.Common

{
    /// <summary>

    /// 服务端

    /// </summary>

    public partial class Server

    {

        /// <summary>

        /// 获取出口发票

        /// </summary>

        public CkfpTssb GetCkfp(string ckfp_ID)

        {

            DataRow configuration = GetConfiguration();



            // Returned even when nothing matches, so callers get an object with empty lists rather
            // than null when the ID is unknown.
            CkfpTssb ckfpTssb = new CkfpTssb();

            DataTable dt;





            // Both branches fill the same fields, but only the cloud branch fills CkshList; in
            // local mode that list stays as CkfpTssb initialises it.
            if (IsCloudDataMode())

            {
                /*--------------------------------------开始：前置服务器代码----------------------------------------------*/

                DataSet dtst = client.GetCkfp(Cpcode, ckfp_ID);
                // Table 0 is expected to carry the header columns repeated on every line row, as
                // in the local join below, so reading the header from row 0 and looping all rows
                // for lines works in both modes.
                dt = dtst.Tables[0];



                // With no rows, the header fields keep their defaults and TssbList gets nothing,
                // but table 1 is still read below.
                if (dt.Rows.Count > 0)

                {

                    // Plain (string) casts throw InvalidCastException when the cell is DBNull, so
                    // every column cast this way must be non-null in the source; fpnote is the
                    // only header column checked first.
                    ckfpTssb.ckfp_ID       = (string)dt.Rows[0]["ckfp_ID"];

                    ckfpTssb.gfnsrmc       = (string)dt.Rows[0]["gfnsrmc"];

                    ckfpTssb.gfnsrsbh      = (string)dt.Rows[0]["gfnsrsbh"];  

                    ckfpTssb.gfdzdh        = (string)dt.Rows[0]["gfdzdh"];

                    ckfpTssb.gfyhzh        = (string)dt.Rows[0]["gfyhzh"];

                    ckfpTssb.bsm           = (string)dt.Rows[0]["bsm"];         

                    ckfpTssb.lj_date       = Convert.ToDateTime(dt.Rows[0]["lj_date"]);

                    ckfpTssb.hgdjc_no      = (string)dt.Rows[0]["hgdjc_no"];

                    ckfpTssb.inv_no        = (string)dt.Rows[0]["inv_no"];

                    ckfpTssb.note          = (string)dt.Rows[0]["note"];

                    // A null fpnote leaves the property at whatever CkfpTssb sets by default
                    // instead of failing the whole load.
                    if (dt.Rows[0]["fpnote"] != DBNull.Value)

                    {

                        ckfpTssb.fpnote    = (string)dt.Rows[0]["fpnote"];

                    }

                    ckfpTssb.salesMan      = (string)dt.Rows[0]["salesMan"];

                    ckfpTssb.sb_ym         = (string)dt.Rows[0]["sb_ym"];

                    ckfpTssb.jxs_date      = Convert.ToDateTime(dt.Rows[0]["jxs_date"]);

                    ckfpTssb.ss_year       = (string)dt.Rows[0]["ss_year"];

                    ckfpTssb.dzbq_flag     = (string)dt.Rows[0]["dzbq_flag"];

                    ckfpTssb.jhfpl         = Convert.ToDouble(dt.Rows[0]["jhfpl"]);

                    ckfpTssb.bicode        = (string)dt.Rows[0]["bicode"];

                    ckfpTssb.yb_hl         = Convert.ToDouble(dt.Rows[0]["yb_hl"]);

                    ckfpTssb.usd_hl        = Convert.ToDouble(dt.Rows[0]["usd_hl"]);



                    // Row 0 is visited again here, so the first line is not skipped; every row,
                    // header row included, yields one TssbData.
                    foreach (DataRow row2 in dt.Rows)

                    {

                        TssbData bgd = new TssbData();

                        bgd.bgd_no      = (string)row2["bgd_no"];

                        bgd.hxd_no      = (string)row2["hxd_no"];

                        bgd.dlzm_no     = (string)row2["dlzm_no"];

                        bgd.swcmcode    = (string)row2["swcmcode"];

                        bgd.swcmname    = (string)row2["swcmname"];

                        bgd.hgcmname    = (string)row2["hgcmname"];

                        bgd.ggxh        = (string)row2["ggxh"];

                        bgd.cmcode      = (string)row2["cmcode"];

                        bgd.cmname      = (string)row2["cmname"];

                        bgd.cmunit      = (string)row2["cmunit"];

                        bgd.qnt         = Convert.ToDouble(row2["qnt"]);

                        bgd.amt         = Convert.ToDouble(row2["yb_amt"]);

                        // Unboxing with (int) needs the cell to hold an Int32 exactly; a long or
                        // decimal from the source would throw here, unlike the Convert calls
                        // around it.
                        bgd.sb_flag     = (int)row2["sub_sb_flag"];

                        bgd.ywlxcode    = (string)row2["ywlxcode"];

                        bgd.ywlxname    = (string)row2["ywlx"];



                        ckfpTssb.TssbList.Add(bgd);

                    }

                }



                // Assumes the DataSet returned by the client has a second table; the ckfp_sh rows
                // in it are added regardless of whether table 0 had rows.
                dt = dtst.Tables[1];

                foreach (DataRow row3 in dt.Rows)

                {

                    TssbData data2 = new TssbData();

                    data2.bgd_no        = (string)row3["bgd_no"];

                    data2.sb_no          = (string)row3["sb_no"];

                    data2.busicode      = (string)row3["busicode"];

                    data2.srpz_no       = (string)row3["srpz_no"];

                    data2.sh_date       = Convert.ToDateTime(row3["sh_date"]);

                    data2.bicode        = (string)row3["bicode"];

                    data2.biname        = (string)row3["biname"];          //增加：币种名称需要获取

                    data2.sh_yb_amt     = Convert.ToDouble(row3["sh_yb_amt"]);

                    data2.yb_amt        = Convert.ToDouble(row3["yb_amt"]);

                    data2.yb_hl         = Convert.ToDouble(row3["yb_hl"]);

                    // Computed locally rather than read from the row, dividing by 100 because
                    // yb_hl is applied per 100 units: yb_amt 1000 and yb_hl 650 give 6500.0, which
                    // is then passed to Round with 2 places.
                    data2.rmb_amt       = Round(data2.yb_amt * data2.yb_hl / 100.0, 2);

                    data2.fh_user       = (string)row3["fh_user"];

                    data2.fjksfh_yy     = (string)row3["fjksfh_yy"];

                    data2.stsh_yycd     = (string)row3["stsh_yycd"];

                    data2.stsh_yysm     = (string)row3["stsh_yysm"];

                    data2.stsh_jzclzl   = (string)row3["stsh_jzclzl"];

                    data2.stsh_jzclmc   = (string)row3["stsh_jzclmc"];

                    data2.stsh_rmb_amt  = Convert.ToDouble(row3["stsh_rmb_amt"]);

                    data2.htsh_date     = Convert.ToDateTime(row3["htsh_date"]);

                    data2.ht_no         = (string)row3["ht_no"];

                    data2.note          = (string)row3["note"];



                    ckfpTssb.CkshList.Add(data2);

                }

            }

            else

            {
            /*--------------------------------------结束：前置服务器代码----------------------------------------------*/



                dt = db.ExecuteDataTable(CommandType.Text, "select ckfp.*,cmcode.name as cmname,cmcode.unit as cmunit,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp_sub.swcmcode,ckfp_sub.hgcmname,ckfp_sub.ggxh,ckfp_sub.cmcode,iif(isnull(swcmcode.name),'','*' + swcmcode.name + '*' + swcmcode.fullname) as swcmname,ckfp_sub.qnt,ckfp_sub.yb_amt,ckfp_sub.sb_flag as sub_sb_flag,ckfp_sub.ywlxcode,ckfp_sub.ywlx from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join cmcode on cmcode.code=ckfp_sub.cmcode) left join swcmcode on swcmcode.code=ckfp_sub.swcmcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sub.ID", "ckfp");



                // The local query joins header, lines and cmcode, keeping a line only when its
                // cmcode exists and ckfp.lj_date falls between that code's st_date and end_date;
                // swcmcode is a left join, so swcmname is '' with no match, or '*' + name + '*' +
                // fullname, e.g. "*A*B". The ID has each ' doubled and null treated as empty, and
                // rows come back ordered by ckfp_sub.ID.
                if (dt.Rows.Count > 0)

                {

                    // Same mapping as the cloud branch; both must change together if a column is
                    // added or renamed.
                    ckfpTssb.ckfp_ID       = (string)dt.Rows[0]["ckfp_ID"];

                    ckfpTssb.gfnsrmc       = (string)dt.Rows[0]["gfnsrmc"];

                    ckfpTssb.gfnsrsbh      = (string)dt.Rows[0]["gfnsrsbh"];

                    ckfpTssb.gfdzdh        = (string)dt.Rows[0]["gfdzdh"];

                    ckfpTssb.gfyhzh        = (string)dt.Rows[0]["gfyhzh"];

                    ckfpTssb.bsm           = (string)dt.Rows[0]["bsm"];          

                    ckfpTssb.lj_date       = Convert.ToDateTime(dt.Rows[0]["lj_date"]);

                    ckfpTssb.hgdjc_no      = (string)dt.Rows[0]["hgdjc_no"];

                    ckfpTssb.inv_no        = (string)dt.Rows[0]["inv_no"];

                    ckfpTssb.note          = (string)dt.Rows[0]["note"];

                    if (dt.Rows[0]["fpnote"] != DBNull.Value)

                    {

                        ckfpTssb.fpnote    = (string)dt.Rows[0]["fpnote"];

                    }

                    ckfpTssb.salesMan      = (string)dt.Rows[0]["salesMan"];

                    ckfpTssb.sb_ym         = (string)dt.Rows[0]["sb_ym"];

                    ckfpTssb.jxs_date      = Convert.ToDateTime(dt.Rows[0]["jxs_date"]);

                    ckfpTssb.ss_year       = (string)dt.Rows[0]["ss_year"];

                    ckfpTssb.dzbq_flag     = (string)dt.Rows[0]["dzbq_flag"];

                    ckfpTssb.jhfpl         = Convert.ToDouble(dt.Rows[0]["jhfpl"]);

                    ckfpTssb.bicode        = (string)dt.Rows[0]["bicode"];

                    ckfpTssb.yb_hl         = Convert.ToDouble(dt.Rows[0]["yb_hl"]);

                    ckfpTssb.usd_hl        = Convert.ToDouble(dt.Rows[0]["usd_hl"]);



                    // Lines dropped by the cmcode date-range join never reach this loop, so
                    // TssbList can hold fewer lines than ckfp_sub has for the ID.
                    foreach (DataRow row2 in dt.Rows)

                    {

                        TssbData info = new TssbData();

                        info.bgd_no      = (string)row2["bgd_no"];

                        info.hxd_no      = (string)row2["hxd_no"];

                        info.dlzm_no     = (string)row2["dlzm_no"];

                        info.swcmcode    = (string)row2["swcmcode"];

                        info.swcmname    = (string)row2["swcmname"];

                        info.hgcmname    = (string)row2["hgcmname"];

                        info.ggxh        = (string)row2["ggxh"];

                        info.cmcode      = (string)row2["cmcode"];

                        info.cmname      = (string)row2["cmname"];

                        info.cmunit      = (string)row2["cmunit"];

                        info.qnt         = Convert.ToDouble(row2["qnt"]);

                        info.amt         = Convert.ToDouble(row2["yb_amt"]);

                        info.sb_flag     = (int)row2["sub_sb_flag"];

                        info.ywlxcode    = (string)row2["ywlxcode"];

                        info.ywlxname    = (string)row2["ywlx"];



                        ckfpTssb.TssbList.Add(info);

                    }

                }




            }



            // In local mode CkshList is never filled here; GetCkfp_Cksh_sc_cd reads the ckfp_sh
            // rows as a DataTable instead.
            return ckfpTssb;

        }



        /// <summary>

        /// 获取出口发票数据表

        /// </summary>

        public DataTable GetCkfpData(string ckfp_ID)

        {
            if (IsCloudDataMode())
            {
                // The cloud path hands back the client's table as is, with no mapping.
                return client.GetCkfpData(Cpcode, ckfp_ID);
            }
            else
            {



                return dt;
            }
        }



        /// <summary>

        /// 获取审查出口发票

        /// </summary>

        /// <param name="ckfp_ID"></param>

        public DataTable GetCkfp_sc_cd(string ckfp_ID)

        {
            // Unlike GetCkfp, this returns the table directly in both modes instead of building
            // objects.
            if (IsCloudDataMode())
            {
                return client.GetCkfp_sc_cd(Cpcode, ckfp_ID);
            }
            else
            {

                // Keeps only lines with ckfp_sub.sb_flag=1 and, through the inner join on bicode,
                // returns bicode.shortname under the column name bicode, so a record whose
                // currency code has no bicode row yields no rows. The same cmcode date-range rule
                // as GetCkfp applies.
                DataTable dt = db.ExecuteDataTable(CommandType.Text, "select ckfp.bsm,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp.lj_date,ckfp_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,ckfp_sub.qnt,ckfp_sub.yb_amt,bicode.shortname as bicode,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.jhfpl,ckfp.yb_hl,ckfp.usd_hl,ckfp.note,ckfp_sub.ywlxcode,ckfp_sub.ywlx from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) inner join cmcode on cmcode.code=ckfp_sub.cmcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp_sub.sb_flag=1 and ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sub.ID", "ckfp");



                return dt;
            }
        }



        /// <summary>

        /// 获取审查出口实货发票

        /// </summary>

        /// <param name="ckfp_ID"></param>

        public DataTable GetCkfp_Cksh_sc_cd(string ckfp_ID)

        {

            // Returns ckfp_sh rows matched to their line by both ckfp_ID and bgd_no.
            if (IsCloudDataMode())
            {
                return client.GetCkfp_Cksh_sc_cd(Cpcode, ckfp_ID);
            }

            else
            {

            // bicode is joined twice: once for the header currency (bicode) and once under the
            // alias sh_bicode for the ckfp_sh currency. Columns are renamed on the way out:
            // ckfp_sh.sh_yb_amt becomes ysh_yb_amt while ckfp_sh.yb_amt becomes sh_yb_amt, so
            // readers must use the aliases. No cmcode date filter applies here, and rows are
            // ordered by ckfp_sh.ID in a table named "bgd".
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select ckfp.bsm,ckfp_sub.bgd_no,ckfp.jxs_date,bicode.shortname as bicode,ckfp_sub.yb_amt,ckfp.yb_hl,ckfp.sb_ym,ckfp.inv_no,ckfp_sub.dlzm_no,ckfp_sh.busicode,ckfp_sh.srpz_no,ckfp_sh.sh_date,ckfp_sh.fh_user,sh_bicode.shortname as sh_bicode,ckfp_sh.sh_yb_amt as ysh_yb_amt,ckfp_sh.yb_amt as sh_yb_amt,ckfp_sh.yb_hl as sh_yb_hl,ckfp_sh.fjksfh_yy,ckfp_sh.stsh_yycd,ckfp_sh.stsh_yysm,ckfp_sh.stsh_jzclzl as stshjzclzl,ckfp_sh.stsh_jzclmc as stshjzclmc,ckfp_sh.stsh_rmb_amt as stsh_rmbje,ckfp_sh.htsh_date,ckfp_sh.ht_no,ckfp_sh.note from ((((ckfp_sh inner join ckfp_sub on ckfp_sh.ckfp_ID=ckfp_sub.ckfp_ID and ckfp_sh.bgd_no=ckfp_sub.bgd_no) inner join ckfp on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on bicode.code=ckfp.bicode) inner join bicode sh_bicode on sh_bicode.code=ckfp_sh.bicode) " + BuilderFilter("ckfp", "ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sh.ID", "bgd");



            // An empty table, not null, comes back when the ID has no ckfp_sh rows.
            return dt;
            }
        }

    }

}
