/*
 * Code-behind for a document section whose PresentationControl lists the section's data context:
 * each change to an enumerable context is written straight into that control's ItemsSource.
 */
using GALVENO.UI.Common;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyneLin.WsBase.Protocol
{
	/// <summary>
	/// Interaction logic for LoadUniformOnBeamDataControl.xaml
	/// </summary>
	public partial class LoadUniformOnBeamDataControl : Section
	{
		public LoadUniformOnBeamDataControl()
		{
			this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// Null or non-enumerable contexts leave ItemsSource as it was, so earlier items are
			// not cleared.
			if (this.DataContext is IEnumerable)
			{
				this.PresentationControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as LoadUniformOnBeamDataControl).SetItemsSource();
		}
	}
}
