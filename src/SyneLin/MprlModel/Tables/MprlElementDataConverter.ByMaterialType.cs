using System;
using System.Linq;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.MprlModel.Tables
{
    public partial class MprlElementDataConverter
    {
        /// <summary>
        /// Builds the typed library element that a data contract stands for, by the material kind it
        /// names under "IMprlMaterial.MaterialType" (the last entry of that name wins, as the welding
        /// contracts write it twice). A contract of another kind, or one that lacks a required value,
        /// gives null.
        /// </summary>
        public static IMprlElement ConvertMprlElementData(MprlElementData source)
        {
            PropertyDescriptor materialType = source.Data.LastOrDefault(x => x.Name == "IMprlMaterial.MaterialType");
            if (materialType == null || !Enum.TryParse(materialType.Value as string, out MaterialType type))
                return null;

            switch (type)
            {
                case MaterialType.Steel:
                    return ConvertMaterialSteel(source);
                case MaterialType.Concrete:
                    return ConvertMaterialConcrete(source);
                case MaterialType.Reinforcement:
                    return ConvertMaterialReinforcement(source);
                case MaterialType.SteelStrands:
                    return ConvertMaterialPrestress(source);
                case MaterialType.Welding:
                    return ConvertMaterialWeld(source);
                case MaterialType.Bolt:
                    return ConvertMaterialBoltGrade(source);
                case MaterialType.HeadedStud:
                    return ConvertMaterialHeadedStudGrade(source);
            }

            return null;
        }
    }
}
