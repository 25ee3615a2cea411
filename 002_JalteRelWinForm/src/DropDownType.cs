/*
 * Three enums in which most names are aliases assigned to a base member. Each alias is equal to
 * that base, so TextType holds only two distinct values and ShowTextType and DropDownType hold
 * three each.
 */
using System;

namespace JalteRel.WinForm
{
	public enum TextType
	{
		String,
		Number,
		/// <summary>
		/// Because several names share one value, Enum.ToString on such a value may return any of
		/// those names, so don't depend on the name you get back.
		/// </summary>
		None = String,
		General = String,
		Normal = String,
		金额 = Number,
		Char = String,
		Varchar = String,
		Decimal = Number,
		Float = Number,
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
		/// <summary>
		/// ValueWithText equals Code, not All, so it behaves exactly like Code.
		/// </summary>
		ValueWithText = Code,
		Text = Name,
	}

	public enum DropDownType
	{
		DropText,
		DropDown,
		DropDownList,
		Camparison = DropDownList,
		OnlySelected = DropDownList,
		Normal = DropDown,
		Editable = DropDown,
		ValueOnly = DropDown,
		Simple = DropText,
		AutoComplete = DropDown,
		Autocomplete_List = DropDown,
	}
}
