namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's CutPlateData2 operation: the plate it cuts and what cuts it
  /// (by their paths in the model), how, which part of the plate remains, the offset of the cut and the weld
  /// the cut plate gets on the cutting part.
  /// </summary>
  public class CutPlateData2 : PlateDataBase
  {
    public string ModifiedObjectPath { get; set; }

    public string CuttingObjectPath { get; set; }

    public CutMethod CutMethod { get; set; }

    public PlateSideCode RemainingPart { get; set; }

    public double Offset { get; set; }

    public WeldData Weld { get; set; } = new WeldData();
  }
}
