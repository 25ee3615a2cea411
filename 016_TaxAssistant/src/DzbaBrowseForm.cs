using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;
using Belsadex.Tssb;

namespace TaxAssistant
{
    /// <summary>
    /// 单证备案管理：已申报的各所属期、批次及其备案状态（GetAllDzba），备案和取消备案（SaveDzbaFlag、
    /// DelDzbaFlag），查看一个批次的备案单证（GetDzba）。给定所属期和批次时只列出该批次。
    /// </summary>
    public class DzbaBrowseForm : Form
    {
        private string cpcode = "";
        private VersionType versionType;
        private string sb_ym = "";
        private string sb_pc = "";
        private Server serverobj;
        private ToolStrip toolStrip1;
        private ListView listView1;
        private StatusStrip statusStrip1;
        private System.ComponentModel.IContainer components = null;

        public DzbaBrowseForm(string regCode, VersionType versionType)
        {
            InitializeComponent();
            this.cpcode = regCode;
            this.versionType = versionType;
        }

        public DzbaBrowseForm(string regCode, VersionType versionType, string sb_ym, string sb_pc)
            : this(regCode, versionType)
        {
            this.sb_ym = sb_ym;
            this.sb_pc = sb_pc;
            this.Text = "单证备案管理(" + sb_ym + "-" + sb_pc + ")";
        }

        private void DzbaBrowseForm_Load(object sender, EventArgs e)
        {
            this.serverobj = new Server(this.cpcode);
            this.ShowData();
        }

        // 显示数据
        private void ShowData()
        {
            try
            {
                DataTable dt = this.serverobj.GetAllDzba("").Tables[0];
                this.listView1.BeginUpdate();
                this.listView1.Items.Clear();
                foreach (DataRow row in dt.Rows)
                {
                    if (this.sb_ym != "" && ((string)row["sb_ym"] != this.sb_ym || (this.sb_pc != "" && (string)row["sb_pc"] != this.sb_pc)))
                        continue;
                    ListViewItem item = new ListViewItem(new string[] {
                        (string)row["sb_ym"], (string)row["sb_pc"], Convert.ToString(row["bgd_count"]),
                        Convert.ToInt32(row["sb_flag"]) == 1 ? "已备案" : "未备案" });
                    if (this.listView1.Items.Count % 2 == 0)
                        item.BackColor = Color.WhiteSmoke;
                    item.Tag = row;
                    this.listView1.Items.Add(item);
                }
                this.listView1.EndUpdate();
                this.statusStrip1.Items[0].Text = "总共" + this.listView1.Items.Count.ToString() + "条记录";
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 打勾的批次，未打勾时为选中的批次
        private DataTable GetCheckedBatches()
        {
            DataTable table = new DataTable("dzba");
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("sb_ym", typeof(string));
            table.Columns.Add("sb_pc", typeof(string));
            foreach (ListViewItem item in this.listView1.Items)
            {
                if (item.Checked || (this.listView1.CheckedItems.Count == 0 && item.Selected))
                    table.Rows.Add(this.cpcode, (item.Tag as DataRow)["sb_ym"], (item.Tag as DataRow)["sb_pc"]);
            }
            return table;
        }

        // 运行功能
        private void RunFunction(string functionName)
        {
            try
            {
                switch (functionName)
                {
                    case "刷新":
                        this.ShowData();
                        break;
                    case "备案":
                        this.serverobj.SaveDzbaFlag(this.GetCheckedBatches());
                        this.ShowData();
                        break;
                    case "取消备案":
                        this.serverobj.DelDzbaFlag(this.GetCheckedBatches());
                        this.ShowData();
                        break;
                    case "备案单证":
                        if (this.listView1.SelectedItems.Count > 0)
                        {
                            DataRow row = this.listView1.SelectedItems[0].Tag as DataRow;
                            PrintDzbaForm form = new PrintDzbaForm(this.cpcode, (string)row["sb_ym"], (string)row["sb_pc"], this.versionType);
                            form.ShowDialog(this);
                        }
                        break;
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void ToolStripButton_Click(object sender, EventArgs e)
        {
            this.RunFunction((sender as ToolStripButton).Text);
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            this.RunFunction("备案单证");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.listView1 = new System.Windows.Forms.ListView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            foreach (string text in new string[] { "刷新", "备案", "取消备案", "备案单证" })
                this.toolStrip1.Items.Add(new ToolStripButton(text, null, new EventHandler(this.ToolStripButton_Click)));
            this.toolStrip1.Name = "toolStrip1";
            // 
            // listView1
            // 
            foreach (string text in new string[] { "所属期", "批次", "申报笔数", "备案状态" })
                this.listView1.Columns.Add(text, 100);
            this.listView1.CheckBoxes = true;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.Add(new ToolStripStatusLabel());
            this.statusStrip1.Name = "statusStrip1";
            // 
            // DzbaBrowseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DzbaBrowseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "单证备案管理";
            this.Load += new System.EventHandler(this.DzbaBrowseForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
