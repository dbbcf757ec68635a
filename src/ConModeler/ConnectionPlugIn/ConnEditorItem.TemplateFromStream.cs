/*
 * Applies a connection template, read as XML from a stream, to the current workspace data in
 * DataWs. It checks the template version and, when material mapping is on, matches and rewrites
 * the template's materials, bolt assemblies and cross-sections. It builds ApplyTemplateSettings,
 * prepares the template and reuses or creates the materials, bolt assemblies and cross-sections
 * the template refers to, drawing on library lists. It then applies the template, turns each
 * resulting operation into an OpCommandData, regenerates the connection, and appends the
 * template's parameters and model links with shifted ids. Every object added to DataWs also gets
 * an Add entry in the caller's dataRecord list.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using CI;
    using CI.StructModel.Sync;
    using ConModeler.ConnectionPlugIn.DataContract;
    using SyneLin.MprlManager;
    using SyneLin.Common;
    using SyneLin.Common.Parameters;
    using SyneLin.Connections;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Template;
    using SyneLin.WsBase;
    using SyneLin.WsLib;
    using SyneLin.WsLib.PlugIn;
    using SyneLin.WsLibCssService;
    using SyneLin.WsLibCssService.Gcss.Service;
    using Unity;
    using Catalog = SyneLin.Common.Catalog;
    using ConnectionData = SyneLin.Connections.Data.ConnectionData;
    using MaterialData = SyneLin.WsLibCssService.MaterialData;

    public partial class ConnEditorItem : IConnEditorItem, IDisposable, IConnectionEditorContext, IConnectionDataRepository
    {
        /// <summary>
        /// The stream must be seekable, because it is rewound before loading. A template with no
        /// Version element leaves version1 null, and reading its Value then throws a
        /// NullReferenceException. Any integer version up to 31 is accepted; a larger or
        /// non-numeric value stops the method before anything in DataWs changes.
        /// </summary>
        public void ApplyTemplateFromStream(Stream templateStream, List<WsDataRecord> dataRecord, TemplateSetting setting)
        {
            // reset stream
            templateStream.Seek(0, SeekOrigin.Begin);

            XDocument template = XDocument.Load(templateStream);
            // Searches the whole tree by local name only, so a Version element in any namespace
            // and at any depth counts, and the first one found wins.
            var collection = from p in template.Descendants() where p.Name.LocalName == "Version" select p;
            XElement version1 = collection.FirstOrDefault();

            bool result = true;
            int version = 1;
            // Example: "31" parses and passes, "32" parses but exceeds 31, and "abc" fails to
            // parse; the last two both set result to false.
            if (int.TryParse(version1.Value, out version))
            {
                if (version > 31)
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            if (!result)
            {
                throw new InvalidOperationException("I can not apply the Template created in later version.");
            }

            bool initializedSetting = false;
            // With no caller setting, a default one with UseMatFromOrigin is created, and
            // initializedSetting forces material mapping later even if the template has no
            // SourceConnectionInfo.
            if (setting == null)
            {
                setting = new TemplateSetting() { UseMatFromOrigin = true };
                initializedSetting = true;
            }

            XElement connectionSourceBaseForMprl = null;

            bool applyMatAndCss = false;

            // setting is never null here, because a null argument was replaced above.
            if (setting != null)
            {
                connectionSourceBaseForMprl = (from p in template.Descendants() where p.Name.LocalName == "SourceConnectionInfo" select p).FirstOrDefault();

                // && binds tighter than ||, so this reads (UseMatFromOrigin && source present) ||
                // initializedSetting. Example: a caller setting with UseMatFromOrigin true but no
                // SourceConnectionInfo gives false, while a null caller setting gives true.
                applyMatAndCss = (setting.UseMatFromOrigin && (connectionSourceBaseForMprl != null) || initializedSetting);
            }

            if (applyMatAndCss)
            {
                // These queries are lazy: each one walks the document again whenever it is
                // enumerated.
                IEnumerable<XElement> ourMats = from p in template.Descendants() where p.Name.LocalName == TemplatesTools.PlateMaterialInTemplate select p;
                IEnumerable<XElement> ourElectrode = from p in template.Descendants() where p.Name.LocalName == TemplatesTools.ElectrodeInTemplate select p;
                IEnumerable<XElement> ourBoltAssemblys = from p in template.Descendants() where p.Name.LocalName == TemplatesTools.BoltAssemblyInTemplate select p;
                IEnumerable<XElement> ourCss = from p in template.Descendants() where p.Name.LocalName == TemplatesTools.CrossSectionInTemplate select p;

                IEnumerable<MaterialData> materialsSteelData = this.DataWs.Materials.Values.Where((SyneLin.WsLibCssService.MaterialData m) => m.IdMprl.Type == MaterialType.SteelMaterial);
                IEnumerable<MaterialData> electrodeData = this.DataWs.Materials.Values.Where((SyneLin.WsLibCssService.MaterialData m) => m.IdMprl.Type == MaterialType.Electrode);

                var boltAssemblyData = this.DataWs.BoltAssembly;
                var cssData = this.DataWs.CrossSections;

                CodeType designCod = this.DataWs.HeaderData.DesignCode;
                IEnumerable<XElement> materialsSteel;
                IEnumerable<MaterialData> allMaterialsSteelData;
                // For EN1993_2005 and CM66 only plate materials are matched against steel; every
                // other code also matches electrodes against electrode materials.
                if (designCod == CodeType.EN1993_2005 || designCod == CodeType.CM66)
                {
                    // steel
                    materialsSteel = ourMats;
                    allMaterialsSteelData = materialsSteelData;
                }
                else
                {
                    // steel and wheld material
                    materialsSteel = ourMats.Concat(ourElectrode);
                    allMaterialsSteelData = materialsSteelData.Concat(electrodeData);
                }

                // The same string is passed by ref through all three lookups in turn, so each one
                // sees what the previous one left in it.
                string testSharedData = string.Empty;
                FindMaterialsInDataWs_List("SteelMaterial", materialsSteel, allMaterialsSteelData, ref testSharedData);
                FindMaterialsInDataWs_Dictionary("Fastener", ourBoltAssemblys, boltAssemblyData, ref testSharedData);
                FindMaterialsInDataWs_Dictionary("CrossSection", ourCss, cssData, ref testSharedData);

                // rewrite material ID from a attribute to a node
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigPlateMatId, TemplatesTools.PlateMaterialName);
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigPlateMatId, TemplatesTools.ConPltMaterialName);
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigElectrodeId, TemplatesTools.WeldMaterialName);
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigCssId, TemplatesTools.ProfileName);
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigCssId, TemplatesTools.CrossSectionType);
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigCssId, TemplatesTools.ShearIronCssName);
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigBoltAssemblyId, TemplatesTools.FastenerName);
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigAnchorId, TemplatesTools.AnchorName);
                TemplatesTools.AssignValueFromAttributeToNode(template, TemplatesTools.OrigConcreteMatId, TemplatesTools.MatConcreteName);
            }

            // default is null for this reference type, and the checks below rely on null meaning
            // that no material was given.
            ApplyTemplateSettings applyTemplateSetting = default;
            if (setting != null)
            {
                if (!string.IsNullOrEmpty(setting.PlateMaterial))
                {
                    applyTemplateSetting = new ApplyTemplateSettings()
                    {
                        PlateMaterial = setting.PlateMaterial,
                    };
                }
            }

            if (setting != null)
            {
                // A weld material with no plate material still creates the settings object,
                // leaving PlateMaterial unset.
                if (!string.IsNullOrEmpty(setting.WeldMaterial))
                {
                    if (applyTemplateSetting == null)
                    {
                        applyTemplateSetting = new ApplyTemplateSettings();
                    }

                    applyTemplateSetting.WeldMaterial = setting.WeldMaterial;
                }
            }

            // Only when the caller gave neither material are the stored wizard settings used, and
            // only if they were saved for the current design code; otherwise that code's defaults
            // apply. A default welding material without an IdMprl gives an empty weld name.
            if (applyTemplateSetting == null)
            {
                WizardSettings settingsData = SettingsStorage.ReadData<WizardSettings>(null);
                if (settingsData == null || settingsData.DesignCode != DataWs.HeaderData.DesignCode)
                {
                    settingsData = WizardSettings.Default(DataWs.HeaderData.DesignCode);
                }

                applyTemplateSetting = new ApplyTemplateSettings
                {
                    PlateMaterial = settingsData.DefaultSteel.ReadMprlName(),
                    WeldMaterial = settingsData.DefaultWeldingMaterial.IdMprl == null ? "" : settingsData.DefaultWeldingMaterial.ReadMprlName(),
                };
            }

            // Cross-section ids become "#"-prefixed references, for example id 5 becomes "#5", the
            // same form used as keys in the id maps below.
            if (setting != null && applyTemplateSetting != null)
            {
                applyTemplateSetting.ProfileName = "#" + setting.DefaultCleatCrossSectionID.ToString();
                applyTemplateSetting.StiffMemberCrossSectionName = "#" + setting.DefaultStiffMemberCrossSectionID.ToString();
                applyTemplateSetting.UseMatFromOrigin = applyMatAndCss;
            }

            // The document is serialized again, so the node rewrites made above go into the
            // prepared template.
            ConnectionTemplate connectionDataForOperations = ConnectionOperations.PrepareTemplateForConnectionModel(template.ToString(), applyTemplateSetting);
            var dataCodeType = DataWs.HeaderData.DesignCode;

            // The design code's name must also exist in CI.CountryCode; otherwise Enum.Parse
            // throws an ArgumentException.
            var countryCode = (CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), dataCodeType.ToString());
           var conversion = new Dictionary<string, MaterialData>();
            var conversionSteelMaterialId = new Dictionary<string, string>();
            // Keys are the library names of the existing materials; two materials with the same
            // name make Add throw.
            DataWs.Materials.Values.ToList().ForEach((MaterialData m) => conversion.Add(m.IdMprl.Name, m));
            var allMprlMat = SyneLin.MprlManager.Tools.GetAllMaterialsInNamedStructure(countryCode);
          var allmprlCss = SyneLin.MprlManager.Tools.GetCrossections(countryCode);

            // conversion steel materials
            this.ProcessConversionMaterial(dataRecord, connectionDataForOperations.SourceConnectionInfo?.MaterialsInTemplate?.PlateMaterials?.Select(c => (c.Name, c.YieldStrength.ToString(), c.Id)), MaterialType.SteelMaterial, conversion, allMprlMat, conversionSteelMaterialId);
            this.ProcessConversionMaterial(dataRecord, connectionDataForOperations.SourceConnectionInfo?.MaterialsInTemplate?.Electrodes?.Select(c => (c.Name, "", c.Id)), MaterialType.SteelMaterial, conversion, allMprlMat, conversionSteelMaterialId);

            // conversion timber materials
            var conversionTimberMaterialId = new Dictionary<string, string>();
            this.ProcessConversionMaterial(dataRecord, connectionDataForOperations.SourceConnectionInfo?.MaterialsInTemplate?.TimberMaterials?.Select(c => (c.Name, "", c.Id.ToString())), MaterialType.Timber, conversion, allMprlMat, conversionTimberMaterialId);

            // conversion concrete materials
            var conversionConcreteMaterialId = new Dictionary<string, string>();
            this.ProcessConversionMaterial(dataRecord, connectionDataForOperations.SourceConnectionInfo?.MaterialsInTemplate?.ConcreteMaterials.Select(c => (c.Name, "", c.Id.ToString())), MaterialType.Concrete, conversion, allMprlMat, conversionConcreteMaterialId);

            // The units provider is registered in the shared container, and that container is
            // passed to GetBoltAssemblyDataByName below.
            var unitsProvider = new SyneLin.Common.UnitsProvider();
            SharedAppData.Container.RegisterInstance<IUnitsProvider>(unitsProvider);

            // conversion bolt asblies
            var conversionBoltAssembliesId = new Dictionary<string, string>();
            if (connectionDataForOperations.SourceConnectionInfo?.MaterialsInTemplate?.BoltAssemblies != null)
            {
                foreach (var templateMaterial in connectionDataForOperations.SourceConnectionInfo?.MaterialsInTemplate?.BoltAssemblies)
                {
                    // The second space-separated token is taken as the bolt material grade, for
                    // example "M16 8.8" gives "8.8". A name with no space makes boltName[1] throw.
                    var boltName = templateMaterial.Name.Split(' ');

                    if (!conversion.TryGetValue(boltName[1], out MaterialData material2))
                    {
                        // List.Find on value tuples returns a default tuple when nothing matches,
                        // so a null Item1 means no library entry. Item3 holds the code name and
                        // Item4 the table Guid text.
                        var mprlMat = allMprlMat.Find(c => c.Item1 == boltName[1] && (c.Item3 == CodeType.EN1993_2005.ToString() || c.Item3 == CodeType.AISC360_16.ToString() || c.Item3 == CodeType.SIA263.ToString()));
                        if (mprlMat.Item1 != null)
                        {
                            // create material
                            var mat = new MaterialData
                            {
                                Id = DataWs.Materials.Count > 0 ? DataWs.Materials.Keys.ToList().Max() + 1 : 1,
                            };

                            // The new id is the largest existing key plus one, or 1 if there are
                            // none; keys {1, 2, 7} give 8. It is computed again here before the
                            // Add, so matProp gets the same id as mat.
                            MaterialMprlData matProp = new MaterialMprlData
                            {
                                Id = DataWs.Materials.Count > 0 ? DataWs.Materials.Keys.ToList().Max() + 1 : 1,
                                Type = MaterialType.BoltAssemblyMaterial,
                                TableId = new Guid(mprlMat.Item4),
                                Name = boltName[1],
                                CountryCode = DataWs.HeaderData.DesignCode,
                            };

                            mat.IdMprl = matProp;

                            DataWs.Materials.Add(mat.Id, mat);
                            // Registering the new material by name lets later bolts with the same
                            // grade reuse it instead of creating another.
                            conversion.Add(mat.ReadName(), mat);

                            dataRecord.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = mat.Id, Value = mat, Type = TypeIdent.Material.ToString() });
                        }
                    }

                    // An existing bolt assembly matches only when its ShortName equals the whole
                    // template name, not just the grade.
                    var boltAssemblyData = DataWs.BoltAssembly.Values.ToList().Find(t => t.LibData.ShortName == templateMaterial.Name);
                    if (boltAssemblyData != null)
                    {
                        // Several template entries can resolve to one workspace assembly; only the
                        // first mapping of each template id is kept.
                        if (!conversionBoltAssembliesId.ContainsKey("#" + templateMaterial.Id.ToString()))
                        {
                            conversionBoltAssembliesId.Add("#" + templateMaterial.Id.ToString(), "#" + boltAssemblyData.Id.ToString());
                        }
                    }
                    else
                    {
                        // With no workspace match, the assembly is built from the library by name,
                        // given the next free id and stored. A later template entry with the same
                        // name then takes the branch above.
                        IMaterialContainerConversionTable conversionTable = new ConversionTableAdapter(DataWs.Materials);
                        var boltData = ConModeler.ConnectionPlugIn.Service.Tools.ConnectionModelHelper.GetBoltAssemblyDataByName(SharedAppData.Container, templateMaterial.Name, DataWs.HeaderData.DesignCode, conversionTable);
                        BoltAssemblyData newBoltAssemblyData = boltData.Item1;
                        newBoltAssemblyData.Id = DataWs.BoltAssembly.Count > 0 ? DataWs.BoltAssembly.Keys.ToList().Max() + 1 : 1;
                        DataWs.BoltAssembly.Add(newBoltAssemblyData.Id, newBoltAssemblyData);
                        dataRecord.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = newBoltAssemblyData.Id, Value = newBoltAssemblyData, Type = TypeIdent.cnBoltAssembly.ToString() });

                        conversionBoltAssembliesId.Add("#" + templateMaterial.Id.ToString(), "#" + newBoltAssemblyData.Id.ToString());
                    }
                }
            }

            // conversion css

            var conversionCSS = new Dictionary<string, CrossSectionData>();
            var conversionCSSId = new Dictionary<string, string>();
            // Keyed by ReadName; two workspace cross-sections with the same name make Add throw.
            DataWs.CrossSections.Values.ToList().ForEach(cs => conversionCSS.Add(cs.ReadName(), cs));

            if (connectionDataForOperations.SourceConnectionInfo?.CrossSections != null)
            {
                foreach (var templateCss in connectionDataForOperations.SourceConnectionInfo?.CrossSections)
                {
                    // find in conversion
                    if (conversionCSS.TryGetValue(templateCss.Name, out CrossSectionData crossSectionData))
                    {
                        // mapping id
                        conversionCSSId.Add("#" + templateCss.Id.ToString(), "#" + crossSectionData.Id.ToString());
                        // The mapping is written before the template id is overwritten, so its key
                        // keeps the template's original id.
                        templateCss.Id = crossSectionData.Id;
                        continue;
                    }

                    // find in mprl
                    var mprlMat = allmprlCss.Find(css => css.Item2 == templateCss.Name && (css.Item5 == CodeType.EN1993_2005.ToString() || css.Item5 == CodeType.AISC360_16.ToString() || css.Item5 == CodeType.SIA263.ToString()));
                    // In the library tuple, Item2 is the name matched, Item5 the code, Item3 the
                    // table Guid and Item1 the value passed to SimpleRolled. A new section takes
                    // its material from conversion[PlateMaterial], so that name must be a key
                    // there or the lookup throws.
                    if (mprlMat.Item1 != null)
                    {
                        // create cross-section
                        var cs = CrossSectionData.SimpleRolled(new Guid(mprlMat.Item3), mprlMat.Item1, templateCss.CssType.ToString(), conversion[applyTemplateSetting.PlateMaterial].IdMprl, null);
                        cs.Id = DataWs.CrossSections.Count > 0 ? DataWs.CrossSections.Keys.ToList().Max() + 1 : 1;

                        DataWs.CrossSections.Add(cs.Id, cs);
                        // Stored under LibData.ShortName, while existing sections were keyed by
                        // ReadName.
                        conversionCSS.Add(cs.LibData.ShortName, cs);

                        dataRecord.Add(new WsDataRecord()
                        {
                            Action = WsDataRecordAction.Add,
                            Id = cs.Id,
                            Value = cs,
                            Type = TypeIdent.cnCss.ToString() 
                        });

                        // mapping id
                        conversionCSSId.Add("#" + templateCss.Id.ToString(), "#" + cs.Id.ToString());

                        // A section found neither in the workspace nor in the library keeps its
                        // template id and gets no mapping.
                        templateCss.Id = cs.Id;
                    }
                }
            }

            // When source info is present, every cmdMatGeo240 command value is replaced by a
            // MatGeo241Data holding the same DefMat and Material.
            if (connectionDataForOperations.SourceConnectionInfo != null)
            {
                connectionDataForOperations.Properties.Items.ForEach(command =>
                {
                    if (command.Value.CommandId == "cmdMatGeo240")
                    {
                        var matData = command.Value as Mat240Data;
                        MatGeo241Data data241 = new MatGeo241Data()
                        {
                            DefMat = matData.DefMat,
                            Material = matData.Material,
                        };
                        connectionDataForOperations.Properties.Items.ReplaceValue(command.Key, data241);
                    }
                });
            }

            ConnectionData data = ConnectionOperations.ApplyTemplate(ScriptContext,  connectionDataForOperations, applyTemplateSetting);

            // mapping operation id
            foreach (var operation in data.Sequence.Operations)
            {
                // An operation's ParameterId is the key of its data in Properties.Items and also
                // becomes the command id.
                var operationId = operation.ParameterId;
                var conData = data.Properties.Items[operationId];
                ILibCmdItem item = this.Owner.LibCmdFactory.CreateType(operation.CommandId);
                LibItemData convItem = default;

                // The item converts the connection-model data into library data, using this object
                // as the context.
                convItem = item.FromCM(conData, this);

                // Templates older than 31 are upgraded: converted, updated from the stored
                // version, and converted back. Version 31 skips this.
                if (version < 31)
                {
                    // load xml with original version
                    item.VersionUpdate(convItem, version);
                    var name = conData.Name;
                    conData = item.ToCM(convItem, this);

                    // name is part of CM, not of data
                    conData.Name = name;
                }

                // When materials were not mapped from the origin but a setting exists, the setting
                // command edits the data, and the item is converted again so convItem reflects the
                // edit.
                if (!applyMatAndCss && setting != null)
                {
                    ConModeler.ConnectionPlugIn.Service.Tools.AplyTemplateSettingCommand.Execute(conData, setting);
                    convItem = item.FromCM(conData, this);
                }

                OpCommandData command = new OpCommandData
                {
                    CommandId = operation.CommandId,
                    Id = operationId,
                    Data = convItem,
                    Name = conData.Name,
                };

                // The id is given to the item before the command is stored. OpCommands.Add throws
                // if that id is already present.
                item.SetOperationID(command.Id, command.Data);
                DataWs.OpCommands.Add(command.Id, command);
                dataRecord.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = command.Id, Value = command, Type = "cnOpCommand" });
            }

            // Pushes the records gathered so far, then rebuilds the connection from the new
            // commands.
            this.ConnItemPersitence.DataRecorderUpdate(dataRecord);

            this.FullRegenerateConnection();

            // parameters 
            int idPrevModelLinks = 0;
            int idPrevParam = 0;
            if (DataWs.ParamModelLinks.Count > 0)
            {
                idPrevModelLinks = DataWs.ParamModelLinks.Keys.Max();
            }
            if (DataWs.Parameters.Count > 0)
            {
                idPrevParam = DataWs.Parameters.Keys.Max();
            }
            if (connectionDataForOperations.Parameters != null)
            {
                foreach (var parametrData in connectionDataForOperations.Parameters)
                {
                    parametrData.Value.Id = parametrData.Value.Id + idPrevParam;
                    DataWs.Parameters.Add(parametrData.Value.Id, parametrData.Value);
                    dataRecord.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = parametrData.Value.Id, Value = parametrData.Value, Type = "cnConParameters" });
                }
            }

            if (connectionDataForOperations.ParametersModelLinks != null)
            {
                foreach (var ParamModelLinksData in connectionDataForOperations.ParametersModelLinks)
                {
                    ParamModelLinksData.Value.Id = ParamModelLinksData.Value.Id + idPrevModelLinks;
                    ParamModelLinksData.Value.ParameterId = ParamModelLinksData.Value.ParameterId + idPrevParam;
                    DataWs.ParamModelLinks.Add(ParamModelLinksData.Value.Id, ParamModelLinksData.Value);
                    dataRecord.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = ParamModelLinksData.Value.Id, Value = ParamModelLinksData.Value, Type = "cnParamModelLinks" });
                }
            }


            // Parameter values are pushed to the model only when at least one model link exists.
            if (DataWs.ParamModelLinks.Count > 0 && connectionDataForOperations.Parameters != null)
            {
                SetParamToModel(connectionDataForOperations.Parameters.Values.ToList());
            }

        }

        /// <summary>
        /// Each tuple is (name, qualifier, template id). Found materials map "#templateId" to
        /// "#workspaceId"; missing ones are created from the library list (name, qualifier, code,
        /// table Guid) and mapped the same way. Library materials with no match stay unmapped.
        /// Creating a material takes the largest existing key, so DataWs.Materials must not be
        /// empty then, or Max throws.
        /// </summary>
        private void ProcessConversionMaterial(List<WsDataRecord> dataRecord, IEnumerable<(string, string, string)> materials, MaterialType materialType, Dictionary<string, MaterialData> conversion, List<(string, string, string, string)> allMprlMat, Dictionary<string, string> conversionMaterialId)
        {
            if (materials == null)
            {
                return;
            }

            foreach (var templateMaterial in materials)
            {
                // Name plus qualifier is tried first, then the bare name. Example: plate "S235"
                // with yield "235" tries "S235235" and then "S235".
                if (conversion.TryGetValue(templateMaterial.Item1 + templateMaterial.Item2, out MaterialData material) || conversion.TryGetValue(templateMaterial.Item1, out material))
                {
                    // already existing
                    if (!conversionMaterialId.ContainsKey("#" + templateMaterial.Item3))
                    {
                        conversionMaterialId.Add("#" + templateMaterial.Item3, "#" + material.Id.ToString());
                    }

                    continue;
                }

                // Unlike the bolt and cross-section searches, this one also accepts the Naksha
                // catalog.
                var mprlMat = allMprlMat.FirstOrDefault(c => c.Item1 == templateMaterial.Item1 && c.Item2 == templateMaterial.Item2 && (c.Item3 == CodeType.EN1993_2005.ToString() || c.Item3 == CodeType.AISC360_16.ToString() || c.Item3 == CodeType.SIA263.ToString() || c.Item3 == Catalog.Naksha.ToString()));
                if (mprlMat.Item1 != null)
                {
                    // create material
                    MaterialData mat = new MaterialData
                    {
                        Id = this.DataWs.Materials.Keys.ToList().Max() + 1,
                    };
                    var matProp = new MaterialMprlData
                    {
                        Id = this.DataWs.Materials.Keys.ToList().Max() + 1,
                        Type = materialType,
                        TableId = new Guid(mprlMat.Item4),
                        Name = templateMaterial.Item1,
                        CountryCode = DataWs.HeaderData.DesignCode,
                    };

                    mat.IdMprl = matProp;

                    DataWs.Materials.Add(mat.Id, mat);
                    // Add throws if the name is already a key, while the indexer on the next line
                    // overwrites; the name+qualifier key lets a later tuple with the same pair
                    // match on the first lookup.
                    conversion.Add(mat.ReadName(), mat);
                    conversion[mat.ReadName() + templateMaterial.Item2] = mat;

                    dataRecord.Add(new WsDataRecord()
                    {
                        Action = WsDataRecordAction.Add,
                        Id = mat.Id,
                        Value = mat,
                        Type = TypeIdent.Material.ToString()
                    });

                    // remap material id
                    conversionMaterialId.Add("#" + templateMaterial.Item3, "#" + mat.Id.ToString());
                }
            }
        }
    }
}
