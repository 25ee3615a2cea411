/*
 * Reads and writes bgd, cksh, ckfp and InvoiceTitle data, and sends notice, property and Dzxx
 * tables to the remote client. Most methods first check IsCloudDataMode. In cloud mode they pass
 * the call to this.client; otherwise they run SQL against this.db, building commands with
 * this.ctb. Multi-row saves wrap their per-row delete and insert in one db transaction, which is
 * rolled back on any failure. Several methods call the client in both modes. The Create*Table
 * methods return empty tables with a fixed schema for callers to fill before passing them to the
 * matching save or upload method.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data;
using System.ServiceModel;
using JalteRel.Data;
using JalteRel.Excel2003.ExcelExport;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        /// <summary>
        /// Loads the rows for bsm through GetBgdMX and then filters them again by both bsm and
        /// bgd_no. It returns yb_amt from the first match, or 0 when nothing matches. A null
        /// argument is treated as an empty string.
        /// </summary>
        public double GetBgdYb_amt(string bsm, string bgd_no)
        {
            DataTable bgd = GetBgdMX(bsm);
            // Single quotes are doubled so the value stays one literal inside the DataTable.Select
            // expression; for example, a bgd_no of A'1 becomes A''1.
            DataRow[] rws = bgd.Select("bsm='" + (bsm ?? "").Replace("'", "''") + "' and bgd_no='" + (bgd_no ?? "").Replace("'", "''") + "'");
            if (rws.Length > 0)
            {
                return Convert.ToDouble(rws[0]["yb_amt"]);
            }
            else
                return 0;
        }

        /// <summary>
        /// Each row gets cpcode from this.Cpcode and jz_date from GetBgdDueDate(lj_date), and its
        /// code columns are filled from the matching name columns. The rows are changed in place,
        /// so the caller's table keeps these values. Cloud mode sends the whole table to the
        /// client. Local mode upserts row by row inside one transaction.
        /// </summary>
        public void SaveBgd(DataTable table)
        {
            if (this.IsCloudDataMode())
            {
                foreach (DataRow rw in table.Rows)
                {
                    rw["cpcode"] = this.Cpcode;
                    // lj_date must convert to DateTime; a DBNull throws here. In this branch that
                    // exception is not caught, so it reaches the caller before anything is sent.
                    rw["jz_date"] = this.GetBgdDueDate(Convert.ToDateTime(rw["lj_date"]));
                    // A lookup runs only when its name column exists and holds a non-empty value.
                    // Any exception is swallowed, which skips the remaining lookups for that row
                    // and leaves those code columns as they were.
                    try
                    {
                        if (rw.Table.Columns["cjname"] != null && rw["cjname"] != System.DBNull.Value && (rw["cjname"] as string) != "")
                            rw["cjcode"] = Getcjcode((string)rw["cjname"]);
                        if (rw.Table.Columns["kaname"] != null && rw["kaname"] != System.DBNull.Value && (rw["kaname"] as string) != "")
                            rw["kacode"] = Getkacode((string)rw["kaname"]);
                        if (rw.Table.Columns["gbname"] != null && rw["gbname"] != System.DBNull.Value && (rw["gbname"] as string) != "")
                            rw["gbcode"] = Getgbcode((string)rw["gbname"]);
                        if (rw.Table.Columns["hzdwdqname"] != null && rw["hzdwdqname"] != System.DBNull.Value && (rw["hzdwdqname"] as string) != "")
                            rw["hzdwdqdm"] = Getdqcode((string)rw["hzdwdqname"]);
                        if (rw.Table.Columns["tdname"] != null && rw["tdname"] != System.DBNull.Value && (rw["tdname"] as string) != "")
                            rw["tdcode"] = Gettdcode((string)rw["tdname"]);
                        if (rw.Table.Columns["ysname"] != null && rw["ysname"] != System.DBNull.Value && (rw["ysname"] as string) != "")
                            rw["yscode"] = Getyscode((string)rw["ysname"]);
                        if (rw.Table.Columns["dwname"] != null && rw["dwname"] != System.DBNull.Value && (rw["dwname"] as string) != "")
                            rw["dwcode"] = Getdwcode((string)rw["dwname"]);
                        // dwname, dwname2 and dwname3 all resolve through the same Getdwcode, each
                        // into its own code column.
                        if (rw.Table.Columns["dwname2"] != null && rw["dwname2"] != System.DBNull.Value && (rw["dwname2"] as string) != "")
                            rw["dwcode2"] = Getdwcode((string)rw["dwname2"]);
                        if (rw.Table.Columns["dwname3"] != null && rw["dwname3"] != System.DBNull.Value && (rw["dwname3"] as string) != "")
                            rw["dwcode3"] = Getdwcode((string)rw["dwname3"]);
                        if (rw.Table.Columns["biname"] != null && rw["biname"] != System.DBNull.Value && (rw["biname"] as string) != "")
                            rw["bicode"] = Getbicode((string)rw["biname"]);
                    }
                    catch
                    {
                    }
                }
                this.client.SaveBgd(table);
            }
            else
            {
                try
                {

                    // Every delete and insert below runs on this.db, so all of them belong to this
                    // one transaction.
                    this.db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        rw["cpcode"] = this.Cpcode;
                        rw["jz_date"] = this.GetBgdDueDate(Convert.ToDateTime(rw["lj_date"]));
                        // The existing row with the same cpcode, bsm and bgd_no is deleted before
                        // the insert, which makes a save either replace the row or add it. The
                        // delete happens before the code lookups, so a later failure is undone by
                        // the rollback.
                        this.DelBgd(rw);
                        try
                        {
                            if (rw.Table.Columns["cjname"] != null && rw["cjname"] != System.DBNull.Value && (rw["cjname"] as string) != "")
                                rw["cjcode"] = Getcjcode((string)rw["cjname"]);
                            if (rw.Table.Columns["kaname"] != null && rw["kaname"] != System.DBNull.Value && (rw["kaname"] as string) != "")
                                rw["kacode"] = Getkacode((string)rw["kaname"]);
                            if (rw.Table.Columns["gbname"] != null && rw["gbname"] != System.DBNull.Value && (rw["gbname"] as string) != "")
                                rw["gbcode"] = Getgbcode((string)rw["gbname"]);
                            if (rw.Table.Columns["hzdwdqname"] != null && rw["hzdwdqname"] != System.DBNull.Value && (rw["hzdwdqname"] as string) != "")
                                rw["hzdwdqdm"] = Getdqcode((string)rw["hzdwdqname"]);
                            if (rw.Table.Columns["tdname"] != null && rw["tdname"] != System.DBNull.Value && (rw["tdname"] as string) != "")
                                rw["tdcode"] = Gettdcode((string)rw["tdname"]);
                            if (rw.Table.Columns["ysname"] != null && rw["ysname"] != System.DBNull.Value && (rw["ysname"] as string) != "")
                                rw["yscode"] = Getyscode((string)rw["ysname"]);
                            if (rw.Table.Columns["dwname"] != null && rw["dwname"] != System.DBNull.Value && (rw["dwname"] as string) != "")
                                rw["dwcode"] = Getdwcode((string)rw["dwname"]);
                            if (rw.Table.Columns["dwname2"] != null && rw["dwname2"] != System.DBNull.Value && (rw["dwname2"] as string) != "")
                                rw["dwcode2"] = Getdwcode((string)rw["dwname2"]);
                            if (rw.Table.Columns["dwname3"] != null && rw["dwname3"] != System.DBNull.Value && (rw["dwname3"] as string) != "")
                                rw["dwcode3"] = Getdwcode((string)rw["dwname3"]);
                            if (rw.Table.Columns["biname"] != null && rw["biname"] != System.DBNull.Value && (rw["biname"] as string) != "")
                                rw["bicode"] = Getbicode((string)rw["biname"]);
                        }
                        catch
                        {
                        }
                        // The ten name columns are excluded from the INSERT, so only their
                        // resolved code columns are stored in bgd.
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("bgd", rw, new string[] { "cjname", "kaname", "gbname", "hzdwdqname", "tdname", "ysname", "dwname", "dwname2", "dwname3", "biname" }, false));
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception e)
                {
                    // The rollback undoes the deletes and inserts of every row processed so far,
                    // and the exception is then rethrown to the caller.
                    this.db.RollbackTransaction();
                    throw e;
                }
            }
        }

        /// <summary>
        /// Unlike SaveBgd, this does not stamp cpcode or resolve codes, so each row must already
        /// carry cpcode, bsm and bgd_no. The local branch runs all updates in one transaction.
        /// </summary>
        public void UpdateBgd(DataTable table)
        {
            if (this.IsCloudDataMode())
            {
                this.client.UpdateBgd(table);
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        // cpcode, bsm and bgd_no are passed as both column-list arguments of
                        // CreateUpdateCommandText.
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateUpdateCommandText("bgd", rw, new string[] { "cpcode", "bsm", "bgd_no" }, new string[] { "cpcode", "bsm", "bgd_no" }, false));
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception e)
                {
                    this.db.RollbackTransaction();
                    throw e;
                }
            }
        }

        /// <summary>
        /// Deletes the single bgd row that matches this row's cpcode, bsm and bgd_no. It opens no
        /// transaction of its own and runs inside the one started by SaveBgd.
        /// </summary>
        private void DelBgd(DataRow rw)
        {
            this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("bgd", rw, new string[] { "cpcode", "bsm", "bgd_no" }));
        }

        /// <summary>
        /// Deletes every bgd row for the current Cpcode and the given bsm, whatever its bgd_no,
        /// without a transaction.
        /// </summary>
        public void DelBgd(string bsm)
        {
            if (this.IsCloudDataMode())
            {
                this.client.DelBgd(this.Cpcode, bsm);
            }
            else
            {
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("bgd", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm }));
            }
        }

        /// <summary>
        /// 上传报关单到云服务器
        /// </summary>
        /// <param name="table"></param>
        public void UploadBgd(DataTable table)
        {
            // In cloud mode this throws, so the upload only ever pushes locally held rows. Unlike
            // SaveBgd, it sends the table without stamping cpcode or resolving codes.
            if (this.IsCloudDataMode()) throw new Exception("云数据存储模式，无需再上传报关单数据！");
            client.SaveBgd(table);
        }

        /// <summary>
        /// 创建报关单通知数据表
        /// </summary>
        /// <returns></returns>
        public DataTable CreateBgdTzTable()
        {
            // The returned table stays attached to this DataSet, so adding it to another DataSet
            // throws unless it is first removed from this one.
            DataSet objDataSet = new DataSet();
            DataTable dt = new DataTable();

            dt.Columns.Add("cpcode", typeof(string));

            dt.Columns.Add("bsm", typeof(string));

            dt.Columns.Add("bgd_no", typeof(string));

            dt.Columns.Add("lj_date", typeof(DateTime));

            dt.Columns.Add("cmcode", typeof(string));

            dt.Columns.Add("htxy_no", typeof(string));

            dt.Columns.Add("bicode", typeof(string));

            dt.Columns.Add("yb_amt", typeof(Double));

            dt.Columns.Add("usd_amt", typeof(Double));

            dt.Columns.Add("tradeCode", typeof(string));

            dt.Columns.Add("ownerCode", typeof(string));

            dt.AcceptChanges();

            objDataSet.Tables.Add(dt);


            return dt;
        }

        /// <summary>
        /// 创建报关单通知属性数据表
        /// </summary>
        /// <returns></returns>
        public DataTable CreateBgdPropertyTable()
        {
            // Same pattern as CreateBgdTzTable: the table belongs to a private DataSet, and its
            // columns match the bgd property fields sent by SaveBgdProperty.
            DataSet objDataSet = new DataSet();
            DataTable dt = new DataTable();

            dt.Columns.Add("cpcode", typeof(string));

            dt.Columns.Add("bsm", typeof(string));

            dt.Columns.Add("jxs_date", typeof(DateTime));

            dt.Columns.Add("bgwt_no", typeof(string));

            dt.Columns.Add("inv_no", typeof(string));

            dt.Columns.Add("IDNumber", typeof(string));

            dt.Columns.Add("yb_hl", typeof(Double));

            dt.Columns.Add("usd_hl", typeof(Double));

            dt.Columns.Add("memo", typeof(string));

            dt.AcceptChanges();

            objDataSet.Tables.Add(dt);


            return dt;
        }

        /// <summary>
        /// 从服务器上获取所有报关单通知
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllBgdTz(string FilterSql)
        {
            // Always queries the client, even in local mode, scoped to the current Cpcode.
            return this.client.GetAllBgdTz(this.Cpcode, FilterSql);
        }

        /// <summary>
        /// The table goes to the client as it is, so callers must fill cpcode themselves.
        /// </summary>
        public void SaveBgdProperty(DataTable table)
        {
            client.SaveBgdProperty(table);
        }

        /// <summary>
        /// 上传报关单通知数据上云服务器
        /// </summary>
        /// <param name="table"></param>
        public void UploadBgdTz(DataTable table)
        {
            // Calls the client in either mode and makes no changes to the rows.
            client.UploadBgdTz(table);
        }

        /// <summary>
        /// 创建云上传流水表
        /// </summary>
        /// <returns></returns>
        public DataTable CreateUploadDzxxTable()
        {
            // The returned table is attached to a private DataSet. Its rows are meant for
            // UploadDzxx and DelUploadDzxx.
            DataSet objDataSet = new DataSet();
            DataTable dt = new DataTable();

            dt.Columns.Add("cpcode", typeof(string));

            dt.Columns.Add("DZXX_TYPE", typeof(string));

            dt.Columns.Add("DZXX_NO", typeof(string));

            dt.Columns.Add("DZXX_DATE", typeof(DateTime));

            dt.Columns.Add("memo", typeof(string));

            dt.AcceptChanges();

            objDataSet.Tables.Add(dt);

            return dt;
        }


        /// <summary>
        /// 上传单证信息
        /// </summary>
        /// <param name="table"></param>
        public void UploadDzxx(DataTable table)
        {
            // Passes the table to the client's SaveDzxx with no per-row changes.
            client.SaveDzxx(table);
        }

        /// <summary>
        /// 删除已上传的单证信息
        /// </summary>
        /// <param name="table"></param>
        public void DelUploadDzxx(DataTable table)
        {
            // The client decides which uploaded records to delete based on the rows in the table.
            client.DelDzxx(table);
        }


        public DataTable GetUploadDzxxList(string FilterSql)
        {
            // Always reads from the client, scoped to the current Cpcode.
            return this.client.GetAllDzxxList(this.Cpcode, FilterSql);
        }

        /// <summary>
        /// Unlike the other Create methods, this table is not placed in a DataSet and is named
        /// cksh, which matches the table name used by GetAllCksh.
        /// </summary>
        public DataTable CreateCkshTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("sb_no", typeof(string));
            dt.Columns.Add("busicode", typeof(string));
            dt.Columns.Add("sb_date", typeof(DateTime));
            dt.Columns.Add("sh_date", typeof(DateTime));
            dt.Columns.Add("fh_user", typeof(string));
            dt.Columns.Add("gbcode", typeof(string));
            dt.Columns.Add("jhfsname", typeof(string));
            dt.Columns.Add("bicode", typeof(string));
            dt.Columns.Add("yb_amt", typeof(double));
            dt.TableName = "cksh";
            dt.AcceptChanges();
            return dt;
        }

        public DataTable GetAllCksh(string FilterSql)
        {
            if (this.IsCloudDataMode())
            {
                return this.client.GetAllCksh(this.Cpcode, FilterSql);
            }
            else
            {
                //关联gbcode_wg
                DataTable dt = this.db.ExecuteDataTable(CommandType.Text, "select cksh.*,iif(isnull(gbcode_wg.name),cksh.gbcode,gbcode_wg.name) as fh_addr from cksh left join gbcode_wg on gbcode_wg.code=cksh.gbcode " + this.BuilderFilter("cksh", FilterSql) + " order by cksh.sb_no", "cksh");
                return dt;
            }
        }

        public DataTable GetCksh(string sb_no)
        {
            // Filters on sb_no only, so the result can hold several rows that differ by busicode.
            // Quotes are doubled the same way as in GetBgdYb_amt.
            return this.GetAllCksh("cksh.sb_no='" + (sb_no ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// Cloud mode stamps cpcode and sends the table. Local mode deletes and then inserts each
        /// row inside one transaction, keyed on cpcode, sb_no and busicode, with no columns
        /// excluded.
        /// </summary>
        public void SaveCksh(DataTable table)
        {
            if (this.IsCloudDataMode())
            {
                foreach (DataRow rw in table.Rows)
                {
                    rw["cpcode"] = this.Cpcode;
                }
                this.client.SaveCksh(table);
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        rw["cpcode"] = this.Cpcode;
                        // In this branch IsCloudDataMode was false, so DelCksh runs the local
                        // delete inside the open transaction.
                        this.DelCksh(rw);
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("Cksh", rw));
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception e)
                {
                    this.db.RollbackTransaction();
                    throw e;
                }
            }
        }
        public void DelCksh(DataRow rw)
        {
            if (this.IsCloudDataMode())
            {
                // sb_no and busicode are cast to string, so a DBNull in either one throws
                // InvalidCastException.
                this.client.DelCksh(this.Cpcode, (string)rw["sb_no"], (string)rw["busicode"]);
            }
            else
            {
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("Cksh", rw, new string[] { "cpcode", "sb_no", "busicode" }));
            }
        }

        /// <summary>
        /// Deletes by ID alone, with no cpcode condition in the local branch.
        /// </summary>
        public void DelInvoiceTitle(int ID)
        {
            if (this.IsCloudDataMode())
            {
                this.client.DelInvoiceTitle(ID);
            }
            else
            {
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("InvoiceTitle", new string[] { "ID" }, new object[] { ID }));
            }
        }
        public DataTable GetAllHistory_zjdlzm(string cpcode, string filterSql)
        {
            // Uses the cpcode argument rather than this.Cpcode and calls gsServer in either mode.
            return gsServer.GetAllHistory_zjdlzm(cpcode, filterSql);
        }


        public DataTable GetAllCkfp(String FilterSql)
        {
            if (this.IsCloudDataMode())
            {
                return this.client.GetAllCkfp(this.Cpcode, FilterSql);
            }
            else
            {
                // The query returns one row for each ckfp and hxd_no pair. ckfp_sub.bgd_no is
                // matched to bgd.bgd_no by its last 12 characters, and the inner joins drop ckfp
                // rows that lack a sub row, a bicode or a bgd match. rmb_amt adds up
                // yb_amt*yb_hl/100 rounded to two places for each sub row; for example, 1000 at
                // yb_hl 650 gives 6500.00. usd_amt divides that rounded figure by usd_hl and
                // multiplies by 100, rounding again: with usd_hl 700, 6500/700*100 gives 928.57. A
                // usd_hl of 0 gives 0.
                DataTable dt = this.db.ExecuteDataTable(CommandType.Text, "select ckfp.ckfp_ID,ckfp.cpcode,ckfp.bsm,ckfp_sub.hxd_no,bgd.ht_no,ckfp.lj_date,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.jhfpl,bicode.name as biname,yb_hl,sum(ckfp_sub.yb_amt) as yb_amt,sum(val(format(ckfp_sub.yb_amt*yb_hl/100,\"0.00\"))) as rmb_amt,usd_hl,sum(iif(usd_hl=0,0,val(format(val(format(ckfp_sub.yb_amt*yb_hl/100,\"0.00\"))/usd_hl*100,\"0.00\")))) as usd_amt,[note],ckfp.gfnsrmc,ckfp.sb_flag,ckfp.bgdxx_flag,ckfp.bd_date,ckfp.op_date from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) inner join bgd on ckfp.cpcode=bgd.cpcode and ckfp.bsm=bgd.bsm and right(ckfp_sub.bgd_no,12)=bgd.bgd_no) " + this.BuilderFilter("ckfp", FilterSql) + " group by ckfp.ckfp_ID,ckfp.cpcode,ckfp.bsm,ckfp_sub.hxd_no,bgd.ht_no,ckfp.lj_date,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.jhfpl,bicode.name,yb_hl,usd_hl,[note],ckfp.gfnsrmc,ckfp.sb_flag,ckfp.bgdxx_flag,ckfp.bd_date,ckfp.op_date,ckfp.ID order by sb_ym,ckfp.op_date,ckfp.ID", "ckfp");
                return dt;
            }
        }

        /// <summary>
        /// 获取企业发票供票客户信息
        /// </summary>
        /// <param name="FilterSql"></param>
        /// <returns></returns>
        public DataTable GetAllCkfpClient(string FilterSql)
        {
            if (this.IsCloudDataMode())
            {
                return this.client.GetAllCkfpClient(this.Cpcode, FilterSql);
            }
            else
            {
                // The GROUP BY reduces the rows to a distinct, sorted list of gfnsrmc values
                // within the filter.
                DataTable dt = this.db.ExecuteDataTable(CommandType.Text, "select ckfp.gfnsrmc from ckfp " + this.BuilderFilter("ckfp", FilterSql) + " group by ckfp.gfnsrmc order by ckfp.gfnsrmc", "ckfpclient");
                return dt;
            }
        }
    }
}
