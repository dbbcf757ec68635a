using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A grid of bolts: how its bolts carry shear and whether their shear planes pass the threads.
  /// </summary>
  public interface IBoltGrid : IFastenerGrid
  {
    BoltShearType ApplyInteractionBolt { get; set; }

    bool ShearPlaneThread { get; set; }
  }
}
