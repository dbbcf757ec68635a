/*
 * Shows an editor for the element held in DataElement by asking PropertyPresenterFactory for a
 * control matching the element's runtime type, then placing it as Content with that element as its
 * DataContext. Only a change of DataElement triggers this, so the factory has to be set before the
 * element; setting the factory afterwards leaves the panel unchanged until DataElement changes
 * again.
 */
using GALVENO.UI.Common;
using SyneLin.MprlClient.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.MprlClient.View
{
    /// <summary>
    /// Interaction logic for PropertyViewControl.xaml
    /// </summary>
    public partial class PropertyViewControl : UserControl
    {
        public PropertyViewControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// MprlElement takes precedence over Element: when MprlElement is set but no view matches
        /// its type, Element is not tried and the panel is cleared.
        /// </summary>
        private void OnDataElementChanged(ElementVM elementVM)
        {
            if (elementVM != null)
            {
                if (elementVM.MprlElement != null)
                {
                    Control control = PropertyPresenterFactory?.Resolve(elementVM.MprlElement.GetType());
                    if (control != null)
                    {
                        Content = control;
                        control.DataContext = elementVM.MprlElement;
                        return;
                    }
                }
                else if (elementVM.Element != null)
                {
                    Control control = PropertyPresenterFactory?.Resolve(elementVM.Element.GetType());
                    if (control != null)
                    {
                        Content = control;
                        control.DataContext = elementVM.Element;
                        return;
                    }
                }
            }

            // Reached for a null element, both fields null, no factory or an unlisted type, so a
            // previous editor never stays on screen for the new element.
            Content = null;
        }

        private static void OnDataElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not PropertyViewControl control)
            {
                return;
            }

            // A new value that is not an ElementVM becomes null through the as cast and clears the
            // panel.
            control.OnDataElementChanged(e.NewValue as ElementVM);
        }

        public ElementVM DataElement
        {
            get { return (ElementVM)GetValue(DataElementProperty); }
            set { SetValue(DataElementProperty, value); }
        }

        public static readonly DependencyProperty DataElementProperty =
            DependencyProperty.Register(nameof(DataElement), typeof(ElementVM), typeof(PropertyViewControl),
                new PropertyMetadata(OnDataElementChanged));

        public IPropertyPresenterFactory PropertyPresenterFactory
        {
            get => (IPropertyPresenterFactory)GetValue(PropertyPresenterFactoryProperty);
            set { SetValue(PropertyPresenterFactoryProperty, value); }
        }

        /// <summary>
        /// Registered without a change callback, so replacing only the factory does not rebuild
        /// Content.
        /// </summary>
        public static readonly DependencyProperty PropertyPresenterFactoryProperty =
            DependencyProperty.Register(nameof(PropertyPresenterFactory), typeof(IPropertyPresenterFactory),
                typeof(PropertyViewControl));
    }
}
