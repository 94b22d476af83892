/*
 * Lets a log4net pattern write the machine-wide common application data folder path into its
 * output.
 */
using log4net.Util;
using System;
using System.IO;
using JetBrains.Annotations;

namespace FTWeb
{
    [UsedImplicitly]
    public class AppDataPatternConverter : PatternConverter
    {
        protected override void Convert(TextWriter writer, Object state)
        {
            string   sPath  =   Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            writer.Write(sPath);
        }

    }
}
