using System;
using AllJoynExplorer.Events;
using AllJoynExplorer.Framework;
using AllJoynExplorer.Framework.ComponentModel;
using AllJoynExplorer.Framework.ComponentModel.Prism;
using DeviceProviders;
using Microsoft.Practices.Prism.PubSubEvents;
using Windows.UI.Xaml.Data;

namespace AllJoynExplorer.ViewModels
{
    /// <summary>
    /// A ViewModel for a Method.
    /// </summary>
    public class MethodItemViewModel : ViewModelBase, IParentedObject<InterfaceItemViewModel>
    {
        /// <summary>
        /// Never null: the constructor rejects a null parent or model, and both fields are fixed
        /// once set.
        /// </summary>
        private readonly InterfaceItemViewModel _parent;
        private readonly IMethod _model;

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodItemViewModel" /> class.
        /// </summary>
        /// <param name="parent">A parent model.</param>
        /// <param name="model">The model to represent.</param>
        /// <exception cref="System.ArgumentNullException">
        /// parent
        /// or
        /// model.
        /// </exception>
        public MethodItemViewModel(InterfaceItemViewModel parent, IMethod model)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            _parent = parent;
            _model = model;
        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        public string DeviceName
        {
            // Forwards to the parent interface item, so every method in an interface reports the
            // same device name.
            get { return _parent.DeviceName; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return _model.Name; }
        }

        /// <summary>
        /// Gets the model.
        /// </summary>
        internal IMethod Model
        {
            // Internal so that other view models in the app can reach the device provider method
            // without exposing it to bindings.
            get { return _model; }
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public InterfaceItemViewModel Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// The non-generic IParentedObject view, which lets ancestor walks such as
        /// GetSelfAndAncestors step through without knowing the type.
        /// </summary>
        object IParentedObject.Parent
        {
            get { return Parent; }
        }
    }
}
