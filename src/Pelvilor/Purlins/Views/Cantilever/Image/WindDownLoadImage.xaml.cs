/*
 * WPF code-behind that passes each DataContext change, with its ImageRectangle element, to a new
 * CantileverImageLayout to apply a column layout.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Markup;
using Instances;

namespace Pelvilor.Purlins.Views.Cantilever.Image;

/// <summary>
/// Interaction logic for WindDownLoadImage.xaml
/// </summary>
public partial class WindDownLoadImage
{
    public WindDownLoadImage()
    {
        InitializeComponent();
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // A fresh layout object is made per change, so no state carries over between calls.
        new CantileverImageLayout().ApplyColumnLayout(e, ImageRectangle);
    }
}
