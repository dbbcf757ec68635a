/*
 * Computes the internal forces and deflections of a single span under uniform, point and linearly
 * varying loads. It then turns the sampled section forces and profile values into utilisation
 * ratios for bending, shear, web crippling, lap, buckling, interaction and sandwich-panel checks.
 * The load builders return delegates of the position x, which are summed by SumSectionForces or by
 * the deflection grid; passing NaN or +∞ as x asks each delegate for its closed-form extreme
 * instead of a sampled value. The instance checks read Fy, E and the factors ky_θ and kE_θ, and
 * ky_θ scales every resistance. The switches CheckC1 to CheckC6 are fixed at construction and zero
 * out or skip whole checks.
 */
namespace PurlinChecks
{
    using CI;
    using CI.Mathematics;
    using Pelvilor.CalcController.Checks;
    using Pelvilor.Common;
    using Pelvilor.Common.Helpers;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Profiles;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// An instance holds only the constructor inputs, the check switches and ky_θ/kE_θ, so one
    /// instance can run many checks in a row; the static isMinimumThicknessRequested flag is shared
    /// by every instance.
    /// </summary>
    internal class ProfileCheckCalculator3
    {
        private const double GammaM0 = 1.0;
        private const double GammaM1 = 1.0;
        /// <summary>
        /// Every switch defaults to true and, being readonly, can change only in the constructor;
        /// checkC6 is not touched there, so it stays true for every instance.
        /// </summary>
        private readonly bool checkC1 = true;
        private readonly bool checkC2 = true;
        private readonly bool checkC3 = true;
        private readonly bool checkC4 = true;
        private readonly bool checkC5 = true;
        private readonly bool checkC6 = true;
        /// <summary>
        /// Enters the sandwich-panel plate stiffness terms as (1 - ν²).
        /// </summary>
        private const double PoissonRatio = 0.3;
        private readonly double elasticModulus;
        private readonly double yieldStrength;
        /// <summary>
        /// Backing fields of ky_θ and kE_θ; the constructor sets both to 1.
        /// </summary>
        private double kyTheta;
        private double kETheta;
        internal const double ImperfectionFactor = 0.34;
        /// <summary>
        /// Set to true by GetMinimumThickness and reset to false by every constructor call, so its
        /// value reflects all instances together.
        /// </summary>
        private static bool isMinimumThicknessRequested;

        public ProfileCheckCalculator3(double fy, double E)
        {
            this.yieldStrength = fy;
            this.elasticModulus = E;
            // With both factors at 1, every division by ky_θ and the √(ky_θ/kE_θ) scaling in
            // CalculateReductionFactor leave values unchanged until a caller sets the virtual
            // properties.
            this.ky_θ = 1.0;
            this.kE_θ = 1.0;
            ProfileCheckCalculator3.isMinimumThicknessRequested = false;
            // When the command-line option named by text resource 5180 is present, its value
            // replaces the defaults for C1 to C5. Each of those switches stays on only if the
            // value contains that check's token; a token missing from the value turns its check
            // off.
            if (CommandLineArgs.Contains(TextResources.GetText(5180), out string flagValue, false))
            {
                // Lowercasing the value makes its case irrelevant to the Contains tests below.
                flagValue = flagValue.ToLower();
                checkC1 = flagValue.Contains(TextResources.GetText(5191));
                checkC2 = flagValue.Contains(TextResources.GetText(5196));
                checkC3 = flagValue.Contains(TextResources.GetText(5201));
                checkC4 = flagValue.Contains(TextResources.GetText(5206));
                checkC5 = flagValue.Contains(TextResources.GetText(5211));
            }
        }

        #region Access Functions
        /// <summary>
        /// CalculateSectionChecks and CalculateSectionChecks3D store 0 for any check whose switch
        /// is false, and CheckC6 gates the composite resistance methods.
        /// </summary>
        internal bool CheckC1 
        {
            get
            {
                return checkC1;
            }
        }
        internal bool CheckC2
        {
            get
            {
                return checkC2;
            }
        }
        internal bool CheckC3
        {
            get
            {
                return checkC3;
            }
        }
        internal bool CheckC4
        {
            get
            {
                return checkC4;
            }
        }
        internal bool CheckC5
        {
            get
            {
                return checkC5;
            }
        }
        internal bool CheckC6
        {
            get
            {
                return checkC6;
            }
        }
        /// <summary>
        /// E/2.6 equals E/(2·(1 + 0.3)), the shear modulus G for the class's Poisson ratio; it
        /// multiplies It in every torsion term below.
        /// </summary>
        public double SectionDepthRatio { get { return this.E / 2.6; } }
        public double E { get { return this.elasticModulus; } }
        public double SectionDepth { get { return this.E; } }
        public double Fy { get { return this.yieldStrength; } }
        public double YieldStrength => Fy;
        public double ElasticModulus => E;
        /// <summary>
        /// Alias of CheckC6, the switch tested by CalculateCompositeResistance and
        /// CalculateCompositeResistanceDetailed.
        /// </summary>
        public bool IsBucklingCheckEnabled => CheckC6;
        /// <summary>
        /// Every capacity in the checks is multiplied by ky_θ, so a value of 0 makes the ratios
        /// infinite; CalculateReductionFactor also scales the slenderness by √(ky_θ/kE_θ).
        /// </summary>
        public virtual double ky_θ { get { return this.kyTheta; } set { this.kyTheta = value; } }
        public virtual double kE_θ { get { return this.kETheta; } set { this.kETheta = value; } }

        #endregion Access Functions


        #region Generate Section Forces

        /// <summary>
        /// Builds one midspan SectionForces for a uniform load with moment load·length²/k, where
        /// supportCase 0 to 4 picks k and any other value throws ArgumentOutOfRangeException. For
        /// load 2, length 6 and case 0 the moment is 2·36/8 = 9, the shear is 0 and pointLoad is
        /// passed through unchanged. The two entries returned are SectionForces.Zero and these
        /// forces when system is TalvedexSystem.None, and these forces twice otherwise.
        /// </summary>
        public static IList<SectionForces> CreateSectionForces(TalvedexSystem system, double load, double length, int supportCase, double pointLoad = 0.0)
        {
            int k;
            switch (supportCase)
            {
                case 0:
                    k = 8;
                    break;
                case 1:
                    k = 32;
                    break;
                case 2:
                    k = 90;
                    break;
                case 3:
                    k = 151;
                    break;
                case 4:
                    k = 242;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(supportCase));
            }

            var sectionForces = new SectionForces(length / 2.0, false, true, load * length * length / k, 0, 0, pointLoad);

            return new SectionForces[]
            {
                system == TalvedexSystem.None ? SectionForces.Zero : sectionForces,
                sectionForces
            } ;
        }

        /// <summary>
        /// Get delegate to calculate SectionForce.
        /// <code>
        /// 0     +----------/--------/--------------------- x
        /// supp   |<- load ->|     suppo
        ///        |                 
        /// </code>
        /// </summary>
        /// <param name="load">Uniform load value</param>
        /// <param name="length">Length</param>
        public static Func<double, SectionForces> CreateUniformLoadForces(double load, double length)
        {
            // A zero load yields a delegate that returns SectionForces.Zero for every x, NaN
            // included.
            if (load == 0)
                return (double x) => SectionForces.Zero;

            return (double section) =>
            {
                // NaN or +∞ asks for the extreme section: the midspan moment -load·length²/8 with
                // zero shear, with the NaN/∞ kept as the section id.
                if (double.IsNaN(section) || double.IsPositiveInfinity(section))
                {
                    return new SectionForces(section, false, false,
                                             -load * length * length
                                             / 8.0,
                                             0,
                                             0,
                                             0);
                }
                // Simply supported span: M(x) = -½·q·x·(L - x) and V(x) = -(q·L/2 - q·x). For q 2,
                // L 6 and x 1 this gives M = -5 and V = -4; at x = L/2 the moment equals the NaN
                // case and the shear is 0.
                return new SectionForces(section, false, false,
                                         -0.5 * load * section
                                         * (length - section),
                                         -(0.5 * load * length -
                                         load * section),
                                         0,
                                         0);
            };
        }

        /// <summary>
        /// Get delegate to calculate SectionForce.
        /// <code>
        /// 0     +----------/--------/--------------------- x
        /// supp   |    P    ^ load^   suppo
        ///        |<------->
        ///           a
        ///        |<-- c -->|
        /// </code>
        /// </summary>
        /// <param name="force">Load value</param>
        /// <param name="position">Position from start</param>
        /// <param name="length">Length</param>
        public static Func<double, SectionForces> CreatePartialLoadForces(double force, double position, double length)
        {
            // A position beyond the span or a zero force yields a zero delegate; a position equal
            // to length gives a zero left reaction and so zero forces everywhere.
            if (position > length
                ||
                force == 0)
                return (double x) => SectionForces.Zero;

            return (double section) =>
            {
                // Extreme case: the peak moment -P·a·(L - a)/L under the load and, through MaxAbs,
                // the larger-magnitude of the two end shears, negated. For P 10, a 2 and L 8 the
                // moment is -15 and the shears are 7.5 and -2.5.
                if (double.IsNaN(section) || double.IsPositiveInfinity(section))
                {
                    return new SectionForces(section, false, false,
                                             -force * position *
                                             (length - position)
                                             / length,
                                             -MathHelper.MaxAbs(force
                                                                * (length - position) / length,
                                                    -force
                                                                * position / length),
                                             0,
                                             0);
                }

                // v starts as the left reaction P·(L - a)/L and m as its moment about the section.
                double v = force
                                * (length - position)
                                / length;
                double m = v * section;

                // The test is strict, so x equal to the load position reports the left side. For P
                // 10, a 2, L 8 and x 4: v = 7.5 - 10 = -2.5 and m = 30 - 20 = 10, which are
                // returned as M -10 and V 2.5.
                if (section > position)
                {
                    v -= force;
                    m -= force * (section - position);
                }

                return new SectionForces(section, false, false, -m, -v, 0, 0);
            };
        }

        /// <summary>
        /// A linearly varying patch load from startLoad to endLoad over loadLength, starting at
        /// position, is replaced by the strip point loads of GetLoadPoints. The delegate sums the V
        /// and M of CreatePartialLoadForces for each strip. Only both intensities being zero
        /// short-circuits to zero, and the strips and their delegates are rebuilt on every call of
        /// the returned delegate.
        /// </summary>
        public static Func<double, SectionForces> CreateDistributedLoadForces(double startLoad, double endLoad, double position, double loadLength, double length)
        {
            if (startLoad == 0)
            {
                if (endLoad == 0)
                {
                    return (double x) => SectionForces.Zero;
                }
            }

            return (double section) =>
            {
                // Starts from zero forces at the section; only V and M are accumulated, so the
                // other force fields stay 0.
                var sectionForces = new SectionForces(section, false, false, 0, 0, 0, 0);
                foreach (var load in GetLoadPoints(startLoad, endLoad, loadLength))
                {
                    var forces = ProfileCheckCalculator3.CreatePartialLoadForces(load.Force, position + load.Position, length)(section);
                    sectionForces.V += forces.V;
                    sectionForces.M += forces.M;
                }
                return sectionForces;
            };
        }

        /// <summary>
        /// <code>
        /// 0     +---/-/---| |--/-/--------------------- x
        /// supp   |       cpp       suppo
        ///        |   0>  LF  <0
        /// </code>
        /// </summary>
        /// <param name="startLoad">P left outside</param>
        /// <param name="endLoad">P right outside</param>
        /// <param name="loadLength">force distance</param>
        private static IEnumerable<(double Force, double Position)> GetLoadPoints(double startLoad,
                                                                                  double endLoad,
                                                                                  double loadLength)
        {
            // Midpoint rule: splits loadLength into strips of about 0.10, but never fewer than 10.
            // For each strip it yields the intensity at the strip centre times the strip width,
            // with the centre measured from the patch start. For loadLength 0.5 the truncated
            // count 5 is raised to 10 strips of 0.05 with centres 0.025 to 0.475; for loadLength
            // 4.05 there are 40 strips of 0.10125.
            const double step = 0.10;
            // The cast truncates; a zero loadLength still gives ten strips, but of zero width, so
            // every yielded force is 0.
            int stepCount = (int)(loadLength / step);
            stepCount = Math.Max(10, stepCount);
            double stepLength = loadLength / stepCount;

            double x = stepLength / 2.0;
            for (int count = 0; count < stepCount; ++count)
            {
                // The intensity is interpolated from startLoad at 0 to endLoad at loadLength,
                // evaluated at the strip centre x.
                double loadIntensity = MathHelper.Interpolate(0, startLoad, loadLength, endLoad, x);
                yield return (loadIntensity * stepLength, x);
                x += stepLength;
            }
        }

