// Stand-in for Excel's COM interop assembly (Microsoft.Office.Interop.Excel), which cannot be had here.
// It holds only the types and members that the suite calls. Workbooks are NPOI HSSF workbooks, so they
// are really created, filled, opened, read and saved as .xls files; printing goes where the settings say
// (Worksheet.PrintOut); showing and the window state do nothing on the screen (there is none): the
// application last shown is Application.Active, as Windows hands a running Excel to
// Marshal.GetActiveObject. Numbers of the Xl enumerations are Excel's own.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The Excel application: its open workbooks, its clipboard and its selection.</summary>
    public class Application
    {
        private readonly Workbooks workbooks;
        internal Range Clipboard;
        internal int BookCount;

        public Application()
        {
            workbooks = new Workbooks(this);
        }

        private bool visible;

        /// <summary>The application last made visible: the Excel a user sees, with the workbooks it shows.</summary>
        public static Application Active { get; private set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (value) Active = this;
            }
        }
        public bool DisplayAlerts { get; set; } = true;
        public int SheetsInNewWorkbook { get; set; } = 3;
        public XlWindowState WindowState { get; set; } = XlWindowState.xlNormal;
        public int Hwnd { get { return 0; } }
        public object Selection { get; internal set; }
        public Workbooks Workbooks { get { return workbooks; } }
        public Dialogs Dialogs { get { return new Dialogs(); } }

        /// <summary>Closes every workbook without saving it.</summary>
        public void Quit()
        {
            while (workbooks.Count > 0) workbooks[1].Close(false, Type.Missing, Type.Missing);
        }
    }

    public class ApplicationClass : Application
    {
    }

    /// <summary>The open workbooks, numbered from 1.</summary>
    public class Workbooks
    {
        internal readonly List<Workbook> List = new List<Workbook>();

        internal Workbooks(Application application)
        {
            Application = application;
        }

        public Application Application { get; private set; }
        public int Count { get { return List.Count; } }
        public Workbook this[object Index] { get { return List[Convert.ToInt32(Index) - 1]; } }

        /// <summary>A new workbook with SheetsInNewWorkbook sheets, or (Template names a file) an unsaved copy of that file.</summary>
        public Workbook Add(object Template)
        {
            string file = Template as string;
            HSSFWorkbook book = file == null ? new HSSFWorkbook() : Read(file);
            for (int i = 1; file == null && i <= Application.SheetsInNewWorkbook; i++) book.CreateSheet("Sheet" + i);
            string name = (file == null ? "Book" : Path.GetFileNameWithoutExtension(file)) + (++Application.BookCount);
            return Add(new Workbook(this, book, name));
        }

        public Workbook Open(string Filename, params object[] Options)
        {
            return Add(new Workbook(this, Read(Filename), Path.GetFullPath(Filename)));
        }

        private Workbook Add(Workbook book)
        {
            List.Add(book);
            return book;
        }

        private static HSSFWorkbook Read(string file)
        {
            using (FileStream fs = File.OpenRead(file)) return new HSSFWorkbook(fs);
        }
    }

    public class Dialogs
    {
        public Dialog this[XlBuiltInDialog Index] { get { return new Dialog(); } }
    }

    /// <summary>A built-in dialog; there is no screen to show it on, so it answers as if cancelled.</summary>
    public class Dialog
    {
        public bool Show(params object[] Args)
        {
            return false;
        }
    }
}
