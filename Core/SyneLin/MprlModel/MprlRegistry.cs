using System;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// The names under which an element's values are stored in its data contract: "Interface.Property".
  /// </summary>
  public static class MprlRegistry
  {
    public static string PropertyName(Type type, string propertyName)
    {
      return $"{type.Name}.{propertyName}";
    }
  }
}
