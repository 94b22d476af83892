using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ValneTix.Model.Core
{
    public static class WebFormUpload
    {
        public class FileParameter
        {
            public byte[] File { get; private set; }
            public string FileName { get; private set; }
            public string ContentType { get; private set; }

            public FileParameter(byte[] file, string filename, string contentType)
            {
                File = file;
                FileName = filename;
                ContentType = contentType;
            }
        }

        /// <summary>
        /// Encode the given set of post parameters and HTTP-multipart encode
        /// the result - suitable for uploading inline data to a POST request.
        /// </summary>
        public static byte[] GetMultipartFormData(Dictionary<string, object> postParameters, string boundary)
        {
            Stream formDataStream = new System.IO.MemoryStream();

            foreach (var param in postParameters)
            {
                if (param.Value is FileParameter)
                {
                    FileParameter fileToUpload = (FileParameter)param.Value;

                    // Add just the first part of this param, since we will write the file data directly to the Stream
                    string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\";\r\nContent-Type: {3}\r\n\r\n",
                        boundary,
                        param.Key,
                        fileToUpload.FileName ?? param.Key,
                        fileToUpload.ContentType ?? "application/octet-stream");

                    byte[] headerBytes = Encoding.UTF8.GetBytes(header);
                    formDataStream.Write(headerBytes, 0, headerBytes.Length);

                    // Write the file data directly to the Stream, rather than serializing it to a string.
                    formDataStream.Write(fileToUpload.File, 0, fileToUpload.File.Length);

                    // Add \r\n to the end of the post.
                    formDataStream.Write(Encoding.UTF8.GetBytes("\r\n"), 0, 2);
                }
                else
                {
                    string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n",
                        boundary,
                        param.Key,
                        param.Value);
                    byte[] postDataBytes = Encoding.UTF8.GetBytes(postData);
                    formDataStream.Write(postDataBytes, 0, postDataBytes.Length);
                }
            }

            // Add the end of the request.  Start with a newline
            string footer = "\r\n--" + boundary + "--\r\n";
            // footer.Length counts characters, not bytes, so this is correct only while the
            // boundary is ASCII.
            formDataStream.Write(Encoding.UTF8.GetBytes(footer), 0, footer.Length);

            // Dump the Stream into a byte[]
            formDataStream.Position = 0;
            byte[] retVal = new byte[formDataStream.Length];
            formDataStream.Read(retVal, 0, retVal.Length);
            formDataStream.Close();

            return retVal;
        }


    }
}
