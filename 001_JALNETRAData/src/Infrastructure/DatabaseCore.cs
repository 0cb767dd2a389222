using System.Data.Entity;
using JALNETRA.Common.Log;

namespace JALNETRA.Data.Infrastructure
{
    #region DatabaseCore

    /// <summary>
    /// Holds one lazily created JALNETRAEntities per instance, so every caller of the same DatabaseCore
    /// shares one context and one change tracker.
    /// </summary>
    internal class DatabaseCore : IDatabase<JALNETRAEntities>
    {
        private readonly LogDBManager _log = new LogDBManager();
        private JALNETRAEntities _dataContext;

        public void Dispose()
        {
            _dataContext?.Dispose();
        }

        public JALNETRAEntities Get()
        {
            if (_dataContext == null)
            {
                _dataContext = new JALNETRAEntities();
            }

            // Runs on every Get call and replaces the previous log delegate, so SQL is logged once
            // rather than once per call.
            _dataContext.Database.Log = s => _log.LogDatabaseDebug(GetType(), s);

            return _dataContext;
        }
    }

    #endregion DatabaseCore
}
