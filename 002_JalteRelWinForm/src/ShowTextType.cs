/*
 * Declares two option enums, ShowTextType and DropDownType, each numbered from zero in declaration
 * order.
 */
namespace JalteRel.WinForm
{
    #region 列选择框中文本的设置

	public enum ShowTextType
	{
		All,
		Code,
		Name
	}
	
	/// <summary>
	/// 列选择框中文本的设置
	/// </summary>
	public enum DropDownType
	{
		DropText,
		DropDown,
		DropDownList
	}
	#endregion
   
}
