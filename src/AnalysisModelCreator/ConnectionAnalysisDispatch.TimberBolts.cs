/*
 * Turns bolt grids that join steel and timber parts into finite-element parts of the analysis
 * model and chooses how welds are modelled. For each timber bolt grid, every pair of adjacent
 * layers gets one bush property and one bush element per bolt, and the end node of one pair is
 * reused as the start node of the next pair, so a bolt becomes a chain through all its layers.
 * Steel sides are tied to the plate mesh through contact elements and RBE3 links. Timber sides are
 * gathered per plate in a shared map. Once all grids are done, that map drives LinkToTimberBeam,
 * which adds a centroid node, an RBE3 link, rotational springs and beam elements to the beam's
 * reference points. The shared counters lastPropertyId and lastElemen1DId are incremented here, so
 * ids stay unique across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using CI;
using CI.Common;
using CI.Geometry3D;
using SyneLin.Connections;
using PrideZa.Diagnostics;
using AnalysisModelCreatorConnection;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Builds the whole bolt model for all timber bolt grids and then links the collected
        /// timber-side nodes to their beams. It updates the analysis model's bush properties, bush
        /// elements, element maps and, when bore holes are enabled, contact and RBE3 data.
        /// </summary>
        private void AddBoltsTim(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // Must run before the loop, because lastConnectorUid is the multiplier used below to
            // build a separate element-map key for each layer pair of a bolt.
            SetLastConnectorUid(connectionModel);
            // Add steel - timber joints which are connected by bolts
            IDictionary<IPlate, IList<AnalysisModel.Node>> boltLinks = new Dictionary<IPlate, IList<AnalysisModel.Node>>();

            // First add all bolted connections between steel and timber plates
            foreach (var item in connectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
            {
                // Only grids that pass IsTimberGrid are handled here.
                if (AnalysisModelCreatorOperations.IsTimberGrid(item))
                {
                    var bltGrid = item;
                    var bolts = bltGrid.Fasteners;

                    // Per-grid maps from bolt UniqueId to the node created on the second side of
                    // the current pair. They are swapped at each pair so the next pair can find
                    // its start node.
                    IDictionary<int, AnalysisModel.Node> dictBegNodes = new Dictionary<int, AnalysisModel.Node>(bolts.Count);
                    IDictionary<int, AnalysisModel.Node> dictEndNodes = new Dictionary<int, AnalysisModel.Node>(bolts.Count);
                    // True only while the first layer pair of this grid is processed; the first
                    // side's bore-hole links are made only then, so inner layers are not linked
                    // twice.
                    bool first = true;

                    // Number of steel parts in the whole grid. A count of 1 forces the bush's
                    // relative position to 0.5 further down.
                    int cntSteel = this.NumSteel(bltGrid, connectionModel);

                    // Walks adjacent layer pairs: a grid with n parts yields n-1 pairs and n-1
                    // bush elements per bolt.
                    for (int ipl = 0; ipl < item.ConnectedParts.Count - 1; ipl++)
                    {
                        //1st side of bolt
                        bool linkedFirst = true; //one side has no beam so no must be connected
                        //2nd side of bolt
                        bool linkedSecond = true;

                        var partFirst = item.ConnectedParts[ipl].Plate;
                        var partSecond = item.ConnectedParts[ipl + 1].Plate;

                        // Governing ultimate strength and thickness for the bush property. They
                        // come from a steel part, because a pair with no steel part throws below.
                        double thick = 0, fu = 0;
                        double fu1 = 0;
                        double fu2 = 0;
                        double fut1 = 0;
                        double fut2 = 0;

                        if (partFirst.Material is CI.StructModel.Libraries.Material.IMatSteel)
                        {
                            fu1 = AnalysisModelCreatorOperations.GetMaterialFu((partFirst as IWeldable)?.Material, (partFirst as IWeldable)?.Thickness ?? 0);
                            // Operator precedence makes this fu1 * thickness, falling back to 0
                            // when the part is not IWeldable.
                            fut1 = fu1 * (partFirst as IWeldable)?.Thickness ?? 0;
                        }

                        if (partSecond.Material is CI.StructModel.Libraries.Material.IMatSteel)
                        {
                            fu2 = AnalysisModelCreatorOperations.GetMaterialFu((partSecond as IWeldable)?.Material, (partSecond as IWeldable)?.Thickness ?? 0);
                            fut2 = fu2 * (partSecond as IWeldable)?.Thickness ?? 0;
                        }

                        // With two steel parts, the one with the smaller fu * t product governs.
                        // For example, 10 mm at 360 gives 3600 and 8 mm at 510 gives 4080, so the
                        // first part is used. On a tie the second part is chosen.
                        if (partFirst.Material is CI.StructModel.Libraries.Material.IMatSteel && partSecond.Material is CI.StructModel.Libraries.Material.IMatSteel)
                        {
                            if (fut1 < fut2)
                            {
                                thick = partFirst.Thickness;
                                fu = fu1;
                            }
                            else
                            {
                                thick = partSecond.Thickness;
                                fu = fu2;
                            }
                        }
                        else if (partFirst.Material is CI.StructModel.Libraries.Material.IMatSteel)
                        {
                            fu = fu1;
                            thick = partFirst.Thickness;
                        }
                        else if (partSecond.Material is CI.StructModel.Libraries.Material.IMatSteel)
                        {
                            fu = fu2;
                            thick = partSecond.Thickness;
                        }
                        else
                        {
                            // Timber-to-timber or other non-steel pairs are not supported and stop
                            // the whole model build.
                            throw new NotImplementedException($"Bolt should connect at least one steel material, but is connecting material1: '{partFirst.Material.GetType()}' and material2: '{partSecond.Material.GetType()}'");
                        }

                        // Mean thickness of the two layers, passed to CreateBoltProp together with
                        // the governing values.
                        var helpThick = 0.5 * ((partFirst as IWeldable).Thickness + (partSecond as IWeldable).Thickness);

                        // With no bolts the pair adds nothing, but first is still cleared at the
                        // end of the iteration.
                        if (bolts.Any())
                        {
                            var mapEffLengths = new Dictionary<AnalysisModel.Node, double>(bolts.Count);
                            var mapPlClstLengths = new Dictionary<AnalysisModel.Node, double>(bolts.Count);
                            // One property per layer pair, taken from the first bolt. All bolts of
                            // the grid in this pair share it, and lastPropertyId is incremented
                            // right after so the next property gets a new id.
                            var prop = CreateBoltProp(lastPropertyId, bolts[0], bltGrid, thick, fu, helpThick, analysisModel.MeshSetupData);

                            UpdateMaterialProperty(prop, bolts[0]);

                            analysisModel.PBushs20.Add(prop);
                            lastPropertyId++;

                            // The end nodes of the previous pair become the start nodes of this
                            // pair. In the first pair both maps are empty, so every start node is
                            // newly created.
                            dictBegNodes = dictEndNodes;
                            dictEndNodes = new Dictionary<int, AnalysisModel.Node>(bolts.Count);

                            // The grid LCS supplies the bush orientation vector below, its AxisY.
                            var matrix = item.LCS as Matrix44;
                            foreach (var bolt in bolts)
                            {
                                var pos = bolt.PositionInGrid;

                                // A bolt position is 2D in the grid plane (Z = 0) and is converted
                                // to global coordinates before it is projected onto each layer.
                                IPoint3D p = new Point3D(pos.X, pos.Y, 0);
                                p = item.LCS.TransformToGCS(p);

                                IPoint3D localCentre1 = new Point3D(p.X, p.Y, p.Z);
                                IPoint3D localCentre2 = new Point3D(p.X, p.Y, p.Z);

                                // The bolt point is moved into each plate's LCS and its local Z is
                                // replaced by the layer's normal offset, so each node lies on that
                                // layer's mid-plane or, for steel, its reference plane (offset 0).
                                var locpt1 = partFirst.LCS.TransformToLCS(localCentre1);
                                locpt1.Z = this.NormalDistance(item, ipl);
                                localCentre1 = partFirst.LCS.TransformToGCS(locpt1);

                                var locpt2 = partSecond.LCS.TransformToLCS(localCentre2);
                                locpt2.Z = this.NormalDistance(item, ipl + 1);
                                var glCentre2 = partSecond.LCS.TransformToGCS(locpt2);

                                // Half of the connector contact diameter.
                                var effLen = bolt.Properties.ConnectorContactDiameter * 0.5;
                                AnalysisModel.Node cb1;
                                // Reuses the node already created for this bolt on the shared
                                // layer. This is what links consecutive bush elements into one
                                // chain.
                                if (!dictBegNodes.TryGetValue(bolt.UniqueId, out cb1))
                                    cb1 = this.AddAnalysisNode(localCentre1, analysisModel);
                                mapEffLengths.Add(cb1, effLen);

                                // The second-side node is always new and is stored so the next
                                // pair can start from it.
                                AnalysisModel.Node cb2 = this.AddAnalysisNode(glCentre2, analysisModel);
                                mapPlClstLengths.Add(cb2, effLen);

                                dictEndNodes.Add(bolt.UniqueId, cb2);

                                IFemElement1D elems1d = new CBush();
                                elems1d.IdBeginNode = cb1.Id;
                                elems1d.IdEndNode = cb2.Id;
                                elems1d.ID = lastElemen1DId++;
                                // The bush orientation vector is the grid's local Y axis, the same
                                // for every bolt of the grid.
                                elems1d.DirectionX = matrix.AxisY.DirectionX;
                                elems1d.DirectionY = matrix.AxisY.DirectionY;
                                elems1d.DirectionZ = matrix.AxisY.DirectionZ;
                                elems1d.IdPhysicalType1D = prop.ID;
                                elems1d.Length = CI.Geometry3D.GeomOperation.Distance(cb1, cb2);
                                //
                                // compute local principle axis
                                //
                                AnalysisModelOperation.SetPrincipleDirrection(elems1d, null, null);
                                //set rel position
                                if (partFirst.Material is CI.StructModel.Libraries.Material.IMatSteel)
                                    (elems1d as CBush).RelPosition = 0;
                                // The relative position of the bush follows the steel side: 0 for
                                // the first part, 1 for the second. When both are steel, 1 wins,
                                // and a grid with only one steel part overrides both with 0.5.
                                if (partSecond.Material is CI.StructModel.Libraries.Material.IMatSteel)
                                    (elems1d as CBush).RelPosition = 1;
                                if (cntSteel == 1)
                                    (elems1d as CBush).RelPosition = 0.5;
                                analysisModel.CBushs.Add(elems1d);

                                IList<IFemElement1D> listBolts = new List<IFemElement1D>(1);
                                listBolts.Add(elems1d);
                                // Builds a separate key for each layer pair of a bolt. For
                                // example, bolt 3 in pair 2 with lastConnectorUid 100 gives 203.
                                int cyurId = bolt.UniqueId + ipl * this.lastConnectorUid;
                                analysisModel.MapStructuralElem1D.Add(cyurId, listBolts);

                                IList<int> cbushIds;
                                // MapConnectorElement collects, for each bolt UniqueId, the keys
                                // of all its pair segments, creating the list the first time the
                                // bolt is seen.
                                if (!analysisModel.MapConnectorElement.TryGetValue(bolt.UniqueId, out cbushIds))
                                {
                                    cbushIds = new List<int>();

                                    analysisModel.MapConnectorElement.Add(bolt.UniqueId, cbushIds);
                                }
                                cbushIds.Add(cyurId);

                                if (this.meshSetup.AddBoreHoles)
                                {
                                    // The first side of a pair is the second side of the previous
                                    // pair, so only the first pair handles it. A steel side is
                                    // tied to the plate mesh by contact elements and an RBE3. A
                                    // timber side is stored in boltLinks for later linking to its
                                    // beam.
                                    if (first)
                                    {
                                        if (partFirst.Material is CI.StructModel.Libraries.Material.IMatSteel)
                                        {
                                            int propId1 = this.ReconnectSlottedProperty(analysisModel, bolt, cb1, partFirst);
                                            this.AddSimpleContactElements(analysisModel, bolt.UniqueId, propId1, partFirst, this.internalContactPoints);
                                            this.SetBoltNodeLCS(analysisModel, cb1, partFirst, bolt);
                                            IList<AnalysisModel.Node> contactNodes1 = this.GetContactNodes(bolt.UniqueId, partFirst, this.internalContactPoints);
                                            this.CoonectPointToMeshUnitRBE3(cb1, contactNodes1, linkedFirst, false, false, analysisModel);
                                        }
                                        else
                                        {
                                            this.AddBoltLiks(boltLinks, partFirst, cb1);
                                        }
                                    }

                                    // The second side is handled for every pair, in the same way
                                    // as the first side above.
                                    if (partSecond.Material is CI.StructModel.Libraries.Material.IMatSteel)
                                    {
                                        int propId2 = this.ReconnectSlottedProperty(analysisModel, bolt, cb2, partSecond);
                                        this.AddSimpleContactElements(analysisModel, bolt.UniqueId, propId2, partSecond, this.internalContactPoints);
                                        this.SetBoltNodeLCS(analysisModel, cb2, partSecond, bolt);
                                        IList<AnalysisModel.Node> contactNodes2 = this.GetContactNodes(bolt.UniqueId, partSecond, this.internalContactPoints);
                                        this.CoonectPointToMeshUnitRBE3(cb2, contactNodes2, linkedSecond, false, false, analysisModel);
                                    }
                                    else
                                    {
                                        this.AddBoltLiks(boltLinks, partSecond, cb2);
                                    }
                                }
                            }
                        }
                        // no more in bolt row
                        first = false;
                    }
                }
            }
            // Only runs when bore holes produced timber-side nodes, because boltLinks is filled
            // only in that branch.
            if (boltLinks.Any())
            {
                LinkToTimberBeam(analysisModel, connectionModel, boltLinks);
            }
        }

        /// <summary>
        /// Counts the steel parts in the grid.
        /// </summary>
        private int NumSteel(IBoltGrid grid, IConnectionModel connectionModel)
        {
            int numSteel = 0;
            for (int ipl = 0; ipl < grid.ConnectedParts.Count; ipl++)
            {
                if (grid.ConnectedParts[ipl].Plate.Material is CI.StructModel.Libraries.Material.IMatSteel)
                {
                    numSteel++;
                }
            }
            return numSteel;
        }

        /// <summary>
        /// For each timber beam whose first plate collected bolt nodes, joins those nodes to a
        /// centroid node and joins the centroid to the beam's reference points with beam elements
        /// and RBE2 links.
        /// </summary>
        private void LinkToTimberBeam(IAnalysisModel analysisModel, IConnectionModel connectionModel, IDictionary<IPlate, IList<AnalysisModel.Node>> boltLinks)
        {
            // Casts the model to AnalysisModelK2 here and below; its MapMaterials and
            // MapReferencePoints are read afterwards.
            IDictionary<CI.StructModel.Libraries.Material.IMaterial, int> mapMaterials = GetMappedMaterials(connectionModel);
            this.AddMaterialsContainer(analysisModel as AnalysisModelK2, mapMaterials.Keys);

            foreach (var item in connectionModel.Beams)
            {
                if (item.Value.IsTimberSection())
                {
                    IList<AnalysisModel.Node> bnds;
                    // Bolt nodes are looked up under the beam's first plate only.
                    var plate = item.Value.Plates.Values.FirstOrDefault();
                    if (boltLinks.TryGetValue(plate, out bnds) && bnds.Any())
                    {
                        // The centroid of all bolt nodes on the plate becomes the single node that
                        // carries the beam forces.
                        IPoint3D gravPoint = GravityCenter(bnds);
                        var anmCenter = this.AddAnalysisNode(gravPoint, analysisModel);
                        // The RBE3 spreads the centroid's translations and rotations over the bolt
                        // nodes. The springs add rotational stiffness between the centroid and
                        // each bolt node.
                        this.LinkTimberBolts(anmCenter, bnds, analysisModel);
                        this.LinkTimberBoltsRotation(anmCenter, bnds, item.Value, analysisModel);
                        // The rod property is built from the beam's own cross-section, so the
                        // connecting beam elements have the member's stiffness.
                        var rodPropGen = CreateRodsProperty(analysisModel, item.Value.CrossSection, (analysisModel as AnalysisModelK2).MapMaterials);
                        int rodID = this.AddPhysicalTypes1D(rodPropGen, analysisModel);
                        //Link timber beam with section eccentricity and analysis node
                        IDictionary<int, AnalysisModel.Node> refPoints = null;
                        // With no reference points recorded for the beam, the centroid and springs
                        // are still added, but no beam elements are created.
                        if ((analysisModel as AnalysisModelK2).MapReferencePoints.TryGetValue(item.Value.Id, out refPoints))
                        {
                            // A single reference point means only one end is linked. Key 0 selects
                            // the start of the last reference-line segment, and any other key
                            // selects its end.
                            if (refPoints.Count == 1)
                            {
                                if (refPoints.Keys.FirstOrDefault() == 0)
                                {
                                    var anm1 = this.AddAnalysisNode(item.Value.ReferenceLine.Segments.Last().StartPoint, analysisModel);
                                    //***BEAM CBEAM element definition
                                    var elems = this.CreateBeamElems(analysisModel, anmCenter, anm1, rodID);
                                    analysisModel.FemElements1D.AddRange(elems);
                                    analysisModel.MapStructuralElem1D.Add(AnalysisModelOperation.StructRodId(item.Value.Id), elems);

                                    //Link plate with section
                                    this.AddRbe2(refPoints.Values.FirstOrDefault().Id, anm1.Id, "123456", analysisModel);
                                }
                                else
                                {
                                    var anm2 = this.AddAnalysisNode(item.Value.ReferenceLine.Segments.Last().EndPoint, analysisModel);
                                    //***BEAM CBEAM element definition
                                    var elems = this.CreateBeamElems(analysisModel, anmCenter, anm2, rodID);
                                    analysisModel.FemElements1D.AddRange(elems);
                                    analysisModel.MapStructuralElem1D.Add(AnalysisModelOperation.StructRodId(item.Value.Id), elems);

                                    //Link plate with section
                                    this.AddRbe2(refPoints.Values.FirstOrDefault().Id, anm2.Id, "123456", analysisModel);
                                }
                            }
                            else
                            {
                                // Two or more reference points give beams from the start point to
                                // the centroid and from the centroid to the end point. The map
                                // must hold keys 0 and 1, because the dictionary indexer is used
                                // to read them.
                                var anm1 = this.AddAnalysisNode(item.Value.ReferenceLine.Segments.Last().StartPoint, analysisModel);
                                var anm2 = this.AddAnalysisNode(item.Value.ReferenceLine.Segments.Last().EndPoint, analysisModel);

                                //***BEAM CBEAM element definition
                                var elems1 = this.CreateBeamElems(analysisModel, anm1, anmCenter, rodID);
                                var elems2 = this.CreateBeamElems(analysisModel, anmCenter, anm2, rodID);
                                elems1.AddRange(elems2);
                                analysisModel.FemElements1D.AddRange(elems1);
                                analysisModel.MapStructuralElem1D.Add(AnalysisModelOperation.StructRodId(item.Value.Id), elems1);

                                //Link plate with section
                                this.AddRbe2(refPoints[0].Id, anm1.Id, "123456", analysisModel);
                                this.AddRbe2(refPoints[1].Id, anm2.Id, "123456", analysisModel);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a list with exactly one beam element from begNode to endNode, because the node
        /// list always holds just these two nodes.
        /// </summary>
        public IList<IFemElement1D> CreateBeamElems(IAnalysisModel analysisModel, AnalysisModel.Node begNode, AnalysisModel.Node endNode, int rodPropID)
        {
            IList<IFemElement1D> elemsBeam = new List<IFemElement1D>();
            var dist = GeomOperation.Distance(begNode, endNode);
            // The orientation vector is the Y axis of the LCS built from the two nodes. It is
            // copied to both the direction and the principal direction.
            var matrix = GeomOperation.GetLCSMatrix(begNode, endNode);
            IList<AnalysisModel.Node> anNodes = new List<AnalysisModel.Node>();
            anNodes.Add(begNode);
            anNodes.Add(endNode);

            for (int i = 0; i < anNodes.Count - 1; i++)
            {
                var elem = new FemElement1D(FemElement1DType.Beam);
                elem.IdBeginNode = anNodes[i].Id;
                elem.IdEndNode = anNodes[i + 1].Id;
                elem.Length = GeomOperation.Distance(anNodes[i], anNodes[i + 1]);
                elem.IdPhysicalType1D = rodPropID;
                elem.ID = this.lastElemen1DId++;
                elem.DirectionX = matrix.AxisY.DirectionX;
                elem.DirectionY = matrix.AxisY.DirectionY;
                elem.DirectionZ = matrix.AxisY.DirectionZ;
                elem.DirectionXPrinciple = elem.DirectionX;
                elem.DirectionYPrinciple = elem.DirectionY;
                elem.DirectionZPrinciple = elem.DirectionZ;
                elemsBeam.Add(elem);
            }
            return elemsBeam;
        }

        /// <summary>
        /// One RBE3 with the centroid as its reference node, coupling all six components, with
        /// weight 1 for every bolt node, so each bolt counts equally.
        /// </summary>
        private void LinkTimberBolts(AnalysisModel.Node anmCenter, IList<AnalysisModel.Node> nds, IAnalysisModel analysisModel)
        {
            IRbe3 timberRbe = new Rbe3();
            timberRbe.ID = this.lastElemen1DId++;
            timberRbe.GridNode = anmCenter.Id;
            timberRbe.ComponentNumbers = "123456";
            timberRbe.ShearContact = true;

            foreach (var item in nds)
            {
                timberRbe.AddWeight(item.Id, 1);
            }

            analysisModel.Rbes3.Add(timberRbe);
        }

        /// <summary>
        /// Adds three springs, on components 4, 5 and 6 (the rotations), between the centroid and
        /// each bolt node.
        /// </summary>
        private void LinkTimberBoltsRotation(AnalysisModel.Node anmCenter, IList<AnalysisModel.Node> nds, IConnectedBeam connectedBeam, IAnalysisModel analysisModel)
        {
            foreach (var item in nds)
            {
                // The stiffness is the same for every node: E of the first cross-section
                // component, times Iy, divided by the reference-line length. For example, E =
                // 12000, Iy = 5e7 and L = 2500 give K = 2.4e8.
                double E = connectedBeam.CrossSection.Components.Items.FirstOrDefault().Material.E;
                double I = connectedBeam.CrossSection.CssCharact.Iy;
                double L = GeomOperation.GetLength(connectedBeam.ReferenceLine);

                double K = E * I / L;

                this.AddSpring(analysisModel, anmCenter.Id, item.Id, K, 4);
                this.AddSpring(analysisModel, anmCenter.Id, item.Id, K, 5);
                this.AddSpring(analysisModel, anmCenter.Id, item.Id, K, 6);
            }
        }

        /// <summary>
        /// Arithmetic mean of the node coordinates. An empty list divides 0 by 0 and gives NaN; the
        /// only caller here passes a non-empty list.
        /// </summary>
        private IPoint3D GravityCenter(IList<AnalysisModel.Node> nds)
        {
            IPoint3D gravCenter = new Point3D();

            foreach (var item in nds)
            {
                gravCenter.X += item.X;
                gravCenter.Y += item.Y;
                gravCenter.Z += item.Z;
            }

            gravCenter.X = gravCenter.X / nds.Count;
            gravCenter.Y = gravCenter.Y / nds.Count;
            gravCenter.Z = gravCenter.Z / nds.Count;

            return gravCenter;
        }

        /// <summary>
        /// Appends the node to the plate's list, creating the list on first use and skipping a node
        /// the list already contains.
        /// </summary>
        private void AddBoltLiks(IDictionary<IPlate, IList<AnalysisModel.Node>> boltLinks, IPlate plate, AnalysisModel.Node bnd)
        {
            IList<AnalysisModel.Node> lst;
            if (boltLinks.TryGetValue(plate, out lst))
            {
                if (!lst.Contains(bnd))
                {
                    lst.Add(bnd);
                }
            }
            else
            {
                IList<AnalysisModel.Node> nds = new List<AnalysisModel.Node>() { bnd };
                boltLinks.Add(plate, nds);
            }
        }

        /// <summary>
        /// computes normal distance of given plate from left side od grid
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ipl"></param>
        /// <returns></returns>
        private double NormalDistance(IBoltGrid grid, int ipl)
        {
            // is steel - then z=0
            if (grid.ConnectedParts[ipl].Plate.Material is CI.StructModel.Libraries.Material.IMatSteel)
            {
                return 0;
            }
            // Returns the layer's offset from the middle of a total width. That width is the
            // thickness of the last timber part plus any outer steel parts. The steel thickness is
            // removed from the width and the rest is split evenly among the timber parts.
            double dist = 0;
            double width = 0;
            int cntTimberInGrid = 0;
            foreach (var item in grid.ConnectedParts)
            {
                if (item.Plate.Material is CI.StructModel.Libraries.Material.IMatTimber)
                {
                    cntTimberInGrid++;
                    // Width is overwritten, not summed, so only the last timber part's thickness
                    // counts.
                    width = item.Plate.Thickness;
                }
                else
                {
                    dist += item.Plate.Thickness;
                }
            }
            if (grid.ConnectedParts.First().Plate.Material is CI.StructModel.Libraries.Material.IMatSteel)
            {
                width += grid.ConnectedParts.First().Plate.Thickness;
            }
            if (grid.ConnectedParts.Last().Plate.Material is CI.StructModel.Libraries.Material.IMatSteel)
            {
                width += grid.ConnectedParts.Last().Plate.Thickness;
            }

            // Example: parts [steel 10, timber 100, steel 10] give width 120, dist 20 and gap 100,
            // so the timber offset is 10 + 50 - 60 = 0. Parts [timber 80, steel 8, timber 80] give
            // gap 36, with offsets -22 and +22.
            double gap = (width - dist) / cntTimberInGrid;
            IList<double> thickns = new List<double>();
            foreach (var item in grid.ConnectedParts)
            {
                if (item.Plate.Material is CI.StructModel.Libraries.Material.IMatTimber)
                {
                    thickns.Add(gap);
                }
                else
                {
                    thickns.Add(item.Plate.Thickness);
                }
            }

            double z = 0;
            for (int i = 0; i < ipl; i++)
            {
                z = z + thickns[i];
            }
            z = z + thickns[ipl] * 0.5;
            // Subtracting half the width measures the offset from the middle of the width.
            z = z - width * 0.5;
            return z;
        }

        /// <summary>
        /// Returns the grid's steel parts in their order in the grid.
        /// </summary>
        private IList<IConnectorGridPart> ConnectedSteelParts(IFastenerGrid grid)
        {
            IList<IConnectorGridPart> lst = new List<IConnectorGridPart>();
            foreach (var item in grid.ConnectedParts)
            {
                if (item.Plate.Material is CI.StructModel.Libraries.Material.IMatSteel)
                {
                    lst.Add(item);
                }
            }
            return lst;
        }

        /// <summary>
        /// Chooses the weld model: rigid-plate welds return early, and rod welds and plate welds
        /// each have their own rules.
        /// </summary>
        private void AddWeldElement(IWeld wld, IList<int> drivedPoints, IAnalysisModel analysisModel, bool internalWeld, IConnectionModel connectionModel)
        {
            // A weld on a plate with a rigid RBE2 is always modelled edge-to-surface on that RBE2,
            // whatever its type.
            var rbe2 = GetRigidPlateRbe2(connectionModel, wld);
            if (rbe2 != null)
            {
                SetWeldToRigidPlate_EdgeToSurface(wld, analysisModel, rbe2);
                return;
            }
            if (this.RodWelded(wld))
            {
                // For rod welds, the plastic element is used only when it is enabled in the mesh
                // setup and the weld type is not exactly Butt; otherwise MPCs are used.
                if (this.meshSetup.ApplyPlasticWeldElements && wld.WeldType != WeldTypeCode.Butt)
                {
                    AddWeldElementPlastic(wld, drivedPoints, analysisModel);
                }
                else
                {
                    AddRodElemetsWeldsMpcInside(analysisModel, wld);
                }
            }
            else
            {
                // Bevelled butt welds join edge to edge. Other butt welds and internal welds join
                // edge to surface. All remaining welds get plastic weld elements.
                if (wld.Placement == WeldLinePlacemet.Biseling && wld.WeldType.HasFlag(WeldTypeCode.Butt))
                {
                    this.AddWeldButtEdgeToEdge(wld, analysisModel);
                }
                else if ((wld.WeldType.HasFlag(WeldTypeCode.Butt) && !(wld.Placement == WeldLinePlacemet.Biseling)) || internalWeld)
                {
                    this.AddWeldButtEdgeToSurface(wld, drivedPoints, analysisModel);
                }
                else
                {
                    AddWeldElementPlastic(wld, drivedPoints, analysisModel);
                }
            }
        }
    }
}
