using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using JALNETRA.Common.Log;

namespace JALNETRA.Data.Infrastructure
{
    #region RepositoryLightBase

    /// <summary>
    /// Base for repositories that use Dapper over a RepositoryConnection; subclasses write their
    /// own SQL.
    /// </summary>
    public abstract class RepositoryLightBase<T> where T : class
    {
        private RepositoryConnection conn;

        private readonly LogManager _log = new LogManager();

        #region Constructors

        protected RepositoryLightBase()
        {
            // Throws NullReferenceException if that connection string name is missing from the
            // configuration.
            conn = new RepositoryConnection(ConfigurationManager.ConnectionStrings["JALNETRAEntities2"].ToString());
        }

        #endregion Constructors

        #region Properties

        protected RepositoryConnection Conn
        {
            get { return conn; }
            set { conn = value; }
        }

        #endregion Properties

        public RepositoryLightBase(string connectionString)
        {
            conn = new RepositoryConnection(connectionString);
        }

        /// <summary>
        /// Lets several repositories share one connection and transaction.
        /// </summary>
        public RepositoryLightBase(RepositoryConnection conn)
        {
            this.conn = conn;
        }

        #region Methods

        #region Add

        public abstract void Add(T entity);

        #endregion Add

        #region Update

        public abstract void Update(T entity);

        #endregion  Update

        #region Delete

        /// <summary>
        /// Delete a entity
        /// </summary>
        public abstract void Delete(T entity);

        /// <summary>
        /// Delete a entity by expression
        /// </summary>
        public abstract void Delete(Expression<Func<T, bool>> where);

        #endregion Delete

        #region GetById

        public abstract T GetById(long id);
        public abstract T GetById(string id);

        #endregion GetById

        #region GetAll

        public abstract IEnumerable<T> GetAll();

        /// <summary>
        /// Get one or more entity by exression
        /// </summary>
        public abstract IEnumerable<T> GetMany(Expression<Func<T, bool>> where);


        public abstract T Get(Expression<Func<T, bool>> where);

        #endregion GetAll

        #region BulkAdd

        public abstract void BulkAdd(IEnumerable<T> listEntity, int recordsPerContext);

        #endregion BulkAdd

        #region GetMsSqlLastIdentity

        /// <summary>
        /// @@IDENTITY is scoped to the session, so this must run on the same open connection as
        /// the insert. If it returns NULL, First fails on the int conversion.
        /// </summary>
        public int LastInsertId()
        {
            return conn.Connection.Query<int>("SELECT @@IDENTITY;").First();
        }

        #endregion GetMsSqlLastIdentity

        #endregion Methods

    }

    #endregion RepositoryLightBase
}
