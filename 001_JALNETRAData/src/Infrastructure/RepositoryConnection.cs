/*
 * Wraps one ADO.NET connection and an optional transaction for hand-written SQL. The constructor
 * picks the provider that configuration names for the given connection string. Callers open the
 * connection, optionally begin and commit a transaction, and then close it.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Linq;

namespace JALNETRA.Data.Infrastructure
{

    #region RepositoryConnection

    public class RepositoryConnection
    {
        private DbConnection SqlConnection;
        private DbTransaction SqlTransaction;

        public DbConnection Connection
        {
            get => SqlConnection;
            set => SqlConnection = value;
        }

        public DbTransaction Transaction
        {
            get => SqlTransaction;
            set => SqlTransaction = value;
        }

        public string ConnectionString { get; private set; }

        public RepositoryConnection(string connectionString)
        {
            ConnectionString = connectionString;

            if (string.IsNullOrEmpty(ConnectionString))
            {
                throw new ArgumentNullException();
            }

            // The provider is the one the configuration names for this connection string.
            SqlConnection = DbProviderFactories.GetFactory(ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>().First(c => c.ConnectionString == ConnectionString).ProviderName).CreateConnection();
            SqlConnection.ConnectionString = ConnectionString;
        }

        public void Open()
        {
            // Opens only from Closed, so calling Open on an open connection does nothing.
            if (SqlConnection.State == System.Data.ConnectionState.Closed)
            {
                SqlConnection.Open();
            }
        }

        public void Close()
        {
            // Skips closing when no connection object exists.
            if (SqlConnection != null)
                SqlConnection.Close();
        }

        public void BeginTransaction()
        {
            // Needs an open connection, and the transaction stays in Transaction until Commit.
            SqlTransaction = Connection.BeginTransaction();
        }

        public void Commit()
        {
            // Requires a prior BeginTransaction. Afterwards Transaction is null again, ready for
            // the next one.
            SqlTransaction.Commit();
            SqlTransaction.Dispose();
            SqlTransaction = null;
        }

        public void RollBack()
        {
        }


    }

    #endregion RepositoryConnection
}
