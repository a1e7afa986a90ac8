namespace RenveBex.Forms
{
    partial class AnimationViewerDialog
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
            this.pnlController = new System.Windows.Forms.Panel();
            this.cbRun = new System.Windows.Forms.CheckBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.lblNumber = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.pnlController.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlController
            // 
            this.pnlController.Controls.Add(this.cbRun);
            this.pnlController.Controls.Add(this.btnNext);
            this.pnlController.Controls.Add(this.btnPrev);
            this.pnlController.Controls.Add(this.lblNumber);
            this.pnlController.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlController.Location = new System.Drawing.Point(0, 387);
            this.pnlController.Name = "pnlController";
            this.pnlController.Size = new System.Drawing.Size(464, 56);
            this.pnlController.TabIndex = 0;
            // 
            // cbRun
            // 
            this.cbRun.Appearance = System.Windows.Forms.Appearance.Button;
            this.cbRun.Location = new System.Drawing.Point(82, 12);
            this.cbRun.Name = "cbRun";
            this.cbRun.Size = new System.Drawing.Size(64, 32);
            this.cbRun.TabIndex = 0;
            this.cbRun.Text = "Run";
            this.cbRun.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbRun.UseVisualStyleBackColor = true;
            this.cbRun.CheckedChanged += new System.EventHandler(this.cbRun_CheckedChanged);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(152, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(64, 32);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(12, 12);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(64, 32);
            this.btnPrev.TabIndex = 1;
            this.btnPrev.Text = "Prev.";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // lblNumber
            // 
            this.lblNumber.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblNumber.Location = new System.Drawing.Point(388, 12);
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.Size = new System.Drawing.Size(64, 32);
            this.lblNumber.TabIndex = 3;
            this.lblNumber.Text = "##/##";
            this.lblNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.DimGray;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbImage.Location = new System.Drawing.Point(0, 0);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(464, 387);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImage.TabIndex = 4;
            this.pbImage.TabStop = false;
            // 
            // AnimationViewerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 443);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this.pnlController);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(960, 960);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(240, 240);
            this.Name = "AnimationViewerDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Animation Viewer";
            this.Load += new System.EventHandler(this.AnimationViewerDialog_Load);
            this.Shown += new System.EventHandler(this.AnimationViewerDialog_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnimationViewerDialog_FormClosing);
            this.pnlController.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlController;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.CheckBox cbRun;
        private System.Windows.Forms.Label lblNumber;
    }
}
