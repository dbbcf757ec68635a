using System;
using System.Globalization;

namespace AnalysisModel
{
  /// <summary>
  /// Writes the GLIST header, then the items of the base list.
  /// </summary>
  public class GridList : BaseList, IGridList
  {
    public GridList() : base() { }

    /// <summary>
    /// String representation in Nastran format.
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}", "GLIST", ID) + GetStringList();
    }
  }
}
