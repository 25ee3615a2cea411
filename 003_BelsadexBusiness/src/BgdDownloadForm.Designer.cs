namespace Belsadex.Business
{
    partial class BgdDownloadForm
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.bgd_no = new System.Windows.Forms.TextBox();
            this.bgdclearbutton = new System.Windows.Forms.Button();
            this.bgddelbutton = new System.Windows.Forms.Button();
            this.bgdaddbutton = new System.Windows.Forms.Button();
            this.BgdListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.导出至EXCELOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.tabControl4 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.pwdpictureBox1 = new System.Windows.Forms.PictureBox();
            this.pwd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.pwdpictureBox2 = new System.Windows.Forms.PictureBox();
            this.ChinaPortPassword = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.ChinaPortUserName = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.ExportPanel = new System.Windows.Forms.Panel();
            this.pathbutton = new System.Windows.Forms.Button();
            this.XmlSavePath = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.CheckPanel = new System.Windows.Forms.Panel();
            this.bgdCheck = new System.Windows.Forms.CheckBox();
            this.noticeCheck = new System.Windows.Forms.CheckBox();
            this.consignContractCheck = new System.Windows.Forms.CheckBox();
            this.bgdhwsbCheck = new System.Windows.Forms.CheckBox();
            this.DataType = new System.Windows.Forms.ComboBox();
            this.Rate = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.DownloadModePanel = new System.Windows.Forms.Panel();
            this.DataModeRadio2 = new System.Windows.Forms.RadioButton();
            this.DataModeRadio1 = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.VersionRadio2 = new System.Windows.Forms.RadioButton();
            this.VersionRadio1 = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.BgdDataRadio1 = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.EndDate = new System.Windows.Forms.DateTimePicker();
            this.StartDate = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.BgdDataRadio2 = new System.Windows.Forms.RadioButton();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.DataSourceRadio2 = new System.Windows.Forms.RadioButton();
            this.DataSourceRadio1 = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.GSEndDate = new System.Windows.Forms.DateTimePicker();
            this.GSStartDate = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.DlzmEndDate = new System.Windows.Forms.DateTimePicker();
            this.DlzmStartDate = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.cancelbutton = new System.Windows.Forms.Button();
            this.downloadbutton = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.button8 = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabControl4.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox1)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox2)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.ExportPanel.SuspendLayout();
            this.CheckPanel.SuspendLayout();
            this.DownloadModePanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(456, 352);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.bgd_no);
            this.tabPage1.Controls.Add(this.bgdclearbutton);
            this.tabPage1.Controls.Add(this.bgddelbutton);
            this.tabPage1.Controls.Add(this.bgdaddbutton);
            this.tabPage1.Controls.Add(this.BgdListView);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(448, 326);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "指定数据下载";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(240, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(32, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "…";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // bgd_no
            // 
            this.bgd_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.bgd_no.Location = new System.Drawing.Point(120, 8);
            this.bgd_no.MaxLength = 18;
            this.bgd_no.Name = "bgd_no";
            this.bgd_no.Size = new System.Drawing.Size(120, 21);
            this.bgd_no.TabIndex = 2;
            this.bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bgd_no_KeyDown);
            // 
            // bgdclearbutton
            // 
            this.bgdclearbutton.Location = new System.Drawing.Point(392, 8);
            this.bgdclearbutton.Name = "bgdclearbutton";
            this.bgdclearbutton.Size = new System.Drawing.Size(48, 24);
            this.bgdclearbutton.TabIndex = 5;
            this.bgdclearbutton.Text = "清空";
            this.bgdclearbutton.UseVisualStyleBackColor = true;
            this.bgdclearbutton.Click += new System.EventHandler(this.bgdclearbutton_Click);
            // 
            // bgddelbutton
            // 
            this.bgddelbutton.Location = new System.Drawing.Point(336, 8);
            this.bgddelbutton.Name = "bgddelbutton";
            this.bgddelbutton.Size = new System.Drawing.Size(48, 24);
            this.bgddelbutton.TabIndex = 4;
            this.bgddelbutton.Text = "删除";
            this.bgddelbutton.UseVisualStyleBackColor = true;
            this.bgddelbutton.Click += new System.EventHandler(this.bgddelbutton_Click);
            // 
            // bgdaddbutton
            // 
            this.bgdaddbutton.Location = new System.Drawing.Point(280, 8);
            this.bgdaddbutton.Name = "bgdaddbutton";
            this.bgdaddbutton.Size = new System.Drawing.Size(48, 24);
            this.bgdaddbutton.TabIndex = 3;
            this.bgdaddbutton.Text = "添加";
            this.bgdaddbutton.UseVisualStyleBackColor = true;
            this.bgdaddbutton.Click += new System.EventHandler(this.bgdaddbutton_Click);
            // 
            // BgdListView
            // 
            this.BgdListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader7});
            this.BgdListView.ContextMenuStrip = this.contextMenuStrip1;
            this.BgdListView.FullRowSelect = true;
            this.BgdListView.GridLines = true;
            this.BgdListView.HideSelection = false;
            this.BgdListView.Location = new System.Drawing.Point(8, 40);
            this.BgdListView.MultiSelect = false;
            this.BgdListView.Name = "BgdListView";
            this.BgdListView.Size = new System.Drawing.Size(432, 280);
            this.BgdListView.SmallImageList = this.imageList1;
            this.BgdListView.TabIndex = 0;
            this.BgdListView.UseCompatibleStateImageBehavior = false;
            this.BgdListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "报关单号码";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "状态";
            this.columnHeader7.Width = 150;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导出至EXCELOToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(167, 26);
            // 
            // 导出至EXCELOToolStripMenuItem
            // 
            this.导出至EXCELOToolStripMenuItem.Name = "导出至EXCELOToolStripMenuItem";
            this.导出至EXCELOToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.导出至EXCELOToolStripMenuItem.Text = "导出至EXCEL(&O)";
            this.导出至EXCELOToolStripMenuItem.Click += new System.EventHandler(this.导出至EXCELOToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "报关单号码(18位)：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tabControl3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(448, 326);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "批量数据下载";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage7);
            this.tabControl3.Controls.Add(this.tabPage8);
            this.tabControl3.Controls.Add(this.tabPage9);
            this.tabControl3.Location = new System.Drawing.Point(8, 8);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(432, 312);
            this.tabControl3.TabIndex = 9;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.tabControl4);
            this.tabPage7.Controls.Add(this.tabControl2);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(424, 286);
            this.tabPage7.TabIndex = 0;
            this.tabPage7.Text = "电子口岸数据";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // tabControl4
            // 
            this.tabControl4.Controls.Add(this.tabPage4);
            this.tabControl4.Controls.Add(this.tabPage5);
            this.tabControl4.Location = new System.Drawing.Point(8, 8);
            this.tabControl4.Name = "tabControl4";
            this.tabControl4.SelectedIndex = 0;
            this.tabControl4.Size = new System.Drawing.Size(408, 88);
            this.tabControl4.TabIndex = 10;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.pwdpictureBox1);
            this.tabPage4.Controls.Add(this.pwd);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.label1);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(400, 62);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "IC卡登录";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // pwdpictureBox1
            // 
            this.pwdpictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pwdpictureBox1.Image = global::Belsadex.Business.Properties.Resources.mimaxianshi;
            this.pwdpictureBox1.Location = new System.Drawing.Point(228, 30);
            this.pwdpictureBox1.Name = "pwdpictureBox1";
            this.pwdpictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pwdpictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pwdpictureBox1.TabIndex = 2;
            this.pwdpictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pwdpictureBox1, "显示/隐藏密码");
            this.pwdpictureBox1.Click += new System.EventHandler(this.pwdpictureBox1_Click);
            // 
            // pwd
            // 
            this.pwd.Location = new System.Drawing.Point(104, 32);
            this.pwd.MaxLength = 8;
            this.pwd.Name = "pwd";
            this.pwd.Size = new System.Drawing.Size(120, 21);
            this.pwd.TabIndex = 0;
            this.pwd.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(209, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "请先插入IC卡，在输入框中输入密码。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请输入IC卡密码： ";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.label13);
            this.tabPage5.Controls.Add(this.pwdpictureBox2);
            this.tabPage5.Controls.Add(this.ChinaPortPassword);
            this.tabPage5.Controls.Add(this.label38);
            this.tabPage5.Controls.Add(this.ChinaPortUserName);
            this.tabPage5.Controls.Add(this.label39);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(400, 62);
            this.tabPage5.TabIndex = 1;
            this.tabPage5.Text = "用户密码登录";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 8);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(257, 12);
            this.label13.TabIndex = 5;
            this.label13.Text = "请输入用户名和密码，并在弹窗中录入验证码。";
            // 
            // pwdpictureBox2
            // 
            this.pwdpictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pwdpictureBox2.Image = global::Belsadex.Business.Properties.Resources.mimaxianshi;
            this.pwdpictureBox2.Location = new System.Drawing.Point(364, 30);
            this.pwdpictureBox2.Name = "pwdpictureBox2";
            this.pwdpictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pwdpictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pwdpictureBox2.TabIndex = 4;
            this.pwdpictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pwdpictureBox2, "显示/隐藏密码");
            this.pwdpictureBox2.Click += new System.EventHandler(this.pwdpictureBox2_Click);
            // 
            // ChinaPortPassword
            // 
            this.ChinaPortPassword.Location = new System.Drawing.Point(232, 32);
            this.ChinaPortPassword.Name = "ChinaPortPassword";
            this.ChinaPortPassword.Size = new System.Drawing.Size(128, 21);
            this.ChinaPortPassword.TabIndex = 3;
            this.ChinaPortPassword.UseSystemPasswordChar = true;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(192, 36);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(41, 12);
            this.label38.TabIndex = 2;
            this.label38.Text = "密码：";
            // 
            // ChinaPortUserName
            // 
            this.ChinaPortUserName.Location = new System.Drawing.Point(56, 32);
            this.ChinaPortUserName.Name = "ChinaPortUserName";
            this.ChinaPortUserName.Size = new System.Drawing.Size(120, 21);
            this.ChinaPortUserName.TabIndex = 1;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(8, 36);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(53, 12);
            this.label39.TabIndex = 0;
            this.label39.Text = "用户名：";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Location = new System.Drawing.Point(8, 104);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(408, 176);
            this.tabControl2.TabIndex = 8;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.ExportPanel);
            this.tabPage3.Controls.Add(this.CheckPanel);
            this.tabPage3.Controls.Add(this.DataType);
            this.tabPage3.Controls.Add(this.Rate);
            this.tabPage3.Controls.Add(this.label15);
            this.tabPage3.Controls.Add(this.DownloadModePanel);
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.BgdDataRadio1);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.EndDate);
            this.tabPage3.Controls.Add(this.StartDate);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.BgdDataRadio2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(400, 150);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "时间段";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // ExportPanel
            // 
            this.ExportPanel.Controls.Add(this.pathbutton);
            this.ExportPanel.Controls.Add(this.XmlSavePath);
            this.ExportPanel.Controls.Add(this.label7);
            this.ExportPanel.Location = new System.Drawing.Point(48, 112);
            this.ExportPanel.Name = "ExportPanel";
            this.ExportPanel.Size = new System.Drawing.Size(280, 32);
            this.ExportPanel.TabIndex = 23;
            // 
            // pathbutton
            // 
            this.pathbutton.Location = new System.Drawing.Point(248, 4);
            this.pathbutton.Name = "pathbutton";
            this.pathbutton.Size = new System.Drawing.Size(32, 23);
            this.pathbutton.TabIndex = 9;
            this.pathbutton.Text = "…";
            this.pathbutton.UseVisualStyleBackColor = true;
            this.pathbutton.Click += new System.EventHandler(this.pathbutton_Click);
            // 
            // XmlSavePath
            // 
            this.XmlSavePath.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.XmlSavePath.Location = new System.Drawing.Point(72, 4);
            this.XmlSavePath.MaxLength = 18;
            this.XmlSavePath.Name = "XmlSavePath";
            this.XmlSavePath.Size = new System.Drawing.Size(176, 21);
            this.XmlSavePath.TabIndex = 8;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "输出路径：";
            // 
            // CheckPanel
            // 
            this.CheckPanel.Controls.Add(this.bgdCheck);
            this.CheckPanel.Controls.Add(this.noticeCheck);
            this.CheckPanel.Controls.Add(this.consignContractCheck);
            this.CheckPanel.Controls.Add(this.bgdhwsbCheck);
            this.CheckPanel.Location = new System.Drawing.Point(8, 120);
            this.CheckPanel.Name = "CheckPanel";
            this.CheckPanel.Size = new System.Drawing.Size(392, 16);
            this.CheckPanel.TabIndex = 22;
            this.CheckPanel.Visible = false;
            // 
            // bgdCheck
            // 
            this.bgdCheck.AutoSize = true;
            this.bgdCheck.Enabled = false;
            this.bgdCheck.Location = new System.Drawing.Point(0, 0);
            this.bgdCheck.Name = "bgdCheck";
            this.bgdCheck.Size = new System.Drawing.Size(78, 16);
            this.bgdCheck.TabIndex = 14;
            this.bgdCheck.Text = "报关单PDF";
            this.bgdCheck.UseVisualStyleBackColor = true;
            // 
            // noticeCheck
            // 
            this.noticeCheck.AutoSize = true;
            this.noticeCheck.Enabled = false;
            this.noticeCheck.Location = new System.Drawing.Point(184, 0);
            this.noticeCheck.Name = "noticeCheck";
            this.noticeCheck.Size = new System.Drawing.Size(102, 16);
            this.noticeCheck.TabIndex = 15;
            this.noticeCheck.Text = "放行通知单PDF";
            this.noticeCheck.UseVisualStyleBackColor = true;
            // 
            // consignContractCheck
            // 
            this.consignContractCheck.AutoSize = true;
            this.consignContractCheck.Enabled = false;
            this.consignContractCheck.Location = new System.Drawing.Point(80, 0);
            this.consignContractCheck.Name = "consignContractCheck";
            this.consignContractCheck.Size = new System.Drawing.Size(96, 16);
            this.consignContractCheck.TabIndex = 20;
            this.consignContractCheck.Text = "委托报关协议";
            this.consignContractCheck.UseVisualStyleBackColor = true;
            // 
            // bgdhwsbCheck
            // 
            this.bgdhwsbCheck.AutoSize = true;
            this.bgdhwsbCheck.Enabled = false;
            this.bgdhwsbCheck.Location = new System.Drawing.Point(288, 0);
            this.bgdhwsbCheck.Name = "bgdhwsbCheck";
            this.bgdhwsbCheck.Size = new System.Drawing.Size(102, 16);
            this.bgdhwsbCheck.TabIndex = 16;
            this.bgdhwsbCheck.Text = "横版报关单PDF";
            this.bgdhwsbCheck.UseVisualStyleBackColor = true;
            // 
            // DataType
            // 
            this.DataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DataType.FormattingEnabled = true;
            this.DataType.Location = new System.Drawing.Point(328, 52);
            this.DataType.Name = "DataType";
            this.DataType.Size = new System.Drawing.Size(64, 20);
            this.DataType.TabIndex = 21;
            // 
            // Rate
            // 
            this.Rate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Rate.FormattingEnabled = true;
            this.Rate.Items.AddRange(new object[] {
            "30",
            "15",
            "7",
            "5",
            "3",
            "2",
            "1"});
            this.Rate.Location = new System.Drawing.Point(352, 16);
            this.Rate.Name = "Rate";
            this.Rate.Size = new System.Drawing.Size(40, 20);
            this.Rate.TabIndex = 19;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(312, 20);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 12);
            this.label15.TabIndex = 18;
            this.label15.Text = "周期：";
            // 
            // DownloadModePanel
            // 
            this.DownloadModePanel.Controls.Add(this.DataModeRadio2);
            this.DownloadModePanel.Controls.Add(this.DataModeRadio1);
            this.DownloadModePanel.Controls.Add(this.label14);
            this.DownloadModePanel.Location = new System.Drawing.Point(51, 72);
            this.DownloadModePanel.Name = "DownloadModePanel";
            this.DownloadModePanel.Size = new System.Drawing.Size(277, 44);
            this.DownloadModePanel.TabIndex = 17;
            // 
            // DataModeRadio2
            // 
            this.DataModeRadio2.AutoSize = true;
            this.DataModeRadio2.Location = new System.Drawing.Point(181, 14);
            this.DataModeRadio2.Name = "DataModeRadio2";
            this.DataModeRadio2.Size = new System.Drawing.Size(95, 16);
            this.DataModeRadio2.TabIndex = 6;
            this.DataModeRadio2.TabStop = true;
            this.DataModeRadio2.Text = "数据模式(慢)";
            this.DataModeRadio2.UseVisualStyleBackColor = true;
            // 
            // DataModeRadio1
            // 
            this.DataModeRadio1.AutoSize = true;
            this.DataModeRadio1.Checked = true;
            this.DataModeRadio1.Location = new System.Drawing.Point(69, 14);
            this.DataModeRadio1.Name = "DataModeRadio1";
            this.DataModeRadio1.Size = new System.Drawing.Size(95, 16);
            this.DataModeRadio1.TabIndex = 7;
            this.DataModeRadio1.TabStop = true;
            this.DataModeRadio1.Text = "文件模式(快)";
            this.DataModeRadio1.UseVisualStyleBackColor = true;
            this.DataModeRadio1.CheckedChanged += new System.EventHandler(this.DataModeRadio_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 15);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 5;
            this.label14.Text = "下载模式：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.VersionRadio2);
            this.panel1.Controls.Add(this.VersionRadio1);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Location = new System.Drawing.Point(51, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(277, 40);
            this.panel1.TabIndex = 5;
            // 
            // VersionRadio2
            // 
            this.VersionRadio2.AutoSize = true;
            this.VersionRadio2.Location = new System.Drawing.Point(181, 14);
            this.VersionRadio2.Name = "VersionRadio2";
            this.VersionRadio2.Size = new System.Drawing.Size(95, 16);
            this.VersionRadio2.TabIndex = 6;
            this.VersionRadio2.TabStop = true;
            this.VersionRadio2.Text = "单一窗口系统";
            this.VersionRadio2.UseVisualStyleBackColor = true;
            this.VersionRadio2.CheckedChanged += new System.EventHandler(this.VersionRadio_CheckedChanged);
            // 
            // VersionRadio1
            // 
            this.VersionRadio1.AutoSize = true;
            this.VersionRadio1.Checked = true;
            this.VersionRadio1.Location = new System.Drawing.Point(69, 14);
            this.VersionRadio1.Name = "VersionRadio1";
            this.VersionRadio1.Size = new System.Drawing.Size(95, 16);
            this.VersionRadio1.TabIndex = 7;
            this.VersionRadio1.TabStop = true;
            this.VersionRadio1.Text = "电子口岸系统";
            this.VersionRadio1.UseVisualStyleBackColor = true;
            this.VersionRadio1.CheckedChanged += new System.EventHandler(this.VersionRadio_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "数据来源：";
            // 
            // BgdDataRadio1
            // 
            this.BgdDataRadio1.AutoSize = true;
            this.BgdDataRadio1.Checked = true;
            this.BgdDataRadio1.Location = new System.Drawing.Point(120, 8);
            this.BgdDataRadio1.Name = "BgdDataRadio1";
            this.BgdDataRadio1.Size = new System.Drawing.Size(83, 16);
            this.BgdDataRadio1.TabIndex = 4;
            this.BgdDataRadio1.TabStop = true;
            this.BgdDataRadio1.Text = "出口报关单";
            this.BgdDataRadio1.UseVisualStyleBackColor = true;
            this.BgdDataRadio1.Visible = false;
            this.BgdDataRadio1.CheckedChanged += new System.EventHandler(this.BgdDataRadio1_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(56, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 3;
            this.label11.Text = "数据类型：";
            this.label11.Visible = false;
            // 
            // EndDate
            // 
            this.EndDate.CustomFormat = "yyyy-MM-dd";
            this.EndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndDate.Location = new System.Drawing.Point(224, 16);
            this.EndDate.Name = "EndDate";
            this.EndDate.Size = new System.Drawing.Size(80, 21);
            this.EndDate.TabIndex = 1;
            this.EndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // StartDate
            // 
            this.StartDate.CustomFormat = "yyyy-MM-dd";
            this.StartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartDate.Location = new System.Drawing.Point(120, 16);
            this.StartDate.Name = "StartDate";
            this.StartDate.Size = new System.Drawing.Size(80, 21);
            this.StartDate.TabIndex = 0;
            this.StartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(204, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "至";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(56, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "出口日期：";
            // 
            // BgdDataRadio2
            // 
            this.BgdDataRadio2.AutoSize = true;
            this.BgdDataRadio2.Location = new System.Drawing.Point(232, 8);
            this.BgdDataRadio2.Name = "BgdDataRadio2";
            this.BgdDataRadio2.Size = new System.Drawing.Size(83, 16);
            this.BgdDataRadio2.TabIndex = 4;
            this.BgdDataRadio2.TabStop = true;
            this.BgdDataRadio2.Text = "进口报关单";
            this.BgdDataRadio2.UseVisualStyleBackColor = true;
            this.BgdDataRadio2.Visible = false;
            this.BgdDataRadio2.CheckedChanged += new System.EventHandler(this.BgdDataRadio1_CheckedChanged);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.DataSourceRadio2);
            this.tabPage8.Controls.Add(this.DataSourceRadio1);
            this.tabPage8.Controls.Add(this.label12);
            this.tabPage8.Controls.Add(this.GSEndDate);
            this.tabPage8.Controls.Add(this.GSStartDate);
            this.tabPage8.Controls.Add(this.label9);
            this.tabPage8.Controls.Add(this.label10);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(424, 286);
            this.tabPage8.TabIndex = 1;
            this.tabPage8.Text = "云端服务器数据";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // DataSourceRadio2
            // 
            this.DataSourceRadio2.AutoSize = true;
            this.DataSourceRadio2.Location = new System.Drawing.Point(240, 96);
            this.DataSourceRadio2.Name = "DataSourceRadio2";
            this.DataSourceRadio2.Size = new System.Drawing.Size(83, 16);
            this.DataSourceRadio2.TabIndex = 13;
            this.DataSourceRadio2.Text = "云单证数据";
            this.DataSourceRadio2.UseVisualStyleBackColor = true;
            // 
            // DataSourceRadio1
            // 
            this.DataSourceRadio1.AutoSize = true;
            this.DataSourceRadio1.Checked = true;
            this.DataSourceRadio1.Location = new System.Drawing.Point(128, 96);
            this.DataSourceRadio1.Name = "DataSourceRadio1";
            this.DataSourceRadio1.Size = new System.Drawing.Size(83, 16);
            this.DataSourceRadio1.TabIndex = 14;
            this.DataSourceRadio1.TabStop = true;
            this.DataSourceRadio1.Text = "服务器数据";
            this.DataSourceRadio1.UseVisualStyleBackColor = true;
            this.DataSourceRadio1.CheckedChanged += new System.EventHandler(this.DataSourceRadio1_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(64, 97);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 12;
            this.label12.Text = "数 据 源：";
            // 
            // GSEndDate
            // 
            this.GSEndDate.CustomFormat = "yyyy-MM-dd";
            this.GSEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.GSEndDate.Location = new System.Drawing.Point(240, 128);
            this.GSEndDate.Name = "GSEndDate";
            this.GSEndDate.Size = new System.Drawing.Size(88, 21);
            this.GSEndDate.TabIndex = 4;
            this.GSEndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // GSStartDate
            // 
            this.GSStartDate.CustomFormat = "yyyy-MM-dd";
            this.GSStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.GSStartDate.Location = new System.Drawing.Point(128, 128);
            this.GSStartDate.Name = "GSStartDate";
            this.GSStartDate.Size = new System.Drawing.Size(88, 21);
            this.GSStartDate.TabIndex = 3;
            this.GSStartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(220, 132);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "至";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(64, 132);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "出口日期：";
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.DlzmEndDate);
            this.tabPage9.Controls.Add(this.DlzmStartDate);
            this.tabPage9.Controls.Add(this.label16);
            this.tabPage9.Controls.Add(this.label17);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(424, 286);
            this.tabPage9.TabIndex = 5;
            this.tabPage9.Text = "代理证明数据";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // DlzmEndDate
            // 
            this.DlzmEndDate.CustomFormat = "yyyy-MM-dd";
            this.DlzmEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DlzmEndDate.Location = new System.Drawing.Point(240, 128);
            this.DlzmEndDate.Name = "DlzmEndDate";
            this.DlzmEndDate.Size = new System.Drawing.Size(88, 21);
            this.DlzmEndDate.TabIndex = 8;
            this.DlzmEndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // DlzmStartDate
            // 
            this.DlzmStartDate.CustomFormat = "yyyy-MM-dd";
            this.DlzmStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DlzmStartDate.Location = new System.Drawing.Point(128, 128);
            this.DlzmStartDate.Name = "DlzmStartDate";
            this.DlzmStartDate.Size = new System.Drawing.Size(88, 21);
            this.DlzmStartDate.TabIndex = 7;
            this.DlzmStartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(220, 132);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(17, 12);
            this.label16.TabIndex = 10;
            this.label16.Text = "至";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(64, 132);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 12);
            this.label17.TabIndex = 9;
            this.label17.Text = "出口日期：";
            // 
            // cancelbutton
            // 
            this.cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelbutton.Location = new System.Drawing.Point(400, 368);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new System.Drawing.Size(64, 24);
            this.cancelbutton.TabIndex = 2;
            this.cancelbutton.Text = "取消";
            this.cancelbutton.UseVisualStyleBackColor = true;
            // 
            // downloadbutton
            // 
            this.downloadbutton.Location = new System.Drawing.Point(328, 368);
            this.downloadbutton.Name = "downloadbutton";
            this.downloadbutton.Size = new System.Drawing.Size(64, 24);
            this.downloadbutton.TabIndex = 1;
            this.downloadbutton.Text = "下载";
            this.downloadbutton.UseVisualStyleBackColor = true;
            this.downloadbutton.Click += new System.EventHandler(this.downloadbutton_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(232, 368);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(75, 23);
            this.button8.TabIndex = 4;
            this.button8.Text = "下载测试";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Visible = false;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(16, 360);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(220, 21);
            this.textBox2.TabIndex = 8;
            this.textBox2.Visible = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(8, 376);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(137, 12);
            this.linkLabel1.TabIndex = 9;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "下载电子口岸客户端控件";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // BgdDownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelbutton;
            this.ClientSize = new System.Drawing.Size(473, 401);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.downloadbutton);
            this.Controls.Add(this.cancelbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BgdDownloadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报关单数据下载";
            this.Load += new System.EventHandler(this.BgdDownloadForm_Load);
            this.Activated += new System.EventHandler(this.BgdDownloadForm_Activated);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabControl3.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.tabControl4.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox1)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox2)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ExportPanel.ResumeLayout(false);
            this.ExportPanel.PerformLayout();
            this.CheckPanel.ResumeLayout(false);
            this.CheckPanel.PerformLayout();
            this.DownloadModePanel.ResumeLayout(false);
            this.DownloadModePanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
