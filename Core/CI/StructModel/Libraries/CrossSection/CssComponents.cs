using System.Collections.Generic;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The components of a cross-section, in their order.
  /// </summary>
  public class CssComponents : ICssComponents
  {
    public IList<ICssComponent> Items { get; } = new List<ICssComponent>();
  }
}
