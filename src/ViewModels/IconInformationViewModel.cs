namespace AllJoynExplorer.ViewModels
{
    using System;
    using Framework.ComponentModel.Prism;

    /// <summary>
    /// View model representing a device's icon.
    /// </summary>
    public class IconInformationViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets or sets the MIME type of the icon.
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// Gets or sets where the icon is.
        /// </summary>
        public Uri Url { get; set; }
    }
}
