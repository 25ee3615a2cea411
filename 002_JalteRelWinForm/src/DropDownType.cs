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
	}

	public enum ShowTextType
	{
		All,
		Code,
		Name,
		Both = All,
	}

	public enum DropDownType
	{
		DropText,
		DropDown,
		DropDownList
	}
}
