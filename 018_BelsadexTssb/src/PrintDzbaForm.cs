using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 备案单证：备案单证按所属期和批次从服务端取得。打印即导出为Excel。
    /// </summary>
    public class PrintDzbaForm : Form
    {
        private ListView listView1;
        private Button printButton;
        private Button closeButton;

        public PrintDzbaForm(string cpcode, string sb_ym, string sb_pc, VersionType versionType)
            : this("备案单证(" + sb_ym + "-" + sb_pc + ")", new Server(cpcode).GetDzba(cpcode, sb_ym, sb_pc))
        {
        }

        /// <summary>
        /// 标题和所列单证（PrintTzdForm 以同一画面列出退税通知单）
        /// </summary>
        protected PrintDzbaForm(string title, DataTable data)
        {
            InitializeComponent();
            this.Text = title;
            TssbListView.Fill(listView1, data);
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            try
            {
                Server.TableToExcel(listView1);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            this.listView1 = TssbListView.Create();
            this.listView1.Name = "listView1";
            this.printButton = new Button();
            this.closeButton = new Button();
            this.SuspendLayout();
            this.printButton.Text = "打印";
            this.printButton.Click += new EventHandler(this.printButton_Click);
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Text = "关闭";
            this.Controls.Add(this.listView1);
            this.Controls.Add(TssbListView.CreateButtons(this.closeButton, this.printButton));
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(640, 360);
            this.Name = "PrintDzbaForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
