/*
 * Code-behind for a document section that shows its data context in the markup's
 * PresentationControl, copying an enumerable context into that control's ItemsSource on every data
 * context change.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadPointOnBeamDataControl.xaml
	/// </summary>
	public partial class LoadPointOnBeamDataControl : Section
	{
		public LoadPointOnBeamDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// A null or non-IEnumerable context is ignored; the list keeps its last collection
			// instead of being emptied.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadPointOnBeamDataControl).SetItemsSource();
		}
	}
}
