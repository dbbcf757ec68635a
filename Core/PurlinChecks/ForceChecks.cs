using System;
using Pelvilor.CalcController.Checks;

namespace PurlinChecks
{
    /// <summary>
    /// The filters and selectors that PurlinCheck hands to Where, Select, Max and FirstOrDefault over the
    /// section forces: end bay or not, LTB suppressed by the purlin (SuppressLtb) or by a sandwich panel
    /// (SuppressLtbSP) or not, the moment, and its magnitude.
    /// </summary>
    internal sealed class ForceChecks
    {
        public static readonly ForceChecks Instance = new ForceChecks();

        public bool SelectIsEndBay(SectionForces s) => s.IsEndBay;
        public bool CheckIsEndBay(SectionForces s) => s.IsEndBay;
        public bool SelectIsEndBayB(SectionForces s) => s.IsEndBay;
        public bool CheckIsEndBayB(SectionForces s) => s.IsEndBay;
        public bool CheckIsEndBayC(SectionForces s) => s.IsEndBay;
        public bool IsEndBayFlag(SectionForces s) => s.IsEndBay;
        public bool IsEndBayMatch(SectionForces s) => s.IsEndBay;
        public bool IsEndBayProbe(SectionForces s) => s.IsEndBay;
        public bool IsNotEndBay(SectionForces s) => !s.IsEndBay;
        public bool IsNotEndBayB(SectionForces s) => !s.IsEndBay;
        public bool NotEndBay(SectionForces s) => !s.IsEndBay;
        public bool NotEndBayFlag(SectionForces s) => !s.IsEndBay;
        public bool NotEndBayCheck(SectionForces s) => !s.IsEndBay;
        public bool NotEndBayFree(SectionForces s) => !s.IsEndBay;
        public bool IsEndBayWithoutLtbSp(SectionForces s) => s.IsEndBay && s.SuppressLtbSP;
        public bool LtbSpEnabledInEndBay(SectionForces s) => s.IsEndBay && !s.SuppressLtbSP;
        public bool SuppressLtbInEndBay(SectionForces s) => s.IsEndBay && s.SuppressLtb;
        public bool LtbEnabledInEndBay(SectionForces s) => s.IsEndBay && !s.SuppressLtb;
        public bool NonEndBayLtbSpSuppressed(SectionForces s) => !s.IsEndBay && s.SuppressLtbSP;
        public bool NonEndBayLtbSpActive(SectionForces s) => !s.IsEndBay && !s.SuppressLtbSP;
        public bool NonEndBayLtbSuppressed(SectionForces s) => !s.IsEndBay && s.SuppressLtb;
        public bool NonEndBayLtbActive(SectionForces s) => !s.IsEndBay && !s.SuppressLtb;
        public bool EndBayLtbSpSuppressed(SectionForces s) => s.IsEndBay && s.SuppressLtbSP;
        public bool EndBayLtbSpActive(SectionForces s) => s.IsEndBay && !s.SuppressLtbSP;
        public bool EndBayLtbSuppressed(SectionForces s) => s.IsEndBay && s.SuppressLtb;
        public bool EndBayLtbActive(SectionForces s) => s.IsEndBay && !s.SuppressLtb;
        public bool NonEndLtbSpSuppressed(SectionForces s) => !s.IsEndBay && s.SuppressLtbSP;
        public bool NonEndLtbSpActive(SectionForces s) => !s.IsEndBay && !s.SuppressLtbSP;
        public bool NonEndLtbSuppressed(SectionForces s) => !s.IsEndBay && s.SuppressLtb;
        public bool NonEndLtbActive(SectionForces s) => !s.IsEndBay && !s.SuppressLtb;
        public double SelectMoment(SectionForces s) => s.M;
        public double AbsMoment(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentB(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentC(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentD(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentSection(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentCheck(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentCase(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentRun(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentStep(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentPoint(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentBay(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentSpan(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentLoad(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentGroup(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentState(SectionForces s) => Math.Abs(s.M);
        public double AbsMomentUnit(SectionForces s) => Math.Abs(s.M);

        public bool EndBayFlag3D(SectionForces3D s) => s.IsEndBay;
        public bool EndBayCheck3D(SectionForces3D s) => s.IsEndBay;
        public bool EndBayProbe3D(SectionForces3D s) => s.IsEndBay;
        public bool EndBayMatch3D(SectionForces3D s) => s.IsEndBay;
        public bool EndBayTest3D(SectionForces3D s) => s.IsEndBay;
        public bool EndBayGate3D(SectionForces3D s) => s.IsEndBay;
        public bool NotEndBay3DGate(SectionForces3D s) => !s.IsEndBay;
        public bool NotEndBay3DCheck(SectionForces3D s) => !s.IsEndBay;
        public bool NotEndBay3DFlag(SectionForces3D s) => !s.IsEndBay;
        public bool NotEndBay3DProbe(SectionForces3D s) => !s.IsEndBay;
        public bool NotEndBay3DMatch(SectionForces3D s) => !s.IsEndBay;
        public bool NotEndBay3DTest(SectionForces3D s) => !s.IsEndBay;
        public double MyOfForce(SectionForces3D s) => s.My;
        public double MyOfMoment(SectionForces3D s) => s.My;
        public double MyOfShear(SectionForces3D s) => s.My;
        public double MyOfAxial(SectionForces3D s) => s.My;
        public double MzOfForce(SectionForces3D s) => s.Mz;
        public double MzOfMoment(SectionForces3D s) => s.Mz;
        public double MzOfShear(SectionForces3D s) => s.Mz;
        public double MzOfAxial(SectionForces3D s) => s.Mz;

        public double AbsoluteValue(double value) => Math.Abs(value);
        public double AbsOfForce(double value) => Math.Abs(value);
        public double AbsOfMoment(double value) => Math.Abs(value);
        public double AbsOfShear(double value) => Math.Abs(value);
        public double AbsOfAxial(double value) => Math.Abs(value);
        public double AbsOfTorsion(double value) => Math.Abs(value);
        public double AbsOfDeflection(double value) => Math.Abs(value);
        public double AbsOfReaction(double value) => Math.Abs(value);
        public double AbsOfStress(double value) => Math.Abs(value);
    }
}
