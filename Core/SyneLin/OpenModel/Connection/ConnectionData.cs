using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// The parts of the connection at one connection point of the open model (ConenctionPointId, so
  /// spelt where the model is written): its members, plates, bolt and anchor grids, welds, concrete blocks,
  /// cuts and folded plates.
  /// </summary>
  public class ConnectionData
  {
    public int ConenctionPointId { get; set; }

    public List<PlateData> Plates { get; set; } = new List<PlateData>();

    public List<BeamData> Beams { get; set; }

    public List<BoltGrid> BoltGrids { get; set; }

    public List<AnchorGrid> AnchorGrids { get; set; }

    public List<WeldData> Welds { get; set; }

    public List<ConcreteBlockData> ConcreteBlocks { get; set; }

    public List<CutBeamByBeamData> CutBeamByBeams { get; set; }

    public List<FoldedPlateData> FoldedPlates { get; set; }
  }
}
