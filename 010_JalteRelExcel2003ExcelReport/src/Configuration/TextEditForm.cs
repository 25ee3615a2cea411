using System;
using System.Windows.Forms;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// 文本编辑窗体，供TextEditUI编辑多行文本。
    /// </summary>
    public class TextEditForm : Form
    {
        public TextBox MemoText;
        private Button OkButton;
        private Button CancelButton1;
        private Panel ButtonPanel;

        public TextEditForm()
        {
            this.MemoText = new TextBox();
            this.OkButton = new Button();
            this.CancelButton1 = new Button();
            this.ButtonPanel = new Panel();
            this.MemoText.Multiline = true;
            this.MemoText.ScrollBars = ScrollBars.Both;
            this.MemoText.Dock = DockStyle.Fill;
            this.OkButton.Text = "确定";
            this.OkButton.DialogResult = DialogResult.OK;
            this.OkButton.Dock = DockStyle.Right;
            this.CancelButton1.Text = "取消";
            this.CancelButton1.DialogResult = DialogResult.Cancel;
            this.CancelButton1.Dock = DockStyle.Right;
            this.ButtonPanel.Height = 28;
            this.ButtonPanel.Dock = DockStyle.Bottom;
            this.ButtonPanel.Controls.Add(this.OkButton);
            this.ButtonPanel.Controls.Add(this.CancelButton1);
            this.Controls.Add(this.MemoText);
            this.Controls.Add(this.ButtonPanel);
            this.AcceptButton = this.OkButton;
            this.CancelButton = this.CancelButton1;
            this.Text = "编辑文本";
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
