/*
 * Defines an abstract solid element with an id, a property id and hooks for looking up nodes,
 * along with a four-node tetrahedron that implements those hooks. Nodes forwards to the GetNodes
 * override, so each subclass decides which node ids it reports. The tetrahedron writes a single
 * CTETRA line.
 */
using System;
using System.Globalization;

namespace AnalysisModel
{
  [Serializable]
  public abstract class FemElement3D : AnalysisElemBase, IFemElement3D
  {
    public int ID { get; set; }
    public int PID { get; set; }

    protected double area;

    public abstract int GetIdNodeInOrder(int order);

    public abstract int GetOrderInNode(int idnode);

    /// <summary>
    /// Subclasses supply their node ids here, and Nodes returns whatever this gives back.
    /// </summary>
    protected abstract System.Collections.Generic.IEnumerable<int> GetNodes();

    /// <summary>
    /// Gets NodeIds used by this element
    /// </summary>
    public System.Collections.Generic.IEnumerable<int> Nodes
    {
      get
      {
        return GetNodes();
      }
    }


    /// <summary>
    /// The constructor is protected, so only subclasses can create an instance.
    /// </summary>
    protected FemElement3D()
    {
    }
  }


  /// <summary>
  /// 3d solid element defined by four nodes.
  /// </summary>
  [Serializable]
  public class FemElement3DTetra : FemElement3D
  {
    public int IdNode0 { get; set; }
    public int IdNode1 { get; set; }
    public int IdNode2 { get; set; }
    public int IdNode3 { get; set; }

    /// <summary>
    /// Positions 0 to 3 map to the four nodes; any other position returns -1.
    /// </summary>
    public override int GetIdNodeInOrder(int order)
    {
      if (order == 0)
      {
        return IdNode0;
      }
      if (order == 1)
      {
        return IdNode1;
      }
      if (order == 2)
      {
        return IdNode2;
      }
      if (order == 3)
      {
        return IdNode3;
      }
      return -1;
    }

    /// <summary>
    /// If an id repeats, the first matching position wins; an id that is absent returns -1.
    /// </summary>
    public override int GetOrderInNode(int idnode)
    {
      if (idnode == IdNode0)
      {
        return 0;
      }
      if (idnode == IdNode1)
      {
        return 1;
      }
      if (idnode == IdNode2)
      {
        return 2;
      }
      if (idnode == IdNode3)
      {
        return 3;
      }
      return -1;
    }

    protected override System.Collections.Generic.IEnumerable<int> GetNodes()
    {
      // Returns a new array on each call, so a caller that changes it does not change the element.
      return new[] { IdNode0, IdNode1, IdNode2, IdNode3 };
    }

    public override string ToString()
    {
      // Writes the element id and property id, then the four nodes in order, each padded to 8
      // characters.
      return string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}", "CTETRA",
        ID, PID, IdNode0, IdNode1, IdNode2, IdNode3);
    }
  }
}
