using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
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
        private const string Company = "3301960021";

        /// <summary>
        /// MainForm as a login would have given it; the menu item named text is clicked while
        /// drive works the windows that open (it returns true for a window it has taken: that window
        /// stays open until it is closed by the job); every other window, message boxes included, is
        /// recorded and answered Yes (or closed) on the next tick.
        /// </summary>
        private static List<string> Menu(string text, Func<Form, bool> drive)
        {
            LoginResult login = new LoginResult { RegCode = Company, RegName = "测试企业", VersionType = VersionType.Professional, Version = "", ErrorMessage = "", ServerDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) };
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
                        if (form.GetType().Name == "MessageBoxForm") form.DialogResult = DialogResult.Yes;
                        else form.Close();
                    }
                    else if (!seen.Contains(form))
                    {
                        seen.Add(form);
                        titles.Add(Describe(form));
                        // worked after this tick, so that the windows it opens are seen in turn
                        form.BeginInvoke((MethodInvoker)delegate { if (!drive(form)) closing.Add(form); });
                    }
                    break;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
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
        /// A customs declaration B1 of 2024-03-05 (one line of 10 台 手机, USD 1000), the month's
        /// USD rate and a purchase invoice F1 of 1000 + 130 tax.
        /// </summary>
        private void Declaration()
        {
            Execute(dir + "data.mdb",
                "insert into bicode(code, name, shortname) values('502', '美元', 'USD')",
                "insert into bicode_sub(cpcode, sb_ym, code, hl) values('" + Company + "', '202403', '502', 710)",
                "insert into dwcode(code, name) values('001', '台')",
                "insert into cmcode(code, st_date, end_date, name, dwcode, unit, bcflag, sz, zssl_set, clde, cjdl, tsl) values('8517120010', #2000-01-01#, #2099-12-31#, '手机', '001', '台', '*', 'V', '13', 0, 0, 13)",
                "insert into bgd(cpcode, bsm, bgd_no, hxd_no, hgdjc_no, lj_date, jz_date, kacode, ht_no, yd_no, consignee, gbcode, hzdwdqdm, tdcode, cjcode, cmcode, hgcmname, dwcode, bg_qnt, bicode, yf_amt, bf_amt, zf_amt, yb_amt, usd_amt, inv_no) "
                    + "values('" + Company + "', 'B1', 'B1001', '', '', #2024-03-05#, #2024-03-05#, '', 'HT1', '', '买家', '', '', '', '', '8517120010', '手机', '001', 10, '502', 0, 0, 0, 1000, 1000, 'INV1')",
                "insert into zyfp(cpcode, zyfp_no, xfswsbh, kprq, je, se) values('" + Company + "', 'F1', '913300000000000001', #2024-03-01#, 1000, 130)");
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
                    Call(form, "Add");
                    return true;
                }
                if (!(form is TssbForm)) return false;
                JalteRel.WinForm.ComboBox bsm = Get<JalteRel.WinForm.ComboBox>(form, "bsm");
                Call(form, "Getbgd", "B1");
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
            Assert.Equal("B1", ((ListViewItem)Assert.Single(list.Items)).Text);
        }
    }
}
