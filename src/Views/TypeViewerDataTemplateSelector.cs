/*
 * Picks the XAML data template for a type viewer item. It takes the low eight bits of the item's
 * type id and looks them up in a static table of template factories. Structure and Dictionary each
 * map to their own viewer, and any other type id falls back to DefaultTypeViewer. Items that are
 * not type viewer view models get no template.
 */
using System;
using System.Collections.Generic;
using AllJoynExplorer.Framework.Controls;
using AllJoynExplorer.ViewModels;
using DeviceProviders;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.Linq;

namespace AllJoynExplorer.Views
{
    public class TypeViewerDataTemplateSelector : DataTemplateSelector
    {
        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            var template = default(DataTemplate);

            var typeViewerItem = item as ITypeViewerViewModel;
            if (typeViewerItem != null)
            {
                // Only the low eight bits take part in the lookup, so a table key matches only if
                // its value fits in one byte; for example, a type id of 0x1FF is looked up as
                // 0xFF.
                var marshalType = typeViewerItem.TypeInfo.Type & (TypeId)0xFF;

                var method = default(FactoryMethod);
                if (_factories.TryGetValue(marshalType, out method))
                {
                    // Invoke the found factory method
                    template = method(typeViewerItem, container);
                }
                else
                {
                    // Use the default factory as fallback
                    template = DataTemplateFactory.CreateDataTemplate<DefaultTypeViewer>();
                }
            }

            // Null when the item is not an ITypeViewerViewModel.
            return template;
        }

        /// <summary>
        /// Built once when the class is first used. ToDictionary throws on a duplicate key, so each
        /// type id may appear only once.
        /// </summary>
        private static readonly Dictionary<TypeId, FactoryMethod> _factories =
            new []
            {
                new KeyValuePair<TypeId, FactoryMethod>(TypeId.Structure, (i, c) => DataTemplateFactory.CreateDataTemplate<StructureTypeViewer>()),
                new KeyValuePair<TypeId, FactoryMethod>(TypeId.Dictionary, (i, c) => DataTemplateFactory.CreateDataTemplate<DictionaryTypeViewer>()),
            }.ToDictionary(e => e.Key, e => e.Value);

        private delegate DataTemplate FactoryMethod(ITypeViewerViewModel item, DependencyObject container);
    }
}
