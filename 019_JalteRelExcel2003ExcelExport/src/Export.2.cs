/*
 * Copies the contents of a WinForms ListView or DataGridView into an Excel workbook through the
 * JalteRel.Excel2003 wrapper. The data is either saved to a file or shown in the visible Excel
 * application. The constructor opens one workbook and two named styles. Each public entry point
 * calls a WriteData overload to fill a single worksheet, then saves the file or makes Excel
 * visible. After a file is saved, the application, workbook and sheet fields are set to null, so
 * each instance supports one saved export.
 */
using System;
using JalteRel.Excel2003;
using System.Windows.Forms;
using System.Data;
using JalteRel.Excel2003.ExcelOperation;

namespace JalteRel.Excel2003.ExcelExport
{
    public class Export
    {
        /// <summary>
        /// The Excel application, workbook and current sheet are shared by every WriteData,
        /// SaveFile and ExportData call on this instance.
        /// </summary>
        ExcelApplication ExcelObj;
        Workbook book;
        Worksheet sheet;

        Style _HeaderStyle;
        Style _DetailStyle;

        public Export()
        {
            ExcelObj = new ExcelApplication();
            // The new workbook gets one sheet.
            ExcelObj.SheetsInNewWorkbook = 1;
            book = ExcelObj.Workbooks.Add();
            _HeaderStyle = book.Styles.Add("HeaderStyle");
            _DetailStyle = book.Styles.Add("DetailStyle");
            // Only the header style gets these four continuous edge borders here.
            HeaderStyle.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            HeaderStyle.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            HeaderStyle.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            HeaderStyle.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
        }

        /// <summary>
        /// The finalizer only drops the reference to the application; it calls nothing on it.
        /// </summary>
        ~Export()
        {
            ExcelObj = null;
        }

        public Style HeaderStyle
        {
            get { return _HeaderStyle; }
            set
            {
                // The setter keeps the existing wrapper object and only replaces its ComObject
                // with the one from value, so references already handed out see the change.
                _HeaderStyle.ComObject = value.ComObject;
            }
        }

        public Style DetailStyle
        {
            get { return _DetailStyle; }
            set
            {
                _DetailStyle.ComObject = value.ComObject;
            }
        }

        private void SaveFile(string FileName)
        {
            // Alerts are turned off before SaveAs.
            ExcelObj.DisplayAlerts=false;
            book.SaveAs(FileName, XlSaveAsAccessMode.xlNoChange);
            ExcelObj.Close();
            sheet = null;
            book = null;
            // Once these are null, a later WriteData or ExportData call on this instance throws
            // NullReferenceException at ExcelObj.DisplayAlerts.
            ExcelObj = null;
        }

        private void WriteData(System.Windows.Forms.ListView View)
        {
            // The cast truncates the font size, so 8.25 becomes 8.
            HeaderStyle.Font.Size = (int)View.Font.Size;
            HeaderStyle.Font.Name = View.Font.Name;
            // This goes through the setter, so the detail style takes the header style's
            // ComObject, including its font and borders.
            DetailStyle = HeaderStyle;
            ExcelObj.DisplayAlerts = true;
            book.Worksheets.DeleteAll();
            // The cell, column and sheet indexes passed to this wrapper start at 0. The header
            // goes in row 0 and item i goes in row i + 1.
            sheet = book.Worksheets[0];
            sheet.Name = View.Name;
            sheet.Cells[0, 0, 0, View.Columns.Count - 1].Style = HeaderStyle;
            sheet.Cells[1, 0, View.Items.Count, View.Columns.Count - 1].Style = DetailStyle;
            string[,] str = new string[1, View.Columns.Count];
            for (int i = 0; i < View.Columns.Count; i++)
            {
                // The pixel width is divided by 8.6 and rounded. For example, 86 px becomes 10 and
                // 100 px (11.63) becomes 12.
                sheet.Columns[0, i].ColumnWidth = Convert.ToInt32(View.Columns[i].Width / 8.6);
                // Any other alignment value leaves the column's alignment as it is.
                switch (View.Columns[i].TextAlign)
                {
                    case HorizontalAlignment.Center:
                        {
                            sheet.Columns[0, i].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            break;
                        }
                    case HorizontalAlignment.Left:
                        {
                            sheet.Columns[0, i].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            break;
                        }
                    case HorizontalAlignment.Right:
                        {
                            sheet.Columns[0, i].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignRight;
                            break;
                        }
                }
                str[0, i] = View.Columns[i].Text;
            }
            // Each block of values is gathered into a 2-D string array and written to its range
            // with one Value assignment.
            sheet.Cells[0, 0, 0, View.Columns.Count - 1].Value = str;
            str = new string[View.Items.Count, View.Columns.Count];
            for (int i = 0; i < View.Items.Count; i++)
            {
                for (int j = 0; j < View.Columns.Count; j++)
                {
                    // Every item must have at least as many subitems as there are columns, or the
                    // SubItems index throws.
                    str[i, j] = View.Items[i].SubItems[j].Text;
                }
            }
            sheet.Cells[1, 0, View.Items.Count, View.Columns.Count - 1].Value = str;
        }

