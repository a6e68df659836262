namespace AllJoynExplorer.ViewModels
{
    using DeviceProviders;
    using Framework.ComponentModel.Prism;
    using Framework.ComponentModel;

    using Microsoft.Practices.Prism.Mvvm.Interfaces;
    using Unity;
    using System;

    /// <summary>
    /// View model representing a bus service for browsing.
    /// </summary>
    public class BusServiceItemViewModel : ViewModelBase, IParentedObject<BusServicesViewModel>, IParentedObject
    {
        private readonly BusServicesViewModel _parent;
        private readonly IService _model;
        private IDispatcherService _dispatcher;
        private INavigationService _navigation;
        private BusServiceAboutViewModel _about;

        /// <summary>
        /// Initializes a new instance of the <see cref="BusServiceItemViewModel"/> class.
        /// </summary>
        /// <param name="parent">Parent instance.</param>
        /// <param name="model">The service representing the bus service.</param>
        public BusServiceItemViewModel(BusServicesViewModel parent, IService model)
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

            // Touching About here creates the about view model eagerly, so AboutData must already
            // be available and non-null at construction, or the about view model's constructor
            // throws.
            this.About.IconInformation = 
                new IconInformationViewModel {
                    MimeType = "image/png",
                    Url = new Uri("ms-appx:///Assets/GenericDevice.png")
                };
        }

        /// <summary>
        /// Supports method injection of dependencies.
        /// </summary>
        /// <param name="dispatcher">The dispatcher service.</param>
        /// <param name="navigation">The navigation service.</param>
        [InjectionMethod]
        public void Initialize(IDispatcherService dispatcher, INavigationService navigation)
        {
            _dispatcher = dispatcher;
            _navigation = navigation;
        }

        /// <summary>
        /// Gets the parent instance.
        /// </summary>
        public BusServicesViewModel Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Gets the parent instance.
        /// </summary>
        object IParentedObject.Parent
        {
            get { return this.Parent; }
        }

        /// <summary>
        /// Gets the AllJoyn bus endpoint's about data, lazily.
        /// </summary>
        public BusServiceAboutViewModel About
        {
            // Built on first access and cached; later changes to the model's AboutData reference
            // are not picked up.
            get { return _about ?? (_about = new BusServiceAboutViewModel(_model.AboutData)); }
        }

        /// <summary>
        /// Gets the name of the service.
        /// </summary>
        public string Name
        {
            get { return _model.Name; }
        }

        /// <summary>
        /// Gets the underlying model of the view model.
        /// </summary>
        internal IService Model
        {
            get { return _model; }
        }
    }
}
