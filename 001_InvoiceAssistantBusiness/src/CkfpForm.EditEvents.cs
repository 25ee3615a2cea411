/*
 * Keeps the form's edit controls in step with the selected list row: each TextChanged handler
 * writes the control's text into the row's TssbData and into one fixed column of that row, then
 * sets isEdit. Handlers for shTable controls and the dlzm_no handler for BgdTable share this
 * pattern. Any exception, including one when no row is selected, is shown in an error dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JalteRel.Data;
using Belsadex.Tssb;
using Belsadex.Common;
using Belsadex.Service;

namespace InvoiceAssistant.Business
{
    public partial class CkfpForm
    {
        private void sh_ht_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectedItems[0] throws when nothing is selected, and the catch turns that into
                // a message box.
                TssbData data = ((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo;
                data.ht_no = this.sh_ht_no.Text;
                // Column 17 is a fixed index, so the column order of shTable must not change
                // without updating it.
                shTable.SelectedItems[0].SubItems[17].Text = this.sh_ht_no.Text;
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }


        }

        private void sh_stsh_rmb_amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData data = ((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo;
                data.stsh_rmb_amt = Server.Round(Convert.ToDouble(this.sh_stsh_rmb_amt.Text), 2);
                // The cell shows two decimals, so typing "12.3" displays "12.30".
                shTable.SelectedItems[0].SubItems[15].Text = Convert.ToDouble(this.sh_stsh_rmb_amt.Text).ToString("0.00");
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void sh_note_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData data = ((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo;
                data.note = this.sh_note.Text;
                shTable.SelectedItems[0].SubItems[18].Text = this.sh_note.Text;
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void sh_fh_user_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData data = ((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo;
                data.fh_user = this.sh_fh_user.Text;
                // Unlike the handlers above, this column comes from the ColumnIndex_sh enum rather
                // than a literal index.
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_fh_user].Text = this.sh_fh_user.Text;
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }


        private void CkfpForm_Load(object sender, EventArgs e)
        {
            // tabPage3 stays only for the Automatic and Intelligent version types.
            if (VersionType != VersionType.Automatic && VersionType != VersionType.Intelligent)
                tabControl1.TabPages.Remove(tabPage3);

        }


        private void dlzm_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData data = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                data.dlzm_no = this.dlzm_no.Text;
                ListViewItem item = BgdTable.SelectedItems[0];
                item.SubItems[11].Text = data.dlzm_no;
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }



        private void gfnsrmcCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is stored as the text "True" or "False".
            Server.SaveAppSettings("GfnsrmcCheck", this.gfnsrmcCheck.Checked.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
