using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using AllJoynExplorer.Events;
using AllJoynExplorer.Framework;
using AllJoynExplorer.Framework.ComponentModel;
using AllJoynExplorer.Framework.ComponentModel.Extensions;
using AllJoynExplorer.Framework.ComponentModel.Prism;
using AllJoynExplorer.Framework.Extensions;
using DeviceProviders;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Unity;
using Windows.Foundation.Collections;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Navigation;

namespace AllJoynExplorer.ViewModels
{
    /// <summary>
    /// A ViewModel for a BusObject.
    /// </summary>
    public class BusObjectViewModel : NavigationDependentViewModel, IParentedObject<BusObjectItemViewModel>, IHavePath
    {
        private readonly IUnityContainer _container;
        /// <summary>
        /// Used to marshal collection changes from the device provider back onto the UI thread.
        /// </summary>
        private readonly IDispatcherService _dispatcher;
        private BusObjectItemViewModel _parent;
        private CollectionViewSource _childObjectItems;
        /// <summary>
        /// The mutable backing list for ChildObjectItems, kept in step with the model's
        /// ChildObjects by ChildObjects_VectorChanged.
        /// </summary>
        private ObservableCollection<BusObjectItemViewModel> _childObjectItemsCollection;
        private CollectionViewSource _interfaceItems;
        private ObservableCollection<InterfaceItemViewModel> _interfaceItemsCollection;
        private DelegateCommand<BusObjectItemViewModel> _showBusObjectDetailCommand;
        private DelegateCommand<InterfaceItemViewModel> _showInterfaceDetailCommand;

        /// <summary>
        /// Creates a <see cref="BusObjectViewModel"/>.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="dispatcher">The dispatcher service.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public BusObjectViewModel(IUnityContainer container, IDispatcherService dispatcher, IEventAggregator eventAggregator)
        {
            _container = container;
            _dispatcher = dispatcher;
            eventAggregator.GetEvent<SessionLostEvent>().Subscribe(this);
        }

        /// <summary>
        /// Gets the parent of this model.
        /// </summary>
        public BusObjectItemViewModel Parent
        {
            get { return _parent; }
        }

        object IParentedObject.Parent
        {
            get { return Parent; }
        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string DeviceName
        {
            // Like Path, this depends on _parent being set, which holds only while the page is
            // navigated to.
            get { return Parent.DeviceName; }
        }

        /// <summary>
        /// Gets the path of the model.
        /// </summary>
        public string Path
        {
            // The path segment for an object page is the object's own Path, unlike an interface
            // page, which uses its Name.
            get { return _parent.Path; }
        }

        /// <summary>
        /// Gets path of the model.
        /// </summary>
        public IEnumerable<string> PathList
        {
            get { return this.GetSelfAndAncestors().OfType<IHavePath>().Reverse().Select(p => p.Path); }
        }

        /// <summary>
        /// Gets the number of items currently in <see cref="ChildObjectItems"/>.
        /// </summary>
        public int ChildObjectItemCount
        {
            get { return ChildObjectItems.Count; }
        }

        /// <summary>
        /// Gets the list of child object items.
        /// </summary>
        public ICollectionView ChildObjectItems
        {
            get { return _childObjectItems.View; }
        }

        /// <summary>
        /// Gets the number of items currently in <see cref="InterfaceItems"/>.
        /// </summary>
        public int InterfaceItemCount
        {
            get { return InterfaceItems.Count; }
        }

        /// <summary>
        /// Gets the list of interface items.
        /// </summary>
        public ICollectionView InterfaceItems
        {
            get { return _interfaceItems.View; }
        }

        /// <summary>
        /// Gets the command to show a accessible object.
        /// </summary>
        public ICommand ShowBusObjectDetailCommand
        {
            get 
            {
                // Navigating to a child object opens another BusObject page, so pages nest for
                // each object depth.
                return 
                    (_showBusObjectDetailCommand) ??
                    (_showBusObjectDetailCommand = new DelegateCommand<BusObjectItemViewModel>(
                        (i) => NavigationService.Navigate(PageTokens.BusObject, i)));
            }
        }

        /// <summary>
        /// Gets the command to show a interface.
        /// </summary>
        public ICommand ShowInterfaceDetailCommand
        {
            get 
            {
                return
                    (_showInterfaceDetailCommand) ??
                    (_showInterfaceDetailCommand = new DelegateCommand<InterfaceItemViewModel>(
                        (i) => NavigationService.Navigate(PageTokens.Interface, i)));
            }
        }

