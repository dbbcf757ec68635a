using CI.ApplicationSettings.PreDesign;
using CI.Mathematics;

namespace CI.Common
{
  /// <summary>
  /// The default sizes of new parts in the units the user rounds to.
  /// </summary>
  public static class DefaultSizeHelper
  {
    /// <summary>The size (m) to the nearest whole inch with imperial rounding, else to the nearest millimetre.</summary>
    public static double GetClosestDefaultSize(double size, PreferredRounding rounding)
      => Rounding.Mround2(size, rounding == PreferredRounding.Imperial ? 0.0254 : 0.001);
  }
}
