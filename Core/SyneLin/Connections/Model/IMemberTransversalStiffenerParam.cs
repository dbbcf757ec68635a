namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a transversal stiffener of a member: a stiffener whose plates are named
  /// after it.
  /// </summary>
  public interface IMemberTransversalStiffenerParam : IStiffenerParam
  {
    string Name { get; }
  }
}
