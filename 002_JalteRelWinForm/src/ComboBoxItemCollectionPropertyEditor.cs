using System;
using System.Drawing.Design;

namespace JalteRel.WinForm
{
	/// <summary>
	/// 设计器中ComboBox.Items的属性编辑器：项在代码中用Items.Add添加，设计器里不另行编辑。
	/// </summary>
	public class ComboBoxItemCollectionPropertyEditor : UITypeEditor
	{
	}
}
