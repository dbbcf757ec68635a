/*
 * Builds bending-moment distributions for a purlin span from its length l and a uniform load q,
 * and passes them to the calculator's biaxial interaction check. Each builder returns a
 * StabilityLoadData with a buckling length Lcr, end moments Mh0 and Mh1, and a moment Ms placed at
 * relative position 0.5. ComputeMaxMoment combines three of these builders with
 * CreateSectionForces and returns the largest of four interaction results. GetPurlinSectionForces
 * gives four SectionForces points for one span, and the Get...Factors methods return fixed factor
 * triples selected by the index i.
 */
namespace PurlinChecks
{
    using System;
    using System.Collections.Generic;
    using Pelvilor.CalcController.Checks;
    using Pelvilor.Common.Helpers;
    using Pelvilor.DataModel.Purlins;
    using Pelvilor.DataModel.Profiles;
    using CheckParameters = PurlinChecks.ProfileCheckCalculator3.CheckParameters;
    using StabilityLoadData = PurlinChecks.ProfileCheckCalculator3.StabilityLoadData;

    internal sealed partial class PurlinCheck : PurlinReportBase
    {
        /// <summary>
        /// Runs the interaction check twice with the same sects, beta and supports: once with end
        /// and span forces built from a_1, once with forces built from a_2. Only a_3 drives sects.
        /// The index i must be 0 to 4, or BuildSectionForcesC throws.
        /// </summary>
        private double ComputeMaxMoment(ProfileCheckCalculator3 calculator, SameSpanData data, ProfileChars profile, double a_1, double a_2, double a_3, int i, CheckParameters[] supports, double beta)
        {
            var sects = BuildSectionForcesC(data.BayLength, a_3, i);
            var overlap = profile.GetHebOverlap();
            // Half the profile overlap is the offset from the span end where BuildEndForces
            // evaluates its extra moment; end_2 below uses the same offset.
            var end_1 = BuildEndForces(data.BayLength, a_1, overlap / 2);
            var sc = ProfileCheckCalculator3.CreateSectionForces(data.System, a_3, data.BayLength, i, 0);
            // BuildSectionForcesC leaves MedMkp unset, so it is filled here from the M of the
            // first element of CreateSectionForces for the same system, load a_3 and index i.
            sects.MedMkp = sc[0].M;

            var end_2 = BuildEndForces(data.BayLength, a_2, overlap / 2);
            var midSection_permanent = BuildSectionForcesA(data.BayLength, a_1, i);
            var midSection_temporary = BuildSectionForcesA(data.BayLength, a_2, i);

            var interaction_init = calculator.CalculateMaxBiaxialInteraction(profile, end_1, sects, midSection_permanent, beta, supports);
            var interaction_max = calculator.CalculateMaxBiaxialInteraction(profile, end_2, sects, midSection_temporary, beta, supports);

            // Both components of both interaction tuples go into the maximum, so the largest of
            // the four values wins.
            return MathHelper.Max(interaction_init.Item1, interaction_max.Item1, interaction_init.Item2, interaction_max.Item2);
        }

        private static StabilityLoadData BuildSectionForcesA(double l, double q, int i)
        {
            var length = ProfileCheckCalculator3.DivideByCount(l, i, null);
            // The end shear follows from statics as q·l/2 − supportMoment/l. With q = 1 and l = 1
            // this is 0.5 − 0.0858 = 0.4142.
            var supportMoment = 0.08578536501672815 * q * l * l;
            var shear = q * l / 2 - supportMoment / l;
            var midMoment = 0.08578536501672815 * q * l * l;
            double moment_1, moment_2, x;

            // Mh0 always takes the negative support moment. For i from 1 to 4, Mh1 is the span
            // moment at x = i/(i+1)·l. For example, i = 1 with q = 1 and l = 1 gives 0.4142·0.5 −
            // 0.125 = 0.0821.
            switch (i)
            {
                case 0:
                    moment_1 = -supportMoment;
                    moment_2 = 0.0;
                    break;
                case 1:
                    x = 0.5 * l;
                    moment_2 = shear * x - q * x * x / 2;
                    moment_1 = -supportMoment;
                    break;
                case 2:
                    moment_1 = -supportMoment;
                    x = 2.0 / 3.0 * l;
                    moment_2 = shear * x - q * x * x / 2;
                    break;
                case 3:
                    x = 0.75 * l;
                    moment_2 = shear * x - q * x * x / 2;
                    moment_1 = -supportMoment;
                    break;
                case 4:
                    moment_1 = -supportMoment;
                    x = 0.8 * l;
                    moment_2 = shear * x - q * x * x / 2;
                    break;
                default:
                    // Any i outside 0 to 4 throws, so callers must keep the index in that range.
                    throw new ArgumentOutOfRangeException(nameof(i));
            }

            var section = new StabilityLoadData();
            section.Lcr = length;
            section.Mh0 = moment_1;
            section.Mh1 = moment_2;
            section.Ms = midMoment;
            section.MsRelPos = 0.5;
            return section;
        }

