using System.Collections.Generic;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The components of a cross-section.
  /// </summary>
  public interface ICssComponents
  {
    IList<ICssComponent> Items { get; }

    IList<ICssComponent> Components => Items;

    ICssComponent this[int index] => Items[index];

    int Count => Items.Count;
  }
}
