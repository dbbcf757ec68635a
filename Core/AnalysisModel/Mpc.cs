using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A multipoint constraint: the sum of its terms (node, component, coefficient) is zero.
  /// </summary>
  [Serializable]
  public class Mpc : AnalysisElemBase, IMpc
  {
    public int ID { get; set; }

    public IList<(int Node, int Component, double Coefficient)> Terms { get; } = new List<(int, int, double)>();

    public void AddPointConstrain(int node, int component, double coefficient)
    {
      Terms.Add((node, component, coefficient));
    }
  }
}
