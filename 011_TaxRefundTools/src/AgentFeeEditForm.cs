/*
 * Provides a modal dialog for entering or editing one agent-fee record. The record holds a company
 * code, a date, a declaration month and batch, a base amount and a computed fee. The company list
 * is loaded once into qyxx, and its rows line up by index with the items of the code drop-down.
 * Choosing a company, editing the amount or pulling the amount from a local declaration database
 * all end in CountMoney. CountMoney asks the server for a fee formula and evaluates it. The form's
 * Tag carries the record ID: 0 for a new record, the row's ID when editing. Save sends that ID
 * with the field values as a one-row table.
 */
namespace TaxRefundTools
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using JalteRel.Data;
    using JalteRel.Data.CommandText;
    using Belsadex.Service;

    public class AgentFeeEditForm : Form
    {
        /// <summary>
        /// Login context whose RegCode and UserID scope the server object and the company query.
        /// </summary>
        private LoginResult loginResult;
        /// <summary>
        /// Server object for the logged-in registration; it supplies the company list and fee
        /// formulas and saves records.
        /// </summary>
        private Belsadex.Common.Server dlserverobj;
        /// <summary>
        /// Company rows, indexed the same way as cpcodeControl's items, so a combo index can be
        /// used directly as a row index.
        /// </summary>
        private DataTable qyxx;
        private IContainer components = null;
        private JalteRel.WinForm.ComboBox cpcodeControl;
        private Label label8;
        private TextBox sb_pc;
        private Label label1;
        private TextBox sb_ym;
        private Label label3;
        private TextBox cpname;
        private Label label11;
        private TextBox jf_mode;
        private Label label2;
        private TextBox feeID;
        private Label label4;
        private TextBox formula;
        private Label label5;
        private JalteRel.WinForm.TextBox amt;
        private Label label14;
        private JalteRel.WinForm.TextBox je;
        private Label label6;
        private TextBox memo;
        private Label label7;
        private Button button2;
        private Button button4;
        private Button button1;
        private Button button3;
        private System.Windows.Forms.DateTimePicker tk_date;
        private Label label13;

        /// <summary>
        /// Creates the form for a new record. InitializeComponent must run first because GetAllQyxx
        /// fills the combo it creates. The date set here replaces the fixed designer value with
        /// today.
        /// </summary>
        public AgentFeeEditForm(LoginResult loginResult)
        {
            this.InitializeComponent();
            this.loginResult = loginResult;
            this.dlserverobj = new Belsadex.Common.Server(loginResult.RegCode);
            this.GetAllQyxx();
            this.Tag = 0;
            this.tk_date.Value = System.DateTime.Now.Date;
        }

        /// <summary>
        /// Creates the form for editing: the chained constructor loads the companies, then Tag
        /// takes the row's ID, which must be an int, and ShowData fills the fields.
        /// </summary>
        public AgentFeeEditForm(LoginResult loginResult, DataRow row)
            : this(loginResult)
        {
            this.Tag = (int)row["ID"];
            this.ShowData(row);
        }

        #region 方法
        /// <summary>
        /// Loads the selectable companies and adds one combo item per row in row order, which is
        /// what keeps combo indexes aligned with qyxx rows. A nonzero UserID becomes a filter such
        /// as "RegDlInfo.UserID=7"; UserID 0 passes an empty filter.
        /// </summary>
        private void GetAllQyxx()
        {
            string loginType = "";
            if (loginResult.UserID != 0)
            {
                loginType = "RegDlInfo.UserID=" + loginResult.UserID;
            }
            qyxx = dlserverobj.GetAllSelectQyxx(loginType);
            foreach (DataRow row in qyxx.Rows)
            {
                this.cpcodeControl.Items.Add(0, (string)row["cpcode"], (string)row["cpname"]);
            }
        }

        /// <summary>
        /// Resets every field for the next entry after "save and add". Tag goes back to 0 so the
        /// next Save is sent as a new record. SelectedIndex -1 makes the selection handler return
        /// early.
        /// </summary>
        private void ClearText()
        {
            try
            {
                this.Tag = 0;
                this.cpcodeControl.SelectedIndex = -1;
                this.cpname.Text = "";
                this.tk_date.Value = System.DateTime.Now.Date;
                this.jf_mode.Text = "";
                this.feeID.Text = "";
                this.formula.Text = "";
                this.sb_ym.Text = "";
                this.sb_pc.Text = "";
                this.amt.Text = "0.00";
                this.je.Text = "0.00";
                this.memo.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the one-row table shape that SaveAgentFee receives. ID defaults to 0, and Save
        /// never fills op_date.
        /// </summary>
        private DataTable CreateAgentFeeTable()
        {
            DataSet ds = new DataSet();
            DataTable tableFee = new DataTable();
            tableFee.Columns.Add("ID", typeof(int));
            tableFee.Columns.Add("regcode", typeof(string));
            tableFee.Columns.Add("cpcode", typeof(string));
            tableFee.Columns.Add("tk_date", typeof(System.DateTime));
            tableFee.Columns.Add("sb_ym", typeof(string));
            tableFee.Columns.Add("sb_pc", typeof(string));
            tableFee.Columns.Add("amt", typeof(double));
            tableFee.Columns.Add("je", typeof(double));
            tableFee.Columns.Add("formula", typeof(string));
            tableFee.Columns.Add("memo", typeof(string));
            tableFee.Columns.Add("op_date", typeof(System.DateTime));
            
            tableFee.Columns["ID"].DefaultValue = 0;
            tableFee.AcceptChanges();
            ds.Tables.Add(tableFee);
            return tableFee;
        }

        /// <summary>
        /// Computes the fee into je. GetFeeFormula returns an expression for the selected code and
        /// amount, shown as-is in the formula box. A local copy then has its placeholders replaced:
        /// the amount token by the two-decimal amount, and the month and batch tokens by quoted
        /// text. The result is evaluated with DataTable.Compute. For example, "金额*0.01" with amount
        /// 12345.6 becomes "12345.60*0.01", which gives 123.456 and is shown as "123.46".
        /// </summary>
        private void CountMoney()
        {
            try
            {
                DataTable dt = new DataTable();
                // je is cleared before anything can fail, so any exception swallowed below leaves
                // the fee at 0.00 rather than a stale value.
                this.je.Text = "0.00";
                this.formula.Text = dlserverobj.GetFeeFormula(this.cpcodeControl.SelectedItem.code, Convert.ToDouble(this.amt.Text));
                string formula = this.formula.Text.Replace("金额", Convert.ToDouble(amt.Text).ToString("0.00"));
                formula = formula.Replace("申报年月", "'" + this.sb_ym.Text + "'");
                // The longer "申报批次" token is replaced before the shorter "批次". Otherwise the inner
                // part would be substituted first, leaving "申报" in front of the quoted batch.
                formula = formula.Replace("申报批次", "'" + this.sb_pc.Text + "'");
                formula = formula.Replace("批次", "'" + this.sb_pc.Text + "'");
                this.je.Text = Convert.ToDouble(dt.Compute(formula,"")).ToString("0.00");
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Reads the base amount from the local declaration database for the selected company, then
        /// recomputes the fee. The folder is the configured path plus a trailing backslash and the
        /// company code; for example, "D:\sb" and code "123" give "D:\sb\123\". The query depends
        /// on the row's jf_mode and qylx. Any pair not listed leaves dt null, and the amount
        /// becomes 0.00.
        /// </summary>
        private void ReadSbData()
        {
            string cpcode = "";
            string tssbPath = "";
            Database sbdb;
            CommandTextBuilder ctb = new SQLiteCommandTextBuilder();
            if (this.cpcodeControl.SelectedIndex < 0) return;
            cpcode = this.cpcodeControl.SelectedItem.code;
            // Valid only because combo items were added in the same order as qyxx rows.
            DataRow qyRow = qyxx.Rows[this.cpcodeControl.SelectedIndex];
            try
            {
                Belsadex.Common.Server sSer = new Belsadex.Common.Server(cpcode);
                tssbPath = sSer.GetTssbPath(default(QylxEnum));
                if (tssbPath == "") throw new Exception("未配置申报系统路径！");
                if (!Directory.Exists(tssbPath)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                if (!tssbPath.EndsWith("\\")) tssbPath += "\\";
                tssbPath += cpcode + "\\";
                // If the folder's stored code differs from the selected one, the user may continue
                // anyway or stop the read with No.
                if (sSer.GetTssbCpcode(tssbPath) != cpcode)
                {
                    if (MessageBox.Show(this, "申报系统配置信息对应的海关代码与当前的海关代码不一致，是否继续读取？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                }
                sbdb = sSer.GetTssbDatabase(tssbPath);
                // Single quotes are doubled so the typed month and batch stay inside the quoted
                // SQL literals.
                string sbYm = this.sb_ym.Text.Replace("'", "''");
                string sbPc = this.sb_pc.Text.Replace("'", "''");
                DataTable dt = null;
                switch ((int)qyRow["jf_mode"])
                {
                    case 0:
                        switch ((int)qyRow["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = sbdb.ExecuteDataTable(CommandType.Text, "select Dqdzqq_amt + Qqdzqq_amt as amt from t_tshz_info where sb_ym='" + sbYm + "'", "data");
                                break;
                            case 2:
                                dt = sbdb.ExecuteDataTable(CommandType.Text, "select amt from t_tshzb_info where sb_ym='" + sbYm + "' and sb_pc='" + sbPc + "'", "data");
                                break;
                        }
                        break;
                    case 1:
                        switch ((int)qyRow["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = sbdb.ExecuteDataTable(CommandType.Text, "select ts_amt as amt from t_tshz_info where sb_ym='" + sbYm + "'", "data");
                                break;
                            case 2:
                                dt = sbdb.ExecuteDataTable(CommandType.Text, "select ts_amt as amt from t_tshzb_info where sb_ym='" + sbYm + "' and sb_pc='" + sbPc + "'", "data");
                                break;
                        }
                        break;
                    case 2:
                        switch ((int)qyRow["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = sbdb.ExecuteDataTable(CommandType.Text, "select mdtse as amt from t_tshz_info where sb_ym='" + sbYm + "'", "data");
                                break;
                        }
                        break;
                    case 3:
                        switch ((int)qyRow["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = sbdb.ExecuteDataTable(CommandType.Text, "select sum(rmb_amt) as amt from t_tshz_info where sb_ym='" + sbYm + "'", "data");
                                break;
                        }
                        break;
                    case 4:
                        switch ((int)qyRow["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = sbdb.ExecuteDataTable(CommandType.Text, "select sum(ts_amt) as amt from t_hwcksb_info where sb_ym='" + sbYm + "'", "data");
                                break;
                        }
                        break;
                }
                // Only the first row's amt is used. An empty result sets 0.00 instead of keeping
                // the previous amount.
                if (dt != null && dt.Rows.Count > 0) this.amt.Text = Convert.ToDouble(dt.Rows[0]["amt"]).ToString("0.00");
                else this.amt.Text = "0.00";
                this.CountMoney();
                this.je.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Fills the fields from an existing record for editing. The company combo and the "save
        /// and add" button are disabled, so an edit keeps its company and can only be saved and
        /// closed.
        /// </summary>
        private void ShowData(DataRow rw)
        {
            this.cpcodeControl.SelectedItem = new JalteRel.WinForm.ItemStruct(0, (string)rw["cpcode"], (string)rw["cpname"]);
            this.cpcodeControl.Enabled = false;
            this.tk_date.Value = (DateTime)rw["tk_date"];
            this.sb_ym.Text = (string)rw["sb_ym"];
            this.sb_pc.Text = (string)rw["sb_pc"];
            this.amt.Text = Convert.ToDouble(rw["amt"]).ToString("0.00");
            this.je.Text = Convert.ToDouble(rw["je"]).ToString("0.00");
            this.memo.Text = (string)rw["memo"];
            this.formula.Text = (string)rw["formula"];
            this.button4.Enabled = false;
        }

        private void Save(bool isAdd)
        {
            if (this.cpcodeControl.SelectedIndex == -1)
            {
                MessageBox.Show(this, "请输入海关代码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.cpcodeControl.Focus();
                return;
            }
            DataTable dt = CreateAgentFeeTable();
            DataRow newRow = dt.NewRow();
            newRow["ID"] = this.Tag;
            newRow["regcode"] = loginResult.RegCode;
            newRow["cpcode"] = this.cpcodeControl.SelectedItem.code;
            newRow["tk_date"] = this.tk_date.Value.Date;
            newRow["sb_ym"] = this.sb_ym.Text;
            newRow["sb_pc"] = this.sb_pc.Text;
            newRow["formula"] = this.formula.Text;
            newRow["amt"] = Convert.ToDouble(this.amt.Text);
            newRow["je"] = Convert.ToDouble(this.je.Text);
            newRow["memo"] = this.memo.Text;
            dt.Rows.Add(newRow);
            dlserverobj.SaveAgentFee(dt);
            MessageBox.Show(this, "代理费记录保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if (isAdd)
            {
                this.ClearText();
                this.cpcodeControl.Focus();
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }


        #endregion

        #region 事件
        /// <summary>
        /// Runs on a company change and shows that company's name, fee standard and a billing-mode
        /// label chosen by jf_mode and qylx. Pairs not listed, such as a qylx other than 1, 2 or 3,
        /// leave the previous label in place. An index below zero, as set by ClearText, does
        /// nothing.
        /// </summary>
        private void cpcodeControl_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            if (NewIndex < 0) return;
            DataRow qyRow = qyxx.Rows[NewIndex];
            this.cpname.Text = (string)qyRow["cpname"];
            this.feeID.Text = (string)qyRow["Feename"];
            switch ((int)qyRow["jf_mode"])
            {
                case 0:
                    switch ((int)qyRow["qylx"])
                    {
                        case 1:
                        case 3:
                            this.jf_mode.Text = "单证齐全销售额";
                            break;
                        case 2:
                            this.jf_mode.Text = "计税金额";
                            break;
                    }
                    break;
                case 1:
                    switch ((int)qyRow["qylx"])
                    {
                        case 1:
                        case 3:
                            this.jf_mode.Text = "单证齐全销售额乘退税率";
                            break;
                        case 2:
                            this.jf_mode.Text = "退税额";
                            break;
                    }
                    break;
                case 2:
                    switch ((int)qyRow["qylx"])
                    {
                        case 1:
                        case 3:
                            this.jf_mode.Text = "免抵退税额";
                            break;
                        case 2:
                            this.jf_mode.Text = "";
                            break;
                    }
                    break;
                case 3:
                    switch ((int)qyRow["qylx"])
                    {
                        case 1:
                        case 3:
                            this.jf_mode.Text = "出口销售额";
                            break;
                        case 2:
                            this.jf_mode.Text = "";
                            break;
                    }
                    break;
                case 4:
                    switch ((int)qyRow["qylx"])
                    {
                        case 1:
                        case 3:
                            this.jf_mode.Text = "出口销售额乘退税率";
                            break;
                        case 2:
                            this.jf_mode.Text = "";
                            break;
                    }
                    break;
            }
            // The fee is recomputed at once because the formula depends on the newly selected
            // company.
            CountMoney();
        }

        /// <summary>
        /// Enter recomputes the fee and moves on, but only once a company is chosen, since the
        /// formula lookup needs its code.
        /// </summary>
        private void amt_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && this.cpcodeControl.SelectedIndex >= 0)
            {
                CountMoney();
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        /// <summary>
        /// Recomputes whenever focus leaves the amount, so typed changes reach je without pressing
        /// Enter.
        /// </summary>
        private void amt_LostFocus(object sender, EventArgs e)
        {
            CountMoney();
        }

        private void cpcodeControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && this.cpcodeControl.SelectedIndex >= 0)
            {
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        /// <summary>
        /// Moves to the next control when a field reaches MaxLength, for example after the sixth
        /// character of the month or the third of the batch.
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        /// <summary>
        /// Keyboard navigation shared by several fields: Up goes back, Enter goes forward (also in
        /// the multiline memo), and Backspace goes back only from an empty or read-only TextBox.
        /// For the date picker the cast yields null, so Backspace does nothing there.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    this.SelectNextControl(sender as Control, false, true, false, false);
                    break;
                case Keys.Return:
                    this.SelectNextControl(sender as Control, true, true, false, false);
                    break;
                case Keys.Back:
                    TextBox box = sender as TextBox;
                    if (box != null && (box.Text.Length == 0 || box.ReadOnly)) this.SelectNextControl(sender as Control, false, true, false, false);
                    break;
            }
        }

        /// <summary>
        /// The LostFocus handler is attached here rather than in the designer code.
        /// </summary>
        private void AgentFeeEditForm_Load(object sender, EventArgs e)
        {
            this.amt.LostFocus += new EventHandler(this.amt_LostFocus);
        }

        /// <summary>
        /// Reading fills amt and je, and ReadSbData reports its own errors.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.ReadSbData();
        }

        /// <summary>
        /// "Save and add": after a save the form stays open and clears; Save's exceptions are shown
        /// here.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                this.Save(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Plain save: on success Save sets DialogResult OK, which closes the dialog.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.Save(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 自动生成的内容

        /// <summary>
        /// Releases designer-owned components and then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires events. The cancel button carries DialogResult Cancel and is
        /// the form's CancelButton, so Esc closes without saving. The picker's fixed start date is
        /// replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cpcodeControl = new JalteRel.WinForm.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.sb_pc = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cpname = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.jf_mode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.feeID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.formula = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.amt = new JalteRel.WinForm.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.je = new JalteRel.WinForm.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.memo = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.tk_date = new System.Windows.Forms.DateTimePicker();
            this.label13 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cpcodeControl
            // 
            this.cpcodeControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cpcodeControl.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.cpcodeControl.DropDownWidth = 300;
            this.cpcodeControl.FormattingEnabled = true;
            this.cpcodeControl.Location = new System.Drawing.Point(72, 8);
            this.cpcodeControl.MaxLength = 10;
            this.cpcodeControl.MinMatchLength = 0;
            this.cpcodeControl.Name = "cpcodeControl";
            this.cpcodeControl.ShowTextStyle = JalteRel.WinForm.ShowTextType.All;
            this.cpcodeControl.Size = new System.Drawing.Size(144, 20);
            this.cpcodeControl.SpaceLength = 5;
            this.cpcodeControl.TabIndex = 1;
            this.cpcodeControl.Wildcard = "*";
            this.cpcodeControl.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cpcodeControl_SelectedItemChanged);
            this.cpcodeControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cpcodeControl_KeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "海关代码：";
            // 
            // sb_pc
            // 
            this.sb_pc.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sb_pc.Location = new System.Drawing.Point(192, 136);
            this.sb_pc.MaxLength = 3;
            this.sb_pc.Name = "sb_pc";
            this.sb_pc.Size = new System.Drawing.Size(24, 21);
            this.sb_pc.TabIndex = 7;
            this.sb_pc.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.sb_pc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(152, 140);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "批次：";
            // 
            // sb_ym
            // 
            this.sb_ym.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sb_ym.Location = new System.Drawing.Point(72, 136);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(56, 21);
            this.sb_ym.TabIndex = 5;
            this.sb_ym.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.sb_ym.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 140);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "申报年月：";
            // 
            // cpname
            // 
            this.cpname.Location = new System.Drawing.Point(72, 40);
            this.cpname.MaxLength = 9;
            this.cpname.Name = "cpname";
            this.cpname.ReadOnly = true;
            this.cpname.Size = new System.Drawing.Size(360, 21);
            this.cpname.TabIndex = 18;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 44);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 17;
            this.label11.Text = "企业名称：";
            // 
            // jf_mode
            // 
            this.jf_mode.Location = new System.Drawing.Point(72, 72);
            this.jf_mode.MaxLength = 9;
            this.jf_mode.Name = "jf_mode";
            this.jf_mode.ReadOnly = true;
            this.jf_mode.Size = new System.Drawing.Size(144, 21);
            this.jf_mode.TabIndex = 20;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 19;
            this.label2.Text = "计费模式：";
            // 
            // feeID
            // 
            this.feeID.Location = new System.Drawing.Point(288, 72);
            this.feeID.MaxLength = 9;
            this.feeID.Name = "feeID";
            this.feeID.ReadOnly = true;
            this.feeID.Size = new System.Drawing.Size(144, 21);
            this.feeID.TabIndex = 22;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(224, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 21;
            this.label4.Text = "收费标准：";
            // 
            // formula
            // 
            this.formula.Location = new System.Drawing.Point(72, 104);
            this.formula.MaxLength = 9;
            this.formula.Name = "formula";
            this.formula.ReadOnly = true;
            this.formula.Size = new System.Drawing.Size(360, 21);
            this.formula.TabIndex = 24;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 108);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 23;
            this.label5.Text = "计算公式：";
            // 
            // amt
            // 
            this.amt.FormatString = "0.00";
            this.amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.amt.Location = new System.Drawing.Point(72, 168);
            this.amt.Name = "amt";
            this.amt.Size = new System.Drawing.Size(144, 21);
            this.amt.TabIndex = 9;
            this.amt.Text = "0";
            this.amt.TextType = JalteRel.WinForm.TextType.Number;
            this.amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.amt_KeyDown);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 172);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 8;
            this.label14.Text = "金    额：";
            // 
            // je
            // 
            this.je.FormatString = "0.00";
            this.je.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.je.Location = new System.Drawing.Point(288, 168);
            this.je.Name = "je";
            this.je.Size = new System.Drawing.Size(144, 21);
            this.je.TabIndex = 11;
            this.je.Text = "0";
            this.je.TextType = JalteRel.WinForm.TextType.Number;
            this.je.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(224, 172);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "代 理 费：";
            // 
            // memo
            // 
            this.memo.Location = new System.Drawing.Point(72, 200);
            this.memo.MaxLength = 255;
            this.memo.Multiline = true;
            this.memo.Name = "memo";
            this.memo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.memo.Size = new System.Drawing.Size(360, 56);
            this.memo.TabIndex = 13;
            this.memo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "备    注：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(368, 264);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 16;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(184, 264);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 14;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(296, 264);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 15;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(224, 136);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(208, 24);
            this.button3.TabIndex = 25;
            this.button3.Text = "读取申报系统数据(&R)";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // tk_date
            // 
            this.tk_date.CustomFormat = "yyyy-MM-dd";
            this.tk_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tk_date.Location = new System.Drawing.Point(288, 8);
            this.tk_date.Name = "tk_date";
            this.tk_date.Size = new System.Drawing.Size(144, 21);
            this.tk_date.TabIndex = 3;
            this.tk_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.tk_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(224, 12);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "日    期：";
            // 
            // AgentFeeEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(441, 297);
            this.Controls.Add(this.tk_date);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.memo);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.je);
            this.Controls.Add(this.amt);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.formula);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.feeID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.jf_mode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cpname);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.cpcodeControl);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.sb_pc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AgentFeeEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "代理费维护";
            this.Load += new System.EventHandler(this.AgentFeeEditForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
