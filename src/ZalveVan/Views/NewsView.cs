/*
 * Loads the news view and, as its ItemsControl initializes, starts the "Animate" storyboard from
 * the view's resources on that ItemsControl.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for NewsView.xaml
	/// </summary>
	public partial class NewsView : UserControl
	{
		public NewsView()
		{
			this.InitializeComponent();
		}

		private void ItemsControl_Initialized(object sender, EventArgs e)
		{
			((System.Windows.Media.Animation.Storyboard)FindResource("Animate")).Begin(sender as ItemsControl);
		}
	}
}
