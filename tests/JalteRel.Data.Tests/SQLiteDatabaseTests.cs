using System;
using System.Data;
using System.Data.Common;
using System.IO;
using JalteRel.Data;
using Xunit;

namespace JalteRel.Data.Tests
{
    public class SQLiteDatabaseTests
    {
        private static Database CreateDatabase()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Database db = DatabaseFactory.CreateDatabase("JalteRel.Data.SQLite.SQLiteDatabase", "", file, "", "", DatabaseType.SQLite);
            db.ExecuteCommand(CommandType.Text, "create table t(id integer, name text)");
            return db;
        }

        [Fact]
        public void CommandsQueriesAndParametersRunOnAFile()
        {
            Database db = CreateDatabase();
            DbCommand insert = db.CreateCommand(CommandType.Text, "insert into t values(@id, @name)",
                new[] { db.CreateParameter("id", 1), db.CreateParameter("@name", "出口") });
            Assert.Equal(1, db.ExecuteCommand(insert));
            db.ExecuteCommand(CommandType.Text, "insert into t values(2, null)");

            DataTable table = db.ExecuteDataTable(CommandType.Text, "select * from t order by id", "t");
            Assert.Equal("出口", table.Rows[0]["name"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["name"]);
            Assert.Equal(2L, db.ExecuteScalar(CommandType.Text, "select count(*) from t"));
        }

        [Fact]
        public void TransactionCommitsAndRollsBack()
        {
            Database db = CreateDatabase();
            db.BeginTransaction();
            db.ExecuteCommand(CommandType.Text, "insert into t values(1,'a')");
            db.RollbackTransaction();
            db.BeginTransaction();
            db.ExecuteCommand(CommandType.Text, "insert into t values(2,'b')");
            db.CommitTransaction();

            DataTable table = db.ExecuteDataTable(CommandType.Text, "select id from t", "t");
            Assert.Single(table.Rows);
            Assert.Equal(2L, table.Rows[0]["id"]);
        }
    }
}
