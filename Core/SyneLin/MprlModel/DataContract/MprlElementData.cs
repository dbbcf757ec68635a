using System.Collections.Generic;

namespace SyneLin.MprlModel.DataContract
{
  /// <summary>
  /// An element as its data contract: its name, ids and named values.
  /// </summary>
  public class MprlElementData : MprlElement
  {
    public MprlElementData()
    {
      Data = new List<PropertyDescriptor>();
    }

    public bool IsFromUserTable { get; set; }
    public List<PropertyDescriptor> Data { get; set; }
  }
}
