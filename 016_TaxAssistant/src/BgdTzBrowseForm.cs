using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Belsadex.Business;
using Belsadex.Common;
using Belsadex.Service;

namespace TaxAssistant
{
    /// <summary>
    /// 出口退税台账管理：服务端的报关单台账（GetAllBgdTz），由报关单台账维护对话框修改。
    /// </summary>
    public class BgdTzBrowseForm : Form
    {
        private string cpcode = "";
        private VersionType versionType;
        private Server serverobj;
        private ToolStrip toolStrip1;
        private ListView listView1;
        private StatusStrip statusStrip1;
        private System.ComponentModel.IContainer components = null;

        public BgdTzBrowseForm(string regCode, VersionType versionType)
        {
            InitializeComponent();
            this.cpcode = regCode;
            this.versionType = versionType;
        }

        private void BgdTzBrowseForm_Load(object sender, EventArgs e)
        {
            this.serverobj = new Server(this.cpcode);
            this.ShowData();
        }

        // 显示数据：每份报关单一行，报关单号、出口日期和合同协议号取自其第一条明细
        private void ShowData()
        {
            try
            {
                DataSet ds = this.serverobj.GetAllBgdTz(this.cpcode, "");
                this.listView1.BeginUpdate();
                this.listView1.Items.Clear();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string bgd_no = "", lj_date = "", htxy_no = "";
                    foreach (DataRow line in ds.Tables[1].Rows)
                    {
                        if (Convert.ToString(line["bsm"]) != Convert.ToString(row["bsm"]))
                            continue;
                        bgd_no = Convert.ToString(line["bgd_no"]);
                        if (bgd_no.Length > 18)
                            bgd_no = bgd_no.Substring(0, 18);
                        if (line["lj_date"] != DBNull.Value)
                            lj_date = Convert.ToDateTime(line["lj_date"]).ToString("yyyy-MM-dd");
                        htxy_no = Convert.ToString(line["htxy_no"]);
                        break;
                    }
                    ListViewItem item = new ListViewItem(new string[] {
                        Convert.ToString(row["bsm"]), bgd_no, lj_date, htxy_no,
                        Convert.ToString(row["inv_no"]), Convert.ToString(row["bgwt_no"]), Convert.ToString(row["IDNumber"]),
                        Convert.ToString(row["yb_hl"]), Convert.ToString(row["usd_hl"]), Convert.ToString(row["memo"]) });
                    if (this.listView1.Items.Count % 2 == 0)
                        item.BackColor = Color.WhiteSmoke;
                    item.Tag = row;
                    this.listView1.Items.Add(item);
                }
                this.listView1.EndUpdate();
                this.statusStrip1.Items[0].Text = "总共" + ds.Tables[0].Rows.Count.ToString() + "条记录";
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 修改台账
        private void EditData()
        {
            if (this.listView1.SelectedItems.Count == 0)
                return;
            BgdTzEditForm form = new BgdTzEditForm(this.cpcode, (string)(this.listView1.SelectedItems[0].Tag as DataRow)["bsm"]);
            form.ShowDialog(this);
            this.ShowData();
        }

        // 运行功能
        private void RunFunction(string functionName)
        {
            switch (functionName)
            {
                case "刷新":
                    this.ShowData();
                    break;
                case "修改":
                    this.EditData();
                    break;
            }
        }

        private void ToolStripButton_Click(object sender, EventArgs e)
        {
            this.RunFunction((sender as ToolStripButton).Text);
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            this.RunFunction("修改");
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
            foreach (string text in new string[] { "刷新", "修改" })
                this.toolStrip1.Items.Add(new ToolStripButton(text, null, new EventHandler(this.ToolStripButton_Click)));
            this.toolStrip1.Name = "toolStrip1";
            // 
            // listView1
            // 
            foreach (string text in new string[] { "统一编号", "报关单号", "出口日期", "合同协议号", "发票号", "报关委托书号", "业务员", "原币汇率", "美元汇率", "备注" })
                this.listView1.Columns.Add(text, 100);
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
            // BgdTzBrowseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 480);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "BgdTzBrowseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "出口退税台账管理";
            this.Load += new System.EventHandler(this.BgdTzBrowseForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
