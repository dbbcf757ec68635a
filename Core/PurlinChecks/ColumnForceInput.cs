using System.Collections.Generic;
using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// One load state of a beam check (ordinary, drift or accidental snow): its section forces, the
    /// design line load, and the gravity and uplift loads the forces were built from.
    /// </summary>
    internal sealed class ColumnForceInput
    {
        public IList<SectionForces3D> Forces { get; set; }

        public bool IsDrift { get; set; }

        public double Load { get; set; }

        public double GravityLoad { get; set; }

        public double UpliftLoad { get; set; }
    }
}
