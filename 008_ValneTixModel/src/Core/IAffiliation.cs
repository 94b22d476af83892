/*
 * Exposes an affiliation's numeric ID and its short name.
 */
namespace ValneTix.Model.Core
{
	public interface IAffiliation
	{
		long ID { get; }
		string ShortName { get; }
	}
}
