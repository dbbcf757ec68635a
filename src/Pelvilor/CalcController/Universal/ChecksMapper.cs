/*
 * Caches per-member calculation results for result checks in three dictionaries: boolean flags by
 * string key, 3D extremes by member id, load case and index, and beam checks by member id joined
 * to a result id. Callers store values with the Add methods and read them back through the
 * matching Try methods.
 */
using System.Collections.Generic;

using Pelvilor.Common;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Universal
{
	// Trida uchovavajici jednotlive ruzne vysledky z vypoctu pro kontroly vysledku.
	public class ChecksMapper
	{
		private readonly IDictionary<string, bool> batchResultsDictionary = new Dictionary<string, bool>();

        private readonly IDictionary<(int, int, int), CombinationResultsExtremeIndex3D> extremes3DDictionary = new Dictionary<(int, int, int), CombinationResultsExtremeIndex3D>();

		private readonly IDictionary<string, BeamChecks> beamChecksDictionary = new Dictionary<string, BeamChecks>();
		public ChecksMapper()
		{
		}
        public void ClearAllChecks()
        {
            // Only beam checks are emptied; flags and extremes stay cached.
            beamChecksDictionary.Clear();
        }

        internal void AddResult(MemberData memberData, int icase, int index, CombinationResultsExtremeIndex3D extremes)
		{
			// The key stores index + 1, as TryGetResult does, so lookups match; a repeated key
			// keeps the first extremes.
			if (!extremes3DDictionary.ContainsKey((memberData.Id, icase, index + 1)))
            {
				extremes3DDictionary.Add((memberData.Id, icase, index + 1), extremes);
			}
		}

		internal void AddCheck(MemberData memberData, string resultId, BeamChecks beamChecks)
		{
			// The key joins id and result id, so member 12 with "N1" gives "12-N1"; a repeated key
			// throws.
			beamChecksDictionary.Add(memberData.Id.ToString() + "-" + resultId, beamChecks);
		}

		internal bool TryGetFlag(string key, out bool resultsInCache)
		{
			return batchResultsDictionary.TryGetValue(key, out resultsInCache);
		}

		internal void AddFlag(string key, bool resultsInCache)
		{
			// A repeated key throws.
			batchResultsDictionary.Add(key, resultsInCache);
		}
		internal bool TryGetResult(MemberData memberData, int icase, int index, out CombinationResultsExtremeIndex3D extremes)
		{
			return extremes3DDictionary.TryGetValue((memberData.Id, icase, index + 1), out extremes);
		}

		internal bool TryGetCheck(MemberData memberData, string resultId, out BeamChecks beamChecks)
		{
			return beamChecksDictionary.TryGetValue(memberData.Id.ToString() + "-" + resultId, out beamChecks);
		}
	}
}
