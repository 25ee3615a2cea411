/*
 * Builds Excel reports from Report definitions. For each data source it runs configured SQL,
 * optionally preceded by a start script, with a filter substituted in and a fixed set of
 * parameters added, and collects the results into a DataSet keyed by data source name. The data is
 * written into the report's template file either through the ExcelApplication automation wrapper
 * (ShowData, used by Show and by SaveAs for a collection) or through an in-memory NPOI workbook
 * (ShowDataForNPOI, used by SaveAs for a single report). Template rows are expanded downward when
 * a bound table has several rows, and EndCode then runs each data source's end script. The
 * automation instance is created lazily by ShowData and is shared by the visibility, print, save
 * and close members. ReportCollection is a typed list that sets each report's parent link when it
 * is added or inserted and clears it when it is removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;
using System.Data.Common;
using JalteRel.Data;
using JalteRel.Excel2003.ExcelOperation;
using JalteRel.Excel2003.ExcelReport.Configuration;

namespace JalteRel.Excel2003.ExcelReport
{
    /// <summary>
    /// 报表工厂类。
    /// </summary>
    public class ReportFactory
    {
        /// <summary>
        /// Created on the first ShowData call and reused afterwards, so each report in a collection
        /// opens another workbook inside the same application; it stays null on the single-report
        /// SaveAs path, which uses NPOI instead.
        /// </summary>
        private ExcelApplication ExcelObj;
        /// <summary>
        /// Set only by the single-report constructor; when non-null, Show and SaveAs use it and
        /// ignore the collection fields.
        /// </summary>
        private Report report;
        private ReportCollection reports;
        /// <summary>
        /// Read only by Show; SaveAs for a collection merges the workbooks regardless of this flag.
        /// </summary>
        private bool isMerge;
        /// <summary>
        /// Passed as the ApplicationGuidCode parameter to every command this factory runs; a Guid's
        /// default 36-character text minus its 4 hyphens leaves 32 hex characters.
        /// </summary>
        private string guidCode = "";

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="report"></param>
        public ReportFactory(Report report)
        {
            guidCode = Guid.NewGuid().ToString().Replace("-", "");
            this.report = report;
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="reports"></param>
        /// <param name="isMerge"></param>
        public ReportFactory(ReportCollection reports, bool isMerge)
        {
            guidCode = Guid.NewGuid().ToString().Replace("-", "");
            this.reports = reports;
            this.isMerge = isMerge;
        }

        /// <summary>
        /// 析构函数。
        /// </summary>
        ~ReportFactory()
        {
            // Disposes the wrapper whenever one was created, including after Close, because Close
            // does not clear the field.
            if (ExcelObj != null)
            {
                ExcelObj.Dispose();
            }
            ExcelObj = null;
        }
        #region Func for Excel2003
        /// <summary>
        /// Runs each data source's end script after the sheet has been filled, building parameters
        /// the same way GetData does. Unlike GetData, it uses no transaction and skips a source
        /// whose connection string name is unknown instead of throwing. Failures are caught per
        /// source, so every remaining script is still attempted, and one exception carrying all the
        /// messages is thrown at the end.
        /// </summary>
        private void EndCode(Report report)
        {
            // Collects one line per failed data source; it stays empty when all scripts succeed.
            string message = "";
            string cmdText = "";
            foreach (DataSource item in report.DataSources)
            {
                if (item.EndCode.Trim() != "")
                {
                    // A lookup that returns null skips this data source silently.
                    ConnectionString connectionString = report.ConnectionStrings[item.ConnectionString];
                    if (connectionString != null)
                    {
                        try
                        {
                            Database database = DatabaseFactory.CreateDatabase(item.ProviderName, connectionString.GetConnectionString());
                            DbCommand cmd = database.CreateCommand(CommandType.Text, "");
                            DbParameter dbParameter = null;
                            // Configured parameters are typed by DataType: Date and DateTime both
                            // become DbType.DateTime, Number becomes Double and String becomes
                            // AnsiString.
                            foreach (DataSourceParameter parameter in report.DataSourceSettings[item.DataSourceSetting].Parameters)
                            {
                                switch (parameter.Type)
                                {
                                    case DataType.Date:
                                    case DataType.DateTime:
                                        dbParameter = database.CreateParameter(parameter.Name, DbType.DateTime);
                                        dbParameter.Value = parameter.Value;
                                        break;
                                    case DataType.Number:
                                        dbParameter = database.CreateParameter(parameter.Name, DbType.Double);
                                        dbParameter.Value = parameter.Value;
                                        break;
                                    case DataType.String:
                                        dbParameter = database.CreateParameter(parameter.Name, DbType.AnsiString);
                                        dbParameter.Value = parameter.Value;
                                        break;
                                }
                                cmd.Parameters.Add(dbParameter);
                            }
                            // Three fixed parameters follow the configured ones, so scripts can
                            // refer to the factory's identifier, the report's identifier and the
                            // raw, untrimmed filter text by name.
                            dbParameter = database.CreateParameter("ApplicationGuidCode", DbType.AnsiString);
                            dbParameter.Value = this.GuidCode;
                            cmd.Parameters.Add(dbParameter);

                            dbParameter = database.CreateParameter("ReportGuidCode", DbType.AnsiString);
                            dbParameter.Value = report.GuidCode;
                            cmd.Parameters.Add(dbParameter);

                            dbParameter = database.CreateParameter("Filter", DbType.AnsiString);
                            dbParameter.Value = report.DataSourceSettings[item.DataSourceSetting].FilterString;
                            cmd.Parameters.Add(dbParameter);

                            if (item.EndCode.Trim() != "")
                            {
                                cmdText = item.EndCode;
                                // Both {@Filter} and <%Filter%> are replaced case-insensitively
                                // with the trimmed filter, or with 1=1 when the filter is blank.
                                // For example, "WHERE {@Filter}" becomes "WHERE A>1" for the
                                // filter " A>1 " and "WHERE 1=1" for an empty filter.
                                Regex r1 = new Regex("{@Filter}", RegexOptions.IgnoreCase);
                                cmdText = r1.Replace(cmdText, report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim());
                                r1 = new Regex("<%Filter%>", RegexOptions.IgnoreCase);
                                cmdText = r1.Replace(cmdText, report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim());
                                cmd.CommandText = cmdText;
                                database.ExecuteCommand(cmd);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error is recorded and the loop goes on with the next data
                            // source.
                            message += ex.Message + "\n";
                        }
                    }
                }
            }
            // Thrown only after every data source has been tried.
            if (message != "") throw new Exception(message);
        }

        /// <summary>
        /// Queries every data source that has non-blank DataCode and returns one table per source,
        /// named after it, which the fill methods look up through Cell.DataSource. Each source gets
        /// its own database object and its own transaction. Its start script and data query run on
        /// the same command inside that transaction, so whatever the start script writes is visible
        /// to the query. Sources with blank DataCode add no table.
        /// </summary>
        private DataSet GetData(Report report)
        {
            Database database;
            DataSet ds = new DataSet();
            DataTable table;

            string cmdText = "";
            foreach (DataSource item in report.DataSources)
            {
                if (item.DataCode.Trim() != "")
                {
                    ConnectionString connectionString = report.ConnectionStrings[item.ConnectionString];
                    // A missing connection string aborts the whole call here, unlike EndCode,
                    // which skips the source.
                    if (connectionString == null)
                    {
                        throw new Exception("未设置名称为“" + item.ConnectionString + "”的连接字符串。");
                    }
                    
                    database = DatabaseFactory.CreateDatabase(item.ProviderName, connectionString.GetConnectionString());
                    // One command carries the parameters for both the start script and the data
                    // query; only CommandText changes between them.
                    DbCommand cmd = database.CreateCommand(CommandType.Text, "");
                    try
                    {
                        // The commit happens per data source, so a failure in a later source rolls
                        // back only that source, and earlier sources stay committed.
                        database.BeginTransaction();
                        DbParameter dbParameter = null;
                        foreach (DataSourceParameter parameter in report.DataSourceSettings[item.DataSourceSetting].Parameters)
                        {
                            switch (parameter.Type)
                            {
                                case DataType.Date:
                                case DataType.DateTime:
                                    dbParameter = database.CreateParameter(parameter.Name, DbType.DateTime);
                                    dbParameter.Value = parameter.Value;
                                    break;
                                case DataType.Number:
                                    dbParameter = database.CreateParameter(parameter.Name, DbType.Double);
                                    dbParameter.Value = parameter.Value;
                                    break;
                                case DataType.String:
                                    dbParameter = database.CreateParameter(parameter.Name, DbType.AnsiString);
                                    dbParameter.Value = parameter.Value;
                                    break;
                            }
                            cmd.Parameters.Add(dbParameter);
                        }
                        dbParameter = database.CreateParameter("ApplicationGuidCode", DbType.AnsiString);
                        dbParameter.Value = this.GuidCode;
                        cmd.Parameters.Add(dbParameter);

                        dbParameter = database.CreateParameter("ReportGuidCode", DbType.AnsiString);
                        dbParameter.Value = report.GuidCode;
                        cmd.Parameters.Add(dbParameter);

                        dbParameter = database.CreateParameter("Filter", DbType.AnsiString);
                        dbParameter.Value = report.DataSourceSettings[item.DataSourceSetting].FilterString;
                        cmd.Parameters.Add(dbParameter);

                        // The start script is optional and runs as a non-query before the data is
                        // read.
                        if (item.StartCode.Trim() != "")
                        {
                            cmdText = item.StartCode;
                            Regex r1 = new Regex("{@Filter}", RegexOptions.IgnoreCase);
                            cmdText = r1.Replace(cmdText, report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim());
                            r1 = new Regex("<%Filter%>", RegexOptions.IgnoreCase);
                            cmdText = r1.Replace(cmdText, report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim());
                            cmd.CommandText = cmdText;
                            database.ExecuteCommand(cmd);
                        }

                        table = new DataTable();
                        if (item.DataCode.Trim() != "")
                        {
                            cmdText = item.DataCode;
                            Regex r1 = new Regex("{@Filter}", RegexOptions.IgnoreCase);
                            cmdText = r1.Replace(cmdText, report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim());
                            r1 = new Regex("<%Filter%>", RegexOptions.IgnoreCase);
                            cmdText = r1.Replace(cmdText, report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[item.DataSourceSetting].FilterString.Trim());
                            cmd.CommandText = cmdText;
                            // The query result replaces the empty table created just above.
                            table = database.ExecuteDataTable(cmd, item.Name);
                        }
                        // The table is renamed to the data source name because cells find their
                        // data by that name; two sources with the same name make Tables.Add throw,
                        // since table names in a DataSet must be unique.
                        table.TableName = item.Name;
                        ds.Tables.Add(table);
                        ds.AcceptChanges();

                        // Reached only when both scripts succeed; the table is already in the
                        // DataSet at this point.
                        database.CommitTransaction();
                    }
                    catch(Exception ex)
                    {
                        try
                        {
                            // Rollback has its own try so that an error during rollback cannot
                            // replace the original exception, which is rethrown below.
                            database.RollbackTransaction();
                        }
                        catch
                        { }
                        throw ex;
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// Opens the template as another workbook in the shared automation instance and writes the
        /// data into it, sheet by sheet in configuration order, addressing each sheet by index. For
        /// each configured row from MinRowIndex to MaxRowIndex, rowCount is the largest row count
        /// among the tables bound on that row, with a minimum of 1. If rowCount is above 1,
        /// rowCount-1 copies of the template row are inserted below it. curRow holds the total
        /// number of rows inserted so far, so later configured rows are shifted down by that
        /// amount. Example: row 3 bound to a 4-row table inserts 3 rows and writes to rows 3
        /// through 6, and configured row 5 is then written at row 8.
        /// </summary>
        private void ShowData(DataSet ds, Report report)
        {
            try
            {
                if (ExcelObj == null) ExcelObj = new ExcelApplication();
                ExcelObj.Workbooks.Open(report.ExcelFile, true);
                // The last workbook in the collection is taken as the one just opened.
                int iBook = ExcelObj.Workbooks.Count - 1;
                for (int iSheet = 0; iSheet < report.Sheets.Count; iSheet++)
                {
                    int curRow = 0;
                    for (int iCurRow = report.Sheets[iSheet].Cells.MinRowIndex;
                        iCurRow <= report.Sheets[iSheet].Cells.MaxRowIndex; iCurRow++)
                    {
                        // Starts at 1 so that a row with only unbound cells, or with empty tables,
                        // still receives one written line.
                        int rowCount = 1;
                        bool rowsNotInserted = true;
                        foreach (Cell item in report.Sheets[iSheet].Cells)
                        {
                            if (item.RowIndex == iCurRow)
                            {
                                if (item.DataSource != "" && ds.Tables[item.DataSource].Rows.Count > rowCount)
                                {
                                    rowCount = ds.Tables[item.DataSource].Rows.Count;
                                }
                            }
                        }
                        foreach (Cell item in report.Sheets[iSheet].Cells)
                        {
                            if (item.RowIndex == iCurRow)
                            {
                                // The flag makes the insertion happen once per configured row,
                                // although the loop visits every cell on it; the cell's column
                                // only addresses the row, because EntireRow is used.
                                if (rowsNotInserted && rowCount > 1)
                                {
                                    ExcelObj.Workbooks[iBook].Worksheets[iSheet]
                                        .Cells[curRow + item.RowIndex + 1, item.ColumnIndex, curRow + item.RowIndex + rowCount - 1, item.ColumnIndex]
                                        .EntireRow.Insert(XlInsertShiftDirection.xlShiftDown);
                                    // Copying the template row onto the inserted rows carries its
                                    // formatting down before the values are overwritten.
                                    ExcelObj.Workbooks[iBook].Worksheets[iSheet].Cells[curRow + item.RowIndex, item.ColumnIndex, curRow + item.RowIndex, item.ColumnIndex]
                                        .EntireRow
                                        .Copy(ExcelObj.Workbooks[iBook].Worksheets[iSheet].Cells[curRow + item.RowIndex + 1, item.ColumnIndex, curRow + item.RowIndex + rowCount - 1, item.ColumnIndex].EntireRow);
                                    rowsNotInserted = false;
                                }
                                if (item.DataSource != "")
                                {
                                    // An n-by-1 array is assigned to a one-column range in a
                                    // single call, so the whole column of data is written at once.
                                    object[,] objs = new object[ds.Tables[item.DataSource].Rows.Count, 1];
                                    for (int i = 0;
                                        i < ds.Tables[item.DataSource].Rows.Count; i++)
                                    {
                                        objs[i, 0] = ds.Tables[item.DataSource].Rows[i][item.DataField];
                                    }
                                    ExcelObj.Workbooks[iBook].Worksheets[iSheet]
                                        .Cells[curRow + item.RowIndex, item.ColumnIndex, curRow + item.RowIndex + ds.Tables[item.DataSource].Rows.Count - 1, item.ColumnIndex]
                                        .Value = (object)objs;
                                    // Borders of the first cell are copied over all rowCount rows,
                                    // even when this cell's own table has fewer rows.
                                    if (ds.Tables[item.DataSource].Rows.Count > 1)
                                        ExcelObj.Workbooks[iBook].Worksheets[iSheet]
                                            .Cells[curRow + item.RowIndex, item.ColumnIndex, curRow + item.RowIndex + rowCount - 1, item.ColumnIndex]
                                            .Borders.ParseStyle(ExcelObj.Workbooks[iBook].Worksheets[iSheet].Cells[curRow + item.RowIndex, item.ColumnIndex].Borders);
                                }
                                else
                                {
                                    // An unbound cell repeats its DefaultValue on every expanded
                                    // line, so a row with rowCount 4 gets the same text 4 times.
                                    object[,] objs = new object[rowCount, 1];
                                    for (int i = 0; i < rowCount; i++)
                                    {
                                        objs[i, 0] = item.DefaultValue;
                                    }
                                    ExcelObj.Workbooks[iBook].Worksheets[iSheet]
                                        .Cells[curRow + item.RowIndex, item.ColumnIndex, curRow + item.RowIndex + rowCount - 1, item.ColumnIndex]
                                        .Value = (object)objs;
                                    if (rowCount > 1)
                                        ExcelObj.Workbooks[iBook].Worksheets[iSheet]
                                            .Cells[curRow + item.RowIndex, item.ColumnIndex, curRow + item.RowIndex + rowCount - 1, item.ColumnIndex]
                                            .Borders.ParseStyle(ExcelObj.Workbooks[iBook].Worksheets[iSheet].Cells[curRow + item.RowIndex, item.ColumnIndex].Borders);
                                }
                            }
                        }
                        // Adds the rows inserted for this configured row to the running offset.
                        curRow += rowCount - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes the whole Excel instance on any error before rethrowing; the field is not
                // cleared.
                ExcelObj.Close();
                throw ex;
            }
        }
        #endregion

        #region Func for NPOI

        /// <summary>
        /// 移动行
        /// </summary>
        private void ShiftRows(NPOI.SS.UserModel.ISheet sheet, int startRow, int endRow, int count)
        {
            // Creates any missing rows up to startRow, so that the template row read below exists.
            // Example: LastRowNum 5 and startRow 8 create rows 6, 7 and 8.
            if (startRow > sheet.LastRowNum)
            {
                int lastRowNum = sheet.LastRowNum;
                for (int i = lastRowNum + 1; i <= startRow; i++)
                {
                   sheet.CreateRow(i);
                }
            }
            // The template row's row style and height are reused for every new row.
            NPOI.SS.UserModel.IRow templateRow = sheet.GetRow(startRow);
            NPOI.SS.UserModel.ICellStyle rowStyle = templateRow.RowStyle;
            // Moves the rows below the template down by count, leaving count empty rows directly
            // under it; this is skipped when the template is the last row, because nothing is
            // below it. The flags copy row heights and do not reset the original heights.
            if (startRow < sheet.LastRowNum && endRow > startRow)
                sheet.ShiftRows(startRow + 1, endRow, count, true, false);
            // Example: startRow 3 and count 2 create rows 4 and 5, and the former row 4 now sits
            // at row 6. Cell styles and formulas are copied, but plain values are not.
            for (int i = startRow + 1; i < startRow + 1 + count; i++)
            {
                NPOI.SS.UserModel.IRow row = sheet.CreateRow(i);
                if (rowStyle != null) row.RowStyle = rowStyle;
                row.Height = templateRow.Height;
                // LastCellNum is one past the last cell index, so every template cell is visited;
                // gaps, which NPOI returns as null, are skipped.
                for (int j = 0; j < templateRow.LastCellNum; j++)
                {
                    NPOI.SS.UserModel.ICell templateCell = templateRow.GetCell(j);
                    if (templateCell == null) continue;
                    NPOI.SS.UserModel.ICell newCell = row.CreateCell(j);
                    NPOI.SS.UserModel.ICellStyle cellStyle = templateCell.CellStyle;
                    if (cellStyle != null) newCell.CellStyle = templateCell.CellStyle;
                    // The formula text is copied verbatim, so its references point to the same
                    // cells on every copied row.
                    if (templateCell.CellType == NPOI.SS.UserModel.CellType.Formula)
                        newCell.SetCellFormula(templateCell.CellFormula);
                }
            }
        }

        /// <summary>
        /// Does the same row expansion as ShowData, but on an in-memory .xls workbook read from the
        /// template. Sheets are found by name rather than by index, and values are written with
        /// types taken from each cell's DataType. HSSFWorkbook loads the file when it is
        /// constructed, so the returned workbook stays usable after the stream is closed; the
        /// caller writes it out.
        /// </summary>
        private NPOI.SS.UserModel.IWorkbook ShowDataForNPOI(DataSet ds, Report report)
        {
            try
            {
                using (FileStream fs = File.OpenRead(report.ExcelFile))
                {
                    NPOI.SS.UserModel.IWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(fs);
                    for (int iSheet = 0; iSheet < report.Sheets.Count; iSheet++)
                    {
                        NPOI.SS.UserModel.ISheet sheet = workbook.GetSheet(report.Sheets[iSheet].Name);
                        int curRow = 0;
                        for (int iCurRow = report.Sheets[iSheet].Cells.MinRowIndex;
                            iCurRow <= report.Sheets[iSheet].Cells.MaxRowIndex; iCurRow++)
                        {
                            int rowCount = 1;
                            bool rowsNotInserted = true;
                            foreach (Cell item in report.Sheets[iSheet].Cells)
                            {
                                if (item.RowIndex == iCurRow)
                                {
                                    if (item.DataSource != "" && ds.Tables[item.DataSource].Rows.Count > rowCount)
                                    {
                                        rowCount = ds.Tables[item.DataSource].Rows.Count;
                                    }
                                }
                            }
                            foreach (Cell item in report.Sheets[iSheet].Cells)
                            {
                                if (item.RowIndex == iCurRow)
                                {
                                    if (rowsNotInserted && rowCount > 1)
                                    {
                                        // Expands from the current, already offset row down to the
                                        // sheet's last row, opening rowCount-1 rows under the
                                        // template.
                                        ShiftRows(sheet, curRow + item.RowIndex, sheet.LastRowNum, rowCount - 1);
                                        rowsNotInserted = false;
                                    }
                                    if (item.DataSource != "")
                                    {
                                        for (int i = 0; i < ds.Tables[item.DataSource].Rows.Count; i++)
                                        {
                                            // NPOI returns null for rows and cells that were never
                                            // written, so each is created before use.
                                            if (sheet.GetRow(curRow + item.RowIndex + i) == null) sheet.CreateRow(curRow + item.RowIndex + i);
                                            var r = sheet.GetRow(curRow + item.RowIndex + i);
                                            if (r.GetCell(item.ColumnIndex) == null) r.CreateCell(item.ColumnIndex);
                                            // A DBNull in a non-string column leaves the cell
                                            // blank. For String, Convert.ToString turns DBNull
                                            // into an empty string, so those cells are still
                                            // written.
                                            if (item.DataType != DataType.String && ds.Tables[item.DataSource].Rows[i][item.DataField] == DBNull.Value) continue;
                                            // Date and DateTime are both written as DateTime
                                            // values, so the template cell's style decides how
                                            // they are displayed. A value that cannot be converted
                                            // makes Convert throw, which aborts the fill.
                                            switch (item.DataType)
                                            {
                                                case DataType.String:
                                                    r.GetCell(item.ColumnIndex).SetCellValue(Convert.ToString(ds.Tables[item.DataSource].Rows[i][item.DataField]));
                                                    break;
                                                case DataType.Number:
                                                    r.GetCell(item.ColumnIndex).SetCellValue(Convert.ToDouble(ds.Tables[item.DataSource].Rows[i][item.DataField]));
                                                    break;
                                                case DataType.Date:
                                                    r.GetCell(item.ColumnIndex).SetCellValue(Convert.ToDateTime(ds.Tables[item.DataSource].Rows[i][item.DataField]));
                                                    break;
                                                case DataType.DateTime:
                                                    r.GetCell(item.ColumnIndex).SetCellValue(Convert.ToDateTime(ds.Tables[item.DataSource].Rows[i][item.DataField]));
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < rowCount; i++)
                                        {
                                            if (sheet.GetRow(curRow + item.RowIndex + i) == null) sheet.CreateRow(curRow + item.RowIndex + i);
                                            var r = sheet.GetRow(curRow + item.RowIndex + i);
                                            if (r.GetCell(item.ColumnIndex) == null) r.CreateCell(item.ColumnIndex);
                                            // A default starting with "=" becomes a formula
                                            // without the "=", so "=SUM(A1:A3)" is stored as
                                            // SUM(A1:A3). The same text goes onto every expanded
                                            // line, so its references are not shifted per row.
                                            if (item.DefaultValue.StartsWith("="))
                                            {
                                                r.GetCell(item.ColumnIndex).SetCellType(NPOI.SS.UserModel.CellType.Formula);
                                                r.GetCell(item.ColumnIndex).SetCellFormula(item.DefaultValue.Substring(1));

                                            }
                                            else
                                            {
                                                r.GetCell(item.ColumnIndex).SetCellValue(item.DefaultValue);
                                            }
                                        }
                                    }
                                }
                            }
                            curRow += rowCount - 1;
                        }
                    }
                    return workbook;
                }  
            }
            catch (Exception ex)
            {
                // The exception is rethrown without any cleanup.
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Validates the report, then fills a workbook through automation using either the preset
        /// DataSource or freshly queried data. EndCode runs in both cases, and Excel is shown only
        /// after the end scripts succeed.
        /// </summary>
        private void ShowReport(Report report)
        {
            report.Check();
            try
            {
                if (report.DataSource == null)
                    this.ShowData(this.GetData(report), report);
                else
                    this.ShowData(report.DataSource, report);
                this.EndCode(report);
                if (this.ExcelObj != null)
                    ExcelObj.Visible = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Validates every report before opening any workbook, then fills one workbook per report
        /// in collection order. Here EndCode runs only for reports whose data came from GetData.
        /// </summary>
        private void ShowReport(ReportCollection reports, bool isMerge)
        {
            if (reports.Count > 0)
            {
                foreach (Report report in reports)
                {
                    report.Check();
                }
                try
                {
                    foreach (Report report in reports)
                    {
                        if (report.DataSource == null)
                        {
                            this.ShowData(this.GetData(report), report);
                            this.EndCode(report);
                        }
                        else
                            this.ShowData(report.DataSource, report);
                    }
                    if (isMerge)
                    {
                        // With merging, the sheets of the second workbook are moved one at a time,
                        // each relative to the current last sheet of the first workbook. The loop
                        // stops when only one workbook is left or the second one has no sheets.
                        while (ExcelObj.Workbooks.Count > 1 && ExcelObj.Workbooks[1].Worksheets.Count > 0)
                        {
                            JalteRel.Excel2003.ExcelOperation.Worksheet sheet = ExcelObj.Workbooks[1].Worksheets[0];
                            sheet.Move(ExcelObj.Workbooks[0].Worksheets[ExcelObj.Workbooks[0].Worksheets.Count - 1], false);
                        }
                    }
                    if (this.ExcelObj != null)
                        ExcelObj.Visible = true;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Writes a single report through NPOI, with no Excel application involved. EndCode runs
        /// after the fill but before the file is created, so a failing end script leaves no output
        /// file. FileMode.Create overwrites an existing file.
        /// </summary>
        private void SaveReport(Report report, string filename)
        {
            report.Check();
            try
            {
                NPOI.SS.UserModel.IWorkbook workbook;
                if (report.DataSource == null)
                    workbook = ShowDataForNPOI(this.GetData(report), report);
                else
                    workbook = ShowDataForNPOI(report.DataSource, report);
                this.EndCode(report);
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                {
                    workbook.Write(fs);
                    workbook.Close();
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves a collection through the automation path instead, always merging the sheets into
        /// the first workbook before saving that workbook under the given name, whatever isMerge
        /// holds.
        /// </summary>
        private void SaveReport(ReportCollection reports, string filename)
        {
            if (reports.Count > 0)
            {
                foreach (Report report in reports)
                {
                    report.Check();
                }
                try
                {
                    foreach (Report report in reports)
                    {
                        if (report.DataSource == null)
                        {
                            this.ShowData(this.GetData(report), report);
                            this.EndCode(report);
                        }
                        else
                            this.ShowData(report.DataSource, report);
                    }
                    while (ExcelObj.Workbooks.Count > 1 && ExcelObj.Workbooks[1].Worksheets.Count > 0)
                    {
                        JalteRel.Excel2003.ExcelOperation.Worksheet sheet = ExcelObj.Workbooks[1].Worksheets[0];
                        sheet.Move(ExcelObj.Workbooks[0].Worksheets[ExcelObj.Workbooks[0].Worksheets.Count - 1], false);
                    }
                    // Only the first workbook is saved, so it must hold the merged sheets at this
                    // point.
                    ExcelObj.Workbooks[0].SaveAs(filename, XlSaveAsAccessMode.xlNoChange);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 标识号。
        /// </summary>
        public string GuidCode
        {
            get { return this.guidCode; }
        }

        /// <summary>
        /// 文件窗口状态。
        /// </summary>
        public XlWindowState WindowState
        {
            // Until Show or a collection SaveAs has created the Excel instance, the getter reports
            // xlNormal and the setter does nothing.
            get { return this.ExcelObj == null ? XlWindowState.xlNormal : this.ExcelObj.WindowState; }
            set { if (this.ExcelObj != null) this.ExcelObj.WindowState = value; }
        }

        /// <summary>
        /// 文件是否可见。
        /// </summary>
        public bool Visible
        {
            // Reads false, and ignores assignment, while no Excel instance exists.
            get { return this.ExcelObj == null ? false : this.ExcelObj.Visible; }
            set { if (this.ExcelObj != null) this.ExcelObj.Visible = value; }
        }

        /// <summary>
        /// 显示报表。
        /// </summary>
        public void Show()
        {
            // The single report wins whenever one was given; otherwise the collection is shown
            // with the merge flag from construction.
            if (report != null) ShowReport(report);
            else ShowReport(reports, isMerge);
        }

        /// <summary>
        /// 打印预览报表。
        /// </summary>
        public void PrintPreview()
        {
            if (this.ExcelObj != null)
            {
                // Previews only the first sheet of the first workbook, and does nothing before
                // Show has created the instance.
                this.ExcelObj.Workbooks[0].Worksheets[0].PrintPreview();
            }
        }

        /// <summary>
        /// 打印报表。
        /// </summary>
        public void PrintOut(bool isShowDialog)
        {
            if (this.ExcelObj != null)
            {
                // Prints the same first sheet; isShowDialog is passed straight through to the
                // wrapper.
                this.ExcelObj.Workbooks[0].Worksheets[0].PrintOut(isShowDialog);
            }
        }

        /// <summary>
        /// 保存文件名。
        /// </summary>
        /// <param name="filename"></param>
        public void SaveAs(string filename)
        {
            // A single report is saved through NPOI, and a collection is saved through Excel
            // automation.
            if (report != null) SaveReport(report, filename);
            else SaveReport(reports, filename);
        }

        /// <summary>
        /// 关闭EXCEL文件。
        /// </summary>
        public void Close()
        {
            if (this.ExcelObj != null)
            {
                // Turning alerts off stops Excel from asking to save unsaved workbooks while it
                // closes.
                this.ExcelObj.DisplayAlerts = false;
                this.ExcelObj.Close();
            }
        }
    }

    /// <summary>
    /// 报表集合。
    /// </summary>
    public class ReportCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// 报表集合。索引器。
        /// </summary>
        public Report this[int index]
        {
            // The setter writes the inner list directly, so it skips the OnInsert type check and
            // does not set the parent link.
            get { return (Report)this.InnerList[index]; }
            set { this.InnerList[index] = value; }
        }

        protected override void OnInsert(int index, object value)
        {
            // The check is on the exact type, so subclasses of Report are rejected. It runs only
            // on CollectionBase's own IList insert paths, because Add and Insert below write the
            // inner list directly.
            if (value.GetType() != typeof(Report)) throw new Exception("本集合不支持该类型项目！");
            base.OnInsert(index, value);
        }

        /// <summary>
        /// 报表集合。插入报表项。
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void Insert(int index, Report value)
        {
            // The parent link is set before the item is inserted, so it is already set even if the
            // index is out of range and the insert throws.
            value.parentCollection = this;
            this.InnerList.Insert(index, value);
        }

        /// <summary>
        /// 报表集合。移除报表项。
        /// </summary>
        /// <param name="value"></param>
        public void Remove(Report value)
        {
            // The parent link is cleared even when the report is not in this list, in which case
            // the inner Remove does nothing.
            value.parentCollection = null;
            this.InnerList.Remove(value);
        }

        /// <summary>
        /// 报表集合。获取指定的报表在集合中的索引位置。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int IndexOf(Report value)
        {
            return this.InnerList.IndexOf(value);
        }

        /// <summary>
        /// 报表集合。增加报表项。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public int Add(Report value)
        {
            // Returns the position at which the report was appended.
            value.parentCollection = this;
            return this.InnerList.Add(value);
        }
    }
}
