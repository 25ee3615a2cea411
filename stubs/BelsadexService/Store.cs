// Part of the stand-in for the vendor's web service: the SQLite file that holds what the service is
// given. Tables and columns are made as data first arrives, typed from the DataTable columns sent, so
// what is read back has the types that were saved. Built on the Access stand-in's SQLite database, whose
// rewriter and functions also take the SQL the clients send (filters, ExecuteCommand text).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JalteRel.Data.AccessStandIn;

namespace BelsadexServiceStandIn
{
    public class Store : AccessDatabase
    {
        private readonly Dictionary<string, HashSet<string>> tables = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

        public Store(string file)
            : base(Prepare(file))
        {
        }

        private static string Prepare(string file)
        {
            if (!File.Exists(file)) SQLiteConnection.CreateFile(file);
            return "Data Source=" + file + ";";
        }

        /// <summary>
        /// SQL Server's isnull(x, y), which the clients' SQL Server-syntax text uses, beside the Access functions.
        /// </summary>
        public override DbConnection CreateConnection()
        {
            DbConnection connection = base.CreateConnection();
            connection.StateChange += delegate (object sender, StateChangeEventArgs e)
            {
                if (e.CurrentState == ConnectionState.Open)
                    ((SQLiteConnection)sender).BindFunction(new SQLiteFunctionAttribute("isnull", 2, FunctionType.Scalar), new IsNull());
            };
            return connection;
        }

