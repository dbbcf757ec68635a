using System.Collections.Generic;

namespace Pelvilor.CalcController.Universal
{
    public class CombinationResultsExtremeSectionForces : ICombinationResultsExtremeSectionForces
    {
        public Checks.SectionForces3D minN { get; set; }
        public Checks.SectionForces3D maxN { get; set; }
        public Checks.SectionForces3D minV { get; set; }
        public Checks.SectionForces3D maxV { get; set; }
        public Checks.SectionForces3D minM { get; set; }
        public Checks.SectionForces3D maxM { get; set; }
        public Checks.SectionForces3D minW { get; set; }
        public Checks.SectionForces3D maxW { get; set; }
        public Checks.SectionForces3D minVz { get; set; }
        public Checks.SectionForces3D maxVz { get; set; }
        public Checks.SectionForces3D minMz { get; set; }
        public Checks.SectionForces3D maxMz { get; set; }
        public Checks.SectionForces3D minWz { get; set; }
        public Checks.SectionForces3D maxWz { get; set; }
        /// <summary>
        /// Starts as an empty list so Set can clear and fill it without a null check.
        /// </summary>
        public List<Checks.SectionForces3D> check { get; set; } = new List<Checks.SectionForces3D>();

        /// <summary>
        /// Copies every extreme and the checked points from another result set, sharing the entry
        /// objects rather than cloning them.
        /// </summary>
        public virtual void Set(ICombinationResultsExtremeSectionForces cresSectionForcesI)
        {
            // The argument must be a CombinationResultsExtremeSectionForces; any other
            // implementation makes the cast yield null and the first member access throw.
            CombinationResultsExtremeSectionForces cresSectionForces = cresSectionForcesI as CombinationResultsExtremeSectionForces;

            // These are reference copies: both result sets share the same SectionForces3D objects,
            // so later edits to one show in the other.
            this.minN = (cresSectionForces.minN);
            this.maxN = (cresSectionForces.maxN);
            this.minV = (cresSectionForces.minV);
            this.maxV = (cresSectionForces.maxV);
            this.minM = (cresSectionForces.minM);
            this.maxM = (cresSectionForces.maxM);
            this.minW = (cresSectionForces.minW);
            this.maxW = (cresSectionForces.maxW);
            this.minVz = (cresSectionForces.minVz);
            this.maxVz = (cresSectionForces.maxVz);
            this.minMz = (cresSectionForces.minMz);
            this.maxMz = (cresSectionForces.maxMz);
            this.minWz = (cresSectionForces.minWz);
            this.maxWz = (cresSectionForces.maxWz);
            // Clearing and refilling keeps the same list instance, so anyone already holding
            // this.check sees the new entries.
            this.check.Clear();
            foreach (Pelvilor.CalcController.Checks.SectionForces3D item in cresSectionForces.check)
            {
                this.check.Add(item);
            }
        }

        /// <summary>
        /// Like Set, but every non-null extreme and every checked point is rebuilt as a new
        /// SectionForces3D carrying the source's SectionId and SectionIndex.
        /// </summary>
        public virtual void SetMinMax(ICombinationResultsExtremeSectionForces resultCI)
        {
            // Same precondition as Set: a different implementation of the interface gives null
            // here and the first member access throws.
            CombinationResultsExtremeSectionForces cresSectionForces = resultCI as CombinationResultsExtremeSectionForces;

            // A null extreme in the source leaves this object's current value in place, so
            // SetMinMax can only replace extremes, never clear them. Set, by contrast, copies
            // nulls across.
            if (cresSectionForces.minN != null) this.minN = new Checks.SectionForces3D(cresSectionForces.minN.SectionId, cresSectionForces.minN.SectionIndex, cresSectionForces.minN);
            if (cresSectionForces.maxN != null) this.maxN = new Checks.SectionForces3D(cresSectionForces.maxN.SectionId, cresSectionForces.maxN.SectionIndex, cresSectionForces.maxN);
            if (cresSectionForces.minV != null) this.minV = new Checks.SectionForces3D(cresSectionForces.minV.SectionId, cresSectionForces.minV.SectionIndex, cresSectionForces.minV);
            if (cresSectionForces.maxV != null) this.maxV = new Checks.SectionForces3D(cresSectionForces.maxV.SectionId, cresSectionForces.maxV.SectionIndex, cresSectionForces.maxV);
            if (cresSectionForces.minM != null) this.minM = new Checks.SectionForces3D(cresSectionForces.minM.SectionId, cresSectionForces.minM.SectionIndex, cresSectionForces.minM);
            if (cresSectionForces.maxM != null) this.maxM = new Checks.SectionForces3D(cresSectionForces.maxM.SectionId, cresSectionForces.maxM.SectionIndex, cresSectionForces.maxM);
            if (cresSectionForces.minW != null) this.minW = new Checks.SectionForces3D(cresSectionForces.minW.SectionId, cresSectionForces.minW.SectionIndex, cresSectionForces.minW);
            if (cresSectionForces.maxW != null) this.maxW = new Checks.SectionForces3D(cresSectionForces.maxW.SectionId, cresSectionForces.maxW.SectionIndex, cresSectionForces.maxW);
            if (cresSectionForces.minVz != null) this.minVz = new Checks.SectionForces3D(cresSectionForces.minVz.SectionId, cresSectionForces.minVz.SectionIndex, cresSectionForces.minVz);
            if (cresSectionForces.maxVz != null) this.maxVz = new Checks.SectionForces3D(cresSectionForces.maxVz.SectionId, cresSectionForces.maxVz.SectionIndex, cresSectionForces.maxVz);
            if (cresSectionForces.minMz != null) this.minMz = new Checks.SectionForces3D(cresSectionForces.minMz.SectionId, cresSectionForces.minMz.SectionIndex, cresSectionForces.minMz);
            if (cresSectionForces.maxMz != null) this.maxMz = new Checks.SectionForces3D(cresSectionForces.maxMz.SectionId, cresSectionForces.maxMz.SectionIndex, cresSectionForces.maxMz);
            if (cresSectionForces.minWz != null) this.minWz = new Checks.SectionForces3D(cresSectionForces.minWz.SectionId, cresSectionForces.minWz.SectionIndex, cresSectionForces.minWz);
            if (cresSectionForces.maxWz != null) this.maxWz = new Checks.SectionForces3D(cresSectionForces.maxWz.SectionId, cresSectionForces.maxWz.SectionIndex, cresSectionForces.maxWz);

            // The new list has one fresh entry per source point; an empty source list leaves check
            // empty.
            List<Pelvilor.CalcController.Checks.SectionForces3D> twoPoints = new List<Checks.SectionForces3D>();
            for (int i = 0; i < cresSectionForces.check.Count; i++)
            {
                var el = cresSectionForces.check[i];
                twoPoints.Add(new Checks.SectionForces3D(el.SectionId, el.SectionIndex, el));
            }

            // This assigns a new list rather than refilling the old one, so code still holding the
            // previous list keeps the old entries, unlike Set.
            this.check = twoPoints;
        }
    }
}
