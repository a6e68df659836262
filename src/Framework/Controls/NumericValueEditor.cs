namespace AllJoynExplorer.Framework.Controls
{
    using Windows.UI.Xaml.Controls;

    /// <summary>
    /// Edits a numeric value. Its XAML layout belongs to the renderer.
    /// </summary>
    public class NumericValueEditor : UserControl
    {
    }
}
