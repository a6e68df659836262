namespace AllJoynExplorer
{
    using System;
    using DeviceProviders;
    using Events;
    using Framework.ComponentModel;
    using Microsoft.Practices.Prism.Mvvm;
    using Microsoft.Practices.Prism.Mvvm.Interfaces;
    using Microsoft.Practices.Prism.PubSubEvents;
    using Unity;

    /// <summary>
    /// The app, which the host launches.
    /// </summary>
    public sealed class App
    {
        private readonly IUnityContainer _container = new UnityContainer();

        /// <summary>
        /// Gets the container that holds the app's services.
        /// </summary>
        public IUnityContainer Container
        {
            get { return _container; }
        }

        /// <summary>
        /// Registers the app's services, starts the device provider and shows the service list.
        /// </summary>
        public void OnLaunched()
        {
            EventAggregator eventAggregator = new EventAggregator();
            DispatcherService dispatcher = new DispatcherService();
            FrameNavigationService navigationService = new FrameNavigationService(ResolvePage);
            AllJoynProvider provider = new AllJoynProvider();
            _container.RegisterInstance<IEventAggregator>(eventAggregator);
            _container.RegisterInstance<IDispatcherService>(dispatcher);
            _container.RegisterInstance<INavigationService>(navigationService);
            _container.RegisterInstance(provider);

            provider.SessionLost += (s, service) => dispatcher.Post(() => eventAggregator.GetEvent<SessionLostEvent>().Publish(service));
            provider.Start();
            navigationService.Navigate(PageTokens.BusServices, null);
        }

        /// <summary>
        /// A page's data is its view model, named by the page token, or else the item passed to it.
        /// </summary>
        private object ResolvePage(string pageToken, object parameter)
        {
            Type viewModelType = typeof(App).Assembly.GetType(typeof(App).Namespace + ".ViewModels." + pageToken + "ViewModel");
            return viewModelType == null ? parameter : _container.Resolve(viewModelType);
        }
    }
}
