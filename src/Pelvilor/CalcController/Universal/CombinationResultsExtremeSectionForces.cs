/*
 * Holds extreme section-force records for one combination, with a Min and a Max slot for each of
 * thirteen named quantities plus a list of further points, and moves them between instances.
 * ToList flattens the 26 slots and Results into one list. Set overwrites fourteen of the slots and
 * refills Results in place. SetMinMax merges only the non-null slots of the source as newly built
 * records and swaps in a new Results list. Neither method copies the slots from MinNx to MaxMx or
 * ExtremeVectorComponents.
 */
using System.Collections.Generic;

namespace Pelvilor.CalcController.Universal
{
    public class CombinationResultsExtremeSectionForces : ICombinationResultsExtremeSectionForces
    {
        /// <summary>
        /// Any slot may be null: ToList drops null slots, and SetMinMax never copies a null slot
        /// over an existing value.
        /// </summary>
        public Checks.SectionForces3D MinN { get; set; }
        public Checks.SectionForces3D MaxN { get; set; }
        public Checks.SectionForces3D MinV { get; set; }
        public Checks.SectionForces3D MaxV { get; set; }
        public Checks.SectionForces3D MinM { get; set; }
        public Checks.SectionForces3D MaxM { get; set; }
        public Checks.SectionForces3D MinW { get; set; }
        public Checks.SectionForces3D MaxW { get; set; }
        public Checks.SectionForces3D MinVz { get; set; }
        public Checks.SectionForces3D MaxVz { get; set; }
        public Checks.SectionForces3D MinMz { get; set; }
        public Checks.SectionForces3D MaxMz { get; set; }
        public Checks.SectionForces3D MinWz { get; set; }
        public Checks.SectionForces3D MaxWz { get; set; }
        /// <summary>
        /// Set and SetMinMax do not copy the slots from here down to MaxMx; within this class only
        /// ToList reads them.
        /// </summary>
        public Checks.SectionForces3D MinNx { get; set; }
        public Checks.SectionForces3D MaxNx { get; set; }
        public Checks.SectionForces3D MinNy { get; set; }
        public Checks.SectionForces3D MaxNy { get; set; }
        public Checks.SectionForces3D MinVx { get; set; }
        public Checks.SectionForces3D MaxVx { get; set; }
        public Checks.SectionForces3D MinVy { get; set; }
        public Checks.SectionForces3D MaxVy { get; set; }
        public Checks.SectionForces3D MinMy { get; set; }
        public Checks.SectionForces3D MaxMy { get; set; }
        public Checks.SectionForces3D MinMx { get; set; }
        public Checks.SectionForces3D MaxMx { get; set; }
        /// <summary>
        /// Starts as an empty list, so ToList and Set can run on a fresh instance without a null
        /// check.
        /// </summary>
        public List<Checks.SectionForces3D> Results { get; set; } = new List<Checks.SectionForces3D>();
        /// <summary>
        /// Not returned by ToList and not copied by Set or SetMinMax.
        /// </summary>
        public List<Checks.SectionForces3D> ExtremeVectorComponents { get; set; } = new List<Checks.SectionForces3D>();

        /// <summary>
        /// Every extreme that is set, then the checked points.
        /// </summary>
        public List<Checks.SectionForces3D> ToList()
        {
            // The slots go in declaration order. For example, if only MinN and MaxM are set and
            // Results holds three points, the method returns five items: MinN, MaxM, then the
            // three points.
            var allForces = new List<Checks.SectionForces3D> { MinN, MaxN, MinV, MaxV, MinM, MaxM, MinW, MaxW, MinVz, MaxVz, MinMz, MaxMz, MinWz, MaxWz, MinNx, MaxNx, MinNy, MaxNy, MinVx, MaxVx, MinVy, MaxVy, MinMy, MaxMy, MinMx, MaxMx };
            // Only the slots are filtered, because Results is appended after this step; a null
            // inside Results would still be returned.
            allForces.RemoveAll(x => x == null);
            allForces.AddRange(Results);
            return allForces;
        }

        public virtual void Set(ICombinationResultsExtremeSectionForces cresSectionForcesI)
        {
            // Members are read through the concrete class, so the argument is expected to be a
            // CombinationResultsExtremeSectionForces or a subclass.
            CombinationResultsExtremeSectionForces cresSectionForces = cresSectionForcesI as CombinationResultsExtremeSectionForces;

            // Each of the fourteen slots is assigned even when the source value is null, so a null
            // in the source clears the slot here, unlike in SetMinMax.
            this.MinN = (cresSectionForces.MinN);
            this.MaxN = (cresSectionForces.MaxN);
            this.MinV = (cresSectionForces.MinV);
            this.MaxV = (cresSectionForces.MaxV);
            this.MinM = (cresSectionForces.MinM);
            this.MaxM = (cresSectionForces.MaxM);
            this.MinW = (cresSectionForces.MinW);
            this.MaxW = (cresSectionForces.MaxW);
            this.MinVz = (cresSectionForces.MinVz);
            this.MaxVz = (cresSectionForces.MaxVz);
            this.MinMz = (cresSectionForces.MinMz);
            this.MaxMz = (cresSectionForces.MaxMz);
            this.MinWz = (cresSectionForces.MinWz);
            this.MaxWz = (cresSectionForces.MaxWz);
            // Clearing and refilling keeps the same list instance, so anyone already holding
            // this.Results sees the new entries.
            this.Results.Clear();
            foreach (Pelvilor.CalcController.Checks.SectionForces3D item in cresSectionForces.Results)
            {
                this.Results.Add(item);
            }
        }

