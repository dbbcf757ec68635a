using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas
{
    /// <summary>
    /// The side-face areas of a shear lug's concrete breakout toward each edge of its block: the cone
    /// spreads 1.5 c1 to either side of the lug (cut by the neighbouring edges at c2) and reaches
    /// down 1.5 c1 below the lug's embedded length (cut by the block's depth); c1 is the lug's
    /// distance (from the base plate grid's origin) to the edge.
    /// </summary>
    public class ShearLugShearBreakoutAreaCalculator
    {
        private readonly IShearIron shearIron;
        private readonly IOpenAnchorGrid grid;
        private readonly IConcreteBlock concreteBlock;

        public ShearLugShearBreakoutAreaCalculator(IShearIron shearIron, IOpenAnchorGrid grid, IConcreteBlock concreteBlock)
        {
            this.shearIron = shearIron;
            this.grid = grid;
            this.concreteBlock = concreteBlock;
        }

        public IDictionary<ISegment3D, double> GetSegmentProjectionAreas()
        {
            var result = new Dictionary<ISegment3D, double>();
            IList<ISegment3D> edges = concreteBlock.Geometry.Outline.Segments;
            IPoint3D lug = concreteBlock.LCS.TransformToLCS(grid.LCS.Origin);
            double embedded = Math.Max(0.0, shearIron.Length - (grid.BasePlateContact?.Thickness ?? 0.0));
            double width = CalculatorUtil.IsCrossSectionCircular(shearIron.CrossSection)
                ? 2.0 * CalculatorUtil.GetCircularCrossSectionRadius(shearIron.CrossSection).Value
                : shearIron.CrossSection.Bounds.IsEmpty ? 0.0 : shearIron.CrossSection.Bounds.Width;
            for (int i = 0; i < edges.Count; i++)
            {
                double c1 = Distance(edges[i], lug);
                double c2a = Distance(edges[(i + edges.Count - 1) % edges.Count], lug);
                double c2b = Distance(edges[(i + 1) % edges.Count], lug);
                double horizontal = Math.Min(1.5 * c1, c2a) + width + Math.Min(1.5 * c1, c2b);
                double vertical = Math.Min(embedded + 1.5 * c1, concreteBlock.Depth);
                result[edges[i]] = horizontal * vertical;
            }
            return result;
        }

        private double Distance(ISegment3D edge, IPoint3D point)
        {
            IPoint3D a = concreteBlock.LCS.TransformToLCS(edge.StartPoint), b = concreteBlock.LCS.TransformToLCS(edge.EndPoint);
            double dx = b.X - a.X, dy = b.Y - a.Y, length = Math.Sqrt(dx * dx + dy * dy);
            return length > 0.0 ? Math.Abs(dx * (point.Y - a.Y) - dy * (point.X - a.X)) / length : 0.0;
        }
    }
}
