/*
 * RecentFilesView only loads its XAML. RowStyleSelector gives each grid row a new Style based on
 * the application's "GridViewRowStyle" resource. Only the row holding the grid's first item also
 * gets its details shown.
 */
namespace ZalveVan.Views
{
	using System;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for RecentFilesView.xaml
	/// </summary>
	public partial class RecentFilesView : UserControl
	{
		public RecentFilesView()
		{
			InitializeComponent();
		}
	}

	public class RowStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // The container is cast to GridViewRow, and its item's index in the grid's Items is
            // checked. Index 0 gets details shown, while index 3 gets the plain base style.
            if (((Telerik.Windows.Controls.GridView.GridViewRow)container).GridViewDataControl.Items.IndexOf(item) == 0)
            {
                Style myStyle = new Style(typeof(Telerik.Windows.Controls.GridView.GridViewRow), null);
                myStyle.BasedOn = (Style)Application.Current.Resources["GridViewRowStyle"];
                myStyle.Setters.Add(new Setter(Telerik.Windows.Controls.GridView.GridViewRow.DetailsVisibilityProperty, Visibility.Visible));
                return myStyle;
            }
            Style myStyle2 = new Style(typeof(Telerik.Windows.Controls.GridView.GridViewRow), null);
            myStyle2.BasedOn = (Style)Application.Current.Resources["GridViewRowStyle"];
            return myStyle2;
        }
    }
}
