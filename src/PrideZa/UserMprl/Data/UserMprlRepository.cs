/*
 * Wraps a DbSet and its owning DbContext as a generic repository. Add, Update and Remove each
 * change the tracker and then call SaveChangesAsync on the whole context, so any other pending
 * changes in that context are saved too.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.UserMprl.Infrastructure.Entities;
using Microsoft.EntityFrameworkCore;

namespace PrideZa.UserMprl.Data
{
    internal class UserMprlRepository<T> : IUserMprlRepository<T> where T : EntityBase
    {
        private readonly DbContext _context;
        private readonly DbSet<T> _dbSet;

        /// <summary>
        /// The DbSet is expected to belong to the context passed alongside it, since saves and
        /// state checks go through the context.
        /// </summary>
        public UserMprlRepository(DbContext context, DbSet<T> dbSet)
        {
            _context = context;
            _dbSet = dbSet;
        }

        public async Task Add(T entity, CancellationToken cancellationToken = default)
        {
            _dbSet.Add(entity);
            await _context.SaveChangesAsync(cancellationToken);
        }

        public async Task<T?> Get(Guid id, CancellationToken cancellationToken = default)
        {
            // FindAsync first checks entities the context already tracks and queries the database
            // only if none match; it yields null when nothing has this key.
            return await _dbSet.FindAsync(new object[] { id }, cancellationToken);
        }

        public Task<List<T>> GetAll(CancellationToken cancellationToken = default)
        {
            return _dbSet.ToListAsync(cancellationToken);
        }

        public async Task<bool> Remove(T entity, CancellationToken cancellationToken = default)
        {
            _dbSet.Remove(entity);
            // Removing an entity that is only in the Added state just stops tracking it, leaving
            // it Detached. In that case nothing is saved and false is returned.
            if (_context.Entry(entity).State == EntityState.Detached)
            {
                return false;
            }
            await _context.SaveChangesAsync(cancellationToken);
            return true;
        }

        public Task Update(T entity, CancellationToken cancellationToken = default)
        {
            // Attaching first lets an untracked entity be updated. Marking it Modified then makes
            // the save write all of its properties, not just the changed ones.
            _dbSet.Attach(entity);
            _context.Entry(entity).State = EntityState.Modified;
            return _context.SaveChangesAsync(cancellationToken);
        }
    }
}
