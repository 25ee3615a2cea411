using System;
using System.Windows.Forms;

namespace JalteRel.WinForm
{
	/// <summary>
	/// 输入方案名称的对话框；确定时InputText为输入的名称。
	/// </summary>
	public class InputForm : Form
	{
		private System.Windows.Forms.TextBox InputBox;

		public InputForm()
		{
			Label label = new Label();
			label.Text = "方案名称";
			label.Location = new System.Drawing.Point(12, 15);
			label.AutoSize = true;
			InputBox = new System.Windows.Forms.TextBox();
			InputBox.Location = new System.Drawing.Point(72, 12);
			InputBox.Size = new System.Drawing.Size(200, 21);
			Button ok = new Button();
			ok.Text = "确定(&E)";
			ok.Location = new System.Drawing.Point(116, 44);
			ok.DialogResult = DialogResult.OK;
			Button cancel = new Button();
			cancel.Text = "取消(&C)";
			cancel.Location = new System.Drawing.Point(197, 44);
			cancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { label, InputBox, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new System.Drawing.Size(284, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "保存方案";
		}

		public string InputText
		{
			get { return InputBox.Text.Trim(); }
			set { InputBox.Text = value; }
		}
	}
}
