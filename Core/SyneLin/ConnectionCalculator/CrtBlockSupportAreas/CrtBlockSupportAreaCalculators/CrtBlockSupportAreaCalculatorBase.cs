using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using ClipperLib;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators
{
    /// <summary>
    /// A code's bearing area by the additional bearing width: each contact region of the base plate
    /// grown by the width c the code gives for the plate's thickness and yield strength and the
    /// concrete's strength (none where the code bears on the plate's own area).
    /// </summary>
    public abstract class CrtBlockSupportAreaCalculatorBase : ISupportingAreaCalculator
    {
        public IList<IRegion2D> GetSupportingRegions(CrtBlockSupportAreaCalculatorData data)
        {
            double c = GetOffset(new OffsetCalcInputData
            {
                BasePlateThickness = data.DefaultBasePlate?.Thickness ?? 0,
                BasePlateFy = (data.DefaultBasePlate?.Material as IMatSteel)?.fy ?? 0,
                CrtBlockFck = data.CrtBlock?.Material?.Fc ?? 0
            });
            if (!(c > 0) || double.IsInfinity(c))
            {
                return data.ContactStressBorderRegions.ToList();
            }

            var clipper = new ClipperController();
            return data.ContactStressBorderRegions.Where(r => r.Outline != null)
                .SelectMany(r => clipper.Offset(r.Outline, c, JoinType.jtMiter, EndType.etClosedPolygon, 0, true, 2.0))
                .Select(outline => (IRegion2D)new Region2D { Outline = outline }).ToList();
        }

        /// <summary>
        /// The additional bearing width c.
        /// </summary>
        public abstract double GetOffset(OffsetCalcInputData data);

        /// <summary>
        /// c = t sqrt(fy / (3 fj)), the width over which the plate as a cantilever carries the
        /// bearing strength fj (EN 1993-1-8 6.2.5(4) and its likes).
        /// </summary>
        protected static double Cantilever(OffsetCalcInputData data, double bearingStrength)
        {
            return bearingStrength > 0 ? data.BasePlateThickness * Math.Sqrt(data.BasePlateFy / (3.0 * bearingStrength)) : 0;
        }
    }
}
