using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using JalteRel.Data;
using JalteRel.Excel2003.ExcelOperation;
using JalteRel.Excel2003.ExcelReport;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace JalteRel.Excel2003.Tests
{
    public class ReportTests
    {
        private const string Provider = "JalteRel.Data.SQLite.SQLiteDatabase";
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string dbFile;

        /// <summary>A template (header, a bordered row for the data, a total row), its data in SQLite and the configuration joining them.</summary>
        public ReportTests()
        {
            Directory.CreateDirectory(folder);
            dbFile = Path.Combine(folder, "data.db");
            Database db = DatabaseFactory.CreateDatabase(Provider, "Data Source=" + dbFile);
            db.ExecuteCommand(CommandType.Text, "create table goods(name text, amount real, kind integer); create table log(note text)");
            db.ExecuteCommand(CommandType.Text, "insert into goods values('钢材', 30, 1), ('服装', 10, 1), ('茶叶', 20, 1), ('玩具', 5, 2)");

            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("报表");
            sheet.CreateRow(0).CreateCell(0).SetCellValue("名称");
            ICellStyle bordered = book.CreateCellStyle();
            bordered.BorderBottom = BorderStyle.Thin;
            IRow row = sheet.CreateRow(1);
            row.CreateCell(0).CellStyle = bordered;
            row.CreateCell(1).CellStyle = bordered;
            sheet.CreateRow(2).CreateCell(0).SetCellValue("合计");
            using (FileStream fs = File.Create(Path.Combine(folder, "goods.xls"))) book.Write(fs);

            File.WriteAllText(Path.Combine(folder, "goods.xml"), @"<?xml version=""1.0"" encoding=""utf-8""?>
<ReportConfiguration Name=""goods"" ExcelFile=""goods.xls"">
  <ConnectionStrings><ConnectionString Name=""db""><Parameters><Parameter Name=""Data Source"" Value=""" + dbFile + @""" /></Parameters></ConnectionString></ConnectionStrings>
  <DataSourceSettings><DataSourceSetting Name=""s""><Parameters><Parameter Name=""kind"" Text=""类别"" Value=""1"" Type=""Number"" /></Parameters><Filters /></DataSourceSetting></DataSourceSettings>
  <DataSources><DataSource Name=""goods"" ProviderName=""" + Provider + @""" ConnectionString=""db"" DataSourceSetting=""s"">
    <StartCode>insert into log values('start')</StartCode>
    <DataCode>select name, amount from goods where kind = @kind and {@Filter} order by amount</DataCode>
    <EndCode>insert into log values(@ReportGuidCode)</EndCode>
  </DataSource></DataSources>
  <Sheets><Sheet Name=""报表""><Cells>
    <Cell Name=""name"" RowIndex=""1"" ColumnIndex=""0"" DefaultValue="""" DataSource=""goods"" DataField=""name"" />
    <Cell Name=""amount"" RowIndex=""1"" ColumnIndex=""1"" DefaultValue="""" DataSource=""goods"" DataField=""amount"" DataType=""Number"" />
    <Cell Name=""total"" RowIndex=""2"" ColumnIndex=""1"" DefaultValue=""=SUM(B2:B4)"" DataSource="""" DataField="""" />
  </Cells></Sheet></Sheets>
</ReportConfiguration>");
        }

        private DataTable Log()
        {
            return DatabaseFactory.CreateDatabase(Provider, "Data Source=" + dbFile).ExecuteDataTable(CommandType.Text, "select note from log", "log");
        }

        [Fact]
        public void SaveAsFillsTheTemplateFromSQLiteIntoAnXls()
        {
            Report report = new Report(Path.Combine(folder, "goods.xml"));
            string file = Path.Combine(folder, "out.xls");

            new ReportFactory(report).SaveAs(file);

            ISheet sheet;
            using (FileStream fs = File.OpenRead(file)) sheet = new HSSFWorkbook(fs).GetSheet("报表");
            Assert.Equal("名称", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal(new[] { "服装", "茶叶", "钢材" }, new[] { 1, 2, 3 }.Select(r => sheet.GetRow(r).GetCell(0).StringCellValue));
            Assert.Equal(30.0, sheet.GetRow(3).GetCell(1).NumericCellValue);
            Assert.Equal(BorderStyle.Thin, sheet.GetRow(3).GetCell(1).CellStyle.BorderBottom);
            Assert.Equal("合计", sheet.GetRow(4).GetCell(0).StringCellValue);
            Assert.Equal("SUM(B2:B4)", sheet.GetRow(4).GetCell(1).CellFormula);
            Assert.Equal(new object[] { "start", report.GuidCode }, Log().Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void SaveAsLeavesANullNumberBlank()
        {
            DatabaseFactory.CreateDatabase(Provider, "Data Source=" + dbFile).ExecuteCommand(CommandType.Text, "insert into goods values('丝绸', null, 1)");
            string file = Path.Combine(folder, "out.xls");

            new ReportFactory(new Report(Path.Combine(folder, "goods.xml"))).SaveAs(file);

            ISheet sheet;
            using (FileStream fs = File.OpenRead(file)) sheet = new HSSFWorkbook(fs).GetSheet("报表");
            Assert.Equal("丝绸", sheet.GetRow(1).GetCell(0).StringCellValue);
            Assert.Equal(CellType.Blank, sheet.GetRow(1).GetCell(1).CellType);
            Assert.Equal(30.0, sheet.GetRow(4).GetCell(1).NumericCellValue);
        }

        [Fact]
        public void SaveAsCopiesATemplateRowWithAnUndefinedCell()
        {
            HSSFWorkbook book;
            using (FileStream fs = File.OpenRead(Path.Combine(folder, "goods.xls"))) book = new HSSFWorkbook(fs);
            IRow row = book.GetSheet("报表").GetRow(1);
            row.RemoveCell(row.GetCell(0));
            using (FileStream fs = File.Create(Path.Combine(folder, "goods.xls"))) book.Write(fs);
            string file = Path.Combine(folder, "out.xls");

            new ReportFactory(new Report(Path.Combine(folder, "goods.xml"))).SaveAs(file);

            ISheet sheet;
            using (FileStream fs = File.OpenRead(file)) sheet = new HSSFWorkbook(fs).GetSheet("报表");
            Assert.Equal(new[] { "服装", "茶叶", "钢材" }, new[] { 1, 2, 3 }.Select(r => sheet.GetRow(r).GetCell(0).StringCellValue));
            Assert.Equal(BorderStyle.Thin, sheet.GetRow(3).GetCell(1).CellStyle.BorderBottom);
        }

        [Fact]
        public void AConfigurationNamedWithoutAFolderFindsTheWorkbookBesideIt()
        {
            string current = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(folder);
            try
            {
                new ReportFactory(new Report("goods.xml")).SaveAs(Path.Combine(folder, "out.xls"));
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }

            ISheet sheet;
            using (FileStream fs = File.OpenRead(Path.Combine(folder, "out.xls"))) sheet = new HSSFWorkbook(fs).GetSheet("报表");
            Assert.Equal("钢材", sheet.GetRow(3).GetCell(0).StringCellValue);
        }

        [Fact]
        public void SaveAsOfAReportCollectionWritesTheMergedFile()
        {
            string file = Path.Combine(folder, "both.xls");
            ReportCollection reports = new ReportCollection();
            reports.Add(new Report(Path.Combine(folder, "goods.xml")));
            reports.Add(new Report(Path.Combine(folder, "goods.xml")));
            ReportFactory factory = new ReportFactory(reports, true);

            factory.SaveAs(file);
            factory.Close();

            using (FileStream fs = File.OpenRead(file))
            {
                HSSFWorkbook book = new HSSFWorkbook(fs);
                Assert.Equal(2, book.NumberOfSheets);
                Assert.Equal("钢材", book.GetSheetAt(1).GetRow(3).GetCell(0).StringCellValue);
            }
        }

        [Fact]
        public void ShowFillsTheTemplateInExcel()
        {
            ReportFactory factory = new ReportFactory(new Report(Path.Combine(folder, "goods.xml")));

            factory.Show();

            ExcelApplication excel = (ExcelApplication)typeof(ReportFactory).GetField("ExcelObj", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(factory);
            Worksheet sheet = excel.Workbooks[0].Worksheets[0];
            Assert.True(factory.Visible);
            Assert.Equal("茶叶", sheet.Cells[2, 0].Value);
            Assert.Equal(30.0, sheet.Cells[3, 1].Value);
            Assert.Equal("合计", sheet.Cells[4, 0].Value);
            Assert.Equal(XlLineStyle.xlContinuous, sheet.Cells[3, 1].Borders[XlBordersIndex.xlEdgeBottom].LineStyle);
            factory.Close();
        }

        /// <summary>The notice shown while a report reads its data, with its (placeholder) picture.</summary>
        [Fact]
        public void StatusFormShows()
        {
            StatusForm form = new StatusForm();
            form.Show();

            Assert.True(form.Visible);
            Assert.NotNull(((System.Windows.Forms.PictureBox)typeof(StatusForm).GetField("PictureBox1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Image);
            form.Close();
        }
    }
}
