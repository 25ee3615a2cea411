using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using JalteRel.Excel2003.ExcelExport;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using Xunit;

namespace JalteRel.Excel2003.Tests
{
    public class ExportTests
    {
        private static ISheet Read(string file)
        {
            using (FileStream fs = File.OpenRead(file)) return new HSSFWorkbook(fs).GetSheetAt(0);
        }

        private static string Text(ISheet sheet, int row, int column)
        {
            return sheet.GetRow(row).GetCell(column).StringCellValue;
        }

        [Fact]
        public void ListViewGoesToAnXlsFileWithItsHeaderValuesAndAlignment()
        {
            ListView view = new ListView { Name = "goods" };
            view.Columns.Add("名称", 86);
            view.Columns.Add("数量", 86, HorizontalAlignment.Right);
            view.Items.Add(new ListViewItem(new[] { "钢材", "12" }));
            view.Items.Add(new ListViewItem(new[] { "服装", "30" }));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

            new Export().ExportFile(view, file);

            ISheet sheet = Read(file);
            Assert.Equal("goods", sheet.SheetName);
            Assert.Equal("数量", Text(sheet, 0, 1));
            Assert.Equal("服装", Text(sheet, 2, 0));
            Assert.Equal("30", Text(sheet, 2, 1));
            Assert.Equal(BorderStyle.Thin, sheet.GetRow(0).GetCell(0).CellStyle.BorderTop);
            Assert.Equal(NPOI.SS.UserModel.HorizontalAlignment.Right, sheet.GetRow(1).GetCell(1).CellStyle.Alignment);
            Assert.Equal(10 * 256, sheet.GetColumnWidth(0));
        }

        [Fact]
        public void DataGridViewGoesToAnXlsFileWithItsHeaderAndValues()
        {
            DataGridView view = new DataGridView { Name = "grid", AllowUserToAddRows = false };
            view.Columns.Add("no", "报关单号");
            view.Columns.Add("amt", "金额");
            view.Rows.Add("0001", 12.5);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

            new Export().ExportFile(view, file);

            ISheet sheet = Read(file);
            Assert.Equal("grid", sheet.SheetName);
            Assert.Equal("金额", Text(sheet, 0, 1));
            Assert.Equal("0001", Text(sheet, 1, 0));
            Assert.Equal("12.5", Text(sheet, 1, 1));
            Assert.Null(sheet.GetRow(2));
        }

        [Fact]
        public void DataTableGoesToAnXlsFileWithItsCaptionsAndValues()
        {
            DataTable table = new DataTable("bgd");
            table.Columns.Add("no").Caption = "报关单号";
            table.Columns.Add("qnt", typeof(int));
            table.Rows.Add("0001", 3);
            table.Rows.Add("0002", DBNull.Value);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

            new Export().ExportFile(table, file);

            ISheet sheet = Read(file);
            Assert.Equal("bgd", sheet.SheetName);
            Assert.Equal("报关单号", Text(sheet, 0, 0));
            Assert.Equal("qnt", Text(sheet, 0, 1));
            Assert.Equal("3", Text(sheet, 1, 1));
            Assert.Equal("", Text(sheet, 2, 1));
        }
    }
}
