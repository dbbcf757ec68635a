using CI.ApplicationSettings.PreDesign;
using CI.Mathematics;

namespace CI.StructModel.Extensions
{
  /// <summary>
  /// Rounding of the model's dimensions to the units the user works in.
  /// </summary>
  public static class Extensions
  {
    /// <summary>The dimension (m), named by its kind, to whole millimetres, or to sixteenths of an inch with imperial rounding; as it is with none.</summary>
    public static double RoundTo(double value, PreferredRounding rounding, string name)
      => rounding == PreferredRounding.None ? value : Rounding.Mround2(value, rounding == PreferredRounding.Imperial ? 0.0254 / 16 : 0.001);
  }
}
