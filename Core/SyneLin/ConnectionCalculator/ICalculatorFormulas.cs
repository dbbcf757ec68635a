using ConModeler.ConnectionPlugIn;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// Writes the values of a code's formulas into a check's results, for its report.
    /// </summary>
    public interface ICalculatorFormulas
    {
        void SetFormulasBoltTensionShear(BoltCheckResData boltCheckResData, BoltData boltData);

        void SetFormulasDataPunching(BoltCheckResData boltCheckResData, double plateFu, double th, double dm);

        void SetFormulasDataBearing(BoltCheckResData boltCheckResData, BearingData bearingData);

        void SetFormulaDataFriction(BoltCheckResData boltCheckResData, double fpc, double gammM3, bool slottedHole, double ny);

        void SetFormulaDataAnchor(BoltCheckResData boltCheckResData, AnchorCalculation anchorCalculation);

        void SetFormulaDataAnchorShear(BoltCheckResData boltCheckResDataTemp, double vrk, double k, double fu, double ass, double gammaMsShear);

        void SetFormulaDataAnchorShearArm(BoltCheckResData boltCheckResDataTemp, double vrk, double alfaM, double mrks, double leverArm, double gammaMsShear);

        void SetFormulasWelds(WeldCheckResData weldResData);

        void SetGamma(BoltCheckResData boltCheckResDataTemp, double gammaInst, double gammac);

        void SetAnchorInteraction(BoltCheckResData boltCheckResDataTemp, double betaN, double betaV, double alfa);

        void SetFormulaDataConcreteEdgeFailure(BoltCheckResData boltCheckResDataTemp, double v0rkc, double acv, double a0cv, double psisv, double psihv, double psievc, double psiav, double dnom, double length, double c);

        void SetFormulaDataConcretePryOutfailure(BoltCheckResData boltCheckResDataTemp, double vrkcp, double k, double nrkc_cp);

        void InteractionTensionShear(BoltCheckResData boltCheckResDataTemp, double fved, double fvrd, double fted, double ftrd, BoltData boltData);
    }
}
