/*
 * Code-behind for a document section that displays its data context as items: on each data context
 * change, an enumerable context is set as the ItemsSource of the markup's PresentationControl.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadLineOnBeamDataControl.xaml
	/// </summary>
	public partial class LoadLineOnBeamDataControl : Section
	{
		public LoadLineOnBeamDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// If the context is null or not enumerable, the previously assigned ItemsSource is
			// kept.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadLineOnBeamDataControl).SetItemsSource();
		}
	}
}
