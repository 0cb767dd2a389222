// Stand-in for IIS: the program that hosts the services; see ServiceHosting.
using System;
using System.Configuration;
using System.Threading;

namespace JALNETRA.ServiceHost
{
    /// <summary>
    /// Defaults DataDirectory to the working directory, opens the hosts, prints each address, waits
    /// for Ctrl+C or end of input, then aborts them.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The connection strings name their database files under |DataDirectory|.
            if (AppDomain.CurrentDomain.GetData("DataDirectory") == null)
                AppDomain.CurrentDomain.SetData("DataDirectory", Environment.CurrentDirectory);
            var baseAddress = new Uri(ConfigurationManager.AppSettings["BaseAddress"] ?? "http://127.0.0.1:8733/");
            var hosts = ServiceHosting.Open(baseAddress);
            foreach (var host in hosts)
                Console.WriteLine(host.BaseAddresses[0]);
            Console.WriteLine("{0} services running; Ctrl+C or end of input stops them.", hosts.Count);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();
            foreach (var host in hosts)
                host.Abort();
        }
    }
}
