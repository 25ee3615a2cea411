using System;
using System.Windows.Forms;

namespace TaxRefundTools
{
	/// <summary>
	/// 延时提示框：显示提示文字，给定秒数后自行关闭（点击也关闭）。
	/// </summary>
	public class TimeMessageForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label MessageLabel;
		private System.Windows.Forms.Timer timer1;

		public TimeMessageForm(string text, int seconds)
		{
			InitializeComponent();
			this.MessageLabel.Text = text;
			this.timer1.Interval = seconds * 1000;
		}

		private void InitializeComponent()
		{
			this.MessageLabel = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.MessageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.MessageLabel.Click += new System.EventHandler(this.CloseForm);
			this.timer1.Tick += new System.EventHandler(this.CloseForm);
			this.ClientSize = new System.Drawing.Size(280, 80);
			this.Controls.Add(this.MessageLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimeMessageForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "提示";
			this.Shown += new System.EventHandler(this.TimeMessageForm_Shown);
		}

		private void TimeMessageForm_Shown(object sender, EventArgs e)
		{
			timer1.Start();
		}

		private void CloseForm(object sender, EventArgs e)
		{
			timer1.Stop();
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) timer1.Dispose();
			base.Dispose(disposing);
		}
	}
}
