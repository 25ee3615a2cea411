/*
 * Gives access to a SQLite database by handing the connection string and the SQLite provider
 * factory to the Database base class, and adds SQLite-specific parameter helpers. Every
 * CreateParameter overload that takes arguments starts from the parameterless CreateParameter. It
 * then sets the name through BuildParameterName, followed by whichever of DbType, Size, Direction
 * and Value it accepts, in that order, storing a null value as DBNull.Value. Because the
 * parameterless overload is virtual, a subclass that overrides it changes the starting object for
 * all the others.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using JalteRel.Data;

namespace JalteRel.Data.SQLite
{
    /// <summary>
    /// 表示对 SQLite 数据库的访问。
    /// </summary>
    public class SQLiteDatabase : Database
    {
        /// <summary>
        /// 通过指定连接字符串，初始化 <see cref="SQLiteDatabase"/> 类的新实例。
        /// </summary>
        /// <param name="connectionString">连接字符串。</param>
        public SQLiteDatabase(string connectionString)
            : base(connectionString, SQLiteFactory.Instance)
        {

        }

        /// <summary>
        /// This property is not virtual, so BuildParameterName in this class always reads '@' here,
        /// even if a derived class declares its own ParameterToken.
        /// </summary>
        protected char ParameterToken { get { return '@'; } }

        /// <summary>
        /// 构建参数名称。
        /// </summary>
        /// <param name="name">参数名称，不带参数前缀。</param>
        /// <returns>完整的参数名称。</returns>
        public override string BuildParameterName(string name)
        {
            // Only the first character is checked: "id" becomes "@id", and "@id" is returned
            // unchanged. An empty name throws IndexOutOfRangeException on the index and a null
            // name throws NullReferenceException, before any prefix is added.
            if (name[0] != ParameterToken) return name.Insert(0, new string(ParameterToken, 1));
            return name;
        }

        /// <summary>
        /// 创建数据库命令参数。
        /// </summary>
        /// <returns>数据库命令参数。</returns>
        public virtual SQLiteParameter CreateParameter()
        {
            // Returns a bare parameter with the provider's defaults; the named overloads fill it
            // in afterwards.
            SQLiteParameter parameter = new SQLiteParameter();
            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SQLiteParameter CreateParameter(string name)
        {
            SQLiteParameter parameter = CreateParameter();
            // Callers may pass the name with or without '@', and for any non-empty name the stored
            // ParameterName starts with '@'.
            parameter.ParameterName = BuildParameterName(name);

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称和值，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="value">数据库命令参数值。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SQLiteParameter CreateParameter(string name, object value)
        {
            SQLiteParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            // A null argument becomes DBNull.Value, so the command sends SQL NULL instead of
            // treating the parameter as having no value.
            parameter.Value = value ?? DBNull.Value;

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称和数据库类型，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="dbType">数据库类型。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SQLiteParameter CreateParameter(string name, DbType dbType)
        {
            SQLiteParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            // No Value is assigned here, so the parameter keeps the provider's default value until
            // the caller sets one.
            parameter.DbType = dbType;

            return parameter;
        }

        /// <summary>
        /// 通过指定参数名称、数据库类型和值，创建数据库命令参数。
        /// </summary>
        /// <param name="name">参数名称。</param>
        /// <param name="dbType">数据库类型。</param>
        /// <param name="value">数据库命令参数值。</param>
        /// <returns>数据库命令参数。</returns>
        public virtual SQLiteParameter CreateParameter(string name, DbType dbType, object value)
        {
            SQLiteParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.DbType = dbType;
            // For example, ("age", DbType.Int32, null) yields a parameter named "@age" of type
            // Int32 holding DBNull.Value.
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
        public virtual SQLiteParameter CreateParameter(string name, DbType dbType, int size, object value)
        {
            SQLiteParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.DbType = dbType;
            // Size is copied as given with no range check, so zero or negative values reach the
            // provider unchanged.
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
        public virtual SQLiteParameter CreateParameter(string name, DbType dbType, ParameterDirection direction, object value)
        {
            SQLiteParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.DbType = dbType;
            // Value is assigned whatever the direction, so an Output parameter built here still
            // carries the supplied value, or DBNull.Value, until the command runs.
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
        public virtual SQLiteParameter CreateParameter(string name, DbType dbType, int size, ParameterDirection direction, object value)
        {
            SQLiteParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            // Uses the same null mapping as the shorter overloads; this is the one overload that
            // sets type, size, direction and value together.
            parameter.Value = value ?? DBNull.Value;

            return parameter;
        }

        /// <summary>
        /// 创建 <see cref="SQLiteConnectionStringBuilder"/> 对象。
        /// </summary>
        /// <returns><see cref="SQLiteConnectionStringBuilder"/> 对象。</returns>
        public static SQLiteConnectionStringBuilder CreateConnectionStringBuilder()
        {
            // The method is static, so the builder starts empty and is not filled from any
            // instance's connection string.
            return new SQLiteConnectionStringBuilder();
        }
    }
}
