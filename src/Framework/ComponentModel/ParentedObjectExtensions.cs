namespace AllJoynExplorer.Framework.ComponentModel
{
    using System.Collections.Generic;

    /// <summary>
    /// Walks the Parent chain.
    /// </summary>
    public static class ParentedObjectExtensions
    {
        /// <summary>
        /// Gets the parent, its parent, and so on, while each is an <see cref="IParentedObject"/>.
        /// </summary>
        /// <param name="item">The object to start from.</param>
        /// <returns>The ancestors, nearest first.</returns>
        public static IEnumerable<object> GetAncestors(this IParentedObject item)
        {
            ValidateArgument.IsNotNull(item, nameof(item));
            for (object parent = item.Parent; parent != null; parent = (parent as IParentedObject)?.Parent)
            {
                yield return parent;
            }
        }
    }
}
