/*
 * Supplies the inputs for a purlin stability check: tables of four-value load sets chosen by
 * restraint count for end and interior spans, and six builders that turn a span, a uniform load
 * and an overlap/elongation description into a StabilityLoadData record. Every builder first calls
 * ComputeOverlapTerms to get its support moments and terms, then derives an end reaction,
 * evaluates the span moment at fixed fractions of the span picked by restraintCount, and stores
 * those moments with the length from DivideByCount. All members are static and share no state, so
 * each call depends only on its arguments. The coefficient tables accept any restraint count,
 * while the builders accept only 0 to 4.
 */
using Pelvilor.Common.Configuration;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;

namespace PurlinChecks
{
    internal sealed partial class ElongationCalculator : PurlinReportBase
    {
        /// <summary>
        /// Returns the load sets for an end span. Explicit custom values win; otherwise the
        /// restraint count picks a fixed table. Cases 0 to 4 each return two entries, and any other
        /// count, negative ones included, returns a single entry of four ones. In every built-in
        /// entry the third value is 1.
        /// </summary>
        internal static IEnumerable<PurlinReportBase.LoadSet> GetEndSpanCoefficients(int restraintCount, Pelvilor.DataModel.Purlins.SameSpanDataCalculationSettings settings)
        {
            // With CustomMcrCoef set, the restraint count is never looked at, so even an
            // out-of-range count yields the single entry built from the end-span settings C1e,
            // C2e, C3e and Psie.
            if (settings.CustomMcrCoef)
                return new PurlinReportBase.LoadSet[]
                {
                    new PurlinReportBase.LoadSet(settings.C1e, settings.C2e, settings.C3e, settings.Psie)
                };
            switch (restraintCount)
            {
                // Both entries are equal here, so a caller that walks the pair gets the same
                // values twice. The fourth value is 0 in both.
                case 0:
                    return new PurlinReportBase.LoadSet[]
                    {
                        new PurlinReportBase.LoadSet(1665.0E-03, 780.0E-03, 1E+00, 0E+00),
                        new PurlinReportBase.LoadSet(1665.0E-03, 780.0E-03, 1E+00, 0E+00),
                    };
				case 1:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1109.0E-03, 339.0E-03, 1E+00, 0E+00),
						new PurlinReportBase.LoadSet(1213.0E-03, 449.0E-03, 1E+00, 0E+00),
					};
				// From two restraints up, the fourth value differs in sign between the two
				// entries, for example +0.54 and -0.39 here, so callers must keep each entry's own
				// sign.
				case 2:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1090.0E-03, 296.0E-03, 1E+00, +0.54E+00),
						new PurlinReportBase.LoadSet(1229.0E-03, 570.0E-03, 1E+00, -0.39E+00),
					};
				case 3:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1098.0E-03, 318.0E-03, 1E+00, +0.20E+00),
						new PurlinReportBase.LoadSet(1486.0E-03, 694.0E-03, 1E+00, -0.14E+00),
					};
				case 4:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1084.0E-03, 281.0E-03, 1E+00, +0.73E+00),
						new PurlinReportBase.LoadSet(1757.0E-03, 825.0E-03, 1E+00, +0.04E+00),
					};
				// Any count above 4 or below 0 lands here. The result has one entry, not two, and
				// its fourth value is 1 instead of a table value.
				default:
                    return new PurlinReportBase.LoadSet[]
                    {
                        new PurlinReportBase.LoadSet(1.0E+00, 1.0E+00, 1.0E+00, 1.0E+00),
                    };
            }
        }
        /// <summary>
        /// Interior-span counterpart of GetEndSpanCoefficients. It has the same shape: custom
        /// settings give one entry, counts 0 to 4 give two table entries, and anything else gives
        /// one all-ones entry.
        /// </summary>
        internal static IEnumerable<PurlinReportBase.LoadSet> GetInteriorSpanCoefficients(int restraintCount, Pelvilor.DataModel.Purlins.SameSpanDataCalculationSettings settings)
        {
            // The custom branch reads the interior-span settings C1i, C2i, C3i and Psii, not the
            // end-span ones.
            if (settings.CustomMcrCoef)
                return new PurlinReportBase.LoadSet[]
                {
                    new PurlinReportBase.LoadSet(settings.C1i, settings.C2i, settings.C3i, settings.Psii)
                };
            switch (restraintCount)
            {
                // As with the end-span table, both entries for zero restraints are equal. Here the
                // fourth value is +0.73 rather than 0.
                case 0:
                    return new PurlinReportBase.LoadSet[]
                    {
                        new PurlinReportBase.LoadSet(4082.0E-03, 1929.0E-03, 1E+00, +0.73E+00),
                        new PurlinReportBase.LoadSet(4082.0E-03, 1929.0E-03, 1E+00, +0.73E+00),
                    };
				case 1:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1229.0E-03, 570.0E-03, 1E+00, -0.32E+00),
						new PurlinReportBase.LoadSet(1177.0E-03, 535.0E-03, 1E+00, -0.43E+00),
					};
				case 2:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1110.0E-03, 382.0E-03, 1E+00, +0.61E+00),
						new PurlinReportBase.LoadSet(1177.0E-03, 542.0E-03, 1E+00, -0.31E+00),
					};
				case 3:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1111.0E-03, 382.0E-03, 1E+00, +0.28E+00),
						new PurlinReportBase.LoadSet(1185.0E-03, 623.0E-03, 1E+00, -0.12E+00),
					};
				case 4:
					return new PurlinReportBase.LoadSet[]
					{
						new PurlinReportBase.LoadSet(1104.0E-03, 359.0E-03, 1E+00, +0.82E+00),
						new PurlinReportBase.LoadSet(1192.0E-03, 687.0E-03, 1E+00, +0.04E+00),
					};
				// The fallback matches the end-span fallback, so neither table can tell an
				// unsupported count apart from one whose values happen to be all ones.
				default:
                    return new PurlinReportBase.LoadSet[]
                    {
                        new PurlinReportBase.LoadSet(1.0E+00, 1.0E+00, 1.0E+00, 1.0E+00),
                    };
            }
        }


        /// <summary>
        /// Builds stability data for an overlap span from a single support moment. The bending
        /// moment at position x is evaluated as reaction*x - load*x²/2, at points set by
        /// restraintCount. Counts above 4 or below 0 throw, unlike the coefficient tables, which
        /// return a fallback.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildOverlapResult(double span, double load, int restraintCount, Pelvilor.DataModel.Purlins.OverlapElongation elongation)
        {
            // The value DivideByCount returns for this span and count is stored unchanged as Lcr.
            // Nothing else in the method reads it.
            var segmentLength = ProfileCheckCalculator3.DivideByCount(span, restraintCount, null);
            double moment1;
            double moment2;
            double moment3;
            double factor;
            double term1;
            double term2;
            double term3;
            double term4;
            double term5;
            double term6;
            double term7;
            double supportMoment;
            double leftSupportMoment;
            double rightSupportMoment;
            // Only supportMoment and term5 feed this builder. The other outputs are requested only
            // because the method fills all ten out parameters.
            ComputeOverlapTerms(load, span, elongation, out term1, out term2, out term3, out term4, out term5, out term6, out term7, out supportMoment, out leftSupportMoment, out rightSupportMoment);
            // This is the end reaction of a span under a uniform load with the support moment
            // taken off over the span. For example, span 6, load 2 and supportMoment 6 give 6 - 1
            // = 5, and at x = 3 the moment is 5*3 - 2*9/2 = 6.
            double reaction = (load * span) / 2.0d - supportMoment / span;
            switch (restraintCount)
            {
                // With no restraints, no span point is evaluated. Mh0 is the support moment
                // itself, Mh1 is zero, and Ms is term5 with its sign unchanged, while every other
                // case negates term5.
                case 0:
                    moment1 = supportMoment;
                    moment2 = 0.0;
                    moment3 = term5;
                    factor = 0.5;
                    break;
                // One restraint gives a single midspan moment in Mh0, while Mh1 stays zero.
                case 1:
                    moment2 = 0.0;
                    var xHalf = 0.5 * span;
                    moment1 = reaction * xHalf - load * xHalf * xHalf / 2.0;
                    moment3 = -term5;
                    factor = 0.5;
                    break;
                // Two restraints evaluate the third points. The positions are written as rounded
                // decimal fractions of the span, so x is span/3 and 2·span/3 to double precision.
                case 2:
                    var xThird = 0.3333333333333333d * span;
                    moment1 = reaction * xThird - load * xThird * xThird / 2.0;
                    var xTwoThirds = 0.6666666666666666d * span;
                    moment2 = reaction * xTwoThirds - load * xTwoThirds * xTwoThirds / 2.0;
                    moment3 = -term5;
                    factor = 0.5;
                    break;
                // The order is reversed here: the quarter point goes to Mh1 and midspan to Mh0.
                case 3:
                    var xQuarter = 0.25 * span;
                    moment2 = reaction * xQuarter - load * xQuarter * xQuarter / 2.0;
                    var xMid = 0.5 * span;
                    moment1 = reaction * xMid - load * xMid * xMid / 2.0;
                    moment3 = -term5;
                    factor = 0.5;
                    break;
                // Again Mh0 takes the inner point (0.4 of the span) and Mh1 the 0.6 point, so
                // callers must not assume Mh0 lies nearer the start.
                case 4:
                    var xSixTenths = 0.6 * span;
                    moment2 = reaction * xSixTenths - load * xSixTenths * xSixTenths / 2.0;
                    var xFourTenths = 0.4 * span;
                    moment1 = reaction * xFourTenths - load * xFourTenths * xFourTenths / 2.0;
                    moment3 = -term5;
                    factor = 0.5;
                    break;
                // Callers must keep restraintCount within 0 to 4 before calling, because there is
                // no fallback result.
                default:
                    throw new NotImplementedException();
            }
            // MsRelPos is 0.5 on every path, and MedMkp is always the raw term5 even where Ms
            // holds its negation.
            var result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = segmentLength;
            result.Mh0 = moment1;
            result.Mh1 = moment2;
            result.Ms = moment3;
            result.MsRelPos = factor;
            result.MedMkp = new double?(term5);
            return result;
        }
        /// <summary>
        /// Its arithmetic matches BuildOverlapResult line for line, including the reaction, every
        /// switch case, the thrown exception and the fields it fills, so both return equal data for
        /// equal inputs.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildOverlapResultAlt(double span, double load, int restraintCount, Pelvilor.DataModel.Purlins.OverlapElongation elongation)
        {
            var segmentLength = ProfileCheckCalculator3.DivideByCount(span, restraintCount, null);
            double moment1;
            double moment2;
            double moment3;
            double factor;
            double term1;
            double term2;
            double term3;
            double term4;
            double term5;
            double term6;
            double term7;
            double supportMoment;
            double leftSupportMoment;
            double rightSupportMoment;
            ComputeOverlapTerms(load, span, elongation, out term1, out term2, out term3, out term4, out term5, out term6, out term7, out supportMoment, out leftSupportMoment, out rightSupportMoment);
            double reaction = (load * span) / 2d - supportMoment / span;
            switch (restraintCount)
            {
                case 0:
                    moment1 = supportMoment;
                    moment2 = 0.0;
                    moment3 = term5;
                    factor = 0.5;
                    break;
                case 1:
                    moment2 = 0.0;
                    var xHalf = 0.5 * span;
                    moment1 = reaction * xHalf - load * xHalf * xHalf / 2.0;
                    moment3 = -term5;
                    factor = 0.5;
                    break;
                case 2:
                    var xThird = 0.3333333333333333d * span;
                    moment1 = reaction * xThird - load * xThird * xThird / 2.0;
                    var xTwoThirds = 0.6666666666666666d * span;
                    moment2 = reaction * xTwoThirds - load * xTwoThirds * xTwoThirds / 2.0;
                    moment3 = -term5;
                    factor = 0.5;
                    break;
                case 3:
                    var xQuarter = 0.25d * span;
                    moment2 = reaction * xQuarter - load * xQuarter * xQuarter / 2.0;
                    var xMid = 0.5 * span;
                    moment1 = reaction * xMid - load * xMid * xMid / 2.0;
                    moment3 = -term5;
                    factor = 0.5;
                    break;
                case 4:
                    var xSixTenths = 0.6 * span;
                    moment2 = reaction * xSixTenths - load * xSixTenths * xSixTenths / 2.0;
                    var xFourTenths = 0.4 * span;
                    moment1 = reaction * xFourTenths - load * xFourTenths * xFourTenths / 2.0;
                    moment3 = -term5;
                    factor = 0.5;
                    break;
                default:
                    throw new NotImplementedException();
            }
            var result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = segmentLength;
            result.Mh0 = moment1;
            result.Mh1 = moment2;
            result.Ms = moment3;
            result.MsRelPos = factor;
            result.MedMkp = new double?(term5);
            return result;
        }
        /// <summary>
        /// Overlap builder that works with separate left and right support moments. The reaction
        /// carries their difference, and every span moment is shifted by the left support moment.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildFlangeOverlapResult(double span, double load, int restraintCount, Pelvilor.DataModel.Purlins.OverlapElongation elongation)
        {
            var segmentLength = ProfileCheckCalculator3.DivideByCount(span, restraintCount, null);
            double moment1;
            double moment2;
            double moment3;
            double factor;
            double term1;
            double term2;
            double term3;
            double term4;
            double term5;
            double term6;
            double term7;
            double supportMoment;
            double leftSupportMoment;
            double rightSupportMoment;
            ComputeOverlapTerms(load, span, elongation, out term1, out term2, out term3, out term4, out term5, out term6, out term7, out supportMoment, out leftSupportMoment, out rightSupportMoment);
            // For example, span 6, load 2, left 4 and right 10 give 6 + (4 - 10)/6 = 5. At x = 3
            // the moment is 5*3 - 2*9/2 - 4 = 2.
            double reaction = (load * span) / 2.0d + (leftSupportMoment - rightSupportMoment) / span;
            switch (restraintCount)
            {
                // With no restraints, Mh0 is the right support moment and Mh1 the left, both
                // unchanged, and Ms is term7.
                case 0:
                    moment1 = rightSupportMoment;
                    moment2 = leftSupportMoment;
                    moment3 = term7;
                    factor = 0.5;
                    break;
                // Only the midspan moment is evaluated, and it goes to Mh1. Mh0 is the negated
                // right support moment, and Ms is zero here rather than term7.
                case 1:
                    var xHalf = 0.5 * span;
                    moment2 = reaction * xHalf - load * xHalf * xHalf / 2.0 - leftSupportMoment;
                    moment1 = -rightSupportMoment;
                    moment3 = 0.0;
                    factor = 0.5;
                    break;
                // Both third-point moments subtract the left support moment, matching the reaction
                // formula above, and Ms keeps term7.
                case 2:
                    var xThird = 0.3333333333333333d * span;
                    moment1 = reaction * xThird - load * xThird * xThird / 2.0 - leftSupportMoment;
                    var xTwoThirds = 0.6666666666666666d * span;
                    moment2 = reaction * xTwoThirds - load * xTwoThirds * xTwoThirds / 2.0 - leftSupportMoment;
                    moment3 = term7;
                    factor = 0.5;
                    break;
                // Quarter point to Mh1 and midspan to Mh0. As in the one-restraint case, Ms is set
                // to zero.
                case 3:
                    var xQuarter = 0.25 * span;
                    moment2 = reaction * xQuarter - load * xQuarter * xQuarter / 2.0 - leftSupportMoment;
                    var xMid = 0.5 * span;
                    moment1 = reaction * xMid - load * xMid * xMid / 2.0 - leftSupportMoment;
                    factor = 0.5;
                    moment3 = 0.0;
                    break;
                // The 0.6 point goes to Mh1 and the 0.4 point to Mh0, with Ms set to term7. So Ms
                // is term7 for counts 0, 2 and 4 and zero for counts 1 and 3.
                case 4:
                    var xSixTenths = 0.6 * span;
                    moment2 = reaction * xSixTenths - load * xSixTenths * xSixTenths / 2.0 - leftSupportMoment;
                    var xFourTenths = 0.4 * span;
                    moment1 = reaction * xFourTenths - load * xFourTenths * xFourTenths / 2.0 - leftSupportMoment;
                    moment3 = term7;
                    factor = 0.5;
                    break;
                default:
                    throw new NotImplementedException();
            }
            var result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = segmentLength;
            result.Mh0 = moment1;
            result.Mh1 = moment2;
            result.Ms = moment3;
            result.MsRelPos = factor;
            // Here MedMkp comes from MathHelper.MaxAbs over term6 and term7, not from term5 as in
            // the single-moment overlap builders.
            result.MedMkp = new double?(MathHelper.MaxAbs(term6, term7));
            return result;
        }
        /// <summary>
        /// Same computation as BuildFlangeOverlapResult in every case: reaction, moments, Ms choice
        /// and the MaxAbs value for MedMkp.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildFlangeOverlapResultAlt(double span, double load, int restraintCount, Pelvilor.DataModel.Purlins.OverlapElongation elongation)
        {
            var segmentLength = ProfileCheckCalculator3.DivideByCount(span, restraintCount, null);
            double moment1;
            double moment2;
            double moment3;
            double factor;
            double term1;
            double term2;
            double term3;
            double term4;
            double term5;
            double term6;
            double term7;
            double supportMoment;
            double leftSupportMoment;
            double rightSupportMoment;
            ComputeOverlapTerms(load, span, elongation, out term1, out term2, out term3, out term4, out term5, out term6, out term7, out supportMoment, out leftSupportMoment, out rightSupportMoment);
            double reaction = (load * span) / 2.0d + (leftSupportMoment - rightSupportMoment) / span;
            switch (restraintCount)
            {
                case 0:
                    moment1 = rightSupportMoment;
                    moment2 = leftSupportMoment;
                    moment3 = term7;
                    factor = 0.5;
                    break;
                case 1:
                    var xHalf = 0.5 * span;
                    moment2 = reaction * xHalf - load * xHalf * xHalf / 2.0 - leftSupportMoment;
                    moment1 = -rightSupportMoment;
                    moment3 = 0.0;
                    factor = 0.5;
                    break;
                case 2:
                    var xThird = 0.3333333333333333d * span;
                    moment1 = reaction * xThird - load * xThird * xThird / 2.0 - leftSupportMoment;
                    var xTwoThirds = 0.6666666666666666d * span;
                    moment2 = reaction * xTwoThirds - load * xTwoThirds * xTwoThirds / 2.0 - leftSupportMoment;
                    moment3 = term7;
                    factor = 0.5;
                    break;
                case 3:
                    var xQuarter = 0.25 * span;
                    moment2 = reaction * xQuarter - load * xQuarter * xQuarter / 2.0 - leftSupportMoment;
                    var xMid = 0.5 * span;
                    moment1 = reaction * xMid - load * xMid * xMid / 2.0 - leftSupportMoment;
                    factor = 0.5;
                    moment3 = 0.0;
                    break;
                case 4:
                    var xSixTenths = 0.6 * span;
                    moment2 = reaction * xSixTenths - load * xSixTenths * xSixTenths / 2.0 - leftSupportMoment;
                    var xFourTenths = 0.4 * span;
                    moment1 = reaction * xFourTenths - load * xFourTenths * xFourTenths / 2.0 - leftSupportMoment;
                    moment3 = term7;
                    factor = 0.5;
                    break;
                default:
                    throw new NotImplementedException();
            }
            var result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = segmentLength;
            result.Mh0 = moment1;
            result.Mh1 = moment2;
            result.Ms = moment3;
            result.MsRelPos = factor;
            result.MedMkp = new double?(MathHelper.MaxAbs(term6, term7));
            return result;
        }
        /// <summary>
        /// Builder for elongation spans. From one restraint up, Mh0 keeps the support moment and
        /// Mh1 holds the negated span moment at a point that moves further along the span as the
        /// count grows: 1/2, 2/3, 3/4 and 4/5. Ms copies Mh1.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildElongationResult(double span, double load, int restraintCount, Pelvilor.DataModel.Purlins.OverlapElongation elongation)
        {
            var segmentLength = ProfileCheckCalculator3.DivideByCount(span, restraintCount, null);
            double moment1;
            double moment2;
            double moment3;
            double factor;
            double term1;
            double term2;
            double term3;
            double term4;
            double term5;
            double term6;
            double term7;
            double supportMoment;
            double leftSupportMoment;
            double rightSupportMoment;
            ComputeOverlapTerms(load, span, elongation, out term1, out term2, out term3, out term4, out term5, out term6, out term7, out supportMoment, out leftSupportMoment, out rightSupportMoment);
            // This is the same single-moment reaction as the overlap builder, so the moment at x
            // is reaction*x - load*x²/2 before negation.
            double reaction = (load * span) / 2.0d - supportMoment / span;
            switch (restraintCount)
            {
                case 0:
                    moment1 = supportMoment;
                    moment2 = 0.0;
                    moment3 = term5;
                    factor = 0.5;
                    break;
                // For example, span 8, load 1 and supportMoment 4 give reaction 3.5. At x = 4 that
                // is 14 - 8 = 6, so Mh1 and Ms are both -6.
                case 1:
                    var xHalf = 0.5 * span;
                    moment2 = -(reaction * xHalf - load * xHalf * xHalf / 2.0);
                    moment1 = supportMoment;
                    moment3 = moment2;
                    factor = 0.5;
                    break;
                case 2:
                    moment1 = supportMoment;
                    var xTwoThirds = 0.6666666666666666d * span;
                    moment2 = -(reaction * xTwoThirds - load * xTwoThirds * xTwoThirds / 2.0);
                    moment3 = moment2;
                    factor = 0.5;
                    break;
                // With span 8, load 1 and supportMoment 4 the three-quarter point is x = 6: 21 -
                // 18 = 3, stored negated as -3.
                case 3:
                    var xThreeQuarters = 0.75 * span;
                    moment2 = -(reaction * xThreeQuarters - load * xThreeQuarters * xThreeQuarters / 2.0);
                    moment1 = supportMoment;
                    moment3 = moment2;
                    factor = 0.5;
                    break;
                case 4:
                    moment1 = supportMoment;
                    var xFourFifths = 0.8 * span;
                    moment2 = -(reaction * xFourFifths - load * xFourFifths * xFourFifths / 2.0);
                    moment3 = moment2;
                    factor = 0.5;
                    break;
                default:
                    // Like the other builders, this throws for counts outside 0 to 4.
                    throw new NotImplementedException();
            }
            var result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = segmentLength;
            result.Mh0 = moment1;
            result.Mh1 = moment2;
            result.Ms = moment3;
            result.MsRelPos = factor;
            // MedMkp is the magnitude of term1, so its sign is lost even though Mh1 and Ms keep
            // signed values.
            result.MedMkp = new double?(Math.Abs(term1));
            return result;
        }
        /// <summary>
        /// Follows BuildElongationResult for counts 0 and 1. For counts 2 to 4 the signs differ:
        /// the span moment is stored without negation, and with two restraints Mh0 is the negated
        /// support moment.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildElongationResultAlt(double span, double load, int restraintCount, Pelvilor.DataModel.Purlins.OverlapElongation elongation)
        {
            var segmentLength = ProfileCheckCalculator3.DivideByCount(span, restraintCount, null);
            double moment1;
            double moment2;
            double moment3;
            double factor;
            double term1;
            double term2;
            double term3;
            double term4;
            double term5;
            double term6;
            double term7;
            double supportMoment;
            double leftSupportMoment;
            double rightSupportMoment;
            ComputeOverlapTerms(load, span, elongation, out term1, out term2, out term3, out term4, out term5, out term6, out term7, out supportMoment, out leftSupportMoment, out rightSupportMoment);
            double reaction = (load * span) / 2.0d - supportMoment / span;
            switch (restraintCount)
            {
                case 0:
                    moment1 = supportMoment;
                    moment2 = 0.0;
                    moment3 = term5;
                    factor = 0.5;
                    break;
                case 1:
                    var xHalf = 0.5 * span;
                    moment2 = -(reaction * xHalf - load * xHalf * xHalf / 2.0);
                    moment1 = supportMoment;
                    moment3 = moment2;
                    factor = 0.5;
                    break;
                // With two restraints, Mh0 flips the support moment's sign, while Mh1 and Ms are
                // the raw two-thirds-point moment.
                case 2:
                    moment1 = -supportMoment;
                    var xTwoThirds = 0.6666666666666666d * span;
                    moment2 = reaction * xTwoThirds - load * xTwoThirds * xTwoThirds / 2.0;
                    moment3 = moment2;
                    factor = 0.5;
                    break;
                // The three-quarter moment is not negated here. With span 8, load 1 and
                // supportMoment 4, Mh1 and Ms are +3, where BuildElongationResult gives -3.
                case 3:
                    var xThreeQuarters = 0.75 * span;
                    moment2 = reaction * xThreeQuarters - load * xThreeQuarters * xThreeQuarters / 2.0;
                    moment1 = supportMoment;
                    moment3 = moment2;
                    factor = 0.5;
                    break;
                // The four-fifths moment is also kept unnegated, and Mh0 stays the unchanged
                // support moment, as with three restraints.
                case 4:
                    moment1 = supportMoment;
                    var xFourFifths = 0.8 * span;
                    moment2 = reaction * xFourFifths - load * xFourFifths * xFourFifths / 2.0;
                    moment3 = moment2;
                    factor = 0.5;
                    break;
                default:
                    throw new NotImplementedException();
            }
            var result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = segmentLength;
            result.Mh0 = moment1;
            result.Mh1 = moment2;
            result.Ms = moment3;
            result.MsRelPos = factor;
            result.MedMkp = new double?(Math.Abs(term1));
            return result;
        }
    }
}
