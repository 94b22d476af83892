/*
 * Copies a person's details and a list of event names into a serializable record. A null club,
 * division, country or last name gives a null field rather than an empty string. Gender and
 * handedness become single letters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	[DataContract(Name = "FencerInfo", Namespace = "http://www.valnetix.com")]
	public class FencerInfoDTO
	{
		[DataMember]
		public String LastName { get; private set; }

		[DataMember]
		public String FirstName { get; private set; }

		[DataMember]
		public String Club { get; private set; }

		[DataMember]
		public String Division { get; private set; }

		[DataMember]
		public String Country { get; private set; }

		[DataMember]
		public String Gender { get; private set; }

		[DataMember]
		public String Handedness { get; private set; }

		[DataMember]
		public String[] EventsFenced { get; private set; }

		public FencerInfoDTO(Person per, List<String> eventsFenced)
		{
			LastName = per.LastName?.ToUpper();
			FirstName = per.FirstName;
			Club = per.Club1?.Name;
			Division = per.Division?.Name;
			Country = per.Country?.Abbreviation;
			Gender = per.IsMale ? "M" : "F";
			Handedness = per.IsLeftHanded ? "L" : "R";
			// ToArray makes a copy, so later changes to the list don't reach the record.
			EventsFenced = eventsFenced.ToArray();
		}
	}
}
