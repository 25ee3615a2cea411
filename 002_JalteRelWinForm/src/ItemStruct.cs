using System;

namespace JalteRel.WinForm
{
	/// <summary>
	/// ComboBox中的一项：ID、编码和名称。
	/// </summary>
	public struct ItemStruct
	{
		public int id;
		public string code;
		public string name;

		public ItemStruct(int id, string code, string name)
		{
			this.id = id;
			this.code = code;
			this.name = name;
		}

		/// <summary>
		/// 编码与名称之间隔SpaceLength个空格。
		/// </summary>
		public string ToString(int SpaceLength)
		{
			return code + new string(' ', SpaceLength) + name;
		}
	}
}
