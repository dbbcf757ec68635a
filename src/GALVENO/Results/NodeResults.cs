/*
 * Holds a node result row: node and load-case labels plus an untyped result value.
 */
using CI.Geometry3D;
using CI.StructModel.Loading;

namespace GALVENO.Results
{
  public class NodeResults
  {
    IPoint3D node;
    public NodeResults(IPoint3D node)
    {
      this.node = node;
    }
    public string Node { get; set; }

    public string Lc { get; set; }

    public object Result { get; set; }
  }
}