        /// <summary>
        /// Deflection of a simply supported span under uniform load: a bending part q·x·(L³ - 2L·x²
        /// + x³)/(24·bendingStiffness) plus a shear part q·x·(L - x)/(2·shearStiffness). A zero
        /// load yields a delegate that always returns 0.
        /// </summary>
        public static Func<double, double> CreateUniformLoadCurve(double load, double length, double bendingStiffness, double shearStiffness)
        {
            if (load == 0)
                return (double x) => 0.0;

            return (double x) =>
            {
                if (double.IsNaN(x) || double.IsPositiveInfinity(x))
                {
                    // 0.013020833… equals 5/384, so this is 5qL⁴/(384EI) + qL²/(8S). At x = L/2
                    // the general branch gives L³·(1 + 1/8 - 1/2) = 0.625L³, which times (L/2)/24
                    // is 5L⁴/384, the same midspan value.
                    return
                         0.013020833333333334 * load
                            * length
                            * length
                            * length
                            * length
                        / bendingStiffness +
                        0.125 * load * length
                        * length / shearStiffness;
                }
                return
                     ((1.0 / 24.0) * load * x
                        * (
                              length * length
                              * length
                              + x * x * x
                              - 2 * length * x * x
                           )
                      ) / bendingStiffness + 0.5 * load * x * (length - x)
                      / shearStiffness;
            };
        }

        /// <summary>
        /// <code>
        /// 0     +---/-/---| |--/-/--------------------- x
        /// supp   |    P    ^ load^   suppo
        ///        |<------->
        ///           a
        ///        |<-- c -->|
        /// </code>
        /// </summary>
        /// <param name="force">Load value</param>
        /// <param name="position">Position from start</param>
        /// <param name="length">Length</param>
        /// <param name="bendingStiffness">Bending stiffness</param>
        /// <param name="shearStiffness">Shear stiffness</param>
        public static Func<double, double> CreatePartialLoadCurve(double force, double position, double length, double bendingStiffness, double shearStiffness)
        {
            if (position > length
                ||
                force == 0.0)
                return (double x) => 0.0;

            return (double x) =>
            {
                // cB is the distance from the load to the far support, the b of the beam formulas.
                double cB = length - position;

                // Extreme case: a and b are swapped if needed so that cA is the longer segment.
                // The bending term is the maximum point-load deflection P·a·b·(L + b)·√(3a(L +
                // b))/(27·L·EI). The shear term is the shear deflection P·b·x/(L·S) at x = √(a(L +
                // b)/3), where that maximum lies.
                if (double.IsNaN(x) || double.IsPositiveInfinity(x))
                {
                    double cA = position;
                    if (cA < cB)
                    {
                        double fAux = cA;
                        cA = cB;
                        cB = fAux;
                    }

                    return force
                            * cA * cB / (27.0 * length)
                            * (length + cB)
                            * Math.Sqrt(3 * cA * (length + cB))
                        / bendingStiffness
                        + force * cB / length
                            * Math.Sqrt(cA / 3.0 * (length + cB))
                        / shearStiffness;
                }

                // Left of the load the bending deflection is P·b·x·(L² - b² - x²)/(6·L·EI); right
                // of it, L·(x - a)³ is added, which after the common P/(6L) factor is P·(x -
                // a)³/(6EI). For P 6, L 6, a 2, x 2 and EI 1: m = 4·2·(36 - 16 - 4) = 128 and the
                // bending term is 6/36·128 ≈ 21.33, which equals P·a²·b²/(3·L·EI).
                double m = cB * x * (length * length
                                    - cB * cB
                                    - x * x);
                // The shear deflection factor is b·x/L on the left; on the right, adding a - x
                // turns it into a·(L - x)/L, so the two sides meet at the load.
                double v = (cB / length) * x;

                if (x > position)
                {
                    m += length * ((x - position) * (x - position) * (x - position));
                    v += length - cB - x;
                }

                return force / (6 * length) * m / bendingStiffness
                        + force * v / shearStiffness;
            };
        }

        /// <summary>
        /// Uses the same guard, a/b ordering and point-load bending expression as
        /// CreatePartialLoadCurve, but drops the shear term, so it takes no shearStiffness.
        /// </summary>
        public static Func<double, double> CreateTriangularLoadCurve(double force, double position, double length, double bendingStiffness)
        {
            if (position > length
                ||
                force == 0.0)
                return (double x) => 0.0;

            return (double x) =>
            {
                double cB = length - position;

                if (double.IsNaN(x) || double.IsPositiveInfinity(x))
                {
                    double cA = position;
                    if (cA < cB)
                    {
                        double fAux = cA;
                        cA = cB;
                        cB = fAux;
                    }

                    return force
                            * cA * cB / (27.0 * length)
                            * (length + cB)
                            * Math.Sqrt(3 * cA * (length + cB))
                        / bendingStiffness;
                }

                double m = cB * x * (length * length
                                    - cB * cB
                                    - x * x);
                if (x > position)
                {
                    m += length * ((x - position) * (x - position) * (x - position));
                }


                return force / (6 * length) * m / bendingStiffness;
            };
        }

        /// <summary>
        /// Deflection of a linearly varying patch: each GetLoadPoints strip becomes a point load at
        /// position plus the strip centre, and their CreatePartialLoadCurve deflections are summed
        /// at the requested section. Passing NaN sums each strip's own maximum deflection.
        /// </summary>
        public static Func<double, double> CreateDistributedLoadCurve(double startLoad, double endLoad, double position, double loadLength, double length, double bendingStiffness, double shearStiffness)
        {
            if (startLoad == 0)
            {
                if (endLoad == 0)
                {
                    return (double x) => 0.0;
                }
            }
            return (double section) =>
            {
                double res = 0;
                foreach ((double Force, double Position) load in GetLoadPoints(startLoad, endLoad, loadLength))
                {
                    double deflection = ProfileCheckCalculator3.CreatePartialLoadCurve(load.Force, position + load.Position, length, bendingStiffness, shearStiffness)(section);
                    res += deflection;
                }
                return res;
            };
        }

        /// <summary>
        /// Generates a sequence of section forces due to moving load on beam
        /// </summary>
        /// <param name="load">Uniform load value</param>
        /// <param name="pointLoads">Point loads (value, position)</param>
        /// <param name="length">Length</param>
        /// <param name="requestedSteps">Number of steps</param>
        public static IList<SectionForces> BuildSectionForcesFromPairs(double load, IEnumerable<(double, double)> pointLoads, double length, int requestedSteps) => BuildSectionForcesFromLoads(load, null, pointLoads, length, requestedSteps);
        /// <summary>
        /// requestedSteps selects the output. A positive value returns the full grid of
        /// requestedSteps + 1 sections, and zero returns only the sections holding the smallest and
        /// largest V and M. A negative value returns the support, point-load and max-moment key
        /// sections. Distributed-load tuples are (startLoad, endLoad, position, loadLength) and
        /// point-load tuples are (force, position).
        /// </summary>
        public static IList<SectionForces> BuildSectionForcesFromLoads(double load, IEnumerable<(double, double, double, double)> distributedLoads, IEnumerable<(double, double)> pointLoads, double length, int requestedSteps)
        {
            var loadForces = new List<Func<double, SectionForces>>();
            // The uniform load gets a delegate only when it is nonzero under the IsZero tolerance.
            if (!load.IsZero())
            {
                loadForces.Add(ProfileCheckCalculator3.CreateUniformLoadForces(load, length));
            }

            // The shortcut applies only when there are no point or distributed loads,
            // requestedSteps ≤ 0 and exactly one delegate, a nonzero uniform load. It returns the
            // support section at x = 0 and the NaN extreme without any sampling.
            if (pointLoads != null || distributedLoads != null)
            {
                if (pointLoads != null)
                {
                    foreach (var pointLoad in pointLoads)
                    {
                        loadForces.Add(ProfileCheckCalculator3.CreatePartialLoadForces(pointLoad.Item1, pointLoad.Item2, length));
                    }
                }
                if (distributedLoads != null)
                {
                    foreach (var distributedLoad in distributedLoads)
                    {
                        loadForces.Add(ProfileCheckCalculator3.CreateDistributedLoadForces(distributedLoad.Item1, distributedLoad.Item2, distributedLoad.Item3, distributedLoad.Item4, length));
                    }
                }
            }
            else if (requestedSteps <= 0)
            {
                if (loadForces.Count == 1)
                {
                    var ends = new[]
                    {
                        loadForces[0](0),
                        loadForces[0](double.NaN)
                    };
                    // The support section's P is set to its shear, so the web-crippling and lap
                    // checks read the reaction as the concentrated force.
                    ends[0].IsSupportSection = true;
                    ends[0].P = ends[0].V;
                    return ends;
                }
            }


            // Uses 100 steps by default, with a step no finer than 0.01. For length 0.505 the step
            // would be 0.00505, so stepCount becomes 50 and the step 0.0101; the increment that
            // follows adds the end section, giving 51 sections from 0 to length.
            int stepCount = requestedSteps;
            if (stepCount <= 0)
                stepCount = 100;
            double step = length / stepCount;
            if (step < 0.01)
            {
                stepCount = (int)Math.Floor(length / 0.01);
                step = length / stepCount;
            }
            stepCount++;
            var gridSections = new SectionForces[stepCount];
            var section = 0.0;
            // The position grows by repeated addition, so the last section can differ from length
            // by rounding.
            for (int count = 0; count < stepCount; ++count)
            {
                gridSections[count] = ProfileCheckCalculator3.SumSectionForces(loadForces, section);
                section += step;
            }
            // Only the first and the last grid sections are flagged as supports.
            gridSections[0].IsSupportSection = gridSections[stepCount - 1].IsSupportSection = true;


            if (requestedSteps > 0) return gridSections;

            // The extremes are picked among the sampled grid sections by signed V and signed M;
            // they are not refined between samples.
            gridSections.MinMaxByOrDefault(sf => sf.V, out SectionForces sfv_min, out SectionForces sfv_max);
            gridSections.MinMaxByOrDefault(sf => sf.M, out SectionForces sfm_min, out SectionForces sfm_max);

            // Distinct compares SectionId, so a section that holds two extremes appears only once;
            // the result is ordered by position.
            if (requestedSteps == 0)
                return new[] { sfv_min, sfv_max, sfm_min, sfm_max }.Distinct((sf_min, sf_max) => sf_min.SectionId == sf_max.SectionId).OrderBy(sf => sf.SectionId).ToArray();

            var keySections = new List<SectionForces>(8);

            // maxMomentSection is the grid section with the largest signed M.
            SectionForces maxMomentSection = sfm_max;
            var startSection = gridSections.First();
            startSection.P = startSection.V;
            keySections.Add(startSection);
            bool maxMomentPending = true;

            // For each point load, in the order given, the max-moment section goes just before the
            // first load that lies beyond it by more than 0.001. It is dropped when it lies within
            // 0.001 of a load, where the two sections beside the load stand for it. The list
            // therefore stays in position order only when pointLoads are sorted by position.
            if (pointLoads != null)
            {
                int pointLoadIndex = 0;
                foreach (var pointLoad in pointLoads)
                {
                    var loadStart = pointLoad.Item2;

                    if (maxMomentPending)
                    {
                        if (maxMomentSection.SectionId.IsLesser(loadStart, 0.001))
                        {
                            keySections.Add(maxMomentSection);
                            maxMomentPending = false;
                        }
                        else if (maxMomentSection.SectionId.IsEqual(loadStart, 0.001))
                        {
                            maxMomentPending = false;
                        }
                    }

                    // Sections 1e-12 either side of the load capture the jump in V. Because
                    // CreatePartialLoadForces tests x strictly above the load, the right-hand
                    // section is the first to include the load.
                    var leftOfLoad = ProfileCheckCalculator3.SumSectionForces(loadForces, loadStart - 1e-12);
                    var rightOfLoad = ProfileCheckCalculator3.SumSectionForces(loadForces, loadStart + 1e-12);

                    leftOfLoad.IndexOfPointLoad = pointLoadIndex;
                    rightOfLoad.IndexOfPointLoad = pointLoadIndex;

                    keySections.Add(leftOfLoad);
                    keySections.Add(rightOfLoad);

                    // P becomes the shear jump. A load of 10 at 2 on a span of 8 gives left V -7.5
                    // and right V 2.5, so both sections get P = 10; jumps under 0.001 leave P
                    // unchanged.
                    if (!leftOfLoad.V.IsEqual(rightOfLoad.V, 0.001))
                    {
                        var pUnit = rightOfLoad.V - leftOfLoad.V;
                        leftOfLoad.P = rightOfLoad.P = pUnit;
                    }

                    pointLoadIndex++;
                }
            }
            // With no point loads, or with the maximum beyond all of them, the max-moment section
            // is appended before the end.
            if (maxMomentPending)
            {
                keySections.Add(maxMomentSection);
            }
            // As at the start, the end section carries its shear as P for the reaction checks.
            var endSection = gridSections.Last();
            endSection.P = endSection.V;
            keySections.Add(endSection);
            return keySections;
        }


        /// <summary>
        /// Starts from zero forces whose id is the requested section and lets
        /// SectionForcesHelper.AddTo accumulate each delegate's forces into it; an empty list
        /// returns zeros.
        /// </summary>
        private static SectionForces SumSectionForces(List<Func<double, SectionForces>> functions, double section)
        {
            var result = new SectionForces(section, false, false,
                0.0, 0.0, 0.0, 0.0);
            foreach (var func in functions)
            {
                var forces = func(section);
                SectionForcesHelper.AddTo(forces, result);
            }
            return result;
        }

