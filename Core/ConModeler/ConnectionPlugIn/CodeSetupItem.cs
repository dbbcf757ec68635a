using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A connection code setup, a library item whose values (LibItemData) the checks and the report
    /// read by id. Each reader gives the code's default where the data holds no value for its id.
    /// The ids share one key space with the codes' own ids (CodeSetupItemAISC's from 1000).
    /// </summary>
    public abstract class CodeSetupItem
    {
        protected CodeSetupItem(IUnitsProvider units)
        {
            Units = units;
        }

        protected IUnitsProvider Units { get; }

        protected enum CodeSetupId
        {
            Version = 1,
            WSname,
            Anonymity,
            GammaM0,
            GammaM1,
            GammaM2,
            GammaM3,
            GammaC,
            GammaInst,
            AlphaCC
        }

        protected enum CodeSetupIdAlfa
        {
            CheckGroup = 100,
            PlasticStrain,
            WarnPlasticStrain,
            WarnCheckLevel,
            OptimalCheckLevel,
            LimitDeformation,
            LimitDeformationCheck,
            AnalysisGNL,
            CheckDetailing,
            DistanceDiameterBetween,
            DistanceDiameterEdge,
            DistanceDiameterBetweenAISC,
            DistanceDiameterEdgeAISC,
            DistanceDiameterBetweenBP,
            FrictionCoeff,
            FrictionCoefficientPbolt,
            StiffnessFrameBraced,
            StiffnessEvaluation,
            CrackedConcrete,
            ConeBreakoutType,
            BaseMetalCapacity,
            DeformationBoltHole,
            DevelopedFillers,
            AutoWeldEvaluation,
            EffectiveAreaStressCoeffAISC,
            ConcreteBlock,
            AnchorLenStiffId,
            AnchorLenStiffDefault = 8,
            PointForcesToCenterOfBeam = 127
        }

        /// <summary>
        /// Whether the members' local deformation is checked.
        /// </summary>
        public bool LimitDeformationCheck(LibItemData libData) => ReadBool(libData, (int)CodeSetupIdAlfa.LimitDeformationCheck, false);

        /// <summary>
        /// The limit of a member's local deformation (a share of its section's size).
        /// </summary>
        public double LimitDeformation(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.LimitDeformation, 0.03);

        public double PlasticStrain(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.PlasticStrain, 0.05);

        /// <summary>
        /// Whether the analysis takes the geometrical nonlinearity in.
        /// </summary>
        public bool AnalysisGNL(LibItemData libData) => ReadBool(libData, (int)CodeSetupIdAlfa.AnalysisGNL, true);

        public bool CheckDetailing(LibItemData libData) => ReadBool(libData, (int)CodeSetupIdAlfa.CheckDetailing, false);

        /// <summary>
        /// The least distance between bolts, in bolt diameters.
        /// </summary>
        public double DistanceDiameterBetween(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.DistanceDiameterBetween, 2.2);

        /// <summary>
        /// The least distance of a bolt from a plate's edge, in bolt diameters.
        /// </summary>
        public double DistanceDiameterEdge(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.DistanceDiameterEdge, 1.2);

        /// <summary>
        /// The friction coefficient between a base plate and its concrete block.
        /// </summary>
        public double FrictionCoeff(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.FrictionCoeff, 0.2);

        /// <summary>
        /// The slip factor of preloaded bolts' friction surfaces.
        /// </summary>
        public double FrictionCoefficientPbolt(LibItemData libData) => ReadDouble(libData, (int)CodeSetupIdAlfa.FrictionCoefficientPbolt, 0.3);

        /// <summary>
        /// Whether the frame is braced (the stiffness classification's limits).
        /// </summary>
        public bool StiffnessFrameBraced(LibItemData libData) => ReadBool(libData, (int)CodeSetupIdAlfa.StiffnessFrameBraced, false);

        public bool CrackedConcrete(LibItemData libData) => ReadBool(libData, (int)CodeSetupIdAlfa.CrackedConcrete, true);

        public bool BaseMetalCapacity(LibItemData libData) => ReadBool(libData, (int)CodeSetupIdAlfa.BaseMetalCapacity, false);

        /// <summary>
        /// The anchors' cone breakout check applied, by its name.
        /// </summary>
        public string ApplyConeBreakoutCheck(LibItemData libData)
        {
            return libData.ContainsId((int)CodeSetupIdAlfa.ConeBreakoutType) ? libData.ReadEnum((int)CodeSetupIdAlfa.ConeBreakoutType) : PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.NoCheck.ToString();
        }

        protected static double ReadDouble(LibItemData libData, int id, double defaultValue)
        {
            return libData != null && libData.ContainsId(id) ? libData.ReadDouble(id) : defaultValue;
        }

        protected static bool ReadBool(LibItemData libData, int id, bool defaultValue)
        {
            return libData != null && libData.ContainsId(id) ? libData.ReadBool(id) : defaultValue;
        }

        protected static T ReadEnum<T>(LibItemData libData, int id, T defaultValue) where T : struct
        {
            return libData != null && libData.ContainsId(id) ? libData.ReadEnum<T>(id) : defaultValue;
        }
    }
}
