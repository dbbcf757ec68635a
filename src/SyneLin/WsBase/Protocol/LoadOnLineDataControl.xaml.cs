/*
 * Code-behind for a document section that binds its data context to the PresentationControl
 * element by hand, assigning it as ItemsSource each time the context changes to an enumerable.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadOnLineDataControl.xaml
	/// </summary>
	public partial class LoadOnLineDataControl : Section
	{
		public LoadOnLineDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}
		private void SetItemsSource()
		{
			// Null or non-IEnumerable contexts make no assignment, so stale items from an earlier
			// context stay visible.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadOnLineDataControl).SetItemsSource();
		}
	}
}
