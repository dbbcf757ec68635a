/*
 * Static helpers for a connection model. One collects every beam touched by a detailable weld,
 * detailable fastener, changed plate or cut. One builds a multi-line label for a plate. One checks
 * that a clash region is a non-empty solid with a measurable size.
 */
namespace SyneLin.Connections.Tools
{
	using SyneLin.Connections.Model;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class PWCcommon
	{
		/// <summary>
		/// Merges beams from four sources with Union, which already drops repeats under default
		/// equality, and then applies Distinct as well.
		/// </summary>
		public static IEnumerable<IConnectedBeam> GetOnlyBeamsWithAnyOperationOnItself(IConnectionModel model, IEnumerable<IConnectedBeam> calculatedBeams)
		{
			ICollection<IWeld> weldsWithOperations = model.GetDetailableWelds();
			IEnumerable<IConnectedBeam> beamsWithWeldOperations = weldsWithOperations.SelectMany(c => c.Welded.Select(d => (d as IPlate)?.Parent as IConnectedBeam)).Where(c => c != null);
			IEnumerable<IConnectedBeam> beamsWithBoltOperations = model.GetDetailableFasteners().SelectMany(c => c.ConnectorParts.Select(d => d.Fastened.Parent as IConnectedBeam)).Where(c => c != null);
			// A beam counts here when any of its plates has a Template that differs from its
			// CrossSection under the != operator.
			IEnumerable<IConnectedBeam> beamsWithPlateOperations = calculatedBeams.Where(c => c.Plates.Values.FirstOrDefault(d => d.Template != d.CrossSection) != null);
			IEnumerable<object> beamJoinOperations = ((IEnumerable<object>)model.GetOperations()).Where(c => c is ICutBeamParam);
			List<IConnectedBeam> beamsCutted = calculatedBeams.Where(c => c.CutOperations.Count > 0).ToList<IConnectedBeam>();
			if (beamJoinOperations.Any())
			{
				// Beam1 entries of solid type are left out, while Beam2 entries are kept whatever
				// their type.
				IEnumerable<IConnectedBeam> beam1 = beamJoinOperations.Select(c => (c as ICutBeamParam)?.Beam1 as IConnectedBeam).Where(c => c != null && c.BeamType != BeamType.Solid);
				IEnumerable<IConnectedBeam> beam2 = beamJoinOperations.Select(c => (c as ICutBeamParam)?.Beam2).Where(c => c != null);
				beamsCutted.AddRange(beam1);
				beamsCutted.AddRange(beam2);
			}

			return beamsWithWeldOperations.Union(beamsWithBoltOperations)
				.Union(beamsWithPlateOperations)
				.Union(beamsCutted)
				.Distinct();
		}

		public static string GetPlateName(IPlate plt)
		{
			if (TemplatesTools.Exist(plt))
			{
				// Null parts add nothing when concatenated, so an unnamed plate gives its parent's
				// name, a newline and then the thickness.
				return (string.IsNullOrEmpty(plt.Name) ? null : plt.Name + System.Environment.NewLine)
					+ (plt.Parent == null ? null : plt.Parent.Name + System.Environment.NewLine)
					+ plt.Thickness;
			}

			return string.Empty;
		}

		public static bool IsValidClashGeometry(CI.Geometry3D.IRegion3D geometry, CI.Geometry3D.IMatrix44 lcs)
		{
			if (geometry.IsSolid() == false)
			{
				return false;
			}

			var isEmpty = geometry.IsEmpty();
			if (isEmpty)
			{
				return false;
			}

			var geometryTemp = geometry.Transform(lcs).GetExtremes(2);
			// The transformed extent's size vector must be at least 1e-07 long, or the region is
			// treated as degenerate.
			if (Math.Abs(geometryTemp.Size.Length) < 1e-07)
			{
				return false;
			}

			return true;
		}
	}
}
