using System.Collections.Generic;
using System.Linq;

namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// The detailing rules an item breaks. All are satisfied when none is reported; the report's
    /// status passes when every reported one is only a recommendation.
    /// </summary>
    public abstract class DetailingChecks : IDetailingChecks
    {
        public IList<DetailingCheck> Results { get; } = new List<DetailingCheck>();

        public void AppendDetailingCheck(DetailingCheck detailingCheck)
        {
            Results.Add(detailingCheck);
        }

        public bool AreAllDetailingChecksSatisfying()
        {
            return Results.Count == 0;
        }

        public bool IsDetailingStatusForReportOK()
        {
            return Results.All(r => r.IsRecommendation);
        }
    }
}
