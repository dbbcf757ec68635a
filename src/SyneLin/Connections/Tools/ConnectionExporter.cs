/*
 * Turns an in-memory steel connection model into open-model exchange objects: members, elements,
 * nodes, plates, bolt and anchor grids, welds, cuts, negative bodies, loads and code setup.
 * ExportToIOMModel is the main path. It seeds an OpenModel with a node at the origin, a
 * ConnectionPoint and one ConnectionData, then calls the Add methods in a fixed order, and each
 * writes into the last ConnectionData. Later steps find beams and plates by OriginalModelId keys
 * that earlier steps wrote, so beams and plates must be exported first. Converted cross-sections
 * and materials are cached per exporter instance in omMap and matMap. ExportToIOM is a separate,
 * lighter path that returns a standalone ConnectionData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Xml.Linq;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Data;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.CrossSection.CompositeSrc;
using CI.StructModel.Libraries.CrossSection.ThinWall;
using CI.StructModel.Libraries.CrossSection.ThinWall.ShapeAssemlers;
using CI.StructModel.Libraries.CrossSection.WeldedSrc;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Tools;
using SyneLin.WsCommon;
using SyneLin.MprlModel;
using SyneLin.OpenModel.Parameters;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.AUS;
using CI.StructModel.Libraries.Material.Canadian;
using CI.StructModel.Libraries.Material.CHN;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.HKG;
using CI.StructModel.Libraries.Material.IND;
using SyneLin.MprlModel.Material;
using SyneLin.OpenModel.Connection.Solid;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Tools.Extentions;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Wrapper;
using SyneLin.GeometricItems;
using StructuralModelTools.Creator;

using CI.StructModel.Libraries.Material.American;
using Unity;
using ConModeler.ConnectionPlugIn;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsBase;
using SyneLin.Common;
using MaterialBoltGrade = SyneLin.OpenModel.Material.MaterialBoltGrade;
using CrossSectionType = CI.StructModel.Libraries.CrossSection.CrossSectionType;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
using Vector3D = SyneLin.OpenModel.Geometry3D.Vector3D;
using BoltGrid = SyneLin.OpenModel.Connection.BoltGrid;
using AnchorGrid = SyneLin.OpenModel.Connection.AnchorGrid;
using WeldType = SyneLin.OpenModel.Connection.WeldType;
using CutMethod = SyneLin.OpenModel.Connection.CutMethod;
using CutOrientation = SyneLin.OpenModel.Connection.CutOrientation;
using DistanceComparison = SyneLin.OpenModel.Connection.DistanceComparison;
using CutPart = SyneLin.OpenModel.Connection.CutPart;
using BoltShearType = SyneLin.OpenModel.Parameters.BoltShearType;
using AnchorType = SyneLin.OpenModel.Parameters.AnchorType;
using PrideZa.Diagnostics;
using BeamData = SyneLin.OpenModel.Connection.BeamData;
using ConnectionData = SyneLin.OpenModel.Connection.ConnectionData;
using WeldData = SyneLin.OpenModel.Connection.WeldData;
using ConcreteBlockData = SyneLin.OpenModel.Connection.ConcreteBlockData;
using CutBeamByBeamData = SyneLin.OpenModel.Connection.CutBeamByBeamData;
using PolyLine3D = SyneLin.OpenModel.Geometry3D.PolyLine3D;
using LineSegment3D = SyneLin.OpenModel.Geometry3D.LineSegment3D;
using CoordSystemByVector = SyneLin.OpenModel.Geometry3D.CoordSystemByVector;
using CountryCode = SyneLin.OpenModel.CountryCode;
using SegmentType = CI.Geometry3D.SegmentType;
using LoadGroupType = SyneLin.OpenModel.Loading.LoadGroupType;

namespace SyneLin.Connections.Tools
{
    /// <summary>
    /// Stateful exporter: its two caches grow with every conversion and are never cleared, so
    /// reusing one instance hands back the same cross-section and material objects, even across
    /// models that reuse an Id.
    /// </summary>
    public class ConnectionExporter
    {
        /// <summary>
        /// Cache of converted cross-sections keyed by the source cross-section Id. ConvertCSS fills
        /// and reads it, so each source cross-section is added to the open model at most once per
        /// exporter.
        /// </summary>
        private Dictionary<int, object> omMap = new Dictionary<int, object>();
        /// <summary>
        /// Cache of converted materials keyed by the source material Id. GetMaterial adds an entry
        /// only when a conversion returned an object, so unsupported material types are never
        /// cached.
        /// </summary>
        private Dictionary<int, object> matMap = new Dictionary<int, object>();

        /// <summary>
        /// One static logger shared by every exporter instance; each export step writes an
        /// information line through it.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.connectionExporter");

        public ConnectionExporter()
        {
        }

        /// <summary>
        /// Exports every anchor grid. Each gets the shared fastener fields through FillBoltGrid,
        /// then anchor data, a ConcreteBlockData and a sized ConcreteBlock, all appended to the
        /// last ConnectionData. Connections must already hold at least one entry, because the code
        /// indexes Count - 1 without checking; ExportToIOMModel and AddBeams make sure of that.
        /// </summary>
        public void AddAnchors(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddAnchors ");

            foreach (IFastenerGrid boltGrid in connectionModel.ConnectorGrids.Values)
            {
                if (boltGrid is IAnchorGrid)
                {
                    // The same AnchorGrid object receives the fastener data here and the
                    // anchor-specific values below, and ends up in AnchorGrids. Plain bolt grids
                    // are handled separately by AddBolts.
                    AnchorGrid anchorGrid = new AnchorGrid();
                    FillBoltGrid(anchorGrid, boltGrid);
                    // Set after FillBoltGrid, so nothing FillBoltGrid writes can reset the anchor
                    // flag.
                    anchorGrid.IsAnchor = true;

                    // The concrete block, base plate and anchor properties live only on the model
                    // class, so the interface-typed grid is cast down to it.
                    SyneLin.Connections.Model.AnchorGrid connAnchorGrid = boltGrid as SyneLin.Connections.Model.AnchorGrid;
                    IConcreteBlock concreteBlock = connAnchorGrid.ConcreteBlock;
                    ConcreteBlockData concreteBlockOM = new ConcreteBlockData()
                    {
                        Material = concreteBlock.Material.Name,
                        Depth = concreteBlock.Depth,
                        Id = concreteBlock.Id,
                        Name = concreteBlock.Name,
                    };
                    // Called for its side effect: it converts the concrete material and registers
                    // it in the open model and in matMap. The block data stores only the material
                    // name, so without this call the named material object would be missing from
                    // the model.
                    GetMaterial(openModelContainer.OpenModel, concreteBlock.Material);


                    // The block geometry is wrapped in a new region and then moved into the
                    // block's local system on the next lines. The outline points and the SVG path
                    // are therefore expressed in block-local coordinates.
                    CI.Geometry3D.Region3D geometry = new CI.Geometry3D.Region3D(connAnchorGrid.ConcreteBlock.Geometry);
                    CI.Geometry3D.Matrix44 lcs = connAnchorGrid.ConcreteBlock.LCS as CI.Geometry3D.Matrix44;
                    // lcsRoot combines the global position of the local origin, found by
                    // transforming (0,0,0) to global, with the X and Y axes of the block system.
                    // Origin and axes written below are taken from it.
                    CI.Geometry3D.Matrix44 lcsRoot = new CI.Geometry3D.Matrix44(CI.Geometry3D.GeomOperation.ToIndoPoint3D(lcs.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0, 0, 0))), lcs.AxisX, lcs.AxisY);
                    // Must run before GetPoints and GetSvgRegion: both keep only X and Y, so they
                    // are only meaningful once the outline sits in the block's own plane
                    // coordinates.
                    CI.Geometry3D.GeomOperation.TransformToLCS(lcs, geometry);

                    concreteBlockOM.OutlinePoints = GetPoints(geometry.Outline);
                    concreteBlockOM.Region = GetSvgRegion(geometry.Outline);
                    concreteBlockOM.Origin = new SyneLin.OpenModel.Geometry3D.Point3D() { X = lcsRoot.Origin.X, Y = lcsRoot.Origin.Y, Z = lcsRoot.Origin.Z };
                    // Without a base plate, the block centre falls back to the local origin.
                    // Otherwise it is the point that defines the base plate's centre plane.
                    if (connAnchorGrid.BasePlate == null)
                    {
                        concreteBlockOM.Center = concreteBlockOM.Origin;
                    }
                    else
                    {
                        concreteBlockOM.Center = new SyneLin.OpenModel.Geometry3D.Point3D()
                        {
                            X = connAnchorGrid.BasePlate.CenterPlane.PointOnPlane.X,
                            Y = connAnchorGrid.BasePlate.CenterPlane.PointOnPlane.Y,
                            Z = connAnchorGrid.BasePlate.CenterPlane.PointOnPlane.Z,
                        };
                    }

                    concreteBlockOM.AxisX = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = lcsRoot.AxisX.DirectionX, Y = lcsRoot.AxisX.DirectionY, Z = lcsRoot.AxisX.DirectionZ };
                    concreteBlockOM.AxisY = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = lcsRoot.AxisY.DirectionX, Y = lcsRoot.AxisY.DirectionY, Z = lcsRoot.AxisY.DirectionZ };
                    concreteBlockOM.AxisZ = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = lcsRoot.AxisZ.DirectionX, Y = lcsRoot.AxisZ.DirectionY, Z = lcsRoot.AxisZ.DirectionZ };


                   
                    // Creates the list on first use, so a connection without anchors keeps
                    // ConcreteBlocks as it was.
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].ConcreteBlocks ??= new List<ConcreteBlockData>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].ConcreteBlocks.Add(concreteBlockOM);

                    // Only a second name for the same object, so assignments through anchorGridOM
                    // and anchorGrid change one grid.
                    AnchorGrid anchorGridOM = anchorGrid;
                    // The anchor type is mapped by enum name. The ?? fallback to Other only takes
                    // effect if ToString returns null; a name with no match in the target enum
                    // makes Enum.Parse throw ArgumentException.
                    anchorGridOM.AnchorType = (AnchorType)Enum.Parse(typeof(AnchorType), connAnchorGrid.AnchorTypeData.ToString() ?? AnchorType.Other.ToString());
                    anchorGrid.WasherSize = connAnchorGrid.AnchorTypeDataSize;
                    // Starts from the inner shank length, then the first fastener's Length
                    // overrides it whenever any fasteners exist. This also replaces the AnchorLen
                    // that FillBoltGrid derived from the simple connector grid.
                    anchorGrid.AnchorLen = connAnchorGrid.InnerLengthOfShank;
                    if (connAnchorGrid.Fasteners.Count > 0)
                    {
                        anchorGrid.AnchorLen = connAnchorGrid.Fasteners[0].Length;
                    }

                    // The concrete box is inflated from the transformed geometry. Its length and
                    // width minus those of the first connected plate's box give the Lenght and
                    // Width offsets; for example, a 900 by 700 block around a 400 by 300 plate
                    // gives 500 and 400.
                    CI.Geometry3D.BoundingBox3D boundingBox3DConc = new BoundingBox3D();
                    boundingBox3DConc.Inflate(geometry);
                    // Indexing [0] needs at least one connected part on the anchor grid.
                    BoundingBox3D boundingBox3DPlate = boltGrid.ConnectedParts[0].Plate.GetBoundingBox();

                    anchorGrid.ConcreteBlock = new SyneLin.OpenModel.Connection.ConcreteBlock()
                    {
                        Material = concreteBlockOM.Material,
                        Height = concreteBlock.Depth,
                        Lenght = boundingBox3DConc.Length - boundingBox3DPlate.Length,
                        Width = boundingBox3DConc.Width - boundingBox3DPlate.Width
                    };

                    // Anchor grids go into AnchorGrids, separate from BoltGrids, so AddBolts and
                    // AddAnchors never write the same grid twice.
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].AnchorGrids ??= new List<AnchorGrid>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].AnchorGrids.Add(anchorGrid);
                }

            }
        }

        /// <summary>
        /// Exports each connected beam as a Member1D that owns one Element1D on one LineSegment3D
        /// inside one PolyLine3D, all with the same Id. End nodes are shared through
        /// AddNodeToOpenModel, the beam is listed on the connection point, a BeamData goes into the
        /// last ConnectionData, and plane cuts are added last.
        /// </summary>
        private void AddBeams(IConnectionModel connectionModel, ConnectionPoint connection, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddBeams");


            // beams
            foreach (KeyValuePair<int, IConnectedBeam> item in connectionModel.Beams)
            {
                // Beams are visited in the dictionary's own order, which sets the order of
                // members, elements and BeamData in the output.
                IConnectedBeam connectedBeam = item.Value;
                // Segment parameters give the member's MirrorY and MirrorZ. The BeamData mirror
                // flag is resolved separately below.
                ICreateSegmentParam parameters = ConnectedBeamTools.GetParameters(connectedBeam);
                // Negative beams with a general steel section are not members. AddSolids exports
                // them as negative plates, matched to their SolidParamWrp by name.
                if (connectedBeam.BeamType == BeamType.NegativeBeam && connectedBeam.CrossSection.CrossSectionType == CrossSectionType.GeneralSteel)
                    continue;

                // Goes through the omMap cache, so beams that share a cross-section Id reference
                // one CrossSection object.
                SyneLin.OpenModel.CrossSection.CrossSection css = ConvertCSS(connectedBeam.CrossSection, openModelContainer.OpenModel);

                // The Id comes from GetBeamId: a positive numeric OriginalModelId wins, otherwise
                // the internal Id. Member1D, Element1D, segment and polyline all reuse it, and
                // BeamData uses it too.
                Member1D member1DOM = new Member1D() { Id = GetBeamId(connectedBeam), Name = connectedBeam.Name ,
                    MirrorY = parameters.MirrorY, MirrorZ = parameters.MirrorZ
                };

                // Polyline and segment are added to the model lists right away and filled in
                // afterwards; the model holds references, so the later assignments are what it
                // ends up with.
                PolyLine3D polyOM = new PolyLine3D() { Id = member1DOM.Id };
                LineSegment3D lineSegmentOM = new LineSegment3D() { Id = member1DOM.Id };

                // With member Id 12 the beam name is "B12" and the element name built from it is
                // "EB12".
                string beamName = "B" + member1DOM.Id.ToString();

                openModelContainer.OpenModel.PolyLine3D.Add(polyOM);
                openModelContainer.OpenModel.LineSegment3D.Add(lineSegmentOM);

                // The reference line is flattened to its vertex list; only the first and last
                // points define the exported straight segment.
                List<IPoint3D> points = new List<IPoint3D>();
                GeomOperation.ConvertPolylineToPointList(connectedBeam.ReferenceLine, points);
                IPoint3D startPoint = points.First();
                IPoint3D endPoint = points.Last();
                // Only added or additional beams may be flipped. Their start-to-end direction is
                // normalised and compared with the local X axis, and on a mismatch the ends are
                // swapped so the segment runs along local X.
                if (ConnectedBeamTools.IsAddedMember(connectedBeam) || connectedBeam.BeamType.HasFlag(BeamType.AdditionalBeam))
                {
                    // Example: a reference line from (0,0,0) to (0,0,-2) gives direction (0,0,-1).
                    // If the beam's local X is (0,0,1), the check fails and start becomes
                    // (0,0,-2).
                    System.Windows.Media.Media3D.Vector3D expectedDirection = GeomOperation.ToMediaPoint(endPoint) - GeomOperation.ToMediaPoint(startPoint);
                    expectedDirection.Normalize();

                    System.Windows.Media.Media3D.Vector3D axisX = GeomOperation.ToMediaVector(connectedBeam.LCS.AxisX);
                    if (!GeomOperation.IsEqual(axisX, expectedDirection))
                    {
                        endPoint = points.First();
                        startPoint = points.Last();
                    }
                }

                // Coordinates within the default tolerance reuse an existing node, so beams that
                // meet at one point, including the seeded origin node, share one Point3D.
                SyneLin.OpenModel.Geometry3D.Point3D startPointReferenceOM = (SyneLin.OpenModel.Geometry3D.Point3D)AddNodeToOpenModel(startPoint, openModelContainer.OpenModel);
                SyneLin.OpenModel.Geometry3D.Point3D endPointReferenceOM = (SyneLin.OpenModel.Geometry3D.Point3D)AddNodeToOpenModel(endPoint, openModelContainer.OpenModel);

                // For beams attached by their end point, the segment is written reversed. It then
                // starts at the end reference point, after any swap made above.
                if (ConnectedBeamTools.IsConnectedByEndPoint(connectedBeam))
                {
                    lineSegmentOM.StartPoint = new ReferenceElement(endPointReferenceOM);
                    lineSegmentOM.EndPoint = new ReferenceElement(startPointReferenceOM);
                }
                else
                {
                    lineSegmentOM.StartPoint = new ReferenceElement(startPointReferenceOM);
                    lineSegmentOM.EndPoint = new ReferenceElement(endPointReferenceOM);
                }
                
                // The polyline holds exactly one segment, so each member is exported as a single
                // straight piece.
                polyOM.Segments.Add(new ReferenceElement(lineSegmentOM));

                // One element per member; it references the same segment as the polyline.
                Element1D element1DOM = new Element1D() { Id = member1DOM.Id, Name = "E" + beamName};
                element1DOM.Segment = new ReferenceElement(lineSegmentOM);
                // The as-cast gives null when the parameters are of another type, and the mirror
                // handling below checks for that.
                CreateSegmentParamWrp createSegmentParam = connectedBeam.Parameters as CreateSegmentParamWrp;
                // Begin and end use the same cross-section, so the element is prismatic.
                element1DOM.CrossSectionBegin = new ReferenceElement(css);
                element1DOM.CrossSectionEnd = new ReferenceElement(css);

                // LCS
                lineSegmentOM.LocalCoordinateSystem = new CoordSystemByVector()
                {
                    VecX = new Vector3D() { X = connectedBeam.LCS.AxisX.DirectionX, Y = connectedBeam.LCS.AxisX.DirectionY, Z = connectedBeam.LCS.AxisX.DirectionZ },
                    VecY = new Vector3D() { X = connectedBeam.LCS.AxisY.DirectionX, Y = connectedBeam.LCS.AxisY.DirectionY, Z = connectedBeam.LCS.AxisY.DirectionZ },
                    VecZ = new Vector3D() { X = connectedBeam.LCS.AxisZ.DirectionX, Y = connectedBeam.LCS.AxisZ.DirectionY, Z = connectedBeam.LCS.AxisZ.DirectionZ },
                };

                // The segment's local system, set just above, copies the beam LCS axes directly
                // and does not follow a swap of the end points.
                openModelContainer.OpenModel.Element1D.Add(element1DOM);

                member1DOM.Elements1D.Add(new ReferenceElement(element1DOM));
                openModelContainer.OpenModel.Member1D.Add(member1DOM);

                // A null connection point skips membership registration; ExportToIOMModel always
                // passes the point it created.
                if (connection != null)
                {
                    // The connected member reuses the member Id and records whether the beam is
                    // continuous through the joint.
                    SyneLin.OpenModel.Connection.ConnectedMember conMem = new SyneLin.OpenModel.Connection.ConnectedMember()
                    {
                        Id = member1DOM.Id,
                        MemberId = new ReferenceElement(member1DOM),
                        IsContinuous = ConnectedBeamTools.IsContinuous(connectedBeam)
                    };
                    connection.ConnectedMembers.Add(conMem);
                }

                // OriginalModelId falls back to "Beam{Id}" when blank. AddCutBeamByBeam,
                // GetReferenceObject and AddSolids later search Beams for exactly this string, so
                // this key and those lookups must build it the same way.
                BeamData beamDataOM = new BeamData() { Id = member1DOM.Id, 
                    OriginalModelId = string.IsNullOrWhiteSpace(connectedBeam.OriginalModelId) ? GetBeamIdentificator(connectedBeam) : connectedBeam.OriginalModelId,
                    IsAdded = ConnectedBeamTools.IsAddedMember(connectedBeam) || connectedBeam.BeamType.HasFlag(BeamType.AdditionalBeam),
                    MirrorY = false,
                    RefLineInCenterOfGravity = true,
                    AutoAddCutByWorkplane = false,
                    IsNegativeObject = connectedBeam.BeamType == BeamType.NegativeBeam,
                    Name = connectedBeam.Name,
                    IsBearingMember = connectedBeam.IsBearingMember,
                };

                // A MirrorY from segment parameters replaces the default false; for added members
                // the value below wins.
                if (createSegmentParam != null)
                {
                    beamDataOM.MirrorY = createSegmentParam.MirrorY;
                }
                // Added members take MirrorY from their joint parameters when present, and
                // reference their own Member1D as AddedMember.
                if (beamDataOM.IsAdded)
                {
                    AddedParamWrapperJoint parameters2 = connectedBeam.Parameters as AddedParamWrapperJoint;
                    if (parameters2 != null)
                    {
                        beamDataOM.MirrorY = parameters2.MirrorY;
                    }
                    beamDataOM.AddedMember = new ReferenceElement(member1DOM);
                }

                // Lets AddBeams run without ExportToIOMModel by creating the ConnectionData it
                // writes into. After this the count check below is always true.
                if (openModelContainer.OpenModel.Connections.Count == 0)
                {
                    openModelContainer.OpenModel.Connections.Add(new ConnectionData() );
                }

                if(openModelContainer.OpenModel.Connections.Count > 0)
                {
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams ??= new List<BeamData>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Add(beamDataOM);
                }

                // Runs after BeamData has been stored, so the cuts land on the same object that
                // later lookups find.
                AddBeamCuts(beamDataOM, connectedBeam.Cuts);

            }
        }

        /// <summary>
        /// Example: OriginalModelId "17" gives 17. Null, "0", "-3" or "B17" fall back to the
        /// internal beam Id. Two beams can therefore end up with the same Id if one's
        /// OriginalModelId equals the other's internal Id.
        /// </summary>
        private static int GetBeamId(IConnectedBeam beam)
        {
            if (beam.OriginalModelId != null && int.TryParse(beam.OriginalModelId, out int idInt32) && idInt32 > 0)
            {
                return idInt32;
            }
            return beam.Id;
        }

        /// <summary>
        /// Turns plain plane cuts into CutData. The Cuts list is created only when at least one
        /// such cut exists, so BeamData.Cuts may stay null.
        /// </summary>
        private void AddBeamCuts(BeamData beamData, IList<ICut> cuts)
        {
            foreach (ICut cut in cuts)
            {
                // Cuts by a plate surface are relations between objects. AddCutBeamByBeam exports
                // them as cut-by-object entries, not as free planes.
                if (cut.CuttingPlane is PlateSurface)
                    continue;

                CutData cutDataOM = new CutData();
                cutDataOM.PlanePoint = new SyneLin.OpenModel.Geometry3D.Point3D() { X = cut.CuttingPlane.PointOnPlane.X, Y = cut.CuttingPlane.PointOnPlane.Y, Z = cut.CuttingPlane.PointOnPlane.Z };
                cutDataOM.NormalVector = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = cut.CuttingPlane.NormalVector.X, Y = cut.CuttingPlane.NormalVector.Y, Z = cut.CuttingPlane.NormalVector.Z };
                // Every plane cut exported here keeps the Opposite side. A gusset cut on the same
                // plane is later replaced with a UserDefined one.
                cutDataOM.Direction = CutOrientation.Opposite;

                beamData.Cuts ??= new List<CutData>();
                beamData.Cuts.Add(cutDataOM);
            }
        }

        /// <summary>
        /// Finds a node whose three coordinates each match within limits, per IsEqual, or appends a
        /// new node. The search is a linear scan of all points, and only the first match is
        /// returned.
        /// </summary>
        public SyneLin.OpenModel.Geometry3D.Point3D AddNodeToOpenModel(IPoint3D point, OpenModel.OpenModel openStructModel, double limits = 0.001)
        {
            SyneLin.OpenModel.Geometry3D.Point3D newPoint3DOM = openStructModel.Point3D.Find((SyneLin.OpenModel.Geometry3D.Point3D c) => c.X.IsEqual(point.X, limits) && c.Y.IsEqual(point.Y, limits) && c.Z.IsEqual(point.Z, limits));
            if (newPoint3DOM != null)
            {
                return newPoint3DOM;
            }
            // A new node gets the next free Id from GetMaxId plus one, and its Id in text form as
            // its name.
            newPoint3DOM = new SyneLin.OpenModel.Geometry3D.Point3D() { X = point.X, Y = point.Y, Z = point.Z };
            newPoint3DOM.Id = openStructModel.GetMaxId(newPoint3DOM) + 1;
            newPoint3DOM.Name = newPoint3DOM.Id.ToString();
            openStructModel.Point3D.Add(newPoint3DOM);
            return newPoint3DOM;
        }

        /// <summary>
        /// Example: internal Id 7 gives "Beam7". It is the fallback key for beams without an
        /// OriginalModelId in the member, weld, bolt and cut exports of ExportToIOMModel.
        /// </summary>
        public string GetBeamIdentificator(IConnectedBeam beam)
        {
            return string.Format("Beam{0}", beam.Id.ToString());
        }

        /// <summary>
        /// Exports only grids of the concrete BoltGrid class; anchor grids are skipped here and
        /// exported by AddAnchors.
        /// </summary>
        public void AddBolts(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation("ConnectionExporter.ExportToIOMModel.AddBolts plate {0}");

            foreach (IFastenerGrid boltGrid in connectionModel.ConnectorGrids.Values)
            {
                if (boltGrid is SyneLin.Connections.Model.BoltGrid)
                {
                    BoltGrid boltGridOM = new BoltGrid();
                    FillBoltGrid(boltGridOM, boltGrid);
                    // Indexes the last ConnectionData without checking that one exists, so
                    // AddBeams or the caller must have created it.
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].BoltGrids ??= new List<BoltGrid>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].BoltGrids.Add(boltGridOM);
                }
            }
        }

        /// <summary>
        /// Copies the fastener data shared by bolt and anchor grids onto an open-model grid.
        /// Fastener positions are converted to global coordinates, and connected parts are written
        /// twice: as plate UniqueIds and as string keys.
        /// </summary>
        private void FillBoltGrid(SyneLin.OpenModel.Connection.BoltGrid boltGridOM, SyneLin.Connections.Model.IFastenerGrid boltGrid)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.FillBoltGrid boltgrid {boltGrid.Name}");

            // The grid keeps the source grid Id, so Ids of bolt and anchor grids come straight
            // from the connection model.
            boltGridOM.Id = boltGrid.Id;
            boltGridOM.BoltAssemblyName = boltGrid.FastenerProperties.BoltAssemblyName;
            boltGridOM.Diameter = boltGrid.FastenerProperties.Diameter;
            boltGridOM.HeadDiameter = boltGrid.FastenerProperties.HeadDiameter;
            // HoleDiameter and BoreHole are both filled from the same BoreHole property.
            boltGridOM.HoleDiameter = boltGrid.FastenerProperties.BoreHole;
            boltGridOM.HeadHeight = boltGrid.FastenerProperties.HeadThickness;
            boltGridOM.DiagonalHeadDiameter = boltGrid.FastenerProperties.DiagonalHeadDiameter;
            boltGridOM.BoreHole = boltGrid.FastenerProperties.BoreHole;
            boltGridOM.TensileStressArea = boltGrid.FastenerProperties.ConnectorTensileArea;
            boltGridOM.NutThickness = boltGrid.FastenerProperties.NutThickness;

            // Whether shear planes pass through the thread comes straight from the grid.
            boltGridOM.ShearInThread = boltGrid.ShearPlaneThread;
            // Bolt interaction exists only on the BoltGrid class. Anchor grids keep the default
            // value, and the mapping is by enum name, so an unknown name throws.
            if (boltGrid is SyneLin.Connections.Model.BoltGrid)
            {
                SyneLin.Connections.Model.BoltGrid boltGridConn = boltGrid as SyneLin.Connections.Model.BoltGrid;

                boltGridOM.BoltInteraction = (BoltShearType)Enum.Parse(typeof(BoltShearType), boltGridConn.ApplyInteractionBolt.ToString());
            }

            // Only a grid with fasteners gets AnchorLen from the simple connector grid's inner
            // shank length; AddAnchors may overwrite it.
            if (boltGrid.Fasteners.Count > 0)
            {
                var simpleConnectorGrid = boltGrid.ToSimpleConnectorGrid();
                boltGridOM.AnchorLen = simpleConnectorGrid.InnerLengthOfShank;
            }

            boltGridOM.Material = boltGrid.FastenerProperties.GradeName;
            // The grid system is cast to Matrix44 and used both for origin and axes and for
            // placing fasteners.
            CI.Geometry3D.Matrix44 lcs = boltGrid.LCS as CI.Geometry3D.Matrix44;

            boltGridOM.Origin = new SyneLin.OpenModel.Geometry3D.Point3D() { X = lcs.Origin.X, Y = lcs.Origin.Y, Z = lcs.Origin.Z };
            boltGridOM.AxisX = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = lcs.AxisX.DirectionX, Y = lcs.AxisX.DirectionY, Z = lcs.AxisX.DirectionZ };
            boltGridOM.AxisY = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = lcs.AxisY.DirectionX, Y = lcs.AxisY.DirectionY, Z = lcs.AxisY.DirectionZ };
            boltGridOM.AxisZ = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = lcs.AxisZ.DirectionX, Y = lcs.AxisZ.DirectionY, Z = lcs.AxisZ.DirectionZ };

            // Capacity equals the fastener count, since each fastener yields exactly one position.
            boltGridOM.Positions = new List<SyneLin.OpenModel.Geometry3D.Point3D>(boltGrid.Fasteners.Count);

            foreach (IConnector fastener in boltGrid.Fasteners)
            {
                // Each fastener stores a 2D position inside the grid plane.
                System.Windows.Point posititionInGrid1 = fastener.PositionInGrid;

                // The 2D position is lifted to z = 0 and transformed to global. With the grid
                // origin at (100,0,0) and identity axes, a fastener at (30,40) becomes (130,40,0).
                IPoint3D posititionInGrid = lcs.TransformToGCS(new CI.Geometry3D.Point3D() { X = posititionInGrid1.X, Y = posititionInGrid1.Y, Z = 0 });

                boltGridOM.Positions.Add(new SyneLin.OpenModel.Geometry3D.Point3D()
                {
                    X = posititionInGrid.X,
                    Y = posititionInGrid.Y,
                    Z = posititionInGrid.Z
                });
            }

            // Lists the UniqueId of every connected plate, in the order of ConnectedParts.
            boltGridOM.ConnectedPlates = new List<int>(boltGrid.ConnectedParts.Count);
            foreach (IConnectorGridPart connectorPart in boltGrid.ConnectedParts)
            {
                boltGridOM.ConnectedPlates.Add((connectorPart.Plate).UniqueId);
            }
            // Parts that are neither Plate nor ConnectorGridPart add no key, so this list can be
            // shorter than ConnectedPlates.
            boltGridOM.ConnectedPartIds = new List<string>();
            foreach (IConnectorGridPart connectorPart in boltGrid.ConnectedParts)
            {
                // A Plate part is keyed through GetIdentificator directly; a ConnectorGridPart
                // through the plate it wraps.
                if (connectorPart is Plate)
                {
                    boltGridOM.ConnectedPartIds.Add(GetIdentificator(connectorPart as Plate));
                }
                else if (connectorPart is ConnectorGridPart)
                {
                    boltGridOM.ConnectedPartIds.Add(GetIdentificator((connectorPart as ConnectorGridPart).Plate));
                }
            }
        }

        /// <summary>
        /// Builds the key that names the owner of a plate. A plate of a beam yields the beam key
        /// (OriginalModelId or "Beam{Id}"), a plate in any other assembly yields an empty string,
        /// and a free plate yields its OriginalModelId or "Plate{UniqueId}".
        /// </summary>
        private string GetIdentificator(IPlate plate)
        {
            // Plates that belong to a beam resolve to the beam, so a bolt through a beam flange
            // refers to the beam's BeamData and not to a separate plate.
            if (plate.Assembly != null)
            {
                if (plate.Assembly is IConnectedBeam)
                {
                    IConnectedBeam connectedBeam = plate.Assembly as IConnectedBeam;
                    if (string.IsNullOrWhiteSpace(connectedBeam.OriginalModelId))
                    {
                        return GetBeamIdentificator(connectedBeam);
                    }
                    else
                    {
                        return connectedBeam.OriginalModelId;
                    }
                }
                // An assembly that is not a beam has no exported key, so an empty string is
                // returned.
                return "";
            }
            else
            {
                // These keys match the OriginalModelId written by CreatePlate for free plates.
                if (!string.IsNullOrWhiteSpace(plate.OriginalModelId))
                {
                    return plate.OriginalModelId;
                }
                else
                {
                    return GetPlateIdentificator(plate);
                }
            }
        }

        /// <summary>
        /// Puts the design-code setup on the open model. It first makes sure the process-wide Unity
        /// container and a units provider exist, then converts only the first code setup entry of
        /// the contract. When the contract or its setup is missing or empty, it only logs.
        /// </summary>
        public void AddCodeSetup(OpenModelContainer openModelContainer, ConnectionDataContract connectionDataContract)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddCodeSetup");

            // wrokaround, as we didn't properly send this via WCF 
            if (SharedAppData.Container == null)
            {
                // SharedAppData.Container is static, so a container created here stays for every
                // later export in the process.
                ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddCodeSetup register UnityContainer");
                SharedAppData.Container = new UnityContainer();
            }

            // The units provider is registered once; later calls find it and leave the existing
            // registration alone.
            if (!SharedAppData.Container.IsRegistered<IUnitsProvider>())
            {
                ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddCodeSetup register UnitsProvider");
                UnitsProvider unitsProvider = new UnitsProvider();
                SharedAppData.Container.RegisterInstance<IUnitsProvider>(unitsProvider);
            }

            // The null-conditional comparison is false for a null contract, a null CodeSetup or an
            // empty one, and those cases reach the log branch below.
            if (connectionDataContract?.CodeSetup?.Count > 0)
            {
                // Only the first dictionary entry is used; any further code setup entries are
                // ignored.
                var firstPair = connectionDataContract.CodeSetup.First();
                var facFactory = new CodeSetupFactory(SharedAppData.Container);
                // The factory is resolved from the shared container and builds the setup item from
                // the entry's TypeId.
                var codeSetupItem = SharedAppData.Container.Resolve<CodeSetupFactory>().CreateType(firstPair.Value.TypeId);
                

                // A fresh ConnectionSetup replaces any previous one on the model.
                openModelContainer.OpenModel.ConnectionSetup = new ConnectionSetup();
                // The steel setup class follows the header design code. Codes not listed here, and
                // an unrecognised code, get the EC setup.
                switch (connectionDataContract.HeaderData.DesignCode)
                {
                    case CodeType.EC:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupECEN();
                        break;
                    case CodeType.AISC:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupAISC();
                        break;
                    case CodeType.CISC:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupCISC();
                        break;
                    case CodeType.AUS:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupAUS();
                        break;
                    case CodeType.RUS:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupRUS();
                        break;
                    case CodeType.IND:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupIND();
                        break;
                    case CodeType.HKG:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupHKG();
                        break;
                    default:
                        openModelContainer.OpenModel.ConnectionSetup.SteelSetup = new SteelSetupECEN();
                        break;
                }
                // Initialised for the chosen code before the library data is applied, so ToIOM
                // receives a setup already set up for that code.
                openModelContainer.OpenModel.ConnectionSetup.InitByCode();


                // The setup item writes the library data of the first entry into the connection
                // setup.
                codeSetupItem.ToIOM(firstPair.Value.LibData, openModelContainer.OpenModel.ConnectionSetup);
            }
            else
            {
                ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddCodeSetup code setup not available");

            }


        }

        /// <summary>
        /// Returns the cached open-model cross-section for a repeated Id. Otherwise it tries a
        /// parametric conversion, falls back to a general shape when that gives null, adds the
        /// result to the model and caches it.
        /// </summary>
        public SyneLin.OpenModel.CrossSection.CrossSection ConvertCSS(ICrossSection iCss, OpenModel.OpenModel openModel)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ConvertCSS {iCss.Name}");

            object value;
            // A hit returns the object already in the model, so nothing is added twice. Example:
            // two beams with cross-section Id 5 share one object.
            if (omMap.TryGetValue(iCss.Id, out value))
            {
                return value as SyneLin.OpenModel.CrossSection.CrossSection;
            }

            SyneLin.OpenModel.CrossSection.CrossSection omCss = ConvertCssParametric(iCss, openModel);

            // Null means none of the parametric converters recognised the section, so the section
            // is exported by geometry instead.
            if (omCss == null)
                omCss = GetGeneralCss(openModel, iCss);

            // Added before caching, so every object in omMap is also present in the model.
            openModel.AddObject(omCss);
            omMap.Add(iCss.Id, omCss);
            return omCss;
        }

        /// <summary>
        /// Builds a geometry-based cross-section. A cold-formed section with one component becomes
        /// a general cold-formed section from its thin-wall centreline. Everything else becomes a
        /// component section with one polygonal component per source component.
        /// </summary>
        private SyneLin.OpenModel.CrossSection.CrossSection GetGeneralCss(OpenModel.OpenModel openModel, ICrossSection css)
        {
            // Both conditions are required; a cold-formed section with two or more components
            // takes the component path.
            if (css.Fabrication == FabricationType.RolledColdFormed && css.Components.Items.Count == 1)
            {
                var component = css.Components.Items.First();
                var geom = component.Geometry as CssSteelShapeThinWall;
                // A single-component cold-formed section must carry thin-wall geometry; anything
                // else stops the export with an exception naming the section.
                if (geom == null)
                    throw new Exception($"Coldformed css {css.Name} without CssSteelShapeThinWall component");

              
                var material = GetMaterial(openModel, component.Material);

                // Centreline, thickness and radius come from the thin-wall shape, with the
                // rotation fixed at 0 and the material converted through the cache.
                var general = new CrossSectionGeneralColdFormed
                {
                    Name = css.MPRLName,
                    Centerline = PolylineHelper.GetPolyline2D(geom.Outline),
                    Material = new ReferenceElement(material),
                    CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType.GeneralColdFormed,
                    Thickness = geom.Thickness,
                    CrossSectionRotation = 0,
                    Radius = geom.Radius,
                };


                return general;
            }
            else
            {
                // Only the MPRL name is set on the section itself; the geometry lives in the
                // components added below.
                var general = new SyneLin.OpenModel.CrossSection.CrossSectionComponent()
                {
                    Name = css.MPRLName
                };
                foreach (var component in css.Components.Items)
                {
                    general.Components.Add(GetComponent(openModel, component));
                }

                return general;
            }
        }

        /// <summary>
        /// Converts one component: the outline and every opening become 2D polylines of a region.
        /// The material goes through the material cache, and the component keeps its source Id.
        /// </summary>
        private SyneLin.OpenModel.CrossSection.CssComponent GetComponent(OpenModel.OpenModel openModel, ICssComponent cssComponent)
        {
            var comp = new SyneLin.OpenModel.CrossSection.CssComponent();

            var geometry = new SyneLin.OpenModel.Geometry2D.Region2D();
            // Openings keep their source order after the outline.
            geometry.Outline = PolylineHelper.GetPolyline2D(cssComponent.Geometry.Outline);
            foreach (var open in cssComponent.Geometry.Openings)
            {
                geometry.Openings.Add(PolylineHelper.GetPolyline2D(open));
            }

            comp.Geometry = geometry;

            // Components that share a material reference the same open-model material object.
            var material = GetMaterial(openModel, cssComponent.Material);
            comp.Material = new ReferenceElement(material);
            comp.Id = cssComponent.Id;

            return comp;
        }

        //
        // Parametric
        //
        private CrossSectionParameter ConvertCssParametric(ICrossSection iCss, OpenModel.OpenModel openModel)
        {
            // Tries the parametric converters in order: single component, pair, two-component
            // composite, then specific composite. The first that reports success fills omCss, and
            // null is returned when none does.
            var omCss = new CrossSectionParameter();

            // single components css
            if ((iCss.Components.Items.Count == 1 && iCss.CrossSectionType != CrossSectionType.WeldedISection && iCss.CrossSectionType != CrossSectionType.WeldedTSection && iCss.CrossSectionType != CrossSectionType.UserGeneralCrossSection && iCss.CrossSectionType != CrossSectionType.RolledIBasePlus)
                && ConvertSingleComponentCss(iCss, omCss))

            { }

            // 2 components
            else if (ConvertPairCss(iCss, omCss))
            { }

            // 2 components
            else if (ConvertCompositeCss(iCss, omCss))
            { }

            // quite specific
            else if (ConvertSpecificCompositeCss(iCss, omCss))
            { }
            else
                return null;

            // The whole parametric section takes the material of its first component.
            var material = GetMaterial(openModel, iCss.Components.Items.FirstOrDefault()?.Material);
            omCss.Material = new ReferenceElement(material);
            return omCss;
        }

        /// <summary>
        /// Matches on the CrossSectionType enum rather than on the geometry class; only the six
        /// composite box types are handled, and any other type returns false.
        /// </summary>
        private static bool ConvertSpecificCompositeCss(ICrossSection iCss, CrossSectionParameter omCss)
        {
            switch (iCss.CrossSectionType)
            {
                // composite css
                case CrossSectionType.CompositeBoxDelta:
                    OpenModelCssFactory.ConvertCompositeBoxDelta(omCss, iCss); break;
                case CrossSectionType.CompositeBoxTriangle:
                    OpenModelCssFactory.ConvertCompositeBoxTriangle(omCss, iCss); break;
                case CrossSectionType.CompositeBoxWeb:
                    OpenModelCssFactory.ConvertCompositeBoxWeb(omCss, iCss); break;

                case CrossSectionType.CompositeBox2L:
                    OpenModelCssFactory.ConvertCompositeBox2L(omCss, iCss); break;
                case CrossSectionType.CompositeBox2I:
                    OpenModelCssFactory.ConvertCompositeBox2I(omCss, iCss); break;
                case CrossSectionType.CompositeBox2U:
                    OpenModelCssFactory.ConvertCompositeBox2U(omCss, iCss); break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Maps a section with one recognised component shape onto parametric data. It switches on
        /// the geometry type of the first component; an unrecognised shape returns false so the
        /// next converter can try.
        /// </summary>
        private static bool ConvertSingleComponentCss(ICrossSection iCss, CrossSectionParameter omCss)
        {
            // The null-conditional gives null geometry for a section without components, and null
            // matches only the default case, which returns false.
            var geometry = iCss.Components.Items.FirstOrDefault()?.Geometry;

            // single components css
            switch (geometry)
            {
                // Type cases are tested top to bottom and the first match wins.
                case Rectangle2D _:
                    OpenModelCssFactory.GetRectangle2DParams(omCss, iCss);
                    break;
                case Trapezoid1 _:
                    OpenModelCssFactory.GetTrapezoid1Params(omCss, iCss);
                    break;

                // rolled
                case ShapeI _:
                    OpenModelCssFactory.GetShapeIParams(omCss, iCss);
                    break;
                case ShapeIBase _:
                    OpenModelCssFactory.GetShapeIBaseParams(omCss, iCss);
                    break;
                case BeamShapeIHaunchChamfer _:
                    OpenModelCssFactory.GetShapeIHaunchChamferParams(omCss, iCss);
                    break;
                case CssSteelShapeIrec _:
                    OpenModelCssFactory.GetShapeIrec(omCss, iCss);
                    break;
                case CI.Geometry2D.Shapes.Steel.CssSteelChannel _:
                    OpenModelCssFactory.GetSteelChannel(omCss, iCss);
                    break;
                case ShapeT _:
                    OpenModelCssFactory.GetShapeTParams(omCss, iCss);
                    break;
                case ShapeT1 _:
                    OpenModelCssFactory.GetShapeT1Params(omCss, iCss);
                    break;
                case ShapeTrev _:
                    OpenModelCssFactory.GetShapeTrevParams(omCss, iCss);
                    break;
                case ShapeTChamfer1 _:
                    OpenModelCssFactory.GetShapeTChamfer1Params(omCss, iCss);
                    break;
                case ShapeTChamfer2 _:
                    OpenModelCssFactory.GetShapeTChamfer2Params(omCss, iCss);
                    break;
                case ShapeT2 _:
                    OpenModelCssFactory.GetShapeT2Params(omCss, iCss);
                    break;
                case ShapeTrev1 _:
                    OpenModelCssFactory.GetShapeTrev1Params(omCss, iCss);
                    break;
                case ShapeTrev2 _:
                    OpenModelCssFactory.GetShapeTrev2Params(omCss, iCss);
                    break;
                case CI.Geometry2D.Shapes.Steel.CssSteelRectangularHollow _:
                    OpenModelCssFactory.GetRectangularHollow(omCss, iCss);
                    break;
                case CI.Geometry2D.Shapes.Steel.CssSteelAngle _:
                    OpenModelCssFactory.GetAngle(omCss, iCss);
                    break;
                case CssSteelShapeTrec _:
                    OpenModelCssFactory.GetShapeTrec(omCss, iCss);
                    break;
                case CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow _:
                    OpenModelCssFactory.GetCircularHollow(omCss, iCss);
                    break;
                case ShapeO _:
                    OpenModelCssFactory.ConvertShapeO(omCss, iCss);
                    break;
                case ShapeL _:
                    OpenModelCssFactory.ConvertShapeL(omCss, iCss);
                    break;
                case ShapeU _:
                    OpenModelCssFactory.ConvertShapeU(omCss, iCss);
                    break;
                case ShapeOHollow _:
                    OpenModelCssFactory.ConvertShapeOHollow(omCss, iCss);
                    break;
                case ShapeS _:
                    OpenModelCssFactory.ConvertShapeS(omCss, iCss);
                    break;
                case Rectangle2DHollow _:
                    OpenModelCssFactory.ConvertRectangle2DHollow(omCss, iCss);
                    break;
                case BeamShapeIHaunchChamferAssym _:
                    OpenModelCssFactory.ConvertBeamShapeIHaunchChamferAssym(omCss, iCss);
                    break;
                case BeamShapeRevU _:
                    OpenModelCssFactory.ConvertBeamShapeRevU(omCss, iCss);
                    break;
                case BeamShapeBox _:
                    OpenModelCssFactory.ConvertBeamShapeBox(omCss, iCss);
                    break;
                case BeamShapeBox1 _:
                    OpenModelCssFactory.ConvertBeamShapeBox1(omCss, iCss);
                    break;
                case BeamShapeTrevChamferHaunchS _:
                    OpenModelCssFactory.ConvertBeamShapeTrevChamferHaunchS(omCss, iCss);
                    break;
                case BeamShapeTrevChamferHaunchD _:
                    OpenModelCssFactory.ConvertBeamShapeTrevChamferHaunchD(omCss, iCss);
                    break;
                case BeamShapeIrevDegen _:
                    OpenModelCssFactory.ConvertBeamShapeIrevDegen(omCss, iCss);
                    break;
                case BeamShapeIrevDegenAdd _:
                    OpenModelCssFactory.ConvertBeamShapeIrevDegenAdd(omCss, iCss);
                    break;
                case BeamShapeTrevDegen _:
                    OpenModelCssFactory.ConvertBeamShapeTrevDegen(omCss, iCss);
                    break;
                case BeamShapeTrevDegenAdd _:
                    OpenModelCssFactory.ConvertBeamShapeTrevDegenAdd(omCss, iCss);
                    break;
                case BeamShapeZDegen _:
                    OpenModelCssFactory.ConvertBeamShapeZDegen(omCss, iCss);
                    break;
                case BeamShapeIZDegen _:
                    OpenModelCssFactory.ConvertBeamShapeIZDegen(omCss, iCss);
                    break;
                case BeamShapeLDegen _:
                    OpenModelCssFactory.ConvertBeamShapeLDegen(omCss, iCss);
                    break;


                // Thin-wall geometry is shared by several cold-formed profiles, so the profile is
                // told apart by the class of the cross-section itself.
                case CssSteelShapeThinWall _:
                    switch (iCss)
                    {
                        // single css components
                        case CrossSectionCFZ _:
                            OpenModelCssFactory.ConvertlColdFormedZ(omCss, iCss);
                            break;
                        case CrossSectionCFC _:
                            OpenModelCssFactory.ConvertlColdFormedC(omCss, iCss);
                            break;
                        case CrossSectionCFU _:
                            OpenModelCssFactory.ConvertlColdFormedChannel(omCss, iCss);
                            break;
                        case CrossSectionCFZed _:
                            OpenModelCssFactory.ConvertlColdFormedZed(omCss, iCss);
                            break;
                        case CrossSectionCFOmega _:
                            OpenModelCssFactory.ConvertlColdFormedOmega(omCss, iCss);
                            break;
                        case CrossSectionCFL _:
                            OpenModelCssFactory.ConvertlColdFormedL(omCss, iCss);
                            break;
                        case CrossSectionCFLgen _:
                            OpenModelCssFactory.ConvertlColdFormedCFLgen(omCss, iCss);
                            break;
                        case CrossSectionCFRegPolygon _:
                            OpenModelCssFactory.ConvertlColdFormedRegularPolygon(omCss, iCss);
                            break;
                        case CrossSectionCFSigma _:
                            OpenModelCssFactory.ConvertlColdFormedCFSigma(omCss, iCss);
                            break;
                        // A thin-wall profile not listed returns false, so the later converters or
                        // the general path handle it.
                        default:
                            return false;
                    }
                    break;
                default:
                    return false;
            }

            // A non-blank MPRL name replaces whatever name the factory set; otherwise the
            // factory's name stays.
            if (!string.IsNullOrWhiteSpace(iCss.MPRLName))
            {
                omCss.Name = iCss.MPRLName;
            }

            return true;
        }

        /// <summary>
        /// Handles sections made of two or more rolled or welded parts, recognised by the
        /// cross-section class; any other class returns false.
        /// </summary>
        private static bool ConvertPairCss(ICrossSection iCss, CrossSectionParameter omCss)
        {
            switch (iCss)
            {
                case CrossSection2Uc _:
                    OpenModelCssFactory.ConvertCrossSection2Uc(omCss, iCss); break;
                case CrossSection2Lu _:
                    OpenModelCssFactory.ConvertCrossSection2Lu(omCss, iCss); break;
                case CrossSection2Lt _:
                    OpenModelCssFactory.ConvertCrossSection2Lt(omCss, iCss); break;
                case CrossSectionBoxFl _:
                    OpenModelCssFactory.ConvertCrossSectionBoxFl(omCss, iCss); break;
                case CrossSectionWeldedI _:
                    OpenModelCssFactory.ConvertCrossSectionWeldedI(omCss, iCss); break;
                case CrossSectionWeldedIAsym _:
                    OpenModelCssFactory.ConvertCrossSectionWeldedIAsym(omCss, iCss); break;
                case CrossSection2Uo _:
                    OpenModelCssFactory.ConvertCrossSection2Uo(omCss, iCss); break;
                case CrossSectionWeldedT _:
                    OpenModelCssFactory.ConvertCrossSectionWeldedT(omCss, iCss); break;
                case CrossSection2I _:
                    OpenModelCssFactory.ConvertCrossSection2I(omCss, iCss); break;
                case CrossSectionCF2Co _:
                    OpenModelCssFactory.ConvertlColdFormedCF2Co(omCss, iCss); break;
                case CrossSectionCF2Cpo _:
                    OpenModelCssFactory.ConvertlColdFormedCF2Cpo(omCss, iCss); break;
                default:
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Handles two-component composite sections. The first component is the main shape, the
        /// last is the infill or slab, and the pair of geometry types picks the factory method.
        /// </summary>
        private static bool ConvertCompositeCss(ICrossSection iCss, CrossSectionParameter omCss)
        {
            // Exactly two components are required; any other count returns false.
            if (iCss.Components.Items.Count != 2)
            {
                return false;
            }

            // With exactly two items, First and Last are the two different components.
            IRegion2D region2DRoot = iCss.Components.Items.First().Geometry;
            IRegion2D region2DInfer = iCss.Components.Items.Last().Geometry;

            // Each branch needs both types to match, and the order matters: a box with an infill
            // matches, but a pair given in the other order does not.
            if (region2DRoot is BeamShapeBox && region2DInfer is BeamShapeRevU)
            {
                OpenModelCssFactory.ConvertCompositeBeamBox(omCss, iCss);
            }
            else if (region2DRoot is BeamShapeBox1 && region2DInfer is BeamShapeRevU)
            {
                OpenModelCssFactory.ConvertCompositeBeamBox1(omCss, iCss);
            }
            else if (region2DRoot is ShapeIBase && region2DInfer is ShapeTAssym)
            {
                OpenModelCssFactory.ConvertCompositeBeamIgenT(omCss, iCss);
            }
            else if (region2DRoot is Rectangle2D && region2DInfer is Rectangle2D)
            {
                OpenModelCssFactory.ConvertCompositeBeamPlate(omCss, iCss);
            }
            else if (region2DRoot is Rectangle2D && region2DInfer is ShapeTAssym)
            {
                OpenModelCssFactory.ConvertCompositeBeamRT(omCss, iCss);
            }
            else if (region2DRoot is BeamShapeIHaunchChamfer && region2DInfer is Rectangle2D)
            {
                OpenModelCssFactory.ConvertCompositeBeamShapeChamf(omCss, iCss);
            }
            else if (region2DRoot is BeamShapeIHaunchChamferAssym && region2DInfer is Rectangle2D)
            {
                OpenModelCssFactory.ConvertCompositeBeamShapeChamfAssym(omCss, iCss);
            }
            else if (region2DRoot is ShapeIBase && region2DInfer is Rectangle2D)
            {
                OpenModelCssFactory.ConvertCompositeBeamShapeIgen(omCss, iCss);
            }
            else if (region2DRoot is BeamShapeIHaunchChamfer && region2DInfer is ShapeTAssym)
            {
                OpenModelCssFactory.ConvertCompositeBeamShapeIT(omCss, iCss);
            }
            else if (region2DRoot is BeamShapeIHaunchChamferAssym && region2DInfer is ShapeTAssym)
            {
                OpenModelCssFactory.ConvertCompositeBeamShapeITAssym(omCss, iCss);
            }
            else if (region2DRoot is Trapezoid1 && region2DInfer is Rectangle2D)
            {
                OpenModelCssFactory.ConvertCompositeBeamTrapezoid(omCss, iCss);
            }
            else if (region2DRoot is ShapeTBase && region2DInfer is Rectangle2D)
            {
                OpenModelCssFactory.ConvertCompositeBeamTresT(omCss, iCss);
            }
            else
            {
                // rest
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exports the connection model to connection data.
        /// </summary>
        /// <param name="connectionModel">Connection model.</param>
        /// <returns>Connection data</returns>
        public OpenModel.Connection.ConnectionData ExportToIOM(IConnectionModel connectionModel)
        {
            // Builds a ConnectionData in four passes over the model: beams with their own plates
            // and plane cuts, free plates, cut relations found by key lookups, then welds and bolt
            // grids. Keys here fall back to the plain Id text, not to the "Beam"/"Plate" forms
            // used by ExportToIOMModel.
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOM");

            // A model that is not a ConnectionModel gives null here, and the connection point Id
            // then falls back to 1.
            var CnSettings = (connectionModel as ConnectionModel);
            var connection = new ConnectionData()
            {
                Plates = new List<PlateData>(connectionModel.Parts.Count),
                Beams = new List<BeamData>(connectionModel.Beams.Count),
                BoltGrids = new List<BoltGrid>(connectionModel.ConnectorGrids.Count),
                Welds = new List<WeldData>(connectionModel.Welds.Count),
                ConcreteBlocks = new List<ConcreteBlockData>(),
                CutBeamByBeams = new List<CutBeamByBeamData>(),
                AnchorGrids = new List<AnchorGrid>(),
                FoldedPlates = new List<FoldedPlateData>(),
                ConenctionPointId = CnSettings?.NodeId > 0 ? CnSettings.NodeId : 1,
            };


            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOM export beams");
            // beams
            foreach (IConnectedBeam beam in connectionModel.Beams.Values)
            {
                // OriginalModelId falls back to the plain Id text (for example "7"). The later
                // Find calls in this method rebuild the key the same way, so lookups match.
                BeamData beamData = new BeamData { Cuts = new List<CutData>(beam.Cuts.Count), Id = beam.Id,
                    Name = beam.Name,
                    OriginalModelId = beam.OriginalModelId ?? beam.Id.ToString(),
                    Plates = new List<PlateData>(),
                    IsNegativeObject = beam.BeamType == BeamType.NegativeBeam,
                    IsAdded = beam.BeamType == BeamType.NodeGenerated,
					AutoAddCutByWorkplane = false,
                };
                // Without a cross-section, the type is written as "GeneralSteel" with an empty
                // name; otherwise the MPRL name falls back to the section name.
                if (beam.CrossSection != null)
                {
                    beamData.CrossSectionType = beam.CrossSection.CrossSectionType.ToString();
                    if (string.IsNullOrWhiteSpace(beam.CrossSection.MPRLName))
                    {
                       
                        beamData.MprlName = beam.CrossSection.Name; 
                    }
                    else
                    {
                        beamData.MprlName = beam.CrossSection.MPRLName;
                    }
                }
                else
                {
                    beamData.CrossSectionType = "GeneralSteel";
                    beamData.MprlName = "";
                }

                // Plates owned by a beam are nested under that beam's BeamData, while
                // connection.Plates is filled only from the model's Parts.
                foreach (IPlate plate in beam.Plates.Values) 
                {
                    PlateData plateData = CreatePlate(plate);
                    beamData.Plates.Add(plateData);
                }

                // Every cut, including cuts by a plate surface, is written as a plane cut here;
                // AddBeamCuts skips the plate-surface ones.
                foreach (ICut cut in beam.Cuts)
                {
                    beamData.Cuts.Add(new CutData() { 
                        NormalVector = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = cut.CuttingPlane.NormalVector.X, Y =cut.CuttingPlane.NormalVector.Y, Z = cut.CuttingPlane.NormalVector.Z }, 
                        PlanePoint = new SyneLin.OpenModel.Geometry3D.Point3D() { X = cut.CuttingPlane.PointOnPlane.X, Y = cut.CuttingPlane.PointOnPlane.Y, Z = cut.CuttingPlane.PointOnPlane.Z }
                    });
                }

                connection.Beams.Add(beamData);
            }

            // plates

            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOM export plates");

            // Only parts that are plates are exported; other part types are passed over.
            foreach (IConnectionPart plate in connectionModel.Parts.Values)
            {
                if (plate is IPlate)
                {
                    IPlate value3 = plate as IPlate;
                    PlateData plateData2 = CreatePlate(value3);
                    connection.Plates.Add(plateData2);
                }
            }
            
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOM export cuts");

            // Runs after all beams and plates are in place, because the relations below refer to
            // their data objects by key.
            foreach (IConnectedBeam beam in connectionModel.Beams.Values)
            {
                // Find returns the first BeamData with that key, or null; a null makes the
                // relations below be skipped.
                BeamData beamData = connection.Beams.Find(x => x.OriginalModelId == (beam.OriginalModelId ?? beam.Id.ToString()));

                foreach (ICut cut in beam.Cuts)
                {
                    // Only cuts by a plate surface create cut-by-object relations; other cuts were
                    // already exported as planes.
                    if (cut.CuttingPlane is PlateSurface surface)
                    {
                        // The cutting plate belongs to a beam, so the relation is beam by beam,
                        // with Opposite orientation and no weld.
                        if (surface.Plate.Assembly is IConnectedBeam beamCut)
                        {
                            OpenModel.Connection.BeamData cutBeamData = connection.Beams.Find(x => x.OriginalModelId == (beamCut.OriginalModelId ?? beamCut.Id.ToString()));

                            if (cutBeamData != null && beamData != null)
                            {
                                connection.CutBeamByBeams.Add(new CutBeamByBeamData()
                                {
                                    CuttingObject = new ReferenceElement(cutBeamData),
                                    ModifiedObject = new ReferenceElement(beamData),
                                    Orientation = CutOrientation.Opposite,
                                    IsWeld = false,
                                });
                            }
                        }
                        else
                        {
                            // A plate outside any beam is looked up by its OriginalModelId or
                            // "Plate{UniqueId}", the same key CreatePlate wrote.
                            IPlate plate = surface.Plate;
                            if (plate is Plate plate3)
                            {
                                OpenModel.Connection.PlateData platedata = connection.Plates.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(plate3.OriginalModelId) ? GetPlateIdentificator(plate3) : plate3.OriginalModelId));

                                if (platedata != null && beamData != null)
                                {
                                    connection.CutBeamByBeams.Add(new CutBeamByBeamData()
                                    {
                                        CuttingObject = new ReferenceElement(platedata),
                                        ModifiedObject = new ReferenceElement(beamData),
                                        Orientation = CutOrientation.Opposite,
                                        IsWeld = false,
                                    });
                                }
                            }
                        }
                    }
                }

                ideaLogger.LogInformation($"ConnectionExporter.ExportToIOM export cuts by nvol");

                // For a negative beam, every CutBeamParamWrp that cuts with it adds a relation in
                // which the negative beam removes material from the modified beam.
                if (beam.BeamType == BeamType.NegativeBeam)
                {
                    foreach (KeyValuePair<int, object> parameter in connectionModel.Parameters)
                    {
                        CutBeamParamWrp parameterCut = parameter.Value as CutBeamParamWrp;
                        if (parameterCut != null && parameterCut.CuttingObject.Id == beam.Id)
                        {
                            var cutBeamData = connection.Beams.Find(x => x.OriginalModelId == (parameterCut.ModifiedObject.OriginalModelId ?? parameterCut.ModifiedObject.Id.ToString()));
                            // Built with the same key as the first pass, so it finds this beam's
                            // own entry.
                            var negativeBeamData = connection.Beams.Find(x => x.OriginalModelId == (beam.OriginalModelId ?? beam.Id.ToString()));

                            if (cutBeamData != null)
                            {
                                connection.CutBeamByBeams.Add(new CutBeamByBeamData()
                                {
                                    CuttingObject = new ReferenceElement(negativeBeamData),
                                    ModifiedObject = new ReferenceElement(cutBeamData),
                                    IsWeld = false,
                                });
                            }
                        }
                    }
                }
            }

            // welds
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOM export welds");

            // Exports every weld, with no check for cut operations. Connected part keys use the
            // beam OriginalModelId or Id text, or the plate OriginalModelId or UniqueId text.
            foreach (IWeld weldRoot in connectionModel.Welds.Values)
            {

                WeldData weldData = new WeldData() { ConnectedPartIds = new List<string>() };

                // Only Plate parts add keys, and a plate whose assembly is not a beam adds none,
                // so the list can have fewer keys than the weld has parts.
                foreach (IWeldable connectedPart in weldRoot.ConnectedParts)
                {
                    if (connectedPart is Plate)
                    {
                        Plate plate = connectedPart as Plate;
                        if (plate.Assembly != null)
                        {
                            if (plate.Assembly is IConnectedBeam)
                            {
                                IConnectedBeam connectedBeam = plate.Assembly as IConnectedBeam;
                                if (string.IsNullOrWhiteSpace(connectedBeam.OriginalModelId))
                                {
                                    weldData.ConnectedPartIds.Add(connectedBeam.Id.ToString());
                                }
                                else
                                {
                                    weldData.ConnectedPartIds.Add(connectedBeam.OriginalModelId);
                                }
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(plate.OriginalModelId))
                            {
                                weldData.ConnectedPartIds.Add(plate.OriginalModelId);
                            }
                            else
                            {
                                weldData.ConnectedPartIds.Add(plate.UniqueId.ToString());
                            }
                        }
                    }
                }

                // Without a related plate edge, both ends become default-constructed points.
                IPoint3D startPoint;
                IPoint3D endPoint;
                if (weldRoot.Geometry.RelatedPltEdge != null)
                {
                    startPoint = weldRoot.Geometry.RelatedPltEdge.StartPoint;
                    endPoint = weldRoot.Geometry.RelatedPltEdge.EndPoint;
                }
                else
                {
                    startPoint = new CI.Geometry3D.Point3D();
                    endPoint = new CI.Geometry3D.Point3D();
                }

                // The weld type is not written on this path.
                weldData.Id = weldRoot.UniqueId;
                weldData.Material = weldRoot.Material.Name;
                weldData.Name = weldRoot.Name;
                weldData.Thickness = weldRoot.Size;
                weldData.Start = new SyneLin.OpenModel.Geometry3D.Point3D() { X = startPoint.X, Y = startPoint.Y, Z = startPoint.Z };
                weldData.End = new SyneLin.OpenModel.Geometry3D.Point3D() { X = endPoint.X, Y = endPoint.Y, Z = endPoint.Z };

                connection.Welds.Add(weldData);
            }

            // bolts
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOM export bolt grid");

            // Iterates all grids, anchors included; an anchor grid also adds a ConcreteBlockData,
            // but no sized ConcreteBlock as AddAnchors does.
            foreach (IFastenerGrid boltGrid in connectionModel.ConnectorGrids.Values)
            {
                BoltGrid boltGridOM = new BoltGrid();

                if (boltGrid is IAnchorGrid)
                {
                    boltGridOM.IsAnchor = true;

                    SyneLin.Connections.Model.AnchorGrid connAnchorGrid = boltGrid as SyneLin.Connections.Model.AnchorGrid;
                    IConcreteBlock concreteBlock = connAnchorGrid.ConcreteBlock;
                    ConcreteBlockData concreteBlockOM = new ConcreteBlockData()
                    {
                        Material = concreteBlock.Material.Name,
                        Depth = concreteBlock.Depth,
                        Id = concreteBlock.Id,
                        Name = concreteBlock.Name,
                    };

                    // Same local-coordinate treatment as in AddAnchors, except that the root
                    // system is built with the Z axis passed in explicitly.
                    CI.Geometry3D.Region3D geometry = new CI.Geometry3D.Region3D(concreteBlock.Geometry);
                    CI.Geometry3D.Matrix44 concreteLcs = concreteBlock.LCS as CI.Geometry3D.Matrix44;
                    CI.Geometry3D.Matrix44 concreteLcsRoot = new CI.Geometry3D.Matrix44(CI.Geometry3D.GeomOperation.ToIndoPoint3D(concreteLcs.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0, 0, 0))), concreteLcs.AxisX, concreteLcs.AxisY, concreteLcs.AxisZ);
                    CI.Geometry3D.GeomOperation.TransformToLCS(concreteLcs, geometry);

                    concreteBlockOM.OutlinePoints = GetPoints(geometry.Outline);
                    concreteBlockOM.Region = GetSvgRegion(geometry.Outline);
                    concreteBlockOM.Origin = new Point3D() { X = concreteLcsRoot.Origin.X, Y = concreteLcsRoot.Origin.Y, Z = concreteLcsRoot.Origin.Z };
                    if (connAnchorGrid.BasePlate == null)
                    {
                        concreteBlockOM.Center = concreteBlockOM.Origin;
                    }
                    else
                    {
                        concreteBlockOM.Center = new Point3D()
                        {
                            X = connAnchorGrid.BasePlate.CenterPlane.PointOnPlane.X,
                            Y = connAnchorGrid.BasePlate.CenterPlane.PointOnPlane.Y,
                            Z= connAnchorGrid.BasePlate.CenterPlane.PointOnPlane.Z,
                        };
                    }

                    concreteBlockOM.AxisX = new Vector3D() { X = concreteLcsRoot.AxisX.DirectionX, Y = concreteLcsRoot.AxisX.DirectionY, Z = concreteLcsRoot.AxisX.DirectionZ };
                    concreteBlockOM.AxisY = new Vector3D() { X = concreteLcsRoot.AxisY.DirectionX, Y = concreteLcsRoot.AxisY.DirectionY, Z = concreteLcsRoot.AxisY.DirectionZ };
                    concreteBlockOM.AxisZ = new Vector3D() { X = concreteLcsRoot.AxisZ.DirectionX, Y = concreteLcsRoot.AxisZ.DirectionY, Z = concreteLcsRoot.AxisZ.DirectionZ };

                    connection.ConcreteBlocks.Add(concreteBlockOM);
                }

                // Only the Id, assembly name, diameter and hole diameter are copied here, a
                // smaller set than FillBoltGrid writes.
                boltGridOM.Id = boltGrid.Id;
                boltGridOM.BoltAssemblyName = boltGrid.FastenerProperties.BoltAssemblyName;
                boltGridOM.Diameter = boltGrid.FastenerProperties.Diameter;
                boltGridOM.HoleDiameter = boltGrid.FastenerProperties.BoreHole;

                // The origin is taken from lcs itself, while the axes come from lcsRoot, built
                // from the global image of the local origin.
                CI.Geometry3D.Matrix44 lcs = boltGrid.LCS as CI.Geometry3D.Matrix44;
                CI.Geometry3D.Matrix44 lcsRoot = new CI.Geometry3D.Matrix44(CI.Geometry3D.GeomOperation.ToIndoPoint3D(lcs.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0, 0, 0))), lcs.AxisX, lcs.AxisY);

                boltGridOM.Origin = new Point3D() { X = lcs.Origin.X, Y = lcs.Origin.Y, Z = lcs.Origin.Z };
                boltGridOM.AxisX = new Vector3D() { X = lcsRoot.AxisX.DirectionX, Y = lcsRoot.AxisX.DirectionY, Z = lcsRoot.AxisX.DirectionZ };
                boltGridOM.AxisY = new Vector3D() { X = lcsRoot.AxisY.DirectionX, Y = lcsRoot.AxisY.DirectionY, Z = lcsRoot.AxisY.DirectionZ };
                boltGridOM.AxisZ = new Vector3D() { X = lcsRoot.AxisZ.DirectionX, Y = lcsRoot.AxisZ.DirectionY, Z = lcsRoot.AxisZ.DirectionZ };

                // Positions stay in grid-local 2D with Z = 0; FillBoltGrid, by contrast,
                // transforms them to global coordinates.
                boltGridOM.Positions = new List<Point3D>(boltGrid.Fasteners.Count);

                foreach (IConnector fastener in boltGrid.Fasteners)
                {
                    System.Windows.Point posititionInGrid1 = fastener.PositionInGrid;

                    boltGridOM.Positions.Add(new Point3D()
                    {
                        X = posititionInGrid1.X,
                        Y = posititionInGrid1.Y,
                        Z = 0
                    });

                }
                // Connected parts are written only as plate UniqueIds; this path writes no string
                // keys for them.
                boltGridOM.ConnectedPlates = new List<int>(boltGrid.ConnectedParts.Count);
                foreach (IConnectorGridPart connectorPart in boltGrid.ConnectedParts)
                {
                    boltGridOM.ConnectedPlates.Add((connectorPart.Plate).UniqueId);
                }
                
                connection.BoltGrids.Add(boltGridOM);
            }
            return connection;
        }

        /// <summary>
        /// The main method to export connection model to an open model container.
        /// </summary>
        /// <param name="connectionModel">Connection model.</param>
        /// <param name="connectionDataContract">Loads and code setup of the connection.</param>
        /// <param name="divisionCylindricalTubes">Division of circular openings.</param>
        /// <param name="divisionRectangularTube">Division of rectangular openings.</param>
        /// <returns>Open model container</returns>
        public OpenModelContainer ExportToIOMModel(IConnectionModel connectionModel, ConnectionDataContract connectionDataContract, int divisionCylindricalTubes = 64, int divisionRectangularTube = 16)
        {
            // Steps below: seed the model, create the connection point and its ConnectionData,
            // then run the Add methods in a fixed order.
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel");

            ConnectionModel connectionModelConn = (connectionModel as ConnectionModel);
            // Origin settings always carry the ECEN country code and the current time, whatever
            // design code the contract names.
            OpenModel.OpenModel openStructModelHelper = new OpenModel.OpenModel() { OriginSettings = new OriginSettings() { CountryCode = CountryCode.ECEN, DateOfCreate = DateTime.Now } };
            OpenModelContainer openModelContainer = new OpenModelContainer() { OpenModel = openStructModelHelper };

            //CreateConnectionPoint
            ConnectionPoint value = new ConnectionPoint();
            // The first node, Id 1 at the origin, becomes the connection point's node; beam ends
            // that coincide with it reuse it through AddNodeToOpenModel.
            SyneLin.OpenModel.Geometry3D.Point3D prefPoint3D = new SyneLin.OpenModel.Geometry3D.Point3D();
            prefPoint3D.X = 0;
            prefPoint3D.Y = 0;
            prefPoint3D.Z = 0;
            prefPoint3D.Id = 1;
            prefPoint3D.Name = prefPoint3D.Id.ToString();
            openModelContainer.OpenModel.Point3D.Add(prefPoint3D);

            value.Node = new ReferenceElement(prefPoint3D);
            List<string> originalIds = new List<string>();
            foreach (IConnectedBeam beam in connectionModel.Beams.Values)
            {
                originalIds.Add(string.IsNullOrWhiteSpace(beam.OriginalModelId) ? beam.Id.ToString() : beam.OriginalModelId);
            }

            originalIds.Sort();
            // A positive NodeId is used for the connection point; zero or less gives 1. The
            // ConnectionData created next carries the same Id.
            value.Id = connectionModelConn.NodeId > 0 ? connectionModelConn.NodeId : 1;
            // An empty model name gives a name built from the Id, for example "Conn-3".
            value.Name = string.IsNullOrEmpty(connectionModel.Name) ? string.Format("Conn-{0}", value.Id) : connectionModel.Name;
            openModelContainer.OpenModel.ConnectionPoint.Add(value);

            //CreateConnectionData
            openModelContainer.OpenModel.Connections.Add(new ConnectionData() { ConenctionPointId = value.Id });

            // Order matters: AddBeams creates the BeamData that later steps search by key. Plates
            // come before solids, which number their negative plates after the highest plate Id,
            // and AddCutBeamByBeam runs after AddBeams, whose plane cuts it may replace for
            // gussets.
            AddBeams(connectionModel, value, openModelContainer);
            AddPlates(connectionModel, openModelContainer);
            AddBolts(connectionModel, openModelContainer);
            AddAnchors(connectionModel, openModelContainer);
            AddWelds(connectionModel, openModelContainer);
            // The division counts are passed through to the opening geometry of negative bodies
            // (cylindrical and rectangular tubes).
            AddSolids(connectionModel, openModelContainer, divisionCylindricalTubes, divisionRectangularTube);
            AddCutBeamByBeam(connectionModel, openModelContainer);
            // Loads need the contract; AddCodeSetup is called either way and handles a null
            // contract by only logging.
            if (connectionDataContract != null)
            {
                AddLoading(openModelContainer, connectionDataContract);
            }
            AddCodeSetup(openModelContainer, connectionDataContract);
            return openModelContainer;
        }

        /// <summary>
        /// Returns the start point of the first segment, then the end point of every segment,
        /// keeping only X and Y. A closed outline of four segments gives five points, the last
        /// equal to the first.
        /// </summary>
        internal static List<SyneLin.OpenModel.Geometry2D.Point2D> GetPoints(CI.Geometry3D.IPolyLine3D line)
        {
            // Capacity is only a hint; the list ends with one point per segment plus one.
            var result = new List<SyneLin.OpenModel.Geometry2D.Point2D>(line.Count * 2);
            var p = line[0].StartPoint;
            result.Add(new SyneLin.OpenModel.Geometry2D.Point2D() { X = p.X, Y = p.Y });

            foreach (ISegment3D segment in line.Segments)
            {
                result.Add(new SyneLin.OpenModel.Geometry2D.Point2D() { X = segment.EndPoint.X, Y = segment.EndPoint.Y });
            }

            return result;
        }

        /// <summary>
        /// Writes a 3D outline as an SVG path from X and Y only: "M" at the first start point, "L"
        /// for straight segments and "A" for arcs. An arc whose centre cannot be found is written
        /// as a straight line.
        /// </summary>
        internal static string GetSvgRegion(CI.Geometry3D.IPolyLine3D line)
        {
            StringBuilder sb = new StringBuilder();
            var p = line[0].StartPoint;
            sb.AppendFormat("M {0} {1}", p.X, p.Y);

            foreach (ISegment3D segment in line.Segments)
            {
                // Segment types other than straight and arc add nothing to the path.
                if (segment.SegmentType == SegmentType.Stright)
                {
                    sb.AppendFormat(" L {0} {1}", segment.EndPoint.X, segment.EndPoint.Y);
                }
                else if (segment.SegmentType == SegmentType.Arc)
                {
                    
                    IArcSegment3D arcSegment3D = segment as IArcSegment3D;

                    IPoint3D arcCenter = new CI.Geometry3D.Point3D();
                    if (!GeomOperation.GetCentrePoint(arcSegment3D, ref arcCenter))
                    {
                        sb.AppendFormat(" L {0} {1}", segment.EndPoint.X, segment.EndPoint.Y);
                    }
                    else
                    {
                        // The radius is written for both SVG radii, so the arc is circular, with
                        // rotation 0.
                        double radius = GeomOperation.GetRadius(arcSegment3D);
                        // angle of chord
                        Vector chord = new Vector(segment.EndPoint.X - segment.StartPoint.X, segment.EndPoint.Y - segment.StartPoint.Y);

                        // The chord midpoint and a normal obtained by rotating the chord a quarter
                        // turn counter-clockwise decide which side the intermediate point lies on.
                        Point middlePoint = new Point(0.5 * (segment.EndPoint.X + segment.StartPoint.X), 0.5 * (segment.EndPoint.Y + segment.StartPoint.Y));
                        Vector normal = new Vector(-chord.Y, chord.X);
                        // Unit vector from the chord midpoint to the intermediate point; its dot
                        // product with the unit normal picks the large-arc flag.
                        Vector center = new Point(arcSegment3D.IntermedPoint.X, arcSegment3D.IntermedPoint.Y) - middlePoint;
                        center.Normalize();
                        normal.Normalize();
                        // Z component of the cross product of the centre-to-start and
                        // centre-to-end vectors; its sign is combined with the side test to pick
                        // the sweep flag.
                        double ccw = (segment.StartPoint.X - arcCenter.X) * (segment.EndPoint.Y - arcCenter.Y) - (segment.StartPoint.Y - arcCenter.Y) * (segment.EndPoint.X - arcCenter.X);

                        int cw = 0;

                        int largeArcFlag = 0;
                        // Example: start (1,0), end (0,1), centre (0,0), intermediate
                        // (0.707,0.707). The normal points to (-1,-1) and the centre vector to
                        // (1,1), so the dot product is negative; ccw = 1, giving flags 0 0 and " A
                        // 1 1 0 0 0 0 1".
                        if (Vector.Multiply(center, normal) > 0)
                        {
                            largeArcFlag = 1;
                            if (ccw < 0)
                            {
                                cw = 0;
                            }
                            else
                            {
                                cw = 1;
                            }
                        }
                        else
                        {
                            largeArcFlag = 0;
                            if (ccw < 0)
                            {
                                cw = 1;
                            }
                            else
                            {
                                cw = 0;
                            }
                        }
                        // Placeholders: radius twice, rotation 0, the large-arc flag, the sweep
                        // flag, then the end point X and Y.
                        sb.AppendFormat(" A {0} {0} 0 {3} {4} {1} {2}", radius, segment.EndPoint.X, segment.EndPoint.Y, largeArcFlag.ToString(), cw.ToString());
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes a 2D polyline as an SVG path. Circular arcs use the radius and direction that the
        /// arc computes from the previous end point, with the large-arc flag always 0; every other
        /// segment becomes a line.
        /// </summary>
        internal static string GetSvgRegion(CI.Geometry2D.IPolyLine2D line)
        {
            StringBuilder sb = new StringBuilder();
            var p = line.StartPoint;
            sb.AppendFormat("M {0} {1}", p.X, p.Y);

            // Each arc needs its own start point, which is the previous segment's end, so the last
            // point is tracked through the loop.
            IdaComPoint2D lastPoint = p;
            foreach (ISegment2D segment in line.Segments)
            {
                if (segment is CircularArcSegment2D arc)
                {
                    Point cnPoint = new Point(lastPoint.X, lastPoint.Y);

                    double r = arc.GetRadius(ref cnPoint);
                    int clockwise = arc.IsCounterClockwise(ref cnPoint);

                    // The integer from IsCounterClockwise is written directly as the sweep flag.
                    sb.AppendFormat(" A {0} {1} 0 0 {4} {2} {3}", r, r, segment.EndPoint.X, segment.EndPoint.Y, clockwise);
                }
                else
                {
                    sb.AppendFormat(" L {0} {1}", segment.EndPoint.X, segment.EndPoint.Y);
                }

                lastPoint = segment.EndPoint;
                
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Adds cut-by-object relations to the last ConnectionData in four ways. Plate-surface cuts
        /// tied to end-plate or stub operations become plate-on-beam cuts. CutBeamParamWrp and
        /// CutPlateParamWrp parameters go through CreateCutBeamByBeam. Gusset parameters replace a
        /// beam's plane cut with an offset one.
        /// </summary>
        public void AddCutBeamByBeam(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddCutBeamByBeam");

            // The list must exist before the CreateCutBeamByBeam overloads append to it without a
            // null check.
            if (openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams == null)
            {
                openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams = new List<CutBeamByBeamData>();
            }

            foreach (IConnectedBeam beam in connectionModel.Beams.Values)
            {
                // The key is built as in AddBeams; a beam without BeamData gives null, and then no
                // relation is added for it.
                SyneLin.OpenModel.Connection.BeamData beamData = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(beam.OriginalModelId) ? GetBeamIdentificator(beam) : beam.OriginalModelId));

                foreach (ICut cut in beam.Cuts)
                {
                    // Only cuts by a surface of a Plate object are linked to operations here.
                    if (cut.CuttingPlane is PlateSurface surface)
                    {
                        IPlate plate = surface.Plate;
                        if (plate is Plate plate3)
                        {
                            // Parameters are matched to the cutting plate through the plate's
                            // OperationId.
                            foreach (KeyValuePair<int, object> parameter in connectionModel.Parameters)
                            {
                                EndPlateParamWrp parameterCutPlate = parameter.Value as EndPlateParamWrp;
                                // A matching end-plate operation takes its weld flag from the
                                // parameter, with Backward method, Opposite orientation, the plane
                                // below and zero offset.
                                if (parameterCutPlate != null && parameterCutPlate.OperationId == plate3.OperationId)
                                {
                                    SyneLin.OpenModel.Connection.PlateData platedata = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(plate3.OriginalModelId) ? GetPlateIdentificator(plate3) : plate3.OriginalModelId));
                                    if (platedata != null && beamData != null)
                                    {
                                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                                        {
                                            CuttingObject = new OpenModel.ReferenceElement(platedata),
                                            ModifiedObject = new OpenModel.ReferenceElement(beamData),
                                            IsWeld = parameterCutPlate.IsWeld,
                                            Method = CutMethod.Backward,
                                            Orientation = CutOrientation.Opposite,
                                            PlaneOnCuttingObject = DistanceComparison.Below,
                                            Offset = 0
                                        });
                                        // The break leaves the parameter loop, so each
                                        // plate-surface cut adds at most one relation.
                                        break;
                                    }
                                }
                                else
                                {
                                    // Any parameter that is not a matching end plate is tried as a
                                    // beam-segment stub. Its relation is the same but never
                                    // welded.
                                    BeamSegmentStubParamWrp gussetParamWrp = parameter.Value as BeamSegmentStubParamWrp;
                                    if (gussetParamWrp != null && gussetParamWrp.OperationId == plate3.OperationId)
                                    {
                                        SyneLin.OpenModel.Connection.PlateData platedata = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(plate3.OriginalModelId) ? GetPlateIdentificator(plate3) : plate3.OriginalModelId));
                                        if (platedata != null && beamData != null)
                                        {
                                            openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                                            {
                                                CuttingObject = new OpenModel.ReferenceElement(platedata),
                                                ModifiedObject = new OpenModel.ReferenceElement(beamData),
                                                IsWeld = false,
                                                Method = CutMethod.Backward,
                                                Orientation = CutOrientation.Opposite,
                                                PlaneOnCuttingObject = DistanceComparison.Below,
                                                Offset = 0
                                            });
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // This second pass runs over all parameters regardless of the beam loop above, so
            // relations from both passes are appended to the same list.
            foreach (KeyValuePair<int, object> parameter in connectionModel.Parameters)
            {
                CutBeamParamWrp parameterCut = parameter.Value as CutBeamParamWrp;
                if (parameterCut != null)
                {
                    // Both ends go through GetReferenceObject; if either is not found, the
                    // overload adds nothing.
                    CreateCutBeamByBeam(openModelContainer, parameterCut, GetReferenceObject(parameterCut.ModifiedObject, openModelContainer), GetReferenceObject(parameterCut.CuttingObject, openModelContainer));
                }
                else
                {
                    // A CutPlateParamWrp may name a member or a plate on each side; the member is
                    // tried first and the plate is used only when no BeamData was found.
                    CutPlateParamWrp parameterCutEndPlate = parameter.Value as CutPlateParamWrp;
                    if (parameterCutEndPlate != null)
                    {
                        var modifedObject = GetReferenceObject(parameterCutEndPlate.ModifiedMember, openModelContainer) ?? GetReferenceObject(parameterCutEndPlate.ModifiedPlate, openModelContainer);
                        var cuttingObject = GetReferenceObject(parameterCutEndPlate.CuttingMember, openModelContainer) ?? GetReferenceObject(parameterCutEndPlate.CuttingPlate, openModelContainer);
                        // The static type of the parameter selects the CutPlateParamWrp overload,
                        // with its fixed Exact and Normal settings.
                        CreateCutBeamByBeam(openModelContainer, parameterCutEndPlate, modifedObject, cuttingObject);
                    }
                    else
                    {
                        object prsName = parameter.Value;
                        GussetParamWrp gussetParamWrp = prsName as GussetParamWrp;
                        if (gussetParamWrp != null)
                        {
                            // The gusset's connected member is found by the usual beam key.
                            var beamData = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(gussetParamWrp.ConnectedMember.OriginalModelId) ? GetBeamIdentificator(gussetParamWrp.ConnectedMember) : gussetParamWrp.ConnectedMember.OriginalModelId));

                            // find the plate
                            IPlate plate = null;
                            // The gusset plate is the first plate in AllPlates whose name equals
                            // the parameter name.
                            foreach (var pl in connectionModel.AllPlates.Values)
                            {
                                if (pl.Name == gussetParamWrp.Name)
                                {
                                    plate = pl;
                                    break;
                                }
                            }

                            if (beamData != null && plate != null)
                            {
                                // No intersection plane, or a missing beam or plate, leaves the
                                // beam's cuts unchanged.
                                CI.Geometry3D.Plane3D plane = GussetCommand3.GetIntersectedPlane(gussetParamWrp.ConnectedMember, plate);

                                if (plane != null)
                                {
                                    var cut = new CutData();
                                    cut.PlanePoint = new SyneLin.OpenModel.Geometry3D.Point3D() { X = plane.PointOnPlane.X, Y = plane.PointOnPlane.Y, Z = plane.PointOnPlane.Z };
                                    cut.NormalVector = new SyneLin.OpenModel.Geometry3D.Vector3D() { X = plane.NormalVector.X, Y = plane.NormalVector.Y, Z = plane.NormalVector.Z };
                                    // The new cut uses a UserDefined direction and the gusset's
                                    // connection gap as its offset.
                                    cut.Direction = CutOrientation.UserDefined;
                                    cut.Offset = gussetParamWrp.ConnectionGap;

                                    // delete old cut
                                    if (beamData.Cuts?.Count > 0)
                                    {
                                        // Removes the first cut whose point and normal match the
                                        // gusset plane, component by component with IsEqual, which
                                        // is typically the plane cut AddBeamCuts wrote for the
                                        // same plate surface.
                                        foreach (var item in beamData.Cuts)
                                        {
                                            if (item.PlanePoint.X.IsEqual(plane.PointOnPlane.X))
                                            {
                                                if (item.PlanePoint.Y.IsEqual(plane.PointOnPlane.Y))
                                                {
                                                    if (item.PlanePoint.Z.IsEqual(plane.PointOnPlane.Z))
                                                    {
                                                        if (item.NormalVector.X.IsEqual(plane.NormalVector.X))
                                                        {
                                                            if (item.NormalVector.Y.IsEqual(plane.NormalVector.Y))
                                                            {
                                                                if (item.NormalVector.Z.IsEqual(plane.NormalVector.Z))
                                                                {
                                                                    beamData.Cuts.Remove(item);
                                                                    // The break is required: removing from a List and
                                                                    // then continuing the same foreach would throw
                                                                    // InvalidOperationException.
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // add new cut
                                    beamData.Cuts ??= new List<CutData>();
                                    // Added even when no old cut matched, creating the list if the
                                    // beam had no cuts.
                                    beamData.Cuts.Add(cut);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a connection part to a reference to its exported data: a beam to its BeamData,
        /// a plate to its PlateData, both by OriginalModelId key. Null comes back for any other
        /// part, for null, or when no data matches.
        /// </summary>
        private SyneLin.OpenModel.ReferenceElement GetReferenceObject(IConnectionPart cutObject, OpenModelContainer openModelContainer)
        {
            // A beam that is not found returns null directly; the plate branch is never tried for
            // it.
            var connectedBeam = cutObject as IConnectedBeam;

            if (connectedBeam != null)
            {
                SyneLin.OpenModel.Connection.BeamData beamData = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(connectedBeam.OriginalModelId) ? GetBeamIdentificator(connectedBeam) : connectedBeam.OriginalModelId));

                if (beamData != null)
                {
                    return new ReferenceElement(beamData);
                }
            }
            else
            {
                var plate = cutObject as IPlate;

                if (plate != null)
                {
                    SyneLin.OpenModel.Connection.PlateData platedata = openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(plate.OriginalModelId) ? GetPlateIdentificator(plate) : plate.OriginalModelId));

                    if (platedata != null)
                    {
                        return new ReferenceElement(platedata);
                    }
                }
            }

            // Callers treat null as "not exported" and skip the relation.
            return null;
        }

        /// <summary>
        /// Turns a CutBeamParamWrp into a relation when both ends resolved. Enum settings are
        /// mapped by name and throw on a name missing in the target enum; without a weld, the weld
        /// size is 0 and the weld type is Fillet.
        /// </summary>
        private static void CreateCutBeamByBeam(OpenModelContainer openModelContainer, CutBeamParamWrp cutBeamParam, SyneLin.OpenModel.ReferenceElement modifedObject, SyneLin.OpenModel.ReferenceElement cuttingObject)
        {
            if (modifedObject != null && cuttingObject != null)
            {
                // The ?? on CutPart applies only if ToString returns null; otherwise the
                // member-one cut part name is parsed.
                CutBeamByBeamData cutBeamByBeamData = new CutBeamByBeamData()
                {
                    CuttingObject = cuttingObject,
                    ModifiedObject = modifedObject,
                    IsWeld = cutBeamParam.IsWeld,
                    WeldThickness = (cutBeamParam.Weld?.Size) ?? 0,
                    WeldType = (WeldType)Enum.Parse(typeof(WeldType), (cutBeamParam.Weld?.WeldType.ToString()) ?? WeldType.Fillet.ToString()),
                    Method = (CutMethod)Enum.Parse(typeof(CutMethod), cutBeamParam.Method.ToString()),
                    Orientation = (CutOrientation)Enum.Parse(typeof(CutOrientation), cutBeamParam.Orientation.ToString()),
                    PlaneOnCuttingObject = (DistanceComparison)Enum.Parse(typeof(DistanceComparison), cutBeamParam.PlaneOnCuttingObject.ToString()),
                    CutPart = (CutPart)Enum.Parse(typeof(CutPart), (cutBeamParam.CutPartOnMem1.ToString() ?? CutPart.IgnoreSegment.ToString()).ToString()),
                    Offset = cutBeamParam.Offset,
                };

                // When the modified beam has the additional-beam flag, CutPart is forced to
                // FirstSegment, whatever the parameter says.
                if (cutBeamParam.ModifiedObject.BeamType.HasFlag(BeamType.AdditionalBeam))
                {
                    cutBeamByBeamData.CutPart = CutPart.FirstSegment;
                }

                openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(cutBeamByBeamData);
            }
        }

        /// <summary>
        /// Relation for a CutPlateParamWrp: only the weld flag and the offset come from the
        /// parameter; method Exact, orientation Normal, plane Below and IgnoreSegment are fixed.
        /// </summary>
        private static void CreateCutBeamByBeam(OpenModelContainer openModelContainer, CutPlateParamWrp cutPlateParam, SyneLin.OpenModel.ReferenceElement modifedObject, SyneLin.OpenModel.ReferenceElement cuttingObject)
        {
            if (modifedObject != null && cuttingObject != null)
            {
                openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].CutBeamByBeams.Add(new CutBeamByBeamData()
                {
                    CuttingObject = cuttingObject,
                    ModifiedObject = modifedObject,
                    IsWeld = cutPlateParam.IsWeld,
                    Method = CutMethod.Exact,
                    Orientation = CutOrientation.Normal,
                    PlaneOnCuttingObject = DistanceComparison.Below,
                    CutPart = CutPart.IgnoreSegment,
                    Offset = cutPlateParam.Offset,
                });
            }
        }

        //
        // Loading
        //

        public void AddLoading(OpenModelContainer openModelContainer, ConnectionDataContract connectionDataContract)
        {
            // Converts the contract's loads into one EC load group, one load case per load effect
            // and internal forces on members. Each member gets two relative sections at 0 and 1,
            // and both receive the same signed forces for every load case.
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddLoading");

            // Any earlier result object is replaced, so results from a previous call are dropped.
            openModelContainer.OpenModelResult = new OpenModelResult { ResultOnMembers = new List<ResultOnMembers>() };

            // A single permanent group with fixed factors (GammaQ 1.35, Dzeta 0.85, GammaG 1 and
            // 1.35) holds every load case.
            LoadGroupEC loadGroupEC = new LoadGroupEC
            {
                Id = 1,
                Name = "LG1",
                Relation = Relation.Standard,
                GroupType = LoadGroupType.Permanent,
                GammaQ = 1.35,
                Dzeta = 0.85,
                GammaGInf = 1,
                GammaGSup = 1.35,
            };
            openModelContainer.OpenModel.AddObject(loadGroupEC);

            // Maps a beam Id to its ResultOnMember so that forces from all load effects for one
            // beam gather on one entry.
            Dictionary<int, ResultOnMember> dictionary = new Dictionary<int, ResultOnMember>();
            ResultOnMembers resultOnMembers = new ResultOnMembers { Members = new List<ResultOnMember>()};

            // Every load effect becomes a permanent prestress-subtype load case that keeps the
            // effect's Id and name.
            foreach (LoadEffectData loadEffect in connectionDataContract.Loads.Values)
            {
                LoadCase loadCase = new LoadCase
                {
                    Id = loadEffect.Id,
                    Name = loadEffect.Name,
                    LoadType = LoadCaseType.Permanent,
                    Type = LoadCaseSubType.PermanentPrestress,
                    Variable = VariableType.Standard,
                    LoadGroup = new ReferenceElement(loadGroupEC)
                };

                openModelContainer.OpenModel.AddObject(loadCase);

                foreach (int intForces in loadEffect.InternalForces)
                {
                    // Force Ids missing from the Forces dictionary are skipped without notice.
                    if (connectionDataContract.Forces.TryGetValue(intForces, out InternalForcesData internalForces))
                    {
                        ResultOnMember resultOnMember;

                        // The first force for a beam creates its entry with sections at relative
                        // positions 0 and 1; later forces reuse it.
                        if (!dictionary.ContainsKey(internalForces.BeamId))
                        {
                            resultOnMember = new ResultOnMember
                            {
                                Member = new Member { Id = internalForces.BeamId, MemberType = MemberType.Member1D },
                                ResultType = ResultType.InternalForces,
                                Results = new List<ResultBase>()
                            };

                            // The Member carries only the Id from the force record, and the code
                            // does not check it against the exported Member1D list.
                            ResultOnSection resultOnSection1 = new ResultOnSection { AbsoluteRelative = AbsoluteRelative.Relative, Position = 0 };
                            resultOnMember.Results.Add(resultOnSection1);

                            ResultOnSection resultOnSection2 = new ResultOnSection { AbsoluteRelative = AbsoluteRelative.Relative, Position = 1 };
                            resultOnMember.Results.Add(resultOnSection2);

                            resultOnMembers.Members.Add(resultOnMember);

                            dictionary[internalForces.BeamId] = resultOnMember;
                        }
                        else
                        {
                            resultOnMember = dictionary[internalForces.BeamId];
                        }

                        // Multipliers by index: 0 N, 1 Qy, 2 Qz, 3 Mx, 4 My, 5 Mz. For a force at
                        // the beam begin the reversed set applies; for example N = 10 and My = 5
                        // are written as -10 and 5 at the begin and as 10 and -5 at the end.
                        float[] resultValues = { 1f, -1f, -1f, 1f, -1f, 1f };
                        float[] resultReverseValues = { -1f, 1f, 1f, -1f, 1f, -1f };

                        float[] multiValues = resultValues;

                        if (internalForces.IsBegin)
                        {
                            multiValues = resultReverseValues;
                        }

                        // Both sections get their own copy of the forces, so a beam with begin and
                        // end records collects two entries per section for the same load case.
                        foreach (ResultBase resultBase in resultOnMember.Results)
                        {

                            if (resultBase is ResultOnSection resultOnSection)
                            {
                                ResultOfInternalForces resultOrForces = new ResultOfInternalForces
                                {
                                    Loading = new ResultOfLoading
                                    {
                                        Id = loadCase.Id,
                                        LoadingType = LoadingType.LoadCase,
                                        Items = new List<ResultOfLoadingItem>()
                                    },
                                };
                                // A single item with coefficient 1 ties the result to its load
                                // case.
                                resultOrForces.Loading.Items.Add(new ResultOfLoadingItem { Coefficient = 1 });

                                resultOrForces.N = internalForces.N * multiValues[0];
                                resultOrForces.My = internalForces.My * multiValues[4];
                                resultOrForces.Qz = internalForces.Vz * multiValues[2];
                                resultOrForces.Mz = internalForces.Mz * multiValues[5];
                                resultOrForces.Qy = internalForces.Vy * multiValues[1];
                                resultOrForces.Mx = internalForces.Mx * multiValues[3];

                                resultOnSection.Results.Add(resultOrForces);
                            }
                        }




                    }
                }

                // The shared ResultOnMembers is added after the first load effect; later effects
                // find it already present.
                if (!openModelContainer.OpenModelResult.ResultOnMembers.Contains(resultOnMembers))
                    openModelContainer.OpenModelResult.ResultOnMembers.Add(resultOnMembers);
            }
        }

        #region Material conversions

        /// <summary>
        /// Returns the cached open-model material for a repeated Id. Otherwise it converts steel,
        /// concrete or bolt grade by type and caches the result; any other type yields null and is
        /// not cached.
        /// </summary>
        private SyneLin.OpenModel.Material.Material GetMaterial(OpenModel.OpenModel openStructModel, IMaterial material)
        {
            ideaLogger.LogInformation($"ConnectionExporter.GetMaterial {material.Name}");
            

            object value = null;
            // The cache is keyed by material Id only, so materials of different kinds with the
            // same Id would share an entry.
            if (matMap.TryGetValue(material.Id, out value))
            {
                return value as SyneLin.OpenModel.Material.Material;
            }

            SyneLin.OpenModel.Material.Material material2 = null;
            switch (material)
            {
                // specific material
                case MaterialSteel _:
                    material2 = FillMatSteel(openStructModel, material as MaterialSteel); break;
                case CI.StructModel.Libraries.Material.MaterialConcrete _:
                    material2 = FillMatConcrete(openStructModel, material as CI.StructModel.Libraries.Material.MaterialConcrete); break;
                case CI.StructModel.Libraries.Material.MaterialBoltGrade _:
                    material2 = FillMatBoltGrade(openStructModel, material as CI.StructModel.Libraries.Material.MaterialBoltGrade);
                    break;
                default:
                    break;
            }
            // Only non-null results are cached, so an unsupported material is tried again on every
            // call.
            if (material2 != null)
            {
                this.matMap.Add(material.Id, material2);
            }
            return material2;
        }



        /// <summary>
        /// Creates the code-specific steel class with its strength values, copies the shared
        /// elastic and thermal properties and adds the result to the model's MatSteel list.
        /// </summary>
        private SyneLin.OpenModel.Material.MatSteel FillMatSteel(OpenModel.OpenModel openStructModel, MaterialSteel materialSteel)
        {
            ideaLogger.LogInformation($"ConnectionExporter.FillMatSteel {materialSteel.Name}");

            SyneLin.OpenModel.Material.MatSteel matSteel;

            // Cases are matched in order on the runtime class; each fills only the strength fields
            // that code defines.
            switch (materialSteel)
            {
                case MatSteelECEN _:
                    matSteel = new SyneLin.OpenModel.Material.MatSteelEc2
                    {
                        fy = ((MatSteelECEN)materialSteel).fy,
                        fy40 = ((MatSteelECEN)materialSteel).fy40,
                        fu = ((MatSteelECEN)materialSteel).fu,
                        fu40 = ((MatSteelECEN)materialSteel).fu40,
                        DiagramType = ((MatSteelECEN)materialSteel).DiagramType,
                        UserDiagram = ConverPolygon(((MatSteelECEN)materialSteel).UserDiagram),
                        MaterialStrength = ConverMaterialStrength(((MatSteelECEN)materialSteel).MaterialStrength),
                    }; break;

                case MatSteelASTM _:
                    matSteel = new SyneLin.OpenModel.Material.MatSteelAISC
                    {
                        fy = ((MatSteelASTM)materialSteel).fy,
                        fy40 = ((MatSteelASTM)materialSteel).fy40,
                        fu = ((MatSteelASTM)materialSteel).fu,
                        fu40 = ((MatSteelASTM)materialSteel).fu40,
                    }; break;
                case MatSteelCAN _:
                    matSteel = new SyneLin.OpenModel.Material.MatSteelCISC()
                    {
                        fy = ((MatSteelCAN)materialSteel).fy,
                        fu = ((MatSteelCAN)materialSteel).fu
                    }; break;
                case MatSteelAUS _:
                    matSteel = new SyneLin.OpenModel.Material.MatSteelAUS()
                    {
                        PhiOMFu = ((MatSteelAUS)materialSteel).PhiOMFu,
                        PhiOMFy = ((MatSteelAUS)materialSteel).PhiOMFy,

                        fu = ((MatSteelAUS)materialSteel).fu,
                        fy = ((MatSteelAUS)materialSteel).fy,

                        MaterialStrength = ConverMaterialStrength(((MatSteelAUS)materialSteel).MaterialStrength),
                    }; break;
                case MatSteelCHN _:
                    matSteel = new SyneLin.OpenModel.Material.MatSteelCHN()
                    {
                        PhiOMFu = ((MatSteelCHN)materialSteel).PhiOMFu,
                        PhiOMFy = ((MatSteelCHN)materialSteel).PhiOMFy,

                        fu = ((MatSteelCHN)materialSteel).fu,
                        fy = ((MatSteelCHN)materialSteel).fy,
                        MaterialStrength = ConverMaterialStrength(((MatSteelCHN)materialSteel).MaterialStrength),
                    }; break;
                case MatSteelHKG _:
                    matSteel = new SyneLin.OpenModel.Material.MatSteelHKG()
                    {
                        GammaOVfu = ((MatSteelHKG)materialSteel).GammaOVfu,
                        GammaOVfy = ((MatSteelHKG)materialSteel).GammaOVfy,

                        fu = ((MatSteelHKG)materialSteel).fu,
                        fy = ((MatSteelHKG)materialSteel).fy,

                        MaterialStrength = ConverMaterialStrength(((MatSteelHKG)materialSteel).MaterialStrength),
                    }; break;
                case MatSteelIND _:
                    matSteel = new SyneLin.OpenModel.Material.MatSteelIND
                    {
                        GammaOVfy = ((MatSteelIND)materialSteel).GammaOVfy,
                        GammaOVfu = ((MatSteelIND)materialSteel).GammaOVfu,

                        fu = ((MatSteelIND)materialSteel).fu,
                        fy = ((MatSteelIND)materialSteel).fy,

                        MaterialStrength = ConverMaterialStrength(((MatSteelIND)materialSteel).MaterialStrength),
                    }; break;
                // An unrecognised steel class gets an EC steel object with only the shared
                // properties filled in below.
                default:
                    matSteel = new SyneLin.OpenModel.Material.MatSteelEc2(); break;
            }

            matSteel.E = materialSteel.E;
            matSteel.G = materialSteel.G;
            matSteel.Id = materialSteel.Id;
            matSteel.IsDefaultMaterial = materialSteel.IsDefaultMaterial;
            matSteel.Name = materialSteel.Name;
            matSteel.OrderInCode = materialSteel.OrderInCode;
            matSteel.Poisson = materialSteel.Poisson;
            matSteel.SpecificHeat = materialSteel.SpecificHeat;
            matSteel.StateOfThermalConductivity = materialSteel.StateOfThermalConductivity;
            matSteel.StateOfThermalExpansion = materialSteel.StateOfThermalExpansion;
            matSteel.StateOfThermalSpecificHeat = materialSteel.StateOfThermalSpecificHeat;
            matSteel.StateOfThermalStrain = materialSteel.StateOfThermalStrain;
            matSteel.StateOfThermalStressStrain = materialSteel.StateOfThermalStressStrain;
            matSteel.ThermalConductivity = materialSteel.ThermalConductivity;
            matSteel.ThermalExpansion = materialSteel.ThermalExpansion;
            matSteel.UnitMass = materialSteel.UnitMass;
            // ConverPolygon and ConverTemperatureCurve return empty objects for null input, so the
            // user curves are never null in the output.
            matSteel.UserThermalConductivityCurvature = ConverPolygon(materialSteel.UserThermalConductivityCurvature);
            matSteel.UserThermalExpansionCurvature = ConverPolygon(materialSteel.UserThermalExpansionCurvature);
            matSteel.UserThermalSpecificHeatCurvature = ConverPolygon(materialSteel.UserThermalSpecificHeatCurvature);
            matSteel.UserThermalStrainCurvature = ConverPolygon(materialSteel.UserThermalStrainCurvature);
            matSteel.UserThermalStressStrainCurvature = ConverTemperatureCurve(materialSteel.UserThermalStressStrainCurvature);

            // Steel is added to the model here, and GetMaterial caches the same object.
            openStructModel.MatSteel.Add(matSteel);

            return matSteel;
        }

        /// <summary>
        /// Creates the code-specific concrete class, copies the shared properties and adds the
        /// result to MatConcrete. Cement class, aggregate type and diagram type of EC concrete are
        /// mapped by enum name.
        /// </summary>
        private SyneLin.OpenModel.Material.MatConcrete FillMatConcrete(OpenModel.OpenModel openStructModel, CI.StructModel.Libraries.Material.MaterialConcrete materialConcrete)
        {
            ideaLogger.LogInformation($"ConnectionExporter.FillMatConcrete {materialConcrete.Name}");

            SyneLin.OpenModel.Material.MatConcrete matConcrete;

            switch (materialConcrete)
            {
                case MatConcreteECEN _:
                    matConcrete = new SyneLin.OpenModel.Material.MatConcreteEc2
                    {
                        CalculateDependentValues = ((MatConcreteECEN)materialConcrete).CalculateDependentValues,
                        Fck = ((MatConcreteECEN)materialConcrete).Fck,
                        Ecm = ((MatConcreteECEN)materialConcrete).Ecm,
                        Epsc1 = ((MatConcreteECEN)materialConcrete).Epsc1,
                        Epsc2 = ((MatConcreteECEN)materialConcrete).Epsc2,
                        Epsc3 = ((MatConcreteECEN)materialConcrete).Epsc3,
                        Epscu1 = ((MatConcreteECEN)materialConcrete).Epscu1,
                        Epscu2 = ((MatConcreteECEN)materialConcrete).Epscu2,
                        Epscu3 = ((MatConcreteECEN)materialConcrete).Epscu3,
                        Fctm = ((MatConcreteECEN)materialConcrete).Fctm,
                        Fctk_0_05 = ((MatConcreteECEN)materialConcrete).Fctk_0_05,
                        Fctk_0_95 = ((MatConcreteECEN)materialConcrete).Fctk_0_95,
                        NFactor = ((MatConcreteECEN)materialConcrete).NFactor,
                        Fcm = ((MatConcreteECEN)materialConcrete).Fcm,
                        StoneDiameter = ((MatConcreteECEN)materialConcrete).StoneDiameter,
                        CementClass = ((SyneLin.OpenModel.Material.ConcCementClass)Enum.Parse(typeof(SyneLin.OpenModel.Material.ConcCementClass), ((MatConcreteECEN)materialConcrete).CementClass.ToString())),
                        AggregateType = ((SyneLin.OpenModel.Material.ConcAggregateType)Enum.Parse(typeof(SyneLin.OpenModel.Material.ConcAggregateType), ((MatConcreteECEN)materialConcrete).AggregateType.ToString())),
                        DiagramType =((SyneLin.OpenModel.Material.ConcDiagramType)Enum.Parse(typeof(SyneLin.OpenModel.Material.ConcDiagramType), ((MatConcreteECEN)materialConcrete).DiagramType.ToString())),
                        SilicaFume = ((MatConcreteECEN)materialConcrete).SilicaFume,
                        PlainConcreteDiagram = ((MatConcreteECEN)materialConcrete).PlainConcreteDiagram,
                        UserDiagram = ConverPolygon(((MatConcreteECEN)materialConcrete).UserDiagram),
                    }; break;

                case CI.StructModel.Libraries.Material.American.MatConcreteACI _:
                    matConcrete = new SyneLin.OpenModel.Material.MatConcreteACI
                    {
                        Fcc = ((CI.StructModel.Libraries.Material.American.MatConcreteACI)materialConcrete).Fcc,
                    }; break;

                // Canadian concrete is exported with the ACI class, taking its Fcc.
                case CI.StructModel.Libraries.Material.Canadian.MatConcreteCAN _:
                    matConcrete = new SyneLin.OpenModel.Material.MatConcreteACI
                    {
                        Fcc = ((CI.StructModel.Libraries.Material.Canadian.MatConcreteCAN)materialConcrete).Fcc,
                    }; break;

                case MatConcreteAUS _:
                    matConcrete = new SyneLin.OpenModel.Material.MatConcreteAUS()
                    {
                        Fcc = ((MatConcreteAUS)materialConcrete).Fcc
                    }; break;
                // The Chinese class receives the source Fcc in its Fck field.
                case MatConcreteCHN _:
                    matConcrete = new SyneLin.OpenModel.Material.MatConcreteCHN()
                    {
                        Fck = ((MatConcreteCHN)materialConcrete).Fcc
                    }; break;
                case MatConcreteHKG _:
                    matConcrete = new SyneLin.OpenModel.Material.MatConcreteHKG()
                    {
                        Fcu = ((MatConcreteHKG)materialConcrete).Fcu,
                        Epscu2 = ((MatConcreteHKG)materialConcrete).Epscu2
                    }; break;
                case MatConcreteIND _:
                    matConcrete = new SyneLin.OpenModel.Material.MatConcreteIND()
                    {
                        Fck = ((MatConcreteIND)materialConcrete).Fck
                    }; break;
                // An unrecognised concrete class gets an EC concrete object with only the shared
                // properties.
                default:
                    matConcrete = new SyneLin.OpenModel.Material.MatConcreteEc2(); break;
            }

            matConcrete.E = materialConcrete.E;
            matConcrete.G = materialConcrete.G;
            matConcrete.Id = materialConcrete.Id;
            matConcrete.IsDefaultMaterial = materialConcrete.IsDefaultMaterial;
            matConcrete.Name = materialConcrete.Name;
            matConcrete.OrderInCode = materialConcrete.OrderInCode;
            matConcrete.Poisson = materialConcrete.Poisson;
            matConcrete.SpecificHeat = materialConcrete.SpecificHeat;
            matConcrete.StateOfThermalConductivity = materialConcrete.StateOfThermalConductivity;
            matConcrete.StateOfThermalExpansion = materialConcrete.StateOfThermalExpansion;
            matConcrete.StateOfThermalSpecificHeat = materialConcrete.StateOfThermalSpecificHeat;
            matConcrete.StateOfThermalStrain = materialConcrete.StateOfThermalStrain;
            matConcrete.StateOfThermalStressStrain = materialConcrete.StateOfThermalStressStrain;
            matConcrete.ThermalConductivity = materialConcrete.ThermalConductivity;
            matConcrete.ThermalExpansion = materialConcrete.ThermalExpansion;
            matConcrete.UnitMass = materialConcrete.UnitMass;
            matConcrete.UserThermalConductivityCurvature = ConverPolygon(materialConcrete.UserThermalConductivityCurvature);
            matConcrete.UserThermalExpansionCurvature = ConverPolygon(materialConcrete.UserThermalExpansionCurvature);
            matConcrete.UserThermalSpecificHeatCurvature = ConverPolygon(materialConcrete.UserThermalSpecificHeatCurvature);
            matConcrete.UserThermalStrainCurvature = ConverPolygon(materialConcrete.UserThermalStrainCurvature);
            matConcrete.UserThermalStressStrainCurvature = ConverTemperatureCurve(materialConcrete.UserThermalStressStrainCurvature);

            openStructModel.MatConcrete.Add(matConcrete);

            return matConcrete;
        }

        /// <summary>
        /// Builds the bolt grade: HKG grades carry Ps, Pbb and Pt, and all others use the base
        /// class; shared properties are copied. This method returns the object without adding it to
        /// any model list; GetMaterial only caches it.
        /// </summary>
        private MaterialBoltGrade FillMatBoltGrade(OpenModel.OpenModel openStructModel, CI.StructModel.Libraries.Material.MaterialBoltGrade materialBoltGrade)
        {
            ideaLogger.LogInformation($"ConnectionExporter.FillMatBoltGrade {materialBoltGrade.Name}");

            MaterialBoltGrade matHKG;

            if (materialBoltGrade is CI.StructModel.Libraries.Material.HKG.MaterialBoltGradeHKG materialBoltGradeHKG)
            {
                matHKG = new SyneLin.OpenModel.Material.MaterialBoltGradeHKG()
                {
                    Ps = materialBoltGradeHKG.Ps,
                    Pbb = materialBoltGradeHKG.Pbb,
                    Pt = materialBoltGradeHKG.Pt,
                };
            }
            else
            {
                matHKG = new SyneLin.OpenModel.Material.MaterialBoltGrade();
            }
                  
            matHKG.E = materialBoltGrade.E;
            matHKG.G = materialBoltGrade.G;
            matHKG.Id = materialBoltGrade.Id;
            matHKG.IsDefaultMaterial = materialBoltGrade.IsDefaultMaterial;
            matHKG.Name = materialBoltGrade.Name;
            matHKG.OrderInCode = materialBoltGrade.OrderInCode;
            matHKG.Poisson = materialBoltGrade.Poisson;
            matHKG.SpecificHeat =materialBoltGrade.SpecificHeat;
            matHKG.StateOfThermalConductivity = materialBoltGrade.StateOfThermalConductivity;
            matHKG.StateOfThermalExpansion = materialBoltGrade.StateOfThermalExpansion;
            matHKG.StateOfThermalSpecificHeat = materialBoltGrade.StateOfThermalSpecificHeat;
            matHKG.StateOfThermalStrain = materialBoltGrade.StateOfThermalStrain;
            matHKG.StateOfThermalStressStrain = materialBoltGrade.StateOfThermalStressStrain;
            matHKG.ThermalConductivity = materialBoltGrade.ThermalConductivity;
            matHKG.ThermalExpansion = materialBoltGrade.ThermalExpansion;
            matHKG.UnitMass = materialBoltGrade.UnitMass;
            matHKG.UserThermalConductivityCurvature = ConverPolygon(materialBoltGrade.UserThermalConductivityCurvature);
            matHKG.UserThermalExpansionCurvature = ConverPolygon(materialBoltGrade.UserThermalExpansionCurvature);
            matHKG.UserThermalSpecificHeatCurvature =ConverPolygon(materialBoltGrade.UserThermalSpecificHeatCurvature);
            matHKG.UserThermalStrainCurvature = ConverPolygon(materialBoltGrade.UserThermalStrainCurvature);
            matHKG.UserThermalStressStrainCurvature = ConverTemperatureCurve(materialBoltGrade.UserThermalStressStrainCurvature);

            return matHKG;
        }

        /// <summary>
        /// Copies the points of a 2D polygon; null input gives an empty polygon, not null.
        /// </summary>
        private SyneLin.OpenModel.Geometry2D.Polygon2D ConverPolygon(IPolygon2D polygon)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ConverPolygon");

            SyneLin.OpenModel.Geometry2D.Polygon2D polygon2D = new SyneLin.OpenModel.Geometry2D.Polygon2D();

            if (polygon != null)
            {
                polygon.ForEach(p =>
                {
                    polygon2D.Points.Add(new SyneLin.OpenModel.Geometry2D.Point2D() { X = p.X, Y = p.Y });
                });
            }

            return polygon2D;
        }

        /// <summary>
        /// Copies each temperature curve with its temperature and points; null input gives an empty
        /// list.
        /// </summary>
        private List<SyneLin.OpenModel.Geometry2D.TemperatureCurve2D> ConverTemperatureCurve(IList<ITemperatureCurve2D> listTemperatureCurve)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ConverTemperatureCurve ");

            List<SyneLin.OpenModel.Geometry2D.TemperatureCurve2D> listTemperatureCurve2D = new List<SyneLin.OpenModel.Geometry2D.TemperatureCurve2D>();

            if (listTemperatureCurve != null)
            {
                listTemperatureCurve.ForEach(tc =>
                {
                    SyneLin.OpenModel.Geometry2D.TemperatureCurve2D temperatureCurve = new SyneLin.OpenModel.Geometry2D.TemperatureCurve2D() { Temperature = tc.Temperature, Points = new List<SyneLin.OpenModel.Geometry2D.Point2D>() };
                    tc.ForEach(p => temperatureCurve.Points.Add(new SyneLin.OpenModel.Geometry2D.Point2D() { X = p.X, Y = p.Y }));
                    listTemperatureCurve2D.Add(temperatureCurve);
                });
            }

            return listTemperatureCurve2D;
        }

        /// <summary>
        /// Copies Fu, Fy and MaxThickness for each entry; null input gives an empty list.
        /// </summary>
        private SyneLin.OpenModel.Material.MaterialStrengthProperty ConverMaterialStrength(MaterialStrengthProperty materialStrengthProperty)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ConverMaterialStrength");

            SyneLin.OpenModel.Material.MaterialStrengthProperty materialStrengt = new SyneLin.OpenModel.Material.MaterialStrengthProperty() { List = new List<SyneLin.OpenModel.Material.MaterialStrength>() };

            if (materialStrengthProperty != null)
            {
                materialStrengthProperty.List.ForEach(ms =>
               {
                   materialStrengt.List.Add(new SyneLin.OpenModel.Material.MaterialStrength() { Fu = ms.Fu, Fy = ms.Fy, MaxThickness = ms.MaxThickness });
               });
            }

            return materialStrengt;
        }

        #endregion
        /// <summary>
        /// Adds every part that is a plate to the last ConnectionData; without any ConnectionData
        /// the plates are silently skipped.
        /// </summary>
        public void AddPlates(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddPlates");

            foreach (IConnectionPart part in connectionModel.Parts.Values)
            {
                IPlate plate = part as IPlate;
                if (plate != null)
                {
                    SyneLin.OpenModel.Connection.PlateData plateData = CreatePlate(plate);
                    if (openModelContainer.OpenModel.Connections.Count > 0)
                    {
                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates ??= new List<PlateData>();
                        openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Plates.Add(plateData);
                    }
                }
            }
        }

        /// <summary>
        /// Builds PlateData from a plate: material name, thickness, Id, key and name, with the
        /// outline moved into the plate's own system and converted to a 2D region. Only the
        /// material name is stored, so plate materials are not added to the model here.
        /// </summary>
        private PlateData CreatePlate(IPlate plate)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.CreatePlate plate {plate.Name}");
            
            PlateData value = new PlateData()
            {
                Material = plate.Material.Name,
                Thickness = plate.Thickness
            };

            value.Id = plate.UniqueId;
            // The key is the OriginalModelId or "Plate{UniqueId}"; cut and bolt exports look
            // plates up by this same key.
            value.OriginalModelId = string.IsNullOrWhiteSpace(plate.OriginalModelId) ? GetPlateIdentificator(plate) : plate.OriginalModelId;
            value.Name = plate.Name;
            // The region is converted after the transform into the plate's local system, so
            // Geometry holds in-plane coordinates.
            CI.Geometry3D.Region3D geometry = new CI.Geometry3D.Region3D(plate.Geometry);
            CI.Geometry3D.Matrix44 lcs = plate.LCS as CI.Geometry3D.Matrix44;
            CI.Geometry3D.Matrix44 lcsRoot = new CI.Geometry3D.Matrix44(CI.Geometry3D.GeomOperation.ToIndoPoint3D(lcs.TransformToGCS(new System.Windows.Media.Media3D.Point3D(0, 0, 0))), lcs.AxisX, lcs.AxisY);
            CI.Geometry3D.GeomOperation.TransformToLCS(lcs, geometry);

            value.Geometry = PolylineHelper.RegionToRegion2DIOM(geometry);

            // The origin is the global position of the local origin; the axes come from the plate
            // system.
            value.Origin = new Point3D() { X = lcsRoot.Origin.X, Y = lcsRoot.Origin.Y, Z = lcsRoot.Origin.Z };
            value.AxisX = new Vector3D() { X = lcsRoot.AxisX.DirectionX, Y = lcsRoot.AxisX.DirectionY, Z = lcsRoot.AxisX.DirectionZ };
            value.AxisY = new Vector3D() { X = lcsRoot.AxisY.DirectionX, Y = lcsRoot.AxisY.DirectionY, Z = lcsRoot.AxisY.DirectionZ };
            value.AxisZ = new Vector3D() { X = lcsRoot.AxisZ.DirectionX, Y = lcsRoot.AxisZ.DirectionY, Z = lcsRoot.AxisZ.DirectionZ };

            return value;
        }

        /// <summary>
        /// Example: UniqueId 42 gives "Plate42".
        /// </summary>
        public string GetPlateIdentificator(IPlate plate)
        {
            return string.Format("Plate{0}", plate.UniqueId.ToString());
        }

        /// <summary>
        /// Adds negative bodies as plates flagged IsNegativeObject, plus the cuts they make. First,
        /// negative general-steel beams become plates from their SolidParamWrp. Then each
        /// plate-opening parameter yields one negative plate per opening geometry, and each of
        /// those cuts its member.
        /// </summary>
        public void AddSolids(IConnectionModel connectionModel, OpenModelContainer openModelContainer, int divisionCylindricalTubes, int divisionRectangularTube)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddSolids");

            // The index of the last ConnectionData is taken once; this method adds no
            // ConnectionData, so it stays valid.
            int indexBlock = openModelContainer.OpenModel.Connections.Count - 1;

            foreach (KeyValuePair<int, IConnectedBeam> item3 in connectionModel.Beams)
            {
                // The same negative beams that AddBeams skipped; they are paired with a
                // SolidParamWrp through an equal name.
                if (item3.Value.BeamType == BeamType.NegativeBeam && item3.Value.CrossSection.CrossSectionType == CrossSectionType.GeneralSteel)
                {
                    foreach (KeyValuePair<int, object> parameter in connectionModel.Parameters)
                    {
                        SolidParamWrp parameterCutSolid = parameter.Value as SolidParamWrp;
                        if (parameterCutSolid != null && item3.Value.Name == parameterCutSolid.Name)
                        {
                            PlateData plateData = new PlateData();
                            // Twelve numbers in order: origin XYZ, then the X, Y and Z axes. Fewer
                            // than twelve values makes the indexing throw.
                            List<double> coordSystem = parameterCutSolid.CoordSystem.ToList();
                            plateData.Origin = new Point3D() { X = coordSystem[0], Y = coordSystem[1], Z = coordSystem[2] };
                            plateData.AxisX = new Vector3D() { X = coordSystem[3], Y = coordSystem[4], Z = coordSystem[5] };
                            plateData.AxisY = new Vector3D() { X = coordSystem[6], Y = coordSystem[7], Z = coordSystem[8] };
                            plateData.AxisZ = new Vector3D() { X = coordSystem[9], Y = coordSystem[10], Z = coordSystem[11] };
                            // The body's thickness is the parameter's AddedMemberLen1, and its
                            // outline is the parameter's custom geometry.
                            plateData.Thickness = parameterCutSolid.AddedMemberLen1;
                            plateData.Geometry = PolylineHelper.RegionToRegion2DIOM(parameterCutSolid.CustomGeometry);
                            plateData.IsNegativeObject = true;
                            // The key falls back to "NegativeBeam{Id}" when the parameter has no
                            // OriginalModelId.
                            plateData.OriginalModelId = string.IsNullOrWhiteSpace(parameterCutSolid.OriginalModelId) ? string.Format("NegativeBeam{0}", item3.Value.Id.ToString()) : parameterCutSolid.OriginalModelId;
                            plateData.Name = item3.Value.Name;
                            plateData.Id = item3.Value.Id;
                            // The material comes from the beam cross-section's first component.
                            SyneLin.OpenModel.Material.Material material = GetMaterial(openModelContainer.OpenModel, item3.Value.CrossSection.Components.Items.FirstOrDefault().Material);
                            plateData.Material = material.Name;

                            if (openModelContainer.OpenModel.Connections.Count > 0)
                            {
                                openModelContainer.OpenModel.Connections[indexBlock].Plates ??= new List<PlateData>();
                                openModelContainer.OpenModel.Connections[indexBlock].Plates.Add(plateData);
                            }

                            // For every cut made by this negative beam, the negative plate cuts
                            // the modified beam exactly; the break keeps it to the first cut whose
                            // modified beam is found.
                            foreach (KeyValuePair<int, object> parameter2 in connectionModel.Parameters)
                            {
                                CutBeamParamWrp parameterCut = parameter2.Value as CutBeamParamWrp;
                                if (parameterCut != null && parameterCut.CuttingObject.Id == item3.Value.Id)
                                {
                                    SyneLin.OpenModel.Connection.BeamData Beamdata = openModelContainer.OpenModel.Connections[indexBlock].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(parameterCut.ModifiedObject.OriginalModelId) ? GetBeamIdentificator(parameterCut.ModifiedObject) : parameterCut.ModifiedObject.OriginalModelId));

                                    if (Beamdata != null)
                                    {
                                        openModelContainer.OpenModel.Connections[indexBlock].CutBeamByBeams ??= new List<CutBeamByBeamData>();
                                        openModelContainer.OpenModel.Connections[indexBlock].CutBeamByBeams.Add(new CutBeamByBeamData()
                                        {
                                            CuttingObject = new ReferenceElement(plateData),
                                            ModifiedObject = new ReferenceElement(Beamdata),
                                            IsWeld = false,
                                            Method = CutMethod.Exact,
                                            Orientation = CutOrientation.Opposite,
                                            PlaneOnCuttingObject = DistanceComparison.Below
                                        });
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Opening plates are numbered after the highest plate Id present after the loop above.
            // Example: with plates up to Id 20, two openings get Ids 21 and 22, named
            // NegativeOpening1 and NegativeOpening2.
            int partCounter = 1;
            int maxID = 0;
            if (openModelContainer.OpenModel.Connections.Count > 0 && openModelContainer.OpenModel.Connections[indexBlock].Plates != null)
            {
                if (openModelContainer.OpenModel.Connections[indexBlock].Plates.Count > 0)
                {
                    // With no plates, maxID stays 0 and numbering starts at 1.
                    maxID = openModelContainer.OpenModel.Connections[indexBlock].Plates.MaxBy(x => x.Id).Id;
                }
            }

            // partCounter is shared across all opening parameters, so names and Ids stay unique
            // across every opening exported here.
            foreach (KeyValuePair<int, object> parameter3 in connectionModel.Parameters)
            {
                if (parameter3.Value is IPlateOpeningParam plateOpeningParam)
                {
                    var memberRoot = plateOpeningParam.Member;
                    var pltInfo = plateOpeningParam.Plate;

                    // The division counts control how finely circular and rectangular tube
                    // openings are split into outline segments.
                    var openings = PlateOpeningCommand.GetGeometryOfOpening(plateOpeningParam, divisionCylindricalTubes, divisionRectangularTube);

                    PlateOpeningCommand.GetCenterPoint(plateOpeningParam,
                        plateOpeningParam.OffsetX,
                        memberRoot, pltInfo);

                    foreach (var opening in openings)
                    {
                        PlateData plateData = new PlateData();
                        // Each opening plate takes the system of the plate it belongs to.
                        plateData.Origin = new Point3D() { X = pltInfo.LCS.Origin.X, Y = pltInfo.LCS.Origin.Y, Z = pltInfo.LCS.Origin.Z };
                        plateData.AxisX = new Vector3D() { X = pltInfo.LCS.AxisX.DirectionX, Y = pltInfo.LCS.AxisX.DirectionY, Z = pltInfo.LCS.AxisX.DirectionZ };
                        plateData.AxisY = new Vector3D() { X = pltInfo.LCS.AxisY.DirectionX, Y = pltInfo.LCS.AxisY.DirectionY, Z = pltInfo.LCS.AxisY.DirectionZ };
                        plateData.AxisZ = new Vector3D() { X = pltInfo.LCS.AxisZ.DirectionX, Y = pltInfo.LCS.AxisZ.DirectionY, Z = pltInfo.LCS.AxisZ.DirectionZ };
                        // The negative plate's thickness is set to twice that of its plate.
                        plateData.Thickness = pltInfo.Thickness * 2;
                        plateData.Geometry = PolylineHelper.RegionToRegion2DIOM(new CI.Geometry2D.Region2D() { Outline = opening });
                        plateData.IsNegativeObject = true;
                        plateData.OriginalModelId = $"NegativeOpening{partCounter}";
                        plateData.Name = $"NegativeOpening{partCounter}";
                        plateData.Id = maxID + partCounter;
                        var material = GetMaterial(openModelContainer.OpenModel, memberRoot.CrossSection.Components.Items.FirstOrDefault().Material);
                        plateData.Material = material.Name;

                        if (openModelContainer.OpenModel.Connections.Count > 0)
                        {
                            openModelContainer.OpenModel.Connections[indexBlock].Plates ??= new List<PlateData>();
                            openModelContainer.OpenModel.Connections[indexBlock].Plates.Add(plateData);
                        }

                        // The member is found by its usual beam key; if it was not exported, the
                        // negative plate is added without a cut.
                        var tmpBeam = openModelContainer.OpenModel.Connections[indexBlock].Beams.Find(x => x.OriginalModelId == (string.IsNullOrWhiteSpace(memberRoot.OriginalModelId) ? GetBeamIdentificator(memberRoot) : memberRoot.OriginalModelId));
                        if (tmpBeam != null)
                        {
                            openModelContainer.OpenModel.Connections[indexBlock].CutBeamByBeams ??= new List<CutBeamByBeamData>();

                            openModelContainer.OpenModel.Connections[indexBlock].CutBeamByBeams.Add(new CutBeamByBeamData()
                            {
                                CuttingObject = new ReferenceElement(plateData),
                                ModifiedObject = new ReferenceElement(tmpBeam),
                                IsWeld = false,
                                Method = CutMethod.Exact,
                                Orientation = CutOrientation.Opposite,
                                PlaneOnCuttingObject = DistanceComparison.Below
                            });
                        }

                        partCounter++;
                    }
                }
            }
        }

        /// <summary>
        /// Exports welds to the last ConnectionData, except welds whose OperationId belongs to a
        /// CutBeamParamWrp; those cuts carry their weld flag, size and type through
        /// CreateCutBeamByBeam.
        /// </summary>
        public void AddWelds(IConnectionModel connectionModel, OpenModelContainer openModelContainer)
        {
            ideaLogger.LogInformation($"ConnectionExporter.ExportToIOMModel.AddWelds");
            

            foreach (IWeld weld in connectionModel.Welds.Values)
            {
                // Set when any CutBeamParamWrp shares the weld's operation; the scan stops at the
                // first match.
                bool found = false;
                foreach (KeyValuePair<int, object> keyValuePair in connectionModel.Parameters)
                {
                    if (keyValuePair.Value is CutBeamParamWrp)
                    {
                        if ((keyValuePair.Value as CutBeamParamWrp).OperationId == weld.OperationId)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    WeldData weldData = new WeldData() { ConnectedPartIds = new List<string>() };

                    // The keys use the same "Beam"/"Plate" fallbacks as AddBeams and CreatePlate.
                    // Non-plate parts and plates of a non-beam assembly add none.
                    foreach (IWeldable connectedPart in weld.ConnectedParts)
                    {
                        if (connectedPart is Plate)
                        {
                            Plate plate = connectedPart as Plate;
                            if (plate.Assembly != null)
                            {
                                if (plate.Assembly is IConnectedBeam)
                                {
                                    IConnectedBeam connectedBeam = plate.Assembly as IConnectedBeam;
                                    if (string.IsNullOrWhiteSpace(connectedBeam.OriginalModelId))
                                    {
                                        weldData.ConnectedPartIds.Add(GetBeamIdentificator(connectedBeam));
                                    }
                                    else
                                    {
                                        weldData.ConnectedPartIds.Add(connectedBeam.OriginalModelId);
                                    }
                                }
                            }
                            else
                            {
                                if (string.IsNullOrWhiteSpace(plate.OriginalModelId))
                                {
                                    weldData.ConnectedPartIds.Add(GetPlateIdentificator(plate));
                                }
                                else
                                {
                                    weldData.ConnectedPartIds.Add(plate.OriginalModelId);
                                }
                            }
                        }
                    }

                    IPoint3D startPoint;
                    IPoint3D endPoint;
                    // Without a related plate edge, both ends become default-constructed points.
                    if (weld.Geometry.RelatedPltEdge != null)
                    {
                        startPoint = weld.Geometry.RelatedPltEdge.StartPoint;
                        endPoint = weld.Geometry.RelatedPltEdge.EndPoint;
                    }
                    else
                    {
                        startPoint = new CI.Geometry3D.Point3D();
                        endPoint = new CI.Geometry3D.Point3D();
                    }

                    weldData.Id = weld.UniqueId;
                    weldData.Material = weld.Material.Name;
                    weldData.Name = weld.Name;
                    weldData.Thickness = weld.Size;
                    // The weld type is mapped by enum name, and a name missing in the target enum
                    // throws.
                    weldData.WeldType = (WeldType)Enum.Parse(typeof(WeldType), weld.WeldType.ToString());
                    weldData.Start = new Point3D() { X = startPoint.X, Y = startPoint.Y, Z = startPoint.Z };
                    weldData.End = new Point3D() { X = endPoint.X, Y = endPoint.Y, Z = endPoint.Z };

                    // Creates the list on first use and appends the weld.
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Welds ??= new List<WeldData>();
                    openModelContainer.OpenModel.Connections[openModelContainer.OpenModel.Connections.Count - 1].Welds.Add(weldData);
                }
            }
        }


    }
}
