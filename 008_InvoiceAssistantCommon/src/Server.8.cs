/*
 * Persists export invoice records (ckfp with its ckfp_sub and ckfp_sh child rows), their flags and
 * feedback data, and lists records still awaiting matching. Each write method checks
 * IsCloudDataMode and either sends SQL text or a call through client, or runs commands on the
 * local db inside a transaction. Saving or deleting an invoice also moves amounts in
 * cksh.sb_yb_amt, subtracting what its old ckfp_sh rows contributed and, on save, adding what the
 * new ones contribute. Feedback files are pulled from client to a folder, then read back per
 * table, uploaded and deleted.
 */
using System;
using System.IO;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;
namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b; null comes back as null, which then concatenates as an empty string.
        /// </summary>
        private static string QuoteSqlLiteral(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Replaces the stored invoice identified by value.ckfp_ID with the contents of value,
        /// deleting the old rows first and inserting fresh ones.
        /// </summary>
        public void SaveCkfp(CkfpTssb value)
        {
            // Cloud mode builds one multi-statement batch, joined by newlines, and sends it in a
            // single call.
            if (IsCloudDataMode())
            {
                // The order inside the batch matters: the first update joins on the old ckfp_sh
                // rows, so it must run before they are deleted, and the closing update joins on
                // the new ckfp_sh rows, so it must run after they are inserted. Example:
                // cksh.sb_yb_amt 500, old link 200, new link 300 gives 500-200=300, then
                // 300+300=600.
                string sql = "";
                sql += "update cksh set sb_yb_amt=sb_yb_amt-ckfp_sh.yb_amt from cksh inner join ckfp_sh on ";
                sql += "cksh.cpcode=ckfp_sh.cpcode and cksh.sb_no=ckfp_sh.sb_no and cksh.busicode=ckfp_sh.busicode ";
                sql += "where ckfp_sh.cpcode='" + QuoteSqlLiteral(Cpcode) + "' and ckfp_sh.ckfp_ID='" + QuoteSqlLiteral(value.ckfp_ID) + "'\n";
                // Deletes are keyed by both cpcode and ckfp_ID, so only this company's rows for
                // the invoice are removed.
                sql += sqlctb.CreateDeleteCommandText("ckfp", new string[] { "cpcode", "ckfp_ID" }, Cpcode, value.ckfp_ID) + "\n";
                sql += sqlctb.CreateDeleteCommandText("ckfp_sub", new string[] { "cpcode", "ckfp_ID" }, Cpcode, value.ckfp_ID) + "\n";
                sql += sqlctb.CreateDeleteCommandText("ckfp_sh", new string[] { "cpcode", "ckfp_ID" }, Cpcode, value.ckfp_ID) + "\n";

                // The header row always takes Cpcode from this object, not from value.
                sql += sqlctb.CreateInsertCommandText("ckfp",
                      new string[] { "ckfp_ID", "cpcode", "bsm", "sb_ym", "lj_date", "jxs_date", "ss_year", "hgdjc_no", "inv_no", "dzbq_flag",
                      "bicode", "yb_hl", "usd_hl","note","fpnote","salesMan","gfnsrmc","gfnsrsbh","gfdzdh","gfyhzh"},
                      value.ckfp_ID, Cpcode, value.bsm, value.sb_ym, value.lj_date, value.jxs_date, value.ss_year, value.hgdjc_no, value.inv_no, value.dzbq_flag,
                      value.bicode, value.yb_hl, value.usd_hl, value.note, value.fpnote, value.salesMan,value.gfnsrmc,value.gfnsrsbh, value.gfdzdh,value.gfyhzh) + "\n";

                // Each visited TssbList entry becomes one ckfp_sub row; the column ggxh..qnt
                // follow the entry's fields, and item.amt is stored under yb_amt and item.ywlxname
                // under ywlx.
                for (int i = 0; i < value.TssbList.Count - 1; i++)
                {
                    TssbData item = value.TssbList[i];
                    sql += sqlctb.CreateInsertCommandText("ckfp_sub",
                        new string[] { "cpcode", "ckfp_ID", "bgd_no", "hxd_no", "dlzm_no", "swcmcode", "hgcmname", "ggxh", "cmcode", "qnt", "yb_amt", 
                        "sb_flag","ywlxcode","ywlx"},
                        Cpcode, value.ckfp_ID, item.bgd_no, item.hxd_no, item.dlzm_no, item.swcmcode, item.hgcmname, item.ggxh, item.cmcode, item.qnt, item.amt, 
                        item.sb_flag,item.ywlxcode,item.ywlxname) + "\n";
                }

                // Each visited CkshList entry becomes one ckfp_sh row, which the closing update
                // then reads to add its yb_amt back into cksh.
                for (int i = 0; i < value.CkshList.Count - 1; i++)
                {
                    var item = value.CkshList[i];
                    sql += sqlctb.CreateInsertCommandText("ckfp_sh",
                               new string[] {"cpcode", "ckfp_ID","bgd_no", "sb_no", "busicode", "srpz_no", "sh_date", "bicode", "sh_yb_amt", "yb_amt", "yb_hl",
                       "fh_user","fjksfh_yy","stsh_yycd","stsh_yysm","stsh_jzclzl","stsh_jzclmc","stsh_rmb_amt","htsh_date","ht_no","note"},
                               Cpcode, value.ckfp_ID, item.bgd_no, item.sb_no, item.busicode, item.srpz_no, item.sh_date, item.bicode, item.sh_yb_amt, item.yb_amt, item.yb_hl,
                               item.fh_user,item.fjksfh_yy,item.stsh_yycd,item.stsh_yysm,item.stsh_jzclzl,item.stsh_jzclmc,item.stsh_rmb_amt,item.htsh_date,item.ht_no,item.note) + "\n";
                }

                sql += "update cksh set sb_yb_amt=sb_yb_amt+ckfp_sh.yb_amt from cksh inner join ckfp_sh on ";
                sql += "cksh.cpcode=ckfp_sh.cpcode and cksh.sb_no=ckfp_sh.sb_no and cksh.busicode=ckfp_sh.busicode ";
                sql += "where ckfp_sh.cpcode='" + QuoteSqlLiteral(Cpcode) + "' and ckfp_sh.ckfp_ID='" + QuoteSqlLiteral(value.ckfp_ID) + "'\n";

                // The whole batch passes through EncodeCBCstr with Three_DES_Crypt_Key before
                // client.ExecuteCommand runs it.
                client.ExecuteCommand(EncodeCBCstr(sql, Three_DES_Crypt_Key));
            }
            else
            {
                // The local branch touches only ckfp and ckfp_sub and deletes by ckfp_ID alone,
                // without cpcode; ckfp_sh and cksh are left as they are.
                try
                {
                    db.BeginTransaction();
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" }, value.ckfp_ID));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" }, value.ckfp_ID));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ckfp",
                                                                                 new string[] { "ckfp_ID", "cpcode", "bsm", "sb_ym", "lj_date", "jxs_date", "ss_year", "hgdjc_no", "inv_no", "dzbq_flag",
                                                                             "bicode", "yb_hl", "usd_hl","note","fpnote","salesMan","gfnsrmc","gfnsrsbh","gfdzdh","gfyhzh" },
                                                                                 value.ckfp_ID, Cpcode, value.bsm, value.sb_ym, value.lj_date, value.jxs_date, value.ss_year, value.hgdjc_no, value.inv_no, value.dzbq_flag,
                                                                                 value.bicode, value.yb_hl, value.usd_hl, value.note, value.fpnote, value.salesMan,value.gfnsrmc,value.gfnsrsbh,value.gfdzdh,value.gfyhzh));
                    for (int i = 0; i < value.TssbList.Count - 1; i++)
                    {
                        TssbData item = value.TssbList[i];
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ckfp_sub",
                                                                            new string[] { "ckfp_ID", "bgd_no", "hxd_no", "dlzm_no", "swcmcode", "hgcmname", "ggxh"
                                                                            , "cmcode", "qnt", "yb_amt", "sb_flag","ywlxcode","ywlx" },
                                                                            value.ckfp_ID, item.bgd_no, item.hxd_no, item.dlzm_no, item.swcmcode, item.hgcmname, item.ggxh
                                                                            , item.cmcode, item.qnt, item.amt, item.sb_flag, item.ywlxcode, item.ywlxname));
                    }
                    // Commit only after every insert succeeded, so a failure leaves neither the
                    // old rows deleted nor a partial new set.
                    db.CommitTransaction();
                }
                catch (Exception exc)
                {
                    // A failing rollback is swallowed so the exception from the save itself is the
                    // one rethrown.
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch
                    {
                    }
                    throw exc;
                }

            }
        }
        /// <summary>
        /// Updates an existing ckfp header from a DataRow, writing only sb_ym, jxs_date, ss_year,
        /// jhfpl, inv_no, yb_hl, usd_hl and note.
        /// </summary>
        public void SaveCkfp(DataRow row)
        {
            try
            {
                // Setting cpcode on the row first matters in cloud mode, where cpcode is one of
                // the key columns of the update; the caller's row is changed as a side effect.
                row["cpcode"] = Cpcode;
                if (IsCloudDataMode())
                {
                    client.ExecuteCommand(EncodeCBCstr(sqlctb.CreateUpdateCommandText("ckfp", row, new string[] { "cpcode", "ckfp_ID" }, 
                        new string[] { "sb_ym", "jxs_date", "ss_year", "jhfpl", "inv_no", "yb_hl", "usd_hl", "note" }, true), Three_DES_Crypt_Key));
                }
                else
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("ckfp", row, new string[] { "ckfp_ID" }, 
                        new string[] { "sb_ym", "jxs_date", "ss_year", "jhfpl", "inv_no", "yb_hl", "usd_hl", "note" }, true));
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Deletes one invoice and all its child rows; cloud mode hands the whole job to
        /// client.DelCkfp.
        /// </summary>
        public void DelCkfp(string ckfp_ID)
        {
            if (IsCloudDataMode())
            {
                client.DelCkfp(Cpcode, ckfp_ID);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    // The ckfp_sh rows are read before they are deleted below, because their
                    // yb_amt values are needed to undo the amounts in cksh.
                    DataTable table = db.ExecuteDataTable(CommandType.Text, "select * from ckfp_sh where ckfp_ID='" + QuoteSqlLiteral(ckfp_ID) + "'", "ckfp_sh");
                    foreach (DataRow row in table.Rows)
                    {
                        // Each linked amount is written as a literal with two decimals, e.g.
                        // 1234.5 becomes 1234.50; rows whose sb_yb_amt is already zero or below
                        // are not matched and stay unchanged.
                        db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(row["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + QuoteSqlLiteral(Cpcode) + "' and sb_no='" + QuoteSqlLiteral((string)row["sb_no"]) + "' and busicode='" + QuoteSqlLiteral((string)row["busicode"]) + "'");
                    }
                    // Deleting the three tables inside the same transaction means the cksh
                    // adjustments and the deletions commit or roll back together.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" }, ckfp_ID));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" }, ckfp_ID));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sh", new string[] { "ckfp_ID" }, ckfp_ID));
                    db.CommitTransaction();
                }
                catch (Exception exc)
                {
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch
                    {
                    }
                    throw exc;
                }
            }
        }
        /// <summary>
        /// Deletes several invoices; an empty array does nothing but open and commit an empty
        /// transaction locally.
        /// </summary>
        public void DelCkfp(string[] ckfp_ID)
        {
            if (IsCloudDataMode())
            {
                // In cloud mode each ID is a separate client call, so a failure part way through
                // leaves the earlier deletions done.
                for (int i = 0; i < ckfp_ID.Length; i++)
                {
                    client.DelCkfp(Cpcode, ckfp_ID[i]);
                }
            }
            else
            {
                try
                {
                    // Locally all IDs share one transaction, so any failure rolls back every
                    // invoice in the array, not just the current one.
                    db.BeginTransaction();
                    for (int i = 0; i < ckfp_ID.Length; i++)
                    {
                        DataTable table = db.ExecuteDataTable(CommandType.Text, "select * from ckfp_sh where ckfp_ID='" + QuoteSqlLiteral(ckfp_ID[i]) + "'", "ckfp_sh");
                        foreach (DataRow row in table.Rows)
                        {
                            db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(row["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + QuoteSqlLiteral(Cpcode) + "' and sb_no='" + QuoteSqlLiteral((string)row["sb_no"]) + "' and busicode='" + QuoteSqlLiteral((string)row["busicode"]) + "'");
                        }
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" }, ckfp_ID[i]));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" }, ckfp_ID[i]));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sh", new string[] { "ckfp_ID" }, ckfp_ID[i]));
                    }
                    db.CommitTransaction();
                }
                catch (Exception exc)
                {
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch
                    {
                    }
                    throw exc;
                }
            }
        }
        /// <summary>
        /// Marks each invoice named in the table's ckfp_ID column with sb_flag=1; only that column
        /// of each row is read.
        /// </summary>
        public void SaveCkfpFlag(DataTable table)
        {
            if (IsCloudDataMode())
            {
                client.SaveCkfpFlag(table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow row in table.Rows)
                    {
                        // A DBNull ckfp_ID fails the string cast, which sends control to the catch
                        // and rolls back all rows updated so far.
                        db.ExecuteCommand(CommandType.Text, "update ckfp set sb_flag=1 where ckfp_ID='" + QuoteSqlLiteral((string)row["ckfp_ID"]) + "'");
                    }
                    db.CommitTransaction();
                }
                catch (Exception exc)
                {
                    // Here the rollback is not wrapped, so if it throws, that exception propagates
                    // instead of the original one.
                    db.RollbackTransaction();
                    throw exc;
                }
            }
        }
        /// <summary>
        /// Mirror of SaveCkfpFlag that sets sb_flag back to 0 for each listed invoice.
        /// </summary>
        public void DelCkfpFlag(DataTable table)
        {
            if (IsCloudDataMode())
            {
                client.DelCkfpFlag(table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow row in table.Rows)
                    {
                        db.ExecuteCommand(CommandType.Text, "update ckfp set sb_flag=0 where ckfp_ID='" + QuoteSqlLiteral((string)row["ckfp_ID"]) + "'");
                    }
                    db.CommitTransaction();
                }
                catch (Exception exc)
                {
                    db.RollbackTransaction();
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Downloads this company's feedback file, named Cpcode followed by FK.XML, from the fkxx
        /// folder on client into path, overwriting any local file of that name.
        /// </summary>
        public void DownloadFkxxFile(string path)
        {
            try
            {
                // A trailing backslash is added so path + fileName forms a valid file path.
                if (!path.EndsWith(@"\")) path += @"\";
                string folder = "";
                string fileName = Cpcode + "FK.XML";

                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                folder = @"fkxx\";
                FileStream outStream = null; 
                Stream inStream = client.DownloadFile(folder + fileName);
                // A stream that cannot be read raises an exception early, which the catch below
                // turns into the generic message.
                if (inStream.CanRead == false) throw new Exception("数据流读取失败！");
                using (outStream = new FileStream(path + fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // Copies in 4096-byte chunks until Read returns 0, writing only the l bytes
                    // actually read each time.
                    byte[] buffer = new byte[4096];
                    int l = 0;
                    while ((l = inStream.Read(buffer, 0, 4096)) > 0)
                    {
                        outStream.Write(buffer, 0, l);
                    }
                    outStream.Close();
                    inStream.Close();
                }
            }
            catch
            {
                // Every failure, including directory creation and stream errors, is replaced by
                // this one message, so the original exception is not kept.
                throw new Exception("反馈文件下载失败，请确保文件是否存在！");
            }
        }

        /// <summary>
        /// Removes the feedback data held for this company through client.
        /// </summary>
        public void DelFkxxFile()
        {
            client.DelFkxxFile(Cpcode);
        }

        /// <summary>
        /// Uploads one feedback table under a type key such as tshzb or bgd, always for the current
        /// Cpcode.
        /// </summary>
        public void SaveFkxx(string type, DataTable table)
        {
            client.SaveFkxx(Cpcode, type, table);
        }

        /// <summary>
        /// Imports each known feedback XML file found in path, in a fixed order; absent files are
        /// skipped.
        /// </summary>
        public void SaveFkxx(string path)
        {
            if (!path.EndsWith(@"\")) path += @"\";
            DataSet ds;
            DataTable table;
            if (File.Exists(path + "CKTS_tshzbxx_0001.xml"))
            {
                ds = new DataSet();
                // Each file is read into a fresh DataSet and the named table copied out, so the
                // uploaded table belongs to no DataSet; if that table name is missing, Copy is
                // called on null and throws.
                ds.ReadXml(path + "CKTS_tshzbxx_0001.xml");
                table = ds.Tables["cktsFkTshzbGridlb"].Copy();
                SaveFkxx("tshzb", table);
                // The file is deleted only after its upload returned, so a failed upload stops the
                // method and leaves this and later files in place for another run.
                File.Delete(path + "CKTS_tshzbxx_0001.xml");
            }
            if (File.Exists(path + "CKTS_tsmxbxx_0001.xml"))
            {
                ds = new DataSet();
                ds.ReadXml(path + "CKTS_tsmxbxx_0001.xml");
                table = ds.Tables["cktsFkTsmxbGridlb"].Copy();
                SaveFkxx("tsmxb", table);
                File.Delete(path + "CKTS_tsmxbxx_0001.xml");
            }
            if (File.Exists(path + "CKTS_bgdxx_0001.xml"))
            {
                ds = new DataSet();
                ds.ReadXml(path + "CKTS_bgdxx_0001.xml");
                DataTable bgd = ds.Tables["cktsFkBgdGridlb"].Copy();
                SaveFkxx("bgd", bgd);
                File.Delete(path + "CKTS_bgdxx_0001.xml");
            }
            if (File.Exists(path + "CKTS_bgdtzxx_0001.xml"))
            {
                ds = new DataSet();
                ds.ReadXml(path + "CKTS_bgdtzxx_0001.xml");
                DataTable bgd = ds.Tables["cktsFkBgdTzGridlb"].Copy();
                SaveFkxx("bgdtz", bgd);
                File.Delete(path + "CKTS_bgdtzxx_0001.xml");
            }
            if (File.Exists(path + "CKTS_dlzmxx_0001.xml"))
            {
                ds = new DataSet();
                ds.ReadXml(path + "CKTS_dlzmxx_0001.xml");
                DataTable dlzm = ds.Tables["cktsFkDlzmGridlb"].Copy();
                SaveFkxx("dlzm", dlzm);
                File.Delete(path + "CKTS_dlzmxx_0001.xml");
            }
            if (File.Exists(path + "CKTS_zyfpxx_0001.xml"))
            {
                ds = new DataSet();
                ds.ReadXml(path + "CKTS_zyfpxx_0001.xml");
                DataTable zyfpxx = ds.Tables["cktsFkZyfpGridlb"].Copy();
                SaveFkxx("zyfp", zyfpxx);
                File.Delete(path + "CKTS_zyfpxx_0001.xml");
            }
            // This file alone holds two tables, uploaded as dzdz_fpxx and dzdz_hwxx before the
            // file is deleted.
            if (File.Exists(path + "CKTS_dzdzxx_0001.xml"))
            {
                ds = new DataSet();
                ds.ReadXml(path + "CKTS_dzdzxx_0001.xml");
                DataTable fpxx = ds.Tables["cktsFkFpxxGridlb"].Copy();
                SaveFkxx("dzdz_fpxx", fpxx);
                DataTable hwxx = ds.Tables["cktsFkHwxxGridlb"].Copy();
                SaveFkxx("dzdz_hwxx", hwxx);
                File.Delete(path + "CKTS_dzdzxx_0001.xml");
            }

        }

        /// <summary>
        /// Gathers local records still waiting to be matched, as three tables from GetAllTssb_sc,
        /// GetAllTssb and GetAllCkfp; cloud mode returns null instead of an empty set.
        /// </summary>
        public DataSet GetAllBdDzxx()
        {
            if (IsCloudDataMode()) return null;
            DataSet ds = new DataSet();
            // The filters use #date# literals with iif and isnull, treating a null flag as 0, and
            // keep only unreported rows from a fixed cutoff date on whose bd_date is null or
            // before today, so a row matched today is skipped until tomorrow.
            ds.Tables.Add(GetAllTssb_sc("hwck.sb_flag=0 and hwck.lj_date>=#2014-01-01# and iif(isnull(hwck.bgdxx_flag),0,hwck.bgdxx_flag)=0 and (hwck.bd_date is null or hwck.bd_date<#" + DateTime.Now.ToString("yyyy-MM-dd") + "#)"));
            // For tssb a row qualifies when any one of bgdxx_flag, rzxx_flag or jhxx_flag is still
            // 0.
            ds.Tables.Add(GetAllTssb("tssb.sb_flag=0 and bgd.lj_date>=#2014-01-01# and (iif(isnull(tssb.bgdxx_flag),0,tssb.bgdxx_flag)=0 or iif(isnull(tssb.rzxx_flag),0,tssb.rzxx_flag)=0 or iif(isnull(tssb.jhxx_flag),0,tssb.jhxx_flag)=0) and (tssb.bd_date is null or tssb.bd_date<#" + DateTime.Now.ToString("yyyy-MM-dd") + "#)"));
            ds.Tables.Add(GetAllCkfp("ckfp.sb_flag=0 and ckfp.lj_date>=#2014-01-01# and iif(isnull(ckfp.bgdxx_flag),0,ckfp.bgdxx_flag)=0 and (ckfp.bd_date is null or ckfp.bd_date<#" + DateTime.Now.ToString("yyyy-MM-dd") + "#)"));
            return ds;
        }

        /// <summary>
        /// Asks client to match one document of the given type and number for this company and
        /// returns its integer result unchanged.
        /// </summary>
        public int BdDzxx(string dzxx_type, string dzxx_no)
        {
            return client.BdDzxx(Cpcode, dzxx_type, dzxx_no);
        }

        /// <summary>
        /// Writes the three match flags and bd_date of a tssb row, keyed by cpcode and bsm; these
        /// are the columns the GetAllBdDzxx filter reads, and this method always uses the local db.
        /// </summary>
        public void SaveTssbDzxx(DataRow row)
        {
            try
            {
                // cpcode is set before building the update because it is part of the key.
                row["cpcode"] = Cpcode;
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("tssb", row, new string[] { "cpcode", "bsm" }, new string[] { "bgdxx_flag", "rzxx_flag", "jhxx_flag", "bd_date" }, true));
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

    }
}
