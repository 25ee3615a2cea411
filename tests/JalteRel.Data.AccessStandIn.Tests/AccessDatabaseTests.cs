using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using Xunit;

namespace JalteRel.Data.AccessStandIn.Tests
{
    public class AccessDatabaseTests
    {
        private const string Provider = "JalteRel.Data.AccessStandIn.AccessDatabase, JalteRel.Data.AccessStandIn";

        // As the programs do: an Access file name with Windows separators; the file does not exist yet.
        private static Database CreateDatabase()
        {
            string file = Path.GetTempPath() + "\\" + Guid.NewGuid() + ".mdb";
            return DatabaseFactory.CreateDatabase(Provider, "", file, "", "pw", DatabaseType.Access);
        }

        [Theory]
        [InlineData("select iif(isnull(name),'',name) from t where id=1", "")]
        [InlineData("select iif(isnull(name),'',name) from t where id=2", "abcd")]
        [InlineData("select count(*) from t where d>=#2020-01-05# and d<#2020-01-05 12:00:00#", "1")]
        [InlineData("select val(format(n*1000,\"0.00\")) from t where id=1", "2675.46")]
        [InlineData("select sum(val(format(n,\"0.00\"))) from t", "3.69")]
        [InlineData("select dateadd(\"d\",90,d) from t where id=1", "2020-04-04 00:00:00")]
        [InlineData("select datediff(\"d\",d,#2020-01-15 08:00:00#) from t where id=1", "10")]
        [InlineData("select count(*) from t where d<date()", "2")]
        [InlineData("select left(name,2) + '|' + right(name,3) + '|' + mid(name,2,2) from t where id=2", "ab|bcd|bc")]
        [InlineData("select '*' + [name] + '*' from t where id=2", "*abcd*")]
        [InlineData("select count(*) from ((t inner join t as u on t.id=u.id) left join t as v on v.id=t.id+1)", "2")]
        [InlineData("select top 1 id from t order by id desc", "2")]
        public void AccessConstructsGiveAccessValues(string sql, string expected)
        {
            Database db = CreateDatabase();
            db.ExecuteCommand(CommandType.Text, "create table t(id int, name text, d datetime, n double)");
            db.ExecuteCommand(CommandType.Text, "insert into t values(1,null,#2020-01-05 00:00:00#,2.675456)");
            db.ExecuteCommand(CommandType.Text, "insert into t values(2,\"abcd\",#2020-01-06 00:00:00#,1.005)");

            Assert.Equal(expected, Convert.ToString(db.ExecuteScalar(CommandType.Text, sql), CultureInfo.InvariantCulture));
        }

        [Fact]
        public void NewDatabaseHoldsEveryTableViewAndTheVersion()
        {
            Database db = CreateDatabase();
            string[] names = db.ExecuteDataTable(CommandType.Text, "select name from sqlite_master where type in ('table','view')", "t")
                .Rows.Cast<DataRow>().Select(r => (string)r["name"]).ToArray();
            foreach (string name in ("information bicode bicode_sub bzcode cjcode dqcode dwcode gbcode gbcode_wg gkcode jhcode kacode tdcode "
                + "yscode ywlx cmcode cmcode_kz swcmcode ghqyxx bgd zyfp hxd cksh tssb tssb_jh tssb_ck tssb_sh hwck hwck_sub hwck_cj "
                + "ckfp ckfp_sub qqsq_sc qqsq_sub_sc bbgd bbgd_sub v_bgdmx v_hxd v_tsjhb_cd v_tssb_cd").Split(' '))
                Assert.Contains(name, names);
            Assert.Equal("1.0.22.0520", db.ExecuteScalar(CommandType.Text, "select value from information where name='version'"));

            // A date written as the code writes it comes back as a date, and the view's names are never null.
            db.ExecuteCommand(CommandType.Text, new AccessCommandTextBuilder().CreateInsertCommandText("bgd",
                new[] { "cpcode", "bsm", "bgd_no", "lj_date", "bg_qnt" }, new object[] { "c", "b", "01", new DateTime(2020, 1, 5), 2.5 }));
            DataRow row = db.ExecuteDataTable(CommandType.Text, "select v_bgdmx.* from v_bgdmx where (v_bgdmx.cpcode='c') and (v_bgdmx.bsm='b')", "bgdmx").Rows[0];
            Assert.Equal(new DateTime(2020, 1, 5), row["lj_date"]);
            Assert.Equal(2.5, row["bg_qnt"]);
            Assert.Equal("", row["dwname2"]);
        }

        /// <summary>
        /// A date given as text, in the form of the culture (as 011's CmcodeUpdateForm puts a DateTime into the string
        /// column of the data set it read from cmcode.xml), is stored into a date/time column as a date, as Jet does.
        /// </summary>
        [Fact]
        public void ADateGivenAsTextIsStoredAsADate()
        {
            Database db = CreateDatabase();
            DataTable cmcode = new DataTable();
            foreach (string column in new[] { "code", "st_date", "end_date", "zssl_set" }) cmcode.Columns.Add(column, typeof(string));
            DataRow row = cmcode.Rows.Add("6109100010", new DateTime(2024, 1, 1), new DateTime(2024, 6, 30), "9");
            db.ExecuteCommand(CommandType.Text, new AccessCommandTextBuilder().CreateInsertCommandText("cmcode", row));
            row["end_date"] = new DateTime(2099, 12, 31);
            db.ExecuteCommand(CommandType.Text, new AccessCommandTextBuilder().CreateUpdateCommandText("cmcode", row, new[] { "code" }, new[] { "end_date" }, true));

            Assert.Equal("9", db.ExecuteScalar(CommandType.Text, "select zssl_set from cmcode where code like '6109100010%' and st_date<=#2026-03-01# and end_date>=#2026-03-01#"));
            Assert.Equal(new DateTime(2024, 1, 1), db.ExecuteDataTable(CommandType.Text, "select * from cmcode", "cmcode").Rows[0]["st_date"]);
        }
    }
}
