namespace _3Camera
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナによって生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.setting = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.settingButton = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.writeButton = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.endButton = new System.Windows.Forms.MenuItem();
            this.CameraButton = new System.Windows.Forms.Button();
            this.msgLabel = new System.Windows.Forms.Label();
            this.errCheckTimer = new System.Windows.Forms.Timer();
            this.infoLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // setting
            // 
            this.setting.MenuItems.Add(this.menuItem1);
            this.setting.MenuItems.Add(this.menuItem3);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.settingButton);
            this.menuItem1.Text = "設定";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // settingButton
            // 
            this.settingButton.Text = "設定画面";
            this.settingButton.Click += new System.EventHandler(this.settingButton_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.MenuItems.Add(this.writeButton);
            this.menuItem3.MenuItems.Add(this.menuItem5);
            this.menuItem3.MenuItems.Add(this.endButton);
            this.menuItem3.Text = "機能";
            // 
            // writeButton
            // 
            this.writeButton.Enabled = false;
            this.writeButton.Text = "書込";
            this.writeButton.Click += new System.EventHandler(this.writeButton_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // endButton
            // 
            this.endButton.Text = "終了";
            this.endButton.Click += new System.EventHandler(this.endButton_Click);
            // 
            // CameraButton
            // 
            this.CameraButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.CameraButton.Location = new System.Drawing.Point(0, 0);
            this.CameraButton.Name = "CameraButton";
            this.CameraButton.Size = new System.Drawing.Size(480, 40);
            this.CameraButton.TabIndex = 0;
            this.CameraButton.Text = "撮影";
            this.CameraButton.LostFocus += new System.EventHandler(this.CameraButton_LostFocus);
            this.CameraButton.Click += new System.EventHandler(this.CameraButton_Click);
            this.CameraButton.GotFocus += new System.EventHandler(this.CameraButton_GotFocus);
            // 
            // msgLabel
            // 
            this.msgLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.msgLabel.Location = new System.Drawing.Point(0, 40);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(480, 35);
            // 
            // errCheckTimer
            // 
            this.errCheckTimer.Tick += new System.EventHandler(this.errCheckTimer_Tick);
            // 
            // infoLabel
            // 
            this.infoLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoLabel.Location = new System.Drawing.Point(0, 75);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(480, 461);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.msgLabel);
            this.Controls.Add(this.CameraButton);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.setting;
            this.Name = "MainForm";
            this.Text = "ZERO3LocationPhoto";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu setting;
        private System.Windows.Forms.Button CameraButton;
        private System.Windows.Forms.Label msgLabel;
        private System.Windows.Forms.Timer errCheckTimer;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem endButton;
        private System.Windows.Forms.MenuItem settingButton;
        private System.Windows.Forms.MenuItem writeButton;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.Label infoLabel;
    }
}
