/*
 * Error codes for quick-ID lookups; None is the zero default.
 */
namespace ValneTix.Api.v1
{
	public enum QuickInfoErrorCode	{ None, InvalidQuickID, PoolOrBoutAlreadyFinished, MissingCompetitors }
}
