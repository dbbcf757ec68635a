/*
 * Declares the read-only query contracts for cross sections and general cross sections. Callers
 * can fetch them by shape, by table, by name, or grouped under their owning table.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.UserMprl.Infrastructure.Entities;

namespace PrideZa.UserMprl.Data
{
    public interface IUserMprlCssQueryService
    {
        Task<List<CrossSection>> GetAllByShape(Guid shapeId);

        Task<List<CrossSection>> GetAllByTable(Guid tableId);

        /// <summary>
        /// Only cross sections whose shape has the given type id are loaded, and the result is
        /// keyed by their table.
        /// </summary>
        Task<Dictionary<Table, List<CrossSection>>> GetAllAndTables(Guid shapeId);

        Task<Dictionary<Table, List<CrossSection>>> GetAllAndTables();

        Task<CrossSection?> GetByName(string name);
    }

    public interface IUserMprlGcssQueryService
    {
        Task<List<GeneralCrossSection>> GetAll();

        Task<Dictionary<Table, List<GeneralCrossSection>>> GetAllAndTables();

        Task<List<GeneralCrossSection>> GetAllByTable(Guid tableId);
    }
}
