using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// Design input of a member check, built from the member's loadings (one value per load case,
    /// per square metre, positive downward, uplift negative) and the critical combinations. Each
    /// combination's load is the sum of its coefficients times the loadings, times the load width
    /// (N/m). Among the ULS combinations the largest load that is not negative governs the down load
    /// (Qdd; the first of equal ones, so a member with no loadings but its own weight still has one)
    /// and the most negative one the uplift (Qud); among the serviceability combinations (SLS,
    /// Deflection, CZ_GZ_SLS) the largest in magnitude governs.
    /// </summary>
    public class InputParams
    {
        public InputParams()
        {
        }

        /// <summary>
        /// No loadings: every design load is 0 and no combination governs.
        /// </summary>
        public InputParams(IList<CombinationCritical> combinations, double loadWidth)
            : this(new Dictionary<TypeOfLoadCase, double>(), loadWidth, combinations, 0, 0, 0)
        {
        }

        /// <summary>
        /// One combination (none when null); the country code does not change the loads.
        /// </summary>
        public InputParams(IDictionary<TypeOfLoadCase, double> loads, double loadWidth, CombinationCritical combination, CountryCode countryCode,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0 = 0.0f, bool addSnowAc = false,
            IDictionary<TypeOfLoadCase, double> loads4combi = null)
            : this(loads, loadWidth, combination, deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc, loads4combi)
        {
        }

        public InputParams(IDictionary<TypeOfLoadCase, double> loads, double loadWidth, CombinationCritical combination,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0 = 0.0f, bool addSnowAc = false,
            IDictionary<TypeOfLoadCase, double> loads4combi = null)
            : this(loads, loadWidth, combination == null ? new List<CombinationCritical>() : new List<CombinationCritical> { combination },
                  deflectionLimit, deflectionLimit2, ned, psi0, addSnowAc, loads4combi)
        {
            CombinationCritical = combination;
        }

        /// <summary>
        /// loads4combi, when given, picks the critical combinations; the design loads always come
        /// from loads. Without addSnowAc the accidental snow situations are left out. psi0 is
        /// taken by the signature only: no reader of this class uses it.
        /// </summary>
        public InputParams(IDictionary<TypeOfLoadCase, double> loads, double loadWidth, IList<CombinationCritical> combinations,
            double deflectionLimit, double deflectionLimit2, double ned, float psi0 = 0.0f, bool addSnowAc = false,
            IDictionary<TypeOfLoadCase, double> loads4combi = null)
        {
            WidthOfLoading = loadWidth;
            VerticalDeflectionLimit = deflectionLimit;
            VerticalDeflectionLimit2 = deflectionLimit2;
            NormalForce = ned;

            var selection = loads4combi ?? loads;
            foreach (var combination in combinations ?? new List<CombinationCritical>())
            {
                if (!addSnowAc && (combination.LoadSituation == LoadSituationType.ACEXSD
                                   || combination.LoadSituation == LoadSituationType.ACEXSF))
                    continue;
                double load = GetLoad(selection, combination, loadWidth);
                if (combination.CombinationType == CombinationType.SLS || combination.CombinationType == CombinationType.Deflection
                    || combination.CombinationType == CombinationType.CZ_GZ_SLS)
                {
                    if (CombinationCriticalSLS == null || System.Math.Abs(load) > System.Math.Abs(GetLoad(selection, CombinationCriticalSLS, loadWidth)))
                        CombinationCriticalSLS = combination;
                }
                else if (load >= 0 && (CombinationCriticalDownLoad == null || load > GetLoad(selection, CombinationCriticalDownLoad, loadWidth)))
                {
                    CombinationCriticalDownLoad = combination;
                }
                else if (load < 0 && (CombinationCriticalUplift == null || load < GetLoad(selection, CombinationCriticalUplift, loadWidth)))
                {
                    CombinationCriticalUplift = combination;
                }
            }

            Qdd = CombinationCriticalDownLoad == null ? 0 : GetLoad(loads, CombinationCriticalDownLoad, loadWidth);
            Qud = CombinationCriticalUplift == null ? 0 : GetLoad(loads, CombinationCriticalUplift, loadWidth);
            AdditionalDeflectionLoad = CombinationCriticalSLS == null ? 0 : GetLoad(loads, CombinationCriticalSLS, loadWidth);
            CombinationCritical = CombinationCriticalDownLoad ?? CombinationCriticalUplift;
        }

        /// <summary>
        /// Load of one combination: the sum of coefficient times loading over its load cases (a load
        /// case without a loading adds nothing), times the load width.
        /// </summary>
        private static double GetLoad(IDictionary<TypeOfLoadCase, double> loads, CombinationCritical combination, double loadWidth)
        {
            return (combination.LoadCase ?? new List<LoadCaseCalc>())
                .Sum(lc => loads.TryGetValue(lc.TypeOfLoadCase, out var value) ? lc.Coeff * value : 0) * loadWidth;
        }

        /// <summary>Load width (m) that the loadings are multiplied by.</summary>
        public double WidthOfLoading { get; set; }

        /// <summary>Span/deflection ratio of the first deflection limit (e.g. 200 for L/200).</summary>
        public double VerticalDeflectionLimit { get; set; }

        /// <summary>Span/deflection ratio of the second deflection limit.</summary>
        public double VerticalDeflectionLimit2 { get; set; }

        /// <summary>Divisor of the span that gives the first deflection limit.</summary>
        public double PositionDimension => VerticalDeflectionLimit;

        /// <summary>Divisor of the span that gives the second deflection limit.</summary>
        public double PositionDimension2 => VerticalDeflectionLimit2;

        /// <summary>Design axial force NEd.</summary>
        public double NormalForce { get; set; }

        /// <summary>The axial force NEd under its other names.</summary>
        public double N => NormalForce;

        public double Q => NormalForce;

        public double AxialForce => NormalForce;

        /// <summary>Bending moment that NEd causes through its eccentricity; 0 when none is given.</summary>
        public double MBendingDueToNedRay { get; set; }

        /// <summary>True when an axial force acts.</summary>
        public bool HasForce => NormalForce != 0;

        /// <summary>Governing ULS down load (N/m, positive); 0 when no combination loads downward.</summary>
        public double Qdd { get; set; }

        /// <summary>Governing ULS uplift (N/m, negative); 0 when no combination lifts.</summary>
        public double Qud { get; set; }

        /// <summary>
        /// Uniform SLS load (N/m) of the serviceability combination, without the member's self weight.
        /// </summary>
        public double AdditionalDeflectionLoad { get; private set; }

        /// <summary>
        /// Loading summary of this input, with that of fireInput (none when null) as its fire part.
        /// </summary>
        public LoadingResult GetLoadingResult(InputParams fireInput)
        {
            return LoadingResult.LoadingResults(this, fireInput);
        }

        public LoadingResult CalculateLoading(InputParams fireInput)
        {
            return GetLoadingResult(fireInput);
        }

        /// <summary>The loading summary as the one-entry list that a same-span result holds.</summary>
        public IList<LoadingResult> GetSameSpanResult(InputParams fireInput)
        {
            return new List<LoadingResult> { GetLoadingResult(fireInput) };
        }

        /// <summary>The down load under its other names.</summary>
        public double DesignLoadDownLoad => Qdd;

        public double MomentDownLoad => Qdd;

        public double SdSnowForce { get => Qdd; set => Qdd = value; }

        /// <summary>The uplift under its other names.</summary>
        public double DesignLoadUplift => Qud;

        public double MomentUplift => Qud;

        public double SdWindForce { get => Qud; set => Qud = value; }

        /// <summary>ULS combination that gives Qdd.</summary>
        public CombinationCritical CombinationCriticalDownLoad { get; set; }

        /// <summary>ULS combination that gives Qud.</summary>
        public CombinationCritical CombinationCriticalUplift { get; set; }

        /// <summary>SLS combination with the largest load in magnitude.</summary>
        public CombinationCritical CombinationCriticalSLS { get; set; }

        /// <summary>
        /// The combination this input stands for: the one given, else the down-load one, else the
        /// uplift one.
        /// </summary>
        public CombinationCritical CombinationCritical { get; set; }

        /// <summary>Load cases with coefficients of CombinationCritical.</summary>
        public List<LoadCaseCalc> LoadCase => CombinationCritical?.LoadCase;

        /// <summary>The down-load combination under its other names.</summary>
        public CombinationCritical CombiDownloadDesignNew => CombinationCriticalDownLoad;

        public CombinationCritical CombinationCriticalDown => CombinationCriticalDownLoad;

        public CombinationCritical PressureLoad => CombinationCriticalDownLoad;

        public CombinationCritical SdSnowOptimalisationForceZ { get => CombinationCriticalDownLoad; set => CombinationCriticalDownLoad = value; }

        /// <summary>The uplift combination under its other names.</summary>
        public CombinationCritical CombiUpliftDesignNew => CombinationCriticalUplift;

        public CombinationCritical CombinationCriticalUp => CombinationCriticalUplift;

        public CombinationCritical CriticalUplift_RelativeShear => CombinationCriticalUplift;

        public CombinationCritical SuctionLoad => CombinationCriticalUplift;

        public CombinationCritical SdWindForceOptimalisationForceZ { get => CombinationCriticalUplift; set => CombinationCriticalUplift = value; }

        /// <summary>The serviceability combination under its other name.</summary>
        public CombinationCritical CombinationServiceability => CombinationCriticalSLS;

        /// <summary>Factor per load type of the mezzanine floor loads; null when not given.</summary>
        public IList<double> LoadTypeFactors { get; set; }

        /// <summary>Largest sum of the vertical resultants that the floor's support module allows.</summary>
        public double MaxSumResultantVertical { get; set; }

        /// <summary>Margin kept below the cut-off of a self-locked floor beam.</summary>
        public double CutoffMargin { get; private set; }

        public void AddMarginForCutoff(double margin) => CutoffMargin += margin;

        /// <summary>Eaves: optimisation loads, and the snow-drift compressions with the factor lists of their combinations.</summary>
        public double SdSnowOptimalisationForce { get; set; }

        public double SdWindOptimalisationForce { get; set; }

        public double Axis00 { get; set; }

        public double Axis00Y { get; set; }

        public double Axis00Acc1 { get; set; }

        public double Axis00Acc2 { get; set; }

        public IList<float> SdSnowForceFactors { get; set; }

        public IList<float> SdSnowForceFactorsY { get; set; }

        public IList<float> Sd1SnowForce { get; set; }

        public IList<float> Sd2SnowForce { get; set; }
    }
}
