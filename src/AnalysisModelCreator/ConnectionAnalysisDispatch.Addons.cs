/*
 * Turns a connection's fire-design and restraint data into the finite-element analysis model. For
 * fire design, each weld and plate gets a temperature. That temperature is either the one given,
 * one from its connected plates' temperature components, or one from a fire temperature
 * calculator. A reduction derived from it then rewrites the nonlinear material limits and
 * hardening, and for plates adds a new material diagram and reduced elastic moduli. Lateral and
 * torsional plate restraints become new nodes along the support line, a coordinate record, RBE3
 * links back to the plate, and springs whose stiffness comes from plate thickness, width, shear
 * modulus and node spacing. Several members read or advance shared fields of the partial class
 * such as meshSetup, lastCord2RId, lastElementListId and mapCalculatedFdPlatesTempr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI;
using CI.Common;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using CI.StructModel.Structure.FireExposure;
using CI.Units;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.FireDesign;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Rewrites the nonlinear weld materials for fire: each weld gets a temperature and a weld
        /// reduction factor kwθ from the fire standard. When that factor stays below 1, its
        /// material also gets a reduced limit, hardening and Wsmax. The temperature argument is the
        /// fallback for welds whose temperature isn't derived from plates.
        /// </summary>
        public void SetFireDesignWelds(
            IAnalysisModel analysisModel,
            IConnectionModel connectionModel,
            double temperature,
            ISteelFireDesign steelFireDesign,
            FireDesignCalculationMode fireDesignCalculationMode)
        {
            // Design code 1 is the only case in which kwθ is scaled by the ratio of SafeFactor to
            // SafeFactorFireGammaMfi further down.
            int designCode = analysisModel.MeshSetupData.DesignCode;
            double safeFactorFire = analysisModel.MeshSetupData.SafeFactor;
            double safeFactorFireMfi = analysisModel.MeshSetupData.SafeFactorFireGammaMfi;
            IDictionary<int, IList<IPlate>> weldsPlates = new Dictionary<int, IList<IPlate>>();
            // Maps weld UniqueId to nonlinear material ID, taken from the shared mapMaterialsWld;
            // welds absent from it keep their materials untouched.
            Dictionary<int, int> mapWeldsMat = mapMaterialsWld.ToDictionary(x => x.Key, x => x.Value.ID);
            double defaultTemperature = temperature;
            foreach (IWeld weld in connectionModel.Welds.Values)
            {
                // Reset on every weld so a temperature derived from one weld's plates never
                // carries over into the next weld.
                temperature = defaultTemperature;
                IList < IPlate> plates = new List<IPlate>();
                // Only the first two connected parts are checked, and parts that aren't plates are
                // skipped; with no plate, or a mode other than the two plate-based ones, the
                // default temperature is used.
                IPlate p1 = weld.ConnectedParts[0] as IPlate;
                IPlate p2 = weld.ConnectedParts[1] as IPlate;
                if (p1 != null) plates.Add(p1);
                if (p2 != null) plates.Add(p2);
                weldsPlates.Add(weld.UniqueId, plates);
                if (plates.Count > 0)
                {
                    if (fireDesignCalculationMode == FireDesignCalculationMode.ByPlatesTemperatures)
                    {
                        // The current (default) temperature is passed in as the starting value for
                        // the plate temperature components lookup.
                        temperature = connectionModel.GetTemperatureFromConnectedPlatesTemperatureComponents(plates, temperature);
                    }
                    if (fireDesignCalculationMode == FireDesignCalculationMode.ByPlatesTemperatures_V2)
                    {
                        temperature = GetBoltWeldFireDesignTemprFromCalculatedPlates(plates);
                    }
                }

                // Reduction factor for the weld at this temperature; zero is treated as a
                // temperature outside the fire standard's range and stops the analysis.
                double kwTheta = steelFireDesign.FireWeld.GetWeldkwTheta(temperature);
                if (kwTheta == 0)
                {
                    TemperatureConverter temperatureConverter = new TemperatureConverter();
                    IUnitsDataItem temperatureObject = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Temperature);
                    // The message is assembled from localized text pieces and shows kwθ, the
                    // temperature converted to the selected unit and rounded to one decimal, and
                    // the weld fire standard.
                    throw new IdeaException(string.Format(FireAnalysisInterruption() + " – " + ReductionFactor() + " kwθ  = " + kwTheta + "\n" + WeldText() + " " + TemperatureText() + " = " + Math.Round(temperatureObject.SelectedUnit.Convert(temperature), 1) + " " + temperatureObject.SelectedUnit.Sign + " " + ExceedStandardRange()+ ": " + steelFireDesign.FireWeld.GetWeldFireStandard()));
                }
                // Example for design code 1: kwθ 0.6 with SafeFactor 1.25 and
                // SafeFactorFireGammaMfi 1.0 gives 0.75; kwθ 0.9 would give 1.125, so it is
                // clamped to 1, and the kwθ < 1 test below then leaves the weld material
                // unchanged.
                if (designCode == 1)
                {
                    if (kwTheta * safeFactorFire / safeFactorFireMfi <= 1)
                    {
                        kwTheta *= safeFactorFire / safeFactorFireMfi;
                    }
                    else
                    {
                        kwTheta = 1;
                    }
                }
                if (mapWeldsMat.TryGetValue(weld.UniqueId, out int materialIndex))
                {
                    foreach (IMaterialNonlinearity nonlinMaterial in analysisModel.MaterialsNelWelds)
                    {
                        // A factor of 1 means no reduction, so such a material keeps its existing
                        // values.
                        if (nonlinMaterial.ID == materialIndex && kwTheta < 1)
                        {
                            double hardeningCoefficient = codeBridge.HardeningCoefficient(analysisModel.MeshSetupData.WeldKcoeffConstant);
                            WeldsMaterial(weld, out double steelPartialFactorM2, out IMatSteel weldMaterial, out double sigmaRd);
                            // High-strength steel uses the smaller of the general strain limit and
                            // its own plastic strain limit.
                            double strainLimit = weldMaterial.IsHighStrengthSteel() ? Math.Min(meshSetup.LimitStrain, meshSetup.LimitPlasticStrainForHighStrengthSteel) : meshSetup.LimitStrain;
                            IWeldData weldData = new WeldData();
                            // Weld data is filled with the unreduced sigmaRd; sigLim and sigmaRd
                            // are scaled by kwθ only afterwards.
                            SetWeldData(weld, sigmaRd, steelPartialFactorM2, ref weldData);
                            double sigLim = codeBridge.WeldSigmaLimit(weldData);
                            // redukce mezi kluznosti svaru pomoci soucinitele pro oteplene svary
                            sigLim *= kwTheta;
                            sigmaRd *= kwTheta;
                            LogHardeningAttributesIfUnusual(strainLimit, sigLim, weldData.Fuw, hardeningCoefficient, "public void SetFireDesignWelds");
                            // Limit plus hardening slope worked through: sigLim 300, hardening
                            // coefficient 0.9 and strain limit 0.05 give a limit of 270 and a
                            // slope of 300·0.1/0.05 = 600, so 270 + 600·0.05 = 300 = sigLim at the
                            // strain limit.
                            double yieldStrength = sigLim * hardeningCoefficient;
                            nonlinMaterial.Hardening = sigLim * (1.0 - hardeningCoefficient) / strainLimit;
                            nonlinMaterial.Limit = yieldStrength;
                            // Wsmax is computed from the already reduced yield strength, sigLim
                            // and sigmaRd.
                            nonlinMaterial.Wsmax = codeBridge.WsMax(weld, yieldStrength, strainLimit, sigLim, steelPartialFactorM2, sigmaRd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assigns a temperature to each plate of the connection and applies it through
        /// SetFireDesignPlatesWithOneTemperature. Plates start at 0, which stays their temperature
        /// for any calculation mode other than the two plate-based ones.
        /// </summary>
        public void SetFireDesignPlates(
            IAnalysisModel analysisModel,
            IConnectionModel connectionModel,
            ISteelFireDesign steelFireDesign,
            IFireTemperatureCalculator fireTemperatureCalculator,
            FireDesignCalculationMode fireDesignCalculationMode)
        {
            foreach (IPlate plate in connectionModel.AllPlates.Values)
            {
                double plateTemperature = 0;
                if (fireDesignCalculationMode == FireDesignCalculationMode.ByPlatesTemperatures)
                {
                    IList<IPlate> plates = new List<IPlate>();
                    plates.Add(plate);
                    // The plate alone forms the list, with 0 as starting value.
                    plateTemperature = connectionModel.GetTemperatureFromConnectedPlatesTemperatureComponents(plates, plateTemperature);
                }
                if (fireDesignCalculationMode == FireDesignCalculationMode.ByPlatesTemperatures_V2)
                {
                    plateTemperature = fireTemperatureCalculator.GetFireTemperatureCalculationData(plate, connectionModel).FireTemperature;
                    // Only the first temperature computed for a plate object is cached in the
                    // shared mapCalculatedFdPlatesTempr; later calls don't overwrite it, while the
                    // plate itself still uses the freshly computed value.
                    if (!mapCalculatedFdPlatesTempr.TryGetValue(plate, out var temperature)) // if dicionary does not contain key
                    {
                        mapCalculatedFdPlatesTempr.Add(plate, plateTemperature);
                    }
                }
                SetFireDesignPlatesWithOneTemperature(analysisModel, plateTemperature, steelFireDesign, plate);
            }
        }

        /// <summary>
        /// Degrades one plate's nonlinear steel material to the given temperature. It takes a curve
        /// from the plate fire design and sets the material limit to the Y of the curve's second
        /// point. It then attaches the whole curve as a new material diagram and lowers the
        /// isotropic moduli to match.
        /// </summary>
        public void SetFireDesignPlatesWithOneTemperature(
            IAnalysisModel analysisModel,
            double temperature,
            ISteelFireDesign steelFireDesign,
            IPlate plate)
        {
            double materialSafetyFactor = GetMaterialSafetyFactorForFire(analysisModel, plate, analysisModel.MeshSetupData.DesignCode);
            int matIdx = plate.GetPlateNelMatId(analysisModel);
            // Weld materials are excluded; only the non-weld material carrying the plate's ID is
            // changed.
            foreach (IMaterialNonlinearity nonlinMat in analysisModel.MaterialsNel)
            {
                if (!nonlinMat.WeldMat && nonlinMat.ID == matIdx)
                {
                    // If the material has no entry in mapMatNelWithMatSteel, matSteel stays null
                    // and is passed on as such.
                    mapMatNelWithMatSteel.TryGetValue(nonlinMat, out var matSteel);
                    ITemperatureCurve2D plateMatFireDegradCurve = steelFireDesign.FirePlate
                        .GetSteelPlatesFireDesignNonLinMatDegradCurve(temperature, matSteel, materialSafetyFactor);
                    // Curves with fewer than two points leave the material untouched, since point
                    // index 1 is read as the limit point.
                    if (plateMatFireDegradCurve != null && plateMatFireDegradCurve.Count > 1)
                    {
                        // A zero Y at point 1 means the temperature lies outside the plate fire
                        // standard, so the analysis stops with a message showing the converted
                        // temperature and the standard.
                        if (plateMatFireDegradCurve[1].Y == 0)
                        {
                            TemperatureConverter temperatureConverter = new TemperatureConverter();
                            IUnitsDataItem temperatureObject = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Temperature);
                            throw new IdeaException(string.Format(FireAnalysisInterruption() + " – " + YieldStrength() + " = " + plateMatFireDegradCurve[1].Y + "\n" + PlateText() + " " +  TemperatureText() + " = " + Math.Round(temperatureObject.SelectedUnit.Convert(temperature), 1) + " " + temperatureObject.SelectedUnit.Sign + " " + ExceedStandardRange() + ": " + steelFireDesign.FirePlate.GetPlateFireStandard()));
                        }
                        // The new diagram ID is one above the largest existing ID, or 1 when the
                        // model has no diagrams, so it can't collide with an existing one.
                        int maxMdIndex = 0;
                        if (analysisModel.MaterialsDiagram.Any())
                        {
                            maxMdIndex = analysisModel.MaterialsDiagram.Max(md => md.ID);
                        }
                        maxMdIndex += 1;
                        IMaterialDiagram fireDiagram = new AnalysisModel.MaterialDiagram();
                        fireDiagram.ID = maxMdIndex;
                        // TID links the nonlinear material to the newly added diagram.
                        nonlinMat.TID = fireDiagram.ID;
                        nonlinMat.Limit = plateMatFireDegradCurve[1].Y;
                        analysisModel.MaterialsDiagram.Add(fireDiagram);
                        ITemperatureCurve2D curvePoints = plateMatFireDegradCurve;
                        for (int pointIndex = 0; pointIndex < curvePoints.Count; ++pointIndex)
                        {
                            double x = curvePoints[pointIndex].X;
                            double y = curvePoints[pointIndex].Y;
                            fireDiagram.Values.Add(new Point(x, y));
                        }
                        // The model is cast to AnalysisModelK2 to reach MaterialsIso, whose
                        // entries are matched to the nonlinear material by the same ID.
                        AnalysisModelK2 analysisModelK2 = analysisModel as AnalysisModelK2;
                        Dictionary<int, MaterialIso> materialsIsoById = analysisModelK2.MaterialsIso.ToDictionary(x => x.ID, x => x);
                        if (materialsIsoById.TryGetValue(nonlinMat.ID, out var materialIso))
                        {
                            // Secant slope to point 1: a point at X 0.002 and Y 200e6 gives E =
                            // 100e9; with Nu 0.3, G = 100e9 / 2.6 ≈ 38.5e9.
                            materialIso.Emodulus = plateMatFireDegradCurve[1].Y / plateMatFireDegradCurve[1].X;
                            materialIso.Gmodulus = materialIso.Emodulus / (2 * (1 + materialIso.Nu));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Partial factor for the fire curve: design code 1 uses SafeFactorFireGammaMfi, codes 7
        /// and 9 use 1, and every other code asks codeBridge for the yield-strength factor of the
        /// plate's steel at its thickness.
        /// </summary>
        private double GetMaterialSafetyFactorForFire(IAnalysisModel analysisModel, IPlate plate, int codeType)
        {
            if (codeType == 1)
            {
                return analysisModel.MeshSetupData.SafeFactorFireGammaMfi;
            }

            if (codeType == 7 || codeType == 9) //hack safetyFactor = 1
            {
                return 1;
            }

            // A plate material that isn't IMatSteel reaches codeBridge as null.
            IMatSteel steelMaterial = plate.Material as IMatSteel;
            double thickness = plate.Thickness;
            return codeBridge.GetMaterialSafetyFactorForYieldStrength(steelMaterial, thickness);
        }

        /// <summary>
        /// Conversion of Lateral/Thorsional plate restraints to supports in AM.
        /// </summary>
        /// <param name="analysisModel"></param>
        /// <param name="connectionModel"></param>
        private void AddLateralTorsionalRestraintAreas(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // Each restraint area is turned into nodes, links and springs by
            // AddLateralTorsionalRestraintArea.
            foreach (var area in connectionModel.LateralTorsionalRestraintAreas)
            {
                AddLateralTorsionalRestraintArea(
                    analysisModel, 
                    area.Value.SupportedPlate, 
                    area.Value.SupportedLine, 
                    area.Value.TorsionalRestraint, 
                    area.Value.LateralRestraint,
                    area.Value.RestraintType,
                    area.Value.DiscreteSpacing);
            }
        }

        /// <summary>
        /// Currently it's not possible to directly assign supports in AM.
        /// Supports should be mapped to FemSuport element in AM.
        /// </summary>
        /// <param name="analysisModel"></param>
        /// <param name="plate"></param>
        /// <param name="supportLine"></param>
        /// <param name="supportDataTorsion">Data for Torsional restraint for supportDataTorsion.TranslationT.Val</param>
        /// <param name="supportDataShear">Data for Lateral restraint for supportDataTorsion.ForceSupport3.Val</param>
        public void AddLateralTorsionalRestraintArea(
            IAnalysisModel analysisModel,
            IPlate plate,
            IPolyLine3D supportLine,
            ISupportGeneral supportDataTorsion,
            ISupportGeneral supportDataShear,
            RestraintType restraintType,
            double discreteSpacing)
        {
            // Plates without mapped 2D elements get no restraint at all.
            if (analysisModel.MapStructuralElem2D.TryGetValue(plate.UniqueId, out IList<IFemElement2D> femElements))
            {
                // The shared meshSetup field is refreshed here from the model's mesh setup before
                // later steps read it.
                meshSetup = analysisModel.MeshSetupData;
                IMatrix44 plateCS = new Matrix44(plate.LCS);
                double minimalDistBetweenNodes = GetMinimalDistanceBetweenNodes(analysisModel, plate);
                // Node spacing along the support line is 1.5 times the larger of the plate's
                // element size and its shortest mesh edge, e.g. element size 0.02 and shortest
                // edge 0.01 give 0.03. A discrete restraint uses its own spacing instead.
                double supportLineNodesDistance = minimalDistBetweenNodes * 1.5;
                if (platesElemSize.TryGetValue(plate.UniqueId, out var elementSize))
                {
                    supportLineNodesDistance = Math.Max(elementSize * 1.5, minimalDistBetweenNodes * 1.5);
                }
                if(restraintType == RestraintType.DiscreteRestraint)
                {
                    supportLineNodesDistance = discreteSpacing;
                }
                double plateWidth = GetPlateWidthFromOutlines(plate);
                // For example, a plate width of 0.2 gives 0.3999 as the half width for the RBE3
                // links.
                double rbe3HalfWidth = plateWidth * 2 - 0.0001;
                // The copy of the plate LCS passed to AddRbe3Links is turned by 90° about its own
                // X axis; versorCS below starts again from the unrotated LCS.
                plateCS.Rotate(Math.PI / 2, plateCS.AxisX);
                Matrix44 versorCS = new Matrix44(plate.LCS);
                // The coordinate record has its origin at the start of the first support segment
                // and its Z point one unit along the plate's local z from there. Its ZX point is
                // at that segment's end, and new nodes refer to it through McID.
                versorCS.Origin = supportLine.Segments.First().StartPoint;
                IPoint3D newHelpPoint = versorCS.TransformToGCS(new Point3D(0, 0, 1));
                Cord2R versorCord = new();
                versorCord.PointOrigin = supportLine.Segments.First().StartPoint;
                versorCord.PointZ = newHelpPoint;
                versorCord.PointZX = supportLine.Segments.First().EndPoint;
                // lastCord2RId is read and then advanced, so each restraint area gets its own
                // record ID.
                versorCord.ID = lastCord2RId++;
                analysisModel.Cord2Rs.Add(versorCord);
                // Nodes are created fresh and added to the model rather than taken from the plate
                // mesh; AddRbe3Links ties them to the plate.
                IList<Node> nodesOnLIne = GetNodesOnPolyLine(analysisModel, supportLine, supportLineNodesDistance, versorCord.ID);
                AddRbe3Links(
                    nodesOnLIne, 
                    plate, 
                    plateCS as Matrix44, 
                    rbe3HalfWidth, 
                    false, 
                    analysisModel, 
                    RodWeldEdge.notRodWeldInPlateHole);
                int dofTorsion = 4; //see FemSupport
                double spTorsion = SetTorsionalRestraint(supportDataTorsion, plate, plateWidth, supportLineNodesDistance);
                // Torsional springs go on every node individually, but only when the line produced
                // more than one node.
                if (nodesOnLIne.Count() > 1)
                {
                    for (int nodeIdx = 0; nodeIdx < nodesOnLIne.Count(); nodeIdx++)
                    {
                        AddSpring(analysisModel, nodesOnLIne[nodeIdx].Id, spTorsion, dofTorsion);
                    }
                }
                int dofLateral = 2; //see FemSupport
                double spLateral = SetLateralRestraint(supportDataShear, plate, plateWidth, supportLineNodesDistance);
                // Lateral springs join neighbouring nodes, so n nodes give n − 1 springs; e.g. 4
                // nodes get 4 torsional and 3 lateral springs.
                if (nodesOnLIne.Count() > 1)
                {
                    for (int nodeIdx = 0; nodeIdx < (nodesOnLIne.Count() - 1); nodeIdx++)
                    {
                        AddSpring(analysisModel, nodesOnLIne[nodeIdx].Id, nodesOnLIne[nodeIdx + 1].Id, spLateral, dofLateral);
                    }
                }
            }
        }

        /// <summary>
        /// Calculation of restraint for torsion.        
        /// </summary>
        /// <param name="supportDataTorsion"></param>
        /// <param name="plate"></param>
        /// <param name="plateWidth">Width of the plate at the place where support is defined</param>
        /// <param name="supportLineNodesDistance"></param>
        /// <returns></returns>
        public double SetTorsionalRestraint(ISupportGeneral supportDataTorsion, IPlate plate, double plateWidth, double supportLineNodesDistance)
        {
            int supNoFactor = 0;
            // Restrained stiffness is t³·w/3·G per node spacing, times 1000: t 0.01, w 0.2, G 81e9
            // and spacing 0.03 give 1e-6·0.2/3·81e9/0.03·1000 = 1.8e8.
            double restrainedFactor = Math.Pow(plate.Thickness, 3) * plateWidth / 3 * plate.Material.G / supportLineNodesDistance * 1000;
            // Dividing by 1/spacing multiplies the flexible stiffness by the spacing, e.g. 1000 at
            // spacing 0.03 gives 30.
            double flexibleFactor = supportDataTorsion.FlexibleStiffnessRX / (1 / supportLineNodesDistance);
            double sp = 0;
            // Any support type not listed returns 0, the same as Free.
            switch (supportDataTorsion.SupportTypeRX)
            {
                case SupportTypeInDirrection.Restrained:
                    sp = restrainedFactor;
                    break;
                case SupportTypeInDirrection.Free:
                    sp = supNoFactor;
                    break;
                case SupportTypeInDirrection.Flexible:
                    sp = flexibleFactor;
                    break;
                default:
                    break;
            }
            return sp;
        }

        /// <summary>
        /// Calculation of restraint for lateral shear.
        /// </summary>
        /// <param name="supportDataShear"></param>
        /// <param name="plate"></param>
        /// <param name="plateWidth">Width of the plate at the place where support is defined</param>
        /// <param name="supportLineNodesDistance"></param>
        /// <returns></returns>
        public double SetLateralRestraint(ISupportGeneral supportDataShear, IPlate plate, double plateWidth, double supportLineNodesDistance)
        {
            int supNoFactor = 0;
            // Restrained shear stiffness is G·t·w per node spacing, times 1000: G 81e9, t 0.01, w
            // 0.2 and spacing 0.03 give 81e9·0.002/0.03·1000 = 5.4e12.
            double restrainedFactor = plate.Material.G * (plate.Thickness * plateWidth) / supportLineNodesDistance * 1000;
            // Flexible stiffness per node spacing, e.g. 1000 at spacing 0.03 gives about 33333.
            double flexibleFactor = supportDataShear.FlexibleStiffnessY * (1 / supportLineNodesDistance);
            double sp = 0;
            // Only SupportTypeY is read here; any type not listed returns 0.
            switch (supportDataShear.SupportTypeY)
            {
                case SupportTypeInDirrection.Restrained:
                    sp = restrainedFactor;
                    break;
                case SupportTypeInDirrection.Free:
                    sp = supNoFactor;
                    break;
                case SupportTypeInDirrection.Flexible:
                    sp = flexibleFactor;
                    break;
                default:
                    break;
            }
            return sp;
        }

        /// <summary>
        /// Calculation of minimal distance of mesh-elements, which are in plate.
        /// Used for creation of dense enough support-line.
        /// </summary>
        /// <param name="analysisModel"></param>
        /// <param name="plate"></param>
        /// <returns></returns>
        public double GetMinimalDistanceBetweenNodes(IAnalysisModel analysisModel, IPlate plate)
        {
            // Returns -1 when the plate has no mapped elements.
            if (analysisModel.MapStructuralElem2D.TryGetValue(plate.UniqueId, out var femElements))
            {
                // Node lookup by ID; duplicate node IDs make ToDictionary throw.
                IDictionary<int, IPoint3D> id2Nodes = analysisModel.Nodes.ToDictionary(g => (g as Point3D).Id, g => g);
                double resultMinDist = Double.MaxValue;
                foreach (IFemElement2D femEl in femElements)
                {
                    if (femEl.IsQuad4)
                    {
                        IPoint3D nd1 = id2Nodes[femEl.IdNode0];
                        IPoint3D nd2 = id2Nodes[femEl.IdNode1];
                        IPoint3D nd3 = id2Nodes[femEl.IdNode2];
                        IPoint3D nd4 = id2Nodes[femEl.IdNode3];
                        double distNdToNd1 = GeomOperation.Distance(nd1, nd2);
                        double distNdToNd2 = GeomOperation.Distance(nd2, nd3);
                        double distNdToNd3 = GeomOperation.Distance(nd3, nd4);
                        double distNdToNd4 = GeomOperation.Distance(nd4, nd1);
                        double localMinDist = Math.Min(Math.Min(Math.Min(distNdToNd1, distNdToNd2), distNdToNd3), distNdToNd4);
                        // Edges of zero length (within 1e-9) are ignored so coincident nodes never
                        // set the minimum.
                        if (localMinDist < resultMinDist && !localMinDist.IsZero(1e-9))
                        {
                            resultMinDist = localMinDist;
                        }
                    }
                    else
                    {
                        // Any element that isn't a quad is read as a triangle from its first three
                        // nodes.
                        IPoint3D nd1 = id2Nodes[femEl.IdNode0];
                        IPoint3D nd2 = id2Nodes[femEl.IdNode1];
                        IPoint3D nd3 = id2Nodes[femEl.IdNode2];
                        double distNdToNd1 = GeomOperation.Distance(nd1, nd2);
                        double distNdToNd2 = GeomOperation.Distance(nd2, nd3);
                        double distNdToNd3 = GeomOperation.Distance(nd3, nd1);
                        double localMinDist = Math.Min(Math.Min(distNdToNd1, distNdToNd2), distNdToNd3);
                        if (localMinDist < resultMinDist && !localMinDist.IsZero(1e-9))
                        {
                            resultMinDist = localMinDist;
                        }
                    }
                }
                // The result is never below 0.005; if every edge had zero length it stays
                // Double.MaxValue.
                if(resultMinDist < 0.005)
                {
                    resultMinDist = 0.005;
                }
                return resultMinDist;
            }
            return (-1);
        }

        /// <summary>
        /// Width is the largest change in local Y between consecutive outline points in the plate's
        /// LCS; for a 0.3 × 0.2 rectangle with local Y along the 0.2 side this gives 0.2. An
        /// outline with fewer than two points gives 0.
        /// </summary>
        public double GetPlateWidthFromOutlines(IPlate plate)
        {
            double plateWidth = 0;
            List<IPoint3D> platePoints = new List<IPoint3D>();
            List<IPoint3D> plateCornerLocalCS = new List<IPoint3D>();
            GeomOperation.ConvertPolylineToPointList(plate.OriginalGeometry.Outline, platePoints, true, 15.0);
            foreach (IPoint3D p in platePoints)
            {
                IPoint3D point = plate.LCS.TransformToLCS(p);
                plateCornerLocalCS.Add(point);
            }

            for (int i = 0; i < plateCornerLocalCS.Count - 1; i++)
            {

                double length = Math.Abs(plateCornerLocalCS[i].Y - plateCornerLocalCS[i + 1].Y);

                if (plateWidth < length)
                {
                    plateWidth = length;
                }
            }
            return plateWidth;
        }

        /// <summary>
        /// Places nodes at equal steps along the polyline from its start. The step count is length
        /// / spacing rounded by Convert.ToInt32, which rounds halves to even, and positions past
        /// the end are clamped to it.
        /// </summary>
        public static IList<Node> GetNodesOnPolyLine(IAnalysisModel analysisModel, IPolyLine3D supportLine, double distanceBetweenNodes, int mcID)
        {
            double lengthOfLines = GeomOperation.GetLength(supportLine);
            // Length 0.1 and spacing 0.03 give 3 steps and 4 nodes at 0, 0.3, 0.6 and 0.9 of the
            // length, so the end itself gets no node; spacing 0.06 gives 2 steps and nodes at 0,
            // 0.6 and a clamped 1.
            int numberOfAddNodes = Convert.ToInt32(lengthOfLines / distanceBetweenNodes);

            IList<IPoint3D> points = new List<IPoint3D>();
            IList<Node> resultNodes = new List<Node>();

            for (int i = 0; i <= numberOfAddNodes; i++)
            {
                double parLine = distanceBetweenNodes * i / lengthOfLines;
                parLine = parLine > 1 ? 1 : parLine;
                IPoint3D p = GeomOperation.GetPointOnPolyLine(supportLine, parLine);
                // Null points from the polyline lookup are dropped, so fewer nodes than steps can
                // result.
                if(p != null)
                {
                    points.Add(p);
                }
            }

            // New IDs continue after the largest existing node ID, and every node is added to
            // analysisModel.Nodes as well as returned.
            int maxNodeId = GetLastNodeIDFromAnalysisModel(analysisModel);
            foreach (IPoint3D p in points)
            {
                Node tempNode = new Node();
                tempNode.Id = ++maxNodeId;
                tempNode.X = p.X;
                tempNode.Y = p.Y;
                tempNode.Z = p.Z;
                tempNode.McID = mcID;

                resultNodes.Add(tempNode);
                analysisModel.Nodes.Add(tempNode);
            }

            return resultNodes;
        }

        /// <summary>
        /// FEsupport - is applied to one node.
        /// Added to connect 2 nodes of support (to constraint the whole support line).
        /// </summary>
        /// <param name="analysisModel"></param>
        public static IList<Node> CreateSecondNodeForExternalBC (IAnalysisModel analysisModel, IList<Node> nodesOnLIne, int mcID)
        {
            // Each copy sits 0.02 above its source in global Z, gets the next free ID and the
            // given McID, and is added to the model; the returned list keeps the order of
            // nodesOnLIne.
            int maxNodeId = GetLastNodeIDFromAnalysisModel(analysisModel);
            IList<Node> resultNodes = new List<Node>();
            double offsetInGlobalCsZ = 0.02;
            foreach(Node nd in nodesOnLIne)
            {
                Node tempNode = new Node();
                tempNode.Id = ++maxNodeId;
                tempNode.X = nd.X;
                tempNode.Y = nd.Y;
                tempNode.Z = nd.Z + offsetInGlobalCsZ;
                tempNode.McID = mcID;
                resultNodes.Add(tempNode);
                analysisModel.Nodes.Add(tempNode);
            }
            return resultNodes;
        }

        public static int GetLastNodeIDFromAnalysisModel(IAnalysisModel analysisModel)
        {
            // The largest ID is found by sorting; an empty node list makes Last throw, and
            // duplicate IDs make ToDictionary throw.
            IDictionary<int, IPoint3D> id2Nodes = analysisModel.Nodes.ToDictionary(g => (g as Point3D).Id, g => g);
            return id2Nodes.OrderBy(x => x.Key).Last().Key;
        }

        /// <summary>
        /// Runs only when the limit deformation check is on. For each defined hollow-section beam
        /// it adds an element list of all 2D elements of the beam's plates and a matching Csdefc
        /// record.
        /// </summary>
        private void AddClosedSectionList(IConnectionModel connectionModel, IAnalysisModel analysisModel)
        {
            if (meshSetup.LimitDeformationCheck)
            {
                foreach (KeyValuePair<int, IConnectedBeam> beams in connectionModel.Beams)
                {
                    if (beams.Value.BeamType != BeamType.ToBeDefined && beams.Value.IsHollowSection())
                    {
                        Csdefc csdefc = new Csdefc();
                        // Achar is the smaller cross-section bound, and Swz is twice the larger of
                        // MaxSize and the longer bound divided by NumEdgeElementRhs. For example,
                        // bounds 0.2 × 0.1, NumEdgeElementRhs 8 and MaxSize 0.03 give Achar 0.1
                        // and Swz 2·max(0.025, 0.03) = 0.06.
                        csdefc.Achar = Math.Min(beams.Value.CrossSection.Bounds.Width, beams.Value.CrossSection.Bounds.Height);
                        double longerRectSection = Math.Max(beams.Value.CrossSection.Bounds.Width, beams.Value.CrossSection.Bounds.Height);
                        longerRectSection = longerRectSection / meshSetup.NumEdgeElementRhs;
                        csdefc.Swz = 2.0 * Math.Max(longerRectSection, meshSetup.MaxSize);
                        csdefc.Rumax = 0.03;
                        csdefc.Ucrit = meshSetup.StopAtLimitStrain;
                        IElementsList elemList = new ElementsList();
                        analysisModel.ElementsLists.Add(elemList);
                        Csdefc csdefcTemp = csdefc;
                        // lastElementListId is read and then advanced, so each list gets a new ID,
                        // and the same value is assigned to csdefcTemp.
                        csdefcTemp.ID = elemList.ID = lastElementListId++;
                        foreach (KeyValuePair<int, IPlate> plate in beams.Value.Plates)
                        {
                            IList<IFemElement2D> elemPlate = null;
                            // Plates without mapped elements add nothing to the list.
                            if (analysisModel.MapStructuralElem2D.TryGetValue(plate.Value.UniqueId, out elemPlate))
                            {
                                foreach (IFemElement2D elem in elemPlate)
                                {
                                    elemList.Items.Add(elem.ID);
                                }
                            }
                        }
                        (analysisModel as AnalysisModelK2).Csdefcs.Add(csdefc);
                    }
                }
            }
        }

        /// <summary>
        /// Drops sliver triangles: a triangle whose shortest edge is under 1/50 of its longest is
        /// removed from the model's FemElements2D and from its entry in MapStructuralElem2D. Quads
        /// are kept as they are.
        /// </summary>
        private void UpdateElements(IAnalysisModel analysisModel)
        {
            double lc = 50;
            IDictionary<int, IPoint3D> id2Nodes = analysisModel.Nodes.ToDictionary(g => (g as Point3D).Id, g => g);
            foreach (KeyValuePair<int, IList<IFemElement2D>> elems in analysisModel.MapStructuralElem2D)
            {
                IList<IFemElement2D> elemsForRemoving = new List<IFemElement2D>();
                IList<IFemElement2D> elemsList = elems.Value;
                for (int i = 0; i < elemsList.Count; i++)
                {
                    IFemElement2D el = elemsList[i];
                    if (!el.IsQuad4)
                    {
                        IPoint3D pt0 = id2Nodes[el.IdNode0];
                        IPoint3D pt1 = id2Nodes[el.IdNode1];
                        IPoint3D pt2 = id2Nodes[el.IdNode2];

                        double sizeOfEl01 = GeomOperation.Distance(pt0, pt1);
                        double sizeOfEl12 = GeomOperation.Distance(pt1, pt2);
                        double sizeOfEl20 = GeomOperation.Distance(pt2, pt0);
                        // Edges 0.05, 0.049 and 0.0009 give a threshold of 0.001, so the triangle
                        // is removed; with 0.0011 instead it stays.
                        double minimalSize = Math.Max(Math.Max(sizeOfEl01, sizeOfEl12), sizeOfEl20) / lc;
                        if (sizeOfEl01 < minimalSize || sizeOfEl12 < minimalSize || sizeOfEl20 < minimalSize)
                        {
                            elemsForRemoving.Add(el);
                        }
                    }
                }
                // Removal happens after the scan so elemsList isn't changed while it is indexed;
                // the nodes of removed elements stay in the model.
                foreach (IFemElement2D r in elemsForRemoving)
                {
                    analysisModel.FemElements2D.Remove(r);
                    elemsList.Remove(r);
                }
            }
        }
    }
}
