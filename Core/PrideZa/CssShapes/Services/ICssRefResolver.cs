using PrideZa.CssData.Data;

namespace PrideZa.CssShapes.Services
{
  /// <summary>
  /// Finds what a cross-section's reference points at.
  /// </summary>
  public interface ICssRefResolver
  {
    /// <summary>
    /// The name of the library element or the user's section referred to; null when there is none.
    /// </summary>
    string GetName(CssRef cssRef);
  }
}
