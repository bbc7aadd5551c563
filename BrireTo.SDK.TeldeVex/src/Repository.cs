/*
 * Gives async access to the SQLite table of one entity type. Built from a path, the constructor
 * starts InitAsync, which opens the connection, creates the table when it is missing, calls
 * CreateTableAsync again when no Id column is found, and checks the type of the Id property; that
 * task is kept in Initialized. Built from a connection, the repository keeps that connection and
 * starts no set-up. The first group of methods runs InitAsync only when no connection is set,
 * while the async members go through ReadyAsync, which waits for Initialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Linq.Expressions;
using System.Linq;
using SQLite;
using BrireTo.SDK.TeldeVex.Interface;

namespace BrireTo.SDK.TeldeVex
{
    public class Repository<TEntity> : IRepository<TEntity> where TEntity : IEntity, new()
    {
        /// <summary>
        /// Path given to the first constructor; it stays null when the repository is built from a
        /// connection, and InitAsync then throws.
        /// </summary>
        private readonly string _dbPath;
        /// <summary>
        /// Assigned by the connection constructor or by InitAsync before its first await; every
        /// query goes through it.
        /// </summary>
        private SQLiteAsyncConnection _db;

        /// <summary>
        /// Task of the set-up started by the path constructor; it stays null for the connection
        /// constructor, and ReadyAsync uses that to decide whether to run InitAsync.
        /// </summary>
        public Task Initialized { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Repository(string dbPath)
        {
            _dbPath = dbPath;
            // InitAsync runs synchronously up to its first await, so _db is set before the
            // constructor returns; a blank path surfaces as an ArgumentException inside this task,
            // not from the constructor.
            Initialized = InitAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Repository(SQLiteAsyncConnection db) => _db = db;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task InitAsync()
        {
            if (string.IsNullOrWhiteSpace(_dbPath))
                throw new ArgumentException("InitAsync: _dbPath int [" + _dbPath + "]");

            // Keeps a connection that is already set rather than opening a second one.
            _db = _db ?? new SQLiteAsyncConnection(_dbPath);

            var tableNames = Utilities.GetTableNames();

            // For a table that does not exist yet this returns an empty list, which is why it is
            // read again after the table is created.
            var columns = await _db.GetTableInfoAsync(typeof(TEntity).Name);

            var type = typeof(TEntity);
            var tableName = type.Name;
            // Names are compared ignoring case, so a table named customer counts as existing for
            // an entity type named Customer.
            var tableExists = tableNames.Contains(tableName, StringComparer.InvariantCultureIgnoreCase);
            if (!tableExists)
            {      
                Printer.Debug("tName [" + tableName + "] does not exit.  Create new");
                await _db.CreateTableAsync<TEntity>().ConfigureAwait(false);

                columns = await _db.GetTableInfoAsync(typeof(TEntity).Name);
            }

            var idColumns = columns.Where(ci => ci.Name.Equals("Id", StringComparison.InvariantCultureIgnoreCase));
            var idExists = idColumns.Any();

            if (!idExists)
            {

                Printer.Debug("Id does not exit.  Create new");
                // On an existing table, CreateTableAsync adds the mapped columns the table lacks,
                // which is how an Id property gets its column.
                await _db.CreateTableAsync<TEntity>().ConfigureAwait(false);                      
                
                columns = await _db.GetTableInfoAsync(typeof(TEntity).Name);
                idColumns = columns.Where(ci => ci.Name.Equals("Id", StringComparison.InvariantCultureIgnoreCase));
                idExists = idColumns.Any();
            }

            if (idExists)
            {
                var idColumn = idColumns.First();
                // Null when the entity has no public property named Id, which then fails the type
                // check below.
                var idType = type.GetProperty("Id")?.PropertyType.Name;
                Printer.Debug("Id exists.");
                Printer.Debug("idType[" + idType + "] ci.Name[" + idColumn.Name + "]");

                // Only Guid and int keys pass; for example, a long Id reports Int64 and throws.
                if (!(idType == "Guid" || idType == "Int32"))
                    throw new Exception("Id exists in a table and is of wrong type [" + idType + "] expectdd GUID or int" );      
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<int> Insert(TEntity entity)
        {
            // Set-up runs here only when no connection is set; once _db is assigned, this does not
            // wait for Initialized.
            if (_db == null)
                await InitAsync();

            return await _db.InsertAsync(entity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<int> Update(TEntity entity)
        {
            if (_db == null)
                await InitAsync();
            
            return await _db.UpdateAsync(entity);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<int> Delete(TEntity entity)
        {
            if (_db == null)
                await InitAsync();
            return await _db.DeleteAsync(entity);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<int> Delete(IEnumerable<TEntity> entities)
        {
            if (_db == null)
                await InitAsync();
            
            int count = 0;

            // Each entity is deleted by its own call and the counts are summed; an empty sequence
            // returns 0.
            foreach (var entity in entities)
                count += await _db.DeleteAsync(entity);
            
            return count;
        }

        #region Queries

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<TEntity>> Get()
        {
            if (_db == null)
                await InitAsync();

            // Rows come back in the order SQLite returns them, with no sorting applied.
            return await _db.Table<TEntity>().ToListAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<TEntity> Get(int id)
        {
            if (_db == null)
                await InitAsync();

            // FindAsync looks the row up by primary key and gives null when no row matches.
            return await _db.FindAsync<TEntity>(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<TEntity>> Get<TValue>(Expression<Func<TEntity, bool>> predicate = null, Expression<Func<TEntity, TValue>> orderBy = null)
        {
            if (_db == null)
                        await InitAsync();

            // Both filters are optional: with neither, every row is returned; the predicate is
            // applied before the ascending sort.
            var query = _db.Table<TEntity>();

            if (predicate != null)
                query = query.Where(predicate);

            if (orderBy != null)
                query = query.OrderBy(orderBy);

            return await query.ToListAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<TEntity> Get(Expression<Func<TEntity, bool>> predicate)
        {
            if (_db == null)
                await InitAsync();

            // Returns the first row that matches the predicate, or null when none does.
            return await _db.FindAsync<TEntity>(predicate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncTableQuery<TEntity> AsQueryable()
        {
            if (_db == null)
            {
                // Blocks the calling thread until set-up finishes, because this method returns a
                // query object rather than a task.
                var t = InitAsync();
                t.Wait();
            }

            return _db.Table<TEntity>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<List<TEntity>> QueryAsync(string query, params string[] strings)
        {
            if (_db == null)
                InitAsync().Wait();

            // Each string is bound, in order, to a ? placeholder in the SQL text rather than
            // pasted into it.
            return _db.QueryAsync<TEntity>(query, strings);

        }

        #endregion

        #region Async members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<TEntity>> GetWhere(Expression<Func<TEntity, bool>> predicate)
        {
            await ReadyAsync();

            return await _db.Table<TEntity>().Where(predicate).ToListAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<TEntity> GetFirstOrNullWhere(Expression<Func<TEntity, bool>> predicate)
        {
            await ReadyAsync();

            return await _db.Table<TEntity>().Where(predicate).FirstOrDefaultAsync();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<List<TEntity>> GetAllAsync() => Get();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<int> SaveAsync(TEntity entity)
        {
            await ReadyAsync();

            // A new row whose auto-increment key is not set yet is inserted, so SQLite gives it its
            // key; a row with its key is written whole, key included, replacing the one stored.
            var key = (await _db.GetMappingAsync<TEntity>()).PK;
            // Convert.ToInt64 runs only for auto-increment keys, so a Guid key always goes to
            // InsertOrReplaceAsync; an entity with Id 0 is inserted and gets a new key, while one
            // with Id 5 replaces row 5.
            if (key != null && key.IsAutoInc && Convert.ToInt64(key.GetValue(entity)) == 0)
                return await _db.InsertAsync(entity);
            return await _db.InsertOrReplaceAsync(entity);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<int> UpdateAsync(TEntity entity) => Update(entity);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<int> UpdateRowsAsync(IEnumerable<TEntity> entities)
        {
            await ReadyAsync();

            // Returns the total number of rows updated across all the entities.
            return await _db.UpdateAllAsync(entities);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<int> DeleteAsync(TEntity entity) => Delete(entity);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<int> DeleteAsync(object primaryKey)
        {
            await ReadyAsync();

            // Deletes by key alone, so no entity needs to be loaded first; returns 0 when no row
            // has that key.
            return await _db.DeleteAsync<TEntity>(primaryKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<int> DeleteWhereAsync(Expression<Func<TEntity, bool>> predicate)
        {
            await ReadyAsync();

            // Returns how many rows the predicate removed.
            return await _db.Table<TEntity>().DeleteAsync(predicate);
        }

        /// <summary>
        /// Waits for the table set-up started by the constructor, or runs it when the repository was
        /// built without it.
        /// </summary>
        private async Task ReadyAsync()
        {
            // Awaiting an Initialized task that has already finished returns at once, and rethrows
            // its exception on every call if set-up failed.
            if (Initialized != null)
                await Initialized;
            else if (_db == null)
                await InitAsync();
        }

        #endregion

    }
}
