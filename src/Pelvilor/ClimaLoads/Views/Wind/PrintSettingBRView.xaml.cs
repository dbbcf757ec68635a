/*
 * Code-behind for a print-options panel. Its item checkboxes form two groups, First/Third/Fourth
 * and Fifth/Sixth/Seventh, alongside a print-all checkbox. SetVisibityOfItems clears and disables
 * one group, depending on the module the panel was opened from. PrintAll_Click pushes the
 * print-all state onto every enabled item, and PrintCheckbox_Click recomputes print-all from the
 * enabled items, so the master box and the items stay in step. Both handlers skip disabled boxes,
 * so calling SetVisibityOfItems first keeps an excluded group unchecked.
 */
using System.Windows.Controls;
using Pelvilor.DataModel;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Логика взаимодействия для PrintSettingBRView.xaml
    /// </summary>
    public partial class PrintSettingBRView : UserControl
    {
        public PrintSettingBRView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nothing here sets IsEnabled back to true, so a second call with a different state adds
        /// to the disabled set rather than replacing it; states other than the four tested change
        /// nothing.
        /// </summary>
        public void SetVisibityOfItems(ViewState openFromModule)
        {
            if (openFromModule == ViewState.WindLaser || openFromModule == ViewState.WindDynamic)
            {
                FirstItemCheckBox.IsChecked = false;
                ThirdItemCheckBox.IsChecked = false;
                FourthItemCheckBox.IsChecked = false;

                FirstItemCheckBox.IsEnabled = false;
                ThirdItemCheckBox.IsEnabled = false;
                FourthItemCheckBox.IsEnabled = false;
            }

            if (openFromModule == ViewState.VerticalStatic || openFromModule == ViewState.Horizontal)
            {
                FifthItemCheckBox.IsChecked = false;
                SixthItemCheckBox.IsChecked = false;
                SeventhItemCheckBox.IsChecked = false;

                FifthItemCheckBox.IsEnabled = false;
                SixthItemCheckBox.IsEnabled = false;
                SeventhItemCheckBox.IsEnabled = false;
            }
        }

        private void PrintAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            // GetValueOrDefault reads an indeterminate (null) state as false, which takes the
            // clearing branch.
            bool isCheckBoxChecked = checkBox.IsChecked.GetValueOrDefault();

            if (isCheckBoxChecked)
            {
                // Only enabled boxes are touched, so a group disabled by SetVisibityOfItems stays
                // unchecked.
                if (FirstItemCheckBox.IsEnabled) { FirstItemCheckBox.IsChecked = true; }
                if (ThirdItemCheckBox.IsEnabled) { ThirdItemCheckBox.IsChecked = true; }
                if (FourthItemCheckBox.IsEnabled) { FourthItemCheckBox.IsChecked = true; }

                if (FifthItemCheckBox.IsEnabled) { FifthItemCheckBox.IsChecked = true; }
                if (SixthItemCheckBox.IsEnabled) { SixthItemCheckBox.IsChecked = true; }
                if (SeventhItemCheckBox.IsEnabled) { SeventhItemCheckBox.IsChecked = true; }
            }
            else
            {
                if (FirstItemCheckBox.IsEnabled) { FirstItemCheckBox.IsChecked = false; }
                if (ThirdItemCheckBox.IsEnabled) { ThirdItemCheckBox.IsChecked = false; }
                if (FourthItemCheckBox.IsEnabled) { FourthItemCheckBox.IsChecked = false; }

                if (FifthItemCheckBox.IsEnabled) { FifthItemCheckBox.IsChecked = false; }
                if (SixthItemCheckBox.IsEnabled) { SixthItemCheckBox.IsChecked = false; }
                if (SeventhItemCheckBox.IsEnabled) { SeventhItemCheckBox.IsChecked = false; }
            }
        }

        private void PrintCheckbox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A disabled box counts as satisfied, so when the panel is opened from WindDynamic
            // only Fifth, Sixth and Seventh decide the result.
            var isWindCheckBoxesChecked = (FirstItemCheckBox.IsChecked.Value  || !FirstItemCheckBox.IsEnabled) &&
                                          (ThirdItemCheckBox.IsChecked.Value  || !ThirdItemCheckBox.IsEnabled) &&
                                          (FourthItemCheckBox.IsChecked.Value|| !FourthItemCheckBox.IsEnabled);

            var isCLadingCheckBoxesChecked = (FifthItemCheckBox.IsChecked.Value || !FifthItemCheckBox.IsEnabled) &&
                                             (SixthItemCheckBox.IsChecked.Value || !SixthItemCheckBox.IsEnabled) &&
                                             (SeventhItemCheckBox.IsChecked.Value  || !SeventhItemCheckBox.IsEnabled);

            var isPrintAllChecked = isWindCheckBoxesChecked && isCLadingCheckBoxesChecked;
            bool isPrintAllCheckBoxChecked = isPrintAllChecked;

            // Unchecks print-all as soon as any enabled item is cleared, and checks it again once
            // the last enabled item is ticked.
            PrintAllCheckBox.IsChecked = isPrintAllCheckBoxChecked;
        }
    }
}
