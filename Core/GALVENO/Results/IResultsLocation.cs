using CI.StructModel;

namespace GALVENO.Results
{
  /// <summary>
  /// Where the results of one analysis are read from.
  /// </summary>
  public interface IResultsLocation
  {
    IAnalysisModelDescriptor AnalysisModelDescriptorData { get; set; }
  }
}
