/*
 * Extends the dissipative item command with two inputs: whether strain hardening applies, and a
 * user-defined factor Cpr, both stored in a DissipativeZoneSetting on the command data. The extra
 * items are added through the base define callback, validated after the base checks, and converted
 * before the base conversion in both directions.
 */
using System;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Properties;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [System.Runtime.InteropServices.Guid("00200000-0000-0000-0000-000000000000")]
    public class DissipativeItemAmericanLibCmd : DissipativeItemLibCmd
    {
        #region CommonCmdDefine

        public DissipativeItemAmericanLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        #endregion

        #region Create Items

        public override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
        {
            CreateMyDefine(def, () =>
            {
                // Strain hardening defaults to on, so MyValidate keeps Cpr hidden until it is
                // switched off; Cpr defaults to 1.0.
                def.AddBool((int)myID.ApplyStrainHardening,
                    ConModeler.Properties.Resources.Diss_ApplyStrainHardening,
                    ConModeler.Properties.Resources.Diss_ApplyStrainHardeningTT,
                    true);

                def.AddDouble((int)myID.Cpr,
                    ConModeler.Properties.Resources.Diss_CprUserDefined,
                    string.Empty,
                    1.0);
            });
        }

        #endregion

        #region MyValidate

        public override bool MyValidate(
          bool initialize,
          LibItemData data,
          IConnectionEditorContext context,
          ValidateResult ret)
        {
            if (!base.MyValidate(initialize, data, context, ret))
            {
                return false;
            }

            // With strain hardening applied, Cpr is hidden and validation succeeds without
            // checking it; otherwise ValidateStrainHardening checks the item named Cpr.
            if (data.ReadBool((int)myID.ApplyStrainHardening))
            {
                ret.UnVisibility[(int)myID.Cpr] = true;
                return true;
            }

            return ValidateStrainHardening(data, ret, "Cpr");
        }

        #endregion

        #region ToFromMethods

        public override void ToCM(
          DissipativeItemCommandData cmdData,
          LibItemData libData,
          IConnectionEditorContext context)
        {
            // Setting is filled before the base conversion runs.
            WriteCodeValues(cmdData, libData);
            base.ToCM(cmdData, libData, context);
        }

        public override void FromCM(
          LibItemData libData,
          DissipativeItemCommandData cmdData,
          IConnectionEditorContext context)
        {
            ReadCodeValues(libData, cmdData);
            base.FromCM(libData, cmdData, context);
        }

        private static void WriteCodeValues(DissipativeItemCommandData cmdData, LibItemData libData)
        {
            // Replaces any previous Setting with a new object built from the two items.
            cmdData.Setting = new DissipativeZoneSetting()
            {
                ApplyStrainHardening = libData.ReadBool((int)myID.ApplyStrainHardening),
                StrainHardeningFactor = libData.ReadDouble((int)myID.Cpr)
            };
        }

        private static void ReadCodeValues(LibItemData libData, DissipativeItemCommandData cmdData)
        {
            // Expects Setting to hold a DissipativeZoneSetting; the as cast yields null for any
            // other type.
            DissipativeZoneSetting setting = cmdData.Setting as DissipativeZoneSetting;
            libData.WriteBool((int)myID.ApplyStrainHardening, setting.ApplyStrainHardening);
            libData.WriteDouble((int)myID.Cpr, setting.StrainHardeningFactor);
        }

        #endregion
    }
}
