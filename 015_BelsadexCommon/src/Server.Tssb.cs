/*
 * Reads and rewrites one record keyed by bsm and the current Cpcode, together with its tssb_jh,
 * tssb_ck and tssb_sh detail rows. Each public method except GetCksh_cd first checks
 * IsCloudDataMode: if it is true the work goes to the remote client, and otherwise SQL runs
 * against the local db. GetTssb turns joined query rows into a WMTssb. Its header fields come from
 * the first row, and its TsjhList, TssbList and CkshList hold the detail lines. The *_cd methods
 * return plain DataTables for the same bsm. SaveTssb replaces the stored record as a whole,
 * backing the old detail amounts out of the running totals in zyfp (and, locally, cksh) before
 * adding the new ones back.
 */
using System;
using System.Data;
using JalteRel.Data;
using JalteRel.Data.CommandText;

namespace Belsadex.Common
{
    public partial class Server
    {
        /// <summary>
        /// Doubles every single quote so the value can be placed between quotes in a SQL literal:
        /// O'Neil becomes O''Neil. A null input returns null, which the string concatenation in the
        /// callers then renders as an empty literal.
        /// </summary>
        private static string EscapeSql(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Builds the in-memory record for bsm. If no matching rows exist it returns a new WMTssb
        /// with its defaults, so callers cannot tell "not found" from an empty record except by its
        /// fields.
        /// </summary>
        public WMTssb GetTssb(string bsm)
        {
            WMTssb job = new WMTssb();

            if (IsCloudDataMode())
            {
                // The remote call returns a DataSet. Table 0 holds the header joined to each
                // tssb_jh line, and table 1 holds the tssb_ck lines.
                DataSet deck = client.GetTssb(Cpcode, bsm);
                DataTable bill = deck.Tables[0];
                // With no rows there is no header to read, so the empty job is returned before
                // Rows[0] is touched.
                if (bill.Rows.Count == 0)
                    return job;

                TssbData item;
                // The header columns repeat on every joined row, so they are read once from row 0.
                // Each plain (string) cast requires the column to be non-null, or the cast throws
                // InvalidCastException.
                job.bsm = (string)bill.Rows[0]["bsm"];
                job.dlzm_no = (string)bill.Rows[0]["dlzm_no"];
                job.hgdjc_no = (string)bill.Rows[0]["hgdjc_no"];
                job.htxy_no = (string)bill.Rows[0]["htxy_no"];
                job.inv_no = (string)bill.Rows[0]["inv_no"];
                job.ldlp_no = (string)bill.Rows[0]["ldlp_no"];
                job.lj_date = Convert.ToDateTime(bill.Rows[0]["lj_date"]);
                // jxs_date is the only header column that is checked for DBNull. When it is null,
                // job.jxs_date keeps whatever default WMTssb gives it.
                if (bill.Rows[0]["jxs_date"] != DBNull.Value) job.jxs_date = Convert.ToDateTime(bill.Rows[0]["jxs_date"]);
                job.note = (string)bill.Rows[0]["note"];
                job.salesMan = (string)bill.Rows[0]["salesMan"];
                job.sb_pc = (string)bill.Rows[0]["sb_pc"];
                job.sb_ym = (string)bill.Rows[0]["sb_ym"];
                job.yqshzm_no = (string)bill.Rows[0]["yqshzm_no"];
                job.bicode = (string)bill.Rows[0]["bicode"];
                job.yb_hl = Convert.ToDouble(bill.Rows[0]["yb_hl"]);
                job.usd_hl = Convert.ToDouble(bill.Rows[0]["usd_hl"]);

                // Every row of table 0 becomes one TsjhList entry, including row 0, which also
                // supplied the header.
                foreach (DataRow row in bill.Rows)
                {
                    item = new TssbData();
                    item.bgd_no = (string)row["bgd_no"];
                    item.cmcode = (string)row["cmcode"];
                    item.cmname = (string)row["cmname"];
                    item.cmunit = (string)row["cmunit"];
                    item.swcmcode = (string)row["swcmcode"];
                    item.swcmname = (string)row["swcmname"];
                    item.sz = (string)row["sz"];
                    item.zyfp_no = (string)row["zyfp_no"];
                    item.fp = (string)row["fp_flag"];
                    item.qnt = Convert.ToDouble(row["qnt"]);
                    item.amt = Convert.ToDouble(row["amt"]);
                    item.se = Convert.ToDouble(row["se"]);
                    // tsl is looked up per line from the commodity code, sz and this row's own
                    // lj_date, so lines with different dates can get different rates.
                    item.tsl = GetCmtsl(item.cmcode, item.sz, Convert.ToDateTime(row["lj_date"]));
                    // The guard avoids dividing by zero. When amt is 0, zsl keeps its default
                    // value instead of becoming infinity or NaN.
                    if (item.amt != 0)
                    {
                        // zsl is se as a fraction of amt. For example, se 13 and amt 100 give
                        // 0.13, which is then passed to Round with 2 places.
                        item.zsl = Round(item.se / item.amt, 2);
                    }
                    item.note = (string)row["jh_note"];
                    job.TsjhList.Add(item);
                }

                // The second table reuses the bill variable. Its rows carry no jh columns, so only
                // the fields below are filled on each TssbList entry.
                bill = deck.Tables[1];
                foreach (DataRow row in bill.Rows)
                {
                    item = new TssbData();
                    item.bgd_no = (string)row["bgd_no"];
                    item.cmcode = (string)row["cmcode"];
                    item.cmname = (string)row["cmname"];
                    item.cmunit = (string)row["cmunit"];
                    item.qnt = Convert.ToDouble(row["qnt"]);
                    // On these lines amt is taken from the yb_amt column, not from a per-line
                    // amount.
                    item.amt = Convert.ToDouble(row["yb_amt"]);
                    item.note = (string)row["ck_note"];
                    item.sb_flag = (int)row["ck_sb_flag"];
                    item.ywlxcode = (string)row["ywlxcode"];
                    item.ywlxname = (string)row["ywlx"];
                    job.TssbList.Add(item);
                }
            }
            else
            {
                // The inner joins drop any tssb_jh line whose bgd or cmcode row is missing. The
                // lj_date range check keeps only the cmcode row whose st_date to end_date span
                // covers the bgd date, so one commodity code with several dated rows still yields
                // one row per line. Ordering by tssb_jh.ID keeps the lines in insertion order.
                DataTable bill = db.ExecuteDataTable(CommandType.Text, "select tssb.*,bgd.bicode,bgd.lj_date,cmcode.name as cmname,cmcode.unit as cmunit,tssb_jh.bgd_no,tssb_jh.cmcode,tssb_jh.sz,tssb_jh.swcmcode,tssb_jh.swcmname,tssb_jh.zyfp_no,tssb_jh.fp_flag,tssb_jh.qnt,tssb_jh.amt,tssb_jh.se,tssb_jh.note as jh_note from (((tssb inner join tssb_jh on tssb.cpcode=tssb_jh.cpcode and tssb.bsm=tssb_jh.bsm) inner join bgd on bgd.cpcode=tssb_jh.cpcode and bgd.bsm=tssb_jh.bsm and bgd.bgd_no=tssb_jh.bgd_no) inner join cmcode on cmcode.code=tssb_jh.cmcode) " + BuilderFilter("tssb", "bgd.lj_date>=cmcode.st_date and bgd.lj_date<=cmcode.end_date and tssb.bsm='" + EscapeSql(bsm) + "'") + " order by tssb_jh.ID", "tssb");
                if (bill.Rows.Count == 0)
                    return job;

                TssbData item;
                DataRow row;
                // These header assignments match the cloud branch field for field, so both modes
                // fill WMTssb the same way.
                job.bsm = (string)bill.Rows[0]["bsm"];
                job.dlzm_no = (string)bill.Rows[0]["dlzm_no"];
                job.hgdjc_no = (string)bill.Rows[0]["hgdjc_no"];
                job.htxy_no = (string)bill.Rows[0]["htxy_no"];
                job.inv_no = (string)bill.Rows[0]["inv_no"];
                job.ldlp_no = (string)bill.Rows[0]["ldlp_no"];
                job.lj_date = Convert.ToDateTime(bill.Rows[0]["lj_date"]);
                if (bill.Rows[0]["jxs_date"] != DBNull.Value) job.jxs_date = Convert.ToDateTime(bill.Rows[0]["jxs_date"]);
                job.note = (string)bill.Rows[0]["note"];
                job.salesMan = (string)bill.Rows[0]["salesMan"];
                job.sb_pc = (string)bill.Rows[0]["sb_pc"];
                job.sb_ym = (string)bill.Rows[0]["sb_ym"];
                job.yqshzm_no = (string)bill.Rows[0]["yqshzm_no"];
                job.bicode = (string)bill.Rows[0]["bicode"];
                job.yb_hl = Convert.ToDouble(bill.Rows[0]["yb_hl"]);
                job.usd_hl = Convert.ToDouble(bill.Rows[0]["usd_hl"]);

                foreach (DataRow temp in bill.Rows)
                {
                    row = (DataRow)temp;
                    item = new TssbData();
                    item.bgd_no = (string)row["bgd_no"];
                    item.cmcode = (string)row["cmcode"];
                    item.cmname = (string)row["cmname"];
                    item.cmunit = (string)row["cmunit"];
                    item.swcmcode = (string)row["swcmcode"];
                    item.swcmname = (string)row["swcmname"];
                    item.sz = (string)row["sz"];
                    item.zyfp_no = (string)row["zyfp_no"];
                    item.fp = (string)row["fp_flag"];
                    item.qnt = Convert.ToDouble(row["qnt"]);
                    item.amt = Convert.ToDouble(row["amt"]);
                    item.se = Convert.ToDouble(row["se"]);
                    // The rate lookup uses bgd.lj_date, which comes from the joined bgd row for
                    // this line.
                    item.tsl = GetCmtsl(item.cmcode, item.sz, Convert.ToDateTime(row["lj_date"]));
                    if (item.amt != 0)
                    {
                        item.zsl = Round(item.se / item.amt, 2);
                    }
                    item.note = (string)row["jh_note"];
                    job.TsjhList.Add(item);
                }

                // This is the same join pattern for tssb_ck. The amount column is bgd.yb_amt, and
                // rows are ordered by bgd_no and then ID so the lines for one bgd stay together.
                bill = db.ExecuteDataTable(CommandType.Text, "select tssb.*,bgd.lj_date,cmcode.name as cmname,cmcode.unit as cmunit,tssb_ck.bgd_no,tssb_ck.cmcode,tssb_ck.qnt,bgd.yb_amt,tssb_ck.note as ck_note,tssb_ck.sb_flag as ck_sb_flag,tssb_ck.ywlxcode,tssb_ck.ywlx from (((tssb inner join tssb_ck on tssb.cpcode=tssb_ck.cpcode and tssb.bsm=tssb_ck.bsm) inner join bgd on bgd.cpcode=tssb_ck.cpcode and bgd.bsm=tssb_ck.bsm and bgd.bgd_no=tssb_ck.bgd_no) inner join cmcode on cmcode.code=tssb_ck.cmcode) " + BuilderFilter("tssb", "bgd.lj_date>=cmcode.st_date and bgd.lj_date<=cmcode.end_date and tssb.bsm='" + EscapeSql(bsm) + "'") + " order by bgd.bgd_no,tssb_ck.ID", "tssb");
                foreach (DataRow temp in bill.Rows)
                {
                    row = (DataRow)temp;
                    item = new TssbData();
                    item.bgd_no = (string)row["bgd_no"];
                    item.cmcode = (string)row["cmcode"];
                    item.cmname = (string)row["cmname"];
                    item.cmunit = (string)row["cmunit"];
                    item.qnt = Convert.ToDouble(row["qnt"]);
                    // amt here is the bgd's yb_amt, so every tssb_ck line on the same bgd_no
                    // carries the same amount.
                    item.amt = Convert.ToDouble(row["yb_amt"]);
                    item.note = (string)row["ck_note"];
                    item.sb_flag = (int)row["ck_sb_flag"];
                    item.ywlxcode = (string)row["ywlxcode"];
                    item.ywlxname = (string)row["ywlx"];
                    job.TssbList.Add(item);
                }

                // tssb_sh lines join to cksh on the composite key cpcode, sb_no and busicode.
                // gbcode_wg supplies the name used as fh_addr. These inner joins drop any line
                // whose cksh or gbcode_wg row is missing.
                bill = db.ExecuteDataTable(CommandType.Text, "select tssb.*,tssb_sh.bgd_no,tssb_sh.sb_no,cksh.bicode,cksh.fh_user,gbcode_wg.name as fh_addr,tssb_sh.busicode,tssb_sh.srpz_no,tssb_sh.yb_amt as sh_yb_amt,tssb_sh.yb_hl as sh_yb_hl,tssb_sh.note as sh_note from (((tssb inner join tssb_sh on tssb.cpcode=tssb_sh.cpcode and tssb.bsm=tssb_sh.bsm) inner join cksh on cksh.cpcode=tssb_sh.cpcode and cksh.sb_no=tssb_sh.sb_no and cksh.busicode=tssb_sh.busicode) inner join gbcode_wg on gbcode_wg.code=cksh.gbcode) " + BuilderFilter("tssb", "tssb.bsm='" + EscapeSql(bsm) + "'") + " order by tssb_sh.ID", "tssb_sh");
                foreach (DataRow temp in bill.Rows)
                {
                    row = (DataRow)temp;
                    item = new TssbData();
                    item.bgd_no = (string)row["bgd_no"];
                    item.sb_no = (string)row["sb_no"];
                    item.busicode = (string)row["busicode"];
                    item.srpz_no = (string)row["srpz_no"];
                    item.bicode = (string)row["bicode"];
                    // amt and yb_hl come from the tssb_sh columns aliased as sh_yb_amt and
                    // sh_yb_hl, not from the header's yb_hl.
                    item.amt = Convert.ToDouble(row["sh_yb_amt"]);
                    item.yb_hl = Convert.ToDouble(row["sh_yb_hl"]);
                    item.fh_user = (string)row["fh_user"];
                    item.fh_addr = (string)row["fh_addr"];
                    item.note = (string)row["sh_note"];
                    job.CkshList.Add(item);
                }
            }

            return job;
        }

        /// <summary>
        /// Returns the rows of the v_tssb_cd view for bsm, ordered by bgd_no. The table is named
        /// "bgd".
        /// </summary>
        public DataTable GetTssb_cd(string bsm)
        {
            if (IsCloudDataMode()) return client.GetTssb_cd(Cpcode, bsm);
            DataTable deck = db.ExecuteDataTable(CommandType.Text, "select bsm,bgd_no,hxd_no,lj_date,cmcode,cmname,hgcmname,cmunit,qnt,ck_qnt,usd_amt,usd_hl,sb_ym,sb_pc,ldlp_no,hgdjc_no,ht_no,htxy_no,inv_no,dlzm_no,yqshzm_no,note,ywlxcode,ywlx from v_tssb_cd " + BuilderFilter("v_tssb_cd", "v_tssb_cd.bsm='" + EscapeSql(bsm) + "'") + " order by v_tssb_cd.bgd_no", "bgd");
            return deck;
        }
		
        /// <summary>
        /// Returns the rows of the v_tsjhb_cd view for bsm in ID order.
        /// </summary>
        public DataTable GetTsjhb_cd(string bsm)
        {
            if (IsCloudDataMode()) return client.GetTsjhb_cd(Cpcode, bsm);
            DataTable deck = db.ExecuteDataTable(CommandType.Text, "select bsm,bgd_no,cmcode,cmname,hgcmname,swcmcode,swcmname,cmunit,tsl,clde,cjdl,lj_date,sb_ym,sb_pc,ldlp_no,sz,zyfp_no,ghfns_no,kpdate,fp_flag,qnt,amt,se,note,ywlxcode,ywlx from v_tsjhb_cd " + BuilderFilter("v_tsjhb_cd", "v_tsjhb_cd.bsm='" + EscapeSql(bsm) + "'") + " order by v_tsjhb_cd.ID", "bgd");
            return deck;
        }
		
        /// <summary>
        /// Reads the same view and order as GetTsjhb_cd, with a narrower column list that leaves
        /// out bsm, hgcmname, swcmcode and swcmname.
        /// </summary>
        public DataTable GetTsjhb_cd_TSCD(string bsm)
        {
            if (IsCloudDataMode()) return client.GetTsjhb_cd_TSCD(Cpcode, bsm);
            DataTable deck = db.ExecuteDataTable(CommandType.Text, "select bgd_no,cmcode,cmname,cmunit,tsl,clde,cjdl,lj_date,sb_ym,sb_pc,ldlp_no,sz,zyfp_no,ghfns_no,kpdate,fp_flag,qnt,amt,se,note,ywlxcode,ywlx from v_tsjhb_cd " + BuilderFilter("v_tsjhb_cd", "v_tsjhb_cd.bsm='" + EscapeSql(bsm) + "'") + " order by v_tsjhb_cd.ID", "bgd");
            return deck;
        }

        /// <summary>
        /// Runs locally even when IsCloudDataMode is true. The left joins keep a cksh row that has
        /// no gbcode_wg or jhcode match. In that case fh_addr falls back to the raw gbcode and
        /// jh_type to an empty string. fh_user and the address name are cut to 20 and 30
        /// characters, and bkcode is the 4 characters of sb_no starting at position 7.
        /// </summary>
        public DataTable GetCksh_cd(string bsm)
        {
            DataTable deck = db.ExecuteDataTable(CommandType.Text, "select bgd.bsm,bgd.bgd_no,tssb.jxs_date,bicode.shortname as bicode,bgd.yb_amt,tssb.yb_hl,tssb.sb_ym,tssb.sb_pc,tssb.inv_no,cksh.busicode,cksh.sh_date,left(cksh.fh_user,20) as fh_user,iif(isnull(gbcode_wg.name),cksh.gbcode,left(gbcode_wg.name,30)) as fh_addr,cksh.bicode as sh_bicode,iif(isnull(jhcode.code),'',jhcode.code) as jh_type,cksh.jhfsname,tssb_sh.yb_amt as sh_yb_amt,tssb_sh.yb_hl as sh_yb_hl,tssb_sh.srpz_no,mid(cksh.sb_no,7,4) as bkcode,tssb_sh.note from ((((((cksh left join gbcode_wg on gbcode_wg.code=cksh.gbcode) left join jhcode on jhcode.name=cksh.jhfsname) inner join tssb_sh on cksh.cpcode=tssb_sh.cpcode and cksh.sb_no=tssb_sh.sb_no and cksh.busicode=tssb_sh.busicode) inner join tssb on tssb.cpcode=tssb_sh.cpcode and tssb.bsm=tssb_sh.bsm) inner join bgd on bgd.cpcode=tssb_sh.cpcode and bgd.bsm=tssb_sh.bsm and bgd.bgd_no=tssb_sh.bgd_no) inner join bicode on bicode.code=bgd.bicode) " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSql(bsm) + "'") + " order by tssb_sh.ID", "bgd");
            return deck;
        }

