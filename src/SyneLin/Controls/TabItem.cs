/*
 * Subclasses the WPF TabItem without adding or changing any behavior.
 */
using System.Windows.Controls;

namespace SyneLin.Controls
{
	public class TabItem : System.Windows.Controls.TabItem
	{
		public TabItem() : base() { }
	}
}
