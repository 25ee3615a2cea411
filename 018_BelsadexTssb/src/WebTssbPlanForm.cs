/*
 * Lists monthly refund-indicator rows fetched from an online tax service and lets the user edit
 * some cells in place before saving, reporting, voiding or exporting them. MouseDown records which
 * column was hit. Click or SelectedIndexChanged then calls ShowControl, which lays the hidden amt
 * or note box over that cell, and Enter in the box writes the value back into the item. Each
 * toolbar button is dispatched by its caption. The routine it reaches first makes sure a web login
 * exists, then calls the WebTssb object and reloads the list. Each item's Tag holds its source
 * DataRow, which SavePlan reads for year, month and status.
 */
using System;
using Belsadex.Service;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using JalteRel.WinForm;

namespace Belsadex.Tssb
{
    public partial class WebTssbPlanForm : Form
    {
        /// <summary>
        /// Column positions in listView1. The values must follow the order in which the designer
        /// adds the columns, because they index both SubItems and the string array built in
        /// ShowAllPlan.
        /// </summary>
        public enum TableItemIndex
        {
            ss_nd = 0,
            ss_ny = 1,
            sbzt = 2,
            ckxse = 3,
            mdse = 4,
            ytse = 5,
            ckhblv = 6,
            tshblv = 7,
            note = 8
        }
        /// <summary>
        /// 鼠标所点位置
        /// </summary>
        private System.Drawing.Point MousePoint = new System.Drawing.Point(0, 0);

        /// <summary>
        /// 当前单元格列索引
        /// </summary>
        private int ColIndex = 0;
        /// <summary>
        /// 当前单元格行索引
        /// </summary>
        private int RowIndex = 0;

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        private string cpcode = "";

        string WebTssbPage = "";
        string CAPassword = "";

        /// <summary>
        /// ListView排序
        /// </summary>
        ListViewItemCompare sortobj = new ListViewItemCompare();
        WebTssb webObj;
        Belsadex.Common.Server serverobj;
        private VersionType VersionType;
        

        /// <summary>
        /// Builds the web client from the page and CA password and a Server helper keyed by the
        /// taxpayer code. Both are reused by every later call, so login state lasts for the life of
        /// the form.
        /// </summary>
        public WebTssbPlanForm(string cpcode,string webTssbPage, string caPassword, VersionType versionType)
        {
            InitializeComponent();

            this.cpcode = cpcode;
            this.VersionType = versionType;

            WebTssbPage = webTssbPage;
            CAPassword = caPassword;

            webObj = new WebTssb(WebTssbPage, CAPassword);
            serverobj = new Belsadex.Common.Server(cpcode);
        }

        /// <summary>
        /// Returns true when the point falls within 16 pixels of the first item's left edge, and
        /// false for an empty list. Example: rect.X = -10 after a horizontal scroll and point.X = 5
        /// gives 15, so the result is true.
        /// </summary>
        bool IsImage(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return false;
            Rectangle rect = lv.GetItemRect(0, System.Windows.Forms.ItemBoundsPortion.Entire);
            point.X -= rect.X;
            if (point.X > 16)
                return false;
            return true;
        }

        /// <summary>
        /// Shifts X by the first item's left edge so horizontal scrolling is accounted for, then
        /// adds up column widths until X falls before the running total. Example: widths 60, 50, 70
        /// and X = 100 give totals 60 and then 110, so the index is 1. A point past the last column
        /// returns the last index, and an empty list returns 0.
        /// </summary>
        int GetColumnIndex(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return 0;

            int X = 0;
            Rectangle rect = lv.GetItemRect(0, System.Windows.Forms.ItemBoundsPortion.Entire);
            point.X -= rect.X;

            for (int i = 0; i < lv.Columns.Count; i++)
            {
                X += lv.Columns[i].Width;

                if (point.X < X)
                    return i;
            }

            return lv.Columns.Count - 1;
        }

        /// <summary>
        /// The editor's width is the column width plus X and its height is the row height plus Y.
        /// Column 0 gives up 16 pixels to the image area. A selected item is required, because
        /// SelectedItems[0] is read.
        /// </summary>
        Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] columnWidth = new int[lv.Columns.Count];

