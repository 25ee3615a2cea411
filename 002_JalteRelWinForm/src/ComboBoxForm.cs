/*
 * A borderless, topmost form with no taskbar entry whose client area is filled by one list box,
 * placed at whatever Location the caller sets. It also declares the user32 SetCapture and
 * ReleaseCapture imports as public statics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace JalteRel.WinForm
{
	internal class ComboBoxForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.ListBox listBox1;


		/// <summary>
		/// SetCapture sends all mouse input to the window whose handle is passed until
		/// ReleaseCapture is called.
		/// </summary>
		[DllImport("user32.DLL", EntryPoint="SetCapture", ExactSpelling=true, CharSet=CharSet.Unicode, SetLastError=true, CallingConvention=CallingConvention.StdCall)]
		public static extern int SetCapture(int hwnd);
		[DllImport("user32.DLL", EntryPoint="ReleaseCapture", ExactSpelling=true, CharSet=CharSet.Unicode, SetLastError=true, CallingConvention=CallingConvention.StdCall)]
		public static extern int ReleaseCapture();

		public ComboBoxForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}	

		/// <summary>
		/// The list box docks to fill a 192 by 14 pixel client area, so resizing the form resizes
		/// the list.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(0, 0);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(192, 14);
			this.listBox1.TabIndex = 0;
			// 
			// ComboBoxForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(192, 14);
			this.Controls.Add(this.listBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ComboBoxForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "LComboForm";
			this.TopMost = true;
			this.ResumeLayout(false);

		}

		
	}
}
