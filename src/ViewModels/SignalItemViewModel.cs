using System;
using AllJoynExplorer.Framework.ComponentModel;
using AllJoynExplorer.Framework.ComponentModel.Prism;
using DeviceProviders;

namespace AllJoynExplorer.ViewModels
{
    /// <summary>
    /// A ViewModel for a Signal.
    /// </summary>
    public class SignalItemViewModel : ViewModelBase, IParentedObject<InterfaceItemViewModel>
    {
        private readonly InterfaceItemViewModel _parent;
        private readonly ISignal _model;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignalItemViewModel" /> class.
        /// </summary>
        /// <param name="parent">A parent model.</param>
        /// <param name="model">The model to represent.</param>
        public SignalItemViewModel(InterfaceItemViewModel parent, ISignal model)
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
        /// Gets the parent.
        /// </summary>
        public InterfaceItemViewModel Parent
        {
            get { return _parent; }
        }

        object IParentedObject.Parent
        {
            get { return Parent; }
        }
    }
}
