using System;

namespace CI.DataModel
{
  /// <summary>
  /// Marks of a library item.
  /// </summary>
  [Flags]
  public enum LibraryItemFlags
  {
    None = 0
  }
}
