/*
 * Supplies fixed tables of load-combination factors, each table a list of float rows. Most methods
 * return a freshly built literal table on every call, so a caller can change one without affecting
 * later calls. The two builders compute some factors from their arguments into a growable List and
 * then pass it to AddOptionalRow. AlternatePresets repeats most of the PresetExtensions tables,
 * differing in a four-row base table, a nine-entry compact row and a scaled builder with a fixed
 * factor. Row widths vary between seven, eight and nine entries.
 */
using System.Collections.Generic;
using System.Linq;

namespace PurlinChecks
{
    internal static class PresetExtensions
    {
        /// <summary>
        /// Appends one eight-entry row only when the flag is true and otherwise leaves the list
        /// unchanged. The list must be growable: the array-backed tables returned by the getters
        /// are fixed-size, and Add on them throws NotSupportedException.
        /// </summary>
        internal static void AddOptionalRow(this IList<float[]> loadGamma, bool isUseExceptionalAccidentsPsi)
        {
            if (isUseExceptionalAccidentsPsi)
            {
                loadGamma.Add(new[] { 1.0f, 1.0f, 1.0f, 0, 0, 0.2f, 0, 1f });
            }
        }

        /// <summary>
        /// The returned array is fixed-size, so rows can be edited in place but none can be added
        /// or removed.
        /// </summary>
        internal static IList<float[]> GetBaseRows()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 0, 0, 0 },
                new float[] { 1.0f, 1.0f, 1.0f, 0.0f, 1.0f, 0.6f, 0 },
                new float[] { 1.0f, 1.0f, 1.0f, 0.0f, 0.5f, 1.0f, 0 }
            };
        }

        internal static IList<float[]> GetFlatProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 0f, 0f, 0f, 0f, 1.0f }
            };
        }

        /// <param name="q">Liva load on structure</param>
        /// <param name="psi0">factor for combination value of a variable action</param>
        /// <param name="isUseExceptionalAccidentsPsi">
        /// Determines whether use Exceptional accidental situations S5 from ENV 1991-2-1:1995.
        /// Note there are used safety factors instead of ψ0 in the report.
        /// </param>
        internal static IList<float[]> BuildScaledProfiles(double q, float psi0, bool isUseExceptionalAccidentsPsi = false)
        {
            // The threshold is strict: q = 1500 gives 1.05, while q = 1000 gives 0.75.
            float yr = q > 1000 ? 1.05f : 0.75f;
            //w multiplied by safety factor 1,5 in EC0 2.3.2.1(2)P
            float w = 1.5f * psi0;
            var result = new List<float[]>
            {
                new float[] { 1.35f, 1.35f, 1.35f, w, 0, 0, 0 },
                new float[] { 1.15f, 1.15f, 1.15f, 1.5f, 0, 0, 0 },
                new float[] { 1.15f, 1.15f, 1.15f, 0, 1.5f, 0.9f, 0 },
                new float[] { 1.35f, 1.35f, 1.35f, 0, yr, 0.9f, 0 },
                new float[] { 1.15f, 1.15f, 1.15f, 0, yr, 1.5f, 0 }
            };
            // Adds a sixth row when exceptional situations are requested; otherwise five rows are
            // returned.
            result.AddOptionalRow(isUseExceptionalAccidentsPsi);
            return result;
        }

        internal static IList<float[]> GetHeavyProfile()
        {
            return new[] { new float[] { 1.0f, 1.0f, 0, 0, 0, 0, 1.5f } };
        }

        internal static IList<float[]> GetPairedProfiles()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 0.75f, 0, 0.2f, 0, 0 },
                new float[] { 1.0f, 1.0f, 0.75f, 0, 0, 0.2f, 0 }
            };
        }

        internal static IList<float[]> GetLightProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 0, 0, 0, 0, 0.2f }
            };
        }

        /// <summary>
        /// This nine-entry row matches the optional row from AddOptionalRow with a trailing 0
        /// added.
        /// </summary>
        internal static IList<float[]> GetExtendedProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 1.0f, 0, 0, 0.2f, 0, 1f, 0 }
            };
        }

        /// <summary>
        /// Differs from GetExtendedProfile only by moving the final 1 from the eighth entry to the
        /// ninth.
        /// </summary>
        internal static IList<float[]> GetTrailingProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 1.0f, 0, 0, 0.2f, 0, 0, 1f }
            };
        }
    }

    internal static class AlternatePresets
    {
        /// <summary>
        /// This is GetBaseRows with one more row inserted second, which has only 1.0 in the fifth
        /// entry.
        /// </summary>
        internal static IList<float[]> GetQuadProfiles()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 1.0f, 1.0f, 0, 0, 0 },
                new float[] { 1.0f, 1.0f, 1.0f, 0, 1.0f, 0, 0 },
                new float[] { 1.0f, 1.0f, 1.0f, 0, 1.0f, 0.6f, 0 },
                new float[] { 1.0f, 1.0f, 1.0f, 0, 0.5f, 1.0f, 0 }
            };
        }

        internal static IList<float[]> GetFlatProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 0, 0, 0, 0, 1.0f }
            };
        }

        /// <summary>
        /// This matches GetTrailingProfile except that the sixth entry is 0 instead of 0.2.
        /// </summary>
        internal static IList<float[]> GetCompactProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 1.0f, 0, 0, 0, 0, 0, 1f }
            };
        }

        /// <summary>
        /// Produces the same rows as BuildScaledProfiles called with q at or below 1000: the
        /// fifth-entry factor in rows four and five is fixed at 0.75.
        /// </summary>
        internal static IList<float[]> BuildLayersFromScale(float psi0, bool isUseExceptionalAccidentsPsi = false)
        {
            float w = 1.5f * psi0;
            var result = new List<float[]>
            {
                new float[] { 1.35f, 1.35f, 1.35f, w, 0, 0, 0 },
                new float[] { 1.15f, 1.15f, 1.15f, 1.5f, 0, 0, 0 },
                new float[] { 1.15f, 1.15f, 1.15f, 0, 1.5f, 0.9f, 0 },
                new float[] { 1.35f, 1.35f, 1.35f, 0, 0.75f, 0.9f, 0 },
                new float[] { 1.15f, 1.15f, 1.15f, 0, 0.75f, 1.5f, 0 }
            };
            // Same rule as the other builder: five rows, or six when the flag is set.
            result.AddOptionalRow(isUseExceptionalAccidentsPsi);
            return result;
        }

        internal static IList<float[]> GetHeavyProfile()
        {
            return new[] { new float[] { 1.0f, 1.0f, 0, 0, 0, 0, 1.5f } };
        }

        internal static IList<float[]> GetPairedProfiles()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 0.75f, 0, 0.2f, 0, 0 },
                new float[] { 1.0f, 1.0f, 0.75f, 0, 0, 0.2f, 0 }
            };
        }

        internal static IList<float[]> GetLightProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 0, 0, 0, 0, 0.2f }
            };
        }

        internal static IList<float[]> GetExtendedProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 1.0f, 0, 0, 0.2f, 0, 1f, 0 }
            };
        }

        internal static IList<float[]> GetTrailingProfile()
        {
            return new[]
            {
                new float[] { 1.0f, 1.0f, 1.0f, 0, 0, 0.2f, 0, 0, 1f }
            };
        }
    }
}
