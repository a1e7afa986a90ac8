using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenveBex.Forms {
	public class AboutDialog : System.Windows.Forms.Form {
		#region アプリケーション情報

		/// <summary>
		/// あにぽんアプリケーションのページのURL
		/// </summary>
		private const string PRIRONOR_URL = @"http://www.pov-author.example/prironor.html";

		/// <summary>
		/// MagicLibraryのダウンロード先のURL
		/// </summary>
		private const string MAGIC_LIBRARY_URL = @"http://www.dotnetmagic.com/";
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		// ------- Component --------------------

		private System.Windows.Forms.PictureBox pbImage;
		/// <summary>
		/// These four labels are filled by the constructor; the layout and the other controls'
		/// contents come from the resources applied in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.Label lblApplicationName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Button btnOK;
		private Label lblOtherInfo;
		private Label lblPrironorInfo;
		private LinkLabel llbFenbetoPrironor;
		private Label lblPrironor;
		private LinkLabel llbDotnetmagic;
		private Label lblMagicLibrary;
		private Label lblCompany;
		private Panel panel1;

		/// <summary>
		/// 新しく初期化された「バージョン情報」ダイアログを初期化します。
		/// </summary>
		public AboutDialog( string company_name, string application_name, string software_version, string copyright ) {
			// Must run first, because the labels assigned below are created there.
			InitializeComponent();

			Text = "バージョン情報";

			// The company name gets a "Produced by " prefix, and the version gets a "Version "
			// prefix.
			lblCompany.Text = "Produced by " + company_name;

			lblApplicationName.Text = application_name;
			lblVersion.Text = "Version " + software_version;
			lblCopyright.Text = copyright;
		}

		/// <summary>
		/// OKボタンクリック時のコールバック
		/// </summary>
		private void btnOK_Click( object sender, EventArgs e ) {
			// Closes the form directly, which also works when the dialog is shown modelessly.
			Close();
		}

		private void llbFenbetoPrironor_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
			// Process.Start with a URL opens it in the shell's default handler. Mono does not hand
			// it over, so xdg-open opens it there.
			if( Environment.OSVersion.Platform == PlatformID.Unix ) {
				System.Diagnostics.Process.Start( "xdg-open", PRIRONOR_URL );
			} else {
				System.Diagnostics.Process.Start( PRIRONOR_URL );	//あにぽん作者のページを開く
			}
		}

		/// <summary>
		/// Uses the same platform split as the other link handler.
		/// </summary>
		private void llbDotnetmagic_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e ) {
			if( Environment.OSVersion.Platform == PlatformID.Unix ) {
				System.Diagnostics.Process.Start( "xdg-open", MAGIC_LIBRARY_URL );
			} else {
				System.Diagnostics.Process.Start( MAGIC_LIBRARY_URL );	//magicLibraryのページを開く
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only the designer container is disposed here; base.Dispose handles the form's own
			// controls.
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
			this.lblApplicationName = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblOtherInfo = new System.Windows.Forms.Label();
			this.lblPrironorInfo = new System.Windows.Forms.Label();
			this.llbFenbetoPrironor = new System.Windows.Forms.LinkLabel();
			this.lblPrironor = new System.Windows.Forms.Label();
			this.llbDotnetmagic = new System.Windows.Forms.LinkLabel();
			this.lblMagicLibrary = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.pbImage = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
			this.SuspendLayout();
			// 
			// lblApplicationName
			// 
			this.lblApplicationName.AccessibleDescription = null;
			this.lblApplicationName.AccessibleName = null;
			resources.ApplyResources(this.lblApplicationName, "lblApplicationName");
			this.lblApplicationName.Name = "lblApplicationName";
			// 
			// lblVersion
			// 
			this.lblVersion.AccessibleDescription = null;
			this.lblVersion.AccessibleName = null;
			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.Name = "lblVersion";
			// 
			// lblCopyright
			// 
			this.lblCopyright.AccessibleDescription = null;
			this.lblCopyright.AccessibleName = null;
			resources.ApplyResources(this.lblCopyright, "lblCopyright");
			this.lblCopyright.Name = "lblCopyright";
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = null;
			this.btnOK.AccessibleName = null;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.BackgroundImage = null;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.Font = null;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = null;
			this.panel1.AccessibleName = null;
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackgroundImage = null;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.lblOtherInfo);
			this.panel1.Controls.Add(this.lblPrironorInfo);
			this.panel1.Controls.Add(this.llbFenbetoPrironor);
			this.panel1.Controls.Add(this.lblPrironor);
			this.panel1.Controls.Add(this.llbDotnetmagic);
			this.panel1.Controls.Add(this.lblMagicLibrary);
			this.panel1.Font = null;
			this.panel1.Name = "panel1";
			// 
			// lblOtherInfo
			// 
			this.lblOtherInfo.AccessibleDescription = null;
			this.lblOtherInfo.AccessibleName = null;
			resources.ApplyResources(this.lblOtherInfo, "lblOtherInfo");
			this.lblOtherInfo.Name = "lblOtherInfo";
			// 
			// lblPrironorInfo
			// 
			this.lblPrironorInfo.AccessibleDescription = null;
			this.lblPrironorInfo.AccessibleName = null;
			resources.ApplyResources(this.lblPrironorInfo, "lblPrironorInfo");
			this.lblPrironorInfo.Name = "lblPrironorInfo";
			// 
			// llbFenbetoPrironor
			// 
			this.llbFenbetoPrironor.AccessibleDescription = null;
			this.llbFenbetoPrironor.AccessibleName = null;
			resources.ApplyResources(this.llbFenbetoPrironor, "llbFenbetoPrironor");
			this.llbFenbetoPrironor.Name = "llbFenbetoPrironor";
			this.llbFenbetoPrironor.TabStop = true;
			this.llbFenbetoPrironor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbFenbetoPrironor_LinkClicked);
			// 
			// lblPrironor
			// 
			this.lblPrironor.AccessibleDescription = null;
			this.lblPrironor.AccessibleName = null;
			resources.ApplyResources(this.lblPrironor, "lblPrironor");
			this.lblPrironor.Name = "lblPrironor";
			// 
			// llbDotnetmagic
			// 
			this.llbDotnetmagic.AccessibleDescription = null;
			this.llbDotnetmagic.AccessibleName = null;
			resources.ApplyResources(this.llbDotnetmagic, "llbDotnetmagic");
			this.llbDotnetmagic.Name = "llbDotnetmagic";
			this.llbDotnetmagic.TabStop = true;
			this.llbDotnetmagic.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbDotnetmagic_LinkClicked);
			// 
			// lblMagicLibrary
			// 
			this.lblMagicLibrary.AccessibleDescription = null;
			this.lblMagicLibrary.AccessibleName = null;
			resources.ApplyResources(this.lblMagicLibrary, "lblMagicLibrary");
			this.lblMagicLibrary.Name = "lblMagicLibrary";
			// 
			// lblCompany
			// 
			this.lblCompany.AccessibleDescription = null;
			this.lblCompany.AccessibleName = null;
			resources.ApplyResources(this.lblCompany, "lblCompany");
			this.lblCompany.Name = "lblCompany";
			// 
			// pbImage
			// 
			this.pbImage.AccessibleDescription = null;
			this.pbImage.AccessibleName = null;
			resources.ApplyResources(this.pbImage, "pbImage");
			this.pbImage.BackgroundImage = null;
			this.pbImage.Font = null;
			this.pbImage.ImageLocation = null;
			this.pbImage.Name = "pbImage";
			this.pbImage.TabStop = false;
			// 
			// AboutDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.btnOK;
			this.Controls.Add(this.lblCompany);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblApplicationName);
			this.Controls.Add(this.pbImage);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowInTaskbar = false;
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
