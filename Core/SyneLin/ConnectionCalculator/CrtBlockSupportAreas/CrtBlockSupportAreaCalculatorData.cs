using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
    /// <summary>
    /// What a bearing area's rule reads: the concrete block, the base plate, the connection's model and its setup,
    /// the contact stress regions of the plate (in its plane) and the centre of the compression.
    /// </summary>
    public class CrtBlockSupportAreaCalculatorData
    {
        public IConcreteBlock CrtBlock { get; set; }

        public IPlate DefaultBasePlate { get; set; }

        public IConnectionModel ConnectionModel { get; set; }

        public PrideZa.ConnectionBasicTypes.Data.IConnectionSetup ConnectionSetup { get; set; }

        public IList<IRegion2D> ContactStressBorderRegions { get; set; } = new List<IRegion2D>();

        public IPoint3D CompressionCenter { get; set; }
    }
}
