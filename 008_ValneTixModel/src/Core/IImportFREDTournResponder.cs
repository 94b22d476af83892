/*
 * Picks an authority string from a map and supplies a default division.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public interface IImportFREDTournResponder
	{
		string OnSelectAuthority(Dictionary<string, string> auths, string defAbbr);
		string GetDefaultDivision();
	}
}
