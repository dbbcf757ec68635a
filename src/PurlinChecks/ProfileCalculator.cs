/*
 * Computes two buckling factors for a purlin web: a parameter derived from the web's Hp value or
 * values, and y_0 derived from table values looked up by the web's St depth. The system passed to
 * the constructor chooses the formula. CSection uses one web; Sleeved and Heb use the smaller and
 * larger Hp of two webs. Any other system yields (0, 0).
 */
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using System;

namespace PurlinChecks
{
    internal class ProfileCalculator
    {
        /// <summary>
        /// Set once in the constructor and read on every ComputeFactors call to pick the formula.
        /// </summary>
        private readonly TalvedexSystem _chosenSystem;

        internal ProfileCalculator(TalvedexSystem chosenSystem)
        {
            _chosenSystem = chosenSystem;
        }

        /// <summary>
        /// web2 is read only on the Sleeved/Heb path, and stiffened only changes the result there;
        /// the CSection path always pairs h1 with h2.
        /// </summary>
        internal (double parameter, double y_0) ComputeFactors(ProfileChars web1, ProfileChars web2, bool stiffened)
        {
            switch (_chosenSystem)
            {
                case TalvedexSystem.CSection:
                    {
                        return GetBucklingParametersForC(web1, stiffened);
                    }
                case TalvedexSystem.Sleeved or TalvedexSystem.Heb:
                    {
                        return GetBucklingParametersForZ(web1, web2, stiffened);
                    }
                default: return (0, 0);
            }
        }

        private (double parameter, double y_0) GetBucklingParametersForZ(ProfileChars web1_ChosenProfileChars, ProfileChars web2_ChosenProfileChars, bool stiffened)
        {
            double minb = Math.Min(web1_ChosenProfileChars[ProfileChar.Hp], web2_ChosenProfileChars[ProfileChar.Hp]);
            double maxb = Math.Max(web1_ChosenProfileChars[ProfileChar.Hp], web2_ChosenProfileChars[ProfileChar.Hp]);
            // For example, with both Hp equal to 1, the sum is 0.01 + 0.01 - 2 = -1.98, and 15 *
            // -1.98 * 0.001 = -0.0297. A zero Hp divides by zero and gives infinity, since these
            // are doubles.
            double alpha = 15 * (10 / (minb * 1000) + 10 / (maxb * 1000) - 2) * 0.001;
            (double h1, double h2, double h3) = GetHValues(web1_ChosenProfileChars);
            double max_h, min_h;
            // Stiffened pairs h1 with h2; unstiffened pairs h1 with the larger h3.
            if (stiffened)
            {
                max_h = h1; min_h = h2;
            }
            else
            {
                max_h = h1; min_h = h3;
            }
            // Traced for row 202, stiffened, with alpha -0.0297: (350² + 116²) / (2 * -0.0297) =
            // 135956 / -0.0594 ≈ -2288821.5.
            double y_0 = (min_h * min_h + max_h * max_h) / (2 * alpha);

            return (alpha, y_0);
        }

        private (double parameter, double y_0) GetBucklingParametersForC(ProfileChars webChar, bool stiffened)
        {
            // This is the Z formula with one Hp used for both terms, so it matches the Z result
            // when both webs share a depth.
            double alpha = 15 * (10 / (webChar[ProfileChar.Hp] * 1000) + 10 / (webChar[ProfileChar.Hp] * 1000) - 2) * 0.001;
            (double h1, double h2, double _) = GetHValues(webChar);
            double max_h = h1, min_h = h2;
            double y_0 = (min_h * min_h + max_h * max_h) / (2 * alpha);

            return (alpha, y_0);
        }

        /// <summary>
        /// Returns the three table values for the section depth (0.202 m reads row 202).
        /// </summary>
        private (double h1, double h2, double h3) GetHValues(ProfileChars web_ChosenProfileChars)
        {
            double h1, h2, h3;
            // The depth in millimetres is truncated toward zero, not rounded, so only values landing
            // exactly on a listed integer select a row.
            switch ((int)(web_ChosenProfileChars[ProfileChar.St] * 1000))
            {
                case 122:
                    {
                        h1 = 56;
                        h2 = 185;
                        h3 = 301;
                        break;
                    }
                case 142:
                    {
                        h1 = 56;
                        h2 = 240;
                        h3 = 308;
                        break;
                    }
                case 172:
                    {
                        h1 = 86;
                        h2 = 290;
                        h3 = 390;
                        break;
                    }
                case 202:
                    {
                        h1 = 116;
                        h2 = 350;
                        h3 = 470;
                        break;
                    }
                case 232:
                    {
                        h1 = 146;
                        h2 = 410;
                        h3 = 583;
                        break;
                    }
                case 262:
                    {
                        h1 = 176;
                        h2 = 460;
                        h3 = 683;
                        break;
                    }
                case 302:
                    {
                        h1 = 195;
                        h2 = 610;
                        h3 = 783;
                        break;
                    }
                case 342:
                    {
                        h1 = 235;
                        h2 = 760;
                        h3 = 933;
                        break;
                    }
                case 402:
                    {
                        h1 = 295;
                        h2 = 1000;
                        h3 = 1213;
                        break;
                    }
                // An unlisted depth gives all zeros, so the callers compute y_0 as 0 / (2 *
                // alpha), which is 0 for any nonzero alpha.
                default:
                    {
                        h1 = 0;
                        h2 = 0;
                        h3 = 0;
                        break;
                    }
            }

            return (h1, h2, h3);
        }
    }
}
