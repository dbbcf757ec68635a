using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;

namespace SyneLin.MprlModel
{
    /// <summary>
    /// The application's material and product library storage, as the services that read it share it (none
    /// until the application opens one), and its tables' elements read from it.
    /// </summary>
    public static class MprlSimpleService
    {
        public static IStorage MprlStorage { get; set; }

        /// <summary>The headers of the table's elements (none when the storage has no such table).</summary>
        public static IList<IMprlElementHeader> GetMprlElements(Guid tableId) => MprlStorage.GetTable(tableId) ?? new List<IMprlElementHeader>();

        /// <summary>The element of that id in the table; null when the table has none.</summary>
        public static IMprlElement GetMprlElement(Guid tableId, Guid elementId)
        {
            IMprlElementHeader header = MprlStorage.GetElementById(tableId, elementId);
            return header == null ? null : MprlStorage.GetElement(header);
        }

        /// <summary>
        /// The fastener tables that hold fasteners of the kind named (a FastenerType's name), each
        /// with its id and the design code of its country.
        /// </summary>
        public static MprlTablesInfo GetFastenerTables(string fastenerType)
        {
            var kind = (FastenerType)Enum.Parse(typeof(FastenerType), fastenerType);
            var tables = MprlStorage.GetDatabaseTree(new MprlFilter { ContainerType = TableContainerType.Fastener })
                .Where(t => GetMprlElements(t.TableUniqueID).Take(1).Select(h => MprlStorage.GetElement(h)).OfType<IMprlFastener>().Any(f => f.TypeOfFastener == kind))
                .Select(t => new MprlTableInfo { Id = t.TableUniqueID, CountryCode = t.CountryCode.GetCodeType() });
            return new MprlTablesInfo { Tables = tables.ToList() };
        }
    }

    /// <summary>Tables of the library.</summary>
    public class MprlTablesInfo
    {
        public List<MprlTableInfo> Tables { get; set; } = new List<MprlTableInfo>();
    }

    /// <summary>A table of the library: its id and the design code of its country.</summary>
    public class MprlTableInfo
    {
        public Guid Id { get; set; }

        public SyneLin.WsLibCssService.CodeType CountryCode { get; set; }
    }
}
