/*
 * Formats values as Visual FoxPro literals for the statement builder in CommandTextBuilder, while
 * leaving column names untouched. That builder calls these overrides for every column and
 * separates batched statements with a newline.
 */
using System;

namespace JalteRel.Data.CommandText
{
    /// <summary>
    /// Visual FoxPro 資料庫的 SQL 查詢敘述產生器。
    /// </summary>
    public class VisualFoxProCommandTextBuilder:CommandTextBuilder
    {
        /// <summary>
        /// 指令分割字串。
        /// </summary>
        public override string SplitString
        {
            get
            {
                return Environment.NewLine;
            }
        }
        /// <summary>
        /// 取得字串值。
        /// </summary>
        /// <param name="value">值。</param>
        /// <returns></returns>
        private string GetStringValue(string value)
        {
            return value.Replace("'", "''");
        }
        /// <summary>
        /// 取得欄位名稱。
        /// </summary>
        /// <param name="fieldName">欄位名稱。</param>
        /// <returns></returns>
        public override string FieldNameExpression(string fieldName)
        {
            // Names are written exactly as given, with no brackets or escaping, so a name
            // containing spaces or symbols appears bare.
            return fieldName;
        }
        /// <summary>
        /// 取得欄位值。
        /// </summary>
        /// <param name="value">欄位值。</param>
        /// <returns></returns>
        public override string FieldValueExpression(object value)
        {
            if (value == DBNull.Value)
            {
                return "NULL";
            }
            else if (value.GetType() == typeof(DateTime))
            {
                // Dates use the {^...} literal form with a fixed pattern in invariant culture, so
                // the text does not depend on the machine's date settings. Fractions of a second
                // are dropped.
                return "{^" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "}";
            }
            else if (value.GetType() == typeof(string) || value.GetType() == typeof(char))
            {
                return "'" + GetStringValue(Convert.ToString(value)) + "'";
            }
            else if (value.GetType() == typeof(bool))
            {
                // Booleans become the FoxPro logical literals .T. and .F..
                return (bool)value ? ".T." : ".F.";
            }
            else
            {
                // Numbers and remaining types go out unquoted, formatted in invariant culture,
                // with any single quote doubled.
                return GetStringValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
