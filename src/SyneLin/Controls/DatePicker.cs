/*
 * Subclasses the WPF DatePicker without adding or changing any behavior.
 */
using System.Windows.Controls;

namespace SyneLin.Controls
{
	public class DatePicker : System.Windows.Controls.DatePicker
	{
		public DatePicker() : base() { }
	}
}
