using System;
using System.Linq;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator.Helpers
{
    /// <summary>
    /// Comparisons of anchor grids.
    /// </summary>
    public static class CalcHelper
    {
        /// <summary>Two grids under one base plate on one concrete block.</summary>
        public static bool AreGridsEqual(IOpenAnchorGrid a, IOpenAnchorGrid b)
        {
            return a.BasePlate?.UniqueId == b.BasePlate?.UniqueId && a.ConcreteBlock?.UniqueId == b.ConcreteBlock?.UniqueId;
        }

        /// <summary>Two grids whose anchors are of one kind, assembly, diameter and length.</summary>
        public static bool AreAnchorsInGridsEqual(IOpenAnchorGrid a, IOpenAnchorGrid b)
        {
            IConnector ca = a.Fasteners.FirstOrDefault(), cb = b.Fasteners.FirstOrDefault();
            if (ca == null || cb == null)
            {
                return ca == cb;
            }

            return a.AnchorTypeData == b.AnchorTypeData
                && ca.Properties.BoltAssemblyName == cb.Properties.BoltAssemblyName
                && Math.Abs(ca.Properties.Diameter - cb.Properties.Diameter) < 1e-9
                && Math.Abs(ca.Length - cb.Length) < 1e-9;
        }
    }
}
