namespace ValneTix.Common
{
    /// <summary>
    /// Small helper class to convert versions into human readable text.
    /// </summary>
    public static class VersionFormatter
    {
        /// <summary>
        /// Format given a version string...
        /// </summary>
        /// <param name="verStr"></param>
        /// <returns></returns>
        public static string Format(string verStr)
        {
            // Throws if the text is not a valid version string, for example "3" with no minor
            // part.
            return Format(new System.Version(verStr));
        }

        /// <summary>
        /// Format given a Version
        /// </summary>
        /// <param name="ver"></param>
        /// <returns></returns>
        public static string Format(System.Version ver)
        {
            if (ver.Build <= 0)
            {
                return string.Format("{0}.{1}", ver.Major, ver.Minor);
            }
            else
            {
                char tag = " abcdefghijklmnopqrstuvwxyz"[ver.Build];
                return string.Format("{0}.{1}{2}", ver.Major, ver.Minor, tag);
            }
        }
    }
}
