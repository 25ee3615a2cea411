using System;
using System.Windows.Forms;

namespace TaxRefundTools
{
	/// <summary>
	/// 信息查看器：以只读多行文本显示 MessageText，标题由调用方设置。
	/// </summary>
	public class MessageForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox MessageTextBox;
		private System.Windows.Forms.Button CloseButton;

		public MessageForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 显示的信息
		/// </summary>
		public string MessageText
		{
			get { return MessageTextBox.Text; }
			set { MessageTextBox.Text = value; }
		}

		private void InitializeComponent()
		{
			this.MessageTextBox = new System.Windows.Forms.TextBox();
			this.CloseButton = new System.Windows.Forms.Button();
			this.MessageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.MessageTextBox.Location = new System.Drawing.Point(8, 8);
			this.MessageTextBox.Multiline = true;
			this.MessageTextBox.ReadOnly = true;
			this.MessageTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.MessageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.MessageTextBox.Size = new System.Drawing.Size(424, 256);
			this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseButton.Location = new System.Drawing.Point(357, 272);
			this.CloseButton.Size = new System.Drawing.Size(75, 23);
			this.CloseButton.Text = "关闭";
			this.CancelButton = this.CloseButton;
			this.ClientSize = new System.Drawing.Size(440, 303);
			this.Controls.Add(this.MessageTextBox);
			this.Controls.Add(this.CloseButton);
			this.Name = "MessageForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "信息";
		}
	}
}
