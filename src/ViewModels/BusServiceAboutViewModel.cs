namespace AllJoynExplorer.ViewModels
{
    using DeviceProviders;
    using Framework.ComponentModel.Prism;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// View model representing bus service about data.
    /// </summary>
    public class BusServiceAboutViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the default list of languages used if all else fails.
        /// </summary>
        static readonly IReadOnlyList<string> _emptyLanguageList = new string[0];

        /// <summary>
        /// Holds the default list of fields used if all else fails.
        /// </summary>
        static readonly IReadOnlyDictionary<string, object> _emptyFieldDictionary = new Dictionary<string, object>();

        /// <summary>
        /// Every property reads through this reference on each access, so values always reflect the
        /// current about data rather than a snapshot taken at construction.
        /// </summary>
        IAboutData _aboutData;

        /// <summary>
        /// Initializes a new instance of the <see cref="BusServiceAboutViewModel"/> class.
        /// </summary>
        /// <param name="aboutData">The about data.</param>
        public BusServiceAboutViewModel(IAboutData aboutData)
        {
            // Rejecting null here lets every getter below dereference the about data without a
            // check; only the values it returns are null-guarded.
            if (aboutData == null)
            {
                throw new ArgumentNullException(nameof(aboutData));
            }

            _aboutData = aboutData;
        }

        /// <summary>
        /// Gets the friendly version of the application identifier.
        /// </summary>
        public string AppId
        {
            // Null string fields become an empty string so bindings never receive null; the same
            // rule holds for every string getter here except DeviceName.
            get { return _aboutData.AppId ?? string.Empty; }
        }

        /// <summary>
        /// Gets the default language.
        /// </summary>
        public string DefaultLanguage
        {
            get { return _aboutData.DefaultLanguage ?? string.Empty; }
        }

        /// <summary>
        /// Gets the device name.
        /// </summary>
       public string DeviceName
        {
            get
            {
                // A name that is null, empty or only whitespace, for example "   ", shows the
                // placeholder text instead, so the list never displays a blank device.
                if (string.IsNullOrWhiteSpace(_aboutData.DeviceName))
                {
                    return "(no device name)";
                }

                return this._aboutData.DeviceName;
            }
        }

        /// <summary>
        /// Gets the friendly version of the device identifier.
        /// </summary>
        public string DeviceId
        {
            get { return _aboutData.DeviceId ?? string.Empty; }
        }

        /// <summary>
        /// Gets the application name.
        /// </summary>
        public string AppName
        {
            get { return _aboutData.AppName ?? string.Empty; }
        }

        /// <summary>
        /// Gets the manufacturer name.
        /// </summary>
        public string Manufacturer
        {
            get { return _aboutData.Manufacturer ?? string.Empty; }
        }

        /// <summary>
        /// Gets the device model number.
        /// </summary>
        public string ModelNumber
        {
            get { return _aboutData.ModelNumber ?? string.Empty; }
        }

        /// <summary>
        /// Gets the device description.
        /// </summary>
        public string Description
        {
            get { return _aboutData.Description ?? string.Empty; }
        }

        /// <summary>
        /// Gets the date of manufacture.
        /// </summary>
        public string DateOfManufacture
        {
            get { return _aboutData.DateOfManufacture ?? string.Empty; }
        }

        /// <summary>
        /// Gets the application software version.
        /// </summary>
        public string SoftwareVersion
        {
            get { return _aboutData.SoftwareVersion ?? string.Empty; }
        }

        /// <summary>
        /// Gets the AllJoyn software version.
        /// </summary>
        public string AllJoynSoftwareVersion
        {
            get { return _aboutData.AllJoynSoftwareVersion ?? string.Empty; }
        }

        /// <summary>
        /// Gets the device hardware version.
        /// </summary>
        public string HardwareVersion
        {
            get { return _aboutData.HardwareVersion ?? string.Empty; }
        }

        /// <summary>
        /// Gets a URL containing support information.
        /// </summary>
        public string SupportUrl
        {
            get { return _aboutData.SupportUrl ?? string.Empty; }
        }

        /// <summary>
        /// Gets the list of supported languages.
        /// </summary>
        public IReadOnlyList<string> SupportedLanguages
        {
            // A missing language list falls back to a shared, zero-length array, so callers can
            // enumerate the result without checking for null.
            get { return _aboutData.SupportedLanguages ?? _emptyLanguageList; }
        }

        /// <summary>
        /// Gets a dictionary of all AboutData fields.
        /// </summary>
        public IReadOnlyDictionary<string, object> AllFields
        {
            // If the fields object is null, or is not an IReadOnlyDictionary of string to object,
            // the cast yields null and the shared empty dictionary is returned instead.
            get { return _aboutData.AllFields as IReadOnlyDictionary<string, object> ?? _emptyFieldDictionary; }
        }

        /// <summary>
        /// Gets the icon information.
        /// </summary>
        public IconInformationViewModel IconInformation { get; set; }
    }
}
