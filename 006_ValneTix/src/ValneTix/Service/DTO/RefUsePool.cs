/*
 * Builds the referee view of a pool: header data, up to two referees, the competitors in active
 * order, and those bouts of the pool's bout order that exist. Each competitor DTO is constructed
 * and then visited, because only the visit sets its name and notes. Bouts are first filtered and
 * then numbered without gaps. Each bout is oriented so that a competitor with more left-handers
 * stands on the left, and scores are read for each displayed side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO {
	/// <summary>
	/// Representation of pool data as expected by the ref's applicaiton
	/// </summary>
	public class RefUsePool {

		/// <summary>
		/// <see cref="PoolData.Guid"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string ID { get; private set; }

		/// <summary>
		/// <see cref="PoolData.PoolNum"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int PoolNum { get; private set; }

		/// <summary>
		/// <see cref="PoolData.PoolSize"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public int PoolSize { get; private set; }

		/// <summary>
		/// <see cref="PoolData.StripNum"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Strip { get; private set; }

		/// <summary>
		/// <see cref="PoolData.ScheduledTime"/> -- Expressed as a string in App form: hh:mm
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string StartTime { get; private set; }

		/// <summary>
		/// <see cref="PoolData.Referee1"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Ref1ID { get; private set; }


		/// <summary>
		/// <see cref="PoolData.Referee1"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Ref1Name { get; private set; }

		/// <summary>
		/// Abbreviation for country of level 1 referee
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Ref1Country { get; private set; }

		/// <summary>
		/// <see cref="PoolData.Referee2"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Ref2ID { get; private set; }


		/// <summary>
		/// <see cref="PoolData.Referee2"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Ref2Name { get; private set; }

		/// <summary>
		/// Abbreviation for country of level 2 referee
		/// </summary>
		[System.Runtime.Serialization.DataMember] public string Ref2Country { get; private set; }

		/// <summary>
		/// <see cref="PoolData.AllCompetitors"/>
		/// </summary>
		[System.Runtime.Serialization.DataMember] public RefUseCompetitor[] Competitors { get; private set; }

		/// <summary>
		/// Collection of bouts containing all <see cref="PoolBoutPair"/>s in <see cref="BoutOrder"/> for which a <see cref="PoolBout"/> object exists
		/// </summary>
		[System.Runtime.Serialization.DataMember] public RefUsePoolBout[] Bouts { get; private set; }

		public RefUsePool(PoolData pool) {
			Guid g = pool.Guid;
			ID = g.ToString("N");
			PoolNum = pool.PoolNum;
			PoolSize = pool.PoolSize;
			Strip = pool.StripNum;
			// No scheduled time gives an empty string rather than null. A time of 2:05 pm gives
			// "14:05".
			StartTime = pool.ScheduledTime?.ToString("HH:mm") ?? "";
			if (pool.Referee1 != null) {
				g = pool.Referee1.Guid;
				Ref1ID = g.ToString("N");
				Ref1Name = PersonNameBuilder.Build(pool.Referee1.Person);
				Ref1Country = pool.Referee1.Country?.Abbreviation;
			}
			if (pool.Referee2 != null) {
				g = pool.Referee2.Guid;
				Ref2ID = g.ToString("N");
				Ref2Name = PersonNameBuilder.Build(pool.Referee2.Person);
				Ref2Country = pool.Referee2.Country?.Abbreviation;
			}

			List<RefUseCompetitor> competitors = new List<RefUseCompetitor>();
			// Positions are 1-based in ActiveCompetitors order. The constructor sets only ID,
			// position, club and country, so AcceptVisitor has to run to fill Name, plus Notes or
			// Captain, through VisitIndividual or VisitTeam.
			foreach (Competitor c in pool.ActiveCompetitors) {
				RefUseCompetitor competitor = new RefUseCompetitor(c, competitors.Count + 1);

				c.AcceptVisitor(competitor);
				competitors.Add(competitor);
			}
			Competitors = competitors.ToArray();

			List<PoolBoutPair> bouts = new List<PoolBoutPair>();
			// Pair numbers are 1-based positions in AllCompetitors, not in ActiveCompetitors,
			// hence the - 1. Pairs that have no bout are dropped here.
			foreach (PoolBoutPair pair in pool.BoutOrder.Bouts) {
				Competitor comp1 = pool.AllCompetitors.ElementAt(pair.CompetitorNum1 - 1);
				Competitor comp2 = pool.AllCompetitors.ElementAt(pair.CompetitorNum2 - 1);
				if (pool.GetBout(comp1, comp2) != null) {
					bouts.Add(pair);
				}
			}

			List<RefUsePoolBout> boutUIs = new List<RefUsePoolBout>();
			// Numbering runs over the kept pairs only, so it has no gaps. If the second pair had
			// no bout, the third pair becomes bout 2.
			int boutNum = 1;
			foreach (PoolBoutPair pair in bouts) {
				int posL, posR;
				// Here left and right are only the pair's first and second competitor; the display
				// sides are chosen below.
				Competitor left = pool.AllCompetitors.ElementAt(pair.CompetitorNum1 - 1);
				Competitor right = pool.AllCompetitors.ElementAt(pair.CompetitorNum2 - 1);
				Competitor compR, compL;
				string fencerR, fencerL, nameR, nameL;
				// The first competitor goes left only when it has more lefties than the second,
				// and on a tie it goes right. For example, 1 lefty against 0 puts it left, while 0
				// against 0 puts it right. The displayed name is each competitor's first event
				// fencer.
				if (left.NumLeftys > right.NumLeftys) {
					posR = pair.CompetitorNum2;
					posL = pair.CompetitorNum1;
					compR = right;
					compL = left;
					fencerR = right.Guid.ToString("N");
					fencerL = left.Guid.ToString("N");
					nameR = PersonNameBuilder.Build(right.EventFencers.First().Fencer);
					nameL = PersonNameBuilder.Build(left.EventFencers.First().Fencer);
				}
				else {
					posR = pair.CompetitorNum1;
					posL = pair.CompetitorNum2;
					compR = left;
					compL = right;
					fencerR = left.Guid.ToString("N");
					fencerL = right.Guid.ToString("N");
					nameR = PersonNameBuilder.Build(left.EventFencers.First().Fencer);
					nameL = PersonNameBuilder.Build(right.EventFencers.First().Fencer);
				}

				// The bout is looked up in pair order, while scores are read for the oriented
				// competitors, so each score stays with its displayed side.
				PoolBout bout = pool.GetBout(left, right);
				BoutScore scoreRight = bout.GetScore(compR);
				BoutScore scoreLeft = bout.GetScore(compL);
				boutUIs.Add(new RefUsePoolBout(bout, boutNum, posR, posL, fencerR, fencerL, nameR, nameL, compR.Country?.Abbreviation, compL.Country?.Abbreviation, scoreRight, scoreLeft));
				boutNum++;
			}
			Bouts = boutUIs.ToArray();
		}
	}
}
