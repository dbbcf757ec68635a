using System.Collections.Generic;

namespace SyneLin.WsLibCssService.Grcs
{
  /// <summary>
  /// A reinforced cross-section: whether its concrete is exposed, its bars and tendons, the kind of
  /// its reinforcement and its drawing (its members are those the wrapper
  /// copies).
  /// </summary>
  public class GrcsCrossSectionData
  {
    public int __internalid;

    public bool ExposedConcrete { get; set; }

    public List<GrcsTendonBar> RebarElements { get; set; } = new List<GrcsTendonBar>();

    public int ReinforType { get; set; }

    public SceneDrw2D.Base.SceneDrw2D Scene { get; set; } = new SceneDrw2D.Base.SceneDrw2D();
  }
}
