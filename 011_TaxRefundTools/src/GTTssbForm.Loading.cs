/*
 * Loads and derives the data shown by this form. The constructors read configuration, fill the
 * salesman and cksh pick lists, and either start a new record or show an existing WMTssb. Picking
 * a bsm goes through Getbgd, which caches its query result in the bsm combo's Tag, then
 * ShowbgdData fills the header and Getbgdmx fills the detail rows in ckTable. Each list-view row
 * carries a TssbData that is also held in one of jcObj's lists, so the rows and jcObj must be
 * changed together. After rows change, CountNumber recomputes matched quantities and calls
 * CountMoney, which in turn calls CountMoney_ck, so the summary tables always follow the current
 * rows.
 */
namespace TaxRefundTools
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using JalteRel.WinForm;
    using Belsadex.Common;
    using Belsadex.Tssb;
    using Belsadex.Service;

    public partial class GTTssbForm : Form
    {
        private string cpcode = "";
        private string ewmcode = "";
        private Point MousePoint = new Point(0, 0);
        private bool isEdit = false;
        private int ColIndex = 0;
        private int RowIndex = 0;
        /// <summary>
        /// Comparer instance kept for the life of the form so that list-view sorting can reuse one
        /// object.
        /// </summary>
        private ListViewItemCompare sortobj = new ListViewItemCompare();
        private int BgdMatchLength = 5;
        private int ZyfpMatchLength = 8;
        private Server serverobj;
        /// <summary>
        /// Holds the record being built: Getbgdmx appends to TssbList, AddItem to TsjhList and
        /// AddItem_sh to CkshList, each with the same TssbData object that the matching list-view
        /// row holds.
        /// </summary>
        private WMTssb jcObj;
        private VersionType VersionType;
        /// <summary>
        /// Configuration row read once per form; its LdlpMode and CmMode string values ("1" or not)
        /// change the ldlp_no length and which commodity name CountNumber shows.
        /// </summary>
        private DataRow config;
        private WaitForm waitobj;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the form for a new record; the second constructor chains here before selecting a
        /// bsm.
        /// </summary>
        public GTTssbForm(string cpcode, VersionType versionType)
        {
            this.InitializeComponent();
            this.cpcode = cpcode;
            this.VersionType = versionType;
            this.serverobj = new Server(cpcode);
            // Configuration is read before ldlp_no is sized: LdlpMode "1" allows 6 characters and
            // any other value allows 5.
            this.config = Server.GetConfiguration();
            if (((string)this.config["LdlpMode"]) == "1")
            {
                this.ldlp_no.MaxLength = 6;
            }
            else
            {
                this.ldlp_no.MaxLength = 5;
            }
            this.jcObj = new Belsadex.Common.WMTssb();
            // GetCksh(false) loads only cksh rows that still have an undeclared amount, unlike the
            // edit constructor, which loads all of them.
            this.GetSalesMan();
            this.GetCksh(false);
            this.Add();
            // The default period end depends on today: after day 15 it is the last day of the
            // current month (first of the month, plus one month, minus one day); on day 15 or
            // earlier it is the last day of the previous month (first of the month minus one day).
            if (DateTime.Now.Day > 15)
            {
                this.jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1.0);
            }
            else
            {
                this.jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1.0);
            }
            this.ewmcode = Server.ReturnEwmcode(cpcode);
            // The image is requested with the ewm code sent as a "token=" query value and is cast
            // to Image for the picture box.
            this.ewmImage.Image = (Image)Server.GetEwmcodeImage("token=" + this.ewmcode);

            // The quick-entry panel and scan checks are shown only for these four version types;
            // for any other type the panel stays hidden and BgdTable is moved and resized to use
            // that space.
            if (this.VersionType==VersionType.World || 
                this.VersionType == VersionType.Engineering ||
                this.VersionType==VersionType.Lite || 
                this.VersionType==VersionType.LiteEngineering
                )
            {
                this.quickPanel.Visible = true;
                this.ScanCheck.Visible = true;               
                this.wxScanCheck.Visible = true;
            }
            else
            {
                this.BgdTable.Location = new Point(0x1e8, 8);
                this.BgdTable.Size = new Size(0x200, 0xd8);
            }
            if (this.VersionType == VersionType.World)
            {
                this.wxScanCheck.Visible = true;
            }
            // The cloud invMode value is shifted by one, so invMode 0 selects index 1 and invMode
            // 1 selects index 2; index 0 is set only by the edit constructor.
            this.inv_noMode.SelectedIndex = Convert.ToInt32(serverobj.GetCloudConfiguration()["invMode"])+1;
        }

        /// <summary>
        /// Opens the new-record form with a bsm already chosen: Getbgd fills both combos with
        /// matching rows, and the selected item is built from the bsm and its ht_no from serverobj.
        /// </summary>
        public GTTssbForm(string cpcode, string bsm, VersionType versionType) : this(cpcode, versionType)
        {
            this.Getbgd(bsm);
            this.bsm.SelectedItem = new ItemStruct(0, bsm, serverobj.GetHt_no(bsm));
        }

        /// <summary>
        /// Opens an existing record for editing. Unlike the first constructor it does not set
        /// VersionType, fetch the ewm image, call Add or set a default period. It loads all cksh
        /// rows, so ones already fully declared can still be shown, and it disables the controls
        /// that would pick another bsm before ShowData fills the form.
        /// </summary>
        public GTTssbForm(string cpcode, Belsadex.Common.WMTssb value)
        {
            this.InitializeComponent();
            this.cpcode = cpcode;
            this.serverobj = new Server(cpcode);
            this.config = Server.GetConfiguration();
            if (((string)this.config["LdlpMode"]) == "1")
            {
                this.ldlp_no.MaxLength = 6;
            }
            else
            {
                this.ldlp_no.MaxLength = 5;
            }
            this.jcObj = new Belsadex.Common.WMTssb();
            this.GetSalesMan();
            this.GetCksh(true);
            this.bsm.Enabled = false;
            this.quickbsm.Enabled = false;
            this.ScanCheck.Enabled = false;
            this.wxScanCheck.Enabled = false;
            this.button4.Enabled = false;
            this.inv_noCheck.Enabled = false;
            this.inv_noMode.SelectedIndex = 0;
            this.ShowData(value);

        }

        private void DownloadZyfp()
        {
            Belsadex.Business.ZzsfpDownloadForm form;
            // The download form gets the company code and the user name and password that
            // serverobj returns.
            form = new Belsadex.Business.ZzsfpDownloadForm(this.cpcode, serverobj.GetBsyUserName(), serverobj.GetBsyPassword());
            if (form.ShowDialog(this) == DialogResult.OK)
            {               
            }
        }

        /// <summary>
        /// Imports invoices from a chosen XML file. Each child of the first "data" element is one
        /// invoice, and its child elements named dm, hm, xf, kr, je and se (compared in lower case)
        /// supply the fields. Other elements are ignored.
        /// </summary>
        private void ImportZyfp()
        {
            try
            {
                if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities named in the
                    // file.
                    document.XmlResolver = null;
                    string filename = this.openFileDialog1.FileName;
                    document.Load(filename);
                    // If the file has no data element, node is null and the loop throws; the catch
                    // below shows the message and nothing is saved.
                    XmlNode node = document.SelectSingleNode("//data");
                    DataTable zyfpTable = this.serverobj.CreateZyfpTable();
                    foreach (XmlNode invoiceNode in node.ChildNodes)
                    {
                        string invoiceCode = "";
                        string invoiceNumber = "";
                        string sellerTaxNo = "";
                        string issueDate = "";
                        string amount = "";
                        string tax = "";
                        foreach (XmlNode fieldNode in invoiceNode.ChildNodes)
                        {
                            string key = fieldNode.Name.ToLower();
                            if (key == null)
                            {
                                continue;
                            }
                            // Each matched field stores its text and continues; only "se" falls
                            // through to the assignment after this if/else, and any unknown name
                            // continues without storing anything.
                            if (!(key == "dm"))
                            {
                                if (key == "hm")
                                {
                                    invoiceNumber = fieldNode.InnerText;
                                    continue;
                                }
                                if (key == "xf")
                                {
                                    sellerTaxNo = fieldNode.InnerText;
                                    continue;
                                }
                                if (key == "kr")
                                {
                                    issueDate = fieldNode.InnerText;
                                    continue;
                                }
                                if (key == "je")
                                {
                                    amount = fieldNode.InnerText;
                                    continue;
                                }
                                if (key != "se")
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                invoiceCode = fieldNode.InnerText;
                                continue;
                            }
                            tax = fieldNode.InnerText;
                        }
                        DataRow row = zyfpTable.NewRow();
                        // The stored number is the dm text followed by the hm text, so dm "1100"
                        // and hm "0042" give "11000042".
                        row["zyfp_no"] = invoiceCode + invoiceNumber;
                        row["xfswsbh"] = sellerTaxNo;
                        row["kprq"] = DateTime.ParseExact(issueDate, "yyyyMMdd", null);
                        row["je"] = Convert.ToDouble(amount);
                        row["se"] = Convert.ToDouble(tax);
                        zyfpTable.Rows.Add(row);
                    }
                    this.serverobj.SaveZyfp(zyfpTable);
                    MessageBox.Show(this, "专用发票信息导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Needs a selected jhTable row and a selected bsm; the conversion form gets that row's
        /// bgd_no and unit, and only OK copies its result into qnt.
        /// </summary>
        private void QntConvert()
        {
            TssbData tsjhInfo = (this.jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
            TssbQntConvertForm form = new TssbQntConvertForm(this.cpcode, this.bsm.SelectedItem.code, tsjhInfo.bgd_no, tsjhInfo.cmunit);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                this.qnt.Text = form.ResultQnt;
            }
        }

        private void GetSalesMan()
        {
            try
            {
                // Each combo item uses IDNumber as code and fullname as text, and the whole table
                // is kept in Tag for lookups by other code.
                DataTable allSalesMan = this.serverobj.GetAllSalesMan(this.cpcode, "");
                this.salesMan.Items.Clear();
                foreach (DataRow row in allSalesMan.Rows)
                {
                    this.salesMan.Items.Add(0, (string)row["IDNumber"], (string)row["fullname"]);
                }
                this.salesMan.Tag = allSalesMan;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Fills bsm and quickbsm from the same query, so item positions in both combos match row
        /// positions in the table kept in their Tag.
        /// </summary>
        private void Getbgd(string matchChar)
        {
            try
            {
                // Single quotes are doubled before the text is put inside the SQL literals. The
                // bsm test is a suffix match and the ht_no test is a substring match, so "123"
                // matches bsm "A0123" and ht_no "X1234".
                string safeMatch = (matchChar ?? "").Replace("'", "''");
                DataTable allBgd = this.serverobj.GetAllBgd("bgd.bsm like '%" + safeMatch + "' or bgd.ht_no like '%" + safeMatch + "%'");
                this.bsm.Items.Clear();
                this.quickbsm.Items.Clear();
                foreach (DataRow row in allBgd.Rows)
                {
                    this.bsm.Items.Add(0, (string)row["bsm"], (string)row["ht_no"]);
                    this.quickbsm.Items.Add(0, (string)row["bsm"], (string)row["ht_no"]);
                }
                this.bsm.Tag = allBgd;
                this.quickbsm.Tag = allBgd;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// index must be a row position in the table that Getbgd stored in bsm.Tag; a position
        /// outside that table throws and the error is shown.
        /// </summary>
        private void ShowbgdData(int index)
        {
            try
            {
                DataRow row = (this.bsm.Tag as DataTable).Rows[index];
                this.cjname.Text = (string)row["cjname"];
                this.ht_no.Text = (string)row["ht_no"];
                this.lj_date.Text = Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd");
                // The row's inv_no is used only when it is not empty, but a checked inv_noCheck
                // then replaces it with ht_no. The saved property row below can replace both.
                if (((string)row["inv_no"]) != "")
                {
                    this.inv_no.Text = (string)row["inv_no"];
                }
                if (inv_noCheck.Checked)
                {
                    this.inv_no.Text = (string)row["ht_no"];
                }
                this.hgdjc_no.Text = (string)row["hgdjc_no"];
                this.biname.Text = (string)row["biname"];
                // Both rates are looked up for the month of lj_date in yyyyMM form: the first by
                // the row's bicode, the second by the fixed code "502". The saved property row can
                // replace them below.
                this.yb_hl.Text = this.serverobj.Gethl((string)row["bicode"], Convert.ToDateTime(row["lj_date"]).ToString("yyyyMM")).ToString();
                this.usd_hl.Text = this.serverobj.Gethl("502", Convert.ToDateTime(row["lj_date"]).ToString("yyyyMM")).ToString();
                try
                {
                    DataTable allHistory_zjdlzm = this.serverobj.GetAllHistory_zjdlzm(this.cpcode, "history_zjdlzm.bgd_no like '" + (this.bsm.SelectedItem.code ?? "").Replace("'", "''") + "%'");
                    if (allHistory_zjdlzm.Rows.Count > 0)
                    {
                        // Only the first 18 characters of the first matching dlzm_no are kept; a
                        // shorter value or any query error is swallowed, so the field just keeps
                        // its old text.
                        this.dlzm_no.Text = (allHistory_zjdlzm.Rows[0]["dlzm_no"] as string).Substring(0, 0x12);
                    }
                }
                catch
                {
                }
                try
                {
                    DataTable bgdProperty = this.serverobj.GetBgdProperty(this.bsm.SelectedItem.code);
                    if (bgdProperty.Rows.Count > 0)
                    {
                        DataRow propertyRow = bgdProperty.Rows[0];
                        if (propertyRow["jxs_date"] != DBNull.Value)
                        {
                            this.jxs_date.Value = Convert.ToDateTime(propertyRow["jxs_date"]);
                        }
                        // A stored rate of 0 means no saved value, so the looked-up rate stays;
                        // any nonzero value replaces it.
                        if (Convert.ToDouble(propertyRow["yb_hl"]) != 0.0)
                        {
                            this.yb_hl.Text = Convert.ToDouble(propertyRow["yb_hl"]).ToString();
                        }
                        if (Convert.ToDouble(propertyRow["usd_hl"]) != 0.0)
                        {
                            this.usd_hl.Text = Convert.ToDouble(propertyRow["usd_hl"]).ToString();
                        }
                        this.salesMan.Text = (string)propertyRow["IDNumber"];
                        this.note.Text = (string)propertyRow["IDNumber"];
                        // The saved inv_no applies only when inv_noMode is at index 2 or lower,
                        // and only if it is not empty.
                        if (this.inv_noMode.SelectedIndex <= 2)
                        {
                            if (((string)propertyRow["inv_no"]) != "")
                            {
                                this.inv_no.Text = (string)propertyRow["inv_no"];
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Rebuilds ckTable and both bgd_no combos from the detail rows of one bsm. Each row gets a
        /// TssbData that is also appended to jcObj.TssbList. CountNumber then refreshes the derived
        /// tables.
        /// </summary>
        private void Getbgdmx(string bsm)
        {
            try
            {
                DataTable bgdMX = this.serverobj.GetBgdMX(bsm);
                this.bgd_no.Items.Clear();
                this.sh_bgd_no.Items.Clear();
                this.BgdTable.Items.Clear();
                this.ckTable.Items.Clear();
                foreach (DataRow row in bgdMX.Rows)
                {
                    this.bgd_no.Items.Add(0, (string)row["bgd_no"], "");
                    this.sh_bgd_no.Items.Add(0, (string)row["bgd_no"], "");
                    string[] items = new string[this.ckTable.Columns.Count];
                    items[0] = (string)row["bgd_no"];
                    DataTable bgdCmcodeList = this.serverobj.GetBgdCmcodeList(bsm, items[0]);
                    // Code and name are filled only when the bgd_no has exactly one commodity
                    // code; with none or several they stay blank.
                    if ((bgdCmcodeList != null) && (bgdCmcodeList.Rows.Count == 1))
                    {
                        items[1] = (string)bgdCmcodeList.Rows[0]["code"];
                        items[2] = (string)bgdCmcodeList.Rows[0]["name"];
                    }
                    else
                    {
                        items[1] = "";
                        items[2] = "";
                    }
                    // The quantity is taken from whichever of the three declared units equals the
                    // looked-up unit: if dwname2 matches, bg_qnt2 is used. If none match, the
                    // quantity is 0.0000.
                    items[3] = this.serverobj.GetCmunit((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    if (((string)row["dwname"]) == items[3])
                    {
                        items[4] = Convert.ToDouble(row["bg_qnt"]).ToString("0.0000");
                    }
                    else if (((string)row["dwname2"]) == items[3])
                    {
                        items[4] = Convert.ToDouble(row["bg_qnt2"]).ToString("0.0000");
                    }
                    else if (((string)row["dwname3"]) == items[3])
                    {
                        items[4] = Convert.ToDouble(row["bg_qnt3"]).ToString("0.0000");
                    }
                    else
                    {
                        items[4] = "0.0000";
                    }
                    items[5] = Convert.ToDouble(row["yb_amt"]).ToString("0.00");
                    // Column 6 is left unset here because CountMoney_ck fills it with the
                    // converted amount.
                    items[7] = "";
                    items[8] = "退税";
                    items[9] = "";
                    items[10] = "";
                    VoucherListViewItem item = new VoucherListViewItem(items)
                    {
                        TssbInfo = new TssbData()
                    };
                    item.TssbInfo.bgd_no = items[0];
                    item.TssbInfo.hgcmname = (string)row["hgcmname"];
                    item.TssbInfo.cmcode = items[1];
                    item.TssbInfo.cmname = items[2];
                    item.TssbInfo.cmunit = items[3];
                    // qnt is parsed back from the four-decimal text, so TssbInfo holds the same
                    // rounded value that the row shows.
                    item.TssbInfo.qnt = double.Parse(items[4]);
                    item.TssbInfo.sb_flag = 1;
                    item.TssbInfo.ywlxcode = items[9];
                    item.TssbInfo.ywlxname = items[10];
                    this.jcObj.TssbList.Add(item.TssbInfo);
                    // The count is read before the row is added, so the 1st, 3rd and 5th rows get
                    // the shaded background.
                    if ((this.ckTable.Items.Count % 2) == 0)
                    {
                        item.BackColor = Color.WhiteSmoke;
                    }
                    item.ImageIndex = 0;
                    item.Tag = row;
                    this.ckTable.Items.Add(item);
                }
                this.CountNumber();
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void GetCmcode(string bsm, string bgd_no, JalteRel.WinForm.ComboBox obj)
        {
            try
            {
                DataTable bgdCmcodeList = this.serverobj.GetBgdCmcodeList(bsm, bgd_no);
                obj.Items.Clear();
                foreach (DataRow row in bgdCmcodeList.Rows)
                {
                    obj.Items.Add(0, (string)row["code"], (string)row["name"]);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Matches declared quantities against entries. Each ckTable row's jhqnt is reset and then
        /// summed from every jhTable row with the same bgd_no. For a ckTable row with qnt 10 and
        /// jhTable rows of 4 and 6, jhqnt becomes 10. BgdTable is then rebuilt from ckTable.
        /// </summary>
        private void CountNumber()
        {
            foreach (VoucherListViewItem item in this.ckTable.Items)
            {
                item.TssbInfo.jhqnt = 0.0;
            }
            foreach (ListViewItem jhItem in this.jhTable.Items)
            {
                TssbData tssbInfo = ((VoucherListViewItem)jhItem).TssbInfo;
                foreach (VoucherListViewItem ckItem in this.ckTable.Items)
                {
                    if (ckItem.TssbInfo.bgd_no == tssbInfo.bgd_no)
                    {
                        ckItem.TssbInfo.jhqnt += tssbInfo.qnt;
                    }
                }
            }
         
            this.BgdTable.Items.Clear();
            foreach (ListViewItem ckItem in this.ckTable.Items)
            {
                TssbData ckInfo = ((VoucherListViewItem)ckItem).TssbInfo;
                string[] items = new string[this.BgdTable.Columns.Count];
                items[0] = (this.BgdTable.Items.Count + 1).ToString();
                items[1] = ckInfo.cmcode;
                // CmMode "1" shows the hgcmname when it is not empty; otherwise cmname is shown.
                items[2] = (((string)this.config["CmMode"] == "1") && (ckInfo.hgcmname != "")) ? ckInfo.hgcmname : ckInfo.cmname;
                items[3] = ckInfo.cmunit;
                items[4] = ckInfo.qnt.ToString("0.0000");
                items[5] = ckInfo.jhqnt.ToString("0.0000");
                ListViewItem item = new ListViewItem(items);
                if ((this.BgdTable.Items.Count % 2) == 0)
                {
                    item.BackColor = Color.WhiteSmoke;
                }
                // Both numbers are compared after four-decimal formatting, so a row turns red only
                // when declared and matched quantities differ at that precision.
                if (double.Parse(item.SubItems[4].Text) != double.Parse(item.SubItems[5].Text))
                {
                    item.ForeColor = Color.Red;
                }
                else
                {
                    item.ForeColor = Color.Black;
                }
                item.ImageIndex = 0;
                this.BgdTable.Items.Add(item);
            }
            this.CountMoney();
        }

        /// <summary>
        /// Writes a single total row into hzTable from columns 8, 7 and 11 of jhTable, then runs
        /// CountHhcb and CountMoney_ck. A value that fails to parse throws inside the try, so that
        /// row adds nothing from the failing column onward.
        /// </summary>
        private void CountMoney()
        {
            double jeTotal = 0.0;
            double seTotal = 0.0;
            double qsjeTotal = 0.0;
            foreach (ListViewItem item in this.jhTable.Items)
            {
                try
                {
                    jeTotal += Convert.ToDouble(item.SubItems[8].Text);
                    seTotal += Convert.ToDouble(item.SubItems[7].Text);
                    qsjeTotal += Convert.ToDouble(item.SubItems[11].Text);
                }
                catch
                {
                }
            }
            // Only the three summed columns of the total row are set; the rest stay null and show
            // as blank.
            string[] items = new string[this.hzTable.Columns.Count];
            items[8] = jeTotal.ToString("0.00");
            items[7] = seTotal.ToString("0.00");
            items[11] = qsjeTotal.ToString("0.00");
            ListViewItem totalItem = new ListViewItem(items) { ImageIndex = 0 };
            this.hzTable.Items.Clear();
            this.hzTable.Items.Add(totalItem);
            this.CountHhcb();
            this.CountMoney_ck();
        }

        private void CountMoney_ck()
        {
            double rmb_amt_total = 0.0;
            foreach (ListViewItem item in this.ckTable.Items)
            {
                // Each row's converted amount is the rate times column 5, divided by 100 and
                // rounded to two places: rate 650 and amount 1000.00 give 6500.00. A rate or
                // amount that fails to parse throws to the caller.
                item.SubItems[6].Text = Server.Round(Convert.ToDouble(this.yb_hl.Text) * Convert.ToDouble(item.SubItems[5].Text) / 100, 2).ToString("0.00");
                rmb_amt_total += Server.Round(Convert.ToDouble(this.yb_hl.Text) * Convert.ToDouble(item.SubItems[5].Text) / 100, 2);
            }
            this.rmb_amt.Text = rmb_amt_total.ToString("0.00");
        }

        private void CountHhcb()
        {
        }

        /// <summary>
        /// Writes one total row into shhzTable with the sum of shTable column 4; rows that fail to
        /// parse are skipped.
        /// </summary>
        private void CountMoney_sh()
        {
            double yb_amt_total = 0.0;
            foreach (ListViewItem item in this.shTable.Items)
            {
                try
                {
                    yb_amt_total += Convert.ToDouble(item.SubItems[4].Text);
                }
                catch
                {
                }
            }
            string[] items = new string[this.shhzTable.Columns.Count];
            items[4] = yb_amt_total.ToString("0.00");
            ListViewItem totalItem = new ListViewItem(items)
            {
                ImageIndex = 0
            };
            this.shhzTable.Items.Clear();
            this.shhzTable.Items.Add(totalItem);
        }

        /// <summary>
        /// Returns what is left of the first ckTable row with this bgd_no that still has a positive
        /// remainder: qnt 10 with jhqnt 4 gives 6. The result is 0 when every matching row is fully
        /// used or none exists, so the result depends on CountNumber having refreshed jhqnt.
        /// </summary>
        private double GetQnt(string bgd_no)
        {
            foreach (VoucherListViewItem item in this.ckTable.Items)
            {
                TssbData tssbInfo = item.TssbInfo;
                if ((tssbInfo.bgd_no == bgd_no) && ((tssbInfo.qnt - tssbInfo.jhqnt) > 0.0))
                {
                    return (tssbInfo.qnt - tssbInfo.jhqnt);
                }
            }
            return 0.0;
        }

        private void GetZyfp(string matchChar)
        {
            try
            {
                // Substring match on zyfp_no with single quotes doubled; both combos are refilled
                // with the same numbers in the same order.
                DataTable allZyfp = this.serverobj.GetAllZyfp("zyfp.zyfp_no like '%" + (matchChar ?? "").Replace("'", "''") + "%'");
                this.zyfp_no.Items.Clear();
                this.quickzyfp_no.Items.Clear();
                foreach (DataRow row in allZyfp.Rows)
                {
                    this.zyfp_no.Items.Add(0, (string)row["zyfp_no"], "");
                    this.quickzyfp_no.Items.Add(0, (string)row["zyfp_no"], "");
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void GetCksh(bool isAll)
        {
            try
            {
                DataTable allCksh;
                if (isAll)
                {
                    allCksh = this.serverobj.GetAllCksh("");
                }
                else
                {
                    // Without isAll, only rows whose yb_amt is still above sb_yb_amt are listed;
                    // each item uses sb_no as code and busicode as text.
                    allCksh = this.serverobj.GetAllCksh("cksh.yb_amt-cksh.sb_yb_amt>0");
                }
                this.busicode.Items.Clear();
                foreach (DataRow row in allCksh.Rows)
                {
                    this.busicode.Items.Add(0, (string)row["sb_no"], (string)row["busicode"]);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Downloads bgd data for the entered text using the FobJsMode setting, saves it, and then
        /// reloads the combos filtered by that same text so the new record can be picked. Any
        /// failure in the chain is shown in a message box and the combos keep their old items.
        /// </summary>
        private void DownloadBgd(string text)
        {
            try
            {
                DataRow configuration = Server.GetConfiguration();
                IBgdDownload download = new BgdDownload(this.cpcode, ChinaPortService.Value);
                DataTable data = download.Download(text, (string)configuration["FobJsMode"]);
                this.serverobj.SaveBgd(data);
                this.Getbgd(text);
                this.bsm.Text = text;
                this.quickbsm.Text = text;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Tests whether a point falls within 16 pixels of the left edge of the first jhTable row,
        /// after shifting by that row's X so a scrolled list still measures from its left edge. An
        /// empty lv always gives false.
        /// </summary>
        private bool IsImage(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
            {
                return false;
            }
            Rectangle itemRect = this.jhTable.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= itemRect.X;
            if (point.X <= 0x10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds column widths from left to right and returns the first column whose right edge is
        /// past the point: with widths 50, 100 and 80, an X of 120 gives column 1. A point past
        /// every column gives the last column, and an empty list gives 0.
        /// </summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
            {
                return 0;
            }
            int width = 0;
            Rectangle itemRect = this.jhTable.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= itemRect.X;
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                width += lv.Columns[i].Width;
                if (point.X < width)
                {
                    return i;
                }
            }
            return (lv.Columns.Count - 1);
        }

        /// <summary>
        /// Sizes an edit control over a cell of the selected row: the column width plus X, and the
        /// row height plus Y. Column 0 is 16 pixels narrower to match the shift in
        /// GetControlLocation. A row must be selected or SelectedItems[0] throws.
        /// </summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] numArray = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                numArray[i] = lv.Columns[i].Width;
            }
            Rectangle itemRect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            itemRect.Y -= 2;
            if (index == 0)
            {
                return new Size((numArray[0] + X) - 0x10, itemRect.Height + Y);
            }
            return new Size(numArray[index] + X, itemRect.Height + Y);
        }

        /// <summary>
        /// Places an edit control over a cell of the selected row, 2 pixels above the row's top
        /// plus Y. For a column above 0 the left edge is the row's left plus the widths of the
        /// columns before it plus X: widths 50 and 100 put column 2 at left plus 150. Column 0
        /// starts 16 pixels to the right.
        /// </summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] numArray = new int[lv.Columns.Count];
            Point point = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                numArray[i] = lv.Columns[i].Width;
            }
            Rectangle itemRect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            itemRect.Y -= 2;
            if (index == 0)
            {
                return new Point((itemRect.Left + X) + 0x10, itemRect.Y + Y);
            }
            for (int j = 0; j < index; j++)
            {
                point.X += numArray[j];
            }
            point.X += itemRect.Left + X;
            point.Y = itemRect.Y + Y;
            return point;
        }

        /// <summary>
        /// Adds a row to lv and a new TssbData to jcObj.TsjhList. An index of -1 appends to both.
        /// Any other index inserts before the row at that position.
        /// </summary>
        private void AddItem(ListView lv, VoucherListViewItem item, int index, int imageIndex)
        {
            if (item == null)
            {
                // A null item is replaced by a blank row with one empty cell per column.
                item = new VoucherListViewItem(new string[lv.Columns.Count]);
            }
            item.ImageIndex = imageIndex;
            if (index == -1)
            {
                lv.Items.Add(item);
                item.TssbInfo = new Belsadex.Common.TssbData();
                this.jcObj.TsjhList.Add(item.TssbInfo);
            }
            else
            {
                item.TssbInfo = new Belsadex.Common.TssbData();
                // The list position comes from the TssbData of the row that is at index now, and
                // it is read before the new row goes into lv, because after the insert
                // lv.Items[index] would be the new row.
                this.jcObj.TsjhList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index, item.TssbInfo);
                lv.Items.Insert(index, item);
            }
            item.EnsureVisible();
            this.ShowControl();
        }

        private void RemoveItem(ListView lv, int index)
        {
            // An index past the end is ignored. Otherwise the row's TssbData is removed through
            // its own Remove before the list-view row, which keeps the two in step.
            if (index < lv.Items.Count)
            {
                ((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
                lv.Items[index].Remove();
            }
        }

        /// <summary>
        /// Does the same as AddItem for shTable-style lists, but keeps jcObj.CkshList in step and
        /// refreshes the matching edit controls through ShowControl_sh.
        /// </summary>
        private void AddItem_sh(ListView lv, VoucherListViewItem item, int index, int imageIndex)
        {
            if (item == null)
            {
                item = new VoucherListViewItem(new string[lv.Columns.Count]);
            }
            item.ImageIndex = imageIndex;
            if (index == -1)
            {
                lv.Items.Add(item);
                item.TssbInfo = new Belsadex.Common.TssbData();
                this.jcObj.CkshList.Add(item.TssbInfo);
            }
            else
            {
                item.TssbInfo = new Belsadex.Common.TssbData();
                this.jcObj.CkshList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index, item.TssbInfo);
                lv.Items.Insert(index, item);
            }
            item.EnsureVisible();
            this.ShowControl_sh();
        }
    }
}
