/*
 * Shows a borderless login window that takes a customs code and password, checks them through a
 * Belsadex Server, and closes with DialogResult.OK on success so the caller can read LoginResult
 * and cpcode. Saved credentials come from a configuration row loaded in the constructor, and Login
 * writes the same row back. Login runs in a fixed order: a version mismatch launches update.exe
 * and closes, a server error goes to the catch block, database and commodity-code checks run,
 * credentials are saved, and an expiry warning may appear.
 */
namespace TaxRefundTools
{
    using Belsadex.Common;
    using Belsadex.Service;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class LoginForm : Form
    {
        /// <summary>
        /// Loaded once in the constructor; its UserName and UserPassword columns prefill the form,
        /// and Login overwrites them and TssbVersionType before saving the row back.
        /// </summary>
        private DataRow config;
        /// <summary>
        /// Set by Login from the server response; callers read it through LoginResult after the
        /// dialog returns OK.
        /// </summary>
        private LoginResult loginResult;
        private System.Windows.Forms.PictureBox cancelButton;
        /// <summary>
        /// Holds the code as typed, untrimmed, from the last Login call that passed the blank
        /// check, even if that login later failed.
        /// </summary>
        private string _cpcode = "";
        private byte[] IV = Convert.FromBase64String("AAAAAAAAAAA=");
        private byte[] Key = Convert.FromBase64String("AAAAAAAAAAA=");
        private System.Windows.Forms.PictureBox EnterButton;
        private TextBox cpcodeTextBox;
        private CheckBox SaveCheckBox;
        private BackgroundWorker backgroundWorker1;
        private IContainer components = null;
        private TextBox passwordTextBox;
        private Server serverobj;
        private PictureBox CloseButton;
        private OpenFileDialog openFileDialog1;
        private Button button1;
        private Label TitleLabel;
        private Button button2;

        public LoginForm()
        {
            this.InitializeComponent();
            this.serverobj = new Belsadex.Common.Server("");
            this.config = Belsadex.Common.Server.GetConfiguration();

            this.cpcodeTextBox.Text = (string)this.config["UserName"];
            // A non-empty saved user name means the checkbox was ticked last time, so the password
            // is restored and the box is checked again; an empty name leaves both untouched.
            if(this.cpcodeTextBox.Text != "")
            {
                this.passwordTextBox.Text = (string)this.config["UserPassword"];
                this.SaveCheckBox.Checked = true;
            }
            this.TitleLabel.Text = "出口退税申报辅助系统<V1.0.22.526>";
        }

        public string cpcode
        {
            get
            {
                return this._cpcode;
            }
        }

        private string GetSoftVersion()
        {
            return Application.ProductVersion;
        }

        public LoginResult LoginResult
        {
            get
            {
                return this.loginResult;
            }
        }

        /// <summary>
        /// Any exception thrown by the server calls or the checks below, including a reported error
        /// message, ends up in the single catch block.
        /// </summary>
        private void Login(string regCode,string password) 
        {
            try
            {
                // Only whitespace counts as blank: "  " trims to empty, so the user is prompted
                // and focus returns to the code box without contacting the server.
                if (regCode.Trim() == "")
                {
                    MessageBox.Show(this, "请输入海关代码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.cpcodeTextBox.Focus();
                    this.cpcodeTextBox.SelectAll();
                    return;
                }
                this._cpcode = regCode;

                this.loginResult = this.serverobj.Login(regCode,password);

                // An empty server version skips the update; otherwise any difference from the
                // running ProductVersion, newer or older, starts update.exe and closes the form
                // without setting DialogResult. This runs before the error check, so an outdated
                // client updates even when the server also reported an error.
                if (this.GetSoftVersion() != this.loginResult.Version && this.loginResult.Version != "")
                {
                    MessageBox.Show(this, "检测到新版本，版本号[" + this.loginResult.Version + "]，点击“确定”开始更新！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    string str3 = Application.StartupPath;
                    if (!str3.EndsWith(@"\"))
                    {
                        str3 = str3 + @"\";
                    }
                    str3 = str3 + "update.exe";
                    if (!File.Exists(str3))
                    {
                        MessageBox.Show(this, "升级程序不存在，不能更新程序！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        Process.Start(str3);
                    }
                    base.Close();
                    return;
                }
                // Rethrowing sends a server-reported error to the same catch block as network or
                // server failures.
                if (this.loginResult.ErrorMessage != "")
                {
                    throw new Exception(this.loginResult.ErrorMessage);
                }

                this.serverobj.CheckDatabaseVersion();
                // When a newer commodity-code library is reported, the update dialog is modal, so
                // login waits for it to finish.
                if (this.serverobj.CheckCmcodeVersion())
                {
                    MessageBox.Show(this, "检测到新版商品代码库，点击“确定”开始更新！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    CmcodeUpdateForm form = new CmcodeUpdateForm();
                    form.ShowDialog(this);
                }
                // Credentials are written only after the server accepted the login; unticking the
                // box clears both columns, so the constructor prefills nothing next time.
                if (this.SaveCheckBox.Checked)
                {
                    this.config["UserName"] = this.cpcode;
                    this.config["UserPassword"] = this.passwordTextBox.Text;
                }
                else
                {
                    this.config["UserName"] = "";
                    this.config["UserPassword"] = "";
                }

                this.config["TssbVersionType"] = "1";
                Belsadex.Common.Server.SaveConfiguration(this.config);
                // TimeSpan.Days truncates toward zero: 20 days 23 hours before the end date gives
                // 20 and warns, 21 days gives 21 and does not; an end date already past gives a
                // negative count and also warns.
                if (this.loginResult.EndDate.Subtract(this.loginResult.ServerDate).Days <= 20)
                {
                    MessageBox.Show(this, "软件即将到期，请您及时续费，以免给您带来不便！", "温馨提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Setting DialogResult on a modal form closes it; this is the only success exit of
                // Login.
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception exception)
            {
                // The prompt asks whether to cancel a forced upgrade: Yes leaves the form open for
                // another try, No runs update.exe if present and closes the form.
                if (MessageBox.Show(this, exception.Message + "\n升级程序将进行强制升级，是否取消？", "错误", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) == DialogResult.No)
                {
                    this.UpdateSoft();
                    base.Close();
                }
            }
        }

        /// <summary>
        /// Unlike the update branch in Login, a missing update.exe is skipped without any message.
        /// </summary>
        private void UpdateSoft()
        {
            string str = Application.StartupPath;
            if (!str.EndsWith(@"\"))
            {
                str = str + @"\";
            }
            if (File.Exists(str + "update.exe"))
            {
                Process.Start(str + "update.exe");
            }
        }

        /// <summary>
        /// The cancel picture swaps between normal, hover and pressed images; only a left press
        /// shows the pressed image.
        /// </summary>
        private void CancelButton_MouseEnter(object sender, EventArgs e)
        {
            this.cancelButton.Image = Properties.Resources.cancelmovebutton;
        }

        private void CancelButton_MouseLeave(object sender, EventArgs e)
        {
            this.cancelButton.Image = Properties.Resources.cancelbutton;
        }

        private void CancelButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.cancelButton.Image = Properties.Resources.canceldownbutton;
            }
        }

        private void CancelButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.cancelButton.Image = Properties.Resources.cancelbutton;
        }


        private void EnterButton_MouseEnter(object sender, EventArgs e)
        {
        }

        private void EnterButton_MouseLeave(object sender, EventArgs e)
        {
            this.EnterButton.Image = Properties.Resources.loginbutton;
        }

        private void EnterButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.EnterButton.Image = Properties.Resources.logindownbutton;
            }
        }

        private void EnterButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.EnterButton.Image = Properties.Resources.loginbutton;
        }



        /// <summary>
        /// Only a left click logs in, passing the raw text of both boxes; trimming happens only
        /// inside the blank check.
        /// </summary>
        private void EnterButton_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.EnterButton.Image = Properties.Resources.loginbutton;
                this.Login(cpcodeTextBox.Text,passwordTextBox.Text);
            }
        }

        private void CancelButton_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Wired to both text boxes, so Return in either one submits the login.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Login(cpcodeTextBox.Text,passwordTextBox.Text);
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            TestForm frm = new TestForm();
            frm.ShowDialog(this);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            loginResult = new LoginResult();
            loginResult.RegCode = cpcodeTextBox.Text;
            loginResult.VersionType = VersionType.Professional;
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The cancel picture and both buttons start hidden, the password box masks input, and the
        /// form has no border, so CloseButton is the visible way to close it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
            this.cancelButton = new System.Windows.Forms.PictureBox();
            this.EnterButton = new System.Windows.Forms.PictureBox();
            this.cpcodeTextBox = new TextBox();
            this.SaveCheckBox = new CheckBox();
            this.backgroundWorker1 = new BackgroundWorker();
            this.passwordTextBox = new TextBox();
            this.CloseButton = new PictureBox();
            this.openFileDialog1 = new OpenFileDialog();
            this.button1 = new Button();
            this.TitleLabel = new Label();
            this.button2 = new Button();
            ((ISupportInitialize)this.cancelButton).BeginInit();
            ((ISupportInitialize)this.EnterButton).BeginInit();
            ((ISupportInitialize)this.CloseButton).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.BackColor = Color.Transparent;
            this.cancelButton.Image = Properties.Resources.cancelbutton;
            this.cancelButton.Location = new Point(249, 179);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(68, 25);
            this.cancelButton.SizeMode = PictureBoxSizeMode.AutoSize;
            this.cancelButton.TabIndex = 2;
            this.cancelButton.TabStop = false;
            this.cancelButton.Visible = false;
            this.cancelButton.MouseLeave += new EventHandler(this.CancelButton_MouseLeave);
            this.cancelButton.MouseClick += new MouseEventHandler(this.CancelButton_MouseClick);
            this.cancelButton.MouseDown += new MouseEventHandler(this.CancelButton_MouseDown);
            this.cancelButton.MouseUp += new MouseEventHandler(this.CancelButton_MouseUp);
            this.cancelButton.MouseEnter += new EventHandler(this.CancelButton_MouseEnter);
            // 
            // EnterButton
            // 
            this.EnterButton.BackColor = Color.Transparent;
            this.EnterButton.Image = (Image)resources.GetObject("EnterButton.Image");
            this.EnterButton.Location = new Point(130, 251);
            this.EnterButton.Name = "EnterButton";
            this.EnterButton.Size = new Size(181, 28);
            this.EnterButton.SizeMode = PictureBoxSizeMode.AutoSize;
            this.EnterButton.TabIndex = 2;
            this.EnterButton.TabStop = false;
            this.EnterButton.MouseLeave += new EventHandler(this.EnterButton_MouseLeave);
            this.EnterButton.MouseClick += new MouseEventHandler(this.EnterButton_MouseClick);
            this.EnterButton.MouseDown += new MouseEventHandler(this.EnterButton_MouseDown);
            this.EnterButton.MouseUp += new MouseEventHandler(this.EnterButton_MouseUp);
            this.EnterButton.MouseEnter += new EventHandler(this.EnterButton_MouseEnter);
            // 
            // cpcodeTextBox
            // 
            this.cpcodeTextBox.BackColor = SystemColors.Window;
            this.cpcodeTextBox.BorderStyle = BorderStyle.None;
            this.cpcodeTextBox.Location = new Point(133, 179);
            this.cpcodeTextBox.Name = "cpcodeTextBox";
            this.cpcodeTextBox.Size = new Size(237, 14);
            this.cpcodeTextBox.TabIndex = 0;
            this.cpcodeTextBox.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            // 
            // SaveCheckBox
            // 
            this.SaveCheckBox.AutoSize = true;
            this.SaveCheckBox.BackColor = Color.Transparent;
            this.SaveCheckBox.Location = new Point(305, 215);
            this.SaveCheckBox.Name = "SaveCheckBox";
            this.SaveCheckBox.Size = new Size(72, 16);
            this.SaveCheckBox.TabIndex = 2;
            this.SaveCheckBox.Text = "保存信息";
            this.SaveCheckBox.UseVisualStyleBackColor = false;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.BackColor = SystemColors.Window;
            this.passwordTextBox.BorderStyle = BorderStyle.None;
            this.passwordTextBox.Location = new Point(133, 215);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new Size(163, 14);
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = Color.Transparent;
            this.CloseButton.Cursor = Cursors.Hand;
            this.CloseButton.Location = new Point(416, 0);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new Size(24, 24);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.TabStop = false;
            this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // button1
            // 
            this.button1.Location = new Point(24, 176);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "TestForm";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // TitleLabel
            // 
            this.TitleLabel.AutoSize = true;
            this.TitleLabel.BackColor = Color.Transparent;
            this.TitleLabel.ForeColor = Color.White;
            this.TitleLabel.Location = new Point(8, 8);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new Size(125, 12);
            this.TitleLabel.TabIndex = 5;
            this.TitleLabel.Text = "出口退税申报辅助系统";
            // 
            // button2
            // 
            this.button2.Location = new Point(24, 216);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.login1;
            this.ClientSize = new Size(439, 298);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.SaveCheckBox);
            this.Controls.Add(this.cpcodeTextBox);
            this.Controls.Add(this.EnterButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "企业登录";
            ((ISupportInitialize)this.cancelButton).EndInit();
            ((ISupportInitialize)this.EnterButton).EndInit();
            ((ISupportInitialize)this.CloseButton).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
