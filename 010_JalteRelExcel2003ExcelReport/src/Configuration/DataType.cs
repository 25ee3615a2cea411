using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
	/// <summary>
	/// 数据类型
	/// </summary>
	public enum DataType
	{
		/// <summary>
		/// Values run 0 to 3 in this order. Reordering them changes any value saved as an integer.
		/// </summary>
		String,//字符型
		Number,//数值型
		Date,//日期型
		DateTime,//日期时间型
		Text = String//文本型，即字符型
	}
}