        /// <summary>
        /// Called when this page is navigated to.
        /// </summary>
        /// <param name="navigationParameter">
        /// The parameter value passed to
        /// <see cref="Windows.UI.Xaml.Controls.Frame.Navigate(Type, object)"/>
        /// when this page was initially requested.
        /// </param>
        /// <param name="navigationMode">
        /// Indicates the type of navigation that led to this page.
        /// </param>
        /// <param name="viewModelState">A state dictionary.</param>
        protected override void OnNavigatedTo(object navigationParameter, NavigationMode navigationMode, Dictionary<string, object> viewModelState)
        {
            _parent = navigationParameter as BusObjectItemViewModel;
            if (_parent == null)
            {
                throw new ArgumentNullException("navigationParameter");
            }

            // The initial contents are built before subscribing to VectorChanged. A change that
            // lands between these two steps is not reflected in the list.
            IEnumerable<BusObjectItemViewModel> childObjectItems = _parent.Model.ChildObjects.Select(CreateBusObjectItemViewModel);
            _childObjectItemsCollection = new ObservableCollection<BusObjectItemViewModel>(childObjectItems);
            _childObjectItems = new CollectionViewSource { Source = _childObjectItemsCollection };

            // This handler is attached on every navigation to this page and detached again in
            // OnNavigatedFrom, so the page follows each change once and the model lets it go.
            _parent.Model.ChildObjects.VectorChanged += ChildObjects_VectorChanged;

            IEnumerable<InterfaceItemViewModel> interfaceItems = _parent.Model.Interfaces.Select(CreateInterfaceItemViewModel);
            _interfaceItemsCollection = new ObservableCollection<InterfaceItemViewModel>(interfaceItems);
            _interfaceItems = new CollectionViewSource { Source = _interfaceItemsCollection };

            _parent.Model.Interfaces.VectorChanged += Interfaces_VectorChanged;
    
            base.OnNavigatedTo(navigationParameter, navigationMode, viewModelState);
        }

        /// <summary>
        /// Called when this page is navigated from.
        /// </summary>
        /// <param name="viewModelState">A state dictionary.</param>
        /// <param name="suspending">Indicates whether the application is being suspended.</param>
        protected override void OnNavigatedFrom(Dictionary<string, object> viewModelState, bool suspending)
        {
            // A suspended page is shown again on resume without a new navigation, so it keeps its handlers.
            if (!suspending)
            {
                _parent.Model.ChildObjects.VectorChanged -= ChildObjects_VectorChanged;
                _parent.Model.Interfaces.VectorChanged -= Interfaces_VectorChanged;
            }

            base.OnNavigatedFrom(viewModelState, suspending);
        }

        private void ChildObjects_VectorChanged(IObservableVector<IBusObject> sender, IVectorChangedEventArgs e)
        {
            // VectorChanged can be raised off the UI thread, so the bound collection is only
            // changed through the dispatcher.
            _dispatcher.Post(() =>
            {
                // Applies the single change described in e to the item list, matching items to
                // model objects by their Model.
                sender.SynchronizeCollection(_childObjectItemsCollection, CreateBusObjectItemViewModel, t => t.Model, e);
                // The count is raised after the collection changes, so bindings read the new size.
                OnPropertyChanged("ChildObjectItemCount");
            });
        }

        private void Interfaces_VectorChanged(IObservableVector<IInterface> sender, IVectorChangedEventArgs e)
        {
            _dispatcher.Post(() =>
            {
                sender.SynchronizeCollection(_interfaceItemsCollection, CreateInterfaceItemViewModel, t => t.Model, e);
                OnPropertyChanged("InterfaceItemCount");
            });
        }

        /// <summary>
        /// The new item's parent is the current object's item, so items nested under it keep their
        /// ancestor chain for PathList.
        /// </summary>
        private BusObjectItemViewModel CreateBusObjectItemViewModel(IBusObject model)
        {
            BusObjectItemViewModel viewModel = new BusObjectItemViewModel(Parent, model);
            _container.BuildUp(viewModel);

            return viewModel;
        }

        private InterfaceItemViewModel CreateInterfaceItemViewModel(IInterface model)
        {
            InterfaceItemViewModel viewModel = new InterfaceItemViewModel(Parent, model);
            _container.BuildUp(viewModel);
            return viewModel;
        }
    }
}
