namespace AllJoynExplorer.Framework.Controls
{
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Shows a value of a type that has no viewer of its own. Its XAML layout belongs to the renderer.
    /// </summary>
    public class DefaultTypeViewer : UserControl
    {
    }
}
