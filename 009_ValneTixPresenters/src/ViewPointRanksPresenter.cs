/*
 * Shows and edits the fencer rankings held by one tournament, which the constructor loads by ID.
 * Ranks are read by point list, weapon and gender, edited one at a time, or loaded in bulk from a
 * FIE-XML file. When SetWeaponRanking reports a change, it is registered with ReseedManager,
 * events are reseeded, and the tournament is saved in a transaction.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Model.DBSync;

namespace ValneTix.Presenters
{
	public class ViewPointRanksPresenter : UowPresenter
	{
		private Tournament m_tournament;
		private IFIEXmlImportResponder m_importResponder;

		public ViewPointRanksPresenter(Model.Repository.IUnitOfWork uow, long tournID, IFIEXmlImportResponder resp)
			: base(uow)
		{
			var tournRepo = GetRepository<ITournamentRepository>();
			m_tournament = tournRepo.GetByID(UnitOfWork, tournID);
			m_importResponder = resp;
		}

		public Authority Authority
		{
			get { return m_tournament.Authority; }
		}

		public Tournament Tournament
		{
			get { return m_tournament; }
		}

		public bool HasDivisions
		{
			get { return AuthDataFactory.GetAuthData(m_tournament.Authority).HasDivisions; }
		}

		public IEnumerable<PointList> PointLists
		{
			get { return m_tournament.PointLists; }
		}

		public IEnumerable<RankValue> GetFencerRanks(PointList pl, Weapon w, GenderMix gender)
		{
			// Mens keeps male fencers, Womens keeps the others, and any other GenderMix value
			// keeps all. Each result is sorted by ascending Value and copied to a list.
			if(gender == GenderMix.Mens)
				return m_tournament.AllRanks.Where(rv => rv.PointList == pl && rv.Weapon == w && rv.Fencer.IsMale).OrderBy(rv => rv.Value).ToList();

			if(gender == GenderMix.Womens)
				return m_tournament.AllRanks.Where(rv => rv.PointList == pl && rv.Weapon == w && !rv.Fencer.IsMale).OrderBy(rv => rv.Value).ToList();

			return m_tournament.AllRanks.Where(rv => rv.PointList == pl && rv.Weapon == w).OrderBy(rv => rv.Value).ToList();
		}

		public void OnSetWeaponRanking(RankValue rv, float newVal)
		{
			// Reseeding and saving happen only when SetWeaponRanking returns true, so an unchanged
			// value writes nothing.
			if(m_tournament.SetWeaponRanking(rv.Fencer, rv.Weapon, rv.PointList, newVal))
			{
				ReseedManager.Instance.AddFencerChangedRanking(rv.Fencer, rv.Weapon, rv.PointList);
				ReseedManager.Instance.ReseedEvents(m_tournament);
				SaveChanges();
			}
		}

		/// <summary>
		/// Returns all USFA rankings.
		/// </summary>
		public IEnumerable<string[]> GetAllUsfaRanks()
		{
			List<string[]> vals = new List<string[]>();
			// Men come first because OrderByDescending puts true before false. Rows then sort by
			// point list name, weapon text and value.
			foreach(RankValue rv in m_tournament.AllRanks.OrderByDescending(r => r.Fencer.IsMale).ThenBy(r => r.PointList.Name).ThenBy(r => r.Weapon.ToString()).ThenBy(r => r.Value).ToList())
			{
				string[] row = new string[6];
				Membership mem = rv.Fencer.GetMembership("USFA");
				// The columns are member number or empty, rank value, "Last, First", point list
				// name, gender label and weapon.
				row[0] = (mem == null) ? "" : mem.MemberNum;
				row[1] = rv.Value.ToString();
				row[2] = string.Format("{0}, {1}", rv.Fencer.LastName, rv.Fencer.FirstName);
				row[3] = rv.PointList.Name;
				row[4] = rv.Fencer.IsMale ? "Men's" : "Women's";
				row[5] = rv.Weapon.ToString();
				vals.Add(row);
			}
			return vals;
		}

		/// <summary>
		/// Loads competitors from a FIE-XML file.  File can have ranking info, but also may need a manually entered one
		/// which is the standard ranking file for the weapon/pointlist, determined by the user via the UI.
		/// </summary>
		public int OnLoadFIEXml(string fname, Weapon w, PointList pl)
		{
			FIEXmlCompetitorImporter importer = new FIEXmlCompetitorImporter(false, m_tournament.Authority);
			List<ExternalPerson> people = importer.LoadPeople(UnitOfWork, fname, null, null, false);
			List<Person> persons = importer.ImportPeople(UnitOfWork, people, new Dictionary<long, FencingClub>(), m_importResponder);

			var ranks = importer.FencerRanks;
			bool bChangedRanks = false;
			foreach(Person p in persons)
			{
				// Only imported people who also appear in the importer's FencerRanks get a ranking
				// for the chosen weapon and point list.
				if(ranks.ContainsKey(p))
				{
					if(m_tournament.SetWeaponRanking(p, w, pl, ranks[p]))
					{
						ReseedManager.Instance.AddFencerChangedRanking(p, w, pl);
						bChangedRanks = true;
					}
				}
			}

			// Reseeding and saving run once after the loop, not once per fencer, and are skipped
			// when no ranking changed.
			if(bChangedRanks)
			{
				ReseedManager.Instance.ReseedEvents(m_tournament);
				SaveChanges();
			}

			// The count is of people imported, not of rankings changed.
			return persons.Count;
		}

		public void SaveChanges()
		{
			var tournRepo = GetRepository<ITournamentRepository>();
			UnitOfWork.BeginTransaction();
			tournRepo.Persist(UnitOfWork, m_tournament);
			UnitOfWork.EndTransaction();
		}
	}
}