        /// <summary>
        /// Saves by deleting and reinserting. The old detail amounts are subtracted from the zyfp
        /// totals (and, locally, from the cksh totals) before the old rows are deleted, because the
        /// subtraction reads those rows. The new amounts are added after the new rows are written,
        /// so each total changes by new minus old.
        /// </summary>
        public void SaveTssb(WMTssb value)
        {
            string sql;
            TssbData item;
            DataTable data;
            DataRow row;
            if (IsCloudDataMode())
            {
                // The cloud branch builds one newline-separated script and sends it in a single
                // call, so the order of the statements in the string is the order in which they
                // run.
                sql = "";
                // This must come before the tssb_jh delete below, since it joins on the old
                // tssb_jh rows to find how much to subtract from each zyfp.
                sql += "update zyfp set sb_je=sb_je-cast(tssb_jh.amt as decimal(18,2)),sb_se=sb_se-cast(tssb_jh.se as decimal(18,2)) from zyfp inner join tssb_jh on zyfp.cpcode=tssb_jh.cpcode and zyfp.zyfp_no=tssb_jh.zyfp_no where tssb_jh.cpcode='" + Cpcode + "' and tssb_jh.bsm='" + EscapeSql(value.bsm) + "'\n";
                sql += sqlctb.CreateDeleteCommandText("tssb", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }) + "\n";
                sql += sqlctb.CreateDeleteCommandText("tssb_jh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }) + "\n";
                sql += sqlctb.CreateDeleteCommandText("tssb_ck", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }) + "\n";

                // The header row is reinserted with the same field list used locally. Fields not
                // listed, such as bicode and lj_date, are not stored on tssb; GetTssb reads them
                // from bgd.
                sql += sqlctb.CreateInsertCommandText("tssb", new string[] { "cpcode", "bsm", "sb_ym", "sb_pc", "ldlp_no", "jxs_date", "hgdjc_no", "htxy_no", "inv_no", "dlzm_no", "yqshzm_no", "note", "salesMan", "yb_hl", "usd_hl" }, new object[] { Cpcode, value.bsm, value.sb_ym, value.sb_pc, value.ldlp_no, value.jxs_date, value.hgdjc_no, value.htxy_no, value.inv_no, value.dlzm_no, value.yqshzm_no, value.note, value.salesMan, value.yb_hl, value.usd_hl }) + "\n";
                for (int i = 0; i < value.TsjhList.Count - 1; i++)
                {
                    item = value.TsjhList[i];
                    sql += sqlctb.CreateInsertCommandText("tssb_jh", new string[] { "cpcode", "bsm", "bgd_no", "cmcode", "sz", "zyfp_no", "fp_flag", "qnt", "amt", "se", "note", "swcmcode", "swcmname" }, new object[] { Cpcode, value.bsm, item.bgd_no, item.cmcode, item.sz, item.zyfp_no, item.fp, item.qnt, item.amt, item.se, item.note, item.swcmcode, item.swcmname }) + "\n";
                }
                for (int i = 0; i < value.TssbList.Count; i++)
                {
                    item = value.TssbList[i];
                    sql += sqlctb.CreateInsertCommandText("tssb_ck", new string[] { "cpcode", "bsm", "bgd_no", "cmcode", "qnt", "note", "sb_flag", "ywlxcode", "ywlx" }, new object[] { Cpcode, value.bsm, item.bgd_no, item.cmcode, item.qnt, item.note, item.sb_flag, item.ywlxcode, item.ywlxname }) + "\n";
                }
                // This must come after the inserts: it joins zyfp to the newly written tssb_jh
                // rows and adds their amounts back, cast to decimal(18,2).
                sql += "update zyfp set sb_je=sb_je+cast(tssb_jh.amt as decimal(18,2)),sb_se=sb_se+cast(tssb_jh.se as decimal(18,2)) from zyfp inner join tssb_jh on zyfp.cpcode=tssb_jh.cpcode and zyfp.zyfp_no=tssb_jh.zyfp_no where tssb_jh.cpcode='" + Cpcode + "' and tssb_jh.bsm='" + EscapeSql(value.bsm) + "'\n";
                
                // The whole script is passed through EncodeCBCstr with Three_DES_Crypt_Key before
                // it is handed to client.ExecuteCommand.
                client.ExecuteCommand(EncodeCBCstr(sql, Three_DES_Crypt_Key));
            }
            else
            {
                try
                {
                    // All reads, total adjustments, deletes and inserts below run in one
                    // transaction, so a failure partway leaves the totals and detail rows as they
                    // were.
                    db.BeginTransaction();
                    
                    // The old tssb_jh rows are read before they are deleted, because each one says
                    // which zyfp row to reduce and by how much.
                    data = db.ExecuteDataTable(CommandType.Text, "select * from tssb_jh where cpcode='" + Cpcode + "' and bsm='" + EscapeSql(value.bsm) + "'", "tssb_jh");
                    foreach (DataRow srow in data.Rows)
                    {
                        row = (DataRow)srow;
                        // Amounts are formatted with "0.00" into the SQL text, so 12.5 is sent as
                        // 12.50. The sb_je>0 condition skips the subtraction on a zyfp row whose
                        // sb_je is already zero or negative.
                        db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je - " + Convert.ToDouble(row["amt"]).ToString("0.00") + ",sb_se=sb_se - " + Convert.ToDouble(row["se"]).ToString("0.00") + " where sb_je>0 and cpcode='" + Cpcode + "' and zyfp_no='" + EscapeSql((string)row["zyfp_no"]) + "'");
                    }
                    data = db.ExecuteDataTable(CommandType.Text, "select * from tssb_sh where cpcode='" + Cpcode + "' and bsm='" + EscapeSql(value.bsm) + "'", "tssb_sh");
                    foreach (DataRow srow in data.Rows)
                    {
                        row = (DataRow)srow;
                        // This reverses the old tssb_sh amounts on cksh, matched by sb_no and
                        // busicode. The sb_yb_amt>0 condition skips rows whose total is not
                        // positive.
                        db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(row["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + Cpcode + "' and sb_no='" + EscapeSql((string)row["sb_no"]) + "' and busicode='" + EscapeSql((string)row["busicode"]) + "'");
                    }
                    // The deletes come after both reversal loops above, which depend on the rows
                    // being deleted here.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_jh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_ck", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_sh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }));

                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("tssb", new string[] { "cpcode", "bsm", "sb_ym", "sb_pc", "ldlp_no", "jxs_date", "hgdjc_no", "htxy_no", "inv_no", "dlzm_no", "yqshzm_no", "note", "salesMan", "yb_hl", "usd_hl" }, new object[] { Cpcode, value.bsm, value.sb_ym, value.sb_pc, value.ldlp_no, value.jxs_date, value.hgdjc_no, value.htxy_no, value.inv_no, value.dlzm_no, value.yqshzm_no, value.note, value.salesMan, value.yb_hl, value.usd_hl }));
                    for (int i = 0; i < value.TsjhList.Count - 1; i++)
                    {
                        item = value.TsjhList[i];
                        // Each new jh line adds its amount and tax to its zyfp row before the line
                        // itself is inserted. Both statements sit in the same transaction.
                        db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je+" + item.amt.ToString("0.00") + ",sb_se=sb_se+" + item.se.ToString("0.00") + " where cpcode='" + Cpcode + "' and zyfp_no='" + EscapeSql(item.zyfp_no) + "'");
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("tssb_jh", new string[] { "cpcode", "bsm", "bgd_no", "cmcode", "sz", "zyfp_no", "fp_flag", "qnt", "amt", "se", "note", "swcmcode", "swcmname" }, new object[] { Cpcode, value.bsm, item.bgd_no, item.cmcode, item.sz, item.zyfp_no, item.fp, item.qnt, item.amt, item.se, item.note, item.swcmcode, item.swcmname }));
                    }
                    for (int i = 0; i < value.TssbList.Count; i++)
                    {
                        item = value.TssbList[i];
                        // tssb_ck lines change no running total and are only inserted.
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("tssb_ck", new string[] { "cpcode", "bsm", "bgd_no", "cmcode", "qnt", "note", "sb_flag", "ywlxcode", "ywlx" }, new object[] { Cpcode, value.bsm, item.bgd_no, item.cmcode, item.qnt, item.note, item.sb_flag, item.ywlxcode, item.ywlxname }));
                    }
                    for (int i = 0; i < value.CkshList.Count - 1; i++)
                    {
                        item = value.CkshList[i];
                        // Each new sh line adds its amt to the cksh row with the same sb_no and
                        // busicode, then is inserted into tssb_sh with its own yb_hl.
                        db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt+" + item.amt.ToString("0.00") + " where cpcode='" + Cpcode + "' and sb_no='" + EscapeSql(item.sb_no) + "' and busicode='" + EscapeSql(item.busicode) + "'");
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("tssb_sh", new string[] { "cpcode", "bsm", "bgd_no", "sb_no", "busicode", "srpz_no", "yb_amt", "yb_hl", "note" }, new object[] { Cpcode, value.bsm, item.bgd_no, item.sb_no, item.busicode, item.srpz_no, item.amt, item.yb_hl, item.note }));
                    }
 
                    db.CommitTransaction();
                }
                catch (Exception err)
                {
                    // A rollback failure is swallowed so that the exception rethrown below is the
                    // one that interrupted the save.
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch
                    {
                    }
                    throw err;
                }
            }
        }
    }
}
