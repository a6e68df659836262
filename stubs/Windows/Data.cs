// Stand-in for the Windows XAML runtime's Windows.UI.Xaml.Data: only the members the app calls.
namespace Windows.UI.Xaml.Data
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A live view over a collection.
    /// </summary>
    public interface ICollectionView : IReadOnlyList<object>
    {
    }

    /// <summary>
    /// Holds a collection and the view over it.
    /// </summary>
    public class CollectionViewSource : DependencyObject
    {
        private object _source;
        private ICollectionView _view;

        /// <summary>
        /// Gets or sets the collection.
        /// </summary>
        public object Source
        {
            get { return _source; }
            set
            {
                _source = value;
                _view = new CollectionView((IList)value);
            }
        }

        /// <summary>
        /// Gets the view over the collection.
        /// </summary>
        public ICollectionView View
        {
            get { return _view; }
        }

        /// <summary>
        /// Reads through to the source on every access, so it follows the source as it changes.
        /// </summary>
        private sealed class CollectionView : ICollectionView
        {
            private readonly IList _source;

            public CollectionView(IList source)
            {
                _source = source;
            }

            public int Count
            {
                get { return _source.Count; }
            }

            public object this[int index]
            {
                get { return _source[index]; }
            }

            public IEnumerator<object> GetEnumerator()
            {
                return _source.Cast<object>().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }
    }
}
