/*
 * A modal filter dialog. The user builds WHERE conditions as rows in WhereView, and each row's Tag
 * holds a finished SQL fragment. GroupView lets the user choose which fields to select, group,
 * aggregate and sort, and ParameterView edits parameter values. Add turns the editor controls into
 * rows, using FieldValueExpression to format literals for the chosen database type. GetWhereSQL,
 * GetSelectSQL, GetGroupSQL and GetOrderSQL assemble clauses from those rows and from the Field
 * objects in Fields. Named schemes in ProjectView are kept in the XML file at ProjectName, which
 * the Load handler reads. Button1 validates with Check and snapshots the rows into OldWhere, and
 * Button2 restores that snapshot.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace JalteRel.WinForm
{
	
	
	/// <summary>
	/// LHighSearch 的摘要说明。
	/// </summary>
	public class HighSearch : System.Windows.Forms.Form
	{

		#region API结构/函数声明
		/// <summary>
		/// Sequential layout keeps the four ints in Win32 RECT order; in this form it only carries
		/// the bounds that ChangeBorder turns into a clipping region.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
			public RECT(int pLeft, int pTop, int pRight, int pBottom)
			{
				Left = pLeft;
				Top = pTop;
				Right = pRight;
				Bottom = pBottom;
			}
		}

		/// <summary>
		/// Clips a window to a region; ChangeBorder uses it to hide the edges of the editors laid
		/// over list cells.
		/// </summary>
		[DllImport("user32")]
		public static extern int SetWindowRgn(int hwnd, int hRgn, bool bRedraw);

		/// <summary>
		/// Returns a region handle as an int, which ChangeBorder passes straight to SetWindowRgn.
		/// </summary>
		[DllImport("gdi32")]
		public static extern int CreateRectRgn(int X1, int Y1, int X2, int Y2);
        #endregion
        #region 程序集

        internal System.Windows.Forms.ColumnHeader ColumnHeader5;
		internal System.Windows.Forms.ColumnHeader ColumnHeader2;
		internal System.Windows.Forms.ColumnHeader ColumnHeader3;
		internal System.Windows.Forms.ColumnHeader ColumnHeader4;
		internal System.Windows.Forms.ImageList ImageList1;
		internal System.Windows.Forms.GroupBox GroupBox1;
		internal System.Windows.Forms.ComboBox ComboBox2;
		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.Label Label3;
		internal System.Windows.Forms.Label Label4;
		internal System.Windows.Forms.ComboBox ComboBox3;
		internal System.Windows.Forms.ComboBox ComboBox1;
		internal System.Windows.Forms.Button Button1;
		internal System.Windows.Forms.ColumnHeader ColumnHeader7;
		internal System.Windows.Forms.ColumnHeader ColumnHeader6;
		internal System.Windows.Forms.ColumnHeader ColumnHeader1;
		internal System.Windows.Forms.ColumnHeader ColumnHeader8;
		internal System.Windows.Forms.ColumnHeader ColumnHeader9;
		internal System.Windows.Forms.CheckBox FzCheck;
		internal System.Windows.Forms.ComboBox HzCombo;
		internal System.Windows.Forms.ComboBox NumberCombo;
		internal System.Windows.Forms.ComboBox OrderByCombo;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Sub-items 0 to 5 are logic caption, left bracket, field caption, operator caption, value
		/// text and right bracket, and Tag holds the SQL fragment; Add, Check, the XML readers and
		/// writers, and GetWhereSQL all index the row this way.
		/// </summary>
		internal System.Windows.Forms.ListView WhereView;
		/// <summary>
		/// Has one row per GroupVisible field. Tag is the same Field object held in Fields, so the
		/// editors here change the flags that the Get...SQL methods read. Sub-items 1 to 4 show the
		/// group mark, aggregate caption, sort caption and sort position.
		/// </summary>
		internal System.Windows.Forms.ListView GroupView;
		/// <summary>
		/// Shares its position with ComboBoxValue and TreePanel; ComboBox2_SelectedIndexChanged
		/// shows just one of the three, chosen by the field type and value style.
		/// </summary>
		private System.Windows.Forms.DateTimePicker DateTimeValue;
		/// <summary>
		/// Its DropDownStyle is switched per field. Add treats DropDownList as a required pick
		/// whose index addresses Field.Values, and treats DropDown as free text.
		/// </summary>
		private System.Windows.Forms.ComboBox ComboBoxValue;
		internal System.Windows.Forms.Button ResetButton;
		private System.Windows.Forms.Button AddButton;
		private System.Windows.Forms.Button DelButton;
		internal System.Windows.Forms.Button Button2;
		private System.Windows.Forms.Button F_AreaButton;
		/// <summary>
		/// Visible for Tree-style fields; TreeText.Tag carries the chosen TreeNode and stays null
		/// until one is picked, which Add checks.
		/// </summary>
		private System.Windows.Forms.Panel TreePanel;
		private System.Windows.Forms.TextBox TreeText;
		internal System.Windows.Forms.GroupBox HZGroup;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ToolBar VoucherToolBar;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ToolBarButton TSaveButton;
		private System.Windows.Forms.ToolBarButton TDelButton;
		private System.Windows.Forms.ToolBarButton TInButton;
		private System.Windows.Forms.ToolBarButton TOutButton;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		/// <summary>
		/// Each item is a saved scheme; its Tag is an ArrayList of ListViewItems detached from
		/// WhereView.
		/// </summary>
		internal System.Windows.Forms.ListView ProjectView;
		private System.Windows.Forms.ImageList imageList3;
		internal System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		internal System.Windows.Forms.ColumnHeader columnHeader11;
		internal System.Windows.Forms.ColumnHeader columnHeader12;
		internal System.Windows.Forms.GroupBox ParameterGroup;
		/// <summary>
		/// Rows are added in the order of Parameters, so the selected row index is used directly as
		/// the index into Parameters.
		/// </summary>
		internal System.Windows.Forms.ListView ParameterView;
		private System.Windows.Forms.TextBox ParameterText;
		/// <summary>
		/// Read by InitControl to decide whether the group/aggregate section is shown and how tall
		/// the form becomes.
		/// </summary>
		private bool _ShowHZControl = false;
		/// <summary>
		/// Recreated on every click of F_AreaButton, so no tree selection state carries over
		/// between picks.
		/// </summary>
		private TreeSelectForm TreeObj;
		private System.Windows.Forms.DateTimePicker ParameterDateTime;
		internal System.Windows.Forms.Label label5;
		internal System.Windows.Forms.Label label6;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		/// <summary>
		/// Accepts only '(' and whitespace, as checked by IsBracketText; Check sums its length
		/// against right_bracket to test balance.
		/// </summary>
		private System.Windows.Forms.TextBox left_bracket;
		private System.Windows.Forms.TextBox right_bracket;
		private bool _ShowParameterControl = false;
        #endregion
        #region 构造函数
        /// <summary>
        /// The database type is stored only here and decides the literal syntax produced by
        /// FieldValueExpression for the life of the form.
        /// </summary>
        public HighSearch(DatabaseType databaseType)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			this.databaseType=databaseType;
		}
        #endregion
        #region 过程
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only on an explicit dispose; the base
            // call then disposes the form and its child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HighSearch));
			this.ColumnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.left_bracket = new System.Windows.Forms.TextBox();
			this.TreePanel = new System.Windows.Forms.Panel();
			this.F_AreaButton = new System.Windows.Forms.Button();
			this.TreeText = new System.Windows.Forms.TextBox();
			this.WhereView = new System.Windows.Forms.ListView();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.ComboBox2 = new System.Windows.Forms.ComboBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.ComboBox3 = new System.Windows.Forms.ComboBox();
			this.ComboBox1 = new System.Windows.Forms.ComboBox();
			this.ResetButton = new System.Windows.Forms.Button();
			this.AddButton = new System.Windows.Forms.Button();
			this.DelButton = new System.Windows.Forms.Button();
			this.Button1 = new System.Windows.Forms.Button();
			this.Button2 = new System.Windows.Forms.Button();
			this.ComboBoxValue = new System.Windows.Forms.ComboBox();
			this.DateTimeValue = new System.Windows.Forms.DateTimePicker();
			this.label5 = new System.Windows.Forms.Label();
			this.right_bracket = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.ColumnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.ColumnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.HZGroup = new System.Windows.Forms.GroupBox();
			this.FzCheck = new System.Windows.Forms.CheckBox();
			this.HzCombo = new System.Windows.Forms.ComboBox();
			this.NumberCombo = new System.Windows.Forms.ComboBox();
			this.OrderByCombo = new System.Windows.Forms.ComboBox();
			this.GroupView = new System.Windows.Forms.ListView();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ProjectView = new System.Windows.Forms.ListView();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.imageList3 = new System.Windows.Forms.ImageList(this.components);
			this.VoucherToolBar = new System.Windows.Forms.ToolBar();
			this.TSaveButton = new System.Windows.Forms.ToolBarButton();
			this.TDelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.TInButton = new System.Windows.Forms.ToolBarButton();
			this.TOutButton = new System.Windows.Forms.ToolBarButton();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.ParameterGroup = new System.Windows.Forms.GroupBox();
			this.ParameterDateTime = new System.Windows.Forms.DateTimePicker();
			this.ParameterText = new System.Windows.Forms.TextBox();
			this.ParameterView = new System.Windows.Forms.ListView();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.GroupBox1.SuspendLayout();
			this.TreePanel.SuspendLayout();
			this.HZGroup.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.ParameterGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// ColumnHeader5
			// 
			this.ColumnHeader5.Text = "逻辑关系";
			this.ColumnHeader5.Width = 66;
			// 
			// ColumnHeader2
			// 
			this.ColumnHeader2.Text = "字段含义";
			this.ColumnHeader2.Width = 116;
			// 
			// ColumnHeader3
			// 
			this.ColumnHeader3.Text = "运算关系";
			this.ColumnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColumnHeader3.Width = 66;
			// 
			// ColumnHeader4
			// 
			this.ColumnHeader4.Text = "值";
			this.ColumnHeader4.Width = 158;
			// 
			// ImageList1
			// 
			this.ImageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ImageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
			this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// GroupBox1
			// 
			this.GroupBox1.Controls.Add(this.left_bracket);
			this.GroupBox1.Controls.Add(this.TreePanel);
			this.GroupBox1.Controls.Add(this.WhereView);
			this.GroupBox1.Controls.Add(this.ComboBox2);
			this.GroupBox1.Controls.Add(this.Label1);
			this.GroupBox1.Controls.Add(this.Label2);
			this.GroupBox1.Controls.Add(this.Label3);
			this.GroupBox1.Controls.Add(this.Label4);
			this.GroupBox1.Controls.Add(this.ComboBox3);
			this.GroupBox1.Controls.Add(this.ComboBox1);
			this.GroupBox1.Controls.Add(this.ResetButton);
			this.GroupBox1.Controls.Add(this.AddButton);
			this.GroupBox1.Controls.Add(this.DelButton);
			this.GroupBox1.Controls.Add(this.Button1);
			this.GroupBox1.Controls.Add(this.Button2);
			this.GroupBox1.Controls.Add(this.ComboBoxValue);
			this.GroupBox1.Controls.Add(this.DateTimeValue);
			this.GroupBox1.Controls.Add(this.label5);
			this.GroupBox1.Controls.Add(this.right_bracket);
			this.GroupBox1.Controls.Add(this.label6);
			this.GroupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GroupBox1.Location = new System.Drawing.Point(152, 8);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(651, 240);
			this.GroupBox1.TabIndex = 10;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "条件设置";
			// 
			// left_bracket
			// 
			this.left_bracket.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.left_bracket.Location = new System.Drawing.Point(88, 40);
			this.left_bracket.Name = "left_bracket";
			this.left_bracket.Size = new System.Drawing.Size(48, 21);
			this.left_bracket.TabIndex = 1;
			this.left_bracket.Text = "";
			// 
			// TreePanel
			// 
			this.TreePanel.Controls.Add(this.F_AreaButton);
			this.TreePanel.Controls.Add(this.TreeText);
			this.TreePanel.Location = new System.Drawing.Point(360, 40);
			this.TreePanel.Name = "TreePanel";
			this.TreePanel.Size = new System.Drawing.Size(144, 32);
			this.TreePanel.TabIndex = 4;
			this.TreePanel.Visible = false;
			// 
			// F_AreaButton
			// 
			this.F_AreaButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.F_AreaButton.Location = new System.Drawing.Point(120, 0);
			this.F_AreaButton.Name = "F_AreaButton";
			this.F_AreaButton.Size = new System.Drawing.Size(24, 22);
			this.F_AreaButton.TabIndex = 7;
			this.F_AreaButton.Text = "…";
			this.F_AreaButton.Click += new System.EventHandler(this.F_AreaButton_Click);
			// 
			// TreeText
			// 
			this.TreeText.Location = new System.Drawing.Point(0, 0);
			this.TreeText.Name = "TreeText";
			this.TreeText.ReadOnly = true;
			this.TreeText.Size = new System.Drawing.Size(120, 21);
			this.TreeText.TabIndex = 0;
			this.TreeText.Text = "";
			// 
			// WhereView
			// 
			this.WhereView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.ColumnHeader5,
																						this.columnHeader13,
																						this.ColumnHeader2,
																						this.ColumnHeader3,
																						this.ColumnHeader4,
																						this.columnHeader14});
			this.WhereView.FullRowSelect = true;
			this.WhereView.GridLines = true;
			this.WhereView.HideSelection = false;
			this.WhereView.Location = new System.Drawing.Point(8, 72);
			this.WhereView.MultiSelect = false;
			this.WhereView.Name = "WhereView";
			this.WhereView.Size = new System.Drawing.Size(560, 160);
			this.WhereView.SmallImageList = this.ImageList1;
			this.WhereView.TabIndex = 12;
			this.WhereView.View = System.Windows.Forms.View.Details;
			this.WhereView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WhereView_KeyDown);
			this.WhereView.DoubleClick += new System.EventHandler(this.WhereView_DoubleClick);
			this.WhereView.SelectedIndexChanged += new System.EventHandler(this.WhereView_SelectedIndexChanged);
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "左括号";
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "右括号";
			// 
			// ComboBox2
			// 
			this.ComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox2.DropDownWidth = 96;
			this.ComboBox2.Location = new System.Drawing.Point(152, 40);
			this.ComboBox2.Name = "ComboBox2";
			this.ComboBox2.Size = new System.Drawing.Size(96, 20);
			this.ComboBox2.TabIndex = 2;
			this.ComboBox2.SelectedIndexChanged += new System.EventHandler(this.ComboBox2_SelectedIndexChanged);
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(152, 16);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(96, 23);
			this.Label1.TabIndex = 5;
			this.Label1.Text = "字段含义";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Label2
			// 
			this.Label2.Location = new System.Drawing.Point(264, 16);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(80, 23);
			this.Label2.TabIndex = 5;
			this.Label2.Text = "运算关系";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Label3
			// 
			this.Label3.Location = new System.Drawing.Point(360, 16);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(144, 23);
			this.Label3.TabIndex = 5;
			this.Label3.Text = "值";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Label4
			// 
			this.Label4.Location = new System.Drawing.Point(8, 16);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(64, 23);
			this.Label4.TabIndex = 5;
			this.Label4.Text = "逻辑关系";
			this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ComboBox3
			// 
			this.ComboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox3.Items.AddRange(new object[] {
														   "等于",
														   "大于",
														   "大于等于",
														   "小于等于",
														   "小于",
														   "不等于",
														   "包含",
														   "不包含"});
			this.ComboBox3.Location = new System.Drawing.Point(264, 40);
			this.ComboBox3.Name = "ComboBox3";
			this.ComboBox3.Size = new System.Drawing.Size(80, 20);
			this.ComboBox3.TabIndex = 3;
			// 
			// ComboBox1
			// 
			this.ComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox1.Items.AddRange(new object[] {
														   "并且",
														   "或者"});
			this.ComboBox1.Location = new System.Drawing.Point(8, 40);
			this.ComboBox1.Name = "ComboBox1";
			this.ComboBox1.Size = new System.Drawing.Size(64, 20);
			this.ComboBox1.TabIndex = 0;
			// 
			// ResetButton
			// 
			this.ResetButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ResetButton.Location = new System.Drawing.Point(576, 104);
			this.ResetButton.Name = "ResetButton";
			this.ResetButton.Size = new System.Drawing.Size(64, 24);
			this.ResetButton.TabIndex = 9;
			this.ResetButton.Text = "重置(&R)";
			this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
			// 
			// AddButton
			// 
			this.AddButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AddButton.Location = new System.Drawing.Point(576, 40);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(64, 24);
			this.AddButton.TabIndex = 7;
			this.AddButton.Text = "添加(&A)";
			this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
			// 
			// DelButton
			// 
			this.DelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.DelButton.Location = new System.Drawing.Point(576, 72);
			this.DelButton.Name = "DelButton";
			this.DelButton.Size = new System.Drawing.Size(64, 24);
			this.DelButton.TabIndex = 8;
			this.DelButton.Text = "删除(&D)";
			this.DelButton.Click += new System.EventHandler(this.DelButton_Click);
			// 
			// Button1
			// 
			this.Button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button1.Location = new System.Drawing.Point(576, 176);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(64, 24);
			this.Button1.TabIndex = 10;
			this.Button1.Text = "确定(&E)";
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			// 
			// Button2
			// 
			this.Button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.Button2.Location = new System.Drawing.Point(576, 208);
			this.Button2.Name = "Button2";
			this.Button2.Size = new System.Drawing.Size(64, 24);
			this.Button2.TabIndex = 11;
			this.Button2.Text = "取消(&C)";
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			// 
			// ComboBoxValue
			// 
			this.ComboBoxValue.Location = new System.Drawing.Point(360, 40);
			this.ComboBoxValue.Name = "ComboBoxValue";
			this.ComboBoxValue.Size = new System.Drawing.Size(144, 20);
			this.ComboBoxValue.TabIndex = 5;
			// 
			// DateTimeValue
			// 
			this.DateTimeValue.CustomFormat = "yyyy-MM-dd";
			this.DateTimeValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.DateTimeValue.Location = new System.Drawing.Point(360, 40);
			this.DateTimeValue.Name = "DateTimeValue";
			this.DateTimeValue.Size = new System.Drawing.Size(144, 21);
			this.DateTimeValue.TabIndex = 4;
			this.DateTimeValue.Value = new System.DateTime(2005, 12, 7, 0, 0, 0, 0);
			this.DateTimeValue.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(88, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 23);
			this.label5.TabIndex = 5;
			this.label5.Text = "左括号";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// right_bracket
			// 
			this.right_bracket.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.right_bracket.Location = new System.Drawing.Point(520, 40);
			this.right_bracket.Name = "right_bracket";
			this.right_bracket.Size = new System.Drawing.Size(48, 21);
			this.right_bracket.TabIndex = 6;
			this.right_bracket.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(520, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "右括号";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ColumnHeader7
			// 
			this.ColumnHeader7.Text = "字段含义";
			this.ColumnHeader7.Width = 105;
			// 
			// ColumnHeader6
			// 
			this.ColumnHeader6.Text = "分组";
			this.ColumnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// ColumnHeader1
			// 
			this.ColumnHeader1.Text = "汇总";
			// 
			// ColumnHeader8
			// 
			this.ColumnHeader8.Text = "排序类型";
			this.ColumnHeader8.Width = 66;
			// 
			// ColumnHeader9
			// 
			this.ColumnHeader9.Text = "排序顺序";
			this.ColumnHeader9.Width = 66;
			// 
			// HZGroup
			// 
			this.HZGroup.Controls.Add(this.FzCheck);
			this.HZGroup.Controls.Add(this.HzCombo);
			this.HZGroup.Controls.Add(this.NumberCombo);
			this.HZGroup.Controls.Add(this.OrderByCombo);
			this.HZGroup.Controls.Add(this.GroupView);
			this.HZGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.HZGroup.Location = new System.Drawing.Point(152, 252);
			this.HZGroup.Name = "HZGroup";
			this.HZGroup.Size = new System.Drawing.Size(651, 152);
			this.HZGroup.TabIndex = 11;
			this.HZGroup.TabStop = false;
			this.HZGroup.Text = "选择、分组、汇总、排序";
			this.HZGroup.Visible = false;
			// 
			// FzCheck
			// 
			this.FzCheck.BackColor = System.Drawing.Color.Transparent;
			this.FzCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FzCheck.Location = new System.Drawing.Point(136, 36);
			this.FzCheck.Name = "FzCheck";
			this.FzCheck.Size = new System.Drawing.Size(13, 13);
			this.FzCheck.TabIndex = 1;
			this.FzCheck.Visible = false;
			this.FzCheck.CheckedChanged += new System.EventHandler(this.FzCheck_CheckedChanged);
			// 
			// HzCombo
			// 
			this.HzCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.HzCombo.Items.AddRange(new object[] {
														 "",
														 "求和",
														 "计数",
														 "平均值",
														 "最大值",
														 "最小值"});
			this.HzCombo.Location = new System.Drawing.Point(176, 32);
			this.HzCombo.Name = "HzCombo";
			this.HzCombo.Size = new System.Drawing.Size(56, 20);
			this.HzCombo.TabIndex = 2;
			this.HzCombo.Visible = false;
			this.HzCombo.SelectedIndexChanged += new System.EventHandler(this.HzCombo_SelectedIndexChanged);
			// 
			// NumberCombo
			// 
			this.NumberCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.NumberCombo.Location = new System.Drawing.Point(304, 32);
			this.NumberCombo.Name = "NumberCombo";
			this.NumberCombo.Size = new System.Drawing.Size(64, 20);
			this.NumberCombo.TabIndex = 4;
			this.NumberCombo.Visible = false;
			this.NumberCombo.SelectedIndexChanged += new System.EventHandler(this.NumberCombo_SelectedIndexChanged);
			// 
			// OrderByCombo
			// 
			this.OrderByCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OrderByCombo.Items.AddRange(new object[] {
															  "",
															  "升序",
															  "降序"});
			this.OrderByCombo.Location = new System.Drawing.Point(240, 32);
			this.OrderByCombo.Name = "OrderByCombo";
			this.OrderByCombo.Size = new System.Drawing.Size(64, 20);
			this.OrderByCombo.TabIndex = 3;
			this.OrderByCombo.Visible = false;
			this.OrderByCombo.SelectedIndexChanged += new System.EventHandler(this.OrderByCombo_SelectedIndexChanged);
			// 
			// GroupView
			// 
			this.GroupView.CheckBoxes = true;
			this.GroupView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.ColumnHeader7,
																						this.ColumnHeader6,
																						this.ColumnHeader1,
																						this.ColumnHeader8,
																						this.ColumnHeader9});
			this.GroupView.FullRowSelect = true;
			this.GroupView.GridLines = true;
			this.GroupView.HideSelection = false;
			this.GroupView.Location = new System.Drawing.Point(8, 16);
			this.GroupView.MultiSelect = false;
			this.GroupView.Name = "GroupView";
			this.GroupView.Size = new System.Drawing.Size(632, 128);
			this.GroupView.TabIndex = 0;
			this.GroupView.View = System.Windows.Forms.View.Details;
			this.GroupView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.GroupView_ColumnClick);
			this.GroupView.SelectedIndexChanged += new System.EventHandler(this.GroupView_SelectedIndexChanged);
			this.GroupView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.GroupView_ItemCheck);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox2.Controls.Add(this.ProjectView);
			this.groupBox2.Controls.Add(this.VoucherToolBar);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(136, 240);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "筛选方案";
			// 
			// ProjectView
			// 
			this.ProjectView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader10});
			this.ProjectView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProjectView.FullRowSelect = true;
			this.ProjectView.GridLines = true;
			this.ProjectView.HideSelection = false;
			this.ProjectView.LargeImageList = this.imageList3;
			this.ProjectView.Location = new System.Drawing.Point(3, 43);
			this.ProjectView.MultiSelect = false;
			this.ProjectView.Name = "ProjectView";
			this.ProjectView.Size = new System.Drawing.Size(130, 194);
			this.ProjectView.SmallImageList = this.imageList3;
			this.ProjectView.TabIndex = 6;
			this.ProjectView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProjectView_KeyDown);
			this.ProjectView.SelectedIndexChanged += new System.EventHandler(this.ProjectView_SelectedIndexChanged);
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "方案名称";
			// 
			// imageList3
			// 
			this.imageList3.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList3.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
			this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// VoucherToolBar
			// 
			this.VoucherToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.VoucherToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							  this.TSaveButton,
																							  this.TDelButton,
																							  this.toolBarButton3,
																							  this.TInButton,
																							  this.TOutButton});
			this.VoucherToolBar.Divider = false;
			this.VoucherToolBar.DropDownArrows = true;
			this.VoucherToolBar.ImageList = this.imageList2;
			this.VoucherToolBar.Location = new System.Drawing.Point(3, 17);
			this.VoucherToolBar.Name = "VoucherToolBar";
			this.VoucherToolBar.ShowToolTips = true;
			this.VoucherToolBar.Size = new System.Drawing.Size(130, 26);
			this.VoucherToolBar.TabIndex = 1;
			this.VoucherToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.VoucherToolBar_ButtonClick);
			// 
			// TSaveButton
			// 
			this.TSaveButton.ImageIndex = 1;
			this.TSaveButton.ToolTipText = "保存方案";
			// 
			// TDelButton
			// 
			this.TDelButton.ImageIndex = 2;
			this.TDelButton.ToolTipText = "删除方案";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// TInButton
			// 
			this.TInButton.ImageIndex = 5;
			this.TInButton.ToolTipText = "导入方案";
			// 
			// TOutButton
			// 
			this.TOutButton.ImageIndex = 6;
			this.TOutButton.ToolTipText = "导出方案";
			// 
			// imageList2
			// 
			this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "筛选方案文件(*.XML)|*.XML";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "筛选方案文件(*.XML)|*.XML";
			// 
			// ParameterGroup
			// 
			this.ParameterGroup.Controls.Add(this.ParameterDateTime);
			this.ParameterGroup.Controls.Add(this.ParameterText);
			this.ParameterGroup.Controls.Add(this.ParameterView);
			this.ParameterGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ParameterGroup.Location = new System.Drawing.Point(152, 408);
			this.ParameterGroup.Name = "ParameterGroup";
			this.ParameterGroup.Size = new System.Drawing.Size(651, 152);
			this.ParameterGroup.TabIndex = 13;
			this.ParameterGroup.TabStop = false;
			this.ParameterGroup.Text = "参数设置";
			this.ParameterGroup.Visible = false;
			// 
			// ParameterDateTime
			// 
			this.ParameterDateTime.CustomFormat = "yyyy-MM-dd";
			this.ParameterDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.ParameterDateTime.Location = new System.Drawing.Point(120, 72);
			this.ParameterDateTime.Name = "ParameterDateTime";
			this.ParameterDateTime.Size = new System.Drawing.Size(160, 21);
			this.ParameterDateTime.TabIndex = 2;
			this.ParameterDateTime.Value = new System.DateTime(2008, 10, 7, 20, 0, 0, 0);
			this.ParameterDateTime.Visible = false;
			this.ParameterDateTime.ValueChanged += new System.EventHandler(this.ParameterDateTime_ValueChanged);
			// 
			// ParameterText
			// 
			this.ParameterText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ParameterText.Location = new System.Drawing.Point(168, 48);
			this.ParameterText.Name = "ParameterText";
			this.ParameterText.TabIndex = 1;
			this.ParameterText.Text = "";
			this.ParameterText.Visible = false;
			this.ParameterText.TextChanged += new System.EventHandler(this.ParameterText_TextChanged);
			// 
			// ParameterView
			// 
			this.ParameterView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader11,
																							this.columnHeader12});
			this.ParameterView.FullRowSelect = true;
			this.ParameterView.GridLines = true;
			this.ParameterView.HideSelection = false;
			this.ParameterView.Location = new System.Drawing.Point(8, 16);
			this.ParameterView.MultiSelect = false;
			this.ParameterView.Name = "ParameterView";
			this.ParameterView.Size = new System.Drawing.Size(632, 128);
			this.ParameterView.SmallImageList = this.ImageList1;
			this.ParameterView.TabIndex = 0;
			this.ParameterView.View = System.Windows.Forms.View.Details;
			this.ParameterView.Click += new System.EventHandler(this.ParameterView_Click);
			this.ParameterView.SelectedIndexChanged += new System.EventHandler(this.ParameterView_SelectedIndexChanged);
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "参数含义";
			this.columnHeader11.Width = 105;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "值";
			this.columnHeader12.Width = 160;
			// 
			// HighSearch
			// 
			this.AcceptButton = this.AddButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.Button2;
			this.ClientSize = new System.Drawing.Size(810, 253);
			this.Controls.Add(this.ParameterGroup);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.HZGroup);
			this.Controls.Add(this.GroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HighSearch";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "筛选";
			this.Load += new System.EventHandler(this.LHighSearch_Load);
			this.GroupBox1.ResumeLayout(false);
			this.TreePanel.ResumeLayout(false);
			this.HZGroup.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ParameterGroup.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		#region 属性
		///<summary>
		///方案名
		///</summary>
		public string ProjectName
		{
			// Holds a file path. Load reads schemes from it, and saving, deleting and importing
			// write every scheme back to it; an empty path makes the read a no-op and the write an
			// error message.
			get
			{
				return this._ProjectName;
			}
			set
			{
				this._ProjectName=value;
			}
		}

		///<summary>
		///字段集合
		///</summary> 
		public  FieldCollection Fields
		{
			// Exposes the collection created with the form. Callers fill it before Load, because
			// ShowField builds ComboBox2 and GroupView from it only there and in Reset.
			get
			{
				return _Fields;
			}
		}
		///<summary>
		///参数集合
		///</summary> 
		public ParameterCollection Parameters
		{
			// Indexed by ParameterView row position in ShowControl and in the change handlers, so
			// its order must not change after Load.
			get
			{
				return this._Parameters;
			}
		}

		///<summary>
		///特别的搜索字段表达式
		///</summary> 
		public string FieldNameExpression(string fieldName) 
		{
			// Wraps the name in square brackets, for example Amount becomes [Amount].
			return "[" + fieldName + "]";
		}

		///<summary>
		///值表达式, isInclude仅限字符类型有效，用来识别是否包含
		///</summary> 
		public string FieldValueExpression(object value, DataType dataType,bool isInclude)
		{
			// Date and DateTime literals depend on databaseType; numbers go in unquoted; strings
			// are quoted with embedded quotes doubled.
			switch(dataType) 
			{
				case DataType.Date:
					// SQL Server gets 'yyyy-MM-dd', Access #yyyy-MM-dd#, Oracle a to_date call
					// with a matching format mask, and Visual FoxPro {^yyyy-MM-dd}.
					switch(databaseType)
					{
						case DatabaseType.SQLServer:
							return "'" + ((System.DateTime)value).ToString("yyyy-MM-dd") + "'";
						case DatabaseType.Access:
							return "#" + ((System.DateTime)value).ToString("yyyy-MM-dd") + "#";
						case DatabaseType.Oracle:
							return "to_date('" + ((System.DateTime)value).ToString("yyyy-MM-dd") + "','yyyy-MM-dd')";
						case DatabaseType.VisualFoxPro:
							return "{^" + ((System.DateTime)value).ToString("yyyy-MM-dd") + "}";
					}
					// When databaseType matches no case, control falls to the generic quoting at
					// the end of the method.
					break;
				case DataType.DateTime:
					switch(databaseType)
					{
						case DatabaseType.SQLServer:
							return "'" + ((System.DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "'";
						case DatabaseType.Access:
							return "#" + ((System.DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "#";
						case DatabaseType.Oracle:
							return "to_date('" + ((System.DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "','yyyy-MM-dd HH:mm:ss')";
						case DatabaseType.VisualFoxPro:
							return "{^" + ((System.DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "}";
					}
					break;
				case DataType.Number:
					// Inserted with no quotes, so the caller must pass something already numeric;
					// Add checks free text with double.TryParse first.
					return System.Convert.ToString(value);
				case DataType.String:
					// Doubling single quotes keeps the literal intact, for example it's becomes
					// 'it''s'.
					string StringValue = System.Convert.ToString(value).Replace("'", "''");
					// Used for LIKE and NOT LIKE: abc becomes '%abc%'. Each of the four database
					// types gets the same wildcard form.
					if(isInclude)
					{
						switch(databaseType)
						{
							case DatabaseType.SQLServer:
								return "'%" + StringValue + "%'";
							case DatabaseType.Access:
								return "'%" + StringValue + "%'";
							case DatabaseType.Oracle:
								return "'%" + StringValue + "%'";
							case DatabaseType.VisualFoxPro:
								return "'%" + StringValue + "%'";
						}
					}
					return "'" + StringValue + "'";
			}//switch
			// Fallback for unmatched types, and for dates under an unmatched database type: the
			// value's text wrapped in single quotes.
			return "'" + value + "'";
		}

		///<summary>
		///显示汇总控件
		///</summary>
		public bool ShowHZControl
		{
			get
			{
				return(this._ShowHZControl);
			}
			set
			{
				this._ShowHZControl=value;
				// Setting the flag re-lays out the form right away, so it can be set before or
				// after the form is shown.
				InitControl();
			}
		}
		///<summary>
		///显示参数控件
		///</summary>
		public bool ShowParameterControl
		{
			get
			{
				return this._ShowParameterControl;
			}
			set
			{
				this._ShowParameterControl=value;
				// Same relayout as ShowHZControl; InitControl reads both flags together.
				InitControl();
			}
		}
		#endregion

		#region 私有过程
		/// <summary>
		/// Clips the control to a rectangle inset by num pixels on every side, hiding its border.
		/// For a 60x20 combo with num 2, the visible region runs from (2,2) to (58,18).
		/// </summary>
		private void ChangeBorder(Control obj, int num)
		{
			//用来修改控件的边框及位置大小
			RECT rgnrect;
			//得到控件矩形
			rgnrect = new RECT();
			rgnrect.Left = 0;
			rgnrect.Top = 0;
			rgnrect.Right = obj.Width;
			rgnrect.Bottom = obj.Height;
			// The region handle passes to SetWindowRgn as soon as it is created, and bRedraw true
			// repaints at once.
			SetWindowRgn(obj.Handle.ToInt32(), CreateRectRgn(num, num, rgnrect.Right - rgnrect.Left - num, rgnrect.Bottom - rgnrect.Top - num), true);
		}

		/// <summary>
		/// Needs a selected item, since it measures SelectedItems[0]; width is the column's width
		/// plus X, and height is the row height plus Y.
		/// </summary>
		private Size GetControlSize(ListView lv, int index, int X, int Y)
		{
			int[] iTem = new int[lv.Columns.Count];
			for(int  i = 0; i < lv.Columns.Count; i++)
			{
				iTem[i] = lv.Columns[i].Width;
			}
			Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
			r.Y -= 2;

			if(index == 0)
			{
				// Column 0 loses 16 pixels for the row icon, matching the +16 shift in
				// GetControlLocation.
				return new System.Drawing.Size(iTem[0] + X - 16, r.Height + Y);
			}
			return new System.Drawing.Size(iTem[index] + X, r.Height + Y);
		}
		/// <summary>
		/// Finds the top-left of a cell in the selected row for overlaying an editor. X adds the
		/// widths of all earlier columns plus the row's left edge; Y is the row top moved up 2
		/// pixels.
		/// </summary>
		private Point GetControlLocation(ListView lv, int index, int X, int Y)
		{
			int[] iTem = new int[lv.Columns.Count];
			Point p = new Point(0, 0);
			for(int  i = 0; i < lv.Columns.Count; i++)
			{
				iTem[i] = lv.Columns[i].Width;
			}
			Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
			r.Y -= 2;

			//特殊处理
			if(index == 0)
			{
				// Column 0 starts after the 16-pixel icon.
				return new System.Drawing.Point(r.Left + X + 16, r.Y + Y);
			}

			// For example, with column widths 105 and 60, index 2 and X of -1, the result is 165 +
			// r.Left - 1.
			for(int i = 0; i < index; i++)
			{
				p.X = p.X + iTem[i];
			}
			p.X += r.Left + X;
			p.Y = r.Y + Y;
			return p;
		}
		/// <summary>
		/// For GroupView, lays editors over columns 1 to 4 of the selected row. For ParameterView,
		/// lays them over column 1 and shows the one matching the parameter's type.
		/// </summary>
		private void ShowControl(ListView parentListView)
		{
			if(parentListView == GroupView)
			{ 
				// Centers the check box in column 1; a 60-pixel column and 13-pixel box give an
				// offset of 30 - 6 = 24 (integer division).
				FzCheck.Location =  GetControlLocation(GroupView, 1, GroupView.Columns[1].Width / 2 - FzCheck.Width / 2, 4);
				HzCombo.Location = GetControlLocation(GroupView, 2, -1, 0);
				HzCombo.Size = GetControlSize(GroupView, 2, 3, 0);
				OrderByCombo.Location = GetControlLocation(GroupView, 3, -1, 0);
				OrderByCombo.Size = GetControlSize(GroupView, 3, 3, 0);
				NumberCombo.Location = GetControlLocation(GroupView, 4, -1, 0);
				NumberCombo.Size = GetControlSize(GroupView, 4, 3, 0);

				// Clipping 2 pixels hides each combo's border so it blends into the grid cell.
				ChangeBorder(HzCombo, 2);
				ChangeBorder(OrderByCombo, 2);
				ChangeBorder(NumberCombo, 2);
				// Adding the editors to GroupView moves them out of HZGroup, so their locations
				// are relative to the list and they draw over its cells.
				this.GroupView.Controls.Add(FzCheck);
				GroupView.Controls.Add(HzCombo);
				GroupView.Controls.Add(OrderByCombo);
				GroupView.Controls.Add(NumberCombo);
				FzCheck.Visible = true;
				HzCombo.Visible = true;
				OrderByCombo.Visible = true;
				NumberCombo.Visible = true;
				FzCheck.Focus();
			}
			else
			{
				// The parameter type is looked up by the selected row's index, which relies on
				// ParameterView rows matching Parameters order.
				DataType Type= Parameters[ParameterView.SelectedItems[0].Index].Type;
				ParameterView.Controls.Add(ParameterText);
				ParameterView.Controls.Add(ParameterDateTime);
				ParameterText.Location = GetControlLocation(ParameterView, 1, 2, 3);
				ParameterText.Size = GetControlSize(ParameterView, 1, -3, 0);
				ParameterDateTime.Location = GetControlLocation(ParameterView, 1, -1, 0);
				ParameterDateTime.Size = GetControlSize(ParameterView, 1, 3, 0);
				ChangeBorder(ParameterDateTime, 2);
				switch(Type)
				{
					case DataType.String:
					case DataType.Number:
						ParameterText.Text = ParameterView.SelectedItems[0].SubItems[1].Text;
						ParameterText.Visible = true;
						ParameterText.Focus();
						break;
					case DataType.Date:
						if(ParameterView.SelectedItems[0].SubItems[1].Text != "")
						{
							// An empty cell leaves the picker at its previous value instead of
							// failing on Convert.ToDateTime.
							ParameterDateTime.Value = System.Convert.ToDateTime(ParameterView.SelectedItems[0].SubItems[1].Text);
						}
						ParameterDateTime.Visible = true;
						// The same picker serves Date and DateTime parameters; CustomFormat is
						// switched so the shown text matches the format written back in
						// ParameterDateTime_ValueChanged.
						ParameterDateTime.CustomFormat = "yyyy-MM-dd";
						ParameterDateTime.Focus();
						break;
					case DataType.DateTime:
						if(ParameterView.SelectedItems[0].SubItems[1].Text != "")
						{
							ParameterDateTime.Value = System.Convert.ToDateTime(ParameterView.SelectedItems[0].SubItems[1].Text);
						}
						ParameterDateTime.Visible = true;
						ParameterDateTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
						ParameterDateTime.Focus();
						break;
				}
			}
		}

		/// <summary>
		/// Only hides the editors; they stay parented to the list and are repositioned on the next
		/// ShowControl.
		/// </summary>
		private void HideControl(ListView parentListView)
		{
			if(parentListView == GroupView)
			{
				FzCheck.Visible = false;
				HzCombo.Visible = false;
				OrderByCombo.Visible = false;
				NumberCombo.Visible = false;
			}
			else
			{
				ParameterText.Visible = false;
				ParameterDateTime.Visible = false;
			}
		}

		/// <summary>
		/// Replaces the designer's aggregate list with choices valid for the field type. Each
		/// choice is a Field whose FieldName holds the SQL function name, read back by
		/// HzCombo_SelectedIndexChanged. Index 0 is an empty entry meaning no aggregate.
		/// </summary>
		private void InitHzField(DataType Type)
		{
			HzCombo.Items.Clear();
			Field tem;
			switch(Type)
			{
				// Text and date fields get MIN, MAX and COUNT; numbers also get SUM and AVG.
				case DataType.String:
				case DataType.Date:
				case DataType.DateTime:
					HzCombo.Items.Add("");
					tem = new Field("最小值", "MIN", DataType.String);
					HzCombo.Items.Add(tem);
					tem = new Field("最大值", "MAX", DataType.String);
					HzCombo.Items.Add(tem);
					tem = new Field("计数", "COUNT", DataType.String);
					HzCombo.Items.Add(tem);
					break;
				case DataType.Number:
					HzCombo.Items.Add("");
					tem = new Field("求和", "SUM", DataType.Number);
					HzCombo.Items.Add(tem);
					tem = new Field("平均值", "AVG", DataType.Number);
					HzCombo.Items.Add(tem);
					tem = new Field("最小值", "MIN", DataType.Number);
					HzCombo.Items.Add(tem);
					tem = new Field("最大值", "MAX", DataType.Number);
					HzCombo.Items.Add(tem);
					tem = new Field("计数", "COUNT", DataType.Number);
 					HzCombo.Items.Add(tem);
					break;
			}
		}
		
		/// <summary>
		/// Fills one row per parameter, with caption and current value text; index order here is
		/// what ShowControl and the change handlers rely on.
		/// </summary>
		private void InitParameter()
		{
			ParameterView.Items.Clear();
			foreach(Parameter Obj in Parameters)
			{
				ListViewItem lvItem = new ListViewItem(new string[]{Obj.Text,Obj.Value.ToString()});
				lvItem.ImageIndex=1;
				ParameterView.Items.Add(lvItem);
			}
		}

		/// <summary>
		/// Rewrites the whole file from ProjectView: a Filter root with one Project element per
		/// scheme. Each condition becomes a Field element with Logic, LeftBracket, HeaderName,
		/// Operation, Value, Tag and RightBracket children. Errors are reported in a message box
		/// and not rethrown.
		/// </summary>
		private void WriteProjectName(string FileName)
		{
			if(FileName == "")
			{
				MessageBox.Show(this, "未指定方案文件，保存失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			try
			{
				XmlTextWriter Writer = new XmlTextWriter(FileName, System.Text.Encoding.UTF8);
				Writer.Formatting = Formatting.Indented;
				Writer.WriteStartDocument();
				Writer.WriteStartElement("Filter");
				Writer.WriteAttributeString("Version", "1.0");
				foreach(ListViewItem WhereItem in ProjectView.Items)
				{
					Writer.WriteStartElement("Project");
					Writer.WriteAttributeString("Name", WhereItem.Text);
					// The Tag is the ArrayList of detached rows stored by SaveProjectName or
					// ReadProjectName.
					ArrayList Sub = (ArrayList)WhereItem.Tag;
					for(int i = 0; i < Sub.Count; i++)
					{
						Writer.WriteStartElement("Field");
						ListViewItem Item = (ListViewItem)Sub[i];
						Writer.WriteStartElement("Logic");
						Writer.WriteString(Item.SubItems[0].Text);
						Writer.WriteEndElement();
						Writer.WriteStartElement("LeftBracket");
						Writer.WriteString(Item.SubItems[1].Text);
						Writer.WriteEndElement();
						Writer.WriteStartElement("HeaderName");
						Writer.WriteString(Item.SubItems[2].Text);
						Writer.WriteEndElement();
						Writer.WriteStartElement("Operation");
						Writer.WriteString(Item.SubItems[3].Text);
						Writer.WriteEndElement();
						Writer.WriteStartElement("Value");
						Writer.WriteString(Item.SubItems[4].Text);
						Writer.WriteEndElement();
						Writer.WriteStartElement("Tag");
						// The prebuilt SQL fragment is saved too, so a loaded scheme works without
						// rebuilding its conditions from the captions.
						Writer.WriteString((string)Item.Tag);
						Writer.WriteEndElement();
						Writer.WriteStartElement("RightBracket");
						Writer.WriteString(Item.SubItems[5].Text);
						Writer.WriteEndElement();
						Writer.WriteEndElement();
					}
					Writer.WriteEndElement();
				}
				Writer.WriteEndElement();
				Writer.WriteEndDocument();
				Writer.Close();
			}
			catch(Exception exp)
			{
				MessageBox.Show(this, exp.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Needs at least one condition. With a scheme selected, it asks before replacing that
		/// scheme's rows; otherwise it asks for a name through InputForm and adds a new scheme. The
		/// full list is then written to FileName.
		/// </summary>
		private void SaveProjectName(string FileName)
		{
			if(WhereView.Items.Count > 0)
			{
				if(ProjectView.SelectedItems != null && ProjectView.SelectedItems.Count > 0)
				{
					if(MessageBox.Show(this, "是否覆盖当前方案？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question)== DialogResult.No)
					{
						return;
					}
					ArrayList Items = new ArrayList();
					foreach(ListViewItem Item in WhereView.Items)
					{
						// Clones are stored because a ListViewItem can belong to only one
						// ListView, and so later edits in WhereView do not change the saved
						// scheme.
						Items.Add(Item.Clone());
					}
					ProjectView.SelectedItems[0].Tag = Items;
				}
				else
				{
					InputForm frm = new InputForm();
					if(frm.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					ArrayList Items = new ArrayList();
					foreach(ListViewItem Item in WhereView.Items)
					{
						Items.Add(Item.Clone());
					}
					// Image index 0 is the scheme icon, while condition rows use index 1.
					ListViewItem lvItem = new ListViewItem(frm.InputText,0);
					lvItem.Tag = Items;
					ProjectView.Items.Add(lvItem);
				}
				WriteProjectName(FileName);
			}
			else
			{
				MessageBox.Show(this, "请添加筛选条件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Removes the selected scheme after confirmation and rewrites the file at ProjectName
		/// without it.
		/// </summary>
		private void DelProjectName()
		{
			if(ProjectView.SelectedItems != null && ProjectView.SelectedItems.Count > 0)
			{
				if(MessageBox.Show(this, "确定要删除该方案？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					ProjectView.SelectedItems[0].Remove();
					WriteProjectName(ProjectName);
				}
			}
		}
		/// <summary>
		/// Appends the imported schemes to the current list with isClear false, then writes the
		/// merged list to ProjectName; names are not compared, so importing the same file twice
		/// lists its schemes twice.
		/// </summary>
		private void InData()
		{
			if(openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				ReadProjectName(openFileDialog1.FileName, false);
				WriteProjectName(ProjectName);
			}
		}
		/// <summary>
		/// Writes every scheme to the chosen file; ProjectName and its file are left unchanged.
		/// </summary>
		private void OutData()
		{
			if(saveFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				WriteProjectName(saveFileDialog1.FileName);
			}
		}

		/// <summary>
		/// Parses the layout written by WriteProjectName. Nested loops read forward to a Project
		/// start, collect Field elements until the Project end, and read child elements until the
		/// Field end. Any exception is swallowed, and schemes completed before it stay listed.
		/// </summary>
		private void ReadProjectName(string FileName, bool isClear)
		{
			if(isClear)
			{
				ProjectView.Items.Clear();
			}
			// A missing file is not an error: after a clear, the list simply stays empty.
			if(FileName == "" || !File.Exists(FileName))
			{
				return;
			}
			try
			{
				XmlTextReader Reader = new XmlTextReader(FileName);
				// The reader skips DTD processing, and with no resolver it fetches no external
				// resources.
				Reader.DtdProcessing = DtdProcessing.Ignore;
				Reader.XmlResolver = null;
				while(Reader.Read())
				{
					if(Reader.Name == "Project" && Reader.NodeType != XmlNodeType.EndElement)
					{
						// Sized to the column count so SubItems[0] exists before the name is
						// assigned.
						ListViewItem WhereItem = new ListViewItem(new string[ProjectView.Columns.Count]);
						WhereItem.SubItems[0].Text = Reader.GetAttribute("Name");
						WhereItem.ImageIndex = 0;
						ArrayList Items = new ArrayList();
						while(Reader.Read())
						{
							if(Reader.Name == "Project" && Reader.NodeType == XmlNodeType.EndElement)
							{
								break;
							}
							if(Reader.Name == "Field" && Reader.NodeType != XmlNodeType.EndElement)
							{
								// A string array the size of WhereView's columns creates sub-items
								// 0 to 5, so the indexed assignments below cannot go out of range.
								ListViewItem Item = new ListViewItem(new string[WhereView.Columns.Count]);
								Item.ImageIndex = 1;
								while(Reader.Read())
								{
									if(Reader.Name == "Field" && Reader.NodeType == XmlNodeType.EndElement)
									{
										break;
									}
									// Unrecognised element names are skipped; ReadString consumes
									// the element's text and moves the reader on.
									switch(Reader.Name)
									{
										case "Logic":
											Item.SubItems[0].Text = Reader.ReadString();
											break;
										case "LeftBracket":
											Item.SubItems[1].Text = Reader.ReadString();
											break;
										case "HeaderName":
											Item.SubItems[2].Text = Reader.ReadString();
											break;
										case "Operation":
											Item.SubItems[3].Text = Reader.ReadString();
											break;
										case "Value":
											Item.SubItems[4].Text = Reader.ReadString();
											break;
										case "RightBracket":
											Item.SubItems[5].Text = Reader.ReadString();
											break;
										case "Tag":
											Item.Tag = Reader.ReadString();
											break;
									}
								}
								Items.Add(Item);
							}
						}
						WhereItem.Tag = Items;
						ProjectView.Items.Add(WhereItem);
					}
				}
				Reader.Close();
			}
			catch
			{}
		}

		/// <summary>
		/// Replaces the current conditions with copies of the selected scheme's rows, so edits and
		/// deletes in WhereView leave the stored scheme intact.
		/// </summary>
		private void ShowProjectName()
		{
			if(ProjectView.SelectedItems != null && ProjectView.SelectedItems.Count > 0)
			{
				WhereView.Items.Clear();
				ArrayList lv = (ArrayList)ProjectView.SelectedItems[0].Tag;
				ListViewItem lvItem = null;
				for(int i = 0; i < lv.Count; i++)
				{
					lvItem = (ListViewItem)((ListViewItem)lv[i]).Clone();
					// Odd-positioned rows get WhiteSmoke and even ones White, giving alternating
					// bands.
					if(WhereView.Items.Count % 2 == 1)
					{
						lvItem.BackColor = Color.WhiteSmoke;
					}
					else
					{
						lvItem.BackColor = Color.White;
					}
					WhereView.Items.Add(lvItem);
				}
			}
		}

		/// <summary>
		/// ComboBox2 receives fields marked WhereVisible and GroupView receives fields marked
		/// GroupVisible; the two flags are independent.
		/// </summary>
		private void ShowField()
		{
			ComboBox2.Items.Clear();
			GroupView.Items.Clear();
			foreach(Field Obj in Fields)
			{
				if(Obj.WhereVisible)
				{
					ComboBox2.Items.Add(Obj);
				}
				// Widens the drop-down to fit the longest caption, about 12 pixels per character
				// plus two characters of padding; an 8-character caption needs 120. Every field is
				// measured, including ones not listed.
				if((Obj.HeaderName.Length + 2) * 12 > ComboBox2.DropDownWidth)
				{
					ComboBox2.DropDownWidth = (Obj.HeaderName.Length + 2) * 12;
				}

				if(Obj.GroupVisible)
				{
					ListViewItem item = new ListViewItem(new string[]{Obj.HeaderName, "", "", "", ""});
					// The check box starts from IsSelect; the other GroupView columns start blank
					// whatever the Field's group, aggregate or order state.
					item.Checked = Obj.IsSelect;
					item.ImageIndex=1;
					item.Tag = Obj;
					if(GroupView.Items.Count % 2 == 1)
					{
						item.BackColor= Color.WhiteSmoke;
					}
					GroupView.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Builds an OR chain over a node and all its descendants, each node's Tag being the value.
		/// For a numeric field F with op " = " and node a with children b and c, the result is (F =
		/// a or (F = b) or (F = c)).
		/// </summary>
		private string GetTreeSQL(Field f, string op, TreeNode node)
		{
			string strSQL = "";
			switch(f.FieldType)
			{
				case DataType.String:
					// Reads the operator caption from ComboBox3 rather than a parameter, so it
					// must be called while the editor still holds the operator being added.
					if(ComboBox3.Text == "包含" || ComboBox3.Text == "不包含")
					{
						strSQL = f.FieldName + op + FieldValueExpression(node.Tag, f.FieldType, true);
					}
					else
					{
						strSQL = f.FieldName + op + FieldValueExpression(node.Tag, f.FieldType, false);
					}
					break;
				case DataType.Number:
					strSQL = f.FieldName + op + node.Tag;
					break;
			}

			// For Date or DateTime fields neither case above matches, so only the children's terms
			// end up inside the parentheses.
			if(node.GetNodeCount(false) > 0)
			{
				foreach(TreeNode chN in node.Nodes)
				{
					strSQL += " or " + GetTreeSQL(f, op, chN);
				}
			}
			return "(" + strSQL + ")";
		}

		/// <summary>
		/// Checks the inputs in order and stops at the first missing one. It then builds the
		/// display sub-items and the SQL fragment, replacing the selected row if there is one and
		/// appending otherwise.
		/// </summary>
		private void Add()
		{
			// A logic operator is required only when rows already exist, since the first row has
			// no connector.
			if(WhereView.Items.Count > 0 && ComboBox1.SelectedIndex == -1)
			{
				MessageBox.Show(this, "请选择逻辑关系！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				ComboBox1.Focus();
				return;
			}
			if(ComboBox2.SelectedIndex == -1)
			{
				MessageBox.Show(this, "请选择字段含义！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				ComboBox2.Focus();
				return;
			}
			if(ComboBox3.SelectedIndex == -1)
			{
				MessageBox.Show(this, "请选择运算关系！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				ComboBox3.Focus();
				return;
			}
			// Only the fixed-list style needs a pick; free text may be empty.
			if(ComboBoxValue.Visible && ComboBoxValue.DropDownStyle == ComboBoxStyle.DropDownList && ComboBoxValue.SelectedIndex < 0)
			{
				MessageBox.Show(this, "请选择值！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				ComboBoxValue.Focus();
				return;
			}
			if(TreePanel.Visible && TreeText.Tag == null)
			{
				MessageBox.Show(this, "请选择值！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				TreeText.Focus();
				return;
			}
			if(!IsBracketText(left_bracket.Text, '('))
			{
				MessageBox.Show(this, "左括号只能输入“(”！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				left_bracket.Focus();
				return;
			}
			if(!IsBracketText(right_bracket.Text, ')'))
			{
				MessageBox.Show(this, "右括号只能输入“)”！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				right_bracket.Focus();
				return;
			}
			Field Obj = (Field)ComboBox2.SelectedItem;
			//添加值到字段联想列表
			if(ComboBoxValue.Visible && ComboBoxValue.DropDownStyle == ComboBoxStyle.DropDown && ComboBoxValue.Text != "")
			{
				// Stays true only when no existing item equals the typed text.
				bool HasItem = true;
				for(int i = 0; i < ComboBoxValue.Items.Count; i++)
				{
					if(ComboBoxValue.Text == (string)ComboBoxValue.Items[i])
					{
						HasItem = false;
					}
				}
				if(HasItem)
				{
					Obj.Values.Add(new FieldValue(ComboBoxValue.Text, ComboBoxValue.Text));
					ComboBoxValue.Items.Add(ComboBoxValue.Text);
				}
			}

			string strWhere = "";
			string[] subArr = new string[WhereView.Columns.Count];

			// The first row gets an empty logic caption, which GetWhereSQL's default branch joins
			// with no and/or.
			if (WhereView.Items.Count > 0)
			{
				subArr[0] = ComboBox1.Text;
			}
			else
			{
				subArr[0] = "";
			}
			subArr[1] = left_bracket.Text;
			subArr[2] = ComboBox2.Text;
			// subArr[3] holds the SQL operator while strWhere is built and is replaced by the
			// caption after the switch. LIKE and NOT LIKE also accept raw operator text.
			switch(ComboBox3.Text)
			{
				case "等于":
					subArr[3] = " = ";
					break;
				case "大于":
					subArr[3] = " > ";
					break;
				case "大于等于":
					subArr[3] = " >= ";
					break;
				case "小于等于":
					subArr[3] = " <= ";
					break;
				case "小于":
					subArr[3] = " < ";
					break;
				case "不等于":
					subArr[3] = " <> ";
					break;
				case "包含":
				case "LIKE":
					subArr[3] = " LIKE ";
					break;
				case "不包含":
				case "NOT LIKE":
					subArr[3] = " NOT LIKE ";
					break;
			}
			switch(Obj.FieldType)
			{
				case DataType.String:
					switch(Obj.ValueStyle)
					{
						case SearchStyle.Tree:
							subArr[4] = TreeText.Text;
							strWhere = GetTreeSQL(Obj, subArr[3], (TreeNode)TreeText.Tag);
							break;
						case SearchStyle.DropDownList:
							subArr[4] = ComboBoxValue.Text;
							if(ComboBox3.Text == "包含" || ComboBox3.Text == "不包含")
							{
								// The Value behind the selected entry goes into SQL, not the shown
								// caption; ComboBoxValue items were added in Values order, so the
								// indexes line up.
								strWhere = Obj.FieldName + subArr[3] + FieldValueExpression(Obj.Values[ComboBoxValue.SelectedIndex].Value, Obj.FieldType, true);
							}
							else
							{
								strWhere = Obj.FieldName + subArr[3] + FieldValueExpression(Obj.Values[ComboBoxValue.SelectedIndex].Value, Obj.FieldType, false);
							}
							break;
						default:
							subArr[4] = ComboBoxValue.Text;
							if(ComboBox3.Text == "包含" || ComboBox3.Text == "不包含")
							{
								strWhere = Obj.FieldName + subArr[3] + FieldValueExpression(ComboBoxValue.Text, Obj.FieldType, true);
							}
							else
							{
								strWhere = Obj.FieldName + subArr[3] + FieldValueExpression(ComboBoxValue.Text, Obj.FieldType, false);
							}
							break;
					}
					break;
				case DataType.Number:
					switch(Obj.ValueStyle)
					{
						case SearchStyle.Tree:
							subArr[4] = TreeText.Text;
							strWhere = GetTreeSQL(Obj, subArr[3], (TreeNode)TreeText.Tag);
							break;
						case SearchStyle.DropDownList:
							subArr[4] = ComboBoxValue.Text;
							// Numeric fixed-list values go into the fragment as stored, with no
							// quoting.
							strWhere = Obj.FieldName + subArr[3] + Obj.Values[ComboBoxValue.SelectedIndex].Value;
							break;
						default:
							double NumberValue;
							// The text is only checked for being a number; the typed text itself,
							// not the parsed double, goes into the SQL.
							if(!double.TryParse(ComboBoxValue.Text, out NumberValue))
							{
								MessageBox.Show(this, "请输入数字！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
								ComboBoxValue.Focus();
								return;
							}
							subArr[4] = ComboBoxValue.Text;
							strWhere = Obj.FieldName + subArr[3] + ComboBoxValue.Text;
							break;
					}
					break;
				case DataType.Date:
					subArr[4] = DateTimeValue.Value.ToString("yyyy-MM-dd");
					// The true argument has no effect for dates, since FieldValueExpression uses
					// isInclude only for strings.
					strWhere = Obj.FieldName + subArr[3] + FieldValueExpression(DateTimeValue.Value, Obj.FieldType, true);
					break;
				case DataType.DateTime:
					subArr[4] = DateTimeValue.Value.ToString("yyyy-MM-dd HH:mm:ss");
					strWhere = Obj.FieldName + subArr[3] + FieldValueExpression(DateTimeValue.Value, Obj.FieldType, true);
					break;
			}
			subArr[3] = ComboBox3.Text;
			subArr[5] = right_bracket.Text;
			// Brackets wrap the fragment, so a left bracket "(" with F = 1 gives "(F = 1", closed
			// by a later row's right bracket.
			strWhere=left_bracket.Text + strWhere + right_bracket.Text ;
			ListViewItem lvItem= new ListViewItem(subArr);
			lvItem.ImageIndex=1;
			lvItem.Tag = strWhere;

			// Replacing: the new row is inserted at the selected row's index, and the old row,
			// still the selected one, is then removed.
			if(WhereView.SelectedItems != null && WhereView.SelectedItems.Count > 0)
			{
				lvItem.BackColor = WhereView.SelectedItems[0].BackColor;
				// A replaced first row keeps an empty logic caption so the WHERE text does not
				// start with and/or.
				if(WhereView.SelectedItems[0].SubItems[0].Text == "")
				{
					lvItem.SubItems[0].Text = "";
				}
				WhereView.Items.Insert(WhereView.SelectedItems[0].Index, lvItem);
				WhereView.SelectedItems[0].Remove();
			}
			else
			{
				if(WhereView.Items.Count % 2 == 1)
				{
					lvItem.BackColor = Color.WhiteSmoke;
				}
				WhereView.Items.Add(lvItem);
			}
			lvItem.EnsureVisible();
		}

		/// <summary>
		/// True when the text holds only the given bracket and whitespace; empty text passes. For
		/// example, "( (" passes for '(' but "(a" fails.
		/// </summary>
		private static bool IsBracketText(string text, char bracket)
		{
			foreach(char c in text)
			{
				if(c != bracket && !char.IsWhiteSpace(c))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// After deleting, the new first row's logic is cleared so the WHERE text does not start
		/// with and/or; band colours are not recalculated.
		/// </summary>
		private void Del()
		{
			if(WhereView.SelectedItems != null && WhereView.SelectedItems.Count > 0)
			{
				WhereView.SelectedItems[0].Remove();
				if(WhereView.Items.Count > 0)
				{
					WhereView.Items[0].SubItems[0].Text = "";
				}
			}
		}
		/// <summary>
		/// Clears the scheme selection and all conditions, returns the value editor to an empty
		/// free-text combo, and rebuilds both field lists. Field flags set through GroupView are
		/// not reset; only IsSelect shows again through the rebuilt check boxes.
		/// </summary>
		private void Reset()
		{
			ProjectView.SelectedItems.Clear();
			WhereView.Items.Clear();
			DateTimeValue.Visible = false;
			ComboBoxValue.Visible = true;
			ComboBoxValue.DropDownStyle = ComboBoxStyle.DropDown;
			ComboBoxValue.Items.Clear();
			ComboBoxValue.Text = "";
			ShowField();
			ComboBox2.Focus();
		}

		/// <summary>
		/// Throws on invalid settings, and Button1_Click shows the message. Brackets balance when
		/// the total left-bracket length equals the total right-bracket length: rows "((","" and
		/// "","))" give 2 + (-2) = 0.
		/// </summary>
		private void Check()
		{
			bool GroupOk = false;
			bool WhereOk = false;
			int SubTractionNum = 0;
			foreach(ListViewItem Item in WhereView.Items)
			{
				SubTractionNum += (Item.SubItems[1].Text.Length - Item.SubItems[5].Text.Length);
			}
			if(SubTractionNum != 0)
			{
				throw new Exception("条件中括号不对称！");
			}
			foreach(ListViewItem Item in GroupView.Items)
			{
				Field Obj = (Field)Item.Tag;
				// Notes whether any field is aggregated and also selected or sorted.
				if((Obj.IsSelect && Obj.FunctionName != "") || (Obj.FunctionName != "" && Obj.OrderName != ""))
				{
					WhereOk = true;
				}
				// Notes whether any ungrouped field without an aggregate is selected, or sorted
				// while unselected.
				if((!Obj.IsGroup && Obj.IsSelect && Obj.FunctionName == "") || (!Obj.IsGroup && !Obj.IsSelect && Obj.FunctionName == "" && Obj.OrderName != ""))
				{
					GroupOk = true;
				}
			}
			// Both at once fails. For example, selecting SUM over one field and another plain
			// ungrouped field would mix aggregate and non-aggregate columns.
			if(GroupOk)
			{
				if(WhereOk)
				{
					throw new Exception("条件设置错误！");
				}
			}
		}

		#endregion
		#region 内存操作
		///<summary>
		/// 获取xml格式的方案
		///</summary>
		public string GetXmlString()
		{
			// Serialises the current conditions as a single Project in the same element layout as
			// the scheme file, for callers that keep the filter in memory.
			MemoryStream MStream = new MemoryStream();
			XmlTextWriter Writer = new XmlTextWriter(MStream, System.Text.Encoding.UTF8);
			Writer.Formatting = Formatting.Indented;
			Writer.WriteStartDocument();
			Writer.WriteStartElement("Filter");
			Writer.WriteAttributeString("Version", "1.0");
			Writer.WriteStartElement("Project");
			Writer.WriteAttributeString("Name", "默认筛选");
			foreach(ListViewItem Item in WhereView.Items)
			{
				Writer.WriteStartElement("Field");
				Writer.WriteStartElement("Logic");
				Writer.WriteString(Item.SubItems[0].Text);
				Writer.WriteEndElement();
				Writer.WriteStartElement("LeftBracket");
				Writer.WriteString(Item.SubItems[1].Text);
				Writer.WriteEndElement();
				Writer.WriteStartElement("HeaderName");
				Writer.WriteString(Item.SubItems[2].Text);
				Writer.WriteEndElement();
				Writer.WriteStartElement("Operation");
				Writer.WriteString(Item.SubItems[3].Text);
				Writer.WriteEndElement();
				Writer.WriteStartElement("Value");
				Writer.WriteString(Item.SubItems[4].Text);
				Writer.WriteEndElement();
				Writer.WriteStartElement("Tag");
				Writer.WriteString((string)Item.Tag);
				Writer.WriteEndElement();
				Writer.WriteStartElement("RightBracket");
				Writer.WriteString(Item.SubItems[5].Text);
				Writer.WriteEndElement();
				Writer.WriteEndElement();
			}
			Writer.WriteEndElement();
			Writer.WriteEndElement();
			Writer.WriteEndDocument();
			// Flushing before Close makes sure all buffered text reaches the stream; ToArray still
			// works on a closed MemoryStream.
			Writer.Flush();
			Writer.Close();
			MStream.Close();
			return System.Text.Encoding.UTF8.GetString(MStream.ToArray()).Trim();
		}
		///<summary>
		///显示xml格式的方案
		///</summary>
		public void ShowXmlString(string xmlString)
		{
			// An empty string leaves the current rows as they are; otherwise the rows are replaced
			// with those in every Project found. Parse errors are not caught here and reach the
			// caller.
			if(xmlString != "")
			{
				StringReader Sr = new StringReader(xmlString);
				XmlTextReader Reader = new XmlTextReader(Sr);
				Reader.DtdProcessing = DtdProcessing.Ignore;
				Reader.XmlResolver = null;
				WhereView.Items.Clear();
				while(Reader.Read())
				{
					if(Reader.Name == "Project" && Reader.NodeType != XmlNodeType.EndElement)
					{
						while(Reader.Read())
						{
							if(Reader.Name == "Project" && Reader.NodeType == XmlNodeType.EndElement)
							{
								break;
							}
							if(Reader.Name == "Field" && Reader.NodeType != XmlNodeType.EndElement)
							{
								ListViewItem Item = new ListViewItem(new string[WhereView.Columns.Count]);
								Item.ImageIndex = 1;
								while(Reader.Read())
								{
									if(Reader.Name == "Field" && Reader.NodeType == XmlNodeType.EndElement)
									{
										break;
									}
									switch(Reader.Name)
									{
										case "Logic":
											Item.SubItems[0].Text = Reader.ReadString();
											break;
										case "LeftBracket":
											Item.SubItems[1].Text = Reader.ReadString();
											break;
										case "HeaderName":
											Item.SubItems[2].Text = Reader.ReadString();
											break;
										case "Operation":
											Item.SubItems[3].Text = Reader.ReadString();
											break;
										case "Value":
											Item.SubItems[4].Text = Reader.ReadString();
											break;
										case "RightBracket":
											Item.SubItems[5].Text = Reader.ReadString();
											break;
										case "Tag":
											Item.Tag = Reader.ReadString();
											break;
									}
								}
								WhereView.Items.Add(Item);
							}
						}
					}
				}
			}
		}
		///<summary>
		///设置的筛选SQL
		///</summary>
		public string GetSelectSQL()
		{
			// Builds the select list in Fields order from IsSelect fields. An aggregated field
			// without an alias is renamed to its own field name, for example SUM(Amount) AS
			// Amount. Returns an empty string when nothing is selected.
			string strSQL="";
			foreach(Field Obj in Fields)
			{
				if(Obj.IsSelect)
				{
					if(strSQL.Length > 0)
					{
						strSQL+=",";
					}
					if(Obj.FunctionName != "")
					{
						strSQL +=Obj.FunctionName + "(" + Obj.FieldName + ")";
						if(Obj.AliasName != "")
						{
							strSQL = strSQL + " AS " + Obj.AliasName;
						}
						else
						{
							strSQL = strSQL + " AS " + Obj.FieldName;
						}

					}
					else
					{
						if(Obj.AliasName != "")
						{
							strSQL = strSQL + Obj.FieldName + " AS " + Obj.AliasName;
						}
						else
						{
							strSQL +=Obj.FieldName;
						}
					}
				}
			}
			return(strSQL);
		}

		///<summary>
		///设置的筛选的查询条件SQL
		///</summary>
		public string GetWhereSQL()
		{
			// Joins row fragments in list order with and/or taken from each row's logic caption.
			// Rows ["", "(A = 1"] and ["或者", "B = 2)"] give "(A = 1 or B = 2)"; no WHERE keyword
			// is added.
			string strSQL="";
			foreach(ListViewItem Obj in WhereView.Items)
			{
				switch(Obj.SubItems[0].Text)
				{
					case "并且":
						strSQL+= " and " + Obj.Tag;
						break;
					case "或者":
						strSQL+= " or " + Obj.Tag;
						break;
					default:
						strSQL+= Obj.Tag;
						break;
				}
			}
			return(strSQL);
		}

		///<summary>
		///设置的筛选的查询分组SQL
		///</summary>
		public string GetGroupSQL()
		{
			// Comma-separated names of IsGroup fields in Fields order, or an empty string when
			// none are grouped.
			string strSQL="";
			foreach(Field Obj in Fields)
			{
				if(Obj.IsGroup)
				{
					if(strSQL.Length > 0)
					{
						strSQL+=",";
					}
					strSQL +=Obj.FieldName;
				}
			}
			return(strSQL);
		}
		///<summary>
		///设置的筛选的查询排序SQL
		///</summary>
		public string GetOrderSQL()
		{
			// Counts the sorted fields as N, then emits the fields whose OrderNumber is 1, 2, up
			// to N in that order. With B at 1 ASC and A at 2 DESC the result is "B ASC,A DESC"; a
			// number above N is never reached.
			string strSQL="";
			int OrderFieldNum = 0;
			foreach(Field Obj in Fields)
			{
				if( Obj.OrderName != "")
				{
					OrderFieldNum++;
				}
			}
			for(int i = 1; i <= OrderFieldNum; i++)
			{
				foreach(Field Obj in Fields)
				{
					if(Obj.OrderNumber == i)
					{
						if(strSQL.Length > 0)
						{
							strSQL+=",";
						}
						// An aggregated field is sorted by its aggregate expression, for example
						// SUM(Amount) DESC.
						if(Obj.FunctionName != "")
						{
							strSQL +=Obj.FunctionName + "(" + Obj.FieldName + ") " + Obj.OrderName;
						}
						else
						{
							strSQL+=Obj.FieldName + " " + Obj.OrderName;
						}
					}
				}
			}
			return(strSQL);
		}
		#endregion
		#region 私有属性
		/// <summary>
		/// Empty means no scheme file: reading does nothing and writing reports an error.
		/// </summary>
		private string _ProjectName="";
		private FieldCollection _Fields = new FieldCollection();
		private ParameterCollection _Parameters = new ParameterCollection();
        #endregion

        #region 作者编辑的内容
        //搜索的数据库类型
        public enum DatabaseType{SQLServer,Oracle,Access,VisualFoxPro};
		/// <summary>
		/// Set only by the constructor and read by FieldValueExpression.
		/// </summary>
		private DatabaseType databaseType;
		/// <summary>
		/// Copies of the rows from the last successful OK. Button2 restores them, so cancelling
		/// undoes edits made since then; before the first OK it is empty, so cancelling clears
		/// every condition.
		/// </summary>
		private ArrayList OldWhere = new ArrayList();
		/// <summary>
		/// Sizes the form to the visible sections. Both sections give 600 pixels high, with the
		/// parameter group placed below; one section gives 442; neither gives 285. A lone parameter
		/// section takes HZGroup's position.
		/// </summary>
		private void InitControl()
		{
			if(this.ShowParameterControl)
			{
				if(this.ShowHZControl)
				{
					this.ParameterGroup.Location=new Point(176,408);
					this.Size=new System.Drawing.Size(816,600);
				}
				else
				{
					this.ParameterGroup.Location=this.HZGroup.Location;
					this.Size=new System.Drawing.Size(816,442);
				}
			}
			else if(this.ShowHZControl)
			{
				this.Size=new System.Drawing.Size(816,442);
			}
			else
			{
				this.Size=new System.Drawing.Size(816,285);
			}
			this.HZGroup.Visible=this.ShowHZControl;
			this.ParameterGroup.Visible=this.ShowParameterControl;
		}

		/// <summary>
		/// Rebuilds the operator list for the field's type and switches the value editor.
		/// ComboBoxValue items are filled in Values order, which Add relies on when indexing Values
		/// by SelectedIndex.
		/// </summary>
		private void ComboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Field Obj = (Field)ComboBox2.Items[ComboBox2.SelectedIndex];
			//设置运算符号
			switch(Obj.FieldType)
			{
				case DataType.String:
					ComboBox3.Items.Clear();
					ComboBox3.Items.Add("等于");
					ComboBox3.Items.Add("大于");
					ComboBox3.Items.Add("大于等于");
					ComboBox3.Items.Add("小于等于");
					ComboBox3.Items.Add("小于");
					ComboBox3.Items.Add("不等于");
					ComboBox3.Items.Add("包含");
					ComboBox3.Items.Add("不包含");
					// Text fields default to the contains operator, and every other type defaults
					// to equals.
					ComboBox3.Text = "包含";
					break;
				case DataType.Number:
					ComboBox3.Items.Clear();
					ComboBox3.Items.Add("等于");
					ComboBox3.Items.Add("大于");
					ComboBox3.Items.Add("大于等于");
					ComboBox3.Items.Add("小于等于");
					ComboBox3.Items.Add("小于");
					ComboBox3.Items.Add("不等于");
					ComboBox3.Text = "等于";
					break;
				case DataType.Date:
					ComboBox3.Items.Clear();
					ComboBox3.Items.Add("等于");
					ComboBox3.Items.Add("大于");
					ComboBox3.Items.Add("大于等于");
					ComboBox3.Items.Add("小于等于");
					ComboBox3.Items.Add("小于");
					ComboBox3.Items.Add("不等于");
					ComboBox3.Text = "等于";
					break;
				case DataType.DateTime:
					ComboBox3.Items.Clear();
					ComboBox3.Items.Add("等于");
					ComboBox3.Items.Add("大于");
					ComboBox3.Items.Add("大于等于");
					ComboBox3.Items.Add("小于等于");
					ComboBox3.Items.Add("小于");
					ComboBox3.Items.Add("不等于");
					ComboBox3.Text = "等于";
					break;
			}
			switch(Obj.FieldType)
			{
				case DataType.String:
				case DataType.Number:
					ComboBoxValue.Items.Clear();
					if(Obj.Values.Count > 0)
					{
						foreach(FieldValue v in Obj.Values)
						{
							// Shows each value's caption; Add uses the matching Value when the
							// style is DropDownList.
							ComboBoxValue.Items.Add(v.HeaderName);
						}
						if(Obj.ValueStyle == SearchStyle.DropDownList)
						{
							ComboBoxValue.SelectedIndex = 0;
						}
					}
					ComboBoxValue.ItemHeight = Obj.ItemHeight;
					ComboBoxValue.MaxDropDownItems = Obj.MaxDropDownItems;
					// Keeps the drop-down at least as wide as the box itself.
					if(Obj.DropDownWidth > ComboBoxValue.Width)
					{
						ComboBoxValue.DropDownWidth = Obj.DropDownWidth;
					}
					else
					{
						ComboBoxValue.DropDownWidth = ComboBoxValue.Width;
					}
					switch(Obj.ValueStyle)
					{
						case SearchStyle.DropDown:
							ComboBoxValue.DropDownStyle=ComboBoxStyle.DropDown;
							DateTimeValue.Visible = false;
							TreePanel.Visible = false;
							ComboBoxValue.Visible = true;
							break;
						case SearchStyle.DropDownList:
							ComboBoxValue.DropDownStyle=ComboBoxStyle.DropDownList;
							DateTimeValue.Visible = false;
							TreePanel.Visible = false;
							ComboBoxValue.Visible = true;
							break;
						case SearchStyle.Tree:
							DateTimeValue.Visible = false;
							ComboBoxValue.Visible = false;
							TreePanel.Visible = true;
							// Clears any earlier tree choice so Add asks for a new one for this
							// field.
							TreeText.Tag = null;
							TreeText.Text = "";
							break;
					}
					break;
				case DataType.Date:
					DateTimeValue.CustomFormat = "yyyy-MM-dd";
					DateTimeValue.Visible = true;
					TreePanel.Visible = false;
					ComboBoxValue.Visible = false;
					break;
				case DataType.DateTime:
					DateTimeValue.CustomFormat = "yyyy-MM-dd HH:mm:ss";
					DateTimeValue.Visible = true;
					TreePanel.Visible = false;
					ComboBoxValue.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Sets defaults before building lists: today's date, the first logic and operator entries,
		/// then fields, parameters and saved schemes, with the scheme list cleared first.
		/// </summary>
		private void LHighSearch_Load(object sender, System.EventArgs e)
		{
			DateTimeValue.Value = System.DateTime.Now;
			ComboBox1.SelectedIndex = 0;
			ComboBox3.SelectedIndex = 0;
			ShowField();
			InitParameter();
			ReadProjectName(ProjectName, true);
		}

		/// <summary>
		/// The bracket boxes are cleared after every attempt, including one that Add rejected.
		/// </summary>
		private void AddButton_Click(object sender, System.EventArgs e)
		{			
			Add();
			left_bracket.Text="";
			right_bracket.Text="";
		}

		private void DelButton_Click(object sender, System.EventArgs e)
		{
			Del();
		}

		private void ResetButton_Click(object sender, System.EventArgs e)
		{
			Reset();
		}

		/// <summary>
		/// The Delete key removes the selected condition, as the Delete button does.
		/// </summary>
		private void WhereView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				Del();
			}
		}

		/// <summary>
		/// Lays the editors over the selected row, then loads them from its cells. Each assignment
		/// can raise that editor's change handler, which writes the value back into the row and its
		/// Field. Deselecting only hides the editors.
		/// </summary>
		private void GroupView_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if(GroupView.SelectedItems != null && GroupView.SelectedItems.Count > 0)
			{
				ShowControl(GroupView);
				if(GroupView.SelectedItems[0].SubItems[1].Text != "")
				{
					FzCheck.Checked = true;
				}
				else
				{
					FzCheck.Checked = false;
				}
				// The aggregate list is rebuilt for this field's type before its caption is
				// matched, so the saved text can be found.
				InitHzField(((Field)GroupView.SelectedItems[0].Tag).FieldType);
				if(GroupView.SelectedItems[0].SubItems[2].Text == "")
				{
					HzCombo.SelectedIndex = -1;
				}
				else
				{
					HzCombo.Text = GroupView.SelectedItems[0].SubItems[2].Text;
				}

				if(GroupView.SelectedItems[0].SubItems[3].Text == "")
				{
					// Index 0 is the blank entry meaning no sort.
					OrderByCombo.SelectedIndex = 0;
				}
				else
				{
					OrderByCombo.Text = GroupView.SelectedItems[0].SubItems[3].Text;
				}

				if(GroupView.SelectedItems[0].SubItems[4].Text == "")
				{
					NumberCombo.SelectedIndex = -1;
				}
				else
				{
					NumberCombo.Text = GroupView.SelectedItems[0].SubItems[4].Text;
				}
			}
			else
			{
				HideControl(GroupView);
			}
		}

		/// <summary>
		/// Mirrors the check box into the row's mark and the Field's IsGroup, which GetGroupSQL and
		/// Check read.
		/// </summary>
		private void FzCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if(GroupView.SelectedItems != null && GroupView.SelectedItems.Count > 0)
			{
				if(FzCheck.Checked)
				{
					GroupView.SelectedItems[0].SubItems[1].Text = "√";
					((Field)GroupView.SelectedItems[0].Tag).IsGroup = true;
				}
				else
				{
					GroupView.SelectedItems[0].SubItems[1].Text = "";
					((Field)GroupView.SelectedItems[0].Tag).IsGroup = false;
				}
			}
		}

		/// <summary>
		/// The cell shows the caption while the Field receives the SQL function name carried in the
		/// chosen entry's FieldName; index 0 (blank) clears it.
		/// </summary>
		private void HzCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(GroupView.SelectedItems != null && GroupView.SelectedItems.Count > 0)
			{
				GroupView.SelectedItems[0].SubItems[2].Text = HzCombo.Text;
				if(HzCombo.SelectedIndex > 0)
				{
					((Field)GroupView.SelectedItems[0].Tag).FunctionName = ((Field)HzCombo.SelectedItem).FieldName;
				}
				else
				{
					((Field)GroupView.SelectedItems[0].Tag).FunctionName = "";
				}
			}
		}

		/// <summary>
		/// NumberCombo lists positions 1 to k for the k sorted fields. Picking a direction for an
		/// unsorted field appends k+1 and selects it, and NumberCombo_SelectedIndexChanged then
		/// stores that position. With two fields sorted, a third gets 3.
		/// </summary>
		private void OrderByCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(GroupView.SelectedItems != null && GroupView.SelectedItems.Count > 0)
			{
				GroupView.SelectedItems[0].SubItems[3].Text = OrderByCombo.Text;
				switch(OrderByCombo.SelectedIndex)
				{
					case 1://升序
						((Field)GroupView.SelectedItems[0].Tag).OrderName = "ASC";
						if(((Field)GroupView.SelectedItems[0].Tag).OrderNumber == 0)
						{
							NumberCombo.Items.Add((NumberCombo.Items.Count+1));
							NumberCombo.SelectedIndex = NumberCombo.Items.Count - 1;
						}
						break;
					case 2://降序
						((Field)GroupView.SelectedItems[0].Tag).OrderName = "DESC";
						if(((Field)GroupView.SelectedItems[0].Tag).OrderNumber == 0)
						{
							NumberCombo.Items.Add((NumberCombo.Items.Count+1));
							NumberCombo.SelectedIndex = NumberCombo.Items.Count - 1;
						}
						break;
					// Removing a sort drops the last position and clears the selection, which runs
					// NumberCombo_SelectedIndexChanged to close the gap. For A=1, B=2, C=3,
					// clearing A leaves B=1 and C=2.
					default://去除排序
						if(((Field)GroupView.SelectedItems[0].Tag).OrderName != "")
						{
							// When this field holds the last position, its sort is cleared here
							// directly, leaving no gap to close.
							if(NumberCombo.SelectedIndex == NumberCombo.Items.Count - 1)
							{
								GroupView.SelectedItems[0].SubItems[4].Text = "";
								((Field)GroupView.SelectedItems[0].Tag).OrderName = "";
								((Field)GroupView.SelectedItems[0].Tag).OrderNumber = 0;
							}
							NumberCombo.Items.RemoveAt(NumberCombo.Items.Count -1);
							NumberCombo.SelectedIndex = -1;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Keeps positions unique and contiguous when the selected field moves. Moving A from 1 to
		/// 3 in A=1, B=2, C=3 first shifts 1 to 3 down, then sets A, giving B=1, C=2, A=3; moving C
		/// from 3 to 1 shifts 1 to 3 up instead.
		/// </summary>
		private void NumberCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(GroupView.SelectedItems != null && GroupView.SelectedItems.Count > 0)
			{
				int OldPosition = ((Field)GroupView.SelectedItems[0].Tag).OrderNumber;
				// The position equals the item index plus one, relying on NumberCombo items being
				// 1 to k in order; no selection gives 0.
				int NewIndex = NumberCombo.SelectedIndex + 1;
				GroupView.SelectedItems[0].SubItems[4].Text = NumberCombo.Text;
				// A field with no position yet (0) needs no shifting.
				if(OldPosition != 0 && OldPosition != NewIndex)
				{
					// Dropping the sort shifts every position at or above the old one down by one,
					// including the field's own, which is then cleared below.
					if(NewIndex == 0)
					{
						foreach(ListViewItem Item in this.GroupView.Items)
						{
							if(((Field)Item.Tag).OrderNumber != 0 && ((Field)Item.Tag).OrderNumber >= OldPosition)
							{
								((Field)Item.Tag).OrderNumber--;
								Item.SubItems[4].Text = ((Field)Item.Tag).OrderNumber.ToString();
							}
						}
					}
					else if(OldPosition < NewIndex)
					{
						foreach(ListViewItem Item in this.GroupView.Items)
						{
							if(((Field)Item.Tag).OrderNumber != 0 && ((Field)Item.Tag).OrderNumber >= OldPosition && ((Field)Item.Tag).OrderNumber <= NewIndex)
							{
								((Field)Item.Tag).OrderNumber--;
								Item.SubItems[4].Text = ((Field)Item.Tag).OrderNumber.ToString();
							}
						}
					}
					else
					{
						foreach(ListViewItem Item in this.GroupView.Items)
						{
							if(((Field)Item.Tag).OrderNumber != 0 && ((Field)Item.Tag).OrderNumber >= NewIndex && ((Field)Item.Tag).OrderNumber <= OldPosition)
							{
								((Field)Item.Tag).OrderNumber++;
								Item.SubItems[4].Text = ((Field)Item.Tag).OrderNumber.ToString();
							}
						}
					}

				}

				// No selection clears the field's sort entirely; otherwise the new position is
				// stored and shown.
				if(NumberCombo.SelectedIndex == -1)
				{
					((Field)GroupView.SelectedItems[0].Tag).OrderName = "";
					((Field)GroupView.SelectedItems[0].Tag).OrderNumber = 0;
					GroupView.SelectedItems[0].SubItems[4].Text = "";
				}
				else
				{
					((Field)GroupView.SelectedItems[0].Tag).OrderNumber = NewIndex;
					GroupView.SelectedItems[0].SubItems[4].Text = NewIndex.ToString();
				}
			}
		}

		/// <summary>
		/// Runs before the check state changes; if updating the Field throws, the message is shown
		/// and the change is cancelled by restoring CurrentValue.
		/// </summary>
		private void GroupView_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			try
			{
				if(e.NewValue == CheckState.Checked)
				{
					((Field)GroupView.Items[e.Index].Tag).IsSelect = true;
				}
				else
				{
					((Field)GroupView.Items[e.Index].Tag).IsSelect = false;
				}		
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.NewValue = e.CurrentValue;
			}
		}

		/// <summary>
		/// Validates first, so an invalid setup keeps the dialog open with a message. On success,
		/// copies of the rows go to OldWhere and setting DialogResult closes the modal form.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				Check();
				OldWhere.Clear();
				foreach(ListViewItem item in this.WhereView.Items)
				{
					OldWhere.Add(item.Clone());
				}
				DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Column 0 checks every row, which also raises ItemCheck, and column 1 marks every row
		/// grouped; neither click clears the rows again.
		/// </summary>
		private void GroupView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			int Index = e.Column;
			switch(Index)
			{
				case 0:
					foreach(ListViewItem lvItem in GroupView.Items)
					{
						lvItem.Checked = true;
						((Field)lvItem.Tag).IsSelect = true;
					} 
					break;
				case 1:
					foreach(ListViewItem lvItem in GroupView.Items)
					{
						lvItem.SubItems[1].Text = "√";
						((Field)lvItem.Tag).IsGroup = true;
					}                            
					break;
			}
		}

		/// <summary>
		/// Opens a new tree picker for the current field. OK with a node stores it in TreeText.Tag
		/// for Add and GetTreeSQL; OK with no node clears it; cancelling keeps the earlier choice.
		/// </summary>
		private void F_AreaButton_Click(object sender, System.EventArgs e)
		{
			Field Obj = (Field)ComboBox2.SelectedItem;
			TreeObj = new TreeSelectForm();
			TreeObj.Field = Obj;
			if(TreeObj.ShowDialog(this) == DialogResult.OK)
			{
				if(TreeObj.SelectNode != null)
				{
					//加入tag
					TreeText.Tag = TreeObj.SelectNode;
					TreeText.Text = TreeObj.SelectNode.Text;
				}
				else
				{
					//加入tag
					TreeText.Tag = null;
					TreeText.Text = "";
				}
			}       
		}

		/// <summary>
		/// A double-click deletes the selected condition.
		/// </summary>
		private void WhereView_DoubleClick(object sender, System.EventArgs e)
		{
			Del();
		}

		/// <summary>
		/// Restores the snapshot from the last OK with fresh band colours, then cancels. Esc also
		/// comes here because Button2 is the form's CancelButton.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			WhereView.Items.Clear();
			ListViewItem lvItem = null;
			for(int i = 0; i < OldWhere.Count; i++)
			{
				lvItem = (ListViewItem)((ListViewItem)OldWhere[i]).Clone();
				if(WhereView.Items.Count % 2 == 1)
				{
					lvItem.BackColor = Color.WhiteSmoke;
				}
				else
				{
					lvItem.BackColor = Color.White;
				}
				WhereView.Items.Add(lvItem);
			}
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Copies the selected row back into the editors. ComboBox2 must be set before ComboBox3,
		/// because choosing a field rebuilds the operator list and resets it to a default. The
		/// value is not copied back, and an empty logic caption leaves ComboBox1 as it was.
		/// </summary>
		private void WhereView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(WhereView.SelectedItems != null && WhereView.SelectedItems.Count > 0)
			{
				if(WhereView.SelectedItems[0].SubItems[0].Text != "")
				{
					ComboBox1.Text = WhereView.SelectedItems[0].SubItems[0].Text;
				}
				left_bracket.Text = WhereView.SelectedItems[0].SubItems[1].Text;
				ComboBox2.Text = WhereView.SelectedItems[0].SubItems[2].Text;
				ComboBox3.Text = WhereView.SelectedItems[0].SubItems[3].Text;
				right_bracket.Text = WhereView.SelectedItems[0].SubItems[5].Text;
			}
		}

		/// <summary>
		/// Selecting a scheme replaces the current conditions with its rows.
		/// </summary>
		private void ProjectView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowProjectName();
		}
		/// <summary>
		/// Dispatches by button reference. Saving targets ProjectName, while export writes to a
		/// user-chosen file.
		/// </summary>
		private void VoucherToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == TSaveButton)
			{
				SaveProjectName(ProjectName);
			}
			else if(e.Button == TDelButton)
			{
				DelProjectName();
			}
			else if(e.Button == TInButton)
			{
				InData();
			}
			else if(e.Button == TOutButton)
			{
				OutData();
			}
		}

		/// <summary>
		/// The Delete key deletes the selected scheme after confirmation, like the toolbar button.
		/// </summary>
		private void ProjectView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				DelProjectName();
			}
		}

		/// <summary>
		/// Shows the editor for the selected parameter, or hides the editors when nothing is
		/// selected.
		/// </summary>
		private void ParameterView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ParameterView.SelectedItems != null && ParameterView.SelectedItems.Count > 0)
			{
				ShowControl(ParameterView);
			}
			else
			{
				HideControl(ParameterView);
			}
		}

		/// <summary>
		/// Clicking a row again returns focus to whichever editor is showing, and selects all text
		/// in the text box.
		/// </summary>
		private void ParameterView_Click(object sender, System.EventArgs e)
		{
			if(ParameterText.Visible)
			{
				ParameterText.Focus();
				ParameterText.SelectAll();
			}
			if(ParameterDateTime.Visible)
			{
				ParameterDateTime.Focus();
			}
		}

		/// <summary>
		/// Assumes a selected row, which holds while the text box is shown. Clearing a numeric
		/// parameter puts "0" back; that assignment raises this handler again, which stores "0".
		/// Values are stored as text.
		/// </summary>
		private void ParameterText_TextChanged(object sender, System.EventArgs e)
		{
			if(ParameterText.Text.Trim() == "" && Parameters[ParameterView.SelectedItems[0].Index].Type == DataType.Number)
			{
				ParameterText.Text = "0";
			}
			Parameters[ParameterView.SelectedItems[0].Index].Value = ParameterText.Text;
			ParameterView.SelectedItems[0].SubItems[1].Text=ParameterText.Text;
		}

		/// <summary>
		/// The value is stored as formatted text in the same format ShowControl sets on the picker;
		/// String and Number parameters are ignored here.
		/// </summary>
		private void ParameterDateTime_ValueChanged(object sender, System.EventArgs e)
		{
			if(ParameterView.SelectedItems.Count > 0)
			{
				switch(Parameters[ParameterView.SelectedItems[0].Index].Type)
				{
					case DataType.Date:
						ParameterView.SelectedItems[0].SubItems[1].Text=ParameterDateTime.Value.ToString("yyyy-MM-dd");
						Parameters[ParameterView.SelectedItems[0].Index].Value = ParameterDateTime.Value.ToString("yyyy-MM-dd"); 
						break;
					case DataType.DateTime:
						ParameterView.SelectedItems[0].SubItems[1].Text=ParameterDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
						Parameters[ParameterView.SelectedItems[0].Index].Value = ParameterDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"); 
						break;
				}
			}
		}
		#endregion
	}
}
