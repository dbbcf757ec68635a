/*
 * Holds fixed tables of combination coefficient rows in three static classes. Each method builds
 * new arrays on every call, so callers can change a result without affecting later calls. Position
 * i in a row is the factor for load value i; most rows have seven entries, while the fire and
 * special rows have nine. Most methods return float[][], whose Add throws NotSupportedException,
 * but ReducedCombinationTable.UlsCombinations returns a List and passes it to
 * PresetExtensions.AddOptionalRow.
 */
using System.Collections.Generic;

namespace PurlinChecks
{

    internal static class BaseCombinationTable
    {
        internal static IList<float[]> SlsCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 1, 1, 0, 0, 0},
                new float[]{1, 1, 1, 0, 1, 0, 0},
                new float[]{1, 1, 1, 0, 0, 1, 0},
                new float[]{1, 1, 1, 0.7f, 0, 0.7f, 0},
                new float[]{1, 1, 0, 0.7f, 0, 0.7f, 0},
                new float[]{1, 1, 0, 0.6f, 0, 0.6f, 0}
            };
        }

        internal static IList<float[]> SlsRareCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 0, 0, 0, 0, 1},
                new float[]{1, 1, 0, 0.6f, 0, 0, 0.6f},
                new float[]{1, 1, 0, 0, 0.6f, 0, 0.6f}
            };
        }

        /// <summary>
        /// A single row that keeps only position 3, so weighting with it leaves just the load at
        /// that position.
        /// </summary>
        internal static IList<float[]> SlsIlOnlyCombinations()
        {
            return new float[][]
            {
                new float[]{0, 0, 0, 1, 0, 0, 0}
            };
        }

        /// <summary>
        /// Each row puts 1.6f or 1.5f on exactly one of positions 3, 4 and 5.
        /// </summary>
        internal static IList<float[]> UlsCombinations()
        {
            return new float[][]
            {
                new float[]{1.2f, 1.2f, 1.2f, 1.6f, 0, 0.8f, 0},
                new float[]{1.2f, 1.2f, 1.2f, 0, 1.6f, 0.8f, 0},
                new float[]{1.2f, 1.2f, 1.2f, 0.5f, 0, 1.5f, 0},
                new float[]{1.2f, 1.2f, 1.2f, 0, 0.5f, 1.5f, 0}
            };
        }

        internal static IList<float[]> UlsAccidentalCombinations()
        {
            return new float[][]
            {
                new float[]{0.9f, 0.9f, 0, 0, 0, 0, 1.5f}
            };
        }
    }

    internal static class ReducedCombinationTable
    {
        internal static IList<float[]> SlsCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 1, 1, 0, 0, 0},
                new float[]{1, 1, 1, 0, 1, 0, 0},
                new float[]{1, 1, 1, 0, 1, 0.6f, 0},
                new float[]{1, 1, 1, 0, 0.5f, 1, 0}
            };
        }

        internal static IList<float[]> SlsRareCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 0, 0, 0, 0, 1}
            };
        }

        /// <summary>
        /// Nine entries instead of seven, with position 7 set to 1.
        /// </summary>
        internal static IList<float[]> UlsFireCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 1, 0, 0, 0, 0, 1, 0}
            };
        }

        /// <summary>
        /// The three rows go into a resizable List so AddOptionalRow can receive it. addSnowAc
        /// defaults to false and is passed through unchanged.
        /// </summary>
        internal static IList<float[]> UlsCombinations(bool addSnowAc = false)
        {
            List<float[]> combinations = new List<float[]>();
            combinations.Add(new float[]{1.35f, 1.35f, 1.35f, 1.5f, 0, 0, 0});
            combinations.Add(new float[]{1.35f, 1.35f, 1.35f, 0, 1.5f, 0.9f, 0});
            combinations.Add(new float[]{1.35f, 1.35f, 1.35f, 0, 0.75f, 1.5f, 0});
            PresetExtensions.AddOptionalRow(combinations, addSnowAc);
            return combinations;
        }

        internal static IList<float[]> UlsAccidentalCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 0, 0, 0, 0, 1.5f}
            };
        }

        /// <summary>
        /// Same nine-entry layout as UlsFireCombinations, except for 0.2f at position 5.
        /// </summary>
        internal static IList<float[]> UlsSpecialCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 1, 0, 0, 0.2f, 0, 1, 0}
            };
        }
    }

    internal static class AlternativeCombinationTable
    {
        internal static IList<float[]> SlsCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 1, 1, 0, 0.3f, 0},
                new float[]{1, 1, 1, 0.4f, 0, 1, 0},
                new float[]{1, 1, 0, 0, 0, 0, 1}
            };
        }

        internal static IList<float[]> SlsRareCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 0, 0, 0, 0, 1}
            };
        }

        /// <summary>
        /// Weights only the last of the seven positions; it differs from SlsRareCombinations by
        /// zeroing the first two.
        /// </summary>
        internal static IList<float[]> SlsDeadLoadOnlyCombinations()
        {
            return new float[][]
            {
                new float[]{0, 0, 0, 0, 0, 0, 1}
            };
        }

        internal static IList<float[]> UlsCombinations()
        {
            return new float[][]
            {
                new float[]{1.25f, 1.25f, 1.25f, 1.5f, 0, 0.84f, 0},
                new float[]{1.25f, 1.25f, 1.25f, 0.75f, 0, 1.4f, 0}
            };
        }

        /// <summary>
        /// Matches the reduced table's accidental row except for 1.4f instead of 1.5f at position
        /// 6.
        /// </summary>
        internal static IList<float[]> UlsAccidentalCombinations()
        {
            return new float[][]
            {
                new float[]{1, 1, 0, 0, 0, 0, 1.4f}
            };
        }
    }

}
