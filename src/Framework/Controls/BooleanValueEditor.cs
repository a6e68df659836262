namespace AllJoynExplorer.Framework.Controls
{
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Edits a boolean value. Its XAML layout belongs to the renderer.
    /// </summary>
    public class BooleanValueEditor : UserControl
    {
    }
}
