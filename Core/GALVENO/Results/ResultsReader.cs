using System.Collections.Generic;
using CI.StructModel;

namespace GALVENO.Results
{
  /// <summary>
  /// Stand-in for the reader of another analysis program's results, which talks to that program
  /// (not here): it names the program, and reads nothing.
  /// </summary>
  public class ResultsReader : IGeneralResultsReader
  {
    public SolverType SolverType => SolverType.AxisVM;

    public IResultsSettings ResultSettings { get; set; }

    public double GetLoadFactor(AnalysisModel.IAnalysisModel analysisModel) => 0.0;

    public System.Collections.Generic.IList<double> GetLoadFactors(AnalysisModel.IAnalysisModel analysisModel) => new System.Collections.Generic.List<double>();

    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<int, float[]>> GetBoltForces(AnalysisModel.IAnalysisModel analysisModel) => new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<int, float[]>>();

    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<int, float[]>> PlateStrains(AnalysisModel.IAnalysisModel analysisModel) => new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<int, float[]>>();

    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<int, float[]>> ContactStresses(AnalysisModel.IAnalysisModel analysisModel) => new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<int, float[]>>();

    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<int, float[]>> NodesRotations(AnalysisModel.IAnalysisModel analysisModel) => new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<int, float[]>>();

    public System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<int, float[]>> Reactions(AnalysisModel.IAnalysisModel analysisModel) => new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<int, float[]>>();

    public IDictionary<int, IDictionary<int, float[]>> WeldStresses(AnalysisModel.IAnalysisModel analysisModel) => new Dictionary<int, IDictionary<int, float[]>>();

    public IDictionary<int, IDictionary<int, float[]>> WeldContactStresses(AnalysisModel.IAnalysisModel analysisModel) => new Dictionary<int, IDictionary<int, float[]>>();

    public System.Collections.Generic.IDictionary<int, CI.Geometry3D.IPoint3D> NodesDxyzConnection(AnalysisModel.IAnalysisModel analysisModel, System.Collections.Generic.ICollection<int> nodeIds, int step) => new System.Collections.Generic.Dictionary<int, CI.Geometry3D.IPoint3D>();

    public void GetWeldValueGCS(AnalysisModel.IAnalysisModel analysisModel, System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<int, float[]>> weldValues)
    {
    }
  }
}
