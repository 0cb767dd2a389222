// Stand-in for IIS: hosts every WCF service of JALNETRA.Services the way IIS activates them from
// their .svc files, and no more.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using JALNETRA.Services.Mappings;

namespace JALNETRA.ServiceHost
{
    public static class ServiceHosting
    {
        /// <summary>
        /// Opens one host at baseAddress + ClassName.svc for every public class that implements a
        /// [ServiceContract] interface, with a BasicHttpBinding (SOAP) endpoint per contract.
        /// </summary>
        public static List<System.ServiceModel.ServiceHost> Open(Uri baseAddress)
        {
            var hosts = new List<System.ServiceModel.ServiceHost>();
            var types = typeof(AutoMapBootstrap).Assembly.GetExportedTypes()
                .Where(t => t.IsClass && !t.IsAbstract && Contracts(t).Any())
                .OrderBy(t => t.Name).ToList();
            // Each service waits for requests on two pool threads: its endpoint's and its help
            // page's.
            GrowThreadPool(2 * types.Count + 32);
            foreach (var type in types)
            {
                var host = new System.ServiceModel.ServiceHost(type, new Uri(baseAddress, type.Name + ".svc"));
                foreach (var contract in Contracts(type))
                    host.AddServiceEndpoint(contract, Binding(), "");
                // IIS applies the IServiceBehavior attributes of the service class; Mono's
                // ServiceHost does not, so they are added here. ASP.NET compatibility is IIS's own
                // hosting mode, which this host does not have (Mono does not implement it).
                foreach (var behavior in type.GetCustomAttributes(true).OfType<IServiceBehavior>()
                    .Where(b => !(b is System.ServiceModel.Activation.AspNetCompatibilityRequirementsAttribute)))
                    if (!host.Description.Behaviors.Any(b => b.GetType() == behavior.GetType()))
                        host.Description.Behaviors.Add(behavior);
                // Under the default PerSession mode .NET makes a new instance per call on a binding
                // without sessions, as BasicHttpBinding is; Mono's host would keep one instance.
                var serviceBehavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
                if (serviceBehavior == null)
                    host.Description.Behaviors.Add(serviceBehavior = new ServiceBehaviorAttribute());
                if (serviceBehavior.InstanceContextMode == InstanceContextMode.PerSession)
                    serviceBehavior.InstanceContextMode = InstanceContextMode.PerCall;
                // Mono's dispatcher accepts channels up to MaxConcurrentSessions, each receiving on a
                // pool thread of its own; an HTTP listener hands out one channel at a time and one
                // more each time a wait times out, so without this limit every service holds ever
                // more pool threads.
                host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = 1 });
                foreach (var endpoint in host.Description.Endpoints)
                    foreach (var operation in endpoint.Contract.Operations)
                    {
                        operation.Behaviors.Add(new LoggingOperationBehavior());
                        operation.Behaviors.Add(new FaultInvokerBehavior());
                    }
                // Mono's ServiceHost.Open leaves an ambient transaction on the calling thread, which
                // every connection opened later on that thread would enlist in.
                var ambient = System.Transactions.Transaction.Current;
                host.Open();
                System.Transactions.Transaction.Current = ambient;
                hosts.Add(host);
            }
            return hosts;
        }

        /// <summary>
        /// Mono's HTTP listener keeps a pool thread waiting per channel dispatcher, and Mono's pool
        /// adds threads slowly: without enough of them, requests wait minutes for the pool to grow.
        /// The pool is grown beforehand by work items that wait until all of them run. Mono's pool
        /// takes up a new minimum only when it next adjusts, as work items complete; until then it
        /// adds a thread each half second at most, and far more seldom on a busy machine. Short
        /// work items let it adjust first.
        /// </summary>
        static void GrowThreadPool(int threads)
        {
            int workers, ports;
            System.Threading.ThreadPool.GetMaxThreads(out workers, out ports);
            System.Threading.ThreadPool.SetMinThreads(Math.Min(threads, workers), Math.Min(threads, ports));
            for (var adjust = System.Diagnostics.Stopwatch.StartNew(); adjust.ElapsedMilliseconds < 200;)
                using (var done = new System.Threading.CountdownEvent(64))
                {
                    for (int i = 0; i < 64; i++)
                        System.Threading.ThreadPool.QueueUserWorkItem(_ => done.Signal());
                    done.Wait();
                }
            // Neither event is disposed: a worker can still reach WaitOne after Set, and a disposed
            // handle would throw there on a pool thread and end the program.
            var started = new System.Threading.CountdownEvent(threads);
            var release = new System.Threading.ManualResetEvent(false);
            for (int i = 0; i < threads; i++)
                System.Threading.ThreadPool.QueueUserWorkItem(_ => { started.Signal(); release.WaitOne(); });
            started.Wait(TimeSpan.FromMinutes(5));
            release.Set();
        }

        public static IEnumerable<Type> Contracts(Type type)
        {
            return type.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false));
        }

        /// <summary>
        /// SOAP over HTTP, with quotas large enough for the files that the file services carry.
        /// </summary>
        public static BasicHttpBinding Binding()
        {
            return new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max,
                SendTimeout = TimeSpan.FromMinutes(5),
                ReceiveTimeout = TimeSpan.FromMinutes(5)
            };
        }
    }
}
