// Stand-in for IIS: .NET's dispatcher hands a service's own exception (a FaultException with its
// reason and code) to WCF's fault handling; Mono's invokes the method by reflection and hands on the
// TargetInvocationException instead, which loses both. This restores the service's exception.
using System;
using System.Reflection;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Runtime.ExceptionServices;

namespace JALNETRA.ServiceHost
{
    /// <summary>
    /// Attached to an operation, this behavior wraps the dispatcher's invoker and passes every call
    /// through to it; a synchronous Invoke that throws TargetInvocationException rethrows the inner
    /// exception with its original stack trace, while InvokeEnd passes exceptions on unchanged.
    /// </summary>
    public sealed class FaultInvokerBehavior : IOperationBehavior
    {
        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            dispatchOperation.Invoker = new FaultInvoker(dispatchOperation.Invoker);
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }

        public void Validate(OperationDescription operationDescription) { }

        sealed class FaultInvoker : IOperationInvoker
        {
            readonly IOperationInvoker _inner;

            public FaultInvoker(IOperationInvoker inner)
            {
                _inner = inner;
            }

            public bool IsSynchronous => _inner.IsSynchronous;

            public object[] AllocateInputs() => _inner.AllocateInputs();

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                try
                {
                    return _inner.Invoke(instance, inputs, out outputs);
                }
                catch (TargetInvocationException ex) when (ex.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    throw;
                }
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) => _inner.InvokeBegin(instance, inputs, callback, state);

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => _inner.InvokeEnd(instance, out outputs, result);
        }
    }
}
