/*
 * An IComparer for ListView sorting that compares the text of one sub-item column, as strings,
 * dates or numbers, in ascending or descending order. A caller sets ColumnIndex, CompareType and
 * SortType before sorting, and ConvertSortType flips the direction between sorts. Any comparison
 * failure yields 0, so problem items are treated as equal rather than stopping the sort.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace JalteRel.WinForm
{
	/// <summary>
	/// 实现对ListViewItem的对比方法
	/// </summary>
	public class ListViewItemCompare: IComparer
	{
		private ListViewItemCompareType compareType; //对比类型
		private ListViewItemSortType sortType;		//排列类型
		private int columnIndex;					//列的索引


		/// <summary>
		/// Defaults: first column, string comparison, ascending.
		/// </summary>
		public ListViewItemCompare()
		{
			columnIndex=0;
			compareType=ListViewItemCompareType.String;
			sortType=ListViewItemSortType.Ascending;
		}

		/// <summary>
		/// 对比类型CompareType
		/// </summary>
		public ListViewItemCompareType CompareType
		{
			get { return compareType; }
			set { compareType = value; }
		}

		/// <summary>
		/// 排列类型SortType
		/// </summary>
		public ListViewItemSortType SortType
		{
			get { return sortType; }
			set { sortType = value; }
		}

		/// <summary>
		/// 转换排列类型
		/// </summary>
		public void ConvertSortType()
		{
			// Toggles between the two directions; calling it twice restores the original order.
			if(SortType==ListViewItemSortType.Ascending)
				SortType=ListViewItemSortType.Descending;
			else
                SortType=ListViewItemSortType.Ascending;
		}

		/// <summary>
		/// 列的索引ColumnIndex
		/// </summary>
		public int ColumnIndex
		{
			get { return columnIndex; }
			set { columnIndex = value; }
		}


		/// <summary>
		/// 两个ListViewItem比较
		/// </summary>
		public int Compare(object x, object y)
		{
			try
			{
				// Parameters x and y are reused to hold the cell text of each item.
				x=((ListViewItem)x).SubItems[ColumnIndex].Text;
				y=((ListViewItem)y).SubItems[ColumnIndex].Text;
				// Empty text cannot be parsed as a date or number, so whenever either cell is
				// empty the pair is compared as strings whatever CompareType is. With ascending
				// order, "" sorts before any non-empty text.
				if((string)x==""||(string)y=="")
				{
					if(x.Equals(y))
						return 0;
					else
						//如果x和y不等，排序类型为升序也是按字符排序
						if(SortType==ListViewItemSortType.Ascending)
						return String.Compare((string)x,(string)y);
						else
							return String.Compare((string)y,(string)x);
				}
				switch(CompareType)
				{
					case ListViewItemCompareType.String:
						if(SortType==ListViewItemSortType.Ascending)
							return String.Compare((string)x,(string)y);
						else
							return String.Compare((string)y,(string)x);
					// Convert.ToDateTime parses using the current culture; text that does not
					// parse throws, and the catch below turns that into 0.
					case ListViewItemCompareType.DateTime:
						if(SortType==ListViewItemSortType.Ascending)
							return DateTime.Compare(Convert.ToDateTime(x),Convert.ToDateTime(y));
						else
							return DateTime.Compare(Convert.ToDateTime(y),Convert.ToDateTime(x));
						//为数字类型时，实现了大小数字的自然排列
					case ListViewItemCompareType.Number:
						// Parses both cells as doubles, so "9" sorts before "10", unlike string
						// order, and the result is only -1, 0 or 1. Descending swaps the operands:
						// with x = 2 and y = 5, 5 - 2 > 0 gives 1, placing the larger value first.
						if(SortType==ListViewItemSortType.Ascending)
							if(Convert.ToDouble(x)==Convert.ToDouble(y))return 0;
							else if((Convert.ToDouble(x)-Convert.ToDouble(y))>0)return 1;
							else return -1;
						else
							if(Convert.ToDouble(y)==Convert.ToDouble(x))return 0;
						    else if((Convert.ToDouble(y)-Convert.ToDouble(x))>0)return 1;
						    else return -1;
					// An unrecognised CompareType leaves every pair equal.
					default:
						return 0;
				}
			}
			catch
			{
				// A wrong item type, a ColumnIndex beyond an item's sub-items, or unparsable text
				// all land here and make the pair compare equal.
				return 0;
			}
		}
 
	}
}
