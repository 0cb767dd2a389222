/*
 * Supplies the LOB Entity Framework context to the factory. It creates the context on the first
 * Get and returns that same instance on later calls until Dispose.
 */
using System.Data.Entity;
using JALNETRA.Common.Log;

namespace JALNETRA.Data.Infrastructure
{
    #region DatabaseLob

    /// <summary>
    /// The LOB counterpart of DatabaseCore: one lazily created JALNETRALobEntities per instance.
    /// </summary>
    internal class DatabaseLob : IDatabase<JALNETRALobEntities>
    {
        private readonly LogDBManager _log = new LogDBManager();
        private JALNETRALobEntities _dataContext;

        public void Dispose()
        {
            _dataContext?.Dispose();
        }

        public JALNETRALobEntities Get()
        {
            if (_dataContext == null)
            {
                _dataContext = new JALNETRALobEntities();
            }

            // The SQL log hook is set again on every Get, so each statement the context issues
            // goes to the debug database log.
            _dataContext.Database.Log = s => _log.LogDatabaseDebug(GetType(), s);

            return _dataContext;
        }
    }

    #endregion DatabaseLob
}
