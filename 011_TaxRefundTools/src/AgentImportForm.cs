/*
 * Builds rows of fee data for a list of companies and saves the rows the user checks. The rows
 * come from one of three sources: an Excel sheet (ReadExcelData), a local declaration database per
 * company (ReadSbData), or server data fetched through serverobj (ReadSwData). For each row, the
 * fee formula that serverobj returns is filled with the row's values and evaluated with
 * DataTable.Compute. Each row is then shown as a checkable listView1 item whose Tag holds the
 * DataRow. Import copies the checked rows into the shared table and hands them to SaveAgentFee.
 * The constructor must create serverobj and table before any of this runs, and qyxx must stay in
 * the same row order as cpcodeControl's items, because company lookups go by index.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

using JalteRel.Data;
using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Service;

namespace TaxRefundTools
{
	/// <summary>
	/// 代理费批量导入窗体。
	/// </summary>
	public class AgentImportForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Supplies RegCode for every saved row and for the Server instance; a non-zero UserID also
        /// narrows the company list in GetAllQyxx.
        /// </summary>
        private LoginResult loginResult;
        /// <summary>
        /// Created from loginResult.RegCode in the constructor; every server query and the final
        /// save go through it.
        /// </summary>
        private Server serverobj;
        /// <summary>
        /// Company rows loaded by GetAllQyxx, in the same order as cpcodeControl's items, so
        /// ReadSbData and ReadSwData can turn a combo index straight into a row with its cpcode,
        /// cpname, qylx and jf_mode.
        /// </summary>
        private DataTable qyxx;
        /// <summary>
        /// Built once by CreateAgentFeeTable and used three ways: as the schema for NewRow, as the
        /// evaluator for fee formulas through Compute, and as the staging table that Import fills
        /// and saves.
        /// </summary>
        private DataTable table;

        #region 控件

        private JalteRel.WinForm.ComboBox cpcodeControl;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox s_sb_pc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox s_sb_ym;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox e_sb_ym;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox e_sb_pc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.DateTimePicker tk_date;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.TextBox memo;
        private System.Windows.Forms.Label label7;
        private JalteRel.WinForm.ComboBox userID;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker e_op_date;
        private System.Windows.Forms.DateTimePicker s_op_date;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox qylx1;
        private System.Windows.Forms.CheckBox qylx2;
        private System.Windows.Forms.CheckBox qylx3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        #endregion

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Order matters here: serverobj must exist before the company and user lists are loaded,
		/// and table must exist before any read builds rows.
		/// </summary>
		public AgentImportForm(LoginResult loginResult)
		{
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            this.loginResult = loginResult;

            serverobj = new Server(loginResult.RegCode);
            GetAllQyxx("");
            ShowAllUser();

            table = CreateAgentFeeTable();

            tk_date.Value = DateTime.Now.Date;
            // The declaration range defaults to month 01 through the current month of this year;
            // ToString("00") zero-pads so that month 5 becomes "05" and the six-character values
            // compare correctly as strings.
            s_sb_ym.Text = DateTime.Now.Date.Year.ToString() + "01";
            e_sb_ym.Text = DateTime.Now.Date.Year.ToString() + DateTime.Now.Date.Month.ToString("00");
            // The operation-date range covers the whole current month: the first day, then one
            // month later minus a day, which gives the last day whatever the month's length.
            s_op_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            e_op_date.Value = s_op_date.Value.Date.AddMonths(1).AddDays(-1);
            // Three-digit batch bounds; since both sides are zero-padded strings of equal length,
            // "001" to "999" takes in every batch in the string comparisons used by the queries.
            s_sb_pc.Text = "001";
            e_sb_pc.Text = "999";
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components only on explicit disposal, then lets the base
            // Form release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.cpcodeControl = new JalteRel.WinForm.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.s_sb_pc = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.s_sb_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.e_sb_ym = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.e_sb_pc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.tk_date = new System.Windows.Forms.DateTimePicker();
            this.label13 = new System.Windows.Forms.Label();
            this.memo = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.userID = new JalteRel.WinForm.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.e_op_date = new System.Windows.Forms.DateTimePicker();
            this.s_op_date = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.qylx1 = new System.Windows.Forms.CheckBox();
            this.qylx2 = new System.Windows.Forms.CheckBox();
            this.qylx3 = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.button7 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // cpcodeControl
            // 
            this.cpcodeControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cpcodeControl.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.cpcodeControl.DropDownWidth = 300;
            this.cpcodeControl.FormattingEnabled = true;
            this.cpcodeControl.Location = new System.Drawing.Point(240, 8);
            this.cpcodeControl.MaxLength = 10;
            this.cpcodeControl.MinMatchLength = 0;
            this.cpcodeControl.Name = "cpcodeControl";
            this.cpcodeControl.ShowTextStyle = JalteRel.WinForm.ShowTextType.Name;
            this.cpcodeControl.Size = new System.Drawing.Size(144, 20);
            this.cpcodeControl.SpaceLength = 5;
            this.cpcodeControl.TabIndex = 1;
            this.cpcodeControl.Wildcard = "*";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(176, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "海关代码：";
            // 
            // s_sb_pc
            // 
            this.s_sb_pc.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.s_sb_pc.Location = new System.Drawing.Point(640, 8);
            this.s_sb_pc.MaxLength = 3;
            this.s_sb_pc.Name = "s_sb_pc";
            this.s_sb_pc.Size = new System.Drawing.Size(24, 21);
            this.s_sb_pc.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(600, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "批次：";
            // 
            // s_sb_ym
            // 
            this.s_sb_ym.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.s_sb_ym.Location = new System.Drawing.Point(464, 8);
            this.s_sb_ym.MaxLength = 6;
            this.s_sb_ym.Name = "s_sb_ym";
            this.s_sb_ym.Size = new System.Drawing.Size(48, 21);
            this.s_sb_ym.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(400, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "申报年月：";
            // 
            // e_sb_ym
            // 
            this.e_sb_ym.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.e_sb_ym.Location = new System.Drawing.Point(544, 8);
            this.e_sb_ym.MaxLength = 6;
            this.e_sb_ym.Name = "e_sb_ym";
            this.e_sb_ym.Size = new System.Drawing.Size(48, 21);
            this.e_sb_ym.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(520, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "至";
            // 
            // e_sb_pc
            // 
            this.e_sb_pc.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.e_sb_pc.Location = new System.Drawing.Point(696, 8);
            this.e_sb_pc.MaxLength = 3;
            this.e_sb_pc.Name = "e_sb_pc";
            this.e_sb_pc.Size = new System.Drawing.Size(24, 21);
            this.e_sb_pc.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(672, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "至";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(728, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(112, 24);
            this.button1.TabIndex = 10;
            this.button1.Text = "EXCEL文件导入(&B)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader8,
            this.columnHeader4,
            this.columnHeader11,
            this.columnHeader6});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(8, 72);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(832, 320);
            this.listView1.TabIndex = 11;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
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
            this.columnHeader3.Text = "申报年月";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader3.Width = 70;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "申报批次";
            this.columnHeader8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader8.Width = 70;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "金额";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 90;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "代理费";
            this.columnHeader11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader11.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "计算公式";
            this.columnHeader6.Width = 150;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(776, 400);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 20;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(704, 400);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 24);
            this.button3.TabIndex = 19;
            this.button3.Text = "导入(&I)";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(184, 400);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(80, 24);
            this.button6.TabIndex = 14;
            this.button6.Text = "清除选择";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(96, 400);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(80, 24);
            this.button5.TabIndex = 13;
            this.button5.Text = "选择反选";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(8, 400);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 24);
            this.button4.TabIndex = 12;
            this.button4.Text = "选择所有";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // tk_date
            // 
            this.tk_date.CustomFormat = "yyyy-MM-dd";
            this.tk_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tk_date.Location = new System.Drawing.Point(312, 401);
            this.tk_date.Name = "tk_date";
            this.tk_date.Size = new System.Drawing.Size(104, 21);
            this.tk_date.TabIndex = 16;
            this.tk_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(272, 405);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 12);
            this.label13.TabIndex = 15;
            this.label13.Text = "日期：";
            // 
            // memo
            // 
            this.memo.Location = new System.Drawing.Point(464, 401);
            this.memo.MaxLength = 255;
            this.memo.Name = "memo";
            this.memo.Size = new System.Drawing.Size(232, 21);
            this.memo.TabIndex = 18;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(424, 405);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 17;
            this.label7.Text = "备注：";
            // 
            // userID
            // 
            this.userID.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userID.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.userID.DropDownWidth = 160;
            this.userID.FormattingEnabled = true;
            this.userID.Location = new System.Drawing.Point(72, 8);
            this.userID.MaxLength = 10;
            this.userID.MinMatchLength = 0;
            this.userID.Name = "userID";
            this.userID.ShowTextStyle = JalteRel.WinForm.ShowTextType.Name;
            this.userID.Size = new System.Drawing.Size(88, 20);
            this.userID.SpaceLength = 5;
            this.userID.TabIndex = 25;
            this.userID.Wildcard = "*";
            this.userID.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.userID_SelectedItemChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 24;
            this.label5.Text = "操 作 员：";
            // 
            // e_op_date
            // 
            this.e_op_date.CustomFormat = "yyyy-MM-dd";
            this.e_op_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.e_op_date.Location = new System.Drawing.Point(608, 40);
            this.e_op_date.Name = "e_op_date";
            this.e_op_date.Size = new System.Drawing.Size(112, 21);
            this.e_op_date.TabIndex = 27;
            this.e_op_date.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // s_op_date
            // 
            this.s_op_date.CustomFormat = "yyyy-MM-dd";
            this.s_op_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.s_op_date.Location = new System.Drawing.Point(464, 40);
            this.s_op_date.Name = "s_op_date";
            this.s_op_date.Size = new System.Drawing.Size(112, 21);
            this.s_op_date.TabIndex = 26;
            this.s_op_date.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(584, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 29;
            this.label6.Text = "至";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(400, 44);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 28;
            this.label9.Text = "操作日期：";
            // 
            // qylx1
            // 
            this.qylx1.AutoSize = true;
            this.qylx1.Checked = true;
            this.qylx1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.qylx1.Location = new System.Drawing.Point(72, 43);
            this.qylx1.Name = "qylx1";
            this.qylx1.Size = new System.Drawing.Size(72, 16);
            this.qylx1.TabIndex = 30;
            this.qylx1.Text = "生产企业";
            this.qylx1.UseVisualStyleBackColor = true;
            // 
            // qylx2
            // 
            this.qylx2.AutoSize = true;
            this.qylx2.Checked = true;
            this.qylx2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.qylx2.Location = new System.Drawing.Point(184, 43);
            this.qylx2.Name = "qylx2";
            this.qylx2.Size = new System.Drawing.Size(72, 16);
            this.qylx2.TabIndex = 30;
            this.qylx2.Text = "外贸企业";
            this.qylx2.UseVisualStyleBackColor = true;
            // 
            // qylx3
            // 
            this.qylx3.AutoSize = true;
            this.qylx3.Checked = true;
            this.qylx3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.qylx3.Location = new System.Drawing.Point(296, 43);
            this.qylx3.Name = "qylx3";
            this.qylx3.Size = new System.Drawing.Size(84, 16);
            this.qylx3.TabIndex = 30;
            this.qylx3.Text = "小规模企业";
            this.qylx3.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 44);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 31;
            this.label10.Text = "企业类型：";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(728, 40);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(112, 24);
            this.button7.TabIndex = 10;
            this.button7.Text = "云端数据查询(&S)";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "EXCEL文件|*.XLS";
            // 
            // AgentImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(849, 433);
            this.Controls.Add(this.qylx3);
            this.Controls.Add(this.qylx2);
            this.Controls.Add(this.qylx1);
            this.Controls.Add(this.e_op_date);
            this.Controls.Add(this.s_op_date);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.userID);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.memo);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tk_date);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.e_sb_pc);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cpcodeControl);
            this.Controls.Add(this.s_sb_ym);
            this.Controls.Add(this.e_sb_ym);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.s_sb_pc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label10);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AgentImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "代理费批量导入";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b. Null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Reloads qyxx and rebuilds cpcodeControl from it. A caller's filter is wrapped in
        /// parentheses before the user condition is ANDed on, so any OR inside it stays grouped: "A
        /// or B" with UserID 7 becomes "(A or B) and RegDlInfo.UserID=7". An empty filter gives the
        /// user condition alone.
        /// </summary>
        private void GetAllQyxx(string filterSql)
        {
            if (loginResult.UserID != 0)
            {
                filterSql = (filterSql == "" ? "" : "(" + filterSql + ") and ") + "RegDlInfo.UserID=" + loginResult.UserID;
            }
            qyxx = serverobj.GetAllSelectQyxx(filterSql);
			cpcodeControl.Items.Clear();	
			foreach(DataRow dr in qyxx.Rows)
			{
				// Items are added in qyxx row order, which keeps combo index i pointing at
				// qyxx.Rows[i].
				cpcodeControl.Items.Add(0, (string)dr["cpcode"], (string)dr["cpname"]);
			}
        }
        /// <summary>
        /// Fills the operator combo from the server; a failure only shows a message box, so the
        /// form still opens without the list.
        /// </summary>
        private void ShowAllUser()
        {
            try
            {
                DataTable dt = serverobj.GetAllDlUser("");
                userID.Items.Clear();
                foreach (DataRow d in dt.Rows)
                {
                    // The id is stored on the item so userID_SelectedItemChanged can read it back
                    // through SelectedItem.id.
                    userID.Items.Add((int)d["id"], (string)d["fullname"], "");
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 创建代理费数据表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateAgentFeeTable()
        {
            // Defines the schema every fee row uses; the Compute calls later run against this same
            // table.
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("regcode", typeof(string));
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("tk_date", typeof(System.DateTime));
            table.Columns.Add("sb_ym", typeof(string));
            table.Columns.Add("sb_pc", typeof(string));
            table.Columns.Add("amt", typeof(double));
            table.Columns.Add("je", typeof(double));
            table.Columns.Add("formula", typeof(string));
            table.Columns.Add("memo", typeof(string));
            table.Columns.Add("op_date", typeof(System.DateTime));

            // Rows built with NewRow get ID 0 unless a value is set, so no row enters the save
            // with ID empty.
            table.Columns["ID"].DefaultValue = 0;
            table.AcceptChanges(); 

            ds.Tables.Add(table);

            return table;
        }

        /// <summary>
        /// Sets the check state of every list item: 1 checks all, 2 inverts each, 3 clears all; any
        /// other value leaves the items unchanged.
        /// </summary>
        private void SelectItem(int type)
        {
            foreach (ListViewItem lv in listView1.Items)
            {
                switch (type)
                {
                    case 1:
                        lv.Checked = true;
                        break;
                    case 2:
                        lv.Checked = !lv.Checked;
                        break;
                    case 3:
                        lv.Checked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// With nothing selected (index -1) every company in the combo is read; otherwise only the
        /// selected one is. The index is passed on and resolved against qyxx.
        /// </summary>
        private void Find()
		{	
			try
			{
				if(cpcodeControl.SelectedIndex == -1)
				{
					for(int i=0; i<cpcodeControl.Items.Count; i++)
					{
						// ReadSbData catches its own exceptions, so one failing company shows an
						// error and the loop goes on to the next.
						ReadSbData(i);
					}
				}
				else
				{
					ReadSbData(cpcodeControl.SelectedIndex);
				}
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same selection rule as Find, but each company's data is read through ReadSwData from the
        /// server instead.
        /// </summary>
        private void FindSW()
        {
            try
            {
                if (cpcodeControl.SelectedIndex == -1)
                {
                    for (int i = 0; i < cpcodeControl.Items.Count; i++)
                    {
                        ReadSwData(i);
                    }
                }
                else
                {
                    ReadSwData(cpcodeControl.SelectedIndex);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

		/// <summary>
		/// Lets the user pick a workbook, reads Sheet1 into a DataTable, and adds one list item per
		/// sheet row with its fee computed. Rows are appended to whatever the list already holds.
		/// </summary>
		private void ReadExcelData()
		{
			try
			{
				// Replaces the designer filter so that .xlsx files can be chosen as well.
				openFileDialog1.Filter = "EXCEL文件|*.XLSX;*.XLS";

				if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				{
					string strCon = "";
					string fileName = openFileDialog1.FileName;
                    // The provider is chosen by extension: .xlsx goes through the ACE 12.0
                    // provider and anything else through Jet 4.0. HDR=Yes takes the first row as
                    // column names, and IMEX=1 reads mixed-type columns as text.
                    if (Path.GetExtension(fileName).ToLower() == ".xlsx")
                        strCon = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";
                    else
                        strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
					OleDbConnection objConn = new OleDbConnection(strCon); 
					objConn.Open();
					string strSQL;
					OleDbDataAdapter objCmd;

					// The sheet must be named Sheet1; the adapter gets the connection string
					// rather than objConn, so it opens and closes its own connection for Fill.
					strSQL = "select * from [Sheet1$]";
					objCmd = new OleDbDataAdapter(strSQL, strCon); 
					DataTable dt = new DataTable(); 
					objCmd.Fill(dt);
					
					objConn.Close();

					// Renames the sheet's Chinese headers to the internal names used below. If a
					// header is missing, the indexer returns null, the ColumnName access throws,
					// and the catch reports it.
					dt.Columns["海关代码"].ColumnName = "cpcode";
					dt.Columns["企业名称"].ColumnName = "cpname";
					dt.Columns["申报年月"].ColumnName = "sb_ym";
					dt.Columns["批次"].ColumnName = "sb_pc";
					dt.Columns["金额"].ColumnName = "js_amt";

					if(dt != null)
					{
                        listView1.BeginUpdate();
						double amt = 0;
						double je = 0;
						foreach (DataRow row in dt.Rows)
						{
							// NewRow gives a row with table's schema that is not added to table;
							// it lives only in the list item's Tag until Import copies it.
							DataRow dr = table.NewRow();

							dr["regcode"] = loginResult.RegCode;
							dr["cpcode"] = (string)row["cpcode"];
							dr["memo"] = memo.Text;
							dr["tk_date"] = tk_date.Value.Date;
							dr["sb_ym"] = (string)row["sb_ym"];
							dr["sb_pc"] = (string)row["sb_pc"];
                            dr["amt"] = Convert.ToDouble(row["js_amt"]);
							// The server picks the formula for this company and amount; the
							// formula's text is kept on the row and shown in the last column.
							dr["formula"] = serverobj.GetFeeFormula((string)row["cpcode"], Convert.ToDouble(row["js_amt"]));
							try
							{
								// Fills the placeholders with literals: the amount with two
								// decimals, and the month and batch in quotes. 申报批次 is replaced
								// before 批次, so the longer token is not broken up by the shorter
								// one. For example, "金额*0.01" with an amount of 12345.6 becomes
								// "12345.60*0.01" and evaluates to 123.456. Any parse or
								// evaluation error sets the value to 0.
								string exp = ((string)dr["formula"]).Replace("金额", Convert.ToDouble(row["js_amt"]).ToString("0.00"));
								exp = exp.Replace("申报年月", "'" + (string)dr["sb_ym"] + "'");
                                exp = exp.Replace("申报批次", "'" + (string)dr["sb_pc"] + "'");
                                exp = exp.Replace("批次", "'" + (string)dr["sb_pc"] + "'");
								// Compute with an empty filter evaluates the expression once over
								// table; the expression holds only literals, so table's row count
								// does not affect the result.
								dr["je"] = Convert.ToDouble(table.Compute(exp, ""));
							}
							catch
							{
								dr["je"] = 0;
							}

							string[] items = new string[listView1.Columns.Count];

							items[0] = (string)row["cpcode"];
							items[1] = (string)row["cpname"];
							items[2] = (string)dr["sb_ym"];
							items[3] = (string)dr["sb_pc"];
							items[4] = Convert.ToDouble(dr["amt"]).ToString("0.00");
							items[5] = Convert.ToDouble(dr["je"]).ToString("0.00");
							items[6] = (string)dr["formula"];

							amt += Convert.ToDouble(dr["amt"]);
							je += Convert.ToDouble(dr["je"]);

							ListViewItem lvitem = new ListViewItem(items);

							// The count is taken before the add, so items at positions 0, 2, 4 and
							// so on get the WhiteSmoke background.
							if((listView1.Items.Count % 2) == 0)//双数行
								lvitem.BackColor = Color.WhiteSmoke;
							// Import reads its values from this Tag, not from the displayed text.
							lvitem.Tag = dr;
							listView1.Items.Add(lvitem);
						}
                        listView1.EndUpdate();
					}
				}
			}
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

        /// <summary>
        /// Reads one company's totals from its local declaration database, found under the
        /// configured path plus the cpcode folder. jf_mode chooses the amount column and qylx
        /// chooses the table. The rows are then turned into list items with computed fees.
        /// </summary>
        private void ReadSbData(int cpcodeIndex)
        {
            string cpcode = "";
            string tssbPath = "";

            Database db;
            JalteRel.Data.CommandText.CommandTextBuilder cb = new JalteRel.Data.CommandText.SQLiteCommandTextBuilder();

            cpcode = (string)qyxx.Rows[cpcodeIndex]["cpcode"];
            DataRow dr = qyxx.Rows[cpcodeIndex];
            try
            {
                // Returns when the company's qylx is not one of the checked types; qylx values
                // other than 1, 2 and 3 are always skipped.
                if ((((int)dr["qylx"] == 1 && qylx1.Checked) || ((int)dr["qylx"] == 2 && qylx2.Checked) || ((int)dr["qylx"] == 3 && qylx3.Checked)) == false) return;

                tssbPath = serverobj.GetTssbPath(QylxEnum.生产企业);
                if (tssbPath == "")
					throw(new Exception("未配置申报系统路径！"));
                if (Directory.Exists(tssbPath) == false)
                    throw (new Exception("申报系统路径不存在，请重新配置申报系统路径！"));

                // Makes sure of a trailing backslash before the company folder is appended; for
                // example D:\tssb and 1234 give D:\tssb\1234\.
                if (tssbPath.EndsWith("\\") == false)
                    tssbPath += @"\";
                tssbPath = tssbPath + cpcode + @"\"; 

                // When the cpcode recorded in that folder differs from the selected one, the user
                // decides; No skips this company without an error.
                if (serverobj.GetTssbCpcode(tssbPath) != cpcode)
                {
                    if (MessageBox.Show(this, "申报系统配置信息对应的海关代码与当前的海关代码不一致，是否继续读取？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                }

                db = serverobj.GetTssbDatabase(tssbPath);
                DataTable dt = null;

                // jf_mode 0 and 1 have queries for qylx 1 and 3 (by month in t_tshz_info) and for
                // 2 (by month and batch in t_tshzb_info); modes 2 to 4 have queries only for 1 and
                // 3. Any other pairing leaves dt null, and nothing is added.
                switch ((int)dr["jf_mode"])
                {
                    case 0://已核销退税额
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                // Operation dates are formatted yyyy-MM-dd and compared as strings
                                // with addtime, so the order is right only when addtime is stored
                                // in that same leading format.
                                dt = db.ExecuteDataTable(CommandType.Text, "select sb_ym,Dqdzqq_amt + Qqdzqq_amt as amt from t_tshz_info where sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and addtime>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and addtime<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "' order by sb_ym", "data");
                                break;
                            case 2:
                                dt = db.ExecuteDataTable(CommandType.Text, "select sb_ym,sb_pc,amt from t_tshzb_info where sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and sb_pc>='" + SqlText(s_sb_pc.Text) + "' and sb_pc<='" + SqlText(e_sb_pc.Text) + "' and addtime>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and addtime<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "' order by sb_ym,sb_pc", "data");
                                break;
                        }
                        break;
                    case 1://已核算退税额
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = db.ExecuteDataTable(CommandType.Text, "select sb_ym,ts_amt as amt from t_tshz_info where sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and addtime>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and addtime<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "' order by sb_ym", "data");
                                break;
                            case 2:
                                dt = db.ExecuteDataTable(CommandType.Text, "select sb_ym,sb_pc,ts_amt as amt from t_tshzb_info where sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and sb_pc>='" + SqlText(s_sb_pc.Text) + "' and sb_pc<='" + SqlText(e_sb_pc.Text) + "' and addtime>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and addtime<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "' order by sb_ym,sb_pc", "data");
                                break;
                        }
                        break;
                    case 2://免抵退税额
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = db.ExecuteDataTable(CommandType.Text, "select sb_ym,mdtse as amt from t_tshz_info where sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and addtime>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and addtime<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "' order by sb_ym", "data");
                                break;
                        }
                        break;
                    case 3://出口退税额 - 按年月
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = db.ExecuteDataTable(CommandType.Text, "select sb_ym,rmb_amt as amt from t_tshz_info where sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and addtime>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and addtime<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "' group by sb_ym order by sb_ym", "data");
                                break;
                        }
                        break;
                    case 4://出口退税额 - 按批次
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                // Selects each month with a 0 placeholder amount, then replaces it
                                // with the sum of ts_amt from t_hwcksb_info for that month; ifnull
                                // returns 0 when the month has no rows there.
                                dt = db.ExecuteDataTable(CommandType.Text, "select sb_ym,0 as amt from t_tshz_info where sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and addtime>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and addtime<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "' group by sb_ym order by sb_ym", "data");
                                foreach (DataRow r in dt.Rows)
                                {
                                    DataTable rate = db.ExecuteDataTable(CommandType.Text, "select ifnull(sum(ts_amt),0) as amt from t_hwcksb_info where sb_ym='" + SqlText((string)r["sb_ym"]) + "'", "data");
                                    if (rate.Rows.Count > 0)
                                        r["amt"] = rate.Rows[0]["amt"];
                                }
                                break;
                        }
                        break;
                }

                if (dt != null)
				{
                    listView1.BeginUpdate();
					double amt = 0;
					double je = 0;
					foreach (DataRow row in dt.Rows)
					{
						DataRow dr1 = table.NewRow();

						dr1["regcode"] = loginResult.RegCode;
						dr1["cpcode"] = cpcode;
						dr1["memo"] = memo.Text;
						dr1["tk_date"] = tk_date.Value.Date;
						dr1["sb_ym"] = (string)row["sb_ym"];
                        // Only qylx 2 queries return sb_pc; for 1 and 3 the batch is blank, so the
                        // batch placeholders in a formula become ''.
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                dr1["sb_pc"] = "";
                                break;
                            case 2:
						        dr1["sb_pc"] = (string)row["sb_pc"];
                                break;
                        }
                        dr1["amt"] = Convert.ToDouble(row["amt"]);
						dr1["formula"] = serverobj.GetFeeFormula(cpcode, Convert.ToDouble(row["amt"]));
						try
						{
							string exp = ((string)dr1["formula"]).Replace("金额", Convert.ToDouble(row["amt"]).ToString("0.00"));
							exp = exp.Replace("申报年月", "'" + (string)dr1["sb_ym"] + "'");
                            exp = exp.Replace("申报批次", "'" + (string)dr1["sb_pc"] + "'");
                            exp = exp.Replace("批次", "'" + (string)dr1["sb_pc"] + "'");
							dr1["je"] = Convert.ToDouble(table.Compute(exp, ""));
						}
						catch
						{
							dr1["je"] = 0;
						}

						string[] items = new string[listView1.Columns.Count];

						// The code and name come from the qyxx row, because the declaration
						// database query returns neither.
						items[0] = (string)dr["cpcode"];
						items[1] = (string)dr["cpname"];
						items[2] = (string)dr1["sb_ym"];
						items[3] = (string)dr1["sb_pc"];
						items[4] = Convert.ToDouble(dr1["amt"]).ToString("0.00");
						items[5] = Convert.ToDouble(dr1["je"]).ToString("0.00");
						items[6] = (string)dr1["formula"];

						amt += Convert.ToDouble(dr1["amt"]);
						je += Convert.ToDouble(dr1["je"]);

						ListViewItem lvitem = new ListViewItem(items);

						if((listView1.Items.Count % 2) == 0)//双数行
							lvitem.BackColor = Color.WhiteSmoke;
						lvitem.Tag = dr1;
						listView1.Items.Add(lvitem);
					}
                    listView1.EndUpdate();
				}
            }
            catch (Exception error)
            {
                // The caption carries the cpcode so that, when looping over all companies, the
                // user can tell which one failed.
                MessageBox.Show(this, error.Message, "错误【" + cpcode + "】", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Works like ReadSbData, but fetches rows from the server through GetAllSbData_SC or
        /// GetAllSbData_WM. Each row then gets a js_amt column, so the shared row-building loop
        /// reads one amount column whatever jf_mode is.
        /// </summary>
        private void ReadSwData(int cpcodeIndex)
        {
            string cpcode = "";
            string sb_wheres0 = "";
            string sb_wheres = "";

            cpcode = (string)qyxx.Rows[cpcodeIndex]["cpcode"];
            DataRow dr = qyxx.Rows[cpcodeIndex];
            try
            {
                if ((((int)dr["qylx"] == 1 && qylx1.Checked) || ((int)dr["qylx"] == 2 && qylx2.Checked) || ((int)dr["qylx"] == 3 && qylx3.Checked)) == false) return;

                DataTable dt = null;

                // sb_wheres0, used for qylx 1 and 3, requires an empty sb_pc and has no batch
                // range; sb_wheres, used for 2, adds the batch bounds. Both filter on
                // sb_data.op_date with the same string dates.
                sb_wheres0 = "sb_pc='' and sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and sb_data.op_date>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and sb_data.op_date<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "'";
                sb_wheres = "sb_ym>='" + SqlText(s_sb_ym.Text) + "' and sb_ym<='" + SqlText(e_sb_ym.Text) + "' and sb_pc>='" + SqlText(s_sb_pc.Text) + "' and sb_pc<='" + SqlText(e_sb_pc.Text) + "' and sb_data.op_date>='" + s_op_date.Value.Date.ToString("yyyy-MM-dd") + "' and sb_data.op_date<='" + e_op_date.Value.Date.ToString("yyyy-MM-dd") + "'";

                switch ((int)dr["jf_mode"])
                {
                    case 0://已核销退税额
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = serverobj.GetAllSbData_SC(cpcode, sb_wheres0);
                                dt.Columns.Add("js_amt", typeof(double));
                                foreach (DataRow dr1 in dt.Rows)
                                {
                                    dr1["js_amt"] = Convert.ToDouble(dr1["rmb_amt"]);
                                }
                                dt.AcceptChanges();
                                break;
                            case 2:
                                dt = serverobj.GetAllSbData_WM(cpcode, sb_wheres);
                                dt.Columns.Add("js_amt", typeof(double));
                                foreach (DataRow dr1 in dt.Rows)
                                {
                                    dr1["js_amt"] = Convert.ToDouble(dr1["rmb_amt"]);
                                }
                                dt.AcceptChanges();
                                break;
                        }
                        break;
                    case 1://已核算退税额
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                dt = serverobj.GetAllSbData_SC(cpcode, sb_wheres0);
                                dt.Columns.Add("js_amt", typeof(double));
                                foreach (DataRow dr1 in dt.Rows)
                                {
                                    // Mode 1 adds two amounts; for example zzs_ts_amt 100 and
                                    // md_amt 20 give a js_amt of 120.
                                    dr1["js_amt"] = Convert.ToDouble(dr1["zzs_ts_amt"]) + Convert.ToDouble(dr1["md_amt"]);
                                }
                                dt.AcceptChanges();
                                break;
                            case 2:
                                dt = serverobj.GetAllSbData_WM(cpcode, sb_wheres);
                                dt.Columns.Add("js_amt", typeof(double));
                                foreach (DataRow dr1 in dt.Rows)
                                {
                                    // For qylx 2 the second amount is xfs_ts_amt instead of
                                    // md_amt.
                                    dr1["js_amt"] = Convert.ToDouble(dr1["zzs_ts_amt"]) + Convert.ToDouble(dr1["xfs_ts_amt"]);
                                }
                                dt.AcceptChanges();
                                break;
                        }
                        break;
                }

                if (dt != null)
				{
                    listView1.BeginUpdate();
					double amt = 0;
					double je = 0;
					foreach (DataRow row in dt.Rows)
					{
						DataRow dr1 = table.NewRow();

						dr1["regcode"] = loginResult.RegCode;
						dr1["cpcode"] = cpcode;
						dr1["memo"] = memo.Text;
						dr1["tk_date"] = tk_date.Value.Date;
						dr1["sb_ym"] = (string)row["sb_ym"];
                        switch ((int)dr["qylx"])
                        {
                            case 1:
                            case 3:
                                dr1["sb_pc"] = "";
                                break;
                            case 2:
						        dr1["sb_pc"] = (string)row["sb_pc"];
                                break;
                        }
                        dr1["amt"] = Convert.ToDouble(row["js_amt"]);
						dr1["formula"] = serverobj.GetFeeFormula(cpcode, Convert.ToDouble(row["js_amt"]));
						try
						{
							string exp = ((string)dr1["formula"]).Replace("金额", Convert.ToDouble(row["js_amt"]).ToString("0.00"));
							exp = exp.Replace("申报年月", "'" + (string)dr1["sb_ym"] + "'");
                            exp = exp.Replace("申报批次", "'" + (string)dr1["sb_pc"] + "'");
                            exp = exp.Replace("批次", "'" + (string)dr1["sb_pc"] + "'");
							dr1["je"] = Convert.ToDouble(table.Compute(exp, ""));
						}
						catch
						{
							dr1["je"] = 0;
						}

						string[] items = new string[listView1.Columns.Count];

						items[0] = (string)dr["cpcode"];
						items[1] = (string)dr["cpname"];
						items[2] = (string)dr1["sb_ym"];
						items[3] = (string)dr1["sb_pc"];
						items[4] = Convert.ToDouble(dr1["amt"]).ToString("0.00");
						items[5] = Convert.ToDouble(dr1["je"]).ToString("0.00");
						items[6] = (string)dr1["formula"];

						amt += Convert.ToDouble(dr1["amt"]);
						je += Convert.ToDouble(dr1["je"]);

						ListViewItem lvitem = new ListViewItem(items);

						if((listView1.Items.Count % 2) == 0)//双数行
							lvitem.BackColor = Color.WhiteSmoke;
						lvitem.Tag = dr1;
						listView1.Items.Add(lvitem);
					}
                    listView1.EndUpdate();
				}
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误【" + cpcode + "】", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Copies the values from each checked item's Tag row into fresh rows of table, saves them
        /// in one call, then clears the list. The clear at the start makes sure only the rows
        /// checked now are sent.
        /// </summary>
        private void Import()
		{
			try
			{
				table.Rows.Clear();
				foreach (ListViewItem lvitem in listView1.Items)
				{
					if (lvitem.Checked)
					{
						DataRow dr = table.NewRow();
						DataRow dr1 = lvitem.Tag as DataRow;
						dr["regcode"] = dr1["regcode"];
						dr["cpcode"] = dr1["cpcode"];
						dr["tk_date"] = dr1["tk_date"];
						dr["sb_ym"] = dr1["sb_ym"];
						dr["sb_pc"] = dr1["sb_pc"];
						dr["amt"] = dr1["amt"];
						dr["je"] = dr1["je"];
						dr["formula"] = dr1["formula"];
						dr["memo"] = dr1["memo"];
						dr["op_date"] = dr1["op_date"];
						
						table.Rows.Add(dr);
					}
				}

				// If the save throws, the list and table are left as they are and the error is
				// shown, so the user can retry.
				serverobj.SaveAgentFee(table);

				// The count is taken before table is cleared, so it shows the number of rows just
				// saved.
				MessageBox.Show(this, table.Rows.Count.ToString() + "条数据导入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				listView1.Items.Clear();
				table.Rows.Clear();
                // Resetting the selection to -1 makes the next query cover every company in the
                // combo.
                cpcodeControl.SelectedIndex = -1;
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}

        private void button4_Click(object sender, System.EventArgs e)
        {
            SelectItem(1);
        }

        private void button5_Click(object sender, System.EventArgs e)
        {
            SelectItem(2);
        }

        private void button6_Click(object sender, System.EventArgs e)
        {
            SelectItem(3);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
			ReadExcelData();
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            Import();
        }

        /// <summary>
        /// Rebuilds the company list for the chosen operator; GetAllQyxx also adds the logged-in
        /// user's own condition when UserID is non-zero.
        /// </summary>
        private void userID_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            GetAllQyxx("RegDlInfo.UserID=" + userID.SelectedItem.id);
        }

        private void button7_Click(object sender, System.EventArgs e)
        {
            // Queries server data for the selected company, or for every listed company when none
            // is selected.
            FindSW();
        }
	}
}
