using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;

namespace TaxRefundTools
{
	/// <summary>
	/// 预审疑点处理：按申报年月、批次从电子税务局读取审核反馈疑点（WssbServer），
	/// 确定后把各关联号的错误级别写回申报数据（Server.FshydCl）。
	/// </summary>
	public class FshydClForm : System.Windows.Forms.Form
	{
		private string cpcode = "";
		private Server serverobj;
		private DataTable shydTable;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox sb_ym;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox sb_pc;
		private System.Windows.Forms.Button ReadButton;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelButton1;

		public FshydClForm(string cpcode)
		{
			InitializeComponent();
			this.cpcode = cpcode;
			serverobj = new Server(cpcode);
			sb_ym.Text = DateTime.Now.ToString("yyyyMM");
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.sb_ym = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.sb_pc = new System.Windows.Forms.TextBox();
			this.ReadButton = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelButton1 = new System.Windows.Forms.Button();
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 15);
			this.label1.Text = "申报年月：";
			this.sb_ym.Location = new System.Drawing.Point(72, 11);
			this.sb_ym.MaxLength = 6;
			this.sb_ym.Size = new System.Drawing.Size(64, 21);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(148, 15);
			this.label2.Text = "批次：";
			this.sb_pc.Location = new System.Drawing.Point(188, 11);
			this.sb_pc.MaxLength = 3;
			this.sb_pc.Size = new System.Drawing.Size(40, 21);
			this.ReadButton.Location = new System.Drawing.Point(240, 10);
			this.ReadButton.Size = new System.Drawing.Size(88, 23);
			this.ReadButton.Text = "读取疑点";
			this.ReadButton.Click += new System.EventHandler(this.ReadButton_Click);
			this.listView1.Columns.Add("关联号", 70);
			this.listView1.Columns.Add("疑点代码", 80);
			this.listView1.Columns.Add("错误级别", 60);
			this.listView1.Columns.Add("疑点信息", 340);
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(8, 40);
			this.listView1.Size = new System.Drawing.Size(584, 280);
			this.listView1.View = System.Windows.Forms.View.Details;
			this.OkButton.Location = new System.Drawing.Point(436, 328);
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.Text = "确定";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton1.Location = new System.Drawing.Point(517, 328);
			this.CancelButton1.Size = new System.Drawing.Size(75, 23);
			this.CancelButton1.Text = "取消";
			this.CancelButton = this.CancelButton1;
			this.ClientSize = new System.Drawing.Size(600, 360);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.sb_ym, this.label2, this.sb_pc, this.ReadButton, this.listView1, this.OkButton, this.CancelButton1 });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FshydClForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "预审疑点处理";
		}

		private void ReadButton_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				WssbServer wssb = new WssbServer(serverobj.GetYSWebPage(), serverobj.GetCAPassword());
				shydTable = wssb.GetZssbShyd(cpcode, sb_ym.Text.Trim(), sb_pc.Text.Trim());
				listView1.Items.Clear();
				foreach (DataRow dr in shydTable.Rows)
					listView1.Items.Add(new ListViewItem(new string[] { (string)dr["ldlp_no"], (string)dr["ydcode"], (string)dr["err_lev"], (string)dr["err_msg"] }));
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (shydTable == null) throw new Exception("请先读取疑点！");
				serverobj.FshydCl(sb_ym.Text.Trim(), sb_pc.Text.Trim(), shydTable);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
