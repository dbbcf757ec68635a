/*
 * Subclasses the WPF TabControl without adding or changing any behavior.
 */
using System.Windows.Controls;

namespace SyneLin.Controls
{
	public class TabControl : System.Windows.Controls.TabControl
	{
		public TabControl() : base() { }
	}
}
