/*
 * Builds parts of a finite-element analysis model from a connection model: nodes, rigid beams,
 * RBE2 and RBE3 links, bush properties, supports, node coordinate systems and nodal loads. New ids
 * come from counters on the instance (maxNodeId, lastPropertyId, lastElemen1DId, lastCord2RId),
 * each handed out by post-increment, so InitializeData or SetNodesId has to set them from the
 * existing model before anything is added. Segment internal forces are matched to reference-point
 * nodes through MapReferencePoints, turned from the beam LCS into global axes and written into one
 * load case with ID 1. Bolt-to-plate RBE3 weights come from a small ring mesh around each point,
 * solved with AnalysisFreeLoad and then brought to a total of 1 by FixWeights. Collections only on
 * AnalysisModelK2 are reached through an as-cast of the IAnalysisModel argument.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using WelmeVan;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.AppErrorHandler;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;
using MathNet.Numerics.LinearAlgebra;
using GeomOperation = CI.Geometry3D.GeomOperation;
using Plane3D = CI.Geometry3D.Plane3D;
using Plane3DExtensions = CI.Geometry3D.Plane3DExtensions;

namespace AnalysisModelCreator
{
    using AnalysisModelCreatorConnection;
    using SyneLin.ConnectionCalculator;

    /// <summary>
    /// Class <see cref="ConnectionAnalysisDispatch"/> is data processing from connection operations class.
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Sets the node id.
        /// </summary>
        /// <param name="analysisModel">The analysis model.</param>
        public void SetNodesId(IAnalysisModel analysisModel)
        {
            // maxNodeId is set from what GetMaxNodeId returns for the current nodes and then moved
            // one past it, so the first id handed out by AddAnalysisNode cannot collide with an
            // existing node.
            maxNodeId = GetMaxNodeId(analysisModel.Nodes);
            maxNodeId++;
        }

        /// <summary>
        /// Adds the rigid beam elements.
        /// </summary>
        /// <param name="createdSpcNodeId">The created SPC node identifier.</param>
        /// <param name="createdShiNodeId">The created shi node identifier.</param>
        /// <param name="lcs">The LCS.</param>
        /// <param name="analysisModel">The analysis model.</param>
        private void AddRigidBeamElements(int createdSpcNodeId, int createdShiNodeId, Matrix44 lcs, IAnalysisModel analysisModel)
        {
            // Adds a one-unit beam between the SPC node and the second node, acting as a stiff
            // link between them.
            IFemElement1D femElement1D = new FemElement1D(FemElement1DType.Beam);
            femElement1D.IdBeginNode = createdSpcNodeId;
            femElement1D.IdEndNode = createdShiNodeId;
            femElement1D.Length = 1;
            // The element direction is taken from the LCS Y axis, not its X axis.
            femElement1D.DirectionX = lcs.AxisY.DirectionX;
            femElement1D.DirectionY = lcs.AxisY.DirectionY;
            femElement1D.DirectionZ = lcs.AxisY.DirectionZ;
            PhysicalType1D property = new PhysicalType1D();
            // lastElemen1DId is also used for RBE2 and RBE3 ids in this class, so beams and rigid
            // elements share a single id sequence.
            femElement1D.ID = lastElemen1DId++;
            // Area and all three inertias are set to 1000 so the link is much stiffer than
            // ordinary members.
            property.AreaCrosssection = 1000;
            property.Ixx = 1000;
            property.Iyy = 1000;
            property.Izz = 1000;
            // FirstOrDefault gives null when the model has no isotropic material, and material.ID
            // then throws, so at least one material must exist before this is called.
            MaterialIso material = (analysisModel as AnalysisModelK2).MaterialsIso.FirstOrDefault();
            property.IdMaterial = material.ID;
            // AddPhysicalTypes1D registers the property with the model, and the id it returns is
            // what links the element to that property.
            femElement1D.IdPhysicalType1D = AddPhysicalTypes1D(property, analysisModel);
            analysisModel.FemElements1D.Add(femElement1D);
        }

        /// <summary>
        /// Creates RBE3.
        /// </summary>
        /// <param name="createdNodeId">The created node identifier.</param>
        /// <param name="basePlateNodes">The base plate nodes.</param>
        /// <param name="analysisModel">The analysis model.</param>
        private void CreatedRbes(int createdNodeId, IList<Node> basePlateNodes, IAnalysisModel analysisModel)
        {
            // An empty node list adds no RBE3 and uses no element id.
            if (basePlateNodes.Any())
            {
                Rbe3 rbe = new Rbe3();
                rbe.ID = lastElemen1DId++;
                rbe.GridNode = createdNodeId;
                // "123456" lists all three translations and all three rotations of the grid node.
                rbe.ComponentNumbers = "123456";
                rbe.ShearContact = true;
                (analysisModel as AnalysisModelK2).Rbes3.Add(rbe);

                // Only the first 3000 nodes are attached, each with weight 1. For example, a list
                // of 4500 nodes gives 3000 weights and the other 1500 nodes are left out.
                int numberOfAttachedNodes = System.Math.Min(basePlateNodes.Count, 3000);
                for (int j = 0; j < numberOfAttachedNodes; j++)
                {
                    rbe.AddWeight(basePlateNodes[j].Id, 1);
                }
            }
        }

        /// <summary>
        /// Determines whether [is gap available] [the specified anchor grid].
        /// </summary>
        /// <param name="anchorGrid">The anchor grid.</param>
        /// <returns><c>true</c> if [is gap available] [the specified anchor grid]; otherwise, <c>false</c></returns>
        private bool GapAvailable(IAnchorGrid anchorGrid)
        {
            // A gap counts as available only when a base plate contact exists and is defined by
            // parameter. A null contact or any other contact type gives false.
            if (anchorGrid.BasePlateContact != null && anchorGrid.BasePlateContact.Type == BasePlateContactType.ByParameter)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the plate shell.
        /// </summary>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="uidPlate">The uid plate.</param>
        /// <param name="basePlateShell">The base plate shell.</param>
        /// <returns>True if the shell was found.</returns>
        private bool GetPlateShell(IAnalysisModel analysisModel, int uidPlate, out IPshell basePlateShell)
        {
            // The shell is matched by comparing its ID to the plate uid. When nothing matches, the
            // out value is null and the method returns false.
            basePlateShell = (analysisModel as AnalysisModelK2).Pshells.FirstOrDefault(s => s.ID == uidPlate);
            return basePlateShell != null;
        }

        /// <summary>
        /// Adds the load capacity.
        /// </summary>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="connectionCaseModel">The connection case model.</param>
        private void AddLoadCapacity(IAnalysisModel analysisModel, IConnectionCalcCase connectionCaseModel)
        {
            // Like AddLoad, but it uses only the loads of the analysed (master) beam and scales
            // every component by an interaction reduction factor instead of a caller-given factor.
            IConnectionModel connectionModel = connectionCaseModel.Model;
            IDictionary<int, IMatrix44> mapLCS = this.GetMapLCS(connectionModel);
            SolverLoadCase loadCase = new SolverLoadCase();
            // The load case always gets ID 1, and every force and moment below takes this ID.
            loadCase.ID = 1;
            analysisModel.LoadCases.Add(loadCase);

            var masterBeam = AnalysisModelCreatorOperations.GetAnalysedBeam(connectionModel);
            foreach (InternalForceOnSegmentData load in connectionCaseModel.ForcesOnSegments)
            {
                IConnectedBeam analyzedBeam;
                // Loads on any other beam in the model are skipped. A load whose segment id is not
                // in Beams is not skipped here.
                if (connectionModel.Beams.TryGetValue(load.BeamSegmentId, out analyzedBeam) && masterBeam != analyzedBeam)
                {
                    continue;
                }

                // A copy is used so the case's own load data is not changed. BeamSegmentId is not
                // copied, which is why the lookups below read it from load.
                InternalForceOnSegmentData forceOnSementData = new InternalForceOnSegmentData()
                {
                    N = load.N,
                    Qy = load.Qy,
                    Qz = load.Qz,
                    Mx = load.Mx,
                    My = load.My,
                    Mz = load.Mz,
                    Position = load.Position,
                };
                IDictionary<int, Node> mapOfRefPoints = null;
                if ((analysisModel as AnalysisModelK2).MapReferencePoints.TryGetValue(load.BeamSegmentId, out mapOfRefPoints))
                {
                    Node node = null;
                    // A load is first matched to the reference node at its position. When there is
                    // no node at that position and the segment has exactly one reference point,
                    // that point is used. Otherwise node stays null and the load is dropped
                    // without notice.
                    if (!mapOfRefPoints.TryGetValue(forceOnSementData.Position, out node) && mapOfRefPoints.Count == 1)
                    {
                        node = mapOfRefPoints.FirstOrDefault().Value;
                    }

                    if (node != null)
                    {
                        IMatrix44 segmentLcs = null;
                        if (mapLCS.TryGetValue(load.BeamSegmentId, out segmentLcs))
                        {
                            // Here both forces and moments come from the load moved to the beam
                            // origin, whereas AddLoad moves only the moments.
                            InternalForceOnSegmentData loadOnNode = AnalysisModelCreatorOperations.AdaptLoadImpulsToOrigin(analyzedBeam, forceOnSementData);
                            double mx = loadOnNode.Mx;
                            double my = loadOnNode.My;
                            double mz = loadOnNode.Mz;

                            double normalForce = loadOnNode.N;
                            double vy = loadOnNode.Qy;
                            double vz = loadOnNode.Qz;

                            if (connectionModel.Beams.TryGetValue(load.BeamSegmentId, out IConnectedBeam connectedBeam))
                            {
                                #region Element Reduction capacity

                                // calculate Mpl for the same limiting element
                                var mpl1 = 0.5 * AnalysisModelCreatorOperations.Mpl(connectedBeam, 4);
                                // Half of the Mpl value is taken for each of the two cases passed
                                // as 4 and 5. The normal force goes in twice, as normalForce and
                                // as nForce, to get one common reduction factor.
                                var mpl2 = 0.5 * AnalysisModelCreatorOperations.Mpl(connectedBeam, 5);
                                double nForce = normalForce;
                                double reductionFactor = AnalysisModelCreatorOperations.LoadInteaction(normalForce, my, mz, nForce, mpl1, mpl2);

                                // All six components are scaled by the same factor, so the load
                                // direction is kept and only its size changes. For example, a
                                // factor of 0.8 turns N = 100 into 80 and My = 50 into 40.
                                mx *= reductionFactor;
                                my *= reductionFactor;
                                normalForce *= reductionFactor;
                                vy *= reductionFactor;
                                vz *= reductionFactor;
                                mz *= reductionFactor;

                                #endregion
                            }

                            // No force entry is written when CI.Extension.IsEqual holds for all
                            // three components, so zero forces do not fill the load case.
                            if (!CI.Extension.IsEqual(normalForce) || !CI.Extension.IsEqual(vy) || !CI.Extension.IsEqual(vz))
                            {
                                Vector3D force = new Vector3D(normalForce, vy, vz);
                                // The local vector (N, Qy, Qz) is turned into global components
                                // with the segment's LCS.
                                Vector3D gcsForce = (segmentLcs as Matrix44).TransformToGCS(force);

                                ForceInNode forceInNode = new ForceInNode();
                                forceInNode.ForceX = gcsForce.DirectionX;
                                forceInNode.ForceY = gcsForce.DirectionY;
                                forceInNode.ForceZ = gcsForce.DirectionZ;
                                forceInNode.ID = loadCase.ID;
                                forceInNode.IdNode = node.Id;
                                loadCase.ForcesInNode.Add(forceInNode);
                            }

                            // Moments follow the same rule as forces: they are written only when
                            // at least one component fails the IsEqual check.
                            if (!CI.Extension.IsEqual(mx) || !CI.Extension.IsEqual(my) || !CI.Extension.IsEqual(mz))
                            {
                                Vector3D moment = new Vector3D(mx, my, mz);
                                Vector3D gcsMoment = (segmentLcs as Matrix44).TransformToGCS(moment);

                                MomentInNode momentRxIn = new MomentInNode();
                                momentRxIn.MomentX = gcsMoment.DirectionX;
                                momentRxIn.MomentY = gcsMoment.DirectionY;
                                momentRxIn.MomentZ = gcsMoment.DirectionZ;
                                momentRxIn.ID = loadCase.ID;
                                momentRxIn.IdNode = node.Id;
                                loadCase.MomentsInNode.Add(momentRxIn);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the load.
        /// </summary>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="connectionCaseModel">The connection case model.</param>
        /// <param name="factor">The factor.</param>
        private void AddLoad(IAnalysisModel analysisModel, IConnectionCalcCase connectionCaseModel, double factor)
        {
            // Writes segment loads as nodal forces and moments, each multiplied by factor, into a
            // new load case with ID 1. There is no interaction reduction here.
            IConnectionModel connectionModel = connectionCaseModel.Model;
            IDictionary<int, IMatrix44> mapLCS = this.GetMapLCS(connectionModel);
            SolverLoadCase loadCase = new SolverLoadCase();
            loadCase.ID = 1;
            analysisModel.LoadCases.Add(loadCase);

            foreach (InternalForceOnSegmentData forceOnSegmentData in connectionCaseModel.ForcesOnSegments)
            {
                // Null entries in ForcesOnSegments are skipped.
                if (forceOnSegmentData == null)
                {
                    continue;
                }

                InternalForceOnSegmentData forceOnSementData = forceOnSegmentData;
                // For component-load cases, the load is first recalculated by CalculatePercentage
                // against the beam and codeBridge. Other case types use the load as given.
                if (connectionCaseModel.CalcCaseType == CalcCaseLoadType.Componentloads && connectionModel.Beams.TryGetValue(forceOnSegmentData.BeamSegmentId, out var connectedBeam))
                {
                    forceOnSementData = AnalysisModelCreatorOperations.CalculatePercentage(forceOnSegmentData, connectedBeam, codeBridge);
                }

                IDictionary<int, Node> mapOfRefPoints = null;
                if ((analysisModel as AnalysisModelK2).MapReferencePoints.TryGetValue(forceOnSementData.BeamSegmentId, out mapOfRefPoints))
                {
                    Node node = null;
                    // The node is looked up by position, with the same fallback to a lone
                    // reference point as in AddLoadCapacity.
                    if (!mapOfRefPoints.TryGetValue(forceOnSementData.Position, out node) && mapOfRefPoints.Count == 1)
                    {
                        node = mapOfRefPoints.FirstOrDefault().Value;
                    }

                    if (node != null)
                    {
                        IMatrix44 segmentLcs = null;
                        // The segment needs both an LCS entry and a beam in the connection model.
                        // If either is missing, its load is not applied.
                        if (mapLCS.TryGetValue(forceOnSementData.BeamSegmentId, out segmentLcs) && connectionModel.Beams.TryGetValue(forceOnSementData.BeamSegmentId, out var analyzedBeam))
                        {
                            // Forces come from the load as given, not from the load moved to the
                            // origin. Only the moments below are moved.
                            if (!CI.Extension.IsEqual(forceOnSementData.N) || !CI.Extension.IsEqual(forceOnSementData.Qy) || !CI.Extension.IsEqual(forceOnSementData.Qz))
                            {
                                Vector3D force = new Vector3D(forceOnSementData.N, forceOnSementData.Qy, forceOnSementData.Qz);
                                Vector3D gcsForce = (segmentLcs as Matrix44).TransformToGCS(force);

                                ForceInNode forceInNode = new ForceInNode();
                                forceInNode.ForceX = gcsForce.DirectionX;
                                forceInNode.ForceY = gcsForce.DirectionY;
                                forceInNode.ForceZ = gcsForce.DirectionZ;
                                // The transform is linear, so scaling after it gives the same
                                // result as scaling first. For example, factor 2 turns a global
                                // ForceX of 5 into 10.
                                forceInNode.ForceX *= factor;
                                forceInNode.ForceY *= factor;
                                forceInNode.ForceZ *= factor;
                                forceInNode.ID = loadCase.ID;
                                forceInNode.IdNode = node.Id;
                                loadCase.ForcesInNode.Add(forceInNode);
                            }

                            // Moments are taken from the load moved to the beam origin, so they
                            // include the effect of the forces' offset.
                            InternalForceOnSegmentData loadOnNode = AnalysisModelCreatorOperations.AdaptLoadImpulsToOrigin(analyzedBeam, forceOnSementData);
                            double mx = loadOnNode.Mx;
                            double my = loadOnNode.My;
                            double mz = loadOnNode.Mz;
                            if (!CI.Extension.IsEqual(mx) || !CI.Extension.IsEqual(my) || !CI.Extension.IsEqual(mz))
                            {
                                Vector3D moment = new Vector3D(mx, my, mz);
                                Vector3D gcsMoment = (segmentLcs as Matrix44).TransformToGCS(moment);

                                MomentInNode momentRxIn = new MomentInNode();
                                momentRxIn.MomentX = gcsMoment.DirectionX;
                                momentRxIn.MomentY = gcsMoment.DirectionY;
                                momentRxIn.MomentZ = gcsMoment.DirectionZ;
                                momentRxIn.MomentX *= factor;
                                momentRxIn.MomentY *= factor;
                                momentRxIn.MomentZ *= factor;
                                momentRxIn.ID = loadCase.ID;
                                momentRxIn.IdNode = node.Id;
                                loadCase.MomentsInNode.Add(momentRxIn);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the map LCS.
        /// </summary>
        /// <param name="connectionModel">The connection model.</param>
        /// <returns>Return the dictionary.</returns>
        private IDictionary<int, IMatrix44> GetMapLCS(IConnectionModel connectionModel)
        {
            // The map is keyed by each beam's Id, not by the key of connectionModel.Beams. Callers
            // look up both with the same segment id. A duplicate beam Id makes Add throw.
            IDictionary<int, IMatrix44> lcsMap = new Dictionary<int, IMatrix44>();
            foreach (var beam in connectionModel.Beams)
            {
                lcsMap.Add(beam.Value.Id, beam.Value.LCS);
            }

            return lcsMap;
        }

        /// <summary>
        /// Initializes the data.
        /// </summary>
        /// <param name="analysisModel">The analysis model.</param>
        private void InitializeData(IAnalysisModel analysisModel)
        {
            // Both counters are set one past the current maximum, so the next node and property
            // ids do not clash with the ones already in the model.
            maxNodeId = GetMaxNodeId(analysisModel.Nodes);
            maxNodeId++;

            // lastPropertyId is the counter that AddBushProperty draws from.
            lastPropertyId = GetLastProperty(analysisModel);
            lastPropertyId++;
        }

        /// <summary>
        /// Sets the constrain points.
        /// </summary>
        /// <param name="beam">The beam.</param>
        /// <param name="masterNode">The master node.</param>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="isMaxCapacity">if set to <c>true</c> [is maximum capacity].</param>
        /// <param name="areBothBeamEndsSupported">if set to <c>true</c> [are both beam ends supported].</param>
        /// <param name="isEndOfBeam">if set to <c>true</c> [is end of beam].</param>
        private void SetConstrainPoints(IConnectedBeam beam, Node masterNode, IAnalysisModel analysisModel, bool isMaxCapacity, bool areBothBeamEndsSupported, bool isEndOfBeam)
        {
            // The support calculator is given this instance's support-point collections and
            // reference-point beams, so it works on the same sets as the rest of the class.
            var calc = new AddSupportsGeneral()
            {
                IsAnalysisModel = true,
                MasterNode = masterNode,
                IsMaxCapacity = isMaxCapacity,
                AreBothBeamEndsSupported = areBothBeamEndsSupported,
                IsEndOfBeam = isEndOfBeam,
                SupportedPointsFullFix = supportedPointsFullFix,
                SupportedPointsFixRxRyRz = supportedPointsFixRxRyRz,
                SupportedPointsFreeX = this.supportedPointsFreeX,
                SupportedPointsFixZRxRy = supportedPointsFixZRxRy,
                SupportedPointsFixYRxRz = supportedPointsFixYRxRz,
                RefPointBeams = refPointBeams
            };
            calc.SetSupports(beam);

            // When the support calculation changes the master node, a coordinate system built from
            // the beam LCS is added and set as the node's McID.
            if (calc.IsMasterNodeChanged)
            {
                masterNode.McID = AddNodeCoordSystem(analysisModel, beam.LCS);
            }
        }

        /// <summary>
        /// Adds the RBE2.
        /// </summary>
        /// <param name="gridNode">The grid node.</param>
        /// <param name="gridNodes">The grid nodes.</param>
        /// <param name="componentNumbers">The component numbers.</param>
        /// <param name="analysisModel">The analysis model.</param>
        private void AddRbe2(int gridNode, int gridNodes, string componentNumbers, IAnalysisModel analysisModel)
        {
            // Links a single dependent node to the grid node over the given components.
            Rbe2 rbe = new Rbe2();
            rbe.ID = lastElemen1DId++;
            rbe.GridNode = gridNode;
            rbe.ComponentNumbers = componentNumbers;
            rbe.GridNodes.Add(gridNodes);
            (analysisModel as AnalysisModelK2).Rbes.Add(rbe);
        }

        /// <summary>
        /// Same as the single-node overload, but every node in the list becomes a dependent node of
        /// one RBE2. An empty list gives an RBE2 with no dependent nodes.
        /// </summary>
        private void AddRbe2(int gridNode, IList<Node> gridNodes, string componentNumbers, IAnalysisModel analysisModel)
        {
            Rbe2 rbe = new Rbe2();
            rbe.ID = lastElemen1DId++;
            rbe.GridNode = gridNode;
            rbe.ComponentNumbers = componentNumbers;
            foreach (var grNode in gridNodes)
            {
                rbe.GridNodes.Add(grNode.Id);
            }

            (analysisModel as AnalysisModelK2).Rbes.Add(rbe);
        }

        /// <summary>
        /// Adds the bush property.
        /// </summary>
        /// <param name="beam">The beam.</param>
        /// <param name="analysisModel">The analysis model.</param>
        /// <returns>Bush.</returns>
        private IPBush AddBushProperty(IConnectedBeam beam, IAnalysisModel analysisModel)
        {
            // The bush stiffnesses come from the section's area and torsion constant, the shear
            // modulus of the first section component, and a length l.
            ICssCharacteristics crossCharact = beam.CrossSection.CssCharact;
            // The section must have at least one component; otherwise FirstOrDefault gives null
            // and reading Material throws.
            double g = beam.CrossSection.Components.Items.FirstOrDefault().Material.G;

            var it = crossCharact.It;
            var area = crossCharact.A;
            // l is 1% of the larger section bound. For example, a height of 0.3 and a width of 0.2
            // give l = 0.003.
            double l = 0.01 * System.Math.Max(beam.CrossSection.Bounds.Height, beam.CrossSection.Bounds.Width);

            IPBush prop = new PBush();
            prop.ID = lastPropertyId++;
            // Components 1 and 2 get G·A/l and component 3 gets G·It/l. For example, G = 81e9, A =
            // 0.005 and l = 0.003 give 1.35e11.
            prop[1] = g * area / l;
            prop[2] = g * area / l;
            prop[3] = g * it / l;
            (analysisModel as AnalysisModelK2).PBushs.Add(prop);
            return prop;
        }

        /// <summary>
        /// Sets the origin possition.
        /// </summary>
        /// <param name="beam">The beam.</param>
        /// <param name="connectionModel">The connection model.</param>
        /// <returns>Point3D.</returns>
        private IPoint3D SetOriginPossition(IConnectedBeam beam, IConnectionModel connectionModel)
        {
            // find connection of beam with plate which is connected in intersection with begining of member
            // then transform start connection point to LCS of plate for beam
            // set Z from LCS to negative value - to eliminate possibility  beam to be in the plane
            // transform point from LCS of plate back to GCS - so we have connection point shifted at -0.001 value in LCS Z
            if (tensionCancelled)
            {
                // This path runs only when tensionCancelled is set and the connection has base
                // plates. In every other case the plain connection point is returned.
                IDictionary<IPlate, IConcreteBlock> basePlates = AnalysisModelCreatorOperations.GetBasePlates(connectionModel);
                if (basePlates.Any())
                {
                    foreach (var plate in beam.Plates.Values)
                    {
                        foreach (var weld in connectionModel.Welds)
                        {
                            IPlate connectedPart0 = weld.Value.ConnectedParts[0] as IPlate;
                            IPlate connectedPart1 = weld.Value.ConnectedParts[1] as IPlate;

                            // The first weld found that joins one of the beam's plates (as part 1)
                            // to a base plate (as part 0) decides the result.
                            if (connectedPart1 != null && connectedPart1.Equals(plate) && connectedPart0 != null && basePlates.ContainsKey(connectedPart0))
                            {
                                System.Windows.Media.Media3D.Point3D result = Plane3DExtensions.GetIntersection(new Plane3D(GeomOperation.ToMediaPoint(connectedPart0.LCS.Origin), GeomOperation.ToMediaVector(connectedPart0.LCS.AxisZ)), GeomOperation.ToMediaPoint(beam.LCS.Origin), GeomOperation.ToMediaVector(beam.LCS.AxisX));
                                // The intersection is NaN when the beam axis does not cross the
                                // base-plate plane, for example when it lies parallel to it. In
                                // that case the plain connection point is used.
                                if (GeomOperation.IsNaN(result))
                                {
                                    return new Point3D(beam.ConnectionPoint);
                                }

                                System.Windows.Media.Media3D.Point3D locResult = connectedPart0.LCS.TransformToLCS(result);
                                locResult.Z = -0.001;
                                System.Windows.Media.Media3D.Point3D gcsPoint = connectedPart0.LCS.TransformToGCS(locResult);
                                return new Point3D(gcsPoint.X, gcsPoint.Y, gcsPoint.Z);
                            }
                        }
                    }
                }
            }

            return new Point3D(beam.ConnectionPoint);
        }

        /// <summary>
        /// Adds the node coordinate system.
        /// </summary>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="matrix44">The matrix44.</param>
        /// <returns>Coordinate system.</returns>
        public int AddNodeCoordSystem(IAnalysisModel analysisModel, IMatrix44 matrix44)
        {
            // Cord2R is defined by its origin, a point on the Z axis and a point in the XZ plane.
            // Here they are the local points (0,0,1) and (1,0,0) moved to global coordinates with
            // the matrix.
            IPoint3D zAxisPoint = new Point3D(0, 0, 1);
            IPoint3D xzPlanePoint = new Point3D(1, 0, 0);
            zAxisPoint = matrix44.TransformToGCS(zAxisPoint);
            xzPlanePoint = matrix44.TransformToGCS(xzPlanePoint);
            Cord2R cord2R = new Cord2R();
            cord2R.PointOrigin = matrix44.Origin;
            cord2R.PointZ = zAxisPoint;
            cord2R.PointZX = xzPlanePoint;
            // lastCord2RId supplies the id, and the same id is returned so callers can store it,
            // as SetConstrainPoints does in McID.
            cord2R.ID = lastCord2RId++;
            analysisModel.Cord2Rs.Add(cord2R);
            return cord2R.ID;
        }

        /// <summary>
        /// Gets the nummber of ends for the beam.
        /// </summary>
        /// <param name="edges">List of edges.</param>
        /// <returns>List of numbers.</returns>
        private IList<int> GetNumEnds(IList<SupportedEdge> edges)
        {
            // Collects each edge position once, as an integer, in the order first seen. A null or
            // empty edge list gives an empty list.
            IList<int> numEnds = new List<int>();
            if (edges != null)
            {
                foreach (SupportedEdge edge in edges)
                {
                    int supEdgePosition = System.Convert.ToInt32(edge.Position);
                    if (!numEnds.Contains(supEdgePosition))
                    {
                        numEnds.Add(supEdgePosition);
                    }
                }
            }

            return numEnds;
        }

        /// <summary>
        /// Adds the analysis node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="analysisModel">The analysis model.</param>
        /// <returns>Node.</returns>
        public Node AddAnalysisNode(IPoint3D node, IAnalysisModel analysisModel)
        {
            // The id is written onto the caller's point as well as onto the created node, so the
            // point carries its analysis id from then on.
            node.Id = maxNodeId++;
            Node analysisNode = CreateAnalysisNode(node);
            analysisModel.Nodes.Add(analysisNode);
            return analysisNode;
        }

        /// <summary>
        /// Coons the nect point to mesh RBE3.
        /// </summary>
        /// <param name="nodes">The points.</param>
        /// <param name="plate">The plate.</param>
        /// <param name="addLink">if set to <c>true</c> [add joint component].</param>
        /// <param name="shearTranferType">if set to <c>true</c> [shear-tranfer type].</param>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="isCastInHeadedStudOrReinforcement">if set to <c>true</c> [is cast in headed stud or reinforcement].</param>
        private void CoonectPointToMeshRBE3(IDictionary<Node, double> nodes, IPlate plate, bool addLink, BoltShearType shearTranferType, IAnalysisModel analysisModel, bool isCastInHeadedStudOrReinforcement)
        {
            // Cast-in studs or reinforcement get a thickness of 0.0001, which fails the > 0.0001
            // check below, so only one ring is built. Other cases get plate thickness times the
            // mesh coefficient.
            double triangleThickness = isCastInHeadedStudOrReinforcement ? 0.0001 : plate.Thickness * this.meshSetup.PlateThicknessBoltCoeff;
            double plateWeight = 1;
            IList<IFemElement2D> regionElements = null;
            // A plate without mesh elements is left alone and no region analysis is created.
            if (!analysisModel.MapStructuralElem2D.TryGetValue(plate.UniqueId, out regionElements))
            {
                return;
            }

            IList<IPoint3D> regionPoints = GetRegionNodes(analysisModel, regionElements);
            AnalysisFreeLoad regionAnalysis = new AnalysisFreeLoad(CreateTransformedNodesForRegion(regionPoints, plate.Geometry), regionElements);
            // When the region analysis reports an error, no RBE3 is made for any point, but the
            // memory is still released at the end.
            if (regionAnalysis.GetErrNum() == 0)
            {
                Matrix44 locMatrix = GeomOperation.MatrixRegion(plate.Geometry);

                // to create RBE3 for each point
                foreach (var pointWeight in nodes)
                {
                    Node point = pointWeight.Key;
                    // Points that already drive an RBE3 are skipped, so each point gets at most
                    // one RBE3 from this class.
                    if (this.drivedPointsRbe3
                        .Contains(point.Id))
                    {
                        regionAnalysis.ResetAll();
                        continue;
                    }

                    int id = 1;
                    double radius = pointWeight.Value;
                    #region create plate mesh

                    // The point is moved into the plate's local system, where the rings are built
                    // around it in its XY plane.
                    IPoint3D clonedNode = locMatrix.TransformToLCS(point);
                    IDictionary<int, Node> triangelPoints = new Dictionary<int, Node>();
                    IList<IFemElement2D> trinagels = new List<IFemElement2D>();

                    // to create tringles and contain triangels and it's nodes
                    CreateTriangels(clonedNode, trinagels, triangelPoints, radius, 12, ref id);

                    // circle of head bolt
                    if (triangleThickness > 0.0001)
                    {
                        CreateTriangels(clonedNode, trinagels, triangelPoints, radius + triangleThickness, 12, ref id);
                    }

                    // weight of node
                    double nodesWeight = plateWeight / triangelPoints.Count;
                    foreach (var trianglePoint in triangelPoints)
                    {
                        regionAnalysis.AddPointLoad(trianglePoint.Value, nodesWeight);
                    }

                    // The Z component of the analysed load on each mesh node is used as that
                    // node's RBE3 weight.
                    IList<ForceInNode> stiffWeights = regionAnalysis.GetAnalysedLoad(WelmeVan.EAnalysedComponent.Z);
                    // When no weights come back, no RBE3 is added and the point is not recorded,
                    // so a later call can try it again.
                    if (stiffWeights.Count > 0)
                    {
                        FixWeights(stiffWeights);
                        IRbe3 rbe3 = new Rbe3();
                        analysisModel.Rbes3.Add(rbe3);
                        rbe3.ID = lastElemen1DId++;
                        rbe3.GridNode = point.Id;
                        SetBoltLinksComponent(rbe3, addLink, shearTranferType, analysisModel.MeshSetupData, isCastInHeadedStudOrReinforcement);
                        // Recording the grid node is what makes later calls skip this point.
                        this.drivedPointsRbe3.Add(rbe3.GridNode);
                        foreach (var wei in stiffWeights)
                        {
                            rbe3.AddWeight(wei.IdNode, wei.ForceZ);
                        }
                    }
                    #endregion

                    // The loads from this point are cleared so they do not add to the next point's
                    // analysis.
                    regionAnalysis.ResetAll();
                }
            }

            regionAnalysis.ReleaseMem();
        }

        /// <summary>
        /// Adds the timoshenko joint.
        /// </summary>
        /// <param name="rbe3">The RBE3.</param>
        /// <param name="addLink">if set to <c>true</c> [add link].</param>
        /// <param name="shearTranferType">Type of the shear tranfer.</param>
        /// <param name="meshSetup">The mesh setup.</param>
        /// <param name="isCastInHeadedStud">if set to <c>true</c> [is cast in headed stud].</param>
        private void SetBoltLinksComponent(IRbe3 rbe3, bool addLink, BoltShearType shearTranferType, IMeshSetup meshSetup, bool isCastInHeadedStud)
        {
            // Every path ends with all six components except the threaded-bolt case with bore
            // holes.
            rbe3.ComponentNumbers = "123456";
            switch (shearTranferType)
            {
                case BoltShearType.ThreadsInShearPlane:
                case BoltShearType.ThreadsOutShearPlane:
                    // With bore holes, shear is carried by contact, so the RBE3 keeps only
                    // rotations ("456"). addLink adds the axial component ("3456"), and a cast-in
                    // stud switches back to all six. ShearContact is set in all three of these
                    // cases.
                    if (meshSetup.AddBoreHoles)
                    {
                        // without bore holes side links bolts and bore holes
                        rbe3.ComponentNumbers = "456";
                        if (addLink)
                        {
                            rbe3.ComponentNumbers = "3456";
                        }

                        if (isCastInHeadedStud)
                        {
                            rbe3.ComponentNumbers = "123456";
                        }

                        rbe3.ShearContact = true;
                    }
                    else
                    {
                        rbe3.ComponentNumbers = "123456";
                    }

                    break;

                case BoltShearType.ShankInShearPlane:      // for case Pretest - Shank and Bore
                    {
                        rbe3.ComponentNumbers = "123456";
                    }

                    break;

                case BoltShearType.MixtShankThreadsShearPlane:
                    rbe3.ComponentNumbers = "123456";
                    break;
                default: // None
                    rbe3.ComponentNumbers = "123456";
                    break;
            }
        }

        /// <summary>
        /// Fixs the weights.
        /// </summary>
        /// <param name="stiffWeights">The stifness weights.</param>
        private void FixWeights(IList<ForceInNode> stiffWeights)
        {
            // Brings the weights to a total of 1 in two steps.
            const double plateWeight = 1;
            // special case when contact point is in gaps space
            double removedStiffWeight = plateWeight - stiffWeights.Sum(w => w.ForceZ);
            // The first step runs only when more than 0.05 is missing. Adding w·r/(1−r) to each
            // weight makes it w/(1−r). For example, 0.4 and 0.4 (r = 0.2) both become 0.5.
            if (removedStiffWeight > 0.05)
            {
                CI.Extension.ForEach(stiffWeights, w => w.ForceZ += ((w.ForceZ / (1 - removedStiffWeight)) * removedStiffWeight));
            }

            // compare weights with bound plate weight
            removedStiffWeight = plateWeight - stiffWeights.Sum(w => w.ForceZ);
            // Whatever remains above 0.0001 is shared equally. For example, three weights that sum
            // to 0.97 (r = 0.03, below 0.05 so the first step is skipped) each gain 0.01. Weights
            // that sum to more than 1 are never lowered.
            if (removedStiffWeight > 0.0001)
            {
                double plateWeightRes = removedStiffWeight / stiffWeights.Count;
                foreach (var stiffnessWeight in stiffWeights)
                {
                    stiffnessWeight.ForceZ += plateWeightRes;
                }
            }
        }

        /// <summary>
        /// Creates the triangels.
        /// </summary>
        /// <param name="clonedNode">The cloned node.</param>
        /// <param name="triangels">The triangels.</param>
        /// <param name="triangelPoints">The triangel points.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="edgeCount">The number of edges per circle.</param>
        /// <param name="locId">The locId.</param>
        private void CreateTriangels(IPoint3D clonedNode, IList<IFemElement2D> triangels, IDictionary<int, Node> triangelPoints, double radius, int edgeCount, ref int locId)
        {
            // The step angle is one full turn divided by the edge count. For example, 12 edges
            // give 30° between ring points.
            double angle = (2 * System.Math.PI) / edgeCount;
            Matrix44 matrix = new Matrix44();
            matrix.SetToIdentity();
            matrix.Origin = clonedNode;
            // The centre uses up one id even when it is not added to the points, so ids stay
            // unique across both rings built for the same point.
            clonedNode.Id = locId++;
            Node analysedNode = new Node(clonedNode as Point3D);
            // With bore holes, the centre is left out and only ring points carry weight.
            if (!this.meshSetup.AddBoreHoles)
            {
                // no bore holes
                triangelPoints.Add((clonedNode as Point3D).Id, analysedNode);
            }

            // The loop runs edgeCount + 1 times, so the last point lands back on the first after a full
            // turn. With edgeCount = 12 and a 30° step, 13 ring points are created for 12 edges.
            edgeCount++;
            // The ring starts at (radius, 0, 0) in the frame centred on the point.
            IPoint3D triangelePoint = new Point3D(radius, 0, 0);
            IList<IPoint3D> trianglPoints = new List<IPoint3D>(edgeCount);

            for (int i = 0; i < edgeCount; i++)
            {
                Point3D rotatedPoint = matrix.TransformToGCS(triangelePoint) as Point3D;
                rotatedPoint.Id = locId++;
                Node rotatedNode = new Node(rotatedPoint);
                trianglPoints.Add(rotatedPoint);
                triangelPoints.Add(rotatedPoint.Id, rotatedNode);
                // The frame is rotated only after each point is placed, so the first point lies at
                // angle 0 and each next one is one step further.
                matrix.Rotate(angle, matrix.AxisZ);
            }
        }
    }
}
