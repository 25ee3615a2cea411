/*
 * A ListViewItem that carries a TssbData row in TssbInfo and reads its tree state from ImageIndex,
 * so a flat ListView can show parent and child rows. The constructors mirror ListViewItem's: the
 * first string fills the built-in SubItems[0], and the rest are appended as further subitems.
 */
using System.Windows.Forms;

namespace InvoiceAssistant.Common
{
    public class VoucherListViewItem : ListViewItem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public VoucherListViewItem() { }
        public VoucherListViewItem(string text) { this.SubItems[0].Text = text; }
        /// <summary>
        /// An empty array leaves the single default subitem with empty text. ["A","B","C"] gives
        /// the subitems "A", "B" and "C".
        /// </summary>
        public VoucherListViewItem(string[] items)
        {
            if (items.Length > 0)
            {
                this.SubItems[0].Text = items[0];
                for (int i = 1; i < items.Length; i++) this.SubItems.Add(items[i]);
            }
        }
        public VoucherListViewItem(string text, int imageIndex)
        {
            this.SubItems[0].Text = text;
            this.ImageIndex = imageIndex;
        }
        public VoucherListViewItem(string[] items, int imageIndex)
        {
            if (items.Length > 0)
            {
                this.SubItems[0].Text = items[0];
                for (int i = 1; i < items.Length; i++) this.SubItems.Add(items[i]);
            }
            ImageIndex = imageIndex;
        }
        /// <summary>
        /// Colors and font are set after the subitems are added.
        /// </summary>
        public VoucherListViewItem(string[] items, int imageIndex, System.Drawing.Color foreColor, System.Drawing.Color backColor, System.Drawing.Font font)
        {
            if (items.Length > 0)
            {
                this.SubItems[0].Text = items[0];
                for (int i = 1; i < items.Length; i++) this.SubItems.Add(items[i]);
            }
            ImageIndex = imageIndex;
            ForeColor = foreColor;
            BackColor = backColor;
            Font = font;
        }
        /// <summary>
        /// 传值属性
        /// </summary>
        private TssbData _zyfp;
        /// <summary>
        /// Stores a reference, not a copy, so edits made through TssbInfo change the same TssbData
        /// that sits in its collection.
        /// </summary>
        public TssbData TssbInfo
        {
            get { return _zyfp; }
            set { _zyfp = value; }
        }

        /// <summary>
        /// 判断是否子节点
        /// </summary>
        public bool IsChild
        {
            get
            {
                // Image indices 0, 1 and 2 mark top-level rows. Any other value, including -1 when
                // no image is set, counts as a child.
                if (ImageIndex == 0 || ImageIndex == 1 || ImageIndex == 2)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// 判断是否展开节点
        /// </summary>
        public bool IsExpand
        {
            get
            {
                // Only index 2 counts as expanded, so 0 and 1 are top-level rows that are
                // collapsed or have no children.
                if (ImageIndex == 2)
                    return true;
                else
                    return false;
            }
        }
    }
}
