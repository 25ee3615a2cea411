/*
 * Edits the application's settings in a modal dialog: the constructor fills tabbed controls from
 * the row returned by Server.GetConfiguration, and button3_Click copies them back and calls
 * Server.SaveConfiguration. A second, cloud row is reached through the Server instance built from
 * cpcode. button9 can load that row into the controls, and when the ConfigMode box is ticked,
 * confirming writes the saved local values to it. The two rows share column names except that the
 * local Qyxx* columns correspond to cloud Fp* columns. Browse buttons share one folder dialog to
 * fill path boxes, and the note box can be edited in a child dialog or reset to a fixed template.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using JalteRel.Data;
using Belsadex.Common;


namespace InvoiceAssistant.Business
{
	/// <summary>
	/// SetupForm 的摘要说明。
	/// </summary>
	public class SetupForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ChinaPortWebPage;
        /// <summary>
        /// Shared by the four browse handlers, so each handler sets its own Description before
        /// showing it.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        /// <summary>
        /// Hidden by the designer, along with label5, yet still loaded from and saved to the
        /// GSWebPage column of the local row.
        /// </summary>
        private System.Windows.Forms.TextBox GSWebPage;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.RadioButton FobJsMode1;
        private System.Windows.Forms.RadioButton FobJsMode0;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox CAPassword;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox CkfpNote;
        private System.Windows.Forms.Label label27;
        /// <summary>
        /// The designer sets TextType Double and FormatString "0" on this JalteRel text box; the
        /// constructor and button3_Click move its Text as a plain string.
        /// </summary>
        private JalteRel.WinForm.TextBox CkfpUpperLimit;
        private System.Windows.Forms.CheckBox CkfpListFlag;
        private System.Windows.Forms.RadioButton CkfpUnitMode1;
        private System.Windows.Forms.RadioButton CkfpUnitMode0;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox CkfpOutputPath;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton HlMode0;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.RadioButton HlMode1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton CkfpType0;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton CkfpType1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox CkfpSpbmbbh;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox AisinoPassword;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox AisinoUserName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.RadioButton CkfpUnitMode3;
        private System.Windows.Forms.RadioButton CkfpUnitMode2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox QyxxBankName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox QyxxAddress;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox QyxxNsrsbh;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox QyxxNsrmc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox QyxxTel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox QyxxAccount;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox QyxxKpr;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox QyxxFhr;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox QyxxSkr;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox AisinoAPPSecret;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox AisinoAPPKey;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton DataMode0;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.RadioButton DataMode1;
        private System.Windows.Forms.CheckBox CkfpAllTaxRateFlag;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox EResultPath;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.TextBox EBackupPath;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.TextBox EImportPath;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TextBox ChinaPortCAPassword;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox ChinaPortPassword;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox ChinaPortUserName;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Button button9;
        /// <summary>
        /// Stored as "1" when ticked and "0" when clear; when ticked, confirming also pushes the
        /// settings to the cloud row.
        /// </summary>
        private System.Windows.Forms.CheckBox ConfigMode;
        /// <summary>
        /// A DropDownList with two fixed items, and its Text is what gets stored in the CkfpTaxRate
        /// column.
        /// </summary>
        private System.Windows.Forms.ComboBox CkfpTaxRate;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox BsyPassword;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox BsyUserName;
        private System.Windows.Forms.Label label35;
        /// <summary>
        /// YSWebPage and DpptWebPage are left at the default editable drop-down style, so typed
        /// text that matches none of the preset items is saved as is.
        /// </summary>
        private System.Windows.Forms.ComboBox YSWebPage;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox YSPassword;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox YSUserName;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.ComboBox DpptWebPage;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.RadioButton ExwJsMode0;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.RadioButton ExwJsMode1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Used only for the cloud row. The local row comes from the static Server.GetConfiguration
        /// instead.
        /// </summary>
        Server serverobj;
        /// <summary>
        /// Local configuration row shared by the constructor, button3_Click and
        /// SaveCloudConfiguration. Every value is held as a string, with choices coded as "0", "1"
        /// and so on.
        /// </summary>
        DataRow config;
        private string cpcode = "";
        
		/// <summary>
		/// InitializeComponent has to run first so that the controls exist before they are filled.
		/// Every column read here must hold a string, because a DBNull or any other type makes the
		/// (string) cast throw InvalidCastException, and then the form is never constructed.
		/// </summary>
		public SetupForm(string cpcode)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

            this.cpcode = cpcode;

            serverobj = new Server(cpcode);
            config = Server.GetConfiguration();

            // Only the exact text "1" ticks the box; any other value leaves it clear, and the next
            // save then writes "0".
            if ((string)config["ConfigMode"] == "1") ConfigMode.Checked = true;
            else ConfigMode.Checked = false;

            ChinaPortWebPage.Text = (string)config["ChinaPortWebPage"];
            ChinaPortCAPassword.Text = (string)config["ChinaPortCAPassword"];              
            ChinaPortUserName.Text = (string)config["ChinaPortUserName"];              
            ChinaPortPassword.Text = (string)config["ChinaPortPassword"];

            DpptWebPage.Text = (string)config["DpptWebPage"];

            GSWebPage.Text = (string)config["GSWebPage"];
            YSWebPage.Text = (string)config["YSWebPage"];
            YSUserName.Text = (string)config["YSUserName"];
            YSPassword.Text = (string)config["YSPassword"];
            BsyUserName.Text = (string)config["BsyUserName"];
            BsyPassword.Text = (string)config["BsyPassword"];


            // A value other than "0" or "1" matches no case, so the designer default stays
            // checked: DataMode0 here, and FobJsMode0, ExwJsMode0, HlMode0 and CkfpType0 in the
            // switches below. Because button3_Click writes "0" whenever the 0 button is checked, a
            // stored "2", for example, is saved back as "0".
            switch ((string)config["DataMode"])
            {
                case "0":
                    DataMode0.Checked = true;
                    break;
                case "1":
                    DataMode1.Checked = true;
                    break;
            }



            switch ((string)config["FobJsMode"])
            {
                case "0":
                    FobJsMode0.Checked = true;
                    break;
                case "1":
                    FobJsMode1.Checked = true;
                    break;
            }

            switch ((string)config["ExwJsMode"])
            {
                case "0":
                    ExwJsMode0.Checked = true;
                    break;
                case "1":
                    ExwJsMode1.Checked = true;
                    break;
            }

            switch ((string)config["HlMode"])
            {
                case "0":
                    HlMode0.Checked = true;
                    break;
                case "1":
                    HlMode1.Checked = true;
                    break;
            }

            switch ((string)config["CkfpType"])
            {
                case "0":
                    CkfpType0.Checked = true;
                    break;
                case "1":
                    CkfpType1.Checked = true;
                    break;
            }
            
            CkfpSpbmbbh.Text = (string)config["CkfpSpbmbbh"];              
            CAPassword.Text = (string)config["CAPassword"];              
            CkfpUpperLimit.Text = (string)config["CkfpUpperLimit"];              
            CkfpTaxRate.Text = (string)config["CkfpTaxRate"];

            // Unknown values leave the check box as the designer set it, which is unchecked for
            // both flags, so the next save writes "0".
            switch ((string)config["CkfpListFlag"])
            {
                case "0":
                    CkfpListFlag.Checked = false;
                    break;
                case "1":
                    CkfpListFlag.Checked = true;
                    break;
            }

            switch ((string)config["CkfpAllTaxRateFlag"])
            {
                case "0":
                    CkfpAllTaxRateFlag.Checked = false;
                    break;
                case "1":
                    CkfpAllTaxRateFlag.Checked = true;
                    break;
            }

            // This is a four-way choice where the designer default is CkfpUnitMode1. A value
            // outside "0" to "3" therefore shows as unit mode 1 and is saved as "1".
            switch ((string)config["CkfpUnitMode"])
            {
                case "0":
                    CkfpUnitMode0.Checked = true;
                    break;
                case "1":
                    CkfpUnitMode1.Checked = true;
                    break;                  
                case "2":
                    CkfpUnitMode2.Checked = true;
                    break;
                case "3":
                    CkfpUnitMode3.Checked = true;
                    break;
            }            

            CkfpNote.Text = (string)config["CkfpNote"];
            CkfpOutputPath.Text = (string)config["CkfpOutputPath"];
            // The fields from AisinoUserName to EResultPath exist only in the local row, because
            // neither cloud method reads or writes them.
            AisinoUserName.Text = (string)config["AisinoUserName"];              
            AisinoPassword.Text = (string)config["AisinoPassword"];
            AisinoAPPKey.Text = (string)config["AisinoAPPKey"];
            AisinoAPPSecret.Text = (string)config["AisinoAPPSecret"];
            EImportPath.Text = (string)config["EImportPath"];
            EBackupPath.Text = (string)config["EBackupPath"];
            EResultPath.Text = (string)config["EResultPath"];
            QyxxNsrmc.Text = (string)config["QyxxNsrmc"];
            QyxxNsrsbh.Text = (string)config["QyxxNsrsbh"];
            QyxxAddress.Text = (string)config["QyxxAddress"];
            QyxxTel.Text = (string)config["QyxxTel"];
            QyxxBankName.Text = (string)config["QyxxBankName"];
            QyxxAccount.Text = (string)config["QyxxAccount"];
            QyxxKpr.Text = (string)config["QyxxKpr"];              
            QyxxSkr.Text = (string)config["QyxxSkr"];              
            QyxxFhr.Text = (string)config["QyxxFhr"];              
		}

        /// <summary>
        /// Fetches the cloud row fresh and overwrites controls only, not config, so nothing is kept
        /// until button3_Click runs. ConfigMode, ChinaPortWebPage, ChinaPortUserName, GSWebPage and
        /// the fields from AisinoUserName onward keep their current values, even though the cloud
        /// save writes ChinaPortWebPage and ChinaPortUserName. If a column is missing or is not a
        /// string, the exception stops the copy partway, and the controls already set stay changed.
        /// </summary>
        private void ReadCloudConfiguration()
        {
            DataRow rwccloudconfig = serverobj.GetCloudConfiguration();

            ChinaPortCAPassword.Text = (string)rwccloudconfig["ChinaPortCAPassword"];
            ChinaPortPassword.Text = (string)rwccloudconfig["ChinaPortPassword"];

            DpptWebPage.Text = (string)rwccloudconfig["DpptWebPage"];

            YSWebPage.Text = (string)rwccloudconfig["YSWebPage"];
            YSUserName.Text = (string)rwccloudconfig["YSUserName"];
            YSPassword.Text = (string)rwccloudconfig["YSPassword"];
            BsyUserName.Text = (string)rwccloudconfig["BsyUserName"];
            BsyPassword.Text = (string)rwccloudconfig["BsyPassword"];

            switch ((string)rwccloudconfig["DataMode"])
            {
                case "0":
                    DataMode0.Checked = true;
                    break;
                case "1":
                    DataMode1.Checked = true;
                    break;
            }

            switch ((string)rwccloudconfig["FobJsMode"])
            {
                case "0":
                    FobJsMode0.Checked = true;
                    break;
                case "1":
                    FobJsMode1.Checked = true;
                    break;
            }

            switch ((string)rwccloudconfig["ExwJsMode"])
            {
                case "0":
                    ExwJsMode0.Checked = true;
                    break;
                case "1":
                    ExwJsMode1.Checked = true;
                    break;
            }

            switch ((string)rwccloudconfig["HlMode"])
            {
                case "0":
                    HlMode0.Checked = true;
                    break;
                case "1":
                    HlMode1.Checked = true;
                    break;
            }

            switch ((string)rwccloudconfig["CkfpType"])
            {
                case "0":
                    CkfpType0.Checked = true;
                    break;
                case "1":
                    CkfpType1.Checked = true;
                    break;
            }

            CkfpSpbmbbh.Text = (string)rwccloudconfig["CkfpSpbmbbh"];
            CAPassword.Text = (string)rwccloudconfig["CAPassword"];
            CkfpUpperLimit.Text = (string)rwccloudconfig["CkfpUpperLimit"];
            CkfpTaxRate.Text = (string)rwccloudconfig["CkfpTaxRate"];

            switch ((string)rwccloudconfig["CkfpListFlag"])
            {
                case "0":
                    CkfpListFlag.Checked = false;
                    break;
                case "1":
                    CkfpListFlag.Checked = true;
                    break;
            }

            switch ((string)rwccloudconfig["CkfpAllTaxRateFlag"])
            {
                case "0":
                    CkfpAllTaxRateFlag.Checked = false;
                    break;
                case "1":
                    CkfpAllTaxRateFlag.Checked = true;
                    break;
            }

            switch ((string)rwccloudconfig["CkfpUnitMode"])
            {
                case "0":
                    CkfpUnitMode0.Checked = true;
                    break;
                case "1":
                    CkfpUnitMode1.Checked = true;
                    break;
                case "2":
                    CkfpUnitMode2.Checked = true;
                    break;
                case "3":
                    CkfpUnitMode3.Checked = true;
                    break;
            }

            CkfpNote.Text = (string)rwccloudconfig["CkfpNote"];
            CkfpOutputPath.Text = (string)rwccloudconfig["CkfpOutputPath"];
            // The cloud row names the company fields Fp*, while the controls and the local row use
            // Qyxx*; SaveCloudConfiguration maps them the other way.
            QyxxNsrmc.Text = (string)rwccloudconfig["FpNsrmc"];
            QyxxNsrsbh.Text = (string)rwccloudconfig["FpNsrsbh"];
            QyxxAddress.Text = (string)rwccloudconfig["FpAddress"];
            QyxxTel.Text = (string)rwccloudconfig["FpTel"];
            QyxxBankName.Text = (string)rwccloudconfig["FpBankName"];
            QyxxAccount.Text = (string)rwccloudconfig["FpAccount"];
            QyxxKpr.Text = (string)rwccloudconfig["FpKpr"];
            QyxxSkr.Text = (string)rwccloudconfig["FpSkr"];
            QyxxFhr.Text = (string)rwccloudconfig["FpFhr"];

        }

        /// <summary>
        /// Most columns are taken from config rather than from the controls, so this method must
        /// run after button3_Click has copied the controls into config; called earlier, it would
        /// push the previously saved values. The current cloud row is fetched first, so any column
        /// not assigned here is passed back exactly as it was fetched.
        /// </summary>
        private void SaveCloudConfiguration()
        {
            DataRow rwccloudconfig = serverobj.GetCloudConfiguration();

            rwccloudconfig["DpptWebPage"] = config["DpptWebPage"];
            rwccloudconfig["YSWebPage"] = config["YSWebPage"];
            // These few columns come from the control text instead of config. button3_Click has
            // just copied the same text into config, so both sources hold equal values here.
            rwccloudconfig["YSUserName"] = YSUserName.Text;
            rwccloudconfig["YSPassword"] = YSPassword.Text;
            rwccloudconfig["BsyUserName"] = BsyUserName.Text;
            rwccloudconfig["BsyPassword"] = BsyPassword.Text;
            rwccloudconfig["CAPassword"] = CAPassword.Text;
            rwccloudconfig["ChinaPortWebPage"] = config["ChinaPortWebPage"];
            rwccloudconfig["ChinaPortCAPassword"] = ChinaPortCAPassword.Text;
            rwccloudconfig["ChinaPortUserName"] = config["ChinaPortUserName"];
            rwccloudconfig["ChinaPortPassword"] = ChinaPortPassword.Text;
            rwccloudconfig["DataMode"] = config["DataMode"];
            // Within this form the method is called only when ConfigMode is ticked, so this writes
            // "1".
            rwccloudconfig["ConfigMode"] = config["ConfigMode"];
            rwccloudconfig["FobJsMode"] = config["FobJsMode"];
            rwccloudconfig["ExwJsMode"] = config["ExwJsMode"];
            rwccloudconfig["HlMode"] = config["HlMode"];
            rwccloudconfig["CkfpType"] = config["CkfpType"];
            rwccloudconfig["CkfpSpbmbbh"] = config["CkfpSpbmbbh"];
            rwccloudconfig["CkfpUpperLimit"] = config["CkfpUpperLimit"];
            rwccloudconfig["CkfpTaxRate"] = config["CkfpTaxRate"];
            rwccloudconfig["CkfpUnitMode"] = config["CkfpUnitMode"];
            rwccloudconfig["CkfpNote"] = config["CkfpNote"];
            rwccloudconfig["CkfpOutputPath"] = config["CkfpOutputPath"];
            rwccloudconfig["CkfpListFlag"] = config["CkfpListFlag"];
            rwccloudconfig["CkfpAllTaxRateFlag"] = config["CkfpAllTaxRateFlag"];
            rwccloudconfig["FpNsrmc"] = config["QyxxNsrmc"];
            rwccloudconfig["FpNsrsbh"] = config["QyxxNsrsbh"];
            rwccloudconfig["FpAddress"] = config["QyxxAddress"];
            rwccloudconfig["FpTel"] = config["QyxxTel"];
            rwccloudconfig["FpBankName"] = config["QyxxBankName"];
            rwccloudconfig["FpAccount"] = config["QyxxAccount"];
            rwccloudconfig["FpKpr"] = config["QyxxKpr"];
            rwccloudconfig["FpSkr"] = config["QyxxSkr"];
            rwccloudconfig["FpFhr"] = config["QyxxFhr"];

            serverobj.SaveCloudConfiguration(rwccloudconfig);
        }

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container, which owns toolTip1, is released only on explicit
			// disposal. base.Dispose then releases the form and its child controls.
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.ChinaPortWebPage = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.GSWebPage = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ConfigMode = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.DataMode0 = new System.Windows.Forms.RadioButton();
            this.label18 = new System.Windows.Forms.Label();
            this.DataMode1 = new System.Windows.Forms.RadioButton();
            this.CkfpSpbmbbh = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CkfpType0 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.CkfpType1 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.HlMode0 = new System.Windows.Forms.RadioButton();
            this.label19 = new System.Windows.Forms.Label();
            this.HlMode1 = new System.Windows.Forms.RadioButton();
            this.CAPassword = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.FobJsMode1 = new System.Windows.Forms.RadioButton();
            this.FobJsMode0 = new System.Windows.Forms.RadioButton();
            this.label13 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.DpptWebPage = new System.Windows.Forms.ComboBox();
            this.label43 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label44 = new System.Windows.Forms.Label();
            this.BsyPassword = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.BsyUserName = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.YSWebPage = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.YSPassword = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.YSUserName = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.ChinaPortCAPassword = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ChinaPortPassword = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.ChinaPortUserName = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.CkfpTaxRate = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.CkfpAllTaxRateFlag = new System.Windows.Forms.CheckBox();
            this.CkfpUnitMode3 = new System.Windows.Forms.RadioButton();
            this.CkfpUnitMode2 = new System.Windows.Forms.RadioButton();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.CkfpOutputPath = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.button8 = new System.Windows.Forms.Button();
            this.CkfpUnitMode1 = new System.Windows.Forms.RadioButton();
            this.CkfpUnitMode0 = new System.Windows.Forms.RadioButton();
            this.label28 = new System.Windows.Forms.Label();
            this.CkfpListFlag = new System.Windows.Forms.CheckBox();
            this.CkfpUpperLimit = new JalteRel.WinForm.TextBox();
            this.CkfpNote = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.EResultPath = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.EBackupPath = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.button6 = new System.Windows.Forms.Button();
            this.EImportPath = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.AisinoAPPSecret = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.AisinoAPPKey = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.AisinoPassword = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.AisinoUserName = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.QyxxKpr = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.QyxxFhr = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.QyxxSkr = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.QyxxAccount = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.QyxxTel = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.QyxxBankName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.QyxxAddress = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.QyxxNsrsbh = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.QyxxNsrmc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button9 = new System.Windows.Forms.Button();
            this.panel10 = new System.Windows.Forms.Panel();
            this.ExwJsMode0 = new System.Windows.Forms.RadioButton();
            this.label45 = new System.Windows.Forms.Label();
            this.ExwJsMode1 = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel10.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "电子口岸主页：";
            // 
            // ChinaPortWebPage
            // 
            this.ChinaPortWebPage.Location = new System.Drawing.Point(104, 16);
            this.ChinaPortWebPage.Name = "ChinaPortWebPage";
            this.ChinaPortWebPage.Size = new System.Drawing.Size(256, 21);
            this.ChinaPortWebPage.TabIndex = 1;
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "请选择申报系统路径";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(328, 320);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 15;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(256, 320);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 24);
            this.button3.TabIndex = 14;
            this.button3.Text = "确定";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // GSWebPage
            // 
            this.GSWebPage.Location = new System.Drawing.Point(208, 36);
            this.GSWebPage.Name = "GSWebPage";
            this.GSWebPage.Size = new System.Drawing.Size(256, 21);
            this.GSWebPage.TabIndex = 3;
            this.GSWebPage.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(144, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "国税主页：";
            this.label5.Visible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "发票模板文件|*.XML";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(384, 304);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel10);
            this.tabPage1.Controls.Add(this.ConfigMode);
            this.tabPage1.Controls.Add(this.label20);
            this.tabPage1.Controls.Add(this.panel3);
            this.tabPage1.Controls.Add(this.CkfpSpbmbbh);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Controls.Add(this.CAPassword);
            this.tabPage1.Controls.Add(this.label17);
            this.tabPage1.Controls.Add(this.FobJsMode1);
            this.tabPage1.Controls.Add(this.FobJsMode0);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.ChinaPortWebPage);
            this.tabPage1.Controls.Add(this.GSWebPage);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(376, 278);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "基本设置";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ConfigMode
            // 
            this.ConfigMode.AutoSize = true;
            this.ConfigMode.Location = new System.Drawing.Point(104, 256);
            this.ConfigMode.Name = "ConfigMode";
            this.ConfigMode.Size = new System.Drawing.Size(15, 14);
            this.ConfigMode.TabIndex = 16;
            this.ConfigMode.UseVisualStyleBackColor = true;
            this.ConfigMode.Click += new System.EventHandler(this.ConfigMode_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(40, 256);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(65, 12);
            this.label20.TabIndex = 15;
            this.label20.Text = "云端配置：";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.DataMode0);
            this.panel3.Controls.Add(this.label18);
            this.panel3.Controls.Add(this.DataMode1);
            this.panel3.Location = new System.Drawing.Point(4, 88);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(356, 24);
            this.panel3.TabIndex = 6;
            // 
            // DataMode0
            // 
            this.DataMode0.AutoSize = true;
            this.DataMode0.Checked = true;
            this.DataMode0.Location = new System.Drawing.Point(100, 0);
            this.DataMode0.Name = "DataMode0";
            this.DataMode0.Size = new System.Drawing.Size(83, 16);
            this.DataMode0.TabIndex = 1;
            this.DataMode0.TabStop = true;
            this.DataMode0.Text = "本地计算机";
            this.DataMode0.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 12);
            this.label18.TabIndex = 0;
            this.label18.Text = "数据存储模式：";
            // 
            // DataMode1
            // 
            this.DataMode1.AutoSize = true;
            this.DataMode1.Location = new System.Drawing.Point(226, 0);
            this.DataMode1.Name = "DataMode1";
            this.DataMode1.Size = new System.Drawing.Size(83, 16);
            this.DataMode1.TabIndex = 2;
            this.DataMode1.Text = "云端服务器";
            this.DataMode1.UseVisualStyleBackColor = true;
            // 
            // CkfpSpbmbbh
            // 
            this.CkfpSpbmbbh.Location = new System.Drawing.Point(104, 224);
            this.CkfpSpbmbbh.Name = "CkfpSpbmbbh";
            this.CkfpSpbmbbh.Size = new System.Drawing.Size(64, 21);
            this.CkfpSpbmbbh.TabIndex = 14;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 228);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 12);
            this.label8.TabIndex = 13;
            this.label8.Text = "税收编码版本：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CkfpType0);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.CkfpType1);
            this.panel1.Location = new System.Drawing.Point(4, 196);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(356, 16);
            this.panel1.TabIndex = 12;
            // 
            // CkfpType0
            // 
            this.CkfpType0.AutoSize = true;
            this.CkfpType0.Checked = true;
            this.CkfpType0.Location = new System.Drawing.Point(100, 0);
            this.CkfpType0.Name = "CkfpType0";
            this.CkfpType0.Size = new System.Drawing.Size(71, 16);
            this.CkfpType0.TabIndex = 22;
            this.CkfpType0.TabStop = true;
            this.CkfpType0.Text = "纸质发票";
            this.CkfpType0.UseVisualStyleBackColor = true;
            this.CkfpType0.CheckedChanged += new System.EventHandler(this.CkfpType0_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 21;
            this.label2.Text = "票据类型：";
            // 
            // CkfpType1
            // 
            this.CkfpType1.AutoSize = true;
            this.CkfpType1.Location = new System.Drawing.Point(226, 0);
            this.CkfpType1.Name = "CkfpType1";
            this.CkfpType1.Size = new System.Drawing.Size(71, 16);
            this.CkfpType1.TabIndex = 23;
            this.CkfpType1.Text = "电子发票";
            this.CkfpType1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.HlMode0);
            this.panel2.Controls.Add(this.label19);
            this.panel2.Controls.Add(this.HlMode1);
            this.panel2.Location = new System.Drawing.Point(4, 168);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(356, 24);
            this.panel2.TabIndex = 11;
            // 
            // HlMode0
            // 
            this.HlMode0.AutoSize = true;
            this.HlMode0.Checked = true;
            this.HlMode0.Location = new System.Drawing.Point(100, 0);
            this.HlMode0.Name = "HlMode0";
            this.HlMode0.Size = new System.Drawing.Size(71, 16);
            this.HlMode0.TabIndex = 22;
            this.HlMode0.TabStop = true;
            this.HlMode0.Text = "入账日期";
            this.HlMode0.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(12, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(89, 12);
            this.label19.TabIndex = 21;
            this.label19.Text = "汇率规则设置：";
            // 
            // HlMode1
            // 
            this.HlMode1.AutoSize = true;
            this.HlMode1.Location = new System.Drawing.Point(226, 0);
            this.HlMode1.Name = "HlMode1";
            this.HlMode1.Size = new System.Drawing.Size(71, 16);
            this.HlMode1.TabIndex = 23;
            this.HlMode1.Text = "出口日期";
            this.HlMode1.UseVisualStyleBackColor = true;
            // 
            // CAPassword
            // 
            this.CAPassword.Location = new System.Drawing.Point(104, 52);
            this.CAPassword.Name = "CAPassword";
            this.CAPassword.PasswordChar = '*';
            this.CAPassword.Size = new System.Drawing.Size(256, 21);
            this.CAPassword.TabIndex = 5;
            this.CAPassword.UseSystemPasswordChar = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(16, 56);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(89, 12);
            this.label17.TabIndex = 4;
            this.label17.Text = "签名设备密码：";
            // 
            // FobJsMode1
            // 
            this.FobJsMode1.AutoSize = true;
            this.FobJsMode1.Location = new System.Drawing.Point(230, 115);
            this.FobJsMode1.Name = "FobJsMode1";
            this.FobJsMode1.Size = new System.Drawing.Size(95, 16);
            this.FobJsMode1.TabIndex = 9;
            this.FobJsMode1.Text = "差额计算模式";
            this.FobJsMode1.UseVisualStyleBackColor = true;
            // 
            // FobJsMode0
            // 
            this.FobJsMode0.AutoSize = true;
            this.FobJsMode0.Checked = true;
            this.FobJsMode0.Location = new System.Drawing.Point(104, 115);
            this.FobJsMode0.Name = "FobJsMode0";
            this.FobJsMode0.Size = new System.Drawing.Size(71, 16);
            this.FobJsMode0.TabIndex = 8;
            this.FobJsMode0.TabStop = true;
            this.FobJsMode0.Text = "默认模式";
            this.FobJsMode0.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 116);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(95, 12);
            this.label13.TabIndex = 7;
            this.label13.Text = "FOB价计算模式：";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.DpptWebPage);
            this.tabPage5.Controls.Add(this.label43);
            this.tabPage5.Controls.Add(this.groupBox5);
            this.tabPage5.Controls.Add(this.label44);
            this.tabPage5.Controls.Add(this.BsyPassword);
            this.tabPage5.Controls.Add(this.label34);
            this.tabPage5.Controls.Add(this.BsyUserName);
            this.tabPage5.Controls.Add(this.label35);
            this.tabPage5.Controls.Add(this.YSWebPage);
            this.tabPage5.Controls.Add(this.label36);
            this.tabPage5.Controls.Add(this.groupBox3);
            this.tabPage5.Controls.Add(this.YSPassword);
            this.tabPage5.Controls.Add(this.label40);
            this.tabPage5.Controls.Add(this.YSUserName);
            this.tabPage5.Controls.Add(this.label41);
            this.tabPage5.Controls.Add(this.label42);
            this.tabPage5.Controls.Add(this.ChinaPortCAPassword);
            this.tabPage5.Controls.Add(this.label32);
            this.tabPage5.Controls.Add(this.label37);
            this.tabPage5.Controls.Add(this.groupBox4);
            this.tabPage5.Controls.Add(this.ChinaPortPassword);
            this.tabPage5.Controls.Add(this.label38);
            this.tabPage5.Controls.Add(this.ChinaPortUserName);
            this.tabPage5.Controls.Add(this.label39);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(376, 278);
            this.tabPage5.TabIndex = 7;
            this.tabPage5.Text = "网上申报设置";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // DpptWebPage
            // 
            this.DpptWebPage.FormattingEnabled = true;
            this.DpptWebPage.Items.AddRange(new object[] {
            "https://dppt.zhejiang.chinatax.gov.cn:8443/"});
            this.DpptWebPage.Location = new System.Drawing.Point(96, 240);
            this.DpptWebPage.Name = "DpptWebPage";
            this.DpptWebPage.Size = new System.Drawing.Size(272, 20);
            this.DpptWebPage.TabIndex = 44;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(8, 216);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(77, 12);
            this.label43.TabIndex = 47;
            this.label43.Text = "税务数字账户";
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(8, 216);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(360, 8);
            this.groupBox5.TabIndex = 46;
            this.groupBox5.TabStop = false;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(32, 244);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(65, 12);
            this.label44.TabIndex = 45;
            this.label44.Text = "平台主页：";
            // 
            // BsyPassword
            // 
            this.BsyPassword.Location = new System.Drawing.Point(264, 184);
            this.BsyPassword.Name = "BsyPassword";
            this.BsyPassword.PasswordChar = '*';
            this.BsyPassword.Size = new System.Drawing.Size(104, 21);
            this.BsyPassword.TabIndex = 41;
            this.BsyPassword.UseSystemPasswordChar = true;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(224, 188);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(41, 12);
            this.label34.TabIndex = 40;
            this.label34.Text = "密码：";
            // 
            // BsyUserName
            // 
            this.BsyUserName.Location = new System.Drawing.Point(96, 184);
            this.BsyUserName.Name = "BsyUserName";
            this.BsyUserName.Size = new System.Drawing.Size(104, 21);
            this.BsyUserName.TabIndex = 39;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(44, 188);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(53, 12);
            this.label35.TabIndex = 38;
            this.label35.Text = "办税员：";
            // 
            // YSWebPage
            // 
            this.YSWebPage.FormattingEnabled = true;
            this.YSWebPage.Items.AddRange(new object[] {
            "http://norrotor.zhejiang.chinatax.gov.cn",
            "https://norrotor.zhejiang.chinatax.gov.cn"});
            this.YSWebPage.Location = new System.Drawing.Point(96, 120);
            this.YSWebPage.Name = "YSWebPage";
            this.YSWebPage.Size = new System.Drawing.Size(272, 20);
            this.YSWebPage.TabIndex = 33;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(8, 96);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(101, 12);
            this.label36.TabIndex = 43;
            this.label36.Text = "浙江省电子税务局";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(8, 96);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(360, 8);
            this.groupBox3.TabIndex = 42;
            this.groupBox3.TabStop = false;
            // 
            // YSPassword
            // 
            this.YSPassword.Location = new System.Drawing.Point(264, 152);
            this.YSPassword.Name = "YSPassword";
            this.YSPassword.PasswordChar = '*';
            this.YSPassword.Size = new System.Drawing.Size(104, 21);
            this.YSPassword.TabIndex = 37;
            this.YSPassword.UseSystemPasswordChar = true;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(224, 156);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(41, 12);
            this.label40.TabIndex = 36;
            this.label40.Text = "密码：";
            // 
            // YSUserName
            // 
            this.YSUserName.Location = new System.Drawing.Point(96, 152);
            this.YSUserName.Name = "YSUserName";
            this.YSUserName.Size = new System.Drawing.Size(104, 21);
            this.YSUserName.TabIndex = 35;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(44, 156);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(53, 12);
            this.label41.TabIndex = 34;
            this.label41.Text = "用户名：";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(8, 124);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(89, 12);
            this.label42.TabIndex = 32;
            this.label42.Text = "网上申报主页：";
            // 
            // ChinaPortCAPassword
            // 
            this.ChinaPortCAPassword.Location = new System.Drawing.Point(96, 32);
            this.ChinaPortCAPassword.Name = "ChinaPortCAPassword";
            this.ChinaPortCAPassword.PasswordChar = '*';
            this.ChinaPortCAPassword.Size = new System.Drawing.Size(272, 21);
            this.ChinaPortCAPassword.TabIndex = 1;
            this.ChinaPortCAPassword.UseSystemPasswordChar = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(32, 36);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(65, 12);
            this.label32.TabIndex = 0;
            this.label32.Text = "IC卡密码：";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 8);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(77, 12);
            this.label37.TabIndex = 25;
            this.label37.Text = "电子口岸系统";
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(8, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(360, 8);
            this.groupBox4.TabIndex = 31;
            this.groupBox4.TabStop = false;
            // 
            // ChinaPortPassword
            // 
            this.ChinaPortPassword.Location = new System.Drawing.Point(264, 64);
            this.ChinaPortPassword.Name = "ChinaPortPassword";
            this.ChinaPortPassword.PasswordChar = '*';
            this.ChinaPortPassword.Size = new System.Drawing.Size(104, 21);
            this.ChinaPortPassword.TabIndex = 5;
            this.ChinaPortPassword.UseSystemPasswordChar = true;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(224, 68);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(41, 12);
            this.label38.TabIndex = 4;
            this.label38.Text = "密码：";
            // 
            // ChinaPortUserName
            // 
            this.ChinaPortUserName.Location = new System.Drawing.Point(96, 64);
            this.ChinaPortUserName.Name = "ChinaPortUserName";
            this.ChinaPortUserName.Size = new System.Drawing.Size(104, 21);
            this.ChinaPortUserName.TabIndex = 3;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(44, 68);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(53, 12);
            this.label39.TabIndex = 2;
            this.label39.Text = "用户名：";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.CkfpTaxRate);
            this.tabPage4.Controls.Add(this.label33);
            this.tabPage4.Controls.Add(this.CkfpAllTaxRateFlag);
            this.tabPage4.Controls.Add(this.CkfpUnitMode3);
            this.tabPage4.Controls.Add(this.CkfpUnitMode2);
            this.tabPage4.Controls.Add(this.button4);
            this.tabPage4.Controls.Add(this.button1);
            this.tabPage4.Controls.Add(this.CkfpOutputPath);
            this.tabPage4.Controls.Add(this.label29);
            this.tabPage4.Controls.Add(this.button8);
            this.tabPage4.Controls.Add(this.CkfpUnitMode1);
            this.tabPage4.Controls.Add(this.CkfpUnitMode0);
            this.tabPage4.Controls.Add(this.label28);
            this.tabPage4.Controls.Add(this.CkfpListFlag);
            this.tabPage4.Controls.Add(this.CkfpUpperLimit);
            this.tabPage4.Controls.Add(this.CkfpNote);
            this.tabPage4.Controls.Add(this.label27);
            this.tabPage4.Controls.Add(this.label26);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(376, 278);
            this.tabPage4.TabIndex = 4;
            this.tabPage4.Text = "出口发票设置";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // CkfpTaxRate
            // 
            this.CkfpTaxRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CkfpTaxRate.FormattingEnabled = true;
            this.CkfpTaxRate.Items.AddRange(new object[] {
            "免税",
            "零税率"});
            this.CkfpTaxRate.Location = new System.Drawing.Point(256, 16);
            this.CkfpTaxRate.Name = "CkfpTaxRate";
            this.CkfpTaxRate.Size = new System.Drawing.Size(104, 20);
            this.CkfpTaxRate.TabIndex = 17;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(204, 20);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(53, 12);
            this.label33.TabIndex = 16;
            this.label33.Text = "税　率：";
            // 
            // CkfpAllTaxRateFlag
            // 
            this.CkfpAllTaxRateFlag.AutoSize = true;
            this.CkfpAllTaxRateFlag.Location = new System.Drawing.Point(200, 248);
            this.CkfpAllTaxRateFlag.Name = "CkfpAllTaxRateFlag";
            this.CkfpAllTaxRateFlag.Size = new System.Drawing.Size(168, 16);
            this.CkfpAllTaxRateFlag.TabIndex = 15;
            this.CkfpAllTaxRateFlag.Text = "是否支持多种税率同票开具";
            this.CkfpAllTaxRateFlag.UseVisualStyleBackColor = true;
            // 
            // CkfpUnitMode3
            // 
            this.CkfpUnitMode3.AutoSize = true;
            this.CkfpUnitMode3.Location = new System.Drawing.Point(312, 52);
            this.CkfpUnitMode3.Name = "CkfpUnitMode3";
            this.CkfpUnitMode3.Size = new System.Drawing.Size(53, 16);
            this.CkfpUnitMode3.TabIndex = 6;
            this.CkfpUnitMode3.Text = "单位3";
            this.CkfpUnitMode3.UseVisualStyleBackColor = true;
            // 
            // CkfpUnitMode2
            // 
            this.CkfpUnitMode2.AutoSize = true;
            this.CkfpUnitMode2.Location = new System.Drawing.Point(248, 52);
            this.CkfpUnitMode2.Name = "CkfpUnitMode2";
            this.CkfpUnitMode2.Size = new System.Drawing.Size(53, 16);
            this.CkfpUnitMode2.TabIndex = 5;
            this.CkfpUnitMode2.Text = "单位2";
            this.CkfpUnitMode2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(16, 144);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(48, 40);
            this.button4.TabIndex = 13;
            this.button4.Text = "常用设置";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(320, 112);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(32, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "…";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // CkfpOutputPath
            // 
            this.CkfpOutputPath.Location = new System.Drawing.Point(72, 80);
            this.CkfpOutputPath.Name = "CkfpOutputPath";
            this.CkfpOutputPath.Size = new System.Drawing.Size(248, 21);
            this.CkfpOutputPath.TabIndex = 8;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 84);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(65, 12);
            this.label29.TabIndex = 7;
            this.label29.Text = "输出路径：";
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(320, 80);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(32, 23);
            this.button8.TabIndex = 9;
            this.button8.Text = "…";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // CkfpUnitMode1
            // 
            this.CkfpUnitMode1.AutoSize = true;
            this.CkfpUnitMode1.Checked = true;
            this.CkfpUnitMode1.Location = new System.Drawing.Point(184, 52);
            this.CkfpUnitMode1.Name = "CkfpUnitMode1";
            this.CkfpUnitMode1.Size = new System.Drawing.Size(53, 16);
            this.CkfpUnitMode1.TabIndex = 4;
            this.CkfpUnitMode1.TabStop = true;
            this.CkfpUnitMode1.Text = "单位1";
            this.toolTip1.SetToolTip(this.CkfpUnitMode1, "申报计量单位");
            this.CkfpUnitMode1.UseVisualStyleBackColor = true;
            // 
            // CkfpUnitMode0
            // 
            this.CkfpUnitMode0.AutoSize = true;
            this.CkfpUnitMode0.Location = new System.Drawing.Point(72, 52);
            this.CkfpUnitMode0.Name = "CkfpUnitMode0";
            this.CkfpUnitMode0.Size = new System.Drawing.Size(95, 16);
            this.CkfpUnitMode0.TabIndex = 3;
            this.CkfpUnitMode0.Text = "法定计量单位";
            this.CkfpUnitMode0.UseVisualStyleBackColor = true;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(8, 52);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(65, 12);
            this.label28.TabIndex = 2;
            this.label28.Text = "计量单位：";
            // 
            // CkfpListFlag
            // 
            this.CkfpListFlag.AutoSize = true;
            this.CkfpListFlag.Location = new System.Drawing.Point(16, 248);
            this.CkfpListFlag.Name = "CkfpListFlag";
            this.CkfpListFlag.Size = new System.Drawing.Size(144, 16);
            this.CkfpListFlag.TabIndex = 14;
            this.CkfpListFlag.Text = "是否支持开具发票清单";
            this.CkfpListFlag.UseVisualStyleBackColor = true;
            // 
            // CkfpUpperLimit
            // 
            this.CkfpUpperLimit.FormatString = "0";
            this.CkfpUpperLimit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.CkfpUpperLimit.Location = new System.Drawing.Point(72, 16);
            this.CkfpUpperLimit.Name = "CkfpUpperLimit";
            this.CkfpUpperLimit.Size = new System.Drawing.Size(104, 21);
            this.CkfpUpperLimit.TabIndex = 1;
            this.CkfpUpperLimit.Text = "0";
            this.CkfpUpperLimit.TextType = JalteRel.WinForm.TextType.Double;
            // 
            // CkfpNote
            // 
            this.CkfpNote.Location = new System.Drawing.Point(72, 112);
            this.CkfpNote.Multiline = true;
            this.CkfpNote.Name = "CkfpNote";
            this.CkfpNote.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CkfpNote.Size = new System.Drawing.Size(248, 120);
            this.CkfpNote.TabIndex = 11;
            this.CkfpNote.WordWrap = false;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(20, 116);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(53, 12);
            this.label27.TabIndex = 10;
            this.label27.Text = "备　注：";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(20, 20);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(53, 12);
            this.label26.TabIndex = 0;
            this.label26.Text = "限　额：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.EResultPath);
            this.tabPage2.Controls.Add(this.label31);
            this.tabPage2.Controls.Add(this.button7);
            this.tabPage2.Controls.Add(this.EBackupPath);
            this.tabPage2.Controls.Add(this.label30);
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.EImportPath);
            this.tabPage2.Controls.Add(this.label22);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.label21);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.AisinoAPPSecret);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.AisinoAPPKey);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.label23);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.AisinoPassword);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.AisinoUserName);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(376, 278);
            this.tabPage2.TabIndex = 5;
            this.tabPage2.Text = "电子发票设置";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // EResultPath
            // 
            this.EResultPath.Location = new System.Drawing.Point(80, 192);
            this.EResultPath.Name = "EResultPath";
            this.EResultPath.Size = new System.Drawing.Size(248, 21);
            this.EResultPath.TabIndex = 33;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(16, 196);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(65, 12);
            this.label31.TabIndex = 32;
            this.label31.Text = "回写路径：";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(328, 192);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(32, 23);
            this.button7.TabIndex = 34;
            this.button7.Text = "…";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // EBackupPath
            // 
            this.EBackupPath.Location = new System.Drawing.Point(80, 160);
            this.EBackupPath.Name = "EBackupPath";
            this.EBackupPath.Size = new System.Drawing.Size(248, 21);
            this.EBackupPath.TabIndex = 30;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(16, 164);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(65, 12);
            this.label30.TabIndex = 29;
            this.label30.Text = "备份路径：";
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(328, 160);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(32, 23);
            this.button6.TabIndex = 31;
            this.button6.Text = "…";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // EImportPath
            // 
            this.EImportPath.Location = new System.Drawing.Point(80, 128);
            this.EImportPath.Name = "EImportPath";
            this.EImportPath.Size = new System.Drawing.Size(248, 21);
            this.EImportPath.TabIndex = 27;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(16, 132);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(65, 12);
            this.label22.TabIndex = 26;
            this.label22.Text = "导入路径：";
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(328, 128);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(32, 23);
            this.button5.TabIndex = 28;
            this.button5.Text = "…";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(16, 104);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(125, 12);
            this.label21.TabIndex = 25;
            this.label21.Text = "本机开票软件导入设置";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(24, 104);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(336, 8);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            // 
            // AisinoAPPSecret
            // 
            this.AisinoAPPSecret.Location = new System.Drawing.Point(264, 72);
            this.AisinoAPPSecret.Name = "AisinoAPPSecret";
            this.AisinoAPPSecret.PasswordChar = '*';
            this.AisinoAPPSecret.Size = new System.Drawing.Size(96, 21);
            this.AisinoAPPSecret.TabIndex = 7;
            this.AisinoAPPSecret.UseSystemPasswordChar = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(188, 76);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 12);
            this.label15.TabIndex = 6;
            this.label15.Text = "APP Secret：";
            // 
            // AisinoAPPKey
            // 
            this.AisinoAPPKey.Location = new System.Drawing.Point(80, 72);
            this.AisinoAPPKey.Name = "AisinoAPPKey";
            this.AisinoAPPKey.Size = new System.Drawing.Size(104, 21);
            this.AisinoAPPKey.TabIndex = 5;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(22, 76);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(59, 12);
            this.label16.TabIndex = 4;
            this.label16.Text = "APP Key：";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(16, 16);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(101, 12);
            this.label23.TabIndex = 23;
            this.label23.Text = "诺诺电子发票设置";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(24, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(336, 8);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            // 
            // AisinoPassword
            // 
            this.AisinoPassword.Location = new System.Drawing.Point(264, 40);
            this.AisinoPassword.Name = "AisinoPassword";
            this.AisinoPassword.PasswordChar = '*';
            this.AisinoPassword.Size = new System.Drawing.Size(96, 21);
            this.AisinoPassword.TabIndex = 3;
            this.AisinoPassword.UseSystemPasswordChar = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(224, 44);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 2;
            this.label12.Text = "密码：";
            // 
            // AisinoUserName
            // 
            this.AisinoUserName.Location = new System.Drawing.Point(80, 40);
            this.AisinoUserName.Name = "AisinoUserName";
            this.AisinoUserName.Size = new System.Drawing.Size(104, 21);
            this.AisinoUserName.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(28, 44);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 0;
            this.label11.Text = "用户名：";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.QyxxKpr);
            this.tabPage3.Controls.Add(this.label14);
            this.tabPage3.Controls.Add(this.QyxxFhr);
            this.tabPage3.Controls.Add(this.label24);
            this.tabPage3.Controls.Add(this.QyxxSkr);
            this.tabPage3.Controls.Add(this.label25);
            this.tabPage3.Controls.Add(this.QyxxAccount);
            this.tabPage3.Controls.Add(this.label10);
            this.tabPage3.Controls.Add(this.QyxxTel);
            this.tabPage3.Controls.Add(this.label9);
            this.tabPage3.Controls.Add(this.QyxxBankName);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.QyxxAddress);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.QyxxNsrsbh);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.QyxxNsrmc);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(376, 278);
            this.tabPage3.TabIndex = 6;
            this.tabPage3.Text = "企业信息设置";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // QyxxKpr
            // 
            this.QyxxKpr.Location = new System.Drawing.Point(80, 208);
            this.QyxxKpr.Name = "QyxxKpr";
            this.QyxxKpr.Size = new System.Drawing.Size(104, 21);
            this.QyxxKpr.TabIndex = 13;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(28, 212);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 12);
            this.label14.TabIndex = 12;
            this.label14.Text = "开票人：";
            // 
            // QyxxFhr
            // 
            this.QyxxFhr.Location = new System.Drawing.Point(256, 240);
            this.QyxxFhr.Name = "QyxxFhr";
            this.QyxxFhr.Size = new System.Drawing.Size(104, 21);
            this.QyxxFhr.TabIndex = 17;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(204, 244);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(53, 12);
            this.label24.TabIndex = 16;
            this.label24.Text = "复核人：";
            // 
            // QyxxSkr
            // 
            this.QyxxSkr.Location = new System.Drawing.Point(80, 240);
            this.QyxxSkr.Name = "QyxxSkr";
            this.QyxxSkr.Size = new System.Drawing.Size(104, 21);
            this.QyxxSkr.TabIndex = 15;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(28, 244);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(53, 12);
            this.label25.TabIndex = 14;
            this.label25.Text = "收款人：";
            // 
            // QyxxAccount
            // 
            this.QyxxAccount.Location = new System.Drawing.Point(80, 176);
            this.QyxxAccount.Name = "QyxxAccount";
            this.QyxxAccount.Size = new System.Drawing.Size(280, 21);
            this.QyxxAccount.TabIndex = 11;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 180);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 10;
            this.label10.Text = "银行账号：";
            // 
            // QyxxTel
            // 
            this.QyxxTel.Location = new System.Drawing.Point(80, 112);
            this.QyxxTel.Name = "QyxxTel";
            this.QyxxTel.Size = new System.Drawing.Size(280, 21);
            this.QyxxTel.TabIndex = 7;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 116);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "联系电话：";
            // 
            // QyxxBankName
            // 
            this.QyxxBankName.Location = new System.Drawing.Point(80, 144);
            this.QyxxBankName.Name = "QyxxBankName";
            this.QyxxBankName.Size = new System.Drawing.Size(280, 21);
            this.QyxxBankName.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 148);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "银行名称：";
            // 
            // QyxxAddress
            // 
            this.QyxxAddress.Location = new System.Drawing.Point(80, 80);
            this.QyxxAddress.Name = "QyxxAddress";
            this.QyxxAddress.Size = new System.Drawing.Size(280, 21);
            this.QyxxAddress.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 84);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 4;
            this.label7.Text = "经营地址：";
            // 
            // QyxxNsrsbh
            // 
            this.QyxxNsrsbh.Location = new System.Drawing.Point(80, 48);
            this.QyxxNsrsbh.Name = "QyxxNsrsbh";
            this.QyxxNsrsbh.Size = new System.Drawing.Size(280, 21);
            this.QyxxNsrsbh.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "企业税号：";
            // 
            // QyxxNsrmc
            // 
            this.QyxxNsrmc.Location = new System.Drawing.Point(80, 16);
            this.QyxxNsrmc.Name = "QyxxNsrmc";
            this.QyxxNsrmc.Size = new System.Drawing.Size(280, 21);
            this.QyxxNsrmc.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "企业名称：";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(8, 320);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(104, 24);
            this.button9.TabIndex = 16;
            this.button9.Text = "载入云端配置";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.ExwJsMode0);
            this.panel10.Controls.Add(this.label45);
            this.panel10.Controls.Add(this.ExwJsMode1);
            this.panel10.Location = new System.Drawing.Point(4, 140);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(356, 24);
            this.panel10.TabIndex = 10;
            // 
            // ExwJsMode0
            // 
            this.ExwJsMode0.AutoSize = true;
            this.ExwJsMode0.Checked = true;
            this.ExwJsMode0.Location = new System.Drawing.Point(100, 0);
            this.ExwJsMode0.Name = "ExwJsMode0";
            this.ExwJsMode0.Size = new System.Drawing.Size(71, 16);
            this.ExwJsMode0.TabIndex = 22;
            this.ExwJsMode0.TabStop = true;
            this.ExwJsMode0.Text = "忽略杂费";
            this.ExwJsMode0.UseVisualStyleBackColor = true;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(18, 0);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(83, 12);
            this.label45.TabIndex = 21;
            this.label45.Text = "EXW计算模式：";
            // 
            // ExwJsMode1
            // 
            this.ExwJsMode1.AutoSize = true;
            this.ExwJsMode1.Location = new System.Drawing.Point(226, 0);
            this.ExwJsMode1.Name = "ExwJsMode1";
            this.ExwJsMode1.Size = new System.Drawing.Size(95, 16);
            this.ExwJsMode1.TabIndex = 23;
            this.ExwJsMode1.Text = "杂费参与计算";
            this.ExwJsMode1.UseVisualStyleBackColor = true;
            // 
            // SetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(401, 353);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统配置";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        #region 接口事件

        /// <summary>
        /// Copies every control into config, saves it locally, optionally pushes it to the cloud,
        /// and then returns OK. Any exception goes to a message box and the dialog stays open. By
        /// then config may already hold the edited values, and if the cloud step is what failed,
        /// the local save has already happened.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            try
            {
                config["ChinaPortWebPage"] = ChinaPortWebPage.Text;
                config["ChinaPortCAPassword"] = ChinaPortCAPassword.Text;
                config["ChinaPortUserName"] = ChinaPortUserName.Text;
                config["ChinaPortPassword"] = ChinaPortPassword.Text;
                config["DpptWebPage"] = DpptWebPage.Text;
                config["GSWebPage"] = GSWebPage.Text;
                config["YSWebPage"] = YSWebPage.Text;
                config["YSUserName"] = YSUserName.Text;
                config["YSPassword"] = YSPassword.Text;
                config["BsyUserName"] = BsyUserName.Text;
                config["BsyPassword"] = BsyPassword.Text;


                // Each two-way group is stored as "0" only when its 0 button is checked and as "1"
                // otherwise. ConfigMode and the two Ckfp flags instead use "1" for ticked.
                if (DataMode0.Checked) config["DataMode"] = "0";
                else config["DataMode"] = "1";

                if (ConfigMode.Checked) config["ConfigMode"] = "1";
                else config["ConfigMode"] = "0";

                if (FobJsMode0.Checked) config["FobJsMode"] = "0";
                else config["FobJsMode"] = "1";

                if (ExwJsMode0.Checked) config["ExwJsMode"] = "0";
                else config["ExwJsMode"] = "1";

                if (HlMode0.Checked) config["HlMode"] = "0";
                else config["HlMode"] = "1";

                if (CkfpType0.Checked) config["CkfpType"] = "0";
                else config["CkfpType"] = "1";

                config["CkfpSpbmbbh"] = CkfpSpbmbbh.Text;
                config["CAPassword"] = CAPassword.Text;
                config["CkfpUpperLimit"] = CkfpUpperLimit.Text;
                config["CkfpTaxRate"] = CkfpTaxRate.Text;

                if (CkfpListFlag.Checked) config["CkfpListFlag"] = "1";
                else config["CkfpListFlag"] = "0";

                if (CkfpAllTaxRateFlag.Checked) config["CkfpAllTaxRateFlag"] = "1";
                else config["CkfpAllTaxRateFlag"] = "0";

                // If none of the four buttons is checked, the chain assigns nothing and the
                // previous CkfpUnitMode value is kept.
                if (CkfpUnitMode0.Checked) config["CkfpUnitMode"] = "0";
                else if (CkfpUnitMode1.Checked) config["CkfpUnitMode"] = "1";
                else if (CkfpUnitMode2.Checked) config["CkfpUnitMode"] = "2";
                else if (CkfpUnitMode3.Checked) config["CkfpUnitMode"] = "3";

                config["CkfpNote"] = CkfpNote.Text;
                config["CkfpOutputPath"] = CkfpOutputPath.Text;
                config["QyxxNsrmc"] = QyxxNsrmc.Text;
                config["QyxxNsrsbh"] = QyxxNsrsbh.Text;
                config["QyxxAddress"] = QyxxAddress.Text;
                config["QyxxTel"] = QyxxTel.Text;
                config["QyxxBankName"] = QyxxBankName.Text;
                config["QyxxAccount"] = QyxxAccount.Text;
                config["QyxxKpr"] = QyxxKpr.Text;
                config["QyxxSkr"] = QyxxSkr.Text;
                config["QyxxFhr"] = QyxxFhr.Text;
                config["AisinoUserName"] = AisinoUserName.Text;
                config["AisinoPassword"] = AisinoPassword.Text;
                config["AisinoAPPKey"] = AisinoAPPKey.Text;
                config["AisinoAPPSecret"] = AisinoAPPSecret.Text;                
                config["EImportPath"] = EImportPath.Text;
                config["EBackupPath"] = EBackupPath.Text;
                config["EResultPath"] = EResultPath.Text;

                Server.SaveConfiguration(config);

                // The cloud copy is built from config, so it must follow the assignments above.
                // Afterwards the cloud row is fetched again and converted into
                // Server.CloudConfiguration, so the static copy reflects what was just sent.
                if (ConfigMode.Checked)
                {
                    SaveCloudConfiguration();
                    Server.CloudConfiguration = Server.ConvertCloudConfiguration(serverobj.GetCloudConfiguration());
                }

                // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to
                // the caller. button2 is the CancelButton and returns Cancel without saving
                // anything.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // DialogResult stays unset on failure, so the user can correct the values and
                // confirm again.
                MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The dialog opens at the box's current text, and cancelling it leaves the text unchanged;
        /// the other three browse handlers follow the same pattern.
        /// </summary>
        private void button8_Click(object sender, System.EventArgs e)
        {
            folderBrowserDialog1.Description = "请选择出口发票默认输出路径";
            folderBrowserDialog1.SelectedPath = CkfpOutputPath.Text;
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                CkfpOutputPath.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// The current note goes into SetupCkfpNoteForm through Note and is copied back only when
        /// that dialog returns OK, so cancelling keeps the old note.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            SetupCkfpNoteForm dialog = new SetupCkfpNoteForm();
            dialog.Note = CkfpNote.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
                CkfpNote.Text = dialog.Note;
        }

        private void CkfpType0_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Replaces any existing note, without asking, with a fixed template of six CRLF-separated
        /// lines containing brace-wrapped tokens. CkfpNote is multiline with WordWrap off, so each
        /// line stays on one row.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            CkfpNote.Text = "出口业务；出口销售总额（{币种}）：{出口额}；\r\n汇率：{汇率}；成交方式：{成交方式}；\r\n运费：{运费}；保费：{保费}；\r\n合同协议号：{合同号}；\r\n提运单号：{运单号}；\r\n报关单编号：{报关单编号}；";
        }

        /// <summary>
        /// Fills EImportPath the same way button8_Click fills CkfpOutputPath.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            folderBrowserDialog1.Description = "请选择导入路径";
            folderBrowserDialog1.SelectedPath = EImportPath.Text;
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                EImportPath.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Fills EBackupPath the same way.
        /// </summary>
        private void button6_Click(object sender, System.EventArgs e)
        {
            folderBrowserDialog1.Description = "请选择备份路径";
            folderBrowserDialog1.SelectedPath = EBackupPath.Text;
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                EBackupPath.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Fills EResultPath the same way.
        /// </summary>
        private void button7_Click(object sender, System.EventArgs e)
        {
            folderBrowserDialog1.Description = "请选择回写路径";
            folderBrowserDialog1.SelectedPath = EResultPath.Text;
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                EResultPath.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Loads cloud values into the controls only; the user still has to confirm with button3 to
        /// save them. On an exception, any controls filled before the failure keep their new
        /// values.
        /// </summary>
        private void button9_Click(object sender, System.EventArgs e)
        {
            try
            {
                ReadCloudConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ConfigMode_Click(object sender, EventArgs e)
        {
            
        }
        #endregion
    }
}
