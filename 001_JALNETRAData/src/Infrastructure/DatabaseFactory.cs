/*
 * Hands out one core and one LOB Entity Framework context per factory. Each context is created on
 * first request through a lazily built holder, and later requests return that same instance.
 * Disposing the factory disposes both holders, and each holder disposes the context it created.
 */
namespace JALNETRA.Data.Infrastructure
{
    #region DatabaseFactory

    public class DatabaseFactory : Disposable, IDatabaseFactory
    {
        private IDatabase<JALNETRAEntities> _databaseCore;
        private IDatabase<JALNETRALobEntities> _databaseLob;

        protected IDatabase<JALNETRAEntities> DatabaseCore
        {
            get => _databaseCore ?? (_databaseCore = new DatabaseCore());
        }

        protected IDatabase<JALNETRALobEntities> DatabaseLob
        {
            get => _databaseLob ?? (_databaseLob = new DatabaseLob());
        }

        public JALNETRALobEntities GetLob()
        {
            return DatabaseLob.Get();
        }

        public JALNETRAEntities Get()
        {
            return DatabaseCore.Get();
        }

        protected override void DisposeCore()
        {
            DatabaseCore.Dispose();
            DatabaseLob.Dispose();
        }
    }

    #endregion DatabaseFactory
}
