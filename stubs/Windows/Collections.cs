// Stand-in for the Windows runtime's Windows.Foundation.Collections: only the members the app calls.
namespace Windows.Foundation.Collections
{
    using System.Collections.Generic;

    /// <summary>
    /// Describes the kind of change in a vector.
    /// </summary>
    public enum CollectionChange
    {
        /// <summary>The whole vector changed.</summary>
        Reset,

        /// <summary>An item was inserted.</summary>
        ItemInserted,

        /// <summary>An item was removed.</summary>
        ItemRemoved,

        /// <summary>An item was replaced.</summary>
        ItemChanged,
    }

    /// <summary>
    /// Tells what changed in a vector.
    /// </summary>
    public interface IVectorChangedEventArgs
    {
        /// <summary>
        /// Gets the kind of change.
        /// </summary>
        CollectionChange CollectionChange { get; }

        /// <summary>
        /// Gets the index of the changed item.
        /// </summary>
        uint Index { get; }
    }

    /// <summary>
    /// Handles the change of a vector.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    /// <param name="sender">The vector that changed.</param>
    /// <param name="e">What changed.</param>
    public delegate void VectorChangedEventHandler<T>(IObservableVector<T> sender, IVectorChangedEventArgs e);

    /// <summary>
    /// A list that tells of its changes.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public interface IObservableVector<T> : IList<T>
    {
        /// <summary>
        /// Occurs when the vector changes.
        /// </summary>
        event VectorChangedEventHandler<T> VectorChanged;
    }
}
