namespace RenveBex.Forms
{
    partial class ProgressDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbMain = new System.Windows.Forms.ProgressBar();
            this.lblMain = new System.Windows.Forms.Label();
            this.rrpFrame = new RenveBex.UserControls.RoundRectPanel();
            this.pnlInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.lblStatus);
            this.pnlInfo.Controls.Add(this.pbMain);
            this.pnlInfo.Controls.Add(this.lblMain);
            this.pnlInfo.Location = new System.Drawing.Point(8, 8);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(304, 96);
            this.pnlInfo.TabIndex = 16;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.Location = new System.Drawing.Point(18, 64);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(270, 16);
            this.lblStatus.TabIndex = 20;
            this.lblStatus.Text = "###/###";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pbMain
            // 
            this.pbMain.Location = new System.Drawing.Point(16, 36);
            this.pbMain.Name = "pbMain";
            this.pbMain.Size = new System.Drawing.Size(272, 24);
            this.pbMain.TabIndex = 19;
            // 
            // lblMain
            // 
            this.lblMain.AutoSize = true;
            this.lblMain.Location = new System.Drawing.Point(16, 16);
            this.lblMain.Name = "lblMain";
            this.lblMain.Size = new System.Drawing.Size(33, 12);
            this.lblMain.TabIndex = 18;
            this.lblMain.Text = "Wait...";
            this.lblMain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rrpFrame
            // 
            this.rrpFrame.BackColor = System.Drawing.Color.Magenta;
            this.rrpFrame.BackColor1 = System.Drawing.SystemColors.ControlLight;
            this.rrpFrame.BackColor2 = System.Drawing.SystemColors.ControlDark;
            this.rrpFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rrpFrame.Location = new System.Drawing.Point(0, 0);
            this.rrpFrame.Name = "rrpFrame";
            this.rrpFrame.Round = 8F;
            this.rrpFrame.Size = new System.Drawing.Size(320, 112);
            this.rrpFrame.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            this.rrpFrame.TabIndex = 11;
            // 
            // ProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 112);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.rrpFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Progress";
            this.TransparencyKey = System.Drawing.Color.Magenta;
            this.Load += new System.EventHandler(this.ProgressDialog_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProgressDialog_FormClosed);
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private RenveBex.UserControls.RoundRectPanel rrpFrame;
        private System.Windows.Forms.Panel pnlInfo;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar pbMain;
        private System.Windows.Forms.Label lblMain;
    }
}
