using System;
using System.Data.SqlClient;

namespace JALNETRA.Data.Infrastructure
{

    #region RepositoryConnection

    /// <summary>
    /// Wraps one SqlConnection and an optional transaction, for repositories that use Dapper.
    /// </summary>
    public class RepositoryConnection
    {
        private SqlConnection SqlConnection;
        private SqlTransaction SqlTransaction;

        public SqlConnection Connection
        {
            get => SqlConnection;
            set => SqlConnection = value;
        }

        public SqlTransaction Transaction
        {
            get => SqlTransaction;
            set => SqlTransaction = value;
        }

        public string ConnectionString { get; private set; }

        public RepositoryConnection(string connectionString)
        {
            ConnectionString = connectionString;

            // Checked after the property is assigned; an empty or null string throws before any
            // connection is created.
            if (string.IsNullOrEmpty(ConnectionString))
            {
                throw new ArgumentNullException();
            }

            SqlConnection = new SqlConnection(ConnectionString);
        }

        public void Open()
        {
            // Opens only from the Closed state, so calling it again on an open connection does
            // nothing. A Broken connection is left as it is.
            if (SqlConnection.State == System.Data.ConnectionState.Closed)
            {
                SqlConnection.Open();
            }
        }

        public void Close()
        {
            if (SqlConnection != null)
                SqlConnection.Close();
        }

        /// <summary>
        /// Commands run on this connection must be given this transaction explicitly, or SqlClient
        /// throws.
        /// </summary>
        public void BeginTransaction()
        {
            SqlTransaction = Connection.BeginTransaction();
        }

        /// <summary>
        /// After a commit the transaction is disposed and cleared, so a second call fails.
        /// </summary>
        public void Commit()
        {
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
