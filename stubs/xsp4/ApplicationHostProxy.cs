// Stand-in for xsp4's application host (part of the xsp4 replacement): runs inside the ASP.NET application domain,
// takes each request from HttpListener and hands it to HttpRuntime.
using System;
using System.Net;
using System.Threading;
using System.Web;

namespace Mono.WebServer.XSP
{
    public class ApplicationHostProxy : MarshalByRefObject
    {
        private HttpListener m_listener;

        public void Start(string prefix)
        {
            m_listener = new HttpListener();
            m_listener.Prefixes.Add(prefix);
            m_listener.Start();
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = m_listener.GetContext();
                    ThreadPool.QueueUserWorkItem(state => HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)));
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
