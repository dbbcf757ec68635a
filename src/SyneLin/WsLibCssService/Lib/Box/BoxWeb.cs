/*
 * Converts a box-shaped cross section with upper flange, lower flange and web plates to and from a
 * library item's parameter record. Define declares the parameters and their defaults.
 * UpdateCrossSection writes a section's dimensions into the record, and GetCrossSection reads them
 * back and builds a new section through the factory. Validate checks the record and clamps it. The
 * stored height is the web height plus the upper flange thickness, so writing adds that thickness
 * and reading subtracts it.
 */
using SyneLin.Common;
using CI.StructModel.Libraries.CrossSection;

namespace SyneLin.WsLibCssService.Lib.Box
{
    internal class BoxWeb : CssItemBase, ICssItem
    {
        public static System.Guid ID = CssItem_GUID.BoxWeb;

        /// <summary>
        /// Each value is the record index used by the Read and Write calls. Mater is 1, which
        /// matches the literal 1 passed to UpdateMaterial and GetMaterialMprlData. The g-prefixed
        /// entries are registered with only a caption and an empty value, and nothing here reads or
        /// writes them.
        /// </summary>
        internal enum Param
        {
            guFlange = 2,
            UpperFlangePlate = 3,
            UpperFlangeWidth = 4,
            gbFlange = 8,
            LowerFlangePlate = 9,
            LowerFlangeWidth = 10,
            LowerFlangeDepth = 11,
            gWeb = 5,
            WebPlate = 6,
            WebHeight = 7,
            gMater = 0,
            Mater = 1,
            MirrorY = 12,
        }
        /// <summary>
        /// Defaults are 0.2 total height, 0.3 upper flange width, 0.2 lower flange width and 0.17
        /// lower flange spacing. All three plates and the steel material are declared as objects.
        /// </summary>
        WsLib.LibItemDefine ICssItem.Define()
        {
            WsLib.LibItemDefine libDef = new WsLib.LibItemDefine(this, ResourcesA.GetStringResource(Res.Id.boxweb), WsLibCssResourceId.strGroupBox);
            libDef.AddParamAsDistance((int)Param.WebHeight, WsLibCssResourceId.paramTotalHeight, WsLibCssResourceId.paramTotalHeight, 0.2, TypeUnit.Length);
            libDef.AddParam((int)Param.MirrorY, WsLibCssResourceId.paramMirrorY, WsLibCssResourceId.ParGeom, false);
            libDef.AddParam((int)Param.guFlange, WsLibCssResourceId.paramUpperFlange, "");
            libDef.AddObject<PlateMprlData>((int)Param.UpperFlangePlate, WsLibCssResourceId.strPlate, WsLibCssResourceId.strPlate, new PlateMprlData(ResourcesW.GetStringResource(Res.Id.pl_t)), true, TypeUnit.Thickness);
            libDef.AddParamAsDistance((int)Param.UpperFlangeWidth, WsLibCssResourceId.paramWidth, WsLibCssResourceId.paramWidth, 0.3, TypeUnit.Length);

            libDef.AddParam((int)Param.gbFlange, WsLibCssResourceId.paramLowerFlange, "");
            libDef.AddObject<PlateMprlData>((int)Param.LowerFlangePlate, WsLibCssResourceId.strPlate, WsLibCssResourceId.strPlate, new PlateMprlData(ResourcesW.GetStringResource(Res.Id.pl_t)), true, TypeUnit.Thickness);
            libDef.AddParamAsDistance((int)Param.LowerFlangeWidth, WsLibCssResourceId.paramWidth, WsLibCssResourceId.paramWidth, 0.2, TypeUnit.Length);
            libDef.AddParamAsDistance((int)Param.LowerFlangeDepth, WsLibCssResourceId.paramSpace, WsLibCssResourceId.paramSpace, 0.17, TypeUnit.Length);

            libDef.AddParam((int)Param.gWeb, WsLibCssResourceId.paramWeb, "");
            libDef.AddObject<PlateMprlData>((int)Param.WebPlate, WsLibCssResourceId.strPlate, WsLibCssResourceId.strPlate, new PlateMprlData(ResourcesW.GetStringResource(Res.Id.pl_t)), true, TypeUnit.Thickness);

            libDef.AddParam((int)Param.gMater, WsLibCssResourceId.strMaterial, "");

            libDef.AddObject<MaterialMprlData>((int)Param.Mater, WsLibCssResourceId.strMaterial, WsLibCssResourceId.strMaterial, new MaterialMprlData() { MatType = MaterialType.matSteel }, true);

            return libDef;
        }

        /// <summary>
        /// iCrossSection must be a CrossSectionBoxWeb. If it is not, cs is null and the first
        /// property access throws.
        /// </summary>
        public override void UpdateCrossSection(WsLib.LibItemData data, ICrossSection iCrossSection, int materialId)
        {
            base.UpdateCrossSection(data, iCrossSection, materialId);

            var cs = iCrossSection as CrossSectionBoxWeb;
            AddToData(data, (int)Param.UpperFlangePlate, cs.UpperFlangeThickness);
            data.WriteDoubleValue((int)Param.UpperFlangeWidth, cs.UpperFlangeWidth);
            AddToData(data, (int)Param.LowerFlangePlate, cs.LowerFlangeThickness);
            data.WriteDoubleValue((int)Param.LowerFlangeDepth, cs.LowerFlangeDepth);
            data.WriteDoubleValue((int)Param.LowerFlangeWidth, cs.LowerFlangeWidth);
            AddToData(data, (int)Param.WebPlate, cs.WebThickness);
            // The total height is stored here, and GetCrossSection subtracts the upper flange
            // thickness again. For example, a web of 0.19 under a 0.01 flange is stored as 0.2.
            data.WriteDoubleValue((int)Param.WebHeight, cs.WebHeight + cs.UpperFlangeThickness);
            data.WriteBooleanValue((int)Param.MirrorY, cs.MirrorY);
            string mprl = cs.MprlData;
            // If UserDefinedDoubleIdEx equals the section's MprlData, only that string is written.
            // Otherwise, when MprlData differs from UniqueId, UniqueId is also written as a
            // StringParam at index -1 before the string.
            if (iCrossSection.UserDefinedDoubleIdEx == mprl)
            {
                data.WriteStringValue(mprl);
            }
            else
            {
                string id = iCrossSection.UniqueId;
                if (mprl != id)
                {
                    WsLib.StringParam stringParam = new WsLib.StringParam();
                    stringParam.SetValue(id);
                    data.WriteObject<WsLib.StringParam>(-1, stringParam);
                }
                data.WriteStringValue(mprl);
            }
            UpdateMaterial(1, data, materialId, cs.MaterialMprlData);
        }

