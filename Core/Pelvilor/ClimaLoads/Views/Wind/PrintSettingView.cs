using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// The wind report's print settings (its XAML is not in the first commit): one check box per
    /// part of the report, read back by WindLoadViewModel.PrintReport.
    /// </summary>
    public class PrintSettingView : UserControl
    {
        public CheckBox printOption2 = new CheckBox(), printOption4 = new CheckBox(), printOption5 = new CheckBox(), printOption6 = new CheckBox(),
            printOption7 = new CheckBox(), printOption8 = new CheckBox(), printOption9 = new CheckBox(), printOption10 = new CheckBox();

        public PrintSettingView()
        {
            var panel = new StackPanel();
            foreach (var box in new[] { printOption6, printOption7, printOption8, printOption10, printOption9, printOption2, printOption4, printOption5 })
            {
                box.IsChecked = true;
                panel.Children.Add(box);
            }
            Content = panel;
        }
    }
}
