// Part of the Access stand-in: turns the Access SQL the code sends into SQLite SQL and supplies,
// as SQLite functions, the Access functions that SQL calls (isnull, val, format, dateadd,
// datediff, left, right, mid, date; SQLite has iif itself) and cdate, which the triggers of the
// datetime columns call.
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace JalteRel.Data.AccessStandIn
{
    internal static class AccessSql
    {
        /// <summary>
        /// How dates are stored: the form AccessCommandTextBuilder writes them in, so they compare as text.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Function names that are keywords in SQLite; a call to one is written as [name](...).
        /// </summary>
        private static readonly string[] KeywordFunctions = { "isnull", "left", "right" };

        /// <summary>
        /// Looks ahead from a position: a string literal, an opening parenthesis, a count.
        /// </summary>
        private static readonly Regex Quote = new Regex("\\G\\s*['\"]"), OpenParen = new Regex("\\G\\s*\\("), Count = new Regex("\\G\\s+(\\d+)");

        /// <summary>
        /// Rewrites outside the string literals: #date# becomes 'yyyy-MM-dd HH:mm:ss', "text"
        /// becomes 'text', + beside a string literal becomes ||, isnull(/left(/right( are bracketed,
        /// select top N becomes a closing limit N. [names] and parenthesised joins are SQLite already.
        /// </summary>
        public static string ToSQLite(string sql)
        {
            StringBuilder result = new StringBuilder(sql.Length + 16);
            bool afterString = false;
            string lastWord = "", limit = "";
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int end;
                if (c == '\'' || c == '"')
                {
                    end = i + 1;
                    while (end < sql.Length && (sql[end] != c || (end + 1 < sql.Length && sql[end + 1] == c)))
                        end += sql[end] == c ? 2 : 1;
                    string text = sql.Substring(i + 1, Math.Min(end, sql.Length) - i - 1).Replace(new string(c, 2), c.ToString());
                    result.Append('\'').Append(text.Replace("'", "''")).Append('\'');
                    i = end + 1;
                    afterString = true;
                    continue;
                }
                DateTime date;
                if (c == '#' && (end = sql.IndexOf('#', i + 1)) > 0
                    && DateTime.TryParse(sql.Substring(i + 1, end - i - 1), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    result.Append('\'').Append(date.ToString(DateFormat, CultureInfo.InvariantCulture)).Append('\'');
                    i = end + 1;
                }
                else if (c == '[' && (end = sql.IndexOf(']', i)) > 0)
                {
                    result.Append(sql, i, end + 1 - i);
                    i = end + 1;
                }
                else if (c == '+' && (afterString || Quote.IsMatch(sql, i + 1)))
                {
                    result.Append("||");
                    i++;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    end = i;
                    while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_')) end++;
                    string word = sql.Substring(i, end - i);
                    Match top;
                    if (lastWord == "select" && word.ToLowerInvariant() == "top" && (top = Count.Match(sql, end)).Success)
                    {
                        limit = " limit " + top.Groups[1].Value;
                        i = end + top.Length;
                        continue;
                    }
                    if (Array.IndexOf(KeywordFunctions, word.ToLowerInvariant()) >= 0 && OpenParen.IsMatch(sql, end))
                        word = "[" + word + "]";
                    result.Append(word);
                    i = end;
                    lastWord = word.ToLowerInvariant();
                    afterString = false;
                    continue;
                }
                else
                {
                    result.Append(c);
                    i++;
                    if (char.IsWhiteSpace(c)) continue;
                }
                afterString = false;
                lastWord = "";
            }
            return result.ToString() + limit;
        }

        /// <summary>
        /// Binds the Access functions to an open connection. A NULL argument gives NULL as in
        /// Access; isnull gives Access's True, -1.
        /// </summary>
        public static void BindFunctions(SQLiteConnection connection)
        {
            Bind(connection, "isnull", 1, a => a[0] is DBNull ? -1L : 0L);
            Bind(connection, "val", 1, a => a[0] is DBNull ? a[0] : Val(a[0]));
            Bind(connection, "format", 2, a => a[0] is DBNull ? a[0] : Format(a[0], Convert.ToString(a[1])));
            Bind(connection, "dateadd", 3, a => a[2] is DBNull ? a[2] : ToDate(a[2]).AddDays(Convert.ToInt32(a[1]) * Days(a[0])).ToString(DateFormat, CultureInfo.InvariantCulture));
            Bind(connection, "datediff", 3, a => a[1] is DBNull || a[2] is DBNull ? DBNull.Value : (object)(long)((ToDate(a[2]).Date - ToDate(a[1]).Date).Days / Days(a[0])));
            Bind(connection, "left", 2, a => a[0] is DBNull ? a[0] : Mid(a[0], 1, Convert.ToInt32(a[1])));
            Bind(connection, "right", 2, a => a[0] is DBNull ? a[0] : Mid(a[0], Math.Max(1, Text(a[0]).Length - Convert.ToInt32(a[1]) + 1), Convert.ToInt32(a[1])));
            Bind(connection, "mid", 3, a => a[0] is DBNull ? a[0] : Mid(a[0], Convert.ToInt32(a[1]), Convert.ToInt32(a[2])));
            Bind(connection, "date", 0, a => DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture));
            Bind(connection, "cdate", 1, a => CDate(a[0]));
        }

        private static void Bind(SQLiteConnection connection, string name, int arguments, Func<object[], object> body)
        {
            connection.BindFunction(new SQLiteFunctionAttribute(name, arguments, FunctionType.Scalar), new AccessFunction(body));
        }

        /// <summary>
        /// Val: the number at the start of the text, spaces ignored; 0 when there is none.
        /// </summary>
        private static double Val(object value)
        {
            Match number = Regex.Match(Regex.Replace(Text(value), "\\s", ""), "^[+-]?(\\d+\\.?\\d*|\\.\\d+)([eE][+-]?\\d+)?");
            return number.Success ? double.Parse(number.Value, CultureInfo.InvariantCulture) : 0d;
        }

        /// <summary>
        /// Format of a number with a pattern such as "0.00": rounded half away from zero on its
        /// decimal digits, as Access does.
        /// </summary>
        private static object Format(object value, string pattern)
        {
            decimal number;
            if (!decimal.TryParse(Text(value), NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return Text(value);
            return number.ToString(pattern, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Mid: count characters from the 1-based start.
        /// </summary>
        private static string Mid(object value, int start, int count)
        {
            string text = Text(value);
            if (start > text.Length) return "";
            return text.Substring(start - 1, Math.Min(count, text.Length - start + 1));
        }

        /// <summary>
        /// The dateadd/datediff interval in days; the code uses "d" only.
        /// </summary>
        private static int Days(object interval)
        {
            if (Convert.ToString(interval).ToLowerInvariant() != "d") throw new NotSupportedException("interval " + interval);
            return 1;
        }

        /// <summary>
        /// CDate of a text: the date it reads as in the culture (Jet reads it in the system's), stored in the
        /// stand-in's form; a text that is no date, and any other value, stays as it is.
        /// </summary>
        private static object CDate(object value)
        {
            DateTime date;
            if (value is string && DateTime.TryParse((string)value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                return date.ToString(DateFormat, CultureInfo.InvariantCulture);
            return value;
        }

        private static DateTime ToDate(object value)
        {
            return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        private static string Text(object value)
        {
            return Convert.ToString(value is double ? (decimal)(double)value : value, CultureInfo.InvariantCulture);
        }

        private class AccessFunction : SQLiteFunction
        {
            private readonly Func<object[], object> body;

            public AccessFunction(Func<object[], object> body)
            {
                this.body = body;
            }

            public override object Invoke(object[] args)
            {
                return body(args);
            }
        }
    }
}
