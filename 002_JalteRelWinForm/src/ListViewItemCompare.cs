/*
 * An IComparer that compares the text of one subitem column of two ListView items as strings,
 * dates or numbers, ascending or descending. Callers set ColumnIndex, CompareType and SortType, or
 * flip the direction with ConvertSortType, before sorting, so it can serve as a ListView's
 * ListViewItemSorter.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace JalteRel.WinForm
{
	public enum ListViewItemSortType
	{
		Ascending,
		Descending
	}
	/// <summary>
	/// Every alias maps to String, Number or DateTime, so the switch in Compare handles all named
	/// members.
	/// </summary>
	public enum ListViewItemCompareType
	{
		String,
		Number,
		DateTime,
		Text = String,
		Double = Number,
		SDouble = Number,
		Price = Number,
		Auto = String,
		Character = String,
		CurrentCultureString = String,
		STRINGEX = String,
		文本型 = String,
		CurrentCultureFloatString = Number,
		DECIMAL = Number,
		Decimal = Number,
		整型 = Number,
		浮点型 = Number,
		DOUBLE = Number,
		STRING = String,
		Time = DateTime,
		Date = DateTime,
		Numeric = Number,
		Long = Number,
		日期 = DateTime,
		数值 = Number,
		文本 = String,
	}
	public class ListViewItemCompare:IComparer
	{
		private ListViewItemCompareType compareType;
		private ListViewItemSortType sortType;
		private int columnIndex;
		/// <summary>
		/// Defaults are: first column, string comparison, ascending order.
		/// </summary>
		public ListViewItemCompare()
		{
			columnIndex=0;
			compareType=ListViewItemCompareType.String;
			sortType=ListViewItemSortType.Ascending;
		}
		public ListViewItemCompareType CompareType
		{
			get{return compareType;}
			set{compareType=value;}
		}
		public ListViewItemSortType SortType
		{
			get{return sortType;}
			set{sortType=value;}
		}
		public void ConvertSortType()
		{
			if(SortType == ListViewItemSortType.Ascending)
				SortType = ListViewItemSortType.Descending;
			else
				SortType = ListViewItemSortType.Ascending;
		}
		public int ColumnIndex
		{
			get{return columnIndex;}
			set{columnIndex=value;}
		}

		/// <summary>
		/// Any failure returns 0, so the two items are treated as equal. Failures include a
		/// non-ListViewItem argument, a ColumnIndex outside the subitems, and text that Convert
		/// cannot parse.
		/// </summary>
		public int Compare(object x,object y)
		{
			try
			{
				x = ((ListViewItem)x).SubItems[ColumnIndex].Text;
				y = ((ListViewItem)y).SubItems[ColumnIndex].Text;
				// If either text is empty, the texts are compared as strings whatever CompareType
				// is. An empty cell therefore sorts before any text ascending and after it
				// descending, and never reaches a date or number conversion.
				if((string)x==""||(string)y=="")
				{
					if(x == y)
						return 0;
					if (SortType == ListViewItemSortType.Ascending)
						return string.Compare((string)x,(string)y);
					else
						return string.Compare((string)y,(string)x);
				}
				// Descending order is produced by swapping the arguments, not by negating the
				// result.
				switch (CompareType)
				{
					case ListViewItemCompareType.String:
						if (SortType == ListViewItemSortType.Ascending)
							return string.Compare((string)x,(string)y);
						else
							return string.Compare((string)y,(string)x);
					case ListViewItemCompareType.DateTime:
						if (SortType == ListViewItemSortType.Ascending)
							return DateTime.Compare(Convert.ToDateTime(x),Convert.ToDateTime(y));
						else
							return DateTime.Compare(Convert.ToDateTime(y),Convert.ToDateTime(x));
					case ListViewItemCompareType.Number:
						if (SortType == ListViewItemSortType.Ascending)
						{
							if(Convert.ToDouble(x) == Convert.ToDouble(y))
								return 0;
							else if(Convert.ToDouble(x)- Convert.ToDouble(y)>0)
								return 1;
							else
								return -1;
						}
						else
						{
							if(Convert.ToDouble(y) == Convert.ToDouble(x))
								return 0;
							else if(Convert.ToDouble(y)- Convert.ToDouble(x)>0)
								return 1;
							else
								return -1;
						}
					// Reached only by an integer cast to the enum that matches no member.
					default:
						return 0;
				}		
			}
			catch
			{
				return 0;
			}

				
		}

	}
}
