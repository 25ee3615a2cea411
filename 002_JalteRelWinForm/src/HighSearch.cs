/*
 * A dialog that lets a user build the pieces of a SQL query from a FieldCollection: select
 * columns, WHERE conditions, group columns and sort order. GetSelectSQL, GetWhereSQL, GetGroupSQL
 * and GetOrderSQL hand these pieces back. Add turns each condition into a finished SQL fragment
 * and stores it in the Tag of a WhereView row, while the row's six cells keep the readable logic,
 * brackets, field, operator and value. GroupView editors write grouping, aggregate and sort
 * choices straight onto the shared Field objects, and the Get…SQL methods read them back from
 * Fields. Named condition sets (schemes) live in ProjectView as cloned rows and are read from and
 * written to the XML file named by ProjectName. OK snapshots the current rows into OldWhere and
 * Cancel restores that snapshot.
 */
using System;

namespace JalteRel.WinForm
{
	/// <summary>
	/// Êý¾Ý¸ß¼¶²éÑ¯´°ÌåµÄÊµÏÖ
	/// </summary>
	public class HighSearch : System.Windows.Forms.Form
	{
        #region ½á¹¹
        /// <summary>
        /// Left/top/right/bottom rectangle that ChangeBorder fills in to work out the clipping
        /// region it passes to CreateRectRgn.
        /// </summary>
        public struct RECT
        {
            public int Left;                             //×î×óÀ××ø±êµã
            public int Top;                              //×îÉÏÃæµÄ×ø±êµã
            public int Right;                            //×îÓÒÃæµÄ×ø±êµã
            public int Bottom;                           //×îÏÂÃæµÄ×ø±êµã
            public RECT(int pLeft, int pTop, int pRight, int pBottom)
            {
                this.Left=pLeft;
                this.Top=pTop;
                this.Right=pRight;
                this.Bottom=pBottom;
            }
        }
        #endregion
        #region Dll
        /// <summary>
        /// SetWindowRgn limits a window's drawn and clickable area to a region and repaints it when
        /// bRedraw is true. ChangeBorder pairs it with CreateRectRgn to trim the border off the
        /// editors laid over list rows. Window and region handles are passed as int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern int SetWindowRgn(int hwnd,int hRgn, bool bRedraw);

