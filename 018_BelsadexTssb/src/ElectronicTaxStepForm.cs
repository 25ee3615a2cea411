using System;
using System.Data;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 正式申报的办理流程，调查评估环节另列其子流程
    /// </summary>
    public class ElectronicTaxStepForm : Form
    {
        private static readonly string[] Columns = { "lchjmc", "流程环节", "blrq", "办理日期", "jsrmc", "经办人",
            "zzs_ts_amt", "增值税退税额", "xfs_ts_amt", "消费税退税额", "zk_zzs_ts_amt", "暂扣增值税", "zk_xfs_ts_amt", "暂扣消费税", "mdse", "免抵税额" };
        private ListView listView1;
        private ListView listView2;
        private Splitter splitter1;
        private Button closeButton;

        public ElectronicTaxStepForm(DataTable steps, DataTable dcpgSteps)
        {
            InitializeComponent();
            TssbListView.Fill(listView1, steps, Columns);
            if (dcpgSteps != null)
                TssbListView.Fill(listView2, dcpgSteps, Columns);
            else
            {
                listView2.Visible = false;
                splitter1.Visible = false;
            }
        }

        private void InitializeComponent()
        {
            this.listView1 = TssbListView.Create();
            this.listView2 = TssbListView.Create();
            this.splitter1 = new Splitter();
            this.closeButton = new Button();
            this.SuspendLayout();
            this.listView2.Dock = DockStyle.Bottom;
            this.listView2.Height = 140;
            this.splitter1.Dock = DockStyle.Bottom;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Text = "关闭";
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.listView2);
            this.Controls.Add(TssbListView.CreateButtons(this.closeButton));
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(720, 400);
            this.Name = "ElectronicTaxStepForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "办理流程";
            this.ResumeLayout(false);
        }
    }
}
