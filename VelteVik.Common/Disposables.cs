using System;
using System.Collections.Generic;

namespace VelteVik.Common
{
    /// <summary>
    /// Holds disposables that are disposed with it (see CoreExtensions.DisposeWith and OnDispose).
    /// </summary>
    public interface IDisposableContainer : IDisposable
    {
        /// <summary>
        /// Named entries, disposed together with the container.
        /// </summary>
        Dictionary<string, IDisposable> Disposables { get; }

        /// <summary>
        /// Lets callers avoid adding to a container that is already disposed.
        /// </summary>
        bool IsDisposed { get; }
    }

    /// <summary>
    /// A disposable that tells whether it has been disposed.
    /// </summary>
    public interface IDisposableWithDisposed : IDisposable
    {
        bool IsDisposed { get; }
    }
}
