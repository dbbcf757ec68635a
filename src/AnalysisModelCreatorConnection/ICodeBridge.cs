/*
 * Declares the code-dependent values an analysis-model builder can request: bolt and anchor
 * resistances, preload and friction factors, weld limits and types, material strengths and safety
 * factors, and seismic and hardening coefficients. Each implementation supplies its own values;
 * the interface holds no state and imposes no call order.
 */
using AnalysisModel;
using CI.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;

namespace AnalysisModelCreatorConnection;

public interface ICodeBridge
    {
        double BoltShearResistance(bool shearPlaneThread, BoltData boltData);
        double AnchorShearResistance(BoltData boltData, IConnector connector, IOpenAnchorGrid anchorGrid);
        double GetInteractionCoeff();
        double BoltPreloadForce(BoltData boltData, double frictionCoeff);
        double BoltTensionResistance(BoltData boltData, IOpenAnchorGrid anchorGrid, IConnector connector);
        /// <summary>
        /// Both factors come back through out parameters, so an implementation must assign both on
        /// every path.
        /// </summary>
        void GetFrictionFactors(out double alpha, out double gamma);
        double WsMax(IWeld weld, double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu);
        double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz);
        double HssFyReduction(IMatSteel mat, double thick);
        double HorizontalTyingCoeffMu();
        double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue);
        double ConcreteFc(IMatConcrete matConcrete);
        double WeldSigmaLimit(IWeldData weldData);
        double HardeningCoefficient(double defValue);
        /// <summary>
        /// Receives an incoming preload factor with the bolt data and friction coefficient, so an
        /// implementation can adjust the caller's value or return it unchanged.
        /// </summary>
        double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff);
        double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff);
        IMaterial GetCriticalMaterial(IWeld wld);
        double MrdAnchor(double connectorDiameterReducedByThread, IConnector connector);
        int Wtype(IWeld weld);
        double WtypeC1(IWeldData weldData);
        double WtypeC2(IWeldData weldData);
        int Mtype();
        double WeldClwFactor();
        double SizeFactorCoeff(double sizeFactor);
        double GetDesignYieldStrength(IMatSteel material, double plateThickness);
        double GetMaterialSafetyFactorForYieldStrength(IMatSteel material, double plateThickness);
        void UpdateFrictionData(IPBush20 pbush, IMeshSetup meshSetup);
    }
