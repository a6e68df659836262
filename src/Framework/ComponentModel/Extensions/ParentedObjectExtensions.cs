namespace AllJoynExplorer.Framework.ComponentModel.Extensions
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Walks the Parent chain from an object itself.
    /// </summary>
    public static class ParentedObjectExtensions
    {
        /// <summary>
        /// Gets the object, then its ancestors, nearest first.
        /// </summary>
        /// <param name="item">The object to start from.</param>
        /// <returns>The object and its ancestors.</returns>
        public static IEnumerable<object> GetSelfAndAncestors(this IParentedObject item)
        {
            return new object[] { item }.Concat(item.GetAncestors());
        }
    }
}
