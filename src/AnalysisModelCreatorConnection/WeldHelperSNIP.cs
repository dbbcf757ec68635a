using System.Linq;
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using CI.StructModel.Libraries.CrossSection;

namespace AnalysisModelCreatorConnection
{
	[Obsolete("see commentary")]
	static class WeldHelperSNIP
	{
		/// <summary>
		/// Returns, for each edge weld on a cold-formed or uncoiled beam, the summed line length of
		/// all such welds on that beam. Every weld of one beam maps to the same total, so three 0.1
		/// m welds each get 0.3.
		/// </summary>
		internal static IDictionary<int, double> GetWeldLengthsSNIP(IConnectionModel connectionModel)
		{
			IList<IWeld> unsortedWelds = new List<IWeld>();
			var welds = GetSortedWelds(connectionModel, unsortedWelds);

			IDictionary<int, double> result = new Dictionary<int, double>();
			foreach (var item in welds)
			{
				// Operation groups are merged here, so the total spans all operations on the beam,
				// not one operation.
				var edgeWelds = item.Value.SelectMany(w => w.Value).ToList();
				var weldLength = edgeWelds.Select(w => w.Geometry.Line1.GetLength()).Sum();

				foreach (var weld in edgeWelds)
				{
					// A weld id already present keeps its first total.
					if (!result.TryGetValue(weld.UniqueId, out var length))
					{
						result.Add(weld.UniqueId, weldLength);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Groups MPC welds by beam and then by operation id. Coped welds, welds with no beam, and
		/// welds that are not edge welds on a cold-formed or uncoiled beam go into unsortedWelds
		/// instead.
		/// </summary>
		private static IDictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>> GetSortedWelds(IConnectionModel connectionModel, IList<IWeld> unsortedWelds)
		{
			IDictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>> sortedWelds = new Dictionary<IConnectedBeam, IDictionary<int, IList<IWeld>>>();
			IDictionary<IWeld, IConnectedBeam> weldBeamPairs = GetWeldBeamPairs(connectionModel);
			foreach (var item in connectionModel.Welds)
			{
				if (item.Value != null)
				{
					var weld = item.Value;
					// Welds without UseMPC go into neither collection.
					if (weld.UseMPC)
					{
						// A coped weld is set aside before any beam lookup.
						if (item.Value.WeldType.HasFlag(WeldTypeCode.Coped))
						{
							unsortedWelds.Add(item.Value);
							continue;
						}
						// is edge weld to cold formed cross-section
						if (weldBeamPairs.TryGetValue(item.Value, out IConnectedBeam connectedBeam))
						{
							if (GetIsEdgeWeld(item.Value, connectedBeam))
							{
								if (connectedBeam.IsUncoiled || IsColdFormed(connectedBeam))
								{ 
									if (!sortedWelds.TryGetValue(connectedBeam, out IDictionary<int, IList<IWeld>> beamWelds))
									{
										beamWelds = new Dictionary<int, IList<IWeld>>();
										sortedWelds.Add(connectedBeam, beamWelds);
									}

									if (!beamWelds.TryGetValue(weld.OperationId, out IList<IWeld> welds))
									{
										welds = new List<IWeld>();
										beamWelds.Add(weld.OperationId, welds);
									}

									welds.Add(weld);
									// Skips the fallback below so a grouped weld never lands in
									// unsortedWelds as well.
									continue;
								}
							}
							unsortedWelds.Add(item.Value);
						}
						else
						{
							unsortedWelds.Add(item.Value);
						}
					}
				}
			}

			return sortedWelds;
		}

		private static bool GetIsEdgeWeld(IWeld weld, IConnectedBeam beam)
		{
			// We want to implement weld length effect in the load effects for the edge welds only. 
			// For cold formed sections, a weld goes along the whole beam profile, so we need to find 
			// "real" edge welds (edge to the plates) but not (edge to the beam profile). 
			if (beam.IsUncoiled || IsColdFormed(beam))
			{
				// comparison of both vectors is sufficient; if needed, local coordinate system could be evaluated
				if (weld.Geometry.RelatedPltEdge is not null && GeomOperation.IsCollinear(weld.Geometry.RelatedPltEdge.GetVectorX(), beam.LCS.AxisX, 1e-10))
				{
					// weld to plate edge, no relation to the beam profile
					return false;
				}

				// Any weld on a cold-formed or uncoiled beam counts as an edge weld unless its
				// plate edge runs parallel to the beam axis.
				return true;
			}

			return false;
		}

		private static bool IsColdFormed(IConnectedBeam edgeBeam)
		{
			// Only the ColdFormedPZK type counts here; uncoiled beams are tested separately by
			// callers.
			if (edgeBeam.CrossSection.CrossSectionType == CrossSectionType.ColdFormedPZK)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only MPC welds are mapped, and a weld whose beam cannot be found is left out.
		/// Dictionary.Add throws if a weld key repeats.
		/// </summary>
		private static IDictionary<IWeld, IConnectedBeam> GetWeldBeamPairs(IConnectionModel connectionModel)
		{
			IDictionary<IWeld, IConnectedBeam> pairs = new Dictionary<IWeld, IConnectedBeam>();
			foreach (var item in connectionModel.Welds)
			{
				if (item.Value != null && item.Value.UseMPC)
				{
					if (RodWelded(item.Value))
					{
						// use rod parts to get beam
						IConnectedBeam beam = null;
						IPlate plate = null;
						if (AnalysisModelCreatorOperations.GetRODparts(item.Value, ref beam, ref plate))
						{
							pairs.Add(item.Value, beam);
						}
					}
					else
					{
						// A weld with no beam among its parts takes its beam from the plate at
						// index 1, which needs at least two connected parts.
						var beam = AnalysisModelCreatorOperations.GetPlateBeam(item.Value.ConnectedParts[1] as IPlate, connectionModel);
						if (beam is not null)
						{
							pairs.Add(item.Value, beam);
						}
					}
				}
			}
			return pairs;
		}

		/// <summary>
		/// True as soon as any connected part is a beam.
		/// </summary>
		private static bool RodWelded(IWeld wld)
		{
			foreach (IWeldable part in wld.ConnectedParts)
			{
				if (part is IConnectedBeam)
				{
					return true;
				}
			}

			return false;
		}

	}
}
