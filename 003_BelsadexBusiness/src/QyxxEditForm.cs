/*
 * Adds or edits one enterprise record in a dialog. The one-argument constructor loads fee types
 * and users through the Server object and resets every field. The DataRow overload then fills the
 * fields from an existing record and switches to edit mode. Saving copies the fields into a
 * detached row from CreateTable, encrypting the five password fields through jmobj, and sends it
 * to UpdateQyxx or AddQyxx depending on isEdit. Because the enterprise type decides the
 * billing-mode choices, qylx must be assigned before jf_mode whenever both are set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using JalteRel.WinForm;
using Belsadex.Service;
using Belsadex.Common;

namespace Belsadex.Business
{
    //==============================================================
    //企业信息维护窗体
    //==============================================================
    public class QyxxEditForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Limited to 10 characters with the IME disabled. Save upper-cases it and refuses an empty
        /// value, and ShowData disables it so an edited record keeps its code.
        /// </summary>
        private System.Windows.Forms.TextBox cpcode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// The item order is the stored value minus one: index 0, 1, 2 is saved as 1, 2, 3. Every
        /// index change refills jf_mode through qylx_SelectedIndexChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox qylx;
        private System.Windows.Forms.TextBox memo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox YSPassword;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox YSUserName;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Has no designer items; its list comes only from qylx_SelectedIndexChanged. Its index, 0
        /// or 1, is saved as is, so the stored number only means something together with qylx.
        /// </summary>
        private System.Windows.Forms.ComboBox jf_mode;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// ShowAllFee puts a blank entry with id 0 first, and ClearText selects that entry for a
        /// new record.
        /// </summary>
        private JalteRel.WinForm.ComboBox feeID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// ShowAllUser fills this list without a blank entry. Save stores SelectedItem.id as
        /// userid.
        /// </summary>
        private JalteRel.WinForm.ComboBox userID;
        private System.Windows.Forms.TextBox bsy;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox bsy_tel;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox bsy_mobile;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox fr;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox fr_mobile;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox CAPassword;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox PortNumber;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox ChinaPortCAPassword;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox ChinaPortPassword;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox ChinaPortUserName;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox BsyUserName;
        private System.Windows.Forms.TextBox BsyPassword;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        /// <summary>
        /// A click flips masking on all five password boxes at once. All five start masked in the
        /// designer, so they stay in step with each other.
        /// </summary>
        private System.Windows.Forms.PictureBox pwdpictureBox1;

        /// <summary>
        /// Kept from the constructor; only its RegCode is read here, to build serverobj.
        /// </summary>
        private LoginResult loginResult;
        /// <summary>
        /// Every load and save in this form goes through this object, so it must exist before
        /// ShowAllFee, ShowAllUser or Save run.
        /// </summary>
        private Belsadex.Common.Server serverobj;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set only at the end of a successful ShowData. Save uses it to choose UpdateQyxx over
        /// AddQyxx.
        /// </summary>
        private Boolean isEdit = false;

        //与Server读取代理企业密码（GetAgentBsyPassword等）所用的密钥相同
        private byte[] IV = Convert.FromBase64String(Server.strIV);
        /// <summary>
        /// Field initializers run before any constructor body, so Key and IV are decoded before
        /// jmobj is built from them; a value that is not valid Base64 throws while the form is
        /// being constructed.
        /// </summary>
        private byte[] Key = Convert.FromBase64String(Server.strKey);

        /// <summary>
        /// Symmetric string cipher: ShowData decrypts the stored password columns and Save encrypts
        /// them again with the same Key and IV.
        /// </summary>
        private JalteRel.Security.CryptographyString jmobj;

        //==============================================================
        //释放资源
        //==============================================================
        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the designer creates a container; no container is
            // created in this form's InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //==============================================================

        //==============================================================
        //界面初始化
        //==============================================================
        private void InitializeComponent()
        {
            this.cpcode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.qylx = new System.Windows.Forms.ComboBox();
            this.memo = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.YSPassword = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.YSUserName = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.jf_mode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.feeID = new JalteRel.WinForm.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.userID = new JalteRel.WinForm.ComboBox();
            this.bsy = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.bsy_tel = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.bsy_mobile = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.fr = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.fr_mobile = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.CAPassword = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.PortNumber = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ChinaPortCAPassword = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ChinaPortPassword = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.ChinaPortUserName = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BsyUserName = new System.Windows.Forms.TextBox();
            this.BsyPassword = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.pwdpictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox1)).BeginInit();
            this.SuspendLayout();

            this.cpcode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cpcode.Location = new System.Drawing.Point(72, 8);
            this.cpcode.MaxLength = 10;
            this.cpcode.Name = "cpcode";
            this.cpcode.Size = new System.Drawing.Size(160, 21);
            this.cpcode.TabIndex = 1;

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "海关代码：";

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(248, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "企业类型：";

            this.qylx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qylx.FormattingEnabled = true;
            this.qylx.Items.AddRange(new object[] {
                "生产企业",
                "外贸企业",
                "小规模企业"});
            this.qylx.Location = new System.Drawing.Point(312, 8);
            this.qylx.Name = "qylx";
            this.qylx.Size = new System.Drawing.Size(160, 20);
            this.qylx.TabIndex = 3;
            this.qylx.SelectedIndexChanged += new System.EventHandler(this.qylx_SelectedIndexChanged);

            this.memo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.memo.Location = new System.Drawing.Point(72, 432);
            this.memo.Multiline = true;
            this.memo.Name = "memo";
            this.memo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.memo.Size = new System.Drawing.Size(400, 48);
            this.memo.TabIndex = 39;

            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 404);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 36;
            this.label7.Text = "操 作 员：";

            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(408, 488);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 42;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;

            this.button4.Location = new System.Drawing.Point(224, 488);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 40;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);

            this.button1.Location = new System.Drawing.Point(336, 488);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 41;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            this.YSPassword.Location = new System.Drawing.Point(312, 64);
            this.YSPassword.Name = "YSPassword";
            this.YSPassword.Size = new System.Drawing.Size(160, 21);
            this.YSPassword.TabIndex = 7;
            this.YSPassword.UseSystemPasswordChar = true;

            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(248, 68);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 6;
            this.label12.Text = "密\u3000\u3000码：";

            this.YSUserName.Location = new System.Drawing.Point(72, 64);
            this.YSUserName.Name = "YSUserName";
            this.YSUserName.Size = new System.Drawing.Size(160, 21);
            this.YSUserName.TabIndex = 5;

            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 68);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 4;
            this.label11.Text = "用 户 名：";

            this.jf_mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.jf_mode.FormattingEnabled = true;
            this.jf_mode.Location = new System.Drawing.Point(72, 368);
            this.jf_mode.Name = "jf_mode";
            this.jf_mode.Size = new System.Drawing.Size(160, 20);
            this.jf_mode.TabIndex = 33;

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 372);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 32;
            this.label3.Text = "计费模式：";

            this.feeID.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.feeID.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.feeID.DropDownWidth = 150;
            this.feeID.FormattingEnabled = true;
            this.feeID.Location = new System.Drawing.Point(312, 368);
            this.feeID.MaxLength = 10;
            this.feeID.MinMatchLength = 0;
            this.feeID.Name = "feeID";
            this.feeID.ShowTextStyle = JalteRel.WinForm.ShowTextType.Name;
            this.feeID.Size = new System.Drawing.Size(160, 20);
            this.feeID.SpaceLength = 5;
            this.feeID.TabIndex = 35;
            this.feeID.Wildcard = "*";

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(248, 372);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 34;
            this.label4.Text = "收费类型：";

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 440);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 38;
            this.label5.Text = "备\u3000\u3000注：";

            this.userID.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userID.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.userID.DropDownWidth = 160;
            this.userID.FormattingEnabled = true;
            this.userID.Location = new System.Drawing.Point(72, 400);
            this.userID.MaxLength = 10;
            this.userID.MinMatchLength = 0;
            this.userID.Name = "userID";
            this.userID.ShowTextStyle = JalteRel.WinForm.ShowTextType.Name;
            this.userID.Size = new System.Drawing.Size(160, 20);
            this.userID.SpaceLength = 5;
            this.userID.TabIndex = 37;
            this.userID.Wildcard = "*";

            this.bsy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bsy.Location = new System.Drawing.Point(72, 272);
            this.bsy.MaxLength = 50;
            this.bsy.Name = "bsy";
            this.bsy.Size = new System.Drawing.Size(160, 21);
            this.bsy.TabIndex = 23;

            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 276);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 22;
            this.label6.Text = "办 税 员：";

            this.bsy_tel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bsy_tel.Location = new System.Drawing.Point(312, 272);
            this.bsy_tel.MaxLength = 50;
            this.bsy_tel.Name = "bsy_tel";
            this.bsy_tel.Size = new System.Drawing.Size(160, 21);
            this.bsy_tel.TabIndex = 25;

            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(248, 276);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 24;
            this.label8.Text = "电    话：";

            this.bsy_mobile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.bsy_mobile.Location = new System.Drawing.Point(72, 304);
            this.bsy_mobile.MaxLength = 50;
            this.bsy_mobile.Name = "bsy_mobile";
            this.bsy_mobile.Size = new System.Drawing.Size(160, 21);
            this.bsy_mobile.TabIndex = 27;

            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 308);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 26;
            this.label9.Text = "手    机：";

            this.fr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.fr.Location = new System.Drawing.Point(72, 336);
            this.fr.MaxLength = 50;
            this.fr.Name = "fr";
            this.fr.Size = new System.Drawing.Size(160, 21);
            this.fr.TabIndex = 29;

            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 340);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 28;
            this.label10.Text = "法    人：";

            this.fr_mobile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.fr_mobile.Location = new System.Drawing.Point(312, 336);
            this.fr_mobile.MaxLength = 50;
            this.fr_mobile.Name = "fr_mobile";
            this.fr_mobile.Size = new System.Drawing.Size(160, 21);
            this.fr_mobile.TabIndex = 31;

            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(248, 340);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 30;
            this.label13.Text = "法人手机：";

            this.CAPassword.Location = new System.Drawing.Point(72, 240);
            this.CAPassword.Name = "CAPassword";
            this.CAPassword.Size = new System.Drawing.Size(160, 21);
            this.CAPassword.TabIndex = 19;
            this.CAPassword.UseSystemPasswordChar = true;

            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 244);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 18;
            this.label14.Text = "设备密码：";

            this.PortNumber.Location = new System.Drawing.Point(312, 240);
            this.PortNumber.Name = "PortNumber";
            this.PortNumber.Size = new System.Drawing.Size(160, 21);
            this.PortNumber.TabIndex = 21;

            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(248, 244);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 20;
            this.label15.Text = "端口号码：";

            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(8, 40);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(101, 12);
            this.label23.TabIndex = 34;
            this.label23.Text = "浙江省电子税务局";

            this.groupBox2.Location = new System.Drawing.Point(8, 40);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(464, 8);
            this.groupBox2.TabIndex = 33;
            this.groupBox2.TabStop = false;

            this.ChinaPortCAPassword.Location = new System.Drawing.Point(72, 152);
            this.ChinaPortCAPassword.Name = "ChinaPortCAPassword";
            this.ChinaPortCAPassword.Size = new System.Drawing.Size(400, 21);
            this.ChinaPortCAPassword.TabIndex = 13;
            this.ChinaPortCAPassword.UseSystemPasswordChar = true;

            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 156);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(65, 12);
            this.label16.TabIndex = 12;
            this.label16.Text = "IC卡密码：";

            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 128);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(77, 12);
            this.label37.TabIndex = 35;
            this.label37.Text = "电子口岸系统";

            this.groupBox4.Location = new System.Drawing.Point(8, 128);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(464, 8);
            this.groupBox4.TabIndex = 41;
            this.groupBox4.TabStop = false;

            this.ChinaPortPassword.Location = new System.Drawing.Point(312, 184);
            this.ChinaPortPassword.Name = "ChinaPortPassword";
            this.ChinaPortPassword.Size = new System.Drawing.Size(160, 21);
            this.ChinaPortPassword.TabIndex = 17;
            this.ChinaPortPassword.UseSystemPasswordChar = true;

            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(248, 188);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(65, 12);
            this.label38.TabIndex = 16;
            this.label38.Text = "密\u3000\u3000码：";

            this.ChinaPortUserName.Location = new System.Drawing.Point(72, 184);
            this.ChinaPortUserName.Name = "ChinaPortUserName";
            this.ChinaPortUserName.Size = new System.Drawing.Size(160, 21);
            this.ChinaPortUserName.TabIndex = 15;

            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(8, 188);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(65, 12);
            this.label39.TabIndex = 14;
            this.label39.Text = "用 户 名：";

            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(8, 216);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(77, 12);
            this.label17.TabIndex = 43;
            this.label17.Text = "其他相关信息";

            this.groupBox1.Location = new System.Drawing.Point(8, 216);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(464, 8);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;

            this.BsyUserName.Location = new System.Drawing.Point(72, 96);
            this.BsyUserName.Name = "BsyUserName";
            this.BsyUserName.Size = new System.Drawing.Size(160, 21);
            this.BsyUserName.TabIndex = 9;

            this.BsyPassword.Location = new System.Drawing.Point(312, 96);
            this.BsyPassword.Name = "BsyPassword";
            this.BsyPassword.Size = new System.Drawing.Size(160, 21);
            this.BsyPassword.TabIndex = 11;
            this.BsyPassword.UseSystemPasswordChar = true;

            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(236, 100);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(77, 12);
            this.label18.TabIndex = 10;
            this.label18.Text = "办税员密码：";

            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 100);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 12);
            this.label19.TabIndex = 8;
            this.label19.Text = "办 税 员：";

            this.pwdpictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pwdpictureBox1.Image = global::Belsadex.Business.Properties.Resources.mimaxianshi;
            this.pwdpictureBox1.Location = new System.Drawing.Point(8, 488);
            this.pwdpictureBox1.Name = "pwdpictureBox1";
            this.pwdpictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pwdpictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pwdpictureBox1.TabIndex = 45;
            this.pwdpictureBox1.TabStop = false;
            this.pwdpictureBox1.Click += new System.EventHandler(this.pwdpictureBox1_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 521);
            this.ControlBox = false;
            this.Controls.Add(this.pwdpictureBox1);
            this.Controls.Add(this.BsyUserName);
            this.Controls.Add(this.BsyPassword);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.cpcode);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.ChinaPortCAPassword);
            this.Controls.Add(this.qylx);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.ChinaPortPassword);
            this.Controls.Add(this.YSUserName);
            this.Controls.Add(this.ChinaPortUserName);
            this.Controls.Add(this.YSPassword);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.jf_mode);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.PortNumber);
            this.Controls.Add(this.feeID);
            this.Controls.Add(this.CAPassword);
            this.Controls.Add(this.userID);
            this.Controls.Add(this.memo);
            this.Controls.Add(this.fr_mobile);
            this.Controls.Add(this.bsy);
            this.Controls.Add(this.fr);
            this.Controls.Add(this.bsy_tel);
            this.Controls.Add(this.bsy_mobile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.label38);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QyxxEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "企业信息维护";
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        //==============================================================

        //==============================================================
        //构造函数
        //==============================================================
        public QyxxEditForm(LoginResult loginResult)
        {
            // Must come first, because every later call reads or writes controls.
            InitializeComponent();
            this.loginResult = loginResult;
            // Created before the two list loads below, which call it.
            this.serverobj = new Server(loginResult.RegCode);

            ShowAllFee();     //显示全部收费类型
            ShowAllUser();    //显示全部系统用户

            // qylx starts at index -1, so setting it to 0 here fires qylx_SelectedIndexChanged and
            // gives jf_mode its first item list.
            ClearText();
            // Created last. ClearText does not need it, but ShowData and Save do, and the chained
            // constructor calls ShowData only after this whole body has run.
            jmobj = new JalteRel.Security.CryptographyString(Key, IV);

        }
        //==============================================================

        //==============================================================
        //构造函数  
        public QyxxEditForm(LoginResult loginResult, DataRow row) : this(loginResult)
        {
            // Runs after the base constructor has already cleared the fields, loaded the lists and
            // created jmobj.
            ShowData(row);
        }
        //==============================================================

        //==============================================================
        //创建临时表结构，用以传递数据
        //==============================================================
        private DataTable CreateTable()
        {
            // Only the schema matters: Save takes one detached row from NewRow and never adds it
            // to the table.
            DataTable qyTable = new DataTable();

            // Save fills 20 of these 24 columns; cpname, nsrdj_no, tel and address stay DBNull in
            // the row sent to the server.
            qyTable.Columns.Add("cpcode", typeof(String));
            qyTable.Columns.Add("cpname", typeof(String));
            qyTable.Columns.Add("nsrdj_no", typeof(String));
            qyTable.Columns.Add("qylx", typeof(Int32));
            qyTable.Columns.Add("jf_mode", typeof(Int32));
            qyTable.Columns.Add("feeid", typeof(Int32));
            qyTable.Columns.Add("userid", typeof(Int32));
            qyTable.Columns.Add("tel", typeof(String));
            qyTable.Columns.Add("address", typeof(String));
            qyTable.Columns.Add("bsy", typeof(String));
            qyTable.Columns.Add("bsy_tel", typeof(String));
            qyTable.Columns.Add("bsy_mobile", typeof(String));
            qyTable.Columns.Add("fr", typeof(String));
            qyTable.Columns.Add("fr_mobile", typeof(String));
            qyTable.Columns.Add("memo", typeof(String));
            qyTable.Columns.Add("ysusername", typeof(String));
            qyTable.Columns.Add("yspassword", typeof(String));
            qyTable.Columns.Add("bsyusername", typeof(String));
            qyTable.Columns.Add("bsypassword", typeof(String));
            qyTable.Columns.Add("capassword", typeof(String));
            qyTable.Columns.Add("portnumber", typeof(String));
            qyTable.Columns.Add("chinaportusername", typeof(String));
            qyTable.Columns.Add("chinaportpassword", typeof(String));
            qyTable.Columns.Add("chinaportcapassword", typeof(String));

            qyTable.AcceptChanges();

            return qyTable;
        }
        //==============================================================

        //==============================================================
        //清除界面内容
        //==============================================================
        private void ClearText()
        {
            cpcode.Text = "";
            cpcode.Focus();
            // Fires qylx_SelectedIndexChanged only when the index actually changes, such as after
            // saving a foreign-trade record with save-and-add.
            qylx.SelectedIndex = 0;
            memo.Text = "";
            YSUserName.Text = "";
            YSPassword.Text = "";
            BsyUserName.Text = "";
            BsyPassword.Text = "";
            CAPassword.Text = "";
            PortNumber.Text = "";
            ChinaPortCAPassword.Text = "";
            ChinaPortUserName.Text = "";
            ChinaPortPassword.Text = "";
            bsy.Text = "";
            bsy_tel.Text = "";
            bsy_mobile.Text = "";
            fr.Text = "";
            fr_mobile.Text = "";
            // id 0 with empty text matches the blank entry that ShowAllFee adds.
            feeID.SelectedItem = new JalteRel.WinForm.ItemStruct(0, "", "");
            userID.SelectedItem = new JalteRel.WinForm.ItemStruct(0, "", "");
        }
        //==============================================================

        //==============================================================
        //显示密码切换
        //==============================================================
        private void ShowHidePassword(System.Windows.Forms.TextBox textBox)
        {
            // Each call inverts the current state, so two clicks restore the masking.
            textBox.UseSystemPasswordChar = !textBox.UseSystemPasswordChar;
        }
        //==============================================================

        //==============================================================
        //显示全部收费类型
        //==============================================================
        private void ShowAllFee()
        {
            try
            {
                DataTable dt = serverobj.GetAllFee("");
                feeID.Items.Clear();
                // The id-0 blank entry lets a record carry no fee type; it is saved as feeid 0.
                feeID.Items.Add(0, "", "");
                foreach (DataRow row in dt.Rows)
                {
                    // id must be Int32 and name String. A DBNull or a different type throws, and
                    // the catch shows the message with only the rows before it loaded.
                    feeID.Items.Add((Int32)row["id"], (String)row["name"], "");
                }
            }
            catch (Exception err)
            {
                // The error is shown but construction continues, so the form opens with whatever
                // was loaded.
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //==============================================================

        //==============================================================
        //显示全部系统用户
        //==============================================================
        private void ShowAllUser()
        {
            try
            {
                DataTable dt = serverobj.GetAllDlUser("");
                userID.Items.Clear();
                foreach (DataRow row in dt.Rows)
                {
                    // Same casting rules as the fee list: fullname is shown as the name, and id is
                    // what Save stores.
                    userID.Items.Add((Int32)row["id"], (String)row["fullname"], "");
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //==============================================================

        //==============================================================
        //显示数据
        //==============================================================
        private void ShowData(DataRow row)
        {
            try
            {
                // Resets every field first; the mask-toggle state of the password boxes is not
                // touched.
                ClearText();

                cpcode.Text = (String)row["cpcode"];
                // Editing the code and using save-and-add are both blocked for an existing record.
                cpcode.Enabled = false;
                button4.Enabled = false;

                // Must precede jf_mode, because the handler refills jf_mode and resets it to 0.
                // For example, qylx 2 and jf_mode 1 become index 1 with the list 计税金额/退税额, and
                // then index 1 selects 退税额.
                qylx.SelectedIndex = (Int32)row["qylx"] - 1;
                jf_mode.SelectedIndex = (Int32)row["jf_mode"];
                // The shown text comes from the row's feename column rather than from the loaded
                // list; userID below works the same way with username.
                feeID.SelectedItem = new JalteRel.WinForm.ItemStruct((Int32)row["feeID"], (String)row["feename"], "");
                userID.SelectedItem = new JalteRel.WinForm.ItemStruct((Int32)row["userID"], (String)row["username"], "");

                YSUserName.Text = (String)row["ysusername"];
                // Reverses the EncryptString call in Save; any decryption or cast exception goes
                // to the catch below.
                YSPassword.Text = jmobj.DecryptString((String)row["yspassword"]);

                BsyUserName.Text = (String)row["bsyusername"];
                BsyPassword.Text = jmobj.DecryptString((String)row["bsypassword"]);

                ChinaPortCAPassword.Text = jmobj.DecryptString((String)row["chinaportcapassword"]);
                ChinaPortUserName.Text = (String)row["chinaportusername"];
                ChinaPortPassword.Text = jmobj.DecryptString((String)row["chinaportpassword"]);

                bsy.Text = (String)row["bsy"];
                bsy_tel.Text = (String)row["bsy_tel"];
                bsy_mobile.Text = (String)row["bsy_mobile"];
                fr.Text = (String)row["fr"];
                fr_mobile.Text = (String)row["fr_mobile"];
                memo.Text = (String)row["memo"];
                CAPassword.Text = jmobj.DecryptString((String)row["capassword"]);
                PortNumber.Text = (String)row["portnumber"];
                // Reached only if every read above succeeded.
                isEdit = true;
            }
            catch (Exception err)
            {
                // A failure leaves the fields that were already filled and the disabled controls
                // as they are.
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //==============================================================

        //==============================================================
        //保存 添加修改
        //==============================================================
        private void Save(Boolean isAdd)
        {
            // A fresh detached row on every call, so nothing is carried over from earlier saves.
            DataRow row = CreateTable().NewRow();
            
            // The code is upper-cased, so "ab12" is stored as "AB12".
            row["cpcode"] = cpcode.Text.ToUpper();
            // Converts back to the stored range 1 to 3.
            row["qylx"] = qylx.SelectedIndex + 1;

            row["ysusername"] = YSUserName.Text;
            // Empty passwords are encrypted too, so the column holds cipher text rather than an
            // empty string.
            row["yspassword"] = jmobj.EncryptString(YSPassword.Text);

            row["bsyusername"] = BsyUserName.Text;
            row["bsypassword"] = jmobj.EncryptString(BsyPassword.Text);

            row["chinaportcapassword"] = jmobj.EncryptString(ChinaPortCAPassword.Text);
            row["chinaportusername"] = ChinaPortUserName.Text;
            row["chinaportpassword"] = jmobj.EncryptString(ChinaPortPassword.Text);

            row["jf_mode"] = jf_mode.SelectedIndex;
            row["feeid"] = feeID.SelectedItem.id;
            row["userid"] = userID.SelectedItem.id;
            row["bsy"] = bsy.Text;
            row["bsy_tel"] = bsy_tel.Text;
            row["bsy_mobile"] = bsy_mobile.Text;
            row["fr"] = fr.Text;
            row["fr_mobile"] = fr_mobile.Text;
            row["memo"] = memo.Text;
            row["portnumber"] = PortNumber.Text;
            row["capassword"] = jmobj.EncryptString(CAPassword.Text);

            // The check comes after the row is built, so an empty code only drops that row;
            // nothing reaches the server.
            if (cpcode.Text == "")
            {
                MessageBox.Show(this, "请输入海关代码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                cpcode.Focus();
            }
            else
            {
                // A server exception propagates to the button handler, which shows it and keeps
                // the dialog open with its input.
                if (isEdit)
                {
                    serverobj.UpdateQyxx(row);
                    MessageBox.Show(this, "企业信息保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    serverobj.AddQyxx(row);
                    MessageBox.Show(this, "企业信息保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Save-and-add clears the form for the next record and keeps isEdit unchanged.
                if (isAdd)
                {
                    ClearText();
                }
                else
                {
                    // Setting DialogResult closes a dialog shown with ShowDialog and returns OK to
                    // the caller.
                    this.DialogResult = DialogResult.OK;
                }
            }
        }
        //====================================================================

        //==============================================================
        //保存并添加
        //==============================================================
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowData disables this button once it succeeds, so it serves the add path.
                Save(true);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //====================================================================

        //==============================================================
        //保存
        //==============================================================
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from validation-free steps such as encryption or the server call end
                // up in the catch below.
                Save(false);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //====================================================================

        //==============================================================
        //企业类型改变事件
        //==============================================================
        private void qylx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The manufacturing and small-scale types share one billing list, and the
            // foreign-trade type has its own; there is no case for -1.
            switch (qylx.SelectedIndex)
            {
                case 0:
                case 2:
                    jf_mode.Items.Clear();
                    jf_mode.Items.Add("出口销售额");
                    jf_mode.Items.Add("免抵退税额");
                    break;
                case 1:
                    jf_mode.Items.Clear();
                    jf_mode.Items.Add("计税金额");
                    jf_mode.Items.Add("退税额");
                    break;
            }
            // Every type change selects the first billing mode, overwriting the previous choice.
            jf_mode.SelectedIndex = 0;
        }
        //====================================================================

        //==============================================================
        //显示密码
        //==============================================================
        private void pwdpictureBox1_Click(object sender, EventArgs e)
        {
            // Only these five boxes toggle; text fields such as user names are never masked.
            ShowHidePassword(YSPassword);
            ShowHidePassword(BsyPassword);
            ShowHidePassword(ChinaPortCAPassword);
            ShowHidePassword(ChinaPortPassword);
            ShowHidePassword(CAPassword);
        }
        //==============================================================
    }
}
