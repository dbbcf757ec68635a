/*
 * Filters a critical combination's load cases against a map of load multipliers and rebuilds its
 * description, and computes the combined partial-safety and combination factor of a single load
 * case. Both are extension methods; Clean changes the combination in place, while Multiply only
 * reads the load case and returns a number.
 */
using System.Collections.Generic;
using System.Text;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Combinations
{
    public static class CombinationCriticalHelper
    {
        /// <summary>
        /// Keeps a load case only if its type has an entry in loads and neither its coefficient nor
        /// that entry is zero within 1e-10. It then rewrites Description from the survivors, so an
        /// empty result gives an empty description.
        /// </summary>
        public static void Clean(this CombinationCritical cc, IDictionary<Pelvilor.DataModel.TypeOfLoadCase, double> loads)
        {
            IList<LoadCaseCalc> toRemove = new List<LoadCaseCalc>();

            foreach (LoadCaseCalc lc in cc.LoadCase)
            {
                if (loads.ContainsKey(lc.TypeOfLoadCase))
                {
                    double ml_lc = loads[lc.TypeOfLoadCase];

                    // For example, a load case with Coeff 0.7 whose multiplier in loads is 0 is
                    // dropped, because it contributes nothing to the combination.
                    if (lc.Coeff.IsEqual(0, 1e-10) || ml_lc.IsEqual(0, 1e-10))
                        toRemove.Add(lc);
                }
                else
                {
                    toRemove.Add(lc);
                }
            }

            // Removal is done in a second pass because removing items from cc.LoadCase while the
            // first loop is enumerating it would invalidate that enumeration.
            foreach (var lc in toRemove)
            {
                bool removed = cc.LoadCase.Remove(lc);
            }

            // The description lists the remaining cases in order as "Type=Coeff;" pairs, e.g. two
            // cases give "A=1.35;B=1.5;".
            StringBuilder descr = new StringBuilder();
            foreach (LoadCaseCalc lcc in cc.LoadCase)
            {
                descr.Append(lcc.TypeOfLoadCase.ToString() + "=" + lcc.Coeff.ToString() + ";");
            }

            cc.Description = descr.ToString();
        }

        /// <summary>
        /// Multiplies together the factors chosen by the multiply flags, in the order gamma, ξ,
        /// psi0, psi1, psi2. A NaN gamma or psi is skipped rather than spreading NaN. The result is
        /// 0 when no factor was selected or usable. Example: Gamma|Psi0 with gamma 1.5 and psi0 0.7
        /// gives 1.05.
        /// </summary>
        public static double Multiply(this LoadCase lc, Multiply multiply, Combination combination, CountryCode countryCode)
        {
            double? res = null;
            // float.Equals treats NaN as equal to NaN, so this test does detect an unset factor. ξ
            // below has no such check.
            if ((multiply & Pelvilor.DataModel.Multiply.Gamma) == Pelvilor.DataModel.Multiply.Gamma && !lc.Gamma.Equals(float.NaN))
            {
                res = (double)lc.Gamma;
            }

            if ((multiply & Pelvilor.DataModel.Multiply.Jsi_fi) == Pelvilor.DataModel.Multiply.Jsi_fi)
            {
                if (res != null)
                    res *= lc.ξ;
                else
                    res = (double)lc.ξ;
            }

            if ((multiply & Pelvilor.DataModel.Multiply.Psi0) == Pelvilor.DataModel.Multiply.Psi0 && !lc.Psi0.Equals(float.NaN))
            {
                if (res != null)
                {
                    // Slovak SLS combinations of type CZ_GZ_SLS take their own psi0 value instead
                    // of the general one.
                    if (combination.CombinationType == CombinationType.CZ_GZ_SLS && countryCode == CountryCode.SK)
                        res *= lc.Psi0SkSLS;
                    else
                        res *= lc.Psi0;
                }
                else
                    if (combination.CombinationType == CombinationType.CZ_GZ_SLS && countryCode == CountryCode.SK)
                    res = lc.Psi0SkSLS;
                else
                    res = lc.Psi0;
            }

            if ((multiply & Pelvilor.DataModel.Multiply.Psi1) == Pelvilor.DataModel.Multiply.Psi1 && !lc.Psi1.Equals(float.NaN))
            {
                if (res != null)
                    res *= lc.Psi1;
                else
                    res = lc.Psi1;
            }

            if ((multiply & Pelvilor.DataModel.Multiply.Psi2) == Pelvilor.DataModel.Multiply.Psi2 && !lc.Psi2.Equals(float.NaN))
            {
                if (res != null)
                    res *= lc.Psi2;
                else
                    res = lc.Psi2;
            }

            // The zero flag (no factor) leaves an existing product unchanged but turns an empty product into 1
            // instead of the 0 fallback.
            if ((multiply & Pelvilor.DataModel.Multiply.zero) == Pelvilor.DataModel.Multiply.zero)
            {
                if (res != null)
                    res *= 1;
                else
                    res = 1;
            }

            // A null product means no factor applied; 0 is returned in that case.
            return res ?? 0;
        }
    }
}
