/*
 * Code-behind for a user control whose list double-click walks up the visual tree and closes each
 * hosting dialog with a true result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Prism.Interactivity.InteractionRequest;

namespace Pelvilor.Common.Combinations
{
    /// <summary>
    /// Interaction logic for CombinationTemplateView.xaml
    /// </summary>
    public partial class CombinationTemplateView : UserControl
    {
        public CombinationTemplateView()
        {
            InitializeComponent();
        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(this);

            // The loop keeps climbing after a match, so every DialogWindow ancestor is closed; if
            // there is none, the double-click does nothing.
            while (parent != null)
            {
                if (parent is DialogWindow)
                {
                    (parent as DialogWindow).DialogResult = true;
                    (parent as DialogWindow).Close();
                }                

                parent = VisualTreeHelper.GetParent(parent);
            }
        }
    }
}
