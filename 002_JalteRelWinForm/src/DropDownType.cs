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
		Char = String,
		Varchar = String,
		Decimal = Number,
		Float = Number,
		Numeric = Number,
	}

	public enum ShowTextType
	{
		All,
		Code,
		Name,
		TextOnly = Code,
		OnlyText = Code,
		code = Code,
		Middle = Code,
		TrimOff = Code,
		DisplayText = Code,
		Down = Name,
		ALL = All,
		CodeName = All,
		Both = All,
		ValueAndText = All,
		CodeAndText = All,
	}

	public enum DropDownType
	{
		DropText,
		DropDown,
		DropDownList,
		Camparison = DropDownList,
		OnlySelected = DropDownList,
		Simple = DropDownList,
		Normal = DropDown,
		Editable = DropDown,
		ValueOnly = DropDown,
	}
}
