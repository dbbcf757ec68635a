using System.Collections.Generic;
using AnalysisModel;

namespace GALVENO.Results
{
  /// <summary>
  /// Reads a solver's results of an analysis model, with the settings they are read with.
  /// </summary>
  public interface IGeneralResultsReader
  {
    IResultsSettings ResultSettings { get; set; }

    /// <summary>The factor of the load the analysis reached (its last step's).</summary>
    double GetLoadFactor(IAnalysisModel analysisModel);

    /// <summary>The load factors of the analysis' steps, in order.</summary>
    IList<double> GetLoadFactors(IAnalysisModel analysisModel);
  }
}
