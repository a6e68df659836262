namespace AllJoynExplorer.Framework.Controls
{
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Shows a struct value. Its XAML layout belongs to the renderer.
    /// </summary>
    public class StructureTypeViewer : UserControl
    {
    }
}
