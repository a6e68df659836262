// Stand-in for the Windows app host: launches the app as the system does and prints the page it shows.
namespace AllJoynExplorer.Host
{
    using System;
    using AllJoynExplorer.ViewModels;
    using Microsoft.Practices.Prism.Mvvm;
    using Microsoft.Practices.Prism.Mvvm.Interfaces;
    using Unity;

    /// <summary>
    /// The host.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Launches the app and prints the shown page.
        /// </summary>
        public static void Main()
        {
            App app = new App();
            app.OnLaunched();

            FrameNavigationService navigation = (FrameNavigationService)app.Container.Resolve<INavigationService>();
            Console.WriteLine("Page: " + navigation.CurrentPageToken);
            foreach (BusServiceItemViewModel service in ((BusServicesViewModel)navigation.Content).ServiceItems)
            {
                Console.WriteLine("{0}: {1} ({2}, {3})", service.Name, service.About.DeviceName, service.About.AppName, service.About.Manufacturer);
            }
        }
    }
}
