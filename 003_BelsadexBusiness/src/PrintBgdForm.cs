/*
 * Prints customs declaration documents for the rows handed in from another list view, either as
 * Excel sheets filled from report templates or as PDFs sent to the printer. The toolbar buttons
 * all route through RunFunction by their caption, and Print walks the checked rows and hands each
 * declaration number to one printer method chosen by the document-type combo index, writing
 * per-row errors into the status column. The Excel printers rely on the ExcelApp host that Print
 * creates before the loop and clears after it. Most PDF printers first ask the cloud service and,
 * on failure, fall back to a logged-in session built from the card password in pwd. In
 * paper-document mode each row also prints its matched proof and invoice sheets.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Belsadex.Common;
using JalteRel.Excel2003.ExcelOperation;
using JalteRel.WinForm;
using Belsadex.Tssb;
using Microsoft.Office.Interop.Excel;
using Belsadex.Service;
using System.IO;
using System.Net;
using Spire.Pdf;
using Application = System.Windows.Forms.Application;
using DataTable = System.Data.DataTable;
using Range = Microsoft.Office.Interop.Excel.Range;
using Picture = Microsoft.Office.Interop.Excel.Picture;
using Pictures = Microsoft.Office.Interop.Excel.Pictures;
using Parameter = Belsadex.Common.Parameter;
using XlInsertShiftDirection = JalteRel.Excel2003.ExcelOperation.XlInsertShiftDirection;

namespace Belsadex.Business
{
    public partial class PrintBgdForm : Form
    {
        /// <summary>
        /// Server bound to the company code given at construction; used for code and name lookups
        /// and for the paper-document queries.
        /// </summary>
        private Server serverobj;
        /// <summary>
        /// Excel host that exists only during one Print call, since Print closes and clears it at
        /// the end; PrintExcel, PrintZyfp and PrintDlzm use it without creating it.
        /// </summary>
        private ExcelApplication ExcelApp;
        /// <summary>
        /// Single-window session created lazily by the notice, horizontal and consignment fallbacks
        /// or by the login button, then reused by later calls so login happens once.
        /// </summary>
        private SingleWindowTssb singleObj;
        private string cpcode = "";
        private int index = 0;
        /// <summary>
        /// One comparer is kept for the form's life, so whatever state it holds carries from one
        /// column click to the next.
        /// </summary>
        private ListViewItemCompare sortobj = new ListViewItemCompare();
        /// <summary>
        /// Set only by the second constructor; when true, Print also opens Excel and prints the
        /// matched proof and invoice sheets for each row.
        /// </summary>
        private bool IsIncludeZyfp = false;
        /// <summary>
        /// Base address; DownloadCloudPDF appends the download page name to it.
        /// </summary>
        private string CloudUrl = "HTTP://cloud.example:8558/TaxAssistantService/";
        /// <summary>
        /// Reused for every cloud download; its parameter list is cleared at the start of each
        /// call.
        /// </summary>
        private WebSubmit cloudSubmit = new WebSubmit();
        /// <summary>
        /// Shared by all cloud downloads from this form, so cookies set by one response go out with
        /// the next request.
        /// </summary>
        private CookieContainer cloudCookieContainer = new CookieContainer();

        /// <summary>
        /// The list is filled from lv during construction, and the card password box is prefilled
        /// so InitIdentity and the PDF fallbacks can log in without the user typing it.
        /// </summary>
        public PrintBgdForm(string cpcode, ListView lv, string chinaPortUserName, string chinaPortPassword, string chinaPortCAPassword)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            // serverobj has to exist before ShowData and before any print call, which all look
            // codes up through it.
            serverobj = new Server(cpcode);
            pwd.Text = chinaPortCAPassword;
            ShowData(lv);
        }

        /// <summary>
        /// Chains to the other constructor first, so the list and password are already filled when
        /// the title and mode flag are set here.
        /// </summary>
        public PrintBgdForm(string cpcode, ListView lv, bool isIncludeZyfp, string chinaPortUserName, string chinaPortPassword, string chinaPortCAPassword)
            : this(cpcode, lv, chinaPortUserName, chinaPortPassword, chinaPortCAPassword)
        {
            if (isIncludeZyfp)
                this.Text = "纸质单证打印";
            IsIncludeZyfp = isIncludeZyfp;
        }

        /// <summary>
        /// 初始化身份信息
        /// </summary>
        private void InitIdentity()
        {
            string cpcode = "";
            try
            {
                // Logs in with the card password from pwd, opens a menu page and then publishes
                // the session in the static ChinaPortService.Value, which PrintExcel, PrintPDF and
                // PrintConsignPDF read; they call this only while that value is null and the
                // password isn't blank.
                ChinaPortService chinaPort = new ChinaPortService(pwd.Text);
                chinaPort.Login();
                chinaPort.OpenChinaPort(ChinaPortService.MenuItem.HgywyjyList);
                cpcode = chinaPort.Cpcode;
                // Once set, ChinaPortService.Value is non-null, so later print calls in this form
                // skip the login.
                ChinaPortService.Value = chinaPort;//初始化，支持多租户
                Server.ChinaPortIsNewVersion = true;
            }
            catch (Exception ee)
            {
                // A login failure goes up to the caller: the print methods turn it into a row's
                // status text, the login button shows it in a message box.
                throw ee;
            }
        }

        #region 列表选择方法
        /// <summary>
        /// 列表选择
        /// </summary>
        private void SelectItem(int type)
        {
            // type 1 checks every row, 2 inverts each row, 3 clears every row; any other value
            // leaves the rows unchanged.
            foreach (ListViewItem item in listView1.Items)
            {
                switch (type)
                {
                    case 1://选择所有
                        item.Checked = true;
                        break;
                    case 2://选择反选
                        item.Checked = !item.Checked;
                        break;
                    case 3://清除选择
                        item.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// 获取打印份数
        /// </summary>
        private int GetCopies()
        {
            // Parses the copies box as Int16; empty or non-numeric text throws and falls back to
            // 1. The box allows two characters, so "12" gives 12, and any text Int16 accepts, such
            // as "0", is returned as is.
            try { return Convert.ToInt16(Copies.Text); }
            catch { return 1; }
        }

        /// <summary>
        /// 选择功能
        /// </summary>
        private void RunFunction(string functionName)
        {
            // The case labels must match the toolbar captions set in the designer; a caption that
            // matches none falls to the default branch and the button does nothing.
            switch (functionName)
            {
                case "选择所有":
                    SelectItem(1);
                    break;
                case "选择反选":
                    SelectItem(2);
                    break;
                case "清除选择":
                    SelectItem(3);
                    break;
                case "预览":
                    Print(true);
                    break;
                case "打印":
                    Print(false);
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 初始化报关单列表
        /// </summary>
        private void ShowData(ListView lv)
        {
            // BeginUpdate and EndUpdate hold back repainting while the rows are added.
            listView1.BeginUpdate();
            foreach (ListViewItem item in lv.Items)
            {
                // Each source item must carry a DataRow in Tag; the same row is kept on the new
                // item.
                DataRow row = item.Tag as DataRow;
                string[] arr = new string[listView1.Columns.Count];
                // Column 0 holds the declaration number bsm, the key every print method receives.
                arr[0] = (string)row["bsm"];
                // A missing or unparsable date leaves the export-date cell empty instead of
                // failing the row.
                try { arr[1] = Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd"); }
                catch { }
                // The contract column reads ht_no and, if that read throws, falls back to htxy_no;
                // if both throw the cell stays empty.
                try { arr[2] = (string)row["ht_no"]; }
                catch
                {
                    try
                    {
                        arr[2] = (string)row["htxy_no"];
                    }
                    catch
                    {
                    }
                }
                ListViewItem listitem = new ListViewItem(arr);
                // The count is taken before the add, so the first, third and fifth rows get the
                // shaded background.
                if (listView1.Items.Count % 2 == 0)
                    listitem.BackColor = Color.WhiteSmoke;
                listitem.Tag = row;
                listitem.ImageIndex = 0;
                // Checked state carries over from the caller's list, so rows picked there come in
                // already selected.
                listitem.Checked = item.Checked;
                listView1.Items.Add(listitem);
            }
            listView1.EndUpdate();
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void Print(bool isPrev)
        {
            // Checked rows are printed one by one in list order; the inner catches record a row's
            // failure in its status column and move on, so one bad row doesn't stop the rest.
            try
            {
                // The Excel host is created for the Excel type and for the paper-document extras.
                // The finally-style close below runs on every outcome, including errors shown in
                // the message box.
                if (FileTypeName.SelectedIndex == 0 || IsIncludeZyfp)
                    ExcelApp = new ExcelApplication();
                // Preview is rejected for every PDF type before the missing-type check; index -1
                // is not above 0, so an empty choice reaches the second check.
                if (isPrev && FileTypeName.SelectedIndex > 0)
                    throw new Exception("PDF格式不支持预览！");
                if (FileTypeName.SelectedIndex == -1)
                {
                    FileTypeName.Focus();
                    throw new Exception("请选择文档类型！");
                }
                foreach (ListViewItem item in listView1.Items)
                {
                    try
                    {
                        if (item.Checked)
                        {
                            try
                            {
                                // 0 is the Excel declaration, 1 the declaration PDF, 2 the
                                // consignment agreement PDF, 3 the release notice PDF and 4 the
                                // horizontal declaration PDF, in the order of the combo items.
                                switch (FileTypeName.SelectedIndex)
                                {
                                    case 0:
                                        PrintExcel(item.SubItems[0].Text, isPrev);
                                        break;
                                    case 1:
                                        PrintPDF(item.SubItems[0].Text, isPrev);
                                        break;
                                    case 2:
                                        PrintConsignPDF(item.SubItems[0].Text, isPrev);
                                        break;
                                    case 3:
                                        PrintNoticePDF(item.SubItems[0].Text, isPrev);
                                        break;
                                    case 4:
                                        PrintHwsbBgdPDF(item.SubItems[0].Text, isPrev);
                                        break;
                                }
                            }
                            catch (Exception ee)
                            {
                                // Column 3 is the status column; the message stays there after the
                                // run.
                                item.SubItems[3].Text = ee.Message;
                            }
                            if (IsIncludeZyfp)
                            {
                                // The paper-document extras run even when the main print above
                                // failed.
                                DataTable dt = serverobj.GetDocumentMatch(cpcode, item.SubItems[0].Text);
                                 // The proof prints once per declaration, from the first match row
                                 // and only when its number is non-empty; each match row then
                                 // gives one invoice sheet, so three rows give one proof and three
                                 // invoices.
                                 if (dt.Rows.Count > 0 && ((string)dt.Rows[0]["dlzm_no"]) != "")
                                    PrintDlzm(item.SubItems[0].Text, (string)dt.Rows[0]["dlzm_no"], isPrev);
                                foreach (DataRow zyfpRow in dt.Rows)
                                {
                                    PrintZyfp(item.SubItems[0].Text, (string)zyfpRow["zyfp_no"], isPrev);
                                }
                            }
                            // Reached only when the extras didn't throw, so a row whose main print
                            // failed is still unchecked here; a failure in the extras skips this
                            // line and leaves the row checked, with the message written by the
                            // outer catch.
                            item.Checked = false;
                        }
                    }
                    catch (Exception ee)
                    {
                        item.SubItems[3].Text = ee.Message;
                    }
                }
            }
            catch (Exception ee)
            {
                // Only validation errors and failures outside the per-row catches reach this box.
                MessageBox.Show(this, ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (ExcelApp != null) ExcelApp.Close();
            // Clearing the field makes the next Print create a fresh host.
            ExcelApp = null;
        }

        /// <summary>
        /// Prints the release notice for each checked row; the catch sits outside the loop, so the
        /// first failure ends the run, and rows are not unchecked.
        /// </summary>
        private void PrintNotice(bool isPrev)
        {
            try
            {
                foreach (ListViewItem item in listView1.Items)
                {
                    if (item.Checked)
                    {
                        PrintNoticePDF(item.SubItems[0].Text, isPrev);
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(this, ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  插入二维码图片
        /// </summary>
        /// <param name="RangeName">起始格</param>
        public void InsertExcelPicture(string RangeName, _Worksheet sheet, string PicturePath)
        {
            // sheet is the raw COM worksheet and RangeName an A1 address such as "J1".
            Range rg = (Range)sheet.get_Range(RangeName, Type.Missing);
            rg.Select();
            float PicTop = Convert.ToSingle(rg.Top);
            float PicLeft = Convert.ToSingle(rg.MergeArea.Width);
            float PicHeight = Convert.ToSingle(rg.Height);
            float PicWidth = Convert.ToSingle(rg.Width);
            float RangeLeft = Convert.ToSingle(rg.Left);
            // If the clipboard holds no image, the paste throws and the error is dropped, so the
            // sheet prints without the code.
            try
            {
                // The pasted image is whatever is on the clipboard, so callers place the QR image
                // there with Clipboard.SetImage first; after Paste the selection is the new
                // picture.
                Pictures pic = (Pictures)sheet.Pictures(Type.Missing);
                pic.Paste(Type.Missing).Select(Type.Missing);//选中照片
                Picture picture = (Picture)sheet.Application.Selection;
                // Placed 2 points in from the cell's top-left corner and set to 45 by 45 points
                // whatever the cell size.
                picture.Left = (double)rg.Left + 2;
                picture.Top = (double)rg.Top + 2;
                picture.Width = 45;
                picture.Height = 45;
            }
            catch { }
        }

        /// <summary>
        /// 打印报关单
        /// </summary>
        private void PrintExcel(string bsm, bool isPrev)
        {
            // Fills the declaration template once per page of up to eight commodity lines and
            // prints or previews each page through the Excel host opened by Print.
            try
            {
                DataRow configRow = Server.GetConfiguration();//读取应用程序配置
                // Logs in only when no shared session exists and a password was entered; otherwise
                // BgdDownload gets whatever ChinaPortService.Value currently holds.
                if (ChinaPortService.Value == null && pwd.Text.Trim() != "")//初始化，支持多租户
                    InitIdentity();
                IBgdDownload bgddown = new BgdDownload(cpcode, ChinaPortService.Value);
                // Table 0 holds the header row and table 1 the commodity lines; both must have
                // rows.
                DataSet ds = bgddown.PrintDownload(bsm);
                if (ds.Tables[0].Rows.Count == 0 || ds.Tables[1].Rows.Count == 0)
                    throw new Exception("该条报关单不存在！");
                DataTable bgdtable = ds.Tables[0];
                DataRow bgdrow = bgdtable.Rows[0];
                DataTable cmtable = ds.Tables[1];
                // Template path is built under the application folder, adding a backslash only
                // when StartupPath lacks one.
                string excelName = Application.StartupPath;
                if (!excelName.EndsWith("\\")) excelName += "\\";
                excelName += "Reports\\bgdreport.XLT";
                string jpgName = Application.StartupPath;
                if (!jpgName.EndsWith("\\")) jpgName += "\\";
                jpgName += "temp\\bgdewmcode.jpg";
                try
                {
                    // The QR image for this declaration goes on the clipboard for
                    // InsertExcelPicture; if this fails, the pages print without it.
                    Clipboard.SetImage(Server.GetEwmcodeImage(bsm));
                }
                catch { }
                // Pages are lines divided by 8, rounded up: 17 lines give 17 / 8 = 2 plus one for
                // the remainder of 1, so 3 pages; 16 lines give exactly 2.
                int sheetnum = cmtable.Rows.Count / 8;
                if (cmtable.Rows.Count % 8 > 0) sheetnum++;
                for (int i = 0; i < sheetnum; i++)
                {
                    // The template is reopened per page so each page starts blank; Workbooks[0] is
                    // the one just opened because the previous page's workbook is closed at the
                    // end of the loop body.
                    ExcelApp.Workbooks.Open(excelName, false);
                    JalteRel.Excel2003.ExcelOperation.Worksheet sheet = ExcelApp.Workbooks[0].Worksheets[0];
                    InsertExcelPicture("J1", sheet.ComObject, jpgName);
                    sheet.Cells[1, 7].Value = (string)bgdrow["bsm"];
                    // With a filing office code present its name is looked up, otherwise the code
                    // is looked up from the name, so either column may be blank in the data.
                    if ((string)bgdrow["kacode"] != "")
                    {
                        sheet.Cells[2, 1].Value = "(" + (string)bgdrow["kacode"] + ")";//备案关区代码
                        sheet.Cells[3, 0].Value = serverobj.Getkaname((string)bgdrow["kacode"]);//备案关区名称
                    }
                    else
                    {
                        sheet.Cells[2, 1].Value = "(" + serverobj.Getkacode((string)bgdrow["kaname"]) + ")";//备案关区代码
                        sheet.Cells[3, 0].Value = (string)bgdrow["kaname"];//备案关区名称
                    }
                    sheet.Cells[3, 3].Value = (string)bgdrow["hgdjc_no"];//海关单据编号
                    sheet.Cells[3, 5].Value = Convert.ToDateTime(bgdrow["lj_date"]).ToString("yyyy-MM-dd");//离境日期
                    sheet.Cells[3, 7].Value = Convert.ToDateTime(bgdrow["sb_date"]).ToString("yyyy-MM-dd");//申报日期
                    sheet.Cells[4, 1].Value = "(" + (string)bgdrow["cpcode"] + ")";//经营单位代码
                    sheet.Cells[5, 0].Value = (string)bgdrow["cpname"];//经营单位名称
                    sheet.Cells[5, 3].Value = (string)bgdrow["ysname"];//运输工具名称
                    sheet.Cells[5, 5].Value = (string)bgdrow["ystoolname"]; //运输工具航次(班)号
                    sheet.Cells[5, 7].Value = (string)bgdrow["yd_no"];//运单号
                    sheet.Cells[6, 1].Value = "(" + (string)bgdrow["fhcode"] + ")";//收发货人代码
                    sheet.Cells[7, 0].Value = (string)bgdrow["fhname"];//收发货人名称
                    sheet.Cells[6, 4].Value = "(" + serverobj.Gettdcode((string)bgdrow["tdname"]) + ")";
                    sheet.Cells[7, 3].Value = (string)bgdrow["tdname"];
                    sheet.Cells[7, 7].Value = (string)bgdrow["jhname"];//境外收发货人 
                    sheet.Cells[8, 3].Value = "(" + serverobj.Getgbcode((string)bgdrow["gbname"]) + ")";//贸易国别
                    sheet.Cells[9, 2].Value = (string)bgdrow["gbname"];
                    sheet.Cells[8, 5].Value = "(" + serverobj.Getgkcode((string)bgdrow["gkname"]) + ")";//出口口岸
                    sheet.Cells[9, 4].Value = (string)bgdrow["gkname"];
                    sheet.Cells[8, 8].Value = "(" + serverobj.Getdqcode((string)bgdrow["hzdwdqname"]) + ")";//境内货源地
                    sheet.Cells[9, 7].Value = (string)bgdrow["hzdwdqname"];
                    sheet.Cells[11, 2].Value = (string)bgdrow["cjname"];//成交方式
                    // Freight, insurance and other fees each print as currency short name, amount
                    // and flag joined by slashes, the short name found by going from currency name
                    // to code to short name.
                    sheet.Cells[11, 3].Value = serverobj.Getbishortname(serverobj.Getbicode((string)bgdrow["yfbz"])) + "/" + (string)bgdrow["yf_amt"] + "/" + (string)bgdrow["yf_flag"];//运费  
                    sheet.Cells[11, 5].Value = serverobj.Getbishortname(serverobj.Getbicode((string)bgdrow["bfbz"])) + "/" + (string)bgdrow["bf_amt"] + "/" + (string)bgdrow["bf_flag"];//保费
                    sheet.Cells[11, 7].Value = serverobj.Getbishortname(serverobj.Getbicode((string)bgdrow["zfbz"])) + "/" + (string)bgdrow["zf_amt"] + "/" + (string)bgdrow["zf_flag"];//杂费
                    sheet.Cells[13, 0].Value = (string)bgdrow["ht_no"];//合同协议号
                    sheet.Cells[13, 2].Value = (string)bgdrow["number"];//件数
                    sheet.Cells[13, 3].Value = (string)bgdrow["bzname"];//包装种类
                    sheet.Cells[13, 5].Value = (string)bgdrow["GrossWeight"];//毛重(公斤)
                    sheet.Cells[13, 7].Value = (string)bgdrow["NetWeight"];//净重(公斤)
                    sheet.Cells[15, 0].Value = (string)bgdrow["ContainerNumber"];//集装箱号
                    sheet.Cells[17, 1].Value = (string)bgdrow["memo"];//随附单证
                    sheet.Cells[51, 4].Value = (string)bgdrow["sbname"];//申报单位(单位盖章)
                    for (int cmrow = i * 8; cmrow < cmtable.Rows.Count; cmrow++)
                    {
                        if (cmrow >= (i * 8 + 8)) 
                            break;
                        DataRow cmd = cmtable.Rows[cmrow];
                        // Item numbers run across pages as cmrow + 1, so page 2 starts at 9.
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 0].Value = (cmrow + 1).ToString();//项号 1
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 1].Value = (string)cmd["cmcode"];//商品编号 1
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 2].Value = (string)cmd["cmname"];//商品名称、规格型号 1
                        // The second name line gets font size 8 when its Encoding.Default byte
                        // count exceeds 22; where a CJK character takes two bytes, twelve of them
                        // give 24 bytes and shrink the font.
                        if (System.Text.Encoding.Default.GetByteCount((string)cmd["cmname1"]) > 22)
                            sheet.Cells[21 + 3 * (cmrow - i * 8), 2].Font.Size = 8;
                        sheet.Cells[21 + 3 * (cmrow - i * 8), 2].Value = (string)cmd["cmname1"];//商品名称、规格型号 2
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 4].Value = (string)cmd["bg_qnt"] + (string)cmd["dwname"];//数量及单位 1
                        sheet.Cells[21 + 3 * (cmrow - i * 8), 4].Value = (string)cmd["bg_qnt2"] + (string)cmd["dwname2"];//数量及单位 2
                        sheet.Cells[22 + 3 * (cmrow - i * 8), 4].Value = (string)cmd["bg_qnt3"] + (string)cmd["dwname3"];//数量及单位 3
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 5].Value = "(" + serverobj.Getgbcode((string)cmd["gbname"]) + ")";//原产国(地区) 1
                        sheet.Cells[21 + 3 * (cmrow - i * 8), 5].Value = (string)cmd["gbname"];//原产国(地区) 2
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 6].Value = (string)cmd["price"];//单价 
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 7].Value = (string)cmd["yb_amt"];//金额  
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 8].Value = serverobj.Getbishortname(serverobj.Getbicode((string)cmd["biname"]));//币制 1
                        sheet.Cells[21 + 3 * (cmrow - i * 8), 8].Value = (string)cmd["biname"];//币制 2
                        // Every line gets the same exemption text.
                        sheet.Cells[20 + 3 * (cmrow - i * 8), 9].Value = "照章征税";//征免 1
                    }
                    // For preview, Excel is shown only while the preview runs, then the workbook
                    // is closed and Excel hidden again.
                    if (isPrev)
                    {
                        ExcelApp.Visible = true;
                        ExcelApp.SetFocus();
                        sheet.PrintPreview();
                        ExcelApp.Workbooks[0].Close();
                        ExcelApp.Visible = false;
                    }
                    else
                    {
                        ((_Worksheet)sheet.ComObject).PrintOut(Type.Missing, Type.Missing, GetCopies(), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        // The copies count goes in as PrintOut's third argument, so each page
                        // prints that many times before its workbook is closed.
                        ExcelApp.Workbooks[0].Close();
                    }
                }
            }
            catch (Exception ee)
            {
                // The workbook this pass opened is closed, so the next pass's Workbooks[0] is its own.
                if (ExcelApp != null) ExcelApp.Workbooks.CloseAll();
                // Rethrown so Print writes the message into this row's status column.
                throw ee;
            }
        }

        /// <summary>
        /// 从云服务器读取报关单PDF
        /// </summary>
        private Stream DownloadCloudPDF(CloudDocumentType documentType, string bsm)
        {
            // Requests a stored PDF from the cloud service by a document ID made of a type prefix
            // plus the declaration number; any failure returns null, which callers use as the
            // signal to fall back to a direct download.
            try
            {
                string sendBsm = "";
                cloudSubmit.ActionPageString = CloudUrl + "download.aspx";
                cloudSubmit.Parameters.Clear();
                cloudSubmit.Parameters.Add(new Parameter("cpcode", cpcode));
                // A release notice for bsm "X" is requested as "notice" + "X"; the loading
                // confirmation type adds no prefix and sends an empty ID.
                switch (documentType)
                {
                    case CloudDocumentType.报关单:
                        sendBsm = "bgdpdf" + bsm;
                        break;
                    case CloudDocumentType.报关横版:
                        sendBsm = "bgdhwsbpdf" + bsm;
                        break;
                    case CloudDocumentType.放行通知单:
                        sendBsm = "notice" + bsm;
                        break;
                    case CloudDocumentType.委托报关协议:
                        sendBsm = "consignpdf" + bsm;
                        break;
                    case CloudDocumentType.装卸确认:
                        break;
                }
                cloudSubmit.Parameters.Add(new Parameter("documentID", sendBsm));
                // The sign is Server.StringToMD5Hash over a fixed key string followed by the same
                // document ID, so it changes with every ID.
                cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("YOUR_CLOUD_SIGN_KEY" + sendBsm, 0)));
                cloudSubmit.Method = "POST";
                // Redirects are not followed, so the stream comes from the first response.
                cloudSubmit.AllowAutoRedirect = false;
                cloudSubmit.CookieContainer = cloudCookieContainer;
                cloudSubmit.ContentType = "application/x-www-form-urlencoded";
                cloudSubmit.Encoding = Encoding.UTF8;
                return cloudSubmit.ReadStreamSubmit();
            }
            catch
            {
                // Any exception above, from building the request or reading the response, ends up
                // as this null.
                return null;
            }
        }

        /// <summary>
        /// 打印PDF格式报关单
        /// </summary>
        private void PrintPDF(string bsm, bool isPrev)
        {
            try
            {
                // Preview returns without printing; Print already rejects preview for PDF types.
                if (isPrev)
                    return;
                DataRow configRow = Server.GetConfiguration();//读取应用程序配置
                if (ChinaPortService.Value == null && pwd.Text.Trim() != "")//初始化，支持多租户
                    InitIdentity();
                // Unlike the other PDF printers this one does not try the cloud first.
                IBgdDownload bgddown = new BgdDownload(cpcode, ChinaPortService.Value);
                int reDownloadNum = 0;
                // Up to three downloads: an empty result on attempts 0 and 1 retries, an empty
                // third attempt throws, and a non-empty one prints and leaves the loop.
                while (reDownloadNum < 3)
                {
                    Stream stream = bgddown.DownloadPDF(bsm);
                    if (!stream.CanRead)
                        throw new Exception("数据流读取失败！");
                    // Copies the response into memory in 4 KB reads; length ends as the total byte
                    // count, 0 when nothing was read.
                    MemoryStream ms = new MemoryStream();
                    byte[] buffer = new byte[4096];
                    int bytesRead = 0;
                    long length = 0;
                    while ((bytesRead = stream.Read(buffer, 0, 4096)) > 0)
                    {
                        ms.Write(buffer, 0, bytesRead);
                        length = ms.Length;
                    }
                    stream.Close();
                    if (length == 0)
                    {
                        if (reDownloadNum == 2)
                            throw new Exception("该条报关单不存在！");
                    }
                    else
                    {
                        // Adding the QR code at point (511, 754) is best effort: if it throws, ms
                        // keeps the unstamped PDF and printing goes on.
                        try
                        {
                            //打印回执添加二维码
                            ms = Server.AddQRCodeToPdf(ms, bsm, 511, 754);
                        }
                        catch { }
                        // Spire.Pdf loads the buffered PDF and prints it with the copies count
                        // from the toolbar.
                        using (PdfDocument doc = new PdfDocument())
                        {
                            doc.LoadFromStream(ms);
                            doc.PrintSettings.Copies = (short)GetCopies();
                            doc.Print();
                        }
                        break;
                    }
                    reDownloadNum++;
                }
            }
            catch (Exception)
            {
                // Every failure, including login, download or printing, reaches Print with the
                // same not-found message.
                throw new Exception("该条报关单不存在！");
            }
        }

        /// <summary>
        /// 打印PDF格式的放行通知单
        /// </summary>
        private void PrintNoticePDF(string bsm, bool isPrev)
        {
            try
            {
                if (isPrev)
                    return;
                // Cloud copy first; on null, the single-window session is created if absent, given
                // the current password, logged in only when not yet logged in and the password is
                // non-blank, then asked for the notice.
                Stream stream = DownloadCloudPDF(CloudDocumentType.放行通知单, bsm);
                if (stream == null)
                {
                    if (singleObj == null)
                        singleObj = new SingleWindowTssb();
                    singleObj.Password = pwd.Text;
                    if (!singleObj.IsLogin && pwd.Text.Trim() != "")
                        singleObj.Login();
                    singleObj.Cpcode = cpcode;
                    stream = singleObj.DownloadNoticePDF(bsm);
                }
                // Any failure from here on, or from the fallback above, is reported by the catch
                // as the same not-found message.
                if (!stream.CanRead)
                    throw new Exception("数据流读取失败！");
                // Same 4 KB buffering as PrintPDF; zero bytes means the notice is treated as not
                // existing.
                MemoryStream ms = new MemoryStream();
                byte[] buffer = new byte[4096];
                int bytesRead = 0;
                long length = 0;
                while ((bytesRead = stream.Read(buffer, 0, 4096)) > 0)
                {
                    ms.Write(buffer, 0, bytesRead);
                    length = ms.Length;
                }
                stream.Close();
                if (length == 0)
                    throw new Exception("该条放行通知单不存在！");
                using (PdfDocument doc = new PdfDocument())
                {
                    doc.LoadFromStream(ms);
                    doc.PrintSettings.Copies = (short)GetCopies();
                    doc.Print();
                }
            }
            catch
            {
                throw new Exception("该条放行通知单不存在！");
            }
        }

        /// <summary>
        /// 打印横版报关单
        /// </summary>
        private void PrintHwsbBgdPDF(string bsm, bool isPrev)
        {
            try
            {
                if (isPrev)
                    return;
                // Same flow as the notice printer, with the horizontal-form prefix on the cloud
                // side and DownloadBgdPDF on the fallback side; no QR code is added.
                Stream stream = DownloadCloudPDF(CloudDocumentType.报关横版, bsm);
                if (stream == null)
                {
                    if (singleObj == null)
                        singleObj = new SingleWindowTssb();
                    singleObj.Password = pwd.Text;
                    if (!singleObj.IsLogin && pwd.Text.Trim() != "")
                        singleObj.Login();
                    singleObj.Cpcode = cpcode;
                    stream = singleObj.DownloadBgdPDF(bsm);
                }
                if (!stream.CanRead)
                    throw new Exception("数据流读取失败！");
                MemoryStream ms = new MemoryStream();
                byte[] buffer = new byte[4096];
                int bytesRead = 0;
                long length = 0;
                while ((bytesRead = stream.Read(buffer, 0, 4096)) > 0)
                {
                    ms.Write(buffer, 0, bytesRead);
                    length = ms.Length;
                }
                stream.Close();
                if (length == 0)
                    throw new Exception("该条报关单不存在！");
                using (PdfDocument doc = new PdfDocument())
                {
                    doc.LoadFromStream(ms);
                    doc.PrintSettings.Copies = (short)GetCopies();
                    doc.Print();
                }
            }
            catch
            {
                throw new Exception("该条报关单不存在！");
            }
        }

        /// <summary>
        /// 打印委托报关协议PDF
        /// </summary>
        private void PrintConsignPDF(string bsm, bool isPrev)
        {
            try
            {
                if (isPrev)
                    return;
                // The fallback takes two lookups: the single-window session maps the declaration
                // number to an agreement number, the port session lists agreements for it, and the
                // first row's seqNoString selects the PDF.
                Stream stream = DownloadCloudPDF(CloudDocumentType.委托报关协议, bsm);
                if (stream == null)
                {
                    // The port session is set up before the single-window object is built, since
                    // it is passed to that constructor; a singleObj already made by the notice or
                    // login path is reused as is.
                    if (ChinaPortService.Value == null && pwd.Text.Trim() != "")//初始化，支持多租户
                        InitIdentity();
                    if (singleObj == null)
                        singleObj = new SingleWindowTssb("", ChinaPortService.Value);
                    if (!singleObj.IsLogin && pwd.Text.Trim() != "")
                        singleObj.Login();
                    string hwsbno = singleObj.GetHwsbConsignNo(bsm);
                    // An empty agreement number and an empty list both end as the not-found
                    // message.
                    if (hwsbno == "")
                        throw new Exception("该条委托报关协议不存在！");
                    DataTable dt = ChinaPortService.Value.GetConsignList(hwsbno);
                    if (dt.Rows.Count == 0)
                        throw new Exception("该条委托报关协议不存在！");
                    stream = ChinaPortService.Value.DownloadConsignPDF((string)dt.Rows[0]["seqNoString"]);
                }
                if (!stream.CanRead)
                    throw new Exception("数据流读取失败！");
                MemoryStream ms = new MemoryStream();
                byte[] buffer = new byte[4096];
                int bytesRead = 0;
                long length = 0;
                while ((bytesRead = stream.Read(buffer, 0, 4096)) > 0)
                {
                    ms.Write(buffer, 0, bytesRead);
                    length = ms.Length;
                }
                stream.Close();
                if (length == 0)
                    throw new Exception("该条委托报关协议不存在！");
                using (PdfDocument doc = new PdfDocument())
                {
                    doc.LoadFromStream(ms);
                    doc.PrintSettings.Copies = (short)GetCopies();
                    doc.Print();
                }
            }
            catch
            {
                // Every failure in this method, including the download and printing, is reported
                // under one message.
                throw new Exception("该条委托报关协议不存在！");
            }
        }

        /// <summary>
        /// 打印资源费凭证Excel格式文件
        /// </summary>
        private void PrintZyfp(string bsm, string zyfp_no, bool isPrev)
        {
            // Prints one invoice sheet from the InvoiceListReport template; nothing prints, and no
            // error is raised, when the download has no table or no header row.
            try
            {
                string excelName = Application.StartupPath;
                if (!excelName.EndsWith("\\")) excelName += "\\";
                excelName += "Reports\\InvoiceListReport.XLT";
                DataSet ds = serverobj.DownloadZyfpData(zyfp_no);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // bsm is added as a column so the header block can show the declaration number
                    // next to the invoice fields.
                    ds.Tables[0].Columns.Add("bsm", typeof(string));
                    ds.Tables[0].Rows[0]["bsm"] = bsm;
                    string jpgName = Application.StartupPath;
                    if (!jpgName.EndsWith("\\")) jpgName += "\\";
                    jpgName += "temp\\zyfpewmcode.jpg";
                    try
                    {
                        // Here the QR image is built from the invoice number, not the declaration
                        // number.
                        Clipboard.SetImage(Server.GetEwmcodeImage(zyfp_no));
                    }
                    catch { }
                    ExcelApp.Workbooks.Open(excelName, false);
                    JalteRel.Excel2003.ExcelOperation.Worksheet sheet = ExcelApp.Workbooks[0].Worksheets[0];
                    InsertExcelPicture("AY1", sheet.ComObject, jpgName);
                    sheet.Cells[1, 7].Value = Convert.ToString(ds.Tables[0].Rows[0]["gfsbh"]);//购方识别号(纳税人登记号)(ident_no)
                    sheet.Cells[2, 7].Value = Convert.ToString(ds.Tables[0].Rows[0]["gfmc"]);//购方名称(apply_cpname)
                    sheet.Cells[3, 7].Value = Convert.ToString(ds.Tables[0].Rows[0]["xfsbh"]);//销方识别号(纳税人登记号)(wt_nsrdj_no)
                    sheet.Cells[4, 7].Value = Convert.ToString(ds.Tables[0].Rows[0]["xfmc"]);//销方名称(wt_cpname)
                    sheet.Cells[1, 45].Value = Convert.ToString(ds.Tables[0].Rows[0]["fpdm"]);//发票代码
                    sheet.Cells[2, 45].Value = Convert.ToString(ds.Tables[0].Rows[0]["fphm"]);//发票号码
                    sheet.Cells[3, 45].Value = Convert.ToDateTime(ds.Tables[0].Rows[0]["kprq"]).ToString("yyyy-MM-dd");//开票日期
                    sheet.Cells[4, 45].Value = Convert.ToString(ds.Tables[0].Rows[0]["bsm"]);//报关单号
                    sheet.Cells[9, 3].Value = Convert.ToString(ds.Tables[0].Rows[0]["bz"]);//备注欄
                    int row = 0;
                    // The template has one detail row at sheet row 7; for every line but the last,
                    // a row is inserted below and the current row, columns 0 to 54, copied into
                    // it, so 3 lines fill rows 7, 8 and 9 after two inserts.
                    for (row = 0; row < ds.Tables[1].Rows.Count; row++)
                    {
                        if (row < ds.Tables[1].Rows.Count - 1)
                        {
                            sheet.Cells[8 + row, 0, 8 + row, 54].Insert(XlInsertShiftDirection.xlShiftDown);
                            sheet.Cells[7 + row, 0, 7 + row, 54].Copy(sheet.Cells[8 + row, 0, 8 + row, 54]);
                        }
                        sheet.Cells[7 + row, 0].Value = Convert.ToString(ds.Tables[1].Rows[row]["ID"]);//序号
                        sheet.Cells[7 + row, 3].Value = Convert.ToString(ds.Tables[1].Rows[row]["HWMC"]);//货物或应税劳务名称
                        sheet.Cells[7 + row, 17].Value = Convert.ToString(ds.Tables[1].Rows[row]["GGXH"]);//规格型号
                        sheet.Cells[7 + row, 23].Value = Convert.ToString(ds.Tables[1].Rows[row]["DW"]);//单位
                        sheet.Cells[7 + row, 26].Value = Convert.ToString(ds.Tables[1].Rows[row]["SL"]);//数量
                        sheet.Cells[7 + row, 32].Value = Convert.ToString(ds.Tables[1].Rows[row]["DJ"]);//单价
                        sheet.Cells[7 + row, 39].Value = Convert.ToString(ds.Tables[1].Rows[row]["JE"]);//金额
                        sheet.Cells[7 + row, 46].Value = Convert.ToString(ds.Tables[1].Rows[row]["SLV"]);//税率
                        sheet.Cells[7 + row, 49].Value = Convert.ToString(ds.Tables[1].Rows[row]["SE"]);//税额
                    }
                    // Preview and print follow the same steps as PrintExcel, closing the workbook
                    // afterwards either way.
                    if (isPrev)
                    {
                        ExcelApp.Visible = true;
                        ExcelApp.SetFocus();
                        sheet.PrintPreview();
                        ExcelApp.Workbooks[0].Close();
                        ExcelApp.Visible = false;
                    }
                    else
                    {
                        ((_Worksheet)sheet.ComObject).PrintOut(Type.Missing, Type.Missing, GetCopies(), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        ExcelApp.Workbooks[0].Close();
                    }
                }
            }
            catch (Exception ee)
            {
                // The workbook this pass opened is closed, so the next pass's Workbooks[0] is its own.
                if (ExcelApp != null) ExcelApp.Workbooks.CloseAll();
                // Rethrown so the per-row catch in Print writes the message into the status
                // column.
                throw ee;
            }
        }

        /// <summary>
        /// 打印电子证明
        /// </summary>
        /// <param name="dlzm_no">电子证明编号</param>
        private void PrintDlzm(string bsm, string dlzm_no, bool isPrev)
        {
            // Builds the proof sheet from history rows whose number starts with the first 18
            // characters of dlzm_no; with no match nothing prints and no error is raised.
            try
            {
                string excelName = Application.StartupPath;
                if (!excelName.EndsWith("\\")) excelName += "\\";
                excelName += "Reports\\DlzmReport.XLT";
                // A 20-character number is cut to 18 and matched as a prefix, so every record
                // sharing those 18 characters appears as a line on one sheet.
                if (dlzm_no.Length > 18)
                    dlzm_no = dlzm_no.Substring(0, 18);
                // Single quotes are doubled so the number stays inside the filter's string
                // literal.
                DataTable dt = serverobj.GetAllHistory_zjdlzm(cpcode, "dlzm_no like '" + dlzm_no.Replace("'", "''") + "%'");
                if (dt.Rows.Count > 0)
                {
                    string jpgName = Application.StartupPath;
                    if (!jpgName.EndsWith("\\")) jpgName += "\\";
                    jpgName += "temp\\dlzmewmcode.jpg";
                    try
                    {
                        Clipboard.SetImage(Server.GetEwmcodeImage(dlzm_no));
                    }
                    catch { }
                    ExcelApp.Workbooks.Open(excelName, false);
                    JalteRel.Excel2003.ExcelOperation.Worksheet sheet = ExcelApp.Workbooks[0].Worksheets[0];
                    InsertExcelPicture("CC1", sheet.ComObject, jpgName);
                    // Header fields come from the first matching row only; the lines below come
                    // from every row.
                    sheet.Cells[1, 75].Value = Convert.ToString(dlzm_no);
                    sheet.Cells[2, 18].Value = Convert.ToString(dt.Rows[0]["cpname"]);
                    sheet.Cells[3, 18].Value = Convert.ToString(dt.Rows[0]["cpcode"]);
                    sheet.Cells[2, 59].Value = Convert.ToString(dt.Rows[0]["wt_cpname"]);
                    sheet.Cells[3, 59].Value = Convert.ToString(dt.Rows[0]["wt_nsrdj_no"]);
                    // Same grow-by-insert scheme as PrintZyfp, starting at sheet row 5 and
                    // spanning columns 0 to 84.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i < dt.Rows.Count - 1)
                        {
                            sheet.Cells[6 + i, 0, 6 + i, 84].Insert(XlInsertShiftDirection.xlShiftDown);
                            sheet.Cells[5 + i, 0, 5 + i, 84].Copy(sheet.Cells[6 + i, 0, 6 + i, 84]);
                        }
                        sheet.Cells[5 + i, 0].Value = Convert.ToString(dt.Rows[i]["bgd_no"]);
                        sheet.Cells[5 + i, 12].Value = Convert.ToDateTime(dt.Rows[i]["lj_date"]).ToString("yyyy-MM-dd");
                        sheet.Cells[5 + i, 18].Value = Convert.ToString(dt.Rows[i]["tdcode"]);
                        sheet.Cells[5 + i, 23].Value = Convert.ToString(dt.Rows[i]["cmcode"]);
                        sheet.Cells[5 + i, 30].Value = Convert.ToString(dt.Rows[i]["cmname"]);
                        sheet.Cells[5 + i, 43].Value = Convert.ToString(dt.Rows[i]["cmunit"]);
                        sheet.Cells[5 + i, 48].Value = Convert.ToString(dt.Rows[i]["bg_qnt"]);
                        sheet.Cells[5 + i, 59].Value = Convert.ToString(dt.Rows[i]["bicode"]);
                        sheet.Cells[5 + i, 63].Value = Convert.ToString(dt.Rows[i]["yb_amt"]);
                        sheet.Cells[5 + i, 74].Value = Convert.ToString(dt.Rows[i]["ht_no"]);
                    }
                    if (isPrev)
                    {
                        ExcelApp.Visible = true;
                        ExcelApp.SetFocus();
                        sheet.PrintPreview();
                        ExcelApp.Workbooks[0].Close();
                        ExcelApp.Visible = false;
                    }
                    else
                    {
                        ((_Worksheet)sheet.ComObject).PrintOut(Type.Missing, Type.Missing, GetCopies(), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        ExcelApp.Workbooks[0].Close();
                    }
                }
            }
            catch (Exception ee)
            {
                // The workbook this pass opened is closed, so the next pass's Workbooks[0] is its own.
                if (ExcelApp != null) ExcelApp.Workbooks.CloseAll();
                throw ee;
            }
        }
  

        // 选择按钮
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // All selection, preview and print buttons share this handler; the clicked button's
            // caption picks the action.
            RunFunction((sender as ToolStripButton).Text);
        }

        // IC卡登录
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks password and type, then logs into what that type needs: the port session
                // for the Excel and declaration PDF, a new single-window session for the
                // consignment and notice PDFs; index 4 logs into nothing here.
                if (pwd.Text.Trim() == "")
                {
                    pwd.Focus();
                    throw new Exception("请输入IC卡密码！");
                }
                if (FileTypeName.SelectedIndex == -1)
                {
                    FileTypeName.Focus();
                    throw new Exception("请选择文档类型！");
                }
                switch (FileTypeName.SelectedIndex)
                {
                    case 0:
                    case 1:
                        InitIdentity();
                        break;
                    case 2:
                    case 3:
                        // Replacing singleObj drops any earlier session, so the later fallbacks
                        // use this one.
                        singleObj = new SingleWindowTssb();
                        singleObj.Password = pwd.Text;
                        singleObj.Login();
                        break;
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(this, ee.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 列表排序
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The sorter is attached just for this sort and removed at the end, so items aren't
            // re-sorted automatically afterwards.
            listView1.ListViewItemSorter = sortobj;
            switch (e.Column)
            {
                // Column 2 is compared as numbers, every other column as text.
                case 2:
                    sortobj.CompareType = ListViewItemCompareType.DOUBLE;
                    break;
                default:
                    sortobj.CompareType = ListViewItemCompareType.STRING;
                    break;
            }
            // Called on each click before sorting, with the column index set after it.
            sortobj.ConvertSortType();
            sortobj.ColumnIndex = e.Column;
            listView1.Sort();
            // Stripes are recomputed by new position because sorting moves rows away from their
            // original shading.
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (i % 2 == 0)
                    listView1.Items[i].BackColor = Color.WhiteSmoke;
                else
                    listView1.Items[i].BackColor = Color.White;
            }
            listView1.ListViewItemSorter = null;
        }

        #region 测试
        /// <summary>
        /// Hidden button: opens the declaration template, pastes the clipboard image at J1 and
        /// shows Excel.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            //打开Excel报表应用程序活动对象
            string excelName = Application.StartupPath;
            if (!excelName.EndsWith("\\")) excelName += "\\";
            excelName += "Reports\\bgdreport.XLT";
            ExcelApp = new ExcelApplication();
            ExcelApp.Workbooks.Open(excelName, false);
            JalteRel.Excel2003.ExcelOperation.Worksheet sheet = ExcelApp.Workbooks[0].Worksheets[0];
            InsertExcelPicture("J1", sheet.ComObject, @"d:\aa.jpg");
            ExcelApp.Visible = true;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Hidden button: prints release notices for the checked rows through PrintNotice.
            PrintNotice(false);
        }
        private void button4_Click(object sender, EventArgs e)
        {
            // Hidden button: shrinks the list and docks an empty print preview control inside it.
            PrintPreviewControl pview = new PrintPreviewControl();
            pview.Visible = true;
            listView1.Size = new Size(799, 317);
            pview.Dock = DockStyle.Fill;
            listView1.Controls.Add(pview);
        }

        #endregion 测试

        // 显示/隐藏密码
        private void pwdpictureBox1_Click(object sender, EventArgs e)
        {
            // Each click flips password masking on the card password box.
            pwd.UseSystemPasswordChar = !pwd.UseSystemPasswordChar;
        }
    }
}
