using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CI.Common.UnitConverters;
using ConModeler.SetupItems;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.WsLib;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A connection code setup, a library item whose values (LibItemData) the checks and the report
    /// read by id. Each reader gives the code's default where the data holds no value for its id.
    /// The ids share one key space with the codes' own ids (CodeSetupItemAISC's from 1000).
    /// The items common to the codes (the partial factors, the analysis and the weld evaluation) are
    /// defined, validated and copied to and from the open model's and the analysis' setups here; a
    /// code's item adds its own around them.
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

        /// <summary>The weld evaluations offered, with their names.</summary>
        public static IReadOnlyList<SetupItemValue<WeldEvaluation>> WeldEvaluationMethod { get; } = SetupItemValue<WeldEvaluation>.All();

        /// <summary>The anchors' cone breakout checks offered, with their names.</summary>
        public static IReadOnlyList<SetupItemValue<ConeBreakoutCheckType>> ConeBreakoutCheckTypeMethod { get; } = SetupItemValue<ConeBreakoutCheckType>.All();

        protected virtual string CheckDetailingToolTip() => string.Empty;

        public virtual void CreateMyDefine(LibItemDefine def)
        {
            CreateCommonDefine(def);
            CreateCommonDefineModel(def);
        }

        /// <summary>The common checks; a failed one gives its message and false.</summary>
        public virtual bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
        {
            try
            {
                MyValidateCommon(initialize, data, ret);
                MyValidateCommonValues(initialize, data, ret);
            }
            catch (Exception err)
            {
                ret.Message = err.Message;
                return false;
            }

            return true;
        }

        public virtual void ToIOM(LibItemData libItemData, ConnectionSetup connectionSetup) => ToIOMCommon(connectionSetup, libItemData);

        public virtual void FromIOM(LibItemData libData, ConnectionSetup codeSetup) => FromIOMCommon(codeSetup, libData);

        public virtual void FromSM(LibItemData libData, IConnectionSetup codeSetup, string wsAppName)
        {
            libData.WriteString((int)CodeSetupId.WSname, wsAppName);
            FromSMCommon(codeSetup, libData);
        }

        public virtual void ToSM(IConnectionSetup codeSetup, LibItemData libData) => ToSMCommon(codeSetup, libData);

        /// <summary>The version, the partial factors, the detailing check and the anchors' cone breakout check.</summary>
        protected void CreateCommonDefine(LibItemDefine def)
        {
            def.AddInt((int)CodeSetupId.Version, "Version", string.Empty, 1);
            def.AddBool((int)CodeSetupId.Anonymity, "Anonymity", string.Empty, false);
            def.AddDouble((int)CodeSetupId.GammaM0, "GammaM0", string.Empty, 1.0, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupId.GammaM1, "GammaM1", string.Empty, 1.0, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupId.GammaM2, "GammaM2", string.Empty, 1.25, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupId.GammaM3, "GammaM3", string.Empty, 1.25, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupId.GammaC, "GammaC", string.Empty, 1.5, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupId.GammaInst, "GammaInst", string.Empty, 1.2, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupId.AlphaCC, "AlphaCC", Resources.AlphaCCTT, 1.0, TypeUnit.Unknown);
            def.AddBool((int)CodeSetupIdAlfa.CheckDetailing, Resources.CheckDetailing, CheckDetailingToolTip(), true);
            def.AddEnum((int)CodeSetupIdAlfa.ConeBreakoutType, "ConeBreakoutType", string.Empty, ConeBreakoutCheckType.NoCheck, ConeBreakoutCheckTypeMethod);
        }

        /// <summary>The analysis' items: its nonlinearity, the local deformation's check and the weld evaluation.</summary>
        protected void CreateCommonDefineModel(LibItemDefine def)
        {
            def.AddBool((int)CodeSetupIdAlfa.AnalysisGNL, Resources.AnalysisGNL, Resources.AnalysisGNLTT, true);
            def.AddBool((int)CodeSetupIdAlfa.LimitDeformationCheck, Resources.LimitDeformationCheck, string.Empty, false);
            def.AddEnum((int)CodeSetupIdAlfa.AutoWeldEvaluation, "WeldEvaluation", string.Empty, WeldEvaluation.ConMemberCriticalComponent, WeldEvaluationMethod);
            def.AddBool((int)CodeSetupIdAlfa.StiffnessEvaluation, "StiffnessEvaluation", string.Empty, false);
            def.AddBool((int)CodeSetupIdAlfa.PointForcesToCenterOfBeam, "PointForcesToCenterOfBeam", string.Empty, false);
        }

        /// <summary>The deformation's limit is shown only where it is checked.</summary>
        protected void MyValidateCommon(bool initialize, LibItemData data, ValidateResult ret)
        {
            ret.UnVisibility[(int)CodeSetupIdAlfa.LimitDeformation] = !LimitDeformationCheck(data);
        }

        /// <summary>The partial factors that the data holds are positive.</summary>
        protected void MyValidateCommonValues(bool initialize, LibItemData data, ValidateResult ret)
        {
            foreach (CodeSetupId id in new[] { CodeSetupId.GammaM0, CodeSetupId.GammaM1, CodeSetupId.GammaM2, CodeSetupId.GammaM3, CodeSetupId.GammaC, CodeSetupId.GammaInst, CodeSetupId.AlphaCC })
            {
                if (data.ContainsId((int)id) && data.ReadDouble((int)id) <= 0.0)
                {
                    throw new Exception(string.Format(Resources.NegativeValue, id));
                }
            }
        }

        /// <summary>Refuses a value outside [min, max], naming it and the bounds (shown through the converter, if one).</summary>
        protected void ValidateInterval(double value, double min, double max, string name, UnitConverterBase converter = null)
        {
            if (value < min || value > max)
            {
                Func<double, object> show = v => converter == null ? v.ToString(CultureInfo.CurrentCulture) : converter.Convert(v, typeof(string), null, CultureInfo.CurrentCulture);
                throw new Exception(string.Format("{0}: {1} <{2}; {3}>", name, show(value), show(min), show(max)));
            }
        }

        /// <summary>
        /// The cone breakout check was stored as a yes or no before it had its kinds: a yes becomes
        /// the check of the biggest cone, a no none.
        /// </summary>
        protected void ConvertConeBreakoutCheckType(LibItemData libData)
        {
            int id = (int)CodeSetupIdAlfa.ConeBreakoutType;
            if (libData.FindData(id)?.Type == nameof(BoolParam))
            {
                var kind = libData.ReadBool(id) ? ConeBreakoutCheckType.Biggest : ConeBreakoutCheckType.NoCheck;
                libData.Data[id] = new DataWrapper<StringParam>(id, new StringParam { Value = kind.ToString() }).Data;
            }
        }

        protected void ToIOMCommon(ConnectionSetup setup, LibItemData data)
        {
            setup.GammaM0 = ReadDouble(data, (int)CodeSetupId.GammaM0, setup.GammaM0);
            setup.GammaM1 = ReadDouble(data, (int)CodeSetupId.GammaM1, setup.GammaM1);
            setup.GammaM2 = ReadDouble(data, (int)CodeSetupId.GammaM2, setup.GammaM2);
            setup.GammaC = ReadDouble(data, (int)CodeSetupId.GammaC, setup.GammaC);
            setup.AnalysisGNL = ReadBool(data, (int)CodeSetupIdAlfa.AnalysisGNL, setup.AnalysisGNL);
            setup.LimitDeformationCheck = ReadBool(data, (int)CodeSetupIdAlfa.LimitDeformationCheck, setup.LimitDeformationCheck);
            setup.LimitDeformation = ReadDouble(data, (int)CodeSetupIdAlfa.LimitDeformation, setup.LimitDeformation);
            setup.PlasticStrainLimit = ReadDouble(data, (int)CodeSetupIdAlfa.PlasticStrain, setup.PlasticStrainLimit);
            setup.WarnPlasticStrain = ReadDouble(data, (int)CodeSetupIdAlfa.WarnPlasticStrain, setup.WarnPlasticStrain);
            setup.WarnCheckLevel = ReadDouble(data, (int)CodeSetupIdAlfa.WarnCheckLevel, setup.WarnCheckLevel);
            setup.OptimalCheckLevel = ReadDouble(data, (int)CodeSetupIdAlfa.OptimalCheckLevel, setup.OptimalCheckLevel);
            setup.WeldEvaluationData = ReadEnum(data, (int)CodeSetupIdAlfa.AutoWeldEvaluation, setup.WeldEvaluationData);
        }

        protected void FromIOMCommon(ConnectionSetup setup, LibItemData data)
        {
            data.WriteDouble((int)CodeSetupId.GammaM0, setup.GammaM0);
            data.WriteDouble((int)CodeSetupId.GammaM1, setup.GammaM1);
            data.WriteDouble((int)CodeSetupId.GammaM2, setup.GammaM2);
            data.WriteDouble((int)CodeSetupId.GammaM3, setup.GammaM3);
            data.WriteDouble((int)CodeSetupId.GammaC, setup.GammaC);
            data.WriteDouble((int)CodeSetupId.GammaInst, setup.GammaInst);
            data.WriteDouble((int)CodeSetupId.AlphaCC, setup.AlphaCC);
            data.WriteBool((int)CodeSetupIdAlfa.AnalysisGNL, setup.AnalysisGNL);
            data.WriteBool((int)CodeSetupIdAlfa.LimitDeformationCheck, setup.LimitDeformationCheck);
            data.WriteDouble((int)CodeSetupIdAlfa.LimitDeformation, setup.LimitDeformation);
            data.WriteDouble((int)CodeSetupIdAlfa.PlasticStrain, setup.PlasticStrainLimit);
            data.WriteDouble((int)CodeSetupIdAlfa.WarnPlasticStrain, setup.WarnPlasticStrain);
            data.WriteDouble((int)CodeSetupIdAlfa.WarnCheckLevel, setup.WarnCheckLevel);
            data.WriteDouble((int)CodeSetupIdAlfa.OptimalCheckLevel, setup.OptimalCheckLevel);
            data.WriteEnum((int)CodeSetupIdAlfa.AutoWeldEvaluation, setup.WeldEvaluationData);
        }

        protected void FromSMCommon(IConnectionSetup setup, LibItemData data)
        {
            data.WriteDouble((int)CodeSetupId.GammaM0, setup.GammaM0);
            data.WriteDouble((int)CodeSetupId.GammaM1, setup.GammaM1);
            data.WriteDouble((int)CodeSetupId.GammaM2, setup.GammaM2);
            data.WriteDouble((int)CodeSetupId.GammaM3, setup.GammaM3);
            data.WriteDouble((int)CodeSetupId.GammaC, setup.GammaC);
            data.WriteDouble((int)CodeSetupId.GammaInst, setup.GammaInst);
            data.WriteDouble((int)CodeSetupId.AlphaCC, setup.AlphaCC);
            data.WriteBool((int)CodeSetupIdAlfa.AnalysisGNL, setup.AnalysisGNL);
            data.WriteBool((int)CodeSetupIdAlfa.LimitDeformationCheck, setup.LimitDeformationCheck);
            data.WriteDouble((int)CodeSetupIdAlfa.LimitDeformation, setup.LimitDeformation);
            data.WriteDouble((int)CodeSetupIdAlfa.PlasticStrain, setup.PlasticStrainLimit);
            data.WriteDouble((int)CodeSetupIdAlfa.WarnPlasticStrain, setup.WarnPlasticStrain);
            data.WriteDouble((int)CodeSetupIdAlfa.WarnCheckLevel, setup.WarnCheckLevel);
            data.WriteDouble((int)CodeSetupIdAlfa.OptimalCheckLevel, setup.OptimalCheckLevel);
            data.WriteEnum((int)CodeSetupIdAlfa.AutoWeldEvaluation, setup.WeldEvaluationData);
        }

        protected void ToSMCommon(IConnectionSetup setup, LibItemData data)
        {
            setup.GammaM0 = ReadDouble(data, (int)CodeSetupId.GammaM0, setup.GammaM0);
            setup.GammaM1 = ReadDouble(data, (int)CodeSetupId.GammaM1, setup.GammaM1);
            setup.GammaM2 = ReadDouble(data, (int)CodeSetupId.GammaM2, setup.GammaM2);
            setup.GammaM3 = ReadDouble(data, (int)CodeSetupId.GammaM3, setup.GammaM3);
            setup.GammaC = ReadDouble(data, (int)CodeSetupId.GammaC, setup.GammaC);
            setup.GammaInst = ReadDouble(data, (int)CodeSetupId.GammaInst, setup.GammaInst);
            setup.AlphaCC = ReadDouble(data, (int)CodeSetupId.AlphaCC, setup.AlphaCC);
            setup.AnalysisGNL = ReadBool(data, (int)CodeSetupIdAlfa.AnalysisGNL, setup.AnalysisGNL);
            setup.LimitDeformationCheck = ReadBool(data, (int)CodeSetupIdAlfa.LimitDeformationCheck, setup.LimitDeformationCheck);
            setup.LimitDeformation = ReadDouble(data, (int)CodeSetupIdAlfa.LimitDeformation, setup.LimitDeformation);
            setup.PlasticStrainLimit = ReadDouble(data, (int)CodeSetupIdAlfa.PlasticStrain, setup.PlasticStrainLimit);
            setup.WarnPlasticStrain = ReadDouble(data, (int)CodeSetupIdAlfa.WarnPlasticStrain, setup.WarnPlasticStrain);
            setup.WarnCheckLevel = ReadDouble(data, (int)CodeSetupIdAlfa.WarnCheckLevel, setup.WarnCheckLevel);
            setup.OptimalCheckLevel = ReadDouble(data, (int)CodeSetupIdAlfa.OptimalCheckLevel, setup.OptimalCheckLevel);
            setup.WeldEvaluationData = ReadEnum(data, (int)CodeSetupIdAlfa.AutoWeldEvaluation, setup.WeldEvaluationData);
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
