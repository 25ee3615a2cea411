using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;

namespace TaxAssistant
{
    /// <summary>
    /// 云单证管理：企业上传到服务端的全部单证，可打开和删除。
    /// </summary>
    public class CloudDocumentBrowseForm : Form
    {
        private string cpcode = "";
        private VersionType versionType;
        private Server serverobj;
        private ToolStrip toolStrip1;
        private ListView listView1;
        private StatusStrip statusStrip1;
        private System.ComponentModel.IContainer components = null;

        public CloudDocumentBrowseForm()
        {
            InitializeComponent();
        }

        public CloudDocumentBrowseForm(string regCode, VersionType versionType)
            : this()
        {
            this.cpcode = regCode;
            this.versionType = versionType;
        }

        private void CloudDocumentBrowseForm_Load(object sender, EventArgs e)
        {
            this.serverobj = new Server(this.cpcode);
            this.ShowData();
        }

        // 单证类型名称
        private static string GetTypeName(CloudDocumentType type)
        {
            switch (type)
            {
                case CloudDocumentType.Bgd: return "报关单数据";
                case CloudDocumentType.BgdPdf: return "报关单";
                case CloudDocumentType.BgdHwsbPdf: return "报关单横版";
                case CloudDocumentType.HwdzBgdTxt: return "报关单横版数据";
                case CloudDocumentType.BgConsignContract: return "委托报关协议";
                case CloudDocumentType.Notice: return "放行通知单";
                default: return type.ToString();
            }
        }

        // 显示数据
        private void ShowData()
        {
            try
            {
                DataTable dt = this.serverobj.GetAllCloudDocument("");
                this.listView1.BeginUpdate();
                this.listView1.Items.Clear();
                foreach (DataRow row in dt.Rows)
                {
                    ListViewItem item = new ListViewItem(new string[] {
                        Convert.ToString(row["DocumentName"]),
                        GetTypeName((CloudDocumentType)Convert.ToInt32(row["type"])),
                        Convert.ToString(row["ContractNo"]),
                        Convert.ToDateTime(row["DocumentDate"]).ToString("yyyy-MM-dd"),
                        Convert.ToString(row["FileName"]),
                        Convert.ToInt64(row["FileSize"]).ToString(),
                        Convert.ToDateTime(row["op_date"]).ToString("yyyy-MM-dd HH:mm:ss") });
                    if (this.listView1.Items.Count % 2 == 0)
                        item.BackColor = Color.WhiteSmoke;
                    item.Tag = row;
                    this.listView1.Items.Add(item);
                }
                this.listView1.EndUpdate();
                this.statusStrip1.Items[0].Text = "总共" + dt.Rows.Count.ToString() + "条记录";
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 选中的单证
        private CloudDocumentMessage GetSelectedDocument()
        {
            if (this.listView1.SelectedItems.Count == 0)
                return null;
            CloudDocumentMessage document = new CloudDocumentMessage();
            document.Cpcode = this.cpcode;
            document.DocumentID = (string)(this.listView1.SelectedItems[0].Tag as DataRow)["DocumentID"];
            document.FileData = new MemoryStream();
            return document;
        }

        // 打开单证：下载到程序目录的temp下，用关联的程序打开
        private void OpenDocument()
        {
            CloudDocumentMessage document = this.GetSelectedDocument();
            if (document == null)
                return;
            document = this.serverobj.DownloadCloudDocument(document);
            string filePath = Application.StartupPath;
            if (!filePath.EndsWith("\\"))
                filePath += "\\";
            filePath += "temp\\";
            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);
            filePath += Path.GetFileName(document.FileName);
            using (FileStream targetStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                document.FileData.CopyTo(targetStream);
            }
            document.FileData.Close();
            Process.Start(filePath);
        }

        // 删除单证
        private void DelDocument()
        {
            CloudDocumentMessage document = this.GetSelectedDocument();
            if (document == null)
                return;
            if (MessageBox.Show(this, "确定要删除？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.serverobj.DelCloudDocument(document);
                this.ShowData();
            }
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
                    case "打开":
                        this.OpenDocument();
                        break;
                    case "删除":
                        this.DelDocument();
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
            this.RunFunction("打开");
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
            foreach (string text in new string[] { "刷新", "打开", "删除" })
                this.toolStrip1.Items.Add(new ToolStripButton(text, null, new EventHandler(this.ToolStripButton_Click)));
            this.toolStrip1.Name = "toolStrip1";
            // 
            // listView1
            // 
            foreach (string text in new string[] { "报关单编号", "单证类型", "合同协议号", "出口日期", "文件名", "文件大小", "上传日期" })
                this.listView1.Columns.Add(text, 110);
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
            // CloudDocumentBrowseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CloudDocumentBrowseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "云单证管理";
            this.Load += new System.EventHandler(this.CloudDocumentBrowseForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
