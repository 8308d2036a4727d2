/*
 * Contracts for producing a context property collection from an object, and for registering
 * creators keyed by a Type.
 */
using System;

namespace Logging.ContextPropertyCollections
{
    /// <summary>
    /// The contravariant T lets a creator for a base type stand in where a creator for a derived
    /// type is expected.
    /// </summary>
    internal interface IContextPropertyCreator<in T>
    {
        IContextPropertyCollection Create(T obj);
    }

    internal interface IContextPropertyCreatorCollection<T> : IContextPropertyCreator<T>
    {
        void RegisterCreator(Type type, IContextPropertyCreator<T> contextPropertyCreator);
    }
}
