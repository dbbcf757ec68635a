using System;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// An element of the library: a material, cross-section, bolt, nut, washer ...
  /// </summary>
  public interface IMprlElement
  {
    string Name { get; set; }
    Guid DatabaseTableUniqueId { get; set; }
    Guid UniqueElementId { get; set; }

    void RaisePropertyChanged(string name);
  }
}
