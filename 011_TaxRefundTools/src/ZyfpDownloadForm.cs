using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;
using InvoiceAssistant.Authentication;

namespace TaxRefundTools
{
	/// <summary>
	/// 下载专用发票：用签名设备密码登录增值税发票选择确认平台（ZyfpWebPage），取开票日期区间内的
	/// 专用发票及其明细，保存到专用发票表（SaveZyfp）和发票数据（SaveZyfpData），成功返回 OK。
	/// </summary>
	public class ZyfpDownloadForm : System.Windows.Forms.Form
	{
		private string caPassword = "";
		private Server serverobj;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker startDate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker endDate;
		private System.Windows.Forms.Label MessageLabel;
		private System.Windows.Forms.Button DownloadButton;
		private System.Windows.Forms.Button CancelButton1;

		public ZyfpDownloadForm(string cpcode, string caPassword)
		{
			InitializeComponent();
			this.caPassword = caPassword;
			serverobj = new Server(cpcode);
			startDate.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.startDate = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.endDate = new System.Windows.Forms.DateTimePicker();
			this.MessageLabel = new System.Windows.Forms.Label();
			this.DownloadButton = new System.Windows.Forms.Button();
			this.CancelButton1 = new System.Windows.Forms.Button();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 19);
			this.label1.Text = "开票日期从：";
			this.startDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.startDate.Location = new System.Drawing.Point(88, 15);
			this.startDate.Size = new System.Drawing.Size(100, 21);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(196, 19);
			this.label2.Text = "至：";
			this.endDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.endDate.Location = new System.Drawing.Point(224, 15);
			this.endDate.Size = new System.Drawing.Size(100, 21);
			this.MessageLabel.Location = new System.Drawing.Point(12, 48);
			this.MessageLabel.Size = new System.Drawing.Size(312, 20);
			this.DownloadButton.Location = new System.Drawing.Point(168, 76);
			this.DownloadButton.Size = new System.Drawing.Size(75, 23);
			this.DownloadButton.Text = "下载";
			this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
			this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton1.Location = new System.Drawing.Point(249, 76);
			this.CancelButton1.Size = new System.Drawing.Size(75, 23);
			this.CancelButton1.Text = "取消";
			this.CancelButton = this.CancelButton1;
			this.ClientSize = new System.Drawing.Size(336, 110);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.startDate, this.label2, this.endDate, this.MessageLabel, this.DownloadButton, this.CancelButton1 });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ZyfpDownloadForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "下载专用发票";
		}

		private void Download()
		{
			if (caPassword == "") throw new Exception("请设置签名设备密码！");
			WebAuthentication web = new WebAuthentication((string)Server.GetConfiguration()["ZyfpWebPage"], caPassword);
			web.Login();
			DataTable list = web.GetAllDkZyfp("", "", startDate.Value.Date, endDate.Value.Date, "");
			DataTable zyfp = serverobj.CreateZyfpTable();
			foreach (DataRow dr in list.Rows)
			{
				MessageLabel.Text = "正在下载专用发票" + (string)dr["zyfp_no"] + "......";
				MessageLabel.Refresh();
				DataSet data = web.GetZyfpData((string)dr["zyfp_no"], Convert.ToDateTime(dr["kpdate"]));
				serverobj.SaveZyfpData(data);
				DataRow row = zyfp.NewRow();
				row["zyfp_no"] = dr["zyfp_no"];
				row["xfswsbh"] = data.Tables[0].Rows.Count > 0 ? data.Tables[0].Rows[0]["xfsbh"] : "";
				row["kprq"] = dr["kpdate"];
				row["je"] = Convert.ToDouble(dr["je"]);
				row["se"] = Convert.ToDouble(dr["se"]);
				zyfp.Rows.Add(row);
			}
			serverobj.SaveZyfp(zyfp);
			MessageBox.Show(this, zyfp.Rows.Count.ToString() + "张专用发票下载成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void DownloadButton_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				Download();
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
				MessageLabel.Text = "";
			}
		}
	}
}
