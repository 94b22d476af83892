/*
 * Exposes a printable document's title, ORIS document number and RSC string.
 */
namespace ValneTix.Model.Core
{
	public interface IORISPrintDocument
	{
		string Title { get; }
		string ORISDocNum { get; }
		string RSC { get; }
	}
}
