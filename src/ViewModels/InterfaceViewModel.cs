using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AllJoynExplorer.Events;
using AllJoynExplorer.Framework;
using AllJoynExplorer.Framework.ComponentModel;
using AllJoynExplorer.Framework.ComponentModel.Extensions;
using AllJoynExplorer.Framework.ComponentModel.Prism;
using DeviceProviders;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Unity;
using Windows.Storage;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Navigation;

namespace AllJoynExplorer.ViewModels
{
    /// <summary>
    /// A ViewModel for a Interface.
    /// </summary>
    public class InterfaceViewModel : NavigationDependentViewModel, IParentedObject<InterfaceItemViewModel>, IHavePath
    {
        /// <summary>
        /// Resolves Unity dependencies for each property, method and signal item view model built
        /// from this interface.
        /// </summary>
        private readonly IUnityContainer _container;
        private readonly IDispatcherService _dispatcher;
        private InterfaceItemViewModel _parent;
        private CollectionViewSource _propertyItems;
        private CollectionViewSource _methodItems;
        private CollectionViewSource _signalItems;
        /// <summary>
        /// Backs IsSavingIntrospectXml, which guards the save command against a second write
        /// starting while one is still running.
        /// </summary>
        private bool _isSavingIntrospectXml;
        private DelegateCommand<PropertyItemViewModel> _showPropertyDetailCommand;
        private DelegateCommand<MethodItemViewModel> _showMethodDetailCommand;
        private DelegateCommand<SignalItemViewModel> _showSignalDetailCommand;
        private DelegateCommand<StorageFile> _saveIntrospectXmlCommand;

        /// <summary>
        /// Creates a <see cref="InterfaceViewModel"/>.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="dispatcher">The dispatcher service.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public InterfaceViewModel(IUnityContainer container, IDispatcherService dispatcher, IEventAggregator eventAggregator)
        {
            _container = container;
            _dispatcher = dispatcher;
            // Subscribes this view model to SessionLostEvent, so it is told when the session
            // behind the shown interface ends.
            eventAggregator.GetEvent<SessionLostEvent>().Subscribe(this);
        }

        /// <summary>
        /// Gets the parent of this model.
        /// </summary>
        public InterfaceItemViewModel Parent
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
            // Reads through _parent, which is set only between OnNavigatedTo and OnNavigatedFrom;
            // outside that window this throws a NullReferenceException.
            get { return _parent.DeviceName; }
        }

        /// <summary>
        /// Gets the path of the model.
        /// </summary>
        public string Path
        {
            // The path segment for an interface page is the interface item's Name, unlike
            // BusObjectViewModel, which uses the object's Path.
            get { return _parent.Name; }
        }

        /// <summary>
        /// Gets path of the model.
        /// </summary>
        public IEnumerable<string> PathList
        {
            // Walks from this model up through its parents, keeps those that carry a path, and
            // reverses the order so the root comes first. For an interface "I" under object "/a",
            // the result is "/a", "I".
            get { return this.GetSelfAndAncestors().OfType<IHavePath>().Reverse().Select(p => p.Path); }
        }

        /// <summary>
        /// Gets the number of items currently in <see cref="PropertyItems"/>.
        /// </summary>
        public int PropertyItemCount
        {
            // The count comes from the view rather than the source list, so the value reflects the
            // view's current contents.
            get { return PropertyItems.Count; }
        }

        /// <summary>
        /// Gets the list of property items.
        /// </summary>
        public ICollectionView PropertyItems
        {
            get { return _propertyItems.View; }
        }

        /// <summary>
        /// Gets the number of items currently in <see cref="MethodItems"/>.
        /// </summary>
        public int MethodItemCount
        {
            get { return MethodItems.Count; }
        }

        /// <summary>
        /// Gets the list of method items.
        /// </summary>
        public ICollectionView MethodItems
        {
            get { return _methodItems.View; }
        }

        /// <summary>
        /// Gets the number of items currently in <see cref="SignalItems"/>.
        /// </summary>
        public int SignalItemCount
        {
            get { return SignalItems.Count; }
        }

        /// <summary>
        /// Gets the list of signal items.
        /// </summary>
        public ICollectionView SignalItems
        {
            get { return _signalItems.View; }
        }

        /// <summary>
        /// Gets a value that indicates whether the introspect xml is being saved.
        /// </summary>
        public bool IsSavingIntrospectXml
        {
            get { return _isSavingIntrospectXml; }
            private set { SetProperty(ref _isSavingIntrospectXml, value); }
        }

        /// <summary>
        /// Gets the command to show the property detail.
        /// </summary>
        public ICommand ShowPropertyDetailCommand
        {
            get 
            {
                // The command is created on first access and cached, so bindings always get the
                // same instance.
                return 
                    (_showPropertyDetailCommand) ??
                    (_showPropertyDetailCommand = new DelegateCommand<PropertyItemViewModel>(
                        (i) => NavigationService.Navigate(PageTokens.PropertyDetail, i)));
            }
        }

