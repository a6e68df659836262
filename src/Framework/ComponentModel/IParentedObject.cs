namespace AllJoynExplorer.Framework.ComponentModel
{
    /// <summary>
    /// An object that has a parent.
    /// </summary>
    public interface IParentedObject
    {
        /// <summary>
        /// Gets the parent.
        /// </summary>
        object Parent { get; }
    }

    /// <summary>
    /// An object that has a parent of a known type.
    /// </summary>
    /// <typeparam name="T">The parent's type.</typeparam>
    public interface IParentedObject<T> : IParentedObject
    {
        /// <summary>
        /// Gets the parent.
        /// </summary>
        new T Parent { get; }
    }
}
