using System;

namespace JalteRel.WinForm
{
	/// <summary>
	/// Chooses which editor supplies a field's selectable values.
	/// </summary>
	public enum SearchStyle
	{
		DropDown,		//Edit+ComboBox
		DropDownList,		// ComboBox
		Tree,               //Edit+TreeView
		Other			// 自定义处理
		
	}
	/// <summary>
	/// 文本类型。
	/// </summary>
    public enum TextType
	{
		/// <summary>
		/// Values are shared with DataType.String and DataType.Number.
		/// </summary>
		String,
		Number
	}

}