        public virtual void SetMinMax(ICombinationResultsExtremeSectionForces resultCI)
        {
            CombinationResultsExtremeSectionForces cresSectionForces = resultCI as CombinationResultsExtremeSectionForces;

            // A slot is overwritten only when the source has it. For example, if this.MinN is A,
            // the source's MinN is null and the source's MaxN is B, then MinN stays A and MaxN
            // becomes a new record built from B. Each record is constructed from the source's
            // SectionId, SectionIndex and the source record itself.
            if (cresSectionForces.MinN != null) this.MinN = new Checks.SectionForces3D(cresSectionForces.MinN.SectionId, cresSectionForces.MinN.SectionIndex, cresSectionForces.MinN);
            if (cresSectionForces.MaxN != null) this.MaxN = new Checks.SectionForces3D(cresSectionForces.MaxN.SectionId, cresSectionForces.MaxN.SectionIndex, cresSectionForces.MaxN);
            if (cresSectionForces.MinV != null) this.MinV = new Checks.SectionForces3D(cresSectionForces.MinV.SectionId, cresSectionForces.MinV.SectionIndex, cresSectionForces.MinV);
            if (cresSectionForces.MaxV != null) this.MaxV = new Checks.SectionForces3D(cresSectionForces.MaxV.SectionId, cresSectionForces.MaxV.SectionIndex, cresSectionForces.MaxV);
            if (cresSectionForces.MinM != null) this.MinM = new Checks.SectionForces3D(cresSectionForces.MinM.SectionId, cresSectionForces.MinM.SectionIndex, cresSectionForces.MinM);
            if (cresSectionForces.MaxM != null) this.MaxM = new Checks.SectionForces3D(cresSectionForces.MaxM.SectionId, cresSectionForces.MaxM.SectionIndex, cresSectionForces.MaxM);
            if (cresSectionForces.MinW != null) this.MinW = new Checks.SectionForces3D(cresSectionForces.MinW.SectionId, cresSectionForces.MinW.SectionIndex, cresSectionForces.MinW);
            if (cresSectionForces.MaxW != null) this.MaxW = new Checks.SectionForces3D(cresSectionForces.MaxW.SectionId, cresSectionForces.MaxW.SectionIndex, cresSectionForces.MaxW);
            if (cresSectionForces.MinVz != null) this.MinVz = new Checks.SectionForces3D(cresSectionForces.MinVz.SectionId, cresSectionForces.MinVz.SectionIndex, cresSectionForces.MinVz);
            if (cresSectionForces.MaxVz != null) this.MaxVz = new Checks.SectionForces3D(cresSectionForces.MaxVz.SectionId, cresSectionForces.MaxVz.SectionIndex, cresSectionForces.MaxVz);
            if (cresSectionForces.MinMz != null) this.MinMz = new Checks.SectionForces3D(cresSectionForces.MinMz.SectionId, cresSectionForces.MinMz.SectionIndex, cresSectionForces.MinMz);
            if (cresSectionForces.MaxMz != null) this.MaxMz = new Checks.SectionForces3D(cresSectionForces.MaxMz.SectionId, cresSectionForces.MaxMz.SectionIndex, cresSectionForces.MaxMz);
            if (cresSectionForces.MinWz != null) this.MinWz = new Checks.SectionForces3D(cresSectionForces.MinWz.SectionId, cresSectionForces.MinWz.SectionIndex, cresSectionForces.MinWz);
            if (cresSectionForces.MaxWz != null) this.MaxWz = new Checks.SectionForces3D(cresSectionForces.MaxWz.SectionId, cresSectionForces.MaxWz.SectionIndex, cresSectionForces.MaxWz);

            // The new list has one fresh entry per source point; an empty source list leaves Results
            // empty.
            List<Pelvilor.CalcController.Checks.SectionForces3D> twoPoints = new List<Checks.SectionForces3D>();
            // Points keep their source order, so index i here matches index i in the source's
            // Results.
            for (int i = 0; i < cresSectionForces.Results.Count; i++)
            {
                var el = cresSectionForces.Results[i];
                twoPoints.Add(new Checks.SectionForces3D(el.SectionId, el.SectionIndex, el));
            }

            // This assigns a new list instead of refilling the old one as Set does, so code still
            // holding the previous Results list keeps the old points.
            this.Results = twoPoints;
        }
    }
}
