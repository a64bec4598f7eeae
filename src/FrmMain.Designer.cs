namespace PURP_SupportSoft
{
    partial class FrmMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblPort = new System.Windows.Forms.Label();
            this.nudPort = new System.Windows.Forms.NumericUpDown();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblCommand = new System.Windows.Forms.Label();
            this.txtCommand = new System.Windows.Forms.TextBox();
            this.lblLength = new System.Windows.Forms.Label();
            this.nudLength = new System.Windows.Forms.NumericUpDown();
            this.btnSend = new System.Windows.Forms.Button();
            this.lblReply = new System.Windows.Forms.Label();
            this.txtReply = new System.Windows.Forms.TextBox();
            this.lblErrNoTitle = new System.Windows.Forms.Label();
            this.lblErrNo = new System.Windows.Forms.Label();
            this.lblErrDataTitle = new System.Windows.Forms.Label();
            this.lblErrData = new System.Windows.Forms.Label();
            this.tmrErrData = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 14);
            this.lblPort.Name = "lblPort";
            this.lblPort.TabIndex = 0;
            this.lblPort.Tag = "2";
            this.lblPort.Text = "lblPort";
            // 
            // nudPort
            // 
            this.nudPort.Location = new System.Drawing.Point(150, 12);
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(60, 19);
            this.nudPort.TabIndex = 1;
            this.nudPort.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(220, 10);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(80, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Tag = "3";
            this.btnOpen.Text = "btnOpen";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(12, 44);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.TabIndex = 3;
            this.lblLanguage.Tag = "4";
            this.lblLanguage.Text = "lblLanguage";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.Location = new System.Drawing.Point(150, 42);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(150, 19);
            this.cmbLanguage.TabIndex = 4;
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Items.AddRange(new object[] {
            "日本語",
            "English"});
            this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // lblCommand
            // 
            this.lblCommand.AutoSize = true;
            this.lblCommand.Location = new System.Drawing.Point(12, 74);
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.TabIndex = 5;
            this.lblCommand.Tag = "5";
            this.lblCommand.Text = "lblCommand";
            // 
            // txtCommand
            // 
            this.txtCommand.Location = new System.Drawing.Point(150, 72);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(150, 19);
            this.txtCommand.TabIndex = 6;
            // 
            // lblLength
            // 
            this.lblLength.AutoSize = true;
            this.lblLength.Location = new System.Drawing.Point(12, 104);
            this.lblLength.Name = "lblLength";
            this.lblLength.TabIndex = 7;
            this.lblLength.Tag = "6";
            this.lblLength.Text = "lblLength";
            // 
            // nudLength
            // 
            this.nudLength.Location = new System.Drawing.Point(150, 102);
            this.nudLength.Name = "nudLength";
            this.nudLength.Size = new System.Drawing.Size(60, 19);
            this.nudLength.TabIndex = 8;
            this.nudLength.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(220, 100);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(80, 23);
            this.btnSend.TabIndex = 9;
            this.btnSend.Tag = "7";
            this.btnSend.Text = "btnSend";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lblReply
            // 
            this.lblReply.AutoSize = true;
            this.lblReply.Location = new System.Drawing.Point(12, 134);
            this.lblReply.Name = "lblReply";
            this.lblReply.TabIndex = 10;
            this.lblReply.Tag = "8";
            this.lblReply.Text = "lblReply";
            // 
            // txtReply
            // 
            this.txtReply.Location = new System.Drawing.Point(150, 132);
            this.txtReply.Name = "txtReply";
            this.txtReply.Size = new System.Drawing.Size(250, 19);
            this.txtReply.TabIndex = 11;
            this.txtReply.ReadOnly = true;
            // 
            // lblErrNoTitle
            // 
            this.lblErrNoTitle.AutoSize = true;
            this.lblErrNoTitle.Location = new System.Drawing.Point(12, 164);
            this.lblErrNoTitle.Name = "lblErrNoTitle";
            this.lblErrNoTitle.TabIndex = 12;
            this.lblErrNoTitle.Tag = "9";
            this.lblErrNoTitle.Text = "lblErrNoTitle";
            // 
            // lblErrNo
            // 
            this.lblErrNo.AutoSize = true;
            this.lblErrNo.Location = new System.Drawing.Point(150, 164);
            this.lblErrNo.Name = "lblErrNo";
            this.lblErrNo.TabIndex = 13;
            this.lblErrNo.Text = "";
            // 
            // lblErrDataTitle
            // 
            this.lblErrDataTitle.AutoSize = true;
            this.lblErrDataTitle.Location = new System.Drawing.Point(12, 194);
            this.lblErrDataTitle.Name = "lblErrDataTitle";
            this.lblErrDataTitle.TabIndex = 14;
            this.lblErrDataTitle.Tag = "10";
            this.lblErrDataTitle.Text = "lblErrDataTitle";
            // 
            // lblErrData
            // 
            this.lblErrData.AutoSize = true;
            this.lblErrData.Location = new System.Drawing.Point(150, 194);
            this.lblErrData.Name = "lblErrData";
            this.lblErrData.TabIndex = 15;
            this.lblErrData.Text = "";
            // 
            // tmrErrData
            // 
            this.tmrErrData.Interval = 500;
            this.tmrErrData.Tick += new System.EventHandler(this.tmrErrData_Tick);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 230);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.nudPort);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.lblCommand);
            this.Controls.Add(this.txtCommand);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.nudLength);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.lblReply);
            this.Controls.Add(this.txtReply);
            this.Controls.Add(this.lblErrNoTitle);
            this.Controls.Add(this.lblErrNo);
            this.Controls.Add(this.lblErrDataTitle);
            this.Controls.Add(this.lblErrData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.Tag = "1";
            this.Text = "FrmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown nudPort;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.Label lblCommand;
        private System.Windows.Forms.TextBox txtCommand;
        private System.Windows.Forms.Label lblLength;
        private System.Windows.Forms.NumericUpDown nudLength;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lblReply;
        private System.Windows.Forms.TextBox txtReply;
        private System.Windows.Forms.Label lblErrNoTitle;
        private System.Windows.Forms.Label lblErrNo;
        private System.Windows.Forms.Label lblErrDataTitle;
        private System.Windows.Forms.Label lblErrData;
        private System.Windows.Forms.Timer tmrErrData;
    }
}
