/*
 * A user control with a bindable, nullable ExpandDirection property named Direction.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Interaction logic for DeflectionArrow.xaml
    /// </summary>
    public partial class DeflectionArrow : UserControl
    {
        public DeflectionArrow()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// When nothing is set, the value is Down. Null can still be assigned explicitly, because
        /// the property type is nullable.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty =
            DependencyProperty.Register(nameof(Direction), typeof(ExpandDirection?), typeof(DeflectionArrow), 
                new PropertyMetadata(ExpandDirection.Down));

        public ExpandDirection? Direction
        {
            get => (ExpandDirection?)GetValue(DirectionProperty);  
            set => SetValue(DirectionProperty, value);
        }
    }
}
