namespace AllJoynExplorer.ViewModels
{
    /// <summary>
    /// An item whose type a type viewer shows.
    /// </summary>
    public interface ITypeViewerViewModel
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        TypeDefinitionViewModel TypeInfo { get; }
    }
}
