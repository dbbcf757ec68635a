// Stand-in for the Prism package (Prism.Wpf): Prism.Mvvm's ViewModelLocator, which gives a view the view
// model named after it, built by the container.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using CommonServiceLocator;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

        public static bool GetAutoWireViewModel(DependencyObject element) => (bool)element.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject element, bool value) => element.SetValue(AutoWireViewModelProperty, value);

        /// <summary>
        /// X.Views.NameView and X.Views.Name get X.ViewModels.NameViewModel, resolved through the service
        /// locator, as their DataContext.
        /// </summary>
        private static void OnAutoWireViewModelChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            if (element is FrameworkElement view && (bool)e.NewValue && !DesignerProperties.GetIsInDesignMode(view))
            {
                Type viewType = view.GetType();
                string name = viewType.FullName.Replace(".Views.", ".ViewModels.");
                Type viewModelType = viewType.Assembly.GetType(name + (name.EndsWith("View", StringComparison.Ordinal) ? "Model" : "ViewModel"), throwOnError: true);
                view.DataContext = ServiceLocator.Current.GetInstance(viewModelType);
            }
        }
    }
}
