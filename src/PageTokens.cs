namespace AllJoynExplorer
{
    /// <summary>
    /// The tokens that name the app's pages.
    /// </summary>
    public static class PageTokens
    {
        /// <summary>The service list.</summary>
        public const string BusServices = "BusServices";

        /// <summary>A bus object.</summary>
        public const string BusObject = "BusObject";

        /// <summary>An interface.</summary>
        public const string Interface = "Interface";

        /// <summary>A property's detail.</summary>
        public const string PropertyDetail = "PropertyDetail";

        /// <summary>A method's detail.</summary>
        public const string MethodDetail = "MethodDetail";

        /// <summary>A signal's detail.</summary>
        public const string SignalDetail = "SignalDetail";
    }
}
