/*
 * Shows and maintains the electronic-invoice log for one company code. Rows come from
 * Server.GetAllDzfpLog, filtered by a HighSearch condition and an optional 30-day bound, and each
 * list item keeps its DataRow in Tag for later actions. Toolbar clicks are routed by caption
 * through RunFunction. Long jobs start a BackgroundWorker and then block on a modal WaitForm,
 * which each completed handler disposes. Import and query paths build CreateTable rows, may
 * download the invoice PDF and upload it as a cloud document, write the number back per
 * declaration, and end with one SaveDzfpLog call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Reflection;

using Belsadex.Tssb;
using Belsadex.Service;

using JalteRel.WinForm;
using JalteRel.Data;

using InvoiceAssistant.AutomaticInvoicing;
using Belsadex.Common;
using InvoiceAssistant.Authentication;

using System.Xml;
using System.Net;

namespace InvoiceAssistant.Business
{
	/// <summary>
	/// 电子发票开票日志。
	/// </summary>
	public class DzfpLogForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// listView1 gets its columns in the order bsm, fpqqlsh, fp_dm, inv_no, kprq,
		/// invoiceFileUrl, statusMsg, op_date, 状态, gfnsrmc, gfnsrsbh, je, se, so SubItems indexes 0
		/// to 12 follow that list. ShowData, the sort types in listView1_ColumnClick and every
		/// SubItems[n] lookup in this form depend on that order.
		/// </summary>
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton FilterButton;
		private System.Windows.Forms.ToolStripButton RefreshButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton ExportButton;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStripButton InvoicePrintButton;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader7;
		private ColumnHeader columnHeader8;
		private ColumnHeader columnHeader9;
		private ToolStripButton InvoiceViewButton;
		private ToolStripButton InvoiceStatusButton;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripComboBox PageType;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private ColumnHeader columnHeader10;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader12;
		private ColumnHeader columnHeader13;
		private Button button3;
		private ToolStripButton DelAllButton;
		private ToolStripButton UploadButton;
		private System.ComponentModel.BackgroundWorker uploadCloudWorker;
		private Button button4;
		private Button button5;
		private ToolStripLabel toolStripLabel3;
		private ToolStripTextBox Copies;
		private PrintDialog printDialog1;
		private BackgroundWorker importWorker;
		private ToolStripLabel toolStripLabel2;
		private ToolStripComboBox filterComboBox;
		private ToolStripSplitButton ImportButton;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem2;
		private BackgroundWorker invoiceDownloadWorker;
		private Button button6;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem toolStripMenuItem3;
		private BackgroundWorker invoiceBatchDownloadWorker;

		/// <summary>
		/// Data access object bound to cpcode in the constructor; every load, save, delete, cloud
		/// upload and credential or cookie lookup in this form goes through it.
		/// </summary>
		private Server serverobj;
		private int destWidth = 0;
		private int destHeight = 0;
		private Bitmap imageObj;
		private Process pdfDocumentPrintObj;
		/// <summary>
		/// Modal wait dialog for the current background job. RunFunction creates a new one for each
		/// job, the matching RunWorkerCompleted handler disposes it, and the long import and
		/// download loops update its MessageText with progress.
		/// </summary>
		private WaitForm waitobj;
		/// <summary>
		/// Company code passed in at construction; it is stamped on every imported log row, on
		/// every cloud document message and on the download address that ConvertUrl builds.
		/// </summary>
		private string cpcode = "";
		/// <summary>
		/// Filter dialog built by InitFilter; its GetWhereSQL result is the base condition that
		/// ShowData sends to the server.
		/// </summary>
		private HighSearch filterObj;
		/// <summary>
		/// One comparer is reused for every header click; listView1_ColumnClick sets its compare
		/// type, calls ConvertSortType and sets the column before each sort.
		/// </summary>
		private ListViewItemCompare sortobj = new ListViewItemCompare();
		/// <summary>
		/// Tax digital-account client; SearchInvoice, ImportTaxDigitalInvoice, DownloadInvoice and
		/// DownloadBatchInvoiceRecord each replace it with a new instance and log it in before use.
		/// </summary>
		private WebTaxDigitalAccount webobj;
		/// <summary>
		/// Edition chosen by the caller; the constructor reads it to decide whether the batch print
		/// and cloud upload buttons are shown.
		/// </summary>
		private VersionType VersionType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DzfpLogForm(string cpcode, VersionType versionType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Stored before the Server object and the filter are created, because both use the
			// company code or the form state set up here.
			this.cpcode=cpcode;
            this.VersionType = versionType;

            // Created once per form, so every later server call works against the same
            // company-bound instance.
            serverobj = new Server(cpcode);
			// Index 0 selects the first entry of each list, so printing starts with 横向居中 and
			// ShowData starts with the 近一个月 range that adds the 30-day bound.
			PageType.SelectedIndex=0;
			filterComboBox.SelectedIndex=0;
			// Runs after InitializeComponent because InitFilter reads this.Text, which the
			// designer code sets to the form caption.
			InitFilter();

            // The batch print and cloud upload buttons are hidden in the designer and are made
            // visible here for these four editions; for any other edition they stay hidden.
            switch (this.VersionType)
            {
                case VersionType.重卡电子发票_lite:
                case VersionType.重卡电子发票_zukeyun:
                case VersionType.跨境电子发票_lite:
                case VersionType.跨境电子发票_zukeyun:
                    InvoicePrintButton.Visible = true;
                    UploadButton.Visible = true;
                    break;
            }
        }

		~DzfpLogForm()
		{	
			try
			{
				if(pdfDocumentPrintObj!=null)
					pdfDocumentPrintObj.Kill();
			}
			catch{}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DzfpLogForm));
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.FilterButton = new System.Windows.Forms.ToolStripButton();
			this.RefreshButton = new System.Windows.Forms.ToolStripButton();
			this.InvoiceViewButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.InvoiceStatusButton = new System.Windows.Forms.ToolStripButton();
			this.UploadButton = new System.Windows.Forms.ToolStripButton();
			this.DelAllButton = new System.Windows.Forms.ToolStripButton();
			this.InvoicePrintButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.ImportButton = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.ExportButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.filterComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.Copies = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.PageType = new System.Windows.Forms.ToolStripComboBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.button3 = new System.Windows.Forms.Button();
			this.uploadCloudWorker = new System.ComponentModel.BackgroundWorker();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.importWorker = new System.ComponentModel.BackgroundWorker();
			this.invoiceDownloadWorker = new System.ComponentModel.BackgroundWorker();
			this.button6 = new System.Windows.Forms.Button();
			this.invoiceBatchDownloadWorker = new System.ComponentModel.BackgroundWorker();
			this.toolStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader5,
			this.columnHeader6,
			this.columnHeader9,
			this.columnHeader7,
			this.columnHeader8,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader10,
			this.columnHeader11,
			this.columnHeader12,
			this.columnHeader13});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 29);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(747, 324);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 14;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "报关单编号";
			this.columnHeader1.Width = 150;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "订单编号";
			this.columnHeader2.Width = 150;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "发票代码";
			this.columnHeader5.Width = 90;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "发票号码";
			this.columnHeader6.Width = 70;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "开票日期";
			this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader9.Width = 80;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "文件地址";
			this.columnHeader7.Width = 200;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "开票状态";
			this.columnHeader8.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "操作日期";
			this.columnHeader3.Width = 130;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "状态";
			this.columnHeader4.Width = 150;
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "购方名称";
			this.columnHeader10.Width = 200;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "购方税号";
			this.columnHeader11.Width = 150;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "金额";
			this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader12.Width = 100;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "税额";
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader13.Width = 80;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FilterButton,
			this.RefreshButton,
			this.InvoiceViewButton,
			this.toolStripSeparator1,
			this.toolStripButton1,
			this.toolStripButton2,
			this.toolStripButton3,
			this.InvoiceStatusButton,
			this.UploadButton,
			this.DelAllButton,
			this.InvoicePrintButton,
			this.toolStripSeparator3,
			this.ImportButton,
			this.ExportButton,
			this.toolStripSeparator2,
			this.toolStripLabel2,
			this.filterComboBox,
			this.toolStripLabel3,
			this.Copies,
			this.toolStripLabel1,
			this.PageType});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(747, 29);
			this.toolStrip1.TabIndex = 13;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// FilterButton
			// 
			this.FilterButton.Image = ((System.Drawing.Image)(resources.GetObject("FilterButton.Image")));
			this.FilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.FilterButton.Name = "FilterButton";
			this.FilterButton.Size = new System.Drawing.Size(52, 26);
			this.FilterButton.Text = "筛选";
			this.FilterButton.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// RefreshButton
			// 
			this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
			this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RefreshButton.Name = "RefreshButton";
			this.RefreshButton.Size = new System.Drawing.Size(52, 26);
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// InvoiceViewButton
			// 
			this.InvoiceViewButton.Image = ((System.Drawing.Image)(resources.GetObject("InvoiceViewButton.Image")));
			this.InvoiceViewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.InvoiceViewButton.Name = "InvoiceViewButton";
			this.InvoiceViewButton.Size = new System.Drawing.Size(76, 26);
			this.InvoiceViewButton.Text = "查看发票";
			this.InvoiceViewButton.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 29);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(76, 26);
			this.toolStripButton1.Text = "选择所有";
			this.toolStripButton1.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(76, 26);
			this.toolStripButton2.Text = "选择反选";
			this.toolStripButton2.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(76, 26);
			this.toolStripButton3.Text = "清除选择";
			this.toolStripButton3.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// InvoiceStatusButton
			// 
			this.InvoiceStatusButton.Image = ((System.Drawing.Image)(resources.GetObject("InvoiceStatusButton.Image")));
			this.InvoiceStatusButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.InvoiceStatusButton.Name = "InvoiceStatusButton";
			this.InvoiceStatusButton.Size = new System.Drawing.Size(76, 26);
			this.InvoiceStatusButton.Text = "状态查询";
			this.InvoiceStatusButton.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// UploadButton
			// 
			this.UploadButton.Image = ((System.Drawing.Image)(resources.GetObject("UploadButton.Image")));
			this.UploadButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.UploadButton.Name = "UploadButton";
			this.UploadButton.Size = new System.Drawing.Size(88, 26);
			this.UploadButton.Text = "上传云单证";
			this.UploadButton.ToolTipText = "上传云单证";
			this.UploadButton.Visible = false;
			this.UploadButton.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// DelAllButton
			// 
			this.DelAllButton.Image = ((System.Drawing.Image)(resources.GetObject("DelAllButton.Image")));
			this.DelAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DelAllButton.Name = "DelAllButton";
			this.DelAllButton.Size = new System.Drawing.Size(76, 26);
			this.DelAllButton.Text = "批量删除";
			this.DelAllButton.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// InvoicePrintButton
			// 
			this.InvoicePrintButton.Image = ((System.Drawing.Image)(resources.GetObject("InvoicePrintButton.Image")));
			this.InvoicePrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.InvoicePrintButton.Name = "InvoicePrintButton";
			this.InvoicePrintButton.Size = new System.Drawing.Size(76, 26);
			this.InvoicePrintButton.Text = "批量打印";
			this.InvoicePrintButton.Visible = false;
			this.InvoicePrintButton.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 29);
			// 
			// ImportButton
			// 
			this.ImportButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem2,
			this.toolStripSeparator4,
			this.toolStripMenuItem3,
			this.toolStripMenuItem1});
			this.ImportButton.Image = ((System.Drawing.Image)(resources.GetObject("ImportButton.Image")));
			this.ImportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(64, 26);
			this.ImportButton.Text = "导入";
			this.ImportButton.ButtonClick += new System.EventHandler(this.ImportButton_ButtonClick);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(184, 22);
			this.toolStripMenuItem2.Text = "批量开票结果导入";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(181, 6);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(184, 22);
			this.toolStripMenuItem3.Text = "按批量开票记录导入";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
			this.toolStripMenuItem1.Text = "按开票日期导入";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// ExportButton
			// 
			this.ExportButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportButton.Image")));
			this.ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(52, 26);
			this.ExportButton.Text = "导出";
			this.ExportButton.Click += new System.EventHandler(this.ToolButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 29);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(68, 17);
			this.toolStripLabel2.Text = "数据范围：";
			// 
			// filterComboBox
			// 
			this.filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.filterComboBox.Items.AddRange(new object[] {
			"近一个月",
			"所有数据"});
			this.filterComboBox.Name = "filterComboBox";
			this.filterComboBox.Size = new System.Drawing.Size(121, 25);
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(44, 17);
			this.toolStripLabel3.Text = "份数：";
			this.toolStripLabel3.Visible = false;
			// 
			// Copies
			// 
			this.Copies.MaxLength = 2;
			this.Copies.Name = "Copies";
			this.Copies.Size = new System.Drawing.Size(20, 23);
			this.Copies.Text = "1";
			this.Copies.Visible = false;
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(68, 17);
			this.toolStripLabel1.Text = "打印设置：";
			// 
			// PageType
			// 
			this.PageType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PageType.Items.AddRange(new object[] {
			"横向居中",
			"纵向居中",
			"平铺",
			"1版2页"});
			this.PageType.Name = "PageType";
			this.PageType.Size = new System.Drawing.Size(75, 25);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 353);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(747, 22);
			this.statusStrip1.TabIndex = 15;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(75, 17);
			this.toolStripStatusLabel1.Text = "总共0条记录";
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(128, 176);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(112, 23);
			this.button1.TabIndex = 16;
			this.button1.Text = "A4横向居中打印";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(328, 176);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 17;
			this.button2.Text = "原大小";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Visible = false;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "数电票开具结果EXCEL文件|NSR-*.XLS;NSR-*.XLSX|航天信息发票明细EXCEL文件|*.XLS;*.XLSX|百望云发票明细EXCEL文件|*.XLS;*.XLSX|百旺金赋发票明细XML文件|*.XML|正泰税务系统发票明细EXCEL文件|*.XLS;*.XLSX";
			// 
			// button3
			// 
			this.button3.Location = new System.Drawing.Point(328, 232);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 18;
			this.button3.Text = "一页两份";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Visible = false;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// uploadCloudWorker
			// 
			this.uploadCloudWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.uploadCloudWorker_DoWork);
			this.uploadCloudWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.uploadCloudWorker_RunWorkerCompleted);
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point(400, 136);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(75, 23);
			this.button4.TabIndex = 19;
			this.button4.Text = "button4";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Visible = false;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(136, 224);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(112, 23);
			this.button5.TabIndex = 16;
			this.button5.Text = "A4纵向居中打印";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Visible = false;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// importWorker
			// 
			this.importWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.importWorker_DoWork);
			this.importWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.importWorker_RunWorkerCompleted);
			// 
			// invoiceDownloadWorker
			// 
			this.invoiceDownloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.invoiceDownloadWorker_DoWork);
			this.invoiceDownloadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.invoiceDownloadWorker_RunWorkerCompleted);
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(448, 192);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(144, 23);
			this.button6.TabIndex = 20;
			this.button6.Text = "下载批量开票历史记录";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Visible = false;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// invoiceBatchDownloadWorker
			// 
			this.invoiceBatchDownloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.invoiceBatchDownloadWorker_DoWork);
			this.invoiceBatchDownloadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.invoiceBatchDownloadWorker_RunWorkerCompleted);
			// 
			// DzfpLogForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(747, 375);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.statusStrip1);
			this.Name = "DzfpLogForm";
			this.Text = "电子发票开票日志";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Builds the field list of the 筛选 dialog. Each Field pairs a caption with a dzfp_log
		/// column and a data type, and the database type follows the cloud-data mode so the
		/// generated SQL matches the backend that ShowData queries. If construction throws,
		/// filterObj can stay null, and the later calls to it in 筛选 and ShowData then fail and show
		/// their own messages.
		/// </summary>
		private void InitFilter()
		{
			try
			{
                if (Server.IsCloudDataMode())
                    filterObj = new HighSearch(HighSearch.DatabaseType.SqlServer);
                else
                    filterObj = new HighSearch(HighSearch.DatabaseType.Access);
				// ProjectName takes the form caption set in InitializeComponent, one more reason
				// this method runs after it.
				filterObj.ProjectName=this.Text;
				Field field;
                // Column names are qualified with dzfp_log so the produced condition can be
                // combined with the op_date bound that ShowData prefixes.
                field = new Field("报关单编号", "dzfp_log.bsm", "", DataType.String, true, false);
				filterObj.Fields.Add(field);
                field = new Field("订单编号", "dzfp_log.fpqqlsh", "", DataType.String, true, false);
                filterObj.Fields.Add(field);
                field = new Field("发票代码", "dzfp_log.fp_dm", "", DataType.String, true, false);
                filterObj.Fields.Add(field);
                field = new Field("发票号码", "dzfp_log.inv_no", "", DataType.String, true, false);
				filterObj.Fields.Add(field);
                // kprq is typed Date and op_date below is DateTime, while je and se are Decimal;
                // these types tell HighSearch how to treat each column.
                field = new Field("开票日期", "dzfp_log.kprq", "", DataType.Date, true, false);
                filterObj.Fields.Add(field);
                field = new Field("文件地址", "dzfp_log.invoiceFileUrl", "", DataType.String, true, false);
                filterObj.Fields.Add(field);
                field = new Field("购方名称", "dzfp_log.gfnsrmc", "", DataType.String, true, false);
                filterObj.Fields.Add(field);
                field = new Field("购方税号", "dzfp_log.gfnsrsbh", "", DataType.String, true, false);
                filterObj.Fields.Add(field);
                field = new Field("金额", "dzfp_log.je", "", DataType.Decimal, true, false);
                filterObj.Fields.Add(field);
                field = new Field("税额", "dzfp_log.se", "", DataType.Decimal, true, false);
                filterObj.Fields.Add(field);
                field = new Field("操作日期", "dzfp_log.op_date", "", DataType.DateTime, true, false);
                filterObj.Fields.Add(field);
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}	
		}
        
        #region Code//SelectItem
        /// <summary>
        /// 选择记录
        /// </summary>
        /// <param name="type"></param>
        private void SelectItem(int type)
		{
			foreach(ListViewItem item in listView1.Items)
			{
				// type 1 checks every item, 2 inverts each item's check and 3 clears them all; any
				// other value leaves the items unchanged. RunFunction maps 选择所有, 选择反选 and 清除选择 to
				// 1, 2 and 3.
				switch(type)
				{
					case 1:
						item.Checked=true;
						break;
					case 2:
						item.Checked=!item.Checked;
						break;
					case 3:
						item.Checked=false;
						break;
				}
			}
		}
        #endregion
        #region Code//GetCopies
        private int GetCopies()
		{
			try
			{
				return Convert.ToInt16(Copies.Text);
			}
			catch
			{
				return 1;
			}
		}
        #endregion
        #region Code//listView1_ColumnClick
        /// <summary>
        /// listView1_ColumnClick
        /// </summary>
        private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The sorter is attached only for this call and detached at the end, so items added
			// later by ShowData keep the server's order instead of being resorted on insert.
			listView1.ListViewItemSorter=sortobj;
			switch(e.Column)
			{
                // Columns 4 (开票日期) and 7 (操作日期) hold date text and compare as dates; 11 (金额) and
                // 12 (税额) use the Long compare type; every other column compares as a string.
                case 4:
                case 7:
                    sortobj.CompareType = ListViewItemCompareType.Date;
                    break;
                case 11:
				case 12:
					sortobj.CompareType=ListViewItemCompareType.Long;
					break;
				default:
					sortobj.CompareType=ListViewItemCompareType.String;
					break;																								
			}
			// ConvertSortType is called on every click, before the column index is assigned and
			// whether or not the same column was clicked last time.
			sortobj.ConvertSortType();
			sortobj.ColumnIndex=e.Column;
			listView1.Sort();
			// Sorting moves rows, so the alternating background is repainted by new position: even
			// positions get WhiteSmoke and odd ones White, the same striping ShowData applies on
			// load.
			for(int i=0;i<listView1.Items.Count;i++)
			{
				if(i%2==0)
					listView1.Items[i].BackColor=System.Drawing.Color.WhiteSmoke;
				else
					listView1.Items[i].BackColor=System.Drawing.Color.White;
			}	
			
			listView1.ListViewItemSorter =null;
		}
        #endregion
        #region Code//ToolButton_Click
        /// <summary>
        /// ToolButton_Click
        /// </summary>
        private void ToolButton_Click(object sender, System.EventArgs e)
		{
			// ToolStripItem.ToString returns the item's Text, so the dispatch is by caption.
			// Changing a button's Text in the designer without changing the matching case in
			// RunFunction leaves that button doing nothing.
			RunFunction(sender.ToString());
		}
		#endregion
		#region Code//RunFunction
		/// <summary>
		/// Central dispatcher keyed by caption strings. The worker cases call RunWorkerAsync before
		/// ShowDialog because the modal dialog blocks here. RunWorkerCompleted is raised on this UI
		/// thread, so it can only run once the dialog's message loop is pumping, by which time
		/// waitobj has been assigned.
		/// </summary>
		private void RunFunction(string functionName)
		{
			switch(functionName)
			{
				// Only an OK from the filter dialog reloads; cancelling keeps the list as it is.
				case "筛选":
					if(filterObj.ShowDialog(this)==DialogResult.OK)
						ShowData();
					break;
				case "刷新":
					ShowData();
					break;
				case "查看发票":
					OpenInvoice();
					break;
				case "选择所有":
					SelectItem(1);
					break;
				case "选择反选":
					SelectItem(2);
					break;
				case "清除选择":
					SelectItem(3);
					break;
				case "状态查询":
					// Calling RunWorkerAsync on a worker that is still busy throws
					// InvalidOperationException; the modal wait dialog keeps the toolbar from
					// being clicked again while the job runs.
					backgroundWorker1.RunWorkerAsync();
					waitobj=new WaitForm("正在读取发票状态，请稍候……");
					waitobj.ShowDialog(this);
					break;
				// 云备份 and 上传云单证 share the upload worker; no toolbar item in this form carries the
				// caption 云备份.
				case "云备份":
				case "上传云单证":
					uploadCloudWorker.RunWorkerAsync();
					waitobj=new WaitForm("正在上传云单证，请稍候……");
					waitobj.ShowDialog(this);
					break;
				case "批量删除":
					DelAll();
					break;
				// The print dialog supplies the printer name and copy count that PrintPDF and
				// PrintPDFV4 read from printDialog1.PrinterSettings.
				case "批量打印":
					if(printDialog1.ShowDialog(this)==DialogResult.OK)
						PrintInvoice();
					break;
				// The chosen filter entry, not the file's extension, decides which parser
				// importWorker_DoWork runs, so picking the wrong entry feeds the file to the wrong
				// column layout.
				case "导入":
					if(openFileDialog1.ShowDialog(this)==DialogResult.OK)
					{
						importWorker.RunWorkerAsync();
						waitobj=new WaitForm("正在导入开票结果数据，请稍候……");
						waitobj.ShowDialog(this);
					}
					break;
				// The dialog instance is passed as the worker argument so the DoWork handler can
				// read its SDate and EDate after the dialog has closed.
				case "开具发票导入":
					{
						InvoiceDownloadForm dialog=new InvoiceDownloadForm();
						if(dialog.ShowDialog(this)==DialogResult.OK)
						{
							invoiceDownloadWorker.RunWorkerAsync(dialog);
							waitobj=new WaitForm("正在导入发票开具数据，请稍候……");
							waitobj.ShowDialog(this);
						}
					}
					break;
				case "批量开票记录导入":
					{
						InvoiceDownloadForm dialog=new InvoiceDownloadForm();
						// The same dialog type is reused with a different title and field caption;
						// its SDate and EDate feed DownloadBatchInvoiceRecord.
						dialog.TitleName="批量开票记录导入";
						dialog.FieldName="操作日期";
						if(dialog.ShowDialog(this)==DialogResult.OK)
						{
							invoiceBatchDownloadWorker.RunWorkerAsync(dialog);
							waitobj=new WaitForm("正在导入发票批量开票记录，请稍候……");
							waitobj.ShowDialog(this);
						}
					}
					break;
				case "导出":
					Export();
					break;
			}
		}
		#endregion
		#region Code//ShowData
		/// <summary>
		/// Reloads the whole list: it builds the WHERE clause, fetches dzfp_log rows, then fills
		/// listView1 with one item per row and keeps the DataRow in Tag for DelAll and
		/// SearchInvoice.
		/// </summary>
		private void ShowData()
		{
			try
			{
				string whereSQL=filterObj.GetWhereSQL();

                // Index 0 (近一个月) adds a lower bound of today minus 30 days on op_date; index 1
                // (所有数据) uses the filter alone, which can be empty.
                if (filterComboBox.SelectedIndex == 0)
                {
                    // Date literals differ by backend: SQL Server takes a quoted string and Access
                    // takes #...#. With the filter a='1' the Access form becomes
                    // dzfp_log.op_date>=#yyyy-MM-dd# and (a='1'). The parentheses keep an OR
                    // inside the user filter from escaping the date bound.
                    if (Server.IsCloudDataMode())
                    {
                        // An empty filter gives the date bound alone, so no dangling "and" is
                        // produced.
                        if (whereSQL == "")
                            whereSQL = "dzfp_log.op_date>='" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") + "'";
                        else
                            whereSQL = "dzfp_log.op_date>='" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") + "' and (" + whereSQL + ")";
                    }
                    else
                    {
                        if (whereSQL == "")
                            whereSQL = "dzfp_log.op_date>=#" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") + "#";
                        else
                            whereSQL = "dzfp_log.op_date>=#" + DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") + "# and (" + whereSQL + ")";
                    }
                }
                DataTable table = serverobj.GetAllDzfpLog(whereSQL);
				listView1.Items.Clear();
				// statusStrip1.Items[0] is toolStripStatusLabel1; it shows the number of rows
				// returned, set before the items are added.
				this.statusStrip1.Items[0].Text="总共"+table.Rows.Count.ToString()+"条记录";

				listView1.BeginUpdate();
				foreach(DataRow row in table.Rows)
				{
					// The array is sized to the 13 columns. Slot 8 is never filled here, and slots
					// 4 and 9 to 12 stay unset when their data is missing; unset slots show blank.
					string[] subitems=new string[listView1.Columns.Count];
					// The direct string casts need bsm, fpqqlsh, fp_dm, inv_no, invoiceFileUrl and
					// statusMsg to be non-null; a DBNull in any of them throws
					// InvalidCastException and ends the load in the catch below.
					subitems[0]=(string)row["bsm"];
                    subitems[1]=(string)row["fpqqlsh"];
                    subitems[2] = (string)row["fp_dm"];
                    subitems[3] = (string)row["inv_no"];
                    // The invoice date is shown only when an invoice number exists, so a row with
                    // kprq set but an empty number shows a blank date.
                    if (subitems[3]!="" && row["kprq"] != DBNull.Value)
                        subitems[4] = Convert.ToDateTime(row["kprq"]).ToString("yyyy-MM-dd");

                    subitems[5]= (string)row["invoiceFileUrl"];
                    subitems[6]= (string)row["statusMsg"];
                    // op_date is converted without a DBNull check, so every returned row must
                    // carry an operation date.
                    subitems[7] = Convert.ToDateTime(row["op_date"]).ToString("yyyy-MM-dd HH:mm:ss");

                    if (row["gfnsrmc"] != DBNull.Value)
                        subitems[9]= (string)row["gfnsrmc"];
                    if (row["gfnsrsbh"] != DBNull.Value)
                        subitems[10] = (string)row["gfnsrsbh"];
                    // Amounts are formatted with two decimals, for example 1234.5 shows as
                    // 1234.50; this text is what the Long sort type later compares.
                    if (row["je"] != DBNull.Value)
                        subitems[11] = Convert.ToDecimal(row["je"]).ToString("0.00");
                    if (row["se"] != DBNull.Value)
                        subitems[12] = Convert.ToDecimal(row["se"]).ToString("0.00");

                    ListViewItem item=new ListViewItem(subitems);
					// Items.Count before Add is the new item's position, so rows 0, 2, 4 and so on
					// get WhiteSmoke and the others keep the default background.
					if(listView1.Items.Count%2==0)
						item.BackColor=System.Drawing.Color.WhiteSmoke;
					// Tag holds the source DataRow. DelAll reads its ID and SearchInvoice copies
					// its fields, so both depend on the columns that GetAllDzfpLog returns.
					item.Tag=row;
					listView1.Items.Add(item);
				}
				listView1.EndUpdate();
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion
		#region Code//DelAll
		/// <summary>
		/// Deletes every checked row by its database ID after a Yes in the confirmation box, then
		/// reloads. With nothing checked an empty array is passed to DelDzfpLog and the success
		/// message still appears.
		/// </summary>
		private void DelAll()
		{
			try
			{
				if(MessageBox.Show(this,"确定要批量删除打勾的数据？","询问",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					System.Collections.ArrayList idlist=new ArrayList();
					foreach(ListViewItem item in listView1.Items)
					{
						if(item.Checked==true)
							idlist.Add((int)((DataRow)item.Tag)["ID"]);
					}

					// Copies the ArrayList into the int[] that DelDzfpLog takes.
					int[] bsms=new int[idlist.Count];
					for(int i=0;i<idlist.Count;i++)
					{
						bsms[i]=(int)idlist[i];
					}

                    serverobj.DelDzfpLog(bsms);
                    MessageBox.Show(this, "电子发票开票记录删除成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The reload rebuilds the list from the server, so deleted rows disappear and
                    // the checks on the remaining rows are cleared.
                    ShowData();
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion	

		private void doc_PrintPage(object sender, PrintPageEventArgs e)
		{
			int posX=e.MarginBounds.X;
			int posY=e.MarginBounds.Y;

			int width=imageObj.Width;
			int height=imageObj.Height;
            Rectangle adRect = e.PageBounds;
			GraphicsUnit units=GraphicsUnit.Pixel;
            RectangleF bounds = imageObj.GetBounds(ref units);
            if (bounds.Width < adRect.Width)
                adRect.Width =(int) bounds.Width;
            if (bounds.Height < adRect.Height)
                adRect.Height =(int) bounds.Height;
            e.Graphics.DrawImage(imageObj,adRect,0,0,imageObj.Width, imageObj.Height,GraphicsUnit.Pixel);
			imageObj.Dispose();
			imageObj=null;
		}

		private void PrintImageDocument(string fileName)
		{
			PrintDocument doc = new PrintDocument();
			doc.DocumentName=Path.GetFileName(fileName);

			Margins margin = new Margins(0,0,0,0);
			doc.DefaultPageSettings.Margins=margin;

			imageObj = new Bitmap(fileName);
			
			//获取图片宽高比
			if (imageObj.Width > imageObj.Height)//图片是横向的
			{
				doc.DefaultPageSettings.Landscape=true;
				destWidth=842;
				destHeight=595;
			}
			else//图片是纵向的
			{
				doc.DefaultPageSettings.Landscape=false;
				destWidth=595;
				destHeight=842;				
			}

			foreach (PaperSize ps in doc.PrinterSettings.PaperSizes)
			{
				if(ps.PaperName.Equals("A4"))
					doc.DefaultPageSettings.PaperSize=ps;
			}
			
			doc.PrintPage+=new PrintPageEventHandler(doc_PrintPage);
			try
			{
                PrintController pc = new StandardPrintController();//标准打印输出类型设置
                doc.PrintController = pc;
				doc.Print();
			}
			catch
			{
				throw (new Exception("图片文档打印出错！"));
			}
		}

		private void PrintDocument(string fileName)
		{
			if(!File.Exists(fileName))
				throw(new Exception("打印文档不存在！"));

			//用默认打印机打印
			if(pdfDocumentPrintObj==null)
				pdfDocumentPrintObj=new Process();
			pdfDocumentPrintObj.StartInfo.CreateNoWindow=true;
			pdfDocumentPrintObj.StartInfo.WindowStyle=ProcessWindowStyle.Hidden;
			pdfDocumentPrintObj.StartInfo.UseShellExecute=true;
			pdfDocumentPrintObj.StartInfo.FileName=fileName;
			pdfDocumentPrintObj.StartInfo.Verb="print"; 
            pdfDocumentPrintObj.Start();
		}		

		/// <summary>
		/// Opens the file address of the selected row through the shell, so an http address opens
		/// in the default browser. Nothing happens when no row is selected or the address is empty;
		/// MultiSelect is off, so SelectedItems holds at most one item.
		/// </summary>
		private void OpenInvoice()
		{
            try
            {
                if (listView1.SelectedItems.Count > 0)
                    if (listView1.SelectedItems[0].SubItems[5].Text != "")
                    {
                        // ConvertUrl turns a stored cloud document ID into a download address;
                        // full http addresses pass through unchanged.
                        Process.Start(ConvertUrl(listView1.SelectedItems[0].SubItems[5].Text));
                    }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SearchInvoice1()
        {
            try
            {
                DataRow dsrow = Server.GetConfiguration();
                WebAisino aisinoObj;
                if ((string)dsrow["AisinoAPPKey"]!="" && (string)dsrow["AisinoAPPSecret"]!="")
                {
                    aisinoObj = new WebAisino((string)dsrow["AisinoAPPKey"], (string)dsrow["AisinoAPPSecret"]);

                    string appToken = (string)dsrow["AisinoToken"];
                    string lastDate = (string)dsrow["AisinoTokenDate"];
                    if (appToken == "")
                    {
                        appToken = aisinoObj.GetAccessToken();
                        lastDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        DateTime dt2 = DateTime.ParseExact(lastDate, "yyyy-MM-dd", null);
                        if (dt2.CompareTo(DateTime.Now.Date) < 0)
                        {
                            appToken = aisinoObj.GetAccessToken();
                            lastDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
                        }
                    }
                    aisinoObj.AppToken = appToken;
                    dsrow["AisinoToken"] = appToken;
                    dsrow["AisinoTokenDate"] = lastDate;
                    Server.SaveConfiguration(dsrow);
                }
                else
                {
                    string nsrsbh = "";
                    DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
                    if (cpinfoTable.Rows.Count == 0)
                    {
                        throw (new Exception("获取企业配置文件错误！"));
                    }
                    else
                    {
                        if ((string)cpinfoTable.Rows[0]["shxy_no"] != "")
                            nsrsbh = (string)cpinfoTable.Rows[0]["shxy_no"];
                        else
                            nsrsbh = (string)cpinfoTable.Rows[0]["nsrdj_no"];
                    }
                    aisinoObj = new WebAisino("YOUR_AISINO_APP_KEY", "YOUR_AISINO_APP_SECRET", nsrsbh);
                    aisinoObj.AppToken = serverobj.GetAisinoAccessToken(nsrsbh);
                    if (aisinoObj.AppToken == "")
                    {
                        MessageBox.Show(this, "电子发票服务授权失效，请重新授权！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        System.Diagnostics.Process.Start("https://open.jss.com.cn/authorize?appKey=YOUR_AISINO_APP_KEY&response_type=code&redirect_uri=https://service.example/BELSADEXService/InvoiceService.aspx&appKey=YOUR_AISINO_APP_KEY");
                        return;
                    }
                }

				foreach(ListViewItem item in listView1.Items)
				{
					if(item.Checked==true)
					{
                        try
                        {
                            DataTable inttable = aisinoObj.GetElectronicInvoice(new string[] { item.SubItems[1].Text });
                            foreach (DataRow row in inttable.Rows)
                            {
                                row["cpcode"] = (item.Tag as DataRow)["cpcode"];
                                row["bsm"] = (item.Tag as DataRow)["bsm"];

                                item.SubItems[2].Text = (string)row["fp_dm"];
                                item.SubItems[3].Text = (string)row["inv_no"];
                                item.SubItems[4].Text = Convert.ToDateTime(row["kprq"]).ToString("yyyy-MM-dd");
                                item.SubItems[5].Text = (string)row["invoiceFileUrl"];
                                item.SubItems[6].Text = (string)row["statusMsg"];

                                (item.Tag as DataRow)["fp_dm"]=row["fp_dm"];
                                (item.Tag as DataRow)["inv_no"]=row["inv_no"];
                                (item.Tag as DataRow)["kprq"]=row["kprq"];
                                (item.Tag as DataRow)["invoiceFileUrl"]=row["invoiceFileUrl"];
                                (item.Tag as DataRow)["statusMsg"]=row["statusMsg"];
                                //回写报关单开票信息
                                try
                                {
                                    serverobj.SaveBgdProperty((string)row["bsm"], (string)row["inv_no"],Convert.ToDateTime(row["kprq"]));
                                }
                                catch { }

                            }
                            serverobj.UpdateDzfpLog(inttable);
                        }
                        catch (Exception err)
                        {
                            item.SubItems[item.SubItems.Count - 1].Text = err.Message;
                        }
					}
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
        }

        /// <summary>
        /// Runs on backgroundWorker1 for 状态查询. Each checked row that has an invoice number but no
        /// file address is looked up on the tax digital platform. Its PDF is downloaded and
        /// uploaded as a cloud document, and the document ID is recorded. Processed rows go into a
        /// CreateTable table and are saved together. Exceptions thrown before the inner try, such
        /// as missing company info or credit code, reach RunWorkerCompleted as e.Error; later
        /// failures are shown here.
        /// </summary>
        private void SearchInvoice()
        {
            DataRow dsrow = Server.GetConfiguration();

            CloudDocumentMessage cloudmsg = new CloudDocumentMessage();
            string tssbCookieHeader = "";
            string nsrsbh = "";

            // An empty company info table stops the query; only the first row's shxy_no is read.
            DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
            if (cpinfoTable.Rows.Count == 0)
                throw (new Exception("获取企业配置文件错误！"));

            nsrsbh = (string)cpinfoTable.Rows[0]["shxy_no"];

            // An empty credit code stops the query before any login is tried.
            if (nsrsbh == "")
                throw (new Exception("社会信用代码不能为空！"));

            webobj = new WebTaxDigitalAccount();
            webobj.Address = (string)dsrow["DpptWebPage"];
            webobj.Nsrsbh = nsrsbh;
            webobj.BsyUserName = serverobj.GetBsyUserName();
            webobj.BsyPassword = serverobj.GetBsyPassword();
            webobj.WebBrowser = Server.WebBrowser as Belsadex.Tssb.ITssbWebBrowser;
            tssbCookieHeader = serverobj.GetTssbCookieHeader(Belsadex.Tssb.TssbCookieType.InvoiceServer);
            // Login tries the saved InvoiceServer cookie first. Only when that leaves IsLogin
            // false does it log in with the 办税员 credentials, save the new cookie and fetch the
            // public key. Any login error is swallowed, so an unlogged client still reaches the
            // loop and each row's lookup fails inside its own catch.
            try
            {
                if (tssbCookieHeader != "") webobj.Login(tssbCookieHeader);
                if (!webobj.IsLogin)
                {
                    webobj.Login();
                    tssbCookieHeader = webobj.GetCookieHeader();
                    serverobj.SaveTssbCookieHeader(tssbCookieHeader, Belsadex.Tssb.TssbCookieType.InvoiceServer);
                    webobj.GetPublicKey();
                }
            }
            catch { }

            WebTaxDigitalAccount webobj2 = webobj;
            try
            {
                // Collects only the rows that were processed; items passed over by the continue
                // below are not added and so are not saved.
                DataTable newDocTable = CreateTable();

                string bsm="";
                string invNo="";
                string fpDm="";
                string statusMsg="";

                DateTime edate = DateTime.Now.Date;
                foreach (ListViewItem item in listView1.Items)
                {
                    if (item.Checked == true)
                    {
                        try
                        {
                            // The new row copies the list item's stored values, so unchanged
                            // fields are saved back as they were loaded.
                            DataRow newDocRow = newDocTable.NewRow();

                            newDocRow["cpcode"] = cpcode;
                            newDocRow["bsm"] = (item.Tag as DataRow)["bsm"];
                            newDocRow["fpqqlsh"] = (item.Tag as DataRow)["fpqqlsh"];
                            newDocRow["fp_dm"] = (item.Tag as DataRow)["fp_dm"];
                            newDocRow["inv_no"] = (item.Tag as DataRow)["inv_no"];
                            newDocRow["kprq"] = (item.Tag as DataRow)["kprq"];
                            newDocRow["gfnsrmc"] = (item.Tag as DataRow)["gfnsrmc"];
                            newDocRow["gfnsrsbh"] = (item.Tag as DataRow)["gfnsrsbh"];
                            newDocRow["je"] = (item.Tag as DataRow)["je"];
                            newDocRow["se"] = (item.Tag as DataRow)["se"];
                            newDocRow["invoiceFileUrl"] = (item.Tag as DataRow)["invoiceFileUrl"];
                            newDocRow["statusMsg"] = (item.Tag as DataRow)["statusMsg"];
                            newDocRow["op_date"] = (item.Tag as DataRow)["op_date"];

                            // The lookup date is the invoice date when known, otherwise the
                            // operation date; the query below uses that one day as both start and
                            // end.
                            if(newDocRow["kprq"]!= DBNull.Value)
                                edate= Convert.ToDateTime(newDocRow["kprq"]);
                            else
                                edate = Convert.ToDateTime(newDocRow["op_date"]);

                            bsm =(string)newDocRow["bsm"];
                            fpDm = (string)newDocRow["fp_dm"];
                            invNo = (string)newDocRow["inv_no"];
                            try
                            {
                                
                                // Rows without an invoice number, or already holding a file
                                // address, are skipped. continue moves to the next item without
                                // adding this row, so their stored log entry is left untouched.
                                if (invNo == "" || (string)newDocRow["invoiceFileUrl"] != "")
                                {
                                    continue;
                                }
                                else
                                {
                                    // A two-second pause before each platform request spaces out
                                    // the calls when many rows are checked; 40 checked rows take
                                    // at least 80 seconds.
                                    System.Threading.Thread.Sleep(2000);
                                    // The query is by invoice code and number on a single day, and
                                    // only the first returned row is used.
                                    DataTable dt = webobj2.GetAllInvoiceList(1, "", "", fpDm, invNo, edate.Date, edate.Date, "");
                                    if (dt != null && dt.Rows.Count > 0)
                                    {
                                        newDocRow["kprq"] = dt.Rows[0]["kprq"];
                                        newDocRow["gfnsrmc"] = dt.Rows[0]["nsrmc"];
                                        newDocRow["gfnsrsbh"] = dt.Rows[0]["nsrsbh"];

                                        // The invoice is downloaded by number and date as PDF; a
                                        // null stream leaves invoiceFileUrl at its current value.
                                        Stream stream = webobj2.DownloadInvoice(invNo, Convert.ToDateTime(newDocRow["kprq"]), "PDF");
                                        if (stream != null)
                                        {
                                            try
                                            {
                                                cloudmsg.Cpcode = cpcode;
                                                cloudmsg.Bsm = bsm;
                                                // A fresh GUID in N format (32 hex digits, no
                                                // hyphens) names the cloud document. It is stored as
                                                // invoiceFileUrl, which ConvertUrl later turns into
                                                // a download address.
                                                cloudmsg.DocumentID = Guid.NewGuid().ToString("N");
                                                cloudmsg.DocumentName = invNo;
                                                cloudmsg.DocumentDate = Convert.ToDateTime(newDocRow["kprq"]);
                                                cloudmsg.DocumentType = CloudDocumentType.电子发票;
                                                cloudmsg.FileName = invNo + ".pdf";
                                                cloudmsg.FileData = stream;
                                                serverobj.UploadCloudDocument(cloudmsg);

                                                newDocRow["invoiceFileUrl"] = cloudmsg.DocumentID;
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                            catch { }

                            // The status is set to 成功 whether or not the lookup, download or
                            // upload succeeded, because their errors are swallowed above.
                            newDocRow["statusMsg"] = "成功";

                            //回写报关单开票信息
                            try
                            {
                                // Writes the invoice number and date back to the declaration when
                                // both bsm and inv_no are present. If kprq is still DBNull, the
                                // date conversion throws and the empty catch skips the write-back.
                                if((string)newDocRow["bsm"]!="" && (string)newDocRow["inv_no"]!="")
                                    serverobj.SaveBgdProperty((string)newDocRow["bsm"], (string)newDocRow["inv_no"],Convert.ToDateTime(newDocRow["kprq"]));
                            }
                            catch { }

                            newDocTable.Rows.Add(newDocRow);
                        }
                        catch (Exception err)
                        {
                            // SubItems.Count is 13, so Count - 5 is index 8, the 状态 column, which
                            // ShowData leaves blank.
                            item.SubItems[item.SubItems.Count - 5].Text = err.Message;
                        }
                    }
                }
                // One SaveDzfpLog call persists every collected row. The list is not reloaded, so
                // the refreshed values appear after 刷新.
                serverobj.SaveDzfpLog(newDocTable);
                MessageBox.Show(this, "状态查询成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SearchInvoice2()
        {
            try
            {
                DataRow dsrow = Server.GetConfiguration();
                WebAisino aisinoObj;
                if ((string)dsrow["AisinoAPPKey"] != "" && (string)dsrow["AisinoAPPSecret"] != "")
                {
                    aisinoObj = new WebAisino((string)dsrow["AisinoAPPKey"], (string)dsrow["AisinoAPPSecret"]);

                    string appToken = (string)dsrow["AisinoToken"];
                    string lastDate = (string)dsrow["AisinoTokenDate"];
                    if (appToken == "")
                    {
                        appToken = aisinoObj.GetAccessToken();
                        lastDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        DateTime dt2 = DateTime.ParseExact(lastDate, "yyyy-MM-dd", null);
                        if (dt2.CompareTo(DateTime.Now.Date) < 0)
                        {
                            appToken = aisinoObj.GetAccessToken();
                            lastDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
                        }
                    }
                    aisinoObj.AppToken = appToken;
                    dsrow["AisinoToken"] = appToken;
                    dsrow["AisinoTokenDate"] = lastDate;
                    Server.SaveConfiguration(dsrow);
                }
                else
                {
                    string nsrsbh = "";
                    DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
                    if (cpinfoTable.Rows.Count == 0)
                    {
                        throw (new Exception("获取企业配置文件错误！"));
                    }
                    else
                    {
                        if ((string)cpinfoTable.Rows[0]["shxy_no"] != "")
                            nsrsbh = (string)cpinfoTable.Rows[0]["shxy_no"];
                        else
                            nsrsbh = (string)cpinfoTable.Rows[0]["nsrdj_no"];
                    }
                    aisinoObj = new WebAisino("YOUR_AISINO_APP_KEY", "YOUR_AISINO_APP_SECRET", nsrsbh);
                    aisinoObj.AppToken = serverobj.GetAisinoAccessToken(nsrsbh);
                }
                WebElectronicInvoice webobj2 = new WebElectronicInvoice("", (string)dsrow["AisinoUserName"], (string)dsrow["AisinoPassword"]);

                DataTable newDocTable = CreateTable();

                foreach (ListViewItem item in listView1.Items)
                {
                    if (item.Checked == true)
                    {
                        try
                        {
                            DataRow newDocRow = newDocTable.NewRow();

                            newDocRow["cpcode"] = cpcode;
                            newDocRow["bsm"] = (item.Tag as DataRow)["bsm"];
                            newDocRow["fpqqlsh"] = (item.Tag as DataRow)["fpqqlsh"];
                            newDocRow["fp_dm"] = (item.Tag as DataRow)["fp_dm"];
                            newDocRow["inv_no"] = (item.Tag as DataRow)["inv_no"];
                            newDocRow["kprq"] = (item.Tag as DataRow)["kprq"];
                            newDocRow["gfnsrmc"] = (item.Tag as DataRow)["gfnsrmc"];
                            newDocRow["gfnsrsbh"] = (item.Tag as DataRow)["gfnsrsbh"];
                            newDocRow["je"] = (item.Tag as DataRow)["je"];
                            newDocRow["se"] = (item.Tag as DataRow)["se"];

                            try
                            {
                                if (aisinoObj.AppToken != "")
                                {
                                    newDocRow["invoiceFileUrl"] = aisinoObj.DownloadElectronicInvoice((string)newDocRow["fp_dm"], (string)newDocRow["inv_no"],
                                        Convert.ToDateTime(newDocRow["kprq"]), Convert.ToDecimal(newDocRow["je"]), Convert.ToDecimal(newDocRow["se"]));
                                    item.SubItems[5].Text = (string)newDocRow["invoiceFileUrl"];
                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(5000);
                                    newDocRow["invoiceFileUrl"] = webobj2.DownloadElectronicInvoice((string)newDocRow["fp_dm"], (string)newDocRow["inv_no"],
                                        Convert.ToDateTime(newDocRow["kprq"]), Convert.ToDecimal(newDocRow["je"]),Convert.ToDecimal(newDocRow["se"]));
                                    item.SubItems[5].Text = (string)newDocRow["invoiceFileUrl"];
                                }
                            }
                            catch { }

                            newDocRow["statusMsg"] = (item.Tag as DataRow)["statusMsg"];

                            newDocTable.Rows.Add(newDocRow);
                        }
                        catch (Exception err)
                        {
                            item.SubItems[item.SubItems.Count - 1].Text = err.Message;
                        }
                    }
                }
                serverobj.SaveDzfpLog(newDocTable);
                MessageBox.Show(this, "状态查询成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void UploadBgdProperty()
		{
			try
			{
				DataTable table=serverobj.CreateBgdPropertyTable();
                table.Columns.Remove("bgwt_no");
                table.Columns.Remove("idnumber");
                table.Columns.Remove("memo");
                table.AcceptChanges();
				foreach(ListViewItem item in listView1.Items)
				{
					if(item.Checked==true)
					{
                        DataRow newRow = table.NewRow();
                        newRow["cpcode"] = (item.Tag as DataRow)["cpcode"];
                        newRow["bsm"] = (item.Tag as DataRow)["bsm"];
                        newRow["jxs_date"] = (item.Tag as DataRow)["jxs_date"];
                        newRow["inv_no"] = (item.Tag as DataRow)["inv_no"];
                        newRow["yb_hl"] = (item.Tag as DataRow)["yb_hl"];
                        newRow["usd_hl"] = (item.Tag as DataRow)["usd_hl"];
                        table.Rows.Add(newRow);
					}
				}
				if(table.Rows.Count>0)
				{
					serverobj.SaveBgdProperty(table);
					MessageBox.Show(this,table.Rows.Count.ToString()+"条报关单开票信息上传成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Prints the file addresses of the checked rows with the layout chosen in PageType. Rows
		/// without an address are left out, and when none remain no print job starts.
		/// </summary>
		private void PrintInvoice()
		{
			try
			{
                ArrayList al = new ArrayList();
                foreach (ListViewItem item in listView1.Items)
                {
                    if (item.Checked == true)
                    {
                        try
                        {
                            // Column 5 is the file address, either an http address or a cloud
                            // document ID; ConvertUrl resolves it later inside the print methods.
                            if (item.SubItems[5].Text != "")
                            {
                                al.Add(item.SubItems[5].Text);
                            }
                        }
                        catch (Exception err)
                        {
                            item.SubItems[item.SubItems.Count - 1].Text = err.Message;
                        }
                    }
                }
                if (al.Count > 0)
                {
                    // Environment.Version is the CLR version. On CLR 4 the Spire assembly in the
                    // Assembly\V4.0 folder is loaded by reflection; otherwise the referenced
                    // Spire.Pdf types are used directly. PageType.SelectedIndex 0 to 3 selects the
                    // layout in both.
                    if (Environment.Version.ToString().StartsWith("4"))
                        PrintPDFV4((string[])al.ToArray(Type.GetType("System.String")), PageType.SelectedIndex);
                    else
                        PrintPDF((string[])al.ToArray(Type.GetType("System.String")), PageType.SelectedIndex);

                }
            }
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// 转换Url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string ConvertUrl(string url)
        {
            // Values that start with http, in any letter case, are returned unchanged. Anything
            // else is treated as a cloud document ID and placed in a download address with cpcode
            // and a signature. The signature is the StringToMD5Hash of a fixed prefix followed by
            // the ID, so it differs for every ID.
            if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                return url;
            else
                return string.Format("https://service.example/BelsadexService/download.aspx?cpcode={0}&documentID={1}&sign={2}", this.cpcode, url, Belsadex.Common.Server.StringToMD5Hash("YOUR_DOWNLOAD_SIGN_KEY" + url,0));
        }

        /// <summary>
        /// 打印PDF版（.NET 4.0运行时，动态加载打印组件）
        /// </summary>
        /// <param name="url"></param>
        /// <param name="printType"></param>
        private void PrintPDFV4(string[] url, int printType)
        {
            // Builds <startup path>\Assembly\V4.0\ with exactly one backslash between the parts,
            // whether or not StartupPath already ends with one.
            string assemblyPath = Application.StartupPath;
            if (!assemblyPath.EndsWith(@"\"))
                assemblyPath += @"\";
            assemblyPath += @"Assembly\V4.0\";
            // A missing assembly stops printing before any file is downloaded.
            if (!File.Exists(assemblyPath + "Spire.Pdf.dll"))
                throw (new Exception("PDF打印组件加载失败！"));

            // Every Spire type and member below is resolved by name from this assembly; a name
            // that does not resolve makes GetType or GetMethod return null, and the first use then
            // throws.
            Assembly pdfAssembly = Assembly.LoadFrom(assemblyPath + "Spire.Pdf.dll");
            Type documentType = pdfAssembly.GetType("Spire.Pdf.PdfDocument");
            Type printSettingsType = pdfAssembly.GetType("Spire.Pdf.Print.PdfPrintSettings");
            Type scalingModeType = pdfAssembly.GetType("Spire.Pdf.Print.PdfSinglePageScalingMode");
            Type documentBaseType = pdfAssembly.GetType("Spire.Pdf.PdfDocumentBase");
            Type pageCollectionType = pdfAssembly.GetType("Spire.Pdf.Widget.PdfPageCollection");

            // The overloads are picked by parameter type so the byte[] and Stream loaders are not
            // ambiguous.
            MethodInfo loadFromBytes = documentType.GetMethod("LoadFromBytes", new Type[] { typeof(byte[]) });
            MethodInfo loadFromStream = documentType.GetMethod("LoadFromStream", new Type[] { typeof(Stream) });
            MethodInfo printMethod = documentType.GetMethod("Print");

            WebClient wc = new WebClient();
            object doc = null;
            // Only the 平铺 case reads this document, for the default printer's default paper size.
            PrintDocument pd = new PrintDocument();
            object settings = null;

            // One pass per address, except 1版2页, which uses two addresses per pass through the
            // extra i++ at the end of its case.
            for (int i = 0; i < url.Length; i++)
            {
                switch (printType)
                {
                    // Both centred layouts download the PDF, set a custom A4 paper and choose a
                    // single-page layout; they differ only in the arguments passed to
                    // SelectSinglePageLayout.
                    case 0://横向居中
                    case 1://纵向居中
                        {
                            doc = Activator.CreateInstance(documentType);
                            loadFromBytes.Invoke(doc, new object[] { wc.DownloadData(ConvertUrl(url[i])) });
                            settings = documentType.GetProperty("PrintSettings").GetValue(doc, null);
                            // Converts A4 from points to hundredths of an inch, the unit PaperSize
                            // uses: for 595 by 842 points this gives 595 / 72 × 100 ≈ 826 and 842
                            // / 72 × 100 ≈ 1169.
                            PaperSize paperSize = new PaperSize("Custom", (int)(Spire.Pdf.PdfPageSize.A4.Width / 72 * 100), (int)(Spire.Pdf.PdfPageSize.A4.Height / 72 * 100));
                            // RawKind 0 marks the size as custom rather than one of the printer's
                            // predefined paper kinds.
                            paperSize.RawKind = 0;
                            settings.GetType().GetProperty("PaperSize").SetValue(settings, paperSize, null);
                            // The scaling mode is passed as an integer because its enum type is
                            // reachable only through reflection. printType 0 passes (1, true) and
                            // printType 1 passes (0, false); for the same layouts PrintPDF names
                            // ActualSize with true and FitSize with false.
                            MethodInfo singlePageLayout = settings.GetType().GetMethod("SelectSinglePageLayout", new Type[] { scalingModeType, typeof(bool) });
                            if (printType == 0)
                                singlePageLayout.Invoke(settings, new object[] { 1, true });
                            else
                                singlePageLayout.Invoke(settings, new object[] { 0, false });
                            // The printer and copy count come from printDialog1, which
                            // PrintInvoice showed just before.
                            settings.GetType().GetProperty("PrinterName").SetValue(settings, printDialog1.PrinterSettings.PrinterName, null);
                            settings.GetType().GetProperty("Copies").SetValue(settings, printDialog1.PrinterSettings.Copies, null);
                            // Each document is printed and disposed before the next address is
                            // downloaded, so only one PDF is held in memory at a time.
                            printMethod.Invoke(doc, null);
                            (doc as IDisposable).Dispose();
                        }
                        break;
                    case 2://平铺
                        {
                            doc = Activator.CreateInstance(documentType);
                            loadFromBytes.Invoke(doc, new object[] { wc.DownloadData(ConvertUrl(url[i])) });
                            settings = documentType.GetProperty("PrintSettings").GetValue(doc, null);
                            settings.GetType().GetProperty("PrinterName").SetValue(settings, printDialog1.PrinterSettings.PrinterName, null);
                            settings.GetType().GetProperty("Copies").SetValue(settings, printDialog1.PrinterSettings.Copies, null);
                            // 平铺 uses the default printer's default page size instead of the
                            // custom A4, and the mode integer 0 with true.
                            printSettingsType.GetProperty("PaperSize").SetValue(settings, pd.DefaultPageSettings.PaperSize, null);
                            MethodInfo singlePageLayout = printSettingsType.GetMethod("SelectSinglePageLayout", new Type[] { scalingModeType, typeof(bool) });
                            singlePageLayout.Invoke(settings, new object[] { 0, true });
                            printMethod.Invoke(doc, null);
                            (doc as IDisposable).Dispose();
                        }
                        break;
                    // 1版2页 merges two consecutive invoices into one document and prints two pages
                    // per sheet. With five addresses the pairs are (0,1) and (2,3), then address 4
                    // is loaded on its own.
                    case 3://1版2页
                        {
                            doc = Activator.CreateInstance(documentType);
                            MemoryStream mergedStream = new MemoryStream();
                            if (i + 1 < url.Length)
                            {
                                MemoryStream firstStream = new MemoryStream();
                                MemoryStream secondStream = new MemoryStream();
                                byte[] bytes = wc.DownloadData(ConvertUrl(url[i]));
                                firstStream.Write(bytes, 0, bytes.Length);
                                bytes = wc.DownloadData(ConvertUrl(url[i + 1]));
                                secondStream.Write(bytes, 0, bytes.Length);
                                MethodInfo saveMethod = documentBaseType.GetMethod("Save", new Type[] { typeof(Stream) });
                                // MergeFiles is static, so InvokeMember gets a null target. The
                                // merged result is saved into mergedStream, and doc then loads
                                // from that stream.
                                object mergedDoc = documentType.InvokeMember("MergeFiles", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null,
                                    new object[] { new Stream[] { firstStream, secondStream } });
                                saveMethod.Invoke(mergedDoc, new object[] { mergedStream });
                                loadFromStream.Invoke(doc, new object[] { mergedStream });
                            }
                            else
                            {
                                // An unpaired last address is loaded alone and still printed with
                                // the two-up layout.
                                loadFromBytes.Invoke(doc, new object[] { wc.DownloadData(ConvertUrl(url[i])) });
                            }

                            // Each page taller than it is wide gets Rotation 3, which PrintPDF
                            // writes as RotateAngle270, before the two-up layout is applied.
                            object pages = documentType.GetProperty("Pages").GetValue(doc, null);
                            int pageCount = (int)pageCollectionType.GetProperty("Count").GetValue(pages, null);
                            for (int j = 0; j < pageCount; j++)
                            {
                                object page = pageCollectionType.GetProperty("Item").GetValue(pages, new object[] { j });
                                SizeF pageSize = (SizeF)page.GetType().GetProperty("Size").GetValue(page, null);
                                if (pageSize.Height > pageSize.Width)
                                    page.GetType().GetProperty("Rotation").SetValue(page, 3, null);
                            }

                            settings = documentType.GetProperty("PrintSettings").GetValue(doc, null);
                            settings.GetType().GetProperty("PrinterName").SetValue(settings, printDialog1.PrinterSettings.PrinterName, null);
                            settings.GetType().GetProperty("Copies").SetValue(settings, printDialog1.PrinterSettings.Copies, null);
                            MethodInfo multiPageLayout = printSettingsType.GetMethod("SelectMultiPageLayout", new Type[] { typeof(int), typeof(int) });
                            // Lays the pages out 2 by 1 on each sheet, the 1版2页 setting.
                            multiPageLayout.Invoke(settings, new object[] { 2, 1 });
                            printMethod.Invoke(doc, null);
                            (doc as IDisposable).Dispose();
                            // The extra increment skips the second address already merged. For an
                            // odd last address it moves i past the end, and the loop stops.
                            i++;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 打印PDF版
        /// </summary>
        /// <param name="url"></param>
        /// <param name="printType"></param>
        private void PrintPDF(string[] url, int printType)
        {
            // Counterpart of PrintPDFV4 that uses the referenced Spire.Pdf types directly. One
            // WebClient downloads every file into memory, so nothing is written to disk.
            WebClient wc = new WebClient();
            switch (printType)
            {
                // Same centring as PrintPDFV4: ActualSize with true for layout 0, FitSize with
                // false for layout 1, each on a custom A4 paper.
                case 0://横向居中
                case 1://纵向居中
                    for (int i = 0; i < url.Length; i++)
                    {
                        // The using block disposes each document after printing, even when Print
                        // throws.
                        using (Spire.Pdf.PdfDocument doc = new Spire.Pdf.PdfDocument())
                        {
                            doc.LoadFromBytes(wc.DownloadData(ConvertUrl(url[i])));
                            PaperSize paperSize = new PaperSize("Custom", (int)(Spire.Pdf.PdfPageSize.A4.Width / 72 * 100), (int)(Spire.Pdf.PdfPageSize.A4.Height / 72 * 100));
                            paperSize.RawKind = 0;
                            doc.PrintSettings.PaperSize = paperSize;
                            if (printType == 0)
                                doc.PrintSettings.SelectSinglePageLayout(Spire.Pdf.Print.PdfSinglePageScalingMode.ActualSize, true);
                            else
                                doc.PrintSettings.SelectSinglePageLayout(Spire.Pdf.Print.PdfSinglePageScalingMode.FitSize, false);
                            doc.PrintSettings.PrinterName = printDialog1.PrinterSettings.PrinterName;
                            doc.PrintSettings.Copies = printDialog1.PrinterSettings.Copies;
                            doc.Print();
                        }
                    }
                    break;
                case 2://平铺
                    PrintDocument pd = new PrintDocument();
                    for (int i = 0; i < url.Length; i++)
                    {
                        using (Spire.Pdf.PdfDocument doc = new Spire.Pdf.PdfDocument())
                        {
                            doc.LoadFromBytes(wc.DownloadData(ConvertUrl(url[i])));
                            // The page size is taken from a fresh PrintDocument, which is the
                            // default printer's default paper, not the printer picked in
                            // printDialog1.
                            doc.PrintSettings.PaperSize = pd.DefaultPageSettings.PaperSize;
                            doc.PrintSettings.SelectSinglePageLayout(Spire.Pdf.Print.PdfSinglePageScalingMode.FitSize, true);
                            doc.PrintSettings.PrinterName = printDialog1.PrinterSettings.PrinterName;
                            doc.PrintSettings.Copies = printDialog1.PrinterSettings.Copies;
                            doc.Print();
                        }
                    }
                    break;
                case 3://1版2页
                    // Steps by two; with an odd count the last address prints alone, still with
                    // the two-up layout.
                    for (int i = 0; i < url.Length; i += 2)
                    {
                        using (Spire.Pdf.PdfDocument doc = new Spire.Pdf.PdfDocument())
                        {
                            MemoryStream mergedStream = new MemoryStream();
                            if (i + 1 < url.Length)
                            {
                                MemoryStream firstStream = new MemoryStream();
                                MemoryStream secondStream = new MemoryStream();
                                byte[] bytes = wc.DownloadData(ConvertUrl(url[i]));
                                firstStream.Write(bytes, 0, bytes.Length);
                                bytes = wc.DownloadData(ConvertUrl(url[i + 1]));
                                secondStream.Write(bytes, 0, bytes.Length);
                                // Both downloads are copied into memory streams and merged; the
                                // merged document is saved to mergedStream and loaded back into
                                // doc.
                                Spire.Pdf.PdfDocument.MergeFiles(new Stream[] { firstStream, secondStream }).Save(mergedStream);
                                doc.LoadFromStream(mergedStream);
                            }
                            else
                            {
                                doc.LoadFromBytes(wc.DownloadData(ConvertUrl(url[i])));
                            }
                            // Each page taller than it is wide is rotated 270 degrees before the
                            // two-up layout is applied.
                            for (int j = 0; j < doc.Pages.Count; j++)
                            {
                                if (doc.Pages[j].Size.Height > doc.Pages[j].Size.Width)
                                    doc.Pages[j].Rotation = Spire.Pdf.PdfPageRotateAngle.RotateAngle270;
                            }
                            // SelectMultiPageLayout(2, 1) gives the 1版2页 arrangement of two pages
                            // on one sheet.
                            doc.PrintSettings.SelectMultiPageLayout(2, 1);
                            doc.PrintSettings.PrinterName = printDialog1.PrinterSettings.PrinterName;
                            doc.PrintSettings.Copies = printDialog1.PrinterSettings.Copies;
                            doc.Print();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 上传云单证
        /// </summary>
        private void UploadCloudDocument()
        {
            // Runs on uploadCloudWorker. Each checked row with a file address is downloaded into
            // memory and uploaded as an 电子发票 cloud document linked to its bsm. Successful rows are
            // unchecked and failed ones turn red. One exception after the loop reports the
            // failures, so RunWorkerCompleted shows an error instead of 云备份成功.
            WebClient wc = new WebClient();
            bool hasError = false;
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.Checked == true)
                {
                    try
                    {
                        // Rows with an empty address are passed over and stay checked, without
                        // being marked as failed.
                        if (item.SubItems[5].Text != "")
                        {
                            string bsm = item.SubItems[0].Text;
                            string fileUrl = item.SubItems[5].Text;
                            // The file name is the invoice code followed by the number; code 0123
                            // and number 456 give 0123456.pdf.
                            string fileName = item.SubItems[2].Text + item.SubItems[3].Text;
                            // The date is parsed back from the list text in column 4; an empty
                            // date cell makes the conversion throw, and the row is marked as
                            // failed.
                            DateTime kprq = Convert.ToDateTime(item.SubItems[4].Text);

                            // The address goes to WebClient exactly as it appears in the list,
                            // without ConvertUrl.
                            byte[] bytes = wc.DownloadData(fileUrl);
                            MemoryStream stream = new MemoryStream();
                            stream.Write(bytes, 0, bytes.Length);
                            // Rewinds to the start after writing so the upload reads the whole
                            // file.
                            stream.Seek(0, SeekOrigin.Begin);

                            CloudDocumentMessage cloudmsg = new CloudDocumentMessage();
                            cloudmsg.Cpcode = cpcode;
                            cloudmsg.ContractNo = "";
                            cloudmsg.Bsm = bsm;
                            cloudmsg.DocumentID = Guid.NewGuid().ToString("N");
                            cloudmsg.DocumentName = bsm;
                            cloudmsg.DocumentDate = kprq;
                            cloudmsg.DocumentType = CloudDocumentType.电子发票;
                            cloudmsg.FileName = fileName + ".pdf";
                            cloudmsg.FileData = stream;
                            serverobj.UploadCloudDocument(cloudmsg);
                            stream.Close();
                            // Unchecking the successful rows means a second run retries only the
                            // rows that failed.
                            item.Checked = false;
                        }
                    }
                    catch
                    {
                        // Red text marks a failed row until the list is reloaded by ShowData.
                        item.ForeColor = Color.Red;
                        hasError = true;
                    }
                }
            }
            // Thrown only after the loop, so every checked row is tried before the error is
            // reported.
            if (hasError)
                throw (new Exception("存在云备份失败电子票！"));
        }

        /// <summary>
        /// 单元格为空时返回默认值
        /// </summary>
        private object SetDefaultValue(object dataObj,object newValue)
        {
            // Returns newValue when the cell is DBNull and the cell unchanged otherwise;
            // ImportZtxt passes "" so the string casts that follow do not fail on empty cells.
            if (dataObj == DBNull.Value)
                return newValue;
            else
                return dataObj;
        }

        /// <summary>
        /// 导入正泰税务系统发票明细Excel文件
        /// </summary>
        /// <param name="fileName"></param>
        private void ImportZtxt(string fileName)
        {
            // Reads the first worksheet of a detail export by fixed column positions, adds one log
            // row per sheet row and saves them all in one call. Any exception aborts the import in
            // the catch below, before SaveDzfpLog, so nothing from the file is saved.
            try
            {
                // Matches any run of 18 digits; used below to find a declaration number inside the
                // remark text.
                Regex rg2 = new Regex(@"\d{18}");

                //打开发票
                string strConn;
                // Tries the Jet 4.0 provider first and falls back to ACE 12.0 when opening fails,
                // for example with .xlsx files. HDR=Yes treats the first row as headers, and
                // IMEX=1 reads mixed-type columns as text.
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                OleDbConnection conn = new OleDbConnection(strConn);
                try
                {
                    conn.Open();
                }
                catch
                {
                    strConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                    conn = new OleDbConnection(strConn);
                    conn.Open();
                }

                string strExcel = "";
                OleDbDataAdapter myCommand = null;

                // Reads whichever sheet the provider lists first in its Tables schema; an empty
                // workbook has no first row, and the indexer throws.
                DataTable sheetsName = conn.GetSchema("Tables");
                string firstSheetName = Convert.ToString(sheetsName.Rows[0]["TABLE_NAME"]);

                strExcel = string.Format("select * from [{0}]", firstSheetName);
                myCommand = new OleDbDataAdapter(strExcel, strConn);

                //创建数据集
                DataTable sourceTable = new DataTable();
                myCommand.Fill(sourceTable);

                conn.Close();

                //字段索引值（从0开始）
                int fpdm = 4;
                // Zero-based column positions, with fpdm at 4 above. If the export's layout
                // changes, data lands in the wrong fields without any error unless a value no
                // longer converts.
                int fphm = 5;
                int kprq = 19;
                int gfmc = 15;
                int je = 16;
                int se = 17;
                int bz = 32;
                int invoiceFileUrl = 7;
                int statusMsg = 3;

                DataTable dzfpTable = CreateTable();

                string fp_dm2 = "";
                string inv_no2 = "";
                string fpqqlsh2 = "";
                string gfmc2 = "";
                string gfsbh2 = "";
                string invoiceFileUrl2 = "";
                string bz2 = "";
                string statusMsg2 = "";
                DateTime kprq2 = DateTime.Now.Date;
                decimal je2 = (decimal)0.00;
                decimal se2 = (decimal)0.00;

                for (int i = 0; i < sourceTable.Rows.Count; i++)
                {
                    fp_dm2 = (string)SetDefaultValue(sourceTable.Rows[i][fpdm], "");
                    inv_no2 = (string)SetDefaultValue(sourceTable.Rows[i][fphm], "");
                    // fpqqlsh is built from the code followed by the number; code 123 and number
                    // 456 give 123456.
                    fpqqlsh2 = fp_dm2 + inv_no2;
                    // Date, amount and tax are converted without SetDefaultValue, so an empty cell
                    // in those columns throws and aborts the whole import.
                    kprq2 = Convert.ToDateTime(sourceTable.Rows[i][kprq]);
                    gfmc2 = (string)SetDefaultValue(sourceTable.Rows[i][gfmc], "");
                    bz2 = (string)SetDefaultValue(sourceTable.Rows[i][bz], "");
                    invoiceFileUrl2 = (string)SetDefaultValue(sourceTable.Rows[i][invoiceFileUrl], "");
                    je2 = Convert.ToDecimal(sourceTable.Rows[i][je]);
                    se2 = Convert.ToDecimal(sourceTable.Rows[i][se]);
                    statusMsg2 = (string)SetDefaultValue(sourceTable.Rows[i][statusMsg], "");

                    DataRow newDocRow = dzfpTable.NewRow();

                    newDocRow["cpcode"] = cpcode;
                    newDocRow["bsm"] = "";
                    // Every 18-digit run in the remark is checked, and the last one whose digits 5
                    // to 8, read as a number, fall between 2000 and 2050 becomes bsm. A run with
                    // 1999 in those places is ignored, and with no match bsm stays empty.
                    foreach (Match m in rg2.Matches(bz2))
                    {
                        if (m.Success)
                        {
                            if (int.Parse(m.Value.Substring(4, 4)) >= 2000 && int.Parse(m.Value.Substring(4, 4)) <= 2050)
                                newDocRow["bsm"] = m.Value;
                        }
                    }
                    newDocRow["fpqqlsh"] = fpqqlsh2;
                    newDocRow["fp_dm"] = fp_dm2;
                    newDocRow["inv_no"] = inv_no2;
                    newDocRow["kprq"] = kprq2;
                    newDocRow["gfnsrmc"] = gfmc2;
                    newDocRow["gfnsrsbh"] = gfsbh2;
                    newDocRow["je"] = je2;
                    newDocRow["se"] = se2;
                    newDocRow["invoiceFileUrl"] = invoiceFileUrl2;
                    newDocRow["statusMsg"] = statusMsg2;
                    dzfpTable.Rows.Add(newDocRow);
                }

                // The collected rows are saved in one call only after every sheet row has been
                // read.
                serverobj.SaveDzfpLog(dzfpTable);
                MessageBox.Show(this, "开票记录导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 导入数电票批量开具结果Excel文件
        /// </summary>
        /// <param name="fileName"></param>
        private void ImportTaxDigitalInvoice(string fileName)
        {
            // Imports a batch issuing result workbook. Each row of sheet 批量开具结果 is read by column
            // header, bsm comes from the serial number, and the invoice is looked up on the tax
            // digital platform for date and buyer. Its PDF is uploaded as a cloud document, the
            // result text is recorded, the number is written back to the declaration, and every
            // row is saved at the end. Called by importWorker for filter entry 1 and by
            // DownloadBatchInvoiceRecord.
            try
            {
                Regex rg2 = new Regex(@"\d{18}");

                DataRow dsrow = Server.GetConfiguration();

                //打开发票
                string strConn;
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                OleDbConnection conn = new OleDbConnection(strConn);
                try
                {
                    conn.Open();
                }
                catch
                {
                    strConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                    conn = new OleDbConnection(strConn);
                    conn.Open();
                }

                string strExcel = "";
                OleDbDataAdapter myCommand = null;

                // The sheet name is fixed, so a workbook without a sheet named 批量开具结果 fails here
                // and nothing is imported.
                strExcel = "select * from [批量开具结果$]";
                myCommand = new OleDbDataAdapter(strExcel, strConn);

                //创建数据集
                DataTable sourceTable = new DataTable();
                myCommand.Fill(sourceTable);

                conn.Close();


                // One message object is reused for every upload; the fields set below are
                // overwritten before each UploadCloudDocument call.
                CloudDocumentMessage cloudmsg = new CloudDocumentMessage();
                string tssbCookieHeader = "";
                string nsrsbh = "";

                DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
                if (cpinfoTable.Rows.Count == 0)
                    throw (new Exception("获取企业配置文件错误！"));

                nsrsbh = (string)cpinfoTable.Rows[0]["shxy_no"];

                if (nsrsbh == "")
                    throw (new Exception("社会信用代码不能为空！"));
                
                // Same cookie-first login as SearchInvoice, with every login error swallowed, so a
                // failed login shows up only as rows without dates or file addresses.
                webobj = new WebTaxDigitalAccount();
                webobj.Address = (string)dsrow["DpptWebPage"];
                webobj.Nsrsbh = nsrsbh;
                webobj.BsyUserName = serverobj.GetBsyUserName();
                webobj.BsyPassword = serverobj.GetBsyPassword();
                webobj.WebBrowser = Server.WebBrowser as Belsadex.Tssb.ITssbWebBrowser;
                tssbCookieHeader = serverobj.GetTssbCookieHeader(Belsadex.Tssb.TssbCookieType.InvoiceServer);
                try
                {
                    if (tssbCookieHeader != "") webobj.Login(tssbCookieHeader);
                    if (!webobj.IsLogin)
                    {
                        webobj.Login();
                        tssbCookieHeader = webobj.GetCookieHeader();
                        serverobj.SaveTssbCookieHeader(tssbCookieHeader, Belsadex.Tssb.TssbCookieType.InvoiceServer);
                        webobj.GetPublicKey();
                    }
                }
                catch { }

                DataTable dzfpTable = CreateTable();

                string bsm = "";
                string fp_dm2 = "";
                string inv_no2 = "";
                string fpqqlsh2 = "";
                decimal je2 = (decimal)0.00;
                decimal se2 = (decimal)0.00;

                for (int i = 0; i < sourceTable.Rows.Count; i++)
                {
                    // waitobj is the dialog that RunFunction shows; the third of forty rows reads
                    // (3/40).
                    waitobj.MessageText = string.Format("正在导入开票结果({0}/{1})，请稍候……", (i + 1).ToString(), sourceTable.Rows.Count.ToString());
                    // The headers 发票流水号, 数电发票号码, 合计金额（不含税）, 开具结果 and 失败原因 must exist, and the
                    // string casts also need these text cells to be non-empty; an empty amount is
                    // read as 0.
                    fpqqlsh2 = (string)sourceTable.Rows[i]["发票流水号"];
                    inv_no2 = (string)sourceTable.Rows[i]["数电发票号码"];

                    if (sourceTable.Rows[i]["合计金额（不含税）"] == DBNull.Value)
                        je2 = (decimal)0.00;
                    else
                        je2 = Convert.ToDecimal(sourceTable.Rows[i]["合计金额（不含税）"]);

                    bsm = "";
                    // An 18-character serial that is entirely digits becomes the declaration
                    // number, since \d{18} can only match the whole string at that length. Any
                    // other serial leaves bsm empty.
                    if (fpqqlsh2.Length == 18)
                    {
                        Match m = rg2.Match(fpqqlsh2);
                        if (m.Success)
                            bsm = fpqqlsh2;
                    }
                    DataRow newDocRow = dzfpTable.NewRow();
                    newDocRow["cpcode"] = cpcode;
                    newDocRow["bsm"] = bsm;
                    newDocRow["fpqqlsh"] = fpqqlsh2;
                    newDocRow["fp_dm"] = fp_dm2;
                    newDocRow["inv_no"] = inv_no2;
                    newDocRow["je"] = je2;
                    newDocRow["se"] = se2;

                    try
                    {
                        // Two seconds between platform requests; the pause applies to every row,
                        // including rows whose lookup later fails.
                        System.Threading.Thread.Sleep(2000);
                        // Searches from one month ago to today, so an invoice issued earlier is
                        // not found and kprq and the buyer fields stay unset.
                        DataTable dbrecord = webobj.GetAllInvoiceList(1, "", "", fp_dm2, inv_no2, DateTime.Now.AddMonths(-1), DateTime.Now.Date,"");
                        if (dbrecord != null && dbrecord.Rows.Count > 0)
                        {
                            newDocRow["kprq"] = dbrecord.Rows[0]["kprq"];
                            newDocRow["gfnsrmc"] = dbrecord.Rows[0]["nsrmc"];
                            newDocRow["gfnsrsbh"] = dbrecord.Rows[0]["nsrsbh"];

                            // The PDF is fetched by the digital invoice number and the date
                            // returned by the lookup.
                            Stream stream = webobj.DownloadInvoice(inv_no2, Convert.ToDateTime(newDocRow["kprq"]), "PDF");
                            if (stream != null)
                            {
                                try
                                {
                                    cloudmsg.Cpcode = cpcode;
                                    cloudmsg.Bsm = bsm;
                                    cloudmsg.DocumentID = Guid.NewGuid().ToString("N");
                                    cloudmsg.DocumentName = inv_no2;
                                    cloudmsg.DocumentDate = Convert.ToDateTime(newDocRow["kprq"]);
                                    cloudmsg.DocumentType = CloudDocumentType.电子发票;
                                    cloudmsg.FileName = inv_no2 + ".pdf";
                                    cloudmsg.FileData = stream;
                                    serverobj.UploadCloudDocument(cloudmsg);

                                    // The cloud document ID becomes the file address; if the
                                    // upload throws, invoiceFileUrl keeps its empty default.
                                    newDocRow["invoiceFileUrl"] = cloudmsg.DocumentID;
                                }
                                catch { }
                            }
                        }
                    }
                    catch { }

                    newDocRow["statusMsg"] = "";
                    // Status is 成功 when the result cell reads exactly 成功, otherwise the text of
                    // 失败原因.
                    if ((string)sourceTable.Rows[i]["开具结果"] == "成功")
                        newDocRow["statusMsg"] = "成功";
                    else
                        newDocRow["statusMsg"] = (string)sourceTable.Rows[i]["失败原因"];

                    //回写报关单开票信息
                    try
                    {
                        // Write-back needs both bsm and inv_no. When the lookup failed, kprq is
                        // DBNull and the date conversion throws, which the empty catch absorbs.
                        if ((string)newDocRow["bsm"] != "" && (string)newDocRow["inv_no"] != "")
                            serverobj.SaveBgdProperty((string)newDocRow["bsm"], (string)newDocRow["inv_no"],Convert.ToDateTime(newDocRow["kprq"]));
                    }
                    catch { }

                    dzfpTable.Rows.Add(newDocRow);
                }
                serverobj.SaveDzfpLog(dzfpTable);
                MessageBox.Show(this, "开票记录导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Imports the invoices issued between sdate and edate (按开票日期导入). It logs in to the tax
        /// digital platform and lists the invoices, keeping only those with zero tax. It fetches
        /// each file through one of two clients depending on the number's length, writes the number
        /// back to the declaration and saves all rows at the end.
        /// </summary>
        private void DownloadInvoice(DateTime sdate, DateTime edate)
        {
            try
            {
                // TimeSpan.Days counts whole days, so a span of exactly 30 days passes and 31 is
                // rejected.
                if (edate.Subtract(sdate).Days > 30)
                    throw (new Exception("日期跨度不能超过30天！"));

                Regex rg2 = new Regex(@"\d{18}");

                DataRow dsrow = Server.GetConfiguration();
                // Second client, used below only when code plus number has 20 characters and the
                // number itself does not.
                WebElectronicInvoice webobj2 = new WebElectronicInvoice("", (string)dsrow["AisinoUserName"], (string)dsrow["AisinoPassword"]);

                CloudDocumentMessage cloudmsg = new CloudDocumentMessage();
                string tssbCookieHeader = "";
                string nsrsbh = "";

                DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
                if (cpinfoTable.Rows.Count == 0)
                    throw (new Exception("获取企业配置文件错误！"));

                nsrsbh = (string)cpinfoTable.Rows[0]["shxy_no"];

                if (nsrsbh == "")
                    throw (new Exception("社会信用代码不能为空！"));

                webobj = new WebTaxDigitalAccount();
                webobj.Address = (string)dsrow["DpptWebPage"];
                webobj.Nsrsbh = nsrsbh;
                webobj.BsyUserName = serverobj.GetBsyUserName();
                webobj.BsyPassword = serverobj.GetBsyPassword();
                webobj.WebBrowser = Server.WebBrowser as Belsadex.Tssb.ITssbWebBrowser;
                tssbCookieHeader = serverobj.GetTssbCookieHeader(Belsadex.Tssb.TssbCookieType.InvoiceServer);
                try
                {
                    if (tssbCookieHeader != "") webobj.Login(tssbCookieHeader);
                }
                catch { }
                // Unlike SearchInvoice, missing 办税员 credentials or a failed fresh login abort this
                // import with an error message.
                if (!webobj.IsLogin)
                {
                    if (webobj.BsyUserName == "" || webobj.BsyPassword == "")
                        throw (new Exception("请设置办税员用户名和密码！"));
                    webobj.Login();
                    tssbCookieHeader = webobj.GetCookieHeader();
                    serverobj.SaveTssbCookieHeader(tssbCookieHeader, Belsadex.Tssb.TssbCookieType.InvoiceServer);
                    webobj.GetPublicKey();
                }

                // GetAllInvoice returns a DataSet and only its first table is read. When no table
                // comes back the loop has no rows, and the empty save and success message still
                // follow.
                DataSet dsDetailTable = webobj.GetAllInvoice(1, "", "", "", "", sdate, edate,"");
                DataTable detailTable = new DataTable();
                if (dsDetailTable.Tables.Count > 0)
                    detailTable = dsDetailTable.Tables[0];

                DataTable dzfpTable = CreateTable();

                DateTime kprq = DateTime.Now.Date;
                string fp_dm = "";
                string fp_hm = "";
                string gfmc="";
                string gfsbh = "";
                decimal m_je =new decimal(0.00);
                decimal m_se = new decimal(0.00);
                string bz = "";
                string invoiceFileUrl = "";

                for (int i = 0; i < detailTable.Rows.Count; i++)
                {
                    waitobj.MessageText = string.Format("正在导入开票记录({0}/{1})，请稍候……", (i + 1).ToString(), detailTable.Rows.Count.ToString());
                    invoiceFileUrl = "";
                    // The fpdm, fphm, gfmc, gfsbh and bz columns are cast straight to string, so a
                    // DBNull in any of them aborts the import before anything is saved.
                    fp_dm = (string)detailTable.Rows[i]["fpdm"];
                    fp_hm = (string)detailTable.Rows[i]["fphm"];
                    kprq = Convert.ToDateTime(detailTable.Rows[i]["kprq"]);
                    gfmc = (string)detailTable.Rows[i]["gfmc"];
                    gfsbh = (string)detailTable.Rows[i]["gfsbh"];
                    m_je = Convert.ToDecimal(detailTable.Rows[i]["je"]);
                    m_se = Convert.ToDecimal(detailTable.Rows[i]["se"]);
                    bz = (string)detailTable.Rows[i]["bz"];

                    // Rows with a non-zero tax amount are skipped, so only zero-tax invoices are
                    // imported.
                    if (m_se != 0)
                        continue;

                    DataRow newDocRow = dzfpTable.NewRow();

                    newDocRow["cpcode"] = cpcode;
                    newDocRow["bsm"] = "";

                    // Same rule as ImportZtxt: the last 18-digit run in the remark whose digits 5
                    // to 8 read between 2000 and 2050 becomes bsm.
                    foreach (Match m in rg2.Matches(bz))
                    {
                        if (m.Success)
                        {
                            if (int.Parse(m.Value.Substring(4, 4)) >= 2000 && int.Parse(m.Value.Substring(4, 4)) <= 2050)
                                newDocRow["bsm"] = m.Value;
                        }
                    }

                    newDocRow["fpqqlsh"] = "";
                    newDocRow["fp_dm"] = detailTable.Rows[i]["fpdm"];
                    newDocRow["inv_no"] = detailTable.Rows[i]["fphm"];
                    newDocRow["kprq"] = detailTable.Rows[i]["kprq"];
                    newDocRow["gfnsrmc"] = detailTable.Rows[i]["gfmc"];
                    newDocRow["gfnsrsbh"] = detailTable.Rows[i]["gfsbh"];

                    newDocRow["je"] = detailTable.Rows[i]["je"];
                    newDocRow["se"] = detailTable.Rows[i]["se"];
                    newDocRow["invoiceFileUrl"] = "";

                    try
                    {
                        System.Threading.Thread.Sleep(2000);
                        // A 20-character number is downloaded as PDF from the digital platform and
                        // uploaded as a cloud document. Otherwise a code plus number of 20
                        // characters, such as a 12-character code with an 8-character number, goes
                        // to WebElectronicInvoice, which returns the address directly; any other
                        // length gets no file.
                        if (fp_hm.Length == 20)
                        {
                            Stream stream = webobj.DownloadInvoice(fp_hm, kprq, "PDF");
                            if (stream != null)
                            {
                                try
                                {
                                    cloudmsg.Cpcode = cpcode;
                                    string bsm = (string)newDocRow["bsm"];
                                    cloudmsg.Bsm = bsm;
                                    cloudmsg.DocumentID = Guid.NewGuid().ToString("N");
                                    cloudmsg.DocumentName = fp_hm;
                                    cloudmsg.DocumentDate = Convert.ToDateTime(newDocRow["kprq"]); 
                                    cloudmsg.DocumentType = CloudDocumentType.电子发票;
                                    cloudmsg.FileName = fp_hm + ".pdf";
                                    cloudmsg.FileData = stream;
                                    serverobj.UploadCloudDocument(cloudmsg);

                                    newDocRow["invoiceFileUrl"] = cloudmsg.DocumentID;
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            if ((fp_dm + fp_hm).Length == 20)
                            {
                                try
                                {
                                    // Three more seconds on top of the two-second pause that
                                    // precedes every row.
                                    System.Threading.Thread.Sleep(3000);
                                    newDocRow["invoiceFileUrl"] = webobj2.DownloadElectronicInvoice(fp_dm, fp_hm, kprq, m_je, m_se);
                                }
                                catch { }
                            }
                        }
                    }
                    catch { }

                    newDocRow["statusMsg"] = "";
                    // Every imported row is marked 成功, whatever the outcome of the download.
                    newDocRow["statusMsg"] = "成功";

                    dzfpTable.Rows.Add(newDocRow);

                    //回写报关单开票信息
                    try
                    {
                        // The write-back passes only the date part of kprq.
                        if ((string)newDocRow["bsm"] != "" && (string)newDocRow["inv_no"] != "")
                            serverobj.SaveBgdProperty((string)newDocRow["bsm"], (string)newDocRow["inv_no"],Convert.ToDateTime(newDocRow["kprq"]).Date);
                    }
                    catch { }
                }
                // All rows are saved in one call after the loop, so an error thrown earlier
                // outside the inner try blocks saves nothing.
                serverobj.SaveDzfpLog(dzfpTable);
                MessageBox.Show(this, "开票结果导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Downloads the batch issuing record workbook for the date range into a temp folder, then
        /// imports it through ImportTaxDigitalInvoice, which builds and logs in its own client
        /// again from the saved cookie.
        /// </summary>
        private void DownloadBatchInvoiceRecord(DateTime sdate, DateTime edate)
        {
            try
            {
                // Same 30-whole-day limit as DownloadInvoice.
                if (edate.Subtract(sdate).Days > 30)
                    throw (new Exception("日期跨度不能超过30天！"));

                Regex rg2 = new Regex(@"\d{18}");

                DataRow dsrow = Server.GetConfiguration();

                CloudDocumentMessage cloudmsg = new CloudDocumentMessage();
                string tssbCookieHeader = "";
                string nsrsbh = "";

                DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
                if (cpinfoTable.Rows.Count == 0)
                    throw (new Exception("获取企业配置文件错误！"));

                nsrsbh = (string)cpinfoTable.Rows[0]["shxy_no"];

                if (nsrsbh == "")
                    throw (new Exception("社会信用代码不能为空！"));

                webobj = new WebTaxDigitalAccount();
                webobj.Address = (string)dsrow["DpptWebPage"];
                webobj.Nsrsbh = nsrsbh;
                webobj.BsyUserName = serverobj.GetBsyUserName();
                webobj.BsyPassword = serverobj.GetBsyPassword();
                webobj.WebBrowser = Server.WebBrowser as Belsadex.Tssb.ITssbWebBrowser;
                tssbCookieHeader = serverobj.GetTssbCookieHeader(Belsadex.Tssb.TssbCookieType.InvoiceServer);
                try
                {
                    if (tssbCookieHeader != "") webobj.Login(tssbCookieHeader);
                }
                catch { }
                if (!webobj.IsLogin)
                {
                    if (webobj.BsyUserName == "" || webobj.BsyPassword == "")
                        throw (new Exception("请设置办税员用户名和密码！"));
                    webobj.Login();
                    tssbCookieHeader = webobj.GetCookieHeader();
                    serverobj.SaveTssbCookieHeader(tssbCookieHeader, Belsadex.Tssb.TssbCookieType.InvoiceServer);
                    webobj.GetPublicKey();
                }

                // The workbook arrives as a stream from the platform and is copied to disk below
                // before import.
                Stream stream = webobj.DownloadBatchInvoiceRecord(sdate, edate);

                // The temp folder under the startup path is deleted with all its contents and
                // recreated on every run, so only the newest downloaded workbook is kept there.
                string strPath = Application.StartupPath;
                if (!strPath.EndsWith(@"\"))
                    strPath += @"\";
                strPath += @"temp";
                if (Directory.Exists(strPath))
                    Directory.Delete(strPath, true);
                System.Threading.Thread.Sleep(2000);
                if (!Directory.Exists(strPath))
                    Directory.CreateDirectory(strPath);
                if (!strPath.EndsWith(@"\"))
                    strPath += @"\";
                // The file is named after the current time as yyyyMMddHHmmss plus .xlsx; Jet
                // cannot open .xlsx, so ImportTaxDigitalInvoice reads it through the ACE fallback.
                string fileName = strPath + DateTime.Now.ToString("yyyyMMddHHmmss")+".xlsx";
                {
                    byte[] buffer = new byte[4096];
                    int count = 0;
                    long offset = 0;
                    using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // Copies in 4 KB chunks until Read returns 0 at the end of the stream.
                        while ((count = stream.Read(buffer, 0, 4096)) > 0)
                        {
                            fs.Write(buffer, 0, count);
                            offset = fs.Length;
                        }
                        fs.Close();
                    }
                }
                // Errors from the import are shown by ImportTaxDigitalInvoice itself and do not
                // reach this catch.
                ImportTaxDigitalInvoice(fileName);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 导入航天信息发票明细Excel文件
        /// </summary>
        /// <param name="fileName"></param>
        private void Import(string fileName)
		{
			// Parses a multi-line detail export from sheet1$. Rows with a code and number start an
			// invoice and rows with an empty code continue it. One log row is written per invoice,
			// carrying the total and tax of its last line, and the file address comes from
			// WebElectronicInvoice after a five-second pause.
			try
			{
                DataRow dsrow = Server.GetConfiguration();
                WebElectronicInvoice webobj = new WebElectronicInvoice("", (string)dsrow["AisinoUserName"], (string)dsrow["AisinoPassword"]);

                string strConn;
				// The Jet OLE DB Provider is limited to Microsoft Excel 8.0 (97) and earlier. 

				strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                OleDbConnection conn = new OleDbConnection(strConn);
                try
                {
                    conn.Open();
                }
                catch
                {
                    strConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                    conn = new OleDbConnection(strConn);
                    conn.Open();
                }

                string strExcel = "";
				OleDbDataAdapter myCommand = null;			
				
				// The sheet name is fixed; a workbook without sheet1 fails here.
				strExcel="select * from [sheet1$]";
				myCommand = new OleDbDataAdapter(strExcel, strConn);
				DataTable sourceTable = new DataTable();
				myCommand.Fill(sourceTable);

				conn.Close();
                
                // Zero-based column positions: 0 code, 1 number, 2 buyer name, 3 buyer tax number,
                // 6 date, 8 serial, 14 total with tax, 16 tax.
                int fpdm=0;
                int fphm=1;
                int kprq=6;
                int fpqqlsh=8;
                int gfmc=2;
                int gfsbh=3;
                int jshj=14;
                int se=16;

				DataTable dzfpTable=CreateTable();

				string fp_dm2="";
				string inv_no2="";
				string fpqqlsh2="";
				string gfmc2="";
				string gfsbh2="";
				DateTime kprq2=DateTime.Now.Date;
                decimal jshj2=(decimal)0.00;
				decimal se2=(decimal)0.00;

				// Starting at 4 and stopping before Count - 2 means rows 0 to 3 and the last two
				// rows of the sheet are never read.
				int i=4;
				while(i<sourceTable.Rows.Count-2)
				{
					// A row with both code and number non-empty starts a new invoice and refreshes
					// every header value; the other rows reuse the previous values.
					if((sourceTable.Rows[i][fpdm]!=DBNull.Value && sourceTable.Rows[i][fphm]!=DBNull.Value && (string)sourceTable.Rows[i][fpdm]!="" && (string)sourceTable.Rows[i][fphm]!=""))
					{
						fp_dm2=(string)sourceTable.Rows[i][fpdm];
						inv_no2=(string)sourceTable.Rows[i][fphm];
						// A missing serial falls back to the code followed by the number, as in
						// ImportZtxt.
						if(sourceTable.Rows[i][fpqqlsh]==DBNull.Value)
							fpqqlsh2=fp_dm2+inv_no2;
						else
							fpqqlsh2=(string)sourceTable.Rows[i][fpqqlsh];
						kprq2=Convert.ToDateTime(sourceTable.Rows[i][kprq]);
						gfmc2=(string)sourceTable.Rows[i][gfmc];
						gfsbh2=(string)sourceTable.Rows[i][gfsbh];
					}
					// Amounts are overwritten on every row, not summed, so the record receives the
					// values of the invoice's last row.
					jshj2=Convert.ToDecimal(sourceTable.Rows[i][jshj]);
					se2=Convert.ToDecimal(sourceTable.Rows[i][se]);

					//下一行仍属于同一张发票时不生成记录
					if(!(i+1<sourceTable.Rows.Count-2 && (sourceTable.Rows[i+1][fpdm]==DBNull.Value || (string)sourceTable.Rows[i+1][fpdm]=="")))
					{
						// With 9 rows the loop reads rows 4 to 6. If row 4 has code A, row 5 an
						// empty code and row 6 code B, then at i=4 nothing is written because row
						// 5 is blank. At i=5 row 6 has a code, so A is written with row 5's
						// amounts, and at i=6 B is written since 7 is not below 7.
						DataRow newDocRow=dzfpTable.NewRow();

						newDocRow["cpcode"]=this.cpcode;
						newDocRow["bsm"]="";
						newDocRow["fpqqlsh"]=fpqqlsh2;
						newDocRow["fp_dm"]=fp_dm2;
						newDocRow["inv_no"]=inv_no2;
						newDocRow["kprq"]=kprq2;
						newDocRow["gfnsrmc"]=gfmc2;
						newDocRow["gfnsrsbh"]=gfsbh2;
						// je receives the total including tax (jshj), not a net amount.
						newDocRow["je"]=jshj2;
						newDocRow["se"]=se2;

						try
						{ 
							// Five seconds per invoice, so 60 invoices take at least five minutes.
							System.Threading.Thread.Sleep(5000);
							newDocRow["invoiceFileUrl"]=webobj.DownloadElectronicInvoice(fp_dm2, inv_no2, kprq2, jshj2, se2);
						}
						catch { }

						newDocRow["statusMsg"]="";

						dzfpTable.Rows.Add(newDocRow);
					}
					i++;
                }
                serverobj.SaveDzfpLog(dzfpTable);
				MessageBox.Show(this,"开票记录导入成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// 从百望云导入开票结果
        /// </summary>
        /// <param name="fileName"></param>
        private void ImportBwCloud(string fileName)
        {
            // Reads the first worksheet of a cloud platform export by fixed column positions and
            // saves one row per sheet row. The file address and status are taken from the sheet as
            // they are; nothing is downloaded.
            try
            {
                Regex rg2 = new Regex(@"\d{18}");
                string strConn;
                // The Jet OLE DB Provider is limited to Microsoft Excel 8.0 (97) and earlier. 

                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                OleDbConnection conn = new OleDbConnection(strConn);
                try
                {
                    conn.Open();
                }
                catch
                {
                    strConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                    conn = new OleDbConnection(strConn);
                    conn.Open();
                }

                string strExcel = "";
                OleDbDataAdapter myCommand = null;

                // Reads whichever sheet the provider lists first, as ImportZtxt does.
                DataTable sheetsName = conn.GetSchema("Tables");
                string firstSheetName = Convert.ToString(sheetsName.Rows[0]["TABLE_NAME"]);

                strExcel = string.Format("select * from [{0}]", firstSheetName);
                myCommand = new OleDbDataAdapter(strExcel, strConn);

                //创建数据集
                DataTable sourceTable = new DataTable();
                myCommand.Fill(sourceTable);

                conn.Close();

                //字段索引值（从0开始）
                int fp_dm = 1;
                // Zero-based positions, with fp_dm at 1 above.
                int inv_no = 2;
                int kprq = 18;
                int gfnsrmc = 3;
                int gfnsrsbh = 4;
                int je = 15;
                int se = 16;
                int bz = 13;
                int invoiceFileUrl = 25;
                int statusMsg = 19;

                DataTable dzfpTable = CreateTable();

                string fp_dm2 = "";
                string inv_no2 = "";
                string fpqqlsh2 = "";
                string gfnsrmc2 = "";
                string gfnsrsbh2 = "";
                string invoiceFileUrl2 = "";
                string bz2 = "";
                string statusMsg2 = "";
                DateTime kprq2 = DateTime.Now.Date;
                decimal je2 = (decimal)0.00;
                decimal se2 = (decimal)0.00;

                for (int i = 0; i < sourceTable.Rows.Count; i++)
                {
                    // Text cells are cast directly, so an empty cell in any of these columns
                    // throws InvalidCastException and nothing from the file is saved.
                    fp_dm2 = (string)sourceTable.Rows[i][fp_dm];
                    inv_no2 = (string)sourceTable.Rows[i][inv_no];
                    fpqqlsh2 = fp_dm2 + inv_no2;
                    kprq2 = Convert.ToDateTime(sourceTable.Rows[i][kprq]);
                    gfnsrmc2 = (string)sourceTable.Rows[i][gfnsrmc];
                    gfnsrsbh2 = (string)sourceTable.Rows[i][gfnsrsbh];
                    bz2 = (string)sourceTable.Rows[i][bz];
                    invoiceFileUrl2 = (string)sourceTable.Rows[i][invoiceFileUrl];
                    je2 = Convert.ToDecimal(sourceTable.Rows[i][je]);
                    se2 = Convert.ToDecimal(sourceTable.Rows[i][se]);
                    statusMsg2 = (string)sourceTable.Rows[i][statusMsg];

                    DataRow newDocRow = dzfpTable.NewRow();

                    newDocRow["cpcode"] = cpcode;
                    newDocRow["bsm"] = "";
                    // Same bsm rule as ImportZtxt: the last 18-digit run whose digits 5 to 8 read
                    // between 2000 and 2050.
                    foreach (Match m in rg2.Matches(bz2))
                    {
                        if (m.Success)
                        {
                            if (int.Parse(m.Value.Substring(4, 4)) >= 2000 && int.Parse(m.Value.Substring(4, 4)) <= 2050)
                                newDocRow["bsm"] = m.Value;
                        }
                    }
                    newDocRow["fpqqlsh"] = fpqqlsh2;
                    newDocRow["fp_dm"] = fp_dm2;
                    newDocRow["inv_no"] = inv_no2;
                    newDocRow["kprq"] = kprq2;
                    newDocRow["gfnsrmc"] = gfnsrmc2;
                    newDocRow["gfnsrsbh"] = gfnsrsbh2;
                    newDocRow["je"] = je2;
                    newDocRow["se"] = se2;
                    newDocRow["invoiceFileUrl"] = invoiceFileUrl2;
                    newDocRow["statusMsg"] = statusMsg2;
                    dzfpTable.Rows.Add(newDocRow);
                }
                serverobj.SaveDzfpLog(dzfpTable);
                MessageBox.Show(this, "开票记录导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 从百旺金赋发票明细XML导入开票结果
        /// </summary>
        /// <param name="fileName"></param>
        private void ImportXML(string fileName)
        {
            // Reads the YKFP node, whose child elements each describe one invoice in attributes. A
            // file without a YKFP node imports nothing and shows no message.
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(fileName);

                XmlNode root2 = xml.SelectSingleNode("//YKFP");
                if (root2 != null)
                {
                    DataRow dsrow = Server.GetConfiguration();
                    WebElectronicInvoice webobj = new WebElectronicInvoice("", (string)dsrow["AisinoUserName"], (string)dsrow["AisinoPassword"]);

                    DataTable dzfpTable = CreateTable();

                    // Each child node is one invoice; a child lacking any of the named attributes
                    // throws NullReferenceException, which aborts the whole import before saving.
                    foreach (XmlNode xn in root2.ChildNodes)
                    {
                        DataRow newDocRow = dzfpTable.NewRow();

                        newDocRow["cpcode"] = cpcode;
                        newDocRow["bsm"] = "";
                        newDocRow["fpqqlsh"] = "";
                        // Attribute names are matched exactly, including the Chinese text.
                        newDocRow["fp_dm"] = xn.Attributes["发票代码"].Value;
                        newDocRow["inv_no"] = xn.Attributes["发票号码"].Value;
                        newDocRow["kprq"] = Convert.ToDateTime(xn.Attributes["开票日期"].Value);
                        newDocRow["gfnsrmc"] = xn.Attributes["客户名称"].Value;
                        newDocRow["gfnsrsbh"] = xn.Attributes["客户识别号"].Value;
                        newDocRow["je"] = Convert.ToDecimal(xn.Attributes["合计金额"].Value);
                        newDocRow["se"] = Convert.ToDecimal(xn.Attributes["税额"].Value);
                        try
                        {
                            // The file is requested with zero amount and tax after a three-second
                            // pause; a failure leaves the address at its empty default.
                            System.Threading.Thread.Sleep(3000);
                            newDocRow["invoiceFileUrl"] = webobj.DownloadElectronicInvoice((string)newDocRow["fp_dm"], (string)newDocRow["inv_no"],
                                Convert.ToDateTime(newDocRow["kprq"]), new decimal(0),new decimal(0));
                        }
                        catch { }
                        newDocRow["statusMsg"] = "";

                        dzfpTable.Rows.Add(newDocRow);
                    }
                    serverobj.SaveDzfpLog(dzfpTable);
                    MessageBox.Show(this, "开票记录导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

		private void Export()
		{
			try
			{
				// Passes the list view itself, not a DataTable, to Server.TableToExcel.
				Server.TableToExcel(listView1);
				
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
        #region Code//CreateTable
        /// <summary>
        /// Schema shared by every import and by SearchInvoice for the rows handed to SaveDzfpLog.
        /// String and amount columns default to "" and 0, so fields a path never sets are not
        /// DBNull.
        /// </summary>
        private DataTable CreateTable()
		{
			DataTable table=new DataTable();
            table.Columns.Add("cpcode", typeof(string));
			table.Columns["cpcode"].DefaultValue="";

            table.Columns.Add("bsm", typeof(string));
            table.Columns["bsm"].DefaultValue = "";
            table.Columns.Add("fpqqlsh", typeof(string));
			table.Columns["fpqqlsh"].DefaultValue="";
            table.Columns.Add("fp_dm", typeof(string));
            table.Columns["fp_dm"].DefaultValue = "";
            table.Columns.Add("inv_no", typeof(string));
            table.Columns["inv_no"].DefaultValue = "";
            // kprq has no default and stays DBNull unless set, which is why the write-backs
            // convert it inside try blocks.
            table.Columns.Add("kprq", typeof(DateTime));

            table.Columns.Add("gfnsrmc", typeof(string));
            table.Columns["gfnsrmc"].DefaultValue = "";
            table.Columns.Add("gfnsrsbh", typeof(string));
            table.Columns["gfnsrsbh"].DefaultValue = "";
            table.Columns.Add("je", typeof(decimal));
            table.Columns["je"].DefaultValue = 0;
            table.Columns.Add("se", typeof(decimal));
            table.Columns["se"].DefaultValue = 0;
            table.Columns.Add("invoiceFileUrl", typeof(string));
            table.Columns["invoiceFileUrl"].DefaultValue = "";
            // invoiceImageUrl is part of the schema, but no code in this form assigns it, so it
            // keeps "".
            table.Columns.Add("invoiceImageUrl", typeof(string));
            table.Columns["invoiceImageUrl"].DefaultValue = "";
            
            table.Columns.Add("statusMsg", typeof(string));
            table.Columns["statusMsg"].DefaultValue = "";

            table.Columns.Add("op_date", typeof(DateTime));
            // DateTime.Now is read once when the table is built, so every row of one import or
            // query shares the same op_date.
            table.Columns["op_date"].DefaultValue = DateTime.Now;

            table.TableName = "log";
			// AcceptChanges on the empty table starts it with no pending changes; rows added later
			// are marked as Added.
			table.AcceptChanges();
			return table;
        }
        #endregion

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a row opens its invoice the same way as the 查看发票 button.
            OpenInvoice();
        }

        /// <summary>
        /// 状态查询
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs SearchInvoice on the worker thread.
            SearchInvoice();
        }
        /// <summary>
        /// 状态查询
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted runs on the UI thread; e.Error carries the exceptions that
            // escaped SearchInvoice, such as missing company info.
            if(e.Error!=null)
            {
                MessageBox.Show(this,e.Error.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            // Disposing the wait dialog ends its ShowDialog call in RunFunction and returns
            // control to the form.
            waitobj.Dispose();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Spire.Pdf.PdfDocument doc = new Spire.Pdf.PdfDocument();
            doc.LoadFromFile(@"d:\test\发票.pdf");
            SizeF pageSize = doc.Pages[0].Size;
            SizeF size = new SizeF(Convert.ToSingle(297 / 25.4 * 72), Convert.ToSingle(210 / 25.4 * 72));
            Spire.Pdf.PdfDocument newDoc = new Spire.Pdf.PdfDocument();
            Spire.Pdf.PdfPageBase page = newDoc.Pages.Add(size, new Spire.Pdf.Graphics.PdfMargins((size.Width - pageSize.Width) / 2, (size.Height - pageSize.Height) / 2));
            doc.Pages[0].CreateTemplate().Draw(page, new PointF(0, 0));
            newDoc.Print();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Spire.Pdf.PdfDocument doc = new Spire.Pdf.PdfDocument();
            doc.LoadFromFile(@"d:\test\发票.pdf");
            SizeF pageSize = doc.Pages[0].Size;
            PaperSize paperSize = new System.Drawing.Printing.PaperSize("Custom", (int)(pageSize.Width / 72 * 100), (int)(pageSize.Height / 72 * 100));
            paperSize.RawKind = 0;
            doc.PrintSettings.PaperSize = paperSize;
            doc.PrintSettings.SelectSinglePageLayout(Spire.Pdf.Print.PdfSinglePageScalingMode.FitSize, true);
            doc.Print();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Spire.Pdf.PdfDocument doc = new Spire.Pdf.PdfDocument();
            MemoryStream stream = new MemoryStream();
            Spire.Pdf.PdfDocument.MergeFiles(@"d:\test\发票带清单.pdf", @"d:\test\发票.pdf").Save(stream);
            doc.LoadFromStream(stream);
            doc.Pages[1].Rotation = Spire.Pdf.PdfPageRotateAngle.RotateAngle90;
            doc.PrintSettings.SelectMultiPageLayout(2, 1);
            doc.Print();
        }

        private void uploadCloudWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs UploadCloudDocument; its closing exception becomes e.Error in the completed
            // handler.
            UploadCloudDocument();
        }

        private void uploadCloudWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The success message appears whenever UploadCloudDocument returned without throwing,
            // including when no row was checked.
            if (e.Error == null)
                MessageBox.Show(this, "云备份成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            waitobj.Dispose();
        }

        private void button4_Click(object sender, EventArgs e)
        {
        }

        private void button5_Click(object sender, EventArgs e)
        {
            Spire.Pdf.PdfDocument doc = new Spire.Pdf.PdfDocument();
            doc.LoadFromFile(@"d:\test\发票带清单.pdf");
            SizeF pageSize = doc.Pages[0].Size;
            SizeF a4Size = Spire.Pdf.PdfPageSize.A4;
            PaperSize paperSize = new PaperSize("Custom", (int)(a4Size.Width / 72 * 100), (int)(a4Size.Height / 72 * 100));
            paperSize.RawKind = 0;
            doc.PrintSettings.PaperSize = paperSize;
            PrintDocument pd = new PrintDocument();
            doc.PrintSettings.SelectSinglePageLayout(Spire.Pdf.Print.PdfSinglePageScalingMode.FitSize, false);
            doc.Print();
        }

        private void importWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // FilterIndex is 1-based and follows the order of openFileDialog1.Filter: 1 the NSR-*
            // result workbook, 2 Import, 3 ImportBwCloud, 4 ImportXML, 5 ImportZtxt.
            switch(openFileDialog1.FilterIndex)
            {
                case 1:
                    ImportTaxDigitalInvoice(openFileDialog1.FileName);
                    break;
                case 2:
                    Import(openFileDialog1.FileName);
                    FileInfo fi = new FileInfo(openFileDialog1.FileName);
                    break;
                case 3:
                    ImportBwCloud(openFileDialog1.FileName);
                    break;
                case 4:
                    ImportXML(openFileDialog1.FileName);
                    break;
                case 5:
                    ImportZtxt(openFileDialog1.FileName);
                    break;
            }
        }

        private void importWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Each import shows its own errors, so e.Error is normally null here; the dialog is
            // disposed in both cases.
            waitobj.Dispose();

        }

        private void ImportButton_ButtonClick(object sender, EventArgs e)
        {
            // The split button's main part and its first menu item both start the file import.
            RunFunction("导入");
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            RunFunction("导入");
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The 按开票日期导入 menu item maps to the 开具发票导入 case, which runs DownloadInvoice.
            RunFunction("开具发票导入");
        }

        private void invoiceDownloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // e.Argument is the InvoiceDownloadForm from RunFunction; its dates are read here on
            // the worker thread after the dialog has closed.
            DownloadInvoice(((InvoiceDownloadForm)e.Argument).SDate, ((InvoiceDownloadForm)e.Argument).EDate);

        }
        private void invoiceDownloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The wait dialog is disposed whether or not the download failed.
            waitobj.Dispose();

        }

        private void button6_Click(object sender, EventArgs e)
        {
            DownloadBatchInvoiceRecord(new DateTime(2024,10,01), new DateTime(2024,12,01));
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // The 按批量开票记录导入 menu item maps to the 批量开票记录导入 case, which runs
            // DownloadBatchInvoiceRecord.
            RunFunction("批量开票记录导入");
        }

        private void invoiceBatchDownloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Same argument passing as invoiceDownloadWorker_DoWork: the dialog's SDate and EDate
            // go to DownloadBatchInvoiceRecord.
            DownloadBatchInvoiceRecord(((InvoiceDownloadForm)e.Argument).SDate, ((InvoiceDownloadForm)e.Argument).EDate);
        }

        private void invoiceBatchDownloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The wait dialog is disposed after any error message, so the form stays blocked until
            // the user closes that message box.
            waitobj.Dispose();

        }
    }
}
