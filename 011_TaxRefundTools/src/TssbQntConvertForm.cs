using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;

namespace TaxRefundTools
{
	/// <summary>
	/// 辅字段转换：列出报关单商品行的三个申报数量及单位，选中一项（与商品代码计量单位相同者预选）
	/// 或直接输入，确定后由 ResultQnt 返回数量。
	/// </summary>
	public class TssbQntConvertForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox qnt;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelButton1;

		public TssbQntConvertForm(string cpcode, string bsm, string bgd_no, string cmunit)
		{
			InitializeComponent();
			label1.Text = "转换后数量(" + cmunit + ")：";
			foreach (DataRow dr in new Server(cpcode).GetBgdMX(bsm).Rows)
			{
				if ((string)dr["bgd_no"] != bgd_no) continue;
				foreach (string n in new string[] { "", "2", "3" })
				{
					if (dr["bg_qnt" + n] == DBNull.Value || Convert.ToString(dr["dwname" + n]) == "") continue;
					ListViewItem item = listView1.Items.Add(Convert.ToDouble(dr["bg_qnt" + n]).ToString());
					item.SubItems.Add((string)dr["dwname" + n]);
					if ((string)dr["dwname" + n] == cmunit) qnt.Text = item.Text;
				}
			}
		}

		/// <summary>
		/// 转换后数量
		/// </summary>
		public string ResultQnt
		{
			get { return qnt.Text.Trim(); }
		}

		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.label1 = new System.Windows.Forms.Label();
			this.qnt = new System.Windows.Forms.TextBox();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelButton1 = new System.Windows.Forms.Button();
			this.columnHeader1.Text = "申报数量";
			this.columnHeader1.Width = 120;
			this.columnHeader2.Text = "计量单位";
			this.columnHeader2.Width = 100;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(8, 8);
			this.listView1.MultiSelect = false;
			this.listView1.Size = new System.Drawing.Size(264, 96);
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 116);
			this.qnt.Location = new System.Drawing.Point(144, 112);
			this.qnt.Size = new System.Drawing.Size(128, 21);
			this.OkButton.Location = new System.Drawing.Point(116, 144);
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.Text = "确定";
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.CancelButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButton1.Location = new System.Drawing.Point(197, 144);
			this.CancelButton1.Size = new System.Drawing.Size(75, 23);
			this.CancelButton1.Text = "取消";
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.CancelButton1;
			this.ClientSize = new System.Drawing.Size(280, 176);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.qnt);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.CancelButton1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TssbQntConvertForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "辅字段转换";
		}

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0) qnt.Text = listView1.SelectedItems[0].Text;
		}
	}
}
