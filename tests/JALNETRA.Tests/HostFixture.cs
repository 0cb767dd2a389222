/*
 * Builds one shared test environment: a unique temp folder set as the AppDomain's DataDirectory,
 * two SQLite files created from schema.sql, and every service opened by ServiceHosting.Open on a
 * free loopback port. Tests call services through Channel and seed or read rows directly with
 * Execute and Scalar. Dispose aborts all hosts.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using JALNETRA.ServiceHost;
using Xunit;

namespace JALNETRA.Tests
{
    /// <summary>
    /// Fresh database files from schema.sql, and every service hosted in-process on a free
    /// loopback port by the host program's own code.
    /// </summary>
    public sealed class HostFixture : IDisposable
    {
        readonly List<System.ServiceModel.ServiceHost> _hosts;
        public readonly string DataDirectory = Path.Combine(Path.GetTempPath(), "jalnetra-tests-" + Guid.NewGuid().ToString("N"));
        public readonly Uri BaseAddress;

        public HostFixture()
        {
            Directory.CreateDirectory(DataDirectory);
            // Set before any host opens, so in-process code that reads the DataDirectory slot
            // finds this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", DataDirectory);
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
            foreach (var file in new[] { "jalnetra.db", "jalnetra_lob.db" })
                Execute(file, schema);
            // Port 0 lets the OS pick a free port; the listener stops at once so the hosts can
            // bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseAddress = new Uri("http://127.0.0.1:" + port + "/");
            _hosts = ServiceHosting.Open(BaseAddress);
        }

        /// <summary>A client channel to the service class's contract T, as a client makes it.</summary>
        public T Channel<T>(string serviceClass)
        {
            // Uses the hosts' own binding, at BaseAddress plus the class name and ".svc", as in
            // "AreaService.svc".
            return new ChannelFactory<T>(ServiceHosting.Binding(), new EndpointAddress(new Uri(BaseAddress, serviceClass + ".svc"))).CreateChannel();
        }

        /// <summary>Runs SQL on a database file, for rows that no service writes.</summary>
        public void Execute(string file, string sql)
        {
            // Enlist=False keeps the connection out of any ambient transaction.
            using (var connection = new SQLiteConnection("Enlist=False;Data Source=" + Path.Combine(DataDirectory, file)))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql)
        {
            // Always reads jalnetra.db and returns the first column of the first row.
            using (var connection = new SQLiteConnection("Enlist=False;Data Source=" + Path.Combine(DataDirectory, "jalnetra.db")))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                    return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            foreach (var host in _hosts)
                host.Abort();
        }
    }

    /// <summary>
    /// Test classes marked with this collection name all share one fixture instance.
    /// </summary>
    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture> { }
}
