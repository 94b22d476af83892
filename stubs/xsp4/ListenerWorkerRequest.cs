// Stand-in for xsp4's XSPWorkerRequest (part of the xsp4 replacement): one HTTP request from HttpListener as ASP.NET sees it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using Microsoft.Win32.SafeHandles;

namespace Mono.WebServer.XSP
{
    internal class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext m_context;

        public ListenerWorkerRequest(HttpListenerContext context)
        {
            m_context = context;
        }

        public override string GetUriPath() { return m_context.Request.Url.LocalPath; }
        public override string GetFilePath() { return GetUriPath(); }
        /// <summary>
        /// Path info is always empty in this stub, so a URL like /a.aspx/extra is taken whole as
        /// the file path; xsp splits the part after the page off as path info.
        /// </summary>
        public override string GetPathInfo() { return ""; }
        public override string GetQueryString() { return m_context.Request.Url.Query.TrimStart('?'); }
        public override string GetRawUrl() { return m_context.Request.RawUrl; }
        public override string GetHttpVerbName() { return m_context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + m_context.Request.ProtocolVersion; }
        public override string GetRemoteAddress() { return m_context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return m_context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return m_context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return m_context.Request.LocalEndPoint.Port; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string GetFilePathTranslated() { return MapPath(GetFilePath()); }

        public override string MapPath(string virtualPath)
        {
            string relative = virtualPath.Substring(Math.Min(GetAppPath().Length, virtualPath.Length)).TrimStart('/');
            return Path.Combine(GetAppPathTranslated(), relative.Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index)
        {
            return m_context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return m_context.Request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return m_context.Request.Headers.AllKeys.Where(name => GetKnownRequestHeaderIndex(name) < 0)
                .Select(name => new[] { name, m_context.Request.Headers[name] }).ToArray();
        }

        public override int ReadEntityBody(byte[] buffer, int size)
        {
            return m_context.Request.InputStream.Read(buffer, 0, size);
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            m_context.Response.StatusCode = statusCode;
            m_context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // HttpListener keeps these headers to itself and sets them from its own properties.
            if (String.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
                m_context.Response.ContentLength64 = Int64.Parse(value);
            else if (String.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                m_context.Response.SendChunked = true;
            else if (String.Equals(name, "Connection", StringComparison.OrdinalIgnoreCase))
                m_context.Response.KeepAlive = !String.Equals(value, "close", StringComparison.OrdinalIgnoreCase);
            else if (!String.Equals(name, "Keep-Alive", StringComparison.OrdinalIgnoreCase))
                m_context.Response.AddHeader(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            m_context.Response.OutputStream.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
                SendResponseFromStream(file, offset, length);
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (FileStream file = new FileStream(new SafeFileHandle(handle, false), FileAccess.Read))
                SendResponseFromStream(file, offset, length);
        }

        private void SendResponseFromStream(Stream stream, long offset, long length)
        {
            byte[] buffer = new byte[length];
            stream.Seek(offset, SeekOrigin.Begin);
            int read = stream.Read(buffer, 0, buffer.Length);
            SendResponseFromMemory(buffer, read);
        }

        public override void FlushResponse(bool finalFlush)
        {
            m_context.Response.OutputStream.Flush();
        }

        public override void EndOfRequest()
        {
            m_context.Response.Close();
        }
    }
}
