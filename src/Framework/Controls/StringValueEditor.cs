namespace AllJoynExplorer.Framework.Controls
{
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Edits a string or object path value. Its XAML layout belongs to the renderer.
    /// </summary>
    public class StringValueEditor : UserControl
    {
    }
}
