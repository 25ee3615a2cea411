using System;
using System.Data;
using System.IO;
using JalteRel.Data;
using Xunit;

namespace JalteRel.Data.Tests
{
    public class SQLiteDatabaseTests
    {
        [Fact]
        public void FactoryCreatesProviderByTypeName()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Database db = DatabaseFactory.CreateDatabase("JalteRel.Data.SQLite.SQLiteDatabase", "", file, "", "", DatabaseType.SQLite);
            db.ExecuteCommand(CommandType.Text, "create table t(id integer, name text)");
            db.ExecuteCommand(CommandType.Text, "insert into t values(1,'出口')");
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select * from t", "t");
            Assert.Equal("出口", table.Rows[0]["name"]);
        }
    }
}
