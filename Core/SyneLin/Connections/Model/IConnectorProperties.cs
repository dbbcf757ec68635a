namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A connector assembly's properties as a grid reads them: its id, diameter and yield strength.
  /// </summary>
  public interface IConnectorProperties
  {
    int GetId();

    double GetDiameter();

    double GetYieldStrength();
  }
}
