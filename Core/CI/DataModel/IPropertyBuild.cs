using System.Collections.Generic;

namespace CI.DataModel
{
  /// <summary>
  /// An object that names the properties an editor shows for it, in order.
  /// </summary>
  public interface IPropertyBuild
  {
    List<string> PrepareProperty();

    bool Rebuild();
  }
}
