/*
 * Subclasses the WPF DataGrid so that one static switch can turn off virtualization.
 */
using System.Windows.Controls;

namespace SyneLin.Controls
{
	public class DataGrid : System.Windows.Controls.DataGrid
	{
		public static bool DisableVirtualization { get; set; }

		static DataGrid()
		{
			DisableVirtualization = false;
		}

		public DataGrid() : base() {
			// The flag is read only here, so changing it later leaves existing grids unchanged.
			if (DisableVirtualization)
				SetValue(System.Windows.Controls.VirtualizingStackPanel.IsVirtualizingProperty, false);
		}
	}
}