        public static double MaxAbsCombinedLoad(double load, IEnumerable<(double, double)> pointLoads, double length, double bendingStiffness, double shearStiffness) => MaxAbsCombinedLoadGrid(load, null, pointLoads, length, bendingStiffness, shearStiffness);
        /// <summary>
        /// Largest deflection over the span for combined loads, with the curve delegates collected
        /// in the same way as in BuildSectionForcesFromLoads. Distributed tuples follow the same
        /// (startLoad, endLoad, position, loadLength) order.
        /// </summary>
        public static double MaxAbsCombinedLoadGrid(double load, IEnumerable<(double, double, double, double)> distributedLoads, IEnumerable<(double, double)> pointLoads, double length, double bendingStiffness, double shearStiffness)
        {
            var loadCurves = new List<Func<double, double>>();
            if (!load.IsZero())
            {
                loadCurves.Add(ProfileCheckCalculator3.CreateUniformLoadCurve(load, length, bendingStiffness, shearStiffness));
            }

            if (pointLoads != null ||
                distributedLoads != null)
            {
                if (pointLoads != null)
                {
                    foreach (var pointLoad in pointLoads)
                    {
                        loadCurves.Add(ProfileCheckCalculator3.CreatePartialLoadCurve(pointLoad.Item1, pointLoad.Item2, length, bendingStiffness, shearStiffness));
                    }
                }
                if (distributedLoads != null)
                {
                    foreach (var distributedLoad in distributedLoads)
                    {
                        loadCurves.Add(ProfileCheckCalculator3.CreateDistributedLoadCurve(distributedLoad.Item1, distributedLoad.Item2, distributedLoad.Item3, distributedLoad.Item4, length, bendingStiffness, shearStiffness));
                    }
                }
            }
            else if (loadCurves.Count == 1)
            {
                // With only a uniform load, the closed-form midspan value is returned. With no
                // load at all the list is empty, and the grid below returns 0.
                return loadCurves[0](double.NaN);
            }


            // Always samples 100 steps, or fewer when the step would fall below 0.01, plus the end
            // section.
            int stepCount = 100;
            double step = length / stepCount;
            if (step < 0.01)
            {
                stepCount = (int)Math.Floor(length / 0.01);
                step = length / stepCount;
            }
            stepCount++;
            // max and maxneg both start at 0, so each moves only for samples above or below zero
            // respectively. MaxAbs then chooses between the two by magnitude.
            var max = 0.0;
            var maxneg = 0.0;
            var section = 0.0;
            for (int count = 0; count < stepCount; ++count)
            {
                double res = 0;
                foreach (var func in loadCurves)
                {
                    res += func(section);
                }
                if (res > max) max = res;
                if (res < maxneg) maxneg = res;
                section += step;
            }

            return MathHelper.MaxAbs(maxneg, max);
        }

        #endregion Generate Section Forces

        #region Efficiency Calculation
        /// <summary>
        /// Turns each SectionForces into one Calibration of utilisation ratios. The resistances are
        /// computed once per profile, every ratio divides by a ky_θ-scaled capacity, and the result
        /// matches sectionForces index by index. A null parameters falls back to a fresh default
        /// instance.
        /// </summary>
        public IList<Calibration> CalculateSectionChecks(IList<SectionForces> sectionForces, ProfileChars profile, ShearCheckParameters parameters = null)
        {
            if (parameters == null)
                parameters = ShearCheckParameters.Default;

            // profile.Values slots 11 and 6 are passed to CalculateShearResistance as its
            // thickness and height arguments and reused in the Pkr expressions.
            var wz = profile.Values[11];
            var a = profile.Values[6];
            // Nsn uses the full height. Nsx subtracts SupportShearCheckProfileHeightOffset and is
            // used only for sections flagged IsSupportSection, so a positive offset lowers the
            // support shear resistance.
            var Nsn = ProfileCheckCalculator3.CalculateShearResistance(a, wz, Fy, E, 0);
            var Nsx = ProfileCheckCalculator3.CalculateShearResistance(a, wz, Fy, E, parameters.SupportShearCheckProfileHeightOffset);
            // Mc comes from GetWebThickness with the Distorsion option; Myd scales it by
            // BendingMomentCapacityCoeff and is used only in the first ratio.
            double Mc = GetWebThickness(profile, parameters.Distorsion);
            double Myd = Mc * parameters.BendingMomentCapacityCoeff;
            double NplRd = GetSectionArea(profile) * Fy;
            // Pkr depends on Fy divided by 1e6 and 228 and on the a/wz ratio. Pkr_0 and PkrExact
            // share one expression and differ only by the 1.3² divisor; the lap check uses Pkr_0
            // for end-bay sections and PkrExact otherwise.
            double Pkr = wz * wz * (1.22 - 0.22 * Fy * ky_θ / 1e6 / 228.0) * (3350.0 - 4.6 * a / wz) * Fy * ky_θ / 228.0;

            double Pkr_0 = wz * wz * 8.8 * Fy * ky_θ * (1.0 + a / 750.0 / wz) / 1.3 / 1.3;
            double PkrExact = wz * wz * 8.8 * Fy * ky_θ * (1.0 + a / 750.0 / wz);

            var calibrations = new Calibration[sectionForces.Count];

            for (int i = sectionForces.Count - 1; i >= 0; --i)
            {
                var forces = sectionForces[i];

                // Both ratios add |N|/(A·Fy·ky_θ) to a bending ratio: axialMoment divides by Myd
                // and loadInteraction by Mc. With the default coefficient of 1 they are equal.
                var axialMoment = Math.Abs(forces.N) / (NplRd * ky_θ) + Math.Abs(forces.M) / (Myd * ky_θ);
                var loadInteraction = Math.Abs(forces.N) / (NplRd * ky_θ) + Math.Abs(forces.M) / (Mc * ky_θ);
                // For example, |V| 30 over Nsn 100 gives 0.3 in the span; a support section
                // divides by Nsx instead.
                var loadShear = Math.Abs(forces.V) / (forces.IsSupportSection ? Nsx * ky_θ : Nsn * ky_θ);
                // This ratio is nonzero only when loadShear exceeds 0.5; see
                // CalculateLoadSpreadFactor.
                var momentShear = CalculateLoadSpreadFactor(profile, loadInteraction, loadShear, forces.N);

                double lapInteraction = 0;
                double crippling = 0;
                double cripplingInteraction = 0;
                // Lap sections get the lap interaction and no crippling, and all other sections
                // get crippling and a zero lap value. The lap denominator is 1.5 + 1.2·Pkr_0/Pkr
                // in end bays and 1.5 + 1.2·PkrExact/Pkr elsewhere.
                if (forces.IsLapSection)
                {
                    lapInteraction = (1.2 * Math.Abs(forces.P) / Pkr + Math.Abs(forces.M) / (Mc * ky_θ)) / (1.5 + 1.2 * (forces.IsEndBay ? Pkr_0 : PkrExact) / Pkr);
                }
                else
                {
                    (crippling, cripplingInteraction) = CalculateWebCrippling(profile, forces.P, forces.M, forces.SectionId, forces.Ss, parameters.Distorsion, parameters.DoubleProfile);
                }

                // A switched-off check stores 0 rather than being skipped, so callers always get
                // one Calibration per section. Both crippling values follow CheckC5, and CheckC6
                // plays no part here.
                calibrations[i] = new Calibration()
                {
                    Weight = CheckC1 ? axialMoment : 0,
                    Offset = CheckC2 ? loadShear : 0,
                    Scale = CheckC3 ? momentShear : 0,
                    Bias = CheckC4 ? lapInteraction : 0,
                    Tolerance = CheckC5 ? crippling : 0,
                    Limit = CheckC5 ? cripplingInteraction : 0,
                    IsEnabled = forces.IsEndBay,
                };
            }
            return calibrations;
        }

        /// <summary>
        /// Applies the same scheme to forces with two bending axes. Weight adds |Mz|/(Mcy·ky_θ) to
        /// the axial-plus-My ratio, while the moment-shear term is built from the ratio without Mz.
        /// Shear uses the full-height resistance with no support offset. Mcy is Weff_z, or Wel_z·Fy
        /// when useEffectiveModulus is false.
        /// </summary>
        public IList<Calibration> CalculateSectionChecks3D(IList<SectionForces3D> sectionForces, ProfileChars profile, bool isDistortion = false, bool isDoubleProfile = false, bool useEffectiveModulus = true)
        {
            var wz = profile.Values[11];
            var a = profile.Values[6];
            var Nsz = ProfileCheckCalculator3.CalculateShearResistance(a, wz, Fy, E, 0);
            double Mcz = GetWebThickness(profile, isDistortion);
            double Mcy = useEffectiveModulus ? GetFlangeThickness(profile) : profile[ProfileChar.Wel_z] * Fy;
            double Nkrz = GetSectionArea(profile) * Fy;
            double Pkrz = wz * wz * (1.22 - 0.22 * Fy * ky_θ / 1e6 / 228.0) * (3350.0 - 4.6 * a / wz) * Fy * ky_θ / 228.0;
            double Pkrz_0 = wz * wz * 8.8 * Fy * ky_θ * (1.0 + a / 750.0 / wz) / 1.3 / 1.3;
            double PkrzExact = wz * wz * 8.8 * Fy * ky_θ * (1.0 + a / 750.0 / wz);
            var calibrations = new Calibration[sectionForces.Count];

            for (int i = sectionForces.Count - 1; i >= 0; --i)
            {
                var forces = sectionForces[i];

                var axialMoment = Math.Abs(forces.Nx) / (Nkrz * ky_θ) + Math.Abs(forces.My) / (Mcz * ky_θ);
                var loadInteraction = axialMoment + Math.Abs(forces.Mz) / (Mcy * ky_θ);
                var loadShear = Math.Abs(forces.Vz) / (Nsz * ky_θ);
                var momentShear = CalculateLoadSpreadFactor(profile, axialMoment, loadShear, forces.Nx);

                double lapInteraction = 0;
                double crippling = 0;
                double cripplingInteraction = 0;
                if (forces.IsLapSection)
                {
                    lapInteraction = (1.2 * Math.Abs(forces.Pz) / Pkrz + Math.Abs(forces.My) / (Mcz * ky_θ)) / (1.5 + 1.2 * (forces.IsEndBay ? Pkrz_0 : PkrzExact) / Pkrz);
                }
                else
                {
                    (crippling, cripplingInteraction) = CalculateWebCrippling(profile, forces.Pz, forces.My, forces.SectionId, forces.Ssz, isDistortion, isDoubleProfile);
                }

                calibrations[i] = new Calibration()
                {
                    Weight = CheckC1 ? loadInteraction : 0,
                    Offset = CheckC2 ? loadShear : 0,
                    Scale = CheckC3 ? momentShear : 0,
                    Bias = CheckC4 ? lapInteraction : 0,
                    Tolerance = CheckC5 ? crippling : 0,
                    Limit = CheckC5 ? cripplingInteraction : 0,
                    IsEnabled = forces.IsEndBay
                };
            }

            return calibrations;
        }

        /// <summary>
        /// Values slot 26 serves as the section area in every |N|/(A·Fy) term and in the area
        /// ratios against ProfileChar.A.
        /// </summary>
        internal static double GetSectionArea(ProfileChars profile)
        {
            return profile.Values[26];
        }

        /// <summary>
        /// Lateral-torsional reduction for a bay: the length comes from GetReducedStress, the
        /// rotational stiffness from that length, and the slenderness from the coefficient fit. χ
        /// uses β 0.75 and is capped by 1 and by 1/λ̄², where λ̄ is λ·√(ky_θ/kE_θ). For λ 1.2 with
        /// both factors 1: φ = 0.5·(1 + 0.34·0.8 + 0.75·1.44) = 1.176 and χ = 1/(1.176 + √(1.383 -
        /// 1.08)) ≈ 0.579, which is below 1/1.44 ≈ 0.694, so the result is 0.579.
        /// </summary>
        internal double CalculateReductionFactor(ProfileChars profile, BucklingParameters buckling, bool isRestrained, double? holeDiameter, bool endBay)
        {
            var length = GetReducedStress(buckling, isRestrained, endBay);
            var stiffness = CalculateRotationalStiffness(length, profile, isRestrained, holeDiameter);
            var lambda = CalculateElasticBucklingMoment(profile, buckling, endBay, length, stiffness);
            var chi = CalculateChiFromLambda(lambda, 0.75);
            return MathHelper.Min(chi, 1, 1 / (lambda * Math.Sqrt(this.ky_θ / this.kE_θ) * lambda * Math.Sqrt(this.ky_θ / this.kE_θ)));
        }

        /// <summary>
        /// The value returned is the slenderness λ that CalculateReductionFactor uses. With
        /// coefficients c0 to c3 from GetEta (at least four are read), ft = c0·length·(1 +
        /// c1·(1000·stiffness)^c2)^c3, since the 1e3 on length cancels. ft is divided by Values
        /// slot 34 and by π√(E/Fy), then multiplied by √BetaA, which is 1 when unset.
        /// </summary>
        protected double CalculateElasticBucklingMoment(ProfileChars profile, BucklingParameters buckling, bool endBay, double length, double stiffness)
        {
            var coefficients = GetCoefficientArray(buckling, endBay);

            var ft = coefficients[0] * length * 1e3 * Math.Pow(1 + coefficients[1] * Math.Pow(stiffness * 1e3, coefficients[2]), coefficients[3]) / 1e3;
            var A0 = profile.Values[34];
            var layersK = buckling.BetaA.GetValueOrDefault(1);
            return ft / A0 / (Math.PI * Math.Sqrt(this.E / this.Fy)) * Math.Sqrt(layersK);
        }

