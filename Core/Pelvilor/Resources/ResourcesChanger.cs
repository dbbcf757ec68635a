using System.Globalization;
using System.Windows;
using System.Windows.Markup;

namespace Pelvilor.Resources
{
    /// <summary>
    /// Shows a view in another culture than the program's (a report's language).
    /// </summary>
    public static class ResourcesChanger
    {
        public static void ChangeCulture(FrameworkElement view, CultureInfo culture) => view.Language = XmlLanguage.GetLanguage(culture.IetfLanguageTag);
    }
}
