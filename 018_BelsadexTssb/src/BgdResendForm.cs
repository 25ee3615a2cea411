using System;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 报关单信息重发：登录中国电子口岸，对勾选的出口报关单申请重发
    /// </summary>
    public class BgdResendForm : Form
    {
        private ListView listView1;
        private Button resendButton;
        private Button closeButton;
        private string cpcode;
        private string userName;
        private string password;
        private string caPassword;

        public BgdResendForm(string cpcode, string userName, string password, string caPassword)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            this.userName = userName;
            this.password = password;
            this.caPassword = caPassword;
            listView1.Columns.Add("报关单号", 180);
            listView1.Columns.Add("重发结果", 360);
        }

        /// <summary>
        /// 添加要重发的报关单号(同号只列一次)
        /// </summary>
        public void AddBgdItem(string bgd_no)
        {
            foreach (ListViewItem item in listView1.Items)
                if (item.Text == bgd_no) return;
            ListViewItem newItem = new ListViewItem(new string[] { bgd_no, "" });
            newItem.Checked = true;
            listView1.Items.Add(newItem);
        }

        private void resendButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (listView1.CheckedItems.Count == 0) return;
                // Account login when a user name is set, otherwise the card and its password.
                ChinaPortService chinaPort = userName != "" ? new ChinaPortService(userName, password) : new ChinaPortService(caPassword);
                chinaPort.Login();
                if (cpcode != "" && chinaPort.Cpcode != "" && chinaPort.Cpcode != cpcode)
                    throw new Exception("电子口岸卡[" + chinaPort.Cpcode + "]与当前企业[" + cpcode + "]不一致！");
                foreach (ListViewItem item in listView1.CheckedItems)
                {
                    try
                    {
                        chinaPort.Resend(item.Text, 1);
                        item.SubItems[1].Text = "申请重发成功";
                        item.Checked = false;
                    }
                    catch (Exception err)
                    {
                        item.SubItems[1].Text = err.Message;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            this.listView1 = TssbListView.Create();
            this.resendButton = new Button();
            this.closeButton = new Button();
            this.SuspendLayout();
            this.listView1.CheckBoxes = true;
            this.resendButton.Text = "重发";
            this.resendButton.Click += new EventHandler(this.resendButton_Click);
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Text = "关闭";
            this.Controls.Add(this.listView1);
            this.Controls.Add(TssbListView.CreateButtons(this.closeButton, this.resendButton));
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(560, 320);
            this.Name = "BgdResendForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "报关单信息重发";
            this.ResumeLayout(false);
        }
    }
}
