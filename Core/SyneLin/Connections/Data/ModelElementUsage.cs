namespace SyneLin.Connections.Data
{
  /// <summary>
  /// How a member is used in the structural model's storage: common to the model or own to the joint.
  /// </summary>
  public enum ModelElementUsage
  {
    Common,
    Joint,
  }
}
