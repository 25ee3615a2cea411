/*
 * Loads export-goods declaration rows from a chosen sheet of an .xls workbook into one of two
 * checkbox list views, lets the user check rows, and saves each checked row through a Server built
 * for the company code. The selected tab picks the path: index 0 is the simplified tab (tabPage2
 * is added first), which keeps only invoice and declaration numbers and hands each pair to
 * HwckRobot to build the record, while the full tab resolves commodity codes, currency and
 * exchange rates while loading and builds the record field by field. Loading starts from the file
 * button through a BackgroundWorker that marshals straight back to the UI thread while a wait
 * dialog is modal. On the full tab, a mouse-down records the clicked column so the following click
 * or selection change can float the commodity-code combo box over that cell. Saved rows are
 * removed, failed rows turn red with the error text, and the form closes with OK once its list is
 * empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Belsadex.Common;
using Belsadex.Robot;
using Belsadex.Service;
using JalteRel.WinForm;
using Belsadex.Tssb;

namespace TaxRefundTools
{
    /// <summary>
    /// 用于从Excel文件中导入出口货物申报数据
    /// </summary>
    public class HwckImportForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sales-recording date copied into every saved record and, when HlMode is "0", the month
        /// used for exchange-rate lookups; the constructor overrides the designer's default value.
        /// </summary>
        private System.Windows.Forms.DateTimePicker jxs_date;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Declaration year-month typed by the user (at most 6 characters), copied as text into
        /// each saved record or into the robot.
        /// </summary>
        private System.Windows.Forms.TextBox sb_ym;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox ExcelFileName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Full-data list on tabPage1; its column order must match TableItemIndex, because
        /// ShowExcelData and Save both address subitems by those ordinals.
        /// </summary>
        private System.Windows.Forms.ListView DataView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader6;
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
        /// <summary>
        /// Commodity-code picker that ShowControl re-parents into DataView and places over the
        /// commodity-code cell; hidden until that column is clicked.
        /// </summary>
        private JalteRel.WinForm.ComboBox cmcode;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Starting row; ShowExcelData begins at DataTable index rowNum − 1, so the default of 2
        /// starts at index 1 of the rows read below the header.
        /// </summary>
        private System.Windows.Forms.NumericUpDown rowNum;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        /// <summary>
        /// Starts the load, but its DoWork only invokes ShowExcelData back onto the UI thread, so
        /// the reading itself runs on the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Simplified list on tabPage2, which is tab index 0; only subitems 1 (invoice) and 2
        /// (declaration number) feed Save1, and subitem 3 receives error text.
        /// </summary>
        private System.Windows.Forms.ListView DataView1;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ColumnHeader columnHeader40;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.ToolStripStatusLabel DataStatusLabel1;
        /// <summary>
        /// Worksheet name without the trailing "$", which ShowExcelData appends when building the
        /// query.
        /// </summary>
        private System.Windows.Forms.TextBox SheetName;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Data access for the company code given to the constructor; supplies the commodity,
        /// currency, rate and business-type lookups and SaveTssb_sc.
        /// </summary>
        private Belsadex.Common.Server serverobj;
        /// <summary>
        /// Modal wait dialog shown by button1_Click and disposed by
        /// backgroundWorker1_RunWorkerCompleted, which ends its ShowDialog.
        /// </summary>
        private WaitForm waitobj;
        /// <summary>
        /// Configuration row loaded by ShowExcelData or lazily by Save1; its HlMode value decides
        /// which month exchange rates are taken from.
        /// </summary>
        private System.Data.DataRow config;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is true only on an explicit Dispose call; on the finalizer path managed
            // components must not be touched, so only the base call runs.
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
            this.jxs_date = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ExcelFileName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.DataView = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.DataView1 = new System.Windows.Forms.ListView();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.DataStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.SheetName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rowNum)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // jxs_date
            // 
            this.jxs_date.CustomFormat = "yyyy-MM-dd";
            this.jxs_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.jxs_date.Location = new System.Drawing.Point(208, 8);
            this.jxs_date.Name = "jxs_date";
            this.jxs_date.Size = new System.Drawing.Size(96, 21);
            this.jxs_date.TabIndex = 3;
            this.jxs_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(132, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "记销售日期：";
            // 
            // sb_ym
            // 
            this.sb_ym.Location = new System.Drawing.Point(72, 8);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(48, 21);
            this.sb_ym.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "申报年月：";
            // 
            // ExcelFileName
            // 
            this.ExcelFileName.Location = new System.Drawing.Point(392, 40);
            this.ExcelFileName.MaxLength = 6;
            this.ExcelFileName.Name = "ExcelFileName";
            this.ExcelFileName.ReadOnly = true;
            this.ExcelFileName.Size = new System.Drawing.Size(472, 21);
            this.ExcelFileName.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "起始行号：";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(864, 40);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 10;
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
            this.DataView.CheckBoxes = true;
            this.DataView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader9,
            this.columnHeader4,
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader10,
            this.columnHeader20,
            this.columnHeader11,
            this.columnHeader2,
            this.columnHeader7,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader12,
            this.columnHeader17,
            this.columnHeader6,
            this.columnHeader13,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader14,
            this.columnHeader8});
            this.DataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataView.FullRowSelect = true;
            this.DataView.GridLines = true;
            this.DataView.HideSelection = false;
            this.DataView.Location = new System.Drawing.Point(3, 3);
            this.DataView.MultiSelect = false;
            this.DataView.Name = "DataView";
            this.DataView.Size = new System.Drawing.Size(866, 336);
            this.DataView.TabIndex = 9;
            this.DataView.UseCompatibleStateImageBehavior = false;
            this.DataView.View = System.Windows.Forms.View.Details;
            this.DataView.SelectedIndexChanged += new System.EventHandler(this.DataView_SelectedIndexChanged);
            this.DataView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataView_MouseDown);
            this.DataView.Click += new System.EventHandler(this.DataView_Click);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "序号";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "出口发票号码";
            this.columnHeader9.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "出口日期";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader4.Width = 80;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "报关单号码";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "核销单号码";
            this.columnHeader3.Width = 90;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "代理证明号码";
            this.columnHeader10.Width = 90;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "单证不齐标志";
            this.columnHeader20.Width = 90;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "申报商品代码";
            this.columnHeader11.Width = 90;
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
            // columnHeader12
            // 
            this.columnHeader12.Text = "原币币别";
            this.columnHeader12.Width = 90;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "原币金额";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 90;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "原币汇率";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 90;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "美元汇率";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 90;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "进料登记册号码";
            this.columnHeader18.Width = 140;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "业务类型";
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "备注";
            this.columnHeader14.Width = 90;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "状态";
            // 
            // button6
            // 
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
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(3, 339);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(866, 24);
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
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.Normal;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new System.Drawing.Point(552, 56);
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.OnlyText;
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
            this.label4.Location = new System.Drawing.Point(132, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "工作表名称：";
            // 
            // rowNum
            // 
            this.rowNum.Location = new System.Drawing.Point(72, 40);
            this.rowNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rowNum.Name = "rowNum";
            this.rowNum.Size = new System.Drawing.Size(48, 21);
            this.rowNum.TabIndex = 5;
            this.rowNum.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // button7
            // 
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
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(8, 72);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(880, 392);
            this.tabControl1.TabIndex = 18;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.DataView);
            this.tabPage1.Controls.Add(this.statusStrip1);
            this.tabPage1.Controls.Add(this.cmcode);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(872, 366);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "完整数据项";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.DataView1);
            this.tabPage2.Controls.Add(this.statusStrip2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(872, 366);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "简化数据项";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // DataView1
            // 
            this.DataView1.CheckBoxes = true;
            this.DataView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader24,
            this.columnHeader40});
            this.DataView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataView1.FullRowSelect = true;
            this.DataView1.GridLines = true;
            this.DataView1.HideSelection = false;
            this.DataView1.Location = new System.Drawing.Point(3, 3);
            this.DataView1.MultiSelect = false;
            this.DataView1.Name = "DataView1";
            this.DataView1.Size = new System.Drawing.Size(866, 336);
            this.DataView1.TabIndex = 11;
            this.DataView1.UseCompatibleStateImageBehavior = false;
            this.DataView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "序号";
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "出口发票号码";
            this.columnHeader22.Width = 100;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "报关单号码";
            this.columnHeader24.Width = 150;
            // 
            // columnHeader40
            // 
            this.columnHeader40.Text = "状态";
            // 
            // statusStrip2
            // 
            this.statusStrip2.AutoSize = false;
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataStatusLabel1});
            this.statusStrip2.Location = new System.Drawing.Point(3, 339);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(866, 24);
            this.statusStrip2.TabIndex = 12;
            this.statusStrip2.Text = "statusStrip2";
            // 
            // DataStatusLabel1
            // 
            this.DataStatusLabel1.Name = "DataStatusLabel1";
            this.DataStatusLabel1.Size = new System.Drawing.Size(0, 19);
            // 
            // SheetName
            // 
            this.SheetName.Location = new System.Drawing.Point(208, 40);
            this.SheetName.MaxLength = 6;
            this.SheetName.Name = "SheetName";
            this.SheetName.Size = new System.Drawing.Size(96, 21);
            this.SheetName.TabIndex = 7;
            this.SheetName.Text = "Sheet1";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(317, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "数据源文件：";
            // 
            // HwckImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(897, 504);
            this.Controls.Add(this.SheetName);
            this.Controls.Add(this.ExcelFileName);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.rowNum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.jxs_date);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HwckImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "出口货物申报数据导入";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rowNum)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
        /// <summary>
        /// Designer container, null-checked in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Company code passed to HwckRobot in Save1; the same value built serverobj.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Last mouse-down position in DataView client coordinates.
        /// </summary>
        private Point MousePoint = new Point(0, 0);
        /// <summary>
        /// Written by DataView_MouseDown before the Click and SelectedIndexChanged handlers read it
        /// in ShowControl.
        /// </summary>
        private int ColIndex = 0;    //当前列
        /// <summary>
        /// Index of the selected row, recorded by ShowControl.
        /// </summary>
        private int RowIndex = 0;    //当前行

        /// <summary>
        /// From day 16 on, the first of the month plus one month minus one day gives this month's
        /// last day; on days 1 to 15, the first of the month minus one day gives the previous
        /// month's last day, so day 10 of any month yields the last day of the month before.
        /// </summary>
        public HwckImportForm(string cpcode)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            this.cpcode = cpcode;
            serverobj = new Server(cpcode);

            // 记销售日期默认取本月末（下半月）或上月末（上半月）
            if (DateTime.Now.Day > 15)
                jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
            else
                jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
        }

        #region 查询条件中的字符串转义
        /// <summary>
        /// Doubles each single quote so a value can sit inside the quoted literals of the lookup
        /// filters; "a'b" becomes "a''b", and null passes through as null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region 判断光标是否落在开姓单元格上
        /// <summary>
        /// Treats a point as being on the row's checkbox when it lies within 16 pixels of the first
        /// item's left edge; subtracting that edge allows for horizontal scrolling. An empty list
        /// returns false, since there is no item rectangle to measure from.
        /// </summary>
        private bool IsImage(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return false;
            Rectangle rc = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= rc.X;
            if (point.X > 16)
                return false;
            return true;
        }
        #endregion

        #region 返回ListView指定点坐标所在列的索引
        /// <summary>
        /// Adds column widths in collection order until the running total passes the point's X,
        /// measured from the first item's left edge so horizontal scrolling is allowed for. With
        /// widths 60, 100 and 80, X = 150 fails 60 and passes 160, returning 1; X past every column
        /// returns the last index, and an empty list returns 0.
        /// </summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return 0;
            int ColumnWidth = 0;
            Rectangle rc = lv.GetItemRect(0);
            point.X -= rc.X;
            for (int k = 0; k < lv.Columns.Count; k++)
            {
                ColumnWidth += lv.Columns[k].Width;
                if (point.X < ColumnWidth)
                    return k;
            }
            return lv.Columns.Count - 1;
        }
        #endregion

        #region 取得控件高度和宽度
        /// <summary>
        /// Sizes an editor to the cell: the column width plus X and the selected row's height plus
        /// Y, with column 0 reduced by 16 pixels so the checkbox stays uncovered. Requires a
        /// selected item, since it reads SelectedItems[0].
        /// </summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] w = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++) w[i] = lv.Columns[i].Width;
            Rectangle rcitem = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);//获取光标所在列的行信息
            rcitem.Y -= 2;
            if (index == 0)
                return new Size(w[0] + X - 16, rcitem.Height + Y);
            else
                return new Size(w[index] + X, rcitem.Height + Y);
        }
        #endregion

        #region 返回控件位置
        /// <summary>
        /// Places an editor at the selected row's top minus 2 plus Y, and at the row's left plus
        /// the widths of all earlier columns plus X. For column 2 with earlier widths 60 and 100,
        /// row left 0 and X = -1, it starts at 159. Column 0 is instead shifted 16 pixels right
        /// past the checkbox.
        /// </summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] w = new int[lv.Columns.Count];
            Point point = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++) w[i] = lv.Columns[i].Width;
            Rectangle rc = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);//获取光标所在列的行信息
            rc.Y -= 2;
            if (index == 0)  //如果是第一列
            {
                return new Point(rc.Left + X + 16, rc.Y + Y);
            }
            for (int i = 0; i < index; i++) point.X += w[i];
            point.X += rc.Left + X;
            point.Y = rc.Y + Y;
            return point;
        }
        #endregion

        #region 从ListView中删除一行信息
        /// <summary>
        /// Removes both the TssbInfo carried by the row's VoucherListViewItem and the row itself,
        /// so the row must be of that type; an index at or past the item count is ignored.
        /// </summary>
        private void RemoveItem(ListView lv, int index)
        {
            if (index < lv.Items.Count)
            {
                ((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
                lv.Items[index].Remove();
            }
        }
        #endregion

        #region 选择指定的申报表用于批量处理
        /// <summary>
        /// Applies one checkbox action to every row of the list on the current tab: 1 checks, 2
        /// inverts, 3 clears, any other value does nothing. Tab index 0 is the simplified tab,
        /// hence DataView1.
        /// </summary>
        private void SelectItem(int type)
        {
            // This local shadows the DataView field for the rest of the method.
            ListView DataView;
            if (tabControl1.SelectedIndex == 0)
                DataView = this.DataView1;
            else
                DataView = this.DataView;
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
        #endregion

        #region 控制下拉菜单控件的显示
        /// <summary>
        /// Hides the combo first, so it disappears whenever the selection moves or another column
        /// is clicked. For the selected row it scrolls the row into view and records RowIndex, and
        /// only when the last mouse-down hit the commodity-code column does it reload candidates
        /// from the row's declared code and export date, lay the combo over that cell and preselect
        /// the row's current code and name.
        /// </summary>
        private void ShowControl()
        {
            cmcode.Visible = false;
            if (DataView.SelectedItems.Count > 0)
            {
                DataView.SelectedItems[0].EnsureVisible();
                RowIndex = DataView.SelectedItems[0].Index;
                ListViewItem item = DataView.SelectedItems[0];
                switch (ColIndex)
                {
                    case (int)TableItemIndex.cmcode:
                        GetCmcode(item.SubItems[(int)TableItemIndex.sbcmcode].Text, Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text));
                        cmcode.Location = GetControlLocation(DataView, ColIndex, -1, 0);
                        cmcode.Size = GetControlSize(DataView, ColIndex, 3, 0);
                        // Parenting the combo to DataView makes its location relative to the
                        // list's client area, which is where GetControlLocation measures.
                        DataView.Controls.Add(cmcode);
                        cmcode.Visible = true;
                        cmcode.Focus();
                        cmcode.SelectedItem = new ItemStruct(0, item.SubItems[(int)TableItemIndex.cmcode].Text, item.SubItems[(int)TableItemIndex.cmname].Text);
                        break;
                }
            }
        }
        #endregion

        #region 获取指定ＨＳ编码
        /// <summary>
        /// Fills the combo with codes that have bcflag '*', start with the given prefix, and have
        /// start and end dates covering lj_date; the # delimiters are Jet date literals. If nothing
        /// matches it retries with the first 8 characters when the code is longer than 8, then the
        /// first 6 when longer than 6, so a 10-character code may try prefixes of 10, 8 and 6. The
        /// parameter shadows the field, so this.cmcode is the combo.
        /// </summary>
        private void GetCmcode(string cmcode, DateTime lj_date)
        {
            try
            {
                DataTable data = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + SqlEscape(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
                if (data.Rows.Count == 0 && cmcode.Length > 8)
                {
                    data = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + SqlEscape(cmcode.Substring(0, 8)) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
                }
                if (data.Rows.Count == 0 && cmcode.Length > 6)
                {
                    data = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + SqlEscape(cmcode.Substring(0, 6)) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
                }
                // Clearing only after the queries succeed means a failed query leaves the previous
                // candidates in place.
                this.cmcode.Items.Clear();
                foreach (DataRow dr in data.Rows)
                {
                    this.cmcode.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 从Excel中导入申报数据
        /// <summary>
        /// Reads the whole sheet through the Jet OLE DB provider; HDR=Yes makes the first sheet row
        /// the column names and IMEX=1 reads mixed-type columns as text. Sheet columns are then
        /// taken by position, not by header name. Any exception, such as a missing sheet, an
        /// unparsable date or number, or an unknown currency, stops the load at that row, shows the
        /// message and leaves ExcelFileName unchanged.
        /// </summary>
        private void ShowExcelData()
        {
            try
            {
                int i = 0;
                int y = 0;
                int k = 0;
                int invalid = 0;
                // 从Excel文件取得数据
                string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;"
                        + "Data Source=" + openFileDialog1.FileName + ";" +
                        "Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                OleDbConnection conn = new OleDbConnection(connStr);
                conn.Open();
                string strSql = "";
                OleDbDataAdapter oleda = null;
                // The "$" suffix is how Jet names a whole worksheet as a table.
                strSql = String.Format("select * from [{0}$]", SheetName.Text);
                // The adapter is built from the connection string rather than conn, so Fill uses a
                // connection of its own.
                oleda = new OleDbDataAdapter(strSql, connStr);
                DataTable ds = new DataTable();
                oleda.Fill(ds);
                conn.Close();

                // Reloaded on every load so HlMode reflects the current configuration.
                config = Server.GetConfiguration();
                // Index 0 is tabPage2, the simplified view, because it was added to the tab
                // control first.
                if (tabControl1.SelectedIndex == 0)
                {
                    DataView1.Items.Clear();
                    DataView1.BeginUpdate();
                    k = 1;
                    // With the default rowNum of 2 and HDR=Yes, i starts at 1, the second row
                    // under the header.
                    for (i = (int)rowNum.Value - 1; i < ds.Rows.Count; i++)
                    {
                        string[] temp = new string[DataView.Columns.Count];
                        //序号
                        temp[0] = k.ToString();
                        //出口发票号码
                        temp[1] = Convert.ToString(ds.Rows[i][1]);
                        //报关单号码
                        temp[2] = Convert.ToString(ds.Rows[i][2]);
                        //错误提示
                        temp[3] = "";
                        ListViewItem item = new ListViewItem(temp);
                        // The count before adding is even for the 1st, 3rd, 5th row, so those rows
                        // are shaded.
                        if (DataView1.Items.Count % 2 == 0) item.BackColor = Color.WhiteSmoke;
                        DataView1.Items.Add(item);
                        k++;
                    }
                    DataView1.EndUpdate();
                }
                else
                {
                    DataView.Items.Clear();
                    DataView.BeginUpdate();
                    k = 1;
                    for (i = (int)rowNum.Value - 1; i < ds.Rows.Count; i++)
                    {
                        // Set when the commodity code does not resolve to exactly one match; it
                        // drives the red colour and a Tag of 0.
                        bool HaveInvalidData = false;
                        string[] temp = new string[DataView.Columns.Count];
                        //序号
                        temp[0] = k.ToString();
                        //出口发票号码
                        temp[1] = Convert.ToString(ds.Rows[i][1]);
                        //出口日期
                        temp[2] = Convert.ToDateTime(ds.Rows[i][3]).ToString("yyyy-MM-dd");
                        //报关单号码
                        temp[3] = Convert.ToString(ds.Rows[i][2]);
                        //核销单号码
                        temp[4] = Convert.ToString(ds.Rows[i][4]);
                        //代理证明号码
                        temp[5] = Convert.ToString(ds.Rows[i][5]);
                        //申报商品代码
                        temp[7] = Convert.ToString(ds.Rows[i][6]);
                        //查找对应的海关HS编码
                        DataTable tempdata = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + SqlEscape(temp[7]) + "%' and st_date<=#" + temp[2] + "# and end_date>=#" + temp[2] + "#");
                        // Same prefix fallback as GetCmcode, using the export date just formatted
                        // as yyyy-MM-dd for the validity window.
                        if (tempdata.Rows.Count == 0 && temp[7].Length > 8)
                        {
                            tempdata = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + SqlEscape(temp[7].Substring(0, 8)) + "%' and st_date<=#" + temp[2] + "# and end_date>=#" + temp[2] + "#");
                        }
                        if (tempdata.Rows.Count == 0 && temp[7].Length > 6)
                        {
                            tempdata = serverobj.GetAllCmcode("bcflag='*' and cmcode.code like '" + SqlEscape(temp[7].Substring(0, 6)) + "%' and st_date<=#" + temp[2] + "# and end_date>=#" + temp[2] + "#");
                        }
                        // Only a single match is accepted; zero or several matches both count as
                        // invalid and leave code, name and unit blank for a manual pick through
                        // the combo.
                        if (tempdata != null && tempdata.Rows.Count == 1)
                        {
                            y++;
                            temp[8] = (string)tempdata.Rows[0]["code"];
                            temp[9] = (string)tempdata.Rows[0]["name"];
                            temp[10] = (string)tempdata.Rows[0]["unit"];
                        }
                        else
                        {
                            invalid++;
                            HaveInvalidData = true;
                            temp[8] = "";
                            temp[9] = "";
                            temp[10] = "";
                        }
                        //商品数量
                        temp[11] = Convert.ToDouble(ds.Rows[i][9]).ToString("0.0000");
                        //计价币制
                        string bicode = Convert.ToString(ds.Rows[i][10]).Trim();
                        // Matches the trimmed, upper-cased currency text against either the short
                        // name or the full name, and the first match's short name is shown. No
                        // match makes Rows[0] throw, which ends the whole load.
                        DataTable bidata = serverobj.GetAllBi("shortname='" + SqlEscape(bicode.ToUpper()) + "' or name = '" + SqlEscape(bicode.ToUpper()) + "'");
                        temp[12] = (string)bidata.Rows[0]["shortname"];
                        //商品金额
                        temp[13] = Convert.ToDouble(ds.Rows[i][11]).ToString("0.00");
                        // HlMode "0" takes both rates for the month of jxs_date; any other value
                        // uses the month of each row's export date. Rates are shown to five
                        // decimals.
                        if ((string)config["HlMode"] == "0") //月初汇率
                        {
                            //计价币制兑人民币汇率
                            temp[14] = serverobj.Gethl((string)bidata.Rows[0]["code"], jxs_date.Value.ToString("yyyyMM")).ToString("0.00000");
                            //美元兑人民币汇率
                            temp[15] = serverobj.Gethl("502", jxs_date.Value.ToString("yyyyMM")).ToString("0.00000");
                        }
                        else
                        {
                            //计价币制兑人民币汇率
                            temp[14] = serverobj.Gethl((string)bidata.Rows[0]["code"], Convert.ToDateTime(ds.Rows[i][3]).ToString("yyyyMM")).ToString("0.00000");
                            //美元兑人民币汇率
                            temp[15] = serverobj.Gethl("502", Convert.ToDateTime(ds.Rows[i][3]).ToString("yyyyMM")).ToString("0.00000");
                        }
                        //进料登记册号码
                        temp[16] = Convert.ToString(ds.Rows[i][18]);
                        //业务类型
                        temp[17] = Convert.ToString(ds.Rows[i][20]);
                        //备注信息
                        temp[18] = Convert.ToString(ds.Rows[i][21]);
                        //错误提示
                        temp[19] = "";
                        ListViewItem item = new ListViewItem(temp);
                        if (DataView.Items.Count % 2 == 0) item.BackColor = Color.WhiteSmoke;

                        if (HaveInvalidData)
                        {
                            // Tag 1 marks rows whose commodity code resolved, 0 those left for a
                            // manual pick.
                            item.Tag = 0;
                            item.ForeColor = Color.Red;
                        }
                        else
                        {
                            item.Tag = 1;
                        }
                        DataView.Items.Add(item);
                        k++;
                    }
                    DataView.EndUpdate();
                    // y and invalid count rows with and without a single commodity-code match.
                    DataStatusLabel.Text = "有效数据：" + y.ToString() + "　无效数据：" + invalid.ToString();
                }
                // Reached only when every row loaded without an exception.
                ExcelFileName.Text = openFileDialog1.FileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 保存Excel导入的申报数据
        /// <summary>
        /// Saves each checked simplified row by giving HwckRobot.CreateData its declaration number,
        /// with the invoice number, year-month and sales date set on the robot, then validating
        /// with Check and storing with SaveTssb_sc. config is loaded here if no sheet has been read
        /// yet, because the robot needs HlMode.
        /// </summary>
        private void Save1()
        {
            bool HaveException = false;
            int i = 0;
            //调用申报表生成函数
            HwckRobot robot = new HwckRobot(cpcode);
            //设置折合人民币汇率的计算方式
            if (config == null) config = Server.GetConfiguration();
            robot.HlMode = (string)config["HlMode"];
            // The index advances only for unchecked or failed rows; a saved row is removed and the
            // next one shifts into position i. For rows A (saved), B (unchecked), C (fails): i
            // stays 0 after A, becomes 1 at B and 2 after C.
            while (i < DataView1.Items.Count)
            {
                ListViewItem item = DataView1.Items[i];
                if (!item.Checked)
                {
                    i++;
                    continue;
                }

                try
                {
                    string Inv_No = item.SubItems[1].Text;
                    string Tax_No = item.SubItems[2].Text;

                    // The robot is reused across rows, so these properties are set again before
                    // every CreateData.
                    robot.Sb_ym = sb_ym.Text;
                    robot.Jxs_date = jxs_date.Value;
                    robot.Inv_No = Inv_No;
                    HwckTssb newtssb = robot.CreateData(Tax_No);
                    newtssb.Check();
                    serverobj.SaveTssb_sc(newtssb);
                    item.Remove();
                }
                catch (Exception ex)
                {
                    // A failed row keeps its check mark, so pressing import again retries it.
                    i++;
                    item.SubItems[3].Text = ex.Message;
                    item.ForeColor = Color.Red;
                    HaveException = true;
                }
            }
            // When no row was checked nothing fails, so the success message still appears.
            if (HaveException)
            {
                MessageBox.Show(this, "数据导入完成，存在数据未被成功导入！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Setting DialogResult on a modal form closes it; unchecked or failed rows keep it
            // open.
            if (DataView1.Items.Count == 0)
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds each checked full-data row into an HwckTssb straight from its cells, addressed
        /// through TableItemIndex, and saves it with the same remove-or-advance loop as Save1. Cell
        /// text is parsed back into dates and numbers, so a cell that no longer parses makes that
        /// row fail with the error shown in its status column.
        /// </summary>
        private void Save()
        {
            bool HaveException = false;
            int i = 0;
            while (i < DataView.Items.Count)
            {
                ListViewItem item = DataView.Items[i];
                if (!item.Checked)
                {
                    i++;
                    continue;
                }

                try
                {
                    HwckTssb myhwck = new HwckTssb();
                    // A new hyphenated GUID string per row serves as the record ID.
                    myhwck.hwck_ID = Guid.NewGuid().ToString("D");
                    myhwck.bsm = "";
                    myhwck.lj_date = Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text);
                    myhwck.sb_ym = sb_ym.Text;
                    // The tax year is the calendar year of the export date.
                    myhwck.ss_year = Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text).Year.ToString();
                    myhwck.jxs_date = jxs_date.Value;
                    myhwck.inv_no = item.SubItems[(int)TableItemIndex.inv_no].Text;
                    myhwck.dzbq_flag = item.SubItems[(int)TableItemIndex.dzbq_flag].Text.ToUpper();
                    myhwck.hgdjc_no = item.SubItems[(int)TableItemIndex.hgdjc_no].Text;
                    // The list shows the currency short name, so it is looked up again to store
                    // the currency code; no match throws and marks the row failed.
                    myhwck.bicode = (string)serverobj.GetAllBi("shortname='" + SqlEscape(item.SubItems[(int)TableItemIndex.bicode].Text) + "'").Rows[0]["code"];
                    myhwck.yb_hl = Convert.ToDouble(item.SubItems[(int)TableItemIndex.yb_hl].Text);
                    myhwck.usd_hl = Convert.ToDouble(item.SubItems[(int)TableItemIndex.usd_hl].Text);
                    myhwck.note = item.SubItems[(int)TableItemIndex.note].Text;

                    TssbData tssbdata = new TssbData();
                    tssbdata.bgd_no = item.SubItems[(int)TableItemIndex.bgd_no].Text;
                    tssbdata.hxd_no = item.SubItems[(int)TableItemIndex.hxd_no].Text;
                    tssbdata.dlzm_no = item.SubItems[(int)TableItemIndex.dlzm_no].Text;
                    tssbdata.cmcode = item.SubItems[(int)TableItemIndex.cmcode].Text;
                    tssbdata.cmname = item.SubItems[(int)TableItemIndex.cmname].Text;
                    tssbdata.cmunit = item.SubItems[(int)TableItemIndex.cmunit].Text;
                    tssbdata.qnt = double.Parse(item.SubItems[(int)TableItemIndex.qnt].Text);
                    tssbdata.amt = double.Parse(item.SubItems[(int)TableItemIndex.yb_amt].Text); ;
                    tssbdata.sb_flag = 1;
                    tssbdata.ywlxcode = item.SubItems[(int)TableItemIndex.ywlxcode].Text;
                    // The business-type name is resolved from the code in the row rather than read
                    // from the sheet.
                    tssbdata.ywlxname = serverobj.GetYwlxName(item.SubItems[(int)TableItemIndex.ywlxcode].Text);

                    myhwck.TssbList.Add(tssbdata);
                    myhwck.TssbList.Add(new TssbData());
                    // Check runs before SaveTssb_sc, so a record it rejects is never stored and
                    // the row stays with the error text.
                    myhwck.Check();
                    serverobj.SaveTssb_sc(myhwck);
                    item.Remove();
                }
                catch (Exception ex)
                {
                    i++;
                    item.SubItems[(int)TableItemIndex.status].Text = ex.Message;
                    item.ForeColor = Color.Red;
                    HaveException = true;
                }
            }
            if (HaveException)
            {
                MessageBox.Show(this, "数据导入完成，存在数据未被成功导入！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (DataView.Items.Count == 0)
                this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region 申报数据Excel列表操作
        /// <summary>
        /// Click and SelectedIndexChanged both call ShowControl, so the combo is refreshed whether
        /// the user clicks the current row again or moves to another.
        /// </summary>
        private void DataView_Click(object sender, EventArgs e)
        {
            ShowControl();
        }

        /// <summary>
        /// MouseDown fires before Click and the selection change, so the column stored here is the
        /// one ShowControl acts on.
        /// </summary>
        private void DataView_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(DataView, MousePoint);
        }

        private void DataView_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl();
        }
        #endregion

        #region 从Excel中提取数据
        /// <summary>
        /// RunWorkerAsync is called before the wait dialog exists, but ShowExcelData is invoked
        /// onto the UI thread and can run only once ShowDialog pumps messages, by which time
        /// waitobj is set. Cancelling the file dialog loads nothing.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                backgroundWorker1.RunWorkerAsync();
                waitobj = new WaitForm("正在读取EXCEL文件数据，请稍候……");
                waitobj.ShowDialog(this);
            }
        }
        #endregion

        #region 保存申报表数据
        /// <summary>
        /// Uses the save routine for the tab being shown; tab index 0 is the simplified view.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
                Save1();
            else
                Save();
        }
        #endregion

        #region 商品编码选择后处理
        /// <summary>
        /// Copies the picked code and name into the selected DataView row and looks up its unit for
        /// the row's export date. With no selected row, SelectedItems[0] throws and the error is
        /// shown in a message box.
        /// </summary>
        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                ListViewItem item = DataView.SelectedItems[0];
                item.SubItems[(int)TableItemIndex.cmcode].Text = cmcode.SelectedItem.code;
                item.SubItems[(int)TableItemIndex.cmname].Text = cmcode.SelectedItem.name;
                item.SubItems[(int)TableItemIndex.cmunit].Text = serverobj.GetCmunit(cmcode.SelectedItem.code, Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 操作命令按钮
        /// <summary>
        /// 1 checks every row on the current tab.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            SelectItem(1);
        }

        /// <summary>
        /// 2 inverts each row's check mark.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            SelectItem(2);
        }

        /// <summary>
        /// 3 clears every check mark.
        /// </summary>
        private void button6_Click(object sender, System.EventArgs e)
        {
            SelectItem(3);
        }
        #endregion

        #region 后台执行线程
        /// <summary>
        /// Runs on the UI thread after DoWork returns; disposing the wait form ends its modal
        /// ShowDialog and returns control to button1_Click.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            waitobj.Dispose();
        }

        /// <summary>
        /// Invoke blocks the worker until ShowExcelData finishes on the UI thread; that method
        /// handles its own exceptions.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Invoke(new MethodInvoker(ShowExcelData));
        }
        #endregion

        /// <summary>
        /// Ordinals match DataView's column order, so adding, removing or reordering a column means
        /// updating this enum and the temp indexes in ShowExcelData together.
        /// </summary>
        public enum TableItemIndex
        {
            sb_no,          //序号
            inv_no,         //出口发票号码
            lj_date,        //出口日期
            bgd_no,         //报关单号码
            hxd_no,         //核销单号码
            dlzm_no,        //代理证明号码
            dzbq_flag,      //单证不齐标志
            /// <summary>
            /// Code as read from the sheet, kept so ShowControl can search candidates from it.
            /// </summary>
            sbcmcode,       //原申报商品代码
            cmcode,         //商品代码
            cmname,         //商品名称
            cmunit,         //申报单位
            qnt,            //申报数量
            bicode,         //原币币别
            yb_amt,         //原币金额
            yb_hl,          //原币汇率
            usd_hl,         //美元汇率
            hgdjc_no,       //进料登记册号
            ywlxcode,       //业务类型
            note,           //备注
            /// <summary>
            /// Receives the exception text when Save fails for a row.
            /// </summary>
            status          //处理状态
        }
    }
}
