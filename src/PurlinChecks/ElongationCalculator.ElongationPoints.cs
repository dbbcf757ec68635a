/*
 * Builds the stability input records used for purlin elongation checks and the stiffness ratios
 * that go with them. BuildElongationPoint and BuildElongationPointCopy take a span, a line load, a
 * restraint count and an overlap description, and both run the same arithmetic. They pass the
 * overlap to ComputeOverlapTerms, derive a support reaction, pick the moments for the restraint
 * layout, and pack the results into a StabilityLoadData. The four stiffness helpers share one
 * formula, load times span to the fourth over a product of section properties. They differ only in
 * whether those properties come from one state struct or from a span/section struct plus a
 * separate parameter struct.
 */
using System;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    internal sealed partial class ElongationCalculator : PurlinReportBase
    {
        /// <summary>
        /// Of the outputs of ComputeOverlapTerms, only the first three values, spanMoment and the
        /// two end moments are used. An unsupported restraintCount is rejected only after
        /// DivideByCount and ComputeOverlapTerms have already run.
        /// </summary>
        private static ProfileCheckCalculator3.StabilityLoadData BuildElongationPoint(double span, double load, int restraintCount, OverlapElongation overlap)
        {
            double segmentLength = ProfileCheckCalculator3.DivideByCount(span, restraintCount, null);

            ComputeOverlapTerms(load, span, overlap,
                out double baseTerm, out double firstValue, out double secondValue, out double thirdValue,
                out double fourthTerm, out double fifthTerm, out double spanMoment, out double extraTerm,
                out double leftMoment, out double rightMoment);

            // Reaction of a simply supported span, plus the shift caused by unequal end moments.
            // For example, span 6, load 2, leftMoment 0 and rightMoment 6 give 6 + (0 - 6) / 6 =
            // 5. A span of zero does not throw, because double division yields infinity or NaN.
            double leftReaction = load * span / 2d + (leftMoment - rightMoment) / span;

            double endMoment, fieldMoment, midMoment, factor, position;
            // Counts 1 to 4 sample the field moment at 1/2, 2/3, 3/4 and 4/5 of the span. Any
            // other count, including negative ones, throws.
            switch (restraintCount)
            {
                // With no restraint, the overlap moments are used as they are.
                case 0:
                    endMoment = rightMoment;
                    fieldMoment = leftMoment;
                    midMoment = spanMoment;
                    factor = 0.5;
                    break;
                // This is the only case that negates the end moment and reuses the field moment as
                // the mid moment. With the reaction example above, x = 3 gives 5·3 − 2·9/2 − 0 =
                // 6, and Mh0 becomes −6.
                case 1:
                    endMoment = -rightMoment;
                    position = 0.5 * span;
                    fieldMoment = leftReaction * position - load * position * position / 2d - leftMoment;
                    midMoment = fieldMoment;
                    factor = 0.5;
                    break;
                // From two restraints upward, the mid moment is set to zero.
                case 2:
                    endMoment = rightMoment;
                    position = 2d / 3d * span;
                    fieldMoment = leftReaction * position - load * position * position / 2d - leftMoment;
                    midMoment = 0d;
                    factor = 0.5;
                    break;
                case 3:
                    position = 0.75 * span;
                    fieldMoment = leftReaction * position - load * position * position / 2d - leftMoment;
                    endMoment = rightMoment;
                    midMoment = 0d;
                    factor = 0.5;
                    break;
                case 4:
                    endMoment = rightMoment;
                    position = 0.8 * span;
                    fieldMoment = leftReaction * position - load * position * position / 2d - leftMoment;
                    midMoment = 0d;
                    factor = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(restraintCount));
            }

            var data = new ProfileCheckCalculator3.StabilityLoadData();
            data.Lcr = segmentLength;
            data.Mh0 = endMoment;
            data.Mh1 = fieldMoment;
            data.Ms = midMoment;
            data.MsRelPos = factor;
            // The MedMkp value is taken from only the first three overlap outputs, via
            // MathHelper.MaxAbs.
            data.MedMkp = new double?(MathHelper.MaxAbs(firstValue, secondValue, thirdValue));
            return data;
        }

        private static ProfileCheckCalculator3.StabilityLoadData BuildElongationPointCopy(double span, double load, int restraintCount, OverlapElongation overlap)
        {
            double segmentLength = ProfileCheckCalculator3.DivideByCount(span, restraintCount, null);

            ComputeOverlapTerms(load, span, overlap,
                out double baseTerm, out double firstValue, out double secondValue, out double thirdValue,
                out double fourthTerm, out double fifthTerm, out double spanMoment, out double extraTerm,
                out double leftMoment, out double rightMoment);

            // Same reaction formula as BuildElongationPoint, so both methods return equal records
            // for equal inputs.
            double reaction = load * span / 2d + (leftMoment - rightMoment) / span;

            double supportMoment, restraintMoment, centreMoment, ratio, x;
            // The cases and sample positions mirror BuildElongationPoint exactly, so any change
            // here has to be made in both switches.
            switch (restraintCount)
            {
                case 0:
                    supportMoment = rightMoment;
                    restraintMoment = leftMoment;
                    centreMoment = spanMoment;
                    ratio = 0.5;
                    break;
                case 1:
                    supportMoment = -rightMoment;
                    x = span * 0.5;
                    restraintMoment = reaction * x - load * x * x / 2d - leftMoment;
                    centreMoment = restraintMoment;
                    ratio = 0.5;
                    break;
                case 2:
                    supportMoment = rightMoment;
                    x = span * (2d / 3d);
                    restraintMoment = reaction * x - load * x * x / 2d - leftMoment;
                    centreMoment = 0d;
                    ratio = 0.5;
                    break;
                case 3:
                    x = span * 0.75;
                    restraintMoment = reaction * x - load * x * x / 2d - leftMoment;
                    supportMoment = rightMoment;
                    centreMoment = 0d;
                    ratio = 0.5;
                    break;
                case 4:
                    supportMoment = rightMoment;
                    x = span * 0.8;
                    restraintMoment = reaction * x - load * x * x / 2d - leftMoment;
                    centreMoment = 0d;
                    ratio = 0.5;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(restraintCount));
            }

            var result = new ProfileCheckCalculator3.StabilityLoadData();
            result.Lcr = segmentLength;
            result.Mh0 = supportMoment;
            result.Mh1 = restraintMoment;
            result.Ms = centreMoment;
            result.MsRelPos = ratio;
            result.MedMkp = new double?(MathHelper.MaxAbs(firstValue, secondValue, thirdValue));
            return result;
        }

        /// <summary>
        /// Returns load·span⁴ divided by inertia, section depth and length. For example, load 2 and
        /// span 3 give a numerator of 162. Any zero factor in the divisor yields infinity or NaN
        /// rather than an exception.
        /// </summary>
        private static double CalcStiffnessTermA(double load, ref CheckState state)
        {
            double spanPower = state.Span * state.Span * state.Span * state.Span;
            return load * spanPower / (state.Inertia * state.Section.SectionDepth * state.Length);
        }

        /// <summary>
        /// Same as CalcStiffnessTermA, but Stiffness takes the place of Inertia in the divisor.
        /// </summary>
        private static double CalcStiffnessTermB(double load, ref CheckState state)
        {
            double spanPower = state.Span * state.Span * state.Span * state.Span;
            return load * spanPower / (state.Stiffness * state.Section.SectionDepth * state.Length);
        }

        /// <summary>
        /// Span and section come from the state, while inertia and length come from the parameters.
        /// Both structs are passed by ref, so neither is copied.
        /// </summary>
        private static double CalcStiffnessTermWithRefA(double load, ref CheckState2 state, ref ElongationParameters parameters)
        {
            double spanPower = state.Span * state.Span * state.Span * state.Span;
            return load * spanPower / (parameters.Inertia * state.Section.SectionDepth * parameters.Length);
        }

        /// <summary>
        /// Uses the parameters' Stiffness in place of Inertia, otherwise matching
        /// CalcStiffnessTermWithRefA.
        /// </summary>
        private static double CalcStiffnessTermWithRefB(double load, ref CheckState2 state, ref ElongationParameters parameters)
        {
            double spanPower = state.Span * state.Span * state.Span * state.Span;
            return load * spanPower / (parameters.Stiffness * state.Section.SectionDepth * parameters.Length);
        }

        /// <summary>
        /// Holds every input for CalcStiffnessTermA and CalcStiffnessTermB. Section must be set
        /// before use, because its SectionDepth is read.
        /// </summary>
        private struct CheckState
        {
            public double Span;
            public double Inertia;
            public ProfileCheckCalculator3 Section;
            public double Length;
            public double Stiffness;
        }

        /// <summary>
        /// Holds the divisor values that the WithRef helpers read in place of CheckState fields.
        /// </summary>
        private struct ElongationParameters
        {
            public double Inertia;
            public double Length;
            public double Stiffness;
        }

        /// <summary>
        /// Holds the span and section for the WithRef helpers, with the remaining values supplied
        /// by ElongationParameters.
        /// </summary>
        private struct CheckState2
        {
            public double Span;
            public ProfileCheckCalculator3 Section;
        }
    }
}
