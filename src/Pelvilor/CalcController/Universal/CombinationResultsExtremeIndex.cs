/*
 * Records, for a set of extreme section forces, the section index of each min/max extreme (N, V,
 * M, W) and of every entry in its result list, so the same sections can later be picked again from
 * other result lists. The constructor captures the indices and uses -1 for an absent extreme. Init
 * rebuilds an extremes object by indexing into a given list, and AddSectionForces builds or
 * accumulates entries from a LoadCaseCombiResults at those indices, optionally adding forces from
 * a supplied function. AddSectionForcesForCheck flattens an extremes object into one list, and
 * SumWithCoeff combines two extremes objects with a coefficient and scales deflection terms by
 * E*Idefl.
 */
using Pelvilor.CalcController.Checks;
using System;
using System.Collections.Generic;

namespace Pelvilor.CalcController.Universal
{

    public class CombinationResultsExtremeIndex : ICombinationResultsExtremeIndex
    {

        /// <summary>
        /// Captures positions only, not the force objects: each non-null extreme contributes its
        /// SectionIndex, and a null extreme leaves its field at -1. For example, if MaxM sits at
        /// SectionIndex 7 and MinW is null, maxM becomes 7 and minW stays -1.
        /// </summary>
        public CombinationResultsExtremeIndex(CombinationResultsExtremeSectionForces resultC)
        {
            if (resultC.MinN != null)
            {
                this.minN = resultC.MinN.SectionIndex;
            }
            if (resultC.MaxN != null)
            {
                this.maxN = resultC.MaxN.SectionIndex;
            }
            if (resultC.MinV != null)
            {
                this.minV = resultC.MinV.SectionIndex;
            }
            if (resultC.MaxV != null)
            {
                this.maxV = resultC.MaxV.SectionIndex;
            }
            if (resultC.MinM != null)
            {
                this.minM = resultC.MinM.SectionIndex;
            }
            if (resultC.MaxM != null)
            {
                this.maxM = resultC.MaxM.SectionIndex;
            }
            if (resultC.MinW != null)
            {
                this.minW = resultC.MinW.SectionIndex;
            }
            if (resultC.MaxW != null)
            {
                this.maxW = resultC.MaxW.SectionIndex;
            }
            // Check is emptied first so that its i-th entry matches the i-th entry of
            // resultC.Results, a pairing by position that AddSectionForces depends on.
            Check.Clear();
            foreach (var c in resultC.Results)
            {
                Check.Add(c.SectionIndex);
            }
        }
        /// <summary>
        /// -1 marks an absent extreme, and each method below tests for a negative value before
        /// indexing with it; minN and maxN are public while the other six are internal.
        /// </summary>
        public int minN { get; set; } = -1;
        public int maxN { get; set; } = -1;
        internal int minV { get; set; } = -1;
        internal int maxV { get; set; } = -1;
        internal int minM { get; set; } = -1;
        internal int maxM { get; set; } = -1;
        internal int minW { get; set; } = -1;
        internal int maxW { get; set; } = -1;
        /// <summary>
        /// Section indices of the result list in their original order; duplicates are kept, so a
        /// section listed twice is rebuilt twice.
        /// </summary>
        public List<int> Check { get; set; } = new List<int>();
        public virtual void InitSectionForces(out CombinationResultsExtremeSectionForces resultSW)
        {
            resultSW = new CombinationResultsExtremeSectionForces();
        }
        /// <summary>
        /// Fills resultC from results using the stored indices, each of which must be below
        /// results.Count or the indexer throws. Extremes with index -1 keep whatever resultC
        /// already holds, and Check entries are appended to resultC.Results without clearing it, so
        /// a second call doubles the list.
        /// </summary>
        public virtual void Init(ref CombinationResultsExtremeSectionForces resultC, IList<Checks.SectionForces3D> results)
        {
            if (this.minN >= 0)
            {
                resultC.MinN = results[this.minN];
            }
            if (this.maxN >= 0)
            {
                resultC.MaxN = results[this.maxN];
            }
            if (this.minV >= 0)
            {
                resultC.MinV = results[this.minV];
            }
            if (this.maxV >= 0)
            {
                resultC.MaxV = results[this.maxV];
            }
            if (this.minM >= 0)
            {
                resultC.MinM = results[this.minM];
            }
            if (this.maxM >= 0)
            {
                resultC.MaxM = results[this.maxM];
            }
            if (this.minW >= 0)
            {
                resultC.MinW = results[this.minW];
            }
            if (this.maxW >= 0)
            {
                resultC.MaxW = results[this.maxW];
            }

            foreach (var index in Check)
            {
                resultC.Results.Add(results[index]);
            }
        }

