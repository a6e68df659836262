namespace AllJoynExplorer.Framework.Controls
{
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Shows a dictionary value. Its XAML layout belongs to the renderer.
    /// </summary>
    public class DictionaryTypeViewer : UserControl
    {
    }
}
