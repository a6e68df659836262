// Stand-in for the device-provider library: a device as a file describes it. The file holds the bus
// name, the About fields as attributes of <about>, and the object tree in D-Bus introspection form.
namespace DeviceProviders
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml.Linq;
    using Windows.Foundation.Collections;

    internal sealed class Service : IService
    {
        public Service(XElement device)
        {
            Name = (string)device.Attribute("busName");
            AboutData = new AboutData(device.Element("about"));
            RootObject = new BusObject(device.Element("node"));
        }

        public string Name { get; private set; }

        public IAboutData AboutData { get; private set; }

        public IBusObject RootObject { get; private set; }
    }

    internal sealed class AboutData : IAboutData
    {
        private readonly Dictionary<string, object> _fields;

        public AboutData(XElement about)
        {
            _fields = about.Attributes().ToDictionary(
                a => a.Name.LocalName,
                a => a.Name == "SupportedLanguages" ? (object)a.Value.Split(' ', StringSplitOptions.RemoveEmptyEntries) : a.Value);
        }

        public string AppId { get { return Field("AppId"); } }

        public string DefaultLanguage { get { return Field("DefaultLanguage"); } }

        public string DeviceName { get { return Field("DeviceName"); } }

        public string DeviceId { get { return Field("DeviceId"); } }

        public string AppName { get { return Field("AppName"); } }

        public string Manufacturer { get { return Field("Manufacturer"); } }

        public string ModelNumber { get { return Field("ModelNumber"); } }

        public string Description { get { return Field("Description"); } }

        public string DateOfManufacture { get { return Field("DateOfManufacture"); } }

        public string SoftwareVersion { get { return Field("SoftwareVersion"); } }

        public string AllJoynSoftwareVersion { get { return Field("AJSoftwareVersion"); } }

        public string HardwareVersion { get { return Field("HardwareVersion"); } }

        public string SupportUrl { get { return Field("SupportUrl"); } }

        public IReadOnlyList<string> SupportedLanguages
        {
            get
            {
                object languages;
                return _fields.TryGetValue("SupportedLanguages", out languages) ? (string[])languages : null;
            }
        }

        public IReadOnlyDictionary<string, object> AllFields
        {
            get { return _fields; }
        }

        private string Field(string name)
        {
            object value;
            return _fields.TryGetValue(name, out value) ? (string)value : null;
        }
    }

    internal sealed class BusObject : IBusObject
    {
        public BusObject(XElement node)
        {
            Path = (string)node.Attribute("name");
            ChildObjects = new ObservableVector<IBusObject>(node.Elements("node").Select(n => new BusObject(n)));
            Interfaces = new ObservableVector<IInterface>(node.Elements("interface").Select(i => new Interface(i)));
        }

        public string Path { get; private set; }

        public IObservableVector<IBusObject> ChildObjects { get; private set; }

        public IObservableVector<IInterface> Interfaces { get; private set; }
    }

    internal sealed class Interface : IInterface
    {
        public Interface(XElement element)
        {
            Name = (string)element.Attribute("name");
            Properties = element.Elements("property").Select(p => new Property(p)).ToList();
            Methods = element.Elements("method").Select(m => new Member(m)).ToList();
            Signals = element.Elements("signal").Select(s => new Member(s)).ToList();
            IntrospectXml = element.ToString(SaveOptions.DisableFormatting);
        }

        public string Name { get; private set; }

        public IReadOnlyList<IProperty> Properties { get; private set; }

        public IReadOnlyList<IMethod> Methods { get; private set; }

        public IReadOnlyList<ISignal> Signals { get; private set; }

        public string IntrospectXml { get; private set; }
    }

    internal sealed class Member : IMethod, ISignal
    {
        public Member(XElement element)
        {
            Name = (string)element.Attribute("name");
        }

        public string Name { get; private set; }
    }

    internal sealed class Property : IProperty, ITypeDefinition
    {
        /// <summary>
        /// The .NET type of a value of each AllJoyn type, by the low 8 bits of its TypeId.
        /// </summary>
        private static readonly Dictionary<int, Type> _valueTypes = new Dictionary<int, Type>
        {
            { 'b', typeof(bool) }, { 'y', typeof(byte) }, { 'n', typeof(short) }, { 'q', typeof(ushort) },
            { 'i', typeof(int) }, { 'u', typeof(uint) }, { 'x', typeof(long) }, { 't', typeof(ulong) },
            { 'd', typeof(double) }, { 's', typeof(string) }, { 'o', typeof(string) },
            { 'r', typeof(object[]) }, { 'e', typeof(IDictionary) }, { 'a', typeof(Array) },
        };

        private readonly Type _valueType;
        private object _value;

        public Property(XElement element)
        {
            string access = (string)element.Attribute("access");
            Type valueType;
            Name = (string)element.Attribute("name");
            CanRead = access == "read" || access == "readwrite";
            CanWrite = access == "write" || access == "readwrite";
            Type = ParseType((string)element.Attribute("type"));
            _valueType = _valueTypes.TryGetValue((int)Type & 0xFF, out valueType) ? valueType : typeof(object);

            string value = (string)element.Attribute("value");
            if (value != null)
            {
                _value = Convert.ChangeType(value, _valueType, CultureInfo.InvariantCulture);
            }
        }

        public event EventHandler<object> ValueChanged;

        public string Name { get; private set; }

        public bool CanRead { get; private set; }

        public bool CanWrite { get; private set; }

        public TypeId Type { get; private set; }

        public ITypeDefinition TypeInfo
        {
            get { return this; }
        }

        public Task<ReadValueResult> ReadValueAsync()
        {
            return Task.FromResult(CanRead ? new ReadValueResult(AllJoynStatus.Ok, _value) : new ReadValueResult(AllJoynStatus.Refused, null));
        }

        public Task<AllJoynStatus> SetValueAsync(object value)
        {
            if (!CanWrite || !_valueType.IsInstanceOfType(value))
            {
                return Task.FromResult(AllJoynStatus.Refused);
            }

            _value = value;
            ValueChanged?.Invoke(this, value);
            return Task.FromResult(AllJoynStatus.Ok);
        }

        /// <summary>
        /// Reads a signature: "a{..}" is a dictionary, "(..)" a struct, "aX" an array of X.
        /// </summary>
        private static TypeId ParseType(string signature)
        {
            if (signature.StartsWith("a{", StringComparison.Ordinal))
            {
                return TypeId.Dictionary;
            }

            if (signature.StartsWith("(", StringComparison.Ordinal))
            {
                return TypeId.Structure;
            }

            if (signature.StartsWith("a", StringComparison.Ordinal))
            {
                return (TypeId)(((int)ParseType(signature.Substring(1)) << 8) | 'a');
            }

            return (TypeId)signature.Single();
        }
    }

    /// <summary>
    /// A list that raises VectorChanged for each change.
    /// </summary>
    internal sealed class ObservableVector<T> : Collection<T>, IObservableVector<T>
    {
        public ObservableVector(IEnumerable<T> items = null)
            : base((items ?? Enumerable.Empty<T>()).ToList())
        {
        }

        public event VectorChangedEventHandler<T> VectorChanged;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Raise(CollectionChange.ItemInserted, index);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Raise(CollectionChange.ItemRemoved, index);
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Raise(CollectionChange.ItemChanged, index);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Raise(CollectionChange.Reset, 0);
        }

        private void Raise(CollectionChange change, int index)
        {
            VectorChanged?.Invoke(this, new ChangedArgs { CollectionChange = change, Index = (uint)index });
        }

        private sealed class ChangedArgs : IVectorChangedEventArgs
        {
            public CollectionChange CollectionChange { get; set; }

            public uint Index { get; set; }
        }
    }
}
