using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belsadex.Service;
using Xunit;

namespace TaxRefundTools.Tests
{
    /// <summary>
    /// The screens MainForm's 功能 menu opens, each doing one job on the local database and the
    /// service stand-in.
    /// </summary>
    public partial class TaxRefundToolsTests
    {
        private const string CompanyCode = "3301960021";

        /// <summary>
        /// MainForm as a login would have given it; the menu item named text is clicked while
        /// drive works the windows that open (it returns true for a window it has taken: that window
        /// stays open until it is closed by the job); every other window, message boxes included, is
        /// recorded and answered Yes (or closed) on the next tick.
        /// </summary>
        private static List<string> Menu(string text, Func<Form, bool> drive)
        {
            LoginResult login = new LoginResult { RegCode = CompanyCode, RegName = "测试企业", VersionType = VersionType.Professional, Version = "", ErrorMessage = "", ServerDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) };
            MainForm main = new MainForm(login);
            main.Show();
            ToolStripMenuItem menu = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
            ToolStripItem item = null;
            foreach (ToolStripItem i in menu.DropDownItems) if (i.Text == text) item = i;
            List<string> titles = Driving(main, item.PerformClick, drive);
            foreach (Form child in main.MdiChildren)
            {
                titles.Add(child.Text);
                titles.AddRange(Driving(main, delegate { drive(child); }, drive));
                child.Close();
            }
            main.Close();
            return titles;
        }

        private static List<string> Driving(Form keep, Action action, Func<Form, bool> drive)
        {
            List<string> titles = new List<string>();
            List<Form> seen = new List<Form>(), closing = new List<Form>();
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    if (form == keep || !form.Visible || form.IsMdiChild) continue;
                    if (closing.Contains(form))
                    {
                        closing.Remove(form);
                        // a window may ask before it closes: closed after this tick, so the question is seen
                        if (form.GetType().Name == "MessageBoxForm") form.DialogResult = DialogResult.Yes;
                        else form.BeginInvoke((MethodInvoker)form.Close);
                    }
                    else if (!seen.Contains(form))
                    {
                        seen.Add(form);
                        titles.Add(Describe(form));
                        // worked after this tick, so that the windows it opens are seen in turn
                        form.BeginInvoke((MethodInvoker)delegate
                        {
                            try { if (!drive(form)) closing.Add(form); }
                            catch (Exception e)
                            {
                                titles.Add(e.ToString());
                                closing.Add(form);
                            }
                        });
                    }
                    break;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            // closed dialogs are disposed here, as Mono's finalizer thread cannot do it
            foreach (Form form in seen) if (!form.Visible) form.Dispose();
            return titles;
        }

        private static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        /// <summary>
        /// A customs declaration 530120240000000001 of 2024-03-05 (one line of 10 台 手机, USD 1000),
        /// the month's USD rate and a purchase invoice F1 of 1000 + 130 tax.
        /// </summary>
        private void Declaration()
        {
            Execute(dir + "data.mdb",
                "insert into bicode_sub(cpcode, sb_ym, code, hl) values('" + CompanyCode + "', '202403', '502', 710)",
                "insert into dwcode(code, name) values('001', '台')",
                "insert into cmcode(code, st_date, end_date, name, dwcode, unit, bcflag, sz, zssl_set, clde, cjdl, tsl) values('8517120010', #2000-01-01#, #2099-12-31#, '手机', '001', '台', '*', 'V', '13', 0, 0, 13)",
                "insert into bgd(cpcode, bsm, bgd_no, hxd_no, hgdjc_no, lj_date, jz_date, kacode, ht_no, yd_no, consignee, gbcode, hzdwdqdm, tdcode, cjcode, cmcode, hgcmname, dwcode, bg_qnt, bicode, yf_amt, bf_amt, zf_amt, yb_amt, usd_amt, inv_no) "
                    + "values('" + CompanyCode + "', '530120240000000001', '000000001001', '', '', #2024-03-05#, #2024-03-05#, '', 'HT1', '', '买家', '', '', '', '', '8517120010', '手机', '001', 10, '502', 0, 0, 0, 1000, 1000, 'INV1')",
                "insert into zyfp(cpcode, zyfp_no, xfswsbh, kprq, je, se) values('" + CompanyCode + "', 'F1', '913300000000000001', #2024-03-01#, 1000, 130)");
        }

