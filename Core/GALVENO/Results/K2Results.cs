using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AnalysisModel;
using CI.StructModel;

namespace GALVENO.Results
{
  /// <summary>
  /// The results of the solver's run in the model's folder. The load factors of its steps stand in
  /// its status file (element LoadFactors, the factors separated by spaces); a run that wrote none
  /// has none.
  /// </summary>
  public class K2Results : IResultsLocation, IGeneralResultsReader
  {
    public IAnalysisModelDescriptor AnalysisModelDescriptorData { get; set; }

    public IResultsSettings ResultSettings { get; set; }

    public double GetLoadFactor(IAnalysisModel analysisModel)
    {
      IList<double> factors = GetLoadFactors(analysisModel);
      return factors.Count > 0 ? factors[factors.Count - 1] : 0.0;
    }

    public IList<double> GetLoadFactors(IAnalysisModel analysisModel)
    {
      string statusFile = analysisModel.NameSolverInputFileNoExt + AnalysisModelK2.SolverErrFileExt;
      if (!File.Exists(statusFile))
      {
        return new List<double>();
      }
      string factors = XElement.Load(statusFile).Element("LoadFactors")?.Value ?? string.Empty;
      return factors.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)
        .Select(f => double.Parse(f, CultureInfo.InvariantCulture)).ToList();
    }
  }
}
