/*
 * Loads event format definitions from an XML file into one shared static list of EventTemplate
 * objects, then serves them by enumeration or by ID lookup. Initialize reads each Format element,
 * stores its localized descriptions, requires an en-us one, and turns each Round child into a
 * pool, repechage, DE or APF round template chosen by its type attribute. Each call appends to the
 * same list, so Initialize must run before Events or GetEventTemplate return anything, and a
 * lookup returns the first loaded template with a matching ID.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

using log4net;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Class to load the event templates and contruct EventTemplate objects.
    /// </summary>
    public static class EventTemplates
    {
        /// <summary>
        /// Method to load and initialize all the event templates.
        /// </summary>
        /// <param name="filename"></param>
        public static void Initialize(string filename)
        {
            // Every element lookup below is qualified with this namespace, so Format, Description,
            // Round, Promote and DE elements written without it are not matched and are skipped
            // without error.
            XNamespace ns = XNamespace.Get("http://www.valnetix.com");

            XElement rootElem = XElement.Load(filename);
            foreach (XElement format in rootElem.Elements(ns + "Format"))
            {
                // The template joins the shared list before its descriptions and rounds are read,
                // so if a later check throws, the partly built template stays in the list.
                string id = (string)format.Attribute("id");
                EventTemplate et = new EventTemplate(id);
                s_eventTemplates.Add(et);

                bool bFoundEnglish = false;
                foreach (XElement desc in format.Elements(ns + "Description"))
                {
                    // Lower-casing makes "en-US" and "en-us" equal for the English check below; a
                    // Description with no lang attribute casts to null and ToLower then throws.
                    string sLang = ((string)desc.Attribute("lang")).ToLower();
                    string sDesc = (string)desc;
                    et.AddDescription(sLang, sDesc);

                    if (sLang == "en-us")
                        bFoundEnglish = true;
                }

                // At least one en-us description is required per format; any other languages are
                // optional.
                if (!bFoundEnglish)
                    throw new Exception("No English description for format " + id);

                foreach (XElement round in format.Elements(ns + "Round"))
                {
                    // The type and byes attributes are required: a missing attribute makes ToLower
                    // or the int cast throw. A non-numeric byes value throws a FormatException.
                    // Subtype is optional and stays null when absent.
                    string type = ((string)round.Attribute("type")).ToLower();
                    string subtype = ((string)round.Attribute("subtype"))?.ToLower();
                    int byes = (int)round.Attribute("byes");

                    switch (type)
                    {
                        case "pool":
                        {
                            PoolRoundTemplate prt = new PoolRoundTemplate(byes, subtype);
                            et.AddRound(prt);

                            XElement prom = round.Element(ns + "Promote");
                            if (prom != null)
                            {
                                // Each Promote attribute left out keeps the default set by the
                                // PoolRoundTemplate constructor.
                                XAttribute attr = prom.Attribute("combine");
                                if (attr != null)
                                    prt.NumRoundsToCombineResults = (int)attr;

                                // A percent range and a top-N count are alternatives. With
                                // fromPercent present, toPercent must exist too. Without it, top
                                // must exist, or the cast throws. For example, fromPercent="70"
                                // toPercent="80" sets 70 and 80 and leaves PromoteTopN at 0.
                                attr = prom.Attribute("fromPercent");
                                if (attr != null)
                                {
                                    prt.PromotePercentFrom = (int)attr;
                                    prt.PromotePercentTo = (int)prom.Attribute("toPercent");
                                }
                                else
                                    prt.PromoteTopN = (int)prom.Attribute("top");

                                attr = prom.Attribute("minForCut");
                                if (attr != null)
                                {
                                    prt.MinNeededForCut = (int)attr;
                                }
                            }
                        }
                        break;

                        case "rep":
                        {
                            RepRoundTemplate rrt = new RepRoundTemplate(byes);
                            // Only 16, 32 or 64 survive as a repechage size; any other value, such
                            // as 24, becomes 0, the same as leaving the attribute out.
                            if (round.Attribute("from") != null)
                            {
                                rrt.RepSize = (int)round.Attribute("from");
                                if (rrt.RepSize != 16 && rrt.RepSize != 32 && rrt.RepSize != 64)
                                    rrt.RepSize = 0;
                            }
                            // The bool cast accepts XML boolean text such as "true", "false", "1"
                            // or "0", and throws on anything else.
                            if (round.Attribute("fo3") != null)
                                rrt.FenceOffThird = (bool)round.Attribute("fo3");

                            et.AddRound(rrt);
                        }
                        break;

                        case "de":
                        {
                            DERoundTemplate drt = new DERoundTemplate(byes);
                            et.AddRound(drt);

                            // The DE child element is optional. When it is present, randomizeTop,
                            // fenceTo and fo3 must all be present, or the casts throw.
                            XElement de = round.Element(ns + "DE");
                            if (de != null)
                            {
                                drt.RandomizeTopN = (int)de.Attribute("randomizeTop");
                                drt.FenceDownTo = (int)de.Attribute("fenceTo");
                                drt.FenceOffThird = (bool)de.Attribute("fo3");
                            }
                        }
                        break;

                        case "apf":
                        {
                            // The second constructor argument is false for a full APF round; the
                            // "spf" case below parses the same attributes but passes true. Sizes
                            // other than 8 or 16 become 0.
                            APFRoundTemplate arrt = new APFRoundTemplate(byes, false);
                            if (round.Attribute("from") != null)
                            {
                                arrt.APFSize = (int)round.Attribute("from");
                                if (arrt.APFSize != 8 && arrt.APFSize != 16)
                                    arrt.APFSize = 0;
                            }
                            if (round.Attribute("fo3") != null)
                                arrt.FenceOffThird = (bool)round.Attribute("fo3");

                            et.AddRound(arrt);
                        }
                        break;

                        case "spf":
                        {
                            APFRoundTemplate arrt = new APFRoundTemplate(byes, true);
                            if (round.Attribute("from") != null)
                            {
                                arrt.APFSize = (int)round.Attribute("from");
                                if (arrt.APFSize != 8 && arrt.APFSize != 16)
                                    arrt.APFSize = 0;
                            }
                            if (round.Attribute("fo3") != null)
                                arrt.FenceOffThird = (bool)round.Attribute("fo3");

                            et.AddRound(arrt);
                        }
                        break;

                        // One unknown round type stops the whole load. Templates and rounds added
                        // before it stay in the list.
                        default:
                            s_log.ErrorFormat("Unknown round type {0}", type);
                            throw new Exception("Unknown round type " + type);
                    }
                }
            }
        }

        /// <summary>
        /// Returns all the existing event templates.
        /// </summary>
        public static IEnumerable<EventTemplate> Events
        {
            get
            {
                // The live list itself is returned, not a copy, so it reflects any later
                // Initialize calls.
                return s_eventTemplates;
            }
        }

        /// <summary>
        /// Finds an event template by ID.
        /// </summary>
        /// <param name="formatID">The ID string to look for.</param>
        /// <returns>null if no match found.</returns>
        public static EventTemplate GetEventTemplate(string formatID)
        {
            // A null or empty ID returns null without searching.
            if (String.IsNullOrEmpty(formatID))
                return null;

            // Only the argument is upper-cased; stored IDs are compared exactly as written in the
            // file. So "pool_de" finds a template with id "POOL_DE", but no argument can find one
            // with id "Pool_De".
            return s_eventTemplates.FirstOrDefault<EventTemplate>(et => et.ID == formatID.ToUpper());
        }

        private static List<EventTemplate> s_eventTemplates = new List<EventTemplate>();
        private static readonly ILog s_log = LogManager.GetLogger(typeof(EventTemplates));
    }
}
