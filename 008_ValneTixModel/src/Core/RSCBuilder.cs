using System.Text;

namespace ValneTix.Model.Core
{
	/// <summary>
	/// Builder class to create 18char RSC string
	/// Event type(FEN)
	/// Gender(W, M or X)
	/// 4 char weapon / TEAM (SABR, EPEE, FOIL, TEAM)
	/// Age Group(optional, default is three hyphens, actual length is four chars reserved)
	/// Stage Code(4 chars)
	/// 
	/// Date / Bout number
	/// </summary>
	public static class RSCBuilder
	{
		/// <summary>
		/// Builds a RSC string
		/// </summary>
		public static string Build(FencingEvent ev = null, ODFPhase phase = ODFPhase.None, int seqNum = 0, int poolBoutNum = 0)
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("FEN");

			// hyphen if no event specified
			if (ev == null)
			{
				// With no event, the code is "FEN-" followed by 18 dashes in place of the weapon
				// and age portion.
				builder.Append("-");
			}
			else if (ev.GenderMix == GenderMix.Womens)
			{
				builder.Append("W");
			}
			else if (ev.GenderMix == GenderMix.Mens)
			{
				builder.Append("M");
			}
			else
			{
				builder.Append("X");
			}

			// Senior age groups add nothing; every other age abbreviation is inserted after the
			// weapon.
			string ageGroup = "";
			if (ev != null && ev.AgeLimit != null)
			{
				if (ev.AgeLimit.Abbreviation != "SR")
				{
					ageGroup = ev.AgeLimit.Abbreviation;
				}
			}

			// default
			if (ev == null)
			{
				builder.Append("------------------");
			}
			else
			{
				// variable portion
				int size = 18;
				if (ev.IsTeam)
				{
					builder.Append("TEAM");
					size -= 4;
				}
	
				if (ev.Weapon == Weapon.Epee)
				{
					builder.Append("EPEE");
					size -= 4;
				}
				else if (ev.Weapon == Weapon.Foil)
				{
					builder.Append("FOIL");
					size -= 4;
				}
				else 
				{
					if (ev.IsTeam)
					{
						builder.Append("SABR");
						size -= 4;
					}
					else
					{
						// Individual sabre uses five letters, so one less dash is added.
						builder.Append("SABRE");
						size -= 5;
					}
				}

				builder.Append(ageGroup);
				// If the age abbreviation is long enough to make size negative, no dashes are
				// added and the code grows beyond its usual length.
				size -= ageGroup.Length;
				for (;size > 0; size--)
				{
					builder.Append("-");
				}
			}

			// phase code portion
			switch (phase)
			{
				case ODFPhase.None:
					builder.Append("----");
					break;
				case ODFPhase.Medals:
					builder.Append("VICT");
					break;
				case ODFPhase.Pools:
					// we need the sequence num here
					if (seqNum == 0)
					{
						// A pool with no sequence number gets "GP--"; otherwise the number is
						// padded to two digits, for example 3 gives "GP03".
						builder.Append("GP--");
					}
					else
					{
						builder.AppendFormat("GP{0:00}", seqNum);
					}
					break;
				case ODFPhase.Table256:
					builder.Append("R256");
					break;
				case ODFPhase.Table128:
					builder.Append("R128");
					break;
				case ODFPhase.Table64:
					builder.Append("R64-");
					break;
				case ODFPhase.Table32:
					builder.Append("R32-");
					break;
				case ODFPhase.Table16:
					builder.Append("8FNL");
					break;
				case ODFPhase.Table8:
					builder.Append("QFNL");
					break;
				case ODFPhase.Semifinal:
					builder.Append("SFNL");
					break;
				case ODFPhase.Final:
					builder.Append("FNL-");
					break;
				case ODFPhase.Table5to8:
					builder.Append("SF5-");
					break;
				case ODFPhase.Table9to16:
					builder.Append("QF9-");
					break;
				case ODFPhase.Table9to12:
					builder.Append("SF9-");
					break;
				case ODFPhase.Table13to16:
					builder.Append("SF13");
					break;
			}

			// bout num portion
			switch (phase)
			{
				case ODFPhase.None:
					builder.Append("--------");
					break;
				case ODFPhase.Medals:
					builder.Append("MEDAL---");
					break;
				case ODFPhase.Pools:
					// for ODF RSC purposees we need the bout number ONLY
					if (poolBoutNum > 0)
					{
						// Bout numbers are padded to four digits and followed by "00--", for
						// example 7 gives "000700--".
						builder.AppendFormat("{0:0000}00--", poolBoutNum);
					}
					else
					{
						builder.Append("--------");
					}
					break;
				default:
					// Elimination phases use seqNum as the bout number, so one argument fills both
					// the phase and the bout portion.
					if (seqNum > 0)
					{
						builder.AppendFormat("{0:0000}00--", seqNum);
					}
					else
					{
						builder.Append("--------");
					}
					break;
			}

			return builder.ToString();
		}
	}
}
