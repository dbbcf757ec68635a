/*
 * Maps a TalvedexSystem value to the matching one of three templates set on the selector; any
 * other value falls back to the base selector.
 */
using Pelvilor.DataModel;
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.SideRails.Views
{
  public class SideRailsTemplateSelector : DataTemplateSelector
  {
    public DataTemplate ButtTemplateExt { get; set; }
    public DataTemplate SleevedTemplateExt { get; set; }
    public DataTemplate HebTemplateExt { get; set; }

    /// <summary>
    /// The cast throws if item is null or not an TalvedexSystem.
    /// </summary>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      switch ((TalvedexSystem)item)
      {
        case TalvedexSystem.Butt:
          return ButtTemplateExt;
        case TalvedexSystem.Sleeved:
          return SleevedTemplateExt;
        case TalvedexSystem.Heb:
          return HebTemplateExt;
      }
      // Reached only for TalvedexSystem values other than Butt, Sleeved and Heb; the base
      // DataTemplateSelector returns null.
      return base.SelectTemplate(item, container);
    }
  }
}
