using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace JalteRel.API
{
    /// <summary>
    /// 树型控件的各种操作
    /// </summary>
    public class APITreeView
    {
        /// <summary>
        /// 返回树状控件节点数
        /// </summary>
        public static int GetNodeCount(IntPtr hwnd)
        {
            // 4357 is TVM_GETCOUNT, which counts every item in the tree, not only top-level or
            // visible ones.
            return WinAPI.SendMessage(hwnd, 4357, 0, 0);
        }
        /// <summary>
        /// 定位节点，code为要定位的节点
        /// </summary>
        private static IntPtr GetNode(IntPtr hwnd, IntPtr hitem, int code)
        {
            // 4362 is TVM_GETNEXTITEM. The code picks the relation: 0 root, 1 next sibling, 3
            // parent, 4 first child. Zero comes back when no such item exists.
            return (IntPtr)WinAPI.SendMessage(hwnd, 4362, code, (int)hitem);
        }
        /// <summary>
        /// 返回树状控件的根节点
        /// </summary>
        public static IntPtr GetRootNode(IntPtr hwnd)
        {
            return GetNode(hwnd, IntPtr.Zero, 0);
        }
        /// <summary>
        /// 返回指定的子节点
        /// </summary>
        public static IntPtr GetChildNode(IntPtr hwnd, IntPtr hitem)
        {
            return GetNode(hwnd, hitem, 4);
        }
        /// <summary>
        /// 返回指定的节点的下一节点
        /// </summary>
        public static IntPtr GetNextNode(IntPtr hwnd, IntPtr hitem)
        {
            return GetNode(hwnd, hitem, 1);
        }
        /// <summary>
        /// 返回指定的节点的父节点
        /// </summary>
        public static IntPtr GetParentNode(IntPtr hwnd, IntPtr hitem)
        {
            return GetNode(hwnd, hitem, 3);
        }
        /// <summary>
        /// 确保节点可见
        /// </summary>
        public static bool EnsureVisible(IntPtr hwnd, IntPtr hitem)
        {
            WinAPI.SendMessage(hwnd, 4372, 0, (int)hitem);
            return true;
        }
        /// <summary>
        /// 选择节点
        /// </summary>
        public static bool SelectNode(IntPtr hwnd, IntPtr hitem)
        {
            // 4363 is TVM_SELECTITEM with TVGN_CARET (9), which makes the item the selection. A
            // zero result means the control refused.
            int result = WinAPI.SendMessage(hwnd, 4363, 9, (int)hitem);
            if (result == 0) { return false; }
            return true;
        }
        /// <summary>
        /// 获得节点的文本
        /// </summary>
        public static string GetNodeText(IntPtr hwnd, IntPtr hitem)
        {
            string nodeText = "";
            // A zero item gives null instead of empty text, so callers can tell "no node" from a
            // blank label.
            if (hitem == IntPtr.Zero) return null;
            //获取telview进程的Id
            int id;
            WinAPI.GetWindowThreadProcessId(hwnd, out id);
            //获取进程句柄
            IntPtr hProcess = WinAPI.OpenProcess(0x38, false, id);
            //在进程为节点文字分配内存  （MEM_COMMIT|MEM_RESERVE,PAGE_READWRITE）
            IntPtr address = WinAPI.VirtualAllocEx(hProcess, IntPtr.Zero, 4096, 0x3000, 0x04);
            //定义变量
            GCHandle itemHandle = new GCHandle();
            GCHandle buffHandle = new GCHandle();
            try
            {
                // The control writes the text inside its own process. The item struct and a
                // 256-byte text buffer therefore share one 4096-byte block there, struct first and
                // text right after it.
                byte[] buff = new byte[256];
                TVITEM[] item = new TVITEM[1];
                // mask 1 asks for text only. cchTextMax caps it at 255 ANSI characters plus the
                // terminator.
                item[0] = new TVITEM { mask = 1, hItem = hitem, pszText = (IntPtr)((int)address + Marshal.SizeOf(typeof(TVITEM))), cchTextMax = buff.Length };
                itemHandle = GCHandle.Alloc(item, GCHandleType.Pinned);
                buffHandle = GCHandle.Alloc(buff, GCHandleType.Pinned);
                int num = 0;
                WinAPI.WriteProcessMemory(hProcess, address, itemHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(TVITEM)), ref num);
                // 4364 is the ANSI form of TVM_GETITEM, which is why the buffer is read back with
                // PtrToStringAnsi.
                WinAPI.SendMessage(hwnd, 4364, 0, (int)address);
                WinAPI.ReadProcessMemory(hProcess, (IntPtr)((int)address + Marshal.SizeOf(typeof(TVITEM))), buffHandle.AddrOfPinnedObject(), buff.Length, ref num);
                nodeText = Marshal.PtrToStringAnsi(buffHandle.AddrOfPinnedObject());
            }
            finally
            {
                if (itemHandle.IsAllocated) itemHandle.Free();
                if (buffHandle.IsAllocated) buffHandle.Free();
                // Size 0 with MEM_RELEASE (0x8000) frees the whole block from VirtualAllocEx. This
                // runs even when a read throws.
                WinAPI.VirtualFreeEx(hProcess, address, 0, 0x8000);
                WinAPI.CloseHandle(hProcess);
                GC.Collect();
            }
            return nodeText;
        }
        /// <summary>
        /// 取得节点的坐标
        /// </summary>
        public static RECT GetNodeRect(IntPtr hwnd, IntPtr hitem)
        {
            //获取telview进程的Id
            int id;
            WinAPI.GetWindowThreadProcessId(hwnd, out id);
            //获取进程句柄
            IntPtr hProcess = WinAPI.OpenProcess(0x38, false, id);
            //在进程为节点坐标分配内存  （MEM_COMMIT|MEM_RESERVE,PAGE_READWRITE）
            IntPtr address = WinAPI.VirtualAllocEx(hProcess, IntPtr.Zero, 4096, 0x3000, 0x04);
            RECT[] buff = new RECT[1];
            GCHandle buffHandle = GCHandle.Alloc(buff, GCHandleType.Pinned);
            try
            {
                int num = 0;
                IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(hitem));
                // TVM_GETITEMRECT takes the item handle in the first bytes of the RECT buffer and
                // overwrites them with the rectangle, so the handle must be written before the
                // message.
                Marshal.StructureToPtr(hitem, p, true);
                WinAPI.WriteProcessMemory(hProcess, address, p, Marshal.SizeOf(hitem), ref num);
                // wParam 1 asks for the label's rectangle only, in the tree's client coordinates.
                WinAPI.SendMessage(hwnd, 4356, 1, (int)address);
                WinAPI.ReadProcessMemory(hProcess, (IntPtr)(int)address, buffHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(RECT)), ref num);
            }
            finally
            {
                buffHandle.Free();
                WinAPI.VirtualFreeEx(hProcess, address, 0, 0x8000);
                WinAPI.CloseHandle(hProcess);
            }
            return buff[0];
        }
        /// <summary>
        /// 查找匹配的节点
        /// </summary>
        public static IntPtr FindNode(IntPtr hwnd, IntPtr hitem, string text)
        {
            if (hwnd == IntPtr.Zero) return IntPtr.Zero;
            //获取树型控件的节点个数
            int nodeCount = GetNodeCount(hwnd);
            if (hitem == IntPtr.Zero)
            {
                //从根节点查找
                var hnode = GetRootNode(hwnd);
                // nodeCount bounds the sibling walk. Every call, recursive ones included, uses the
                // whole tree's count.
                for (var i = 0; i < nodeCount; i++)
                {
                    if (GetNodeText(hwnd, hnode) == text)
                        return hnode;
                    var hsubnode = GetChildNode(hwnd, hnode);
                    if (hsubnode != IntPtr.Zero)
                    {
                        // Depth first: a node's subtree is searched before its next sibling, so
                        // the first match in display order wins.
                        hsubnode = FindNode(hwnd, hsubnode, text);
                        if (hsubnode != IntPtr.Zero)
                            return hsubnode;
                    }
                    hnode = GetNextNode(hwnd, hnode);
                    // The end of the sibling chain ends this level with no match.
                    if (hnode == IntPtr.Zero)
                        return IntPtr.Zero;
                }
            }
            else
            {
                //从指定节点查找
                var hnode = hitem;
                for (var i = 0; i < nodeCount; i++)
                {
                    if (GetNodeText(hwnd, hnode) == text)
                        return hnode;
                    var hsubnode = GetChildNode(hwnd, hnode);
                    if (hsubnode != IntPtr.Zero)
                    {
                        hsubnode = FindNode(hwnd, hsubnode, text);
                        if (hsubnode != IntPtr.Zero)
                            return hsubnode;
                    }
                    hnode = GetNextNode(hwnd, hnode);
                    if (hnode == IntPtr.Zero) return IntPtr.Zero;
                }
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// 双击指定节点
        /// </summary>
        public static void DoubleClick(IntPtr hwnd, IntPtr hitem, bool isCursorSelect)
        {
            RECT r = GetNodeRect(hwnd, hitem);
            if (isCursorSelect)
            {
                POINT p = new POINT { x = r.left, y = r.top };
                // The rectangle is client-relative, while SetCursorPos needs screen coordinates.
                WinAPI.ClientToScreen(hwnd, ref p);
                WinAPI.SetCursorPos(p.x, p.y);
            }
            //发送消息进行双击
            WinAPI.PostMessage(hwnd, 0x0203, 0, (r.top << 16) + r.left);
            // Follows the posted double-click (0x0203) with a button-up. lParam packs y in the
            // high word and x in the low: top 20, left 10 gives 20 * 65536 + 10 = 1310730. Both
            // are posted, so this returns before the tree handles them.
            WinAPI.PostMessage(hwnd, WinAPI.Msg.WM_LBUTTONUP, 0, (r.top << 16) + r.left);

        }
    }
}
