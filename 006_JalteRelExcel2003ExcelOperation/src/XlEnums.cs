using System;

namespace JalteRel.Excel2003.ExcelOperation
{
    // The wrapper's own enumerations, with Excel's numbers, which its callers name in this namespace.

    /// <summary>
    /// 边框位置
    /// </summary>
    public enum XlBordersIndex
    {
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10
    }

    /// <summary>
    /// 边框线型
    /// </summary>
    public enum XlLineStyle
    {
        xlContinuous = 1
    }

    /// <summary>
    /// 水平对齐方式
    /// </summary>
    public enum XlHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152
    }

    /// <summary>
    /// 保存时的访问方式
    /// </summary>
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    /// <summary>
    /// 窗口状态
    /// </summary>
    public enum XlWindowState
    {
        xlNormal = -4143
    }

    /// <summary>
    /// 插入单元格时的移动方向
    /// </summary>
    public enum XlInsertShiftDirection
    {
        xlShiftDown = -4121
    }
}
