/*
 * Builds a SQL Server connection string from the base builder's server, database and login values.
 * Each value that could break the key=value syntax is wrapped in quotes first.
 */
namespace JalteRel.Data.Sql
{
    /// <summary>
    /// SQL Server 資料庫連接字串產生器。
    /// </summary>
    public class SqlConnectionStringBuilder : ConnectionStringBuilder
    {
        /// <summary>
        /// 初始化一個「JalteRel.Data.Sql.SqlConnectionStringBuilder」類別的新執行個體。
        /// </summary>
        public SqlConnectionStringBuilder()
            : base("", "", "", "", DatabaseType.None) { }
        /// <summary>
        /// 初始化一個「JalteRel.Data.Sql.SqlConnectionStringBuilder」類別的新執行個體。
        /// </summary>
        /// <param name="server">伺服器名稱或 IP 位址。</param>
        /// <param name="database">資料庫名稱。</param>
        /// <param name="userID">使用者名稱。</param>
        /// <param name="password">密碼。</param>
        /// <param name="databaseType">資料庫類型。</param>
        public SqlConnectionStringBuilder(string server, string database, string userID, string password, DatabaseType databaseType)
            : base(server, database, userID, password, databaseType) { }
        /// <summary>
        /// 建立資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        public override string CreateConnectionString()
        {
            // Trusted_Connection=False makes the connection log in with the given User ID and
            // Password rather than Windows authentication.
            return "Server=" + QuoteValue(Server) + ";Database=" + QuoteValue(Database) + ";User ID=" + QuoteValue(UserID) + ";Password=" + QuoteValue(Password)
                + ";Trusted_Connection=False;";
        }

        /// <summary>
        /// Null becomes an empty string. A value with none of ; = ' " passes unchanged. Any other
        /// value is wrapped in double quotes with inner double quotes doubled, so pa;ss becomes
        /// "pa;ss" and a"b=c becomes "a""b=c".
        /// </summary>
        private static string QuoteValue(string value)
        {
            if (value == null) return "";
            if (value.IndexOfAny(new[] { ';', '=', '\'', '"' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