        /// <summary>
        /// Works like BuildSectionForcesC but sets a nonzero Mh1 for i of 2 to 4. For i of 2 and 4
        /// both ends get the same coefficient, and for i of 3 they differ. Each coefficient is
        /// multiplied by q·l².
        /// </summary>
        private static StabilityLoadData BuildSectionForcesB(double l, double q, int i)
        {
            double coef_1, coef_2, coef_mid;

            switch (i)
            {
                case 0:
                    // i = 0 leaves both ends free of moment and puts 0.125·q·l² at midspan.
                    coef_1 = coef_2 = 0.0;
                    coef_mid = 0.125;
                    break;
                case 1:
                    coef_1 = -0.03125;
                    coef_2 = 0.0;
                    coef_mid = 0.017575;
                    break;
                case 2:
                    coef_1 = coef_2 = -0.011111111111111112;
                    coef_mid = 0.002777777777777778;
                    break;
                case 3:
                    coef_1 = -0.006622516556291391;
                    coef_2 = -0.0044625;
                    coef_mid = 0.002275;
                    break;
                case 4:
                    coef_1 = coef_2 = -0.003164;
                    coef_mid = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(i));
            }

            var length = ProfileCheckCalculator3.DivideByCount(l, i, null);
            var section = new StabilityLoadData();
            section.Lcr = length;
            section.Mh0 = coef_1 * q * l * l;
            section.Mh1 = coef_2 * q * l * l;
            section.Ms = coef_mid * q * l * l;
            section.MsRelPos = 0.5;
            return section;
        }

        /// <summary>
        /// Mh1 is zero for every i, so only Mh0 and Ms change with the index. For i = 0, Mh0 is
        /// also zero.
        /// </summary>
        private static StabilityLoadData BuildSectionForcesC(double l, double q, int i)
        {
            double coef_1, coef_2, coef_mid;

            switch (i)
            {
                case 0:
                    coef_1 = coef_2 = 0.0;
                    coef_mid = 0.125;
                    break;
                case 1:
                    coef_1 = -0.03125;
                    coef_2 = 0.0;
                    coef_mid = 0.017575;
                    break;
                case 2:
                    coef_1 = -0.011111111111111112;
                    coef_2 = 0.0;
                    coef_mid = 0.002777777777777778;
                    break;
                case 3:
                    coef_1 = -0.006622516556291391;
                    coef_2 = 0.0;
                    coef_mid = 0.002275;
                    break;
                case 4:
                    coef_1 = -0.003164;
                    coef_2 = 0.0;
                    coef_mid = 0.001836;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(i));
            }

