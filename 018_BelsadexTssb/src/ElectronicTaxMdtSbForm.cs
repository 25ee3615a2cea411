/*
 * Windows Forms screen for managing monthly tax declarations held by a remote service. The left
 * list shows declaration months fetched through tssbObj, and selecting one loads its self-check
 * findings into the right-hand list. Toolbar buttons are routed by their caption text through
 * RunFunction to one action method each. Every remote action first calls LoginElectronicTaxTssb,
 * which reuses a cookie header kept through serverobj or logs in again and stores the new header.
 * Each list item carries its source DataRow in Tag, and the actions read their fields back from
 * there rather than from the displayed text.
 */
using System;
using Belsadex.Service;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;
using System.ComponentModel;
using Belsadex.Common;
using JalteRel.WinForm;
using JalteRel.Excel2003;
using JalteRel.Excel2003.ExcelReport;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    /// <summary>
    /// Holds one company's connection settings and passes the same values to the embedded bottom
    /// control.
    /// </summary>
    public class ElectronicTaxMdtSbForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Built from cpcode in the constructor. It stores and returns the session cookie header,
        /// ChinaPort credentials and company info, and saves scheduled declarations.
        /// </summary>
        private Belsadex.Common.Server serverobj;
        private VersionType VersionType;
        /// <summary>
        /// Remote session used by every list, check, submit and report call. It is replaced by a
        /// new instance whenever the logged-in company code differs from cpcode.
        /// </summary>
        private ElectronicTaxTssb tssbObj;
        private System.Windows.Forms.TabControl WmTab;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ListView WmYdView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton RefreshButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton AddButton;
        private System.Windows.Forms.ToolStripButton DataYsbButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton ExportButton;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStripButton ResendButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel ympcLabel;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ToolStripButton DelButton;
        private System.Windows.Forms.ToolStripButton PrintButton;
        private System.Windows.Forms.ToolStripButton MakeHzbButton;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Splitter splitter2;
        /// <summary>
        /// Receives the same connection settings as tssbObj in the constructor, after
        /// InitializeComponent has created it.
        /// </summary>
        private ElectronicTaxZssbControl electronicTaxZssbControl1;
        /// <summary>
        /// Read-only box laid over one cell of WmYdView so the cell's text can be selected and
        /// copied.
        /// </summary>
        private JalteRel.WinForm.TextBox yd_content;
        private System.Windows.Forms.ToolStripSplitButton ConfirmButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;

        /// <summary>
        /// Last mouse-down position in WmYdView, relative to the list.
        /// </summary>
        private System.Drawing.Point MousePoint = new System.Drawing.Point(0, 0);
        /// <summary>
        /// Column under the last mouse-down, set by WmYdView_MouseDown and read by ShowControl.
        /// </summary>
        private int ColIndex = 0;
        /// <summary>
        /// Row of the cell the overlay box was last placed on.
        /// </summary>
        private int RowIndex = 0;
        /// <summary>
        /// Company code that every login is checked against.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Connection settings kept so tssbObj can be rebuilt with the same values after a company
        /// mismatch.
        /// </summary>
        private string Address = "";
        private string AgentUserName = "";
        private string Nsrsbh = "";
        private string BsyUserName = "";
        private string BsyPassword = "";
        /// <summary>
        /// Comparer shared by both list views. It is attached only for the length of one Sort call.
        /// </summary>
        private JalteRel.WinForm.ListViewItemCompare sortobj = new ListViewItemCompare();

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first, because electronicTaxZssbControl1 does not exist
        /// until it has. No login happens here; the first remote action logs in.
        /// </summary>
        public ElectronicTaxMdtSbForm(
            string cpcode,
            string address,
            string agentUserName,
            string nsrsbh,
            string bsyUserName,
            string bsyPassword,
            VersionType versionType
        )
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            this.cpcode = cpcode;
            this.VersionType = versionType;
            this.Address = address;
            this.AgentUserName = agentUserName;
            this.Nsrsbh = nsrsbh;
            this.BsyUserName = bsyUserName;
            this.BsyPassword = bsyPassword;
            // Session object is created with the settings only; Login is called later by
            // LoginElectronicTaxTssb.
            this.tssbObj = new ElectronicTaxTssb(address, agentUserName, nsrsbh, bsyUserName, bsyPassword);
            // serverobj is keyed by cpcode, so cookie and credential lookups belong to this
            // company.
            this.serverobj = new Server(cpcode);

            // Pushes the same company and credentials into the bottom control, so both parts of
            // the form talk to the same account.
            this.electronicTaxZssbControl1.cpcode = cpcode;
            this.electronicTaxZssbControl1.VersionType = versionType;
            this.electronicTaxZssbControl1.Address = address;
            this.electronicTaxZssbControl1.AgentUserName = agentUserName;
            this.electronicTaxZssbControl1.Nsrsbh = nsrsbh;
            this.electronicTaxZssbControl1.BsyUserName = bsyUserName;
            this.electronicTaxZssbControl1.BsyPassword = bsyPassword;
        }

        /// <summary>
        /// Sets Checked on every findings row: 1 checks all, 2 inverts each row, 3 clears all. Any
        /// other value leaves the rows unchanged.
        /// </summary>
        private void SelectItem(int type)
        {
            foreach (ListViewItem item in WmYdView.Items)
            {
                switch (type)
                {
                    case 1: //全选
                        item.Checked = true;
                        break;
                    case 2: //反选
                        item.Checked = !item.Checked;
                        break;
                    case 3: //全不选
                        item.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the upload dialog with QylxEnum.BGQT and this form's settings. The month list is
        /// reloaded only when the dialog returns OK.
        /// </summary>
        private void Add()
        {
            ElectronicTaxTssbUploadForm form = new ElectronicTaxTssbUploadForm(QylxEnum.BGQT, cpcode, Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                this.ShowSbList();
            }
        }

        /// <summary>
        /// Voids the selected month after confirmation, then removes it locally instead of
        /// reloading the whole list.
        /// </summary>
        private void DeleteSb()
        {
            try
            {
                if (this.listView1.SelectedItems.Count == 0) return;
                if (MessageBox.Show(this, "确定要作废？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow mdt_data = (DataRow)(this.listView1.SelectedItems[0].Tag);
                    // A month whose state is 自检中 (self-check running) is skipped without any
                    // message.
                    if ((string)mdt_data["sjzjztMc"] != "自检中")
                    {
                        // Login must come before DeleteMdtTssb so the delete runs in a verified
                        // session for this company.
                        this.LoginElectronicTaxTssb();
                        this.tssbObj.DeleteMdtTssb((string)mdt_data["sb_ym"]);
                        // The summary table is rebuilt only when lrrq, the summary creation time,
                        // is non-empty, that is, when one had been made before.
                        if ((string)mdt_data["lrrq"] != "")
                        {
                            //重新生成汇总表
                            this.tssbObj.MakeMdtTshzb((string)mdt_data["sb_ym"]);
                        }
                        // The findings list is cleared as well, because it belonged to the removed
                        // month.
                        listView1.SelectedItems[0].Remove();
                        this.WmYdView.Items.Clear();
                        MessageBox.Show(this, "申报数据作废成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception err)
            {
                // Any failure, including a company mismatch thrown by the login, ends up in this
                // error box.
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Ensures tssbObj is logged in as cpcode in two stages. The first stage tries the cached
        /// cookie header, and any exception there is swallowed so control falls through. The second
        /// stage does a full login when still needed.
        /// </summary>
        private void LoginElectronicTaxTssb()
        {
            // An empty string means no cookie header is cached.
            string cookie = "";
            try
            {
                // An already logged-in session skips both stages.
                if (!this.tssbObj.IsLogin)
                {
                    cookie = this.serverobj.GetTssbCookieHeader(TssbCookieType.MDT_TSSB_COOKIE_HEADER);
                    // Only a non-empty cached header is tried.
                    if (cookie != "") this.tssbObj.Login(cookie);
                    // Cookie login landed on another company, or no cookie was tried and Cpcode
                    // still differs, so a fresh object replaces it and the check below decides
                    // whether a full login follows.
                    if (this.tssbObj.Cpcode != this.cpcode)
                        this.tssbObj = new ElectronicTaxTssb(Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
                    else
                    {
                        try
                        {
                            // Failures of TaskService("all") are ignored, so a cookie login counts
                            // as successful even if this call throws.
                            tssbObj.TaskService("all");
                        }
                        catch
                        { }
                    }
                }
            }
            catch
            { }
            // Reached when the cookie path failed or was skipped.
            if (!this.tssbObj.IsLogin)
            {
                // Full login with the credentials given to the constructor.
                this.tssbObj.Login();
                if (this.tssbObj.Cpcode != this.cpcode)
                {
                    // The message names the company that was actually logged in, e.g.
                    // "…为：Name(code)", so the user can correct the configuration.
                    string message = "用户配置的登录信息与当前企业信息不符。" +
                        "登录企业信息为：" + this.tssbObj.Cpname + "(" + this.tssbObj.Cpcode + ")";
                    // Discards the foreign-company session before throwing, so the next call
                    // starts clean.
                    this.tssbObj = new ElectronicTaxTssb(Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
                    throw new System.Exception(message);
                }
                // The cookie header is stored only after the company check passes, so the cache
                // never holds another company's session.
                this.serverobj.SaveTssbCookieHeader(this.tssbObj.GetCookieHeader(), TssbCookieType.MDT_TSSB_COOKIE_HEADER);
                try
                {
                    // Errors from this call are ignored here too.
                    tssbObj.TaskService("all");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Logs in, fetches all months and rebuilds listView1 from scratch. Any error, login
        /// included, is shown in a message box and leaves the old items in place.
        /// </summary>
        private void ShowSbList()
        {
            try
            {
                this.LoginElectronicTaxTssb();
                // Fetched before Clear, so a failed fetch does not empty the list.
                DataTable dt = this.tssbObj.GetMdtTssbList();
                listView1.Items.Clear();
                listView1.BeginUpdate();
                foreach (DataRow row in dt.Rows)
                {
                    // The array length follows the six designer columns. Indexes 0–5 below match
                    // their order.
                    string[] str = new string[listView1.Columns.Count];
                    str[0] = (string)row["sb_ym"]; //申报年月
                    // Amounts are printed with two decimals, e.g. 1234.5 becomes "1234.50".
                    str[1] = Convert.ToDecimal(row["mdtse"]).ToString("0.00"); //税额合计
                    str[2] = Convert.ToDecimal(row["mdse"]).ToString("0.00"); //免抵税额
                    str[3] = Convert.ToDecimal(row["ytse"]).ToString("0.00"); //应退税额
                    // State text is kept verbatim, because DeleteSb, MakeHzb, DataYs, DataZssb and
                    // ShowShyd compare it with fixed strings.
                    str[4] = (string)row["sjzjztMc"]; //数据自检状态名称
                    str[5] = (string)row["lrrq"]; //汇总表生成时间

                    ListViewItem item = new ListViewItem(str);
                    // Count is read before Add, so rows 0, 2, 4… are shaded.
                    if (listView1.Items.Count % 2 == 0) item.BackColor = Color.WhiteSmoke;
                    // DeleteSb, MakeHzb, DataYs, PrintReport, DataZssb and
                    // listView1_SelectedIndexChanged read this DataRow back.
                    item.Tag = row;
                    listView1.Items.Add(item);
                }
                listView1.EndUpdate();
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns false for an empty list. Otherwise it returns true when point.X is at most 16
        /// pixels right of the left edge of WmYdView's first item.
        /// </summary>
        private bool IsImage(ListView lv, Point point)
        {
            if (lv.Items.Count == 0) return false;
            Rectangle Rect = this.WmYdView.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= Rect.X;
            if (point.X > 16) return false;
            return true;
        }

        /// <summary>
        /// Maps an X position to a column by adding column widths from the left. With widths 120,
        /// 80, 80 and X=150, the running sum 120 is not greater than 150, 200 is, so it returns 1.
        /// </summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            // An empty list yields column 0.
            if (lv.Items.Count == 0) return 0;
            int index = 0;
            Rectangle Rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= Rect.X;
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                index += lv.Columns[i].Width;
                if (point.X < index) return i;
            }
            // Positions right of every column fall back to the last column.
            return lv.Columns.Count - 1;
        }

        /// <summary>
        /// Width of column index plus X, height of the selected row plus Y. It needs a selected
        /// item, since SelectedItems[0] is read. With width 120 and X=-3 the box is 117 wide.
        /// </summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] intArray = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++)
                intArray[i] = lv.Columns[i].Width;
            Rectangle Rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            Rect.Y -= 2;
            return new Size(intArray[index] + X, Rect.Height + Y);

        }

        /// <summary>
        /// Left of a cell is the sum of the widths before index plus the row's left plus X. Top is
        /// the row top minus 2 plus Y. With widths 120, 80, index 2, Left 0 and X=2, this gives
        /// X=202.
        /// </summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] intArray = new int[lv.Columns.Count];
            Point point = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++)
                intArray[i] = lv.Columns[i].Width;
            Rectangle Rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            Rect.Y -= 2;
            if (index == 0)
            {
                return new Point(Rect.Left + X, Rect.Y + Y);
            }
            else
            {
                // Adds the widths of the columns before index only, so index itself is excluded.
                for (int i = 0; i < index; i++) point.X += intArray[i];
                point.X += Rect.Left + X;
                point.Y = Rect.Y + Y;
                return point;
            }
        }

        /// <summary>
        /// Places the read-only box over the selected row at column ColIndex and copies that cell's
        /// text into it. The box is hidden first, so it stays hidden when nothing is selected.
        /// </summary>
        private void ShowControl()
        {
            this.yd_content.Visible = false;
            if (WmYdView.SelectedItems.Count > 0)
            {
                // Scrolls the row into view before its rectangle is measured, so the computed
                // location lies inside the list.
                this.WmYdView.SelectedItems[0].EnsureVisible();
                this.RowIndex = this.WmYdView.SelectedItems[0].Index;
                this.yd_content.Location = this.GetControlLocation(WmYdView, this.ColIndex, 2, 3);
                this.yd_content.Size = this.GetControlSize(WmYdView, this.ColIndex, -3, 0);
                // Adding the box to WmYdView's controls moves it out of tabPage3, so the locations
                // computed above are relative to the list.
                this.WmYdView.Controls.Add(this.yd_content);

                // Each row has seven subitems and ColIndex ranges from 0 to 6, so this index stays
                // valid.
                this.yd_content.Text = WmYdView.SelectedItems[0].SubItems[this.ColIndex].Text;
                this.yd_content.Visible = true;
                this.yd_content.Focus();
            }
        }

        /// <summary>
        /// Loads findings for the selected month only when its state column reads 自检成功 (self-check
        /// succeeded). Otherwise nothing happens and WmYdView keeps its items.
        /// </summary>
        private void ShowShyd()
        {
            try
            {
                if (this.listView1.SelectedItems.Count > 0 && this.listView1.SelectedItems[0].SubItems[4].Text == "自检成功")
                {
                    string sb_ym = "";
                    sb_ym = this.listView1.SelectedItems[0].SubItems[0].Text;
                    this.LoginElectronicTaxTssb();
                    DataTable dt = this.tssbObj.GetMdtTssbShyd(sb_ym);
                    this.WmYdView.Items.Clear();
                    // ExportShydReport reads this table back for the month and the report rows.
                    this.WmYdView.Tag = dt;
                    this.WmYdView.BeginUpdate();

                    foreach (DataRow row in dt.Rows)
                    {
                        string[] str = new string[this.WmYdView.Columns.Count];
                        // Seven fields fill the seven designer columns in order.
                        str[0] = (string)row["err_obj"];
                        str[1] = (string)row["sb_ym"];
                        str[2] = (string)row["sb_no"];
                        str[3] = (string)row["ydcode"];
                        str[4] = (string)row["err_lev"];
                        str[5] = (string)row["err_msg"];
                        str[6] = (string)row["pass_flag"];

                        ListViewItem item = new ListViewItem(str);
                        if (this.WmYdView.Items.Count % 2 == 0) item.BackColor = Color.WhiteSmoke;
                        item.Tag = row;
                        this.WmYdView.Items.Add(item);
                    }
                    this.WmYdView.EndUpdate();
                    // An empty result still clears the list and then reports that there are no
                    // findings.
                    if (dt.Rows.Count == 0)
                        MessageBox.Show(this, "本次自检无疑点！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Collects values from the findings and opens the resend dialog with ChinaPort
        /// credentials.
        /// </summary>
        private void ResendBgd()
        {
            try
            {
                string username = "";
                string password = "";
                string capassword = "";
                // For QTQY and ETQY versions the agent account's credentials (Server.AgentQyxx)
                // are used; other versions use the company's own.
                if (this.VersionType == VersionType.QTQY || this.VersionType == VersionType.ETQY)
                {
                    username = serverobj.GetChinaPortUserName(Server.AgentQyxx);
                    password = serverobj.GetChinaPortPassword(Server.AgentQyxx);
                    capassword = serverobj.GetChinaPortCAPassword(Server.AgentQyxx);
                }
                else
                {
                    username = serverobj.GetChinaPortUserName();
                    password = serverobj.GetChinaPortPassword();
                    capassword = serverobj.GetChinaPortCAPassword();
                }
                BgdResendForm f = new BgdResendForm(cpcode, username, password, capassword);
                // Matches the first run of 18 consecutive digits in a message.
                Regex regex_banbenhao = new Regex(@"\d{18}");
                foreach (ListViewItem item in WmYdView.Items)
                {
                    // Only findings whose ydcode is B0018 are scanned. Messages with no 18-digit
                    // run are skipped.
                    if ((string)(item.Tag as DataRow)["ydcode"] == "B0018")
                    {
                        Match match = regex_banbenhao.Match((string)(item.Tag as DataRow)["err_msg"]);
                        if (match.Success)
                            f.AddBgdItem(match.Value);
                    }
                }
                // The dialog opens even when no value was queued.
                f.ShowDialog(this);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds the summary table for the selected month after confirmation. This is allowed
        /// only for an empty state, 未自检 (not checked) or 自检成功; other states are skipped silently.
        /// </summary>
        private void MakeHzb()
        {
            try
            {
                if (this.listView1.SelectedItems.Count == 0) return;
                if (MessageBox.Show(this, "确定要重新生成汇总表？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow mdt_data = (DataRow)(this.listView1.SelectedItems[0].Tag);
                    if ((string)mdt_data["sjzjztMc"] == "" ||
                       (string)mdt_data["sjzjztMc"] == "未自检" ||
                       (string)mdt_data["sjzjztMc"] == "自检成功")
                    {
                        this.LoginElectronicTaxTssb();
                        //重新生成汇总表
                        this.tssbObj.MakeMdtTshzb((string)mdt_data["sb_ym"]);
                        MessageBox.Show(this, "汇总表生成成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The list is reloaded so the new summary time in column 5 is shown.
                        ShowSbList();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Submits the selected month for self-check after confirmation. It is allowed for an empty
        /// state, 未自检, 自检失败 or 自检成功, which excludes a check already running.
        /// </summary>
        private void DataYs()
        {
            try
            {
                if (this.listView1.SelectedItems.Count == 0) return;
                if (MessageBox.Show(this, "确定要提交数据自检？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow mdt_data = (DataRow)(this.listView1.SelectedItems[0].Tag);
                    if ((string)mdt_data["sjzjztMc"] == "" ||
                       (string)mdt_data["sjzjztMc"] == "未自检" ||
                       (string)mdt_data["sjzjztMc"] == "自检失败" ||
                       (string)mdt_data["sjzjztMc"] == "自检成功")
                    {
                        this.LoginElectronicTaxTssb();
                        // On a true result the row is dropped locally. On false nothing is removed
                        // and no message appears.
                        if (this.tssbObj.DataCheckMdtTssb((string)mdt_data["sb_ym"]))
                        {
                            listView1.SelectedItems[0].Remove();
                            this.WmYdView.Items.Clear();
                            MessageBox.Show(this, "数据自检提交成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the report viewer for the selected month without asking for confirmation.
        /// </summary>
        private void PrintReport()
        {
            try
            {
                if (this.listView1.SelectedItems.Count == 0) return;
                DataRow mdt_data = (DataRow)(this.listView1.SelectedItems[0].Tag);
                this.LoginElectronicTaxTssb();
                // The fixed report code and sb_ym select the list; the three remaining filters are
                // left empty.
                DataTable report_list = this.tssbObj.GetReportList("SXN022002201", (string)mdt_data["sb_ym"], "", "", "");
                // The logged-in session is handed over so the report form can make its own
                // requests with it.
                ElectronicTaxReportForm form = new ElectronicTaxReportForm(report_list, this.tssbObj);
                form.ShowDialog(this);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends the formal declaration for the selected month after confirmation, only when its
        /// state is 自检成功.
        /// </summary>
        private void DataZssb()
        {
            try
            {
                if (this.listView1.SelectedItems.Count == 0) return;
                if (MessageBox.Show(this, "确定要提交正式申报？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow mdt_data = (DataRow)(this.listView1.SelectedItems[0].Tag);
                    if ((string)mdt_data["sjzjztMc"] == "自检成功")
                    {
                        this.LoginElectronicTaxTssb();
                        JArray messages;
                        // messages is received but not shown. Success removes the row and clears
                        // the findings.
                        if (this.tssbObj.SubmitMdtTssb((string)mdt_data["sb_ym"], out messages, false))
                        {
                            this.listView1.SelectedItems[0].Remove();
                            this.WmYdView.Items.Clear();
                            MessageBox.Show(this, "正式申报提交成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Schedules a formal declaration. The warning prompt appears before the selection check,
        /// so it is shown even when no month is selected.
        /// </summary>
        private void DataZssbCasb()
        {
            string message = "在提交预约申报前，请确保您已对所有的预审疑点进行处理，\r\n否则将导致无法进行正式申报确认。";
            if (MessageBox.Show(this, message, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            try
            {
                if (this.listView1.SelectedItems.Count == 0) return;
                string sb_ym = "";
                string sb_zl = "";
                // Month is read from the displayed first column; sb_zl stays empty.
                sb_ym = this.listView1.SelectedItems[0].SubItems[0].Text;
                CasbEditForm form = new CasbEditForm(sb_ym, sb_zl);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Saved through serverobj with 0 and the date chosen in the dialog. No remote
                    // login happens on this path.
                    serverobj.SaveCasb(sb_ym, sb_zl, 0, form.sb_date);
                    MessageBox.Show(this, "预约正式申报提交成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Hands the given list to Server.TableToExcel. RunFunction passes listView1 only.
        /// </summary>
        private void Export(ListView listview)
        {
            try
            {
                Server.TableToExcel(listview);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a report from the findings and the company info. It runs only when WmYdView has
        /// items, which ShowShyd fills at the same time as it sets Tag.
        /// </summary>
        private void ExportShydReport()
        {
            try
            {
                if (this.WmYdView.Items.Count > 0)
                {
                    string path = Application.StartupPath;
                    if (!path.EndsWith("\\")) path += "\\";
                    // Report template is resolved under the application folder, e.g.
                    // ...\app\Reports\scshyd.XML.
                    path += "Reports\\scshyd.XML";
                    DataSet ds = new DataSet();
                    DataTable table_cpinfo = serverobj.GetTssbCpinfo(cpcode);
                    // Company info's first row receives the month taken from the first finding.
                    table_cpinfo.Rows[0]["sb_ym"] = (this.WmYdView.Tag as DataTable).Rows[0]["sb_ym"];
                    // A copy is added, so the table kept in WmYdView.Tag is not attached to this
                    // DataSet.
                    ds.Tables.Add((this.WmYdView.Tag as DataTable).Copy());
                    ds.Tables.Add(table_cpinfo);
                    Report report = new Report(path);
                    report.DataSource = ds;
                    ReportFactory factory = new ReportFactory(report);
                    factory.Show();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes a stream to destFileName, creating its folder first. FileMode.Create overwrites
        /// an existing file. Data is copied in 4096-byte chunks until Read returns 0, and the
        /// source stream is closed at the end.
        /// </summary>
        private void SaveShydFile(string destFileName, System.IO.Stream sourceStream)
        {
            string dir = System.IO.Path.GetDirectoryName(destFileName);
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            System.IO.FileStream fs = null;
            using (System.IO.FileStream writer = fs = new System.IO.FileStream(destFileName, System.IO.FileMode.Create,System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                byte[] Buffer = new byte[4096];
                int Count = 0;
                long Length = 0;
                while((Count = sourceStream.Read(Buffer,0,4096))>0)
                {
                    writer.Write(Buffer, 0, Count);
                    Length = writer.Length;
                }
                writer.Close();
                sourceStream.Close();
            }
        }

        /// <summary>
        /// Dispatches on a caption string. Renaming a button's Text without changing the matching
        /// case disconnects its action. Unknown names do nothing.
        /// </summary>
        private void RunFunction(string functionName)
        {
            switch (functionName)
            {
                case "刷新":
                    this.ShowSbList();
                    break;
                case "添加":
                    this.Add();
                    break;
                case "作废":
                    this.DeleteSb();
                    break;
                case "生成汇总表":
                    this.MakeHzb();
                    break;
                case "数据自检":
                    this.DataYs();
                    break;
                case "打印报表":
                    this.PrintReport();
                    break;
                case "正式申报":
                    this.DataZssb();
                    break;
                case "预约申报":
                    this.DataZssbCasb();
                    break;
                case "查询":
                    this.ShowShyd();
                    break;
                case "选择所有":
                    this.SelectItem(1);
                    break;
                case "选择反选":
                    this.SelectItem(2);
                    break;
                case "清除选择":
                    this.SelectItem(3);
                    break;
                case "信息补发":
                    this.ResendBgd();
                    break;
                case "导出疑点":
                    this.ExportShydReport();
                    break;
                // 导出 exports the month list; 导出疑点 above builds the findings report instead.
                case "导出":
                    this.Export(this.listView1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Serves every plain ToolStripButton. ConfirmButton is a split button and has its own
        /// handler.
        /// </summary>
        private void ToolBarButton_Click(object sender, System.EventArgs e)
        {
            this.RunFunction((sender as System.Windows.Forms.ToolStripButton).Text);
        }

        /// <summary>
        /// Also runs when the selection is cleared, so findings and the month label are reset
        /// first.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.WmYdView.Items.Clear();
            this.ympcLabel.Text = "";
            if (this.listView1.SelectedItems.Count > 0)
            {
                string sb_ym = "";
                DataRow mdt_data = (DataRow)(this.listView1.SelectedItems[0].Tag);
                sb_ym = this.listView1.SelectedItems[0].SubItems[0].Text;
                this.ympcLabel.Text = "申报年月：" + sb_ym;
                // Findings load only for months whose state allows it (see ShowShyd).
                this.ShowShyd();
            }
        }

        /// <summary>
        /// Sorts findings by the clicked column as text. The sorter is removed afterwards so later
        /// Add calls do not re-sort, and shading is redone by new position.
        /// </summary>
        private void WmYdView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            this.WmYdView.ListViewItemSorter = this.sortobj;
            this.sortobj.CompareType = ListViewItemCompareType.String;
            this.sortobj.ConvertSortType();
            this.sortobj.ColumnIndex = e.Column;
            this.WmYdView.Sort();
            for (int i = 0; i < this.WmYdView.Items.Count; i++)
            {
                if (i % 2 == 0) this.WmYdView.Items[i].BackColor = System.Drawing.Color.WhiteSmoke;
                else this.WmYdView.Items[i].BackColor = System.Drawing.Color.White;
            }
            this.WmYdView.ListViewItemSorter = null;
        }

        /// <summary>
        /// Clears the findings list.
        /// </summary>
        private void YdTypeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.WmYdView.Items.Clear();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            this.LoginElectronicTaxTssb();
            this.tssbObj.GetDlzmList(new DateTime(2024, 5, 1), new DateTime(2024, 6, 1));
        }

        /// <summary>
        /// Same action as the split button's main part.
        /// </summary>
        private void toolStripButton6_ButtonClick(object sender, EventArgs e)
        {
            this.RunFunction("正式申报");
        }

        /// <summary>
        /// Repositions the overlay box whenever the selected finding changes.
        /// </summary>
        private void WmYdView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowControl();
        }

        /// <summary>
        /// Stores the column under the cursor so the following selection or click handler knows
        /// which cell to cover.
        /// </summary>
        private void WmYdView_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X; MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(WmYdView, MousePoint);
        }

        /// <summary>
        /// Re-runs placement on a click in the same row, so the box moves to the newly clicked
        /// column.
        /// </summary>
        private void WmYdView_Click(object sender, EventArgs e)
        {
            this.ShowControl();
        }

        /// <summary>
        /// Column 2 is compared with the SDouble compare type; every other column is compared as a
        /// string.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            this.listView1.ListViewItemSorter = this.sortobj;
            if (e.Column == 2)
            {
                this.sortobj.CompareType = ListViewItemCompareType.SDouble;
            }
            else
            {
                this.sortobj.CompareType = ListViewItemCompareType.String;
            }
            this.sortobj.ConvertSortType();
            this.sortobj.ColumnIndex = e.Column;
            this.listView1.Sort();
            // Reshades rows by position after sorting so the alternating pattern stays intact.
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                if (i % 2 == 0) this.listView1.Items[i].BackColor = System.Drawing.Color.WhiteSmoke;
                else this.listView1.Items[i].BackColor = System.Drawing.Color.White;
            }
            this.listView1.ListViewItemSorter = null;
        }

        /// <summary>
        /// Main part of the split button runs the formal declaration.
        /// </summary>
        private void ConfirmButton_ButtonClick(object sender, EventArgs e)
        {
            this.RunFunction("正式申报");
        }

        /// <summary>
        /// Drop-down item runs the scheduled declaration.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.RunFunction("预约申报");
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes components created by InitializeComponent, such as imageList1.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElectronicTaxMdtSbForm));
            this.WmTab = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.yd_content = new JalteRel.WinForm.TextBox();
            this.WmYdView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ResendButton = new System.Windows.Forms.ToolStripButton();
            this.ExportButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ympcLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.RefreshButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddButton = new System.Windows.Forms.ToolStripButton();
            this.DelButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.MakeHzbButton = new System.Windows.Forms.ToolStripButton();
            this.DataYsbButton = new System.Windows.Forms.ToolStripButton();
            this.PrintButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader14 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.button1 = new System.Windows.Forms.Button();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.electronicTaxZssbControl1 = new ElectronicTaxZssbControl();
            this.ConfirmButton = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.WmTab.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // WmTab
            // 
            this.WmTab.Controls.Add(this.tabPage3);
            this.WmTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WmTab.Location = new System.Drawing.Point(579, 25);
            this.WmTab.Name = "WmTab";
            this.WmTab.SelectedIndex = 0;
            this.WmTab.Size = new System.Drawing.Size(237, 212);
            this.WmTab.TabIndex = 9;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.yd_content);
            this.tabPage3.Controls.Add(this.WmYdView);
            this.tabPage3.Controls.Add(this.toolStrip2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(229, 186);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "疑点列表";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // yd_content
            // 
            this.yd_content.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.yd_content.FormatString = "";
            this.yd_content.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.yd_content.Location = new System.Drawing.Point(72, 40);
            this.yd_content.MaxLength = 10;
            this.yd_content.Name = "yd_content";
            this.yd_content.ReadOnly = true;
            this.yd_content.Size = new System.Drawing.Size(88, 14);
            this.yd_content.TabIndex = 33;
            this.yd_content.TextType = JalteRel.WinForm.TextType.None;
            this.yd_content.Visible = false;
            // 
            // WmYdView
            // 
            this.WmYdView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader5,
            this.columnHeader9,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.WmYdView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WmYdView.FullRowSelect = true;
            this.WmYdView.GridLines = true;
            this.WmYdView.HideSelection = false;
            this.WmYdView.Location = new System.Drawing.Point(3, 28);
            this.WmYdView.MultiSelect = false;
            this.WmYdView.Name = "WmYdView";
            this.WmYdView.Size = new System.Drawing.Size(223, 155);
            this.WmYdView.SmallImageList = this.imageList1;
            this.WmYdView.TabIndex = 6;
            this.WmYdView.UseCompatibleStateImageBehavior = false;
            this.WmYdView.View = System.Windows.Forms.View.Details;
            this.WmYdView.SelectedIndexChanged += new System.EventHandler(this.WmYdView_SelectedIndexChanged);
            this.WmYdView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.WmYdView_ColumnClick);
            this.WmYdView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WmYdView_MouseDown);
            this.WmYdView.Click += new System.EventHandler(this.WmYdView_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "疑点对象";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "申报年月";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "序号";
            this.columnHeader5.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "疑点代码";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "错误级别";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "疑点信息";
            this.columnHeader7.Width = 400;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "是否可挑过";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader8.Width = 80;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton4,
            this.toolStripSeparator4,
            this.ResendButton,
            this.ExportButton,
            this.toolStripSeparator3,
            this.ympcLabel});
            this.toolStrip2.Location = new System.Drawing.Point(3, 3);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(223, 25);
            this.toolStrip2.TabIndex = 30;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(52, 22);
            this.toolStripButton4.Text = "查询";
            this.toolStripButton4.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // ResendButton
            // 
            this.ResendButton.Image = ((System.Drawing.Image)(resources.GetObject("ResendButton.Image")));
            this.ResendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ResendButton.Name = "ResendButton";
            this.ResendButton.Size = new System.Drawing.Size(76, 22);
            this.ResendButton.Text = "信息补发";
            this.ResendButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // ExportButton
            // 
            this.ExportButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportButton.Image")));
            this.ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(76, 21);
            this.ExportButton.Text = "导出疑点";
            this.ExportButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // ympcLabel
            // 
            this.ympcLabel.Name = "ympcLabel";
            this.ympcLabel.Size = new System.Drawing.Size(0, 0);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefreshButton,
            this.toolStripSeparator1,
            this.AddButton,
            this.DelButton,
            this.toolStripSeparator7,
            this.MakeHzbButton,
            this.DataYsbButton,
            this.PrintButton,
            this.ConfirmButton,
            this.toolStripSeparator2,
            this.toolStripButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(816, 25);
            this.toolStrip1.TabIndex = 10;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // RefreshButton
            // 
            this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
            this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(52, 22);
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // AddButton
            // 
            this.AddButton.Image = ((System.Drawing.Image)(resources.GetObject("AddButton.Image")));
            this.AddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(52, 22);
            this.AddButton.Text = "添加";
            this.AddButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // DelButton
            // 
            this.DelButton.Image = ((System.Drawing.Image)(resources.GetObject("DelButton.Image")));
            this.DelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DelButton.Name = "DelButton";
            this.DelButton.Size = new System.Drawing.Size(52, 22);
            this.DelButton.Text = "作废";
            this.DelButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // MakeHzbButton
            // 
            this.MakeHzbButton.Image = ((System.Drawing.Image)(resources.GetObject("MakeHzbButton.Image")));
            this.MakeHzbButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MakeHzbButton.Name = "MakeHzbButton";
            this.MakeHzbButton.Size = new System.Drawing.Size(88, 22);
            this.MakeHzbButton.Text = "生成汇总表";
            this.MakeHzbButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // DataYsbButton
            // 
            this.DataYsbButton.Image = ((System.Drawing.Image)(resources.GetObject("DataYsbButton.Image")));
            this.DataYsbButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DataYsbButton.Name = "DataYsbButton";
            this.DataYsbButton.Size = new System.Drawing.Size(76, 22);
            this.DataYsbButton.Text = "数据自检";
            this.DataYsbButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // PrintButton
            // 
            this.PrintButton.Image = ((System.Drawing.Image)(resources.GetObject("PrintButton.Image")));
            this.PrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new System.Drawing.Size(76, 22);
            this.PrintButton.Text = "打印报表";
            this.PrintButton.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(52, 22);
            this.toolStripButton5.Text = "导出";
            this.toolStripButton5.Click += new System.EventHandler(this.ToolBarButton_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(576, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 212);
            this.splitter1.TabIndex = 12;
            this.splitter1.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader12,
            this.columnHeader2,
            this.columnHeader4});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 25);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(576, 212);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 11;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "申报年月";
            this.columnHeader10.Width = 70;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "免抵退税额合计";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 100;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "免抵税额";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 90;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "应退税额";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader12.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "数据自检状态";
            this.columnHeader2.Width = 90;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "汇总表生成时间";
            this.columnHeader4.Width = 130;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(184, 96);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 237);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(816, 3);
            this.splitter2.TabIndex = 24;
            this.splitter2.TabStop = false;
            // 
            // electronicTaxZssbControl1
            // 
            this.electronicTaxZssbControl1.Address = "";
            this.electronicTaxZssbControl1.AgentUserName = "";
            this.electronicTaxZssbControl1.BsyPassword = "";
            this.electronicTaxZssbControl1.BsyUserName = "";
            this.electronicTaxZssbControl1.cpcode = "";
            this.electronicTaxZssbControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.electronicTaxZssbControl1.Location = new System.Drawing.Point(0, 240);
            this.electronicTaxZssbControl1.Name = "electronicTaxZssbControl1";
            this.electronicTaxZssbControl1.Nsrsbh = "";
            this.electronicTaxZssbControl1.Size = new System.Drawing.Size(816, 189);
            this.electronicTaxZssbControl1.TabIndex = 25;
            // 
            // ConfirmButton
            // 
            this.ConfirmButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.ConfirmButton.Image = ((System.Drawing.Image)(resources.GetObject("ConfirmButton.Image")));
            this.ConfirmButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ConfirmButton.Name = "ConfirmButton";
            this.ConfirmButton.Size = new System.Drawing.Size(88, 22);
            this.ConfirmButton.Text = "正式申报";
            this.ConfirmButton.ButtonClick += new System.EventHandler(this.ConfirmButton_ButtonClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem1.Text = "预约申报";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // ElectronicTaxMdtSbForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 429);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.WmTab);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.electronicTaxZssbControl1);
            this.Name = "ElectronicTaxMdtSbForm";
            this.Text = "电子税务局<生产企业免抵退税申报管理>";
            this.WmTab.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
