/*
 * Manages filing batches and their self-check issues against an online tax service, through the
 * session object tssbObj and the local server helper serverobj. The left list (listView1) holds
 * the batches; selecting one clears the issue list and, if that batch's check status reads "自检成功",
 * fetches its issues into WmYdView. Toolbar buttons share one handler that passes the button text
 * to RunFunction, which picks the action. Each remote action first calls LoginElectronicTaxTssb,
 * which reuses a saved cookie header or logs in afresh, and may replace tssbObj. Each action
 * catches its own exceptions and shows them in an error box, so a failed call leaves the lists as
 * they were.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using JalteRel.WinForm;
using Belsadex.Service;
using Belsadex.Common;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxMtsSbForm : Form
    {
        /// <summary>
        /// Stores the account and company details, builds the tax session and the server helper,
        /// then copies the same details onto the embedded electronicTaxZssbControl1 so the form and
        /// the control work with one account.
        /// </summary>
        public ElectronicTaxMtsSbForm(string cpcode, string address, string agentUserName, string nsrsbh, string bsyUserName, string bsyPassword, VersionType versionType)
        {
            // Must run before the assignments to electronicTaxZssbControl1 below, because that
            // control is created here.
            InitializeComponent ();

            this.cpcode = cpcode;
            this.VersionType = versionType;
            this.Address = address;
            this.AgentUserName = agentUserName;
            this.Nsrsbh = nsrsbh;
            this.BsyUserName = bsyUserName;
            this.BsyPassword = bsyPassword;

            // Only the account details are passed in here; logging in waits until
            // LoginElectronicTaxTssb runs before the first remote action.
            tssbObj = new ElectronicTaxTssb(address, agentUserName, nsrsbh, bsyUserName, bsyPassword);
            serverobj = new Belsadex.Common.Server(cpcode);
            electronicTaxZssbControl1.cpcode = cpcode;
            electronicTaxZssbControl1.VersionType = versionType;
            electronicTaxZssbControl1.Address = address;
            electronicTaxZssbControl1.AgentUserName = agentUserName;
            electronicTaxZssbControl1.Nsrsbh = nsrsbh;
            electronicTaxZssbControl1.BsyUserName = bsyUserName;
            electronicTaxZssbControl1.BsyPassword = bsyPassword;
        }
        #region 成员变量

        /// <summary>
        /// 申报服务器操作对象
        /// </summary>
        private Belsadex.Common.Server serverobj;
        /// <summary>
        /// Chooses which credential overloads ResendBgd uses.
        /// </summary>
        private VersionType VersionType;
        /// <summary>
        /// Can be replaced by LoginElectronicTaxTssb when the logged-in company code differs from
        /// cpcode, so always read this field rather than keeping a copy of the reference.
        /// </summary>
        private ElectronicTaxTssb tssbObj;
        /// <summary>
        /// Set by WmYdView_MouseDown and turned into ColIndex there.
        /// </summary>
        private Point MousePoint = new Point(0, 0);
        //当前点击的列
        private int ColIndex = 0;
        /// <summary>
        /// Set by ShowControl to the index of the selected issue row.
        /// </summary>
        private int RowIndex = 0;
        private string cpcode = "";
        private string Address = "";
        private string AgentUserName = "";
        private string Nsrsbh = "";
        private string BsyUserName = "";
        private string BsyPassword = "";
        /// <summary>
        /// One comparer instance serves both list views; each ColumnClick handler attaches it,
        /// sorts, then detaches it, and any state it keeps between clicks is shared between the two
        /// lists.
        /// </summary>
        private ListViewItemCompare sortobj = new ListViewItemCompare();

        #endregion

        /// <summary>
        /// Sets the check mark of every issue row: 1 checks all, 2 inverts each row, 3 clears all;
        /// any other value leaves the rows as they are.
        /// </summary>
        private void SelectItem(int type)
        {
            foreach (ListViewItem item in WmYdView.Items)
            {
                switch (type)
                {
                    case 1:
                        item.Checked = true;
                        break;
                    case 2:
                        item.Checked = !item.Checked;
                        break;
                    case 3:
                        item.Checked = false;
                        break;
                }
            }
        }

        private void Add()
        {
            // Opens the upload dialog for the Wm company type with this form's account details.
            ElectronicTaxTssbUploadForm dialog = new ElectronicTaxTssbUploadForm(QylxEnum.Wm, cpcode, Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
            // The batch list is reloaded only when the dialog returns OK; Cancel leaves it
            // untouched.
            if (dialog.ShowDialog(this) == DialogResult.OK)
                this.ShowSbList();
        }
        /// <summary>
        /// Voids the selected batch after the user confirms. Nothing happens when no batch is
        /// selected, or when the batch's status is "自检中"; in that case no message is shown either.
        /// </summary>
        private void DeleteSb()
        {
            try
            {
                if (listView1.SelectedItems.Count == 0)
                    return;
                if (MessageBox.Show(this, "确定要作废？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult .Yes )
                {
                    // The Tag holds the DataRow that ShowSbList attached to the item.
                    DataRow rw = (DataRow)listView1.SelectedItems[0].Tag;
                    if ((string)rw["sjzjztMc"] != "自检中")
                    {
                        LoginElectronicTaxTssb();
                        tssbObj.DeleteMtsTssb((string)rw["sb_ym"], (string)rw["sb_pc"]);
                        // Only the local row is removed and the list is not reloaded. The issue
                        // list is cleared because its rows belonged to the voided batch.
                        listView1.SelectedItems[0].Remove();
                        WmYdView.Items.Clear();
                        MessageBox.Show(this, "申报数据作废成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region 电子税务局申报相关函数

        /// <summary>
        /// 登陆电子税务局
        /// </summary>
        private void LoginElectronicTaxTssb()
        {
            // Logs in in two stages. First, if the session is not logged in, it tries the cookie
            // header saved through serverobj. Every failure in this stage is swallowed, so a stale
            // cookie simply falls through to the second stage, a full login.
            string cookieHeader = "";
            try
            {
                if (tssbObj.IsLogin == false)
                {
                    cookieHeader = serverobj.GetTssbCookieHeader(TssbCookieType.wmbw);
                    // An empty saved header skips the cookie login, which leaves IsLogin as it was
                    // for the check further down.
                    if (cookieHeader != "")
                        tssbObj.Login(cookieHeader);
                    // A cookie that logs into another company is discarded by rebuilding the
                    // session. This leaves it logged out, so the full login below runs.
                    if (tssbObj.Cpcode != cpcode)
                        tssbObj = new ElectronicTaxTssb(this.Address, this.AgentUserName, this.Nsrsbh, this.BsyUserName, this.BsyPassword);
                    else
                    {
                        try
                        {
                            // Called after a cookie login that matched the company; any error it
                            // throws is ignored.
                            tssbObj.TaskService("all");
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {

            }
            // Reached when the cookie stage did not produce a logged-in session.
            if (tssbObj.IsLogin == false)
            {
                tssbObj.Login();
                // A full login into the wrong company rebuilds the session, so the next call
                // starts clean, and then throws with the logged-in name and code. The caller shows
                // that message in its error box.
                if (tssbObj.Cpcode != cpcode)
                {
                    string message = "用户配置的登录信息与当前企业信息不符。登录企业信息为：" + tssbObj.Cpname + "(" + tssbObj.Cpcode + ")";
                    tssbObj = new ElectronicTaxTssb(this.Address, this.AgentUserName, this.Nsrsbh, this.BsyUserName, this.BsyPassword);
                    throw new Exception(message);
                }
                // The cookie is saved only after the company check passes, so the next cookie
                // stage reuses a session for the right company.
                serverobj.SaveTssbCookieHeader(tssbObj.GetCookieHeader(), TssbCookieType.wmbw);
                try
                {
                    tssbObj.TaskService("all");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 显示企业外贸免退税生成表套表列表
        /// </summary>
        private void ShowSbList()
        {
            try
            {
                // The remote list is fetched before the items are cleared, so a failed login or
                // fetch keeps the old rows on screen.
                LoginElectronicTaxTssb();
                DataTable resultTable = tssbObj.GetMtsTssbList();
                listView1.Items.Clear();
                listView1.BeginUpdate();
                foreach (DataRow rw in resultTable.Rows)
                {
                    // The array is sized to the five columns and filled in column order:
                    // year-month, batch, refund total, check status name and check time.
                    string[] values = new string[listView1.Columns.Count];
                    values[0] = (string)rw["sb_ym"];
                    values[1] = (string)rw["sb_pc"];
                    // The total is formatted to two decimals, for example 1234.5 becomes
                    // "1234.50". A DBNull cell makes Convert.ToDecimal throw, which ends in the
                    // error box.
                    values[2] = Convert.ToDecimal(rw["ytse"]).ToString("0.00");
                    values[3] = (string)rw["sjzjztMc"];
                    values[4] = (string )rw["sjzjsj"];
                    ListViewItem item = new ListViewItem(values);
                    // Shading is based on the count before the add, so rows 0, 2, 4 and so on get
                    // WhiteSmoke.
                    if (listView1.Items.Count % 2 == 0)
                        item.BackColor = Color.WhiteSmoke;
                    // Other actions (void, self-check, print, submit) read the batch fields back
                    // from this DataRow.
                    item.Tag = rw;
                    listView1.Items.Add(item);
                }
                listView1.EndUpdate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 数据自检
        /// </summary>
        private void DataCheck()
        {
            try
            {
                if (listView1.SelectedItems.Count == 0)
                    return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 疑点相关函数

        /// <summary>
        /// 判断疑点对应的控件是否显示
        /// </summary>
        /// <param name="lv">控件ListView</param>
        /// <param name="point">列的位置</param>
        /// <returns></returns>
        private bool IsImage(ListView lv, Point point)
        {
            // Returns true when the point lies within 16 pixels to the right of the first row's
            // left edge. The edge is taken from WmYdView's first row. For example, point.X 40 with
            // rect.X 30 gives an offset of 10, so the result is true. An empty list returns false.
            if (lv.Items.Count == 0)
                return false;
            else
            {
                Rectangle rect = this.WmYdView.GetItemRect(0, ItemBoundsPortion.Entire);
                point.X -= rect.X;
                if (point.X > 16)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// 取得当前点内的列的索引
        /// </summary>
        /// <param name="lv">控件ListView</param>
        /// <param name="point">点位置</param>
        /// <returns></returns>
        private int GetColumnIndex(ListView lv, Point point)
        {
            // Maps a horizontal position to a column by adding up column widths. An empty list
            // gives 0.
            if (lv.Items.Count == 0)
                return 0;
            else
            {
                int width = 0;
                Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
                // rect.X is the row's left edge in client coordinates, so subtracting it makes X
                // relative to the first column even when the row is scrolled sideways.
                point.X -= rect.X;
                for (int i = 0; i < lv.Columns.Count; i++)
                {
                    // Example with widths 195, 80, 50 and X = 250: the running total is 195 (not
                    // above 250), then 275 (above 250), so the result is column 1.
                    width = (int)(width + lv.Columns[i].Width);
                    if (point.X < width)
                        return i;
                }
                // A point past the last column maps to the last column.
                return (lv.Columns.Count - 1);
            }
        }

        /// <summary>
        /// 取得当前行当前列的大小
        /// </summary>
        /// <param name="lv">ListView控件</param>
        /// <param name="index">当前列数</param>
        /// <param name="X">X坐标偏移量</param>
        /// <param name="Y">Y坐标偏移量</param>
        /// <returns></returns>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            // Width is the column width plus X and height is the row height plus Y. A row must be
            // selected, because SelectedItems[0] throws otherwise. For example, ShowControl passes
            // -3 and 0, so an 80-wide column gives a width of 77.
            int[] Width = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++)
                Width[i] = lv.Columns[i].Width;
            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2;
            return new Size((int)(Width[index] + X), (int)(rect.Height + Y));
        }

        /// <summary>
        /// 取得当前行当前列的经纬
        /// </summary>
        /// <param name="lv">ListView控件</param>
        /// <param name="index">当前列数</param>
        /// <param name="X">X坐标偏移量</param>
        /// <param name="Y">Y坐标偏移量</param>
        /// <returns></returns>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            // X is the row's left edge plus the widths of all columns before index, plus the X
            // offset. Y is the row top minus 2, plus the Y offset. Example: index 2, widths 195
            // and 80, left 0 and offset 2 give X = 277. A row must be selected.
            int[] Width = new int[lv.Columns.Count];
            Point p = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++)
                Width[i] = lv.Columns[i].Width;
            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2;
            // Index 0 has no preceding widths to add, so the result matches the loop's result for
            // an empty sum.
            if (index == 0)
            {
                return new Point(rect.Left + X, rect.Y + Y);
            }
            else
            {
                for (int i = 0; i < index; i++)
                    p.X += Width[i];
                p.X += rect.Left + X;
                p.Y = rect.Y + Y;
                return p;
            }
        }

        /// <summary>
        /// 显示编辑控件
        /// </summary>
        private void ShowControl()
        {
            // The box is hidden first, so when nothing is selected (for example after the list is
            // cleared) no stale overlay stays visible.
            this.yd_content.Visible = false;
            if (WmYdView.SelectedItems.Count > 0)
            {
                this.WmYdView.SelectedItems[0].EnsureVisible();
                RowIndex = WmYdView.SelectedItems[0].Index;
                // ColIndex comes from the last mouse press; after a keyboard selection it still
                // holds the column that was pressed last.
                this.yd_content.Location = this.GetControlLocation(WmYdView, ColIndex, 2, 3);
                this.yd_content.Size = this.GetControlSize(WmYdView, ColIndex, -3, 0);
                // Adding the box to WmYdView's controls moves it off tabPage3. Its Location is
                // then read relative to the list, which matches the coordinates GetControlLocation
                // returns.
                this.WmYdView.Controls.Add(yd_content);
                // The text box is read-only, so it shows the cell text but never writes changes
                // back to the row.
                this.yd_content.Text = this.WmYdView.SelectedItems[0].SubItems[ColIndex].Text;
                this.yd_content.Visible = true;
                this.yd_content.Focus();
            }
        }

        /// <summary>
        /// 显示疑点
        /// </summary>
        private void ShowShyd()
        {
            // Loads the self-check issues of the selected batch into WmYdView. When no batch is
            // selected, or its status is not "自检成功", the list is left as it is.
            try
            {
                // The status is read from the displayed text of column 3, not from the DataRow.
                if (listView1.SelectedItems.Count > 0 && listView1.SelectedItems[0].SubItems[3].Text == "自检成功")
                {
                    string sb_ym = "";
                    string sb_pc = "";
                    sb_ym = listView1.SelectedItems[0].SubItems[0].Text;
                    sb_pc = listView1.SelectedItems[0].SubItems[1].Text;
                    LoginElectronicTaxTssb();
                    DataTable resultTable = tssbObj.GetMtsTssbShyd(sb_ym, sb_pc);
                    WmYdView.Items.Clear();
                    // The raw table is kept in Tag; ExportShydReport builds its report from it.
                    WmYdView.Tag = resultTable;

                    var ds = (DataSet)null;
                    // The full batch data is fetched only when issues exist. When there are none,
                    // ds stays null and the loop below never runs, so the lookups never touch it.
                    if (resultTable.Rows.Count > 0)
                        ds = tssbObj.GetMtsTssb(sb_ym, sb_pc);

                    WmYdView.BeginUpdate();
                    foreach (DataRow rw in resultTable.Rows)
                    {
                        string[] values = new string[WmYdView.Columns.Count];
                        values[0] = (string)rw["err_obj"];
                        values[1] = (string)rw["sb_ym"];
                        values[2] = (string)rw["sb_pc"];
                        // A missing link number is filled from the batch tables by matching sb_no.
                        // The three keyword checks are independent: an err_obj that contains
                        // several keywords runs several lookups, and each later match overwrites
                        // the earlier one.
                        if ((string)rw["ldlp_no"] == "")
                        {
                            if ((rw["err_obj"] as string).IndexOf("进货明细") >= 0)
                            {
                                // Rows about purchase details (进货明细) are looked up in table 1. For
                                // example, sb_no "5" selects the rows with sb_no='5', and the
                                // first match supplies ldlp_no.
                                var drs = ds.Tables[1].Select("sb_no='" + (string)rw["sb_no"] + "'");
                                if (drs.Length > 0)
                                    rw["ldlp_no"] = drs[0]["ldlp_no"];
                            }
                            if ((rw["err_obj"] as string).IndexOf("出口明细") >= 0)
                            {
                                // Rows about export details (出口明细) are looked up in table 2.
                                var drs = ds.Tables[2].Select("sb_no='" + (string)rw["sb_no"] + "'");
                                if (drs.Length > 0)
                                    rw["ldlp_no"] = drs[0]["ldlp_no"];
                            }
                            // Rows about receipts (收汇) are found in table 3 first, then traced to
                            // an export detail in table 2 to get its link number.
                            if ((rw["err_obj"] as string).IndexOf("收汇") >= 0)
                            {
                                var drs2 = ds.Tables[3].Select("sb_no='" + (string)rw["sb_no"] + "'");
                                if (drs2.Length > 0)
                                {
                                    DataRow[] drs;
                                    // bgd_no is used when present; only a blank bgd_no falls back
                                    // to dlzm_no.
                                    if ((string)drs2[0]["bgd_no"] != "")
                                        drs = ds.Tables[2].Select("bgd_no='" + (string)drs2[0]["bgd_no"] + "'");
                                    else
                                        drs = ds.Tables[2].Select("dlzm_no='" + (string)drs2[0]["dlzm_no"] + "'");
                                    if (drs.Length > 0)
                                        rw["ldlp_no"] = drs[0]["ldlp_no"];
                                }
                            }
                        }
                        // This is read after the fill above, so a link number found in the lookups
                        // appears in the "关联号" column. It is also written into the row stored in
                        // Tag.
                        values[3] = (string)rw["ldlp_no"];
                        values[4] = (string)rw["sb_no"];
                        values[5] = (string)rw["ydcode"];
                        values[6] = (string)rw["err_lev"];
                        values[7] = (string)rw["err_msg"];
                        values[8] = (string)rw["pass_flag"];


                        ListViewItem item = new ListViewItem(values);
                        if (WmYdView.Items.Count % 2 == 0)
                            item.BackColor = Color.WhiteSmoke;
                        item.Tag = rw;
                        WmYdView.Items.Add(item);
                    }
                    WmYdView.EndUpdate();
                    // The message is shown after the list is rebuilt, so an empty result still
                    // clears the earlier issues.
                    if (resultTable.Rows.Count == 0)
                        MessageBox.Show(this, "本次自检无疑点！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 报关单补发
        /// </summary>
        private void ResendBgd()
        {
            // Collects numbers for reissue from the issue rows and opens BgdResendForm with
            // credentials that depend on the version.
            try
            {
                string username = "";
                string passwd = "";
                string capwd = "";
                // The Cfg and Wm versions read the credentials stored for Server.AgentQyxx; every
                // other version uses the overloads without arguments.
                if (this.VersionType == VersionType.Cfg || this.VersionType == VersionType.Wm)
                {
                    username = serverobj.GetChinaPortUserName(Belsadex.Common.Server.AgentQyxx);
                    passwd = serverobj.GetChinaPortPassword(Belsadex.Common.Server.AgentQyxx);
                    capwd = serverobj.GetChinaPortCAPassword(Belsadex.Common.Server.AgentQyxx);
                }
                else
                {
                    username = serverobj.GetChinaPortUserName();
                    passwd = serverobj.GetChinaPortPassword();
                    capwd = serverobj.GetChinaPortCAPassword();
                }
                BgdResendForm frm = new BgdResendForm(cpcode, username, passwd, capwd);
                // Takes the first run of 18 digits in the message. A run of 20 digits yields its
                // first 18 digits, and a message with no such run adds nothing.
                Regex regex = new Regex(@"\d{18}");
                Match match;
                // Every issue row is scanned, whatever is selected or checked. Only rows with
                // ydcode "A0017" count.
                foreach (ListViewItem item in WmYdView.Items)
                {
                    if ((string)(item.Tag as DataRow)["ydcode"] == "A0017")
                    {
                        match = regex.Match((string)(item.Tag as DataRow)["err_msg"]);
                        if (match.Success)
                            frm.AddBgdItem(match.Value);
                    }
                }
                // The dialog opens even when no number was collected.
                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 工具栏函数

        /// <summary>
        /// 数据自检
        /// </summary>
        private void DataYs()
        {
            // Submits a self-check for the selected batch after the user confirms. Only the
            // statuses "未自检", "自检失败" and "自检成功" are sent; other statuses do nothing, without a
            // message.
            try
            {
                if (listView1.SelectedItems.Count == 0)
                    return;
                if (MessageBox.Show(this, "确定要提交数据自检？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow rw = (DataRow)listView1.SelectedItems[0].Tag;
                    if ((string)rw["sjzjztMc"] == "未自检" || (string)rw["sjzjztMc"] == "自检失败" || (string)rw["sjzjztMc"]=="自检成功")
                    {
                        LoginElectronicTaxTssb();
                        // ytse is unboxed directly, so the column must hold a decimal; any other
                        // numeric type throws InvalidCastException, which ends in the error box.
                        bool result = tssbObj.DataCheckMtsTssb((string)rw["sb_ym"], (string)rw["sb_pc"], (decimal)rw["ytse"]);
                        // On success the row is removed locally instead of being updated, so its
                        // new status appears only after a refresh. A false result shows nothing.
                        if (result == true)
                        {
                            listView1.SelectedItems[0].Remove();
                            WmYdView.Items.Clear();
                            MessageBox.Show(this, "数据自检提交成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 打印报表
        /// </summary>
        private void PrintReport()
        {
            try
            {
                if (listView1.SelectedItems.Count == 0)
                    return;
                DataRow rw = (DataRow)listView1.SelectedItems[0].Tag;
                LoginElectronicTaxTssb();
                // Asks for the report list of the selected batch using a fixed report code and two
                // empty arguments.
                DataTable resultTable = tssbObj.GetReportList("SXN022002301", (string)rw["sb_ym"], (string)rw["sb_pc"], "", "");
                // The report form gets the same logged-in session object.
                ElectronicTaxReportForm frm = new ElectronicTaxReportForm(resultTable, tssbObj);
                frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 正式申报
        /// </summary>
        private void DataZssb()
        {
            // Submits the selected batch for final filing after the user confirms. Only batches
            // whose status is "自检成功" are sent.
            try
            {
                if (listView1.SelectedItems.Count == 0)
                    return;
                if (MessageBox.Show(this, "确定要提交正式申报？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow rw = (DataRow)listView1.SelectedItems[0].Tag;
                    if ((string)rw["sjzjztMc"] == "自检成功")
                    {
                        LoginElectronicTaxTssb();
                        JArray jsonArray;
                        // The last argument is passed as false.
                        bool result = tssbObj.SubmitMtsTssb((string)rw["sb_ym"], (string)rw["sb_pc"], (decimal)rw["ytse"], out jsonArray, false);
                        // On success the batch row is removed locally and the issue list is
                        // cleared, the same way as in DataYs.
                        if (result == true)
                        {
                            listView1.SelectedItems[0].Remove();
                            WmYdView.Items.Clear();
                            MessageBox.Show(this, "正式申报提交成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 预约正式申报
        /// </summary>
        private void DataZssbCasb()
        {
            // The warning is asked before the selection check, so the user sees it even when no
            // batch is selected.
            string MessageStr = "在提交预约申报前，请确保您已对所有的预审疑点进行处理，\r\n否则将导致无法进行正式申报确认。";
            if (MessageBox.Show (this, MessageStr, "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            try
            {
                if (listView1.SelectedItems.Count == 0)
                    return;
                string sb_ym = "";
                string sb_pc = "";
                // Year-month and batch are read from the displayed cells, not from the DataRow.
                sb_ym = listView1.SelectedItems[0].SubItems[0].Text;
                sb_pc = listView1.SelectedItems[0].SubItems[1].Text;

                CasbEditForm frm = new CasbEditForm(sb_ym, sb_pc);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // The schedule is stored through serverobj with 0 and the date chosen in the
                    // dialog; no online login happens here.
                    serverobj.SaveCasb(sb_ym, sb_pc, 0, frm.sb_date);
                    MessageBox.Show(this, "预约正式申报提交成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="listview"></param>
        private void Export(ListView listview)
        {
            try
            {
                // Hands the whole list view to the helper; columns and rows are taken as
                // displayed.
                Belsadex.Common.Server.TableToExcel(listview);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 导出企业外贸免退税生成表套表疑点
        /// </summary>
        private void ExportShydReport()
        {
            try
            {
                // An empty issue list exports nothing and shows no message.
                if (WmYdView.Items.Count > 0)
                {
                    string reportpath = Application.StartupPath;
                    // Adds a trailing backslash so the relative report path below joins onto the
                    // startup directory.
                    if (!reportpath.EndsWith("\\"))
                        reportpath += "\\";
                    reportpath = reportpath + @"Reports\wmshyd.XML";
                    DataSet ds = new DataSet();
                    // Company details fill the second table. Rows[0] must exist, and its sb_ym and
                    // sb_pc are overwritten with the first issue's values.
                    DataTable cpinfotable = this.serverobj.GetTssbCpinfo(this.cpcode);
                    cpinfotable.Rows[0]["sb_ym"] = (WmYdView.Tag as DataTable).Rows[0]["sb_ym"];
                    cpinfotable.Rows[0]["sb_pc"] = (WmYdView.Tag as DataTable).Rows[0]["sb_pc"];
                    // A copy is added because a DataTable can belong to only one DataSet. Adding
                    // the table held in Tag would fail if it already had one.
                    ds.Tables.Add((WmYdView.Tag as DataTable).Copy());
                    ds.Tables.Add(cpinfotable);
                    JalteRel.Excel2003.ExcelReport.Report report = new JalteRel.Excel2003.ExcelReport.Report(reportpath);
                    report.DataSource = ds;
                    JalteRel.Excel2003.ExcelReport.ReportFactory form = new JalteRel.Excel2003.ExcelReport.ReportFactory(report);
                    form.Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //保存文件
        private void SaveShydFile(string destFileName, Stream sourceStream)
        {
            // destFileName needs a directory part: an empty result from GetDirectoryName makes
            // CreateDirectory throw.
            string dirpath = Path.GetDirectoryName(destFileName);
            if (!Directory.Exists(dirpath))
                Directory.CreateDirectory(dirpath);

            // FileMode.Create overwrites an existing file.
            using (FileStream fileStream = new FileStream(destFileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                byte[] bts = new byte[4096];
                int readn1 = 0;
                long length1 = 0;
                // Copies in 4096-byte chunks until Read returns 0. Only the bytes actually read
                // are written, so a short final chunk is written correctly.
                while ((readn1 = sourceStream.Read(bts, 0, 4096)) > 0)
                {
                    fileStream.Write(bts, 0, readn1);
                    length1 = fileStream.Length;
                }
                fileStream.Close();
                // The source stream is closed here as well, so the caller must not use it
                // afterwards.
                sourceStream.Close();
            }
        }

        #endregion

        #region 事件函数

        /// <summary>
        /// 事件函数
        /// </summary>
        /// <param name="functionName"></param>
        private void RunFunction(string functionName)
        {
            // Dispatches on the button's display text, so each case must match the designer's Text
            // exactly. Renaming a button silently breaks its action, and unknown text does
            // nothing.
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
                case "导出":
                    this.Export(this.listView1);
                    break;
                default:
                    break;
            }
        }


        private void ToolBarButton_Click(object sender, EventArgs e)
        {
            // Only ToolStripButton items are wired to this handler. ConfirmButton (a split button)
            // and its menu item pass fixed names through their own handlers.
            RunFunction((sender as ToolStripButton ).Text );
        }


        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The issue list and label are cleared first, so a selection that becomes empty leaves
            // an empty issue pane.
            WmYdView.Items.Clear();
            ympcLabel.Text = "";
            if (listView1.SelectedItems.Count > 0)
            {
                string sb_ym = "";
                string sb_pc = "";
                DataRow rw = (DataRow)listView1.SelectedItems[0].Tag;
                sb_ym = listView1.SelectedItems[0].SubItems[0].Text;
                sb_pc = listView1.SelectedItems[0].SubItems[1].Text;
                // Shows the selected year-month and batch above the issue list.
                ympcLabel.Text = "申报年月：" + sb_ym + "　批次：" + sb_pc;
                // Each selection change calls the remote service through ShowShyd.
                ShowShyd();
            }
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Assigning the sorter already sorts the list. The sorter is removed after the sort,
            // so rows added later by ShowSbList stay in the order they arrive.
            this.listView1.ListViewItemSorter = this.sortobj;
            switch (e.Column)
            {
                // Column 2, the refund total, is compared as a price; the other columns are
                // compared as text.
                case 2:
                    this.sortobj.CompareType = ListViewItemCompareType.Price;
                    break;
                default:
                    this.sortobj.CompareType = ListViewItemCompareType.Text;
                    break;
            }
            this.sortobj.ConvertSortType();
            this.sortobj.ColumnIndex = e.Column;
            this.listView1.Sort();
            // Sorting moves rows, so the alternating shading is applied again by new position.
            for (int i = 0; i < this.listView1.Items.Count; i++)
            {
                if (i % 2 == 0)
                    this.listView1.Items[i].BackColor = Color.WhiteSmoke;
                else
                    this.listView1.Items[i].BackColor = Color.White;
            }
            this.listView1.ListViewItemSorter = null;
        }

        private void WmYdView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Same steps as listView1_ColumnClick, but every issue column is compared as text.
            this.WmYdView.ListViewItemSorter = this.sortobj;
            this.sortobj.CompareType = ListViewItemCompareType.Text;
            this.sortobj.ConvertSortType();
            this.sortobj.ColumnIndex = e.Column;
            this.WmYdView.Sort();
            for (int i = 0; i < this.WmYdView.Items.Count; i++)
            {
                if (i % 2 == 0)
                    this.WmYdView.Items[i].BackColor = Color.WhiteSmoke;
                else
                    this.WmYdView.Items[i].BackColor = Color.White;
            }
            this.WmYdView.ListViewItemSorter = null;
        }

        private void YdTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            WmYdView.Items.Clear();
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.RunFunction("预约申报");
        }

        /// <summary>
        /// The main part of the split button does the final filing; its drop-down item schedules it
        /// instead.
        /// </summary>
        private void ConfirmButton_ButtonClick(object sender, EventArgs e)
        {
            this.RunFunction("正式申报");
        }

        private void WmYdView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowControl();
        }

        private void WmYdView_MouseDown(object sender, MouseEventArgs e)
        {
            // Records where the press happened, so the next ShowControl call places the overlay
            // over the column that was clicked.
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = this.GetColumnIndex(WmYdView, MousePoint);
        }

        private void WmYdView_Click(object sender, EventArgs e)
        {
            this.ShowControl();
        }

        #endregion
    }
}
