using System;
using System.Collections.Generic;
using System.IO;
using PrideZa.ConDesignProposer.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionService
{
  /// <summary>
  /// The operations on a connection: its model and data, commands run on it, templates and design
  /// proposals applied, and the model finished.
  /// </summary>
  public interface IConnectionOperations : IDisposable
  {
    IConnectionModel ConnectionModel { get; set; }

    ConnectionData ConnectionData { get; set; }

    IConnectionModel CreateConModelOnlyBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData);

    void ExecuteCommand(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData commandData);

    ConnectionTemplate PrepareTemplateForConnectionModel(string templateString, IApplyTemplateSettings settings);

    ConnectionData ApplyTemplate(IScriptExecutionContext scriptContext, ConnectionTemplate template, IApplyTemplateSettings settings);

    ConnectionData ApplyTemplate(IScriptExecutionContext scriptContext, string templateAsString, IApplyTemplateSettings settings);

    ConnectionData ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs);

    ConnectionData ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, IApplyTemplateSettings settings, int maxOperationID);

    void FinishConnectionModel(IScriptExecutionContext scriptContext);
  }
}
