/*
 * A borderless, topmost pop-up window with no taskbar entry, filled by a single list box and
 * placed manually by whatever code shows it. It also declares the user32 SetCapture and
 * ReleaseCapture imports, which capture and release mouse input for a window handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace JalteRel.WinForm
{
	/// <summary>
	///  下拉列表框弹出窗体。
	/// 
	/// </summary>
	internal class ComboBoxForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Internal, so other code in the assembly can fill the list and read its selection
		/// directly.
		/// </summary>
		internal System.Windows.Forms.ListBox listBox1;

		/// <summary>
		/// The handle parameter is declared as int, so a caller passing a control's IntPtr Handle
		/// must convert it first.
		/// </summary>
		[DllImport("user32.DLL",EntryPoint = "SetCapture",ExactSpelling = true,CharSet = CharSet.Unicode,SetLastError = true,CallingConvention = CallingConvention.StdCall)]
		public static extern int SetCapture(int hwnd);
		[DllImport("user32.DLL",EntryPoint = "ReleaseCapture",ExactSpelling = true,CharSet = CharSet.Unicode,SetLastError = true,CallingConvention = CallingConvention.StdCall)]
		public static extern int ReleaseCapture();
		
		/// <summary>
		/// ComboBoxForm 的构造函数
		/// </summary>
		public ComboBoxForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			listBox1 = new System.Windows.Forms.ListBox();
			SuspendLayout();
			// 
			// listBox1
			// 
			listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			listBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			listBox1.ItemHeight = 12;
			listBox1.Location = new System.Drawing.Point(0, 0);
			listBox1.Name = "listBox1";
			listBox1.Size = new System.Drawing.Size(192, 14);
			listBox1.TabIndex = 0;
			// 
			// ComboBoxForm
			// 
			AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			ClientSize = new System.Drawing.Size(192, 14);
			Controls.Add(listBox1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Name = "ComboBoxForm";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Text = "LComboForm";
			TopMost = true;
			ResumeLayout(false);
		}
	}

}
