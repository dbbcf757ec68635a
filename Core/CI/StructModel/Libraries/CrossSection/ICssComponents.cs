using System.Collections.Generic;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The components of a cross-section.
  /// </summary>
  public interface ICssComponents
  {
    IList<ICssComponent> Items { get; }
  }
}
