using System;
using AnalysisModel;
using CI.StructModel;
using GALVENO.Results;

namespace GALVENO.Services.Common
{
  public class ServiceInputParam : IServiceInputParam
  {
    public ServiceInputParam(IStructuralModel structuralModel, string structModelWorkingDirectory)
    {
      StructuralModel = structuralModel;
      StructModelWorkingDirectory = structModelWorkingDirectory;
    }

    /// <summary>The containers of the param's structural model.</summary>
    public static CI.DataModel.IContainerStorage Create(IServiceInputParam param)
    {
      return param.StructuralModel.ContainerStorage;
    }

    public IStructuralModel StructuralModel { get; set; }

    public string StructModelWorkingDirectory { get; }

    public IProjectResultManager ProjectResultManager { get; set; }

    public IAnalysisModel AnalysisModel { get; set; }

    public IDisposable CheckResultStorage { get; set; }

    public void Dispose()
    {
      ProjectResultManager?.Dispose();
      CheckResultStorage?.Dispose();
      AnalysisModel?.Dispose();
      StructuralModel?.Dispose();
    }
  }
}
