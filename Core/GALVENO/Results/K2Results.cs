using CI.StructModel;

namespace GALVENO.Results
{
  /// <summary>
  /// Results of an analysis by the K2 solver.
  /// </summary>
  public class K2Results : IResultsLocation
  {
    public IAnalysisModelDescriptor AnalysisModelDescriptorData { get; set; }
  }
}
