// Stand-in for Microsoft.Owin.Hosting.StartOptions (not served here): the URLs the host listens on.
using System.Collections.Generic;

namespace Microsoft.Owin.Hosting
{
    public class StartOptions
    {
        public StartOptions()
        {
            Urls = new List<string>();
        }

        public IList<string> Urls { get; private set; }
    }
}
