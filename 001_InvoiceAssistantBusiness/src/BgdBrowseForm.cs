/*
 * Shows customs declaration headers in a grid where each header can expand into its detail lines,
 * and runs the filter, edit, delete, invoice, print, download, import, upload and export actions
 * for those records. Every toolbar and menu click ends in RunFunction, which picks the action by
 * the clicked item's display text. ShowData loads headers through serverobj, keeping the DataTable
 * in listView1.Tag and each DataRow in its item's Tag. Detail rows sit directly below their header
 * with ImageIndex 2, while ImageIndex 0 and 1 mark collapsed and expanded headers. Batch actions
 * and column sorting collapse every header first, and uploads run on two BackgroundWorkers while a
 * modal WaitForm blocks the form.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Service;
using Belsadex.Business;
using Belsadex.Tssb;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace InvoiceAssistant.Business {
    public partial class BgdBrowseForm : Form {
        #region 初始化

        /// <summary>
        /// Wait dialog for uploads. RunFunction assigns it just before its modal ShowDialog, and
        /// the worker completion handlers dispose it.
        /// </summary>
        private WaitForm waitobj;
        /// <summary>
        /// Company code passed to Server, to BgdImport and to every child form opened from here.
        /// </summary>
        private string cpcode = "";
        private Server serverobj;
        /// <summary>
        /// Filter dialog built by InitFilter. Its GetWhereSQL output becomes filterSql when the
        /// dialog is confirmed and when an upload runs.
        /// </summary>
        private HighSearch filterObj;
        /// <summary>
        /// Condition handed to GetAllBgd. It stays empty until the filter dialog is confirmed or
        /// the reminder constructor sets it.
        /// </summary>
        private string filterSql = "";
        /// <summary>
        /// A single comparer instance is reused for every column click, so any state it keeps
        /// carries over from one sort to the next.
        /// </summary>
        private ListViewItemCompare sortobj = new ListViewItemCompare();
        /// <summary>
        /// GSI hides the print, ledger upload and batch invoice buttons in the constructor. The
        /// value is also passed on to CkfpForm.
        /// </summary>
        private VersionType VersionType;

        public BgdBrowseForm(string cpcode, VersionType versionType) {
            InitializeComponent();
            this.cpcode = cpcode;
            this.VersionType = versionType;

            if (this.VersionType == VersionType.GSI)
            {
                BgdPrintButton.Visible = false;
                UploadTzButton.Visible = false;
                BatchButton.Visible = false;
            }

            // serverobj is created before any load or action, because all data access on this form
            // goes through it.
            serverobj = new Server(cpcode);

            InitFilter();
        }

        /// <summary>
        /// Chains to the two-argument constructor first, so serverobj and filterObj exist before
        /// ShowData runs. For example, remindDay 30 in cloud mode gives
        /// "DateDiff(day,bgd.lj_date,getdate())&gt;=30".
        /// </summary>
        public BgdBrowseForm(string cpcode, VersionType versionType, int remindDay) : this(cpcode, versionType) {
            // A reminder filter that lists declarations exported at least remindDay days ago. It
            // uses the syntax of the active data mode; the data is loaded at once.
            if (Server.IsCloudDataMode())
                filterSql = "DateDiff(day,bgd.lj_date,getdate())>=" + remindDay.ToString();
            else
                filterSql = "DateDiff(\"d\",bgd.lj_date,date())>=" + remindDay.ToString();
            ShowData();
        }

        /// <summary>
        /// Registers the searchable fields of the filter dialog. The dialect follows the data mode,
        /// so generated conditions use SQL Server syntax in cloud mode and Access syntax otherwise.
        /// Each Field pairs a display label with the SQL expression it filters on, and those
        /// expressions name columns through the aliases bgd, tdcode and ckfp.
        /// </summary>
        private void InitFilter() {
            try {
                if (Server.IsCloudDataMode())
                    filterObj = new HighSearch(HighSearch.DatabaseType.SqlServer);
                else
                    filterObj = new HighSearch(HighSearch.DatabaseType.Access);

                // Text already holds the form title here, because the constructor calls
                // InitializeComponent before InitFilter.
                filterObj.ProjectName = Text;

                Field yhcldymField = new Field("报关单编号", "bgd.bsm", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("报关单号码", "bgd.bgd_no", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("核销单号码", "bgd.hxd_no", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("出口日期", "bgd.lj_date", "", DataType.Date, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("截止日期", "bgd.jz_date", "", DataType.Date, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("贸易方式", "tdcode.name", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("进料登记册号码", "bgd.hgdjc_no", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("出口发票号码", "bgd.inv_no", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("境外收货人", "bgd.consignee", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("合同号", "bgd.ht_no", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                yhcldymField = new Field("商品代码", "bgd.cmcode", "", DataType.Str, true, false);
                filterObj.Fields.Add(yhcldymField);

                // The two computed fields need dialect-specific functions: days from the export
                // date to today, and invoice status. Status is 0 when no ckfp row is joined and 1
                // otherwise, and the combo shows these as 未开票 and 已开票.
                if (Server.IsCloudDataMode()) {
                    yhcldymField = new Field("间隔天数", "DateDiff(day,bgd.lj_date,getdate())", "", DataType.Int, true, false);
                    filterObj.Fields.Add(yhcldymField);

                    yhcldymField = new Field("开票状态", "case when ckfp.bsm is null then 0 else 1 end", "", DataType.Int, true, false);
                    yhcldymField.Values.Add(new FieldValue("未开票", 0));
                    yhcldymField.Values.Add(new FieldValue("已开票", 1));
                    yhcldymField.ValueStyle = SearchStyle.Combo;
                    filterObj.Fields.Add(yhcldymField);
                }
                else {
                    yhcldymField = new Field("间隔天数", "DateDiff(\"d\",bgd.lj_date,date())", "", DataType.Int, true, false);
                    filterObj.Fields.Add(yhcldymField);

                    yhcldymField = new Field("开票状态", "iif(isnull(ckfp.bsm),0,1)", "", DataType.Int, true, false);
                    yhcldymField.Values.Add(new FieldValue("未开票", 0));
                    yhcldymField.Values.Add(new FieldValue("已开票", 1));
                    yhcldymField.ValueStyle = SearchStyle.Combo;
                    filterObj.Fields.Add(yhcldymField);
                }
            }
            catch (Exception ex) {
                // A failure here is only reported; the form still opens.
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        // 鼠标在图片上
        private bool IsImage(ListView lv, Point point) {
            // With no items there is no first row to measure against, so no point counts as being
            // on an icon.
            if (lv.Items.Count == 0) return false;

            // The first row's left edge moves with horizontal scrolling, so X is taken relative to
            // it and the first 16 pixels count as the icon. With rect.X 0, a click at X 10 gives
            // 10 and counts. With rect.X -40 after scrolling, the same click gives 50 and does
            // not. Only X is checked, so the row clicked does not matter.
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= rect.X;
            if (point.X <= 16)
                return true;
            else
                return false;
        }

        #region 私有函数

        // 显示表单主信息
        private void ShowData() {
            // Rebuilds the grid from scratch, so any expanded details vanish and every header
            // starts collapsed.
            try {
                DataTable tb = serverobj.GetAllBgd(filterSql);
                // The table is kept in Tag because UploadTz later walks its rows.
                listView1.Tag = tb;
                listView1.Items.Clear();
                statusStrip1.Items[0].Text = "总共" + tb.Rows.Count.ToString() + "条记录";

                listView1.BeginUpdate();

                string[] str;
                ListViewItem lvItem;
                foreach (DataRow dr in tb.Rows) {
                    // The array is sized to all 29 columns. Header rows fill columns 0 to 16 and
                    // the last two, leaving the detail columns 17 to 26 empty.
                    str = new string[listView1.Columns.Count];
                    str[0] = (string)dr["bsm"];
                    // kp_flag must arrive as an int. Any nonzero value shows a tick in the invoice
                    // status column.
                    if ((int)dr["kp_flag"] == 0)
                        str[1] = "";
                    else
                        str[1] = "√";

                    str[2] = Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd");
                    str[3] = Convert.ToDateTime(dr["jz_date"]).ToString("yyyy-MM-dd");
                    // Apart from consignee, these string columns are cast directly, so the query
                    // must return non-null values for them.
                    str[4] = (string)dr["hgdjc_no"];
                    str[5] = (string)dr["kaname"];
                    str[6] = (string)dr["hzdwdqname"];
                    if (dr["consignee"] == DBNull.Value)
                        str[7] = "";
                    else
                        str[7] = (string)dr["consignee"];

                    str[8] = (string)dr["ht_no"];
                    str[9] = (string)dr["yd_no"];
                    str[10] = (string)dr["gbname"];
                    str[11] = (string)dr["tdname"];
                    str[12] = (string)dr["cjname"];
                    str[13] = (string)dr["biname"];
                    str[14] = Convert.ToDouble(dr["yf_amt"]).ToString("0.00");
                    str[15] = Convert.ToDouble(dr["bf_amt"]).ToString("0.00");
                    str[16] = Convert.ToDouble(dr["zf_amt"]).ToString("0.00");
                    // The last two columns are shared with detail rows: header totals and detail
                    // amounts both land in the original-currency and USD FOB columns.
                    str[listView1.Columns.Count - 2] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                    str[listView1.Columns.Count - 1] = Convert.ToDouble(dr["usd_amt"]).ToString("0.00");

                    lvItem = new ListViewItem(str);
                    // The count is read before Add, so items 0, 2, 4… get WhiteSmoke and odd items
                    // keep the default colour.
                    if (listView1.Items.Count % 2 == 0)
                        lvItem.BackColor = Color.WhiteSmoke;

                    // Only header rows get a Tag. DelData relies on this to tell headers from
                    // detail rows.
                    lvItem.Tag = dr;
                    // 0 marks a collapsed header. ShowDataMX, ShowAllMX and HideAllMX all branch
                    // on this value.
                    lvItem.ImageIndex = 0;
                    listView1.Items.Add(lvItem);
                }

                listView1.EndUpdate();
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Toggles the selected row. A collapsed header (0) gets its detail lines inserted right
        /// below it and becomes 1. An expanded header (1) loses the run of ImageIndex 2 rows after
        /// it and becomes 0. A selected detail row matches neither case, so nothing happens.
        /// </summary>
        private void ShowDataMX() {
            try {
                switch (listView1.SelectedItems[0].ImageIndex) {
                    case 0: {
                            int Index = listView1.SelectedItems[0].Index + 1;
                            // Details are fetched by the declaration number in the first cell
                            // every time a header expands.
                            DataTable tbmx = serverobj.GetBgdMX(listView1.SelectedItems[0].SubItems[0].Text);
                            listView1.SelectedItems[0].ImageIndex = 1;

                            listView1.BeginUpdate();

                            string[] str;
                            int col;
                            ListViewItem lvItem;
                            foreach (DataRow dr in tbmx.Rows) {
                                str = new string[listView1.Columns.Count];
                                // Detail values fill columns 17 through 28, twelve in all.
                                col = 17;
                                // Characters 9 to 11 of the detail's bgd_no go into the 序号 column.
                                // A value shorter than 12 characters throws, and the catch below
                                // shows the error.
                                str[col++] = Convert.ToString(dr["bgd_no"]).Substring(9, 3);
                                str[col++] = (string)dr["cmcode"];
                                str[col++] = (string)dr["cmname"];
                                str[col++] = (string)dr["hgcmname"];
                                str[col++] = (string)dr["dwname"];
                                str[col++] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.00");
                                str[col++] = (string)dr["dwname2"];
                                str[col++] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.00");
                                str[col++] = (string)dr["dwname3"];
                                str[col++] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.00");
                                str[col++] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                                str[col++] = Convert.ToDouble(dr["usd_amt"]).ToString("0.00");
                                lvItem = new ListViewItem(str);
                                lvItem.ImageIndex = 2;
                                // The stripe is keyed to the offset from the header: the first
                                // detail (offset 1) is AliceBlue, the second GhostWhite, and so on
                                // alternately.
                                if ((Index - listView1.SelectedItems[0].Index) % 2 == 1)
                                    lvItem.BackColor = Color.AliceBlue;
                                else
                                    lvItem.BackColor = Color.GhostWhite;

                                // Inserting below the header never shifts the header's own index,
                                // so the offset used for striping stays correct.
                                listView1.Items.Insert(Index, lvItem);
                                Index++;
                            }

                            listView1.EndUpdate();

                            break;
                        }
                    case 1: {
                            listView1.SelectedItems[0].ImageIndex = 0;
                            // Each RemoveAt moves the next row up into the same index. The loop
                            // therefore stops at the next header or at the end of the list.
                            while (listView1.SelectedItems[0].Index + 1 < listView1.Items.Count && listView1.Items[listView1.SelectedItems[0].Index + 1].ImageIndex == 2) {
                                listView1.Items.RemoveAt(listView1.SelectedItems[0].Index + 1);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 报关单开票
        private void InvoiceData() {
            // Detail rows have an empty first cell, so only a selected header can be invoiced.
            if (listView1.SelectedItems.Count > 0 && listView1.SelectedItems[0].SubItems[0].Text != "") {
                // Single quotes are doubled, so a number such as A'1 becomes 'A''1' inside the
                // condition.
                DataTable tb = serverobj.GetAllCkfp("ckfp.bsm='" + listView1.SelectedItems[0].SubItems[0].Text.Replace("'", "''") + "'");
                CkfpForm ckfpform;
                // With no invoice yet, a new one is opened, seeded with the declaration number.
                // Otherwise the first existing invoice is opened by its ckfp_ID.
                if (tb.Rows.Count == 0) {
                    ckfpform = new CkfpForm(cpcode, VersionType, listView1.SelectedItems[0].SubItems[0].Text);
                    ckfpform.ShowDialog(this);
                }
                else {
                    CkfpTssb ckfp = serverobj.GetCkfp((string)tb.Rows[0]["ckfp_ID"]);
                    ckfpform = new CkfpForm(cpcode, VersionType, ckfp);
                    ckfpform.ShowDialog(this);
                }
            }
        }

        // 批量开票
        private void InvoiceAllData() {
            // Collapsing first hands the batch form a grid that holds header rows only.
            HideAllMX();
            CkfpBatchProcessForm ckfpform = new CkfpBatchProcessForm(cpcode, listView1);
            ckfpform.ShowDialog(this);
        }

        // 编辑报关单信息
        private void EditData() {
            try {
                if (listView1.SelectedItems.Count > 0) {
                    if (listView1.SelectedItems[0].SubItems[0].Text != "") {
                        BgdEditForm editform = new BgdEditForm(cpcode, listView1.SelectedItems[0].SubItems[0].Text);
                        editform.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 删除报关单信息
        private void DelData() {
            try {
                // Tag is set only on header rows, so selecting a detail row does nothing here.
                if (listView1.SelectedItems.Count > 0 && listView1.SelectedItems[0].Tag != null) {
                    if (MessageBox.Show(this, "确定要删除？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                        // An expanded header is collapsed through ShowDataMX before the delete.
                        // ShowData then reloads the whole list.
                        if (listView1.SelectedItems[0].ImageIndex == 1)
                            ShowDataMX();

                        serverobj.DelBgd((string)(listView1.SelectedItems[0].Tag as DataRow)["bsm"]);
                        MessageBox.Show(this, "报关单信息删除成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ShowData();
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 批量删除
        private void DelAllData() {
            // Same collapse as batch invoicing, so the batch delete form sees only headers.
            HideAllMX();
            BgdBatchProcessForm bgdform = new BgdBatchProcessForm(cpcode, listView1);
            bgdform.ShowDialog(this);
        }

        // 报关单打印
        private void PrintBgd() {
            // The print form receives the collapsed grid, empty user name and password, and the CA
            // password read through serverobj.
            HideAllMX();
            string username = "";
            string password = "";
            string cApassword = "";

            username = "";
            password = "";
            cApassword = serverobj.GetChinaPortCAPassword();

            PrintBgdForm printform = new PrintBgdForm(cpcode, listView1, username, password, cApassword);
            printform.ShowDialog(this);
        }

        // 展开所有
        private void ShowAllMX() {
            // Items.Count is reread on each pass, so the loop also reaches rows it has just
            // inserted. Those have ImageIndex 2 and are skipped, and headers already expanded (1)
            // are left as they are.
            listView1.BeginUpdate();
            for (int i = 0; i < listView1.Items.Count; i++) {
                if (listView1.Items[i].ImageIndex == 0) {
                    listView1.Items[i].ImageIndex = 1;
                    // One GetBgdMX call is made per collapsed header, all inside a single
                    // BeginUpdate.
                    DataTable tbmx = serverobj.GetBgdMX(listView1.Items[i].SubItems[0].Text);
                    int Index = i + 1;
                    string[] str;
                    int col;
                    ListViewItem lvItem;
                    foreach (DataRow dr in tbmx.Rows) {
                        str = new string[listView1.Columns.Count];
                        col = 17;
                        str[col++] = Convert.ToString(dr["bgd_no"]).Substring(9, 3);
                        str[col++] = (string)dr["cmcode"];
                        str[col++] = (string)dr["cmname"];
                        str[col++] = (string)dr["hgcmname"];
                        str[col++] = (string)dr["dwname"];
                        str[col++] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.00");
                        str[col++] = (string)dr["dwname2"];
                        str[col++] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.00");
                        str[col++] = (string)dr["dwname3"];
                        str[col++] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.00");
                        str[col++] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                        str[col++] = Convert.ToDouble(dr["usd_amt"]).ToString("0.00");
                        lvItem = new ListViewItem(str);
                        lvItem.ImageIndex = 2;
                        // Uses the same offset-from-header striping as ShowDataMX.
                        if ((Index - i) % 2 == 1)
                            lvItem.BackColor = Color.AliceBlue;
                        else
                            lvItem.BackColor = Color.GhostWhite;

                        listView1.Items.Insert(Index, lvItem);
                        Index++;
                    }
                }
            }
            listView1.EndUpdate();
        }

        // 收缩所有
        private void HideAllMX() {
            // Once a header's detail rows are removed, index i + 1 holds the next header, so the
            // loop stays aligned without adjusting i.
            listView1.BeginUpdate();
            for (int i = 0; i < listView1.Items.Count; i++) {
                if (listView1.Items[i].ImageIndex == 1) {
                    listView1.Items[i].ImageIndex = 0;

                    int Index = i + 1;
                    while (Index < listView1.Items.Count && listView1.Items[Index].ImageIndex == 2) {
                        listView1.Items.RemoveAt(Index);
                    }
                }
            }
            listView1.EndUpdate();
        }

        // 补办报关单证明
        private void BBgdzm() {
            try {
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region 商务百事通 导入数据的窗口

        /// <summary>
        /// Credentials and page settings come from the serverobj getters. The grid reloads only
        /// when the download form returns OK.
        /// </summary>
        private void Import() {
            try {
                var config = Server.GetConfiguration();

                BgdDownloadForm mxform = new BgdDownloadForm(cpcode, serverobj.GetChinaPortUserName(), serverobj.GetChinaPortPassword(), serverobj.GetChinaPortCAPassword(), serverobj.GetYSWebPage(), "",
                                                             serverobj.GetYSUserName(), serverobj.GetBsyUserName(), serverobj.GetBsyPassword());
                mxform.DataDownloadMode = true;
                mxform.HideDownloadMode();
                if (mxform.ShowDialog(this) == DialogResult.OK) {
                    ShowData();
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ImportDocument() {
            try {
                var config = Server.GetConfiguration();

                // This form takes its CA password from the configuration, not from serverobj. The
                // list reloads only when it returns OK.
                BgdDownloadFullForm mxform = new BgdDownloadFullForm(cpcode, (string)config["ChinaPortCAPassword"]);
                mxform.SaveDataMode = true;
                if (mxform.ShowDialog(this) == DialogResult.OK) {
                    ShowData();
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 电子口岸解密数据 导入

        private void ImportXML() {
            try {
                // openFileDialog1 is shared by the three imports, so each one sets its own filter
                // before showing it.
                openFileDialog1.Filter = "电子口岸解密文件|*.XML";
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK) {
                    BgdImport newobj = new BgdImport(cpcode);

                    // The FobJsMode setting is passed to the parser, and the resulting table is
                    // saved through serverobj.
                    string fobjsMode = (string)Server.GetConfiguration()["FobJsMode"];

                    DataTable tb = newobj.ImportXML(openFileDialog1.FileName, fobjsMode);

                    // The grid is not reloaded here; new records show up after 刷新 or 筛选.
                    serverobj.SaveBgd(tb);

                    MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 商务百事通 导入数据

        private void ImportExcel() {
            try {
                // Same flow as the XML import, but it parses an .XLS workbook instead.
                openFileDialog1.Filter = "EXCEL文件|*.XLS";
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK) {
                    BgdImport newobj = new BgdImport(cpcode);

                    string fobjsMode = (string)Server.GetConfiguration()["FobJsMode"];

                    DataTable tb = newobj.ImportExcel(openFileDialog1.FileName, fobjsMode);

                    serverobj.SaveBgd(tb);

                    MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 代理证明 导入数据

        private void ImportDlzmExcel() {
            try {
                // Unlike the other Excel import, this one also accepts .XLSX files.
                openFileDialog1.Filter = "EXCEL文件|*.XLSX;*.XLS";
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK) {
                    BgdImport newobj = new BgdImport(cpcode);

                    string fobjsMode = (string)Server.GetConfiguration()["FobJsMode"];

                    DataTable tb = newobj.ImportDlzmExcel(openFileDialog1.FileName, fobjsMode);

                    serverobj.SaveBgd(tb);

                    MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// 上传报关单
        /// </summary>
        private void Upload() {
            // Runs on backgroundWorker1's thread. It rereads the filter dialog's condition into
            // filterSql, so the upload covers what the dialog currently selects. After an upload,
            // that condition also replaces the one used by later refreshes.
            filterSql = filterObj.GetWhereSQL();
            // Exceptions are not caught here. They reach the completion handler as e.Error.
            DataTable tb = serverobj.GetAllBgdData(filterSql);
            serverobj.UploadBgd(tb);
        }

        /// <summary>
        /// 上传报关单台账
        /// </summary>
        private void UploadTz() {
            // Works from the table saved by the last ShowData, not from the visible items. If no
            // data has been loaded, nothing is uploaded.
            if (listView1.Tag != null) {
                DataTable tb = serverobj.CreateBgdTzTable();
                DataTable mxtb;
                DataRow newrow;

                foreach (DataRow dr in (listView1.Tag as DataTable).Rows) {
                    // One details query is made per header, and each detail line becomes one
                    // ledger row.
                    mxtb = serverobj.GetBgdMX((string)dr["bsm"]);
                    foreach (DataRow bgdmxdr in mxtb.Rows) {
                        newrow = tb.NewRow();

                        newrow["cpcode"] = cpcode;
                        newrow["bsm"] = dr["bsm"];
                        newrow["lj_date"] = bgdmxdr["lj_date"];
                        newrow["bgd_no"] = bgdmxdr["bgd_no"];
                        // When the date returned by GetTssbBgdTz_Date is on or before the line's
                        // export date, bgd_no is rebuilt as the first 9 characters of the header
                        // bsm plus the detail bgd_no. For example, "ABCDEFGHIJK" with "001" gives
                        // "ABCDEFGHI001". lj_date must be a DateTime for this cast to succeed.
                        if (serverobj.GetTssbBgdTz_Date("").CompareTo((DateTime)bgdmxdr["lj_date"]) <= 0) {
                            newrow["bgd_no"] = (dr["bsm"] as string).Substring(0, 9) + (string)bgdmxdr["bgd_no"];
                        }
                        newrow["cmcode"] = bgdmxdr["cmcode"];
                        newrow["htxy_no"] = bgdmxdr["ht_no"];
                        newrow["bicode"] = bgdmxdr["bicode"];
                        newrow["yb_amt"] = bgdmxdr["yb_amt"];
                        newrow["usd_amt"] = bgdmxdr["usd_amt"];
                        newrow["tradeCode"] = bgdmxdr["tradeCode"];
                        newrow["ownerCode"] = bgdmxdr["ownerCode"];

                        tb.Rows.Add(newrow);
                    }
                }

                // The whole table is sent in one call, after every header has been processed.
                serverobj.UploadBgdTz(tb);
            }
        }

        // 导出
        private void Export() {
            try {
                // The grid itself is passed to TableToExcel. Any failure is shown in a message
                // box.
                Server.TableToExcel(listView1);
            }
            catch (Exception ex) {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The action is chosen by the clicked item's display text, and there is no default case.
        /// An item whose Text matches no label here does nothing.
        /// </summary>
        private void RunFunction(string functionName) {
            switch (functionName) {
                case "筛选":
                    if (filterObj.ShowDialog(this) == DialogResult.OK) {
                        filterSql = filterObj.GetWhereSQL();
                        ShowData();
                    }
                    break;
                case "刷新":
                    ShowData();
                    break;
                case "开票":
                    InvoiceData();
                    break;
                case "批量开票":
                    InvoiceAllData();
                    break;
                case "修改":
                    EditData();
                    break;
                case "删除":
                    DelData();
                    break;
                case "批量删除":
                    DelAllData();
                    break;
                case "报关单打印":
                    PrintBgd();
                    break;
                case "收缩所有":
                    HideAllMX();
                    break;
                case "展开所有":
                    ShowAllMX();
                    break;
                case "下载":
                    Import();
                    break;
                case "报关单相关文档补充下载":
                    ImportDocument();
                    break;
                case "上传":
                    // The worker starts before the modal dialog opens. Its completion event is
                    // delivered on the UI thread, which handles it only once ShowDialog's message
                    // loop runs. By then waitobj is assigned, and the handler's Dispose closes the
                    // dialog.
                    backgroundWorker1.RunWorkerAsync();
                    waitobj = new WaitForm("正在上传报关单数据，请稍候……");
                    waitobj.ShowDialog(this);
                    break;
                case "上传台账":
                    BgdTzWorker.RunWorkerAsync();
                    waitobj = new WaitForm("正在上传报关单台账数据，请稍候……");
                    waitobj.ShowDialog(this);
                    break;
                case "补办报关单":
                    BBgdzm();
                    break;
                // The import split button's main part and its first menu item both run the Excel
                // import.
                case "导入":
                case "商务百事通数据":
                    ImportExcel();
                    break;
                case "代理证明数据":
                    ImportDlzmExcel();
                    break;
                case "电子口岸解密数据":
                    ImportXML();
                    break;
                case "导出":
                    Export();
                    break;
            }
        }

        #endregion

        #region 菜单响应

        #region 工具栏
        /// <summary>
        /// Shared by every plain toolbar button. Split buttons are not ToolStripButton, so they use
        /// their own handlers below.
        /// </summary>
        private void ToolStripButton_Click(object sender, EventArgs e) {
            RunFunction((sender as ToolStripButton).Text);
        }
        #endregion
        #region 列表
        /// <summary>
        /// A double-click away from the icon toggles the row; on the icon, a single mouse-up does
        /// the toggling instead.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (!IsImage(listView1, new Point(e.X, e.Y)))
                ShowDataMX();
        }

        private void listView1_MouseUp(object sender, MouseEventArgs e) {
            // A click on the icon column toggles the row, provided a row ended up selected.
            if (IsImage(listView1, new Point(e.X, e.Y)))
                if (listView1.SelectedItems.Count > 0)
                    ShowDataMX();
        }
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Collapsing first keeps detail rows from being sorted away from their headers.
            HideAllMX();
            listView1.ListViewItemSorter = sortobj;
            sortobj.ColumnIndex = e.Column;
            // Columns 2 and 3 sort as dates. Freight, insurance, fees, the three quantities and
            // both amounts sort as numbers, and everything else sorts as text.
            switch (e.Column) {
                case 2:
                case 3:
                    sortobj.CompareType = ListViewItemCompareType.Date;
                    break;
                case 14:
                case 15:
                case 16:
                case 22:
                case 24:
                case 26:
                case 27:
                case 28:
                    sortobj.CompareType = ListViewItemCompareType.Numeric;
                    break;
                default:
                    sortobj.CompareType = ListViewItemCompareType.String;
                    break;
            }
            sortobj.ConvertSortType();
            listView1.Sort();
            // Old colours move with their items during the sort, so the stripes are repainted by
            // new position.
            for (int i = 0; i < listView1.Items.Count; i++) {
                if (i % 2 == 0)
                    listView1.Items[i].BackColor = Color.WhiteSmoke;
                else
                    listView1.Items[i].BackColor = Color.White;
            }
            // Clearing the sorter stops later inserts by ShowDataMX from re-sorting the list,
            // which would separate details from their header.
            listView1.ListViewItemSorter = null;
        }
        #endregion
        #region 菜单
        /// <summary>
        /// Menu counterpart of ToolStripButton_Click: it dispatches by the item's Text.
        /// </summary>
        private void ToolMenuItem_Click(object sender, EventArgs e) {
            RunFunction((sender as ToolStripMenuItem).Text);
        }
        #endregion

        #endregion

        #region 后台线程

        /// <summary>
        /// Runs off the UI thread. Any exception from Upload arrives in the completion handler as
        /// e.Error.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
            Upload();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Disposing closes the wait dialog, so the ShowDialog call in RunFunction returns.
            waitobj.Dispose();

            if (e.Error == null) {
                MessageBox.Show(this, "报关单数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BgdTzWorker_DoWork(object sender, DoWorkEventArgs e) {
            UploadTz();
        }

        /// <summary>
        /// Mirrors backgroundWorker1_RunWorkerCompleted, but for the ledger upload.
        /// </summary>
        private void BgdTzWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            waitobj.Dispose();

            if (e.Error == null) {
                MessageBox.Show(this, "报关单数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// Split button items pass fixed labels to RunFunction instead of their Text.
        /// </summary>
        private void ImportDocumentMenuItem_Click(object sender, EventArgs e) {
            RunFunction("报关单相关文档补充下载");
        }

        /// <summary>
        /// ButtonClick fires only for the main part of the split button, not for its drop-down
        /// arrow.
        /// </summary>
        private void DownloadButton_ButtonClick(object sender, EventArgs e) {
            RunFunction("下载");
        }

        private void toolStripButton1_ButtonClick(object sender, EventArgs e) {
            RunFunction("导入");
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e) {
            RunFunction("商务百事通数据");
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e) {
            RunFunction("电子口岸解密数据");
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e) {
            RunFunction("代理证明数据");
        }
    }
}
