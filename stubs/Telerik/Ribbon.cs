// Stand-in for Telerik UI for WPF's ribbon (Telerik.Windows.Controls.RadRibbonView and its tabs, groups and
// buttons): a WPF tab control whose tabs hold groups of buttons, with plain WPF looks.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRibbonView : TabControl
    {
    }

    public class RadRibbonTab : TabItem
    {
    }

    public class RadRibbonGroup : ItemsControl
    {
    }

    public class RadRibbonButton : Button
    {
    }
}
