namespace AllJoynExplorer.Framework
{
    using System;

    /// <summary>
    /// Runs an action on entering a scope and another on its Dispose.
    /// </summary>
    public sealed class DisposeActionScope : IDisposable
    {
        private readonly Action _exit;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisposeActionScope"/> class and runs enter.
        /// </summary>
        /// <param name="enter">Runs now.</param>
        /// <param name="exit">Runs on Dispose.</param>
        public DisposeActionScope(Action enter, Action exit)
        {
            ValidateArgument.IsNotNull(enter, nameof(enter));
            ValidateArgument.IsNotNull(exit, nameof(exit));

            _exit = exit;
            enter();
        }

        /// <summary>
        /// Runs the exit action.
        /// </summary>
        public void Dispose()
        {
            _exit();
        }
    }
}
