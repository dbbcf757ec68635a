using System;

namespace CI.DataModel
{
  /// <summary>
  /// Tells whether the items a data model names are to be shown or hidden.
  /// </summary>
  public class DataModelEventArgs : EventArgs
  {
    public DataModelEventArgs(bool visible)
    {
      Visible = visible;
    }

    public bool Visible { get; }
  }
}
