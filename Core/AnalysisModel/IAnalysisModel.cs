using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// The analysis model that a structural model is turned into and that a solver solves.
  /// </summary>
  public interface IAnalysisModel : IDisposable
  {
    /// <summary>
    /// FEM elements of each structural 1D element, by the element's id.
    /// </summary>
    IDictionary<int, IList<IFemElement1D>> MapStructuralElem1D { get; }

    MeshSetupData MeshSetupData { get; }

    string NameSolverInputFileNoExt { get; }

    void WriteExchangeFile(bool theoriII);

    bool SolverStatus(out ISolverStatus status);

    void DeleteSolverFiles();
  }
}
