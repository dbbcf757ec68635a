using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelvilor.Common
{
    /// <summary>
    /// Class handlers the program's start registers for every TextBox: the whole text is selected
    /// when the box gets the focus, so typing replaces it.
    /// </summary>
    public static class TextBoxProperties
    {
        public static void OnKeyboardFocusSelectText(object sender, KeyboardFocusChangedEventArgs e)
        {
            (sender as TextBox)?.SelectAll();
        }

        public static void OnMouseFocusSelectText(object sender, RoutedEventArgs e)
        {
            (sender as TextBox)?.SelectAll();
        }
    }
}
