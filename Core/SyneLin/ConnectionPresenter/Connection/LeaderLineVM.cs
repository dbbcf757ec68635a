using System;
using CI.DataModel;
using CI.Geometry3D;

namespace SyneLin.ConnectionPresenter.Connection
{
  /// <summary>
  /// A text the connection's 3D view draws at a point with a leader line: its point, how it is
  /// aligned, and the quadrant it lies in (which side the leader goes).
  /// </summary>
  public class LeaderLineVM : IModelItem
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public string Text { get; set; }

    public IPoint3D Origin { get; set; }

    public Enum TypeStrategy { get; set; }

    public int Quadrant { get; set; }
  }
}
