/*
 * Builds the data for the service-list page. Each service the provider has found is wrapped in an
 * item view model, and that list is kept in step with the provider as services join and drop. A
 * command opens a service's root bus object. Items are created here and then built up by the
 * container, and provider changes go through the dispatcher before they touch the list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using AllJoynExplorer.Framework.ComponentModel;
using AllJoynExplorer.Framework.ComponentModel.Prism;
using AllJoynExplorer.Framework.Extensions;
using DeviceProviders;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm.Interfaces;
using Unity;
using Windows.Foundation.Collections;
using Windows.UI.Xaml.Data;

namespace AllJoynExplorer.ViewModels
{
    /// <summary>
    /// A ViewModel for the list of services on the bus.
    /// </summary>
    public class BusServicesViewModel : ViewModelBase
    {
        private readonly IUnityContainer _container;
        private readonly IDispatcherService _dispatcher;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// This collection is the one the code edits; _serviceItems only wraps it as a view, so
        /// ServiceItems shows each insert and removal made here.
        /// </summary>
        private readonly ObservableCollection<BusServiceItemViewModel> _serviceItemsCollection;
        private readonly CollectionViewSource _serviceItems;
        private DelegateCommand<BusServiceItemViewModel> _showServiceCommand;

        /// <summary>
        /// Creates a <see cref="BusServicesViewModel"/>.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="dispatcher">The dispatcher service.</param>
        /// <param name="navigationService">The navigation service.</param>
        /// <param name="provider">The device provider.</param>
        public BusServicesViewModel(IUnityContainer container, IDispatcherService dispatcher, INavigationService navigationService, AllJoynProvider provider)
        {
            _container = container;
            _dispatcher = dispatcher;
            _navigationService = navigationService;

            // Only services already present at construction are wrapped here. App starts the
            // provider before navigating, so devices read from files are already in the list.
            // Later changes arrive through the handler hooked on the next line.
            _serviceItemsCollection = new ObservableCollection<BusServiceItemViewModel>(provider.Services.Select(CreateBusServiceItemViewModel));
            _serviceItems = new CollectionViewSource { Source = _serviceItemsCollection };
            provider.Services.VectorChanged += Services_VectorChanged;
        }

        /// <summary>
        /// Gets the list of service items.
        /// </summary>
        public ICollectionView ServiceItems
        {
            get { return _serviceItems.View; }
        }

        /// <summary>
        /// Gets the command to show a service's root object.
        /// </summary>
        public ICommand ShowServiceCommand
        {
            get
            {
                // The command is created on the first get and reused after that.
                return
                    (_showServiceCommand) ??
                    (_showServiceCommand = new DelegateCommand<BusServiceItemViewModel>(
                        (i) =>
                        {
                            // The service item is passed as the parent, so a later page's ancestor
                            // chain leads back to it. SessionLostEvent depends on this to find the
                            // lost service.
                            BusObjectItemViewModel rootObject = new BusObjectItemViewModel(i, i.Model.RootObject);
                            _container.BuildUp(rootObject);
                            _navigationService.Navigate(PageTokens.BusObject, rootObject);
                        }));
            }
        }

        private void Services_VectorChanged(IObservableVector<IService> sender, IVectorChangedEventArgs e)
        {
            // SynchronizeCollection reads the models in sender as they are when the posted action
            // runs, and it matches items to models by Model. For example, a service inserted at
            // index 2 gets a new item inserted at 2.
            _dispatcher.Post(() => sender.SynchronizeCollection(_serviceItemsCollection, CreateBusServiceItemViewModel, t => t.Model, e));
        }

        private BusServiceItemViewModel CreateBusServiceItemViewModel(IService model)
        {
            // BuildUp sets any [Dependency] members of the new item from the container, since the
            // constructor does not take them.
            BusServiceItemViewModel viewModel = new BusServiceItemViewModel(this, model);
            _container.BuildUp(viewModel);
            return viewModel;
        }
    }
}
