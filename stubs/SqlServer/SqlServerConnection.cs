// Stand-in for SQL Server (SQLite underneath): a connection that wraps a SQLiteConnection. The
// connection string is SQLite's (Data Source=<file>). State changes and enlistment in
// System.Transactions are those of the inner connection. Like SQL Server's pool, the opens made
// inside one System.Transactions transaction share one enlisted connection per connection string
// (a second SQLite connection would be locked out by the first one's write lock until it ends).
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace SqlServerStandIn
{
    public sealed class SqlServerConnection : DbConnection
    {
        private static readonly Dictionary<string, SQLiteConnection> Enlisted = new Dictionary<string, SQLiteConnection>();
        private readonly SQLiteConnection _own;
        private bool _sharedOpen;
        internal SQLiteConnection Inner;

        public SqlServerConnection()
        {
            Inner = _own = new SQLiteConnection();
            _own.StateChange += (sender, e) => OnStateChange(e);
        }

        public override string ConnectionString
        {
            get { return _own.ConnectionString; }
            set { _own.ConnectionString = value; }
        }

        public override int ConnectionTimeout
        {
            get { return Inner.ConnectionTimeout; }
        }

        public override string Database
        {
            get { return Inner.Database; }
        }

        public override string DataSource
        {
            get { return Inner.DataSource; }
        }

        public override string ServerVersion
        {
            // Reports the SQLite library's version string, where SqlConnection gives the SQL
            // Server version.
            get { return Inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return _sharedOpen ? ConnectionState.Open : _own.State; }
        }

        protected override DbProviderFactory DbProviderFactory
        {
            get { return SqlServerFactory.Instance; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// Calling Open again while a shared connection is in use just takes the shared one again
        /// without error. SqlConnection throws InvalidOperationException when Open is called on a
        /// connection that is already open.
        /// </summary>
        public override void Open()
        {
            var transaction = System.Transactions.Transaction.Current;
            if (transaction == null || new SQLiteConnectionStringBuilder(_own.ConnectionString).Enlist == false)
            {
                _own.Open();
                return;
            }
            string key = transaction.TransactionInformation.LocalIdentifier + "|" + _own.ConnectionString;
            lock (Enlisted)
            {
                SQLiteConnection shared;
                if (!Enlisted.TryGetValue(key, out shared))
                {
                    shared = new SQLiteConnection(_own.ConnectionString);
                    shared.Open();
                    Enlisted[key] = shared;
                    transaction.TransactionCompleted += (sender, e) =>
                    {
                        lock (Enlisted)
                            Enlisted.Remove(key);
                        shared.Dispose();
                    };
                }
                Inner = shared;
            }
            _sharedOpen = true;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (!_sharedOpen)
            {
                _own.Close();
                return;
            }
            _sharedOpen = false;
            Inner = _own;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        public override void EnlistTransaction(System.Transactions.Transaction transaction)
        {
            Inner.EnlistTransaction(transaction);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new SqlServerTransaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
                _own.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
