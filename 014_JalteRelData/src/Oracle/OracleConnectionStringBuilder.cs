using JalteRel.Data;

namespace JalteRel.Data.Oracle
{
    /// <summary>
    /// Name: OracleConnectionStringBuilder.cs
    /// Description: Builder class which helps create a ConnectionString Oracle Database
    /// </summary>
    public class OracleConnectionStringBuilder : ConnectionStringBuilder
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OracleConnectionStringBuilder() 
            : base("", "", "", "", DatabaseType.Oracle)
        {

        }

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        public OracleConnectionStringBuilder(string server, string database, string userID, string password, DatabaseType databaseType) 
            : base(server, database, userID, password, databaseType)
        {

        }

        /// <summary>
        /// CreateConnectionString for a specific SQL Server
        /// </summary>
        override public string CreateConnectionString()
        {
            // Only Database is used as the data source; Server is ignored, so with Oracle the
            // caller passes the service or TNS name as the database. Values are concatenated
            // unescaped, so a ';' in the password ends that key.
            return "Data Source=" + this.Database +
                    ";User Id=" + this.UserID +
                    ";Password=" + this.Password + ";" +
                    "Integrated Security=no;";
        }
    }
}