        /// <summary>
        /// When cresSectionForcesI2 is null the eight extremes are rebuilt as new objects from
        /// results; otherwise the existing extremes in cresSectionForces are passed in and
        /// accumulated into. In both cases a Results entry already at position i is reused, and
        /// Check entries beyond the current count are appended. A list of 3 with a Check of 5 ends
        /// with 5 entries, the last 2 newly created.
        /// </summary>
        public virtual void AddSectionForces(
            Func<double, SectionForces3D> f,
            Func<double, double> fuz,
            CombinationResultsExtremeSectionForces cresSectionForces,
            CombinationResultsExtremeSectionForces cresSectionForcesI2,
            Pelvilor.Common.Results.LoadCaseCombiResults results)
        {
            if (cresSectionForcesI2 == null)
            {
                cresSectionForces.MinN = AddSectionForces(f, fuz, null, results, this.minN);
                cresSectionForces.MaxN = AddSectionForces(f, fuz, null, results, this.maxN);

                cresSectionForces.MinV = AddSectionForces(f, fuz, null, results, this.minV);
                cresSectionForces.MaxV = AddSectionForces(f, fuz, null, results, this.maxV);

                cresSectionForces.MinM = AddSectionForces(f, fuz, null, results, this.minM);
                cresSectionForces.MaxM = AddSectionForces(f, fuz, null, results, this.maxM);

                cresSectionForces.MinW = AddSectionForces(f, fuz, null, results, this.minW);
                cresSectionForces.MaxW = AddSectionForces(f, fuz, null, results, this.maxW);

                // Only positions below the count taken here are treated as existing entries;
                // entries appended by this loop are not revisited.
                int counter = cresSectionForces.Results.Count;
                for (int i = 0; i < Check.Count; i++)
                {
                    var index = Check[i];
                    if (i < counter)
                    {
                        var cresSectionForce = cresSectionForces.Results[i];
                        cresSectionForces.Results[i] = AddSectionForces(f, fuz, cresSectionForce, results, index);
                    }
                    else
                    {
                        // add new section force
                        cresSectionForces.Results.Add(AddSectionForces(f, fuz, null, results, index));
                    }

                }

                return;

            }
                // Passing the current extreme makes the helper build on that object rather than
                // create a new one; an extreme whose index is -1 becomes null.
                cresSectionForces.MinN = AddSectionForces(f, fuz, cresSectionForces.MinN, results, this.minN);
                cresSectionForces.MaxN = AddSectionForces(f, fuz, cresSectionForces.MaxN, results, this.maxN);

                cresSectionForces.MinV = AddSectionForces(f, fuz, cresSectionForces.MinV, results, this.minV);
                cresSectionForces.MaxV = AddSectionForces(f, fuz, cresSectionForces.MaxV, results, this.maxV);

                cresSectionForces.MinM = AddSectionForces(f, fuz, cresSectionForces.MinM, results, this.minM);
                cresSectionForces.MaxM = AddSectionForces(f, fuz, cresSectionForces.MaxM, results, this.maxM);

                cresSectionForces.MinW = AddSectionForces(f, fuz, cresSectionForces.MinW, results, this.minW);
                cresSectionForces.MaxW = AddSectionForces(f, fuz, cresSectionForces.MaxW, results, this.maxW);

                int count = cresSectionForces.Results.Count;
                for (int i = 0; i < Check.Count; i++)
                {
                    var index = Check[i];
                    if (i < count)
                    {
                        var cresSectionForce = cresSectionForces.Results[i];
                        cresSectionForces.Results[i] = AddSectionForces(f, fuz, cresSectionForce, results, index);
                    }
                    else
                    {
                        // add new section force
                        cresSectionForces.Results.Add(AddSectionForces(f, fuz, null, results, index));
                    }

                }
        }
        /// <summary>
        /// Produces a flat list in a fixed order: the N, V, Vy, M, My, W and Vz pairs, then all
        /// Results. MinN/MaxN and the Vy, My and Vz pairs are added only when non-null, while the
        /// V, M and W pairs are added as they are, so the list's length and positions shift with
        /// which optional extremes exist.
        /// </summary>
        public virtual void AddSectionForcesForCheck(
            out List<SectionForces3D> sectionForces2D,
            CombinationResultsExtremeSectionForces resultC)
        {
            sectionForces2D = new List<SectionForces3D>();
            if (resultC.MinN != null)
            {
                sectionForces2D.Add(resultC.MinN);
            }
            if (resultC.MaxN != null)
            {
                sectionForces2D.Add(resultC.MaxN);
            }
            sectionForces2D.Add(resultC.MinV);
            sectionForces2D.Add(resultC.MaxV);
            if (resultC.MinVy != null)
            {
                sectionForces2D.Add(resultC.MinVy);
            }
            if (resultC.MaxVy != null)
            {
                sectionForces2D.Add(resultC.MaxVy);
            }
            sectionForces2D.Add(resultC.MinM);
            sectionForces2D.Add(resultC.MaxM);
            if (resultC.MinMy != null)
            {
                sectionForces2D.Add(resultC.MinMy);
            }
            if (resultC.MaxMy != null)
            {
                sectionForces2D.Add(resultC.MaxMy);
            }
            sectionForces2D.Add(resultC.MinW);
            sectionForces2D.Add(resultC.MaxW);
            if (resultC.MinVz != null)
            {
                sectionForces2D.Add(resultC.MinVz);
            }
            if (resultC.MaxVz != null)
            {
                sectionForces2D.Add(resultC.MaxVz);
            }

            foreach (var r in resultC.Results)
            {
                sectionForces2D.Add(r);
            }
        }
        /// <summary>
        /// For each extreme present in resultSW, combines it into the matching extreme of resultC
        /// through SectionForcesHelper.SumWithCoeff and then divides that extreme's Wz by E*Idefl.
        /// A non-null resultSW extreme therefore needs a non-null resultC counterpart. With E*Idefl
        /// = 20, a Wz of 40 becomes 2, and an E*Idefl of zero yields infinite or NaN values under
        /// double division.
        /// </summary>
        public virtual void SumWithCoeff(CombinationResultsExtremeSectionForces resultC, CombinationResultsExtremeSectionForces resultSW, float coeff, double E, double Idefl)
        {
            if (resultSW.MinN != null)
            {
                SectionForcesHelper.SumWithCoeff(resultC.MinN, resultSW.MinN, coeff);
            }
            if (resultSW.MinN != null)
            {
                resultC.MinN.Wz /= E * Idefl;
            }
            if (resultSW.MaxN != null)
            {
                SectionForces3D maxN = SectionForcesHelper.SumWithCoeff(resultC.MaxN, resultSW.MaxN, coeff);
            }
            if (resultSW.MaxN != null)
            {
                resultC.MaxN.Wz /= E * Idefl;
            }
            if (resultSW.MinV != null)
            {
                SectionForces3D minV = SectionForcesHelper.SumWithCoeff(resultC.MinV, resultSW.MinV, coeff);
            }
            if (resultSW.MinV != null)
            {
                resultC.MinV.Wz /= E * Idefl;
            }
            if (resultSW.MaxV != null)
            {
                SectionForces3D maxV = SectionForcesHelper.SumWithCoeff(resultC.MaxV, resultSW.MaxV, coeff);
            }
            if (resultSW.MaxV != null)
            {
                resultC.MaxV.Wz /= E * Idefl;
            }
            if (resultSW.MinM != null)
            {
                SectionForces3D minM = SectionForcesHelper.SumWithCoeff(resultC.MinM, resultSW.MinM, coeff);
            }
            if (resultSW.MinM != null)
            {
                resultC.MinM.Wz /= E * Idefl;
            }
            if (resultSW.MaxM != null)
            {
                SectionForces3D maxM = SectionForcesHelper.SumWithCoeff(resultC.MaxM, resultSW.MaxM, coeff);
            }
            if (resultSW.MaxM != null)
            {
                resultC.MaxM.Wz /= E * Idefl;
            }
            if (resultSW.MinW != null)
            {
                SectionForces3D minW = SectionForcesHelper.SumWithCoeff(resultC.MinW, resultSW.MinW, coeff);
            }
            if (resultSW.MinW != null)
            {
                resultC.MinW.Wz /= E * Idefl;
            }
            if (resultSW.MaxW != null)
            {
                SectionForces3D maxW = SectionForcesHelper.SumWithCoeff(resultC.MaxW, resultSW.MaxW, coeff);
            }
            if (resultSW.MaxW != null)
            {
                resultC.MaxW.Wz /= E * Idefl;
            }

            // Results are paired by position, so resultSW.Results must hold at least as many
            // entries as resultC.Results; here both Wy and Wz are scaled, whereas the extremes
            // above scale only Wz.
            for (int i = 0; i < resultC.Results.Count; i++)
            {
                var cres = resultC.Results[i];
                var cressw = SectionForcesHelper.SumWithCoeff(cres, resultSW.Results[i], coeff);
                cres.Wy /= E * Idefl;
                cres.Wz /= E * Idefl;
            }
        }
        /// <summary>
        /// Returns null for a negative section, which keeps an absent extreme absent. Otherwise it
        /// uses the given sectionForces or creates a new one seeded from results.Results[section],
        /// which must be a valid position.
        /// </summary>
        protected static SectionForces3D AddSectionForces(Func<double, SectionForces3D> f,
            Func<double, double> fuz, SectionForces3D sectionForces,
            Pelvilor.Common.Results.LoadCaseCombiResults results, int section)
        {
            if (section < 0) { return null; }
            SectionForces3D cres = null;
            if (sectionForces == null)
            {
                cres = new SectionForces3D(
                    results.Results[section].SectionId,
                    results.Results[section].SectionIndex,
                    results.Results[section]);
            }
            else
            {
                cres = sectionForces;
            }

            // When f is given, the forces f returns for the section's SectionId are added with
            // coefficient 1 after flipping the sign of My and Vz and replacing Wz with fuz at the
            // same SectionId, so fuz must be non-null whenever f is. With f null, cres is returned
            // with no forces added.
            if (f != null)
            {

                var cressw = f(results.Results[section].SectionId);
                cressw.My *= -1;
                cressw.Vz *= -1;
                cressw.Wz = fuz(results.Results[section].SectionId);
                SectionForces3D resultC = SectionForcesHelper.SumWithCoeff(cres, cressw, 1);
            }
            return cres;

        }

    }
}
