/*
 * Subclasses the WPF DataGrid column header without adding any behavior.
 */
using System.Windows.Controls.Primitives;

namespace SyneLin.Controls
{
	public class DataGridColumnHeader : System.Windows.Controls.Primitives.DataGridColumnHeader
	{
		public DataGridColumnHeader() : base() { }
	}
}
