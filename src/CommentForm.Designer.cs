namespace _3Camera
{
    partial class CommentForm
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

        private void InitializeComponent()
        {
            this.commentLabel = new System.Windows.Forms.Label();
            this.commentTextBox = new System.Windows.Forms.TextBox();
            this.locCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // commentLabel
            // 
            this.commentLabel.Location = new System.Drawing.Point(8, 8);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(464, 40);
            this.commentLabel.Text = "コメント（[PLACE]は住所になります）";
            // 
            // commentTextBox
            // 
            this.commentTextBox.Location = new System.Drawing.Point(8, 52);
            this.commentTextBox.Multiline = true;
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(464, 160);
            this.commentTextBox.TabIndex = 0;
            // 
            // locCheckBox
            // 
            this.locCheckBox.Location = new System.Drawing.Point(8, 220);
            this.locCheckBox.Name = "locCheckBox";
            this.locCheckBox.Size = new System.Drawing.Size(464, 40);
            this.locCheckBox.TabIndex = 1;
            this.locCheckBox.Text = "位置情報を取得する";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(312, 272);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(160, 48);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // CommentForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 328);
            this.Controls.Add(this.commentLabel);
            this.Controls.Add(this.commentTextBox);
            this.Controls.Add(this.locCheckBox);
            this.Controls.Add(this.okButton);
            this.Name = "CommentForm";
            this.Text = "コメント入力";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label commentLabel;
        private System.Windows.Forms.TextBox commentTextBox;
        private System.Windows.Forms.CheckBox locCheckBox;
        private System.Windows.Forms.Button okButton;
    }
}
