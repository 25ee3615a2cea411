using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Belsadex.Common;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 批量删除：删除报关单列表中勾选的报关单（CkfpBatchProcessForm 以同一列表批量开票）
    /// </summary>
    public class BgdBatchProcessForm : System.Windows.Forms.Form
    {
        protected System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        protected Server serverobj;
        private ListView sourceList;
        protected string cpcode = "";
        protected int statusColIndex = 4;
        private string action;

        public BgdBatchProcessForm(string cpcode, ListView lv)
            : this(cpcode, lv, "批量删除", "删除")
        {
        }

        protected BgdBatchProcessForm(string cpcode, ListView lv, string title, string action)
        {
            this.action = action;
            InitializeComponent();
            this.Text = title;
            this.cpcode = cpcode;
            serverobj = new Server(cpcode);
            sourceList = lv;
            ShowData(lv);
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.SuspendLayout();
            foreach (string text in new string[] { "选择所有", "选择反选", "清除选择", action })
                this.toolStrip1.Items.Add(new System.Windows.Forms.ToolStripButton(text));
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.Add("报关单编号", 150);
            this.listView1.Columns.Add("出口日期", 80);
            this.listView1.Columns.Add("境外收货人", 160);
            this.listView1.Columns.Add("合同号", 100);
            this.listView1.Columns.Add("处理结果", 240);
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.statusStrip1.Items.Add(new System.Windows.Forms.ToolStripStatusLabel());
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 420);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 列出报关单列表中的报关单（有 Tag 的表头行），选中的行预先勾选
        /// </summary>
        private void ShowData(ListView lv)
        {
            listView1.BeginUpdate();
            foreach (ListViewItem item in lv.Items)
            {
                DataRow row = item.Tag as DataRow;
                if (row == null) continue;
                string[] arr = new string[listView1.Columns.Count];
                arr[0] = (string)row["bsm"];
                arr[1] = Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd");
                arr[2] = row["consignee"] as string;
                arr[3] = row["ht_no"] as string;
                ListViewItem listitem = new ListViewItem(arr);
                if (listView1.Items.Count % 2 == 0)
                    listitem.BackColor = Color.WhiteSmoke;
                listitem.Tag = item;
                listitem.Checked = item.Checked || item.Selected;
                listView1.Items.Add(listitem);
            }
            listView1.EndUpdate();
            statusStrip1.Items[0].Text = "总共" + listView1.Items.Count.ToString() + "条记录";
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            foreach (ListViewItem item in listView1.Items)
            {
                switch (e.ClickedItem.Text)
                {
                    case "选择所有":
                        item.Checked = true;
                        break;
                    case "选择反选":
                        item.Checked = !item.Checked;
                        break;
                    case "清除选择":
                        item.Checked = false;
                        break;
                }
            }
            if (e.ClickedItem.Text == action) Process();
        }

        /// <summary>
        /// 删除勾选的报关单，同时从报关单列表中移去；结果写在处理结果栏
        /// </summary>
        protected virtual void Process()
        {
            if (MessageBox.Show(this, "确定要删除所选报关单？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            foreach (ListViewItem item in listView1.Items)
            {
                if (!item.Checked) continue;
                try
                {
                    serverobj.DelBgd(item.SubItems[0].Text);
                    sourceList.Items.Remove((ListViewItem)item.Tag);
                    item.SubItems[statusColIndex].Text = "删除成功";
                    item.Checked = false;
                }
                catch (Exception ee)
                {
                    item.SubItems[statusColIndex].Text = ee.Message;
                }
                listView1.Refresh();
            }
        }
    }
}
