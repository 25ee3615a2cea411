using System;
using System.Windows.Forms;

namespace JalteRel.WinForm
{
	/// <summary>
	/// 输入列表值的对话框，每行一个值；确定时InputText为输入的各行。
	/// </summary>
	public class RangeInputForm : Form
	{
		private System.Windows.Forms.TextBox InputBox;

		public RangeInputForm()
		{
			InputBox = new System.Windows.Forms.TextBox();
			InputBox.Multiline = true;
			InputBox.AcceptsReturn = true;
			InputBox.ScrollBars = ScrollBars.Vertical;
			InputBox.Location = new System.Drawing.Point(12, 12);
			InputBox.Size = new System.Drawing.Size(260, 200);
			Button ok = new Button();
			ok.Text = "确定(&E)";
			ok.Location = new System.Drawing.Point(116, 222);
			ok.DialogResult = DialogResult.OK;
			Button cancel = new Button();
			cancel.Text = "取消(&C)";
			cancel.Location = new System.Drawing.Point(197, 222);
			cancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { InputBox, ok, cancel });
			CancelButton = cancel;
			ClientSize = new System.Drawing.Size(284, 258);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "列表值（每行一个）";
		}

		/// <summary>
		/// Trailing blank lines are dropped, so the last value is not followed by an empty one.
		/// </summary>
		public string InputText
		{
			get { return InputBox.Text.TrimEnd('\r', '\n'); }
			set { InputBox.Text = value; }
		}
	}
}
