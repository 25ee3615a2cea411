/*
 * Lists filed items from the electronic tax service for a chosen date range and runs follow-up
 * actions on the selected row. The host sets cpcode and the login properties, then calls
 * ShowZssbList. Every toolbar button and menu item routes through RunFunction by its Text, which
 * checks cpcode, creates serverobj if needed, and dispatches. Actions that reach the service call
 * LoginElectronicTaxTssb first, which reuses or rebuilds the shared tssbObj session. Each list
 * item's Tag holds its source DataRow, and both InitContextMenu and the actions read their field
 * values from it.
 */
using System;
using Belsadex.Service;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public partial class ElectronicTaxZssbControl : UserControl
    {
        #region 成员变量

        /// <summary>
        /// Must be non-empty before any action runs, and it is compared with tssbObj.Cpcode to
        /// detect a login that landed on another company.
        /// </summary>
        public string cpcode { get; set; }
        /// <summary>
        /// These four values and BsyPassword are passed unchanged to every ElectronicTaxTssb
        /// constructor call in this class.
        /// </summary>
        public string Address { get; set; }
        public string AgentUserName { get; set; }
        public string Nsrsbh { get; set; }
        public string BsyUserName { get; set; }
        public string BsyPassword { get; set; }
        public VersionType VersionType = default(VersionType);

        /// <summary>
        /// Created lazily from cpcode by RunFunction or LoginElectronicTaxTssb, and not recreated
        /// when cpcode changes afterwards.
        /// </summary>
        Server serverobj;
        /// <summary>
        /// Session shared by all actions; it is set to a new object whenever the logged-in company
        /// differs from cpcode.
        /// </summary>
        ElectronicTaxTssb tssbObj;

        #endregion

        #region 构造函数

        public ElectronicTaxZssbControl()
        {
            InitializeComponent();
            // Empty strings rather than null let RunFunction's cpcode == "" check catch a control
            // whose company was never set.
            this.cpcode = "";
            this.Address = "";
            this.AgentUserName = "";
            this.Nsrsbh = "";
            this.BsyUserName = "";
            this.BsyPassword = "";
            // The default range runs from 30 days before today to today, both truncated to
            // midnight by Date.
            SbStartDate.Value = DateTime.Now.AddDays(-30).Date;
            SbEndDate.Value = DateTime.Now.Date;
        }

        #endregion

        #region 菜单

        /// <summary>
        /// Rebuilds menu visibility for the selected row: everything is hidden first, then the
        /// codes in the row's operateCols JSON array and its swsxDm and sxblztDm values switch
        /// items back on. With no selection every item, including qychsbMenuItem, stays hidden.
        /// </summary>
        private void InitContextMenu()
        {
            foreach (ToolStripItem item in this.contextMenuStrip1.Items)
                item.Visible = false;
            // Tag "" makes RunFunction print via PrintYtsReport; "sqbxz" switches it to
            // PrintReport.
            reportMenuItem.Tag = "";
            if (listView2.SelectedItems.Count > 0)
            {
                DataRow row = (DataRow)listView2.SelectedItems[0].Tag;
                JArray operateCols = JArray.Parse((string)row["operateCols"]);
                for (int i = 0; i < operateCols.Count; i++)
                {
                    switch (operateCols[i].Value<string>())
                    {
                        // This code shows no item of its own; it only chooses the print path.
                        case "sqbxz":
                            reportMenuItem.Tag = "sqbxz";
                            continue;
                        case "sjhy":
                            if ((string)row["swsxDm"] == "SXN022002201" || (string)row["swsxDm"] == "SXN022002301")
                                this.contextMenuStrip1.Items[operateCols[i].Value<string>() + "MenuItem"].Visible = true;
                            break;
                        case "jdxq":
                            // jdxqMenuItem and the separator always appear for this code, while
                            // the notice item appears only for the two swsxDm codes; codes not
                            // listed here change nothing.
                            if ((string)row["swsxDm"] == "SXN022002201" || (string)row["swsxDm"] == "SXN022002301")
                                tzdMenuItem.Visible = true;
                            this.contextMenuStrip1.Items[operateCols[i].Value<string>() + "MenuItem"].Visible = true;
                            reportSeparator.Visible = true;
                            continue;
                    }
                    
                }
                // Status "205" keeps the print, directory and withdrawal items hidden even for the
                // two matching swsxDm codes.
                if ((string)row["sxblztDm"] != "205" && ((string)row["swsxDm"] == "SXN022002201" || (string)row["swsxDm"] == "SXN022002301"))
                {
                    reportMenuItem.Visible = true;
                    badzMenuItem.Visible = true;
                    reportSeparator.Visible = true;
                    toolStripSeparator1.Visible = true;
                    qychsbMenuItem.Visible = true;
                }
            }
        }

        #endregion

        #region 执行申报

        /// <summary>
        /// Reuses a stored cookie when possible and falls back to a full credential login, leaving
        /// tssbObj logged in for cpcode or throwing.
        /// </summary>
        private void LoginElectronicTaxTssb()
        {
            string cookie = "";

            if (serverobj == null)
                serverobj = new Server(cpcode);

            try
            {
                if (tssbObj == null)
                    tssbObj = new ElectronicTaxTssb(Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
                if (!tssbObj.IsLogin)
                {
                    cookie = serverobj.GetTssbCookieHeader(TssbCookieType.电子税务局);
                    // An empty stored cookie skips the cookie login, so the full login below runs.
                    if (cookie != "")
                        tssbObj.Login(cookie);
                    // A cookie session for another company is discarded, leaving a fresh object
                    // that is not logged in, so the check below performs a full login.
                    if (tssbObj.Cpcode != cpcode)
                        tssbObj = new ElectronicTaxTssb(Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
                    else
                    {
                        try
                        {
                            // Called after a successful cookie login; its failures are ignored.
                            tssbObj.TaskService("all");
                        }
                        catch { }
                    }
                }
            }
            catch { }

            // Any exception in the block above is discarded and control reaches this check;
            // IsLogin alone decides whether a full login is needed.
            if (!tssbObj.IsLogin)
            {
                tssbObj.Login();
                if (tssbObj.Cpcode != cpcode)
                {
                    // The message is built before tssbObj is replaced, so it still carries the
                    // wrongly logged-in company's name and code.
                    string message = "用户配置的登录信息与当前企业信息不符。登录企业信息为：" + tssbObj.Cpname + "(" + tssbObj.Cpcode + ")";
                    // Resetting the session before throwing makes the next call start a clean
                    // login instead of reusing the wrong company.
                    tssbObj = new ElectronicTaxTssb(Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
                    throw new Exception(message);
                }
                // Stores the new cookie so a later login can try the cookie path first.
                serverobj.SaveTssbCookieHeader(tssbObj.GetCookieHeader(), TssbCookieType.电子税务局);
                try { tssbObj.TaskService("all"); }
                catch { }
            }
        }

        /// <summary>
        /// Logs in, fetches rows for the picker range, and rebuilds listView2. The fetch runs
        /// before Clear, so a failed fetch leaves the old rows in place and shows the error.
        /// </summary>
        public void ShowZssbList()
        {
            try
            {
                LoginElectronicTaxTssb();
                
                DataTable mainTable = tssbObj.GetZssbList(SbStartDate.Value.Date, SbEndDate.Value.Date);
                listView2.Items.Clear();
                listView2.BeginUpdate();
                foreach (DataRow row in mainTable.Rows)
                {
                    // The array is sized to the column count, and its slots follow the column
                    // order set in the designer.
                    string[] item = new string[listView2.Columns.Count];
                    item[0] = (string)row["swsxMc"];
                    item[1] = (string)row["sqrq"];
                    item[2] = (string)row["sb_ym"];
                    item[3] = (string)row["sb_pc"];
                    item[4] = (string)row["sxblztMc"];
                    // An sblx value other than "1", "2" or "3" leaves item[5] null, which shows as
                    // an empty cell.
                    switch ((string)row["sblx"])
                    {
                        case "1":
                            item[5] = "电子税务局";
                            break;
                        case "2":
                            item[5] = "电子税务局-离线申报";
                            break;
                        case "3":
                            item[5] = "其他";
                            break;
                    }
                    item[6] = (string)row["ycxxms"];
                    ListViewItem aItem = new ListViewItem(item);
                    // Count is read before the add, so rows 0, 2, 4 and so on are shaded.
                    if (listView2.Items.Count % 2 == 0)
                        aItem.BackColor = Color.WhiteSmoke;
                    aItem.Tag = row;
                    listView2.Items.Add(aItem);
                }
                listView2.EndUpdate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
       
        /// <summary>
        /// Opens the notice form from the row's fields without logging in to the service.
        /// </summary>
        private void PrintTzd()
        {
            try
            {
                if (listView2.SelectedItems.Count == 0) return;
                DataRow row = (DataRow)listView2.SelectedItems[0].Tag;
                PrintTzdForm form = new PrintTzdForm(cpcode, VersionType, (string)row["sb_ym"], (string)row["sb_pc"], (string)row["lcslid"], (string)row["swsxDm"], (string)row["sxblztDm"]);
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the directory form using only cpcode, the row's period and batch, and VersionType.
        /// </summary>
        private void PrintDzba()
        {
            try
            {
                if (listView2.SelectedItems.Count == 0) return;
                DataRow row = (DataRow)listView2.SelectedItems[0].Tag;
                PrintDzbaForm form = new PrintDzbaForm(cpcode, (string)row["sb_ym"], (string)row["sb_pc"], VersionType);
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Taken when InitContextMenu set reportMenuItem.Tag to "sqbxz"; fetches the report list
        /// and hands it, with the live session, to the report form.
        /// </summary>
        private void PrintReport()
        {
            try
            {
                if (listView2.SelectedItems.Count == 0) return;
                DataRow row = (DataRow)listView2.SelectedItems[0].Tag;
                LoginElectronicTaxTssb();
                
                DataTable grids = tssbObj.GetReportList((string)row["swsxDm"], (string)row["sb_ym"], (string)row["sb_pc"], (string)row["sqxh"], (string)row["lcslid"]);
                ElectronicTaxReportForm form = new ElectronicTaxReportForm(grids, tssbObj);
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Taken when the row offered no "sqbxz" operation; downloads the report as bytes and shows
        /// them.
        /// </summary>
        private void PrintYtsReport()
        {
            try
            {
                if (listView2.SelectedItems.Count == 0) return;
                DataRow row = (DataRow)listView2.SelectedItems[0].Tag;
                LoginElectronicTaxTssb();

                byte[] data = tssbObj.DownloadYtsReport((string)row["swsxDm"], (string)row["sb_ym"], (string)row["sb_pc"], "");
                ElectronicTaxReportForm form = new ElectronicTaxReportForm(data);
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowStepList()
        {
            try
            {
                if (listView2.SelectedItems.Count == 0) return;
                DataRow row = (DataRow)listView2.SelectedItems[0].Tag;
                LoginElectronicTaxTssb();

                DataTable table = tssbObj.GetZssbStep((string)row["sb_ym"], (string)row["sb_pc"], (string)row["lcslid"], (string)row["swsxDm"], (string)row["sxblztDm"]);

                DataTable dcpglcTable = null;
                // Only a step named "调查评估" with a non-empty lcslidArr triggers the sub-step fetch;
                // if several match, the last one wins, and dcpglcTable stays null when none do.
                foreach (DataRow tableRow in table.Rows)
                {
                    if ((string)tableRow["lchjmc"] == "调查评估" && (string)tableRow["lcslidArr"] != "")
                        dcpglcTable = tssbObj.GetZssbDcpgStep((string)row["lcslid"], (string)row["swsxDm"], (string)row["sxblztDm"], JArray.Parse((string)tableRow["dcpglcslids"]));
                }

                ElectronicTaxStepForm form = new ElectronicTaxStepForm(table, dcpglcTable);
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks for confirmation, cancels the filing through the service, then reloads the list so
        /// the row's new status appears.
        /// </summary>
        private void CancelTssb()
        {
            try
            {
                if (listView2.SelectedItems.Count == 0) return;
                if (MessageBox.Show(this, "确定要撤销申报数据？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DataRow row = (DataRow)listView2.SelectedItems[0].Tag;

                    LoginElectronicTaxTssb();
                    // sqrq is converted from the row's text, so an unparseable value throws and is
                    // shown as an error.
                    tssbObj.CancelTssb((string)row["sqxh"], (string)row["swsxDm"], (string)row["lcslid"], (string)row["sb_ym"], (string)row["sb_pc"], Convert.ToDateTime(row["sqrq"]));
                    MessageBox.Show(this, "申报数据撤销成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ShowZssbList();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks for a target period and batch, defaulting to the current yyyyMM and "001", then
        /// writes an offline withdrawal file for the selected row.
        /// </summary>
        private void CreateTssbChsb()
        {
            try
            {
                if (listView2.SelectedItems.Count == 0) return;
                DataRow row = (DataRow)listView2.SelectedItems[0].Tag;

                SbYmPcForm ympcForm = new SbYmPcForm(DateTime.Now.ToString("yyyyMM"), "001");
                if (ympcForm.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the batch is checked for blanks; the period is used as returned by the
                    // form.
                    if (ympcForm.sb_pc.Trim() == "") throw new Exception("申报批次不能为空！");

                    // The batch is padded to three digits, so "7" gives
                    // cpcode_yyyyMM_007_chsbsj.xml; a non-numeric batch makes int.Parse throw,
                    // which the catch below shows as an error.
                    this.saveFileDialog1.FileName = string.Format("{0}_{1}_{2}_chsbsj.xml", cpcode, ympcForm.sb_ym, int.Parse(ympcForm.sb_pc).ToString("000"));
                    if (this.saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                    {
                        string FileName = this.saveFileDialog1.FileName;
                        // serverobj is non-null here because RunFunction created it before
                        // dispatching.
                        DataTable cpInfoTable = serverobj.GetTssbCpinfo(cpcode);
                        // The company row takes the new period and batch, while the business XML
                        // below is built from the selected row's original period and batch.
                        cpInfoTable.Rows[0]["sb_ym"] = ympcForm.sb_ym;
                        cpInfoTable.Rows[0]["sb_pc"] = ympcForm.sb_pc;
                        string ywxxXml = OfflineTssb.CreateQychsbsjslYwxx((string)row["sb_ym"], (string)row["sb_pc"]);
                        OfflineTssb.CreateTssb(FileName, cpInfoTable.Rows[0], ywxxXml, @"MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCRdpOgu/iElNT4Vhv0q8op2K2kmv+P3EAIZnG9gyL5NAdqMEfIPkb+dYBNCD/GMuyEO4e98dKkkvVbPumxWrLsxCUtDmzsMFeFdoCFGvLklDgYBQxDhjS0zgWpDQ3p3FserL9KTyvN+rkPeVzh5tk8du6YtWQzGxENxmcjPCLBfwIDAQAB");
                        MessageBox.Show(this, "企业撤回退（免）税申报文件生成成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Export(ListView listview)
        {
            try
            {
                Server.TableToExcel(listview);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 通用处理方法

        /// <summary>
        /// Central dispatcher: the switch matches the clicked item's Text, so any change to a
        /// button or menu caption in the designer must be mirrored in these case labels, and
        /// captions without a case do nothing.
        /// </summary>
        private void RunFunction(string functionName)
        {
            if (cpcode == "")
            {
                MessageBox.Show(this, "组件初始化失败：未知企业！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (serverobj == null)
                serverobj = new Server(cpcode);

            switch (functionName)
            {
                case "刷新":
                    ShowZssbList();
                    break;
                case "打印申报表":
                    // InitContextMenu sets this Tag on every selection change.
                    if ((string)reportMenuItem.Tag == "")
                        PrintYtsReport();
                    else
                        PrintReport();
                    break;
                case "打印目录表":
                    PrintDzba();
                    break;
                case "打印通知单":
                    PrintTzd();
                    break;
                case "审核进度":
                    ShowStepList();
                    break;
                case "撤销申报":
                    CancelTssb();
                    break;
                case "生成企业撤回退（免）税申报":
                    CreateTssbChsb();
                    break;
                case "导出":
                    Export(listView2);
                    break;
            }
        }

        #endregion

        #region 组件事件

        private void ZssbToolBarButton_Click(object sender, EventArgs e)
        {
            RunFunction(((ToolStripButton)sender).Text);
        }

        /// <summary>
        /// Keeps menu visibility in step with the current selection before the menu can open.
        /// </summary>
        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitContextMenu();
        }

        private void ContextMenuItem_Click(object sender, EventArgs e)
        {
            RunFunction(((ToolStripItem)sender).Text);
        }

        /// <summary>
        /// A left click on a row opens the same context menu at the click point; right clicks open
        /// it through the list's ContextMenuStrip property, and clicks on empty space do nothing
        /// here.
        /// </summary>
        private void listView2_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point p = new Point(e.X, e.Y);
                ListViewHitTestInfo info = listView2.HitTest(p);
                if (info.Item != null)
                {
                    this.contextMenuStrip1.Show(listView2, p);
                }
            }
        }

        #endregion
    }
}
