/*
 * Publishes live-result files by copying each into a configured folder, overwriting any file of
 * the same name; session start and end do nothing.
 */
using System.IO;
using ValneTix.Common;

namespace ValneTix.Model.LiveResults
{
    public class FileShareTransport : ILiveResultTransport
    {
        public void BeginSession()
        {
        }

        public void SendFile(string srcFile)
        {
            string name = Path.GetFileName(srcFile);
            if (name != null)
            {
                // With an empty output path, the copy lands relative to the current directory.
                string dest = Path.Combine(s_outputPath, name);
                File.Copy(srcFile, dest, true);
            }
        }

        public void EndSession()
        {
        }

        [FTPreference("LiveUpdateFileShare", "OutputPath")]
        private static string s_outputPath = string.Empty;
        public static string OutputPath { get => s_outputPath; set => s_outputPath = value; }
    }
}
