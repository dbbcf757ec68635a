using System.Collections.Generic;

namespace CI.StructModel.Loading
{
  /// <summary>
  /// A combination of load cases: one coefficient for each load case in its rule.
  /// </summary>
  public class CombiDescription
  {
    public CombiDescription()
    {
    }

    public CombiDescription(int id)
    {
      Id = id;
    }

    public int Id { get; set; }

    /// <summary>
    /// The kind of the combination, which with the Id tells it from the load cases.
    /// </summary>
    public int Type { get; set; }

    public string Description { get; set; }

    public CombiDescriptionType DescriptionType { get; set; }

    public List<CombiCoefficient> CombiRule { get; set; } = new List<CombiCoefficient>();
  }
}
