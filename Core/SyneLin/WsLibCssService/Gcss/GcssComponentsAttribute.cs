using System.Collections.Generic;

namespace SyneLin.WsLibCssService.Gcss
{
  /// <summary>
  /// The attribute of a general cross-section that keeps what it was built of: its components by
  /// id, and its stress points.
  /// </summary>
  public class GcssComponentsAttribute
  {
    public Dictionary<int, ICssComponentDataItem> Components { get; set; } = new Dictionary<int, ICssComponentDataItem>();

    public List<IGcssFibre> Fibres { get; set; } = new List<IGcssFibre>();
  }
}
