/*
 * Defines the AISC variant of the connection code setup: the ids, labels and default factors of an
 * editable settings item, how a filled-in item is validated, and how its values are copied between
 * the generic LibItemData store and two setup models. CreateMyDefine lays out the entries and
 * MyValidate checks them. ToIOM and FromIOM move values to and from ConnectionSetup and its
 * SteelSetupAISC, and ToSM and FromSM do the same for IConnectionSetup and ISteelSetupAISC. Every
 * entry is addressed by an int id cast from one of three enums, so one id ties definition,
 * validation and conversion together. The small accessors at the end each read one value, most of
 * them with a fixed fallback when the id is absent.
 */
namespace ConModeler.ConnectionPlugIn
{
    using System;
    using System.Linq;

    using CI.Common.UnitConverters;
    using GALVENO.Services.Setup.Steel.American;

    using ConModeler.Properties;
    using ConModeler.SetupItems;

    using SyneLin.Common;
    using SyneLin.OpenModel;
    using SyneLin.WsLib;

    using PrideZa.ConnectionBasicTypes.Data;

    /// <summary>
    /// A fixed GUID gives the type a stable COM identity, so changing it changes how the type is
    /// identified through interop.
    /// </summary>
    [System.Runtime.InteropServices.Guid("64D0B918-C78B-4EF8-82E7-943FAC8026AF")]
    public class CodeSetupItemAISC : CodeSetupItem
    {
        /// <summary> Initializes a new instance of the <see cref="CodeSetupItemAISC"/> class.</summary>
        public CodeSetupItemAISC(IUnitsProvider units)
            : base(units)
        {
        }

        /// <summary>
        /// Supplies the tooltip text for the detailing-check option from the US resource string.
        /// </summary>
        protected override string CheckDetailingToolTip()
        {
          return Resources.CheckDetailingUSTT;
        }

        /// <summary>
        /// Ids of the AISC-only entries. They are cast to int and stored in the same LibItemData as
        /// CodeSetupIdAlfa and CodeSetupId values, so each number must stay distinct from those.
        /// FiOmegaLRFD and FiOmegaASD serve as group headers in CreateMyDefine, and the rest are
        /// numeric entries.
        /// </summary>
        protected enum CodeSetupIdAISC
        {
            FiOmegaLRFD = 1000,
            FiOmegaASD = 1001,
            BoltTensileShear_Fi_LRFD = 1002,
            BoltTensileShear_Omega_ASD = 1003,
            BoltTensileShearCombined_Fi_LRFD = 1004,
            BoltTensileShearCombined_Omega_ASD = 1005,
            BoltBearing_Fi_LRFD = 1006,
            BoltBearing_Omega_ASD = 1007,
            FilletWelds_LRFD = 1008,
            FilletWelds_ASD = 1009,
            MaterialFy_Fi_LRFD = 1010,
            MaterialFy_Omega_ASD = 1011,
            /// <summary>
            /// Unlike the pairs above, the ASD slip id comes before the LRFD one, so code must not
            /// assume that an LRFD id is always its ASD id minus one.
            /// </summary>
            BoltSlipRes_ASD = 1012,
            BoltSlipRes_LRFD = 1013,
            ReductionFactorTension = 1014,
            ReductionFactorShear = 1015,
        }

        /// <summary> Creates the code setup definition.</summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // Entries from the shared base definition are added before the AISC-specific ones, and
            // CreateCommonDefineModel and WSname come at the very end.
            CreateCommonDefine(def);

            // Bolt-hole deformation is defined with a default of true, while the
            // DeformationBoltHole accessor below returns false when the id is missing.
            def.AddBool((int)CodeSetupIdAlfa.DeformationBoltHole, Resources.BoltHoleDeformation, Resources.BoltHoleDeformation_TT, true);

