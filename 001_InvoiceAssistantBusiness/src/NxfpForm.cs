/*
 * Provides a Windows Forms editor for one domestic sales invoice: buyer details, a note, and a
 * grid of line items with tax code, name, model, quantity and amount. Each grid row is paired with
 * a TssbData entry in scObj.TssbList, and the grid always ends with one blank row, which is left
 * out of saving and validation. Clicking a cell opens a single inline editor, and its change
 * handlers write the value to both the row data and the cell, then refresh the totals row in
 * hzTable. Saving validates the data, stores the invoice and buyer title through Server, and can
 * export XML files and pass them on for import.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using InvoiceAssistant.Common;
using Belsadex.Common;
using Belsadex.Service;
using InvoiceAssistant.AutomaticInvoicing;

namespace InvoiceAssistant.Business
{
	public class NxfpForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Indexes the grid columns in display order: xh=0 through se=9. hzTable has the same
		/// column order, so the same indexes address the totals row.
		/// </summary>
		public enum TableItemIndex : int { xh, swcmname, cmname, ggxh, unit, qnt, dj, amt, zsl, se}
		private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ListView BgdTable;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ColumnHeader columnHeader26;
		private JalteRel.WinForm.TextBox qnt;
		private JalteRel.WinForm.TextBox yb_amt;
		private System.Windows.Forms.ColumnHeader columnHeader41;
		private System.Windows.Forms.ColumnHeader columnHeader42;
		private System.Windows.Forms.TextBox hgcmname;
		private System.Windows.Forms.ListView hzTable;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader39;
		private System.Windows.Forms.ColumnHeader columnHeader45;
		private System.Windows.Forms.ColumnHeader columnHeader46;
		private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox gfnsrsbh;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox gfdzdh;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox gfyhzh;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox AutoOutputCheckBox;
		private JalteRel.WinForm.ComboBox swcmcode;
		private JalteRel.WinForm.ComboBox gfnsrmc;
		private System.Windows.Forms.CheckBox AutoImportCheckBox;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.TextBox ggxh;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.TextBox fpbz;

		/// <summary>
		/// Server instance bound to cpcode; all invoice, title, tax-code and export calls go
		/// through it.
		/// </summary>
		private Belsadex.Common.Server serverobj;
		private VersionType VersionType;
		/// <summary>
		/// Configuration row read once in the constructor; ExportCkfpTemplates reads a fresh copy
		/// instead.
		/// </summary>
		private DataRow config;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader8;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private string cpcode = "";
		/// <summary>
		/// The invoice being edited. Its TssbList must stay in the same order as the rows of
		/// BgdTable, because several methods use one index for both.
		/// </summary>
		private CkfpTssb scObj;
		/// <summary>
		/// Last mouse-down point in BgdTable, used only to work out ColIndex.
		/// </summary>
		private Point MousePoint=new Point(0,0);
		/// <summary>
		/// Column whose editor ShowControl opens. Set by mouse-down and advanced by Enter in
		/// BgdTableControl_KeyDown.
		/// </summary>
		private int ColIndex=0;
		private int RowIndex=0;
		/// <summary>
		/// Set by every edit handler and cleared after a load or save; FormClosing asks before
		/// discarding when it is true.
		/// </summary>
		private bool isEdit=false;

		private InvoiceAssistant.AutomaticInvoicing.AutomaticInvoicing autoimport=new InvoiceAssistant.AutomaticInvoicing.AutomaticInvoicing();

        /// <summary>
        /// Order matters: the server and lists are loaded before Add, because Add builds the blank
        /// document and its first trailing row. For the TSSB_CY version, CkfpType is forced to "0"
        /// in the saved configuration and auto-import is hidden.
        /// </summary>
        public NxfpForm(string cpcode,VersionType versionType)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
			this.cpcode = cpcode;
			this.VersionType = versionType;
			serverobj = new Server(cpcode);
			config = Server.GetConfiguration();
            GetClient();
			GetAllSwCmcode();
			Add();
			if (this.VersionType == VersionType.TSSB_CY)
			{
				config["CkfpType"] = "0";
				Server.SaveConfiguration(config);
				AutoImportCheckBox.Visible = false;
			}
        }
		/// <summary>
		/// Runs the other constructor first, so a blank document exists, and then ShowData replaces
		/// it with the given invoice. Save-and-add is disabled, and clearing auto output also
		/// disables and clears auto import through its CheckedChanged handler.
		/// </summary>
		public NxfpForm(string cpcode,VersionType versionType,CkfpTssb value):this(cpcode,versionType)
        {
			ShowData(value);	
			button4.Enabled = false;
			AutoOutputCheckBox.Checked = false;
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NxfpForm));
			this.button2 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.BgdTable = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader42 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader45 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.ggxh = new System.Windows.Forms.TextBox();
			this.swcmcode = new JalteRel.WinForm.ComboBox();
			this.hzTable = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader39 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
			this.hgcmname = new System.Windows.Forms.TextBox();
			this.qnt = new JalteRel.WinForm.TextBox();
			this.yb_amt = new JalteRel.WinForm.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.gfnsrsbh = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.gfdzdh = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.gfyhzh = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.gfnsrmc = new JalteRel.WinForm.ComboBox();
			this.AutoOutputCheckBox = new System.Windows.Forms.CheckBox();
			this.AutoImportCheckBox = new System.Windows.Forms.CheckBox();
			this.fpbz = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(824, 538);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(64, 24);
			this.button2.TabIndex = 28;
			this.button2.Text = "取消(&C)";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(640, 538);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(104, 24);
			this.button4.TabIndex = 26;
			this.button4.Text = "保存并添加(&A)";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(752, 538);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 24);
			this.button1.TabIndex = 27;
			this.button1.Text = "保存(&S)";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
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
			// BgdTable
			// 
			this.BgdTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.columnHeader1,
																					   this.columnHeader41,
																					   this.columnHeader42,
																					   this.columnHeader15,
																					   this.columnHeader11,
																					   this.columnHeader7,
																					   this.columnHeader2,
																					   this.columnHeader45,
																					   this.columnHeader13,
																					   this.columnHeader26});
			this.BgdTable.FullRowSelect = true;
			this.BgdTable.GridLines = true;
			this.BgdTable.HideSelection = false;
			this.BgdTable.Location = new System.Drawing.Point(8, 8);
			this.BgdTable.MultiSelect = false;
			this.BgdTable.Name = "BgdTable";
			this.BgdTable.Size = new System.Drawing.Size(856, 256);
			this.BgdTable.SmallImageList = this.imageList1;
			this.BgdTable.TabIndex = 0;
			this.BgdTable.UseCompatibleStateImageBehavior = false;
			this.BgdTable.View = System.Windows.Forms.View.Details;
			this.BgdTable.SelectedIndexChanged += new System.EventHandler(this.BgdTable_SelectedIndexChanged);
			this.BgdTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BgdTable_MouseDown);
			this.BgdTable.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.BgdTable_ColumnWidthChanging);
			this.BgdTable.Click += new System.EventHandler(this.BgdTable_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "项号";
			this.columnHeader1.Width = 40;
			// 
			// columnHeader41
			// 
			this.columnHeader41.Text = "税收编码";
			this.columnHeader41.Width = 210;
			// 
			// columnHeader42
			// 
			this.columnHeader42.Text = "开票名称";
			this.columnHeader42.Width = 100;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "规格型号";
			this.columnHeader15.Width = 70;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "单位";
			this.columnHeader11.Width = 40;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "数量";
			this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader7.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "单价";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader2.Width = 80;
			// 
			// columnHeader45
			// 
			this.columnHeader45.Text = "金额";
			this.columnHeader45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader45.Width = 80;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "税率";
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader13.Width = 40;
			// 
			// columnHeader26
			// 
			this.columnHeader26.Text = "税额";
			this.columnHeader26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader26.Width = 90;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(8, 208);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(880, 320);
			this.tabControl1.TabIndex = 25;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.ggxh);
			this.tabPage1.Controls.Add(this.swcmcode);
			this.tabPage1.Controls.Add(this.hzTable);
			this.tabPage1.Controls.Add(this.hgcmname);
			this.tabPage1.Controls.Add(this.qnt);
			this.tabPage1.Controls.Add(this.yb_amt);
			this.tabPage1.Controls.Add(this.BgdTable);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.tabPage1.Size = new System.Drawing.Size(872, 294);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "发票明细";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// ggxh
			// 
			this.ggxh.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ggxh.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ggxh.Location = new System.Drawing.Point(360, 40);
			this.ggxh.MaxLength = 50;
			this.ggxh.Name = "ggxh";
			this.ggxh.Size = new System.Drawing.Size(80, 14);
			this.ggxh.TabIndex = 43;
			this.ggxh.Visible = false;
			this.ggxh.TextChanged += new System.EventHandler(this.ggxh_TextChanged);
			this.ggxh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
			// 
			// swcmcode
			// 
			this.swcmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.swcmcode.DropDownStyle = JalteRel.WinForm.DropDownType.AutoComplete;
			this.swcmcode.DropDownWidth = 400;
			this.swcmcode.FormattingEnabled = true;
			this.swcmcode.Location = new System.Drawing.Point(144, 40);
			this.swcmcode.MinMatchLength = 0;
			this.swcmcode.Name = "swcmcode";
			this.swcmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Code;
			this.swcmcode.Size = new System.Drawing.Size(96, 20);
			this.swcmcode.SpaceLength = 5;
			this.swcmcode.TabIndex = 42;
			this.swcmcode.Visible = false;
			this.swcmcode.Wildcard = "*";
			this.swcmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.swcmcode_SelectedItemChanged);
			this.swcmcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
			// 
			// hzTable
			// 
			this.hzTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader3,
																					  this.columnHeader4,
																					  this.columnHeader5,
																					  this.columnHeader16,
																					  this.columnHeader12,
																					  this.columnHeader14,
																					  this.columnHeader39,
																					  this.columnHeader46,
																					  this.columnHeader6,
																					  this.columnHeader8});
			this.hzTable.FullRowSelect = true;
			this.hzTable.GridLines = true;
			this.hzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.hzTable.HideSelection = false;
			this.hzTable.Location = new System.Drawing.Point(8, 264);
			this.hzTable.MultiSelect = false;
			this.hzTable.Name = "hzTable";
			this.hzTable.Scrollable = false;
			this.hzTable.Size = new System.Drawing.Size(856, 21);
			this.hzTable.SmallImageList = this.imageList1;
			this.hzTable.TabIndex = 41;
			this.hzTable.UseCompatibleStateImageBehavior = false;
			this.hzTable.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "项号";
			this.columnHeader3.Width = 40;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "税收编码";
			this.columnHeader4.Width = 210;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "开票名称";
			this.columnHeader5.Width = 100;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "规格型号";
			this.columnHeader16.Width = 70;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "单位";
			this.columnHeader12.Width = 40;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "数量";
			this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader14.Width = 80;
			// 
			// columnHeader39
			// 
			this.columnHeader39.Text = "单价";
			this.columnHeader39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader39.Width = 80;
			// 
			// columnHeader46
			// 
			this.columnHeader46.Text = "金额";
			this.columnHeader46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader46.Width = 80;
			// 
			// hgcmname
			// 
			this.hgcmname.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.hgcmname.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.hgcmname.Location = new System.Drawing.Point(264, 40);
			this.hgcmname.MaxLength = 255;
			this.hgcmname.Name = "hgcmname";
			this.hgcmname.Size = new System.Drawing.Size(80, 14);
			this.hgcmname.TabIndex = 40;
			this.hgcmname.Visible = false;
			this.hgcmname.TextChanged += new System.EventHandler(this.hgcmname_TextChanged);
			this.hgcmname.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
			// 
			// qnt
			// 
			this.qnt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.qnt.FormatString = "0.0000";
			this.qnt.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.qnt.Location = new System.Drawing.Point(512, 40);
			this.qnt.Name = "qnt";
			this.qnt.Size = new System.Drawing.Size(80, 14);
			this.qnt.TabIndex = 30;
			this.qnt.Text = "0";
			this.qnt.TextType = JalteRel.WinForm.TextType.Numeric;
			this.qnt.Visible = false;
			this.qnt.TextChanged += new System.EventHandler(this.qnt_TextChanged);
			this.qnt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
			// 
			// yb_amt
			// 
			this.yb_amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.yb_amt.FormatString = "0.00";
			this.yb_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.yb_amt.Location = new System.Drawing.Point(592, 40);
			this.yb_amt.Name = "yb_amt";
			this.yb_amt.Size = new System.Drawing.Size(88, 14);
			this.yb_amt.TabIndex = 31;
			this.yb_amt.Text = "0";
			this.yb_amt.TextType = JalteRel.WinForm.TextType.Numeric;
			this.yb_amt.Visible = false;
			this.yb_amt.TextChanged += new System.EventHandler(this.yb_amt_TextChanged);
			this.yb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(40, 36);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(65, 12);
			this.label14.TabIndex = 0;
			this.label14.Text = "客户名称：";
			// 
			// gfnsrsbh
			// 
			this.gfnsrsbh.Location = new System.Drawing.Point(104, 72);
			this.gfnsrsbh.MaxLength = 255;
			this.gfnsrsbh.Name = "gfnsrsbh";
			this.gfnsrsbh.Size = new System.Drawing.Size(176, 21);
			this.gfnsrsbh.TabIndex = 3;
			this.gfnsrsbh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(16, 76);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(89, 12);
			this.label15.TabIndex = 2;
			this.label15.Text = "纳税人识别号：";
			// 
			// gfdzdh
			// 
			this.gfdzdh.Location = new System.Drawing.Point(104, 112);
			this.gfdzdh.MaxLength = 255;
			this.gfdzdh.Name = "gfdzdh";
			this.gfdzdh.Size = new System.Drawing.Size(176, 21);
			this.gfdzdh.TabIndex = 5;
			this.gfdzdh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(28, 116);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(77, 12);
			this.label18.TabIndex = 4;
			this.label18.Text = "地址、电话：";
			// 
			// gfyhzh
			// 
			this.gfyhzh.Location = new System.Drawing.Point(104, 152);
			this.gfyhzh.MaxLength = 255;
			this.gfyhzh.Name = "gfyhzh";
			this.gfyhzh.Size = new System.Drawing.Size(176, 21);
			this.gfyhzh.TabIndex = 7;
			this.gfyhzh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(16, 156);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(89, 12);
			this.label19.TabIndex = 6;
			this.label19.Text = "开户行及账号：";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gfnsrmc);
			this.groupBox1.Controls.Add(this.gfnsrsbh);
			this.groupBox1.Controls.Add(this.gfyhzh);
			this.groupBox1.Controls.Add(this.gfdzdh);
			this.groupBox1.Controls.Add(this.label14);
			this.groupBox1.Controls.Add(this.label15);
			this.groupBox1.Controls.Add(this.label18);
			this.groupBox1.Controls.Add(this.label19);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(296, 192);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "购买方信息";
			// 
			// gfnsrmc
			// 
			this.gfnsrmc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gfnsrmc.DropDownStyle = JalteRel.WinForm.DropDownType.Autocomplete_List;
			this.gfnsrmc.DropDownWidth = 250;
			this.gfnsrmc.FormattingEnabled = true;
			this.gfnsrmc.Location = new System.Drawing.Point(104, 32);
			this.gfnsrmc.MinMatchLength = 0;
			this.gfnsrmc.Name = "gfnsrmc";
			this.gfnsrmc.ShowTextStyle = JalteRel.WinForm.ShowTextType.Name;
			this.gfnsrmc.Size = new System.Drawing.Size(176, 20);
			this.gfnsrmc.SpaceLength = 5;
			this.gfnsrmc.TabIndex = 1;
			this.gfnsrmc.Wildcard = "*";
			this.gfnsrmc.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.gfnsrmc_SelectedItemChanged);
			this.gfnsrmc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
			this.gfnsrmc.TextChanged += new System.EventHandler(this.gfnsrmc_TextChanged);
			// 
			// AutoOutputCheckBox
			// 
			this.AutoOutputCheckBox.AutoSize = true;
			this.AutoOutputCheckBox.Checked = true;
			this.AutoOutputCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.AutoOutputCheckBox.Location = new System.Drawing.Point(368, 544);
			this.AutoOutputCheckBox.Name = "AutoOutputCheckBox";
			this.AutoOutputCheckBox.Size = new System.Drawing.Size(114, 16);
			this.AutoOutputCheckBox.TabIndex = 55;
			this.AutoOutputCheckBox.Text = "自动输出文件(&O)";
			this.AutoOutputCheckBox.UseVisualStyleBackColor = true;
			this.AutoOutputCheckBox.CheckedChanged += new System.EventHandler(this.AutoOutputCheckBox_CheckedChanged);
			// 
			// AutoImportCheckBox
			// 
			this.AutoImportCheckBox.AutoSize = true;
			this.AutoImportCheckBox.Location = new System.Drawing.Point(496, 544);
			this.AutoImportCheckBox.Name = "AutoImportCheckBox";
			this.AutoImportCheckBox.Size = new System.Drawing.Size(138, 16);
			this.AutoImportCheckBox.TabIndex = 56;
			this.AutoImportCheckBox.Text = "自动导入开票系统(&I)";
			this.AutoImportCheckBox.UseVisualStyleBackColor = true;
			// 
			// fpbz
			// 
			this.fpbz.Location = new System.Drawing.Point(424, 128);
			this.fpbz.MaxLength = 255;
			this.fpbz.Multiline = true;
			this.fpbz.Name = "fpbz";
			this.fpbz.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.fpbz.Size = new System.Drawing.Size(456, 64);
			this.fpbz.TabIndex = 58;
			this.fpbz.TextChanged += new System.EventHandler(this.fpbz_TextChanged);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(360, 132);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(65, 12);
			this.label21.TabIndex = 57;
			this.label21.Text = "发票备注：";
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "税率";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader6.Width = 40;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "税额";
			this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader8.Width = 90;
			// 
			// NxfpForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(897, 569);
			this.Controls.Add(this.fpbz);
			this.Controls.Add(this.label21);
			this.Controls.Add(this.AutoImportCheckBox);
			this.Controls.Add(this.AutoOutputCheckBox);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NxfpForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "内销发票数据维护";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Tssb_scForm_FormClosing);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        #region 方法
		/// <summary>
		/// Reports whether a point falls within the first 16 pixels of the item row, the width of
		/// the small image. An empty list always gives false.
		/// </summary>
		private bool IsImage(ListView lv,Point point)
		{
			if(lv.Items.Count==0) return false;
			Rectangle itemRect=lv.GetItemRect(0,ItemBoundsPortion.Entire);
			point.X -= itemRect.X;
			if(point.X <= 16)return true;
			return false;
		}
		/// <summary>
		/// Maps an x position to a column by adding up column widths from the row's left edge. For
		/// example, with widths 40 and 210, x=100 is past 40 but before 250, so it gives column 1.
		/// A point beyond every column gives the last column, and an empty list gives 0.
		/// </summary>
		private int GetColumnIndex(ListView lv,Point point)
		{
            if(lv.Items.Count == 0) return 0;

			int totalWidth=0;
			Rectangle itemRect;
			itemRect=lv.GetItemRect(0,ItemBoundsPortion.Entire);
			// Makes x relative to the item rectangle, so a horizontally scrolled view still maps
			// to the right column.
			point.X -= itemRect.X;
			for(int i=0;i < lv.Columns.Count;i++)
			{
				totalWidth += lv.Columns[i].Width;
				if(point.X < totalWidth)
					return i;
			}
			return lv.Columns.Count -1;
		}
		/// <summary>
		/// Size of an inline editor for a column of the selected row: the column width plus X, and
		/// the row height plus Y. Column 0 loses 16 pixels for the image. It needs a selected item.
		/// </summary>
		private Size GetControlSize(ListView lv,int index,int X,int Y)
		{
			int[] colWidth=new int[lv.Columns.Count];
			int i;
			for(i=0;i < lv.Columns.Count;i++)
				colWidth[i]=lv.Columns[i].Width;
			Rectangle rect=lv.GetItemRect(lv.SelectedItems[0].Index,ItemBoundsPortion.Entire);
			rect.Y -= 2;
			if(index==0)
				return new Size(colWidth[0]+X-16,rect.Height+Y);
			else
				return new Size(colWidth[index]+X,rect.Height+Y);
		}
		/// <summary>
		/// Editor position for a column of the selected row: the row's left edge plus the widths of
		/// all earlier columns plus X, and the row top less 2 plus Y. For example, column 2 with
		/// X=2 starts at rect.Left + 40 + 210 + 2.
		/// </summary>
		private Point GetControlLocation(ListView lv,int index,int X,int Y)
		{
			int[] colWidth=new int[lv.Columns.Count];
			Point point=new Point(0,0);
			int i;
			for(i=0;i < lv.Columns.Count;i++)
				colWidth[i]=lv.Columns[i].Width;
			Rectangle rect=lv.GetItemRect(lv.SelectedItems[0].Index,ItemBoundsPortion.Entire);
			rect.Y -= 2;
			if(index==0)
			{
				return new Point(rect.Left+X+16,rect.Y+Y);
			}
			else
			{
				for(i=0;i < index;i++)
					point.X += colWidth[i];
				point.X += rect.Left+X;
				point.Y =rect.Y+Y;
				return point;
			}
		}
		/// <summary>
		/// Adds a row to the list view and a new TssbData to scObj.TssbList at the matching
		/// position, so both stay aligned. index -1 appends. Otherwise the data is inserted at the
		/// TssbData.Index of the row currently at that index, and the row goes before it. A null
		/// item becomes a blank row with one empty cell per column.
		/// </summary>
		private void AddItem(ListView lv,VoucherListViewItem item,int index,int imageIndex)
		{
			if(item==null)item=new VoucherListViewItem(new string[lv.Columns.Count]);
			item.ImageIndex=imageIndex;
			if(index==-1)
			{
				lv.Items.Add(item);
				item.TssbInfo=new TssbData();
				scObj.TssbList.Add(item.TssbInfo);
			}
			else
			{
				item.TssbInfo=new TssbData();
				scObj.TssbList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index,item.TssbInfo);
				lv.Items.Insert(index,item);
			}
			item.EnsureVisible();
			ShowControl();
		}
		/// <summary>
		/// An index past the end is ignored. The row's data is removed through TssbData.Remove
		/// before the grid row goes.
		/// </summary>
		private void RemoveItem(ListView lv,int index)
		{
            if (index < lv.Items.Count)
            {
                ((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
			    lv.Items[index].Remove();
            }
		}
		private void LocationControl(Control control,Point location)
		{
			control.Location=location;
			control.Visible=true;
		}
		/// <summary>
		/// All editors are hidden first, so at most one is visible. The editor matching ColIndex is
		/// then placed over the selected cell as a child of BgdTable and loaded from the row's
		/// TssbData. Columns with no case, such as unit and unit price, show no editor.
		/// </summary>
		private void ShowControl()
		{
			swcmcode.Visible=false;
			hgcmname.Visible=false;
			ggxh.Visible=false;
			qnt.Visible=false;
			yb_amt.Visible=false;
			if(BgdTable.SelectedItems.Count > 0)
			{
				BgdTable.SelectedItems[0].EnsureVisible();
				RowIndex=BgdTable.SelectedItems[0].Index;
                TssbData Tag = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
				switch(ColIndex)
				{
					case (int)TableItemIndex.swcmname:
						swcmcode.Location=GetControlLocation(BgdTable,ColIndex,2,3);
						swcmcode.Size=GetControlSize(BgdTable,ColIndex,-3,0);
						BgdTable.Controls.Add(swcmcode);
						swcmcode.Visible=true;
						swcmcode.Focus();
                        // Preselects the row's current code and name. The id is 0, the same id
                        // GetAllSwCmcode gives every code.
                        swcmcode.SelectedItem = new JalteRel.WinForm.ItemStruct(0, Tag.swcmcode, Tag.swcmname);
						break;
					case (int)TableItemIndex.cmname:
						hgcmname.Location=GetControlLocation(BgdTable,ColIndex,2,3);
						hgcmname.Size=GetControlSize(BgdTable,ColIndex,-3,0);
						BgdTable.Controls.Add(hgcmname);						
						hgcmname.Text=Tag.hgcmname;
						hgcmname.Visible=true;
						hgcmname.Focus();
						break;					
                    case (int)TableItemIndex.ggxh:
						ggxh.Location=GetControlLocation(BgdTable,ColIndex,2,3);
						ggxh.Size=GetControlSize(BgdTable,ColIndex,-3,0);
						BgdTable.Controls.Add(ggxh);						
						ggxh.Text=Tag.ggxh;
						ggxh.Visible=true;
						ggxh.Focus();
						break;
					case (int)TableItemIndex.qnt:
						// Quantity and amount editors only open once the row has its tax code. The
						// method returns early so that no editor is shown for that cell.
						if(Tag.swcmcode=="") return;
						qnt.Location=GetControlLocation(BgdTable,ColIndex,2,3);
						qnt.Size=GetControlSize(BgdTable,ColIndex,-3,0);
						BgdTable.Controls.Add(qnt);						
						qnt.Text=Tag.qnt.ToString();
						qnt.Visible=true;
						qnt.Focus();
						break;
					case (int)TableItemIndex.amt:
						if(Tag.swcmcode=="") return;
						yb_amt.Location=GetControlLocation(BgdTable,ColIndex,2,3);
						yb_amt.Size=GetControlSize(BgdTable,ColIndex,-3,0);
						BgdTable.Controls.Add(yb_amt);						
						yb_amt.Text=Tag.amt.ToString();
						yb_amt.Visible=true;
						yb_amt.Focus();
						break;
				}
			}
		}
		/// <summary>
		/// Replaces the form contents with an existing invoice. Each grid row points at the
		/// invoice's own TssbData, and a blank trailing row is appended afterward. Any exception is
		/// shown in a message box, leaving the form partly filled.
		/// </summary>
		private void ShowData(CkfpTssb value)
		{
			try
			{
				ClearText();
                gfnsrmc.Text = value.gfnsrmc;
                gfnsrsbh.Text = value.gfnsrsbh;
                gfdzdh.Text = value.gfdzdh;
                gfyhzh.Text = value.gfyhzh;
                fpbz.Text = value.fpnote;
				BgdTable.Items.Clear();
				foreach(TssbData _item in value.TssbList)
				{
					string[] temp=new string[BgdTable.Columns.Count];
					temp[(int)TableItemIndex.swcmname]=_item.swcmname;
					temp[(int)TableItemIndex.cmname]=_item.hgcmname;
					temp[(int)TableItemIndex.ggxh]=_item.ggxh;
                    temp[(int)TableItemIndex.unit] = _item.cmunit;
					temp[(int)TableItemIndex.qnt]=_item.qnt.ToString("0.0000");
					temp[(int)TableItemIndex.amt]=_item.amt.ToString("0.00");
					VoucherListViewItem item=new VoucherListViewItem(temp);
                    item.TssbInfo = _item;
					item.ImageIndex=0;
					BgdTable.Items.Add(item);
				}
                // scObj must be assigned before AddItem, because AddItem adds the trailing row's
                // data to scObj.TssbList.
                scObj = value;
				AddItem(BgdTable,null,-1,0);
				CountNumber();
                // Filling the text boxes above fires their TextChanged handlers, which set isEdit,
                // so it is cleared here, after loading.
                isEdit = false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
        /// <summary>
        /// Reloads the buyer combo with all invoice titles. Each title's ID, code and name become
        /// one item.
        /// </summary>
        private void GetClient()
        {
            try
            {
				DataTable t=serverobj.GetAllInvoiceTitle("");
                gfnsrmc.Items.Clear();
                foreach (DataRow r in t.Rows)
                {
                    gfnsrmc.Items.Add((int)r["ID"], (string)r["code"],(string)r["nsrmc"]);
                }
                // Kept so gfnsrmc_SelectedItemChanged can look up a title's other columns by ID.
                gfnsrmc.Tag = t;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// Rebuilds the single totals row in hzTable from the grid's displayed text, not from
		/// TssbData. Rows that fail to convert, such as the blank trailing row, are skipped by the
		/// empty catch. If quantity converts but amount does not, that quantity is still counted.
		/// For example, rows 2.5/100.00 and 1.5/50.00 give 4.0000 and 150.00.
		/// </summary>
		private void CountNumber()
		{

			double t_qnt=0;
			double t_amt=0;
			double je=0;
			foreach(ListViewItem item in BgdTable.Items)
				try
				{
					t_qnt += Convert.ToDouble(item.SubItems[(int)TableItemIndex.qnt].Text);
					t_amt += Convert.ToDouble(item.SubItems[(int)TableItemIndex.amt].Text);
				}
				catch
				{
				}
			string[] temp=new string[hzTable.Columns.Count];
			temp[(int)TableItemIndex.qnt]=t_qnt.ToString("0.0000");
			temp[(int)TableItemIndex.amt]=t_amt.ToString("0.00");
			ListViewItem item2=new ListViewItem(temp);
			item2.ImageIndex=0;
			hzTable.Items.Clear();
			hzTable.Items.Add(item2);
		}

		/// <summary>
		/// Loads every tax classification code into swcmcode. Each item has id 0 and a name built
		/// from the name and full name with asterisks around and between them.
		/// </summary>
		private void GetAllSwCmcode()
		{
			try
			{
				DataTable table=serverobj.GetAllSwCmcode("");
				swcmcode.Items.Clear();
				foreach(DataRow r in table.Rows)
				{
					swcmcode.Items.Add(0,(string)r["code"],"*"+(string)r["name"]+"*"+(string)r["fullname"]);
				}	
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Reloads the buyer list and empties both grids and the editors. scObj is not touched, so
		/// a caller must set it or rebuild rows itself.
		/// </summary>
		private void ClearText()
		{
			try
			{
				GetClient();
				swcmcode.Visible=false;
				hgcmname.Visible=false;
				ggxh.Visible=false;
				qnt.Visible=false;
				yb_amt.Visible=false;
				BgdTable.Items.Clear();
				hzTable.Items.Clear();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Starts a new invoice with a hyphenated GUID ("D" format) as its ID, then adds the first
		/// blank row.
		/// </summary>
		private void Add()
		{
			ClearText();
			scObj=new CkfpTssb();
			scObj.ckfp_ID=Guid.NewGuid().ToString("D");
			// A domestic invoice is in RMB (142), whose rate per 100 is 100.
			scObj.bicode="142";
			scObj.yb_hl=100;
			AddItem(BgdTable,null,-1,0);
		}
		/// <summary>
		/// Inserts a blank row above the selected row and reopens the editor for it.
		/// </summary>
		private void InsertRow()
		{
			if(BgdTable.SelectedItems.Count > 0)
			{
				AddItem(BgdTable,null,BgdTable.SelectedItems[0].Index,0);
				ShowControl();
			}
		}
		/// <summary>
		/// The trailing blank row cannot be deleted, so the grid keeps its final empty row. After a
		/// delete, selection stays at the same index, or moves to the last row if the index is now
		/// past the end.
		/// </summary>
		private void DelRow()
		{
			if(BgdTable.SelectedItems.Count > 0 && BgdTable.SelectedItems[0].Index!=BgdTable.Items.Count-1)
			{
				int selindex=BgdTable.SelectedItems[0].Index;
				RemoveItem(BgdTable,BgdTable.SelectedItems[0].Index);
				if(BgdTable.Items.Count==0)
					AddItem(BgdTable,null,0,0);
				else if(selindex<BgdTable.Items.Count)
					BgdTable.Items[selindex].Selected=true;
				else
					BgdTable.Items[BgdTable.Items.Count-1].Selected=true;
				ShowControl();
			}
		}
		/// <summary>
		/// Saves the buyer as a new title only when the name was typed rather than picked from the
		/// list (SelectedIndex -1). Any failure is swallowed, so the invoice save that follows
		/// still runs.
		/// </summary>
		private void SaveInvoiceTitle()
		{
			try
			{
                if (gfnsrmc.SelectedIndex == -1)
                {
                    DataTable dt = serverobj.CreateInvoiceTitleTable();
                    DataRow dr = dt.NewRow();
                    dr["ID"] = 0;
                    dr["cpcode"] = cpcode;
                    dr["code"] = "";
                    dr["nsrmc"] = gfnsrmc.Text;
                    dr["nsrsbh"] = gfnsrsbh.Text;
                    dr["dzdh"] = gfdzdh.Text;
                    dr["yhzh"] = gfyhzh.Text;
                    dr["memo"] = "";
                    dt.Rows.Add(dr);
                    // AcceptChanges runs before SaveInvoiceTitle, so the new row reaches the
                    // server marked Unchanged rather than Added.
                    dt.AcceptChanges();
                    serverobj.SaveInvoiceTitle(dt);
                }
			}
			catch
            {
            }
		}
		/// <summary>
		/// Copies the header fields into scObj, then validates. Check and the tax-code test can
		/// throw, and button1_Click shows that message with nothing saved. After the invoice is
		/// stored, isEdit is cleared before any export, so the form can close without a prompt.
		/// </summary>
		private void Save()
		{
			scObj.gfnsrmc=gfnsrmc.Text;
			scObj.gfnsrsbh=gfnsrsbh.Text;
			scObj.gfdzdh=gfdzdh.Text;
			scObj.gfyhzh=gfyhzh.Text;
			scObj.fpnote=fpbz.Text;
			scObj.Check();
			// Stops at Count-1 so the trailing blank row, which has no tax code, is not checked.
			for(int i=0;i < scObj.TssbList.Count-1;i++)
			{
				if(!serverobj.CheckSwCmcode(scObj.TssbList[i].swcmcode))
					throw new Exception("税收分类编码不可用："+scObj.TssbList[i].swcmname);
			}

			SaveInvoiceTitle();
			serverobj.SaveCkfp(scObj);
            isEdit = false;
            MessageBox.Show(this,"发票数据保存成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			// Export and code matching come after the save message and report their own errors, so
			// a failure there does not undo the save or keep the form open.
			if (AutoOutputCheckBox.Checked) ExportCkfpTemplates(scObj.ckfp_ID);
			SaveCmcodeMatch();
        }

		/// <summary>
		/// Builds code-match rows for grid rows whose Tag holds a DataRow, pairing its cmcode with
		/// the row's name and tax code. Grid row i and TssbList[i] must refer to the same line.
		/// </summary>
		private void SaveCmcodeMatch()
		{
			try
			{
				DataTable dt=serverobj.CreateCmcodeMatchTable();
				for(int i=0;i<BgdTable.Items.Count-1;i++)
				{
					ListViewItem item=BgdTable.Items[i];
					if(item.Tag!=null)
					{
						DataRow dr=dt.NewRow();
						dr["cpcode"]=cpcode;
						dr["hgcmcode"]=(item.Tag as DataRow)["cmcode"];
						dr["hgcmname"]=scObj.TssbList[i].hgcmname;
						dr["swcmcode"]=scObj.TssbList[i].swcmcode;
						dt.Rows.Add(dr);
					}
				}
				if (dt.Rows.Count>0) serverobj.SaveCmcodeMatch(dt);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"编码匹配数据上传失败",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Writes the saved invoice as XML into the configured output folder and optionally passes
		/// each file to autoimport. An empty CkfpOutputPath or a null factory exits without output.
		/// Errors are shown in a message box and never rethrown.
		/// </summary>
		private void ExportCkfpTemplates(string ckfp_ID)
		{
			try
			{
				DataRow cfgrow=Server.GetConfiguration();
				if (this.VersionType == VersionType.TSSB_CY)
				{
					cfgrow["CkfpType"] = "0";
					Server.SaveConfiguration(cfgrow);
				}
				string path=(string)cfgrow["CkfpOutputPath"];
				string outfilename="";
				if(path=="")return;
				if(!System.IO.Directory.Exists(path))System.IO.Directory.CreateDirectory(path);
				// Makes sure the folder ends with a backslash, since the file name is appended by
				// plain concatenation.
				if(!path.EndsWith("\\"))path+="\\";
                
				InvoiceFactory factory=serverobj.GetCkfpFactory(ckfp_ID);
				if(factory!=null)
				{
					// Single quotes in the ID are doubled because the ID is placed inside a quoted
					// filter string. Row 0 of the result is then read as the saved invoice.
					DataTable dt=serverobj.GetAllCkfp("ckfp.ckfp_ID='"+(ckfp_ID ?? "").Replace("'","''")+"'");
					// With an invoice number the name is IA_<inv_no>_<bsm>.xml; without one it is
					// IA_<bsm>.xml.
					if((string)dt.Rows[0]["inv_no"]!="")
						outfilename="IA_"+(string)dt.Rows[0]["inv_no"]+"_"+(string)dt.Rows[0]["bsm"]+".xml";
					else
						outfilename="IA_"+(string)dt.Rows[0]["bsm"]+".xml";
                    // Returns the paths of the files actually written, which may be more than one.
                    // The loop below works through each of them.
                    string[] outputfiles=factory.OutputMultipleXmlFile(path+outfilename);
					if(AutoImportCheckBox.Checked)
					{
						try
						{
                            MessageBox.Show(this, "请打开开票软件的“开具增值税普通发票”界面，总共需传送" + outputfiles.Length.ToString() + "份发票！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            for (int i = 0; i < outputfiles.Length; i++)
                            {
                                autoimport.ImportXmlFile(outputfiles[i]);
                                try
                                {
                                    // Each imported invoice number is written back to the same
                                    // invoice row and saved. A failure here is ignored, so
                                    // importing continues.
                                    dt.Rows[0]["inv_no"] = autoimport.InvoiceNumber;
                                    serverobj.SaveCkfp(dt.Rows[0]);
                                }
                                catch
                                {
                                }

                                // After each file except the last, the user may stop the remaining
                                // transfers.
                                if (i == outputfiles.Length - 1)
                                {
                                    break;
                                }
                                if (MessageBox.Show(this, "第" + (i + 1).ToString() + "份发票[" + autoimport.InvoiceNumber + "]传送完成，总共" + outputfiles.Length.ToString() + "份发票，是否继续传送？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                {
                                    break;
                                }
                            }
						}
						catch(Exception ex)
						{
							MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}					
					}
				}

			}
			catch(Exception ex)
			{
                MessageBox.Show(this,ex.Message,"文件输出错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
        }
		
		#endregion

		#region 事件
		/// <summary>
		/// When the text reaches MaxLength, focus moves to the next control in tab order.
		/// </summary>
		private void ControlTextChanged(object sender, System.EventArgs e)
		{
			if((sender as TextBox).Text.Length==(sender as TextBox).MaxLength)
			{
				this.SelectNextControl(sender as Control,true,true,false,false);
			}
			isEdit=true;
		}
		/// <summary>
		/// Enter moves forward, except from an empty buyer name. Backspace in an empty or read-only
		/// plain TextBox moves back. The exact type check leaves out derived text boxes.
		/// </summary>
		private void ControlKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Enter:
                    if (sender == gfnsrmc && gfnsrmc.Text == "") return;
					this.SelectNextControl(sender as Control,true,true,false,false);
					break;
				case Keys.Back:
					if(sender.GetType() == typeof(System.Windows.Forms.TextBox))
					{
						if((sender as System.Windows.Forms.TextBox).Text.Length==0 || (sender as System.Windows.Forms.TextBox).ReadOnly)
							this.SelectNextControl(sender as Control,false,true,false,false);
					}
					break;
			}
		}
		/// <summary>
		/// DialogResult is set only after Save returns, so a validation error leaves the form open.
		/// </summary>
		private void button1_Click(object sender,System.EventArgs e)
		{
			try
			{
				Save();
				this.DialogResult=DialogResult.OK;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}	
		/// <summary>
		/// Only clears isEdit, so a later close does not prompt.
		/// </summary>
		private void button4_Click(object sender,System.EventArgs e)
		{
			try
			{
                isEdit = false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}	
		}
		/// <summary>
		/// Accepts only b, h, d and backspace (char 8), upper-casing the letters. Any other key is
		/// replaced with '\0'.
		/// </summary>
		private void dzbq_flag_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if( e.KeyChar == 'b'||e.KeyChar =='B'||e.KeyChar=='h'||e.KeyChar=='H'
				||e.KeyChar=='d'||e.KeyChar=='D'||e.KeyChar==(char)8 )
				e.KeyChar=char.ToUpper(e.KeyChar);
			else
				e.KeyChar='\0';
		}
		#endregion

		#region 表格相关事件
		private void BgdTable_Click(object sender, System.EventArgs e)
		{
			ShowControl();
		}

		/// <summary>
		/// Records which column was pressed, so that the click and selection handlers calling
		/// ShowControl open that column's editor.
		/// </summary>
		private void BgdTable_MouseDown(object sender, MouseEventArgs e)
		{
			MousePoint.X=e.X;
			MousePoint.Y=e.Y;
			ColIndex=GetColumnIndex(BgdTable,MousePoint);		
		}

		private void BgdTable_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowControl();
        }

		private void swcmcode_SelectedItemChanged(int OldIndex, int NewIndex)
		{
			try
			{
				TssbData Tag = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
				// The comparison skips the update when the selected code already belongs to the
				// row, as when ShowControl preselects it. The row is then not marked edited and no
				// extra row is added.
				if(swcmcode.SelectedIndex>=0 && Tag.swcmcode!=swcmcode.SelectedItem.code)
				{
					Tag.swcmcode=swcmcode.SelectedItem.code;					
					Tag.swcmname=swcmcode.SelectedItem.name;
					ListViewItem item=BgdTable.SelectedItems[0];
					item.SubItems[(int)TableItemIndex.swcmname].Text=Tag.swcmname;
					isEdit=true;				
					// A tax code picked on the last row opens the next one.
					if(BgdTable.SelectedItems[0].Index==BgdTable.Items.Count-1) AddItem(BgdTable,null,-1,0);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        //客户货名
        private void hgcmname_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				//客户货名
				TssbData Tag = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
				// Mirrors the typed name into the row data and its cell on every keystroke.
				Tag.hgcmname=hgcmname.Text;
				ListViewItem item=BgdTable.SelectedItems[0];
				item.SubItems[(int)TableItemIndex.cmname].Text=Tag.hgcmname;
				isEdit=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        //数量
        private void qnt_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				TssbData Tag = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
				// The stored quantity is rounded to 4 decimals to match the "0.0000" display. For
				// example, 1.23456 is stored as 1.2346. Text that cannot be converted, such as a
				// lone "." or "-" typed first, is reported in a message box.
				Tag.qnt=Server.Round(Convert.ToDouble(qnt.Text),4);
				ListViewItem item=BgdTable.SelectedItems[0];
				// The cell shows the unrounded converted text formatted to 4 decimals, which
				// matches the rounded stored value.
				item.SubItems[(int)TableItemIndex.qnt].Text=Convert.ToDouble(qnt.Text).ToString("0.0000");
				CountNumber();
				isEdit=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
        
        //金额
        private void yb_amt_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				TssbData Tag = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
				// The amount is stored unrounded, while the cell shows it to 2 decimals. Totals in
				// CountNumber are summed from the displayed text, not from the stored value. Like
				// the quantity, text that cannot be converted is reported in a message box.
				Tag.amt=Convert.ToDouble(yb_amt.Text);
				ListViewItem item=BgdTable.SelectedItems[0];
				item.SubItems[(int)TableItemIndex.amt].Text=Convert.ToDouble(yb_amt.Text).ToString("0.00");
				CountNumber();
				isEdit=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Enter moves the editor through the columns of a row, then to the next row. An empty tax
		/// code or name holds the cursor in place. Other keys are ignored.
		/// </summary>
		private void BgdTableControl_KeyDown(object sender, KeyEventArgs e)
		{
			Keys key=e.KeyCode;
			switch(key)
			{
				case Keys.Enter:
                    if (sender == swcmcode && swcmcode.SelectedIndex == -1) return;
                    if (sender == hgcmname && hgcmname.Text == "") return;
					// On the last real row (Count-2, just above the blank one), Enter on the
					// amount also moves focus to save-and-add, or to save when that is disabled.
					if(sender==yb_amt && BgdTable.SelectedItems[0].Index==BgdTable.Items.Count-2)
					{
						if (button4.Enabled) button4.Focus();
						else button1.Focus();
					}
					// Columns advance one at a time, but unit is skipped. For example, from ggxh
					// (3) the next is 4, which becomes qnt (5). From qnt the next is unit price
					// (6), which has no editor.
					if(ColIndex < (int)TableItemIndex.amt)
					{
						ColIndex++;
						if(ColIndex >= (int)TableItemIndex.unit && ColIndex < (int)TableItemIndex.qnt)
							ColIndex=(int)TableItemIndex.qnt;
					}
					else
					{
						// After the amount, the cursor wraps to the tax code column of the next
						// row.
						ColIndex=(int)TableItemIndex.swcmname;
						if(BgdTable.SelectedItems==null)
							BgdTable.Items[0].Selected=true;
						else if(BgdTable.SelectedItems[0].Index < BgdTable.Items.Count-1)
							BgdTable.Items[BgdTable.SelectedItems[0].Index+1].Selected=true;
						else
						{
							// On the trailing row there is no next row, so the selection is
							// cleared and ShowControl opens nothing.
							BgdTable.SelectedItems[0].Selected=false;
						}
					}
					ShowControl();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Keeps the totals row aligned with the grid, since both use the same column order.
		/// </summary>
		private void BgdTable_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
		{
			hzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
		}
		#endregion

		/// <summary>
		/// Asks before closing while isEdit is set. Answering No cancels the close.
		/// </summary>
		private void Tssb_scForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(isEdit)
			{
				if(MessageBox.Show(this,"申报数据修改未保存，是否关闭？","询问",MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
				{
					e.Cancel=true;
				}
			}
		}

		/// <summary>
		/// Auto-import depends on output files, so it is enabled only while auto output is checked.
		/// Unchecking output also unchecks import.
		/// </summary>
		private void AutoOutputCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(AutoOutputCheckBox.Checked)
			{
				AutoImportCheckBox.Enabled=true;
			}
			else
			{
				AutoImportCheckBox.Enabled=false;
				AutoImportCheckBox.Checked=false;
			}
		}

		/// <summary>
		/// Same pattern as the name editor, for the model column.
		/// </summary>
		private void ggxh_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				TssbData Tag = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
				Tag.ggxh=ggxh.Text;
				ListViewItem item=BgdTable.SelectedItems[0];
				item.SubItems[(int)TableItemIndex.ggxh].Text=Tag.ggxh;
				isEdit=true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// Fills the buyer's tax number, address and bank account from the title table stored in
        /// gfnsrmc.Tag, matched by the item's ID. No selection means nothing changes.
        /// </summary>
        private void gfnsrmc_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            if (gfnsrmc.SelectedIndex < 0) return;
            DataRow row = (gfnsrmc.Tag as DataTable).Select("ID=" + gfnsrmc.SelectedItem.id)[0];
            gfnsrsbh.Text = (string)row["nsrsbh"];
            gfdzdh.Text = (string)row["dzdh"];
            gfyhzh.Text = (string)row["yhzh"];
            isEdit = true;
        }

        private void gfnsrmc_TextChanged(object sender, EventArgs e)
        {
            isEdit = true;
        }

        private void fpbz_TextChanged(object sender, EventArgs e)
        {
            isEdit = true;
        }
	}

}
