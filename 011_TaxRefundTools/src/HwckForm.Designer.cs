namespace TaxRefundTools
{
    partial class HwckForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HwckForm));
            this.bsm = new JalteRel.WinForm.ComboBox();
            this.dzbq_flag = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.note = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.inv_no = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.hgdjc_no = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ss_year = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.jxs_date = new System.Windows.Forms.DateTimePicker();
            this.usd_hl = new JalteRel.WinForm.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.yb_hl = new JalteRel.WinForm.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.BgdTable = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader42 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader45 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.label13 = new System.Windows.Forms.Label();
            this.cmcode = new JalteRel.WinForm.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.sb_flag = new JalteRel.WinForm.ComboBox();
            this.quickPanel = new System.Windows.Forms.Panel();
            this.ScanCode = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.hzTable = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader39 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader43 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader44 = new System.Windows.Forms.ColumnHeader();
            this.dlzm_no = new System.Windows.Forms.TextBox();
            this.hxd_no = new System.Windows.Forms.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.bgd_no = new System.Windows.Forms.TextBox();
            this.qnt = new JalteRel.WinForm.TextBox();
            this.yb_amt = new JalteRel.WinForm.TextBox();
            this.ywlx = new JalteRel.WinForm.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.FindType = new System.Windows.Forms.ComboBox();
            this.FindButton = new System.Windows.Forms.Button();
            this.FindValue = new System.Windows.Forms.TextBox();
            this.HwckhzTable = new System.Windows.Forms.ListView();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.HwckTable = new System.Windows.Forms.ListView();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader35 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader36 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader37 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader38 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.lj_date = new System.Windows.Forms.DateTimePicker();
            this.bicode = new JalteRel.WinForm.ComboBox();
            this.bf_amt = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.yf_amt = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cjname = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.kjCheck = new System.Windows.Forms.CheckBox();
            this.ScanCodeTimer = new System.Windows.Forms.Timer(this.components);
            this.wxScanCheck = new System.Windows.Forms.CheckBox();
            this.ewmPanel = new System.Windows.Forms.Panel();
            this.ewmImage = new System.Windows.Forms.PictureBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.quickPanel.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.ewmPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ewmImage)).BeginInit();
            this.SuspendLayout();
            // 
            // bsm
            // 
            this.bsm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bsm.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.bsm.DropDownWidth = 300;
            this.bsm.FormattingEnabled = true;
            this.bsm.Location = new System.Drawing.Point(200, 8);
            this.bsm.MinMatchLength = 0;
            this.bsm.Name = "bsm";
            this.bsm.ShowTextStyle = JalteRel.WinForm.ShowTextType.Code;
            this.bsm.Size = new System.Drawing.Size(176, 20);
            this.bsm.SpaceLength = 5;
            this.bsm.TabIndex = 1;
            this.bsm.Wildcard = "*";
            this.bsm.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler(this.bsm_TextItemChanged);
            this.bsm.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bsm_SelectedItemChanged);
            this.bsm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bsm_KeyDown);
            this.bsm.TextChanged += new System.EventHandler(this.bsm_TextChanged);
            // 
            // dzbq_flag
            // 
            this.dzbq_flag.Enabled = false;
            this.dzbq_flag.Location = new System.Drawing.Point(600, 72);
            this.dzbq_flag.MaxLength = 2;
            this.dzbq_flag.Name = "dzbq_flag";
            this.dzbq_flag.Size = new System.Drawing.Size(152, 21);
            this.dzbq_flag.TabIndex = 13;
            this.dzbq_flag.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.dzbq_flag.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            this.dzbq_flag.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dzbq_flag_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(512, 76);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 12;
            this.label9.Text = "单证不齐标志：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(124, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "报关单编号：";
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point(600, 200);
            this.note.MaxLength = 50;
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(152, 21);
            this.note.TabIndex = 23;
            this.note.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.note.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(560, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 22;
            this.label7.Text = "备注：";
            // 
            // inv_no
            // 
            this.inv_no.Location = new System.Drawing.Point(200, 72);
            this.inv_no.MaxLength = 30;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new System.Drawing.Size(176, 21);
            this.inv_no.TabIndex = 11;
            this.inv_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.inv_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(112, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "出口发票号码：";
            // 
            // hgdjc_no
            // 
            this.hgdjc_no.Location = new System.Drawing.Point(200, 104);
            this.hgdjc_no.MaxLength = 20;
            this.hgdjc_no.Name = "hgdjc_no";
            this.hgdjc_no.Size = new System.Drawing.Size(176, 21);
            this.hgdjc_no.TabIndex = 15;
            this.hgdjc_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.hgdjc_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(100, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "进料登记册号码：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(524, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "记销售日期：";
            // 
            // ss_year
            // 
            this.ss_year.Location = new System.Drawing.Point(336, 40);
            this.ss_year.MaxLength = 4;
            this.ss_year.Name = "ss_year";
            this.ss_year.Size = new System.Drawing.Size(40, 21);
            this.ss_year.TabIndex = 7;
            this.ss_year.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.ss_year.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(261, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "所属期标识：";
            // 
            // sb_ym
            // 
            this.sb_ym.Location = new System.Drawing.Point(200, 40);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(48, 21);
            this.sb_ym.TabIndex = 5;
            this.sb_ym.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.sb_ym.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(136, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "申报年月：";
            // 
            // jxs_date
            // 
            this.jxs_date.CustomFormat = "yyyy-MM-dd";
            this.jxs_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.jxs_date.Location = new System.Drawing.Point(600, 40);
            this.jxs_date.Name = "jxs_date";
            this.jxs_date.Size = new System.Drawing.Size(152, 21);
            this.jxs_date.TabIndex = 9;
            this.jxs_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.jxs_date.ValueChanged += new System.EventHandler(this.jxs_date_ValueChanged);
            this.jxs_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // usd_hl
            // 
            this.usd_hl.FormatString = "0.00000";
            this.usd_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.usd_hl.Location = new System.Drawing.Point(200, 200);
            this.usd_hl.Name = "usd_hl";
            this.usd_hl.Size = new System.Drawing.Size(176, 21);
            this.usd_hl.TabIndex = 21;
            this.usd_hl.Text = "0";
            this.usd_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.usd_hl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.usd_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(136, 204);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 20;
            this.label10.Text = "美元汇率：";
            // 
            // yb_hl
            // 
            this.yb_hl.FormatString = "0.00000";
            this.yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_hl.Location = new System.Drawing.Point(600, 168);
            this.yb_hl.Name = "yb_hl";
            this.yb_hl.Size = new System.Drawing.Size(152, 21);
            this.yb_hl.TabIndex = 19;
            this.yb_hl.Text = "0";
            this.yb_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.yb_hl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.yb_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(536, 172);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 18;
            this.label11.Text = "原币汇率：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(824, 560);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 27;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(640, 560);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 25;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(752, 560);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 26;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(136, 172);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 16;
            this.label12.Text = "原币币别：";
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
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader7,
            this.columnHeader2,
            this.columnHeader45,
            this.columnHeader13,
            this.columnHeader26,
            this.columnHeader27});
            this.BgdTable.FullRowSelect = true;
            this.BgdTable.GridLines = true;
            this.BgdTable.HideSelection = false;
            this.BgdTable.Location = new System.Drawing.Point(8, 8);
            this.BgdTable.MultiSelect = false;
            this.BgdTable.Name = "BgdTable";
            this.BgdTable.Size = new System.Drawing.Size(856, 224);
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
            this.columnHeader1.Text = "报关单号码";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader41
            // 
            this.columnHeader41.Text = "核销单号码";
            this.columnHeader41.Width = 75;
            // 
            // columnHeader42
            // 
            this.columnHeader42.Text = "代理证明号码";
            this.columnHeader42.Width = 85;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "商品代码";
            this.columnHeader6.Width = 80;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "商品名称";
            this.columnHeader10.Width = 140;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "单位";
            this.columnHeader11.Width = 50;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "数量";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "原币金额";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 90;
            // 
            // columnHeader45
            // 
            this.columnHeader45.Text = "人民币金额";
            this.columnHeader45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader45.Width = 90;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "退税标志";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "业务代码";
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "业务类型名称";
            this.columnHeader27.Width = 85;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(536, 12);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "出口日期：";
            // 
            // cmcode
            // 
            this.cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new System.Drawing.Point(320, 40);
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Code;
            this.cmcode.Size = new System.Drawing.Size(96, 20);
            this.cmcode.SpaceLength = 5;
            this.cmcode.TabIndex = 1;
            this.cmcode.Visible = false;
            this.cmcode.Wildcard = "*";
            this.cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmcode_SelectedItemChanged);
            this.cmcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(8, 232);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(880, 320);
            this.tabControl1.TabIndex = 24;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.sb_flag);
            this.tabPage1.Controls.Add(this.quickPanel);
            this.tabPage1.Controls.Add(this.hzTable);
            this.tabPage1.Controls.Add(this.dlzm_no);
            this.tabPage1.Controls.Add(this.hxd_no);
            this.tabPage1.Controls.Add(this.button7);
            this.tabPage1.Controls.Add(this.button8);
            this.tabPage1.Controls.Add(this.bgd_no);
            this.tabPage1.Controls.Add(this.qnt);
            this.tabPage1.Controls.Add(this.yb_amt);
            this.tabPage1.Controls.Add(this.ywlx);
            this.tabPage1.Controls.Add(this.cmcode);
            this.tabPage1.Controls.Add(this.BgdTable);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(872, 294);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "出口明细";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // sb_flag
            // 
            this.sb_flag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sb_flag.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.sb_flag.FormattingEnabled = true;
            this.sb_flag.Location = new System.Drawing.Point(616, 80);
            this.sb_flag.MinMatchLength = 0;
            this.sb_flag.Name = "sb_flag";
            this.sb_flag.ShowTextStyle = JalteRel.WinForm.ShowTextType.Code;
            this.sb_flag.Size = new System.Drawing.Size(48, 20);
            this.sb_flag.SpaceLength = 5;
            this.sb_flag.TabIndex = 65;
            this.sb_flag.Visible = false;
            this.sb_flag.Wildcard = "*";
            this.sb_flag.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.sb_flag_SelectedItemChanged);
            this.sb_flag.Items.Add(0, "免税", "");
            this.sb_flag.Items.Add(1, "退税", "");
            this.sb_flag.Items.Add(2, "征税", "");
            // 
            // quickPanel
            // 
            this.quickPanel.Controls.Add(this.ScanCode);
            this.quickPanel.Controls.Add(this.label20);
            this.quickPanel.Location = new System.Drawing.Point(152, 264);
            this.quickPanel.Name = "quickPanel";
            this.quickPanel.Size = new System.Drawing.Size(712, 21);
            this.quickPanel.TabIndex = 64;
            this.quickPanel.Visible = false;
            // 
            // ScanCode
            // 
            this.ScanCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ScanCode.Location = new System.Drawing.Point(88, 0);
            this.ScanCode.Name = "ScanCode";
            this.ScanCode.Size = new System.Drawing.Size(624, 21);
            this.ScanCode.TabIndex = 63;
            this.ScanCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScanCode_KeyDown);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 4);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 12);
            this.label20.TabIndex = 55;
            this.label20.Text = "快速录入区：";
            // 
            // hzTable
            // 
            this.hzTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader12,
            this.columnHeader14,
            this.columnHeader39,
            this.columnHeader46,
            this.columnHeader40,
            this.columnHeader43,
            this.columnHeader44});
            this.hzTable.FullRowSelect = true;
            this.hzTable.GridLines = true;
            this.hzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.hzTable.HideSelection = false;
            this.hzTable.Location = new System.Drawing.Point(8, 232);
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
            this.columnHeader3.Text = "报关单号码";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "核销单号码";
            this.columnHeader4.Width = 75;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "代理证明号码";
            this.columnHeader5.Width = 85;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "商品代码";
            this.columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "商品名称";
            this.columnHeader9.Width = 140;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "单位";
            this.columnHeader12.Width = 50;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "数量";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 90;
            // 
            // columnHeader39
            // 
            this.columnHeader39.Text = "原币金额";
            this.columnHeader39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader39.Width = 90;
            // 
            // columnHeader46
            // 
            this.columnHeader46.Text = "人民币金额";
            this.columnHeader46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader46.Width = 90;
            // 
            // columnHeader40
            // 
            this.columnHeader40.Text = "退税标志";
            this.columnHeader40.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader43
            // 
            this.columnHeader43.Text = "业务代码";
            // 
            // columnHeader44
            // 
            this.columnHeader44.Text = "业务类型名称";
            this.columnHeader44.Width = 85;
            // 
            // dlzm_no
            // 
            this.dlzm_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dlzm_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dlzm_no.Location = new System.Drawing.Point(248, 40);
            this.dlzm_no.MaxLength = 20;
            this.dlzm_no.Name = "dlzm_no";
            this.dlzm_no.Size = new System.Drawing.Size(80, 14);
            this.dlzm_no.TabIndex = 40;
            this.dlzm_no.Visible = false;
            this.dlzm_no.TextChanged += new System.EventHandler(this.dlzm_no_TextChanged);
            this.dlzm_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // hxd_no
            // 
            this.hxd_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hxd_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hxd_no.Location = new System.Drawing.Point(168, 40);
            this.hxd_no.MaxLength = 10;
            this.hxd_no.Name = "hxd_no";
            this.hxd_no.Size = new System.Drawing.Size(80, 14);
            this.hxd_no.TabIndex = 39;
            this.hxd_no.Visible = false;
            this.hxd_no.TextChanged += new System.EventHandler(this.hxd_no_TextChanged);
            this.hxd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(80, 264);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(64, 24);
            this.button7.TabIndex = 38;
            this.button7.Text = "删除行";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(8, 264);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(64, 24);
            this.button8.TabIndex = 37;
            this.button8.Text = "插入行";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // bgd_no
            // 
            this.bgd_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.bgd_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.bgd_no.Location = new System.Drawing.Point(16, 40);
            this.bgd_no.MaxLength = 21;
            this.bgd_no.Name = "bgd_no";
            this.bgd_no.Size = new System.Drawing.Size(136, 14);
            this.bgd_no.TabIndex = 32;
            this.bgd_no.Visible = false;
            this.bgd_no.TextChanged += new System.EventHandler(this.bgd_no_TextChanged);
            this.bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // qnt
            // 
            this.qnt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.qnt.FormatString = "0.0000";
            this.qnt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.qnt.Location = new System.Drawing.Point(448, 40);
            this.qnt.Name = "qnt";
            this.qnt.Size = new System.Drawing.Size(80, 14);
            this.qnt.TabIndex = 30;
            this.qnt.Text = "0";
            this.qnt.TextType = JalteRel.WinForm.TextType.Number;
            this.qnt.Visible = false;
            this.qnt.TextChanged += new System.EventHandler(this.qnt_TextChanged);
            this.qnt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // yb_amt
            // 
            this.yb_amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.yb_amt.FormatString = "0.00";
            this.yb_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_amt.Location = new System.Drawing.Point(528, 40);
            this.yb_amt.Name = "yb_amt";
            this.yb_amt.Size = new System.Drawing.Size(88, 14);
            this.yb_amt.TabIndex = 31;
            this.yb_amt.Text = "0";
            this.yb_amt.TextType = JalteRel.WinForm.TextType.Number;
            this.yb_amt.Visible = false;
            this.yb_amt.TextChanged += new System.EventHandler(this.yb_amt_TextChanged);
            this.yb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // ywlx
            // 
            this.ywlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ywlx.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.ywlx.DropDownWidth = 250;
            this.ywlx.FormattingEnabled = true;
            this.ywlx.Location = new System.Drawing.Point(656, 32);
            this.ywlx.MinMatchLength = 0;
            this.ywlx.Name = "ywlx";
            this.ywlx.ShowTextStyle = JalteRel.WinForm.ShowTextType.Code;
            this.ywlx.Size = new System.Drawing.Size(96, 20);
            this.ywlx.SpaceLength = 5;
            this.ywlx.TabIndex = 4;
            this.ywlx.Visible = false;
            this.ywlx.Wildcard = "*";
            this.ywlx.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.ywlx_SelectedItemChanged);
            this.ywlx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            this.ywlx.Items.Add(0, "TSQY", "特殊区域");
            this.ywlx.Items.Add(0, "LMYCL", "列名原材料");
            this.ywlx.Items.Add(0, "DWYZ", "对外援助");
            this.ywlx.Items.Add(0, "DWCB", "对外承包");
            this.ywlx.Items.Add(0, "JWTZ", "境外投资");
            this.ywlx.Items.Add(0, "MSD", "免税店");
            this.ywlx.Items.Add(0, "ZB", "中标机电");
            this.ywlx.Items.Add(0, "JGW", "海洋结构物");
            this.ywlx.Items.Add(0, "WL", "外轮货物");
            this.ywlx.Items.Add(0, "HKSP", "航空食品");
            this.ywlx.Items.Add(0, "XLXP", "修理修配");
            this.ywlx.Items.Add(0, "SDQ", "水电气");
            this.ywlx.Items.Add(0, "GCSB", "采购国产设备");
            this.ywlx.Items.Add(0, "BSQ", "保税区");
            this.ywlx.Items.Add(0, "BM", "边境贸易");
            this.ywlx.Items.Add(0, "KJ", "跨境贸易");
            this.ywlx.Items.Add(0, "STZC", "视同自产");
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.FindType);
            this.tabPage2.Controls.Add(this.FindButton);
            this.tabPage2.Controls.Add(this.FindValue);
            this.tabPage2.Controls.Add(this.HwckhzTable);
            this.tabPage2.Controls.Add(this.HwckTable);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(872, 294);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "冲减出口明细";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(552, 8);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(80, 24);
            this.button6.TabIndex = 5;
            this.button6.Text = "清除选择";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(464, 8);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(80, 24);
            this.button5.TabIndex = 4;
            this.button5.Text = "选择反选";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(376, 8);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 24);
            this.button3.TabIndex = 3;
            this.button3.Text = "选择所有";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // FindType
            // 
            this.FindType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FindType.FormattingEnabled = true;
            this.FindType.Items.AddRange(new object[] {
            "报关单号码",
            "核销单号码",
            "出口发票号码"});
            this.FindType.Location = new System.Drawing.Point(8, 8);
            this.FindType.Name = "FindType";
            this.FindType.Size = new System.Drawing.Size(104, 20);
            this.FindType.TabIndex = 0;
            // 
            // FindButton
            // 
            this.FindButton.Location = new System.Drawing.Point(304, 8);
            this.FindButton.Name = "FindButton";
            this.FindButton.Size = new System.Drawing.Size(64, 24);
            this.FindButton.TabIndex = 2;
            this.FindButton.Text = "查询(&F)";
            this.FindButton.UseVisualStyleBackColor = true;
            this.FindButton.Click += new System.EventHandler(this.FindButton_Click);
            // 
            // FindValue
            // 
            this.FindValue.Location = new System.Drawing.Point(120, 8);
            this.FindValue.MaxLength = 21;
            this.FindValue.Name = "FindValue";
            this.FindValue.Size = new System.Drawing.Size(176, 21);
            this.FindValue.TabIndex = 1;
            // 
            // HwckhzTable
            // 
            this.HwckhzTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader23,
            this.columnHeader24,
            this.columnHeader28,
            this.columnHeader29,
            this.columnHeader30,
            this.columnHeader31,
            this.columnHeader32,
            this.columnHeader33,
            this.columnHeader19,
            this.columnHeader34,
            this.columnHeader25});
            this.HwckhzTable.FullRowSelect = true;
            this.HwckhzTable.GridLines = true;
            this.HwckhzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.HwckhzTable.HideSelection = false;
            this.HwckhzTable.Location = new System.Drawing.Point(8, 264);
            this.HwckhzTable.MultiSelect = false;
            this.HwckhzTable.Name = "HwckhzTable";
            this.HwckhzTable.Scrollable = false;
            this.HwckhzTable.Size = new System.Drawing.Size(856, 21);
            this.HwckhzTable.SmallImageList = this.imageList1;
            this.HwckhzTable.TabIndex = 7;
            this.HwckhzTable.UseCompatibleStateImageBehavior = false;
            this.HwckhzTable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "原申报年月";
            this.columnHeader23.Width = 75;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "原序号";
            this.columnHeader24.Width = 50;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "出口日期";
            this.columnHeader28.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader28.Width = 75;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "出口发票号码";
            this.columnHeader29.Width = 85;
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "商品代码";
            this.columnHeader30.Width = 85;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "单位";
            this.columnHeader31.Width = 40;
            // 
            // columnHeader32
            // 
            this.columnHeader32.Text = "数量";
            this.columnHeader32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader32.Width = 90;
            // 
            // columnHeader33
            // 
            this.columnHeader33.Text = "原币金额";
            this.columnHeader33.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader33.Width = 90;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "原币汇率";
            this.columnHeader19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader19.Width = 70;
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "人民币金额";
            this.columnHeader34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader34.Width = 90;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "美元汇率";
            this.columnHeader25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader25.Width = 70;
            // 
            // HwckTable
            // 
            this.HwckTable.CheckBoxes = true;
            this.HwckTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader21,
            this.columnHeader20,
            this.columnHeader22,
            this.columnHeader35,
            this.columnHeader36,
            this.columnHeader37,
            this.columnHeader17,
            this.columnHeader38,
            this.columnHeader18});
            this.HwckTable.FullRowSelect = true;
            this.HwckTable.GridLines = true;
            this.HwckTable.HideSelection = false;
            this.HwckTable.Location = new System.Drawing.Point(8, 40);
            this.HwckTable.MultiSelect = false;
            this.HwckTable.Name = "HwckTable";
            this.HwckTable.Size = new System.Drawing.Size(856, 224);
            this.HwckTable.TabIndex = 6;
            this.HwckTable.UseCompatibleStateImageBehavior = false;
            this.HwckTable.View = System.Windows.Forms.View.Details;
            this.HwckTable.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.HwckTable_ItemChecked);
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "原申报年月";
            this.columnHeader15.Width = 75;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "原序号";
            this.columnHeader16.Width = 50;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "出口日期";
            this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader21.Width = 75;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "出口发票号码";
            this.columnHeader20.Width = 85;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "商品代码";
            this.columnHeader22.Width = 85;
            // 
            // columnHeader35
            // 
            this.columnHeader35.Text = "单位";
            this.columnHeader35.Width = 40;
            // 
            // columnHeader36
            // 
            this.columnHeader36.Text = "数量";
            this.columnHeader36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader36.Width = 90;
            // 
            // columnHeader37
            // 
            this.columnHeader37.Text = "原币金额";
            this.columnHeader37.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader37.Width = 90;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "原币汇率";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 70;
            // 
            // columnHeader38
            // 
            this.columnHeader38.Text = "人民币金额";
            this.columnHeader38.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader38.Width = 90;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "美元汇率";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader18.Width = 70;
            // 
            // lj_date
            // 
            this.lj_date.CustomFormat = "yyyy-MM-dd";
            this.lj_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.lj_date.Location = new System.Drawing.Point(600, 8);
            this.lj_date.Name = "lj_date";
            this.lj_date.Size = new System.Drawing.Size(152, 21);
            this.lj_date.TabIndex = 3;
            this.lj_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.lj_date.ValueChanged += new System.EventHandler(this.lj_date_ValueChanged);
            this.lj_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // bicode
            // 
            this.bicode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bicode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.bicode.DropDownWidth = 176;
            this.bicode.FormattingEnabled = true;
            this.bicode.Location = new System.Drawing.Point(200, 168);
            this.bicode.MinMatchLength = 0;
            this.bicode.Name = "bicode";
            this.bicode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Name;
            this.bicode.Size = new System.Drawing.Size(176, 20);
            this.bicode.SpaceLength = 5;
            this.bicode.TabIndex = 17;
            this.bicode.Wildcard = "*";
            this.bicode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bicode_SelectedItemChanged);
            this.bicode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bicode_KeyDown);
            // 
            // bf_amt
            // 
            this.bf_amt.Location = new System.Drawing.Point(600, 136);
            this.bf_amt.MaxLength = 9;
            this.bf_amt.Name = "bf_amt";
            this.bf_amt.ReadOnly = true;
            this.bf_amt.Size = new System.Drawing.Size(152, 21);
            this.bf_amt.TabIndex = 41;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(548, 140);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 40;
            this.label17.Text = "保险费：";
            // 
            // yf_amt
            // 
            this.yf_amt.Location = new System.Drawing.Point(200, 136);
            this.yf_amt.MaxLength = 9;
            this.yf_amt.Name = "yf_amt";
            this.yf_amt.ReadOnly = true;
            this.yf_amt.Size = new System.Drawing.Size(176, 21);
            this.yf_amt.TabIndex = 39;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(160, 140);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 12);
            this.label16.TabIndex = 38;
            this.label16.Text = "运费：";
            // 
            // cjname
            // 
            this.cjname.Location = new System.Drawing.Point(600, 104);
            this.cjname.MaxLength = 9;
            this.cjname.Name = "cjname";
            this.cjname.ReadOnly = true;
            this.cjname.Size = new System.Drawing.Size(152, 21);
            this.cjname.TabIndex = 43;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(536, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 42;
            this.label6.Text = "成交方式：";
            // 
            // kjCheck
            // 
            this.kjCheck.AutoSize = true;
            this.kjCheck.Checked = true;
            this.kjCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kjCheck.Location = new System.Drawing.Point(12, 566);
            this.kjCheck.Name = "kjCheck";
            this.kjCheck.Size = new System.Drawing.Size(294, 16);
            this.kjCheck.TabIndex = 50;
            this.kjCheck.Text = "原币为人民币时自动添加跨境贸易业务类型代码(&K)";
            this.kjCheck.UseVisualStyleBackColor = true;
            // 
            // ScanCodeTimer
            // 
            this.ScanCodeTimer.Interval = 3000;
            this.ScanCodeTimer.Tick += new System.EventHandler(this.ScanCodeTimer_Tick);
            // 
            // wxScanCheck
            // 
            this.wxScanCheck.AutoSize = true;
            this.wxScanCheck.Location = new System.Drawing.Point(316, 566);
            this.wxScanCheck.Name = "wxScanCheck";
            this.wxScanCheck.Size = new System.Drawing.Size(138, 16);
            this.wxScanCheck.TabIndex = 51;
            this.wxScanCheck.Text = "开启微信扫码录入(&W)";
            this.wxScanCheck.UseVisualStyleBackColor = true;
            this.wxScanCheck.Visible = false;
            this.wxScanCheck.CheckedChanged += new System.EventHandler(this.wxScanCheck_CheckedChanged);
            // 
            // ewmPanel
            // 
            this.ewmPanel.BackColor = System.Drawing.Color.White;
            this.ewmPanel.Controls.Add(this.ewmImage);
            this.ewmPanel.Location = new System.Drawing.Point(312, 424);
            this.ewmPanel.Name = "ewmPanel";
            this.ewmPanel.Size = new System.Drawing.Size(136, 136);
            this.ewmPanel.TabIndex = 63;
            this.ewmPanel.Visible = false;
            // 
            // ewmImage
            // 
            this.ewmImage.Location = new System.Drawing.Point(10, 10);
            this.ewmImage.Name = "ewmImage";
            this.ewmImage.Size = new System.Drawing.Size(117, 117);
            this.ewmImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ewmImage.TabIndex = 60;
            this.ewmImage.TabStop = false;
            this.ewmImage.Visible = false;
            this.ewmImage.Click += new System.EventHandler(this.ewmImage_Click);
            // 
            // HwckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(897, 593);
            this.Controls.Add(this.ewmPanel);
            this.Controls.Add(this.wxScanCheck);
            this.Controls.Add(this.kjCheck);
            this.Controls.Add(this.cjname);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.bf_amt);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.yf_amt);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.bicode);
            this.Controls.Add(this.lj_date);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.yb_hl);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.usd_hl);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.jxs_date);
            this.Controls.Add(this.bsm);
            this.Controls.Add(this.dzbq_flag);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.note);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.hgdjc_no);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ss_year);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HwckForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "申报数据维护";
            this.Load += new System.EventHandler(this.Tssb_scForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Tssb_scForm_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.quickPanel.ResumeLayout(false);
            this.quickPanel.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ewmPanel.ResumeLayout(false);
            this.ewmPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ewmImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private JalteRel.WinForm.ComboBox bsm;
        private System.Windows.Forms.TextBox dzbq_flag;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox note;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox inv_no;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox hgdjc_no;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ss_year;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox sb_ym;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker jxs_date;
        private JalteRel.WinForm.TextBox usd_hl;
        private System.Windows.Forms.Label label10;
        private JalteRel.WinForm.TextBox yb_hl;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView BgdTable;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Label label13;
        private JalteRel.WinForm.ComboBox cmcode;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView HwckhzTable;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ColumnHeader columnHeader28;
        private System.Windows.Forms.ColumnHeader columnHeader29;
        private System.Windows.Forms.ColumnHeader columnHeader30;
        private System.Windows.Forms.ColumnHeader columnHeader31;
        private System.Windows.Forms.ColumnHeader columnHeader32;
        private System.Windows.Forms.ColumnHeader columnHeader33;
        private System.Windows.Forms.ColumnHeader columnHeader34;
        private System.Windows.Forms.ListView HwckTable;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader35;
        private System.Windows.Forms.ColumnHeader columnHeader36;
        private System.Windows.Forms.ColumnHeader columnHeader37;
        private System.Windows.Forms.ColumnHeader columnHeader38;
        private System.Windows.Forms.ComboBox FindType;
        private System.Windows.Forms.Button FindButton;
        private System.Windows.Forms.TextBox FindValue;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button3;
        private JalteRel.WinForm.ComboBox ywlx;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private JalteRel.WinForm.TextBox qnt;
        private JalteRel.WinForm.TextBox yb_amt;
        private System.Windows.Forms.TextBox bgd_no;
        private System.Windows.Forms.DateTimePicker lj_date;
        private System.Windows.Forms.ColumnHeader columnHeader41;
        private System.Windows.Forms.ColumnHeader columnHeader42;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.TextBox dlzm_no;
        private System.Windows.Forms.TextBox hxd_no;
        private JalteRel.WinForm.ComboBox bicode;
        private System.Windows.Forms.ListView hzTable;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader39;
        private System.Windows.Forms.ColumnHeader columnHeader40;
        private System.Windows.Forms.ColumnHeader columnHeader43;
        private System.Windows.Forms.ColumnHeader columnHeader44;
        private System.Windows.Forms.TextBox bf_amt;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox yf_amt;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox cjname;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ColumnHeader columnHeader45;
        private System.Windows.Forms.ColumnHeader columnHeader46;
        private System.Windows.Forms.CheckBox kjCheck;
        private System.Windows.Forms.Timer ScanCodeTimer;
        private System.Windows.Forms.CheckBox wxScanCheck;
        private System.Windows.Forms.Panel ewmPanel;
        private System.Windows.Forms.PictureBox ewmImage;
        private System.Windows.Forms.Panel quickPanel;
        private System.Windows.Forms.TextBox ScanCode;
        private System.Windows.Forms.Label label20;
        private JalteRel.WinForm.ComboBox sb_flag;
    }
}
