/*
 * Base for types that release resources through DisposeCore. An explicit Dispose runs DisposeCore
 * at most once and suppresses finalization, while the finalizer only marks the object disposed and
 * never calls DisposeCore.
 */
using System;

namespace JALNETRA.Data.Infrastructure
{
    #region Disposable

    public class Disposable : IDisposable
    {
        private bool _isDisposed;

        ~Disposable()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_isDisposed && disposing)
            {
                DisposeCore();
            }

            _isDisposed = true;
        }

        protected virtual void DisposeCore()
        {
        }
    }

    #endregion Disposable
}
