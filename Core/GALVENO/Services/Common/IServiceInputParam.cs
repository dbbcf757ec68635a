using System;
using AnalysisModel;
using CI.StructModel;
using GALVENO.Results;

namespace GALVENO.Services.Common
{
  /// <summary>
  /// What an analysis runs on: the structural model, the folder its files go to, and the analysis
  /// model and results once it has run.
  /// </summary>
  public interface IServiceInputParam : IDisposable
  {
    IStructuralModel StructuralModel { get; set; }

    string StructModelWorkingDirectory { get; }

    IProjectResultManager ProjectResultManager { get; set; }

    IAnalysisModel AnalysisModel { get; set; }

    /// <summary>
    /// Storage of the check results of the analysis, released with it.
    /// </summary>
    IDisposable CheckResultStorage { get; set; }
  }
}
