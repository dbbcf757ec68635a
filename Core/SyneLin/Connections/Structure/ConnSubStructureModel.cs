using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
  /// <summary>
  /// A joint modelled as part of a substructure; the analysis supports such a model as a substructure.
  /// </summary>
  public class ConnSubStructureModel : ConnectionModel
  {
  }
}
