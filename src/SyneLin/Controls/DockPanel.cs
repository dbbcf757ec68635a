/*
 * Subclasses the WPF DockPanel without adding or changing any behavior.
 */
using System.Windows.Controls;

namespace SyneLin.Controls
{
	public class DockPanel : System.Windows.Controls.DockPanel
	{
		public DockPanel() : base() { }
	}
}
