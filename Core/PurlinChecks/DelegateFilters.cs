using System;
using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// The filters and selectors that ElongationCalculator hands to Where and Max over the section
    /// forces: end bay or not, lap section or not, and the magnitude of the moment (My, Mz in 3D).
    /// </summary>
    internal sealed class DelegateFilters
    {
        public static readonly DelegateFilters Instance = new DelegateFilters();

        public bool IsEndBayForce(SectionForces s) => s.IsEndBay;
        public bool IsEndBayNotLapForce(SectionForces s) => s.IsEndBay && !s.IsLapSection;
        public bool IsNotEndBayForce(SectionForces s) => !s.IsEndBay;
        public bool IsNotEndBayAndLapForce(SectionForces s) => !s.IsEndBay && s.IsLapSection;
        public bool IsEndBayForceCheck(SectionForces s) => s.IsEndBay;
        public bool IsNotEndBayForceCheck(SectionForces s) => !s.IsEndBay;
        public double AbsMomentOfForce(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentOfEndBayForce(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentOfNonEndBayForce(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentOfLapForce(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentOfEndBayCheck(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentOfLapCheck(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentOfNotEndBayCheck(SectionForces s) => Math.Abs(s.M);

        public bool IsEndBayForce3D(SectionForces3D s) => s.IsEndBay;
        public bool IsEndBayForce3DCheck(SectionForces3D s) => s.IsEndBay;
        public bool IsEndBayNotLapForce3D(SectionForces3D s) => s.IsEndBay && !s.IsLapSection;
        public bool IsNotEndBayForce3D(SectionForces3D s) => !s.IsEndBay;
        public bool IsNotEndBayForce3DCheck(SectionForces3D s) => !s.IsEndBay;
        public bool IsNotEndBayAndLapForce3D(SectionForces3D s) => !s.IsEndBay && s.IsLapSection;
        public double AbsMyOfEndBayForce3D(SectionForces3D s) => Math.Abs(s.My);
        public double AbsMyOfForce3D(SectionForces3D s) => Math.Abs(s.My);
        public double AbsMyOfNotEndBayForce3D(SectionForces3D s) => Math.Abs(s.My);
        public double AbsMyOfLapForce3D(SectionForces3D s) => Math.Abs(s.My);
        public double AbsMyOfLapForce3DCheck(SectionForces3D s) => Math.Abs(s.My);
        public double AbsMzOfEndBayForce3D(SectionForces3D s) => Math.Abs(s.Mz);
        public double AbsMzOfNotEndBayForce3D(SectionForces3D s) => Math.Abs(s.Mz);
        public double AbsMzOfLapForce3D(SectionForces3D s) => Math.Abs(s.Mz);
    }
}
