using System.Collections.Generic;

namespace SyneLin.WsLibCssService.LibraryEntities
{
  /// <summary>
  /// The library entity repository as its maps see it.
  /// </summary>
  public interface IWsLibEntityRepository
  {
    /// <summary>
    /// The standard grips (clamped thicknesses) that a bolt assembly's bolts are chosen for, in
    /// metres, handed in by the program that opens the repository.
    /// </summary>
    IList<double> SSNBoltGrips { get; }
  }
}
