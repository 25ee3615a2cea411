using System;
using System.Data;
using System.Globalization;
using System.Threading;
using JalteRel.Data.CommandText;
using Xunit;

namespace JalteRel.Data.Tests
{
    public class CommandTextBuilderTests
    {
        [Theory]
        [InlineData(typeof(SqlCommandTextBuilder), "[a]]b]", "'2024-05-06 07:08:09'", "'2024-05-06 00:00:00'", "1")]
        [InlineData(typeof(SQLiteCommandTextBuilder), "[a]]b]", "'2024-05-06 07:08:09'", "'2024-05-06'", "1")]
        [InlineData(typeof(AccessCommandTextBuilder), "[a]]b]", "#2024-05-06 07:08:09#", "#2024-05-06 00:00:00#", "-1")]
        [InlineData(typeof(VisualFoxProCommandTextBuilder), "a]b", "{^2024-05-06 07:08:09}", "{^2024-05-06 00:00:00}", ".T.")]
        public void ExpressionsFollowEachDialect(Type builderType, string name, string dateTime, string date, string boolean)
        {
            CommandTextBuilder builder = (CommandTextBuilder)Activator.CreateInstance(builderType);
            Assert.Equal(name, builder.FieldNameExpression("a]b"));
            Assert.Equal(dateTime, builder.FieldValueExpression(new DateTime(2024, 5, 6, 7, 8, 9)));
            Assert.Equal(date, builder.FieldValueExpression(new DateTime(2024, 5, 6)));
            Assert.Equal(boolean, builder.FieldValueExpression(true));
            Assert.Equal("'O''Brien'", builder.FieldValueExpression("O'Brien"));
            Assert.Equal("NULL", builder.FieldValueExpression(DBNull.Value));
            Assert.Equal("12.5", builder.FieldValueExpression(12.5m));
        }

        [Theory]
        [InlineData(typeof(SqlCommandTextBuilder))]
        [InlineData(typeof(SQLiteCommandTextBuilder))]
        [InlineData(typeof(AccessCommandTextBuilder))]
        [InlineData(typeof(VisualFoxProCommandTextBuilder))]
        public void NumbersAndDatesAreWrittenAlikeInEveryCulture(Type builderType)
        {
            CommandTextBuilder builder = (CommandTextBuilder)Activator.CreateInstance(builderType);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal("12.5", builder.FieldValueExpression(12.5m));
                Assert.Equal("0.25", builder.FieldValueExpression(0.25d));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("th-TH");
                Assert.Contains("2024-05-06 07:08:09", builder.FieldValueExpression(new DateTime(2024, 5, 6, 7, 8, 9)));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void InsertUpdateDeleteTextFromARow()
        {
            DataTable table = new DataTable();
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("memo", typeof(string));
            DataRow row = table.Rows.Add(7, "报关单", DBNull.Value);
            CommandTextBuilder builder = new AccessCommandTextBuilder();

            Assert.Equal("INSERT INTO bgd([id],[name],[memo]) VALUES (7,'报关单',NULL)", builder.CreateInsertCommandText("bgd", row));
            Assert.Equal("INSERT INTO bgd([name]) VALUES ('报关单')", builder.CreateInsertCommandText("bgd", row, new[] { "name" }, true));
            Assert.Equal("UPDATE bgd SET [name]='报关单',[memo]=NULL WHERE [id]=7", builder.CreateUpdateCommandText("bgd", row, new[] { "id" }));
            Assert.Equal("DELETE FROM bgd WHERE [id]=7", builder.CreateDeleteCommandText("bgd", row, new[] { "id" }));
            Assert.Equal("DELETE FROM bgd WHERE [id]=7;", builder.CreateDeleteCommandText("bgd", table, new[] { "id" }));
            Assert.Equal("TRUNCATE TABLE bgd", builder.CreateDeleteCommandText("bgd", row, new string[0]));
        }
    }
}
