/*
 * Answers cross-section queries over an Entity Framework context. Each query starts from one
 * shared base query that eagerly loads the owning table. The grouped variants run the query first,
 * then group the loaded rows in memory by their table.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.UserMprl.Infrastructure;
using PrideZa.UserMprl.Infrastructure.Entities;
using Microsoft.EntityFrameworkCore;

namespace PrideZa.UserMprl.Data
{
    internal class UserMprlCssQueryService : IUserMprlCssQueryService
    {
        private readonly UserMprlContext _context;

        public UserMprlCssQueryService(UserMprlContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Built anew on each access, so every method composes its own filter onto a fresh query
        /// that already includes the table navigation.
        /// </summary>
        IQueryable<CrossSection> cssQueryBase => _context.CrossSections
                    .Include(e => e.Table);

        public async Task<Dictionary<Table, List<CrossSection>>> GetAllAndTables(Guid shapeId)
        {
            // Grouping happens after ToListAsync, on loaded entities. Rows that share a table end
            // up under the same key instance, provided the context resolves them to one tracked
            // Table.
            return
                (await cssQueryBase
                    .Where(x => x.Shape.TypeId == shapeId)
                    .ToListAsync())
                     .GroupBy(x => x.Table)
                     .ToDictionary(x => x.Key, x => x.ToList());
        }

        public async Task<Dictionary<Table, List<CrossSection>>> GetAllAndTables()
        {
            return
              (await cssQueryBase
                  .ToListAsync())
                   .GroupBy(x => x.Table)
                   .ToDictionary(x => x.Key, x => x.ToList());
        }

        /// <summary>
        /// The shape is used only in the filter and is not loaded onto the returned entities.
        /// </summary>
        public Task<List<CrossSection>> GetAllByShape(Guid shapeId) =>
            cssQueryBase.Where(x => x.Shape.TypeId == shapeId)
            .ToListAsync();

        public Task<List<CrossSection>> GetAllByTable(Guid tableId) =>
            cssQueryBase.Where(x => x.Table.Id == tableId)
            .ToListAsync();

        /// <summary>
        /// Returns null when no row has this exact name. If several match, the query sets no order,
        /// so which one comes back is left to the database.
        /// </summary>
        public async Task<CrossSection?> GetByName(string name) =>
            await cssQueryBase.Where(x => x.Name == name).FirstOrDefaultAsync();
    }
}
