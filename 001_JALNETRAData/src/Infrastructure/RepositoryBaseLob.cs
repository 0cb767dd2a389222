/*
 * Entity Framework repository over the factory's LOB context, parallel to RepositoryBase. It binds
 * the base class to the LOB context and adds a batched BulkAdd. BulkAdd saves after each full
 * batch, swaps in a fresh LOB context, and commits everything inside one TransactionScope.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Transactions;
using JALNETRA.Domain.Entities;
using System.Data.Entity.Validation;
using System.Data.Entity.Core;

namespace JALNETRA.Data.Infrastructure
{
    #region RepositoryBaseLob

    public abstract class RepositoryBaseLob<T> : RepositoryBaseDefault<T> where T : class
    {
        /// <summary>
        /// Filled the first time DataContext is read, which the base constructor does through
        /// DataContextDbset, so BulkAdd can read the field directly.
        /// </summary>
        private JALNETRALobEntities _dataContext;

        #region Constructors

        protected RepositoryBaseLob(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        #endregion Constructors

        #region Methods

        #region virtual

        protected override void DataContextDbset()
        {
            // Called from the base constructor; reading DataContext here is what fills
            // _dataContext.
            _dbset = DataContext.Set<T>();
        }

        #endregion virtual

        #region BulkAdd

        /// <summary>
        /// BulkAdd using TransactionScope
        /// </summary>
        public virtual void BulkAdd(IEnumerable<T> listEntity, int recordsPerContext)
        {
            try
            {
                using (var transaction = new TransactionScope())
                {
                    // Turns off automatic change detection on the shared LOB context for the first
                    // batch. Fresh contexts get the same setting in AddToContext.
                    _dataContext.Configuration.AutoDetectChangesEnabled = false;
                    var context = _dataContext;
                    int count = 0;
                    foreach (var entityToInsert in listEntity)
                    {
                        ++count;
                        // The context may be swapped for a new one after each batch, so the local
                        // must be reassigned with the returned context.
                        context = AddToContext(context, entityToInsert, count, recordsPerContext, true);
                    }
                    // Saves the final partial batch. With 25 entities and 10 per context,
                    // AddToContext saved 20 and this call saves the last 5.
                    context.SaveChanges();
                    // Only a fresh context created by batching is disposed; the shared one stays
                    // with the factory.
                    if (context != _dataContext)
                        context.Dispose();
                    // Without this call, as when any save throws, disposing the scope rolls back
                    // every batch.
                    transaction.Complete();
                }
            }
            catch (EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        private JALNETRALobEntities AddToContext(JALNETRALobEntities context, T entity, int count, int commitCount, bool recreateContext)
        {
            try
            {
                context.Set<T>().Add(entity);

                // A recordsPerContext of zero makes this modulo throw DivideByZeroException. When
                // it is 10, batches are saved at counts 10, 20, 30 and so on.
                if (count % commitCount == 0)
                {
                    context.SaveChanges();
                    if (recreateContext)
                    {
                        // The factory's shared instance is kept, since other repositories still
                        // hold it; only a context created here is disposed.
                        if (context != _dataContext)
                            context.Dispose();
                        // This replacement does not come from the factory, so BulkAdd disposes it
                        // when done.
                        context = new JALNETRALobEntities();
                        context.Configuration.AutoDetectChangesEnabled = false;
                    }
                }
            }
            catch (EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }

            return context;
        }

        #endregion BulkAdd

        #endregion Methods

        #region Properties

        /// <summary>
        /// This hides the base DataContext with the LOB context, which the base also uses.
        /// </summary>
        protected new JALNETRALobEntities DataContext
        {
            // Fetches the LOB context from the factory once and keeps it for the repository's
            // life.
            get { return _dataContext ?? (_dataContext = DatabaseFactory.GetLob()); }
        }

        protected override DbContext DerivedDataContext()
        {
            return DataContext;
        }
        #endregion Properties

    }

    #endregion RepositoryBaseLob

}
