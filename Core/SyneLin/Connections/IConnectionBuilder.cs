using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrideZa.ConDesignProposer.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
  /// <summary>
  /// Builds connection models from their data: all operations, one step, templates and design
  /// proposals applied.
  /// </summary>
  public interface IConnectionBuilder : IDisposable
  {
    IConnectionModel BuildConnectionModel(IScriptExecutionContext scriptContext, ConnectionData connectionData);

    ManufacturingOperationData ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, ConnectionData connectionData, IConnectionModel model);

    bool ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, IConnectionModel model);

    ConnectionTemplate PrepareTemplateForConnectionModel(string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings);

    bool ApplyTemplate(IScriptExecutionContext scriptContext, ConnectionTemplate template, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings);

    bool ApplyTemplate(IScriptExecutionContext scriptContext, string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings);

    bool ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int mainMember, List<int> attachedMembers, List<Tuple<int, string>> actualOperationWs);

    bool ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int maxOperationID);

    /// <summary>Runs one operation on the model (with the connection's data, the operation is recorded in it).</summary>
    void ExecuteCommand(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, IConnectionModel model) => ExecuteStep(scriptEngine, commandId, cmdParamData, model);

    void ExecuteCommand(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, ConnectionData connectionData, IConnectionModel model) => ExecuteStep(scriptEngine, commandId, cmdParamData, connectionData, model);

    /// <summary>The model of the connection's members alone: its member (segment) operations run.</summary>
    IConnectionModel CreateConnectionModelOnlyBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData)
    {
      var beamsOnly = new ConnectionData { BuilderVersion = connectionData.BuilderVersion };
      foreach (var operation in connectionData.ManufacturingSequence.ManufacturingOperations.Where(o => o.ConnectionCommandId == ConnectionCmdTypes.CreateSegmentCommandGuid))
      {
        beamsOnly.ManufacturingSequence.ManufacturingOperations.Add(operation);
        beamsOnly.ConnectionProperties.Data[operation.OperationId] = connectionData.ConnectionProperties.Data[operation.OperationId];
      }
      return BuildConnectionModel(scriptContext, beamsOnly);
    }

    IConnectionModel GetConnectionModelOnlyBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData, IConnectionModel model) => model;
  }
}
