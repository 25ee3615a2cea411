using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;
using JalteRel.Security;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.WinForm;
using JalteRel.Excel2003.ExcelOperation;
using JalteRel.Excel2003.ExcelReport;
using Belsadex.Service;
using Belsadex.Tssb;
namespace TaxRefundTools
{
	/// <summary>
	/// JlckImportForm 的摘要说明。
	/// </summary>
	public class JlckImportForm : System.Windows.Forms.Form
	{
		#region 表格项目
		/// <summary>
		/// Each member's value is the ListView column index and the index into the row string
		/// array, so the order must match the DataView column order and the Excel column order.
		/// status is 20, the 21st and last column.
		/// </summary>
		public enum TableItemIndex
		{
			sb_ym,//所属期
			sb_no,//手册号
			hgdjc_no,//海关单证号
			lj_date,//出口日期
			sb_date,//申报日期
			bgd_no,//报关单号
			dlzm_no,//代理证明号
			sbcmcode,//申报商品编码
			cmcode,//商品编码
			cmname,//商品名称
			cmunit,//单位
			qnt,//数量
			usd_amt,//美元销售额
			rmb_amt,//人民币销售额
			zsl,//征税率
			tsl,//退税率
			tdcode,//贸易方式代码
			tdname,//贸易方式
			hgcode,//海关关别代码
			hgname,//海关关别
			status,//状态
		}
		#endregion
		private System.Windows.Forms.TextBox ExcelFileName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ListView DataView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel DataStatusLabel;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader columnHeader20;
		private JalteRel.WinForm.ComboBox cmcode;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown rowNum;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.Windows.Forms.TextBox SheetName;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.Container components = null;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader21;
		private string cpcode = "";
		private Server serverobj;
		private VersionType VersionType;
		private WaitForm waitobj;

