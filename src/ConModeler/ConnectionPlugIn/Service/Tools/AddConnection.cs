/*
 * Copies one connection from a template project into a working connection data contract. Execute
 * first makes sure the default steel exists, then rewrites the header. It then copies beams, op
 * commands, loads, forces, dissipative zones and temperature components, keeping their template
 * keys. Cross sections, bolt assemblies and materials referenced by beams and op commands are
 * added to the target under new ids, and the references are rewritten in place. Within one call,
 * cssMap and baMap make each template cross section and bolt assembly resolve to one target id.
 * Unless the connection is a max-capacity (seismic) check, materials and bolt assemblies are
 * replaced by the wizard defaults. Every change is appended, in order, to the returned record
 * list.
 */
namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using CI.ApplicationSettings.PreDesign;
    using CI.StructModel.Sync;

    using ConModeler.ConnectionPlugIn.DataContract;
    using ConModeler.Data;

    using SyneLin.Common;
    using SyneLin.Connections.Model;
    using SyneLin.WsLib;
    using SyneLin.WsLibCssService;

    using Unity;

    /// <summary>
    /// Static class Self Tools.
    /// </summary>
    public static class AddConnection
    {
        #region Constants and Statics

        /// <summary>
        /// Method Add Connection.
        /// </summary>
        /// <param name="DataWs">
        /// Instance <see cref="ConnectionDataContract"/>.
        /// </param>
        /// <param name="arg">
        /// Argument <see cref="AddConnectionArg"/>.
        /// </param>
        /// <param name="container">
        /// Unity container handling the services.
        /// </param>
        /// <returns>
        /// Result add <see cref="WsDataRecord"/>.
        /// </returns>
        public static List<WsDataRecord> Execute(ConnectionDataContract DataWs, AddConnectionArg arg, IUnityContainer container)
        {
            ConDataContract conTemplateData = arg.Project; // template
            List<WsDataRecord> ret = new List<WsDataRecord>();
            // Runs before the empty-template check, so even an empty template yields the default
            // steel. Seismic is false here, so a steel material resolves to setting.DefaultSteel.
            TestAndAddMaterial(DataWs.Materials, conTemplateData.Material, arg.Setting.DefaultSteel.IdMprl, ret, arg.Setting, false);
            // With no connections, the result holds at most the default steel material record.
            if (!conTemplateData.Connections.Any())
            {
                return ret;
            }

            // Both maps live for one Execute call only. A template id seen twice reuses the target
            // id chosen the first time.
            Dictionary<int, int> cssMap = new Dictionary<int, int>(); // sourceCssId->dataWsCssId
            Dictionary<int, int> baMap = new Dictionary<int, int>(); // sourceBaId->dataWsBaId

            ConnData connTemplateData = conTemplateData.Connections[arg.ProjectItemID];
            // This flag drives every default substitution below. A max-capacity check keeps the
            // template's own materials and bolt assemblies, and welds are the one exception.
            bool seismicConnection = connTemplateData.Header.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity;

            // Header
            DataWs.HeaderData.AnalysisCheck = connTemplateData.Header.AnalysisCheck;
            DataWs.HeaderData.Description = arg.Setting.Description;
            DataWs.HeaderData.PercentageLoad = connTemplateData.Header.PercentageLoad;
            // Equilibrium checking is switched on whatever the template says.
            DataWs.HeaderData.CheckEquilibrium = true;
            // A blank wizard name keeps the existing header name.
            if (!string.IsNullOrWhiteSpace(arg.Setting.ConnectionName))
            {
                DataWs.HeaderData.Name = arg.Setting.ConnectionName;
            }

            // The header is reported as one Modified record with Id 1, not as an Add.
            ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Modified, Id = 1, Type = TypeIdent.cnHeader.ToString(), Value = DataWs.HeaderData });
            // Ids of deactivated beams are collected so that op commands selecting them can be
            // dropped in the next loop.
            List<int> beamIdsNotToUse = new List<int>();
            foreach (var beamKeyPair in connTemplateData.Beams)
            {
                if (beamKeyPair.Value.Deactive)
                {
                    beamIdsNotToUse.Add(beamKeyPair.Value.Id);
                    continue;
                }

                LibItemData libData = beamKeyPair.Value.Data;
                // Remaps the CssOpCmdProp stored under key 1 of the beam's lib data. The beam
                // object is changed in place before it is added.
                TestAndAddCrossSection(DataWs, conTemplateData, arg.Setting, ret, cssMap, libData, 1, seismicConnection);

                DataWs.Beams.Add(beamKeyPair.Key, beamKeyPair.Value);
                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = beamKeyPair.Key, Type = TypeIdent.cnBeam.ToString(), Value = beamKeyPair.Value });
            }

            foreach (var opCmdKeyPair in connTemplateData.OpCommands)
            {
                // Inactive op commands are neither copied nor recorded.
                if (!opCmdKeyPair.Value.IsActive)
                {
                    continue;
                }

                bool removeBeamOpCmd = false;
                LibItemData libData = opCmdKeyPair.Value.Data;
                // Properties are handled in stored order and dispatched by their object type name.
                // Rewrites change this command's lib data in place.
                foreach (var element in libData.Data)
                {
                    if (element.Value.TypeValue == TypeValue.eOBJ && element.Value.Type == "SelectOpCmdProp")
                    {
                        SelectOpCmdProp selProp = libData.ReadObject<SelectOpCmdProp>(element.Key);
                        // One selection of a deactivated beam drops the whole command. The break
                        // also skips any remaining properties, which is harmless because the
                        // command is not added.
                        if (beamIdsNotToUse.Contains(selProp.ActualId))
                        {
                            removeBeamOpCmd = true;
                            break;
                        }
                    }
                    else if (element.Value.TypeValue == TypeValue.eOBJ && element.Value.Type == "CssOpCmdProp")
                    {
                        TestAndAddCrossSection(DataWs, conTemplateData, arg.Setting, ret, cssMap, opCmdKeyPair.Value.Data, element.Key, seismicConnection);
                    }
                    else if (element.Value.TypeValue == TypeValue.eOBJ && element.Value.Type == "BoltAssemblyOpCmdProp")
                    {
                        TestAndAddBoltAssembly(DataWs, conTemplateData, arg.Setting, ret, baMap, opCmdKeyPair.Value.Data, element.Key, container, seismicConnection);
                    }
                    else if (element.Value.TypeValue == TypeValue.eOBJ && element.Value.Type == "MatOpCmdProp")
                    {
                        MatOpCmdProp matOpCmdProp = opCmdKeyPair.Value.Data.ReadObject<MatOpCmdProp>(element.Key);
                        // A material id missing from the template leaves the property unchanged.
                        if (conTemplateData.Material.TryGetValue(matOpCmdProp.MatId, out MaterialData mat))
                        {
                            MaterialMprlData mprl = TestAndAddMaterial(DataWs.Materials, conTemplateData.Material, mat.IdMprl, ret, arg.Setting, seismicConnection);
                            // The property is written back only when the target id differs. For
                            // example, template material 3 mapped to target 1 becomes MatId 1.
                            if (mprl.Id != matOpCmdProp.MatId)
                            {
                                matOpCmdProp.MatId = mprl.Id;
                                opCmdKeyPair.Value.Data.WriteObject(element.Key, matOpCmdProp);
                            }
                        }
                    }
                    else if (element.Value.TypeValue == TypeValue.eOBJ && element.Value.Type == "WeldDataCmdProp")
                    {
                        WeldDataCmdProp weldData = opCmdKeyPair.Value.Data.ReadObject<WeldDataCmdProp>(element.Key);
                        // The default welding material is forced even for seismic connections,
                        // unlike the substitution done in GetDefaultMaterial.
                        weldData.Material = arg.Setting.DefaultWeldingMaterial.IdMprl;
                        opCmdKeyPair.Value.Data.WriteObject(element.Key, weldData);
                    }
                }

                // add
                if (!removeBeamOpCmd)
                {
                    DataWs.OpCommands.Add(opCmdKeyPair.Key, opCmdKeyPair.Value);
                    ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = opCmdKeyPair.Key, Type = TypeIdent.cnOpCommand.ToString(), Value = opCmdKeyPair.Value });
                }
            }

            foreach (KeyValuePair<int, LoadEffectData> pair in connTemplateData.Loads)
            {
                // Every copied load is marked active, whatever its state in the template.
                pair.Value.IsActive = true;
                DataWs.Loads.Add(pair.Key, pair.Value);
                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = pair.Key, Type = TypeIdent.cnLoads.ToString(), Value = pair.Value });
            }

            foreach (KeyValuePair<int, InternalForcesData> pair in connTemplateData.Forces)
            {
                DataWs.Forces.Add(pair.Key, pair.Value);
                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = pair.Key, Type = TypeIdent.cnIForces.ToString(), Value = pair.Value });
            }

            foreach (KeyValuePair<int, InternalForcesData> pair in connTemplateData.ForcesPercentage)
            {
                DataWs.ForcesPercentage.Add(pair.Key, pair.Value);
                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = pair.Key, Type = TypeIdent.cnIForcesPercentage.ToString(), Value = pair.Value });
            }

            foreach (KeyValuePair<int, DissipativeItemData> pair in connTemplateData.DissipativeZones)
            {
                DataWs.DissipativeZones.Add(pair.Key, pair.Value);
                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = pair.Key, Type = TypeIdent.cnDissipativeItem.ToString(), Value = pair.Value });
            }

            foreach (KeyValuePair<int, TemperatureData> pair in connTemplateData.TemperatureComponents)
            {
                DataWs.TemperatureComponents.Add(pair.Key, pair.Value);
                ret.Add(new WsDataRecord() { Action = WsDataRecordAction.Add, Id = pair.Key, Type = TypeIdent.cnTemperature.ToString(), Value = pair.Value });
            }

            return ret;
        }

        private static void TestAndAddBoltAssembly(ConnectionDataContract dataWs, ConDataContract conData, WizardSettings setting, List<WsDataRecord> ret, Dictionary<int, int> baMap, LibItemData libData, int baPropID, IUnityContainer container, bool seismicConnection)
        {
            BoltAssemblyOpCmdProp prop = libData.ReadObject<BoltAssemblyOpCmdProp>(baPropID);
            // A bolt assembly id unknown to the template leaves the property untouched and adds
            // nothing.
            if (!conData.BoltAssembly.TryGetValue(prop.Id, out BoltAssemblyData ba))
            {
                return;
            }

            // Resolution runs only on the first sighting of a template id. Later sightings just
            // reuse baMap.
            if (!baMap.ContainsKey(prop.Id))
            {
                // default BA
                IMaterialContainerConversionTable converter = new SyneLin.WsLibCssService.Gcss.Service.ConversionTableAdapter(conData.Material);
                // A seismic connection keeps the template assembly itself. Otherwise the default
                // assembly is built from the wizard setting and design code through the container,
                // with template materials available via the converter.
                BoltAssemblyData defData = seismicConnection ? ba : ConnectionModelHelperLite.GetBoltAssemblyData(container, setting.DefaultBoltAssembly, setting.DesignCode, converter);

                // check whether default already exists
                BoltAssemblyData sameBa = null;
                if (dataWs.BoltAssembly.Any())
                {
                    // Reuses an assembly already in the target whose MprlId equals the
                    // candidate's, so no duplicate is added.
                    sameBa = dataWs.BoltAssembly.Values.FirstOrDefault(
                        trgBa =>
                        {
                            return trgBa.MprlId.Equals(defData.MprlId);
                        });
                }

                if (sameBa != null)
                {
                    baMap.Add(prop.Id, sameBa.Id);
                }
                else
                {
                    // test DefaultMaterial
                    foreach (var element in defData.LibData.Data)
                    {
                        if (element.Value.TypeValue == TypeValue.eOBJ && element.Value.Type == "MaterialMprlData")
                        {
                            // test and rewrite mat data
                            MaterialMprlData defMatMprlData = defData.LibData.ReadObject<MaterialMprlData>(element.Key);
                            MaterialMprlData mprl = TestAndAddMaterial(dataWs.Materials, conData.Material, defMatMprlData, ret, setting, seismicConnection);
                            if (mprl.Id != defMatMprlData.Id)
                            {
                                defData.LibData.WriteObject(element.Key, mprl);
                            }
                        }
                    }

                    // look again
                    if (dataWs.BoltAssembly.Any())
                    {
                        // Searches again after the material rewrite. The cast makes the comparison
                        // use the IEquatable<FastenerMprlData> Equals.
                        sameBa = dataWs.BoltAssembly.Values.FirstOrDefault(trgBa => ((IEquatable<FastenerMprlData>)trgBa.MprlId).Equals(defData.MprlId));
                    }

                    if (sameBa != null)
                    {
                        baMap.Add(prop.Id, sameBa.Id);
                    }
                    else
                    {
                        // add
                        int newID = AddBoltAssembly(dataWs.BoltAssembly, defData, ret, setting);
                        baMap.Add(prop.Id, newID);
                    }
                }
            }

            // Reached on both the first and later sightings. It writes the mapped id back into the
            // command's property.
            int baId = baMap[prop.Id];
            prop.Id = baId;
            libData.WriteObject(baPropID, prop);
        }

        private static void TestAndAddCrossSection(ConnectionDataContract DataWs, ConDataContract conData, WizardSettings setting, List<WsDataRecord> ret, Dictionary<int, int> cssMap, LibItemData libData, int cssOpCmdPropID, bool seismicConnection)
        {
            CssOpCmdProp oldProp = libData.ReadObject<CssOpCmdProp>(cssOpCmdPropID);
            // A cross section id missing from the template leaves the property as it was.
            if (conData.CrossSection.TryGetValue(oldProp.CssId, out CrossSectionData css))
            {
                // Materials are remapped on a clone, so the template cross section keeps its
                // original material ids.
                CrossSectionData cssClone = css.Clone();

                // TestAndAddMaterial
                foreach (var element in cssClone.LibData.Data)
                {
                    // Runs on every call, even when cssMap already holds the id. Materials already
                    // in the target are found again and add no records.
                    if (element.Value.TypeValue == TypeValue.eOBJ && element.Value.Type == "MaterialMprlData")
                    {
                        MaterialMprlData material = cssClone.LibData.ReadObject<MaterialMprlData>(element.Key);
                        MaterialMprlData mprl = TestAndAddMaterial(DataWs.Materials, conData.Material, material, ret, setting, seismicConnection);
                        if (mprl.Id != material.Id)
                        {
                            cssClone.LibData.WriteObject(element.Key, mprl);
                        }
                    }
                }

                // Only the first sighting adds the cross section. AddCrossSection clones once more
                // before storing.
                if (!cssMap.ContainsKey(oldProp.CssId))
                {
                    int newID = AddCrossSection(DataWs.CrossSections, cssClone, ret);
                    cssMap.Add(oldProp.CssId, newID);
                }

                int cssId = cssMap[oldProp.CssId];

                oldProp.CssId = cssId;
                // The property in the given lib data now points at the target id.
                libData.WriteObject(cssOpCmdPropID, oldProp);
            }
        }

        private static MaterialMprlData TestAndAddMaterial(Dictionary<int, MaterialData> targetList, IDictionary<int, MaterialData> sourceList, MaterialMprlData material, List<WsDataRecord> recorder, WizardSettings setting, bool seismicConnection)
        {
            // test and create dummy mat data
            int correctID = 1;
            MaterialData srcMat = null;
            // Id 0 means the material is not looked up. Its data is wrapped in a new MaterialData.
            // Any other id must exist in sourceList, or the indexer throws KeyNotFoundException.
            if (material.Id == 0)
            {
                srcMat = new MaterialData { IdMprl = material };
            }
            else
            {
                srcMat = sourceList[material.Id];
            }

            // Substitutes the wizard default for the material type, unless seismic.
            MaterialData defMat = GetDefaultMaterial(srcMat, setting, seismicConnection);

            if (targetList.Any())
            {
                // Matching uses MaterialMprlData.IsEqual with false. A match returns the existing
                // target material and adds no record.
                MaterialData existMat = targetList.Values.FirstOrDefault(mat => MaterialMprlData.IsEqual(mat.IdMprl, defMat.IdMprl, false));
                if (existMat != null)
                {
                    return existMat.IdMprl;
                }

                // The next id is one past the largest key. Keys {1, 2, 5} give 6, and an empty
                // target gives 1.
                correctID = targetList.Keys.Max() + 1;
            }

            // Cloning keeps the id changes below off the settings default or source material.
            MaterialData newMat = defMat.Clone() as MaterialData;
            newMat.Id = correctID;
            // Both the material id and its IdMprl id get the new value. Callers compare the
            // returned IdMprl.Id with the old id to decide whether to rewrite.
            newMat.IdMprl.Id = correctID;
            targetList.Add(correctID, newMat);

            // save record
            recorder.Add(
                         new WsDataRecord
                             {
                                 Action = WsDataRecordAction.Add,
                                 Id = correctID,
                                 Value = newMat,
                                 Type = TypeIdent.Material.ToString()
                             });
            return newMat.IdMprl;
        }

        private static MaterialData GetDefaultMaterial(MaterialData srcMat, WizardSettings setting, bool seismicConnection)
        {
            // Seismic connections keep the source material unchanged.
            if (seismicConnection)
            {
                return srcMat;
            }

            switch (srcMat.IdMprl.Type)
            {
                case MaterialType.eSTEEL: return setting.DefaultSteel;
                case MaterialType.eCONCRETE: return setting.DefaultConcrete;
                case MaterialType.eWELD: return setting.DefaultWeldingMaterial;
                // Materials other than steel, concrete and weld keep the source material.
                default: return srcMat;
            }
        }

        private static int AddCrossSection(Dictionary<int, CrossSectionData> targetList, CrossSectionData css, List<WsDataRecord> recorder)
        {
            int correctID = 1;
            if (targetList.Any())
            {
                // Uses the same next-id rule as materials: one past the largest key, or 1 when
                // empty.
                correctID = targetList.Keys.Max() + 1;
            }

            CrossSectionData newCss = css.Clone();
            newCss.Id = correctID;
            targetList.Add(correctID, newCss);

            // save record
            recorder.Add(
                         new WsDataRecord
                             {
                                 Action = WsDataRecordAction.Add,
                                 Id = correctID,
                                 Value = newCss,
                                 Type = TypeIdent.cnCss.ToString()
                             });
            return correctID;
        }

        private static int AddBoltAssembly(Dictionary<int, BoltAssemblyData> targetList, BoltAssemblyData ba, List<WsDataRecord> recorder, WizardSettings setting)
        {
            int correctID = 1;
            if (targetList.Any())
            {
                correctID = targetList.Keys.Max() + 1;
            }

            // The template or default assembly is cloned, so only the copy gets the new id.
            BoltAssemblyData newBa = ba.Clone() as BoltAssemblyData;
            newBa.Id = correctID;
            targetList.Add(correctID, newBa);

            // save record
            recorder.Add(
                         new WsDataRecord
                             {
                                 Action = WsDataRecordAction.Add,
                                 Id = correctID,
                                 Value = newBa,
                                 Type = TypeIdent.cnBoltAssembly.ToString()
                             });
            return correctID;
        }

        #endregion
    }
}
