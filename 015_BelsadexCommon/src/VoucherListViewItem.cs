/*
 * Extends a list-view row so it carries a `TssbData` record and reads its `ImageIndex` as tree
 * state. Indexes 0, 1 and 2 mark top-level rows, and 2 also marks an expanded row. Any other
 * index, including the default -1, counts as a child row. The array constructors put the first
 * text in the item's built-in first subitem and append the rest.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Belsadex.Common
{
	public class VoucherListViewItem : ListViewItem
	{
		private TssbData _tssbInfo = null;

		public VoucherListViewItem() : base()
		{
		}

		public VoucherListViewItem(string text) : base()
		{
			base.SubItems[0].Text = text;
		}

		public VoucherListViewItem(string[] items) : base()
		{
			// An empty array leaves the item with its one blank subitem, and a null array throws
			// on `Length`.
			if (items.Length > 0)
			{
				base.SubItems[0].Text = items[0];
				for (int i = 1; i < items.Length; i++)
					SubItems.Add(items[i]);
			}
		}

		public VoucherListViewItem(string text, int imageIndex) : base()
		{
			base.SubItems[0].Text = text;
			base.ImageIndex = imageIndex;
		}

		public VoucherListViewItem(string[] items, int imageIndex) : base()
		{
			if (items.Length > 0)
			{
				base.SubItems[0].Text = items[0];
				for (int i = 1; i < items.Length; i++)
					SubItems.Add(items[i]);
			}
			this.ImageIndex = imageIndex;
		}

		public VoucherListViewItem(string[] items, int imageIndex, Color foreColor, Color backColor, Font font) : base()
		{
			if (items.Length > 0)
			{
				base.SubItems[0].Text = items[0];
				for (int i = 1; i < items.Length; i++)
					SubItems.Add(items[i]);
			}
			this.ImageIndex = imageIndex;
			this.ForeColor = foreColor;
			this.BackColor = backColor;
			this.Font = font;
		}

		public TssbData TssbInfo
		{
			get{return _tssbInfo;}
			set{_tssbInfo = value;}
		}

		public bool IsChild
		{
			get
			{
				// An item whose `ImageIndex` was never set has -1, so it reports itself as a
				// child.
				if (this.ImageIndex == 0 || this.ImageIndex == 1 || this.ImageIndex == 2)
					return false;
				return true;
			}
		}

		public bool IsExpand
		{
			get
			{
				if (this.ImageIndex == 2)
					return true;
				return false;
			}
		}
	}
}
