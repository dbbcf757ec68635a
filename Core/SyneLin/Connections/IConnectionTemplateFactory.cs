using System.Collections.Generic;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// Makes templates of connections.
  /// </summary>
  public interface IConnectionTemplateFactory
  {
    ConnectionTemplate CreateTemplate(ConnectionData connectionData, IConnectionModel model, Dictionary<int, ParameterData> parameters = null, Dictionary<int, ParameterModelLink> paramModelLinks = null, bool sortMembers = true, bool replaceOperationsOnly = false);

    ConnectionTemplate CreateTemplateOnlyUserOperations(ConnectionData connectionData, IConnectionModel model, Dictionary<int, ParameterData> parameters = null, Dictionary<int, ParameterModelLink> paramModelLinks = null, bool sortMembers = true);

    string CreateTemplateAsString(ConnectionData connectionData, IConnectionModel conModelOnlyBeams, IConnectionModel fullConModel, int templateVersion, Dictionary<int, ParameterData> parameters = null, Dictionary<int, ParameterModelLink> paramModelLinks = null, bool sortMembers = true);
  }
}
