using System;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Sync;
using SyneLin.Common;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>
    /// Makes the library item of a fastener type. The bolt assembly (its type id 82FA151D-...) is
    /// the one type the program asks for; its data holds the assembly's name (as the data's short
    /// name), its diameter (id 2, metres) and its bolt grade's material (id 4).
    /// </summary>
    public class FastenerLibFactory
    {
        public static readonly Guid BoltAssemblyTypeId = new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910");

        public const int DiameterId = 2;

        public const int BoltGradeId = 4;

        public IFastenerLibItem CreateType(Guid typeId)
        {
            if (typeId != BoltAssemblyTypeId)
            {
                throw new ArgumentException("No fastener library item has the type " + typeId + ".", nameof(typeId));
            }

            return new BoltAssemblyLibItem();
        }

        private sealed class BoltAssemblyLibItem : IFastenerLibItem
        {
            public LibItemDefine GetDefine()
            {
                var define = new LibItemDefine { ItemId = BoltAssemblyTypeId };
                define.AddDouble(DiameterId, string.Empty, string.Empty, 0.0, TypeUnit.Length);
                define.AddObject(BoltGradeId, string.Empty, string.Empty, new SyneLin.WsLibCssService.MaterialMprlData(), true, TypeUnit.Number);
                return define;
            }

            /// <summary>The assembly's name and diameter; the grade's material stays as the data holds it.</summary>
            public void FromCM(LibItemData libData, BoltAssembly boltAssembly, IMaterialContainerConversionTable convTable)
            {
                libData.ShortName = boltAssembly.BoltAssemblyName;
                libData.WriteDouble(DiameterId, boltAssembly.Diameter);
            }
        }
    }
}
