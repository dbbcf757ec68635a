/*
 * Turns a load situation into lists of load-combination coefficient rows. Each row is a float
 * array whose entry i multiplies load value i. The public GetSlsCombinations and
 * GetUlsCombinations switch on CombiSettings.LoadSituation and call protected methods that
 * subclasses supply. For roof and fire situations a non-null values list narrows the rows to the
 * one whose weighted sum is largest, while null keeps every row. The Combination overloads wrap
 * the full row set into Combination objects, and static factories map a CountryCode to one
 * concrete provider, while EvaluateNew scores CombinationCritical templates against loads keyed by
 * TypeOfLoadCase.
 */
using Pelvilor.Common.Results;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.Linq;
using Combination = Pelvilor.Common.Results.Combination;

namespace Pelvilor.CalcController.Combinations
{

    /// <summary>
    /// Odtud se daji seznam kombinaci ziskat v programu.
    /// </summary>
    public abstract class CombiProvider
    {
        /// <summary>
        /// Protected, so instances come only from subclasses, such as those the static factories
        /// below return.
        /// </summary>
        protected CombiProvider()
        { }

        /// <summary>
        /// Abstract, so every concrete provider must supply it; nothing in this class reads it.
        /// </summary>
        public abstract CountryCode CountryCode { get; }

        /// <summary>
        /// Only UDP uses values. With a non-null list it returns just the row with the largest
        /// weighted sum; with null it returns every SLS UDP row. The other situations ignore
        /// values, and the fire and accidental ones get the one-row zero placeholder. ILOnly and
        /// WUOnly reach virtual methods that throw NotImplementedException unless a subclass
        /// overrides them.
        /// </summary>
        public IList<float[]> GetSlsCombinations(IList<double> values, CombiProvider.CombiSettings settings)
        {
            switch (settings.LoadSituation)
            {
                case LoadSituationType.UDP:
                    return GetSlsRoofCombinations(values);
                case LoadSituationType.WUPL:
                    return GetSlsWuplCombinations();
                case LoadSituationType.ILOnly:
                    return GetSlsILOnlyCombinations();
                case LoadSituationType.WUOnly:
                    return GetSlsWUOnlyCombinations();
                case LoadSituationType.FireUDP:
                case LoadSituationType.FireWUPL:
                case LoadSituationType.ACCI_1:
                case LoadSituationType.ACCI_2:
                    return EmptyCombinations;
                default:
                    // The message formats the provider through its ToString, which names the
                    // provider type unless a subclass overrides it.
                    throw new NotImplementedException(string.Format("Unknown load situation type: {0} (CombiProvider: {1}). WBASC12692.", settings.LoadSituation, this));
            }
        }

        /// <summary>
        /// UDP, FireUDP and FireWUPL narrow to the maximum row when values is non-null, and UDP
        /// also gets the two accidental snow rows when AddSnowAc is set. ACCI_1 and ACCI_2 ignore
        /// values and return every row, while ILOnly and WUOnly return the zero placeholder.
        /// ACEXSD, ACEXSF and the fire and accidental cases throw NotImplementedException from this
        /// base class unless a subclass overrides the matching method.
        /// </summary>
        public IList<float[]> GetUlsCombinations(IList<double> values, CombiProvider.CombiSettings settings)
        {
            switch (settings.LoadSituation)
            {
                case LoadSituationType.UDP:
                    return GetUlsRoofCombinations(values, settings.Altitude, settings.Psi0, settings.AddSnowAc);
                case LoadSituationType.WUPL:
                    return GetUlsWuplCombinations();
                case LoadSituationType.ACEXSD:
                    return GetUlsAcExsdCombinations();
                case LoadSituationType.ACEXSF:
                    return GetUlsAcExsfCombinations();
                case LoadSituationType.ILOnly:
                case LoadSituationType.WUOnly:
                    return EmptyCombinations;
                case LoadSituationType.FireUDP:
                    return GetUlsEmergencyFacadeCombinations(values, settings.Psi0);
                case LoadSituationType.FireWUPL:
                    return GetUlsEmergencyWindCombinations(values, settings.Psi0);
                case LoadSituationType.ACCI_1:
                    return GetUlsManipulationWindCombinations(values, settings.Psi0);
                case LoadSituationType.ACCI_2:
                    return GetUlsManipulationAccessoriesCombinations(values, settings.Psi0);
                default:
                    throw new NotImplementedException(string.Format("Unknown load situation type: {0} (CombiProvider: {1}). WBASC12692.", settings.LoadSituation, this));
            }
        }

