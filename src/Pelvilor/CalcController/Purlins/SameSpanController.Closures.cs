/*
 * Holds small helper objects that the SameSpanController uses as predicates, selectors and
 * factories in its queries. Most of them store one captured value in a public field, such as a
 * load-case entry, a combination, an index or a name, which must be set before their method runs.
 * DelegateCache holds predicates with no state that test load-case types or names.
 * SectionForcesBuilder turns one FEM section result into a SectionForces record for a given span.
 * ModelReferences keeps static delegate fields, so delegates can be created once and reused.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using CI.StructModel;
using CI.StructModel.Loading;
using PrideZa.Diagnostics;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources;
using ProfileChars = Pelvilor.DataModel.Profiles.ProfileChars;
using ProfileType = Pelvilor.DataModel.Profiles.ProfileType;
namespace Pelvilor.CalcController.Purlins;
public partial class SameSpanController : CalculationController
{
    internal sealed partial class DelegateCache
    {
        /// <summary>
        /// Selects reactions of the SW load-case type and rejects every other type, so callers can
        /// split SW reactions from the rest.
        /// </summary>
        internal bool IsZeroLoadCaseReaction(Pelvilor.CalcController.Checks.LoadCasesReaction3D reaction)
        {
            return reaction.TypeOfLoadCase == Pelvilor.DataModel.TypeOfLoadCase.SW;
        }

        /// <summary>
        /// Compares the load case's name with a text fetched by resource id, so the match follows
        /// the active text resources. String == is ordinal and case-sensitive, and a null Lc
        /// throws.
        /// </summary>
        internal bool IsCoefficientNameOne(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(2861);
        }

        internal bool IsCoefficientNameTwo(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(4491);
        }

        internal bool IsCoefficientNameThree(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(4510);
        }

        internal bool IsCoefficientNameFour(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(4539);
        }

        internal bool IsCoefficientNameFive(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(2834);
        }

        /// <summary>
        /// Uses the same resource id as IsCoefficientNameTwo, so both predicates accept the same
        /// coefficients.
        /// </summary>
        internal bool IsCoefficientNameSix(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(4491);
        }

        internal bool IsCoefficientNameSeven(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(4510);
        }

        internal bool IsCoefficientNameEight(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(4539);
        }

        internal bool IsCoefficientNameNine(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == PurlinChecks.TextResources.GetText(2834);
        }

        /// <summary>
        /// Does the same SW type test as IsZeroLoadCaseReaction, but for calculated load cases
        /// rather than reactions.
        /// </summary>
        internal bool IsZeroCalcLoadCase(Pelvilor.CalcController.Checks.LoadCaseCalc loadCase)
        {
            return loadCase.TypeOfLoadCase == Pelvilor.DataModel.TypeOfLoadCase.SW;
        }

        internal bool IsZeroCalcLoadCaseAlt(Pelvilor.CalcController.Checks.LoadCaseCalc loadCase)
        {
            return loadCase.TypeOfLoadCase == Pelvilor.DataModel.TypeOfLoadCase.SW;
        }
    }

    /// <summary>
    /// Reads the element at a stored position from any float array passed in, so one index can be
    /// applied to several result columns.
    /// </summary>
    private sealed class ColumnCursor
    {
        /// <summary>
        /// Must be set before reading and lie within the array's bounds, or the read throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int ElementIndex;

        public ColumnCursor()
        {
        }

        internal float ReadElement(float[] values)
        {
            return values[ElementIndex];
        }

        /// <summary>
        /// Returns the same element as ReadElement; because float is a value type, the caller gets
        /// its own value either way.
        /// </summary>
        internal float ReadElementCopy(float[] values)
        {
            return values[ElementIndex];
        }
    }

    private sealed class DeflectionMatchState
    {
        public Pelvilor.CalcController.Checks.ProfileResult ReferenceResult;

        public DeflectionMatchState()
        {
        }

        /// <summary>
        /// Keeps a (result, negative deflection) pair only when its result's DownloadCheck equals
        /// the one on ReferenceResult, which must be assigned first.
        /// </summary>
        internal bool MatchesDownloadCheck(System.ValueTuple<Pelvilor.CalcController.Checks.ProfileResult, Pelvilor.CalcController.Checks.NegativeDeflectionInfo> entry)
        {
            return entry.Item1.DownloadCheck == ReferenceResult.DownloadCheck;
        }
    }

    private sealed class CombinationClosure
    {
        public IDangerousCombinationUlsSls Combination;

        public CombinationClosure()
        {
        }

        /// <summary>
        /// Calls IndexOfCombination on the stored combination for every element tested, then
        /// matches critical combinations by that index.
        /// </summary>
        internal bool MatchesCombinationIndex(Pelvilor.CalcController.Checks.CombinationCritical critical)
        {
            return critical.Index == DangerousCombinationUlsSlsExtensions.IndexOfCombination(Combination);
        }
    }

    private sealed class LoadCaseClosure
    {
        public System.Collections.Generic.KeyValuePair<Pelvilor.DataModel.TypeOfLoadCase, double> LoadCaseEntry;

        public LoadCaseClosure()
        {
        }

        /// <summary>
        /// Matches reactions whose load-case type equals the key of the stored entry; the entry's
        /// double value plays no part.
        /// </summary>
        internal bool MatchesReactionType(Pelvilor.CalcController.Checks.LoadCasesReaction3D reaction)
        {
            return reaction.TypeOfLoadCase == LoadCaseEntry.Key;
        }
    }

    private sealed class ReactionClosure
    {
        public System.Collections.Generic.KeyValuePair<Pelvilor.DataModel.TypeOfLoadCase, double> LoadCaseEntry;

        public ReactionClosure()
        {
        }

        internal bool MatchesReactionFilter(Pelvilor.CalcController.Checks.LoadCasesReaction3D reaction)
        {
            return reaction.TypeOfLoadCase == LoadCaseEntry.Key;
        }
    }

    private sealed class InputParamsFactory
    {
        public Pelvilor.DataModel.Purlins.SameSpanData SameSpan;

        public System.Collections.Generic.IList<Pelvilor.CalcController.Checks.CombinationCritical> CriticalCombinations;

        public InputParamsFactory()
        {
        }

        /// <summary>
        /// Wraps the span index in a nullable, so GetInputParams builds parameters for that one
        /// span using the stored span data and critical combinations.
        /// </summary>
        internal Pelvilor.CalcController.Checks.InputParams CreateInputParams(int spanIndex)
        {
            return SameSpanController.GetInputParams(SameSpan, CriticalCombinations, new System.Nullable<int>(spanIndex));
        }

        /// <summary>
        /// Same as CreateInputParams but routed through GetInputParamsFR; SameSpan and
        /// CriticalCombinations must both be set first.
        /// </summary>
        internal Pelvilor.CalcController.Checks.InputParams CreateInputParamsAlt(int spanIndex)
        {
            return SameSpanController.GetInputParamsFR(SameSpan, CriticalCombinations, new System.Nullable<int>(spanIndex));
        }
    }

    private sealed class CombinationIndexFilter
    {
        public IDangerousCombinationUlsSls Combination;

        public CombinationIndexFilter()
        {
        }

        internal bool MatchesCombinationFilter(Pelvilor.CalcController.Checks.CombinationCritical critical)
        {
            return critical.Index == DangerousCombinationUlsSlsExtensions.IndexOfCombination(Combination);
        }
    }

    private sealed class ReactionTypeSelector
    {
        public System.Collections.Generic.KeyValuePair<Pelvilor.DataModel.TypeOfLoadCase, double> LoadCaseEntry;

        public ReactionTypeSelector()
        {
        }

        internal bool SelectsReactionType(Pelvilor.CalcController.Checks.LoadCasesReaction3D reaction)
        {
            return reaction.TypeOfLoadCase == LoadCaseEntry.Key;
        }
    }

    private sealed class PrefixFilterContext
    {
        public string Prefix;

        public PrefixFilterContext()
        {
        }

        /// <summary>
        /// Uses string.StartsWith(string), which compares by the current culture, and throws
        /// ArgumentNullException when Prefix is null.
        /// </summary>
        internal bool StartsWithPrefix(Pelvilor.DataModel.Profiles.ProfileChars profile)
        {
            return profile.Name.StartsWith(Prefix);
        }
    }

    private sealed class CombiLoadCaseFilter
    {
        public string ItemName;

        public CombiLoadCaseFilter()
        {
        }

        /// <summary>
        /// Keeps coefficients whose load-case name equals ItemName exactly; a null ItemName matches
        /// only load cases with a null name.
        /// </summary>
        internal bool MatchesItemName(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == ItemName;
        }

        internal bool MatchesItemNameAlt(CI.StructModel.Loading.CombiCoefficient coefficient)
        {
            return coefficient.Lc.Name == ItemName;
        }
    }

    private sealed class CalcLoadCaseTypeMatcher
    {
        public System.Collections.Generic.KeyValuePair<Pelvilor.DataModel.TypeOfLoadCase, double> LoadCaseEntry;

        public CalcLoadCaseTypeMatcher()
        {
        }

        /// <summary>
        /// Filters calculated load cases by the key of a stored type-to-value entry, ignoring the
        /// value.
        /// </summary>
        internal bool MatchesCalcLoadCaseType(Pelvilor.CalcController.Checks.LoadCaseCalc loadCase)
        {
            return loadCase.TypeOfLoadCase == LoadCaseEntry.Key;
        }
    }

    private sealed class CalcLoadCaseTypeSelector
    {
        public System.Collections.Generic.KeyValuePair<Pelvilor.DataModel.TypeOfLoadCase, double> LoadCaseEntry;

        public CalcLoadCaseTypeSelector()
        {
        }

        internal bool SelectsCalcLoadCaseType(Pelvilor.CalcController.Checks.LoadCaseCalc loadCase)
        {
            return loadCase.TypeOfLoadCase == LoadCaseEntry.Key;
        }
    }

    private sealed class BayLoadFilter
    {
        public int LineId;

        public BayLoadFilter()
        {
        }

        /// <summary>
        /// Matches line loads on the polyline whose Id is one past LineId; for example, LineId 3
        /// selects loads on polyline 4.
        /// </summary>
        internal bool MatchesLineLoadNextId(CI.StructModel.Loading.ILoadOnLine load)
        {
            return load.GeometryPolyLine.Id == LineId + 1;
        }

        internal bool MatchesPointLoadNextId(CI.StructModel.Loading.IPointLoadOnLine load)
        {
            return load.GeometryPolyLine.Id == LineId + 1;
        }

        /// <summary>
        /// Looks two polylines ahead; for example, LineId 3 selects point loads on polyline 5.
        /// </summary>
        internal bool MatchesPointLoadSecondId(CI.StructModel.Loading.IPointLoadOnLine load)
        {
            return load.GeometryPolyLine.Id == LineId + 2;
        }
    }

    private sealed class SectionForcesBuilder
    {
        public int SpanIndex;

        public SectionForcesBuilder()
        {
        }

        /// <summary>
        /// Maps one section result into SectionForces. It takes two entries of the result's Values
        /// array as the force arguments and copies the position and the support, lap and LTB flags.
        /// </summary>
        internal Pelvilor.CalcController.Checks.SectionForces BuildSectionForces(SameSpanFemResultsService.SectionResult result)
        {
            float primaryForce = result.Values[4];
            float secondaryForce = result.Values[2];
            double additionalForce = 0d;
            // When the profile name contains a '+', each force is halved; for example, a value of
            // 12.4 becomes 6.2 before the record is built.
            if (System.Linq.Enumerable.Contains<char>(result.Profile, '+'))
            {
                primaryForce /= 2f;
                secondaryForce /= 2f;
                additionalForce /= 2d;
            }
            // IsEndBay is true only for span index 0, and the fourth constructor argument is fixed
            // at 0.
            return new Pelvilor.CalcController.Checks.SectionForces(
                result.Position, primaryForce, secondaryForce, 0d, additionalForce)
                    {
                        IsEndBay = SpanIndex == 0,
                        IsSupportSection = result.IsSupportSection,
                        IsLapSection = result.IsLap,
                        SuppressLtb = result.SuppressLtb,
                        SuppressLtbSP = result.SuppressLtbSP
                    };

        }
    }

    private sealed class InputParamsBuilder
    {
        public Pelvilor.DataModel.Purlins.SameSpanData SameSpan;

        public System.Collections.Generic.IList<Pelvilor.CalcController.Checks.CombinationCritical> CriticalCombinations;

        public InputParamsBuilder()
        {
        }

        /// <summary>
        /// Unlike InputParamsFactory, this builder only offers the GetInputParamsFR path.
        /// </summary>
        internal Pelvilor.CalcController.Checks.InputParams CreateInputParams(int spanIndex)
        {
            return SameSpanController.GetInputParamsFR(SameSpan, CriticalCombinations, new System.Nullable<int>(spanIndex));
        }
    }

    private sealed class LineLoadFilter
    {
        public int PointId;

        public LineLoadFilter()
        {
        }

        /// <summary>
        /// Selects line loads on the polyline two past PointId; for example, PointId 7 selects
        /// polyline 9.
        /// </summary>
        internal bool MatchesLoadSecondId(CI.StructModel.Loading.ILoadOnLine load)
        {
            return load.GeometryPolyLine.Id == PointId + 2;
        }
    }

    private sealed class RoundedProfileCalculator
    {
        public Pelvilor.DataModel.Profiles.ProfileChars Profile;

        public RoundedProfileCalculator()
        {
        }

        /// <summary>
        /// Rounds the down-load coefficient to five decimals, so 0.1234567 becomes 0.12346.
        /// Math.Round's default rounds exact midpoints to the even digit.
        /// </summary>
        internal double RoundedFirstValue(Pelvilor.CalcController.Checks.InputParams input)
        {
            return System.Math.Round(SameSpanController.GetDownLoadCoefficient(input, Profile), 5);
        }

        internal double RoundedSecondValue(Pelvilor.CalcController.Checks.InputParams input)
        {
            // Rounds the uplift coefficient in the same way, which keeps compared or displayed
            // values stable at five decimals.
            return System.Math.Round(SameSpanController.GetUpliftCoefficient(input, Profile), 5);
        }
    }

    /// <summary>
    /// Chooses which wind directions are validated: both, pressure only, or uplift only. The
    /// numeric values 0 to 2 are fixed explicitly.
    /// </summary>
    public enum WindValidationType
    {
        Both = 0,

        PressureOnly = 1,

        UpliftOnly = 2
    }

    /// <summary>
    /// Contains static references to delegates so that they are created once and reused.
    /// </summary>
    private static class ModelReferences
    {
        /// <summary>
        /// Static fields are shared by all controller instances and threads, and stay null until
        /// code assigns them.
        /// </summary>
        public static PurlinChecks.ProfileCheckCalculator3.BucklingParameters.EtaFunction CombinationTable;

        public static PurlinChecks.ProfileCheckCalculator3.BucklingParameters.KappaRFunction SectionTable;

        public static PurlinChecks.ProfileCheckCalculator3.BucklingParameters.L0Function ProfileTable;

        public static PurlinChecks.ProfileCheckCalculator3.BucklingParameters.M0fzFunction ProfileLimitTable;

        /// <summary>
        /// Factors and Coefficients share the BetaFireResistanceFunc type, so a mix-up between the
        /// two would not show at compile time.
        /// </summary>
        public static PurlinChecks.ProfileCheckCalculator3.BetaFireResistanceFunc Factors;

        public static PurlinChecks.ProfileCheckCalculator3.BetaFireResistanceFunc Coefficients;

        /// <summary>
        /// Holds a plain double-to-double function; it has no value until one is assigned.
        /// </summary>
        public static System.Func<double, double> Interpolation;

        public static PurlinChecks.ProfileCheckCalculator3.BucklingParameters.EtaFunction LoadTable;
    }
}
