/*
 * Extension helpers for VariableSpanData, a purlin run over several bays: they pick the bays in
 * use from the stored list, derive overlap lengths at the supports, strut counts and per-bay
 * weights, fill in a default eight-bay case and check the input. Most of the bay-based methods
 * first call GetActualBays, so NumberOfBays and the order of Bays decide which spans the rest of
 * the code sees. Overlaps come from the StandardOverlapLength tables, optionally scaled by
 * ModifOverlapLength, and GetWeightOfBays reads them back by bay index. Strut counts depend on a
 * governing load, the largest product of the BuildLoadVector loads with the ULS factor rows from
 * CombiProvider. Validate runs its checks in a fixed order and returns at the first failure, and
 * the -testmode command-line argument lets Validate and the two bay-length checks pass unchecked.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Combinations;
using static CI.Extension;
using static Pelvilor.DataModel.Profiles.ProfilesZ;

namespace Pelvilor.CalcController.Purlins
{
    using static Pelvilor.DataModel.Purlins.OverlapsType;

    public static class VariableSpanDataTools
    {
        /// <summary>Command line flag that skips the input validation.</summary>
        private const string TestMode = "-testmode";
        /// <summary>
        /// Message of the DataModelException that GetUniqueProfiles raises when the lookup of any
        /// distinct profile fails.
        /// </summary>
        private const string VariableSpanData_ExceedMaxNumberOfProfiles = "The number of different profiles exceeds the maximum.";

        #region Public methods
        /// <summary>
        /// Accidental situations are ruled out only for GB and ES; every other country code returns
        /// true.
        /// </summary>
        public static bool CanBeAccidental(this VariableSpanData data)
        {
            if (data.CountryCode == CountryCode.GB || data.CountryCode == CountryCode.ES)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Excludes Cz, Sk and Pl instead, so GB and ES return true here.
        /// </summary>
        public static bool CanBeAccidental1(this VariableSpanData data)
        {
            CountryCode n = data.CountryCode;
            if (n == CountryCode.Cz || n == CountryCode.Sk || n == CountryCode.Pl)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same exclusions as CanBeAccidental1 with De added.
        /// </summary>
        public static bool CanBeAccidental2(this VariableSpanData data)
        {
            CountryCode n = data.CountryCode;
            if (n == CountryCode.Cz || n == CountryCode.Sk || n == CountryCode.Pl || n == CountryCode.De)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Needs both a listed country (GB, ES, IE or RU) and FireResistanceData whose type is not
        /// None; any other country returns false whatever the data holds.
        /// </summary>
        public static bool CanBeFireResistance(this VariableSpanData data)
        {
            switch (data.CountryCode)
            {
                case CountryCode.GB:
                case CountryCode.ES:
                case CountryCode.IE:
                case CountryCode.RU:
                    return data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Keeps the first half and the last half of the stored Bays and drops the surplus entries
        /// in the middle, so the stored list can hold more bays than NumberOfBays. It expects Bays
        /// to hold at least NumberOfBays entries.
        /// </summary>
        public static List<VariableSpan> GetActualBays(this VariableSpanData data)
        {
            int c = data.Bays.Count;
            int n = data.NumberOfBays;
            var actualBays = new List<VariableSpan>(n);
            actualBays.Add(data.Bays[0]);
            for (int i = 1; i < c; ++i)
            {
                // The jump fires once, at the midpoint, and skips c - n stored bays. Example: c =
                // 8, n = 6 (even) jumps at i = 3 to i = 5, giving indices 0,1,2,5,6,7; n = 5 (odd)
                // jumps at i = 3 to i = 6, giving 0,1,2,6,7, so the odd middle bay comes from the
                // first half. With n equal to c nothing is skipped.
                if ((n % 2 == 1 && i == n / 2 + 1) || (n % 2 == 0 && i == n / 2)) i += c - n;
                actualBays.Add(data.Bays[i]);
            }

            return actualBays;
        }

        public static IList<VariableSpan> GetModifStandardOverlaps(this VariableSpanData data)
        {
            return GetModifStandardOverlaps(GetActualBays(data));
        }

        /// <summary>
        /// Modification of standard overlap lengths
        /// </summary>
        public static IList<VariableSpan> GetModifStandardOverlaps(this IList<VariableSpan> bays)
        {
            // Starts from a fresh array of standard overlaps, so the scaling below never touches
            // the caller's bays.
            var stdOverlaps = GetStandardOverlaps(bays);
            int n = stdOverlaps.Count;

            for (int i = n - 1; i >= 0; --i)
            {
                var bayOverlaps = stdOverlaps[i];
                // A bay's OverlapBeg sits at support i and its OverlapEnd at support i + 1, hence
                // the two support numbers passed to ModifOverlapLength. Example with n = 6: bay
                // 0's standard end overlap of 0.70 at support 1 gets 1.3, giving 0.91, while bay
                // 1's OverlapBeg of 1.40 at the same support gets 1.15, giving 1.61.
                bayOverlaps.OverlapBeg = ModifOverlapLength(i, n, bayOverlaps.OverlapBeg, true);
                bayOverlaps.OverlapEnd = ModifOverlapLength(i + 1, n, bayOverlaps.OverlapEnd, false);
            }

            return stdOverlaps;
        }

        /// <summary>
        /// Uses one governing load for every bay: the largest factored sum over both the UDP and
        /// WUPL combination sets.
        /// </summary>
        public static IList<VariableSpan> GetNumberOfStruts(this VariableSpanData data)
        {
            var modifBays = GetActualBays(data);
            double qed = CalculateStrutLoad(data);

            return GetNumberOfStruts(modifBays, data.StrutsInput, qed, data.CountryCode);
        }

        /// <summary>
        /// With UserInput the caller's list comes back as the same instance. Otherwise each result
        /// is a new span carrying only Index and the computed Struts; length, profile and overlaps
        /// are left unset, so callers needing them must keep the input list.
        /// </summary>
        public static IList<VariableSpan> GetNumberOfStruts(this List<VariableSpan> bays, StrutsInputType strutsType, double qed, CountryCode countryCode)
        {
            if (strutsType == StrutsInputType.UserInput)
            {
                return bays;
            }

            int n = bays.Count;
            var actualBays = new VariableSpan[n];
            for (int i = 0; i < n; ++i)
            {
                VariableSpan bay = bays[i];
                int s = NumberOfStruts(bay, qed, countryCode);

                actualBays[i] = new VariableSpan
                {
                    Index = bay.Index,
                    Struts = s
                };
            }

            return actualBays;
        }

        /// <summary>
        /// UserInput returns the bays with their entered overlaps; an OverlapsType value not listed
        /// throws NotImplementedException.
        /// </summary>
        public static IList<VariableSpan> GetOverlaps(this IList<VariableSpan> bays, OverlapsType type)
        {
            switch (type)
            {
                case Standard:
                    return GetStandardOverlaps(bays);
                case ModifStandard:
                    return GetModifStandardOverlaps(bays);
                case UserInput:
                    return bays;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Standard overlap lengths
        /// </summary>
        public static IList<VariableSpan> GetStandardOverlaps(this VariableSpanData data)
        {
            return GetStandardOverlaps(GetActualBays(data));
        }

        /// <summary>
        /// Standard overlap lengths
        /// </summary>
        public static IList<VariableSpan> GetStandardOverlaps(this IList<VariableSpan> bays)
        {
            // The result has one span per bay with only Index and overlaps set;
            // overlaps[i].OverlapEnd and overlaps[i + 1].OverlapBeg are the two sides of the
            // support between bay i and bay i + 1. A single bay gives one span with no overlaps
            // set; an empty list throws.
            int n = bays.Count;
            var overlaps = new VariableSpan[n];
            overlaps[n - 1] = new VariableSpan { Index = bays[n - 1].Index };
            // Runs right to left so overlaps[i + 1] already exists when its OverlapBeg is written;
            // the last entry is made before the loop for the same reason.
            for (int i = n - 2; i >= 0; --i)
            {
                var span1 = bays[i];
                var span2 = bays[i + 1];
                overlaps[i] = new VariableSpan { Index = span1.Index };

                // The brackets in StandardOverlapLength leave exact whole-metre values such as 5.0
                // out (both < 5.0 and > 5 fail), so the small addition pushes them up a bracket.
                // Example: spans 5.0 and 4.8 give 5.00001, which lands in the 5 to 6 bracket
                // instead of the NotSupportedException; a 6.0 span likewise lands in the 6 to 7
                // bracket.
                double lmax = Math.Max(span1.Length, span2.Length) + 0.00001;
                double overlapEnd, overlapBeg;
                StandardOverlapLength(i, n, lmax, out overlapEnd, out overlapBeg);
                overlaps[i].OverlapEnd = overlapEnd;
                overlaps[i + 1].OverlapBeg = overlapBeg;
            }

            return overlaps;
        }

        public static StrutType GetStrutType(this VariableSpanData data)
        {
            // Only the first bay's profile counts, looked up for the country; when LoadWidth
            // exceeds 2.5 the lookup is skipped by the short-circuit.
            bool highZ = data.LoadWidth > 2.5 || ProfilesZ.GetInstance(data.CountryCode)[data.Bays[0].Profile].Values[6] > 0.302;
            return highZ ? StrutType.ASB : StrutType.HCS;
        }

        public static List<ProfileChars> GetUniqueProfiles(this List<VariableSpan> bays, CountryCode countryCode)
        {
            // Equal profile names count once; the resulting count is what ValidateNumberOfProfiles
            // limits.
            var distinctProfiles = bays.Select(bay => bay.Profile).Distinct();
            var profilesColl = ProfilesZ.GetInstance(countryCode);
            try
            {
                // ToList runs every lookup inside the try, where a deferred Select would fail
                // later outside the catch. Any exception from a lookup is replaced by a
                // DataModelException with the profile-count message and the original is dropped.
                return distinctProfiles.Select(profile => profilesColl[profile]).ToList();
            }
            catch
            {
                throw new DataModelException(VariableSpanData_ExceedMaxNumberOfProfiles);
            }
        }

        /// <summary>
        /// Returns one (profile, weight) pair per bay in use, in bay order: the profile's
        /// Values[15] times the purlin length that bay carries, including the overlaps on its
        /// neighbours' side of each inner support. It expects at least two bays, the first a
        /// VariableSpanFirst and the last a VariableSpanLast, since the as casts otherwise give
        /// null and reading Profile throws.
        /// </summary>
        public static IList<Tuple<string, double>> GetWeightOfBays(this VariableSpanData data)
        {
            var modifBays = GetActualBays(data);
            int n = modifBays.Count;
            var tuples = new List<Tuple<string, double>>(n);

            var profilesColl = ProfilesZ.GetInstance(data.CountryCode);
            // Overlaps follow the chosen OverlapsType, so UserInput uses the overlaps typed on the
            // bays themselves.
            var ovs = GetOverlaps(modifBays, data.OverlapsType);

            double lenght;
            double weight;

            #region

            var bay1 = modifBays[0] as VariableSpanFirst;
            double bayFirstWeight = profilesColl[bay1.Profile].Values[15];
            // The first bay reaches past support 1 by bay 1's OverlapBeg; its outer end has no
            // overlap.
            lenght = bay1.Length + ovs[0 + 1].OverlapBeg;
            // A reinforced end bay adds a second piece; example, a 12.67 m bay with an end overlap
            // of 0.70 adds 12.67 - 0.70 - 0.1 = 11.87 m.
            if (bay1.Reinforcement != null)
            {
                lenght += bay1.Length - ovs[0].OverlapEnd - 0.1; //Note: reinforcement length = bay length - span length - OverlapsSpacing
            }

            weight = bayFirstWeight * lenght;
            tuples.Add(Tuple.Create(bay1.Profile, weight));
            #endregion

            for (int i = 1; i < n - 1; ++i)
            {
                var bay = modifBays[i];
                double bayWeight = profilesColl[bay.Profile].Values[15];
                // Example with eight 12.5 m bays and standard overlaps: bay 1 takes bay 0's end
                // overlap at support 1 (0.70), its own 12.5 and bay 2's begin overlap at support 2
                // (0.70, an inner support), so 13.9 m times Values[15].
                lenght = ovs[i - 1].OverlapEnd + bay.Length + ovs[i + 1].OverlapBeg;

                weight = bayWeight * lenght;
                tuples.Add(Tuple.Create(bay.Profile, weight));
            }

            #region
            var bayLast = modifBays[n - 1] as VariableSpanLast;
            double bayLastWeight = profilesColl[bayLast.Profile].Values[15];
            // The last bay mirrors the first: bay n - 2's end overlap at the last inner support
            // plus its own length, and its reinforcement piece subtracts its own OverlapBeg.
            lenght = ovs[n - 2].OverlapEnd + bayLast.Length;
            if (bayLast.Reinforcement != null)
            {
                lenght += bayLast.Length - ovs[n - 1].OverlapBeg - 0.1; //Note: reinforcement length = bay length - span length - OverlapsSpacing
            }

            weight = bayLastWeight * lenght;
            tuples.Add(Tuple.Create(bayLast.Profile, weight));
            #endregion

            return tuples;
        }

        /// <summary>
        /// Fills in a default GB case with eight bays, three distinct profiles, Standard overlaps
        /// and fixed loads. NumberOfBays equals the list size, so GetActualBays keeps every bay,
        /// and the first and last entries are VariableSpanFirst and VariableSpanLast as
        /// GetWeightOfBays expects.
        /// </summary>
        public static void Initialize(this VariableSpanData data)
        {
            double defValueDbl;
            data.Altitude = 270;
            data.CountryCode = CountryCode.GB;
            data.DeadLoad = 0.2e+3;
            data.DeflectionLimit = 0.2e+3;
            data.ImposedLoad = 0.75e+3;
            data.IsNormalForce = false;
            data.IsSnowAccumulation = false;
            data.IsSnowAccumulationLeftEnd = true;
            data.IsSnowAccumulationRightEnd = true;
            data.LoadSituation = LoadSituationType.UDP;
            data.LoadWidth = 1;
            data.NormalForce = 10000;
            data.NumberOfBays = 8;
            data.PurlinStability = StabilityRestriction.Restrained;
            data.RoofAngle = Math.PI / 12;
            // defValueDbl only carries each chained assignment; every field on such a line gets
            // the same value.
            data.SnowAccuLeft = data.SnowAccuRight = data.SnowLoad = defValueDbl = 0.6e+3;
            data.SnowAccuRightLength = data.SnowAccuLeftLength = defValueDbl = 5;
            data.SnowAcExsdAccuRightLength = data.SnowAcExsdAccuLeftLength = defValueDbl = 5;
            data.SnowAcExsfAccuRightLength = data.SnowAcExsfAccuLeftLength = defValueDbl = 5;
            data.SupplementaryLoad = 0.1e+3;
            data.WindPressure = 0.2e+3;
            data.WindUplift = 0.6e+3;

            data.OverlapsType = Standard;
            data.LoadSituation = LoadSituationType.UDP;
            data.IsSecondOrder = true;
            data.StiffForDefl = StiffnessesType.Effective;

            // The 6.5 m fourth bay makes a neighbouring pair differ by more than 20%, and both the
            // first four and last four bays spread by over 8% of their longest, so this default
            // passes ValidateBayLengths, ValidateBayLengths2 and ValidateBayMinLengths.
            data.Bays = new List<VariableSpan>(8) {
                new VariableSpanFirst { Length = 12.67 },
                new VariableSpan { Length = 12.50 },
                new VariableSpan { Length = 12.50 },
                new VariableSpan { Length = 6.50 },
                new VariableSpan { Length = 12.50 },
                new VariableSpan { Length = 12.50 },
                new VariableSpan { Length = 12.50 },
                new VariableSpanLast { Length = 10.00 }
            };

            data.Bays[0].Profile = "Z 200/2.5 S 320";
            data.Bays[1].Profile = "Z 250/2.5 S 320";
            data.Bays[2].Profile = "Z 300/2.5 S 320";
            data.Bays[3].Profile = data.Bays[1].Profile;
            data.Bays[4].Profile = data.Bays[2].Profile;
            data.Bays[5].Profile = data.Bays[1].Profile;
            data.Bays[6].Profile = data.Bays[1].Profile;
            data.Bays[7].Profile = data.Bays[0].Profile;

            // Each bay gets no struts, 0.10 m overlaps and Index equal to its list position, which
            // the overlap and strut results copy into their own spans.
            for (int i = 0; i < data.Bays.Count; ++i)
            {
                var bay = data.Bays[i];
                bay.Struts = 0;
                bay.OverlapBeg = 0.10;
                bay.OverlapEnd = 0.10;
                bay.Index = i;
            }

            (data.Bays[0] as VariableSpanFirst).Reinforcement = data.Bays[0].Profile;
            (data.Bays.Last() as VariableSpanLast).Reinforcement = data.Bays.Last().Profile;
        }

        /// <summary>
        /// Only Accidental and ACEXSD count as accidental; every other situation returns false.
        /// </summary>
        public static bool IsAccidental(this LoadSituationType loadCombination)
        {
            switch (loadCombination)
            {
                case LoadSituationType.Accidental:
                case LoadSituationType.ACEXSD:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Later checks assume earlier ones passed. validationResultData stays null until the
        /// profile check is reached; from there it holds the distinct profile count, also when Ok
        /// is returned, and a strut failure replaces it with a two-element array of the 1-based bay
        /// number and the broken limit.
        /// </summary>
        public static VariableSpanDataValidation Validate(this VariableSpanData data, out object validationResultData)
        {
            validationResultData = null;
            // for testing
            if (CommandLineArgs.Contains(TestMode))
            {
                return VariableSpanDataValidation.Ok;
            }

            if (!ValidateBayLengths(data))
            {
                return VariableSpanDataValidation.BayLengthProblem;
            }

            if (!ValidateBayLengths2(data))
            {
                return VariableSpanDataValidation.BayLengthProblem2;
            }

            // outer bay must be at least 1/2 * max-bay-length, inner bay must be at least 2/5 * max-bay-lenght:
            VariableSpanDataValidation bayProblem = ValidateBayMinLengths(data);
            if (bayProblem != VariableSpanDataValidation.Ok)
            {
                return bayProblem;
            }

            // check number of used profiles:
            if (!ValidateNumberOfProfiles(data, out validationResultData))
            {
                return VariableSpanDataValidation.ExceededMaxNumberOfProfiles;
            }

            // roof angle range
            if (!ValidateRoofAngle(data))
            {
                return VariableSpanDataValidation.RoofAngleTooBig;
            }

            if (!ValidateSnowAccumulations(data))
            {
                return VariableSpanDataValidation.SnowAccumulationsInputNotValid;
            }

            if (!ValidateSnowAccumulationLengths(data))
            {
                return VariableSpanDataValidation.SnowAccumulationLengthsInputNotValid;
            }

            // check input struts
            if (data.StrutsInput == StrutsInputType.UserInput)
            {
                // Bay numbers in the result data start at 1 and follow the bays in use, not the
                // stored Bays list.
                int nBay = 1;
                foreach (VariableSpan bay in GetActualBays(data))
                {
                    int minSs;
                    int maxSs;
                    // Example: a 12.5 m bay allows exactly 2 struts, so entering 1 returns
                    // FewStruts with {bay number, 2}; a 10 m bay accepts 0 to 2.
                    string roofAngleError = MinMaxStrutsForRoofAngle(bay.Length, data.RoofAngle, out minSs, out maxSs);
                    if (roofAngleError != string.Empty)
                    {
                        return VariableSpanDataValidation.RoofAngleTooBig;
                    }

                    if (bay.Struts > maxSs)
                    {
                        validationResultData = new int[] { nBay, maxSs };
                        return VariableSpanDataValidation.ManyStruts;
                    }
                    else if (bay.Struts < minSs)
                    {
                        validationResultData = new int[] { nBay, minSs };
                        return VariableSpanDataValidation.FewStruts;
                    }

                    nBay++;
                }
            }

            return VariableSpanDataValidation.Ok;
        }

        /// <summary>
        /// Returns true when there are at most three bays or when at least one neighbouring pair
        /// has a shorter-to-longer ratio under 0.8; it returns false only if every neighbouring
        /// pair stays within that ratio. Example: 12.5 next to 6.5 gives 0.52 and passes at once.
        /// </summary>
        public static bool ValidateBayLengths(this VariableSpanData data)
        {
            if (Environment.GetCommandLineArgs().Skip(1).Contains(TestMode))
            {
                return true;
            }

            var modifBays = GetActualBays(data);
            int nBays = modifBays.Count;
            if (nBays <= 3)
            {
                return true;
            }

            for (int i = 1; i < nBays; i++)
            {
                var bay1 = modifBays[i - 1];
                var bay2 = modifBays[i];

                double min = Math.Min(bay1.Length, bay2.Length);
                double max = Math.Max(bay1.Length, bay2.Length);
                if (min / max < 0.8)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool ValidateBayLengths2(this VariableSpanData data)
        {
            if (Environment.GetCommandLineArgs().Skip(1).Contains(TestMode))
            {
                return true;
            }

            // With more than four bays, both the first four and the last four (innerSpans) must
            // spread by at least 8% of their longest span; with five to seven bays the two groups
            // share bays, and four or fewer always pass. Example: 12.5, 12.5, 12.5 and 10.0 spread
            // by 2.5, at least 0.08 × 12.5 = 1.0, so that group passes.
            var bays = GetActualBays(data);
            if (bays.Count > 4)
            {
                Func<IEnumerable<VariableSpan>, bool> validator = (span) =>
                  {
                      VariableSpan longest;
                      VariableSpan shortest;
                      span.MinMaxByOrDefault(b => b.Length, out shortest, out longest);
                      return (longest.Length - shortest.Length) >= 0.08 * longest.Length;
                  };

                var outerSpans = bays.Take(4);
                var innerSpans = bays.Skip(bays.Count - 4);
                bool v1 = validator(outerSpans);
                bool v2 = validator(innerSpans);
                return v1 && v2;
            }

            return true;
        }

        /// <summary>
        /// Both limits scale with the longest bay in use: for 12.67 m the end bays need at least
        /// 6.335 m and each inner bay at least 5.068 m. The end-bay test runs first, so a case
        /// failing both reports BayMinLengthOuterProblem.
        /// </summary>
        public static VariableSpanDataValidation ValidateBayMinLengths(this VariableSpanData data)
        {
            var modifBays = GetActualBays(data);
            int n = modifBays.Count;
            double lmax = modifBays.Max(b => b.Length);
            if (modifBays[0].Length < lmax * 0.5 || modifBays[n - 1].Length < lmax * 0.5)
            {
                return VariableSpanDataValidation.BayMinLengthOuterProblem;
            }

            for (int i = 1; i < n - 1; ++i)
            {
                if (modifBays[i].Length < lmax * 0.40)
                {
                    return VariableSpanDataValidation.BayMinLengthInnerProblem;
                }
            }

            return VariableSpanDataValidation.Ok;
        }

        /// <summary>
        /// The count goes to validationResultData whether the check passes or fails; up to four
        /// distinct profiles are allowed. A failing profile lookup throws the DataModelException
        /// from GetUniqueProfiles instead of returning false.
        /// </summary>
        public static bool ValidateNumberOfProfiles(this VariableSpanData data, out object validationResultData)
        {
            int n = GetUniqueProfiles(GetActualBays(data), data.CountryCode).Count;
            validationResultData = n;
            return n <= 4;
        }

        /// <summary>
        /// The bound is in radians, inclusive, and the same constant MinMaxStrutsForRoofAngle
        /// tests; the default PI/12 from Initialize lies inside.
        /// </summary>
        public static bool ValidateRoofAngle(this VariableSpanData data)
        {
            if (data.RoofAngle < -0.26197392072434883 || data.RoofAngle > 0.26197392072434883)
            {
                //-15°-15°
                return false;
            }

            return true;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Seven loads in a fixed order: a zero first slot, dead, supplementary, imposed and snow
        /// load, wind pressure, then wind uplift with its sign flipped so it acts against the
        /// downward loads. With iWind the two wind entries come from that entry of data.Bays
        /// instead of the global values.
        /// </summary>
        internal static double[] BuildLoadVector(VariableSpanData data, int? iWind = null)
        {
            return iWind == null
                ? new[] { 0, data.DeadLoad, data.SupplementaryLoad, data.ImposedLoad, data.SnowLoad, data.WindPressure, -data.WindUplift }
                : new[] { 0, data.DeadLoad, data.SupplementaryLoad, data.ImposedLoad, data.SnowLoad, data.Bays[(int)iWind].WindPressure, -data.Bays[(int)iWind].WindUplift };
        }

        /// <summary>
        /// Governing load for GetNumberOfStruts, taken over both the UDP and WUPL combination rows.
        /// </summary>
        private static double CalculateStrutLoad(VariableSpanData data)
        {
            var loads = BuildLoadVector(data);
            var factors = GetLoadFactorsIn(data, LoadSituationType.UDP).Concat(GetLoadFactorsIn(data, LoadSituationType.WUPL));
            return CalculateStrutLoad(loads, factors);
        }

        internal static double CalculateStrutLoad(VariableSpanData data, LoadSituationType lst)
        {
            var loads = BuildLoadVector(data);
            var factors = GetLoadFactorsIn(data, lst);
            return CalculateStrutLoad(loads, factors);
        }

        /// <summary>
        /// Takes each factor row's dot product with the loads and keeps the largest; starting from
        /// 0, a row with a negative sum never becomes the result and no rows at all gives 0. Each
        /// row needs at least as many entries as loads. Example: a row {0, 1.35, 1.35, 0, 1.5, 0,
        /// 0} with dead 200, supplementary 100 and snow 600 gives 270 + 135 + 900 = 1305.
        /// </summary>
        private static double CalculateStrutLoad(IList<double> loads, IEnumerable<float[]> factors)
        {
            double result = 0;

            foreach (float[] combinationOrCase in factors)
            {
                double temp = 0;
                for (int i = loads.Count - 1; i >= 0; --i)
                {
                    temp += combinationOrCase[i] * loads[i];
                }

                result = Math.Max(result, temp);
            }

            return result;
        }

        /// <summary>
        /// ULS load factors of the given situation, one row per combination, in the order of
        /// BuildLoadVector.
        /// </summary>
        private static IList<float[]> GetLoadFactorsIn(VariableSpanData data, LoadSituationType lst)
        {
            // The provider is chosen by country, and the settings carry the altitude and the
            // requested situation.
            var settings = new CombiProvider.CombiSettings { Altitude = data.Altitude, LoadSituation = lst };
            return CombiProvider.GetRoofCombiProvider(data.CountryCode).GetUlsCombinations(null, settings);
        }

        /// <summary>
        /// Allowed range of struts in a bay: none up to the two that NumberOfStruts gives at most.
        /// Returns the error text when the roof angle is out of range, else an empty string.
        /// </summary>
        private static string MinMaxStrutsForRoofAngle(double length, double roofAngle, out int minSs, out int maxSs)
        {
            // Bays longer than 11.01 m need exactly two struts, matching the fixed 2 that
            // NumberOfStruts returns for them; shorter bays accept zero to two.
            minSs = length > 11.01 ? 2 : 0;
            maxSs = 2;
            return Math.Abs(roofAngle) > 0.26197392072434883 ? "Roof angle out of range." : string.Empty;
        }

        private static double ModifOverlapLength(int i, int n, double overlapLength, bool left)
        {
            // The 1.15 factor applies to every overlap when there are two bays, otherwise only to
            // bay 1's OverlapBeg at support 1 and bay n - 2's OverlapEnd at support n - 1; every
            // other overlap gets 1.3. Example: a standard 0.70 becomes 0.805 with 1.15 and 0.91
            // with 1.3.
            if ((n == 2) || (((i == 1) && left) || ((i == (n - 1)) && !left)))
            {
                return 1.15 * overlapLength;
            }
            else
            {
                return 1.3 * overlapLength;
            }
        }

        /// <summary>
        /// The bay's profile Values[6], looked up for the country, is the key into the length table
        /// of the overload below.
        /// </summary>
        private static int NumberOfStruts(VariableSpan bay, double maxQED, CountryCode countryCode)
        {
            double lenght = bay.Length;
            var profilesColl = ProfilesZ.GetInstance(countryCode);
            double bayWeight = profilesColl[bay.Profile].Values[6];

            return NumberOfStruts(lenght, bayWeight, maxQED);
        }

        private static int NumberOfStruts(double lenght, double bayWeight, double maxQED)
        {
            #region Bay weight must be lower than given number

            // Long bays get two struts before the profile key is read, so an unlisted key cannot
            // throw for them.
            if (lenght > 11.01)
            {
                return 2;
            }

            double maxBayWeight;
            // The key is Values[6] times 1000, truncated toward zero; a key not listed throws
            // NotImplementedException. Example: key 172 allows 6.6 m, so a 6.5 m bay starts at 0
            // struts and a 7.0 m bay at 1.
            int bayWeightInt = (int)(bayWeight * 1000);
            switch (bayWeightInt)
            {
                case 122:
                    maxBayWeight = 5.0;
                    break;
                case 142:
                    maxBayWeight = 6.1;
                    break;
                case 172:
                    maxBayWeight = 6.6;
                    break;
                case 202: // 0.195 -> 0.2
                case 232: // 0.232 -> 0.195
                    maxBayWeight = 7.2;
                    break;
                case 262: // 0.263 -> 0.262
                    maxBayWeight = 7.6;
                    break;
                case 302: // 0.319 -> 0.302
                    maxBayWeight = 8.1;
                    break;
                case 342:
                    maxBayWeight = 8.1; // tabular does not contain this value
                    break;
                case 402: // 0.426 -> 0.402
                case 432: // 0.432 -> 0.426
                case 452: // 0.453 -> 0.452
                    maxBayWeight = 8.5;
                    break;
                default:
                    throw new NotImplementedException();
            }

            int n = lenght <= maxBayWeight ? 0 : 1;

            #endregion

            #region QED must be lower than given number

            // A bay short enough for no strut still gets one when the governing load exceeds 5000;
            // a bay already at one is not raised, so up to 11.01 m the result is 0 or 1.
            if (n == 0)
            {
                if (maxQED > 5000)
                {
                    n = 1;
                }
            }

            #endregion

            return n;
        }

        /// <summary>
        /// Standard overlap lengths
        /// </summary>
        private static void StandardOverlapLength(int i, int n, double maxLenghtSpan, out double overlapEnd, out double overlapBeg)
        {
            // With two bays the single support takes equal overlaps on both sides, chosen by the
            // longer adjacent span: 0.7 m below 5 m, rising 0.1 m per metre bracket to 1.4 m above
            // 11 m.
            if (n == 2)
            {
                if (maxLenghtSpan < 5.0)
                {
                    overlapEnd = overlapBeg = 0.7;
                }
                else if ((maxLenghtSpan > 5) && (maxLenghtSpan <= 6))
                {
                    overlapEnd = overlapBeg = 0.8;
                }
                else if ((maxLenghtSpan > 6) && (maxLenghtSpan <= 7))
                {
                    overlapEnd = overlapBeg = 0.9;
                }
                else if ((maxLenghtSpan > 7) && (maxLenghtSpan <= 8))
                {
                    overlapEnd = overlapBeg = 1.0;
                }
                else if ((maxLenghtSpan > 8) && (maxLenghtSpan <= 9))
                {
                    overlapEnd = overlapBeg = 1.1;
                }
                else if ((maxLenghtSpan > 9) && (maxLenghtSpan <= 10))
                {
                    overlapEnd = overlapBeg = 1.2;
                }
                else if ((maxLenghtSpan > 10) && (maxLenghtSpan <= 11))
                {
                    overlapEnd = overlapBeg = 1.3;
                }
                else if (maxLenghtSpan > 11)
                {
                    overlapEnd = overlapBeg = 1.4;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
            else if ((i == 0) || (i == (n - 2)))
            {
                // At the first inner support (i = 0) and the last (i = n - 2) one side takes the
                // full table value and the other half of it; with three bays both supports fall
                // here. Example: a longest neighbour of 12.5 m gives overlapEnd 0.70 and
                // overlapBeg 1.40 at i = 0.
                if (maxLenghtSpan < 5.0)
                {
                    overlapEnd = 0.35;
                    overlapBeg = 0.70;
                }
                else if ((maxLenghtSpan > 5) && (maxLenghtSpan <= 6))
                {
                    overlapEnd = 0.40;
                    overlapBeg = 0.80;
                }
                else if ((maxLenghtSpan > 6) && (maxLenghtSpan <= 7))
                {
                    overlapEnd = 0.45;
                    overlapBeg = 0.90;
                }
                else if ((maxLenghtSpan > 7) && (maxLenghtSpan <= 8))
                {
                    overlapEnd = 0.50;
                    overlapBeg = 1.00;
                }
                else if ((maxLenghtSpan > 8) && (maxLenghtSpan <= 9))
                {
                    overlapEnd = 0.55;
                    overlapBeg = 1.10;
                }
                else if ((maxLenghtSpan > 9) && (maxLenghtSpan <= 10))
                {
                    overlapEnd = 0.60;
                    overlapBeg = 1.20;
                }
                else if ((maxLenghtSpan > 10) && (maxLenghtSpan <= 11))
                {
                    overlapEnd = 0.65;
                    overlapBeg = 1.30;
                }
                else if (maxLenghtSpan > 11)
                {
                    overlapEnd = 0.70;
                    overlapBeg = 1.40;
                }
                else
                {
                    throw new NotSupportedException();
                }

                // Swapping at the last inner support keeps the longer overlap on the inner bay and
                // the shorter one on the end bay, as at i = 0.
                if (i == (n - 2))
                {
                    double temp = overlapEnd;
                    overlapEnd = overlapBeg;
                    overlapBeg = temp;
                }

                return;
            }
            else
            {
                // Supports away from both ends take equal overlaps on both sides, half the two-bay
                // values, from 0.35 m to 0.70 m.
                if (maxLenghtSpan < 5.0)
                {
                    overlapBeg = overlapEnd = 0.35;
                    return;
                }
                else if ((maxLenghtSpan > 5) && (maxLenghtSpan <= 6))
                {
                    overlapBeg = overlapEnd = 0.40;
                    return;
                }
                else if ((maxLenghtSpan > 6) && (maxLenghtSpan <= 7))
                {
                    overlapBeg = overlapEnd = 0.45;
                    return;
                }
                else if ((maxLenghtSpan > 7) && (maxLenghtSpan <= 8))
                {
                    overlapBeg = overlapEnd = 0.50;
                    return;
                }
                else if ((maxLenghtSpan > 8) && (maxLenghtSpan <= 9))
                {
                    overlapBeg = overlapEnd = 0.55;
                    return;
                }
                else if ((maxLenghtSpan > 9) && (maxLenghtSpan <= 10))
                {
                    overlapBeg = overlapEnd = 0.60;
                    return;
                }
                else if ((maxLenghtSpan > 10) && (maxLenghtSpan <= 11))
                {
                    overlapBeg = overlapEnd = 0.65;
                    return;
                }
                else if (maxLenghtSpan > 11)
                {
                    overlapBeg = overlapEnd = 0.70;
                    return;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        private static bool ValidateSnowAccumulations(VariableSpanData data)
        {
            return true;
        }

        private static bool ValidateSnowAccumulationLengths(VariableSpanData data)
        {
            return true;
        }
        #endregion
    }
}