        /// <summary>
        /// Material is read from index 1 and falls back to steel. Plate parameters contribute their
        /// ThickImperial values.
        /// </summary>
        public override ICrossSection GetCrossSection(WsLib.LibItemData data, ICssFactory cssFactory, CI.StructModel.Sync.IMaterialContainerConversionTable convTable, int id = 0)
        {
            var mat = GetMaterialMprlData(data, convTable, 1, MaterialType.matSteel);
            var uf = data.ReadObject<PlateMprlData>((int)Param.UpperFlangePlate);
            var ufw = data.ReadDoubleValue((int)Param.UpperFlangeWidth);
            var dw = data.ReadObject<PlateMprlData>((int)Param.LowerFlangePlate);
            var fbw = data.ReadDoubleValue((int)Param.LowerFlangeWidth);
            var fbd = data.ReadDoubleValue((int)Param.LowerFlangeDepth);
            var wp = data.ReadObject<PlateMprlData>((int)Param.WebPlate);
            var wh = data.ReadDoubleValue((int)Param.WebHeight);
            var my = data.ReadBooleanValue((int)Param.MirrorY);
            // The web height passed to the factory is the total minus the upper flange thickness.
            // For example, 0.2 − 0.01 gives 0.19.
            var cs = cssFactory.CreateBoxWeb(mat, ufw, uf.ThickImperial, fbw, dw.ThickImperial, wh - uf.ThickImperial,
              wp.ThickImperial, fbd, my, id);
            UpdateMaterial(data, cs, mat.Id);
            return cs; 
        }
        WsLib.ValidateResult ICssItem.Validate(WsLib.LibItemData data)
        {
            WsLib.ValidateResult result = new WsLib.ValidateResult();
            ValidateParams(data, ref result);
            var uf = data.ReadObject<PlateMprlData>((int)Param.UpperFlangePlate);
            var ufw = data.ReadDoubleValue((int)Param.UpperFlangeWidth);
            var dw = data.ReadObject<PlateMprlData>((int)Param.LowerFlangePlate);
            var fbw = data.ReadDoubleValue((int)Param.LowerFlangeWidth);
            var wp = data.ReadObject<PlateMprlData>((int)Param.WebPlate);
            var wh = data.ReadDoubleValue((int)Param.WebHeight);
            var fbd = data.ReadDoubleValue((int)Param.LowerFlangeDepth);
            // The formatted text takes the total height, the upper flange width, and the lower
            // flange width plus both web thicknesses, each divided by myUnitLength.
            data.WriteStringValue(string.Format(ResourcesA.GetStringResource(Res.Id.AntiRustThickness_m), wh / myUnitLength, ufw / myUnitLength, (fbw + wp.ThickImperial * 2) / myUnitLength));

            var reason = "";
            var c1 = CheckGeometry(ufw, ref reason);
            var c2 = CheckGeometry(fbw, ref reason);
            var c3 = CheckGeometry(wh, ref reason);

            // CheckGeometry appends to reason for any failing dimension. A non-empty reason stops
            // validation before any clamping.
            if (reason != "")
            {
                result.IsOk = false;
                result.Message = reason;
                return result;
            }

            // The lower flange plus two webs must fit within the upper flange. For example, ufw
            // 0.3, web 0.01 and fbw 0.29 give 0.31 > 0.3, so fbw becomes 0.28.
            if (fbw + 2 * wp.ThickImperial > ufw)
                data.WriteDoubleValue((int)Param.LowerFlangeWidth, ufw - 2 * wp.ThickImperial);

            // The lower flange must fit under the upper flange. For example, wh 0.2 and both
            // flanges 0.01 with fbd 0.185 give 0.195 > 0.19, so fbd becomes 0.18.
            if (fbd + dw.ThickImperial > wh - uf.ThickImperial)
                data.WriteDoubleValue((int)Param.LowerFlangeDepth, wh - dw.ThickImperial - uf.ThickImperial);

            result.IsOk = true;
            result.ResultData = data;
            return result;
        }

        public System.Windows.Media.Imaging.BitmapImage HelpPicture()
        {
            return null;
        }

        /// <summary>
        /// Only for a conversion to version 3 from a lower version, the upper flange thickness is
        /// added to the stored height. For example, 0.19 with a 0.01 flange becomes 0.2.
        /// </summary>
        public override void VersionUpdate(int dataVer, int toVer, WsLib.LibItemData data)
        {
            if (dataVer < 3 && toVer == 3)
            {
                double height = data.ReadDoubleValue((int)Param.WebHeight);
                PlateMprlData top = data.ReadObject<PlateMprlData>((int)Param.UpperFlangePlate);
                data.WriteDoubleValue((int)Param.WebHeight, (height + top.ThickImperial));
            }
        }
    }
}
