using CI.StructModel.Libraries.Material;

namespace AnalysisModelCreator
{
  /// <summary>
  /// A reinforcement of the analysis model: its material, its ratio to the concrete and its bar diameter (m).
  /// </summary>
  public class ReinforcementMaterial
  {
    public IMaterial Material { get; set; }

    public double Ratio { get; set; }

    public double Diameter { get; set; }
  }
}
