/*
 * Code-behind for a document section that passes an enumerable data context to the ItemsSource of
 * its PresentationControl element whenever the data context changes.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadOnSurfaceDataControl.xaml
	/// </summary>
	public partial class LoadOnSurfaceDataControl : Section
	{
		public LoadOnSurfaceDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// When the context is null or not enumerable, nothing happens and the existing
			// ItemsSource remains.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadOnSurfaceDataControl).SetItemsSource();
		}
	}
}
