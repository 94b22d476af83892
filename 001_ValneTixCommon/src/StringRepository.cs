namespace ValneTix.Common
{
    #region Interface

    /// <summary>
    /// Defines an interface for implementating a string repository provider.
    /// </summary>
    public interface IStringProvider
    {
        /// <summary>
        /// Implementations map a StringCode to the text to show.
        /// </summary>
        string GetString(StringCode code);
    }

    /// <summary>
    /// This class is the one-stop-shop for strings in the application.
    /// </summary>
    public static class StringRepository
    {
        /// <summary>
        /// Sets the provider that all requests will be handed to.
        /// </summary>
        public static void SetProvider(IStringProvider sp)
        {
            // This replaces any earlier provider. Passing null makes every lookup return an empty
            // string.
            s_provider = sp;
        }

        /// <summary>
        /// Returns the appropriate string from the current IStringProvider.
        /// </summary>
        /// <param name="code">StringCode that represents the string being requested.</param>
        public static string GetString(StringCode code)
        {
            // An empty string is returned before a provider is set, so early callers never receive
            // null.
            if (s_provider == null)
            {
                return string.Empty;
            }

            return s_provider.GetString(code);
        }

        // Private fields
        private static IStringProvider s_provider;
    }

    #endregion

}
