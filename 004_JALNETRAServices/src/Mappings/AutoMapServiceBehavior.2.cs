/*
 * Wraps AutoMapper start-up and service-wide error logging into one WCF service behavior that can
 * be applied as an attribute. When WCF builds the host, AddBindingParameters runs
 * AutoMapBootstrap.Configure and ApplyDispatchBehavior registers this same instance as an error
 * handler on each channel dispatcher. From then on, WCF routes service exceptions to HandleError,
 * which logs them through the shared LogManager.
 */
namespace JALNETRA.Services.Mappings
{
    using JALNETRA.Common.Log;
    using System;
    using System.Collections.ObjectModel;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    public sealed class AutomapServiceBehaviorAttribute : Attribute, IErrorHandler, IServiceBehavior
    {
        private readonly LogManager _log = new LogManager();

        public void AddBindingParameters(ServiceDescription serviceDescription,
            ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints,
            BindingParameterCollection bindingParameters)
        {
            // Locking on the attribute instance keeps two AddBindingParameters calls on the same
            // instance from running the bootstrap at the same time.
            lock (this)
            {
                AutoMapBootstrap.Configure();
            }
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcher in serviceHostBase.ChannelDispatchers)
            {
                (dispatcher as ChannelDispatcher).ErrorHandlers.Add(this);
            }
        }

        bool IErrorHandler.HandleError(Exception error)
        {
            try
            {
                // Any failure while logging is swallowed so that it cannot replace the original
                // service exception.
                _log.LogError(GetType(), error, "HandleError");
            }
            catch { }

            // Returning false reports the error as unhandled, so WCF keeps its default handling of
            // the session and instance context.
            return false;
        }

        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            if (OperationContext.Current != null)
            {
                var header = OperationContext.Current.IncomingMessageHeaders;
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
