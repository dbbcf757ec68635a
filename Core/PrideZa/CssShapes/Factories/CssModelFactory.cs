using System;
using PrideZa.CssData.Data;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes.Services;

namespace PrideZa.CssShapes.Factories
{
  /// <summary>
  /// Makes the editors' model of a cross-section record: it goes by the user's name, else by the
  /// name of the section it derives from, else by its shape's default name (in millimetres and
  /// degrees); a name others already take gets the next free number.
  /// </summary>
  public class CssModelFactory
  {
    private static readonly CssStringFormatter Millimetres = new CssStringFormatter(0.001, Math.PI / 180);

    private readonly ICssRefResolver cssRefResolver;

    public CssModelFactory(ICssRefResolver cssRefResolver)
    {
      this.cssRefResolver = cssRefResolver;
    }

    /// <param name="countTaken">How many sections already go by a name (0: it is free).</param>
    public CssModel Create(CssInfo info, Func<string, int> countTaken)
    {
      string name = info.UserName;
      if (string.IsNullOrEmpty(name) && info.Parent != null)
      {
        name = cssRefResolver?.GetName(info.Parent);
      }

      if (string.IsNullOrEmpty(name))
      {
        name = info.Shape.GetDefaultName(Millimetres);
      }

      int taken = countTaken(name);
      return new CssModel(info, taken > 0 ? $"{name} ({taken + 1})" : name);
    }
  }
}
