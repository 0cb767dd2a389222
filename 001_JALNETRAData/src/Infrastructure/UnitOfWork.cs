namespace JALNETRA.Data.Infrastructure
{
    /// <summary>
    /// Commits the main and large-object contexts together; each context is created on first use
    /// and kept for the life of this instance.
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        private readonly IDatabaseFactory _databaseFactory;
        private JALNETRAEntities _dataContext;
        private JALNETRALobEntities _dataContextLob;

        public UnitOfWork(IDatabaseFactory databaseFactory)
        {
            _databaseFactory = databaseFactory;
        }

        /// <summary>
        /// The factory whose contexts the given unit of work commits, so that a repository built on
        /// it is committed with it; a new factory for a unit of work of another kind.
        /// </summary>
        public static IDatabaseFactory DatabaseFactoryOf(IUnitOfWork unitOfWork)
        {
            return (unitOfWork as UnitOfWork)?._databaseFactory ?? new DatabaseFactory();
        }

        protected JALNETRAEntities DataContext
        {
            get { return _dataContext ?? (_dataContext = _databaseFactory.Get()); }
        }

        protected JALNETRALobEntities DataContextLob
        {
            get { return _dataContextLob ?? (_dataContextLob = _databaseFactory.GetLob()); }
        }

        public void Commit()
        {
            // The main context is saved first; if it throws, the large-object context is not
            // saved, but if the second save fails the first stays committed.
            DataContext.Commit();
            DataContextLob.Commit();
        }
    }
}
