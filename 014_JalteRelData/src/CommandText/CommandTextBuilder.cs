/*
 * Builds INSERT, UPDATE and DELETE text by writing values inline as literals rather than as
 * parameters. The input can be plain arrays, a DataRow, an array of rows or a whole DataTable.
 * Every single-statement method follows one pattern: column names pass through
 * FieldNameExpression, values through FieldValueExpression, and the pieces are joined with commas
 * or AND. Both of those hooks are virtual, so each database subclass supplies its own quoting. The
 * multi-row overloads call the single-row ones and append SplitString after each result. No state
 * is held between calls.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;

namespace JalteRel.Data.CommandText
{
    /// <summary>
    /// SQL 查詢敘述產生器。
    /// </summary>
    public abstract class CommandTextBuilder
    {
        /// <summary>
        /// 取得欄位名稱。
        /// </summary>
        /// <param name="fieldName">欄位名稱。</param>
        /// <returns></returns>
        public virtual string FieldNameExpression(string fieldName)
        {
            // By default the name is returned exactly as given. Subclasses override this to
            // bracket or escape it.
            return fieldName;
        }
        /// <summary>
        /// 取得欄位值。
        /// </summary>
        /// <param name="value">欄位值。</param>
        /// <returns></returns>
        public virtual string FieldValueExpression(object value)
        {
            // By default the value's text, in the current culture, is returned with single quotes
            // doubled and no surrounding quotes. Strings and numbers therefore look alike here,
            // and subclasses add the quoting.
            return Convert.ToString(value).Replace("'", "''");
        }
        /// <summary>
        /// 指令分割字串。
        /// </summary>
        public virtual string SplitString
        {
            get
            {
                // By default each batched statement ends with a newline.
                return Environment.NewLine;
            }
        }
        /// <summary>
        /// 產生 SQL INSERT 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="columns">欄位名稱陣列。</param>
        /// <param name="values">欄位值陣列。</param>
        /// <returns></returns>
        public virtual string CreateInsertCommandText(string tableName, string[] columns, object[] values)
        {
            // fields and fieldValues grow in step, so the n-th name lines up with the n-th value.
            // A comma goes into both only after something has already been written.
            StringBuilder fields = new StringBuilder();
            StringBuilder fieldValues = new StringBuilder();
            // The length of columns drives the loop. values must therefore have at least as many
            // entries, or the indexer throws, and any extra values are ignored. Example with the
            // SQL Server subclass: columns {Id, Name} and values {5, "it's"} produce INSERT INTO
            // T([Id],[Name]) VALUES (5,'it''s').
            for (int i = 0; i < columns.Length; i++)
            {
                if (fields.Length > 0)
                {
                    fields.Append(",");
                    fieldValues.Append(",");
                }
                fields.Append(FieldNameExpression(columns[i]));
                fieldValues.Append(FieldValueExpression(values[i]));
            }
            // An empty column list returns an empty string rather than an INSERT with no columns.
            if (fields.Length > 0)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("INSERT INTO ");
                // The table name is written exactly as passed; it does not go through
                // FieldNameExpression.
                sql.Append(tableName);
                sql.Append("(");
                sql.Append(fields.ToString());
                sql.Append(") VALUES (");
                sql.Append(fieldValues.ToString());
                sql.Append(")");
                return sql.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 產生 SQL INSERT 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="row">資料資料列。</param>
        /// <returns></returns>
        public virtual string CreateInsertCommandText(string tableName, DataRow row)
        {
            StringBuilder fields = new StringBuilder();
            StringBuilder fieldValues = new StringBuilder();
            // Every column of the row's table is written, in table order, together with the row's
            // current value in that column.
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                if (fields.Length > 0)
                {
                    fields.Append(",");
                    fieldValues.Append(",");
                }
                fields.Append(FieldNameExpression(row.Table.Columns[i].ColumnName));
                fieldValues.Append(FieldValueExpression(row[i]));
            }
            if (fields.Length > 0)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("INSERT INTO ");
                sql.Append(tableName);
                sql.Append("(");
                sql.Append(fields.ToString());
                sql.Append(") VALUES (");
                sql.Append(fieldValues.ToString());
                sql.Append(")");
                return sql.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 產生 SQL INSERT 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="row">資料資料列。</param>
        /// <param name="columns">欄位名稱陣列。</param>
        /// <param name="isInclude">是否包含欄位名稱陣列。</param>
        /// <returns></returns>
        public virtual string CreateInsertCommandText(string tableName, DataRow row, string[] columns, bool isInclude)
        {
            StringBuilder fields = new StringBuilder();
            StringBuilder fieldValues = new StringBuilder();
            // isInclude decides what columns means. When true, only the listed columns are
            // written, in the listed order. When false, every table column is written except the
            // listed ones.
            if (isInclude)
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    if (fields.Length > 0)
                    {
                        fields.Append(",");
                        fieldValues.Append(",");
                    }
                    fields.Append(FieldNameExpression(columns[i]));
                    // Each listed column is looked up on the row by name, so a name the table
                    // lacks throws from the DataRow indexer.
                    fieldValues.Append(FieldValueExpression(row[columns[i]]));
                }
            }
            else
            {
                ArrayList colsExcluding = new ArrayList();
                for (int i = 0; i < columns.Length; i++)
                {
                    // Excluded names are stored in lower case and compared with lower-cased column
                    // names, so the exclusion ignores case: listing "NAME" drops a column called
                    // Name.
                    colsExcluding.Add(columns[i].ToLower());
                }
                colsExcluding.Sort();
                for (int i = 0; i < row.Table.Columns.Count; i++)
                {
                    // Skipping happens before the comma check, so an excluded column leaves no
                    // stray separator.
                    if (colsExcluding.Contains(row.Table.Columns[i].ColumnName.ToLower()))
                    {
                        continue;
                    }
                    if (fields.Length > 0)
                    {
                        fields.Append(",");
                        fieldValues.Append(",");
                    }
                    fields.Append(FieldNameExpression(row.Table.Columns[i].ColumnName));
                    fieldValues.Append(FieldValueExpression(row[i]));
                }
            }
            // If every column was excluded, the result is an empty string.
            if (fields.Length > 0)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("INSERT INTO ");
                sql.Append(tableName);
                sql.Append("(");
                sql.Append(fields.ToString());
                sql.Append(") VALUES (");
                sql.Append(fieldValues.ToString());
                sql.Append(")");
                return sql.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 產生 SQL INSERT 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="rows">資料資料列陣列。</param>
        /// <returns></returns>
        public virtual string CreateInsertCommandText(string tableName, DataRow[] rows)
        {
            StringBuilder sb = new StringBuilder();
            // Writes one INSERT per row, each followed by SplitString, including the last. A row
            // that yields an empty statement still gets its separator. Two rows under the Access
            // subclass give stmt1;stmt2;.
            foreach (DataRow row in rows)
            {
                sb.Append(CreateInsertCommandText(tableName, row));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL INSERT 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="rows">資料資料列陣列。</param>
        /// <param name="columns">欄位名稱陣列。</param>
        /// <param name="isInclude">是否包含欄位名稱陣列。</param>
        /// <returns></returns>
        public virtual string CreateInsertCommandText(string tableName, DataRow[] rows, string[] columns, bool isInclude)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in rows)
            {
                // Works like the plain row batch, except each row goes through the include/exclude
                // overload with the same columns and isInclude for every row.
                sb.Append(CreateInsertCommandText(tableName, row, columns, isInclude));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL INSERT 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="table">資料表。</param>
        /// <returns></returns>
        public virtual string CreateInsertCommandText(string tableName, DataTable table)
        {
            StringBuilder sb = new StringBuilder();
            // Walks table.Rows in collection order and writes one INSERT per row, each followed by
            // SplitString.
            foreach (DataRow row in table.Rows)
            {
                sb.Append(CreateInsertCommandText(tableName, row));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL INSERT 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="table">資料表。</param>
        /// <param name="columns">欄位名稱陣列。</param>
        /// <param name="isInclude">是否包含欄位名稱陣列。</param>
        /// <returns></returns>
        public virtual string CreateInsertCommandText(string tableName, DataTable table, string[] columns, bool isInclude)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in table.Rows)
            {
                sb.Append(CreateInsertCommandText(tableName, row, columns, isInclude));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL UPDATE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="row">資料資料列。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <returns></returns>
        public virtual string CreateUpdateCommandText(string tableName, DataRow row, string[] primaryKeys)
        {
            StringBuilder fields = new StringBuilder();
            StringBuilder fieldSort = new StringBuilder();
            // Key names are collected in lower case so they can be left out of the SET list
            // whatever their casing.
            ArrayList colsExcluding = new ArrayList();
            for (int i = 0; i < primaryKeys.Length; i++)
            {
                colsExcluding.Add(primaryKeys[i].ToLower());
            }
            colsExcluding.Sort();
            // Every non-key column becomes name=value in the SET list; key columns appear only in
            // the WHERE clause.
            for (int i = 0; i < row.Table.Columns.Count; i++)
            {
                if (colsExcluding.Contains(row.Table.Columns[i].ColumnName.ToLower()))
                {
                    continue;
                }
                if (fields.Length > 0)
                {
                    fields.Append(",");
                }
                fields.Append(FieldNameExpression(row.Table.Columns[i].ColumnName));
                fields.Append("=");
                fields.Append(FieldValueExpression(row[i]));
            }
            // The WHERE clause joins each key as name=value with AND, using the row's current
            // value for that key. Example under the SQL Server subclass: columns Id, Name and Qty
            // with key {"Id"} produce UPDATE T SET [Name]='x',[Qty]=3 WHERE [Id]=5.
            for (int i = 0; i < primaryKeys.Length; i++)
            {
                if (fieldSort.Length > 0)
                {
                    fieldSort.Append(" AND ");
                }
                fieldSort.Append(FieldNameExpression(primaryKeys[i]));
                fieldSort.Append("=");
                fieldSort.Append(FieldValueExpression(row[primaryKeys[i]]));
            }
            // If nothing is left to SET, for example when every column is a key, the result is
            // empty even though a WHERE clause was built. With an empty key array, the UPDATE has
            // no WHERE clause at all.
            if (fields.Length > 0)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("UPDATE ");
                sql.Append(tableName);
                sql.Append(" SET ");
                sql.Append(fields.ToString());
                if (fieldSort.Length > 0)
                {
                    sql.Append(" WHERE ");
                    sql.Append(fieldSort.ToString());
                }
                return sql.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 產生 SQL UPDATE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="row">資料資料列。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <param name="columns">欄位名稱陣列。</param>
        /// <param name="isInclude">是否包含欄位名稱陣列。</param>
        /// <returns></returns>
        public virtual string CreateUpdateCommandText(string tableName, DataRow row, string[] primaryKeys, string[] columns, bool isInclude)
        {
            StringBuilder fields = new StringBuilder();
            StringBuilder fieldSort = new StringBuilder();
            ArrayList colsExcluding = new ArrayList();
            for (int i = 0; i < primaryKeys.Length; i++)
            {
                colsExcluding.Add(primaryKeys[i].ToLower());
            }
            colsExcluding.Sort();
            // Keys are excluded in both modes. With isInclude true, only the listed columns that
            // are not keys are set, in the listed order.
            if (isInclude)
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    // A listed column that is also a key is skipped, so keys are never assigned in
                    // SET.
                    if (colsExcluding.Contains(columns[i].ToLower()))
                    {
                        continue;
                    }
                    if (fields.Length > 0)
                    {
                        fields.Append(",");
                    }
                    fields.Append(FieldNameExpression(columns[i]));
                    fields.Append("=");
                    fields.Append(FieldValueExpression(row[columns[i]]));
                }
            }
            else
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    // In exclude mode, the listed columns join the keys in the same lower-cased
                    // list, so a column is skipped if it appears in either array.
                    colsExcluding.Add(columns[i].ToLower());
                }
                colsExcluding.Sort();
                for (int i = 0; i < row.Table.Columns.Count; i++)
                {
                    if (colsExcluding.Contains(row.Table.Columns[i].ColumnName.ToLower()))
                    {
                        continue;
                    }
                    if (fields.Length > 0)
                    {
                        fields.Append(",");
                    }
                    fields.Append(FieldNameExpression(row.Table.Columns[i].ColumnName));
                    fields.Append("=");
                    fields.Append(FieldValueExpression(row[i]));
                }
            }
            for (int i = 0; i < primaryKeys.Length; i++)
            {
                if (fieldSort.Length > 0)
                {
                    fieldSort.Append(" AND ");
                }
                fieldSort.Append(FieldNameExpression(primaryKeys[i]));
                fieldSort.Append("=");
                fieldSort.Append(FieldValueExpression(row[primaryKeys[i]]));
            }
            if (fields.Length > 0)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("UPDATE ");
                sql.Append(tableName);
                sql.Append(" SET ");
                sql.Append(fields.ToString());
                if (fieldSort.Length > 0)
                {
                    sql.Append(" WHERE ");
                    sql.Append(fieldSort.ToString());
                }
                return sql.ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 產生 SQL UPDATE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="rows">資料資料列陣列。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <returns></returns>
        public virtual string CreateUpdateCommandText(string tableName, DataRow[] rows, string[] primaryKeys)
        {
            StringBuilder sb = new StringBuilder();
            // Each row's UPDATE is followed by SplitString, including the last. Every row uses the
            // same key array.
            foreach (DataRow row in rows)
            {
                sb.Append(CreateUpdateCommandText(tableName, row, primaryKeys));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL UPDATE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="rows">資料資料列陣列。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <param name="columns">欄位名稱陣列。</param>
        /// <param name="isInclude">是否包含欄位名稱陣列。</param>
        /// <returns></returns>
        public virtual string CreateUpdateCommandText(string tableName, DataRow[] rows, string[] primaryKeys, string[] columns, bool isInclude)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in rows)
            {
                // Each row goes through the include/exclude UPDATE overload with the same keys,
                // columns and isInclude, and each result is followed by SplitString.
                sb.Append(CreateUpdateCommandText(tableName, row, primaryKeys, columns, isInclude));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL UPDATE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="table">資料表。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <returns></returns>
        public virtual string CreateUpdateCommandText(string tableName, DataTable table, string[] primaryKeys)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in table.Rows)
            {
                sb.Append(CreateUpdateCommandText(tableName, row, primaryKeys));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL UPDATE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="table">資料表。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <param name="columns">欄位名稱陣列。</param>
        /// <param name="isInclude">是否包含欄位名稱陣列。</param>
        /// <returns></returns>
        public virtual string CreateUpdateCommandText(string tableName, DataTable table, string[] primaryKeys, string[] columns, bool isInclude)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in table.Rows)
            {
                // Walks table.Rows in collection order, building one UPDATE per row with
                // SplitString after each.
                sb.Append(CreateUpdateCommandText(tableName, row, primaryKeys, columns, isInclude));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL DELETE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="row">資料資料列。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <returns></returns>
        public virtual string CreateDeleteCommandText(string tableName, DataRow row, params string[] primaryKeys)
        {
            StringBuilder fieldSort = new StringBuilder();
            // Each key becomes name=value, taking the value from the row, and the keys are joined
            // with AND.
            for (int i = 0; i < primaryKeys.Length; i++)
            {
                if (fieldSort.Length > 0)
                {
                    fieldSort.Append(" AND ");
                }
                fieldSort.Append(FieldNameExpression(primaryKeys[i]));
                fieldSort.Append("=");
                fieldSort.Append(FieldValueExpression(row[primaryKeys[i]]));
            }
            // An empty key list leaves no condition to write. In that case the method returns
            // TRUNCATE TABLE for the named table instead of a DELETE, and that statement removes
            // every row.
            if (fieldSort.Length > 0)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("DELETE FROM ");
                sql.Append(tableName);
                sql.Append(" WHERE ");
                sql.Append(fieldSort.ToString());
                return sql.ToString();
            }
            else
            {
                return "TRUNCATE TABLE " + tableName;
            }
        }
        /// <summary>
        /// 產生 SQL DELETE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="rows">資料資料列陣列。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <returns></returns>
        public virtual string CreateDeleteCommandText(string tableName, DataRow[] rows, string[] primaryKeys)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in rows)
            {
                // The key array is handed to the params overload as an ordinary array. Each row
                // gets its own DELETE followed by SplitString.
                sb.Append(CreateDeleteCommandText(tableName, row, primaryKeys));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL DELETE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="table">資料表。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <returns></returns>
        public virtual string CreateDeleteCommandText(string tableName, DataTable table, string[] primaryKeys)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in table.Rows)
            {
                // Walks table.Rows in collection order, building one DELETE per row from its key
                // values, with SplitString after each.
                sb.Append(CreateDeleteCommandText(tableName, row, primaryKeys));
                sb.Append(SplitString);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 產生 SQL DELETE 陳述式。
        /// </summary>
        /// <param name="tableName">資料表名稱。</param>
        /// <param name="primaryKeys">主索引鍵陣列。</param>
        /// <param name="values">欄位值陣列。</param>
        /// <returns></returns>
        public virtual string CreateDeleteCommandText(string tableName, string[] primaryKeys, object[] values)
        {
            StringBuilder fieldSort = new StringBuilder();
            // Keys and values pair up by index, so values needs at least as many entries as
            // primaryKeys. Example: keys {Id, Ver} with values {5, 2} give DELETE FROM T WHERE
            // [Id]=5 AND [Ver]=2 under a bracketing subclass.
            for (int i = 0; i < primaryKeys.Length; i++)
            {
                if (fieldSort.Length > 0)
                {
                    fieldSort.Append(" AND ");
                }
                fieldSort.Append(FieldNameExpression(primaryKeys[i]));
                fieldSort.Append("=");
                fieldSort.Append(FieldValueExpression(values[i]));
            }
            if (fieldSort.Length > 0)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("DELETE FROM ");
                sql.Append(tableName);
                sql.Append(" WHERE ");
                sql.Append(fieldSort.ToString());
                return sql.ToString();
            }
            else
            {
                // As in the row-based overload, an empty key array yields TRUNCATE TABLE for the
                // whole table.
                return "TRUNCATE TABLE " + tableName;
            }
        }
    }
}