            // The concrete-block header is followed by anchor length stiffness, the effective-area
            // stress coefficient (default 0.1), the friction coefficient (default 0.40) and
            // cracked concrete (default on).
            def.AddGroupe((int)CodeSetupIdAlfa.ConcreteBlock, Resources.ConcreteBlock);
            def.AddInt((int)CodeSetupIdAlfa.AnchorLenStiffId, Resources.AnchorLenStiff, Resources.AnchorLenStiffTT, (int)CodeSetupIdAlfa.AnchorLenStiffDefault);
            def.AddDouble((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC, Resources.EffectiveAreaStressCoeffAISC, Resources.EffectiveAreaStressCoeffAISC_TT, 0.1, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAlfa.FrictionCoeff, Resources.FrictionCoeff, Resources.FrictionCoeffTT, 0.40, TypeUnit.Unknown);
            def.AddBool((int)CodeSetupIdAlfa.CrackedConcrete, Resources.CrackedConcrete, Resources.CrackedConcreteTT, true);

            // LRFD resistance factors follow: 0.75 for bolt tension/shear, combined, bearing and
            // fillet welds, 0.9 for yield and 1.0 for slip resistance. The tension and shear
            // reduction factors 0.7 and 0.65 are added here as well and have no ASD counterpart.
            def.AddGroupe((int)CodeSetupIdAISC.FiOmegaLRFD, Resources.LRFDfactors);
            def.AddDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD, Resources.TensileShearFactor, string.Empty, 0.75, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD, Resources.CombinedTensileShearFactor, string.Empty, 0.75, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD, Resources.BearingFactor, string.Empty, 0.75, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.FilletWelds_LRFD, Resources.FilletWelds, string.Empty, 0.75, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD, Resources.MaterialFyFactorLRFD, Resources.MaterialFyFactorLRFDTT, 0.9, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD, Resources.BoltSlipRes, Resources.BoltSlipRes_LRFDTT, 1.0, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.ReductionFactorTension, Resources.ReductionFactorTension, Resources.ReductionFactorTensionTT, 0.7, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.ReductionFactorShear, Resources.ReductionFactorShear, Resources.ReductionFactorShearTT, 0.65, TypeUnit.Unknown);

            // ASD safety factors follow. Each default equals 1.5 divided by its LRFD counterpart
            // above, for example 1.5/0.75 = 2, 1.5/0.9 ≈ 1.67 and 1.5/1.0 = 1.5, so keep the pairs
            // in step when changing one.
            def.AddGroupe((int)CodeSetupIdAISC.FiOmegaASD, Resources.ASDfactors);
            def.AddDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD, Resources.TensileShearFactor, string.Empty, 2, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD, Resources.CombinedTensileShearFactor, string.Empty, 2, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD, Resources.BearingFactor, string.Empty, 2, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.FilletWelds_ASD, Resources.FilletWelds, string.Empty, 2, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD, Resources.MaterialFyFactor, Resources.MaterialFyFactorAsdTT, 1.67, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD, Resources.BoltSlipRes, Resources.BoltSlipRes_ASDTT, 1.5, TypeUnit.Unknown);

            // MyValidate requires WarnPlasticStrain ≤ PlasticStrain (defaults 0.03 ≤ 0.05) and
            // OptimalCheckLevel ≤ WarnCheckLevel (defaults 0.6 ≤ 0.95), so changing one of these
            // defaults may also mean changing its partner.
            def.AddGroupe((int)CodeSetupIdAlfa.CheckGroup, Resources.CheckGroup);
            def.AddDouble((int)CodeSetupIdAlfa.PlasticStrain, Resources.PlasticStrain, Resources.PlasticStrainTT, 0.05, TypeUnit.Percentage);
            def.AddDouble((int)CodeSetupIdAlfa.LimitDeformation, Resources.LimitDeformation, Resources.LimitDeformationTT, 0.03, TypeUnit.Percentage);
            def.AddDouble((int)CodeSetupIdAlfa.WarnPlasticStrain, Resources.WarnPlasticStrain, Resources.WarnPlasticStrain, 0.03, TypeUnit.Percentage);
            def.AddDouble((int)CodeSetupIdAlfa.WarnCheckLevel, Resources.WarnCheckLevel, Resources.WarnCheckLevel, 0.95, TypeUnit.Percentage);
            def.AddDouble((int)CodeSetupIdAlfa.OptimalCheckLevel, Resources.OptimalCheckLevel, Resources.OptimalCheckLevel, 0.6, TypeUnit.Percentage);

