using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The plate part of a library command: the plate's material (under id 150, as the weld's material: a material
    /// of the connection by its id, else by name) and its thickness (PlateMprlData under id 151), their check and
    /// their copy from and to the command data's plate.
    /// </summary>
    public class PlateDataSubLib
    {
        public const int MaterialId = 150;

        public const int PlateId = 151;

        /// <summary>The plate's properties by their ids, for the commands that show or hide them all.</summary>
        public enum myID
        {
            Material = MaterialId,
            Plate = PlateId,
        }

        private readonly double defaultThickness;

        /// <param name="defaultThickness">The thickness (m) a new plate starts with.</param>
        public PlateDataSubLib(double defaultThickness)
        {
            this.defaultThickness = defaultThickness;
        }

        public void AddMyDefine(LibItemDefine def, IConnectionEditorContext context, UnitsProvider unitsProvider)
        {
            def.AddObject(MaterialId, Resources.MaterialCaption, Resources.MaterialCaption, new MaterialMprlData(), true, TypeUnit.None);
            def.AddObject(PlateId, Resources.ThicknessCaption, Resources.ThicknessCaption, new PlateMprlData { Thickness = this.defaultThickness }, true, TypeUnit.Thickness);
        }

        /// <summary>The reason a thickness is refused (a negative one), else null.</summary>
        public static string ValidatePlateThickness(double thickness, UnitsProvider unitsProvider)
            => thickness < 0.0 ? string.Format(Resources.NegativeValue, Resources.ThicknessCaption) : null;

        public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool singlePlate)
            => ValidatePlateThickness(data.ReadObject<PlateMprlData>(PlateId).Thickness, null);

        public void FromCM(LibItemData libData, GeneralPlateData cmdData, IConnectionEditorContext context)
        {
            libData.WritePlateThickness(cmdData.Thickness);
            MaterialMprlData material = context?.DataWs == null ? null : LibCmdTools.ParseMaterial(cmdData.PlateMaterialName, context.DataWs);
            libData.WriteObject(MaterialId, material ?? new MaterialMprlData());
        }

        /// <summary>The material goes as "#id" of the connection's material, else by its library name or name.</summary>
        public void ToCM(GeneralPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.Thickness = libData.ReadObject<PlateMprlData>(PlateId).Thickness;
            MaterialMprlData material = libData.ReadObject<MaterialMprlData>(MaterialId);
            cmdData.PlateMaterialName = material.Id >= 1 ? "#" + material.Id : material.MprlName ?? material.Name;
        }
    }
}
