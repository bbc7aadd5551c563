using System;
using System.Linq.Expressions;
using System.Collections.Generic;

using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SQLite;

namespace BrireTo.SDK.TeldeVex.Interface
{
    /// <summary>
    /// Data access for one entity type; the int results are row counts reported by SQLite.
    /// </summary>
    public interface IRepository<TEntity> where TEntity : IEntity, new()
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<List<TEntity>> Get();

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<TEntity> Get(int id);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<List<TEntity>> Get<TValue>(Expression<Func<TEntity, bool>> predicate = null, Expression<Func<TEntity, TValue>> orderBy = null);

        /// <summary>
        /// Yields the first row matching the predicate, or the default value when none match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<TEntity> Get(Expression<Func<TEntity, bool>> predicate);

        /// <summary>
        /// Exposes the table for further SQLite-net query composition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        AsyncTableQuery<TEntity> AsQueryable();

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> Insert(TEntity entity);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> Update(TEntity entity);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> Delete(TEntity entity);

        /// <summary>
        /// Runs raw SQL with the strings bound to its parameters in order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<List<TEntity>> QueryAsync(string query, params string[] strings);

        /// <summary>
        /// Deletes each entity separately and returns the total count of rows removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> Delete(IEnumerable<TEntity> entities);

        /// <summary>
        /// All rows matching the predicate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<List<TEntity>> GetWhere(Expression<Func<TEntity, bool>> predicate);

        /// <summary>
        /// The first row matching the predicate, or null when none matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<TEntity> GetFirstOrNullWhere(Expression<Func<TEntity, bool>> predicate);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<List<TEntity>> GetAllAsync();

        /// <summary>
        /// Inserts the entity, or replaces the row that has its key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> SaveAsync(TEntity entity);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> UpdateAsync(TEntity entity);

        /// <summary>
        /// Updates the rows of all the entities in one transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> UpdateRowsAsync(IEnumerable<TEntity> entities);

        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> DeleteAsync(TEntity entity);

        /// <summary>
        /// Deletes the row with the given primary key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> DeleteAsync(object primaryKey);

        /// <summary>
        /// Deletes every row matching the predicate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Task<int> DeleteWhereAsync(Expression<Func<TEntity, bool>> predicate);
    }
}
