/*
 * Reads and writes three record groups: hwck (with its hwck_sub and hwck_cj detail tables),
 * qqsq_sc (with qqsq_sub_sc), and ckfp (read-only, joined with ckfp_sub and bicode). Writes are
 * stamped or keyed with the Cpcode value. For the hwck methods, IsCloudDataMode picks the path. In
 * cloud mode, SQL text is sent through client, or a matching client method is called. Otherwise,
 * commands run on db inside a Begin/Commit/Rollback transaction. Saves replace a record by
 * deleting its header and detail rows and then inserting them again. The qqsq_sc and ckfp methods
 * only use the local db.
 */
using System;
using System.Data;
using System.Data.OleDb;

using JalteRel.Data.CommandText;


namespace Belsadex.Common
{
    public partial class Server
    {
        /// <summary>
        /// Replaces the whole hwck record for value.hwck_ID. It deletes the header and both detail
        /// tables, then inserts the header, the hwck_sub rows from TssbList and the hwck_cj rows
        /// from TssbCjList. Deleting first means saving an existing hwck_ID again leaves one copy
        /// rather than adding rows.
        /// </summary>
        public void SaveTssb_sc(HwckTssb value)
        {
            if (IsCloudDataMode())
            {
                // In cloud mode every statement is appended to one newline-separated string, so
                // the whole replace goes to the client in a single ExecuteCommand call at the end.
                string sql = "";
                // Cloud deletes and inserts match on both cpcode and hwck_ID. The local branch
                // below matches on hwck_ID alone and leaves cpcode out of the detail inserts.
                sql += sqlctb.CreateDeleteCommandText("hwck", new string[] { "cpcode", "hwck_ID" }, new object[] { Cpcode, value.hwck_ID }) + "\n";
                sql += sqlctb.CreateDeleteCommandText("hwck_sub", new string[] { "cpcode", "hwck_ID" }, new object[] { Cpcode, value.hwck_ID }) + "\n";
                sql += sqlctb.CreateDeleteCommandText("hwck_cj", new string[] { "cpcode", "hwck_ID" }, new object[] { Cpcode, value.hwck_ID }) + "\n";
                sql += sqlctb.CreateInsertCommandText("hwck", new string[] { "hwck_ID","cpcode","bsm","sb_ym","lj_date","jxs_date",
                                            "ss_year","hgdjc_no","inv_no","dzbq_flag","jhfpl","bicode","yb_hl","usd_hl","note" }
                                     , new object[] { value.hwck_ID, Cpcode, value.bsm, value.sb_ym, value.lj_date, value.jxs_date, 
                                value.ss_year, value.hgdjc_no, value.inv_no, value.dzbq_flag, value.jhfpl, value.bicode, value.yb_hl, value.usd_hl, value.note }) + "\n";
                for (int i = 0; i < value.TssbList.Count - 1; i++)
                {
                    TssbData row = value.TssbList[i];
                    sql += sqlctb.CreateInsertCommandText("hwck_sub", new string[] { "cpcode","hwck_ID","bgd_no","hxd_no","dlzm_no","cmcode","qnt","yb_amt"
                                            ,"sb_flag" ,"ywlxcode", "ywlx"},new object[]{Cpcode, value.hwck_ID, row.bgd_no, row.hxd_no, row.dlzm_no,
                                            row.cmcode, row.qnt, row.amt,row.sb_flag,row.ywlxcode, row.ywlxname}) + "\n";
                }
                // Each TssbData in TssbCjList contributes only its ysb_ym and ysb_no to an hwck_cj
                // row under the same hwck_ID.
                for (int i = 0; i < value.TssbCjList.Count; i++)
                {
                    TssbData row = value.TssbCjList[i];
                    sql += sqlctb.CreateInsertCommandText("hwck_cj", new string[] { "cpcode","hwck_ID","ysb_ym","ysb_no"},new object[]{ Cpcode, 
                        value.hwck_ID, row.ysb_ym, row.ysb_no}) + "\n";
                }
                // The batch goes through EncodeCBCstr with Three_DES_Crypt_Key before it is handed
                // to client.ExecuteCommand.
                this.client.ExecuteCommand(EncodeCBCstr(sql, Three_DES_Crypt_Key));
            }
            else
            {
                try
                {
                    // Deletes and inserts share one transaction, so a failure in any insert also
                    // undoes the deletes and the earlier record stays intact.
                    this.db.BeginTransaction();
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("hwck", new string[] { "hwck_ID","cpcode","bsm","sb_ym","lj_date","jxs_date",
                                                                                "ss_year","hgdjc_no","inv_no","dzbq_flag","jhfpl","bicode","yb_hl","usd_hl","note" },
                                                                                new object[]{ value.hwck_ID, Cpcode, value.bsm, value.sb_ym, value.lj_date, value.jxs_date, 
                                                                                value.ss_year, value.hgdjc_no, value.inv_no, value.dzbq_flag,value.jhfpl,value.bicode,
                                                                                value.yb_hl,value.usd_hl,value.note}));
                    for (int i = 0; i < value.TssbList.Count - 1; i++)
                    {
                        TssbData row = value.TssbList[i];
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("hwck_sub", new string[] { "hwck_ID","bgd_no","hxd_no","dlzm_no",
                                                                            "cmcode","qnt","yb_amt","sb_flag" ,"ywlxcode", "ywlx"},
                                                                             new object[]{value.hwck_ID, row.bgd_no, row.hxd_no, row.dlzm_no, 
                                                                            row.cmcode, row.qnt, row.amt,row.sb_flag,row.ywlxcode, row.ywlxname}));
                    }
                    for (int i = 0; i < value.TssbCjList.Count; i++)
                    {
                        TssbData row = value.TssbCjList[i];
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("hwck_cj", new string[] { "hwck_ID","ysb_ym","ysb_no"},
                            new object[]{value.hwck_ID, row.ysb_ym, row.ysb_no}));
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Rollback is wrapped in its own try so that an error while rolling back
                        // cannot replace the exception from the failed save, which is rethrown.
                        this.db.RollbackTransaction();
                    }
                    catch { }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Updates only sb_ym, jxs_date, ss_year, jhfpl, inv_no, yb_hl, usd_hl and note of an
        /// existing hwck header from the row's values. Detail tables are left untouched.
        /// </summary>
        public void SaveTssb_sc(DataRow row)
        {
            try
            {
                // The row must have a cpcode column. It is overwritten with Cpcode before the
                // command text is built, so the cloud update's cpcode key always refers to this
                // Cpcode whatever the caller put there.
                row["cpcode"] = Cpcode;
                if (IsCloudDataMode())
                {
                    this.client.ExecuteCommand(EncodeCBCstr(sqlctb.CreateUpdateCommandText("hwck", row, new string[] { "cpcode", "hwck_ID" },
                                            new string[] { "sb_ym", "jxs_date", "ss_year", "jhfpl","inv_no", "yb_hl", "usd_hl", "note" }, true), Three_DES_Crypt_Key));
                }
                else
                {
                    // The local update is keyed on hwck_ID only, while the cloud update above also
                    // matches on cpcode.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("hwck", row, new string[] { "hwck_ID" },
                                 new string[] { "sb_ym", "jxs_date", "ss_year", "jhfpl", "inv_no", "yb_hl", "usd_hl", "note" }, true));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes one hwck record with its hwck_sub and hwck_cj rows. Cloud mode hands the whole
        /// job, with Cpcode, to client.DelTssb_sc.
        /// </summary>
        public void DelTssb_sc(string hwck_ID)
        {

            if (IsCloudDataMode())
            {
                this.client.DelTssb_sc(Cpcode, hwck_ID);
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
                    this.db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    try
                    {
                        this.db.RollbackTransaction();
                    }
                    catch { }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Deletes several hwck records. An empty array does nothing in cloud mode and commits an
        /// empty transaction locally.
        /// </summary>
        public void DelTssb_sc(string[] hwck_ID)
        {
            if (IsCloudDataMode())
            {
                // Each ID is a separate client call. If one call throws, the loop stops, IDs
                // before it have already been sent, and the IDs after it are never processed.
                for (int i = 0; i < hwck_ID.Length; i++)
                {
                    client.DelTssb_sc(Cpcode, hwck_ID[i]);
                }
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    // Locally all IDs are deleted in one transaction, so either every listed
                    // record goes or, on any error, none does.
                    for (int i = 0; i < hwck_ID.Length; i++)
                    {

                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    try
                    {
                        this.db.RollbackTransaction();
                    }
                    catch { }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Marks the hwck headers named by each row's hwck_ID with sb_flag=1. In cloud mode the
        /// whole table is passed to client.SaveTssbFlag_sc.
        /// </summary>
        public void SaveTssbFlag_sc(DataTable table)
        {
            if (IsCloudDataMode() == true)
            {
                this.client.SaveTssbFlag_sc(table);
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    foreach (DataRow row in table.Rows)
                    {
                        // The ID is embedded as a quoted literal with each single quote doubled,
                        // so A'1 becomes 'A''1'. A DBNull value makes the string cast throw, which
                        // rolls back every row updated so far.
                        this.db.ExecuteCommand(CommandType.Text, "update hwck set sb_flag=1 where " +
                            "hwck_ID='" + ((string)row["hwck_ID"] ?? "").Replace("'", "''") + "'");
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    // Unlike the save and delete methods, this rollback is not wrapped in a try,
                    // so an error while rolling back propagates instead of the original exception.
                    this.db.RollbackTransaction();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Mirror of SaveTssbFlag_sc that resets sb_flag to 0 for each listed hwck_ID, with the
        /// same quoting, transaction and cloud hand-off.
        /// </summary>
        public void DelTssbFlag_sc(DataTable table)
        {
            if (IsCloudDataMode() == true)
            {
                this.client.DelTssbFlag_sc(table);
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    foreach (DataRow row in table.Rows)
                    {
                        this.db.ExecuteCommand(CommandType.Text, "update hwck set sb_flag=0 where " +
                            "hwck_ID='" + ((string)row["hwck_ID"] ?? "").Replace("'", "''") + "'");
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    this.db.RollbackTransaction();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Lists qqsq_sc headers matching FilterSql, which is combined with the table name by
        /// BuilderFilter. Results come from the local db only, ordered by sb_ym and op_date, in a
        /// table named qqsq_sc.
        /// </summary>
        public DataTable GetAllQqsq_sc(string FilterSql)
        {
            // The join to bgd on cpcode and bsm yields one row per matching bgd line. Grouping by
            // every selected column collapses duplicates that differ in no selected column. A
            // header with no bgd line is dropped by the inner join.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select qqsq_sc.cpcode,qqsq_sc.bsm,bgd.hxd_no,bgd.lj_date,sb_ym,dzsq_flag," +
                "[note],qqsq_sc.sb_flag,qqsq_sc.op_date from qqsq_sc inner join bgd on qqsq_sc.cpcode=bgd.cpcode and qqsq_sc.bsm=bgd.bsm " +
                BuilderFilter("qqsq_sc", FilterSql) + " group by qqsq_sc.cpcode,qqsq_sc.bsm,bgd.hxd_no,bgd.lj_date,sb_ym,dzsq_flag," +
                "[note],qqsq_sc.sb_flag,qqsq_sc.op_date order by sb_ym,qqsq_sc.op_date", "qqsq_sc");
            return table;
        }

        /// <summary>
        /// Builds one QqsqTssb for bsm. Header fields come from the first joined row, and each
        /// joined row adds one TssbData to TssbList.
        /// </summary>
        public QqsqTssb GetQqsq_sc(string bsm)
        {
            QqsqTssb qqsq = new QqsqTssb();
            // The inner join returns nothing for a header without qqsq_sub_sc rows. In that case,
            // and when bsm is not found, the new QqsqTssb is returned with its fields unset.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select qqsq_sc.*,qqsq_sub_sc.ysb_ym,qqsq_sub_sc.ysb_no,qqsq_sub_sc.bgd_no," +
                "qqsq_sub_sc.hxd_no,qqsq_sub_sc.dlzm_no from qqsq_sc inner join qqsq_sub_sc on qqsq_sc.cpcode=qqsq_sub_sc.cpcode and qqsq_sc.bsm=qqsq_sub_sc.bsm " +
                BuilderFilter("qqsq_sc", "qqsq_sc.bsm='" + (bsm ?? "").Replace("'", "''") + "'"), "qqsq_sc");
            if (table.Rows.Count > 0)
            {
                // These casts, like those in the loop, throw if the column holds DBNull rather
                // than a string.
                qqsq.bsm = (string)table.Rows[0]["bsm"];
                qqsq.note = (string)table.Rows[0]["note"];
                qqsq.sb_ym = (string)table.Rows[0]["sb_ym"];
                qqsq.dzsq_flag = (string)table.Rows[0]["dzsq_flag"];
                TssbData od;
                foreach (DataRow row in table.Rows)
                {
                    od = new TssbData();
                    od.ysb_ym = (string)row["ysb_ym"];
                    od.ysb_no = (string)row["ysb_no"];
                    od.bgd_no = (string)row["bgd_no"];
                    od.hxd_no = (string)row["hxd_no"];
                    od.dlzm_no = (string)row["dlzm_no"];
                    qqsq.TssbList.Add(od);
                }
            }
            return qqsq;
        }

        /// <summary>
        /// Returns the detail rows for bsm with the header's sb_ym, dzsq_flag and note repeated on
        /// each row and the bgd lj_date added. Rows are ordered by bgd_no, hxd_no and dlzm_no.
        /// </summary>
        public DataTable GetQqsq_sc_cd(string bsm)
        {
            // The first join is parenthesised so it can feed the second join. bgd is matched on
            // cpcode, bsm and bgd_no, so a detail row whose bgd_no has no bgd entry is left out.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select bgd.bsm,bgd.lj_date,qqsq_sub_sc.ysb_ym,qqsq_sub_sc.ysb_no," +
                "qqsq_sub_sc.bgd_no,qqsq_sub_sc.hxd_no,qqsq_sub_sc.dlzm_no,qqsq_sc.sb_ym,qqsq_sc.dzsq_flag,qqsq_sc.note " +
                "from (qqsq_sc inner join qqsq_sub_sc on qqsq_sc.cpcode=qqsq_sub_sc.cpcode and qqsq_sc.bsm=qqsq_sub_sc.bsm) " +
                "inner join bgd on bgd.cpcode=qqsq_sub_sc.cpcode and bgd.bsm=qqsq_sub_sc.bsm and bgd.bgd_no=qqsq_sub_sc.bgd_no " +
                BuilderFilter("qqsq_sc", "qqsq_sc.bsm='" + (bsm ?? "").Replace("'", "''") + "'") + " order by qqsq_sub_sc.bgd_no,qqsq_sub_sc.hxd_no,qqsq_sub_sc.dlzm_no",
                "qqsq");
            return table;
        }

        /// <summary>
        /// Replaces the qqsq_sc record for value.bsm under Cpcode by deleting the header and its
        /// qqsq_sub_sc rows, then inserting them from value in one local transaction. Every
        /// TssbList entry becomes a detail row.
        /// </summary>
        public void SaveQqsq_sc(QqsqTssb value)
        {
            try
            {
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("qqsq_sc", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("qqsq_sub_sc", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }));

                // The header keeps only sb_ym, dzsq_flag and note. Any other qqsq_sc column is
                // lost on each save, because the old row is deleted first.
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("qqsq_sc", new string[] { "cpcode", "bsm", "sb_ym", "dzsq_flag", "note" }
                                                                             , new object[] { Cpcode, value.bsm, value.sb_ym, value.dzsq_flag, value.note }));
                for (int i = 0; i < value.TssbList.Count; i++)
                {
                    TssbData row = value.TssbList[i];
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("qqsq_sub_sc", new string[] { "cpcode", "bsm", "ysb_ym", "ysb_no",
                                                                            "bgd_no", "hxd_no", "dlzm_no"}, new object[] { Cpcode, value.bsm, row.ysb_ym, row.ysb_no, 
                                                                            row.bgd_no, row.hxd_no, row.dlzm_no}));
                }
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try
                {
                    this.db.RollbackTransaction();
                }
                catch { }
                throw ex;
            }
        }

        /// <summary>
        /// Updates only sb_ym and dzsq_flag of an existing qqsq_sc header, keyed on cpcode and bsm.
        /// </summary>
        public void SaveQqsq_sc(DataRow row)
        {
            try
            {
                this.db.BeginTransaction();
                // The row's cpcode is forced to Cpcode before the update text is built, so the key
                // cannot point at another cpcode value.
                row["cpcode"] = Cpcode;
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("qqsq_sc", row, new string[] { "cpcode", "bsm" }, new string[] { "sb_ym", "dzsq_flag" }, true));
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                this.db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the qqsq_sc header and its detail rows for bsm under Cpcode in one transaction.
        /// </summary>
        public void DelQqsq_sc(string bsm)
        {
            try
            {
                this.db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("qqsq_sc", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("qqsq_sub_sc", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try
                {
                    this.db.RollbackTransaction();
                }
                catch { }
                throw ex;
            }
        }

        /// <summary>
        /// Deletes every listed bsm under Cpcode in a single transaction, so an error on any one
        /// leaves all of them in place.
        /// </summary>
        public void DelQqsq_sc(string[] bsm)
        {
            try
            {
                this.db.BeginTransaction();
                for (int i = 0; i < bsm.Length; i++)
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("qqsq_sc", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm[i] }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("qqsq_sub_sc", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm[i] }));
                }
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try
                {
                    this.db.RollbackTransaction();
                }
                catch { }
                throw ex;
            }

        }

        /// <summary>
        /// Sets sb_flag=1 on each listed qqsq_sc header. Unlike the other methods here, the cpcode
        /// comes from each row rather than from Cpcode, so rows may target any cpcode value.
        /// </summary>
        public void SaveQqsqFlag_sc(DataTable table)
        {
            try
            {
                this.db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    // Both literals have single quotes doubled, and a DBNull in either column
                    // makes the cast throw and roll back the whole batch.
                    this.db.ExecuteCommand(CommandType.Text, "update qqsq_sc set sb_flag=1 where " +
                        "cpcode='" + ((string)row["cpcode"] ?? "").Replace("'", "''") + "' and bsm='" + ((string)row["bsm"] ?? "").Replace("'", "''") + "'");
                }
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                this.db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Mirror of SaveQqsqFlag_sc that resets sb_flag to 0, keyed the same way on the row's own
        /// cpcode and bsm.
        /// </summary>
        public void DelQqsqFlag_sc(DataTable table)
        {
            try
            {
                this.db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    this.db.ExecuteCommand(CommandType.Text, "update qqsq_sc set sb_flag=0 where " +
                        "cpcode='" + ((string)row["cpcode"] ?? "").Replace("'", "''") + "' and bsm='" + ((string)row["bsm"] ?? "").Replace("'", "''") + "'");
                }
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                this.db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Lists ckfp headers matching FilterSql, one row per ckfp and distinct ckfp_sub.hxd_no,
        /// with bicode.name as biname. Amounts are summed over the matching detail rows.
        /// </summary>
        public DataTable GetAllCkfp(string FilterSql)
        {
            // Each detail's domestic amount is rounded before summing. For example, yb_amt 123.456
            // at yb_hl 650 gives 123.456*650/100 = 802.464, which becomes 802.46. usd_amt divides
            // that rounded value by usd_hl and multiplies by 100, then rounds again: at usd_hl
            // 680, 802.46/680*100 = 118.0088, which becomes 118.01. A usd_hl of 0 yields 0 instead
            // of dividing.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select ckfp.ckfp_ID,ckfp.cpcode,ckfp.bsm,ckfp_sub.hxd_no,ckfp.lj_date,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year," +
                                                "ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,bicode.name as biname,yb_hl,sum(yb_amt) as yb_amt,sum(val(format(yb_amt*yb_hl/100,\"0.00\"))) as rmb_amt,usd_hl,"
                                                + "sum(iif(usd_hl=0,0,val(format(val(format(yb_amt*yb_hl/100,\"0.00\"))/usd_hl*100,\"0.00\")))) as usd_amt,[note],ckfp.sb_flag,ckfp.bgdxx_flag,ckfp.bd_date,ckfp.op_date "
                                                + "from ((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) " +
                                                BuilderFilter("ckfp", FilterSql) +
                                                " group by ckfp.ckfp_ID,ckfp.cpcode,ckfp.bsm,ckfp_sub.hxd_no,ckfp.lj_date,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,"
                                                + "ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,bicode.name,yb_hl,usd_hl,[note],ckfp.sb_flag,ckfp.bgdxx_flag,ckfp.bd_date,ckfp.op_date,ckfp.ID order by sb_ym,ckfp.op_date,ckfp.ID",
                                                "ckfp");
            return table;
        }

        /// <summary>
        /// Returns each distinct gfnsrmc found in ckfp rows matching FilterSql, sorted, in a table
        /// named ckfpclient.
        /// </summary>
        public DataTable GetAllCkfpClient(string FilterSql)
        {
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select ckfp.gfnsrmc from ckfp " +
                BuilderFilter("ckfp", FilterSql) + " group by ckfp.gfnsrmc order by ckfp.gfnsrmc",
                "ckfpclient");
            return table;
        }

    }
}
