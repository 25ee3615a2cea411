using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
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
            WindowsFormsSynchronizationContext.AutoInstall = false;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
            made.Add(dir + "data.mdb");
            made.Add(dir + "out");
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
                        Console.WriteLine("DBG " + titles[titles.Count - 1]);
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

        [Fact]
        public void CkfpForm_SavesTheExportInvoiceOfADeclarationAndWritesItsInvoicingFile()
        {
            // the buyer is a registered customer (InvoiceTitleEditForm keeps them)
            Server server = new Server(Cpcode);
            DataTable customer = server.CreateInvoiceTitleTable();
            customer.Rows.Add(0, "C01", Cpcode, "ABC Trading Ltd.", "", "12 Harbour Road", "HSBC 001-2");
            server.SaveInvoiceTitle(customer);
            CkfpForm form = null;
            List<string> titles = Closing(form, delegate
            {
                form = new CkfpForm(Cpcode, VersionType.Professional, Bsm);
                form.Show();
                // the declaration's goods line is in the grid; the tax classification code is picked in its cell
                ListView grid = Get<ListView>(form, "BgdTable");
                grid.Items[0].Selected = true;
                form.GetType().GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 1);
                Call(form, "ShowControl");
                Get<JalteRel.WinForm.ComboBox>(form, "swcmcode").SelectedIndex = 0;
                Call(form, "button1_Click", null, EventArgs.Empty);
            });
            Assert.Contains("提示: 发票数据保存成功！", titles);

            DataRow saved = (DataRow)Assert.Single(server.GetAllCkfp("ckfp.bsm='" + Bsm + "'").Rows);
            CkfpTssb ckfp = server.GetCkfp((string)saved["ckfp_ID"]);
            Assert.Equal("ABC Trading Ltd.", ckfp.gfnsrmc);
            Assert.Equal("HSBC 001-2", ckfp.gfyhzh);
            Assert.Equal(675.5, ckfp.yb_hl);
            TssbData line = ckfp.TssbList[0];
            Assert.Equal(Bsm + "001", line.bgd_no);
            Assert.Equal("1040201010000000000", line.swcmcode);
            Assert.Equal(1000, line.qnt);
            Assert.Equal(2000, line.amt);
            // the invoicing software's import file, in CkfpOutputPath: RMB amount at the rate, remark from CkfpNote
            string xml = File.ReadAllText(dir + "out/IA_INV001_" + Bsm + "_1.xml", System.Text.Encoding.GetEncoding("GBK"));
            Assert.Contains("<Je>13510</Je>", xml);
            Assert.Contains("<Bz>出口业务；出口销售总额：2000.00；币种：美元</Bz>", xml);
            form.Dispose();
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
