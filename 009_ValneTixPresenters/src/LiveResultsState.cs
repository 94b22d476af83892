/*
 * Live results status with three values; Idle is value 0 and so the default.
 */
namespace ValneTix.Presenters
{
    public enum LiveResultsState { Idle, Uploading, Error }
}
