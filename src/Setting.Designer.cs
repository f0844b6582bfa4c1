namespace _3Camera
{
    partial class Setting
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
            this.locCheckBox = new System.Windows.Forms.CheckBox();
            this.selectableCheckBox = new System.Windows.Forms.CheckBox();
            this.enableCommentCheckBox = new System.Windows.Forms.CheckBox();
            this.commentLabel = new System.Windows.Forms.Label();
            this.commentTextBox = new System.Windows.Forms.TextBox();
            this.qualityLabel = new System.Windows.Forms.Label();
            this.qualityComboBox = new System.Windows.Forms.ComboBox();
            this.timeNameCheckBox = new System.Windows.Forms.CheckBox();
            this.timeFormatLabel = new System.Windows.Forms.Label();
            this.timeFormatTextBox = new System.Windows.Forms.TextBox();
            this.printLabel = new System.Windows.Forms.Label();
            this.printComboBox = new System.Windows.Forms.ComboBox();
            this.fontSizeLabel = new System.Windows.Forms.Label();
            this.fontSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.compliteCheckBox = new System.Windows.Forms.CheckBox();
            this.deleteCheckBox = new System.Windows.Forms.CheckBox();
            this.autoCheckBox = new System.Windows.Forms.CheckBox();
            this.descLabel = new System.Windows.Forms.Label();
            this.descTextBox = new System.Windows.Forms.TextBox();
            this.makeLabel = new System.Windows.Forms.Label();
            this.makeTextBox = new System.Windows.Forms.TextBox();
            this.modelLabel = new System.Windows.Forms.Label();
            this.modelTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // locCheckBox
            // 
            this.locCheckBox.Location = new System.Drawing.Point(8, 8);
            this.locCheckBox.Name = "locCheckBox";
            this.locCheckBox.Size = new System.Drawing.Size(464, 48);
            this.locCheckBox.TabIndex = 0;
            this.locCheckBox.Text = "位置情報を取得する";
            // 
            // selectableCheckBox
            // 
            this.selectableCheckBox.Location = new System.Drawing.Point(8, 60);
            this.selectableCheckBox.Name = "selectableCheckBox";
            this.selectableCheckBox.Size = new System.Drawing.Size(464, 48);
            this.selectableCheckBox.TabIndex = 1;
            this.selectableCheckBox.Text = "撮影時に位置情報取得を選択する";
            // 
            // enableCommentCheckBox
            // 
            this.enableCommentCheckBox.Location = new System.Drawing.Point(8, 112);
            this.enableCommentCheckBox.Name = "enableCommentCheckBox";
            this.enableCommentCheckBox.Size = new System.Drawing.Size(464, 48);
            this.enableCommentCheckBox.TabIndex = 2;
            this.enableCommentCheckBox.Text = "撮影時にコメントを入力する";
            // 
            // commentLabel
            // 
            this.commentLabel.Location = new System.Drawing.Point(8, 172);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(200, 40);
            this.commentLabel.Text = "既定のコメント";
            // 
            // commentTextBox
            // 
            this.commentTextBox.Location = new System.Drawing.Point(216, 164);
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(256, 48);
            this.commentTextBox.TabIndex = 3;
            // 
            // qualityLabel
            // 
            this.qualityLabel.Location = new System.Drawing.Point(8, 224);
            this.qualityLabel.Name = "qualityLabel";
            this.qualityLabel.Size = new System.Drawing.Size(200, 40);
            this.qualityLabel.Text = "画質";
            // 
            // qualityComboBox
            // 
            this.qualityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qualityComboBox.Items.Add("標準");
            this.qualityComboBox.Items.Add("低");
            this.qualityComboBox.Items.Add("普通");
            this.qualityComboBox.Items.Add("高");
            this.qualityComboBox.Location = new System.Drawing.Point(216, 216);
            this.qualityComboBox.Name = "qualityComboBox";
            this.qualityComboBox.Size = new System.Drawing.Size(256, 48);
            this.qualityComboBox.TabIndex = 4;
            // 
            // timeNameCheckBox
            // 
            this.timeNameCheckBox.Location = new System.Drawing.Point(8, 268);
            this.timeNameCheckBox.Name = "timeNameCheckBox";
            this.timeNameCheckBox.Size = new System.Drawing.Size(464, 48);
            this.timeNameCheckBox.TabIndex = 5;
            this.timeNameCheckBox.Text = "撮影日時をファイル名にする";
            // 
            // timeFormatLabel
            // 
            this.timeFormatLabel.Location = new System.Drawing.Point(8, 328);
            this.timeFormatLabel.Name = "timeFormatLabel";
            this.timeFormatLabel.Size = new System.Drawing.Size(200, 40);
            this.timeFormatLabel.Text = "ファイル名の書式";
            // 
            // timeFormatTextBox
            // 
            this.timeFormatTextBox.Location = new System.Drawing.Point(216, 320);
            this.timeFormatTextBox.Name = "timeFormatTextBox";
            this.timeFormatTextBox.Size = new System.Drawing.Size(256, 48);
            this.timeFormatTextBox.TabIndex = 6;
            // 
            // printLabel
            // 
            this.printLabel.Location = new System.Drawing.Point(8, 380);
            this.printLabel.Name = "printLabel";
            this.printLabel.Size = new System.Drawing.Size(200, 40);
            this.printLabel.Text = "写真への印字";
            // 
            // printComboBox
            // 
            this.printComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.printComboBox.Items.Add("なし");
            this.printComboBox.Items.Add("日付のみ");
            this.printComboBox.Items.Add("場所のみ");
            this.printComboBox.Items.Add("日付と場所");
            this.printComboBox.Location = new System.Drawing.Point(216, 372);
            this.printComboBox.Name = "printComboBox";
            this.printComboBox.Size = new System.Drawing.Size(256, 48);
            this.printComboBox.TabIndex = 7;
            // 
            // fontSizeLabel
            // 
            this.fontSizeLabel.Location = new System.Drawing.Point(8, 432);
            this.fontSizeLabel.Name = "fontSizeLabel";
            this.fontSizeLabel.Size = new System.Drawing.Size(200, 40);
            this.fontSizeLabel.Text = "印字の文字サイズ";
            // 
            // fontSizeUpDown
            // 
            this.fontSizeUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.fontSizeUpDown.Location = new System.Drawing.Point(216, 424);
            this.fontSizeUpDown.Name = "fontSizeUpDown";
            this.fontSizeUpDown.Size = new System.Drawing.Size(256, 48);
            this.fontSizeUpDown.TabIndex = 8;
            // 
            // compliteCheckBox
            // 
            this.compliteCheckBox.Location = new System.Drawing.Point(8, 476);
            this.compliteCheckBox.Name = "compliteCheckBox";
            this.compliteCheckBox.Size = new System.Drawing.Size(464, 48);
            this.compliteCheckBox.TabIndex = 9;
            this.compliteCheckBox.Text = "作成完了メッセージを表示する";
            // 
            // deleteCheckBox
            // 
            this.deleteCheckBox.Location = new System.Drawing.Point(8, 528);
            this.deleteCheckBox.Name = "deleteCheckBox";
            this.deleteCheckBox.Size = new System.Drawing.Size(464, 48);
            this.deleteCheckBox.TabIndex = 10;
            this.deleteCheckBox.Text = "元の写真を削除する";
            // 
            // autoCheckBox
            // 
            this.autoCheckBox.Location = new System.Drawing.Point(8, 580);
            this.autoCheckBox.Name = "autoCheckBox";
            this.autoCheckBox.Size = new System.Drawing.Size(464, 48);
            this.autoCheckBox.TabIndex = 11;
            this.autoCheckBox.Text = "連続撮影モード";
            // 
            // descLabel
            // 
            this.descLabel.Location = new System.Drawing.Point(8, 640);
            this.descLabel.Name = "descLabel";
            this.descLabel.Size = new System.Drawing.Size(200, 40);
            this.descLabel.Text = "画像の説明";
            // 
            // descTextBox
            // 
            this.descTextBox.Location = new System.Drawing.Point(216, 632);
            this.descTextBox.Name = "descTextBox";
            this.descTextBox.Size = new System.Drawing.Size(256, 48);
            this.descTextBox.TabIndex = 12;
            // 
            // makeLabel
            // 
            this.makeLabel.Location = new System.Drawing.Point(8, 692);
            this.makeLabel.Name = "makeLabel";
            this.makeLabel.Size = new System.Drawing.Size(200, 40);
            this.makeLabel.Text = "メーカー";
            // 
            // makeTextBox
            // 
            this.makeTextBox.Location = new System.Drawing.Point(216, 684);
            this.makeTextBox.Name = "makeTextBox";
            this.makeTextBox.Size = new System.Drawing.Size(256, 48);
            this.makeTextBox.TabIndex = 13;
            // 
            // modelLabel
            // 
            this.modelLabel.Location = new System.Drawing.Point(8, 744);
            this.modelLabel.Name = "modelLabel";
            this.modelLabel.Size = new System.Drawing.Size(200, 40);
            this.modelLabel.Text = "機種";
            // 
            // modelTextBox
            // 
            this.modelTextBox.Location = new System.Drawing.Point(216, 736);
            this.modelTextBox.Name = "modelTextBox";
            this.modelTextBox.Size = new System.Drawing.Size(256, 48);
            this.modelTextBox.TabIndex = 14;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            this.okButton.Location = new System.Drawing.Point(152, 788);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(160, 48);
            this.okButton.TabIndex = 15;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(320, 788);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(152, 48);
            this.cancelButton.TabIndex = 16;
            this.cancelButton.Text = "キャンセル";
            // 
            // Setting
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(480, 844);
            this.Controls.Add(this.locCheckBox);
            this.Controls.Add(this.selectableCheckBox);
            this.Controls.Add(this.enableCommentCheckBox);
            this.Controls.Add(this.commentLabel);
            this.Controls.Add(this.commentTextBox);
            this.Controls.Add(this.qualityLabel);
            this.Controls.Add(this.qualityComboBox);
            this.Controls.Add(this.timeNameCheckBox);
            this.Controls.Add(this.timeFormatLabel);
            this.Controls.Add(this.timeFormatTextBox);
            this.Controls.Add(this.printLabel);
            this.Controls.Add(this.printComboBox);
            this.Controls.Add(this.fontSizeLabel);
            this.Controls.Add(this.fontSizeUpDown);
            this.Controls.Add(this.compliteCheckBox);
            this.Controls.Add(this.deleteCheckBox);
            this.Controls.Add(this.autoCheckBox);
            this.Controls.Add(this.descLabel);
            this.Controls.Add(this.descTextBox);
            this.Controls.Add(this.makeLabel);
            this.Controls.Add(this.makeTextBox);
            this.Controls.Add(this.modelLabel);
            this.Controls.Add(this.modelTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "Setting";
            this.Text = "設定";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox locCheckBox;
        private System.Windows.Forms.CheckBox selectableCheckBox;
        private System.Windows.Forms.CheckBox enableCommentCheckBox;
        private System.Windows.Forms.Label commentLabel;
        private System.Windows.Forms.TextBox commentTextBox;
        private System.Windows.Forms.Label qualityLabel;
        private System.Windows.Forms.ComboBox qualityComboBox;
        private System.Windows.Forms.CheckBox timeNameCheckBox;
        private System.Windows.Forms.Label timeFormatLabel;
        private System.Windows.Forms.TextBox timeFormatTextBox;
        private System.Windows.Forms.Label printLabel;
        private System.Windows.Forms.ComboBox printComboBox;
        private System.Windows.Forms.Label fontSizeLabel;
        private System.Windows.Forms.NumericUpDown fontSizeUpDown;
        private System.Windows.Forms.CheckBox compliteCheckBox;
        private System.Windows.Forms.CheckBox deleteCheckBox;
        private System.Windows.Forms.CheckBox autoCheckBox;
        private System.Windows.Forms.Label descLabel;
        private System.Windows.Forms.TextBox descTextBox;
        private System.Windows.Forms.Label makeLabel;
        private System.Windows.Forms.TextBox makeTextBox;
        private System.Windows.Forms.Label modelLabel;
        private System.Windows.Forms.TextBox modelTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
