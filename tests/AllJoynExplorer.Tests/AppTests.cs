/*
 * Drives the app end to end: each test launches a fresh App against the device files in the
 * "devices" folder beside the test binaries, then moves between pages by executing the view
 * models' commands and reading FrameNavigationService.Content, which holds the shown page's data.
 * The AllJoynProvider resolved from the container lets the tests add and drop devices and change
 * bus objects and property values underneath the open pages, then check that those pages follow.
 * The helpers at the end chain navigation steps, so each one expects the page its predecessor left
 * shown.
 */
namespace AllJoynExplorer.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;
    using AllJoynExplorer.Framework.ComponentModel;
    using AllJoynExplorer.Framework.Controls;
    using AllJoynExplorer.ViewModels;
    using AllJoynExplorer.Views;
    using DeviceProviders;
    using Microsoft.Practices.Prism.Mvvm;
    using Microsoft.Practices.Prism.Mvvm.Interfaces;
    using Unity;
    using Windows.Storage;
    using Windows.UI.Xaml.Navigation;
    using Xunit;

    /// <summary>
    /// What the app does, from its start on the device files of stubs/devices, driven through the shown pages.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// xUnit builds a new AppTests for every test, so each test gets its own App, container and
        /// device set.
        /// </summary>
        private readonly App _app = new App();
        private readonly FrameNavigationService _navigation;
        private readonly AllJoynProvider _provider;

        public AppTests()
        {
            // Like the host, the app runs with no UI synchronization context: posted actions run at once.
            SynchronizationContext.SetSynchronizationContext(null);
            // Set before OnLaunched, which is called next; the navigation service and provider are
            // resolved only after launching.
            Environment.SetEnvironmentVariable(AllJoynProvider.DevicesVariable, Path.Combine(AppContext.BaseDirectory, "devices"));
            _app.OnLaunched();
            // The cast expects the container to hand out the in-memory FrameNavigationService,
            // whose Content and CurrentPageToken the tests read.
            _navigation = (FrameNavigationService)_app.Container.Resolve<INavigationService>();
            _provider = _app.Container.Resolve<AllJoynProvider>();
        }

        [Fact]
        public void StartListsTheDevicesAndFollowsThemJoiningAndDropping()
        {
            BusServicesViewModel page = Assert.IsType<BusServicesViewModel>(_navigation.Content);
            // The launched app is expected to show the service list first, with the two devices in
            // this order.
            Assert.Equal(new[] { "org.example.Lamp.a1b2", "org.example.Sensor.c3d4" }, Services(page).Select(s => s.Name));

            IService joined = _provider.AddDevice("<device busName='org.example.Fan'><about DeviceName='Fan'/><node name='/'/></device>");
            Assert.Equal("Fan", Services(page).Last().About.DeviceName);

            // Dropping Services[0] removes the lamp; the other two keep their order, with the
            // newly joined fan still last.
            _provider.DropService(_provider.Services[0]);
            Assert.Equal(new[] { "org.example.Sensor.c3d4", "org.example.Fan" }, Services(page).Select(s => s.Name));
        }

        [Fact]
        public void AboutShowsPlaceholderForBlankDeviceNameAndEmptyMissingFields()
        {
            // IAboutData gives null for a missing field; the test expects a blank device name to
            // show a placeholder and a missing ModelNumber to show as an empty string.
            BusServiceAboutViewModel about = Service("Sensor").About;

            Assert.Equal("(no device name)", about.DeviceName);
            Assert.Equal(string.Empty, about.ModelNumber);
            Assert.Equal("Example Climate", about.Manufacturer);
        }

        [Fact]
        public void BrowseObjectsFollowsTheDevice()
        {
            BusObjectViewModel root = OpenDevice("Lamp");
            Assert.Equal("Kitchen lamp", root.DeviceName);
            Assert.Equal(1, root.ChildObjectItemCount);
            Assert.Equal(1, root.InterfaceItemCount);
            Assert.Equal("org.alljoyn.About", root.InterfaceItems.Cast<InterfaceItemViewModel>().Single().Name);

            BusObjectViewModel lamp = OpenChild(root);
            Assert.Equal("lamp", lamp.Path);
            Assert.Equal("lamp / bulb", lamp.ChildObjectItems.Cast<BusObjectItemViewModel>().Single().Path);

            // Reaches past the view models into the provider's own bus objects, so these changes
            // arrive only through the IObservableVector.VectorChanged events the page follows.
            IBusObject lampModel = _provider.Services[0].RootObject.ChildObjects[0];
            IBusObject bulb = lampModel.ChildObjects[0];
            lampModel.ChildObjects.RemoveAt(0);
            Assert.Equal(0, lamp.ChildObjectItemCount);
            lampModel.ChildObjects.Add(bulb);
            Assert.Equal(1, lamp.ChildObjectItemCount);
            Assert.Equal("lamp / bulb", lamp.ChildObjectItems.Cast<BusObjectItemViewModel>().Single().Path);

            // A page left and shown again follows each change once; its items tell of their counts on the UI thread.
            QueueDispatcher dispatcher = new QueueDispatcher();
            // The asserts below expect the item's count notification to wait in this queue until
            // Run, rather than running at once as with the null context set in the constructor.
            _app.Container.RegisterInstance<IDispatcherService>(dispatcher);
            INavigationAware shown = lamp;
            // Calls the INavigationAware methods directly, in the order
            // FrameNavigationService.Navigate uses (leave, then show), but with
            // NavigationMode.Back.
            shown.OnNavigatedFrom(new Dictionary<string, object>(), false);
            shown.OnNavigatedTo(lamp.Parent, NavigationMode.Back, new Dictionary<string, object>());
            string changed = null;
            lamp.ChildObjectItems.Cast<BusObjectItemViewModel>().Single().PropertyChanged += (s, e) => changed = e.PropertyName;
            bulb.Interfaces.RemoveAt(0);
            // Nothing is raised yet because the notification is still queued in the dispatcher.
            Assert.Null(changed);
            dispatcher.Run();
            Assert.Equal("InterfaceCount", changed);
            lampModel.ChildObjects.RemoveAt(0);
            Assert.Equal(0, lamp.ChildObjectItemCount);
        }

        [Fact]
        public void BrowseInterfaceCountsMembersAndOpensDetails()
        {
            InterfaceViewModel page = OpenInterface("Lamp");
            Assert.Equal(9, page.PropertyItemCount);
            Assert.Equal(1, page.MethodItemCount);
            Assert.Equal(1, page.SignalItemCount);

            PropertyItemViewModel name = Property(page, "Name");
            page.ShowPropertyDetailCommand.Execute(name);
            Assert.Equal(PageTokens.PropertyDetail, _navigation.CurrentPageToken);
            Assert.Same(name, _navigation.Content);
        }

        [Fact]
        public async Task SaveIntrospectXmlWritesTheInterfaceIntoThePickedFile()
        {
            InterfaceViewModel page = OpenInterface("Lamp");
            // GetTempFileName creates an empty file; filling it with 10000 characters means a save
            // that left the old tail in place would not parse as XML below.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, new string('x', 10000));
            // GetFileFromPathAsync throws FileNotFoundException for a missing path; the file
            // exists here.
            StorageFile file = await StorageFile.GetFileFromPathAsync(path);
            bool? canRunWhileSaving = null;
            TaskCompletionSource<bool> saved = new TaskCompletionSource<bool>();
            // While IsSavingIntrospectXml is true, each change records whether the command would
            // run again. The first change seen with the flag false completes the wait, and
            // TrySetResult ignores any later ones.
            page.PropertyChanged += (s, e) =>
            {
                if (page.IsSavingIntrospectXml)
                {
                    canRunWhileSaving = page.SaveIntrospectXmlCommand.CanExecute(file);
                }
                else
                {
                    saved.TrySetResult(true);
                }
            };

            // DelegateCommand passes the cast parameter to its canExecute delegate; with no file
            // picked, the save is expected to be refused.
            Assert.False(page.SaveIntrospectXmlCommand.CanExecute(null));
            page.SaveIntrospectXmlCommand.Execute(file);
            // WaitAsync throws a TimeoutException after ten seconds, so a save that never finishes
            // fails the test instead of hanging it.
            await saved.Task.WaitAsync(TimeSpan.FromSeconds(10));

            // The saved file must match, node for node, the "org.example.Lamp" interface element
            // of the lamp's device file.
            XElement expected = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "devices", "lamp.xml"))
                .Descendants("interface").Single(i => (string)i.Attribute("name") == "org.example.Lamp");
            Assert.True(XNode.DeepEquals(expected, XElement.Parse(File.ReadAllText(path))));
            // Assert.False fails on null, so this also fails if no change was raised while saving.
            Assert.False(canRunWhileSaving);
            File.Delete(path);
        }

        [Fact]
        public async Task ReadPropertyFollowsChangesAndKeepsTheValueOnAFailedRead()
        {
            InterfaceViewModel page = OpenInterface("Lamp");
            PropertyItemViewModel name = Property(page, "Name");
            Assert.Equal("Kitchen lamp", name.CurrentValue);

            IProperty nameModel = _provider.Services[0].RootObject.ChildObjects[0].Interfaces[0].Properties.Single(p => p.Name == "Name");
            // The write goes through the model, so the item sees it only through
            // IProperty.ValueChanged.
            await nameModel.SetValueAsync("Hall lamp");
            Assert.Equal("Hall lamp", name.CurrentValue);

            PropertyItemViewModel pin = Property(page, "Pin");
            // Pin is writable but its read fails: the failed read must not overwrite the value the
            // item last knew, "1234".
            Assert.True((await pin.SetValueAsync("1234")).IsSuccess);
            ReadValueResult read = await pin.ReadValueAsync();
            Assert.False(read.Status.IsSuccess);
            Assert.Equal("1234", pin.CurrentValue);
        }

        [Fact]
        public async Task WritePropertyStoresAndReadsBackOrIsRefused()
        {
            InterfaceViewModel page = OpenInterface("Lamp");
            PropertyItemViewModel brightness = Property(page, "Brightness");
            Assert.True((await brightness.SetValueAsync(42)).IsSuccess);
            // Boxed values are compared, so 42 must come back as the same int type it was written
            // as.
            Assert.Equal(42, brightness.CurrentValue);

            PropertyItemViewModel hours = Property(page, "Hours");
            // The refused write leaves the item's value at its previous 1200u; the uint literal
            // keeps the boxed type equal.
            Assert.False((await hours.SetValueAsync(5u)).IsSuccess);
            Assert.Equal(1200u, hours.CurrentValue);
        }

        [Fact]
        public void ValueEditorSelectorPicksTheEditorOfTheType()
        {
            InterfaceViewModel page = OpenInterface("Lamp");
            ValueEditorDataTemplateSelector selector = new ValueEditorDataTemplateSelector();

            Assert.IsType<StringValueEditor>(selector.SelectTemplate(Property(page, "Name"), null).LoadContent());
            Assert.IsType<StringValueEditor>(selector.SelectTemplate(Property(page, "Owner"), null).LoadContent());
            Assert.IsType<BooleanValueEditor>(selector.SelectTemplate(Property(page, "On"), null).LoadContent());
            Assert.IsType<NumericValueEditor>(selector.SelectTemplate(Property(page, "Brightness"), null).LoadContent());
            // Color has no editor, so the selector returns null; so does the method item, which is
            // not a property.
            Assert.Null(selector.SelectTemplate(Property(page, "Color"), null));
            Assert.Null(selector.SelectTemplate(page.MethodItems.Single(), null));
        }

        [Fact]
        public void TypeViewerSelectorPicksTheViewerOfTheType()
        {
            InterfaceViewModel page = OpenInterface("Lamp");
            TypeViewerDataTemplateSelector selector = new TypeViewerDataTemplateSelector();

            Assert.IsType<StructureTypeViewer>(selector.SelectTemplate(Property(page, "Color"), null).LoadContent());
            Assert.IsType<DictionaryTypeViewer>(selector.SelectTemplate(Property(page, "Settings"), null).LoadContent());
            // Scenes falls to the default viewer; a signal item gets no template at all.
            Assert.IsType<DefaultTypeViewer>(selector.SelectTemplate(Property(page, "Scenes"), null).LoadContent());
            Assert.Null(selector.SelectTemplate(page.SignalItems.Single(), null));
        }

        [Fact]
        public void SessionLostGoesBackToTheServiceListFromThatDevicesShownPage()
        {
            OpenInterface("Lamp");
            _navigation.Navigate(PageTokens.BusServices, null);
            // The lamp's interface page was left for the list, so only the sensor's interface page
            // is shown when the devices drop.
            InterfaceViewModel page = OpenInterface("Sensor");

            _provider.DropService(_provider.Services[0]);
            // Losing the lamp, whose page is no longer shown, must leave the sensor's page in
            // place.
            Assert.Same(page, _navigation.Content);

            _provider.DropService(_provider.Services[0]);
            // Losing the device whose page is shown returns to the service list, now empty because
            // both devices are gone.
            Assert.Equal(PageTokens.BusServices, _navigation.CurrentPageToken);
            Assert.Empty(Services((BusServicesViewModel)_navigation.Content));
        }

        /// <summary>
        /// A UI thread that runs the posted actions when told to.
        /// </summary>
        private sealed class QueueDispatcher : IDispatcherService
        {
            /// <summary>
            /// First in, first out, so queued actions run in the order they were posted.
            /// </summary>
            private readonly Queue<Action> _actions = new Queue<Action>();

            public void Post(Action action)
            {
                _actions.Enqueue(action);
            }

            public void Run()
            {
                // Count is checked on every pass, so actions posted while the queue is running
                // also run before Run returns.
                while (_actions.Count > 0)
                {
                    _actions.Dequeue()();
                }
            }
        }

        private static BusServiceItemViewModel[] Services(BusServicesViewModel page)
        {
            // A snapshot array; it does not follow later changes to the list.
            return page.ServiceItems.Cast<BusServiceItemViewModel>().ToArray();
        }

        private static PropertyItemViewModel Property(InterfaceViewModel page, string name)
        {
            // Single throws when no property, or more than one, has the name.
            return page.PropertyItems.Cast<PropertyItemViewModel>().Single(p => p.Name == name);
        }

        private BusServiceItemViewModel Service(string appName)
        {
            // The cast expects the service list to be the shown page.
            return Services((BusServicesViewModel)_navigation.Content).Single(s => s.About.AppName == appName);
        }

        private BusObjectViewModel OpenDevice(string appName)
        {
            BusServicesViewModel services = (BusServicesViewModel)_navigation.Content;
            services.ShowServiceCommand.Execute(Service(appName));
            return (BusObjectViewModel)_navigation.Content;
        }

        private BusObjectViewModel OpenChild(BusObjectViewModel page)
        {
            // Opens the first child object; the lamp's root has exactly one.
            page.ShowBusObjectDetailCommand.Execute(page.ChildObjectItems.First());
            return (BusObjectViewModel)_navigation.Content;
        }

        private InterfaceViewModel OpenInterface(string appName)
        {
            // Service list, then device root, then its first child, then that child's only
            // interface; Single throws if the child has more than one interface.
            BusObjectViewModel device = OpenChild(OpenDevice(appName));
            device.ShowInterfaceDetailCommand.Execute(device.InterfaceItems.Single());
            return (InterfaceViewModel)_navigation.Content;
        }
    }
}