        /// <summary>
        /// χ = 1/(φ + √(φ² - β·λ²)) with φ = 0.5·(1 + α·(λ - 0.4) + β·λ²) and α 0.34. There is no
        /// plateau and no cap of 1 here; CalculateReductionFactor applies the cap.
        /// </summary>
        protected virtual double CalculateChiFromLambda(double lambda, double beta)
        {
            const double alpha = ProfileCheckCalculator3.ImperfectionFactor;
            double phi = 0.5 * (1 + alpha * (lambda - 0.4) + beta * lambda * lambda);
            return 1 / (phi + Math.Sqrt(phi * phi - beta * lambda * lambda));
        }

        /// <summary>
        /// Member check for axial force plus bending, using |N| and |M|. When N is zero the bending
        /// ratio alone is used; otherwise CalculateInteractionPower combines both. The torsion
        /// term, TorsionFactor times the torsional load over (Iw/Ww)·Fy·coefficient·ky_θ, is added
        /// in either case. The axial capacity passed on is the smallest buckling resistance from
        /// CalculateElasticLtbMoment.
        /// </summary>
        internal virtual double CalculateInteractionRatio(ProfileChars profile,
                                                          double lengthY,
                                                          double lengthZ,
                                                          double torsionLength,
                                                          double axialForce,
                                                          double moment,
                                                          CheckParameters parameters)
        {
            axialForce = Math.Abs(axialForce);
            moment = Math.Abs(moment);

            double ltbMoment = this.CalculateElasticLtbMoment(profile, lengthY, lengthZ);
            double momentCapacity = this.CalculateMomentCapacity(profile, lengthZ, moment, parameters);
            double torsionLoad = this.CalculateTorsionalBucklingLoad(profile, moment, torsionLength)
                                                            * parameters.TorsionFactor;
            double modulusRatio = this.CalculateSectionModulusRatio(profile) * parameters.BendingMomentCapacityCoeff;

            double mulcoef = moment / (momentCapacity * this.ky_θ);

            return (axialForce.IsEqual(0) ? mulcoef : this.CalculateInteractionPower(axialForce, moment, parameters, ltbMoment, momentCapacity,
                                                        mulcoef)) + torsionLoad / (modulusRatio * this.ky_θ);
        }

        /// <summary>
        /// Takes the larger of the plain bending ratio and (N ratio)^e + (M ratio)^e, with e =
        /// CheckInteractionExp (0.8 by default). For ratios 0.3 and 0.5: 0.3^0.8 ≈ 0.382 and
        /// 0.5^0.8 ≈ 0.574, summing to 0.956, which exceeds 0.5. With e below 1, each power of a
        /// ratio under 1 exceeds the ratio itself.
        /// </summary>
        protected virtual double CalculateInteractionPower(double axialForce, double moment, CheckParameters parameters, double axialCapacity, double momentCapacity, double minimum)
        {
            var result = Math.Max(minimum,
                                   Math.Pow(axialForce / (axialCapacity * this.ky_θ),
                                            parameters.CheckInteractionExp) +
                                   Math.Pow(moment / (momentCapacity * this.ky_θ), parameters.CheckInteractionExp));
            return result;
        }

        /// <summary>
        /// Evaluates every parameter set and returns the largest ratio; an empty sequence makes Max
        /// throw InvalidOperationException.
        /// </summary>
        internal double CalculateMaxInteractionRatio(ProfileChars profile,
                                                     double lengthY,
                                                     double lengthZ,
                                                     double torsionLength,
                                                     double axialForce,
                                                     double moment,
                                                     IEnumerable<CheckParameters> parameters)
        {
            var results = new List<double>();
            foreach (var parameterSet in parameters)
            {
                results.Add(CalculateInteractionRatio(profile, lengthY, lengthZ, torsionLength, axialForce, moment, parameterSet));
            }
            return results.Max();
        }

        /// <summary>
        /// Two-axis buckling interaction with axial force. The left data give the buckling length
        /// about iy and the right data the length about iz, while the eccentricities ey1 and ey2
        /// turn |N| into extra moments. Nn1 and Nn2 are the axial ratios against χ·A·Fy, and Ex1
        /// and Ex2 are the two moment ratios. The interaction lines a and b use the factors from
        /// CalculateInteractionFactorLT and CalculateInteractionFactorZ; the result is the larger
        /// line as Mnn, with Ex1 as α.
        /// </summary>
        internal virtual (double Mnn, double α) CalculateBiaxialInteraction(ProfileChars profile,
                                                                  StabilityLoadData left, StabilityLoadData right,
                                                                  StabilityLoadData middle,
                                                                  double axialForce,
                                                                  CheckParameters parameters)
        {
            var momentLeft = Math.Abs(left.MaxMoment);
            var momentRight = Math.Abs(right.MaxMoment);

            double eccentricity1 = profile[ProfileChar.ey1];
            double eccentricity2 = profile[ProfileChar.ey2];
            double Mx1 = Math.Abs(axialForce) * eccentricity1;
            double Mx2 = Math.Abs(axialForce) * eccentricity2;
            double bendingCapacity = CalculateBendingCapacity(profile);

            // The moment capacity uses right.Lcr as its lateral-torsional length and the left
            // moment as the design moment.
            double momentCapacity = this.CalculateMomentCapacity(profile, right.Lcr, momentLeft, parameters);

            double minorCapacity = parameters.IsMzrdEff ? this.GetFlangeThickness(profile) : profile[ProfileChar.Wel_z] * this.Fy;

            // Aeff/A enters both slenderness reductions as the area ratio.
            double lambdax = profile[ProfileChar.Aeff] / profile[ProfileChar.A];

            var reductionY = this.CalculateSlendernessReduction(profile[ProfileChar.iy], left.Lcr, ImperfectionFactor, lambdax);
            var reductionZ = this.CalculateSlendernessReduction(profile[ProfileChar.iz], right.Lcr, ImperfectionFactor, lambdax);

            axialForce = Math.Abs(axialForce);

            var Nn1 = axialForce / (reductionY.λm * bendingCapacity * this.ky_θ);
            var Nn2 = axialForce / (reductionZ.λm * bendingCapacity * this.ky_θ);

            var Ex1 = (momentLeft + Mx1) / (momentCapacity * this.ky_θ);
            var Ex2 = (momentRight + Mx2) / (minorCapacity * this.ky_θ);

            var Q_kLT1 = ProfileCheckCalculator3.CalculateInteractionFactorLT(Nn1, reductionY.kf, left);
            var Q_kLT2 = ProfileCheckCalculator3.CalculateInteractionFactorLT(Nn2, reductionZ.kf, right);
            // Both interaction lines weight Ex2 by the same right-hand factor Q_kLT2.
            double Q_kLT_Right = Q_kLT2;

            var Q_kz2 = ProfileCheckCalculator3.CalculateInteractionFactorZ(Nn2, reductionZ.kf, middle);

            // For example, Nn1 0.2, Q_kLT1 1.0, Ex1 0.5, Q_kLT2 1.1 and Ex2 0.1 give a = 0.2 + 0.5
            // + 0.11 = 0.81.
            double a = Nn1 + Q_kLT1 * Ex1 + Q_kLT_Right * Ex2;
            double b = Nn2 + Q_kz2 * Ex1 + Q_kLT2 * Ex2;

            return (Mnn: Math.Max(a, b), α: Ex1);
        }

        /// <summary>
        /// Runs every parameter set. Tuples compare by Mnn first and then α, so the chosen pair has
        /// the largest Mnn; an empty sequence throws.
        /// </summary>
        internal (double Mnn, double α) CalculateMaxBiaxialInteraction(ProfileChars profile,
                                                                      StabilityLoadData left, StabilityLoadData right,
                                                                      StabilityLoadData middle,
                                                                      double axialForce,
                                                                      IEnumerable<CheckParameters> parameters)
        {
            var results = new List<(double, double)>();
            foreach (var parameterSet in parameters)
            {
                results.Add(CalculateBiaxialInteraction(profile, left, right, middle, axialForce, parameterSet));
            }
            return results.Max(result => result);
        }

        /// <summary>
        /// λp = length·√(G·It/(E·Iw)), with G = SectionDepthRatio, and k = 1/(1.11 + (2.7/λp)²);
        /// the result is moment·Wtor·(1 - k). For λp 2.7, k = 1/2.11 ≈ 0.474, leaving
        /// 0.526·moment·Wtor. A zero length gives k 0 and the full moment·Wtor.
        /// </summary>
        protected double CalculateTorsionalBucklingLoad(ProfileChars profile, double moment, double length)
        {
            double torsion = profile[ProfileChar.It];
            double warping = profile[ProfileChar.Iw];
            double lambdap = length * Math.Sqrt(this.SectionDepthRatio * torsion / (this.E * warping));
            double k = 1.0 / (1.11 + 2.7 / lambdap * (2.7 / lambdap));
            double Weff = profile[ProfileChar.Wtor];
            return moment * Weff * (1 - k);
        }

        /// <summary>
        /// Returns (Iw/Ww)·Fy, the capacity by which CalculateInteractionRatio divides the torsion
        /// term.
        /// </summary>
        protected double CalculateSectionModulusRatio(ProfileChars profile)
        {
            double h = profile[ProfileChar.Iw];
            double a = profile[ProfileChar.Ww];
            return h / a * this.Fy;
        }

        /// <summary>
        /// Returns the elastic critical lateral-torsional moment:
        /// C1·π²·E·Iz/(kz·L)²·(√((kz/kw)²·Iw/Iz + (kz·L)²·G·It/(π²·E·Iz) + B²) - B), with B =
        /// C2·zg·αzg - C3·zj. Here 9.869604401089358 is π², and k3 carries C1.
        /// </summary>
        protected double CalculateElasticCriticalStress(ProfileChars profile,
                                                        double length,
                                                        double moment,
                                                        CheckParameters parameters)
        {
            double zj = CalculateMonosymmetryZj(profile);
            double kw = parameters.Kw;
            double c2 = parameters.C2;
            double k3 = parameters.C1;
            double zg = parameters.Zg;
            double c3 = parameters.C3;
            // When π/(kw·L)·√(E·Iw/(G·It)) ≤ 1, a C1 of 1 or more is divided by 1.05, so 1.13
            // becomes about 1.076; a C1 below 1 is kept.
            if (Math.PI / (kw * length) * Math.Sqrt(this.E * profile[ProfileChar.Iw] / (this.SectionDepthRatio * profile[ProfileChar.It])) <= 1)
                k3 = k3 < 1.0 ? k3 : k3 / 1.05;
            double iz = profile[ProfileChar.Iz];
            double alphaZg = parameters.AlphaZg;
            var bty = c2 * zg * alphaZg - c3 * zj;
            return k3 * Math.PI * Math.PI * this.E * iz / Math.Pow(length * parameters.Kz, 2) *
                   (Math.Sqrt(Math.Pow(parameters.Kz / parameters.Kw, 2) * profile[ProfileChar.Iw] / iz +
                                length * length * parameters.Kz * parameters.Kz * this.SectionDepthRatio * profile[ProfileChar.It] / (9.869604401089358 * this.E * iz) +
                    bty * bty) - bty);
        }

        /// <summary>
        /// Capacity is χLT·qz·BendingMomentCapacityCoeff, with qz from GetWebThickness under the
        /// Distorsion option; the slenderness inside uses qz without the coefficient.
        /// </summary>
        protected double CalculateMomentCapacity(ProfileChars profile,
                                                 double length,
                                                 double moment,
                                                 CheckParameters parameters)
        {
            double criticalMoment = this.CalculateElasticCriticalStress(profile, length, moment, parameters);
            double qz = this.GetWebThickness(profile, parameters.Distorsion);
            double capacity = qz * parameters.BendingMomentCapacityCoeff;
            return this.CalculateLocalBucklingFactor(profile, length, moment, parameters, criticalMoment, qz) * capacity;
        }

        protected double CalculateLocalBucklingFactor(ProfileChars profile, double length, double moment, CheckParameters parameters, double criticalMoment, double resistance)
        {
            // λLT = √(resistance/Mcr). C-shaped single profiles add the slenderness correction
            // before the ApplyShapeFactor hook. χ applies only when IsCheckRequired says so, with
            // α 0.21 for C-shape behaviour and 0.34 otherwise; otherwise the factor stays 1.
            double slenderness = Math.Sqrt(resistance / criticalMoment);
            double correction = this.CalculateSlendernessCorrection(profile, parameters.DoubleProfile, slenderness);
            double reducedSlenderness = this.ApplyShapeFactor(slenderness + correction);
            double result = 1.0;
            if (this.IsCheckRequired(profile, slenderness, reducedSlenderness, moment, criticalMoment, resistance * this.ky_θ, length, parameters))
            {
                double alpha = ProfileCheckCalculator3.IsCShapeBehaviour(profile, parameters.DoubleProfile) ? 0.21 : ProfileCheckCalculator3.ImperfectionFactor;
                result = this.CalculateChiReduction(reducedSlenderness, alpha);
            }
            return result;
        }

        /// <summary>
        /// Identity hooks that subclasses can override: ApplyWidthFactor wraps the squared
        /// slenderness in CalculateWebBucklingTuple, and ApplyShapeFactor wraps every reduced
        /// slenderness.
        /// </summary>
        protected virtual double ApplyWidthFactor(double value)
        {
            return value;
        }

