using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// A joint modelled as a member inside a substructure; the analysis supports such a model as a substructure.
  /// </summary>
  public class MemberInSubstructureModel : ConnectionModel
  {
  }
}
