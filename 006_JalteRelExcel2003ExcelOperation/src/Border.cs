/*
 * Wraps one Excel interop Border so callers can read and write its line style, weight and color
 * through .NET types. Color is translated between System.Drawing's packed ARGB value and Excel's
 * integer, which keeps red in the low byte, by the two private converters. The constructor or the
 * ComObject setter stores the COM reference, and Dispose releases it; the finalizer also calls
 * Dispose.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// Border 的摘要说明。
	/// </summary>
	public class Border:IDisposable
	{
		/// <summary>
		/// 框线对象属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Border _BorderCOM;

		public Border(Microsoft.Office.Interop.Excel.Border ExcelObj)
		{
			Init(ExcelObj);
		}
		
		private void Init(Microsoft.Office.Interop.Excel.Border ExcelObj)
		{
			_BorderCOM=ExcelObj;
		}
		~Border()
		{
			Dispose();
		}
		#region 普通属性
		public Microsoft.Office.Interop.Excel.Application Application
		{
			get
			{
				return _BorderCOM.Application;
			}
		}
		public Microsoft.Office.Interop.Excel.XlCreator Creator
		{
			get
			{
				return _BorderCOM.Creator;
			}
		}
		public object Parent
		{
			get
			{
				return _BorderCOM.Parent;
			}
		}
		#endregion

		#region 边框样式属性
		public XlLineStyle LineStyle
		{
			get
			{
				// LineStyle comes back from COM as an object, so it is cast to the enum here.
				return (XlLineStyle)_BorderCOM.LineStyle;
			}
			set
			{
				_BorderCOM.LineStyle=value;
			}
		}


		/// <summary>
		/// 边框颜色。
		/// </summary>
		public System.Drawing.Color Color
		{
			get
			{
				// The COM Color value arrives as an object, such as a boxed double, so
				// Convert.ToInt32 turns it into an int before its bytes are split.
				return RGBToARGB(System.Convert.ToInt32(_BorderCOM.Color));
			}
			set
			{
				_BorderCOM.Color=ARGBToRGB(value);			
			}
		}

		/// <summary>
		/// 自定义边框量度，有最细、细、中、粗、特粗，
		/// </summary>
		public XlBorderWeight Weight
		{
			get
			{
				return (XlBorderWeight)(_BorderCOM.Weight);
			}
			set
			{
				_BorderCOM.Weight=value;
			}
		}
		#endregion

		/// <summary>
		/// Moves red to the low byte and blue to the high byte, and drops alpha. For example,
		/// Color.FromArgb(0x10,0x20,0x30) has ToArgb 0xFF102030, so R=0x10, G=0x20, B=0x30, and the
		/// result is 0x302010.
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
		/// Reverses ARGBToRGB: 0x302010 gives R=0x10, G=0x20, B=0x30. FromArgb(r,g,b) always
		/// produces an opaque color, so any alpha set on the way in is lost.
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

		/// <summary>
		/// 该对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Border ComObject
		{
			get
			{
				return _BorderCOM;
			}
			set
			{
				Init(value);
			}
		}

		/// <summary>
		/// 销毁当前对象的实例。
		/// </summary>
		public void Dispose()
		{
			//此处只能释放_BorderCOM，如果释放了_BordersCOM和它也将释放的，
			//因此再次释放就发生错误。
			if(_BorderCOM!=null && System.Runtime.InteropServices.Marshal.IsComObject(_BorderCOM)) System.Runtime.InteropServices.Marshal.ReleaseComObject(_BorderCOM);
			GC.Collect();
		}

	}
}
