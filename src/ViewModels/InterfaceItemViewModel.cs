namespace AllJoynExplorer.ViewModels
{
    using DeviceProviders;
    using Framework.ComponentModel.Prism;
    using Framework.ComponentModel;

    using Microsoft.Practices.Prism.Mvvm.Interfaces;
    using Unity;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// View model representing an interface item for browsing.
    /// </summary>
    public class InterfaceItemViewModel : ViewModelBase, IParentedObject<BusObjectItemViewModel>, IParentedObject
    {
        private readonly BusObjectItemViewModel _parent;
        private readonly IInterface _model;
        private IReadOnlyList<IProperty> _properties;
        private IReadOnlyList<IMethod> _methods;
        private IReadOnlyList<ISignal> _signals;

        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceItemViewModel"/> class.
        /// </summary>
        /// <param name="parent">Parent instance.</param>
        /// <param name="model">The service representing the interface.</param>
        public InterfaceItemViewModel(BusObjectItemViewModel parent, IInterface model)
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
        }

        /// <summary>
        /// Gets the name of the device of the interface.
        /// </summary>
        public string DeviceName
        {
            // Delegates up the chain to the bus object, so the result is null when no bus service
            // ancestor is found.
            get { return _parent.DeviceName; }
        }

        /// <summary>
        /// Gets the name of the interface.
        /// </summary>
        public string Name
        {
            get { return _model.Name; }
        }

        /// <summary>
        /// Gets the Property count of this interface.
        /// </summary>
        public int PropertyCount
        {
            // Reading a count triggers the lazy load of its list; the result stays cached for the
            // lifetime of this view model.
            get { return this.Properties.Count; }
        }

        /// <summary>
        /// Gets the Method count of this interface.
        /// </summary>
        public int MethodCount
        {
            get { return this.Methods.Count; }
        }

        /// <summary>
        /// Gets the Signal count of this interface.
        /// </summary>
        public int SignalCount
        {
            get { return this.Signals.Count; }
        }

        /// <summary>
        /// Gets the underlying model of the view model.
        /// </summary>
        internal IInterface Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Gets the lazily-loaded collection of properties.
        /// </summary>
        internal IReadOnlyList<IProperty> Properties
        {
            // The list is fetched from the model only once and then reused; if the model returns
            // null, it is fetched again on the next access and Count throws.
            get { return _properties ?? (_properties = Model.Properties); }
        }

        /// <summary>
        /// Gets the lazily-loaded collection of methods.
        /// </summary>
        internal IReadOnlyList<IMethod> Methods
        {
            get { return _methods ?? (_methods = Model.Methods); }
        }

        /// <summary>
        /// Gets the lazily-loaded collection of signals.
        /// </summary>
        internal IReadOnlyList<ISignal> Signals
        {
            get { return _signals ?? (_signals = Model.Signals); }
        }

        /// <summary>
        /// Gets the parent instance.
        /// </summary>
        public BusObjectItemViewModel Parent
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
    }
}
