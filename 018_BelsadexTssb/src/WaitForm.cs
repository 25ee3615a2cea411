using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 等待窗口：ShowDialog 显示提示文字，后台工作结束时由调用方 Dispose 关闭。
    /// MessageText 可在后台线程中设置。
    /// </summary>
    public class WaitForm : Form
    {
        private Label messageLabel;
        private ProgressBar progressBar1;
        private System.ComponentModel.IContainer components = null;

        public WaitForm(string message)
        {
            InitializeComponent();
            this.messageLabel.Text = message;
        }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string MessageText
        {
            get { return this.messageLabel.Text; }
            set
            {
                if (this.IsHandleCreated && this.InvokeRequired)
                    this.BeginInvoke(new MethodInvoker(delegate { this.messageLabel.Text = value; }));
                else
                    this.messageLabel.Text = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The callers end the wait with Dispose while ShowDialog is still running. Under Mono a modal
            // form disposed there leaves its modal loop waiting once a message box follows, so it is
            // closed instead, which ends ShowDialog; it is disposed with a later Dispose or by the GC.
            if (disposing && this.Modal && this.Visible)
            {
                this.Close();
                return;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(16, 16);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(328, 24);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(16, 48);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(328, 16);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            // 
            // WaitForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 80);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.messageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "请稍候";
            this.ResumeLayout(false);
        }
    }
}
