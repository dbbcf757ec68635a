/*
 * A window whose data context is the object passed to its constructor.
 */
using System.Windows;

namespace Pelvilor.Common
{
    public class PopupWindow : Window 
    {
        public PopupWindow(object content)
        {
            DataContext = content;
        }
    }
}
