/*
 * Tests that SynchronizeCollection brings a list of wrapper items back in line with a source list
 * of strings after a vector-change event. Each test first changes _models and then calls Apply
 * with the matching change kind and index, so the source already holds its new state when
 * synchronization runs. The assertions compare the wrapped models and check whether surviving
 * items are the same instances.
 */
namespace AllJoynExplorer.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using AllJoynExplorer.Framework.Extensions;
    using Windows.Foundation.Collections;
    using Xunit;

    /// <summary>
    /// SynchronizeCollection, which keeps the pages' lists in step with the device.
    /// </summary>
    public class VectorExtensionsTests
    {
        private readonly List<string> _models = new List<string> { "a", "b", "c" };
        private readonly List<Item> _items;

        public VectorExtensionsTests()
        {
            // Each test starts with one Item per model, so _items mirrors "a", "b", "c".
            _items = _models.Select(m => new Item(m)).ToList();
        }

        [Fact]
        public void InsertRemoveAndChangeTouchOnlyTheirIndex()
        {
            Item a = _items[0];
            Item c = _items[2];

            _models.Insert(1, "x");
            Apply(CollectionChange.ItemInserted, 1);
            // After the insert the source is a, x, b, c, so removing index 2 drops "b".
            _models.RemoveAt(2);
            Apply(CollectionChange.ItemRemoved, 2);
            _models[0] = "y";
            Apply(CollectionChange.ItemChanged, 0);

            Assert.Equal(new[] { "y", "x", "c" }, _items.Select(i => i.Model));
            // ItemChanged at index 0 must replace the wrapper rather than edit it, so the old "a"
            // instance is gone.
            Assert.DoesNotContain(a, _items);
            // The "c" wrapper was shifted by the insert and removal but never recreated.
            Assert.Same(c, _items[2]);
        }

        [Fact]
        public void ResetRebuildsFromTheSourceKeepingItemsStillThere()
        {
            Item c = _items[2];
            _models.Clear();
            _models.AddRange(new[] { "c", "z" });

            Apply(CollectionChange.Reset, 0);

            Assert.Equal(new[] { "c", "z" }, _items.Select(i => i.Model));
            // Reset keeps the existing "c" wrapper even though it moved from index 2 to index 0.
            Assert.Same(c, _items[0]);
        }

        private void Apply(CollectionChange change, uint index)
        {
            // The factory builds new wrappers, and the selector reads an item's model back.
            _models.SynchronizeCollection(_items, m => new Item(m), i => i.Model, new Change { CollectionChange = change, Index = index });
        }

        private sealed class Item
        {
            public Item(string model)
            {
                Model = model;
            }

            public string Model { get; private set; }
        }

        /// <summary>
        /// This minimal event-args type lets the tests send changes without a real observable
        /// vector.
        /// </summary>
        private sealed class Change : IVectorChangedEventArgs
        {
            public CollectionChange CollectionChange { get; set; }

            public uint Index { get; set; }
        }
    }
}
