/*
 * Builds a Database subclass from a type name resolved with Type.GetType, either from separate
 * connection settings or from a finished connection string. The named type must have a public
 * static parameterless CreateConnectionStringBuilder and a public constructor taking one string.
 */
using System;

namespace JalteRel.Data
{
    public static class DatabaseFactory
    {
        /// <summary>
        /// Creates the database.
        /// </summary>
        /// <returns></returns>
        public static Database CreateDatabase(string databaseProviderName, string server, string database, string userID, string password, Data.DatabaseType databaseType)
        {
            System.Type type = System.Type.GetType(databaseProviderName);
            // Static call with no target and no arguments. The builder it returns starts with
            // empty fields, which the following lines overwrite.
            ConnectionStringBuilder builder = (ConnectionStringBuilder)type.InvokeMember(
                "CreateConnectionStringBuilder",
                System.Reflection.BindingFlags.Static |
                System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.InvokeMethod, null, null, null);

            builder.Server = server;
            builder.Database = database;
            builder.UserID = userID;
            builder.Password = password;
            builder.DatabaseType = databaseType;

            // With an Oracle builder where Database is "XE", UserID "u" and Password "p", the
            // constructor receives "Data Source=XE;User Id=u;Password=p;Integrated Security=no;".
            // The server value does not appear in that string.
            return (Database)Activator.CreateInstance(type, new object[] { builder.CreateConnectionString() });
        }


        /// <summary>
        /// Creates the database.
        /// </summary>
        /// <returns></returns>
        public static Database CreateDatabase(string databaseProviderName, string connectionString)
        {
            System.Type type = System.Type.GetType(databaseProviderName);
            // A null or empty string is rejected by the Database constructor. Activator reports
            // that error wrapped in a TargetInvocationException.
            return (Database)Activator.CreateInstance(type, new object[] { connectionString });
           
        }
    }
}
