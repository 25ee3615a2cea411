/*
 * A borderless window that shows an icon and a message, such as the wait notice set in
 * InitializeComponent, centred on screen and left out of the taskbar. The user can drag it by
 * holding a mouse button anywhere on the form. Setting IsShow to false makes the form close itself
 * the next time it is activated, and resets the flag to true. Setting Message repaints the label
 * straight away.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace JalteRel.Excel2003.ExcelReport
{
	/// <summary>
	/// 提示信息窗体。
	/// </summary>
	public class StatusForm : System.Windows.Forms.Form
	{
		internal System.Windows.Forms.PictureBox PictureBox1;
		internal System.Windows.Forms.Label Label1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components;
        /// <summary>
        /// Starts true. When false, dragging is disabled and the next activation closes the form.
        /// </summary>
        private bool isShow;
        /// <summary>
        /// True between MouseDown and MouseUp. Only then does MouseMove move the form.
        /// </summary>
        private bool isDown;
        /// <summary>
        /// The cursor position in form coordinates at the moment the button went down.
        /// </summary>
        private int MouseX, MouseY;
		public StatusForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

            isShow = true;
            isDown = false;
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(JalteRel.Excel2003.ExcelReport.StatusForm));
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PictureBox1
            // 
            this.PictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
            this.PictureBox1.Location = new System.Drawing.Point(6, 28);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(43, 41);
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureBox1.TabIndex = 3;
            this.PictureBox1.TabStop = false;
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.Location = new System.Drawing.Point(51, 24);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(198, 50);
            this.Label1.TabIndex = 2;
            this.Label1.Text = "正在读取数据，请稍候……";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StatusForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(250, 75);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提示信息";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StatusForm_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StatusForm_MouseUp);
            this.Activated += new System.EventHandler(this.StatusForm_Activated);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.StatusForm_MouseMove);
            this.ResumeLayout(false);

		}
		#endregion
        #region 自定义Show窗体
        private void StatusForm_Activated(object sender, System.EventArgs e)
        {
            // Resets the flag before closing, so the form's state reads as shown again after the
            // close.
            if (!IsShow)
            {
                IsShow = true;
                this.Close();
            }
        }

        private void StatusForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The point is relative to the form, so it stays the same grab point while the form
            // moves.
            MouseX = e.X;
            MouseY = e.Y;
            isDown = true;
        }

        private void StatusForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            isDown = false;
        }

        private void StatusForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (IsShow && isDown)
            {
                // Pressing at (10, 5) and moving to (14, 8) moves the form by (4, 3), which keeps
                // the grab point under the cursor.
                this.Location = new Point(this.Left + e.X - MouseX, this.Top + e.Y - MouseY);
            }
        }
        /// <summary>
		/// 显示的提示文字
		/// </summary>
        public string Message
        {
            get
            {
                return this.Label1.Text;
            }
            set
            {
                this.Label1.Text = value;
                // Refresh repaints the label at once, without waiting for the message loop, so a
                // new message appears even while the caller is busy.
                Label1.Refresh();
            }
        }
		/// <summary>
		/// 是否显示
		/// </summary>
        public bool IsShow
        {
            get
            {
                return isShow;
            }
            set
            {
                isShow = value;
            }
        }
        #endregion
	}
}
