/*
 * Stores cache entries in core.SystemCache through Dapper, on the connection held by the base
 * class. Each operation opens that connection, runs one parameterized statement, and closes it
 * again. Dapper fills the @-parameters from the entity's properties of the same names. Rows are
 * identified by PropKey only. Lookups by numeric id, batch inserts and expression deletes throw
 * NotSupportedException, and GetMany filters the full table in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Repositories
{
    #region SystemCacheRepository

    /// <summary>
    /// Key/value cache repository that uses Dapper and hand-written SQL instead of Entity
    /// Framework, so expression-based lookups other than GetMany are not supported.
    /// </summary>
    public class SystemCacheRepository : RepositoryLightBase<SystemCache>, ISystemCacheRepository
    {
        private const string INSERT_SYSTEM_CACHE =
                    @"INSERT INTO core.SystemCache
(PropKey,
PropValue,
PropExpiresOn)
VALUES
(@PropKey,
@PropValue,
@PropExpiresOn);";

        /// <summary>
        /// Changes the value and expiry of the row with the entity's PropKey. A missing key updates
        /// no row and raises no error.
        /// </summary>
        private const string UPDATE_SYSTEM_CACHE =
                    @"UPDATE core.SystemCache
SET
PropValue = @PropValue,
PropExpiresOn = @PropExpiresOn
WHERE PropKey = @PropKey;";

        /// <summary>
        /// Only PropKey is used, so the entity's other properties do not matter.
        /// </summary>
        private const string DELETE_SYSTEM_CACHE =
                    @"DELETE FROM core.SystemCache 
WHERE PropKey = @PropKey;";


        private const string SELECT_ALL_SYSTEM_CACHE =
                   @"SELECT PropKey,
PropValue,
PropExpiresOn
FROM core.SystemCache;";

        private const string SELECT_SYSTEM_CACHE_BY_KEY =
                   @"SELECT PropKey,
PropValue,
PropExpiresOn
FROM core.SystemCache
WHERE PropKey = @PropKey;";

        #region Constructors

        /// <summary>
        /// Uses the base parameterless constructor, which builds the connection from the configured
        /// connection string named JALNETRAEntities2.
        /// </summary>
        public SystemCacheRepository()
        {
        }

        #endregion Constructors

        /// <summary>
        /// Close runs in a finally block, so a failed insert, such as a duplicate key, does not
        /// leave the connection open.
        /// </summary>
        public override void Add(SystemCache entity)
        {
            Conn.Open();
            try
            {
                Conn.Connection.Execute(INSERT_SYSTEM_CACHE, entity);
            }
            finally
            {
                Conn.Close();
            }
        }

        public override void BulkAdd(IEnumerable<SystemCache> listEntity, int recordsPerContext)
        {
            // Callers must insert entries one at a time with Add.
            throw new NotSupportedException();
        }

        public override void Delete(Expression<Func<SystemCache, bool>> @where)
        {
            throw new NotSupportedException();
        }

        public override void Delete(SystemCache entity)
        {
            Conn.Open();
            // The number of rows deleted is not checked, so an absent key is ignored.
            Conn.Connection.Execute(DELETE_SYSTEM_CACHE, entity);
            Conn.Close();
        }
        
        public override SystemCache Get(Expression<Func<SystemCache, bool>> @where)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<SystemCache> GetAll()
        {
            Conn.Open();
            // Dapper buffers the rows by default, so the result stays readable after Close.
            var systemCaches = Conn.Connection.Query<SystemCache>(SELECT_ALL_SYSTEM_CACHE);
            Conn.Close();

            return systemCaches;
        }

        public override SystemCache GetById(string id)
        {
            Conn.Open();
            // Returns null when no row has this key.
            var systemCache = Conn.Connection.Query<SystemCache>(SELECT_SYSTEM_CACHE_BY_KEY, new { PropKey = id })
                .FirstOrDefault();
            Conn.Close();

            return systemCache;
        }

        public override SystemCache GetById(long id)
        {
            throw new NotSupportedException();
        }

        public override IEnumerable<SystemCache> GetMany(Expression<Func<SystemCache, bool>> @where)
        {
            // Reads every row and filters in memory with the compiled predicate, so any C#
            // condition works but the whole table is loaded.
            return GetAll().Where(@where.Compile()).ToList();
        }

        public override void Update(SystemCache entity)
        {
            Conn.Open();
            Conn.Connection.Execute(UPDATE_SYSTEM_CACHE, entity);
            Conn.Close();
        }

        public void Update(SystemCache entityOriginal, SystemCache entityUpdated)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<SystemCache> GetWherePredicate(Expression<Func<SystemCache, bool>> @where)
        {
            throw new NotSupportedException();
        }

        public SystemCache GetById(params object[] CompositeId)
        {
            throw new NotSupportedException();
        }
    }

    #endregion SystemCacheRepository
}