        protected virtual double ApplyShapeFactor(double value)
        {
            return value;
        }

        /// <summary>
        /// Repeats the slenderness steps of CalculateMomentCapacity and returns true only when the
        /// reduction is required and χ is below 1.
        /// </summary>
        public bool IsLocalBucklingCritical(ProfileChars profile, double length, double moment, CheckParameters parameters)
        {
            double criticalMoment = this.CalculateElasticCriticalStress(profile, length, moment, parameters);
            double resistance = this.GetWebThickness(profile, parameters.Distorsion);
            double slenderness = Math.Sqrt(resistance / criticalMoment);
            double correction = this.CalculateSlendernessCorrection(profile, parameters.DoubleProfile, slenderness);
            double reducedSlenderness = this.ApplyShapeFactor(slenderness + correction);
            bool required = this.IsCheckRequired(profile, slenderness, reducedSlenderness, moment, criticalMoment, resistance * this.ky_θ, length, parameters);
            double alpha = !ProfileCheckCalculator3.IsCShapeBehaviour(profile, parameters.DoubleProfile) ? ProfileCheckCalculator3.ImperfectionFactor : 0.21;
            double chi = this.CalculateChiReduction(reducedSlenderness, alpha);
            return required && chi < 1.0;
        }

        /// <summary>
        /// The flags are tested in order. No flags means the reduction applies. The Slenderness
        /// flag with λ̄ ≤ 0.4, or the MomentRatio flag with M/Mcr ≤ 0.16, waives it. Without the
        /// Restraint flag it applies, and without the Struts flag and zero struts it also applies.
        /// Otherwise it applies when f·L·kz/(ifz·λ1) exceeds λ_c0·resistance/moment.
        /// </summary>
        protected virtual bool IsCheckRequired(ProfileChars profile, double slenderness, double reducedSlenderness, double moment, double criticalMoment, double resistance, double length, CheckParameters parameters)
        {
            if (parameters.CheckedConditions == CheckedCond.None)
                return true;
            if (parameters.CheckedConditions.HasFlag(CheckedCond.Slenderness) && reducedSlenderness <= 0.4)
                return false;
            if (parameters.CheckedConditions.HasFlag(CheckedCond.MomentRatio) && moment / criticalMoment <= 0.16)
                return false;
            if (!parameters.CheckedConditions.HasFlag(CheckedCond.Restraint))
                return true;
            if (!parameters.CheckedConditions.HasFlag(CheckedCond.Struts) && parameters.Struts == 0)
                return true;

            // ψ 1 gives f = 1, and ψ -1 gives 1/1.66 ≈ 0.602. CheckParameters.Struts defaults to
            // -1, so the zero-struts shortcut needs an explicit 0.
            double factor = 1.0 / (1.33 - 0.33 * parameters.Psi);
            double lambda1 = Math.PI * Math.Sqrt(this.E / this.Fy);
            return factor * length * parameters.Kz / (profile[ProfileChar.ifz] * lambda1) > parameters.λ_c0 * resistance / moment;
        }

        /// <summary>
        /// Double profiles never count as C-shaped, so they get α 0.34 and no slenderness
        /// correction.
        /// </summary>
        private static bool IsCShapeBehaviour(ProfileChars profile, bool isDoubleProfile)
        {
            if (!isDoubleProfile)
                return ProfilesExtensions.IsProfileCshape(profile.Type);
            return false;
        }

        /// <summary>
        /// Only C-shape behaviour with 0.4 &lt; λ &lt; 1.5 gets 0.43 - 0.29λ; for example, λ 1.0
        /// becomes 1.14. Everything else gets 0.
        /// </summary>
        private double CalculateSlendernessCorrection(ProfileChars profile, bool isDoubleProfile, double slenderness)
        {
            if (!ProfileCheckCalculator3.IsCShapeBehaviour(profile, isDoubleProfile))
                return 0;
            if (slenderness <= 0.4)
                return 0;
            if (slenderness >= 1.5)
                return 0;
            return 0.43 - 0.29 * slenderness;
        }

        private static double CalculateMonosymmetryZj(ProfileChars profile)
        {
            // ψ = (Ifc - Ift)/(Ifc + Ift) applies only to Z profiles, and other types get zj 0.
            // Ifc 3 and Ift 1 give ψ 0.5, so zj = 0.225·(h - t).
            double psi = (profile[ProfileChar.Ifc] - profile[ProfileChar.Ift]) / (profile[ProfileChar.Ifc] + profile[ProfileChar.Ift]);
            double factor = profile.Type == ProfileType.Z ? psi : 0;
            double height = profile[ProfileChar.h];
            double thickness = profile[ProfileChar.t];
            return 0.45 * factor * (height - thickness);
        }

        /// <summary>
        /// Despite the name, the value is an axial resistance: the smallest χ of flexural buckling
        /// about iy over lengthY, about iz over lengthZ, and torsional-flexural buckling over
        /// lengthZ, times area·Fy. CalculateInteractionRatio passes it on as the axial capacity.
        /// </summary>
        protected double CalculateElasticLtbMoment(ProfileChars profile, double lengthY, double lengthZ)
        {
            double areaRatio = ProfileCheckCalculator3.GetSectionArea(profile) / profile[ProfileChar.A];
            var reductionY = this.CalculateSlendernessReduction(profile[ProfileChar.iy], lengthY, ProfileCheckCalculator3.ImperfectionFactor, areaRatio);
            var reductionZ = this.CalculateSlendernessReduction(profile[ProfileChar.iz], lengthZ, ProfileCheckCalculator3.ImperfectionFactor, areaRatio);
            var webBuckling = this.CalculateWebBucklingTuple(profile, lengthZ, reductionY);
            return MathHelper.Min(reductionY.λm, reductionZ.λm, webBuckling.λm) * this.CalculateBendingCapacity(profile);
        }

        /// <summary>
        /// area·Fy, the same product as NplRd in the section checks.
        /// </summary>
        protected double CalculateBendingCapacity(ProfileChars profile)
        {
            return ProfileCheckCalculator3.GetSectionArea(profile) * Fy;
        }

        /// <summary>
        /// Same as CalculateSlendernessReduction, except that the slenderness passes through the
        /// non-virtual ApplyReductionFactor instead of the virtual ApplyShapeFactor. The λm member
        /// holds χ and kf holds the slenderness.
        /// </summary>
        internal (double λm, double kf) CalculateSlendernessTuple(
            double radius,
            double length,
            double alpha,
            double areaRatio)
        {
            double lambda1 = Math.PI * Math.Sqrt(this.E / this.Fy);
            double slenderness = length * Math.Sqrt(areaRatio) / (radius * lambda1);
            double reduced = this.ApplyReductionFactor(slenderness);
            double lmz = this.CalculatePlasticityFactor(reduced, alpha);
            return (lmz, reduced);
        }

        protected double ApplyReductionFactor(double value)
        {
            return value;
        }

        /// <summary>
        /// λ̄ = L·√(areaRatio)/(i·λ1) with λ1 = π√(E/Fy), then χ comes from
        /// CalculatePlasticityFactor. For E 210e9 and Fy 350e6, λ1 ≈ 76.95; L 3, i 0.03 and ratio 1
        /// give λ̄ ≈ 1.30, and α 0.34 gives φ ≈ 1.531 and χ ≈ 0.427. The result is returned as (χ,
        /// λ̄).
        /// </summary>
        internal (double λm, double kf) CalculateSlendernessReduction(double radius,
                                                                       double length,
                                                                       double alpha,
                                                                       double areaRatio)
        {
            double lambda1 = Math.PI * Math.Sqrt(this.E / this.Fy);
            double slenderness = length * Math.Sqrt(areaRatio) / (radius * lambda1);
            double reduced = this.ApplyShapeFactor(slenderness);
            double lmz = this.CalculatePlasticityFactor(reduced, alpha);
            return (lmz, reduced);
        }

        /// <summary>
        /// Torsional-flexural buckling. It uses i0² = iy² + iz² + y0² + z0², the torsional critical
        /// force I34 = (G·It + π²·E·Iw/L²)/i0², β = 1 - (y0/i0)², and a8p3 = Aeff·Fy/kf², with kf
        /// being the slenderness passed in. A4 is the lower root of the coupled flexural-torsional
        /// equation.
        /// </summary>
        protected (double λm, double kf) CalculateWebBucklingTuple(ProfileChars profile,
                                                double length,
                                                (double λm, double kf) reduction)
        {
            double lg = length;
            double y0 = profile[ProfileChar.y0];
            double z0 = profile[ProfileChar.z0];
            double x_in_xc_in = profile[ProfileChar.iy] * profile[ProfileChar.iy]
                                + profile[ProfileChar.iz] * profile[ProfileChar.iz]
                                + y0 * y0 + z0 * z0;
            double A3 = Math.Sqrt(x_in_xc_in);

            double torsion = profile[ProfileChar.It];
            double warping = profile[ProfileChar.Iw];
            double I34 = (SectionDepthRatio * torsion + 9.869604401089358 * this.E * warping / (lg * lg)) / x_in_xc_in;
            double I56 = 1.0 - Math.Pow(y0 / A3, 2);
            double a8p3 = profile[ProfileChar.Aeff] * this.Fy / (this.ApplyWidthFactor(reduction.kf) * this.ApplyWidthFactor(reduction.kf));
            double A4 = a8p3 / (2 * I56) * (1 + I34 / a8p3 -
                                            Math.Sqrt(Math.Pow(1 - I34 / a8p3, 2) + 4 *
                                                      Math.Pow(y0 / A3, 2) * I34 / a8p3));
            // Z profiles take the pure torsional force, and other types take the smaller of the
            // two.
            A4 = profile.Type == ProfileType.Z ? I34 : Math.Min(I34, A4);
            // λ̄ = √(Aeff·Fy/A4) feeds χ with α 0.34; the result is returned as (χ, λ̄).
            double A5 = Math.Sqrt(profile[ProfileChar.Aeff] * this.Fy / A4);

            A5 = this.ApplyShapeFactor(A5);
            return (this.CalculatePlasticityFactor(A5, ProfileCheckCalculator3.ImperfectionFactor), A5);
        }

        /// <summary>
        /// χ with a plateau: λ ≤ 0.2 gives 1, otherwise χ = 1/(φ + √(φ² - λ²)) with φ = 0.5·(1 +
        /// α·(λ - 0.2) + λ²), capped at 1.
        /// </summary>
        protected virtual double CalculatePlasticityFactor(double lambda, double alpha)
        {
            if (lambda <= 0.2) return 1;
            double phi = 0.5 * (1 + alpha * (lambda - 0.2) + lambda * lambda);
            return Math.Min(1 / (phi + Math.Sqrt(phi * phi - lambda * lambda)), 1);
        }

        /// <summary>
        /// Same curve without the early return; below λ 0.2 the Math.Min cap keeps the result at 1.
        /// </summary>
        protected virtual double CalculateChiReduction(double lambda, double alpha)
        {
            double phi = 0.5 * (1 + alpha * (lambda - 0.2) + lambda * lambda);
            return Math.Min(1 / (phi + Math.Sqrt(phi * phi - lambda * lambda)), 1);
        }

        internal virtual double CalculateCompositeResistance(ProfileChars profile,
                                                         BucklingParameters buckling,
                                                         double load,
                                                         double axialForce,
                                                         double moment,
                                                         double minorMoment,
                                                         bool isRestrained,
                                                         double? holeDiameter,
                                                         bool endBay,
                                                         bool isBiaxial = false,
                                                         EndCondition endCondition =
                                                             EndCondition.Reduced)
        {
            // A zero moment (within 1e-9) or CheckC6 off returns 0 before anything else is
            // evaluated. Otherwise the result is the detailed ratio without torsion plus
            // |minorMoment| over the minor-axis resistance times ky_θ. That resistance is Weff_z
            // when IsMzrdEff is set (true by default) or Wel_z·Fy otherwise.
            load = Math.Abs(load);
            if (moment.IsZero(1E-9) || !CheckC6) return 0;

            double resistance = this.CalculateCompositeResistanceDetailed(profile,
                                                                          buckling,
                                                                          load,
                                                                          axialForce,
                                                                          moment,
                                                                          isRestrained,
                                                                          endBay,
                                                                          holeDiameter,
                                                                          endCondition,
                                                                          false,
                                                                          isBiaxial);

            double iy = buckling.IsMzrdEff ? this.GetFlangeThickness(profile) : profile[ProfileChar.Wel_z] * this.Fy;

            return resistance + Math.Abs(minorMoment) / (iy * this.ky_θ);
        }

