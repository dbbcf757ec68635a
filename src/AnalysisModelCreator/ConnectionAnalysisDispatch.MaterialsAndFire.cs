/*
 * Builds the material and support data of a finite-element connection model: isotropic materials
 * per distinct material and thickness, steel nonlinearity derived from them, weld materials, a
 * buckling subcase with supports, an eigenvalue setup and fire reduction of bolt springs.
 * AddMaterials fills mapMaterialsThickness (in check mode 2 also listCapacityMat with cloned
 * dissipative materials), copies those entries into the model, then derives nonlinear entries from
 * the same map. Plate and weld isotropic IDs share the lastMaterialId counter, and matIdsForHss
 * carries hollow-section marks from registration to nonlinearity. SetFireAnalysisDegradations acts
 * only in check mode 5, handling plates before bolts and welds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI;
using CI.Common;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure.FireExposure;
using CI.Units;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator.FireDesign;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
#nullable enable
namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// The steps run in a fixed order because each reads what the earlier ones left: thickness
        /// registration fills mapMaterialsThickness and matIdsForHss, the container and nonlinear
        /// passes read them, and weld materials are appended last. A repeated call discards the
        /// previous thickness maps, but lastMaterialId is not reset here and keeps counting upward.
        /// </summary>
        public void AddMaterials(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // Fresh maps per call: one MaterialIso per pair of material and thickness, keyed by
            // the exact double thickness, so 10.0 and 10.0001 become two separate entries.
            mapMaterialsThickness = new Dictionary<IMaterial, IDictionary<double, AnalysisModel.MaterialIso>>();
            // Filled only by SetThicknesPlateBeams; maps a beam plate UniqueId to the flange
            // thickness of its beam.
            mapThicknessPlateBeams = new Dictionary<int, double>();
            foreach (var plate in connectionModel.AllPlates)
            {
                IMaterial material = plate.Value.Material;
                // A standalone plate counts as hollow-section only when its assembly is a
                // connected beam reporting a hollow section; that flag later lets AddMaterialNEL
                // reduce the yield strength of the resulting entry.
                bool isHss = plate.Value.Assembly is IConnectedBeam connectedBeam && connectedBeam.IsHollowSection();
                AddMaterialThickness(material, plate.Value.Thickness, isHss);
            }

            foreach (var beam in connectionModel.Beams)
            {
                // Every plate of a beam is registered with the beam's flange thickness rather than
                // its own thickness, so all plates of one beam with the same material share one
                // isotropic entry.
                double flangeThickness = AnalysisModelCreatorOperations.GetFlangeThickness(beam.Value);

                foreach (var plate in beam.Value.Plates)
                {
                    SetThicknesPlateBeams(plate.Value, flangeThickness);
                    IMaterial material = plate.Value.Material;
                    AddMaterialThickness(material, flangeThickness, false);
                }
            }
            
            // dissipative material
            if (analysisModel.MeshSetupData.AnalysisCheck == 2)
            {
                // Cloned materials get IDs above every plate, beam plate and weld material ID; if
                // the largest is 7, the clones receive 8, 9, 10 and so on.
                int maxMatId = GetMaterialLastID(connectionModel)+1;
                // Keyed by plate UniqueId; Dictionary.Add throws if the same plate is reached
                // twice, whether in one zone or in two zones.
                listCapacityMat = new Dictionary<int, Tuple<IMaterial, SyneLin.Connections.Model.DissipativeZoneSetting>>();
                foreach (var zone in connectionModel.DissipativeZones)
                {
                    // The as-cast yields null for any other setting type; a clone stored with a
                    // null setting is still found as dissipative in AddMaterialNEL, so it gets
                    // neither the dissipative hardening nor the safety factor.
                    var setting = zone.Value.Setting as SyneLin.Connections.Model.DissipativeZoneSetting;
                    foreach (var part in zone.Value.DissipativeParts)
                    {
                        if (part is SyneLin.Connections.Model.IPlate plate)
                        {
                            // Each dissipative plate gets its own cloned material, even when
                            // several plates share the same library material, so its nonlinear
                            // entry can carry the hardening of its own zone. The clone is
                            // registered at the plate's own thickness.
                            IMaterial materialCloned = AnalysisModelCreatorOperations.CloneMaterial(plate.Material as CI.StructModel.Libraries.Material.IMatSteel);

                            materialCloned.Id = maxMatId++;
                            
                            listCapacityMat.Add(plate.UniqueId, new Tuple<IMaterial, SyneLin.Connections.Model.DissipativeZoneSetting>(materialCloned, setting));
                            AddMaterialThickness(materialCloned, plate.Thickness, false);
                        }
                        else if (part is SyneLin.Connections.Model.IConnectedBeam beam)
                        {
                            // For a dissipative beam each beam plate gets a clone registered at
                            // its own thickness and, when it differs, also at the flange
                            // thickness, so the clone has entries for both.
                            double flangeThickness = AnalysisModelCreatorOperations.GetFlangeThickness(beam);
                            foreach (var beamPlate in beam.Plates)
                            {
                                IMaterial materialCloned = AnalysisModelCreatorOperations.CloneMaterial(beamPlate.Value.Material as CI.StructModel.Libraries.Material.IMatSteel);

                                materialCloned.Id = maxMatId++;
                                listCapacityMat.Add(beamPlate.Value.UniqueId, new Tuple<IMaterial, SyneLin.Connections.Model.DissipativeZoneSetting>(materialCloned, setting));
                                AddMaterialThickness(materialCloned, beamPlate.Value.Thickness, false);
                                if (flangeThickness != beamPlate.Value.Thickness)
                                {
                                    AddMaterialThickness(materialCloned, flangeThickness, false);
                                }
                            }
                        }
                    }
                }
            }

            // Copies every isotropic entry from mapMaterialsThickness into the model, the
            // dissipative clones included.
            AddMaterialsContainer(analysisModel as AnalysisModelK2);

            // Must come after the dissipative block, because clones are recognized here through
            // listCapacityMat.
            AddMaterialNEL(analysisModel, connectionModel);

            // Create materials for welds
            if (meshSetup.ApplyPlasticWeldElements)
            {
                // Cleared rather than recreated; they are keyed by weld UniqueId and Add would
                // throw on entries left from an earlier call.
                mapMaterialsAdp.Clear();
                mapMaterialsWld.Clear();

                AddMaterialsContainerAdp(analysisModel as AnalysisModelK2, connectionModel.Welds);

                AddWeldNonlinearMaterial(analysisModel, connectionModel);
            }
        }

        /// <summary>
        /// Records the flange thickness per beam plate only for design code 6 and only when the
        /// flange thickness exceeds 0.0001, so a zero flange leaves no entry; Add throws if one
        /// plate UniqueId is recorded twice.
        /// </summary>
        private void SetThicknesPlateBeams(SyneLin.Connections.Model.IPlate plate, double flangeThickness)
        {
            if (meshSetup.DesignCode == 6 && flangeThickness > 0.0001)
            {
                mapThicknessPlateBeams.Add(plate.UniqueId, flangeThickness);
            }
        }

        /// <summary>
        /// Adds material nonlinearity
        /// </summary>
        private void AddMaterialNEL(IAnalysisModel analysisModel, SyneLin.Connections.Model.IConnectionModel connectionModel)
        {
            // Walks every pair of material and thickness and creates one nonlinear entry per steel
            // pair, sharing the ID of its isotropic entry; non-steel materials get no entry.
            foreach (var materialEntry in mapMaterialsThickness)
                foreach (var thicknessEntry in materialEntry.Value)
                {
                    IMaterial mat = materialEntry.Key;
                    if (mat is IMatSteel materialSteel)
                    {
                        // True only for the cloned dissipative materials, which are matched by
                        // reference in listCapacityMat.
                        bool isDissipative = GetDisspativeMaterialFactor(mat, out SyneLin.Connections.Model.DissipativeZoneSetting dissipativeSetting);
                        // The hollow-section mark is looked up by isotropic ID, so it applies to
                        // this exact thickness entry only.
                        bool matInHssBeam = matIdsForHss.Contains(thicknessEntry.Value.ID);


                        // This strain is both Epmax and the divisor of the dissipative hardening
                        // below.
                        double EpMaxByMat = SteelLimitStrain(materialSteel, meshSetup);
                        double defHard = mat.E;
                        double defHardSafe = defHard * 1e-3;
                        double fV = materialSteel.GetFy(thicknessEntry.Key);

                        double limStrain = EpMaxByMat;
                        
                        AnalysisModel.IMaterialNonlinearity matNL = new AnalysisModel.MaterialNonlinearity();

                        if (isDissipative && dissipativeSetting != null)
                        {
                            double backboneMultiplier = codeBridge.SeismicHardening(mat, dissipativeSetting.StrainHardeningFactor, dissipativeSetting.ApplyStrainHardening);               
                            double fYCap = codeBridge.CapacityCoefficient(mat, isDissipative, dissipativeSetting);

                            // Hardening slope from the capacity-raised yield strength and the
                            // backbone multiplier, spread over the limit strain and never below
                            // E/1000. Example: fy 355, capacity 1.1, multiplier 1.2 and limit
                            // strain 0.05 give 355·1.1·0.2/0.05 = 1562, above 210000/1000 = 210,
                            // so 1562 is used.
                            defHardSafe = Math.Max((fV * fYCap * (backboneMultiplier - 1.0)) / limStrain, defHard / 1000.0);
                            // The limit becomes the capacity-raised yield strength, for example
                            // 355·1.1 = 390.5.
                            fV = fV * codeBridge.CapacityCoefficient(mat, isDissipative, dissipativeSetting);
                            matNL.Dissipative = true;
                        }

                        bool isMemberConnectionModel = IsConnectionModelFromMember(connectionModel);
                        // The hollow-section reduction applies only to entries without a
                        // dissipative setting, and not when the connection model comes from a
                        // member.
                        if (matInHssBeam && dissipativeSetting == null && !isMemberConnectionModel)
                        {
                            fV *= codeBridge.HssFyReduction(materialSteel, thicknessEntry.Key);
                        }

                        matNL.ID = thicknessEntry.Value.ID;

                        var isNan = double.IsNaN(defHard);
                        var isNanVal = double.IsNaN(defHardSafe);

                        // Logs the inputs when the following division would have a zero
                        // denominator or NaN values; the computation still proceeds.
                        if (defHard.Equals(defHardSafe) || isNan || isNanVal)
                            ideaLogger.LogDebug("In method private void AddMaterialNEL: {e}, {et}, {CodeBridge}", defHard, defHardSafe, codeBridge.ToString());

                        // Converts the slope to E·Et/(E−Et); with E 210000 and the default Et =
                        // 210 this gives 210000·210/209790 ≈ 210.2.
                        matNL.Hardening = defHard * defHardSafe / (defHard - defHardSafe);
                        matNL.Limit = fV;
                        matNL.Ucrit = meshSetup.StopAtLimitStrain;

                        matNL.Epmax = EpMaxByMat;
                        matNL.IsHighStrengthSteel = materialSteel.IsHighStrengthSteel();
                        // apply safety factor for element part - just during a design analysis
                        if (!isDissipative)
                        {
                            // In check mode 6 the limit switches to the ultimate strength divided
                            // by mu, discarding the yield-based value and any hollow-section
                            // reduction applied above.
                            if (analysisModel.MeshSetupData.AnalysisCheck == 6)
                            {
                                var fU = materialSteel.GetFu(thicknessEntry.Key);
                                matNL.Limit = fU;

                                double mu = codeBridge.HorizontalTyingCoeffMu();
                                matNL.Limit /= mu;

                            }
                            else
                            {
                                // Other modes scale the yield strength, possibly already reduced
                                // for a hollow section, by the code's factor for yield strength.
                                matNL.Limit *= codeBridge.GetMaterialSafetyFactorForYieldStrength(materialSteel, thicknessEntry.Key); 
                            }
                        }
                        // mapMatNelWithMatSteel keeps each nonlinear entry paired with its source
                        // steel.
                        analysisModel.MaterialsNel.Add(matNL);
                        mapMatNelWithMatSteel.Add(matNL, (IMatSteel)mat);
                        AddGeneralDiagram(materialSteel, matNL, analysisModel);
                    }
                }
        }

        /// <summary>
        /// Chooses between the two mesh-setup limit strains by whether the steel is high-strength.
        /// </summary>
        public double SteelLimitStrain(IMatSteel steel, IMeshSetup msetup)
        {
            if (steel.IsHighStrengthSteel()) 
            { 
                return msetup.LimitPlasticStrainForHighStrengthSteel; 
            }
            else
            { 
                return msetup.LimitStrain; 
            }
        }

    
        private void AddGeneralDiagram(IMatSteel source, IMaterialNonlinearity target, IAnalysisModel analysisModel)
        {
        }

        /// <summary>
        /// Linear search of listCapacityMat comparing materials by reference, so only the cloned
        /// instances match and library originals never do; returns the first match's zone setting,
        /// or false with null when the map is absent or holds no match.
        /// </summary>
        private bool GetDisspativeMaterialFactor(IMaterial structuralMat, out SyneLin.Connections.Model.DissipativeZoneSetting hdFactor)
        {
            hdFactor = null;
            if (listCapacityMat !=null)
            {
                foreach (var capacityEntry in listCapacityMat)
                {
                    if (capacityEntry.Value.Item1 == structuralMat)
                    {
                        hdFactor = capacityEntry.Value.Item2;
                        return true;
                    }
                }
            }
            return false;
        }
        #region GetMatisoFromMap
        /// <summary>
        /// 
        /// Add materials to List, This method is requirement by method AddMaterialNEL,
        /// </summary>
        /// <param name="analysisModel"></param>
        private void AddMaterialsContainer(AnalysisModelK2 analysisModel)
        {
            // mapMaterialsThickness
            foreach (var materialEntry in mapMaterialsThickness)
                foreach (var thicknessEntry in materialEntry.Value)
                {
                    // Contains keeps the same MaterialIso from being added twice when the model
                    // already holds it.
                    if (!analysisModel.MaterialsIso.Contains(thicknessEntry.Value))
                        analysisModel.MaterialsIso.Add(thicknessEntry.Value);
                }
        }

        /// <summary>
        /// adds material to the dictionary of materials by thickness
        /// </summary>
        /// <param name="material"></param>
        /// <param name="thickness"></param>
        private void AddMaterialThickness(CI.StructModel.Libraries.Material.IMaterial material, double thickness, bool isHss)
        {
            // Creates a MaterialIso only for a new material or a new exact thickness; repeated
            // pairs reuse the existing entry. The hollow-section mark is recorded only when an
            // entry is created, so a pair first registered by a non-hollow part stays unmarked.
            IDictionary<double, AnalysisModel.MaterialIso> mapThicker;
            if (!mapMaterialsThickness.TryGetValue(material, out mapThicker))
            {
                mapThicker = new Dictionary<double, AnalysisModel.MaterialIso>();
                MaterialIso materialIso = CreateMatIso(material);
                mapThicker.Add(thickness, materialIso);
                mapMaterialsThickness.Add(material, mapThicker);
                AddMaterialMapForHssBeam(isHss, materialIso.ID);
            }
            else
            {
                if (!mapThicker.ContainsKey(thickness))
                {
                    MaterialIso materialIso = CreateMatIso(material);
                    mapThicker.Add(thickness, materialIso);
                    AddMaterialMapForHssBeam(isHss, materialIso.ID);
                }
            }
        }

        private void AddMaterialMapForHssBeam(bool isHss, int materialIsoId)
        {
            if (!isHss)
                return;
            matIdsForHss.Add(materialIsoId);
        }

        /// <summary>
        /// Copies elastic, mass and thermal-expansion values and takes the next ID from
        /// lastMaterialId, which weld materials also draw from, so IDs stay unique across both.
        /// </summary>
        public MaterialIso CreateMatIso(IMaterial material)
		{
			MaterialIso isoMaterial = new MaterialIso();
			isoMaterial.Emodulus = material.E;
			isoMaterial.Gmodulus = material.G;
			isoMaterial.Nu = material.Poisson;
			isoMaterial.ID = lastMaterialId++;
			isoMaterial.Rho = material.UnitMass;
            isoMaterial.A = material.ThermalExpansion;

			// Timber shear modulus is derived from E and Poisson instead of taken from the
			// material: E 11000 and Poisson 0.3 give 11000/2.6 ≈ 4231.
			if (material is IMatTimber)
			{
				// for timber G change Nu diagram -> ro from shear modulus
				isoMaterial.Gmodulus = material.E / (2.0 * (1.0 + material.Poisson));
			}

			return isoMaterial;
        }

        /// <summary>
        /// Returns the largest material Id among plates, beam plates and welds, or 0 when there are
        /// none.
        /// </summary>
        private int GetMaterialLastID(IConnectionModel connectionModel)
        {
            int maxMatId = 0;

            foreach (var plate in connectionModel.AllPlates)
            {
                IMaterial material = plate.Value.Material;
                if (maxMatId < material.Id)
                {
                    maxMatId = material.Id;
                }
            }
            foreach (var beam in connectionModel.Beams)
            {
                foreach (var plate in beam.Value.Plates)
                {
                    IMaterial material = plate.Value.Material;
                    if (maxMatId < material.Id)
                    {
                        maxMatId = material.Id;
                    }
                }
            }
            foreach (var weldItem in connectionModel.Welds)
            {
                IMaterial material = weldItem.Value.Material;
                if (maxMatId < material.Id)
                {
                    maxMatId = material.Id;
                }
            }
            return maxMatId;
        }

        /// <summary>
        /// Adds one MaterialIso per weld, built from the weld's critical material given by
        /// codeBridge, and records both under the weld UniqueId; Add throws if two welds share a
        /// UniqueId. Entries here are not deduplicated, so welds with the same critical material
        /// still get separate entries.
        /// </summary>
        public void AddMaterialsContainerAdp(AnalysisModelK2 analysisModel, IDictionary<int, IWeld> welds)
        {
            foreach (IWeld weld in welds.Values)
            {
                IMaterial materialCritic = codeBridge.GetCriticalMaterial(weld);

                MaterialIso materialIso = new MaterialIso();
                materialIso.Emodulus = materialCritic.E;
                materialIso.Gmodulus = materialCritic.G;
                materialIso.Nu = materialCritic.Poisson;

                if (materialCritic is IMatPrestressSteel)
                {
                    // for prestresssteel G change Nu diagram -> ro
                    materialIso.Gmodulus = materialCritic.E / (2.0 * (1.0 + materialCritic.Poisson));
                }

                materialIso.ID = lastMaterialId++;
                materialIso.Rho = materialCritic.UnitMass;
                analysisModel.MaterialsIso.Add(materialIso);

                mapMaterialsAdp.Add(weld.UniqueId, materialCritic);
                mapMaterialsWld.Add(weld.UniqueId, materialIso);
            }
        }
        #endregion // from map
        /// <summary>
        /// Adds load subcase 2 and derives its supports from the constraints with ID 1 and from the
        /// CBconds nodes, sorting each node into one of six lists by its support string.
        /// </summary>
        public void AddBucklingSubCase(IAnalysisModel analysisModel)
        {
            int subCaseId = 2;  // subcase which define

            SolverLoadCase subCase = new SolverLoadCase();
            subCase.ID = subCaseId;
            analysisModel.LoadCases.Add(subCase);

            // The lists are fields, so they are cleared to drop nodes from any earlier call.
            supportedPointsAll.Clear();
            supportedPointsFreeX.Clear();
            supportedPointsFixRxRyRz.Clear();
            supportedPointsFixZRxRy.Clear();
            supportedPointsFixYRxRz.Clear();
            supportedPointsFreeZ.Clear();

            foreach (ISinglePointConstraint constraint in analysisModel.SinglePointsConstraint)
            {
                // Only constraints with ID 1 whose node is in MapedNodes are classified; support
                // strings not matched below are ignored.
                if (constraint.ID == 1 && analysisModel.MapedNodes.TryGetValue(constraint.IdNode, out IPoint3D node))
                {
                    switch ((constraint as SinglePointConstraint).CreateSupString())
                    {
                        case "456":  // dx 
                            supportedPointsFixRxRyRz.Add(node as AnalysisModel.Node);
                            break;
                        case "23456":
                            supportedPointsFreeX.Add(node as AnalysisModel.Node);
                            break;
                        case "345":
                            supportedPointsFixZRxRy.Add(node as AnalysisModel.Node);
                            break;
                        case "246":
                            supportedPointsFixYRxRz.Add(node as AnalysisModel.Node);
                            break;
                        case "123456":
                            supportedPointsAll.Add(node as AnalysisModel.Node);
                            break;
                        case "12456":
                            supportedPointsFreeZ.Add(node as AnalysisModel.Node);
                            break;
                        default:
                            break;
                    }
                }
            }
            
            // CBconds nodes not already in the fully fixed list or the four partial lists are
            // added as fully fixed; the free-Z list is not among those checked.
            foreach (var cbcond in (analysisModel as AnalysisModelK2).CBconds)
            {
                if ((analysisModel.MapedNodes.TryGetValue(cbcond.GC, out IPoint3D node))&&
                  (!supportedPointsAll.Contains(node)) &&
                  (!supportedPointsFixRxRyRz.Contains(node)) &&
                  (!supportedPointsFreeX.Contains(node)) &&
                  (!supportedPointsFixZRxRy.Contains(node)) &&
                  (!supportedPointsFixYRxRz.Contains(node)))
                {
                    supportedPointsAll.Add(node as AnalysisModel.Node);
                }
            }

            // The four partial lists all use the same buckling constraint call, while fully fixed
            // and free-Z nodes each have their own.
            int subCaseID = 2;
            ConnectSpcBucklingFixXRxRyRz(supportedPointsFixRxRyRz, analysisModel, subCaseID);
            ConnectSpcBucklingFixXRxRyRz(supportedPointsFreeX, analysisModel, subCaseID);
            ConnectSpcBucklingFixXRxRyRz(supportedPointsFixZRxRy, analysisModel, subCaseID);
            ConnectSpcBucklingFixXRxRyRz(supportedPointsFixYRxRz, analysisModel, subCaseID);
            ConnectSpcFullFix(supportedPointsAll, analysisModel, subCaseID);
            ConnectSpcFreeZ(supportedPointsFreeZ, analysisModel, subCaseID);
        }
        /// <summary>
        /// Replaces any existing Eigb with a single one; Nep is copied only when the mesh setup
        /// gives a positive count, otherwise the Eigb keeps its default, and IEL is set only when
        /// an element list is given.
        /// </summary>
        public void SetEigb(IAnalysisModel analysisModel, IElementsList elementsList)
        {
            (analysisModel as AnalysisModelK2).Eigbs.Clear();
            Eigb eigb = new Eigb();

            if ((analysisModel.MeshSetupData != null) && (analysisModel.MeshSetupData.Nep > 0))
            {
                eigb.Nep = analysisModel.MeshSetupData.Nep;   // from project
            }
            if (elementsList != null)
            {
                eigb.IEL = elementsList.ID;
            }
            (analysisModel as AnalysisModelK2).Eigbs.Add(eigb);
        }
        private void SetFireAnalysisDegradations(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // Only check mode 5 does anything here. Plates are processed before bolts and welds;
            // in the thickness-dependent mode bolts read their temperature from
            // mapCalculatedFdPlatesTempr.
            bool isKitiset = meshSetup.AnalysisCheck == 5;
            if (isKitiset)
            {
                // Start temperature for bolts and welds; in uniform mode it is replaced from the
                // temperature components of the connected plates.
                double generalFireTemperature = 0;
                ISteelFireDesign steelFireDesign = fireDesignService.GetSteelFireDesign(isKitiset, (CodeType)meshSetup.DesignCode);
                IFireTemperatureCalculator fireTemperatureCalculator = fireDesignService.GetFireTemperatureCalculator((CodeType)meshSetup.DesignCode);
                FireDesignCalculationMode fireDesignCalculationMode = FireDesignCalculationMode.UniformTemperature;
                // FireDesignMode 1 selects temperatures dependent on plate thickness; any other
                // value keeps the uniform temperature.
                if (meshSetup.FireDesignMode == 1)
                {
                    fireDesignCalculationMode = FireDesignCalculationMode.TemperatureDependentOnPlatesThickness;
                }

                SetFireDesignPlates(analysisModel, connectionModel, steelFireDesign, fireTemperatureCalculator, fireDesignCalculationMode);
                SetFireDesignBolts(analysisModel, connectionModel, generalFireTemperature, steelFireDesign, fireDesignCalculationMode);
                SetFireDesignWelds(analysisModel, connectionModel, generalFireTemperature, steelFireDesign, fireDesignCalculationMode);
            }
        }

        /// <summary>
        /// Returns the highest calculated temperature among the connected plates, skipping plates
        /// without a calculated value; with none found it returns 0.
        /// </summary>
        private double GetBoltWeldFireDesignTemprFromCalculatedPlates(IList<IPlate> connectedPlates)
        {
            List<int> connectedPlateUids = connectedPlates.Select(connectedPlate => connectedPlate.UniqueId).ToList();

            double temperature = 0;
            foreach (IPlate fdPlate in connectedPlates)
            {
                double calculatedFdPlateTemperature;
                if (mapCalculatedFdPlatesTempr.TryGetValue(fdPlate, out calculatedFdPlateTemperature))
                {
                    if (calculatedFdPlateTemperature > temperature)
                    {
                        temperature = calculatedFdPlateTemperature;
                    }
                }
                
            }
            return temperature;
        }


        /// <summary>
        /// Bolt FD reduction factor definition
        /// </summary>
        public void SetFireDesignBolts(IAnalysisModel analysisModel, IConnectionModel connectionModel, double temperature, ISteelFireDesign steelFireDesign, FireDesignCalculationMode fireDesignCalculationMode)
        {
            // Degrades bolt springs grid by grid; grids without fasteners are skipped.
            foreach (IFastenerGrid fastenerGrid in connectionModel.ConnectorGrids.Values)
            {
                IList<IConnector> connectors = fastenerGrid.Fasteners;
                if (connectors.Any())
                {
                    // When connectors differ in Properties each one is degraded on its own; when
                    // all match, only the first connector's elements are processed.
                    if (!connectors.AllEqual(x => x?.Properties))
                    {
                        foreach (IConnector connector in connectors)
                        {
                            FireDegradeBoltConnector(connector, fastenerGrid, analysisModel, connectionModel, temperature, steelFireDesign, fireDesignCalculationMode);
                        }
                        continue;
                    }

                    FireDegradeBoltConnector(connectors.FirstOrDefault(), fastenerGrid, analysisModel, connectionModel, temperature, steelFireDesign, fireDesignCalculationMode);
                }
            }
        }

        /// <summary>
        /// Bolt FD reduction factor definition
        /// </summary>
        private void FireDegradeBoltConnector(IConnector connector, IFastenerGrid gridFastener, IAnalysisModel analysisModel, IConnectionModel connectionModel, double temperature, ISteelFireDesign steelFireDesign, FireDesignCalculationMode fireDesignCalculationMode)
        {
            int designCode = analysisModel.MeshSetupData.DesignCode;
            double safetyFactor = analysisModel.MeshSetupData.SafeFactor;
            double safetyFactorFi = analysisModel.MeshSetupData.SafeFactorFireGammaMfi;
            IDictionary<int, IList<IPlate>> fastenerPlatesCombination = connectionModel.GetFastenerPlates();
            // Lookups by property ID; ToDictionary throws if two records share an ID. Both are
            // rebuilt on every call for a connector.
            Dictionary<int, IPBush20> mapDegradePBush20 = analysisModel.PBushs20.ToDictionary((IPBush20 b) => b.ID, (IPBush20 b) => b);
            Dictionary<int, IPBush21> mapDegradePBush21 = analysisModel.PBushs21.ToDictionary((IPBush21 b) => b.ID, (IPBush21 b) => b);

            IList<IPlate> connectedPlates;
            // A connector with no entry in GetFastenerPlates keeps the temperature passed in.
            if (fastenerPlatesCombination.TryGetValue(connector.UniqueId, out connectedPlates))
            {
                if (fireDesignCalculationMode == FireDesignCalculationMode.UniformTemperature)
                {
                    temperature = connectionModel.GetTemperatureFromConnectedPlatesTemperatureComponents(connectedPlates, temperature);
                }
                else if (fireDesignCalculationMode == FireDesignCalculationMode.TemperatureDependentOnPlatesThickness)
                {
                    // Takes the calculated temperature of the hottest connected plate.
                    temperature = GetBoltWeldFireDesignTemprFromCalculatedPlates(connectedPlates);
                }
                
            }

            double boltReductionFactor = steelFireDesign.FireBolt.GetBoltkbTheta(temperature);

            // A zero reduction factor stops the analysis with a message giving the temperature in
            // the selected unit, rounded to one decimal, and the bolt fire standard.
            if (boltReductionFactor == 0)
            {
                TemperatureConverter temperatureConverter = new TemperatureConverter();
                IUnitsDataItem temperatureUnits = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Temperature);

                throw new IdeaException(FireAnalysisInterruption() + " – "+ ReductionFactor() + " kbθ  = "+ boltReductionFactor.ToString() + "\n" +
                BoltText() + " " + TemperatureText() + " = " + Math.Round(temperatureUnits.SelectedUnit.Convert(temperature), 1).ToString() + " " + temperatureUnits.SelectedUnit.Sign + 
                " " + ExceedStandardRange() + ": " + steelFireDesign.FireBolt.GetBoltFireStandard());
            }

            // In design code 1 the factor is scaled by SafeFactor / SafeFactorFireGammaMfi and
            // capped at 1: kb 0.6 with 1.25 / 1.0 gives 0.75, while kb 0.9 gives 1.125 and is set
            // to 1.
            if (designCode == 1)
            {
                if (boltReductionFactor * safetyFactor / safetyFactorFi <= 1)
                {
                    boltReductionFactor *= safetyFactor / safetyFactorFi;
                }
                else
                {
                    boltReductionFactor = 1;
                }
            }

            // One generated ID for each connected part but one, each offset by a multiple of
            // lastConnectorUid: with three parts, UniqueId 5 and lastConnectorUid 1000 the IDs are
            // 5 and 1005. A grid with one part or none yields no IDs.
            IList<int> connectorsUids = new List<int>();
            for (int i = 0; i < (gridFastener.ConnectedParts.Count - 1); i++)
            {
                int generatedUId = connector.UniqueId + i * lastConnectorUid;
                connectorsUids.Add(generatedUId);
            }

            foreach (int generatedUId in connectorsUids)
            {
                // Only the first FEM element of each generated ID is used; its physical type is
                // looked up first among the PBush20 records and then among the PBush21 records.
                if (analysisModel.MapStructuralElem1D.TryGetValue(generatedUId, out IList<IFemElement1D> femElements))
                {
                    if (femElements.Any())
                    {
                        IFemElement1D femElement = femElements.FirstOrDefault();
                        // The reduction scales the PBush20 record in place, so every element
                        // referring to that record sees the reduced values.
                        if (mapDegradePBush20.TryGetValue(femElement.IdPhysicalType1D, out IPBush20 pbush20))
                        {
                            pbush20.FLT *= boltReductionFactor;
                            pbush20.FLC *= boltReductionFactor;
                            pbush20.FLS *= boltReductionFactor;
                            pbush20.Uls *= boltReductionFactor;
                            pbush20.Ult *= boltReductionFactor;
                            // These values are only logged. Example: FLT 100, KTN 1000, Ult 0.2
                            // and KT 2000 give 100 + 1000·(0.2 − 0.05) = 250.
                            double ftrd = pbush20.FLT + pbush20.KTN * (pbush20.Ult - pbush20.FLT / pbush20.KT);
                            double fvrd = pbush20.FLS + pbush20.KSN * (pbush20.Uls - pbush20.FLS / pbush20.KS);
                            ideaLogger.LogInformation($"Calculated Ftrd in Fire Design Analysis Model from Ult for Stop at Limit Strin is: {ftrd}");
                            ideaLogger.LogInformation($"Calculated Fvrd in Fire Design Analysis Model from Uls for Stop at Limit Strain is: {fvrd}");                            
                        }
                        else
                        {
                            // PBush21 records scale the same kinds of values plus MLB, Ulc and
                            // Ulb.
                            if (mapDegradePBush21.TryGetValue(femElement.IdPhysicalType1D, out IPBush21 pbush21))
                            {
                                pbush21.FLT *= boltReductionFactor;
                                pbush21.FLC *= boltReductionFactor;
                                pbush21.FLS *= boltReductionFactor;
                                pbush21.MLB *= boltReductionFactor;
                                pbush21.Ult *= boltReductionFactor;
                                pbush21.Ulc *= boltReductionFactor;
                                pbush21.Uls *= boltReductionFactor;
                                pbush21.Ulb *= boltReductionFactor;
                            }
                        }
                    }
                }
            }
        }
    }
}
