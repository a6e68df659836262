namespace AllJoynExplorer.Framework.ComponentModel
{
    /// <summary>
    /// An object that is a segment of a path.
    /// </summary>
    public interface IHavePath
    {
        /// <summary>
        /// Gets the path segment.
        /// </summary>
        string Path { get; }
    }
}
