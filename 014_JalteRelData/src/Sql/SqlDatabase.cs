/*
 * Gives access to SQL Server through the SqlClient provider factory passed to the Database base
 * class, with helpers that build SqlParameter objects. Overloads that take arguments obtain a
 * fresh parameter from the virtual parameterless CreateParameter. They then assign name,
 * SqlDbType, Size, Direction and Value in that fixed order, mapping a null value to DBNull.Value.
 * Each named overload normalizes its parameter name through BuildParameterName so that it starts
 * with '@'. Types are given as SqlDbType, so the SQL Server–specific type enumeration is set
 * rather than the generic DbType.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using JalteRel.Data;

namespace JalteRel.Data.Sql
{
    /// <summary>
    /// 表示对 SQL Server 2000/2005/2008 数据库的访问。
    /// </summary>
    public class SqlDatabase : Database
    {
        /// <summary>
        /// 通过指定连接字符串，初始化 <see cref="SqlDatabase"/> 类的新实例。
        /// </summary>
        /// <param name="connectionString">连接字符串。</param>
        public SqlDatabase(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {

        }

        /// <summary>
        /// The '@' prefix is fixed; because the property is non-virtual, redeclaring it in a
        /// subclass does not change what BuildParameterName here uses.
        /// </summary>
        protected char ParameterToken { get { return '@'; } }

        /// <summary>
        /// 构建参数名称。
        /// </summary>
        /// <param name="name">参数名称，不带参数前缀。</param>
        /// <returns>完整的参数名称。</returns>
        public override string BuildParameterName(string name)
        {
            // Only name[0] is tested, so a null or empty name throws instead of returning "@". For
            // example, "UserId" becomes "@UserId", while "@UserId" passes through as is.
            if (name[0] != ParameterToken) return name.Insert(0, new string(ParameterToken, 1));
            return name;
        }

        /// <summary>
        /// 创建数据库命令参数。
        /// </summary>
        /// <returns>数据库命令参数。</returns>
        public virtual SqlParameter CreateParameter()
        {
            // Overriding this virtual method in a derived class changes the object that every
            // other overload configures.
            SqlParameter parameter = new SqlParameter();
            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SqlParameter CreateParameter(string name)
        {
            SqlParameter parameter = CreateParameter();
            // Because the name goes through BuildParameterName, passing "x" or "@x" gives the same
            // ParameterName.
            parameter.ParameterName = BuildParameterName(name);

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称和值，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="value">数据库命令参数值。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SqlParameter CreateParameter(string name, object value)
        {
            SqlParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            // Mapping null to DBNull.Value lets callers pass a C# null to mean SQL NULL.
            parameter.Value = value ?? DBNull.Value;

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称和数据库类型，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="dbType">数据库类型。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SqlParameter CreateParameter(string name, SqlDbType dbType)
        {
            SqlParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            // Assigning SqlDbType also updates the parameter's DbType to the matching generic
            // type.
            parameter.SqlDbType = dbType;

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称、数据库类型和值，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="dbType">数据库类型。</param>
        /// <param name="value">数据库命令参数值。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SqlParameter CreateParameter(string name, SqlDbType dbType, object value)
        {
            SqlParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.SqlDbType = dbType;
            // The type is set before Value; for example, ("Name", SqlDbType.NVarChar, null) gives
            // a parameter named "@Name" of type NVarChar holding DBNull.Value.
            parameter.Value = value ?? DBNull.Value;

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称、数据库类型、大小和值，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="dbType">数据库类型。</param>
        /// <param name="size">大小。</param>
        /// <param name="value">数据库命令参数值。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SqlParameter CreateParameter(string name, SqlDbType dbType, int size, object value)
        {
            SqlParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.SqlDbType = dbType;
            // Size is taken as given; for example, ("Code", SqlDbType.VarChar, 10, "ABC") gives a
            // parameter named "@Code" of type VarChar with size 10 and value "ABC".
            parameter.Size = size;
            parameter.Value = value ?? DBNull.Value;

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称、数据库类型、参数方向和值，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="dbType">数据库类型。</param>
        /// <param name="direction">参数方向。</param>
        /// <param name="value">数据库命令参数值。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SqlParameter CreateParameter(string name, SqlDbType dbType, ParameterDirection direction, object value)
        {
            SqlParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.SqlDbType = dbType;
            // Direction is set before Value, and the value is assigned for every direction,
            // including ReturnValue.
            parameter.Direction = direction;
            parameter.Value = value ?? DBNull.Value;

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称、数据库类型、大小、参数方向和值，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="dbType">数据库类型。</param>
        /// <param name="size">大小。</param>
        /// <param name="direction">参数方向。</param>
        /// <param name="value">数据库命令参数值。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SqlParameter CreateParameter(string name, SqlDbType dbType, int size, ParameterDirection direction, object value)
        {
            SqlParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.SqlDbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            // As in the shorter overloads, null becomes DBNull.Value, after type, size and
            // direction are already in place.
            parameter.Value = value ?? DBNull.Value;

            return parameter;
        }

        /// <summary>
        /// 创建 <see cref="SqlConnectionStringBuilder"/> 对象。
        /// </summary>
        /// <returns><see cref="SqlConnectionStringBuilder"/> 对象。</returns>
        public static SqlConnectionStringBuilder CreateConnectionStringBuilder()
        {
            // Static and independent of any SqlDatabase instance, it returns a new, empty
            // SqlConnectionStringBuilder.
            return new SqlConnectionStringBuilder();
        }
    }
}