        private void WriteData(System.Windows.Forms.DataGridView View)
        {
            HeaderStyle.Font.Size = (int)View.Font.Size;
            HeaderStyle.Font.Name = View.Font.Name;
            DetailStyle = HeaderStyle;
            ExcelObj.DisplayAlerts = true;
            book.Worksheets.DeleteAll();
            sheet = book.Worksheets[0];
            sheet.Name = View.Name;
            sheet.Cells[0, 0, 0, View.Columns.Count - 1].Style = HeaderStyle;
            // This range also covers every row in Rows.Count, including the new-row placeholder
            // when the grid allows adding rows.
            sheet.Cells[1, 0, View.Rows.Count, View.Columns.Count - 1].Style = DetailStyle;
            string[,] str = new string[1, View.Columns.Count];
            for (int i = 0; i < View.Columns.Count; i++)
            {
                sheet.Columns[0, i].ColumnWidth = Convert.ToInt32(View.Columns[i].Width / 8.6);
                // The vertical part of the cell alignment is ignored. Only left, center and right
                // map to Excel's horizontal alignment, and any other value, such as NotSet, leaves
                // the column unchanged.
                switch (View.Columns[i].DefaultCellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.TopCenter:
                    case DataGridViewContentAlignment.MiddleCenter:
                    case DataGridViewContentAlignment.BottomCenter:
                        {
                            sheet.Columns[0, i].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                            break;
                        }
                    case DataGridViewContentAlignment.TopLeft:
                    case DataGridViewContentAlignment.MiddleLeft:
                    case DataGridViewContentAlignment.BottomLeft:
                        {
                            sheet.Columns[0,i].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            break;
                        }
                    case DataGridViewContentAlignment.TopRight:
                    case DataGridViewContentAlignment.MiddleRight:
                    case DataGridViewContentAlignment.BottomRight:
                        {
                            sheet.Columns[0, i].EntireColumn.HorizontalAlignment = XlHAlign.xlHAlignRight;
                            break;
                        }
                }
                str[0, i] = View.Columns[i].HeaderText;
            }
            sheet.Cells[0, 0, 0, View.Columns.Count - 1].Value = str;
            str = new string[View.Rows.Count, View.Columns.Count];
            for (int i = 0; i < View.Rows.Count; i++)
            {
                for (int j = 0; j < View.Columns.Count; j++)
                {
                    // Convert.ToString turns a null cell value into an empty string.
                    str[i, j] = Convert.ToString(View.Rows[i].Cells[j].Value);
                }
            }
            sheet.Cells[1, 0, View.Rows.Count, View.Columns.Count - 1].Value = str;
        }

        private void WriteData(DataTable dt)
        {
        }

        private void WriteData(DataSet ds)
        {
        }

        public void ExportFile(System.Windows.Forms.ListView View, string FileName)
        {
            WriteData(View);
            // Saving closes Excel, so the data can't be shown afterward with ExportData on the
            // same instance.
            SaveFile(FileName);
        }

        public void ExportFile(System.Windows.Forms.DataGridView View, string FileName)
        {
            WriteData(View);
            SaveFile(FileName);
        }

        public void ExportFile(DataTable dt, string FileName)
        {
            
        }

        public void ExportFile(DataSet ds, string FileName)
        {

        }

        public void ExportData(System.Windows.Forms.ListView View)
        {
            WriteData(View);
            // Excel stays open and unsaved, and it becomes visible with the data for the user.
            ExcelObj.Visible = true;
        }

        public void ExportData(System.Windows.Forms.DataGridView View)
        {
            WriteData(View);
            ExcelObj.Visible = true;
        }

        public void ExportData(DataTable dt)
        {
            WriteData(dt);
            // Making Excel visible right after WriteData leaves the worksheet in the state that
            // overload produced.
            ExcelObj.Visible = true;
        }

        public void ExportData(DataSet ds)
        {
            WriteData(ds);
            ExcelObj.Visible = true;
        }
    }
}
