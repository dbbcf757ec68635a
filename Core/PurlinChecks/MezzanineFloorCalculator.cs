using Pelvilor.DataModel.MezzanineFloors;

namespace PurlinChecks
{
    /// <summary>
    /// The girder's lateral-torsional buckling parameters: those of a floor beam with the girder's
    /// checked conditions, the end-moment ratio ψ of the checked segment, and the ψ-dependent
    /// factors of <see cref="GetLateralFactors"/>.
    /// </summary>
    internal partial class MezzanineFloorCalculator
    {
        internal static ProfileCheckCalculator3.CheckParameters CreateGirderCheckParameters(MezzanineFloorsData data, bool twoBeams, bool distortion, double momentOfInertia,
            double supportWebStiffCond, int restraintCount, bool canChangeBucklingLength, bool hasPointLoads, double momentRatio)
        {
            var parameters = CreateCheckParameters(data, twoBeams, distortion, momentOfInertia, supportWebStiffCond, restraintCount,
                Pelvilor.DataModel.MezzanineFloorModule.FLOOR_STRUCTURE, canChangeBucklingLength, hasPointLoads, GetLateralFactors);
            parameters.CheckedConditions = data.CheckedConditionsGirder;
            parameters.MomentRatio = momentRatio;
            parameters.SpanRatio = momentRatio;
            return parameters;
        }
    }
}