        internal virtual double CalculateCompositeResistanceDetailed(ProfileChars profile,
                                                         BucklingParameters buckling,
                                                         double load,
                                                         double axialForce,
                                                         double moment,
                                                         bool isRestrained,
                                                         bool endBay,
                                                         double? holeDiameter,
                                                         EndCondition endCondition =
                                                             EndCondition.Reduced,
                                                         bool includeTorsion = false,
                                                         bool isBiaxial = false)
        {
            // The combined ratio is (|N|/χ/A + |M|/χLT/W + |Mfz|/Wt·αMfz)/(Fy·ky_θ). χLT comes
            // from CalculateReductionFactor, and χ is the smallest of χLT and flexural χ about iy
            // over BayLength; for biaxial checks, χ about iz over the strut spacing is included
            // too. Mfz comes from CalculateSlenderCoefficient, and the end conditions below then
            // switch terms off.
            load = Math.Abs(load);

            if (moment.IsZero(1E-9) || !CheckC6) return 0;

            double momentFactor = this.CalculateReductionFactor(profile,
                                                                buckling,
                                                                isRestrained,
                                                                holeDiameter,
                                                                endBay);
            var mkp = this.CalculateSlendernessReduction(profile[ProfileChar.iy], buckling.BayLength, ProfileCheckCalculator3.ImperfectionFactor, ProfileCheckCalculator3.GetSectionArea(profile) / profile[ProfileChar.A]);
            double axialReduction = mkp.λm;
            double axialFactor;

            if (isBiaxial)
            {
                var minorReduction = this.CalculateSlendernessReduction(profile[ProfileChar.iz], ProfileCheckCalculator3.DivideByCount(buckling.BayLength, buckling.Struts, buckling), ProfileCheckCalculator3.ImperfectionFactor, ProfileCheckCalculator3.GetSectionArea(profile) / profile[ProfileChar.A]);
                axialFactor = MathHelper.Min(momentFactor, axialReduction, minorReduction.λm);
            }
            else
            {
                axialFactor = MathHelper.Min(momentFactor, axialReduction);
            }

            double torsionMoment = this.CalculateSlenderCoefficient(profile, buckling, load, isRestrained, endBay, holeDiameter, includeTorsion, isBiaxial);

            // With a hole diameter given, non-biaxial checks without torsion are adjusted by end
            // condition: Standard drops Mfz, Fixed drops Mfz and sets χLT to 1, and Reduced keeps
            // both.
            if (holeDiameter != null)
            {
                if (!isBiaxial)
                {
                    if (endCondition == EndCondition.Standard && includeTorsion == false)
                    {
                        torsionMoment = 0;
                    }
                    else if (endCondition == EndCondition.Fixed && includeTorsion == false)
                    {
                        torsionMoment = 0;
                        momentFactor = 1;
                    }
                }
            }
            else
            {
                // Without a hole diameter, non-biaxial checks without torsion lose both Mfz and
                // χLT when the member is unrestrained or the end is Standard or Fixed;
                // EndCondition.None is the same value as Standard.
                if (!isBiaxial)
                {
                    if ((!isRestrained || endCondition == EndCondition.Standard || endCondition == EndCondition.Fixed))
                    {
                        if (includeTorsion == false)
                        {
                            momentFactor = 1;
                            torsionMoment = 0;
                        }
                    }
                }
            }

            // Free overrides every earlier choice, biaxial ones included, leaving the plain
            // cross-section sum.
            if (endCondition == EndCondition.Free)
            {
                momentFactor = 1;
                torsionMoment = 0;
                axialFactor = 1;
            }

            // W is the smaller of two profile values chosen by Distorsion, and the Mfz divisor is
            // Values slot 36. For example, N 0, M 2, χLT 0.5, W 0.01, Mfz 0, Fy 400 and ky_θ 1
            // give 2/0.5/0.01/400 = 1.0.
            double minimumThickness = ProfileCheckCalculator3.GetMinimumThickness(profile, buckling.Distorsion);
            double area = ProfileCheckCalculator3.GetSectionArea(profile);
            double torsionModulus = ProfileCheckCalculator3.GetSteelYieldStrength(profile);

            return (Math.Abs(axialForce) / axialFactor / area
                   + Math.Abs(moment) / momentFactor / minimumThickness
                   + Math.Abs(torsionMoment) / torsionModulus * buckling.AlphaMfz.GetValueOrDefault(1))
                   / (this.Fy * this.ky_θ);
        }

        protected static double GetReducedStress(BucklingParameters buckling,
                                                  bool isRestrained,
                                                  bool endBay)
        {
            // Returns a buckling length: Lcrz when set, else BayLength/(Struts + 1) when Struts is
            // nonzero, else BayLength for an unrestrained member, else the GetL0 delegate. A
            // length of 6 with 2 struts gives 2.
            if (buckling != null)
            {
                if (buckling.Lcrz.HasValue)
                {
                    return buckling.Lcrz.Value;
                }
            }

            double length = buckling.BayLength;
            int struts = buckling.Struts;

            if (struts != 0)
            {
                return DivideByCount(length, struts, null);
            }
            if (!isRestrained) return length;

            return buckling.GetL0(length, endBay);
        }

        protected static double GetAlternateStress(BucklingParameters buckling,
                                                   bool isRestrained,
                                                   bool endBay)
        {
            // Follows the same order as GetReducedStress, but the last step uses GetL0Mfz when it
            // is set; CalculateSlenderCoefficient uses this length for the Mfz term.
            if (buckling != null)
            {
                if (buckling.Lcrz.HasValue)
                {
                    return buckling.Lcrz.Value;
                }
            }

            double length = buckling.BayLength;
            int struts = buckling.Struts;
            BucklingParameters.L0Function l0Function = buckling.GetL0Mfz == null ? buckling.GetL0 : buckling.GetL0Mfz;

            if (struts != 0)
            {
                return DivideByCount(length, struts, null);
            }
            if (!isRestrained) return length;

            return l0Function(length, endBay);
        }

        internal static double DivideByCount(double length,
                                             int struts,
                                             BucklingParameters buckling = null)
        {
            // Lcrz overrides the result only when a BucklingParameters is passed; otherwise the
            // result is length/(struts + 1), so 6 with 2 struts gives 2.
            if (buckling != null)
            {
                if (buckling.Lcrz.HasValue)
                {
                    return buckling.Lcrz.Value;
                }
            }

            return length / (struts + 1);
        }

        protected static double[] GetCoefficientArray(BucklingParameters buckling, bool endBay)
        {
            // The delegate must be set and return at least four coefficients for
            // CalculateElasticBucklingMoment.
            return buckling.GetEta(buckling.Struts, endBay);
        }

        protected double GetWebThickness(ProfileChars profile, bool isDistortion)
        {
            // With distortion, the result is the smaller of the top and bottom distortional moduli
            // times Fy; otherwise it is Wel_y as stored. The result serves as the bending
            // resistance in the checks.
            if (isDistortion)
                return Math.Min(profile[ProfileChar.Wdist_top], profile[ProfileChar.Wdist_bot]) * this.Fy;

            return profile[ProfileChar.Wel_y];
        }

        protected double GetFlangeThickness(ProfileChars profile)
        {
            // Weff_z is the minor-axis resistance when the effective modulus is requested.
            return profile[ProfileChar.Weff_z];
        }

        private static double CalculateShearResistance(double height, double thickness, double fy, double elasticModulus, double heightOffset = 0)
        {
            // Web shear: λw = 0.346·(height/thickness)·√(fy/E). fbv is 0.58·fy up to λw 0.83,
            // 0.48·fy/λw below 1.4 and 0.67·fy/λw² from 1.4, times (height - offset)·thickness.
            // For height/thickness 100 and fy/E = 1/600, λw ≈ 1.41, so fbv ≈ 0.67·fy/1.99 ≈
            // 0.336·fy.
            double p4n = 0.346 * height / thickness * Math.Sqrt(fy / elasticModulus);
            double k = p4n <= 0.83 ? 0.58 * fy : p4n < 1.4 ? 0.48 * fy / p4n : 0.67 * fy / p4n / p4n;

            return k * (height - heightOffset) * thickness / 1;
        }

        protected static double GetSteelYieldStrength(ProfileChars profile)
        {
            // Values slot 36 is the divisor of the Mfz term in
            // CalculateCompositeResistanceDetailed.
            return profile.Values[36];
        }

        protected static double GetMinimumThickness(ProfileChars profile, bool isDistortion)
        {
            // Distorsion picks slots 22 and 23, otherwise slots 17 and 18 are used. Either way the
            // shared static flag is set, and it stays set until the next constructor call.
            if (isDistortion)
            {
                ProfileCheckCalculator3.isMinimumThicknessRequested = true;
                return Math.Min(profile.Values[22],
                                profile.Values[23]);
            }
            ProfileCheckCalculator3.isMinimumThicknessRequested = true;
            return Math.Min(profile.Values[17],
                            profile.Values[18]);
        }

        protected virtual double CalculateLoadSpreadFactor(ProfileChars profile, double interaction,
                                                                double shearRatio,
                                                                double axialForce)
        {
            // Only when the shear ratio η exceeds 0.5 does this return the bending ratio plus (1 -
            // (1 - |N|/(A·Fy))·Mf/Mpl)·(2η - 1)². Otherwise it returns 0, not the bending ratio.
            // For η 0.75, N 0 and Mf/Mpl 0.6, the added term is 0.4·0.25 = 0.1.
            if (shearRatio > 0.5)
            {
                axialForce = Math.Abs(axialForce);

                double flangeMoment = profile[ProfileChar.Mf];
                double pplc = profile[ProfileChar.Mpl];
                double pple = profile[ProfileChar.A] * this.Fy;
                double reduction = 1 - axialForce / pple;
                return interaction + (1 - reduction * flangeMoment / pplc) * Math.Pow(2 * shearRatio - 1, 2);
            }
            return 0;
        }

        protected double CalculateSlenderCoefficient(ProfileChars profile, BucklingParameters buckling, double load, bool isRestrained, bool endBay, double? holeDiameter, bool includeTorsion, bool isBiaxial)
        {
            // Returns the torsion moment kappaR·M0fz. Non-biaxial checks of unrestrained members
            // without torsion get 0.
            if (!isBiaxial)
            {
                if (!isRestrained && !includeTorsion)
                {
                    return 0;
                }
            }
            int struts = buckling.Struts;

            double? khu = buckling.Khu;
            // The lateral load is Khu, or profile slot 40 when restrained and slot 39 otherwise,
            // times load.
            double lateralLoad = (khu.HasValue ? khu.GetValueOrDefault() : isRestrained ? profile.Values[40] : profile.Values[39]) * load;
            double length = GetAlternateStress(buckling, isRestrained, endBay);
            double stiffness = this.CalculateRotationalStiffness(length, profile, isRestrained, holeDiameter);

            double kappaR = 0;
            // A special delegate, when set, replaces the plain one and receives
            // UniversalModuleCase instead of Struts. A missing delegate leaves its factor 0, which
            // makes the result 0.
            if (buckling.GetKappaR != null)
            {
                kappaR = buckling.GetKappaR(stiffness, struts, endBay);
            }
            if (buckling.GetKappaRSpecial != null)
            {
                kappaR = buckling.GetKappaRSpecial(stiffness, buckling.UniversalModuleCase, endBay);
            }

            double m0fz = 0;
            if (buckling.GetM0fz != null)
            {
                m0fz = buckling.GetM0fz(lateralLoad, length, struts, endBay);
            }
            if (buckling.GetM0fzSpecial != null)
            {
                m0fz = buckling.GetM0fzSpecial(lateralLoad, length, buckling.UniversalModuleCase, endBay);
            }

            return kappaR * m0fz;
        }

        protected double CalculateRotationalStiffness(double length, ProfileChars profile, bool isRestrained, double? holeDiameter)
        {
            double netSection;
            // d is holeDiameter, or slot 58 (restrained) or 59 (unrestrained) when it is null; the
            // result is min(0.04, 1000·d·L⁴/(π⁴·E·Values[33])), so 0.04 is the largest value the
            // fits receive.
            double diameterOfHole = (holeDiameter ?? (isRestrained ? profile.Values[58] : profile.Values[59])) * 1e3;
            netSection = profile.Values[33];
            double ft = diameterOfHole * Math.Pow(length, 4) / (Math.Pow(Math.PI, 4) * this.E * netSection);
            return Math.Min(0.04, ft);
        }

        private (double Mkz, double λm) CalculateWebCrippling(
                                                    ProfileChars profile,
                                                    double force,
                                                    double moment,
                                                    double position,
                                                    double bearingLength,
                                                    bool isDistortion,
                                                    bool isDoubleProfile)
        {
            // A force within 0.001 of zero gives (0, 0).
            if (force.IsZero(0.001))
                return (0, 0);
            double qz = GetWebThickness(profile, isDistortion);
            double mkp = CalculateCripplingResistance(profile, position, bearingLength, isDoubleProfile);
            // The first value is |F|/(R·ky_θ) and the second is (|M|/(qz·ky_θ) +
            // |F|/(R·ky_θ))/1.25; force and moment ratios of 0.6 and 0.7 give 1.3/1.25 = 1.04.
            return (Math.Abs(force) / (mkp * this.ky_θ),
                            (Math.Abs(moment) / (qz * this.ky_θ) + Math.Abs(force) / (mkp * this.ky_θ)) / 1.25);
        }

