using AnalysisModel;
using CI.StructModel;
using GALVENO.Results;

namespace GALVENO.Services.Common
{
  /// <summary>
  /// What an analysis runs on: the structural model, the folder its files go to, and the analysis
  /// model and results once it has run.
  /// </summary>
  public interface IServiceInputParam
  {
    IStructuralModel StructuralModel { get; }

    string StructModelWorkingDirectory { get; }

    IProjectResultManager ProjectResultManager { get; set; }

    IAnalysisModel AnalysisModel { get; set; }
  }
}
