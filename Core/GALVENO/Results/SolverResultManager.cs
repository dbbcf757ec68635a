using System.Collections.Generic;
using AnalysisModel;
using CI.StructModel;
using GALVENO.Services.Common;

namespace GALVENO.Results
{
  public class SolverResultManager : ISolverResultManager
  {
    private readonly Dictionary<TypeResults, IResultsLocation> locations = new Dictionary<TypeResults, IResultsLocation>();

    public IAnalysisModelDescriptor Descriptor { get; set; }

    public IAnalysisModel AnalysisModel { get; set; }

    public void RegistreResultsLocation(TypeResults type, IResultsLocation location)
    {
      locations[type] = location;
    }

    public IResultsLocation GetResultsLocation(TypeResults type)
    {
      return locations.TryGetValue(type, out IResultsLocation location) ? location : null;
    }

    public IResultsLocation GetReader(TypeResults type)
    {
      return GetResultsLocation(type);
    }

    public IFemResultsProvider GetResultProvider(IServiceInputParam serviceInputParam, TypeResults type)
    {
      return new FemResultsProvider((AnalysisModelK2)(AnalysisModel ?? serviceInputParam.AnalysisModel), serviceInputParam.StructuralModel);
    }
  }
}
