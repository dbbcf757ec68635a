/*
 * A user control that passes its bindable Model property on to a view model kept in its own XAML
 * resources, so that view model follows whatever the parent binds.
 */
using System.Windows;
using System.Windows.Controls;
using Pelvilor.Purlins.ViewModels;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Interaction logic for CantileverImageView.xaml
    /// </summary>
    public partial class CantileverImageView : UserControl
    {
        public CantileverImageView()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register(nameof(Model), typeof(CantileverViewModel), typeof(CantileverImageView), 
                new PropertyMetadata(null, OnModelChanged));

        /// <summary>
        /// Looked up by key on each read, so the XAML must declare a resource named
        /// CantileverImageViewModel.
        /// </summary>
        public CantileverImageViewModel ViewModel => (CantileverImageViewModel) Resources["CantileverImageViewModel"];

        public CantileverViewModel Model
        {
            get => (CantileverViewModel)GetValue(ModelProperty);  
            set => SetValue(ModelProperty, value);
        }

        /// <summary>
        /// Runs on every change of Model. A null value, or one that is not a CantileverViewModel,
        /// clears the view model's Model.
        /// </summary>
        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CantileverImageView) d).ViewModel.Model = e.NewValue as CantileverViewModel;
        }
    }
}
