using System.Collections.Generic;
using CI.ApplicationSettings.PreDesign;
using ConModeler.Properties;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The weld part of a library command: the weld property (type, size and material, WeldDataCmdProp) it adds to
    /// the command's definition, its validation, visibility and type, and its copy from and to the command data's
    /// weld (WeldData).
    /// </summary>
    public class WeldSubLibCmd
    {
        /// <summary>
        /// The ids of the weld's fields. The weld property stands under WeldID; the others are the groove's
        /// geometry, which the commands hide for a bevel weld (the model's weld data holds none, so no property
        /// stands under them).
        /// </summary>
        public enum weldID
        {
            WeldID = 105,
            WeldPlate2,
            Beta,
            Alfa2,
            Gap,
            Root,
        }

        /// <summary>The properties the weld part adds to a command: the weld.</summary>
        public enum myID
        {
            WeldID = weldID.WeldID,
        }

        /// <summary>Adds the weld property, a fillet weld of the default size of the context's rounding.</summary>
        public void AddMyDefine(LibItemDefine def, IConnectionEditorContext context)
            => AddMyDefine(def, WeldTypeCode.Fillet, Resources.WeldCaption, Resources.WeldSizeTTT, true, context);

        /// <summary>Adds the weld property with the weld type it starts with (1/4 in with imperial rounding, else 4 mm).</summary>
        public void AddMyDefine(LibItemDefine def, WeldTypeCode weldType, string caption, string toolTip, bool visible, IConnectionEditorContext context)
        {
            double size = context?.Rounding == PreferredRounding.Imperial ? 0.00635 : 0.004;
            def.AddObject((int)weldID.WeldID, caption, toolTip, new WeldDataCmdProp { WeldType = weldType, Size = size }, visible);
        }

        public WeldTypeCode GetWeldType(LibItemData data) => data.ReadObject<WeldDataCmdProp>((int)weldID.WeldID).WeldType;

        public void SetWeldType(LibItemData data, WeldTypeCode weldType)
        {
            WeldDataCmdProp weld = data.ReadObject<WeldDataCmdProp>((int)weldID.WeldID);
            weld.WeldType = weldType;
            data.WriteObject((int)weldID.WeldID, weld);
        }

        /// <summary>Hides (or shows) every field of the weld.</summary>
        public void SetVisibility(bool hidden, LibItemData data, Dictionary<int, bool?> unVisibility)
            => LibCmdTools.SetVisibilityForAll<myID>(hidden, unVisibility);

        /// <summary>
        /// Checks the weld: a weld (of a type: not none, not specified, not ignored) with a negative size, or with
        /// positiveSize one of no size, is refused. noWeld tells whether the weld is of no type. Gives the reason
        /// of a refusal, else null.
        /// </summary>
        public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool noWeld, bool positiveSize = false)
        {
            WeldDataCmdProp weld = data.ReadObject<WeldDataCmdProp>((int)weldID.WeldID);
            noWeld = weld.WeldType == WeldTypeCode.NotSpecified || weld.WeldType == WeldTypeCode.IgnoreWeld;
            bool refused = !noWeld && (weld.Size < 0.0 || (positiveSize && weld.Size == 0.0));
            return refused ? string.Format(Resources.NegativeValue, Resources.WeldCaption) : null;
        }

        /// <summary>The data of this version need no update.</summary>
        public void VersionUpdate(LibItemData libData, int globalVersion)
        {
        }

        /// <summary>Takes the command data's weld (none leaves the property as it is): type, size and material.</summary>
        public void FromCM(LibItemData libData, WeldData weld, IConnectionEditorContext context)
        {
            if (weld == null)
            {
                return;
            }

            libData.WriteObject((int)weldID.WeldID, new WeldDataCmdProp
            {
                WeldType = weld.WeldType,
                Size = weld.Size,
                Material = context?.DataWs == null ? null : LibCmdTools.ParseMaterial(weld.WeldMaterialName, context.DataWs),
            });
        }

        /// <summary>Writes the weld property into the command data's weld (LibCmdTools.WeldToCM) for the connection's code.</summary>
        public void ToCM(WeldData weld, LibItemData libData, IConnectionEditorContext context)
        {
            if (weld == null)
            {
                return;
            }

            libData.ReadObject<WeldDataCmdProp>((int)weldID.WeldID).WeldToCM(weld, context?.DataWs?.HeaderData?.DesignCode ?? CodeType.EN);
        }
    }
}
