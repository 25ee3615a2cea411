using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;

namespace TaxAssistant
{
    /// <summary>
    /// 企业登录：海关代码和密码由服务端验证（许可检查），成功时 LoginResult 为服务端的登录结果。
    /// </summary>
    public class LoginForm : Form
    {
        private DataRow config;
        private LoginResult loginResult;
        private Server serverobj;
        private Label label1;
        private Label label2;
        private TextBox cpcodeTextBox;
        private TextBox passwordTextBox;
        private CheckBox SaveCheckBox;
        private Button EnterButton;
        private Button cancelButton;
        private System.ComponentModel.IContainer components = null;

        public LoginForm()
        {
            InitializeComponent();
            this.serverobj = new Server("");
            this.config = Server.GetConfiguration();
            this.cpcodeTextBox.Text = (string)this.config["UserName"];
            if (this.cpcodeTextBox.Text != "")
            {
                this.passwordTextBox.Text = (string)this.config["UserPassword"];
                this.SaveCheckBox.Checked = true;
            }
        }

        public LoginResult LoginResult
        {
            get { return this.loginResult; }
        }

        private void Login(string regCode, string password)
        {
            try
            {
                if (regCode.Trim() == "")
                {
                    MessageBox.Show(this, "请输入海关代码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.cpcodeTextBox.Focus();
                    return;
                }
                LoginResult result = this.serverobj.Login(regCode, password);
                if (result.ErrorMessage != "")
                    throw new Exception(result.ErrorMessage);
                this.loginResult = result;
                this.config["UserName"] = this.SaveCheckBox.Checked ? regCode : "";
                this.config["UserPassword"] = this.SaveCheckBox.Checked ? password : "";
                Server.SaveConfiguration(this.config);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void EnterButton_Click(object sender, EventArgs e)
        {
            this.Login(this.cpcodeTextBox.Text, this.passwordTextBox.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cpcodeTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.SaveCheckBox = new System.Windows.Forms.CheckBox();
            this.EnterButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 27);
            this.label1.Name = "label1";
            this.label1.Text = "海关代码：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 63);
            this.label2.Name = "label2";
            this.label2.Text = "登录密码：";
            // 
            // cpcodeTextBox
            // 
            this.cpcodeTextBox.Location = new System.Drawing.Point(96, 24);
            this.cpcodeTextBox.Name = "cpcodeTextBox";
            this.cpcodeTextBox.Size = new System.Drawing.Size(200, 21);
            this.cpcodeTextBox.TabIndex = 0;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(96, 60);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(200, 21);
            this.passwordTextBox.TabIndex = 1;
            // 
            // SaveCheckBox
            // 
            this.SaveCheckBox.AutoSize = true;
            this.SaveCheckBox.Location = new System.Drawing.Point(96, 92);
            this.SaveCheckBox.Name = "SaveCheckBox";
            this.SaveCheckBox.TabIndex = 2;
            this.SaveCheckBox.Text = "保存信息";
            // 
            // EnterButton
            // 
            this.EnterButton.Location = new System.Drawing.Point(140, 124);
            this.EnterButton.Name = "EnterButton";
            this.EnterButton.Size = new System.Drawing.Size(75, 23);
            this.EnterButton.TabIndex = 3;
            this.EnterButton.Text = "登录";
            this.EnterButton.Click += new System.EventHandler(this.EnterButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(221, 124);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "取消";
            // 
            // LoginForm
            // 
            this.AcceptButton = this.EnterButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(324, 166);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cpcodeTextBox);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.SaveCheckBox);
            this.Controls.Add(this.EnterButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "易特助手 - 企业登录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
