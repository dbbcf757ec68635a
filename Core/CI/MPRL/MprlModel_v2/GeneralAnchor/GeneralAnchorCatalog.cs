using System.Collections.Generic;
using System.Linq;

namespace CI.MPRL.MprlModel_v2.GeneralAnchor
{
  /// <summary>
  /// A manufacturer's anchor catalogue: its anchors, anchor grades and epoxy grades.
  /// </summary>
  public class GeneralAnchorCatalog
  {
    public GeneralAnchorCatalog(string manufacturer, string catalogVersion, int documentVersion,
      IEnumerable<EpoxyGradeModel> epoxyGrades, IEnumerable<AnchorGradeModel> anchorGrades, IEnumerable<AnchorModel> anchors)
    {
      Manufacturer = manufacturer;
      CatalogVersion = catalogVersion;
      DocumentVersion = documentVersion;
      EpoxyGrades = epoxyGrades.ToList();
      AnchorGrades = anchorGrades.ToList();
      Anchors = anchors.ToList();
    }

    public string Manufacturer { get; }

    public string CatalogVersion { get; }

    public int DocumentVersion { get; }

    public IReadOnlyList<EpoxyGradeModel> EpoxyGrades { get; }

    public IReadOnlyList<AnchorGradeModel> AnchorGrades { get; }

    public IReadOnlyList<AnchorModel> Anchors { get; }
  }
}
