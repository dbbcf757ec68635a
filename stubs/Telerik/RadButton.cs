// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): RadButton as a plain WPF Button.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }
}
