// Stand-in for the Access database engine (Jet OLE DB behind JalteRel.Data.OleDb.OleDbDatabase),
// which Mono lacks. The data lives in a SQLite file; the Access SQL the code sends is turned into
// SQLite SQL (see AccessSql) before each command runs. Configuration.XML names it:
//   DatabaseProviderName = "JalteRel.Data.AccessStandIn.AccessDatabase, JalteRel.Data.AccessStandIn"
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using JalteRel.Data.SQLite;

namespace JalteRel.Data.AccessStandIn
{
    /// <summary>
    /// 以 SQLite 文件代替 Access 数据库。
    /// </summary>
    public class AccessDatabase : SQLiteDatabase
    {
        /// <summary>
        /// The schema script shipped beside the program; a missing database file is built from it.
        /// </summary>
        public const string SchemaFileName = "data.sql";

        /// <summary>
        /// 通过指定连接字符串，初始化 <see cref="AccessDatabase"/> 类的新实例。
        /// </summary>
        /// <param name="connectionString">连接字符串。</param>
        public AccessDatabase(string connectionString)
            : base(connectionString)
        {
            string file = new System.Data.SQLite.SQLiteConnectionStringBuilder(connectionString).DataSource;
            if (File.Exists(file)) return;

            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SchemaFileName));
            using (DbConnection connection = CreateConnection())
            {
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = script;
                command.ExecuteNonQuery();
                // Jet stores a date given as text into a Date/Time column as a date (CDate); SQLite keeps the
                // text, so each table's datetime columns get triggers that do what Jet does
                command.CommandText = "select m.name, group_concat('[' || c.name || ']=cdate([' || c.name || '])') from sqlite_master m, "
                    + "pragma_table_info(m.name) c where m.type='table' and c.type='datetime' group by m.name";
                DataTable tables = new DataTable();
                tables.Load(command.ExecuteReader());
                foreach (DataRow table in tables.Rows)
                    foreach (string change in new[] { "insert", "update" })
                    {
                        command.CommandText = string.Format("create trigger [{0} {1}] after {1} on [{0}] begin update [{0}] set {2} where rowid=new.rowid; end", table[0], change, table[1]);
                        command.ExecuteNonQuery();
                    }
            }
        }

        /// <summary>
        /// Every connection gets the Access functions once it is open.
        /// </summary>
        public override DbConnection CreateConnection()
        {
            DbConnection connection = base.CreateConnection();
            connection.StateChange += delegate (object sender, StateChangeEventArgs e)
            {
                if (e.CurrentState == ConnectionState.Open) AccessSql.BindFunctions((System.Data.SQLite.SQLiteConnection)sender);
            };
            return connection;
        }

        public override int ExecuteCommand(DbCommand command)
        {
            return base.ExecuteCommand(ToSQLite(command));
        }

        public override object ExecuteScalar(DbCommand command)
        {
            return base.ExecuteScalar(ToSQLite(command));
        }

        public override DataTable ExecuteDataTable(DbCommand command, string tableName)
        {
            return ToAccessNumbers(base.ExecuteDataTable(ToSQLite(command), tableName));
        }

        public override DataSet ExecuteDataSet(DbCommand command, string[] tableNames)
        {
            DataSet data = base.ExecuteDataSet(ToSQLite(command), tableNames);
            DataTable[] tables = new DataTable[data.Tables.Count];
            data.Tables.CopyTo(tables, 0);
            data.Tables.Clear();
            foreach (DataTable table in tables) data.Tables.Add(ToAccessNumbers(table));
            return data;
        }

        /// <summary>
        /// Access's widest integer is Long (Int32), which AutoNumber IDs and integer expressions such as
        /// iif(..., 0, 1) come back as; SQLite gives Int64 for them. Int64 columns are read as Int32.
        /// </summary>
        private static DataTable ToAccessNumbers(DataTable table)
        {
            bool wide = false;
            foreach (DataColumn column in table.Columns) wide |= column.DataType == typeof(long);
            if (!wide) return table;
            DataTable access = table.Clone();
            foreach (DataColumn column in access.Columns)
                if (column.DataType == typeof(long)) column.DataType = typeof(int);
            access.BeginLoadData();
            foreach (DataRow row in table.Rows)
            {
                object[] values = row.ItemArray;
                for (int i = 0; i < values.Length; i++)
                    if (values[i] is long) values[i] = Convert.ToInt32(values[i]);
                access.LoadDataRow(values, true);
            }
            access.EndLoadData();
            return access;
        }

        public override DbDataReader ExecuteReader(DbCommand command, CommandBehavior cmdBehavior)
        {
            return base.ExecuteReader(ToSQLite(command), cmdBehavior);
        }

        private static DbCommand ToSQLite(DbCommand command)
        {
            command.CommandText = AccessSql.ToSQLite(command.CommandText);
            return command;
        }

        /// <summary>
        /// 创建 <see cref="AccessConnectionStringBuilder"/> 对象。
        /// </summary>
        public static new AccessConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new AccessConnectionStringBuilder();
        }
    }

    /// <summary>
    /// Builds the SQLite connection string from what the callers set for an Access file.
    /// </summary>
    public class AccessConnectionStringBuilder : SQLiteConnectionStringBuilder
    {
        /// <summary>
        /// The path may carry Windows separators. The Access file password is left out: Debian's
        /// libsqlite3 has no encryption, so the SQLite file is plain.
        /// </summary>
        public override string CreateConnectionString()
        {
            return "Data Source=" + Database.Replace('\\', Path.DirectorySeparatorChar) + ";";
        }
    }
}
