namespace InvoiceAssistant.Business {

    partial class BgdBrowseForm {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BgdBrowseForm));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.FilterButton = new System.Windows.Forms.ToolStripButton();
            this.RefreshButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.EditButton = new System.Windows.Forms.ToolStripButton();
            this.DelButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.DelAllButton = new System.Windows.Forms.ToolStripButton();
            this.BgdPrintButton = new System.Windows.Forms.ToolStripButton();
            this.InvoiceButton = new System.Windows.Forms.ToolStripButton();
            this.BatchButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.HideAllButton = new System.Windows.Forms.ToolStripButton();
            this.ShowAllButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.DownloadButton = new System.Windows.Forms.ToolStripSplitButton();
            this.ImportDocumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadButton = new System.Windows.Forms.ToolStripButton();
            this.UploadTzButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.BgdTzWorker = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // listView1
            //
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader18,
            this.columnHeader23,
            this.columnHeader5,
            this.columnHeader28,
            this.columnHeader21,
            this.columnHeader20,
            this.columnHeader26,
            this.columnHeader22,
            this.columnHeader6,
            this.columnHeader19,
            this.columnHeader14,
            this.columnHeader24,
            this.columnHeader25,
            this.columnHeader29,
            this.columnHeader2,
            this.columnHeader7,
            this.columnHeader15,
            this.columnHeader27,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader16,
            this.columnHeader17});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 25);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(755, 398);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseUp);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            //
            // columnHeader1
            //
            this.columnHeader1.Text = "报关单编号";
            this.columnHeader1.Width = 150;
            //
            // columnHeader3
            //
            this.columnHeader3.Text = "开票状态";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 90;
            //
            // columnHeader4
            //
            this.columnHeader4.Text = "出口日期";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader4.Width = 80;
            //
            // columnHeader18
            //
            this.columnHeader18.Text = "截止日期";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader18.Width = 80;
            //
            // columnHeader23
            //
            this.columnHeader23.Text = "进料登记册号码";
            this.columnHeader23.Width = 140;
            //
            // columnHeader5
            //
            this.columnHeader5.Text = "出口口岸";
            this.columnHeader5.Width = 90;
            //
            // columnHeader28
            //
            this.columnHeader28.Text = "货源地";
            this.columnHeader28.Width = 90;
            //
            // columnHeader21
            //
            this.columnHeader21.Text = "境外收货人";
            this.columnHeader21.Width = 150;
            //
            // columnHeader20
            //
            this.columnHeader20.Text = "合同号";
            this.columnHeader20.Width = 120;
            //
            // columnHeader26
            //
            this.columnHeader26.Text = "运单号";
            this.columnHeader26.Width = 120;
            //
            // columnHeader22
            //
            this.columnHeader22.Text = "目的国";
            this.columnHeader22.Width = 120;
            //
            // columnHeader6
            //
            this.columnHeader6.Text = "贸易方式";
            this.columnHeader6.Width = 120;
            //
            // columnHeader19
            //
            this.columnHeader19.Text = "成交方式";
            this.columnHeader19.Width = 70;
            //
            // columnHeader14
            //
            this.columnHeader14.Text = "币别";
            this.columnHeader14.Width = 90;
            //
            // columnHeader24
            //
            this.columnHeader24.Text = "运费";
            this.columnHeader24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader24.Width = 90;
            //
            // columnHeader25
            //
            this.columnHeader25.Text = "保险费";
            this.columnHeader25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader25.Width = 90;
            //
            // columnHeader2
            //
            this.columnHeader2.Text = "序号";
            //
            // columnHeader7
            //
            this.columnHeader7.Text = "商品代码";
            this.columnHeader7.Width = 100;
            //
            // columnHeader15
            //
            this.columnHeader15.Text = "商品名称";
            this.columnHeader15.Width = 150;
            //
            // columnHeader27
            //
            this.columnHeader27.Text = "海关商品名称";
            this.columnHeader27.Width = 150;
            //
            // columnHeader8
            //
            this.columnHeader8.Text = "单位1";
            //
            // columnHeader9
            //
            this.columnHeader9.Text = "数量1";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 90;
            //
            // columnHeader10
            //
            this.columnHeader10.Text = "单位2";
            //
            // columnHeader11
            //
            this.columnHeader11.Text = "数量2";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 90;
            //
            // columnHeader12
            //
            this.columnHeader12.Text = "单位3";
            //
            // columnHeader13
            //
            this.columnHeader13.Text = "数量3";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 90;
            //
            // columnHeader16
            //
            this.columnHeader16.Text = "原币离岸价";
            this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader16.Width = 90;
            //
            // columnHeader17
            //
            this.columnHeader17.Text = "美元离岸价";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 90;
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "+.gif");
            this.imageList1.Images.SetKeyName(1, "-1.gif");
            this.imageList1.Images.SetKeyName(2, "xline.gif");
            this.imageList1.Images.SetKeyName(3, "dian.gif");
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FilterButton,
            this.RefreshButton,
            this.toolStripSeparator1,
            this.EditButton,
            this.DelButton,
            this.toolStripSeparator2,
            this.DelAllButton,
            this.BgdPrintButton,
            this.InvoiceButton,
            this.BatchButton,
            this.toolStripSeparator4,
            this.HideAllButton,
            this.ShowAllButton,
            this.toolStripSeparator3,
            this.DownloadButton,
            this.UploadButton,
            this.UploadTzButton,
            this.toolStripSeparator5,
            this.toolStripButton1,
            this.ExportButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(755, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            //
            // FilterButton
            //
            this.FilterButton.Image = ((System.Drawing.Image)(resources.GetObject("FilterButton.Image")));
            this.FilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FilterButton.Name = "FilterButton";
            this.FilterButton.Size = new System.Drawing.Size(52, 22);
            this.FilterButton.Text = "筛选";
            this.FilterButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // RefreshButton
            //
            this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
            this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(52, 22);
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            //
            // EditButton
            //
            this.EditButton.Image = ((System.Drawing.Image)(resources.GetObject("EditButton.Image")));
            this.EditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(52, 22);
            this.EditButton.Text = "修改";
            this.EditButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // DelButton
            //
            this.DelButton.Image = ((System.Drawing.Image)(resources.GetObject("DelButton.Image")));
            this.DelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DelButton.Name = "DelButton";
            this.DelButton.Size = new System.Drawing.Size(52, 22);
            this.DelButton.Text = "删除";
            this.DelButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            //
            // DelAllButton
            //
            this.DelAllButton.Image = ((System.Drawing.Image)(resources.GetObject("DelAllButton.Image")));
            this.DelAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DelAllButton.Name = "DelAllButton";
            this.DelAllButton.Size = new System.Drawing.Size(76, 22);
            this.DelAllButton.Text = "批量删除";
            this.DelAllButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // BgdPrintButton
            //
            this.BgdPrintButton.Image = ((System.Drawing.Image)(resources.GetObject("BgdPrintButton.Image")));
            this.BgdPrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BgdPrintButton.Name = "BgdPrintButton";
            this.BgdPrintButton.Size = new System.Drawing.Size(88, 22);
            this.BgdPrintButton.Text = "报关单打印";
            this.BgdPrintButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // InvoiceButton
            //
            this.InvoiceButton.Image = ((System.Drawing.Image)(resources.GetObject("InvoiceButton.Image")));
            this.InvoiceButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.InvoiceButton.Name = "InvoiceButton";
            this.InvoiceButton.Size = new System.Drawing.Size(52, 22);
            this.InvoiceButton.Text = "开票";
            this.InvoiceButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // BatchButton
            //
            this.BatchButton.Image = ((System.Drawing.Image)(resources.GetObject("BatchButton.Image")));
            this.BatchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BatchButton.Name = "BatchButton";
            this.BatchButton.Size = new System.Drawing.Size(76, 22);
            this.BatchButton.Text = "批量开票";
            this.BatchButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            //
            // HideAllButton
            //
            this.HideAllButton.Image = ((System.Drawing.Image)(resources.GetObject("HideAllButton.Image")));
            this.HideAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HideAllButton.Name = "HideAllButton";
            this.HideAllButton.Size = new System.Drawing.Size(76, 22);
            this.HideAllButton.Text = "收缩所有";
            this.HideAllButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // ShowAllButton
            //
            this.ShowAllButton.Image = ((System.Drawing.Image)(resources.GetObject("ShowAllButton.Image")));
            this.ShowAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ShowAllButton.Name = "ShowAllButton";
            this.ShowAllButton.Size = new System.Drawing.Size(76, 22);
            this.ShowAllButton.Text = "展开所有";
            this.ShowAllButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            //
            // DownloadButton
            //
            this.DownloadButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ImportDocumentMenuItem});
            this.DownloadButton.Image = ((System.Drawing.Image)(resources.GetObject("DownloadButton.Image")));
            this.DownloadButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Size = new System.Drawing.Size(64, 21);
            this.DownloadButton.Text = "下载";
            this.DownloadButton.ButtonClick += new System.EventHandler(this.DownloadButton_ButtonClick);
            //
            // ImportDocumentMenuItem
            //
            this.ImportDocumentMenuItem.Name = "ImportDocumentMenuItem";
            this.ImportDocumentMenuItem.Size = new System.Drawing.Size(208, 22);
            this.ImportDocumentMenuItem.Text = "报关单相关文档补充下载";
            this.ImportDocumentMenuItem.Click += new System.EventHandler(this.ImportDocumentMenuItem_Click);
            //
            // UploadButton
            //
            this.UploadButton.Image = ((System.Drawing.Image)(resources.GetObject("UploadButton.Image")));
            this.UploadButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UploadButton.Name = "UploadButton";
            this.UploadButton.Size = new System.Drawing.Size(52, 21);
            this.UploadButton.Text = "上传";
            this.UploadButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // UploadTzButton
            //
            this.UploadTzButton.Image = ((System.Drawing.Image)(resources.GetObject("UploadTzButton.Image")));
            this.UploadTzButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UploadTzButton.Name = "UploadTzButton";
            this.UploadTzButton.Size = new System.Drawing.Size(76, 21);
            this.UploadTzButton.Text = "上传台账";
            this.UploadTzButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            //
            // toolStripButton1
            //
            this.toolStripButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem5,
            this.toolStripMenuItem3});
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(64, 21);
            this.toolStripButton1.Text = "导入";
            this.toolStripButton1.ButtonClick += new System.EventHandler(this.toolStripButton1_ButtonClick);
            //
            // toolStripMenuItem1
            //
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItem1.Text = "商务百事通数据";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            //
            // toolStripMenuItem5
            //
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItem5.Text = "代理证明数据";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            //
            // toolStripMenuItem3
            //
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(172, 22);
            this.toolStripMenuItem3.Text = "电子口岸解密数据";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            //
            // ExportButton
            //
            this.ExportButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportButton.Image")));
            this.ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(52, 21);
            this.ExportButton.Text = "导出";
            this.ExportButton.Click += new System.EventHandler(this.ToolStripButton_Click);
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 423);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(755, 22);
            this.statusStrip1.TabIndex = 2;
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
            // BgdTzWorker
            //
            this.BgdTzWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgdTzWorker_DoWork);
            this.BgdTzWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgdTzWorker_RunWorkerCompleted);
            //
            // openFileDialog1
            //
            this.openFileDialog1.Filter = "EXCEL文件|*.XLS";
            //
            // columnHeader29
            //
            this.columnHeader29.Text = "杂费";
            this.columnHeader29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader29.Width = 90;
            //
            // BgdBrowseForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(755, 445);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BgdBrowseForm";
            this.Text = "报关单管理";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton FilterButton;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripButton RefreshButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton EditButton;
        private System.Windows.Forms.ToolStripButton DelButton;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripButton ExportButton;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ToolStripButton HideAllButton;
        private System.Windows.Forms.ToolStripButton ShowAllButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton UploadButton;
        private System.Windows.Forms.ToolStripButton DelAllButton;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripButton BgdPrintButton;
        private System.Windows.Forms.ToolStripButton UploadTzButton;
        private System.ComponentModel.BackgroundWorker BgdTzWorker;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripButton InvoiceButton;
        private System.Windows.Forms.ColumnHeader columnHeader28;
        private System.Windows.Forms.ToolStripButton BatchButton;
        private System.Windows.Forms.ToolStripSplitButton DownloadButton;
        private System.Windows.Forms.ToolStripMenuItem ImportDocumentMenuItem;
        private System.Windows.Forms.ToolStripSplitButton toolStripButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ColumnHeader columnHeader29;
    }
}