        /// <summary>
        /// Gets the command to show the method detail.
        /// </summary>
        public ICommand ShowMethodDetailCommand
        {
            get 
            {
                return 
                    (_showMethodDetailCommand) ??
                    (_showMethodDetailCommand = new DelegateCommand<MethodItemViewModel>(
                        (i) => NavigationService.Navigate(PageTokens.MethodDetail, i)));
            }
        }

        /// <summary>
        /// Gets the command to show the signal detail.
        /// </summary>
        public ICommand ShowSignalDetailCommand
        {
            get 
            {
                return
                    (_showSignalDetailCommand) ??
                    (_showSignalDetailCommand = new DelegateCommand<SignalItemViewModel>(
                        (i) => NavigationService.Navigate(PageTokens.SignalDetail, i)));
            }
        }

        /// <summary>
        /// Gets the command to save the InstrospectXml to a file.
        /// </summary>
        public ICommand SaveIntrospectXmlCommand
        {
            get 
            {
                // The can-execute check requires a chosen file and no save already in progress.
                return 
                    (_saveIntrospectXmlCommand) ??
                    (_saveIntrospectXmlCommand = new DelegateCommand<StorageFile>(
                        async (f) =>
                        {
                            // Parent is read at the moment the command runs, so this needs the
                            // page to still be navigated to.
                            var text = Parent.Model.IntrospectXml;

                            // The scope sets the busy flag on entry and clears it on dispose, so
                            // the flag is reset even when the write throws.
                            using (new DisposeActionScope(() => IsSavingIntrospectXml = true, () => IsSavingIntrospectXml = false))
                            {
                                // Writes the description XML as UTF-8 and replaces whatever the
                                // picked file held before.
                                await FileIO.WriteTextAsync(f, text, Windows.Storage.Streams.UnicodeEncoding.Utf8);
                            }
                        },
                        (f) => f != null && !IsSavingIntrospectXml));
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
            // Only an InterfaceItemViewModel is accepted. Any other type, or null, is rejected by
            // the throw below.
            _parent = navigationParameter as InterfaceItemViewModel;
            if (_parent == null)
            {
                throw new ArgumentNullException("navigationParameter");
            }

            // Item view models use Parent, which is the _parent assigned above, so this step must
            // come after that assignment.
            IEnumerable<PropertyItemViewModel> propertyItems = _parent.Properties.Select(CreatePropertyItemViewModel);

            // ToList snapshots the items, so each item view model is built once and later changes
            // to the interface are not picked up here. This differs from BusObjectViewModel, which
            // tracks changes.
            _propertyItems = new CollectionViewSource { Source = propertyItems.ToList() };
            // Each collection view source is replaced on every navigation, so the count is raised
            // again to refresh bindings.
            OnPropertyChanged("PropertyItemCount");

            IEnumerable<MethodItemViewModel> methodItems = _parent.Methods.Select(CreateMethodItemViewModel);
            _methodItems = new CollectionViewSource { Source = methodItems.ToList() };
            OnPropertyChanged("MethodItemCount");

            IEnumerable<SignalItemViewModel> signalItems = _parent.Signals.Select(CreateSignalItemViewModel);
            _signalItems = new CollectionViewSource { Source = signalItems.ToList() };
            OnPropertyChanged("SignalItemCount");

            base.OnNavigatedTo(navigationParameter, navigationMode, viewModelState);
        }

        /// <summary>
        /// Called when this page is navigated from.
        /// </summary>
        /// <param name="viewModelState">A state dictionary.</param>
        /// <param name="suspending">Indicates whether the application is being suspended.</param>
        protected override void OnNavigatedFrom(Dictionary<string, object> viewModelState, bool suspending)
        {
            // Clearing the parent means DeviceName, Path and the save command cannot be used until
            // the next navigation to this page.
            _parent = null;            
            base.OnNavigatedFrom(viewModelState, suspending);
        }

        private PropertyItemViewModel CreatePropertyItemViewModel(IProperty model)
        {
            PropertyItemViewModel viewModel = new PropertyItemViewModel(Parent, model);
            // BuildUp injects dependencies into properties of an instance that was created
            // directly with new.
            _container.BuildUp(viewModel);

            return viewModel;
        }

        private MethodItemViewModel CreateMethodItemViewModel(IMethod model)
        {
            MethodItemViewModel viewModel = new MethodItemViewModel(Parent, model);
            _container.BuildUp(viewModel);
            return viewModel;
        }

        private SignalItemViewModel CreateSignalItemViewModel(ISignal model)
        {
            SignalItemViewModel viewModel = new SignalItemViewModel(Parent, model);
            _container.BuildUp(viewModel);
            return viewModel;
        }
    }
}
