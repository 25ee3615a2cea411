using System;
using System.Runtime.InteropServices;

namespace JalteRel.API
{
    /// <summary>
    /// 窗口矩形(RECT结构体)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// 屏幕坐标点(POINT结构体)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// 工具栏按钮(TBBUTTON结构体)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBBUTTON
    {
        public int iBitmap;
        public int idCommand;
        public byte fsState;
        public byte fsStyle;
        public short bReserved;
        public IntPtr dwData;
        public IntPtr iString;
    }

    /// <summary>
    /// 树型控件节点(TVITEM结构体)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TVITEM
    {
        public int mask;
        public IntPtr hItem;
        public int state;
        public int stateMask;
        public IntPtr pszText;
        public int cchTextMax;
        public int iImage;
        public int iSelectedImage;
        public int cChildren;
        public IntPtr lParam;
    }
}
