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

    /// <summary>The stresses on the welds' throats, by the weld's analysis id (AnalysisModelCreatorOperations.GetProperWeldPlateId) and node: sigma_perp, tau_perp, tau_par (Pa).</summary>
    IDictionary<int, IDictionary<int, float[]>> WeldStresses(IAnalysisModel analysisModel);

    /// <summary>The normal stress of the contact beside the welds, by the weld's analysis id and node: sigma (Pa, compression negative).</summary>
    IDictionary<int, IDictionary<int, float[]>> WeldContactStresses(IAnalysisModel analysisModel);

    /// <summary>The pressure of the shell elements on the foundation under them, by the element's id (node 0): p (Pa, compression positive).</summary>
    IDictionary<int, IDictionary<int, float[]>> FoundationStresses(IAnalysisModel analysisModel);
  }
}
