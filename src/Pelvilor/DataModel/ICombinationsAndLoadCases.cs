/*
 * Groups a model's three combination sets, one for each combination group, with its list of load
 * cases; every member has a setter.
 */
using System.Collections.Generic;

namespace Pelvilor.DataModel
{
    public interface ICombinationsAndLoadCases
    {
        CombinationsData CombinationsULS { get; set; }

        CombinationsData CombinationsSLS { get; set; }

        CombinationsData CombinationsAccidental { get; set; }

        List<LoadCase> LoadCases { get; set; }
    }
}
