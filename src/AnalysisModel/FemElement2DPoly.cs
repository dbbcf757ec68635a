/*
 * Describes a polygonal shell element as an ordered list of vertex node ids, plus property, grid
 * node and material coordinate ids, and writes it as a CPOLY2 card. The first line holds the
 * scalar ids and ends with a plus. The vertices follow on continuation lines of up to eight each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.DataModel;
using System.Globalization;

namespace AnalysisModel
{
    [Serializable]
  public class FemElement2DPoly : AnalysisElemBase, IFemElement2DPoly
  {
    /// <summary>
    /// Analysis node vertices of the FE element
    /// </summary>
    public IList<int> Vertices { get; set; } = new List<int>();

    protected double area;

    public int ID { get; set; }
    public int IdPshell { get; set; }
    public int IdGridNode { get; set; }
    public int Mcid { get; set; }

    public double Area
    {
      get { return area; }
      set { area = value; }
    }

    public override string ToString()
    {
      string card = string.Empty;
      // If there are no vertices, nothing is written at all, not even the first line.
      if (Vertices.Count < 1)
      {
        return card;
      }
      
      string mcidStr = string.Empty;
      if (Mcid > 0)
      {
        mcidStr = string.Format("{0}", Mcid);
      }

      card = string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}{7,-8}{8,-8}{9,-8}",
                           "CPOLY2", ID, IdPshell, IdGridNode, mcidStr, string.Empty, string.Empty, string.Empty, string.Empty, "+");
      card += "\n"; 
      card += string.Format(CultureInfo.InvariantCulture, "{0,-8}", "+");
      for (int i = 0; i < Vertices.Count; i++)
      {
        card += string.Format(CultureInfo.InvariantCulture, "{0,-8}", Vertices[i]);
        // After every eighth vertex, unless it is the last one, the line is closed with a plus and
        // the next is opened with a plus. For example, 10 vertices give 8 on the first
        // continuation line and 2 on the second.
        if (((i + 1) % 8) == 0 && (i+1 < Vertices.Count))
        {
          card += string.Format(CultureInfo.InvariantCulture, "{0,-8}\n{0,-8}", "+", "+");
        }
      }
      
      return card;
    }
  }

}
