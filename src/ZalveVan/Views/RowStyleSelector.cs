/*
 * Styles grid rows so that the first item's row opens with its details showing. Every row gets a
 * style based on the application-level grid row style.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ZalveVan.Views
{
	public class RowStyleSelector : StyleSelector
	{
		public override Style SelectStyle(object item, DependencyObject container)
		{
			// The container must be a GridViewRow, or the cast throws.
			var gridViewRow = (GridViewRow)container;

			//if this is the first row - make detail visible
			if (gridViewRow.GridViewDataControl.Items.IndexOf(item) == 0)
			{
				// A new style is built on every call. The base resource must exist in application
				// resources.
				var style = new Style(typeof(GridViewRow))
				{
					BasedOn = (Style)Application.Current.Resources["GridViewRowStyle"]
				};

				Setter setter = new Setter(GridViewRow.DetailsVisibilityProperty, Visibility.Visible);
				style.Setters.Add(setter);
				return style;
			}

			return new Style(typeof(GridViewRow))
			{
				BasedOn = (Style)Application.Current.Resources["GridViewRowStyle"]
			};
		}
	}
}
