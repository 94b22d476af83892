/*
 * Bit flags, combined with bitwise OR, that choose which details a feed display shows; each option
 * owns one power-of-two bit from 1 to 0x4000.
 */
using System;

namespace ValneTix.Model.Core
{
	[Flags]
	public enum FeedDisplayOption
	{
		None = 0,
		ShowReferees = 1,
		ShowStrips = 2,
		ShowBoutTimes = 4,
		ShowEntireTableau = 8,
		ShowClubs = 0x10,
		ShowDivisions = 0x20,
		ShowCountries = 0x40,
		ShowClassifications = 0x80,
		ShowPoolsWithoutScores = 0x100,
		ShowRefereeStrips = 0x200,
		ShowFencersByCountryInPools = 0x400,
		ShowFencersByCountryInDEs = 0x800,
		ShowRefsInUnfencedDEBouts = 0x1000,
		ShowCallRoom = 0x2000,
		ShowCheckedInOnly = 0x4000,
		/// <summary>
		/// Default sets five bits, 1 + 2 + 0x10 + 0x20 + 0x40 = 0x73: referees, strips, clubs,
		/// divisions and countries.
		/// </summary>
		Default = ShowCountries | ShowDivisions | ShowClubs | ShowStrips | ShowReferees
	}
}
