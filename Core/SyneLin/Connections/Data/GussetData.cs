namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of a gusset operation: its cut's sizes (m), the connecting part's material,
  /// the weld length and the fillet and double fillet welds.
  /// </summary>
  public class GussetData : PlateDataBase
  {
    /// <summary>The operation that made the member the gusset is on.</summary>
    public int MemberOperationId { get; set; }

    /// <summary>The name of the plate the gusset is cut from.</summary>
    public string CutPlateName { get; set; }

    public double CutTopLength { get; set; }

    public double CutBottom { get; set; }

    public double CutCornerRadius { get; set; }

    public string ConnectingPart { get; set; }

    public string Weld { get; set; }

    public GussetWeldData FilletWeld { get; set; } = new GussetWeldData();

    public GussetWeldData DoubleFilletWeld { get; set; } = new GussetWeldData();

    public void SetCutTopLength(double value) => CutTopLength = value;

    public void SetCutBottom(double value) => CutBottom = value;

    public void SetCutCornerRadius(double value) => CutCornerRadius = value;

    public void SetConnectingPart(string value) => ConnectingPart = value;

    public void SetWeld(string value) => Weld = value;

    public GussetWeldData GetFilletWeld() => FilletWeld;

    public GussetWeldData GetDoubleFilletWeld() => DoubleFilletWeld;
  }
}
