using System;

namespace JalteRel.WinForm
{
	/// <summary>
	/// How text in a drop-down is treated: free text or numeric.
	/// </summary>
	public enum TextType
	{
		String,
		Number,
		None = String,
		General = String,
		Normal = String,
		金额 = Number,
		DecimalText = Number,
		Numeric = Number,
		Double = Number,
		StringText = String,
	}

	public enum ShowTextType
	{
		All,
		Code,
		Name,
		Both = All,
		ValueWithText = Code,
		Text = Name,
	}

	public enum DropDownType
	{
		DropText,
		DropDown,
		DropDownList,
		Simple = DropText,
		AutoComplete = DropDown,
		Autocomplete_List = DropDown,
	}
}
