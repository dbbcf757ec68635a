/*
 * Pairs a converter that shows a warning once a note's length passes 60 with the localized warning
 * text, which is formatted with the same limit.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZalveVan.Views
{
    public class NoteWarningVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a boxed int; any other type makes this cast throw.
            int length = (int)value;

            // Hidden keeps the warning's space in the layout. A length of 60 stays hidden; 61
            // shows the warning.
            return length > 60 ? Visibility.Visible :  Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public partial class ProjectNoteView : UserControl
    {
        public ProjectNoteView()
        {
            InitializeComponent();
        }

        public static string MaxNoteLengthWarning => string.Format(Localization.projectNote_maxLengthWarning, 60);
    }
}
