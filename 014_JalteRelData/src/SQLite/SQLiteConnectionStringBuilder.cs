namespace JalteRel.Data.SQLite
{
    /// <summary>
    /// SQLite 資料庫連接字串產生器。
    /// </summary>
    public class SQLiteConnectionStringBuilder:ConnectionStringBuilder
    {
        /// <summary>
        /// 初始化一個「JalteRel.Data.SQLite.SQLiteConnectionStringBuilder」類別的新執行個體。
        /// </summary>
        public SQLiteConnectionStringBuilder()
            : base("", "", "", "", DatabaseType.None) { }
        /// <summary>
        /// 初始化一個「JalteRel.Data.SQLite.SQLiteConnectionStringBuilder」類別的新執行個體。
        /// </summary>
        /// <param name="server">伺服器名稱或 IP 位址。</param>
        /// <param name="database">資料庫名稱。</param>
        /// <param name="userID">使用者名稱。</param>
        /// <param name="password">密碼。</param>
        /// <param name="databaseType">資料庫類型。</param>
        public SQLiteConnectionStringBuilder(string server, string database, string userID, string password, DatabaseType databaseType)
            : base(server, database, userID, password, databaseType) { }
        /// <summary>
        /// 建立資料庫連接字串。
        /// </summary>
        /// <returns></returns>
        public override string CreateConnectionString()
        {
            // Only Database and Password are used; Server and UserID are ignored. A null Password
            // is not equal to "", so it takes this branch and produces an empty Password entry.
            if (Password != "")
            {
                // 有密碼
                return "Data Source=" + Database + ";Password=" + Password + ";";
            }
            else
            {
                // 無密碼
                return "Data Source=" + Database + ";";
            }
        }
    }
}
