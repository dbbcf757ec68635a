/*
 * Checks a shear lug against the concrete in two ways: bearing of the lug face on the concrete,
 * and cone breakout towards the edges of the concrete block. Initialize stores the lug, the anchor
 * grid, the lug force vector and a projected breakout area for each block outline segment, and
 * copies the concrete strength into ctx. ExecuteChecks runs the bearing check first, because that
 * check converts the force vector into global coordinates and the breakout check reads that
 * converted vector. The governing unity check is the larger of the two ratios, and the base class
 * then sets the maximum and the status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using Point = System.Windows.Point;

namespace PrideZa.ConnectionCheckAUS
{
	public class BasePlateShearLugCalculatorAUS : BasePlateShearCalculatorAUS
	{
		readonly BasePlateShearCheckResDataExt ctx;
		private readonly SteelAUS steelSettings;

		private IShearIron shearIron { get; set; }
		private IOpenAnchorGrid anchorGrid { get; set; }
		/// <summary>
		/// Keyed by the segments of the concrete block outline. Every segment that the force points
		/// towards is looked up, so the dictionary must hold an entry for each of them.
		/// </summary>
		IDictionary<ISegment3D, double> segmentProjectioAreas { get; set; }
		private Vector3D shearLugVecGCS { get; set; }
		private Vector3D basePlateShearLugForceVector { get; set; }
		IConcreteBlock concreteBlock { get; set; }

		public BasePlateShearLugCalculatorAUS(BasePlateShearCheckResDataExt ctx, SteelAUS steelSettings) : base(ctx, steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		/// <summary>
		/// Initialize the load case, shearIron, baseplacteShearForceVector
		/// </summary>
		public void Initialize(KeyValuePair<int, string> lc, IShearIron shearIron, Vector3D basePlateShearLugForceVector, IOpenAnchorGrid anchorGrid, IDictionary<ISegment3D, double> segmentProjectionAreas)
		{
			Initialize(anchorGrid.BasePlate, lc);
			this.anchorGrid = anchorGrid;
			this.basePlateShearLugForceVector = basePlateShearLugForceVector;
			this.shearIron = shearIron;
			this.anchorGrid = anchorGrid;
			concreteBlock = anchorGrid.ConcreteBlock;
			segmentProjectioAreas = segmentProjectionAreas;

			ctx.ConeBreakoutCheckType = steelSettings.Calculation.Analysis.AnalysisGeneral.ConcreteBreakoutResistance;
			ctx.Fc = anchorGrid.ConcreteBlock.Material.Fc;
			ctx.ShearForceTransferMethod = anchorGrid.ShearForceTransfer;
		}


		/// <summary>
		/// Calculate the basePlate force in GCS
		/// </summary>
		private void SetShearLugForceVectorInGCS()
		{
			// The result is kept in a field because the bearing magnitude, the projection width
			// and every edge test in the breakout check all use this global vector.
			shearLugVecGCS = CalculatorUtil.GetShearForceVectorInGCS(basePlateShearLugForceVector, anchorGrid.BasePlate, shearIron);
		}

		/// <summary>
		/// The projected area is the loaded width times the embedded length. For a circular section
		/// the width is the diameter. For any other section it is twice the larger projected offset
		/// of the two bottom bounds corners from the local origin.
		/// </summary>
		private void GetShearLugProjectionArea()
		{
			var isCrossSectionCircular = CalculatorUtil.IsCrossSectionCircular( shearIron.CrossSection);
			// Starting at MinValue lets the first corner always set the width.
			double ProjectionTemp = double.MinValue;
			if (!isCrossSectionCircular)
			{
				var rect = shearIron.CrossSection.Bounds;
				Vector3D axisZ = anchorGrid.LCS.AxisZ;
				// The offset of each corner is projected onto this normalized product of the force
				// vector and the grid Z axis.
				Vector3D axisZVector = (shearLugVecGCS * axisZ).Normalize;
				List<Point> points = new List<Point>();
				points.Add(rect.BottomLeft);
				points.Add(rect.BottomRight);
				foreach (var po in points)
				{
					var p1 = anchorGrid.LCS.TransformToGCS(AnalyticGeometryCalculator.ConvertPointToIPoint3D(po));
					// Both the corner and the local origin are transformed, so the offset is
					// measured in global coordinates relative to the grid origin.
					var p0 = anchorGrid.LCS.TransformToGCS(AnalyticGeometryCalculator.ConvertPointToIPoint3D(new Point(0, 0)));
					ProjectionTemp = Math.Max(Math.Abs(new Vector3D(p1.X - p0.X, p1.Y - p0.Y, p1.Z - p0.Z) | axisZVector) * 2, ProjectionTemp);
				}
			}
			else
				ProjectionTemp = CalculatorUtil.GetCircularCrossSectionRadius(shearIron.CrossSection).Value * 2;

			// The contact thickness is cut from the lug length and clamped at zero. Example: width
			// 0.1, length 0.2 and contact 0.02 give an area of 0.1 · 0.18 = 0.018.
			double BasePlateHoles = anchorGrid.BasePlateContact != null ? Math.Max(anchorGrid.BasePlateContact.Thickness, 0) : 0;
			ctx.ShearLugProjectionArea = ProjectionTemp * (shearIron.Length - BasePlateHoles);
		}

		public override void ExecuteChecks()
		{
			BearingCapacityCheck();
			ShearLugConeBreakoutCheck();
			UnityCheckBearingCapacityExt();
			UnityCheckExt();
			MaxUnityCheckExt();
			CheckStatusExt();
		}

		/// <summary>
		/// Calculates the BasePlate Shear Resistance
		/// </summary>
		void BearingCapacityCheck()
		{
			SetShearLugForceVectorInGCS();

			ctx.ShearLugForce = shearLugVecGCS.Magnitude;

			GetShearLugProjectionArea();

			// Example: PhiBr 0.6, Fc 32e6 and area 0.018 give Pbr = 0.85 · 0.6 · 32e6 · 0.018 =
			// 293,760.
			ctx.Pbr = 0.85 * ctx.PhiBr * ctx.Fc * ctx.ShearLugProjectionArea;
		}

		void ShearLugConeBreakoutCheck()
		{
			// With these start values, if no edge faces the force, the breakout ratio stays 0 and
			// only bearing governs.
			ctx.Vcb = double.MaxValue;
			ctx.UnityCheckConeBreakoutResistance = 0;

			foreach (var edge in concreteBlock.Geometry.Outline.Segments)
			{
				var vectorConcreteBlockEdge = AnalyticGeometryCalculator.GetVectorFromSegment(edge);
				var vectorZ = new Vector3D(0, 0, 1);
				var areaProductVector = vectorConcreteBlockEdge * vectorZ;
				// This is the component of the lug force along the normalized edge product. Only
				// edges with a positive component, which the force pushes towards, are checked.
				var coneAngleCheck = shearLugVecGCS | areaProductVector.Normalize;
				if (coneAngleCheck > 0)
				{
					double avcArea = segmentProjectioAreas[edge];
					// Each facing edge gets its own resistance from its own projected area. The
					// edge with the highest ratio of force component to resistance is kept, and
					// its area, resistance and component are stored with that ratio.
					double vcb = ctx.PhiS * 0.33 * Math.Sqrt(ctx.Fc) * avcArea * 1000;
					double unityCheckConeBreakout = coneAngleCheck / vcb;
					if (unityCheckConeBreakout > ctx.UnityCheckConeBreakoutResistance)
					{
						ctx.AvcConeBreakoutArea = avcArea;
						ctx.Vcb = vcb;
						ctx.ShearLugForceComponent = coneAngleCheck;
						ctx.UnityCheckConeBreakoutResistance = unityCheckConeBreakout;
					}
				}
			}
		}

		void UnityCheckBearingCapacityExt()
		{
			// The full lug force magnitude is compared with the bearing resistance Pbr.
			ctx.UnityCheckBearingCapacity = ctx.ShearLugForce / ctx.Pbr;
		}

		protected override void UnityCheckExt()
		{
			// The larger of the bearing ratio and the worst edge breakout ratio governs the lug.
			ctx.UnityCheck = new[] {
				ctx.UnityCheckBearingCapacity,
				ctx.UnityCheckConeBreakoutResistance }.Max();
		}
	}
}