        private class IsNull : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] is DBNull ? args[1] : args[0];
            }
        }

        /// <summary>
        /// The columns of a table; empty when there is no such table.
        /// </summary>
        public HashSet<string> Columns(string table)
        {
            HashSet<string> columns;
            if (!tables.TryGetValue(table, out columns))
            {
                columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (DataRow row in ExecuteDataTable(CommandType.Text, "pragma table_info(" + Name(table) + ")", "columns").Rows) columns.Add((string)row["name"]);
                if (columns.Count > 0) tables[table] = columns;
            }
            return columns;
        }

        /// <summary>
        /// Makes the table, or adds the columns it lacks; the SQLite type follows the .NET type.
        /// </summary>
        public void Ensure(string table, IEnumerable<KeyValuePair<string, Type>> wanted)
        {
            HashSet<string> columns = Columns(table);
            List<string> missing = new List<string>();
            foreach (KeyValuePair<string, Type> column in wanted)
                if (!columns.Contains(column.Key) && !missing.Any(m => m.StartsWith(Name(column.Key) + " ", StringComparison.OrdinalIgnoreCase)))
                    missing.Add(Name(column.Key) + " " + SqlType(column.Value));
            if (missing.Count == 0) return;
            if (columns.Count == 0) ExecuteCommand(CommandType.Text, "create table " + Name(table) + " (" + string.Join(", ", missing) + ")");
            else foreach (string column in missing) ExecuteCommand(CommandType.Text, "alter table " + Name(table) + " add column " + column);
            tables.Remove(table);
        }

        private static string SqlType(Type type)
        {
            if (type == typeof(int)) return "INT";
            if (type == typeof(long)) return "INTEGER";
            if (type == typeof(short) || type == typeof(byte)) return "SMALLINT";
            if (type == typeof(bool)) return "BIT";
            if (type == typeof(double) || type == typeof(float)) return "DOUBLE";
            if (type == typeof(decimal)) return "DECIMAL";
            if (type == typeof(DateTime)) return "DATETIME";
            if (type == typeof(byte[])) return "BLOB";
            return type == null ? "" : "TEXT";
        }

        public static string Name(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// " where [a]=@w0 and [b]=@w1 and (filter)" for the given columns that the table has.
        /// </summary>
        private string Where(string table, IDictionary<string, object> where, string filter, List<DbParameter> parameters)
        {
            StringBuilder sql = new StringBuilder();
            HashSet<string> columns = Columns(table);
            foreach (KeyValuePair<string, object> w in where)
            {
                if (!columns.Contains(w.Key) || w.Value == null || w.Value is DBNull) continue;
                sql.Append(sql.Length == 0 ? " where " : " and ").Append(Name(w.Key)).Append("=@w").Append(parameters.Count);
                parameters.Add(CreateParameter("@w" + parameters.Count, Value(w.Value)));
            }
            if (!string.IsNullOrWhiteSpace(filter)) sql.Append(sql.Length == 0 ? " where (" : " and (").Append(filter).Append(")");
            return sql.ToString();
        }

        private static object Value(object value)
        {
            return value == null ? DBNull.Value : value is Enum ? Convert.ToInt32(value) : value;
        }

        public DataTable Select(string table, IDictionary<string, object> where, string filter, string fields)
        {
            if (Columns(table).Count == 0) return new DataTable(table);
            List<DbParameter> parameters = new List<DbParameter>();
            string sql = "select " + (string.IsNullOrWhiteSpace(fields) ? "*" : fields) + " from " + Name(table) + Where(table, where, filter, parameters);
            return ExecuteDataTable(CreateCommand(CommandType.Text, sql, parameters.ToArray()), table);
        }

        /// <summary>
        /// A query with @name parameters; a table that nothing has yet been saved into gives no rows.
        /// </summary>
        public DataTable Query(string sql, IDictionary<string, object> parameters)
        {
            try
            {
                return ExecuteDataTable(CreateCommand(CommandType.Text, sql, parameters.Select(p => (DbParameter)CreateParameter("@" + p.Key, Value(p.Value))).ToArray()), "Table");
            }
            catch (SQLiteException ex) when (ex.Message.Contains("no such table"))
            {
                return new DataTable();
            }
        }

        public int Delete(string table, IDictionary<string, object> where)
        {
            if (Columns(table).Count == 0) return 0;
            List<DbParameter> parameters = new List<DbParameter>();
            string condition = Where(table, where, null, parameters);
            // A key none of whose columns the table has selects nothing, not every row.
            return condition.Length == 0 ? 0 : ExecuteCommand(CreateCommand(CommandType.Text, "delete from " + Name(table) + condition, parameters.ToArray()));
        }

        public int Update(string table, IDictionary<string, object> values, IDictionary<string, object> where)
        {
            if (Columns(table).Count == 0 || values.Count == 0) return 0;
            List<DbParameter> parameters = new List<DbParameter>();
            string set = string.Join(", ", values.Select(v =>
            {
                parameters.Add(CreateParameter("@v" + parameters.Count, Value(v.Value)));
                return Name(v.Key) + "=@v" + (parameters.Count - 1);
            }));
            string condition = Where(table, where, null, parameters);
            return condition.Length == 0 ? 0 : ExecuteCommand(CreateCommand(CommandType.Text, "update " + Name(table) + " set " + set + condition, parameters.ToArray()));
        }

        public void Insert(string table, IDictionary<string, object> values)
        {
            List<DbParameter> parameters = values.Select((v, i) => (DbParameter)CreateParameter("@v" + i, Value(v.Value))).ToList();
            ExecuteCommand(CreateCommand(CommandType.Text, "insert into " + Name(table) + " (" + string.Join(", ", values.Keys.Select(Name)) + ") values ("
                + string.Join(", ", parameters.Select(p => p.ParameterName)) + ")", parameters.ToArray()));
        }

        /// <summary>
        /// Runs SQL Server-syntax statements, one a line as the clients' SqlCommandTextBuilder joins them,
        /// in one transaction. The tables and columns a statement names are made first if missing, and
        /// SQL Server's "update a set … from a inner join b on … where …" is put in SQLite's form.
        /// </summary>
        public void Script(string sql)
        {
            BeginTransaction();
            try
            {
                foreach (string line in Regex.Split(sql, "\r?\n(?=(?:[^']*'[^']*')*[^']*$)"))
                {
                    string statement = Regex.Replace(line.Trim(), @"^update\s+(\w+)\s+set\s+(.*?)\s+from\s+\1\s+inner\s+join\s+(\w+)\s+on\s+(.*?)\s+where\s+(.*)$", "update $1 set $2 from $3 where ($4) and ($5)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (statement.Length == 0) continue;
                    string bare = Regex.Replace(statement, "'(?:[^']|'')*'", "''");
                    Match target = Regex.Match(bare, @"^(?:insert\s+into|update|delete\s+from)\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
                    if (target.Success)
                    {
                        string table = target.Groups[1].Value;
                        HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "and", "or", "not", "set", "where", "values", "from", "on", "is", "null", "like", "in", "as" };
                        IEnumerable<string> named = Regex.Matches(bare, @"\[(\w+)\]|(?<![\w.])([A-Za-z_]\w*)\s*(?:=|<|>|\bis\b|\blike\b)", RegexOptions.IgnoreCase).Cast<Match>()
                            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).Where(n => n != table && !words.Contains(n));
                        Ensure(table, named.Select(n => new KeyValuePair<string, Type>(n, null)));
                        foreach (Match m in Regex.Matches(bare, @"\b(\w+)\.(\w+)\b"))
                            if (Columns(m.Groups[1].Value).Count > 0) Ensure(m.Groups[1].Value, new[] { new KeyValuePair<string, Type>(m.Groups[2].Value, null) });
                    }
                    ExecuteCommand(CommandType.Text, statement);
                }
                CommitTransaction();
            }
            catch
            {
                RollbackTransaction();
                tables.Clear();
                throw;
            }
        }
    }
}
