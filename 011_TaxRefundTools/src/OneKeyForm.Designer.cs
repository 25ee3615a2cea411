namespace TaxRefundTools
{
    partial class OneKeyForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OneKeyForm));
            this.OneKeyButton1 = new System.Windows.Forms.PictureBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.CloseButton = new System.Windows.Forms.PictureBox();
            this.OneKeyButton2 = new System.Windows.Forms.PictureBox();
            this.OneKeyButton3 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SwitchButton = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.OneKeyButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OneKeyButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OneKeyButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SwitchButton)).BeginInit();
            this.SuspendLayout();
            // 
            // OneKeyButton1
            // 
            this.OneKeyButton1.BackColor = System.Drawing.Color.Transparent;
            this.OneKeyButton1.Image = global::TaxRefundTools.Properties.Resources.onekeybutton1;
            this.OneKeyButton1.Location = new System.Drawing.Point(0, 160);
            this.OneKeyButton1.Name = "OneKeyButton1";
            this.OneKeyButton1.Size = new System.Drawing.Size(145, 138);
            this.OneKeyButton1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.OneKeyButton1.TabIndex = 2;
            this.OneKeyButton1.TabStop = false;
            this.toolTip1.SetToolTip(this.OneKeyButton1, "备份申报系统数据");
            this.OneKeyButton1.MouseLeave += new System.EventHandler(this.OneKeyButton1_MouseLeave);
            this.OneKeyButton1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OneKeyButton1_MouseClick);
            this.OneKeyButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OneKeyButton1_MouseDown);
            this.OneKeyButton1.MouseEnter += new System.EventHandler(this.OneKeyButton1_MouseEnter);
            // 
            // CloseButton
            // 
            this.CloseButton.BackColor = System.Drawing.Color.Transparent;
            this.CloseButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CloseButton.Location = new System.Drawing.Point(416, 0);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(24, 24);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.TabStop = false;
            this.toolTip1.SetToolTip(this.CloseButton, "关闭");
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // OneKeyButton2
            // 
            this.OneKeyButton2.BackColor = System.Drawing.Color.Transparent;
            this.OneKeyButton2.Image = global::TaxRefundTools.Properties.Resources.onekeybutton2;
            this.OneKeyButton2.Location = new System.Drawing.Point(146, 160);
            this.OneKeyButton2.Name = "OneKeyButton2";
            this.OneKeyButton2.Size = new System.Drawing.Size(146, 138);
            this.OneKeyButton2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.OneKeyButton2.TabIndex = 2;
            this.OneKeyButton2.TabStop = false;
            this.toolTip1.SetToolTip(this.OneKeyButton2, "启动申报系统");
            this.OneKeyButton2.MouseLeave += new System.EventHandler(this.OneKeyButton2_MouseLeave);
            this.OneKeyButton2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OneKeyButton2_MouseClick);
            this.OneKeyButton2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OneKeyButton2_MouseDown);
            this.OneKeyButton2.MouseEnter += new System.EventHandler(this.OneKeyButton2_MouseEnter);
            // 
            // OneKeyButton3
            // 
            this.OneKeyButton3.BackColor = System.Drawing.Color.Transparent;
            this.OneKeyButton3.Image = global::TaxRefundTools.Properties.Resources.onekeybutton3;
            this.OneKeyButton3.Location = new System.Drawing.Point(293, 160);
            this.OneKeyButton3.Name = "OneKeyButton3";
            this.OneKeyButton3.Size = new System.Drawing.Size(146, 138);
            this.OneKeyButton3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.OneKeyButton3.TabIndex = 2;
            this.OneKeyButton3.TabStop = false;
            this.toolTip1.SetToolTip(this.OneKeyButton3, "升级申报系统");
            this.OneKeyButton3.MouseLeave += new System.EventHandler(this.OneKeyButton3_MouseLeave);
            this.OneKeyButton3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OneKeyButton3_MouseClick);
            this.OneKeyButton3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OneKeyButton3_MouseDown);
            this.OneKeyButton3.MouseEnter += new System.EventHandler(this.OneKeyButton3_MouseEnter);
            // 
            // SwitchButton
            // 
            this.SwitchButton.BackColor = System.Drawing.Color.Transparent;
            this.SwitchButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SwitchButton.Location = new System.Drawing.Point(392, 0);
            this.SwitchButton.Name = "SwitchButton";
            this.SwitchButton.Size = new System.Drawing.Size(24, 24);
            this.SwitchButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.SwitchButton.TabIndex = 4;
            this.SwitchButton.TabStop = false;
            this.toolTip1.SetToolTip(this.SwitchButton, "切换至出口退税申报辅助系统");
            this.SwitchButton.Click += new System.EventHandler(this.SwitchButton_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // OneKeyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(439, 298);
            this.Controls.Add(this.SwitchButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.OneKeyButton3);
            this.Controls.Add(this.OneKeyButton2);
            this.Controls.Add(this.OneKeyButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OneKeyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "出口退税移动办税盘";
            this.Load += new System.EventHandler(this.OneKeyForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.OneKeyButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OneKeyButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OneKeyButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SwitchButton)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox OneKeyButton1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.PictureBox CloseButton;
        private System.Windows.Forms.PictureBox OneKeyButton2;
        private System.Windows.Forms.PictureBox OneKeyButton3;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox SwitchButton;
        private System.Windows.Forms.Timer timer1;
    }
}
