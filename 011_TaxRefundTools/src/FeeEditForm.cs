/*
 * Edits one fee standard: a header record with a name and memo, plus a list of amount and formula
 * rows shown in a ListView. Data lives in a two-table DataSet (table 0 holds the header, table 1
 * the rows), and each list item's Tag holds the DataRow it shows. Clicking a cell puts a
 * borderless text box over it, and edits are written to both the subitem and the tagged row. The
 * last list item is kept as a blank placeholder; giving it an amount appends a new one, and
 * validation and saving skip it. Saving checks every formula with DataTable.Compute, rebuilds
 * table 1 from the list and hands the DataSet to the server object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalteRel.WinForm;
using Belsadex.Service;
using System.Data;

namespace TaxRefundTools
{
	/// <summary>
	/// FeeEditForm 的摘要说明。
	/// </summary>
	public class FeeEditForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView FeeTable;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.TextBox feeMemo;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox feeName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private JalteRel.WinForm.TextBox amt;
		private JalteRel.WinForm.TextBox formula;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private LoginResult loginResult;
		private Belsadex.Common.Server serverobj;
		/// <summary>
		/// Last mouse-down position in list coordinates, set before Click and SelectedIndexChanged
		/// so the column is known when the editor is placed.
		/// </summary>
		private Point MousePoint = new Point(0,0);
		/// <summary>
		/// Column whose editor ShowControl shows: 0 for the amount, 1 for the formula.
		/// </summary>
		private int ColIndex = 0;
		private int RowIndex = 0;
		/// <summary>
		/// Set by Add to an empty schema or by ShowData to the DataSet being edited; AddItem
		/// creates new rows from its table 1.
		/// </summary>
		private DataSet ds;

		#region 枚举类型定义
		/// <summary>
		/// Subitem positions of the two ListView columns.
		/// </summary>
		public enum FeeTableItemIndex
		{
			amt = 0,
			formula		= 1
		}
			

		#endregion

		/// <summary>
		/// Add runs here, so every instance starts with an empty DataSet and one placeholder row.
		/// </summary>
		public FeeEditForm(LoginResult loginResult)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			this.loginResult = loginResult;
			serverobj = new Belsadex.Common.Server(loginResult.RegCode);

			Add();
		}

		/// <summary>
		/// Chains to the first constructor, then replaces its empty DataSet. The defaults matter
		/// because ShowControl converts amt and casts formula on placeholder rows, which would
		/// throw on DBNull.
		/// </summary>
		public FeeEditForm(LoginResult loginResult,DataSet ds):this(loginResult)
		{
			this.button4.Enabled = false;
			ds.Tables[1].Columns["amt"].DefaultValue = 0;
			ds.Tables[1].Columns["formula"].DefaultValue =  "";
			ShowData(ds);
		}

		/// <summary>
		/// 创建数据集
		/// </summary>
		private DataSet CreateFeeTable()
		{
			DataSet ds = new DataSet();
			DataTable table = new DataTable();              
			table.Columns.Add("ID",typeof(int));
			table.Columns.Add("regcode",typeof(string));
			table.Columns.Add("name",typeof(string));
			table.Columns.Add("memo",typeof(string));
			table.Columns["ID"].DefaultValue = 0;
			table.AcceptChanges();
			ds.Tables.Add(table);
			table = new DataTable();              
			table.Columns.Add("ID",typeof(int));
			table.Columns.Add("FeeID",typeof(int));
			table.Columns.Add("amt",typeof(double));
			table.Columns.Add("formula",typeof(string));
			table.Columns["FeeID"].DefaultValue = 0;
			table.Columns["amt"].DefaultValue = 0;
			table.Columns["formula"].DefaultValue =  "";
			table.AcceptChanges();
			ds.Tables.Add(table);
			return ds;
		}

		/// <summary>
		/// 判断是否鼠标点在图型框内
		/// </summary>
		private bool IsImage(ListView lv, Point point)
		{
			if(lv.Items.Count==0) return false;
			Rectangle rect = FeeTable.GetItemRect(0, ItemBoundsPortion.Entire);
			point.X = point.X -rect.X;

			//图型框宽度为16
			if (point.X <= 16) return true;
			return false;
		}

		/// <summary>
		/// 获取鼠标点在区域内的哪一列
		/// </summary>
		private int GetColumnIndex(ListView lv, Point point)
		{
			if(lv.Items.Count==0) return 0;
			int index=0;
			Rectangle rect = FeeTable.GetItemRect(0, ItemBoundsPortion.Entire);
			point.X = point.X -rect.X;

			for (int i=0;i<lv.Columns.Count;i++)
			{
				index+=lv.Columns[i].Width;
				if (point.X < index) return i;
			}
			return lv.Columns.Count-1;
		}

		/// <summary>
		/// 获取控件大小
		/// </summary>
		/// <param name="index">列索引</param>
		/// <param name="X">x方向宽度调整值</param>
		/// <param name="Y">y方向高度调整值</param>
		private Size GetControlSize(ListView lv, int index, int X, int Y)
		{
			int[] width = new int[lv.Columns.Count];
			for (int i=0;i<lv.Columns.Count;i++)
			{
				width[i] = lv.Columns[i].Width;
			}
			Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
			rect.Y = rect.Y -2;   //修正高度

			//第一列有ico区域，所以作些调整
			if (index == 0) 
				return new Size(width[0] + X - 16, rect.Height + Y);

			return new Size(width[index] + X, rect.Height + Y); 
		}

		/// <summary>
		/// 获取控件位置
		/// </summary>
		/// <param name="index">列索引</param>
		/// <param name="X">x方向位置调整值</param>
		/// <param name="Y">y方向位置调整值</param>
		private Point GetControlLocation(ListView lv, int index, int X, int Y)
		{
			int[] width = new int[lv.Columns.Count];
			Point point = new Point(0,0);

			for (int i=0;i<lv.Columns.Count;i++)
			{
				width[i] = lv.Columns[i].Width;
			}
			
			Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
			rect.Y = rect.Y -2;  //修正高度

			if (index == 0) 
			{
				//第一列有ico区域，所以作些调整
				return new Point(rect.Left + X + 16, rect.Y + Y);
			}
			else
			{
				for (int i=0;i<index;i++) point.X+=width[i];
				point.X = point.X + rect.Left +X;
				point.Y = rect.Y + Y;
				return point;
			}
		}
		
		/// <summary>
		/// 添加一行
		/// </summary>
		/// <param name="index">要添加行的索引</param>
		private void AddItem(ListView lv, ListViewItem item, int index, int imageIndex)
		{
			if (item == null) item = new ListViewItem(new string[lv.Columns.Count]);
			item.ImageIndex = imageIndex;
			if (index == -1) 
			{
				lv.Items.Add(item);
				item.Tag = ds.Tables[1].NewRow();
			}
			else 
			{
				item.Tag = ds.Tables[1].NewRow();
				lv.Items.Insert(index,item);
			}
		}

		/// <summary>
		/// 删除行
		/// </summary>
		/// <param name="index">删除行的索引</param>
		private void RemoveItem(ListView lv, int index)
		{
			if (index < lv.Items.Count)
			{
				lv.Items[index].Remove();
			}
		}

		/// <summary>
		/// 按选中位置显示相应输入控件
		/// </summary>
		private void ShowControl()
		{
			amt.Visible = false;
			formula.Visible = false;
			if (FeeTable.SelectedItems.Count > 0)
			{
				FeeTable.SelectedItems[0].EnsureVisible();
				RowIndex = FeeTable.SelectedItems[0].Index;
				DataRow drow = FeeTable.SelectedItems[0].Tag as DataRow;

				switch (ColIndex)
				{
					case 0:
						amt.Location = GetControlLocation(FeeTable, ColIndex, 5, 3);
						amt.Size = GetControlSize(FeeTable, ColIndex, -6, 0);
						FeeTable.Controls.Add(amt);
						amt.Text = Convert.ToDecimal(drow["amt"]).ToString();
						amt.Visible = true;
						amt.Focus();
						break;
					case 1:
						if (Convert.ToDecimal(drow["amt"]) == 0) return;
						formula.Location = GetControlLocation(FeeTable, ColIndex, 2, 3);
						formula.Size = GetControlSize(FeeTable, ColIndex, -3, 0);
						FeeTable.Controls.Add(formula);
						formula.Text = (string)drow["formula"];
						formula.Visible = true;
						formula.Focus();
						break;
				}
			}
		}


		/// <summary>
		/// 根据记录集的数据重组、显示业务记录数据
		/// </summary>
		private void ShowData(DataSet ds)
		{
			//数据显示一定要显示到控件上
			this.ds = ds;

			feeName.Text = (string)ds.Tables[0].Rows[0]["name"];
			feeMemo.Text = (string)ds.Tables[0].Rows[0]["memo"];

			FeeTable.Items.Clear();
			foreach (DataRow drow in ds.Tables[1].Rows)
			{
				string[] strProperty = new string[FeeTable.Columns.Count];
				strProperty[(int)FeeTableItemIndex.amt] = Convert.ToDouble(drow["amt"]).ToString("0.00");
				strProperty[(int)FeeTableItemIndex.formula] = (string)drow["formula"];
				
				ListViewItem listViewtem = new ListViewItem(strProperty);
				listViewtem.ImageIndex = 0;
				listViewtem.Tag = drow;
				FeeTable.Items.Add(listViewtem);
			}
			AddItem(FeeTable, null, -1, 0);
		}

		/// <summary>
		/// 检查公式是否输入正确
		/// </summary>
		private void CheckFormula()
		{
			if(feeName.Text.Trim() == "") throw new Exception("名称不能为空！");

			System.Data.DataTable dt = new DataTable();
			for (int i=0;i<FeeTable.Items.Count-1;i++)
			{
				ListViewItem listViewItem = FeeTable.Items[i];
				string formula = listViewItem.SubItems[(int)FeeTableItemIndex.formula].Text;
				if (formula.Trim() == "") throw new Exception("计算公式不能为空！");
				//替换“金额”关键字
				formula = formula.Replace("金额",listViewItem.SubItems[(int)FeeTableItemIndex.amt].Text);
				formula = formula.Replace("申报年月","''"); 
				formula = formula.Replace("申报批次","''"); 
				formula = formula.Replace("批次","''"); 
				dt.Compute(formula,"");
			}
		}

		/// <summary>
		/// 清除文本
		/// </summary>
		private void ClearText()
		{
			try
			{
				this.Tag = 0;
				feeName.Text = "";
				feeMemo.Text = "";
				feeName.Focus();
				amt.Visible = false;
				formula.Visible = false;
			}
			catch (Exception e)
			{
				MessageBox.Show(this,e.Message,"错误",MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// 增加收费标准
		/// </summary>
		private void Add()
		{
			ds = CreateFeeTable();
			
			ClearText();
			//清空列表
			FeeTable.Items.Clear();
			AddItem(FeeTable, null, -1, 0);
		}

		/// <summary>
		/// 列表中插入一行
		/// </summary>
		private void InsertRow()
		{
			if (FeeTable.SelectedItems.Count > 0) 
			{
				AddItem(FeeTable, null, FeeTable.SelectedItems[0].Index, 0);
				ShowControl();
			}
		}

		/// <summary>
		/// 删除一行
		/// </summary>
		private void DelRow()
		{
			if (FeeTable.SelectedItems.Count > 0 && FeeTable.SelectedItems[0].Index != FeeTable.Items.Count - 1) 
			{
				int index = FeeTable.SelectedItems[0].Index;
				RemoveItem(FeeTable, FeeTable.SelectedItems[0].Index);
				if(FeeTable.Items.Count == 0)
					AddItem(FeeTable, null, 0, 0);
				else if (index < FeeTable.Items.Count)
					FeeTable.Items[index].Selected = true;
				else
					FeeTable.Items[FeeTable.Items.Count - 1].Selected = true;
				ShowControl();
			}
		}

		/// <summary>
		/// 保存收费标准
		/// </summary>
		/// <param name="isAdd">保存后是否继续添加</param>
		private void Save(bool isAdd)
		{
			this.CheckFormula();
			DataRow drow = null;
			if(ds.Tables[0].Rows.Count == 0)
			{
				drow = ds.Tables[0].NewRow();
				ds.Tables[0].Rows.Add(drow);
			}
			else
				drow = ds.Tables[0].Rows[0];
			
			drow["regcode"] = loginResult.RegCode;
			drow["name"] = this.feeName.Text;
			drow["memo"] = this.feeMemo.Text;

			ds.Tables[1].Rows.Clear();
			for(int i = 0;i < this.FeeTable.Items.Count - 1;i++)
			{
				ListViewItem listitem = FeeTable.Items[i];
				DataRow fieldDr = ds.Tables[1].NewRow();
				
				fieldDr["amt"] = Convert.ToDouble(listitem.SubItems[(int)FeeTableItemIndex.amt].Text);
				fieldDr["formula"] = listitem.SubItems[(int)FeeTableItemIndex.formula].Text;

				ds.Tables[1].Rows.Add(fieldDr);
			}

			if(ds.Tables[1].Rows.Count == 0)
			{
				MessageBox.Show(this,"未包含收费计算列表！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			
			serverobj.SaveFee(ds);
			MessageBox.Show(this,"收费标准保存成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			if (isAdd) 
			{
				this.Add();
				feeName.Focus();
			}
			else
				this.DialogResult = DialogResult.OK;
		}

		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeeEditForm));
			this.FeeTable = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.feeMemo = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.feeName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.amt = new JalteRel.WinForm.TextBox();
			this.formula = new JalteRel.WinForm.TextBox();
			this.SuspendLayout();
			// 
			// FeeTable
			// 
			this.FeeTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.FeeTable.FullRowSelect = true;
			this.FeeTable.GridLines = true;
			this.FeeTable.HideSelection = false;
			this.FeeTable.Location = new System.Drawing.Point(8, 72);
			this.FeeTable.MultiSelect = false;
			this.FeeTable.Name = "FeeTable";
			this.FeeTable.Size = new System.Drawing.Size(472, 168);
			this.FeeTable.SmallImageList = this.imageList1;
			this.FeeTable.TabIndex = 4;
			this.FeeTable.UseCompatibleStateImageBehavior = false;
			this.FeeTable.View = System.Windows.Forms.View.Details;
			this.FeeTable.SelectedIndexChanged += new System.EventHandler(this.FeeTable_SelectedIndexChanged);
			this.FeeTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FeeTable_MouseDown);
			this.FeeTable.Click += new System.EventHandler(this.FeeTable_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "金额(<=)";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "计算公式";
			this.columnHeader2.Width = 270;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "dian.gif");
			this.imageList1.Images.SetKeyName(1, "+.gif");
			this.imageList1.Images.SetKeyName(2, "-1.gif");
			this.imageList1.Images.SetKeyName(3, "xline.gif");
			// 
			// feeMemo
			// 
			this.feeMemo.Location = new System.Drawing.Point(48, 40);
			this.feeMemo.MaxLength = 255;
			this.feeMemo.Name = "feeMemo";
			this.feeMemo.Size = new System.Drawing.Size(432, 21);
			this.feeMemo.TabIndex = 3;
			this.feeMemo.TextChanged += new System.EventHandler(this.feeMemo_TextChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 44);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(41, 12);
			this.label7.TabIndex = 2;
			this.label7.Text = "备注：";
			// 
			// feeName
			// 
			this.feeName.Location = new System.Drawing.Point(48, 8);
			this.feeName.MaxLength = 255;
			this.feeName.Name = "feeName";
			this.feeName.Size = new System.Drawing.Size(120, 21);
			this.feeName.TabIndex = 1;
			this.feeName.TextChanged += new System.EventHandler(this.feeName_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "名称：";
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(416, 248);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(64, 24);
			this.button2.TabIndex = 9;
			this.button2.Text = "取消(&C)";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(232, 248);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(104, 24);
			this.button4.TabIndex = 7;
			this.button4.Text = "保存并添加(&A)";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(344, 248);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 24);
			this.button1.TabIndex = 8;
			this.button1.Text = "保存(&S)";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(136, 248);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(88, 24);
			this.button3.TabIndex = 10;
			this.button3.Text = "公式验证(&E)";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(72, 248);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(56, 24);
			this.button5.TabIndex = 12;
			this.button5.Text = "删除行";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(8, 248);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(56, 24);
			this.button6.TabIndex = 11;
			this.button6.Text = "插入行";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// amt
			// 
			this.amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.amt.FormatString = "0.00";
			this.amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.amt.Location = new System.Drawing.Point(24, 96);
			this.amt.Name = "amt";
			this.amt.Size = new System.Drawing.Size(88, 14);
			this.amt.TabIndex = 5;
			this.amt.Text = "0.00";
			this.amt.TextType = JalteRel.WinForm.TextType.Number;
			this.amt.Visible = false;
			this.amt.TextChanged += new System.EventHandler(this.amt_TextChanged);
			this.amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FeeTableControl_KeyDown);
			// 
			// formula
			// 
			this.formula.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.formula.FormatString = "";
			this.formula.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.formula.Location = new System.Drawing.Point(112, 96);
			this.formula.Name = "formula";
			this.formula.Size = new System.Drawing.Size(264, 14);
			this.formula.TabIndex = 6;
			this.formula.TextType = JalteRel.WinForm.TextType.String;
			this.formula.Visible = false;
			this.formula.TextChanged += new System.EventHandler(this.formula_TextChanged);
			this.formula.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FeeTableControl_KeyDown);
			// 
			// FeeEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(489, 281);
			this.Controls.Add(this.amt);
			this.Controls.Add(this.formula);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.feeMemo);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.feeName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.FeeTable);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FeeEditForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "收费标准设置";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void FeeTable_Click(object sender, System.EventArgs e)
		{
			ShowControl();
		}

		/// <summary>
		/// MouseDown fires before the selection and click events, so ColIndex is ready when they
		/// call ShowControl.
		/// </summary>
		private void FeeTable_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MousePoint.X = e.X;
			MousePoint.Y = e.Y;
			ColIndex = GetColumnIndex(FeeTable, MousePoint);
		}

		private void FeeTable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowControl();
		}

		/// <summary>
		/// Enter on column 0 moves to the formula. Enter on column 1 returns to the amount column
		/// of the next item, whose selection change also reopens the editor. When the amount is 0,
		/// focus moves to the save button, and the next ShowControl does not reclaim it because the
		/// formula stays closed for zero amounts.
		/// </summary>
		private void FeeTableControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{

					//上
				case Keys.Up :
					if (ColIndex > 5) 
					{
						ColIndex--;
						ShowControl();
					}
					break;

					//Enter键
				case Keys.Enter :
					if (sender == amt && Convert.ToDouble(amt.Text) == 0)
					{
						if (button4.Enabled)
							button4.Focus();
						else
							button1.Focus();
					}

					//向下
					if (ColIndex < 1)
					{
						ColIndex++;
					}
					else 
					{
						ColIndex = 0;
						if (FeeTable.SelectedItems == null) FeeTable.Items[0].Selected = true;
						else if (FeeTable.SelectedItems[0].Index < FeeTable.Items.Count - 1) FeeTable.Items[FeeTable.SelectedItems[0].Index + 1].Selected = true;
					}
					ShowControl();
					break;
			}

		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			//插入行
			InsertRow();
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			//删除行
			DelRow();
		}

		/// <summary>
		/// Writes only on a real change. Typing 5 into the placeholder shows "5.00", stores 5 in
		/// its row, and appends a new placeholder below it. Needs a selected item and numeric text.
		/// </summary>
		private void amt_TextChanged(object sender, System.EventArgs e)
		{
			DataRow drow = FeeTable.SelectedItems[0].Tag as DataRow;
			if(Convert.ToDouble(drow["amt"]) != Convert.ToDouble(amt.Text))
			{
				FeeTable.SelectedItems[0].SubItems[0].Text = Convert.ToDouble(amt.Text).ToString("0.00");
				drow["amt"] = Convert.ToDouble(amt.Text);
				
				if(FeeTable.SelectedItems[0].Index == FeeTable.Items.Count - 1)
				{
					AddItem(FeeTable, null, -1, 0);
				}
			}
		}

		/// <summary>
		/// Mirrors each keystroke into the cell and the tagged row, so both stay in step with what
		/// is typed.
		/// </summary>
		private void formula_TextChanged(object sender, System.EventArgs e)
		{
			FeeTable.SelectedItems[0].SubItems[1].Text = formula.Text;
			DataRow drow = FeeTable.SelectedItems[0].Tag as DataRow;
			drow["formula"] = formula.Text;
		}

		private void feeName_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void feeMemo_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Save errors, including those from CheckFormula and the server call, are shown as
		/// messages instead of ending the form.
		/// </summary>
		private void button4_Click(object sender, System.EventArgs e)
		{
			//保存并添加
			try
			{
				this.Save(true);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			//保存
			try
			{
				this.Save(false);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Runs the same checks as a save without saving anything.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			//公式验证
			try
			{
				this.CheckFormula();
				MessageBox.Show(this,"公式验证成功！","提示",MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

	}
}
