/*
 * Declares two live-results interfaces. One is a transport that sends files within a session. The
 * other is a serializer that posts transfer records and turns object lists, a tournament index or
 * one event into strings.
 */
using System;

using System.Net;
using System.Xml.Serialization;
using System.IO.Compression;
using System.Collections.Generic;
using System.Net.Security;
using System.Net.Http;
using System.Net.Http.Headers;

using HtmlAgilityPack;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

using log4net;

using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    public interface ILiveResultTransport
    {
        void BeginSession();
        void SendFile(string srcFile);
        void EndSession();
    }

    public interface ILiveResultDataSerializer
    {
        bool Hosted { get; }

        /// <summary>
        /// Returns a string and reports the HTTP status separately through errCode.
        /// </summary>
        string PostHLRData(string urlPath, IHLR_DTO[] objList, DateTime pubTime, Guid pubGuid, out HttpStatusCode errCode);
        string SerializeObjectList(IHLR_DTO[] objList, bool bIndented);

        string SerializeIndex(Tournament t, IEnumerable<FencingEvent> events, Dictionary<long, DateTime> lastPublished, string path, Version ftVer);
        /// <summary>
        /// Each boolean flag controls one detail of the event output, such as clubs, divisions,
        /// strips or times.
        /// </summary>
        string SerializeEvent(FencingEvent ev, string path, Version ftVer, bool bShowClubs, bool bShowDivs, bool bShowCountry, bool bShowStrips, bool bShowTimes, bool bIncludeTempPoolResults);
    }
}
