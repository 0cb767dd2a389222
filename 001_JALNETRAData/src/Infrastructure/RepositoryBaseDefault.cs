/*
 * Generic Entity Framework repository logic shared by the core and LOB repositories. The derived
 * class supplies the context through DerivedDataContext and fills _dbset from it in
 * DataContextDbset, which the constructor calls once the factory is stored. Add, Update and Delete
 * call no SaveChanges, so their changes stay in the context until it is saved. Queries run through
 * _dbset and return materialized lists or single entities, and every call logs and rethrows two
 * Entity Framework exception types. GetDynamicViewResult is the one path that bypasses the
 * context: it reads a view over a separate connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using JALNETRA.Common.Log;
using JALNETRA.Domain.Entities;
using System.Data.SqlClient;

namespace JALNETRA.Data.Infrastructure
{
    #region RepositoryBaseDefault

    public abstract class RepositoryBaseDefault<T> where T : class
    {
        /// <summary>
        /// Set of T in the derived class's context. DataContextDbset assigns it during
        /// construction, and every data method uses it.
        /// </summary>
        protected IDbSet<T> _dbset;

        /// <summary>
        /// Receives the errors that the data methods catch before rethrowing them.
        /// </summary>
        protected JALNETRA.Common.Log.LogManager _log = new JALNETRA.Common.Log.LogManager();

        #region Constructors

        /// <summary>
        /// The factory must be stored before DataContextDbset runs, because the derived DataContext
        /// getters read it to fetch their context.
        /// </summary>
        protected RepositoryBaseDefault(IDatabaseFactory databaseFactory)
        {
            DatabaseFactory = databaseFactory;
            DataContextDbset();
        }

        #endregion Constructors

        #region Methods

        #region virtual

        /// <summary>
        /// Overridden in the derived classes, and it runs from the base constructor before any
        /// derived constructor body.
        /// </summary>
        protected virtual void DataContextDbset()
        {
            _dbset = DataContext.Set<T>();
        }

        #endregion virtual

        #region Add

        public virtual void Add(T entity)
        {
            try
            {
                // Only marks the entity as Added; the insert happens on the next save of the
                // context.
                _dbset.Add(entity);
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                // Each method logs these two exception types and rethrows with throw, keeping the
                // original stack trace. Other exceptions reach the caller unlogged.
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        #endregion Add

        #region Update

        public virtual void Update(T entity)
        {
            try
            {
                // Attaching and then setting Modified marks every property, so the next save
                // writes all columns of the row. If another instance with the same key is already
                // tracked in this context, Attach throws.
                _dbset.Attach(entity);
                DataContext.Entry(entity).State = EntityState.Modified;
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        public virtual void Update(T entityOriginal, T entityUpdated)
        {
            try
            {
                // If either argument is null, the call does nothing and raises no error.
                if (entityOriginal != null && entityUpdated != null)
                {
                    // Copies the updated values onto the tracked original, so only properties
                    // whose values differ are marked modified and written.
                    DataContext.Entry(entityOriginal).CurrentValues.SetValues(entityUpdated);
                }
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        #endregion Update

        #region Delete

        /// <summary>
        /// Delete a entity
        /// </summary>
        public virtual void Delete(T entity)
        {
            try
            {
                // The entity must already be tracked by this context. It is marked Deleted and
                // removed from the database on the next save.
                _dbset.Remove(entity);
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        /// <summary>
        /// Delete a entity by expression
        /// </summary>
        public virtual void Delete(Expression<Func<T, bool>> where)
        {
            try
            {
                // Matching rows are loaded into the context first, and then each one is marked
                // Deleted. If nothing matches, nothing is removed.
                IEnumerable<T> objects = _dbset.Where<T>(where).AsEnumerable();
                foreach (T obj in objects)
                    _dbset.Remove(obj);
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        #endregion Delete

        #region GetById

        /// <summary>
        /// Example: an id of 42 goes to Find as int 42, while 5000000000 exceeds int.MaxValue and
        /// stays long. Returns null when no row has the key.
        /// </summary>
        public virtual T GetById(long id)
        {
            try
            {
                // Find checks the local tracker before querying, and it needs the key type to
                // match exactly, so an id that fits is passed as int, the type of the keys.
                return _dbset.Find(id >= int.MinValue && id <= int.MaxValue ? (object)(int)id : id);
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        public virtual T GetById(string id)
        {
            try
            {
                // Returns null when no entity has this key.
                return _dbset.Find(id);
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        public virtual T GetById(params object[] CompositeId)
        {
            try
            {
                // The values must follow the order of the key properties in the model, and a wrong
                // count or type makes Find throw.
                return _dbset.Find(CompositeId);
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        #endregion GetById

        #region GetAll

        public virtual IEnumerable<T> GetAll()
        {
            try
            {
                // Loads the whole table into memory.
                return _dbset.ToList();
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        public virtual IEnumerable<T> GetMany(Expression<Func<T, bool>> where)
        {
            try
            {
                // The predicate is translated to SQL, so it may only use members Entity Framework
                // can translate. Results are materialized before returning.
                return _dbset.Where(where).ToList();
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        public virtual IEnumerable<T> GetWherePredicate(Expression<Func<T, bool>> where)
        {
            try
            {
                // Runs the same query as GetMany.
                return _dbset.Where(where).ToList();
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }

        public T Get(Expression<Func<T, bool>> @where)
        {
            try
            {
                // Returns null when nothing matches. With several matches and no ordering, which
                // one comes back is not fixed.
                return _dbset.Where(where).FirstOrDefault();
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException ex)
            {
                _log.LogError(this.GetType(), ex);
                throw;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                _log.LogError(this.GetType(), ex.DbEntityValidationExceptionToString());
                throw;
            }
        }


        #endregion GetAll

        #region GetDynamicView

        protected virtual IEnumerable<dynamic> GetDynamicViewResult(string viewName)
        {
            List<Dictionary<string, dynamic>> dynamicResult = new List<Dictionary<string, dynamic>>();

            // Opens its own connection with the same provider and connection string instead of
            // using the context's connection.
            using (DbConnection oConn = DbProviderFactories.GetFactory(DataContext.Database.Connection).CreateConnection())
            {
                oConn.ConnectionString = DataContext.Database.Connection.ConnectionString;
                DbCommand oCmd = oConn.CreateCommand();
                SqlCommandBuilder commandBuilder = new SqlCommandBuilder();
                // Strips the brackets from each dot-separated part and quotes it, so dbo.[Orders]
                // becomes [dbo].[Orders]. A null name becomes [].
                string quotedViewName = string.Join(".", (viewName ?? string.Empty).Split('.').Select(part => commandBuilder.QuoteIdentifier(part.Trim('[', ']'))));
                oCmd.CommandText = string.Format("select * from {0}", quotedViewName);

                oConn.Open();
                DbDataReader sdr = oCmd.ExecuteReader();

                // An empty view gives an empty list.
                if (sdr.HasRows)
                {
                    while (sdr.Read())
                    {
                        Dictionary<string, dynamic> result = new Dictionary<string, dynamic>();
                        for (int i = 0; i < sdr.FieldCount; i++)
                        {
                            // Uppercases the first letter of each column name, so orderDate
                            // becomes the key OrderDate. Names that then collide overwrite the
                            // earlier value in the row.
                            string tm = sdr.GetName(i).Substring(0, 1).ToUpper() + sdr.GetName(i).Substring(1, sdr.GetName(i).Length - 1);
                            // Database nulls are stored as DBNull.Value, not as null.
                            result[tm] = sdr.GetValue(i);
                        }
                        dynamicResult.Add(result);
                    }
                }

                sdr.Close();
            }
            // Each row is one dictionary from adjusted column name to value.
            return dynamicResult.ToList();
        }

        #endregion GetDynamicView

        #endregion Methods

        #region Properties

        /// <summary>
        /// Set once by the constructor; the derived classes fetch their contexts from it.
        /// </summary>
        protected IDatabaseFactory DatabaseFactory
        {
            get;
            private set;
        }

        /// <summary>
        /// The context of the derived repository (core or LOB), so the base methods work on the
        /// same context as _dbset.
        /// </summary>
        protected DbContext DataContext
        {
            // Resolved through the derived class on every read and never cached here.
            get { return DerivedDataContext(); }
        }

        protected abstract DbContext DerivedDataContext();

        #endregion Properties

    }

    #endregion RepositoryBaseDefault
}
