/*
 * Code-behind for a WPF user control. It applies a Telerik Windows8 theme and palette, then
 * forwards delete, copy and add button clicks to the LoadForcesViewModelBase held in its
 * DataContext. Two value converters in the same file prefix a bound value with a localized short
 * label, one for forces and one for distributed loads.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using MyToolkit.Model;
using Telerik.Windows.Controls;

namespace Pelvilor.Common.LoadForces
{
    using System;
    using Pelvilor.Resources.Properties;

    public partial class LoadForcesView : UserControl
    {
        public LoadForcesView()
        {
            // The theme and palette are static, so this changes them for every Telerik control in
            // the application, not only this one. They are set before InitializeComponent so that
            // the controls it creates use them.
            StyleManager.ApplicationTheme = new Windows8Theme();
            Windows8Palette.Palette.MainColor = Colors.White;
            // FindResource runs before this control's own XAML is loaded, so AccentColor must be
            // found higher up, such as in application resources. A missing key throws, and a
            // resource that is not a Color fails the cast.
            Windows8Palette.Palette.AccentColor = (System.Windows.Media.Color)this.FindResource("AccentColor");
            Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;
            Windows8Palette.Palette.StrongColor = Colors.Black;
            Windows8Palette.Palette.MarkerColor = Colors.Black;
            Windows8Palette.Palette.ValidationColor = Colors.Red;
            InitializeComponent();
        }

        private void RadButton_ClickDelete(object sender, RoutedEventArgs e)
        {
            // The as cast yields null for any other DataContext, and the call then throws
            // NullReferenceException. The base methods throw NotImplementedException, so the
            // DataContext has to be a subclass that overrides them.
            var model = this.DataContext as LoadForcesViewModelBase;
            model.OnClickDelete();
        }

        private void RadButton_ClickCopy(object sender, RoutedEventArgs e)
        {
            var model = this.DataContext as LoadForcesViewModelBase;
            model.OnClickCopy();
        }

        private void RadButton_ClickAddCombination(object sender, RoutedEventArgs e)
        {
            var model = this.DataContext as LoadForcesViewModelBase;
            model.OnClickAdd();
        }
    }

    public class ForceNameConverter : IValueConverter
    {
        public ForceNameConverter()
        {
            // The prefix is read once here, so the shared Instance keeps the text of the culture
            // that was active when it was created.
            prefix = Resources.ForceShort;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Appends the value's text to the prefix: with prefix P and value 2 this gives P2, and
            // a null value gives the prefix alone.
            return $"{prefix}{value}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private readonly string prefix;
        /// <summary>
        /// Static initializers run in textual order while instance is still null, so Instance
        /// receives one new converter shared by everyone who uses Instance.
        /// </summary>
        public static IValueConverter Instance = instance ?? (instance = new ForceNameConverter());
        private static IValueConverter instance;
    }


    public class DistrNameConverter : IValueConverter
    {
        public DistrNameConverter()
        {
            // Same single-instance pattern and prefixing as ForceNameConverter, but with the
            // distributed-load label.
            prefix = Resources.DistributedShort;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return $"{prefix}{value}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private readonly string prefix;
        public static IValueConverter Instance = instance ?? (instance = new DistrNameConverter());
        private static IValueConverter instance;
    }
}
