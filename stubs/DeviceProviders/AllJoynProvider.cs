// Stand-in for the device-provider library's provider: an in-memory AllJoyn bus whose devices are
// read from files, in place of the devices found over the network.
namespace DeviceProviders
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Windows.Foundation.Collections;

    /// <summary>
    /// Finds the services on the bus.
    /// </summary>
    public class AllJoynProvider
    {
        /// <summary>
        /// The environment variable that names the folder of device files.
        /// </summary>
        public const string DevicesVariable = "ALLJOYN_DEVICES";

        private readonly ObservableVector<IService> _services = new ObservableVector<IService>();

        /// <summary>
        /// Occurs when the session of a service is lost.
        /// </summary>
        public event EventHandler<IService> SessionLost;

        /// <summary>
        /// Gets the services found, which change as devices join and drop.
        /// </summary>
        public IObservableVector<IService> Services
        {
            get { return _services; }
        }

        /// <summary>
        /// Brings up a device for every *.xml file in the folder that ALLJOYN_DEVICES names.
        /// </summary>
        public void Start()
        {
            string folder = Environment.GetEnvironmentVariable(DevicesVariable);
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                AddDevice(File.ReadAllText(file));
            }
        }

        /// <summary>
        /// Brings up a device while running.
        /// </summary>
        /// <param name="deviceXml">The device file's text.</param>
        /// <returns>The device's service.</returns>
        public IService AddDevice(string deviceXml)
        {
            IService service = new Service(XElement.Parse(deviceXml, LoadOptions.PreserveWhitespace));
            _services.Add(service);
            return service;
        }

        /// <summary>
        /// Drops a service: it leaves <see cref="Services"/> and its session is lost.
        /// </summary>
        /// <param name="service">The service.</param>
        public void DropService(IService service)
        {
            if (_services.Remove(service))
            {
                SessionLost?.Invoke(this, service);
            }
        }
    }
}