            def.AddBool((int)CodeSetupIdAlfa.StiffnessFrameBraced, Resources.StiffnessFrameBraced, Resources.StiffnessFrameBracedTT, false);
            // The spacing ratios default to 2.66 between bolts, 1.25 to the edge and 4 for
            // DistanceDiameterBetweenBP. The accessors below fall back to 2.2 and 1.2 for the
            // first two when their ids are missing.
            def.AddDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC, Resources.DistanceDiameterBetweenAISC, Resources.DistanceDiameterBetweenAISC_TT, 2.66, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAlfa.DistanceDiameterEdgeAISC, Resources.DistanceDiameterEdgeAISC, Resources.DistanceDiameterEdgeTT, 1.25, TypeUnit.Unknown);
            def.AddDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenBP, Resources.DistanceDiameterBetweenBP, Resources.DistanceDiameterBetweenBP_TT, 4, TypeUnit.Unknown);
            def.AddBool((int)CodeSetupIdAlfa.DevelopedFillers, Resources.DevelopedFillers, Resources.DevelopedFillersTT, false);
            CreateCommonDefineModel(def);
            // WSname is created empty; FromSM later writes the wsAppName argument into it.
            def.AddString((int)CodeSetupId.WSname, "WS name", string.Empty, string.Empty, TypeUnit.Unknown);
        }

        /// <summary> Validates data.</summary>
        public override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
        {
            // Any exception raised inside this block, whether from the helper calls or from the
            // explicit throws below, becomes ret.Message and a false result. Validation therefore
            // stops at the first failure.
            try
            {
                this.MyValidateCommon(initialize, data, ret);
                // These flags are set after MyValidateCommon has run, so for an id that both
                // touch, the value written here is the one that remains.
                ret.UnVisibility[(int)CodeSetupIdAlfa.ConcreteBlock] = false;
                ret.UnVisibility[(int)CodeSetupIdAlfa.FrictionCoeff] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.FiOmegaLRFD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.BoltBearing_Fi_LRFD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.MaterialFy_Fi_LRFD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.FilletWelds_LRFD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.FilletWelds_LRFD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.FiOmegaASD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.BoltBearing_Omega_ASD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.MaterialFy_Omega_ASD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.FilletWelds_ASD] = false;
                ret.UnVisibility[(int)CodeSetupIdAISC.BoltSlipRes_ASD] = false;
                ret.UnVisibility[(int)CodeSetupIdAlfa.CheckDetailing] = false;
                // StiffnessFrameBraced, DistanceDiameterEdgeAISC and DevelopedFillers take true
                // while their neighbours take false, so keep that split when adding ids to this
                // list.
                ret.UnVisibility[(int)CodeSetupIdAlfa.StiffnessFrameBraced] = true;
                ret.UnVisibility[(int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC] = false;
                ret.UnVisibility[(int)CodeSetupIdAlfa.DistanceDiameterEdgeAISC] = true;
                ret.UnVisibility[(int)CodeSetupIdAlfa.DistanceDiameterBetweenBP] = false;
                ret.UnVisibility[(int)CodeSetupIdAlfa.ConeBreakoutType] = false;
                ret.UnVisibility[(int)CodeSetupIdAlfa.CrackedConcrete] = false;
                ret.UnVisibility[(int)CodeSetupIdAlfa.DevelopedFillers] = true;
                ret.UnVisibility[(int)CodeSetupIdAlfa.DeformationBoltHole] = false;
                // GammaM3, the beam-centre and stiffness-evaluation ids, WSname, Anonymity and
                // Version are all flagged true.
                ret.UnVisibility[(int)CodeSetupId.GammaM3] = true;
                ret.UnVisibility[(int)CodeSetupIdAlfa.PointForcesToCenterOfBeam] = true;
                ret.UnVisibility[(int)CodeSetupIdAlfa.StiffnessEvaluation] = true;
                ret.UnVisibility[(int)CodeSetupId.WSname] = true;
                ret.UnVisibility[(int)CodeSetupId.Anonymity] = true;
                ret.UnVisibility[(int)CodeSetupId.Version] = true;
                
                // Common
                this.MyValidateCommonValues(initialize, data, ret);

                // The four limits are read once so that the same values feed both the range checks
                // and the ordering checks below.
                var checkConverter = new CheckValueConverter();
                double plasticStrain = data.ReadDouble((int)CodeSetupIdAlfa.PlasticStrain);
                double warnEqStress = data.ReadDouble((int)CodeSetupIdAlfa.WarnPlasticStrain);
                double optimalCheckLevel = data.ReadDouble((int)CodeSetupIdAlfa.OptimalCheckLevel);
                double stiffnessCheckLevel = data.ReadDouble((int)CodeSetupIdAlfa.WarnCheckLevel);

                // The ranges passed are 0 to 0.3 for plastic strain, 0 to 0.9 for the warning
                // strain and the optimal level, and 0.5 to 1.0 for the warning check level. These
                // four calls pass checkConverter, while the effective-area coefficient call (0.01
                // to 0.9) does not.
                this.ValidateInterval(plasticStrain, 0.0, 0.3, Resources.PlasticStrain, checkConverter);
                this.ValidateInterval(warnEqStress, 0.0, 0.9, Resources.OptimalCheckLevel, checkConverter);
                this.ValidateInterval(optimalCheckLevel, 0.0, 0.9, Resources.OptimalCheckLevel, checkConverter);
                this.ValidateInterval(stiffnessCheckLevel, 0.5, 1.0, Resources.OptimalCheckLevel, checkConverter);
                this.ValidateInterval(data.ReadDouble((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC), 0.01, 0.9, Resources.EffectiveAreaStressCoeffAISC);
                // The warning strain may not exceed the plastic strain limit. The defaults 0.03
                // and 0.05 pass, whereas 0.06 against 0.05 throws and the item fails validation.
                if (warnEqStress > plasticStrain)
                {
                    throw new Exception(string.Format(Resources.ValueLessThan, Resources.WarnPlasticStrain, Resources.PlasticStrain));
                }

                // Optimal check level versus warning check level: 0.6 against 0.95 passes, and
                // equal values also pass because the test is strictly greater-than.
                if (optimalCheckLevel > stiffnessCheckLevel)
                {
                    throw new Exception(string.Format(Resources.ValueLessThan, Resources.OptimalCheckLevel, Resources.WarnCheckLevel));
                }
            }
            catch (Exception err)
            {
                // Only the message is kept, and any UnVisibility flags set before the failure
                // remain in ret.
                ret.Message = err.Message;
                return false;
            }

            return true;
        }

        /// <summary> Validate Zero or Positive</summary>
        protected void ValidateZeroPositive(double value, string name)
        {
            // Zero passes the check, and NaN also passes because every comparison with NaN is
            // false.
            if (value < 0.0)
            {
                throw new Exception(string.Format(Resources.NegativeValue, name));
            }
        }

        /// <summary>
        /// Copies values from the library item into ConnectionSetup and its SteelSetupAISC. Each
        /// copy is guarded by ContainsId, so an id missing from libItemData leaves the target's
        /// current value in place rather than resetting it.
        /// </summary>
        public override void ToIOM(LibItemData libItemData, ConnectionSetup connectionSetup)
        {
            // The as-cast yields null when SteelSetup is some other type than SteelSetupAISC.
            var setup = connectionSetup.SteelSetup as SteelSetupAISC;

            if (libItemData.ContainsId((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC))
            {
                connectionSetup.EffectiveAreaStressCoeffAISC = libItemData.ReadDouble((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC);
            }

            if (libItemData.ContainsId((int)CodeSetupIdAlfa.FrictionCoeff))
            {
                connectionSetup.FrictionCoefficient = libItemData.ReadDouble((int)CodeSetupIdAlfa.FrictionCoeff);
            }

            
            if (libItemData.ContainsId((int)CodeSetupIdAlfa.CheckDetailing))
            {
                connectionSetup.CheckDetailing = libItemData.ReadBool((int)CodeSetupIdAlfa.CheckDetailing);
            }

            if (libItemData.ContainsId((int)CodeSetupIdAlfa.StiffnessFrameBraced))
            {
                connectionSetup.BracedSystem = libItemData.ReadBool((int)CodeSetupIdAlfa.StiffnessFrameBraced);
            }

            if (libItemData.ContainsId((int)CodeSetupIdAlfa.DistanceDiameterBetweenBP))
            {
                connectionSetup.DistanceDiameterBetweenBP = libItemData.ReadDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenBP);
            }

            
            if (libItemData.ContainsId((int)CodeSetupId.GammaInst))
            {
                connectionSetup.GammaInst = libItemData.ReadDouble((int)CodeSetupId.GammaInst);
            }

            if (libItemData.ContainsId((int)CodeSetupId.GammaM3))
            {
                connectionSetup.GammaM3 = libItemData.ReadDouble((int)CodeSetupId.GammaM3);
            }

            if (libItemData.ContainsId((int)CodeSetupId.AlphaCC))
            {
                connectionSetup.AlphaCC = libItemData.ReadDouble((int)CodeSetupId.AlphaCC);
            }

            if (libItemData.ContainsId((int)CodeSetupIdAlfa.CrackedConcrete))
            {
                connectionSetup.CrackedConcrete = libItemData.ReadBool((int)CodeSetupIdAlfa.CrackedConcrete);
            }

            if (libItemData.ContainsId((int)CodeSetupIdAlfa.DevelopedFillers))
            {
                connectionSetup.DevelopedFillers = libItemData.ReadBool((int)CodeSetupIdAlfa.DevelopedFillers);
            }

            if (libItemData.ContainsId((int)CodeSetupIdAlfa.DeformationBoltHole))
            {
                connectionSetup.DeformationBoltHole = libItemData.ReadBool((int)CodeSetupIdAlfa.DeformationBoltHole);
            }

            if (libItemData.ContainsId((int)CodeSetupIdAlfa.CheckDetailing))
            {
                connectionSetup.CheckDetailing = libItemData.ReadBool((int)CodeSetupIdAlfa.CheckDetailing);
            }

            // Presence of the between-bolts id also controls the read of the edge ratio, so the
            // two values are copied together.
            if (libItemData.ContainsId((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC))
            {
                connectionSetup.DistanceBetweenBolts = libItemData.ReadDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC);
                connectionSetup.DistanceBetweenBoltsEdge = libItemData.ReadDouble((int)CodeSetupIdAlfa.DistanceDiameterEdgeAISC);
            }

            // A single guard id covers a whole group: if BoltTensileShear_Fi_LRFD is present, all
            // eight bolt and weld factors are read, both LRFD and ASD.
            if (libItemData.ContainsId((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD))
            {
                setup.BoltTensileShear_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD);
                setup.BoltTensileShear_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD);
                setup.BoltTensileShearCombined_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD);
                setup.BoltTensileShearCombined_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD);
                setup.BoltBearing_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD);
                setup.BoltBearing_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD);
                setup.FilletWelds_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.FilletWelds_LRFD);
                setup.FilletWelds_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.FilletWelds_ASD);
            }

            // The yield pair is gated by the LRFD id alone and reads both the LRFD and the ASD
            // factor.
            if (libItemData.ContainsId((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD))
            {
                setup.MaterialFy_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD);
                setup.MaterialFy_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD);
            }
                        // This pair is gated by the ASD slip id, and it reads the LRFD slip value
                        // as well.
                        if (libItemData.ContainsId((int)CodeSetupIdAISC.BoltSlipRes_ASD))
            {
                setup.BoltSlipRes_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD);
                setup.BoltSlipRes_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD);
            }

            // The shear reduction factor is read whenever the tension one is present.
            if (libItemData.ContainsId((int)CodeSetupIdAISC.ReductionFactorTension))
            {
                setup.ReductionFactorTension = libItemData.ReadDouble((int)CodeSetupIdAISC.ReductionFactorTension);
                setup.ReductionFactorShear = libItemData.ReadDouble((int)CodeSetupIdAISC.ReductionFactorShear);
            }

            // Shared values are applied last, after all the AISC-specific fields.
            this.ToIOMCommon(connectionSetup, libItemData);
        }

        /// <summary>Writes values from the ConnectionSetup object to the LibItemData object.</summary>
        public override void FromIOM(LibItemData libData, ConnectionSetup codeSetup)
        {
            // Unlike ToIOM, nothing here is guarded, so each value is written whether or not
            // libData already holds its id.
            libData.WriteDouble((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC, codeSetup.EffectiveAreaStressCoeffAISC);
            libData.WriteBool((int)CodeSetupIdAlfa.DevelopedFillers, codeSetup.DevelopedFillers);
            libData.WriteDouble((int)CodeSetupIdAlfa.FrictionCoeff, codeSetup.FrictionCoefficient);
            libData.WriteBool((int)CodeSetupIdAlfa.CheckDetailing, codeSetup.CheckDetailing);
            // The cone breakout setting comes from the ApplyConeBreakoutCheck property and is
            // stored as an enum under the ConeBreakoutType id.
            libData.WriteEnum((int)CodeSetupIdAlfa.ConeBreakoutType, codeSetup.ApplyConeBreakoutCheck);
            libData.WriteBool((int)CodeSetupIdAlfa.StiffnessFrameBraced, codeSetup.BracedSystem);
            libData.WriteDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC, codeSetup.DistanceBetweenBolts);
            libData.WriteBool((int)CodeSetupIdAlfa.CrackedConcrete, codeSetup.CrackedConcrete);
            libData.WriteDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenBP, codeSetup.DistanceDiameterBetweenBP);
            var setup = codeSetup.SteelSetup as SteelSetupAISC;
            // The fourteen AISC factors are written only when SteelSetup is a SteelSetupAISC;
            // otherwise libData keeps whatever it held for those ids.
            if (setup != null)
            {
                libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD, setup.BoltTensileShear_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD, setup.BoltTensileShear_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD, setup.BoltTensileShearCombined_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD, setup.BoltTensileShearCombined_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD, setup.BoltBearing_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD, setup.BoltBearing_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.FilletWelds_LRFD, setup.FilletWelds_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.FilletWelds_ASD, setup.FilletWelds_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD, setup.MaterialFy_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD, setup.MaterialFy_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD, setup.BoltSlipRes_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD, setup.BoltSlipRes_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.ReductionFactorTension, setup.ReductionFactorTension);
                libData.WriteDouble((int)CodeSetupIdAISC.ReductionFactorShear, setup.ReductionFactorShear);
            }

            // Shared values are written after the AISC ones.
            this.FromIOMCommon(codeSetup, libData);
        }

        /// <summary>
        /// Fills libData from the IConnectionSetup model. Every write is unconditional, including
        /// the fourteen AISC factors read through ISteelSetupAISC and the application name passed
        /// in as wsAppName.
        /// </summary>
        public override void FromSM(LibItemData libData, IConnectionSetup codeSetup, string wsAppName)
        {
            var setup = codeSetup.SteelSetup as ISteelSetupAISC;

            libData.WriteDouble((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC, codeSetup.EffectiveAreaStressCoeffAISC);
            libData.WriteDouble((int)CodeSetupIdAlfa.FrictionCoeff, codeSetup.FrictionCoefficient);
            libData.WriteBool((int)CodeSetupIdAlfa.CheckDetailing, codeSetup.CheckDetailing);
            libData.WriteEnum((int)CodeSetupIdAlfa.ConeBreakoutType, codeSetup.ConeBreakoutCheckType);
            libData.WriteBool((int)CodeSetupIdAlfa.StiffnessEvaluation, codeSetup.StiffnessEvaluation);
            libData.WriteBool((int)CodeSetupIdAlfa.StiffnessFrameBraced, codeSetup.StiffnessFrameBraced);
            libData.WriteDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC, codeSetup.DistanceDiameterBetween);
            libData.WriteBool((int)CodeSetupIdAlfa.CrackedConcrete, codeSetup.CrackedConcrete);
            libData.WriteBool((int)CodeSetupIdAlfa.DevelopedFillers, codeSetup.DevelopedFillers);
            libData.WriteDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenBP, codeSetup.DistanceDiameterBetweenBP);

            libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD, setup.BoltTensileShear_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD, setup.BoltTensileShear_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD, setup.BoltTensileShearCombined_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD, setup.BoltTensileShearCombined_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD, setup.BoltBearing_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD, setup.BoltBearing_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.FilletWelds_LRFD, setup.FilletWelds_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.FilletWelds_ASD, setup.FilletWelds_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD, setup.MaterialFy_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD, setup.MaterialFy_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD, setup.BoltSlipRes_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD, setup.BoltSlipRes_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.ReductionFactorTension, setup.ReductionFactorTension);
            libData.WriteDouble((int)CodeSetupIdAISC.ReductionFactorShear, setup.ReductionFactorShear);

            // Stores the caller-supplied application name under the WSname entry that
            // CreateMyDefine creates empty.
            libData.WriteString((int)CodeSetupId.WSname, wsAppName);

            this.FromSMCommon(codeSetup, libData);
        }

        /// <summary>
        /// Copies each value from libData into the IConnectionSetup model only when its id is
        /// present, so absent ids leave the model unchanged.
        /// </summary>
        public override void ToSM(IConnectionSetup codeSetup, LibItemData libData)
        {
            var setup = codeSetup.SteelSetup as ISteelSetupAISC;

            if (libData.ContainsId((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC))
            {
                codeSetup.EffectiveAreaStressCoeffAISC = libData.ReadDouble((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC);
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.FrictionCoeff))
            {
                codeSetup.FrictionCoefficient = libData.ReadDouble((int)CodeSetupIdAlfa.FrictionCoeff);
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.CheckDetailing))
            {
                codeSetup.CheckDetailing = libData.ReadBool((int)CodeSetupIdAlfa.CheckDetailing);
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.StiffnessEvaluation))
            {
                codeSetup.StiffnessEvaluation = libData.ReadBool((int)CodeSetupIdAlfa.StiffnessEvaluation);
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.StiffnessFrameBraced))
            {
                codeSetup.StiffnessFrameBraced = libData.ReadBool((int)CodeSetupIdAlfa.StiffnessFrameBraced);
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC))
            {
                codeSetup.DistanceDiameterBetween = libData.ReadDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC);
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.ConeBreakoutType))
            {
                // ConvertConeBreakoutCheckType runs on libData before the read, so the switch sees
                // the stored value as that call left it.
                this.ConvertConeBreakoutCheckType(libData);
                // The four known values map one to one, and any other value falls to the default
                // branch and becomes NoCheck.
                switch (libData.ReadEnum<ConeBreakoutCheckType>((int)CodeSetupIdAlfa.ConeBreakoutType))
                {
                    case ConeBreakoutCheckType.NoCheck:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.NoCheck;
                        break;
                    case ConeBreakoutCheckType.Biggest:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.Biggest;
                        break;
                    case ConeBreakoutCheckType.Gaps:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.Gaps;
                        break;
                    case ConeBreakoutCheckType.Lesser:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.Lesser;
                        break;
                    default:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.NoCheck;
                        break;
                }
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.CrackedConcrete))
            {
                codeSetup.CrackedConcrete = libData.ReadBool((int)CodeSetupIdAlfa.CrackedConcrete);
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.DevelopedFillers))
            {
                codeSetup.DevelopedFillers = libData.ReadBool((int)CodeSetupIdAlfa.DevelopedFillers);
            }

            if (libData.ContainsId((int)CodeSetupIdAlfa.DeformationBoltHole))
            {
                codeSetup.DeformationBoltHole = libData.ReadBool((int)CodeSetupIdAlfa.DeformationBoltHole);
            }

            // As in ToIOM, one guard id controls the read of all eight bolt and weld factors.
            if (libData.ContainsId((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD))
            {
                setup.BoltTensileShear_Phi = libData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD);
                setup.BoltTensileShear_Omega = libData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD);
                setup.BoltTensileShearCombined_Phi = libData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD);
                setup.BoltTensileShearCombined_Omega = libData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD);
                setup.BoltBearing_Phi = libData.ReadDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD);
                setup.BoltBearing_Omega = libData.ReadDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD);
                setup.FilletWelds_Phi = libData.ReadDouble((int)CodeSetupIdAISC.FilletWelds_LRFD);
                setup.FilletWelds_Omega = libData.ReadDouble((int)CodeSetupIdAISC.FilletWelds_ASD);
            }

            if (libData.ContainsId((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD))
            {
                setup.MaterialFy_Phi = libData.ReadDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD);
                setup.MaterialFy_Omega = libData.ReadDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD);
            }
              // This pair is gated by the ASD slip id and reads both the LRFD and the ASD slip
              // values.
              if (libData.ContainsId((int)CodeSetupIdAISC.BoltSlipRes_ASD))
            {
                setup.BoltSlipRes_Phi = libData.ReadDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD);
                setup.BoltSlipRes_Omega = libData.ReadDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD);
            }

            if (libData.ContainsId((int)CodeSetupIdAISC.ReductionFactorTension))
            {
                setup.ReductionFactorTension = libData.ReadDouble((int)CodeSetupIdAISC.ReductionFactorTension);
                setup.ReductionFactorShear = libData.ReadDouble((int)CodeSetupIdAISC.ReductionFactorShear);
            }

              // Each read is guarded on its own, so placing this one after the AISC blocks has no
              // effect on the result.
              if (libData.ContainsId((int)CodeSetupIdAlfa.DistanceDiameterBetweenBP))
            {
                codeSetup.DistanceDiameterBetweenBP = libData.ReadDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenBP);
            }

            // Shared values are read last.
            this.ToSMCommon(codeSetup, libData);
        }

        /// <summary>
        /// Falls back to 0.1, the same default the definition gives, when the id is absent.
        /// </summary>
        public double EffectiveAreaStressCoeffAISC(LibItemData libData)
        {
            if (libData.ContainsId((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC))
            {
                return libData.ReadDouble((int)CodeSetupIdAlfa.EffectiveAreaStressCoeffAISC);
            }

            return 0.1;
        }

        /// <summary>
        /// Returns the stored friction coefficient, or 0.25 when the id is absent.
        /// </summary>
        public double FrictionCoeff(LibItemData libData)
        {
            if (libData.ContainsId((int)CodeSetupIdAlfa.FrictionCoeff))
            {
                return libData.ReadDouble((int)CodeSetupIdAlfa.FrictionCoeff);
            }

            return 0.25;
        }

        /// <summary>
        /// Reads without a presence check, unlike most accessors here, so a missing id yields
        /// whatever ReadDouble returns; the same applies to the three methods below.
        /// </summary>
        public double OptimalCheckLevel(LibItemData libData)
        {
            return libData.ReadDouble((int)CodeSetupIdAlfa.OptimalCheckLevel);
        }

        /// <summary>
        /// Returns the WarnCheckLevel entry; the strain warning is read by WarnPlasticStrain
        /// further down.
        /// </summary>
        public double WarnEqStress(LibItemData libData)
        {
            return libData.ReadDouble((int)CodeSetupIdAlfa.WarnCheckLevel);
        }

        public double PlasticStrain(LibItemData libData)
        {
            return libData.ReadDouble((int)CodeSetupIdAlfa.PlasticStrain);
        }

        public double WarnPlasticStrain(LibItemData libData)
        {
            return libData.ReadDouble((int)CodeSetupIdAlfa.WarnPlasticStrain);
        }

        /// <summary>
        /// Turns the stored weld evaluation enum into its display description, using
        /// ConMemberCriticalComponent when the id is absent. First throws InvalidOperationException
        /// if WeldEvaluationMethod holds no entry with that value.
        /// </summary>
        public string WeldStressEvaluation(LibItemData libData)
        {
            WeldEvaluation weldEval = WeldEvaluation.ConMemberCriticalComponent;
            if (libData.ContainsId((int)CodeSetupIdAlfa.AutoWeldEvaluation))
            {
                weldEval = libData.ReadEnum<WeldEvaluation>((int)CodeSetupIdAlfa.AutoWeldEvaluation);
            }

            return CodeSetupItem.WeldEvaluationMethod.First(x => x.Value == weldEval).Description;
        }

        /// <summary>
        /// A missing id gives false.
        /// </summary>
        public bool CheckDetailing(LibItemData libData)
        {
            return libData.ContainsId((int)CodeSetupIdAlfa.CheckDetailing) ? libData.ReadBool((int)CodeSetupIdAlfa.CheckDetailing) : false;
        }

        /// <summary>
        /// Falls back to 2.2 when the id is absent, while the definition seeds 2.66.
        /// </summary>
        public double DistanceDiameterBetween(LibItemData libData)
        {
            if (libData.ContainsId((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC))
            {
                return libData.ReadDouble((int)CodeSetupIdAlfa.DistanceDiameterBetweenAISC);
            }

            return 2.2;
        }

        /// <summary>
        /// Falls back to 1.2 when the id is absent, while the definition seeds 1.25.
        /// </summary>
        public double DistanceDiameterEdge(LibItemData libData)
        {
            if (libData.ContainsId((int)CodeSetupIdAlfa.DistanceDiameterEdgeAISC))
            {
                return libData.ReadDouble((int)CodeSetupIdAlfa.DistanceDiameterEdgeAISC);
            }

            return 1.2;
        }

        /// <summary>Apply cone breakout check</summary>
        public string ApplyConeBreakoutCheck(LibItemData libData)
        {
            // Starting from NoCheck means an absent id yields the NoCheck description.
            var s = ConeBreakoutCheckType.NoCheck;
            if (libData.ContainsId((int)CodeSetupIdAlfa.ConeBreakoutType))
            {
                s = libData.ReadEnum<ConeBreakoutCheckType>((int)CodeSetupIdAlfa.ConeBreakoutType);
            }

            // FirstOrDefault returns null when no entry matches. This method turns that into an
            // empty string rather than throwing, unlike WeldStressEvaluation.
            var item = ConeBreakoutCheckTypeMethod.FirstOrDefault(x => x.Value == s);

            if (item != null)
            {
                return item.Description;
            }

            return string.Empty;
        }

        /// <summary>
        /// A missing id gives false.
        /// </summary>
        public bool BaseMetalCapacity(LibItemData libData)
        {
            return libData.ContainsId((int)CodeSetupIdAlfa.BaseMetalCapacity) ? libData.ReadBool((int)CodeSetupIdAlfa.BaseMetalCapacity) : false;
        }

        /// <summary>
        /// A missing id gives false, which matches the definition default.
        /// </summary>
        public bool DevelopedFillers(LibItemData libData)
        {
            return libData.ContainsId((int)CodeSetupIdAlfa.DevelopedFillers) ? libData.ReadBool((int)CodeSetupIdAlfa.DevelopedFillers) : false;
        }

        /// <summary>
        /// A missing id gives false, even though the definition defaults this entry to true.
        /// </summary>
        public bool DeformationBoltHole(LibItemData libData)
        {
            return libData.ContainsId((int)CodeSetupIdAlfa.DeformationBoltHole) ? libData.ReadBool((int)CodeSetupIdAlfa.DeformationBoltHole) : false;
        }
    }
}
