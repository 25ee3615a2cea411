namespace InvoiceAssistant.Business
{
    partial class CkfpForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CkfpForm));
            this.bsm = new JalteRel.WinForm.ComboBox();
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
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader45 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.label13 = new System.Windows.Forms.Label();
            this.cmcode = new JalteRel.WinForm.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dlzm_no = new System.Windows.Forms.TextBox();
            this.sb_flag = new JalteRel.WinForm.ComboBox();
            this.ggxh = new System.Windows.Forms.TextBox();
            this.swcmcode = new JalteRel.WinForm.ComboBox();
            this.hzTable = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader39 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader43 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader44 = new System.Windows.Forms.ColumnHeader();
            this.hgcmname = new System.Windows.Forms.TextBox();
            this.bgd_no = new System.Windows.Forms.TextBox();
            this.qnt = new JalteRel.WinForm.TextBox();
            this.yb_amt = new JalteRel.WinForm.TextBox();
            this.ywlx = new JalteRel.WinForm.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.sh_rmb_amt = new JalteRel.WinForm.TextBox();
            this.sh_stsh_rmb_amt = new JalteRel.WinForm.TextBox();
            this.sh_fjksfh_yy = new JalteRel.WinForm.TextBox();
            this.sh_fh_user = new JalteRel.WinForm.TextBox();
            this.sh_yb_amt = new JalteRel.WinForm.TextBox();
            this.sh_htsh_date = new System.Windows.Forms.DateTimePicker();
            this.sh_ht_no = new JalteRel.WinForm.TextBox();
            this.sh_date = new System.Windows.Forms.DateTimePicker();
            this.sh_bicode = new JalteRel.WinForm.ComboBox();
            this.sh_note = new JalteRel.WinForm.TextBox();
            this.sh_yb_hl = new JalteRel.WinForm.TextBox();
            this.sh_sh_yb_amt = new JalteRel.WinForm.TextBox();
            this.busicode = new JalteRel.WinForm.ComboBox();
            this.srpz_no = new JalteRel.WinForm.TextBox();
            this.sh_bgd_no = new JalteRel.WinForm.ComboBox();
            this.shhzTable = new System.Windows.Forms.ListView();
            this.columnHeader47 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader48 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader49 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader69 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader50 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader51 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader52 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader77 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader53 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader54 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader70 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader71 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader72 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader73 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader74 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader75 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader76 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader55 = new System.Windows.Forms.ColumnHeader();
            this.shTable = new System.Windows.Forms.ListView();
            this.columnHeader56 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader68 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader57 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader58 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader59 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader60 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader61 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader62 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader63 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader64 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader65 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader66 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader67 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader78 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader79 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader80 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader81 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader82 = new System.Windows.Forms.ColumnHeader();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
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
            this.label14 = new System.Windows.Forms.Label();
            this.gfnsrsbh = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.gfdzdh = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.gfyhzh = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.salesMan = new JalteRel.WinForm.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gfnsrmc = new JalteRel.WinForm.ComboBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.CkfpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TssbToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fpbz = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.AutoOutputCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoImportCheckBox = new System.Windows.Forms.CheckBox();
            this.gfnsrmcCheck = new System.Windows.Forms.CheckBox();
            this.CustomBzCheckBox = new System.Windows.Forms.CheckBox();
            this.jhfpl = new JalteRel.WinForm.TextBox();
            this.gngjmsycljg = new JalteRel.WinForm.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsm
            // 
            this.bsm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bsm.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.bsm.DropDownWidth = 300;
            this.bsm.FormattingEnabled = true;
            this.bsm.Location = new System.Drawing.Point(424, 32);
            this.bsm.MinMatchLength = 0;
            this.bsm.Name = "bsm";
            this.bsm.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueWithText;
            this.bsm.Size = new System.Drawing.Size(176, 20);
            this.bsm.SpaceLength = 5;
            this.bsm.TabIndex = 2;
            this.bsm.Wildcard = "*";
            this.bsm.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler(this.bsm_TextItemChanged);
            this.bsm.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bsm_SelectedItemChanged);
            this.bsm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bsm_KeyDown);
            this.bsm.TextChanged += new System.EventHandler(this.bsm_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(916, 148);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 31;
            this.label9.Text = "计划分配率：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(348, 36);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "报关单编号：";
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point(944, 84);
            this.note.MaxLength = 10;
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(152, 21);
            this.note.TabIndex = 22;
            this.note.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.note.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(904, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 21;
            this.label7.Text = "备注：";
            // 
            // inv_no
            // 
            this.inv_no.Location = new System.Drawing.Point(728, 64);
            this.inv_no.MaxLength = 30;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new System.Drawing.Size(152, 21);
            this.inv_no.TabIndex = 12;
            this.inv_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.inv_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(640, 68);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 11;
            this.label5.Text = "出口发票号码：";
            // 
            // hgdjc_no
            // 
            this.hgdjc_no.Location = new System.Drawing.Point(992, 240);
            this.hgdjc_no.MaxLength = 20;
            this.hgdjc_no.Name = "hgdjc_no";
            this.hgdjc_no.Size = new System.Drawing.Size(152, 21);
            this.hgdjc_no.TabIndex = 14;
            this.hgdjc_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.hgdjc_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(892, 244);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "进料登记册号码：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(348, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "记销售日期：";
            // 
            // ss_year
            // 
            this.ss_year.Location = new System.Drawing.Point(1104, 28);
            this.ss_year.MaxLength = 4;
            this.ss_year.Name = "ss_year";
            this.ss_year.Size = new System.Drawing.Size(40, 21);
            this.ss_year.TabIndex = 8;
            this.ss_year.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.ss_year.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1029, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "所属期标识：";
            // 
            // sb_ym
            // 
            this.sb_ym.Location = new System.Drawing.Point(968, 28);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(48, 21);
            this.sb_ym.TabIndex = 6;
            this.sb_ym.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.sb_ym.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(904, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "申报年月：";
            // 
            // jxs_date
            // 
            this.jxs_date.CustomFormat = "yyyy-MM-dd";
            this.jxs_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.jxs_date.Location = new System.Drawing.Point(424, 64);
            this.jxs_date.Name = "jxs_date";
            this.jxs_date.Size = new System.Drawing.Size(176, 21);
            this.jxs_date.TabIndex = 10;
            this.jxs_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.jxs_date.ValueChanged += new System.EventHandler(this.jxs_date_ValueChanged);
            this.jxs_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // usd_hl
            // 
            this.usd_hl.FormatString = "0.00000";
            this.usd_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.usd_hl.Location = new System.Drawing.Point(424, 128);
            this.usd_hl.Name = "usd_hl";
            this.usd_hl.Size = new System.Drawing.Size(176, 21);
            this.usd_hl.TabIndex = 20;
            this.usd_hl.Text = "0";
            this.usd_hl.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.usd_hl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.usd_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(360, 132);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 19;
            this.label10.Text = "美元汇率：";
            // 
            // yb_hl
            // 
            this.yb_hl.FormatString = "0.00000";
            this.yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_hl.Location = new System.Drawing.Point(728, 96);
            this.yb_hl.Name = "yb_hl";
            this.yb_hl.Size = new System.Drawing.Size(152, 21);
            this.yb_hl.TabIndex = 18;
            this.yb_hl.Text = "0";
            this.yb_hl.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.yb_hl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.yb_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(664, 100);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 17;
            this.label11.Text = "原币汇率：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(824, 560);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 28;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(640, 560);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 26;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(752, 560);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 27;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(360, 100);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 15;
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
            this.columnHeader15,
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader7,
            this.columnHeader2,
            this.columnHeader45,
            this.columnHeader13,
            this.columnHeader19,
            this.columnHeader26,
            this.columnHeader27});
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
            this.columnHeader1.Width = 45;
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
            // columnHeader6
            // 
            this.columnHeader6.Text = "商品代码";
            this.columnHeader6.Width = 80;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "开票单位";
            this.columnHeader10.Width = 70;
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
            this.columnHeader2.Text = "原币金额";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 80;
            // 
            // columnHeader45
            // 
            this.columnHeader45.Text = "人民币金额";
            this.columnHeader45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader45.Width = 80;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "退税标志";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "代理证明号码";
            this.columnHeader19.Width = 85;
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
            this.label13.Location = new System.Drawing.Point(664, 36);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 3;
            this.label13.Text = "出口日期：";
            // 
            // cmcode
            // 
            this.cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new System.Drawing.Point(416, 40);
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueWithText;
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
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(8, 232);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(880, 320);
            this.tabControl1.TabIndex = 25;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dlzm_no);
            this.tabPage1.Controls.Add(this.sb_flag);
            this.tabPage1.Controls.Add(this.ggxh);
            this.tabPage1.Controls.Add(this.swcmcode);
            this.tabPage1.Controls.Add(this.hzTable);
            this.tabPage1.Controls.Add(this.hgcmname);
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
            this.tabPage1.Text = "发票明细";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dlzm_no
            // 
            this.dlzm_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dlzm_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dlzm_no.Location = new System.Drawing.Point(712, 48);
            this.dlzm_no.MaxLength = 20;
            this.dlzm_no.Name = "dlzm_no";
            this.dlzm_no.Size = new System.Drawing.Size(80, 14);
            this.dlzm_no.TabIndex = 67;
            this.dlzm_no.Visible = false;
            this.dlzm_no.TextChanged += new System.EventHandler(this.dlzm_no_TextChanged);
            // 
            // sb_flag
            // 
            this.sb_flag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sb_flag.DropDownStyle = JalteRel.WinForm.DropDownType.Simple;
            this.sb_flag.FormattingEnabled = true;
            this.sb_flag.Items.Add(0, "免税", "");
            this.sb_flag.Items.Add(1, "退税", "");
            this.sb_flag.Items.Add(2, "征税", "");
            this.sb_flag.Location = new System.Drawing.Point(688, 40);
            this.sb_flag.MinMatchLength = 0;
            this.sb_flag.Name = "sb_flag";
            this.sb_flag.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueWithText;
            this.sb_flag.Size = new System.Drawing.Size(48, 20);
            this.sb_flag.SpaceLength = 5;
            this.sb_flag.TabIndex = 66;
            this.sb_flag.Visible = false;
            this.sb_flag.Wildcard = "*";
            this.sb_flag.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.sb_flag_SelectedItemChanged);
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
            this.swcmcode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.swcmcode.DropDownWidth = 400;
            this.swcmcode.FormattingEnabled = true;
            this.swcmcode.Location = new System.Drawing.Point(144, 40);
            this.swcmcode.MinMatchLength = 0;
            this.swcmcode.Name = "swcmcode";
            this.swcmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueWithText;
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
            this.columnHeader3.Width = 45;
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
            // columnHeader8
            // 
            this.columnHeader8.Text = "商品代码";
            this.columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "商品名称";
            this.columnHeader9.Width = 70;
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
            this.columnHeader39.Text = "原币金额";
            this.columnHeader39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader39.Width = 80;
            // 
            // columnHeader46
            // 
            this.columnHeader46.Text = "人民币金额";
            this.columnHeader46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader46.Width = 80;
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
            this.qnt.Location = new System.Drawing.Point(512, 40);
            this.qnt.Name = "qnt";
            this.qnt.Size = new System.Drawing.Size(80, 14);
            this.qnt.TabIndex = 30;
            this.qnt.Text = "0";
            this.qnt.TextType = JalteRel.WinForm.TextType.DecimalText;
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
            this.yb_amt.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.yb_amt.Visible = false;
            this.yb_amt.TextChanged += new System.EventHandler(this.yb_amt_TextChanged);
            this.yb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // ywlx
            // 
            this.ywlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ywlx.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.ywlx.DropDownWidth = 250;
            this.ywlx.FormattingEnabled = true;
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
            this.ywlx.Location = new System.Drawing.Point(744, 32);
            this.ywlx.MinMatchLength = 0;
            this.ywlx.Name = "ywlx";
            this.ywlx.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueWithText;
            this.ywlx.Size = new System.Drawing.Size(96, 20);
            this.ywlx.SpaceLength = 5;
            this.ywlx.TabIndex = 4;
            this.ywlx.Visible = false;
            this.ywlx.Wildcard = "*";
            this.ywlx.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.ywlx_SelectedItemChanged);
            this.ywlx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.sh_rmb_amt);
            this.tabPage3.Controls.Add(this.sh_stsh_rmb_amt);
            this.tabPage3.Controls.Add(this.sh_fjksfh_yy);
            this.tabPage3.Controls.Add(this.sh_fh_user);
            this.tabPage3.Controls.Add(this.sh_yb_amt);
            this.tabPage3.Controls.Add(this.sh_htsh_date);
            this.tabPage3.Controls.Add(this.sh_ht_no);
            this.tabPage3.Controls.Add(this.sh_date);
            this.tabPage3.Controls.Add(this.sh_bicode);
            this.tabPage3.Controls.Add(this.sh_note);
            this.tabPage3.Controls.Add(this.sh_yb_hl);
            this.tabPage3.Controls.Add(this.sh_sh_yb_amt);
            this.tabPage3.Controls.Add(this.busicode);
            this.tabPage3.Controls.Add(this.srpz_no);
            this.tabPage3.Controls.Add(this.sh_bgd_no);
            this.tabPage3.Controls.Add(this.shhzTable);
            this.tabPage3.Controls.Add(this.shTable);
            this.tabPage3.Controls.Add(this.button9);
            this.tabPage3.Controls.Add(this.button10);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(872, 294);
            this.tabPage3.TabIndex = 4;
            this.tabPage3.Text = "收汇明细";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // sh_rmb_amt
            // 
            this.sh_rmb_amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_rmb_amt.FormatString = "0.00";
            this.sh_rmb_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sh_rmb_amt.Location = new System.Drawing.Point(720, 48);
            this.sh_rmb_amt.Name = "sh_rmb_amt";
            this.sh_rmb_amt.Size = new System.Drawing.Size(88, 14);
            this.sh_rmb_amt.TabIndex = 58;
            this.sh_rmb_amt.Text = "0";
            this.sh_rmb_amt.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.sh_rmb_amt.Visible = false;
            this.sh_rmb_amt.TextChanged += new System.EventHandler(this.sh_rmb_amt_TextChanged);
            this.sh_rmb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_stsh_rmb_amt
            // 
            this.sh_stsh_rmb_amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_stsh_rmb_amt.FormatString = "0.00";
            this.sh_stsh_rmb_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sh_stsh_rmb_amt.Location = new System.Drawing.Point(776, 0);
            this.sh_stsh_rmb_amt.Name = "sh_stsh_rmb_amt";
            this.sh_stsh_rmb_amt.Size = new System.Drawing.Size(88, 14);
            this.sh_stsh_rmb_amt.TabIndex = 57;
            this.sh_stsh_rmb_amt.Text = "0";
            this.sh_stsh_rmb_amt.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.sh_stsh_rmb_amt.Visible = false;
            this.sh_stsh_rmb_amt.TextChanged += new System.EventHandler(this.sh_stsh_rmb_amt_TextChanged);
            this.sh_stsh_rmb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_fjksfh_yy
            // 
            this.sh_fjksfh_yy.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_fjksfh_yy.FormatString = "";
            this.sh_fjksfh_yy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sh_fjksfh_yy.Location = new System.Drawing.Point(696, 24);
            this.sh_fjksfh_yy.MaxLength = 50;
            this.sh_fjksfh_yy.Name = "sh_fjksfh_yy";
            this.sh_fjksfh_yy.Size = new System.Drawing.Size(64, 14);
            this.sh_fjksfh_yy.TabIndex = 56;
            this.sh_fjksfh_yy.TextType = JalteRel.WinForm.TextType.StringText;
            this.sh_fjksfh_yy.Visible = false;
            this.sh_fjksfh_yy.TextChanged += new System.EventHandler(this.sh_fjksfh_yy_TextChanged);
            this.sh_fjksfh_yy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_fh_user
            // 
            this.sh_fh_user.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_fh_user.FormatString = "";
            this.sh_fh_user.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sh_fh_user.Location = new System.Drawing.Point(640, 24);
            this.sh_fh_user.MaxLength = 80;
            this.sh_fh_user.Name = "sh_fh_user";
            this.sh_fh_user.Size = new System.Drawing.Size(64, 14);
            this.sh_fh_user.TabIndex = 55;
            this.sh_fh_user.TextType = JalteRel.WinForm.TextType.StringText;
            this.sh_fh_user.Visible = false;
            this.sh_fh_user.TextChanged += new System.EventHandler(this.sh_fh_user_TextChanged);
            this.sh_fh_user.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_yb_amt
            // 
            this.sh_yb_amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_yb_amt.FormatString = "0.00";
            this.sh_yb_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sh_yb_amt.Location = new System.Drawing.Point(568, 48);
            this.sh_yb_amt.Name = "sh_yb_amt";
            this.sh_yb_amt.Size = new System.Drawing.Size(88, 14);
            this.sh_yb_amt.TabIndex = 54;
            this.sh_yb_amt.Text = "0";
            this.sh_yb_amt.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.sh_yb_amt.Visible = false;
            this.sh_yb_amt.TextChanged += new System.EventHandler(this.sh_yb_amt_TextChanged);
            this.sh_yb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_htsh_date
            // 
            this.sh_htsh_date.Checked = false;
            this.sh_htsh_date.CustomFormat = "yyyy-MM-dd";
            this.sh_htsh_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.sh_htsh_date.Location = new System.Drawing.Point(568, 0);
            this.sh_htsh_date.Name = "sh_htsh_date";
            this.sh_htsh_date.ShowCheckBox = true;
            this.sh_htsh_date.Size = new System.Drawing.Size(104, 21);
            this.sh_htsh_date.TabIndex = 53;
            this.sh_htsh_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.sh_htsh_date.Visible = false;
            this.sh_htsh_date.ValueChanged += new System.EventHandler(this.sh_htsh_date_ValueChanged);
            this.sh_htsh_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_ht_no
            // 
            this.sh_ht_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_ht_no.FormatString = "";
            this.sh_ht_no.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sh_ht_no.Location = new System.Drawing.Point(664, 8);
            this.sh_ht_no.MaxLength = 255;
            this.sh_ht_no.Name = "sh_ht_no";
            this.sh_ht_no.Size = new System.Drawing.Size(88, 14);
            this.sh_ht_no.TabIndex = 52;
            this.sh_ht_no.TextType = JalteRel.WinForm.TextType.StringText;
            this.sh_ht_no.Visible = false;
            this.sh_ht_no.TextChanged += new System.EventHandler(this.sh_ht_no_TextChanged);
            this.sh_ht_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_date
            // 
            this.sh_date.CustomFormat = "yyyy-MM-dd";
            this.sh_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.sh_date.Location = new System.Drawing.Point(320, 40);
            this.sh_date.Name = "sh_date";
            this.sh_date.Size = new System.Drawing.Size(88, 21);
            this.sh_date.TabIndex = 51;
            this.sh_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.sh_date.Visible = false;
            this.sh_date.ValueChanged += new System.EventHandler(this.sh_date_ValueChanged);
            this.sh_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_bicode
            // 
            this.sh_bicode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_bicode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.sh_bicode.DropDownWidth = 176;
            this.sh_bicode.FormattingEnabled = true;
            this.sh_bicode.Location = new System.Drawing.Point(408, 48);
            this.sh_bicode.MinMatchLength = 0;
            this.sh_bicode.Name = "sh_bicode";
            this.sh_bicode.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueWithText;
            this.sh_bicode.Size = new System.Drawing.Size(80, 20);
            this.sh_bicode.SpaceLength = 5;
            this.sh_bicode.TabIndex = 50;
            this.sh_bicode.Visible = false;
            this.sh_bicode.Wildcard = "*";
            this.sh_bicode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.sh_bicode_SelectedItemChanged);
            this.sh_bicode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_note
            // 
            this.sh_note.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_note.FormatString = "";
            this.sh_note.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sh_note.Location = new System.Drawing.Point(768, 24);
            this.sh_note.MaxLength = 30;
            this.sh_note.Name = "sh_note";
            this.sh_note.Size = new System.Drawing.Size(88, 14);
            this.sh_note.TabIndex = 47;
            this.sh_note.TextType = JalteRel.WinForm.TextType.StringText;
            this.sh_note.Visible = false;
            this.sh_note.TextChanged += new System.EventHandler(this.sh_note_TextChanged);
            this.sh_note.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_yb_hl
            // 
            this.sh_yb_hl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_yb_hl.FormatString = "0.00000";
            this.sh_yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sh_yb_hl.Location = new System.Drawing.Point(656, 48);
            this.sh_yb_hl.Name = "sh_yb_hl";
            this.sh_yb_hl.Size = new System.Drawing.Size(80, 14);
            this.sh_yb_hl.TabIndex = 46;
            this.sh_yb_hl.Text = "0";
            this.sh_yb_hl.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.sh_yb_hl.Visible = false;
            this.sh_yb_hl.TextChanged += new System.EventHandler(this.sh_yb_hl_TextChanged);
            this.sh_yb_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_sh_yb_amt
            // 
            this.sh_sh_yb_amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_sh_yb_amt.FormatString = "0.00";
            this.sh_sh_yb_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sh_sh_yb_amt.Location = new System.Drawing.Point(488, 48);
            this.sh_sh_yb_amt.Name = "sh_sh_yb_amt";
            this.sh_sh_yb_amt.Size = new System.Drawing.Size(88, 14);
            this.sh_sh_yb_amt.TabIndex = 45;
            this.sh_sh_yb_amt.Text = "0";
            this.sh_sh_yb_amt.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.sh_sh_yb_amt.Visible = false;
            this.sh_sh_yb_amt.TextChanged += new System.EventHandler(this.sh_sh_yb_amt_TextChanged);
            this.sh_sh_yb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // busicode
            // 
            this.busicode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.busicode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.busicode.DropDownWidth = 300;
            this.busicode.FormattingEnabled = true;
            this.busicode.Location = new System.Drawing.Point(192, 40);
            this.busicode.MinMatchLength = 0;
            this.busicode.Name = "busicode";
            this.busicode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Text;
            this.busicode.Size = new System.Drawing.Size(96, 20);
            this.busicode.SpaceLength = 5;
            this.busicode.TabIndex = 44;
            this.busicode.Visible = false;
            this.busicode.Wildcard = "*";
            this.busicode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.busicode_SelectedItemChanged);
            this.busicode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // srpz_no
            // 
            this.srpz_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.srpz_no.FormatString = "";
            this.srpz_no.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.srpz_no.Location = new System.Drawing.Point(160, 8);
            this.srpz_no.MaxLength = 30;
            this.srpz_no.Name = "srpz_no";
            this.srpz_no.Size = new System.Drawing.Size(88, 14);
            this.srpz_no.TabIndex = 43;
            this.srpz_no.TextType = JalteRel.WinForm.TextType.StringText;
            this.srpz_no.Visible = false;
            this.srpz_no.TextChanged += new System.EventHandler(this.srpz_no_TextChanged);
            this.srpz_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // sh_bgd_no
            // 
            this.sh_bgd_no.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sh_bgd_no.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.sh_bgd_no.FormattingEnabled = true;
            this.sh_bgd_no.Location = new System.Drawing.Point(24, 48);
            this.sh_bgd_no.MinMatchLength = 0;
            this.sh_bgd_no.Name = "sh_bgd_no";
            this.sh_bgd_no.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueWithText;
            this.sh_bgd_no.Size = new System.Drawing.Size(96, 20);
            this.sh_bgd_no.SpaceLength = 5;
            this.sh_bgd_no.TabIndex = 42;
            this.sh_bgd_no.Visible = false;
            this.sh_bgd_no.Wildcard = "*";
            this.sh_bgd_no.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.sh_bgd_no_SelectedItemChanged);
            this.sh_bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.shTableControl_KeyDown);
            // 
            // shhzTable
            // 
            this.shhzTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader47,
            this.columnHeader48,
            this.columnHeader49,
            this.columnHeader69,
            this.columnHeader50,
            this.columnHeader51,
            this.columnHeader52,
            this.columnHeader77,
            this.columnHeader18,
            this.columnHeader53,
            this.columnHeader54,
            this.columnHeader70,
            this.columnHeader71,
            this.columnHeader72,
            this.columnHeader73,
            this.columnHeader74,
            this.columnHeader75,
            this.columnHeader76,
            this.columnHeader55});
            this.shhzTable.FullRowSelect = true;
            this.shhzTable.GridLines = true;
            this.shhzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.shhzTable.Location = new System.Drawing.Point(8, 232);
            this.shhzTable.MultiSelect = false;
            this.shhzTable.Name = "shhzTable";
            this.shhzTable.Scrollable = false;
            this.shhzTable.Size = new System.Drawing.Size(856, 21);
            this.shhzTable.SmallImageList = this.imageList1;
            this.shhzTable.TabIndex = 41;
            this.shhzTable.UseCompatibleStateImageBehavior = false;
            this.shhzTable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader47
            // 
            this.columnHeader47.Text = "报关单号码";
            this.columnHeader47.Width = 150;
            // 
            // columnHeader48
            // 
            this.columnHeader48.Text = "银行业务编号";
            this.columnHeader48.Width = 120;
            // 
            // columnHeader49
            // 
            this.columnHeader49.Text = "收入凭证号码";
            this.columnHeader49.Width = 120;
            // 
            // columnHeader69
            // 
            this.columnHeader69.Text = "收汇日期";
            this.columnHeader69.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader69.Width = 80;
            // 
            // columnHeader50
            // 
            this.columnHeader50.Text = "收汇币别";
            this.columnHeader50.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader50.Width = 70;
            // 
            // columnHeader51
            // 
            this.columnHeader51.Text = "凭证总金额";
            this.columnHeader51.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader51.Width = 80;
            // 
            // columnHeader52
            // 
            this.columnHeader52.Text = "出口收汇金额";
            this.columnHeader52.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader52.Width = 90;
            // 
            // columnHeader77
            // 
            this.columnHeader77.Text = "收汇汇率";
            this.columnHeader77.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader77.Width = 80;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "人民币金额";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader18.Width = 90;
            // 
            // columnHeader53
            // 
            this.columnHeader53.Text = "付汇人";
            this.columnHeader53.Width = 200;
            // 
            // columnHeader54
            // 
            this.columnHeader54.Text = "非进口商付汇原因";
            this.columnHeader54.Width = 120;
            // 
            // columnHeader70
            // 
            this.columnHeader70.Text = "视同收汇代码";
            this.columnHeader70.Width = 90;
            // 
            // columnHeader71
            // 
            this.columnHeader71.Text = "视同收汇名称";
            this.columnHeader71.Width = 90;
            // 
            // columnHeader72
            // 
            this.columnHeader72.Text = "举证材料代码";
            this.columnHeader72.Width = 90;
            // 
            // columnHeader73
            // 
            this.columnHeader73.Text = "举证材料名称";
            this.columnHeader73.Width = 90;
            // 
            // columnHeader74
            // 
            this.columnHeader74.Text = "视同收汇人民币金额";
            this.columnHeader74.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader74.Width = 90;
            // 
            // columnHeader75
            // 
            this.columnHeader75.Text = "合同收汇日期";
            this.columnHeader75.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader75.Width = 80;
            // 
            // columnHeader76
            // 
            this.columnHeader76.Text = "出口合同号";
            this.columnHeader76.Width = 90;
            // 
            // columnHeader55
            // 
            this.columnHeader55.Text = "备注";
            this.columnHeader55.Width = 40;
            // 
            // shTable
            // 
            this.shTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader56,
            this.columnHeader68,
            this.columnHeader57,
            this.columnHeader58,
            this.columnHeader59,
            this.columnHeader60,
            this.columnHeader61,
            this.columnHeader62,
            this.columnHeader17,
            this.columnHeader63,
            this.columnHeader64,
            this.columnHeader65,
            this.columnHeader66,
            this.columnHeader67,
            this.columnHeader78,
            this.columnHeader79,
            this.columnHeader80,
            this.columnHeader81,
            this.columnHeader82});
            this.shTable.FullRowSelect = true;
            this.shTable.GridLines = true;
            this.shTable.HideSelection = false;
            this.shTable.Location = new System.Drawing.Point(8, 8);
            this.shTable.MultiSelect = false;
            this.shTable.Name = "shTable";
            this.shTable.Size = new System.Drawing.Size(856, 224);
            this.shTable.SmallImageList = this.imageList1;
            this.shTable.TabIndex = 38;
            this.shTable.UseCompatibleStateImageBehavior = false;
            this.shTable.View = System.Windows.Forms.View.Details;
            this.shTable.SelectedIndexChanged += new System.EventHandler(this.shTable_SelectedIndexChanged);
            this.shTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.shTable_MouseDown);
            this.shTable.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.shTable_ColumnWidthChanging);
            this.shTable.Click += new System.EventHandler(this.shTable_Click);
            // 
            // columnHeader56
            // 
            this.columnHeader56.Text = "报关单号码";
            this.columnHeader56.Width = 150;
            // 
            // columnHeader68
            // 
            this.columnHeader68.Text = "银行业务编号";
            this.columnHeader68.Width = 120;
            // 
            // columnHeader57
            // 
            this.columnHeader57.Text = "收入凭证号码";
            this.columnHeader57.Width = 120;
            // 
            // columnHeader58
            // 
            this.columnHeader58.Text = "收汇日期";
            this.columnHeader58.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader58.Width = 80;
            // 
            // columnHeader59
            // 
            this.columnHeader59.Text = "收汇币别";
            this.columnHeader59.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader59.Width = 70;
            // 
            // columnHeader60
            // 
            this.columnHeader60.Text = "凭证总金额";
            this.columnHeader60.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader60.Width = 80;
            // 
            // columnHeader61
            // 
            this.columnHeader61.Text = "出口收汇金额";
            this.columnHeader61.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader61.Width = 90;
            // 
            // columnHeader62
            // 
            this.columnHeader62.Text = "收汇汇率";
            this.columnHeader62.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader62.Width = 80;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "人民币金额";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 90;
            // 
            // columnHeader63
            // 
            this.columnHeader63.Text = "付汇人";
            this.columnHeader63.Width = 200;
            // 
            // columnHeader64
            // 
            this.columnHeader64.Text = "非进口商付汇原因";
            this.columnHeader64.Width = 120;
            // 
            // columnHeader65
            // 
            this.columnHeader65.Text = "视同收汇代码";
            this.columnHeader65.Width = 90;
            // 
            // columnHeader66
            // 
            this.columnHeader66.Text = "视同收汇名称";
            this.columnHeader66.Width = 90;
            // 
            // columnHeader67
            // 
            this.columnHeader67.Text = "举证材料代码";
            this.columnHeader67.Width = 90;
            // 
            // columnHeader78
            // 
            this.columnHeader78.Text = "举证材料名称";
            this.columnHeader78.Width = 90;
            // 
            // columnHeader79
            // 
            this.columnHeader79.Text = "视同收汇人民币金额";
            this.columnHeader79.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader79.Width = 90;
            // 
            // columnHeader80
            // 
            this.columnHeader80.Text = "合同收汇日期";
            this.columnHeader80.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader80.Width = 100;
            // 
            // columnHeader81
            // 
            this.columnHeader81.Text = "出口合同号";
            this.columnHeader81.Width = 90;
            // 
            // columnHeader82
            // 
            this.columnHeader82.Text = "备注";
            this.columnHeader82.Width = 40;
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(80, 264);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(64, 24);
            this.button9.TabIndex = 40;
            this.button9.Text = "删除行";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(8, 264);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(64, 24);
            this.button10.TabIndex = 39;
            this.button10.Text = "插入行";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // lj_date
            // 
            this.lj_date.CustomFormat = "yyyy-MM-dd";
            this.lj_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.lj_date.Location = new System.Drawing.Point(728, 32);
            this.lj_date.Name = "lj_date";
            this.lj_date.Size = new System.Drawing.Size(152, 21);
            this.lj_date.TabIndex = 4;
            this.lj_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.lj_date.ValueChanged += new System.EventHandler(this.lj_date_ValueChanged);
            this.lj_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // bicode
            // 
            this.bicode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bicode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.bicode.DropDownWidth = 176;
            this.bicode.Enabled = false;
            this.bicode.FormattingEnabled = true;
            this.bicode.Location = new System.Drawing.Point(424, 96);
            this.bicode.MinMatchLength = 0;
            this.bicode.Name = "bicode";
            this.bicode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Text;
            this.bicode.Size = new System.Drawing.Size(176, 20);
            this.bicode.SpaceLength = 5;
            this.bicode.TabIndex = 16;
            this.bicode.Visible = false;
            this.bicode.Wildcard = "*";
            this.bicode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bicode_SelectedItemChanged);
            this.bicode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bicode_KeyDown);
            // 
            // bf_amt
            // 
            this.bf_amt.Location = new System.Drawing.Point(992, 208);
            this.bf_amt.MaxLength = 9;
            this.bf_amt.Name = "bf_amt";
            this.bf_amt.ReadOnly = true;
            this.bf_amt.Size = new System.Drawing.Size(152, 21);
            this.bf_amt.TabIndex = 36;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(940, 212);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 35;
            this.label17.Text = "保险费：";
            // 
            // yf_amt
            // 
            this.yf_amt.Location = new System.Drawing.Point(984, 112);
            this.yf_amt.MaxLength = 9;
            this.yf_amt.Name = "yf_amt";
            this.yf_amt.ReadOnly = true;
            this.yf_amt.Size = new System.Drawing.Size(176, 21);
            this.yf_amt.TabIndex = 30;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(944, 116);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 12);
            this.label16.TabIndex = 29;
            this.label16.Text = "运费：";
            // 
            // cjname
            // 
            this.cjname.Location = new System.Drawing.Point(992, 176);
            this.cjname.MaxLength = 9;
            this.cjname.Name = "cjname";
            this.cjname.ReadOnly = true;
            this.cjname.Size = new System.Drawing.Size(152, 21);
            this.cjname.TabIndex = 34;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(928, 180);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 33;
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
            this.kjCheck.Visible = false;
            // 
            // ScanCodeTimer
            // 
            this.ScanCodeTimer.Interval = 3000;
            this.ScanCodeTimer.Tick += new System.EventHandler(this.ScanCodeTimer_Tick);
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
            // salesMan
            // 
            this.salesMan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.salesMan.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.salesMan.DropDownWidth = 250;
            this.salesMan.FormattingEnabled = true;
            this.salesMan.Location = new System.Drawing.Point(728, 128);
            this.salesMan.MinMatchLength = 0;
            this.salesMan.Name = "salesMan";
            this.salesMan.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueWithText;
            this.salesMan.Size = new System.Drawing.Size(152, 20);
            this.salesMan.SpaceLength = 5;
            this.salesMan.TabIndex = 24;
            this.salesMan.Wildcard = "*";
            this.salesMan.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.salesMan_SelectedItemChanged);
            this.salesMan.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(676, 132);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(53, 12);
            this.label20.TabIndex = 23;
            this.label20.Text = "业务员：";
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
            this.groupBox1.Location = new System.Drawing.Point(8, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 192);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "购买方信息";
            // 
            // gfnsrmc
            // 
            this.gfnsrmc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gfnsrmc.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.gfnsrmc.DropDownWidth = 250;
            this.gfnsrmc.FormattingEnabled = true;
            this.gfnsrmc.Location = new System.Drawing.Point(104, 32);
            this.gfnsrmc.MinMatchLength = 0;
            this.gfnsrmc.Name = "gfnsrmc";
            this.gfnsrmc.ShowTextStyle = JalteRel.WinForm.ShowTextType.Text;
            this.gfnsrmc.Size = new System.Drawing.Size(176, 20);
            this.gfnsrmc.SpaceLength = 5;
            this.gfnsrmc.TabIndex = 1;
            this.gfnsrmc.Wildcard = "*";
            this.gfnsrmc.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.gfnsrmc_SelectedItemChanged);
            this.gfnsrmc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            this.gfnsrmc.TextChanged += new System.EventHandler(this.gfnsrmc_TextChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(100, 25);
            this.toolStrip1.TabIndex = 54;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CkfpToolStripMenuItem,
            this.TssbToolStripMenuItem});
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(88, 22);
            this.toolStripSplitButton1.Text = "界面模式";
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
            // 
            // CkfpToolStripMenuItem
            // 
            this.CkfpToolStripMenuItem.Name = "CkfpToolStripMenuItem";
            this.CkfpToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.CkfpToolStripMenuItem.Text = "精简版";
            this.CkfpToolStripMenuItem.Click += new System.EventHandler(this.CkfpToolStripMenuItem_Click);
            // 
            // TssbToolStripMenuItem
            // 
            this.TssbToolStripMenuItem.Name = "TssbToolStripMenuItem";
            this.TssbToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.TssbToolStripMenuItem.Text = "完整版";
            this.TssbToolStripMenuItem.Click += new System.EventHandler(this.TssbToolStripMenuItem_Click);
            // 
            // fpbz
            // 
            this.fpbz.Location = new System.Drawing.Point(424, 160);
            this.fpbz.MaxLength = 255;
            this.fpbz.Multiline = true;
            this.fpbz.Name = "fpbz";
            this.fpbz.ReadOnly = true;
            this.fpbz.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.fpbz.Size = new System.Drawing.Size(456, 64);
            this.fpbz.TabIndex = 38;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(360, 164);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(65, 12);
            this.label21.TabIndex = 37;
            this.label21.Text = "发票备注：";
            // 
            // AutoOutputCheckBox
            // 
            this.AutoOutputCheckBox.AutoSize = true;
            this.AutoOutputCheckBox.Checked = true;
            this.AutoOutputCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoOutputCheckBox.Location = new System.Drawing.Point(368, 566);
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
            this.AutoImportCheckBox.Location = new System.Drawing.Point(496, 566);
            this.AutoImportCheckBox.Name = "AutoImportCheckBox";
            this.AutoImportCheckBox.Size = new System.Drawing.Size(138, 16);
            this.AutoImportCheckBox.TabIndex = 56;
            this.AutoImportCheckBox.Text = "自动导入开票系统(&I)";
            this.AutoImportCheckBox.UseVisualStyleBackColor = true;
            // 
            // gfnsrmcCheck
            // 
            this.gfnsrmcCheck.AutoSize = true;
            this.gfnsrmcCheck.Checked = true;
            this.gfnsrmcCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.gfnsrmcCheck.Location = new System.Drawing.Point(112, 8);
            this.gfnsrmcCheck.Name = "gfnsrmcCheck";
            this.gfnsrmcCheck.Size = new System.Drawing.Size(186, 16);
            this.gfnsrmcCheck.TabIndex = 68;
            this.gfnsrmcCheck.Text = "客户名称与境外收货人一致(&Z)";
            this.gfnsrmcCheck.UseVisualStyleBackColor = true;
            this.gfnsrmcCheck.CheckedChanged += new System.EventHandler(this.gfnsrmcCheck_CheckedChanged);
            // 
            // CustomBzCheckBox
            // 
            this.CustomBzCheckBox.AutoSize = true;
            this.CustomBzCheckBox.Location = new System.Drawing.Point(424, 232);
            this.CustomBzCheckBox.Name = "CustomBzCheckBox";
            this.CustomBzCheckBox.Size = new System.Drawing.Size(102, 16);
            this.CustomBzCheckBox.TabIndex = 69;
            this.CustomBzCheckBox.Text = "自定义备注(&N)";
            this.CustomBzCheckBox.UseVisualStyleBackColor = true;
            this.CustomBzCheckBox.CheckedChanged += new System.EventHandler(this.CustomBzCheckBox_CheckedChanged);
            // 
            // jhfpl
            // 
            this.jhfpl.FormatString = "0.00000";
            this.jhfpl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.jhfpl.Location = new System.Drawing.Point(992, 144);
            this.jhfpl.Name = "jhfpl";
            this.jhfpl.ReadOnly = true;
            this.jhfpl.Size = new System.Drawing.Size(176, 21);
            this.jhfpl.TabIndex = 70;
            this.jhfpl.Text = "0";
            this.jhfpl.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.jhfpl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            // 
            // gngjmsycljg
            // 
            this.gngjmsycljg.FormatString = "0.00";
            this.gngjmsycljg.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.gngjmsycljg.Location = new System.Drawing.Point(632, 16);
            this.gngjmsycljg.Name = "gngjmsycljg";
            this.gngjmsycljg.ReadOnly = true;
            this.gngjmsycljg.Size = new System.Drawing.Size(136, 21);
            this.gngjmsycljg.TabIndex = 72;
            this.gngjmsycljg.Text = "0";
            this.gngjmsycljg.TextType = JalteRel.WinForm.TextType.DecimalText;
            this.gngjmsycljg.Visible = false;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(484, 20);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(149, 12);
            this.label22.TabIndex = 71;
            this.label22.Text = "国内购进免税原材料价格：";
            this.label22.Visible = false;
            // 
            // CkfpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(897, 593);
            this.Controls.Add(this.gngjmsycljg);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.jhfpl);
            this.Controls.Add(this.CustomBzCheckBox);
            this.Controls.Add(this.gfnsrmcCheck);
            this.Controls.Add(this.AutoImportCheckBox);
            this.Controls.Add(this.AutoOutputCheckBox);
            this.Controls.Add(this.bicode);
            this.Controls.Add(this.fpbz);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.salesMan);
            this.Controls.Add(this.kjCheck);
            this.Controls.Add(this.cjname);
            this.Controls.Add(this.bf_amt);
            this.Controls.Add(this.yf_amt);
            this.Controls.Add(this.lj_date);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.yb_hl);
            this.Controls.Add(this.usd_hl);
            this.Controls.Add(this.jxs_date);
            this.Controls.Add(this.bsm);
            this.Controls.Add(this.note);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.hgdjc_no);
            this.Controls.Add(this.ss_year);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CkfpForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "出口发票数据维护";
            this.Load += new System.EventHandler(this.CkfpForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Tssb_scForm_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
