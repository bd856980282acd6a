using System;

namespace Galmevo.EVLibrary
{
    /// <summary>Specifies that the class must implement <see cref="OnAcquire"/> and <see cref="OnRelease"/> methods.</summary>
    internal interface IPoolable : IDisposable
    {
        /// <summary>Occurs when the object is rented.</summary>
        void OnAcquire();
        /// <summary>Occurs when the object is released.</summary>
        void OnRelease();
    }

    /// <summary>
    /// The self-referencing constraint ties each type to an ObjectPool of that same type, and new()
    /// requires a public parameterless constructor.
    /// </summary>
    internal interface IPoolable<T> : IPoolable where T : IPoolable<T>, new()
    {
        /// <summary>
        /// Gets or sets the object pool that currently "owns" the object.
        /// Set by the <see cref="ObjectPool{T}" /> when the object is rented or returned.
        /// </summary>
        ObjectPool<T> Owner { get; set; }
    }
}
