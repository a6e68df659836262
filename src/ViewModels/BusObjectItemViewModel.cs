namespace AllJoynExplorer.ViewModels
{
    using DeviceProviders;
    using Framework.ComponentModel.Prism;
    using Framework.ComponentModel;
    using Microsoft.Practices.Prism.Mvvm.Interfaces;
    using Unity;
    using System;
    using System.Linq;

    /// <summary>
    /// View model representing a bus object for browsing.
    /// </summary>
    public class BusObjectItemViewModel : ViewModelBase, IParentedObject
    {
        private readonly object _parent;
        private readonly IBusObject _model;
        private IDispatcherService _dispatcher;
        private INavigationService _navigation;

        /// <summary>
        /// Initializes a new instance of the <see cref="BusObjectItemViewModel"/> class.
        /// </summary>
        /// <param name="parent">Parent instance.</param>
        /// <param name="model">The service representing the bus object.</param>
        public BusObjectItemViewModel(object parent, IBusObject model)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            _parent = parent;
            _model = model;

            // Pipe underlying model change events to our own, on the UI thread.
            _model.ChildObjects.VectorChanged += (s, e) => _dispatcher.Post(() => OnPropertyChanged(nameof(ChildObjectCount)));
            _model.Interfaces.VectorChanged += (s, e) => _dispatcher.Post(() => OnPropertyChanged(nameof(InterfaceCount)));
        }

        /// <summary>
        /// Supports method injection of dependencies.
        /// </summary>
        /// <param name="dispatcher">The dispatcher service.</param>
        /// <param name="navigation">The navigation service.</param>
        [InjectionMethod]
        public void Initialize(IDispatcherService dispatcher, INavigationService navigation)
        {
            // Called by Unity after construction, so these fields are null for anything that runs
            // inside the constructor.
            _dispatcher = dispatcher;
            _navigation = navigation;
        }

        /// <summary>
        /// Gets the device name that this bus object originates from.
        /// </summary>
        public string DeviceName
        {
            get
            {
                // Walks up the parent chain to the nearest bus service; yields null when no such
                // ancestor exists, which is expected because the parent may be another bus object.
                return
                    this.GetAncestors()
                    .OfType<BusServiceItemViewModel>()
                    .FirstOrDefault()
                    ?.About.DeviceName;
            }
        }

        /// <summary>
        /// Gets the path to the well-known bus object.
        /// </summary>
        public string Path
        {
            // Leading slashes are removed and separators are spaced out for display; for example
            // "/org/alljoyn/Config" becomes "org / alljoyn / Config".
            get { return _model.Path.TrimStart('/', '\\').Replace("/", " / "); }
        }

        /// <summary>
        /// Gets the number of interfaces for the bus object.
        /// </summary>
        public int InterfaceCount
        {
            get { return _model.Interfaces.Count; }
        }

        /// <summary>
        /// Gets the number of child objects of this object.
        /// </summary>
        public int ChildObjectCount
        {
            get { return _model.ChildObjects.Count; }
        }

        /// <summary>
        /// Gets the underlying model of the view model.
        /// </summary>
        internal IBusObject Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Gets the parent instance.
        /// </summary>
        public object Parent
        {
            get { return _parent; }
        }
    }
}
