/*
 * Wraps an Excel interop Font and exposes bold, italic, size, name, color and the script and
 * strike flags as typed .NET properties. The COM object returns loosely typed values, so each
 * getter converts them with System.Convert. Color goes through the same byte reordering as the
 * border wrapper, mapping System.Drawing's ARGB value to Excel's integer with red in the low byte.
 * An explicit Dispose releases the COM reference, clears it and suppresses the finalizer.
 */
using System;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// Font 的摘要说明。
	/// </summary>
	public class Font:IDisposable
	{
		private Microsoft.Office.Interop.Excel.Font _FontCOM;

		public Font(Microsoft.Office.Interop.Excel.Font ExcelObj)
		{
			Init(ExcelObj);
		}

		private void Init(Microsoft.Office.Interop.Excel.Font ExcelObj)
		{
			_FontCOM=ExcelObj;
		}

		~Font()
		{
			this.Dispose();
		}

		/// <summary>
		/// Builds Excel's color integer with blue in the high byte and red in the low byte. For
		/// example, Color.FromArgb(0x10,0x20,0x30) has ToArgb 0xFF102030 and becomes 0x302010.
		/// Alpha is discarded.
		/// </summary>
		private int ARGBToRGB(System.Drawing.Color Color)
		{
			int R,G,B,RGBValue;

			int ARGBValue=Color.ToArgb();
			B=ARGBValue&0xff;
			G=(ARGBValue>>8)&0xff;
			R=(ARGBValue>>16)&0xff;
			RGBValue=(B<<16 | G << 8| R) ;

			return RGBValue;
		}

		/// <summary>
		/// Reverses ARGBToRGB: 0x302010 gives back R=0x10, G=0x20, B=0x30. The result is always
		/// opaque because FromArgb(r,g,b) sets alpha to 255.
		/// </summary>
		private System.Drawing.Color RGBToARGB(int RGBValue)
		{
			System.Drawing.Color Temp;
			
			int R, G, B;  
			R = RGBValue & 0xff;  
			G = (RGBValue >> 8) & 0xff;  
			B = (RGBValue >> 16) & 0xff;  
			Temp=System.Drawing.Color.FromArgb(R,G,B);

			return Temp;
		}

		#region 字体属性

		/// <summary>
		/// 是否粗体字
		/// </summary>
		public bool Bold
		{
			get
			{
				return System.Convert.ToBoolean(_FontCOM.Bold);
			}
			set
			{
				_FontCOM.Bold=System.Convert.ToBoolean(value);
			}
		}

		/// <summary>
		/// 字体颜色（Color）
		/// </summary>
		public System.Drawing.Color Color
		{
			get
			{
				
				// Excel may hand back the color as a double, so it is converted to an int before
				// its bytes are split.
				return RGBToARGB(System.Convert.ToInt32(_FontCOM.Color));
			}
			set
			{
				_FontCOM.Color=ARGBToRGB(value);
			}
		}

		/// <summary>
		/// 字体颜色（ColorIndex）
		/// </summary>
		public int ColorIndex
		{
			get
			{
				return System.Convert.ToInt32(_FontCOM.ColorIndex);
			}
			set
			{
				_FontCOM.ColorIndex=System.Convert.ToInt32(value);
			}
		}

		/// <summary>
		/// 斜体
		/// </summary>
		public bool Italic
		{
			get
			{
				return System.Convert.ToBoolean(_FontCOM.Italic);
			}
			set
			{
				_FontCOM.Italic=System.Convert.ToBoolean(value);
			}
		}

		/// <summary>
		/// 字体名称
		/// </summary>
		public string Name
		{
			get
			{
				return Convert.ToString(_FontCOM.Name);
			}
			set
			{
				_FontCOM.Name=Convert.ToString(value);
			}
		}

		/// <summary>
		/// 是否轮廓显示
		/// </summary>
		public bool OutlineFont
		{
			get
			{
				return System.Convert.ToBoolean(_FontCOM.OutlineFont);
			}
			set
			{
				_FontCOM.OutlineFont=System.Convert.ToBoolean(value);
			}
		}

		/// <summary>
		/// 字体大小
		/// </summary>
		public int Size
		{
			get
			{
				// Convert.ToInt32 rounds a fractional point size to even, so 10.5 reads as 10 and
				// 11.5 reads as 12.
				return System.Convert.ToInt32(_FontCOM.Size);
			}
			set
			{
				// Only whole point sizes reach Excel through this setter, so a size such as 10.5
				// cannot be set here.
				_FontCOM.Size=System.Convert.ToInt32(value);
			}
		}

		/// <summary>
		/// 是否加删除线
		/// </summary>
		public bool Strikethrough
		{
			get
			{
				return System.Convert.ToBoolean(_FontCOM.Strikethrough);
			}
			set
			{
				_FontCOM.Strikethrough=System.Convert.ToBoolean(value);
			}
		}

		/// <summary>
		/// 是否是下标
		/// </summary>
		public bool Subscript
		{
			get
			{
				return System.Convert.ToBoolean(_FontCOM.Subscript);
			}
			set
			{
				_FontCOM.Subscript=System.Convert.ToBoolean(value);
			}
		}

		/// <summary>
		/// 是否是上标
		/// </summary>
		public bool Superscript
		{
			get
			{
				return System.Convert.ToBoolean(_FontCOM.Superscript);
			}
			set
			{
				_FontCOM.Superscript=System.Convert.ToBoolean(value);
			}
		}

		/// <summary>
		/// 是否为下划线字
		/// </summary>
		public bool Underline
		{
			get
			{
				// Any style but none reads as true. Writing true selects whatever style
				// the application maps true to.
				return System.Convert.ToInt32(_FontCOM.Underline)!=(int)Microsoft.Office.Interop.Excel.XlUnderlineStyle.xlUnderlineStyleNone;
			}
			set
			{
				_FontCOM.Underline=System.Convert.ToBoolean(value);
			}
		}

		#endregion

		/// <summary>
		/// 该对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Font ComObject
		{
			get
			{
				return _FontCOM;
			}
			set
			{
				Init(value);
			}
		}

		public void Dispose()
		{
			// The null check, together with clearing the field on the next lines, means a second
			// Dispose call skips ReleaseComObject.
			if(_FontCOM!=null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(_FontCOM);
				_FontCOM=null;
			}
			// After an explicit Dispose the finalizer does not run, so the finalizer's own Dispose
			// call cannot release the COM object again.
			GC.SuppressFinalize(this);
			GC.Collect();

		}
	}
}
