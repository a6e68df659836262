namespace AllJoynExplorer.Framework.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Windows.Foundation.Collections;

    /// <summary>
    /// Keeps a list of view models in step with a list of models.
    /// </summary>
    public static class VectorExtensions
    {
        /// <summary>
        /// Applies the one change that a VectorChanged event describes to the view-model list.
        /// </summary>
        /// <typeparam name="TModel">The model type.</typeparam>
        /// <typeparam name="TItem">The view-model type.</typeparam>
        /// <param name="source">The models, as they are after the change.</param>
        /// <param name="target">The view models.</param>
        /// <param name="createItem">Makes the view model of a model.</param>
        /// <param name="modelSelector">Gives the model of a view model.</param>
        /// <param name="e">The change.</param>
        public static void SynchronizeCollection<TModel, TItem>(this IList<TModel> source, IList<TItem> target, Func<TModel, TItem> createItem, Func<TItem, TModel> modelSelector, IVectorChangedEventArgs e)
            where TItem : class
        {
            int index = (int)e.Index;
            switch (e.CollectionChange)
            {
                case CollectionChange.ItemInserted:
                    target.Insert(index, createItem(source[index]));
                    break;
                case CollectionChange.ItemRemoved:
                    target.RemoveAt(index);
                    break;
                case CollectionChange.ItemChanged:
                    target[index] = createItem(source[index]);
                    break;
                default:
                    List<TItem> items = source
                        .Select(m => target.FirstOrDefault(i => EqualityComparer<TModel>.Default.Equals(modelSelector(i), m)) ?? createItem(m))
                        .ToList();
                    target.Clear();
                    foreach (TItem item in items)
                    {
                        target.Add(item);
                    }

                    break;
            }
        }
    }
}
