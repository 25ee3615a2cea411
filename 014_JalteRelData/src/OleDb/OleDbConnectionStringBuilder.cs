using System;

namespace JalteRel.Data.OleDb
{
    /// <summary>
    /// 表示 OLE DB 连接字符串生成器。
    /// </summary>
    public class OleDbConnectionStringBuilder : ConnectionStringBuilder
    {
        /// <summary>
        /// 初始化 <see cref="OleDbConnectionStringBuilder"/> 类的新实例。
        /// </summary>
        public OleDbConnectionStringBuilder()
            : base("", "", "", "", default(DatabaseType))
        {

        }

        /// <summary>
        /// 指定服务器名或IP地址、数据库名、用户ID、密码、数据库类型，初始化 <see cref="OleDbConnectionStringBuilder"/> 类的新实例。
        /// </summary>
        /// <param name="server">服务器名或IP地址。</param>
        /// <param name="database">数据库名。</param>
        /// <param name="userID">用户ID。</param>
        /// <param name="password">密码。</param>
        /// <param name="databaseType">数据库类型。</param>
        public OleDbConnectionStringBuilder(string server, string database, string userID, string password, DatabaseType databaseType)
            : base(server, database, userID, password, databaseType)
        {

        }

        /// <summary>
        /// 创建连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        public override string CreateConnectionString()
        {
            // The enum has no member with value 0, so default(DatabaseType) can only mean the type
            // was never set; this check fires before the switch so an unset type throws instead of
            // falling to the empty-string default.
            if (this.DatabaseType == default(DatabaseType)) throw new Exception("未设置数据库类型。");

            // Each enum member maps to exactly one builder below; SQLite has no case here and so
            // reaches the default branch.
            switch (this.DatabaseType)
            {
                case DatabaseType.SQLServer2000:
                    {
                        return CreateSQLServer2000ConnectionString();
                    }
                case DatabaseType.SQLServer2005:
                    {
                        return CreateSQLServer2005ConnectionString();
                    }
                case DatabaseType.SQLServer2008:
                    {
                        return CreateSQLServer2008ConnectionString();
                    }
                case DatabaseType.Oracle:
                    {
                        return CreateOracleConnectionString();
                    }
                case DatabaseType.Access:
                    {
                        return CreateAccessConnectionString();
                    }
                case DatabaseType.Access2007:
                    {
                        return CreateAccess2007ConnectionString();
                    }
                case DatabaseType.VisualFoxPro_DBC:
                    {
                        return CreateVisualFoxProDBCConnectionString();
                    }
                case DatabaseType.VisualFoxPro_DBF:
                    {
                        return CreateVisualFoxProDBFConnectionString();
                    }
                default:
                    {
                        // Any type without a case, including SQLite or an undefined cast value,
                        // yields an empty connection string rather than an exception, so callers
                        // must check for "" themselves.
                        return "";
                    }
            }
        }

        /// <summary>
        /// 创建 Microsoft SQL Server 2000 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateSQLServer2000ConnectionString()
        {
            // Server and database are concatenated without quoting or escaping, so a server or
            // database containing ';' or '=' will split into extra keywords in the result.
            return "Provider=SQLOLEDB;Data Source=" + Server + ";Initial Catalog=" + this.Database + ";User Id=" + QuoteValue(UserID) + ";Password=" + QuoteValue(Password) + ";";
        }

        private static string QuoteValue(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOfAny(new[] { ';', '=', '"', '\'' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// 创建 Microsoft SQL Server 2005 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateSQLServer2005ConnectionString()
        {
            // For SQLServer2005 and SQLServer2008, the keywords are Server/Database/Uid/Pwd rather
            // than the Data Source/Initial Catalog/User Id/Password pair used for SQLServer2000;
            // only the provider name differs between the two.
            return "Provider=SQLNCLI;Server=" + Server + ";Database=" + this.Database + ";Uid=" + QuoteValue(UserID) + ";Pwd=" + QuoteValue(Password) + ";";
        }

        /// <summary>
        /// 创建 Microsoft SQL Server 2008 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateSQLServer2008ConnectionString()
        {
            return "Provider=SQLNCLI10;Server=" + Server + ";Database=" + this.Database + ";Uid=" + QuoteValue(UserID) + ";Pwd=" + QuoteValue(Password) + ";";
        }

        /// <summary>
        /// 创建 Oracle 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateOracleConnectionString()
        {
            // For Oracle, Database goes into Data Source and Server is not used at all.
            return "Provider=OraOLEDB.Oracle;Data Source=" + this.Database + ";User Id=" + QuoteValue(UserID) + ";Password=" + QuoteValue(Password) + ";OLEDB.NET=True;";
        }

        /// <summary>
        /// 创建 Microsoft Access 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateAccessConnectionString()
        {
            // For the file-based engines, Database holds the file or folder path, and Server is
            // ignored.
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + this.Database + ";User Id=" + QuoteValue(UserID) + ";Password=" + QuoteValue(Password) + ";";
        }

        /// <summary>
        /// 创建 Microsoft Access(2007) 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateAccess2007ConnectionString()
        {
            return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + this.Database + ";User Id=" + QuoteValue(UserID) + ";Password=" + QuoteValue(Password) + ";";
        }

        /// <summary>
        /// 创建 Visual FoxPro 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateVisualFoxProConnectionString()
        {
            // This builder is not reachable from CreateConnectionString, which picks the DBC or
            // DBF variant instead.
            return "Provider=vfpoledb;Data Source=" + this.Database + ";";
        }

        /// <summary>
        /// 创建 Visual FoxPro DBC 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateVisualFoxProDBCConnectionString()
        {
            // The DBC variant and the DBF variant differ only in the Collating Sequence value.
            return "Provider=vfpoledb;Data Source=" + this.Database + ";Collating Sequence=machine;";
        }

        /// <summary>
        /// 创建 Visual FoxPro DBF 连接字符串。
        /// </summary>
        /// <returns>连接字符串。</returns>
        private string CreateVisualFoxProDBFConnectionString()
        {
            return "Provider=vfpoledb;Data Source=" + this.Database + ";Collating Sequence=STROKE;";
        }
    }
}