        /// <summary>
        /// Passing null as values keeps every row, so this overload never narrows to the maximum.
        /// Each Combination holds the provider's own row array as Coeffs.
        /// </summary>
        public IList<Pelvilor.Common.Results.Combination> GetSlsCombinations(CombiProvider.CombiSettings settings)
        {
            IList<Combination> combinations = new List<Combination>();
            foreach (var coeffs in GetSlsCombinations(null, settings))
            {
                combinations.Add(new Combination() { Coeffs = coeffs, CombinationType = CombinationType.SLS, LoadSituation = settings.LoadSituation });
            }
            return combinations;
        }

        /// <summary>
        /// Same as the SLS overload but tags each row as ULS; for UDP with AddSnowAc set, the two
        /// snow rows are included.
        /// </summary>
        public IList<Pelvilor.Common.Results.Combination> GetUlsCombinations(CombiProvider.CombiSettings settings)
        {
            IList<Combination> combinations = new List<Combination>();
            foreach (var coeffs in GetUlsCombinations(null, settings))
            {
                combinations.Add(new Combination() { Coeffs = coeffs, CombinationType = CombinationType.ULS, LoadSituation = settings.LoadSituation });
            }
            return combinations;
        }
        
        /// <summary>
        /// settings is ignored. The base returns null, so callers get null from any provider that
        /// does not override the parameterless overload.
        /// </summary>
        public IList<float[]> GetSpecialUdpCombinations(CombiProvider.CombiSettings settings)
        {
            return this.GetSpecialUdpCombinations();
        }

        /// <summary>
        /// fire
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public IList<float[]> GetSpecialUdpCombinationsFire(CombiProvider.CombiSettings settings)
        {
            // Only Psi0 is passed on, and the base returns null unless a subclass overrides it.
            return this.GetSpecialUdpCombinationsFire(settings.Psi0);
        }

        #region calc_combi
        /// <summary>
        /// Carries the inputs the dispatch reads. LoadSituation picks the case, and Psi0 (0.7
        /// unless set) goes to the UDP, fire and accidental ULS methods. Altitude goes only to
        /// GetUlsUdpCombinations, and AddSnowAc only to the UDP ULS path.
        /// </summary>
        public sealed class CombiSettings
        { 
            public CombiSettings()
            {
                this.Psi0 = 0.7f;
            }
            public bool AddSnowAc { get; set; }
            public double Altitude {get;set;}
            public LoadSituationType LoadSituation { get; set; }
            public float Psi0 { get; set; }
            /// <summary>
            /// Set by the universal module for its auxiliary combinations; the providers read no such filter.
            /// </summary>
            public bool AuxCombiOnly { get; set; }
        }        

        /// <summary>
        /// Each read builds a new one-row array of eight zeros, so no caller can change what others
        /// receive. The list is not empty: loops over it run once, and Evaluate on it gives 0.
        /// Because it is a fixed-size array, calling Add on it throws NotSupportedException.
        /// </summary>
        internal static IList<float[]> EmptyCombinations => new float[][] { new float[] { 0, 0, 0, 0, 0, 0, 0, 0 } };

        private IList<float[]> GetSlsRoofCombinations(IList<double> values)
        {
            IList<float[]> combinations = GetSlsUdpCombinations();
            if (values == null)
            {
                return combinations;
            }
            // extremes holds the minimum row at index 0 and the maximum at index 1, and only the
            // maximum is kept. For values {2, 3} and rows {1, 0} and {0, 1} the sums are 2 and 3,
            // so {0, 1} is returned.
            List<float[]> extremes = SelectExtremeCombinations(values, combinations);
            return new float[][] { extremes[1] };
        }

        private IList<float[]> GetUlsRoofCombinations(IList<double> values, double altitude, float psi0, bool addSnowAc)
        {
            IList<float[]> combinations = GetUlsUdpCombinations(altitude, psi0);
            // Runs before the selection so the snow rows compete for the maximum. With addSnowAc
            // set it calls Add on the subclass's list, so that list must be resizable; a plain
            // float[][] would throw NotSupportedException.
            AddAccidentalSnowCombinations(combinations, addSnowAc);
            if (values == null)
            {
                return combinations;
            }
            List<float[]> extremes = SelectExtremeCombinations(values, combinations);
            return new float[][] { extremes[1] };
        }

        private IList<float[]> GetUlsEmergencyFacadeCombinations(IList<double> values, float psi0)
        {
            IList<float[]> combinations = GetUlsUdpFireResistanceCombinations(psi0);
            if (values == null)
            {
                return combinations;
            }
            // Same narrowing as the roof paths: only the row with the largest weighted sum
            // survives.
            List<float[]> extremes = SelectExtremeCombinations(values, combinations);
            return new float[][] { extremes[1] };
        }

        private IList<float[]> GetUlsEmergencyWindCombinations(IList<double> values, float psi0)
        {
            IList<float[]> combinations = GetUlsWuplFireResistanceCombinations(psi0);
            if (values == null)
            {
                return combinations;
            }
            List<float[]> extremes = SelectExtremeCombinations(values, combinations);
            return new float[][] { extremes[1] };
        }

