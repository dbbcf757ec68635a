/*
 * Code-behind for a document section that mirrors its data context into the PresentationControl
 * list: each change to an enumerable context replaces that control's ItemsSource with it.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadInNodeDataControl.xaml
	/// </summary>
	public partial class LoadInNodeDataControl : Section
	{
		public LoadInNodeDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// A null or non-enumerable context does not reset ItemsSource; the earlier collection
			// stays bound.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadInNodeDataControl).SetItemsSource();
		}
	}
}
