/*
 * Runs commands through the ODBC provider and adds '@' to parameter names that lack it. Its typed
 * CreateParameter overloads each start from a fresh OdbcParameter and set only the fields they are
 * given. Calls made through a Database reference still reach the base overloads, and those also
 * apply the overridden name rule.
 */
using System;
using System.Data.Odbc;

namespace JalteRel.Data.Odbc
{
    public class OdbcDatabase : Database
    {
        /// <summary>
        /// DatabaseFactory binds to this single-string constructor through
        /// Activator.CreateInstance.
        /// </summary>
        public OdbcDatabase(string connectionString)
            : base(connectionString, OdbcFactory.Instance)
        {
        }

        protected char ParameterToken { get { return '@'; } }

        public override string BuildParameterName(string name)
        {
            // "id" becomes "@id", while "@id" is left as it is. Reading name[0] means the name
            // must be non-null and non-empty.
            return name[0] != this.ParameterToken ? name.Insert(0, new string(this.ParameterToken, 1)) : name;
        }

        #region Virtual methods

        /// <summary>
        /// Has the same signature as the base CreateParameter(), which it hides rather than
        /// overrides. So a caller holding a Database reference gets the factory-made parameter
        /// instead. The overloads below build on this method.
        /// </summary>
        public virtual OdbcParameter CreateParameter()
        {
            var param = new OdbcParameter();
            return param;
        }

        public virtual OdbcParameter CreateParameter(string name)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            return param;
        }

        public virtual OdbcParameter CreateParameter(string name, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            // A null value becomes DBNull.Value, which ADO.NET sends as a database NULL.
            param.Value = value ?? DBNull.Value;
            return param;
        }

        public virtual OdbcParameter CreateParameter(string name, OdbcType dbType)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OdbcType = dbType;
            return param;
        }

        public virtual OdbcParameter CreateParameter(string name, OdbcType dbType, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OdbcType = dbType;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        public virtual OdbcParameter CreateParameter(string name, OdbcType dbType, int size, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OdbcType = dbType;
            param.Size = size;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        public virtual OdbcParameter CreateParameter(string name, OdbcType dbType, System.Data.ParameterDirection direction, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OdbcType = dbType;
            param.Direction = direction;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        public virtual OdbcParameter CreateParameter(string name, OdbcType dbType, int size, System.Data.ParameterDirection direction, object value)
        {
            var param = this.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.OdbcType = dbType;
            param.Size = size;
            param.Direction = direction;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// DatabaseFactory finds this method by its exact name through reflection, so renaming it
        /// breaks that lookup.
        /// </summary>
        public static OdbcConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new OdbcConnectionStringBuilder();
        }
        #endregion
    }
}
