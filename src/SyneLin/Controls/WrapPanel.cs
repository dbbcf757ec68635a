/*
 * Subclasses the WPF WrapPanel without adding or changing any behavior.
 */
using System.Windows.Controls;

namespace SyneLin.Controls
{
	public class WrapPanel : System.Windows.Controls.WrapPanel
	{
		public WrapPanel() : base() { }
	}
}
