namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a gusset operation: the member, the gusset plate (or member) and the plate
  /// it is cut from, and its two welds' parameters.
  /// </summary>
  public interface IGussetParam
  {
    IConnectedBeam GetConnectedBeam();

    IConnectionPart GetGussetPlate();

    IConnectionPart GetGussetCutPlate();

    string GetGussetCutPlateName();

    object GetFilletWeldParam();

    object GetDoubleFilletWeldParam();
  }
}
