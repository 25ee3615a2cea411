using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 退税通知单：通知单按所属期和批次从服务端取得；流程参数(lcslid、swsxDm、sxblztDm)只显示在标题中。打印即导出为Excel。
    /// </summary>
    public class PrintTzdForm : Form
    {
        private ListView listView1;
        private Button printButton;
        private Button closeButton;

        public PrintTzdForm(string cpcode, VersionType versionType, string sb_ym, string sb_pc, string lcslid, string swsxDm, string sxblztDm)
        {
            InitializeComponent();
            this.Text = "退税通知单(" + sb_ym + "-" + sb_pc + ") " + swsxDm;
            Server serverobj = new Server(cpcode);
            TssbListView.Fill(listView1, serverobj.GetTzd(cpcode, sb_ym, sb_pc));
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
            this.Name = "PrintTzdForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