        //  CreateRectRgn:ÊÇÔÚGDI32.DLLÖÐµÄ£¬ËüÒªµÃµ½ÆäÖÐÖ®Ò»£¬¶øÔÚÓÃ¾ä±úÊ±£¬Ç°ÃæµÄLong£¬Ê·Ò»¶¨Òª¼Óºó,²»È»»áµÃÐé¾ä±ú.
        [System.Runtime.InteropServices.DllImport("gdi32")]
        public static extern int CreateRectRgn(int X1, int Y1,int X2,int Y2);
        #endregion
		#region ÓÃ»§½á¹¹
		/// <summary>
		/// Picks the literal syntax FieldValueExpression uses for dates and date-times. The
		/// constructor takes it once and it does not change afterwards.
		/// </summary>
		public enum DatabaseType
		{
			SQLServer,
			Oracle,
			Access,
			VisualFoxPro,
			/// <summary>
			/// Each alias shares the value of one of the four base members. FieldValueExpression
			/// therefore needs only four cases, and any alias passed to the constructor chooses the
			/// same syntax as its base, e.g. MsAccess gets #…# dates.
			/// </summary>
			SQLSERVER = SQLServer,
			MsSql = SQLServer,
			SqlServer = SQLServer,
			MsAccess = Access,
			// MySQL writes the literals HighSearch makes (dates, '%text%') as SQL Server does.
			Mysql = SQLServer,
		}
		#endregion
        #region Controls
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
        /// <summary>
        /// Group check box laid over column 1 of the selected GroupView row. ShowControl moves it
        /// into GroupView and GroupView_SelectedIndexChanged loads it from the row.
        /// </summary>
        internal System.Windows.Forms.CheckBox FzCheck;
        /// <summary>
        /// Aggregate choice for the selected GroupView row. InitHzField refills it for each row,
        /// and index 0 is always the empty "none" entry.
        /// </summary>
        internal System.Windows.Forms.ComboBox HzCombo;
        /// <summary>
        /// Sort-position list shared by every GroupView row. OrderByCombo adds one entry when a
        /// field gains a direction and removes the last entry when one loses it, so it holds 1..n
        /// for n sorted fields.
        /// </summary>
        internal System.Windows.Forms.ComboBox NumberCombo;
        internal System.Windows.Forms.ComboBox OrderByCombo;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Condition rows. Cells 0–5 hold the logic caption, left bracket, field caption, operator
        /// caption, value text and right bracket, and each row's Tag holds its finished SQL
        /// fragment as a string.
        /// </summary>
        internal System.Windows.Forms.ListView WhereView;
        /// <summary>
        /// One checkable row per GroupVisible field. Cells 1–4 show the group mark, aggregate, sort
        /// direction and sort position, and Tag is the Field itself, so editing a row changes that
        /// Field directly.
        /// </summary>
        internal System.Windows.Forms.ListView GroupView;
        /// <summary>
        /// DateTimeValue, ComboBoxValue, TreePanel and RangePanel all sit at (360,40). The operator
        /// and field handlers show one of them at a time, and Add reads whichever is visible.
        /// </summary>
        private System.Windows.Forms.DateTimePicker DateTimeValue;
        private System.Windows.Forms.ComboBox ComboBoxValue;
        internal System.Windows.Forms.Button ResetButton;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.Button DelButton;
        internal System.Windows.Forms.Button Button2;
        private System.Windows.Forms.Button F_AreaButton;
        /// <summary>
        /// Tree value picker. TreeText shows the chosen node's text, and its Tag holds the TreeNode
        /// that GetTreeSQL expands.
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
        /// Saved schemes. Each item's Tag is an ArrayList of ListViewItems shaped like WhereView
        /// rows.
        /// </summary>
        internal System.Windows.Forms.ListView ProjectView;
        private System.Windows.Forms.ImageList imageList3;
        internal System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        internal System.Windows.Forms.ColumnHeader columnHeader11;
        internal System.Windows.Forms.ColumnHeader columnHeader12;
        internal System.Windows.Forms.GroupBox ParameterGroup;
        /// <summary>
        /// One row per parameter in collection order. The row index is used as the index into
        /// Parameters.
        /// </summary>
        internal System.Windows.Forms.ListView ParameterView;
        private System.Windows.Forms.TextBox ParameterText;
        private System.Windows.Forms.DateTimePicker ParameterDateTime;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label6;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        /// <summary>
        /// Free text placed verbatim before the row's SQL. Check counts its characters as opening
        /// brackets, and right_bracket's characters as closing ones.
        /// </summary>
        private System.Windows.Forms.TextBox left_bracket;
        private System.Windows.Forms.TextBox right_bracket;
        /// <summary>
        /// List-value editor for the "in list" and "not in list" operators. RangeText holds one
        /// value per line.
        /// </summary>
        private System.Windows.Forms.Panel RangePanel;
        private System.Windows.Forms.Button RangeButton;
        private System.Windows.Forms.TextBox RangeText;
        /// <summary>
        /// Chosen at construction and read only by FieldValueExpression.
        /// </summary>
        private DatabaseType databaseType;
        #endregion
        #region Constructor
        /// <summary>
        /// The database type only affects how FieldValueExpression writes date and date-time
        /// literals. InitializeComponent must run first so the controls exist before anything else
        /// touches them.
        /// </summary>
        public HighSearch(DatabaseType databaseType)
        {
            InitializeComponent();
            this.databaseType=databaseType;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns the three ImageLists created with it, so disposing it releases
                // them.
                if (components!=null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the fixed layout: the scheme list and toolbar on the left, the condition editor
        /// row above WhereView, and HZGroup and ParameterGroup stacked below, hidden until
        /// InitControl shows them. Every SubItems[0..5] index in this class relies on the WhereView
        /// column order set here: logic, left bracket, field, operator, value, right bracket.
        /// VoucherToolBar_ButtonClick matches the toolbar buttons by reference. The picker start
        /// values set here are replaced at load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components=new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(HighSearch));
            this.ColumnHeader5=new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader2=new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader3=new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader4=new System.Windows.Forms.ColumnHeader();
            this.ImageList1=new System.Windows.Forms.ImageList(this.components);
            this.GroupBox1=new System.Windows.Forms.GroupBox();
            this.left_bracket=new System.Windows.Forms.TextBox();
            this.TreePanel=new System.Windows.Forms.Panel();
            this.F_AreaButton=new System.Windows.Forms.Button();
            this.TreeText=new System.Windows.Forms.TextBox();
            this.WhereView=new System.Windows.Forms.ListView();
            this.columnHeader13=new System.Windows.Forms.ColumnHeader();
            this.columnHeader14=new System.Windows.Forms.ColumnHeader();
            this.ComboBox2=new System.Windows.Forms.ComboBox();
            this.Label1=new System.Windows.Forms.Label();
            this.Label2=new System.Windows.Forms.Label();
            this.Label3=new System.Windows.Forms.Label();
            this.Label4=new System.Windows.Forms.Label();
            this.ComboBox3=new System.Windows.Forms.ComboBox();
            this.ComboBox1=new System.Windows.Forms.ComboBox();
            this.ResetButton=new System.Windows.Forms.Button();
            this.AddButton=new System.Windows.Forms.Button();
            this.DelButton=new System.Windows.Forms.Button();
            this.Button1=new System.Windows.Forms.Button();
            this.Button2=new System.Windows.Forms.Button();
            this.ComboBoxValue=new System.Windows.Forms.ComboBox();
            this.DateTimeValue=new System.Windows.Forms.DateTimePicker();
            this.label5=new System.Windows.Forms.Label();
            this.right_bracket=new System.Windows.Forms.TextBox();
            this.label6=new System.Windows.Forms.Label();
            this.ColumnHeader7=new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader6=new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader1=new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader8=new System.Windows.Forms.ColumnHeader();
            this.ColumnHeader9=new System.Windows.Forms.ColumnHeader();
            this.HZGroup=new System.Windows.Forms.GroupBox();
            this.FzCheck=new System.Windows.Forms.CheckBox();
            this.HzCombo=new System.Windows.Forms.ComboBox();
            this.NumberCombo=new System.Windows.Forms.ComboBox();
            this.OrderByCombo=new System.Windows.Forms.ComboBox();
            this.GroupView=new System.Windows.Forms.ListView();
            this.groupBox2=new System.Windows.Forms.GroupBox();
            this.ProjectView=new System.Windows.Forms.ListView();
            this.columnHeader10=new System.Windows.Forms.ColumnHeader();
            this.imageList3=new System.Windows.Forms.ImageList(this.components);
            this.VoucherToolBar=new System.Windows.Forms.ToolBar();
            this.TSaveButton=new System.Windows.Forms.ToolBarButton();
            this.TDelButton=new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3=new System.Windows.Forms.ToolBarButton();
            this.TInButton=new System.Windows.Forms.ToolBarButton();
            this.TOutButton=new System.Windows.Forms.ToolBarButton();
            this.imageList2=new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1=new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1=new System.Windows.Forms.SaveFileDialog();
            this.ParameterGroup=new System.Windows.Forms.GroupBox();
            this.ParameterDateTime=new System.Windows.Forms.DateTimePicker();
            this.ParameterText=new System.Windows.Forms.TextBox();
            this.ParameterView=new System.Windows.Forms.ListView();
            this.columnHeader11=new System.Windows.Forms.ColumnHeader();
            this.columnHeader12=new System.Windows.Forms.ColumnHeader();
            this.RangePanel=new System.Windows.Forms.Panel();
            this.RangeButton=new System.Windows.Forms.Button();
            this.RangeText=new System.Windows.Forms.TextBox();
            this.GroupBox1.SuspendLayout();
            this.TreePanel.SuspendLayout();
            this.HZGroup.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.ParameterGroup.SuspendLayout();
            this.RangePanel.SuspendLayout();
            this.SuspendLayout();
            this.ColumnHeader5.Text="逻辑关系";
            this.ColumnHeader5.Width=66;
            this.ColumnHeader2.Text="字段含义";
            this.ColumnHeader2.Width=116;
            this.ColumnHeader3.Text="运算关系";
            this.ColumnHeader3.TextAlign=System.Windows.Forms.HorizontalAlignment.Center;
            this.ColumnHeader3.Width=66;
            this.ColumnHeader4.Text="值";
            this.ColumnHeader4.Width=158;
            this.ImageList1.ImageStream=((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor=System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0,"");
            this.ImageList1.Images.SetKeyName(1,"");
            this.GroupBox1.Controls.Add(this.RangePanel);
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
            this.GroupBox1.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.GroupBox1.Location=new System.Drawing.Point(152,8);
            this.GroupBox1.Name="GroupBox1";
            this.GroupBox1.Size=new System.Drawing.Size(651,240);
            this.GroupBox1.TabIndex=10;
            this.GroupBox1.TabStop=false;
            this.GroupBox1.Text="条件设置";
            this.left_bracket.ImeMode=System.Windows.Forms.ImeMode.Disable;
            this.left_bracket.Location=new System.Drawing.Point(88,40);
            this.left_bracket.Name="left_bracket";
            this.left_bracket.Size=new System.Drawing.Size(48,21);
            this.left_bracket.TabIndex=1;
            this.TreePanel.Controls.Add(this.F_AreaButton);
            this.TreePanel.Controls.Add(this.TreeText);
            this.TreePanel.Location=new System.Drawing.Point(360,40);
            this.TreePanel.Name="TreePanel";
            this.TreePanel.Size=new System.Drawing.Size(144,32);
            this.TreePanel.TabIndex=4;
            this.TreePanel.Visible=false;
            this.F_AreaButton.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.F_AreaButton.Location=new System.Drawing.Point(120,0);
            this.F_AreaButton.Name="F_AreaButton";
            this.F_AreaButton.Size=new System.Drawing.Size(24,22);
            this.F_AreaButton.TabIndex=7;
            this.F_AreaButton.Text="…";
            this.F_AreaButton.Click+=new System.EventHandler(this.F_AreaButton_Click);
            this.TreeText.Location=new System.Drawing.Point(0,0);
            this.TreeText.Name="TreeText";
            this.TreeText.ReadOnly=true;
            this.TreeText.Size=new System.Drawing.Size(120,21);
            this.TreeText.TabIndex=0;
            this.WhereView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.ColumnHeader5,
                this.columnHeader13,
                this.ColumnHeader2,
                this.ColumnHeader3,
                this.ColumnHeader4,
                this.columnHeader14});
            this.WhereView.FullRowSelect=true;
            this.WhereView.GridLines=true;
            this.WhereView.HideSelection=false;
            this.WhereView.Location=new System.Drawing.Point(8,72);
            this.WhereView.MultiSelect=false;
            this.WhereView.Name="WhereView";
            this.WhereView.Size=new System.Drawing.Size(560,160);
            this.WhereView.SmallImageList=this.ImageList1;
            this.WhereView.TabIndex=12;
            this.WhereView.UseCompatibleStateImageBehavior=false;
            this.WhereView.View=System.Windows.Forms.View.Details;
            this.WhereView.SelectedIndexChanged+=new System.EventHandler(this.WhereView_SelectedIndexChanged);
            this.WhereView.DoubleClick+=new System.EventHandler(this.WhereView_DoubleClick);
            this.WhereView.KeyDown+=new System.Windows.Forms.KeyEventHandler(this.WhereView_KeyDown);
            this.columnHeader13.Text="左括号";
            this.columnHeader14.Text="右括号";
            this.ComboBox2.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox2.DropDownWidth=96;
            this.ComboBox2.Location=new System.Drawing.Point(152,40);
            this.ComboBox2.Name="ComboBox2";
            this.ComboBox2.Size=new System.Drawing.Size(96,20);
            this.ComboBox2.TabIndex=2;
            this.ComboBox2.SelectedIndexChanged+=new System.EventHandler(this.ComboBox2_SelectedIndexChanged);
            this.Label1.Location=new System.Drawing.Point(152,16);
            this.Label1.Name="Label1";
            this.Label1.Size=new System.Drawing.Size(96,23);
            this.Label1.TabIndex=5;
            this.Label1.Text="字段含义";
            this.Label1.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            this.Label2.Location=new System.Drawing.Point(264,16);
            this.Label2.Name="Label2";
            this.Label2.Size=new System.Drawing.Size(80,23);
            this.Label2.TabIndex=5;
            this.Label2.Text="运算关系";
            this.Label2.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            this.Label3.Location=new System.Drawing.Point(360,16);
            this.Label3.Name="Label3";
            this.Label3.Size=new System.Drawing.Size(144,23);
            this.Label3.TabIndex=5;
            this.Label3.Text="值";
            this.Label3.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            this.Label4.Location=new System.Drawing.Point(8,16);
            this.Label4.Name="Label4";
            this.Label4.Size=new System.Drawing.Size(64,23);
            this.Label4.TabIndex=5;
            this.Label4.Text="逻辑关系";
            this.Label4.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            this.ComboBox3.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox3.Items.AddRange(new object[] {
                "等于",
                "大于",
                "大于等于",
                "小于等于",
                "小于",
                "不等于",
                "包含",
                "不包含"});
            this.ComboBox3.Location=new System.Drawing.Point(264,40);
            this.ComboBox3.Name="ComboBox3";
            this.ComboBox3.Size=new System.Drawing.Size(80,20);
            this.ComboBox3.TabIndex=3;
            this.ComboBox3.SelectedIndexChanged+=new System.EventHandler(this.ComboBox3_SelectedIndexChanged);
            this.ComboBox1.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox1.Items.AddRange(new object[] {
                "并且",
                "或者"});
            this.ComboBox1.Location=new System.Drawing.Point(8,40);
            this.ComboBox1.Name="ComboBox1";
            this.ComboBox1.Size=new System.Drawing.Size(64,20);
            this.ComboBox1.TabIndex=0;
            this.ResetButton.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.ResetButton.Location=new System.Drawing.Point(576,104);
            this.ResetButton.Name="ResetButton";
            this.ResetButton.Size=new System.Drawing.Size(64,24);
            this.ResetButton.TabIndex=9;
            this.ResetButton.Text="重置(&R)";
            this.ResetButton.Click+=new System.EventHandler(this.ResetButton_Click);
            this.AddButton.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.AddButton.Location=new System.Drawing.Point(576,40);
            this.AddButton.Name="AddButton";
            this.AddButton.Size=new System.Drawing.Size(64,24);
            this.AddButton.TabIndex=7;
            this.AddButton.Text="添加(&A)";
            this.AddButton.Click+=new System.EventHandler(this.AddButton_Click);
            this.DelButton.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.DelButton.Location=new System.Drawing.Point(576,72);
            this.DelButton.Name="DelButton";
            this.DelButton.Size=new System.Drawing.Size(64,24);
            this.DelButton.TabIndex=8;
            this.DelButton.Text="删除(&D)";
            this.DelButton.Click+=new System.EventHandler(this.DelButton_Click);
            this.Button1.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.Button1.Location=new System.Drawing.Point(576,176);
            this.Button1.Name="Button1";
            this.Button1.Size=new System.Drawing.Size(64,24);
            this.Button1.TabIndex=10;
            this.Button1.Text="确定(&E)";
            this.Button1.Click+=new System.EventHandler(this.Button1_Click);
            this.Button2.DialogResult=System.Windows.Forms.DialogResult.Cancel;
            this.Button2.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.Button2.Location=new System.Drawing.Point(576,208);
            this.Button2.Name="Button2";
            this.Button2.Size=new System.Drawing.Size(64,24);
            this.Button2.TabIndex=11;
            this.Button2.Text="取消(&C)";
            this.Button2.Click+=new System.EventHandler(this.Button2_Click);
            this.ComboBoxValue.Location=new System.Drawing.Point(360,40);
            this.ComboBoxValue.Name="ComboBoxValue";
            this.ComboBoxValue.Size=new System.Drawing.Size(144,20);
            this.ComboBoxValue.TabIndex=5;
            this.DateTimeValue.CustomFormat="yyyy-MM-dd";
            this.DateTimeValue.Format=System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimeValue.Location=new System.Drawing.Point(360,40);
            this.DateTimeValue.Name="DateTimeValue";
            this.DateTimeValue.Size=new System.Drawing.Size(144,21);
            this.DateTimeValue.TabIndex=4;
            this.DateTimeValue.Value=new System.DateTime(2005,12,7,0,0,0,0);
            this.DateTimeValue.Visible=false;
            this.label5.Location=new System.Drawing.Point(88,16);
            this.label5.Name="label5";
            this.label5.Size=new System.Drawing.Size(48,23);
            this.label5.TabIndex=5;
            this.label5.Text="左括号";
            this.label5.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            this.right_bracket.ImeMode=System.Windows.Forms.ImeMode.Disable;
            this.right_bracket.Location=new System.Drawing.Point(520,40);
            this.right_bracket.Name="right_bracket";
            this.right_bracket.Size=new System.Drawing.Size(48,21);
            this.right_bracket.TabIndex=6;
            this.label6.Location=new System.Drawing.Point(520,16);
            this.label6.Name="label6";
            this.label6.Size=new System.Drawing.Size(48,23);
            this.label6.TabIndex=5;
            this.label6.Text="右括号";
            this.label6.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            this.ColumnHeader7.Text="字段含义";
            this.ColumnHeader7.Width=105;
            this.ColumnHeader6.Text="分组";
            this.ColumnHeader6.TextAlign=System.Windows.Forms.HorizontalAlignment.Center;
            this.ColumnHeader1.Text="汇总";
            this.ColumnHeader8.Text="排序类型";
            this.ColumnHeader8.Width=66;
            this.ColumnHeader9.Text="排序顺序";
            this.ColumnHeader9.Width=66;
            this.HZGroup.Controls.Add(this.FzCheck);
            this.HZGroup.Controls.Add(this.HzCombo);
            this.HZGroup.Controls.Add(this.NumberCombo);
            this.HZGroup.Controls.Add(this.OrderByCombo);
            this.HZGroup.Controls.Add(this.GroupView);
            this.HZGroup.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.HZGroup.Location=new System.Drawing.Point(152,252);
            this.HZGroup.Name="HZGroup";
            this.HZGroup.Size=new System.Drawing.Size(651,152);
            this.HZGroup.TabIndex=11;
            this.HZGroup.TabStop=false;
            this.HZGroup.Text="选择、分组、汇总、排序";
            this.HZGroup.Visible=false;
            this.FzCheck.BackColor=System.Drawing.Color.Transparent;
            this.FzCheck.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.FzCheck.Location=new System.Drawing.Point(136,36);
            this.FzCheck.Name="FzCheck";
            this.FzCheck.Size=new System.Drawing.Size(13,13);
            this.FzCheck.TabIndex=1;
            this.FzCheck.UseVisualStyleBackColor=false;
            this.FzCheck.Visible=false;
            this.FzCheck.CheckedChanged+=new System.EventHandler(this.FzCheck_CheckedChanged);
            this.HzCombo.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.HzCombo.Items.AddRange(new object[] {
                "",
                "求和",
                "计数",
                "平均值",
                "最大值",
                "最小值"});
            this.HzCombo.Location=new System.Drawing.Point(176,32);
            this.HzCombo.Name="HzCombo";
            this.HzCombo.Size=new System.Drawing.Size(56,20);
            this.HzCombo.TabIndex=2;
            this.HzCombo.Visible=false;
            this.HzCombo.SelectedIndexChanged+=new System.EventHandler(this.HzCombo_SelectedIndexChanged);
            this.NumberCombo.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NumberCombo.Location=new System.Drawing.Point(304,32);
            this.NumberCombo.Name="NumberCombo";
            this.NumberCombo.Size=new System.Drawing.Size(64,20);
            this.NumberCombo.TabIndex=4;
            this.NumberCombo.Visible=false;
            this.NumberCombo.SelectedIndexChanged+=new System.EventHandler(this.NumberCombo_SelectedIndexChanged);
            this.OrderByCombo.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OrderByCombo.Items.AddRange(new object[] {
                "",
                "升序",
                "降序"});
            this.OrderByCombo.Location=new System.Drawing.Point(240,32);
            this.OrderByCombo.Name="OrderByCombo";
            this.OrderByCombo.Size=new System.Drawing.Size(64,20);
            this.OrderByCombo.TabIndex=3;
            this.OrderByCombo.Visible=false;
            this.OrderByCombo.SelectedIndexChanged+=new System.EventHandler(this.OrderByCombo_SelectedIndexChanged);
            this.GroupView.CheckBoxes=true;
            this.GroupView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.ColumnHeader7,
                this.ColumnHeader6,
                this.ColumnHeader1,
                this.ColumnHeader8,
                this.ColumnHeader9});
            this.GroupView.FullRowSelect=true;
            this.GroupView.GridLines=true;
            this.GroupView.HideSelection=false;
            this.GroupView.Location=new System.Drawing.Point(8,16);
            this.GroupView.MultiSelect=false;
            this.GroupView.Name="GroupView";
            this.GroupView.Size=new System.Drawing.Size(632,128);
            this.GroupView.TabIndex=0;
            this.GroupView.UseCompatibleStateImageBehavior=false;
            this.GroupView.View=System.Windows.Forms.View.Details;
            this.GroupView.SelectedIndexChanged+=new System.EventHandler(this.GroupView_SelectedIndexChanged);
            this.GroupView.ItemCheck+=new System.Windows.Forms.ItemCheckEventHandler(this.GroupView_ItemCheck);
            this.GroupView.ColumnClick+=new System.Windows.Forms.ColumnClickEventHandler(this.GroupView_ColumnClick);
            this.groupBox2.Anchor=System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Left;
            this.groupBox2.Controls.Add(this.ProjectView);
            this.groupBox2.Controls.Add(this.VoucherToolBar);
            this.groupBox2.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location=new System.Drawing.Point(8,8);
            this.groupBox2.Name="groupBox2";
            this.groupBox2.Size=new System.Drawing.Size(136,240);
            this.groupBox2.TabIndex=12;
            this.groupBox2.TabStop=false;
            this.groupBox2.Text="筛选方案";
            this.ProjectView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader10});
            this.ProjectView.Dock=System.Windows.Forms.DockStyle.Fill;
            this.ProjectView.FullRowSelect=true;
            this.ProjectView.GridLines=true;
            this.ProjectView.HideSelection=false;
            this.ProjectView.LargeImageList=this.imageList3;
            this.ProjectView.Location=new System.Drawing.Point(3,43);
            this.ProjectView.MultiSelect=false;
            this.ProjectView.Name="ProjectView";
            this.ProjectView.Size=new System.Drawing.Size(130,194);
            this.ProjectView.SmallImageList=this.imageList3;
            this.ProjectView.TabIndex=6;
            this.ProjectView.UseCompatibleStateImageBehavior=false;
            this.ProjectView.SelectedIndexChanged+=new System.EventHandler(this.ProjectView_SelectedIndexChanged);
            this.ProjectView.KeyDown+=new System.Windows.Forms.KeyEventHandler(this.ProjectView_KeyDown);
            this.columnHeader10.Text="方案名称";
            this.imageList3.ImageStream=((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor=System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0,"");
            this.VoucherToolBar.Appearance=System.Windows.Forms.ToolBarAppearance.Flat;
            this.VoucherToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                this.TSaveButton,
                this.TDelButton,
                this.toolBarButton3,
                this.TInButton,
                this.TOutButton});
            this.VoucherToolBar.Divider=false;
            this.VoucherToolBar.DropDownArrows=true;
            this.VoucherToolBar.ImageList=this.imageList2;
            this.VoucherToolBar.Location=new System.Drawing.Point(3,17);
            this.VoucherToolBar.Name="VoucherToolBar";
            this.VoucherToolBar.ShowToolTips=true;
            this.VoucherToolBar.Size=new System.Drawing.Size(130,26);
            this.VoucherToolBar.TabIndex=1;
            this.VoucherToolBar.ButtonClick+=new System.Windows.Forms.ToolBarButtonClickEventHandler(this.VoucherToolBar_ButtonClick);
            this.TSaveButton.ImageIndex=1;
            this.TSaveButton.Name="TSaveButton";
            this.TSaveButton.ToolTipText="保存方案";
            this.TDelButton.ImageIndex=2;
            this.TDelButton.Name="TDelButton";
            this.TDelButton.ToolTipText="删除方案";
            this.toolBarButton3.Name="toolBarButton3";
            this.toolBarButton3.Style=System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.TInButton.ImageIndex=5;
            this.TInButton.Name="TInButton";
            this.TInButton.ToolTipText="导入方案";
            this.TOutButton.ImageIndex=6;
            this.TOutButton.Name="TOutButton";
            this.TOutButton.ToolTipText="导出方案";
            this.imageList2.ImageStream=((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor=System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0,"");
            this.imageList2.Images.SetKeyName(1,"");
            this.imageList2.Images.SetKeyName(2,"");
            this.imageList2.Images.SetKeyName(3,"");
            this.imageList2.Images.SetKeyName(4,"");
            this.imageList2.Images.SetKeyName(5,"");
            this.imageList2.Images.SetKeyName(6,"");
            this.openFileDialog1.Filter="筛选方案文件(*.XML)|*.XML";
            this.saveFileDialog1.Filter="筛选方案文件(*.XML)|*.XML";
            this.ParameterGroup.Controls.Add(this.ParameterDateTime);
            this.ParameterGroup.Controls.Add(this.ParameterText);
            this.ParameterGroup.Controls.Add(this.ParameterView);
            this.ParameterGroup.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.ParameterGroup.Location=new System.Drawing.Point(152,408);
            this.ParameterGroup.Name="ParameterGroup";
            this.ParameterGroup.Size=new System.Drawing.Size(651,152);
            this.ParameterGroup.TabIndex=13;
            this.ParameterGroup.TabStop=false;
            this.ParameterGroup.Text="参数设置";
            this.ParameterGroup.Visible=false;
            this.ParameterDateTime.CustomFormat="yyyy-MM-dd";
            this.ParameterDateTime.Format=System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ParameterDateTime.Location=new System.Drawing.Point(120,72);
            this.ParameterDateTime.Name="ParameterDateTime";
            this.ParameterDateTime.Size=new System.Drawing.Size(160,21);
            this.ParameterDateTime.TabIndex=2;
            this.ParameterDateTime.Value=new System.DateTime(2008,10,7,20,0,0,0);
            this.ParameterDateTime.Visible=false;
            this.ParameterDateTime.ValueChanged+=new System.EventHandler(this.ParameterDateTime_ValueChanged);
            this.ParameterText.BorderStyle=System.Windows.Forms.BorderStyle.None;
            this.ParameterText.Location=new System.Drawing.Point(168,48);
            this.ParameterText.Name="ParameterText";
            this.ParameterText.Size=new System.Drawing.Size(100,14);
            this.ParameterText.TabIndex=1;
            this.ParameterText.Visible=false;
            this.ParameterText.TextChanged+=new System.EventHandler(this.ParameterText_TextChanged);
            this.ParameterView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader11,
                this.columnHeader12});
            this.ParameterView.FullRowSelect=true;
            this.ParameterView.GridLines=true;
            this.ParameterView.HideSelection=false;
            this.ParameterView.Location=new System.Drawing.Point(8,16);
            this.ParameterView.MultiSelect=false;
            this.ParameterView.Name="ParameterView";
            this.ParameterView.Size=new System.Drawing.Size(632,128);
            this.ParameterView.SmallImageList=this.ImageList1;
            this.ParameterView.TabIndex=0;
            this.ParameterView.UseCompatibleStateImageBehavior=false;
            this.ParameterView.View=System.Windows.Forms.View.Details;
            this.ParameterView.SelectedIndexChanged+=new System.EventHandler(this.ParameterView_SelectedIndexChanged);
            this.ParameterView.Click+=new System.EventHandler(this.ParameterView_Click);
            this.columnHeader11.Text="参数含义";
            this.columnHeader11.Width=105;
            this.columnHeader12.Text="值";
            this.columnHeader12.Width=160;
            this.RangePanel.Controls.Add(this.RangeButton);
            this.RangePanel.Controls.Add(this.RangeText);
            this.RangePanel.Location=new System.Drawing.Point(360,40);
            this.RangePanel.Name="RangePanel";
            this.RangePanel.Size=new System.Drawing.Size(144,32);
            this.RangePanel.TabIndex=13;
            this.RangePanel.Visible=false;
            this.RangeButton.FlatStyle=System.Windows.Forms.FlatStyle.System;
            this.RangeButton.Location=new System.Drawing.Point(120,0);
            this.RangeButton.Name="RangeButton";
            this.RangeButton.Size=new System.Drawing.Size(24,22);
            this.RangeButton.TabIndex=7;
            this.RangeButton.Text="…";
            this.RangeButton.Click+=new System.EventHandler(this.RangeButton_Click);
            this.RangeText.Location=new System.Drawing.Point(0,0);
            this.RangeText.Name="RangeText";
            this.RangeText.ReadOnly=true;
            this.RangeText.Size=new System.Drawing.Size(120,21);
            this.RangeText.TabIndex=0;
            this.AcceptButton=this.AddButton;
            this.AutoScaleBaseSize=new System.Drawing.Size(6,14);
            this.CancelButton=this.Button2;
            this.ClientSize=new System.Drawing.Size(810,253);
            this.Controls.Add(this.ParameterGroup);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.HZGroup);
            this.Controls.Add(this.GroupBox1);
            this.FormBorderStyle=System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox=false;
            this.MinimizeBox=false;
            this.Name="HighSearch";
            this.ShowInTaskbar=false;
            this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text="筛选";
            this.Load+=new System.EventHandler(this.LHighSearch_Load);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.TreePanel.ResumeLayout(false);
            this.TreePanel.PerformLayout();
            this.HZGroup.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ParameterGroup.ResumeLayout(false);
            this.ParameterGroup.PerformLayout();
            this.RangePanel.ResumeLayout(false);
            this.RangePanel.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
		#region ËùÓÐÊôÐÔÊµÏÖ
        /// <summary>
        /// Path of the scheme XML file. An empty value makes ReadProjectName load nothing and makes
        /// WriteProjectName show an error instead of writing.
        /// </summary>
        private string _ProjectName="";
        /// <summary>
        /// È¡¸ú¸ÃÊµÀýÏà¹ØÁªµÄ·½°¸ÐÅÏ¢Îï¼þÃû
        /// </summary>
        public string ProjectName
        {
            get{return _ProjectName;}
            set{_ProjectName=value;}
        }
        private bool _ShowHZControl=false;
        /// <summary>
        /// Èç¹ûÒªÏÔÊ¾Ñ¡Ôñ¡¢·ÖÉî¡¢»ãÁ¿¡¢ÅÅÐò£¬ÔòÉèÖÃÎªtrue
        /// </summary>
        public bool ShowHZControl
        {
            get{return _ShowHZControl;}
            set
            {
                // Assigning the property re-lays out the form at once through InitControl, so the
                // size changes whether the form is shown yet or not.
                _ShowHZControl=value;
                InitControl();
            }
        }
        /// <summary>
        /// The same collection instance is kept for the dialog's life. GroupView rows hold
        /// references to its Field objects, so edits there change these fields and the Get…SQL
        /// methods see them.
        /// </summary>
        private FieldCollection _Fields=new FieldCollection();
        /// <summary>
        /// ×Ö¶Î¼¯ºÏ¶ÔÏó£¬ÓÃÓÚ²é¿´¡¢ÉèÖÃ×Ö¶ÎÐÅÏ¢
        /// </summary>
        public FieldCollection Fields
        {
            get
            {
                return _Fields;
            }
        }
        /// <summary>
        /// The parameter editors write into this collection in place, storing values as text. They
        /// index it by ParameterView row, so its order must stay as InitParameter listed it.
        /// </summary>
        private ParameterCollection _Parameters=new ParameterCollection();
        /// <summary>
        /// ²»¶¨²ÎÊý¼¯ºÏ£¬ÓÃÓÚÉèÖÃ²»¶¨²ÎÊý
        /// </summary>
        public ParameterCollection Parameters
        {
            get
            {
                return _Parameters;
            }
        }
        private bool _ShowParameterControl=false;
        /// <summary>
        /// Èç¹ûÒªÏÔÊ¾²ÎÊý¿Ø¼þÉèÖÃ£¬±ØÐëÉèÖÃÎªtrue£¬²¢ÇÒÉèÖÃ²ÎÊýÏî¡£
        /// </summary>
        public bool ShowParameterControl
        {
            get
            {
                return _ShowParameterControl;
            }
            set
            {
                // Like ShowHZControl, assigning the property re-lays out the form immediately.
                _ShowParameterControl=value;
                InitControl();
            }
        }
        /// <summary>
        /// The tree picker opened by F_AreaButton_Click. A new one is created on each click.
        /// </summary>
        private TreeSelectForm TreeObj=null;
        /// <summary>
        /// Clones of the rows accepted by the last successful OK, which Cancel restores. It stays
        /// empty until OK first succeeds, so a Cancel before that clears every condition.
        /// </summary>
        private System.Collections.ArrayList OldWhere=new System.Collections.ArrayList();
        #endregion
		#region ·½·¨ÊµÏÖ
        /// <summary>
        /// ¼¯ÖÐÅÐ¶Ï²¢¾ö¶¨Ê²Ã´¿Ø¼þÐèÒªÏÔÊ¾£¬Ê²Ã´¿Ø¼þÐèÒªÒþ²Ø
        /// </summary>
        private void InitControl()
        {
            // Width is always 816. Height is 285 with neither panel, 442 with one and 600 with
            // both. With parameters only, ParameterGroup takes HZGroup's slot at (152,252) so no
            // gap is left where the hidden group would be.
            if (ShowParameterControl)
            {
                if (ShowHZControl)
                {
                    ParameterGroup.Location=new System.Drawing.Point(176,408);
                    this.Size=new System.Drawing.Size(816,600);
                }
                else
                {
                    ParameterGroup.Location=HZGroup.Location;
                    this.Size=new System.Drawing.Size(816,442);
                }
            }
            else
            {
                if (ShowHZControl)
                {
                    this.Size=new System.Drawing.Size(816,442);
                }
                else
                {
                    this.Size=new System.Drawing.Size(816,285);
                }
            }
            // Visibility is set on every call, so turning either property off also hides its
            // group.
            HZGroup.Visible=ShowHZControl;
            ParameterGroup.Visible=ShowParameterControl;
        }
        #region Óë·½°¸ÓÐ¹ØµÄº¯Êý
        /// <summary>
        /// ±£´æ·½°¸ÎÄ¼þ
        /// </summary>
        private void WriteProjectName(string FileName)
        {
            // Rewrites the whole file from ProjectView, so every save, delete or import replaces
            // the file with the current list rather than adding to it.
            if (FileName=="")
            {
                System.Windows.Forms.MessageBox.Show(this,"未指定方案文件，保存失败！","错误",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }
            try
            {
                // File layout: Filter(Version) > Project(Name) > Field > Logic, LeftBracket,
                // HeaderName, Operation, Value, Tag, RightBracket. ReadProjectName and
                // ShowXmlString parse this shape and match child elements by name.
                System.Xml.XmlTextWriter writer=
                    new System.Xml.XmlTextWriter(FileName,System.Text.Encoding.UTF8);
                writer.Formatting=System.Xml.Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("Filter");
                writer.WriteAttributeString("Version","1.0");
                foreach (System.Windows.Forms.ListViewItem Item in this.ProjectView.Items)
                {
                    writer.WriteStartElement("Project");
                    writer.WriteAttributeString("Name",Item.Text);
                    // Tag is the ArrayList of cloned condition rows put there by SaveProjectName
                    // or ReadProjectName, and the casts rely on that shape.
                    System.Collections.ArrayList ar=(System.Collections.ArrayList)Item.Tag;
                    for(int i=0;i<ar.Count;i++)
                    {
                        writer.WriteStartElement("Field");
                        System.Windows.Forms.ListViewItem WhereViewItem=(System.Windows.Forms.ListViewItem)ar[i];
                        writer.WriteStartElement("Logic");
                        writer.WriteString(WhereViewItem.SubItems[0].Text);
                        writer.WriteEndElement();
                        writer.WriteStartElement("LeftBracket");
                        writer.WriteString(WhereViewItem.SubItems[1].Text);
                        writer.WriteEndElement();
                        writer.WriteStartElement("HeaderName");
                        writer.WriteString(WhereViewItem.SubItems[2].Text);
                        writer.WriteEndElement();
                        writer.WriteStartElement("Operation");
                        writer.WriteString(WhereViewItem.SubItems[3].Text);
                        writer.WriteEndElement();
                        writer.WriteStartElement("Value");
                        writer.WriteString(WhereViewItem.SubItems[4].Text);
                        writer.WriteEndElement();
                        writer.WriteStartElement("Tag");
                        // Tag is the row's finished SQL fragment. It is saved so a loaded scheme
                        // gives GetWhereSQL its text without rebuilding it from the display cells.
                        writer.WriteString((string)WhereViewItem.Tag);
                        writer.WriteEndElement();
                        writer.WriteStartElement("RightBracket");
                        writer.WriteString(WhereViewItem.SubItems[5].Text);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
            catch (System.Exception ex)
            {
                // Any file or XML failure is shown in a message box rather than passed to the
                // caller.
                System.Windows.Forms.MessageBox.Show(this,ex.Message,"错误",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// ±£´æ·½°¸
        /// </summary>
        private void SaveProjectName(string FileName)
        {
            // Needs at least one condition. If a scheme is selected, its stored rows are replaced
            // after the user confirms. Otherwise InputForm asks for a name and a new scheme is
            // appended. In both cases the file is rewritten afterwards.
            if (this.WhereView.Items.Count>0)
            {
                if (this.ProjectView.SelectedItems!=null && this.ProjectView.SelectedItems.Count>0)
                {
                    if (System.Windows.Forms.MessageBox.Show(this,"是否覆盖当前方案？","询问",
                        System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)==
                        System.Windows.Forms.DialogResult.No) return;
                    System.Collections.ArrayList Tag=new System.Collections.ArrayList();
                    foreach (object o in this.WhereView.Items)
                    {
                        System.Windows.Forms.ListViewItem item=(System.Windows.Forms.ListViewItem)o;
                        // Rows are cloned so that later edits in WhereView do not change the
                        // stored scheme.
                        Tag.Add(item.Clone());
                    }
                    this.ProjectView.SelectedItems[0].Tag=Tag;
                }
                else
                {
                    InputForm obj=new InputForm();
                    if (obj.ShowDialog(this)!=System.Windows.Forms.DialogResult.OK) return;
                    System.Collections.ArrayList Tag=new System.Collections.ArrayList();
                    foreach (object o in this.WhereView.Items)
                    {
                        System.Windows.Forms.ListViewItem item=(System.Windows.Forms.ListViewItem)o;
                        Tag.Add(item.Clone());
                    }
                    // Image index 0 is the single scheme icon in imageList3.
                    System.Windows.Forms.ListViewItem ProjectItem=new System.Windows.Forms.ListViewItem(obj.InputText,0);
                    ProjectItem.Tag=Tag;
                    this.ProjectView.Items.Add(ProjectItem);
                }
                WriteProjectName(FileName);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(this,"请添加筛选条件！","提示",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// É¾³ý·½°¸
        /// </summary>
        private void DelProjectName()
        {
            // Does nothing when no scheme is selected. On confirmation the scheme is removed and
            // the ProjectName file is rewritten without it.
            if (this.ProjectView.SelectedItems!=null && this.ProjectView.SelectedItems.Count>0)
            {
                if (System.Windows.Forms.MessageBox.Show(this,"确定要删除该方案？","询问",
                    System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)==
                    System.Windows.Forms.DialogResult.Yes)
                {
                    this.ProjectView.SelectedItems[0].Remove();
                    WriteProjectName(this.ProjectName);
                }
            }
        }
        /// <summary>
        /// µ¼Èë·½°¸
        /// </summary>
        private void InData()
        {
            // Import adds every scheme from the chosen file to the current list (isClear is false)
            // and then saves the merged list to ProjectName. Names are not compared, so a scheme
            // with an existing name is added a second time.
            if (this.openFileDialog1.ShowDialog(this)==System.Windows.Forms.DialogResult.OK)
            {
                ReadProjectName(this.openFileDialog1.FileName,false);
                WriteProjectName(ProjectName);
            }
        }
        /// <summary>
        /// µ¼³ö·½°¸
        /// </summary>
        private void OutData()
        {
            // Export writes the full scheme list to the chosen file. ProjectName and the list are
            // left as they are.
            if (this.saveFileDialog1.ShowDialog(this)==System.Windows.Forms.DialogResult.OK)
            {
               WriteProjectName(this.saveFileDialog1.FileName);
            }
        }
        /// <summary>
        /// ¶ÁÈ¡·½°¸ÎÄ¼þ
        /// </summary>
        /// <param name="FileName">·½°¸ÎÄ¼þÃû</param>
        /// <param name="isClear">ÊÇ·ñÇå³ý·½°¸</param>
        private void ReadProjectName(string FileName,bool isClear)
        {
            // The list is cleared before the file check, so a load with isClear true and a missing
            // file leaves ProjectView empty.
            if (isClear) this.ProjectView.Items.Clear();
            if (FileName=="" || !System.IO.File.Exists(FileName)) return;
            try
            {
                System.Xml.XmlTextReader reader=
                    new System.Xml.XmlTextReader(FileName);
                reader.DtdProcessing=System.Xml.DtdProcessing.Ignore;
                // Streaming parse in three loops. The outer loop finds each Project start, the
                // middle loop collects Field elements until Project's end tag, and the inner loop
                // fills one row until Field's end tag.
                while (reader.Read())
                {
                    if (reader.Name=="Project" && reader.NodeType!=System.Xml.XmlNodeType.EndElement)
                    {
                        // The arrays are sized to the column count so the new items have one
                        // subitem per column, and SubItems[0..5] exist even when an element is
                        // missing from the file.
                        string[] ss=new string[this.ProjectView.Columns.Count];
                        ss[0]=reader.GetAttribute("Name");
                        System.Windows.Forms.ListViewItem ProjectItem=new System.Windows.Forms.ListViewItem(ss);
                        ProjectItem.ImageIndex=0;
                        System.Collections.ArrayList Tag=new System.Collections.ArrayList();
                        while (reader.Read())
                        {
                            if (reader.Name=="Project" && reader.NodeType==System.Xml.XmlNodeType.EndElement)
                            {
                                break;
                            }
                            if (reader.Name=="Field" && reader.NodeType!=System.Xml.XmlNodeType.EndElement)
                            {
                                string[] items=new string[this.WhereView.Columns.Count];
                                System.Windows.Forms.ListViewItem WhereViewItem=new System.Windows.Forms.ListViewItem(items);
                                WhereViewItem.ImageIndex=1;
                                while (reader.Read())
                                {
                                    if (reader.Name=="Field" && reader.NodeType==System.Xml.XmlNodeType.EndElement)
                                    {
                                        break;
                                    }
                                    switch (reader.Name)
                                    {
                                        case "Logic":
                                            // ReadString reads the element's text content, so each
                                            // value is taken while the reader is on that child's
                                            // start tag.
                                            WhereViewItem.SubItems[0].Text=reader.ReadString();
                                            break;
                                        case "LeftBracket":
                                            WhereViewItem.SubItems[1].Text=reader.ReadString();
                                            break;
                                        case "HeaderName":
                                            WhereViewItem.SubItems[2].Text=reader.ReadString();
                                            break;
                                        case "Operation":
                                            WhereViewItem.SubItems[3].Text=reader.ReadString();
                                            break;
                                        case "Value":
                                            WhereViewItem.SubItems[4].Text=reader.ReadString();
                                            break;
                                        case "RightBracket":
                                            WhereViewItem.SubItems[5].Text=reader.ReadString();
                                            break;
                                        case "Tag":
                                            WhereViewItem.Tag=reader.ReadString();
                                            break;
                                    }
                                }
                                Tag.Add(WhereViewItem);
                            }
                        }
                        ProjectItem.Tag=Tag;
                        this.ProjectView.Items.Add(ProjectItem);
                    }
                }
                reader.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Ô¤ÀÀÑ¡ÖÐµÄ·½°¸
        /// </summary>

        private void ShowProjectName()
        {
            // Loads the selected scheme into WhereView as clones, so edits to the shown rows leave
            // the stored scheme alone until it is saved again. Selecting nothing keeps the current
            // rows.
            if (this.ProjectView.SelectedItems!=null && this.ProjectView.SelectedItems.Count>0)
            {
                this.WhereView.Items.Clear();
                System.Collections.ArrayList ar=(System.Collections.ArrayList)this.ProjectView.SelectedItems[0].Tag;
				System.Windows.Forms.ListViewItem item=null;
                for(int i=0;i<ar.Count;i++)
                {
                    item=(System.Windows.Forms.ListViewItem)((System.Windows.Forms.ListViewItem)ar[i]).Clone();
                    // Backgrounds alternate by position: a row added while the count is odd (the
                    // second, fourth and so on) gets WhiteSmoke.
                    if (this.WhereView.Items.Count%2==1)
                        item.BackColor=System.Drawing.Color.WhiteSmoke;
                    else
                        item.BackColor=System.Drawing.Color.White;
                    this.WhereView.Items.Add(item);
                }
            }
        }
        #endregion
        #region ×Ö¶ÎÏà¹ØµÄº¯Êý
        /// <summary>
        /// ²éÑ¯×Ö¶Î
        /// </summary>
        private void ShowField()
        {
            // Fills the field picker with WhereVisible fields and GroupView with GroupVisible
            // fields. A field can be in both, either or neither, and each GroupView row is tagged
            // with its Field.
            this.ComboBox2.Items.Clear();
            this.GroupView.Items.Clear();
            foreach (Field item in Fields)
            {
                if (item.WhereVisible)
                {
                    this.ComboBox2.Items.Add(item);
                }
                // The drop-down width grows to fit the longest caption at 12 pixels per character
                // plus two: a 10-character caption gives (10+2)*12=144, wider than the starting
                // 96. Every field is measured, even those not added to the list.
                if ((item.HeaderName.Length+2)*12>this.ComboBox2.DropDownWidth) this.ComboBox2.DropDownWidth=(item.HeaderName.Length+2)*12;
                if (item.GroupVisible)
                {
                    string[] ss=new string[5];
                    ss[0]=item.HeaderName;
                    ss[1]="";
                    ss[2]="";
                    ss[3]="";
                    ss[4]="";
                    System.Windows.Forms.ListViewItem HZItem=new System.Windows.Forms.ListViewItem(ss);
                    // The check box starts from the field's IsSelect, and GroupView_ItemCheck
                    // keeps the two in step after that.
                    HZItem.Checked=item.IsSelect;
                    HZItem.ImageIndex=1;
                    HZItem.Tag=item;
                    if (this.GroupView.Items.Count%2==1) HZItem.BackColor=System.Drawing.Color.WhiteSmoke;
                    this.GroupView.Items.Add(HZItem);
                }
            }
        }
        #endregion
        #region ÓÃÓÚ´´½¨É¸Ñ¡Óï¾äµÄº¯Êý
        /// <summary>
        /// ·µ»Ø×Ö¶ÎÃûµÄ±í´ïÊ½
        /// </summary>
        /// <param name="fieldName">×Ö¶ÎÃû</param>
        /// <returns>²éÑ¯Óï¾äÖÐµÄ×Ö¶ÎÃû</returns>
        public string FieldNameExpression(string fieldName)
		{
			// Wraps the name in square brackets, e.g. Price becomes [Price].
			return "["+fieldName+"]";
		}

        /// <summary>
        /// ·µ»Ø×Ö¶ÎÖµµÄ±í´ïÊ½
        /// </summary>
        /// <param name="value">×Ö¶ÎÖµ</param>
        /// <param name="dataType">Êý¾ÝÀàÐÍ</param>
        /// <param name="isInclude">ÊÇ·ñ°üº¬</param>
        /// <returns>²éÑ¯Óï¾äÖÐµÄ×Ö¶ÎÖµ</returns>
        public string FieldValueExpression(object value,DataType dataType,bool isInclude)
		{
			// Formats a value as a SQL literal for the configured database. Date and DateTime
			// values must be DateTime or the cast throws. Numbers are written with
			// Convert.ToString under the current culture.
			switch(dataType)
			{
				case DataType.Date:
					switch(databaseType)
					{
						case DatabaseType.SQLServer:
							// SQL Server gets a quoted yyyy-MM-dd string, Access #…#, Oracle a
							// to_date call with a matching mask, and Visual FoxPro a {^…} literal.
							// The DateTime case below repeats these four shapes with a HH:mm:ss
							// time part.
							return "'"+((DateTime)value).ToString("yyyy-MM-dd")+"'";
						case DatabaseType.Access:
							return "#"+((DateTime)value).ToString("yyyy-MM-dd")+"#";
						case DatabaseType.Oracle:
							return "to_date('"+((DateTime)value).ToString("yyyy-MM-dd")+"','yyyy-MM-dd')";
                        case DatabaseType.VisualFoxPro:
                            return "{^" + ((DateTime)value).ToString("yyyy-MM-dd") + "}";
                    }
					break;
				case DataType.DateTime:
					switch(databaseType)
					{
						case DatabaseType.SQLServer:
							return "'"+((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss")+"'";
						case DatabaseType.Access:
							return "#"+((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss")+"#";
						case DatabaseType.Oracle:
							return "to_date('"+((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss")+"','yyyy-MM-dd HH:mm:ss')";
                        case DatabaseType.VisualFoxPro:
                            return "{^" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "}";
                    }
					break;
				case DataType.Number:
					return Convert.ToString(value);
				case DataType.String:
					// Single quotes are doubled so the text stays inside one literal, e.g. O'Neil
					// becomes 'O''Neil'. With isInclude it becomes the LIKE pattern '%O''Neil%'
					// for all four database types.
					string text=Convert.ToString(value).Replace("'","''");
					if (isInclude)
					{
						switch(databaseType)
						{
							case DatabaseType.SQLServer:
								return "'%"+text+"%'";
							case DatabaseType.Access:
								return "'%"+text+"%'";
							case DatabaseType.Oracle:
								return "'%"+text+"%'";
                            case DatabaseType.VisualFoxPro:
                                return "'%" + text + "%'";
                        }
					}
					else
						return "'"+text+"'";
					break;
			}
			// Reached for any data type not handled above, and for a date or text value whose
			// database type matches no case. The value's string form is wrapped in quotes as it
			// is.
			return "'"+value+"'";
		}
        /// <summary>
        /// È¡Ê÷ÐÎ×Ö¶ÎµÄ²éÑ¯Óï¾ä
        /// </summary>
        private string GetTreeSQL(Field field,string operation,System.Windows.Forms.TreeNode node)
        {
            // Builds an OR of comparisons for the node and every node below it, using each node's
            // Tag as the value. For node A with children B and C and operation " = ", the result
            // is (F = 'A' or (F = 'B') or (F = 'C')). String values become %…% patterns when
            // ComboBox3 shows contains or does not contain. Types other than String and Number add
            // an empty comparison for that node.
            string strSql="";
            switch (field.FieldType)
            {
                case DataType.String:
                    if (this.ComboBox3.Text=="包含" || this.ComboBox3.Text=="不包含")
                        strSql=field.FieldName+operation+FieldValueExpression(node.Tag,field.FieldType,true);
                    else
                        strSql=field.FieldName+operation+FieldValueExpression(node.Tag,field.FieldType,false);
                    break;
                case DataType.Number:
                    // Number tags are inserted unquoted in their string form.
                    strSql=field.FieldName+operation+node.Tag;
                    break;
            }
            if (node.GetNodeCount(false)>0)
            {
                foreach (System.Windows.Forms.TreeNode child in node.Nodes)
                {
                    strSql=strSql+" or "+GetTreeSQL(field,operation,child);
                }
            }
            return "("+strSql+")";
        }
        #endregion
        #region ²éÑ¯¿Ø¼þÏà¹ØµÄ¹æÔò
        /// <summary>
        /// ¸Ä±ä²éÑ¯¿Ø¼þÑù×Ó
        /// </summary>
        private void ChangeBorder(System.Windows.Forms.Control obj,int num)
        {
            // Limits the control's window to a rectangle inset num pixels on every side, hiding
            // its border so it sits flush in a list cell. A 64×20 combo with num 2 keeps the area
            // from (2,2) to (62,18).
            RECT rect;                                       //¶¨ÒåÒ»¸ö½á¹¹±äÁ¿rect
            rect.Left=0;
            rect.Top=0;
            rect.Right=obj.Width;
            rect.Bottom=obj.Height;
            SetWindowRgn(obj.Handle.ToInt32(),CreateRectRgn(num,num,
                rect.Right-rect.Left-num,rect.Bottom-rect.Top-num),true);//¸Ä±äDROP_O_TABLBOX¼´COMBOBOX¿Ø¼þ¾ø¶Ô×ø±ê£¨¾àÀë×óÉÏ½ÇµÄ¾àÀë£©
        }
        /// <summary>
        /// È¡É¸Ñ¡¿Ø¼þ³ß´ç
        /// </summary>
        private System.Drawing.Size GetControlSize(System.Windows.Forms.ListView lv,int index,int X,int Y)
        {
            // Width is the column width plus X, less 16 for column 0, which starts 16 pixels in.
            // Height is the row height plus Y. A row must be selected, or SelectedItems[0] throws.
            int[] width=new int[lv.Columns.Count];
            for (int i=0;i<lv.Columns.Count;i++)
                width[i]=lv.Columns[i].Width;
            System.Drawing.Rectangle rect=lv.GetItemRect(lv.SelectedItems[0].Index,System.Windows.Forms.ItemBoundsPortion.Entire);
            rect.Y-=2;
            if (index==0)
                return new System.Drawing.Size(width[0]+X-16,rect.Height+Y);
            else
                return new System.Drawing.Size(width[index]+X,rect.Height+Y);
        }
        /// <summary>
        /// È¡É¸Ñ¡¿Ø¼þÎ»ÖÃ
        /// </summary>
        private System.Drawing.Point GetControlLocation(System.Windows.Forms.ListView lv,int index,int X,int Y)
        {
            // X is the row's left edge plus the widths of all columns before index, plus X. Y is
            // two pixels above the row top, plus Y. With columns 105 and 60 wide, index 2 and X=-1
            // give rect.Left+164. Column 0 is shifted 16 pixels right instead.
            int[] width=new int[lv.Columns.Count];
            System.Drawing.Point p=new System.Drawing.Point(0,0);
            for (int i=0;i<lv.Columns.Count;i++)
                width[i]=lv.Columns[i].Width;
            System.Drawing.Rectangle rect=lv.GetItemRect(lv.SelectedItems[0].Index,System.Windows.Forms.ItemBoundsPortion.Entire);
            rect.Y-=2;
            if (index==0)
            {
                return new System.Drawing.Point(rect.Left+X+16,rect.Y+Y);
            }
            else
            {
                for (int i=0;i<index;i++)
                    p.X+=width[i];
                p.X+=rect.Left+X;
                p.Y=rect.Y+Y;
                return p;
            }
        }
        /// <summary>
        /// ÏÔÊ¾É¸Ñ¡¿Ø¼þ
        /// </summary>
        private void ShowControl(System.Windows.Forms.ListView parentListView)
        {
            // For GroupView, the check box and three combos are placed over columns 1–4 of the
            // selected row, their borders are trimmed, and they are moved into GroupView. The move
            // makes the list-relative coordinates from GetControlLocation apply.
            if (parentListView==this.GroupView)
            {
                // The offset centres the 13-pixel box in column 1: a column 60 wide gives
                // 60/2-13/2 = 30-6 = 24.
                this.FzCheck.Location=GetControlLocation(this.GroupView,1,this.GroupView.Columns[1].Width/2-this.FzCheck.Width/2,4);
                this.HzCombo.Location=GetControlLocation(this.GroupView,2,-1,0);
                this.HzCombo.Size=GetControlSize(this.GroupView,2,3,0);
                this.OrderByCombo.Location=GetControlLocation(this.GroupView,3,-1,0);
                this.OrderByCombo.Size=GetControlSize(this.GroupView,3,3,0);
                this.NumberCombo.Location=GetControlLocation(this.GroupView,4,-1,0);
                this.NumberCombo.Size=GetControlSize(this.GroupView,4,3,0);
                ChangeBorder(this.HzCombo,2);
                ChangeBorder(this.OrderByCombo,2);
                ChangeBorder(this.NumberCombo,2);
                this.GroupView.Controls.Add(this.FzCheck);
                this.GroupView.Controls.Add(this.HzCombo);
                this.GroupView.Controls.Add(this.OrderByCombo);
                this.GroupView.Controls.Add(this.NumberCombo);
                this.FzCheck.Visible=true;
                this.HzCombo.Visible=true;
                this.OrderByCombo.Visible=true;
                this.NumberCombo.Visible=true;
                this.FzCheck.Focus();
            }
            else	// it's parameterListView
            {
                // The parameter at the selected row's index decides the editor. String and Number
                // get the text box, Date and DateTime get the picker with a matching format, and
                // any other type leaves both hidden.
                DataType type=(DataType)Parameters[ParameterView.SelectedItems[0].Index].Type;
                // Both editors are moved into ParameterView and placed over column 1, so either
                // can appear over the value cell.
                this.ParameterView.Controls.Add(this.ParameterText);
                this.ParameterView.Controls.Add(this.ParameterDateTime);
                this.ParameterText.Location=GetControlLocation(this.ParameterView,1,2,3);
                this.ParameterText.Size=GetControlSize(this.ParameterView,1,-3,0);
                this.ParameterDateTime.Location=GetControlLocation(this.ParameterView,1,-1,0);
                this.ParameterDateTime.Size=GetControlSize(this.ParameterView,1,3,0);
                ChangeBorder(this.ParameterDateTime,2);
                switch (type)
                {
                    case DataType.String:
                    case DataType.Number:
                        this.ParameterText.Text=ParameterView.SelectedItems[0].SubItems[1].Text;
                        this.ParameterText.Visible=true;
                        ParameterText.Focus();
                        break;
                    case DataType.Date:
                        // An empty cell keeps the picker's previous value. Non-empty text must
                        // parse as a date, or Convert.ToDateTime throws.
                        if (ParameterView.SelectedItems[0].SubItems[1].Text!="")
                            this.ParameterDateTime.Value=Convert.ToDateTime(ParameterView.SelectedItems[0].SubItems[1].Text);
                        this.ParameterDateTime.Visible=true;
                        this.ParameterDateTime.CustomFormat="yyyy-MM-dd";
                        ParameterDateTime.Focus();
                        break;
                    case DataType.DateTime:
                        if (ParameterView.SelectedItems[0].SubItems[1].Text!="")
                            this.ParameterDateTime.Value=Convert.ToDateTime(ParameterView.SelectedItems[0].SubItems[1].Text);
                        this.ParameterDateTime.Visible=true;
                        this.ParameterDateTime.CustomFormat="yyyy-MM-dd HH:mm:ss";
                        ParameterDateTime.Focus();
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Òþ²Ø¿Ø¼þ
        /// </summary>
        private void HideControl(System.Windows.Forms.ListView parentListView)
        {
            // Only hides the editors. They stay inside the list view, keep their last values, and
            // ShowControl moves them again next time.
            if (parentListView==this.GroupView)
            {
                this.FzCheck.Visible=false;
                this.HzCombo.Visible=false;
                this.OrderByCombo.Visible=false;
                this.NumberCombo.Visible=false;
            }
            else
            {
                this.ParameterText.Visible=false;
                this.ParameterDateTime.Visible=false;
            }
        }
        /// <summary>
        /// ³õÊ¼»¯»ãÁ¿×Ö¶Î
        /// </summary>
        private void InitHzField(DataType Type)
        {
            // Rebuilds the aggregate choices for the selected field's type. Text and date fields
            // get MIN, MAX and COUNT, and number fields also get SUM and AVG. Other types get an
            // empty list.
            this.HzCombo.Items.Clear();
            Field field;
            switch (Type)
            {
                case DataType.String:
                case DataType.Date:
                case DataType.DateTime:
                    // The leading empty entry at index 0 means "no aggregate".
                    // HzCombo_SelectedIndexChanged relies on this by testing SelectedIndex>0.
                    this.HzCombo.Items.Add("");
                    field=new Field("最小值","MIN",DataType.String);
                    this.HzCombo.Items.Add(field);
                    field=new Field("最大值","MAX",DataType.String);
                    this.HzCombo.Items.Add(field);
                    field=new Field("计数","COUNT",DataType.String);
                    this.HzCombo.Items.Add(field);
                    break;
                case DataType.Number:
                    this.HzCombo.Items.Add("");
                    field=new Field("求和","SUM",DataType.Number);
                    this.HzCombo.Items.Add(field);
                    field=new Field("平均值","AVG",DataType.Number);
                    this.HzCombo.Items.Add(field);
                    field=new Field("最小值","MIN",DataType.Number);
                    this.HzCombo.Items.Add(field);
                    field=new Field("最大值","MAX",DataType.Number);
                    this.HzCombo.Items.Add(field);
                    field=new Field("计数","COUNT",DataType.Number);
                    this.HzCombo.Items.Add(field);
                    break;
            }
        }
        #endregion
        #region ÓëÉ¸Ñ¡¿Ø¼þÓÐ¹ØµÄº¯Êý
        /// <summary>
        /// ³õÊ¼»¯Ðé»ã×Ö¶Î
        /// </summary>
        private void InitParameter()
        {
            // Adds one row per parameter in collection order, so row index equals parameter index,
            // which ShowControl and the editor handlers rely on.
            this.ParameterView.Items.Clear();
            foreach(Parameter parameter in Parameters)
            {
                string[] ss=new string[2];
                ss[0]=parameter.Text;
                ss[1]=parameter.Value.ToString();
                System.Windows.Forms.ListViewItem item=new System.Windows.Forms.ListViewItem(ss);
                item.ImageIndex=1;
                this.ParameterView.Items.Add(item);
            }
        }
        /// <summary>
        /// Invariant-culture decimal parse with Float style. "-2.5", " 3 " and "1e3" pass, while
        /// "1,000" and "" fail, so a comma is never accepted in a number.
        /// </summary>
        private bool IsNumber(string text)
        {
            decimal number;
            return decimal.TryParse(text,System.Globalization.NumberStyles.Float,System.Globalization.CultureInfo.InvariantCulture,out number);
        }
        /// <summary>
        /// Ìí¼ÓÌõ¼þ
        /// </summary>
        private void Add()
        {
            // Checks inputs in a fixed order and stops at the first gap: logic (needed only once a
            // row exists), field, operator, then whichever value editor is visible. The first row
            // never carries a logic word because nothing comes before it.
            if (this.WhereView.Items.Count>0 && this.ComboBox1.SelectedIndex==-1)
            {
                System.Windows.Forms.MessageBox.Show(this,"请选择逻辑关系！","提示",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                this.ComboBox1.Focus();
            }
            else if (this.ComboBox2.SelectedIndex==-1)
            {
                System.Windows.Forms.MessageBox.Show(this,"请选择字段含义！","提示",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                this.ComboBox2.Focus();
            }
            else if (this.ComboBox3.SelectedIndex==-1)
            {
                System.Windows.Forms.MessageBox.Show(this,"请选择运算关系！","提示",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                this.ComboBox3.Focus();
            }
            else if (this.ComboBoxValue.Visible && this.ComboBoxValue.DropDownStyle==System.Windows.Forms.ComboBoxStyle.DropDownList && this.ComboBoxValue.SelectedIndex<0)
            {
                System.Windows.Forms.MessageBox.Show(this,"请选择值！","提示",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                this.ComboBoxValue.Focus();
            }
            else if (this.TreePanel.Visible && this.TreeText.Tag==null)
            {
                System.Windows.Forms.MessageBox.Show(this,"请选择值！","提示",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                this.TreeText.Focus();
            }
            else if (this.RangePanel.Visible && this.RangeText.Text=="")
            {
                System.Windows.Forms.MessageBox.Show(this,"请输入列表值！","提示",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                this.RangeText.Focus();
            }
            else
            {
                Field field=(Field)this.ComboBox2.SelectedItem;
                // A typed value not already offered is added to both the field's Values and the
                // combo, so the next time this field is chosen it appears in the list.
                if (this.ComboBoxValue.Visible && this.ComboBoxValue.DropDownStyle==System.Windows.Forms.ComboBoxStyle.DropDown && this.ComboBoxValue.Text!="")
                {
                    bool isNew=true;
                    for (int i=0;i<this.ComboBoxValue.Items.Count;i++)
                        if (this.ComboBoxValue.Text==(string)this.ComboBoxValue.Items[i]) isNew=false;
                    if (isNew)
                    {
                        field.Values.Add(new FieldValue(this.ComboBoxValue.Text,this.ComboBoxValue.Text));
                        this.ComboBoxValue.Items.Add(this.ComboBoxValue.Text);
                    }
                }
                string strSql="";
                string[] items=new string[this.WhereView.Columns.Count];
                // The first condition stores an empty logic cell, which GetWhereSQL reads as "no
                // connector".
                if (this.WhereView.Items.Count>0)
                    items[0]=this.ComboBox1.Text;
                else
                    items[0]="";
                items[1]=this.left_bracket.Text;
                items[2]=this.ComboBox2.Text;
                // For now items[3] holds the SQL operator used to build strSql. For example 大于
                // (greater than) becomes " > ", and contains, starts with and ends with all become
                // " LIKE ". 包含列表/不包含列表 (in list / not in list) become IN / NOT IN. The caption
                // replaces it further down.
                switch (this.ComboBox3.Text)
                {
                    case "等于":
                        items[3]=" = ";
                        break;
                    case "大于":
                        items[3]=" > ";
                        break;
                    case "大于等于":
                        items[3]=" >= ";
                        break;
                    case "小于等于":
                        items[3]=" <= ";
                        break;
                    case "小于":
                        items[3]=" < ";
                        break;
                    case "不等于":
                        items[3]=" <> ";
                        break;
                    case "始于":
                    case "止于":
                    case "包含":
                    case "LIKE":
                        items[3]=" LIKE ";
                        break;
                    case "不包含":
                    case "NOT LIKE":
                        items[3]=" NOT LIKE ";
                        break;
                    case "包含列表":
                        items[3]=" IN ";
                        break;
                    case "不包含列表":
                        items[3]=" NOT IN ";
                        break;
                }
                if (this.RangePanel.Visible)
                {
                    // For list operators, String lines are each quoted with their quotes doubled,
                    // so lines A and B'C give ('A','B''C'). Every line is kept, blank ones
                    // included.
                    string list="";
                    switch (field.FieldType)
                    {
                        case DataType.String:
                            foreach (string line in this.RangeText.Text.Replace("\r\n","\n").Split('\n'))
                            {
                                if (list!="") list+=",";
                                list=list+"'"+line.Replace("'","''")+"'";
                            }
                            items[4]=this.RangeText.Text;
                            strSql=field.FieldName+items[3]+"("+list+")";
                            break;
                        case DataType.Number:
                            // Number lines skip blanks, and each remaining line must pass
                            // IsNumber. Otherwise Add stops with a message and adds nothing,
                            // leaving the inputs as they are.
                            foreach (string line in this.RangeText.Text.Replace("\r\n","\n").Split('\n'))
                            {
                                if (line!="")
                                {
                                    if (!IsNumber(line))
                                    {
                                        System.Windows.Forms.MessageBox.Show(this,"请输入数值！","提示",
                                            System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                                        this.RangeText.Focus();
                                        return;
                                    }
                                    if (list!="") list+=",";
                                    list+=line;
                                }
                            }
                            items[4]=this.RangeText.Text;
                            strSql=field.FieldName+items[3]+"("+list+")";
                            break;
                    }
                }
                else
                {
                    switch (field.FieldType)
                    {
                        case DataType.String:
                            switch (field.ValueStyle)
                            {
                                case SearchStyle.Tree:
                                    // Tree fields show the chosen node's text but filter on that
                                    // node and everything below it.
                                    items[4]=this.TreeText.Text;
                                    strSql=GetTreeSQL(field,items[3],(System.Windows.Forms.TreeNode)this.TreeText.Tag);
                                    break;
                                case SearchStyle.DropDownList:
                                    items[4]=this.ComboBoxValue.Text;
                                    // The SQL uses the stored Value of the chosen entry, not the
                                    // caption shown, so a list can show names while matching
                                    // codes. Quotes are doubled here as in FieldValueExpression.
                                    string listValue=Convert.ToString(field.Values[this.ComboBoxValue.SelectedIndex].Value).Replace("'","''");
                                    // contains gives '%v%', starts with gives 'v%', ends with
                                    // gives '%v', and any other operator gives a plain quoted
                                    // value.
                                    if (this.ComboBox3.Text=="包含" || this.ComboBox3.Text=="不包含")
                                        strSql=field.FieldName+items[3]+"'%"+listValue+"%'";
                                    else if (this.ComboBox3.Text=="始于")
                                        strSql=field.FieldName+items[3]+"'"+listValue+"%'";
                                    else if (this.ComboBox3.Text=="止于")
                                        strSql=field.FieldName+items[3]+"'%"+listValue+"'";
                                    else
                                        strSql=field.FieldName+items[3]+"'"+listValue+"'";
                                    break;
                                default:
                                    items[4]=this.ComboBoxValue.Text;
                                    // Free-typed text goes into the same patterns, with its quotes
                                    // doubled.
                                    string value=this.ComboBoxValue.Text.Replace("'","''");
                                    if (this.ComboBox3.Text=="包含" || this.ComboBox3.Text=="不包含")
                                        strSql=field.FieldName+items[3]+"'%"+value+"%'";
                                    else if (this.ComboBox3.Text=="始于")
                                        strSql=field.FieldName+items[3]+"'"+value+"%'";
                                    else if (this.ComboBox3.Text=="止于")
                                        strSql=field.FieldName+items[3]+"'%"+value+"'";
                                    else
                                        strSql=field.FieldName+items[3]+"'"+value+"'";
                                    break;
                            }
                            break;
                        case DataType.Number:
                            switch (field.ValueStyle)
                            {
                                case SearchStyle.Tree:
                                    items[4]=this.TreeText.Text;
                                    strSql=GetTreeSQL(field,items[3],(System.Windows.Forms.TreeNode)this.TreeText.Tag);
                                    break;
                                case SearchStyle.DropDownList:
                                    items[4]=this.ComboBoxValue.Text;
                                    // Number drop-down lists insert the stored value unquoted.
                                    strSql=field.FieldName+items[3]+field.Values[this.ComboBoxValue.SelectedIndex].Value;
                                    break;
                                default:
                                    items[4]=this.ComboBoxValue.Text;
                                    // Free-typed numbers are checked before use and then inserted
                                    // exactly as typed, so " 5" stays " 5" in the SQL.
                                    if (!IsNumber(this.ComboBoxValue.Text))
                                    {
                                        System.Windows.Forms.MessageBox.Show(this,"请输入数值！","提示",
                                            System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
                                        this.ComboBoxValue.Focus();
                                        return;
                                    }
                                    strSql=field.FieldName+items[3]+this.ComboBoxValue.Text;
                                    break;
                            }
                            break;
                        case DataType.Date:
                            items[4]=this.DateTimeValue.Value.ToString("yyyy-MM-dd");
                            // Dates go through FieldValueExpression so the literal matches the
                            // database type. isInclude has no effect for dates.
                            strSql=field.FieldName+items[3]+FieldValueExpression(this.DateTimeValue.Value,field.FieldType,true);
                            break;
                        case DataType.DateTime:
                            items[4]=this.DateTimeValue.Value.ToString("yyyy-MM-dd HH:mm:ss");
                            strSql=field.FieldName+items[3]+FieldValueExpression(this.DateTimeValue.Value,field.FieldType,true);
                            break;
                    }
                }
                // The caption replaces the SQL operator so the row, and any scheme saved from it,
                // shows the user's choice. WhereView_SelectedIndexChanged later writes that
                // caption back into ComboBox3.
                items[3]=this.ComboBox3.Text;
                items[5]=this.right_bracket.Text;
                // Bracket text wraps the fragment verbatim: a left "(" around Price > 5 gives
                // (Price > 5. The fragment then goes into Tag for GetWhereSQL, and Check later
                // requires the bracket totals to balance.
                strSql=this.left_bracket.Text+strSql+this.right_bracket.Text;
                System.Windows.Forms.ListViewItem item=new System.Windows.Forms.ListViewItem(items);
                item.ImageIndex=1;
                item.Tag=strSql;
                // With a row selected, the new row replaces it at the same position and keeps its
                // colour. If the replaced row had no logic, the new row's logic is blanked too, so
                // the first row keeps no connector.
                if (this.WhereView.SelectedItems!=null && this.WhereView.SelectedItems.Count>0)
                {
                    item.BackColor=this.WhereView.SelectedItems[0].BackColor;
                    if (this.WhereView.SelectedItems[0].SubItems[0].Text=="") item.SubItems[0].Text="";
                    // Inserting pushes the selected row down one place. It stays selected, so the
                    // Remove that follows deletes the old row and not the new one.
                    this.WhereView.Items.Insert(this.WhereView.SelectedItems[0].Index,item);
                    this.WhereView.SelectedItems[0].Remove();
                }
                else
                {
                    if (this.WhereView.Items.Count%2==1) item.BackColor=System.Drawing.Color.WhiteSmoke;
                    this.WhereView.Items.Add(item);
                }
                // Scrolls so the added or replaced row is in view.
                item.EnsureVisible();
            }
        }
        /// <summary>
        /// É¾³ýÌõ¼þ
        /// </summary>
        private void Del()
        {
            // Does nothing without a selection.
            if (this.WhereView.SelectedItems!=null && this.WhereView.SelectedItems.Count>0)
            {
                this.WhereView.SelectedItems[0].Remove();
                if (this.WhereView.Items.Count>0)
                {
                    // After a removal, the new first row loses its logic word. Otherwise
                    // GetWhereSQL would start with " and " or " or ".
                    this.WhereView.Items[0].SubItems[0].Text="";
                }
            }
        }
        /// <summary>
        /// ÖØÖÃÌõ¼þ
        /// </summary>
        private void Reset()
        {
            // Deselecting the scheme stops ProjectView_SelectedIndexChanged from reloading it into
            // the cleared list.
            this.ProjectView.SelectedItems.Clear();
            this.WhereView.Items.Clear();
            this.DateTimeValue.Visible=false;
            this.ComboBoxValue.Visible=true;
            // Returns the value editor to a free-entry combo. ShowField then reloads the fields
            // and group rows from Fields, which keeps each Field's grouping and sort settings.
            this.ComboBoxValue.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDown;
            this.ComboBoxValue.Items.Clear();
            this.ComboBoxValue.Text="";
            ShowField();
            this.ComboBox2.Focus();
        }
        //²éÑ¯°´Å¥
        private void Button1_Click(object sender, System.EventArgs e)
        {
            // Check throws on unbalanced brackets or on mixed aggregate and plain columns. The
            // message is shown and the dialog stays open.
            try
            {
                Check();
                OldWhere.Clear();
                foreach (System.Windows.Forms.ListViewItem item in this.WhereView.Items)
                {
                    // Clones are kept so later edits do not change the snapshot Cancel restores.
                    OldWhere.Add(item.Clone());
                }
                // Setting DialogResult closes the form when it was shown with ShowDialog.
                this.DialogResult=System.Windows.Forms.DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this,ex.Message,"错误",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        private void Button2_Click(object sender, System.EventArgs e)
        {
            // Restores the rows accepted at the last OK and re-stripes their backgrounds, so
            // Cancel discards condition edits made since then. Grouping and sort edits on Fields
            // are not rolled back.
            this.WhereView.Items.Clear();
            System.Windows.Forms.ListViewItem item=null;
            for (int i=0;i<OldWhere.Count;i++)
            {
                item=(System.Windows.Forms.ListViewItem)((System.Windows.Forms.ListViewItem)OldWhere[i]).Clone();
                if (this.WhereView.Items.Count%2==1)
                    item.BackColor=System.Drawing.Color.WhiteSmoke;
                else
                    item.BackColor=System.Drawing.Color.White;
                this.WhereView.Items.Add(item);
            }
            this.DialogResult=System.Windows.Forms.DialogResult.Cancel;
        }
        private void AddButton_Click(object sender, System.EventArgs e)
        {
            Add();
            // The brackets are cleared even when Add rejected the input, so the user has to retype
            // them.
            this.left_bracket.Text="";
            this.right_bracket.Text="";
        }
        private void DelButton_Click(object sender, System.EventArgs e)
        {
            Del();
        }
        private void ResetButton_Click(object sender, System.EventArgs e)
        {
            Reset();
        }
        private void WhereView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Pressing Delete or double-clicking a row removes the selected condition through Del.
            if (e.KeyCode==System.Windows.Forms.Keys.Delete) Del();
        }
        private void WhereView_DoubleClick(object sender, System.EventArgs e)
        {
            Del();
        }
        private void WhereView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.WhereView.SelectedItems!=null && this.WhereView.SelectedItems.Count>0)
            {
                // A blank logic cell (the first row) leaves ComboBox1 unchanged so it still holds
                // a usable connector for the next Add.
                if (this.WhereView.SelectedItems[0].SubItems[0].Text!="") this.ComboBox1.Text=this.WhereView.SelectedItems[0].SubItems[0].Text;
                this.left_bracket.Text=this.WhereView.SelectedItems[0].SubItems[1].Text;
                // Setting the field first fires ComboBox2_SelectedIndexChanged, which rebuilds the
                // operator list. The operator is set only afterwards so the saved caption can be
                // found in that list. The value editor is not refilled from the row.
                this.ComboBox2.Text=this.WhereView.SelectedItems[0].SubItems[2].Text;
                this.ComboBox3.Text=this.WhereView.SelectedItems[0].SubItems[3].Text;
                this.right_bracket.Text=this.WhereView.SelectedItems[0].SubItems[5].Text;
            }
        }
        private void F_AreaButton_Click(object sender, System.EventArgs e)
        {
            // Opens a new tree picker for the current field. OK with no node clears the choice,
            // and any other result keeps the previous one.
            Field field=(Field)this.ComboBox2.SelectedItem;
            TreeObj=new TreeSelectForm();
            TreeObj.Field=field;
            if (TreeObj.ShowDialog(this)==System.Windows.Forms.DialogResult.OK)
            {
                if (TreeObj.SelectNode!=null)
                {
                    // The TreeNode is kept in Tag because Add checks it for null and GetTreeSQL
                    // walks its children.
                    this.TreeText.Tag=TreeObj.SelectNode;
                    this.TreeText.Text=TreeObj.SelectNode.Text;
                }
                else
                {
                    this.TreeText.Tag=null;
                    this.TreeText.Text="";
                }
            }
        }
        private void RangeButton_Click(object sender, System.EventArgs e)
        {
            // Edits the list text in a separate dialog, starting from the current text, and keeps
            // the new text only on OK.
            RangeInputForm obj=new RangeInputForm();
            obj.InputText=this.RangeText.Text;
            if (obj.ShowDialog(this)==System.Windows.Forms.DialogResult.OK)
            {
                this.RangeText.Text=obj.InputText;
            }
        }
        #endregion
        #region É¸Ñ¡¿Ø¼þÏà¹Øº¯Êý
        /// <summary>
        /// ²é¿´×Ö¶ÎÏà¹ØÐÅÏ¢
        /// </summary>
        private void ComboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Per field type, fills ComboBox3 with the operators that type supports and picks a
            // default: contains for text, equals otherwise. Only text offers LIKE-style operators,
            // and dates get no list operators. The matching value editor is then shown.
            Field field=(Field)this.ComboBox2.Items[this.ComboBox2.SelectedIndex];
            switch (field.FieldType)
            {
                case DataType.String:
                    this.ComboBox3.Items.Clear();
                    this.ComboBox3.Items.Add("等于");
					this.ComboBox3.Items.Add("大于");
					this.ComboBox3.Items.Add("大于等于");
					this.ComboBox3.Items.Add("小于等于");
					this.ComboBox3.Items.Add("小于");
                    this.ComboBox3.Items.Add("不等于");
					this.ComboBox3.Items.Add("包含");
					this.ComboBox3.Items.Add("不包含");
                    ComboBox3.Items.Add("始于");
                    ComboBox3.Items.Add("止于");
					this.ComboBox3.Items.Add("包含列表");
					this.ComboBox3.Items.Add("不包含列表");
					// Setting Text selects the matching item, which fires
					// ComboBox3_SelectedIndexChanged before the value editor below is set up.
					ComboBox3.Text="包含";
                    break;
                case DataType.Number:
                    this.ComboBox3.Items.Clear();
                    this.ComboBox3.Items.Add("等于");
                    this.ComboBox3.Items.Add("大于");
                    this.ComboBox3.Items.Add("大于等于");
                    this.ComboBox3.Items.Add("小于等于");
                    this.ComboBox3.Items.Add("小于");
                    this.ComboBox3.Items.Add("不等于");
					this.ComboBox3.Items.Add("包含列表");
					this.ComboBox3.Items.Add("不包含列表");
					ComboBox3.Text="等于";
					break;
                case DataType.Date:
                    this.ComboBox3.Items.Clear();
                    this.ComboBox3.Items.Add("等于");
                    this.ComboBox3.Items.Add("大于");
                    this.ComboBox3.Items.Add("大于等于");
                    this.ComboBox3.Items.Add("小于等于");
                    this.ComboBox3.Items.Add("小于");
                    this.ComboBox3.Items.Add("不等于");
					ComboBox3.Text="等于";
					break;
                case DataType.DateTime:
                    this.ComboBox3.Items.Clear();
                    this.ComboBox3.Items.Add("等于");
                    this.ComboBox3.Items.Add("大于");
                    this.ComboBox3.Items.Add("大于等于");
                    this.ComboBox3.Items.Add("小于等于");
                    this.ComboBox3.Items.Add("小于");
                    this.ComboBox3.Items.Add("不等于");
					ComboBox3.Text="等于";
					break;
            }
            switch (field.FieldType)
            {
                case DataType.String:
                case DataType.Number:
                    this.ComboBoxValue.Items.Clear();
                    if (field.Values.Count>0)
                    {
                        foreach (FieldValue value in field.Values)
                        {
                            this.ComboBoxValue.Items.Add(value.HeaderName);
                        }
                        // A drop-down-list field must have a selection, so its first value is
                        // preselected. Free-entry fields start with nothing selected.
                        if (field.ValueStyle==SearchStyle.DropDownList)
                            this.ComboBoxValue.SelectedIndex=0;
                    }
                    // Item height and visible item count come from the field, so each field can
                    // size its own list.
                    this.ComboBoxValue.ItemHeight=field.ItemHeight;
                    this.ComboBoxValue.MaxDropDownItems=field.MaxDropDownItems;
                    // The drop-down is the wider of the field's width and the combo's own width.
                    if (field.DropDownWidth>this.ComboBoxValue.Width) this.ComboBoxValue.DropDownWidth=field.DropDownWidth;
                    else this.ComboBoxValue.DropDownWidth=this.ComboBoxValue.Width;
                    switch (field.ValueStyle)
                    {
                        case SearchStyle.DropDown:
                            this.ComboBoxValue.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDown;
                            this.DateTimeValue.Visible=false;
                            this.TreePanel.Visible=false;
                            this.RangePanel.Visible=false;
                            this.ComboBoxValue.Visible=true;
                            break;
                        case SearchStyle.DropDownList:
                            this.ComboBoxValue.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
                            this.DateTimeValue.Visible=false;
                            this.TreePanel.Visible=false;
                            this.RangePanel.Visible=false;
                            this.ComboBoxValue.Visible=true;
                            break;
                        case SearchStyle.Tree:
                            this.DateTimeValue.Visible=false;
                            this.ComboBoxValue.Visible=false;
                            this.TreePanel.Visible=true;
                            this.RangePanel.Visible=false;
                            // The tree choice is cleared when the field changes, so a node from
                            // another field can't be reused.
                            this.TreeText.Tag=null;
                            this.TreeText.Text="";
                            break;
                        // Other leaves every value editor as it was.
                        case SearchStyle.Other:
                            break;
                    }
                    break;
                case DataType.Date:
                    this.DateTimeValue.CustomFormat="yyyy-MM-dd";
                    this.DateTimeValue.Visible=true;
                    this.TreePanel.Visible=false;
                    this.RangePanel.Visible=false;
                    this.ComboBoxValue.Visible=false;
                    break;
                case DataType.DateTime:
                    this.DateTimeValue.CustomFormat="yyyy-MM-dd HH:mm:ss";
                    this.DateTimeValue.Visible=true;
                    this.TreePanel.Visible=false;
                    this.RangePanel.Visible=false;
                    this.ComboBoxValue.Visible=false;
                    break;
            }
        }
        private void ComboBox3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // List operators switch to RangePanel and clear its text. Any other operator restores
            // the editor for the current field's type and value style, the same way ComboBox2's
            // handler does.
            if (this.ComboBox3.Text=="包含列表" || this.ComboBox3.Text=="不包含列表")
            {
                this.DateTimeValue.Visible=false;
                this.TreePanel.Visible=false;
                this.ComboBoxValue.Visible=false;
                this.RangePanel.Visible=true;
                this.RangeText.Text="";
            }
            else if (this.ComboBox2.SelectedIndex>=0)
            {
                Field field=(Field)this.ComboBox2.Items[this.ComboBox2.SelectedIndex];
                switch (field.FieldType)
                {
                    case DataType.String:
                    case DataType.Number:
                        this.ComboBoxValue.Items.Clear();
                        if (field.Values.Count>0)
                        {
                            foreach (FieldValue value in field.Values)
                            {
                                this.ComboBoxValue.Items.Add(value.HeaderName);
                            }
                            if (field.ValueStyle==SearchStyle.DropDownList)
                                this.ComboBoxValue.SelectedIndex=0;
                        }
                        this.ComboBoxValue.ItemHeight=field.ItemHeight;
                        this.ComboBoxValue.MaxDropDownItems=field.MaxDropDownItems;
                        if (field.DropDownWidth>this.ComboBoxValue.Width) this.ComboBoxValue.DropDownWidth=field.DropDownWidth;
                        else this.ComboBoxValue.DropDownWidth=this.ComboBoxValue.Width;
                        switch (field.ValueStyle)
                        {
                            case SearchStyle.DropDown:
                                this.ComboBoxValue.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDown;
                                this.DateTimeValue.Visible=false;
                                this.TreePanel.Visible=false;
                                this.RangePanel.Visible=false;
                                this.ComboBoxValue.Visible=true;
                                break;
                            case SearchStyle.DropDownList:
                                this.ComboBoxValue.DropDownStyle=System.Windows.Forms.ComboBoxStyle.DropDownList;
                                this.DateTimeValue.Visible=false;
                                this.TreePanel.Visible=false;
                                this.RangePanel.Visible=false;
                                this.ComboBoxValue.Visible=true;
                                break;
                            case SearchStyle.Tree:
                                this.DateTimeValue.Visible=false;
                                this.ComboBoxValue.Visible=false;
                                this.RangePanel.Visible=false;
                                this.TreePanel.Visible=true;
                                this.TreeText.Tag=null;
                                this.TreeText.Text="";
                                break;
                            case SearchStyle.Other:
                                break;
                        }
                        break;
                    case DataType.Date:
                        this.DateTimeValue.CustomFormat="yyyy-MM-dd";
                        this.DateTimeValue.Visible=true;
                        this.TreePanel.Visible=false;
                        this.ComboBoxValue.Visible=false;
                        break;
                    case DataType.DateTime:
                        this.DateTimeValue.CustomFormat="yyyy-MM-dd HH:mm:ss";
                        this.DateTimeValue.Visible=true;
                        this.TreePanel.Visible=false;
                        this.ComboBoxValue.Visible=false;
                        break;
                }
            }
        }
        private void LHighSearch_Load(object sender, System.EventArgs e)
        {
            // Order matters. The default logic and operator come first, then fields, parameters
            // and finally schemes read from ProjectName with the list cleared. ComboBox3's default
            // is set while no field is chosen, so its handler changes nothing yet.
            this.DateTimeValue.Value=System.DateTime.Now;
            this.ComboBox1.SelectedIndex=0;
            this.ComboBox3.SelectedIndex=0;
            //ÏÔÊ¾×Ö¶ÎµÄÏ¸½ÚÐÅÏ¢
            ShowField();
            //ÏÔÊ¾²ÎÊýÏà¹ØÐÅÏ¢
            InitParameter();
            //³õÊ¼»¯°¸ÀýÔ¤ÀÀ
            ReadProjectName(ProjectName,true);
        }
        private void GroupView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Moves the editors over the selected row and loads them from its cells. Deselecting
            // hides them. Setting each editor can fire its change handler, which writes the same
            // value back into the row and its Field.
            if (this.GroupView.SelectedItems!=null && this.GroupView.SelectedItems.Count>0)
            {
                ShowControl(this.GroupView);
                if (this.GroupView.SelectedItems[0].SubItems[1].Text!="")
                    this.FzCheck.Checked=true;
                else
                    this.FzCheck.Checked=false;
                // InitHzField must run before HzCombo.Text is set, so the saved caption can match
                // one of the refilled items.
                InitHzField(((Field)this.GroupView.SelectedItems[0].Tag).FieldType);
                if (this.GroupView.SelectedItems[0].SubItems[2].Text=="")
                    this.HzCombo.SelectedIndex=-1;
                else
                    this.HzCombo.Text=this.GroupView.SelectedItems[0].SubItems[2].Text;
                // An empty sort cell selects index 0, the blank "no direction" entry.
                if (this.GroupView.SelectedItems[0].SubItems[3].Text=="")
                    this.OrderByCombo.SelectedIndex=0;
                else
                    this.OrderByCombo.Text=this.GroupView.SelectedItems[0].SubItems[3].Text;
                if (this.GroupView.SelectedItems[0].SubItems[4].Text=="")
                    this.NumberCombo.SelectedIndex=-1;
                else
                    this.NumberCombo.Text=this.GroupView.SelectedItems[0].SubItems[4].Text;
            }
            else
                HideControl(this.GroupView);
        }
        /// <summary>
        /// Writes the √ mark and IsGroup for the selected row. GetGroupSQL and Check read IsGroup.
        /// </summary>
        private void FzCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.GroupView.SelectedItems!=null && this.GroupView.SelectedItems.Count>0)
            {
                if (this.FzCheck.Checked)
                {
                    this.GroupView.SelectedItems[0].SubItems[1].Text="√";
                    ((Field)this.GroupView.SelectedItems[0].Tag).IsGroup=true;
                }
                else
                {
                    this.GroupView.SelectedItems[0].SubItems[1].Text="";
                    ((Field)this.GroupView.SelectedItems[0].Tag).IsGroup=false;
                }
            }
        }
        private void HzCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.GroupView.SelectedItems!=null && this.GroupView.SelectedItems.Count>0)
            {
                this.GroupView.SelectedItems[0].SubItems[2].Text=this.HzCombo.Text;
                // Index 0 is the empty entry. Any later entry stores its FieldName (SUM, AVG, MIN,
                // MAX or COUNT) as the field's FunctionName, which GetSelectSQL and GetOrderSQL
                // wrap around the field name.
                if (this.HzCombo.SelectedIndex>0)
                    ((Field)this.GroupView.SelectedItems[0].Tag).FunctionName=((Field)this.HzCombo.SelectedItem).FieldName;
                else
                    ((Field)this.GroupView.SelectedItems[0].Tag).FunctionName="";
            }
        }
        private void OrderByCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.GroupView.SelectedItems!=null && this.GroupView.SelectedItems.Count>0)
            {
                Field field=(Field)this.GroupView.SelectedItems[0].Tag;
                this.GroupView.SelectedItems[0].SubItems[3].Text=this.OrderByCombo.Text;
                // Index 1 is ascending and index 2 descending. Index 0 is blank and clears the
                // sort.
                switch (this.OrderByCombo.SelectedIndex)
                {
                    case 1:
                        field.OrderName="ASC";
                        // Giving an unsorted field a direction adds the next position to
                        // NumberCombo and selects it, which fires NumberCombo_SelectedIndexChanged
                        // to store it. With two fields already sorted, 3 is added and assigned.
                        if (field.OrderNumber==0)
                        {
                            this.NumberCombo.Items.Add(this.NumberCombo.Items.Count+1);
                            this.NumberCombo.SelectedIndex=this.NumberCombo.Items.Count-1;
                        }
                        break;
                    case 2:
                        field.OrderName="DESC";
                        if (field.OrderNumber==0)
                        {
                            this.NumberCombo.Items.Add(this.NumberCombo.Items.Count+1);
                            this.NumberCombo.SelectedIndex=this.NumberCombo.Items.Count-1;
                        }
                        break;
                    default:
                        // Clearing a sorted field removes the highest position and deselects. If
                        // the field held that last position it is cleared here first, with
                        // OrderNumber 0, so the NumberCombo handler shifts nothing. Otherwise the
                        // handler closes the gap: with fields at 1, 2 and 3, clearing the one at 2
                        // moves it to 1 and the field at 3 to 2, and then it is reset to 0.
                        if (field.OrderName!="")
                        {
                            if (this.NumberCombo.SelectedIndex==this.NumberCombo.Items.Count-1)
                            {
                                this.GroupView.SelectedItems[0].SubItems[4].Text="";
                                field.OrderName="";
                                field.OrderNumber=0;
                            }
                            this.NumberCombo.Items.RemoveAt(this.NumberCombo.Items.Count-1);
                            this.NumberCombo.SelectedIndex=-1;
                        }
                        break;
                }
            }
        }
        private void NumberCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.GroupView.SelectedItems!=null && this.GroupView.SelectedItems.Count>0)
            {
                // newNumber is SelectedIndex+1, so no selection gives 0.
                int oldNumber=((Field)this.GroupView.SelectedItems[0].Tag).OrderNumber;
                int newNumber=this.NumberCombo.SelectedIndex+1;
                this.GroupView.SelectedItems[0].SubItems[4].Text=this.NumberCombo.Text;
                // Shifting happens only when an already-sorted field changes position. Moving from
                // 1 to 3 lowers positions 1..3 by one (the moved field briefly to 0) before it
                // takes 3, so the fields at 2 and 3 become 1 and 2. Moving from 3 to 1 raises
                // positions 1..3 instead.
                if (oldNumber!=0 && oldNumber!=newNumber)
                {
                    if (newNumber==0)
                    {
                        // Removing a field's position lowers everything at or after it by one,
                        // keeping positions in a run from 1 with no gaps.
                        foreach (System.Windows.Forms.ListViewItem item in this.GroupView.Items)
                        {
                            Field field=(Field)item.Tag;
                            if (field.OrderNumber!=0 && field.OrderNumber>=oldNumber)
                            {
                                field.OrderNumber-=1;
                                item.SubItems[4].Text=field.OrderNumber.ToString();
                            }
                        }
                    }
                    else if (oldNumber<newNumber)
                    {
                        foreach (System.Windows.Forms.ListViewItem item in this.GroupView.Items)
                        {
                            Field field=(Field)item.Tag;
                            if (field.OrderNumber!=0 && field.OrderNumber>=oldNumber && field.OrderNumber<=newNumber)
                            {
                                field.OrderNumber-=1;
                                item.SubItems[4].Text=field.OrderNumber.ToString();
                            }
                        }
                    }
                    else
                    {
                        foreach (System.Windows.Forms.ListViewItem item in this.GroupView.Items)
                        {
                            Field field=(Field)item.Tag;
                            if (field.OrderNumber!=0 && field.OrderNumber>=newNumber && field.OrderNumber<=oldNumber)
                            {
                                field.OrderNumber+=1;
                                item.SubItems[4].Text=field.OrderNumber.ToString();
                            }
                        }
                    }
                }
                // No selection means unsorted, so the field's direction and position are cleared.
                if (this.NumberCombo.SelectedIndex==-1)
                {
                    ((Field)this.GroupView.SelectedItems[0].Tag).OrderName="";
                    ((Field)this.GroupView.SelectedItems[0].Tag).OrderNumber=0;
                    this.GroupView.SelectedItems[0].SubItems[4].Text="";
                }
                else
                {
                    ((Field)this.GroupView.SelectedItems[0].Tag).OrderNumber=newNumber;
                    this.GroupView.SelectedItems[0].SubItems[4].Text=newNumber.ToString();
                }
            }
        }
        private void GroupView_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            try
            {
                // Keeps IsSelect in step with the check box.
                if (e.NewValue==System.Windows.Forms.CheckState.Checked)
                    ((Field)this.GroupView.Items[e.Index].Tag).IsSelect=true;
                else
                    ((Field)this.GroupView.Items[e.Index].Tag).IsSelect=false;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this,ex.Message,"错误",
                    System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
                // Restoring the current value cancels the check change if updating the Field
                // failed.
                e.NewValue=e.CurrentValue;
            }
        }
        private void GroupView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Clicking the first header selects every field, and clicking the second groups every
            // field. Other headers do nothing, and there is no matching clear-all.
            switch (e.Column)
            {
                case 0:
                    foreach (System.Windows.Forms.ListViewItem item in this.GroupView.Items)
                    {
                        // Setting Checked also fires GroupView_ItemCheck, which sets IsSelect as
                        // well.
                        item.Checked=true;
                        ((Field)item.Tag).IsSelect=true;
                    }
                    break;
                case 1:
                    foreach (System.Windows.Forms.ListViewItem item in this.GroupView.Items)
                    {
                        item.SubItems[1].Text="√";
                        ((Field)item.Tag).IsGroup=true;
                    }
                    break;
            }
        }
        private void ProjectView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any selection change, including deselection, goes through ShowProjectName, which
            // only reloads the rows when a scheme is selected.
            ShowProjectName();
        }
        private void ProjectView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The Delete key removes the selected scheme after confirmation, the same as the
            // toolbar button.
            if (e.KeyCode==System.Windows.Forms.Keys.Delete) DelProjectName();
        }
        private void VoucherToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // Buttons are matched by reference. The separator matches none and does nothing.
            if (e.Button==this.TSaveButton)
                SaveProjectName(ProjectName);
            else if (e.Button==this.TDelButton)
                DelProjectName();
            else if (e.Button==this.TInButton)
                InData();
            else if (e.Button==this.TOutButton)
                OutData();
        }
        /// <summary>
        /// The editor follows the selected parameter row and is hidden when nothing is selected.
        /// </summary>
        private void ParameterView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ParameterView.SelectedItems!=null && this.ParameterView.SelectedItems.Count>0)
            {
                ShowControl(this.ParameterView);
            }
            else
                HideControl(this.ParameterView);
        }
        private void ParameterView_Click(object sender, System.EventArgs e)
        {
            // Clicking the row focuses whichever editor is showing. The text is fully selected so
            // typing replaces it.
            if (this.ParameterText.Visible)
            {
                this.ParameterText.Focus();
                this.ParameterText.SelectAll();
            }
            if (this.ParameterDateTime.Visible) this.ParameterDateTime.Focus();
        }
        private void ParameterText_TextChanged(object sender, System.EventArgs e)
        {
            // A numeric parameter cleared to blank becomes "0". Setting Text re-enters this
            // handler once with "0". The value is stored as text in both the Parameter and the
            // cell. A selected row is needed, which holds while the text box is showing.
            if (this.ParameterText.Text.Trim()=="" && Parameters[this.ParameterView.SelectedItems[0].Index].Type==DataType.Number)
                this.ParameterText.Text="0";
            Parameters[this.ParameterView.SelectedItems[0].Index].Value=this.ParameterText.Text;
            this.ParameterView.SelectedItems[0].SubItems[1].Text=this.ParameterText.Text;
        }
        private void ParameterDateTime_ValueChanged(object sender, System.EventArgs e)
        {
            // Stores the picked value as text in the shape the picker shows, yyyy-MM-dd or
            // yyyy-MM-dd HH:mm:ss, in both the cell and the Parameter.
            if (this.ParameterView.SelectedItems.Count>0)
            {
                switch (Parameters[this.ParameterView.SelectedItems[0].Index].Type)
                {
                    case DataType.Date:
                        this.ParameterView.SelectedItems[0].SubItems[1].Text=this.ParameterDateTime.Value.ToString("yyyy-MM-dd");
                        Parameters[this.ParameterView.SelectedItems[0].Index].Value=this.ParameterDateTime.Value.ToString("yyyy-MM-dd");
                        break;
                    case DataType.DateTime:
                        this.ParameterView.SelectedItems[0].SubItems[1].Text=this.ParameterDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                        Parameters[this.ParameterView.SelectedItems[0].Index].Value=this.ParameterDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                }
            }
        }
        #endregion
        #region ·½°¸Ïà¹Øº¯Êý
        /// <summary>
        /// ÅÐ¶Ï·½°¸Éè¶¨ÊÇ·ñÕýÈ·
        /// </summary>
        private void Check()
        {
            // Applies two rules and throws on the first one broken. The first checks the brackets,
            // and the second checks that aggregate and plain columns are not mixed.
            bool isGroup=false;
            bool isNormal=false;
            int count=0;
            foreach (object o in this.WhereView.Items)
            {
                System.Windows.Forms.ListViewItem item=(System.Windows.Forms.ListViewItem)o;
                // Adds left-bracket text length minus right-bracket text length over all rows.
                // Rows with "((" and ")" and with "" and ")" give 2-1+0-1 = 0. Every character
                // counts, whatever it is.
                count+=item.SubItems[1].Text.Length-item.SubItems[5].Text.Length;
            }
            if (count!=0) throw new System.Exception("条件中括号不对称！");
            foreach (object o in this.GroupView.Items)
            {
                System.Windows.Forms.ListViewItem item=(System.Windows.Forms.ListViewItem)o;
                Field field=(Field)item.Tag;
                // A field with an aggregate that is selected or sorted marks the query as
                // aggregated.
                if ((field.IsSelect && field.FunctionName!="") || (field.FunctionName!="" && field.OrderName!=""))
                {
                    isGroup=true;
                }
                // A selected field that is neither grouped nor aggregated is a plain column.
                if (!field.IsGroup && field.IsSelect && field.FunctionName=="")
                {
                    isNormal=true;
                }
                // So is an unselected, ungrouped, unaggregated field that is only used for
                // sorting. Plain columns can't be mixed with aggregates unless they are grouped,
                // so having both throws.
                if (!field.IsGroup && !field.IsSelect && field.FunctionName=="" && field.OrderName!="")
                {
                    isNormal=true;
                }
            }
            if ((isGroup) && (isNormal))
            {
                throw new System.Exception("条件设置错误！");
            }
        }
        public string GetXmlString()
        {
            // Writes the current rows in the scheme file layout as one project named 默认筛选 (default
            // filter), so ShowXmlString can reload them. The ArrayList-per-scheme list in
            // ProjectView is not involved.
            System.IO.MemoryStream ms=new System.IO.MemoryStream();
            System.Xml.XmlTextWriter writer=
                new System.Xml.XmlTextWriter(ms,System.Text.Encoding.UTF8);
            writer.Formatting=System.Xml.Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("Filter");
            writer.WriteAttributeString("Version","1.0");
            writer.WriteStartElement("Project");
            writer.WriteAttributeString("Name","默认筛选");
            foreach (System.Windows.Forms.ListViewItem WhereViewItem in this.WhereView.Items)
            {
                writer.WriteStartElement("Field");
                writer.WriteStartElement("Logic");
                writer.WriteString(WhereViewItem.SubItems[0].Text);
                writer.WriteEndElement();
                writer.WriteStartElement("LeftBracket");
                writer.WriteString(WhereViewItem.SubItems[1].Text);
                writer.WriteEndElement();
                writer.WriteStartElement("HeaderName");
                writer.WriteString(WhereViewItem.SubItems[2].Text);
                writer.WriteEndElement();
                writer.WriteStartElement("Operation");
                writer.WriteString(WhereViewItem.SubItems[3].Text);
                writer.WriteEndElement();
                writer.WriteStartElement("Value");
                writer.WriteString(WhereViewItem.SubItems[4].Text);
                writer.WriteEndElement();
                writer.WriteStartElement("Tag");
                writer.WriteString((string)WhereViewItem.Tag);
                writer.WriteEndElement();
                writer.WriteStartElement("RightBracket");
                writer.WriteString(WhereViewItem.SubItems[5].Text);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
            ms.Close();
            // ToArray still works after the MemoryStream is closed. The decoded text is trimmed
            // before it is returned.
            return System.Text.Encoding.UTF8.GetString(ms.ToArray()).Trim();
        }
		public void ShowXmlString(string xmlString)
		{
			// An empty string leaves the rows as they are. Otherwise the rows are replaced by
			// every Field under any Project element, parsed the same way as ReadProjectName.
			// Malformed XML throws to the caller, and rows are added without alternating
			// backgrounds.
			if (xmlString!="")
			{
				System.Xml.XmlTextReader reader=new System.Xml.XmlTextReader(new System.IO.StringReader(xmlString));
				reader.DtdProcessing=System.Xml.DtdProcessing.Ignore;
				this.WhereView.Items.Clear();
				while (reader.Read())
				{
					if (reader.Name=="Project" && reader.NodeType!=System.Xml.XmlNodeType.EndElement)
					{
						while (reader.Read())
						{
							if (reader.Name=="Project" && reader.NodeType==System.Xml.XmlNodeType.EndElement)
							{
								break;
							}
							if (reader.Name=="Field" && reader.NodeType!=System.Xml.XmlNodeType.EndElement)
							{
								string[] items=new string[this.WhereView.Columns.Count];
								System.Windows.Forms.ListViewItem WhereViewItem=new System.Windows.Forms.ListViewItem(items);
								WhereViewItem.ImageIndex=1;
								while (reader.Read())
								{
									if (reader.Name=="Field" && reader.NodeType==System.Xml.XmlNodeType.EndElement)
									{
										break;
									}
									switch (reader.Name)
									{
										case "Logic":
											WhereViewItem.SubItems[0].Text=reader.ReadString();
											break;
										case "LeftBracket":
											WhereViewItem.SubItems[1].Text=reader.ReadString();
											break;
										case "HeaderName":
											WhereViewItem.SubItems[2].Text=reader.ReadString();
											break;
										case "Operation":
											WhereViewItem.SubItems[3].Text=reader.ReadString();
											break;
										case "Value":
											WhereViewItem.SubItems[4].Text=reader.ReadString();
											break;
										case "RightBracket":
											WhereViewItem.SubItems[5].Text=reader.ReadString();
											break;
										case "Tag":
											WhereViewItem.Tag=reader.ReadString();
											break;
									}
								}
								this.WhereView.Items.Add(WhereViewItem);
							}
						}
					}
				}
			}

		}
		/// <summary>
		/// È¡Select SQL Óï¾ä
		/// </summary>
		public string GetSelectSQL()
		{
			// Builds a comma list of the selected fields in Fields order, with no SELECT keyword,
			// or an empty string when nothing is selected.
			string strSql="";
			foreach (Field field in this.Fields)
			{
				if (field.IsSelect)
				{
					if (strSql.Length>0) strSql+=",";
					// An aggregated field always gets an alias, its own name when none is set: SUM
					// on Amount gives SUM(Amount) AS Amount. A plain field gets AS only when it
					// has an alias.
					if (field.FunctionName!="")
					{
						strSql=strSql+field.FunctionName+"("+field.FieldName+")";
						if (field.AliasName!="")
							strSql=strSql+" AS "+field.AliasName;
						else
							strSql=strSql+" AS "+field.FieldName;
					}
					else
					{
						if (field.AliasName!="")
							strSql=strSql+field.FieldName+" AS "+field.AliasName;
						else
							strSql+=field.FieldName;
					}
				}
			}
			return strSql;
		}
		/// <summary>
		/// È¡ Where SQL Óï¾ä
		/// </summary>
		public string GetWhereSQL()
		{
			// Joins each row's stored fragment, with " and " or " or " in front from its logic
			// caption (并且 and, 或者 or). Rows A, then "and" B, then "or" C give "A and B or C".
			// SQL's own precedence applies unless brackets were entered. There is no WHERE
			// keyword, and the result is empty when there are no rows.
			string strSql="";
			foreach(System.Windows.Forms.ListViewItem item in this.WhereView.Items)
			{
				// The first row's blank logic matches neither case, so nothing goes before it.
				switch(item.SubItems[0].Text)
				{
						//´óÐ¡¶Ô±ÈÐèÒªÓÃÔªËØÀàÐÍÀ´×öÅÐ¶Ï
					case "或者":
						strSql+=" or ";
						break;
					case "并且":
						strSql+=" and ";
						break;
				}
				strSql+=(string)item.Tag;
			}
			return strSql;
		}
		/// <summary>
		/// È¡Group SQL Óï¾ä
		/// </summary>
		public string GetGroupSQL()
		{
			// Builds a comma list of IsGroup field names in Fields order, e.g. Dept,Year, with no
			// GROUP BY keyword.
			string strSql="";
			foreach (Field field in this.Fields)
			{
				if (field.IsGroup)
				{
					if (strSql.Length>0) strSql+=",";
					strSql+=field.FieldName;
				}
			}
			return strSql;
		}
		/// <summary>
		/// È¡Order SQL Óï¾ä
		/// </summary>
		public string GetOrderSQL()
		{
			// Counts fields that have a direction, on the rule that positions run 1..n with no
			// gaps, as the NumberCombo handlers keep them. Positions are then written out in
			// order, with aggregated fields as FUNC(name). Amount with SUM, descending, at 1 and
			// Dept ascending at 2 give SUM(Amount) DESC,Dept ASC.
			string strSql="";
			//È¡×î´óµÄÅÅÐòÐòºÅ
			int MaxNumber=0;
			foreach (Field field in this.Fields)
			{
				if (field.OrderName!="")
					MaxNumber++;
			}
			//Ñ°ÕÒ¸÷¸öÅÅÐòÐòºÅ
			for (int i=1;i<=MaxNumber;i++)
			{
				foreach (Field field in this.Fields)
				{
					if (field.OrderNumber==i)
					{
						if (strSql.Length>0) strSql+=",";
						if (field.FunctionName!="")
							strSql=strSql+field.FunctionName+"("+field.FieldName+") "+field.OrderName;
						else
							strSql=strSql+field.FieldName+" "+field.OrderName;
					}
				}
			}
			return strSql;
		}
        #endregion
        #endregion
    }
}
