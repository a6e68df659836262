namespace AllJoynExplorer.Framework
{
    using System;

    /// <summary>
    /// Checks the arguments of a call.
    /// </summary>
    public static class ValidateArgument
    {
        /// <summary>
        /// Throws when an argument is null.
        /// </summary>
        /// <param name="value">The argument.</param>
        /// <param name="name">The argument's name.</param>
        public static void IsNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
