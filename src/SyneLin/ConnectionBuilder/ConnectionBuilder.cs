/*
 * Builds connection models by running connection commands on a script engine. Each step works from
 * a manufacturing sequence of operations and a table of per-operation command data. Templates are
 * text that is remapped to the model's member and operation ids, given user settings, parsed into
 * a ConnectionTemplate, and copied into ConnectionData. ApplyConnectionPropData then replays that
 * data through the commands. Failures inside a step become nonconformities on the script context,
 * so the other steps still run. SetCurrentOperationID is always called before a step, so that
 * RaiseScriptError files each error under the operation that raised it.
 */
using GALVENO.Services.NonConformity;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using SyneLin.Connections.Topology;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SyneLin.ConnectionBuilder
{
	/// <summary>
	/// Implementation of <see cref="IConnectionBuilder"/>.
	/// </summary>
	public class ConnectionBuilder : IConnectionBuilder, IDisposable
	{
		#region Private Fields

		/// <summary>
		/// One static logger is shared by every instance. BuildConnectionModel and
		/// PrepareTemplateForConnectionModel write debug and trace entries to it, and
		/// RaiseScriptError writes errors to it.
		/// </summary>
		private static readonly PrideZa.Diagnostics.IIdeaLogger _logger = CI.Common.LogFactory.Create("");

        /// <summary>
        /// Set once by Dispose(bool), so any later Dispose call does nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// The instance of <see cref="IConnectionCommandFactory"/>.
        /// </summary>
        private IConnectionCommandFactory commandFactory = null;

		/// <summary>
		/// Gets or sets Instance of <see cref="IConnectionCommandFactory"/>.
		/// </summary>
		protected IConnectionCommandFactory CommandFactory
		{
			// Exposed to subclasses only; the setter is private, so the factory can be replaced
			// only by the constructor.
			get { return commandFactory; }
			private set { commandFactory = value; }
		}

		/// <summary>
		/// The instance of <see cref="IScriptEngineFactory"/>.
		/// </summary>
		private IScriptEngineFactory scriptEngineFactory = null;

        /// <summary>
        /// Gets or sets instance of <see cref="IScriptEngineFactory"/>
        /// </summary>
        public IScriptEngineFactory ScriptEngineFactory
        {
            // Every method that creates a script engine goes through this factory, so Dispose must
            // not run while a build is in progress.
            get { return scriptEngineFactory; }
            private set { scriptEngineFactory = value; }
        }
        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionBuilder"/> class.
        /// </summary>
        /// <param name="scriptEngineFactory">Instance of <see cref="IScriptEngineFactory"/>.</param>
        /// <param name="commandFactory">Instance of <see cref="IConnectionCommandFactory"/>.</param>
		public ConnectionBuilder(IScriptEngineFactory scriptEngineFactory, IConnectionCommandFactory commandFactory)
		{
			// Neither argument is checked for null. Every public build method dereferences both
			// factories, so both must be supplied.
			this.ScriptEngineFactory = scriptEngineFactory;
			CommandFactory = commandFactory;
		}
		#endregion Constructors

		#region Public methods
		/// <summary>
		/// Builds a connection model from the supplied <see cref="ConnectionData"/>.
		/// </summary>
		/// <param name="scriptContext">The context that represents the script machine</param>
		/// <param name="connectionData">Instance of <see cref="ConnectionData"/>
		/// used to build <see cref="IConnectionModel"/>.</param>
		/// <returns>Returns an instance of <see cref="IConnectionModel"/>.</returns>
		public IConnectionModel BuildConnectionModel(IScriptExecutionContext scriptContext, ConnectionData connectionData)
		{
			// No data is logged with this entry; it only marks that a build started.
			_logger.LogDebug("BuildConnectionModel", null);

			// The builder version from the data is given to the new model. Execute, by contrast,
			// uses the parameterless constructor.
			var model = new ConnectionModel(connectionData.BuilderVersion);

            // The engine is bound to this script context and model, and the using block disposes
            // it once both passes over the sequence are done.
            using (var engine = ScriptEngineFactory.CreateConnectionScriptEngine(scriptContext, model))
            {
				var connectionPropData = connectionData.ConnectionProperties;

				// Creating of manufacturing elements
				if (connectionData.ManufacturingSequence != null)
				{
					foreach (var ManufacturingOperation in connectionData.ManufacturingSequence.ManufacturingOperations)
					{
						// Set before anything in the step can throw, so the catch below reports
						// the error under this operation's id.
						scriptContext.SetCurrentOperationID(ManufacturingOperation.OperationId);
						try
						{
							// A missing command-data entry or a failing command is caught for this
							// operation alone. The loop then moves on to the next operation.
							var commandParamData = connectionPropData.Data[ManufacturingOperation.OperationId];
							object scriptParams = CommandFactory.CreateParams(engine, commandParamData);
							CommandFactory.GetCommand(ManufacturingOperation.ConnectionCommandId).Execute(scriptContext, scriptParams, model);

							// Params is only filled after Execute returns, so an operation that
							// fails leaves no entry here.
							model.Params.Add(ManufacturingOperation.OperationId, scriptParams);
						}
						catch (Exception ex)
						{
							// The error becomes a nonconformity on the context and a log entry; it
							// is not rethrown.
							RaiseScriptError(scriptContext, ex);
						}
					}
				}

				// The same sequence is then run through ApplyConnectionPropData with volume
				// postprocessing off. That pass records each operation's params in
				// PartToOperationIdMapping.
				ApplyConnectionPropData(engine, connectionData, model, false);
			}
			return model;
		}

        /// <summary>
        /// Runs one command and returns the ManufacturingOperationData describing it. The method
        /// picks one of three ways to record the params, based on commandId. Any error not caught
        /// by an inner handler is reported and the method returns null.
        /// </summary>
        public ManufacturingOperationData ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, ConnectionData connectionData, IConnectionModel model)
        {
			try
			{
				// The current operation id must be set before any error can be raised, so that the
				// nonconformity is attributed to this step.
				scriptEngine.ScriptContext.SetCurrentOperationID(cmdParamData.OperationId);
				IConnectionCommand commandData = CommandFactory.GetCommand(commandId);

				object scriptParams = CommandFactory.CreateParams(scriptEngine, cmdParamData);
				ManufacturingOperationData ret = null;

				// A segment command has its own handler. Its failure is reported with
				// RaiseSegmentScriptError and ret stays null. Even so, its params are still stored
				// and postprocessing still runs.
				if (commandId == ConnectionCmdTypes.CreateSegmentCommandGuid)
				{
					try
					{
						commandData.Execute(scriptEngine.ScriptContext, scriptParams, model);

						// Only reached if Execute did not throw, so ret records the segment only
						// for a successful step.
						ret = ManufacturingOperationData.Member(connectionData, cmdParamData.OperationId, commandId, cmdParamData);
					}
					catch(Exception e)
					{
						RaiseSegmentScriptError(scriptEngine.ScriptContext, e);
					}

					// Placed outside the inner try, so a failed segment step still adds its params
					// under its operation id.
					model.Params.Add(cmdParamData.OperationId, scriptParams);
				}
                else if (commandId == ConnectionCmdTypes.AddedMemberCommandGuid)
                {
                    // The result must be an IConnectedBeam. Bit 30 of its Id is cleared, and the
                    // resulting value becomes both the element id in the returned data and the
                    // ParamsInt key, in place of the operation id.
                    int beamId = (commandData.Execute(scriptEngine.ScriptContext, scriptParams, model) as IConnectedBeam).Id & ~0x40000000;
                    ret = ManufacturingOperationData.ConnectionElement(connectionData, beamId, commandId, cmdParamData);
					model.ParamsInt.Add(beamId, scriptParams);
				}
				else
				{
                    // A NegativeVolumeCommand is given the whole engine rather than only its
                    // ScriptContext. Every other command gets the context.
                    NegativeVolumeCommand negCommand = commandData as NegativeVolumeCommand;
                    if (negCommand != null)
						negCommand.Execute(scriptEngine, scriptParams, model);
					else
						commandData.Execute(scriptEngine.ScriptContext, scriptParams, model);

					// Both here and in the added-member branch, the element and its ParamsInt
					// entry are keyed by the operation id.
					ret = ManufacturingOperationData.ConnectionElement(connectionData, cmdParamData.OperationId, commandId, cmdParamData);

					model.ParamsInt.Add(cmdParamData.OperationId, scriptParams);
				}

				// Runs for all three branches, including a segment step that failed. Plate-editor
				// regions and fastener grids are adjusted for the parts this step made.
				PostprocessConnectionPartData(scriptEngine, model, commandId, connectionData, cmdParamData);
				return ret;
			}
			catch (Exception ex)
			{
				// This catches failures outside the segment handler, such as an unknown command id
				// or a failure in CreateParams. Those are reported and null is returned instead of
				// data.
				RaiseScriptError(scriptEngine.ScriptContext, ex);
				return null;
			}
		}

		/// <summary>
		/// A lighter overload of ExecuteStep. It only runs the command and reports success as a
		/// bool. No params are stored and no postprocessing is done.
		/// </summary>
		public bool ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, IConnectionModel model)
		{
			try
			{
				scriptEngine.ScriptContext.SetCurrentOperationID(cmdParamData.OperationId);

				IConnectionCommand commandData = CommandFactory.GetCommand(commandId);

				object scriptParams = CommandFactory.CreateParams(scriptEngine, cmdParamData);
				// On success true is returned. Any exception is turned into a nonconformity and
				// the result is false.
				commandData.Execute(scriptEngine.ScriptContext, scriptParams, model);
				return true;
			}
			catch (Exception ex)
			{
				RaiseScriptError(scriptEngine.ScriptContext, ex);
				return false;
			}
		}

        /// <summary>
        /// Runs a raw action script against a fresh model. Its engine is created and disposed here,
        /// and the model is returned afterwards.
        /// </summary>
        public IConnectionModel Execute(IScriptExecutionContext scriptContext, string actionScript, IDictionary<int, object> scriptParams)
        {
            var model = new ConnectionModel();
            using (var engine = ScriptEngineFactory.CreateConnectionScriptEngine(scriptContext, model))
            {
                // Exceptions from the script are not caught here; they propagate to the caller.
                engine.Execute(actionScript);
                // The script text is kept on the model only after Execute has returned without
                // throwing.
                model.ScriptForTest = actionScript;
            }
            return model;
        }

		public bool ApplySimpleTemplate(IScriptExecutionContext scriptContext, System.IO.Stream templateStream, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int,string>> actualOperationWs)
		{
			// The stream is read as UTF-8 into one string for the string overload. Disposing the
			// reader also closes the stream it wraps.
			using (System.IO.StreamReader sr = new System.IO.StreamReader(templateStream, Encoding.UTF8))
			{

				return ApplySimpleTemplate(scriptContext, sr.ReadToEnd(), connectionData, model, settings,mainMember, AttachedMembers,actualOperationWs);
			}
		}

		/// <summary>
		/// Applies a template onto a connection that may already hold operations created
		/// interactively. The template's ids are remapped, any clashing operation names are
		/// renamed, the template replaces connectionData's sequence and command data, and the model
		/// is replayed. The method returns true whenever it gets to the end.
		/// </summary>
		public bool ApplySimpleTemplate(IScriptExecutionContext scriptContext, string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers,List<Tuple<int,string>> actualOperationWs)
		{
			IConnectionTopology ct = new ConnectionTopologyFactory().Create(model.GetMembers());
			Dictionary<int, int> operationIDToNewOperationID = new Dictionary<int, int>();
			// The template's operation 1 is mapped to the main member id. If at least one attached
			// member is given, operation 2 is mapped to the first of them; any further attached
			// members are not mapped.
			operationIDToNewOperationID.Add(1, mainMember);

			if (AttachedMembers != null)
			{
				if (AttachedMembers.Count() > 0)
				{
					operationIDToNewOperationID.Add(2, AttachedMembers.First());
				}
			}

			int maxID = 0;
	
			// maxID becomes the largest operation id already in use, taken from both the
			// interactive list and the current sequence. For example, interactive ids {3, 7} and
			// sequence ids {1, 2, 5} give 7. This value is passed to the id substitution.
			if (actualOperationWs.Count() > 0)
            {
				maxID = actualOperationWs.Max(o => o.Item1);
            }

			foreach (ManufacturingOperationData manufacturingOperation in connectionData.ManufacturingSequence.ManufacturingOperations)
			{
				if (manufacturingOperation.OperationId > maxID)
                {
					maxID = manufacturingOperation.OperationId;
                }
			}

			// Substitute all the command id in the template with real operation id
			var conTmplt = templateString.ChangeOperationIdsInConnectionTemplate(operationIDToNewOperationID, maxID, true);

			// apply user settings
			if (settings != null && !string.IsNullOrEmpty(settings.AdditionalSettingsText))
            {	
				// User settings are added only when their text is non-empty.
				conTmplt = conTmplt.InsertAdditionalSettings(settings.AdditionalSettingsText);
            }

			// When there is no endpoint text, the template's endpoint settings are removed rather
			// than left as they were.
			if (settings != null && !string.IsNullOrEmpty(settings.EndpointSettingsText))
            {
				conTmplt = conTmplt.InsertEndpointSettings(settings.EndpointSettingsText);
            }
			else
            {
				conTmplt = conTmplt.RemoveEndpointSettings();
            }

			// Attached elements are added using the same id mapping as the substitution, so they
			// match the remapped operations.
			conTmplt = conTmplt.AddAttachedElements(operationIDToNewOperationID, model);

			string res = conTmplt.ToString();

			// The edited text is parsed again so that the template's sequence and command data
			// reflect every change made above.
			ConnectionTemplate template = ConnectionTemplate.LoadFromString(res);
			
			//used to update connection which was partly created interactively
			if (actualOperationWs.Count() > 0)
            {
				// Renaming happens only when interactive operations exist. Each command whose name
				// clashes with an existing name gets a numbered name that is still free.
				foreach (KeyValuePair<int, ConnectionCmdData> commandEntry in template.CommandsData.Data)
				{
					// The name comparison is exact and case-sensitive.
					if (actualOperationWs.Any(o => o.Item2 == commandEntry.Value.Name))
					{
						string operationName = commandEntry.Value.Name;
						string numberSuffix = Regex.Match(operationName, "templateImportData:").Value;
						string baseName = operationName;
						// If the match is empty, the base name is the whole name and numbering
						// starts at 1. For example, if "Plate" is taken, "Plate1" is tried first,
						// then "Plate2" while that is taken too.
						int index = 1;
						if (numberSuffix != "")
						{
							baseName = operationName.Replace(numberSuffix, string.Empty);
							if (int.TryParse(numberSuffix, out index))
							{
								index++;
							}
						}

						operationName = baseName + index.ToString();
						while (actualOperationWs.Any(o => o.Item2 == operationName))
                        {
							index++;
							operationName = baseName + index.ToString();
						}
						commandEntry.Value.Name = operationName;
						// The new name is recorded with id 0, so later commands in this loop also
						// avoid it.
						actualOperationWs.Add(new Tuple<int, string>(0, operationName));
					}
				}
			}
				
			// Applay template to model
			connectionData.ManufacturingSequence = template.ManufacturingSequence;
			// The old command data is discarded so that only the template's operations remain.
			// Each entry is then keyed by its own OperationId.
			connectionData.ConnectionProperties.Data.Clear();

			foreach (var item in template.CommandsData.Data)
			{
				connectionData.ConnectionProperties.Data.Add(item.Value.OperationId, item.Value);
			}

			// When settings are given, only AddedMemberData and CleatData entries get the extra
			// settings, and only when the matching text is non-empty. All other command data is
			// left as it is.
			if (settings != null)
			{
				var mSeq = connectionData?.ManufacturingSequence?.ManufacturingOperations;
				foreach (var cData in mSeq)
				{
					var cParam = connectionData.ConnectionProperties?.Data[cData.OperationId];
					// The two type checks here skip any command data that takes no additional
					// settings.
					if (!(cParam is AddedMemberData) && !(cParam is CleatData))
						continue;

					if (cParam is AddedMemberData)
					{
						if (!string.IsNullOrEmpty(settings.AdditionalAddedMembersSettingsText))
							((AddedMemberData)cParam).ADDITIONAL_SETTINGS = settings.AdditionalAddedMembersSettingsText;
						continue;
					}

					if (!string.IsNullOrEmpty(settings.AdditionalCleatsSettingsText))
						((CleatData)cParam).ADDITIONAL_SETTINGS = settings.AdditionalCleatsSettingsText;
				}
			}

			// The replay is done without volume postprocessing. Errors in single operations end up
			// as nonconformities and do not change the result.
			using (var engine = ScriptEngineFactory.CreateConnectionScriptEngine(scriptContext, model))
			{
				ApplyConnectionPropData(engine, connectionData, (ConnectionModel)model, false);
			}

			// The result is true even when some operations failed during the replay.
			return true;
		}

		public ConnectionTemplate PrepareTemplateForConnectionModel(string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings)
        {
			ulong typologyID = 0;
			string typology = string.Empty;
			// The presence of this marker in the template text chooses how the ids are mapped and
			// how the template is checked: a connection typology string in one case, a topology
			// checksum in the other.
			bool useConTypology = templateString.Contains(ConnectionTemplate._DOLLAR_USE_CONTYPOLOGY_DOLLAR);

			Dictionary<int, int> operationIDToNewOperationID = new Dictionary<int, int>();

			_logger.LogDebug($"{nameof(useConTypology)}:" + useConTypology, null);

			if (useConTypology)
			{
				// The typology is worked out from the model. Its string form is compared, ignoring
				// case, with the template's own typology further down.
				ConTypologyFactory factory = BinaryConnectionTypology.GetInstance();
				ConTypology contyp = factory.Create(model, null);
				typology = factory.GetConTypologyString();
                _logger.LogTrace($"connection typology: " + contyp.BearingMember.BeamId, null);

				// Here the typology is created.
				if (contyp.BearingMember.BeamId != 1)
				{
					// A bearing member whose BeamId is 1 needs no mapping; any other BeamId is
					// mapped from the template's id 1.
					operationIDToNewOperationID.Add(1, contyp.BearingMember.BeamId);
				}
				foreach (var member in contyp.ConnectedMembers)
				{
					_logger.LogTrace(string.Format("topol: {0} {1}", member.BeamId + 1, member.ConnectedBeamId), null);

					// A connected member's template id is its BeamId plus 1. For example, BeamId 1
					// with ConnectedBeamId 4 adds 2→4, while BeamId 2 with ConnectedBeamId 3 maps
					// to itself and is skipped.
					if (member.BeamId + 1 != member.ConnectedBeamId)
					{
						operationIDToNewOperationID.Add(member.BeamId + 1, member.ConnectedBeamId);
					}
				}
			}
			else
			{
				// The topology is built from the model's members. Its partial checksum must later
				// equal the template's Checksum.
				IConnectionTopology ct = new ConnectionTopologyFactory().Create(model.GetMembers());
				typologyID = ct.GetPartialTypologyChecksum();
				foreach (var member in ct.GetMembers(false))
				{
					_logger.LogTrace(string.Format("topol: {0} {1}", member.BeamId, member.CreateTopologyStructuralMemberID().MemberId), null);

					// Only members whose beam id differs from their topology member id are added
					// to the mapping. A duplicate beam id would make Add throw.
					if (member.BeamId != member.CreateTopologyStructuralMemberID().MemberId)
					{
						operationIDToNewOperationID.Add(member.BeamId, member.CreateTopologyStructuralMemberID().MemberId);
					}
				}
			}

			// Despite its name, this maximum is taken from the current connection data's sequence,
			// not from the template.
			int maxOperationIdFromTemplate = connectionData.ManufacturingSequence.ManufacturingOperations.GetMaxOperationId();

			// Substitute all the command id in the template with real operation id
			var conTmplt = templateString.ChangeOperationIdsInConnectionTemplate(operationIDToNewOperationID, maxOperationIdFromTemplate, true);

			// Update OperationId in the template with ActualOperationId
			conTmplt = conTmplt.ToString().UpdateOperationIdWithActualId(maxOperationIdFromTemplate);

			// apply user settings
			if (settings == null || !settings.AdditionalSettingsIsEmpty())
			{
				// If settings is null, both inner checks fail. Endpoint settings are then removed,
				// and attached elements are still added.
				if (settings != null && !string.IsNullOrEmpty(settings.AdditionalSettingsText))
					conTmplt = conTmplt.InsertAdditionalSettings(settings.AdditionalSettingsText);

				if (settings != null && !string.IsNullOrEmpty(settings.EndpointSettingsText))
					conTmplt = conTmplt.InsertEndpointSettings(settings.EndpointSettingsText);
				else
					conTmplt = conTmplt.RemoveEndpointSettings();

				conTmplt = conTmplt.AddAttachedElements(operationIDToNewOperationID, model);
			}

			// The edited text is parsed again so that its typology and checksum can be checked.
			ConnectionTemplate template = ConnectionTemplate.LoadFromString(conTmplt.ToString());

            if (useConTypology)
            {
                _logger.LogDebug("typology:" + template.ConTypology + " " + typology, null);
                // A mismatch throws. Nothing has been written to connectionData at this point, so
                // the caller's data is left unchanged.
                if (!template.ConTypology.Equals(typology, StringComparison.InvariantCultureIgnoreCase))
                {
					throw new Exception(string.Format(Properties.Resources.ConTypologyMismatch, template.ConTypology, typology));
                }
            }
            else
            {
                _logger.LogDebug(string.Format("typology: {0} {1}", template.Checksum, typologyID), null);
				// In checksum mode the values must be equal; otherwise TypologyMismatch is thrown.
				if (typologyID != template.Checksum)
				{
					throw new Exception(Properties.Resources.TypologyMismatch);
				}
			}

			return template;
		}

		/// <summary>
		/// Applies connection template to the connection <see cref="ConnectionModel"/>
		/// </summary>
		/// <param name="scriptContext">The context that represents the script machine</param>
		/// <param name="template">Instance of <see cref="ConnectionTemplate"/>.</param>
		/// <param name="connectionData">Instance of <see cref="ConnectionData"/>.</param>
		/// <param name="model">Instance of <see cref="ConnectionModel"/>.</param>
		/// <returns>Returns whether template is successfully applied or not.</returns>
		public bool ApplyTemplate(IScriptExecutionContext scriptContext, ConnectionTemplate template, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings)
		{
			// Applay template to connectionData
			connectionData.ManufacturingSequence = template.ManufacturingSequence;
			// The template replaces the whole sequence and all command data. Entries are keyed by
			// each command's OperationId.
			connectionData.ConnectionProperties.Data.Clear();
			foreach (var item in template.CommandsData.Data)
			{
				connectionData.ConnectionProperties.Data.Add(item.Value.OperationId, item.Value);
			}

			// Every operation is visited, but settings are changed only when settings is non-null
			// and its additional settings are not empty.
			var mSeq = connectionData?.ManufacturingSequence?.ManufacturingOperations;
			foreach (var cData in mSeq)
			{
				var cParam = connectionData.ConnectionProperties?.Data[cData.OperationId];
				// Only AddedMemberData and CleatData take the text, and only when their own
				// settings text is non-empty.
				if (settings != null && !settings.AdditionalSettingsIsEmpty())
				{
					if (!(cParam is AddedMemberData) &&
						!(cParam is CleatData))
						continue;

					if (cParam is AddedMemberData)
					{
						if (!string.IsNullOrEmpty(settings.AdditionalAddedMembersSettingsText))
							((AddedMemberData)cParam).ADDITIONAL_SETTINGS = settings.AdditionalAddedMembersSettingsText;
						continue;
					}

					if (!string.IsNullOrEmpty(settings.AdditionalCleatsSettingsText))
						((CleatData)cParam).ADDITIONAL_SETTINGS = settings.AdditionalCleatsSettingsText;
				}
			}

			// The engine lives only for this replay. Volumes are not postprocessed here, unlike in
			// ApplyConnectionDesign.
			using (var engine = ScriptEngineFactory.CreateConnectionScriptEngine(scriptContext, model))
            {
				// Applay model commands	
				ApplyConnectionPropData(engine, connectionData, (ConnectionModel)model, false);
			}
			// The result is true whenever the method completes. Failures within operations are
			// reported as nonconformities.
			return true;
		}

		/// <summary>
		/// Prepares the template for the connection model and applies it.
		/// </summary>
		/// <param name="scriptContext">The context that represents the script machine</param>
		/// <param name="templateString">The connection template.</param>
		/// <param name="connectionData">Instance of <see cref="ConnectionData"/>.</param>
		/// <param name="model">Instance of <see cref="IConnectionModel"/>.</param>
		/// <param name="settings">Instance of <see cref="IApplyTemplateSettings"/>.</param>
		/// <returns>Returns whether template is successfully applied or not.</returns>
		public bool ApplyTemplate(IScriptExecutionContext scriptContext, string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings)
		{
			// A typology mismatch throws from the preparation step before ApplyTemplate changes
			// connectionData or the model.
			ConnectionTemplate template = PrepareTemplateForConnectionModel(templateString, connectionData, model, settings);
			return ApplyTemplate(scriptContext, template, connectionData, model, settings);
		}

		public bool ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings, int maxOperationID)
        {
			Dictionary<int, int> operationIDToNewOperationID = new Dictionary<int, int>();
			// The template's ids are mapped to the connection's ids position by position. For
			// example, a template bearing member 1 and a connection bearing member 3 give 1→3.
			if (connectionTypology.BearingMember.BeamId != templateTypology.BearingMember.BeamId)
			{
				operationIDToNewOperationID.Add(templateTypology.BearingMember.BeamId, connectionTypology.BearingMember.BeamId);
			}

			for (int i = 0; i < connectionTypology.ConnectedMembers.Count; i++)
			{
				// Connected members are paired by index, so the template typology must have at
				// least as many connected members as the connection.
				if (connectionTypology.ConnectedMembers[i].ConnectedBeamId != templateTypology.ConnectedMembers[i].ConnectedBeamId)
				{
					operationIDToNewOperationID.Add(templateTypology.ConnectedMembers[i].ConnectedBeamId, connectionTypology.ConnectedMembers[i].ConnectedBeamId);
				}
			}
		   
			// The offset is the larger of the caller's maxOperationID and every operation id in
			// the current sequence.
			int maxOperationIdFromTemplate = maxOperationID;

			foreach (ManufacturingOperationData manufacturingOperation in connectionData.ManufacturingSequence.ManufacturingOperations)
			{
				if (manufacturingOperation.OperationId > maxOperationIdFromTemplate)
				{
					maxOperationIdFromTemplate = manufacturingOperation.OperationId;
				}
			}
			
			// Substitute all the command id in the template with real operation id
			var conTmplt = designItemTemplate.TrimStart().ChangeOperationIdsInConnectionTemplate(operationIDToNewOperationID, maxOperationIdFromTemplate);

			// Update OperationId in the template with ActualOperationId
			conTmplt = conTmplt.ToString().UpdateOperationIdWithActualId(maxOperationIdFromTemplate);

			// apply user settings
			if (settings!=null)
			{
				// Unlike the other template methods, settings text is inserted without checking
				// whether it is empty, whenever settings is non-null.
				conTmplt = conTmplt.InsertAdditionalSettings(settings.AdditionalSettingsText);
				conTmplt = conTmplt.AddEndpointSettings(settings.EndpointSettingsText);
			}

			conTmplt = conTmplt.AddAttachedElements(operationIDToNewOperationID, model);

			string res = conTmplt.ToString();

			ConnectionTemplate template = ConnectionTemplate.LoadFromString(res);

			// Applay template to model
			connectionData.ManufacturingSequence = template.ManufacturingSequence;
			connectionData.ConnectionProperties.Data.Clear();
			foreach (var cmdDataItem in template.CommandsData.Data)
			{
				// Settings are applied to each command before it is stored, including the
				// base-plate cross-section substitution.
				ApplyTemplateSettingsToCmdData(cmdDataItem.Value, settings, connectionData, model);
				connectionData.ConnectionProperties.Data.Add(cmdDataItem.Value.OperationId, cmdDataItem.Value);
			}

			// Apply model commands with volume commands
			if (settings!=null)
			{
				// Commands are replayed, with volume postprocessing, only when settings are given.
				// With null settings, connectionData is replaced but the model is not rebuilt.
				using (IConnectionScriptEngine scriptEngine = ScriptEngineFactory.CreateConnectionScriptEngine(scriptContext, model))
				{
					ApplyConnectionPropData(scriptEngine, connectionData, (ConnectionModel)model, true);
				}
			}
            // The result is true whether or not the replay ran.
            return true;
        }
		#endregion Public methods

		#region Protected and private methods

		/// <summary>
		/// Applies settings from <see cref="IApplyTemplateSettings"/> to <see cref="ConnectionCmdData"/>
		/// </summary>
		/// <param name="cmdData">Instanmce of <see cref="ConnectionCmdData"/> to change data in</param>
		/// <param name="settings">Instance of <see cref="IApplyTemplateSettings"/> to get data from</param>
		/// <param name="connectionData">Instanmce of <see cref="ConnectionData"/>.</param>
		/// <param name="model">Instance of <see cref="IConnectionModel"/>.</param>
		private void ApplyTemplateSettingsToCmdData(ConnectionCmdData cmdData, IApplyTemplateSettings settings, ConnectionData connectionData, IConnectionModel model)
        {
			// Without settings nothing is changed, including base-plate data.
			if (settings is null)
			{
				return; 
			}
			if (cmdData is AddedMemberData settableCmdData)
			{
				if (!string.IsNullOrEmpty(settings.AdditionalAddedMembersSettingsText))
					settableCmdData.ADDITIONAL_SETTINGS = settings.AdditionalAddedMembersSettingsText;
			}
			else if (cmdData is CleatData cleatData)
			{
				if (!string.IsNullOrEmpty(settings.AdditionalCleatsSettingsText))
					cleatData.ADDITIONAL_SETTINGS = settings.AdditionalCleatsSettingsText;
			}
			else if (cmdData is BasePlateData basePlateData)
			{
				// A base plate still holding the default cross-section is given the width of the
				// segment params from the lowest-id member. If Members is null, minBeamId is null
				// and nothing is assigned.
				if (basePlateData.ImportFrom == TemplatesTools.DefaultShearIronCss)
				{
					int? minBeamId = model.Members?.Values?.Min(beam => beam.Id);
					var cope = model.Members?.Values?.FirstOrDefault(beam => beam.Id == minBeamId)?.Params as ICreateSegmentParam;
					if (cope != null)
					{
						basePlateData.ImportFrom = cope.Width;
					}
				}
			}
		}

        #region Disposing

        public void Dispose()
        {
	        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
	        Dispose(disposing: true);
	        // The finalizer is suppressed because Dispose(bool) does all the cleanup.
	        GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
	        // The guard makes repeated calls do nothing after the first.
	        if (!disposedValue)
	        {
		        if (disposing)
		        {
			        try
			        {
				        // Only the reference to the script engine factory is dropped. The command
				        // factory is kept.
				        ScriptEngineFactory = null;
			        }
			        catch
			        {
				        // ignored
			        }
		        }

		        disposedValue = true;
	        }
        }

        #endregion


		#region NonConformities
		/// <summary>
		/// Adds the error to the nonconformities of the script context and to the log.
		/// </summary>
		/// <param name="scriptContext">The context that represents the script machine</param>
		/// <param name="ex">Instance of <see cref="Exception"/></param>
        private void RaiseScriptError(IScriptExecutionContext scriptContext, Exception ex)
        {
            // A NotActiveBeamException is reported as a warning; every other exception is reported
            // as an error.
            var severity = NonConformitySeverity.sError;
            if (ex is NotActiveBeamException)
                severity = NonConformitySeverity.sWarning;

            var nc = new OperationError(Guid.NewGuid());
            nc.SetSeverity(severity);
            // The operation id is taken from the context, which callers set before each step; the
            // error is filed under that operation.
            nc.SetOperationId(scriptContext.CurrentOperationID);
            nc.SetMessage(ex.Message);

            scriptContext.NonConformities.Add(nc);

			// Unlike the segment variant, the exception is also logged.
			_logger.LogError("RaiseScriptError", ex);
        }

		/// <summary>
		/// Adds the error of a failed segment creation to the nonconformities of the script context.
		/// </summary>
		/// <param name="scriptContext">The context that represents the script machine</param>
		/// <param name="ex">Instance of <see cref="Exception"/></param>
        private void RaiseSegmentScriptError(IScriptExecutionContext scriptContext, Exception ex)
        {
            var nc = new OperationError(Guid.NewGuid());
            nc.SetSeverity(NonConformitySeverity.sError);
            // The operation id is stored negated, and nothing is logged, unlike RaiseScriptError.
            nc.SetOperationId(-scriptContext.CurrentOperationID);
            nc.SetMessage(ex.Message);

            scriptContext.NonConformities.Add(nc);
        }
		#endregion NonConformities

        /// <summary>
        /// Apply the properties from ConnectionCmdData to the model
        /// </summary>
        /// <param name="engine">Script engine which allows to access the script variables</param>
        /// <param name="connectionData"></param>
        /// <param name="model">Connection model</param>
        /// <param name="processVolumes">True if the created parts should be postprocessed</param>
        private void ApplyConnectionPropData(IConnectionScriptEngine engine, ConnectionData connectionData, ConnectionModel model, bool processVolumes = false)
        {
            ConnectionPropData connectionPropData = connectionData.ConnectionProperties;

            // Without a sequence, nothing runs and the model is left unchanged.
            if (connectionData.ManufacturingSequence != null)
            {
                foreach (ManufacturingOperationData manufacturingOperation in connectionData.ManufacturingSequence.ManufacturingOperations)
                {
                    // Set first, so that any error in this step is reported under this operation.
                    engine.ScriptContext.SetCurrentOperationID(manufacturingOperation.OperationId);
                    try
                    {
                        ConnectionCmdData connecCmdData = connectionPropData.Data[manufacturingOperation.OperationId];
                        object scriptParams = CommandFactory.CreateParams(engine, connecCmdData);
                        // The command is looked up by the command id of the sequence entry, and
                        // the parameters by the operation id.
                        CommandFactory.GetCommand(manufacturingOperation.ConnectionCommandId).Execute(engine.ScriptContext, scriptParams, model);

                        if (processVolumes)
                        {
                            PostprocessConnectionPartData(engine, model, manufacturingOperation.ConnectionCommandId, connectionData, connecCmdData);
                        }

                        // Recorded only after the command and any postprocessing succeed. A failed
                        // operation leaves no mapping entry.
                        model.PartToOperationIdMapping.Add(manufacturingOperation.OperationId, scriptParams);
                    }
                    catch (Exception ex)
                    {
                        // The error is reported and the loop goes on to the next operation, so a
                        // single failure does not stop the replay.
                        RaiseScriptError(engine.ScriptContext, ex);
                    }
                }
            }
        }

        private void PostprocessConnectionPartData(IConnectionScriptEngine engine, IConnectionModel model, Guid commandId, ConnectionData connectionData, ConnectionCmdData connecCmdData)
        {
	        PlateDataBase plateData;
	        // Plate data comes from a segment stub, from negative-volume data, or from the command
	        // data itself if that is plate data; otherwise it is null.
	        if (connecCmdData is BeamSegmentStubData beamSegmentStubData)
		        plateData = beamSegmentStubData.PlateData;
	        else if (connecCmdData is NegativeVolumeData negativeVolumeData)
		        plateData = negativeVolumeData.PlateData;
	        else
		        plateData = connecCmdData as PlateDataBase;

	        IEnumerable<IConnectionPart> allPlates = null;
	        // the values need to be processed for EditorData plates
	        if (plateData?.PlateEditorData != null && plateData.PlateEditorData.Count > 0)
	        {
		        // These are the plates made by this operation. The list is kept in allPlates and
		        // reused by the fastener sections below.
		        allPlates = ConnectionModelSelectionMethods.GetPlates(connectionData, model, connecCmdData.OperationId);
		        foreach (var plate in allPlates)
		        {
			        var modelPlate = plate as IPlate;
			        if (modelPlate == null)
				        continue;

			        // The editor entry is matched by part type, comparing the two enums as
			        // integers.
			        PlateEditorData plateEditorData = plateData.PlateEditorData.FirstOrDefault(data => (int)data.PartType == (int)modelPlate.ConnectionPartType);
			        if (plateEditorData == null)
			        {
				        // first plate to add is the default plate, which is BasePlate on default
				        if (modelPlate.ConnectionPartType == ConnectionPartType.BasePlate || (int) plateData.PlateEditorData[0].PartType == (int) PartType.Undefined)
					        plateEditorData = plateData.PlateEditorData[0];
			        }

			        if (plateEditorData != null && plateEditorData.PlateEditorSourceItems.Any())
			        {
				        PlateEditorSource olsPlate = modelPlate.PlateEditorSource;
				        if (olsPlate != null)
				        {
					        // The editor region is built from the plate's connected parts plus its
					        // grips, without duplicates.
					        List<int> plateIDs = ConnectionModelSelectionMethods.GetIConnectedParts(modelPlate, model);

					        foreach (int partID in olsPlate.PlateGrips)
					        {
						        if (!plateIDs.Contains(partID))
						        {
							        plateIDs.Add(partID);
						        }
					        }

					        // The region is computed from the plate's outline in its local
					        // coordinate system, using all the editor entries.
					        var editorRegion = PlateVolumeHelpers.GetEditorRegion(PlateVolumeHelpers.GetPlateOutline(modelPlate.Geometry, modelPlate.LCS), modelPlate.ConnectionPartType, plateIDs, plateData.PlateEditorData, 0d, null);
					        if (editorRegion != null)
					        {
						        // The part list is fetched again, so the region is applied using
						        // the connected parts only, without the grips added above.
						        plateIDs = ConnectionModelSelectionMethods.GetIConnectedParts(modelPlate, model);
						        modelPlate.ApplyEditorRegion(engine.ScriptContext, model, editorRegion.Item1, editorRegion.Item2, plateIDs);
					        }
				        }
			        }
		        }
	        }

            // Only boltable command data that has an anchoring editor gets its fastener grids
            // prepared.
            var boltableData = connecCmdData as IBoltableData;
            AnchoringEditorData2 anchoringEditorData = boltableData?.Fastening?.AnchoringEditor2;
            if (anchoringEditorData != null)
            {
	            if (commandId == ConnectionCmdTypes.ConnectorGridCommandGuid)
	            {
		            // For a connector grid command, the grid whose Id equals the operation id is
		            // used, together with the matching grid param from ParamsInt. Only the first
		            // bolt-grid editor is applied to it.
		            IFastenerGrid grid = model.FastenerGrids.Values.First(fastenerGrid => fastenerGrid.Id == connecCmdData.OperationId);
		            IConnectorGridParam gridParam = model.ParamsInt.Values.FirstOrDefault(param => (param as IConnectorGridParam)?.OperationId == connecCmdData.OperationId) as IConnectorGridParam;
		            model.FastenerBuilder.PrepareWeldFasteners(grid, anchoringEditorData.BoltGridEditors.FirstOrDefault(), gridParam);
	            }
	            else
	            {
		            if(allPlates == null)
		            {
			            allPlates = ConnectionModelSelectionMethods.GetPlates(connectionData, model, connecCmdData.OperationId);
		            }

		            // For every other command, each plate's grids are paired with the bolt-grid
		            // editors by index. For example, three grids and two editors leave the third
		            // grid unprepared, and each plate starts again at editor 0.
		            foreach (var plate in allPlates)
		            {
			            IPlate modelPlate = plate as IPlate;
			            if (modelPlate == null)
				            continue;
			            IEnumerable<IFastenerGrid> grids = model.GetFastenerGrids(modelPlate);
			            if (grids == null)
				            continue;

			            int i = 0;
			            foreach (var grid in grids)
			            {
				            if (grid == null)
					            continue;
				            // The index counts only non-null grids, so a null grid does not use up
				            // an editor.
				            if (anchoringEditorData.BoltGridEditors.Count > i)
					            model.FastenerBuilder.PrepareWeldFasteners(grid, anchoringEditorData.BoltGridEditors[i], null);
				            i++;
			            }
		            }
	            }
            }

            // TIMBER
            var timberConnectingPlateData = connecCmdData as TimberConnectingPlateData;
            // For timber connecting plates, each grid is paired with either the close-edge or the
            // mid-girth fastening, depending on the plates it holds.
            if (timberConnectingPlateData != null)
            {
	            FasteningData fasteningCloseEdge = timberConnectingPlateData.FasteningCloseEdge;
	            FasteningData fasteningMidGirth = timberConnectingPlateData.FasteningMidGirth;
	            if (allPlates == null)
	            {
		            allPlates = ConnectionModelSelectionMethods.GetPlates(connectionData, model, connecCmdData.OperationId);
	            }
	            foreach (var plate in allPlates)
	            {
		            IPlate modelPlate = plate as IPlate;
		            if (modelPlate == null)
			            continue;
		            IEnumerable<IFastenerGrid> grids = model.GetFastenerGrids(modelPlate);
		            if (grids == null)
			            continue;

		            int i = 0;
		            foreach (var grid in grids)
		            {
			            if (grid == null)
				            continue;

			            // A grid that touches a TimberBase plate counts as close-edge. Close-edge
			            // is checked first, so it takes precedence when a grid touches both kinds
			            // of plate.
			            bool isGridOnCloseEdge = grid.FastenerGridParts.Any(o => o.ChildPart is IPlate plateChild && plateChild.ConnectionPartType == ConnectionPartType.TimberBase);
			            bool isGridOnMidGirth = grid.FastenerGridParts.Any(o => o.ChildPart is IPlate plateChild && plateChild.ConnectionPartType == ConnectionPartType.TimberGusset);
			            // The index advances for every non-null grid whatever its kind. For
			            // example, grids [close, mid, close] use close-edge editor 0, mid-girth
			            // editor 1 and close-edge editor 2.
			            if (isGridOnCloseEdge && fasteningCloseEdge.AnchoringEditor2.BoltGridEditors.Count > i)
			            {
				            model.FastenerBuilder.PrepareWeldFasteners(grid, fasteningCloseEdge.AnchoringEditor2.BoltGridEditors[i], null);
			            }
			            else if (isGridOnMidGirth && fasteningMidGirth.AnchoringEditor2.BoltGridEditors.Count > i)
			            {
				            model.FastenerBuilder.PrepareWeldFasteners(grid, fasteningMidGirth.AnchoringEditor2.BoltGridEditors[i], null);
			            }
			            i++;
		            }
	            }
            }

	        TimberGussetPlateData timberGussetPlateData = connecCmdData as TimberGussetPlateData;
	        // For timber gusset plates, every scabbed member that has an anchoring editor is
	        // applied in turn to all the plates' grids.
	        if (timberGussetPlateData != null)
	        {
		        if (allPlates == null)
		        {
			        allPlates = ConnectionModelSelectionMethods.GetPlates(connectionData, model, connecCmdData.OperationId);
		        }

		        // Members without fastening data are skipped. Each remaining member's editors are
		        // matched to the grids by index, starting again at 0 on each plate.
		        foreach (IBoltableData scabbedMember in timberGussetPlateData.TimberGussetMemberData)
		        {
			        AnchoringEditorData2 anchoringEditorDataMidGirth = scabbedMember?.Fastening?.AnchoringEditor2;
			        if (anchoringEditorDataMidGirth == null)
				        continue;

			        foreach (var plate in allPlates)
			        {
				        IPlate modelPlate = plate as IPlate;
				        if (modelPlate == null)
					        continue;
				        IEnumerable<IFastenerGrid> grids = model.GetFastenerGrids(modelPlate);
				        if (grids == null)
					        continue;

				        int i = 0;
				        foreach (var grid in grids)
				        {
					        if (grid == null)
						        continue;

					        if (anchoringEditorDataMidGirth.BoltGridEditors.Count > i)
						        model.FastenerBuilder.PrepareWeldFasteners(grid, anchoringEditorDataMidGirth.BoltGridEditors[i], null);
					        i++;
				        }
			        }
		        }
			}
        }

		#endregion Protected and private methods
	}
}
