/*
 * Runs a borderless launcher panel with three image buttons for the declaration system stored
 * under the "tssb" folder beside the program. On load it checks the stored key with CheckKey, and
 * only if that passes does it log in through Server, which may hand control to update.exe and
 * close the form. The buttons back up JSdotnet.db, start tssb.exe, or back up and then run the
 * update dialog, restarting tssb.exe if that dialog returns OK. The switch button fades the form
 * with the timer and ends it with DialogResult.OK for whoever showed it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Belsadex.Common;
using JalteRel.Security;
using Belsadex.Service;

namespace TaxRefundTools
{
    public partial class OneKeyForm : Form
    {
        /// <summary>
        /// Configuration row from Server.GetConfiguration; CheckKey reads its OneKeyID column and
        /// may overwrite and save it.
        /// </summary>
        private DataRow config;
        private LoginResult loginResult;
        private Server serverobj;
        private CryptographyString jmobj;
        private String _cpcode = "";
        /// <summary>
        /// IV and Key only feed the jmobj encryptor built in the constructor, whose output CheckKey
        /// hashes.
        /// </summary>
        private byte[] IV = Convert.FromBase64String("AAAAAAAAAAA=");
        private byte[] Key = Convert.FromBase64String("AAAAAAAAAAA=");
        public OneKeyForm()
        {
            InitializeComponent();
            // The Server instance is built before the configuration is read, and the same object
            // is used later for login, tssb path lookups and saving the tssb path.
            serverobj = new Server("");
            config = Server.GetConfiguration();
            jmobj = new CryptographyString(Key, IV);
        }
        /// <summary>
        /// CA企业编码
        /// </summary>
        public String cpcode
        {
            get { return _cpcode; }
        }
        public LoginResult LoginResult
        {
            get
            {
                return this.loginResult;
            }
        }
        //获得版本号
        private String GetSoftVersion()
        {
            return Application.ProductVersion;
        }
        //升级软件
        private void UpdateSoft()
        {
            String appPath = Application.StartupPath;
            if (!appPath.EndsWith("\\")) appPath += "\\";
            if (File.Exists(appPath + "update.exe"))
            {
                Process.Start(appPath + "update.exe");
            }
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="regCode">注册码</param>
        /// <param name="password">密码</param>
        private void Login(String regCode, String password)
        {
            try
            {
                loginResult = serverobj.Login(regCode, password);
                // An update starts only when the server sends a non-empty version that differs
                // from this build's ProductVersion; an empty version skips the check.
                if (GetSoftVersion() != loginResult.Version && loginResult.Version != "")
                {
                    MessageBox.Show(this, "检测到新版本，版本号[" + loginResult.Version + "]，点击“确定”开始更新！",
                        "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    String appPath = Application.StartupPath;
                    if (!appPath.EndsWith("\\")) appPath += "\\";
                    appPath += "update.exe";
                    if (!File.Exists(appPath))
                    {
                        MessageBox.Show(this, "升级程序不存在，不能更新程序！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        Process.Start(appPath);  //打开升级程序
                    }
                    // The form closes whether or not update.exe was found, so a version mismatch
                    // always ends this session.
                    Close();
                    return;
                }
                // Login errors reported in ErrorMessage are thrown so they reach the same prompt
                // as exceptions raised by serverobj.Login itself.
                if (loginResult.ErrorMessage != "") throw new Exception(loginResult.ErrorMessage);
            }
            catch (Exception ex)
            {
                // Answering No runs update.exe if it exists and closes the form; answering Yes
                // leaves the form open despite the error.
                if (MessageBox.Show(this, ex.Message + "\n升级程序将进行强制升级，是否取消？", "错误", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.No)
                {
                    UpdateSoft();
                    Close();
                }
            }
        }
        /// <summary>
        /// 检查密钥
        /// </summary>
        private Boolean CheckKey()
        {
            // Any exception, such as a missing OneKeyID column, a failed drive ID read or a failed
            // tssb lookup, falls to the catch and counts as an invalid key.
            try
            {
                String oneKeyID = (String)config["OneKeyID"];
                // The drive ID comes from the root of the drive the program runs from, which ties
                // the key to that drive.
                String str1 = Server.GetUSBDriverID(Path.GetPathRoot(Application.StartupPath));
                String cpCode = serverobj.GetTssbCpcode(serverobj.GetTssbPath((QylxEnum.一般增值税企业))); //申报系统中的CA企业编码
                // For the one enterprise code compared here, the key is accepted without comparing
                // the stored ID.
                if (cpCode != "2102888888")  //CA企业编码不为免检编码
                {
                    // Comparisons ignore case through ToUpper; a stored ID hashed from the drive
                    // ID alone is the older format.
                    if (oneKeyID.ToUpper() == Server.StringToMD5Hash(jmobj.EncryptString(str1), 1).ToUpper())  //老版抵扣盘
                    {
                        // Upgrades the stored ID to the hash of the drive ID followed by the
                        // enterprise code, e.g. drive ID D and code C become the hash of the
                        // encryption of "DC", so the next check takes the new-format branch.
                        config["OneKeyID"] = Server.StringToMD5Hash(jmobj.EncryptString(str1 + cpCode), 1);   //更新为新版抵扣盘
                        Server.SaveConfiguration(config);
                        return true;
                    }
                    else if (oneKeyID.ToUpper() != Server.StringToMD5Hash(jmobj.EncryptString(str1 + cpCode), 1).ToUpper())  //注册码不匹配
                    {
                        // Rejected only when the stored ID matches neither the old nor the new
                        // format.
                        return false;
                    }
                }
                return true;
            }
            catch 
            {
                return false;
            }
        }
        /// <summary>
        /// 启动申报系统
        /// </summary>
        private void OneKeyStartTssb()
        {
            String appPath = Application.StartupPath;
            if (!appPath.EndsWith("\\")) appPath += "\\";
            appPath += "tssb\\";
            if (File.Exists(appPath + "tssb.exe"))
            {
                // The tssb path is passed to serverobj before launch; the working directory is set
                // to the tssb folder as well.
                serverobj.SaveTssbEncryptPath(appPath); 
                Process tssbprocess = new Process();
                tssbprocess.StartInfo.FileName = appPath + "tssb.exe";
                tssbprocess.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                tssbprocess.StartInfo.WorkingDirectory = appPath;
                tssbprocess.Start();
            }
            else
            {
                // Thrown to the button handler, which shows the message.
                throw new Exception("出口退税申报系统文件未找到！");
            }
        }
        /// <summary>
        /// 备份申报系统
        /// </summary>
        private void OneKeyBackupTssb()
        {
            String appPath = Application.StartupPath;
            String backpath = "";
            if (!appPath.EndsWith("\\")) appPath += "\\";
            appPath += "tssb\\";
            // Backups go to a Backup folder at the root of the drive holding tssb, e.g.
            // E:\Tools\tssb\ gives E:\Backup\<timestamp>\ with the timestamp laid out as
            // yyyy_MM_dd_hh_mm_ss.
            backpath = Path.GetPathRoot(appPath) + "Backup\\" + DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss") + "\\";
            if (File.Exists(appPath + "JSdotnet.db"))
            {
                if(!Directory.Exists(backpath)) Directory.CreateDirectory(backpath);
                // File.Copy without overwrite throws if the target exists, so a second backup
                // within the same second shows an error through the click handler.
                File.Copy(appPath + "JSdotnet.db", backpath + "JSdotnet.db");
            }
            else
            {
                throw new Exception("出口退税申报系统文件未找到！");
            }
            
        }
        /// <summary>
        /// 升级申报系统
        /// </summary>
        private void OneKeyTssbUpDate()
        {
            // If the backup throws because JSdotnet.db is missing, the update dialog is never
            // shown.
            OneKeyBackupTssb(); //先备份一遍再升级
            String appPath = Application.StartupPath;
            if (!appPath.EndsWith("\\")) appPath += "\\";
            appPath += "tssb\\";
            TssbUpDateForm tssbupdateform = new TssbUpDateForm(appPath);
            // tssb.exe is restarted only when the update dialog returns OK; any other result just
            // returns.
            if (tssbupdateform.ShowDialog(this) == DialogResult.OK)
            {
                OneKeyStartTssb(); //更新后重启
            }
        }

        /// <summary>
        /// Hover swaps in the highlighted image; leaving, pressing the left button and clicking
        /// restore the normal one.
        /// </summary>
        private void OneKeyButton1_MouseEnter(object sender, EventArgs e)
        {
            this.OneKeyButton1.Image = global::TaxRefundTools.Properties.Resources.onekeybutton11;
        }

        private void OneKeyButton1_MouseLeave(object sender, EventArgs e)
        {
            this.OneKeyButton1.Image = global::TaxRefundTools.Properties.Resources.onekeybutton1;
        }

        private void OneKeyButton1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.OneKeyButton1.Image = global::TaxRefundTools.Properties.Resources.onekeybutton1;
            } 
        }

        private void OneKeyButton1_MouseUp(object sender, MouseEventArgs e)
        {
            this.OneKeyButton1.Image = global::TaxRefundTools.Properties.Resources.onekeybutton11;
        }

        /// <summary>
        /// Only left clicks act; other buttons are ignored, and failures from the backup are shown
        /// as a message instead of escaping the event.
        /// </summary>
        private void OneKeyButton1_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    this.OneKeyButton1.Image = global::TaxRefundTools.Properties.Resources.onekeybutton1;
                    OneKeyBackupTssb(); //备份
                    MessageBox.Show(this, "出口退税申报系统数据备份成功！", "温馨提示", 
                       MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void OneKeyButton2_MouseEnter(object sender, EventArgs e)
        {
            this.OneKeyButton2.Image = global::TaxRefundTools.Properties.Resources.onekeybutton12;
        }

        private void OneKeyButton2_MouseLeave(object sender, EventArgs e)
        {
            this.OneKeyButton2.Image = global::TaxRefundTools.Properties.Resources.onekeybutton2;
        }

        private void OneKeyButton2_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.OneKeyButton2.Image = global::TaxRefundTools.Properties.Resources.onekeybutton2;
            } 
        }

        private void OneKeyButton2_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Starts tssb.exe on a left click; a missing exe is reported through the message box.
        /// </summary>
        private void OneKeyButton2_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    this.OneKeyButton2.Image = global::TaxRefundTools.Properties.Resources.onekeybutton2;
                    OneKeyStartTssb();//启动申报系统
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void OneKeyButton3_MouseEnter(object sender, EventArgs e)
        {
            this.OneKeyButton3.Image = global::TaxRefundTools.Properties.Resources.onekeybutton13;
        }

        private void OneKeyButton3_MouseLeave(object sender, EventArgs e)
        {
            this.OneKeyButton3.Image = global::TaxRefundTools.Properties.Resources.onekeybutton3;
        }

        private void OneKeyButton3_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.OneKeyButton3.Image = global::TaxRefundTools.Properties.Resources.onekeybutton3;
            } 
        }

        private void OneKeyButton3_MouseUp(object sender, MouseEventArgs e)
        {
            this.OneKeyButton3.Image = global::TaxRefundTools.Properties.Resources.onekeybutton13;
        }

        /// <summary>
        /// Runs backup then update on a left click, so a failed backup shows its error and stops
        /// the update.
        /// </summary>
        private void OneKeyButton3_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    this.OneKeyButton3.Image = global::TaxRefundTools.Properties.Resources.onekeybutton3;
                    OneKeyTssbUpDate();  //升级申报系统
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SwitchButton_Click(object sender, EventArgs e)
        {
            // Starts the fade; the timer fires every 50 ms as set in the designer.
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // At 0.1 per tick the form reaches zero opacity after about ten ticks, roughly half a
            // second.
            this.Opacity -= 0.1;
            // Setting DialogResult closes a modally shown form, and the caller receives OK.
            if (this.Opacity<=0) this.DialogResult = DialogResult.OK;
        }

        private void OneKeyForm_Load(object sender, EventArgs e)
        {
            // The key is checked before any login, so an invalid key closes the form without
            // contacting the server.
            if (!CheckKey())
            {
                MessageBox.Show(this, "注册码无效！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.Close();
            }
            else
            {
                // Login uses fixed credentials; its outcome is exposed through the LoginResult
                // property.
                Login("OneKey", "OneKey");
            }
        }
    }
}
