using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;
using InvoiceAssistant.Authentication;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 增值税专用发票认证（退税勾选）：在增值税发票综合服务平台（配置 ZyfpWebPage，签名设备密码）查询可勾选的
    /// 专用发票，提交勾选，查询已勾选发票并确认。
    /// </summary>
    public class ZyfpAuthenticationForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker sdate;
        private System.Windows.Forms.DateTimePicker edate;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private Server serverobj;
        private WebAuthentication webobj;
        private VersionType VersionType;
        private string cpcode = "";
        private int statusColIndex = 5;

        public ZyfpAuthenticationForm(string cpcode, VersionType versionType)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            this.VersionType = versionType;
            serverobj = new Server(cpcode);
            sdate.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            edate.Value = DateTime.Today;
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.sdate = new System.Windows.Forms.DateTimePicker();
            this.edate = new System.Windows.Forms.DateTimePicker();
            this.listView1 = new System.Windows.Forms.ListView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.SuspendLayout();
            foreach (string text in new string[] { "查询可勾选发票", "提交勾选", "查询已勾选发票", "确认勾选", "选择所有", "清除选择" })
                this.toolStrip1.Items.Add(new System.Windows.Forms.ToolStripButton(text));
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Text = "开票日期：";
            this.sdate.Location = new System.Drawing.Point(76, 8);
            this.sdate.Size = new System.Drawing.Size(112, 21);
            this.sdate.CustomFormat = "yyyy-MM-dd";
            this.sdate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(192, 12);
            this.label2.Text = "至";
            this.edate.Location = new System.Drawing.Point(212, 8);
            this.edate.Size = new System.Drawing.Size(112, 21);
            this.edate.CustomFormat = "yyyy-MM-dd";
            this.edate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.sdate, this.label2, this.edate });
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Size = new System.Drawing.Size(760, 36);
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.Add("发票代码号码", 150);
            this.listView1.Columns.Add("开票日期", 80);
            this.listView1.Columns.Add("销方名称", 200);
            this.listView1.Columns.Add("金额", 90, HorizontalAlignment.Right);
            this.listView1.Columns.Add("税额", 90, HorizontalAlignment.Right);
            this.listView1.Columns.Add("处理结果", 200);
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.statusStrip1.Items.Add(new System.Windows.Forms.ToolStripStatusLabel());
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 480);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "增值税专用发票认证";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 登录发票综合服务平台（首次操作时），签名设备密码同 ZyfpBrowseForm 的取法
        /// </summary>
        private WebAuthentication GetWebAuthentication()
        {
            if (webobj != null) return webobj;
            string passwd;
            if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.End) passwd = serverobj.GetCAPassword(Server.AgentQyxx);
            else passwd = serverobj.GetCAPassword();
            if (passwd == "") throw new Exception("请设置签名设备密码！");
            WebAuthentication web = new WebAuthentication((string)Server.GetConfiguration()["ZyfpWebPage"], passwd);
            web.Login();
            webobj = web;
            return webobj;
        }

        /// <summary>
        /// 列出发票（zyfp_no、kpdate、nsrmc、je、se）
        /// </summary>
        private void ShowData(DataTable dt)
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                ListViewItem item = new ListViewItem(new string[] { (string)dr["zyfp_no"], Convert.ToDateTime(dr["kpdate"]).ToString("yyyy-MM-dd"),
                    (string)dr["nsrmc"], Convert.ToDecimal(dr["je"]).ToString("0.00"), Convert.ToDecimal(dr["se"]).ToString("0.00"), "" });
                if (listView1.Items.Count % 2 == 0)
                    item.BackColor = Color.WhiteSmoke;
                item.Tag = dr;
                listView1.Items.Add(item);
            }
            listView1.EndUpdate();
            statusStrip1.Items[0].Text = "总共" + dt.Rows.Count.ToString() + "份发票";
        }

        /// <summary>
        /// 提交勾选的发票，每次至多5份（平台的限制）；结果写在处理结果栏
        /// </summary>
        private void Submit()
        {
            WebAuthentication web = GetWebAuthentication();
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (ListViewItem item in listView1.Items)
                if (item.Checked) items.Add(item);
            for (int i = 0; i < items.Count; i += 5)
            {
                List<ListViewItem> batch = items.GetRange(i, Math.Min(5, items.Count - i));
                string[] zyfp_no = new string[batch.Count];
                DateTime[] kpdate = new DateTime[batch.Count];
                for (int j = 0; j < batch.Count; j++)
                {
                    zyfp_no[j] = batch[j].SubItems[0].Text;
                    kpdate[j] = Convert.ToDateTime(((DataRow)batch[j].Tag)["kpdate"]);
                }
                bool success = web.TjTsZyfp(zyfp_no, kpdate);
                foreach (ListViewItem item in batch)
                {
                    item.SubItems[statusColIndex].Text = success ? "勾选成功" : "勾选失败";
                    if (success) item.Checked = false;
                }
            }
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                switch (e.ClickedItem.Text)
                {
                    case "查询可勾选发票":
                        ShowData(GetWebAuthentication().GetAllTsZyfp("", "", sdate.Value.Date, edate.Value.Date, ""));
                        break;
                    case "提交勾选":
                        Submit();
                        break;
                    case "查询已勾选发票":
                        ShowData(GetWebAuthentication().GetAllQrTsZyfp());
                        break;
                    case "确认勾选":
                        if (MessageBox.Show(this, "确认后本期勾选的发票不能再修改，是否确认？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                        GetWebAuthentication().QrTsZyfp();
                        MessageBox.Show(this, "勾选确认成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case "选择所有":
                        foreach (ListViewItem item in listView1.Items) item.Checked = true;
                        break;
                    case "清除选择":
                        foreach (ListViewItem item in listView1.Items) item.Checked = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
