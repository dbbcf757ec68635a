/*
 * Serves general-cross-section queries from the context. Every query eagerly loads the table, the
 * parts and the stress points, so callers receive fully populated entities. The grouped query
 * materialises all rows and then groups them in memory by table.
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
    internal class UserMprlGcssQueryService : IUserMprlGcssQueryService
    {
        private readonly UserMprlContext _context;

        public UserMprlGcssQueryService(UserMprlContext context)
        {
            _context = context;
        }

        /// <summary>
        /// All three includes apply to every method, so even filtered results carry their parts and
        /// stress points.
        /// </summary>
        IQueryable<GeneralCrossSection> cssQueryBase => _context.GeneralCrossSections
                    .Include(x => x.Table)
                    .Include(x => x.Parts)
                    .Include(x => x.StressPoints);

        public async Task<List<GeneralCrossSection>> GetAll()
        {
            return await cssQueryBase.ToListAsync();
        }

        /// <summary>
        /// Loads every general cross section and then groups in memory. Tables with no general
        /// cross sections therefore never appear as keys.
        /// </summary>
        public async Task<Dictionary<Table, List<GeneralCrossSection>>> GetAllAndTables()
        {
            return
              (await cssQueryBase
                  .ToListAsync())
                   .GroupBy(x => x.Table)
                   .ToDictionary(x => x.Key, x => x.ToList());
        }

        public async Task<List<GeneralCrossSection>> GetAllByTable(Guid tableId)
        {
            return await cssQueryBase.Where(x => x.Table.Id == tableId)
                .ToListAsync();
        }
    }
}
