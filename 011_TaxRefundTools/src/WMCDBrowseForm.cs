/*
 * Lists a company's declaration records, keyed by bsm, in a checkable list and sends the checked
 * ones on to other targets. ShowData loads the rows through serverobj using the HighSearch filter
 * built in InitFilter, and stores each DataRow in its item's Tag; single-record actions use the
 * selected item and batch actions use the checked items. Every export path first resets the shared
 * sb_no counters, then calls ReadData_tssb, ReadData_tsjhb (or its TSCD or dzxx variant) and
 * ReadData_cksh for each checked bsm. Each of those copies source rows into a fixed schema from a
 * CreateTable_* method and derives numbers, amounts and rates. The results go to a database insert
 * inside one transaction, to XML files, to a zipped package, to Excel templates or to a web
 * service. Toolbar and menu clicks are routed by their visible text through RunFunction, so the
 * label strings double as command names.
 */
using System;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Business;
using Belsadex.Tssb;
using Belsadex.Service;


namespace TaxRefundTools
{
    /// <summary>
    /// The constructor does not load any data, so the list stays empty until the user runs Refresh
    /// or Filter; every action then works on what ShowData last put into listView1.
    /// </summary>
    public class WMCDBrowseForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Only the designer adds to this container (the ImageList); Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created once per form from cpcode in the constructor; every read, save, delete and
        /// upload in this form goes through it.
        /// </summary>
        private Belsadex.Common.Server serverobj;
        /// <summary>
        /// The company code given to the constructor; it is written into uploaded rows, compared
        /// against the web login and the target system, and appended as a subfolder for agent
        /// versions.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Built by InitFilter; ShowData asks it for the WHERE text, and the Filter button opens it
        /// as a dialog.
        /// </summary>
        private JalteRel.WinForm.HighSearch filterObj;
        private System.Windows.Forms.ToolStripButton FilterButton;
        private System.Windows.Forms.ToolStripButton RefreshButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton EditButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton ImportButton;
		private System.Windows.Forms.ListView listView1;
		/// <summary>
		/// One comparer is kept for the life of the form, so the sort state it holds carries over
		/// from one column click to the next.
		/// </summary>
		private ListViewItemCompare sortobj = new ListViewItemCompare();
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ToolStripButton DataCDButton;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStripButton EditAllButton;
		private System.Windows.Forms.ToolStripButton AddButton;
		private System.Windows.Forms.ToolStripButton DelButton;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ToolStripButton DelAllButton;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
		private System.Windows.Forms.ToolStripMenuItem 设置申报标志ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 撤销申报标志ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem 生成预申报数据ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem HideSbDataMenuItem;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ToolStripMenuItem 预审反馈处理ToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem BgdUploadMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 存储ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 备案ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 无电子信息ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DzxxUploadMenuItem;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.ColumnHeader columnHeader20;
		private System.Windows.Forms.ColumnHeader columnHeader21;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
		/// <summary>
		/// Read from the target system by the DataCD variants before they call ReadData_tssb, which
		/// compares each export date against it. Paths that do not set it leave whatever an earlier
		/// transfer stored, or default(DateTime), which is earlier than any export date.
		/// </summary>
		private DateTime BgdTzDate;
		/// <summary>
		/// Decides whether the CreateTable_* schemas get the extra ID, audit and amount columns.
		/// Later code writes to those columns directly, so each export path sets this flag before
		/// it reads any data.
		/// </summary>
		private bool IsNewTssbVersion = true;
		private System.Windows.Forms.FolderBrowserDialog DBfolderBrowserDialog;
		private System.Windows.Forms.ToolStripSplitButton ExportButton;
		private System.Windows.Forms.ToolStripMenuItem 导出文件ToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton TSCDButton;
		private System.Windows.Forms.ToolStripSeparator BgdStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem BgdPrintMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem WebTssbUploadMenuItem;
		/// <summary>
		/// Running sequence numbers for the sb_no column of cksh, purchase and export rows. Each
		/// export path resets all three to 1, and each ReadData_* call advances its counter once
		/// per row, so numbering runs across all checked records rather than starting again for
		/// each one.
		/// </summary>
		private int sh_sb_no = 0;
		private int jh_sb_no = 0;
		private int ck_sb_no = 0;
		/// <summary>
		/// The field has the same name as its enum type; it chooses the agent path suffix, the
		/// credential source for web and print actions, and which menu items the constructor hides.
		/// </summary>
		private VersionType VersionType;
		private System.Windows.Forms.ColumnHeader columnHeader22;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private System.Windows.Forms.ColumnHeader columnHeader24;
		private System.Windows.Forms.ToolStripMenuItem ZssbUploadMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DzxxsbUploadMenuItem;
		private System.Windows.Forms.FolderBrowserDialog TemplateFolderBrowserDialog;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
		/// <summary>
		/// Reloaded from Server.GetConfiguration by every ReadData_* call and by most export paths;
		/// the code reads its dpcode, LdlpMode and CmMode values.
		/// </summary>
		private DataRow config;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed members are released only when called from Dispose(), not from the finalizer
			// path.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WMCDBrowseForm));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.FilterButton = new System.Windows.Forms.ToolStripButton();
			this.RefreshButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.AddButton = new System.Windows.Forms.ToolStripButton();
			this.EditButton = new System.Windows.Forms.ToolStripButton();
			this.DelButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.DelAllButton = new System.Windows.Forms.ToolStripButton();
			this.EditAllButton = new System.Windows.Forms.ToolStripButton();
			this.DataCDButton = new System.Windows.Forms.ToolStripButton();
			this.TSCDButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.HideSbDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.设置申报标志ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.撤销申报标志ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.生成预申报数据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.预审反馈处理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.BgdUploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.存储ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.备案ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.无电子信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DzxxUploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.BgdStripMenuItem = new System.Windows.Forms.ToolStripSeparator();
			this.BgdPrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.WebTssbUploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ZssbUploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DzxxsbUploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ImportButton = new System.Windows.Forms.ToolStripButton();
			this.ExportButton = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.导出文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.DBfolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.TemplateFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.statusStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();

			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1 });
			this.statusStrip1.Location = new System.Drawing.Point(0, 428);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(651, 22);
			this.statusStrip1.TabIndex = 4;
			this.statusStrip1.Text = "statusStrip1";

			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(75, 17);
			this.toolStripStatusLabel1.Text = "总共0条记录";

            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FilterButton,
            this.RefreshButton,
            this.toolStripSeparator1,
            this.AddButton,
            this.EditButton,
            this.DelButton,
            this.toolStripSeparator3,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.DelAllButton,
            this.EditAllButton,
            this.DataCDButton,
            this.TSCDButton,
            this.toolStripDropDownButton1,
            this.toolStripSeparator2,
            this.ImportButton,
            this.ExportButton});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(651, 25);
			this.toolStrip1.TabIndex = 3;
			this.toolStrip1.Text = "toolStrip1";

			this.FilterButton.Image = ((System.Drawing.Image)(resources.GetObject("FilterButton.Image")));
			this.FilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.FilterButton.Name = "FilterButton";
			this.FilterButton.Size = new System.Drawing.Size(52, 22);
			this.FilterButton.Text = "筛选";
			this.FilterButton.Click += new System.EventHandler(this.toolStrip1_Click);

			this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
			this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RefreshButton.Name = "RefreshButton";
			this.RefreshButton.Size = new System.Drawing.Size(52, 22);
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.Click += new System.EventHandler(this.toolStrip1_Click);

			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);

			this.AddButton.Image = ((System.Drawing.Image)(resources.GetObject("AddButton.Image")));
			this.AddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(52, 22);
			this.AddButton.Text = "添加";
			this.AddButton.Click += new System.EventHandler(this.toolStrip1_Click);
			
			this.EditButton.Image = ((System.Drawing.Image)(resources.GetObject("EditButton.Image")));
			this.EditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.EditButton.Name = "EditButton";
			this.EditButton.Size = new System.Drawing.Size(52, 22);
			this.EditButton.Text = "修改";
			this.EditButton.Click += new System.EventHandler(this.toolStrip1_Click);
			
			this.DelButton.Image = ((System.Drawing.Image)(resources.GetObject("DelButton.Image")));
			this.DelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DelButton.Name = "DelButton";
			this.DelButton.Size = new System.Drawing.Size(52, 22);
			this.DelButton.Text = "删除";
			this.DelButton.Click += new System.EventHandler(this.toolStrip1_Click);
			
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(76, 22);
			this.toolStripButton1.Text = "选择所有";
			this.toolStripButton1.Click += new System.EventHandler(this.toolStrip1_Click);
			
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(76, 22);
			this.toolStripButton2.Text = "选择反选";
			this.toolStripButton2.Click += new System.EventHandler(this.toolStrip1_Click);
			
			this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(76, 22);
			this.toolStripButton3.Text = "清除选择";
			this.toolStripButton3.Click += new System.EventHandler(this.toolStrip1_Click);
			
			this.DelAllButton.Image = ((System.Drawing.Image)(resources.GetObject("DelAllButton.Image")));
			this.DelAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DelAllButton.Name = "DelAllButton";
			this.DelAllButton.Size = new System.Drawing.Size(76, 22);
			this.DelAllButton.Text = "批量删除";
			this.DelAllButton.Visible = false;
			this.DelAllButton.Click += new System.EventHandler(this.toolStrip1_Click);
			
			this.EditAllButton.Image = ((System.Drawing.Image)(resources.GetObject("EditAllButton.Image")));
			this.EditAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.EditAllButton.Name = "EditAllButton";
			this.EditAllButton.Size = new System.Drawing.Size(76, 21);
			this.EditAllButton.Text = "批量修改";
			this.EditAllButton.Visible = false;
			this.EditAllButton.Click += new System.EventHandler(this.toolStrip1_Click);
			
			this.DataCDButton.Image = ((System.Drawing.Image)(resources.GetObject("DataCDButton.Image")));
			this.DataCDButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DataCDButton.Name = "DataCDButton";
			this.DataCDButton.Size = new System.Drawing.Size(52, 21);
			this.DataCDButton.Text = "传递";
			this.DataCDButton.Visible = false;
			this.DataCDButton.Click += new System.EventHandler(this.toolStrip1_Click);

			this.TSCDButton.Image = ((System.Drawing.Image)(resources.GetObject("TSCDButton.Image")));
			this.TSCDButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSCDButton.Name = "TSCDButton";
			this.TSCDButton.Size = new System.Drawing.Size(76, 21);
			this.TSCDButton.Text = "特殊传递";
			this.TSCDButton.Visible = false;
			this.TSCDButton.Click += new System.EventHandler(this.toolStrip1_Click);

			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem1,
			this.toolStripSeparator4,
			this.HideSbDataMenuItem,
			this.设置申报标志ToolStripMenuItem,
			this.撤销申报标志ToolStripMenuItem,
			this.toolStripMenuItem2,
			this.生成预申报数据ToolStripMenuItem,
			this.预审反馈处理ToolStripMenuItem,
			this.toolStripMenuItem3,
			this.toolStripMenuItem4,
			this.toolStripMenuItem6,
			this.toolStripMenuItem5,
			this.BgdUploadMenuItem,
			this.DzxxUploadMenuItem,
			this.BgdStripMenuItem,
			this.BgdPrintMenuItem,
			this.toolStripMenuItem8,
			this.WebTssbUploadMenuItem});
			this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
			this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(61, 22);
			this.toolStripDropDownButton1.Text = "工具";

			this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
			this.toolStripMenuItem1.Text = "启动申报系统";
			this.toolStripMenuItem1.Visible = false;
			this.toolStripMenuItem1.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(214, 6);
			this.toolStripSeparator4.Visible = false;
			
			this.HideSbDataMenuItem.Checked = true;
			this.HideSbDataMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.HideSbDataMenuItem.Name = "HideSbDataMenuItem";
			this.HideSbDataMenuItem.Size = new System.Drawing.Size(217, 22);
			this.HideSbDataMenuItem.Text = "隐藏已申报数据";
			this.HideSbDataMenuItem.Visible = false;
			this.HideSbDataMenuItem.Click += new System.EventHandler(this.HideSbDataMenuItem_Click);
			
			this.设置申报标志ToolStripMenuItem.Name = "设置申报标志ToolStripMenuItem";
			this.设置申报标志ToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.设置申报标志ToolStripMenuItem.Text = "设置已申报标志";
			this.设置申报标志ToolStripMenuItem.Visible = false;
			this.设置申报标志ToolStripMenuItem.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.撤销申报标志ToolStripMenuItem.Name = "撤销申报标志ToolStripMenuItem";
			this.撤销申报标志ToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.撤销申报标志ToolStripMenuItem.Text = "撤销已申报标志";
			this.撤销申报标志ToolStripMenuItem.Visible = false;
			this.撤销申报标志ToolStripMenuItem.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(214, 6);
			this.toolStripMenuItem2.Visible = false;
			
			this.生成预申报数据ToolStripMenuItem.Name = "生成预申报数据ToolStripMenuItem";
			this.生成预申报数据ToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.生成预申报数据ToolStripMenuItem.Text = "生成预申报数据";
			this.生成预申报数据ToolStripMenuItem.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.预审反馈处理ToolStripMenuItem.Name = "预审反馈处理ToolStripMenuItem";
			this.预审反馈处理ToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
			this.预审反馈处理ToolStripMenuItem.Text = "预审疑点处理";
			this.预审反馈处理ToolStripMenuItem.Visible = false;
			this.预审反馈处理ToolStripMenuItem.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(214, 6);
			this.toolStripMenuItem3.Visible = false;
			
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(217, 22);
			this.toolStripMenuItem4.Text = "申报数据统计";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(217, 22);
			this.toolStripMenuItem6.Text = "电子信息查看";
			this.toolStripMenuItem6.ShortcutKeys = System.Windows.Forms.Keys.F3;
			this.toolStripMenuItem6.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(214, 6);
			
			this.BgdUploadMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.存储ToolStripMenuItem,
            this.备案ToolStripMenuItem,
            this.无电子信息ToolStripMenuItem});
			this.BgdUploadMenuItem.Name = "BgdUploadMenuItem";
			this.BgdUploadMenuItem.Size = new System.Drawing.Size(217, 22);
			this.BgdUploadMenuItem.Text = "报关单数据上传";
			this.BgdUploadMenuItem.Visible = false;
			
			this.存储ToolStripMenuItem.Name = "存储ToolStripMenuItem";
			this.存储ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.存储ToolStripMenuItem.Text = "存储";
			this.存储ToolStripMenuItem.Click += new System.EventHandler(this.存储ToolStripMenuItem_Click);
			
			this.备案ToolStripMenuItem.Name = "备案ToolStripMenuItem";
			this.备案ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.备案ToolStripMenuItem.Text = "备案";
			this.备案ToolStripMenuItem.Visible = false;
			this.备案ToolStripMenuItem.Click += new System.EventHandler(this.备案ToolStripMenuItem_Click);
			
			this.无电子信息ToolStripMenuItem.Name = "无电子信息ToolStripMenuItem";
			this.无电子信息ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.无电子信息ToolStripMenuItem.Text = "无电子信息";
			this.无电子信息ToolStripMenuItem.Visible = false;
			this.无电子信息ToolStripMenuItem.Click += new System.EventHandler(this.无电子信息ToolStripMenuItem_Click);
			
			this.DzxxUploadMenuItem.Name = "DzxxUploadMenuItem";
			this.DzxxUploadMenuItem.Size = new System.Drawing.Size(217, 22);
			this.DzxxUploadMenuItem.Text = "无电子信息上传";
			this.DzxxUploadMenuItem.Visible = false;
			this.DzxxUploadMenuItem.Click += new System.EventHandler(this.无电子信息上传ToolStripMenuItem_Click);
			
			this.BgdStripMenuItem.Name = "BgdStripMenuItem";
			this.BgdStripMenuItem.Size = new System.Drawing.Size(214, 6);
			this.BgdStripMenuItem.Visible = false;
			
			this.BgdPrintMenuItem.Name = "BgdPrintMenuItem";
			this.BgdPrintMenuItem.Size = new System.Drawing.Size(217, 22);
			this.BgdPrintMenuItem.Text = "报关单打印";
			this.BgdPrintMenuItem.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(214, 6);
			this.toolStripMenuItem8.Visible = false;
			
			this.WebTssbUploadMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ZssbUploadMenuItem,
            this.DzxxsbUploadMenuItem});
			this.WebTssbUploadMenuItem.Name = "WebTssbUploadMenuItem";
			this.WebTssbUploadMenuItem.Size = new System.Drawing.Size(217, 22);
			this.WebTssbUploadMenuItem.Text = "上传互联网+便捷退税系统";
			this.WebTssbUploadMenuItem.Visible = false;
			
			this.ZssbUploadMenuItem.Name = "ZssbUploadMenuItem";
			this.ZssbUploadMenuItem.Size = new System.Drawing.Size(184, 22);
			this.ZssbUploadMenuItem.Text = "外贸企业免退税申报";
			this.ZssbUploadMenuItem.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.DzxxsbUploadMenuItem.Name = "DzxxsbUploadMenuItem";
			this.DzxxsbUploadMenuItem.Size = new System.Drawing.Size(184, 22);
			this.DzxxsbUploadMenuItem.Text = "无相关电子信息申报";
			this.DzxxsbUploadMenuItem.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			
			this.ImportButton.Image = ((System.Drawing.Image)(resources.GetObject("ImportButton.Image")));
			this.ImportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(52, 21);
			this.ImportButton.Text = "导入";
			this.ImportButton.Visible = false;
			this.ImportButton.Click += new System.EventHandler(this.toolStrip1_Click);

			this.ExportButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7,
			this.导出文件ToolStripMenuItem});
			this.ExportButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportButton.Image")));
			this.ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(64, 21);
			this.ExportButton.Text = "导出";
            this.ExportButton.ButtonClick += new System.EventHandler(this.toolStrip1_Click);

			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(241, 22);
			this.toolStripMenuItem7.Text = "导出互联网+便捷退税模板文件";
			this.toolStripMenuItem7.Visible = false;
			this.toolStripMenuItem7.Click += new System.EventHandler(this.ToolMenuItem_Click);
			
			this.导出文件ToolStripMenuItem.Name = "导出文件ToolStripMenuItem";
			this.导出文件ToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
			this.导出文件ToolStripMenuItem.Text = "导出数据库文件";
			this.导出文件ToolStripMenuItem.Visible = false;
			this.导出文件ToolStripMenuItem.Click += new System.EventHandler(this.ToolMenuItem_Click);

			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader2,
			this.columnHeader7,
			this.columnHeader5,
			this.columnHeader8,
			this.columnHeader9,
			this.columnHeader10,
			this.columnHeader17,
			this.columnHeader13,
			this.columnHeader22,
			this.columnHeader14,
			this.columnHeader23,
			this.columnHeader24,
			this.columnHeader12,
			this.columnHeader15,
			this.columnHeader16,
			this.columnHeader18,
			this.columnHeader19,
			this.columnHeader20,
			this.columnHeader21,
			this.columnHeader6});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 25);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(651, 403);
			this.listView1.TabIndex = 5;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
			
			this.columnHeader1.Text = "报关单编号";
			this.columnHeader1.Width = 150;
			
			this.columnHeader3.Text = "合同协议号";
			this.columnHeader3.Width = 90;
			
			this.columnHeader4.Text = "出口日期";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader4.Width = 80;

			this.columnHeader2.Text = "申报年月";
			this.columnHeader2.Width = 70;
			
			this.columnHeader7.Text = "批次";
			this.columnHeader7.Width = 50;
			
			this.columnHeader5.Text = "关联号";
			this.columnHeader5.Width = 90;
			
			this.columnHeader8.Text = "进料登记册号码";
			this.columnHeader8.Width = 140;
			
			this.columnHeader9.Text = "出口发票号码";
			this.columnHeader9.Width = 100;
			
			this.columnHeader10.Text = "代理证明号码";
			this.columnHeader10.Width = 100;
			
			this.columnHeader17.Text = "原币币别";
			this.columnHeader17.Width = 90;
			
			this.columnHeader13.Text = "原币汇率";
			this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader13.Width = 90;

			this.columnHeader22.Text = "原币金额";
			this.columnHeader22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader22.Width = 90;
			
			this.columnHeader14.Text = "美元汇率";
			this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader14.Width = 90;

			this.columnHeader23.Text = "人民币金额";
			this.columnHeader23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader23.Width = 90;
			
			this.columnHeader24.Text = "美元金额";
			this.columnHeader24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader24.Width = 90;
			
			this.columnHeader12.Text = "备注";
			this.columnHeader12.Width = 90;
			
			this.columnHeader15.Text = "错误级别";
			this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader15.Width = 70;
			
			this.columnHeader16.Text = "申报标志";
			this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader16.Width = 70;
			
			this.columnHeader18.Text = "报关单信息";
			this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader18.Width = 80;
			
			this.columnHeader19.Text = "认证信息";
			this.columnHeader19.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader19.Width = 65;
			
			this.columnHeader20.Text = "稽核信息";
			this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader20.Width = 65;
			
			this.columnHeader21.Text = "比对日期";
			this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader21.Width = 80;
			
			this.columnHeader6.Text = "操作日期";
			this.columnHeader6.Width = 130;

			this.folderBrowserDialog1.Description = "请选择预申报数据保存路径";

			this.DBfolderBrowserDialog.Description = "请选择申报数据保存路径";

			this.TemplateFolderBrowserDialog.Description = "请选择保存路径";

			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(651, 450);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "WMCDBrowseForm";
			this.Text = "申报数据传递";
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// InitializeComponent must come first because InitFilter reads this.Text, which the
		/// designer sets, and the lines that follow change the visibility of designer-created
		/// items.
		/// </summary>
		public WMCDBrowseForm(string cpcode, VersionType versionType)
		{
			InitializeComponent();
            this.cpcode = cpcode;
			this.VersionType = versionType;
			// serverobj is bound to this company code for the life of the form.
			serverobj = new Server(cpcode);
			InitFilter();
			// Substring(0, 4) throws ArgumentOutOfRangeException for a cpcode shorter than four
			// characters. Only codes starting with 3319 get the special-transfer button.
			if (cpcode.Substring(0, 4) == "3319") TSCDButton.Visible = true;
			else TSCDButton.Visible = false;
			// For the Provincial version the print and upload menu entries are hidden; several of
			// them already start hidden from the designer, so this only fixes their state.
			if (this.VersionType == VersionType.Provincial)
			{
				BgdPrintMenuItem.Visible = false;
				BgdStripMenuItem.Visible = false;
				BgdUploadMenuItem.Visible = false;
				DzxxUploadMenuItem.Visible = false;
				toolStripMenuItem8.Visible = false;
			}
        }

        /// <summary>
        /// Maps each filter label to a SQL expression. The three information flags need a
        /// null-to-zero wrapper whose syntax depends on the backend: isnull(x,0) for SQL Server in
        /// cloud mode, and iif(isnull(x),0,x) for Access otherwise.
        /// </summary>
        private void InitFilter()
        {
			try
			{
				// The database type has to match the backend that GetAllTssb later queries,
				// because the filter's WHERE text is passed straight into that query.
				if (Server.IsCloudDataMode()) filterObj = new HighSearch(HighSearch.DatabaseType.SqlServer);
				else filterObj = new HighSearch(HighSearch.DatabaseType.Access);
				// this.Text is the form caption the designer set, which is why the constructor
				// calls InitializeComponent before this method.
				filterObj.ProjectName = this.Text;
				filterObj.Fields.Add(new Field("报关单编号", "bgd.bsm", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("核销单号码", "bgd.hxd_no", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("合同协议号", "bgd.ht_no", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("出口日期", "bgd.lj_date", "", DataType.Date, true, false));
				filterObj.Fields.Add(new Field("申报年月", "tssb.sb_ym", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("批次", "tssb.sb_pc", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("关联号", "tssb.ldlp_no", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("进料登记册号码", "tssb.hgdjc_no", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("出口发票号码", "tssb.inv_no", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("代理证明号码", "tssb.dlzm_no", "", DataType.String, true, false));
				filterObj.Fields.Add(new Field("远期收汇证明号", "tssb.yqshzm_no", "", DataType.String, true, false));
                // Boolean fields offer fixed choices with equal-match style, so picking one of
                // them produces a comparison against 0 or 1 rather than a text match.
                Field field = new Field("申报标志", "tssb.sb_flag", "", DataType.Boolean, true, false);
				field.Values.Add(new FieldValue("未申报", 0));
				field.Values.Add(new FieldValue("已申报", 1));
				field.ValueStyle = SearchStyle.Equal;
                filterObj.Fields.Add(field);
                filterObj.Fields.Add(new Field("错误级别", "tssb.err_lev", "", DataType.String, true, false));
                filterObj.Fields.Add(new Field("备注", "tssb.note", "", DataType.String, true, false));
				// These three fields use the same 0/1 choices as the declared flag, but they wrap
				// the column so that a NULL flag matches the 0 choice.
				if (Server.IsCloudDataMode())
				{
					field = new Field("报关单信息", "isnull(tssb.bgdxx_flag,0)", "", DataType.Boolean, true, false);
					field.Values.Add(new FieldValue("", 0));
					field.Values.Add(new FieldValue("√", 1));
					field.ValueStyle = SearchStyle.Equal;
					filterObj.Fields.Add(field);
					field = new Field("认证信息", "isnull(tssb.rzxx_flag,0)", "", DataType.Boolean, true, false);
					field.Values.Add(new FieldValue("", 0));
					field.Values.Add(new FieldValue("√", 1));
					field.ValueStyle = SearchStyle.Equal;
					filterObj.Fields.Add(field);
					field = new Field("稽核信息", "isnull(tssb.jhxx_flag,0)", "", DataType.Boolean, true, false);
					field.Values.Add(new FieldValue("", 0));
					field.Values.Add(new FieldValue("√", 1));
					field.ValueStyle = SearchStyle.Equal;
					filterObj.Fields.Add(field);
				}
				else
				{
					// The Access form of the same null-to-zero wrapping used in the cloud branch.
					field = new Field("报关单信息", "iif(isnull(tssb.bgdxx_flag),0,tssb.bgdxx_flag)", "", DataType.Boolean, true, false);
					field.Values.Add(new FieldValue("", 0));
					field.Values.Add(new FieldValue("√", 1));
					field.ValueStyle = SearchStyle.Equal;
					filterObj.Fields.Add(field);
					field = new Field("认证信息", "iif(isnull(tssb.rzxx_flag),0,tssb.rzxx_flag)", "", DataType.Boolean, true, false);
					field.Values.Add(new FieldValue("", 0));
					field.Values.Add(new FieldValue("√", 1));
					field.ValueStyle = SearchStyle.Equal;
					filterObj.Fields.Add(field);
					field = new Field("稽核信息", "iif(isnull(tssb.jhxx_flag),0,tssb.jhxx_flag)", "", DataType.Boolean, true, false);
					field.Values.Add(new FieldValue("", 0));
					field.Values.Add(new FieldValue("√", 1));
					field.ValueStyle = SearchStyle.Equal;
					filterObj.Fields.Add(field);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
        }

		/// <summary>
		/// Works on the check boxes, which the batch actions read, not on the selection; type 1
		/// checks all, 2 inverts each item, 3 clears all, and any other value changes nothing.
		/// </summary>
		private void SelectItem(int type)
		{
			foreach (ListViewItem item in listView1.Items)
			{
				switch (type)
				{
					case 1: //全选
						item.Checked = true;
						break;
					case 2: //反选
						item.Checked = !item.Checked;
						break;
					case 3: //清空
						item.Checked = false;
						break;
				}
			}
		}

		/// <summary>
		/// The list is reloaded whatever the dialog result, so a record added inside the dialog
		/// shows up at once.
		/// </summary>
		private void Add()
		{
			TssbForm objform = new TssbForm(cpcode, this.VersionType);
			// The using block disposes the modal dialog once it closes.
			using (objform) objform.ShowDialog(this);
			ShowData();
		}

        private void Edit()
        {
			// MultiSelect is off, so at most one item is selected and index 0 is that item.
			if (listView1.SelectedItems.Count == 0) return;
			// The record is fetched again by the bsm of the Tag row rather than editing the cached
			// row, so the dialog sees the stored state.
			TssbForm objform = new TssbForm(cpcode, serverobj.GetTssb((string)(listView1.SelectedItems[0].Tag as DataRow)["bsm"]));
			using (objform) objform.ShowDialog(this);
			ShowData();
 	    }

		private void Del()
		{
			try
			{
				// Only the single selected record is deleted, and only after a Yes answer; with no
				// selection nothing happens and no prompt is shown.
				if (listView1.SelectedItems.Count > 0 && MessageBox.Show(this, "确定要删除？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Takes the same bsm array form as DelAll, here with one element.
					serverobj.DelTssb(new string[] { (string)(listView1.SelectedItems[0].Tag as DataRow)["bsm"] });
					MessageBox.Show(this, "申报数据删除成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					ShowData();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void DelAll()
		{
			try
			{
				// Asks before looking at the check boxes, so the prompt appears even when nothing
				// is checked; in that case an empty array is passed to DelTssb.
				if (MessageBox.Show(this, "确定要批量删除打勾的数据？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					ArrayList delbsm = new ArrayList();
					foreach (ListViewItem item in listView1.Items)
					{
						// The key comes from the Tag row, not from the item text.
						if (item.Checked) delbsm.Add((string)(item.Tag as DataRow)["bsm"]);
					}
					string[] bsms = new string[delbsm.Count];
					for (int i = 0; i < delbsm.Count; i++)
					{
						bsms[i] = (string)delbsm[i];
					}
					// All checked records go to the server in one call; the list is reloaded only
					// when that call returns without an exception.
					serverobj.DelTssb(bsms);
					MessageBox.Show(this, "申报数据删除成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					ShowData();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Applies the values from the batch dialog to every checked row in place, saving each row
		/// separately. A failure part-way leaves earlier rows saved and later ones unchanged, and
		/// the catch shows the message.
		/// </summary>
		private void EditTool()
		{
			try
			{
				GTTssbToolForm objform = new GTTssbToolForm(cpcode, this.VersionType);
				if (objform.ShowDialog(this) == DialogResult.OK)
				{
					// Kept in a local because the auto-increment option changes it from row to
					// row.
					string ldlp_no = objform.ldlp_no.Text;
					foreach (ListViewItem item in listView1.Items)
					{
						if (item.Checked)
						{
							DataRow row = item.Tag as DataRow;
							// Each field is overwritten only when its check box in the dialog is
							// ticked; the other fields keep the row's current value.
							if (objform.sb_ymCheckBox.Checked) row["sb_ym"] = objform.sb_ym.Text;
							if (objform.sb_pcCheckBox.Checked) row["sb_pc"] = objform.sb_pc.Text;
							// The current number is assigned before it is incremented, so the
							// first checked row gets the value as typed.
							if (objform.ldlp_noCheckBox.Checked) row["ldlp_no"] = ldlp_no;
							if (objform.ldlp_noCheckBox.Checked && objform.AutoAddCheckBox.Checked)
							{
								// Increments while keeping the width: the number is parsed, one is
								// added, and the result replaces the same count of trailing
								// characters. For "000123", temp is "124", and "000" + "124" gives
								// "000124"; for "0999", temp is "1000" and fills all four places.
								// Text that is not numeric throws FormatException, which stops the
								// batch.
								string temp = (Convert.ToInt64(ldlp_no)+1).ToString();
								ldlp_no = ldlp_no.Substring(0,ldlp_no.Length-temp.Length) + temp;							
							}
							if (objform.err_levCheckBox.Checked) row["err_lev"] = objform.err_lev.Text;
							if (objform.yb_hlCheckBox.Checked) row["yb_hl"] = Convert.ToDouble(objform.yb_hl.Text);
							if (objform.usd_hlCheckBox.Checked) row["usd_hl"] = Convert.ToDouble(objform.usd_hl.Text);
							if (objform.noteCheckBox.Checked) row["note"] = objform.note.Text;
							// Each row is saved as soon as it is updated, not in one batch.
							serverobj.SaveTssb(row);
							// The subitem indexes follow ShowData's column layout (3 sb_ym, 4
							// sb_pc, 5 ldlp_no, 10 yb_hl, 12 usd_hl, 15 note, 16 err_lev);
							// changing the column order there means changing these indexes too.
							item.SubItems[3].Text = (string)row["sb_ym"];
							item.SubItems[4].Text = (string)row["sb_pc"];
							item.SubItems[5].Text = (string)row["ldlp_no"];
							item.SubItems[10].Text = Convert.ToDouble(row["yb_hl"]).ToString("0.00000");
							item.SubItems[12].Text = Convert.ToDouble(row["usd_hl"]).ToString("0.00000");
							item.SubItems[15].Text = (string)row["note"];
							item.SubItems[16].Text = (string)row["err_lev"];
						}
					}
					MessageBox.Show(this, "批量数据修改成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Schema for export rows. Each column gets a default so that NewRow never holds DBNull,
		/// and the later casts to string and double always succeed for columns the source lacks.
		/// DataCD(filepath) inserts these rows into t_tssb_info, so the column names must match
		/// that table.
		/// </summary>
		private DataTable CreateTable_tssb()
		{
			DataTable sch_tb = new DataTable();
			sch_tb.Columns.Add("ldlp_no", typeof(string));
			sch_tb.Columns["ldlp_no"].DefaultValue = "";
			sch_tb.Columns.Add("dpcode", typeof(string));
			sch_tb.Columns["dpcode"].DefaultValue = "";
			sch_tb.Columns.Add("sb_ym", typeof(string));
			sch_tb.Columns["sb_ym"].DefaultValue = "";
			sch_tb.Columns.Add("sb_pc", typeof(string));
			sch_tb.Columns["sb_pc"].DefaultValue = "";
			sch_tb.Columns.Add("sb_no", typeof(string));
			sch_tb.Columns["sb_no"].DefaultValue = "";
			sch_tb.Columns.Add("hgdjc_no", typeof(string));
			sch_tb.Columns["hgdjc_no"].DefaultValue = "";
			sch_tb.Columns.Add("inv_no", typeof(string));
			sch_tb.Columns["inv_no"].DefaultValue = "";
			sch_tb.Columns.Add("bgd_no", typeof(string));
			sch_tb.Columns["bgd_no"].DefaultValue = "";
			sch_tb.Columns.Add("lj_date", typeof(DateTime));
			// Defaults are worked out when the table is built, so every new row uses the time of
			// this call, not the time the row is added.
			sch_tb.Columns["lj_date"].DefaultValue = DateTime.Now.Date;
			sch_tb.Columns.Add("usd_amt", typeof(double));
			sch_tb.Columns["usd_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("hxd_no", typeof(string));
			sch_tb.Columns["hxd_no"].DefaultValue = "";
			sch_tb.Columns.Add("cmcode", typeof(string));
			sch_tb.Columns["cmcode"].DefaultValue = "";
			sch_tb.Columns.Add("cmname", typeof(string));
			sch_tb.Columns["cmname"].DefaultValue = "";
			sch_tb.Columns.Add("hgcmname", typeof(string));
			sch_tb.Columns["hgcmname"].DefaultValue = "";
			sch_tb.Columns.Add("cmunit", typeof(string));
			sch_tb.Columns["cmunit"].DefaultValue = "";
			sch_tb.Columns.Add("qnt", typeof(double));
			sch_tb.Columns["qnt"].DefaultValue = 0;
			sch_tb.Columns.Add("ts_qnt", typeof(double));
			sch_tb.Columns["ts_qnt"].DefaultValue = 0;
			sch_tb.Columns.Add("ts_pri", typeof(double));
			sch_tb.Columns["ts_pri"].DefaultValue = 0;
			sch_tb.Columns.Add("ckjh_amt", typeof(double));
			sch_tb.Columns["ckjh_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("tsl", typeof(double));
			sch_tb.Columns["tsl"].DefaultValue = 0;
			sch_tb.Columns.Add("zzs_ts_amt", typeof(double));
			sch_tb.Columns["zzs_ts_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("xfs_ts_amt", typeof(double));
			sch_tb.Columns["xfs_ts_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("dlzm_no", typeof(string));
			sch_tb.Columns["dlzm_no"].DefaultValue = "";
			sch_tb.Columns.Add("yqshzm_no", typeof(string));
			sch_tb.Columns["yqshzm_no"].DefaultValue = "";
			sch_tb.Columns.Add("dzbq_flag", typeof(string));
			sch_tb.Columns["dzbq_flag"].DefaultValue = "";
			sch_tb.Columns.Add("xxbq_flag", typeof(string));
			sch_tb.Columns["xxbq_flag"].DefaultValue = "";
			sch_tb.Columns.Add("note", typeof(string));
			sch_tb.Columns["note"].DefaultValue = "";
			sch_tb.Columns.Add("sb_rsv", typeof(string));
			sch_tb.Columns["sb_rsv"].DefaultValue = "";
			sch_tb.Columns.Add("flag", typeof(string));
			sch_tb.Columns["flag"].DefaultValue = "";
			sch_tb.Columns.Add("sb_flag", typeof(string));
			sch_tb.Columns["sb_flag"].DefaultValue = "";
			sch_tb.Columns.Add("tz_flag", typeof(string));
			sch_tb.Columns["tz_flag"].DefaultValue = "";
			sch_tb.Columns.Add("sh_flag", typeof(string));
			sch_tb.Columns["sh_flag"].DefaultValue = "";
			sch_tb.Columns.Add("ht_no", typeof(string));
			sch_tb.Columns["ht_no"].DefaultValue = "";
			sch_tb.Columns.Add("item_no", typeof(string));
			sch_tb.Columns["item_no"].DefaultValue = "";
			sch_tb.Columns.Add("bhtba", typeof(string));
			sch_tb.Columns["bhtba"].DefaultValue = "";
			// The extra columns exist only for the newer target layout. Code that writes
			// dpcode_ID, bsy, sbcmcode, tssb_ID, rmb_amt or usd_hl throws ArgumentException when
			// the flag is false.
			if (IsNewTssbVersion)
			{
				sch_tb.Columns.Add("sbcmcode", typeof(string));
				sch_tb.Columns["sbcmcode"].DefaultValue = "";
				sch_tb.Columns.Add("sbcmname", typeof(string));
				sch_tb.Columns["sbcmname"].DefaultValue = "";
				sch_tb.Columns.Add("ywlxcode", typeof(string));
				sch_tb.Columns["ywlxcode"].DefaultValue = "";
				sch_tb.Columns.Add("ywlx", typeof(string));
				sch_tb.Columns["ywlx"].DefaultValue = "";
				sch_tb.Columns.Add("dpname", typeof(string));
				sch_tb.Columns["dpname"].DefaultValue = "";
				sch_tb.Columns.Add("tssb_ID", typeof(string));
				sch_tb.Columns["tssb_ID"].DefaultValue = "";
				sch_tb.Columns.Add("dpcode_ID", typeof(string));
				sch_tb.Columns["dpcode_ID"].DefaultValue = "";
				sch_tb.Columns.Add("bsy", typeof(string));
				sch_tb.Columns["bsy"].DefaultValue = "";
				sch_tb.Columns.Add("AddUserID", typeof(string));
				sch_tb.Columns["AddUserID"].DefaultValue = "";
				sch_tb.Columns.Add("AddTime", typeof(string));
				// Stored as text in this fixed format, not as DateTime.
				sch_tb.Columns["AddTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				sch_tb.Columns.Add("UpdateUserID", typeof(string));
				sch_tb.Columns["UpdateUserID"].DefaultValue = "";
				sch_tb.Columns.Add("UpdateTime", typeof(string));
				sch_tb.Columns["UpdateTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				sch_tb.Columns.Add("rmb_amt", typeof(double));
				sch_tb.Columns["rmb_amt"].DefaultValue = 0;
				sch_tb.Columns.Add("usd_hl", typeof(double));
				sch_tb.Columns["usd_hl"].DefaultValue = 0;
			}
			sch_tb.AcceptChanges();
			return sch_tb;
		}

		/// <summary>
		/// Schema for purchase rows. Unlike the export schema it has no bgd_no column, which is why
		/// the LdlpMode step in ReadData_tsjhb reads bgd_no from the source row, and why the TSCD
		/// variant adds bgd_no itself.
		/// </summary>
		private DataTable CreateTable_tsjhb()
		{
			DataTable sch_tb = new DataTable();
			sch_tb.Columns.Add("ldlp_no", typeof(string));
			sch_tb.Columns["ldlp_no"].DefaultValue = "";
			sch_tb.Columns.Add("sz", typeof(string));
			sch_tb.Columns["sz"].DefaultValue = "";
			sch_tb.Columns.Add("dpcode", typeof(string));
			sch_tb.Columns["dpcode"].DefaultValue = "";
			sch_tb.Columns.Add("sb_ym", typeof(string));
			sch_tb.Columns["sb_ym"].DefaultValue = "";
			sch_tb.Columns.Add("sb_pc", typeof(string));
			sch_tb.Columns["sb_pc"].DefaultValue = "";
			sch_tb.Columns.Add("sb_no", typeof(string));
			sch_tb.Columns["sb_no"].DefaultValue = "";
			sch_tb.Columns.Add("fp_no", typeof(string));
			sch_tb.Columns["fp_no"].DefaultValue = "";
			sch_tb.Columns.Add("fp_dm", typeof(string));
			sch_tb.Columns["fp_dm"].DefaultValue = "";
			sch_tb.Columns.Add("zyfp_no", typeof(string));
			sch_tb.Columns["zyfp_no"].DefaultValue = "";
			sch_tb.Columns.Add("fp_flag", typeof(string));
			sch_tb.Columns["fp_flag"].DefaultValue = "";
			sch_tb.Columns.Add("ghfns_no", typeof(string));
			sch_tb.Columns["ghfns_no"].DefaultValue = "";
			sch_tb.Columns.Add("kpdate", typeof(DateTime));
			sch_tb.Columns["kpdate"].DefaultValue = DateTime.Now;
			sch_tb.Columns.Add("cmcode", typeof(string));
			sch_tb.Columns["cmcode"].DefaultValue = "";
			sch_tb.Columns.Add("cmname", typeof(string));
			sch_tb.Columns["cmname"].DefaultValue = "";
			sch_tb.Columns.Add("cmunit", typeof(string));
			sch_tb.Columns["cmunit"].DefaultValue = "";
			sch_tb.Columns.Add("qnt", typeof(double));
			sch_tb.Columns["qnt"].DefaultValue = 0;
			sch_tb.Columns.Add("amt", typeof(double));
			sch_tb.Columns["amt"].DefaultValue = 0;
			sch_tb.Columns.Add("sl", typeof(double));
			sch_tb.Columns["sl"].DefaultValue = 0;
			sch_tb.Columns.Add("zsl", typeof(double));
			sch_tb.Columns["zsl"].DefaultValue = 0;
			sch_tb.Columns.Add("se", typeof(double));
			sch_tb.Columns["se"].DefaultValue = 0;
			sch_tb.Columns.Add("tsl", typeof(double));
			sch_tb.Columns["tsl"].DefaultValue = 0;
			sch_tb.Columns.Add("ts_amt", typeof(double));
			sch_tb.Columns["ts_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("zysp_no", typeof(string));
			sch_tb.Columns["zysp_no"].DefaultValue = "";
			sch_tb.Columns.Add("note", typeof(string));
			sch_tb.Columns["note"].DefaultValue = "";
			sch_tb.Columns.Add("sb_rsv", typeof(string));
			sch_tb.Columns["sb_rsv"].DefaultValue = "";
			sch_tb.Columns.Add("flag", typeof(string));
			sch_tb.Columns["flag"].DefaultValue = "";
			sch_tb.Columns.Add("sb_flag", typeof(string));
			sch_tb.Columns["sb_flag"].DefaultValue = "";
			sch_tb.Columns.Add("tz_flag", typeof(string));
			sch_tb.Columns["tz_flag"].DefaultValue = "";
			sch_tb.Columns.Add("sh_flag", typeof(string));
			sch_tb.Columns["sh_flag"].DefaultValue = "";
			sch_tb.Columns.Add("sh_time", typeof(DateTime));
			sch_tb.Columns["sh_time"].DefaultValue = DateTime.Now;
			// Adds the ID and audit columns that the DataCD insert and the web exports fill in.
			if (IsNewTssbVersion)
			{
				sch_tb.Columns.Add("ywlxcode", typeof(string));
				sch_tb.Columns["ywlxcode"].DefaultValue = "";
				sch_tb.Columns.Add("ywlx", typeof(string));
				sch_tb.Columns["ywlx"].DefaultValue = "";
				sch_tb.Columns.Add("dpname", typeof(string));
				sch_tb.Columns["dpname"].DefaultValue = "";
				sch_tb.Columns.Add("tsjh_ID", typeof(string));
				sch_tb.Columns["tsjh_ID"].DefaultValue = "";
				sch_tb.Columns.Add("dpcode_ID", typeof(string));
				sch_tb.Columns["dpcode_ID"].DefaultValue = "";
				sch_tb.Columns.Add("fpcode_ID", typeof(string));
				sch_tb.Columns["fpcode_ID"].DefaultValue = "";
				sch_tb.Columns.Add("bsy", typeof(string));
				sch_tb.Columns["bsy"].DefaultValue = "";
				sch_tb.Columns.Add("AddUserID", typeof(string));
				sch_tb.Columns["AddUserID"].DefaultValue = "";
				sch_tb.Columns.Add("AddTime", typeof(string));
				sch_tb.Columns["AddTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				sch_tb.Columns.Add("UpdateUserID", typeof(string));
				sch_tb.Columns["UpdateUserID"].DefaultValue = "";
				sch_tb.Columns.Add("UpdateTime", typeof(string));
				sch_tb.Columns["UpdateTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			}
			sch_tb.AcceptChanges();
			return sch_tb;
		}

		/// <summary>
		/// Schema for the rows built by ReadData_dzxx; it has no version branch.
		/// </summary>
		private DataTable CreateTable_dzxx()
		{
			DataTable sch_tb = new DataTable();
			sch_tb.Columns.Add("ldlp_no", typeof(string));
			sch_tb.Columns["ldlp_no"].DefaultValue = "";
			sch_tb.Columns.Add("sb_ym", typeof(string));
			sch_tb.Columns["sb_ym"].DefaultValue = "";
			sch_tb.Columns.Add("sb_pc", typeof(string));
			sch_tb.Columns["sb_pc"].DefaultValue = "";
			sch_tb.Columns.Add("sb_no", typeof(string));
			sch_tb.Columns["sb_no"].DefaultValue = "";
			sch_tb.Columns.Add("bgd_no", typeof(string));
			sch_tb.Columns["bgd_no"].DefaultValue = "";
			sch_tb.Columns.Add("dlzm_no", typeof(string));
			sch_tb.Columns["dlzm_no"].DefaultValue = "";
			sch_tb.Columns.Add("wtzm_no", typeof(string));
			sch_tb.Columns["wtzm_no"].DefaultValue = "";
			sch_tb.Columns.Add("zyfp_no", typeof(string));
			sch_tb.Columns["zyfp_no"].DefaultValue = "";
			sch_tb.Columns.Add("lj_date", typeof(DateTime));
			sch_tb.Columns["lj_date"].DefaultValue = DateTime.Now.Date;
			sch_tb.Columns.Add("note", typeof(string));
			sch_tb.Columns["note"].DefaultValue = "";
			// These two flags stay 0 until UploadWebDzxxsb fills them from BdDzxx.
			sch_tb.Columns.Add("bgd_flag", typeof(int));
			sch_tb.Columns["bgd_flag"].DefaultValue = 0;
			sch_tb.Columns.Add("zyfp_flag", typeof(int));
			sch_tb.Columns["zyfp_flag"].DefaultValue = 0;
			sch_tb.AcceptChanges();
			return sch_tb;
		}

		/// <summary>
		/// Schema for cksh rows. It always includes the ID and audit columns, whatever
		/// IsNewTssbVersion is.
		/// </summary>
		private DataTable CreateTable_cksh()
        {
            DataTable sch_tb = new DataTable();
            // Filled with a new GUID for each row by ReadData_cksh.
            sch_tb.Columns.Add("cksh_ID", typeof(string));
            sch_tb.Columns["cksh_ID"].DefaultValue = "";
            sch_tb.Columns.Add("sb_ym", typeof(string));
            sch_tb.Columns["sb_ym"].DefaultValue = "";
            sch_tb.Columns.Add("sb_pc", typeof(string));
            sch_tb.Columns["sb_pc"].DefaultValue = "";
            sch_tb.Columns.Add("sb_no", typeof(string));
            sch_tb.Columns["sb_no"].DefaultValue = "";
            sch_tb.Columns.Add("bgd_no", typeof(string));
            sch_tb.Columns["bgd_no"].DefaultValue = "";
			sch_tb.Columns.Add("inv_no", typeof(string));
			sch_tb.Columns["inv_no"].DefaultValue = "";
			sch_tb.Columns.Add("jxs_date", typeof(DateTime));
			sch_tb.Columns["jxs_date"].DefaultValue = DateTime.Now;
			sch_tb.Columns.Add("bicode", typeof(string));
			sch_tb.Columns["bicode"].DefaultValue = "";
			sch_tb.Columns.Add("bicode_ID", typeof(string));
			sch_tb.Columns["bicode_ID"].DefaultValue = "";
			sch_tb.Columns.Add("yb_amt", typeof(double));
			sch_tb.Columns["yb_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("yb_hl", typeof(double));
			sch_tb.Columns["yb_hl"].DefaultValue = 0;
			sch_tb.Columns.Add("rmb_amt", typeof(double));
			sch_tb.Columns["rmb_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("srpz_no", typeof(string));
			sch_tb.Columns["srpz_no"].DefaultValue = "";
			sch_tb.Columns.Add("sh_date", typeof(DateTime));
			sch_tb.Columns["sh_date"].DefaultValue = DateTime.Now;
			sch_tb.Columns.Add("jhfscode_ID", typeof(string));
			sch_tb.Columns["jhfscode_ID"].DefaultValue = "";
			sch_tb.Columns.Add("jh_type", typeof(string));
			sch_tb.Columns["jh_type"].DefaultValue = "";
			sch_tb.Columns.Add("jhfsname", typeof(string));
			sch_tb.Columns["jhfsname"].DefaultValue = "";
			sch_tb.Columns.Add("bkcode", typeof(string));
			sch_tb.Columns["bkcode"].DefaultValue = "";
			sch_tb.Columns.Add("busicode", typeof(string));
			sch_tb.Columns["busicode"].DefaultValue = "";
			sch_tb.Columns.Add("sh_bicode", typeof(string));
			sch_tb.Columns["sh_bicode"].DefaultValue = "";
			sch_tb.Columns.Add("sh_bicode_ID", typeof(string));
			sch_tb.Columns["sh_bicode_ID"].DefaultValue = "";
			sch_tb.Columns.Add("sh_yb_amt", typeof(double));
			sch_tb.Columns["sh_yb_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("sh_yb_hl", typeof(double));
			sch_tb.Columns["sh_yb_hl"].DefaultValue = 0;
			sch_tb.Columns.Add("sh_rmb_amt", typeof(double));
			sch_tb.Columns["sh_rmb_amt"].DefaultValue = 0;
			sch_tb.Columns.Add("fh_user", typeof(string));
			sch_tb.Columns["fh_user"].DefaultValue = "";
			sch_tb.Columns.Add("fh_addr", typeof(string));
			sch_tb.Columns["fh_addr"].DefaultValue = "";
			sch_tb.Columns.Add("fjksfh_yy", typeof(string));
			sch_tb.Columns["fjksfh_yy"].DefaultValue = "";
			sch_tb.Columns.Add("fjkdfh_yy", typeof(string));
			sch_tb.Columns["fjkdfh_yy"].DefaultValue = "";
			sch_tb.Columns.Add("note", typeof(string));
			sch_tb.Columns["note"].DefaultValue = "";
			sch_tb.Columns.Add("sb_flag", typeof(string));
			sch_tb.Columns["sb_flag"].DefaultValue = "";
			sch_tb.Columns.Add("sh_flag", typeof(string));
			sch_tb.Columns["sh_flag"].DefaultValue = "";
			sch_tb.Columns.Add("rsv_str", typeof(string));
			sch_tb.Columns["rsv_str"].DefaultValue = "";
			sch_tb.Columns.Add("flag", typeof(string));
			sch_tb.Columns["flag"].DefaultValue = "";
			sch_tb.Columns.Add("AddUserID", typeof(string));
			sch_tb.Columns["AddUserID"].DefaultValue = "";
			sch_tb.Columns.Add("AddTime", typeof(string));
			sch_tb.Columns["AddTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			sch_tb.Columns.Add("UpdateUserID", typeof(string));
			sch_tb.Columns["UpdateUserID"].DefaultValue = "";
			sch_tb.Columns.Add("UpdateTime", typeof(string));
			sch_tb.Columns["UpdateTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			sch_tb.Columns.Add("bsy", typeof(string));
			sch_tb.Columns["bsy"].DefaultValue = "";
			sch_tb.AcceptChanges();
			return sch_tb;
        }

		/// <summary>
		/// Turns the export lines of one bsm into rows of the CreateTable_tssb schema, ready for
		/// any of the transfer targets. It reads IsNewTssbVersion, BgdTzDate and config and
		/// advances ck_sb_no, so callers must set the first two and reset the counter before the
		/// first call.
		/// </summary>
		private DataTable ReadData_tssb(string bsm)
		{
			// Reloaded on each call so that the mode flags and dpcode reflect the current
			// configuration.
			config = Server.GetConfiguration();
			try
			{
				// One row per export line of this bsm; all derived values below come from these
				// source rows.
				DataTable r_tb = serverobj.GetTssb_cd(bsm);
				DataTable sch_tb = CreateTable_tssb();
				DataRow row;
				for (int j = 0; j < r_tb.Rows.Count; j++)
				{
					row = sch_tb.NewRow();
					for (int i = 0; i < r_tb.Columns.Count; i++)
					{
						try //因读数据不会产生异常，所以可以直接忽视错误，直接往下执行
						{
							// Columns are copied by name, so only source columns that share a name
							// with the schema carry over; ck_qnt and bsm are read straight from
							// the source further down.
							if (r_tb.Columns[i].ColumnName.ToLower() != "ck_qnt" && r_tb.Columns[i].ColumnName.ToLower() != "bsm") row[r_tb.Columns[i].ColumnName] = r_tb.Rows[j][r_tb.Columns[i].ColumnName];
						}
						catch { }
					}
					// Applies when the export date is on or after BgdTzDate. bgd_no then gets the
					// first nine characters of bsm as a prefix: with bsm "123456789000000000" and
					// bgd_no "77", the result is "12345678977". A DBNull export date makes the
					// cast throw.
					if (BgdTzDate.CompareTo((DateTime)r_tb.Rows[j]["lj_date"]) <= 0)
					{
						row["bgd_no"] = (r_tb.Rows[j]["bsm"] as string).Substring(0, 9) + (string)r_tb.Rows[j]["bgd_no"];
					}
					// Adds characters 10 and 11 of the source bgd_no to the agency certificate
					// number; a source bgd_no shorter than 12 characters makes Substring throw.
					if (r_tb.Rows[j]["dlzm_no"] as string != "")
					{
						row["dlzm_no"] = (string)r_tb.Rows[j]["dlzm_no"] + (r_tb.Rows[j]["bgd_no"] as string).Substring(10, 2);
					}
					// With LdlpMode "1", the last two characters of the row's bgd_no, which may
					// already carry the prefix from above, are appended to ldlp_no: "A001" with
					// bgd_no ending "07" becomes "A00107".
					if ((string)config["LdlpMode"] == "1")
					{
						row["ldlp_no"] = (string)row["ldlp_no"] + (row["bgd_no"] as string).Substring((row["bgd_no"] as string).Length - 2, 2);
					}
					// With CmMode "1", the name written out is hgcmname passed through
					// Server.GetByteLengthString with 20, replacing the copied cmname.
					if ((string)config["CmMode"] == "1")
					{
						row["cmname"] = Server.GetByteLengthString((string)r_tb.Rows[j]["hgcmname"],20);
					}
					try
					{
						// The same call with 50 for the hgcmname column. Any failure, such as a
						// DBNull source value, keeps the copied value.
						row["hgcmname"] = Server.GetByteLengthString((string)r_tb.Rows[j]["hgcmname"], 50);
					}
					catch { }
					// inv_no is taken from htxy_no when that is non-empty and from ht_no
					// otherwise, replacing whatever the copy put there.
					if ((string)r_tb.Rows[j]["htxy_no"] != "") row["inv_no"] = r_tb.Rows[j]["htxy_no"];
					else row["inv_no"] = r_tb.Rows[j]["ht_no"];
					if (IsNewTssbVersion)
					{
						// These copies are taken after the CmMode step, so sbcmname holds the
						// shortened name when that mode is on.
						row["sbcmcode"] = row["cmcode"];
						row["sbcmname"] = row["cmname"];
						row["tssb_ID"] = Guid.NewGuid().ToString("D");
					}
					row["dpcode"] = config["dpcode"];
					// When less was exported than the line's quantity, the quantity is cut down
					// and the USD amount scaled to match: qnt 100, ck_qnt 40 and usd_amt 250 give
					// qnt 40 and usd_amt 40/100*250 = 100.00.
					if (Convert.ToDouble(r_tb.Rows[j]["ck_qnt"]) < Convert.ToDouble(r_tb.Rows[j]["qnt"]))
					{
                        row["qnt"] = r_tb.Rows[j]["ck_qnt"];
						row["usd_amt"] = Server.Round(Convert.ToDouble(r_tb.Rows[j]["ck_qnt"]) / Convert.ToDouble(r_tb.Rows[j]["qnt"]) * Convert.ToDouble(r_tb.Rows[j]["usd_amt"]), 2);
					}
					// Rounds again so that the path without proration is also held to two
					// decimals.
					row["usd_amt"] = Server.Round(Convert.ToDouble(row["usd_amt"]), 2);
					// RMB is USD times usd_hl divided by 100: usd_amt 100 with usd_hl 650 gives
					// 650.00. usd_hl is whatever the copy brought across, or 0 by default.
					if (IsNewTssbVersion) row["rmb_amt"] = Server.Round(Convert.ToDouble(row["usd_amt"]) * Convert.ToDouble(row["usd_hl"]) / 100, 2);
					// Four-digit running number shared across calls: the first row after a reset
					// gets "0001", and numbering carries on into the next bsm.
					row["sb_no"] = ck_sb_no.ToString("0000");
					sch_tb.Rows.Add(row);
					ck_sb_no++;
				}
				return sch_tb;
			}
			catch (Exception oe)
			{
				throw oe;
			}
		}

		/// <summary>
		/// Turns the purchase lines of one bsm into rows of the CreateTable_tsjhb schema and works
		/// out the rate columns and the refund amount. Rows with sz "V" derive their rate from tax
		/// and amount; all other rows take a per-quantity or per-amount figure from clde or cjdl.
		/// It uses jh_sb_no for numbering.
		/// </summary>
		private DataTable ReadData_tsjhb(string bsm)
		{
			config = Server.GetConfiguration();
			try
			{
				DataTable r_tb = serverobj.GetTsjhb_cd(bsm);
				DataTable sch_tb = CreateTable_tsjhb();
				DataRow row;
				for (int j = 0; j < r_tb.Rows.Count; j++)
				{
					row = sch_tb.NewRow();
                    for (int i = 0; i < r_tb.Columns.Count; i++)
                    {
                        try //因读数据不会产生异常，所以可以直接忽视错误，直接往下执行
                        {
							if (r_tb.Columns[i].ColumnName.ToLower() != "clde" && r_tb.Columns[i].ColumnName.ToLower() != "cjdl") row[r_tb.Columns[i].ColumnName] = r_tb.Rows[j][r_tb.Columns[i].ColumnName];
						}
						catch { }
					}
					// The schema has no bgd_no column, so the suffix comes from the source bgd_no
					// and never carries the prefix that ReadData_tssb adds.
					if ((string)config["LdlpMode"] == "1")
					{
						row["ldlp_no"] = (string)row["ldlp_no"] + (r_tb.Rows[j]["bgd_no"] as string).Substring((r_tb.Rows[j]["bgd_no"] as string).Length - 2, 2);
					}
					if ((string)config["CmMode"] == "1")
					{
						row["cmname"] = Server.GetByteLengthString((string)r_tb.Rows[j]["hgcmname"], 20);
					}
					if (IsNewTssbVersion)
					{
						row["tsjh_ID"] = Guid.NewGuid().ToString("D");
					}
					row["dpcode"] = config["dpcode"];
					// amt is rounded before the rate derivation below divides by it.
					row["amt"] = Server.Round(Convert.ToDouble(row["amt"]), 2);
					//出口日期在2018年5月1日至2018年7月31日，国内销售增值税税率修改为16%，其他税率保持不变
					if (Convert.ToDateTime(r_tb.Rows[j]["lj_date"]).CompareTo(new DateTime(2018, 5, 1)) >= 0 && Convert.ToDateTime(r_tb.Rows[j]["lj_date"]).CompareTo(new DateTime(2018, 7, 31)) <= 0)
					{
						// Inside the first fixed date window, the source rate is looked up again
						// through GetCmtsl, but only when it is 10 or 16. The new value is written
						// into the source row because the "V" branch below reads the rate from
						// there.
						if (Convert.ToDouble(r_tb.Rows[j]["tsl"]) == 10 || Convert.ToDouble(r_tb.Rows[j]["tsl"]) == 16)
							r_tb.Rows[j]["tsl"] = serverobj.GetCmtsl((string)r_tb.Rows[j]["cmcode"], "V", Convert.ToDateTime(r_tb.Rows[j]["lj_date"]));
					}
					//2019年4月1日起至2019年6月30日自营出口开具的销售发票和代生产企业代理出口开具的代理出口证明，国内销售增值税税率调整为16%
					if (Convert.ToDateTime(r_tb.Rows[j]["lj_date"]).CompareTo(new DateTime(2019, 4, 1)) >= 0 && Convert.ToDateTime(r_tb.Rows[j]["lj_date"]).CompareTo(new DateTime(2019, 6, 30)) <= 0)
					{
						// In the second window the lookup replaces the source rate whatever its
						// value.
						r_tb.Rows[j]["tsl"] = serverobj.GetCmtsl((string)r_tb.Rows[j]["cmcode"], "V", Convert.ToDateTime(r_tb.Rows[j]["lj_date"]));
					}
					// zyfp_no must hold at least 18 characters: the first 10 become fp_dm and the
					// next 8 become fp_no.
					if ((string)r_tb.Rows[j]["sz"] == "V")
					{
						row["fp_dm"] = Convert.ToString(r_tb.Rows[j]["zyfp_no"]).Substring(0,10);
						row["fp_no"] = Convert.ToString(r_tb.Rows[j]["zyfp_no"]).Substring(10,8);
						// The levied rate is the tax over the amount as a whole percentage: se 130
						// and amt 1000 give 13. Because these are doubles, an amt of 0 gives
						// Infinity or NaN instead of an exception.
						row["zsl"] = Server.Round(Convert.ToDouble(row["se"])/Convert.ToDouble(row["amt"])*100,0);
						row["sl"] = row["zsl"];
						// The refund rate is the lower of the source rate and the derived rate:
						// source 9 with derived 13 gives 9.
						if (Convert.ToDouble(r_tb.Rows[j]["tsl"]) < Convert.ToDouble(row["zsl"])) 
							row["tsl"] = Convert.ToDouble(r_tb.Rows[j]["tsl"]);
						else
                            row["tsl"] = Convert.ToDouble(row["zsl"]);
						// Percentage rate: amt 1000 at tsl 9 gives 90.
						row["ts_amt"] = Convert.ToDouble(row["amt"])*Convert.ToDouble(row["tsl"])/100;
					}
					else //Y
					{
						// For rows that are not "V", the same source number goes to zysp_no
						// instead of being split.
						row["zysp_no"] = (string)r_tb.Rows[j]["zyfp_no"];
						// A non-zero clde is taken as the rate for all three rate columns, and the
						// refund is charged per unit of quantity.
						if (Convert.ToDouble(r_tb.Rows[j]["clde"]) != 0)
						{
							row["zsl"] = Convert.ToDouble(r_tb.Rows[j]["clde"]);
							row["tsl"] = Convert.ToDouble(r_tb.Rows[j]["clde"]);
							row["sl"] = row["zsl"];
                            // No division by 100 here: qnt 50 with clde 2 gives 100.
                            row["ts_amt"] = Convert.ToDouble(row["qnt"]) * Convert.ToDouble(row["tsl"]);
						}
						else
						{
							row["zsl"] = Convert.ToDouble(r_tb.Rows[j]["cjdl"]);
							row["tsl"] = Convert.ToDouble(r_tb.Rows[j]["cjdl"]);
							row["sl"] = row["zsl"];
                            // The cjdl rate is also applied without dividing by 100: amt 1000 with
                            // cjdl 0.05 gives 50.
                            row["ts_amt"] = Convert.ToDouble(row["amt"]) * Convert.ToDouble(row["tsl"]);
						}
					}
					// Every rate and amount is rounded to two places whichever branch ran.
					row["zsl"] = Server.Round(Convert.ToDouble(row["zsl"]), 2);
					row["sl"] = Server.Round(Convert.ToDouble(row["sl"]), 2);
					row["tsl"] = Server.Round(Convert.ToDouble(row["tsl"]), 2);
					row["se"] = Server.Round(Convert.ToDouble(row["se"]), 2);
					row["ts_amt"] = Server.Round(Convert.ToDouble(row["ts_amt"]), 2);
					// Purchase rows share jh_sb_no with ReadData_dzxx.
					row["sb_no"] = jh_sb_no.ToString("0000");
					sch_tb.Rows.Add(row);
					jh_sb_no++;
				}
				return sch_tb;
			}
			catch (Exception oe)
			{
				throw oe;
			}
		}

		/// <summary>
		/// Builds no-electronic-information rows for one bsm from its purchase lines, taking the
		/// agency certificate number from the first export line. Unlike ReadData_tssb, no BgdTzDate
		/// check is made here.
		/// </summary>
		private DataTable ReadData_dzxx(string bsm)
		{
			config = Server.GetConfiguration();
			try
			{
				DataTable out_tb = serverobj.GetTssb_cd(bsm);
				DataTable intb = serverobj.GetTsjhb_cd(bsm);
				DataTable sch_tb = CreateTable_dzxx();
				string dlzm_no = "";
				// Throws when the bsm has no export line, because the certificate number is read
				// from that table.
				if (out_tb.Rows.Count == 0) throw new Exception("读取代理证明号码失败，出口明细表数据为空！");
				// Only the first export line's certificate number is used for all purchase rows of
				// this bsm.
				dlzm_no = (string)out_tb.Rows[0]["dlzm_no"];
				for (int j = 0; j < intb.Rows.Count; j++)
				{
					DataRow row = sch_tb.NewRow();
					for (int i = 0; i < intb.Columns.Count; i++)
					{
						try
						{
							if (intb.Columns[i].ColumnName.ToLower() != "clde" && intb.Columns[i].ColumnName.ToLower() != "cjdl") row[intb.Columns[i].ColumnName] = intb.Rows[j][intb.Columns[i].ColumnName];
						}
						catch { }
					}
					// When a certificate exists, characters 10 and 11 of the purchase bgd_no are
					// appended to it and bgd_no keeps its copied value; otherwise bgd_no gets the
					// first nine characters of bsm as a prefix.
					if (dlzm_no != "")  row["dlzm_no"] = dlzm_no + (intb.Rows[j]["bgd_no"] as string).Substring(10, 2);
					else row["bgd_no"] = (intb.Rows[j]["bsm"] as string).Substring(0, 9) + (string)intb.Rows[j]["bgd_no"];
					if ((string)config["LdlpMode"] == "1")
					{
						row["ldlp_no"] = (string)row["ldlp_no"] + (intb.Rows[j]["bgd_no"] as string).Substring((intb.Rows[j]["bgd_no"] as string).Length - 2, 2);
					}
					// Advances the purchase counter, so callers reset jh_sb_no before the first
					// call.
					row["sb_no"] = jh_sb_no.ToString("0000");
					sch_tb.Rows.Add(row);
					jh_sb_no++;
				}
				return sch_tb;
			}
			catch (Exception oe)
			{
				throw oe;
			}
		}

		/// <summary>
		/// Copies the cksh lines of one bsm into the CreateTable_cksh schema and recomputes both
		/// RMB amounts.
		/// </summary>
		private DataTable ReadData_cksh(string bsm)
        {
			config = Server.GetConfiguration();
			try
			{
                DataTable read_tb = serverobj.GetCksh_cd(bsm);
                DataTable sch_tb = CreateTable_cksh();
				DataRow row;
				for (int j = 0; j < read_tb.Rows.Count; j++)
				{
					row = sch_tb.NewRow();
					for (int i = 0; i < read_tb.Columns.Count; i++)
					{
						try
						{
							if (read_tb.Columns[i].ColumnName.ToLower() != "bsm") row[read_tb.Columns[i].ColumnName] = read_tb.Rows[j][read_tb.Columns[i].ColumnName];
						}
						catch { }
					}
					// Unlike ReadData_tssb, the bsm prefix is added here whatever the date.
					row["bgd_no"] = (read_tb.Rows[j]["bsm"] as string).Substring(0, 9) + (string)read_tb.Rows[j]["bgd_no"];
					// Rates are per 100 units: yb_amt 200 at yb_hl 650 gives 1300.00; the sh_ pair
					// below is worked out the same way.
					row["rmb_amt"] = Server.Round(Convert.ToDouble(row["yb_amt"]) * Convert.ToDouble(row["yb_hl"]) / 100, 2);
					row["sh_rmb_amt"] = Server.Round(Convert.ToDouble(row["sh_yb_amt"]) * Convert.ToDouble(row["sh_yb_hl"]) / 100, 2);
					// Each call makes a new ID, so reading the same bsm twice gives rows with
					// different IDs.
					row["cksh_ID"] = Guid.NewGuid().ToString("D");
					// Uses sh_sb_no, the counter the export paths reset.
					row["sb_no"] = sh_sb_no.ToString("0000");
					sch_tb.Rows.Add(row);
					sh_sb_no++;
				}
				return sch_tb;
			}
			catch (Exception oe)
			{
				throw oe;
			}
		}

		/// <summary>
		/// Writes the checked records straight into the database found at filepath, in one
		/// transaction, instead of producing files. ExportDB calls it after unpacking an empty
		/// database there. Errors are caught and shown here, so callers never see them.
		/// </summary>
		private void DataCD(string filepath)
		{
			Database tssbdb;
            // SQL text is built for SQLite, whatever backend this program itself uses.
            CommandTextBuilder ctb = new SQLiteCommandTextBuilder();
			DataTable chksh;
			string dp_id = "", dp_name = "", bsy = "", bsy_id = "", jhfscode_id = "", jh_type = "", jhfsname = "", bicode = "", bicode_id = "";
			try
			{
				// Both values are read from the target first, because the ReadData_* calls below
				// depend on them.
				IsNewTssbVersion = serverobj.CheckTssbVersion(filepath);
				BgdTzDate = serverobj.GetTssbBgdTz_Date(filepath);
                config = Server.GetConfiguration();
				// With no dpcode configured, the department ID and name stay empty.
				if ((string)config["dpcode"] != "")
				{
					// Rows[0] throws IndexOutOfRangeException when the target has no such
					// department, which ends the whole transfer before any insert.
					DataRow dr = serverobj.GetTssbDpcodeData(filepath, (string)config["dpcode"]).Rows[0];
					dp_id = (string)dr["dpcode_ID"];
					dp_name = (string)dr["dpname"];
				}
				else
				{
					dp_id = ""; dp_name = "";
				}
				// Operator fields on every inserted row come from the target's user "sa"; if that
				// user is missing, Rows[0] throws.
				DataRow drow = serverobj.GetTssbUserData(filepath, "sa").Rows[0];
				bsy = (string)drow["User_Name"];
				bsy_id = (string)drow["User_ID"];
				// The transaction opened below belongs to this database object.
				tssbdb = serverobj.GetTssbDatabase(filepath);
				int xh = 0;
				string logerr = "";
				// Counters restart for each transfer, so sb_no values start at "0001".
				sh_sb_no = 1;
				jh_sb_no = 1;
				ck_sb_no = 1;
				try
				{
					// Every insert below is part of one transaction, so either all checked records
					// are stored or none are.
					tssbdb.BeginTransaction();
					foreach (ListViewItem item in listView1.Items)
					{
						if (item.Checked)
						{
							// Counts checked records, not rows; the success message reports this
							// number.
							xh = xh + 1;
							DataTable wmcd = ReadData_tssb(item.SubItems[0].Text);
							foreach (DataRow row in wmcd.Rows)
							{
								// These columns exist only in the newer schema; with
								// IsNewTssbVersion false the first assignment throws and the
								// transaction is rolled back.
								row["dpcode_ID"] = dp_id;
								row["dpname"] = dp_name;
								row["bsy"] = bsy;
								row["AddUserID"] = bsy_id;
								row["UpdateUserID"] = bsy_id;
                                // One INSERT per row into t_tssb_info, built from the row's
                                // columns and the listed names.
                                tssbdb.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("t_tssb_info", row, new string[] { "dpname" }, false));
							}
							// An empty result is not an error; it is recorded in the log shown
							// after the commit.
							if (wmcd.Rows.Count == 0)
							{
								logerr = logerr + "报关单编号：" + item.SubItems[0].Text + "   出口明细条数：0\r\n";
								logerr += "-----------------------------------------------------------\r\n";
							}

							wmcd = ReadData_tsjhb(item.SubItems[0].Text);
							foreach (DataRow row in wmcd.Rows)
							{
								row["dpcode_ID"] = dp_id;
								row["dpname"] = dp_name;
								row["bsy"] = bsy;
								row["AddUserID"] = bsy_id;
								row["UpdateUserID"] = bsy_id;
                                // Purchase rows go to t_tsjh_info with their own name list.
                                tssbdb.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("t_tsjh_info", row, new string[] { "dpname", "fp_dm", "fp_no" }, false));
							}
							if (wmcd.Rows.Count == 0)
							{
								logerr = logerr + "报关单编号：" + item.SubItems[0].Text + "   进货明细条数：0\r\n";
								logerr += "-----------------------------------------------------------\r\n";
							}

							// cksh rows also need IDs from the target's lookup tables for
							// insurance type and trade mode.
							chksh = ReadData_cksh(item.SubItems[0].Text);
							foreach (DataRow row in chksh.Rows)
							{
								row["bsy"] = bsy;
								row["AddUserID"] = bsy_id;
								row["UpdateUserID"] = bsy_id;
								//获得业务类型id和保险险别id
								if (bicode == (string)row["bicode"])
								{
									row["bicode_ID"] = bicode_id;
								}
								else
								{
									// The last code looked up and its ID are kept, so consecutive
									// rows with the same code query the target only once. bicode
									// and bicode_id are shared by the bicode and sh_bicode
									// columns, so the cache holds whichever of the two was looked
									// up last.
									bicode = (string)row["bicode"];
									DataRow bxdr = serverobj.GetTssbBicodeData(filepath, bicode).Rows[0];
									bicode_id = (string)bxdr["bicode_ID"];
									row["bicode_ID"] = bicode_id;
								}
								// Compared against the cache value that the bicode step just left,
								// so when both columns carry the same code no second query is
								// made.
								if (bicode == (string)row["sh_bicode"])
								{
									row["sh_bicode_ID"] = bicode_id;
								}
								else
								{
									bicode = (string)row["sh_bicode"];
									DataRow bxdr = serverobj.GetTssbBicodeData(filepath, bicode).Rows[0];
									bicode_id = (string)bxdr["bicode_ID"];
									row["sh_bicode_ID"] = bicode_id;
								}
								// The trade-mode name is cached the same way, holding both the ID
								// and the code written to jh_type.
								if (jhfsname == (string)row["jhfsname"])
								{
									row["jhfscode_ID"] = jhfscode_id;
									row["jh_type"] = jh_type;
								}
								else
								{
									jhfsname = (string)row["jhfsname"];
									DataRow jhrow = serverobj.GetTssbJhfscodeData(filepath, jhfsname).Rows[0];
									jhfscode_id = (string)jhrow["jhfscode_ID"];
									jh_type = (string)jhrow["jhfscode"];
									row["jhfscode_ID"] = jhfscode_id;
									row["jh_type"] = jh_type;
								}
                                tssbdb.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("t_cksh_info", row, new string[] { "bicode", "sh_bicode", "jh_type", "jhfsname" }, false));
							}
						}
					}
					// Commits only after every checked record has been inserted.
					tssbdb.CommitTransaction();
				}
				catch (Exception e)
				{
					// A failed rollback is ignored so that the original exception still reaches
					// the outer catch and its message.
					try
					{
						tssbdb.RollbackTransaction();
					}
					catch {}
					throw e;
				}
				// Reached only after a commit; the zero-row log appears after this message.
				MessageBox.Show(this, xh.ToString()+"条数据传递成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				if (logerr != "")
				{
					MessageForm objmsgform = new MessageForm();
					objmsgform.Text = "数据传递错误信息查看器";
					objmsgform.MessageText = logerr;
					objmsgform.ShowDialog(this);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Like DataCD(), but first gives all export rows of the checked records a continuous run
		/// of ldlp_no numbers. Each purchase row then inherits the number of the export row whose
		/// bgd_no ends with its own. The three tables are written as XML into the target folder.
		/// </summary>
		private void DataCD_TSCD() //特殊传递
		{
			// Answering No stops before anything is read or changed.
			if (MessageBox.Show(this, "在做数据传递前请先确认“出口退税申报系统”是否处于关闭状态！", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
			string filepath = "";
			DataTable JinhuoTable = null;
			DataTable ChukouTable = null;
			DataTable ChukouShTable = null;
			int xh;
			string logerr;
			DataTable wmcd, wmcd1;
			string curldlp_no;
			DataRow row; DataRow newrow;
			string tempstr;
			try
			{
				// An empty path or a missing folder stops the transfer with a message.
				filepath = serverobj.GetTssbPath(QylxEnum.Cfwmcd);
				if (filepath == "") throw new Exception("未配置申报系统路径！");
				if (!Directory.Exists(filepath)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
				if (!filepath.EndsWith("\\")) filepath = filepath + "\\";
				// Agent versions keep one target folder per company under the configured path.
				if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.AgentCloud) filepath = filepath + cpcode + "\\";
                IsNewTssbVersion = serverobj.CheckTssbVersion(filepath);
				BgdTzDate = serverobj.GetTssbBgdTz_Date(filepath);
				xh = 0;
				logerr = "";
				sh_sb_no = 1;
				jh_sb_no = 1;
				ck_sb_no = 1;
				try
				{
					// Empty means the numbering has not started; the first checked record's own
					// ldlp_no is its starting value.
					curldlp_no = "";
					foreach (ListViewItem item in listView1.Items)
					{
						if (item.Checked)
						{
							row = item.Tag as DataRow;
							// Each checked record gets the current counter value and is saved
							// before ReadData_tssb reads the same bsm back.
							if (curldlp_no == "") curldlp_no = (string)row["ldlp_no"];
							row["ldlp_no"] = curldlp_no;
							// This save changes stored data even if a later step fails, because
							// nothing here is transactional.
							serverobj.SaveTssb(row);
							xh = xh + 1;
							wmcd = ReadData_tssb(item.SubItems[0].Text);
							wmcd1 = wmcd;
							// Clone copies only the schema, so the combined table starts empty and
							// takes rows from every checked record.
							if (ChukouTable == null) ChukouTable = wmcd.Clone();
							foreach (DataRow drow in wmcd.Rows)
							{
								drow["dpcode"] = (string)config["dpcode"];
								drow["ldlp_no"] = curldlp_no;
								// Same width-keeping increment as EditTool: "0010" moves to "0011"
								// after the current row is stamped. A record with two export lines
								// starting from "0010" gives "0010" and "0011", and the next
								// checked record is saved with "0012".
								tempstr = (Convert.ToInt64(curldlp_no) + 1).ToString();
								curldlp_no = curldlp_no.Substring(0, curldlp_no.Length - tempstr.Length) + tempstr;
								newrow = ChukouTable.NewRow();
								foreach (DataColumn column in wmcd.Columns)
								{
									// Values are copied column by column into the combined table.
									newrow[column.ColumnName] = drow[column.ColumnName];
								}
								ChukouTable.Rows.Add(newrow);
							}
							if (wmcd.Rows.Count == 0)
							{
								logerr = logerr + "报关单编号：" + item.SubItems[0].Text + "   出口明细条数：0\r\n";
								logerr += "-----------------------------------------------------------\r\n";
							}

							// The TSCD reader keeps bgd_no on purchase rows, which the match below
							// needs.
							wmcd = ReadData_tsjhb_TSCD(item.SubItems[0].Text);
							if (JinhuoTable == null) JinhuoTable = wmcd.Clone();
							foreach (DataRow drow in wmcd.Rows)
							{
								drow["dpcode"] = (string)config["dpcode"];
								// wmcd1 still points to the export table whose rows were
								// renumbered above. The LIKE pattern matches an export bgd_no
								// ending with this purchase bgd_no, so a prefixed export number
								// still matches. With no match, [0] throws and the transfer stops.
								drow["ldlp_no"] = wmcd1.Select("bgd_no like '%" + (string)drow["bgd_no"] + "'")[0]["ldlp_no"];
								newrow = JinhuoTable.NewRow();
								foreach (DataColumn column in wmcd.Columns)
								{
									newrow[column.ColumnName] = drow[column.ColumnName];
								}
								JinhuoTable.Rows.Add(newrow);
							}
							if (wmcd.Rows.Count == 0)
							{
								logerr = logerr + "报关单编号：" + item.SubItems[0].Text + "   进货明细条数：0\r\n";
								logerr += "-----------------------------------------------------------\r\n";
							}

							wmcd = ReadData_cksh(item.SubItems[0].Text);
							if (ChukouShTable == null) ChukouShTable = wmcd.Clone();
							foreach (DataRow drow in wmcd.Rows)
							{
								newrow = ChukouShTable.NewRow();
								foreach (DataColumn column in wmcd.Columns)
								{
									newrow[column.ColumnName] = drow[column.ColumnName];
								}
								ChukouShTable.Rows.Add(newrow);
							}
						}
					}
				}
				catch (Exception e)
				{
					throw e;
				}
				// Tables with no rows are not written. With nothing checked the tables stay null
				// and the Rows access throws, which the outer catch reports.
				if (ChukouTable.Rows.Count > 0) Server.WriteTssbDataXML(filepath, "t_tssb_info", ChukouTable);
				if (JinhuoTable.Rows.Count > 0) Server.WriteTssbDataXML(filepath, "t_tsjh_info", JinhuoTable);
				if (ChukouShTable.Rows.Count > 0) Server.WriteTssbDataXML(filepath, "t_cksh_info", ChukouShTable);
				MessageBox.Show(this, xh.ToString() + "条数据传递成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				if (logerr != "")
				{
					MessageForm objmsgform = new MessageForm();
					objmsgform.Text = "数据传递错误信息查看器";
					objmsgform.MessageText = logerr;
					objmsgform.ShowDialog(this);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The purchase reader for special transfer. It uses a different source query, keeps the
		/// source bgd_no in an added column and makes no LdlpMode or CmMode changes, because
		/// DataCD_TSCD sets ldlp_no itself.
		/// </summary>
		private DataTable ReadData_tsjhb_TSCD(string bsm)
		{
			config = Server.GetConfiguration();
			try
			{
				DataTable r_tb = serverobj.GetTsjhb_cd_TSCD(bsm);
				DataTable sch_tb = CreateTable_tsjhb();
				// Added after CreateTable_tsjhb so the copy loop fills it from the source row
				// without a prefix.
				sch_tb.Columns.Add("bgd_no", typeof(string));
				sch_tb.Columns["bgd_no"].DefaultValue = "";
				DataRow row;
				for (int j = 0; j < r_tb.Rows.Count; j++)
				{
					row = sch_tb.NewRow();
					for (int i = 0; i < r_tb.Columns.Count; i++)
					{
						try //因读数据不会产生异常，所以可以直接忽视错误，直接往下执行
						{
							if (r_tb.Columns[i].ColumnName.ToLower() != "clde" && r_tb.Columns[i].ColumnName.ToLower() != "cjdl") row[r_tb.Columns[i].ColumnName] = r_tb.Rows[j][r_tb.Columns[i].ColumnName];
						}
						catch{}
					}
					// The rate and amount rules below are the same as in ReadData_tsjhb.
					if (IsNewTssbVersion)
					{
						row["tsjh_ID"] = Guid.NewGuid().ToString("D");
					}
					row["dpcode"] = config["dpcode"];
					row["amt"] = Server.Round(Convert.ToDouble(row["amt"]), 2);
					//出口日期在2018年5月1日至2018年7月31日，国内销售增值税税率修改为16%，其他税率保持不变
					if (Convert.ToDateTime(r_tb.Rows[j]["lj_date"]).CompareTo(new DateTime(2018, 5, 1)) >= 0 && Convert.ToDateTime(r_tb.Rows[j]["lj_date"]).CompareTo(new DateTime(2018, 7, 31)) <= 0)
					{
						if (Convert.ToDouble(r_tb.Rows[j]["tsl"]) == 10 || Convert.ToDouble(r_tb.Rows[j]["tsl"]) == 16)
							r_tb.Rows[j]["tsl"] = serverobj.GetCmtsl((string)r_tb.Rows[j]["cmcode"], "V", Convert.ToDateTime(r_tb.Rows[j]["lj_date"]));
					}
					//2019年4月1日起至2019年6月30日自营出口开具的销售发票和代生产企业代理出口开具的代理出口证明，国内销售增值税税率调整为16%
					if (Convert.ToDateTime(r_tb.Rows[j]["lj_date"]).CompareTo(new DateTime(2019, 4, 1)) >= 0 && Convert.ToDateTime(r_tb.Rows[j]["lj_date"]).CompareTo(new DateTime(2019, 6, 30)) <= 0)
					{
						r_tb.Rows[j]["tsl"] = serverobj.GetCmtsl((string)r_tb.Rows[j]["cmcode"], "V", Convert.ToDateTime(r_tb.Rows[j]["lj_date"]));
					}
					if ((string)r_tb.Rows[j]["sz"] == "V")
					{
						row["fp_dm"] = Convert.ToString(r_tb.Rows[j]["zyfp_no"]).Substring(0,10);
						row["fp_no"] = Convert.ToString(r_tb.Rows[j]["zyfp_no"]).Substring(10,8);
						row["zsl"] = Server.Round(Convert.ToDouble(row["se"])/Convert.ToDouble(row["amt"])*100,0);
						row["sl"] = row["zsl"];
						if (Convert.ToDouble(r_tb.Rows[j]["tsl"]) < Convert.ToDouble(row["zsl"])) 
							row["tsl"] = Convert.ToDouble(r_tb.Rows[j]["tsl"]);
						else
							row["tsl"] = Convert.ToDouble(row["zsl"]);
						row["ts_amt"] = Convert.ToDouble(row["amt"])*Convert.ToDouble(row["tsl"])/100;
					}
					else //Y
					{
						row["zysp_no"] = (string)r_tb.Rows[j]["zyfp_no"];
						if (Convert.ToDouble(r_tb.Rows[j]["clde"]) != 0)
						{
							row["zsl"] = Convert.ToDouble(r_tb.Rows[j]["clde"]);
							row["tsl"] = Convert.ToDouble(r_tb.Rows[j]["clde"]);
							row["sl"] = row["zsl"];
							row["ts_amt"] = Convert.ToDouble(row["qnt"])*Convert.ToDouble(row["tsl"]);
						}
						else
						{
							row["zsl"] = Convert.ToDouble(r_tb.Rows[j]["cjdl"]);
							row["tsl"] = Convert.ToDouble(r_tb.Rows[j]["cjdl"]);
							row["sl"] = row["zsl"];
							row["ts_amt"] = Convert.ToDouble(row["amt"])*Convert.ToDouble(row["tsl"]);
						}
					}
					row["zsl"] = Server.Round(Convert.ToDouble(row["zsl"]), 2);
					row["sl"] = Server.Round(Convert.ToDouble(row["sl"]), 2);
					row["tsl"] = Server.Round(Convert.ToDouble(row["tsl"]), 2);
					row["se"] = Server.Round(Convert.ToDouble(row["se"]), 2);
					row["ts_amt"] = Server.Round(Convert.ToDouble(row["ts_amt"]), 2);
					row["sb_no"] = jh_sb_no.ToString("0000");
					sch_tb.Rows.Add(row);
					jh_sb_no++;
				}
				return sch_tb;
			}
			catch (Exception oe)
			{
				throw oe;
			}
		}

		/// <summary>
		/// The ordinary transfer: gathers the export, purchase and cksh rows of every checked
		/// record into three tables and writes each non-empty one as XML into the target system's
		/// folder, leaving ldlp_no as stored.
		/// </summary>
		private void DataCD()
        {
			if (MessageBox.Show(this, "在做数据传递前请先确认“出口退税申报系统”是否处于关闭状态！", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
			string filepath = "";
			DataTable JinhuoTable = null;
			DataTable ChukouTable = null;
			DataTable ChukouShTable = null;
			try
			{
				// Path checks and the agent subfolder are handled as in DataCD_TSCD.
				filepath = serverobj.GetTssbPath(QylxEnum.Cfwmcd);
				if (filepath == "") throw new Exception("未配置申报系统路径！");
				if (!Directory.Exists(filepath)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
				if (!filepath.EndsWith("\\")) filepath = filepath + "\\";
				if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.AgentCloud) filepath = filepath + cpcode + "\\";
                IsNewTssbVersion = serverobj.CheckTssbVersion(filepath);
				BgdTzDate = serverobj.GetTssbBgdTz_Date(filepath);
                // Loaded here because the loops below read config["dpcode"]; the ReadData_* calls
                // load it again anyway.
                config = Server.GetConfiguration();
				int xh = 0;
				string logerr = "";
				sh_sb_no = 1;
				jh_sb_no = 1;
				ck_sb_no = 1;
				try
				{
					foreach (ListViewItem item in listView1.Items)
					{
						if (item.Checked)
						{
							xh = xh + 1;
							DataTable wmcd = ReadData_tssb(item.SubItems[0].Text);
							if (ChukouTable == null) ChukouTable = wmcd.Clone();
							foreach (DataRow row in wmcd.Rows)
							{
								row["dpcode"] = (string)config["dpcode"];
								// ImportRow copies the row's values into the combined table, whose
								// schema came from the first Clone.
								ChukouTable.ImportRow(row);
							}
							if (wmcd.Rows.Count == 0)
							{
								logerr = logerr + "报关单编号：" + item.SubItems[0].Text + "   出口明细条数：0\r\n";
								logerr += "-----------------------------------------------------------\r\n";
							}

							wmcd = ReadData_tsjhb(item.SubItems[0].Text);
							if (JinhuoTable == null) JinhuoTable = wmcd.Clone();
							foreach (DataRow row in wmcd.Rows)
							{
								row["dpcode"] = (string)config["dpcode"];
								JinhuoTable.ImportRow(row);
							}
							if (wmcd.Rows.Count == 0)
							{
								logerr = logerr + "报关单编号：" + item.SubItems[0].Text + "   进货明细条数：0\r\n";
								logerr += "-----------------------------------------------------------\r\n";
							}

							wmcd = ReadData_cksh(item.SubItems[0].Text);
							if (ChukouShTable == null) ChukouShTable = wmcd.Clone();
							foreach (DataRow row in wmcd.Rows)
							{
								ChukouShTable.ImportRow(row);
							}
						}
					}
				}
				catch (Exception e)
				{
					throw e;
				}
				// As in the special transfer, a table is written only when it has rows.
				if (ChukouTable.Rows.Count > 0) Server.WriteTssbDataXML(filepath, "t_tssb_info", ChukouTable);
				if (JinhuoTable.Rows.Count > 0) Server.WriteTssbDataXML(filepath, "t_tsjh_info", JinhuoTable);
				if (ChukouShTable.Rows.Count > 0) Server.WriteTssbDataXML(filepath, "t_cksh_info", ChukouShTable);
				MessageBox.Show(this, xh.ToString() + "条数据传递成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				if (logerr != "")
				{
					MessageForm objmsgform = new MessageForm();
					objmsgform.Text = "数据传递错误信息查看器";
					objmsgform.MessageText = logerr;
					objmsgform.ShowDialog(this);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Makes sure webObj is logged in. A stored cookie is tried first without a device; if that
		/// does not leave a session, a full Login is done, the account is checked against cpcode
		/// and the new cookie is stored for next time.
		/// </summary>
		private void LoginWebTssb(WebTssb webObj)
		{
			//首先尝试使用已登录的Cookies，如果cookies已失效则登录
			string strCookie = "";
			try
			{
				// Every failure in this first stage, including a rejected cookie, is swallowed so
				// that the full login below can still run.
				if (!webObj.IsLogin)
				{
					strCookie = serverobj.GetCACookieHeader();
					if (strCookie != "") webObj.Login(strCookie);
					// Failures of this call are ignored in both stages; the login result is judged
					// only by IsLogin.
					try
					{
						webObj.TaskService("all");
					}
					catch { }
				}
			}
			catch (Exception) { }
			// Reached with IsLogin false when there was no stored cookie or it no longer worked.
			if (!webObj.IsLogin)
			{
				webObj.Login();
				// A device belonging to another company is logged out at once, and the name and ID
				// read from it go into the exception raised to the caller.
				if (webObj.Cpcode != cpcode)
				{
					webObj.Logout();
					string nsrmc = "", nsrsbh = "";
					webObj.GetNsrxx(out nsrmc, out nsrsbh);
					throw new Exception("签名设备与当前企业信息不符。设备中企业信息为：" + nsrmc + "(" + nsrsbh + ")");
				}
				// The cookie is stored only after the company check passes.
				serverobj.SaveCACookieHeader(webObj.GetCookieHeader());
				try
				{
					webObj.TaskService("all");
				}
				catch { }
			}
		}

		/// <summary>
		/// Builds the same checked-record data as UploadWebTssb but fills two Excel templates from
		/// the Reports folder and saves them under savePath instead of uploading. File names end
		/// with the batch month and number.
		/// </summary>
		private void OutputTemplateWebTssb(string savePath)
		{
			try
			{
				string appPath = "", tempPath = "", sb_ym = "", sb_pc = "";
				DataTable jhTable = null;
				DataTable ckTable = null;
				DataTable shTable = null;
				DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
                // Forced on so that the dpname, ywlx and ID columns used below exist in the
                // schemas.
                IsNewTssbVersion = true;
                config = Server.GetConfiguration();
                try
                {
                    // Adding a column that already exists throws DuplicateNameException; the empty
                    // catch ignores that case.
                    cpinfoTable.Columns.Add("sb_pc", typeof(string));
                }
                catch{}
				if (cpinfoTable.Rows.Count == 0)
				{
					throw new Exception("获取企业配置文件错误！");
				}
				appPath = Application.StartupPath;
				if(!appPath.EndsWith("\\")) appPath += "\\";
				tempPath = appPath;
				appPath = appPath + "temp";
				// Removes the whole temp folder left by earlier runs, then waits before making a
				// new one.
				if (Directory.Exists(appPath)) Directory.Delete(appPath, true);
				Thread.Sleep(2000);
				// Folder name is cpcode plus a timestamp to the second.
				appPath = appPath + "\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss");
				if (!Directory.Exists(appPath)) Directory.CreateDirectory(appPath);
				if (!appPath.EndsWith("\\")) appPath += "\\";
				sh_sb_no = 1;
				jh_sb_no = 1;
				ck_sb_no = 1;
				foreach (ListViewItem item in listView1.Items)
				{
					if (item.Checked)
					{
						DataTable ckTemp = ReadData_tssb(item.SubItems[0].Text);
						if (ckTable == null) ckTable = ckTemp.Clone();
						foreach (DataRow row in ckTemp.Rows)
						{
							// The first non-empty values set the batch; each later row must carry
							// the same month and batch number. A row with sb_ym "X" followed by
							// one with "Y" throws "not unique", and an empty ldlp_no throws before
							// that.
							if (sb_ym == "") sb_ym = (string)row["sb_ym"];
							if (sb_pc == "") sb_pc = (string)row["sb_pc"];
							if ((string)row["ldlp_no"] == "") throw new Exception("申报数据异常：关联号不能为空！");
							if (sb_ym == "") throw new Exception("申报数据异常：申报年月不能为空！");
							if (sb_pc == "") throw new Exception("申报数据异常：申报批次不能为空！");
							if (sb_ym != (string)row["sb_ym"]) throw new Exception("申报数据异常：申报年月不唯一！");
							if (sb_pc != (string)row["sb_pc"]) throw new Exception("申报数据异常：申报批次不唯一！");
							// Rows are marked "R" and department fields cleared for the web
							// template format.
							row["flag"] = "R";
							row["dpcode"] = "";
							row["dpname"] = "";
							ckTable.ImportRow(row);
						}
						DataTable jhTemp = ReadData_tsjhb(item.SubItems[0].Text);
						if (jhTable == null) jhTable = jhTemp.Clone();
						foreach (DataRow row in jhTemp.Rows)
						{
							row["flag"] = "R";
							row["dpcode"] = "";
							row["dpname"] = "";
							jhTable.ImportRow(row);
						}
						DataTable shTemp = ReadData_cksh(item.SubItems[0].Text);
						if (shTable == null) shTable = shTemp.Clone();
						foreach (DataRow row in shTemp.Rows)
						{
							row["flag"] = "R";
							shTable.ImportRow(row);
						}
					}
				}
				// Export and purchase rows are required; cksh rows are not. Once this check passes
				// shTable is non-null, because at least one record was checked.
				if (cpinfoTable == null || cpinfoTable.Rows.Count == 0 || jhTable == null || jhTable.Rows.Count == 0 || ckTable == null || ckTable.Rows.Count == 0) throw new Exception("申报数据异常：未包含任何的进货明细或出口明细！");
				cpinfoTable.Rows[0]["sb_ym"] = sb_ym;
				cpinfoTable.Rows[0]["sb_pc"] = sb_pc;
				DataSet xml = new DataSet();
				// Position matters: index 1 is an empty placeholder, and the code below reads
				// purchases from Tables[2] and exports from Tables[3].
				xml.Tables.Add(cpinfoTable);
				xml.Tables.Add(new DataTable());
				xml.Tables.Add(jhTable);
				xml.Tables.Add(ckTable);
				xml.Tables.Add(shTable);
				string reportFolder = Application.StartupPath;
				if (!reportFolder.EndsWith("\\")) reportFolder += "\\";
				reportFolder += "Reports\\";
				string templateName = "";
				if (!savePath.EndsWith("\\")) savePath += "\\";
				if (!Directory.Exists(savePath)) Directory.CreateDirectory(savePath);
				JalteRel.Excel2003.ExcelOperation.ExcelApplication xlsApp = null;
                JalteRel.Excel2003.ExcelOperation.Worksheet sheet = null;
				try
				{
					//0301001009 进货明细表
					xlsApp = new JalteRel.Excel2003.ExcelOperation.ExcelApplication();
					templateName = "bjtsJhmx.xls";
					if (!File.Exists(reportFolder + templateName)) throw new Exception("模板文件未找到！");
					xlsApp.Workbooks.Open(reportFolder + templateName, false);
					// One array row per purchase row and 17 columns, written to the sheet in a
					// single range assignment.
					object[,] data = new object[xml.Tables[2].Rows.Count, 17];
					for (int i = 0; i < xml.Tables[2].Rows.Count; i++)
					{
						// Set inside the loop; the check above guarantees at least one row, so
						// sheet is not null when the range is assigned.
						sheet = xlsApp.Workbooks[0].Worksheets[0];
						DataRow row = xml.Tables[2].Rows[i];
                        //序号	关联号	商品分类	进货发票编号	开票日期	国内销售商品编码	国内销售商品名称	单位	数量	金额	国内销售增值税税率（单位：%）	进项增值税额	调整后的退税率（单位：%）	调整后的增值税额	业务类型	供货方纳税人识别号	备注
                        data[i, 0] = (i+1).ToString();
						data[i, 1] = (string)row["ldlp_no"];
						data[i, 2] = (string)row["sz"];
						data[i, 3] = (string)row["zyfp_no"];
						data[i, 4] = Convert.ToDateTime(row["kpdate"]).ToString("yyyy-MM-dd");
						data[i, 5] = (string)row["cmcode"];
						data[i, 6] = (string)row["cmname"];
						data[i, 7] = (string)row["cmunit"];
						data[i, 8] = Convert.ToString(row["qnt"]);
						data[i, 9] = Convert.ToString(row["amt"]);
						data[i, 10] = Convert.ToString(row["zsl"]);
						data[i, 11] = Convert.ToString(row["se"]);
						data[i, 12] = Convert.ToString(row["tsl"]);
						data[i, 13] = Convert.ToString(row["ts_amt"]);
						data[i, 14] = (string)row["ywlx"];
						data[i, 15] = (string)row["ghfns_no"];
						data[i, 16] = (string)row["note"];
					}
					// The range spans the 17 array columns (0 to 16) and one row per purchase,
					// starting at row index 1.
					sheet.Cells[1, 0, xml.Tables[2].Rows.Count, 16].Value = data;
					xlsApp.Workbooks[0].SaveAs(savePath + "免退税进货明细表_" + sb_ym + sb_pc + ".xls", JalteRel.Excel2003.ExcelOperation.XlSaveAsAccessMode.xlNoChange);
					//0301001010 出口明细表
					xlsApp.Workbooks[0].Close();
					templateName = "bjtsCkmx.xls";
					if (!File.Exists(reportFolder + templateName)) throw new Exception("模板文件未找到！");
					xlsApp.Workbooks.Open(reportFolder + templateName, false);
					// Export sheet: 22 columns, with indexes 14 to 18 left null in the array.
					data = new object[xml.Tables[3].Rows.Count, 22];
					for (int i = 0; i < xml.Tables[3].Rows.Count; i++)
					{
						sheet = xlsApp.Workbooks[0].Worksheets[0];
						DataRow row = xml.Tables[3].Rows[i];
                        data[i, 0] = (i+1).ToString();
						data[i, 1] = (string)row["ldlp_no"];
						data[i, 2] = (string)row["inv_no"];
						data[i, 3] = (string)row["bgd_no"];
						data[i, 4] = (string)row["dlzm_no"];
						data[i, 5] = Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd");
						data[i, 6] = (string)row["hxd_no"];
						data[i, 7] = (string)row["cmcode"];
						// Column 8 gets the same cmcode as column 7.
						data[i, 8] = (string)row["cmcode"];//海关商品代码
						data[i, 9] = (string)row["cmname"];
						data[i, 10] = (string)row["cmunit"];
						data[i, 11] = Convert.ToString(row["qnt"]);
						data[i, 12] = Convert.ToString(row["usd_amt"]);
						data[i, 13] = Convert.ToString(row["rmb_amt"]);
						data[i, 19] = (string)row["ywlx"];
						data[i, 20] = (string)row["hgdjc_no"];
						data[i, 21] = (string)row["note"];
					}
					sheet.Cells[1, 0, xml.Tables[3].Rows.Count, 21].Value = data;
					xlsApp.Workbooks[0].SaveAs(savePath + "免退税出口明细表_" + sb_ym + sb_pc + ".xls", JalteRel.Excel2003.ExcelOperation.XlSaveAsAccessMode.xlNoChange);
					xlsApp.Workbooks[0].Close();
					xlsApp.Close();
				}
				catch (Exception e)
				{
					// Excel is closed before the rethrow so the outer catch can report the error.
					if(xlsApp != null) xlsApp.Close();
					throw e;
				}
				// Reports the row counts from the gathered tables, including cksh rows, even
				// though only two sheets are written.
				MessageBox.Show(this, "申报数据导出成功！\n进货明细：" + jhTable.Rows.Count.ToString() + "条\n出口明细：" + ckTable.Rows.Count.ToString() + "条\n收汇明细：" + shTable.Rows.Count.ToString() + "条", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Sends the checked records to the web declaration service. It gathers them as
		/// OutputTemplateWebTssb does, writes them as XML with CreateMtsXML, reads the tables back
		/// by code, logs in, finds or creates the batch, uploads purchases, exports and cksh rows,
		/// and then offers three follow-up steps.
		/// </summary>
		private void UploadWebTssb()
        {
 			try
			{
				string appPath = "", tempPath = "", sb_ym = "", sb_pc = "";
				DataTable jhTable = null;
				DataTable ckTable = null;
				DataTable shTable = null;
				DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
                IsNewTssbVersion = true;
                config = Server.GetConfiguration();
                try
                {
                    cpinfoTable.Columns.Add("sb_pc", typeof(string));
                }
                catch{}
				if (cpinfoTable.Rows.Count == 0)
				{
					throw new Exception("获取企业配置文件错误！");
				}
				appPath = Application.StartupPath;
				if(!appPath.EndsWith("\\")) appPath += "\\";
				tempPath = appPath;
				appPath = appPath + "temp";
				if (Directory.Exists(appPath)) Directory.Delete(appPath, true);
				Thread.Sleep(2000);
				appPath = appPath + "\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss");
				if (!Directory.Exists(appPath)) Directory.CreateDirectory(appPath);
				if (!appPath.EndsWith("\\")) appPath += "\\";
				sh_sb_no = 1;
				jh_sb_no = 1;
				ck_sb_no = 1;
				foreach (ListViewItem item in listView1.Items)
				{
					if (item.Checked)
					{
						DataTable ckTemp = ReadData_tssb(item.SubItems[0].Text);
						if (ckTable == null) ckTable = ckTemp.Clone();
						foreach (DataRow row in ckTemp.Rows)
						{
							if (sb_ym == "") sb_ym = (string)row["sb_ym"];
							if (sb_pc == "") sb_pc = (string)row["sb_pc"];
							if ((string)row["ldlp_no"] == "") throw new Exception("申报数据异常：关联号不能为空！");
							if (sb_ym == "") throw new Exception("申报数据异常：申报年月不能为空！");
							if (sb_pc == "") throw new Exception("申报数据异常：申报批次不能为空！");
							if (sb_ym != (string)row["sb_ym"]) throw new Exception("申报数据异常：申报年月不唯一！");
							if (sb_pc != (string)row["sb_pc"]) throw new Exception("申报数据异常：申报批次不唯一！");
							row["flag"] = "R";
							row["dpcode"] = "";
							row["dpname"] = "";
							ckTable.ImportRow(row);
						}
						DataTable jhTemp = ReadData_tsjhb(item.SubItems[0].Text);
						if (jhTable == null) jhTable = jhTemp.Clone();
						foreach (DataRow row in jhTemp.Rows)
						{
							row["flag"] = "R";
							row["dpcode"] = "";
							row["dpname"] = "";
							jhTable.ImportRow(row);
						}
						DataTable shTemp = ReadData_cksh(item.SubItems[0].Text);
						if (shTable == null) shTable = shTemp.Clone();
						foreach (DataRow row in shTemp.Rows)
						{
							row["flag"] = "R";
							shTable.ImportRow(row);
						}
					}
				}
				if (cpinfoTable == null || cpinfoTable.Rows.Count == 0 || jhTable == null || jhTable.Rows.Count == 0 || ckTable == null || ckTable.Rows.Count == 0) throw new Exception("申报数据异常：未包含任何的进货明细或出口明细！");
				cpinfoTable.Rows[0]["sb_ym"] = sb_ym;
				cpinfoTable.Rows[0]["sb_pc"] = sb_pc;
				DataSet xml = new DataSet();
				xml.Tables.Add(cpinfoTable);
				xml.Tables.Add(new DataTable());
				xml.Tables.Add(jhTable);
				xml.Tables.Add(ckTable);
				xml.Tables.Add(shTable);
                // Writes the data set as files under appPath; the reads below take the upload
                // tables from these files, not from the in-memory tables.
                Server.CreateMtsXML(appPath, xml);
                WebTssb webObj = null;
                // Agent versions use the CA password of the agent's own profile.
                if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.AgentCloud) webObj = new WebTssb(serverobj.GetWebTssbPage(), serverobj.GetCAPassword(Server.AgentQyxx));
                else webObj = new WebTssb(serverobj.GetWebTssbPage(), serverobj.GetCAPassword());
				//检查企业信息
				DataTable tb1 = Server.ReadTssbXMLDataTable(appPath + "CKTSCpinfo.xml");
				// Stops when the company code written to the file differs from the current one.
				if (cpcode != (string)tb1.Rows[0]["cpcode"]) throw new Exception("上传文件[海关代码：" + (string)tb1.Rows[0]["cpcode"] + "]与当前企业信息不符。");
				//检查本地设备，尝试登录
				LoginWebTssb(webObj);
				//创建本批次申报数据
				string sbid = "";
				int jhsbsl = 0;
				int cksbsl = 0;
				int shsbsl = 0;
				// int.Parse turns the batch number into its plain form ("02" becomes "2") and
				// throws FormatException on other text. An empty ID means the batch does not exist
				// yet, so it is created and looked up again.
				sbid = webObj.GetSbid("A0301001", sb_ym, int.Parse(sb_pc).ToString());
				if (sbid == "")
				{
					webObj.CreateSb("A0301001", sb_ym, int.Parse(sb_pc).ToString());
					sbid = webObj.GetSbid("A0301001", sb_ym, int.Parse(sb_pc).ToString());
				}
				// Still empty after the create call means the service did not create the batch.
				if (sbid == "") throw new Exception("创建申报年月：" + sb_ym + " 批次：" + sb_pc + "失败！");
				//上传进货明细
				DataTable tb = Server.ReadTssbXMLDataTable(appPath, "0301001009");
				if (tb != null && tb.Rows.Count > 0)
				{
					// Each section has its own sub-ID within the batch; the count shown later is
					// the number of rows sent.
					string sbbid = webObj.GetSbbid(sbid, "jhmx");
					jhsbsl = tb.Rows.Count;
					webObj.UploadTsjhb(sbid, sbbid, tb);
				}
				//上传出口明细
				tb = Server.ReadTssbXMLDataTable(appPath, "0301001010");
				if (tb != null && tb.Rows.Count > 0)
				{
					// Export rows with an empty note get an ID number from the customs property of
					// the first 18 characters of their bgd_no. The last prefix and its value are
					// kept, so consecutive rows with the same prefix need only one lookup.
					string old_bgd_no = "";
					string temp = "";
					foreach(DataRow row in tb.Rows)
					{
						try
						{
							if((string)row["note"] == "")
							{
								// When the prefix repeats, the cached value is copied even if it
								// is empty.
								if(old_bgd_no == (row["bgd_no"] as string).Substring(0,18))
								{
									row["note"] = temp;
								}
								else
								{
									old_bgd_no = (row["bgd_no"] as string).Substring(0,18);
									temp = "";
									// If there is no property row, temp stays empty and the note
									// is left blank; a lookup failure or a bgd_no shorter than 18
									// characters only skips that row.
									DataTable btb = serverobj.GetBgdProperty(old_bgd_no);
									if(btb.Rows.Count > 0)
									{
										DataRow brow = btb.Rows[0];
										temp = (string)brow["IDNumber"];
										row["note"] = (string)brow["IDNumber"];
									}
								}
							}
						}
						catch{}
					}
					string sbbid = webObj.GetSbbid(sbid, "ckmx");
					cksbsl = tb.Rows.Count;
					webObj.UploadTssb(sbid, sbbid, tb);
				}
				//上传出口收汇
				tb = Server.ReadTssbXMLDataTable(appPath, "0301001003");
				if (tb != null && tb.Rows.Count > 0)
				{
					string sbbid = webObj.GetSbbid(sbid, "shsb");
					shsbsl = tb.Rows.Count;
					webObj.UploadCkshb(sbid, sbbid, tb);
				}
				MessageBox.Show(this, "申报数据上传成功！\n进货明细：" + jhsbsl.ToString() + "条\n出口明细：" + cksbsl.ToString() + "条\n收汇明细：" + shsbsl.ToString() + "条", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				//询问下一步操作
				if (MessageBox.Show(this, "是否立即进行进货出口数量关联检查？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Each follow-up step runs only after a Yes, in this order: link check,
					// summary table, then validation.
					webObj.DataLdlpCheck(sbid);
					MessageBox.Show(this, "进货出口数量关联检查成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				if (MessageBox.Show(this, "是否立即生成出口退税汇总申报表？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					webObj.MakeTshzb(sbid);
					MessageBox.Show(this, "生成出口退税汇总申报表成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				//询问下一步操作
				if (MessageBox.Show(this, "是否立即进行数据校验？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// The return value is the number of issues found, shown to the user.
					int ydzs = webObj.DataCheck(sbid);
					MessageBox.Show(this, "数据校验完成，存在" + ydzs.ToString() + "条疑点信息。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
        }

		/// <summary>
		/// Uploads no-electronic-information rows for the checked records: gathers them with
		/// ReadData_dzxx, removes duplicate document pairs, marks each row from BdDzxx, then logs
		/// in and uploads to a batch under its own service code.
		/// </summary>
		private void UploadWebDzxxsb()
        {
			try
			{
				string sb_ym = "", sb_pc = "";
				DataTable dzTable = null;
                // Only jh_sb_no is advanced by ReadData_dzxx, but all three counters are reset the
                // same way as in the other paths.
                sh_sb_no = 1;
                jh_sb_no = 1;
                ck_sb_no = 1;
				foreach (ListViewItem item in listView1.Items)
				{
					if (item.Checked)
					{
						DataTable DzTemp = ReadData_dzxx(item.SubItems[0].Text);
						if (dzTable == null) dzTable = DzTemp.Clone();
						foreach (DataRow row in DzTemp.Rows)
						{
							if (sb_ym == "") sb_ym = (string)row["sb_ym"];
							if (sb_pc == "") sb_pc = (string)row["sb_pc"];
							if ((string)row["ldlp_no"] == "") throw new Exception("申报数据异常：关联号不能为空！");
							if (sb_ym == "") throw new Exception("申报数据异常：申报年月不能为空！");
							if (sb_pc == "") throw new Exception("申报数据异常：申报批次不能为空！");
							if (sb_ym != (string)row["sb_ym"]) throw new Exception("申报数据异常：申报年月不唯一！");
							if (sb_pc != (string)row["sb_pc"]) throw new Exception("申报数据异常：申报批次不唯一！");
							// A row is added only if no row with the same bgd_no and zyfp_no is
							// present yet; the check runs against the shared table, so duplicates
							// across different checked records are also dropped.
							if (dzTable.Select("bgd_no='" + (string)row["bgd_no"] + "' and zyfp_no='" + (string)row["zyfp_no"] + "'").Length == 0) dzTable.ImportRow(row);
						}
					}
				}
				if (dzTable == null || dzTable.Rows.Count == 0) throw new Exception("申报数据异常：未包含任何的明细数据！");
				//生成各数据标记
				foreach (DataRow row in dzTable.Rows)
				{
					string bgd_no = (string)row["bgd_no"];
					string dlzm_no = (string)row["dlzm_no"];
					string zyfp_no = (string)row["zyfp_no"];
					// The document checked depends on whether a certificate number is present:
					// bgd_no under type "01" without one, dlzm_no under "03" with one.
					if (dlzm_no == "") row["bgd_flag"] = serverobj.BdDzxx("01", bgd_no); 
					else row["bgd_flag"] = serverobj.BdDzxx("03", dlzm_no);
					// The invoice number is always checked, under type "02".
					row["zyfp_flag"] = serverobj.BdDzxx("02", zyfp_no);
				}
                WebTssb webObj = null;
                if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.AgentCloud) webObj = new WebTssb(serverobj.GetWebTssbPage(), serverobj.GetCAPassword(Server.AgentQyxx));
                else webObj = new WebTssb(serverobj.GetWebTssbPage(), serverobj.GetCAPassword());
				//检查本地设备，尝试登录
				LoginWebTssb(webObj);
				//创建本批次申报数据
				string sbid = "";
				// Batch lookup and creation work as in UploadWebTssb, under a different service
				// code.
				sbid = webObj.GetSbid("A0402001", sb_ym, int.Parse(sb_pc).ToString());
				if (sbid == "")
				{
					webObj.CreateSb("A0402001", sb_ym, int.Parse(sb_pc).ToString());
					sbid = webObj.GetSbid("A0402001", sb_ym, int.Parse(sb_pc).ToString());
				}
				if (sbid == "") throw new Exception("创建申报年月：" + sb_ym + " 批次：" + sb_pc + "失败！");
				//上传无电子信息数据
				webObj.UploadDzxx(sbid, dzTable);
				MessageBox.Show(this, "无电子信息申报数据上传成功！\n明细数据：" + dzTable.Rows.Count.ToString() + "条", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
        }

		/// <summary>
		/// Gathers the customs declaration rows of every checked record and uploads them in one
		/// call.
		/// </summary>
		private void UploadBgdData(int type)
		{
			try
			{
				DataTable bgdTable = null;
				foreach (ListViewItem item in listView1.Items)
				{
					if (item.Checked)
					{
						// The key is the bsm of the Tag row.
						DataTable bgdTemp = serverobj.GetBgdData((string)(item.Tag as DataRow)["bsm"]);
						foreach (DataRow row in bgdTemp.Rows)
						{
							if (bgdTable == null) bgdTable = bgdTemp.Clone();
							bgdTable.ImportRow(row);
						}
					}
				}
				// With nothing checked, or no rows found, there is no upload and no message.
				if (bgdTable != null)
				{
					serverobj.UploadBgd(bgdTable);
					MessageBox.Show(this, bgdTable.Rows.Count.ToString() + "条报关单数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Uploads one entry per checked record, of type "01", holding bsm as the document number
		/// and the export date.
		/// </summary>
		private void UploadDzxxData()
		{
			try
			{
				DataTable dzxxTable = serverobj.CreateUploadDzxxTable();
				DataRow newrow, sbrow;
				foreach (ListViewItem item in listView1.Items)
				{
					if (item.Checked)
					{
						newrow = dzxxTable.NewRow();
						sbrow = item.Tag as DataRow;
						newrow["cpcode"] = cpcode;
						newrow["dzxx_type"] = "01";
						newrow["dzxx_no"] = sbrow["bsm"];
						newrow["dzxx_date"] = sbrow["lj_date"];
						newrow["memo"] = "";
						// Records with an empty bsm are skipped; the upload still runs when
						// nothing is left and reports 0.
						if ((string)sbrow["bsm"] != "") dzxxTable.Rows.Add(newrow);
					}
				}
				// The message count is the number of rows in the table that was sent.
				serverobj.UploadDzxx(dzxxTable);
				MessageBox.Show(this, dzxxTable.Rows.Count.ToString() + "条无电子信息数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Adds up the USD export amount and the purchase amount, tax and refund over the checked
		/// records, using the same ReadData_* readers as the exports so proration and rounding
		/// match.
		/// </summary>
		private void CountNumber()
		{
			try
			{
				double jsje = 0;
				double se = 0;
				double ztse = 0;
				double e_amt = 0;
				DataTable wmcd;
				DataRow row;
				foreach (ListViewItem item in listView1.Items)
				{
					if (item.Checked)
					{
						// The sb_no counters are not reset here; they keep counting, which has no
						// effect on the totals.
						wmcd = ReadData_tssb(item.SubItems[0].Text);
						foreach (DataRow row1 in wmcd.Rows)
						{
							row = row1 as DataRow;
							e_amt = e_amt + Convert.ToDouble(row["usd_amt"]);
						}
						wmcd = ReadData_tsjhb(item.SubItems[0].Text);
						foreach (DataRow row1 in wmcd.Rows)
						{
							row = row1 as DataRow;
							jsje = jsje + Convert.ToDouble(row["amt"]);
							se = se + Convert.ToDouble(row["se"]);
							ztse = ztse + Convert.ToDouble(row["ts_amt"]);
						}
					}
				}
				// Each total is shown with two decimals, separated by divider lines.
				MessageForm objmessageform = new MessageForm();
				objmessageform.MessageText = objmessageform.MessageText + "出 口 额：\t" + e_amt.ToString("0.00") + "\r\n";
				objmessageform.MessageText += "----------------------------------------\r\n";
				objmessageform.MessageText = objmessageform.MessageText + "计税金额：\t" + jsje.ToString("0.00") + "\r\n";
				objmessageform.MessageText += "----------------------------------------\r\n";
				objmessageform.MessageText = objmessageform.MessageText + "税\u3000\u3000额：\t" + se.ToString("0.00") + "\r\n";
				objmessageform.MessageText += "----------------------------------------\r\n";
				objmessageform.MessageText = objmessageform.MessageText + "应退税额：\t" + ztse.ToString("0.00") + "\r\n";
				objmessageform.ShowDialog(this);
			}
			catch(Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Shows electronic-information details for the selected record; with no selection nothing
		/// happens.
		/// </summary>
		private void ShowDzxxView()
		{
			try
			{
				if (listView1.SelectedItems.Count > 0)
				{
					DzxxViewForm objForm = new DzxxViewForm(cpcode, this.VersionType);
					// The record is fetched again by bsm before being passed to the view form.
					objForm.InitDzxx(serverobj.GetTssb((string)(listView1.SelectedItems[0].Tag as DataRow)["bsm"]));
					objForm.ShowDialog(this);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Builds a pre-declaration zip from the local target system's database instead of the
		/// server: company info is read from t_sysinf_info, department and user IDs are resolved
		/// from the target, and export and purchase tables are written as XML and zipped.
		/// </summary>
		private void CreateYsData_Old()
		{
			if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					string filepath = "";
					string appPath = "", tempPath = "", sb_ym = "", sb_pc = "";
					string dp_id = "", dp_name = "", bsy = "", bsy_id = "", jhfscode_id = "", jh_type = "", jhfsname = "", bicode = "", bicode_id = "";
					Zip MyZip = new Zip();
					Database newdb, olddb;
                    CommandTextBuilder ctb = new VisualFoxProCommandTextBuilder();
					DataTable jhTable = null;
					DataTable ckTable = null;
					DataTable shTable = null;
					string curSdkFolder = folderBrowserDialog1.SelectedPath;
					if (!Directory.Exists(curSdkFolder)) Directory.CreateDirectory(curSdkFolder);
					filepath = serverobj.GetTssbPath(QylxEnum.Cfwmcd);
					if (filepath == "") throw new Exception("未配置申报系统路径！");
					if (!filepath.EndsWith("\\")) filepath += "\\";
					if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.AgentCloud) filepath = filepath + cpcode + "\\";
					//申报单位(企业)ID  最后维护人ID
					config = Server.GetConfiguration();
					if((string)config["dpcode"] != "")
					{
						DataRow dp_row = serverobj.GetTssbDpcodeData(filepath, (string)config["dpcode"]).Rows[0];
						dp_id = (string)dp_row["dpcode_ID"];
						dp_name = (string)dp_row["dpname"];
					}
					else
					{
						dp_id = ""; dp_name = "";
					}
					DataRow dr = serverobj.GetTssbUserData(filepath, "sa").Rows[0];
					bsy = (string)dr["User_Name"];
					bsy_id = (string)dr["User_ID"];
					olddb = serverobj.GetTssbDatabase(filepath);
					// A mismatched company code asks first; answering No returns without a
					// message.
					if (serverobj.GetTssbCpcode(filepath) != cpcode)
					{
						// This return leaves the method from inside the try, so the catch does not
						// run.
						if (MessageBox.Show(this, "申报系统配置信息对应的海关代码与当前登录的海关代码不一致，是否继续生成预申报数据？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
					}
                    IsNewTssbVersion = serverobj.CheckTssbVersion(filepath);
                    BgdTzDate = serverobj.GetTssbBgdTz_Date(filepath);
					// Company info is taken from the target database, and its note is set to the
					// pre-declaration label before export.
					DataTable cpinfoTable = olddb.ExecuteDataTable(CommandType.Text, "select * from t_sysinf_info", "sysinf");
					try
					{
						cpinfoTable.Columns.Add("sb_pc", typeof(string));
					}
					catch{}
					if (cpinfoTable.Rows.Count > 0)
					{
						// An empty t_sysinf_info means the target's configuration is unusable, and
						// generation stops.
						cpinfoTable.Rows[0]["note"] = "预退税申报";
					}
					else
					{
						throw new Exception("申报系统企业配置文件错误，请重新配置申报系统路径！");
					}
					appPath = Application.StartupPath;
					if(!appPath.EndsWith("\\")) appPath += "\\";
					tempPath = appPath;
					appPath = appPath + "temp";
					if (Directory.Exists(appPath)) Directory.Delete(appPath, true);
					Thread.Sleep(2000);
					appPath = appPath + "\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss");
					if (!Directory.Exists(appPath)) Directory.CreateDirectory(appPath);
					newdb = new JalteRel.Data.OleDb.OleDbDatabase((new JalteRel.Data.OleDb.OleDbConnectionStringBuilder("", appPath, "", "", DatabaseType.VisualFoxPro)).CreateConnectionString());
					sh_sb_no = 1;
					jh_sb_no = 1;
					ck_sb_no = 1;
					foreach (ListViewItem item in listView1.Items)
					{
						if (item.Checked)
						{
							//出口单据
							DataTable ckTemp = ReadData_tssb(item.SubItems[0].Text);
							if (ckTable == null) ckTable = ckTemp.Clone();
							foreach (DataRow row in ckTemp.Rows)
							{
								if (sb_ym == "") sb_ym = (string)row["sb_ym"];
								if (sb_pc == "") sb_pc = (string)row["sb_pc"];
								if ((string)row["ldlp_no"] == "") throw new Exception("申报数据异常：关联号不能为空！");
								if (sb_ym == "") throw new Exception("申报数据异常：申报年月不能为空！");
								if (sb_pc == "") throw new Exception("申报数据异常：申报批次不能为空！");
								if (sb_ym != (string)row["sb_ym"]) throw new Exception("申报数据异常：申报年月不唯一！");
								if (sb_pc != (string)row["sb_pc"]) throw new Exception("申报数据异常：申报批次不唯一！");
								row["flag"] = "R";
								row["dpcode_ID"] = dp_id;
								row["dpname"] = dp_name;
								row["bsy"] = bsy;
								row["AddUserID"] = bsy_id;
								row["UpdateUserID"] = bsy_id;
								ckTable.ImportRow(row);
							}
							//进货单据
							DataTable jhTemp = ReadData_tsjhb(item.SubItems[0].Text);
							if (jhTable == null) jhTable = jhTemp.Clone();
							foreach (DataRow row in jhTemp.Rows)
							{
								row["flag"] = "R";
								row["dpcode_ID"] = dp_id;
								row["dpname"] = dp_name;
								row["bsy"] = bsy;
								row["AddUserID"] = bsy_id;
								row["UpdateUserID"] = bsy_id;
								jhTable.ImportRow(row);
							}
							//收汇单据
							DataTable shTemp = ReadData_cksh(item.SubItems[0].Text);
							if (shTable == null) shTable = shTemp.Clone();
							foreach (DataRow row in shTemp.Rows)
							{
								row["flag"] = "R";
								row["bsy"] = bsy;
								row["AddUserID"] = bsy_id;
								row["UpdateUserID"] = bsy_id;
								//获得业务类型id和保险险别id
								if (bicode == (string)row["bicode"])
								{
									row["bicode_ID"] = bicode_id;
								}
								else
								{
									bicode = (string)row["bicode"];
									DataRow bxdr = serverobj.GetTssbBicodeData(filepath, bicode).Rows[0];
									bicode_id = (string)bxdr["bicode_ID"];
									row["bicode_ID"] = bicode_id;
								}
								if (bicode == (string)row["sh_bicode"])
								{
									row["sh_bicode_ID"] = bicode_id;
								}
								else
								{
									bicode = (string)row["sh_bicode"];
									DataRow bxdr = serverobj.GetTssbBicodeData(filepath, bicode).Rows[0];
									bicode_id = (string)bxdr["bicode_ID"];
									row["sh_bicode_ID"] = bicode_id;
								}
								if (jhfsname == (string)row["jhfsname"])
								{
									row["jhfscode_ID"] = jhfscode_id;
									row["jh_type"] = jh_type;
								}
								else
								{
									jhfsname = (string)row["jhfsname"];
									DataRow jhrow = serverobj.GetTssbJhfscodeData(filepath, jhfsname).Rows[0];
									jhfscode_id = (string)jhrow["jhfscode_ID"];
									jh_type = (string)jhrow["jhfscode"];
									row["jhfscode_ID"] = jhfscode_id;
									row["jh_type"] = jh_type;
								}
								shTable.ImportRow(row);
							}
						}
					}
					cpinfoTable.Rows[0]["sb_ym"] = sb_ym;
					cpinfoTable.Rows[0]["sb_pc"] = sb_pc;
					DataSet xml = new DataSet();
					xml.Tables.Add(cpinfoTable);
					xml.Tables.Add(new DataTable());
					xml.Tables.Add(jhTable);
					xml.Tables.Add(ckTable);
					// Only four tables go into the data set here, without cksh rows.
					Server.CreateMtsXML(appPath, xml);
					// The separator is added only when the chosen folder does not already end with
					// one; the third argument is always false on this path.
					if(!curSdkFolder.EndsWith("\\")) 
						Server.CreateTssbZipFile(appPath, curSdkFolder + "\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", false);
					else Server.CreateTssbZipFile(appPath, curSdkFolder + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", false);
					MessageBox.Show(this, "预申报文件生成成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception e)
				{
					MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Builds a pre-declaration zip in a chosen folder from server data. Rows are gathered and
		/// checked as in UploadWebTssb, written as XML into a fresh temp folder and packed into
		/// cpcode + timestamp + "YS.zip".
		/// </summary>
		private void CreateYsData()
		{
			if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					string appPath = "", tempPath = "", sb_ym = "", sb_pc = "";
					Zip MyZip = new Zip();
					DataTable jhTable = null;
					DataTable ckTable = null;
					DataTable shTable = null;
					string curSdkFolder = folderBrowserDialog1.SelectedPath;
					if (!Directory.Exists(curSdkFolder)) Directory.CreateDirectory(curSdkFolder);
					// Forced on so that the dpname column assigned below exists.
					IsNewTssbVersion = true;
					config = Server.GetConfiguration();
                    DataTable cpinfoTable = serverobj.GetTssbCpinfo(cpcode);
                    try
                    {
                        cpinfoTable.Columns.Add("sb_pc", typeof(string));
                    }
                    catch{}
					if (cpinfoTable.Rows.Count == 0)
					{
						throw new Exception("获取企业配置文件错误！");
					}
					appPath = Application.StartupPath;
					if(!appPath.EndsWith("\\")) appPath += "\\";
					tempPath = appPath;
					appPath = appPath + "temp";
					if (Directory.Exists(appPath)) Directory.Delete(appPath, true);
					Thread.Sleep(2000);
					appPath = appPath + "\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss");
					if (!Directory.Exists(appPath)) Directory.CreateDirectory(appPath);
					sh_sb_no = 1;
					jh_sb_no = 1;
					ck_sb_no = 1;
					foreach (ListViewItem item in listView1.Items)
					{
						if (item.Checked)
						{
							//出口单据
							DataTable ckTemp = ReadData_tssb(item.SubItems[0].Text);
							if (ckTable == null) ckTable = ckTemp.Clone();
							foreach (DataRow row in ckTemp.Rows)
							{
								if (sb_ym == "") sb_ym = (string)row["sb_ym"];
								if (sb_pc == "") sb_pc = (string)row["sb_pc"];
								if ((string)row["ldlp_no"] == "") throw new Exception("申报数据异常：关联号不能为空！");
								if (sb_ym == "") throw new Exception("申报数据异常：申报年月不能为空！");
								if (sb_pc == "") throw new Exception("申报数据异常：申报批次不能为空！");
								if (sb_ym != (string)row["sb_ym"]) throw new Exception("申报数据异常：申报年月不唯一！");
								if (sb_pc != (string)row["sb_pc"]) throw new Exception("申报数据异常：申报批次不唯一！");
								row["flag"] = "R";
								row["dpcode"] = "";
								row["dpname"] = "";
								ckTable.ImportRow(row);
							}
							//进货单据
							DataTable jhTemp = ReadData_tsjhb(item.SubItems[0].Text);
							if (jhTable == null) jhTable = jhTemp.Clone();
							foreach (DataRow row in jhTemp.Rows)
							{
								row["flag"] = "R";
								row["dpcode"] = "";
								row["dpname"] = "";
								jhTable.ImportRow(row);
							}
							//收汇单据
							DataTable shTemp = ReadData_cksh(item.SubItems[0].Text);
							if (shTable == null) shTable = shTemp.Clone();
							foreach (DataRow row in shTemp.Rows)
							{
								row["flag"] = "R";
								shTable.ImportRow(row);
							}
						}
					}
					if (cpinfoTable == null || cpinfoTable.Rows.Count == 0 || jhTable == null || jhTable.Rows.Count == 0 || ckTable == null || ckTable.Rows.Count == 0) throw new Exception("未包含任何的进货明细或出口明细！");
					cpinfoTable.Rows[0]["sb_ym"] = sb_ym;
					cpinfoTable.Rows[0]["sb_pc"] = sb_pc;
					DataSet xml = new DataSet();
					xml.Tables.Add(cpinfoTable);
					xml.Tables.Add(new DataTable());
					xml.Tables.Add(jhTable);
					xml.Tables.Add(ckTable);
					xml.Tables.Add(shTable);
					Server.CreateMtsXML(appPath, xml);
					bool isexpend = true;
					// Codes starting with "33" pass false as the last argument; all others pass
					// true.
					if (cpcode.StartsWith("33")) isexpend = false;
					if (!curSdkFolder.EndsWith("\\")) Server.CreateTssbZipFile(appPath, curSdkFolder + "\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", isexpend);
					else Server.CreateTssbZipFile(appPath, curSdkFolder + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", isexpend);
					MessageBox.Show(this, "预申报文件生成成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception e)
				{
					MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// The list is reloaded only when the dialog closes with OK.
		/// </summary>
		private void FshydCl()
		{
			FshydClForm objform = new FshydClForm(cpcode);
			if (objform.ShowDialog(this) == DialogResult.OK) ShowData();
		}

		/// <summary>
		/// Sends the bsm of every checked item, paired with cpcode, to SaveTssbFlag in one table;
		/// the list is then reloaded to show the new flags.
		/// </summary>
		private void SaveFlag()
		{
			try
			{
				DataTable tb = new DataTable();
				// The table name is set before the table is passed on to the server call.
				tb.TableName = "data";
				tb.Columns.Add("cpcode", typeof(string));
				tb.Columns.Add("bsm", typeof(string));
				tb.AcceptChanges();
				foreach (ListViewItem item in listView1.Items)
				{
					if (item.Checked)
					{
						DataRow row = tb.NewRow();
						row["cpcode"] = cpcode;
						row["bsm"] = item.SubItems[0].Text;
						tb.Rows.Add(row);
					}
				}
				// With nothing checked no call is made and the user is asked to choose records.
				if (tb.Rows.Count > 0)
				{
					serverobj.SaveTssbFlag(tb);
					MessageBox.Show(this, "已申报标志设置成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					ShowData();
				}
				else MessageBox.Show(this, "请选择数据！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The reverse of SaveFlag with the same table shape, sent to DelTssbFlag.
		/// </summary>
		private void DelFlag()
		{
		    try
		    {
				DataTable tb = new DataTable();
				tb.TableName = "data";
				tb.Columns.Add("cpcode", typeof(string));
				tb.Columns.Add("bsm", typeof(string));
				tb.AcceptChanges();
				foreach (ListViewItem item in listView1.Items)
				{
					if (item.Checked)
					{
						DataRow row = tb.NewRow();
						row["cpcode"] = cpcode;
						row["bsm"] = item.SubItems[0].Text;
						tb.Rows.Add(row);
					}
				}
				if (tb.Rows.Count > 0)
				{
					serverobj.DelTssbFlag(tb);
					MessageBox.Show(this, "已申报标志撤销成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					ShowData();
				}
				else MessageBox.Show(this, "请选择数据！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The list is not reloaded after the import dialog closes; Refresh shows new records.
		/// </summary>
		private void Import()
		{
			try
			{
				TssbImportForm objform = new TssbImportForm(cpcode);
				objform.ShowDialog(this);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Passes the list view itself, so the export covers the rows and columns currently shown.
		/// </summary>
		private void Export()
		{
			try
			{
				Server.TableToExcel(listView1);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Unpacks the empty database package from the program folder into the chosen folder, then
		/// fills it through DataCD(filepath).
		/// </summary>
		private void ExportDB()
		{
			if (DBfolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					string sourceFile = Application.StartupPath;
					if (!sourceFile.EndsWith("\\")) sourceFile += "\\";
					// The package path is fixed relative to the program folder.
					sourceFile += @"tssbdb\wmdb.zip";
					Zip MyZip = new Zip();
					string targetPath = DBfolderBrowserDialog.SelectedPath;
					if (!Directory.Exists(targetPath)) Directory.CreateDirectory(targetPath);
					MyZip.UnZipFile(sourceFile, targetPath);
					// DataCD reports its own errors, so this catch sees only unzip and folder
					// failures.
					DataCD(targetPath);
				}
				catch (Exception e)
				{
					MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Opens the print form for the listed records with the port credentials of either the
		/// agent profile or the company's own profile.
		/// </summary>
		private void PrintBgd()
		{
			string agentQyxx = "", password = "", cakey = "";
			if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.AgentCloud)
			{
				agentQyxx = serverobj.GetChinaPortUserName(Server.AgentQyxx);
				password = serverobj.GetChinaPortPassword(Server.AgentQyxx);
				cakey = serverobj.GetChinaPortCAPassword(Server.AgentQyxx);
			}
			else
			{
				agentQyxx = serverobj.GetChinaPortUserName();
				password = serverobj.GetChinaPortPassword();
				cakey = serverobj.GetChinaPortCAPassword();
			}
			// The whole list view is handed over, not only the checked items.
			PrintBgdForm printForm = new PrintBgdForm(cpcode, listView1, agentQyxx, password, cakey);
			printForm.ShowDialog(this);
		}

		/// <summary>
		/// Starts the external declaration program from the configured folder through a batch file
		/// so that it runs with that folder as its working directory.
		/// </summary>
		private void StartTssb()
		{
			string filepath;
			filepath = serverobj.GetTssbPath(QylxEnum.Cfwmcd);
			if (!filepath.EndsWith("\\")) filepath += "\\";
			if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.AgentCloud) filepath = filepath + cpcode + "\\";
			// The path is saved before the existence check, so it is stored even when the program
			// is not found.
			serverobj.SaveTssbEncryptPath(filepath);
			if (File.Exists(filepath + "tssb.exe"))
			{
				// The batch file is rewritten on every start, always with the same single command.
				StreamWriter sw = File.CreateText(filepath + "tssb.bat");
				sw.Write("tssb.exe");
				sw.Close();
				Process proc = new Process();
				proc.StartInfo.FileName = filepath + "tssb.bat";
				proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				proc.StartInfo.WorkingDirectory = filepath;//windowsapplication启动方式默认为system32位置，如果从外部调用，还需要设置启动路径
				proc.Start();
			}
			else
			{
				if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.AgentCloud) MessageBox.Show(this, "文件未找到，请重新进行初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				else MessageBox.Show(this, "文件未找到，请重新配置申报系统路径！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Reloads the list from the server using the filter's WHERE text, and shows declared
		/// records only when the hide option is off.
		/// </summary>
		private void ShowData()
		{
			try
			{
				string wherestr;
				wherestr = filterObj.GetWhereSQL();
				// The user's filter is wrapped in parentheses so that its OR terms stay grouped:
				// "a=1 or b=2" becomes "tssb.sb_flag=0 and (a=1 or b=2)".
				if (HideSbDataMenuItem.Checked)
				{
					if (wherestr == "") wherestr = "tssb.sb_flag=0";
					else wherestr = "tssb.sb_flag=0 and (" + wherestr + ")";
				}
				DataTable dataTable = serverobj.GetAllTssb(wherestr);
				listView1.Items.Clear();
                // The count reflects the rows returned by the query.
                statusStrip1.Items[0].Text = "总共" + dataTable.Rows.Count.ToString() + "条记录";
				// BeginUpdate stops the list redrawing for each added item until EndUpdate.
				listView1.BeginUpdate();
				foreach (DataRow dtRow in dataTable.Rows)
				{
					// The array has one slot per column; the index order below is the column
					// layout that EditTool and listView1_ColumnClick rely on.
					string[] lsvText = new string[listView1.Columns.Count];
					lsvText[0] = (string)dtRow["bsm"];
					lsvText[1] = (string)dtRow["ht_no"];
					lsvText[2] = Convert.ToDateTime(dtRow["lj_date"]).ToString("yyyy-MM-dd");
					lsvText[3] = (string)dtRow["sb_ym"];
					lsvText[4] = (string)dtRow["sb_pc"];
					lsvText[5] = (string)dtRow["ldlp_no"];
					lsvText[6] = (string)dtRow["hgdjc_no"];
					lsvText[7] = (string)dtRow["inv_no"];
					lsvText[8] = (string)dtRow["dlzm_no"];
					lsvText[9] = (string)dtRow["biname"];
					lsvText[10] = Convert.ToDouble(dtRow["yb_hl"]).ToString("0.00000");
					lsvText[11] = Convert.ToDouble(dtRow["yb_amt"]).ToString("0.00");
					lsvText[12] = Convert.ToDouble(dtRow["usd_hl"]).ToString("0.00000");
					lsvText[13] = Convert.ToDouble(dtRow["rmb_amt"]).ToString("0.00");
					lsvText[14] = Convert.ToDouble(dtRow["usd_amt"]).ToString("0.00");
					lsvText[15] = (string)dtRow["note"];
					lsvText[16] = (string)dtRow["err_lev"];
					if (Convert.ToInt32(dtRow["sb_flag"]) == 0) lsvText[17] = ""; else lsvText[17] = "√";
					// The three information flags and the check date may be DBNull, so they are
					// tested before conversion; only a value of 1 shows a tick.
					if (dtRow["bgdxx_flag"] != System.DBNull.Value && Convert.ToInt32(dtRow["bgdxx_flag"]) == 1) lsvText[18] = "√"; else lsvText[18] = "";
					if (dtRow["rzxx_flag"] != System.DBNull.Value && Convert.ToInt32(dtRow["rzxx_flag"]) == 1) lsvText[19] = "√"; else lsvText[19] = "";
					if (dtRow["jhxx_flag"] != System.DBNull.Value && Convert.ToInt32(dtRow["jhxx_flag"]) == 1) lsvText[20] = "√"; else lsvText[20] = "";
					if (dtRow["bd_date"] != System.DBNull.Value) lsvText[21] = Convert.ToDateTime(dtRow["bd_date"]).ToString("yyyy-MM-dd"); else lsvText[21] = "";
					lsvText[22] = Convert.ToDateTime(dtRow["op_date"]).ToString("yyyy-MM-dd HH:mm:ss");
					ListViewItem item = new ListViewItem(lsvText);
					// Items.Count is read before this item is added, so the first row (count 0)
					// gets the shaded colour and shading alternates from there.
					if (listView1.Items.Count % 2 == 0) item.BackColor = Color.WhiteSmoke;
					// Tag holds the source row; Edit, Del, DelAll, EditTool, DataCD_TSCD, the
					// upload methods and ShowDzxxView read bsm and other fields from it.
					item.Tag = dtRow;
					listView1.Items.Add(item);
				}
				listView1.EndUpdate();
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Dispatches on the visible text of the clicked button or menu item, so these case labels
		/// must match the designer's Text values exactly; text with no matching case does nothing.
		/// </summary>
		private void RunFunction(string functionName)
		{
			switch (functionName)
			{
				// The list is reloaded only if the filter dialog closes with OK.
				case "筛选":
					if (filterObj.ShowDialog(this) == DialogResult.OK) ShowData();
					break;
				case "刷新":
					ShowData();
					break;
				case "添加":
					Add();
					break;
				case "修改":
					Edit();
					break;
				case "删除":
					Del();
					break;
				case "批量删除":
					DelAll();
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
				case "批量修改":
					EditTool();
					break;
				case "传递":
					DataCD();
					break;
				case "特殊传递":
					DataCD_TSCD();
					break;
				case "启动申报系统":
					StartTssb();
					break;
				case "设置已申报标志":
					SaveFlag();
					break;
				case "撤销已申报标志":
					DelFlag();
					break;
				case "生成预申报数据":
					CreateYsData();
					break;
				case "预审疑点处理":
					FshydCl();
					break;
				case "申报数据统计":
					CountNumber();
					break;
				case "电子信息查看":
					ShowDzxxView();
					break;
				case "导入":
					Import();
					break;
				case "导出":
					Export();
					break;
				case "导出数据库文件":
					ExportDB();
					break;
				case "导出互联网+便捷退税模板文件":
					// The folder dialog here is shown without an owner window.
					if (TemplateFolderBrowserDialog.ShowDialog() == DialogResult.OK) OutputTemplateWebTssb(TemplateFolderBrowserDialog.SelectedPath);
					break;
				case "报关单打印":
					PrintBgd();
					break;
				// Both labels lead to the same upload.
				case "上传互联网+便捷退税系统":
				case "外贸企业免退税申报":
					UploadWebTssb();
					break;
				case "无相关电子信息申报":
					UploadWebDzxxsb();
					break;
			}
		}

		/// <summary>
		/// Buttons are routed by sender.ToString(), which for a ToolStripItem returns its Text.
		/// </summary>
		private void toolStrip1_Click(object sender, EventArgs e)
		{
			// The split button's main part also comes here, and its text matches the export case.
			RunFunction(sender.ToString());
		}

		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			Edit();
		}

		private void listView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return) Edit();
		}
		
		/// <summary>
		/// Sorts by the clicked column using a comparer type chosen for that column's content, then
		/// shades the rows again in their new order.
		/// </summary>
		private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The comparer is attached only for the duration of this sort.
			listView1.ListViewItemSorter = sortobj;
			switch (e.Column)
			{
				case 2:
				case 21:
				case 22:
					sortobj.CompareType = ListViewItemCompareType.Date;
					break;
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
					sortobj.CompareType = ListViewItemCompareType.Double;
					break;
				default:
					sortobj.CompareType = ListViewItemCompareType.String;
					break;
			}
			// Called on every click, before the column index is updated, so the comparer's sort
			// direction state changes on each click.
			sortobj.ConvertSortType();
			sortobj.ColumnIndex = e.Column;
			listView1.Sort();
			// Shading is reapplied because the shading set in ShowData follows the old order.
			for (int i = 0; i < listView1.Items.Count; i++)
			{
				if (i % 2 == 0) listView1.Items[i].BackColor = Color.WhiteSmoke; else listView1.Items[i].BackColor = Color.White;
			}
			// Removing the sorter stops the list from re-sorting items added by the next ShowData.
			listView1.ListViewItemSorter = null;
		}

		private void ToolMenuItem_Click(object sender, EventArgs e)
		{
			RunFunction((sender as ToolStripMenuItem).Text);
		}

		/// <summary>
		/// Toggled by hand because the item's CheckOnClick is not set; the change takes effect only
		/// at the next ShowData.
		/// </summary>
		private void HideSbDataMenuItem_Click(object sender, EventArgs e)
		{
            HideSbDataMenuItem.Checked = !HideSbDataMenuItem.Checked;
		}

		/// <summary>
		/// The three upload submenu handlers all reach UploadBgdData and differ only in the number
		/// they pass.
		/// </summary>
		private void 存储ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UploadBgdData(0);
		}

		private void 备案ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UploadBgdData(1);
		}

		private void 无电子信息ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UploadBgdData(2);
		}

		private void 无电子信息上传ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			UploadDzxxData();
		}
	}
}
