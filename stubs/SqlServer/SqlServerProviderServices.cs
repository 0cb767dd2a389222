// Stand-in for SQL Server (SQLite underneath): the Entity Framework 6 provider services of the
// invariant name SqlServerStandIn. The manifest, its token and the SQL of the commands Entity
// Framework generates are those of System.Data.SQLite.EF6; the generated commands are handed out
// wrapped in SqlServerCommand and run unchanged. The database is a SQLite file made beforehand from
// the schema, so it exists when the file does; nothing here creates one.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;

namespace SqlServerStandIn
{
    public sealed class SqlServerProviderServices : DbProviderServices
    {
        public static readonly SqlServerProviderServices Instance = new SqlServerProviderServices();

        private static readonly DbProviderServices SQLite = (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var manifest = providerManifest as SqlServerProviderManifest;
            return new SqlServerCommandDefinition(SQLite.CreateCommandDefinition(manifest != null ? manifest.SQLite : providerManifest, commandTree));
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            SqlServerConnection standIn = connection as SqlServerConnection;
            return SQLite.GetProviderManifestToken(standIn != null ? standIn.Inner : connection);
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqlServerProviderManifest(SQLite.GetProviderManifest(manifestToken));
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            string file = new SQLiteConnectionStringBuilder(connection.ConnectionString).DataSource;
            return File.Exists(file.Replace("|DataDirectory|", Convert.ToString(AppDomain.CurrentDomain.GetData("DataDirectory"))));
        }

        private sealed class SqlServerCommandDefinition : DbCommandDefinition
        {
            private readonly DbCommandDefinition _inner;

            public SqlServerCommandDefinition(DbCommandDefinition inner)
            {
                _inner = inner;
            }

            public override DbCommand CreateCommand()
            {
                return new SqlServerCommand((SQLiteCommand)_inner.CreateCommand());
            }
        }
    }
}
