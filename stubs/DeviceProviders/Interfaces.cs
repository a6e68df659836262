// Stand-in for the device-provider library (namespace DeviceProviders), which talks to real AllJoyn
// devices over the network: the types the app calls.
namespace DeviceProviders
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Windows.Foundation.Collections;

    /// <summary>
    /// The AllJoyn type of a value, valued by its signature letter; an array's type is
    /// (element &lt;&lt; 8) | 'a'.
    /// </summary>
    public enum TypeId
    {
        /// <summary>A boolean.</summary>
        Boolean = 'b',

        /// <summary>A byte.</summary>
        Byte = 'y',

        /// <summary>A 16-bit integer.</summary>
        Int16 = 'n',

        /// <summary>A 16-bit unsigned integer.</summary>
        UInt16 = 'q',

        /// <summary>A 32-bit integer.</summary>
        Int32 = 'i',

        /// <summary>A 32-bit unsigned integer.</summary>
        UInt32 = 'u',

        /// <summary>A 64-bit integer.</summary>
        Int64 = 'x',

        /// <summary>A 64-bit unsigned integer.</summary>
        UInt64 = 't',

        /// <summary>A double.</summary>
        Double = 'd',

        /// <summary>A string.</summary>
        String = 's',

        /// <summary>An object path.</summary>
        ObjectPath = 'o',

        /// <summary>A struct.</summary>
        Structure = 'r',

        /// <summary>A dictionary.</summary>
        Dictionary = 'e',
    }

    /// <summary>
    /// A service on the bus: one device's application.
    /// </summary>
    public interface IService
    {
        /// <summary>Gets the bus name.</summary>
        string Name { get; }

        /// <summary>Gets the About data.</summary>
        IAboutData AboutData { get; }

        /// <summary>Gets the root bus object "/".</summary>
        IBusObject RootObject { get; }
    }

    /// <summary>
    /// The About data of a service; a missing field is null.
    /// </summary>
    public interface IAboutData
    {
        /// <summary>Gets the application identifier.</summary>
        string AppId { get; }

        /// <summary>Gets the default language.</summary>
        string DefaultLanguage { get; }

        /// <summary>Gets the device name.</summary>
        string DeviceName { get; }

        /// <summary>Gets the device identifier.</summary>
        string DeviceId { get; }

        /// <summary>Gets the application name.</summary>
        string AppName { get; }

        /// <summary>Gets the manufacturer.</summary>
        string Manufacturer { get; }

        /// <summary>Gets the model number.</summary>
        string ModelNumber { get; }

        /// <summary>Gets the description.</summary>
        string Description { get; }

        /// <summary>Gets the date of manufacture.</summary>
        string DateOfManufacture { get; }

        /// <summary>Gets the software version.</summary>
        string SoftwareVersion { get; }

        /// <summary>Gets the AllJoyn software version.</summary>
        string AllJoynSoftwareVersion { get; }

        /// <summary>Gets the hardware version.</summary>
        string HardwareVersion { get; }

        /// <summary>Gets the support URL.</summary>
        string SupportUrl { get; }

        /// <summary>Gets the supported languages.</summary>
        IReadOnlyList<string> SupportedLanguages { get; }

        /// <summary>Gets all fields by name.</summary>
        IReadOnlyDictionary<string, object> AllFields { get; }
    }

    /// <summary>
    /// An object on the bus.
    /// </summary>
    public interface IBusObject
    {
        /// <summary>Gets the object path.</summary>
        string Path { get; }

        /// <summary>Gets the child objects, which change as the device does.</summary>
        IObservableVector<IBusObject> ChildObjects { get; }

        /// <summary>Gets the interfaces, which change as the device does.</summary>
        IObservableVector<IInterface> Interfaces { get; }
    }

    /// <summary>
    /// An interface of a bus object.
    /// </summary>
    public interface IInterface
    {
        /// <summary>Gets the name.</summary>
        string Name { get; }

        /// <summary>Gets the properties.</summary>
        IReadOnlyList<IProperty> Properties { get; }

        /// <summary>Gets the methods.</summary>
        IReadOnlyList<IMethod> Methods { get; }

        /// <summary>Gets the signals.</summary>
        IReadOnlyList<ISignal> Signals { get; }

        /// <summary>Gets the interface's introspection XML.</summary>
        string IntrospectXml { get; }
    }

    /// <summary>
    /// A property of an interface.
    /// </summary>
    public interface IProperty
    {
        /// <summary>Gets the name.</summary>
        string Name { get; }

        /// <summary>Gets a value indicating whether the property can be read.</summary>
        bool CanRead { get; }

        /// <summary>Gets a value indicating whether the property can be written.</summary>
        bool CanWrite { get; }

        /// <summary>Gets the type.</summary>
        ITypeDefinition TypeInfo { get; }

        /// <summary>Occurs when the value changes, with the new value.</summary>
        event EventHandler<object> ValueChanged;

        /// <summary>Reads the value.</summary>
        /// <returns>The status and the value.</returns>
        Task<ReadValueResult> ReadValueAsync();

        /// <summary>Writes the value.</summary>
        /// <param name="value">The new value.</param>
        /// <returns>The status.</returns>
        Task<AllJoynStatus> SetValueAsync(object value);
    }

    /// <summary>
    /// A method of an interface.
    /// </summary>
    public interface IMethod
    {
        /// <summary>Gets the name.</summary>
        string Name { get; }
    }

    /// <summary>
    /// A signal of an interface.
    /// </summary>
    public interface ISignal
    {
        /// <summary>Gets the name.</summary>
        string Name { get; }
    }

    /// <summary>
    /// The type of a value.
    /// </summary>
    public interface ITypeDefinition
    {
        /// <summary>Gets the type's identifier.</summary>
        TypeId Type { get; }
    }

    /// <summary>
    /// The status of a call to a device.
    /// </summary>
    public sealed class AllJoynStatus
    {
        internal static readonly AllJoynStatus Ok = new AllJoynStatus(true);
        internal static readonly AllJoynStatus Refused = new AllJoynStatus(false);

        private AllJoynStatus(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        /// <summary>Gets a value indicating whether the call succeeded.</summary>
        public bool IsSuccess { get; private set; }
    }

    /// <summary>
    /// The result of reading a property.
    /// </summary>
    public sealed class ReadValueResult
    {
        internal ReadValueResult(AllJoynStatus status, object value)
        {
            Status = status;
            Value = value;
        }

        /// <summary>Gets the status of the read.</summary>
        public AllJoynStatus Status { get; private set; }

        /// <summary>Gets the value read.</summary>
        public object Value { get; private set; }
    }
}
