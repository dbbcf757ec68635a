/*
 * Code-behind for a document section that shows its data context as a list: whenever the data
 * context changes and is an enumerable, it becomes the ItemsSource of the PresentationControl
 * element declared in the markup.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for CombinationDataControl.xaml
	/// </summary>
	public partial class CombinationDataControl : Section
	{
		public CombinationDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// Any value that is not IEnumerable, null included, leaves the previous ItemsSource in
			// place rather than clearing it.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as CombinationDataControl).SetItemsSource();
		}
	}
}
