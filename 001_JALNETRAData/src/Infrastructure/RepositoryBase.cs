/*
 * Entity Framework repository over the core context. It binds the base class to the factory's
 * shared core context and adds BulkAdd, which inserts a sequence in batches inside one
 * TransactionScope. After each full batch it saves and replaces the context so the change tracker
 * stays small. Every fresh context is created here and disposed here, and this class never
 * disposes the factory's shared context.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Transactions;
using System.Data.Entity.Core;
using System.Data.Entity.Validation;

namespace JALNETRA.Data.Infrastructure
{
    #region RepositoryBase

    public abstract class RepositoryBase<T> : RepositoryBaseDefault<T> where T : class
    {
        /// <summary>
        /// Cached on the first read of DataContext and kept as the same instance for the
        /// repository's life.
        /// </summary>
        private JALNETRAEntities _dataContext;

        #region Constructors

        protected RepositoryBase(IDatabaseFactory databaseFactory) : base(databaseFactory)
        {
        }

        #endregion Constructors

        #region Methods

        #region virtual

        /// <summary>
        /// Runs from the base constructor, so the set comes from the core context that DataContext
        /// returns below.
        /// </summary>
        protected override void DataContextDbset()
        {
            _dbset = DataContext.Set<T>();
        }

        #endregion virtual

        #region BulkAdd

        /// <summary>
        /// BulkAdd using TransactionScope
        /// </summary>
        public virtual void BulkAdd(IEnumerable<T> listEntity, int recordsPerContext)
        {
            var context = DataContext;
            // Saved so the finally block can restore the shared context's setting whatever
            // happens.
            bool autoDetectChanges = context.Configuration.AutoDetectChangesEnabled;
            try
            {
                // All batch saves run inside this scope, including those on freshly created
                // contexts. Leaving the scope without Complete, as any exception does, rolls them
                // all back.
                using (var transaction = new TransactionScope())
                {
                    // Starts from the shared context returned by DataContext.
                    context.Configuration.AutoDetectChangesEnabled = false;
                    int count = 0;
                    foreach (var entityToInsert in listEntity)
                    {
                        ++count;
                        // The returned context must replace the local one, because AddToContext
                        // may have created a new one.
                        context = AddToContext(context, entityToInsert, count, recordsPerContext, true);
                    }
                    // Saves the last, partial batch. With 250 entities and 100 per context,
                    // AddToContext has already saved 200 and this call saves the other 50.
                    context.SaveChanges();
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
            finally
            {
                // Disposes the last fresh context, if batching created one.
                if (context != DataContext)
                {
                    context.Dispose();
                }
                DataContext.Configuration.AutoDetectChangesEnabled = autoDetectChanges;
            }
        }

        private JALNETRAEntities AddToContext(JALNETRAEntities context, T entity, int count, int commitCount, bool recreateContext)
        {
            try
            {
                context.Set<T>().Add(entity);

                // recordsPerContext must be positive, because zero makes this modulo throw
                // DivideByZeroException.
                if (count % commitCount == 0)
                {
                    context.SaveChanges();
                    if (recreateContext)
                    {
                        // The factory's shared instance is left open for other repositories.
                        if (context != DataContext)
                        {
                            context.Dispose();
                        }
                        // Later entities go to this new context, which also skips automatic change
                        // detection.
                        context = new JALNETRAEntities();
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
        /// Hides the base DataContext with the typed core context, and DerivedDataContext hands
        /// this same instance to the base class.
        /// </summary>
        protected new JALNETRAEntities DataContext
        {
            get { return _dataContext ?? (_dataContext = DatabaseFactory.Get()); }
        }

        protected override DbContext DerivedDataContext()
        {
            return DataContext;
        }
        #endregion Properties

    }

    #endregion RepositoryBase

}
