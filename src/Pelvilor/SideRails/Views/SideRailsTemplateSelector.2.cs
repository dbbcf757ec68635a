using System.Windows;
using System.Windows.Controls;
using Pelvilor.DataModel;

namespace Pelvilor.SideRails.Views
{
    // https://msdn.microsoft.com/en-us/library/system.windows.controls.datatemplateselector.aspx
    public class SideRailsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ButtTemplateExt { get; set; }        

        public DataTemplate SleevedTemplateExt { get; set; }

        public DataTemplate HebTemplateExt { get; set; }        

        /// <summary>
        /// Picks the extended template for the system type. The item must be an TalvedexSystem; the
        /// cast throws for null or any other type.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var system = (TalvedexSystem)item;
            switch (system)
            {
                case TalvedexSystem.Butt:
                    return ButtTemplateExt;

                case TalvedexSystem.Sleeved:
                    return SleevedTemplateExt;                    

                case TalvedexSystem.Heb:
                    return HebTemplateExt;

                // Unlisted values fall back to the base selector.
                default:
                    return base.SelectTemplate(item, container);
            }
        }
    }
}
