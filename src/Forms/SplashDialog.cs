using System.Windows.Forms;

namespace RenveBex.Forms
{
	public partial class SplashDialog : Form
	{
		/// <summary>
		/// 表示メッセージ(Set)
		/// </summary>
		public string Message
		{
			set { lblMessage.Text = value; }
		}

		public SplashDialog(string company_name, string application_name, string software_version, string copyright)
		{
			InitializeComponent();

			lblCompany.Text = "Produced by " + company_name;
			lblApplicationName.Text = application_name;
			lblVersion.Text = "Version " + software_version;
			lblCopyright.Text = copyright;
			// Starts with the initializing status; the write-only Message property replaces this
			// text later.
			lblMessage.Text = Resource.STATUS_INITIALIZING;
		}
	}
}
