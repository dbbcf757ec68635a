using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Point3D = CI.Geometry3D.Point3D;

namespace ZalveVan.Tests.Part038
{
    /// <summary>A small joint model for the connection checks' tests: plates, grids, anchors and a concrete block.</summary>
    internal static class JointModel
    {
        public static IPolyLine3D Rectangle(double x0, double y0, double x1, double y1, double z = 0.0)
        {
            var p = new[] { new Point3D(x0, y0, z), new Point3D(x1, y0, z), new Point3D(x1, y1, z), new Point3D(x0, y1, z) };
            return new PolyLine3D(Enumerable.Range(0, 4).Select(i => (ISegment3D)new LineSegment3D(p[i], p[(i + 1) % 4])));
        }

        public static Connector Bolt(int id, double x, double y, double d = 0.02, double d0 = 0.022, double fub = 8e8, double fyb = 6.4e8, double length = 0.06)
        {
            return new Connector
            {
                UniqueId = id,
                Length = length,
                PositionInGrid = new Point3D(x, y, 0),
                Properties = new ConnectorProperties
                {
                    BoltAssemblyName = "M" + (d * 1000).ToString("0") + " 8.8",
                    GradeName = "8.8",
                    Diameter = d,
                    BoreHole = d0,
                    ConnectorGrossArea = System.Math.PI * d * d / 4,
                    ConnectorTensileArea = 0.78 * System.Math.PI * d * d / 4,
                    fu = fub,
                    fy = fyb
                }
            };
        }

        public static MatSteel Steel(double fy = 2.35e8, double fu = 3.6e8)
        {
            return new MatSteel { fy = fy, fu = fu, E = 2.1e11 };
        }

        /// <summary>A bolt's forces in one shear plane: tension and shear.</summary>
        public static BoltInternalForcesShearPlanes Forces(double n, double qy) => new BoltInternalForcesShearPlanes(new IInternalForce[] { new InternalForce(n, qy, 0, 0, 0, 0) });

        /// <summary>A bolt 50 mm from the plates' edges and 100 mm from its neighbours.</summary>
        public static BearingGeometryData Bearing(int id) => new BearingGeometryData { EdgeDistancesByBoltID = { [id] = new[] { 0.05, 0.05 } }, InternalDistancesByBoltID = { [id] = new[] { 0.1, 0.1 } } };

