using System;

namespace SyneLin.MprlModel.Fasteners
{
  /// <summary>
  /// A bolt assembly by the library ids of its bolt, grade, nut and washers.
  /// </summary>
  public interface IBoltAssembly
  {
    Guid SelectedBoltID { get; set; }
    Guid SelectedBoltTableID { get; set; }
    Guid BoltGradeID { get; set; }
    Guid BoltGradeTableID { get; set; }
    Guid SelectedNutID { get; set; }
    Guid SelectedNutTableID { get; set; }
    Guid SelectedWasherID { get; set; }
    Guid SelectedWasherTableID { get; set; }
    bool WasherAtHeat { get; set; }
    bool WasherAtNut { get; set; }
    bool Preloaded { get; set; }
    CI.CountryCode CountryCode { get; set; }
  }
}
