/*
 * Shows a report. When the data context becomes a ReportViewModel with a document, the embedded
 * browser navigates to it and is given the view model's regenerate callback.
 */
using CefSharp.Wpf;

namespace Pelvilor.Common
{
	using System.Windows.Controls;

    
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
	public partial class ReportView : UserControl
	{
		public ReportView()
		{
			InitializeComponent();
			DataContextChanged += ReportControl_DataContextChanged;
		}

		private void ReportControl_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			var vm = e.NewValue as ReportViewModel;
			if (vm == null)
			{
				return;
			}
			var doc = vm.Document;
			if (doc != null)
			{
				webBrowserControl.Navigate(doc,vm.RegenerateDocument);
			}
		}
	}
}
