/*
 * Copies the columns and rows of a ListView, DataGridView or DataTable into the single worksheet
 * of a new Excel workbook. It then either saves the workbook to a file and closes Excel, or shows
 * Excel with the data left open. The constructor starts the application, adds one workbook and
 * creates the header and detail styles. Each public call runs one WriteData overload to fill the
 * sheet, then SaveFile or the Visible switch. WriteData builds the header and body as string
 * arrays and writes each in one range assignment, with row 0 holding headers and rows 1 to the
 * item count holding data.
 */
using System;
using JalteRel.Excel2003.ExcelOperation;
using System.Data;
using System.Windows.Forms;

namespace JalteRel.Excel2003.ExcelExport
{
    public class Export
    {
        /// <summary>
        /// SaveFile sets this, the workbook and the sheet to null, so each instance writes at most
        /// one file.
        /// </summary>
        private ExcelApplication ExcelObj = null;
        private Workbook book = null;
        private Worksheet sheet = null;
        private Style _HeaderStyle = null;
        private Style _DetailStyle = null;

        public Export()
        {
            ExcelObj = new ExcelApplication();
            // One sheet per new workbook; WriteData always works on sheet index 0.
            ExcelObj.SheetsInNewWorkbook = 1;
            book = ExcelObj.Workbooks.Add();
            _HeaderStyle = book.Styles.Add("HeaderStyle");
            _DetailStyle = book.Styles.Add("DetailStyle");
            // Only the header style gets borders here; the detail style shares them once WriteData
            // assigns DetailStyle = HeaderStyle.
            this.HeaderStyle.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            this.HeaderStyle.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            this.HeaderStyle.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            this.HeaderStyle.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// Only drops the reference; it does not call Close.
        /// </summary>
        ~Export()
        {
            ExcelObj = null;
        }

        public Style HeaderStyle
        {
            get { return _HeaderStyle; }
            // Keeps the existing wrapper and swaps in the other style's COM object, so after
            // DetailStyle = HeaderStyle both properties wrap the same style and later font changes
            // reach both.
            set { _HeaderStyle.ComObject = value.ComObject; }
        }

        public Style DetailStyle
        {
            get { return _DetailStyle; }
            set { _DetailStyle.ComObject = value.ComObject; }
        }

        private void SaveFile(string FileName)
        {
            // With alerts off, SaveAs doesn't stop at Excel prompts such as replacing an existing
            // file.
            ExcelObj.DisplayAlerts = false;
            book.SaveAs(FileName, XlSaveAsAccessMode.xlNoChange);
            // Close must come after SaveAs so the data is written first.
            ExcelObj.Close();
            sheet = null;
            book = null;
            ExcelObj = null;
        }

        private void WriteData(ListView View)
        {
            // The cast truncates: a 9.75-point view font becomes 9 points.
            HeaderStyle.Font.Size = (int)View.Font.Size;
            HeaderStyle.Font.Name = View.Font.Name;
            // Must follow the font changes so the detail cells share the header's font and
            // borders.
            DetailStyle = HeaderStyle;
            ExcelObj.DisplayAlerts = true;
            book.Worksheets.DeleteAll();
            sheet = book.Worksheets[0];
            sheet.Name = View.Name;
            // Row 0 is the header; rows 1 to Items.Count hold one item each, so 5 items fill rows
            // 1 through 5.
            sheet.Cells[0, 0, 0, View.Columns.Count - 1].Style = HeaderStyle;
            sheet.Cells[1, 0, View.Items.Count, View.Columns.Count - 1].Style = DetailStyle;

            string[,] HeaderText = new string[1, View.Columns.Count];
            for (int ColumnIndex = 0; ColumnIndex < View.Columns.Count; ColumnIndex++)
            {
                // Converts pixel width to Excel width units by dividing by 8.6 and rounding: 90
                // pixels gives 10.47, stored as 10.
                sheet.Columns[0, ColumnIndex].ColumnWidth = Convert.ToInt32(View.Columns[ColumnIndex].Width / 8.6);
                // Center, Left and Right cover every ListView column alignment, so each column
                // gets one.
                switch (View.Columns[ColumnIndex].TextAlign)
                {
                    case HorizontalAlignment.Center :
                        sheet.Columns[0, ColumnIndex].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        break;
                    case HorizontalAlignment.Left:
                        sheet.Columns[0, ColumnIndex].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        break;
                    case HorizontalAlignment.Right:
                        sheet.Columns[0, ColumnIndex].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        break;
                }
                HeaderText[0, ColumnIndex] = View.Columns[ColumnIndex].Text;
            }

            sheet.Cells[0, 0, 0, View.Columns.Count - 1].Value = HeaderText;
            string[,] DetailText = new string[View.Items.Count, View.Columns.Count];
            for (int RowIndex = 0; RowIndex < View.Items.Count; RowIndex++)
            {
                for (int ColumnIndex = 0; ColumnIndex < View.Columns.Count; ColumnIndex++)
                {
                    // SubItems[0] is the item's own text, so column 0 shows it and later columns
                    // show its sub-items; each item needs a sub-item for every column.
                    DetailText[RowIndex, ColumnIndex] = View.Items[RowIndex].SubItems[ColumnIndex].Text;
                }
            }

            // One assignment writes the whole block, sized Items.Count by Columns.Count to match
            // the range.
            sheet.Cells[1, 0, View.Items.Count, View.Columns.Count - 1].Value = DetailText;
        }

        private void WriteData(DataGridView View)
        {
            HeaderStyle.Font.Size = (int)View.Font.Size;
            HeaderStyle.Font.Name = View.Font.Name;
            DetailStyle = HeaderStyle;
            ExcelObj.DisplayAlerts = true;
            book.Worksheets.DeleteAll();
            sheet = book.Worksheets[0];
            sheet.Name = View.Name;
            sheet.Cells[0, 0, 0, View.Columns.Count - 1].Style = HeaderStyle;
            sheet.Cells[1, 0, View.Rows.Count, View.Columns.Count - 1].Style = DetailStyle;

            string[,] HeaderText = new string[1, View.Columns.Count];
            for (int ColumnIndex = 0; ColumnIndex < View.Columns.Count;ColumnIndex++)
            {
                sheet.Columns[0, ColumnIndex].ColumnWidth = Convert.ToInt32(View.Columns[ColumnIndex].Width / 8.6);
                // The nine content alignments fold into three horizontal ones; NotSet matches no
                // case and leaves the column's alignment unchanged.
                switch (View.Columns[ColumnIndex].DefaultCellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.TopCenter:
                    case DataGridViewContentAlignment.MiddleCenter:
                    case DataGridViewContentAlignment.BottomCenter:
                        sheet.Columns[0, ColumnIndex].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        break;
                    case DataGridViewContentAlignment.TopLeft:
                    case DataGridViewContentAlignment.MiddleLeft:
                    case DataGridViewContentAlignment.BottomLeft:
                        sheet.Columns[0, ColumnIndex].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        break ;
                    case DataGridViewContentAlignment.TopRight:
                    case DataGridViewContentAlignment.MiddleRight:
                    case DataGridViewContentAlignment.BottomRight:
                        sheet.Columns[0, ColumnIndex].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        break ;
                }
                HeaderText[0, ColumnIndex] = View.Columns[ColumnIndex].HeaderText;
            }
            sheet.Cells[0, 0, 0, View.Columns.Count - 1].Value = HeaderText;

            DataTable dt = View.DataSource as DataTable;
            string[,] DetailText = new string[View.Rows.Count, View.Columns.Count];
            for (int RowIndex = 0; RowIndex < View.Rows.Count; RowIndex++)
            {
                for (int ColumnIndex = 0; ColumnIndex < View.Columns.Count; ColumnIndex++)
                {
                    // Convert.ToString turns a null cell value into an empty string.
                    DetailText[RowIndex, ColumnIndex] = Convert.ToString(View.Rows[RowIndex].Cells[ColumnIndex].Value);
                }
            }
            sheet.Cells[1, 0, View.Rows.Count, View.Columns.Count - 1].Value = DetailText;
            
        }

        /// <summary>
        /// Sets no font, unlike the view overloads, so the headers and data keep the font of the
        /// style the constructor built.
        /// </summary>
        private void WriteData(DataTable dt)
        {
            DetailStyle = HeaderStyle;
            ExcelObj.DisplayAlerts = true;
            book.Worksheets.DeleteAll();
            sheet = book.Worksheets[0];
            // An empty TableName leaves the sheet with its default name.
            if (dt.TableName != "") sheet.Name = dt.TableName;
            sheet.Cells[0, 0, 0, dt.Columns.Count - 1].Style = HeaderStyle;
            sheet.Cells[1, 0, dt.Rows.Count, dt.Columns.Count - 1].Style = DetailStyle;

            string[,] HeaderText = new string[1, dt.Columns.Count];
            for (int ColumnIndex = 0; ColumnIndex < dt.Columns.Count; ColumnIndex++)
            {
                // Caption, not ColumnName, supplies the header; a DataColumn's Caption defaults to
                // its ColumnName.
                HeaderText[0, ColumnIndex] = dt.Columns[ColumnIndex].Caption;
            }
            sheet.Cells[0, 0, 0, dt.Columns.Count - 1].Value = HeaderText;

            string[,] DetailText = new string[dt.Rows.Count, dt.Columns.Count];
            for (int RowIndex = 0; RowIndex < dt.Rows.Count; RowIndex++)
            {
                for (int ColumnIndex = 0; ColumnIndex < dt.Columns.Count; ColumnIndex++)
                {
                    // DBNull values become empty strings through Convert.ToString.
                    DetailText[RowIndex, ColumnIndex] = Convert.ToString(dt.Rows[RowIndex][ColumnIndex]);
                }
            }
            sheet.Cells[1, 0, dt.Rows.Count, dt.Columns.Count - 1].Value = DetailText;
        }

        private void WriteData(DataSet ds)
        {
        }

        /// <summary>
        /// Writes first, then saves and closes; SaveFile releases the workbook, so it must come
        /// last.
        /// </summary>
        public void ExportFile(ListView View, string FileName)
        {
            WriteData(View);
            SaveFile(FileName);
        }

        public void ExportFile(DataGridView View, string FileName)
        {
            WriteData(View);
            SaveFile(FileName);
        }

        public void ExportFile(DataTable dt, string FileName)
        {
            WriteData(dt);
            SaveFile(FileName);
        }

        public void ExportFile(DataSet ds, string FileName)
        {
        }

        /// <summary>
        /// Leaves the workbook unsaved and shows Excel so the user can edit or save it.
        /// </summary>
        public void ExportData(ListView View)
        {
            WriteData(View);
            ExcelObj.Visible = true;
        }

        public void ExportData(DataGridView View)
        {
            WriteData(View);
            ExcelObj.Visible = true;
        }

        public void ExportData(DataTable dt) 
        {
            WriteData(dt);
            ExcelObj.Visible = true;
        }
        public void ExportData(DataSet ds)
        {
            WriteData(ds);
            ExcelObj.Visible = true;
        }
    }
}
