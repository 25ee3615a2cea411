using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;
using JalteRel.Data.AccessStandIn;
using Xunit;

namespace InvoiceAssistant.Business.Tests
{
    /// <summary>
    /// The vendor service stand-in, hosted once for all tests on port 8668, which Server.GetWebPage keeps (Server's constructor checks in
    /// with it, and some look-ups go to it).
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        private readonly string db = Path.GetTempFileName();
        private readonly ServiceHost host;

        public ServiceFixture()
        {
            host = BelsadexServiceStandIn.Program.Start("http://127.0.0.1:8668/belsadexservice/Service.svc", db);
        }

        public void Dispose()
        {
            host.Close();
            File.Delete(db);
        }
    }

    /// <summary>
    /// Each test puts the program's Configuration.XML in Application.StartupPath (the runner's folder),
    /// pointing at the service stand-in, and a fresh data.mdb is made from 001's data.sql. Tests begin
    /// behind the licence check: the screens are created with the company code a login would have given.
    /// </summary>
    public class InvoiceAssistantBusinessTests : IClassFixture<ServiceFixture>, IDisposable
    {
        private const string Cpcode = "3301960001";
        private const string Bsm = "530120220001234567";
        private readonly string dir = Application.StartupPath + "/";
        private readonly List<string> made = new List<string>();

        public InvoiceAssistantBusinessTests()
        {
            made.Add(dir + "data.mdb");
            made.Add(dir + "out");
            made.Add(dir + "backup");
            Dispose();
            Put("Configuration.XML", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../011_TaxRefundTools/Configuration.XML"))
                .Replace(":8558/", ":8668/").Replace("\"CkfpOutputPath\" Value=\"\"", "\"CkfpOutputPath\" Value=\"" + dir + "out\""));
            Execute("insert into bicode values('502', '美元', 'USD', 'US Dollar')",
                "insert into bicode_sub values('" + Cpcode + "', '" + DateTime.Today.ToString("yyyyMM") + "', '502', 675.5), ('" + Cpcode + "', '" + DateTime.Today.AddMonths(-1).ToString("yyyyMM") + "', '502', 675.5)",
                "insert into dwcode values('011', '件', 'PCS')",
                "insert into cmcode values('6109100010', #2000-01-01#, #2099-12-31#, '棉制针织T恤衫', '011', '件', '*', '', '', 0, 0, 13, '')",
                "insert into swcmcode values('1040201010000000000', '针织服装', '针织或钩编服装')",
                "insert into ywlx values('01', '一般贸易'), ('KJ', '跨境贸易')",
                "insert into bgd(cpcode, bsm, bgd_no, hxd_no, hgdjc_no, lj_date, ht_no, yd_no, consignee, cmcode, hgcmname, dwcode, bg_qnt, dwcode2, bg_qnt2, dwcode3, bg_qnt3, bicode, yf_amt, bf_amt, zf_amt, yb_amt, usd_amt, inv_no) "
                    + "values('" + Cpcode + "', '" + Bsm + "', '001234567001', '', '', #2022-05-20#, 'HT001', 'YD001', 'ABC Trading Ltd.', '6109100010', '棉制T恤衫', '011', 1000, '', 0, '', 0, '502', 0, 0, 0, 2000, 2000, 'INV001')");
        }

        public void Dispose()
        {
            foreach (string path in made)
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
                else if (File.Exists(path)) File.Delete(path);
            }
        }

        private string Put(string name, string text)
        {
            File.WriteAllText(dir + name, text);
            made.Add(dir + name);
            return dir + name;
        }

        private void Execute(params string[] sql)
        {
            AccessDatabase db = new AccessDatabase("Data Source=" + dir + "data.mdb;");
            foreach (string text in sql) db.ExecuteCommand(CommandType.Text, text);
        }

        /// <summary>
        /// Runs the action while a timer records the title (and a message box's text) of each window it
        /// opens and closes it on the next tick; keep stays open.
        /// </summary>
        internal static List<string> Closing(Form keep, Action action)
        {
            List<string> titles = new List<string>();
            Form seen = null;
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += delegate
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    if (form == keep || !form.Visible) continue;
                    if (form == seen) form.Close();
                    else
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        titles.Add(text == null ? form.Text : form.Text + ": " + text.GetValue(form));
                        seen = form;
                    }
                    break;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return titles;
        }

        private static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// The export invoice of the declaration Bsm, as a user makes it in CkfpForm: the buyer is a
        /// registered customer (InvoiceTitleEditForm keeps them), the goods line's tax classification
        /// code is picked and the model typed in their cells, and 保存 is pressed. Returns the windows that came up.
        /// </summary>
        private List<string> SaveInvoiceThroughCkfpForm()
        {
            Server server = new Server(Cpcode);
            DataTable customer = server.CreateInvoiceTitleTable();
            customer.Rows.Add(0, "C01", Cpcode, "ABC Trading Ltd.", "", "12 Harbour Road", "HSBC 001-2");
            server.SaveInvoiceTitle(customer);
            CkfpForm form = null;
            List<string> titles = Closing(form, delegate
            {
                form = new CkfpForm(Cpcode, VersionType.Professional, Bsm);
                form.Show();
                ListView grid = Get<ListView>(form, "BgdTable");
                grid.Items[0].Selected = true;
                form.GetType().GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 1);
                Call(form, "ShowControl");
                Get<JalteRel.WinForm.ComboBox>(form, "swcmcode").SelectedIndex = 0;
                form.GetType().GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 3);
                Call(form, "ShowControl");
                Get<TextBox>(form, "ggxh").Text = "M-100";
                Call(form, "button1_Click", null, EventArgs.Empty);
            });
            form.Dispose();
            return titles;
        }

        [Fact]
        public void CkfpForm_SavesTheExportInvoiceOfADeclarationAndWritesItsInvoicingFile()
        {
            Assert.Contains("提示: 发票数据保存成功！", SaveInvoiceThroughCkfpForm());

            Server server = new Server(Cpcode);
            DataRow saved = (DataRow)Assert.Single(server.GetAllCkfp("ckfp.bsm='" + Bsm + "'").Rows);
            CkfpTssb ckfp = server.GetCkfp((string)saved["ckfp_ID"]);
            Assert.Equal("ABC Trading Ltd.", ckfp.gfnsrmc);
            Assert.Equal("HSBC 001-2", ckfp.gfyhzh);
            Assert.Equal(675.5, ckfp.yb_hl);
            TssbData line = ckfp.TssbList[0];
            Assert.Equal(Bsm + "001", line.bgd_no);
            Assert.Equal("1040201010000000000", line.swcmcode);
            Assert.Equal("M-100", line.ggxh);
            Assert.Equal(1000, line.qnt);
            Assert.Equal(2000, line.amt);
            // the invoicing software's import file, in CkfpOutputPath: RMB amount at the rate, remark from CkfpNote
            string xml = File.ReadAllText(dir + "out/IA_INV001_" + Bsm + "_1.xml", System.Text.Encoding.GetEncoding("GBK"));
            Assert.Contains("<Je>13510</Je>", xml);
            Assert.Contains("<Bz>出口业务；出口销售总额：2000.00；币种：美元</Bz>", xml);
        }

        /// <summary>
        /// 内销发票数据维护 (NxfpForm), shown, filled as a user fills it: the buyer picked from the customers by its place,
        /// the remark, and for each line (name, quantity, amount; the next one opens when a tax code is picked on the last) a
        /// click in each column under its heading, the tax code picked and the rest typed; then 保存 is pressed.
        /// </summary>
        private static void SaveNxfp(NxfpForm form, int buyer, string remark, params string[][] lines)
        {
            Action<int, string> click = (row, heading) =>
            {
                Get<ListView>(form, "BgdTable").Items[row].Selected = true;
                form.GetType().GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, NxfpColumn(form, heading));
                Call(form, "ShowControl");
            };
            Get<JalteRel.WinForm.ComboBox>(form, "gfnsrmc").SelectedIndex = buyer;
            Get<TextBox>(form, "fpbz").Text = remark;
            for (int row = 0; row < lines.Length; row++)
            {
                click(row, "税收编码");
                Get<JalteRel.WinForm.ComboBox>(form, "swcmcode").SelectedIndex = 0;
                click(row, "开票名称");
                Get<TextBox>(form, "hgcmname").Text = lines[row][0];
                click(row, "数量");
                Get<TextBox>(form, "qnt").Text = lines[row][1];
                click(row, "金额");
                Get<TextBox>(form, "yb_amt").Text = lines[row][2];
            }
            Call(form, "button1_Click", null, EventArgs.Empty);
        }

        private static int NxfpColumn(NxfpForm form, string heading)
        {
            return Get<ListView>(form, "BgdTable").Columns.Cast<ColumnHeader>().First(c => c.Text == heading).Index;
        }

        /// <summary>
        /// 内销发票数据维护 (NxfpForm) on a new invoice, as a user fills it: the buyer picked from the customers, the remark,
        /// and for each line (the next one opens when a tax code is picked on the last) a click in each column under its
        /// heading, the tax code picked, the billing name, quantity and amount typed; 保存 saves it in RMB, it reopens with
        /// its lines under their headings and its invoicing file is written.
        /// </summary>
        [Fact]
        public void NxfpForm_SavesADomesticInvoiceOfTypedLinesThatReopensAndWritesItsInvoicingFile()
        {
            Server server = new Server(Cpcode);
            DataTable customer = server.CreateInvoiceTitleTable();
            customer.Rows.Add(0, "C02", Cpcode, "杭州百货有限公司", "91330100MA2CCCCC3Z", "", "");
            server.SaveInvoiceTitle(customer);
            Execute("insert into bicode values('142', '人民币', 'CNY', 'Yuan Renminbi')");
            NxfpForm form = null;
            List<string> titles = Closing(form, delegate
            {
                form = new NxfpForm(Cpcode, VersionType.Professional);
                form.Show();
                SaveNxfp(form, 0, "内销百货", new[] { "T恤衫", "100", "5000" }, new[] { "针织衫", "20", "1800.5" });
            });
            form.Dispose();

            Assert.Equal(new[] { "提示: 发票数据保存成功！" }, titles.ToArray());
            DataRow saved = (DataRow)Assert.Single(server.GetAllCkfp("").Rows);
            Assert.Equal(new object[] { "人民币", 6800.5 }, new[] { saved["biname"], saved["rmb_amt"] });
            Assert.Empty(Closing(form, delegate { form = new NxfpForm(Cpcode, VersionType.Professional, server.GetCkfp((string)saved["ckfp_ID"])); form.Show(); }));
            Assert.Equal(new[] { "杭州百货有限公司", "内销百货" }, new[] { Get<JalteRel.WinForm.ComboBox>(form, "gfnsrmc").Text, Get<TextBox>(form, "fpbz").Text });
            string[][] lines = Get<ListView>(form, "BgdTable").Items.Cast<ListViewItem>().Select(i => new[] { "税收编码", "开票名称", "数量", "金额" }.Select(h => i.SubItems[NxfpColumn(form, h)].Text).ToArray()).ToArray();
            form.Dispose();
            // the two lines, and the empty one being typed
            Assert.Equal(new[] { new[] { "*针织服装*针织或钩编服装", "T恤衫", "100.0000", "5000.00" }, new[] { "*针织服装*针织或钩编服装", "针织衫", "20.0000", "1800.50" }, new[] { "", "", "", "" } }, lines);
            string xml = File.ReadAllText(dir + "out/IA__1.xml", System.Text.Encoding.GetEncoding("GBK"));
            Assert.Contains("<Gfmc>杭州百货有限公司</Gfmc>", xml);
            Assert.Contains("<Je>5000</Je>", xml);
            Assert.Contains("<Je>1800.5</Je>", xml);
            Assert.Contains("<Bz>内销百货</Bz>", xml);
        }

        /// <summary>
        /// Two new domestic invoices saved one after the other in NxfpForm both stay, each with its own lines; 保存 on one
        /// reopened for editing replaces only that one.
        /// </summary>
        [Fact]
        public void NxfpForm_EachNewInvoiceIsSavedApartAndAReopenedOneReplacesOnlyItself()
        {
            Server server = new Server(Cpcode);
            DataTable customer = server.CreateInvoiceTitleTable();
            customer.Rows.Add(0, "C02", Cpcode, "杭州百货有限公司", "91330100MA2CCCCC3Z", "", "");
            customer.Rows.Add(0, "C03", Cpcode, "宁波商贸有限公司", "91330200MA2DDDDD4Y", "", "");
            server.SaveInvoiceTitle(customer);
            Execute("insert into bicode values('142', '人民币', 'CNY', 'Yuan Renminbi')");
            Func<string[][]> stored = () => server.GetAllCkfp("").Rows.Cast<DataRow>().Select(r => server.GetCkfp((string)r["ckfp_ID"]))
                .OrderBy(c => c.gfnsrmc, StringComparer.Ordinal).Select(c => new[] { c.gfnsrmc, c.fpnote }.Concat(c.TssbList.Cast<TssbData>().Select(l => l.hgcmname)).ToArray()).ToArray();
            NxfpForm form = null;
            // each customer's lines, in the customers' order
            string[][][] invoices = { new[] { new[] { "T恤衫", "10", "100" }, new[] { "针织衫", "5", "80" } }, new[] { new[] { "围巾", "10", "100" } } };
            for (int buyer = 0; buyer < invoices.Length; buyer++)
            {
                Assert.Equal(new[] { "提示: 发票数据保存成功！" }, Closing(form, delegate
                {
                    form = new NxfpForm(Cpcode, VersionType.Professional);
                    form.Show();
                    SaveNxfp(form, buyer, "", invoices[buyer]);
                }).ToArray());
                form.Dispose();
            }
            Assert.Equal(new[] { new[] { "宁波商贸有限公司", "", "围巾" }, new[] { "杭州百货有限公司", "", "T恤衫", "针织衫" } }, stored());

            Closing(form, delegate
            {
                form = new NxfpForm(Cpcode, VersionType.Professional, server.GetCkfp((string)server.GetAllCkfp("ckfp.gfnsrmc='杭州百货有限公司'").Rows[0]["ckfp_ID"]));
                form.Show();
                Get<TextBox>(form, "fpbz").Text = "已改";
                Call(form, "button1_Click", null, EventArgs.Empty);
            });
            form.Dispose();
            Assert.Equal(new[] { new[] { "宁波商贸有限公司", "", "围巾" }, new[] { "杭州百货有限公司", "已改", "T恤衫", "针织衫" } }, stored());
        }

        /// <summary>
        /// In NxfpForm a user types ".5" in a line's quantity or amount box: the lone "." it reads first is not a number and
        /// is reported in a message box, and the line then takes 0.5.
        /// </summary>
        [Theory]
        [InlineData("数量", "qnt", "0.5000")]
        [InlineData("金额", "yb_amt", "0.50")]
        public void NxfpForm_TypingAFractionInAQuantityOrAmountBoxPassesThroughTheLonePoint(string heading, string box, string shown)
        {
            NxfpForm form = null;
            List<string> titles = Closing(form, delegate
            {
                form = new NxfpForm(Cpcode, VersionType.Professional);
                form.Show();
                ListView grid = Get<ListView>(form, "BgdTable");
                grid.Items[0].Selected = true;
                Get<JalteRel.WinForm.ComboBox>(form, "swcmcode").SelectedIndex = 0;
                form.GetType().GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, NxfpColumn(form, heading));
                Call(form, "ShowControl");
                Get<TextBox>(form, box).Text = ".";
                Get<TextBox>(form, box).Text = ".5";
            });
            Assert.Equal(shown, Get<ListView>(form, "BgdTable").Items[0].SubItems[NxfpColumn(form, heading)].Text);
            form.Dispose();
            Assert.Single(titles);
        }

        /// <summary>
        /// The declaration Bsm is invoiced already; a second invoice of it is filled in as SaveInvoiceThroughCkfpForm does,
        /// 保存 is pressed and the question whether to save it anyway is answered 否: nothing is saved and the dialog stays
        /// open with what was typed.
        /// </summary>
        [Fact]
        public void CkfpForm_AnsweringNoToSavingAnInvoicedDeclarationAgainKeepsTheDialogOpen()
        {
            SaveInvoiceThroughCkfpForm();
            CkfpForm form = null;
            Assert.Empty(Closing(form, delegate { form = new CkfpForm(Cpcode, VersionType.Professional, Bsm); form.Show(); }));
            bool asked = false;
            Timer no = new Timer { Interval = 100 };
            no.Tick += delegate
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form box = Application.OpenForms[i];
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null && ((string)text.GetValue(box)).Contains("是否继续保存"))
                    {
                        asked = true;
                        box.DialogResult = DialogResult.No;
                    }
                }
            };
            no.Start();
            List<string> titles;
            try
            {
                titles = Closing(form, delegate
                {
                    Get<ListView>(form, "BgdTable").Items[0].Selected = true;
                    form.GetType().GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 1);
                    Call(form, "ShowControl");
                    Get<JalteRel.WinForm.ComboBox>(form, "swcmcode").SelectedIndex = 0;
                    Call(form, "button1_Click", null, EventArgs.Empty);
                });
            }
            finally { no.Stop(); no.Dispose(); }

            Assert.True(asked);
            Assert.Equal(new[] { "错误: 已取消保存！" }, titles.ToArray());
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            Assert.Single(new Server(Cpcode).GetAllCkfp("ckfp.bsm='" + Bsm + "'").Rows);
            form.Dispose();
        }

        /// <summary>
        /// 系统数据同步 (DatabaseSyncForm) sends the export invoices up, then brings them back twice: each receipt row of an
        /// invoice (ckfp_sh) is kept once.
        /// </summary>
        [Fact]
        public void DatabaseSyncForm_BringingTheInvoicesBackAgainKeepsOneCopyOfEachReceiptRow()
        {
            SaveInvoiceThroughCkfpForm();
            Execute("insert into ckfp_sh(ckfp_ID, bgd_no, sb_no, busicode, srpz_no, sh_date, bicode, sh_yb_amt, yb_amt, yb_hl, fh_user) "
                + "select ckfp_ID, '" + Bsm + "001', 'SH001', 'BANK0001', 'BANK0001', #2022-06-01#, '502', 5000, 2000, 675.5, 'ABC Trading Ltd.' from ckfp");
            foreach (string mode in new[] { "DataMode0", "DataMode1", "DataMode1" })
            {
                DatabaseSyncForm form = new DatabaseSyncForm(Cpcode, VersionType.Professional);
                form.Show();
                foreach (string check in new[] { "BicodeCheck", "BgdCheck", "InvoiceTitleCheck", "CkshCheck" }) Get<CheckBox>(form, check).Checked = false;
                Get<RadioButton>(form, mode).Checked = true;
                List<string> titles = Closing(form, delegate
                {
                    Call(form, "button3_Click", null, EventArgs.Empty);
                    while (!form.IsDisposed) Application.DoEvents();
                });
                Assert.Equal(new[] { "提示: 系统数据同步成功！" }, titles.ToArray());
            }

            AccessDatabase db = new AccessDatabase("Data Source=" + dir + "data.mdb;");
            Assert.Equal(new object[] { 1, 1, 1 }, new[] { "ckfp", "ckfp_sub", "ckfp_sh" }.Select(t => (object)Convert.ToInt32(db.ExecuteScalar(CommandType.Text, "select count(*) from " + t))).ToArray());
        }

        [Fact]
        public void CkfpForm_TheNextDeclarationOfTheSameGoodsComesWithTheTaxCodeAndModelOfTheLastInvoice()
        {
            SaveInvoiceThroughCkfpForm();
            Execute("insert into bgd(cpcode, bsm, bgd_no, hxd_no, hgdjc_no, lj_date, ht_no, yd_no, consignee, cmcode, hgcmname, dwcode, bg_qnt, dwcode2, bg_qnt2, dwcode3, bg_qnt3, bicode, yf_amt, bf_amt, zf_amt, yb_amt, usd_amt, inv_no) "
                + "values('" + Cpcode + "', '530120220001234568', '001234568001', '', '', #2022-05-25#, 'HT002', 'YD002', 'XYZ GmbH', '6109100010', '棉制T恤衫', '011', 500, '', 0, '', 0, '502', 0, 0, 0, 1000, 1000, 'INV002')");
            CkfpForm form = null;
            Assert.Empty(Closing(form, delegate { form = new CkfpForm(Cpcode, VersionType.Professional, "530120220001234568"); form.Show(); }));
            ListViewItem line = Get<ListView>(form, "BgdTable").Items[0];
            Assert.Equal("*针织服装*针织或钩编服装", line.SubItems[1].Text);
            Assert.Equal("M-100", line.SubItems[3].Text);
            Assert.Equal("1040201010000000000", ((VoucherListViewItem)line).TssbInfo.swcmcode);
            form.Dispose();
        }

        [Fact]
        public void CkfpBatchProcessForm_InvoicesWithTheTaxCodeRememberedFromTheLastInvoiceAndSkipsInvoicedDeclarations()
        {
            SaveInvoiceThroughCkfpForm();
            // a second declaration of the same goods, invoiced in a batch from the declaration list
            Execute("insert into bgd(cpcode, bsm, bgd_no, hxd_no, hgdjc_no, lj_date, ht_no, yd_no, consignee, cmcode, hgcmname, dwcode, bg_qnt, dwcode2, bg_qnt2, dwcode3, bg_qnt3, bicode, yf_amt, bf_amt, zf_amt, yb_amt, usd_amt, inv_no) "
                + "values('" + Cpcode + "', '530120220001234568', '001234568001', '', '', #2022-05-25#, 'HT002', 'YD002', 'XYZ GmbH', '6109100010', '棉制T恤衫', '011', 500, '', 0, '', 0, '502', 0, 0, 0, 1000, 1000, 'INV002')",
                "insert into bicode_sub values('" + Cpcode + "', '202205', '502', 640)");
            Server server = new Server(Cpcode);
            ListView list = new ListView();
            foreach (DataRow row in server.GetAllBgd("").Rows)
                list.Items.Add(new ListViewItem((string)row["bsm"]) { Tag = row, Selected = true });
            CkfpBatchProcessForm form = new CkfpBatchProcessForm(Cpcode, list);
            ListView batch = Get<ListView>(form, "listView1");
            Call(form, "Process");

            Assert.Equal(new[] { "该报关单已开票！", "开票数据生成成功" }, new[] { batch.Items[0].SubItems[4].Text, batch.Items[1].SubItems[4].Text });
            DataRow saved = (DataRow)Assert.Single(server.GetAllCkfp("ckfp.bsm='530120220001234568'").Rows);
            CkfpTssb ckfp = server.GetCkfp((string)saved["ckfp_ID"]);
            Assert.Equal("XYZ GmbH", ckfp.gfnsrmc);
            // the rate of the month the goods left (the sales date defaults to that month's end)
            Assert.Equal(640, ckfp.yb_hl);
            Assert.Equal("1040201010000000000", ckfp.TssbList[0].swcmcode);
            Assert.Equal(500, ckfp.TssbList[0].qnt);
            form.Dispose();
        }

        [Fact]
        public void SaveCkfp_ReSavingAnInvoiceDoesNotClaimItsReceiptTwice()
        {
            Execute("insert into cksh(cpcode, sb_no, busicode, sh_date, fh_user, bicode, yb_amt) values('" + Cpcode + "', 'SH001', 'BANK0001', #2022-06-01#, 'ABC Trading Ltd.', '502', 5000)");
            SaveInvoiceThroughCkfpForm();
            Server server = new Server(Cpcode);
            string id = (string)server.GetAllCkfp("").Rows[0]["ckfp_ID"];
            CkfpTssb ckfp = server.GetCkfp(id);
            // the rows as CkfpForm's grids keep them: the last row is the empty one being typed
            ckfp.TssbList.Add(new TssbData());
            ckfp.CkshList.Add(new TssbData { bgd_no = Bsm + "001", sb_no = "SH001", busicode = "BANK0001", srpz_no = "BANK0001", sh_date = new DateTime(2022, 6, 1), bicode = "502", sh_yb_amt = 5000, yb_amt = 2000, yb_hl = 675.5, fh_user = "ABC Trading Ltd." });
            ckfp.CkshList.Add(new TssbData());
            server.SaveCkfp(ckfp);
            CkfpTssb again = server.GetCkfp(id);
            again.TssbList.Add(new TssbData());
            again.CkshList.Add(new TssbData());
            server.SaveCkfp(again);

            TssbData receipt = Assert.Single(server.GetCkfp(id).CkshList.Cast<TssbData>());
            Assert.Equal("美元", receipt.biname);
            Assert.Equal(13510, receipt.rmb_amt);
            Assert.Equal(2000, Convert.ToDouble(server.GetCksh("SH001").Rows[0]["sb_yb_amt"]));
        }

        [Fact]
        public void DatabaseInitForm_BacksTheDatabaseUpAndClearsTheBusinessRecords()
        {
            SaveInvoiceThroughCkfpForm();
            List<string> titles = Closing(null, delegate { new DatabaseInitForm().ShowDialog(); });

            Assert.Equal(new[] { "提示: 系统初始化成功！" }, titles.ToArray());
            Server server = new Server(Cpcode);
            Assert.Empty(server.GetAllBgd("").Rows);
            Assert.Empty(server.GetAllCkfp("").Rows);
            Assert.Single(server.GetAllInvoiceTitle("").Rows);
            // the backup holds the database as it was
            string backup = Assert.Single(Directory.GetFiles(dir + "backup", "*.zip"));
            new Zip().UnZipFile(backup, dir + "backup/restored");
            Assert.Single(new AccessDatabase("Data Source=" + dir + "backup/restored/data.mdb;").ExecuteDataTable(CommandType.Text, "select bsm from ckfp", "t").Rows);
        }

        [Fact]
        public void SetupForm_SavesTheSettingsIntoConfigurationXml()
        {
            SetupForm form = null;
            List<string> titles = Closing(form, delegate
            {
                form = new SetupForm(Cpcode);
                form.Show();
                Get<TextBox>(form, "QyxxNsrmc").Text = "杭州出口有限公司";
                Get<TextBox>(form, "CAPassword").Text = "88888888";
                Call(form, "button3_Click", null, EventArgs.Empty);
            });
            Assert.Empty(titles);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            string xml = File.ReadAllText(dir + "Configuration.XML");
            Assert.Contains("<Property Name=\"QyxxNsrmc\" Value=\"杭州出口有限公司\" />", xml);
            // the signing device's password is kept encrypted and read back in plain
            Assert.DoesNotContain("88888888", xml);
            Assert.Equal("88888888", Server.GetConfiguration()["CAPassword"]);
            form.Dispose();
        }

        /// <summary>
        /// 载入云端配置 loads the settings kept on the cloud into SetupForm, and OK with cloud sync on sends them back: the
        /// China E-port password kept on the cloud stays.
        /// </summary>
        [Fact]
        public void SetupForm_LoadingTheCloudSettingsAndSavingThemKeepsTheCloudsChinaPortPassword()
        {
            Server server = new Server(Cpcode);
            DataRow cloud = server.GetCloudConfiguration();
            cloud["ChinaPortPassword"] = "port-2024";
            server.SaveCloudConfiguration(cloud);
            SetupForm form = null;
            List<string> titles = Closing(form, delegate
            {
                form = new SetupForm(Cpcode);
                form.Show();
                Call(form, "button9_Click", null, EventArgs.Empty);
                Get<CheckBox>(form, "ConfigMode").Checked = true;
                Call(form, "button3_Click", null, EventArgs.Empty);
            });
            Assert.Empty(titles);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("port-2024", server.GetCloudConfiguration()["ChinaPortPassword"]);
            form.Dispose();
        }

        [Fact]
        public void YwlxInputForm_ReturnsTheBusinessTypesPicked()
        {
            YwlxInputForm form = new YwlxInputForm(Cpcode);
            form.YwlxCode = "01";
            form.Show();
            ListView list = Get<ListView>(form, "listView1");
            Assert.True(list.Items[0].Checked);
            list.Items[1].Checked = true;
            Call(form, "button1_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("01,KJ", form.YwlxCode);
            Assert.Equal("一般贸易,跨境贸易", form.YwlxName);
            form.Dispose();
        }
    }
}
