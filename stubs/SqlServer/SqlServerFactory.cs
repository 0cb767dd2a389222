// Stand-in for SQL Server (SQLite underneath): the ADO.NET provider factory registered under the
// invariant name SqlServerStandIn. Its connections, commands and transactions wrap those of
// System.Data.SQLite; parameters are SQLite's.
using System.Data.Common;
using System.Data.SQLite;

namespace SqlServerStandIn
{
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();

        public override DbConnection CreateConnection()
        {
            return new SqlServerConnection();
        }

        public override DbCommand CreateCommand()
        {
            return new SqlServerCommand();
        }

        public override DbParameter CreateParameter()
        {
            return new SQLiteParameter();
        }
    }
}
