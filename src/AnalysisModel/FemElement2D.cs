/*
 * Represents a triangular or quadrilateral shell element by its property id, up to four node ids
 * and an optional material coordinate id. IsQuad4 chooses the shape, and NumberOfNodes, Nodes and
 * ToString all follow it, so a triangle ignores IdNode3 there. GetIdNodeInOrder and GetOrderInNode
 * convert between a position from 0 to 3 and a node id, returning -1 when nothing matches.
 * ToString writes one CQUAD4 or CTRIA3 line in 8-character columns.
 */
using System;
using System.Collections.Generic;
using CI;
using CI.Geometry3D;
using CI.DataModel;
using System.Globalization;

namespace AnalysisModel
{
    [Serializable]
  public class FemElement2D : AnalysisElemBase, IFemElement2D
  {
    /// <summary>
    /// Holds only what is assigned through Area; nothing in this class computes it.
    /// </summary>
    protected double area;
    
    public int IdPshell { get; set; }
    public int ID { get; set; }
    public int IdNode0 { get; set; }
    public int IdNode1 { get; set; }
    public int IdNode2 { get; set; }
    public int IdNode3 { get; set; }
    public bool IsQuad4 { get; set; }
    public int NumberOfNodes
    {
      get
      {
        if (IsQuad4)
        {
          return 4;
        }
        else
        {
          return 3;
        }
      }
    }
    public int Mcid { get; set; }

    public double Area
    {
      get { return area; }
      set { area = value; }
    }
    
    /// <summary>
    /// Positions outside 0 to 3 return -1, and position 3 returns IdNode3 whatever the value of
    /// IsQuad4.
    /// </summary>
    public int GetIdNodeInOrder(int order)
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
    /// Checks the positions in order, so if a node id repeats the first position wins; an id that
    /// is not found returns -1.
    /// </summary>
    public int GetOrderInNode(int idnode)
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

    public IEnumerable<int> Nodes
    {
      get
      {
        if (IsQuad4)
        {
          return new[] { IdNode0, IdNode1, IdNode2, IdNode3 };
        }
        return new[] { IdNode0, IdNode1, IdNode2 };
      }
    }

    public override string ToString()
    {
      string card = string.Empty;
      string mcidStr = string.Empty;
      // A material coordinate id of zero or less leaves the last field blank.
      if (Mcid > 0)
      {
       mcidStr = string.Format("{0}", Mcid);
      }
      if (IsQuad4)
      {
        card = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}{7,-8}", "CQUAD4", ID, IdPshell, IdNode0, IdNode1, IdNode2, IdNode3, mcidStr);
      }
      else
      {
        card = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}", "CTRIA3", ID, IdPshell, IdNode0, IdNode1, IdNode2, mcidStr);
      }
      
      return card;
    }
  }
}
