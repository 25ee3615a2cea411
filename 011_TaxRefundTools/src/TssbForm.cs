/*
 * Builds a WinForms editor for a tax-refund declaration. A record chosen in bsm fills the header
 * text boxes, its detail rows become items in ckTable, and purchase lines in jhTable are checked
 * against them. The list views double as the data store: each VoucherListViewItem carries a
 * TssbData, and combo boxes keep their source DataTable in Tag so later code can index back into
 * it. Totals flow one way: CountNumber regroups ckTable into BgdTable and compares jhTable
 * quantities, then CountMoney fills hzTable and calls CountHhcb and CountMoney_ck. Getbgd must run
 * before ShowbgdData, because ShowbgdData reads rows from the Tag that Getbgd sets.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Belsadex.Common;       //接口
using JalteRel.WinForm;//控件
using System.Xml;
using Belsadex.Service;
using Belsadex.Tssb;

namespace TaxRefundTools
{
    public partial class TssbForm : Form
    {
        /// <summary>
        /// Created from cpcode in each constructor; every data lookup and save in this form goes
        /// through it.
        /// </summary>
        Server serverobj;
        /// <summary>
        /// Receives the TssbData of each ckTable item built in Getbgdmx; each constructor creates a
        /// new one, and within this code it is only appended to.
        /// </summary>
        WMTssb jcObj;
        Point MousePoint = new Point(0, 0);
        int ColIndex = 0;
        int RowIndex = 0;
        /// <summary>
        /// Set only by the first constructor; the constructor that takes a WMTssb leaves it at its
        /// default value.
        /// </summary>
        VersionType VersionType;
        string cpcode = "";
        string ewmcode = "";
        DataRow config;//配置文件
        WaitForm waitobj;
        bool isEdit = false;
        ListViewItemCompare sortobj = new ListViewItemCompare();
        int BgdMatchLength = 5;//默认5位
        int ZyfpMatchLength = 8;//默认8位

        private System.Windows.Forms.ListView jhTable;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.TextBox yqshzm_no;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox note;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox dlzm_no;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox inv_no;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox hgdjc_no;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox ldlp_no;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox sb_pc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox sb_ym;
        private System.Windows.Forms.Label label3;
        private JalteRel.WinForm.ComboBox bgd_no;
        private JalteRel.WinForm.TextBox fp;
        private JalteRel.WinForm.TextBox qnt;
        private JalteRel.WinForm.TextBox amt;
        private JalteRel.WinForm.TextBox se;
        private JalteRel.WinForm.ComboBox sz;
        private JalteRel.WinForm.ComboBox bsm;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private JalteRel.WinForm.TextBox jh_note;
        private JalteRel.WinForm.ComboBox zyfp_no;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private JalteRel.WinForm.ComboBox cmcode;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ListView BgdTable;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.TextBox cjname;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox ht_no;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox lj_date;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.TextBox biname;
        private System.Windows.Forms.Label label13;
        private JalteRel.WinForm.TextBox yb_hl;
        private System.Windows.Forms.Label label14;
        private JalteRel.WinForm.TextBox usd_hl;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ListView ckTable;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private JalteRel.WinForm.TextBox ck_qnt;
        private JalteRel.WinForm.TextBox ck_note;
        private JalteRel.WinForm.ComboBox ck_cmcode;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ListView hzTable;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private System.Windows.Forms.ColumnHeader columnHeader28;
        private System.Windows.Forms.ColumnHeader columnHeader29;
        private System.Windows.Forms.ColumnHeader columnHeader30;
        private System.Windows.Forms.ColumnHeader columnHeader31;
        private System.Windows.Forms.ColumnHeader columnHeader32;
        private System.Windows.Forms.ColumnHeader columnHeader33;
        private System.Windows.Forms.ColumnHeader columnHeader34;
        private System.Windows.Forms.ColumnHeader columnHeader35;
        private System.Windows.Forms.ColumnHeader columnHeader36;
        private System.Windows.Forms.CheckBox inv_noCheck;
        private System.Windows.Forms.ColumnHeader columnHeader37;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.CheckBox qntCheck;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView shhzTable;
        private System.Windows.Forms.ColumnHeader columnHeader38;
        private System.Windows.Forms.ColumnHeader columnHeader39;
        private System.Windows.Forms.ColumnHeader columnHeader40;
        private System.Windows.Forms.ColumnHeader columnHeader41;
        private System.Windows.Forms.ColumnHeader columnHeader42;
        private System.Windows.Forms.ColumnHeader columnHeader43;
        private System.Windows.Forms.ListView shTable;
        private System.Windows.Forms.ColumnHeader columnHeader50;
        private System.Windows.Forms.ColumnHeader columnHeader51;
        private System.Windows.Forms.ColumnHeader columnHeader52;
        private System.Windows.Forms.ColumnHeader columnHeader53;
        private System.Windows.Forms.ColumnHeader columnHeader54;
        private System.Windows.Forms.ColumnHeader columnHeader59;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button7;
        private JalteRel.WinForm.TextBox sh_yb_amt;
        private JalteRel.WinForm.ComboBox busicode;
        private JalteRel.WinForm.TextBox srpz_no;
        private JalteRel.WinForm.ComboBox sh_bgd_no;
        private JalteRel.WinForm.TextBox sh_yb_hl;
        private JalteRel.WinForm.TextBox sh_note;
        private System.Windows.Forms.DateTimePicker jxs_date;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ColumnHeader columnHeader44;
        private System.Windows.Forms.ColumnHeader columnHeader45;
        private System.Windows.Forms.ColumnHeader columnHeader46;
        private System.Windows.Forms.ColumnHeader columnHeader47;
        private System.Windows.Forms.ColumnHeader columnHeader48;
        private System.Windows.Forms.ColumnHeader columnHeader49;
        private System.Windows.Forms.ColumnHeader columnHeader55;
        private System.Windows.Forms.ColumnHeader columnHeader56;
        private System.Windows.Forms.CheckBox kjCheck;
        private System.Windows.Forms.Timer WxScanCodeTimer;
        private System.Windows.Forms.CheckBox wxScanCheck;
        private JalteRel.WinForm.ComboBox salesMan;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox salesManCheck;
        private JalteRel.WinForm.ComboBox quickbsm;
        private System.Windows.Forms.Label label20;
        private JalteRel.WinForm.ComboBox quickzyfp_no;
        private System.Windows.Forms.Panel quickPanel;
        private System.Windows.Forms.PictureBox ewmImage;
        private System.Windows.Forms.Panel ewmPanel;
        private System.Windows.Forms.CheckBox ScanCheck;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.BackgroundWorker ReadDocumentMatchWorker;
        private System.Windows.Forms.TextBox ScanCode;
        private System.Windows.Forms.TextBox rmb_amt;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ColumnHeader columnHeader57;
        private System.Windows.Forms.NumericUpDown quicknum;
        private JalteRel.WinForm.ComboBox sb_flag;
        public System.Windows.Forms.CheckBox inv_noAutoAddCheck;
        private System.Windows.Forms.ComboBox inv_noMode;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets up a blank declaration: loads sales staff and the export records that still have an
        /// undeclared amount, then calls Add. jxs_date defaults to the end of the current month
        /// after day 15 and to the end of the previous month otherwise. On the 20th, the first of
        /// the month plus one month minus one day gives this month's last day; on the 10th, the
        /// first minus one day gives last month's last day. inv_noMode's index comes from the app
        /// setting keyed by the control's Name and is 0 when that setting is empty; a non-numeric
        /// setting makes int.Parse throw.
        /// </summary>
        public TssbForm(string cpcode,VersionType versionType)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            VersionType = versionType;
            serverobj = new Server(cpcode);
            config = Server.GetConfiguration();

            // An LdlpMode of "1" limits ldlp_no to 8 characters; any other value allows 10.
            if ((string)config["LdlpMode"] == "1")
                ldlp_no.MaxLength = 8;
            else
                ldlp_no.MaxLength = 10;
            jcObj = new WMTssb();//申报数据容器
            GetSalesMan();
            GetCksh(false);
            Add();

            //进项税开始日期：当月15号之后取本月末，否则取上月末
            if (System.DateTime.Now.Day > 15)
                jxs_date.Value = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
            else
                jxs_date.Value = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddDays(-1);
            //获取二维码推送密钥
            ewmcode = Server.ReturnEwmcode(cpcode);
            // The image is requested with the key from ReturnEwmcode prefixed by "token=", so
            // ewmcode has to be fetched first, as it is just above.
            ewmImage.Image = (Image)Server.GetEwmcodeImage("token=" + ewmcode);
            //快速录入功能
            if (VersionType == VersionType.版2 || VersionType == VersionType.版6 || VersionType == VersionType.版3 || VersionType == VersionType.地税)
            {
                // Only the versions listed here show the quick-entry panel and both scan check
                // boxes.
                quickPanel.Visible = true;
                ScanCheck.Visible = true;
                wxScanCheck.Visible = true;
            }
            else
            {
                // Without the quick panel, BgdTable is moved to (504, 8) and sized 496 by 216.
                BgdTable.Location = new System.Drawing.Point(504, 8);
                BgdTable.Size = new System.Drawing.Size(496, 216);
            }
            //微信扫码
            if (VersionType == VersionType.版2)
                wxScanCheck.Visible = true;
            //发票号设置
            if (Server.GetAppSettings(inv_noMode.Name) == "")
                inv_noMode.SelectedIndex = 0;
            else
                inv_noMode.SelectedIndex = int.Parse(Server.GetAppSettings(inv_noMode.Name));
        }
        /// <summary>
        /// Chains to the first constructor, then calls Getbgd with the given value to load both
        /// record combos before selecting an item built from bsm and the ht_no returned by
        /// GetHt_no.
        /// </summary>
        public TssbForm(string cpcode, string bsm,VersionType versionType)
            : this(cpcode,versionType)
        {
            Getbgd(bsm);
            this.bsm.SelectedItem = new ItemStruct(0, bsm, serverobj.GetHt_no(bsm));
        }
        /// <summary>
        /// Repeats the basic setup without chaining to the first constructor, so VersionType,
        /// jxs_date, the QR image and the version-dependent layout are not set here. GetCksh(true)
        /// loads every export record. The controls for choosing or adding records are disabled
        /// before value is passed to ShowData.
        /// </summary>
        public TssbForm(string cpcode,WMTssb value)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            serverobj = new Server(cpcode);
            config = Server.GetConfiguration();

            if ((string)config["LdlpMode"] == "1")
                ldlp_no.MaxLength = 8;
            else
                ldlp_no.MaxLength = 10;
            jcObj = new WMTssb();//申报数据容器
            GetSalesMan();
            GetCksh(true);
            bsm.Enabled = false;
            quickbsm.Enabled = false;
            ScanCheck.Enabled = false;
            wxScanCheck.Enabled = false;
            button4.Enabled = false;
            inv_noCheck.Enabled = false;
            // Fixed at index 0 here, rather than read from the stored app setting as the first
            // constructor does.
            inv_noMode.SelectedIndex = 0;
            ShowData(value);
        }
        //下载专用发票
        private void DownloadZyfp()
        {
            Belsadex.Business.ZzsfpDownloadForm frm;
            // The dialog receives the current cpcode and the credentials returned by
            // GetBsyUserName and GetBsyPassword.
            frm = new Belsadex.Business.ZzsfpDownloadForm(cpcode, serverobj.GetBsyUserName(), serverobj.GetBsyPassword());
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                //下载成功
            }
        }
        //导入专用发票XML
        private void ImportZyfp()
        {
            // Any failure in reading, parsing or saving lands in the catch and is shown as a
            // message. SaveZyfp runs only after the loop, so one bad element means nothing from
            // the file is saved.
            try
            {
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    XmlDocument doc = new XmlDocument();
                    string filename = openFileDialog1.FileName;
                    doc.Load(filename);
                    // Only the first element named data anywhere in the document is read. If none
                    // exists, xn is null and the foreach throws, which the catch reports.
                    XmlNode xn = doc.SelectSingleNode("//data");
                    DataTable dt = serverobj.CreateZyfpTable();
                    foreach (XmlNode xn1 in xn.ChildNodes)
                    {
                        //声明
                        string dm = "";
                        string hm = "";
                        string xf = "";
                        string kr = "";
                        string je = "";
                        string se = "";
                        // Element names are compared in lower case, so DM and dm both match.
                        // Unknown elements are ignored, and absent ones leave their field as an
                        // empty string.
                        foreach (XmlNode xn2 in xn1.ChildNodes)
                        {
                            switch (xn2.Name.ToLower())
                            {
                                case "dm": dm = xn2.InnerText; break;
                                case "hm": hm = xn2.InnerText; break;
                                case "xf": xf = xn2.InnerText; break;
                                case "kr": kr = xn2.InnerText; break;
                                case "je": je = xn2.InnerText; break;
                                case "se": se = xn2.InnerText; break;
                            }
                        }
                        DataRow dr = dt.NewRow();
                        // The stored number is the two parts joined with no separator, e.g. dm
                        // "1100" and hm "0012" give "11000012".
                        dr["zyfp_no"] = dm + hm;
                        dr["xfswsbh"] = xf;
                        // kr must be exactly eight digits in year, month, day order; any other
                        // form makes ParseExact throw.
                        dr["kprq"] = DateTime.ParseExact(kr, "yyyyMMdd", null);
                        dr["je"] = Convert.ToDouble(je);
                        dr["se"] = Convert.ToDouble(se);
                        dt.Rows.Add(dr);
                    }
                    serverobj.SaveZyfp(dt);
                    MessageBox.Show(this, "专用发票信息导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } 
        //辅字段转换
        private void QntConvert()
        {
            // Requires a selected row in jhTable, since SelectedItems[0] throws when nothing is
            // selected; bsm must also have a selection to supply its code.
            TssbData ob = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
            TssbQntConvertForm frm = new TssbQntConvertForm(cpcode, bsm.SelectedItem.code, ob.bgd_no, ob.cmunit);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                // Only on OK is the converted quantity copied, and only into the qnt text box, not
                // into the row's TssbInfo.
                qnt.Text = frm.ResultQnt;
            }
        }
        //获取业务员
        private void GetSalesMan()
        {
            try
            {
                DataTable dt = serverobj.GetAllSalesMan(cpcode,"");
                salesMan.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    // Each item's code is IDNumber and its text is fullname; the whole table is
                    // then kept in the combo's Tag.
                    salesMan.Items.Add(0, (string)dr["IDNumber"], (string)dr["fullname"]);
                }
                (salesMan as Control).Tag = dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //获取备案单
        private void Getbgd(string matchChar)
        {
            try
            {
                // Single quotes are doubled before the text is pasted into the filter, and a null
                // argument becomes an empty string.
                string matchText = (matchChar ?? "").Replace("'", "''");
                // bsm has a wildcard only in front, so it must end with the text, while ht_no may
                // contain it anywhere; e.g. "123" matches a bsm of "A0123" but not "1234X".
                DataTable dt = serverobj.GetAllBgd("bgd.bsm like '%" + matchText + "' or bgd.ht_no like '%" + matchText + "%'");
                bsm.Items.Clear();
                quickbsm.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    //jhgl.xml生成使用合同号
                    bsm.Items.Add(0, (string)dr["bsm"], (string)dr["ht_no"]);
                    // Both combos are filled from the same rows in the same order, so an item's
                    // index equals its row index in the DataTable stored in Tag, which ShowbgdData
                    // relies on.
                    quickbsm.Items.Add(0, (string)dr["bsm"], (string)dr["ht_no"]);
                }
                (bsm as Control).Tag = dt;
                (quickbsm as Control).Tag = dt;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //显示备案信息
        private void ShowbgdData(int index)
        {

            try
            {
                // index must be a row position in the table that Getbgd stored on bsm's Tag; an
                // index out of range throws and is reported by the outer catch.
                DataRow dr = ((bsm as Control).Tag as DataTable).Rows[index];
                cjname.Text = (string)dr["cjname"];
                ht_no.Text = (string)dr["ht_no"];
                // lj_date is shown as yyyy-MM-dd, and its yyyyMM form also selects the exchange
                // rates below.
                lj_date.Text = Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd");
                //三单一致发票号短路审核后修改
                if ((string)dr["inv_no"] != "")
                    inv_no.Text = (string)dr["inv_no"];
                // inv_no is set in up to three steps, and the last one that applies wins. First
                // comes the record's own inv_no if it is non-empty. Next comes ht_no when
                // inv_noCheck is ticked. Last, further down, comes the stored property inv_no when
                // inv_noMode is at index 0 and that value is non-empty.
                if (inv_noCheck.Checked)
                    inv_no.Text = (string)dr["ht_no"];
                hgdjc_no.Text = (string)dr["hgdjc_no"];
                biname.Text = (string)dr["biname"];
                // yb_hl is looked up by the record's bicode and usd_hl by the fixed code "502",
                // both for the lj_date month; the property row below may replace either one.
                yb_hl.Text = serverobj.Gethl((string)dr["bicode"], Convert.ToDateTime(dr["lj_date"]).ToString("yyyyMM")).ToString();
                usd_hl.Text = serverobj.Gethl("502", Convert.ToDateTime(dr["lj_date"]).ToString("yyyyMM")).ToString();
                //转出代理证明
                DataTable dazm;
                // The empty catch keeps a failed lookup from aborting the rest of the method and
                // leaves dlzm_no as it was.
                try
                {
                    // Uses the first history row whose bgd_no starts with the selected bsm code
                    // and shows the first 18 characters of its dlzm_no; a shorter value makes
                    // Substring throw, and the empty catch swallows that.
                    dazm = serverobj.GetAllHistory_zjdlzm(cpcode, "history_zjdlzm.bgd_no like '" + bsm.SelectedItem.code.Replace("'", "''") + "%'");
                    if (dazm.Rows.Count > 0)
                        dlzm_no.Text = (dazm.Rows[0]["dlzm_no"] as string).Substring(0, 18);
                }
                catch
                { }
                //调入备案单属性
                DataTable dr1;
                DataRow dr2;
                try
                {
                    // Stored properties override the defaults above: jxs_date only when it is not
                    // DBNull, and each rate only when it is non-zero, so a stored 0 keeps the
                    // looked-up rate.
                    dr1 = serverobj.GetBgdProperty(bsm.SelectedItem.code);
                    if (dr1.Rows.Count > 0)
                    {
                        dr2 = dr1.Rows[0];
                        if (dr2["jxs_date"] != System.DBNull.Value)
                            jxs_date.Value = Convert.ToDateTime(dr2["jxs_date"]);
                        if (Convert.ToDouble(dr2["yb_hl"]) != 0)
                            yb_hl.Text = Convert.ToDouble(dr2["yb_hl"]).ToString();
                        if (Convert.ToDouble(dr2["usd_hl"]) != 0)
                            usd_hl.Text = Convert.ToDouble(dr2["usd_hl"]).ToString();
                        salesMan.Text = (string)dr2["IDNumber"];
                        note.Text = (string)dr2["IDNumber"];
                        if (inv_noMode.SelectedIndex == 0 && (string)dr2["inv_no"] != "")
                            inv_no.Text = (string)dr2["inv_no"];
                    }
                }
                catch
                { }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        //备案单明细
        private void Getbgdmx(string bsm)
        {
            try
            {
                // Rebuilds everything derived from the record's detail rows. Both customs-number
                // combos, BgdTable and ckTable are cleared, one ckTable item is added per detail
                // row, and CountNumber then recomputes the summary. jcObj.TssbList is appended to
                // here, not cleared.
                DataTable dt = serverobj.GetBgdMX(bsm);
                bgd_no.Items.Clear();
                sh_bgd_no.Items.Clear();
                BgdTable.Items.Clear();
                ckTable.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    bgd_no.Items.Add(0, (string)dr["bgd_no"], "");
                    sh_bgd_no.Items.Add(0, (string)dr["bgd_no"], "");
                    // The array is sized from ckTable's columns, so ckTable needs at least 11
                    // columns for the indices used below; index 6 is left null for CountMoney_ck
                    // to fill.
                    string[] str = new string[ckTable.Columns.Count];
                    str[0] = (string)dr["bgd_no"];
                    DataTable dt1 = serverobj.GetBgdCmcodeList(bsm, str[0]);
                    // Commodity code and name are filled only when exactly one code exists for
                    // this bgd_no. With none or several, they stay blank and the row is grouped
                    // under an empty code in BgdTable.
                    if (dt1 != null && dt1.Rows.Count == 1)
                    {
                        str[1] = (string)dt1.Rows[0]["code"];
                        str[2] = (string)dt1.Rows[0]["name"];
                    }
                    else
                    {
                        str[1] = "";
                        str[2] = "";
                    }
                    // The quantity comes from whichever declared quantity has a unit name equal to
                    // this legal unit, checked in the order dwname, dwname2, dwname3. For example,
                    // if only dwname2 matches and bg_qnt2 is 12.5, str[4] becomes "12.5000"; with
                    // no match it is "0.0000".
                    str[3] = serverobj.GetCmunit((string)dr["cmcode"], Convert.ToDateTime(dr["lj_date"]));
                    //判断第二个计量单位与法定单位是否一致
                    if ((string)dr["dwname"] == str[3])
                        str[4] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.0000");
                    else if ((string)dr["dwname2"] == str[3])
                        str[4] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.0000");
                    else if ((string)dr["dwname3"] == str[3])
                        str[4] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.0000");
                    else
                        str[4] = "0.0000";
                    str[5] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                    str[7] = "";
                    str[8] = "退税";
                    str[9] = "";
                    str[10] = "";
                    // biname is filled by ShowbgdData, so this check sees the currency of the
                    // record shown last. Only a ticked kjCheck with 人民币 sets business type KJ and
                    // its name; otherwise both stay empty.
                    if (kjCheck.Checked && biname.Text == "人民币")
                    {
                        str[9] = "KJ";
                        str[10] = serverobj.GetYwlxName("KJ");
                    }
                    VoucherListViewItem mx = new VoucherListViewItem(str);
                    mx.TssbInfo = new TssbData();
                    mx.TssbInfo.bgd_no = str[0];
                    mx.TssbInfo.hgcmname = (string)dr["hgcmname"];
                    mx.TssbInfo.cmcode = str[1];
                    mx.TssbInfo.cmname = str[2];
                    mx.TssbInfo.cmunit = str[3];
                    // Parsed back from the formatted text, so qnt carries at most four decimals.
                    mx.TssbInfo.qnt = double.Parse(str[4]);
                    mx.TssbInfo.sb_flag = 1;
                    mx.TssbInfo.ywlxcode = str[9];
                    mx.TssbInfo.ywlxname = str[10];
                    jcObj.TssbList.Add(mx.TssbInfo);
                    // The count is taken before the add, so the first, third and fifth rows and so
                    // on get the WhiteSmoke background.
                    if (ckTable.Items.Count % 2 == 0)
                        mx.BackColor = Color.WhiteSmoke;
                    mx.ImageIndex = 0;
                    // Keeps the source detail DataRow on the item.
                    mx.Tag = dr;
                    ckTable.Items.Add(mx);
                }
                CountNumber();

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //商品代码
        private void GetCmcode(string bsm, string bgd_no, JalteRel.WinForm.ComboBox obj)
        {
            try
            {
                DataTable dt = serverobj.GetBgdCmcodeList(bsm, bgd_no);
                obj.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    obj.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //计算数量
        private void CountNumber()
        {
            // BgdTable is rebuilt from scratch with one row per distinct cmcode in ckTable. Column
            // 3 holds the summed ckTable quantity and column 4 the summed jhTable quantity for
            // that code. For example, ckTable rows for A with 3 and 2 and a jhTable row for A with
            // 4 give 5.0000 and 4.0000, and that row turns red.
            BgdTable.Items.Clear();
            foreach (ListViewItem item in ckTable.Items)
            {
                TssbData p = (item as VoucherListViewItem).TssbInfo;
                ListViewItem item1 = null;
                bool newitem = true;
                // A linear search on column 0; the first row with the same cmcode is reused and
                // its column 3 grows.
                foreach (ListViewItem item2 in BgdTable.Items)
                {
                    if (item2.SubItems[0].Text == p.cmcode)
                    {
                        newitem = false;
                        item1 = item2;
                        break;
                    }
                }
                if (newitem)
                {
                    string[] str = new string[BgdTable.Columns.Count];
                    str[0] = p.cmcode;
                    str[1] = p.cmname;
                    str[2] = p.cmunit;
                    str[3] = p.qnt.ToString("0.0000");
                    str[4] = "0.0000";
                    item1 = new ListViewItem(str);
                    if (BgdTable.Items.Count % 2 == 0)
                        item1.BackColor = Color.WhiteSmoke;
                    item1.ImageIndex = 0;
                    BgdTable.Items.Add(item1);
                }
                else
                {
                    item1.SubItems[3].Text = (Convert.ToDouble(item1.SubItems[3].Text) + p.qnt).ToString("0.0000");
                }
            }
            //计算进货明细中的数量
            foreach (VoucherListViewItem item in ckTable.Items)
            {
                // jhqnt is reset on every ckTable item before it is summed again, so repeated
                // calls do not add twice.
                item.TssbInfo.jhqnt = 0;//备案对应
            }
            foreach (ListViewItem item in jhTable.Items)
            {
                TssbData p = (item as VoucherListViewItem).TssbInfo;
                foreach (ListViewItem item1 in BgdTable.Items)
                {
                    if (item1.SubItems[0].Text == p.cmcode)
                        item1.SubItems[4].Text = (double.Parse(item1.SubItems[4].Text) + p.qnt).ToString("0.0000");
                    // Every BgdTable row is recoloured once per jhTable item, so with an empty
                    // jhTable no colour is set. Otherwise the last pass leaves a row red whenever
                    // its two quantities differ.
                    if (double.Parse(item1.SubItems[4].Text) != double.Parse(item1.SubItems[3].Text))
                        item1.ForeColor = Color.Red;
                    else
                        item1.ForeColor = Color.Black;
                }
                foreach (VoucherListViewItem item1 in ckTable.Items)
                {
                    // This link uses bgd_no, not cmcode: each ckTable item gets the total jhTable
                    // quantity for its own bgd_no.
                    if (item1.TssbInfo.bgd_no == p.bgd_no)
                        item1.TssbInfo.jhqnt += p.qnt;
                }

            }
            CountMoney();

        }
        //计算金额
        private void CountMoney()
        {
            double je = 0;
            double se = 0;
            double qsje = 0;
            // Sums jhTable column 8 into je, column 7 into se and column 11 into qsje, and shows
            // them as a single row in hzTable.
            foreach (ListViewItem item in jhTable.Items)
            {
                // A cell that fails to parse ends that row's contribution at that point, but cells
                // already added stay; e.g. a bad column 7 keeps column 8 and drops columns 7 and
                // 11.
                try
                {
                    je = je + Convert.ToDouble(item.SubItems[8].Text);
                    se = se + Convert.ToDouble(item.SubItems[7].Text);
                    qsje = qsje + Convert.ToDouble(item.SubItems[11].Text);
                }
                catch { }
            }
            // Only the three total columns are set; the other cells stay null.
            string[] str = new string[hzTable.Columns.Count];
            str[8] = je.ToString("0.00");
            str[7] = se.ToString("0.00");
            str[11] = qsje.ToString("0.00");
            ListViewItem item2 = new ListViewItem(str);
            item2.ImageIndex = 0;
            hzTable.Items.Clear();
            hzTable.Items.Add(item2);
            // Both follow-up calls run after hzTable is refreshed, on every call.
            CountHhcb();
            CountMoney_ck();
        }
        //出口明细算成本- 成本改用备案外币金额对应人民币，2012-03-24
        private void CountMoney_ck()
        {
            double rmb_amt_total = 0;
            foreach (ListViewItem item in ckTable.Items)
            {
                // yb_hl is applied per 100 units of currency, rounded to two places: yb_hl 650 and
                // an amount of 1000.00 give 650 × 1000 / 100 = 6500.00. yb_hl must hold a number,
                // since nothing here catches a failed conversion.
                item.SubItems[6].Text = Server.Round(Convert.ToDouble(yb_hl.Text) * Convert.ToDouble(item.SubItems[5].Text) / 100, 2).ToString("0.00");
                // The total adds the already rounded row values, so it equals the sum of what
                // column 6 shows.
                rmb_amt_total += Server.Round(Convert.ToDouble(yb_hl.Text) * Convert.ToDouble(item.SubItems[5].Text) / 100, 2);
            }
            rmb_amt.Text = rmb_amt_total.ToString("0.00");
        }
        private void CountHhcb()
        {
        }
        private void CountMoney_sh()
        {
            double yb_amt1 = 0;
            foreach (ListViewItem item in shTable.Items)
            {
                try
                {
                    // Cells that do not parse are skipped; the sum of column 4 becomes the single
                    // row in shhzTable.
                    yb_amt1 = yb_amt1 + Convert.ToDouble(item.SubItems[4].Text);
                }
                catch { }
            }
            string[] str = new string[shhzTable.Columns.Count];
            str[4] = yb_amt1.ToString("0.00");
            ListViewItem item2 = new ListViewItem(str);
            item2.ImageIndex = 0;
            shhzTable.Items.Clear();
            shhzTable.Items.Add(item2);
        }
        private double GetQnt(string cmcode)
        {
            foreach (ListViewItem item in BgdTable.Items)
            {
                // Uses the first row for cmcode whose column 3 minus column 4 is positive,
                // computed in decimal so four-decimal values subtract exactly; e.g. 5.0000 −
                // 4.0000 returns 1. If no such row exists, the method returns 0.
                if (item.SubItems[0].Text == cmcode && (decimal.Parse(item.SubItems[3].Text) - decimal.Parse(item.SubItems[4].Text)) > 0)
                    return Convert.ToDouble(decimal.Parse(item.SubItems[3].Text) - decimal.Parse(item.SubItems[4].Text));
            }
            return 0;
        }
        //获取专用发票
        private void GetZyfp(string matchChar)
        {
            try
            {
                // Unlike the bsm filter, the invoice number may contain the text anywhere; quotes
                // are doubled, and null becomes an empty string.
                DataTable dt = serverobj.GetAllZyfp("zyfp.zyfp_no like '%" + (matchChar ?? "").Replace("'", "''") + "%'");
                zyfp_no.Items.Clear();
                quickzyfp_no.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    zyfp_no.Items.Add(0, (string)dr["zyfp_no"], "");
                    quickzyfp_no.Items.Add(0, (string)dr["zyfp_no"], "");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //获取出口申报
        private void GetCksh(bool isAll)
        {
            try
            {
                DataTable dt;
                // isAll loads every record; otherwise only records whose yb_amt exceeds sb_yb_amt
                // are loaded.
                if (isAll)
                    dt = serverobj.GetAllCksh("");
                else
                    dt = serverobj.GetAllCksh("cksh.yb_amt-cksh.sb_yb_amt>0");
                busicode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    // Each item's code is sb_no and its text is busicode.
                    busicode.Items.Add(0, (string)dr["sb_no"], (string)dr["busicode"]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
