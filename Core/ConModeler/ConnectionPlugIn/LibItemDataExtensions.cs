using System.Linq;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The library commands' writes of a weld, a plate's thickness and a material into a library item's data, and the read of an enum that may be absent.
    /// </summary>
    public static class LibItemDataExtensions
    {
        /// <summary>
        /// Writes the weld property (WeldDataCmdProp) under the id: its type and size, and as its material the
        /// steel of the parts it joins, the weaker one (lower fu) where they differ. A steel the connection's
        /// materials hold is named by its entry there, another by its name; parts of no material leave the
        /// weld the design code's default.
        /// </summary>
        public static void WriteWeld(this LibItemData libData, WeldTypeCode weldType, double size, IWeldable part1, IWeldable part2, ConnectionDataContract data, int id)
        {
            IMaterial steel = new[] { part1?.Material, part2?.Material }.Where(m => m != null)
                .OrderBy(m => (m as IMatSteel)?.fu ?? double.MaxValue).FirstOrDefault();
            libData.WriteWeld(weldType, size, steel?.Name, data, id);
        }

        /// <summary>Writes the weld property with the material of the one part it is welded to.</summary>
        public static void WriteWeld(this LibItemData libData, WeldTypeCode weldType, double size, IWeldable part, ConnectionDataContract data, int id)
            => libData.WriteWeld(weldType, size, part, null, data, id);

        /// <summary>Writes the weld property with the steel of that name as its material.</summary>
        public static void WriteWeld(this LibItemData libData, WeldTypeCode weldType, double size, string steelName, ConnectionDataContract data, int id)
        {
            MaterialMprlData material = null;
            if (!string.IsNullOrEmpty(steelName))
            {
                material = data?.Materials?.Values.FirstOrDefault(m => m.IdMprl?.Name == steelName || m.IdMprl?.MprlName == steelName)?.IdMprl
                    ?? new MaterialMprlData { Name = steelName, MprlName = steelName };
            }

            libData.WriteObject(id, new WeldDataCmdProp { WeldType = weldType, Size = size, Material = material });
        }

        /// <summary>Writes the plate property (PlateMprlData, by default under PlateDataSubLib's id 151) with the thickness (m).</summary>
        public static void WritePlateThickness(this LibItemData libData, double thickness, int id = PlateDataSubLib.PlateId)
        {
            PlateMprlData plate = libData.ReadObject<PlateMprlData>(id);
            plate.Thickness = thickness;
            libData.WriteObject(id, plate);
        }

        /// <summary>Writes the material property with the connection's material of that id.</summary>
        public static void WriteMaterial(this LibItemData libData, int materialId, int id)
            => libData.WriteObject(id, new MaterialMprlData { Id = materialId });

        /// <summary>Writes the material property with the material by its name.</summary>
        public static void WriteMaterial(this LibItemData libData, IMaterial material, int id)
            => libData.WriteObject(id, new MaterialMprlData { Name = material?.Name, MprlName = material?.Name });

        /// <summary>Reads the enum under the id into value where the data hold it; else value stays as it is.</summary>
        public static bool TryReadEnum<T>(this LibItemData libData, int id, ref T value)
        {
            bool found = libData.TryReadEnum(id, out T read);
            value = found ? read : value;
            return found;
        }
    }
}
