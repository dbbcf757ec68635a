/*
 * Lets a connection item manage its design data: it writes a thumbnail image, opens the template
 * manager, and classifies the connection's typology. It applies stored designs or template files
 * as operation commands and runs undo/redo self-modifications. These self-modifications update
 * parameters, loads or members. Most changes follow one sequence: change the collections in
 * DataWs, report each change as a WsDataRecord through ConnItemPersitence.DataRecorderUpdate, then
 * call FullRegenerateConnection or FullRegenerateCalcCases so the model and checks match the data.
 * ApplyConnectionDesign keeps a binary snapshot of the data so it can restore the connection if
 * the operation fails.
 */
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Template;
using SyneLin.Connections.Topology;
using SyneLin.ConnectionService;
using SyneLin.PictureGallery;
using SyneLin.Templates;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using PrideZa.FileLocking;
using PrideZa.FemSolverAbstraction.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using Unity;
using Unity.Resolution;
using CI.Common;
using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Properties;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{

    /// <summary>
    /// Class represents connection that shoud be persist
    /// </summary>
    public partial class ConnEditorItem : IConnEditorItem
    {
        /// <summary>
        /// Saves the thumbnail, creates the directory if doesnt exist.
        /// </summary>
        public void CreateThumbnail()
        {
            // Any failure here, including a missing gallery controller or an IO error, is logged
            // and swallowed, so a thumbnail never stops the caller.
            try
            {
                // The presenter lookup uses the connection gallery registration id; a null result
                // skips all thumbnail work.
                var pictureGallery = GetPictureGalleryController().GetPresenter(GallerySupportForConnection.registrationID);

                if (pictureGallery != null)
                {
                    // The image goes to
                    // <ProjectPathRoot>/<ProjectDir>/Thumbnails/<ConnectionID>.png; the command
                    // argument also takes the first gallery presenter, which may be null if the
                    // collection is empty.
                    string thumbnailDir = Path.Combine(ProjectPathRoot, DefaultFileNames.ProjectDir, "Thumbnails");
                    CreateThumbnailCommandArg arg = new CreateThumbnailCommandArg(this, pictureGallery.FirstOrDefault(), Path.Combine(thumbnailDir, $"{ConnectionID.ToString()}.png"));


                    // The directory is created before the lock file below, because the lock file
                    // sits in the same folder.
                    if (!Directory.Exists(thumbnailDir))
                    {
                        ideaLogger.LogTrace($"Create directory: '{thumbnailDir}'");
                        Directory.CreateDirectory(thumbnailDir);
                    }

                    // The lock file sits next to the image, named for example "<id>.png.lock", and
                    // is held for the whole render, then released by Dispose at the end of the
                    // using block.
                    using (var lockObj = new LockFile(arg.FileName + ".lock"))
                    {
                        ideaLogger.LogInformation($"CreateThumbnail: '{arg.FileName}'");
                        CreateThumbnailCommand.Execute(arg);
                    }
                }
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("CreateThumbnail failed.", exc);
                // Errors are not critical. It's not needed for proper computation.
            }
        }

        /// <summary>
        /// Opens TemplateFileManager
        /// </summary>
        public void OpenTemplateManager()
        {
            // The provider returned here is used with no null check, so it must be present when
            // the template manager is opened.
            ITemplateFileProvider templateFileProvider = GetTemplateProvider();

            // Types of templates that we want to open
            var templates = new List<Tuple<string, ITemplateRequest>>
            {
                new Tuple<string, ITemplateRequest>(Resources.ConnectionTemplates, new SimpleStringRequest("Connection")),
                new Tuple<string, ITemplateRequest>(Resources.AllTemplates, new SimpleStringRequest("")),
            };


            // The manager opens with the application main window as owner and the two filters
            // above. The connection filter uses the request "Connection" and the all-templates
            // filter uses an empty request string.
            templateFileProvider.BeginOpenTemplateManager(Application.Current.MainWindow, templates, asyncResult =>
            {
            }, null);

        }

        /// <summary>
        /// Classifies the current ConnectionModel into a typology; the filter is passed unchanged
        /// to the factory.
        /// </summary>
        public PrideZa.ConDesignProposer.Common.ConTypology GetConTypology(
            IEnumerable<int> filter)
        {
            // A new factory is created for each call, so no classification state carries over
            // between calls.
            ConTypologyFactory conTypFactory = new ConTypologyFactory();
            return conTypFactory.ClassifyTypology(this.ConnectionModel, filter);

        }

        /// <summary>
        /// Pulls every operation parameter record out of a design item's manufacture template. It
        /// returns an empty list when the template's data version is newer than 31.
        /// </summary>
        public List<SyneLin.Connections.Data.ConnectionCmdData> GetOpIdentsFromConDesignItem(
            IConDesignItem designItem,
            PrideZa.ConDesignProposer.Common.ConTypology typology)
        {
            List<SyneLin.Connections.Data.ConnectionCmdData> ret = new List<SyneLin.Connections.Data.ConnectionCmdData>();

            // The design item's Version string must be numeric, or int.Parse throws a
            // FormatException here.
            int version = int.Parse(designItem.Version);
            // The template is stored Base64-encoded and decodes to data-contract XML.
            string template_xml = designItem.DesignData.Manufacture.GetTemplate().Base64Decode();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(template_xml);
            XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
            mgr.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
            // The version is read from the first Version element in the data-contract namespace.
            // If its text is not an integer, TryParse leaves version_test at 0.
            int.TryParse(doc.SelectSingleNode("//dc:Version", mgr).InnerText, out int version_test);
            // Templates with version 32 or higher are not read. 31 and older go on to
            // deserialization.
            if (version_test > 31)
            {
                return ret;
            }

            SyneLin.Connections.Data.ConnectionData cd = TemplatesTools.XmlToTemplate(template_xml);

            // Entries are added in the dictionary's enumeration order. Only the values go into the
            // result and the integer keys are dropped.
            foreach (KeyValuePair<int, SyneLin.Connections.Data.ConnectionCmdData> c in cd.Properties.Items)
            {
                ret.Add(c.Value);
            }

            return ret;
        }

        /// <summary>
        /// Applies a Base64 design template to this connection and adds its operations to
        /// DataWs.OpCommands. It returns one Add record per new operation. On any exception the
        /// data is restored from a snapshot and the exception is rethrown.
        /// </summary>
        public List<SyneLin.Common.WsDataRecord> ApplyConnectionDesign(
            string designItemTemplate,
            PrideZa.ConDesignProposer.Common.ConTypology templateTypology,
            PrideZa.ConDesignProposer.Common.ConTypology connectionTypology,
            TemplateSetting setting)
        {
            ideaLogger.LogDebug("ApplyConnectionDesign");

            // store the original values that we can restore in the case of error
            int opBaseID = 0;
            // The base id is the largest Id among existing operation commands, for example 7 for
            // commands with ids 3 and 7. With no commands it stays 0.
            if (DataWs.OpCommands.Any())
            {
                opBaseID = DataWs.OpCommands.Values.Max(val => val.Id);
            }
            // The binary snapshot is taken before the try block, so the catch below can always
            // restore the state from before this call.
            byte[] originalValuesIdx = SyneLin.Common.DataSerializer.WriteBIN(this.ConnItemPersitence.DataWs, typeof(ConnectionDataContract));

            try
            {
                // Apply assembly
                List<SyneLin.Common.WsDataRecord> ret = new List<SyneLin.Common.WsDataRecord>();
                SyneLin.Connections.Data.ConnectionData cd = null;

                var template_XML_String = designItemTemplate.Base64Decode();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(template_XML_String);
                XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
                mgr.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
                // Same version gate as GetOpIdentsFromConDesignItem. Here a template newer than 31
                // throws, so the catch restores the snapshot.
                int.TryParse(doc.SelectSingleNode("//dc:Version", mgr).InnerText, out int version_test);
                if (version_test > 31)
                {
                    throw new InvalidOperationException(Resources.CanotApplyTemplate);
                }

                // Stored wizard settings are used only when they exist and match the current
                // design code. Otherwise defaults for that code are built.
                WizardSettings wizardsettings = SyneLin.Common.SettingsStorage.ReadData<WizardSettings>();
                if (wizardsettings == null || wizardsettings.DesignCode != DataWs.HeaderData.DesignCode)
                {
                    wizardsettings = WizardSettings.Default(DataWs.HeaderData.DesignCode);
                }

                ApplyTemplateSettings templateSettings = new ApplyTemplateSettings();
                // Material overrides are set only when some material is flagged as the default
                // plate material. A material with Id 5 gives the value "#5".
                MaterialMprlData plateMaterial = DataWs.Materials.Values.FirstOrDefault(mat => mat.IsDefaultPlateMaterial)?.IdMprl;
                if (plateMaterial != null)
                {
                    templateSettings.PlateMaterial = "#" + plateMaterial.Id.ToString();

                    // For EC3 and EC3_English the weld material uses the same "#<id>" reference as
                    // the plate. Other codes take the name of the wizard's default welding
                    // material.
                    switch (DataWs.HeaderData.DesignCode)
                    {
                        case CodeType.EC3:
                        case CodeType.EC3_English:
                            templateSettings.WeldMaterial = "#" + plateMaterial.Id.ToString();
                            break;
                        default:
                            templateSettings.WeldMaterial = wizardsettings.DefaultWeldingMaterial.ReadMprlName();
                            break;
                    }
                }

                // Without a setting, the profile and stiffening-member cross-section names are
                // left as the ApplyTemplateSettings defaults.
                if (setting != null)
                {
                    templateSettings.ProfileName = "#" + setting.DefaultCleatCrossSectionID.ToString();
                    templateSettings.StiffMemberCrossSectionName = "#" + setting.DefaultStiffMemberCrossSectionID.ToString();
                }

                // The connection operations service builds the assembly from the template, the two
                // typologies, the settings and the base id, and returns the resulting connection
                // data.
                cd = this.ConnectionOperations.ApplyConnectionDesign(this.ScriptContext, designItemTemplate, templateTypology, connectionTypology, templateSettings, opBaseID);

                // update values and create OpCommands
                CheckSetupData.TypeTable solTypeTable = new CheckSetupData.TypeTable();

                // Each operation in the sequence becomes one OpCommandData. Its parameter record
                // is looked up by ParameterId, so that key must exist in cd.Properties.Items.
                foreach (ManufacturingOperationData op in cd.Sequence.Operations)
                {
                    ConnectionCmdData cmdData = cd.Properties.Items[op.ParameterId];

                    // CM to DT conversion
                    ILibCmdItem libCmdItem = Owner.LibCmdFactory.CreateType(op.CommandId);

                    // The parameter record is converted into library item data for the operation's
                    // command type.
                    LibItemData itemData = libCmdItem.FromCM(cmdData, this);
                    // Only templates older than 31 are upgraded. For example, version 30 runs
                    // VersionUpdate(itemData, 30) and converts back, while exactly 31 is used as
                    // is. If the version could not be parsed it counts as 0 and is upgraded too.
                    if (version_test < 31)
                    {
                        // data update
                        libCmdItem.VersionUpdate(itemData, version_test);
                        // The name is saved first because ToCM rebuilds the record, and it is put
                        // back afterwards.
                        string name = cmdData.Name;
                        cmdData = libCmdItem.ToCM(itemData, this);
                        // keep original name
                        cmdData.Name = name;
                    }


                    // When a setting is given it is applied to the parameter record. The item data
                    // is then rebuilt so that the stored Data reflects the applied setting.
                    if (setting != null)
                    {
                        AplyTemplateSettingCommand.Execute(cmdData, setting);
                        itemData = libCmdItem.FromCM(cmdData, this);
                    }

                    // The new command reuses the operation's ParameterId as its Id and its key in
                    // OpCommands.
                    OpCommandData opData = new OpCommandData
                    {
                        CommandId = op.CommandId,
                        Id = op.ParameterId,
                        Data = itemData,
                        Name = cmdData.Name,
                    };

                    libCmdItem.SetOperationID(opData.Id, opData.Data);
                    // Dictionary.Add throws if an id already exists, which sends control to the
                    // catch and rolls back the whole application.
                    DataWs.OpCommands.Add(opData.Id, opData);
                    ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = opData.Id, Value = opData, Type = TypeIdent.cnOpCommand.ToString() });
                }

                // The records are reported only after every operation is added, and regeneration
                // runs after that so the rebuilt model sees the complete data.
                ConnItemPersitence.DataRecorderUpdate(ret);
                this.FullRegenerateConnection();

                return ret;
            }
            catch (Exception exc)
            {
                ideaLogger.LogDebug("ApplyConnectionDesign failed - set the original connection data", exc);
                // The snapshot is deserialized and set as the working data, then the model is
                // regenerated to match it, before the original exception is rethrown.
                this.ConnItemPersitence.SetWsData(SyneLin.Common.DataSerializer<ConnectionDataContract>.ReadBIN(originalValuesIdx));
                this.FullRegenerateConnection();
                throw;
            }
        }

        /// <summary>
        /// Get load case by id
        /// </summary>
        /// <param name="lcid"></param>
        /// <returns></returns>
        public SyneLin.Connections.Model.ConnectionCalcCase GetLoadCase(int lcid)
        {
            // Delegates to the FEM part of the item, which resolves the load case by its id.
            return this.ConItemFEM.GetLoadCase(lcid);
        }

        /// <summary>
        /// The project root is always read through from the persistence object, so it reflects any
        /// later change to the working directory.
        /// </summary>
        internal string ProjectPathRoot
        {
            get
            {
                return ConnItemPersitence.ProjectPathRoot;
            }
        }

        /// <summary>
        /// Unity calls this injection method when it builds or resolves the item. It passes the
        /// string registered under the name "ProjectWorkingDir".
        /// </summary>
        [InjectionMethod]
        public void SetProjectWorkingDir([Dependency("ProjectWorkingDir")] string dir)
        {
            // Forwards the directory to the persistence object, which owns the project paths read
            // by ProjectPathRoot.
            this.ConnItemPersitence.SetProjectWorkingDir(dir);
        }

        /// <summary>
        ///  Create ConnectionPart outlines, DrawObjects and reevaluates the checks.
        /// </summary>
        internal void FullRegenerateConnection()
        {
            ideaLogger.LogDebug("FullRegenerateConnection");
            // Every change path in this file ends here after its data records are sent, so
            // outlines, drawing objects and checks match DataWs.
            conItemModel.FullRegenerateConnection();
        }

        /// <summary>
        /// Gets values from FEM and performs calculations based on these results. 
        /// Values are stored. The evaluation can not succeed if the FEM fails, so the InstatceInfo state is updated, 
        /// to reflect the state of FEM - obsolete, failed etc. depending on the result
        /// </summary>
        internal void EvaluateResults(IEnumerable<CalculationOutput> outputFiles)
        {
            //Path needed for logging
            string logPath = Path.Combine(this.ConnItemPersitence.ProjectPathRoot, "Archiv");
            // The check component reads the given calculation outputs and logs to the "Archiv"
            // folder under the project root.
            this.ConItemChecks.EvaluateResults(outputFiles, logPath);
        }

        /// <summary>
        ///  Create new load cases, based on FEM component data
        /// </summary>
        private void FullRegenerateCalcCases()
        {
            // Used by the UpdateLoading modification after the loads and forces have been
            // replaced.
            this.ConItemFEM.FullRegenerateCalcCases();
        }


        /// <summary>
        ///  Calculate the most conservative resistances for each ElementForce item
        /// </summary>
        public List<InternalForcesData> CalcResistances()
        {
            // The whole calculation is done by the FEM part of the item.
            return this.ConItemFEM.CalcResistances();
        }


        /// <summary>
        /// An undo / redo self modifying proccess. This method writes and remove transaction is written part in the PlugInMng.OnTransaction
        /// </summary>
        /// <param name="idContract">A PlugInID identifier carying information about the calling module and idContract</param>
        /// <param name="dataModif">A PlugInModification identifier carying the inputs for the self modification</param>
        public SyneLin.Common.SelfModifResult SelfModif(string idContract, byte[] dataModif)
        {
            // The result starts out as a default SelfModifResult. If the transaction id cannot be
            // decoded, or its name matches no branch below, it is returned unchanged.
            SyneLin.Common.SelfModifResult ret = new SyneLin.Common.SelfModifResult();
            try
            {
                // Item2 of the decoded transaction names the kind of change, and each branch
                // deserializes dataModif into the argument type that the change expects.
                if (TaskTable.TryDecodeTransaction(idContract, out var ret_transaction))
                {
                    ideaLogger.LogDebug($"SelfModif '{ret_transaction.Item1}' '{ret_transaction}'");

                    // PreDesign replaces an existing operation command with the same Id. If no
                    // such command exists, nothing changes and ret.Data is left unset.
                    if (ret_transaction.Item2 == "PreDesign")
                    {
                        ideaLogger.LogDebug("SelfMofif.PreDesign");
                        OpCommandData opCommandData = SyneLin.Common.DataSerializer<OpCommandData>.ReadBIN(dataModif);
                        SyneLin.Common.WsDataRecord regT = null;

                        // FirstOrDefault on the dictionary returns a default pair with a null
                        // Value when the id is missing, so the null check below is the existence
                        // test.
                        var item = DataWs.OpCommands.FirstOrDefault(val => val.Key == opCommandData.Id);
                        if (item.Value != null)
                        {
                            DataWs.OpCommands[item.Key] = opCommandData;

                            regT = new SyneLin.Common.WsDataRecord() { Action = WsDataRecordAction.Update, Id = opCommandData.Id, Value = opCommandData, Type = TypeIdent.cnOpCommand.ToString() };
                            var l = new List<SyneLin.Common.WsDataRecord>() { regT };
                            this.ConnItemPersitence.DataRecorderUpdate(l);

                            this.FullRegenerateConnection();
                            ret.Data = l;
                            return ret;
                        }
                    }
                    else if (ret_transaction.Item2 == "ApplyTemplate")
                    {
                        ideaLogger.LogDebug("SelfMofif.ApplyTemplate");
                        // The argument carries a template file path and setting, and is passed on
                        // to ApplyTemplate.
                        ApplyTemplateArg applyTemplateArg = SyneLin.Common.DataSerializer<ApplyTemplateArg>.ReadBIN(dataModif);

                        List<WsDataRecord> reg = ApplyTemplate(applyTemplateArg.TemplateFilePath, applyTemplateArg.Setting);
                        ret.Data = reg;
                    }
                    else if (ret_transaction.Item2 == "ApplySimpleTemplate")
                    {
                        ideaLogger.LogDebug("SelfMofif.ApplySimpleTemplate");
                        ApplyTemplateArg applyTemplateArg = SyneLin.Common.DataSerializer<ApplyTemplateArg>.ReadBIN(dataModif);

                        // For a simple template the argument also names the main member and the
                        // attached members.
                        List<WsDataRecord> reg = ApplySimpleTemplate(applyTemplateArg.TemplateFilePath, applyTemplateArg.Setting, applyTemplateArg.MainMember, applyTemplateArg.AttachedMembers);
                        ret.Data = reg;
                    }
                    else if (ret_transaction.Item2 == "SetParamToModel")
                    {
                        ideaLogger.LogDebug("SelfMofif.SetParamToModel");
                        List<ParameterData> parameters = SyneLin.Common.DataSerializer<List<ParameterData>>.ReadBIN(dataModif);
                        // The parameter values are merged and applied through SetParamToModel,
                        // which also regenerates the connection.
                        List<WsDataRecord> reg = this.SetParamToModel(parameters);
                        ret.Data = reg;
                    }
                    else if (ret_transaction.Item2 == "DeleteAllLoading")
                    {
                        ideaLogger.LogDebug("SelfMofif.DeleteAllLoading");

                        var ret_tmp = new List<SyneLin.Common.WsDataRecord>();

                        // A Delete record is made for every load and every internal force before
                        // each collection is cleared, so an undo can restore the removed values.
                        foreach (KeyValuePair<int, LoadEffectData> c in DataWs.Loads)
                        {
                            ret_tmp.Add(new SyneLin.Common.WsDataRecord() { Action = WsDataRecordAction.Delete, Id = c.Key, Value = c.Value, Type = TypeIdent.cnLoads.ToString() });
                        }
                        DataWs.Loads.Clear();

                        foreach (KeyValuePair<int, InternalForcesData> c in DataWs.Forces)
                        {
                            ret_tmp.Add(new SyneLin.Common.WsDataRecord() { Action = WsDataRecordAction.Delete, Id = c.Key, Value = c.Value, Type = TypeIdent.cnIForces.ToString() });
                        }
                        DataWs.Forces.Clear();

                        // Only the data records are sent here; this branch does not call a
                        // regeneration method.
                        this.ConnItemPersitence.DataRecorderUpdate(ret_tmp);
                        ret.Data = ret_tmp;

                    }
                    else if (ret_transaction.Item2 == "UpdateLoading")
                    {
                        ideaLogger.LogDebug("SelfMofif.ApplyConnectionDesign");

                        var ret_tmp = new List<SyneLin.Common.WsDataRecord>();
                        var loadingPattern = new List<InternalForcesData>();
                        var percLoadingPattern = new List<InternalForcesData>();

                        // The internal forces referenced by the first load are kept as a pattern
                        // before everything is cleared. Ids with no entry in Forces or
                        // ForcesPercentage are skipped.
                        if (DataWs.Loads.Count > 0)
                        {
                            try
                            {
                                var l = DataWs.Loads.First();
                                foreach (int fi in l.Value.InternalForces)
                                {
                                    if (DataWs.Forces.ContainsKey(fi))
                                    {
                                        var o = DataWs.Forces[fi];
                                        loadingPattern.Add(o);
                                    }
                                }
                                foreach (int fi in l.Value.InternalForces)
                                {
                                    if (DataWs.ForcesPercentage.ContainsKey(fi))
                                    {
                                        var o = DataWs.ForcesPercentage[fi];
                                        percLoadingPattern.Add(o);
                                    }
                                }
                            }
                            catch
                            {
                                // If reading the pattern fails, no absolute pattern is passed to
                                // the update command.
                                loadingPattern = null;
                            }
                        }

                        foreach (KeyValuePair<int, LoadEffectData> c in DataWs.Loads)
                        {
                            ret_tmp.Add(new SyneLin.Common.WsDataRecord() { Action = WsDataRecordAction.Delete, Id = c.Key, Value = c.Value, Type = TypeIdent.cnLoads.ToString() });
                        }
                        DataWs.Loads.Clear();

                        foreach (KeyValuePair<int, InternalForcesData> c in DataWs.Forces)
                        {
                            ret_tmp.Add(new SyneLin.Common.WsDataRecord() { Action = WsDataRecordAction.Delete, Id = c.Key, Value = c.Value, Type = TypeIdent.cnIForces.ToString() });
                        }
                        DataWs.Forces.Clear();

                        // Percentage forces are also deleted here, unlike DeleteAllLoading, and
                        // each gets its own record type.
                        foreach (KeyValuePair<int, InternalForcesData> c in DataWs.ForcesPercentage)
                        {
                            ret_tmp.Add(new SyneLin.Common.WsDataRecord() { Action = WsDataRecordAction.Delete, Id = c.Key, Value = c.Value, Type = TypeIdent.cnIForcesPercentage.ToString() });
                        }
                        DataWs.ForcesPercentage.Clear();

                        // The new load cases come from dataModif. The command receives them with
                        // the cleared DataWs, the patterns and the record list that already holds
                        // the Delete records.
                        List<CalcCaseData> uls = SyneLin.Common.DataSerializer<List<CalcCaseData>>.ReadBIN(dataModif);
                        {
                            UpdateLoadingCmdParam arg = new UpdateLoadingCmdParam
                            {
                                LoadCases = uls,
                                Data = DataWs,
                                DataRecords = ret_tmp,
                                LoadingPattern = loadingPattern,
                                LoadingPercentagePattern = percLoadingPattern
                            };

                            UpdateLoadingCommand updateLoadingCommand = new UpdateLoadingCommand();
                            updateLoadingCommand.Execute(arg);

                            // Records are taken from arg.DataRecords, and the calc cases are
                            // rebuilt from the new loading instead of regenerating the connection.
                            this.ConnItemPersitence.DataRecorderUpdate(arg.DataRecords);
                            this.FullRegenerateCalcCases();

                            ret.Data = ret_tmp;
                        }
                    }
                    else if (ret_transaction.Item2 == "AddConnection")
                    {
                        ideaLogger.LogDebug("SelfModif.AddConnection");

                        AddConnectionArg arg = SyneLin.Common.DataSerializer<AddConnectionArg>.ReadBIN(dataModif);
                        // The AddConnection command works on DataWs using the owner's Unity
                        // container and returns the records it created.
                        List<WsDataRecord> reg = AddConnection.Execute(this.DataWs, arg, this.ConnItemPersitence.Owner.Container);

                        this.ConnItemPersitence.DataRecorderUpdate(reg);

                        ret.Data = reg;

                        // The connection is regenerated before cleanup, then again after
                        // CleanUpOperations changes the command data.
                        this.FullRegenerateConnection();

                        // cleanUp
                        if (this.DataWs.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.FEA)
                        {
                            // Cleanup runs only when the analysis type is not FEA. It appends an
                            // Update record for every operation command to the same list returned
                            // in ret.Data.
                            this.CleanUpOperations(this.DataWs.OpCommands.Values, reg, this.ConnItemPersitence.Owner.Container);
                        }

                        this.FullRegenerateConnection();
                    }
                    else if (ret_transaction.Item2 == "ApplyConnectionDesign")
                    {
                        // The template, both typologies and the setting are passed unchanged to
                        // ApplyConnectionDesign, which rolls back its own changes if it fails.
                        ApplyConDesignItemArg applyConDesignItemArg = SyneLin.Common.DataSerializer<ApplyConDesignItemArg>.ReadBIN(dataModif);
                        List<WsDataRecord> reg = this.ApplyConnectionDesign(applyConDesignItemArg.Template,
                                                                            applyConDesignItemArg.TemplateTypology,
                                                                            applyConDesignItemArg.ConnectionTypology,
                                                                            applyConDesignItemArg.Setting);
                        ret.Data = reg;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure in a branch is turned into an unsuccessful result carrying the
                // exception message, and no exception leaves this method.
                ideaLogger.LogDebug("SelfModif failed", exc);

                ret.Data = null;
                ret.IsSuccess = false;
                ret.ErrorDetails = exc.Message;
            }
            return ret;
        }


        /// <summary>
        /// Merges the new values into DataWs.Parameters, then applies the parameters to the model
        /// through the connection builder, sends the records and regenerates.
        /// </summary>
        private List<SyneLin.Common.WsDataRecord> SetParamToModel(List<ParameterData> parameters)
        {
            ideaLogger.LogDebug("SetParamToModel");
            // The first command works only on the parameter collection. Applying those values to
            // the model is the next step.
            var arg = new UpdateParametersCmdParam
            {
                Parameters = DataWs.Parameters,
                NewParamValues = parameters
            };
            UpdateParametersCommand updateCmd = new UpdateParametersCommand();
            updateCmd.Execute(arg);

            ApplyParametersCmdParam applyParams = new ApplyParametersCmdParam(this.ConnItemPersitence, preDesignService);
            // The returned list is the command argument's DataRecords, read before Execute runs.
            List<SyneLin.Common.WsDataRecord> reg = applyParams.DataRecords;
            ApplyParametersCommand applyCmd = new ApplyParametersCommand(this.ConItemModel.ConnectionBuilder);
            applyCmd.Execute(applyParams);

            this.ConnItemPersitence.DataRecorderUpdate(applyParams.DataRecords);

            this.FullRegenerateConnection();

            return reg;
        }

        /// <summary>
        /// Evaluates a parameter expression against DataWs.Parameters and returns the result as
        /// indented camelCase JSON. An empty expression or a null result gives the string "null".
        /// </summary>
        public string EvaluateExpression(string expression, string argumentsJSON)
        {
            object result = null;
            if (string.IsNullOrEmpty(expression))
            {
                return "null";
            }
            
            // The instance is built with only the parameters and the item model, and the remaining
            // context arguments are null. The argumentsJSON parameter is not passed in.
            UnityCssExpression ce = ApplyParametersCommand.GetExpressionInstance(expression, DataWs.Parameters, null, null, null, this.ConItemModel);

            result = ce.Evaluate();

            if (result == null)
            {
                return "null";
            }

            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
            // The camelCase resolver turns a property such as Value into "value" in the output.
            return Newtonsoft.Json.JsonConvert.SerializeObject(result, Newtonsoft.Json.Formatting.Indented, settings);
        }


        /// <summary>
        /// Resets default values on each given operation command and appends an Update record for
        /// each one to the caller's list.
        /// </summary>
        private void CleanUpOperations(IEnumerable<OpCommandData> opCommands, List<SyneLin.Common.WsDataRecord> ret, Unity.IUnityContainer container)
        {
            // A fresh library command factory is built from services resolved from the container,
            // with the current editor context and pre-design settings.
            IConnectionCommandFactory conCmdFactory = container.Resolve<IConnectionCommandFactory>();
            LibCommandFactory libCmdFactory = new LibCommandFactory(container, conCmdFactory);
            IConnectionEditorContextProvider contextProvider = container.Resolve<IConnectionEditorContextProvider>();
            IPDSettings pdSettings = container.Resolve<IPreDesignService>().PreDesignSettings;
            foreach (OpCommandData item in opCommands)
            {
                // The command type of each operation decides how its default values are cleaned
                // up; the data is changed in place.
                libCmdFactory.CreateType(item.CommandId).CleanUpDefaultValues(item.Data, contextProvider.ActualContext, pdSettings, true);
                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Update, Id = item.Id, Value = item, Type = TypeIdent.cnOpCommand.ToString() });
            }
        }

        // Resources

        /// <summary>
        ///  Apply template resources onto this connection item
        /// </summary>
        /// <param name="template">Xml with the connection assembly</param>
        public List<SyneLin.Common.WsDataRecord> ApplyTemplate(string template, TemplateSetting setting)
        {
            // An empty template means the template is looked up from the connection's topology
            // through the template provider. Otherwise the string is used as a file path.
            List<WsDataRecord> ret = new List<WsDataRecord>();

            if (String.IsNullOrEmpty(template))
            {
                ITemplateFileProvider templateProvider = GetTemplateProvider();
                if (templateProvider == null)
                {
                    // With no provider the method returns an empty list and changes nothing.
                    return ret;
                }
                IConnectionTopology topology = new ConnectionTopologyFactory().GetTopology(new ConModelToTopologyData(this.ConnectionModel));
                // The lookup name is "ConTopo_" followed by the topology code computed from the
                // current connection model.
                string topologyName = "ConTopo_" + topology.TopologyCode.ToString();
                templateProvider.BeginGetTemplate(topologyName, asyncResultT =>
                {
                    var templateResult = templateProvider.EndGetTemplate(asyncResultT);
                    // The template is replaced only when the provider returns a result with a
                    // template.
                    if (templateResult != null && templateResult.Template != null)
                    {
                        template = templateResult.Template;
                    }

                }, null);
            }

            // If no template is found, an empty list is returned.
            if (String.IsNullOrEmpty(template))
            {
                return ret;
            }

            // The template file is opened read-only and must exist, or FileStream throws. The
            // records from the stream are collected in ret.
            using (FileStream fs = new FileStream(template, FileMode.Open, FileAccess.Read))
            {
                ApplyTemplateFromStream(fs, ret, setting);
            }

            return ret;
        }

        /// <summary>
        ///  Apply template resources onto this connection item
        /// </summary>
        /// <param name="template">Xml with the simple member</param>
        public List<SyneLin.Common.WsDataRecord> ApplySimpleTemplate(string template, TemplateSetting setting, int mainMember, List<int> AttachedMembers)
        {
            // Applies a simple template file for the given main and attached members in two passes
            // over the same file, then regenerates once at the end.
            List<WsDataRecord> ret = new List<WsDataRecord>();

            if (String.IsNullOrEmpty(template))
            {
                return ret;
            }
            // DefaultIfEmpty makes Max return 0 when there are no commands. With keys 2 and 9 it
            // returns 9. The value is taken before either pass runs.
            int opBaseID = Enumerable.Max(DataWs.OpCommands.Keys.DefaultIfEmpty());

            using (FileStream fs = new FileStream(template, FileMode.Open, FileAccess.Read))
            {
                // The first pass reads operations from the file and adds its records to ret.
                this.ApplyTemplateFromSimpleStream(fs, ret, setting, mainMember, AttachedMembers);
            }
            // The file is opened a second time because the first stream has already been read to
            // the end. The second pass applies the template parameters using the base id taken
            // earlier.
            using (FileStream fs = new FileStream(template, FileMode.Open, FileAccess.Read))
            {
                this.ApplyTemplateParametresFromSimpleStream(fs, mainMember, AttachedMembers, opBaseID);
            }  

            this.FullRegenerateConnection();

            return ret;
        }

        /// <summary>
        /// Finds missing materials and adds log warnings
        /// </summary>
        /// <typeparam name="T">Data type</typeparam>
        /// <param name="material">Material name</param>
        /// <param name="template">XML element with the material list elements</param>
        /// <param name="dataWs">Dataws dictionary</param>
        /// <param name="missingMaterial">String with missing materials</param>
        private void FindMaterialsInDataWs_Dictionary<T>(string material, IEnumerable<System.Xml.Linq.XElement> template, Dictionary<int, T> dataWs, ref string missingMaterial) where T : class
        {
            // For each material element, the first descendant whose local name is "Id" is parsed.
            // Elements with no parsable Id are skipped.
            foreach (var item in template)
            {
                // An id that is not a key in dataWs adds a line; for example, material "plate" and
                // id 4 append "Missing plate Id:4\n".
                if (
                    int.TryParse(item.Descendants()?.FirstOrDefault(p => p.Name.LocalName == "Id")?.Value, out int id)
                    && !dataWs.Keys.Any(key => key == id)
                )
                {
                    missingMaterial += $"Missing {material} Id:{id}\n";
                }
            }
        }

        /// <summary>
        /// Finds missing materials and adds log warnings
        /// </summary>
        /// <param name="material">Material name</param>
        /// <param name="template">XML element with the material list elements</param>
        /// <param name="dataWs">Dataws list</param>
        /// <param name="missingMaterial">String with missing materials</param>
        private void FindMaterialsInDataWs_List(string material, IEnumerable<System.Xml.Linq.XElement> template, IEnumerable<MaterialData> dataWs, ref string missingMaterial)
        {
            // Same check as the dictionary version, but it compares against the Id of each
            // MaterialData in a sequence.
            foreach (var item in template)
            {
                // A missing or non-numeric Id element is skipped without a message; only parsed
                // ids that match no material are reported.
                if (
                    int.TryParse(item.Descendants()?.FirstOrDefault(p => p.Name.LocalName == "Id")?.Value, out int id)
                    && !dataWs.Any(mat => mat.Id == id)
                )
                {
                    missingMaterial += $"Missing {material} Id:{id}\n";
                }
            }
        }

    }
}
