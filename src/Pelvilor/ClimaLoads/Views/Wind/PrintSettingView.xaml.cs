/*
 * Manages a group of print-option checkboxes plus a print-all checkbox that mirrors them.
 * SetVisibityOfItems clears and disables the options that do not apply to the opening module.
 * After that, the print-all handler pushes its state onto the options that are still enabled. The
 * per-option handler recomputes print-all and counts disabled options as satisfied, so disabled
 * options are never needed to tick print-all.
 */
namespace Pelvilor.ClimaLoads.Views.Wind
{
    using System.Windows.Controls;
    using Pelvilor.DataModel;

    public partial class PrintSettingView : UserControl
    {
        public PrintSettingView() : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Wall and WallISO clear and disable options 2, 4, 5 and 9. Roof and RoofISO clear and
        /// disable options 6, 7, 8 and 10. Any other state changes nothing. Nothing here re-enables
        /// an option, so a second call with a different state only adds to the disabled set.
        /// </summary>
        public void SetVisibityOfItems(ViewState openFromModule)
        { 
            if (openFromModule == ViewState.Wall || openFromModule == ViewState.WallISO)
            {
                // Unchecking comes before disabling because both click handlers skip disabled
                // boxes. A box disabled while checked would stay checked, and print-all could not
                // clear it.
                this.printOption2.IsChecked = false;
                this.printOption4.IsChecked = false;
                this.printOption5.IsChecked = false;
                this.printOption9.IsChecked = false;

                this.printOption2.IsEnabled = false;
                this.printOption4.IsEnabled = false;
                this.printOption5.IsEnabled = false;
                this.printOption9.IsEnabled = false;
            }

            if (openFromModule == ViewState.RoofISO || openFromModule == ViewState.Roof)
            {
                this.printOption6.IsChecked = false;
                this.printOption7.IsChecked = false;
                this.printOption8.IsChecked = false;
                this.printOption10.IsChecked = false;
                
                this.printOption6.IsEnabled = false;
                this.printOption7.IsEnabled = false;
                this.printOption8.IsEnabled = false;
                this.printOption10.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies the print-all box's new state onto each enabled option. Disabled options are left
        /// alone, so the ones cleared by SetVisibityOfItems stay unchecked. A null IsChecked
        /// (indeterminate) reads as false and takes the uncheck branch.
        /// </summary>
        private void PrintAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked.GetValueOrDefault())
            {
                if (this.printOption2.IsEnabled)
                {
                    this.printOption2.IsChecked = true;
                }

                if (this.printOption4.IsEnabled)
                {
                    this.printOption4.IsChecked = true;
                }

                if (this.printOption5.IsEnabled)
                {
                    this.printOption5.IsChecked = true;
                }

                if (this.printOption6.IsEnabled)
                {
                    this.printOption6.IsChecked = true;
                }

                if (this.printOption7.IsEnabled)
                {
                    this.printOption7.IsChecked = true;
                }

                if (this.printOption8.IsEnabled)
                {
                    this.printOption8.IsChecked = true;
                }

                if (this.printOption9.IsEnabled)
                {
                    this.printOption9.IsChecked = true;
                }

                if (this.printOption10.IsEnabled)
                {
                    this.printOption10.IsChecked = true;
                }
            }
            else
            {
                if (this.printOption2.IsEnabled)
                {
                    this.printOption2.IsChecked = false;
                }

                if (this.printOption4.IsEnabled)
                {
                    this.printOption4.IsChecked = false;
                }

                if (this.printOption5.IsEnabled)
                {
                    this.printOption5.IsChecked = false;
                }

                if (this.printOption6.IsEnabled)
                {
                    this.printOption6.IsChecked = false;
                }

                if (this.printOption7.IsEnabled)
                {
                    this.printOption7.IsChecked = false;
                }

                if (this.printOption8.IsEnabled)
                {
                    this.printOption8.IsChecked = false;
                }

                if (this.printOption9.IsEnabled)
                {
                    this.printOption9.IsChecked = false;
                }

                if (this.printOption10.IsEnabled)
                {
                    this.printOption10.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Print-all ends up checked only when every option is either checked or disabled. For
        /// example, after SetVisibityOfItems(ViewState.Wall), checking 6, 7, 8 and 10 is enough to
        /// tick print-all, because 2, 4, 5 and 9 are disabled.
        /// </summary>
        private void PrintCheckbox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.printAllCheckBox.IsChecked =
                (this.printOption2.IsChecked.Value || !this.printOption2.IsEnabled)
                && (this.printOption4.IsChecked.Value || !this.printOption4.IsEnabled)
                && (this.printOption5.IsChecked.Value || !this.printOption5.IsEnabled)
                && (this.printOption6.IsChecked.Value || !this.printOption6.IsEnabled)
                && (this.printOption7.IsChecked.Value || !this.printOption7.IsEnabled)
                && (this.printOption8.IsChecked.Value || !this.printOption8.IsEnabled)
                && (this.printOption9.IsChecked.Value || !this.printOption9.IsEnabled)
                && (this.printOption10.IsChecked.Value || !this.printOption10.IsEnabled);
        }
    }
}
