using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Belsadex.Common;

namespace TaxRefundTools
{
	/// <summary>
	/// 批量删除：删除专用发票列表中勾选的专用发票，结果写在处理结果栏。
	/// </summary>
	public class ZyfpBatchProcessForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private Server serverobj;
		private ListView sourceList;
		private int statusColIndex = 5;

		public ZyfpBatchProcessForm(string cpcode, ListView lv)
		{
			InitializeComponent();
			serverobj = new Server(cpcode);
			sourceList = lv;
			ShowData(lv);
		}

		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.SuspendLayout();
			foreach (string text in new string[] { "选择所有", "选择反选", "清除选择", "删除" })
				this.toolStrip1.Items.Add(new System.Windows.Forms.ToolStripButton(text));
			this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.Add("专用发票号码", 150);
			this.listView1.Columns.Add("供货方纳税人识别号", 150);
			this.listView1.Columns.Add("开票日期", 80);
			this.listView1.Columns.Add("金额", 90);
			this.listView1.Columns.Add("税额", 90);
			this.listView1.Columns.Add("处理结果", 200);
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.statusStrip1.Items.Add(new System.Windows.Forms.ToolStripStatusLabel());
			this.ClientSize = new System.Drawing.Size(780, 420);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.statusStrip1);
			this.Name = "ZyfpBatchProcessForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "批量删除";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 列出专用发票列表中的发票，选中的行预先勾选
		/// </summary>
		private void ShowData(ListView lv)
		{
			listView1.BeginUpdate();
			foreach (ListViewItem item in lv.Items)
			{
				string[] arr = new string[listView1.Columns.Count];
				for (int i = 0; i < 5; i++) arr[i] = item.SubItems[i].Text;
				ListViewItem listitem = new ListViewItem(arr);
				if (listView1.Items.Count % 2 == 0) listitem.BackColor = Color.WhiteSmoke;
				listitem.Tag = item;
				listitem.Checked = item.Checked || item.Selected;
				listView1.Items.Add(listitem);
			}
			listView1.EndUpdate();
			statusStrip1.Items[0].Text = "总共" + listView1.Items.Count.ToString() + "条记录";
		}

		private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			foreach (ListViewItem item in listView1.Items)
			{
				switch (e.ClickedItem.Text)
				{
					case "选择所有":
						item.Checked = true;
						break;
					case "选择反选":
						item.Checked = !item.Checked;
						break;
					case "清除选择":
						item.Checked = false;
						break;
				}
			}
			if (e.ClickedItem.Text == "删除") Delete();
		}

		/// <summary>
		/// 删除勾选的专用发票，同时从专用发票列表中移去
		/// </summary>
		private void Delete()
		{
			if (MessageBox.Show(this, "确定要删除所选专用发票？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			foreach (ListViewItem item in listView1.Items)
			{
				if (!item.Checked) continue;
				try
				{
					serverobj.DelZyfp(item.SubItems[0].Text);
					sourceList.Items.Remove((ListViewItem)item.Tag);
					item.SubItems[statusColIndex].Text = "删除成功";
					item.Checked = false;
				}
				catch (Exception ee)
				{
					item.SubItems[statusColIndex].Text = ee.Message;
				}
				listView1.Refresh();
			}
		}
	}
}
