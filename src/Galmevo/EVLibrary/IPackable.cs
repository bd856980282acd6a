/*
 * An item with integer width and height that supports equality comparison.
 */
using System;

namespace Galmevo.EVLibrary
{
    internal interface IPackable<T> : IEquatable<T>
    {
        int Width { get; }
        int Height { get; }
    }
}
