/*
 * Deploys plugin files into an external program's folder (recognised by its JSdotnet.db file) and
 * drops encrypted request files there. It also builds query and command text for the local code
 * tables, which it hands to db or, when IsCloudDataMode() is true, forwards to client. Each
 * Write*XML method first calls SendTssbPlugin, then writes one file into a temp folder under the
 * startup path. It encrypts that file with EncodeCBCFile and SqlKey and copies it into the
 * target's BELSADEX folder under a name stamped to the second. The temp folder is deleted and
 * recreated on every write, so it only ever holds the latest file. The Save methods run their
 * row-by-row commands inside one transaction, roll back on any exception and rethrow it.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Diagnostics;
using System.Windows.Forms;

using System.Security.Cryptography;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.Security;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        #region
        /// <summary>
        /// Triple-DES encrypts data in CBC mode with PKCS7 padding and returns the ciphertext, or
        /// null if anything throws. Because of the padding, the output length is always the next
        /// multiple of 8 above data.Length: 5 bytes give 8, and 8 bytes give 16.
        /// </summary>
        public static byte[] Des3EncodeCBC(byte[] key, byte[] iv, byte[] data)
        {
            try
            {
                MemoryStream mStream = new MemoryStream();
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider()
                {
                    Mode = CipherMode.CBC,
                    Padding = PaddingMode.PKCS7
                };
                CryptoStream cStream = new CryptoStream(mStream, tdes.CreateEncryptor(key, iv), CryptoStreamMode.Write);
                cStream.Write(data, 0, data.Length);
                // FlushFinalBlock writes the padded last block into mStream, so it must run before
                // ToArray or the final block would be missing from ret.
                cStream.FlushFinalBlock();

                byte[] ret = mStream.ToArray();
                cStream.Close();
                mStream.Close();

                return ret;
            }
            catch (Exception)
            {
                // Every failure, such as a key that is not 16 or 24 bytes or an IV that is not 8
                // bytes, ends here, so callers must check the result for null rather than catch.
                return null;
            }
        }

        /// <summary>
        /// Makes sure the target folder has the current plugin by copying JalteRel.Data.dll,
        /// Plugins.XML and the plugin DLL from the startup folder. It returns without copying when
        /// the installed DLL's FileVersion already equals PluginVersion. The target must contain
        /// JSdotnet.db, otherwise it throws.
        /// </summary>
        public static void SendTssbPlugin(string path)
        {
            // All later paths are built by plain concatenation, so the folder must end in a
            // backslash. "C:\x" becomes "C:\x\", and "C:\x\JSdotnet.db" is then checked.
            if (!path.EndsWith(@"\")) path += @"\";
            if (!File.Exists(path + "JSdotnet.db")) throw new Exception("申报系统数据库文件不存在！");

            if (!Directory.Exists(path + "Plugins")) Directory.CreateDirectory(path + "Plugins");

            // The version check runs only when the DLL exists. A missing DLL, or any FileVersion
            // that differs (older or newer), falls through to a full copy.
            if (File.Exists(path + @"plugins\TSSB.BELSADEX.dll"))
            {
                FileVersionInfo pluginVer = FileVersionInfo.GetVersionInfo(path + @"plugins\TSSB.BELSADEX.dll");
                if (pluginVer.FileVersion == PluginVersion)
                    return;
            }

            string appsPath = Application.StartupPath;
            if (!appsPath.EndsWith(@"\")) appsPath += @"\";
            // Both source files must exist before anything is copied, so a half-present source
            // never starts a partial copy.
            if (!File.Exists(appsPath + @"Plugins\Plugins.XML") || !File.Exists(appsPath + @"Plugins\TSSB.BELSADEX.dll")) 
                throw new Exception("系统组件文件不存在！");
            try
            {
                // Each copy overwrites its target. A failure on any one of the three leaves the
                // earlier copies in place.
                File.Copy(appsPath + "JalteRel.Data.dll", path + "JalteRel.Data.dll", true);
                File.Copy(appsPath + @"Plugins\Plugins.XML", path + "Plugins.XML", true);
                File.Copy(appsPath + @"Plugins\TSSB.BELSADEX.dll", path + @"Plugins\TSSB.BELSADEX.dll", true);
            }
            catch
            {
                // Any copy error, typically a file locked by the running target program, is
                // replaced by a plain Exception carrying only this message.
                throw new Exception("系统组件启动失败，请确认“出口退税申报系统”是否处于关闭状态！");
            }
        }

        /// <summary>
        /// Writes data to xmlFileName as the XmlSerializer form of a DataTable. DataTable
        /// serialization fails when TableName is empty, which is why WriteTssbDataXML fills it in
        /// first.
        /// </summary>
        public static void SerializeDataTable(DataTable data, string xmlFileName)
        {
            XmlWriter xmlWriter = null;
            try
            {
                xmlWriter = XmlWriter.Create(xmlFileName);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataTable));
                xmlSerializer.Serialize(xmlWriter, data);
            }
            finally
            {
                // The writer is closed even when Serialize throws, so the file handle is released.
                // Whatever was written before the error stays on disk.
                if (xmlWriter != null)
                    xmlWriter.Close();
            }
        }

        /// <summary>
        /// Reads a file written by SerializeDataTable back into a DataTable, closing the stream on
        /// both success and failure.
        /// </summary>
        public static DataTable DeserializeDataTable(string xmlFileName)
        {
            FileStream xmlStream = null;
            try
            {
                xmlStream = File.OpenRead(xmlFileName);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataTable));
                // The as cast yields null instead of throwing if the deserialized object is not a
                // DataTable.
                DataTable ret = xmlSerializer.Deserialize(xmlStream) as DataTable;
                return ret;
            }
            finally
            {
                if (xmlStream != null)
                    xmlStream.Close();
            }
        }

        /// <summary>
        /// Sends one DataTable to the target as an encrypted XML file named tableName, then "$",
        /// then the current time as 14 digits (yyyyMMddHHmmss), then ".XML".
        /// </summary>
        public static void WriteTssbDataXML(string path, string tableName, DataTable data)
        {
            // The plugin is deployed before anything else, even when data is null and no file will
            // be written.
            SendTssbPlugin(path);

            if (!path.EndsWith(@"\")) path += @"\";
            if (!File.Exists(path + "JSdotnet.db")) throw new Exception("申报系统数据库文件不存在！");

            string destFileName = tableName + "$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            string tmpDir = Application.StartupPath;
            if (!tmpDir.EndsWith(@"\")) tmpDir += @"\";
            tmpDir += @"temp\";

            // The temp folder is emptied by deleting it with its contents and recreating it. Any
            // file left by an earlier call, or one still in use by another writer, is removed
            // here.
            if (Directory.Exists(tmpDir))
                Directory.Delete(tmpDir, true);
            if (!Directory.Exists(tmpDir))
                Directory.CreateDirectory(tmpDir);

            // A null data still runs the plugin check and the temp-folder reset, but writes and
            // copies nothing.
            if (data != null)
            {
                // An empty TableName is replaced with tableName, because SerializeDataTable cannot
                // serialize an unnamed table.
                if (data.TableName == "") data.TableName = tableName;
                SerializeDataTable(data, tmpDir + destFileName);
                // The temp copy is encrypted before it leaves the temp folder, so only the
                // encrypted form reaches BELSADEX.
                EncodeCBCFile(tmpDir + destFileName, SqlKey);

                if (!Directory.Exists(path + "BELSADEX"))
                    Directory.CreateDirectory(path + "BELSADEX");
                // This copy does not overwrite, so it throws if a file with the same
                // second-stamped name already exists in BELSADEX.
                File.Copy(tmpDir + destFileName, path + "BELSADEX\\" + destFileName);
            }
        }

        /// <summary>
        /// Sends raw SQL text to the target as an encrypted file named "db$" plus a 14-digit
        /// timestamp plus ".XML".
        /// </summary>
        public static void WriteTssbSqlXML(string path, string sql)
        {
            SendTssbPlugin(path);

            if (!path.EndsWith(@"\")) path += @"\";
            if (!File.Exists(path + "JSdotnet.db")) throw new Exception("申报系统数据库文件不存在！");

            string destFileName = "db$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            // Names resolve only to the second. If a file with that name is already in BELSADEX,
            // the loop sleeps one second and rebuilds the name until the stamp is unused, so the
            // later File.Copy finds no clash.
            while (File.Exists(path + "BELSADEX\\" + destFileName))
            {
                System.Threading.Thread.Sleep(1000);
                destFileName = "db$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            }
            string tmpDir = Application.StartupPath;
            if (!tmpDir.EndsWith(@"\")) tmpDir += @"\";
            tmpDir += @"temp\";

            if (Directory.Exists(tmpDir))
                Directory.Delete(tmpDir, true);
            if (!Directory.Exists(tmpDir))
                Directory.CreateDirectory(tmpDir);

            // An empty sql writes nothing, but the plugin is still deployed and the temp folder
            // still reset.
            if (sql != "")
            {
                StreamWriter sw = File.CreateText(tmpDir + destFileName);
                sw.Write(sql);
                sw.Close();
                EncodeCBCFile(tmpDir + destFileName, SqlKey);

                if (!Directory.Exists(path + "BELSADEX"))
                    Directory.CreateDirectory(path + "BELSADEX");
                File.Copy(tmpDir + destFileName, path + "BELSADEX\\" + destFileName);
            }
        }

        /// <summary>
        /// Convenience overload that wraps its three values into one-element arrays so they form a
        /// single Sql entry.
        /// </summary>
        public static void WriteTssbExportXML(string path, string dataTableName, string exportFileName, string sql)
        {
            WriteTssbExportXML(path, new string[] { dataTableName }, new string[] { exportFileName }, new string[] { sql });
        }
        
        /// <summary>
        /// Writes an encrypted "export$" file whose root is SqlList. Each entry i becomes &lt;Sql
        /// DataTableName=".." ExportFileName=".."&gt;sql[i]&lt;/Sql&gt;. The three arrays are
        /// parallel and indexed together.
        /// </summary>
        public static void WriteTssbExportXML(string path, string[] dataTableName, string[] exportFileName, string[] sql)
        {
            SendTssbPlugin(path);

            if (!path.EndsWith(@"\")) path += @"\";
            if (!File.Exists(path + "JSdotnet.db")) throw new Exception("申报系统数据库文件不存在！");

            string destFileName = "export$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            while (File.Exists(path + "BELSADEX\\" + destFileName))
            {
                System.Threading.Thread.Sleep(1000);
                destFileName = "export$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            }
            string tmpDir = Application.StartupPath;
            if (!tmpDir.EndsWith(@"\")) tmpDir += @"\";
            tmpDir += @"temp\";

            if (Directory.Exists(tmpDir))
                Directory.Delete(tmpDir, true);
            if (!Directory.Exists(tmpDir))
                Directory.CreateDirectory(tmpDir);

            XmlTextWriter xtr = new XmlTextWriter(tmpDir + destFileName, Encoding.UTF8);
            xtr.Formatting = System.Xml.Formatting.Indented;
            xtr.WriteStartDocument();
            xtr.WriteStartElement("SqlList");
            // The loop runs sql.Length times, so dataTableName and exportFileName need at least
            // that many entries or indexing throws. An empty sql array still produces a file with
            // an empty SqlList.
            for (int i = 0; i < sql.Length; i++)
            {
                xtr.WriteStartElement("Sql");
                xtr.WriteAttributeString("DataTableName", dataTableName[i]);
                xtr.WriteAttributeString("ExportFileName", exportFileName[i]);
                xtr.WriteString(sql[i]);
                xtr.WriteEndElement();
            }
            xtr.WriteEndElement();
            xtr.WriteEndDocument();
            xtr.Close();

            // The XmlTextWriter must be closed before this call so the whole document is flushed
            // to disk before it is encrypted.
            EncodeCBCFile(tmpDir + destFileName, SqlKey);

            if (!Directory.Exists(path + "BELSADEX"))
                Directory.CreateDirectory(path + "BELSADEX");
            File.Copy(tmpDir + destFileName, path + "BELSADEX\\" + destFileName);
        }
        #endregion

        #region Server类
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
        /// becomes O''Neil. A null becomes an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Gets the configuration row for Cpcode from client and replaces the two password columns
        /// with their decrypted text. Key and IV are decoded from the Base64 strings strKey and
        /// strIV.
        /// </summary>
        public DataRow GetCloudConfiguration()
        {
            byte[] _iv = Convert.FromBase64String(strIV);
            byte[] _key = Convert.FromBase64String(strKey);
            CryptographyString cs = new CryptographyString(_key, _iv);

            // Rows[0] is read without a count check, so an empty result throws here.
            DataRow row = client.GetConfiguration(this.Cpcode).Rows[0];
            // Each column is decrypted in its own try. If one fails (a DBNull, or text that does
            // not decrypt), that column keeps its stored value and the other is still attempted.
            try
            {
                row["CAPassword"] = cs.DecryptString((string)row["CAPassword"]);
            }
            catch
            { }

            try
            {
                row["ChinaPortCAPassword"] = cs.DecryptString((string)row["ChinaPortCAPassword"]);
            }
            catch
            { }

            return row;
        }

        /// <summary>
        /// Reverse of GetCloudConfiguration: both passwords are encrypted in place and the row's
        /// whole table is sent to client.SaveConfiguration.
        /// </summary>
        public void SaveCloudConfiguration(DataRow row)
        {
            byte[] _iv = Convert.FromBase64String(strIV);
            byte[] _key = Convert.FromBase64String(strKey);
            CryptographyString cs = new CryptographyString(_key, _iv);
            // The caller's row is changed, so after this call it holds ciphertext, not plaintext.
            // There is no try here, so a DBNull in either column throws before anything is saved.
            row["CAPassword"] = cs.EncryptString((string)row["CAPassword"]);
            row["ChinaPortCAPassword"] = cs.EncryptString((string)row["ChinaPortCAPassword"]);

            client.SaveConfiguration(this.Cpcode, row.Table);
        }

        public void UploadDBData(string tableName, DataTable table)
        {
            client.UploadDBData(tableName, table);
        }

        /// <summary>
        /// Unlike UploadDBData, the download is scoped by Cpcode.
        /// </summary>
        public DataTable DownloadDBData(string tableName, string filterSql)
        {
            return client.DownloadDBData(this.Cpcode, tableName, filterSql);
        }

        /// <summary>
        /// Returns ywlx rows. FilterSql is appended verbatim after " where ", and an empty string
        /// returns every row.
        /// </summary>
        public DataTable GetAllYwlx(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select ywlx.* from ywlx " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "ywlx");

            return dt;
        }
        public string GetYwlxName(string ywlxcode)
        {
            // The code is upper-cased and quote-escaped before matching. Only the first matching
            // row's name is used, and "" comes back when nothing matches.
            DataTable dt = GetAllYwlx("ywlx.code='" + EscapeSqlValue(ywlxcode.ToUpper()) + "'");
            if (dt.Rows.Count > 0)
                return ((string)dt.Rows[0]["name"]);
            else
                return "";
        }

        /// <summary>
        /// Same as the two-argument form with sb_ym "", so only bicode_sub rows stored with an
        /// empty sb_ym can supply hl.
        /// </summary>
        public DataTable GetAllBi(string FilterSql)
        {
            return GetAllBi(FilterSql, "");
        }

        /// <summary>
        /// Returns every bicode row with an hl column joined from bicode_sub for this Cpcode and
        /// sb_ym. A code with no matching bicode_sub row gets hl 0.
        /// </summary>
        public DataTable GetAllBi(string FilterSql, string sb_ym)
        {
            // In cloud mode the whole lookup, filter included, is delegated to client.
            if (IsCloudDataMode()) return client.GetAllBi(this.Cpcode, FilterSql, sb_ym);

            // Both branches of each iif(isnull(bicode.code), ...) give the same literal, so the
            // join condition means bicode_sub.sb_ym = sb_ym and bicode_sub.cpcode = Cpcode.
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select bicode.*,iif(isnull(bicode_sub.hl),0,bicode_sub.hl) as hl from bicode left join bicode_sub on " +
                "bicode.code=bicode_sub.code and iif(isnull(bicode.code),'" + EscapeSqlValue(sb_ym) + "','" + EscapeSqlValue(sb_ym) + "')=bicode_sub.sb_ym and iif(isnull(bicode.code),'" + EscapeSqlValue(this.Cpcode) + "','" + EscapeSqlValue(this.Cpcode) + "')=bicode_sub.cpcode " +
                (FilterSql.Length > 0 ? " where " + FilterSql : ""), "bi");

            return dt;
        }

        /// <summary>
        /// Saves hl values for one sb_ym under Cpcode. Each row deletes its old bicode_sub entry,
        /// updates enname in bicode, and inserts a new entry only when hl is non-null and non-zero.
        /// Everything runs in one transaction.
        /// </summary>
        public void SaveBi(DataTable table, string sb_ym)
        {
            if (IsCloudDataMode())
            {
                client.SaveBi(this.Cpcode, table, sb_ym);
                return;
            }

            try
            {
                db.BeginTransaction();

                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text,
                        ctb.CreateDeleteCommandText("bicode_sub", new string[] { "cpcode", "sb_ym", "code" }, new object[] { this.Cpcode, sb_ym, row["code"] }));

                    // enname is written to bicode keyed on code, whether or not the row has an hl.
                    db.ExecuteCommand(CommandType.Text,
                        ctb.CreateUpdateCommandText("bicode", row, new string[] { "code" }, new string[] { "enname" }, true));

                    // When hl is DBNull or 0, the old rate is deleted and nothing replaces it, so
                    // GetAllBi reports 0 for that code afterwards.
                    if (row["hl"] != DBNull.Value && Convert.ToDouble(row["hl"]) != 0.00)
                    {
                        // For the listed names, an hl below 10 aborts the whole save. An hl of 7.1
                        // throws and rolls back every row, while 710 passes. Names not listed are
                        // not range-checked.
                        switch ((string)row["name"])
                        {
                            case "美元":
                            case "欧元":
                            case "英镑":
                            case "人民币":
                            case "新加坡元":
                            case "加拿大元":
                            case "澳大利亚元":
                            case "新西兰元":
                                if (Convert.ToDouble(row["hl"]) < 10)
                                    throw new Exception("币别：" + (string)row["name"] + "，汇率设置不符合规范！");
                                break;
                        }

                        db.ExecuteCommand(CommandType.Text,
                            ctb.CreateInsertCommandText("bicode_sub", new string[] { "cpcode", "sb_ym", "code", "hl" }, new object[] { this.Cpcode, sb_ym, row["code"], row["hl"] }));
                    }
                }

                db.CommitTransaction();
            }
            catch (Exception er)
            {
                try
                {
                    // A failed rollback is ignored so that the original exception, not the
                    // rollback error, reaches the caller.
                    db.RollbackTransaction();
                }
                catch { }

                throw er;
            }
        }

        /// <summary>
        /// Writes the same hl values for one sb_ym to every company in qyxx inside one transaction.
        /// There is no name-based range check here.
        /// </summary>
        public void UpdateAllCpcodeBi(DataTable qyxx, DataTable table, string sb_ym)
        {
            if (IsCloudDataMode())
            {
                client.UpdateAllCpcodeBi(qyxx, table, sb_ym);
                return;
            }

            try
            {
                db.BeginTransaction();

                foreach (DataRow row in table.Rows)
                {
                    // The delete matches only sb_ym and code, so it removes that code's entries
                    // for every cpcode, including companies not listed in qyxx.
                    db.ExecuteCommand(CommandType.Text,
                        ctb.CreateDeleteCommandText("bicode_sub", new string[] { "sb_ym", "code" }, new object[] { sb_ym, row["code"] }));

                    if (row["hl"] != DBNull.Value && Convert.ToDouble(row["hl"]) != 0.00)
                    {
                        // One insert is made per qyxx row. With 3 companies and 2 non-zero codes,
                        // that is 6 inserts. A zero or DBNull hl leaves the code with no entry for
                        // any company.
                        foreach (DataRow dr in qyxx.Rows)
                        {
                            db.ExecuteCommand(CommandType.Text,
                                "insert into bicode_sub(cpcode,sb_ym,code,hl) values('" + EscapeSqlValue((string)dr["cpcode"]) + "','" + EscapeSqlValue(sb_ym) + "','" + EscapeSqlValue((string)row["code"]) + "'," + Convert.ToDouble(row["hl"]).ToString() + ")");
                        }
                    }
                }
                db.CommitTransaction();
            }
            catch (Exception er)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }

                throw er;
            }
        }

        /// <summary>
        /// Returns the hl for bicode, using the local value from GetAllBi with empty sb_ym when it
        /// is non-zero and otherwise asking client.
        /// </summary>
        public Double Gethl(string bicode)
        {
            if (IsCloudDataMode()) return client.Gethl(this.Cpcode, bicode, "");

            DataTable dt = GetAllBi("bicode.code='" + EscapeSqlValue(bicode) + "'");
            if (dt.Rows.Count > 0 && Convert.ToDouble(dt.Rows[0]["hl"]) != 0.00)
                return Convert.ToDouble(dt.Rows[0]["hl"]);
            else
                return client.Gethl(this.Cpcode, bicode, "");
        }

        /// <summary>
        /// Same as the one-argument Gethl, but the local lookup and the client fallback both use
        /// sb_ym.
        /// </summary>
        public Double Gethl(string bicode, string sb_ym)
        {
            if (IsCloudDataMode()) return client.Gethl(this.Cpcode, bicode, sb_ym);

            DataTable dt = GetAllBi("bicode.code='" + EscapeSqlValue(bicode) + "'", sb_ym);
            if (dt.Rows.Count > 0 && Convert.ToDouble(dt.Rows[0]["hl"]) != 0.00)
                return Convert.ToDouble(dt.Rows[0]["hl"]);
            else
                return client.Gethl(this.Cpcode, bicode, sb_ym);
        }

        /// <summary>
        /// Returns gbcode rows. FilterSql is appended verbatim after " where ", and an empty string
        /// returns all rows.
        /// </summary>
        public DataTable GetAllGb(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select * from gbcode " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "bi");

            return dt;
        }

        /// <summary>
        /// Writes only enname back to gbcode, keyed on code. All rows commit together or none do.
        /// </summary>
        public void SaveGb(DataTable table)
        {
            try
            {
                db.BeginTransaction();

                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text,
                        ctb.CreateUpdateCommandText("gbcode", row, new string[] { "code" }, new string[] { "enname" }, true));
                }
                db.CommitTransaction();
            }
            catch (Exception er)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }

                throw er;
            }
        }

        /// <summary>
        /// Returns dwcode rows, using the same FilterSql rule as GetAllGb.
        /// </summary>
        public DataTable GetAllDw(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select * from dwcode " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "bi");

            return dt;
        }

        /// <summary>
        /// Writes only enname back to dwcode, keyed on code, inside one transaction.
        /// </summary>
        public void SaveDw(DataTable table)
        {
            try
            {
                db.BeginTransaction();

                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text,
                        ctb.CreateUpdateCommandText("dwcode", row, new string[] { "code" }, new string[] { "enname" }, true));
                }
                db.CommitTransaction();
            }
            catch (Exception er)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }

                throw er;
            }
        }

        /// <summary>
        /// Returns kacode rows, using the same FilterSql rule as GetAllGb.
        /// </summary>
        public DataTable GetAllKa(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select * from kacode " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "ka");
            return dt;
        }

        /// <summary>
        /// Lists each distinct first-four-character prefix of bgd.bsm once as kacode. Rows sharing
        /// "ABCD" in their first four characters collapse to one row.
        /// </summary>
        public DataTable GetAllKa_bgd()
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select left(bsm,4) as kacode from bgd group by left(bsm,4)", "ka");
            return dt;
        }

        /// <summary>
        /// Writes only enname back to kacode, keyed on code, inside one transaction.
        /// </summary>
        public void SaveKa(DataTable table)
        {
            try
            {
                db.BeginTransaction();

                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text,
                        ctb.CreateUpdateCommandText("kacode", row, new string[] { "code" }, new string[] { "enname" }, true));
                }
                db.CommitTransaction();
            }
            catch (Exception er)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }

                throw er;
            }
        }

        /// <summary>
        /// Returns cmcode rows with enname and ywlxcode taken from cmcode_kz for this Cpcode, or ''
        /// when no cmcode_kz row matches. This always reads locally, even in cloud mode.
        /// </summary>
        public DataTable GetAllCmcode(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select cmcode.*,iif(isnull(cmcode_kz.enname),'',cmcode_kz.enname) as enname,iif(isnull(cmcode_kz.ywlxcode),'',cmcode_kz.ywlxcode) as ywlxcode from cmcode left join cmcode_kz on " +
                "cmcode.code=cmcode_kz.code and iif(isnull(cmcode.code),'" + EscapeSqlValue(this.Cpcode) + "','" + EscapeSqlValue(this.Cpcode) + "')=cmcode_kz.cpcode " +
                (FilterSql.Length > 0 ? " where " + FilterSql : ""), "cmcode");

            return dt;
        }

        /// <summary>
        /// Server-side counterpart of GetAllCmcode, always answered by client for this Cpcode.
        /// </summary>
        public DataTable GetAllServerCmcode(string FilterSql)
        {
            return client.GetAllCmcode(this.Cpcode, FilterSql);
        }

        /// <summary>
        /// Returns the unit of the first cmcode, in code order, that starts with cmcode and whose
        /// st_date..end_date range contains lj_date. Returns "" when none is found.
        /// </summary>
        public string GetCmunit(string cmcode, DateTime lj_date)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select cmcode.unit from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#"+ lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            // The fallback retries with only the first 8 characters. "1234567890" that finds
            // nothing is retried as "12345678%". Shorter codes get no retry.
            if (dt.Rows.Count == 0 && cmcode.Length >= 8)
            {
                dt = db.ExecuteDataTable(CommandType.Text,
                    "select cmcode.unit from cmcode where code like '" + EscapeSqlValue(cmcode.Substring(0, 8)) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }
            
            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["unit"];
            else
                return "";
        }

        /// <summary>
        /// Same lookup and 8-character fallback as GetCmunit, but returns name.
        /// </summary>
        public string GetCmname(string cmcode, DateTime lj_date)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select cmcode.name from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            if (dt.Rows.Count == 0 && cmcode.Length >= 8)
            {
                dt = db.ExecuteDataTable(CommandType.Text,
                    "select cmcode.name from cmcode where code like '" + EscapeSqlValue(cmcode.Substring(0, 8)) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");

            }

            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["name"];
            else
                return "";
        }

        /// <summary>
        /// Returns true only when a matching cmcode row has tsl 0 and a tsflag other than "2". A
        /// non-zero tsl, a "2", or no row at all gives false.
        /// </summary>
        public bool IsZsCmcode(string cmcode, DateTime lj_date)
        {
            DateTime actualDate = lj_date;
            // Dates inside either of two fixed windows are moved to the day before that window
            // starts, so the record valid just before the window is used.
            if (lj_date.CompareTo(new DateTime(2018, 5, 1)) >= 0 && lj_date.CompareTo(new DateTime(2018, 7, 31)) <= 0) { lj_date = new DateTime(2018, 4, 30); }
            if (lj_date.CompareTo(new DateTime(2019, 4, 1)) >= 0 && lj_date.CompareTo(new DateTime(2019, 6, 30)) <= 0) { lj_date = new DateTime(2019, 3, 31); }

            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select tsl,tsflag from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            // If the moved date finds nothing, the query is repeated with the caller's real date.
            if (dt.Rows.Count == 0)
            {
                dt = db.ExecuteDataTable(CommandType.Text,
                    "select tsl,tsflag from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + actualDate.ToString("yyyy-MM-dd") + "# and end_date>=#" + actualDate.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }

            if (dt.Rows.Count > 0)
            {
                if (Convert.ToDouble(dt.Rows[0]["tsl"]) != 0.00 || (string)dt.Rows[0]["tsflag"] == "2")
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Looks up a matching cmcode row using the same date shift and retry as IsZsCmcode. An sz
        /// of "" or "V" (any case) returns tsl. Any other sz returns clde when it is non-zero, else
        /// cjdl. No row gives 0.
        /// </summary>
        public Double GetCmtsl(string cmcode, string sz, DateTime lj_date)
        {
            DateTime actualDate = lj_date;
            if (lj_date.CompareTo(new DateTime(2018, 5, 1)) >= 0 && lj_date.CompareTo(new DateTime(2018, 7, 31)) <= 0) { lj_date = new DateTime(2018, 4, 30); }
            if (lj_date.CompareTo(new DateTime(2019, 4, 1)) >= 0 && lj_date.CompareTo(new DateTime(2019, 6, 30)) <= 0) { lj_date = new DateTime(2019, 3, 31); }

            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select tsl,clde,cjdl from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            if (dt.Rows.Count == 0)
            {
                dt = db.ExecuteDataTable(CommandType.Text,
                    "select tsl,clde,cjdl from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + actualDate.ToString("yyyy-MM-dd") + "# and end_date>=#" + actualDate.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");

            }
            if (dt.Rows.Count > 0)
            {
                if (sz == "") sz = "V";
                if (sz.ToUpper() == "V")
                    return Convert.ToDouble(dt.Rows[0]["tsl"]);
                else
                {
                    // With clde 0 and cjdl 5, a non-"V" sz returns 5. With clde 3, it returns 3
                    // whatever cjdl is.
                    if (Convert.ToDouble(dt.Rows[0]["clde"]) != 0.00)
                        return Convert.ToDouble(dt.Rows[0]["clde"]);
                    else
                        return Convert.ToDouble(dt.Rows[0]["cjdl"]);
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// Uses the same date shift and retry to read zssl_set, which is stored as a whole number,
        /// and turns it into a fraction.
        /// </summary>
        public Double GetCmzsl(string cmcode, DateTime lj_date)
        {
            DateTime actualDate = lj_date;
            if (lj_date.CompareTo(new DateTime(2018, 5, 1)) >= 0 && lj_date.CompareTo(new DateTime(2018, 7, 31)) <= 0) { lj_date = new DateTime(2018, 4, 30); }
            if (lj_date.CompareTo(new DateTime(2019, 4, 1)) >= 0 && lj_date.CompareTo(new DateTime(2019, 6, 30)) <= 0) { lj_date = new DateTime(2019, 3, 31); }

            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select zssl_set from cmcode where code like '" + EscapeSqlValue(cmcode)
                + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#"
                + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            if (dt.Rows.Count == 0)
            {
                dt = db.ExecuteDataTable(CommandType.Text, "select zssl_set from cmcode where code like '" + EscapeSqlValue(cmcode)
                + "%' and st_date<=#" + actualDate.ToString("yyyy-MM-dd") + "# and end_date>=#"
                + actualDate.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");

            }

            // zssl_set 13 gives 13 / 100 = 0.13, passed to Round with 2 digits. When no row
            // matches, 0.13 is returned directly.
            if (dt.Rows.Count > 0)
                return Round(Convert.ToDouble(dt.Rows[0]["zssl_set"]) / 100, 2);
            else
                return 0.13;
        }

        /// <summary>
        /// Returns the comma-separated ywlxcode text stored in cmcode_kz for this Cpcode and the
        /// exact cmcode, or "" when there is none. Cloud mode asks client instead.
        /// </summary>
        public string GetCmYwlxcode(string cmcode)
        {
            if (IsCloudDataMode()) return client.GetCmYwlxcode(this.Cpcode, cmcode);

            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select ywlxcode from cmcode_kz where cpcode='" + EscapeSqlValue(this.Cpcode) + "' and code='" + EscapeSqlValue(cmcode) + "'", "cmcode");

            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["ywlxcode"];
            else
                return "";
        }

        /// <summary>
        /// Turns the ywlxcode list into names joined by commas. " A, ,b" yields the names of A and
        /// B (GetYwlxName upper-cases b). An unknown code contributes "", so the result can look
        /// like "nameA,".
        /// </summary>
        public string GetCmYwlxname(string cmcode)
        {
            string ywlxcode = GetCmYwlxcode(cmcode);

            string ywlxname = "";
            if (ywlxcode != "")
            {
                foreach (string ywlx in ywlxcode.Split(','))
                {
                    if (ywlx.Trim() != "")
                    {
                        if (ywlxname.Length > 0) ywlxname += ",";
                        ywlxname += GetYwlxName(ywlx.Trim());
                    }
                }
                return ywlxname;
            }
            else
                return "";
        }
        #endregion
    }
}
