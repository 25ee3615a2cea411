/*
 * Static helpers Base64-decode text and Triple-DES CBC decrypt strings and files, falling back to
 * the unchanged input when decoding fails, while instance methods read and write configuration,
 * code tables and currency exchange rates. DecodeCBCstr and DecodeCBCFile both go through
 * Des3DecodeCBC with a Base64 key and the same fixed eight-byte IV. WriteTssbExportXML writes an
 * XML list of queries into a temp folder under the startup directory, hands it to EncodeCBCFile
 * with SqlKey, then copies it into a BELSADEX subfolder of the given path. Currency methods branch
 * on IsCloudDataMode(): they either delegate to client or run SQL through db inside a transaction
 * that is rolled back and rethrown on any error. Filter strings are spliced into SQL as given,
 * while single values go through EscapeSqlText first.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Xml;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using JalteRel.Security;
using JalteRel.Data;
using ThoughtWorks.QRCode;
using JalteRel.Data.CommandText;
using JalteRel.Excel2003.ExcelExport;
using Cryp_Ctl;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        #region Base64编解码

        /// <summary>
        /// base64解码
        /// </summary>
        public static string DecodeBase64(Encoding encoding, string str)
        {
            // Any failure, such as invalid Base64 or a null input, leaves the result equal to the
            // input; for example "aGk=" with UTF8 yields "hi", while "not base64!" comes back
            // unchanged.
            string outStr = "";
            try
            {
                byte[] bt = Convert.FromBase64String(str);
                outStr = encoding.GetString(bt);
            }
            catch
            {
                outStr = str;
            }
            return outStr;
        }
        #endregion

        #region 申报系统API 签名、验签

        #endregion

        #region Des3加解密文件
        /// <summary>
        /// cbc解密字符串
        /// </summary>
        public static string DecodeCBCstr(string str, string skey)
        {
            try
            {
                Encoding encoding = Encoding.UTF8;
                // The key must decode to a length TripleDES accepts (16 or 24 bytes); otherwise
                // Des3DecodeCBC returns null, GetString throws on it, and the catch below returns
                // the ciphertext unchanged.
                byte[] key = Convert.FromBase64String(skey);

                byte[] iv = new byte[] { 0X01, 0X02, 0X03, 0X04, 0X05, 0X06, 0X07, 0X08 };
                byte[] data = Convert.FromBase64String(str);

                byte[] bt = Des3DecodeCBC(key, iv, data);
                // Decrypted bytes are read as UTF-8, and any NUL characters in the text are
                // stripped.
                return encoding.GetString(bt).Replace("\0", "");
            }
            catch (Exception)
            {
                return str;
            }
        }
        /// <summary>
        /// cbc解密
        /// </summary>
        public static byte[] Des3DecodeCBC(byte[] key, byte[] iv, byte[] data)
        {
            try
            {
                MemoryStream mStream = new MemoryStream(data);
                TripleDES des3;
                CryptoStream cStream;

                des3 = new TripleDESCryptoServiceProvider();
                des3.Mode = System.Security.Cryptography.CipherMode.CBC;
                des3.Padding = PaddingMode.PKCS7;
                cStream = new CryptoStream(mStream, des3.CreateDecryptor(key, iv), CryptoStreamMode.Read);

                // PKCS7 plaintext is never longer than its ciphertext, so a buffer of data.Length
                // is enough; for example 16 ciphertext bytes holding 11 plaintext bytes end with
                // len 11.
                byte[] tmp = new byte[data.Length];
                int len = 0, n;
                // Keeps reading until the buffer is full or the stream reports no more bytes,
                // since one Read may return fewer bytes than asked for.
                while (len < tmp.Length && (n = cStream.Read(tmp, len, tmp.Length - len)) > 0)
                    len += n;
                // Trims the buffer to the bytes actually produced, dropping the room reserved for
                // padding.
                Array.Resize(ref tmp, len);
                return tmp;
            }
            catch (Exception)
            {
                // A wrong key, wrong IV or bad padding all end here, so callers must check for
                // null instead of catching.
                return null;
            }
        }
        /// <summary>
        ///  cbc解密文件
        /// </summary>
        public static bool DecodeCBCFile(string filepath, string skey)
        {
            // Decrypts the file in place and reports success as a bool instead of throwing.
            bool flag;
            FileStream fs = null, fw = null;
            try
            {
                fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);

                byte[] key = Convert.FromBase64String(skey);
                byte[] iv = new byte[] { 0X01, 0X02, 0X03, 0X04, 0X05, 0X06, 0X07, 0X08 };

                // The whole file is read into memory first, because the same path is reopened for
                // writing below.
                byte[] readBytes = new byte[fs.Length];
                fs.Read(readBytes, 0, readBytes.Length);
                fs.Close();

                // FileMode.Create truncates the file at once, so from here the original content
                // exists only in readBytes.
                fw = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                byte[] dtemp = Des3DecodeCBC(key, iv, readBytes);
                // On failed decryption the original bytes are written back so the file keeps its
                // content, and the throw lands in the catch below, giving false.
                if (dtemp == null)
                {
                    fw.Write(readBytes, 0, readBytes.Length);
                    fw.Close();
                    throw new Exception("解密失败！");
                }
                fw.Write(dtemp, 0, dtemp.Length);
                fw.Close();

                flag = true;
            }
            catch (Exception)
            {
                // Closes whichever streams were opened before the failure so the file is not left
                // locked.
                if (fs != null) fs.Close();
                if (fw != null) fw.Close();
                flag = false;
            }
            return flag;
        }

        #endregion

        #region 申报系统数据交互处理

        /// <summary>
        /// 反序列化DataTable
        /// </summary>
        /// <param name="xmlFileName">XML数据文件路径</param>
        /// <returns>序列化数据表</returns>
        public static DataTable DeserializeDataTable(string xmlFileName)
        {
            // Exceptions from opening or deserializing reach the caller; the finally block closes
            // the stream on both paths.
            FileStream fs = null;
            try
            {
                fs = File.OpenRead(xmlFileName);
                System.Xml.Serialization.XmlSerializer deserializer = new System.Xml.Serialization.XmlSerializer(typeof(DataTable));
                DataTable table = deserializer.Deserialize(fs) as DataTable;
                return table;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }


        /// <summary>
        /// 导出xml文件，提交给申报系统,数据库查询Sql
        /// </summary>
        public static void WriteTssbExportXML(string path, string dataTableName, string exportFileName, string sql)
        {
            // Wraps the single values into one-element arrays and uses the multi-query overload.
            WriteTssbExportXML(path, new string[] { dataTableName }, new string[] { exportFileName }, new string[] { sql });
        }

        /// <summary>
        /// 导出xml文件，提交给申报系统,数据库查询Sql
        /// </summary>
        public static void WriteTssbExportXML(string path, string[] dataTableName, string[] exportFileName, string[] sql)
        {
            // SendTssbPlugin receives the path as passed in, before the trailing backslash is
            // added or the database file is checked.
            SendTssbPlugin(path);

            // A trailing backslash is ensured so the string concatenations below form valid paths.
            if (!path.EndsWith(@"\")) path = path + @"\";
            //申报系统数据库文件不存在
            if (!File.Exists(path + "JSdotnet.db"))
                throw new Exception("申报系统数据库文件不存在！");

            // Names have one-second resolution, so when a file of that name already exists in
            // BELSADEX the loop sleeps a second and builds a new name, keeping the later File.Copy
            // from hitting an existing target.
            string newfilename = "export$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            while (File.Exists(path + "BELSADEX\\" + newfilename))
            {
                System.Threading.Thread.Sleep(1000);
                newfilename = "export$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            }
            // The temp folder is deleted and recreated on each call, so anything left in it by
            // earlier calls is lost and only the new file remains.
            string filepath = Application.StartupPath;
            if (!filepath.EndsWith(@"\")) filepath = filepath + @"\";
            filepath = filepath + @"temp\";
            if (Directory.Exists(filepath))
                Directory.Delete(filepath, true);
            if (!Directory.Exists(filepath))
                Directory.CreateDirectory(filepath);

            //生成xml数据文件
            XmlTextWriter writer = new XmlTextWriter(filepath + newfilename, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("SqlList");
            // The loop is bounded by sql.Length, so dataTableName and exportFileName must have at
            // least as many entries or indexing throws.
            for (int i = 0; i < sql.Length; i++)
            {
                writer.WriteStartElement("Sql");
                writer.WriteAttributeString("DataTableName", dataTableName[i]);
                writer.WriteAttributeString("ExportFileName", exportFileName[i]);
                // WriteString escapes characters such as < and & in the query text, so queries are
                // stored as element text.
                writer.WriteString(sql[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();

            // The file is passed to EncodeCBCFile with SqlKey before copying, so BELSADEX receives
            // the processed file, not the plain XML.
            EncodeCBCFile(filepath + newfilename, SqlKey);

            if (!Directory.Exists(path + "BELSADEX")) Directory.CreateDirectory(path + "BELSADEX");
            // File.Copy without the overwrite flag throws if the target exists, which the naming
            // loop above guards against.
            File.Copy(filepath + newfilename, path + "BELSADEX\\" + newfilename);
        }

        #endregion

        //云配置
        #region 云配置

        #region 企业配置操作

        public DataRow GetCloudConfiguration()
        {
            // strIV and strKey are Base64 strings; one CryptographyString built from them serves
            // every password column.
            byte[] iv = Convert.FromBase64String(Server.strIV);
            byte[] key = Convert.FromBase64String(Server.strKey);
            CryptographyString cstr = new CryptographyString(key, iv);

            // Rows[0] throws if GetConfiguration returns no row for Cpcode.
            DataRow info = client.GetConfiguration(Cpcode).Rows[0];
            // Each of the five password columns is decrypted in its own try, so a value that fails
            // to decrypt or is not a string keeps its stored value without stopping the others.
            try { info["CAPassword"] = cstr.DecryptString((string)info["CAPassword"]); }
            catch { }
            try { info["YSPassword"] = cstr.DecryptString((string)info["YSPassword"]); }
            catch { }
            try { info["BsyPassword"] = cstr.DecryptString((string)info["BsyPassword"]); }
            catch { }
            try { info["ChinaPortPassword"] = cstr.DecryptString((string)info["ChinaPortPassword"]); }
            catch { }
            try { info["ChinaPortCAPassword"] = cstr.DecryptString((string)info["ChinaPortCAPassword"]); }
            catch { }

            return info;
        }

        /// <summary>
        /// The five password columns are encrypted inside the caller's row itself, so after the
        /// call that row holds encrypted values.
        /// </summary>
        public void SaveCloudConfiguration(DataRow row)
        {
            byte[] iv = Convert.FromBase64String(Server.strIV);
            byte[] key = Convert.FromBase64String(Server.strKey);
            CryptographyString cstr = new CryptographyString(key, iv);

            // Unlike the read path there is no try here: a DBNull or non-string password throws
            // InvalidCastException before anything is sent.
            row["ChinaPortCAPassword"] = cstr.EncryptString((string)row["ChinaPortCAPassword"]);
            row["ChinaPortPassword"] = cstr.EncryptString((string)row["ChinaPortPassword"]);
            row["YSPassword"] = cstr.EncryptString((string)row["YSPassword"]);
            row["BsyPassword"] = cstr.EncryptString((string)row["BsyPassword"]);
            row["CAPassword"] = cstr.EncryptString((string)row["CAPassword"]);

            // The whole table owning the row is sent, not only the row.
            client.SaveConfiguration(Cpcode, row.Table);
        }
        #endregion

        #region 云端数据通用操作

        /// <summary>
        /// 上传云端单据数据
        /// </summary>
        public void UploadDBData(string tableName, DataTable table)
        {
            // Cpcode is added to every call to client here.
            client.UploadDBData(Cpcode, tableName, table);
        }

        /// <summary>
        /// 下载云端单据数据
        /// </summary>
        public DataTable DownloadDBData(string tableName, string filterSql)
        {
            return client.DownloadDBData(Cpcode, tableName, filterSql);
        }
        #endregion

        #region 云端业务类型表数据操作

        /// <summary>
        /// FilterSql goes after WHERE as written; an empty string returns all rows and a null one
        /// throws on Length.
        /// </summary>
        public DataTable GetAllYwlx(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select ywlx.* from ywlx " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "ywlx");
            return dt;
        }

        public string GetYwlxName(string ywlxcode)
        {
            // The code is upper-cased and its quotes doubled, so "ab'c" becomes the literal
            // 'AB''C'.
            DataTable dt = GetAllYwlx("ywlx.code='" + EscapeSqlText(ywlxcode.ToUpper()) + "'");
            // Only the first matching row counts; no match gives an empty string.
            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["name"];
            else
                return "";
        }
        #endregion

        #region 云端退运原因数据操作

        public string GetStshyyName(string code)
        {
            // Same lookup pattern as GetYwlxName, using the stsh_yy filter.
            DataTable dt = GetAllStshyy("stsh_yy.code='" + EscapeSqlText(code.ToUpper()) + "'");
            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["name"];
            else
                return "";
        }
        #endregion

        #region 云端退运经转处理方式数据操作

        public string GetStshjzclName(string code)
        {
            // Same lookup pattern as GetYwlxName, using the stsh_jzcl filter.
            DataTable dt = GetAllStshjzcl("stsh_jzcl.code='" + EscapeSqlText(code.ToUpper()) + "'");
            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["name"];
            else
                return "";
        }

        #endregion

        #region 云端币别数据操作

        public DataTable GetAllBi(string FilterSql)
        {
            // An empty sb_ym only joins bicode_sub rows whose sb_ym is an empty string.
            return GetAllBi(FilterSql, "");
        }

        public DataTable GetAllBi(string FilterSql, string sb_ym)
        {
            if (IsCloudDataMode())
                return client.GetAllBi(Cpcode, FilterSql, sb_ym);
            else
            {
                // The left join keeps every bicode row; hl becomes 0 when there is no bicode_sub
                // row for this sb_ym and Cpcode, while hl_default holds the raw joined value,
                // possibly null, until it is overwritten below.
                DataTable buff = db.ExecuteDataTable(CommandType.Text, "select bicode.*,iif(isnull(bicode_sub.hl),0,bicode_sub.hl) as hl,bicode_sub.hl as hl_default " +
                    "from bicode left join bicode_sub on bicode.code=bicode_sub.code and iif(isnull(bicode.code),'" + EscapeSqlText(sb_ym) + "','" + EscapeSqlText(sb_ym) + "')=bicode_sub.sb_ym " +
                    "and iif(isnull(bicode.code),'" + EscapeSqlText(Cpcode) + "','" + EscapeSqlText(Cpcode) + "')=bicode_sub.cpcode " +
                    (FilterSql.Length > 0 ? " where " + FilterSql : ""), "bi");

                // hl_default of each row is replaced by the value client returns for the same
                // code; Select(...)[0] throws if client's table lacks that code.
                DataTable yuanbi = client.GetAllBi(Cpcode, FilterSql, sb_ym);
                foreach (DataRow row in buff.Rows)
                {
                    row["hl_default"] = yuanbi.Select("code='" + EscapeSqlText((string)row["code"]) + "'")[0]["hl_default"];
                }
                return buff;
            }
        }
        /// <summary>
        /// 保存云端币别数据
        /// </summary>
        public void SaveBi(DataTable table, string sb_ym)
        {
            // For each row the month's rate is deleted, the bicode row updated, and a new rate
            // inserted only when it is non-zero, all in one transaction.
            if (IsCloudDataMode())
            {
                client.SaveBi(Cpcode, table, sb_ym);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow row in table.Rows)
                    {
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bicode_sub", new string[] { "cpcode", "sb_ym", "code" },
                            new object[] { Cpcode, sb_ym, row["code"] }));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("bicode", row, new string[] { "code" }, new string[] { "enname" }, true));

                        // A null or zero hl leaves no bicode_sub row, which clears the rate for
                        // that month and Cpcode.
                        if (row["hl"] != DBNull.Value && Convert.ToDouble(row["hl"]) != 0)
                        {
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
                                    // For the listed currency names a rate below 10 aborts the
                                    // whole save, rolling back rows already handled; for example
                                    // 7.1 is rejected while 710 is accepted.
                                    if (Convert.ToDouble(row["hl"]) < 10)
                                        throw new Exception("币别：" + (string)row["name"] + "，汇率设置不符合规范！");
                                    break;
                            }
                            db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("bicode_sub", new string[] { "cpcode", "sb_ym", "code", "hl" },
                                new object[] { Cpcode, sb_ym, row["code"], row["hl"] }));
                        }
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    // Rollback errors are swallowed so the original exception is the one rethrown.
                    try { db.RollbackTransaction(); }
                    catch { }
                    throw ex;
                }
            }
        }
        /// <summary>
        /// 保存云端币别数据
        /// </summary>
        public void UpdateAllCpcodeBi(DataTable qyxx, DataTable table, string sb_ym)
        {
            // Applies one table of rates to every company listed in qyxx for the given month.
            if (IsCloudDataMode())
            {
                client.UpdateAllCpcodeBi(qyxx, table, sb_ym);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow row in table.Rows)
                    {
                        // The delete keys only on sb_ym and code, so that month's rate for this
                        // code is removed for every cpcode, not just those in qyxx.
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bicode_sub", new string[] { "sb_ym", "code" }, new object[] { sb_ym, row["code"] }));

                        if (row["hl"] != DBNull.Value && Convert.ToDouble(row["hl"]) != 0)
                        {
                            // Each company row in qyxx gets its own insert; three rows in qyxx and
                            // a non-zero hl give three inserts.
                            foreach (DataRow row2 in qyxx.Rows)
                                db.ExecuteCommand(CommandType.Text, "insert into bicode_sub(cpcode,sb_ym,code,hl) values('" + EscapeSqlText((string)row2["cpcode"]) + "','" + EscapeSqlText(sb_ym) + "','" + EscapeSqlText((string)row["code"]) + "'," + Convert.ToDouble(row["hl"]).ToString() + ")");
                        }
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    try { db.RollbackTransaction(); }
                    catch { }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 获取汇率
        /// </summary>
        public double Gethl(string bicode)
        {
            // In the non-cloud path the rate comes from GetAllBi with an empty sb_ym; if no row
            // exists or the rate is 0, client's rate is returned instead.
            if (IsCloudDataMode())
                return client.Gethl(Cpcode, bicode, "");
            else
            {
                DataTable buff = GetAllBi("bicode.code='" + EscapeSqlText(bicode) + "'");
                if (buff.Rows.Count > 0&&Convert.ToDouble(buff.Rows[0]["hl"])!=0)
                    return Convert.ToDouble(buff.Rows[0]["hl"]);
                else
                    return client.Gethl(Cpcode, bicode, "");
            }
        }

        /// <summary>
        /// 获取汇率
        /// </summary>
        public double Gethl(string bicode,string sb_ym)
        {
            // Same as the single-argument overload, but the month is passed to both the query and
            // the fallback.
            if (IsCloudDataMode())
                return client.Gethl(Cpcode, bicode, sb_ym);
            else
            {
                DataTable buff = GetAllBi("bicode.code='" + EscapeSqlText(bicode) + "'", sb_ym);
                if (buff.Rows.Count > 0 && Convert.ToDouble(buff.Rows[0]["hl"]) != 0)
                    return Convert.ToDouble(buff.Rows[0]["hl"]);
                else
                    return client.Gethl(Cpcode, bicode, sb_ym);
            }
        }

        #endregion

        #region 云端关别数据操作

        /// <summary>
        /// The result table is named "bi" here as well, as in GetAllBi and GetAllDw.
        /// </summary>
        public DataTable GetAllGb(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select * from gbcode " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "bi");
            return dt;
        }

        /// <summary>
        /// 保存云端关别数据
        /// </summary>
        public void SaveGb(DataTable table)
        {
            // Unlike SaveBi there is no IsCloudDataMode branch; each row updates gbcode in one
            // transaction that is rolled back and rethrown on any error.
            try
            {
                db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("gbcode", row, new string[] { "code" }, new string[] { "enname" }, true));
                }
                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try { db.RollbackTransaction(); }
                catch { }
                throw ex;
            }
        }

        #endregion

        #region 云端单位数据操作

        public DataTable GetAllDw(string FilterSql)
        {
            // FilterSql follows the same rule as in GetAllYwlx: empty means no WHERE clause.
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select * from dwcode " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "bi");
            return dt;
        }

        #endregion

        #endregion

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal, so it's becomes it''s;
            // null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
