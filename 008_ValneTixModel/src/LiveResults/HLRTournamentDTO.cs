/*
 * Captures a tournament's identity, dates, version counters and live-result settings as read-only
 * values for live results, all fixed at construction.
 */
using System;
using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Model.LiveResults
{
    public class HLRTournamentDTO : HLRBaseDTO
    {
        public HLRTournamentDTO(Tournament t, Version ver, string altUrl) : base(HLR_DTOTypes.kTournament, t)
        {
            Name = t.Name;
            Location = t.Venue;
            Authority = t.Authority.Abbreviation;
            // Dates keep only the day and use the sortable "s" pattern, so the time part is always
            // T00:00:00.
            StartDate = t.StartDate.Date.ToString("s");
            EndDate = t.EndDate.Date.ToString("s");
            IsFinished = !t.AnyUnfinsihedEvents;
            // The version text is the formatter's output followed by " build " and the revision
            // number.
            FTVersion = VersionFormatter.Format(ver) + " build " + ver.Revision;
            EventVersion = t.EventVersion;
            RefereeVersion = t.RefereeVersion;
            ResultSetVersion = t.ResultSetVersion;
            LRSettings = t.LRSettings;
            // The offset comes from this machine's time zone at the moment of construction, so a
            // UTC-5 machine gives -300, and the value shifts with daylight saving.
            UtcOffsetMins = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
            AltResultsURL = altUrl;
            City = t.City;
            State = t.State;
            // A tournament without a country sends null, while missing live-stream strips send an
            // empty string.
            Country = t.Country == null ? null : t.Country.Abbreviation;
            TournType = (int)t.GetTournamentType();
            RegionNum = t.GetRegionFromState();
            LiveStreamStrips = t.LiveStreamStrips ?? "";
            UseCountryRegion = t.UseCountryRegion;
        }
        public string Name { get; }
        public string Location { get; }
        public string Authority { get; }
        public string StartDate { get; }
        public string EndDate { get; }
        public string FTVersion { get; }
        public bool IsFinished { get; }
        public int EventVersion { get; }
        public int RefereeVersion { get; }
        public int ResultSetVersion { get; }
        public int LRSettings { get; }
        public int UtcOffsetMins { get; }
        public string AltResultsURL { get; }
        public string City { get; }
        public string State { get; }
        public string Country { get; }
        public int TournType { get; }
        public int RegionNum { get; }
        public string LiveStreamStrips { get; }
        public bool UseCountryRegion { get; }
    }
}
