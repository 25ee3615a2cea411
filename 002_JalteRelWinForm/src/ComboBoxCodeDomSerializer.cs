using System;
using System.ComponentModel.Design.Serialization;

namespace JalteRel.WinForm
{
	/// <summary>
	/// 设计器中ComboBox的代码序列化：交给其基类控件的序列化器。
	/// </summary>
	public class ComboBoxCodeDomSerializer : CodeDomSerializer
	{
		private CodeDomSerializer BaseSerializer(IDesignerSerializationManager manager)
		{
			return (CodeDomSerializer)manager.GetSerializer(typeof(System.Windows.Forms.ComboBox), typeof(CodeDomSerializer));
		}

		public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
		{
			return BaseSerializer(manager).Deserialize(manager, codeObject);
		}

		public override object Serialize(IDesignerSerializationManager manager, object value)
		{
			return BaseSerializer(manager).Serialize(manager, value);
		}
	}
}
