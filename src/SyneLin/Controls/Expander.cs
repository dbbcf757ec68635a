/*
 * Subclasses the WPF Expander without adding or changing any behavior.
 */
using System.Windows.Controls;

namespace SyneLin.Controls
{
	public class Expander : System.Windows.Controls.Expander
	{
		public Expander() : base() { }
	}
}
