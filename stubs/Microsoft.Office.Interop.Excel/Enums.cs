// Stand-in for Excel's COM interop assembly: the enumerations the suite names, with Excel's numbers
// and only the members that are used.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlWindowState { xlNormal = -4143 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlSaveConflictResolution { xlLocalSessionChanges = 2 }
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }
    public enum XlBorderWeight { }
    public enum XlHAlign { }
    public enum XlVAlign { }
    public enum XlOrientation { }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2 }
    public enum XlPageBreak { xlPageBreakManual = -4135, xlPageBreakNone = -4142 }
    public enum XlPasteType { xlPasteValues = -4163, xlPasteFormats = -4122 }
    public enum XlPasteSpecialOperation { }
    public enum XlCreator { xlCreatorCode = 1480803660 }
    public enum XlBuiltInDialog { xlDialogPrint = 8 }
}
