/*
 * Wraps a cross-section with an integer id and caches its bounding box. The centre of gravity is
 * taken as the box midpoint.
 */
using CI.StructModel.Libraries.Material;
using System.Windows;
using CI.StructModel.Libraries.CrossSection;

namespace PrideZa.OpenModelLink
{
  internal class CssDescriptor
  {
    internal CssDescriptor(int id, CI.StructModel.Libraries.CrossSection.ICrossSection css)
    {
      IdeaId = id;
      IdeaCss = css;
      Bounds = css.Bounds;
      // For example, Left 0, Width 200, Top 0 and Height 300 give (100, 150).
      CenterOfGravity = new Vector(Bounds.Left + Bounds.Width * 0.5, Bounds.Top + Bounds.Height * 0.5);
    }
    internal int IdeaId { get; set; }
    internal ICrossSection IdeaCss { get; set; }
    internal Rect Bounds { get; set; }
    internal Vector CenterOfGravity { get; set; }
  }
}
