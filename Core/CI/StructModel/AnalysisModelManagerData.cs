using System.Collections.Generic;

namespace CI.StructModel
{
  /// <summary>
  /// The analyses recorded for a structural model; the last one recorded is the current one.
  /// </summary>
  public class AnalysisModelManagerData
  {
    private readonly List<IAnalysisModelDescriptor> descriptors = new List<IAnalysisModelDescriptor>();

    /// <summary>
    /// The current analysis, null when none is recorded.
    /// </summary>
    public IAnalysisModelDescriptor AnalysisModelDescriptorData => descriptors.Count == 0 ? null : descriptors[descriptors.Count - 1];

    public void AddDescriptor(IAnalysisModelDescriptor descriptor)
    {
      descriptors.Remove(descriptor);
      descriptors.Add(descriptor);
    }

    public void RemoveAllDescriptors()
    {
      descriptors.Clear();
    }
  }
}