        private double CalculateCripplingResistance(ProfileChars profile,
                                                    double position,
                                                    double bearingLength,
                                                    bool isDoubleProfile)
        {
            // Uses the thickness t and h0 = h - t, with fy taken as Fy/1e6/228. For Fy 350e6 that
            // ratio is about 1.535, so k1 ≈ 0.823 and k4 ≈ 0.882.
            double hw = profile[ProfileChar.t];
            double h0 = profile[ProfileChar.h] - hw;
            double fy = this.Fy / 1e6 / 228;
            double k1 = 1.33 - 0.33 * fy;
            // k2 is clamped between 0.5 and 1, k5 is at most 1, k6 is at least 0.6, and k8 is at
            // most 1.2.
            double k2 = Math.Max(Math.Min(1.15 - 0.0006 / hw, 1), 0.5);
            double k3 = 1;
            double k4 = 1.22 - 0.22 * fy;
            double k5 = Math.Min(1.06 - 0.00024 / hw, 1);
            double k6 = Math.Max(1.49 - 0.53 * fy, 0.6);
            double k7 = 0.88 + 0.12 * hw / 0.0019;
            double k8 = Math.Min(1 + bearingLength / hw / 750, 1.2);
            double k9 = (0.98 - bearingLength / hw / 865) / fy;
            double k10 = 0.64 + 0.31 * hw / 0.0019;
            // A position up to 1e-3 uses the end formula with k8. Up to 1.5·h0 the near-end
            // formula applies and beyond it the interior one, and double profiles use their own
            // formula in each range.
            if (position <= 1e-3)
            {
                return k8 * (8.8 + 1.1 * Math.Sqrt(bearingLength / hw)) * hw * hw * this.Fy / 1;
            }
            if (position <= 1.5 * h0)
            {
                if (isDoubleProfile) return k9 * k10 * (8.8 + 1.1 * Math.Sqrt(bearingLength / hw)) * hw * hw * this.Fy / 1;
                return k1 * k2 * k3 * (6.66 - h0 / hw / 64) * (1 + 0.01 * bearingLength / hw) * hw * hw * this.Fy / 1;
            }
            else
            {
                if (isDoubleProfile) return k6 * k7 * (13.2 + 2.87 * Math.Sqrt(bearingLength / hw)) * hw * hw * this.Fy / 1;
                return k3 * k4 * k5 * (14.7 - h0 / hw / 49.5) * (1 + 0.007 * bearingLength / hw) * hw * hw * this.Fy / 1;
            }
        }

        // For the calculation, it's more convenient to use signed arguments
        private static double CalculateEquivalentMomentFactor(double m1, double m2,
                                                               double ms, double msRelPos, bool reduced)
        {
            // Arrange arguments to |M1| >= |M2|
            if (Math.Abs(m1) < Math.Abs(m2))
            {
                Tools.Swap(ref m1, ref m2);
            }

            // Equivalent moment factor from end moments m1 and m2 and span moment ms at relative
            // position msRelPos. ψ = m2/m1 stays 0 when either end moment is zero.
            double psi = 0;
            if (!m2.IsEqual(0))
            {
                if (!m1.IsEqual(0))
                {
                    psi = m2 / m1;
                }
            }

            // A span moment at an end, or all moments zero, gives max(0.6 + 0.4ψ, 0.4); ψ -0.5
            // gives 0.4.
            if (msRelPos.IsEqual(0) || msRelPos.IsEqual(1))
            {
                return Math.Max(0.6 + 0.4 * psi, 0.4);
            }

            if (m1.IsEqual(0))
            {
                if (m2.IsEqual(0))
                {
                    if (ms.IsEqual(0))
                    {
                        return Math.Max(0.6 + 0.4 * psi, 0.4);
                    }
                }
            }

            // When the end moment dominates, αs = ms/m1. A positive αs gives 0.2 + 0.8·αs, so m1
            // 10, m2 5 and ms 4 at midspan give 0.52; a negative αs also uses ψ and reduced. All
            // results are floored at 0.4.
            if (Math.Abs(m1) > Math.Abs(ms))
            {
                double ratioS = ms / m1;

                double factor;
                if (ratioS < 0)
                {
                    if (psi < 0)
                    {
                        factor = reduced
                            ? 0.1 * (1 - psi) - 0.8 * ratioS
                            : 0.2 * -psi - 0.8 * ratioS;
                    }
                    else
                    {
                        factor = reduced ? 0.1 - 0.8 * ratioS
                            : -0.8 * ratioS;
                    }
                }
                else
                {
                    factor = 0.2 + 0.8 * ratioS;
                }

                return Math.Max(factor, 0.4);
            }

            // When the span moment dominates, αh = m1/ms, or 0 when either is zero; reduced halves
            // the correction. m1 -10, m2 0 and ms 20 give αh -0.5 and 0.95 - 0.025 = 0.925, or
            // 0.85 unreduced.
            double ratioM = 0;
            if (!m1.IsEqual(0) && !ms.IsEqual(0))
            {
                ratioM = m1 / ms;
            }

            if (ratioM < 0)
            {
                // With a negative ψ, the correction is further scaled by (1 + 2ψ).
                if (psi < 0)
                {
                    if (!reduced)
                        return 0.9 + 0.1 * ratioM * (1 + 2 * psi);

                    return 0.95 + 0.05 * ratioM * (1 + 2 * psi);

                }

                if (!reduced) return 0.9 + 0.1 * ratioM;

                return 0.95 + 0.05 * ratioM;
            }

            if (!reduced) return 0.9 + 0.1 * ratioM;

            return 0.95 + 0.05 * ratioM;
        }

