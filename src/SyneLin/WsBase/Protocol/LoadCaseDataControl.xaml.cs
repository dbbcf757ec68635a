/*
 * Code-behind for a document section that lists its data context: every data context change that
 * supplies an enumerable is passed on as the ItemsSource of the markup's PresentationControl
 * element.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadCaseDataControl.xaml
	/// </summary>
	public partial class LoadCaseDataControl : Section
	{
		public LoadCaseDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// Null or non-enumerable contexts are ignored, so the list keeps showing whatever
			// source it had before.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadCaseDataControl).SetItemsSource();			
		}
	}
}
