// Stand-in for SQL Server (SQLite underneath): a transaction that wraps a SQLiteTransaction.
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace SqlServerStandIn
{
    public sealed class SqlServerTransaction : DbTransaction
    {
        internal readonly SQLiteTransaction Inner;
        private readonly SqlServerConnection _connection;

        internal SqlServerTransaction(SqlServerConnection connection, SQLiteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        // Null once committed or rolled back, as SQLite's (Entity Framework relies on it).
        protected override DbConnection DbConnection
        {
            get { return Inner.Connection == null ? null : _connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
