using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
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
            made.Add(dir + "data.mdb");
            made.Add(dir + "data_new.mdb");
            Dispose();
            Put("Configuration.XML", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../011_TaxRefundTools/Configuration.XML")).Replace(":8558/", ":8668/"));
        }

        public void Dispose()
        {
            // windows a failed test left open would take part in the next one
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--) Application.OpenForms[i].Dispose();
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
            return Closing(keep, action, null);
        }

        /// <summary>
        /// As Closing, but a window that drive takes (returns true for) is worked by it and left open
        /// until a window it opened has come and gone; its title is recorded too.
        /// </summary>
        private static List<string> Closing(Form keep, Action action, Func<Form, bool> drive)
        {
            List<string> titles = new List<string>();
            List<Form> driven = new List<Form>();
            Form seen = null;
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += delegate
            {
                // a driven dialog disposed while still shown modally is ended, so the test goes on
                foreach (Form form in driven.ToArray())
                    if (form.IsDisposed && form.Modal) form.DialogResult = DialogResult.Abort;
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    if (form == keep || !form.Visible) continue;
                    if (driven.Contains(form))
                    {
                        if (seen != null) form.Close();
                        break;
                    }
                    if (drive != null && drive(form))
                    {
                        driven.Add(form);
                        titles.Add(form.Text);
                    }
                    else if (form == seen) form.Close();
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

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static LoginResult Login(string regCode)
        {
            return new LoginResult { RegCode = regCode, RegName = "测试企业", VersionType = VersionType.Agent, Version = "", ErrorMessage = "", ServerDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) };
        }

        /// <summary>
        /// A company row as 003's QyxxEditForm hands it to Server.AddQyxx: a production company on fee schedule feeID.
        /// </summary>
        private static DataRow Company(string cpcode, int feeID)
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "cpcode", "ysusername", "yspassword", "bsyusername", "bsypassword", "bsy", "bsy_tel", "bsy_mobile", "fr", "fr_mobile", "memo", "capassword", "portnumber", "chinaportusername", "chinaportpassword", "chinaportcapassword" })
                table.Columns.Add(column, typeof(string)).DefaultValue = "";
            foreach (string column in new[] { "qylx", "jf_mode", "feeid", "userid" }) table.Columns.Add(column, typeof(int)).DefaultValue = 0;
            DataRow row = table.NewRow();
            row["cpcode"] = cpcode;
            row["qylx"] = (int)QylxEnum.SCQY;
            row["feeid"] = feeID;
            return row;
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

            DatabaseUpdateForm form = new DatabaseUpdateForm();
            Assert.Empty(Closing(form, delegate { form.ShowDialog(); }));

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

        [Fact]
        public void FeeEditForm_SavedScheduleReopensWithItsStepsAndGivesItsFormula()
        {
            LoginResult login = Login("3301960011");
            FeeEditForm form = new FeeEditForm(login);
            form.Show();
            Field<System.Windows.Forms.TextBox>(form, "feeName").Text = "验证收费标准A";
            ListView list = Field<ListView>(form, "FeeTable");
            string[][] steps = { new[] { "100000", "金额*0.01" }, new[] { "99999999", "金额*0.005+500" } };
            for (int i = 0; i < steps.Length; i++)
            {
                // as a user does: the amount cell, then the formula cell of the row
                form.GetType().GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 0);
                list.Items[i].Selected = true;
                Call(form, "ShowControl");
                Field<Control>(form, "amt").Text = steps[i][0];
                form.GetType().GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 1);
                Call(form, "ShowControl");
                Field<Control>(form, "formula").Text = steps[i][1];
            }
            Assert.Equal(new[] { "提示: 收费标准保存成功！" }, Closing(form, delegate { Call(form, "button1_Click", null, EventArgs.Empty); }).ToArray());
            form.Dispose();

            Belsadex.Common.Server server = new Belsadex.Common.Server(login.RegCode);
            int id = (int)((DataRow)Assert.Single(server.GetAllFee("name='验证收费标准A'").Rows))["ID"];
            FeeEditForm reopened = new FeeEditForm(login, server.GetFee(id));
            List<string> shown = new List<string>();
            foreach (ListViewItem item in Field<ListView>(reopened, "FeeTable").Items) shown.Add(item.SubItems[0].Text + " | " + item.SubItems[1].Text);
            Assert.Equal(new[] { "100000.00 | 金额*0.01", "99999999.00 | 金额*0.005+500", " | " }, shown.ToArray());
            reopened.Dispose();

            server.AddQyxx(Company("3301961011", id));
            Assert.Equal("金额*0.01", server.GetFeeFormula("3301961011", 100000));
            Assert.Equal("金额*0.005+500", server.GetFeeFormula("3301961011", 250000));
        }

        /// <summary>
        /// Saves a fee schedule of one step, one per cent of any amount, as FeeEditForm does, and gives its ID.
        /// </summary>
        private static int OnePercentFee(Belsadex.Common.Server server, string regCode, string name)
        {
            DataSet schedule = new DataSet();
            schedule.Tables.Add("fee").Columns.Add("ID", typeof(int));
            schedule.Tables[0].Columns.Add("regcode");
            schedule.Tables[0].Columns.Add("name");
            schedule.Tables[0].Rows.Add(0, regCode, name);
            schedule.Tables.Add("steps").Columns.Add("FeeID", typeof(int));
            schedule.Tables[1].Columns.Add("amt", typeof(double));
            schedule.Tables[1].Columns.Add("formula");
            schedule.Tables[1].Rows.Add(0, 99999999.0, "金额*0.01");
            server.SaveFee(schedule);
            return (int)server.GetAllFee("name='" + name + "'").Rows[0]["ID"];
        }

        [Fact]
        public void AgentFeeEditForm_ListsTheAgentsCompanyAndSavesItsFee()
        {
            LoginResult login = Login("3301960012");
            Belsadex.Common.Server server = new Belsadex.Common.Server(login.RegCode);
            server.AddQyxx(Company("3301961012", OnePercentFee(server, login.RegCode, "代理费一律百分之一")));

            AgentFeeEditForm form = new AgentFeeEditForm(login);
            form.Show();
            JalteRel.WinForm.ComboBox companies = Field<JalteRel.WinForm.ComboBox>(form, "cpcodeControl");
            Assert.Equal(1, companies.Items.Count);
            Assert.Equal("3301961012", companies.Items[0].code);
            companies.SelectedIndex = 0;
            Field<Control>(form, "sb_ym").Text = "202403";
            Field<Control>(form, "sb_pc").Text = "001";
            Field<Control>(form, "amt").Text = "12345.60";
            Call(form, "CountMoney");
            Assert.Equal("123.46", Field<Control>(form, "je").Text);
            Assert.Equal(new[] { "提示: 代理费记录保存成功！" }, Closing(form, delegate { Call(form, "button1_Click", null, EventArgs.Empty); }).ToArray());
            form.Dispose();

            DataRow saved = (DataRow)Assert.Single(server.GetAllAgentFee("cpcode='3301961012'").Rows);
            Assert.Equal(new object[] { "202403", "001", 12345.6, 123.46, "金额*0.01" }, new object[] { saved["sb_ym"], saved["sb_pc"], saved["amt"], saved["je"], saved["formula"] });
        }

        [Fact]
        public void AgentImportForm_ListsTheOperatorsAndAnOperatorsCompanies()
        {
            LoginResult login = Login("3301960015");
            Belsadex.Common.Server server = new Belsadex.Common.Server(login.RegCode);
            DataTable users = new DataTable();
            foreach (string column in new[] { "loginname", "fullname", "password", "memo" }) users.Columns.Add(column);
            server.AddDlUser(users.Rows.Add("zhang", "张三", "", ""));
            server.AddDlUser(users.Rows.Add("li", "李四", "", ""));

            AgentImportForm form = null;
            Assert.Empty(Closing(null, delegate { form = new AgentImportForm(login); form.Show(); }));
            JalteRel.WinForm.ComboBox operators = Field<JalteRel.WinForm.ComboBox>(form, "userID");
            Assert.Equal(2, operators.Items.Count);
            Assert.Equal(new[] { "张三", "李四" }, new[] { operators.Items[0].code, operators.Items[1].code });
            DataRow company = Company("3301961015", 0);
            company["userid"] = operators.Items[1].id;
            server.AddQyxx(company);
            server.AddQyxx(Company("3301962015", 0));
            // picking an operator lists that operator's companies
            operators.SelectedIndex = 1;
            JalteRel.WinForm.ComboBox companies = Field<JalteRel.WinForm.ComboBox>(form, "cpcodeControl");
            Assert.Equal(1, companies.Items.Count);
            Assert.Equal("3301961015", companies.Items[0].code);
            form.Dispose();
            // the company list names each company's operator
            Assert.Equal("李四", server.GetAllQyxx("cpcode='3301961015'").Rows[0]["UserName"]);
        }

        [Fact]
        public void AgentImportForm_ListsTheCloudDeclarationsOfEachCompanyAndSavesTheirFees()
        {
            LoginResult login = Login("3301960016");
            Belsadex.Common.Server server = new Belsadex.Common.Server(login.RegCode);
            int feeID = OnePercentFee(server, login.RegCode, "云端代理费百分之一");
            server.AddQyxx(Company("3301961016", feeID));
            DataRow trading = Company("3301962016", feeID);
            trading["qylx"] = (int)QylxEnum.WMQY;
            server.AddQyxx(trading);
            // the bureau's declared data that the service keeps for each company
            foreach (object[] row in new[] { new object[] { "3301961016", "202403", "", 10000.0 }, new object[] { "3301962016", "202404", "002", 20000.0 } })
            {
                Dictionary<string, object> declared = new Dictionary<string, object> { { "cpcode", row[0] }, { "sb_ym", row[1] }, { "sb_pc", row[2] }, { "rmb_amt", row[3] }, { "op_date", new DateTime(2024, 5, 6) } };
                BelsadexServiceStandIn.Service.Db.Ensure("sb_data", declared.Select(c => new KeyValuePair<string, Type>(c.Key, c.Value.GetType())));
                BelsadexServiceStandIn.Service.Db.Insert("sb_data", declared);
            }

            AgentImportForm form = null;
            Assert.Empty(Closing(null, delegate { form = new AgentImportForm(login); form.Show(); }));
            Field<System.Windows.Forms.TextBox>(form, "s_sb_ym").Text = "202401";
            Field<System.Windows.Forms.TextBox>(form, "e_sb_ym").Text = "202412";
            Field<DateTimePicker>(form, "s_op_date").Value = new DateTime(2024, 1, 1);
            Field<DateTimePicker>(form, "e_op_date").Value = new DateTime(2024, 12, 31);
            Assert.Empty(Closing(form, delegate { Call(form, "button7_Click", null, EventArgs.Empty); }));
            List<string> listed = new List<string>();
            foreach (ListViewItem item in Field<ListView>(form, "listView1").Items) listed.Add(item.SubItems[0].Text + " " + item.SubItems[2].Text + " " + item.SubItems[3].Text + " " + item.SubItems[4].Text + " " + item.SubItems[5].Text);
            Assert.Equal(new[] { "3301961016 202403  10000.00 100.00", "3301962016 202404 002 20000.00 200.00" }, listed.ToArray());
            Call(form, "button4_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "提示: 2条数据导入成功！" }, Closing(form, delegate { Call(form, "button3_Click", null, EventArgs.Empty); }).ToArray());
            form.Dispose();

            List<string> saved = new List<string>();
            foreach (DataRow fee in server.GetAllAgentFee("").Rows) saved.Add(fee["cpcode"] + " " + fee["sb_ym"] + " " + fee["sb_pc"] + " " + fee["amt"] + " " + fee["je"]);
            saved.Sort();
            Assert.Equal(new[] { "3301961016 202403  10000 100", "3301962016 202404 002 20000 200" }, saved.ToArray());
        }

        [Fact]
        public void DatabaseSyncForm_SendsAMonthUpAndBringsItBackAndLeavesTheMainWindowUsable()
        {
            Execute(dir + "data.mdb",
                "insert into bicode_sub(cpcode, sb_ym, code, hl) values('3301960013', '202403', '502', 710.5)",
                "insert into bgd(cpcode, bsm, bgd_no, hxd_no, lj_date) values('3301960013', 'B1', '530120240000001', 'H1', #2024-03-05#)",
                "insert into zyfp(cpcode, zyfp_no, kprq, je, se) values('3301960013', 'F1', #2024-03-06#, 1000, 130)",
                "insert into hwck(hwck_ID, cpcode, bsm, sb_ym, lj_date) values('W1', '3301960013', 'B1', '202403', #2024-03-05#)",
                "insert into hwck(hwck_ID, cpcode, bsm, sb_ym, lj_date) values('W2', '3301960013', 'B2', '202403', #2024-03-08#)",
                "insert into hwck_sub(hwck_ID, bgd_no, qnt, yb_amt) values('W1', '530120240000001', 10, 1000)",
                "insert into hwck_sub(hwck_ID, bgd_no, qnt, yb_amt) values('W2', '530120240000002', 5, 500)",
                "insert into hwck_cj(hwck_ID, ysb_ym, ysb_no) values('W2', '202401', '0001')",
                "insert into tssb(cpcode, bsm, sb_ym, sb_pc) values('3301960013', 'B1', '202403', '001')",
                "insert into tssb_jh(cpcode, bsm, bgd_no, zyfp_no, amt) values('3301960013', 'B1', '530120240000001', 'F1', 1000)",
                "insert into tssb_ck(cpcode, bsm, bgd_no, qnt) values('3301960013', 'B1', '530120240000001', 10)");
            string[] tables = { "bicode_sub", "bgd", "zyfp", "hwck", "hwck_sub", "hwck_cj", "tssb", "tssb_jh", "tssb_ck" };
            Func<string> rows = delegate
            {
                List<string> all = new List<string>();
                foreach (string table in tables)
                    foreach (DataRow row in Query(dir + "data.mdb", "select * from " + table).Rows)
                    {
                        List<string> values = new List<string>();
                        foreach (DataColumn column in row.Table.Columns) if (column.ColumnName != "ID") values.Add(Convert.ToString(row[column]));
                        all.Add(table + ": " + string.Join(", ", values.ToArray()));
                    }
                all.Sort();
                return string.Join("\n", all.ToArray());
            };
            string month = rows();
            Assert.Equal(11, month.Split('\n').Length);

            MainForm main = new MainForm(Login("3301960013"));
            main.Show();
            ToolStripItem item = ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems[1];
            Assert.Equal("系统数据同步", item.Text);
            foreach (bool upload in new[] { true, false })
            {
                List<string> titles = Closing(main, item.PerformClick, delegate (Form form)
                {
                    if (!(form is DatabaseSyncForm)) return false;
                    Field<DateTimePicker>(form, "StartDate").Value = new DateTime(2024, 3, 1);
                    Field<DateTimePicker>(form, "EndDate").Value = new DateTime(2024, 3, 31);
                    Field<RadioButton>(form, upload ? "DataMode0" : "DataMode1").Checked = true;
                    Call(form, "button3_Click", null, EventArgs.Empty);
                    return true;
                });
                Assert.Equal(new[] { "系统数据同步", "提示: 系统数据同步成功！" }, titles.ToArray());
                Assert.True(main.Enabled);
                if (upload) foreach (string table in tables) Execute(dir + "data.mdb", "delete from " + table);
            }
            Assert.Equal(month, rows());
            main.Close();
        }

        [Fact]
        public void DatabaseSyncForm_KeepsTheReceiptLinesOfADeclarationItBringsBack()
        {
            Execute(dir + "data.mdb",
                "insert into bgd(cpcode, bsm, bgd_no, lj_date) values('3301960017', 'B1', '530120240000001', #2024-03-05#)",
                "insert into tssb(cpcode, bsm, sb_ym, sb_pc) values('3301960017', 'B1', '202403', '001')",
                "insert into tssb_sh(cpcode, bsm, bgd_no, sb_no, busicode, yb_amt) values('3301960017', 'B1', '530120240000001', 'S1', '0101', 1000)");
            MainForm main = new MainForm(Login("3301960017"));
            main.Show();
            ToolStripItem item = ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems[1];
            // the receipt lines are kept only here: the cloud has no copy of them
            foreach (string mode in new[] { "DataMode0", "DataMode1" })
                Assert.Equal(new[] { "系统数据同步", "提示: 系统数据同步成功！" }, Closing(main, item.PerformClick, delegate (Form form)
                {
                    if (!(form is DatabaseSyncForm)) return false;
                    Field<DateTimePicker>(form, "StartDate").Value = new DateTime(2024, 3, 1);
                    Field<DateTimePicker>(form, "EndDate").Value = new DateTime(2024, 3, 31);
                    Field<RadioButton>(form, mode).Checked = true;
                    Call(form, "button3_Click", null, EventArgs.Empty);
                    return true;
                }).ToArray());
            main.Close();
            Assert.Equal("S1 1000", string.Join(" ", ((DataRow)Assert.Single(Query(dir + "data.mdb", "select sb_no, yb_amt from tssb_sh").Rows)).ItemArray));
        }

        [Fact]
        public void MakeYsDataForm_BuildsTheMonthAndLooksForOffsetsInTheProductionCompanysDeclarationSystem()
        {
            const string cpcode = "3301960014";
            Execute(dir + "data.mdb",
                "insert into cmcode(code, st_date, end_date, name, unit, zssl_set, tsl) values('8517120010', #2000-01-01#, #2099-12-31#, '手机', '台', '13', 13)",
                "insert into bgd(cpcode, bsm, bgd_no, lj_date, hgcmname) values('" + cpcode + "', 'B1', '240000000001', #2024-03-05#, '手机')",
                "insert into hwck(hwck_ID, cpcode, bsm, sb_ym, lj_date, jxs_date, ss_year, hgdjc_no, inv_no, dzbq_flag, jhfpl, bicode, yb_hl, usd_hl, note) "
                    + "values('W1', '" + cpcode + "', 'B1', '202403', #2024-03-05#, #2024-03-10#, '2024', '', 'INV1', '', 0, '502', 710, 710, '')",
                "insert into hwck_sub(hwck_ID, bgd_no, hxd_no, dlzm_no, cmcode, qnt, yb_amt, sb_flag, ywlxcode, ywlx) values('W1', '530120240240000000001', '', '', '8517120010', 10, 1000, 1, '', '')");
            DataRow config = Belsadex.Common.Server.GetConfiguration();
            config["SCtssbPath"] = dir + "sctssb";
            Belsadex.Common.Server.SaveConfiguration(config);
            DataTable cpinfo = new DataTable("cpinfo");
            foreach (string column in new[] { "cpcode", "cpname", "nsrdj_no", "shxy_no", "sb_ym", "cm_version", "sb_version", "sh_version", "sb_captcha", "wzhqy" }) cpinfo.Columns.Add(column);
            cpinfo.Rows.Add(cpcode, "测试生产企业", "913301000000000001", "913301000000000001", "", "", "", "", "", "");
            new Belsadex.Common.Server(cpcode).SaveTssbCpinfo(cpinfo);
            Directory.CreateDirectory(dir + "ys");
            made.Add(dir + "ys");
            made.Add(dir + "temp");
            Func<List<string>> make = delegate
            {
                MakeYsDataForm form = new MakeYsDataForm(cpcode, VersionType.Professional);
                form.Show();
                Field<DateTimePicker>(form, "sb_ym_sc").Value = new DateTime(2024, 3, 1);
                Field<Control>(form, "ysPath_sc").Text = dir + "ys";
                List<string> titles = Closing(form, delegate { Call(form, "button8_Click", null, EventArgs.Empty); });
                form.Dispose();
                return titles;
            };

            Assert.Equal(new[] { "提示: 预申报文件生成成功！" }, make().ToArray());
            new Belsadex.Common.Zip().UnZipFile(Assert.Single(Directory.GetFiles(dir + "ys", cpcode + "*YS.zip")), dir + "ys/unzipped");
            System.Xml.XmlDocument hwck = new System.Xml.XmlDocument();
            hwck.Load(dir + "ys/unzipped/CKTS_0305001010_0001.xml");
            System.Xml.XmlNode line = Assert.Single(hwck.GetElementsByTagName("cktsmdtslhwckxxGridlb").Cast<System.Xml.XmlNode>());
            Assert.Equal("0001 530120240240000000001 1000 7100", line["sbNo"].InnerText + " " + line["bgdNo"].InnerText + " " + line["ybAmt"].InnerText + " " + line["rmbAmt"].InnerText);

            // an offset of a line filed before is read from the production company's declaration
            // system, which the settings place in a folder that is not there
            Execute(dir + "data.mdb", "insert into hwck_cj(hwck_ID, ysb_ym, ysb_no) values('W1', '202401', '0003')");
            Assert.Equal(new[] { "错误: 申报系统路径不存在，请重新配置申报系统路径！" }, make().ToArray());
        }
    }
}
