/*
 * A log4net pattern converter that writes the machine-wide common application data folder path
 * into the formatted log text.
 */
using System;
using System.IO;
using log4net.Util;
using JetBrains.Annotations;

namespace ValneTix.UI
{
	[UsedImplicitly]
	public class AppDataPatternConverter : PatternConverter
	{
		protected override void Convert(TextWriter writer, object state)
		{
			var commonAppFolder = Environment.GetFolderPath(
				Environment.SpecialFolder.CommonApplicationData
			);
			writer.Write(commonAppFolder);
		}
	}
}