        public SandwichPanel CalculateSandwichPanel(StabilityRestriction restriction, ProfileChars profile, double length, bool isBetaCheck, SandwichPanelData panelData, bool endBay, int memberIndex)
        {
            // Only ShearBearing and DisplacementBending are accepted, and any other value throws
            // ArgumentOutOfRangeException. Inside the check, panelData.Restriction rather than
            // this argument picks the coefficients.
            switch (restriction)
            {
                case StabilityRestriction.ShearBearing:
                case StabilityRestriction.DisplacementBending:
                    return this.CheckSandwichPanel(profile, length, isBetaCheck, panelData, endBay, memberIndex);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Computes two pairs of stiffness values and stores them on the result. The second check
        /// compares suisk with dsuie, and the first compares daleph1 with ckg, where ckg depends on
        /// the second check's outcome through z_one. Profile values are scaled by 1E3, 1E18 and
        /// 1E12 before use.
        /// </summary>
        private SandwichPanel CheckSandwichPanel(ProfileChars profile, double length, bool isBetaCheck, SandwichPanelData panelData, bool endBay, int memberIndex)
        {
            var firstCheck = true;
            var secondtCheck = true;

            var crosion = new SandwichPanel();

            double t = profile[ProfileChar.t];
            double ctp = panelData.ThicknessOfPanel;
            double panelWidth = panelData.WidthOfpanel;
            double boltDistance1 = panelData.DistanceOfBoltsCk1;
            double boltDistance2 = panelData.DistanceOfBoltsCk2;
            double dn = profile[ProfileChar.h] * 1E3;
            double Wmps = profile[ProfileChar.Iw] * 1E18;
            double biz = profile[ProfileChar.It] * 1E12;

            double I1 = profile[ProfileChar.Iz] * 1E12;
            double Ecc = panelData.Ecc;
            double Ect = panelData.Ect;


            // H is the mean of Ecc and Ect, each divided by 1000.
            double H = 0.5 * (Ecc / 1000.0 + Ect / 1000.0);
            double cv;
            switch (panelData.Restriction)
            {
                case StabilityRestriction.ShearBearing:
                    cv = 1.29;
                    break;
                default:
                    cv = 1.35;
                    break;
            }
            double cvFactor = cv;
            double f1 = 1;
            // f1 is 1, so As1 reduces to H/(1 + cv).
            double As1 = H / (1 + cvFactor) * Math.Sqrt(Math.Pow(f1, 3));

            // The factor is chosen by panelData.Restriction and WaveMore30.
            double BTER = panelData.Restriction == StabilityRestriction.ShearBearing ? (panelData.WaveMore30 ? 0.000648 : 0.000511) : (panelData.WaveMore30 ? 0.00032 : 0.000173);


            double ASi = As1 * BTER;

            double xss = 0;
            // With xss 0, ASi/(ASi + xss) is 1, so ix1 = 1.5·ASi/2·1000 = 750·ASi for any nonzero
            // ASi.
            double ix1 = 1.5 * (ASi / (ASi / (ASi + xss) + 1)) * 1000;
            // The h² factors cancel, leaving E·t³/(4·(1 - ν²)·(h + b/2)); daleph1 then combines
            // ix1 and Sw in series as 1/(1/ix1 + 1/Sw).
            double Sw = E * Math.Pow(profile[ProfileChar.t], 3) / (4 * (1 - Math.Pow(PoissonRatio, 2)) * Math.Pow(profile[ProfileChar.h], 2) * (profile[ProfileChar.h] + profile[ProfileChar.b] / 2)) *
                     Math.Pow(profile[ProfileChar.h], 2);

            double daleph1 = (1) / (1 / ix1 + 1 / Sw);
            double xxx1 = (1) / (4 * (1 - Math.Pow(PoissonRatio, 2)) * Math.Pow(dn, 2) *
                                 (profile[ProfileChar.h] + profile[ProfileChar.b] / 2) * 1E3 /
                                 (E / 1E6 * Math.Pow(profile[ProfileChar.t] * 1E3, 3)) +
                                 Math.Pow(profile[ProfileChar.h] * 1E3, 2) / daleph1);

            // Takes the smaller of the top and bottom effective moduli.
            double wt = profile[ProfileChar.Weff_y_top] < profile[ProfileChar.Weff_y_bot] ? profile[ProfileChar.Weff_y_top] : profile[ProfileChar.Weff_y_bot];
            double mr = E * Math.PI * Math.Pow((panelData.DiameterOfBoltsd1 + 0.4E-3), 4) / 64;
            double Ms = 2.4e9 * Math.Sqrt(t * Math.Pow(panelData.DiameterOfBoltsd1, 5));
            double Mp = 6.93 * (panelData.TensileStrenghtOfInternalfaceSheet * Math.Sqrt(Math.Pow(panelData.ThicknessOfPlate, 3) * panelData.DiameterOfBoltsd1)) / (0.26E-3 + 0.8 * panelData.ThicknessOfPlate);
            double Me = 4.2 * panelData.TensileStrenghtOfInternalfaceSheet * Math.Sqrt(Math.Pow(panelData.ThicknessOfPlate, 3) * panelData.DiameterOfBoltsd1) / 0.373E-3;
            // A plate thickness times 1000 of up to 0.7 picks Mp, and anything thicker picks Me.
            double crk = panelData.ThicknessOfPlate * 1000
                <= 0.7
                ? Mp
                : Me;

            double crb = (1 - (1 / crk - ctp * t / (2 * Ms) - ctp * Math.Pow(t, 2) / (8 * mr)) / (1 / crk + Math.Pow(ctp, 2) / Ms + Math.Pow(ctp, 2) * (2 * ctp + 3 * t) / (6 * mr)));

            // suisk depends on the panel width and on the squared bolt distances, which it is
            // proportional to.
            double suisk = 1 / (crb / crk + (Math.Pow(t, 2) + 2 * (1 - crb) * ctp * t) / (4 * Ms) + (3 * (1 - crb) * ctp * Math.Pow(t, 2) + Math.Pow(t, 3)) / (24 * mr)) / 1E6 / (2 * panelWidth) * (Math.Pow(boltDistance1, 2) + Math.Pow(boltDistance2, 2)) * 1E6;
            double dactE1 = length * 1000;
            double dalphaE = E / 1E6;
            double galpha = SectionDepthRatio / 1E6;
            double dsuie = (
                                           (dalphaE * Wmps * Math.Pow(Math.PI, 2) / Math.Pow(dactE1, 2))
                                           + (galpha * biz)
                                           + ((dalphaE * I1 * Math.Pow(Math.PI, 2) / Math.Pow(dactE1, 2)) * 0.25 * Math.Pow(dn, 2))
                           )
                              * 70 / Math.Pow(dn, 2);
            crosion.Si = suisk;
            crosion.S = dsuie;
            // The second check fails when suisk is below dsuie; both values are stored on the
            // result first.
            if (suisk < dsuie)
                secondtCheck = false;

            double z_star = 0.35;
            double z_one = 0;
            // Member 0 gets 0 when the second check passes and 4 when it fails. Member 1 gets 0.12
            // in an end bay or 0.23 otherwise when it passes, and 3.5 when it fails. Any other
            // index leaves 0, which makes ckg 0.
            switch (memberIndex) // for which internal member is being calculated
            {
                case 0:
                    z_one = secondtCheck ? 0 : 4;
                    break;
                case 1:
                    if (endBay)
                    {
                        z_one = secondtCheck ? 0.12 : 3.5;
                    }
                    else
                    {
                        z_one = secondtCheck ? 0.23 : 3.5;
                    }
                    break;
            }
            double ckg = Math.Pow((wt * Fy * 1 / 1000), 2) / (E * I1) * z_one * z_star * 1E18;
            crosion.CD = daleph1;
            crosion.C_k = ckg;
            if (daleph1 < ckg)
                firstCheck = false;


            crosion.K = xxx1;
            // Use_ForCalculation turns false only when the option named by text resource 3718 is
            // on the command line, isBetaCheck is true and both checks pass; otherwise it stays
            // true.
            bool cBeta = CommandLineArgs.Contains(TextResources.GetText(3718));
            crosion.Use_ForCalculation = true;

            if (cBeta && isBetaCheck && firstCheck && secondtCheck)
                crosion.Use_ForCalculation = false;

            return crosion;
        }

        private static double CalculateInteractionFactorLT(double axialRatio, double slenderness, StabilityLoadData loadData)
        {
            // Cm comes from CalculateEquivalentMomentFactor in reduced form, and a NaN Cm gives 1.
            // The result is min(Cm·(1 + 0.6·λ·n), Cm·(1 + 0.6·n)); Cm 0.9, λ 0.8 and n 0.5 give
            // 1.116 against 1.17, so 1.116.
            double momentFactor = ProfileCheckCalculator3.CalculateEquivalentMomentFactor(loadData.Mh0, loadData.Mh1, loadData.Ms, loadData.MsRelPos, true);
            if (double.IsNaN(momentFactor))
                return 1;
            double reduced = momentFactor * (1 + 0.6 * slenderness * axialRatio);
            double limit = momentFactor * (1 + 0.6 * axialRatio);
            return Math.Min(reduced, limit);
        }

        private static double CalculateInteractionFactorZ(double axialRatio, double slenderness, StabilityLoadData loadData)
        {
            // The result is max(1 - 0.05·λ·n/(Cm - 0.25), 1 - 0.05·n/(Cm - 0.25)), with a NaN Cm
            // giving 1. Cm 0.65, λ 0.8 and n 0.5 give 0.95 against 0.9375, so 0.95.
            double momentFactor = ProfileCheckCalculator3.CalculateEquivalentMomentFactor(loadData.Mh0, loadData.Mh1, loadData.Ms, loadData.MsRelPos, true);
            if (double.IsNaN(momentFactor))
                return 1;
            double reduced = 1 - 0.05 * slenderness / (momentFactor - 0.25) * axialRatio;
            double limit = 1 - 0.05 / (momentFactor - 0.25) * axialRatio;
            return Math.Max(reduced, limit);
        }
        #endregion

        #region IGeneralTypes
        /// <summary>
        /// Each alias property shares storage with Lcr, Mh0, Mh1, Ms or MsRelPos, so writing either
        /// name changes both.
        /// </summary>
        internal class StabilityLoadData
        {
            public StabilityLoadData()
            {
            }

            /// <summary>
            /// The buckling length read by CalculateBiaxialInteraction: the left instance's value
            /// goes with iy, and the right's with iz and the moment capacity.
            /// </summary>
            public double Lcr { get; set; }

            public double Mh0 { get; set; }

            public double Mh1 { get; set; }

            public double Ms { get; set; }

            public double MsRelPos { get; set; }

            public double? MedMkp { get; set; }

            public double BucklingLength { get => Lcr; set => Lcr = value; }
            // The names that the eaves check sets them by: the length, the end moments, the span
            // moment and its relative position.
            public double Length { get => Lcr; set => Lcr = value; }
            public double NxEd { get => Mh0; set => Mh0 = value; }
            public double MyEd { get => Mh1; set => Mh1 = value; }
            public double MzEd { get => Ms; set => Ms = value; }
            public double RelLength { get => MsRelPos; set => MsRelPos = value; }

            /// <summary>
            /// Uses MedMkp when it is set; otherwise MaxAbs of the two end moments and the span
            /// moment.
            /// </summary>
            public double MaxMoment
            {
                get
                {
                    if (this.MedMkp.HasValue)
                        return this.MedMkp.Value;
                    return MathHelper.MaxAbs(this.Mh0, this.Mh1, this.Ms);
                }
            }
        }

        /// <summary>
        /// Bay and restraint data, with delegates that the buckling checks call. GetEta must be
        /// set; GetL0 is needed when a restrained bay has no struts and no Lcrz.
        /// </summary>
        internal class BucklingParameters
        {

            public BucklingParameters()
            {
            }

            public double BayLength { get; set; }
            public EtaFunction GetEta { get; set; }
            public KappaRFunction GetKappaR { get; set; }
            /// <summary>
            /// When set, it takes precedence over GetKappaR, as GetM0fzSpecial does over GetM0fz,
            /// and is called with UniversalModuleCase in place of Struts.
            /// </summary>
            public KappaRFunction GetKappaRSpecial{ get; set; }
            public L0Function GetL0 { get; set; }
            public L0Function GetL0Mfz { get; set; }
            public M0fzFunction GetM0fz { get; set; }
            public M0fzFunction GetM0fzSpecial{ get; set; }
            public BetaFireResistanceFunc GetBetaFireResistance {get;set;}
            /// <summary>
            /// Struts is written by six alias properties, and BayLength and Distorsion by three
            /// each; all aliases of one member share its field, so in one initializer the last one
            /// set wins.
            /// </summary>
            public int Struts { get; set; }
            /// <summary>
            /// BetaA and AlphaMfz count as 1 when unset.
            /// </summary>
            public double? BetaA { get; set; }
            public double? AlphaMfz { get; set; }
            public double? Khu { get; set; }
            public bool Distorsion { get; set; }
            public bool IsMzrdEff { get; set; } = true;

            public int UniversalModuleCase { get; internal set; }

            /// <summary>
            /// When set, Lcrz overrides every computed buckling length in GetReducedStress,
            /// GetAlternateStress and DivideByCount.
            /// </summary>
            public double? Lcrz { get; internal set; }
            public double? KLT { get; internal set; }
            public double E1 { get; set; }
            // The names that the callers set in their initializers, for the members above.
            public double Length { get => BayLength; set => BayLength = value; }
            public int StrutsCount { get => Struts; set => Struts = value; }
            public bool Distortion { get => Distorsion; set => Distorsion = value; }
            public EtaFunction Eta { get => GetEta; set => GetEta = value; }
            public KappaRFunction KappaR { get => GetKappaR; set => GetKappaR = value; }
            public L0Function L0 { get => GetL0; set => GetL0 = value; }
            public M0fzFunction M0fz { get => GetM0fz; set => GetM0fz = value; }
            public BetaFireResistanceFunc BetaFireResistance { get => GetBetaFireResistance; set => GetBetaFireResistance = value; }
            // The names that the fire calculation reads them by.
            public double BucklingLength { get => BayLength; set => BayLength = value; }
            public int SpanCount { get => Struts; set => Struts = value; }
            public bool IsPressureSide { get => Distorsion; set => Distorsion = value; }
            public double? LateralBucklingLength { get => Lcrz; set => Lcrz = value; }
            public double? LateralTorsionalFactor { get => KLT; set => KLT = value; }
            public double? ShearFactor { get => AlphaMfz; set => AlphaMfz = value; }
            public bool UseFlangeResistance { get => IsMzrdEff; set => IsMzrdEff = value; }
            public BetaFireResistanceFunc BetaFunction { get => GetBetaFireResistance; set => GetBetaFireResistance = value; }
            // The names that the cantilever checks set them by.
            public BetaFireResistanceFunc Beta { get => GetBetaFireResistance; set => GetBetaFireResistance = value; }
            public int CrossSectionType { get => Struts; set => Struts = value; }
            public int Index { get => Struts; set => Struts = value; }
            public int ProfileVal { get => Struts; set => Struts = value; }
            public int DivisionCount { get => Struts; set => Struts = value; }
            public double Lef { get => BayLength; set => BayLength = value; }
            public bool Psi { get => Distorsion; set => Distorsion = value; }

            public delegate double[] EtaFunction(int struts, bool endBay);

            public delegate double KappaRFunction(double R, int struts, bool endBay);

            public delegate double M0fzFunction(double q, double l, int struts, bool endBay);

            public delegate double L0Function(double l, bool endBay);
        }

        /// <summary>
        /// Distorsion selects the distortional moduli in GetWebThickness and the slots read by
        /// GetMinimumThickness. DoubleProfile disables C-shape behaviour and selects the
        /// double-profile crippling formulas, and BendingMomentCapacityCoeff (default 1) scales the
        /// bending capacity.
        /// </summary>
        internal abstract class SectionCheckBase
        {
            protected SectionCheckBase()
            {
            }
            public bool Distorsion { get; set; }
            public bool DoubleProfile { get; set; }
            public double BendingMomentCapacityCoeff { get; set; } = 1;
            public double SupportWebStiffCond { get; set; } = 1;
        }

        /// <summary>
        /// The defaults are 1 for C1 to C3, ψ, kz, kw and αzg, 0.8 for the interaction exponent and
        /// 0.5 for λ_c0. TorsionFactor defaults to 0, which removes the torsion term from
        /// CalculateInteractionRatio.
        /// </summary>
        internal sealed class CheckParameters : SectionCheckBase
        {
            public CheckParameters()
            {
            }
            /// <summary>
            /// Zg is also written by Zs, ky, m and RotationalRestraint, Psi by MomentRatio and
            /// Reaction, and C1 to C3 by the C1c and c_1 families, so these aliases overwrite one
            /// another.
            /// </summary>
            public double Zg { get; set; }
            public CheckedCond CheckedConditions { get; set; }
            public double C1 { get; set; } = 1.0;
            public double C2 { get; set; } = 1.0;
            public double C3 { get; set; } = 1.0;
            public double Psi { get; set; } = 1.0;
            public double Kz { get; set; } = 1.0;
            public double Kw { get; set; } = 1.0;
            public double AlphaZg { get; set; } = 1.0;
            public double TorsionFactor { get; set; }
            public double CheckInteractionExp { get; set; } = 0.8;
            public double λ_c0 { get; set; } = 0.5;

            public BetaFireResistanceFunc GetBetaFireResistance { get; set; }
            /// <summary>
            /// Being -1 by default, not 0, it keeps IsCheckRequired's zero-struts shortcut off
            /// unless a caller sets 0.
            /// </summary>
            public int Struts { get; set; } = -1;
            public bool ExLengthForLtb { get; set; }
            public bool ExLoadForces { get; set; }

            public double PsiForBetaFireResistance { get; set; } = 1.0;

            public bool IsMzrdEff { get; internal set; } = true;
            public double MomentOfInertia { get; set; }
            public double SupportCondition { get; set; }
            public double LoadPlacement { get; set; }
            // The names that the fire calculation reads them by.
            public double MomentRatio { get => Psi; set => Psi = value; }
            public double BucklingLengthFactor { get => Kz; set => Kz = value; }
            public double LoadFactor { get => λ_c0; set => λ_c0 = value; }
            public int SpanCount { get => Struts; set => Struts = value; }
            public double SectionFactor { get => BendingMomentCapacityCoeff; set => BendingMomentCapacityCoeff = value; }
            public bool IsPressureSide { get => Distorsion; set => Distorsion = value; }
            public BetaFireResistanceFunc BetaFunction { get => GetBetaFireResistance; set => GetBetaFireResistance = value; }
            public bool IsContinuous { get => ExLengthForLtb; set => ExLengthForLtb = value; }
            public bool HasLateralRestraint { get => ExLoadForces; set => ExLoadForces = value; }
            public double SpanRatio { get => PsiForBetaFireResistance; set => PsiForBetaFireResistance = value; }
            // The names that the deflection check's load sets set them by.
            public double K { get => AlphaZg; set => AlphaZg = value; }
            public double Reaction { get => Psi; set => Psi = value; }
            public double Zs { get => Zg; set => Zg = value; }
            public bool IsFlagged { get => Distorsion; set => Distorsion = value; }
            public BetaFireResistanceFunc StrutKind { get => GetBetaFireResistance; set => GetBetaFireResistance = value; }
            public int StrutCount { get => Struts; set => Struts = value; }
            public bool IsDeflectionChecked { get => DoubleProfile; set => DoubleProfile = value; }
            // The cantilever span's own values, by the names that the cantilever checks set them:
            // its C1 to C3, the torsion term, the load level zg, the monosymmetry term zj and the
            // factor of a flexible restraint.
            public double C1c { get => C1; set => C1 = value; }
            public double C2c { get => C2; set => C2 = value; }
            public double C3c { get => C3; set => C3 = value; }
            public double c_1 { get => C1; set => C1 = value; }
            public double c_2 { get => C2; set => C2 = value; }
            public double c_3 { get => C3; set => C3 = value; }
            public double np { get => TorsionFactor; set => TorsionFactor = value; }
            public double ky { get => Zg; set => Zg = value; }
            public double m { get => Zg; set => Zg = value; }
            public double RotationalRestraint { get => Zg; set => Zg = value; }
            public double Zj { get; set; }
            public double k { get => Zj; set => Zj = value; }
            public double CM_y { get => Zj; set => Zj = value; }
            public double Nu { get; set; } = 1.0;
            public double n { get => Nu; set => Nu = value; }
            public double Mult { get => Nu; set => Nu = value; }
            public double EffectiveLengthFactor { get => Nu; set => Nu = value; }
        }

        /// <summary>
        /// Only the support-section shear resistance in CalculateSectionChecks uses the offset,
        /// which shortens the web height there.
        /// </summary>
        internal sealed class ShearCheckParameters : SectionCheckBase
        {
            public ShearCheckParameters()
            {
            }
            /// <summary>
            /// Builds a new instance on each read, so changing the returned object never alters
            /// later defaults.
            /// </summary>
            public static ShearCheckParameters Default { get { return new ShearCheckParameters(); } }
            public double SupportShearCheckProfileHeightOffset { get; set; } = 0;
        }

        public delegate (double, double, double) BetaFireResistanceFunc(int struts, bool exLengthForLtb, bool exLoadForces, double psiBetaFireResistance);

        /// <summary>
        /// None has the same value as Standard, so every Standard test also matches None. Reduced
        /// is the default of the composite resistance methods; under it, both buckling terms are
        /// kept.
        /// </summary>
        public enum EndCondition
        {
            Standard = 0,
            Reduced = 1,
            Fixed = 2,
            Free = 3,
            None = Standard,
        }
        #endregion
    }
}
