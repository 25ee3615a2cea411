namespace Belsadex.Tssb
{
    partial class ElectronicTaxZssbControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElectronicTaxZssbControl));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.reportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tzdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.badzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.jdxqMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sjhyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zmxzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wsxzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sqbxzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hcpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ydckMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.qychsbMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.SbEndDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.SbStartDate = new System.Windows.Forms.DateTimePicker();
            this.listView2 = new System.Windows.Forms.ListView();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reportMenuItem,
            this.tzdMenuItem,
            this.badzMenuItem,
            this.reportSeparator,
            this.jdxqMenuItem,
            this.sjhyMenuItem,
            this.zmxzMenuItem,
            this.wsxzMenuItem,
            this.sqbxzMenuItem,
            this.hcpMenuItem,
            this.ydckMenuItem,
            this.toolStripSeparator1,
            this.qychsbMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(233, 258);
            // 
            // reportMenuItem
            // 
            this.reportMenuItem.Name = "reportMenuItem";
            this.reportMenuItem.Size = new System.Drawing.Size(268, 22);
            this.reportMenuItem.Text = "打印申报表";
            this.reportMenuItem.Visible = false;
            this.reportMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // tzdMenuItem
            // 
            this.tzdMenuItem.Name = "tzdMenuItem";
            this.tzdMenuItem.Size = new System.Drawing.Size(268, 22);
            this.tzdMenuItem.Text = "打印通知单";
            this.tzdMenuItem.Visible = false;
            this.tzdMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // badzMenuItem
            // 
            this.badzMenuItem.Name = "badzMenuItem";
            this.badzMenuItem.Size = new System.Drawing.Size(268, 22);
            this.badzMenuItem.Text = "打印目录表";
            this.badzMenuItem.Visible = false;
            this.badzMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // reportSeparator
            // 
            this.reportSeparator.Name = "reportSeparator";
            this.reportSeparator.Size = new System.Drawing.Size(265, 6);
            this.reportSeparator.Visible = false;
            // 
            // jdxqMenuItem
            // 
            this.jdxqMenuItem.Name = "jdxqMenuItem";
            this.jdxqMenuItem.Size = new System.Drawing.Size(268, 22);
            this.jdxqMenuItem.Text = "审核进度";
            this.jdxqMenuItem.Visible = false;
            this.jdxqMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // sjhyMenuItem
            // 
            this.sjhyMenuItem.Name = "sjhyMenuItem";
            this.sjhyMenuItem.Size = new System.Drawing.Size(268, 22);
            this.sjhyMenuItem.Text = "撤销申报";
            this.sjhyMenuItem.Visible = false;
            this.sjhyMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // zmxzMenuItem
            // 
            this.zmxzMenuItem.Name = "zmxzMenuItem";
            this.zmxzMenuItem.Size = new System.Drawing.Size(268, 22);
            this.zmxzMenuItem.Text = "证明下载";
            this.zmxzMenuItem.Visible = false;
            this.zmxzMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // wsxzMenuItem
            // 
            this.wsxzMenuItem.Name = "wsxzMenuItem";
            this.wsxzMenuItem.Size = new System.Drawing.Size(268, 22);
            this.wsxzMenuItem.Text = "文书下载";
            this.wsxzMenuItem.Visible = false;
            this.wsxzMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // sqbxzMenuItem
            // 
            this.sqbxzMenuItem.Name = "sqbxzMenuItem";
            this.sqbxzMenuItem.Size = new System.Drawing.Size(268, 22);
            this.sqbxzMenuItem.Text = "申请表下载";
            this.sqbxzMenuItem.Visible = false;
            this.sqbxzMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // hcpMenuItem
            // 
            this.hcpMenuItem.Name = "hcpMenuItem";
            this.hcpMenuItem.Size = new System.Drawing.Size(268, 22);
            this.hcpMenuItem.Text = "评价";
            this.hcpMenuItem.Visible = false;
            this.hcpMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // ydckMenuItem
            // 
            this.ydckMenuItem.Name = "ydckMenuItem";
            this.ydckMenuItem.Size = new System.Drawing.Size(268, 22);
            this.ydckMenuItem.Text = "疑点详情";
            this.ydckMenuItem.Visible = false;
            this.ydckMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(265, 6);
            // 
            // qychsbMenuItem
            // 
            this.qychsbMenuItem.Name = "qychsbMenuItem";
            this.qychsbMenuItem.Size = new System.Drawing.Size(232, 22);
            this.qychsbMenuItem.Text = "生成企业撤回退（免）税申报";
            this.qychsbMenuItem.Click += new System.EventHandler(this.ContextMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(684, 189);
            this.tabControl1.TabIndex = 24;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.SbEndDate);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.SbStartDate);
            this.tabPage1.Controls.Add(this.listView2);
            this.tabPage1.Controls.Add(this.toolStrip3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(676, 163);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "退税审核进度表";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // SbEndDate
            // 
            this.SbEndDate.CustomFormat = "yyyy-MM-dd";
            this.SbEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.SbEndDate.Location = new System.Drawing.Point(304, 4);
            this.SbEndDate.Name = "SbEndDate";
            this.SbEndDate.Size = new System.Drawing.Size(80, 21);
            this.SbEndDate.TabIndex = 50;
            this.SbEndDate.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(280, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 49;
            this.label1.Text = "至";
            // 
            // SbStartDate
            // 
            this.SbStartDate.CustomFormat = "yyyy-MM-dd";
            this.SbStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.SbStartDate.Location = new System.Drawing.Point(192, 4);
            this.SbStartDate.Name = "SbStartDate";
            this.SbStartDate.Size = new System.Drawing.Size(80, 21);
            this.SbStartDate.TabIndex = 48;
            this.SbStartDate.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            // 
            // listView2
            // 
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader19});
            this.listView2.ContextMenuStrip = this.contextMenuStrip1;
            this.listView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView2.FullRowSelect = true;
            this.listView2.GridLines = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(3, 28);
            this.listView2.MultiSelect = false;
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(670, 132);
            this.listView2.SmallImageList = this.imageList1;
            this.listView2.TabIndex = 21;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView2_MouseClick);
            this.listView2.SelectedIndexChanged += new System.EventHandler(this.listView2_SelectedIndexChanged);
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "事项名称";
            this.columnHeader17.Width = 180;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "申报时间";
            this.columnHeader18.Width = 130;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "申报年月";
            this.columnHeader15.Width = 70;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "批次";
            this.columnHeader16.Width = 50;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "事项状态";
            this.columnHeader21.Width = 100;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "办理渠道";
            this.columnHeader22.Width = 150;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "审核流程信息";
            this.columnHeader19.Width = 150;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator5,
            this.toolStripButton10,
            this.toolStripSeparator6,
            this.toolStripLabel2});
            this.toolStrip3.Location = new System.Drawing.Point(3, 3);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(670, 25);
            this.toolStrip3.TabIndex = 47;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(52, 22);
            this.toolStripButton1.Text = "刷新";
            this.toolStripButton1.Click += new System.EventHandler(this.ZssbToolBarButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton10.Image")));
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(52, 22);
            this.toolStripButton10.Text = "导出";
            this.toolStripButton10.Click += new System.EventHandler(this.ZssbToolBarButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(68, 22);
            this.toolStripLabel2.Text = "申报时间：";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "出口退税申报文件|*.XML";
            this.saveFileDialog1.Title = "请选择退税申报文件保存目录";
            // 
            // ElectronicTaxZssbControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "ElectronicTaxZssbControl";
            this.Size = new System.Drawing.Size(684, 189);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem reportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tzdMenuItem;
        private System.Windows.Forms.ToolStripSeparator reportSeparator;
        private System.Windows.Forms.ToolStripMenuItem jdxqMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sjhyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zmxzMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wsxzMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sqbxzMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hcpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ydckMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DateTimePicker SbEndDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker SbStartDate;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripMenuItem badzMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem qychsbMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
