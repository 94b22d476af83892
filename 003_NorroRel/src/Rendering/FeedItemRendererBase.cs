/*
 * Shared base for feed renderers. Subclasses serialize their data with GetSerializedXml and pass
 * the returned reader to TransformXml. TransformXml loads a stylesheet from the Transform folder,
 * supplies common and caller-given parameters, and returns the output as a string.
 * DisplayOptionSet tests flag bits on the feed.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using ValneTix.Api.v1;
using ValneTix.Common;

namespace NorroRel.Rendering
{
    abstract class FeedItemRendererBase : IFeedItemRenderer 
    {
        public abstract string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight);

        protected bool DisplayOptionSet(Feed f, FeedDisplayOption opt)
        {
            // True when any bit of opt is set, so a combined opt passes if even one of its flags
            // is on.
            return (f.DisplayOptions & opt) != 0;
        }

        protected static XmlReader GetSerializedXml<T>(T obj)
        {
            string s;

            var serializer = new XmlSerializer(typeof (T));
            using (var sw = new StringWriter())
            {
                serializer.Serialize(sw, obj);
                // The object is serialized fully into a string first, so the returned reader does
                // not depend on the disposed StringWriter; the caller owns that reader.
                s = sw.ToString();
            }

            return new XmlTextReader(new StringReader(s));
        }

        protected static string TransformXml(XmlReader srcXml, string xslFile,
            Dictionary<string, string> paramList, string language,
            string flagPath = null)
        {
            // "Transform" is a relative path, so it resolves against the process's current
            // directory.
            XmlReader xsltReader = new XmlTextReader(new StringReader(File.ReadAllText(Path.Combine("Transform",
                xslFile))));

            using (xsltReader)
            {
                // This enables the stylesheet's document() function and disables embedded script
                // blocks.
                var settings = new XsltSettings(true, false);
                var xslt = new XslCompiledTransform();
                xslt.Load(xsltReader, settings, new XmlUrlResolver());

                var sb = new StringWriter();
                using (var writer = XmlWriter.Create(sb))
                {
                    var args = new XsltArgumentList();
                    args.AddParam("localPath", "", Application.StartupPath);
                    // A null flagPath falls back to PathManager.AppDataPath.
                    args.AddParam("flagPath", "", flagPath ?? PathManager.AppDataPath);
                    args.AddParam("langCode", "", language);

                    if (paramList != null)
                    {
                        foreach (var key in paramList.Keys)
                        {
                            // AddParam throws if a key repeats one already added, such as
                            // localPath, flagPath or langCode, so callers must avoid those names.
                            args.AddParam(key, "", paramList[key]);
                        }
                    }

                    xslt.Transform(srcXml, args, writer);
                }

                // The XmlWriter is disposed by this point, so its output has been flushed into sb.
                return sb.ToString();
            }
        }
    }
}
