namespace AllJoynExplorer.Framework.ComponentModel
{
    using System;
    using System.Threading;

    /// <summary>
    /// Posts actions to the synchronization context it was made on, or runs them at once where there is none.
    /// </summary>
    public class DispatcherService : IDispatcherService
    {
        private readonly SynchronizationContext _context = SynchronizationContext.Current;

        /// <summary>
        /// Posts an action to the UI thread.
        /// </summary>
        /// <param name="action">The action.</param>
        public void Post(Action action)
        {
            ValidateArgument.IsNotNull(action, nameof(action));
            if (_context == null)
            {
                action();
            }
            else
            {
                _context.Post(s => action(), null);
            }
        }
    }
}
