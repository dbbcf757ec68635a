/*
 * On load, focuses the first visible editable text box among mainGrid's children and puts the
 * caret after its existing text, so typing appends.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ZalveVan.Views
{
    public partial class ProjectInfoView : UserControl
    {
        public ProjectInfoView()
        {
            InitializeComponent();

            // Focus the first visible editable text box.
            Loaded += OnLoaded;
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Only direct children of mainGrid are searched, in child order. Nested boxes are not
            // found, and nothing happens if none qualifies.
            var firstElement = mainGrid.Children
                .OfType<UIElement>()
                .FirstOrDefault(el => el.IsEditableTextBox() && el.IsVisible);

            if (firstElement != null)
            {
                firstElement.Focus();

                var firstTextBox = firstElement as TextBox;
                if (firstTextBox != null)
                {
                    firstTextBox.CaretIndex = firstTextBox.Text.Length;
                }
            }
        }
    }
}
