namespace TaxAssistant
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Button6 = new System.Windows.Forms.PictureBox();
            this.Button5 = new System.Windows.Forms.PictureBox();
            this.Button4 = new System.Windows.Forms.PictureBox();
            this.Button3 = new System.Windows.Forms.PictureBox();
            this.Button2 = new System.Windows.Forms.PictureBox();
            this.Button1 = new System.Windows.Forms.PictureBox();
            this.SetupButton = new System.Windows.Forms.PictureBox();
            this.UpdateButton = new System.Windows.Forms.PictureBox();
            this.QuitButton = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UpdateSoftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.WeekMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MonthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CustomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BgdBrowseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.QuitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.OtherFunMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BgdTzMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.RunZeroMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.hlcxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fpcyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.DzbaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.Button6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SetupButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuitButton)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.OtherFunMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button6
            // 
            this.Button6.BackColor = System.Drawing.Color.Transparent;
            this.Button6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button6.Location = new System.Drawing.Point(262, 333);
            this.Button6.Name = "Button6";
            this.Button6.Size = new System.Drawing.Size(130, 125);
            this.Button6.TabIndex = 8;
            this.Button6.TabStop = false;
            this.toolTip1.SetToolTip(this.Button6, "其他功能");
            this.Button6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Button6_MouseClick);
            this.Button6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.Button6.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.Button6.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.Button6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // Button5
            // 
            this.Button5.BackColor = System.Drawing.Color.Transparent;
            this.Button5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button5.Location = new System.Drawing.Point(131, 333);
            this.Button5.Name = "Button5";
            this.Button5.Size = new System.Drawing.Size(130, 125);
            this.Button5.TabIndex = 7;
            this.Button5.TabStop = false;
            this.toolTip1.SetToolTip(this.Button5, "打开中国电子口岸");
            this.Button5.Click += new System.EventHandler(this.Button5_Click);
            this.Button5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.Button5.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.Button5.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.Button5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // Button4
            // 
            this.Button4.BackColor = System.Drawing.Color.Transparent;
            this.Button4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button4.Location = new System.Drawing.Point(0, 333);
            this.Button4.Name = "Button4";
            this.Button4.Size = new System.Drawing.Size(130, 125);
            this.Button4.TabIndex = 6;
            this.Button4.TabStop = false;
            this.toolTip1.SetToolTip(this.Button4, "打开电子税务局");
            this.Button4.Click += new System.EventHandler(this.Button4_Click);
            this.Button4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.Button4.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.Button4.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.Button4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // Button3
            // 
            this.Button3.BackColor = System.Drawing.Color.Transparent;
            this.Button3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button3.Location = new System.Drawing.Point(262, 207);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(130, 125);
            this.Button3.TabIndex = 5;
            this.Button3.TabStop = false;
            this.toolTip1.SetToolTip(this.Button3, "无纸化单证备案云存储");
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            this.Button3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.Button3.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.Button3.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.Button3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // Button2
            // 
            this.Button2.BackColor = System.Drawing.Color.Transparent;
            this.Button2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button2.Location = new System.Drawing.Point(131, 207);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(130, 125);
            this.Button2.TabIndex = 4;
            this.Button2.TabStop = false;
            this.toolTip1.SetToolTip(this.Button2, "专用发票退税勾选认证");
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.Button2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.Button2.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.Button2.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.Button2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // Button1
            // 
            this.Button1.BackColor = System.Drawing.Color.Transparent;
            this.Button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Button1.Location = new System.Drawing.Point(0, 207);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(130, 125);
            this.Button1.TabIndex = 3;
            this.Button1.TabStop = false;
            this.toolTip1.SetToolTip(this.Button1, "报关单管理");
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.Button1.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            this.Button1.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.Button1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // SetupButton
            // 
            this.SetupButton.BackColor = System.Drawing.Color.Transparent;
            this.SetupButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SetupButton.Location = new System.Drawing.Point(-2, 457);
            this.SetupButton.Name = "SetupButton";
            this.SetupButton.Size = new System.Drawing.Size(132, 49);
            this.SetupButton.TabIndex = 2;
            this.SetupButton.TabStop = false;
            this.toolTip1.SetToolTip(this.SetupButton, "系统设置");
            this.SetupButton.Click += new System.EventHandler(this.SetupButton_Click);
            // 
            // UpdateButton
            // 
            this.UpdateButton.BackColor = System.Drawing.Color.Transparent;
            this.UpdateButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UpdateButton.Location = new System.Drawing.Point(130, 457);
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.Size = new System.Drawing.Size(132, 49);
            this.UpdateButton.TabIndex = 1;
            this.UpdateButton.TabStop = false;
            this.toolTip1.SetToolTip(this.UpdateButton, "软件升级");
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            // 
            // QuitButton
            // 
            this.QuitButton.BackColor = System.Drawing.Color.Transparent;
            this.QuitButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.QuitButton.Location = new System.Drawing.Point(262, 457);
            this.QuitButton.Name = "QuitButton";
            this.QuitButton.Size = new System.Drawing.Size(132, 49);
            this.QuitButton.TabIndex = 0;
            this.QuitButton.TabStop = false;
            this.toolTip1.SetToolTip(this.QuitButton, "关闭");
            this.QuitButton.Click += new System.EventHandler(this.QuitButton_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetupMenuItem,
            this.UpdateSoftMenuItem,
            this.toolStripSeparator4,
            this.toolStripMenuItem3,
            this.BgdBrowseMenuItem,
            this.toolStripSeparator1,
            this.QuitMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(194, 166);
            // 
            // SetupMenuItem
            // 
            this.SetupMenuItem.Name = "SetupMenuItem";
            this.SetupMenuItem.Size = new System.Drawing.Size(193, 30);
            this.SetupMenuItem.Text = "系统设置(&S)";
            this.SetupMenuItem.Click += new System.EventHandler(this.SetupMenuItem_Click);
            // 
            // UpdateSoftMenuItem
            // 
            this.UpdateSoftMenuItem.Name = "UpdateSoftMenuItem";
            this.UpdateSoftMenuItem.Size = new System.Drawing.Size(193, 30);
            this.UpdateSoftMenuItem.Text = "软件升级(&U)";
            this.UpdateSoftMenuItem.Click += new System.EventHandler(this.UpdateSoftMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(190, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WeekMenuItem,
            this.MonthMenuItem,
            this.CustomMenuItem});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(193, 30);
            this.toolStripMenuItem3.Text = "报关单下载";
            // 
            // WeekMenuItem
            // 
            this.WeekMenuItem.Name = "WeekMenuItem";
            this.WeekMenuItem.Size = new System.Drawing.Size(200, 34);
            this.WeekMenuItem.Text = "近一周";
            this.WeekMenuItem.Click += new System.EventHandler(this.WeekMenuItem_Click);
            // 
            // MonthMenuItem
            // 
            this.MonthMenuItem.Name = "MonthMenuItem";
            this.MonthMenuItem.Size = new System.Drawing.Size(200, 34);
            this.MonthMenuItem.Text = "近一个月";
            this.MonthMenuItem.Click += new System.EventHandler(this.MonthMenuItem_Click);
            // 
            // CustomMenuItem
            // 
            this.CustomMenuItem.Name = "CustomMenuItem";
            this.CustomMenuItem.Size = new System.Drawing.Size(200, 34);
            this.CustomMenuItem.Text = "自定义区间";
            this.CustomMenuItem.Click += new System.EventHandler(this.CustomMenuItem_Click);
            // 
            // BgdBrowseMenuItem
            // 
            this.BgdBrowseMenuItem.Name = "BgdBrowseMenuItem";
            this.BgdBrowseMenuItem.Size = new System.Drawing.Size(193, 30);
            this.BgdBrowseMenuItem.Text = "报关单管理(&B)";
            this.BgdBrowseMenuItem.Click += new System.EventHandler(this.BgdBrowseMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(190, 6);
            // 
            // QuitMenuItem
            // 
            this.QuitMenuItem.Name = "QuitMenuItem";
            this.QuitMenuItem.Size = new System.Drawing.Size(193, 30);
            this.QuitMenuItem.Text = "退出(&X)";
            this.QuitMenuItem.Click += new System.EventHandler(this.QuitMenuItem_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "易特助手";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // OtherFunMenu
            // 
            this.OtherFunMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.OtherFunMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DzbaMenuItem,
            this.BgdTzMenuItem,
            this.toolStripSeparator3,
            this.RunZeroMenuItem,
            this.toolStripSeparator2,
            this.hlcxToolStripMenuItem,
            this.fpcyMenuItem});
            this.OtherFunMenu.Name = "OtherFunMenu";
            this.OtherFunMenu.Size = new System.Drawing.Size(243, 199);
            // 
            // BgdTzMenuItem
            // 
            this.BgdTzMenuItem.Name = "BgdTzMenuItem";
            this.BgdTzMenuItem.Size = new System.Drawing.Size(242, 30);
            this.BgdTzMenuItem.Text = "出口退税台账管理";
            this.BgdTzMenuItem.Click += new System.EventHandler(this.BgdTzMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(239, 6);
            // 
            // RunZeroMenuItem
            // 
            this.RunZeroMenuItem.Name = "RunZeroMenuItem";
            this.RunZeroMenuItem.Size = new System.Drawing.Size(242, 30);
            this.RunZeroMenuItem.Text = "一次不用跑单证管理";
            this.RunZeroMenuItem.Click += new System.EventHandler(this.RunZeroMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(239, 6);
            // 
            // hlcxToolStripMenuItem
            // 
            this.hlcxToolStripMenuItem.Name = "hlcxToolStripMenuItem";
            this.hlcxToolStripMenuItem.Size = new System.Drawing.Size(242, 30);
            this.hlcxToolStripMenuItem.Text = "汇率查询";
            this.hlcxToolStripMenuItem.Click += new System.EventHandler(this.hlcxToolStripMenuItem_Click);
            // 
            // fpcyMenuItem
            // 
            this.fpcyMenuItem.Name = "fpcyMenuItem";
            this.fpcyMenuItem.Size = new System.Drawing.Size(242, 30);
            this.fpcyMenuItem.Text = "发票查验平台";
            this.fpcyMenuItem.Click += new System.EventHandler(this.fpcyMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(286, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(393, 251);
            this.panel1.TabIndex = 9;
            this.panel1.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(336, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(251, 18);
            this.label5.TabIndex = 2;
            this.label5.Text = "台州服务热线：0000-00000000";
            this.label5.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label4.Location = new System.Drawing.Point(48, 176);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(260, 18);
            this.label4.TabIndex = 1;
            this.label4.Text = "QQ热线：100000000 1000000000";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.Location = new System.Drawing.Point(48, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(296, 18);
            this.label3.TabIndex = 0;
            this.label3.Text = "VIP热线：13000000000 13000000001";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.Location = new System.Drawing.Point(48, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(296, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "联系电话：0000-00000000 00000000";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(48, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(278, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "版权所有：温州易特软件有限公司";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(48, 88);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(168, 72);
            this.button7.TabIndex = 10;
            this.button7.Text = "button7";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(64, 16);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(128, 48);
            this.button8.TabIndex = 11;
            this.button8.Text = "pdf convert";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Visible = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // DzbaMenuItem
            // 
            this.DzbaMenuItem.Name = "DzbaMenuItem";
            this.DzbaMenuItem.Size = new System.Drawing.Size(242, 30);
            this.DzbaMenuItem.Text = "单证备案管理";
            this.DzbaMenuItem.Click += new System.EventHandler(this.DzbaMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(394, 507);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Button6);
            this.Controls.Add(this.Button5);
            this.Controls.Add(this.Button4);
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.SetupButton);
            this.Controls.Add(this.UpdateButton);
            this.Controls.Add(this.QuitButton);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "易特助手";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.MouseCaptureChanged += new System.EventHandler(this.MainForm_MouseCaptureChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.Button6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Button1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SetupButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QuitButton)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.OtherFunMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox QuitButton;
        private System.Windows.Forms.PictureBox UpdateButton;
        private System.Windows.Forms.PictureBox SetupButton;
        private System.Windows.Forms.PictureBox Button1;
        private System.Windows.Forms.PictureBox Button5;
        private System.Windows.Forms.PictureBox Button6;
        private System.Windows.Forms.PictureBox Button2;
        private System.Windows.Forms.PictureBox Button3;
        private System.Windows.Forms.PictureBox Button4;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem SetupMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem WeekMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MonthMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CustomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BgdBrowseMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem QuitMenuItem;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip OtherFunMenu;
        private System.Windows.Forms.ToolStripMenuItem hlcxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fpcyMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem UpdateSoftMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RunZeroMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.ToolStripMenuItem BgdTzMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem DzbaMenuItem;
    }
}
