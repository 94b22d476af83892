/*
 * Builds the read-only reply to a fencer check-in: the constructor takes a status, an optional
 * person and an optional event, and sets every property once through private setters. With no
 * event, each event text field becomes an empty string and Wheelchair false, so clients get empty
 * values instead of missing ones.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
    [DataContract( Name = "CheckInResult", Namespace = "http://www.valnetix.com" )]
    public class CheckInResultDTO
    {
        public CheckInResultDTO( CheckInStatusDTO status, Person p = null, FencingEvent ev = null )
        {
            FencerName = PersonNameBuilder.Build( p );
            CheckInStatus = status;
            // GuestMode is set only here, always false, since its setter is private and no other
            // member of this class sets it.
            GuestMode = false;
            if ( ev == null )
            {
                EventCode = "";
                EventAltName = "";
                RatingLevel = "";
                AgeLimit = "";
                Wheelchair = false;
                Weapon = "";
                GenderMix = "";
            }
            else
            {
                // The event fields are copied as strings, with the enum values turned into their
                // names by ToString.
                EventCode = ev.GetUsfaEventCode();
                EventAltName = ev.AltName;
                RatingLevel = ev.RatingLevel.ToString();
                // An event without an age limit gives an empty abbreviation instead of
                // dereferencing null.
                AgeLimit = ev.AgeLimit == null ? "" : ev.AgeLimit.Abbreviation;
                // The event stores wheelchair as a number; any nonzero value counts as true.
                Wheelchair = ( ev.Wheelchair != 0 );
                Weapon = ev.Weapon.ToString();
                GenderMix = ev.GenderMix.ToString();
            }
        }

        [DataMember]
        public string FencerName { get; private set; }
        [DataMember]
        public CheckInStatusDTO CheckInStatus { get; private set; }
        [DataMember]
        public string EventCode { get; private set; }
        [DataMember]
        public string EventAltName { get; private set; }
        [DataMember]
        public string RatingLevel { get; private set; }
        [DataMember]
        public string AgeLimit { get; private set; }
        [DataMember]
        public bool Wheelchair { get; private set; }
        [DataMember]
        public string Weapon { get; private set; }
        [DataMember]
        public string GenderMix { get; private set; }
        [DataMember]
        public bool GuestMode { get; private set; }
    }
}
