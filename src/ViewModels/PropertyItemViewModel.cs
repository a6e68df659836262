namespace AllJoynExplorer.ViewModels
{
    using DeviceProviders;
    using Framework;
    using Framework.ComponentModel.Prism;
    using Framework.ComponentModel;

    using Unity;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// View model representing a property item for browsing.
    /// </summary>
    public class PropertyItemViewModel : ViewModelBase, IParentedObject<InterfaceItemViewModel>, IParentedObject, ITypeViewerViewModel, IValueEditorViewModel
    {
        readonly InterfaceItemViewModel _parent;
        readonly IProperty _model;
        IDispatcherService _dispatcher;
        TypeDefinitionViewModel _typeInfo;
        object _currentValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyItemViewModel"/> class.
        /// </summary>
        /// <param name="parent">Parent instance.</param>
        /// <param name="model">The service representing the property.</param>
        public PropertyItemViewModel(InterfaceItemViewModel parent, IProperty model)
        {
            ValidateArgument.IsNotNull(parent, nameof(parent));
            ValidateArgument.IsNotNull(model, nameof(model));

            _parent = parent;
            _model = model;
        }

        /// <summary>
        /// Supports method injection of dependencies.
        /// </summary>
        /// <param name="dispatcher">The dispatcher service.</param>
        [InjectionMethod]
        public void Initialize(IDispatcherService dispatcher)
        {
            ValidateArgument.IsNotNull(dispatcher, nameof(dispatcher));
            _dispatcher = dispatcher;

            // Device change notifications can arrive on any thread, so the new value is posted to
            // the dispatcher before it is assigned and bound.
            _model.ValueChanged += (s, v) => _dispatcher.Post(() => { this.CurrentValue = v; });

            // The initial read is posted rather than awaited, so Initialize returns right away and
            // the value appears later, once the read succeeds.
            _dispatcher.Post(() => this.RefreshCurrentValueAsync());
        }

        /// <summary>
        /// Gets the parent instance.
        /// </summary>
        public InterfaceItemViewModel Parent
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
        /// Gets the name of the device of the property.
        /// </summary>
        public string DeviceName
        {
            get { return _parent.DeviceName; }
        }

        /// <summary>
        /// Gets valud indicating whether the property can be read.
        /// </summary>
        public bool CanRead
        {
            get { return _model.CanRead; }
        }

        /// <summary>
        /// Gets valud indicating whether the property can be written to..
        /// </summary>
        public bool CanWrite
        {
            get { return _model.CanWrite; }
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string Name
        {
            get { return _model.Name; }
        }

        /// <summary>
        /// Gets the type descriptor for the name.
        /// </summary>
        public TypeDefinitionViewModel TypeInfo
        {
            get { return _typeInfo ?? (_typeInfo = new TypeDefinitionViewModel(_model.TypeInfo)); }
        }

        /// <summary>
        /// Gets the currently read value of the property.
        /// </summary>
        public object CurrentValue
        {
            get { return _currentValue; }
            // SetProperty raises change notification only when the value differs, so repeated
            // reads of an unchanged value do not redraw the binding.
            internal set { SetProperty(ref _currentValue, value); }
        }

        /// <summary>
        /// Gets the underlying model of the view model.
        /// </summary>
        internal IProperty Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Reads the value of the property.
        /// </summary>
        /// <returns>A task for the asynchronous operation and its result.</returns>
        public async Task<ReadValueResult> ReadValueAsync()
        {
            var result = await Model.ReadValueAsync();

            // On a failed read the previous value is kept; the caller gets the status and decides
            // how to report it.
            if (result.Status.IsSuccess)
            {
                this.CurrentValue = result.Value;
            }

            return result;
        }

        /// <summary>
        /// Sets the value of the property.
        /// </summary>
        /// <param name="newValue">The new value for the property.</param>
        /// <returns>A task for the asynchronous operation and its result.</returns>
        public async Task<AllJoynStatus> SetValueAsync(object newValue)
        {
            var result = await Model.SetValueAsync(newValue);
            // The read-back runs whatever the write status is, so CurrentValue shows what the
            // device actually holds; only the write status is returned.
            await this.ReadValueAsync(); // Force reading the value again to verify it was updated.
            return result;
        }

        /// <summary>
        /// Refreshes the current value of the property.
        /// </summary>
        async void RefreshCurrentValueAsync()
        {
            // Async void: any exception from the read is not observed by a caller and is raised on
            // the dispatcher context instead.
            await this.ReadValueAsync();
        }
    }
}
