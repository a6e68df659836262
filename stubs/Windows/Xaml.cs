// Stand-in for the Windows XAML runtime's Windows.UI.Xaml: only the members the app calls.
namespace Windows.UI.Xaml
{
    using System;

    /// <summary>
    /// The base of the objects of the XAML runtime.
    /// </summary>
    public class DependencyObject
    {
    }

    /// <summary>
    /// A template that makes a control.
    /// </summary>
    public class DataTemplate : DependencyObject
    {
        private readonly Type _contentType;

        internal DataTemplate(Type contentType)
        {
            _contentType = contentType;
        }

        /// <summary>
        /// Makes a new instance of the template's content.
        /// </summary>
        /// <returns>The new content.</returns>
        public DependencyObject LoadContent()
        {
            return (DependencyObject)Activator.CreateInstance(_contentType);
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    /// <summary>
    /// Chooses a template for an item.
    /// </summary>
    public class DataTemplateSelector
    {
        /// <summary>
        /// Chooses a template for an item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="container">The element the template is for.</param>
        /// <returns>The template, or null.</returns>
        public DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return SelectTemplateCore(item, container);
        }

        /// <summary>
        /// Chooses a template for an item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="container">The element the template is for.</param>
        /// <returns>The template, or null.</returns>
        protected virtual DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            return null;
        }
    }

    /// <summary>
    /// The base of the app's controls.
    /// </summary>
    public class UserControl : DependencyObject
    {
    }
}

namespace Windows.UI.Xaml.Markup
{
    using System;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Reads XAML.
    /// </summary>
    public static class XamlReader
    {
        private const string UsingPrefix = "using:";

        /// <summary>
        /// Reads a DataTemplate that holds one control element, named through a "using:Namespace" xmlns.
        /// </summary>
        /// <param name="xaml">The XAML text.</param>
        /// <returns>The object the text describes.</returns>
        public static object Load(string xaml)
        {
            XElement root = XElement.Parse(xaml);
            if (root.Name.LocalName != "DataTemplate")
            {
                throw new NotSupportedException("Only a DataTemplate can be read: " + root.Name.LocalName);
            }

            XElement content = root.Elements().Single();
            string ns = content.Name.NamespaceName;
            if (!ns.StartsWith(UsingPrefix, StringComparison.Ordinal))
            {
                throw new NotSupportedException("The control is not named through a using: namespace: " + content.Name);
            }

            string typeName = ns.Substring(UsingPrefix.Length) + "." + content.Name.LocalName;
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(typeName))
                .FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new TypeLoadException("Unknown type: " + typeName);
            }

            return new DataTemplate(type);
        }
    }
}

namespace Windows.UI.Xaml.Navigation
{
    /// <summary>
    /// The kind of a navigation.
    /// </summary>
    public enum NavigationMode
    {
        /// <summary>A new page.</summary>
        New,

        /// <summary>Back in the history.</summary>
        Back,

        /// <summary>Forward in the history.</summary>
        Forward,

        /// <summary>The same page again.</summary>
        Refresh,
    }
}
