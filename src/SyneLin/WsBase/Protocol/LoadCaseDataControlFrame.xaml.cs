/*
 * Code-behind for a document section whose data context, once it becomes an enumerable, is
 * assigned as the ItemsSource of the PresentationControl element defined in its markup.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadCaseDataControlFrame.xaml
	/// </summary>
	public partial class LoadCaseDataControlFrame : Section
	{
		public LoadCaseDataControlFrame()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}



		private void SetItemsSource()
		{
			// When the new context is not IEnumerable, including null, nothing is assigned and the
			// old items remain displayed.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadCaseDataControlFrame).SetItemsSource();
		}
	}
}
