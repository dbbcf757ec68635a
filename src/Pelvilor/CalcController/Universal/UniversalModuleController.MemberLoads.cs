/*
 * Computes the forces and deflections that loads cause along a simply supported member, and adds
 * them into per-section result lists. ApplyCombinationLoads adds a partial load to every extreme
 * slot and every check entry of a combination, using CombineSectionForces for each one.
 * ApplyUniformLoad, ApplyTrapezoidalLoadZ and ApplyTrapezoidalLoadY each take a list that is
 * either empty or already filled. An empty list is filled with sections from BuildSectionForces; a
 * filled one gets this load's values added into each entry by index. All three also add their
 * support reactions into the ref totals MA and MB, so repeated calls add up several loads only if
 * each call sees the same section order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common.Results;
using Pelvilor.DataModel.Universal;
using PurlinChecks;

namespace Pelvilor.CalcController.Universal
{       
    /// <summary> Controller for calculation of UniversalModule </summary>
    public partial class UniversalModuleController : CalculationController
    {
        /// <summary>
        /// Builds two functions of section position from posCoeff, x and L: one gives 2D forces and
        /// the other gives deflection. It then adds their values at each section into all fourteen
        /// max/min slots and into every entry of the Check list.
        /// </summary>
        private static void ApplyCombinationLoads(double posCoeff, CombinationResultsExtremeIndex3D combiIndCoeff, CombinationResultsExtremeSectionForces combiSectionForces, LoadCaseCombiResults forceResults, double x, double L)
        {           
            Func<double, SectionForces> resFunkcVz;
            resFunkcVz = ProfileCheckCalculator3.CreatePartialLoadForces(posCoeff, x, L);

            Func<double, double> funkcVz;
            funkcVz = ProfileCheckCalculator3.CreateTriangularLoadCurve(posCoeff, x, L, 1);

            combiSectionForces.MaxN = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MaxN, forceResults, combiIndCoeff.maxN);

            combiSectionForces.MinN = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MinN, forceResults, combiIndCoeff.minN);

            combiSectionForces.MaxVz = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MaxVz, forceResults, combiIndCoeff.maxVz);

            combiSectionForces.MinVz = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MinVz, forceResults, combiIndCoeff.minVz);

            combiSectionForces.MaxM = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MaxM, forceResults, combiIndCoeff.maxM);

            combiSectionForces.MinM = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MinM, forceResults, combiIndCoeff.minM);

            combiSectionForces.MaxV = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MaxV, forceResults, combiIndCoeff.maxV);

            combiSectionForces.MinV = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MinV, forceResults, combiIndCoeff.minV);

            combiSectionForces.MaxMz = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MaxMz, forceResults, combiIndCoeff.maxMz);

            combiSectionForces.MinMz = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MinMz, forceResults, combiIndCoeff.minMz);

            combiSectionForces.MaxMx = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MaxMx, forceResults, combiIndCoeff.maxMx);

            combiSectionForces.MinMx = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MinMx, forceResults, combiIndCoeff.minMx);

            combiSectionForces.MaxWz = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MaxWz, forceResults, combiIndCoeff.maxWz);

            combiSectionForces.MinWz = CombineSectionForces(resFunkcVz, funkcVz, combiSectionForces.MinWz, forceResults, combiIndCoeff.minWz);

            // Check entries are matched to Results by position. An existing result at index j is
            // updated in place, and a missing one is appended. Results beyond Check's length are
            // left as they are.
            int i = combiSectionForces.Results.Count;
            int j = 0;
            while (j < combiIndCoeff.Check.Count)
            {
                int k = combiIndCoeff.Check[j];
                if (j < i)
                {
                    SectionForces3D value = combiSectionForces.Results[j];
                    combiSectionForces.Results[j] = CombineSectionForces(resFunkcVz, funkcVz, value, forceResults, k);
                }
                else
                {
                    combiSectionForces.Results.Add(CombineSectionForces(resFunkcVz, funkcVz, null, forceResults, k));
                }

                j++;
            }
        }

        /// <summary>
        /// Adds the forces from vFunkc and the deflection from wFunkc, both evaluated at the
        /// section's SectionId, into sf3D. When sf3D is null, it first creates a new entry from
        /// forceResults.Results[ind]. It returns the updated or new entry.
        /// </summary>
        private static SectionForces3D CombineSectionForces(Func<double, SectionForces> vFunkc, Func<double, double> wFunkc, SectionForces3D sf3D, LoadCaseCombiResults forceResults, int ind)
        {
            // A negative index means the slot has no result; null is returned even when sf3D was
            // given, so the caller's slot becomes null.
            if (ind < 0)
            {
                return null;
            }

            SectionForces3D sf3DCurrent = null;
            // The given entry is changed in place, so the caller's object and the returned value
            // are the same instance.
            if (sf3D == null)
            {
                sf3DCurrent = new SectionForces3D(forceResults.Results[ind].SectionId, forceResults.Results[ind].SectionIndex, forceResults.Results[ind]);
            }
            else
            {
                sf3DCurrent = sf3D;
            }

            if (vFunkc != null)
            {
                SectionForces res2D = vFunkc(forceResults.Results[ind].SectionId);
                SectionForces3D force3D = new SectionForces3D();
                // convert to 3D
                res2D.M *= -1;
                res2D.V *= -1;
                force3D.Nx = res2D.N;
                force3D.Vz = res2D.V;
                force3D.My = res2D.M;
                force3D.SectionId = forceResults.Results[ind].SectionId;

                force3D.Wz = wFunkc(forceResults.Results[ind].SectionId);
                // A coefficient of 1 adds this load at full value to whatever the section already
                // holds.
                sf3DCurrent.SumWithCoeff(force3D, 1);
            }

            return sf3DCurrent;
        }

        /// <summary>
        /// Treats q as a single load at position x on a span of length L. It adds shear Vz, moment
        /// My and deflection Wz for each section, and adds the two support reactions into MA and
        /// MB.
        /// </summary>
        private static void ApplyUniformLoad(List<MemberImportantPoint> delegatePoints, double q, List<SectionForces3D> sectionForcesExtreme, ref double MA, ref double MB, double x, double L)
        {
            bool sectionForcesExtremeIsEmpty = true;
            if (sectionForcesExtreme.Any())
            {
                sectionForcesExtremeIsEmpty = false;
            }

            double x0 = 0;
            int sectionForcesExtremeCount = 0;

            double step = L / 100;

            // Reactions are split by lever arm. For example, q=5, x=4 and L=10 give Ra=5*6/10=3
            // and Rb=2.
            double Ra = q * (L - x) / L;
            MA = MA + Ra;
            double Rb = q - Ra;
            MB = MB + Rb;

            Func<double, double> resFunkcWz;
            resFunkcWz = ProfileCheckCalculator3.CreateTriangularLoadCurve(q, x, L, 1);

            List<SectionForces3D> sectionForcesTmp = new List<SectionForces3D>();

            if (sectionForcesExtremeIsEmpty)
            {
                // BuildSectionForces is given the list by ref and decides where the sections lie
                // along the member.
                BuildSectionForces(delegatePoints, L, ref sectionForcesTmp);
            }
            else
            {
                // Fresh zeroed sections are made at the existing SectionIds, so this load's values
                // can be summed into the matching entries below.
                for (int i = 0; i < sectionForcesExtreme.Count; i++)
                {
                    SectionForces3D sf = new SectionForces3D();
                    sf.SectionId = sectionForcesExtreme[i].SectionId;
                    sf.SectionIndex = i;
                    sectionForcesTmp.Add(sf);
                    x0 += step;
                }
            }

            for (int i = 0; i < sectionForcesTmp.Count; i++)
            {
                SectionForces3D sf = sectionForcesTmp[i];

                x0 = sf.SectionId;

                // important points
                MemberImportantPoint delegatePoint = delegatePoints.FirstOrDefault(p => p.BeginPos == x0);
                // The Pz value at the load point is set only when a delegate point's BeginPos
                // exactly equals the section position, that point has LocalEffect, and x matches
                // within 1e-10.
                if (delegatePoint != null)
                {
                    if (delegatePoint.LocalEffect)
                    {
                        // note that comparison is approximate with 1e-10 precision
                        bool isEqual = x.IsEqual(sf.SectionId, 1e-10);
                        if (isEqual)
                        {
                            sf.Pz = q;
                        }
                    }
                }

                sf.SectionIndex = i;

                // A section exactly at x counts as left of the load. Continuing the example, at
                // x0=6 the shear is Vz=3-5=-2 and the moment is My=18-5*2=8, which equals
                // Rb*(L-x0).
                if (x0 <= x)
                {
                    sf.Vz = Ra;
                    sf.My = Ra * x0;
                }

                if (x0 > x)
                {
                    sf.Vz = Ra - q;
                    sf.My = Ra * x0 - q * (x0 - x);
                }

                // finding Wz
                sf.Wz = resFunkcWz(x0);

                // The first call fills the list; later calls add into entries matched by running
                // index.
                if (sectionForcesExtremeIsEmpty)
                {
                    sectionForcesExtreme.Add(sf);
                }
                else
                {
                    sectionForcesExtreme[sectionForcesExtremeCount].SumWithCoeff(sf, 1);
                }

                sectionForcesExtremeCount++;
            }
        }

        /// <summary>
        /// Applies a uniform intensity b over the part of the span from c*L to d*L. It fills Vz, My
        /// and Wz for each section, and adds the reactions into MA and MB.
        /// </summary>
        private static void ApplyTrapezoidalLoadZ(List<MemberImportantPoint> delegatePoints, double b, double q, List<SectionForces3D> sectionExtremeForces, ref double MA, ref double MB, double c, double d, double L)
        {
            bool sectionExtremeForcesEmpty = true;
            if (sectionExtremeForces.Any())
            {
                sectionExtremeForcesEmpty = false;
            }
            // x is the unloaded length before the load, y is the loaded length, and z is the
            // unloaded length after it.
            double x = c * L;
            double y = (d - c) * L;
            double z = L - (y + x);

            // Ra comes from moments about the far support, with the resultant b*y acting at y/2+z
            // from it. For example, L=10, c=0.2, d=0.6 and b=2 give x=2, y=4, z=4, Ra=4.8 and
            // Rb=3.2.
            double Ra = (b * y * (y / 2 + z)) / L;
            MA = MA + Ra;
            double Rb = (b * y) - Ra;
            MB = MB + (b * y) - Ra;

            // The integration constant is chosen so that the deflection expression below is zero
            // at x0=L. Ma=0 makes it zero at x0=0.
            double a = -(((Ra * Math.Pow(L, 2) / 6)) - (b * Math.Pow(L - x, 4) / (24 * L)) + (b * Math.Pow(L - (x + y), 4) / (24 * L)));
            double Ma = 0;
            
            int sectionBeamForceCount = 0;
            double x0 = 0;

            double step = L / 100;
            List<SectionForces3D> secBeamForceTmp = new List<SectionForces3D>();

            if (sectionExtremeForcesEmpty)
            {
                BuildSectionForces(delegatePoints, L, ref secBeamForceTmp);
            }
            else
            {
                for (int i = 0; i < sectionExtremeForces.Count; i++)
                {
                    SectionForces3D sf = new SectionForces3D();
                    sf.SectionId = sectionExtremeForces[i].SectionId;
                    sf.SectionIndex = i;
                    secBeamForceTmp.Add(sf);
                    x0 += step;
                }
            }
            for (int i = 0; i < secBeamForceTmp.Count; i++)
            {
                SectionForces3D sf = secBeamForceTmp[i];
                x0 = sf.SectionId;
                sf.SectionIndex = i;

                // The three ranges are before, inside and after the load. Shear drops linearly
                // inside the load and stays at Ra-b*y after it. Past the load, the moment is taken
                // from the right support as Rb*(L-x0).
                if (x0 <= x)
                {
                    sf.Vz = Ra;
                    sf.My = Ra * x0;
                }

                if ((x0 > x) && (x0 <= (x + y)))
                {
                    sf.Vz = Ra - (b * (x0 - x));
                    sf.My = Ra * x0 - b * (Math.Pow(x0 - x, 2)) / 2;
                }

                if (x0 > (x + y))
                {
                    sf.Vz = Ra - (b * y);
                    sf.My = Rb * (L - x0);
                }

                // Fourth-power terms begin at the load start and end, which is how the loading is
                // modelled piecewise. The total is negated and divided by q, so q=0 gives a
                // non-finite Wz.
                double BoudaryConditionsWz = 0;
                if (x0 > x)
                {
                    BoudaryConditionsWz = -(b * Math.Pow(x0 - x, 4) / 24);
                }

                double BoudaryConditionFromPosition = 0;
                if (x0 > (x + y))
                {
                    BoudaryConditionFromPosition = (b * Math.Pow(x0 - (x + y), 4)) / 24;
                }

                // finding Wz
                sf.Wz = (a * x0 + Ma + Ra * Math.Pow(x0, 3) / 6 + BoudaryConditionsWz + BoudaryConditionFromPosition) * (-1d / q);

                if (sectionExtremeForcesEmpty)
                {
                    sectionExtremeForces.Add(sf);
                }
                else
                {
                    sectionExtremeForces[sectionBeamForceCount].SumWithCoeff(sf, 1);
                }                
                sectionBeamForceCount++;
            }
        }

        /// <summary>
        /// Works the same way as ApplyTrapezoidalLoadZ, but for the other axis. It fills Vy, Mz and
        /// Wy, with z as the loaded length and a as the unloaded length after it.
        /// </summary>
        private static void ApplyTrapezoidalLoadY(List<MemberImportantPoint> delegatePoints, double b, double q, List<SectionForces3D> sectionExtremeForces, ref double MA, ref double MB, double startCoeff, double endCoeff, double L)
        {
            bool sectionExtremeForcesEmpty = true;
            if (sectionExtremeForces.Any())
            {
                sectionExtremeForcesEmpty = false;
            }
            double x = startCoeff * L;
            double z = (endCoeff - startCoeff) * L;
            double a = L - (z + x);

            // Ra is b*z times the lever arm z/2+a to the far support, divided by L. Rb is the rest
            // of the total b*z.
            double Ra = (b * z * (z / 2 + a)) / L;
            MA = MA + Ra;
            double Rb = (b * z) - Ra;
            MB = MB + (b * z) - Ra;

            // The constant c makes the deflection zero at the far support, and w=0 makes it zero
            // at position 0.
            double c = -(((Ra * Math.Pow(L, 2) / 6)) - (b * Math.Pow(L - x, 4) / (24 * L)) + (b * Math.Pow(L - (x + z), 4) / (24 * L)));
            double w = 0;
            int ExtremeSectionForceCount = 0;
            double position = 0;

            double stepLength = L / 100;
            List<SectionForces3D> sectionForces = new List<SectionForces3D>();
            if (sectionExtremeForcesEmpty)
            {
                BuildSectionForces(delegatePoints, L, ref sectionForces);
            }
            else
            {
                for (int i = 0; i < sectionExtremeForces.Count; i++)
                {
                    SectionForces3D sf = new SectionForces3D();
                    sf.SectionId = sectionExtremeForces[i].SectionId;
                    sf.SectionIndex = i;
                    sectionForces.Add(sf);
                    position += stepLength;
                }
            }
            for (int i = 0; i < sectionForces.Count; i++)
            {
                SectionForces3D sf = sectionForces[i];
                position = sf.SectionId;
                sf.SectionIndex = i;

                // Shear is Ra up to x, decreases at rate b across the loaded length, and is
                // constant at Ra-b*z after it.
                if (position <= x)
                {
                    sf.Vy = Ra;
                }

                if (position > x && position <= x + z)
                {
                    sf.Vy = Ra - (b * (position - x));
                }

                if (position > x + z)
                {
                    sf.Vy = Ra - (b * z);
                }

                // Past the loaded length, the moment is measured from the right support; the three
                // ranges meet at x and at x+z.
                if (position <= x)
                {
                    sf.Mz = Ra * position;
                }

                if ((position > x) && (position <= x + z))
                {
                    sf.Mz = Ra * position - b * (Math.Pow(position - x, 2)) / 2;
                }

                if (position > x + z)
                {
                    sf.Mz = Rb * (L - position);
                }

                // These two fourth-power terms switch on at the start and end of the loaded
                // length.
                double BoudaryConditionsWy = 0;
                if (position > x)
                {
                    BoudaryConditionsWy = -(b * Math.Pow(position - x, 4) / 24);
                }

                double BoudaryConditionFromPosition = 0;
                if (position > x + z)
                {
                    BoudaryConditionFromPosition = (b * Math.Pow(position - (x + z), 4)) / 24;
                }

                // finding Wy
                sf.Wy = (c * position + w + Ra * Math.Pow(position, 3) / 6 + BoudaryConditionsWy + BoudaryConditionFromPosition) * (-1d / q);

                // Later calls add into the entry at the same running index, so the section count
                // and order must match earlier calls.
                if (sectionExtremeForcesEmpty)
                {
                    sectionExtremeForces.Add(sf);
                }
                else
                {
                    SectionForces3D sfComb = sectionExtremeForces[ExtremeSectionForceCount].SumWithCoeff(sf, 1);
                }

                ExtremeSectionForceCount++;
            }
        }
    }
}
