namespace RenveBex.UserControls
{
    partial class ColorPalette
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlWork = new System.Windows.Forms.Panel();
            this.pnlChips = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlWork
            // 
            this.pnlWork.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlWork.Location = new System.Drawing.Point(3, 41);
            this.pnlWork.Name = "pnlWork";
            this.pnlWork.Size = new System.Drawing.Size(32, 32);
            this.pnlWork.TabIndex = 0;
            this.pnlWork.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlWork_Paint);
            // 
            // pnlChips
            // 
            this.pnlChips.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlChips.Location = new System.Drawing.Point(3, 3);
            this.pnlChips.Name = "pnlChips";
            this.pnlChips.Size = new System.Drawing.Size(32, 32);
            this.pnlChips.TabIndex = 1;
            // 
            // ColorPalette
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlChips);
            this.Controls.Add(this.pnlWork);
            this.Name = "ucColorPalette";
            this.Size = new System.Drawing.Size(39, 77);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlWork;
        private System.Windows.Forms.Panel pnlChips;
    }
}
