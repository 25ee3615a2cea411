/*
 * Extends ListViewItem with a link to a TssbData row and reads the row's tree role from its
 * ImageIndex. The array constructors put the first string in SubItems[0] and append the rest as
 * subitems; an empty array leaves the text unset.
 */
using System.Windows.Forms;
using System.Drawing;
namespace InvoiceAssistant.Common
{
	public class VoucherListViewItem :ListViewItem
	{
		public VoucherListViewItem()
		{
		}
		public VoucherListViewItem(string text)
		{
			SubItems[0].Text=text;
		}
		public VoucherListViewItem(string[] items)
		{
			if(items.Length>0)
			{
				SubItems[0].Text=items[0];
				for(int i=1;i<items.Length;i++)
				{
					SubItems.Add(items[i]);
				}
			}
		}
		public VoucherListViewItem(string text, int imageIndex)
		{
			SubItems[0].Text=text;
			ImageIndex=imageIndex;
		}
		public VoucherListViewItem(string[] items, int imageIndex)
		{
			if(items.Length>0)
			{
				SubItems[0].Text=items[0];
				for(int i=1;i<items.Length;i++)
				{
					SubItems.Add(items[i]);
				}
			}
			ImageIndex=imageIndex;
		}
		public VoucherListViewItem(string[] items, int imageIndex, Color foreColor, Color backColor, Font font)
		{
			if(items.Length>0)
			{
				SubItems[0].Text=items[0];
				for(int i=1;i<items.Length;i++)
				{
					SubItems.Add(items[i]);
				}
			}
			ImageIndex=imageIndex;
			ForeColor=foreColor;
			BackColor=backColor;
			Font=font;
		}
		private TssbData _zyfp;
		public TssbData TssbInfo
		{
			get{return _zyfp;}
			set{_zyfp=value;}
		}
		public bool IsChild
		{
			get
			{
				// Image indexes 0, 1 and 2 mark top-level rows; any other value counts as a child,
				// including the default -1 of an item built without an image index.
				if(ImageIndex==0||ImageIndex==1||ImageIndex==2)
					return false;
				return true;				
			}
		}
		public bool IsExpand
		{
			get
			{
				// Only index 2 means expanded.
				if(ImageIndex==2)
					return true;
				return false;
			}
		}
	}
}
