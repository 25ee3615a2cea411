/*
 * Option enums for ListViewItemCompare: how cell text is interpreted, and which direction to sort.
 */
using System;

namespace JalteRel.WinForm
{
   #region 对比返回的类型

	/// <summary>
	/// 对比返回的类型
	/// </summary>
	public enum ListViewItemCompareType
	{
		String,
		Number,
		DateTime
	}
   #endregion

   #region 排列的类型
	/// <summary>
	/// 排列的类型
	/// </summary>
	public enum ListViewItemSortType
	{
		Ascending,
		Descending
	}
   #endregion
}
