using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using CI.StructModel;

namespace GALVENO.Results
{
  /// <summary>
  /// The result managers of a project's analyses, one for each analysis model descriptor.
  /// </summary>
  public class ProjectResultManager : IProjectResultManager
  {
    private readonly string analysisModelDirectory;
    private readonly Func<string, IAnalysisModel> analysisModelFromPath;
    private readonly Func<IAnalysisModelDescriptor, SolverResultManager> createSolverResultManager;
    private readonly List<SolverResultManager> managers = new List<SolverResultManager>();

    public ProjectResultManager(string analysisModelDirectory, Func<string, IAnalysisModel> analysisModelFromPath,
      Func<IAnalysisModelDescriptor, SolverResultManager> createSolverResultManager, IStructuralModel structuralModel)
    {
      this.analysisModelDirectory = analysisModelDirectory;
      this.analysisModelFromPath = analysisModelFromPath;
      this.createSolverResultManager = createSolverResultManager;
      StructuralModel = structuralModel;
    }

    public IStructuralModel StructuralModel { get; }

    public ISolverResultManager GetFirstSolverResultManager()
    {
      if (managers.Count == 0)
      {
        IAnalysisModelDescriptor descriptor = StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;
        if (descriptor != null)
        {
          AddAnalysisModel(descriptor, analysisModelFromPath(Path.Combine(analysisModelDirectory, descriptor.RelativePath)));
        }
      }
      return managers.FirstOrDefault();
    }

    public void AddAnalysisModel(IAnalysisModelDescriptor descriptor, IAnalysisModel analysisModel)
    {
      SolverResultManager manager = managers.FirstOrDefault(m => m.Descriptor == descriptor);
      if (manager == null)
      {
        manager = createSolverResultManager(descriptor);
        manager.Descriptor = descriptor;
        managers.Add(manager);
      }
      manager.AnalysisModel = analysisModel;
    }

    /// <summary>
    /// Drops the result managers of every analysis.
    /// </summary>
    public void DeleteAllResults()
    {
      managers.Clear();
    }

    public void Dispose()
    {
      managers.Clear();
    }
  }
}
