/*
 * Chooses a data template from a WallCladdingType value. WithTrays and Sheeting share the
 * without-cladding template, Suspended has its own, and any other value goes to the base selector.
 * The two templates are supplied through settable properties.
 */
using System.Windows;
using System.Windows.Controls;
using Pelvilor.DataModel;

namespace Pelvilor.Purlins.Views
{
    public class WallCladdingImageTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _withoutCladdingTemplate;

        private DataTemplate _suspendedCladdingTemplate;

        public WallCladdingImageTemplateSelector()
        {
        }

        public DataTemplate WithoutCladdingTemplate
        {
            get { return _withoutCladdingTemplate; }
            set { _withoutCladdingTemplate = value; }
        }

        public DataTemplate SuspendedCladdingTemplate
        {
            get { return _suspendedCladdingTemplate; }
            set { _suspendedCladdingTemplate = value; }
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Unboxing throws for null or for an item that is not a WallCladdingType.
            var selectedPage = (WallCladdingType) item;
            switch (selectedPage)
            {
                case WallCladdingType.WithTrays:
                case WallCladdingType.Sheeting:
                    // Returns null if this property was never set, and then no template is
                    // applied.
                    return _withoutCladdingTemplate;
                case WallCladdingType.Suspended:
                    return _suspendedCladdingTemplate;
                default:
                    // The base DataTemplateSelector returns null here.
                    return base.SelectTemplate(item, container);
            }
        }
    }
}
