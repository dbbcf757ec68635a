/*
 * Builds the finite-element representation of anchor grids in a connection analysis model: anchor
 * nodes, bush and beam elements, plate contacts, contact elements around bore holes and RBE3 links
 * to the plate meshes. AddAnchors handles each anchor grid. A grid with one connected part goes
 * straight to AddAnchorToBlock. A grid with several parts first runs AddAnchorElements, which
 * chains bush elements through each adjacent plate pair and then passes the nodes on the last
 * plate to AddAnchorToBlock, so the block-side elements start at those nodes. AddAnchorToBlock
 * chooses the gap or no-gap variant through GapAvailable. The methods advance shared counters such
 * as lastPropertyId and lastElemen1DId, and they key the model's maps by connector UniqueId, so
 * the order of calls decides which ids are assigned.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.BasicTypes;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using CI.Geometry2D;
using AnalysisModel;
using CI.StructModel.Libraries.CrossSection;
using AnalysisModelCreatorConnection;
using Sentry;
using PrideZa.Diagnostics;
using CI.StructModel.CodeEditions;
using SyneLin.ConnectionCalculator;

using MathNet.Numerics;


namespace AnalysisModelCreator
{
    /// <summary>
    /// Class providing analysis methods
    /// </summary>  
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        int maxNodeId = 0;

        HashSet<Node> supportedPointsFullFix;
        HashSet<Node> supportedPointsFreeX;
        HashSet<Node> supportedPointsFreeZ;
        HashSet<Node> supportedPointsFixRxRyRz;
        HashSet<Node> supportedPointsFixZRxRy;
        HashSet<Node> supportedPointsFixYRxRz;
        HashSet<Node> supportedPointsAll;

        IList<int> drivedPoints;
        IList<int> drivedPointsRbe3;
        IList<int> drivedPointsRbe2;

        /// <summary>
        /// for creating RBE3 elmenents
        /// </summary>
        IDictionary<int, IList<int>> mpcDepencines;
        IDictionary<IRegion3D, IDictionary<WelmeVan.RefinePoint, IList<IPoint3D>>> plateHoleShearElements;
        IDictionary<int, Matrix44> nodeLcss;
        /// <summary>
        /// reference points for beams
        /// </summary>
        IDictionary<Node, IConnectedBeam> refPointBeams;
        IDictionary<int, double> platesElemSize;
        ICodeBridge codeBridge;
        /// <summary>
        /// Here we store material of the greatest plates tied to the dissipative zones
        /// </summary>
        IDictionary<int, Tuple<CI.StructModel.Libraries.Material.IMaterial, DissipativeZoneSetting>> listCapacityMat;

        IConnectionModel connectionModel;

        IDictionary<int, CI.StructModel.Libraries.Material.IMaterial> mapMaterialsAdp;

        IDictionary<int, MaterialIso> mapMaterialsWld;

        IDictionary<IMaterialNonlinearity, CI.StructModel.Libraries.Material.IMatSteel> mapMatNelWithMatSteel;

        IDictionary<int, Rbe2> mapRigidPlateBeamWithRbe2;

        /// <summary>
        /// When set, AddAnchorToBlockNoGap places each concrete block node at a local Z of 0.001 in
        /// the base-plate-origin frame, instead of below the plate by thickness plus half the
        /// anchor diameter.
        /// </summary>
        bool tensionCancelled;

        /// <summary>
        /// Refreshed by SetLastConnectorUid at the start of AddAnchorElements and
        /// AddAnchorToBlockGap, and added to an anchor's UniqueId to build extra keys in
        /// MapStructuralElem1D and MapConnectorElement. For example, with UniqueId 7 and a value of
        /// 100, plate pair i = 1 uses 7 + 2*100 = 207.
        /// </summary>
        int lastConnectorUid;

        IDictionary<int, IList<Tuple<Node, Node>>> weldPairedRbe3RefPoints;

        List<Node> pairedRbe3RefPoints1;

        List<Node> pairedRbe3RefPoints2;
        private readonly SyneLin.ConnectionCalculator.FireDesign.IFireDesignService fireDesignService;
        private readonly PrideZa.ConnectionBasicTypes.SharedSettings.ISteelSettingsProvider steelSettingsProvider;
        private readonly CI.StructModel.CodeEditions.ICodeEditionData codeEditionData;
        IDictionary<IPlate, double> mapCalculatedFdPlatesTempr;
        IList<IFemElement1D> eigbIgnoreList;

        /// <summary>
        /// Plates used for rigid body bolts
        /// </summary>
        protected IList<IPlate> rigidBoltPlates;

        #region Anchors
        /// <summary>
        /// Each anchor grid is processed by the number of its connected parts. With one part, the
        /// anchors run only from the base plate into the block. With more parts, AddAnchorElements
        /// first links the stacked plates and then calls AddAnchorToBlock itself.
        /// </summary>
        private void AddAnchors(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // add anchors and contacts to the block
            var grids = connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>();
            foreach (var grid in grids)
            {
                if (grid.ConnectedParts.Count == 1)
                {
                    // A null node map makes AddAnchorToBlock create a new node for every anchor
                    // and treat the base plate side as the connector side.
                    AddAnchorToBlock(grid, analysisModel, null);
                }
                else
                {
                    AddAnchorElements(grid, analysisModel);
                }
            }
        }

        /// <summary>
        /// It create the anchor bolts, which are not connected to the concrete block
        /// </summary>
        private void AddAnchorElements(IAnchorGrid grid, IAnalysisModel analysisModel)
        {
            // Must run before the ids at the element loop are formed, because they are offsets of
            // lastConnectorUid.
            SetLastConnectorUid(connectionModel);

            // create the anchor bolts for one grid
            IList<IConnector> fasteners = grid.Fasteners;
            bool isTension = false;
            // boltNodesPlate collects the nodes created on the second plate of the current pair,
            // keyed by anchor UniqueId. At the start of each pair with fasteners it becomes
            // boltNodes, so the shared plate reuses one node per anchor.
            IDictionary<int, Node> boltNodesPlate = new Dictionary<int, Node>(fasteners.Count);
            IDictionary<int, Node> boltNodes = new Dictionary<int, Node>(fasteners.Count);

            bool insertContactFirst = true;
            // Iterates over adjacent part pairs. With parts A, B and C, i = 0 pairs A with B and i
            // = 1 pairs B with C. With two parts there is a single pass, and it is both the first
            // and the last pair.
            for (int i = 0; i < grid.ConnectedParts.Count - 1; i++)
            {
                // Only the first pair marks its first plate as the connector side, and only the
                // last pair can mark its second plate, depending on GapAvailable.
                bool connectorSideFirst = i == 0;
                bool connectorSideSecond = false;
                if (i == grid.ConnectedParts.Count - 2)
                {
                    // only the last part can have a gap
                    connectorSideSecond = GapAvailable(grid);
                }

                IPlate plate1 = grid.ConnectedParts[i].Plate;
                IPlate plate2 = grid.ConnectedParts[i + 1].Plate;
                double t = 0;
                double fu = 0;
                double fu1 = AnalysisModelCreatorOperations.GetMaterialFu(plate1.Material, plate1.Thickness);
                double fu2 = AnalysisModelCreatorOperations.GetMaterialFu(plate2.Material, plate2.Thickness);
                double ft1 = fu1 * plate1.Thickness;
                double ft2 = fu2 * plate2.Thickness;

                // the strength of weakes plate
                if (ft1 < ft2)
                {
                    t = plate1.Thickness;
                    fu = fu1;
                }
                else
                {
                    t = plate2.Thickness;
                    fu = fu2;
                }

                // The contact is added once per plate pair, even when the grid has no fasteners.
                if (!ContainsContact(analysisModel, plate1, plate2))
                { 
                    AddContact(analysisModel, plate1, plate2);
                }

                // Without fasteners, no nodes or bushes are created and boltNodesPlate stays
                // empty, so AddAnchorToBlock later creates fresh anchor nodes.
                if (fasteners.Any())
                {
                    IDictionary<Node, double> bolts1 = new Dictionary<Node, double>(fasteners.Count);
                    IDictionary<Node, double> bolts2 = new Dictionary<Node, double>(fasteners.Count);

                    // One bush property per plate pair is built from the first fastener and the
                    // weaker plate's thickness and fu. Every anchor of the pair shares it through
                    // prop.ID.
                    IPBush20 prop = CreateAnchorProperty(lastPropertyId, fasteners[0], grid, true, t, fu, analysisModel.MeshSetupData.DecreasingFtrd);
                    UpdateMaterialProperty(prop, fasteners[0]);
                    analysisModel.PBushs20.Add(prop);
                    lastPropertyId++;

                    // The nodes created on plate2 in the previous pair become the lookup for
                    // plate1 now. On the first pair the map is empty, so every plate1 node is new.
                    boltNodes = boltNodesPlate;
                    boltNodesPlate = new Dictionary<int, Node>(fasteners.Count);

                    Matrix44 lcs = grid.LCS as Matrix44;

                    foreach (IConnector anchor in fasteners)
                    {
                        // create intersection points for both plates
                        Point p = anchor.PositionInGrid.InGridPlane();
                        // The anchor's position in the grid plane is taken to global coordinates.
                        // It is then projected onto each plate's plane by zeroing its local Z in
                        // that plate's LCS.
                        Point3D pcs = new Point3D(p.X, p.Y, 0);
                        IPoint3D pgcs = grid.LCS.TransformToGCS(pcs);
                        IPoint3D pGcs1 = new Point3D(pgcs.X, pgcs.Y, pgcs.Z);
                        IPoint3D pGcs2 = new Point3D(pgcs.X, pgcs.Y, pgcs.Z);

                        IPoint3D p1lcs = plate1.LCS.TransformToLCS(pGcs1);
                        p1lcs.Z = 0;
                        pGcs1 = plate1.LCS.TransformToGCS(p1lcs);

                        IPoint3D p2lcs = plate2.LCS.TransformToLCS(pGcs2);
                        p2lcs.Z = 0;
                        IPoint3D pGcs2a = plate2.LCS.TransformToGCS(p2lcs);

                        double r = anchor.Properties.ConnectorContactDiameter * 0.5;

                        Node anchor1Node = null;
                        // A node already placed on this plate by the previous pair is reused,
                        // which keeps the bush chain continuous from plate to plate.
                        if (!boltNodes.TryGetValue(anchor.UniqueId, out anchor1Node))
                        {
                            anchor1Node = AddAnalysisNode(pGcs1, analysisModel);
                        }
                        bolts1.Add(anchor1Node, r);

                        Node anchor2Node = AddAnalysisNode(pGcs2a, analysisModel);
                        bolts2.Add(anchor2Node, r);

                        // mapping for bolt
                        boltNodesPlate.Add(anchor.UniqueId, anchor2Node);

                        IFemElement1D bushElement = new CBush();
                        bushElement.IdBeginNode = anchor1Node.Id;
                        bushElement.IdEndNode = anchor2Node.Id;
                        bushElement.ID = lastElemen1DId++;
                        // The bush orientation vector is the grid LCS Y axis.
                        bushElement.DirectionX = lcs.AxisY.DirectionX;
                        bushElement.DirectionY = lcs.AxisY.DirectionY;
                        bushElement.DirectionZ = lcs.AxisY.DirectionZ;

                        bushElement.IdPhysicalType1D = prop.ID;
                        bushElement.Length = GeomOperation.Distance(anchor1Node, anchor2Node);

                        AnalysisModelOperation.SetPrincipleDirrection(bushElement, null, null, false);
                        analysisModel.CBushs.Add(bushElement);

                        IList<IFemElement1D> elements = new List<IFemElement1D>(1);
                        elements.Add(bushElement);

                        // Per-pair key: i = 0 gives UniqueId + lastConnectorUid, and i = 1 gives
                        // UniqueId + 2*lastConnectorUid.
                        int id = anchor.UniqueId + (i + 1) * lastConnectorUid;
                        analysisModel.MapStructuralElem1D.Add(id, elements);

                        IList<int> connectorElements;
                        // MapConnectorElement gathers, per anchor, every key under which its
                        // elements are stored in MapStructuralElem1D.
                        if (!analysisModel.MapConnectorElement.TryGetValue(anchor.UniqueId, out connectorElements))
                        {
                            connectorElements = new List<int>();
                            analysisModel.MapConnectorElement.Add(anchor.UniqueId, connectorElements);
                        }
                        connectorElements.Add(id);

                        if (meshSetup.AddBoreHoles && !isTension)
                        {
                            // insertContactFirst is true only for the first pair that has
                            // fasteners. The first plate's contact elements and RBE3 are therefore
                            // built once, and each later pair's plate1 is the plate2 already
                            // handled by the previous pair.
                            if (insertContactFirst)
                            {
                                int chyba = ReconnectSlottedProperty(analysisModel, anchor, anchor1Node, plate1);
                                AddSimpleContactElements(analysisModel, anchor.UniqueId, chyba, plate1, internalContactPoints);
                                SetBoltNodeLCS(analysisModel, anchor1Node, plate1, anchor);
                                IList<Node> nds = GetContactNodes(anchor.UniqueId, plate1, internalContactPoints);

                                ISlottedHoleProperties hole = anchor.GetSlottedHoleByPlateId(plate1.UniqueId);

                                CoonectPointToMeshUnitRBE3(anchor1Node, nds, connectorSideFirst, hole.IsSlottedHole(), isTension, analysisModel);
                            }
                            int nuda = ReconnectSlottedProperty(analysisModel, anchor, anchor2Node, plate2);
                            AddSimpleContactElements(analysisModel, anchor.UniqueId, nuda, plate2, internalContactPoints);
                            SetBoltNodeLCS(analysisModel, anchor2Node, plate2, anchor);


                            var contactNodes2 = GetContactNodes(anchor.UniqueId, plate2, internalContactPoints);
                            ISlottedHoleProperties gapHole = anchor.GetSlottedHoleByPlateId(plate2.UniqueId);

                            CoonectPointToMeshUnitRBE3(anchor2Node, contactNodes2, connectorSideSecond, gapHole.IsSlottedHole(), isTension, analysisModel);
                        }
                    }

                    // Without bore holes, each plate's anchor nodes are tied to its mesh as a
                    // group through CoonectPointToMeshRBE3, using the half contact diameter
                    // recorded for each node.
                    if (!meshSetup.AddBoreHoles | isTension)
                    {
                        CoonectPointToMeshRBE3(bolts1, plate1, connectorSideFirst, BoltShearType.ShearLoadFromConnectedPart, analysisModel, false);
                        CoonectPointToMeshRBE3(bolts2, plate2, connectorSideSecond, BoltShearType.ShearLoadFromConnectedPart, analysisModel, false);
                    }
                    insertContactFirst = false;
                }
            }

            // add anchors without concrete block
            AddAnchorToBlock(grid, analysisModel, boltNodesPlate);
        }

        /// <summary>
        /// It creates the concrete block and bolts and MESH
        /// </summary>
        private void AddAnchorToBlock(IAnchorGrid grid, IAnalysisModel analysisModel, IDictionary<int, Node> boltNodesPlate)
        {
            if (GapAvailable(grid))
            {
                AddAnchorToBlockGap(grid, analysisModel, boltNodesPlate);
            }
            else
            {
                AddAnchorToBlockNoGap(grid, analysisModel, boltNodesPlate);
            }
        }

        /// <summary>
        /// Builds one bush per anchor from its plate node to a concrete node under the base plate,
        /// ties the plate nodes to the base plate mesh and records the concrete node ids per base
        /// plate. Nothing is created when the grid has no fasteners or no concrete block.
        /// </summary>
        private void AddAnchorToBlockNoGap(IAnchorGrid grid, IAnalysisModel analysisModel, IDictionary<int, Node> boltNodesPlate)
        {
            // create the anchor bolts for one grid
            IList<IConnector> fasteners = grid.Fasteners;
            if (fasteners.Any())
            {
                IPlate bp = AnalysisModelCreatorOperations.AnchorBasePlate(grid);

                // gap is 0 in this variant, so the block node offset depends only on plate
                // thickness and anchor diameter.
                bool shearTransferByContact = false;
                double gap = 0;
                if (grid.ConcreteBlock != null)
                {
                    // The shear transfer setting is passed into the bush property as its contact
                    // flag.
                    if (grid.ShearForceTransfer == ShearForceTransferMethods.BasePlateContactAndConcreteBlock)
                    {
                        shearTransferByContact = true;
                    }

                    // For headed studs or reinforcement anchors, the connection radius uses
                    // Diameter instead of ConnectorContactDiameter, and the bore-hole contact
                    // branch is skipped.
                    bool isHeadedStud = SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsHeadedStudOrReinforcementAnchor(grid.AnchorTypeData);

                    IDictionary<Node, double> bolts = new Dictionary<Node, double>(fasteners.Count);
                    HashSet<Node> blockNodes = new HashSet<Node>(fasteners.Count);
                    int propId = 0;

                    double fu = AnalysisModelCreatorOperations.GetMaterialFu(bp.Material, bp.Thickness);
                    IPBush20 prop = CreateAnchorProperty(lastPropertyId, fasteners[0], grid, shearTransferByContact, bp.Thickness, fu, analysisModel.MeshSetupData.DecreasingFtrd);
                    UpdateMaterialProperty(prop, fasteners[0]);
                    analysisModel.PBushs20.Add(prop);
                    lastPropertyId++;
                    propId = prop.ID;

                    // A copy of the grid LCS is moved to the base plate origin, so the local Z set
                    // for block nodes is measured from the base plate.
                    Matrix44 lcs = new Matrix44(grid.LCS);
                    lcs.Origin = bp.LCS.Origin;

                    foreach (IConnector anchor in fasteners)
                    {
                        Point p = anchor.PositionInGrid.InGridPlane();
                        Point3D pcs = new Point3D(p.X, p.Y, 0);
                        IPoint3D pgcs = grid.LCS.TransformToGCS(pcs);
                        IPoint3D pGcs = new Point3D(pgcs.X, pgcs.Y, pgcs.Z);

                        double r = anchor.Properties.ConnectorContactDiameter * 0.5;
                        if (isHeadedStud)
                            r = anchor.Properties.Diameter * 0.5;

                        Node anchorNode = null;
                        // A node from the plate chain is reused when given. Otherwise a new node
                        // is placed at the anchor position.
                        if (boltNodesPlate == null)
                        {
                            anchorNode = AddAnalysisNode(pGcs, analysisModel);
                            bolts.Add(anchorNode, r);
                        }
                        else
                        {
                            if (!boltNodesPlate.TryGetValue(anchor.UniqueId, out anchorNode))
                            {
                                anchorNode = AddAnalysisNode(pGcs, analysisModel);
                            }
                            bolts.Add(anchorNode, r);
                        }

                        // create concrete nodes
                        IPoint3D pBlock = lcs.TransformToLCS(pGcs);
                        // For example, a thickness of 20, a gap of 0 and a diameter of 16 give a
                        // local Z of 20 + 0 + 8 = 28.
                        pBlock.Z = bp.Thickness + gap + anchor.Properties.Diameter * 0.5;
                        if (tensionCancelled)
                        {
                            pBlock.Z = 0.001;
                        }
                        // create bolt concrete node
                        pBlock = lcs.TransformToGCS(pBlock);
                        Node blockNode = AddAnalysisNode(pBlock, analysisModel);

                        blockNodes.Add(blockNode);

                        // create bars
                        IFemElement1D elementConcrete = AddBoltFemElementBush(0.5, anchorNode, blockNode, lcs, propId, analysisModel);

                        IList<IFemElement1D> elements = new List<IFemElement1D>(1);
                        elements.Add(elementConcrete);
                        // In this variant the anchor's single bush is stored under its plain
                        // UniqueId.
                        analysisModel.MapStructuralElem1D.Add(anchor.UniqueId, elements);

                        IList<int> connectorElements;
                        if (!analysisModel.MapConnectorElement.TryGetValue(anchor.UniqueId, out connectorElements))
                        {
                            connectorElements = new List<int>();
                            analysisModel.MapConnectorElement.Add(anchor.UniqueId, connectorElements);
                        }
                        connectorElements.Add(anchor.UniqueId);

                        if (meshSetup.AddBoreHoles && !isHeadedStud)
                        {
                            int chyba = ReconnectSlottedProperty(analysisModel, anchor, anchorNode, bp);
                            AddSimpleContactElements(analysisModel, anchor.UniqueId, chyba, bp, internalContactPoints);
                            SetBoltNodeLCS(analysisModel, anchorNode, bp, null);

                            ISlottedHoleProperties hole = anchor.GetSlottedHoleByPlateId(bp.UniqueId);
                            // Only slotted holes also get a unit RBE3 from the anchor node to the
                            // contact nodes here.
                            if (hole.IsSlottedHole())
                            {
                                var nds = GetContactNodes(anchor.UniqueId, bp, internalContactPoints);
                                CoonectPointToMeshUnitRBE3(anchorNode, nds, true, true, false, analysisModel);
                            }
                        }
                    }

                    // connectorSide is true only when the anchor nodes were created here rather
                    // than taken from a plate chain.
                    bool connectorSide = boltNodesPlate == null;
                    CoonectPointToMeshRBE3(bolts, bp, connectorSide, BoltShearType.ShearLoadFromConnectedPart, analysisModel, isHeadedStud);

                    HashSet<int> nodeIds = new HashSet<int>(blockNodes.Count);
                    foreach (Node node in blockNodes)
                    {
                        nodeIds.Add(node.Id);
                    }

                    // Block node ids are merged into the set kept for the base plate's UniqueId,
                    // so grids sharing one base plate accumulate into one set.
                    HashSet<int> bpNodes;
                    if (analysisModel.MapBasePlateAnchorNodeIds.TryGetValue(bp.UniqueId, out bpNodes))
                    {
                        foreach (int n in nodeIds)
                        {
                            if (!bpNodes.Contains(n))
                            {
                                bpNodes.Add(n);
                            }
                        }
                    }
                    else
                    {
                        analysisModel.MapBasePlateAnchorNodeIds.Add(bp.UniqueId, nodeIds);
                    }
                }
            }
        }

        /// <summary>
        /// Splits each anchor into three segments: a bush from the plate node, a linear beam, and a
        /// bush into the concrete node. It then ties the plate nodes to the base plate mesh and
        /// records the concrete node ids per base plate.
        /// </summary>
        private void AddAnchorToBlockGap(IAnchorGrid grid, IAnalysisModel analysisModel, IDictionary<int, Node> boltNodesPlate)
        {
            // create the anchor bolts for one grid
            IList<IConnector> fasteners = grid.Fasteners;

            SetLastConnectorUid(connectionModel);

            if (fasteners.Any())
            {
                IPlate bp = AnalysisModelCreatorOperations.AnchorBasePlate(grid);

                // gap takes the base plate contact thickness only when shear goes through the base
                // plate contact and the concrete block, and the contact is of the concrete or base
                // plate type. Otherwise it is 0.
                double gap = 0;
                if (grid.ConcreteBlock != null)
                {
                    if (grid.ShearForceTransfer == ShearForceTransferMethods.BasePlateContactAndConcreteBlock && grid.BasePlateContact != null)
                    {
                        if (grid.BasePlateContact.Type == BasePlateContactType.ConcreteContact || grid.BasePlateContact.Type == BasePlateContactType.BasePlateContact)
                        {
                            gap = grid.BasePlateContact.Thickness;
                        }
                    }

                    IDictionary<Node, double> bolts = new Dictionary<Node, double>(fasteners.Count);
                    HashSet<Node> blockNodes = new HashSet<Node>(fasteners.Count);

                    double fu = AnalysisModelCreatorOperations.GetMaterialFu(bp.Material, bp.Thickness);
                    // One gap-type bush property, built from the first fastener and the base
                    // plate, is shared by both bush segments of every anchor.
                    IPBush21 prop = CreateAnchorPropGap(lastPropertyId, fasteners[0], grid, true, bp.Thickness, fu, analysisModel.MeshSetupData.DecreasingFtrd);
                    analysisModel.PBushs21.Add(prop);
                    lastPropertyId++;

                    // A linear beam property for the middle segment is added to the model's 1D
                    // physical types.
                    PhysicalType1D p1dG = CreateConnectorPropBeamLinear(fasteners[0], analysisModel);
                    (analysisModel as AnalysisModelK2).PhysicalTypes1D.Add(p1dG);

                    Matrix44 lcs = new Matrix44(grid.LCS);
                    lcs.Origin = bp.LCS.Origin;

                    foreach (IConnector anchor in fasteners)
                    {
                        // create intersection points for both plates
                        Point p = anchor.PositionInGrid.InGridPlane();
                        Point3D pcs = new Point3D(p.X, p.Y, 0);
                        IPoint3D pgcs = grid.LCS.TransformToGCS(pcs);
                        IPoint3D pGcs = new Point3D(pgcs.X, pgcs.Y, pgcs.Z);

                        double r = anchor.Properties.ConnectorContactDiameter * 0.5;

                        Node anchorNode = null;
                        if (boltNodesPlate == null)
                        {
                            anchorNode = AddAnalysisNode(pGcs, analysisModel);
                            bolts.Add(anchorNode, r);
                        }
                        else
                        {
                            if (!boltNodesPlate.TryGetValue(anchor.UniqueId, out anchorNode))
                            {
                                anchorNode = AddAnalysisNode(pGcs, analysisModel);
                            }
                            bolts.Add(anchorNode, r);
                        }

                        // create concrete nodes
                        IPoint3D pBlock = lcs.TransformToLCS(pGcs);
                        // For example, a thickness of 20, a gap of 5 and a diameter of 16 give a
                        // local Z of 10 + 5 + 8 = 23.
                        pBlock.Z = bp.Thickness * 0.5 + gap + anchor.Properties.Diameter * 0.5;
                        // create bolt concrete node
                        pBlock = lcs.TransformToGCS(pBlock);
                        Node blockNode = AddAnalysisNode(pBlock, analysisModel);

                        // Intermediate nodes sit at 10% and 90% of the way from the anchor node to
                        // the block node. With anchor Z 0 and block Z 23 along the line, they fall
                        // at 2.3 and 20.7.
                        double inter1 = 0.1;
                        double inter2 = 0.9;

                        IPoint3D blockLinear1 = new Point3D(anchorNode.X + (blockNode.X - anchorNode.X) * inter1, anchorNode.Y + (blockNode.Y - anchorNode.Y) * inter1, anchorNode.Z + (blockNode.Z - anchorNode.Z) * inter1);
                        IPoint3D blockLinear2 = new Point3D(anchorNode.X + (blockNode.X - anchorNode.X) * inter2, anchorNode.Y + (blockNode.Y - anchorNode.Y) * inter2, anchorNode.Z + (blockNode.Z - anchorNode.Z) * inter2);

                        Node blockNodeLinear1 = AddAnalysisNode(blockLinear1, analysisModel);
                        Node blockNodeLinear2 = AddAnalysisNode(blockLinear2, analysisModel);
                        blockNodes.Add(blockNode);

                        IFemElement1D plateBushElement = AddBoltFemElementBush(0, anchorNode, blockNodeLinear1, lcs, prop.ID, analysisModel);
                        IFemElement1D linearElement = AddBoltFemElement(blockNodeLinear1, blockNodeLinear2, lcs, p1dG.ID, analysisModel);

                        // The concrete-side bush is stored under the anchor's UniqueId. The
                        // plate-side bush is stored under UniqueId + lastConnectorUid.
                        IFemElement1D elementConcrete = AddBoltFemElementBush(1, blockNodeLinear2, blockNode, lcs, prop.ID, analysisModel);

                        IList<IFemElement1D> elements = new List<IFemElement1D>();
                        elements.Add(elementConcrete);
                        analysisModel.MapStructuralElem1D.Add(anchor.UniqueId, elements);
                        IList<IFemElement1D> mapElements = null;

                        int id = anchor.UniqueId + lastConnectorUid;

                        // That key equals the one AddAnchorElements uses for its first plate pair
                        // (i = 0), so when the chain exists the plate bush joins that pair's list
                        // instead of creating a new entry.
                        if(analysisModel.MapStructuralElem1D.TryGetValue(id, out mapElements))
                        {
                            mapElements.Add(plateBushElement);
                        }
                        else
                        {
                            IList<IFemElement1D> newmapElements = new List<IFemElement1D>();
                            newmapElements.Add(plateBushElement);
                            analysisModel.MapStructuralElem1D.Add(id, newmapElements);
                        }

                        IList<int> connectorElements;
                        if (!analysisModel.MapConnectorElement.TryGetValue(anchor.UniqueId, out connectorElements))
                        {
                            connectorElements = new List<int>();
                            analysisModel.MapConnectorElement.Add(anchor.UniqueId, connectorElements);
                        }
                        // Both keys are added only if absent, because a chained anchor may already
                        // list the pair key.
                        if (!connectorElements.Contains(anchor.UniqueId))
                        {
                            connectorElements.Add(anchor.UniqueId);
                        }
                        if (!connectorElements.Contains(id))
                        {
                            connectorElements.Add(id);
                        }

                        if (meshSetup.AddBoreHoles)
                        {
                            int chyba = ReconnectSlottedProperty(analysisModel, anchor, anchorNode, bp);
                            AddSimpleContactElements(analysisModel, anchor.UniqueId, chyba, bp, internalContactPoints);
                            SetBoltNodeLCS(analysisModel, anchorNode, bp, null);

                            ISlottedHoleProperties hole = anchor.GetSlottedHoleByPlateId(bp.UniqueId);
                            if (hole.IsSlottedHole())
                            {
                                var nds = GetContactNodes(anchor.UniqueId, bp, internalContactPoints);
                                CoonectPointToMeshUnitRBE3(anchorNode, nds, true, true, false, analysisModel);
                            }
                        }
                    }

                    // connectorSide is true only when this method created the anchor nodes itself.
                    bool connectorSide = boltNodesPlate == null;
                    CoonectPointToMeshRBE3(bolts, bp, connectorSide, BoltShearType.ShearLoadFromConnectedPart, analysisModel, false);

                    HashSet<int> nodeIds = new HashSet<int>(blockNodes.Count);
                    foreach (Node node in blockNodes)
                    {
                        nodeIds.Add(node.Id);
                    }

                    HashSet<int> bpNodes;
                    if (analysisModel.MapBasePlateAnchorNodeIds.TryGetValue(bp.UniqueId, out bpNodes))
                    {
                        foreach (int n in nodeIds)
                        {
                            if (!bpNodes.Contains(n))
                            {
                                bpNodes.Add(n);
                            }
                        }
                    }
                    else
                    {
                        analysisModel.MapBasePlateAnchorNodeIds.Add(bp.UniqueId, nodeIds);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Material of plates used for fix beams through plates
        /// </summary>
        private IList<int> matIdsForHss;

        /// <summary>
        /// Passed together with an anchor's UniqueId and a plate to AddSimpleContactElements and
        /// GetContactNodes when bore-hole contact elements are built.
        /// </summary>
        protected IDictionary<int, IDictionary<IPlate, IList<IList<IPoint3D>>>> internalContactPoints;

        /// <summary>
        /// Plate elemnt sizes read from region plate element sizes
        /// </summary>
        private IDictionary<int, double> plateRegionElementSizes;

        private Dictionary<int, Vector3D> mappedTranslationWelds;
    }
}
