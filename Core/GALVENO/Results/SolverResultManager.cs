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

    public IGeneralResultsReader GetReader(TypeResults type)
    {
      return GetResultsLocation(type) as IGeneralResultsReader;
    }

    /// <summary>
    /// Deletes the solver's result files in the folder (its input and status files stay); a
    /// missing folder has none.
    /// </summary>
    public void DeleteResults(string directory)
    {
      if (string.IsNullOrEmpty(directory) || !System.IO.Directory.Exists(directory))
      {
        return;
      }
      foreach (string file in System.IO.Directory.GetFiles(directory))
      {
        string extension = System.IO.Path.GetExtension(file);
        if (extension != ".nas" && extension != ".xml" && extension != AnalysisModelK2.SolverErrFileExt)
        {
          System.IO.File.Delete(file);
        }
      }
    }

    /// <summary>
    /// The readers read each request from the solver's files and keep nothing of it, so nothing is
    /// left to forget.
    /// </summary>
    public void ClearTemporaryResults()
    {
    }

    public void Dispose()
    {
      locations.Clear();
    }

    public IFemResultsProvider GetResultProvider(IServiceInputParam serviceInputParam, TypeResults type)
    {
      return new FemResultsProvider((AnalysisModelK2)(AnalysisModel ?? serviceInputParam.AnalysisModel), serviceInputParam.StructuralModel);
    }
  }
}
