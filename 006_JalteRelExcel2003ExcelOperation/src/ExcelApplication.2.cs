using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// ExcelApplication 的摘要说明。
	/// </summary>
	public class ExcelApplication:IDisposable
	{
		/// <summary>
		/// Excel应用程序属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.ApplicationClass _ApplicationCOM;

		#region 框架方法

		/// <summary>
		/// 初始化Excel应用程序实例
		/// </summary>
		public ExcelApplication()
		{
			// Starts a new application instance every time this constructor is used.
			Init(null);
		}

		/// <summary>
		/// 初始化Excel应用程序实例
		/// </summary>
		/// <param name="ExcelObj"></param>
		private void Init(Microsoft.Office.Interop.Excel.ApplicationClass ExcelObj)
		{
			// A null argument means "create a new instance". Any other value is adopted as it is.
			if (ExcelObj==null)
			{
				_ApplicationCOM=new Microsoft.Office.Interop.Excel.ApplicationClass();
			}
			else
			{
				_ApplicationCOM=ExcelObj;
			}
		}
		/// <summary>
		/// The finalizer only releases the COM reference; it never calls Quit, so the application
		/// process can keep running.
		/// </summary>
		~ExcelApplication()
		{
			this.Dispose();
		}
		#endregion

		#region 公共方法

		/// <summary>
		/// 应用程序实例是否可见
		/// </summary>
		public bool Visible
		{
			get
			{
				return _ApplicationCOM.Visible;
			}
			set
			{
				_ApplicationCOM.Visible=value;
			}
		}
		/// <summary>
		/// 提示框是否显示
		/// </summary>
		public bool DisplayAlerts
		{
			get
			{
				return _ApplicationCOM.DisplayAlerts;
			}
			set
			{
				_ApplicationCOM.DisplayAlerts=value;
			}
		}

		/// <summary>
		/// 工作簿集合（只读属性）
		/// </summary>
		public WorkbookCollection Workbooks
		{
			get
			{
				// Each read builds a new collection snapshot of the workbooks open right now, so
				// wrappers from two reads are different objects.
				return new WorkbookCollection(this._ApplicationCOM);
			}
		}
		/// <summary>
		/// 新建工作簿中工作表的个数
		/// </summary>
		public int SheetsInNewWorkbook
		{
			get
			{
				return this._ApplicationCOM.SheetsInNewWorkbook;
			}
			set
			{
				this._ApplicationCOM.SheetsInNewWorkbook=value;
			}
		}

		/// <summary>
		/// 关闭Excel应用程序
		/// </summary>
		public void Close()
		{
			try
			{
				//先关闭所有工作簿
				Workbooks.CloseAll();
			}
			catch
			{}

			//再关闭应用程序实例
			if (_ApplicationCOM!=null)	_ApplicationCOM.Quit();
			//调用Dispose方法，释放资源。
			Dispose();
		}

		/// <summary>
		/// 该对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.ApplicationClass ComObject
		{
			get
			{
				return _ApplicationCOM;
			}
			set
			{
				Init(value);
			}
		}
		#endregion
		#region WindowsAPI
		/// <summary>
		/// 指定窗口的显式状态
		/// </summary>
		public XlWindowState WindowState
		{
			get
			{
				return this._ApplicationCOM.WindowState;
			}
			set
			{
				this._ApplicationCOM.WindowState=value;
			}
		}

		/// <summary>
		/// The window handle from Hwnd is passed as an int to the Win32 SetFocus call.
		/// </summary>
		[DllImport("user32",EntryPoint="SetFocus")]
		private static extern int SetFocus(int hwnd);

		/// <summary>
		/// 应用程序获取焦点
		/// </summary>
		public void SetFocus()
		{
			SetFocus(_ApplicationCOM.Hwnd);
		}
		#endregion

		/// <summary>
		/// Clears the reference and suppresses finalization, so after Close the finalizer does not
		/// release the COM object a second time.
		/// </summary>
		public void Dispose()
		{
			if(_ApplicationCOM!=null) System.Runtime.InteropServices.Marshal.ReleaseComObject(_ApplicationCOM);
			_ApplicationCOM=null;
			GC.SuppressFinalize(this);
			GC.Collect();
		}
	}
}
