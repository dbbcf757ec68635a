/*
 * Mirrors WindDownLoadImage: each DataContext change and this view's ImageRectangle go to a new
 * CantileverImageLayout.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Markup;
using Instances;

namespace Pelvilor.Purlins.Views.Cantilever.Image;

public partial class WindUpliftImage
{
    public WindUpliftImage()
    {
        // Loads the XAML and assigns ImageRectangle, which the handler below needs.
        InitializeComponent();
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        new CantileverImageLayout().ApplyColumnLayout(e, ImageRectangle);
    }
}
