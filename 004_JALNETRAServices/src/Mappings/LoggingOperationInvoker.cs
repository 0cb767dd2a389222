/*
 * Wraps an existing WCF operation invoker so that each synchronous call writes start and end debug
 * lines and logs any exception with the operation name and inputs. The asynchronous begin and end
 * calls, input allocation and the synchronous flag are passed to the wrapped invoker without
 * logging.
 */
using JALNETRA.Common.Log;
using System;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace JALNETRA.Services.Mappings
{
    public class LoggingOperationInvoker : IOperationInvoker
    {
        bool IOperationInvoker.IsSynchronous
        {
            // With no inner invoker, the operation is reported as synchronous.
            get { return (_baseInvoker == null ? true : _baseInvoker.IsSynchronous); }
        }
        private readonly LogManager _log = new LogManager();
        private IOperationInvoker _baseInvoker;
        private string _operationName;

        public LoggingOperationInvoker(IOperationInvoker baseInvoker, OperationDescription operationDescription, DispatchOperation operation)
        {
            this._baseInvoker = baseInvoker;
            this._operationName = operation.Name;
        }
        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            _log.LogDebug(GetType(), string.Format("START {0} SERVICE INVOKE DEBUG ({1}) --------------------------", _operationName, DateTime.Now));
            _log.LogDebugStartService(GetType(), _operationName, inputs);
            try
            {
                _log.LogDebugStartService(GetType(), _operationName, inputs);
                return this._baseInvoker.Invoke(instance, inputs, out outputs);

            }
            catch (Exception ex)
            {
                _log.LogErrorService(GetType(), _operationName, inputs, ex);
                // A bare throw rethrows the original exception with its stack trace, so WCF's own
                // fault handling still sees it.
                throw;
            }
            finally
            {
                // Because this runs in finally, the END line is written for both successful and
                // failed calls.
                _log.LogDebug(GetType(), string.Format("END {0} SERVICE INVOKE DEBUG ({1}) --------------------------", _operationName, DateTime.Now));
            }
        }
        object[] IOperationInvoker.AllocateInputs()
        {
            if (this._baseInvoker != null)
            {
                return this._baseInvoker.AllocateInputs();
            }
            // Returns null when there is no inner invoker.
            return null;
        }
        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
        {
            // Calls made through the asynchronous pair skip the start, end and error logging done
            // in Invoke.
            return this._baseInvoker.InvokeBegin(instance, inputs, callback, state);
        }
        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
        {
            return this._baseInvoker.InvokeEnd(instance, out outputs, result);
        }
    }


}
