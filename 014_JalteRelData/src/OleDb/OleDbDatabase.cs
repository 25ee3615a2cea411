/*
 * Provides an OLE DB-backed Database that hands out OleDbParameter objects whose names carry an @
 * prefix. Every named CreateParameter overload starts from the parameterless one and normalises
 * the name through BuildParameterName. It then sets, in order, whichever of type, size, direction
 * and value it takes, mapping a null value to DBNull.Value. A static helper returns a new
 * connection string builder on each call.
 */
using System;
using System.Data.OleDb;
using System.Data;

namespace JalteRel.Data.OleDb
{
    /// <summary>
    /// OLE DB 資料庫類別。
    /// </summary>
    public class OleDbDatabase : Database
    {
        /// <summary>
        /// 初始化一個「JalteRel.Data.OleDb.OleDbDatabase」類別的新執行個體。
        /// </summary>
        /// <param name="connectionString">資料庫連接字串。</param>
        public OleDbDatabase(string connectionString)
            : base(connectionString, OleDbFactory.Instance) { }
        /// <summary>
        /// 參數標記(Token)。
        /// </summary>
        protected Char ParameterToken
        {
            get
            {
                // This is the prefix that BuildParameterName adds to parameter names.
                return '@';
            }
        }
        /// <summary>
        /// 進行資料庫參數化查詢時，利用該備妥的巢狀參數來建構或轉換某個特定屬性(參數名稱)的值以便符合提供者的規格。
        /// </summary>
        /// <param name="name">要轉換的參數名稱。</param>
        /// <returns></returns>
        public override string BuildParameterName(string name)
        {
            // Adds @ only when the first character is not already @, so "id" becomes "@id" and
            // "@id" stays as it is. An empty name fails at name[0] with IndexOutOfRangeException.
            if (name[0] != ParameterToken)
            {
                return name.Insert(0, new string(this.ParameterToken, 1));
            }
            return name;
        }
        /// <summary>
        /// 建立資料庫參數。
        /// </summary>
        /// <returns></returns>
        public virtual OleDbParameter CreateParameter()
        {
            // Every other overload builds on this one, so overriding it changes how all parameters
            // are created.
            OleDbParameter parameter = new OleDbParameter();
            return parameter;
        }
        /// <summary>
        /// 建立資料庫參數。
        /// </summary>
        /// <param name="name">參數名稱。</param>
        /// <returns></returns>
        public virtual OleDbParameter CreateParameter(string name)
        {
            OleDbParameter parameter = CreateParameter();
            // The name is normalised before being assigned, so callers may pass it with or without
            // the @.
            parameter.ParameterName = BuildParameterName(name);
            return parameter;
        }
        /// <summary>
        /// 建立資料庫參數。
        /// </summary>
        /// <param name="name">參數名稱。</param>
        /// <param name="value">參數的值。</param>
        /// <returns></returns>
        public virtual OleDbParameter CreateParameter(string name, object value)
        {
            OleDbParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            // A null value is stored as DBNull.Value, so the parameter carries a database NULL.
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }
        /// <summary>
        /// 建立資料庫參數。
        /// </summary>
        /// <param name="name">參數名稱。</param>
        /// <param name="dbType">資料類型。</param>
        /// <returns></returns>
        public virtual OleDbParameter CreateParameter(string name, OleDbType dbType)
        {
            OleDbParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            // Setting OleDbType fixes the provider type instead of leaving it to be inferred from
            // a later value.
            parameter.OleDbType = dbType;
            return parameter;
        }
        /// <summary>
        /// 建立資料庫參數。
        /// </summary>
        /// <param name="name">參數名稱。</param>
        /// <param name="dbType">資料類型。</param>
        /// <param name="value">參數的值。</param>
        /// <returns></returns>
        public virtual OleDbParameter CreateParameter(string name, OleDbType dbType, object value)
        {
            OleDbParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.OleDbType = dbType;
            // The type is assigned before the value, so the value is bound under the chosen
            // OleDbType.
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }
        /// <summary>
        /// 建立資料庫參數。
        /// </summary>
        /// <param name="name">參數名稱。</param>
        /// <param name="dbType">資料類型。</param>
        /// <param name="size">資料大小。</param>
        /// <param name="value">參數的值。</param>
        /// <returns></returns>
        public virtual OleDbParameter CreateParameter(string name, OleDbType dbType, int size, object value)
        {
            OleDbParameter parameter = CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.OleDbType = dbType;
            // Size caps the parameter's length, which matters for variable-length types such as
            // strings and binary data.
            parameter.Size = size;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }
        /// <summary>
        /// 建立資料庫參數。
        /// </summary>
        /// <param name="name">參數名稱。</param>
        /// <param name="dbType">資料類型。</param>
        /// <param name="direction">參數方向。</param>
        /// <param name="value">參數的值。</param>
        /// <returns></returns>
        public virtual OleDbParameter CreateParameter(string name, OleDbType dbType, ParameterDirection direction, object value)
        {
            OleDbParameter parameter = this.CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.OleDbType = dbType;
            // Direction allows output or return-value parameters. Value is still assigned, with
            // null becoming DBNull.Value as in the other overloads.
            parameter.Direction = direction;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }
        /// <summary>
        /// 建立資料庫參數。
        /// </summary>
        /// <param name="name">參數名稱。</param>
        /// <param name="dbType">資料類型。</param>
        /// <param name="size">資料大小。</param>
        /// <param name="direction">參數方向。</param>
        /// <param name="value">參數的值。</param>
        /// <returns></returns>
        public virtual OleDbParameter CreateParameter(string name, OleDbType dbType, int size, ParameterDirection direction, object value)
        {
            OleDbParameter parameter = this.CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.OleDbType = dbType;
            parameter.Size = size;
            // This overload combines every setting: name, type, size, direction and value, in that
            // order.
            parameter.Direction = direction;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }
        /// <summary>
        /// 建立資料庫連接字串產生器。
        /// </summary>
        /// <returns></returns>
        public static OleDbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            // A new builder is created on each call; nothing is cached or shared.
            return new OleDbConnectionStringBuilder();
        }
    }
}
