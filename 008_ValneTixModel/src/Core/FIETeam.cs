/*
 * Holds a team's details and its roster, storing each member number once with the weapon that
 * member fences for the team.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public class FIETeam
	{
		public string ID { get; set; }

		public Country Country {get; set;}
		
		public int Rank { get; set; }

		public string Name { get; set; }

		public string TrueCountry {get;set;}

		private List<string> m_memNums = new List<string>();

		Dictionary<string, string> m_memWeaps = new Dictionary<string, string>();

		public IEnumerable<string> MemberNums
		{
			get { return m_memNums; }
		}

		public string GetMemberWeapon(string memNum)
		{
			// Unknown member numbers yield null rather than throwing.
			if (m_memWeaps.ContainsKey(memNum))
			{
				return m_memWeaps[memNum];
			}

			return null;
		}

		public void AddFencer(string memNum, string weapOnTeam)
		{
			// A repeated member number is ignored, so its first weapon stays, and the dictionary
			// Add never meets a duplicate key.
			if (!m_memNums.Contains(memNum))
			{				
				m_memNums.Add(memNum);
				m_memWeaps.Add(memNum, weapOnTeam);
			}			
		}
	}
}
