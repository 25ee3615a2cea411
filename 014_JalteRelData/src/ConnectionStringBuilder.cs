using System.Data.SqlClient;

namespace JalteRel.Data
{
    /// <summary>
    /// Builder class which helps create a ConnectionString. This class is intented as abstract class.
    /// </summary>
    public abstract class ConnectionStringBuilder
    {
        /// <summary>
        /// CreateConnectionString for a specific SQL Server
        /// </summary>
        /// <returns></returns>
        public abstract string CreateConnectionString();

        /// <summary>
        /// Each concrete builder sets this in its constructor; DatabaseFactory overwrites it after
        /// creating the builder through reflection.
        /// </summary>
        private DatabaseType databaseType;

        /// <summary>
        /// Fields start as empty strings so a builder made without arguments concatenates "" rather
        /// than null into the connection string.
        /// </summary>
        private string server = "";
        private string database = "";
        private string userID = "";
        private string password = "";

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        protected ConnectionStringBuilder(string server, string database, string userID, string password, DatabaseType databaseType)
        {
            // Values are stored as given; no null or format check is made here, so validation is
            // left to CreateConnectionString or the provider.
            this.server = server;
            this.database = database;
            this.userID = userID;
            this.password = password;
            this.databaseType = databaseType;
        }

        /// <summary>
        /// Get or Set the type database.
        /// </summary>
        public DatabaseType DatabaseType
        {
            get { return this.databaseType; }
            set { this.databaseType = value; }
        }

        /// <summary>
        /// Get or Set the server name.
        /// </summary>
        public string Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        /// <summary>
        /// Get or Set the database name.
        /// </summary>
        public string Database
        {
            get { return this.database; }
            set { this.database = value; }
        }

        /// <summary>
        /// Get or Set the User ID.
        /// </summary>
        public string UserID
        {
            get { return this.userID; }
            set { this.userID = value; }
        }

        /// <summary>
        /// Get or Set the password.
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
    }
}
