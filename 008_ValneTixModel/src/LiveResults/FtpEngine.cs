using System;
using System.IO;
using System.Net;

namespace ValneTix.Model.LiveResults
{
    /// <summary>
    /// A small FTP client over FtpWebRequest: Connect checks the server and login, ChangeDirectory
    /// sets the remote folder later uploads go to.
    /// </summary>
    public class FtpEngine
    {
        private Uri m_baseUri;
        private string m_directory = "/";
        private NetworkCredential m_credentials;

        public void Connect(string host, int port, string user, string password)
        {
            m_baseUri = new UriBuilder(Uri.UriSchemeFtp, host, port).Uri;
            m_credentials = new NetworkCredential(user, password);
            m_directory = "/";

            // Log in once so a wrong host or login shows up here rather than at the first upload.
            Execute(WebRequestMethods.Ftp.PrintWorkingDirectory, m_baseUri, true, null);
        }

        public void ChangeDirectory(string path)
        {
            path = path.Replace('\\', '/');
            string dir = path.StartsWith("/") ? path : m_directory + path;
            if (!dir.EndsWith("/"))
                dir += "/";

            // Listing the folder fails when it does not exist.
            Execute(WebRequestMethods.Ftp.ListDirectory, new Uri(m_baseUri, dir), true, null);
            m_directory = dir;
        }

        public void UploadFile(string srcFile, string remoteName, bool bPassive)
        {
            Execute(WebRequestMethods.Ftp.UploadFile, new Uri(m_baseUri, m_directory + remoteName), bPassive, srcFile);
        }

        public void Disconnect()
        {
            m_baseUri = null;
            m_credentials = null;
        }

        private void Execute(string method, Uri uri, bool bPassive, string uploadFile)
        {
            if (m_baseUri == null)
                throw new InvalidOperationException("Not connected");

            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.Credentials = m_credentials;
            request.UsePassive = bPassive;
            request.UseBinary = true;

            if (uploadFile != null)
            {
                using (FileStream src = File.OpenRead(uploadFile))
                using (Stream dest = request.GetRequestStream())
                {
                    src.CopyTo(dest);
                }
            }
            using (request.GetResponse())
            {
            }
        }
    }
}
