/*
 * Code-behind for a document section that feeds its data context to the PresentationControl
 * element from the markup whenever the context changes to something enumerable.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadInPointDataControl.xaml
	/// </summary>
	public partial class LoadInPointDataControl : Section
	{
		public LoadInPointDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// Contexts that are null or not IEnumerable are skipped, leaving the current
			// ItemsSource unchanged.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadInPointDataControl).SetItemsSource();
		}
	}
}
