/*
 * Manages the connection editor item's lifecycle and edits its stored operations and parameters
 * from template XML streams. Both template methods read a Version element from the XML and reject
 * versions above 31, turn the template into operation commands or parameter links, and add them to
 * the workspace data. They then pass the change records to ConnItemPersitence.DataRecorderUpdate
 * and finish with FullRegenerateConnection, the same order DeleteAllOperations uses. A reflection
 * helper searches an object graph for a named property and rewrites its string value through an id
 * map. Two query methods classify how two members meet by their axes and positions, and build a
 * display name and description for a picked scene entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using CI;
using CI.Common.UnitConverters;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.Common;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ResultsConnectionPresenter;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{

    public partial class ConnEditorItem : IConnEditorItem, IDisposable, IConnectionEditorContext, IConnectionDataRepository
    {
        #region IDisposable

        /// <summary>
        /// Public disposal entry point; runs the shared cleanup with disposing set to true, so both
        /// owned managed objects are released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Take yourself off the Finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shared cleanup; the disposed flag makes repeated calls do nothing, and managed members
        /// are touched only when disposing is true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {

                    // Dispose of any managed resources
                    if (ConItemFEM != null)
                    {
                        // The FEM item is disposed and then nulled so a later call cannot dispose
                        // it twice.
                        ConItemFEM.Dispose();
                        ConItemFEM = null;
                    }

                    // The gallery controller is disposed only if it implements IDisposable; it is
                    // nulled in either case.
                    if (galleryController != null)
                    {
                        (galleryController as IDisposable)?.Dispose();
                        galleryController = null;
                    }
                }

                // Set the field to null or false

                disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Finds the first property named propertyName anywhere in currentObject's graph and
        /// replaces its text value through conversionId. For example, with a value of "5" and a map
        /// {"5": "12"}, the property is set to "12". Null, empty or unmapped values leave the
        /// property unchanged. The mapped string is set directly by reflection, so a property of a
        /// type that cannot take a string makes SetValue throw.
        /// </summary>
        private static void TransformProperty(object currentObject, string propertyName, Dictionary<string, string> conversionId)
        {
            (PropertyInfo propertyInfo, object propertyOwner) = GetPropertyInfo(currentObject, propertyName);
            if (propertyInfo != null)
            {
                // The current value is read as text, so non-string values are matched by their
                // ToString form.
                string oldValue = propertyInfo.GetValue(propertyOwner)?.ToString();
                if (!string.IsNullOrEmpty(oldValue) && conversionId.TryGetValue(oldValue, out string newValue))
                {
                    propertyInfo.SetValue(propertyOwner, newValue, null);
                }
            }
        }

        /// <summary>
        /// Starts the recursive search with an empty visited set, which keeps cycles in the object
        /// graph from recursing forever.
        /// </summary>
        private static (PropertyInfo, object) GetPropertyInfo(object currentObject, string propName)
        {
            return GetPropertyInfo(currentObject, propName, new HashSet<object>());
        }

        /// <summary>
        /// Depth-first search that returns the property and the object that owns it, or (null,
        /// null) when nothing matches. An object's own public property wins over anything found
        /// deeper, and among children the first match in GetProperties order is returned.
        /// </summary>
        private static (PropertyInfo, object) GetPropertyInfo(object currentObject, string propName, HashSet<object> searchedObjects)
        {
            if (currentObject == null)
            {
                return (null, null);
            }

            PropertyInfo propertyInfo = currentObject.GetType().GetProperty(propName);
            if (propertyInfo != null)
            {
                return (propertyInfo, currentObject);
            }

            // An empty collection ends the search at this level. The items of a non-empty
            // collection are never enumerated; only its own properties are searched.
            ICollection collection = currentObject as ICollection;
            if (collection != null && collection.Count == 0)
            {
                return (null, null);
            }

            foreach (PropertyInfo childProperty in currentObject.GetType().GetProperties())
            {
                // Indexers are skipped because they cannot be read without index arguments.
                if (childProperty.GetIndexParameters().Length == 0)
                {
                    object childValue = childProperty.GetValue(currentObject, null);
                    // Null values and objects already in the visited set are not searched again,
                    // and neither is any property named "Default". The visited set relies on
                    // Equals, so equal values reached through different paths are searched only
                    // once.
                    if (childValue != null && searchedObjects.Add(childValue) && childProperty.Name != "Default")
                    {
                        (PropertyInfo, object) found = GetPropertyInfo(childValue, propName, searchedObjects);
                        if (found.Item1 != null)
                        {
                            return found;
                        }
                    }
                }
            }

            return (null, null);
        }

        
        /// <summary>
        /// This function deletes all operations from connection
        /// </summary>
        public void DeleteAllOperations()
        {
            // One Delete record is built for each stored command before the dictionary is cleared,
            // so the records still reference the removed commands.
            List<WsDataRecord> dataRecords = new List<WsDataRecord>();

            foreach (var opCommand in DataWs.OpCommands.Values)
            {
                dataRecords.Add(new WsDataRecord
                {
                    Action = WsDataRecordAction.Delete,
                    Id = opCommand.Id, Value = opCommand, Type = "cnOpCommand"
                });
            }

            DataWs.OpCommands.Clear();

            // The deletions are recorded first and the connection is rebuilt after, so the
            // regenerated model matches the recorded state.
            ConnItemPersitence.DataRecorderUpdate(dataRecords);
            FullRegenerateConnection();
        }



        /// <summary>
        /// Apply template from the stream
        /// </summary>
        /// <param name="templateStream">template stream</param>
        /// <param name="dataRecord">data records of the changes</param>
        /// <param name="setting">template setting</param>
        /// <param name="mainMember">main member</param>
        /// <param name="AttachedMembers">attached members</param>
        public void ApplyTemplateFromSimpleStream(
            Stream templateStream, List<WsDataRecord> dataRecord,
            DataContract.TemplateSetting setting, int mainMember,
            List<int> AttachedMembers)
        {
            ConnectionData clip = null;
            int version = 0;

            // The stream is rewound because a caller may pass it at any position. It is read three
            // times in this method, and each read starts with a rewind.
            templateStream.Seek(0, SeekOrigin.Begin);
            XmlDocument xmlMainDoc = new XmlDocument();
            xmlMainDoc.Load(templateStream);
            XmlNamespaceManager nsmgrMain = new XmlNamespaceManager(xmlMainDoc.NameTable);
            nsmgrMain.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
            // The version comes from the first dc:Version element anywhere in the document. If its
            // text is not a number, TryParse leaves the version at 0, which later sends every
            // operation through VersionUpdate.
            int.TryParse(xmlMainDoc.SelectSingleNode("//dc:Version", nsmgrMain).InnerText, out version);
            // Templates newer than version 31 are rejected before any data is changed.
            if (version > 31)
            {
                throw new InvalidOperationException("I can not apply the Template created in later version.");
            }

            // default materials if need
            SyneLin.Connections.Template.ApplyTemplateSettings templateSettings = null;
            // Plate and weld materials given by the caller override template defaults. Either one
            // alone is enough to skip the stored wizard defaults below.
            if (setting != null && !string.IsNullOrEmpty(setting.PlateMaterial))
            {
                templateSettings = new SyneLin.Connections.Template.ApplyTemplateSettings()
                {
                    PlateMaterial = setting.PlateMaterial
                };
            }

            if (setting != null && !string.IsNullOrEmpty(setting.WeldMaterial))
            {
                if (templateSettings == null)
                    templateSettings = new SyneLin.Connections.Template.ApplyTemplateSettings();
                templateSettings.WeldMaterial = setting.WeldMaterial;
            }

            // With no material from the caller, defaults come from the stored wizard settings.
            // Those settings are replaced by the design code's built-in defaults when nothing is
            // stored or the stored code differs from the connection's code.
            if (templateSettings == null)
            {
                // default setting
                var wizardSetting = SyneLin.Common.SettingsStorage.ReadData<WizardSettings>(null);
                if (wizardSetting == null || wizardSetting.DesignCode != DataWs.HeaderData.DesignCode)
                {
                    wizardSetting = WizardSettings.Default(DataWs.HeaderData.DesignCode);
                }

                templateStream.Seek(0, SeekOrigin.Begin);
                // The whole stream is read as UTF-16 text just to look for the default weld tag.
                // The reader is not disposed, so the stream stays open for the rewind below.
                if (new StreamReader(templateStream, Encoding.Unicode).ReadToEnd()
                        .Contains(TemplatesTools.DefaultWeldMaterialTag) &&
                    wizardSetting.DesignCode == SyneLin.WsLibCssService.CodeType.EN1993)
                {
                    // in iom is saved weld material = TemplatesTools.DefaultWeldMaterialTag. We want just one default material
                    templateSettings = new SyneLin.Connections.Template.ApplyTemplateSettings()
                    {
                        PlateMaterial = wizardSetting.DefaultSteel.ReadMprlName(),
                        WeldMaterial = null
                    };
                }
                else
                {
                    // The weld material falls back to the default steel when no welding material
                    // id is set.
                    templateSettings = new SyneLin.Connections.Template.ApplyTemplateSettings()
                    {
                        PlateMaterial = wizardSetting.DefaultSteel.ReadMprlName(),
                        WeldMaterial = (wizardSetting.DefaultWeldingMaterial.IdMprl == null)
                            ? wizardSetting.DefaultSteel.ReadMprlName()
                            : wizardSetting.DefaultWeldingMaterial.ReadMprlName()
                    };
                }
            }

            // The XML load and the text search above left the stream at its end, so it is rewound
            // before the template reads it.
            templateStream.Seek(0, SeekOrigin.Begin);

            // set a list in templateSettings because in case of springs the template expect list of input operations
            List<Tuple<int, string>> inputOperationsInfo = new List<Tuple<int, string>>();
            foreach (KeyValuePair<int, OpCommandData> opCommandData in DataWs.OpCommands)
            {
                inputOperationsInfo.Add(new Tuple<int, string>(opCommandData.Value.Id, opCommandData.Value.Name));
            }

            // templateSettings is always set by this point, so only the caller's setting decides
            // this step. The profile names become "#" followed by the cross-section ids; for
            // example, an id of 15 gives "#15".
            if (setting != null && templateSettings != null)
            {
                templateSettings.ProfileName = "#" + setting.DefaultCleatCrossSectionID;
                templateSettings.StiffMemberCrossSectionName = "#" + setting.DefaultStiffMemberCrossSectionID;
            }

            // Builds connection data from the template for the given main and attached members.
            // Its operation sequence and command properties drive the loop below.
            clip = ConnectionOperations.ApplySimpleTemplate(ScriptContext, templateStream, templateSettings, mainMember, AttachedMembers, inputOperationsInfo);

            Dictionary<int, OpCommandData> addOpCommandDatas = new Dictionary<int, OpCommandData>();

            // The highest existing operation key, or 0 when there are none; for example, keys {3,
            // 7} give 7. The new ids are based on this value so they start from the current
            // maximum.
            int lastOpCommandDataIndex = DataWs.OpCommands.Keys.DefaultIfEmpty(0).Max();
            foreach (ManufacturingOperationData newOp in clip.Sequence.Operations)
            {
                ConnectionCmdData libItemData = clip.Properties.Items[newOp.ParameterId];
                // parameterId should be always from current maxOpCounter
                ApplyNewIdCommand.Execute(libItemData, lastOpCommandDataIndex);

                // The item type comes from the command id, and it converts between the template's
                // command data and the item data.
                ILibCmdItem item = Owner.LibCmdFactory.CreateType(newOp.CommandId);

                LibItemData appliedtemplateLibItemData = item.FromCM(libItemData, this);

                // template can be saved in older version - update the template
                if (version < 31)
                {
                    item.VersionUpdate(appliedtemplateLibItemData, version);
                    string name = libItemData.Name;
                    libItemData = item.ToCM(appliedtemplateLibItemData, this);
                    libItemData.Name = name;
                }

                // template setting are applied on the operation.
                // It needs to be called after VersionUpdate, so templateSettings would overide old values
                if (setting != null)
                {
                    // The caller's template settings are written into the command data. The item
                    // data is then rebuilt from it so the stored Data reflects those settings.
                    AplyTemplateSettingCommand.Execute(libItemData, setting);
                    appliedtemplateLibItemData = item.FromCM(libItemData, this);
                }

                OpCommandData newOrUpdatedOpCommandData = new OpCommandData
                {
                    CommandId = newOp.CommandId,
                    Id = newOp.ParameterId,
                    Data = appliedtemplateLibItemData,
                    Name = libItemData.Name,
                };

                // The new operation id is also written into the item data itself, so Id and Data
                // agree.
                item.SetOperationID(newOrUpdatedOpCommandData.Id, newOrUpdatedOpCommandData.Data);

                // Dictionary.Add throws if two template operations end up with the same id.
                addOpCommandDatas.Add(newOrUpdatedOpCommandData.Id, newOrUpdatedOpCommandData);

                // newOp.ParameterId is new Id
                dataRecord.Add(new WsDataRecord
                {
                    Action = WsDataRecordAction.Update,
                    Id = newOrUpdatedOpCommandData.Id,
                    Value = newOrUpdatedOpCommandData,
                    Type = "cnOpCommand"
                });
            }

            // New commands are added to the workspace only after every operation converted, so a
            // failure in the loop leaves DataWs.OpCommands untouched. Add throws if an id is
            // already in use.
            foreach (KeyValuePair<int, OpCommandData> opCommandData in addOpCommandDatas)
            {
                DataWs.OpCommands.Add(opCommandData.Key, opCommandData.Value);
            }

            // The caller's record list now holds its earlier entries plus one Update per new
            // command, and all of them are persisted together before regeneration.
            ConnItemPersitence.DataRecorderUpdate(dataRecord);
            FullRegenerateConnection();
        }

        /// <summary>
        /// Applies only the template's parameters and their model links, after remapping the
        /// template's operation ids onto the given members. It runs the same version check as
        /// template application and returns without changes when the template has no parameter
        /// model links.
        /// </summary>
        public void ApplyTemplateParametresFromSimpleStream(Stream templateStream, int mainMember,
            List<int> AttachedMembers, int OperationIdBeforeApplyTemplate)
        {
            int version = 0;
            templateStream.Seek(0, SeekOrigin.Begin);
            XmlDocument xmlMainDoc = new XmlDocument();
            xmlMainDoc.Load(templateStream);
            XmlNamespaceManager nsmgrMain = new XmlNamespaceManager(xmlMainDoc.NameTable);
            nsmgrMain.AddNamespace("dc", "http://schemas.datacontract.org/2004/07/SyneLin.Connections.Data");
            int.TryParse(xmlMainDoc.SelectSingleNode("//dc:Version", nsmgrMain).InnerText, out version);
            if (version > 31)
            {
                throw new InvalidOperationException("I can not apply the Template created in later version.");
            }

            // Template operation 1 maps to the main member and operation 2 to the first attached
            // member. Further attached members are not mapped.
            Dictionary<int, int> changedOperations = new Dictionary<int, int>()
            {
                { 1, mainMember }
            };
            if (AttachedMembers?.Count > 0)
                changedOperations.Add(2,
                    AttachedMembers[0]);

            templateStream.Seek(0, SeekOrigin.Begin);
            // Disposing this reader also closes templateStream, so the caller's stream cannot be
            // read again afterwards.
            using (StreamReader reader = new StreamReader(templateStream, Encoding.Unicode))
            {
                // The ids are replaced in the raw XML text before it is turned into a template
                // object, using OperationIdBeforeApplyTemplate as the id base.
                ConnectionTemplate template =
                    TemplatesTools.XmlToTemplate(TemplatesTools.ReplaceOperationsId(reader.ReadToEnd(),
                        changedOperations, OperationIdBeforeApplyTemplate, true).ToString());

                if (template.ParametersModelLinks == null)
                    return;

                // After the early return, this test depends only on Parameters being present.
                if (template.Parameters != null && template.ParametersModelLinks != null)
                {
                    UpdateParametersCmdParam paramDataUpdate = new UpdateParametersCmdParam()
                    {
                        Parameters = template.Parameters,
                        NewParamValues = null
                    };

                    UpdateParametersCommand cmdUpdate = new UpdateParametersCommand();
                    // Runs the parameter update with no new values, so the template's parameters
                    // are evaluated as they stand.
                    cmdUpdate.Execute(paramDataUpdate);

                    ApplyParametersCmdParam param = new ApplyParametersCmdParam(ConnItemPersitence, this.preDesignService);
                    // The persisted parameters and links are saved, replaced by the template's for
                    // the command run, and restored afterwards.
                    var oldparams = param.Data.Parameters;
                    var oldmodels = param.Data.ParamModelLinks;
                    param.Data.Parameters = template.Parameters;
                    param.Data.ParamModelLinks = template.ParametersModelLinks;
                    ApplyParametersCommand cmd =
                        new ApplyParametersCommand(this.ConItemModel.ConnectionBuilder);
                    // The command applies the parameters through the connection builder and
                    // collects its change records in param.DataRecords, which are persisted before
                    // the connection is rebuilt.
                    cmd.Execute(param);
                    ConnItemPersitence.DataRecorderUpdate(param.DataRecords);
                    FullRegenerateConnection();
                    // return back parameters
                    param.Data.Parameters = oldparams;
                    param.Data.ParamModelLinks = oldmodels;
                }
            }
        }

        /// <summary>
        /// Get material information from scene
        /// </summary>
        /// <returns>Material list</returns>
        public IConnModelMaterialInfo GetMaterialInfo()
        {
            // Delegates to the material summary for the current connection model and script
            // context.
            return ConModelMaterialSummary.GetMaterialInfo(ConnectionModel, ScriptContext);
        }

        #region Temporary code

        /// <summary>
        /// Sets the connected member's cross-section type and, when the main member exists, also
        /// the main member's type and a topology label. A member counts as centred when its
        /// position on the reference line is 0.5 within 1E-3. The connected member's X and Y axes
        /// are expressed in the main member's local system and compared to the local Y (0,1,0) and
        /// X (1,0,0) directions. When only the connected member is centred, or the main member is
        /// missing, Topology is left unset.
        /// </summary>
        public DataContract.RelationsBetweenBeams GetRelationsBetweenTwoMembers(int connectedMemberID,
            int mainMemberID)
        {
            IConnectedBeam connectedBeam = ConnectionModel.BeamByOperationId(connectedMemberID);
            IConnectedBeam mainBeam = ConnectionModel.BeamByOperationId(mainMemberID);
            DataContract.RelationsBetweenBeams relationsBetweenMembers = new DataContract.RelationsBetweenBeams();
            relationsBetweenMembers.ConnectedMemberCSS = connectedBeam.CrossSection.CrossSectionType;

            bool isConnectedOnCenter = connectedBeam.PositionOnRefLine.IsEqual(0.5, 1E-3);
            if (mainBeam != null)
            {
                relationsBetweenMembers.MainMemberCSS = mainBeam.CrossSection.CrossSectionType;
                bool isMainBeamOnCenter = mainBeam.PositionOnRefLine.IsEqual(0.5, 1E-3);

                Vector3D connectedBeamAxisXinMainBeamLCS = mainBeam.LCS.TransformToLCS(connectedBeam.LCS.AxisX);
                Vector3D connectedBeamAxisYinMainBeamLCS = mainBeam.LCS.TransformToLCS(connectedBeam.LCS.AxisY);

                Vector3D mainBeamAxisX = new Vector3D(0, 1, 0);
                // angle90 is the angle between the connected X axis and the main local Y
                // direction. angle0 and angle0y are the angles of the connected X and Y axes to
                // the main local X direction.
                double angle90 = GeomOperation.GetAngle(connectedBeamAxisXinMainBeamLCS, mainBeamAxisX);

                Vector3D mainBeamAxisY = new Vector3D(1, 0, 0);
                double angle0 = GeomOperation.GetAngle(connectedBeamAxisXinMainBeamLCS, mainBeamAxisY);

                double angle0y = GeomOperation.GetAngle(connectedBeamAxisYinMainBeamLCS, mainBeamAxisY);

                if (!isMainBeamOnCenter && !isConnectedOnCenter)
                {
                    // Neither member is centred. If the connected X axis points opposite the main
                    // local X within 0.1 rad, the result is "Line". For example, an axis of
                    // (-1,0,0) gives angle0 = π.
                    if (angle0.IsEqual(Math.PI, 0.1))
                    {
                        relationsBetweenMembers.Topology = "Line";
                    }
                    else if (angle90.IsEqual(90 * Math.PI / 180, 45 * Math.PI / 180) ||
                             angle90.IsEqual(270 * Math.PI / 180, 45 * Math.PI / 180))
                    {
                        relationsBetweenMembers.Topology = "Corner";
                    }
                    else
                    {
                        relationsBetweenMembers.Topology = "T2";
                    }
                }
                else if (isMainBeamOnCenter && !isConnectedOnCenter)
                {
                    // The main member is centred and the connected one is not. The result is "T"
                    // when the connected X axis is within 45° of perpendicular to the main local
                    // Y, or its Y axis is within 45° of perpendicular to the main local X;
                    // otherwise "T2".
                    if (angle90.IsEqual(90 * Math.PI / 180, 45 * Math.PI / 180) ||
                        angle90.IsEqual(270 * Math.PI / 180, 45 * Math.PI / 180))
                    {
                        relationsBetweenMembers.Topology = "T";
                    }
                    else if (angle0y.IsEqual(90 * Math.PI / 180, 45 * Math.PI / 180) || angle0y.IsEqual(270 * Math.PI / 180, 45 * Math.PI / 180))
                    {
                        relationsBetweenMembers.Topology = "T";
                    }
                    else
                    {
                        relationsBetweenMembers.Topology = "T2";
                    }
                }
                else if (isMainBeamOnCenter && isConnectedOnCenter)
                {
                    // Both members are centred, so the result is "Cross" whatever the angles.
                    relationsBetweenMembers.Topology = "Cross";
                }
            }

            return relationsBetweenMembers;
        }

        #endregion
        /// <summary>
        /// Builds the entity type, name, description and ids shown for a picked scene entity.
        /// Wrapper view models are first unwrapped to their model objects, then handled by type,
        /// and null is returned when no case matches. That includes a connection part that is
        /// neither a plate, a weld nor a connected beam.
        /// </summary>
        public DataContract.CMEntityInfo GetCMEntityProperties(object entity)
        {
            ThicknessUnitConverter thicknessConverter = new ThicknessUnitConverter();
            DataContract.CMEntityInfo modelEntityInfo = new DataContract.CMEntityInfo();

            if (entity is ILateralTorsionalRestraintArea latArea)
            {
                string strAssemblyName = latArea.Name ?? "";
                // String.Format writes a null assembly name as empty text.
                string strPlateName = String.Format("{0} {1}-{2}", latArea.SupportedPlate.Assembly?.Name, latArea.SupportedPlate.PartType, latArea.SupportedPlate.PartTypeSequenceNum);
                string strTorsionalRestraint = String.Format("{0}", latArea.TorsionalRestraint.SupportTypeRX);
                string strLateralRestraint = String.Format("{0}", latArea.LateralRestraint.SupportTypeY);

                // The description reads as the area name, then the plate label, then the torsional
                // and lateral restraint types.
                string strDescription = strAssemblyName + ": " + strPlateName + ", " + Properties.Resources.TorsionalRestraint + ": " +
                              strTorsionalRestraint + ", " + Properties.Resources.LateralRestraint + ": " + strLateralRestraint;

                modelEntityInfo.EntityType = DataContract.EntityType.LateralTorsionalRestraintArea;
                modelEntityInfo.Name = latArea.Name;
                modelEntityInfo.Description = strDescription;
                modelEntityInfo.OperationID = latArea.OperationId;
                modelEntityInfo.UniqueID = latArea.UniqueId;
                modelEntityInfo.Id = latArea.Id;

                return modelEntityInfo;
            }

            // A solid block is replaced by its parent assembly, and the checks below then describe
            // that assembly.
            if (entity is ISolidBlock solidBlock)
            {
                // Solid block is child of BaseAsm - don't return anything from the if. Go on.
                entity = solidBlock.Assembly;
            }

            // Check results and bolted plate view models are unwrapped to their subject objects so
            // the type checks below can match them.
            if (entity is CheckResultVM)
                entity = (entity as CheckResultVM)?.Subject;

            if (entity is BoltedPlateVM)
                entity = (entity as BoltedPlateVM)?.BoltedPlate;

            if (entity is ConcreteBlockVM concreteBlocksVM)
            {
                modelEntityInfo.EntityType = DataContract.EntityType.ConcreteBlock;
                StringBuilder sb = new StringBuilder();

                IConcreteBlock cb = concreteBlocksVM.Subject;

                sb.AppendFormat("{0} ({1}): ", Properties.Resources.ConcreteBlock, cb.Name);
                // The text "NULL" is shown when the concrete block has no material.
                sb.AppendFormat("{0} {1}", Properties.Resources.MaterialCaption, cb.Material != null ? cb.Material.Name : "NULL");

                modelEntityInfo.Name = cb.Name;
                modelEntityInfo.Description = sb.ToString();
                modelEntityInfo.OperationID = cb.OperationId;
                modelEntityInfo.UniqueID = cb.UniqueId;
                modelEntityInfo.Id = cb.Id;
                return modelEntityInfo;
            }

            // Welded plates are not supported - check
            if (entity is IPlate plate && plate.OperationId == 0 && plate.PartType == ConnectionPartType.Unspecified &&
                plate.MyWelds.Count == 1)
            {
                // I want to know the properties of weld rather than plate
                entity = plate.MyWelds[0];
            }

            if (entity is IConnectionPart conPart)
            {
                modelEntityInfo.Id = conPart.Id;

                if (conPart is IPlate iPlate)
                {
                    IConnectedBeam conBeam = iPlate.Assembly as IConnectedBeam;
                    string crossSectionName = null;
                    string memberName = null;
                    if (conBeam != null)
                        memberName = conBeam.Name;

                    // The cross-section name is added only for these plate part types, and only
                    // when the plate belongs to a connected beam that has a cross-section.
                    if (iPlate.PartType == ConnectionPartType.Web ||
                        iPlate.PartType == ConnectionPartType.Flange ||
                        iPlate.PartType == ConnectionPartType.Stiffener ||
                        iPlate.PartType == ConnectionPartType.UserDefined ||
                        iPlate.PartType == ConnectionPartType.UserDefinedSS ||
                        iPlate.PartType == ConnectionPartType.Diagonal)
                    {
                        if (conBeam?.CrossSection != null) crossSectionName = conBeam.CrossSection.Name;
                    }

                    modelEntityInfo.EntityType = DataContract.EntityType.Plate;
                    modelEntityInfo.PartType = iPlate.PartType;

                    StringBuilder nameBuilder = new StringBuilder();

                    // With no member name, a timber connecting plate gets its translated part
                    // name. The sequence number is appended only when it is 1 or more; for
                    // example, a tongue plate with sequence 2 gives that name followed by " 2".
                    // Other plates use the part type name with sequence, followed by the part name
                    // in brackets.
                    if (string.IsNullOrEmpty(memberName))
                    {
                        if (iPlate.Parameters is ITimberConnectingPlateParam)
                        {
                            string CPname_CapPlate = Properties.Resources.CPLT_CapPlate;
                            string CPname_TonguePlate = Properties.Resources.CPLT_TonguePlate;
                            string CPname_InsertedPlate = Properties.Resources.CPLT_InsertedPlate;

                            string translatedPartTypeName = "";
                            // For part types other than these three, the translated name stays
                            // empty and only the bracketed part name appears.
                            switch (iPlate.PartType)
                            {
                                case ConnectionPartType.CapPlate:
                                    translatedPartTypeName = (iPlate.PartTypeSequenceNum < 1)
                                        ? CPname_CapPlate
                                        : string.Format("{0} {1}", CPname_CapPlate, iPlate.PartTypeSequenceNum);
                                    break;
                                case ConnectionPartType.TonguePlate:
                                    translatedPartTypeName = (iPlate.PartTypeSequenceNum < 1)
                                        ? CPname_TonguePlate
                                        : string.Format("{0} {1}", CPname_TonguePlate, iPlate.PartTypeSequenceNum);
                                    break;
                                case ConnectionPartType.InsertedPlate:
                                    translatedPartTypeName = (iPlate.PartTypeSequenceNum < 1)
                                        ? CPname_InsertedPlate
                                        : string.Format("{0} {1}", CPname_InsertedPlate, iPlate.PartTypeSequenceNum);
                                    break;
                            }

                            nameBuilder.AppendFormat("{0} ({1})", translatedPartTypeName, conPart.Name);
                        }
                        else
                        {
                            nameBuilder.AppendFormat("{0} ({1})",
                                ConnectedBeamTools.GetPartTypeNameWithSequence(iPlate), conPart.Name);
                        }
                    }
                    else
                    {
                        // A plate on a named member is labelled as member name, a hyphen, then the
                        // part type name with sequence.
                        nameBuilder.AppendFormat("{0}-{1}", memberName,
                            ConnectedBeamTools.GetPartTypeNameWithSequence(iPlate));
                    }

                    // The name is taken before ": " is appended, so the description always starts
                    // with the name.
                    modelEntityInfo.Name = nameBuilder.ToString();
                    nameBuilder.Append(": ");

                    if (crossSectionName != null)
                        nameBuilder.AppendFormat("{0} {1}, ", Properties.Resources.Css, crossSectionName);

                    if (!string.IsNullOrEmpty(iPlate.Material?.Name))
                        nameBuilder.AppendFormat("{0} {1}", Properties.Resources.MaterialCaption, iPlate.Material.Name);

                    // The thickness is converted twice in the current UI culture, once without a
                    // parameter and once with "signOnly". The two results are written after the
                    // thickness caption.
                    nameBuilder.AppendFormat(", {0} {1} {2}", Properties.Resources.ThicknessCaption,
                        thicknessConverter.Convert(iPlate.Thickness, typeof(string), null,
                            System.Threading.Thread.CurrentThread.CurrentUICulture),
                        thicknessConverter.Convert(iPlate.Thickness, typeof(string), "signOnly",
                            System.Threading.Thread.CurrentThread.CurrentUICulture));

                    modelEntityInfo.Description = nameBuilder.ToString();
                    modelEntityInfo.OperationID = conPart.OperationId;
                    modelEntityInfo.OperationSubID = conPart.OperationSubId;
                    modelEntityInfo.Id = conPart.Id;
                    modelEntityInfo.UniqueID = conPart.UniqueId;

                    if (conBeam != null)
                    {
                        modelEntityInfo.ParentEntityID = conBeam.OperationId;
                        var plates = conBeam.Plates.Values.ToList<IPlate>();
                        // The plate's position in the beam's plate list; List.IndexOf gives -1
                        // when it is not in that list.
                        modelEntityInfo.PlateIndex = plates.IndexOf(iPlate);
                    }


                    return modelEntityInfo;
                }

                IWeld iWeld = conPart as IWeld;
                if (iWeld != null)
                {
                    return GetWeldInfo(iWeld);
                }

                IConnectedBeam iConnectedBeam = conPart as IConnectedBeam;
                if (iConnectedBeam != null)
                {
                    modelEntityInfo.EntityType = DataContract.EntityType.ConnectedBeam;

                    // The material shown for a connected beam is the material of the first
                    // component of its cross-section.
                    IMaterial material = iConnectedBeam.CrossSection.Components.Items[0].Material;
                    modelEntityInfo.Name = iConnectedBeam.Name;

                    StringBuilder sb = new StringBuilder();

                    sb.AppendFormat("{0}: ", iConnectedBeam.Name);
                    string csName = iConnectedBeam != null ? iConnectedBeam.CrossSection?.Name : null;
                    if (csName != null)
                        sb.AppendFormat("{0} {1}, ", Properties.Resources.Css, csName);

                    sb.AppendFormat("{0} {1}", Properties.Resources.MaterialCaption, material.Name);
                    modelEntityInfo.Description = sb.ToString();
                    modelEntityInfo.OperationID = conPart.OperationId;
                    modelEntityInfo.OperationSubID = conPart.OperationSubId;
                    modelEntityInfo.UniqueID = conPart.UniqueId;

                    return modelEntityInfo;
                }
            }
            else
            {
                // Objects that are not connection parts are matched by view-model type. Anchors
                // and bolts are both reported as planned bolts, keyed by their grid's operation
                // ids.
                if (entity is AnchorVM iAnchorGridVM)
                {
                    modelEntityInfo.EntityType = DataContract.EntityType.PlannedBolts;
                    modelEntityInfo.Name = iAnchorGridVM.Name;
                    modelEntityInfo.Description = string.Format("{0}",
                        iAnchorGridVM.Anchor.Properties.BoltAssemblyName);
                    modelEntityInfo.OperationID = iAnchorGridVM.Grid.OperationId;
                    modelEntityInfo.OperationSubID = iAnchorGridVM.Grid.OperationSubId;
                    modelEntityInfo.UniqueID = iAnchorGridVM.Anchor.UniqueId;
                    modelEntityInfo.Id = iAnchorGridVM.Anchor.Id;

                    return modelEntityInfo;
                }
                else if (entity is BoltVM iBoltVM)
                {
                    modelEntityInfo.EntityType = DataContract.EntityType.PlannedBolts;
                    modelEntityInfo.Name = iBoltVM.Name;
                    modelEntityInfo.Description = string.Format("{0}",
                        iBoltVM.Connector.Properties.BoltAssemblyName);
                    modelEntityInfo.OperationID = iBoltVM.Grid.OperationId;
                    modelEntityInfo.UniqueID = iBoltVM.Connector.UniqueId;
                    modelEntityInfo.OperationSubID = iBoltVM.Grid.OperationSubId;
                    modelEntityInfo.Id = iBoltVM.Connector.Id;

                    return modelEntityInfo;
                }
                else if (entity is SupportVM)
                {
                    modelEntityInfo.EntityType = DataContract.EntityType.Support;
                    modelEntityInfo.Name = Properties.Resources.Support;
                    modelEntityInfo.Description = Properties.Resources.Support;

                    // Supports use -1 for the operation id and the id.
                    modelEntityInfo.OperationID = -1;
                    modelEntityInfo.Id = -1;
                    return modelEntityInfo;
                }
                else if (entity is LoadInPointVM iLoadInPointVM)
                {
                    modelEntityInfo.EntityType = DataContract.EntityType.LoadInPoint;
                    modelEntityInfo.Name = iLoadInPointVM.Label;
                    // in the table there is just one column as description. There is no need to write it twice
                    modelEntityInfo.Description = "";
                    modelEntityInfo.OperationID = -1;
                    modelEntityInfo.UniqueID = iLoadInPointVM.Id;
                    modelEntityInfo.Id = iLoadInPointVM.Id;
                    return modelEntityInfo;
                }
                else if (entity is PlasticWeldPlateVM plasticWeldPlateVM)
                {
                    // A plastic weld plate is reported with its weld's information.
                    return GetWeldInfo(plasticWeldPlateVM.Weld);
                }
                else if (entity is FatigueSectionsVM fatigueSectionsVM)
                {
                    modelEntityInfo.EntityType = DataContract.EntityType.FatigueSectionPoints;
                    modelEntityInfo.Name = fatigueSectionsVM.Name;
                    modelEntityInfo.Description = fatigueSectionsVM.Name;
                    modelEntityInfo.OperationID = -1;
                    modelEntityInfo.UniqueID = fatigueSectionsVM.Id;
                    modelEntityInfo.Id = fatigueSectionsVM.Id;
                    return modelEntityInfo;
                }
                else if (entity is FatigueVM line)
                {
                    modelEntityInfo.EntityType = DataContract.EntityType.FatigueSectionLine;
                    modelEntityInfo.Name = line.Name;
                    modelEntityInfo.Description = line.Name;
                    modelEntityInfo.OperationID = -1;
                    modelEntityInfo.UniqueID = line.Id;
                    modelEntityInfo.Id = line.Id;
                    return modelEntityInfo;
                }
            }

            return null;
        }
    }
}
