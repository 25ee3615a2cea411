using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 数据自检疑点：全部疑点可跳过(actionCode为0)时才能继续申报
    /// </summary>
    public class ElectronicTaxCheckResultForm : Form
    {
        private ListView listView1;
        private Button okButton;
        private Button cancelButton;

        public ElectronicTaxCheckResultForm(string sb_ym, JArray validateTips)
            : this(sb_ym, "", validateTips)
        {
        }

        public ElectronicTaxCheckResultForm(string sb_ym, string sb_pc, JArray validateTips)
        {
            InitializeComponent();
            this.Text = "申报疑点(" + sb_ym + (sb_pc == "" ? "" : "-" + sb_pc) + ")";
            bool canContinue = true;
            listView1.Columns.Add("疑点", 480);
            listView1.Columns.Add("处理", 80);
            foreach (JToken tip in validateTips ?? new JArray())
            {
                bool skip = tip["actionCode"] != null && tip["actionCode"].Value<string>() == "0";
                canContinue = canContinue && skip;
                string text = tip["validateResultTip"] == null ? "" : tip["validateResultTip"].Value<string>();
                listView1.Items.Add(new ListViewItem(new string[] { text, skip ? "可跳过" : "不可跳过" }));
            }
            okButton.Enabled = canContinue;
        }

        private void InitializeComponent()
        {
            this.listView1 = TssbListView.Create();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Text = "继续申报";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Text = "取消";
            this.Controls.Add(this.listView1);
            this.Controls.Add(TssbListView.CreateButtons(this.cancelButton, this.okButton));
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(600, 320);
            this.Name = "ElectronicTaxCheckResultForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
