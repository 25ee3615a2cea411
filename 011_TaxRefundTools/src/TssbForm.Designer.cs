namespace TaxRefundTools
{
    public partial class TssbForm : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TssbForm));
            this.jhTable = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.yqshzm_no = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.note = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.dlzm_no = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.inv_no = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.hgdjc_no = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ldlp_no = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.sb_pc = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.bgd_no = new JalteRel.WinForm.ComboBox();
            this.fp = new JalteRel.WinForm.TextBox();
            this.qnt = new JalteRel.WinForm.TextBox();
            this.amt = new JalteRel.WinForm.TextBox();
            this.se = new JalteRel.WinForm.TextBox();
            this.sz = new JalteRel.WinForm.ComboBox();
            this.bsm = new JalteRel.WinForm.ComboBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.jh_note = new JalteRel.WinForm.TextBox();
            this.zyfp_no = new JalteRel.WinForm.ComboBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.cmcode = new JalteRel.WinForm.ComboBox();
            this.BgdTable = new System.Windows.Forms.ListView();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.cjname = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ht_no = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.lj_date = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.biname = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.yb_hl = new JalteRel.WinForm.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.usd_hl = new JalteRel.WinForm.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label17 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.hzTable = new System.Windows.Forms.ListView();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader35 = new System.Windows.Forms.ColumnHeader();
            this.label16 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.sb_flag = new JalteRel.WinForm.ComboBox();
            this.ck_qnt = new JalteRel.WinForm.TextBox();
            this.ck_note = new JalteRel.WinForm.TextBox();
            this.ck_cmcode = new JalteRel.WinForm.ComboBox();
            this.ckTable = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader36 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader57 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader37 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader55 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader56 = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.jxs_date = new System.Windows.Forms.DateTimePicker();
            this.label18 = new System.Windows.Forms.Label();
            this.sh_note = new JalteRel.WinForm.TextBox();
            this.sh_yb_hl = new JalteRel.WinForm.TextBox();
            this.sh_yb_amt = new JalteRel.WinForm.TextBox();
            this.busicode = new JalteRel.WinForm.ComboBox();
            this.srpz_no = new JalteRel.WinForm.TextBox();
            this.sh_bgd_no = new JalteRel.WinForm.ComboBox();
            this.shhzTable = new System.Windows.Forms.ListView();
            this.columnHeader38 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader39 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader42 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader43 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader47 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader48 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader49 = new System.Windows.Forms.ColumnHeader();
            this.shTable = new System.Windows.Forms.ListView();
            this.columnHeader50 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader51 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader52 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader44 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader53 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader54 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader45 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader59 = new System.Windows.Forms.ColumnHeader();
            this.button3 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.inv_noCheck = new System.Windows.Forms.CheckBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.qntCheck = new System.Windows.Forms.CheckBox();
            this.kjCheck = new System.Windows.Forms.CheckBox();
            this.WxScanCodeTimer = new System.Windows.Forms.Timer( this.components );
            this.wxScanCheck = new System.Windows.Forms.CheckBox();
            this.salesMan = new JalteRel.WinForm.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.salesManCheck = new System.Windows.Forms.CheckBox();
            this.quickbsm = new JalteRel.WinForm.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.quickzyfp_no = new JalteRel.WinForm.ComboBox();
            this.quickPanel = new System.Windows.Forms.Panel();
            this.ScanCode = new System.Windows.Forms.TextBox();
            this.quicknum = new System.Windows.Forms.NumericUpDown();
            this.ewmPanel = new System.Windows.Forms.Panel();
            this.ewmImage = new System.Windows.Forms.PictureBox();
            this.ScanCheck = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.ReadDocumentMatchWorker = new System.ComponentModel.BackgroundWorker();
            this.rmb_amt = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.inv_noAutoAddCheck = new System.Windows.Forms.CheckBox();
            this.inv_noMode = new System.Windows.Forms.ComboBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.quickPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.quicknum)).BeginInit();
            this.ewmPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ewmImage)).BeginInit();
            this.SuspendLayout();
            // 
            // jhTable
            // 
            this.jhTable.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader7,
            this.columnHeader5,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader14,
            this.columnHeader15} );
            this.jhTable.FullRowSelect = true;
            this.jhTable.GridLines = true;
            this.jhTable.HideSelection = false;
            this.jhTable.Location = new System.Drawing.Point( 8, 8 );
            this.jhTable.MultiSelect = false;
            this.jhTable.Name = "jhTable";
            this.jhTable.Size = new System.Drawing.Size( 968, 184 );
            this.jhTable.SmallImageList = this.imageList1;
            this.jhTable.TabIndex = 22;
            this.jhTable.UseCompatibleStateImageBehavior = false;
            this.jhTable.View = System.Windows.Forms.View.Details;
            this.jhTable.SelectedIndexChanged += new System.EventHandler( this.ZyfpTable_SelectedIndexChanged );
            this.jhTable.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler( this.jhTable_ColumnClick );
            this.jhTable.MouseDown += new System.Windows.Forms.MouseEventHandler( this.ZyfpTable_MouseDown );
            this.jhTable.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler( this.jhTable_ColumnWidthChanging );
            this.jhTable.Click += new System.EventHandler( this.ZyfpTable_Click );
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "报关单号码";
            this.columnHeader1.Width = 110;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "商品代码";
            this.columnHeader6.Width = 90;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "商品名称";
            this.columnHeader10.Width = 135;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "单位";
            this.columnHeader11.Width = 40;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "税种";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 40;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "进货凭证号";
            this.columnHeader4.Width = 130;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "数量";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 85;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "计税金额";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 78;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "税额";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader8.Width = 72;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "备注";
            this.columnHeader9.Width = 36;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "退税率";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 50;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "退税额";
            this.columnHeader15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader15.Width = 72;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName( 0, "dian.gif" );
            this.imageList1.Images.SetKeyName( 1, "+.gif" );
            this.imageList1.Images.SetKeyName( 2, "-1.gif" );
            this.imageList1.Images.SetKeyName( 3, "xline.gif" );
            // 
            // yqshzm_no
            // 
            this.yqshzm_no.Location = new System.Drawing.Point( 268, 20 );
            this.yqshzm_no.MaxLength = 12;
            this.yqshzm_no.Name = "yqshzm_no";
            this.yqshzm_no.Size = new System.Drawing.Size( 120, 21 );
            this.yqshzm_no.TabIndex = 15;
            this.yqshzm_no.Visible = false;
            this.yqshzm_no.TextChanged += new System.EventHandler( this.ControlTextChanged );
            this.yqshzm_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point( 168, 24 );
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size( 101, 12 );
            this.label9.TabIndex = 14;
            this.label9.Text = "远期收汇证明号：";
            this.label9.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 36, 12 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 77, 12 );
            this.label8.TabIndex = 0;
            this.label8.Text = "报关单编号：";
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point( 376, 200 );
            this.note.MaxLength = 50;
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size( 120, 21 );
            this.note.TabIndex = 21;
            this.note.TextChanged += new System.EventHandler( this.ControlTextChanged );
            this.note.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 336, 204 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 41, 12 );
            this.label7.TabIndex = 20;
            this.label7.Text = "备注：";
            // 
            // dlzm_no
            // 
            this.dlzm_no.Location = new System.Drawing.Point( 112, 136 );
            this.dlzm_no.MaxLength = 18;
            this.dlzm_no.Name = "dlzm_no";
            this.dlzm_no.Size = new System.Drawing.Size( 144, 21 );
            this.dlzm_no.TabIndex = 13;
            this.dlzm_no.TextChanged += new System.EventHandler( this.ControlTextChanged );
            this.dlzm_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 24, 140 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 89, 12 );
            this.label6.TabIndex = 12;
            this.label6.Text = "代理证明号码：";
            // 
            // inv_no
            // 
            this.inv_no.Location = new System.Drawing.Point( 376, 104 );
            this.inv_no.MaxLength = 30;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new System.Drawing.Size( 120, 21 );
            this.inv_no.TabIndex = 11;
            this.inv_no.TextChanged += new System.EventHandler( this.ControlTextChanged );
            this.inv_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 288, 108 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 89, 12 );
            this.label5.TabIndex = 10;
            this.label5.Text = "出口发票号码：";
            // 
            // hgdjc_no
            // 
            this.hgdjc_no.Location = new System.Drawing.Point( 112, 104 );
            this.hgdjc_no.MaxLength = 20;
            this.hgdjc_no.Name = "hgdjc_no";
            this.hgdjc_no.Size = new System.Drawing.Size( 144, 21 );
            this.hgdjc_no.TabIndex = 9;
            this.hgdjc_no.TextChanged += new System.EventHandler( this.ControlTextChanged );
            this.hgdjc_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 12, 108 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 101, 12 );
            this.label4.TabIndex = 8;
            this.label4.Text = "进料登记册号码：";
            // 
            // ldlp_no
            // 
            this.ldlp_no.Location = new System.Drawing.Point( 376, 72 );
            this.ldlp_no.MaxLength = 10;
            this.ldlp_no.Name = "ldlp_no";
            this.ldlp_no.Size = new System.Drawing.Size( 120, 21 );
            this.ldlp_no.TabIndex = 7;
            this.ldlp_no.TextChanged += new System.EventHandler( this.ControlTextChanged );
            this.ldlp_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 324, 76 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 53, 12 );
            this.label2.TabIndex = 6;
            this.label2.Text = "关联号：";
            // 
            // sb_pc
            // 
            this.sb_pc.Location = new System.Drawing.Point( 232, 72 );
            this.sb_pc.MaxLength = 2;
            this.sb_pc.Name = "sb_pc";
            this.sb_pc.Size = new System.Drawing.Size( 24, 21 );
            this.sb_pc.TabIndex = 5;
            this.sb_pc.TextChanged += new System.EventHandler( this.ControlTextChanged );
            this.sb_pc.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 192, 76 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 41, 12 );
            this.label1.TabIndex = 4;
            this.label1.Text = "批次：";
            // 
            // sb_ym
            // 
            this.sb_ym.Location = new System.Drawing.Point( 112, 72 );
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size( 56, 21 );
            this.sb_ym.TabIndex = 3;
            this.sb_ym.TextChanged += new System.EventHandler( this.ControlTextChanged );
            this.sb_ym.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 48, 76 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 65, 12 );
            this.label3.TabIndex = 2;
            this.label3.Text = "申报年月：";
            // 
            // bgd_no
            // 
            this.bgd_no.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bgd_no.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.bgd_no.FormattingEnabled = true;
            this.bgd_no.Location = new System.Drawing.Point( 8, 24 );
            this.bgd_no.MinMatchLength = 0;
            this.bgd_no.Name = "bgd_no";
            this.bgd_no.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.bgd_no.Size = new System.Drawing.Size( 96, 20 );
            this.bgd_no.SpaceLength = 5;
            this.bgd_no.TabIndex = 23;
            this.bgd_no.Visible = false;
            this.bgd_no.Wildcard = "*";
            this.bgd_no.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.bgd_no_SelectedItemChanged );
            this.bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            // 
            // fp
            // 
            this.fp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fp.FormatString = "";
            this.fp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.fp.Location = new System.Drawing.Point( 536, 24 );
            this.fp.MaxLength = 1;
            this.fp.Name = "fp";
            this.fp.Size = new System.Drawing.Size( 56, 14 );
            this.fp.TabIndex = 27;
            this.fp.TextType = JalteRel.WinForm.TextType.Char;
            this.fp.TextChanged += new System.EventHandler( this.fp_TextChanged );
            this.fp.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            // 
            // qnt
            // 
            this.qnt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.qnt.FormatString = "0.0000";
            this.qnt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.qnt.Location = new System.Drawing.Point( 576, 32 );
            this.qnt.Name = "qnt";
            this.qnt.Size = new System.Drawing.Size( 80, 14 );
            this.qnt.TabIndex = 28;
            this.qnt.Text = "0";
            this.qnt.TextType = JalteRel.WinForm.TextType.Number;
            this.qnt.Visible = false;
            this.qnt.TextChanged += new System.EventHandler( this.qnt_TextChanged );
            this.qnt.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            // 
            // amt
            // 
            this.amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.amt.FormatString = "0.00";
            this.amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.amt.Location = new System.Drawing.Point( 656, 32 );
            this.amt.Name = "amt";
            this.amt.Size = new System.Drawing.Size( 88, 14 );
            this.amt.TabIndex = 29;
            this.amt.Text = "0";
            this.amt.TextType = JalteRel.WinForm.TextType.Number;
            this.amt.Visible = false;
            this.amt.TextChanged += new System.EventHandler( this.amt_TextChanged );
            this.amt.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            // 
            // se
            // 
            this.se.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.se.FormatString = "0.00";
            this.se.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.se.Location = new System.Drawing.Point( 744, 32 );
            this.se.Name = "se";
            this.se.Size = new System.Drawing.Size( 88, 14 );
            this.se.TabIndex = 30;
            this.se.Text = "0";
            this.se.TextType = JalteRel.WinForm.TextType.Number;
            this.se.Visible = false;
            this.se.TextChanged += new System.EventHandler( this.se_TextChanged );
            this.se.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            // 
            // sz
            // 
            this.sz.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sz.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.sz.FormattingEnabled = true;
            this.sz.Location = new System.Drawing.Point( 352, 24 );
            this.sz.MinMatchLength = 0;
            this.sz.Name = "sz";
            this.sz.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.sz.Size = new System.Drawing.Size( 48, 20 );
            this.sz.SpaceLength = 5;
            this.sz.TabIndex = 25;
            this.sz.Visible = false;
            this.sz.Wildcard = "*";
            this.sz.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.sz_SelectedItemChanged );
            this.sz.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            this.sz.Items.Add( 0, "V", "" );
            this.sz.Items.Add( 1, "C", "" );
            // 
            // bsm
            // 
            this.bsm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bsm.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.bsm.DropDownWidth = 300;
            this.bsm.FormattingEnabled = true;
            this.bsm.Location = new System.Drawing.Point( 112, 8 );
            this.bsm.MinMatchLength = 0;
            this.bsm.Name = "bsm";
            this.bsm.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.bsm.Size = new System.Drawing.Size( 144, 20 );
            this.bsm.SpaceLength = 5;
            this.bsm.TabIndex = 1;
            this.bsm.Wildcard = "*";
            this.bsm.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler( this.bsm_TextItemChanged );
            this.bsm.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.bsm_SelectedItemChanged );
            this.bsm.KeyDown += new System.Windows.Forms.KeyEventHandler( this.bsm_KeyDown );
            this.bsm.TextChanged += new System.EventHandler( this.bsm_TextChanged );
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point( 936, 520 );
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size( 64, 24 );
            this.button2.TabIndex = 34;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point( 864, 520 );
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size( 64, 24 );
            this.button1.TabIndex = 33;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler( this.button1_Click );
            // 
            // jh_note
            // 
            this.jh_note.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.jh_note.FormatString = "";
            this.jh_note.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.jh_note.Location = new System.Drawing.Point( 832, 32 );
            this.jh_note.MaxLength = 10;
            this.jh_note.Name = "jh_note";
            this.jh_note.Size = new System.Drawing.Size( 88, 14 );
            this.jh_note.TabIndex = 31;
            this.jh_note.TextType = JalteRel.WinForm.TextType.Char;
            this.jh_note.Visible = false;
            this.jh_note.TextChanged += new System.EventHandler( this.jh_note_TextChanged );
            this.jh_note.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            // 
            // zyfp_no
            // 
            this.zyfp_no.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.zyfp_no.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.zyfp_no.FormattingEnabled = true;
            this.zyfp_no.Location = new System.Drawing.Point( 416, 24 );
            this.zyfp_no.MinMatchLength = 8;
            this.zyfp_no.Name = "zyfp_no";
            this.zyfp_no.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.zyfp_no.Size = new System.Drawing.Size( 128, 20 );
            this.zyfp_no.SpaceLength = 5;
            this.zyfp_no.TabIndex = 26;
            this.zyfp_no.Visible = false;
            this.zyfp_no.Wildcard = "*";
            this.zyfp_no.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.zyfp_no_SelectedItemChanged );
            this.zyfp_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            this.zyfp_no.TextChanged += new System.EventHandler( this.zyfp_no_TextChanged );
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point( 752, 520 );
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size( 104, 24 );
            this.button4.TabIndex = 32;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler( this.button4_Click );
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point( 80, 224 );
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size( 64, 24 );
            this.button5.TabIndex = 36;
            this.button5.Text = "删除行";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler( this.button5_Click );
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point( 8, 224 );
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size( 64, 24 );
            this.button6.TabIndex = 35;
            this.button6.Text = "插入行";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler( this.button6_Click );
            // 
            // cmcode
            // 
            this.cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new System.Drawing.Point( 112, 24 );
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.cmcode.Size = new System.Drawing.Size( 96, 20 );
            this.cmcode.SpaceLength = 5;
            this.cmcode.TabIndex = 24;
            this.cmcode.Visible = false;
            this.cmcode.Wildcard = "*";
            this.cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.cmcode_SelectedItemChanged );
            this.cmcode.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ZyfpTableControl_KeyDown );
            // 
            // BgdTable
            // 
            this.BgdTable.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader12,
            this.columnHeader24,
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader13} );
            this.BgdTable.FullRowSelect = true;
            this.BgdTable.GridLines = true;
            this.BgdTable.HideSelection = false;
            this.BgdTable.Location = new System.Drawing.Point( 504, 40 );
            this.BgdTable.MultiSelect = false;
            this.BgdTable.Name = "BgdTable";
            this.BgdTable.Size = new System.Drawing.Size( 496, 184 );
            this.BgdTable.SmallImageList = this.imageList1;
            this.BgdTable.TabIndex = 37;
            this.BgdTable.UseCompatibleStateImageBehavior = false;
            this.BgdTable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "商品代码";
            this.columnHeader12.Width = 100;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "商品名称";
            this.columnHeader24.Width = 140;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "单位";
            this.columnHeader19.Width = 50;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "出口数量";
            this.columnHeader20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader20.Width = 90;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "进货数量";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 90;
            // 
            // cjname
            // 
            this.cjname.Location = new System.Drawing.Point( 376, 8 );
            this.cjname.MaxLength = 6;
            this.cjname.Name = "cjname";
            this.cjname.ReadOnly = true;
            this.cjname.Size = new System.Drawing.Size( 120, 21 );
            this.cjname.TabIndex = 39;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point( 312, 12 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 65, 12 );
            this.label10.TabIndex = 38;
            this.label10.Text = "成交方式：";
            // 
            // ht_no
            // 
            this.ht_no.Location = new System.Drawing.Point( 112, 40 );
            this.ht_no.MaxLength = 9;
            this.ht_no.Name = "ht_no";
            this.ht_no.ReadOnly = true;
            this.ht_no.Size = new System.Drawing.Size( 144, 21 );
            this.ht_no.TabIndex = 41;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point( 36, 44 );
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size( 77, 12 );
            this.label11.TabIndex = 40;
            this.label11.Text = "合同协议号：";
            // 
            // lj_date
            // 
            this.lj_date.Location = new System.Drawing.Point( 376, 40 );
            this.lj_date.MaxLength = 6;
            this.lj_date.Name = "lj_date";
            this.lj_date.ReadOnly = true;
            this.lj_date.Size = new System.Drawing.Size( 120, 21 );
            this.lj_date.TabIndex = 43;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point( 312, 44 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 65, 12 );
            this.label12.TabIndex = 42;
            this.label12.Text = "出口日期：";
            // 
            // biname
            // 
            this.biname.BackColor = System.Drawing.SystemColors.Window;
            this.biname.Location = new System.Drawing.Point( 376, 136 );
            this.biname.MaxLength = 12;
            this.biname.Name = "biname";
            this.biname.ReadOnly = true;
            this.biname.Size = new System.Drawing.Size( 120, 21 );
            this.biname.TabIndex = 45;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point( 312, 140 );
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size( 65, 12 );
            this.label13.TabIndex = 44;
            this.label13.Text = "原币币别：";
            // 
            // yb_hl
            // 
            this.yb_hl.FormatString = "0.00000";
            this.yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_hl.Location = new System.Drawing.Point( 112, 168 );
            this.yb_hl.Name = "yb_hl";
            this.yb_hl.Size = new System.Drawing.Size( 144, 21 );
            this.yb_hl.TabIndex = 17;
            this.yb_hl.Text = "0";
            this.yb_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.yb_hl.TextChanged += new System.EventHandler( this.yb_hl_TextChanged );
            this.yb_hl.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point( 48, 172 );
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size( 65, 12 );
            this.label14.TabIndex = 16;
            this.label14.Text = "原币汇率：";
            // 
            // usd_hl
            // 
            this.usd_hl.FormatString = "0.00000";
            this.usd_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.usd_hl.Location = new System.Drawing.Point( 376, 168 );
            this.usd_hl.Name = "usd_hl";
            this.usd_hl.Size = new System.Drawing.Size( 120, 21 );
            this.usd_hl.TabIndex = 19;
            this.usd_hl.Text = "0";
            this.usd_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.usd_hl.TextChanged += new System.EventHandler( this.yb_hl_TextChanged );
            this.usd_hl.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point( 312, 172 );
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size( 65, 12 );
            this.label15.TabIndex = 18;
            this.label15.Text = "美元汇率：";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add( this.tabPage1 );
            this.tabControl1.Controls.Add( this.tabPage2 );
            this.tabControl1.Controls.Add( this.tabPage3 );
            this.tabControl1.Location = new System.Drawing.Point( 8, 232 );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size( 992, 280 );
            this.tabControl1.TabIndex = 46;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add( this.label17 );
            this.tabPage1.Controls.Add( this.numericUpDown1 );
            this.tabPage1.Controls.Add( this.hzTable );
            this.tabPage1.Controls.Add( this.label16 );
            this.tabPage1.Controls.Add( this.bgd_no );
            this.tabPage1.Controls.Add( this.fp );
            this.tabPage1.Controls.Add( this.qnt );
            this.tabPage1.Controls.Add( this.amt );
            this.tabPage1.Controls.Add( this.se );
            this.tabPage1.Controls.Add( this.sz );
            this.tabPage1.Controls.Add( this.jh_note );
            this.tabPage1.Controls.Add( this.zyfp_no );
            this.tabPage1.Controls.Add( this.cmcode );
            this.tabPage1.Controls.Add( this.jhTable );
            this.tabPage1.Controls.Add( this.button5 );
            this.tabPage1.Controls.Add( this.button6 );
            this.tabPage1.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage1.Size = new System.Drawing.Size( 984, 254 );
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "进货明细";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.Red;
            this.label17.Location = new System.Drawing.Point( 427, 229 );
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size( 557, 12 );
            this.label17.TabIndex = 51;
            this.label17.Text = "【温馨提示：请仔细核对专用发票号码、份数是否与实际相符，避免漏录、错录给退税带来不便！！！】";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point( 392, 224 );
            this.numericUpDown1.Maximum = new decimal( new int[] {
            18,
            0,
            0,
            0} );
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size( 32, 21 );
            this.numericUpDown1.TabIndex = 50;
            this.numericUpDown1.Value = new decimal( new int[] {
            8,
            0,
            0,
            0} );
            this.numericUpDown1.ValueChanged += new System.EventHandler( this.numericUpDown1_ValueChanged );
            // 
            // hzTable
            // 
            this.hzTable.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader23,
            this.columnHeader25,
            this.columnHeader26,
            this.columnHeader27,
            this.columnHeader28,
            this.columnHeader29,
            this.columnHeader30,
            this.columnHeader31,
            this.columnHeader32,
            this.columnHeader33,
            this.columnHeader34,
            this.columnHeader35} );
            this.hzTable.FullRowSelect = true;
            this.hzTable.GridLines = true;
            this.hzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.hzTable.Location = new System.Drawing.Point( 8, 192 );
            this.hzTable.MultiSelect = false;
            this.hzTable.Name = "hzTable";
            this.hzTable.Scrollable = false;
            this.hzTable.Size = new System.Drawing.Size( 968, 21 );
            this.hzTable.SmallImageList = this.imageList1;
            this.hzTable.TabIndex = 37;
            this.hzTable.UseCompatibleStateImageBehavior = false;
            this.hzTable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "报关单号码";
            this.columnHeader23.Width = 110;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "商品代码";
            this.columnHeader25.Width = 90;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "商品名称";
            this.columnHeader26.Width = 135;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "单位";
            this.columnHeader27.Width = 40;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "税种";
            this.columnHeader28.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader28.Width = 40;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "进货凭证号";
            this.columnHeader29.Width = 130;
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "数量";
            this.columnHeader30.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader30.Width = 85;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "计税金额";
            this.columnHeader31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader31.Width = 78;
            // 
            // columnHeader32
            // 
            this.columnHeader32.Text = "税额";
            this.columnHeader32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader32.Width = 72;
            // 
            // columnHeader33
            // 
            this.columnHeader33.Text = "备注";
            this.columnHeader33.Width = 36;
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "退税率";
            this.columnHeader34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader34.Width = 50;
            // 
            // columnHeader35
            // 
            this.columnHeader35.Text = "退税额";
            this.columnHeader35.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader35.Width = 72;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point( 256, 229 );
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size( 137, 12 );
            this.label16.TabIndex = 49;
            this.label16.Text = "发票号码模糊匹配长度：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add( this.sb_flag );
            this.tabPage2.Controls.Add( this.ck_qnt );
            this.tabPage2.Controls.Add( this.ck_note );
            this.tabPage2.Controls.Add( this.ck_cmcode );
            this.tabPage2.Controls.Add( this.ckTable );
            this.tabPage2.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage2.Size = new System.Drawing.Size( 984, 254 );
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "出口明细";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // sb_flag
            // 
            this.sb_flag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sb_flag.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.sb_flag.FormattingEnabled = true;
            this.sb_flag.Location = new System.Drawing.Point( 640, 56 );
            this.sb_flag.MinMatchLength = 0;
            this.sb_flag.Name = "sb_flag";
            this.sb_flag.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.sb_flag.Size = new System.Drawing.Size( 48, 20 );
            this.sb_flag.SpaceLength = 5;
            this.sb_flag.TabIndex = 35;
            this.sb_flag.Visible = false;
            this.sb_flag.Wildcard = "*";
            this.sb_flag.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.sb_flag_SelectedItemChanged );
            this.sb_flag.Items.Add( 0, "免税", "" );
            this.sb_flag.Items.Add( 1, "退税", "" );
            this.sb_flag.Items.Add( 2, "征税", "" );
            // 
            // ck_qnt
            // 
            this.ck_qnt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ck_qnt.FormatString = "0.0000";
            this.ck_qnt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ck_qnt.Location = new System.Drawing.Point( 400, 24 );
            this.ck_qnt.Name = "ck_qnt";
            this.ck_qnt.Size = new System.Drawing.Size( 80, 14 );
            this.ck_qnt.TabIndex = 33;
            this.ck_qnt.Text = "0";
            this.ck_qnt.TextType = JalteRel.WinForm.TextType.Number;
            this.ck_qnt.Visible = false;
            this.ck_qnt.TextChanged += new System.EventHandler( this.ck_qnt_TextChanged );
            this.ck_qnt.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ckTableControl_KeyDown );
            // 
            // ck_note
            // 
            this.ck_note.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ck_note.FormatString = "";
            this.ck_note.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ck_note.Location = new System.Drawing.Point( 480, 24 );
            this.ck_note.MaxLength = 10;
            this.ck_note.Name = "ck_note";
            this.ck_note.Size = new System.Drawing.Size( 88, 14 );
            this.ck_note.TabIndex = 32;
            this.ck_note.TextType = JalteRel.WinForm.TextType.Char;
            this.ck_note.Visible = false;
            this.ck_note.TextChanged += new System.EventHandler( this.ck_note_TextChanged );
            this.ck_note.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ckTableControl_KeyDown );
            // 
            // ck_cmcode
            // 
            this.ck_cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ck_cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.ck_cmcode.DropDownWidth = 250;
            this.ck_cmcode.FormattingEnabled = true;
            this.ck_cmcode.Location = new System.Drawing.Point( 112, 32 );
            this.ck_cmcode.MinMatchLength = 0;
            this.ck_cmcode.Name = "ck_cmcode";
            this.ck_cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.ck_cmcode.Size = new System.Drawing.Size( 96, 20 );
            this.ck_cmcode.SpaceLength = 5;
            this.ck_cmcode.TabIndex = 26;
            this.ck_cmcode.Visible = false;
            this.ck_cmcode.Wildcard = "*";
            this.ck_cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.ck_cmcode_SelectedItemChanged );
            this.ck_cmcode.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ckTableControl_KeyDown );
            // 
            // ckTable
            // 
            this.ckTable.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) );
            this.ckTable.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader21,
            this.columnHeader36,
            this.columnHeader57,
            this.columnHeader22,
            this.columnHeader37,
            this.columnHeader55,
            this.columnHeader56} );
            this.ckTable.FullRowSelect = true;
            this.ckTable.GridLines = true;
            this.ckTable.HideSelection = false;
            this.ckTable.Location = new System.Drawing.Point( 8, 8 );
            this.ckTable.MultiSelect = false;
            this.ckTable.Name = "ckTable";
            this.ckTable.Size = new System.Drawing.Size( 968, 232 );
            this.ckTable.SmallImageList = this.imageList1;
            this.ckTable.TabIndex = 25;
            this.ckTable.UseCompatibleStateImageBehavior = false;
            this.ckTable.View = System.Windows.Forms.View.Details;
            this.ckTable.SelectedIndexChanged += new System.EventHandler( this.ckTable_SelectedIndexChanged );
            this.ckTable.MouseDown += new System.Windows.Forms.MouseEventHandler( this.ckTable_MouseDown );
            this.ckTable.Click += new System.EventHandler( this.ckTable_Click );
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "报关单号码";
            this.columnHeader2.Width = 110;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "商品代码";
            this.columnHeader16.Width = 100;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "商品名称";
            this.columnHeader17.Width = 140;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "单位";
            this.columnHeader18.Width = 50;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "数量";
            this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader21.Width = 90;
            // 
            // columnHeader36
            // 
            this.columnHeader36.Text = "原币金额";
            this.columnHeader36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader36.Width = 90;
            // 
            // columnHeader57
            // 
            this.columnHeader57.Text = "人民币金额";
            this.columnHeader57.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader57.Width = 90;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "备注";
            this.columnHeader22.Width = 40;
            // 
            // columnHeader37
            // 
            this.columnHeader37.Text = "退税标志";
            this.columnHeader37.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader37.Width = 70;
            // 
            // columnHeader55
            // 
            this.columnHeader55.Text = "业务类型代码";
            this.columnHeader55.Width = 90;
            // 
            // columnHeader56
            // 
            this.columnHeader56.Text = "业务类型名称";
            this.columnHeader56.Width = 90;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add( this.jxs_date );
            this.tabPage3.Controls.Add( this.label18 );
            this.tabPage3.Controls.Add( this.sh_note );
            this.tabPage3.Controls.Add( this.sh_yb_hl );
            this.tabPage3.Controls.Add( this.sh_yb_amt );
            this.tabPage3.Controls.Add( this.busicode );
            this.tabPage3.Controls.Add( this.srpz_no );
            this.tabPage3.Controls.Add( this.sh_bgd_no );
            this.tabPage3.Controls.Add( this.shhzTable );
            this.tabPage3.Controls.Add( this.shTable );
            this.tabPage3.Controls.Add( this.button3 );
            this.tabPage3.Controls.Add( this.button7 );
            this.tabPage3.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage3.Size = new System.Drawing.Size( 984, 254 );
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "收汇明细";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // jxs_date
            // 
            this.jxs_date.CustomFormat = "yyyy-MM-dd";
            this.jxs_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.jxs_date.Location = new System.Drawing.Point( 88, 8 );
            this.jxs_date.Name = "jxs_date";
            this.jxs_date.Size = new System.Drawing.Size( 104, 21 );
            this.jxs_date.TabIndex = 49;
            this.jxs_date.Value = new System.DateTime( 2009, 12, 28, 0, 0, 0, 0 );
            this.jxs_date.KeyDown += new System.Windows.Forms.KeyEventHandler( this.jxs_date_KeyDown );
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point( 12, 12 );
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size( 77, 12 );
            this.label18.TabIndex = 48;
            this.label18.Text = "记销售日期：";
            // 
            // sh_note
            // 
            this.sh_note.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_note.FormatString = "";
            this.sh_note.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sh_note.Location = new System.Drawing.Point( 504, 56 );
            this.sh_note.MaxLength = 30;
            this.sh_note.Name = "sh_note";
            this.sh_note.Size = new System.Drawing.Size( 88, 14 );
            this.sh_note.TabIndex = 47;
            this.sh_note.TextType = JalteRel.WinForm.TextType.Char;
            this.sh_note.Visible = false;
            this.sh_note.TextChanged += new System.EventHandler( this.sh_note_TextChanged );
            this.sh_note.KeyDown += new System.Windows.Forms.KeyEventHandler( this.shTableControl_KeyDown );
            // 
            // sh_yb_hl
            // 
            this.sh_yb_hl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_yb_hl.FormatString = "0.00000";
            this.sh_yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sh_yb_hl.Location = new System.Drawing.Point( 424, 56 );
            this.sh_yb_hl.Name = "sh_yb_hl";
            this.sh_yb_hl.Size = new System.Drawing.Size( 80, 14 );
            this.sh_yb_hl.TabIndex = 46;
            this.sh_yb_hl.Text = "0";
            this.sh_yb_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.sh_yb_hl.Visible = false;
            this.sh_yb_hl.TextChanged += new System.EventHandler( this.sh_yb_hl_TextChanged );
            this.sh_yb_hl.KeyDown += new System.Windows.Forms.KeyEventHandler( this.shTableControl_KeyDown );
            // 
            // sh_yb_amt
            // 
            this.sh_yb_amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sh_yb_amt.FormatString = "0.00";
            this.sh_yb_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sh_yb_amt.Location = new System.Drawing.Point( 344, 56 );
            this.sh_yb_amt.Name = "sh_yb_amt";
            this.sh_yb_amt.Size = new System.Drawing.Size( 88, 14 );
            this.sh_yb_amt.TabIndex = 45;
            this.sh_yb_amt.Text = "0";
            this.sh_yb_amt.TextType = JalteRel.WinForm.TextType.Number;
            this.sh_yb_amt.Visible = false;
            this.sh_yb_amt.TextChanged += new System.EventHandler( this.sh_yb_amt_TextChanged );
            this.sh_yb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler( this.shTableControl_KeyDown );
            // 
            // busicode
            // 
            this.busicode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.busicode.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.busicode.DropDownWidth = 300;
            this.busicode.FormattingEnabled = true;
            this.busicode.Location = new System.Drawing.Point( 224, 72 );
            this.busicode.MinMatchLength = 0;
            this.busicode.Name = "busicode";
            this.busicode.ShowTextStyle = JalteRel.WinForm.ShowTextType.ValueAndText;
            this.busicode.Size = new System.Drawing.Size( 96, 20 );
            this.busicode.SpaceLength = 5;
            this.busicode.TabIndex = 44;
            this.busicode.Visible = false;
            this.busicode.Wildcard = "*";
            this.busicode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.busicode_SelectedItemChanged );
            this.busicode.KeyDown += new System.Windows.Forms.KeyEventHandler( this.shTableControl_KeyDown );
            // 
            // srpz_no
            // 
            this.srpz_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.srpz_no.FormatString = "";
            this.srpz_no.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.srpz_no.Location = new System.Drawing.Point( 136, 56 );
            this.srpz_no.MaxLength = 30;
            this.srpz_no.Name = "srpz_no";
            this.srpz_no.Size = new System.Drawing.Size( 88, 14 );
            this.srpz_no.TabIndex = 43;
            this.srpz_no.TextType = JalteRel.WinForm.TextType.Char;
            this.srpz_no.Visible = false;
            this.srpz_no.TextChanged += new System.EventHandler( this.srpz_no_TextChanged );
            this.srpz_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.shTableControl_KeyDown );
            // 
            // sh_bgd_no
            // 
            this.sh_bgd_no.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sh_bgd_no.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.sh_bgd_no.FormattingEnabled = true;
            this.sh_bgd_no.Location = new System.Drawing.Point( 24, 72 );
            this.sh_bgd_no.MinMatchLength = 0;
            this.sh_bgd_no.Name = "sh_bgd_no";
            this.sh_bgd_no.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.sh_bgd_no.Size = new System.Drawing.Size( 96, 20 );
            this.sh_bgd_no.SpaceLength = 5;
            this.sh_bgd_no.TabIndex = 42;
            this.sh_bgd_no.Visible = false;
            this.sh_bgd_no.Wildcard = "*";
            this.sh_bgd_no.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.sh_bgd_no_SelectedItemChanged );
            this.sh_bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.shTableControl_KeyDown );
            // 
            // shhzTable
            // 
            this.shhzTable.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader38,
            this.columnHeader39,
            this.columnHeader40,
            this.columnHeader41,
            this.columnHeader42,
            this.columnHeader43,
            this.columnHeader47,
            this.columnHeader48,
            this.columnHeader49} );
            this.shhzTable.FullRowSelect = true;
            this.shhzTable.GridLines = true;
            this.shhzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.shhzTable.Location = new System.Drawing.Point( 8, 192 );
            this.shhzTable.MultiSelect = false;
            this.shhzTable.Name = "shhzTable";
            this.shhzTable.Scrollable = false;
            this.shhzTable.Size = new System.Drawing.Size( 968, 21 );
            this.shhzTable.SmallImageList = this.imageList1;
            this.shhzTable.TabIndex = 41;
            this.shhzTable.UseCompatibleStateImageBehavior = false;
            this.shhzTable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader38
            // 
            this.columnHeader38.Text = "报关单号码";
            this.columnHeader38.Width = 110;
            // 
            // columnHeader39
            // 
            this.columnHeader39.Text = "收入凭证号码";
            this.columnHeader39.Width = 100;
            // 
            // columnHeader40
            // 
            this.columnHeader40.Text = "银行业务编号";
            this.columnHeader40.Width = 120;
            // 
            // columnHeader41
            // 
            this.columnHeader41.Text = "收汇币别";
            this.columnHeader41.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader41.Width = 70;
            // 
            // columnHeader42
            // 
            this.columnHeader42.Text = "收汇金额";
            this.columnHeader42.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader42.Width = 80;
            // 
            // columnHeader43
            // 
            this.columnHeader43.Text = "收汇金额";
            this.columnHeader43.Width = 80;
            // 
            // columnHeader47
            // 
            this.columnHeader47.Text = "付汇人";
            this.columnHeader47.Width = 200;
            // 
            // columnHeader48
            // 
            this.columnHeader48.Text = "付汇国家地区";
            this.columnHeader48.Width = 130;
            // 
            // columnHeader49
            // 
            this.columnHeader49.Text = "备注";
            this.columnHeader49.Width = 40;
            // 
            // shTable
            // 
            this.shTable.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader50,
            this.columnHeader51,
            this.columnHeader52,
            this.columnHeader44,
            this.columnHeader53,
            this.columnHeader54,
            this.columnHeader45,
            this.columnHeader46,
            this.columnHeader59} );
            this.shTable.FullRowSelect = true;
            this.shTable.GridLines = true;
            this.shTable.HideSelection = false;
            this.shTable.Location = new System.Drawing.Point( 8, 40 );
            this.shTable.MultiSelect = false;
            this.shTable.Name = "shTable";
            this.shTable.Size = new System.Drawing.Size( 968, 152 );
            this.shTable.SmallImageList = this.imageList1;
            this.shTable.TabIndex = 38;
            this.shTable.UseCompatibleStateImageBehavior = false;
            this.shTable.View = System.Windows.Forms.View.Details;
            this.shTable.SelectedIndexChanged += new System.EventHandler( this.shTable_SelectedIndexChanged );
            this.shTable.MouseDown += new System.Windows.Forms.MouseEventHandler( this.shTable_MouseDown );
            this.shTable.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler( this.shTable_ColumnWidthChanging );
            this.shTable.Click += new System.EventHandler( this.shTable_Click );
            // 
            // columnHeader50
            // 
            this.columnHeader50.Text = "报关单号码";
            this.columnHeader50.Width = 110;
            // 
            // columnHeader51
            // 
            this.columnHeader51.Text = "收入凭证号码";
            this.columnHeader51.Width = 100;
            // 
            // columnHeader52
            // 
            this.columnHeader52.Text = "银行业务编号";
            this.columnHeader52.Width = 120;
            // 
            // columnHeader44
            // 
            this.columnHeader44.Text = "收汇币别";
            this.columnHeader44.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader44.Width = 70;
            // 
            // columnHeader53
            // 
            this.columnHeader53.Text = "收汇金额";
            this.columnHeader53.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader53.Width = 80;
            // 
            // columnHeader54
            // 
            this.columnHeader54.Text = "收汇汇率";
            this.columnHeader54.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader54.Width = 80;
            // 
            // columnHeader45
            // 
            this.columnHeader45.Text = "付汇人";
            this.columnHeader45.Width = 200;
            // 
            // columnHeader46
            // 
            this.columnHeader46.Text = "付汇国家地区";
            this.columnHeader46.Width = 130;
            // 
            // columnHeader59
            // 
            this.columnHeader59.Text = "备注";
            this.columnHeader59.Width = 40;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point( 80, 224 );
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size( 64, 24 );
            this.button3.TabIndex = 40;
            this.button3.Text = "删除行";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler( this.button3_Click );
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point( 8, 224 );
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size( 64, 24 );
            this.button7.TabIndex = 39;
            this.button7.Text = "插入行";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler( this.button7_Click );
            // 
            // inv_noCheck
            // 
            this.inv_noCheck.AutoSize = true;
            this.inv_noCheck.Location = new System.Drawing.Point( 8, 528 );
            this.inv_noCheck.Name = "inv_noCheck";
            this.inv_noCheck.Size = new System.Drawing.Size( 246, 16 );
            this.inv_noCheck.TabIndex = 47;
            this.inv_noCheck.Text = "出口发票号码与报关单合同协议号一致(&R)";
            this.inv_noCheck.UseVisualStyleBackColor = true;
            this.inv_noCheck.Visible = false;
            this.inv_noCheck.CheckedChanged += new System.EventHandler( this.inv_noCheck_CheckedChanged );
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "XML文件|*.XML";
            // 
            // qntCheck
            // 
            this.qntCheck.AutoSize = true;
            this.qntCheck.Location = new System.Drawing.Point( 268, 528 );
            this.qntCheck.Name = "qntCheck";
            this.qntCheck.Size = new System.Drawing.Size( 138, 16 );
            this.qntCheck.TabIndex = 48;
            this.qntCheck.Text = "剩余数量自动计算(&Q)";
            this.qntCheck.UseVisualStyleBackColor = true;
            // 
            // kjCheck
            // 
            this.kjCheck.AutoSize = true;
            this.kjCheck.Checked = true;
            this.kjCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.kjCheck.Location = new System.Drawing.Point( 424, 528 );
            this.kjCheck.Name = "kjCheck";
            this.kjCheck.Size = new System.Drawing.Size( 294, 16 );
            this.kjCheck.TabIndex = 49;
            this.kjCheck.Text = "原币为人民币时自动添加跨境贸易业务类型代码(&K)";
            this.kjCheck.UseVisualStyleBackColor = true;
            // 
            // WxScanCodeTimer
            // 
            this.WxScanCodeTimer.Interval = 3000;
            this.WxScanCodeTimer.Tick += new System.EventHandler( this.ScanCodeTimer_Tick );
            // 
            // wxScanCheck
            // 
            this.wxScanCheck.AutoSize = true;
            this.wxScanCheck.Location = new System.Drawing.Point( 864, 232 );
            this.wxScanCheck.Name = "wxScanCheck";
            this.wxScanCheck.Size = new System.Drawing.Size( 138, 16 );
            this.wxScanCheck.TabIndex = 52;
            this.wxScanCheck.Text = "开启微信扫码录入(&W)";
            this.wxScanCheck.UseVisualStyleBackColor = true;
            this.wxScanCheck.Visible = false;
            this.wxScanCheck.CheckedChanged += new System.EventHandler( this.wxScanCheck_CheckedChanged );
            // 
            // salesMan
            // 
            this.salesMan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.salesMan.DropDownStyle = JalteRel.WinForm.DropDownType.ValueOnly;
            this.salesMan.DropDownWidth = 250;
            this.salesMan.FormattingEnabled = true;
            this.salesMan.Location = new System.Drawing.Point( 376, 232 );
            this.salesMan.MinMatchLength = 0;
            this.salesMan.Name = "salesMan";
            this.salesMan.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.salesMan.Size = new System.Drawing.Size( 120, 20 );
            this.salesMan.SpaceLength = 5;
            this.salesMan.TabIndex = 23;
            this.salesMan.Wildcard = "*";
            this.salesMan.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.salesMan_SelectedItemChanged );
            this.salesMan.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ControlKeyDown );
            this.salesMan.TextChanged += new System.EventHandler( this.salesMan_TextChanged );
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point( 324, 236 );
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size( 53, 12 );
            this.label19.TabIndex = 22;
            this.label19.Text = "业务员：";
            // 
            // salesManCheck
            // 
            this.salesManCheck.AutoSize = true;
            this.salesManCheck.Checked = true;
            this.salesManCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.salesManCheck.Location = new System.Drawing.Point( 504, 232 );
            this.salesManCheck.Name = "salesManCheck";
            this.salesManCheck.Size = new System.Drawing.Size( 138, 16 );
            this.salesManCheck.TabIndex = 53;
            this.salesManCheck.Text = "开启业务员数据项(&Y)";
            this.salesManCheck.UseVisualStyleBackColor = true;
            this.salesManCheck.CheckedChanged += new System.EventHandler( this.salesManCheck_CheckedChanged );
            // 
            // quickbsm
            // 
            this.quickbsm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.quickbsm.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.quickbsm.DropDownWidth = 300;
            this.quickbsm.FormattingEnabled = true;
            this.quickbsm.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.quickbsm.Location = new System.Drawing.Point( 88, 0 );
            this.quickbsm.MinMatchLength = 0;
            this.quickbsm.Name = "quickbsm";
            this.quickbsm.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.quickbsm.Size = new System.Drawing.Size( 184, 20 );
            this.quickbsm.SpaceLength = 5;
            this.quickbsm.TabIndex = 56;
            this.toolTip1.SetToolTip( this.quickbsm, "请输入报关单编码" );
            this.quickbsm.Wildcard = "*";
            this.quickbsm.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler( this.quickbsm_TextItemChanged );
            this.quickbsm.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.quickbsm_SelectedItemChanged );
            this.quickbsm.KeyDown += new System.Windows.Forms.KeyEventHandler( this.quickbsm_KeyDown );
            this.quickbsm.TextChanged += new System.EventHandler( this.quickbsm_TextChanged );
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point( 12, 4 );
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size( 77, 12 );
            this.label20.TabIndex = 55;
            this.label20.Text = "快速录入区：";
            // 
            // quickzyfp_no
            // 
            this.quickzyfp_no.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.quickzyfp_no.DropDownStyle = JalteRel.WinForm.DropDownType.Camparison;
            this.quickzyfp_no.FormattingEnabled = true;
            this.quickzyfp_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.quickzyfp_no.Location = new System.Drawing.Point( 320, 0 );
            this.quickzyfp_no.MinMatchLength = 8;
            this.quickzyfp_no.Name = "quickzyfp_no";
            this.quickzyfp_no.ShowTextStyle = JalteRel.WinForm.ShowTextType.TextOnly;
            this.quickzyfp_no.Size = new System.Drawing.Size( 176, 20 );
            this.quickzyfp_no.SpaceLength = 5;
            this.quickzyfp_no.TabIndex = 57;
            this.toolTip1.SetToolTip( this.quickzyfp_no, "请输入专用发票号码" );
            this.quickzyfp_no.Wildcard = "*";
            this.quickzyfp_no.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler( this.quickzyfp_no_TextItemChanged );
            this.quickzyfp_no.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler( this.quickzyfp_no_SelectedItemChanged );
            this.quickzyfp_no.KeyDown += new System.Windows.Forms.KeyEventHandler( this.quickzyfp_no_KeyDown );
            this.quickzyfp_no.TextChanged += new System.EventHandler( this.quickzyfp_no_TextChanged );
            // 
            // quickPanel
            // 
            this.quickPanel.Controls.Add( this.ScanCode );
            this.quickPanel.Controls.Add( this.quicknum );
            this.quickPanel.Controls.Add( this.quickbsm );
            this.quickPanel.Controls.Add( this.quickzyfp_no );
            this.quickPanel.Controls.Add( this.label20 );
            this.quickPanel.Location = new System.Drawing.Point( 504, 8 );
            this.quickPanel.Name = "quickPanel";
            this.quickPanel.Size = new System.Drawing.Size( 496, 32 );
            this.quickPanel.TabIndex = 58;
            this.quickPanel.Visible = false;
            // 
            // ScanCode
            // 
            this.ScanCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ScanCode.Location = new System.Drawing.Point( 88, 0 );
            this.ScanCode.Name = "ScanCode";
            this.ScanCode.Size = new System.Drawing.Size( 408, 21 );
            this.ScanCode.TabIndex = 64;
            this.ScanCode.Visible = false;
            this.ScanCode.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ScanCode_KeyDown );
            // 
            // quicknum
            // 
            this.quicknum.Location = new System.Drawing.Point( 280, 0 );
            this.quicknum.Name = "quicknum";
            this.quicknum.Size = new System.Drawing.Size( 32, 21 );
            this.quicknum.TabIndex = 65;
            this.toolTip1.SetToolTip( this.quicknum, "请输入专用发票连号份数" );
            this.quicknum.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.quicknum.KeyDown += new System.Windows.Forms.KeyEventHandler( this.quicknum_KeyDown );
            // 
            // ewmPanel
            // 
            this.ewmPanel.BackColor = System.Drawing.Color.White;
            this.ewmPanel.Controls.Add( this.ewmImage );
            this.ewmPanel.Location = new System.Drawing.Point( 860, 254 );
            this.ewmPanel.Name = "ewmPanel";
            this.ewmPanel.Size = new System.Drawing.Size( 136, 136 );
            this.ewmPanel.TabIndex = 62;
            this.ewmPanel.Visible = false;
            // 
            // ewmImage
            // 
            this.ewmImage.Location = new System.Drawing.Point( 10, 10 );
            this.ewmImage.Name = "ewmImage";
            this.ewmImage.Size = new System.Drawing.Size( 117, 117 );
            this.ewmImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ewmImage.TabIndex = 60;
            this.ewmImage.TabStop = false;
            this.ewmImage.Visible = false;
            this.ewmImage.Click += new System.EventHandler( this.ewmImage_Click );
            // 
            // ScanCheck
            // 
            this.ScanCheck.AutoSize = true;
            this.ScanCheck.Location = new System.Drawing.Point( 704, 232 );
            this.ScanCheck.Name = "ScanCheck";
            this.ScanCheck.Size = new System.Drawing.Size( 114, 16 );
            this.ScanCheck.TabIndex = 64;
            this.ScanCheck.Text = "开启扫码录入(&E)";
            this.ScanCheck.UseVisualStyleBackColor = true;
            this.ScanCheck.Visible = false;
            this.ScanCheck.CheckedChanged += new System.EventHandler( this.ScanCheck_CheckedChanged );
            // 
            // ReadDocumentMatchWorker
            // 
            this.ReadDocumentMatchWorker.DoWork += new System.ComponentModel.DoWorkEventHandler( this.ReadDocumentMatchWorker_DoWork );
            this.ReadDocumentMatchWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler( this.ReadDocumentMatchWorker_RunWorkerCompleted );
            // 
            // rmb_amt
            // 
            this.rmb_amt.BackColor = System.Drawing.SystemColors.Window;
            this.rmb_amt.Location = new System.Drawing.Point( 112, 200 );
            this.rmb_amt.MaxLength = 12;
            this.rmb_amt.Name = "rmb_amt";
            this.rmb_amt.ReadOnly = true;
            this.rmb_amt.Size = new System.Drawing.Size( 144, 21 );
            this.rmb_amt.TabIndex = 66;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point( 36, 204 );
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size( 77, 12 );
            this.label21.TabIndex = 65;
            this.label21.Text = "人民币金额：";
            // 
            // inv_noAutoAddCheck
            // 
            this.inv_noAutoAddCheck.AutoSize = true;
            this.inv_noAutoAddCheck.Location = new System.Drawing.Point( 80, 512 );
            this.inv_noAutoAddCheck.Name = "inv_noAutoAddCheck";
            this.inv_noAutoAddCheck.Size = new System.Drawing.Size( 162, 16 );
            this.inv_noAutoAddCheck.TabIndex = 67;
            this.inv_noAutoAddCheck.Text = "出口发票号码自动递增(&Z)";
            this.inv_noAutoAddCheck.UseVisualStyleBackColor = true;
            this.inv_noAutoAddCheck.Visible = false;
            // 
            // inv_noMode
            // 
            this.inv_noMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.inv_noMode.FormattingEnabled = true;
            this.inv_noMode.Items.AddRange( new object[] {
            "请选择出口发票号码默认填写规则",
            "出口发票号码自动递增",
            "出口发票号码与报关单合同协议号一致"} );
            this.inv_noMode.Location = new System.Drawing.Point( 8, 525 );
            this.inv_noMode.Name = "inv_noMode";
            this.inv_noMode.Size = new System.Drawing.Size( 240, 20 );
            this.inv_noMode.TabIndex = 47;
            this.inv_noMode.SelectedIndexChanged += new System.EventHandler( this.inv_noMode_SelectedIndexChanged );
            // 
            // TssbForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size( 1009, 553 );
            this.Controls.Add( this.salesManCheck );
            this.Controls.Add( this.rmb_amt );
            this.Controls.Add( this.label21 );
            this.Controls.Add( this.ScanCheck );
            this.Controls.Add( this.ewmPanel );
            this.Controls.Add( this.BgdTable );
            this.Controls.Add( this.quickPanel );
            this.Controls.Add( this.salesMan );
            this.Controls.Add( this.label19 );
            this.Controls.Add( this.wxScanCheck );
            this.Controls.Add( this.kjCheck );
            this.Controls.Add( this.qntCheck );
            this.Controls.Add( this.tabControl1 );
            this.Controls.Add( this.biname );
            this.Controls.Add( this.label13 );
            this.Controls.Add( this.yb_hl );
            this.Controls.Add( this.label14 );
            this.Controls.Add( this.usd_hl );
            this.Controls.Add( this.label15 );
            this.Controls.Add( this.lj_date );
            this.Controls.Add( this.label12 );
            this.Controls.Add( this.ht_no );
            this.Controls.Add( this.label11 );
            this.Controls.Add( this.cjname );
            this.Controls.Add( this.label10 );
            this.Controls.Add( this.button2 );
            this.Controls.Add( this.button4 );
            this.Controls.Add( this.button1 );
            this.Controls.Add( this.bsm );
            this.Controls.Add( this.yqshzm_no );
            this.Controls.Add( this.label9 );
            this.Controls.Add( this.label8 );
            this.Controls.Add( this.note );
            this.Controls.Add( this.label7 );
            this.Controls.Add( this.dlzm_no );
            this.Controls.Add( this.label6 );
            this.Controls.Add( this.inv_no );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.hgdjc_no );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.ldlp_no );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.sb_pc );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.sb_ym );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.inv_noMode );
            this.Controls.Add( this.inv_noCheck );
            this.Controls.Add( this.inv_noAutoAddCheck );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TssbForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "申报数据维护";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.TssbForm_FormClosing );
            this.tabControl1.ResumeLayout( false );
            this.tabPage1.ResumeLayout( false );
            this.tabPage1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDown1 ) ).EndInit();
            this.tabPage2.ResumeLayout( false );
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout( false );
            this.tabPage3.PerformLayout();
            this.quickPanel.ResumeLayout( false );
            this.quickPanel.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.quicknum ) ).EndInit();
            this.ewmPanel.ResumeLayout( false );
            this.ewmPanel.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.ewmImage ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion
    }
}