            var length = ProfileCheckCalculator3.DivideByCount(l, i, null);
            var section = new StabilityLoadData();
            section.Lcr = length;
            section.Mh0 = coef_1 * q * l * l;
            section.Mh1 = coef_2 * q * l * l;
            section.Ms = coef_mid * q * l * l;
            section.MsRelPos = 0.5;
            return section;
        }

        /// <summary>
        /// Both ends carry −0.0625·q·l² and the middle carries +0.0625·q·l². Lcr is the full span,
        /// not a divided length. For l = 6 and q = 2 the moment magnitude is 0.0625·2·36 = 4.5.
        /// </summary>
        private static StabilityLoadData BuildSymmetricForces(double l, double q)
        {
            var supportMoment = -0.0625 * q * l * l;
            var midMoment = 0.0625 * q * l * l;
            var section = new StabilityLoadData();
            section.Lcr = l;
            section.Mh0 = supportMoment;
            section.Mh1 = supportMoment;
            section.Ms = midMoment;
            section.MsRelPos = 0.5;
            return section;
        }

        /// <summary>
        /// Same moment magnitude as BuildSectionForcesA, but only the first end has a moment and
        /// Lcr is the whole span l.
        /// </summary>
        private static StabilityLoadData BuildSectionForcesD(double l, double q)
        {
            var supportMoment = -0.08578536501672815 * q * l * l;
            var midMoment = 0.08578536501672815 * q * l * l;
            var section = new StabilityLoadData();
            section.Lcr = l;
            section.Mh0 = supportMoment;
            section.Mh1 = 0.0;
            section.Ms = midMoment;
            section.MsRelPos = 0.5;
            return section;
        }

        /// <summary>
        /// Signs are reversed compared with the other builders: Mh0 is positive and Ms negative.
        /// The moment at x = l − offset uses the same end shear as BuildSectionForcesA. With q = 1,
        /// l = 1 and offset 0.1 it is 0.4142·0.9 − 0.405 = −0.0322.
        /// </summary>
        private static StabilityLoadData BuildEndForces(double l, double q, double offset)
        {
            var supportMoment = 0.08578536501672815 * q * l * l;
            var x = l - offset;
            var momentAtOffset = (q * l / 2 - supportMoment / l) * x - q * x * x / 2;
            var section = new StabilityLoadData();
            section.Lcr = l;
            section.Mh0 = supportMoment;
            section.Mh1 = 0.0;
            section.Ms = -supportMoment;
            // Only this builder sets the MedMkp slot, with the moment at the offset
            // point.
            section.MedMkp = momentAtOffset;
            section.MsRelPos = 0.5;
            return section;
        }

        /// <summary>
        /// Produces the same values as BuildSymmetricForces: ±0.0625·q·l² with Lcr equal to l.
        /// </summary>
        private static StabilityLoadData BuildMidspanForces(double l, double q, double offset)
        {
            var moment = 0.0625 * q * l * l;
            var section = new StabilityLoadData();
            section.Lcr = l;
            section.Mh1 = -moment;
            section.Mh0 = -moment;
            section.Ms = moment;
            section.MsRelPos = 0.5;
            return section;
        }

        /// <summary>
        /// Like BuildSectionForcesA, Ms is fixed, but from i = 2 onward both end moments are span
        /// moments sampled inside the span. Cases 0 and 1 give identical results.
        /// </summary>
        private static StabilityLoadData BuildSectionForcesE(double l, double q, int i)
        {
            var length = ProfileCheckCalculator3.DivideByCount(l, i, null);
            var supportMoment = 0.08578536501672815 * q * l * l;
            var shear = q * l / 2 - supportMoment / l;
            var midMoment = 0.08578536501672815 * q * l * l;
            double moment_1, moment_2, x;

            switch (i)
            {
                case 0:
                    moment_1 = -supportMoment;
                    moment_2 = 0.0;
                    break;
                case 1:
                    moment_2 = 0.0;
                    moment_1 = -supportMoment;
                    break;
                case 2:
                    // For i = 2 the moments are taken at l/3 and 2l/3. With q = 1 and l = 1 this
                    // gives 0.1381 − 0.0556 = 0.0825 and 0.2761 − 0.2222 = 0.0539.
                    x = 1.0 / 3.0 * l;
                    moment_1 = shear * x - q * x * x / 2;
                    x = 2.0 / 3.0 * l;
                    moment_2 = shear * x - q * x * x / 2;
                    break;
                case 3:
                    x = 0.25 * l;
                    moment_2 = shear * x - q * x * x / 2;
                    x = 0.5 * l;
                    moment_1 = shear * x - q * x * x / 2;
                    break;
                case 4:
                    x = 0.6 * l;
                    moment_2 = shear * x - q * x * x / 2;
                    x = 0.4 * l;
                    moment_1 = shear * x - q * x * x / 2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(i));
            }

            var section = new StabilityLoadData();
            section.Lcr = length;
            section.Mh0 = moment_1;
            section.Mh1 = moment_2;
            section.Ms = midMoment;
            section.MsRelPos = 0.5;
            return section;
        }

        /// <summary>
        /// Returns a fixed array of four points. Index 0 is the moment and shear at the first
        /// overlap point, and index 1 is the support moment. Indices 2 and 3 use a span with equal
        /// end moments; their second constructor flag is false, where the first pair has it true.
        /// Every point keeps SuppressLtb false.
        /// </summary>
        internal static IList<SectionForces> GetPurlinSectionForces(double q, double l, double overlap_1, double overlap_2)
        {
            var sections = new SectionForces[4];

            var supportMoment = 0.08578536501672815 * q * l * l;
            var shear_1 = q * l / 2 - supportMoment / l;
            var x_1 = l - overlap_1 / 2;
            // Shear and moment at x_1 come from the end shear minus the load up to x_1. For q = 1,
            // l = 1 and overlap_1 = 0.2: x_1 = 0.9, V_1 = 0.4142 − 0.9 = −0.4858, and M_1 = 0.3728
            // − 0.405 = −0.0322.
            var V_1 = shear_1 - q * x_1;
            var M_1 = shear_1 * x_1 - q * x_1 * x_1 / 2;

            sections[0] = new SectionForces(0, false, true, M_1, V_1, 0, 0)
            {
                SuppressLtb = false,
            };

            sections[1] = new SectionForces(1, false, true, supportMoment, 0, 0, 0)
            {
                SuppressLtb = false,
            };

            var midMoment = 0.0625 * q * l * l;
            var shear_2 = q * l / 2;
            var x_2 = l - overlap_2 / 2;
            var V_2 = shear_2 - q * x_2;
            // Subtracting midMoment turns the simple-span moment into one with both ends fixed at
            // −midMoment. With q = 1, l = 1 and overlap_2 = 0.2: M_2 = 0.45 − 0.405 − 0.0625 =
            // −0.0175 and V_2 = −0.4.
            var M_2 = shear_2 * x_2 - q * x_2 * x_2 / 2 - midMoment;

            sections[2] = new SectionForces(2, false, false, M_2, V_2, 0, 0)
            {
                SuppressLtb = false,
            };

            sections[3] = new SectionForces(3, false, false, midMoment, 0, 0, 0)
            {
                SuppressLtb = false,
            };

            return sections;
        }

        /// <summary>
        /// Values depend on i alone. i = 0 gives 1.42 for the first element; every other i,
        /// including negative values or values above 4, gives 1.11. The second element is always
        /// 1.42 and the third is always 0.
        /// </summary>
        internal static (double moment_minus, double qpartmovpredel, double l_i) GetLoadFactors(int i, bool checkRoofHole, bool support, double hebgSet)
        {
            switch (i)
            {
                case 0:
                    return (1.42, 1.42, 0);
                case 1:
                    return (1.11, 1.42, 0);
                case 2:
                    return (1.11, 1.42, 0);
                case 3:
                    return (1.11, 1.42, 0);
                case 4:
                    return (1.11, 1.42, 0);
                default:
                    return (1.11, 1.42, 0);
            }
        }

        /// <summary>
        /// Same layout as GetLoadFactors but with 1.3 in place of 1.42. The first element is 1.3
        /// only for i = 0 and 1.11 otherwise, and the third is always 0.
        /// </summary>
        internal static (double moment_minus, double qpartmovpredel, double l_i) GetResistanceFactors(int i, bool checkRoofHole, bool support, double hebgSet)
        {
            switch (i)
            {
                case 0:
                    return (1.3, 1.3, 0);
                case 1:
                    return (1.11, 1.3, 0);
                case 2:
                    return (1.11, 1.3, 0);
                case 3:
                    return (1.11, 1.3, 0);
                case 4:
                    return (1.11, 1.3, 0);
                default:
                    return (1.11, 1.3, 0);
            }
        }

        /// <summary>
        /// Unlike the load and resistance tables, the third element is nonzero here. It rises from
        /// 1.3 at i = 0 to 1.42 at i = 1, and stays at 1.5 for any other i.
        /// </summary>
        internal static (double moment_minus, double qpartmovpredel, double l_i) GetBucklingFactors(int i, bool checkRoofHole, bool support, double hebgSet)
        {
            switch (i)
            {
                case 0:
                    return (1.42, 1.42, 1.3);
                case 1:
                    return (1.11, 1.42, 1.42);
                case 2:
                    return (1.11, 1.42, 1.5);
                case 3:
                    return (1.11, 1.42, 1.5);
                case 4:
                    return (1.11, 1.42, 1.5);
                default:
                    return (1.11, 1.42, 1.5);
            }
        }

        /// <summary>
        /// Same shape as GetBucklingFactors except that the first two elements use 1.3 where that
        /// table uses 1.42. Every i of 2 and above, or below 0, falls into the 1.5 row.
        /// </summary>
        internal static (double moment_minus, double qpartmovpredel, double l_i) GetWebFactors(int i, bool checkRoofHole, bool support, double hebgSet)
        {
            switch (i)
            {
                case 0:
                    return (1.3, 1.3, 1.3);
                case 1:
                    return (1.11, 1.3, 1.42);
                case 2:
                    return (1.11, 1.3, 1.5);
                case 3:
                    return (1.11, 1.3, 1.5);
                case 4:
                    return (1.11, 1.3, 1.5);
                default:
                    return (1.11, 1.3, 1.5);
            }
        }
    }
}
