namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The data of a template's material operation (cmdMatGeo240): whether the parts take the default
  /// material, and the material they take ("#" and its id).
  /// </summary>
  public class Mat240Data : ConnectionCmdData
  {
    public override string CommandId => "cmdMatGeo240";

    public bool DefMat { get; set; }

    public string Material { get; set; }
  }
}
