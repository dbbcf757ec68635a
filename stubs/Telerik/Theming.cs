// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the theme, palette and localization
// settings the program sets. The themes restyle nothing here; the controls keep plain WPF looks.
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.GridView")]

namespace Telerik.Windows.Controls
{
    /// <summary>A theme that <see cref="StyleManager.ApplicationTheme"/> can hold.</summary>
    public abstract class Theme
    {
    }

    /// <summary>The Windows 8 theme, coloured by <see cref="Windows8Palette"/>.</summary>
    public class Windows8Theme : Theme
    {
    }

    /// <summary>Holds the theme that all the Telerik controls of the application take.</summary>
    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }

    /// <summary>The colours of <see cref="Windows8Theme"/>, one palette for the whole application.</summary>
    public sealed class Windows8Palette
    {
        public static Windows8Palette Palette { get; } = new Windows8Palette();

        public Color MainColor { get; set; }
        public Color AccentColor { get; set; }
        public Color BasicColor { get; set; }
        public Color StrongColor { get; set; }
        public Color MarkerColor { get; set; }
        public Color ValidationColor { get; set; }
    }

    /// <summary>
    /// Gives the texts the controls show, by key. The application sets its own <see cref="Manager"/>
    /// and overrides <see cref="GetStringOverride"/>; this stand-in has no built-in texts, so the
    /// base lookup finds none.
    /// </summary>
    public class LocalizationManager
    {
        public static LocalizationManager Manager { get; set; } = new LocalizationManager();

        public virtual string GetStringOverride(string key)
        {
            return null;
        }
    }

    public static class VisualTreeExtensions
    {
        /// <summary>The nearest ancestor of type T in the visual (or else logical) tree, or null.</summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = element;
            if (parent == null)
            {
                return null;
            }

            do
            {
                parent = parent is Visual ? VisualTreeHelper.GetParent(parent) ?? LogicalTreeHelper.GetParent(parent) : LogicalTreeHelper.GetParent(parent);
            }
            while (parent != null && !(parent is T));

            return (T)parent;
        }
    }
}
