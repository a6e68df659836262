namespace AllJoynExplorer.ViewModels
{
    /// <summary>
    /// An item whose value a value editor edits.
    /// </summary>
    public interface IValueEditorViewModel
    {
        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        TypeDefinitionViewModel TypeInfo { get; }
    }
}
