using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelvilor.CalcController
{
    [KnownType(typeof(DangerousCombination))]
    public class DangerousCombinations : List<IDangerousCombination>
    {
        public DangerousCombinations()
        {
        }

        public DangerousCombinations(int capacity) : base(capacity)
        {
        }

        public DangerousCombinations(IEnumerable< IDangerousCombination> collection) : base(collection)
        {
        }

        /// <summary>
        /// Multiple results can be in single kombination (one from stress and one one form calcu)
        /// and task has to be done twice - not very effective.
        /// </summary>
        internal void RemoveDuplicitKombi()
        {
            // Walks backwards so RemoveAt never shifts an unvisited index; only neighbours are
            // compared, so repeats further apart stay.
            for (int i = Count - 1; i > 0; i--)
            {
                // Reference comparison: only the same instance counts as a duplicate.
                if (this[i] == this[i - 1])
                {
                    RemoveAt(i);
                }
            }
        }
    }
}
