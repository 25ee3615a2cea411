using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;

namespace TaxRefundTools
{
	/// <summary>
	/// 专用发票信息：添加或修改（ShowData 之后）一张专用发票，确定时保存并返回 OK。
	/// </summary>
	public class ZyfpEditForm : System.Windows.Forms.Form
	{
		private Server serverobj;
		private System.Windows.Forms.TextBox zyfp_no;
		private System.Windows.Forms.TextBox xfswsbh;
		private System.Windows.Forms.DateTimePicker kprq;
		private JalteRel.WinForm.TextBox je;
		private JalteRel.WinForm.TextBox se;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelButton1;

		public ZyfpEditForm(string cpcode)
		{
			InitializeComponent();
			serverobj = new Server(cpcode);
		}

		/// <summary>
		/// 显示要修改的专用发票（发票号码不可改）
		/// </summary>
		public void ShowData(DataRow row)
		{
			zyfp_no.Text = (string)row["zyfp_no"];
			zyfp_no.ReadOnly = true;
			xfswsbh.Text = Convert.ToString(row["xfswsbh"]);
			kprq.Value = Convert.ToDateTime(row["kprq"]);
			je.Text = Convert.ToDouble(row["je"]).ToString("0.00");
			se.Text = Convert.ToDouble(row["se"]).ToString("0.00");
		}

		private void InitializeComponent()
		{
			this.zyfp_no = new System.Windows.Forms.TextBox();
			this.xfswsbh = new System.Windows.Forms.TextBox();
			this.kprq = new System.Windows.Forms.DateTimePicker();
			this.je = new JalteRel.WinForm.TextBox();
			this.se = new JalteRel.WinForm.TextBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelButton1 = new System.Windows.Forms.Button();
			string[] labels = { "专用发票号码", "供货方纳税人识别号", "开票日期", "金额", "税额" };
			System.Windows.Forms.Control[] controls = { this.zyfp_no, this.xfswsbh, this.kprq, this.je, this.se };
			for (int i = 0; i < labels.Length; i++)
			{
				System.Windows.Forms.Label label = new System.Windows.Forms.Label();
				label.AutoSize = true;
				label.Location = new System.Drawing.Point(12, 19 + i * 30);
				label.Text = labels[i] + "：";
				controls[i].Location = new System.Drawing.Point(136, 16 + i * 30);
				controls[i].Size = new System.Drawing.Size(180, 21);
				this.Controls.Add(label);
				this.Controls.Add(controls[i]);
			}
			this.zyfp_no.MaxLength = 20;
			this.xfswsbh.MaxLength = 20;
			this.kprq.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.je.TextType = JalteRel.WinForm.TextType.Number;
			this.je.Text = "0";
			this.se.TextType = JalteRel.WinForm.TextType.Number;
			this.se.Text = "0";
			this.OkButton.Location = new System.Drawing.Point(160, 172);
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.Text = "确定";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton1.Location = new System.Drawing.Point(241, 172);
			this.CancelButton1.Size = new System.Drawing.Size(75, 23);
			this.CancelButton1.Text = "取消";
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.CancelButton1;
			this.ClientSize = new System.Drawing.Size(332, 207);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.CancelButton1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ZyfpEditForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "专用发票信息";
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (zyfp_no.Text.Trim() == "") throw new Exception("专用发票号码不能为空！");
				DataTable table = serverobj.CreateZyfpTable();
				DataRow row = table.NewRow();
				row["zyfp_no"] = zyfp_no.Text.Trim();
				row["xfswsbh"] = xfswsbh.Text.Trim();
				row["kprq"] = kprq.Value.Date;
				row["je"] = Convert.ToDouble(je.Text);
				row["se"] = Convert.ToDouble(se.Text);
				table.Rows.Add(row);
				serverobj.SaveZyfp(table);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