        [Fact]
        public void WMCDBrowseForm_AddsADeclarationThroughTssbFormAndListsIt()
        {
            Declaration();
            ListView list = null;
            List<string> titles = Menu("申报数据传递", delegate (Form form)
            {
                if (form is WMCDBrowseForm)
                {
                    list = Get<ListView>(form, "listView1");
                    Click(form, "添加");
                    return true;
                }
                if (!(form is TssbForm)) return false;
                JalteRel.WinForm.ComboBox bsm = Get<JalteRel.WinForm.ComboBox>(form, "bsm");
                Call(form, "Getbgd", "0001");
                bsm.SelectedIndex = 0;
                Get<Control>(form, "sb_ym").Text = "202403";
                Get<Control>(form, "sb_pc").Text = "001";
                Get<Control>(form, "ldlp_no").Text = "00001";
                ListView jh = Get<ListView>(form, "jhTable");
                jh.Items[0].Selected = true;
                Set(form, "ColIndex", 0);
                Call(form, "ShowControl");
                Get<JalteRel.WinForm.ComboBox>(form, "bgd_no").SelectedIndex = 0;
                Set(form, "ColIndex", 5);
                Call(form, "ShowControl");
                Call(form, "GetZyfp", "F1");
                Get<JalteRel.WinForm.ComboBox>(form, "zyfp_no").SelectedIndex = 0;
                Set(form, "ColIndex", 6);
                Call(form, "ShowControl");
                Get<Control>(form, "qnt").Text = "10";
                Call(form, "button1_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "申报数据传递", "申报数据维护", "提示: 申报数据保存成功！" }, titles.ToArray());
            Assert.Equal("530120240000000001 202403 001 00001 1000.00 7100.00", Row((ListViewItem)Assert.Single(list.Items), 0, 3, 4, 5, 11, 13));

            // 修改 opens the selected record, 删除 deletes it
            string purchase = null;
            titles = Menu("申报数据传递", delegate (Form form)
            {
                if (form is WMCDBrowseForm)
                {
                    list = Get<ListView>(form, "listView1");
                    Click(form, "刷新");
                    list.Items[0].Selected = true;
                    Click(form, "修改");
                    list.Items[0].Selected = true;
                    Click(form, "删除");
                    return true;
                }
                if (!(form is TssbForm)) return false;
                purchase = Row(Get<ListView>(form, "jhTable").Items[0], 0, 1, 5, 6, 7, 8);
                form.Close();
                return true;
            });
            Assert.Equal(new[] { "申报数据传递", "申报数据维护", "询问: 确定要删除？", "提示: 申报数据删除成功！" }, titles.ToArray());
            Assert.Equal("000000001001 8517120010 F1 10.0000 1000.00 130.00", purchase);
            Assert.Empty(list.Items);
            Assert.Empty(Query(dir + "data.mdb", "select * from tssb_jh").Rows);
        }

        [Fact]
        public void HwckForm_SavesTheExportOfADeclaration()
        {
            Declaration();
            List<string> titles = Menu("出口货物申报数据维护", delegate (Form form)
            {
                if (!(form is HwckForm)) return false;
                Call(form, "Getbgd", "0001");
                Get<JalteRel.WinForm.ComboBox>(form, "bsm").SelectedIndex = 0;
                Get<Control>(form, "sb_ym").Text = "202403";
                Call(form, "button1_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "申报数据维护", "提示: 申报数据保存成功！" }, titles.ToArray());
            DataRow line = (DataRow)Assert.Single(Query(dir + "data.mdb", "select hwck.bsm, hwck.sb_ym, bgd_no, cmcode, qnt, yb_amt from hwck inner join hwck_sub on hwck.hwck_ID = hwck_sub.hwck_ID").Rows);
            Assert.Equal(new object[] { "530120240000000001", "202403", "530120240000000001001", "8517120010", 10.0, 1000.0 }, line.ItemArray);
        }

        [Fact]
        public void BgdBrowseForm_ListsEditsAndExportsADeclaration()
        {
            Declaration();
            ListView list = null;
            List<string> titles = Menu("报关单管理", delegate (Form form)
            {
                if (form is BgdBrowseForm)
                {
                    list = Get<ListView>(form, "listView1");
                    Click(form, "刷新");
                    list.Items[0].Selected = true;
                    Click(form, "修改");
                    Click(form, "刷新");
                    Click(form, "导出");
                    return true;
                }
                if (!(form is BgdEditForm)) return false;
                Get<Control>(form, "inv_no").Text = "INV2";
                Call(form, "button1_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "报关单管理", "报关单数据维护", "提示: 报关单数据修改成功！" }, titles.ToArray());
            Assert.Equal("530120240000000001 2024-03-05 INV2 HT1 1000.00", Row((ListViewItem)Assert.Single(list.Items), 0, 2, 7, 8, list.Columns.Count - 2));
            // the user saves the workbook that Excel shows
            string book = dir + "export.xls";
            made.Add(book);
            Microsoft.Office.Interop.Excel.Application.Active.Workbooks[1].SaveAs(book);
            NPOI.SS.UserModel.ISheet sheet;
            using (FileStream fs = File.OpenRead(book)) sheet = new NPOI.HSSF.UserModel.HSSFWorkbook(fs).GetSheetAt(0);
            Assert.Equal(list.Columns[7].Text + " INV2", sheet.GetRow(0).GetCell(7) + " " + sheet.GetRow(1).GetCell(7));
        }

        [Fact]
        public void BgdBrowseForm_DownloadOfAgencyCertificatesLogsInToTheTaxBureau()
        {
            // the configured tax clerk; the bureau's site is not here: nothing listens on this machine's port 8443
            DataRow config = Belsadex.Common.Server.GetConfiguration();
            config["YSWebPage"] = "127.0.0.1";
            config["BsyUserName"] = "13800000000";
            config["BsyPassword"] = "secret";
            Belsadex.Common.Server.SaveConfiguration(config);
            List<string> titles = Menu("报关单管理", delegate (Form form)
            {
                if (form is BgdBrowseForm)
                {
                    Click(form, "下载");
                    return true;
                }
                if (form is Belsadex.Tssb.WaitForm) return true;
                if (!(form is Belsadex.Business.BgdDownloadForm)) return false;
                Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
                Get<TabControl>(form, "tabControl3").SelectedIndex = 2;
                Call(form, "downloadbutton_Click", null, EventArgs.Empty);
                form.Close();
                return true;
            });
            // the bureau's login request left for the bureau
            Assert.Equal(new[] { "报关单管理", "报关单数据下载", "错误: Error: ConnectFailure (Connection refused)" }, titles.ToArray());
        }

        [Fact]
        public void ZyfpBrowseForm_AddsEditsAndDeletesAnInvoice()
        {
            ListView list = null;
            List<string> shown = new List<string>();
            List<string> titles = Menu("专用发票管理", delegate (Form form)
            {
                if (form is ZyfpBrowseForm)
                {
                    list = Get<ListView>(form, "listView1");
                    Click(form, "添加");
                    list.Items[0].Selected = true;
                    Click(form, "修改");
                    shown.Add(Row(list.Items[0], 0, 1, 2, 3, 4));
                    list.Items[0].Selected = true;
                    Click(form, "批量删除");
                    return true;
                }
                if (form is ZyfpEditForm)
                {
                    if (Get<Control>(form, "zyfp_no").Text == "")
                    {
                        Get<Control>(form, "zyfp_no").Text = "3300241130001234";
                        Get<Control>(form, "xfswsbh").Text = "913300000000000001";
                        Get<DateTimePicker>(form, "kprq").Value = new DateTime(2024, 3, 1);
                        Get<Control>(form, "je").Text = "1000";
                    }
                    Get<Control>(form, "se").Text = Get<Control>(form, "se").Text == "0" ? "130" : "120";
                    Call(form, "OkButton_Click", null, EventArgs.Empty);
                    return true;
                }
                if (!(form is ZyfpBatchProcessForm)) return false;
                Click(form, "删除");
                form.Close();
                return true;
            });
            Assert.Equal(new[] { "专用发票管理", "添加专用发票信息", "提示: 专用发票信息添加成功！", "修改专用发票信息", "提示: 专用发票信息修改成功！", "批量删除", "询问: 确定要删除所选专用发票？" }, titles.ToArray());
            Assert.Equal(new[] { "3300241130001234 913300000000000001 2024-03-01 1000.00 120.00" }, shown.ToArray());
            Assert.Empty(list.Items);
            Assert.Empty(Query(dir + "data.mdb", "select * from zyfp").Rows);
        }

        [Fact]
        public void DzxxUploadForm_UploadsADeclarationWithoutElectronicData()
        {
            Declaration();
            List<string> titles = Menu("无电子信息数据维护", delegate (Form form)
            {
                if (!(form is DzxxUploadForm)) return false;
                Get<JalteRel.WinForm.ComboBox>(form, "dzxx_type").SelectedIndex = 0;
                JalteRel.WinForm.ComboBox number = Get<JalteRel.WinForm.ComboBox>(form, "dzxx_no");
                Call(form, "Getbgd", "00001");
                number.SelectedIndex = 0;
                Get<Control>(form, "memo").Text = "未上传";
                Call(form, "button1_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "无电子信息数据维护", "提示: 无电子信息数据上传成功！" }, titles.ToArray());
            DataRow uploaded = (DataRow)Assert.Single(new Belsadex.Common.Server(CompanyCode).GetUploadDzxxList("").Rows);
            Assert.Equal("01 530120240000000001 2024-03-05 未上传", uploaded["dzxx_type"] + " " + uploaded["dzxx_no"] + " " + Convert.ToDateTime(uploaded["dzxx_date"]).ToString("yyyy-MM-dd") + " " + uploaded["memo"]);
        }

        [Fact]
        public void BBgdForm_SavesASupplementaryDeclaration()
        {
            Declaration();
            List<string> titles = Menu("补报关单数据维护", delegate (Form form)
            {
                if (!(form is BBgdForm)) return false;
                Get<JalteRel.WinForm.ComboBox>(form, "bsm").SelectedIndex = 0;
                Get<Control>(form, "ss_ym").Text = "202403";
                Get<Control>(form, "no").Text = "001";
                Get<Control>(form, "reason").Text = "遗失";
                Call(form, "button1_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "补报关单数据维护", "提示: 申报数据保存成功！" }, titles.ToArray());
            DataRow line = (DataRow)Assert.Single(Query(dir + "data.mdb", "select bbgd.bsm, ss_ym, reason, bbgd.inv_no, yb_hl, bgd_no, cmcode, qnt from bbgd inner join bbgd_sub on bbgd.bsm = bbgd_sub.bsm").Rows);
            Assert.Equal(new object[] { "530120240000000001", "202403", "遗失", "INV1", 710.0, "000000001001", "8517120010", 10.0 }, line.ItemArray);
        }

        [Fact]
        public void BBgdForm_TakesTheQuantityOfTheUnitOfThePickedCode()
        {
            Declaration();
            // the line's second unit 千克 (2.5), and a code of the declared 8 digits counted in it
            Execute(dir + "data.mdb",
                "insert into dwcode(code, name) values('035', '千克')",
                "insert into cmcode(code, st_date, end_date, name, dwcode, unit, bcflag, sz, zssl_set, clde, cjdl, tsl) values('8517120020', #2000-01-01#, #2099-12-31#, '手机零件', '035', '千克', '*', 'V', '13', 0, 0, 13)",
                "update bgd set cmcode = '85171200', dwcode2 = '035', bg_qnt2 = 2.5");
            List<string> titles = Menu("补报关单数据维护", delegate (Form form)
            {
                if (!(form is BBgdForm)) return false;
                Get<JalteRel.WinForm.ComboBox>(form, "bsm").SelectedIndex = 0;
                Get<ListView>(form, "BgdTable").Items[0].Selected = true;
                Set(form, "ColIndex", 1);
                Call(form, "ShowControl");
                JalteRel.WinForm.ComboBox cmcode = Get<JalteRel.WinForm.ComboBox>(form, "cmcode");
                for (int i = 0; i < cmcode.Items.Count; i++) if (cmcode.Items[i].code == "8517120020") cmcode.SelectedIndex = i;
                Get<Control>(form, "ss_ym").Text = "202403";
                Get<Control>(form, "no").Text = "001";
                Get<Control>(form, "reason").Text = "遗失";
                Call(form, "button1_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "补报关单数据维护", "提示: 申报数据保存成功！" }, titles.ToArray());
            DataRow line = (DataRow)Assert.Single(Query(dir + "data.mdb", "select cmcode, qnt from bbgd_sub").Rows);
            Assert.Equal(new object[] { "8517120020", 2.5 }, line.ItemArray);
        }

        [Fact]
        public void BBgdForm_EnterInTheNoteBeforeADeclarationIsChosenStaysInTheForm()
        {
            Declaration();
            List<string> titles = Menu("补报关单数据维护", delegate (Form form)
            {
                if (!(form is BBgdForm)) return false;
                Call(form, "ControlKeyDown", Get<Control>(form, "note"), new KeyEventArgs(Keys.Enter));
                form.Close();
                return true;
            });
            Assert.Equal(new[] { "补报关单数据维护" }, titles.ToArray());
        }

        [Fact]
        public void HwckImportForm_SavesTheRowsReadFromTheSheetAsExports()
        {
            Declaration();
            List<string> titles = Menu("出口货物申报数据导入", delegate (Form form)
            {
                if (!(form is HwckImportForm)) return false;
                // the rows of a sheet as reading it gives them (through OLE DB, which Mono lacks)
                Set(form, "config", Belsadex.Common.Server.GetConfiguration());
                Get<Control>(form, "sb_ym").Text = "202403";
                Get<DateTimePicker>(form, "jxs_date").Value = new DateTime(2024, 3, 31);
                ListViewItem row = Get<ListView>(form, "DataView1").Items.Add(new ListViewItem(new[] { "1", "INV9", "530120240000000001", "" }));
                row.Checked = true;
                Call(form, "button3_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "出口货物申报数据导入", "提示: 数据导入成功！" }, titles.ToArray());
            DataRow export = (DataRow)Assert.Single(Query(dir + "data.mdb", "select bsm, sb_ym, inv_no, yb_hl from hwck").Rows);
            Assert.Equal(new object[] { "530120240000000001", "202403", "INV9", 710.0 }, export.ItemArray);
        }

        [Fact]
        public void HwckImportForm_ImportBeforeASheetIsReadDoesNotFail()
        {
            Declaration();
            List<string> titles = Menu("出口货物申报数据导入", delegate (Form form)
            {
                if (!(form is HwckImportForm)) return false;
                Call(form, "button3_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "出口货物申报数据导入", "提示: 数据导入成功！" }, titles.ToArray());
        }

        /// <summary>
        /// Declarations imported from the E-port's decrypted data (导入 ▸ 电子口岸解密数据) come without an invoice
        /// number: 刷新 lists them and 出口货物申报数据导入 imports one.
        /// </summary>
        [Fact]
        public void BgdBrowseForm_ListsImportedDeclarationsAndHwckImportFormImportsOne()
        {
            Declaration();
            string xml = "<RtxMessage>";
            foreach (string bsm in new[] { "530120240000000002", "530120240000000003" })
                xml += "<Dec><DecHead><bgd_no>" + bsm + "</bgd_no><hgdjc_no></hgdjc_no><lj_date>20240306</lj_date><ht_no>HT2</ht_no><my_type>0110</my_type>"
                    + "<cj_type>FOB</cj_type></DecHead><DecLists><Item><cmcode>8517120010</cmcode><cm_name>手机</cm_name><Cj_unit>001</Cj_unit><Cj_qnt>10</Cj_qnt>"
                    + "<Fd_unit></Fd_unit><Fd_qnt></Fd_qnt><No2_Fd_unit></No2_Fd_unit><No2_Fd_qnt></No2_Fd_qnt><Yb_bz>USD</Yb_bz><yb_amt>500</yb_amt></Item></DecLists></Dec>";
            string file = Put("bgd.XML", xml + "</RtxMessage>");
            ListView list = null;
            List<string> titles = Menu("报关单管理", delegate (Form form)
            {
                if (form is BgdBrowseForm)
                {
                    list = Get<ListView>(form, "listView1");
                    Get<ToolStripMenuItem>(form, "toolStripMenuItem3").PerformClick();
                    Click(form, "刷新");
                    return true;
                }
                if (form.GetType().DeclaringType != typeof(CommonDialog)) return false;
                // the file typed into the open dialog
                FileDialog dialog = Get<FileDialog>(form, "owner");
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = file;
                Find<Button>(form, "Open").PerformClick();
                return true;
            });
            Assert.Equal(new[] { "报关单管理", "Open", "提示: 数据导入成功！" }, titles.ToArray());
            Assert.Equal(new[] { "530120240000000001 INV1", "530120240000000002 ", "530120240000000003 " }, list.Items.Cast<ListViewItem>().Select(i => Row(i, 0, 7)).OrderBy(r => r).ToArray());

            titles = Menu("出口货物申报数据导入", delegate (Form form)
            {
                if (!(form is HwckImportForm)) return false;
                Set(form, "config", Belsadex.Common.Server.GetConfiguration());
                Get<Control>(form, "sb_ym").Text = "202403";
                Get<ListView>(form, "DataView1").Items.Add(new ListViewItem(new[] { "1", "", "530120240000000002", "" })).Checked = true;
                Call(form, "button3_Click", null, EventArgs.Empty);
                return true;
            });
            Assert.Equal(new[] { "出口货物申报数据导入", "提示: 数据导入成功！" }, titles.ToArray());
            Assert.Equal(new object[] { "530120240000000002", "" }, ((DataRow)Assert.Single(Query(dir + "data.mdb", "select bsm, inv_no from hwck").Rows)).ItemArray);
        }

        [Fact]
        public void QqsqForm_ShowsTheDeclarationAndLooksForItsEntriesInTheDeclarationSystem()
        {
            Declaration();
            string shown = null;
            List<string> titles = Menu("收齐前期数据维护", delegate (Form form)
            {
                if (!(form is QqsqForm)) return false;
                Get<JalteRel.WinForm.ComboBox>(form, "bsm").SelectedIndex = 0;
                shown = Get<Control>(form, "lj_date").Text + " " + Get<JalteRel.WinForm.ComboBox>(form, "bgd_no").Items[0].code;
                form.Close();
                return true;
            });
            // the entries filed before are read from the declaration system's own database
            Assert.Equal(new[] { "收齐前期数据维护", "错误: 申报系统数据库文件不存在！", "询问: 申报数据修改未保存，是否关闭？" }, titles.ToArray());
            Assert.Equal("2024-03-05 000000001001", shown);
        }

        [Fact]
        public void JlckImportForm_TakesARowsCommodityCodeFromTheCodeTable()
        {
            Declaration();
            ListViewItem row = null;
            List<string> titles = Menu("已核销出口报关单调整数据导入", delegate (Form form)
            {
                if (!(form is JlckImportForm)) return false;
                ListView view = Get<ListView>(form, "DataView");
                string[] cells = new string[view.Columns.Count];
                cells[3] = "2024-03-05";
                cells[7] = cells[8] = "85171200";
                row = view.Items.Add(new ListViewItem(cells));
                row.Selected = true;
                Set(form, "ColIndex", 8);
                Call(form, "ShowControl");
                Get<JalteRel.WinForm.ComboBox>(form, "cmcode").SelectedIndex = 0;
                form.Close();
                return true;
            });
            Assert.Equal(new[] { "已核销出口报关单调整数据导入" }, titles.ToArray());
            Assert.Equal("8517120010 手机 台", Row(row, 8, 9, 10));
        }

        [Fact]
        public void FphdEditForm_FillsTheLetterFromADeclaredInvoiceAndKeepsTheSupplier()
        {
            Declaration();
            Execute(dir + "data.mdb",
                "insert into tssb(cpcode, bsm, sb_ym, sb_pc) values('" + CompanyCode + "', '530120240000000001', '202403', '001')",
                "insert into tssb_jh(cpcode, bsm, bgd_no, cmcode, zyfp_no, qnt, amt, se) values('" + CompanyCode + "', '530120240000000001', '000000001001', '8517120010', 'F1', 10, 1000, 130)");
            // the tax bureau's site is not here: the setting points at a port of this machine where nothing listens
            DataRow config = Belsadex.Common.Server.GetConfiguration();
            config["YSWebPage"] = "127.0.0.1:9";
            Belsadex.Common.Server.SaveConfiguration(config);
            string shown = null;
            List<string> titles = Menu("添加发票函调信息", delegate (Form form)
            {
                if (!(form is FphdEditForm)) return false;
                Get<JalteRel.WinForm.ComboBox>(form, "zyfp_no").SelectedIndex = 0;
                shown = string.Join(" ", new[] { "ghnsrsbh", "cmcode", "cmunit", "qnt", "amt", "se", "bgd_no" }.Select(delegate (string name) { return Get<Control>(form, name).Text; }).ToArray());
                Get<Control>(form, "swjgmc").Text = "杭州市税务局";
                Get<Control>(form, "ghqymc").Text = "供货企业";
                Get<Control>(form, "cmname").Text = "手机";
                Get<Control>(form, "fhyy").Text = "核实";
                Call(form, "button1_Click", null, EventArgs.Empty);
                form.Close();
                return true;
            });
            Assert.Equal("913300000000000001 8517120010 台 10.000000 1000.00 130.00 530120240000000001", shown);
            // the letter itself goes to the tax bureau's site
            Assert.Equal(2, titles.Count);
            Assert.StartsWith("错误: ", titles[1]);
            Assert.Equal(new object[] { "供货企业", "913300000000000001", "杭州市税务局" }, ((DataRow)Assert.Single(Query(dir + "data.mdb", "select nsrmc, nsrsbh, swjgmc from ghqyxx").Rows)).ItemArray);
        }

        [Fact]
        public void FphdEditForm_TakesBackspaceInTheDateAndTheItemList()
        {
            FphdEditForm form = new FphdEditForm(CompanyCode, "", "");
            form.Show();
            foreach (string name in new[] { "kpdate", "itemIndex" })
                Call(form, "ControlKeyDown", Get<Control>(form, name), new KeyEventArgs(Keys.Back));
            form.Close();
        }

        [Fact]
        public void FphdEditForm_TakesARefundRateTypedAfresh()
        {
            FphdEditForm form = new FphdEditForm(CompanyCode, "", "");
            form.Show();
            Get<Control>(form, "amt").Text = "1000";
            // the box is cleared, then .13 is typed
            foreach (string text in new[] { "", ".", ".1", ".13" }) Get<Control>(form, "tsl").Text = text;
            Assert.Equal("130.00", Get<Control>(form, "ts_amt").Text);
            form.Close();
        }

        [Fact]
        public void QyxxBatchProcessForm_BacksUpEachCompanysDeclarationSystem()
        {
            new Belsadex.Common.Server(CompanyCode).AddQyxx(Company("3301961021", 0));
            DataRow config = Belsadex.Common.Server.GetConfiguration();
            // the base path comes back upper-cased (a case-insensitive Windows path)
            config["tssbPath"] = "%STARTPATH%TSSB";
            Belsadex.Common.Server.SaveConfiguration(config);
            Put("TSSB/3301961021/tssb.exe", "");
            Put("TSSB/3301961021/JSdotnet.db", "filing data");
            Directory.CreateDirectory(dir + "backup");
            made.Add(dir + "backup");
            string status = null;
            List<string> titles = Menu("申报系统数据备份", delegate (Form form)
            {
                if (form.GetType().DeclaringType == typeof(CommonDialog) || form is Belsadex.Tssb.WaitForm)
                {
                    // OK on the folder picked before; the wait window goes when the job ends
                    Button ok = Find<Button>(form, "OK");
                    if (ok != null) ok.PerformClick();
                    return true;
                }
                if (!(form is QyxxBatchProcessForm)) return false;
                Get<FolderBrowserDialog>(form, "folderBrowserDialog1").SelectedPath = dir + "backup";
                Call(form, "button4_Click", null, EventArgs.Empty);
                status = Row(Get<ListView>(form, "listView1").Items[0], 0, 7);
                form.Close();
                return true;
            });
            Assert.Equal(new[] { "申报系统数据备份", "Browse For Folder", "提示: 批量处理完成！" }, titles.ToArray());
            new Belsadex.Common.Zip().UnZipFile(dir + "backup/3301961021.zip", dir + "backup/unzipped");
            Assert.Equal("filing data", File.ReadAllText(dir + "backup/unzipped/JSdotnet.db"));
        }

        /// <summary>
        /// Clicks the form's toolbar button (or menu item) of that text.
        /// </summary>
        private static void Click(Control control, string text)
        {
            foreach (Control child in control.Controls)
            {
                ToolStrip strip = child as ToolStrip;
                if (strip != null)
                    foreach (ToolStripItem item in strip.Items)
                        if (item.Text == text)
                        {
                            // a mouse click raises both the item's Click and the strip's ItemClicked
                            item.PerformClick();
                            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(strip, new object[] { new ToolStripItemClickedEventArgs(item) });
                            return;
                        }
                Click(child, text);
            }
        }

        private static T Find<T>(Control control, string text) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T && child.Text == text) return (T)child;
                T found = Find<T>(child, text);
                if (found != null) return found;
            }
            return null;
        }

        private static string Row(ListViewItem item, params int[] columns)
        {
            List<string> cells = new List<string>();
            foreach (int column in columns) cells.Add(item.SubItems[column].Text);
            return string.Join(" ", cells.ToArray());
        }
    }
}
