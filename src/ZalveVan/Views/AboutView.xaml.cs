/*
 * About panel that shows the executing assembly's version and opens clicked hyperlinks through the
 * shell.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace ZalveVan.Views
{
	// Interaction logic for AboutView.xaml
	public partial class AboutView : UserControl
	{
		public AboutView()
		{
			InitializeComponent();
			PART_Version.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		public string this[string key]
		{
			get
			{
				// The as cast yields null for a resource that is not a string.
				return Resources[key] as string;
			}
		}

		void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
			e.Handled = true;
		}
	}
}