        /// <summary>An end plate and a flange, 10 mm thick (S235 unless given), joined by one M20 8.8 bolt in one shear plane, in load case ULS.</summary>
        public static (ConnectorData Data, ConnectorLoadData Loads) BoltedJoint(double tension, double shear, IMaterial plates = null)
        {
            var grid = new Grid { Id = 1 };
            grid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 1, Name = "EP", Thickness = 0.01, Material = plates ?? Steel(), Geometry = new Region3D(Rectangle(-0.1, -0.1, 0.1, 0.1)) } });
            grid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 2, Name = "FL", Thickness = 0.01, Material = plates ?? Steel(), Geometry = new Region3D(Rectangle(-0.1, -0.1, 0.1, 0.1)) } });
            grid.Fasteners.Add(Bolt(1, 0, 0));
            var data = new ConnectorData { Grids = new[] { grid }, BoltsAndPreloadedBoltsGrids = new[] { grid }, BoltsLCS = { [1] = new Matrix44() } };
            var loads = new ConnectorLoadData { LoadCases = { [1] = "ULS" } };
            loads.BoltInternalForcesLoadCases[1] = new BoltInternalForces { BoltsForces = { [1] = Forces(tension, shear) } };
            loads.BearingGeometryDataByLoadCaseID[1] = Bearing(1);
            return (data, loads);
        }

        /// <summary>An M20 anchor (fu 400, fy 240 MPa, 0.2 m long) through a 20 mm base plate (S235 unless given) in the middle of a 1 m block (C25 unless given), 20 kN tension under 180 kN of the plate's compression, in load case ULS.</summary>
        public static (ConnectorData Data, ConnectorLoadData Loads) AnchoredBasePlate(IMaterial plate = null, IMatConcrete concrete = null)
        {
            var block = new ConcreteBlock { UniqueId = 5, Depth = 0.6, Geometry = new Region3D(Rectangle(0, 0, 1, 1)), Material = concrete ?? new Concrete() };
            var basePlate = new JointPlate { UniqueId = 9, Name = "BP", Thickness = 0.02, Material = plate ?? Steel(), Geometry = new Region3D(Rectangle(0.3, 0.3, 0.7, 0.7)) };
            var grid = new Grid { Id = 2, ConcreteBlock = block, BasePlate = basePlate, AnchorTypeData = AnchorType.Bolt };
            grid.ConnectedParts.Add(new GridPart { Plate = basePlate });
            grid.Fasteners.Add(Bolt(7, 0.5, 0.5, fub: 4e8, fyb: 2.4e8, length: 0.2));
            var data = new ConnectorData { AnchorGrids = new[] { grid }, BoltsLCS = { [7] = new Matrix44() } };
            var loads = new ConnectorLoadData { LoadCases = { [1] = "ULS" } };
            loads.BoltInternalForcesLoadCases[1] = new BoltInternalForces { BoltsForces = { [7] = Forces(20e3, 0) } };
            loads.BearingGeometryDataByLoadCaseID[1] = Bearing(7);
            loads.ConcreteBlocksStressDataLoadCases[1] = new ConcreteBlocksStressData { [5] = new ConcreteBlockStressData { NormalForceResultant = 180e3, StressArea = 0.09, SupportingArea = 0.81, CompressionCenter = new Point3D(0.5, 0.5, 0) } };
            return (data, loads);
        }
    }

    internal class Connector : IConnector, IConnectionPart
    {
        public int UniqueId { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Parameters { get; set; }
        public bool IsValidForAnalysis { get; set; } = true;
        public ConnectorProperties Properties { get; set; }
        public double Length { get; set; }
        public IPoint3D PositionInGrid { get; set; }
        public BoltHoleType HoleType { get; set; }
        public IConnector Clone() => (IConnector)MemberwiseClone();
        public ISlottedHoleProperties GetSlottedHoleByPlateId(int plateId) => new SlottedHoleProperties { HoleType = HoleType };
        public double GetMaxSlottedHoleSizeFactor() => 1.0;
    }

    internal class JointPlate : SyneLin.Connections.Model.Plate, IOpenPlate
    {
        public IPlate Plate => this;
        public IList<IOpenWeld> MyWelds { get; } = new List<IOpenWeld>();
        public new IRegion3D Geometry { get; set; }
    }

    internal class GridPart : IOpenConnectorGridPart
    {
        public IOpenPlate Plate { get; set; }
    }

    internal class Grid : IOpenConnectorGrid, IOpenAnchorGrid
    {
        public int Id { get; set; }
        public IList<IConnector> Fasteners { get; } = new List<IConnector>();
        public IList<IOpenConnectorGridPart> ConnectedParts { get; } = new List<IOpenConnectorGridPart>();
        public IMatrix44 LCS { get; set; } = new Matrix44();
        public BoltShearType ApplyInteractionBolt { get; set; } = BoltShearType.Bearing;
        public IConcreteBlock ConcreteBlock { get; set; }
        public IOpenPlate BasePlate { get; set; }
        public BasePlateContact BasePlateContact { get; set; }
        public AnchorType AnchorTypeData { get; set; }
        public bool ShearPlaneThread { get; set; } = true;
        public ShearForceTransferMethods ShearForceTransfer { get; set; } = ShearForceTransferMethods.Anchors;
        public IShearIron ShearIron { get; set; }
        public double HeadedStudHeadDiameter { get; set; }
        public double AnchorWasherPlateSize { get; set; }
        public double AnchorHookLength { get; set; }
        public double ReinforcementMandrelDiameter { get; set; }
        public int ConcreteBlockSurfaceId { get; set; }
        public IOpenAnchorGrid CloneOpenAnchorGrid() => (IOpenAnchorGrid)MemberwiseClone();
    }

    internal class Concrete : CI.DataModel.ModelItem, IMatConcrete
    {
        public double Fc { get; set; } = 2.5e7;
        public double UnitMass { get; set; } = 2400;
    }

    internal class ConcreteBlock : IConcreteBlock
    {
        public int UniqueId { get; set; }
        public int Id { get; set; }
        public object Parameters { get; set; }
        public bool IsValidForAnalysis { get; set; }
        public string Name { get; set; } = "CB";
        public double Depth { get; set; }
        public IMatrix44 LCS { get; set; } = new Matrix44();
        public IMatConcrete Material { get; set; } = new Concrete();
        public IRegion3D Geometry { get; set; }
    }

    internal class ConnectorData : IConnectorData
    {
        public IEnumerable<IOpenConnectorGrid> Grids { get; set; } = new List<IOpenConnectorGrid>();
        public IEnumerable<IOpenAnchorGrid> AnchorGrids { get; set; } = new List<IOpenAnchorGrid>();
        public IEnumerable<IOpenPinGrid> PinGrids { get; set; } = new List<IOpenPinGrid>();
        public IEnumerable<IOpenConnectorGrid> BoltsAndPreloadedBoltsGrids { get; set; } = new List<IOpenConnectorGrid>();
        public IDictionary<int, IMatrix44> BoltsLCS { get; set; } = new Dictionary<int, IMatrix44>();
        public IList<int> FillerPlates { get; set; } = new List<int>();
        public IEnumerable<IConnector> ConnectorsInBending { get; set; } = new List<IConnector>();
    }
}
