namespace Belsadex.Tssb
{
    partial class ElectronicTaxMtsSbForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElectronicTaxMtsSbForm));
            this.WmTab = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.yd_content = new JalteRel.WinForm.TextBox();
            this.WmYdView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ResendButton = new System.Windows.Forms.ToolStripButton();
            this.ExportButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ympcLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.RefreshButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddButton = new System.Windows.Forms.ToolStripButton();
            this.DelButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.DataYsbButton = new System.Windows.Forms.ToolStripButton();
            this.PrintButton = new System.Windows.Forms.ToolStripButton();
            this.ConfirmButton = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.electronicTaxZssbControl1 = new Belsadex.Tssb.ElectronicTaxZssbControl();
            this.WmTab.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // WmTab
            // 
            this.WmTab.Controls.Add(this.tabPage3);
            this.WmTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WmTab.Location = new System.Drawing.Point(448, 25);
            this.WmTab.Name = "WmTab";
            this.WmTab.SelectedIndex = 0;
            this.WmTab.Size = new System.Drawing.Size(368, 212);
            this.WmTab.TabIndex = 9;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.yd_content);
            this.tabPage3.Controls.Add(this.WmYdView);
            this.tabPage3.Controls.Add(this.toolStrip2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(360, 186);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "疑点列表";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // yd_content
            // 
            this.yd_content.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.yd_content.FormatString = "";
            this.yd_content.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.yd_content.Location = new System.Drawing.Point(144, 40);
            this.yd_content.MaxLength = 10;
            this.yd_content.Name = "yd_content";
            this.yd_content.ReadOnly = true;
            this.yd_content.Size = new System.Drawing.Size(88, 14);
            this.yd_content.TabIndex = 32;
            this.yd_content.TextType = JalteRel.WinForm.TextType.String;
            this.yd_content.Visible = false;
            // 
            // WmYdView
            // 
            this.WmYdView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader2,
            this.columnHeader5,
            this.columnHeader9,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.WmYdView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WmYdView.FullRowSelect = true;
            this.WmYdView.GridLines = true;
            this.WmYdView.HideSelection = false;
            this.WmYdView.Location = new System.Drawing.Point(3, 28);
            this.WmYdView.MultiSelect = false;
            this.WmYdView.Name = "WmYdView";
            this.WmYdView.Size = new System.Drawing.Size(354, 155);
            this.WmYdView.SmallImageList = this.imageList1;
            this.WmYdView.TabIndex = 6;
            this.WmYdView.UseCompatibleStateImageBehavior = false;
            this.WmYdView.View = System.Windows.Forms.View.Details;
            this.WmYdView.SelectedIndexChanged += new System.EventHandler(this.WmYdView_SelectedIndexChanged);
            this.WmYdView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.WmYdView_ColumnClick);
            this.WmYdView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WmYdView_MouseDown);
            this.WmYdView.Click += new System.EventHandler(this.WmYdView_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "疑点对象";
            this.columnHeader1.Width = 195;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "申报年月";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "批次";
            this.columnHeader4.Width = 50;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "关联号";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "序号";
            this.columnHeader5.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "疑点代码";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "错误级别";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "疑点信息";
            this.columnHeader7.Width = 400;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "是否可挑过";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader8.Width = 80;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton4,
            this.toolStripSeparator4,
            this.ResendButton,
            this.ExportButton,
            this.toolStripSeparator3,
            this.ympcLabel});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(354, 25);
            this.toolStrip2.TabIndex = 30;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(52, 22);
            this.toolStripButton4.Text = "查询";
            this.toolStripButton4.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // ResendButton
            // 
            this.ResendButton.Image = ((System.Drawing.Image)(resources.GetObject("ResendButton.Image")));
            this.ResendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ResendButton.Name = "ResendButton";
            this.ResendButton.Size = new System.Drawing.Size(76, 22);
            this.ResendButton.Text = "信息补发";
            this.ResendButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // ExportButton
            // 
            this.ExportButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportButton.Image")));
            this.ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(76, 22);
            this.ExportButton.Text = "导出疑点";
            this.ExportButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // ympcLabel
            // 
            this.ympcLabel.Name = "ympcLabel";
            this.ympcLabel.Size = new System.Drawing.Size(0, 22);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefreshButton,
            this.toolStripSeparator1,
            this.AddButton,
            this.DelButton,
            this.toolStripSeparator7,
            this.DataYsbButton,
            this.PrintButton,
            this.ConfirmButton,
            this.toolStripSeparator2,
            this.toolStripButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(816, 25);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // RefreshButton
            // 
            this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
            this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(52, 22);
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // AddButton
            // 
            this.AddButton.Image = ((System.Drawing.Image)(resources.GetObject("AddButton.Image")));
            this.AddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(52, 22);
            this.AddButton.Text = "添加";
            this.AddButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // DelButton
            // 
            this.DelButton.Image = ((System.Drawing.Image)(resources.GetObject("DelButton.Image")));
            this.DelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DelButton.Name = "DelButton";
            this.DelButton.Size = new System.Drawing.Size(52, 22);
            this.DelButton.Text = "作废";
            this.DelButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // DataYsbButton
            // 
            this.DataYsbButton.Image = ((System.Drawing.Image)(resources.GetObject("DataYsbButton.Image")));
            this.DataYsbButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DataYsbButton.Name = "DataYsbButton";
            this.DataYsbButton.Size = new System.Drawing.Size(76, 22);
            this.DataYsbButton.Text = "数据自检";
            this.DataYsbButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // PrintButton
            // 
            this.PrintButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintButton.Image")));
            this.PrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new System.Drawing.Size(76, 22);
            this.PrintButton.Text = "打印报表";
            this.PrintButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // ConfirmButton
            // 
            this.ConfirmButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.ConfirmButton.Image = ((System.Drawing.Image)(resources.GetObject("ConfirmButton.Image")));
            this.ConfirmButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ConfirmButton.Name = "ConfirmButton";
            this.ConfirmButton.Size = new System.Drawing.Size(88, 22);
            this.ConfirmButton.Text = "正式申报";
            this.ConfirmButton.ButtonClick += new System.EventHandler(this.ConfirmButton_ButtonClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem1.Text = "预约申报";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(52, 22);
            this.toolStripButton5.Text = "导出";
            this.toolStripButton5.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader12});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 25);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(448, 212);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 11;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "申报年月";
            this.columnHeader10.Width = 70;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "批次";
            this.columnHeader11.Width = 40;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "应退税额合计";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 90;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "数据自检状态";
            this.columnHeader14.Width = 90;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "数据自检时间";
            this.columnHeader12.Width = 150;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(128, 64);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 237);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(816, 3);
            this.splitter2.TabIndex = 52;
            this.splitter2.TabStop = false;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(448, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 212);
            this.splitter1.TabIndex = 53;
            this.splitter1.TabStop = false;
            // 
            // electronicTaxZssbControl1
            // 
            this.electronicTaxZssbControl1.Address = "";
            this.electronicTaxZssbControl1.AgentUserName = "";
            this.electronicTaxZssbControl1.BsyPassword = "";
            this.electronicTaxZssbControl1.BsyUserName = "";
            this.electronicTaxZssbControl1.cpcode = "";
            this.electronicTaxZssbControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.electronicTaxZssbControl1.Location = new System.Drawing.Point(0, 240);
            this.electronicTaxZssbControl1.Name = "electronicTaxZssbControl1";
            this.electronicTaxZssbControl1.Nsrsbh = "";
            this.electronicTaxZssbControl1.Size = new System.Drawing.Size(816, 189);
            this.electronicTaxZssbControl1.TabIndex = 51;
            // 
            // ElectronicTaxMtsSbForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 429);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.WmTab);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.electronicTaxZssbControl1);
            this.Name = "ElectronicTaxMtsSbForm";
            this.Text = "电子税务局<外贸企业免退税申报管理>";
            this.WmTab.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TabControl WmTab;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView WmYdView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton RefreshButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton AddButton;
        private System.Windows.Forms.ToolStripButton DataYsbButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton ExportButton;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private JalteRel.WinForm.TextBox yd_content;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStripButton ResendButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel ympcLabel;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ToolStripButton DelButton;
        private System.Windows.Forms.ToolStripButton PrintButton;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Splitter splitter1;
        private ElectronicTaxZssbControl electronicTaxZssbControl1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripSplitButton ConfirmButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
    }
}
