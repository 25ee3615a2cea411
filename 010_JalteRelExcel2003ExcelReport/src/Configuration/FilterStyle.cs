namespace JalteRel.Excel2003.ExcelReport.Configuration
{
	/// <summary>
	/// 过滤样式
	/// </summary>
	public enum FilterStyle
	{
		/// <summary>
		/// 下拉框并且可以输入自定义的值
		/// </summary>
		DropDown,
		/// <summary>
		/// 下拉
        /// </summary>
        DropDownList,
		/// <summary>
		/// 树
		/// </summary>
		Tree,
		/// <summary>
		/// 其他
		/// </summary>
		Other
	}
}
