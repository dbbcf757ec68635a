/*
 * Defines a MainLayout subclass whose look comes from a style. It exposes a country code, an item
 * command and an items source as dependency properties, so a template and bindings can supply and
 * read them. The static constructor points its default style key at this type, so WPF applies the
 * style keyed to ModuleSelectionLayout from the theme resources instead of the MainLayout style.
 */
#nullable enable
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelvilor.DataModel;

namespace Pelvilor.Common.Views
{
    public class ModuleSelectionLayout : MainLayout
    {
        public static readonly DependencyProperty CountryCodeProperty =
            DependencyProperty.Register(nameof(CountryCode), typeof(CountryCode), typeof(ModuleSelectionLayout), new PropertyMetadata());

        /// <summary>
        /// ItemCommand and ItemsSource default to null until they are bound or set.
        /// </summary>
        public static readonly DependencyProperty ItemCommandProperty =
            DependencyProperty.Register(nameof(ItemCommand), typeof(ICommand), typeof(ModuleSelectionLayout), new PropertyMetadata(null));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(ModuleSelectionLayout), new PropertyMetadata(null));

        public CountryCode CountryCode
        {
            get { return (CountryCode)GetValue(CountryCodeProperty); }
            set { SetValue(CountryCodeProperty, value); }
        }

        static ModuleSelectionLayout()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ModuleSelectionLayout), new FrameworkPropertyMetadata(typeof(ModuleSelectionLayout)));
        }

        public ICommand ItemCommand
        {
            get => (ICommand)GetValue(ItemCommandProperty);
            set => SetValue(ItemCommandProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
    }
}
