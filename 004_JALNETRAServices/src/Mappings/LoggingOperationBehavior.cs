/*
 * Adds per-operation logging to a WCF service by replacing each operation's dispatch invoker with
 * a LoggingOperationInvoker that wraps the existing one. The other operation-behavior hooks do
 * nothing.
 */
namespace JALNETRA.Services.Mappings
{
    using JALNETRA.Common.Log;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    public sealed class LoggingOperationBehavior : IOperationBehavior
    {
        private readonly LogManager _log = new LogManager();

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            // The invoker already on the operation becomes the inner invoker, so the service
            // method itself still runs inside the logging wrapper.
            dispatchOperation.Invoker = new LoggingOperationInvoker(dispatchOperation.Invoker, operationDescription, dispatchOperation);
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {

        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {

        }

        public void Validate(OperationDescription operationDescription)
        {

        }
    }
}
