using System.Collections.Generic;

namespace SyneLin.WsLibCssService.LibraryEntities
{
  /// <summary>
  /// The member of the repository that its maps use and its file lacks.
  /// </summary>
  public partial class WsLibEntityRepository
  {
    /// <summary>
    /// The standard grips the bolt assemblies' bolts are chosen for, handed in by the program that
    /// opens the repository (none: each bolt keeps its own grip).
    /// </summary>
    public IList<double> SSNBoltGrips { get; set; } = new List<double>();
  }
}
