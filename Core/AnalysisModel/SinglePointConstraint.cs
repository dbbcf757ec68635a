using System;

namespace AnalysisModel
{
  /// <summary>
  /// A single-point constraint (SPC) of a node: the components (0-2 translations, 3-5 rotations) it fixes,
  /// each at a given value.
  /// </summary>
  [Serializable]
  public class SinglePointConstraint : AnalysisElemBase, ISinglePointConstraint
  {
    public int ID { get; set; }

    public int IdNode { get; set; }

    public bool[] Constrained { get; } = new bool[6];

    public double[] Values { get; } = new double[6];

    /// <summary>The constrained components (1-6) as one string of digits, as the card writes them ("123456" for all).</summary>
    public string CreateSupString()
    {
      var components = new System.Text.StringBuilder();
      for (int i = 0; i < Constrained.Length; i++)
      {
        if (Constrained[i])
        {
          components.Append(i + 1);
        }
      }

      return components.ToString();
    }

    public void FreeAll()
    {
      Array.Clear(Constrained, 0, Constrained.Length);
      Array.Clear(Values, 0, Values.Length);
    }

    public void SetConstraintInDirrection(int direction, double value = 0.0)
    {
      Constrained[direction] = true;
      Values[direction] = value;
    }
  }
}