            for (int i = 0; i < lv.Columns.Count; i++)
                columnWidth[i] = lv.Columns[i].Width;

            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2;
            if (index == 0)
                return new Size(columnWidth[0] + X - 16, rect.Height + Y);
            else
                return new Size(columnWidth[index] + X, rect.Height + Y);
        }

        /// <summary>
        /// The left edge is the row's left plus the widths of all earlier columns plus X, and the
        /// top is the row's top minus 2 plus Y. Example: widths 60, 50, 70, rect.Left = 0, index 2
        /// and X = 2 give 112. For column 0 the box starts 16 pixels further right, past the image
        /// area.
        /// </summary>
        Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] columnWidth = new int[lv.Columns.Count];
            Point point = new Point(0, 0);

            for (int i = 0; i < lv.Columns.Count; i++)
                columnWidth[i] = lv.Columns[i].Width;

            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, System.Windows.Forms.ItemBoundsPortion.Entire);
            rect.Y -= 2;
            if (index == 0)
            {
                return new Point(rect.Left + X + 16, rect.Y + Y);
            }
            else
            {
                for (int i = 0; i < index; i++)
                    point.X += columnWidth[i];
                
                point.X += rect.Left + X;

                point.Y = rect.Y + Y;

                return point;
            }
        }

        /// <summary>
        /// Hides both editors first so that at most one is shown. It then places the editor for
        /// ColIndex, which the last MouseDown set, over the selected row. Rows showing 已上报 are
        /// locked, and columns other than the three amounts and the note get no editor.
        /// </summary>
        void ShowControl()
        {
            amt.Visible = false;
            note.Visible = false;

            if (listView1.SelectedItems.Count > 0)
            {
                listView1.SelectedItems[0].EnsureVisible();
                RowIndex = listView1.SelectedItems[0].Index;

                ListViewItem item = listView1.SelectedItems[0];

                if (item.SubItems[(int)TableItemIndex.sbzt].Text == "已上报")    //已经上报
                    return;

                switch (ColIndex)
                {
                    case (int)TableItemIndex.ckxse:
                    case (int)TableItemIndex.mdse:
                    case (int)TableItemIndex.ytse:
                        amt.Location = GetControlLocation(listView1, ColIndex, 2, 3);
                        amt.Size = GetControlSize(listView1, ColIndex, -3, 0);
                        // Hosting the box inside the ListView makes its location relative to the
                        // list, which matches the coordinates returned by GetItemRect.
                        listView1.Controls.Add(amt);
                        amt.Text = item.SubItems[ColIndex].Text;
                        amt.Visible = true;
                        amt.Focus();
                        break;
                    case (int)TableItemIndex.note:
                        note.Location = GetControlLocation(listView1, ColIndex, 2, 3);
                        note.Size = GetControlSize(listView1, ColIndex, -3, 0);
                        listView1.Controls.Add(note);
                        note.Text = item.SubItems[ColIndex].Text;
                        note.Visible = true;
                        note.Focus();
                        break;
                }
            }
        }

        /// <summary>
        /// 登录网上税局
        /// </summary>
        void LoginWebTssb()
        {
            string CAINFO = "";
            // First tries to restore a session from the cookie header that the Server helper
            // stored. Any error in this stage is swallowed, so control falls through to the full
            // login below.
            try
            {
                //检验是否登录网上税局
                if (!webObj.IsLogin)
                {
                    CAINFO = serverobj.GetCACookieHeader();
                    if (CAINFO != "")
                        webObj.Login(CAINFO);

                    //解决重新登录后出现未知错误，需重新初始化TaskService
                    try
                    {
                        webObj.TaskService("all");
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            //登录网上申报
            if (!webObj.IsLogin)
            {
                // The full login runs only if the cookie attempt left the client logged out. The
                // logged-in taxpayer code must equal this form's cpcode; otherwise the session is
                // closed and the exception names the taxpayer held on the device.
                webObj.Login();

                //判断登录的用户与当前选择的纳税人是否一致
                if (webObj.Cpcode != cpcode)
                {
                    webObj.Logout();

                    string nsrmc = "";
                    string nsrsbh = "";
                    webObj.GetNsrxx(out nsrsbh, out nsrmc);
                    throw new Exception("签名设备与当前企业信息不符。设备中企业信息为：" + nsrsbh + "(" + nsrmc + ")");
                }

                // Stores the new cookie header so the next call can take the cheaper cookie path.
                serverobj.SaveCACookieHeader(webObj.GetCookieHeader());

                try
                {
                    // A TaskService failure is ignored, so a successful login still stands.
                    webObj.TaskService("all");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// 获取所有退税指标
        /// </summary>
        void ShowAllPlan()
        {
            try
            {
                LoginWebTssb();

                // Every column is read with a string cast, so a DBNull or non-string value throws.
                // That error ends up in the message box below.
                DataTable budgets = webObj.GetPlan();

                listView1.Items.Clear();
                listView1.BeginUpdate();

                try
                {
                    foreach (DataRow row in budgets.Rows)
                    {
                        string[] items = new string[listView1.Columns.Count];
                        items[(int)TableItemIndex.ss_nd] = (string)row["ss_nd"];
                        items[(int)TableItemIndex.ss_ny] = (string)row["ss_ny"];
                        // Status "0" shows as not reported, and any other value shows as reported;
                        // ShowControl relies on that text to lock the row.
                        if ((string)row["sbzt"] == "0")
                            items[(int)TableItemIndex.sbzt] = "未上报";
                        else
                            items[(int)TableItemIndex.sbzt] = "已上报";
                        items[(int)TableItemIndex.ckxse] = (string)row["ckxse"];
                        items[(int)TableItemIndex.mdse] = (string)row["mdse"];
                        items[(int)TableItemIndex.ytse] = (string)row["ytse"];
                        items[(int)TableItemIndex.ckhblv] = (string)row["ckhblv"];
                        items[(int)TableItemIndex.tshblv] = (string)row["tshblv"];
                        items[(int)TableItemIndex.note] = (string)row["note"];
                        ListViewItem item = new ListViewItem(items);

                        // The count taken before the add is the new row's zero-based index, so
                        // rows 0, 2, 4 and so on get the WhiteSmoke background.
                        if (listView1.Items.Count % 2 == 0)
                            item.BackColor = Color.WhiteSmoke;

                        // Keeping the DataRow lets SavePlan read year, month and original status
                        // without parsing the displayed text.
                        item.Tag = row;

                        listView1.Items.Add(item);   
                    }
                }
                finally
                {
                    listView1.EndUpdate();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 保存退税指标
        /// </summary>
        void SavePlan()
        {
            try
            {
                LoginWebTssb();

                // Only rows whose loaded status is "0" are sent. Each field goes in its own call
                // keyed by year and month, using the cell text as shown. An exception stops the
                // loop, so rows before it have already been sent.
                foreach (ListViewItem item in listView1.Items)
                {
                    DataRow row = (DataRow)item.Tag;
                    if ((string)row["sbzt"] == "0") //未上报
                    {
                        string ss_nd = "";
                        string ss_ny = "";
                        string ckxse = "";
                        string mdse = "";
                        string ytse = "";
                        string note = "";

                        ss_nd = (string)row["ss_nd"];
                        ss_ny = (string)row["ss_ny"];
                        ckxse = item.SubItems[(int)TableItemIndex.ckxse].Text;
                        mdse = item.SubItems[(int)TableItemIndex.mdse].Text;
                        ytse = item.SubItems[(int)TableItemIndex.ytse].Text;
                        note = item.SubItems[(int)TableItemIndex.note].Text;

                        webObj.SavePlan(ss_nd, ss_ny, "ckxse", ckxse);
                        webObj.SavePlan(ss_nd, ss_ny, "mdse", mdse);
                        webObj.SavePlan(ss_nd, ss_ny, "ytse", ytse);
                        webObj.SavePlan(ss_nd, ss_ny, "note", note);
                    }
                }

                MessageBox.Show(this, "退税指标数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reloads so the list reflects what the server now holds, including new statuses.
                ShowAllPlan();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 退税指标上报
        /// </summary>
        void PlanZssb()
        {
            try
            {
                // An empty list returns without logging in or showing any message.
                if (listView1.Items.Count == 0)
                    return;

                LoginWebTssb();

                // No row or selection is passed, so what gets reported does not depend on the list
                // selection.
                webObj.ZssbPlan();

                MessageBox.Show(this, "退税指标上报成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                ShowAllPlan();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 作废退税指标
        /// </summary>
        void DeleteSb()
        {
            try
            {
                if (MessageBox.Show(this, "确定要作废？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    LoginWebTssb();

                    // As with reporting, no row is passed, so the current selection does not pick
                    // what is voided.
                    webObj.DeletePlan();

                    MessageBox.Show(this, "退税指标作废成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ShowAllPlan();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// 导出指标数据
        /// </summary>
        void Export(ListView listview)
        {
            try
            {
                Common.Server.TableToExcel(listview);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Dispatches on the button caption. Changing a caption in the designer cuts that button
        /// off from its action, and text that matches no case does nothing.
        /// </summary>
        void RunFunction(string functionName)
        {
            switch (functionName)
            {
                case "刷新":
                    ShowAllPlan();
                    break;
                case "保存":
                    SavePlan();
                    break;
                case "作废":
                    DeleteSb();
                    break;
                case "上报":
                    PlanZssb();
                    break;
                case "导出":
                    Export(listView1);
                    break;
            }
        }
        #region 事件
        private void ToolBarButton_Click(object sender, EventArgs e)
        {
            // Every toolbar button shares this handler, so the sender's Text is the only thing
            // that tells them apart.
            RunFunction((sender as ToolStripButton).Text);
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl();
        }

        private void listView1_Click(object sender, EventArgs e)
        {
            ShowControl();
        }

        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            // ColIndex set here is the value ShowControl reads when it positions an editor.
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(listView1, MousePoint);
        }

        private void amt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                try
                {
                    // Parses the text as a double with the current culture and reformats it to two
                    // decimals, so "12.5" becomes "12.50". Text that fails to parse clears the
                    // cell instead of keeping the old value.
                    listView1.SelectedItems[0].SubItems[ColIndex].Text = Convert.ToDouble(amt.Text).ToString("0.00");
                }
                catch
                {
                    listView1.SelectedItems[0].SubItems[ColIndex].Text = "";
                }

                amt.Visible = false;
            }
        }

        private void note_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Always writes to the note column whatever ColIndex holds. The designer caps this
                // box at 10 characters.
                listView1.SelectedItems[0].SubItems[(int)TableItemIndex.note].Text = note.Text;     //备注   
                note.Visible = false;
            }
        }
        #endregion
    }
}
