using System.Windows;
using System.Windows.Controls;
using Pelvilor.DataModel;

namespace Pelvilor.Common;

/// <summary>
/// Interaction logic for TalvedexSystemSelectionControl.xaml
/// </summary>
public partial class TalvedexSystemSelectionControl : UserControl
{
    /// <summary>
    /// EnabledSystems has no default value, so it stays null until set or bound; anything reading
    /// it must handle null.
    /// </summary>
    public static readonly DependencyProperty EnabledSystemsProperty = DependencyProperty.Register("EnabledSystems",
        typeof(TalvedexSystem[]), typeof(TalvedexSystemSelectionControl));

    public TalvedexSystem[] EnabledSystems
    {
        get => (TalvedexSystem[])GetValue(EnabledSystemsProperty);
        set => SetValue(EnabledSystemsProperty, value);
    }

    /// <summary>
    /// Selected defaults to TalvedexSystem.Butt and binds two-way by default, so a binding written
    /// without Mode still pushes the user's pick back to its source.
    /// </summary>
    public static readonly DependencyProperty SelectedProperty
        = DependencyProperty.Register("Selected",
                                      typeof(TalvedexSystem),
                                      typeof(TalvedexSystemSelectionControl),
                                      new FrameworkPropertyMetadata(TalvedexSystem.Butt, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                                     );
    public TalvedexSystem Selected
    {
        get => (TalvedexSystem)GetValue(SelectedProperty);
        set => SetValue(SelectedProperty, value);
    }

    public TalvedexSystemSelectionControl()
    {
        InitializeComponent();
    }
}