		/// <summary>
		/// cpcode is also the subfolder name under the declaration system path for the 加贸手册 and
		/// 备案_单分仓 version types, and is compared with the code found there before saving.
		/// </summary>
		public JlckImportForm(string cpcode, VersionType versionType)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			this.cpcode = cpcode;
			this.VersionType = versionType;
			serverobj = new Server(cpcode);

		}


		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ExcelFileName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.DataView = new System.Windows.Forms.ListView();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.button6 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.DataStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.cmcode = new JalteRel.WinForm.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.rowNum = new System.Windows.Forms.NumericUpDown();
			this.button7 = new System.Windows.Forms.Button();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.SheetName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rowNum)).BeginInit();
			this.SuspendLayout();
			// 
			// ExcelFileName
			// 
			this.ExcelFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ExcelFileName.Location = new System.Drawing.Point(88, 8);
			this.ExcelFileName.MaxLength = 6;
			this.ExcelFileName.Name = "ExcelFileName";
			this.ExcelFileName.ReadOnly = true;
			this.ExcelFileName.Size = new System.Drawing.Size(776, 21);
			this.ExcelFileName.TabIndex = 7;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "起始行号：";
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(864, 8);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(24, 24);
			this.button1.TabIndex = 8;
			this.button1.Text = "…";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "EXCEL文件|*.XLS";
			this.openFileDialog1.Title = "请选择文件";
			// 
			// DataView
			// 
			this.DataView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.DataView.CheckBoxes = true;
			this.DataView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader9,
            this.columnHeader5,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader20,
            this.columnHeader1,
            this.columnHeader10,
            this.columnHeader21,
            this.columnHeader2,
            this.columnHeader7,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader13,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader14,
            this.columnHeader6,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader8});
			this.DataView.FullRowSelect = true;
			this.DataView.GridLines = true;
			this.DataView.HideSelection = false;
			this.DataView.Location = new System.Drawing.Point(8, 72);
			this.DataView.MultiSelect = false;
			this.DataView.Name = "DataView";
			this.DataView.Size = new System.Drawing.Size(880, 368);
			this.DataView.TabIndex = 9;
			this.DataView.UseCompatibleStateImageBehavior = false;
			this.DataView.View = System.Windows.Forms.View.Details;
			this.DataView.SelectedIndexChanged += new System.EventHandler(this.DataView_SelectedIndexChanged);
			this.DataView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataView_MouseDown);
			this.DataView.Click += new System.EventHandler(this.DataView_Click);
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "所属期";
			this.columnHeader9.Width = 70;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "序号";
			this.columnHeader5.Width = 50;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "手册号";
			this.columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "出口日期";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader4.Width = 80;
			// 
			// columnHeader20
			// 
			this.columnHeader20.Text = "申报日期";
			this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader20.Width = 80;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "报关单号码";
			this.columnHeader1.Width = 150;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "代理证明号码";
			this.columnHeader10.Width = 90;
			// 
			// columnHeader21
			// 
			this.columnHeader21.Text = "申报商品代码";
			this.columnHeader21.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "商品代码";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "商品名称";
			this.columnHeader7.Width = 140;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "单位";
			this.columnHeader15.Width = 50;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "数量";
			this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader16.Width = 90;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "美元销售额";
			this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader17.Width = 100;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "人民币销售额";
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader13.Width = 100;
			// 
			// columnHeader18
			// 
			this.columnHeader18.Text = "征税率";
			// 
			// columnHeader19
			// 
			this.columnHeader19.Text = "退税率";
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "贸易方式代码";
			this.columnHeader14.Width = 90;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "贸易方式名称";
			this.columnHeader6.Width = 90;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "海关关别代码";
			this.columnHeader11.Width = 90;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "海关关别名称";
			this.columnHeader12.Width = 90;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "状态";
			// 
			// button6
			// 
			this.button6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button6.Location = new System.Drawing.Point(184, 472);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(80, 24);
			this.button6.TabIndex = 13;
			this.button6.Text = "清除选择";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button5
			// 
			this.button5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button5.Location = new System.Drawing.Point(96, 472);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(80, 24);
			this.button5.TabIndex = 12;
			this.button5.Text = "选择反选";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button4
			// 
			this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button4.Location = new System.Drawing.Point(8, 472);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(80, 24);
			this.button4.TabIndex = 11;
			this.button4.Text = "选择所有";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button2
			// 
			this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(824, 472);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(64, 24);
			this.button2.TabIndex = 16;
			this.button2.Text = "取消(&C)";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button3
			// 
			this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button3.Location = new System.Drawing.Point(752, 472);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(64, 24);
			this.button3.TabIndex = 15;
			this.button3.Text = "导入(&I)";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.statusStrip1.AutoSize = false;
			this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataStatusLabel});
			this.statusStrip1.Location = new System.Drawing.Point(8, 440);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(880, 24);
			this.statusStrip1.TabIndex = 10;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// DataStatusLabel
			// 
			this.DataStatusLabel.Name = "DataStatusLabel";
			this.DataStatusLabel.Size = new System.Drawing.Size(0, 19);
			// 
			// cmcode
			// 
			this.cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
			this.cmcode.DropDownWidth = 250;
			this.cmcode.FormattingEnabled = true;
			this.cmcode.Location = new System.Drawing.Point(664, 104);
			this.cmcode.MinMatchLength = 0;
			this.cmcode.Name = "cmcode";
			this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.code;
			this.cmcode.Size = new System.Drawing.Size(96, 20);
			this.cmcode.SpaceLength = 5;
			this.cmcode.TabIndex = 17;
			this.cmcode.Visible = false;
			this.cmcode.Wildcard = "*";
			this.cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmcode_SelectedItemChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 12);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(77, 12);
			this.label4.TabIndex = 6;
			this.label4.Text = "数据源文件：";
			// 
			// rowNum
			// 
			this.rowNum.Location = new System.Drawing.Point(88, 40);
			this.rowNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.rowNum.Name = "rowNum";
			this.rowNum.Size = new System.Drawing.Size(48, 21);
			this.rowNum.TabIndex = 5;
			this.rowNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// button7
			// 
			this.button7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button7.Location = new System.Drawing.Point(272, 472);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(104, 24);
			this.button7.TabIndex = 14;
			this.button7.Text = "选择有效数据";
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Visible = false;
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// SheetName
			// 
			this.SheetName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.SheetName.Location = new System.Drawing.Point(224, 40);
			this.SheetName.MaxLength = 6;
			this.SheetName.Name = "SheetName";
			this.SheetName.Size = new System.Drawing.Size(664, 21);
			this.SheetName.TabIndex = 21;
			this.SheetName.Text = "已核销出口报关单调整录入";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(148, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 12);
			this.label2.TabIndex = 20;
			this.label2.Text = "工作表名称：";
			// 
			// JlckImportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(897, 504);
			this.Controls.Add(this.SheetName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.ExcelFileName);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.rowNum);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cmcode);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.DataView);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "JlckImportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "已核销出口报关单调整数据导入";
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.rowNum)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 判断点击的地方是否是图标
		/// </summary>
		private bool IsImage(ListView lv, Point point)
		{
			// The first 16 pixels of a row are taken to be the check box area, measured from the
			// left edge of item 0 so that horizontal scrolling is allowed for.
			if (lv.Items.Count == 0) return false;
			Rectangle itemrect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
			point.X -= itemrect.X;
			if (point.X <= 16) return true;
			return false;
		}
		/// <summary>
		/// 根据当前鼠标点击的位置获取列索引
		/// </summary>
		private int GetColumnIndex(ListView lv, Point point)
		{
			// Widths are summed from the left edge of item 0. For example, with widths 70 and 50,
			// X = 100 falls in column 1. A click to the right of every column returns the last
			// column.
			if (lv.Items.Count == 0) return 0;

			int columnwidth = 0;
			Rectangle itemrect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
			point.X -= itemrect.X;
			for (int i = 0; i < lv.Columns.Count; i++)
			{
				columnwidth += lv.Columns[i].Width;
				if (point.X < columnwidth) return i;
			}
			return lv.Columns.Count - 1;
		}
		/// <summary>
		/// 计算编辑用控件大小
		/// </summary>
		private Size GetControlSize(ListView lv, int index, int X, int Y)
		{
			// This needs a selected item. Column 0 loses 16 pixels for the check box.
			int[] cols = new int[lv.Columns.Count];
			for (int i = 0; i < lv.Columns.Count; i++) cols[i] = lv.Columns[i].Width;
			Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
			rect.Y -= 2;
			if (index == 0)
				return new Size(cols[0] + X - 16, rect.Height + Y);
			else
				return new Size(cols[index] + X, rect.Height + Y);
		}
		/// <summary>
		/// 计算编辑用控件位置
		/// </summary>
		private Point GetControlLocation(ListView lv, int index, int X, int Y)
		{
			// Column 0 is shifted right by 16 pixels past the check box. Other columns start at
			// the sum of the widths to their left, plus the row's left edge and X.
			int[] cols = new int[lv.Columns.Count];
			Point p = new Point(0, 0);
			for (int i = 0; i < lv.Columns.Count; i++) cols[i] = lv.Columns[i].Width;
			Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
			rect.Y -= 2;

			if (index == 0)
			{
				return new Point(rect.Left + X + 16, rect.Y + Y);
			}
			else
			{
				for (int i = 0; i < index; i++)
					p.X += cols[i];
				p.X += rect.Left + X;
				p.Y = rect.Y + Y;
				return p;
			}
		}
		/// <summary>
		/// 删除节点
		/// </summary>
		/// <param name="lv"></param>
		/// <param name="index"></param>
		private void RemoveItem(ListView lv, int index)
		{
			// An index past the end is ignored. The item must be a VoucherListViewItem, because
			// its TssbInfo is removed along with it.
			if (index < lv.Items.Count)
			{
				((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
				lv.Items[index].Remove();
			}
		}
		/// <summary>
		/// 选择表格中的条目
		/// </summary>
		/// <param name="type"></param>
		private void SelectItem(int type)
		{
			// type 1 checks every row, 2 inverts every check, and 3 clears every check. Any other
			// value does nothing.
			foreach (ListViewItem item in DataView.Items)
			{
				switch (type)
				{
					case 1:
						item.Checked = true;
						break;
					case 2:
						item.Checked = !item.Checked;
						break;
					case 3:
						item.Checked = false;
						break;
				}
			}
		}
		/// <summary>
		/// 显示列表框编辑控件
		/// </summary>
		private void ShowControl()
		{
			// The editor is hidden first, so clicking any column other than the product code
			// column only closes it.
			cmcode.Visible = false;
			if (DataView.SelectedItems.Count > 0)
			{
				DataView.SelectedItems[0].EnsureVisible();
				RowIndex = DataView.SelectedItems[0].Index;
				ListViewItem item = DataView.SelectedItems[0];
				// Only the product code column has an editor.
				switch (ColIndex)
				{
					case (int)TableItemIndex.cmcode://商品编码
                        // The export date must parse as a date, because product codes are only
                        // offered if they are valid on that date.
                        GetCmcode(item.SubItems[(int)TableItemIndex.cmcode].Text, Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text));
						cmcode.Location = GetControlLocation(DataView, ColIndex, -1, 0);
						cmcode.Size = GetControlSize(DataView, ColIndex, 3, 0);
						DataView.Controls.Add(cmcode);
						cmcode.Visible = true;
						cmcode.Focus();
						// The current code and name are set only after GetCmcode has refilled the
						// list.
						cmcode.SelectedItem = new ItemStruct(0, item.SubItems[(int)TableItemIndex.cmcode].Text, item.SubItems[(int)TableItemIndex.cmname].Text);
						break;
				}
			}
		}
		/// <summary>
		/// 获取商品编码
		/// </summary>
		/// <param name="cmcode"></param>
		/// <param name="lj_date"></param>
		private void GetCmcode(string cmcode, DateTime lj_date)
		{
			try
			{
				// Prefix search first uses the whole code, then its first 8 characters, then its
				// first 6, stopping at the first level that finds any rows. For example,
				// 8471300000 falls back to 84713000 and then 847130. Only rows with bcflag '*'
				// that are in force on the export date are searched.
				DataTable dt = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeQuote(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
				if (dt.Rows.Count == 0 && cmcode.Length > 8)
				{
					dt = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeQuote(cmcode.Substring(0, 8)) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
				}
				if (dt.Rows.Count == 0 && cmcode.Length > 6)
				{
					dt = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeQuote(cmcode.Substring(0, 6)) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
				}
				// If the query fails, the list keeps its previous items and the user sees the
				// error.
				this.cmcode.Items.Clear();
				foreach (DataRow row in dt.Rows)
				{
					this.cmcode.Items.Add(0, (string)row["code"], (string)row["name"]);
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// 转义条件中的单引号
		/// </summary>
		private static string EscapeQuote(string value)
		{
			// Single quotes are doubled so that a value cannot end the quoted literal in a filter.
			// null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}
		/// <summary>
		/// 显示Excel数据
		/// </summary>
		private void ShowExcelData()
		{
			#region Excel处理
			try
			{
				string tsfileptah = serverobj.GetTssbPath(QylxEnum.Local);//申报系统文件目录
				if (tsfileptah == "") throw new Exception("未配置申报系统路径！");
				if (!System.IO.Directory.Exists(tsfileptah)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
				// A trailing backslash is added so that the cpcode subfolder and file names can be
				// appended directly.
				if (!tsfileptah.EndsWith(@"\")) tsfileptah += @"\";
				if (this.VersionType == VersionType.加贸手册 || this.VersionType == VersionType.备案_单分仓)
					tsfileptah += cpcode + @"\";
				DataTable TdcodeDT = serverobj.GetTssbTdcodeData(tsfileptah, "");
				DataTable HgcodeDT = serverobj.GetTssbHgcodeData(tsfileptah, "");
				int validrow = 0;
				int invalidrow = 0;
				int rownum = 0;

				// With HDR=Yes the first sheet row is the header, so row 1 in rowNum means the
				// first data row. IMEX=1 reads mixed columns as text.
				string cs = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + openFileDialog1.FileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
				System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(cs);
				conn.Open();
                string strSql = "";
                string sheet = SheetName.Text;
                // The sheet name is used as typed, with $ appended as Jet requires for a
                // worksheet.
                strSql = "select * from [" + sheet + "$]";
                System.Data.OleDb.OleDbDataAdapter oda = new System.Data.OleDb.OleDbDataAdapter(strSql, cs);
                DataTable TempTable = new DataTable();
                oda.Fill(TempTable);
				conn.Close();
				config = Server.GetConfiguration();
				this.DataView.Items.Clear();
				this.DataView.BeginUpdate();
				try
				{
				rownum = 1;
				// Every row from the start row to the end is read. A date or number cell that
				// cannot be converted throws, which stops the whole load and shows the error.
				for (int i = (int)this.rowNum.Value - 1; i < TempTable.Rows.Count; i++)
				{
					bool datainvalid = false;
					#region Excel表格数据
					string[] rowdata = new string[DataView.Columns.Count];
					rowdata[0] = Convert.ToString(TempTable.Rows[i][0]);
					rowdata[1] = Convert.ToString(TempTable.Rows[i][1]);
					rowdata[2] = Convert.ToString(TempTable.Rows[i][2]);
					// Dates are stored as yyyy-MM-dd because the same text is placed between #
					// marks in the product code query below.
					rowdata[3] = Convert.ToDateTime(TempTable.Rows[i][3]).ToString("yyyy-MM-dd");
					rowdata[4] = Convert.ToDateTime(TempTable.Rows[i][4]).ToString("yyyy-MM-dd");
					rowdata[5] = Convert.ToString(TempTable.Rows[i][5]);
					rowdata[6] = Convert.ToString(TempTable.Rows[i][6]);
					rowdata[7] = Convert.ToString(TempTable.Rows[i][7]);
					// Excel columns 8 and 9 are not read. The product code, name and unit come
					// from this lookup on the declared code in column 7, using the same 8 and then
					// 6 character fallback as GetCmcode.
					DataTable cmcodeDt = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeQuote(rowdata[(int)TableItemIndex.sbcmcode]) + "%' and st_date<=#" + rowdata[(int)TableItemIndex.lj_date] + "# and end_date>=#" + rowdata[(int)TableItemIndex.lj_date] + "#");
					if (cmcodeDt.Rows.Count == 0 && rowdata[(int)TableItemIndex.sbcmcode].Length > 8)
						cmcodeDt = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeQuote(rowdata[(int)TableItemIndex.sbcmcode].Substring(0, 8)) + "%' and st_date<=#" + rowdata[(int)TableItemIndex.lj_date] + "# and end_date>=#" + rowdata[(int)TableItemIndex.lj_date] + "#");
					if (cmcodeDt.Rows.Count == 0 && rowdata[(int)TableItemIndex.sbcmcode].Length > 6)
						cmcodeDt = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeQuote(rowdata[(int)TableItemIndex.sbcmcode].Substring(0, 6)) + "%' and st_date<=#" + rowdata[(int)TableItemIndex.lj_date] + "# and end_date>=#" + rowdata[(int)TableItemIndex.lj_date] + "#");
					// Only a single match is accepted. No match, or more than one, leaves the
					// fields empty and marks the row invalid, so the user has to choose a code.
					if (cmcodeDt != null && cmcodeDt.Rows.Count == 1)
					{
						rowdata[(int)TableItemIndex.cmcode] = (string)cmcodeDt.Rows[0]["code"];
						rowdata[(int)TableItemIndex.cmname] = (string)cmcodeDt.Rows[0]["name"];
						rowdata[(int)TableItemIndex.cmunit] = (string)cmcodeDt.Rows[0]["unit"];
					}
					else
					{
						datainvalid = true;
						rowdata[(int)TableItemIndex.cmcode] = "";
						rowdata[(int)TableItemIndex.cmname] = "";
						rowdata[(int)TableItemIndex.cmunit] = "";
					}
					// Quantity is kept to 4 decimals, and amounts and rates to 2. Save parses
					// these strings back.
					rowdata[(int)TableItemIndex.qnt] = Convert.ToDouble(TempTable.Rows[i][10]).ToString("0.0000");
					rowdata[(int)TableItemIndex.usd_amt] = Convert.ToDouble(TempTable.Rows[i][11]).ToString("0.00");
					rowdata[(int)TableItemIndex.rmb_amt] = Convert.ToDouble(TempTable.Rows[i][12]).ToString("0.00");
					rowdata[(int)TableItemIndex.zsl] = Convert.ToDecimal(TempTable.Rows[i][13]).ToString("0.00");
					rowdata[(int)TableItemIndex.tsl] = Convert.ToDecimal(TempTable.Rows[i][14]).ToString("0.00");
					rowdata[(int)TableItemIndex.tdcode] = Convert.ToString(TempTable.Rows[i][15]);
					// The trade mode name comes from the declaration system's reference table, not
					// from Excel column 16. An unknown code marks the row invalid.
					DataRow[] rows = TdcodeDT.Select("tdcode='" + EscapeQuote(rowdata[(int)TableItemIndex.tdcode]) + "'");
					if (rows.Length > 0)
					{
						rowdata[(int)TableItemIndex.tdname] = Convert.ToString(rows[0]["tdname"]);
					}
					else
					{
						rowdata[(int)TableItemIndex.tdname] = "";
						datainvalid = true;
					}
					// Column 18 is likewise ignored, and the customs name is looked up from the
					// code in column 17.
					rowdata[(int)TableItemIndex.hgcode] = Convert.ToString(TempTable.Rows[i][17]);
					rows = HgcodeDT.Select("hgcode='" + EscapeQuote(rowdata[(int)TableItemIndex.hgcode]) + "'");
					if (rows.Length > 0)
					{
						rowdata[(int)TableItemIndex.hgname] = Convert.ToString(rows[0]["hgname"]);
					}
					else
					{
						rowdata[(int)TableItemIndex.hgname] = "";
						datainvalid = true;
					}
                    rowdata[(int)TableItemIndex.status] = "";

					#endregion
					#region 添加到表格
					ListViewItem item = new ListViewItem(rowdata);

					// The colour is based on the count before this item is added, so the first row
					// and every other row after it are shaded.
					if (this.DataView.Items.Count % 2 == 0) item.BackColor = Color.WhiteSmoke;
					if (datainvalid)
					{
						invalidrow++;
						// Tag 1 marks a valid row and 0 an invalid one. Invalid rows are still
						// listed and can still be checked.
						item.Tag = 0;
						item.ForeColor = Color.Red;
					}
					else
					{
						validrow++;
						item.Tag = 1;
					}
					this.DataView.Items.Add(item);
					rownum++;
					#endregion
				}
				}
				finally
				{
					this.DataView.EndUpdate();
				}
				this.DataStatusLabel.Text = "有效数据：" + validrow.ToString() + "　无效数据：" + invalidrow.ToString();
				this.ExcelFileName.Text = this.openFileDialog1.FileName;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			#endregion

		}

		/// <summary>
		/// A new table is built for each saved row. The column names are the fields written to
		/// t_jlck_info. The time defaults are fixed when the table is built.
		/// </summary>
		private System.Data.DataTable CreateTable_jlck()
		{
			System.Data.DataTable dt = new System.Data.DataTable();
			dt.Columns.Add("jlck_ID",typeof(string));
			dt.Columns["jlck_ID"].DefaultValue = "";
			dt.Columns.Add("sb_ym",typeof(string));
			dt.Columns["sb_ym"].DefaultValue = "";
			dt.Columns.Add("sb_no",typeof(string));
			dt.Columns["sb_no"].DefaultValue = "";
			dt.Columns.Add("hgdjc_no",typeof(string));
			dt.Columns["hgdjc_no"].DefaultValue = "";
			dt.Columns.Add("lj_date",typeof(DateTime));
			dt.Columns["lj_date"].DefaultValue = DateTime.Now;
			dt.Columns.Add("sbrq",typeof(DateTime));
			dt.Columns["sbrq"].DefaultValue = DateTime.Now;
			dt.Columns.Add("bgd_no",typeof(string));
			dt.Columns["bgd_no"].DefaultValue = "";
			dt.Columns.Add("dlzm_no",typeof(string));
			dt.Columns["dlzm_no"].DefaultValue = "";
			dt.Columns.Add("cmcode",typeof(string));
			dt.Columns["cmcode"].DefaultValue = "";
			dt.Columns.Add("cmname",typeof(string));
			dt.Columns["cmname"].DefaultValue = "";
			dt.Columns.Add("cmunit",typeof(string));
			dt.Columns["cmunit"].DefaultValue = "";
			dt.Columns.Add("bg_qnt",typeof(double));
			dt.Columns["bg_qnt"].DefaultValue = 0;
			dt.Columns.Add("usd_amt",typeof(double));
			dt.Columns["usd_amt"].DefaultValue = 0;
			dt.Columns.Add("rmb_amt",typeof(double));
			dt.Columns["rmb_amt"].DefaultValue = 0;
			dt.Columns.Add("zssl",typeof(double));
			dt.Columns["zssl"].DefaultValue = 0;
			dt.Columns.Add("tsl",typeof(double));
			dt.Columns["tsl"].DefaultValue = 0;
			dt.Columns.Add("tdcode_ID",typeof(string));
			dt.Columns["tdcode_ID"].DefaultValue = "";
			dt.Columns.Add("hgcode_ID",typeof(string));
			dt.Columns["hgcode_ID"].DefaultValue = "";
			dt.Columns.Add("note",typeof(string));
			dt.Columns["note"].DefaultValue = "";
			dt.Columns.Add("sb_flag",typeof(string));
			dt.Columns["sb_flag"].DefaultValue = "";
			dt.Columns.Add("sh_flag",typeof(string));
			dt.Columns["sh_flag"].DefaultValue = "";
			dt.Columns.Add("flag",typeof(string));
			dt.Columns["flag"].DefaultValue = "";
			dt.Columns.Add("AddUserID",typeof(string));
			dt.Columns["AddUserID"].DefaultValue = "";
			dt.Columns.Add("AddTime",typeof(string));
			dt.Columns["AddTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			dt.Columns.Add("UpdateUserID",typeof(string));
			dt.Columns["UpdateUserID"].DefaultValue = "";
			dt.Columns.Add("UpdateTime",typeof(string));
			dt.Columns["UpdateTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			dt.Columns.Add("bsy",typeof(string));
			dt.Columns["bsy"].DefaultValue = "";
			dt.Columns.Add("tdcode",typeof(string));
			dt.Columns["tdcode"].DefaultValue = "";
			dt.Columns.Add("hgdm",typeof(string));
			dt.Columns["hgdm"].DefaultValue = "";

			// After AcceptChanges, NewRow is used only as a holder for values for the insert
			// builder.
			dt.AcceptChanges();
			return dt;

		}

		/// <summary>
		/// 保存
		/// </summary>
		private void Save()
		{
			// These checks throw instead of showing a message, so the caller receives a missing or
			// bad path.
			bool iserror=false;
			int rownum=0;
			#region 保存
			string tsfileptah = "";
			tsfileptah = serverobj.GetTssbPath(QylxEnum.Local);//申报系统文件目录
			if (tsfileptah == "") throw new Exception("未配置申报系统路径！");
			if (!System.IO.Directory.Exists(tsfileptah)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
			if (!tsfileptah.EndsWith(@"\")) tsfileptah += @"\";

            if (this.VersionType == VersionType.加贸手册 || this.VersionType == VersionType.备案_单分仓)
                tsfileptah += cpcode + @"\";
			
			// If the customs code found in the declaration system differs from the logged-in one,
			// the user can cancel before anything is written.
			if (serverobj.GetTssbCpcode(tsfileptah) != cpcode)
			{
				if (MessageBox.Show(this,"申报系统配置信息对应的海关代码与当前登录的海关代码不一致，是否继续传递？","询问",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No) return;
			}

			DataTable tdcodeDt = serverobj.GetTssbTdcodeData(tsfileptah, "");
			DataTable hgcodeDt = serverobj.GetTssbHgcodeData(tsfileptah, "");
			// The 'sa' user is recorded as the adding user, updating user and bsy for every row.
			// The table must contain at least one such user.
			DataRow userrow = serverobj.GetTssbUserData(tsfileptah, "sa").Rows[0];
			string username="";
			string userid="";
			username = (string)userrow["User_Name"];
			userid = (string)userrow["User_ID"];
			Database db2;
			JalteRel.Data.CommandText.CommandTextBuilder builder = new SQLiteCommandTextBuilder();
			db2 = serverobj.GetTssbDatabase(tsfileptah);
			// rownum advances only for skipped or failed rows. On success the item is removed, and
			// the next item moves into the same index.
			while (rownum < DataView.Items.Count)
			{
				ListViewItem item = DataView.Items[rownum];
				if(!item.Checked)
				{
					rownum++;
				}
				else
				{
					try
					{
						System.Data.DataRow row = CreateTable_jlck().NewRow();
						row["jlck_ID"] = System.Guid.NewGuid().ToString("D");
						row["sb_ym"] = item.SubItems[(int)TableItemIndex.sb_ym].Text;
						row["sb_no"] = item.SubItems[(int)TableItemIndex.sb_no].Text;
						row["hgdjc_no"] = item.SubItems[(int)TableItemIndex.hgdjc_no].Text;
						row["lj_date"] = Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text);
						row["sbrq"] = Convert.ToDateTime(item.SubItems[(int)TableItemIndex.sb_date].Text);

						row["bgd_no"] = item.SubItems[(int)TableItemIndex.bgd_no].Text;
						row["dlzm_no"] = item.SubItems[(int)TableItemIndex.dlzm_no].Text;
						//商品
						row["cmcode"] = item.SubItems[(int)TableItemIndex.cmcode].Text;
						row["cmname"] = item.SubItems[(int)TableItemIndex.cmname].Text;
						row["cmunit"] = item.SubItems[(int)TableItemIndex.cmunit].Text;
						// decimal.Parse reads the formatted text back, so a value edited into a
						// non-number fails only that row.
						row["bg_qnt"] = decimal.Parse(item.SubItems[(int)TableItemIndex.qnt].Text);
						//销售额
						row["usd_amt"] = decimal.Parse(item.SubItems[(int)TableItemIndex.usd_amt].Text);
						row["rmb_amt"] = decimal.Parse(item.SubItems[(int)TableItemIndex.rmb_amt].Text);
						row["zssl"] = decimal.Parse(item.SubItems[(int)TableItemIndex.zsl].Text);
						row["tsl"] = decimal.Parse(item.SubItems[(int)TableItemIndex.tsl].Text);
						//自定义参数
						row["tdcode"] = item.SubItems[(int)TableItemIndex.tdcode].Text;
						DataRow[] tdcode=tdcodeDt.Select("tdcode='" + EscapeQuote(item.SubItems[(int)TableItemIndex.tdcode].Text) + "'");
						// A missing trade mode or customs code throws. That row stays in the list
						// with the message in its status column.
						if(tdcode.Length>0)row["tdcode_ID"] = tdcode[0]["tdcode_ID"]; else throw new Exception("申报系统未找到对应的贸易方式名称！");
						row["hgdm"] = item.SubItems[(int)TableItemIndex.hgcode].Text;
						DataRow[] hgcode =hgcodeDt.Select("hgcode='" + EscapeQuote(item.SubItems[(int)TableItemIndex.hgcode].Text) + "'");
						if(hgcode.Length>0)row["hgcode_ID"] = hgcode[0]["hgcode_ID"]; else throw new Exception("申报系统未找到对应的海关关别名称！");
						row["bsy"] = username;
						row["AddUserID"] = userid;
						row["UpdateUserID"] = userid;
						db2.ExecuteCommand(CommandType.Text, 
							builder.CreateInsertCommandText("t_jlck_info", row));
						// Removing a row only after its insert succeeds keeps rows that were not
						// imported available for a retry.
						item.Remove();
					}
					catch(Exception e)
					{
						rownum++;
						item.SubItems[(int)TableItemIndex.status].Text = e.Message;
						item.ForeColor = Color.Red;
						iserror = true;
					}
				}
			}
			if(iserror)
			{
				MessageBox.Show(this, "数据导入完成，存在数据未被成功导入！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
            // The dialog closes with OK only when every row, including unchecked ones, has been
            // imported and removed.
            if (DataView.Items.Count == 0) this.DialogResult = DialogResult.OK; 
			#endregion
		}

		/// <summary>
		/// 单击Dataview显示控件
		/// </summary>
		private int ColIndex = 0;
		private int RowIndex = 0;
		private Point MousePoint = new Point(0, 0);
		private System.Data.DataRow config;
		
		private void DataView_Click(object sender, System.EventArgs e)
		{
			ShowControl();
		}

		/// <summary>
		/// 记录鼠标点击位置
		/// </summary>
		private void DataView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// MouseDown fires before Click and SelectedIndexChanged, so ColIndex is already set
			// when ShowControl reads it.
			MousePoint.X = e.X;
			MousePoint.Y = e.Y;
			ColIndex = GetColumnIndex(DataView, MousePoint);

		}

		private void DataView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowControl();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				// The worker is started before ShowDialog because ShowDialog blocks. The
				// completion handler disposes the wait form, which closes it.
				backgroundWorker1.RunWorkerAsync();
				waitobj = new WaitForm("正在读取EXCEL文件数据，请稍候……");
				waitobj.ShowDialog(this);

			}


		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			try
			{
				Save();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
		{
            try
            {
                ListViewItem item = DataView.SelectedItems[0];
                item.SubItems[(int)TableItemIndex.cmcode].Text = cmcode.SelectedItem.code;
                item.SubItems[(int)TableItemIndex.cmname].Text = cmcode.SelectedItem.name;
                // The unit is fetched again for the new code as of the export date, so that it
                // matches the chosen code.
                item.SubItems[(int)TableItemIndex.cmunit].Text = serverobj.GetCmunit(cmcode.SelectedItem.code, Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			SelectItem(1);
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			SelectItem(2);
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			SelectItem(3);
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			waitobj.Dispose();
		}

		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			this.Invoke(new MethodInvoker(ShowExcelData));
		}
	}
}
