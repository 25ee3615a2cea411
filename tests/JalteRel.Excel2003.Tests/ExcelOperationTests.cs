using System;
using System.IO;
using JalteRel.Excel2003.ExcelOperation;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace JalteRel.Excel2003.Tests
{
    public class ExcelOperationTests
    {
        [Fact]
        public void WritesCellsRangesAndStylesSavesAndReadsBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            ExcelApplication app = new ExcelApplication();
            app.SheetsInNewWorkbook = 2;
            Workbook book = app.Workbooks.Add();
            Style title = book.Styles.Add("Title");
            title.Font.Bold = true;
            title.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            Worksheet sheet = book.Worksheets[1];
            sheet.Name = "数据";
            sheet.Cells[0, 0, 0, 1].Style = title;
            sheet.Cells[0, 0, 0, 1].Value = new object[,] { { "名称", "金额" } };
            sheet.Cells[1, 0, 2, 1].Value = new object[,] { { "甲", 1.5 }, { "乙", 2 } };
            sheet.Cells[3, 1].Value = "=SUM(B2:B3)";
            sheet.Columns[0, 1].ColumnWidth = 20;
            sheet.Columns[0, 1].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignRight;
            book.SaveAs(file, XlSaveAsAccessMode.xlNoChange);
            app.Close();

            app = new ExcelApplication();
            sheet = app.Workbooks.Open(file, false).Worksheets["数据"];
            Assert.Equal(1, sheet.Index);
            Assert.Equal("金额", sheet.Cells[0, 1].Value);
            Assert.Equal(2.0, sheet.Cells[2, 1].Value);
            Assert.Equal("=SUM(B2:B3)", sheet.Cells[3, 1].Formula);
            Assert.True(sheet.Cells[0, 0].Font.Bold);
            Assert.Equal(20, sheet.Columns[0, 1].ColumnWidth);
            Assert.Equal(XlHAlign.xlHAlignRight, sheet.Cells[2, 1].HorizontalAlignment);
            Assert.Equal(XlLineStyle.xlContinuous, sheet.Cells[0, 1].Borders[XlBordersIndex.xlEdgeBottom].LineStyle);
            app.Close();
        }

        [Fact]
        public void DeletingAMovedSheetDeletesThatSheet()
        {
            ExcelApplication app = new ExcelApplication();
            app.SheetsInNewWorkbook = 3;
            Workbook book = app.Workbooks.Add();
            string first = book.Worksheets[0].Name, second = book.Worksheets[1].Name;
            Worksheet third = book.Worksheets[2];
            third.Move(book.Worksheets[0], true);

            third.Delete();

            Microsoft.Office.Interop.Excel.Sheets sheets = book.ComObject.Worksheets;
            Assert.Equal(2, sheets.Count);
            Assert.Equal(first, ((Microsoft.Office.Interop.Excel.Worksheet)sheets[1]).Name);
            Assert.Equal(second, ((Microsoft.Office.Interop.Excel.Worksheet)sheets[2]).Name);
            app.Close();
        }

        [Fact]
        public void InsertedRowsTakeACopiedRowWithItsBordersAndShiftedFormulas()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            ExcelApplication app = new ExcelApplication();
            app.SheetsInNewWorkbook = 1;
            Worksheet sheet = app.Workbooks.Add().Worksheets[0];
            sheet.Cells[0, 0].Value = 3;
            sheet.Cells[0, 1].Value = "=A1*2";
            sheet.Cells[0, 1].Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            sheet.Cells[1, 0].Value = "end";
            sheet.Cells[1, 0, 2, 1].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown);
            sheet.Cells[0, 0, 0, 1].EntireRow.Copy(sheet.Cells[1, 0, 2, 1].EntireRow);
            sheet.Cells[0, 0, 2, 1].Borders.ParseStyle(sheet.Cells[0, 1].Borders);
            app.Workbooks[0].SaveAs(file, XlSaveAsAccessMode.xlNoChange);
            app.Close();

            using (FileStream fs = File.OpenRead(file))
            {
                ISheet s = new HSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal("end", s.GetRow(3).GetCell(0).StringCellValue);
                Assert.Equal("A3*2", s.GetRow(2).GetCell(1).CellFormula);
                Assert.Equal(BorderStyle.Thin, s.GetRow(2).GetCell(1).CellStyle.BorderLeft);
                Assert.Equal(BorderStyle.Thin, s.GetRow(1).GetCell(0).CellStyle.BorderLeft);
            }
        }
    }
}
