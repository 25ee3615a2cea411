using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Belsadex.Common;

namespace TaxRefundTools
{
	/// <summary>
	/// 升级申报系统：把程序目录 SP 下的升级包解压到申报系统目录，成功返回 OK。
	/// </summary>
	public class TssbUpDateForm : System.Windows.Forms.Form
	{
		private string tssbPath = "";
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label MessageLabel;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;

		public TssbUpDateForm(string tssbPath)
		{
			InitializeComponent();
			this.tssbPath = tssbPath;
		}

		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.MessageLabel = new System.Windows.Forms.Label();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.progressBar1.Location = new System.Drawing.Point(16, 40);
			this.progressBar1.Size = new System.Drawing.Size(392, 23);
			this.MessageLabel.AutoSize = true;
			this.MessageLabel.Location = new System.Drawing.Point(16, 16);
			this.MessageLabel.Text = "正在升级出口退税申报系统，请稍候......";
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			this.ClientSize = new System.Drawing.Size(425, 81);
			this.ControlBox = false;
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.progressBar1);
			this.Name = "TssbUpDateForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "升级申报系统";
			this.Load += new System.EventHandler(this.TssbUpDateForm_Load);
		}

		private void UpdateTssb()
		{
			string sourcePath = Application.StartupPath;
			if (!sourcePath.EndsWith("\\")) sourcePath += "\\";
			sourcePath += "SP";
			string[] files = Directory.Exists(sourcePath) ? Directory.GetFiles(sourcePath, "*.ZIP") : new string[0];
			if (files.Length == 0) throw new Exception("出口退税申报系统升级文件未找到！");
			Array.Sort(files);
			Zip zip = new Zip();
			for (int i = 0; i < files.Length; i++)
			{
				zip.UnZipFile(files[i], tssbPath);
				Invoke((MethodInvoker)delegate { progressBar1.Maximum = files.Length; progressBar1.Value = i + 1; });
			}
		}

		private void TssbUpDateForm_Load(object sender, System.EventArgs e)
		{
			backgroundWorker1.RunWorkerAsync();
		}

		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			UpdateTssb();
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.Cancel;
			}
			else DialogResult = DialogResult.OK;
		}
	}
}
