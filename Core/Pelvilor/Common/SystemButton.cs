using System.Windows.Controls;

namespace Pelvilor.Common
{
    /// <summary>
    /// Base of the window's caption buttons (minimize, close): a button that each subclass styles
    /// by its own key and whose click acts on the hosting window.
    /// </summary>
    public class SystemButton : Button
    {
    }
}
