using System;
using System.Collections.Generic;
using CI.StructModel.Libraries.Material;
using SyneLin.WsLib;

namespace SyneLin.WsLibCssService.Mat
{
    /// <summary>
    /// Makes the library item of a material: its data records the material's name and, once a steel updates it,
    /// the steel's strengths, modulus, Poisson's ratio, mass and thermal expansion by their record ids.
    /// </summary>
    public static class MaterialItemFactory
    {
        public const int NameId = 0;
        public const int FyId = 1;
        public const int FuId = 2;
        public const int EId = 3;
        public const int GId = 4;
        public const int PoissonId = 5;
        public const int UnitMassId = 6;
        public const int ThermalExpansionId = 7;

        public static IMaterialItem Create(MaterialMprlData material, Guid itemId) => new MaterialItem(material, itemId);

        private sealed class MaterialItem : IMaterialItem
        {
            private readonly MaterialMprlData material;

            public MaterialItem(MaterialMprlData material, Guid itemId)
            {
                this.material = material;
                ItemId = itemId;
            }

            public Guid ItemId { get; }

            public MaterialItemDefinition Define()
            {
                var data = new LibItemData { ShortName = material?.Name, Data = new Dictionary<int, DataRec>() };
                data.Data.Add(NameId, new DataWrapper<StringParam>(NameId, new StringParam { Value = material?.Name ?? string.Empty }).Data);
                foreach (int id in new[] { FyId, FuId, EId, GId, PoissonId, UnitMassId, ThermalExpansionId })
                {
                    data.Data.Add(id, new DataWrapper<DoubleParam>(id, new DoubleParam()).Data);
                }

                return new MaterialItemDefinition { InitData = data };
            }

            public void UpdateFromSM(LibItemData data, IMatSteel steel)
            {
                data.WriteDouble(FyId, steel.fy);
                data.WriteDouble(FuId, steel.fu);
                data.WriteDouble(EId, steel.E);
                data.WriteDouble(GId, steel.G);
                data.WriteDouble(PoissonId, steel.Poisson);
                data.WriteDouble(UnitMassId, steel.UnitMass);
                data.WriteDouble(ThermalExpansionId, steel.ThermalExpansion);
            }
        }
    }
}
