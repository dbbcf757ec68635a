using System.Collections.Generic;
using ICrossSection = CI.StructModel.Libraries.CrossSection.ICrossSection;
using IMaterial = CI.StructModel.Libraries.Material.IMaterial;
using MaterialType = SyneLin.WsLibCssService.MaterialType;

namespace PrideZa.LibItemsInProjectEditor.Serialization
{
  /// <summary>
  /// Builds the structural model's section of a stored cross-section once its materials are given,
  /// one a slot, in the slots' order.
  /// </summary>
  public interface ICssAssembler
  {
    /// <summary>
    /// The kind of material each slot takes.
    /// </summary>
    IReadOnlyList<MaterialType> MaterialSlotTypes { get; }

    ICrossSection Create(IReadOnlyList<IMaterial> materialSlots);
  }
}
