/*
 * Copies a tournament's identity, venue, authority, dates, fee and live URL. It derives
 * AllFinished from its events and wraps each feed in a FeedDTO in enumeration order.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using System.Collections.Generic;

namespace ValneTix.Service.DTO
{
	[DataContract(Name = "Tournament", Namespace = "http://www.scoresuite.example")]
	public class TournamentDTO
	{
		#region Data Members
		[DataMember]
		public Int64 ID { get; private set; }
		[DataMember]
		public string Guid { get; private set; }
		[DataMember]
		public string Name { get; private set; }
		[DataMember]
		public string Venue { get; private set; }
		[DataMember]
		public string AuthorityName { get; private set; }
		[DataMember]
		public string AuthorityAbbr { get; private set; }
		[DataMember]
		public DateTime StartDate { get; private set; }
		[DataMember]
		public DateTime EndDate { get; private set; }
		[DataMember]
		public float RegFee { get; private set; }
		[DataMember]
		public List<FeedDTO> Feeds { get; private set; }
		[DataMember]
		public bool AllFinished { get; private set; }

		[DataMember]
		public string FTLiveURL { get; private set; }
		#endregion

		public TournamentDTO(Tournament t)
		{
			ID = t.ID;
			// The "N" format gives 32 hex digits with no hyphens, and ToUpper then makes the
			// letters a to f uppercase.
			Guid = t.Guid.ToString("N").ToUpper();
			Name = t.Name;
			Venue = t.Venue;
			// Authority fields carry the full name and the abbreviation.
			AuthorityName = t.Authority.Name;
			AuthorityAbbr = t.Authority.Abbreviation;
			StartDate = t.StartDate;
			EndDate = t.EndDate;
			RegFee = t.RegistrationFee;
			// All returns true for an empty sequence, so a tournament with no events reports
			// AllFinished as true.
			AllFinished = t.Events.All(e => e.IsFinished);
			FTLiveURL = t.FTLiveURL;

			// The list is always created, so Feeds is empty rather than null when the tournament
			// has no feeds.
			Feeds = new List<FeedDTO>();
			foreach (var f in t.Feeds)
			{
				Feeds.Add(new FeedDTO(f));
			}
		}
	}
}
