/*
 * Holds the current connection model with its data, seismic data and fire-resistance data, and
 * forwards commands, template application, design proposals and model finishing to an
 * IConnectionBuilder together with that state. Only CreateConModelOnlyBeams assigns
 * ConnectionModel here; the other properties are set from outside and must be in place before the
 * operations that pass them on. The template and design methods return the ConnectionData property
 * after the builder call. Disposal releases the builder once and clears the reference.
 */
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.FireResistanceModel;
using SyneLin.Connections.Model;
using SyneLin.Connections.SeismicModel;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SyneLin.ConnectionService
{


	/// <summary>
	/// Provides connection operations for commands
	/// </summary>
	public class ConnectionOperations : IDisposable, IConnectionOperations
	{
		/// <summary>
		/// Set once Dispose(bool) has run, so later calls do nothing.
		/// </summary>
		private bool isDisposed = false;

		/// <summary>
		/// One logger shared by all instances, used to trace design application.
		/// </summary>
		private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger("connection.operations", default(LoggerCreationOptions));

		/// <summary>
		/// Current connection model
		/// </summary>
		public IConnectionModel ConnectionModel { get; set; }

		public ConnectionOperations(IConnectionBuilder connBuilder)
		{
			ConnectionBuilder = connBuilder;
		}

		public IConnectionModel CreateConModelOnlyBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData)
		{
			// The new model becomes the current one first and is then handed to the second builder
			// call, whose result is returned instead of ConnectionModel.
			this.ConnectionModel = this.ConnectionBuilder.CreateConnectionModelOnlyBeams(scriptContext, connectionData);
			return this.ConnectionBuilder.GetConnectionModelOnlyBeams(scriptContext, connectionData, this.ConnectionModel);
		}

		/// <summary>
		/// Connection builder for access to additional operations with connection model
		/// </summary>
		internal IConnectionBuilder ConnectionBuilder { get; set; }

		/// <summary>
		/// Data representation of current connection model, used for storing connection in manufacturing database.
		/// Without FB and DB. Project independent.
		/// </summary>
		public ConnectionData ConnectionData { get; set; }

		/// <summary>
		/// Created on the first dissipative-zone command if not already set.
		/// </summary>
		public SeismicModelData SeismicModelData { get; set; }

		/// <summary>
		/// Created on the first temperature command if not already set.
		/// </summary>
		public FireResistanceModelData FireResistanceModelData { get; set; }

		#region IConnectionOperations implementation

		/// <summary>
		/// Executes command with the given id on the connection model.
		/// </summary>
		/// <param name="commandId">The command id.</param>
		/// <param name="commandData">The data of the command.</param>
		public void ExecuteCommand(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData commandData)
		{
			// Seismic and temperature commands use a builder overload that takes only the model,
			// while every other command also gets ConnectionData.
			if (commandId == ConnectionCmdTypes.DissipativeZoneCommandGuid)
			{
				// Existing seismic data is kept, and an empty instance is created only when none
				// is set.
				this.SeismicModelData = this.SeismicModelData ?? new SeismicModelData();
				this.ConnectionBuilder.ExecuteCommand(scriptEngine, commandId, commandData, this.ConnectionModel);
			}
			else if (commandId == ConnectionCmdTypes.TemperatureCommandGuid)
			{
				this.FireResistanceModelData = this.FireResistanceModelData ?? new FireResistanceModelData();
				this.ConnectionBuilder.ExecuteCommand(scriptEngine, commandId, commandData, this.ConnectionModel);
			}
			else
			{
				this.ConnectionBuilder.ExecuteCommand(scriptEngine, commandId, commandData, this.ConnectionData, this.ConnectionModel);
			}
		}

		#endregion IConnectionOperations implementation

		#region TemplateOperations

		public ConnectionTemplate PrepareTemplateForConnectionModel(string templateString, IApplyTemplateSettings settings)
		{
			return this.ConnectionBuilder.PrepareTemplateForConnectionModel(templateString, this.ConnectionData, this.ConnectionModel, settings);
		}

		/// <summary>
		/// Returns the ConnectionData property rather than a value from the builder.
		/// </summary>
		public ConnectionData ApplyTemplate(IScriptExecutionContext scriptContext, ConnectionTemplate template, IApplyTemplateSettings settings)
		{
			this.ConnectionBuilder.ApplyTemplate(scriptContext, template, this.ConnectionData, this.ConnectionModel, settings);
			return ConnectionData;
		}

		public ConnectionData ApplyTemplate(IScriptExecutionContext scriptContext, string templateAsString, IApplyTemplateSettings settings)
		{
			this.ConnectionBuilder.ApplyTemplate(scriptContext, templateAsString, this.ConnectionData, this.ConnectionModel, settings);
			return ConnectionData;
		}

		/// <summary>
		/// The main member, attached member ids and operation pairs pass unchanged to the builder
		/// with the current data and model.
		/// </summary>
		public ConnectionData ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings,
			int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs
		)
		{
			this.ConnectionBuilder.ApplySimpleTemplate(scriptContext, templateStream, this.ConnectionData, this.ConnectionModel, settings, mainMember, AttachedMembers, actualOperationWs);
			return ConnectionData;
		}

		#endregion TemplateOperations

		/// <summary>
		/// Applies design proposal to the connetion model
		/// </summary>
		public ConnectionData ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, IApplyTemplateSettings settings, int maxOperationID)
		{
			Logger.LogInfo($"{nameof(ConnectionData.ApplyConnectionDesign)} begin", null);
			this.ConnectionBuilder.ApplyConnectionDesign(scriptContext, designItemTemplate, templateTypology, connectionTypology, this.ConnectionData, this.ConnectionModel, settings, maxOperationID);
			// The null-conditional chain yields an empty count instead of throwing when the data,
			// sequence or operations are missing.
			Logger.LogInfo($"{nameof(ConnectionData.ApplyConnectionDesign)} end operations count {ConnectionData?.ManufacturingSequence?.ManufacturingOperations?.Count()}", null);
			return ConnectionData;
		}

		/// <summary>
		/// The cache is invalidated, then the model is finished, and only then are cut-out points
		/// recomputed from the finished model.
		/// </summary>
		public void FinishConnectionModel(IScriptExecutionContext scriptContext)
		{
			this.ConnectionModel.InvalidateCache();
			// update plates does not work (plates are not moved) until the model is finished
			scriptContext.FinishModel(this.ConnectionModel, false);
			
			var allConBeams = this.ConnectionModel.Beams.GetAllConBeams();
			foreach (var conBeam in allConBeams)
			{
				// Cut-out points are set only on non-main members that are neither stubs nor
				// segment stubs, and all others keep their values.
				if (!conBeam.IsMainMember())
				{
					if (!conBeam.IsStub() && !(conBeam is IBeamSegmentStub))
					{
						conBeam.LocCutOutPoint = this.ConnectionModel.GetLocCutOutPoint(conBeam);
					}
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Take yourself off the Finalization queue
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// When disposing is true, as it is from Dispose(), the builder is released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.isDisposed)
			{
				if (disposing)
				{
					// Dispose managed resources. 
					try
					{
						// Exceptions from the builder's Dispose are caught and dropped, so
						// isDisposed is still set afterwards.
						if (this.ConnectionBuilder != null)
						{
							this.ConnectionBuilder.Dispose();
							this.ConnectionBuilder = null;
						}
					}
					catch
					{ }
				}
				this.isDisposed = true;
			}
		}
	}
}
