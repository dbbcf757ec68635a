/*
 * Builds the finite-element pieces that model anchors and bolts in a connection analysis model.
 * Two property builders turn an anchor's diameter, material and plate data into bush stiffnesses
 * and limits. User-set general anchor values then replace the computed ones. Base plates get extra
 * nodes and springs, tied to their mesh nodes or anchor nodes by RBE2 constraints or the
 * CreatedRbes helper, to carry shear friction and anchor shear. AddBolts walks each bolt grid
 * plate by plate, creating contacts, bush properties and CBush elements, reusing nodes between
 * layers, and links each bolt end to the plate mesh. The id counters lastPropertyId,
 * lastElemen1DId and lastConnectorUid are shared across these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using SyneLin.Connections.Model;

using SyneLin.ConnectionCalculator;
using CI.DataModel;
using SyneLin.Connections.Data;
using Sentry.Protocol;
using AnalysisModelCreatorConnection;
using AnalysisModelCreatorConnection.GenericCalculators;
using SyneLin.ConnectionCalculator.Helpers;
using CI.StructModel.Libraries.CrossSection;
using System.Windows.Media.Media3D;

namespace AnalysisModelCreator
{
    using AnalysisModel;

    /// <summary>
    /// Class which extends existing AnalysisModelCreator class for connection needs
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Returns a PBush20 for one anchor. KT comes from E·A over a free length and KS from a
        /// helper or a tiny fraction of KT. The tension and shear limits come from the code bridge
        /// resistances. Custom general anchor values, when valid, replace the computed tension or
        /// shear group.
        /// </summary>
        private IPBush20 CreateAnchorProperty(int propertyId, IConnector connector, IAnchorGrid anchorGrid, bool anchorsInShear, double thp, double fup, double decreasingFtrd)
        {
            double areaGross = connector.Properties.ConnectorGrossArea;
            double areaTensile = connector.Properties.ConnectorTensileArea;
            double fu = connector.Properties.fu;
            double length;
            // Headed studs and reinforcement anchors use only diameter times the mesh factor.
            // Other anchors add half the nut, the plate thickness thp and the washer. Example: d
            // 0.02, factor 8, nut 0.016, thp 0.02, washer 0.004 gives 0.16 + 0.008 + 0.02 + 0.004
            // = 0.192.
            if (AnchorCalculatorHelper.IsHeadedStudOrReinforcementAnchor(anchorGrid.AnchorTypeData))
            {
                length = connector.Properties.Diameter * meshSetup.AnchorLengthForStiffness;
            }
            else
            {
                length = connector.Properties.Diameter * meshSetup.AnchorLengthForStiffness + connector.Properties.NutThickness * 0.5 + thp + connector.Properties.WasherThickness;
            }
            // A grout or shim layer between plate and concrete lengthens the free length by its
            // thickness. Other contact types, or no contact data, leave the length unchanged.
            if (anchorGrid.BasePlateContact != null)
            {
                if (anchorGrid.BasePlateContact.Type == BasePlateContactType.With_Grout || anchorGrid.BasePlateContact.Type == BasePlateContactType.With_Shim)
                {
                    length += anchorGrid.BasePlateContact.Thickness;
                }
            }

            // Keeps KT = E·A/length finite. Any computed length under 1 mm is replaced by 0.1.
            if (length < 0.001)
            {
                length = 0.1;
            }

            // When the connector reports no gross area, a 14 mm diameter and fu of 800e6 are
            // substituted so the stiffness and shear helpers get nonzero inputs.
            if (areaGross < 1e-8)
            {
                double diameter = 14e-3;
                areaGross = Math.PI * diameter * diameter;
                fu = 800e6;
            }

            double e = connector.Properties.E;
            IPBush20 prop = new PBush20();
            // Example: E 210e9, A 3.14e-4, length 0.192 gives 6.594e7 / 0.192, about 3.43e8.
            prop.KT = (e * areaGross) / length;
            // Unless anchorsInShear is set, KS stays at one thousandth of KT, so the anchor takes
            // almost no shear.
            prop.KS = prop.KT * 0.001;
            if (anchorsInShear)
            {
                double d = connector.Properties.Diameter;
                double eCB = anchorGrid.ConcreteBlock.Material.E;

                // The headed stud and reinforcement helper needs only diameter and concrete E. The
                // other helper also uses steel E, fu, the plate fup and thp.
                if (AnchorCalculatorHelper.IsHeadedStudOrReinforcementAnchor(anchorGrid.AnchorTypeData)) 
                {
                    prop.KS = AnalysisModelCreatorOperations.StiffnessAnchorShearHeadedStudAndReinforcement(d, eCB);
                }
                else
                {
                    prop.KS = AnalysisModelCreatorOperations.StiffnessAnchorShear(e, d, fu, fup, thp, eCB);
                }
            }

            double c1 = CalcBoltC1(connector);
            double c2 = CalcBoltC2(connector);
            // The same boltData, flagged as an anchor, feeds both the tension and the shear
            // resistance calls below.
            BoltData boltData = this.CreateBoltData(connector, anchorGrid, isAnchor: true, this.meshSetup.ApplyBetapBoltShearResistance);
            double FTRD = codeBridge.BoltTensionResistance(boltData, anchorGrid.ToSimpleConnectorGrid(), connector);
            this.AdaptBoltProp(prop, c1, c2, FTRD);
            // These two lines run after AdaptBoltProp, so they replace whatever it set: no
            // compression limit, and a compressive stiffness of 1e-5 times KT.
            prop.FLC = 0.0;
            prop.KTC = prop.KT * 1e-5;

            double FSRD = codeBridge.AnchorShearResistance(boltData, connector, anchorGrid.ToSimpleConnectorGrid());

            // The shear yield limit is FSRD scaled by Fyb/Fub. Example: FSRD 100 kN with 640/800
            // gives FLS 80 kN.
            prop.FLS = (FSRD * boltData.Fyb) / boltData.Fub;
            prop.ID = propertyId;

            // The shear curve is bilinear. It yields at usy = FLS/KS and ends at Uls = 3·usy, so
            // KSN = (FSRD − FLS)/(2·usy). Example: FLS 80 kN, KS 4e8 gives usy 2e-4, Uls 6e-4 and
            // KSN 20 kN / 4e-4 = 5e7.
            double usy = prop.FLS / prop.KS;
            prop.Uls = 3.0 * usy;
            prop.KSN = (FSRD - prop.FLS) / (prop.Uls - usy);

            // Tension and shear overrides are independent: each group is replaced only when its
            // own validity check passes. After a tension override, KTC is rebuilt from the new KT
            // to keep the 1e-5 ratio.
            if (GeneralAnchor.AreCustomPropertiesSpecified(connector.Properties.CustomProperties))
            {
                GeneralAnchor generalAnchor = new GeneralAnchor(connector.Properties.CustomProperties);
                if (generalAnchor.IsValidTension())
                {
                    // GENERAL ANCHOR SETTINGS - TENSION WAS SET BY USER
                    prop.KT = generalAnchor.KT;
                    prop.KTN = generalAnchor.KTN;
                    prop.FLT = generalAnchor.FLT;
                    prop.Ult = generalAnchor.ULT;
                    prop.KTC = prop.KT * 1e-5;
                }

                if (generalAnchor.IsValidShear())
                {
                    // GENERAL ANCHOR SETTINGS - SHEAR WAS SET BY USER
                    prop.KS = generalAnchor.KS;
                    prop.KSN = generalAnchor.KSN;
                    prop.FLS = generalAnchor.FLS;
                    prop.Uls = generalAnchor.ULS;
                }
            }

            return prop;
        }

        /// <summary>
        /// Returns a PBush21 for one anchor. It fills tension, shear, bending (KB, MLB, KBN, Ulb)
        /// and torsion (KTOR) entries from the rod geometry. The tension resistance comes from
        /// CalculatorGeneral with decreasingFtrd. The compression branch comes from a
        /// buckling-reduced compression resistance.
        /// </summary>
        private IPBush21 CreateAnchorPropGap(int propertyId, IConnector connector, IAnchorGrid grid, bool anchorsInShear, double thp, double fup, double decreasingFtrd)
        {
            double areaGross = connector.Properties.ConnectorGrossArea;
            double areaTensile = connector.Properties.ConnectorTensileArea;
            double fu = connector.Properties.fu;
            double fy = connector.Properties.fy;
            // Only a shim changes the length here. It becomes shim thickness plus half the
            // diameter plus half thp. Grout and other contacts keep diameter times the mesh
            // factor.
            double length = connector.Properties.Diameter * meshSetup.AnchorLengthForStiffness;

            if (grid.BasePlateContact != null)
            {
                if (grid.BasePlateContact.Type == BasePlateContactType.With_Shim)
                {
                    length = grid.BasePlateContact.Thickness + connector.Properties.Diameter * 0.5 + thp * 0.5;
                }
            }

            // Lb takes the free length so the buckling coefficient computed further down uses it.
            BoltData boltData = CreateBoltData(connector, grid, isAnchor: true, meshSetup.ApplyBetapBoltShearResistance);
            boltData.Lb = length;

            // 32/37 is expected ratio of rod at the middle -> 37 = area of outer circle (used in eurocode), 32 = area od inner part (circle where the contact dimeter of bolt in nut is (DT +D))/2
            double reducedArea = areaTensile * (32d / 37d);

            // poisson, may be calculated from E and G 
            double v = 0.3;

            // Strain ratio, common value for steel between 0.1 and 0.13 (CRC Handbook of Chemistry and Physics)
            double SR = 0.1;
            double e = connector.Properties.E;
            double diameterReduced = GenericCalculatorCommon.GetConnectorDiameterReducedByThread(areaTensile);
            // Isotropic relation G = E/(2(1+v)). With v 0.3 this is E/2.6, e.g. 210e9 gives about
            // 80.8e9.
            double g = e / (2 * (1 + v));
            double momentOfInertia = GenericCalculatorCommon.GetConnectorMomentOfInertia(diameterReduced);
            // The polar moment of the round section is twice its second moment.
            double ipTorsion = momentOfInertia * 2;
            double deformation = connector.Properties.Elongation; // [1] ;
            double mrd = codeBridge.MrdAnchor(diameterReduced, connector);

            double deformationYield = 0.001;
            IPBush21 prop = new PBush21();

            // Approximate calculation according to eurocode 3, disregarding anchorage plate, assumes e = 0.5d+1/6d  
            prop.KT = (e * areaTensile) / (SR * length);
            prop.KS = (g * reducedArea) / (0.5 * length);
            prop.KB = (e * momentOfInertia) / (SR * length);
            prop.KTOR = (g * ipTorsion) / (0.5 * length);

            // real properties from other calculation
            double c1 = CalcBoltC1(connector);
            double c2 = CalcBoltC2(connector);

            // The tension resistance uses k2 0.9, the tensile area, the mesh safety factor and
            // decreasingFtrd, and is handed to AdaptBoltProp.
            double FTRD = CalculatorGeneral.BoltTensionResistance(0.9 /*k2*/, fu, areaTensile, meshSetup.SafeFactor, decreasingFtrd);

            this.AdaptBoltProp(prop, c1, c2, FTRD);

            // The ultimate bending rotation comes from elongation: 2·elongation·(SR·L)/dRed.
            // Example: elongation 0.1, L 0.16, dRed 0.0177 gives 2·0.1·0.016/0.0177, about 0.18.
            prop.Ulb = (2 * deformation * (SR * length)) / diameterReduced;
            // Bending yields at 90% of mrd. KBN is the slope from the yield rotation MLB/KB up to
            // mrd at Ulb.
            prop.MLB = 0.9 * mrd;
            double ulb = prop.MLB / prop.KB;

            prop.KBN = (mrd - prop.MLB) / (prop.Ulb - ulb); // stiffness after yield before to rambuanrong
            // This reads Ult as AdaptBoltProp left it, so it must stay after that call.
            prop.Ulc = prop.Ult; // plastic deformation when bending moment failure, same for tension and compression
            double kSigN = CalculatorGeneral.CalculateBucklingCoeff(boltData);
            // The buckling coefficient reads boltData, including the Lb assigned above.
            double compressionResistance = CalculatorGeneral.CompressionResistance(fy, areaTensile, kSigN, meshSetup.SafeFactor);

            // rough estimation of FLC
            if (compressionResistance - prop.FLT > prop.Ulc * prop.KT * deformationYield - prop.FLT * deformationYield)
            {
                prop.FLC = prop.FLT;
            }
            else
            {
                prop.FLC = compressionResistance - (prop.Ulc * prop.KT * deformationYield) / 1.0 - deformationYield;
            }

            // for compression
            prop.KTC = (compressionResistance - prop.FLC) / (prop.Ulc - prop.FLC / prop.KT);
            // for shear
            prop.FLS = fu * areaTensile;

            // when shear occures... is calculated from KT
            prop.KSN = prop.KT * 0.01;
            prop.ID = propertyId;
            prop.Uls = 1000;// bigger value used to avoid branch switching,

            // Only tension values are taken from a general anchor in this builder. KS, KSN, FLS
            // and Uls keep their computed values even when shear is specified.
            if (GeneralAnchor.AreCustomPropertiesSpecified(connector.Properties.CustomProperties))
            {
                GeneralAnchor generalAnchor = new GeneralAnchor(connector.Properties.CustomProperties);
                if (generalAnchor.IsValidTension())
                {
                    // GENERAL ANCHOR SETTINGS - TENSION WAS SET BY USER
                    prop.KT = generalAnchor.KT;
                    prop.KTN = generalAnchor.KTN;
                    prop.FLT = generalAnchor.FLT;
                    prop.Ult = generalAnchor.ULT;
                    prop.KTC = prop.KT * 1e-5;
                }
            }

            return prop;
        }

        /// <summary>
        /// returns anchor grids under the specific subsoils.
        /// </summary>
        private IAnchorGrid AnchorGridSubs(int subsoilId, IConnectionModel connectionModel, IAnalysisModel analysisModel)
        {
            // The comparisons treat MapCrtBlock keys as concrete block ids and values as subsoil
            // ids. Returns the first base plate grid whose concrete block id matches a key mapped
            // to subsoilId, or null when none matches.
            IEnumerable<IAnchorGrid> gridsCbIds = AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel);

            foreach (KeyValuePair<int, int> pair in analysisModel.MapCrtBlock)
            {
                if (subsoilId == pair.Value)
                {
                    foreach (IAnchorGrid item in gridsCbIds)
                    {
                        int cbId = pair.Key;
                        int? subId = item?.ConcreteBlock?.UniqueId;
                        // The null check stops a grid without a concrete block from matching block
                        // id 0 through GetValueOrDefault.
                        if (cbId == subId.GetValueOrDefault() && subId != null)
                        {
                            return item;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Method for adding SpringShearFriction into analysis model with specific spring stiffness.
        /// </summary>
        private void AddShearFrictionn(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            IEnumerable<IAnchorGrid> grids = AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel);
            foreach (IAnchorGrid gr in grids)
            {
                if (gr.ShearForceTransfer == ShearForceTransferMethods.Friction || gr.ShearForceTransfer == ShearForceTransferMethods.Auto)
                {
                    IPlate plate = gr.BasePlate;
                    IList<int> nodes = new List<int>();
                    if (plate != null)
                    {
                        // A plate already in MapShearSprings is skipped, so a plate shared by
                        // several grids gets one set of springs. A plate with no 2D elements is
                        // skipped as well.
                        if (!analysisModel.MapShearSprings.ContainsKey(plate.UniqueId) && analysisModel.MapStructuralElem2D.TryGetValue(plate.UniqueId, out IList<IFemElement2D> femEls))
                        {
                            foreach (IFemElement2D femEl in femEls)
                            {
                                // Collects each distinct node once: three per triangle, plus
                                // IdNode3 when IsQuad4.
                                if (!nodes.Contains(femEl.IdNode0))
                                {
                                    nodes.Add(femEl.IdNode0);
                                }

                                if (!nodes.Contains(femEl.IdNode1))
                                {
                                    nodes.Add(femEl.IdNode1);
                                }

                                if (!nodes.Contains(femEl.IdNode2))
                                {
                                    nodes.Add(femEl.IdNode2);
                                }

                                if (femEl.IsQuad4 && !nodes.Contains(femEl.IdNode3))
                                {
                                    nodes.Add(femEl.IdNode3);
                                }
                            }

                            // vyberu nody
                            IList<Node> meshPoints = new List<Node>(nodes.Count);
                            foreach (int nodeId in nodes)
                            {
                                // poradi v elementu
                                CI.Geometry3D.IPoint3D nodef = null;
                                // Node ids missing from MapedNodes are dropped without error.
                                if (analysisModel.MapedNodes.TryGetValue(nodeId, out nodef))
                                {
                                    meshPoints.Add(nodef as Node);
                                }
                            }

                            // ted vytvorim vlny node a spojim ho rbe2 s vybranymi nody

                            IList<CI.Geometry3D.IPoint3D> createdNodes = new List<CI.Geometry3D.IPoint3D>();
                            // vsem beton by se to melo vytvorit na te same souradnici, takze muzu pouzit puvodni origin bet.bloku.
                            CI.Geometry3D.IPoint3D nodePosition = new CI.Geometry3D.Point3D(plate.LCS.Origin);
                            // vytvorim spolecny node;
                            int createdMidlleNode = AddNodeGenerated(nodePosition, analysisModel.Nodes, createdNodes);
                            (createdNodes[0] as Node).McID = BasePlateCoord(plate.LCS, createdNodes[0], analysisModel);

                            CI.Geometry3D.BoundingBox3D basePlateBb = plate.GetBoundingBox();
                            // Uses the bounding-box area and the concrete block G. Example: 0.4 ×
                            // 0.4 m and G 12.5e9 gives 10 · 0.4 · 12.5e9 = 5e10.
                            double anchorsTransfShearStiff = CalculateAnchorSpringStiffnessShearTransfer(basePlateBb.Length * basePlateBb.Width, gr.ConcreteBlock.Material.G);
                            if (gr.ShearForceTransfer == ShearForceTransferMethods.Auto) 
                            {
                                // Stiffness of anchor springs will be increased to infinite in case of Auto shear transfer (additionally activated spring shear friction)
                                anchorsTransfShearStiff = 1000;
                            }

                            // Each of the three directions gets its own spring. The returned ids
                            // are stored so the plate is recognised as done on later calls.
                            int idEla1 = AddSpring(analysisModel, createdMidlleNode, anchorsTransfShearStiff, 1);
                            int idEla2 = AddSpring(analysisModel, createdMidlleNode, anchorsTransfShearStiff, 2);
                            int idEla6 = AddSpring(analysisModel, createdMidlleNode, anchorsTransfShearStiff, 6);

                            CreatedRbes(createdMidlleNode, meshPoints, analysisModel);

                            IList<int> ids = new List<int>()
                            {
                                idEla1, idEla2, idEla6
                            };
                            analysisModel.MapShearSprings.Add(plate.UniqueId, ids);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each base plate, ties its anchor nodes by an RBE2 over all six d.o.f. to a central
        /// node at the plate origin. The central node is linked by six springs to a second node
        /// that is fully fixed.
        /// </summary>
        private void AddAnchorsConstraintsToBasePlateOrigin(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            IEnumerable<IAnchorGrid> grids = AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel);
            IDictionary<IPlate, IAnchorGrid> anchorGridsPerBasePlateDict = new Dictionary<IPlate, IAnchorGrid>();
            foreach (IAnchorGrid gr in grids)
            {
                // Only the first grid found for a plate is kept. Later grids on the same plate do
                // not add springs.
                if (!anchorGridsPerBasePlateDict.ContainsKey(gr.BasePlate))
                {
                    anchorGridsPerBasePlateDict.Add(gr.BasePlate, gr);
                }
            }

            // MapedNodes is refreshed before the anchor node lookups below read it.
            analysisModel.RefreshMappedNodes();
            foreach (KeyValuePair<IPlate, IAnchorGrid> pair in anchorGridsPerBasePlateDict)
            {
                IAnchorGrid anchorGrid = pair.Value;
                IPlate plate = pair.Key;
                IList<Node> anchorConnectedNodes = new List<Node>();
                if (analysisModel.MapBasePlateAnchorNodeIds.TryGetValue(plate.UniqueId, out HashSet<int> basePlateAnchorNodes))
                {
                    foreach (int item in basePlateAnchorNodes)
                    {
                        if (analysisModel.MapedNodes.TryGetValue(item, out CI.Geometry3D.IPoint3D anchorNode))
                        {
                            anchorConnectedNodes.Add(anchorNode as Node);
                        }
                    }
                }

                // A plate with no anchor nodes gets no central node, springs or RBE2.
                if (anchorConnectedNodes.Count == 0)
                {
                    continue;
                }

                // vsem beton by se to melo vytvorit na te same souradnici, takze muzu pouzit puvodni origin bet.bloku.
                CI.Geometry3D.IPoint3D basePointOrigin = new CI.Geometry3D.Point3D(plate.LCS.Origin);

                // link ribbed mesh node with SPC node using anchorage spring
                IList<CI.Geometry3D.IPoint3D> createdNodes = new List<CI.Geometry3D.IPoint3D>();
                // Two generated nodes share the same point. Only the central one gets a McID from
                // the plate LCS; the other is the one fixed by ConnectSpcFullFix.
                int basePlateCentralNode = AddNodeGenerated(basePointOrigin, analysisModel.Nodes, createdNodes);
                (createdNodes[0] as Node).McID = BasePlateCoord(plate.LCS, createdNodes[0], analysisModel);
                int createdSpcNodeId = AddNodeGenerated(basePointOrigin, analysisModel.Nodes);

                // SPC node has restrained all d.o.f. (fix all d.o.f.)
                ConnectSpcFullFix(
                    new HashSet<Node>() {
                        analysisModel.Nodes.OfType<Node>().First(n => n.Id == createdSpcNodeId)
                    },
                    analysisModel,
                    1);

                // anchorShearTransfer - variable for calculation of shear stiffness of spring between SPC node and RBE (calculated)
                // anchorSpringStiffnessShearTransfer - variable for calculation of shear stiffness of spring between SPC node and RBE in case that shear transfer is modelled as broken
                CI.Geometry3D.BoundingBox3D basePlateBb = anchorGrid.BasePlate.GetBoundingBox();
                double anchorShearTransfer = CalculateAnchorSpringStiffnessShearTransfer(basePlateBb.Length * basePlateBb.Width, anchorGrid.ConcreteBlock.Material.G);
                // The copy keeps the computed value for rotational springs 3, 4 and 5, even when
                // the translational value is raised below.
                double anchorSpringStiffnessShearTransfer = anchorShearTransfer;


                // With a weld, springs 1, 2 and 6 keep the computed stiffness. Every other
                // transfer method sets them to 1000.
                if (anchorGrid.ShearForceTransfer != ShearForceTransferMethods.With_Weld)
                {
                    anchorShearTransfer = 1000; // Stiffness of anchor springs will be increased to infinite in case of Auto shear transfer (additionally activated spring shear friction) and in case of shear is transferred thought base plate.
                }

                // Add "ks" spring
                AddSpring(analysisModel, basePlateCentralNode, createdSpcNodeId, anchorShearTransfer, 1);

                // Add "kz" spring
                AddSpring(analysisModel, basePlateCentralNode, createdSpcNodeId, anchorShearTransfer, 2);

                // Add "krx" spring
                AddSpring(analysisModel, basePlateCentralNode, createdSpcNodeId, anchorSpringStiffnessShearTransfer, 3);

                // Add "kry" spring
                AddSpring(analysisModel, basePlateCentralNode, createdSpcNodeId, anchorSpringStiffnessShearTransfer, 4);

                // Add "krz" spring
                AddSpring(analysisModel, basePlateCentralNode, createdSpcNodeId, anchorSpringStiffnessShearTransfer, 5);

                // Add "kx" spring
                AddSpring(analysisModel, basePlateCentralNode, createdSpcNodeId, anchorShearTransfer, 6);

                // "123456" couples all six d.o.f. of the anchor nodes to the central node.
                AddRbe2(basePlateCentralNode, anchorConnectedNodes, "123456", analysisModel);
            }
        }

        /// <summary>
        /// Calculate shear stiffness of spring for anchors shear force transfer.
        /// </summary>
        private double CalculateAnchorSpringStiffnessShearTransfer(double basePlateArea, double cbShearModulus)
        {
            // Example: area 0.25 and G 10e9 give 10 · 0.5 · 10e9 = 5e10.
            return 10.0 * Math.Sqrt(basePlateArea) * cbShearModulus;
        }

        /// <summary>
        /// Method for adding bolts into analysis model.
        /// </summary>
        public void AddBolts(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            // lastConnectorUid must be set before the loop because element ids below are offset by
            // it.
            this.SetLastConnectorUid(connectionModel);

            foreach (IBoltGrid grid in connectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
            {
                if (AnalysisModelCreatorOperations.IsTimberGrid(grid))
                {
                    continue;
                }

                IBoltGrid boltGrid = grid;
                IList<IConnector> bolts = grid.Fasteners;
                // Distortional stiffness is on only when the grid requests it.
                bool useBoltDistortionalStiffness = boltGrid != null && boltGrid.ApplyInteractionBolt == BoltShearType.DistortationalStiffness;
             
                if (analysisModel.MeshSetupData.AnalysisCheck == 5 || analysisModel.MeshSetupData.AnalysisCheck == 6)
                {
                    //  for IA/AS check we don't want to have bolt distortional stiffness yet
                    useBoltDistortionalStiffness = false;
                }

                // Grids without connected parts produce nothing.
                if (!grid.ConnectedParts.Any())
                {
                    continue;
                }

                if (grid.ConnectedParts[0].Plate == null)
                {
                    // bolt grids with beams, coveres....
                    continue;
                }

                // Both dictionaries are keyed by bolt UniqueId. They pass nodes on the shared
                // plate from one plate pair to the next.
                IDictionary<int, Node> firstPlateContactPoints = new Dictionary<int, Node>(bolts.Count);
                IDictionary<int, Node> secondPlateContactPoints = new Dictionary<int, Node>(bolts.Count);

                bool isFirstContact = true;

                // create contact elements between boltgrid plates
                for (int i = 0; i < grid.ConnectedParts.Count - 1; i++)
                {
                    // The flags mark the outermost plates of the stack and are passed to
                    // CoonectPointToMeshUnitRBE3.
                    bool isFirstPart = i == 0;
                    bool isLastPart = i == grid.ConnectedParts.Count - 2;

                    IPlate firstPlate = grid.ConnectedParts[i].Plate;
                    IPlate secondPlate = grid.ConnectedParts[i + 1].Plate;
                    double thickness = 0;
                    double fu = 0;

                    // The plate with the lower fu·thickness supplies thickness and fu for the bolt
                    // property. Example: 10 mm at fu 490 (4.9) against 12 mm at fu 360 (4.32)
                    // picks the second plate. An InvalidCastException is thrown if the chosen
                    // plate's material is not IMatSteel.
                    var steelMat1Fu = AnalysisModelCreatorOperations.GetMaterialFu(firstPlate.Material, firstPlate.Thickness);
                    var steelMat2Fu = AnalysisModelCreatorOperations.GetMaterialFu(secondPlate.Material, secondPlate.Thickness);

                    var firstBearingStrength = steelMat1Fu * firstPlate.Thickness;
                    var secondBearingStrength = steelMat2Fu * secondPlate.Thickness;

                    if (firstBearingStrength < secondBearingStrength)
                    {
                        thickness = firstPlate.Thickness;
                        fu = steelMat1Fu;
                        if (!(firstPlate.Material is IMatSteel))
                        {
                            throw new InvalidCastException("Plate '" + firstPlate.Material?.Name + "' could not be cast as IMatSteel");
                        }
                    }
                    else
                    {
                        thickness = secondPlate.Thickness;
                        fu = steelMat2Fu;
                        if (!(secondPlate.Material is IMatSteel))
                        {
                            throw new InvalidCastException("Plate '" + secondPlate.Material?.Name + "' could not be cast as IMatSteel");
                        }
                    }

                    // The gap is the distance between the mid-planes of the two touching plates,
                    // e.g. 10 and 12 mm give 11 mm.
                    double contactGap = 0.5 * (firstPlate.Thickness + secondPlate.Thickness);

                    // A contact is added only once for each plate pair.
                    if (!ContainsContact(analysisModel, firstPlate, secondPlate))
                    {
                        AddContact(analysisModel, firstPlate, secondPlate);
                    }

                    if (bolts.Any())
                    {
                        IDictionary<Node, double> firstConnectorEndPoints = new Dictionary<Node, double>(bolts.Count);
                        IDictionary<Node, double> secondConnectorEndPoints = new Dictionary<Node, double>(bolts.Count);

                        IPBush20 propBolt20 = null;
                        // When all bolts share equal Properties, one property serves the whole
                        // layer. Otherwise the loop below makes one per bolt. lastPropertyId grows
                        // by one for each property created.
                        if (bolts.AllEqual<IConnector, IConnectorProperties>(x => x?.Properties))
                        {
                            // all connectors are equal
                            propBolt20 = CreateBoltProp(lastPropertyId, bolts[0], boltGrid, thickness, fu, contactGap, analysisModel.MeshSetupData);
                            UpdateMaterialProperty(propBolt20, bolts[0]);
                            analysisModel.PBushs20.Add(propBolt20);
                            lastPropertyId++;
                        }

                        // The previous pair's second-plate nodes become this pair's first-plate
                        // nodes, so bolt segments through a plate stack share nodes on middle
                        // plates. On the first pair the dictionary is empty and new nodes are
                        // made.
                        firstPlateContactPoints = secondPlateContactPoints;
                        secondPlateContactPoints = new Dictionary<int, Node>(bolts.Count);
                        // The Y axis of the grid LCS gives the orientation of every CBush in this
                        // grid.
                        var matRotation = grid.LCS as CI.Geometry3D.Matrix44;

                        foreach (IConnector bolt in bolts)
                        {
                            if (!bolts.AllEqual(b => b?.Properties))
                            {
                                // connectors are not eqaul
                                propBolt20 = CreateBoltProp(lastPropertyId, bolt, boltGrid, thickness, fu, contactGap, analysisModel.MeshSetupData);
                                UpdateMaterialProperty(propBolt20, bolt);
                                analysisModel.PBushs20.Add(propBolt20);
                                lastPropertyId++;
                            }

                            CI.Geometry3D.IPoint3D firstPlatePoint = GetFastenerPointInFastenerAxisAndFirstPlateMiddlePlane(bolt, firstPlate, secondPlate, grid);
                            CI.Geometry3D.IPoint3D secondPlatePoint = GetFastenerPointInFastenerAxisAndSecondPlateMiddlePlane(bolt, firstPlate, secondPlate, grid);

                            double r = bolt.Properties.ConnectorContactDiameter * 0.5;

                            Node firstPointNode;
                            Node secondPointNode;

                            if (!firstPlateContactPoints.TryGetValue(bolt.UniqueId, out firstPointNode))
                            {
                                firstPointNode = AddAnalysisNode(firstPlatePoint, analysisModel);
                            }

                            // The contact radius is half the connector contact diameter, stored
                            // with each end node.
                            firstConnectorEndPoints.Add(firstPointNode, r);
                            secondPointNode = AddAnalysisNode(secondPlatePoint, analysisModel);
                            secondConnectorEndPoints.Add(secondPointNode, r);
                            secondPlateContactPoints.Add(bolt.UniqueId, secondPointNode);

                            // Each CBush spans the bolt from the first plate's mid-plane to the
                            // second's, using the shared or per-bolt property.
                            IFemElement1D el = new CBush()
                            {
                                IdBeginNode = firstPointNode.Id,
                                IdEndNode = secondPointNode.Id,
                                ID = lastElemen1DId++,
                                DirectionX = matRotation.AxisY.DirectionX,
                                DirectionY = matRotation.AxisY.DirectionY,
                                DirectionZ = matRotation.AxisY.DirectionZ,
                                IdPhysicalType1D = propBolt20.ID,
                                Length = CI.Geometry3D.GeomOperation.Distance(firstPointNode, secondPointNode),
                            };

                            AnalysisModelOperation.SetPrincipleDirrection(el, null, null);

                            analysisModel.CBushs.Add(el);
                            IList<IFemElement1D> elems = new List<IFemElement1D>(1);
                            elems.Add(el);
                            // unique id within whole analysis model
                            int elementUniqueId = bolt.UniqueId + i * lastConnectorUid;
                            analysisModel.MapStructuralElem1D.Add(elementUniqueId, elems);
                            if (!analysisModel.MapConnectorElement.TryGetValue(bolt.UniqueId, out IList<int> connectionBoltElem))
                            {
                                connectionBoltElem = new List<int>();
                                analysisModel.MapConnectorElement.Add(bolt.UniqueId, connectionBoltElem);
                            }

                            connectionBoltElem.Add(elementUniqueId);

                            // Hole and contact linking happens only when AddBoreHoles is set.
                            if (analysisModel.MeshSetupData.AddBoreHoles)
                            {
                                // BREAKLINES
                                if (isFirstContact)
                                {
                                    int createdBreaklinePropId = ReconnectSlottedProperty(analysisModel, bolt, firstPointNode, firstPlate);

                                    // Simple contact elements are added only when distortional
                                    // stiffness is off.
                                    if (!useBoltDistortionalStiffness)
                                    {
                                        // create bolt contact element in fastener grid layer
                                        AddSimpleContactElements(analysisModel, bolt.UniqueId, createdBreaklinePropId, firstPlate, internalContactPoints);
                                    }

                                    SetBoltNodeLCS(analysisModel, firstPointNode, firstPlate, bolt);
                                    // A bolt on a rigid plate joins the existing RBE2 of the
                                    // beam's first reference point. Otherwise it is tied by RBE3
                                    // to the contact nodes around its hole, passing the
                                    // slotted-hole flag.
                                    if (this.rigidBoltPlates.Contains(firstPlate))
                                    {
                                        IConnectedBeam fasteningBeam = AnalysisModelCreatorOperations.GetPlateBeam(firstPlate, connectionModel);
                                        if ((analysisModel as AnalysisModelK2).MapReferencePoints.TryGetValue(fasteningBeam.Id, out IDictionary<int, Node> refPoints))
                                        {
                                            Node mnode = refPoints.Values.FirstOrDefault();
                                            if (mnode != null)
                                            {
                                                var rbe2 = (analysisModel as AnalysisModelK2).Rbes.Cast<Rbe2>().First(b => b.GridNode == mnode.Id);
                                                if (rbe2 != null)
                                                {
                                                    rbe2.GridNodes.Add(firstPointNode.Id);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        IList<Node> anchorNodes = GetContactNodes(bolt.UniqueId, firstPlate, this.internalContactPoints);
                                        ISlottedHoleProperties slottedHoleProperties = bolt.GetSlottedHoleByPlateId(firstPlate.UniqueId);
                                        CoonectPointToMeshUnitRBE3(firstPointNode, anchorNodes, isFirstPart, slottedHoleProperties.IsSlottedHole(), useBoltDistortionalStiffness, analysisModel);
                                    }
                                }

                                // The second plate of every pair is processed, including middle
                                // plates.
                                int createdBreaklinePropIdSecond = ReconnectSlottedProperty(analysisModel, bolt, secondPointNode, secondPlate);

                                if (!useBoltDistortionalStiffness)
                                {
                                    // create bolt contact element in fastener grid layer
                                    AddSimpleContactElements(analysisModel, bolt.UniqueId, createdBreaklinePropIdSecond, secondPlate, internalContactPoints);
                                }

                                SetBoltNodeLCS(analysisModel, secondPointNode, secondPlate, bolt);

                                // The same rigid-plate or RBE3 choice is made for the second
                                // plate's node.
                                if (this.rigidBoltPlates.Contains(secondPlate))
                                {
                                    IConnectedBeam fasteningBeam = AnalysisModelCreatorOperations.GetPlateBeam(secondPlate, connectionModel);
                                    if ((analysisModel as AnalysisModelK2).MapReferencePoints.TryGetValue(fasteningBeam.Id, out IDictionary<int, Node> refPoints))
                                    {
                                        Node mnode = refPoints.Values.FirstOrDefault();
                                        if (mnode != null)
                                        {
                                            var rbe2 = (analysisModel as AnalysisModelK2).Rbes.Cast<Rbe2>().First(b => b.GridNode == mnode.Id);
                                            if (rbe2 != null)
                                            {
                                                rbe2.GridNodes.Add(secondPointNode.Id);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    IList<Node> anchorNodes = GetContactNodes(bolt.UniqueId, secondPlate, this.internalContactPoints);
                                    ISlottedHoleProperties slottedHoleProperties = bolt.GetSlottedHoleByPlateId(secondPlate.UniqueId);
                                    CoonectPointToMeshUnitRBE3(secondPointNode, anchorNodes, isLastPart, slottedHoleProperties.IsSlottedHole(), useBoltDistortionalStiffness, analysisModel);
                                }
                            }
                        }

                        // Cleared after the first pair that has bolts, so the first plate is never
                        // handled again for this grid.
                        isFirstContact = false;
                    }
                }
            }
        }
    }
}
