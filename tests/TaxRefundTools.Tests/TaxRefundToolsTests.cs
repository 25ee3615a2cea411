using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using Belsadex.Service;
using JalteRel.Data.AccessStandIn;
using TaxRefundTools;
using Xunit;

namespace TaxRefundTools.Tests
{
    /// <summary>
    /// The vendor service stand-in, hosted once for all tests (Server's access token lives as long
    /// as the process), on port 8668, which Server.GetWebPage keeps, so a service on 8558 does not
    /// disturb the tests.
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
    /// The program's folder is Application.StartupPath (the runner's folder under the console runner):
    /// each test puts Configuration.XML there, pointing at the service stand-in, and removes what it
    /// made. Each test begins behind the licence check, as the program would after a login.
    /// </summary>
    public partial class TaxRefundToolsTests : IClassFixture<ServiceFixture>, IDisposable
    {
        private readonly string dir = Application.StartupPath + "/";
        private readonly List<string> made = new List<string>();

        public TaxRefundToolsTests()
        {
            // Under Mono a service call made on a thread with WinForms' synchronization context now and
            // then stalls until its timeout (see README); a plain context makes that rarer.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
            made.Add(dir + "data.mdb");
            made.Add(dir + "data_new.mdb");
            Dispose();
            Put("Configuration.XML", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../011_TaxRefundTools/Configuration.XML")).Replace(":8558/", ":8668/"));
        }

        public void Dispose()
        {
            foreach (string path in made)
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
                else if (File.Exists(path)) File.Delete(path);
            }
            foreach (string bak in Directory.GetFiles(dir, "data.mdb.*.bak")) File.Delete(bak);
        }

        private string Put(string name, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dir + name));
            File.WriteAllText(dir + name, text);
            made.Add(dir + name.Split('/')[0]);
            return dir + name;
        }

        /// <summary>
        /// Runs the action while a timer records the title of each window it opens (modal screens,
        /// message boxes) and closes it on the next tick, if it is still open; keep stays open.
        /// </summary>
        private static List<string> Closing(Form keep, Action action)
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
                    else titles.Add(Describe(seen = form));
                    break;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return titles;
        }

        /// <summary>
        /// A window's title; for a message box also its text.
        /// </summary>
        private static string Describe(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text == null ? form.Text : form.Text + ": " + text.GetValue(form);
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static DataTable Query(string file, string sql)
        {
            return new AccessDatabase("Data Source=" + file + ";").ExecuteDataTable(CommandType.Text, sql, "t");
        }

        private static void Execute(string file, params string[] sql)
        {
            AccessDatabase db = new AccessDatabase("Data Source=" + file + ";");
            foreach (string text in sql) db.ExecuteCommand(CommandType.Text, text);
        }

        [Fact]
        public void MainForm_OpensEachMenuItemsScreen()
        {
            LoginResult login = new LoginResult { RegCode = "3301960001", RegName = "测试企业", VersionType = VersionType.Professional, Version = "", ErrorMessage = "", ServerDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) };
            MainForm main = null;
            Assert.Empty(Closing(null, delegate { main = new MainForm(login); main.Show(); }));
            ToolStripMenuItem menu = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
            Assert.NotEmpty(menu.DropDownItems);
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                List<string> titles = Driving(main, item.PerformClick, delegate { return false; });
                foreach (Form child in main.MdiChildren)
                {
                    titles.Insert(0, child.Text);
                    child.Close();
                }
                // 出口货物申报数据维护 is HwckForm, titled 申报数据维护, which asks before it closes unsaved
                Assert.EndsWith(titles[0], item.Text);
                Assert.DoesNotContain(titles, delegate (string title) { return title.StartsWith("错误"); });
            }
            main.Close();
        }

        [Fact]
        public void LoginForm_RefusedLicenceDoesNotLogIn()
        {
            LoginForm form = null;
            List<string> titles = Closing(form, delegate
            {
                form = new LoginForm();
                form.Show();
                Call(form, "Login", "3301960001", "123456");
            });
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            Assert.NotEqual("", form.LoginResult.ErrorMessage);
            Assert.Contains("错误: " + form.LoginResult.ErrorMessage + "\n升级程序将进行强制升级，是否取消？", titles);
            form.Dispose();
        }

        [Fact]
        public void DatabaseUpdateForm_BringsDataMdbToTheNewVersionAndKeepsItsData()
        {
            Execute(dir + "data.mdb", "update information set value='1.0.21.0101' where name='version'",
                "insert into bgd(cpcode, bsm, bgd_no, lj_date) values('3301960001', 'B1', '530120220001', #2022-05-20#)",
                "insert into dwcode(code, name) values('035', '千克(旧)')");
            Execute(dir + "data_new.mdb", "insert into dwcode(code, name) values('035', '千克')");

            Assert.Empty(Closing(null, delegate { new DatabaseUpdateForm().ShowDialog(); }));

            Assert.Equal("1.0.22.0520", Query(dir + "data.mdb", "select value from information where name='version'").Rows[0][0]);
            DataTable bgd = Query(dir + "data.mdb", "select bsm, bgd_no, lj_date from bgd");
            Assert.Equal("530120220001", bgd.Rows[0]["bgd_no"]);
            Assert.Equal(new DateTime(2022, 5, 20), Convert.ToDateTime(bgd.Rows[0]["lj_date"]));
            DataTable dwcode = Query(dir + "data.mdb", "select name from dwcode");
            Assert.Equal("千克", ((DataRow)Assert.Single(dwcode.Rows))[0]);
            Assert.Single(Directory.GetFiles(dir, "data.mdb.*.bak"));
        }

        [Fact]
        public void OneKeyForm_RefusesAnUnregisteredDisk()
        {
            OneKeyForm form = null;
            List<string> titles = Closing(null, delegate { form = new OneKeyForm(); form.ShowDialog(); });
            Assert.Equal(new[] { "错误: 注册码无效！" }, titles.ToArray());
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            form.Dispose();
        }

        [Fact]
        public void OneKeyForm_UpdateBacksUpTheFilingSystemAndUnpacksThePatch()
        {
            Put("tssb/JSdotnet.db", "filing data");
            Put("SP/readme.txt", "patch 2022");
            new Belsadex.Common.Zip().ZipFile(new[] { dir + "SP/readme.txt" }, dir + "SP/WM.ZIP");
            File.Delete(dir + "SP/readme.txt");
            string[] before = Directory.Exists("/Backup") ? Directory.GetDirectories("/Backup") : new string[0];

            OneKeyForm form = null;
            List<string> titles = Closing(form, delegate
            {
                form = new OneKeyForm();
                Call(form, "OneKeyButton3_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            });

            List<string> backups = new List<string>(Directory.Exists("/Backup") ? Directory.GetDirectories("/Backup") : new string[0]);
            backups.RemoveAll(delegate (string d) { return Array.IndexOf(before, d) >= 0; });
            made.AddRange(backups);
            Assert.Equal("patch 2022", File.ReadAllText(dir + "tssb/readme.txt"));
            Assert.Equal("filing data", File.ReadAllText(Assert.Single(backups) + "/JSdotnet.db"));
            // the folder has no tssb.exe: starting the updated filing system fails with its message
            Assert.Equal("错误: 出口退税申报系统文件未找到！", titles[titles.Count - 1]);
            form.Dispose();
        }
    }
}
