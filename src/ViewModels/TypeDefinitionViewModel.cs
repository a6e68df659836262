namespace AllJoynExplorer.ViewModels
{
    using DeviceProviders;
    using Framework;
    using Framework.ComponentModel.Prism;

    /// <summary>
    /// View model representing the type of a value.
    /// </summary>
    public class TypeDefinitionViewModel : ViewModelBase
    {
        private readonly ITypeDefinition _model;

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeDefinitionViewModel"/> class.
        /// </summary>
        /// <param name="model">The type definition.</param>
        public TypeDefinitionViewModel(ITypeDefinition model)
        {
            ValidateArgument.IsNotNull(model, nameof(model));
            _model = model;
        }

        /// <summary>
        /// Gets the type's identifier.
        /// </summary>
        public TypeId Type
        {
            get { return _model.Type; }
        }
    }
}
