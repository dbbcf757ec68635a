namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// A code's design resistances of a connection's bolts, welds, the concrete under its base plates
    /// and its base plates' friction, and its detailing limits, that the check dispatch sets each
    /// case's forces against (N, m, Pa).
    /// </summary>
    public interface ICalculator
    {
        /// <summary>The partial factor of the bolts' and welds' resistances.</summary>
        double GammaM2 { get; }

        double BoltTensionResistance(BoltData boltData);

        double BoltShearResistance(BoltData boltData);

        double BoltPunchingResistance(double plateFu, double th, double dm);

        double BoltBearingResistance(BearingData bearingData);

        double InteractionTensionShear(double fved, double fvrd, double fted, double ftrd);

        double WeldCorrelationFactor(double fu);

        double WeldEquivalentStressResistance(double fu);

        double WeldPerpendicularStressResistance(double fu);

        double ConcreteJointCoefficient();

        double ConcreteConcentrationFactor(double contactArea, double supportingArea);

        double ConcreteBearingStrength(double fck, double kj);

        double BasePlateFrictionResistance(double compression);

        bool BoltDistancesSatisfied(double d0, double e1, double e2, double p1, double p2);

        bool WeldDimensionsSatisfied(double throat, double length);
    }
}
