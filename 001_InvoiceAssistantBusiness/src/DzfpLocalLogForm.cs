/*
 * Lists the electronic invoice results produced by the local invoicing software, archives the ones
 * that are logged with a download link, and prints, opens or exports the listed invoices. A query
 * runs ShowData on backgroundWorker1 behind a modal WaitForm. ShowData pairs each input XML in the
 * configured backup folder with its result file, builds one list row per pair, and touches the
 * list only through Invoke. Toolbar clicks go through ToolButton_Click to RunFunction, which picks
 * the action from the clicked item's text. Batch printing collects the link column of checked rows
 * and hands it to PrintPDFV4 or PrintPDF, which share the printer and copy count chosen in
 * printDialog1.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.IO;
using JalteRel.WinForm;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net;
using System.Data.SqlClient;
using System.Web;
using System.Drawing;
using System.Drawing.Printing;
using System.Diagnostics;
using Belsadex.Common;
using Belsadex.Service;
using Belsadex.Tssb;

namespace InvoiceAssistant.Business
{
    public partial class DzfpLocalLogForm : Form
    {
        // 用于打印位图的变量
        private int destWidth = 0;
        /// <summary>
        /// Set by PrintImageDocument, together with destWidth, to A4 point dimensions in the
        /// orientation of the loaded image.
        /// </summary>
        private int destHeight = 0;

        /// <summary>
        /// Server bound to the company code; it supplies company info, access tokens and the log
        /// and property saves.
        /// </summary>
        private Server serverobj;
        /// <summary>
        /// Holds the bitmap between PrintImageDocument and doc_PrintPage; doc_PrintPage disposes it
        /// and sets it to null after drawing.
        /// </summary>
        private Bitmap imageObj;

        /// <summary>
        /// Company code passed to the constructor; it builds serverobj, the company lookup in
        /// ShowData and the cpcode column of every saved log row.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Reused for every column click so the comparer keeps its settings between clicks.
        /// </summary>
        private ListViewItemCompare sortobj = new ListViewItemCompare();     //排序对象
        private VersionType VersionType;

        /// <summary>
        /// One Process object is reused for every shell print in PrintDocument and killed in the
        /// finalizer if it is still set.
        /// </summary>
        private Process pdfDocumentPrintObj = null;
        /// <summary>
        /// Created in RunFunction for each query and disposed in
        /// backgroundWorker1_RunWorkerCompleted, which closes the modal wait dialog.
        /// </summary>
        private WaitForm waitobj;

        public DzfpLocalLogForm(string cpcode,VersionType versionType)
        {
            // Must run first because every control referenced below is created by
            // InitializeComponent.
            InitializeComponent();

            this.cpcode = cpcode;
            this.VersionType = versionType;
            serverobj = new Server(cpcode);

            // Selects the first print layout so PageType.SelectedIndex is 0 rather than -1 when
            // printing starts.
            PageType.SelectedIndex = 0;
            // The batch print split button is hidden in the designer and shown only for these
            // three editions; other editions keep only the fields and buttons that stay visible.
            switch (this.VersionType)
            {
                case VersionType.专业版:
                case VersionType.企业版:
                case VersionType.集团版:
                    InvoicePrintButton.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Kills any shell print process that is still referenced when the form is finalized; Kill
        /// throws if the process never started or has already exited, and the empty catch swallows
        /// that.
        /// </summary>
        ~DzfpLocalLogForm()
        {
            try
            {
                if (pdfDocumentPrintObj != null) pdfDocumentPrintObj.Kill();
            }
            catch
            { }
        }

        /// <summary>
        /// 选择列表项
        /// </summary>
        /// <param name="type"></param>
        private void SelectItem(int type)
        {
            // type 1 checks every row, 2 inverts each check, 3 unchecks every row; any other value
            // changes nothing.
            foreach (ListViewItem item in listView1.Items)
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

        /// <summary>
        /// 获取打印份数
        /// </summary>
        /// <returns></returns>
        private int GetCopies()
        {
            // Copies allows at most two characters, so valid input gives 0 to 99, and "-1" parses
            // to -1; text such as "" or "ab" fails Convert.ToInt16 and falls back to 1.
            try
            {
                return Convert.ToInt16(Copies.Text);
            }
            catch
            {
                return 1;
            }
        }

        /// <summary>
        /// 列表标题点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Setting the sorter only for the duration of the click keeps later Items.Add calls in
            // ShowData from inserting rows in sorted order.
            listView1.ListViewItemSorter = sortobj;

            //按标题类型排序
            switch(e.Column)
            {
                // Columns 4 and 7 hold the invoice date (yyyy-MM-dd) and the date with time, so
                // they compare as dates; 11 and 12 hold amount and tax, so they compare as
                // numbers.
                case 4:
                case 7:
                    sortobj.CompareType = ListViewItemCompareType.日期;
                    break;
                case 11:
                case 12:
                    sortobj.CompareType = ListViewItemCompareType.数值;
                    break;
                default:
                    sortobj.CompareType = ListViewItemCompareType.文本;
                    break;
            }
            // ConvertSortType is called before the column index is set, on every click, including
            // the first click on a new column.
            sortobj.ConvertSortType();
            sortobj.ColumnIndex = e.Column;
            // After sorting, the alternating WhiteSmoke and White backgrounds are recomputed by
            // position, because rows keep the colors they had before the sort.
            listView1.Sort();
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (i % 2 == 0)
                    listView1.Items[i].BackColor = Color.WhiteSmoke;
                else
                    listView1.Items[i].BackColor = Color.White;
            }

            // Clearing the sorter leaves the current order in place.
            listView1.ListViewItemSorter = null;
        }
        #region 按钮菜单事件
        private void ToolButton_Click(object sender, EventArgs e)
        {
            // ToString on a ToolStripItem returns its Text, so the button or menu label is the key
            // RunFunction switches on; renaming a label in the designer without changing
            // RunFunction silently disables that action.
            RunFunction(sender.ToString());
        }


        /// <summary>
        /// Takes the 18-digit group between two underscores in the file name; for example
        /// "IA_123456789012345678_1.XML" yields "123456789012345678", and a name without such a
        /// group yields "".
        /// </summary>
        private string GetBsm(string fileName)
        {
            Regex regex = new Regex(@"_(?<proto>[0-9]{18})_", RegexOptions.IgnoreCase);
            Match match = regex.Match(fileName);

            if (match.Success)
                return match.Result("${proto}");
            else
                return "";
        }
        /// <summary>
        /// 显示记录集
        /// </summary>
        private void ShowData()
        {
            try
            {
                // Configuration supplies the login name and password for the second download
                // client and the backup and result folder paths.
                DataRow configRow = Server.GetConfiguration();

                //设置鉴权账号密钥
                string nsrsbh = "";
                // An empty company table aborts the whole query with an error message instead of
                // listing anything.
                DataTable cpTable = serverobj.GetTssbCpinfo(this.cpcode);
                if (cpTable.Rows.Count == 0)
                {
                    throw new Exception("获取企业配置文件错误！");
                }
                // Uses shxy_no as the tax number when it is not empty, otherwise nsrdj_no; this
                // number selects the access token below.
                if ((string)cpTable.Rows[0]["shxy_no"] != "") nsrsbh = (string)cpTable.Rows[0]["shxy_no"];
                else nsrsbh = (string)cpTable.Rows[0]["nsrdj_no"];

                Authentication.WebAisino webaisino = new Authentication.WebAisino("YOUR_APP_KEY", "YOUR_APP_SECRET", nsrsbh);
                // An empty token makes ShowData skip the first download client and use only the
                // logged-in second client for each link.
                webaisino.AppToken = serverobj.GetAisinoAccessToken(nsrsbh);

                //设置登录账号密码
                Authentication.WebElectronicInvoice web = new Authentication.WebElectronicInvoice("", (string)configRow["AisinoUserName"], (string)configRow["AisinoPassword"]);

                string fileBackupPath = "", fileResultPath = "";
                // Input XML files are read from EBackupPath and their result files from
                // EResultPath; both must be set or the query stops with a message.
                fileBackupPath = (string)configRow["EBackupPath"];
                fileResultPath = (string)configRow["EResultPath"];
                if (fileBackupPath == "" || fileResultPath == "")
                    throw new Exception("请设置“电子发票设置→本机开票软件导入设置”的备份路径、回写路径！");

                // A trailing backslash is added so plain concatenation works, for example "D:\bak"
                // becomes "D:\bak\".
                if (!fileBackupPath.EndsWith("\\")) fileBackupPath += "\\";
                if (!fileResultPath.EndsWith("\\")) fileResultPath += "\\";
                // Counts only rows actually added to the list; it becomes the total shown in the
                // status bar.
                int i = 0;
                // ShowData runs on the worker thread, so every list change goes through Invoke;
                // the BeginUpdate here must be matched by the EndUpdate on success or in the catch
                // block.
                this.Invoke((MethodInvoker)delegate { listView1.Items.Clear(); listView1.BeginUpdate(); });
                // The filter text is placed inside the pattern, so "123" gives "IA_*123*.XML" and
                // an empty filter lists every IA_ file.
                string[] fileList = Directory.GetFiles(fileBackupPath, "IA_*" + FilterText.Text + "*.XML");
                foreach (string fileName in fileList)
                {
                    string resultFileName = "";
                    // The result file shares the input file's base name plus "_开票结果"; when both an
                    // .XML and a .TXT exist, the later .TXT check wins.
                    if (File.Exists(fileResultPath + Path.GetFileNameWithoutExtension(fileName) + "_开票结果.XML"))
                        resultFileName = Path.GetFileNameWithoutExtension(fileName) + "_开票结果.XML";
                    if (File.Exists(fileResultPath + Path.GetFileNameWithoutExtension(fileName) + "_开票结果.TXT"))
                        resultFileName = Path.GetFileNameWithoutExtension(fileName) + "_开票结果.TXT";

                    // Input files without any result file are not listed.
                    if (resultFileName == "")
                        continue;

                    DataSet dsResult = new DataSet();
                    // ReadXml parses the result as XML whatever its extension, so a .TXT result
                    // must also contain XML.
                    dsResult.ReadXml(fileResultPath + resultFileName);

                    //跳过多条结果的记录
                    if (dsResult.Tables.Count>2)
                    {
                        // More than two tables in a result file means several results, and such
                        // files are not listed.
                        continue;
                    }

                    // The last row of the last table is taken as the result; it supplies the
                    // invoice code, number, date, return code and message.
                    DataRow drResultInfo =dsResult.Tables[dsResult.Tables.Count-1].Rows[dsResult.Tables[dsResult.Tables.Count-1].Rows.Count-1];

                    decimal je = 0, se = 0;
                    string gmfname = "", gmftaxno = "";
                    DataSet dsInput = new DataSet();
                    dsInput.ReadXml(fileName);
                    // Only inputs that parse into exactly five tables are listed; the third
                    // table's first row holds the totals and buyer fields.
                    if (dsInput.Tables.Count != 5)
                        continue;

                    DataRow dr = dsInput.Tables[2].Rows[0];
                    je = Convert.ToDecimal(dr["HJJE"]);
                    se = Convert.ToDecimal(dr["HJSE"]);
                    gmfname = (string)dr["GMF_MC"];
                    gmftaxno = (string)dr["GMF_NSRSBH"];
                    
                    string[] colItem = new string[this.listView1.Columns.Count];
                    // Column order matches the designer's column headers; the index positions are
                    // also relied on by SaveDzfpLog, OpenInvoice, PrintInvoice and the column
                    // sort.
                    colItem[0] = GetBsm(Path.GetFileName(fileName));//报关单编号

                    //提取发票交易流水号
                    colItem[1] = (string)dr["FPQQLSH"];

                    //提取发票代码
                    colItem[2] = "";
                    try
                    {
                        // A missing FP_DM or FP_HM field throws on access and leaves the column
                        // empty instead of stopping the loop.
                        colItem[2] = (string)drResultInfo["FP_DM"];
                    }
                    catch
                    {}

                    //提取发票号码
                    colItem[3] = "";
                    try
                    {
                        colItem[3] = (string)drResultInfo["FP_HM"];
                    }
                    catch
                    {}

                    //提取开票日期
                    colItem[4] = "";
                    try
                    {
                        // KPRQ is tried first as a 14-digit yyyyMMddHHmmss stamp and then as the
                        // yyyy年MM月dd日 form; either gives yyyy-MM-dd, and if both fail the date
                        // column stays empty.
                        colItem[4]= DateTime.ParseExact((string)drResultInfo["KPRQ"], "yyyyMMddHHmmss", null).ToString("yyyy-MM-dd");
                    }
                    catch
                    {
                        try
                        {
                            colItem[4] = DateTime.ParseExact((string)drResultInfo["KPRQ"], "yyyy年MM月dd日", null).ToString("yyyy-MM-dd");
                        }
                        catch{}
                    }

                    //提取发票链接
                    colItem[5] = "";
                    try
                    {
                        // A link is requested only when both code and number are present; an empty
                        // date in column 4 makes Convert.ToDateTime throw, and the outer catch
                        // leaves the link empty.
                        if ((string)drResultInfo["FP_DM"]!="" && (string)drResultInfo["FP_HM"]!="")
                        {
                            // The first client is tried only with a token, and its own failure is
                            // swallowed so that the second client still gets a chance.
                            if (webaisino.AppToken != "")
                            {
                                try
                                {
                                    colItem[5] = webaisino.DownloadElectronicInvoice((string)drResultInfo["FP_DM"], (string)drResultInfo["FP_HM"], Convert.ToDateTime(colItem[4]).Date, je, se);
                                }
                                catch { }
                            }
                            if (colItem[5] == "")
                            {
                                // Waits three seconds before calling the second client whenever
                                // the first produced no link.
                                Thread.Sleep(3000);
                                colItem[5] = web.DownloadElectronicInvoice((string)drResultInfo["FP_DM"], (string)drResultInfo["FP_HM"], Convert.ToDateTime(colItem[4]).Date, je, se);
                            }
                        }
                    }
                    catch{}

                    // Only return code "0000" counts as success; any other code marks the row as
                    // failed and later paints it red.
                    if ((string)drResultInfo["RETURNCODE"] == "0000")
                        colItem[6] = "开票成功";
                    else
                        colItem[6] = "开票失败";

                    //开票日期提取带时分秒
                    colItem[7] = "";
                    try
                    {
                        // Same parsing as column 4 but keeps the time when the 14-digit form
                        // matches; the Chinese date form yields only the date.
                        colItem[7] = DateTime.ParseExact((string)drResultInfo["KPRQ"], "yyyyMMddHHmmss", null).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    catch
                    {
                        try
                        {
                            colItem[7] = DateTime.ParseExact((string)drResultInfo["KPRQ"], "yyyy年MM月dd日", null).ToString("yyyy-MM-dd");
                        }
                        catch { }
                    }

                    // The result message goes into the status column as text, next to the success
                    // or failure marker in column 6.
                    colItem[8] = (string)drResultInfo["RETURNMSG"];

                    //购方信息
                    colItem[9] = gmfname;//购方名称
                    colItem[10] = gmftaxno;//购方税号

                    //金额税额
                    colItem[11] = je.ToString("0.00");
                    // Amount and tax are formatted with two decimals, for example 4690.27 and
                    // 609.73, which the numeric sort on columns 11 and 12 reads back.
                    colItem[12] = se.ToString("0.00");

                    ListViewItem item = new ListViewItem(colItem);
                    // The count is read before this row is added, so rows 0, 2, 4 and so on get
                    // WhiteSmoke, matching the stripes applied after sorting.
                    if (this.listView1.Items.Count % 2 == 0)
                        item.BackColor = Color.WhiteSmoke;
                    if ((string)drResultInfo["RETURNCODE"] != "0000")
                        item.ForeColor = Color.Red;

                    //保存日志记录
                    if (SaveDzfpLog(item))
                    {
                        // Archive root is backup\EInvoice\ under the application folder, with
                        // backup and result subfolders created on first use.
                        string backupPath = Application.StartupPath;
                        if (!backupPath.EndsWith("\\")) backupPath += "\\";
                        backupPath += "backup\\EInvoice\\";

                        if (!Directory.Exists(backupPath + "backup"))
                            Directory.CreateDirectory(backupPath + "backup");
                        if (!Directory.Exists(backupPath + "result"))
                            Directory.CreateDirectory(backupPath + "result");

                        // Copies overwrite earlier archives of the same name; the originals are
                        // deleted only after both copies succeed, so a logged pair leaves the
                        // source folders and is not listed by later queries.
                        File.Copy(fileName, backupPath + "backup\\" + Path.GetFileName(fileName), true);
                        File.Copy(fileResultPath + resultFileName, backupPath + "result\\" + resultFileName, true);
                        File.Delete(fileName);
                        File.Delete(fileResultPath + resultFileName);
                    }

                    // The row is still shown even when it was not logged or archived.
                    this.Invoke((MethodInvoker)delegate { listView1.Items.Add(item); });
                    i++;
                }
                // The captured counter i is read inside the delegate, which Invoke runs before
                // ShowData continues.
                this.Invoke((MethodInvoker)delegate { listView1.EndUpdate(); statusStrip1.Items[0].Text = "总共" + i.ToString() + "条记录"; });
            }
            catch (Exception exp)
            {
                try
                {
                    // EndUpdate is wrapped separately so a failure there does not prevent the
                    // error message from being shown.
                    this.Invoke((MethodInvoker)delegate { listView1.EndUpdate(); });
                }
                catch{}
                this.Invoke((MethodInvoker)delegate { MessageBox.Show(this, exp.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); });
            }
        }

        /// <summary>
        /// 保存电子发票开票日志
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private bool SaveDzfpLog(ListViewItem item)
        {
            try
            {
                // Builds a one-row table named "log" with empty-string defaults, so columns not
                // filled below, such as invoiceImageUrl, are saved as "".
                DataTable dtLog = new DataTable();
                dtLog.Columns.Add("cpcode", typeof(string));
                dtLog.Columns["cpcode"].DefaultValue = "";
                dtLog.Columns.Add("bsm", typeof(string));
                dtLog.Columns["bsm"].DefaultValue = "";
                dtLog.Columns.Add("fpqqlsh", typeof(string));
                dtLog.Columns["fpqqlsh"].DefaultValue = "";
                dtLog.Columns.Add("fp_dm", typeof(string));
                dtLog.Columns["fp_dm"].DefaultValue = "";
                dtLog.Columns.Add("inv_no", typeof(string));
                dtLog.Columns["inv_no"].DefaultValue = "";
                dtLog.Columns.Add("kprq", typeof(DateTime));
                dtLog.Columns.Add("invoiceFileUrl", typeof(string));
                dtLog.Columns["invoiceFileUrl"].DefaultValue = "";
                dtLog.Columns.Add("invoiceImageUrl", typeof(string));
                dtLog.Columns["invoiceImageUrl"].DefaultValue = "";
                dtLog.Columns.Add("statusMsg", typeof(string));
                dtLog.Columns["statusMsg"].DefaultValue = "";
                dtLog.TableName = "log";
                dtLog.AcceptChanges();

                // Rows without both an invoice code and number are not saved and return false.
                if (item.SubItems[2].Text != "" && item.SubItems[3].Text != "")
                {
                    DataRow dr = dtLog.NewRow();
                    dr["cpcode"] = cpcode;
                    dr["bsm"] = item.SubItems[0].Text;
                    dr["fpqqlsh"] = item.SubItems[1].Text;
                    dr["fp_dm"] = item.SubItems[2].Text;
                    dr["inv_no"] = item.SubItems[3].Text;
                    // An empty or unparsable date in column 4 throws here, and the outer catch
                    // turns that into false.
                    dr["kprq"] = Convert.ToDateTime(item.SubItems[4].Text);
                    dr["invoiceFileUrl"] = item.SubItems[5].Text;
                    dr["statusMsg"] = item.SubItems[6].Text;
                    dtLog.Rows.Add(dr);
                    // A failure inside SaveDzfpLog on the server throws and yields false, so the
                    // files stay in place and the row is tried again on the next query.
                    serverobj.SaveDzfpLog(dtLog);
                    try
                    {
                        // A failed property update is ignored and does not affect the result.
                        serverobj.SaveBgdProperty(item.SubItems[0].Text, item.SubItems[3].Text, Convert.ToDateTime(item.SubItems[4].Text));
                    }
                    catch
                    { }
                    // True only when the log was saved and a download link exists, which is what
                    // ShowData requires before archiving and deleting the source files.
                    if (item.SubItems[5].Text != "")
                        return true;
                }
            }
            catch{}
            return false;
        }

        /// <summary>
        /// 打印图片对象页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            int x = e.MarginBounds.X;
            int y = e.MarginBounds.Y;
            int nWidth = imageObj.Width;
            int nHeight = imageObj.Height;

            // The target rectangle starts as the full page and is shrunk to the image size in each
            // direction; for example a 600 by 400 pixel image on an 827 by 1169 page is drawn into
            // 600 by 400, unscaled.
            Rectangle rt = e.PageBounds;

            GraphicsUnit units = GraphicsUnit.Pixel;
            RectangleF rectf = imageObj.GetBounds(ref units);
            if (rectf.Width < rt.Width) rt.Width = (int)rectf.Width;
            if (rectf.Height < rt.Height) rt.Height = (int)rectf.Height;

            // Draws the whole image; HasMorePages is never set, so the document ends after this
            // one page.
            e.Graphics.DrawImage(imageObj, rt, 0, 0, imageObj.Width, imageObj.Height, GraphicsUnit.Pixel);
            // Releases the bitmap as soon as it has been drawn; a second PrintPage call on the
            // same document would find imageObj null.
            imageObj.Dispose();
            imageObj = null;
        }

        /// <summary>
        /// 打印传统图片格式文档
        /// </summary>
        /// <param name="fileName"></param>
        private void PrintImageDocument(string fileName)
        {
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = Path.GetFileName(fileName);
            // Zero margins so the page-bounds drawing in doc_PrintPage starts at the paper edge.
            Margins margins = new Margins(0, 0, 0, 0);
            doc.DefaultPageSettings.Margins = margins;
            imageObj = new Bitmap(fileName);
            // A wider-than-tall image prints landscape; 842 by 595 and 595 by 842 are A4 in
            // points.
            if (imageObj.Width > imageObj.Height)
            {
                doc.DefaultPageSettings.Landscape = true;
                destWidth = 842;
                destHeight = 595;
            }
            else
            {
                doc.DefaultPageSettings.Landscape = false;
                destWidth = 595;
                destHeight = 842;
            }

            // Any paper size named exactly "A4" is used; if several match the last one wins, and
            // if none match the printer default stays.
            foreach (PaperSize ps in doc.PrinterSettings.PaperSizes)
            {
                if (ps.PaperName.Equals("A4"))
                    doc.DefaultPageSettings.PaperSize = ps;
            }

            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);

            try
            {
                // StandardPrintController sends the job without the progress dialog that the
                // default controller shows.
                PrintController printCon = new StandardPrintController();
                doc.PrintController = printCon;
                doc.Print();
            }
            catch
            {
                // Any printing error is replaced by a fixed message, so the original exception
                // text is not shown.
                throw new Exception("图片文档打印出错！");
            }
        }

        /// <summary>
        /// 打印PDF格式文档
        /// </summary>
        /// <param name="fileName"></param>
        private void PrintDocument(string fileName)
        {
            // Missing files are reported before a process is started.
            if (!File.Exists(fileName))
                throw new Exception("打印文档不存在！");

            // The same Process object is reused for later calls, with its start info overwritten
            // each time.
            if (pdfDocumentPrintObj == null)
                pdfDocumentPrintObj = new Process();

            pdfDocumentPrintObj.StartInfo.CreateNoWindow = true;
            pdfDocumentPrintObj.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // UseShellExecute with the "print" verb lets the shell's registered print handler for
            // the file type do the printing.
            pdfDocumentPrintObj.StartInfo.UseShellExecute = true;
            pdfDocumentPrintObj.StartInfo.FileName = fileName;
            pdfDocumentPrintObj.StartInfo.Verb = "print";
            pdfDocumentPrintObj.Start();
        }

        /// <summary>
        /// 电子发票采用pdf格式时可查看并打印
        /// </summary>
        private void OpenInvoice()
        {
            try
            {
                // MultiSelect is off, so SelectedItems[0] is the only selected row; its link
                // column is opened with the shell's default handler, and rows without a link do
                // nothing.
                if (listView1.SelectedItems.Count>0 && listView1.SelectedItems[0].SubItems[5].Text!="")
                    Process.Start(listView1.SelectedItems[0].SubItems[5].Text);
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 方法枚举——批量打印电子发票
        /// </summary>
        private void PrintInvoice()
        {
            try
            {
                // Collects links of checked rows in list order; checked rows with an empty link
                // are skipped silently.
                List<string> url = new List<string>();
                foreach (ListViewItem item in listView1.Items)
                {
                    if (item.Checked)
                    {
                        try
                        {
                            if (item.SubItems[5].Text != "")
                            {
                                url.Add(item.SubItems[5].Text);
                            }
                        }
                        catch (Exception exp)
                        {
                            // A failure reading a row is written into that row's last column and
                            // the loop continues with the next row.
                            item.SubItems[item.SubItems.Count - 1].Text = exp.Message;
                        }
                    }
                }

                if (url.Count > 0)
                {
                    // Environment.Version is the runtime version, so a 4.x runtime takes the
                    // reflection-based path and other runtimes call the library directly.
                    if (System.Environment.Version.ToString().StartsWith("4"))
                        PrintPDFV4(url.ToArray(), PageType.SelectedIndex);
                    else
                        PrintPDF(url.ToArray(), PageType.SelectedIndex);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 方法枚举——批量打印本地文件
        /// </summary>
        private void PrintLocalInvoice()
        {
            try
            {
                
                // The file dialog allows several PDF files; cancelling either the file dialog or
                // the print dialog prints nothing.
                if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    if (printDialog1.ShowDialog(this) == DialogResult.OK)
                    {
                        // The selected file paths are passed where links are expected;
                        // WebClient.DownloadData reads local paths as well as web addresses.
                        if (System.Environment.Version.ToString().StartsWith("4"))
                            PrintPDFV4(openFileDialog1.FileNames, PageType.SelectedIndex);
                        else
                            PrintPDF(openFileDialog1.FileNames, PageType.SelectedIndex);
                    }
                }

            }
            catch(Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        //printType 0：横向居中 1：纵向居中 2：平铺打印 3：一版两页
        //.NET Framework 4.0
        private void PrintPDFV4(string[] url, int printType)
        {
            // The library is loaded from Assembly\V4.0\ under the application folder; a missing
            // Spire.Pdf.dll stops printing with an error before any file is downloaded.
            string driverFile = Application.StartupPath;
            if (!driverFile.EndsWith("\\"))
                driverFile += "\\";
            driverFile += "Assembly" + Path.DirectorySeparatorChar + "V4.0" + Path.DirectorySeparatorChar;

            if (!File.Exists(driverFile + "Spire.Pdf.dll"))
                throw new Exception("PDF打印组件加载失败！");

            Assembly asm = Assembly.LoadFrom(driverFile + "Spire.Pdf.dll");
            Type pdfDocType = asm.GetType("Spire.Pdf.PdfDocument");
            Type printType_settings = asm.GetType("Spire.Pdf.Print.PdfPrintSettings");
            Type pdfPrintScalingType = asm.GetType("Spire.Pdf.Print.PdfSinglePageScalingMode");
            Type pdfDocumentBaseType = asm.GetType("Spire.Pdf.PdfDocumentBase");
            Type pdfPageCollectionType = asm.GetType("Spire.Pdf.Widget.PdfPageCollection");
            Type pdfPageBaseType = asm.GetType("Spire.Pdf.PdfPageBase");
            Type pdfMarginType = asm.GetType("Spire.Pdf.Graphics.PdfMargins");
            Type pdfLayoutWidgetType = asm.GetType("Spire.Pdf.Graphics.PdfLayoutWidget");

            // Methods and types are looked up by name once and reused for every file.
            MethodInfo LoadFromBytesMethod = pdfDocType.GetMethod("LoadFromBytes", new Type[] { typeof(byte[]) });
            MethodInfo LoadFromStreamMethod = pdfDocType.GetMethod("LoadFromStream", new Type[] { typeof(Stream) });
            MethodInfo printMethod = pdfDocType.GetMethod("Print");

            WebClient webClient = new WebClient();
            object doc = null;
            PrintDocument printDoc = new PrintDocument();
            PropertyInfo p = null;
            object printObj = null;
            // Cases 0 to 2 print one file per pass; case 3 consumes two files per pass through the
            // extra increment at its end.
            for (int i = 0; i < url.Length; i++)
            {
                object pages = null;
                object widget = null;
                switch (printType)
                {
                    case 0:
                    case 1:
                        //PDF打印
                        doc = Activator.CreateInstance(pdfDocType);
                        LoadFromBytesMethod.Invoke(doc, new object[] { webClient.DownloadData(url[i]) });

                        p = pdfDocType.GetProperty("PrintSettings");
                        printObj = p.GetValue(doc, null);
                        // PaperSize takes hundredths of an inch while the A4 size is in points, so
                        // Width / 72 * 100 converts; about 595 by 842 points gives 826 by 1169.
                        // RawKind 0 marks it as a custom size.
                        printObj.GetType().GetProperty("PaperSize").SetValue(printObj, new PaperSize("Custom", (int)(Spire.Pdf.PdfPageSize.A4.Width / 72 * 100), (int)(Spire.Pdf.PdfPageSize.A4.Height / 72 * 100)) { RawKind = 0 }, null);
                        // Layout 0 passes true and layout 1 passes false as the boolean argument,
                        // with different scaling values, the same split PrintPDF makes.
                        if (printType == 0)
                            printObj.GetType().GetMethod("SelectSinglePageLayout", new Type[] { pdfPrintScalingType, typeof(bool) }).Invoke(printObj, new object[] { 1, true });//横向居中
                        else
                            printObj.GetType().GetMethod("SelectSinglePageLayout", new Type[] { pdfPrintScalingType, typeof(bool) }).Invoke(printObj, new object[] { 0, false });//纵向居中
                        // Printer name and copy count always come from printDialog1, so the last
                        // print dialog choice applies to every file in the batch.
                        printObj.GetType().GetProperty("PrinterName").SetValue(printObj, printDialog1.PrinterSettings.PrinterName, null);
                        printObj.GetType().GetProperty("Copies").SetValue(printObj, printDialog1.PrinterSettings.Copies, null);

                        printMethod.Invoke(doc, null);
                        (doc as IDisposable).Dispose();
                        break;
                    case 2:
                        doc = Activator.CreateInstance(pdfDocType);
                        LoadFromBytesMethod.Invoke(doc, new object[] { webClient.DownloadData(url[i]) });

                        p = pdfDocType.GetProperty("PrintSettings");
                        printObj = p.GetValue(doc, null);
                        printObj.GetType().GetProperty("PrinterName").SetValue(printObj, printDialog1.PrinterSettings.PrinterName, null);
                        printObj.GetType().GetProperty("Copies").SetValue(printObj, printDialog1.PrinterSettings.Copies, null);
                        // The paper size comes from a new PrintDocument's default page settings,
                        // which follow the default printer.
                        p = printType_settings.GetProperty("PaperSize");
                        p.SetValue(printObj, printDoc.DefaultPageSettings.PaperSize, null);
                        MethodInfo m = printType_settings.GetMethod("SelectSinglePageLayout", new Type[] { pdfPrintScalingType, typeof(bool) });
                        m.Invoke(printObj, new object[] { 0, true });
                        printMethod.Invoke(doc, null);
                        (doc as IDisposable).Dispose();
                        break;
                    case 3:
                        doc = Activator.CreateInstance(pdfDocType);
                        MemoryStream ms = new MemoryStream();
                        // With a following file, the two downloads are merged into one document;
                        // the last file of an odd-length list is printed alone.
                        if (i + 1 < url.Length)
                        {
                            MemoryStream ms1 = new MemoryStream();
                            MemoryStream ms2 = new MemoryStream();
                            byte[] data = webClient.DownloadData(url[i]);
                            ms1.Write(data, 0, data.Length);
                            data = webClient.DownloadData(url[i + 1]);
                            ms2.Write(data, 0, data.Length);
                            MethodInfo m1 = pdfDocumentBaseType.GetMethod("Save", new Type[] { typeof(Stream) });
                            object newpdf = pdfDocType.InvokeMember("MergeFiles", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { new Stream[] { ms1, ms2 } });
                            m1.Invoke(newpdf, new object[] { ms });
                            LoadFromStreamMethod.Invoke(doc, new object[] { ms });
                        }
                        else
                        {
                            LoadFromBytesMethod.Invoke(doc, new object[] { webClient.DownloadData(url[i]) });
                        }

                        pages = pdfDocType.GetProperty("Pages").GetValue(doc, null);
                        int pageCount = (int)pdfPageCollectionType.GetProperty("Count").GetValue(pages, null);
                        // Portrait pages are rotated so they lie sideways in the two-per-sheet
                        // layout below; the value 3 here plays the role of RotateAngle270 in
                        // PrintPDF.
                        for (int j = 0; j < pageCount; j++)
                        {
                            widget = pdfPageCollectionType.GetProperty("Item").GetValue(pages, new object[] { j });
                            SizeF size = (SizeF)widget.GetType().GetProperty("Size").GetValue(widget, null);
                            if (size.Height > size.Width)
                                widget.GetType().GetProperty("Rotation").SetValue(widget, 3, null);
                        }

                        p = pdfDocType.GetProperty("PrintSettings");
                        printObj = p.GetValue(doc, null);
                        printObj.GetType().GetProperty("PrinterName").SetValue(printObj, printDialog1.PrinterSettings.PrinterName, null);
                        printObj.GetType().GetProperty("Copies").SetValue(printObj, printDialog1.PrinterSettings.Copies, null);

                        MethodInfo m2 = printType_settings.GetMethod("SelectMultiPageLayout", new Type[] { typeof(int), typeof(int) });
                        // Arranges pages two across and one down, so a merged pair prints on one
                        // sheet.
                        m2.Invoke(printObj, new object[] { 2, 1 });
                        printMethod.Invoke(doc, null);
                        (doc as IDisposable).Dispose();
                        // Together with the loop increment this advances by two, for example 5
                        // files print as pairs 0-1 and 2-3 and then 4 alone.
                        i++;
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the library's types directly and otherwise mirrors PrintPDFV4's four layouts; each
        /// document is disposed in finally even if its download or print fails, and that exception
        /// ends the remaining batch.
        /// </summary>
        private void PrintPDF(string[] url, int printType)
        {
            WebClient webClient = new WebClient();
            Spire.Pdf.PdfDocument doc = null;
            switch (printType)
            {
                case 0:
                case 1:
                    //PDF打印
                    for (int i = 0; i < url.Length; i++)
                    {
                        try
                        {
                            doc = new Spire.Pdf.PdfDocument();
                            doc.LoadFromBytes(webClient.DownloadData(url[i]));
                            // Same conversion as in PrintPDFV4: points divided by 72 and
                            // multiplied by 100 give hundredths of an inch for a custom A4 size.
                            doc.PrintSettings.PaperSize = new PaperSize("Custom", (int)(Spire.Pdf.PdfPageSize.A4.Width / 72 * 100), (int)(Spire.Pdf.PdfPageSize.A4.Height / 72 * 100)) { RawKind = 0 };
                            if (printType == 0)
                                doc.PrintSettings.SelectSinglePageLayout(Spire.Pdf.Print.PdfSinglePageScalingMode.ActualSize, true);//横向居中
                            else
                                doc.PrintSettings.SelectSinglePageLayout(Spire.Pdf.Print.PdfSinglePageScalingMode.FitSize, false);//纵向居中
                            doc.PrintSettings.PrinterName = printDialog1.PrinterSettings.PrinterName;
                            doc.PrintSettings.Copies = printDialog1.PrinterSettings.Copies;
                            doc.Print();
                        }
                        finally
                        {
                            if (doc != null)
                                doc.Dispose();
                        }
                    }
                    break;
                case 2:
                    PrintDocument printDoc = new PrintDocument();

                    for (int i = 0; i < url.Length; i++)
                    {
                        try
                        {
                            doc = new Spire.Pdf.PdfDocument();
                            doc.LoadFromBytes(webClient.DownloadData(url[i]));
                            // Paper size follows the default printer's default page settings, as
                            // in PrintPDFV4 case 2.
                            doc.PrintSettings.PaperSize = printDoc.DefaultPageSettings.PaperSize;
                            doc.PrintSettings.SelectSinglePageLayout(Spire.Pdf.Print.PdfSinglePageScalingMode.FitSize, true);
                            doc.PrintSettings.PrinterName = printDialog1.PrinterSettings.PrinterName;
                            doc.PrintSettings.Copies = printDialog1.PrinterSettings.Copies;
                            doc.Print();
                        }
                        finally
                        {
                            if (doc != null)
                                doc.Dispose();
                        }
                    }
                    break;
                case 3:
                    // Steps by two so each pass merges files i and i+1; an odd last file prints
                    // alone.
                    for (int i = 0; i < url.Length; i+=2)
                    {
                        try
                        {
                            doc = new Spire.Pdf.PdfDocument();

                            MemoryStream ms = new MemoryStream();
                            if (i + 1 < url.Length)
                            {
                                MemoryStream ms1 = new MemoryStream();
                                MemoryStream ms2 = new MemoryStream();
                                byte[] data = webClient.DownloadData(url[i]);
                                ms1.Write(data, 0, data.Length);
                                data = webClient.DownloadData(url[i + 1]);
                                ms2.Write(data, 0, data.Length);
                                Spire.Pdf.PdfDocument.MergeFiles(new Stream[] { ms1, ms2 }).Save(ms);
                                doc.LoadFromStream(ms);
                            }
                            else
                            {
                                doc.LoadFromBytes(webClient.DownloadData(url[i]));
                            }

                            for (int j = 0; j < doc.Pages.Count; j++)
                            {
                                // Pages taller than wide are turned 270 degrees so two fit side by
                                // side on one sheet.
                                if (doc.Pages[j].Size.Height > doc.Pages[j].Size.Width)
                                    doc.Pages[j].Rotation = Spire.Pdf.PdfPageRotateAngle.RotateAngle270;
                            }

                            doc.PrintSettings.SelectMultiPageLayout(2, 1);
                            doc.PrintSettings.PrinterName = printDialog1.PrinterSettings.PrinterName;
                            doc.PrintSettings.Copies = printDialog1.PrinterSettings.Copies;
                            doc.Print();
                        }
                        finally
                        {
                            if (doc != null)
                                doc.Dispose();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 方法枚举——导出Excel
        /// </summary>
        private void Export()
        {
            try
            {
                // The export is built from the list control itself, so it includes exactly the
                // rows and column order currently shown.
                Server.TableToExcel(listView1);
            }
            catch(Exception exp)
            {
                MessageBox.Show(this, exp.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void RunFunction(string functionName)
        {
            switch (functionName)
            {
                // All three labels start the same background query.
                case "筛选":
                case "刷新":
                case "查询":
                    // The worker is started before the modal wait dialog is shown; the completed
                    // event is delivered on the UI thread, which is busy here until ShowDialog
                    // pumps messages, so waitobj is already assigned when the event disposes it.
                    this.backgroundWorker1.RunWorkerAsync();
                    waitobj = new WaitForm("正在读取开票数据，请稍候……");
                    waitobj.ShowDialog(this);
                    break;
                case "查看发票":
                    OpenInvoice();
                    break;
                case "选择所有":
                    SelectItem(1);
                    break;
                case "选择反选":
                    SelectItem(2);
                    break;
                case "清除选择":
                    SelectItem(3);
                    break;
                case "批量打印":
                    // The print dialog is shown before collecting links, so cancelling it prints
                    // nothing and PrintInvoice uses the chosen printer and copies.
                    if (printDialog1.ShowDialog(this) == DialogResult.OK)
                        PrintInvoice();
                    break;
                case "本地文件批量打印":
                    PrintLocalInvoice();
                    break;
                case "导出":
                    Export();
                    break;
                // Labels not listed here, such as the separator-adjacent labels, do nothing.
                default:
                    break;
            }
        }
        #endregion


        private void button1_Click(object sender, EventArgs e)
        {
            // Hidden test handler: uses a fixed tax number to fetch a token and, if one exists,
            // writes the link for a fixed invoice into the hidden textBox1.
            string nsrsbh = "910000000000000000";
            Authentication.WebAisino webaisino = new Authentication.WebAisino("YOUR_APP_KEY", "YOUR_APP_SECRET", nsrsbh);
            webaisino.AppToken = serverobj.GetAisinoAccessToken(nsrsbh);
            // An empty token shows an error and opens the authorization page in the browser
            // instead of downloading.
            if (webaisino.AppToken == "")
            {
                MessageBox.Show(this, "电子发票服务授权失效，请重新授权！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Process.Start("https://open.jss.com.cn/authorize?appKey=YOUR_APP_KEY&response_type=code&redirect_uri=https://www.invoiceservice.example/BELSADEXService/InvoiceService.aspx&appKey=YOUR_APP_KEY");
                return;
            }
            textBox1.Text =webaisino.DownloadElectronicInvoice("033002100111", "97512573", new DateTime(2021, 12, 25), 4690.27m, 609.73m);
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a row does the same as the view button.
            OpenInvoice();
        }

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker thread, which is why ShowData marshals all list updates through
            // Invoke.
            ShowData();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // ShowData handles and reports its own errors, so e.Error is set only when something
            // escapes its catch block, for example a failing Invoke inside it.
            if(e.Error!=null)
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Disposing the wait form closes the modal dialog opened in RunFunction and returns
            // control to the form.
            waitobj.Dispose();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Runs the query on the UI thread; Invoke then executes each delegate directly, and
            // the form is unresponsive until it finishes.
            ShowData();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Hidden test handler that sends two fixed local file paths through the same
            // version-dependent print path as PrintLocalInvoice, using the printer last chosen in
            // printDialog1.
            string[] test = { @"d:\test\发票带清单.pdf", @"d:\test\发票.pdf" };
            if (System.Environment.Version.ToString().StartsWith("4"))
                PrintPDFV4(test, PageType.SelectedIndex);
            else
                PrintPDF(test, PageType.SelectedIndex);
        }
    }
}
