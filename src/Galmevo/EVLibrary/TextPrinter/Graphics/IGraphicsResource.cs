using System;

namespace Galmevo.EVLibrary.TextPrinter.Graphics
{
    /// <summary>
    /// Defines the interface required for resources that are aware of OpenGL contexts. A resource can be either shared
    /// between multiple contexts, or can require its own context.
    /// </summary>
    /// <remarks><para>
    /// Classes that inherit from GraphicsResource typically require a GraphicsContext during construction. This context
    /// is stored in the <see cref="Context"/> property. The <see cref="Id"/> refers efficiently identifies a Context
    /// instance; since we cannot trust that GetHashCode() and Equals() are properly overriden.
    /// </para><para>
    /// GraphicsResource sub-classes should inherit from a class that wraps them in a <see cref="IDisposable"/>
    /// interface, to trigger <see cref="GraphicsContext"/> events when they are not needed. The convention is that
    /// <see cref="Context"/> is available until <see cref="IDisposable.Dispose()"/> is called. If a sub-class does not
    /// follow this convention, it should override <see cref="GraphicsResource()"/> and free the resource
    /// when the GraphicsContext is destructed.
    /// </para>
    /// </remarks>
    internal interface IGraphicsResource : IDisposable
    {
        /// <summary>
        /// Gets the context this resource belongs to. If this resource is not a context-sharable
        /// resource, <see cref="Context"/> is the owner resource.
        /// </summary>
        OpenTK.Graphics.IGraphicsContext Context { get; }

        /// <summary>
        /// Gets an identifier that uniquely identifies this resource.
        /// </summary>
        int Id { get; }
    }
}
