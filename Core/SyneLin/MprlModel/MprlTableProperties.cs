using System.Collections.Generic;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// The properties of a library table (its name, id, kind, code ...) as named values.
  /// </summary>
  public class MprlTableProperties
  {
    public IList<PropertyDescriptor> Properties { get; } = new List<PropertyDescriptor>();
  }
}
