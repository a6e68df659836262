namespace AllJoynExplorer.Framework.Controls
{
    using System.Globalization;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Markup;

    /// <summary>
    /// Builds the data templates of controls.
    /// </summary>
    public static class DataTemplateFactory
    {
        private const string TemplateFormat =
            "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:c=\"using:{0}\"><c:{1} /></DataTemplate>";

        /// <summary>
        /// Builds the data template that holds one control of type T.
        /// </summary>
        /// <typeparam name="T">The control's type.</typeparam>
        /// <returns>The data template.</returns>
        public static DataTemplate CreateDataTemplate<T>()
        {
            return (DataTemplate)XamlReader.Load(string.Format(CultureInfo.InvariantCulture, TemplateFormat, typeof(T).Namespace, typeof(T).Name));
        }
    }
}
