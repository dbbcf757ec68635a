namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The data of the material operation (cmdMatGeo241) that takes the place of a template's
  /// cmdMatGeo240: whether the parts take the default material, and the material they take.
  /// </summary>
  public class MatGeo241Data : ConnectionCmdData
  {
    public override string CommandId => "cmdMatGeo241";

    public bool DefMat { get; set; }

    public string Material { get; set; }
  }
}