        /// <summary>
        /// values is unused in this method and the next, so ACCI_1 and ACCI_2 return the full row
        /// set whether or not values is given.
        /// </summary>
        private IList<float[]> GetUlsManipulationWindCombinations(IList<double> values, float psi0)
        {
            return GetUlsUdpAccidental_1Combinations(psi0);
        }

        private IList<float[]> GetUlsManipulationAccessoriesCombinations(IList<double> values, float psi0)
        {
            return GetUlsUdpAccidental_2Combinations(psi0);
        }

        #region Combinatiuons
        /// <summary>
        /// vraci kombinace podle zadaneho prava/norem csn/en?
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        internal static CombiProvider CreateBaseProvider(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.CZ:
                case CountryCode.EN:                    
                    return new BaseProviderDefault();
                case CountryCode.SK:
                    return new BaseProviderCountry1();
                case CountryCode.PL:
                    return new BaseProviderCountry2();
                case CountryCode.RO:
                    return new BaseProviderCountry3();
                case CountryCode.FI:
                    return new BaseProviderCountry5();
                case CountryCode.SE:
                    return new BaseProviderCountry6();
                default:
                    throw new NotImplementedException();
            }
        }
        /// <summary>
        /// vraci kombinace podle zadaneho prava/norem csn/en?
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        public static CombiProvider GetRoofCombiProvider(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.CZ:
                case CountryCode.EN:
                    return new RoofProviderDefault();
                case CountryCode.SK:
                    return new RoofProviderCountry1();
                case CountryCode.PL:
                    return new RoofProviderCountry2();
                case CountryCode.RO:
                    return new RoofProviderCountry3();
                case CountryCode.FI:
                    return new RoofProviderCountry5();
                case CountryCode.SE:
                    return new RoofProviderCountry6();
                default:
                    throw new NotImplementedException();
            }
        }
        internal static CombiProvider CreateAlternateProvider(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.CZ:
                case CountryCode.EN:
                    return new AlternateProviderDefault();
                case CountryCode.SK:
                    return new AlternateProviderCountry1();
                case CountryCode.PL:
                    return new AlternateProviderCountry2();
                case CountryCode.RO:
                    return new AlternateProviderCountry3();
                case CountryCode.FI:
                    return new AlternateProviderCountry5();
                case CountryCode.SE:
                    return new AlternateProviderCountry6();
                default:
                    throw new NotImplementedException();
            }
        }
        internal static CombiProvider CreateSpecialProvider(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.CZ:
                case CountryCode.EN:
                    return new SpecialProviderDefault();
                case CountryCode.SK:
                    return new SpecialProviderCountry1();
                case CountryCode.PL:
                    return new SpecialProviderCountry2();
                case CountryCode.RO:
                    return new SpecialProviderCountry3();
                case CountryCode.FI:
                    return new SpecialProviderCountry5();
                case CountryCode.SE:
                    return new SpecialProviderCountry6();
                default:
                    throw new NotImplementedException();
            }
        }
        #endregion Combinatiuons        
        #endregion calc_combi

        #region combi_methods
        /// <summary>
        /// Only these four must be implemented. The situation-specific virtuals below throw
        /// NotImplementedException or return null until overridden, so a missing override shows up
        /// only when that load situation is requested.
        /// </summary>
        protected abstract IList<float[]> GetSlsUdpCombinations();
        protected abstract IList<float[]> GetSlsWuplCombinations();
        protected abstract IList<float[]> GetUlsUdpCombinations(double altitude, float psi0);
        protected abstract IList<float[]> GetUlsWuplCombinations();

        protected virtual IList<float[]> GetSlsILOnlyCombinations()
        {
            throw new NotImplementedException();
        }
        protected virtual IList<float[]> GetSlsWUOnlyCombinations()
        {
            throw new NotImplementedException();
        }

        protected virtual IList<float[]> GetUlsAcExsdCombinations()
        {
            throw new NotImplementedException();
        }
        protected virtual IList<float[]> GetUlsAcExsfCombinations()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null rather than an empty list, and GetSpecialUdpCombinations passes it through
        /// unchanged.
        /// </summary>
        protected virtual IList<float[]> GetSpecialUdpCombinations()
        {
            return null;
        }

        protected virtual IList<float[]> GetSpecialUdpCombinationsFire(float psi0)
        {
            return null;
        }

        protected virtual IList<float[]> GetUlsUdpFireResistanceCombinations(float psi0FireResistance)
        {
            throw new NotImplementedException();
        }

        protected virtual IList<float[]> GetUlsUdpAccidental_1Combinations(float psi0)
        {
            throw new NotImplementedException();
        }

        protected virtual IList<float[]> GetUlsUdpAccidental_2Combinations(float psi0)
        {
            throw new NotImplementedException();
        }

        protected virtual IList<float[]> GetUlsWuplFireResistanceCombinations(float psi0FireResistance)
        {
            throw new NotImplementedException();
        }
        #endregion combi_methods

        #region combi_eval
        /// <summary>
        /// vraci svazek kombinaci - prvni s minimem, druha s maximem
        /// </summary>
        /// <param name="values"></param>
        /// <param name="combinations"></param>
        /// <returns></returns>
        internal static List<float[]> SelectExtremeCombinations(IList<double> values, IList<float[]> combinations)
        {
            var extremeIndices = CombiProvider.FindExtremeIndices(values, combinations);
            int minIndex = extremeIndices.Item1;
            int maxIndex = extremeIndices.Item2;
            return new List<float[]>
            {
                combinations[minIndex],
                combinations[maxIndex]
            };
        }
        /// <summary>
        /// With addSnowAc set, appends two ten-entry rows that differ only in entries 8 and 9; with
        /// it clear, the list is left unchanged. Evaluate multiplies only over the shorter of
        /// values and row, so entries beyond values.Count add nothing.
        /// </summary>
        private static void AddAccidentalSnowCombinations(IList<float[]> combinations, bool addSnowAc)
        {
            if (addSnowAc)
            {
                combinations.Add(new float[]
                {
					1f,
					1f,
					1f,
					0f,
					0f,
					0f,
					0.2f,
					0f,
					1f,
					0f
                });
                combinations.Add(new float[]
                {
					1f,
					1f,
					1f,
					0f,
					0f,
					0f,
					0.2f,
					0f,
					0f,
					1f
                });
            }
        }
        /// <summary>
        /// Walks from the last row to the first with strict comparisons, so on a tie the higher
        /// index is kept: for sums {5, 5}, both indices are 1. A NaN sum never compares true, so
        /// rows scoring NaN are never chosen, and if every sum is NaN both indices stay 0.
        /// </summary>
        private static (int, int) FindExtremeIndices(IList<double> values, IList<float[]> combinations)
        {
            double minSum = double.PositiveInfinity;
            double maxSum = double.NegativeInfinity;
            int minIndex = 0;
            int maxIndex = 0;
            int rowIndex = combinations.Count - 1;
            while (rowIndex >= 0)
            {
                var row = combinations[rowIndex];
                double sum = CombiProvider.Evaluate(values, row);
                if (sum > maxSum)
                {
                    maxIndex = rowIndex;
                    maxSum = sum;
                }
                if (sum < minSum)
                {
                    minIndex = rowIndex;
                    minSum = sum;
                }
                rowIndex--;
            }
            return (minIndex, maxIndex);
        }

        /// <summary>
        /// Dot product over the first min(values.Count, combi.Count) entries, ignoring extra
        /// entries on either side; an empty list on either side gives 0. For values {10, 20, 5} and
        /// combi {1.35f, 1.5f} it sums 1.35f·10 + 1.5f·20, which lands slightly above 43.5 because
        /// 1.35f is not exact in binary.
        /// </summary>
        public static double Evaluate(IList<double> values, IList<float> combi)
        {
            double sum = 0.0;
            int index = Math.Min(values.Count - 1, combi.Count - 1);
            while (index >= 0)
            {
                sum += combi[index] * values[index];
                index--;
            }
            return sum;
        }

        /// <summary>
        /// For each non-null template, multiplies each load by the coefficient of the first
        /// LoadCase entry with that TypeOfLoadCase and sums the products; load types the template
        /// lacks add nothing. On a tie the earlier template is kept. With no non-null templates the
        /// result is (+∞, 0, −∞, 0).
        /// </summary>
        public static (double min, int iMin, double max, int iMax) EvaluateNew(IDictionary<TypeOfLoadCase, double> loads, IList<CombinationCritical> combinations)
        {
            var min = double.PositiveInfinity;
            var max = double.NegativeInfinity;
            int iMin = 0, iMax = 0;
            int i = 0;

            foreach (var combination in combinations)
            {
                // continue skips i++, so iMin and iMax count only non-null templates and no longer
                // match list positions once a null comes before them.
                if (combination == null) continue;

                double r = 0;
                foreach (var item in loads)
                {
                    //slozky zatezovaci funkce ze zadani se musi vynasobit koeficientem ze šablony
                    var c = combination.LoadCase.FirstOrDefault(c2 => c2.TypeOfLoadCase == item.Key);
                    if (c != null)
                    {
                        r += c.Coeff * item.Value;
                    }
                }
                if (r > max)
                {
                    max = r;
                    iMax = i;
                }
                if (r < min)
                {
                    min = r;
                    iMin = i;
                }
                i++;
            }
            return (min, iMin, max, iMax);

        }

        #endregion combi_eval
    }
}
