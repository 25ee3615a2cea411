/*
 * Runs commands through OracleClientFactory and offers CreateParameter overloads typed with
 * OracleType. There is no BuildParameterName override, so parameter names pass through unchanged.
 * DatabaseFactory creates this class through its static CreateConnectionStringBuilder and its
 * single-string constructor.
 */
using System;
using System.Data.OracleClient;

namespace JalteRel.Data.Oracle
{
    public class OracleDatabase : Database
    {

        /// <summary>
        /// DatabaseFactory calls this constructor by reflection with the builder's output or a raw
        /// connection string. A null or empty string is rejected by the base class.
        /// </summary>
        public OracleDatabase(string connectionString)
            : base(connectionString, OracleClientFactory.Instance)
        {
        }

        #region Virtual methods

        /// <summary>
        /// Hides the base CreateParameter() instead of overriding it. Calls through a Database
        /// reference therefore use the provider factory rather than this method.
        /// </summary>
        public virtual OracleParameter CreateParameter()
        {
            var param = new OracleParameter();
            return param;
        }

        public virtual OracleParameter CreateParameter(string name)
        {
            var param = this.CreateParameter();
            // The base BuildParameterName returns the name as given, so "id" stays "id", unlike
            // the ODBC class, which gives "@id".
            param.ParameterName = this.BuildParameterName(name);
            return param;
        }

        public virtual OracleParameter CreateParameter(string name, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            // A null value is stored as DBNull.Value, so the parameter carries a database NULL.
            param.Value = value ?? DBNull.Value;
            return param;
        }

        public virtual OracleParameter CreateParameter(string name, OracleType dbType)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OracleType = dbType;
            return param;
        }

        public virtual OracleParameter CreateParameter(string name, OracleType dbType, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OracleType = dbType;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        public virtual OracleParameter CreateParameter(string name, OracleType dbType, int size, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OracleType = dbType;
            param.Size = size;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        public virtual OracleParameter CreateParameter(string name, OracleType dbType, System.Data.ParameterDirection direction, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OracleType = dbType;
            param.Direction = direction;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        public virtual OracleParameter CreateParameter(string name, OracleType dbType, int size, System.Data.ParameterDirection direction, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OracleType = dbType;
            param.Size = size;
            param.Direction = direction;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// DatabaseFactory looks this method up by name. The builder it returns starts empty with
        /// DatabaseType.Oracle, and the factory then fills in the settings.
        /// </summary>
        public static OracleConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new OracleConnectionStringBuilder();
        }
        #endregion
    }
}
