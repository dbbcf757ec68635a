using System;

namespace SyneLin.Common
{
  /// <summary>
  /// Raised by UrClientComplex when a property value changes.
  /// </summary>
  public delegate void UrClientComplexChangedProperty(object sender, string propName, Type propType, object oldValue, object newValue);
}
