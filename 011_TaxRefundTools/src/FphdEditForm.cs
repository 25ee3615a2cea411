/*
 * Runs a modal dialog for entering one invoice inquiry record against a purchase invoice number.
 * The constructor stores the company code, web page and password, builds a Server from the company
 * code and fills the invoice-number list from it. Picking a number loads that invoice's header
 * from the server, then downloads the invoice data and lists its items; picking an item copies the
 * item's fields into the form. The TextChanged handlers keep tax, refund and unit price derived
 * from amount, quantity and rates as values change. Save checks the fields in a fixed order, saves
 * supplier details through Server and then submits the record through WssbServer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalteRel;
using Belsadex.Common;
using System.Data;

namespace TaxRefundTools
{
    public class FphdEditForm : Form
    {
        /// <summary>
        /// Its selected item's code is the key passed to GetZyfpHdInfo and DownloadZyfpData and is
        /// stored as zyfp_no in the saved row.
        /// </summary>
        private JalteRel.WinForm.ComboBox zyfp_no;
        private System.Windows.Forms.TextBox cmcode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker kpdate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox swjgmc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ghqymc;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox ghnsrsbh;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox cmname;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox cmunit;
        private System.Windows.Forms.Label label8;
        private JalteRel.WinForm.TextBox qnt;
        private System.Windows.Forms.Label label14;
        private JalteRel.WinForm.TextBox dj;
        private System.Windows.Forms.Label label9;
        private JalteRel.WinForm.TextBox amt;
        private System.Windows.Forms.Label label10;
        private JalteRel.WinForm.TextBox zsl;
        private System.Windows.Forms.Label label11;
        private JalteRel.WinForm.TextBox se;
        private System.Windows.Forms.Label label12;
        private JalteRel.WinForm.TextBox tsl;
        private System.Windows.Forms.Label label13;
        private JalteRel.WinForm.TextBox ts_amt;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TextBox bgd_no;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox fhyy;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.DateTimePicker lj_date;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Holds the 1-based item numbers of the downloaded invoice; its SelectedIndex is used
        /// directly as the row index into the second downloaded table.
        /// </summary>
        private ComboBox itemIndex;
        private Label label19;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Built from cpcode in the constructor and used for the invoice list, header lookup, unit
        /// and rate lookup, the supplier save and the invoice download.
        /// </summary>
        private Belsadex.Common.Server serverobj;

        /// <summary>
        /// InitializeComponent has to run first because GetZyfp fills zyfp_no, and serverobj has to
        /// be built before GetZyfp calls it.
        /// </summary>
        public FphdEditForm(string cpcode,string ysWebPage,string caPassword)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            this.InitializeComponent();
            //
            //在 InitializeComponent() 调用之后添加任何构造函数代码
            //
            this.cpcode = cpcode;
            serverobj = new Server(cpcode);
            this.YSWebPage = ysWebPage;
            this.CAPassword = caPassword;
            // If the server call fails, an error box is shown and the list stays empty; the form
            // still opens.
            GetZyfp();
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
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
            this.zyfp_no = new JalteRel.WinForm.ComboBox();
            this.cmcode = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.kpdate = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.swjgmc = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ghqymc = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ghnsrsbh = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmname = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmunit = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.qnt = new JalteRel.WinForm.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.dj = new JalteRel.WinForm.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.amt = new JalteRel.WinForm.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.zsl = new JalteRel.WinForm.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.se = new JalteRel.WinForm.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tsl = new JalteRel.WinForm.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.ts_amt = new JalteRel.WinForm.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.bgd_no = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.fhyy = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.lj_date = new System.Windows.Forms.DateTimePicker();
            this.label18 = new System.Windows.Forms.Label();
            this.itemIndex = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // zyfp_no
            // 
            this.zyfp_no.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.zyfp_no.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.zyfp_no.FormattingEnabled = true;
            this.zyfp_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.zyfp_no.Location = new System.Drawing.Point(136, 8);
            this.zyfp_no.MinMatchLength = 0;
            this.zyfp_no.Name = "zyfp_no";
            this.zyfp_no.ShowTextStyle = JalteRel.WinForm.ShowTextType.TrimOff;
            this.zyfp_no.Size = new System.Drawing.Size(144, 20);
            this.zyfp_no.SpaceLength = 5;
            this.zyfp_no.TabIndex = 1;
            this.zyfp_no.Wildcard = "*";
            this.zyfp_no.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.zyfp_no_SelectedItemChanged);
            this.zyfp_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.zyfp_no_KeyDown);
            // 
            // cmcode
            // 
            this.cmcode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cmcode.Location = new System.Drawing.Point(136, 136);
            this.cmcode.MaxLength = 12;
            this.cmcode.Name = "cmcode";
            this.cmcode.Size = new System.Drawing.Size(144, 21);
            this.cmcode.TabIndex = 13;
            this.cmcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(72, 140);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "商品代码：";
            // 
            // kpdate
            // 
            this.kpdate.CustomFormat = "yyyy-MM-dd";
            this.kpdate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.kpdate.Location = new System.Drawing.Point(360, 104);
            this.kpdate.Name = "kpdate";
            this.kpdate.Size = new System.Drawing.Size(144, 21);
            this.kpdate.TabIndex = 11;
            this.kpdate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            this.kpdate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(296, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "开票日期：";
            // 
            // swjgmc
            // 
            this.swjgmc.Location = new System.Drawing.Point(136, 40);
            this.swjgmc.MaxLength = 50;
            this.swjgmc.Name = "swjgmc";
            this.swjgmc.Size = new System.Drawing.Size(368, 21);
            this.swjgmc.TabIndex = 5;
            this.swjgmc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "供货方征收机关名称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(48, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "进货凭证号码：";
            // 
            // ghqymc
            // 
            this.ghqymc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ghqymc.Location = new System.Drawing.Point(136, 72);
            this.ghqymc.MaxLength = 50;
            this.ghqymc.Name = "ghqymc";
            this.ghqymc.Size = new System.Drawing.Size(368, 21);
            this.ghqymc.TabIndex = 7;
            this.ghqymc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(36, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(101, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "供货方企业名称：";
            // 
            // ghnsrsbh
            // 
            this.ghnsrsbh.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ghnsrsbh.Location = new System.Drawing.Point(136, 104);
            this.ghnsrsbh.MaxLength = 20;
            this.ghnsrsbh.Name = "ghnsrsbh";
            this.ghnsrsbh.Size = new System.Drawing.Size(144, 21);
            this.ghnsrsbh.TabIndex = 9;
            this.ghnsrsbh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(125, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "供货方纳税人识别号：";
            // 
            // cmname
            // 
            this.cmname.Location = new System.Drawing.Point(360, 136);
            this.cmname.MaxLength = 50;
            this.cmname.Name = "cmname";
            this.cmname.Size = new System.Drawing.Size(144, 21);
            this.cmname.TabIndex = 15;
            this.cmname.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(296, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 14;
            this.label7.Text = "商品名称：";
            // 
            // cmunit
            // 
            this.cmunit.Location = new System.Drawing.Point(136, 168);
            this.cmunit.MaxLength = 20;
            this.cmunit.Name = "cmunit";
            this.cmunit.Size = new System.Drawing.Size(144, 21);
            this.cmunit.TabIndex = 17;
            this.cmunit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(72, 172);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 16;
            this.label8.Text = "计量单位：";
            // 
            // qnt
            // 
            this.qnt.FormatString = "0.000000";
            this.qnt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.qnt.Location = new System.Drawing.Point(360, 168);
            this.qnt.Name = "qnt";
            this.qnt.Size = new System.Drawing.Size(144, 21);
            this.qnt.TabIndex = 19;
            this.qnt.Text = "0";
            this.qnt.TextType = JalteRel.WinForm.TextType.Decimal;
            this.qnt.TextChanged += new System.EventHandler(this.qnt_TextChanged);
            this.qnt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(320, 172);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 18;
            this.label14.Text = "数量：";
            // 
            // dj
            // 
            this.dj.FormatString = "0.00";
            this.dj.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dj.Location = new System.Drawing.Point(136, 200);
            this.dj.Name = "dj";
            this.dj.Size = new System.Drawing.Size(144, 21);
            this.dj.TabIndex = 21;
            this.dj.Text = "0";
            this.dj.TextType = JalteRel.WinForm.TextType.Decimal;
            this.dj.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(96, 204);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 20;
            this.label9.Text = "单价：";
            // 
            // amt
            // 
            this.amt.FormatString = "0.00";
            this.amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.amt.Location = new System.Drawing.Point(360, 200);
            this.amt.Name = "amt";
            this.amt.Size = new System.Drawing.Size(144, 21);
            this.amt.TabIndex = 23;
            this.amt.Text = "0";
            this.amt.TextType = JalteRel.WinForm.TextType.Decimal;
            this.amt.TextChanged += new System.EventHandler(this.amt_TextChanged);
            this.amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(296, 204);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 22;
            this.label10.Text = "计税金额：";
            // 
            // zsl
            // 
            this.zsl.FormatString = "0.00";
            this.zsl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.zsl.Location = new System.Drawing.Point(136, 232);
            this.zsl.Name = "zsl";
            this.zsl.Size = new System.Drawing.Size(144, 21);
            this.zsl.TabIndex = 25;
            this.zsl.Text = "0";
            this.zsl.TextType = JalteRel.WinForm.TextType.Decimal;
            this.zsl.TextChanged += new System.EventHandler(this.amt_TextChanged);
            this.zsl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(84, 236);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 24;
            this.label11.Text = "征税率：";
            // 
            // se
            // 
            this.se.FormatString = "0.00";
            this.se.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.se.Location = new System.Drawing.Point(360, 232);
            this.se.Name = "se";
            this.se.Size = new System.Drawing.Size(144, 21);
            this.se.TabIndex = 27;
            this.se.Text = "0";
            this.se.TextType = JalteRel.WinForm.TextType.Decimal;
            this.se.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(320, 236);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 26;
            this.label12.Text = "税额：";
            // 
            // tsl
            // 
            this.tsl.FormatString = "0.00";
            this.tsl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tsl.Location = new System.Drawing.Point(136, 264);
            this.tsl.Name = "tsl";
            this.tsl.Size = new System.Drawing.Size(144, 21);
            this.tsl.TabIndex = 29;
            this.tsl.Text = "0";
            this.tsl.TextType = JalteRel.WinForm.TextType.Decimal;
            this.tsl.TextChanged += new System.EventHandler(this.amt_TextChanged);
            this.tsl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(84, 268);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 28;
            this.label13.Text = "退税率：";
            // 
            // ts_amt
            // 
            this.ts_amt.FormatString = "0.00";
            this.ts_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ts_amt.Location = new System.Drawing.Point(360, 264);
            this.ts_amt.Name = "ts_amt";
            this.ts_amt.Size = new System.Drawing.Size(144, 21);
            this.ts_amt.TabIndex = 31;
            this.ts_amt.Text = "0";
            this.ts_amt.TextType = JalteRel.WinForm.TextType.Decimal;
            this.ts_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(308, 268);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 30;
            this.label15.Text = "退税额：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(440, 360);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 40;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(368, 360);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 39;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(256, 360);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 38;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // bgd_no
            // 
            this.bgd_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.bgd_no.Location = new System.Drawing.Point(136, 296);
            this.bgd_no.MaxLength = 18;
            this.bgd_no.Name = "bgd_no";
            this.bgd_no.Size = new System.Drawing.Size(144, 21);
            this.bgd_no.TabIndex = 33;
            this.bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(24, 300);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(113, 12);
            this.label16.TabIndex = 32;
            this.label16.Text = "报关单号码(18位)：";
            // 
            // fhyy
            // 
            this.fhyy.Location = new System.Drawing.Point(136, 328);
            this.fhyy.MaxLength = 50;
            this.fhyy.Name = "fhyy";
            this.fhyy.Size = new System.Drawing.Size(368, 21);
            this.fhyy.TabIndex = 37;
            this.fhyy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(72, 332);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 12);
            this.label17.TabIndex = 36;
            this.label17.Text = "发函原因：";
            // 
            // lj_date
            // 
            this.lj_date.CustomFormat = "yyyy-MM-dd";
            this.lj_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.lj_date.Location = new System.Drawing.Point(360, 296);
            this.lj_date.Name = "lj_date";
            this.lj_date.Size = new System.Drawing.Size(144, 21);
            this.lj_date.TabIndex = 35;
            this.lj_date.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(296, 300);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(65, 12);
            this.label18.TabIndex = 34;
            this.label18.Text = "出口日期：";
            // 
            // itemIndex
            // 
            this.itemIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.itemIndex.FormattingEnabled = true;
            this.itemIndex.Location = new System.Drawing.Point(360, 8);
            this.itemIndex.Name = "itemIndex";
            this.itemIndex.Size = new System.Drawing.Size(144, 20);
            this.itemIndex.TabIndex = 3;
            this.itemIndex.SelectedIndexChanged += new System.EventHandler(this.itemIndex_SelectedIndexChanged);
            this.itemIndex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(296, 12);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 12);
            this.label19.TabIndex = 2;
            this.label19.Text = "发票项号：";
            // 
            // FphdEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(513, 393);
            this.Controls.Add(this.itemIndex);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.lj_date);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.fhyy);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.bgd_no);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ts_amt);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tsl);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.se);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.zsl);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.amt);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.dj);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.qnt);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.cmunit);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cmname);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.ghqymc);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ghnsrsbh);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.zyfp_no);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.swjgmc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.kpdate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmcode);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FphdEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加发票函调信息";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// 出口企业代码
        /// </summary>
        private string cpcode="";
        /// <summary>
        /// 出口企业CA托收服务器访问地址
        /// </summary>
        private string YSWebPage = "";
        /// <summary>
        /// CA访问帐户口令
        /// </summary>
        private string CAPassword = "";
        /// <summary>
        /// 征税发票缓存数据
        /// </summary>
        private DataSet zyfpds=null;
        
        /// <summary>
        /// Refills zyfp_no from the zyfp_no column of every row GetAllZyfp returns; a DBNull value
        /// fails the string cast, which stops the fill at that row and shows the error.
        /// </summary>
        private void GetZyfp()
        {
            try
            {
                DataTable gethd = serverobj.GetAllZyfp("");
                this.zyfp_no.Items.Clear();
                foreach (DataRow dr in gethd.Rows)
                {
                    this.zyfp_no.Items.Add(0, (string)dr["zyfp_no"], "");
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region "自定义函数"
        /// <summary>
        /// Resets the form for the next record after a save-and-add; swjgmc, kpdate, cmcode,
        /// cmname, cmunit and lj_date keep their current values.
        /// </summary>
        private void ClearText()
        {
            try
            {
                Tag = 0;
                zyfp_no.SelectedIndex = -1;
                zyfp_no.Focus();
                ghqymc.Text = "";
                ghnsrsbh.Text = "";
                qnt.Text = "0";
                dj.Text = "0";
                amt.Text = "0";
                // zsl starts at 0.17, the top of the range Save accepts; because amt is already
                // "0", the TextChanged recompute gives se and ts_amt of 0.
                zsl.Text = "0.17";
                se.Text = "0";
                tsl.Text = "0";
                ts_amt.Text = "0";
                bgd_no.Text = "";
                fhyy.Text = "";
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Gives the three-column supplier schema; Save takes a row from it with NewRow but never
        /// adds that row to the table and passes only the row to SaveGhQyxx.
        /// </summary>
        private DataTable CreateGhqyxxTable()
        {
            DataTable tbl=new DataTable();
            tbl.Columns.Add("nsrmc",typeof(string));
            tbl.Columns.Add("nsrsbh",typeof(string));
            tbl.Columns.Add("swjgmc",typeof(string));
            tbl.AcceptChanges();
            return tbl;
        }
        private void ReadZyfpInfo()
        {
            try
            {
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Checks run in order, and the first one that fails shows a prompt, focuses its field and
        /// returns without saving; isAdd picks between staying open for another record and closing
        /// with OK.
        /// </summary>
        private void Save(bool isAdd)
        {
            try
            {
                DataRow dr;
                if (zyfp_no.SelectedIndex<0)
                {
                    MessageBox.Show(this, "请输入进货凭证号码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    zyfp_no.Focus();
                    return;
                }
                if (this.swjgmc.Text.Trim() == "")
                {
                    MessageBox.Show(this, "请输入供货方征收机关名称！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.swjgmc.Focus();
                    return;
                }
                else if (this.ghqymc.Text.Trim() == "")
                {
                    MessageBox.Show(this, "请输入供货方企业名称！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.ghqymc.Focus();
                    return;
                }
                else if (this.ghnsrsbh.Text.Trim() == "")
                {
                    MessageBox.Show(this, "请输入供货方纳税人识别号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.ghnsrsbh.Focus();
                    return;
                }
                else if (this.ghnsrsbh.Text.Trim().Length < 15 || this.ghnsrsbh.Text.Trim().Length > 20)
                {
                    MessageBox.Show(this, "供货方纳税人识别号必须为15位至20位！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.ghnsrsbh.Focus();
                    return;
                }
                else if (this.cmcode.Text.Trim() == "")
                {
                    MessageBox.Show(this, "请输入商品代码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.cmcode.Focus();
                    return;
                }
                else if (this.cmcode.Text.Trim().Length < 8)
                {
                    MessageBox.Show(this, "商品代码必须大于等于8位数字！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.cmcode.Focus();
                    return;
                }
                else if (this.cmname.Text.Trim() == "")
                {
                    MessageBox.Show(this, "请输入商品名称！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.cmname.Focus();
                    return;
                }
                else if (this.cmunit.Text.Trim() == "")
                {
                    MessageBox.Show(this, "请输入计量单位！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.cmunit.Focus();
                    return;
                }
                else if ((Convert.ToDouble(zsl.Text) < 0) || (Convert.ToDouble(zsl.Text) > 0.17))
                {
                    MessageBox.Show(this, "征税率允许范围0-0.17！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.zsl.Focus();
                    return;
                }
                else if ((Convert.ToDouble(tsl.Text) < 0) || (Convert.ToDouble(tsl.Text) > 0.17))
                {
                    MessageBox.Show(this, "退税率允许范围0-0.17！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.tsl.Focus();
                    return;
                }
                else if ((this.bgd_no.Text.Trim().Length != 9) && (this.bgd_no.Text.Trim().Length!=18))
                {
                    MessageBox.Show(this, "报关单号码必须为18位或9位！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.bgd_no.Focus();
                    return;
                }
                else if (this.fhyy.Text.Trim() == "")
                {
                    MessageBox.Show(this, "请输入发函原因！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.fhyy.Focus();
                    return;
                }
                else if (this.fhyy.Text.Trim().Length > 100)
                {
                    MessageBox.Show(this, "发函原因请控制在100字以内！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.fhyy.Focus();
                    return;
                }
                #region 保存发票数据
                // A new WssbServer is built for each save from YSWebPage and CAPassword;
                // CreateFphdTable only provides the column schema, and the row goes straight to
                // AddFphd.
                WssbServer wssb = new WssbServer(YSWebPage,CAPassword);
                dr = wssb.CreateFphdTable().NewRow();
                dr["zyfp_no"] = zyfp_no.SelectedItem.code;
                dr["swjgmc"] = this.swjgmc.Text;
                dr["ghqymc"] = this.ghqymc.Text;
                dr["ghnsrsbh"] = this.ghnsrsbh.Text;
                dr["kpdate"] = this.kpdate.Value;
                dr["cmcode"] = this.cmcode.Text;
                dr["cmname"] = this.cmname.Text;
                dr["cmunit"] = this.cmunit.Text;
                dr["qnt"] = Convert.ToDouble(this.qnt.Text);
                dr["dj"] = Convert.ToDouble(this.dj.Text);
                dr["amt"] = Convert.ToDouble(this.amt.Text);
                dr["zsl"] = Convert.ToDouble(this.zsl.Text);
                dr["se"] = Convert.ToDouble(this.se.Text);
                dr["tsl"] = Convert.ToDouble(this.tsl.Text);
                dr["ts_amt"] = Convert.ToDouble(this.ts_amt.Text);
                dr["bgd_no"] = this.bgd_no.Text;
                dr["lj_date"] = this.lj_date.Value;
                dr["fhyy"] = this.fhyy.Text;
                #endregion

                #region 上传供货企业信息
                // The supplier details are saved before AddFphd; if AddFphd then throws, the
                // supplier save has already happened and the catch leaves the form open.
                DataRow ghdr = this.CreateGhqyxxTable().NewRow();
                ghdr["nsrmc"] = this.ghqymc.Text;
                ghdr["nsrsbh"] = this.ghnsrsbh.Text;
                ghdr["swjgmc"] = this.swjgmc.Text;
                serverobj.SaveGhQyxx(ghdr);
                #endregion

                wssb.AddFphd(dr);
                // wssb.Message is shown once AddFphd returns, whatever its text.
                MessageBox.Show(this, wssb.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (isAdd)
                {
                    ClearText();
                    zyfp_no.Focus();
                }
                else
                {
                    // Setting DialogResult closes the modal form, and the caller receives OK.
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region "事件"
        /// <summary>
        /// Enter moves focus forward and Backspace in an empty or read-only box moves it back. The
        /// Backspace branch acts only on a System.Windows.Forms.TextBox; the invoice date picker and
        /// the item list, which share this handler, keep the key.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Moves forward through tab stops without wrapping, so Enter on the last
                    // control does not move focus.
                    SelectNextControl(sender as Control, true, true, false, false);
                    if (sender == cmcode)
                    {
                        if (cmcode.Text != "")
                        {
                            // GetCmtsl's result is divided by 100 for display: 13 becomes "0.13".
                            // Writing tsl fires amt_TextChanged, so ts_amt follows the new rate.
                            tsl.Text = (serverobj.GetCmtsl(cmcode.Text, "V", DateTime.Now.Date) / 100d).ToString("0.00");
                        }
                    }
                    break;
                case Keys.Back:
                    if (sender is TextBox && ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly == true))
                        SelectNextControl(sender as Control, false, true, false, false);
                    break;
                default:
                    // Any other key is left for the control to handle.
                    return;
            }
        }

        /// <summary>
        /// Unit price is derived as amt / qnt, and only when qnt &gt; 0, so a zero quantity leaves
        /// dj unchanged and avoids dividing by zero. Example: amt 1000, qnt 4 gives dj 250.00. A
        /// box that holds no number yet (a lone "." or "-" being typed) leaves dj unchanged too.
        /// </summary>
        private void qnt_TextChanged(object sender, EventArgs e)
        {
            double number;
            // Both boxes are checked with TryParse first, so the Parse calls below cannot fail.
            if (!double.TryParse(qnt.Text, out number) || !double.TryParse(amt.Text, out number))
                return;
            if (double.Parse(qnt.Text) > 0)
                dj.Text = (double.Parse(amt.Text) / double.Parse(qnt.Text)).ToString("0.00");
        }

        /// <summary>
        /// Recomputes tax (se = amt * zsl) and refund (ts_amt = amt * tsl) whenever amt, zsl or tsl
        /// changes, then refreshes the unit price. Example: amt 1000, zsl 0.17, tsl 0.13 gives se
        /// 170.00 and ts_amt 130.00. A cleared box reads "0"; while a box holds no number yet (a
        /// lone "." or "-" being typed) the results are left as they are.
        /// </summary>
        private void amt_TextChanged(object sender, EventArgs e)
        {
            double number;
            if (!double.TryParse(amt.Text, out number) || !double.TryParse(zsl.Text, out number) || !double.TryParse(tsl.Text, out number))
                return;
            se.Text = (double.Parse(amt.Text) * double.Parse(zsl.Text)).ToString("0.00");
            ts_amt.Text = (double.Parse(amt.Text) * double.Parse(tsl.Text)).ToString("0.00");
            // Refreshes dj as well, because a change of amt changes amt / qnt.
            qnt_TextChanged(sender, e);
        }

        /// <summary>
        /// Works in two phases: it fills the header fields from GetZyfpHdInfo, then downloads the
        /// invoice data and lists its items. Any exception is shown as an error box.
        /// </summary>
        private void zyfp_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                // A cleared selection, as ClearText makes, does nothing.
                if (zyfp_no.SelectedIndex < 0) return;
                DataTable hd = serverobj.GetZyfpHdInfo(zyfp_no.SelectedItem.code);
                if (hd.Rows.Count>0)
                {
                    DataRow hdr = hd.Rows[0];
                    zsl.Text = "0.17";
                    cmunit.Text = "";
                    dj.Text = "0";
                    tsl.Text = "0";

                    // The string casts throw if a column holds DBNull, and the catch then shows an
                    // error; bgd_no uses "as string", so a DBNull there becomes empty text.
                    swjgmc.Text = (string)hdr["swjgmc"];
                    ghqymc.Text = (string)hdr["nsrmc"];
                    ghnsrsbh.Text = (string)hdr["xfswsbh"];
                    kpdate.Value =Convert.ToDateTime(hdr["kprq"]);
                    cmcode.Text = (string)hdr["cmcode"];
                    bgd_no.Text=hdr["bgd_no"] as string;
                    lj_date.Value = Convert.ToDateTime(hdr["lj_date"]);

                    if (cmcode.Text != "")
                    {
                        cmunit.Text = serverobj.GetCmunit(cmcode.Text, DateTime.Now.Date);
                        // The unit and refund rate come from server lookups on cmcode and the
                        // current date, not from the header row.
                        tsl.Text = (serverobj.GetCmtsl(cmcode.Text, "V", DateTime.Now.Date) / 100d).ToString("0.00");
                    }

                    qnt.Text = Convert.ToDouble(hdr["qnt"]).ToString("0.000000");
                    if (Convert.ToDouble(hdr["amt"]) > 0)
                        zsl.Text = (Convert.ToDouble(hdr["se"]) / Convert.ToDouble(hdr["amt"])).ToString("0.00");
                    // Writing amt fires amt_TextChanged, which recomputes se, ts_amt and dj; se is
                    // written last so the header's tax replaces amt * zsl.
                    amt.Text = Convert.ToDouble(hdr["amt"]).ToString("0.00");
                    se.Text = Convert.ToDouble(hdr["se"]).ToString("0.00");
                }

                // Items are listed only when exactly two tables come back and both have rows; 3
                // item rows give the entries "1", "2", "3".
                zyfpds = serverobj.DownloadZyfpData(zyfp_no.SelectedItem.code);
                itemIndex.Items.Clear();
                if (zyfpds.Tables.Count == 2 && zyfpds.Tables[0].Rows.Count>0 && zyfpds.Tables[1].Rows.Count>0)
                {
                    for (int i = 0; i < zyfpds.Tables[1].Rows.Count; i++)
                    {
                        itemIndex.Items.Add((i + 1).ToString());
                        // Selecting the first entry runs itemIndex_SelectedIndexChanged, which
                        // overwrites the supplier, date and item fields from the download.
                        itemIndex.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Enter moves on only after an invoice number is selected, so the list cannot be skipped
        /// empty with Enter.
        /// </summary>
        private void zyfp_no_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (zyfp_no.SelectedIndex >= 0)
                {
                    SelectNextControl(sender as Control, true, true, false, false);
                }
            }
        }
        /// <summary>
        /// Save and add: the form stays open and is cleared for the next record.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            Save(true);
        }

        /// <summary>
        /// Save and close with OK.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            Save(false);
        }
        #endregion

        /// <summary>
        /// Copies the supplier and date from the first row of the first table and the item fields
        /// from the selected row of the second. Any exception, such as a missing column or a DBNull
        /// cast, is swallowed, leaving the fields written before it in place and showing nothing.
        /// </summary>
        private void itemIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (itemIndex.SelectedIndex < 0) return;
                DataRow hdr = zyfpds.Tables[0].Rows[0];
                DataRow itemr = zyfpds.Tables[1].Rows[itemIndex.SelectedIndex];
                ghqymc.Text = (string)hdr["xfmc"];
                ghnsrsbh.Text = (string)hdr["xfsbh"];
                kpdate.Value = Convert.ToDateTime(hdr["kprq"]);

                cmname.Text = (string)itemr["hwmc"];
                cmunit.Text = (string)itemr["dw"];
                // Writing qnt, zsl and amt fires the TextChanged handlers, so once zsl or amt
                // changes and sl > 0, the shown dj ends as je / sl at two places rather than the
                // downloaded dj: je 1000 and sl 3 show 333.33.
                qnt.Text = Convert.ToDouble(itemr["sl"]).ToString();
                dj.Text = Convert.ToDouble(itemr["dj"]).ToString();
                zsl.Text = Convert.ToDouble(itemr["slv"]).ToString();
                amt.Text = Convert.ToDouble(itemr["je"]).ToString("0.00");
                // se is written last so the downloaded tax replaces the amt * zsl just computed;
                // ts_amt stays amt * tsl.
                se.Text = Convert.ToDouble(itemr["se"]).ToString("0.00");

            }
            catch
            { }
        }
	}
}
