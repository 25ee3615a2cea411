/*
 * Shows a list of companies and runs one batch operation over all of them, chosen by the function
 * name given to the constructor. The owner fills the list through AddItem, and each item keeps its
 * source DataRow in Tag. The start button calls BatchProcess, which checks what the operation
 * needs and starts the BackgroundWorker, then shows a modal wait form. On the worker thread,
 * BatchProcessCallBack picks the loop method that matches functionName. That loop goes over every
 * list item, calls the shared Server object and writes success or failure into the status column.
 * When the work ends, the completion handler reports it and disposes the wait form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;
using System.Xml;
using JalteRel.WinForm;
using JalteRel;
using Belsadex.Tssb;

namespace TaxRefundTools
{
    public class QyxxBatchProcessForm : Form
    {
        #region variables

        private System.ComponentModel.IContainer components = null;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader13;
        private ImageList imageList1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Panel panel1;
        private ColumnHeader columnHeader5;
        private Button button4;
        private BackgroundWorker backgroundWorker1;
        private FolderBrowserDialog folderBrowserDialog1;
        private Button button1;
        private Button button2;
        private ColumnHeader columnHeader6;

        /// <summary>
        /// Created from the login's registration code in the constructor and shared by every batch
        /// loop; ReadFkxx also uses it to save company info from a feedback file.
        /// </summary>
        private Server serverobj;
        /// <summary>
        /// Replaced for each company inside ReadCloudFkxx; ReadFkxx reads it for SaveFkxx, so
        /// ReadFkxx must only run after ReadCloudFkxx has set it.
        /// </summary>
        private Server fkxxobj;
        private LoginResult loginResult;
        /// <summary>
        /// Assigned in BatchProcess after the worker starts and disposed in the completion handler.
        /// </summary>
        private WaitForm waitobj;
        /// <summary>
        /// Selects both the pre-check in BatchProcess and the loop in BatchProcessCallBack; a name
        /// that matches no case gets no pre-check, runs no loop, and still ends with the completion
        /// message.
        /// </summary>
        private string functionName = "";
        /// <summary>
        /// Reused on every column click; it is attached to the list only while a sort runs.
        /// </summary>
        private ListViewItemCompare sortobj = new ListViewItemCompare();
        /// <summary>
        /// Index of the last column, the status column; it must match the position of columnHeader5
        /// in the column order set in InitializeComponent.
        /// </summary>
        private int statusColIndex = 7;

        #endregion

        #region constructor

        public QyxxBatchProcessForm(LoginResult loginResult, string functionName)
        {
            // The batch loops run on the BackgroundWorker thread and set item text, colours and
            // scrolling directly; turning off this check stops those control accesses from
            // throwing.
            CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            this.loginResult = loginResult;
            this.functionName = functionName;
            Text = functionName;
            // serverobj exists before any batch can start, so the loops can rely on it being set.
            serverobj = new Server(loginResult.RegCode);
        }

        #endregion

        #region designer

        /// <summary>
        /// Disposes the designer container, which owns imageList1, before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order here puts columnHeader6 (the social credit code) fourth, and AddItem fills
        /// values by that position, so reordering the columns means changing the indices in AddItem
        /// and statusColIndex. Enter triggers the start button, and the cancel button closes the
        /// dialog through its Cancel result.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader13 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.panel1 = new Panel();
            this.button2 = new Button();
            this.button1 = new Button();
            this.button4 = new Button();
            this.backgroundWorker1 = new BackgroundWorker();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.columnHeader6 = new ColumnHeader();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader6,
            this.columnHeader8,
            this.columnHeader4,
            this.columnHeader13,
            this.columnHeader5});
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(777, 334);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Details;
            this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "海关代码";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "企业名称";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "纳税人识别号";
            this.columnHeader3.Width = 130;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "企业类别";
            this.columnHeader8.TextAlign = HorizontalAlignment.Center;
            this.columnHeader8.Width = 70;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "企业类型";
            this.columnHeader4.Width = 70;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "操作员";
            this.columnHeader13.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "状态";
            this.columnHeader5.Width = 100;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new Size(1, 16);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new Point(0, 372);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(777, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(75, 17);
            this.toolStripStatusLabel1.Text = "总共0条记录";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 334);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(777, 38);
            this.panel1.TabIndex = 4;
            // 
            // button2
            // 
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(704, 8);
            this.button2.Name = "button2";
            this.button2.Size = new Size(64, 24);
            this.button2.TabIndex = 19;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new Point(504, 8);
            this.button1.Name = "button1";
            this.button1.Size = new Size(64, 24);
            this.button1.TabIndex = 18;
            this.button1.Text = "导出(&O)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button4
            // 
            this.button4.Location = new Point(576, 8);
            this.button4.Name = "button4";
            this.button4.Size = new Size(120, 24);
            this.button4.TabIndex = 17;
            this.button4.Text = "开始批量处理(&S)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "请选择数据备份文件保存路径";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "社会信用码";
            this.columnHeader6.Width = 130;
            // 
            // QyxxBatchProcessForm
            // 
            this.AcceptButton = this.button4;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(777, 394);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QyxxBatchProcessForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "QyxxBatchProcessForm";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Expects string columns cpcode, cpname, nsrdj_no, shxy_no, lb and username, and an int
        /// column qylx; a DBNull or a value of another type makes the cast throw before anything is
        /// added.
        /// </summary>
        public void AddItem(DataRow row)
        {
            string[] value = new string[listView1.Columns.Count];
            value[0] = (string)row["cpcode"];
            value[1] = (string)row["cpname"];
            value[2] = (string)row["nsrdj_no"];
            value[3] = (string)row["shxy_no"];
            value[4] = (string)row["lb"];
            // Only qylx values 1, 2 and 3 get a type label; any other value leaves the type cell
            // unset.
            switch ((int)row["qylx"])
            {
                case 1:
                    value[5] = "生产企业";
                    break;
                case 2:
                    value[5] = "外贸企业";
                    break;
                case 3:
                    value[5] = "小规模企业";
                    break;
            }
            value[6] = (string)row["username"];
            // The status cell starts empty and is filled in only by the batch loops.
            value[7] = "";
            ListViewItem item = new ListViewItem(value);
            // Stripes rows by the count before adding, so the first row (count 0) gets WhiteSmoke,
            // the second stays default, and so on.
            if (listView1.Items.Count % 2 == 0) item.BackColor = Color.WhiteSmoke;
            // The batch loops read cpcode and qylx back from this row, so the row must stay
            // attached for as long as the item is in the list.
            item.Tag = row;
            listView1.Items.Add(item);
            statusStrip1.Items[0].Text = "总共" + listView1.Items.Count.ToString() + "条记录";
        }

        #endregion

        #region private methods

        private void Export()
        {
            try
            {
                // Any error from the export is shown to the user instead of being passed on.
                Server.TableToExcel(listView1);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Downloads the feedback file for one company into StartupPath\fkxx\&lt;cpcode&gt;\,
        /// processes it, then deletes the remote copy and the local folder. An empty code returns
        /// at once, so SyncFkxx marks that row as a success.
        /// </summary>
        private void ReadCloudFkxx(string cpcode)
        {
            if (cpcode == "")
                return;
            this.fkxxobj = new Server(cpcode);
            string path = Application.StartupPath;
            if (!path.EndsWith("\\"))
                path += "\\";
            path += "fkxx\\" + cpcode;
            // Loops until the folder exists rather than trusting a single create call.
            while (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            if (!path.EndsWith("\\"))
                path += "\\";

            fkxxobj.DownloadFkxxFile(path);
            string filename = path + cpcode + "FK.XML";
            // The download is expected to be named <cpcode>FK.XML. Cleanup on the next two lines
            // runs only if ReadFkxx returns without throwing.
            ReadFkxx(cpcode, filename);
            fkxxobj.DelFkxxFile();
            System.IO.Directory.Delete(path, true);
        }

        private void ReadFkxx(string cpcode, string filename)
        {
            // Checks that the feedback file belongs to the expected company, saves its company
            // info, decrypts it into a fresh temp folder, and stores the decrypted content through
            // fkxxobj.
            string content = System.IO.File.ReadAllText(filename);
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the XML resolves no external entities or DTDs.
            doc.XmlResolver = null;
            doc.LoadXml(content);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ns", "http://www.chinatax.gov.cn/dataspec/");
            // If the file has no taxML element in this namespace, this returns null and the next
            // line throws a NullReferenceException, which SyncFkxx shows as that row's failure
            // message.
            XmlNode taxMLNode = doc.SelectSingleNode("//ns:taxML", ns);
            // A mismatch throws with the file's company name and customs code, before anything is
            // saved.
            if (cpcode != taxMLNode["cpinfo"]["hgqyDm"].InnerText)
            {
                throw new Exception("反馈文件中的企业信息与当前企业信息不符，反馈文件企业信息为："
                + taxMLNode["cpinfo"]["nsrmc"].InnerText + "(" + taxMLNode["cpinfo"]["hgqyDm"].InnerText + ")");
            }
            // Company info is saved before decryption, so a later decryption failure still leaves
            // this save in place.
            serverobj.SaveTssbCpinfo(filename);
            string tempPath = Application.StartupPath;
            if (!tempPath.EndsWith("\\"))
                tempPath += "\\";
            tempPath += "fkxx\\temp\\";
            // Deletes any leftover temp folder and makes a new one, so each company's decrypted
            // output starts in an empty folder.
            while (System.IO.Directory.Exists(tempPath))
                System.IO.Directory.Delete(tempPath, true);
            while (!System.IO.Directory.Exists(tempPath))
                System.IO.Directory.CreateDirectory(tempPath);
            try
            {
                Server.DecryptTssbFkXMLFile(filename, "", tempPath);
            }
            catch
            {
                // Any decryption error is replaced by this fixed message, so the row shows no
                // inner detail.
                throw new Exception("反馈文件解密失败！");
            }
            // Reads from a fkxx subfolder under the temp folder, which is where the decrypted
            // content is expected to appear.
            fkxxobj.SaveFkxx(tempPath + "fkxx\\");
        }

        /// <summary>
        /// Like UpdateAllTssbSystem, this loop resets a successful row to black, so a row that
        /// failed on an earlier run loses its red colour; most other loops never reset it.
        /// </summary>
        private void SyncFkxx()
        {
            // Each item has its own try block, so one company's failure is recorded in its row and
            // the loop moves on to the next item.
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    ReadCloudFkxx((string)(item.Tag as DataRow)["cpcode"]);
                    item.ForeColor = Color.Black;
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch (Exception err)
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败[" + err.Message + "]";
                }
            }
        }

        private void InitAll()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    // The whole DataRow goes to the server together with its qylx cast to
                    // QylxEnum, and the failure text includes the exception message.
                    serverobj.InitTssbData(item.Tag as DataRow, (QylxEnum)(item.Tag as DataRow)["qylx"]);
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch (Exception err)
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败：" + err.Message;
                }
            }
        }

        private void BackupSbData()
        {
            // Uses the folder the user picked in BatchProcess; BatchProcessCallBack runs this only
            // after that dialog returned OK.
            string path = folderBrowserDialog1.SelectedPath;
            string cpcode = "";
            if (!path.EndsWith("\\"))
                path += "\\";
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    // The install root is looked up with the enum's default value for every row,
                    // whatever that row's type is.
                    string spath = serverobj.GetTssbPath(default(QylxEnum));
                    // Takes the company code from the first column's text rather than from the
                    // DataRow; the two agree because AddItem fills that column from cpcode.
                    cpcode = item.SubItems[0].Text;
                    if (!spath.EndsWith("\\"))
                        spath += "\\";
                    spath += cpcode + "\\";
                    // A company folder without tssb.exe is skipped without zipping anything, but
                    // the row is still marked as a success.
                    if (System.IO.File.Exists(spath + "tssb.exe"))
                    {
                        Zip zip = new Zip();
                        // Only the JSdotnet.db file is zipped, into <backup folder>\<cpcode>.zip;
                        // an existing file of that name is handled by Zip.
                        zip.ZipFile(new string[]{spath + "JSdotnet.db"}, path + cpcode + ".zip");
                    }
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败";
                }
            }
        }
        private void UpdateAllCmcode()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    // Failures in this and the following loops show only a fixed failure text,
                    // with no exception message.
                    serverobj.UpdateTssbCmcode((string)(item.Tag as DataRow)["cpcode"], (QylxEnum)(item.Tag as DataRow)["qylx"]);
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败";
                }
            }
        }

        private void UpdateTssbSysinf()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    serverobj.UpdateTssbSysinf(item.Tag as DataRow, (QylxEnum)(item.Tag as DataRow)["qylx"]);
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败";
                }
            }
        }

        private void ResetTssbSysinf()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    serverobj.ResetTssbSysinf(item.Tag as DataRow, (QylxEnum)(item.Tag as DataRow)["qylx"]);
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败";
                }
            }
        }
        private void ResetTssbWzhqy()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    serverobj.ResetTssbWzhqy(item.Tag as DataRow, (QylxEnum)(item.Tag as DataRow)["qylx"]);
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败";
                }
            }
        }

        /// <summary>
        /// Unzips a patch archive from StartupPath\SP into each company's install folder, using
        /// SC.ZIP or WM.ZIP according to the row's type.
        /// </summary>
        private void UpdateTssbSystemSP()
        {
            string cpcode = "";
            string sourcePath = Application.StartupPath;
            // Builds the SP path without a trailing separator, since the archive names below are
            // added with a leading one.
            if (sourcePath.EndsWith("\\"))
                sourcePath = sourcePath + "SP";
            else
                sourcePath = sourcePath + "\\SP";
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    string spath = serverobj.GetTssbPath(default(QylxEnum));
                    cpcode = item.SubItems[0].Text;
                    if (!spath.EndsWith("\\"))
                        spath += "\\";
                    spath += cpcode + "\\";
                    if (System.IO.File.Exists(spath + "tssb.exe"))
                    {
                        Zip zip = new Zip();
                        QylxEnum qylx = (QylxEnum)(item.Tag as DataRow)["qylx"];
                        // Types other than SC and WM unzip nothing, yet the row is still marked as
                        // a success.
                        switch (qylx)
                        { 
                            case QylxEnum.SC:
                                zip.UnZipFile(sourcePath + "\\SC.ZIP", spath);
                                break;
                            case QylxEnum.WM:
                                zip.UnZipFile(sourcePath + "\\WM.ZIP", spath);
                                break;
                        }
                        
                    }
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败";
                }
            }
        }

        private void UpdateAllTssbSystem()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    serverobj.UpdateTssbSystem((string)(item.Tag as DataRow)["cpcode"], (QylxEnum)(item.Tag as DataRow)["qylx"]);
                    item.ForeColor = Color.Black;
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch (Exception err)
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败[" + err.Message + "]";
                }
            }
        }

        private void TssbDataOptimization()
        {
            foreach (ListViewItem item in listView1.Items)
            {
                item.EnsureVisible();
                item.SubItems[statusColIndex].Text = "正在处理中……";
                try
                {
                    serverobj.TssbDataOptimization((string)(item.Tag as DataRow)["cpcode"], (QylxEnum)(item.Tag as DataRow)["qylx"]);
                    item.SubItems[statusColIndex].Text = "成功";
                }
                catch
                {
                    item.ForeColor = Color.Red;
                    item.SubItems[statusColIndex].Text = "失败";
                }

            }
        }

        /// <summary>
        /// Runs on the UI thread. The six operations that work with the declaration system check
        /// its configured path first, and the backup asks for a target folder first; a failed check
        /// or a cancelled dialog returns without starting the worker.
        /// </summary>
        private void BatchProcess()
        {
            switch (functionName)
            {
                case "批量初始化":
                case "更新申报系统":
                case "更新申报系统补丁":
                case "更新商品代码库":
                case "更新基本信息":
                case "重置基本信息":
                    if (!serverobj.CheckTssbPath())
                    {
                        MessageBox.Show(this, "申报系统路径配置不正确！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    break;
                case "申报系统数据备份":
                    if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                    {
                        break;
                    }
                    return;
            }
            // The worker starts before the wait form is shown. Its completion is posted to the UI
            // thread, so it can only run once ShowDialog is pumping messages, and by then waitobj
            // has been assigned.
            backgroundWorker1.RunWorkerAsync();
            waitobj = new WaitForm("正在进行批量处理，请稍候……");
            waitobj.ShowDialog(this);
        }

        /// <summary>
        /// Runs on the worker thread through DoWork and only picks the loop; each loop catches its
        /// own item errors, so an exception here only comes from outside those per-item blocks.
        /// </summary>
        private void BatchProcessCallBack()
        {
            switch (functionName)
            {
                case "反馈信息处理":
                    SyncFkxx();
                    break;
                case "批量初始化":
                    InitAll();
                    break;
                case "数据优化":
                    TssbDataOptimization();
                    break;
                case "更新申报系统":
                    UpdateAllTssbSystem();
                    break;
                case "更新申报系统补丁":
                    UpdateTssbSystemSP();
                    break;
                case "更新基本信息":
                    UpdateTssbSysinf();
                    break;
                case "重置基本信息":
                    ResetTssbSysinf();
                    break;
                case "重置数字签名配置":
                    ResetTssbWzhqy();
                    break;
                case "更新商品代码库":
                    UpdateAllCmcode();
                    break;
                case "申报系统数据备份":
                    BackupSbData();
                    break;
            }
        }

        #endregion

        #region events

        /// <summary>
        /// The sorter is attached only for this one sort and then removed, so later AddItem calls
        /// append rows in place instead of being sorted. Stripes are set again afterwards because
        /// sorting moves rows away from their stripe colours.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listView1.ListViewItemSorter = sortobj;
            sortobj.CompareType = ListViewItemCompareType.Auto;
            // Called before the column is set on every click.
            sortobj.ConvertSortType();
            sortobj.ColumnIndex = e.Column;
            listView1.Sort();
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                if (i % 2 == 0)
                    listView1.Items[i].BackColor = Color.WhiteSmoke;
                else
                    listView1.Items[i].BackColor = Color.White;
            }
            listView1.ListViewItemSorter = null;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            BatchProcess();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BatchProcessCallBack();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Shown for every run, including ones where rows failed; the per-row results stay in
            // the status column.
            MessageBox.Show(this, "批量处理完成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            waitobj.Dispose();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Export();
        }

        #endregion
    }
}
