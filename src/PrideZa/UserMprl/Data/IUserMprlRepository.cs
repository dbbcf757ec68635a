/*
 * Defines a generic repository over entities derived from EntityBase. Each write operation
 * persists its change immediately rather than batching.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.UserMprl.Infrastructure.Entities;

namespace PrideZa.UserMprl.Data
{
    public interface IUserMprlRepository<T> where T : EntityBase
    {
        Task<T?> Get(Guid id, CancellationToken cancellationToken = default);

        Task<List<T>> GetAll(CancellationToken cancellationToken = default);

        Task Update(T entity, CancellationToken cancellationToken = default);

        Task Add(T entity, CancellationToken cancellationToken = default);

        /// <summary>
        /// The boolean reports whether a removal was actually saved.
        /// </summary>
        Task<bool> Remove(T entity, CancellationToken cancellationToken = default);
    }
}
