using System;
using System.Linq;
using System.Reflection;
using CI.DataModel;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The cross-sections along a tapered span.
  /// </summary>
  public static class TaperedCrossSection
  {
    /// <summary>
    /// The section at a ratio of the way from the start section to the end one (0 the start, 1 the
    /// end): a section of the start's kind whose dimensions, and its components' shapes', are
    /// taken in a straight line between the two; what is no dimension (kind, materials, names) is
    /// the start's. Named: the section gets a name of its own, from the two sections' names and
    /// the ratio. Throws ArgumentException where the two are not of one kind with components of
    /// one shape each.
    /// </summary>
    public static ICrossSection Interpolate(ICrossSection start, ICrossSection end, bool named, double ratio)
    {
      if (start == null || end == null || start.GetType() != end.GetType() || !(start is CrossSection)
        || start.Components.Items.Count != end.Components.Items.Count
        || start.Components.Items.Where((c, i) => c.Geometry?.GetType() != end.Components.Items[i].Geometry?.GetType()).Any())
      {
        throw new ArgumentException("The tapered span's cross-sections are not of one kind and shape.");
      }

      var css = (CrossSection)Between(start, end, ratio);
      for (int i = 0; i < start.Components.Items.Count; i++)
      {
        ICssComponent a = start.Components.Items[i];
        object geometry = a.Geometry == null ? null : Between(a.Geometry, end.Components.Items[i].Geometry, ratio);
        css.Components.Items.Add(new CssComponent((Geometry2D.IRegion2D)geometry, a.Material) { Id = a.Id, Name = a.Name });
      }

      if (named)
      {
        css.Name = $"{start.Name} - {end.Name} ({ratio:0.###})";
      }

      return css;
    }

    /// <summary>
    /// A new object of the start's type: its writable doubles between the two objects' values, its
    /// other writable values the start's (not the characteristics, which the new shapes give).
    /// </summary>
    private static object Between(object start, object end, double ratio)
    {
      object result = Activator.CreateInstance(start.GetType());
      foreach (PropertyInfo property in start.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
        if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0 || property.Name == nameof(ICrossSection.CssCharact) || property.Name == nameof(IModelItem.Id))
        {
          continue;
        }

        object value = property.GetValue(start);
        if (value is double a)
        {
          value = a + ((double)property.GetValue(end) - a) * ratio;
        }

        property.SetValue(result, value);
      }

      return result;
    }
  }
}
