/*
 * Produces an ODBC connection string for the configured database type. It picks a driver-specific
 * template and inserts the Server, Database, UserID and Password values held by the base builder.
 * CreateConnectionString is the public entry point: it rejects an unset type and then dispatches
 * to one private template method per supported type. Values are concatenated as given, with no
 * quoting.
 */
using System;

namespace JalteRel.Data.Odbc
{
    /// <summary>
    /// Odbc 資料庫連接字串產生器。
    /// </summary>
    public class OdbcConnectionStringBuilder : ConnectionStringBuilder
    {
        /// <summary>
        /// 初始化一個「JalteRel.Data.Odbc.OdbcConnectionStringBuilder」類別的新執行個體。
        /// </summary>
        public OdbcConnectionStringBuilder()
            : base("", "", "", "", DatabaseType.None) { }
        /// <summary>
        /// 初始化一個「JalteRel.Data.Odbc.OdbcConnectionStringBuilder」類別的新執行個體。
        /// </summary>
        /// <param name="server">伺服器或資料來源名稱。</param>
        /// <param name="database">資料庫名稱。</param>
        /// <param name="userID">使用者名稱。</param>
        /// <param name="password">密碼。</param>
        /// <param name="databaseType">資料庫類型。</param>
        public OdbcConnectionStringBuilder(string server, string database, string userID, string password, DatabaseType databaseType)
            : base(server, database, userID, password, databaseType) { }
        /// <summary>
        /// 建立資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        public override string CreateConnectionString()
        {
            // DatabaseType.None is what the parameterless constructor sets, and it throws here. A
            // type must therefore be set before a string can be built.
            if (DatabaseType == DatabaseType.None)
                throw new Exception("未设置数据库类型。");
            switch (this.DatabaseType)
            {
                case DatabaseType.SQLServer2000:
                    return CreateSQLServer2000ConnectionString();
                case DatabaseType.SQLServer2005:
                    return CreateSQLServer2005ConnectionString();
                case DatabaseType.SQLServer2008:
                    return CreateSQLServer2008ConnectionString();
                case DatabaseType.Oracle:
                    return CreateOracleConnectionString();
                case DatabaseType.Access:
                    return CreateAccessConnectionString();
                case DatabaseType.Access2007:
                    return CreateAccess2007ConnectionString();
                case DatabaseType.VisualFoxPro_DBC:
                    return CreateVisualFoxProDBCConnectionString();
                case DatabaseType.VisualFoxPro_DBF:
                    return CreateVisualFoxProDBFConnectionString();
                // Any type without its own case returns an empty string rather than throwing.
                default:
                    return "";
            }
        }
        /// <summary>
        /// 建立 SQL Server 2000 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateSQLServer2000ConnectionString()
        {
            // The SQL Server driver receives the server, database and credentials as the Server,
            // Database, Uid and Pwd entries.
            return "Driver={SQL Server};Server=" + Server + ";Database=" + Database + ";Uid=" + UserID + ";Pwd=" + Password + ";";
        }
        /// <summary>
        /// 建立 SQL Server 2005 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateSQLServer2005ConnectionString()
        {
            // The 2005 and 2008 cases produce identical text with the same driver name.
            return "Driver={SQL Server Native Client 10.0};Server=" + Server + ";Database=" + Database + ";Uid=" + UserID + ";Pwd=" + Password + ";";
        }
        /// <summary>
        /// 建立 SQL Server 2008 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateSQLServer2008ConnectionString()
        {
            return "Driver={SQL Server Native Client 10.0};Server=" + Server + ";Database=" + Database + ";Uid=" + UserID + ";Pwd=" + Password + ";";
        }
        /// <summary>
        /// 建立 Oracle 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateOracleConnectionString()
        {
            // The Oracle template uses Database as the Dbq entry and does not include Server.
            return "Driver={Oracle in OraHome92};Dbq=" + Database + ";Uid=" + UserID + ";Pwd=" + Password + ";";
        }
        /// <summary>
        /// 建立 Microsoft Access 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateAccessConnectionString()
        {
            // For Access, Database is passed as Dbq, the path of the .mdb file, together with the
            // credentials.
            return "Driver={Microsoft Access Driver (*.mdb)};Dbq=" + Database + ";Uid=" + UserID + ";Pwd=" + Password + ";";
        }
        /// <summary>
        /// 建立 Microsoft Access 2007 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateAccess2007ConnectionString()
        {
            return "";
        }
        /// <summary>
        /// 建立 Microsoft Visual FoxPro 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateVisualFoxProConnectionString()
        {
            return "Driver={Microsoft Visual FoxPro Driver};SourceType=DBF;SourceDB=" + Database + ";Exclusive=No;NULL=NO;Collate=Machine;BACKGROUNDFETCH=NO;DELETED=NO;";
        }
        /// <summary>
        /// 建立 Microsoft Visual FoxPro DBC 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateVisualFoxProDBCConnectionString()
        {
            // The DBC and DBF templates differ mainly in SourceType, which tells the driver how to
            // read SourceDB. Neither template includes Server or credentials.
            return "Driver={Microsoft Visual FoxPro Driver};SourceType=DBC;SourceDB=" + Database + ";Exclusive=No;NULL=NO;Collate=Machine;BACKGROUNDFETCH=NO;DELETED=NO;";
        }
        /// <summary>
        /// 建立 Microsoft Visual FoxPro DBF 資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        private string CreateVisualFoxProDBFConnectionString()
        {
            return "Driver={Microsoft Visual FoxPro Driver};SourceType=DBF;SourceDB=" + Database + ";Exclusive=No;Collate=Machine;NULL=NO;DELETED=NO;BACKGROUNDFETCH=NO;";
        }
    }
}
