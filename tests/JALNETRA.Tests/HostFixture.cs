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
            AppDomain.CurrentDomain.SetData("DataDirectory", DataDirectory);
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
            foreach (var file in new[] { "jalnetra.db", "jalnetra_lob.db" })
                Execute(file, schema);
            // Before any test adds its own rows: meeting statuses, score kinds (EnumDemandPrioritizationScore) and resource types by the ids
            // the code uses.
            Execute("jalnetra.db", @"
INSERT OR IGNORE INTO meetingStatus (id, title, description, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) VALUES
 (1, 'DRAFT', 'Draft', 1, 1, 'Y', 'seed', '2020-01-01 00:00:00', '#eee', '#eee'), (2, 'UNDER APPROVAL', 'Pending', 1, 2, 'Y', 'seed', '2020-01-01 00:00:00', '#ee0', '#ee0'),
 (3, 'REJECTED', 'Rejected', 1, 3, 'Y', 'seed', '2020-01-01 00:00:00', '#e00', '#e00'), (4, 'OFFICIAL', 'Approved', 1, 4, 'Y', 'seed', '2020-01-01 00:00:00', '#0e0', '#0e0'),
 (5, 'DELETED', 'Voided', 1, 5, 'Y', 'seed', '2020-01-01 00:00:00', '#000', '#000');
INSERT OR IGNORE INTO prioritizationScore (id, title, description, acronym, weight, displayOrder, active, createdBy, createdAt) VALUES
 (1, 'Instance Owner', 'Instance owner', 'IOW', 1, 1, 'Y', 'seed', '2020-01-01 00:00:00'), (2, 'Committee', 'Committee', 'COM', 1, 2, 'Y', 'seed', '2020-01-01 00:00:00');
INSERT OR IGNORE INTO resourceType (id, title, description, weight, displayOrder, active, createdBy, createdAt) VALUES
 (1, 'CTC', 'Employee', 1, 1, 'Y', 'seed', '2020-01-01 00:00:00'), (2, 'RTC', 'Contractor', 1, 2, 'Y', 'seed', '2020-01-01 00:00:00'),
 (3, 'Supplier', 'Supplier', 1, 3, 'Y', 'seed', '2020-01-01 00:00:00'), (4, 'Supplier team', 'Supplier team', 1, 4, 'Y', 'seed', '2020-01-01 00:00:00');
INSERT OR IGNORE INTO projectStatus (id, title, description, weight, displayOrder, active, createdBy, createdAt, bgColor, chartBgColor) VALUES
 (11, 'Cancelled', 'Status of deleted items', 1, 11, 'Y', 'seed', '2020-01-01 00:00:00', '#999', '#999');");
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
            return new ChannelFactory<T>(ServiceHosting.Binding(), new EndpointAddress(new Uri(BaseAddress, serviceClass + ".svc"))).CreateChannel();
        }

        /// <summary>Runs SQL on a database file, for rows that no service writes.</summary>
        public void Execute(string file, string sql)
        {
            using (var connection = new SQLiteConnection("Enlist=False;Data Source=" + Path.Combine(DataDirectory, file)))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql)
        {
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

    [CollectionDefinition("host")]
    public class HostCollection : ICollectionFixture<HostFixture> { }
}
