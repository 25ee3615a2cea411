/*
 * Lists customs declaration headers for one company code in a ListView and lets the user expand
 * each header into its item lines, filter, sort, edit, delete, print, import, export, decrypt
 * files and upload. Each header row keeps its source DataRow in Tag and shows image 0 (collapsed);
 * expanding switches it to image 1 and inserts detail rows with image 2 directly below it. Toolbar
 * and menu clicks are reduced to a text key that RunFunction dispatches. filterSql is shared
 * state: the reminder constructor, the filter dialog and Upload write it, and ShowData reads it.
 * The two uploads run on BackgroundWorkers while a modal WaitForm blocks the form until the
 * completion handler disposes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Data.OleDb;
using JalteRel.WinForm;
using Belsadex.Business;
using Belsadex.Tssb;
using InvoiceAssistant.Business;
using Belsadex.Service;

namespace TaxRefundTools
{
    /// <summary>
    /// The image index of each list row doubles as its kind: 0 is a collapsed header, 1 an expanded
    /// header and 2 a detail line. Detail rows have no Tag and an empty first column, and several
    /// methods rely on both facts to tell the two kinds apart.
    /// </summary>
    public class BgdBrowseForm : Form
    {
        /// <summary>
        /// Created anew for each upload, after its worker has started, and disposed by that
        /// worker's completion handler, which ends its modal dialog.
        /// </summary>
        private WaitForm waitobj;
        private Belsadex.Common.Server serverobj;
        /// <summary>
        /// Built once in InitFilter. It is reused for every filter dialog, and Upload also reads
        /// its current WHERE clause.
        /// </summary>
        private HighSearch filterObj;
        private VersionType VersionType;
        private string cpcode = "";
        /// <summary>
        /// Empty until the reminder constructor, the filter dialog or Upload sets it. ShowData and
        /// Upload pass it to the server as the row condition.
        /// </summary>
        private string filterSql = "";
        /// <summary>
        /// One comparer instance is reused across column clicks. It is attached to the list only
        /// while a sort runs.
        /// </summary>
        private ListViewItemCompare sortobj = new ListViewItemCompare();
        /// <summary>
        /// The InitFilter call must come after serverobj and the form's Text are set, because it
        /// reads this.Text for the filter's project name. This constructor does not load any rows,
        /// so the list stays empty until Refresh or a filter runs.
        /// </summary>
        public BgdBrowseForm(string cpcode, VersionType versionType)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            this.VersionType = versionType;
            // For the 货代 version, the print, upload and ledger-upload buttons are hidden. Their
            // RunFunction cases then cannot be reached from those buttons.
            if (this.VersionType == VersionType.货代)
            {
                BgdPrintButton.Visible = false;
                UploadButton.Visible = false;
                UploadTzButton.Visible = false;
            }
            serverobj = new Belsadex.Common.Server(cpcode);
            InitFilter();
        }

        /// <summary>
        /// Chains to the basic constructor first, so the controls, the server object and the filter
        /// already exist before the reminder condition is set and the rows are loaded.
        /// </summary>
        public BgdBrowseForm(string cpcode, VersionType versionType, int remindDay)
            : this(cpcode, versionType)
        {
            // Date syntax matching the active database selects declarations whose export date is at
            // least remindDay days ago. For example, with remindDay 30 an entry exported 45 days ago is listed.
            if (Belsadex.Common.Server.IsCloudDataMode())
                this.filterSql = "DateDiff(day,bgd.lj_date,getdate())>=" + remindDay.ToString();
            else
                this.filterSql = "DateDiff(\"d\",bgd.lj_date,date())>=" + remindDay.ToString();
            // Loads immediately, so the reminder view opens with its rows already shown.
            this.ShowData();
        }

        /// <summary>
        /// 高级查询初始化
        /// </summary>
        private void InitFilter()
        {
            // Any exception while the field list is being built is shown in a message box and not
            // rethrown, so the form still opens with a partial field list.
            try
            {
                //高级查询对象初始化
                if (Belsadex.Common.Server.IsCloudDataMode())
                    filterObj = new HighSearch(HighSearch.DatabaseType.SqlServer);
                else
                    filterObj = new HighSearch(HighSearch.DatabaseType.MsAccess);
                // Each Field pairs a user-facing label with the SQL expression that the generated
                // WHERE clause uses. The expressions are qualified with the bgd alias, so they
                // only work in queries that alias the header table that way.
                filterObj.ProjectName = this.Text;
                //报关单编号
                Field field = new Field("报关单编号", "bgd.bsm", "", DataType.文本, true, false);
                filterObj.Fields.Add(field);
                //报关单号码
                field = new Field("报关单号码", "bgd.bgd_no", "", DataType.文本, true, false);
                filterObj.Fields.Add(field);
                //核销号
                field = new Field("核销单号码", "bgd.hxd_no", "", DataType.文本, true, false);
                filterObj.Fields.Add(field);
                //出口日期
                field = new Field("出口日期", "bgd.lj_date", "", DataType.日期, true, false);
                filterObj.Fields.Add(field);
                //截止日期
                field = new Field("截止日期", "bgd.jz_date", "", DataType.日期, true, false);
                filterObj.Fields.Add(field);
                //间隔天数
                if (Belsadex.Common.Server.IsCloudDataMode())
                    field = new Field("间隔天数", "DateDiff(day,bgd.lj_date,getdate())", "", DataType.整数, true, false);
                else
                    field = new Field("间隔天数", "DateDiff(\"d\",bgd.lj_date,date())", "", DataType.整数, true, false);
                filterObj.Fields.Add(field);
                //进料登记册号码
                field = new Field("进料登记册号码", "bgd.hgdjc_no", "", DataType.文本, true, false);
                filterObj.Fields.Add(field);
                //出口发票号码
                field = new Field("出口发票号码", "bgd.inv_no", "", DataType.文本, true, false);
                filterObj.Fields.Add(field);
                //合同号
                field = new Field("合同号", "bgd.ht_no", "", DataType.文本, true, false);
                filterObj.Fields.Add(field);
                //商品代码
                field = new Field("商品代码", "bgd.cmcode", "", DataType.文本, true, false);
                filterObj.Fields.Add(field);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region ------- 公共方法 -------
        /// <summary>
        /// 点击到图标索引上时返回true
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private bool IsImage(ListView lv, Point point)
        {
            // With no rows there is no item rectangle to measure against, so no click can count as
            // an icon click.
            if (lv.Items.Count == 0) return false;
            // Only the horizontal position is used. Every row starts at the same X, so the first
            // item's left edge is the reference for all rows, and the vertical position is not
            // checked.
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= rect.X;
            // A click counts as an icon click when it falls within 16 pixels of the item's left
            // edge, which is the width of a small image. For example, with the left edge at 4, a
            // click at X 15 gives 11 and returns true, while a click at X 25 gives 21 and returns
            // false.
            if (point.X > 16) return false;
            return true;
        }
        /// <summary>
        /// 展示数据
        /// </summary>
        private void ShowData()
        {
            try
            {
                // The whole list is rebuilt from the server on every call, so any expanded details
                // disappear and all headers come back collapsed.
                DataTable bgdData = serverobj.GetAllBgd(filterSql);
                // The table is kept on the list because UploadTz later walks these exact rows to
                // build the ledger. Sorting the list does not change the table.
                listView1.Tag = bgdData;
                listView1.Items.Clear();
                statusStrip1.Items[0].Text = "总共" + bgdData.Rows.Count.ToString() + "条记录";
                listView1.BeginUpdate();
                foreach (DataRow dr in bgdData.Rows)
                {
                    // The array spans all 28 columns. A header fills 0 to 15 and the last two
                    // columns, and leaves the detail-only columns 16 to 25 empty.
                    var l = new string[listView1.Columns.Count];
                    l[0] = (string)dr["bsm"];
                    l[1] = (string)dr["hxd_no"];
                    // Convert.ToDateTime and the direct string casts expect non-null values. A
                    // DBNull in any of these columns throws, and the catch below reports it.
                    l[2] = Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd");
                    l[3] = Convert.ToDateTime(dr["jz_date"]).ToString("yyyy-MM-dd");
                    l[4] = (string)dr["hgdjc_no"];
                    l[5] = (string)dr["kaname"];
                    l[6] = (string)dr["hzdwdqname"];
                    l[7] = (string)dr["inv_no"];
                    l[8] = (string)dr["ht_no"];
                    l[9] = (string)dr["yd_no"];
                    l[10] = (string)dr["gbname"];
                    l[11] = (string)dr["tdname"];
                    l[12] = (string)dr["cjname"];
                    l[13] = (string)dr["biname"];
                    l[14] = Convert.ToDouble(dr["yf_amt"]).ToString("0.00");
                    l[15] = Convert.ToDouble(dr["bf_amt"]).ToString("0.00");
                    // The last two columns are addressed from the end. ShowDataMX writes each
                    // line's amounts into the same two columns, so header totals and line amounts
                    // share them.
                    l[listView1.Columns.Count - 2] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                    l[listView1.Columns.Count - 1] = Convert.ToDouble(dr["usd_amt"]).ToString("0.00");
                    ListViewItem lvi = new ListViewItem(l);
                    // Items.Count is read before the add, so it equals the row's position. Rows 0,
                    // 2, 4… get WhiteSmoke and the others keep the default background.
                    if (listView1.Items.Count % 2 == 0) lvi.BackColor = Color.WhiteSmoke;
                    // The Tag holds the source DataRow. DelData uses it for the key and checks it
                    // to make sure a header is selected.
                    lvi.Tag = dr;
                    lvi.ImageIndex = 0;
                    listView1.Items.Add(lvi);
                }
                listView1.EndUpdate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 展示明细
        /// </summary>
        private void ShowDataMX()
        {
            try
            {
                // Only images 0 and 1 are handled, so activating a detail row (image 2) does
                // nothing. With no selection, SelectedItems[0] throws and the catch shows the
                // message.
                switch (listView1.SelectedItems[0].ImageIndex)
                {
                    //当是+号时
                    case 0:
                        // Details are inserted starting one below the header. markid moves down
                        // after each insert, so the lines keep the server's order.
                        int markid = listView1.SelectedItems[0].Index + 1;
                        string bsm = listView1.SelectedItems[0].SubItems[0].Text;
                        DataTable mxData = serverobj.GetBgdMX(bsm);
                        listView1.SelectedItems[0].ImageIndex = 1;
                        listView1.BeginUpdate();
                        foreach (DataRow dr in mxData.Rows)
                        {
                            var l = new string[listView1.Columns.Count];
                            int index = 16;   //按列顺序添加
                            // The sequence column shows the three characters at positions 9 to 11
                            // of the detail's bgd_no. A value shorter than 12 characters throws
                            // there.
                            l[index++] = Convert.ToString(dr["bgd_no"]).Substring(9, 3);
                            l[index++] = (string)dr["cmcode"];
                            l[index++] = (string)dr["cmname"];
                            l[index++] = (string)dr["hgcmname"];
                            l[index++] = (string)dr["dwname"];
                            l[index++] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.00");
                            l[index++] = (string)dr["dwname2"];
                            l[index++] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.00");
                            l[index++] = (string)dr["dwname3"];
                            l[index++] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.00");
                            l[index++] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                            l[index++] = Convert.ToDouble(dr["usd_amt"]).ToString("0.00");
                            ListViewItem lvi = new ListViewItem(l);
                            lvi.ImageIndex = 2;
                            // Inserts go below the selected header, so its index never changes.
                            // markid minus that index is 1 for the first line, 2 for the second
                            // and so on. Odd offsets get AliceBlue and even offsets GhostWhite, so
                            // the lines alternate starting with AliceBlue.
                            if ((markid - listView1.SelectedItems[0].Index) % 2 == 1)
                                lvi.BackColor = Color.AliceBlue;
                            else
                                lvi.BackColor = Color.GhostWhite;
                            listView1.Items.Insert(markid, lvi);
                            markid++;
                        }
                        listView1.EndUpdate();
                        break;
                    //当是-号时
                    case 1:
                        listView1.SelectedItems[0].ImageIndex = 0;
                        // Detail rows of a header are exactly the consecutive image-2 rows below
                        // it. Removal stops at the next header or at the end of the list.
                        while (listView1.SelectedItems[0].Index + 1 < listView1.Items.Count &&
                               listView1.Items[listView1.SelectedItems[0].Index + 1].ImageIndex == 2)
                        {
                            listView1.Items.RemoveAt(listView1.SelectedItems[0].Index + 1);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //修改数据
        private void EditData()
        {
            try
            {
                if (listView1.SelectedItems.Count > 0)
                {
                    // Detail rows have no text in column 0, so this check limits editing to header
                    // rows. The first column holds the bsm key that the edit form loads.
                    if (listView1.SelectedItems[0].SubItems[0].Text != "")
                    {
                        BgdEditForm editform = new BgdEditForm(cpcode, listView1.SelectedItems[0].SubItems[0].Text);
                        editform.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        private void DelData()
        {
            try
            {
                // Detail rows carry no Tag, so selecting a line instead of a header does nothing.
                if (listView1.SelectedItems.Count > 0 && listView1.SelectedItems[0].Tag != null)
                {
                        if (MessageBox.Show(this, "确定要删除？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The header's details are removed before the delete. ShowData then
                            // rebuilds every row from the server.
                            if (listView1.SelectedItems[0].ImageIndex == 1) ShowDataMX();
                            serverobj.DelBgd((string)(listView1.SelectedItems[0].Tag as DataRow)["bsm"]);
                            MessageBox.Show(this, "报关单信息删除成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            ShowData();
                        }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        private void DelAllData()
        {
            // Collapsing first guarantees the batch form receives a list that holds only header
            // rows.
            HideAllMX();
            BgdBatchProcessForm bgdbatchprocessform = new BgdBatchProcessForm(cpcode, listView1);
            bgdbatchprocessform.ShowDialog(this);
        }
        /// <summary>
        /// 打印报关单
        /// </summary>
        private void PrintBgd()
        {
            // The print form is also given the collapsed list of headers only.
            HideAllMX();
            string userName = "", password = "", capassword = "";
            // The 报关企业 and 报关公司 versions use the login stored for the agent record
            // Belsadex.Common.Server.AgentQyxx. Every other version uses the company's own login.
            // Import and XMLFileDecrypt make the same choice.
            if (this.VersionType == VersionType.报关企业 || this.VersionType == VersionType.报关公司)
            {
                userName = serverobj.GetChinaPortUserName(Belsadex.Common.Server.AgentQyxx);
                password = serverobj.GetChinaPortPassword(Belsadex.Common.Server.AgentQyxx);
                capassword = serverobj.GetChinaPortCAPassword(Belsadex.Common.Server.AgentQyxx);
            }
            else
            {
                userName = serverobj.GetChinaPortUserName();
                password = serverobj.GetChinaPortPassword();
                capassword = serverobj.GetChinaPortCAPassword();
            }
            PrintBgdForm printbgdform = new PrintBgdForm(cpcode, listView1, userName, password, capassword);
            printbgdform.ShowDialog(this);
        }
        //展开所有明细
        private void ShowAllMX()
        {
            listView1.BeginUpdate();
            // Items.Count is re-read on every pass because inserts grow the list. The newly
            // inserted lines have image 2, so the loop skips over them and reaches the next
            // header.
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (listView1.Items[i].ImageIndex == 0)
                {
                    listView1.Items[i].ImageIndex = 1;
                    DataTable mxData = serverobj.GetBgdMX(listView1.Items[i].SubItems[0].Text);
                    // Each header's lines go directly below it, in server order. The shading
                    // offset works as in ShowDataMX, so every group starts with AliceBlue.
                    int markid = i + 1;
                    foreach (DataRow dr in mxData.Rows)
                    {
                        var l = new string[listView1.Columns.Count];
                        int index = 16;   //按列顺序添加
                        l[index++] = Convert.ToString(dr["bgd_no"]).Substring(9, 3);
                        l[index++] = (string)dr["cmcode"];
                        l[index++] = (string)dr["cmname"];
                        l[index++] = (string)dr["hgcmname"];
                        l[index++] = (string)dr["dwname"];
                        l[index++] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.00");
                        l[index++] = (string)dr["dwname2"];
                        l[index++] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.00");
                        l[index++] = (string)dr["dwname3"];
                        l[index++] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.00");
                        l[index++] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                        l[index++] = Convert.ToDouble(dr["usd_amt"]).ToString("0.00");
                        ListViewItem lvi = new ListViewItem(l);
                        lvi.ImageIndex = 2;
                        if ((markid - i) % 2 == 1)
                            lvi.BackColor = Color.AliceBlue;
                        else
                            lvi.BackColor = Color.GhostWhite;
                        listView1.Items.Insert(markid, lvi);
                        markid++;
                    }
                }
            }
            listView1.EndUpdate();
        }
        //收缩所有明细
        private void HideAllMX()
        {
            listView1.BeginUpdate();
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (listView1.Items[i].ImageIndex == 1)
                {
                    listView1.Items[i].ImageIndex = 0;
                    // c stays fixed while RemoveAt shifts the following rows up into that slot, so
                    // the loop removes one detail row at a time until a non-detail row or the end
                    // of the list.
                    int c = i + 1;
                    while (c < listView1.Items.Count && listView1.Items[c].ImageIndex == 2)
                    {
                        listView1.Items.RemoveAt(c);
                    }
                }
            }
            listView1.EndUpdate();
        }
        /// <summary>
        /// 补办报关单
        /// </summary>
        private void BBgdzm()
        {
            // Has an empty body, so choosing 补办报关单 has no effect.
            try
            {

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 下载
        /// </summary>
        private void Import()
        {
            try
            {
                string userName = "", password = "", capassword = "";
                if (this.VersionType == VersionType.报关企业 || this.VersionType == VersionType.报关公司)
                {
                    userName = serverobj.GetChinaPortUserName(Belsadex.Common.Server.AgentQyxx);
                    password = serverobj.GetChinaPortPassword(Belsadex.Common.Server.AgentQyxx);
                    capassword = serverobj.GetChinaPortCAPassword(Belsadex.Common.Server.AgentQyxx);
                }
                else
                {
                    userName = serverobj.GetChinaPortUserName();
                    password = serverobj.GetChinaPortPassword();
                    capassword = serverobj.GetChinaPortCAPassword();
                }
                // The download form also receives the server's web page and account values. The
                // list is reloaded only when that form closes with OK.
                BgdDownloadForm bgddownloadform = new BgdDownloadForm(cpcode, userName, password, capassword, serverobj.GetYSWebPage(), "",
                                                                      serverobj.GetYSUserName(), serverobj.GetBsyUserName(), serverobj.GetBsyPassword());
                if (bgddownloadform.ShowDialog(this) == DialogResult.OK)
                {
                    ShowData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 导入出口备案数据
        /// </summary>
        private void ImportExcel()
        {
            try
            {
                // openFileDialog1 is shared by several methods, so each one sets its own filter
                // before showing it. This import accepts only .XLS files, while ImportTaxExcel
                // also accepts .XLSX.
                openFileDialog1.Filter = "EXCEL文件|*.XLS";
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    BgdImport bgdimport = new BgdImport(cpcode);
                    // FobJsMode comes from the configuration and is passed to the parser
                    // unchanged. The cast requires a string, or null if the key holds nothing.
                    string FobJsMode = (string)Belsadex.Common.Server.GetConfiguration()["FobJsMode"];
                    DataTable dt = bgdimport.ImportExcel(openFileDialog1.FileName, FobJsMode);
                    // The parsed table is saved as it is. The list is not reloaded here, so the
                    // new rows appear after the next Refresh or filter.
                    serverobj.SaveBgd(dt);

                    MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 导入商务数据
        /// </summary>
        private void ImportTaxExcel()
        {
            try
            {
                openFileDialog1.Filter = "EXCEL文件|*.XLSX;*.XLS";
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    BgdImport bgdimport = new BgdImport(cpcode);
                    string FobJsMode = (string)Belsadex.Common.Server.GetConfiguration()["FobJsMode"];
                    DataTable dt = bgdimport.ImportTaxExcel(openFileDialog1.FileName, FobJsMode);
                    serverobj.SaveBgd(dt);

                    MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 导入电子口岸数据
        /// </summary>
        private void ImportXML()
        {
            try
            {
                openFileDialog1.Filter = "电子口岸解密文件|*.XML";
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    BgdImport bgdimport = new BgdImport(cpcode);
                    string FobJsMode = (string)Belsadex.Common.Server.GetConfiguration()["FobJsMode"];
                    DataTable dt = bgdimport.ImportXML(openFileDialog1.FileName, FobJsMode);
                    serverobj.SaveBgd(dt);

                    MessageBox.Show(this, "数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// XML文件解密
        /// </summary>
        private void XMLFileDecrypt()
        {
            try
            {
                openFileDialog1.Filter = "电子口岸加密文件|*.XML";
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    string CApassword = "";
                    if (this.VersionType == VersionType.报关企业 || this.VersionType == VersionType.报关公司)
                        CApassword = serverobj.GetChinaPortCAPassword(Belsadex.Common.Server.AgentQyxx);
                    else
                        CApassword = serverobj.GetChinaPortCAPassword();
                    // A blank IC card password is reported through the catch before the file is
                    // read.
                    if (CApassword.Trim() == "") throw new Exception("请设置电子口岸IC卡密码！");
                    string filePath = openFileDialog1.FileName;
                    string xml = File.ReadAllText(filePath);
                    // The decrypted text is parsed as XML before saving. If the text is not valid
                    // XML the parse throws and the original file is left untouched; otherwise the
                    // file is overwritten in place.
                    xml = Belsadex.Common.Server.ChinaPortXMLDecrypt(CApassword, xml);
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.LoadXml(xml);
                    xmldoc.Save(filePath);
                    MessageBox.Show(this, "文件解密成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 上传
        /// </summary>
        private void Upload()
        {
            // Runs on the worker thread. It takes the filter dialog's current WHERE clause, so the
            // upload covers the filtered rows. It also overwrites filterSql, and later refreshes
            // use that clause.
            filterSql = filterObj.GetWhereSQL();
            DataTable bgdData = serverobj.GetAllBgdData(filterSql);
            serverobj.UploadBgd(bgdData);
        }        
        /// <summary>
        /// 上传台账
        /// </summary>
        private void UploadTz()
        {
            // The rows come from the table that ShowData stored. If no list has been loaded,
            // nothing is sent.
            if (listView1.Tag != null)
            {
                DataTable dt = serverobj.CreateBgdTzTable();

                foreach (DataRow dr in (listView1.Tag as DataTable).Rows)
                {
                    // One detail query runs per loaded header. The whole ledger table is built
                    // before a single UploadBgdTz call sends it.
                    DataTable bgdmxData = serverobj.GetBgdMX((string)dr["bsm"]);

                    foreach (DataRow mxdr in bgdmxData.Rows)
                    {
                        DataRow ndr = dt.NewRow();
                        ndr["cpcode"] = cpcode;
                        ndr["bsm"] = dr["bsm"];
                        ndr["lj_date"] = mxdr["lj_date"];
                        ndr["bgd_no"] = mxdr["bgd_no"];
                        // Lines whose export date is on or after the server's ledger date get a
                        // long number: the first nine characters of the header's bsm followed by
                        // the line's bgd_no. For example, with bsm starting 123456789 and bgd_no
                        // 0001, the value sent is 1234567890001. Older lines keep their bgd_no as
                        // it is.
                        if (serverobj.GetTssbBgdTz_Date("").CompareTo((DateTime)mxdr["lj_date"]) <= 0)
                        {
                            ndr["bgd_no"] = (dr["bsm"] as string).Substring(0, 9) + (string)mxdr["bgd_no"];
                        }
                        ndr["cmcode"] = mxdr["cmcode"];
                        ndr["htxy_no"] = mxdr["ht_no"];
                        ndr["bicode"] = mxdr["bicode"];
                        ndr["yb_amt"] = mxdr["yb_amt"];
                        ndr["usd_amt"] = mxdr["usd_amt"];
                        ndr["tradeCode"] = mxdr["tradeCode"];
                        ndr["ownerCode"] = mxdr["ownerCode"];
                        dt.Rows.Add(ndr);
                    }
                }

                serverobj.UploadBgdTz(dt);
            }
        }
        /// <summary>
        /// 上传扩展信息
        /// </summary>
        private void SaveBgdProperty()
        {
            try
            {
                // No filter is set here, so the dialog shows whichever filter the last import or
                // decrypt action left, which is EXCEL .XLS at first.
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    // HDR=Yes treats the sheet's first row as column names, and IMEX=1 reads
                    // columns of mixed types as text. The Jet provider is tried first, and the ACE
                    // provider is used if opening fails.
                    string OleDbconnstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + openFileDialog1.FileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                    OleDbConnection OleDbconn = new OleDbConnection(OleDbconnstr);
                    try
                    {
                        OleDbconn.Open();
                    }
                    catch
                    {
                        OleDbconnstr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + openFileDialog1.FileName + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";
                        OleDbconn = new OleDbConnection(OleDbconnstr);
                        OleDbconn.Open();
                    }
                    string sql = "";
                    OleDbDataAdapter da = null;
                    sql = "select * from [出口交单$]";
                    // The adapter is given the connection string rather than the opened
                    // connection, so it opens and closes its own. The open above mainly decides
                    // which provider string is used.
                    da = new OleDbDataAdapter(sql, OleDbconnstr);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    OleDbconn.Close();

                    DataTable bgdpropertytable = serverobj.CreateBgdPropertyTable();
                    // Columns are renamed by position, so the sheet's first six columns must be in
                    // this order whatever their headers say.
                    dt.Columns[0].ColumnName = "合同协议号";
                    dt.Columns[1].ColumnName = "报关单号";
                    dt.Columns[2].ColumnName = "出口发票号码";
                    dt.Columns[3].ColumnName = "身份证号";
                    dt.Columns[4].ColumnName = "原币汇率";
                    dt.Columns[5].ColumnName = "美元汇率";

                    // The loop starts at 1, so the first data row after the header row is never
                    // imported.
                    for (int i = 1;i<dt.Rows.Count;i++)
                    {
                        DataRow dr = bgdpropertytable.NewRow();
                        dr["cpcode"] = cpcode;
                        // Rows with no declaration number or no ID number are skipped entirely. A
                        // missing invoice number becomes an empty string and a missing rate
                        // becomes 0.
                        if (dt.Rows[i]["报关单号"] == DBNull.Value) continue;
                        dr["bsm"] = (string)dt.Rows[i]["报关单号"];
                        dr["jxs_date"] = DBNull.Value;
                        dr["bgwt_no"] = "";
                        if (dt.Rows[i]["身份证号"] == DBNull.Value) continue;
                        dr["IDNumber"] = (string)dt.Rows[i]["身份证号"];
                        if (dt.Rows[i]["出口发票号码"] == DBNull.Value) dr["inv_no"] = "";else dr["inv_no"] = (string)dt.Rows[i]["出口发票号码"];
                        if (dt.Rows[i]["原币汇率"] == DBNull.Value) dr["yb_hl"] = 0.0000;
                        else dr["yb_hl"] = Convert.ToDouble(dt.Rows[i]["原币汇率"]);
                        if (dt.Rows[i]["美元汇率"] == DBNull.Value) dr["usd_hl"] = 0.0000;
                        else dr["usd_hl"] = Convert.ToDouble(dt.Rows[i]["美元汇率"]);
                        dr["memo"] = "";
                        bgdpropertytable.Rows.Add(dr);
                    }

                    // All the collected rows are saved in one call. Any failure, including the
                    // provider fallback, is shown under the title 扩展信息上传失败.
                    serverobj.SaveBgdProperty(bgdpropertytable);
                    MessageBox.Show(this, "扩展信息上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "扩展信息上传失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 导出
        /// </summary>
        private void Export()
        {
            try
            {
                // The list is exported exactly as displayed, so any expanded detail rows are
                // exported along with the headers.
                Belsadex.Common.Server.TableToExcel(this.listView1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 功能按钮及菜单集合
        /// </summary>
        /// <param name="functionName"></param>
        private void RunFunction(string functionName)
        {
            // The keys are the buttons' display texts, so changing a button's Text without
            // changing its case here silently breaks that button. 导入 and 商务百事通数据 share one import.
            switch (functionName)
            {
                case "筛选":
                    if (filterObj.ShowDialog(this) == DialogResult.OK)
                    {
                        filterSql = filterObj.GetWhereSQL();
                        ShowData();
                    }
                    break;
                case "刷新":
                    ShowData();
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
                case "上传":
                    // The worker starts before the wait form is created. RunWorkerCompleted is
                    // raised through the UI message loop, which only runs once ShowDialog is
                    // pumping, and by then waitobj holds the new form.
                    backgroundWorker1.RunWorkerAsync();
                    waitobj = new WaitForm("正在上传报关单数据，请稍候……");
                    waitobj.ShowDialog(this);
                    break;
                case "上传台账":
                    BgdTzWorker.RunWorkerAsync();
                    waitobj = new WaitForm("正在上传报关单台账数据，请稍候……");
                    waitobj.ShowDialog(this);
                    break;
                case "上传扩展信息":
                    SaveBgdProperty();
                    break;
                case "补办报关单":
                    BBgdzm();
                    break;
                case "报关单文件解密":
                    XMLFileDecrypt();
                    break;
                case "导入":
                case "商务百事通数据":
                    ImportExcel();
                    break;
                case "税务海关数据":
                    ImportTaxExcel();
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

        #region ------- 事件 -------
        private void ToolStripButton_Click(object sender, EventArgs e)
        {
            // Only plain ToolStripButtons use this handler. The split buttons raise ButtonClick on
            // a different type and have their own handlers that pass a fixed key.
            RunFunction((sender as ToolStripButton).Text);
        }

        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking away from the icon toggles the row. Clicks on the icon are handled
            // in MouseUp, so one icon click toggles only once.
            if (!IsImage(this.listView1, new Point(e.X, e.Y)))
                this.ShowDataMX();
        }

        private void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (IsImage(this.listView1, new Point(e.X, e.Y)) && this.listView1.SelectedItems != null)
                this.ShowDataMX();
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Details are collapsed first so that detail lines are not sorted in among the
            // headers.
            HideAllMX();
            this.listView1.ListViewItemSorter = sortobj;
            //设置当前排序列
            this.sortobj.ColumnIndex = e.Column;
            //设置排序规则
            switch (e.Column)
            {
                // Columns 2 and 3 hold the yyyy-MM-dd dates and use the 整型 compare type. Columns
                // 14 and 15 (freight and insurance), 21, 23 and 25 (the three quantities) and 26
                // and 27 (the two amounts) are compared as floating point.
                case 2:
                case 3:
                    this.sortobj.CompareType = ListViewItemCompareType.整型;
                    break;
                case 14:
                case 15:
                case 21:
                case 23:
                case 25:
                case 26:
                case 27:
                    this.sortobj.CompareType = ListViewItemCompareType.浮点型;
                    break;
                default:
                    this.sortobj.CompareType = ListViewItemCompareType.文本型;
                    break;
            }
            // Called on every click, after the column and type are set and before the sort.
            this.sortobj.ConvertSortType();
            //排序方式
            this.listView1.Sort();
            //变色处理
            for (int i = 0; i < listView1.Items.Count; ++i)
            {
                // Sorting moves rows, so the stripes are redone by position: even rows get
                // WhiteSmoke and odd rows White.
                if (i % 2 == 0)
                    this.listView1.Items[i].BackColor = Color.WhiteSmoke;
                else
                    this.listView1.Items[i].BackColor = Color.White;
            }
            // The sorter is removed so that detail rows inserted when a header is expanded later
            // stay directly below their header and are not sorted.
            this.listView1.ListViewItemSorter = null;
        }

        #region ------- 线程方法 -------
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Upload();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Disposing the wait form ends its modal ShowDialog and gives control back to the
            // form. An exception thrown in Upload arrives here as e.Error.
            waitobj.Dispose();
            if (e.Error == null)
            {
                MessageBox.Show(this, "报关单数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BgdTzWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            UploadTz();
        }

        private void BgdTzWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Does the same as the upload handler for the ledger worker, including the same
            // success text.
            waitobj.Dispose();
            if (e.Error == null)
            {
                MessageBox.Show(this, "报关单数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// This item and the other split-button and menu handlers pass fixed keys, because their
        /// senders are not ToolStripButtons.
        /// </summary>
        private void UploadKzMenuItem_Click(object sender, EventArgs e)
        {
            RunFunction("上传扩展信息");
        }
        private void UploadTzButton_ButtonClick(object sender, EventArgs e)
        {
            RunFunction("上传台账");
        }
        private void toolStripButton1_ButtonClick(object sender, EventArgs e)
        {
            RunFunction("导入");
        }
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            RunFunction("商务百事通数据");
        }
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            RunFunction("税务海关数据");
        }
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            RunFunction("电子口岸解密数据");
        }
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            RunFunction("报关单文件解密");
        }
        #endregion

        #region ------- 窗体设计 -------
        /// <summary>
        /// Holds the image list, so Dispose releases it along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListView listView1;
        private ToolStrip toolStrip1;
        private ToolStripButton FilterButton;
        private StatusStrip statusStrip1;
        private ToolStripButton RefreshButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton EditButton;
        private ToolStripButton DelButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton ImportButton;
        private ToolStripButton ExportButton;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader15;
        private ImageList imageList1;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader20;
        private ToolStripButton HideAllButton;
        private ToolStripButton ShowAllButton;
        private ToolStripSeparator toolStripSeparator3;
        private ColumnHeader columnHeader21;
        private ColumnHeader columnHeader22;
        private ToolStripSeparator toolStripSeparator4;
        private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private ColumnHeader columnHeader26;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton UploadButton;
        private BackgroundWorker backgroundWorker1;
        private ToolStripButton BgdPrintButton;
        private BackgroundWorker BgdTzWorker;
        private ToolStripButton DelAllButton;
        private ColumnHeader columnHeader27;
        private OpenFileDialog openFileDialog1;
        private ColumnHeader columnHeader28;
        private ToolStripSplitButton UploadTzButton;
        private ToolStripMenuItem UploadKzMenuItem;
        private ToolStripSplitButton toolStripButton1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem toolStripMenuItem4;

        /// <summary>
        /// Disposes the designer container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the columns in AddRange fixes the column indexes that ShowData, ShowDataMX
        /// and the sort code use: 0 to 15 are header fields, 16 to 25 are line fields, and 26 and
        /// 27 are the two amounts. Images 0, 1 and 2 in imageList1 are the collapsed, expanded and
        /// detail markers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BgdBrowseForm));
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader18 = new ColumnHeader();
            this.columnHeader23 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader28 = new ColumnHeader();
            this.columnHeader21 = new ColumnHeader();
            this.columnHeader20 = new ColumnHeader();
            this.columnHeader26 = new ColumnHeader();
            this.columnHeader22 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader19 = new ColumnHeader();
            this.columnHeader14 = new ColumnHeader();
            this.columnHeader24 = new ColumnHeader();
            this.columnHeader25 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader15 = new ColumnHeader();
            this.columnHeader27 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader11 = new ColumnHeader();
            this.columnHeader12 = new ColumnHeader();
            this.columnHeader13 = new ColumnHeader();
            this.columnHeader16 = new ColumnHeader();
            this.columnHeader17 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.toolStrip1 = new ToolStrip();
            this.FilterButton = new ToolStripButton();
            this.RefreshButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.EditButton = new ToolStripButton();
            this.DelButton = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.DelAllButton = new ToolStripButton();
            this.BgdPrintButton = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.HideAllButton = new ToolStripButton();
            this.ShowAllButton = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.ImportButton = new ToolStripButton();
            this.UploadButton = new ToolStripButton();
            this.UploadTzButton = new ToolStripSplitButton();
            this.UploadKzMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.toolStripButton1 = new ToolStripSplitButton();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.ExportButton = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.backgroundWorker1 = new BackgroundWorker();
            this.BgdTzWorker = new BackgroundWorker();
            this.openFileDialog1 = new OpenFileDialog();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.toolStripMenuItem4 = new ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader18,
            this.columnHeader23,
            this.columnHeader5,
            this.columnHeader28,
            this.columnHeader21,
            this.columnHeader20,
            this.columnHeader26,
            this.columnHeader22,
            this.columnHeader6,
            this.columnHeader19,
            this.columnHeader14,
            this.columnHeader24,
            this.columnHeader25,
            this.columnHeader2,
            this.columnHeader7,
            this.columnHeader15,
            this.columnHeader27,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader16,
            this.columnHeader17});
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(0, 25);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(866, 398);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.MouseDoubleClick += new MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listView1.MouseUp += new MouseEventHandler(this.listView1_MouseUp);
            this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "报关单编号";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "核销单号码";
            this.columnHeader3.Width = 90;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "出口日期";
            this.columnHeader4.TextAlign = HorizontalAlignment.Center;
            this.columnHeader4.Width = 80;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "截止日期";
            this.columnHeader18.TextAlign = HorizontalAlignment.Center;
            this.columnHeader18.Width = 80;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "进料登记册号码";
            this.columnHeader23.Width = 140;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "出口口岸";
            this.columnHeader5.Width = 90;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "货源地";
            this.columnHeader28.Width = 90;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "出口发票号码";
            this.columnHeader21.Width = 120;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "合同号";
            this.columnHeader20.Width = 120;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "运单号";
            this.columnHeader26.Width = 120;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "目的国";
            this.columnHeader22.Width = 120;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "贸易方式";
            this.columnHeader6.Width = 120;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "成交方式";
            this.columnHeader19.Width = 70;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "币别";
            this.columnHeader14.Width = 90;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "运费";
            this.columnHeader24.TextAlign = HorizontalAlignment.Right;
            this.columnHeader24.Width = 90;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "保险费";
            this.columnHeader25.TextAlign = HorizontalAlignment.Right;
            this.columnHeader25.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "序号";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "商品代码";
            this.columnHeader7.Width = 100;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "商品名称";
            this.columnHeader15.Width = 150;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "海关商品名称";
            this.columnHeader27.Width = 150;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "单位1";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "数量1";
            this.columnHeader9.TextAlign = HorizontalAlignment.Right;
            this.columnHeader9.Width = 90;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "单位2";
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "数量2";
            this.columnHeader11.TextAlign = HorizontalAlignment.Right;
            this.columnHeader11.Width = 90;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "单位3";
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "数量3";
            this.columnHeader13.TextAlign = HorizontalAlignment.Right;
            this.columnHeader13.Width = 90;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "原币离岸价";
            this.columnHeader16.TextAlign = HorizontalAlignment.Right;
            this.columnHeader16.Width = 90;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "美元离岸价";
            this.columnHeader17.TextAlign = HorizontalAlignment.Right;
            this.columnHeader17.Width = 90;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "+.gif");
            this.imageList1.Images.SetKeyName(1, "-1.gif");
            this.imageList1.Images.SetKeyName(2, "xline.gif");
            this.imageList1.Images.SetKeyName(3, "dian.gif");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.FilterButton,
            this.RefreshButton,
            this.toolStripSeparator1,
            this.EditButton,
            this.DelButton,
            this.toolStripSeparator2,
            this.DelAllButton,
            this.BgdPrintButton,
            this.toolStripSeparator4,
            this.HideAllButton,
            this.ShowAllButton,
            this.toolStripSeparator3,
            this.ImportButton,
            this.UploadButton,
            this.UploadTzButton,
            this.toolStripSeparator5,
            this.toolStripDropDownButton1,
            this.toolStripButton1,
            this.ExportButton});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(866, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // FilterButton
            // 
            this.FilterButton.Image = ((Image)(resources.GetObject("FilterButton.Image")));
            this.FilterButton.ImageTransparentColor = Color.Magenta;
            this.FilterButton.Name = "FilterButton";
            this.FilterButton.Size = new Size(52, 22);
            this.FilterButton.Text = "筛选";
            this.FilterButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // RefreshButton
            // 
            this.RefreshButton.Image = ((Image)(resources.GetObject("RefreshButton.Image")));
            this.RefreshButton.ImageTransparentColor = Color.Magenta;
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new Size(52, 22);
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // EditButton
            // 
            this.EditButton.Image = ((Image)(resources.GetObject("EditButton.Image")));
            this.EditButton.ImageTransparentColor = Color.Magenta;
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new Size(52, 22);
            this.EditButton.Text = "修改";
            this.EditButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // DelButton
            // 
            this.DelButton.Image = ((Image)(resources.GetObject("DelButton.Image")));
            this.DelButton.ImageTransparentColor = Color.Magenta;
            this.DelButton.Name = "DelButton";
            this.DelButton.Size = new Size(52, 22);
            this.DelButton.Text = "删除";
            this.DelButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // DelAllButton
            // 
            this.DelAllButton.Image = ((Image)(resources.GetObject("DelAllButton.Image")));
            this.DelAllButton.ImageTransparentColor = Color.Magenta;
            this.DelAllButton.Name = "DelAllButton";
            this.DelAllButton.Size = new Size(76, 22);
            this.DelAllButton.Text = "批量删除";
            this.DelAllButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // BgdPrintButton
            // 
            this.BgdPrintButton.Image = ((Image)(resources.GetObject("BgdPrintButton.Image")));
            this.BgdPrintButton.ImageTransparentColor = Color.Magenta;
            this.BgdPrintButton.Name = "BgdPrintButton";
            this.BgdPrintButton.Size = new Size(88, 22);
            this.BgdPrintButton.Text = "报关单打印";
            this.BgdPrintButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 25);
            // 
            // HideAllButton
            // 
            this.HideAllButton.Image = ((Image)(resources.GetObject("HideAllButton.Image")));
            this.HideAllButton.ImageTransparentColor = Color.Magenta;
            this.HideAllButton.Name = "HideAllButton";
            this.HideAllButton.Size = new Size(76, 22);
            this.HideAllButton.Text = "收缩所有";
            this.HideAllButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // ShowAllButton
            // 
            this.ShowAllButton.Image = ((Image)(resources.GetObject("ShowAllButton.Image")));
            this.ShowAllButton.ImageTransparentColor = Color.Magenta;
            this.ShowAllButton.Name = "ShowAllButton";
            this.ShowAllButton.Size = new Size(76, 22);
            this.ShowAllButton.Text = "展开所有";
            this.ShowAllButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // ImportButton
            // 
            this.ImportButton.Image = ((Image)(resources.GetObject("ImportButton.Image")));
            this.ImportButton.ImageTransparentColor = Color.Magenta;
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new Size(52, 22);
            this.ImportButton.Text = "下载";
            this.ImportButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // UploadButton
            // 
            this.UploadButton.Image = ((Image)(resources.GetObject("UploadButton.Image")));
            this.UploadButton.ImageTransparentColor = Color.Magenta;
            this.UploadButton.Name = "UploadButton";
            this.UploadButton.Size = new Size(52, 22);
            this.UploadButton.Text = "上传";
            this.UploadButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // UploadTzButton
            // 
            this.UploadTzButton.DropDownItems.AddRange(new ToolStripItem[] {
            this.UploadKzMenuItem});
            this.UploadTzButton.Image = ((Image)(resources.GetObject("UploadTzButton.Image")));
            this.UploadTzButton.ImageTransparentColor = Color.Magenta;
            this.UploadTzButton.Name = "UploadTzButton";
            this.UploadTzButton.Size = new Size(88, 22);
            this.UploadTzButton.Text = "上传台账";
            this.UploadTzButton.ButtonClick += new EventHandler(this.UploadTzButton_ButtonClick);
            // 
            // UploadKzMenuItem
            // 
            this.UploadKzMenuItem.Name = "UploadKzMenuItem";
            this.UploadKzMenuItem.Size = new Size(152, 22);
            this.UploadKzMenuItem.Text = "上传扩展信息";
            this.UploadKzMenuItem.Click += new EventHandler(this.UploadKzMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.toolStripButton1.Image = ((Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new Size(64, 21);
            this.toolStripButton1.Text = "导入";
            this.toolStripButton1.ButtonClick += new EventHandler(this.toolStripButton1_ButtonClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(172, 22);
            this.toolStripMenuItem1.Text = "商务百事通数据";
            this.toolStripMenuItem1.Click += new EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(172, 22);
            this.toolStripMenuItem2.Text = "税务海关数据";
            this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(172, 22);
            this.toolStripMenuItem3.Text = "电子口岸解密数据";
            this.toolStripMenuItem3.Click += new EventHandler(this.toolStripMenuItem3_Click);
            // 
            // ExportButton
            // 
            this.ExportButton.Image = ((Image)(resources.GetObject("ExportButton.Image")));
            this.ExportButton.ImageTransparentColor = Color.Magenta;
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new Size(52, 21);
            this.ExportButton.Text = "导出";
            this.ExportButton.Click += new EventHandler(this.ToolStripButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new Point(0, 423);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(866, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(75, 17);
            this.toolStripStatusLabel1.Text = "总共0条记录";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // BgdTzWorker
            // 
            this.BgdTzWorker.DoWork += new DoWorkEventHandler(this.BgdTzWorker_DoWork);
            this.BgdTzWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BgdTzWorker_RunWorkerCompleted);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "EXCEL文件|*.XLS";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem4});
            this.toolStripDropDownButton1.Image = ((Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new Size(61, 22);
            this.toolStripDropDownButton1.Text = "工具";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Image = ((Image)(resources.GetObject("toolStripMenuItem4.Image")));
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(160, 22);
            this.toolStripMenuItem4.Text = "报关单文件解密";
            this.toolStripMenuItem4.Click += new EventHandler(this.toolStripMenuItem4_Click);
            // 
            // BgdBrowseForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(866, 445);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BgdBrowseForm";
            this.Text = "报关单管理";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
