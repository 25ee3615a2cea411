using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 业务报表：列出报表，下载选中报表的PDF；或保存已下载的报表PDF
    /// </summary>
    public class ElectronicTaxReportForm : Form
    {
        private ListView listView1;
        private Button saveButton;
        private Button closeButton;
        private SaveFileDialog saveFileDialog1;
        private ElectronicTaxTssb tssbObj;
        private byte[] reportData;

        public ElectronicTaxReportForm(DataTable reportList, ElectronicTaxTssb tssbObj)
        {
            InitializeComponent();
            this.tssbObj = tssbObj;
            TssbListView.Fill(listView1, reportList, "ywTableName", "报表名称", "sb_ym", "所属期", "sb_pc", "批次", "sjts", "记录数");
            listView1.Columns[0].Width = 240;
        }

        public ElectronicTaxReportForm(byte[] data)
        {
            InitializeComponent();
            this.reportData = data;
            listView1.Columns.Add("报表", 240);
            listView1.Columns.Add("大小(字节)", 100);
            listView1.Items.Add(new ListViewItem(new string[] { "业务报表.pdf", data.Length.ToString() }));
            listView1.Items[0].Selected = true;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (listView1.SelectedItems.Count == 0) return;
                byte[] data = reportData;
                DataRow row = listView1.SelectedItems[0].Tag as DataRow;
                if (row != null)
                {
                    saveFileDialog1.FileName = (string)row["ywTableName"] + ".pdf";
                    data = tssbObj.DownloadReport((string)row["swsxDm"], (string)row["sb_ym"], (string)row["sb_pc"], (string)row["sqxh"], (string)row["lcslid"], (string)row["ywTableKey"]);
                }
                if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                    File.WriteAllBytes(saveFileDialog1.FileName, data);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            this.listView1 = TssbListView.Create();
            this.saveButton = new Button();
            this.closeButton = new Button();
            this.saveFileDialog1 = new SaveFileDialog();
            this.SuspendLayout();
            this.saveButton.Text = "下载";
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Text = "关闭";
            this.saveFileDialog1.Filter = "PDF文件(*.pdf)|*.pdf";
            this.saveFileDialog1.FileName = "业务报表.pdf";
            this.listView1.DoubleClick += new EventHandler(this.saveButton_Click);
            this.Controls.Add(this.listView1);
            this.Controls.Add(TssbListView.CreateButtons(this.closeButton, this.saveButton));
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(560, 320);
            this.Name = "ElectronicTaxReportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "业务报表";
            this.ResumeLayout(false);
        }
    }
}
