/*
 * Picks an editor data template for a value editor item by looking up the item's exact type id in
 * a static table of template factories. String and ObjectPath share StringValueEditor, Boolean
 * gets BooleanValueEditor, and the integer widths and Double share NumericValueEditor. Unlike the
 * type viewer selector, there is no fallback: an unlisted type id, or an item that is not an
 * IValueEditorViewModel, yields a null template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AllJoynExplorer.Framework.Controls;
using AllJoynExplorer.Framework.ComponentModel;
using AllJoynExplorer.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace AllJoynExplorer.Views
{
    public class ValueEditorDataTemplateSelector : DataTemplateSelector
    {
        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            var template = default(DataTemplate);

            var editorItem = item as IValueEditorViewModel;
            if (editorItem != null)
            {
                var method = default(FactoryMethod);
                // The full type id is matched with no masking, so it must equal a key exactly; for
                // example, Int16 finds the NumericValueEditor factory, while an unlisted type
                // leaves the template null.
                if (_factories.TryGetValue(editorItem.TypeInfo.Type, out method))
                {
                    // Invoke the found factory method
                    template = method(editorItem, container);
                }
            }

            return template;
        }

        /// <summary>
        /// Built once at type initialization. ToDictionary throws on a duplicate key, so adding a
        /// type id that is already listed breaks the class's static setup.
        /// </summary>
        private static readonly Dictionary<DeviceProviders.TypeId, FactoryMethod> _factories =
            new []
            {
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.String, (i, c) => DataTemplateFactory.CreateDataTemplate<StringValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.ObjectPath, (i, c) => DataTemplateFactory.CreateDataTemplate<StringValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.Boolean, (i, c) => DataTemplateFactory.CreateDataTemplate<BooleanValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.Int32, (i, c) => DataTemplateFactory.CreateDataTemplate<NumericValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.UInt32, (i, c) => DataTemplateFactory.CreateDataTemplate<NumericValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.Int16, (i, c) => DataTemplateFactory.CreateDataTemplate<NumericValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.UInt16, (i, c) => DataTemplateFactory.CreateDataTemplate<NumericValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.Int64, (i, c) => DataTemplateFactory.CreateDataTemplate<NumericValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.UInt64, (i, c) => DataTemplateFactory.CreateDataTemplate<NumericValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.Byte, (i, c) => DataTemplateFactory.CreateDataTemplate<NumericValueEditor>()),
                new KeyValuePair<DeviceProviders.TypeId, FactoryMethod>(DeviceProviders.TypeId.Double, (i, c) => DataTemplateFactory.CreateDataTemplate<NumericValueEditor>())
            }.ToDictionary(e => e.Key, e => e.Value);

        /// <summary>
        /// Each factory receives the view model and the container, but every entry in the table
        /// ignores both and depends only on its type id key.
        /// </summary>
        private delegate DataTemplate FactoryMethod(IValueEditorViewModel item, DependencyObject container);
    }
}
