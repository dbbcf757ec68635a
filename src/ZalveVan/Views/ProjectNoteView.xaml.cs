/*
 * Code-behind for a note view control, which builds its XAML content and supplies a formatted
 * warning text.
 */
using System.Windows.Controls;
using ZalveVan.Properties;

namespace ZalveVan.Views;

/// <summary>
/// Interaction logic for ProjectNoteView.xaml
/// </summary>
public partial class ProjectNoteView : UserControl
{
    public ProjectNoteView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Formats the resource text with 60 filled into its placeholder, and rebuilds it on every
    /// read.
    /// </summary>
    public static string MaxNoteLengthWarning => string.Format(ZalveVan.Properties.Resources.MaxNoteLengthWarning, 60);
}
