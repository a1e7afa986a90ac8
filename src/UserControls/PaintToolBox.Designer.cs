namespace RenveBex.UserControls
{
	partial class PaintToolBox
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;



		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaintToolBox));
			this.flpTools = new System.Windows.Forms.FlowLayoutPanel();
			this.cpColors = new ColorPalette();
			this.rbPencil = new System.Windows.Forms.RadioButton();
			this.rbLine = new System.Windows.Forms.RadioButton();
			this.rbFill = new System.Windows.Forms.RadioButton();
			this.flpTools.SuspendLayout();
			this.SuspendLayout();
			// 
			// flpTools
			// 
			this.flpTools.AccessibleDescription = null;
			this.flpTools.AccessibleName = null;
			resources.ApplyResources(this.flpTools, "flpTools");
			this.flpTools.BackgroundImage = null;
			this.flpTools.Controls.Add(this.cpColors);
			this.flpTools.Controls.Add(this.rbPencil);
			this.flpTools.Controls.Add(this.rbLine);
			this.flpTools.Controls.Add(this.rbFill);
			this.flpTools.Font = null;
			this.flpTools.Name = "flpTools";
			// 
			// cpColors
			// 
			this.cpColors.AccessibleDescription = null;
			this.cpColors.AccessibleName = null;
			this.cpColors.Alignment = RenveBex.Direction.Right;
			resources.ApplyResources(this.cpColors, "cpColors");
			this.cpColors.BackgroundImage = null;
			this.cpColors.Font = null;
			this.cpColors.Name = "cpColors";
			this.cpColors.PickerCursor = System.Windows.Forms.Cursors.Hand;
			this.cpColors.TabStop = false;
			// 
			// rbPencil
			// 
			this.rbPencil.AccessibleDescription = null;
			this.rbPencil.AccessibleName = null;
			resources.ApplyResources(this.rbPencil, "rbPencil");
			this.rbPencil.BackgroundImage = null;
			this.rbPencil.Font = null;
			this.rbPencil.Name = "rbPencil";
			this.rbPencil.TabStop = true;
			this.rbPencil.UseVisualStyleBackColor = true;
			this.rbPencil.CheckedChanged += new System.EventHandler(this.rbPencil_CheckedChanged);
			// 
			// rbLine
			// 
			this.rbLine.AccessibleDescription = null;
			this.rbLine.AccessibleName = null;
			resources.ApplyResources(this.rbLine, "rbLine");
			this.rbLine.BackgroundImage = null;
			this.rbLine.Font = null;
			this.rbLine.Name = "rbLine";
			this.rbLine.TabStop = true;
			this.rbLine.UseVisualStyleBackColor = true;
			this.rbLine.CheckedChanged += new System.EventHandler(this.rbLine_CheckedChanged);
			// 
			// rbFill
			// 
			this.rbFill.AccessibleDescription = null;
			this.rbFill.AccessibleName = null;
			resources.ApplyResources(this.rbFill, "rbFill");
			this.rbFill.BackgroundImage = null;
			this.rbFill.Font = null;
			this.rbFill.Name = "rbFill";
			this.rbFill.TabStop = true;
			this.rbFill.UseVisualStyleBackColor = true;
			this.rbFill.CheckedChanged += new System.EventHandler(this.rbFill_CheckedChanged);
			// 
			// PaintToolBox
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.flpTools);
			this.Font = null;
			this.Name = "PaintToolBox";
			this.flpTools.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.FlowLayoutPanel flpTools;
		private System.Windows.Forms.RadioButton rbFill;
		private System.Windows.Forms.RadioButton rbLine;
		private System.Windows.Forms.RadioButton rbPencil;
		private ColorPalette cpColors;
	}
}
