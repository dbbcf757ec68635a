using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A grid of bolts through plates (see <see cref="IBoltGrid"/>).
  /// </summary>
  public class BoltGrid : FastenerGrid, IBoltGrid
  {
    public BoltShearType ApplyInteractionBolt { get; set; }

    public bool ShearPlaneThread { get; set; }
  }
}
