using System.Management;
using System.Windows;
using PrideZa.Translation;
using System.Windows.Controls.Primitives;
using PrideZa.Diagnostics;

namespace SyneLin.WsBase
{
	/// <summary>
	/// Dialog of the program about
	/// </summary>
	public partial class About : Window
	{
		public About()
		{
			InitializeComponent();

			DataContext = this;

			// When this dialog is itself the main window, no owner is set because WPF forbids a
			// window owning itself. In that case the icon is not copied either.
			if (!(Application.Current.MainWindow is About))
			{
				Owner = Application.Current.MainWindow;
				aboutView.Icon = Owner.Icon;
			}
		}
		
		/// <summary>
		/// Name of application 
		/// </summary>
		public string AppName
		{
			set { aboutView.AppName = value; }
		}

		/// <summary>
		/// Flag for indication of closing button
		/// </summary>
		public bool CloseButton
		{
			set
			{
				aboutView.CloseButton = value;
			}
		}
	}
}
