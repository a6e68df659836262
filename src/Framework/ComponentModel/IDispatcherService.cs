namespace AllJoynExplorer.Framework.ComponentModel
{
    using System;

    /// <summary>
    /// Runs actions on the UI thread.
    /// </summary>
    public interface IDispatcherService
    {
        /// <summary>
        /// Posts an action to the UI thread.
        /// </summary>
        /// <param name="action">The action.</param>
        void Post(Action action);
    }
}
